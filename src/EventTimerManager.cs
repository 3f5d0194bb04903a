/*
 * Fires EventTimer objects roughly once per real second. Each pass works out how many whole
 * seconds each timer has run since its own startTime and calls OnTimeUp once that reaches endTime,
 * then restarts the count. Timers added during a pass wait in tempEvents, and removals wait in
 * needDelEvents. Both are applied only after the loop, so allEvents is never changed while it is
 * being enumerated. Ticking is off after Start until EnableTimer(true) is called.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class EventTimer
{ 
    public float startTime;
    public int endTime;
    /// <summary>
    /// Written only by the manager on each tick, so GetSurplusTime gives the seconds left as of the
    /// last tick.
    /// </summary>
    public int currentTime;
    public bool isTimeUpRemove;
    public bool isDonnotDel;

    public abstract void OnTimeUp();

    public EventTimer(int endTime, bool isRemove)
    {
        this.endTime = endTime;
        isTimeUpRemove = isRemove;
    }

    public int GetSurplusTime()
    {
        return endTime - currentTime;
    }
}

public class EventTimerManager : MonoBehaviour
{
    private List<EventTimer> allEvents;
    private List<EventTimer> needDelEvents;
    private List<EventTimer> tempEvents;
    private float startTime = 0;
    private bool isWorking = false;
    private bool isAction = true;

    void Awake()
    {
        allEvents = new List<EventTimer>();
        needDelEvents = new List<EventTimer>();
        tempEvents = new List<EventTimer>();
    }

    void Start()
    {
        startTime = Time.realtimeSinceStartup;
        isAction = false;
    }

    void Update()
    {
        if (!isAction)
        {
            return;
        }

        float endTime = Time.realtimeSinceStartup;
        // Elapsed time is cut to whole seconds. For example, 0.9 s gives 0, so the method returns
        // and waits.
        int zz = (int)(endTime - startTime);

        if (zz < 1)
        {
            return;
        }
        else
        {
            // The next tick is measured from now, so ticks are at least one second apart and the
            // leftover fraction is dropped.
            startTime = Time.realtimeSinceStartup;
        }

        foreach (EventTimer e in allEvents)
        {
            isWorking = true;

            float now = Time.realtimeSinceStartup;
            int t = (int)(now - e.startTime);
            e.currentTime = t;

            // A timer with endTime 3 fires on the first tick where three whole seconds have
            // passed. Because its startTime is reset here, a timer that is not removed fires again
            // about every 3 s.
            if (t >= e.endTime)
            {
                e.startTime = Time.realtimeSinceStartup;
                e.OnTimeUp();

                if (e.isTimeUpRemove)
                {
                    needDelEvents.Add(e);
                }
            }
        }

        isWorking = false;

        //delete event
        foreach (EventTimer ee in needDelEvents)
        {
            allEvents.Remove(ee);
        }
        needDelEvents.Clear();

        //add temp event
        foreach (EventTimer ee in tempEvents)
        {
            ee.startTime = Time.realtimeSinceStartup;
            allEvents.Add(ee);
        }
        tempEvents.Clear();
    }

    public void Add(EventTimer e)
    {
        if (isWorking)
        {
            tempEvents.Add(e);
        }
        else
        {
            e.startTime = Time.realtimeSinceStartup;
            allEvents.Add(e);
        }
    }

    /// <summary>
    /// Only queues the timer. It leaves allEvents at the end of the next ticking Update or on
    /// Clear, so it stays active while the timer is disabled.
    /// </summary>
    public void Del(EventTimer e)
    {
        needDelEvents.Add(e);
    }

    public int GetCount()
    {
        return allEvents.Count;
    }

    public void EnableTimer(bool enable)
    {
        isAction = enable;
    }

    /// <summary>
    /// Removes every timer without isDonnotDel at once, and also applies any pending Del requests.
    /// Timers waiting in tempEvents are kept.
    /// </summary>
    public void Clear()
    {
        foreach (EventTimer e in allEvents)
        {
            if (!e.isDonnotDel)
            {
                needDelEvents.Add(e);
            }
        }

        //delete event
        foreach (EventTimer ee in needDelEvents)
        {
            allEvents.Remove(ee);
        }
        needDelEvents.Clear();
    }

    //当游戏结束的时候调用，防止内存泄漏
    public void Close()
    {
        allEvents.Clear();
        allEvents = null;
        needDelEvents.Clear();
        needDelEvents = null;
    }
}

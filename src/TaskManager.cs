/*
 * Keeps the client's copy of the player's tasks in step with the server and turns it into what the
 * HUD, task windows, NPC head markers and new-player guide show. Each network method follows one
 * pattern: called with isReq true it sends a request and returns, and called with a received
 * Message it reads a leading status short and then the payload. InitTask fills the tasks
 * dictionary, and the others (AcceptTask, SyncTaskEvent, FinishTask, DelTask) change entries in
 * it. UpdateTaskState decides per task whether to drop it, mark it finished or send event updates.
 * TaskSelect and UpdateFubenTaskTrackList rebuild the ordered id lists that size the side tracker,
 * and UpdateNpcHeadStates and UpdateMisionSystemNotice recompute NPC markers and the badge count.
 */
using System.Collections.Generic;
using UnityEngine;
using ComponentEngine;

/// <summary>
/// All task state lives in this one object, and other managers reach it through Control.taskManager
/// (UpdateMisionSystemNotice reads that reference directly). Methods call each other heavily:
/// DelTask reruns TaskSelect, and UpdateTaskState can both delete tasks and send event requests.
/// Because of this, any change to one method should be checked against its callers.
/// </summary>
public class TaskManager
{
    /// <summary>
    /// Maps task id to task. Entries are added only by InitTask, which first calls DelTask on the
    /// same id, so a resent task replaces the old one instead of making Dictionary.Add throw.
    /// Entries are removed only through DelTask.
    /// </summary>
    public Dictionary<int, Task> tasks;
    /// <summary>
    /// Maps NPC id to the head marker value built by UpdateNpcHeadStates: 1 when the pointing event
    /// is a talk event (type 1), otherwise 3. It is cleared and rebuilt from scratch on each
    /// refresh.
    /// </summary>
    public Dictionary<int, int> npcHeadStates;
    /// <summary>
    /// Maps NPC id to "taskId|eventNumber|guideSuffix", where the event number is 1-based and guide
    /// kind 0 puts -1 in place of the task id. Only the first task that claims an NPC writes an
    /// entry here, even though later tasks may overwrite the head state.
    /// </summary>
    public Dictionary<int, string> npcCurrentTaskId;

    /// <summary>
    /// Business reward limit and accepted count, read from the init message. AcceptTask raises the
    /// accepted count, and UpdateMisionSystemNotice adds the gap between the two to the badge when
    /// rewards are enabled.
    /// </summary>
    public short shangmeng_max = 0;
    public short shangmeng_accept = 0;
    /// <summary>
    /// Set only by CheckRewardTaskEnable, which is true from player level 25 upward. It gates
    /// whether the business and camp gaps count toward the notice badge.
    /// </summary>
    public bool isRewardEnable = false;
    /// <summary>
    /// Camp counterparts of the business limit and accepted count. They are handled the same way by
    /// AcceptTask and UpdateMisionSystemNotice.
    /// </summary>
    public short zhenying_max = 0;
    public short zhenying_accept = 0;
    /// <summary>
    /// Daily activity totals from the init message. FinishTask adds each finished daily task's
    /// huo_yue to finish_huoyue, and the result is compared against the taskDaily thresholds.
    /// </summary>
    public short total_huoyue = 0;
    public short finish_huoyue = 0;
    /// <summary>
    /// Daily activity reward tiers, in the order the server sent them. flag == 1 marks a claimed
    /// tier. FinishTask reads entries 0, 1 and 2 in turn when building the progress tip.
    /// </summary>
    public List<TaskDaily> taskDaily;
    /// <summary>
    /// Maps task id to the countdown registered with eventTimerManager for a task whose xian_shi is
    /// positive. DelTask removes it from the timer manager and from this map together.
    /// </summary>
    public Dictionary<int, TaskTimeEvent> timeEvents;
    /// <summary>
    /// Recounted from zero on every UpdateMisionSystemNotice call. It holds the number of
    /// achievement tasks that are finished but still present in tasks, which means they are waiting
    /// to be submitted.
    /// </summary>
    public short iChengJiuMissonCount;

    /// <summary>
    /// True until one successful InitTask response has been processed. Clear sets it back, so the
    /// next init again runs the first-time path: state evaluation without popups, daily reward
    /// check and reward-level check.
    /// </summary>
    private bool isFirstInit = true;
    /// <summary>
    /// Ordered task ids for the side tracker, rebuilt by TaskSelect. Its Count multiplied by the
    /// row height gives the panel height, and its first entry becomes autoSelectedIndicator.
    /// </summary>
    public List<int> taskIndicator;
    /// <summary>
    /// Ordered task ids rebuilt by UpdateFubenTaskTrackList for a given scene id. Every caller in
    /// this class calls it only when PlayerManager.isInScene is false, and SetTaskIndicatorHeight2
    /// sizes the panel from it.
    /// </summary>
    public List<int> fuBenTaskTrackList;
    public string activeAwardStr = string.Empty;
    public float activeAward = 0;

    /// <summary>
    /// Id at the head of taskIndicator after the last non-empty TaskSelect. TaskSelect compares it
    /// with the new head to decide whether to start or reset the guide, and CheckGuideTask2
    /// re-checks it later.
    /// </summary>
    private int autoSelectedIndicator;

    /// <summary>
    /// Static flag, true when some daily tier is reached but unclaimed, as set by
    /// UpdateTaskDailyRewardState. It adds 1 to the notice badge and triggers a chat reminder in
    /// FinishTask.
    /// </summary>
    public static bool isHaveReward = false;

    /// <summary>
    /// Allocates every collection up front so later methods can iterate and clear them without null
    /// checks. All counters start at zero and isFirstInit starts true.
    /// </summary>
    public TaskManager()
    {
        tasks = new Dictionary<int, Task>();
        npcHeadStates = new Dictionary<int, int>();
        npcCurrentTaskId = new Dictionary<int, string>();
        timeEvents = new Dictionary<int, TaskTimeEvent>();
        taskDaily = new List<TaskDaily>();
        taskIndicator = new List<int>();
        fuBenTaskTrackList = new List<int>();
    }
    public void SetTaskIndicatorHeight()
    {
        // Example: 4 tracked tasks with a row height of 30 give a side height of 120.
        Control.fightGUI.sideHeight = taskIndicator.Count * Control.fightGUI.leftRects[35].height;//追踪任务的高度
    }

    /// <summary>
    /// Rebuilds taskIndicator from tasks in a fixed bucket order. Each bucket is sorted with Task's
    /// own comparison, so bucket order always decides position first. It then resizes the tracker,
    /// scrolls it to the top, and if the head task changed, starts, defers or resets the new-player
    /// guide.
    /// </summary>
    public void TaskSelect()
    {
        // Earlier head id, kept so a call that leaves the same task on top does not restart or
        // reset the guide.
        var temp = autoSelectedIndicator;
        //根据状态把各种Task分大类排序
        List<Task> task0List = new List<Task>();
        List<Task> task1List = new List<Task>();
        List<Task> task2List = new List<Task>();
        List<Task> task3List = new List<Task>();
        List<Task> task4List = new List<Task>();
        List<Task> task5List = new List<Task>();
        foreach (Task task in tasks.Values)
        {
            // Daily and achievement tasks are never tracked here; they only appear in their own
            // windows.
            if (task.type == Task.TYPE_DAILY || task.type == Task.TYPE_ACHIEVEMENT) continue;
            if (task.show_type == Task.TYPE_REWARD && task.state == Task.STATE_NONE) continue;//无事件的悬赏任务不同步时候前端显示其状态为未接所以过滤
            // Bucket order: tasks that cannot be accepted yet, then every other main task whatever
            // its state, then tasks whose current step is a talk event, then finished, then
            // accepted, then the rest. A task with STATE_NONE that is neither main nor talk lands
            // in the last bucket.
            if (task.state == Task.STATE_CANT_ACCEPT)
            {
                task0List.Add(task);
            }
            else
            {
                if (task.type == Task.TYPE_MAIN) task1List.Add(task);
                else
                {
                    if (task.isTalkTaskEventNow) task2List.Add(task);
                    else
                    {
                        if (task.state == Task.STATE_FINISHED) task3List.Add(task);
                        else
                        {
                            if (task.state == Task.STATE_ACCEPTED) task4List.Add(task);
                            else task5List.Add(task);
                        }
                    }
                }
            }
        }

        // Cleared before refilling, so repeated calls never duplicate ids.
        taskIndicator.Clear();
        task0List.Sort();
        foreach (Task temp1 in task0List)
        {
            taskIndicator.Add(temp1.id);
        }
        task1List.Sort();
        foreach (Task temp2 in task1List)
        {
            taskIndicator.Add(temp2.id);
        }
        task2List.Sort();
        foreach (Task temp3 in task2List)
        {
            taskIndicator.Add(temp3.id);
        }
        task3List.Sort();
        foreach (Task temp4 in task3List)
        {
            taskIndicator.Add(temp4.id);
        }
        task4List.Sort();
        foreach (Task temp5 in task4List)
        {
            taskIndicator.Add(temp5.id);
        }
        task5List.Sort();
        foreach (Task temp6 in task5List)
        {
            taskIndicator.Add(temp6.id);
        }
        task0List = null;
        task1List = null;
        task2List = null;
        task3List = null;
        task4List = null;
        task5List = null;

        // Resized and scrolled to the top even when the list is empty. In that case
        // autoSelectedIndicator keeps its previous value.
        SetTaskIndicatorHeight();
        Control.fightGUI.sliderY = 0;
        if (taskIndicator.Count > 0)
        {
            //更新页面
            if (PlayerManager.isInScene)
            {
                // Reopens the second menu only while the player is in a scene, so the rebuilt list
                // is shown at once.
                Control.fightGUI.OpenMenu_2();
            }

            autoSelectedIndicator = taskIndicator[0];

            Task t2;
            // The guide logic runs only when the head id differs from the one before the rebuild.
            if (autoSelectedIndicator != temp)
            {
                if (tasks.TryGetValue(autoSelectedIndicator, out t2))
                {
                    // The guide may start only for a main task that is marked for the new-player
                    // guide (xinshou_yindao > 0) and is neither waiting for its level nor
                    // finished. Any other new head resets the guide.
                    if (IsNewPlayerGuideTask(t2) && t2.type == Task.TYPE_MAIN && t2.state != Task.STATE_CANT_ACCEPT && t2.state != Task.STATE_FINISHED)
                    {
                        // Outside a scene the check is deferred to the first scene entry through
                        // isNeedCheckGuide2. With another window open it is deferred through
                        // isNeedCheckGuide. Otherwise the guide starts right away.
                        if (!PlayerManager.isInScene)
                        {
                            //1.60改为第一次进场景检测左上角任务
                            Control.guiManager.isNeedCheckGuide2 = true;
                        }
                        else if (Control.guiManager.IsHaveOpenGUI())
                        {
                            Control.guiManager.isNeedCheckGuide = true;
                        }
                        else
                        {
                            CheckGuideTask(t2);
                        }
                    }
                    else
                    {
                        Control.guideManager.ResetGuide();
                    }
                }
            }
        }
    }

    /// <summary>
    /// A task counts as a guide task for any positive xinshou_yindao. Zero or negative values do
    /// not count.
    /// </summary>
    private bool IsNewPlayerGuideTask(Task task)
    {
        if (task.xinshou_yindao > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Starts the guide at the first event that is not finished. Example: events finished,
    /// finished, accepted give step 2. If every event is finished, or there are none, stepIndex
    /// stays 0.
    /// </summary>
    private void CheckGuideTask(Task task)
    {
        int stepIndex = 0;
        for (int i = 0; i < task.task_event.Length; i++)
        {
            if (task.task_event[i].state == TaskEvent.STATE_FINISHED) continue;
            stepIndex = i;
            break;
        }
        Control.guideManager.StartGuide(task.id.ToString(), stepIndex);
    }

    /// <summary>
    /// Re-runs a deferred guide check against the current head id. Unlike TaskSelect, it does not
    /// test xinshou_yindao, so any main task that is neither waiting nor finished starts a guide
    /// here. An id no longer in tasks does nothing.
    /// </summary>
    public void CheckGuideTask2()
    {
        Task t;
        if (tasks.TryGetValue(autoSelectedIndicator, out t))
        {
            if (t.type == Task.TYPE_MAIN && t.state != Task.STATE_CANT_ACCEPT && t.state != Task.STATE_FINISHED)
            {
                CheckGuideTask(t);
            }
        }
    }

    /// <summary>
    /// Same state ordering as TaskSelect without the type and talk buckets: cannot-accept,
    /// finished, accepted, then the rest. Ids are appended to returnTaskList without clearing it,
    /// so the caller decides whether earlier contents stay.
    /// </summary>
    public void SortWithTaskState(List<Task> taskList, List<int> returnTaskList)
    {
        List<Task> task0List = new List<Task>();
        List<Task> task1List = new List<Task>();
        List<Task> task2List = new List<Task>();
        List<Task> task3List = new List<Task>();
        foreach (Task task in taskList)
        {
            if (task.state == Task.STATE_CANT_ACCEPT) task0List.Add(task);
            else
            {
                if (task.state == Task.STATE_FINISHED) task1List.Add(task);
                else
                {
                    if (task.state == Task.STATE_ACCEPTED) task2List.Add(task);
                    else task3List.Add(task);
                }
            }
        }
        task0List.Sort();
        foreach (Task temp1 in task0List)
        {
            returnTaskList.Add(temp1.id);
        }
        task1List.Sort();
        foreach (Task temp2 in task1List)
        {
            returnTaskList.Add(temp2.id);
        }
        task2List.Sort();
        foreach (Task temp3 in task2List)
        {
            returnTaskList.Add(temp3.id);
        }
        task3List.Sort();
        foreach (Task temp4 in task3List)
        {
            returnTaskList.Add(temp4.id);
        }
        task0List = null;
        task1List = null;
        task2List = null;
        task3List = null;
    }

    /// <summary>
    /// Returns the manager to its pre-init state so the next InitTask runs the first-time branch
    /// again. The counters (shangmeng_*, zhenying_*, huoyue totals) are not touched and keep their
    /// values until the next init overwrites them.
    /// </summary>
    public void Clear()
    {
        isFirstInit = true;
        tasks.Clear();
        npcHeadStates.Clear();
        npcCurrentTaskId.Clear();
        taskDaily.Clear();
        timeEvents.Clear();
        taskIndicator.Clear();
        fuBenTaskTrackList.Clear();
    }

    /// <summary>
    /// Removes the task's countdown first, then clears and nulls each event's item_names, then
    /// drops the task and rebuilds the tracker. An id that is not in tasks only has its timer
    /// removed, if one exists. A removed Task must not be passed to GenerateEventInfoString
    /// afterwards, because its item_names are gone.
    /// </summary>
    public void DelTask(int taskid)
    {
        if (timeEvents.ContainsKey(taskid))
        {
            Control.eventTimerManager.Del(timeEvents[taskid]);
            timeEvents.Remove(taskid);
        }
        if (tasks.ContainsKey(taskid))
        {
            foreach (var eTask in tasks[taskid].task_event)
            {
                eTask.item_names.Clear();
                eTask.item_names = null;
            }
            tasks.Remove(taskid);
            TaskSelect();
        }
    }

    /// <summary>
    /// Level 25 or more enables reward tasks. Below that the flag is cleared again, so the method
    /// can be called again after a level change.
    /// </summary>
    public void CheckRewardTaskEnable()
    {
        if (PlayerManager.player.iLevel >= 25)
        {
            isRewardEnable = true;
        }
        else
        {
            isRewardEnable = false;
        }
    }

    public void InitTask(bool isReq, Message msg)
    {
        // The request carries no payload; the reply comes back into this same method with isReq
        // false.
        if (isReq)
        {
            Message message = new Message((short)1420);
            message.Send();
            message = null;
            return;
        }

        short flag = msg.GetShort();

        // Status 0 means a full task list follows. -1 and -2 only show an error tip and change
        // nothing.
        if (flag == 0)
        {
            // These six shorts must be read in exactly this order, because the message is a flat
            // stream and any slip shifts every later field.
            shangmeng_max = msg.GetShort();
            shangmeng_accept = msg.GetShort();
            zhenying_max = msg.GetShort();
            zhenying_accept = msg.GetShort();
            total_huoyue = msg.GetShort();
            finish_huoyue = msg.GetShort();

            short tasknum = msg.GetShort();
            for (int i = 0; i < tasknum; i++)
            {
                Task newtask = new Task();
                newtask.id = msg.GetInt();
                newtask.name = msg.GetString();
                newtask.type = msg.GetByte();

                // Maps the server type to the grouping used by the windows: main and branch share
                // one group, business and camp both count as reward tasks, and daily and
                // achievement map to themselves. Any other type leaves show_type at Task's
                // default.
                if (newtask.type == Task.TYPE_MAIN || newtask.type == Task.TYPE_BRANCH)
                {
                    newtask.show_type = Task.TYPE_MAIN_BRANCH;
                }
                else if (newtask.type == Task.TYPE_BUSINESS)
                {
                    newtask.show_type = Task.TYPE_REWARD;
                }
                else if (newtask.type == Task.TYPE_CAMP)
                {
                    newtask.show_type = Task.TYPE_REWARD;
                }
                else if(newtask.type == Task.TYPE_DAILY)
                {
                    newtask.show_type = Task.TYPE_DAILY;
                }
                else if (newtask.type == Task.TYPE_ACHIEVEMENT)
                {
                    newtask.show_type = Task.TYPE_ACHIEVEMENT;
                }

                newtask.level = msg.GetByte();
                newtask.chengjiu_type = msg.GetByte();
                newtask.state = msg.GetByte();

                newtask.fenlei_paixu = msg.GetInt();
                newtask.xinshou_yindao = msg.GetByte();
                newtask.min_dengji = msg.GetShort();
                newtask.max_dengji = msg.GetShort();
                newtask.xuqiu_zhenying = msg.GetShort();
                newtask.xian_shi = msg.GetInt();
                newtask.max_count = msg.GetShort();
                newtask.finish_count = msg.GetShort();

                newtask.finish_cost = msg.GetString();
                newtask.huo_yue = msg.GetShort();

                // Rewards are count-prefixed records. Each icon is loaded at 92x92 while parsing,
                // so the windows do not load it later.
                short curjiangli = msg.GetShort();
                newtask.jiangli = new Reward[curjiangli];
                for (int j = 0; j < curjiangli; j++)
                {
                    Reward jiangli = new Reward();
                    jiangli.iType = msg.GetByte();
                    jiangli.id = msg.GetInt();
                    jiangli.iNum = msg.GetInt();
                    jiangli.strName = msg.GetString();
                    jiangli.strIcon = msg.GetString();
                    jiangli.iQuality = msg.GetByte();
                    jiangli.iPlayerLevel = msg.GetShort();
                    jiangli.strDes = msg.GetString();
                    jiangli.texIcon = Resource.GetIcon(jiangli.strIcon, 92, 92);
                    newtask.jiangli[j] = jiangli;
                }

                // Events are count-prefixed too. Each event carries its own count-prefixed list of
                // required items, a total_count and cur_count string whose format depends on the
                // event type, and an id-to-name map used when building progress text.
                short groupnum = msg.GetShort();
                newtask.task_event = new TaskEvent[groupnum];
                for (int k = 0; k < groupnum; k++)
                {
                    TaskEvent ngroup = new TaskEvent();
                    ngroup.type = msg.GetShort();
                    ngroup.state = msg.GetByte();
                    ngroup.guide = msg.GetString();
                    ngroup.desc = msg.GetString();
                    short cneed = msg.GetShort();
                    ngroup.xuqiu_wupin = new Reward[cneed];
                    for (int l = 0; l < cneed; l++)
                    {
                        Reward xuqiu = new Reward();
                        // Required items are always given iType 2 here, because the wire record
                        // has no type field.
                        xuqiu.iType = 2;
                        xuqiu.id = msg.GetInt();
                        xuqiu.strName = msg.GetString();
                        xuqiu.iNum = msg.GetInt();
                        xuqiu.iQuality = msg.GetByte();
                        xuqiu.delete = msg.GetByte();
                        ngroup.xuqiu_wupin[l] = xuqiu;
                    }
                    ngroup.total_count = msg.GetString();
                    short cname = msg.GetShort();
                    ngroup.item_names = new Dictionary<string, string>();
                    for (int l = 0; l < cname; l++)
                    {
                        // C# evaluates arguments left to right, so the first string read is the
                        // key (an item or monster id) and the second is its display name.
                        // Dictionary.Add throws if the server repeats an id within one event.
                        ngroup.item_names.Add(msg.GetString(), msg.GetString());
                    }
                    ngroup.cur_count = msg.GetString();
                    newtask.task_event[k] = ngroup;
                }
                // Removing any earlier copy first, with its timer, keeps the Add below from
                // throwing when the server resends a known task.
                DelTask(newtask.id);
                tasks.Add(newtask.id, newtask);
                // Tasks with positive xian_shi get a countdown registered. Tasks with xian_shi of
                // 0 are removed later by UpdateTaskState, and negative values keep the task
                // without a timer.
                if (newtask.xian_shi > 0)
                {
                    TaskTimeEvent newev = new TaskTimeEvent(newtask.xian_shi, true, newtask.id);
                    Control.eventTimerManager.Add(newev);
                    timeEvents.Add(newtask.id, newev);
                }

                // Tasks that arrive already accepted fire the same guide trigger as a fresh accept
                // in AcceptTask.
                if (newtask.state == Task.STATE_ACCEPTED)
                {
                    Control.myGuideManager.TriggerGuide(MyGuide.ETrigger.EAcceptMission, newtask.id.ToString());
                }
            }

            // Daily reward tiers use the same field order as task rewards. Only the icon load sits
            // earlier in the code, which does not change what is read. Tiers are appended to
            // taskDaily.
            short dnum = msg.GetShort();
            for (int m = 0; m < dnum; m++)
            {
                TaskDaily newdaily = new TaskDaily();
                newdaily.huo_yue = msg.GetShort();
                newdaily.flag = msg.GetByte();
                short dcurjiangli = msg.GetShort();
                newdaily.jiangli = new Reward[dcurjiangli];
                for (int j = 0; j < dcurjiangli; j++)
                {
                    Reward jiangli = new Reward();
                    jiangli.iType = msg.GetByte();
                    jiangli.id = msg.GetInt();
                    jiangli.iNum = msg.GetInt();
                    jiangli.strName = msg.GetString();
                    jiangli.strIcon = msg.GetString();
                    jiangli.texIcon = Resource.GetIcon(jiangli.strIcon, 92, 92);
                    jiangli.iQuality = msg.GetByte();
                    jiangli.iPlayerLevel = msg.GetShort();
                    jiangli.strDes = msg.GetString();
                    newdaily.jiangli[j] = jiangli;
                }
                taskDaily.Add(newdaily);
            }
            // States are evaluated first, which may delete tasks or send event requests, so that
            // TaskSelect and the task window see the pruned set.
            UpdateTasksStates(isFirstInit);
            TaskSelect();
            UpdateTaskGUI();

            if (isFirstInit)
            {
                isFirstInit = false;
                UpdateTaskDailyRewardState();
                CheckRewardTaskEnable();
            }
            // Rebuilds the scene-specific tracker for the current scene's base id.
            if(!PlayerManager.isInScene)
            {
                UpdateFubenTaskTrackList(SceneManager.sceneCore.iBaseId);
            }
            UpdateMisionSystemNotice();
        }
        else if (flag == -1)
        {
            TipsInfoGUI tInfo1 = new TipsInfoGUI(2f, S._("任务初始化请求失败！（错误码：-1）"), Color.red);
            Control.guiManager.OpenGUI(tInfo1);
        }
        else if (flag == -2)
        {
            TipsInfoGUI tInfo2 = new TipsInfoGUI(2f, S._("任务初始化服务器错误！（错误码：-2）"), Color.red);
            Control.guiManager.OpenGUI(tInfo2);
        }
    }

    /// <summary>
    /// Builds fuBenTaskTrackList for the given scene. It skips achievement tasks and tasks that are
    /// finished or not accepted (STATE_NONE), and keeps daily tasks, unlike TaskSelect. Buckets are
    /// main, talk-step, accepted, then the rest, each sorted with Task's comparison, and each task
    /// is passed through HandleTaskEvent to decide whether it is listed.
    /// </summary>
    public void UpdateFubenTaskTrackList(int sceneId)
    {
        List<Task> task0List = new List<Task>();
        List<Task> task1List = new List<Task>();
        List<Task> task2List = new List<Task>();
        List<Task> task3List = new List<Task>();
        foreach (Task task in tasks.Values)
        {
            if (task.type == Task.TYPE_ACHIEVEMENT || task.state == Task.STATE_FINISHED || task.state == Task.STATE_NONE) continue;
            else
            {
                if (task.type == Task.TYPE_MAIN) task0List.Add(task);
                else
                {
                    if (task.isTalkTaskEventNow) task1List.Add(task);
                    else
                    {
                        if (task.state == Task.STATE_ACCEPTED) task2List.Add(task);
                        else task3List.Add(task);
                    }
                }
            }
        }

        fuBenTaskTrackList.Clear();
        task0List.Sort();
        foreach (Task temp1 in task0List)
        {
            // In a wild scene, main tasks are always listed. Elsewhere they are listed only when
            // their current event points to this scene, like every other task.
            if (SceneManager.sceneCore.eSceneType == ComponentEngine.ESceneType.EWild)
            {
                HandleTaskEvent(sceneId, temp1, true);
            }
            else
            {
                HandleTaskEvent(sceneId, temp1, false);
            }
        }
        task1List.Sort();
        foreach (Task temp2 in task1List)
        {
            HandleTaskEvent(sceneId, temp2);
        }
        task2List.Sort();
        foreach (Task temp3 in task2List)
        {
            HandleTaskEvent(sceneId, temp3);
        }
        task3List.Sort();
        foreach (Task temp4 in task3List)
        {
            HandleTaskEvent(sceneId, temp4);
        }
        task0List = null;
        task1List = null;
        task2List = null;
        task3List = null;

        // Sizes the panel from this list instead of taskIndicator and scrolls it to the top.
        SetTaskIndicatorHeight2();
        Control.fightGUI.sliderY = 0;
    }

    public void SetTaskIndicatorHeight2()
    {
        Control.fightGUI.sideHeight = fuBenTaskTrackList.Count * Control.fightGUI.leftRects[35].height;//追踪任务的高度
    }

    /// <summary>
    /// Reads a target scene id from an event guide "kind,rest". Kind 1 looks up the scene of the
    /// NPC whose id is the first field of rest. Kind 2 takes all of rest as the id, so a further
    /// comma makes int.Parse throw. Kind 8 takes the first field, for example "8,1003,1.5,0,2"
    /// gives 1003. Anything else, including a guide without a comma, gives 0.
    /// </summary>
    private int ParseSceneID(TaskEvent te)
    {
        int sceneId = 0;
        int commaIndex = te.guide.IndexOf(',');
        if (commaIndex != -1)
        {
            string pre = te.guide.Substring(0, commaIndex);
            string suf = te.guide.Substring(commaIndex + 1);
            if (pre.Equals("1"))
            {
                sceneId = NPCManager.GetSceneIDFromNPC(int.Parse(suf.Split(',')[0]));
            }
            else if (pre.Equals("2"))
            {
                sceneId = int.Parse(suf);
            }
            else if (pre.Equals("8"))
            {
                string[] temp = suf.Split(',');
                sceneId = int.Parse(temp[0]);
            }
        }
        return sceneId;
    }

    /// <summary>
    /// Only the first accepted event is examined; the loop breaks after it whether or not it
    /// matched. A matching scene lists the task once, and the isMainTask fallback adds it only when
    /// no match was found, so no id is added twice.
    /// </summary>
    private void HandleTaskEvent(int sceneId, Task task, bool isMainTask = false)
    {
        bool flag = false;
        for (int i = 0; i < task.task_event.Length; i++)
        {
            if (task.task_event[i].state == TaskEvent.STATE_ACCEPTED)
            {
                if (sceneId == ParseSceneID(task.task_event[i]))
                {
                    fuBenTaskTrackList.Add(task.id);
                    flag = true;
                }
                break;
            }
        }
        if (!flag && isMainTask)
        {
            fuBenTaskTrackList.Add(task.id);
        }
    }

    /// <summary>
    /// Like the three refreshers below, this refreshes the window only when it is currently open;
    /// otherwise nothing happens.
    /// </summary>
    private void UpdateTaskGUI()
    {
        TaskGUI tGUI = (TaskGUI)Control.guiManager.FindGUI(GUIDef.GUI_TaskGUI);
        if (tGUI != null)
        {
            tGUI.UpdateTaskData();
        }
    }

    private void UpdateAchievementTaskGUI()
    {
        TaskGUI tGUI = (TaskGUI)Control.guiManager.FindGUI(GUIDef.GUI_TaskGUI);
        if (tGUI != null)
        {
            // The tab is switched back before the data is reloaded, so the refresh lands on the
            // previous achievement tab.
            tGUI.SetOldAchievementTab();
            tGUI.UpdateAchievementTaskData();
        }
    }

    private void UpdateBusinessRewardGUI()
    {
        BusinessRewardGUI bGUI = (BusinessRewardGUI)Control.guiManager.FindGUI(GUIDef.GUI_BusinessRewardGUI);
        if (bGUI != null)
        {
            bGUI.UpdateTaskData();
        }
    }

    private void UpdateCampRewardTwoGUI()
    {
        CampRewardTwoGUI cGUI = (CampRewardTwoGUI)Control.guiManager.FindGUI(GUIDef.GUI_CampRewardTwoGUI);
        if (cGUI != null)
        {
            cGUI.UpdateTaskData();
        }
    }

    private void UpdateCampRewardOneGUI()
    {
        CampRewardOneGUI cGUI = (CampRewardOneGUI)Control.guiManager.FindGUI(GUIDef.GUI_CampRewardOneGUI);
        if (cGUI != null)
        {
            cGUI.UpdateTaskData();
        }
    }

    public void UpdateTasksStates(bool isFirstInit)
    {
        Task task;
        // A snapshot of the keys is iterated because UpdateTaskState can call DelTask, which
        // removes from tasks during the loop. TryGetValue skips ids that an earlier step has
        // already deleted.
        List<int> lt = new List<int>(tasks.Keys);
        foreach (int taskId in lt)
        {
            if (tasks.TryGetValue(taskId, out task))
            {
                UpdateTaskState(task, isFirstInit);
            }
        }
        UpdateNpcHeadStates();
    }

    /// <summary>
    /// Called with changed props. For every accepted event it sends one progress request (flag 2,
    /// 1-based event index, params "id,stack") per matching prop. Type 16 matches on prop id. Type
    /// 17 matches on category fields, where a second or third field of "0" matches anything: for
    /// example "5,0,0,3" matches any prop whose big type is 5.
    /// </summary>
    public void UpdateConsumePropsTaskEvent(List<Props> props)
    {
        Task task;
        List<int> lt = new List<int>(tasks.Keys);
        foreach (int taskId in lt)
        {
            if (tasks.TryGetValue(taskId, out task))
            {
                for (int j = 0; j < task.task_event.Length; j++)
                {
                    if (task.task_event[j].state == TaskEvent.STATE_ACCEPTED)
                    {
                        if (task.task_event[j].type == 16)
                        {
                            // Each entry in total_count is comma-separated and the entries are
                            // separated by '|'. For type 16 the first field is the item id.
                            string[] items = task.task_event[j].total_count.Split('|');
                            foreach (string item in items)
                            {
                                foreach (Props p in props)
                                {
                                    if (p.iPropsId.Equals(int.Parse(item.Split(',')[0])))
                                    {
                                        TaskEventState(true, task.id, (byte)(j + 1), 2, string.Format("{0},{1}", item.Split(',')[0], p.iCurStack), null);
                                    }
                                }
                            }
                        }
                        else if (task.task_event[j].type == 17)
                        {
                            string[] items = task.task_event[j].total_count.Split('|');
                            foreach (string item in items)
                            {
                                foreach (Props p in props)
                                {
                                    if (p.iBigType.Equals(int.Parse(item.Split(',')[0])))
                                    {
                                        if (p.iSecondType.Equals(int.Parse(item.Split(',')[1])) || item.Split(',')[1].Equals("0"))
                                        {
                                            if (p.iThirdType.Equals(int.Parse(item.Split(',')[2])) || item.Split(',')[2].Equals("0"))
                                            {
                                                TaskEventState(true, task.id, (byte)(j + 1), 2, string.Format("{0},{1}", p.iPropsId, p.iCurStack), null);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        UpdateNpcHeadStates();
    }

    /// <summary>
    /// Removes a task when it is untimed (xian_shi == 0), not yet accepted and outside the player's
    /// level range, tied to another camp (-1 means any camp), or a reward task not yet accepted
    /// whose finish_count exceeds max_count. Otherwise it may mark the task finished, sends the
    /// event request the current step needs, and refreshes the display strings.
    /// </summary>
    public void UpdateTaskState(Task task, bool isFirstInit)
    {
        if (task.xian_shi == 0)
        {
            DelTask(task.id);
            return;
        }

        // Example: a level-20 player and a STATE_NONE task for levels 25–40 means deletion. An
        // accepted task is kept even outside its range.
        if (task.state == Task.STATE_NONE && (PlayerManager.player.iLevel < task.min_dengji || PlayerManager.player.iLevel > task.max_dengji))
        {
            DelTask(task.id);
            return;
        }

        if (task.xuqiu_zhenying != -1 && task.xuqiu_zhenying != PlayerManager.player.bCamp)
        {
            DelTask(task.id);
            return;
        }

        if (task.show_type == Task.TYPE_REWARD && task.state == Task.STATE_NONE && task.finish_count > task.max_count)
        {
            DelTask(task.id);
            return;
        }

        // Only during the first init does a task whose events are all finished become finished
        // here. A task with no events also counts as all finished. UpdateMiniShow then gets
        // isFirstInit true, so the mini line can come from a finished event.
        if (isFirstInit)
        {
            bool isFinishedTask = true;
            for (int i = 0; i < task.task_event.Length; i++)
            {
                if (task.task_event[i].state != TaskEvent.STATE_FINISHED)
                {
                    isFinishedTask = false;
                }
            }
            if (isFinishedTask)
            {
                task.state = Task.STATE_FINISHED;
                GenerateTaskInfoString(task);
                UpdateMiniShow(task, isFirstInit);
                return;
            }
        }
        if (task.state != Task.STATE_FINISHED && task.state != Task.STATE_CANT_ACCEPT)
        {
            if (task.type != Task.TYPE_ACHIEVEMENT)
            {
                // Non-achievement tasks advance at most one event per call: the loop breaks at the
                // first not-started or accepted event.
                for (int i = 0; i < task.task_event.Length; i++)
                {
                    if (task.task_event[i].state == TaskEvent.STATE_NONE)
                    {
                        // A not-started event whose required goods are held is either offered
                        // through the submit window during play or started directly (flag 0)
                        // during the first init. Reward tasks skip this step.
                        if (task.show_type != Task.TYPE_REWARD && CheckRequiredGoods(task.task_event[i]))
                        {
                            if (!isFirstInit)
                            {
                                TaskSubmitGoodsGUI tSubmitGUI = new TaskSubmitGoodsGUI(task, i);
                                Control.guiManager.OpenGUI(tSubmitGUI);
                            }
                            else
                            {
                                TaskEventState(true, task.id, (byte)(i + 1), 0, string.Empty, null);
                            }
                        }
                        break;
                    }
                    else if (task.task_event[i].state == TaskEvent.STATE_ACCEPTED)
                    {
                        // An accepted event that now meets its target is reported with flag 1.
                        // Level events (type 112) are excluded here.
                        if (IsTaskEventFinished(task.task_event[i], isFirstInit) && task.task_event[i].type != 112)
                        {
                            TaskEventState(true, task.id, (byte)(i + 1), 1, string.Empty, null);
                        }
                        break;
                    }
                    else
                    {
                        // This branch only runs for finished events, and an earlier unfinished
                        // event would have broken the loop. Reaching the last index here therefore
                        // means every event is finished, and a reward task is then marked finished
                        // locally.
                        if (i == task.task_event.Length - 1 && task.show_type == Task.TYPE_REWARD)
                        {
                            task.state = Task.STATE_FINISHED;
                        }
                    }
                }
            }
            else
            {
                // Achievement tasks check every event without breaking. Not-started events are
                // started (flag 0) whenever goods suffice, even during the first init, and
                // accepted ones are reported when complete.
                for (int i = 0; i < task.task_event.Length; i++)
                {
                    if (task.task_event[i].state == TaskEvent.STATE_NONE)
                    {
                        if (CheckRequiredGoods(task.task_event[i]))
                        {
                            TaskEventState(true, task.id, (byte)(i + 1), 0, string.Empty, null);
                        }
                    }
                    else if (task.task_event[i].state == TaskEvent.STATE_ACCEPTED)
                    {
                        if (IsTaskEventFinished(task.task_event[i]) && task.task_event[i].type != 112)
                        {
                            TaskEventState(true, task.id, (byte)(i + 1), 1, string.Empty, null);
                        }
                    }
                }
            }
        }
        GenerateTaskInfoString(task);
        UpdateMiniShow(task);
    }

    /// <summary>
    /// True when the package holds at least iNum of every required item. An event with no required
    /// items always passes.
    /// </summary>
    public bool CheckRequiredGoods(TaskEvent te)
    {
        bool flag = true;
        for (int i = 0; i < te.xuqiu_wupin.Length; i++)
        {
            if (Control.packageManager.GetPropsMoneyCountByID(te.xuqiu_wupin[i].id) < te.xuqiu_wupin[i].iNum)
            {
                flag = false;
                break;
            }
        }
        return flag;
    }

    /// <summary>
    /// Decides from cur_count and total_count whether an event's target is met; the format of both
    /// depends on te.type. Counter types compare two integers. Collection types use "id,count"
    /// entries separated by '|'. Some cases read live package counts or the player's level instead.
    /// Types 6, 7 and 8 may also rewrite cur_count and push a progress line.
    /// </summary>
    public bool IsTaskEventFinished(TaskEvent te, bool isFirstInit = false)
    {
        bool flag = false;
        switch (te.type)
        {
            case 1://与NPC交谈:
                if (int.Parse(te.cur_count) >= int.Parse(te.total_count))//服务器发送的消息已经是累加后的结果
                {
                    flag = true;
                }
                break;
            case 2://部分击杀
            case 3://单一击杀
            case 5://周围击杀
            case 10:
            case 100: //击杀n次NPC或怪物
                if (int.Parse(te.cur_count) >= int.Parse(te.total_count))//服务器发送的消息已经是累加后的结果
                {
                    flag = true;
                }
                break;
            case 4://击杀怪物集合
                // For monster sets, an id present in both lists with a current count below its
                // target makes the result false. Ids missing from cur_count are not checked.
                // Example: total "101,5|102,3" and cur "101,5|102,2" give false.
                if (te.cur_count.Equals(string.Empty))
                {
                    flag = false;
                }
                else
                {
                    string[] total_monsters = te.total_count.Split('|');
                    string[] cur_monsters = te.cur_count.Split('|');
                    flag = true;
                    for (int i = 0; i < total_monsters.Length; i++)
                    {
                        for (int j = 0; j < cur_monsters.Length; j++)
                        {
                            if (total_monsters[i].Split(',')[0].Equals(cur_monsters[j].Split(',')[0]) && int.Parse(total_monsters[i].Split(',')[1]) > int.Parse(cur_monsters[j].Split(',')[1]))
                            {
                                flag = false;
                                break;
                            }
                        }
                    }
                }
                break;
            case 6://背包道具总数(可全部提交)
            case 7://背包道具总数(需背包中道具满足要求才可以提交，提交时会扣除相应数量的道具)
                string[] total_items2 = te.total_count.Split('|');
                // An empty cur_count is seeded from total_count so the id prefixes exist, and then
                // every count is replaced with the package count. Example: total "101,5|102,3"
                // with 2 and 0 held gives "101,2|102,0".
                if (te.cur_count.Equals(string.Empty))
                {
                    te.cur_count = te.total_count;
                    UpdateCollectTaskEventCurrentCount(te, total_items2);
                }

                flag = true;
                for (int i = 0; i < total_items2.Length; i++)
                {
                    int cur = Control.packageManager.GetPropsMoneyCountByID(int.Parse(total_items2[i].Split(',')[0]));
                    // Entry i of cur_count is read as belonging to entry i of total_count. When
                    // the package now holds more than the stored count, and this is not the first
                    // init, the stored counts are refreshed and a progress line is shown.
                    if (int.Parse(te.cur_count.Split('|')[i].Split(',')[1]) < cur && !isFirstInit)
                    {
                        UpdateCollectTaskEventCurrentCount(te, total_items2);
                        Graphics.SetMissonProgress(GenerateEventInfoString(te));
                    }

                    // The result is decided by live package counts, not by cur_count, and the
                    // first item short of its target ends the check.
                    if (int.Parse(total_items2[i].Split(',')[1]) > cur)
                    {
                        flag = false;
                        break;
                    }
                }
                break;
            case 8://背包道具数量(查找是否有某品质某等级的物品代替)
                // Type 8 holds a single "id,count" pair, so it is split on ',' rather than '|'.
                string[] total_items = te.total_count.Split(',');
                if (te.cur_count.Equals(string.Empty))
                {
                    te.cur_count = te.total_count;
                    UpdateCollectTaskEventCurrentCount2(te, total_items);
                }

                flag = true;

                int cur2 = Control.packageManager.GetPropsMoneyCountByID(int.Parse(total_items[0]));
                if (int.Parse(te.cur_count.Split(',')[1]) < cur2 && !isFirstInit)
                {
                    UpdateCollectTaskEventCurrentCount2(te, total_items);
                    Graphics.SetMissonProgress(GenerateEventInfoString(te));
                }
                if (int.Parse(total_items[1]) > cur2)
                {
                    flag = false;
                }
                break;
            case 9://背包道具总数(可全部提交)
            case 16://背包道具总数(可全部提交)
                // With no progress yet, the event is unfinished. Otherwise items are matched by id
                // exactly as in the monster-set case.
                if (te.cur_count.Equals(string.Empty))
                {
                    flag = false;
                }
                else
                {
                    string[] total_items3 = te.total_count.Split('|');
                    string[] cur_items3 = te.cur_count.Split('|');
                    flag = true;
                    for (int i = 0; i < total_items3.Length; i++)
                    {
                        for (int j = 0; j < cur_items3.Length; j++)
                        {
                            if (total_items3[i].Split(',')[0].Equals(cur_items3[j].Split(',')[0]) && int.Parse(total_items3[i].Split(',')[1]) > int.Parse(cur_items3[j].Split(',')[1]))
                            {
                                flag = false;
                                break;
                            }
                        }
                    }
                }
                break;
            case 17://背包道具分类集合                
                if (te.cur_count.Equals(string.Empty))
                {
                    flag = false;
                }
                else
                {
                    string[] cond = te.total_count.Split('|');
                    string[] hascond = te.cur_count.Split('|');
                    flag = true;
                    for (int q = 0; q < cond.Length; q++)
                    {
                        for (int n = 0; n < hascond.Length; n++)
                        {
                            // Type 17 compares the fourth field: every condition is checked
                            // against every progress entry, and any entry below any condition
                            // makes the result false.
                            if (int.Parse(cond[q].Split(',')[3]) > int.Parse(hascond[n].Split(',')[3]))
                            {
                                flag = false;
                                break;
                            }
                        }
                    }
                }
                break;
            case 112://角色等级
                // Level events ignore cur_count and compare the player's live level with
                // total_count.
                if (PlayerManager.player.iLevel >= int.Parse(te.total_count))
                {
                    flag = true;
                }
                break;
            case 113://界面面板强化统计
                if (int.Parse(te.cur_count) >= int.Parse(te.total_count))//服务器发送的消息已经是累加后的结果
                {
                    flag = true;
                }
                break;
            default:
                if (int.Parse(te.cur_count) >= int.Parse(te.total_count))//服务器发送的消息已经是累加后的结果
                {
                    flag = true;
                }
                break;
        }
        return flag;
    }

    /// <summary>
    /// Replaces the text after the last comma of each cur_count entry with the package count of the
    /// item at the same index in total_count. Example: "101,5" with 2 held becomes "101,2".
    /// </summary>
    private void UpdateCollectTaskEventCurrentCount(TaskEvent te, string[] total_items2)
    {
        string[] temp = te.cur_count.Split('|');
        for (int i = 0; i < temp.Length; i++)
        {
            int cur = Control.packageManager.GetPropsMoneyCountByID(int.Parse(total_items2[i].Split(',')[0]));
            temp[i] = temp[i].Substring(0, temp[i].LastIndexOf(',') + 1) + cur;
        }
        te.cur_count = string.Join("|", temp);
    }

    /// <summary>
    /// Single-item form for type 8: the text after the last comma becomes the package count of
    /// total_items[0].
    /// </summary>
    private void UpdateCollectTaskEventCurrentCount2(TaskEvent te, string[] total_items)
    {
        int cur = Control.packageManager.GetPropsMoneyCountByID(int.Parse(total_items[0]));
        te.cur_count = te.cur_count.Substring(0, te.cur_count.LastIndexOf(',') + 1) + cur;
    }

    /// <summary>
    /// Acts on an event guide "kind,rest" by tracking an NPC, opening a window or travelling. An
    /// empty, null or "~" guide shows the cannot-track tip, and a guide without a comma shows the
    /// guide-error tip. int.Parse throws if kind is not a number, and kinds with no case do
    /// nothing.
    /// </summary>
    public void ProcessTrackTaskEvent(Task task, TaskEvent te, int eventIndex)
    {
        if (te.guide == null || te.guide.Equals(string.Empty) || te.guide.Equals("~"))
        {
            TipsInfoGUI tInfo = new TipsInfoGUI(2f, S._("无法追踪，请自行摸索！"), Color.red);
            Control.guiManager.OpenGUI(tInfo);
            return;
        }
        int commaIndex = te.guide.IndexOf(',');
        if (commaIndex != -1)
        {
            string pre = te.guide.Substring(0, commaIndex);
            string suf = te.guide.Substring(commaIndex + 1);
            switch (int.Parse(pre))
            {
                case 0://去NPC 查找没有的NPC
                    // Kinds 0 and 1 differ only in the task id handed to the NPC tracker: -1 for
                    // kind 0 and the task's id for kind 1. eventIndex is the 1-based number
                    // computed in ProcessTrackTask.
                    Control.npcManager.TrackNPCFromTask(-1, eventIndex, suf);
                    break;
                case 1://去NPC 查找有的NPC
                    Control.npcManager.TrackNPCFromTask(task.id, eventIndex, suf);
                    break;
                case 2://去副本,打开副本队一界面
                    {
                        int id = int.Parse(suf);
                        FubenManager.OpenCrossingGUI(id);
                        break;
                    }
                case 3:
                    {
                        int chapterId = int.Parse(suf);
                        FubenManager.OpenChapterGUI(chapterId);
                        break;
                    }
                case 4://武器
                    Control.fightGUI.SwitchModule(103, true);
                    break;
                case 5://技能
                    Control.fightGUI.SwitchModule(102, true);
                    break;
                case 6://角色面板
                    Control.fightGUI.SwitchModule(101, true);
                    break;
                case 7://装备
                    Control.fightGUI.SwitchModule(104, true);
                    break;
                case 8://去某地图某场景
                    {
                        // Rest is "sceneId,x,y,z". float.Parse uses the current culture, so the
                        // decimal separator in the guide text has to match it.
                        string[] temp = suf.Split(',');
                        int toSceneId = int.Parse(temp[0]);
                        float x = float.Parse(temp[1]);
                        float y = float.Parse(temp[2]);
                        float z = float.Parse(temp[3]);
                        Vector3 pos = new Vector3(x, y, z);
                        TransmitManager.TrackWildWorld(toSceneId, pos);
                        break;
                    }
                case 9://追踪某个NPC
                    Control.npcManager.TrackNPC(int.Parse(suf), true);
                    break;
                case 10:
                    AuctionMainGUI gui = new AuctionMainGUI(suf);
                    Control.guiManager.OpenGUI(gui);
                    break;
                case 11:                                      
                    StoreBusinessGUI sto = new StoreBusinessGUI((BusinessManager.EnumStoreType)((byte)int.Parse(suf)));                   
                    Control.guiManager.OpenGUI(sto);
                    break;
                case 12: //对应人数的副本
                    // Only the seven values 101–107 open an entrance window, each with the same
                    // number. Any other value does nothing.
                    if (suf.Equals("101"))
                    {
                        PlayEntranceGUI pe1 = new PlayEntranceGUI(101);
                        Control.guiManager.OpenGUI(pe1);
                    }
                    else if (suf.Equals("102"))
                    {
                        PlayEntranceGUI pe2 = new PlayEntranceGUI(102);
                        Control.guiManager.OpenGUI(pe2);
                    }
                    else if (suf.Equals("103"))
                    {
                        PlayEntranceGUI pe3 = new PlayEntranceGUI(103);
                        Control.guiManager.OpenGUI(pe3);
                    }
                    else if (suf.Equals("104"))
                    {
                        PlayEntranceGUI pe4 = new PlayEntranceGUI(104);
                        Control.guiManager.OpenGUI(pe4);
                    }
                    else if (suf.Equals("105"))
                    {
                        PlayEntranceGUI pe5 = new PlayEntranceGUI(105);
                        Control.guiManager.OpenGUI(pe5);
                    }
                    else if (suf.Equals("106"))
                    {
                        PlayEntranceGUI pe6 = new PlayEntranceGUI(106);
                        Control.guiManager.OpenGUI(pe6);
                    }
                    else if (suf.Equals("107"))
                    {
                        PlayEntranceGUI pe7 = new PlayEntranceGUI(107);
                        Control.guiManager.OpenGUI(pe7);
                    }
                    break;
                // Kinds 13 to 17 are accepted but perform no action.
                case 13://强化
                    break;
                case 14://炼金
                    break;
                case 15://宝石
                    break;
                case 16://附魔
                    break;
                case 17:
                    break;
                case 18:
                    // Values 101–103 open task window tabs 0–2. Values 104–107 open tab 3 with
                    // sub-tab 1–4, and 108 opens tab 3 with sub-tab 0. Other values do nothing.
                    if (suf.Equals("101"))
                    {
                        TaskGUI tgui101 = new TaskGUI(0);
                        Control.guiManager.OpenGUI(tgui101);
                    }
                    else if (suf.Equals("102"))
                    {
                        TaskGUI tgui102 = new TaskGUI(1);
                        Control.guiManager.OpenGUI(tgui102);
                    }
                    else if (suf.Equals("103"))
                    {
                        TaskGUI tgui103 = new TaskGUI(2);
                        Control.guiManager.OpenGUI(tgui103);
                    }
                    else if (suf.Equals("104"))
                    {
                        TaskGUI tgui104 = new TaskGUI(3, 1);
                        Control.guiManager.OpenGUI(tgui104);
                    }
                    else if (suf.Equals("105"))
                    {
                        TaskGUI tgui105 = new TaskGUI(3, 2);
                        Control.guiManager.OpenGUI(tgui105);
                    }
                    else if (suf.Equals("106"))
                    {
                        TaskGUI tgui106 = new TaskGUI(3, 3);
                        Control.guiManager.OpenGUI(tgui106);
                    }
                    else if (suf.Equals("107"))
                    {
                        TaskGUI tgui107 = new TaskGUI(3, 4);
                        Control.guiManager.OpenGUI(tgui107);
                    }
                    else if (suf.Equals("108"))
                    {
                        TaskGUI tgui108 = new TaskGUI(3, 0);
                        Control.guiManager.OpenGUI(tgui108);
                    }
                    break;
                case 19:
                    // Kind 19 shows the rest of the guide text itself as a green tip.
                    TipsInfoGUI tipsGUI = new TipsInfoGUI(2f, suf, Color.green);
                    Control.guiManager.OpenGUI(tipsGUI);
                    break;
                case 20:
                    LevelGuide();
                    break;
                case 109://身上装备
                    // Kinds 109–111 open the equipment window for the worn, carried or bound pack
                    // respectively. When the manager returns no window, a red tip is shown
                    // instead.
                    IGUI gui109 = Control.guiManager.GetGUIFromID(GUIDef.GUI_EquipStrengthenGUI, ((int)ItemPack.EType.ENUM_PACK_EQUITS).ToString());
                    if (gui109 != null)
                    {
                        Control.guiManager.OpenGUI(gui109);
                    }
                    else
                    {
                        TipsInfoGUI tInfo = new TipsInfoGUI(2f, S._("没有身着装备"), Color.red);
                        Control.guiManager.OpenGUI(tInfo);
                    }
                    break;
                case 110://随身装备
                    IGUI gui110 = Control.guiManager.GetGUIFromID(GUIDef.GUI_EquipStrengthenGUI, ((int)ItemPack.EType.ENUM_PACK_BACKBAG).ToString());
                    if (gui110 != null)
                    {
                        Control.guiManager.OpenGUI(gui110);
                    }
                    else
                    {
                        TipsInfoGUI tInfo = new TipsInfoGUI(2f, S._("没有身着装备"), Color.red);
                        Control.guiManager.OpenGUI(tInfo);
                    }
                    break;
                case 111://绑定装备
                    IGUI gui111 = Control.guiManager.GetGUIFromID(GUIDef.GUI_EquipStrengthenGUI, ((int)ItemPack.EType.ENUM_PACK_BINDBAG).ToString());
                    if (gui111 != null)
                    {
                        Control.guiManager.OpenGUI(gui111);
                    }
                    else
                    {
                        TipsInfoGUI tInfo = new TipsInfoGUI(2f, S._("没有身着装备"), Color.red);
                        Control.guiManager.OpenGUI(tInfo);
                    }
                    break;
                case 113://成就任务
                    Control.guiManager.OpenGUI(Control.guiManager.GetGUIFromID(GUIDef.GUI_HordeChooseGUI, "0"));
                    break;
            }
        }
        else
        {
            TipsInfoGUI tInfo = new TipsInfoGUI(2f, S._("引导标识错误！"), Color.red);
            Control.guiManager.OpenGUI(tInfo);
            return;
        }
    }

    /// <summary>
    /// Always opens the helper window first, then a tip. The tip names the task's min_dengji when a
    /// task is given, and uses generic wording when task is null (for example from guide kind 20).
    /// </summary>
    public void LevelGuide(Task task = null)
    {
        Control.guiManager.OpenGUI(new HelperMainGUI(1));

        if (task == null)
        {
            var tInfo = new TipsInfoGUI(2f, S._("等级不足，你可以通过以下途径提升等级或战力！"), Color.green);
            Control.guiManager.OpenGUI(tInfo);
        }

        else
        {
            var tInfo = new TipsInfoGUI(2f, string.Format(S._("需求等级【{0}】，你可以通过以下途径提升等级或战力！"), task.min_dengji), Color.green);
            Control.guiManager.OpenGUI(tInfo);
        }
    }

    /// <summary>
    /// Tasks waiting on their level go to LevelGuide. Otherwise the first unfinished event is
    /// tracked, with eventIndex made 1-based by counting before the finished check: events
    /// finished, accepted give 2. If every event is finished, the task window opens for this task
    /// unless one is already open.
    /// </summary>
    public void ProcessTrackTask(Task task)
    {
        if (task.state == Task.STATE_CANT_ACCEPT)
        {
            LevelGuide(task);
            return;
        }
        TaskEvent te = null;
        int eventIndex = 0;
        foreach (TaskEvent tet in task.task_event)
        {
            eventIndex++;
            if (tet.state == TaskEvent.STATE_FINISHED) continue;
            te = tet;
            break;
        }
        if (te == null)
        {
            if (Control.guiManager.FindGUI(GUIDef.GUI_TaskGUI) == null)
            {
                Control.guiManager.OpenGUI(new TaskGUI(task));
            }
        }
        else
        {
            ProcessTrackTaskEvent(task, te, eventIndex);
        }
    }

    /// <summary>
    /// The request sends the task id and marks sending status 11421. On success the reply sets the
    /// task accepted and its first event to the server's state. UpdateTaskState then runs at once,
    /// so it may send an event request or open the submit window before the counters, windows, tip
    /// and tracker are updated.
    /// </summary>
    public void AcceptTask(bool isReq, int task_id, Message msg = null)
    {
        if (isReq)
        {
            Message message = new Message((short)1421);
            message.PutInt(task_id);
            message.Send();
            message = null;

            MessageHandler.EnableSendingStatus(11421);
            return;
        }

        short flag = msg.GetShort();

        if (flag == 0)
        {
            int id = msg.GetInt();
            byte state = msg.GetByte();

            Task t;
            // An id not present in tasks is ignored without any message, even though the server
            // reported success.
            if (tasks.TryGetValue(id, out t))
            {
                t.state = Task.STATE_ACCEPTED;
                t.task_event[0].state = state;

                UpdateTaskState(t, false);

                if (t.type == Task.TYPE_BUSINESS)
                {
                    shangmeng_accept++;
                    UpdateBusinessRewardGUI();
                }
                else if (t.type == Task.TYPE_CAMP)
                {
                    zhenying_accept++;
                    UpdateCampRewardOneGUI();
                    UpdateCampRewardTwoGUI();
                }


                string ts = string.Format(S._("接受任务【{0}】"), t.name);
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, ts, Color.green));
                ChatSystemManager.HandleLoaclMessage(ts);
                TaskSelect();

                Control.myGuideManager.TriggerGuide(MyGuide.ETrigger.EAcceptMission, t.id.ToString());
            }
        }
        else if (flag == -1)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("接任务请求失败！（错误码：-1）"), Color.red));
        }
        else if (flag == -2)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("接任务服务器错误！（错误码：-2）"), Color.red));
        }
        else if (flag == -3)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("该类任务接取次数已达到上限！"), Color.red));
        }
    }

    /// <summary>
    /// Reports progress on one event. In this class flag 0 starts an event whose goods are held,
    /// flag 1 reports an accepted event complete, and flag 2 sends item progress "id,count".
    /// event_index is 1-based. The reply handling only shows errors and changes no task state for
    /// any status.
    /// </summary>
    public void TaskEventState(bool isReq, int task_id, byte event_index, byte flag, string updateParams, Message msg)
    {
        if (isReq)
        {
            Message message = new Message((short)1422);
            message.PutInt(task_id);
            message.PutByte(event_index);
            message.PutByte(flag);
            message.PutString(updateParams);
            message.Send();
            message = null;
            return;
        }

        short state = msg.GetShort();

        if (state == -1)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("任务条件未达成！"), Color.red));
            int id = msg.GetInt();
            byte index = msg.GetByte();
        }

        else if (state == -2)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("任务事件服务器错误！（错误码：-2）"), Color.red));
        }
        else if (state == -3)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("任务事件已领取！（错误码：-3）"), Color.red));
        }
        else if (state == -5)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("任务事件未领取！（错误码：-5）"), Color.red));
        }
        else if (state == -6)
        {
            // -6 lists each missing item with its shortfall. Example: need 5, hold 2 gives a line
            // for 3 missing. index is 1-based, hence index - 1.
            int id = msg.GetInt();
            byte index = msg.GetByte();
            Task t;
            if (tasks.TryGetValue(id, out t))
            {
                TaskEvent te = t.task_event[index - 1];
                if (te != null && te.xuqiu_wupin != null)
                {
                    string tips = string.Empty;
                    for (int i = 0; i < te.xuqiu_wupin.Length; i++)
                    {
                        Reward reward = te.xuqiu_wupin[i];
                        int playerHold = Control.packageManager.GetPropsMoneyCountByID(reward.id);//背包中拥有的数量
                        if (reward.iNum > playerHold)
                        {
                            tips += string.Format(S._("缺少{0}个[{1}]\n"), reward.iNum - playerHold, reward.strName);
                        }
                    }

                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, tips, Color.red));
                }
                else
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("任务需求物品数量不足！（错误码：-6）"), Color.red));
                }
            }
        }
    }

    /// <summary>
    /// Applies server progress for one task. Each record gives a 1-based event index, a new state
    /// and a progress string. Finished events never change again. Afterwards the task's strings,
    /// mini line and the tracker are rebuilt, and the sync guide trigger fires. An unknown task id
    /// leaves the rest of the message unread.
    /// </summary>
    public void SyncTaskEvent(Message msg)
    {
        short state = msg.GetShort();

        if (state == 0)
        {
            int id = msg.GetInt();
            Task t;
            if (tasks.TryGetValue(id, out t))
            {
                short temp = msg.GetShort();
                for (int i = 0; i < temp; i++)
                {
                    byte index = msg.GetByte();
                    byte flag = msg.GetByte();
                    string updateparams = msg.GetString();

                    // For guide tasks, a record after the first with no progress text moves the
                    // guide to step i.
                    if (i > 0 && updateparams.Equals(string.Empty) && IsNewPlayerGuideTask(t))
                    {
                        Control.guideManager.ChangeStatusStep(i);
                    }

                    TaskEvent te = t.task_event[index - 1];
                    if (te != null)
                    {
                        int oldstate = te.state;
                        if (oldstate == TaskEvent.STATE_FINISHED) continue;
                        te.state = flag;
                        // A move to not-started or finished refreshes the NPC markers and skips
                        // the progress update. Main and branch tasks whose events are all done
                        // send the finish request themselves. Achievement tasks are only marked
                        // finished, because the player submits them from the task window.
                        if (te.state == TaskEvent.STATE_NONE || te.state == TaskEvent.STATE_FINISHED)
                        {
                            UpdateNpcHeadStates();
                            if (t.type == Task.TYPE_MAIN || t.type == Task.TYPE_BRANCH)
                            {
                                bool isFinishedTask = true;
                                foreach (TaskEvent te2 in t.task_event)
                                {
                                    if (te2.state != TaskEvent.STATE_FINISHED)
                                    {
                                        isFinishedTask = false;
                                    }
                                }
                                if (isFinishedTask)
                                {
                                    t.state = Task.STATE_FINISHED;
                                    FinishTask(true, t.id, 0, null);
                                }
                            }
                            if (t.type == Task.TYPE_ACHIEVEMENT)
                            {
                                bool isFinishedTask = true;
                                foreach (TaskEvent te2 in t.task_event)
                                {
                                    if (te2.state != TaskEvent.STATE_FINISHED)
                                    {
                                        isFinishedTask = false;
                                    }
                                }
                                if (isFinishedTask)
                                {
                                    //跳出提示框
                                    t.state = Task.STATE_FINISHED;
                                    GenerateTaskInfoString(t);
                                    ChatSystemManager.HandleLoaclMessage(string.Format(S._("成就任务【{0}】已达成，请到任务管理器中提交！"), t.name));
                                    //更新登陆提示成就未完成数量
                                    UpdateMisionSystemNotice();
                                }
                            }

                            continue;
                        }
                        // For any other state the server's progress string is stored as is and the
                        // display text is rebuilt. That rebuild can clear isNewGet once progress
                        // is non-zero.
                        te.cur_count = updateparams;
                        te.show_desc = GenerateEventInfoString(te);

                        if (t.type != Task.TYPE_ACHIEVEMENT && te.type != 112)
                        {
                            if (Config.isDebugLog)
                            {
                                ChatSystemManager.HandleLoaclMessage("Log Task SyncTaskEvent : " + te.show_desc);
                            }

                            // The first progress on an event gets a toast with a randomly chosen
                            // lead-in. Later updates only show the progress line.
                            if (te.isNewGet)
                            {
                                string[] strs = new string[] { S._("接下来，"), S._("新的命令："), S._("别停下！"), S._("继续冒险：") };
                                int j = UnityEngine.Random.Range(0, strs.Length);
                                string tips = string.Format("<color=yellow>{0}</color>{1}", strs[j], te.show_desc);
                                var tInfo = new TipsInfoGUI(3f, tips, Color.green);
                                Control.guiManager.OpenGUI(tInfo);
                            }
                            else
                            {
                                Graphics.SetMissonProgress(te.show_desc);
                            }
                        }
                    }
                }

                GenerateTaskInfoString(t);
                UpdateMiniShow(t);
                TaskSelect();

                Control.myGuideManager.TriggerGuide(MyGuide.ETrigger.ESyncMission, t.id.ToString());
            }
        }
        else if (state == -1)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("任务事件同步请求失败！（错误码：-1）"), Color.red));
        }
        else if (state == -2)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("任务事件同步服务器错误！（错误码：-2）"), Color.red));
        }
    }

    /// <summary>
    /// 完成任务
    /// </summary>
    public void FinishTask(bool isReq, int task_id, byte pay, Message msg = null)
    {
        // The request sends the task id and pay (read back as pay2; 1 means quick completion paid
        // with currency) and marks sending status 11424. On success each reward record (economic
        // value id byte, amount) is applied before the task is looked up, so rewards are read from
        // the message even for an unknown id.
        if (isReq)
        {
            Message message = new Message((short)1424);
            message.PutInt(task_id);
            message.PutByte(pay);
            message.Send();
            message = null;
            MessageHandler.EnableSendingStatus(11424);
            return;
        }

        short flag = msg.GetShort();

        if (flag == 0)
        {
            int id = msg.GetInt();
            byte pay2 = msg.GetByte();

            short jnum = msg.GetShort();
            Reward[] jiangli = new Reward[jnum];
            for (int i = 0; i < jnum; i++)
            {
                Reward newjl = new Reward();
                newjl.iType = 1;
                newjl.id = msg.GetByte();
                newjl.iNum = msg.GetInt();

                jiangli[i] = newjl;
            }

            Task t;
            if (tasks.TryGetValue(id, out t))
            {
                var taskType = t.type;

                for (int i = 0; i < jiangli.Length; i++)
                {
                    PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)jiangli[i].id, jiangli[i].iNum, 3, "完成任务获得");

                    //成就任务金币得到没有统计
                    if (t.type == Task.TYPE_ACHIEVEMENT && jiangli[i].id == 12)
                    {
                        Statistics.GetGameCoin(string.Format("{0}|{1}|{2}|{3}|{4}", jiangli[i].iNum, "金币", 2, "成就任务获取",
                        PlayerManager.player.iJinBi));
                    }

                }
            
                string txt = S._("完成任务【");

                if (t.type == Task.TYPE_MAIN)
                {
                    txt = S._("完成主线任务【");
                }
                else if (t.type == Task.TYPE_BRANCH)
                {
                    txt = S._("完成支线任务【");
                }
                else if (t.type == Task.TYPE_DAILY)
                {
                    txt = S._("完成日常任务【");
                }
                else if (t.type == Task.TYPE_BUSINESS)
                {
                    txt = S._("完成武盟赏金任务【");
                }
                else if (t.type == Task.TYPE_CAMP)
                {
                    txt = S._("完成阵营赏金任务【");
                }
                else if (t.type == Task.TYPE_ACHIEVEMENT)
                {
                    txt = S._("完成成就任务【");
                }

                ChatSystemManager.HandleLoaclMessage(string.Format("{0}{1}】", txt, t.name));

                Graphics.SetMissionComplete();

                // Type code reported to statistics: types 1, 2 and 3 map to 2, 3 and 4, and every
                // other type maps to 6.
                int taskType2 = 6;

                //统计
                if (t.type == 1)
                {
                    taskType2 = 2;
                }
                if (t.type == 2)
                {
                    taskType2 = 3;
                }
                if (t.type == 3)
                {
                    taskType2 = 4;
                }
                if (t.type == 4)
                {
                    taskType2 = 6;
                }

                int taskFlag = 0;

                string str = string.Format("{0}|{1}|{2}|{3}", t.id, t.name, taskType2, taskFlag);

                Statistics.TaskFinish(str);

                // Reward tasks repeat: the count goes up, and the task is removed once it reaches
                // max_count, otherwise it is reset to not-started. Example: with max_count 3, the
                // third finish makes the count 3 and deletes the task.
                if (t.show_type == Task.TYPE_REWARD)
                {
                    t.finish_count++;
                    if (t.finish_count >= t.max_count)
                    {
                        DelTask(id);
                    }
                    else
                    {
                        ResetTask(t);
                        TaskSelect();
                    }
                }
                else if (t.show_type == Task.TYPE_DAILY)
                {
                    // Quick completion deducts the cost from finish_cost "valueType,amount".
                    if (pay2 == 1)
                    {
                        string[] finish_cost = t.finish_cost.Split(',');

                        PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)(int.Parse(finish_cost[0])), -int.Parse(finish_cost[1]), 1, "快速完成任务消耗");
                    }
                    finish_huoyue += t.huo_yue;

                    string huoYueTip = string.Empty;
                    // Names the first tier still ahead of the new total. Example: tiers 30, 60,
                    // 100 and a total of 45 give a tip 15 short of the middle tier. At or past the
                    // third tier no tip is shown.
                    if (finish_huoyue < taskDaily[0].huo_yue)
                    {
                        huoYueTip = string.Format(S._("获得日常活跃度【{0}】，距离初级活跃度奖励还差【{1}】"), t.huo_yue, taskDaily[0].huo_yue - finish_huoyue);
                    }
                    else if (finish_huoyue < taskDaily[1].huo_yue)
                    {
                        huoYueTip = string.Format(S._("获得日常活跃度【{0}】，距离中级活跃度奖励还差【{1}】"), t.huo_yue, taskDaily[1].huo_yue - finish_huoyue);
                    }
                    else if (finish_huoyue < taskDaily[2].huo_yue)
                    {
                        huoYueTip = string.Format(S._("获得日常活跃度【{0}】，距离高级活跃度奖励还差【{1}】"), t.huo_yue, taskDaily[2].huo_yue - finish_huoyue);
                    }

                    if (huoYueTip != string.Empty)
                    {
                        ChatSystemManager.HandleLoaclMessage(huoYueTip);
                    }
                    UpdateTaskDailyRewardState();

                    if (isHaveReward) //存在未领取的奖励，显示提示信息
                    {
                        ChatSystemManager.HandleLoaclMessage(S._("您有未领取的日常活跃度奖励！"));
                    }

                    DelTask(id);
                }
                else
                {
                    DelTask(id);
                }
                // The type captured before deletion picks the window to refresh: the achievement
                // view for achievement tasks, the general task window otherwise.
                if (taskType == Task.TYPE_ACHIEVEMENT)
                {
                    UpdateAchievementTaskGUI();
                }
                else
                {
                    UpdateTaskGUI();
                }

                Control.myGuideManager.TriggerGuide(MyGuide.ETrigger.EFinishMission, t.id.ToString());
            }
            // These refreshes run after any successful reply, even when the task id was not found.
            if (!PlayerManager.isInScene)
            {
                UpdateFubenTaskTrackList(SceneManager.sceneCore.iBaseId);
            }
            UpdateMisionSystemNotice();
            UpdateNpcHeadStates();

            Control.audioManager.PlaySound("yx_ui_xx_wcrenwu");
        }
        else if (flag == -1)
        {
            var tInfo = new TipsInfoGUI(2f, S._("完成任务请求失败！（错误码：-1）"), Color.red);
            Control.guiManager.OpenGUI(tInfo);
        }
        else if (flag == -2)
        {
            var tInfo = new TipsInfoGUI(2f, S._("完成任务服务器错误！（错误码：-2）"), Color.red);
            Control.guiManager.OpenGUI(tInfo);
        }
        else if (flag == -3)
        {
            var tInfo = new TipsInfoGUI(2f, S._("背包空间不足，无法提交任务！"), Color.red);
            Control.guiManager.OpenGUI(tInfo);
        }
        else if (flag == -4)
        {
            var tInfo = new TipsInfoGUI(2f, S._("货币不足，无法自动完成！"), Color.red);
            Control.guiManager.OpenGUI(tInfo);
        }
    }

    /// <summary>
    /// True when some tier not yet claimed (flag != 1) has a threshold at or below finish_huoyue.
    /// Empty taskDaily gives false.
    /// </summary>
    public void UpdateTaskDailyRewardState()
    {
        bool flag = false;
        for (int i = 0; i < taskDaily.Count; i++)
        {
            if (taskDaily[i].flag != 1 && taskDaily[i].huo_yue <= finish_huoyue)
            {
                flag = true;
                break;
            }
        }
        isHaveReward = flag;
    }

    /// <summary>
    /// Badge count is 1 for a pending daily reward, plus the remaining business and camp slots
    /// while rewards are enabled, plus finished achievements waiting to be submitted. Example:
    /// reward pending, business 5/2, camp 3/3, 2 finished achievements give 1 + 3 + 0 + 2 = 6.
    /// </summary>
    public void UpdateMisionSystemNotice()
    {

        int iCount = 0;

        if (isHaveReward)
        {
            iCount++;
        }

        if ((shangmeng_max - shangmeng_accept > 0) && isRewardEnable)
        {
            iCount += shangmeng_max - shangmeng_accept;
        }

        if ((zhenying_max - zhenying_accept > 0) && isRewardEnable)
        {
            iCount += zhenying_max - zhenying_accept;
        }

        iChengJiuMissonCount = 0;

        if (tasks != null)
        {
            foreach (KeyValuePair<int, Task> temp in tasks)
            {
                if(temp.Value != null && temp.Value.type == Task.TYPE_ACHIEVEMENT && temp.Value.state == Task.STATE_FINISHED)
                {
                    iChengJiuMissonCount++;
                }
            }
        }

        iCount += iChengJiuMissonCount;

        Control.fightGUI.SetNotifyNum(BtnFunc.renwu, 0, iCount);


        // Per-category finished achievement counts live in a static array indexed by category
        // constant minus 2. They are zeroed and recounted from Control.taskManager.tasks rather
        // than this instance's field.
        Task.ACHIEVENMENT_TYPE_FINISHICOUNT[Task.TYPE_ACHIEVEMENT_EXPERIENCE - 2] = 0;
        Task.ACHIEVENMENT_TYPE_FINISHICOUNT[Task.TYPE_ACHIEVEMENT_PROGRESS - 2] = 0;
        Task.ACHIEVENMENT_TYPE_FINISHICOUNT[Task.TYPE_ACHIEVEMENT_UPGRADE - 2] = 0;
        Task.ACHIEVENMENT_TYPE_FINISHICOUNT[Task.TYPE_ACHIEVEMENT_INTERACT - 2] = 0;

        foreach (var temp in Control.taskManager.tasks.Values)
        {
            if (temp.show_type == Task.TYPE_ACHIEVEMENT)//成就任务
            {
                if (temp.chengjiu_type == Task.TYPE_ACHIEVEMENT_EXPERIENCE && temp.state == Task.STATE_FINISHED)
                {
                    Task.ACHIEVENMENT_TYPE_FINISHICOUNT[Task.TYPE_ACHIEVEMENT_EXPERIENCE - 2]++;
                }
                else if (temp.chengjiu_type == Task.TYPE_ACHIEVEMENT_PROGRESS && temp.state == Task.STATE_FINISHED)
                {
                    Task.ACHIEVENMENT_TYPE_FINISHICOUNT[Task.TYPE_ACHIEVEMENT_PROGRESS - 2]++;
                }
                else if (temp.chengjiu_type == Task.TYPE_ACHIEVEMENT_UPGRADE && temp.state == Task.STATE_FINISHED)
                {
                    Task.ACHIEVENMENT_TYPE_FINISHICOUNT[Task.TYPE_ACHIEVEMENT_UPGRADE - 2]++;
                }
                else if (temp.chengjiu_type == Task.TYPE_ACHIEVEMENT_INTERACT && temp.state == Task.STATE_FINISHED)
                {
                    Task.ACHIEVENMENT_TYPE_FINISHICOUNT[Task.TYPE_ACHIEVEMENT_INTERACT - 2]++;
                }
            }
        }
    }

    /// <summary>
    /// Returns every event to not-started with cleared text. Progress is zeroed while item ids are
    /// kept through GenerateCurCountString, so the task can be taken again.
    /// </summary>
    private void ResetTask(Task task)
    {
        for (int i = 0; i < task.task_event.Length; i++)
        {
            task.task_event[i].state = TaskEvent.STATE_NONE;
            task.task_event[i].show_desc = string.Empty;
            task.task_event[i].mini_count = string.Empty;
            task.task_event[i].cur_count = GenerateCurCountString(task.task_event[i]);
        }
        task.state = Task.STATE_NONE;
        GenerateTaskInfoString(task);
        UpdateMiniShow(task);
    }

    /// <summary>
    /// The request sends the tier threshold and marks sending status 11426. On success the currency
    /// rewards are applied as they are read, item records are read into a local array, and every
    /// tier whose threshold equals the returned id is marked claimed before the reward flag and
    /// badge are refreshed.
    /// </summary>
    public void DailyAward(bool isReq, short huoyue, Message msg)
    {
        if (isReq)
        {
            Message message = new Message((short)1426);
            message.PutShort(huoyue);
            message.Send();
            message = null;

            MessageHandler.EnableSendingStatus(11426);
            return;
        }

        short flag = msg.GetShort();

        if (flag == 0)
        {
            short id = msg.GetShort();

            short cnums = msg.GetShort();

            Reward[] jiangli = new Reward[cnums];
            for (int i = 0; i < cnums; i++)
            {
                Reward newjl = new Reward();
                newjl.iType = 1;
                newjl.id = msg.GetByte();
                newjl.iNum = msg.GetInt();

                jiangli[i] = newjl;
                PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)newjl.id, newjl.iNum, 3, "日常任务活跃度奖励");

            }

            short pnums = msg.GetShort();

            Reward[] prop = new Reward[pnums];
            for (int i = 0; i < pnums; i++)
            {
                Reward newprop = new Reward();
                newprop.id = msg.GetInt();
                newprop.strName = msg.GetString();
                newprop.strIcon = msg.GetString();
                newprop.iQuality = msg.GetByte();
                newprop.iNum = msg.GetShort();

                prop[i] = newprop;
            }

            for (int i = 0; i < taskDaily.Count; i++)
            {
                if (taskDaily[i].huo_yue == id)
                {
                    taskDaily[i].flag = 1;
                }
            }

            UpdateTaskDailyRewardState();

            Control.audioManager.PlaySound("yx_ui_jianglilq");

            UpdateMisionSystemNotice();
        }
        else if (flag == -1)
        {
            var tInfo = new TipsInfoGUI(2f, S._("领取活跃奖励请求失败！（错误码：-1）"), Color.red);
            Control.guiManager.OpenGUI(tInfo);
        }
        else if (flag == -2)
        {
            var tInfo = new TipsInfoGUI(2f, S._("领取活跃奖励服务器错误！（错误码：-2）"), Color.red);
            Control.guiManager.OpenGUI(tInfo);
        }
        else if (flag == -3)
        {
            var tInfo = new TipsInfoGUI(2f, S._("背包空间不足，无法领取！"), Color.red);
            Control.guiManager.OpenGUI(tInfo);
        }
        else if (flag == -4)
        {
            var tInfo = new TipsInfoGUI(2f, S._("该奖励已经领取！"), Color.red);
            Control.guiManager.OpenGUI(tInfo);
        }
        else if (flag == -5)
        {
            var tInfo = new TipsInfoGUI(2f, S._("该奖励不可领取！"), Color.red);
            Control.guiManager.OpenGUI(tInfo);
        }
    }

    /// <summary>
    /// The request has no payload and marks sending status 11427. On success each record updates
    /// the competition counts of a known task; records for unknown ids are still read, so the
    /// stream stays aligned.
    /// </summary>
    public void RefreshCompete(bool isReq, Message msg)
    {
        if (isReq)
        {
            Message message = new Message((short)1427);
            message.Send();
            message = null;
            MessageHandler.EnableSendingStatus(11427);
            return;
        }

        short flag = msg.GetShort();
        if (flag == 0)
        {
            short num = msg.GetShort();
            for (int i = 0; i < num; i++)
            {
                int id = msg.GetInt();
                short compete_total_count = msg.GetShort();
                short compete_cur_count = msg.GetShort();

                Task t;
                if (tasks.TryGetValue(id, out t))
                {
                    t.compete_total_count = compete_total_count;
                    t.compete_cur_count = compete_cur_count;
                }
            }
        }
        else if (flag == -1)
        {
            var tInfo = new TipsInfoGUI(2f, S._("刷新竞争任务请求失败！（错误码：-1）"), Color.red);
            Control.guiManager.OpenGUI(tInfo);
        }
        else if (flag == -2)
        {
            var tInfo = new TipsInfoGUI(2f, S._("刷新竞争任务服务器错误！（错误码：-2）"), Color.red);
            Control.guiManager.OpenGUI(tInfo);
        }
    }

    /// <summary>
    /// Builds zero progress for an event, keeping ids in collection formats. Example: "101,4|102,3"
    /// becomes "101,0|102,0". Counter and level types become "0". An empty collection cur_count
    /// stays empty.
    /// </summary>
    private string GenerateCurCountString(TaskEvent te)
    {
        string cur_count = string.Empty;
        switch (te.type)
        {
            case 1://与NPC交谈
            case 2://部分击杀
            case 3://单一击杀
            case 5://周围击杀
            case 10://单一击杀
            case 100://单一击杀
            case 112://角色等级
                cur_count = "0";
                break;
            case 4://击杀怪物集合
            case 6://道具数量(可全部提交)
            case 7://道具数量(需背包中道具满足要求才可以提交，提交时会扣除相应数量的道具)
            case 9://道具数量(可全部提交)
            case 16://道具数量(可全部提交)
            case 17://道具分类
                if (!te.cur_count.Equals(string.Empty))
                {
                    string[] temp = te.cur_count.Split('|');
                    for (int i = 0; i < temp.Length; i++)
                    {
                        temp[i] = temp[i].Substring(0, temp[i].LastIndexOf(',') + 1) + "0";
                    }
                    cur_count = string.Join("|", temp);
                }
                break;
            case 8://道具数量(查找是否有某品质某等级的物品代替)
                // Type 8 keeps its single id and zeroes the count after the last comma.
                cur_count = te.cur_count.Substring(0, te.cur_count.LastIndexOf(',') + 1) + "0";
                break;
            default:
                cur_count = "0";
                break;
        }
        return cur_count;
    }

    /// <summary>
    /// Returns the multi-line description for the task window. As side effects it sets
    /// te.mini_count for the compact tracker, fills an empty cur_count for counter, talk and level
    /// types, and clears isNewGet once any progress is seen. Names come from item_names through its
    /// indexer, which throws KeyNotFoundException for an id the server did not send.
    /// </summary>
    private string GenerateEventInfoString(TaskEvent te)
    {
        string txt = string.Empty;
        switch (te.type)
        {
            case 1://与NPC交谈:
                // Talk events store "1" or "0" depending on whether they are finished, and show
                // only the description.
                if (te.cur_count.Equals(string.Empty))
                {
                    if (te.state == TaskEvent.STATE_FINISHED)
                    {
                        te.cur_count = "1";
                    }
                    else
                    {
                        te.cur_count = "0";
                    }
                }
                else if (!te.cur_count.Equals("0"))
                {
                    te.isNewGet = false;
                }
                te.mini_count = S._("交谈");
                txt = te.desc;
                break;
            case 2://部分击杀
            case 3://单一击杀
            case 5://周围击杀
            case 10:
            case 100://单一击杀
                // An empty counter is filled with 0, or with the target once the event is
                // finished. The text says completed when the counts match as strings or the state
                // is finished.
                if (te.cur_count.Equals(string.Empty))
                {
                    if (te.state != TaskEvent.STATE_FINISHED)
                    {
                        te.cur_count = "0";
                    }
                    else
                    {
                        te.cur_count = te.total_count;
                    }
                }
                else if (!te.cur_count.Equals("0"))
                {
                    te.isNewGet = false;
                }
                te.mini_count = "(" + te.cur_count + "/" + te.total_count + ")";
                if (te.cur_count == te.total_count || te.state == TaskEvent.STATE_FINISHED)
                {
                    txt = string.Format(S._("{0}: (已完成)"), te.desc);
                }
                else
                {
                    txt = te.desc + ": (" + te.cur_count + "/" + te.total_count + ")";
                }
                break;
            case 4://击杀怪物集合
                txt = te.desc + ":";
                string[] total_monsters = te.total_count.Split('|');

                string cc = string.Empty;
                // Without progress, each monster shows 0 of its target, or completed once the
                // event is finished.
                if (te.cur_count.Equals(string.Empty))
                {
                    for (int i = 0; i < total_monsters.Length; i++)
                    {
                        if (te.state == TaskEvent.STATE_FINISHED)
                        {
                            cc = S._("已完成");
                            txt += "\n    " + te.item_names[total_monsters[i].Split(',')[0]] + " (" + cc + ")";
                        }
                        else
                        {
                            cc = "0" + "/" + total_monsters[i].Split(',')[1];
                            txt += "\n    " + te.item_names[total_monsters[i].Split(',')[0]] + " (" + cc + ")";
                        }
                    }
                }
                else
                {
                    string[] cur_monsters = te.cur_count.Split('|');

                    for (int i = 0; i < total_monsters.Length; i++)
                    {
                        bool hasMonster = false;
                        for (int j = 0; j < cur_monsters.Length; j++)
                        {
                            if (total_monsters[i].Split(',')[0].Equals(cur_monsters[j].Split(',')[0]))
                            {
                                if (int.Parse(cur_monsters[j].Split(',')[1]) >= int.Parse(total_monsters[i].Split(',')[1]) || te.state == TaskEvent.STATE_FINISHED)
                                {
                                    cc = S._("已完成");
                                }
                                else
                                {
                                    // The shown count is capped at the target. cc keeps the status
                                    // of the last matched entry, and it becomes mini_count only
                                    // when there is a single entry.
                                    cc = (int.Parse(cur_monsters[j].Split(',')[1]) > int.Parse(total_monsters[i].Split(',')[1]) ? total_monsters[i].Split(',')[1] : cur_monsters[j].Split(',')[1]) + "/" + total_monsters[i].Split(',')[1];
                                }
                                txt += "\n    " + te.item_names[total_monsters[i].Split(',')[0]] + " (" + cc + ")";
                                if (!cur_monsters[j].Split(',')[1].Equals("0"))
                                {
                                    te.isNewGet = false;
                                }
                                hasMonster = true;
                                break;
                            }
                        }
                        if (!hasMonster)
                        {
                            txt += "\n    " + te.item_names[total_monsters[i].Split(',')[0]] + " (0/" + total_monsters[i].Split(',')[1] + ")";
                        }
                    }
                    te.isNewGet = false;
                }
                if (total_monsters.Length == 1)
                {
                    te.mini_count = "(" + cc + ")";
                }
                else
                {
                    te.mini_count = string.Empty;
                }
                break;
            case 6://背包道具总数(可全部提交)
            case 7://背包道具总数(需背包中道具满足要求才可以提交，提交时会扣除相应数量的道具)
                txt = te.desc + ":";
                string[] total_items2 = te.total_count.Split('|');
                string cc3 = string.Empty;
                for (int i = 0; i < total_items2.Length; i++)
                {
                    string itemID = total_items2[i].Split(',')[0];
                    string name = te.item_names[itemID];
                    int needNum = int.Parse(total_items2[i].Split(',')[1]);
                    // Types 6 and 7 show live package counts rather than cur_count, so the text
                    // follows the bag even between server syncs.
                    if (te.state == TaskEvent.STATE_FINISHED)
                    {
                        cc3 = S._("已完成");
                        txt += "\n    " + name + " (" + cc3 + ")";
                    }
                    else
                    {
                        int quantity = Control.packageManager.GetPropsMoneyCountByID(int.Parse(total_items2[i].Split(',')[0]));
                        if (quantity >= needNum)
                        {
                            cc3 = S._("已完成");
                        }
                        else
                        {
                            cc3 = quantity + "/" + needNum;
                        }
                        txt += "\n    " + name + " (" + cc3 + ")";
                        if (quantity > 0)
                        {
                            te.isNewGet = false;
                        }
                    }
                }


                if (total_items2.Length == 1)
                {
                    te.mini_count = "(" + cc3 + ")";
                }
                else
                {
                    te.mini_count = string.Empty;
                }
                break;
            case 8://背包道具数量(查找是否有某品质某等级的物品代替)
                txt = te.desc + ":";
                string[] total_items = te.total_count.Split(',');
                string cc2 = string.Empty;

                // Type 8 shows one item from the single "id,count" pair.
                string itemName = te.item_names[total_items[0]];
                int needNum2 = int.Parse(total_items[1]);

                if (te.state == TaskEvent.STATE_FINISHED)
                {
                    cc2 = S._("已完成");
                    txt += "\n    " + itemName + " (" + cc2 + ")";
                }
                else
                {
                    int quantity = Control.packageManager.GetPropsMoneyCountByID(int.Parse(total_items[0]));
                    if (quantity >= needNum2)
                    {
                        cc2 = S._("已完成");
                    }
                    else
                    {
                        cc2 = quantity + "/" + needNum2;
                    }
                    txt += "\n    " + itemName + " (" + cc2 + ")";
                    if (quantity > 0)
                    {
                        te.isNewGet = false;
                    }
                }

                te.mini_count = "(" + cc2 + ")";
                break;
            case 9://背包道具总数(可全部提交)
                txt = te.desc + ":";
                string[] total_items3 = te.total_count.Split('|');
                string cc4 = string.Empty;
                // Type 9 has no finished branch for empty progress; it always shows 0 of the
                // target there.
                if (te.cur_count.Equals(string.Empty))
                {
                    for (int i = 0; i < total_items3.Length; i++)
                    {
                        cc4 = "0/" + total_items3[i].Split(',')[1];
                        txt += "\n    " + te.item_names[total_items3[i].Split(',')[0]] + " (" + cc4 + ")";
                    }
                }
                else
                {
                    string[] cur_items3 = te.cur_count.Split('|');

                    for (int i = 0; i < total_items3.Length; i++)
                    {
                        bool hasItem = false;
                        for (int j = 0; j < cur_items3.Length; j++)
                        {
                            if (total_items3[i].Split(',')[0].Equals(cur_items3[j].Split(',')[0]))
                            {
                                if (int.Parse(cur_items3[j].Split(',')[1]) >= int.Parse(total_items3[i].Split(',')[1]) || te.state == TaskEvent.STATE_FINISHED)
                                {
                                    cc4 = S._("已完成");
                                }
                                else
                                {
                                    cc4 = cur_items3[j].Split(',')[1] + "/" + total_items3[i].Split(',')[1];
                                }
                                txt += "\n    " + te.item_names[total_items3[i].Split(',')[0]] + " (" + cc4 + ")";
                                if (!cur_items3[j].Split(',')[1].Equals("0"))
                                {
                                    te.isNewGet = false;
                                }
                                hasItem = true;
                                break;
                            }
                        }
                        if (!hasItem)
                        {
                            txt += "\n    " + te.item_names[total_items3[i].Split(',')[0]] + " (0/" + total_items3[i].Split(',')[1] + ")";
                        }
                    }
                }
                if (total_items3.Length == 1)
                {
                    te.mini_count = "(" + cc4 + ")";
                }
                else
                {
                    te.mini_count = string.Empty;
                }
                break;
            case 16://背包道具总数(可全部提交)
                txt = te.desc + ":";
                string[] total_items4 = te.total_count.Split('|');
                string cc5 = string.Empty;
                // Type 16 is built the same way as the monster set, but the counts are not capped.
                if (te.cur_count.Equals(string.Empty))
                {
                    for (int i = 0; i < total_items4.Length; i++)
                    {
                        if (te.state == TaskEvent.STATE_FINISHED)
                        {
                            cc5 = S._("已完成");
                            txt += "\n    " + te.item_names[total_items4[i].Split(',')[0]] + " (" + cc5 + ")";
                        }
                        else
                        {
                            cc5 = "0" + "/" + total_items4[i].Split(',')[1];
                            txt += "\n    " + te.item_names[total_items4[i].Split(',')[0]] + " (" + cc5 + ")";
                        }
                    }
                }
                else
                {
                    string[] cur_items4 = te.cur_count.Split('|');

                    for (int i = 0; i < total_items4.Length; i++)
                    {
                        bool hasItem = false;
                        for (int j = 0; j < cur_items4.Length; j++)
                        {
                            if (total_items4[i].Split(',')[0].Equals(cur_items4[j].Split(',')[0]))
                            {
                                if (int.Parse(cur_items4[j].Split(',')[1]) >= int.Parse(total_items4[i].Split(',')[1]) || te.state == TaskEvent.STATE_FINISHED)
                                {
                                    cc5 = S._("已完成");
                                }
                                else
                                {
                                    cc5 = cur_items4[j].Split(',')[1] + "/" + total_items4[i].Split(',')[1];
                                }
                                txt += "\n    " + te.item_names[total_items4[i].Split(',')[0]] + " (" + cc5 + ")";
                                if (!cur_items4[j].Split(',')[1].Equals("0"))
                                {
                                    te.isNewGet = false;
                                }
                                hasItem = true;
                                break;
                            }
                        }
                        if (!hasItem)
                        {
                            txt += "\n    " + te.item_names[total_items4[i].Split(',')[0]] + " (0/" + total_items4[i].Split(',')[1] + ")";
                        }
                    }
                }
                if (total_items4.Length == 1)
                {
                    te.mini_count = "(" + cc5 + ")";
                }
                else
                {
                    te.mini_count = string.Empty;
                }
                break;
            case 17:
                txt = te.desc + ":";
                string[] conds2 = te.total_count.Split('|');

                string count = string.Empty;
                // Type 17 has no item names. A finished event adds a numbered line per condition,
                // otherwise only " (0/n)" for the fourth field.
                if (te.cur_count.Equals(string.Empty))
                {
                    for (int i = 0; i < conds2.Length; i++)
                    {
                        if (te.state == TaskEvent.STATE_FINISHED)
                        {
                            count = S._("已完成");
                            txt += string.Format(S._("\n    需求道具类型{0} ({1})"), i + 1, count);
                        }
                        else
                        {
                            count = "0" + "/" + conds2[i].Split(',')[3];
                            txt += " (" + count + ")";
                        }
                    }
                }
                else
                {
                    string[] hasconds2 = te.cur_count.Split('|');

                    for (int i = 0; i < conds2.Length; i++)
                    {
                        bool hasItem = false;
                        for (int j = 0; j < hasconds2.Length; j++)
                        {
                            // Each condition is shown against the first progress entry only,
                            // because the inner loop breaks after the first pass.
                            if (int.Parse(hasconds2[j].Split(',')[3]) >= int.Parse(conds2[i].Split(',')[3]) || te.state == TaskEvent.STATE_FINISHED)
                            {
                                count = S._("已完成");
                            }
                            else
                            {
                                count = hasconds2[j].Split(',')[3] + "/" + conds2[i].Split(',')[3];
                            }
                            txt += " (" + count + ")";
                            if (!hasconds2[j].Split(',')[3].Equals("0"))
                            {
                                te.isNewGet = false;
                            }
                            hasItem = true;
                            break;
                        }
                        if (!hasItem)
                        {
                            txt += " (0/" + conds2[i].Split(',')[3] + ")";
                        }
                    }
                }
                if (conds2.Length == 1)
                {
                    te.mini_count = "(" + count + ")";
                }
                else
                {
                    te.mini_count = string.Empty;
                }
                break;
            case 112://角色等级
                // Level events get "1" or "0" when empty, and their mini line uses the same
                // count/target form as counters.
                if (te.cur_count.Equals(string.Empty))
                {
                    if (te.state == TaskEvent.STATE_FINISHED)
                    {
                        te.cur_count = "1";
                    }
                    else
                    {
                        te.cur_count = "0";
                    }
                }
                else if (!te.cur_count.Equals("0"))
                {
                    te.isNewGet = false;
                }
                te.mini_count = "(" + te.cur_count + "/" + te.total_count + ")";
                if (te.cur_count == te.total_count || te.state == TaskEvent.STATE_FINISHED)
                {
                    txt = string.Format(S._("{0}: (已完成)"), te.desc);
                }
                else
                {
                    txt = te.desc + ": (" + te.cur_count + "/" + te.total_count + ")";
                }
                break;
            default:
                if (te.cur_count.Equals(string.Empty))
                {
                    if (te.state != TaskEvent.STATE_FINISHED)
                    {
                        te.cur_count = "0";
                    }
                    else
                    {
                        te.cur_count = te.total_count;
                    }
                }
                else if (!te.cur_count.Equals("0"))
                {
                    te.isNewGet = false;
                }
                te.mini_count = "(" + te.cur_count + "/" + te.total_count + ")";
                if (te.cur_count == te.total_count || te.state == TaskEvent.STATE_FINISHED)
                {
                    txt = string.Format(S._("{0}: (已完成)"), te.desc);
                }
                else
                {
                    // The shown count is capped at the target, as in the monster set.
                    txt = te.desc + ": (" + (int.Parse(te.cur_count) > int.Parse(te.total_count) ? te.total_count : te.cur_count) + "/" + te.total_count + ")";
                }
                break;
        }
        return txt;
    }

    /// <summary>
    /// Rebuilds show_desc for every event, which also refreshes each event's mini_count and may
    /// fill its cur_count.
    /// </summary>
    private void GenerateTaskInfoString(Task task)
    {
        for (int i = 0; i < task.task_event.Length; i++)
        {
            task.task_event[i].show_desc = GenerateEventInfoString(task.task_event[i]);
        }
    }

    /// <summary>
    /// Lists only rewards with iType 1, naming each by its id in EnumManager.strEnumEconomicValue.
    /// </summary>
    private string GetRewardStr(Task task)
    {
        string temp = string.Empty;

        for (int i = 0; i < task.jiangli.Length; i++)
        {
            if (task.jiangli[i].iType == 1)
            {
                temp += string.Format(S._("获得：{0} x {1}"), EnumManager.strEnumEconomicValue[task.jiangli[i].id], task.jiangli[i].iNum);
                temp += "\n";
            }
        }

        return temp;
    }

    /// <summary>
    /// Walks events from last to first, skipping finished ones unless isFirstInit. Each kept event
    /// overwrites the mini fields, so the earliest unfinished event, or event 0 on first init,
    /// wins. If all events are finished outside first init, nothing changes. isTalkTaskEventNow
    /// feeds the talk bucket in TaskSelect.
    /// </summary>
    private void UpdateMiniShow(Task task, bool isFirstInit = false)
    {
        for (int i = 0; i < task.task_event.Length; i++)
        {
            if (task.task_event[task.task_event.Length - 1 - i].state == TaskEvent.STATE_FINISHED && !isFirstInit) continue;
            task.mini_desc = Utils.HandleCutString(task.task_event[task.task_event.Length - 1 - i].desc, 22);
            task.mini_count = task.task_event[task.task_event.Length - 1 - i].mini_count;
            if (task.task_event[task.task_event.Length - 1 - i].type == 1)
            {
                task.isTalkTaskEventNow = true;
            }
            else
            {
                task.isTalkTaskEventNow = false;
            }
        }
    }

    /// <summary>
    /// eventIndex is 0-based here. The result is true only when the task exists, is not finished, 0
    /// ≤ eventIndex ≤ 2 lies within its events, and that event is accepted.
    /// </summary>
    public bool CheckEventStatus(int taskId, int eventIndex)
    {
        bool flag = false;
        Task task;
        if (tasks.TryGetValue(taskId, out task))
        {
            if (task.state == Task.STATE_FINISHED || eventIndex > 2 || eventIndex < 0 || task.task_event.Length <= eventIndex)
            {
                flag = false;
            }
            else if (task.task_event[eventIndex].state == TaskEvent.STATE_ACCEPTED)
            {
                flag = true;
            }
        }
        return flag;
    }

    /// <summary>
    /// Rebuilds the NPC markers from scratch. For each task only the first unfinished event counts:
    /// an empty or "~" guide ends that task, as does any kind other than 0 or 1. A kind 0 or 1
    /// guide marks the NPC whose id is the first field of the rest. Later tasks overwrite the head
    /// state but never the first task id entry, and the NPC manager is told to redraw at the end.
    /// </summary>
    public void UpdateNpcHeadStates()
    {
        npcCurrentTaskId.Clear();
        npcHeadStates.Clear();
        Control.npcManager.ResetNpcHeadState();
        foreach (Task task in tasks.Values)
        {
            for (int i = 0; i < task.task_event.Length; i++)
            {
                if (task.task_event[i].state != TaskEvent.STATE_FINISHED)
                {
                    if (task.task_event[i].guide == null || task.task_event[i].guide.Equals(string.Empty) || task.task_event[i].guide.Equals("~"))
                    {
                        break;
                    }
                    int commaIndex = task.task_event[i].guide.IndexOf(',');
                    if (commaIndex != -1)
                    {
                        int pre = int.Parse(task.task_event[i].guide.Substring(0, commaIndex));
                        string suf = task.task_event[i].guide.Substring(commaIndex + 1);
                        switch (pre)
                        {
                            case 0://去NPC 查找没有的NPC
                            case 1://去NPC 查找有的NPC
                                int npcId = int.Parse(suf.Split(',')[0]);
                                int state = 3;
                                if (task.task_event[i].type == 1)
                                {
                                    state = 1;
                                }
                                if (npcHeadStates.ContainsKey(npcId))
                                {
                                    npcHeadStates[npcId] = state;
                                }
                                else
                                {
                                    npcHeadStates.Add(npcId, state);
                                    if (pre == 0)
                                    {
                                        npcCurrentTaskId.Add(npcId, "-1|" + (i + 1) + "|" + suf);
                                    }
                                    else if (pre == 1)
                                    {
                                        npcCurrentTaskId.Add(npcId, task.id + "|" + (i + 1) + "|" + suf);
                                    }
                                }
                                break;
                        }
                    }
                    break;
                }
            }
        }

        Control.npcManager.UpdateTaskHeadStatus();
    }
}

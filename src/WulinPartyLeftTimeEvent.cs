/*
 * Timer that passes its end time and removal flag to EventTimer and takes no action when the time
 * is up.
 */
using UnityEngine;
/// <summary>
/// 武林大会
/// </summary>
public class WulinPartyLeftTimeEvent : EventTimer
{
    public WulinPartyLeftTimeEvent(int endTime, bool isRemove)
        : base(endTime, isRemove)
    {
    }

    public override void OnTimeUp()
    {
    }
}

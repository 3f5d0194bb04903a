/*
 * Timer that passes its end time and removal flag to EventTimer and takes no action of its own
 * when the time is up.
 */
using UnityEngine;
/// <summary>
/// 经营道具
/// </summary>
public class BusinessPropsLeftTimeEvent : EventTimer
{
    public BusinessPropsLeftTimeEvent(int endTime, bool isRemove)
        : base(endTime, isRemove)
    {
    }

    public override void OnTimeUp()
    {
    }
}

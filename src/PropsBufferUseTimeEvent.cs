/*
 * Timer that passes its end time and removal flag to EventTimer and takes no action when the time
 * is up.
 */
using UnityEngine;

/// <summary>
/// 物品最大效果倒计时
/// </summary>
public class PropsBufferUseTimeEvent : EventTimer
{
    public PropsBufferUseTimeEvent(int endTime, bool isRemove)
        : base(endTime, isRemove)
    {
    }

    public override void OnTimeUp()
    {
    }
}

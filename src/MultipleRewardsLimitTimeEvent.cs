/*
 * Countdown timer that only logs: a warning when it is constructed and a message when its time is
 * up.
 */
using UnityEngine;
/// <summary>
/// 多倍奖励倒计时事件
/// </summary>
public class MultipleRewardsLimitTimeEvent : EventTimer
{
    public MultipleRewardsLimitTimeEvent(int endTime, bool isRemove)
        : base(endTime, isRemove)
    {
        Debuger.LogWarning("初始化多倍奖励计时器");
    }

    public override void OnTimeUp()
    {
        Debuger.Log("OnTimeUp:多倍奖励倒计时结束！");
    }
}

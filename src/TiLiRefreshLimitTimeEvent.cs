/*
 * Timer that logs when constructed and, when its time is up, calls
 * playerManager.HandleRefreshTili(true) to request the refresh again.
 */
using UnityEngine;
/// <summary>
/// 体力刷新倒计时
/// </summary>
public class TiLiRefreshLimitTimeEvent : EventTimer
{
    public TiLiRefreshLimitTimeEvent(int endTime, bool isRemove)
        : base(endTime, isRemove)
    {
        Debuger.Log("初始化体力计时器");
    }

    public override void OnTimeUp()
    {
        Control.playerManager.HandleRefreshTili(true);
        Debuger.Log("OnTimeUp:时间到重新请求体力刷新协议");
    }
}

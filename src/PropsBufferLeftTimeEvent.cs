/// <summary>
/// 物品效果倒计时
/// </summary>
public class PropsBufferLeftTimeEvent : EventTimer
{
    /// <summary>
    /// Passes the end time and removal flag to EventTimer; no action of its own runs when the time
    /// is up.
    /// </summary>
    public PropsBufferLeftTimeEvent(int endTime, bool isRemove)
        : base(endTime, isRemove)
    {
    }

    public override void OnTimeUp()
    {
    }
}

/// <summary>
/// Timer with no action of its own when its time is up.
/// </summary>
public class SpiritBlessEvent : EventTimer
{
    public SpiritBlessEvent(int endTime, bool isRemove)
            : base(endTime, isRemove)
    {
    }

    public override void OnTimeUp()
    {
    }
}

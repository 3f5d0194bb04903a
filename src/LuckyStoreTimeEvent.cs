/// <summary>
/// Timer that stores a type through SetType and takes no action when its time is up.
/// </summary>
public class LuckyStoreTimeEvent : EventTimer
{
    private int iType;
    public LuckyStoreTimeEvent(int endTime, bool isRemove)
            : base(endTime, isRemove)
    {
    }

    public override void OnTimeUp()
    {
          
    }

    public void SetType(int type)
    {
        iType = type;
    }
}

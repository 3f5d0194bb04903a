/// <summary>
/// When its time is up, sets PackageManager.isCanUseMedicine to true.
/// </summary>
public class UseMedicineTimeEvent : EventTimer
{
    public UseMedicineTimeEvent(int endTime, bool isRemove)
            : base(endTime, isRemove)
    {
       
    }

    public override void OnTimeUp()
    {
        PackageManager.isCanUseMedicine = true;
    }
}

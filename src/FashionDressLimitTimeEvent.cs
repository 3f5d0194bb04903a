/// <summary>
/// Expiry timer for a fashion item: SetFashionGuid stores the buwei and the fashion id, and on
/// time-up both go to SetFashionFlagByID and are logged. isRemove defaults to true.
/// </summary>
public class FashionDressLimitTimeEvent : EventTimer
{
    private int fashionID;//对应时装效果buwei之下的fashid
    private int buwei;//时装对应的部位
    public FashionDressLimitTimeEvent(int endTime, bool isRemove = true)
        : base(endTime, isRemove)
    {
    }

    public override void OnTimeUp()
    {
        Control.fashionManager.SetFashionFlagByID(buwei,  fashionID);
        Debuger.Log("OnTimeUp:时间到,设置fashionID:【" + fashionID + "】物品过期....");
    }

    public void SetFashionGuid(int bu_wei, int guid)
    {
        buwei = bu_wei;
        fashionID = guid;
    }
}

/*
 * Expiry timer for one item: time-up logs the guid from SetPropsGuid and calls PropsTimeOut with
 * it, except when the guid is -1. If SetPropsGuid never ran, the guid is 0 and is not skipped.
 */
using UnityEngine;

public class PropsLimitTimeEvent : EventTimer
{
    private long lpropsGuid;
    public PropsLimitTimeEvent(int endTime, bool isRemove)
            : base(endTime, isRemove)
    {
    }

    public override void OnTimeUp()
    {
        Debuger.Log(this + ":OnTimeUp:时间到,设置guid:【" + lpropsGuid + "】物品过期....");
        if (lpropsGuid == -1)
        {
            return;
        }
        Control.packageManager.PropsTimeOut(true,lpropsGuid);
    }

    public void SetPropsGuid(long guid)
    {
        lpropsGuid = guid;
    }
}

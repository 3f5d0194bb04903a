/*
 * Timer that calls mysteryShopManager.Refresh(true, 1, null) when its time is up.
 */
using UnityEngine;

public class MysteryShopTimer : EventTimer
{
    public MysteryShopTimer(int endTime, bool isRemove)
            : base(endTime, isRemove)
    {
       
    }

    public override void OnTimeUp()
    {
        Control.mysteryShopManager.Refresh(true, 1, null);
    }
}

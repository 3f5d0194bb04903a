/*
 * Callback for a two-level button menu: first-level clicks do nothing, and a second-level click
 * requests the auction list with both button ids, fixed remaining arguments and
 * AuctionSerchInfo.iPerGetCount.
 */
using UnityEngine;
/// <summary>
/// 拍卖行二级按钮的回调
/// </summary>
public class AuctionTwoLevelBtnEvent : ITwoLevelBtnEvent
{
    public AuctionTwoLevelBtnEvent()
    {
    }

    public void ClickFirstLevelBtn(int iFirstLevelBtnID)
    {
    }

    public void ClickSecondLevelBtn(int iFirstLevelBtnID, int iSecondLevelBtnID)
    {
        Control.businessManager.RequestAuctionList(true, iFirstLevelBtnID, iSecondLevelBtnID, 0, -1, -1, string.Empty, 1, BusinessManager.AuctionSerchInfo.iPerGetCount);
    }
}

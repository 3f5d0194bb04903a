/*
 * Keeps the client's copy of a mystery shop activity, synced with the server through three request
 * and reply pairs. Init, Refresh and BuyItem each serve both directions: with isReq true they send
 * a request and enable the sending status for the matching reply command, and with isReq false
 * they parse the reply in msg. A reply starts with a short error code, where 0 means success and
 * negative codes open a red tip. Activity settings are static and shared, while the item lists and
 * the countdown timer belong to the instance; Refresh rebuilds both and BuyItem updates
 * buyItemList.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 神秘商店
/// </summary>
public class MysteryShopManager
{
    // 下次刷新剩余时间（秒）
    public static int leftRefreshTime;

    // 当前刷新次数
    public static int curRefreshCount;

    // 刷新上限
    public static int refreshCount;

    // 刷新代金类型
    public static byte costType;

    // 刷新花费
    public static int costCount;

    // 刷新打折次数
    public static int discountCount;

    // 打折刷新代金类型
    public static byte discountCostType;

    // 打折刷新花费
    public static int discountCostCount;

    // 活动描述
    public static string desc;

    // 商品
    public List<ShopItem> showItemList;
    /// <summary>
    /// Items whose showFlag is not 1; these are the only ones BuyItem searches when marking a
    /// purchase.
    /// </summary>
    public List<ShopItem> buyItemList;

    /// <summary>
    /// Countdown to the next automatic refresh; Refresh replaces it, and Reset unregisters it.
    /// </summary>
    public MysteryShopTimer msTimer;

    public MysteryShopManager()
    { }

    /// <summary>
    /// 重置
    /// </summary>
    public void Reset()
    {
        // Removes the timer from the global event timer manager and drops both item lists; the
        // static activity settings are left as they are.
        if (msTimer != null) Control.eventTimerManager.Del(msTimer);

        if (showItemList != null) showItemList.Clear(); showItemList = null;
        if (buyItemList != null) buyItemList.Clear(); buyItemList = null;
    }

    /// <summary>
    /// 请求活动信息
    /// </summary>
    public void Init(bool isReq, Message msg)
    {
        if (isReq)
        {
            // 请求消息
            Message req = new Message((short)NetMessageCommand.CS_REQ_MYSTERYSHOP_INFO);
            req.Send();
            req = null;

            MessageHandler.EnableSendingStatus((ushort)NetMessageCommand.SC_REQ_MYSTERYSHOP_INFO);
        }
        else
        {
            // The fields below must be read in exactly this order. A success reply fills the
            // static settings but creates no timer and no item lists; those come from Refresh.
            short error = msg.GetShort();
            if (error == 0)
            {
                // 下次刷新剩余时间（秒）
                leftRefreshTime = msg.GetInt();

                // 当前刷新次数
                curRefreshCount = msg.GetInt();

                // 刷新上限
                refreshCount = msg.GetInt();

                // 代金类型
                costType = msg.GetByte();

                // 刷新花费
                costCount = msg.GetInt();

                // 刷新打折次数
                discountCount = msg.GetInt();

                // 打折刷新代金类型
                discountCostType = msg.GetByte();

                // 打折刷新花费
                discountCostCount = msg.GetInt();

                // 活动描述
                desc = msg.GetString();
            }
            else if (error == -1)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("请求失败。"), Color.red, false));
            }
            else if (error == -2)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("服务器错误。"), Color.red, false));
            }
            else if (error == -3)
            {
                // Codes other than 0 and -1 to -3 are ignored silently. Here -3 means the activity
                // has expired, unlike in Refresh and BuyItem, where it means too few tokens.
                Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("活动已过期。"), Color.red, false));
            }
        }
    }

    /// <summary>
    /// 刷新神秘商店物品
    /// </summary>
    public void Refresh(bool isReq, int refreshType, Message msg)
    {
        if (isReq)
        {
            // 请求消息
            Message req = new Message((short)NetMessageCommand.CS_REQ_MYSTERYSHOP_REFRESH);
            req.PutInt(refreshType);
            req.Send();
            req = null;

            MessageHandler.EnableSendingStatus((ushort)NetMessageCommand.SC_REQ_MYSTERYSHOP_REFRESH);
        }
        else
        {
            short error = msg.GetShort();
            if (error == 0)
            {
                // 下次刷新剩余时间（秒）
                leftRefreshTime = msg.GetInt();
                // The old timer is removed before adding a new one, so only one countdown is
                // registered, seeded with the seconds just received.
                if (msTimer != null) Control.eventTimerManager.Del(msTimer);
                msTimer = new MysteryShopTimer(leftRefreshTime, true);
                Control.eventTimerManager.Add(msTimer);

                // 当前刷新次数
                curRefreshCount = msg.GetInt();

                // 货币类型
                byte moneyType = msg.GetByte();

                // 刷新花费
                int cost = msg.GetInt();
                // The server sends the cost as a positive amount; the currency is deducted locally
                // only when the cost is above zero, by passing its negation.
                if (cost > 0)
                    PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)moneyType, -cost, 1, "神秘商店刷新消耗");

                // 新的物品数
                int showCnt = msg.GetShort();
                List<ShopItem> tmpShowItemList = new List<ShopItem>();
                List<ShopItem> tmpBuyItemList = new List<ShopItem>();
                // Each item record is int id, int template id, short count, name, icon, then
                // quality, showFlag, buyFlag and costType bytes, and an int cost. Any change must
                // match the server's layout.
                for (int i = 0; i < showCnt; i++)
                {
                    ShopItem shopItem = new ShopItem();

                    shopItem.id = msg.GetInt();
                    shopItem.itemId = msg.GetInt();
                    shopItem.count = msg.GetShort();
                    shopItem.strName = msg.GetString();
                    shopItem.icon = msg.GetString();
                    shopItem.quality = msg.GetByte();
                    shopItem.showFlag = msg.GetByte();
                    shopItem.buyFlag = msg.GetByte();
                    shopItem.costType = msg.GetByte();
                    shopItem.costCount = msg.GetInt();

                    shopItem.propsTexture = Resource.GetIcon(shopItem.icon, 60, 60, false, false);

                    // showFlag 1 puts an item in the display list, and any other value puts it in
                    // the purchasable list.
                    if (shopItem.showFlag == 1)
                        tmpShowItemList.Add(shopItem);
                    else
                        tmpBuyItemList.Add(shopItem);
                }
                // Lists are built in locals and swapped in only after every item is parsed, so a
                // failed parse leaves the previous lists in place.
                showItemList = null;
                showItemList = tmpShowItemList;
                buyItemList = null;
                buyItemList = tmpBuyItemList;

                // If the activity main window is open, its slider is refreshed to show the new
                // lists; if not, nothing is redrawn.
                IGUI gui = Control.guiManager.FindGUI((int)EnumGUI.sPAY_ACTIVITY_MAIN_WND);
                if (gui != null)
                {
                    ((PayActivityMainGUI)gui).mysteryShopGUI.UpdateSliderControl();
                }
            }
            else if (error == -1)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("请求失败。"), Color.red, false));
            }
            else if (error == -2)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("服务器错误。"), Color.red, false));
            }
            else if (error == -3)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("代币不足。"), Color.red, false));
            }
            else if (error == -4)
            {
                // -4 refuses a refresh less than one minute before the scheduled one, and -5 means
                // the refresh count is used up.
                Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("离刷新时间少于一分钟，不能刷新。"), Color.red, false));
            }
            else if (error == -5)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("刷新次数已经用完。"), Color.red, false));
            }
        }
    }

    /// <summary>
    /// 购买物品
    /// </summary>
    public void BuyItem(bool isReq, int buyItemId, Message msg)
    {
        if (isReq)
        {
            // 请求消息
            Message req = new Message((short)NetMessageCommand.CS_REQ_MYSTERYSHOP_BUY);
            req.PutInt(buyItemId);
            req.Send();
            req = null;

            MessageHandler.EnableSendingStatus((ushort)NetMessageCommand.SC_REQ_MYSTERYSHOP_BUY);
        }
        else
        {
            short error = msg.GetShort();
            if (error == 0)
            {
                // 已购买物品id
                int boughtItemId = msg.GetInt();

                // 货币类型
                byte moneyType = msg.GetByte();

                // 购买花费
                int cost = msg.GetInt();
                if (cost > 0)
                    PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)moneyType, -cost, 1, "神秘商店购买物品消耗");

                // Only the first item with a matching id is marked bought (buyFlag 1); an id not
                // found in buyItemList changes nothing, though the cost is still deducted.
                foreach (ShopItem item in buyItemList)
                {
                    if (item.id == boughtItemId)
                    {
                        item.buyFlag = 1;
                        break;
                    }
                }

                Control.guiManager.OpenGUI(
                    new TipsInfoGUI(1.0f, S._("购买成功"), false)
                );
            }
            else if (error == -1)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("请求失败。"), Color.red, false));
            }
            else if (error == -2)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("服务器错误。"), Color.red, false));
            }
            else if (error == -3)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("代币不足。"), Color.red, false));
            }
            else if (error == -4)
            {
                // -4 means the bag is full and -5 means the item has expired; other nonzero codes
                // give no feedback.
                Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("背包已满。"), Color.red, false));
            }
            else if (error == -5)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("物品已过期。"), Color.red, false));
            }
        }
    }
}

/// <summary>
/// One shop entry as parsed by MysteryShopManager.Refresh; propsTexture is the 60x60 icon loaded
/// from icon during parsing.
/// </summary>
public class ShopItem
{
    public int id;
    public int itemId;    // 物品模版id
    public short count;
    public string strName;
    public string icon;
    public Texture2D propsTexture;
    public byte quality;
    /// <summary>
    /// 1 places the item in showItemList, and any other value places it in buyItemList.
    /// </summary>
    public byte showFlag;
    public byte buyFlag;    // 购买flag ：1 ，已购买；0，未购买
    public byte costType;
    public int costCount;

    public ShopItem()
    { }
}

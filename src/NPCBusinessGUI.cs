/*
 * A Unity IMGUI window for trading with one NPC shop, with three tabs: buy from the NPC, sell
 * player items, and buy back items sold earlier. Each tab draws a three-column grid of Props with
 * their prices and a detail panel for the selected item. Every button routes through GUIEvent by
 * numeric code, which calls the shared BusinessManager and PackageManager to do the trade. When
 * the shop's list is cached and current, Init shows it at once; otherwise it requests the list.
 * After a purchase, RemoveAndFlyString updates limits and local counts and starts the icon-fly
 * animation and the backpack-button flash.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Window state lives in instance fields, but the NPC sell and buy-back lists are static members of
/// BusinessManager. Those lists are shared with the rest of the game and this window only reads
/// them, tags their icons, or removes bought-back entries.
/// </summary>
public class NPCBusinessGUI : IGUI
{
    /// <summary>
    /// Tells RemoveAndFlyString which trade just finished. Only BuyFromNPC and BuyBack change local
    /// state; SoldToNPC leaves the window alone apart from the ticket-count update.
    /// </summary>
    public enum RemoveOrFlyType
    {
        BuyFromNPC = 1,
        BuyBack,
        SoldToNPC
    }
    private GUIResource guiRes;                                             //GUI资源

    private GuiData gdata;                                                  //GUI数据

    /// <summary>
    /// Column count of the item grid. DrawList uses it for cell positions, and CalculateSliderHight
    /// uses it to turn an item count into a row count.
    /// </summary>
    private int iPerRowCount = 3;                                           //每行显示物品的数量
    private GUIStyle packageBtStyle;                                        //背包按钮样式
    /// <summary>
    /// Start rect of the fly-icon animation in window coordinates. It is set to the clicked cell's
    /// icon, or to the first cell when a tab is recalculated.
    /// </summary>
    private Rect rectIconFlyS;                                              //要飞入格子的Rect坐标
    /// <summary>
    /// End rect of the fly-icon animation, taken from the layout in Init and never changed
    /// afterwards.
    /// </summary>
    private Rect rectIconFlyT;                                              //关闭背包按钮的Rect坐标
    private Texture2D texLimitBuy;                                          //限购Icon

    /// <summary>
    /// Shop id passed to the constructor. Init compares it with BusinessManager.CurShopID to decide
    /// whether the cached sell list can be reused.
    /// </summary>
    private int iSelectShopID;                                              //商店ID
    private string strShopName;                                             //商店的名称

    //背包
    private List<Props> playerSellList;                                     //玩家可出售给商店的道具列表

    //buy
    private Props curSelectProps;                                           //当前选中的道具
    /// <summary>
    /// Grid index of the highlighted cell in the current tab; -1 means nothing is selected. It is
    /// reset on every tab recalculation.
    /// </summary>
    private int iCurSelectIndex = -1;                                       //当前选中的索引

    /// <summary>
    /// Number of portions to buy. One portion is businessAttr.iPerNum pieces, so the quantity shown
    /// is iBuyFenShu * iPerNum. Events 103 and 104 keep it at 1 or more and within the purchase
    /// limit and stack size.
    /// </summary>
    private int iBuyFenShu = 1;                                             //要购买分数

    /// <summary>
    /// Index and Props of the cell clicked this frame, held until event 102 compares them with the
    /// current selection. A first click selects the cell; a second click on the same cell opens
    /// item details.
    /// </summary>
    private int iWTSelectIndex;                                             //上一次选中的索引 
    private Props wTSelectProps;                                            //上一次选中的道具

    /// <summary>
    /// Ticket id stored by ViewTicket just before it fires event 109, which opens that ticket's
    /// item view.
    /// </summary>
    private int iCurSelectTicketID;                                         //选中的券的ID
    /// <summary>
    /// Count of the selected item's ticket currency in the package, read in SetSelectInfo. Between
    /// selections it is lowered locally by UpdateSelectInfo instead of being read again.
    /// </summary>
    private int iTicketTotalHave;                                           //货币票卷拥有的数量

    /// <summary>
    /// Set by SetSelectInfo. When false, the buy button is replaced by the two level-requirement
    /// strings below.
    /// </summary>
    private bool isEnableBuy;                                               //能否购买
    private string strNeedLevelInfo;                                        //需要等级信息
    private string strPlayerLevelInfo;                                      //玩家等级信息

    /// <summary>
    /// Tab captions. The index of each caption matches storeGridInt: 0 buy, 1 sell, 2 buy-back.
    /// DrawList also uses them to word its empty-list message.
    /// </summary>
    private string[] selStrings = new string[] {
        S._("购买"), S._("出售"), S._("回购")
    };

    /// <summary>
    /// selectGridInt is the selection grid's value this frame, and storeGridInt is the tab actually
    /// shown. ShowWindow fires event 101 whenever they differ, and that event copies one into the
    /// other.
    /// </summary>
    private int selectGridInt;
    private int storeGridInt;

    /// <summary>
    /// Scroll handling for the item grid. fSliderY is the current vertical offset of the grid
    /// content, and fTotalHeight is the full content height computed by CalculateSliderHight.
    /// </summary>
    private SliderControl sliderControl;
    private float fSliderY;
    private float fTotalHeight;

    /// <summary>
    /// Flash state for the backpack button. fStartFlashTime counts up by frame time until it
    /// reaches fFlashTime (0.75 s). fFlashSpace (0.15 s) sets the length of each on/off phase.
    /// </summary>
    private bool isFlashing;
    private float fStartFlashTime;
    private float fFlashTime = 0.75f;
    private float fFlashSpace = 0.15f;

    /// <summary>
    /// 构造函数
    /// </summary>
    public NPCBusinessGUI(int iNPCid, string strShopName)
    {
        // Only the id and display name are kept here. Layout, styles and lists are built later in
        // Init.
        iSelectShopID = iNPCid;
        this.strShopName = strShopName;
    }

    /// <summary>
    /// 后退操作
    /// </summary>
    public void SetGUIResourceList()
    {
        // Registers this window's GUIResource with the GUI manager's resource list.
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// 初始化
    /// 入口
    /// </summary>
    public void Init()
    {
        // The window starts hidden and becomes visible only when Open sets isShow. Position and
        // size come from the "NPCBusinessGUI" layout resource.
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_NPCBusinessGUI;
        guiRes = new GUIResource("NPCBusinessGUI", true, -1, -1);

        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        //包的样式
        packageBtStyle = new GUIStyle();
        packageBtStyle.normal.textColor = CommonText.textColors[0];
        packageBtStyle.normal.background = Resource.LoadUI("ui_anniu23_up", typeof(Texture2D)) as Texture2D;
        packageBtStyle.active.textColor = CommonText.textColors[10];
        packageBtStyle.active.background = Resource.LoadUI("ui_anniu23_down", typeof(Texture2D)) as Texture2D;
        packageBtStyle.onNormal.textColor = CommonText.textColors[10];
        packageBtStyle.onNormal.background = Resource.LoadUI("ui_anniu23_up", typeof(Texture2D)) as Texture2D;
        packageBtStyle.alignment = TextAnchor.MiddleCenter;
        packageBtStyle.font = CommonFont.commonFont;
        packageBtStyle.fontSize = CommonFont.Size20;

        // Layout rect 78 is used as the fixed landing point of bought items. Rect 3 is the
        // scrollable list area and is also the slider's track.
        rectIconFlyT = guiRes.rects[78];
        texLimitBuy = Resource.LoadUI("ui_shangcheng_xian", typeof(Texture2D)) as Texture2D;

        //列表滚动条
        Rect sliderPosition = new Rect(gdata.x + guiRes.rects[3].x, gdata.y + guiRes.rects[3].y, guiRes.rects[3].width, guiRes.rects[3].height);
        // The slider is built in screen space, so the window origin is added to rect 3. Rect 27's
        // width is passed as its last argument.
        sliderControl = new SliderControl(sliderPosition, Control.inputManager, gdata, guiRes.rects[27].width);

        //列表开始选择
        storeGridInt = 0;
        selectGridInt = 0;
        // The cached NPC sell list is reused only when it belongs to this same shop, exists, and
        // is not flagged for refresh. In that case the grid is filled right away through
        // StartToShow.
        if (iSelectShopID == BusinessManager.CurShopID && BusinessManager.NPCSellList != null && !BusinessManager.isNeedUpdateNPCSell)
        {
            StartToShow();
        }
        else
        {
            // A stale list from another shop is cleared and dropped before the new request. This
            // keeps the window from drawing the wrong shop's goods while the request is pending.
            if (BusinessManager.NPCSellList != null)
            {
                BusinessManager.NPCSellList.Clear();
                BusinessManager.NPCSellList = null;
            }
            // Requests this shop's sell list from the business manager. StartToShow is not called
            // on this path.
            Control.businessManager.RequestNPCSellList(true, iSelectShopID, null, true);
        }
    }

    /// <summary>
    /// 释放
    /// </summary>
    private void Free()
    {
        // Clearing gdata also stops Draw, Action and GetGUIData users from treating the window as
        // live. Draw and Action both check for null.
        gdata = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        // Unloads the three backgrounds that Init loaded for the backpack button, plus the
        // limit-buy badge further down.
        Resources.UnloadAsset(packageBtStyle.normal.background);
        Resources.UnloadAsset(packageBtStyle.active.background);
        Resources.UnloadAsset(packageBtStyle.onNormal.background);

        packageBtStyle = null;
        selStrings = null;
        sliderControl = null;
        FreeIcons();
        Resources.UnloadAsset(texLimitBuy);
        // Clears any fly icons still in flight, since their target rect belongs to this window.
        Graphics.FreeFlyIconAndString();
    }

    /// <summary>
    /// GUI打开的时候调用的方法
    /// </summary>
    public void Open()
    {
        // Only shows the window. The data it draws must already be prepared by Init or
        // StartToShow.
        gdata.isShow = true;
    }

    /// <summary>
    /// GUI关闭的时候调用的方法
    /// 如果无需特殊处理，只需要GUIManager.CloseGUI里调用Free方法即可
    /// 而无需重写此方法
    /// </summary>
    public void Close()
    {
        // Closing frees all resources, so the instance cannot be reopened without running Init
        // again.
        Free();
    }

    public void Action()
    {
        // The flash animation is advanced every frame, before the focus check. This lets the
        // backpack button keep flashing while another window has focus.
        FlashTheBtnName(1);
        // Scrolling is handled only while this window has focus.
        if (gdata == null || !gdata.isFocus)
        {
            return;
        }
        if (sliderControl != null)
        {
            // SliderUpDown returns the new vertical offset for content fTotalHeight tall. DrawList
            // applies it as the y of the inner group.
            fSliderY = sliderControl.SliderUpDown(fTotalHeight, 0.0f, false);
        }
    }

    public void Draw()
    {
        // Everything is drawn inside a group at the window origin, so all guiRes rects below are
        // relative to the window.
        if (gdata != null && gdata.isShow)
        {
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            ShowWindow(gdata.id);
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// 显示功能窗口
    /// </summary>
    /// <param name="iWindowID">窗口ID</param> 
    private void ShowWindow(int iWindowID)
    {
        // Return button. After firing the close event the method returns at once, so nothing is
        // drawn for a window that has just been freed.
        if (GUI.Button(guiRes.rects[2], string.Empty, CommonStyle.returnButtonStyle))
        {
            GUIEvent(0);
            return;
        }

        MyGUI.Label(guiRes.rects[6], strShopName, CommonText.str30leftStyles[0]);
        GUI.DrawTexture(guiRes.rects[19], guiRes.images[19]);
        GUI.DrawTexture(guiRes.rects[18], guiRes.images[18]);

        // Backpack button. Its style's normal background is swapped by FlashTheBtnName while a
        // purchase flash is running. Event 4 closes all windows, so drawing stops here as well.
        if (MyGUI.Button(guiRes.rects[61], S._("　背包"), packageBtStyle))
        {
            GUIEvent(4);
            return;
        }

        // Picks the list for the shown tab: the NPC's goods, the player's sellable items, or the
        // buy-back list. DrawList handles a null or empty list itself.
        if (storeGridInt == 0)
        {
            DrawList(BusinessManager.NPCSellList);
        }
        else if (storeGridInt == 1)
        {
            DrawList(playerSellList);
        }
        else if (storeGridInt == 2)
        {
            DrawList(BusinessManager.NPCGetBackList);
        }
        DrawSelectInfo();

        // The tab grid is disabled while the window is unfocused or input is blocked. The previous
        // GUI.enabled state is restored right after, so later controls are not affected.
        bool isEnable = GUI.enabled;
        if (gdata != null)
        {
            GUI.enabled = isEnable && gdata.isFocus && Control.inputManager.GetState();
        }
        // One rect tall enough for three stacked buttons, with one column, gives a vertical tab
        // bar.
        Rect rcSelectionGridSelect = new Rect(guiRes.rects[28].x, guiRes.rects[28].y, guiRes.rects[28].width, guiRes.rects[28].height * 3);
        selectGridInt = MyGUI.SelectionGrid(rcSelectionGridSelect, selectGridInt, selStrings, 1, CommonStyle.buttonStyle3);
        GUI.enabled = isEnable;

        // A tab change is applied through event 101 instead of in place. If GUIEvent refuses it
        // (no focus or blocked input), the mismatch stays and is tried again on the next frame.
        if (selectGridInt != storeGridInt)
        {
            GUIEvent(101);
        }
        // Drawn last so flying icons appear above the list and the detail panel.
        Graphics.DrawFlyIcon();
    }

    /// <summary>
    /// 画物品列表
    /// </summary>
    /// <param name="showList"></param> 
    private void DrawList(List<Props> showList)
    {
        // An empty tab shows a message built from the tab caption. The message is drawn only while
        // input is allowed.
        if (showList == null || showList.Count <= 0)
        {
            if (Control.inputManager.GetState())
            {
                GUI.Label(guiRes.rects[3], string.Format(S._("没有可{0}的物品...(ㄒoㄒ)"), selStrings[storeGridInt]), CommonText.str28middleStyles[9]);
            }
            return;
        }
        // Two nested groups: the outer one clips to the list area (rect 3), and the inner one is
        // shifted by fSliderY to scroll its content.
        GUI.BeginGroup(guiRes.rects[3]);
        GUI.BeginGroup(new Rect(0.0f, fSliderY, guiRes.rects[3].width, fTotalHeight));
        for (int i = 0; i < showList.Count; i++)
        {
            // Cell rects are laid out in window coordinates, so the list-area origin is subtracted
            // to make them relative to the group. Column = i % 3 times the cell width of rect 26.
            // For example, i = 4 gives column 1, so x = rects[...].x + 1 * cellWidth - rects[3].x.
            float fTempXOffset = (i % iPerRowCount) * guiRes.rects[26].width - guiRes.rects[3].x;
            // Row index by integer division. For i = 4: (4 - 1) / 3 = 1, so the cell moves down
            // one cell height of rect 26. Rect 3's y is subtracted as for x.
            float fTempYOffset = ((i - (i % iPerRowCount)) / iPerRowCount) * guiRes.rects[26].height - guiRes.rects[3].y;

            // Offsets are computed before the skip, so an entry with no business data leaves an
            // empty slot instead of shifting the cells after it.
            if (showList[i] == null || showList[i].businessAttr == null)
            {
                continue;
            }
            GUI.DrawTexture(new Rect(guiRes.rects[13].x + fTempXOffset, guiRes.rects[13].y + fTempYOffset, guiRes.rects[13].width, guiRes.rects[13].height), guiRes.images[13]);
            GUI.DrawTexture(new Rect(guiRes.rects[1].x + fTempXOffset, guiRes.rects[1].y + fTempYOffset, guiRes.rects[1].width, guiRes.rects[1].height), guiRes.images[1]);
            GUI.DrawTexture(new Rect(guiRes.rects[17].x + fTempXOffset, guiRes.rects[17].y + fTempYOffset, guiRes.rects[17].width, guiRes.rects[17].height), guiRes.images[17]);
            // The icon slot is built up in layers: frame, quality-colored square indexed by
            // iQuality, the item picture, then overlays for unusable items and purchase limits.
            GUI.DrawTexture(new Rect(guiRes.rects[17].x + fTempXOffset, guiRes.rects[17].y + fTempYOffset, guiRes.rects[17].width, guiRes.rects[17].height), CommonTexture2.PropsColorBGSquare[showList[i].iQuality]);
            if (showList[i].texPicture != null)
            {
                GUI.DrawTexture(new Rect(guiRes.rects[17].x + fTempXOffset, guiRes.rects[17].y + fTempYOffset, guiRes.rects[17].width, guiRes.rects[17].height), showList[i].texPicture);
            }
            if (!showList[i].isCanBeUse)
            {
                GUI.DrawTexture(new Rect(guiRes.rects[17].x + fTempXOffset, guiRes.rects[17].y + fTempYOffset, guiRes.rects[17].width, guiRes.rects[17].height), CommonTexture2.CannotUseSquare);
            }
            // A value of 0 or more means the item has a per-player purchase limit, and a badge is
            // drawn. -1 means no limit, as RemoveAndFlyString also assumes.
            if (showList[i].businessAttr.iLeftBuyCount >= 0)
            {
                GUI.DrawTexture(new Rect(guiRes.rects[17].x + fTempXOffset, guiRes.rects[17].y + fTempYOffset, guiRes.rects[17].width, guiRes.rects[17].height), texLimitBuy);
            }
            MyGUI.Label(new Rect(guiRes.rects[23].x + fTempXOffset, guiRes.rects[23].y + fTempYOffset, guiRes.rects[23].width, guiRes.rects[23].height), showList[i].strName + "x" + showList[i].businessAttr.iPerNum, CommonText.str20middleStyles[0]);

            // Price display has three mutually exclusive cases: currency plus ticket, currency
            // only, or ticket only. Nothing is drawn when both iMoneyType and iTicketID are 0 or
            // below.
            if (showList[i].businessAttr.iMoneyType > 0 && showList[i].businessAttr.iTicketID > 0)
            {
                GUI.DrawTexture(new Rect(guiRes.rects[83].x + fTempXOffset, guiRes.rects[83].y + fTempYOffset, guiRes.rects[83].width, guiRes.rects[83].height), guiRes.images[83]);
                GUI.DrawTexture(new Rect(guiRes.rects[85].x + fTempXOffset, guiRes.rects[85].y + fTempYOffset, guiRes.rects[85].width, guiRes.rects[85].height), guiRes.images[85]);
                int iTempMoneyType = showList[i].businessAttr.iMoneyType;
                if (iTempMoneyType > 0 && iTempMoneyType < CommonTexture2.EconomicIcon.Length)
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[21].x + fTempXOffset, guiRes.rects[21].y + fTempYOffset, guiRes.rects[21].width, guiRes.rects[21].height), CommonTexture2.EconomicIcon[iTempMoneyType]);
                }
                GUI.Label(new Rect(guiRes.rects[24].x + fTempXOffset, guiRes.rects[24].y + fTempYOffset, guiRes.rects[24].width, guiRes.rects[24].height), string.Empty + showList[i].businessAttr.iBuyPrice, CommonText.str24leftStyles[4]);
                GUI.Label(new Rect(guiRes.rects[33].x + fTempXOffset, guiRes.rects[33].y + fTempYOffset, guiRes.rects[33].width, guiRes.rects[33].height), S._("和"), CommonText.str18leftStyles[9]);
                GUI.DrawTexture(new Rect(guiRes.rects[22].x + fTempXOffset, guiRes.rects[22].y + fTempYOffset, guiRes.rects[22].width, guiRes.rects[22].height), CommonTexture2.PropsColorBGSquare[showList[i].businessAttr.iTicketQuality]);
                if (showList[i].businessAttr.texTicketIcon != null)
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[22].x + fTempXOffset, guiRes.rects[22].y + fTempYOffset, guiRes.rects[22].width, guiRes.rects[22].height), showList[i].businessAttr.texTicketIcon);
                }
                GUI.Label(new Rect(guiRes.rects[25].x + fTempXOffset, guiRes.rects[25].y + fTempYOffset, guiRes.rects[25].width, guiRes.rects[25].height), string.Empty + showList[i].businessAttr.iTicketPrice, CommonText.str20leftStyles[4]);
            }

            // Currency only. The economic icon is drawn only when iMoneyType is a valid index into
            // EconomicIcon.
            if (showList[i].businessAttr.iMoneyType > 0 && showList[i].businessAttr.iTicketID <= 0)
            {
                int iTempMoneyType = showList[i].businessAttr.iMoneyType;
                GUI.DrawTexture(new Rect(guiRes.rects[83].x + fTempXOffset, guiRes.rects[83].y + fTempYOffset, guiRes.rects[83].width, guiRes.rects[83].height), guiRes.images[83]);
                if (iTempMoneyType > 0 && iTempMoneyType < CommonTexture2.EconomicIcon.Length)
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[21].x + fTempXOffset, guiRes.rects[21].y + fTempYOffset, guiRes.rects[21].width, guiRes.rects[21].height), CommonTexture2.EconomicIcon[iTempMoneyType]);
                }
                GUI.Label(new Rect(guiRes.rects[24].x + fTempXOffset, guiRes.rects[24].y + fTempYOffset, guiRes.rects[24].width, guiRes.rects[24].height), string.Empty + showList[i].businessAttr.iBuyPrice, CommonText.str24leftStyles[4]);
            }

            // Ticket only. The ticket's quality square and icon take the currency icon's slot, and
            // the ticket price takes the price slot.
            if (showList[i].businessAttr.iMoneyType <= 0 && showList[i].businessAttr.iTicketID > 0)
            {
                GUI.DrawTexture(new Rect(guiRes.rects[83].x + fTempXOffset, guiRes.rects[83].y + fTempYOffset, guiRes.rects[83].width, guiRes.rects[83].height), guiRes.images[83]);
                GUI.DrawTexture(new Rect(guiRes.rects[21].x + fTempXOffset, guiRes.rects[21].y + fTempYOffset, guiRes.rects[21].width, guiRes.rects[21].height), CommonTexture2.PropsColorBGSquare[showList[i].businessAttr.iTicketQuality]);
                if (showList[i].businessAttr.texTicketIcon != null)
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[21].x + fTempXOffset, guiRes.rects[21].y + fTempYOffset, guiRes.rects[21].width, guiRes.rects[21].height), showList[i].businessAttr.texTicketIcon);
                }
                GUI.Label(new Rect(guiRes.rects[24].x + fTempXOffset, guiRes.rects[24].y + fTempYOffset, guiRes.rects[24].width, guiRes.rects[24].height), string.Empty + showList[i].businessAttr.iTicketPrice, CommonText.str24leftStyles[4]);
            }
            #region 标记判断
            // iLeftNum of 0 or more means stock is limited. 0 shows the sold-out label and a
            // positive value shows the count left; a negative value draws no stock label.
            if (showList[i].businessAttr.iLeftNum >= 0)
            {
                GUI.DrawTexture(new Rect(guiRes.rects[70].x + fTempXOffset, guiRes.rects[70].y + fTempYOffset, guiRes.rects[70].width, guiRes.rects[70].height), guiRes.images[70]);
                if (showList[i].businessAttr.iLeftNum == 0)
                {
                    MyGUI.Label(new Rect(guiRes.rects[71].x + fTempXOffset, guiRes.rects[71].y + fTempYOffset, guiRes.rects[71].width, guiRes.rects[71].height), S._("已售完"), CommonText.str16leftStyles[7]);
                }
                else
                {
                    MyGUI.Label(new Rect(guiRes.rects[71].x + fTempXOffset, guiRes.rects[71].y + fTempYOffset, guiRes.rects[71].width, guiRes.rects[71].height), string.Format(S._("剩余:{0}份"), showList[i].businessAttr.iLeftNum), CommonText.str16leftStyles[12]);//剩余:{0}份
                }
            }
            // A time-limited offer shows its countdown while time remains, and shows the expired
            // label once GetSurplusTime is no longer positive.
            if (showList[i].businessAttr.iLeftTime > 0 && showList[i].businessAttr.businessLeftTimeEvent != null)
            {
                int iSurplusTime = showList[i].businessAttr.businessLeftTimeEvent.GetSurplusTime();
                if (iSurplusTime > 0)
                {
                    GUI.Label(new Rect(guiRes.rects[72].x + fTempXOffset, guiRes.rects[72].y + fTempYOffset, guiRes.rects[72].width, guiRes.rects[72].height), Utils.GetTime2(iSurplusTime), CommonText.str16leftStyles[8]);
                }
                else
                {
                    GUI.Label(new Rect(guiRes.rects[72].x + fTempXOffset, guiRes.rects[72].y + fTempYOffset, guiRes.rects[72].width, guiRes.rects[72].height), S._("已过期"), CommonText.str16leftStyles[7]);
                }
            }
            #endregion

            //背景按钮
            if (GUI.Button(new Rect(guiRes.rects[13].x + fTempXOffset, guiRes.rects[13].y + fTempYOffset, guiRes.rects[13].width, guiRes.rects[13].height), string.Empty, GUIStyle.none) && sliderControl.IsClick)
            {
                // A click counts only when the slider control reports IsClick. The clicked index
                // and Props are stored as pending and handed to event 102.
                iWTSelectIndex = i;
                wTSelectProps = showList[i];
                // The fly start is turned back into window coordinates. The local offsets undo the
                // subtraction of rect 3, and fSliderY adds the current scroll, so the icon takes
                // off where the cell is visible.
                rectIconFlyS = new Rect(guiRes.rects[17].x + fTempXOffset + guiRes.rects[3].x, guiRes.rects[17].y + fTempYOffset + guiRes.rects[3].y + fSliderY, guiRes.rects[17].width, guiRes.rects[17].height);
                GUIEvent(102);
            }

            // The highlight is drawn after the cell's button, using image 4 over the full cell
            // rect.
            if (i == iCurSelectIndex)
            {
                GUI.DrawTexture(new Rect(guiRes.rects[13].x + fTempXOffset, guiRes.rects[13].y + fTempYOffset, guiRes.rects[13].width, guiRes.rects[13].height), guiRes.images[4]);
            }
        }
        GUI.EndGroup();
        GUI.EndGroup();

        // Scroll bar and top/bottom shades are drawn outside the scroll groups, so they stay fixed
        // over the list area.
        if (sliderControl.IsNeedDrawBar)
        {
            GUI.Label(sliderControl.SliderBarRect(), string.Empty, CommonStyle.sliderBarStyle);
        }
        //头部阴影
        if (sliderControl.isNeedDrawTopShade)
        {
            GUI.DrawTexture(guiRes.rects[29], guiRes.images[29]);
        }
        //底部阴影
        if (sliderControl.isNeedDrawEndShade)
        {
            GUI.DrawTexture(guiRes.rects[82], guiRes.images[82]);
        }
    }

    private void DrawSelectInfo()
    {
        // Without a selection, or for an entry with no business data, the panel shows only a
        // placeholder label.
        if (curSelectProps == null || curSelectProps.businessAttr == null)
        {
            GUI.Label(guiRes.rects[18], S._("未选中商品"), CommonText.str26middleStyles[9]);
            return;
        }
        int iMoneyType = curSelectProps.businessAttr.iMoneyType;
        // Totals for the chosen portions. For example, iBuyPrice 50 with iBuyFenShu 3 gives 150.
        // The player's balance is read for the currency enum with the same number as iMoneyType.
        int iTotalCost = curSelectProps.businessAttr.iBuyPrice * iBuyFenShu;
        int iPlayerMoneyValue = PlayerManager.player.GetEconomicValue((EnumManager.EnumEconomicValue)iMoneyType);

        // Total ticket cost, compared with the cached iTicketTotalHave rather than a fresh package
        // count.
        int iTenTotalCost = curSelectProps.businessAttr.iTicketPrice * iBuyFenShu;

        //道具选中框
        GUI.DrawTexture(guiRes.rects[20], guiRes.images[20]);
        //道具背景color
        GUI.DrawTexture(guiRes.rects[5], guiRes.images[17]);
        GUI.DrawTexture(guiRes.rects[5], CommonTexture2.PropsColorBGSquare[curSelectProps.iQuality]);
        //道具Icon
        if (curSelectProps.texPicture != null)
        {
            GUI.DrawTexture(guiRes.rects[5], curSelectProps.texPicture);
        }
        //不可用道具
        if (!curSelectProps.isCanBeUse)
        {
            GUI.DrawTexture(guiRes.rects[5], CommonTexture2.CannotUseSquare);
        }
        //道具名字
        MyGUI.Label(guiRes.rects[46], curSelectProps.strName, CommonText.str22leftStyles[0]);
        GUI.Label(guiRes.rects[53], S._("使用等级"), CommonText.str18leftStyles[14]);
        GUI.DrawTexture(guiRes.rects[62], guiRes.images[62]);
        //使用等级
        if (PlayerManager.player.iLevel >= curSelectProps.iPlayerLevel)
        {
            // The same level text uses one style when the player meets iPlayerLevel and another
            // when the player falls short.
            MyGUI.Label(guiRes.rects[55], "Lv." + curSelectProps.iPlayerLevel, CommonText.str20middleStyles[19]);
        }
        else
        {
            MyGUI.Label(guiRes.rects[55], "Lv." + curSelectProps.iPlayerLevel, CommonText.str20middleStyles[7]);
        }

        //属性加成
        string strBaseAttribute = string.Empty;
        // Each base attribute is turned into a line of text. Lines for which GetAttrString returns
        // null are skipped, and the rest are appended under the description in a colored block.
        if (curSelectProps.baseAttr != null && curSelectProps.baseAttr.Count > 0)
        {
            foreach (KeyValuePair<int, int> pair in curSelectProps.baseAttr)
            {
                string tmpstr = EnumManager.GetAttrString((EnumManager.EnumAttrType)pair.Key, pair.Value);
                if (tmpstr != null)
                {
                    strBaseAttribute += tmpstr + "\n";
                }
            }
        }
        if (strBaseAttribute != string.Empty)
        {
            GUI.Label(guiRes.rects[47], string.Format("{0}\n<color={1}>{2}</color>", curSelectProps.strDes, CommonText.strTextColors[1], strBaseAttribute), CommonText.str18upperleftStyles[15]);
        }
        else
        {
            GUI.Label(guiRes.rects[47], curSelectProps.strDes, CommonText.str18upperleftStyles[15]);
        }
        // Purchase-limit info, shown only for limited items. If a refresh timer runs, it shows the
        // time left, or a can-buy-again label once the timer has run out.
        if (curSelectProps.businessAttr.iLeftBuyCount >= 0)
        {
            if (curSelectProps.businessAttr.iLeftBuyCount == 0)
            {
                GUI.Label(guiRes.rects[80], S._("购买次数已用完"), CommonText.str20leftStyles[7]);
            }
            else
            {
                GUI.Label(guiRes.rects[80], string.Format(S._("<color={0}>限购：</color><color={1}>{2}份</color>"), CommonText.strTextColors[8],
                                                          CommonText.strTextColors[15], curSelectProps.businessAttr.iLeftBuyCount), CommonText.str20leftStyles[0]);
            }
            if (curSelectProps.businessAttr.iLeftRefreshTime > 0 && curSelectProps.businessAttr.limitRefreshTimeEvent != null)
            {
                int iSurplusTime = curSelectProps.businessAttr.limitRefreshTimeEvent.GetSurplusTime();
                if (iSurplusTime > 0)
                {
                    GUI.Label(guiRes.rects[81], string.Format(S._("<color={0}>刷新：</color><color={1}>{2}</color>"), CommonText.strTextColors[8],
                                                              CommonText.strTextColors[15], Utils.GetTime2(iSurplusTime)), CommonText.str20leftStyles[0]);
                }
                else
                {
                    GUI.Label(guiRes.rects[81], S._("可再次购买！"), CommonText.str20leftStyles[1]);
                }
            }
        }

        //数量
        GUI.Label(guiRes.rects[30], S._("数量:"), CommonText.str20leftStyles[8]);
        GUI.DrawTexture(guiRes.rects[39], guiRes.images[39]);

        // Shows pieces, not portions. For example, 2 portions of iPerNum 5 show 10.
        GUI.Label(guiRes.rects[50], string.Empty + iBuyFenShu * curSelectProps.businessAttr.iPerNum, CommonText.str24middleStyles[0]);
        GUI.DrawTexture(guiRes.rects[86], guiRes.images[86]);
        // The second counter frame (rect 87) is drawn on the buy and buy-back tabs only. The sell
        // tab has no quantity controls.
        if (storeGridInt != 1)
        {
            GUI.DrawTexture(guiRes.rects[87], guiRes.images[86]);
        }

        // Buy and buy-back tabs show cost and balance, split by the same three price cases as the
        // grid, here keyed on iBuyPrice and iTicketPrice.
        if (storeGridInt == 0 || storeGridInt == 2)
        {
            //花费
            GUI.Label(guiRes.rects[31], S._("花费:"), CommonText.str18leftStyles[8]);
            //拥有
            GUI.Label(guiRes.rects[32], S._("拥有:"), CommonText.str18leftStyles[8]);

            // Both prices: currency cost and balance in the first row, ticket cost and held count
            // in rects 43 and 42. Each ticket icon is also a button that opens the ticket's item
            // view.
            if (curSelectProps.businessAttr.iBuyPrice > 0 && curSelectProps.businessAttr.iTicketPrice > 0)
            {
                //购买总价
                GUI.DrawTexture(guiRes.rects[73], CommonTexture2.EconomicIcon[iMoneyType]);
                if (iPlayerMoneyValue >= iTotalCost)
                {
                    GUI.Label(guiRes.rects[40], string.Empty + iTotalCost, CommonText.str20leftStyles[15]);
                }
                else
                {
                    GUI.Label(guiRes.rects[40], string.Empty + iTotalCost, CommonText.str20leftStyles[7]);
                }

                GUI.DrawTexture(guiRes.rects[35], CommonTexture2.EconomicIcon[iMoneyType]);
                GUI.Label(guiRes.rects[41], Utils.ValueFormatToMillion(iPlayerMoneyValue), CommonText.str20leftStyles[15]);

                //购买总券价
                GUI.DrawTexture(guiRes.rects[34], CommonTexture2.PropsColorBGSquare[curSelectProps.businessAttr.iTicketQuality]);
                if (curSelectProps.businessAttr.texTicketIcon != null)
                {
                    GUI.DrawTexture(guiRes.rects[34], curSelectProps.businessAttr.texTicketIcon);
                }
                if (GUI.Button(guiRes.rects[34], string.Empty, CommonStyle.rectEmptyButtonStyle))
                {
                    ViewTicket(curSelectProps.businessAttr.iTicketID);
                }
                // The ticket total uses a different label style when iTicketTotalHave does not
                // cover it.
                if (iTicketTotalHave >= iTenTotalCost)
                {
                    GUI.Label(guiRes.rects[43], string.Empty + iTenTotalCost, CommonText.str20leftStyles[15]);
                }
                else
                {
                    GUI.Label(guiRes.rects[43], string.Empty + iTenTotalCost, CommonText.str20leftStyles[7]);
                }

                GUI.DrawTexture(guiRes.rects[36], CommonTexture2.PropsColorBGSquare[curSelectProps.businessAttr.iTicketQuality]);
                if (curSelectProps.businessAttr.texTicketIcon != null)
                {
                    GUI.DrawTexture(guiRes.rects[36], curSelectProps.businessAttr.texTicketIcon);
                }
                if (GUI.Button(guiRes.rects[36], string.Empty, CommonStyle.rectEmptyButtonStyle))
                {
                    ViewTicket(curSelectProps.businessAttr.iTicketID);
                }
                GUI.Label(guiRes.rects[42], string.Empty + iTicketTotalHave, CommonText.str20leftStyles[15]);
            }

            // Currency only. iTotalCost is recomputed with the same formula as above, then
            // compared with the player's balance for the style.
            if (curSelectProps.businessAttr.iBuyPrice > 0 && curSelectProps.businessAttr.iTicketPrice <= 0)
            {
                //购买总价
                GUI.DrawTexture(guiRes.rects[73], CommonTexture2.EconomicIcon[iMoneyType]);
                iTotalCost = curSelectProps.businessAttr.iBuyPrice * iBuyFenShu;
                if (iPlayerMoneyValue >= iTotalCost)
                {
                    GUI.Label(guiRes.rects[40], string.Empty + iTotalCost, CommonText.str20leftStyles[15]);
                }
                else
                {
                    GUI.Label(guiRes.rects[40], string.Empty + iTotalCost, CommonText.str20leftStyles[7]);
                }

                GUI.DrawTexture(guiRes.rects[35], CommonTexture2.EconomicIcon[iMoneyType]);
                GUI.Label(guiRes.rects[41], Utils.ValueFormatToMillion(iPlayerMoneyValue), CommonText.str20leftStyles[15]);
            }

            // Ticket only. The ticket cost and held count use the currency slots (rects 73, 40,
            // 35, 41), and each icon opens the ticket view.
            if (curSelectProps.businessAttr.iBuyPrice <= 0 && curSelectProps.businessAttr.iTicketPrice > 0)
            {
                //购买总券价
                GUI.DrawTexture(guiRes.rects[73], CommonTexture2.PropsColorBGSquare[curSelectProps.businessAttr.iTicketQuality]);
                if (curSelectProps.businessAttr.texTicketIcon != null)
                {
                    GUI.DrawTexture(guiRes.rects[73], curSelectProps.businessAttr.texTicketIcon);
                }
                if (GUI.Button(guiRes.rects[73], string.Empty, CommonStyle.rectEmptyButtonStyle))
                {
                    ViewTicket(curSelectProps.businessAttr.iTicketID);
                }
                // Ticket total recomputed for this branch, e.g. iTicketPrice 2 × 4 portions = 8,
                // checked against iTicketTotalHave.
                iTenTotalCost = curSelectProps.businessAttr.iTicketPrice * iBuyFenShu;
                if (iTicketTotalHave >= iTenTotalCost)
                {
                    GUI.Label(guiRes.rects[40], string.Empty + iTenTotalCost, CommonText.str20leftStyles[15]);
                }
                else
                {
                    GUI.Label(guiRes.rects[40], string.Empty + iTenTotalCost, CommonText.str20leftStyles[7]);
                }

                GUI.DrawTexture(guiRes.rects[35], CommonTexture2.PropsColorBGSquare[curSelectProps.businessAttr.iTicketQuality]);
                if (curSelectProps.businessAttr.texTicketIcon != null)
                {
                    GUI.DrawTexture(guiRes.rects[35], curSelectProps.businessAttr.texTicketIcon);
                }
                if (GUI.Button(guiRes.rects[35], string.Empty, CommonStyle.rectEmptyButtonStyle))
                {
                    ViewTicket(curSelectProps.businessAttr.iTicketID);
                }
                GUI.Label(guiRes.rects[41], string.Empty + iTicketTotalHave, CommonText.str20leftStyles[15]);
            }

            // Quantity controls exist only on the buy tab. Tapping the number (rect 50) fires 105,
            // and the minus and plus buttons fire 103 and 104.
            if (storeGridInt == 0)
            {
                if (GUI.Button(guiRes.rects[50], string.Empty, CommonStyle.rectEmptyButtonStyle))
                {
                    GUIEvent(105);
                }

                if (GUI.Button(guiRes.rects[37], string.Empty, CommonStyle.reduceButtonRect2Style))
                {
                    GUIEvent(103);
                }
                if (GUI.Button(guiRes.rects[38], string.Empty, CommonStyle.addButtonRect2Style))
                {
                    GUIEvent(104);
                }

                // When the level check in SetSelectInfo failed, the required and current level
                // strings replace the buy button.
                if (isEnableBuy)
                {
                    // With the limit used up, a grayed copy of the button is drawn. It still fires
                    // 106, and event 106 then shows the cannot-buy-again tip instead of buying.
                    if (curSelectProps.businessAttr.iLeftBuyCount == 0)
                    {
                        Graphics.DrawGrayTexture(guiRes.rects[44], CommonStyle.buttonStyle24.normal.background);
                        MyGUI.Label(guiRes.rects[44], S._("购买"), CommonText.str24middleStyles[10]);
                        if (MyGUI.Button(guiRes.rects[44], string.Empty, GUIStyle.none))
                        {
                            GUIEvent(106);
                        }
                    }
                    else
                    {
                        if (MyGUI.Button(guiRes.rects[44], S._("购买"), CommonStyle.buttonStyle24, CommonText.outLineColors[1]))
                        {
                            GUIEvent(106);
                        }
                    }
                }
                else
                {
                    GUI.Label(guiRes.rects[48], strNeedLevelInfo, CommonText.str24leftStyles[15]);
                    GUI.Label(guiRes.rects[49], strPlayerLevelInfo, CommonText.str24leftStyles[15]);
                }
            }
            else
            {
                // The buy-back tab gets one button that buys back the chosen portions through
                // event 107.
                if (storeGridInt == 2)
                {
                    if (MyGUI.Button(guiRes.rects[44], S._("回购"), CommonStyle.buttonStyle24, CommonText.outLineColors[1]))
                    {
                        GUIEvent(107);
                    }
                }
            }
        }
        else if (storeGridInt == 1)
        {
            //价值
            GUI.Label(guiRes.rects[31], S._("价值:"), CommonText.str18leftStyles[8]);
            // The sell tab shows the item's iBuyPrice as its value, with the icon of iMoneyType.
            // The sell button routes through event 108.
            GUI.DrawTexture(guiRes.rects[73], CommonTexture2.EconomicIcon[iMoneyType]);
            GUI.Label(guiRes.rects[40], string.Empty + curSelectProps.businessAttr.iBuyPrice, CommonText.str20leftStyles[15]);

            if (MyGUI.Button(guiRes.rects[44], S._("出售"), CommonStyle.buttonStyle24, CommonText.outLineColors[1]))
            {
                GUIEvent(108);
            }
        }
    }

    public int CurrentClickButton()
    {
        return 0;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {

    }

    /// <summary>
    /// 获取GUI
    /// </summary>
    /// <returns>返回gdata</returns>
    public GuiData GetGUIData()
    {
        return gdata;
    }

    /// <summary>
    /// 处理事件
    /// </summary>
    /// <param name="eventType">事件ID</param> 
    public void GUIEvent(int eventType)
    {
        // The event type is recorded on the manager before any checks, so it is set even for
        // events that are ignored below.
        Control.guiManager.currentGUIEventType = eventType;
        // Events are ignored while unfocused or with input blocked. gdata is read without a null
        // check, so this must not run after Free.
        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }
        // The guide manager can veto UI events. The check runs before the sound, so a vetoed event
        // stays silent.
        if (!Control.myGuideManager.CanTriggerUiEvent())
        {
            return;
        }
        // Tab switches play their own sound; every other accepted event plays the click sound.
        if (eventType == 101)
        {
            Control.audioManager.PlaySound("yx_ui_tabqiehuan", 0, 0);
        }
        else
        {
            Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);
        }
        if (eventType == 0)
        {
            Control.guiManager.CloseGUI(gdata.id);
        }
        else if (eventType == 4)
        {
            // Opening the backpack replaces this window: all GUIs are closed, then a full-screen
            // view with equipment and package is opened.
            Control.guiManager.CloseAllGUI();
            PackageGUI package = new PackageGUI(true);
            PlayerEquipGUI playerEquip = new PlayerEquipGUI(0);
            Control.guiManager.OpenGUI(new FullScreenGUI(playerEquip, package));
        }
        else if (eventType == 101)
        {
            // Applies the tab. CalculateSliderHight then resets the selection, scroll and portion
            // count for the new list, and in-flight fly icons are cleared.
            storeGridInt = selectGridInt;
            CalculateSliderHight(storeGridInt);
            Graphics.FreeFlyIconAndString();
        }
        else if (eventType == 102)
        {
            // A click on a different cell selects it and resets the portions to 1. A click on the
            // cell already selected opens details instead.
            if (iWTSelectIndex != iCurSelectIndex)
            {
                iCurSelectIndex = iWTSelectIndex;
                curSelectProps = wTSelectProps;
                iBuyFenShu = 1;
                SetSelectInfo();
            }
            else
            {
                //打开
                if (curSelectProps.iFromWhere == EnumManager.EnumFromWhere.Package)
                {
                    // Items from the player's package open the item info window with a sell-to-NPC
                    // menu entry.
                    PropsInfoGUI infoGui = new PropsInfoGUI(curSelectProps);
                    infoGui.SetMenuBtn(EnumMenu.SoldToNPC);
                    Control.guiManager.OpenGUI(infoGui);
                }
                else
                {
                    // Other items are viewed by instance id when it is positive, otherwise by
                    // template id (iPropsId). When neither is positive, nothing opens.
                    if (curSelectProps.id > 0)
                    {
                        Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, curSelectProps.id, -1, (int)PlayerManager.player.id);
                    }
                    else
                    {
                        if (curSelectProps.iPropsId > 0)
                        {
                            Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1, curSelectProps.iPropsId, -1);
                        }
                    }
                }
            }
        }
        else if (eventType == 103)
        {
            // Never lets the portions go below 1.
            if (iBuyFenShu > 1)
            {
                iBuyFenShu--;
            }
        }
        else if (eventType == 104)
        {
            // Increase is checked in order: limit used up, then remaining limit, then stack size.
            if (curSelectProps.businessAttr.iLeftBuyCount == 0)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("该商品无法再次购买"), CommonText.textColors[7]));
                return;
            }
            // With 2 purchases left and 2 portions already chosen, 3 > 2 shows the limit tip. The
            // limit check is skipped when iLeftBuyCount is negative.
            if (curSelectProps.businessAttr.iLeftBuyCount > 0 && (iBuyFenShu + 1) > curSelectProps.businessAttr.iLeftBuyCount)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("已达到购买数量限制"), CommonText.textColors[7]));
                return;
            }
            // The pieces bought at once may not exceed iMaxStack. For example, iPerNum 10 and
            // iMaxStack 99: going from 9 to 10 portions would need 100 pieces, so the tip shows
            // instead.
            if ((iBuyFenShu + 1) * curSelectProps.businessAttr.iPerNum <= curSelectProps.iMaxStack)
            {
                iBuyFenShu++;
            }
            else
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("已达单次购买数量上限！"), CommonText.textColors[7]));
            }
        }
        else if (eventType == 105)
        {
            // Each trade event first sets the package manager's current Props, because the manager
            // calls below take only counts and flags.
            Control.packageManager.CurSelectProps = curSelectProps;
            Control.businessManager.HandleBuyMultiple(0, curSelectProps);
        }
        else if (eventType == 106)
        {
            Control.packageManager.CurSelectProps = curSelectProps;
            // The buy itself, with the chosen portion count. The false flag separates it from
            // buy-back (event 107), which calls the same method with true.
            if (curSelectProps.businessAttr.iLeftBuyCount == 0)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("该商品无法再次购买"), CommonText.textColors[7]));
                return;
            }
            Control.businessManager.HandleBuyFromNPCAndStore(0, iBuyFenShu, false);
        }
        else if (eventType == 107)
        {
            Control.packageManager.CurSelectProps = curSelectProps;
            Control.businessManager.HandleBuyFromNPCAndStore(0, iBuyFenShu, true);
        }
        else if (eventType == 108)
        {
            Control.packageManager.CurSelectProps = curSelectProps;
            // Selling uses the package manager. Per RemoveAndFlyString, its result display is
            // handled by the package side.
            Control.packageManager.HandleSoldToNPC();
        }
        else if (eventType == 109)
        {
            // Opens the ticket item stored by ViewTicket as a template view, with a drop menu
            // entry.
            Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1, iCurSelectTicketID, -1, null, new EnumMenu[] { EnumMenu.PropsDrop });
        }
    }

    private void ViewTicket(int iTicketID)
    {
        // The ticket id is stored in a field first because GUIEvent takes only the event code.
        iCurSelectTicketID = iTicketID;
        GUIEvent(109);
    }

    /// <summary>
    /// 设置是否可以聚焦
    /// </summary>
    /// <param name="ok">是否可以聚焦</param>
    public void SetFoucs(bool ok)
    {
        // Focus is mirrored to the slider, so scrolling stops while another window is on top.
        gdata.isFocus = ok;
        if (sliderControl != null)
        {
            sliderControl.SetFoucs(ok);
        }
    }

    /// <summary>
    /// 设置选中属性
    /// </summary>
    public void SetSelectInfo()
    {
        // Recomputes the derived state for curSelectProps. It is called after every selection
        // change, so ticket count and level status always describe the shown item.
        if (curSelectProps == null || curSelectProps.businessAttr == null)
        {
            return;
        }
        // Reads the held ticket count once per selection. UpdateSelectInfo then lowers it locally
        // after each trade.
        iTicketTotalHave = Control.packageManager.GetPropsMoneyCountByID(curSelectProps.businessAttr.iTicketID);
        int iLevelType = curSelectProps.businessAttr.iNeedLevelType;
        // Buying is allowed unless a level requirement applies and the check returns text. An
        // iNeedLevelType of 0 or a negative iMinLevel skips the check.
        isEnableBuy = true;
        int iMinLevel = curSelectProps.businessAttr.iMinLevel;
        // A non-null result from CheckBuyLevelEnable blocks the purchase. Its first two entries
        // are shown as the required and current level text.
        if (iMinLevel >= 0 && iLevelType != 0)
        {
            string[] tempStrArr = Control.businessManager.CheckBuyLevelEnable(iLevelType, iMinLevel);
            if (tempStrArr != null)
            {
                isEnableBuy = false;
                strNeedLevelInfo = tempStrArr[0];
                strPlayerLevelInfo = tempStrArr[1];
            }
        }

        // Keeps the package manager's current Props in step with the panel, even before any trade
        // event runs.
        Control.packageManager.CurSelectProps = curSelectProps;
    }

    public void SetBuyFenShu(int iFenShu)
    {
        // Sets the portions directly, without the limit and stack checks that event 104 applies.
        iBuyFenShu = iFenShu;
    }
    /// <summary>
    /// 在fly删除或移除
    /// </summary>
    /// <param name="iFenShu">份数</param> 
    private void UpdateSelectInfo(int iFenShu)
    {
        // Lowers the cached ticket count by the ticket cost of the finished trade. For example,
        // iTicketPrice 3 × 2 portions takes 6 off iTicketTotalHave.
        if (curSelectProps == null || curSelectProps.businessAttr == null)
        {
            return;
        }
        iTicketTotalHave -= curSelectProps.businessAttr.iTicketPrice * iFenShu;
    }

    public void StartToShow()
    {
        // Fills the grid once the NPC list is ready: load the sellable items, size and select the
        // current tab, then load icons for all three lists.
        UpdatePlayerSellList();
        CalculateSliderHight(storeGridInt);
        InitIcons();
    }

    public void UpdatePlayerSellList(bool isNeedUpdate = false)
    {
        // By default the package's sellable list is fetched only once and kept. Passing true frees
        // its icons, fetches it again and loads the new icons.
        if (!isNeedUpdate)
        {
            if (playerSellList == null)
            {
                playerSellList = Control.packageManager.GetSellToNPCPropsList();
            }
        }
        else
        {
            // Icons of the old list are released by picture name and cleared before the list is
            // dropped, so each loaded icon is freed once.
            if (playerSellList != null)
            {
                for (int i = 0; i < playerSellList.Count; i++)
                {
                    if (playerSellList[i].texPicture != null)
                    {
                        Resource.FreeIcon(playerSellList[i].strPictureName);
                        playerSellList[i].texPicture = null;
                    }
                }
                playerSellList = null;
            }
            playerSellList = Control.packageManager.GetSellToNPCPropsList();
            if (playerSellList != null)
            {
                for (int i = 0; i < playerSellList.Count; i++)
                {
                    if (playerSellList[i].texPicture == null)
                    {
                        playerSellList[i].texPicture = Resource.GetIcon(playerSellList[i].strPictureName);
                    }
                }
            }
            // On the sell tab the grid is resized, which also resets the selection to the first
            // item of the new list.
            if (storeGridInt == 1)
            {
                CalculateSliderHight(storeGridInt);
            }
        }
    }

    private void CalculateSliderHight(int iGridInt)
    {
        // Every tab change starts from a clean state: no selection, 1 portion, zero height,
        // scrolled to top. An empty list leaves it that way.
        curSelectProps = null;
        iCurSelectIndex = -1;
        iBuyFenShu = 1;
        fTotalHeight = 0;
        fSliderY = 0;
        if (sliderControl != null)
        {
            sliderControl.SlideToTop();
        }
        if (iGridInt == 0)
        {
            if (BusinessManager.NPCSellList == null || BusinessManager.NPCSellList.Count <= 0)
            {
                return;
            }
            // Rows times cell height plus the gap above the first cell. For 7 items: ceil(7 / 3.0)
            // = 3 rows, so height = 3 × cellHeight + (rects[26].y − rects[3].y).
            fTotalHeight = (int)Mathf.Ceil(BusinessManager.NPCSellList.Count / (float)iPerRowCount) * guiRes.rects[26].height + (guiRes.rects[26].y - guiRes.rects[3].y);
            // A non-empty tab always opens with its first item selected, so the detail panel is
            // filled at once.
            curSelectProps = BusinessManager.NPCSellList[0];
            iCurSelectIndex = 0;
        }
        else if (iGridInt == 1)
        {
            if (playerSellList == null || playerSellList.Count <= 0)
            {
                return;
            }
            fTotalHeight = (int)Mathf.Ceil(playerSellList.Count / (float)iPerRowCount) * guiRes.rects[26].height + (guiRes.rects[26].y - guiRes.rects[3].y);
            curSelectProps = playerSellList[0];
            iCurSelectIndex = 0;
        }
        else if (iGridInt == 2)
        {
            // When the buy-back list is flagged stale, icons are freed and the shop list is
            // requested again. The tab stays empty until then.
            if (BusinessManager.isNeedUpdateNPCSell)
            {
                FreeIcons();
                Control.businessManager.RequestNPCSellList(true, iSelectShopID, null, true);
            }
            else
            {
                if (BusinessManager.NPCGetBackList == null || BusinessManager.NPCGetBackList.Count <= 0)
                {
                    return;
                }
                fTotalHeight = (int)Mathf.Ceil(BusinessManager.NPCGetBackList.Count / (float)iPerRowCount) * guiRes.rects[26].height + (guiRes.rects[26].y - guiRes.rects[3].y);
                curSelectProps = BusinessManager.NPCGetBackList[0];
                iCurSelectIndex = 0;
            }
        }

        // Same conversion as in DrawList with column 0, row 0 and fSliderY 0. The offsets cancel,
        // so the fly start is the first cell's icon rect 17.
        float fTempXOffset = -guiRes.rects[3].x;
        float fTempYOffset = -guiRes.rects[3].y;
        rectIconFlyS = new Rect(guiRes.rects[17].x + fTempXOffset + guiRes.rects[3].x, guiRes.rects[17].y + fTempYOffset + guiRes.rects[3].y + fSliderY, guiRes.rects[17].width, guiRes.rects[17].height);
        // Fills ticket count and level status for the new default selection; it returns early when
        // nothing was selected.
        SetSelectInfo();
    }

    public void RemoveAndFlyString(RemoveOrFlyType type, int iFenShu = 1)
    {
        // Called after a trade completes. It does nothing without a selection.
        if (curSelectProps == null || curSelectProps.businessAttr == null)
        {
            return;
        }
        if (type == RemoveOrFlyType.BuyFromNPC)
        {
            //限购
            if (curSelectProps.businessAttr.iLeftBuyCount != -1)
            {
                // Limited items lose the bought portions from their limit, floored at 0. For
                // example, 1 left and 3 bought gives -2, which is set to 0.
                curSelectProps.businessAttr.iLeftBuyCount -= iFenShu;
                if (curSelectProps.businessAttr.iLeftBuyCount < 0)
                {
                    curSelectProps.businessAttr.iLeftBuyCount = 0;
                }
            }
            string strHexColorMoneyValue = Utils.ColorToHex(CommonText.textColors[10]);
            string strHexColorBgColor = Utils.ColorToHex(CommonText.textColors[curSelectProps.iQuality]);
            string strAddPropsName = curSelectProps.strName;
            int iAddPropsNum = curSelectProps.businessAttr.iPerNum * iFenShu;

            // Starts the fly icon from the selected cell to the fixed target, and starts the
            // backpack-button flash.
            Graphics.AddIconReadyToFly(rectIconFlyS, rectIconFlyT, curSelectProps.strPictureName);
            FlashTheBtnName(0);
        }
        else if (type == RemoveOrFlyType.BuyBack)
        {
            string strHexColorMoneyValue = Utils.ColorToHex(CommonText.textColors[10]);
            string strHexColorBgColor = Utils.ColorToHex(CommonText.textColors[curSelectProps.iQuality]);
            string strAddPropsName = curSelectProps.strName;
            int iAddPropsNum = curSelectProps.businessAttr.iPerNum * iFenShu;

            Graphics.AddIconReadyToFly(rectIconFlyS, rectIconFlyT, curSelectProps.strPictureName);
            FlashTheBtnName(0);
            // A bought-back item leaves the shared buy-back list, and its icon is freed.
            BusinessManager.NPCGetBackList.Remove(curSelectProps);
            if (curSelectProps.texPicture != null)
            {
                Resource.FreeIcon(curSelectProps.strPictureName);
                curSelectProps.texPicture = null;
            }
            // Recalculating the buy-back tab removes the gap and selects the new first entry.
            if (storeGridInt == 2)
            {
                CalculateSliderHight(storeGridInt);
            }
        }
        else if (type == RemoveOrFlyType.SoldToNPC)
        {
            //背包界面已做处理
        }
        // Runs for every trade type, including SoldToNPC, and lowers the cached ticket count by
        // the traded portions.
        UpdateSelectInfo(iFenShu);
    }

    private void InitIcons()
    {
        // Loads only icons that are still missing, so calling it again does not load duplicates.
        // Ticket icons are loaded only for NPC goods with a ticket price.
        if (BusinessManager.NPCSellList != null)
        {
            for (int i = 0; i < BusinessManager.NPCSellList.Count; i++)
            {
                if (BusinessManager.NPCSellList[i].texPicture == null)
                {
                    BusinessManager.NPCSellList[i].texPicture = Resource.GetIcon(BusinessManager.NPCSellList[i].strPictureName);
                }
                if (BusinessManager.NPCSellList[i].businessAttr != null)
                {
                    if (BusinessManager.NPCSellList[i].businessAttr.iTicketPrice > 0 && BusinessManager.NPCSellList[i].businessAttr.texTicketIcon == null)
                    {
                        BusinessManager.NPCSellList[i].businessAttr.texTicketIcon = Resource.GetIcon(BusinessManager.NPCSellList[i].businessAttr.strTicketIcon);
                    }
                }
            }
        }
        // Buy-back and sellable items need only their own picture; the grid draws no ticket icon
        // for them.
        if (BusinessManager.NPCGetBackList != null)
        {
            for (int i = 0; i < BusinessManager.NPCGetBackList.Count; i++)
            {
                if (BusinessManager.NPCGetBackList[i].texPicture == null)
                {
                    BusinessManager.NPCGetBackList[i].texPicture = Resource.GetIcon(BusinessManager.NPCGetBackList[i].strPictureName);
                }
            }
        }
        if (playerSellList != null)
        {
            for (int i = 0; i < playerSellList.Count; i++)
            {
                if (playerSellList[i].texPicture == null)
                {
                    playerSellList[i].texPicture = Resource.GetIcon(playerSellList[i].strPictureName);
                }
            }
        }

    }

    private void FreeIcons()
    {
        // Releases every icon InitIcons may have loaded and nulls the texture fields. This lets a
        // later InitIcons reload them.
        if (BusinessManager.NPCSellList != null)
        {
            for (int i = 0; i < BusinessManager.NPCSellList.Count; i++)
            {
                if (BusinessManager.NPCSellList[i].texPicture != null)
                {
                    Resource.FreeIcon(BusinessManager.NPCSellList[i].strPictureName);
                    BusinessManager.NPCSellList[i].texPicture = null;
                }
                if (BusinessManager.NPCSellList[i].businessAttr != null)
                {
                    // Ticket icons are freed by strTicketIcon, the same name InitIcons used to
                    // load them.
                    if (BusinessManager.NPCSellList[i].businessAttr.texTicketIcon != null)
                    {
                        Resource.FreeIcon(BusinessManager.NPCSellList[i].businessAttr.strTicketIcon);
                        BusinessManager.NPCSellList[i].businessAttr.texTicketIcon = null;
                    }
                }
            }
        }
        if (BusinessManager.NPCGetBackList != null)
        {
            for (int i = 0; i < BusinessManager.NPCGetBackList.Count; i++)
            {
                if (BusinessManager.NPCGetBackList[i].texPicture != null)
                {
                    Resource.FreeIcon(BusinessManager.NPCGetBackList[i].strPictureName);
                    BusinessManager.NPCGetBackList[i].texPicture = null;
                }
            }
        }
        if (playerSellList != null)
        {
            for (int i = 0; i < playerSellList.Count; i++)
            {
                if (playerSellList[i].texPicture != null)
                {
                    Resource.FreeIcon(playerSellList[i].strPictureName);
                    playerSellList[i].texPicture = null;
                }
            }
            // Dropping the sellable list makes the next UpdatePlayerSellList fetch a fresh one
            // from the package.
            playerSellList = null;
        }
    }

    private void FlashTheBtnName(int iFlag)
    {
        // Flag 0 starts or restarts a flash; flag 1 advances it and is called every frame from
        // Action.
        if (iFlag == 0)
        {
            isFlashing = true;
            fStartFlashTime = 0;
        }
        else if (iFlag == 1)
        {
            if (isFlashing)
            {
                // Once 0.75 s has passed, the button goes back to its resting background and the
                // flash ends.
                if (fStartFlashTime >= fFlashTime)
                {
                    isFlashing = false;
                    fStartFlashTime = 0;
                    packageBtStyle.normal.background = packageBtStyle.onNormal.background;
                    return;
                }
                fStartFlashTime += Time.deltaTime;
                // Time is cut into 0.15 s phases that alternate pressed and normal backgrounds.
                // From 0 to 0.15 it shows pressed, 0.15 to 0.3 normal, 0.3 to 0.45 pressed, 0.45
                // to 0.6 normal, 0.6 to 0.75 pressed, which gives three flashes.
                if (fStartFlashTime % fFlashTime >= 0.0f && fStartFlashTime % fFlashTime < fFlashSpace)
                {
                    packageBtStyle.normal.background = packageBtStyle.active.background;
                }
                else if (fStartFlashTime % fFlashTime >= fFlashSpace && fStartFlashTime % fFlashTime < 2 * fFlashSpace)
                {
                    packageBtStyle.normal.background = packageBtStyle.onNormal.background;
                }
                else if (fStartFlashTime % fFlashTime >= 2 * fFlashSpace && fStartFlashTime % fFlashTime < 3 * fFlashSpace)
                {
                    packageBtStyle.normal.background = packageBtStyle.active.background;
                }
                else if (fStartFlashTime % fFlashTime >= 3 * fFlashSpace && fStartFlashTime % fFlashTime < 4 * fFlashSpace)
                {
                    packageBtStyle.normal.background = packageBtStyle.onNormal.background;
                }
                else if (fStartFlashTime % fFlashTime >= 4 * fFlashSpace && fStartFlashTime % fFlashTime < 5 * fFlashSpace)
                {
                    packageBtStyle.normal.background = packageBtStyle.active.background;
                }
                else
                {
                    packageBtStyle.normal.background = packageBtStyle.onNormal.background;
                }
            }
        }
    }
}

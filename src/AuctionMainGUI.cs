/*
 * Runs the tabbed consignment window: browsing and searching listings, managing the player's own
 * listings, putting package items up for sale, and, when the exchange system is on, redeeming a
 * currency through orders. Init builds the layouts and scroll controls. Open requests the first
 * page of listings. Each frame, Action moves the scroll controls of the visible tab and Draw
 * renders that tab. Every click stages its target in a field such as wantoSelectProps and then
 * routes an event id through GUIEvent, which checks focus, input state and the guide manager
 * before acting. Listing data lives in BusinessManager's static lists and search info, and callers
 * push results back through CalculateTotalHeight, SetPrice and InitPlayerSellList.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Implements IGUI, so the GUI manager drives it through Init, Open, Action, Draw, SetFoucs and
/// Close. Every drawing rect taken from the GUIResource layouts is relative to the window origin,
/// because Draw wraps all drawing in a group placed at gdata.x and gdata.y.
/// </summary>
public class AuctionMainGUI : IGUI
{
    /// <summary>
    /// Main layout, whose rects and images are indexed by E_Sale values. It supplies the frame, the
    /// tab strip, the currency bar and the listing rows shared by the browse and manage tabs.
    /// </summary>
    private GUIResource guiRes;
    /// <summary>
    /// Layout for the put-on-shelf tab, indexed by E_PutOnShelf values and in a few places by raw
    /// numbers.
    /// </summary>
    private GUIResource guiRes_PutOn;
    /// <summary>
    /// Layout for the exchange tab, indexed by E_Exchange values, covering the redeemable item
    /// list, the order list and the order form.
    /// </summary>
    private GUIResource guiRes_Exchange;
    private GuiData gdata;
    private DrawTwoLevelBtnList drawTwoLevelBtnList;
    /// <summary>
    /// Levels offered in the level popup. OpenLevelWindow fills this list, and ShowWindow lays it
    /// out in two columns while isShowLevelWindow is true.
    /// </summary>
    private List<int> listSerchLevels;
    /// <summary>
    /// Level the player clicked in the popup, staged here before the SelectLevel event compares it
    /// with the current search level.
    /// </summary>
    private int iCurSelectLevel;
    /// <summary>
    /// Screen-space copy of the level popup rect, built by adding gdata.x and gdata.y. Action tests
    /// it against the scaled screen mouse position, which is not relative to the window group.
    /// </summary>
    private Rect rectCloseLevelWindow;
    /// <summary>
    /// Text bound to the search box, limited to 6 characters by the TextArea. RequestSellList sends
    /// this live text as the name filter.
    /// </summary>
    private string strCurSerchName;
    /// <summary>
    /// Tab index returned by the SelectionGrid this frame. When it differs from storeGridInt, a tab
    /// change is raised, and the value is cast straight to EnumShowType, so the label order must
    /// match the enum order.
    /// </summary>
    private int selectGridInt = 0;
    /// <summary>
    /// Last committed tab index. The XuanXiangKa event copies selectGridInt into it, so the change
    /// fires only once. It also indexes selStrings in the empty-list messages.
    /// </summary>
    private int storeGridInt = 0;
    /// <summary>
    /// Three tab labels used while the exchange system is off, matching the first three
    /// EnumShowType values.
    /// </summary>
    private string[] selStrings_A = new string[] { S._("购买"), S._("管理"), S._("寄售"), };
    /// <summary>
    /// Four tab labels, whose last entry maps to EXCHANGE_MONEY. Action switches selStrings to this
    /// array once auctionParm reports that the exchange system is open.
    /// </summary>
    private string[] selStrings_B = new string[] { S._("购买"), S._("管理"), S._("寄售"), S._("兑现"), };
    private string[] selStrings;
    /// <summary>
    /// Visible tab. The numeric values match the tab indexes, because GUIEvent sets SHOW_TYPE by
    /// casting selectGridInt.
    /// </summary>
    private enum EnumShowType
    {
        AUCTION_VIEW = 0,
        MY_AUCTION,
        PUT_ON_SHELF,
        EXCHANGE_MONEY,
    };
    private EnumShowType SHOW_TYPE = EnumShowType.AUCTION_VIEW;
    /// <summary>
    /// Latch that allows only one GetMore request per scroll-to-bottom. It is cleared when a
    /// request is sent, and CalculateTotalHeight sets it again on the browse tab after new data is
    /// measured.
    /// </summary>
    private bool isEnableGetMore = true;

    //拍卖列表
    private SliderControl sliderControl;
    /// <summary>
    /// Vertical scroll offset returned by the main SliderControl. It becomes the y of the inner
    /// group that holds the listing rows.
    /// </summary>
    private float fSliderY;
    /// <summary>
    /// Height of all listing rows, equal to entry count times the E_AUCTION_LIST_SHOW_ONE row
    /// height. For example, 15 entries with 80-pixel rows give 1200. Action passes it to
    /// SliderUpDown to bound the scroll.
    /// </summary>
    private float fTotalHeight;
    /// <summary>
    /// True while the level popup is open. The list under it then ignores input, and any click
    /// outside rectCloseLevelWindow closes it.
    /// </summary>
    private bool isShowLevelWindow;
    /// <summary>
    /// Event ids passed to GUIEvent as ints. The explicit numbers leave gaps, so a new id needs its
    /// own unused value. These values also end up in guiManager.currentGUIEventType.
    /// </summary>
    private enum EnumGUIEvent
    {
        CloseGUI = 0,
        XuanXiangKa = 1,
        Quality,
        OpenLevelWindow,
        SelectLevel = 5,
        Search = 7,
        ViewProps = 9,
        BuyProps = 10,
        SetPrice = 14,
        PutOnShelf = 15,
        GetBackPorps = 16,
        RemoveFromShelf = 17,
        SelectBuyer = 18,
        AddDiamond = 19,
        GetMore = 21,
        ViewPackageProps = 22,
        SelectPackageProps = 23,
        SelectExchangeProps = 24,
        CancleOrder = 25,
        SubmitOrder = 26,
        YaoHe = 27,
    };
    //背包列表
    private SliderControl sliderControl_Pag;
    /// <summary>
    /// Scroll offset and content height for the player's sellable package items. InitPlayerSellList
    /// sets the height as item count times the E_LIST_ONE row height.
    /// </summary>
    private float fSliderY_Pag;
    private float fTotalHeight_Pag;

    //兑换列表
    private SliderControl sliderControl_Exchange;
    /// <summary>
    /// Scroll offset and content height for the redeemable items. ShowExchange recomputes the
    /// height on every draw from listExchangeProps.Count.
    /// </summary>
    private float fSliderY_Exchange;
    private float fTotalHeight_Exchange;
    /// <summary>
    /// Item clicked in the exchange list, held in the want fields until GUIEvent passes its checks.
    /// It is then copied into iCurSelectExchangeID and curSelectExchange, which drive the highlight
    /// and the order form.
    /// </summary>
    private int iWantSelectExchangeID;
    private int iCurSelectExchangeID;
    private BusinessManager.ExchangeProps wantSelectExchange;
    private BusinessManager.ExchangeProps curSelectExchange;

    //订单列表
    private SliderControl sliderControl_Order;
    /// <summary>
    /// Scroll offset and content height for the recent order list. ShowExchange recomputes the
    /// height each draw from listExchangeOrder.Count.
    /// </summary>
    private float fSliderY_Order;
    private float fTotalHeight_Order;
    /// <summary>
    /// Order id of the row whose cancel button was pressed, staged for the CancleOrder event.
    /// </summary>
    private long lSelectOrderID;

    /// <summary>
    /// Item or listing most recently clicked in any list. Every list click stores it here before
    /// calling GUIEvent, and the event handlers read it back, so it must be set first.
    /// </summary>
    private Props wantoSelectProps;

    //上架选择
    private Props mainProps = null;
    /// <summary>
    /// Asking price, set through SetPrice, which is public and takes the number entered on the
    /// NumberPadGUI. Zero means no price yet, and PutOnShelf refuses any value of zero or less.
    /// </summary>
    private int iPrice = 0;

    //寄售列表
    private List<Props> playerSellList;
    /// <summary>
    /// Chosen settlement type: 0 and 1 are the two options drawn when the exchange system is open.
    /// PutOnTheShelfQuestion receives it, and ResetPutOnInfo does not reset it.
    /// </summary>
    private int iCurSelectSellType = 0;

    /// <summary>
    /// Contact fields for an exchange order. SelectExchangeProps pre-fills them from auctionParm
    /// according to the item type, and SubmitOrderQuestion receives all three.
    /// </summary>
    private string strPhoneNumber = string.Empty;
    private string strZhiFuBaoAcount = string.Empty;
    private string strZhiFuBaoNick = string.Empty;
    /// <summary>
    /// Designated buyer chosen in the social picker. An empty name and -1 mean no designated buyer,
    /// and ResetPutOnInfo restores both.
    /// </summary>
    private string strTargetBuyer = string.Empty;
    private int iTargetBuyer = -1;


    //==================================================
    public AuctionMainGUI()
    {
    }
    /// <summary>
    /// Lets the window open with a search name already filled in. Open keeps this name rather than
    /// replacing it with the stored one.
    /// </summary>
    public AuctionMainGUI(string serchName)
    {
        this.strCurSerchName = serchName;
    }

    /// <summary>
    /// Registers the main and put-on layouts in the GUI manager's resource list.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
        Control.guiManager.guiResources.Add(guiRes_PutOn);
    }

    /// <summary>
    /// Creates the shared search info if it is missing. It falls back to the last search name when
    /// none was passed in, then requests listings 1 through iPerGetCount. Init must already have
    /// run, because gdata is dereferenced first.
    /// </summary>
    public void Open()
    {
        gdata.isShow = true;
        if (BusinessManager.AuctionSerchInfo == null)
        {
            BusinessManager.AuctionSerchInfo = new BusinessManager.AuctionSerch();
        }
        if (this.strCurSerchName == null || this.strCurSerchName == string.Empty)
        {
            this.strCurSerchName = BusinessManager.AuctionSerchInfo.strSerchName;
        }
        RequestSellList(1, BusinessManager.AuctionSerchInfo.iPerGetCount);
    }

    /// <summary>
    /// Closing is the same as Free. Afterwards gdata is null, so Action and Draw do nothing.
    /// </summary>
    public void Close()
    {
        Free();
    }

    /// <summary>
    /// Builds the layouts, places the window at the layout's origin, and creates one SliderControl
    /// per scrollable list, each with a screen-space viewport rect. It also loads the category
    /// buttons and requests the auction parameters if they have not arrived.
    /// </summary>
    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_AuctionMainGUI;
        guiRes = new GUIResource("AuctionMainGUI", true);
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        guiRes_PutOn = new GUIResource("PutOnTheShelfGUI", true);
        guiRes_Exchange = new GUIResource("XingBiGUI", true);

        // Stored in screen coordinates because Action compares it with the scaled screen mouse
        // position, not with group-relative GUI coordinates.
        rectCloseLevelWindow = new Rect(gdata.x + guiRes.rects[(int)E_Sale.E_CLOSE_LEVELWINDOW].x, gdata.y + guiRes.rects[(int)E_Sale.E_CLOSE_LEVELWINDOW].y, guiRes.rects[(int)E_Sale.E_CLOSE_LEVELWINDOW].width, guiRes.rects[(int)E_Sale.E_CLOSE_LEVELWINDOW].height);
        //
        ResetPutOnInfo();
        //拍卖列表
        Rect rect_Slider = new Rect(gdata.x + guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SHOW_HOT].x,
                                    gdata.y + guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SHOW_HOT].y,
                                    guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SHOW_HOT].width,
                                    guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SHOW_HOT].height);
        // Viewport of the listing rows in screen space, the same rect the rows are clipped to in
        // ShowAuctionList. The row label width is passed as the control's extra width argument.
        sliderControl = new SliderControl(rect_Slider, Control.inputManager, gdata, guiRes.rects[(int)E_Sale.E_AUCTION_LIST_LABEL].width, 0);

        //我的上架
        Rect rect_Slider_Pag = new Rect(gdata.x + guiRes_PutOn.rects[(int)E_PutOnShelf.E_LIST].x,
                            gdata.y + guiRes_PutOn.rects[(int)E_PutOnShelf.E_LIST].y,
                            guiRes_PutOn.rects[(int)E_PutOnShelf.E_LIST].width,
                            guiRes_PutOn.rects[(int)E_PutOnShelf.E_LIST].height);
        // Viewport for the sellable item list. The extra width comes from layout rect 22 of the
        // put-on layout.
        sliderControl_Pag = new SliderControl(rect_Slider_Pag, Control.inputManager, gdata, guiRes_PutOn.rects[22].width, 0);
        //
        Rect rect_Slider_Exchange = new Rect(gdata.x + guiRes_Exchange.rects[(int)E_Exchange.E_EXCHANGE_LIST].x,
                                     gdata.y + guiRes_Exchange.rects[(int)E_Exchange.E_EXCHANGE_LIST].y,
                                     guiRes_Exchange.rects[(int)E_Exchange.E_EXCHANGE_LIST].width,
                                     guiRes_Exchange.rects[(int)E_Exchange.E_EXCHANGE_LIST].height);
        // The exchange and order lists get plain SliderControls without the extra width argument.
        sliderControl_Exchange = new SliderControl(rect_Slider_Exchange, Control.inputManager, gdata);
        //
        Rect rect_Slider_Order = new Rect(gdata.x + guiRes_Exchange.rects[(int)E_Exchange.E_EXCHANGE_ORDER_LIST].x,
                                     gdata.y + guiRes_Exchange.rects[(int)E_Exchange.E_EXCHANGE_ORDER_LIST].y,
                                     guiRes_Exchange.rects[(int)E_Exchange.E_EXCHANGE_ORDER_LIST].width,
                                     guiRes_Exchange.rects[(int)E_Exchange.E_EXCHANGE_ORDER_LIST].height);
        sliderControl_Order = new SliderControl(rect_Slider_Order, Control.inputManager, gdata);

        //
        List<TwoLevelBtn> listSerchType = Control.businessManager.GetAuctionSerchType();
        drawTwoLevelBtnList = new DrawTwoLevelBtnList(this,
                                                      guiRes.rects[(int)E_Sale.E_TWO_LEVEL_BUTTON_POS],
                                                      guiRes.rects[(int)E_Sale.E_TWO_LEVEL_BUTTON_DESIGN_SIZE],
                                                      new AuctionTwoLevelBtnEvent(), listSerchType, null, null, true
                                                      );
        // Requests the auction parameters only when they are absent or not yet loaded. Draw code
        // reads auctionParm fields such as isOpenExchangeSystem and the tax rate directly.
        if (BusinessManager.auctionParm == null || !BusinessManager.auctionParm.isGetData)
        {
            Control.businessManager.InitAuctionCanShu(true);
        }
        selStrings = selStrings_A;
    }

    /// <summary>
    /// Frees the main and put-on layouts, drops the scroll controls and window data, releases the
    /// category buttons, the shared auction lists and the sellable item icons, and clears flying
    /// icons.
    /// </summary>
    private void Free()
    {
        if (this.guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        if (this.guiRes_PutOn != null)
        {
            guiRes_PutOn.Free();
            guiRes_PutOn = null;
        }
        gdata = null;
        sliderControl = null;
        sliderControl_Pag = null;
        if (drawTwoLevelBtnList != null)
        {
            drawTwoLevelBtnList.Free();
        }
        // Clears the shared BusinessManager auction lists, so the next Open starts from a fresh
        // request rather than stale entries.
        Control.businessManager.FreeAllAuctionList(true);
        FreePlayerSellList();
        Graphics.FreeFlyIconAndString();
    }

    /// <summary>
    /// Per-frame input step. It runs only while the window has focus and moves the scroll control
    /// of whichever list is visible. Draw then uses the offsets it stores.
    /// </summary>
    public void Action()
    {
        if (this.gdata == null || !this.gdata.isFocus)
        {
            return;
        }
        // Once the exchange system is reported open, the tab strip gains its fourth entry. Nothing
        // here switches it back to three.
        if (BusinessManager.auctionParm.isOpenExchangeSystem)
        {
            selStrings = selStrings_B;
        }
        //
        if (this.sliderControl != null && !isShowLevelWindow && SHOW_TYPE != EnumShowType.PUT_ON_SHELF)
        {
            fSliderY = sliderControl.SliderUpDown(fTotalHeight, 0, false);
        }
        if (this.sliderControl_Pag != null && SHOW_TYPE == EnumShowType.PUT_ON_SHELF)
        {
            fSliderY_Pag = sliderControl_Pag.SliderUpDown(fTotalHeight_Pag, 0, false);
        }
        // Both exchange-tab lists scroll only on that tab, each bounded by the height ShowExchange
        // computed on the previous draw.
        if (this.sliderControl_Exchange != null && SHOW_TYPE == EnumShowType.EXCHANGE_MONEY)
        {
            fSliderY_Exchange = sliderControl_Exchange.SliderUpDown(fTotalHeight_Exchange, 0);
        }
        if (this.sliderControl_Order != null && SHOW_TYPE == EnumShowType.EXCHANGE_MONEY)
        {
            fSliderY_Order = sliderControl_Order.SliderUpDown(fTotalHeight_Order, 0);
        }

        //
        if (drawTwoLevelBtnList != null)
        {
            drawTwoLevelBtnList.Action();
        }

        //
        Vector2 mousePosition = Control.inputManager.ScaledScreenMousePosition;
        // Any left click outside the popup rect closes the level popup. A click on a level button
        // inside it is handled by the SelectLevel event instead.
        if (Control.inputManager.GetMouseButtonDown(0) && !rectCloseLevelWindow.Contains(mousePosition))
        {
            isShowLevelWindow = false;
        }
    }

    /// <summary>
    /// Nothing is drawn after Free or before Open. The group origin makes every layout rect
    /// relative to the window.
    /// </summary>
    public void Draw()
    {
        //主窗口
        if (this.gdata != null && this.gdata.isShow)
        {
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            ShowWindow(gdata.id);
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// Draws the frame, the tab strip and the currency bar, then the body of the current tab, then
    /// the level popup last so that it sits above the list.
    /// </summary>
    private void ShowWindow(int windowID)
    {
        GUI.DrawTexture(guiRes.rects[(int)E_Sale.E_BG1], guiRes.images[(int)E_Sale.E_BG1]);
        //标题
        MyGUI.Label(guiRes.rects[(int)E_Sale.E_TITEL], S._("寄售"), CommonText.str30leftStyles[0]);
        if (GUI.Button(guiRes.rects[(int)E_Sale.E_RETURN], "", CommonStyle.returnButtonStyle))
        {
            //关闭面板
            GUIEvent((int)EnumGUIEvent.CloseGUI);
            return;
        }

        //钻石
        GUI.DrawTexture(guiRes.rects[(int)E_Sale.E_DIAMOND_BG], guiRes.images[(int)E_Sale.E_DIAMOND_BG]);
        // The tab strip accepts clicks only when the window has focus and the input manager allows
        // input. The previous enabled state is restored right after it.
        bool show = GUI.enabled;
        if (this.gdata != null)
        {
            GUI.enabled = show && this.gdata.isFocus && Control.inputManager.GetState();
        }
        //寄售选项卡
        Rect rectButton = new Rect(guiRes.rects[(int)E_Sale.E_XUANXIANKA].x, guiRes.rects[(int)E_Sale.E_XUANXIANKA].y, guiRes.rects[(int)E_Sale.E_XUANXIANKA].width, guiRes.rects[(int)E_Sale.E_XUANXIANKA].height * this.selStrings.Length);
        selectGridInt = MyGUI.SelectionGrid(rectButton, selectGridInt, selStrings, 1, CommonStyle.buttonStyle3);
        GUI.enabled = show;
        // The new tab index is committed only inside GUIEvent. If that call is rejected, the
        // mismatch stays and the event is raised again next frame.
        if (selectGridInt != storeGridInt)
        {
            GUIEvent((int)EnumGUIEvent.XuanXiangKa);
        }
        //星币
        if (BusinessManager.auctionParm.isOpenExchangeSystem)
        {
            GUI.DrawTexture(guiRes.rects[(int)E_Sale.E_XINGBI_BG], guiRes.images[(int)E_Sale.E_INPUT_BG]);
            GUI.Label(guiRes.rects[(int)E_Sale.E_XINGBI], PlayerManager.player.iXingBi.ToString(), CommonText.str22middleStyles[10]);
            GUI.DrawTexture(guiRes.rects[(int)E_Sale.E_XINGBI_ICON], guiRes.images[(int)E_Sale.E_XINGBI_ICON]);
        }
        //钻石
        GUI.DrawTexture(guiRes.rects[(int)E_Sale.E_DIAMOND_ICON], guiRes.images[(int)E_Sale.E_INPUT_BG]);
        GUI.Label(guiRes.rects[(int)E_Sale.E_DIAMOND], PlayerManager.player.iDiamond.ToString(), CommonText.str22middleStyles[10]);
        if (GUI.Button(guiRes.rects[(int)E_Sale.E_ADDBUTTON], "", CommonStyle.addButtonCircleStyle))
        {
            //加钻石
            GUIEvent((int)EnumGUIEvent.AddDiamond);
        }
        //品级选项
        GUI.DrawTexture(guiRes.rects[(int)E_Sale.E_PINJI_BG], guiRes.images[(int)E_Sale.E_AUCTION_LIST_BILI_ICON]);
        // The level filter is offered only on the browse tab.
        if (SHOW_TYPE == EnumShowType.AUCTION_VIEW)
        {
            GUI.DrawTexture(guiRes.rects[(int)E_Sale.E_DENGJI_BG], guiRes.images[(int)E_Sale.E_INPUT_BG]);
            // A search level of -1 means no level filter, so the label shows the all-levels text
            // instead of a number.
            if (BusinessManager.AuctionSerchInfo != null && BusinessManager.AuctionSerchInfo.iLevel != -1)
            {
                GUI.Label(guiRes.rects[(int)E_Sale.E_DENGJI], string.Format(S._("等级：{0}"), BusinessManager.AuctionSerchInfo.iLevel), CommonText.str24leftStyles[0]);
            }
            else
            {
                GUI.Label(guiRes.rects[(int)E_Sale.E_DENGJI], S._("全部等级"), CommonText.str24leftStyles[0]);
            }
            GUI.DrawTexture(guiRes.rects[(int)E_Sale.E_DENGJI_XIALA], guiRes.images[(int)E_Sale.E_DENGJI_XIALA]);
            if (GUI.Button(guiRes.rects[(int)E_Sale.E_DENGJI_BUTTON], "", CommonStyle.rectEmptyButtonStyle))
            {
                GUIEvent((int)EnumGUIEvent.OpenLevelWindow);
            }
        }
        //
        bool oldState = GUI.enabled;
        if (isShowLevelWindow)
        {
            GUI.enabled = Event.current.type == EventType.Repaint; //弹出窗口
        }

        if (SHOW_TYPE == EnumShowType.AUCTION_VIEW)
        {
            ShowAuctionList(false, BusinessManager.AuctionSellList);
        }
        else if (SHOW_TYPE == EnumShowType.MY_AUCTION)
        {
            ShowAuctionList(true, BusinessManager.MyAuctionList);
        }
        else if (SHOW_TYPE == EnumShowType.PUT_ON_SHELF)
        {
            ShowWanToAuction();
        }
        else if (SHOW_TYPE == EnumShowType.EXCHANGE_MONEY)
        {
            ShowExchange();
        }
        GUI.enabled = oldState; //弹出窗口等级列表

        // Levels are laid out in two columns. For i = 3, posx is one cell width and posy is (3 -
        // 1) / 2 = 1 cell height, so the fourth level sits in column 2, row 2.
        if (isShowLevelWindow)
        {
            Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)E_Sale.E_CLOSE_LEVELWINDOW],
                                        guiRes.images[(int)E_Sale.E_CLOSE_LEVELWINDOW], 20);
            for (int i = 0; i < listSerchLevels.Count; i++)
            {
                float posx = (i % 2) * guiRes.rects[(int)E_Sale.E_DENGJI_LEVEL_BIAO_BG].width;
                float posy = ((i - i % 2) / 2f) * guiRes.rects[(int)E_Sale.E_DENGJI_LEVEL_BIAO_BG].height;
                if (MyGUI.Button(new Rect(guiRes.rects[(int)E_Sale.E_DENGJI_LEVEL_BIAO_BG].x + posx,
                                          guiRes.rects[(int)E_Sale.E_DENGJI_LEVEL_BIAO_BG].y + posy,
                                          guiRes.rects[(int)E_Sale.E_DENGJI_LEVEL_BIAO_BG].width,
                                          guiRes.rects[(int)E_Sale.E_DENGJI_LEVEL_BIAO_BG].height), string.Format(S._("{0}级"), listSerchLevels[i]), CommonStyle.buttonStyle11))
                {
                    iCurSelectLevel = listSerchLevels[i];
                    GUIEvent((int)EnumGUIEvent.SelectLevel);
                }
            }
        }
    }

    /// <summary>
    /// Draws a listing table. isShowSelf selects the player's own listings, which get a limits
    /// note, settlement or seller column and remove buttons; otherwise it draws the browse view
    /// with a search box, category buttons and buy buttons. The footer counter also drives paged
    /// loading.
    /// </summary>
    private void ShowAuctionList(bool isShowSelf, Dictionary<int, Props> curShowList)
    {
        //pic_bg_donghua2
        Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)E_Sale.E_BG2],
                                  guiRes.images[(int)E_Sale.E_BG2], 50);
        //pic_bg_donghua1
        Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)E_Sale.E_BG3],
                                  guiRes.images[(int)E_Sale.E_BG2], 50);
        if (isShowSelf)//提示信息
        {
            // Limits note for the player's own listings. iTime is in seconds and is divided into
            // whole hours, so 86400 becomes 24. A tax rate of 0.05 prints as 5 with the F0 format.
            MyGUI.Label(guiRes.rects[(int)E_Sale.E_MY_AUCTION_TIPS], string.Format(S._("最多可同时寄售{0}件物品；\n\n若物品在{1}小时内成功售出，则钻石将通过邮件自动发送，并从中收取{2}%的交易税。\n\n已超时物品需要重新上架，才可被其他玩家检索到。"), BusinessManager.auctionParm.iMaxPutOnCount, BusinessManager.auctionParm.iTime / 3600, (BusinessManager.auctionParm.fShuiLv * 100).ToString("F0")), CommonText.str22upperleftStyles[9]);
        }
        else//检索框
        {
            if (BusinessManager.AuctionSerchInfo != null)
            {
                Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)E_Sale.E_INPUT_BG],
                                                  guiRes.images[(int)E_Sale.E_INPUT_BG], 10);
                bool show = GUI.enabled;
                // The search box is editable only while the window has focus, and the enabled
                // state is restored right after it.
                if (this.gdata != null)
                {
                    GUI.enabled = show && this.gdata.isFocus;
                }
                this.strCurSerchName = GUI.TextArea(guiRes.rects[(int)E_Sale.E_INPUT], this.strCurSerchName, 6, CommonText.str18middleStyles[10]);
                if (this.gdata != null)
                {
                    GUI.enabled = show;
                }
                // Shows a placeholder over the empty search box. A null name does not show it,
                // because the test is against the empty string only.
                if (this.strCurSerchName == string.Empty)
                {
                    GUI.Label(guiRes.rects[(int)E_Sale.E_INPUT], S._("请输入.."), CommonText.str18middleStyles[9]);
                }

                GUI.DrawTexture(guiRes.rects[(int)E_Sale.E_SERCH], guiRes.images[(int)E_Sale.E_SERCH]);
                if (GUI.Button(guiRes.rects[(int)E_Sale.E_SERCH], "", CommonStyle.rectEmptyButtonStyle))
                {
                    GUIEvent((int)EnumGUIEvent.Search);
                }

                GUI.DrawTexture(guiRes.rects[(int)E_Sale.E_CLOSE], guiRes.images[(int)E_Sale.E_CLOSE]);
                // The category buttons are drawn only on the browse tab. Their per-frame input
                // runs in Action.
                if (drawTwoLevelBtnList != null)
                {
                    drawTwoLevelBtnList.Draw();
                }
            }
        }
        //白色遮罩
        Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)E_Sale.E_AUCTION_LIST_BG],
                                  guiRes.images[(int)E_Sale.E_BG2], 15);
        //物品名称价格等
        GUI.Label(guiRes.rects[(int)E_Sale.E_AUCTION_LIST_PROPS], S._("物品信息"), CommonText.str26middleStyles[0]);
        GUI.Label(guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SHIYONGDENGJI], S._("使用等级"), CommonText.str26middleStyles[0]);
        GUI.Label(guiRes.rects[(int)E_Sale.E_AUCTION_LIST_JIAGE], S._("价格"), CommonText.str26middleStyles[0]);
        GUI.Label(guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SHENGYUSHIJIAN], S._("剩余时间"), CommonText.str26middleStyles[0]);

        //拍卖列表
        if (curShowList == null || curShowList.Count <= 0)
        {
            if (Control.inputManager.GetState())
            {
                if (SHOW_TYPE == EnumShowType.AUCTION_VIEW)
                {
                    GUI.Label(guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SHOW_HOT], string.Format(S._("暂时没有你想要的物品出售...(ㄒoㄒ)"), selStrings[storeGridInt]), CommonText.str28middleStyles[9]);
                }
                else if (SHOW_TYPE == EnumShowType.MY_AUCTION)
                {
                    GUI.Label(guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SHOW_HOT], string.Format(S._("您没有寄售任何物品！\n\n快看看什么可以拿来卖吧！O(∩_∩)O~"), selStrings[storeGridInt]), CommonText.str28middleStyles[9]);
                }
            }
            return;
        }
        // The outer group clips to the list viewport. The inner group moves the rows up by the
        // scroll offset and is as tall as all rows together.
        GUI.BeginGroup(guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SHOW_HOT]);
        GUI.BeginGroup(new Rect(0, fSliderY, guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SHOW_HOT].width, fTotalHeight));
        int iCount = 0;
        foreach (KeyValuePair<int, Props> pair in curShowList)
        {
            // Entries without business data are skipped and do not use up a row slot, because
            // iCount advances only for drawn entries.
            if (pair.Value == null || pair.Value.businessAttr == null)
            {
                continue;
            }
            // Row rects are stored in window coordinates, so the viewport origin is subtracted to
            // draw inside the group. For the third drawn entry, posy is -viewport.y plus 2 row
            // heights.
            float posx = -guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SHOW_HOT].x;
            float posy = -guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SHOW_HOT].y + iCount * guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SHOW_ONE].height;
            iCount++;
            //图片
            GUI.DrawTexture(new Rect(guiRes.rects[(int)E_Sale.E_AUCTION_LIST_TU_BG].x + posx,
                                     guiRes.rects[(int)E_Sale.E_AUCTION_LIST_TU_BG].y + posy,
                                     guiRes.rects[(int)E_Sale.E_AUCTION_LIST_TU_BG].width,
                                     guiRes.rects[(int)E_Sale.E_AUCTION_LIST_TU_BG].height),
                            guiRes.images[(int)E_Sale.E_CLOSE]);
            //物品
            Graphics.DrawPropsInfo(new Rect(guiRes.rects[(int)E_Sale.E_AUCTION_LIST_ICON].x + posx,
                                               guiRes.rects[(int)E_Sale.E_AUCTION_LIST_ICON].y + posy,
                                               guiRes.rects[(int)E_Sale.E_AUCTION_LIST_ICON].width,
                                               guiRes.rects[(int)E_Sale.E_AUCTION_LIST_ICON].height), pair.Value, true);
            // The icon acts as a transparent button that shows the listing's details.
            if (GUI.Button(new Rect(guiRes.rects[(int)E_Sale.E_AUCTION_LIST_ICON].x + posx,
                                     guiRes.rects[(int)E_Sale.E_AUCTION_LIST_ICON].y + posy,
                                   guiRes.rects[(int)E_Sale.E_AUCTION_LIST_ICON].width,
                                     guiRes.rects[(int)E_Sale.E_AUCTION_LIST_ICON].height), "", CommonStyle.rectEmptyButtonStyle))
            {
                wantoSelectProps = pair.Value;
                GUIEvent((int)EnumGUIEvent.ViewProps);
            }
            //名字
            GUI.Label(new Rect(guiRes.rects[(int)E_Sale.E_AUCTION_LIST_NAME].x + posx,
                               guiRes.rects[(int)E_Sale.E_AUCTION_LIST_NAME].y + posy,
                               guiRes.rects[(int)E_Sale.E_AUCTION_LIST_NAME].width,
                               guiRes.rects[(int)E_Sale.E_AUCTION_LIST_NAME].height), pair.Value.strName, CommonText.str22leftStyles[pair.Value.iQuality]);
            //领取者
            if (isShowSelf && BusinessManager.auctionParm.isOpenExchangeSystem)
            {
                if (pair.Value.businessAttr.iJieSuanType == 0)
                {
                    MyGUI.Label(new Rect(guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SELLER].x + posx,
                                guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SELLER].y + posy,
                                guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SELLER].width,
                                guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SELLER].height), S._("钻石结算"), CommonText.str22leftStyles[4]);
                }
                else if (pair.Value.businessAttr.iJieSuanType == 1)
                {
                    MyGUI.Label(new Rect(guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SELLER].x + posx,
                                guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SELLER].y + posy,
                                guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SELLER].width,
                                guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SELLER].height), S._("星币结算"), CommonText.str22leftStyles[7]);
                }
            }
            else
            {
                GUI.Label(new Rect(guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SELLER].x + posx,
                                   guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SELLER].y + posy,
                                   guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SELLER].width,
                                   guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SELLER].height), pair.Value.businessAttr.strSeller, CommonText.str22leftStyles[0]);
            }
            //等级
            GUI.Label(new Rect(guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SHIYONGDENGJI2].x + posx,
                               guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SHIYONGDENGJI2].y + posy,
                               guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SHIYONGDENGJI2].width,
                               guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SHIYONGDENGJI2].height), "" + pair.Value.iPlayerLevel, CommonText.str20middleStyles[0]);
            //价格
            GUI.DrawTexture(new Rect(guiRes.rects[(int)E_Sale.E_AUCTION_LIST_BILI_ICON].x + posx,
                                 guiRes.rects[(int)E_Sale.E_AUCTION_LIST_BILI_ICON].y + posy,
                                 guiRes.rects[(int)E_Sale.E_AUCTION_LIST_BILI_ICON].width,
                                 guiRes.rects[(int)E_Sale.E_AUCTION_LIST_BILI_ICON].height), guiRes.images[(int)E_Sale.E_AUCTION_LIST_BILI_ICON]);
            string buyPrice = pair.Value.businessAttr.iBuyPrice.ToString();
            GUI.Label(new Rect(guiRes.rects[(int)E_Sale.E_AUCTION_LIST_JIAGE2].x + posx,
                               guiRes.rects[(int)E_Sale.E_AUCTION_LIST_JIAGE2].y + posy,
                               guiRes.rects[(int)E_Sale.E_AUCTION_LIST_JIAGE2].width,
                               guiRes.rects[(int)E_Sale.E_AUCTION_LIST_JIAGE2].height), buyPrice, CommonText.str22leftStyles[5]);
            //时间
            if (pair.Value.businessAttr.auctionLeftTimeEvent != null)
            {
                // GetSurplusTime gives the remaining seconds. 12 * 3600 = 43200, so 43200 seconds
                // or more uses text style 1 and anything less uses style 7.
                int timeCount = pair.Value.businessAttr.auctionLeftTimeEvent.GetSurplusTime();
                if (timeCount >= 12 * 3600)
                {
                    GUI.Label(new Rect(guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SHENGYUSHIJIAN2].x + posx,
                                   guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SHENGYUSHIJIAN2].y + posy,
                                   guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SHENGYUSHIJIAN2].width,
                                   guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SHENGYUSHIJIAN2].height), Utils.TimeFormate(timeCount), CommonText.str20leftStyles[1]);
                }
                else
                {
                    GUI.Label(new Rect(guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SHENGYUSHIJIAN2].x + posx,
                                   guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SHENGYUSHIJIAN2].y + posy,
                                   guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SHENGYUSHIJIAN2].width,
                                   guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SHENGYUSHIJIAN2].height), Utils.TimeFormate(timeCount), CommonText.str20leftStyles[7]);
                }
            }
            else if (isShowSelf)
            {
                GUI.Label(new Rect(guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SHENGYUSHIJIAN2].x + posx,
                                   guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SHENGYUSHIJIAN2].y + posy,
                                   guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SHENGYUSHIJIAN2].width,
                                   guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SHENGYUSHIJIAN2].height), S._("已过期\n请重新上架"), CommonText.str16middleStyles[7]);
            }
            // A designated buyer, when set, is shown under the time column.
            if (pair.Value.businessAttr.strBuyer != null && pair.Value.businessAttr.strBuyer.Length > 0)
            {
                GUI.Label(new Rect(guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SHENGYUSHIJIAN3].x + posx,
                                   guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SHENGYUSHIJIAN3].y + posy,
                                   guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SHENGYUSHIJIAN3].width,
                                   guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SHENGYUSHIJIAN3].height), string.Format(S._("指定买家：{0}"), pair.Value.businessAttr.strBuyer), CommonText.str20leftStyles[10]);
            }
            // Own listings always get a remove button. The second action is live only while the
            // listing still has a countdown; otherwise a greyed copy is drawn with no button.
            if (isShowSelf)
            {
                if (MyGUI.Button(new Rect(guiRes.rects[(int)E_Sale.E_AUCTION_LIST_GUANLI].x + posx,
                                      guiRes.rects[(int)E_Sale.E_AUCTION_LIST_GUANLI].y + posy,
                                          guiRes.rects[(int)E_Sale.E_AUCTION_LIST_GUANLI].width,
                                          guiRes.rects[(int)E_Sale.E_AUCTION_LIST_GUANLI].height), S._("下架"), CommonStyle.buttonStyle35, CommonText.outLineColors[2]))
                {
                    wantoSelectProps = pair.Value;
                    GUIEvent((int)EnumGUIEvent.RemoveFromShelf);
                }
                if (pair.Value.businessAttr.auctionLeftTimeEvent != null)
                {
                    if (MyGUI.Button(new Rect(guiRes.rects[(int)E_Sale.E_AUCTION_LIST_YAOHE].x + posx,
                                      guiRes.rects[(int)E_Sale.E_AUCTION_LIST_YAOHE].y + posy,
                                          guiRes.rects[(int)E_Sale.E_AUCTION_LIST_YAOHE].width,
                                          guiRes.rects[(int)E_Sale.E_AUCTION_LIST_YAOHE].height), S._("吆喝"), CommonStyle.buttonStyle35, CommonText.outLineColors[2]))
                    {
                        wantoSelectProps = pair.Value;
                        GUIEvent((int)EnumGUIEvent.YaoHe);
                    }
                }
                else
                {
                    Graphics.DrawGrayTexture(new Rect(guiRes.rects[(int)E_Sale.E_AUCTION_LIST_YAOHE].x + posx,
                                      guiRes.rects[(int)E_Sale.E_AUCTION_LIST_YAOHE].y + posy,
                                          guiRes.rects[(int)E_Sale.E_AUCTION_LIST_YAOHE].width,
                                          guiRes.rects[(int)E_Sale.E_AUCTION_LIST_YAOHE].height), CommonStyle.buttonStyle35.normal.background);
                    MyGUI.Label(new Rect(guiRes.rects[(int)E_Sale.E_AUCTION_LIST_YAOHE].x + posx,
                                      guiRes.rects[(int)E_Sale.E_AUCTION_LIST_YAOHE].y + posy,
                                          guiRes.rects[(int)E_Sale.E_AUCTION_LIST_YAOHE].width,
                                          guiRes.rects[(int)E_Sale.E_AUCTION_LIST_YAOHE].height),S._("吆喝"),CommonText.str24middleStyles[10]);
                }
            }
            else
            {
                // In the browse list, a listing whose seller name equals the player's name gets a
                // remove button instead of a buy button. The check compares names only.
                if (pair.Value.businessAttr.strSeller != PlayerManager.player.strName)
                {
                    if (MyGUI.Button(new Rect(guiRes.rects[(int)E_Sale.E_AUCTION_LIST_BUY].x + posx,
                                              guiRes.rects[(int)E_Sale.E_AUCTION_LIST_BUY].y + posy,
                                              guiRes.rects[(int)E_Sale.E_AUCTION_LIST_BUY].width,
                                              guiRes.rects[(int)E_Sale.E_AUCTION_LIST_BUY].height), S._("购买"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                    {
                        wantoSelectProps = pair.Value;
                        GUIEvent((int)EnumGUIEvent.BuyProps);
                    }
                }
                else
                {
                    if (MyGUI.Button(new Rect(guiRes.rects[(int)E_Sale.E_AUCTION_LIST_BUY].x + posx,
                                              guiRes.rects[(int)E_Sale.E_AUCTION_LIST_BUY].y + posy,
                                              guiRes.rects[(int)E_Sale.E_AUCTION_LIST_BUY].width,
                                              guiRes.rects[(int)E_Sale.E_AUCTION_LIST_BUY].height), S._("下架"), CommonStyle.buttonStyle35, CommonText.outLineColors[2]))
                    {
                        wantoSelectProps = pair.Value;
                        GUIEvent((int)EnumGUIEvent.RemoveFromShelf);
                    }
                }
            }
        }
        GUI.EndGroup();
        GUI.EndGroup();
        //拉动条
        if (sliderControl.IsNeedDrawBar)
        {
            GUI.Label(sliderControl.SliderBarRect(), "", CommonStyle.sliderBarStyle);
        }
        if (sliderControl.isNeedDrawTopShade)
        {
            GUI.DrawTexture(guiRes.rects[(int)E_Sale.E_BAR1], guiRes.images[(int)E_Sale.E_BAR1]);
        }
        if (sliderControl.isNeedDrawEndShade)
        {
            GUI.DrawTexture(guiRes.rects[(int)E_Sale.E_BAR2], guiRes.images[(int)E_Sale.E_BAR2]);
        }
        //个数
        GUI.DrawTexture(guiRes.rects[(int)E_Sale.E_NUMBER_BG], guiRes.images[(int)E_Sale.E_NUMBER_BG]);
        // On the player's own list, reaching the bottom is consumed and the fetch latch cleared
        // without loading anything. The counter shows used slots against iMaxPutOnCount.
        if (isShowSelf)
        {
            GUI.Label(guiRes.rects[(int)E_Sale.E_NUMBER], curShowList.Count + "/" + BusinessManager.auctionParm.iMaxPutOnCount, CommonText.str22middleStyles[10]);
            if (sliderControl.IsActiveSliderBottomEvent)
            {
                sliderControl.IsActiveSliderBottomEvent = false;
                this.isEnableGetMore = false;
            }
        }
        else
        {
            // Once every matching listing is loaded, the counter shows the no-more text. Otherwise
            // reaching the bottom raises GetMore once, and the latch blocks further requests until
            // CalculateTotalHeight runs again.
            if (curShowList.Count >= BusinessManager.AuctionSerchInfo.iTotalCount)
            {
                GUI.Label(guiRes.rects[(int)E_Sale.E_NUMBER], S._("没有更多了"), CommonText.str22middleStyles[4]);
            }
            else
            {
                if (sliderControl.IsActiveSliderBottomEvent && this.isEnableGetMore)
                {
                    sliderControl.IsActiveSliderBottomEvent = false;
                    this.isEnableGetMore = false;
                    GUIEvent((int)EnumGUIEvent.GetMore);
                }
                GUI.Label(guiRes.rects[(int)E_Sale.E_NUMBER], curShowList.Count + "/" + BusinessManager.AuctionSerchInfo.iTotalCount, CommonText.str22middleStyles[10]);
            }
        }
    }

    /// <summary>
    /// Draws the consignment form: designated buyer, chosen item, price, expected proceeds and,
    /// with the exchange system on, the settlement choice. Below it is the scrollable list of
    /// sellable package items that feeds the form.
    /// </summary>
    private void ShowWanToAuction()
    {
        Graphics.DrawTextureWithPixBorder(guiRes_PutOn.rects[(int)E_PutOnShelf.E_PACKAGE_BG],
                                 guiRes_PutOn.images[(int)E_PutOnShelf.E_PACKAGE_BG], 20);
        Graphics.DrawTextureWithPixBorder(guiRes_PutOn.rects[(int)E_PutOnShelf.E_LIST_BG],
                                 guiRes_PutOn.images[(int)E_PutOnShelf.E_PACKAGE_BG], 20);

        //填写 买家
        int bakeFont = CommonStyle.buttonStyle35.fontSize;
        CommonStyle.buttonStyle35.fontSize = CommonFont.Size20;
        if (MyGUI.Button(guiRes_PutOn.rects[(int)E_PutOnShelf.E_ADD_BUYER],
                         S._("指定买家"), CommonStyle.buttonStyle35, CommonText.outLineColors[2]))
        {
            GUIEvent((int)EnumGUIEvent.SelectBuyer);
        }
        CommonStyle.buttonStyle35.fontSize = bakeFont;
        Graphics.DrawTextureWithPixBorder(guiRes_PutOn.rects[(int)E_PutOnShelf.E_BUYER_BG],
                                 guiRes_PutOn.images[(int)E_PutOnShelf.E_PACKAGE_BG], 10);
        GUI.Label(guiRes_PutOn.rects[(int)E_PutOnShelf.E_BUYER_BG], strTargetBuyer, CommonText.str24middleStyles[4]);
        //物品背景
        Graphics.DrawTextureWithPixBorder(guiRes_PutOn.rects[(int)E_PutOnShelf.E_PROPS_BG],
                                 guiRes_PutOn.images[(int)E_PutOnShelf.E_PACKAGE_BG], 20);
        //物品
        GUI.DrawTexture(guiRes_PutOn.rects[(int)E_PutOnShelf.E_PROPS_ICON],
                        guiRes_PutOn.images[(int)E_PutOnShelf.E_PROPS_ICON]);
        // Clicking the chosen item takes it back out of the form. Drawing stops for this frame
        // because the form state has just been cleared.
        if (mainProps != null)
        {
            Graphics.DrawPropsInfo(guiRes_PutOn.rects[(int)E_PutOnShelf.E_PROPS_ICON], mainProps, true);
            GUI.Label(guiRes_PutOn.rects[(int)E_PutOnShelf.E_PROPS_NAME], mainProps.strName, CommonText.str26leftStyles[mainProps.iQuality]);
            if (GUI.Button(guiRes_PutOn.rects[(int)E_PutOnShelf.E_PROPS_ICON],
                           "", CommonStyle.rectEmptyButtonStyle))
            {
                GUIEvent((int)EnumGUIEvent.GetBackPorps);
                return;
            }
        }
        else
        {
            MyGUI.Label(guiRes_PutOn.rects[(int)E_PutOnShelf.E_PROPS_NAME],
                       S._("点击右侧想要出售的物品"), CommonText.str16leftStyles[10]);
        }

        //钻石图标
        GUI.DrawTexture(guiRes_PutOn.rects[(int)E_PutOnShelf.E_SHUION_ICON],
                        guiRes_PutOn.images[(int)E_PutOnShelf.E_SHUION_ICON]);
        //设置叫价
        Graphics.DrawTextureWithPixBorder(guiRes_PutOn.rects[(int)E_PutOnShelf.E_SHURU_BG],
                                 guiRes_PutOn.images[(int)E_PutOnShelf.E_PACKAGE_BG], 20);
        // With no item or no price, a flashing prompt replaces the price. The price button below
        // still opens the number pad even when no item is chosen.
        if (mainProps == null || iPrice == 0)
        {
            Graphics.DrawFlashLable(guiRes_PutOn.rects[(int)E_PutOnShelf.E_SHURU_BG],
                                    S._("点击可修改价格"), CommonText.str20middleStyles[10]);
        }
        else
        {
            GUI.Label(guiRes_PutOn.rects[(int)E_PutOnShelf.E_SHURU_BG],
                      iPrice.ToString(), CommonText.str24middleStyles[4]);
        }
        if (GUI.Button(guiRes_PutOn.rects[(int)E_PutOnShelf.E_SHURU_BG],
                       "", CommonStyle.rectEmptyButtonStyle))
        {
            GUIEvent((int)EnumGUIEvent.SetPrice);
        }

        // Expected proceeds are the price after tax, rounded up. For iPrice 101 and fShuiLv 0.05,
        // the value is ceil(101 * 0.95) = ceil(95.95) = 96.
        if (!BusinessManager.auctionParm.isOpenExchangeSystem)
        {
            //提示
            GUI.DrawTexture(guiRes_PutOn.rects[(int)E_PutOnShelf.E_CHENGGONG_BG],
                            guiRes_PutOn.images[(int)E_PutOnShelf.E_CHENGGONG_BG]);
            MyGUI.Label(guiRes_PutOn.rects[(int)E_PutOnShelf.E_CHENGGONG],
                      S._("出售成功您将得到"), CommonText.str20middleStyles[10]);
            GUI.DrawTexture(guiRes_PutOn.rects[(int)E_PutOnShelf.E_CHENGGONG_DIAMOND_BG],
                            guiRes_PutOn.images[16]);
            GUI.DrawTexture(guiRes_PutOn.rects[(int)E_PutOnShelf.E_CHENGGONG_DIAMOND_ICON],
                            guiRes_PutOn.images[(int)E_PutOnShelf.E_SHUION_ICON]);
            if (mainProps != null)
            {
                int shoujia = (int)Mathf.Ceil(iPrice * (1.0f - BusinessManager.auctionParm.fShuiLv));
                MyGUI.Label(guiRes_PutOn.rects[(int)E_PutOnShelf.E_CHENGGONG_DIAMOND_BG],
                      shoujia.ToString(), CommonText.str20middleStyles[10]);
            }
        }
        else
        {
            //提示
            GUI.DrawTexture(guiRes_PutOn.rects[(int)E_PutOnShelf.E_CHENGGONG_BG],
                            guiRes_PutOn.images[(int)E_PutOnShelf.E_CHENGGONG_BG]);
            MyGUI.Label(guiRes_PutOn.rects[(int)E_PutOnShelf.E_CHENGGONG],
                      S._("请选择结算方式"), CommonText.str20middleStyles[10]);
            // With the exchange system on, two settlement rows are drawn using raw layout indexes
            // 16, 13 and 17. Each row shows the same after-tax amount.
            GUI.DrawTexture(guiRes_PutOn.rects[16],
                            guiRes_PutOn.images[16]);
            GUI.DrawTexture(guiRes_PutOn.rects[13],
                            guiRes_PutOn.images[(int)E_PutOnShelf.E_SHUION_ICON]);
            if (mainProps != null)
            {
                int shoujia = (int)Mathf.Ceil(iPrice * (1.0f - BusinessManager.auctionParm.fShuiLv));
                MyGUI.Label(guiRes_PutOn.rects[16],
                      shoujia.ToString(), CommonText.str20middleStyles[10]);
            }
            GUI.DrawTexture(guiRes_PutOn.rects[17],
                            guiRes_PutOn.images[17]);
            // Radio behaviour: the selected marker is drawn for the current type, and each row's
            // transparent button sets iCurSelectSellType to 0 or 1.
            if (iCurSelectSellType == 0)
            {
                GUI.DrawTexture(guiRes_PutOn.rects[(int)E_PutOnShelf.E_CHENGGONG_YUAN],
                                guiRes_PutOn.images[(int)E_PutOnShelf.E_CHENGGONG_YUAN]);
            }
            if (GUI.Button(guiRes_PutOn.rects[(int)E_PutOnShelf.E_CHENGGONG_YUAN],
                        "", CommonStyle.rectEmptyButtonStyle))
            {
                iCurSelectSellType = 0;
            }

            //星币选择
            GUI.DrawTexture(guiRes_PutOn.rects[(int)E_PutOnShelf.E_CHENGGONG_DIAMOND_BG1],
                            guiRes_PutOn.images[16]);
            GUI.DrawTexture(guiRes_PutOn.rects[(int)E_PutOnShelf.E_CHENGGONG_XINGBI_ICON1],
                            guiRes_PutOn.images[(int)E_PutOnShelf.E_CHENGGONG_XINGBI_ICON1]);
            if (mainProps != null)
            {
                int shoujia = (int)Mathf.Ceil(iPrice * (1.0f - BusinessManager.auctionParm.fShuiLv));
                MyGUI.Label(guiRes_PutOn.rects[(int)E_PutOnShelf.E_CHENGGONG_DIAMOND_BG1],
                      shoujia.ToString(), CommonText.str20middleStyles[10]);
            }
            GUI.DrawTexture(guiRes_PutOn.rects[(int)E_PutOnShelf.E_CHENGGONG_YUAN1],
                            guiRes_PutOn.images[17]);
            if (iCurSelectSellType == 1)
            {
                GUI.DrawTexture(guiRes_PutOn.rects[(int)E_PutOnShelf.E_CHENGGONG_YUAN2],
                                guiRes_PutOn.images[(int)E_PutOnShelf.E_CHENGGONG_YUAN]);
            }
            if (GUI.Button(guiRes_PutOn.rects[(int)E_PutOnShelf.E_CHENGGONG_YUAN2],
                        "", CommonStyle.rectEmptyButtonStyle))
            {
                iCurSelectSellType = 1;
            }
        }

        //上架
        if (mainProps == null)
        {
            Graphics.DrawGrayTexture(guiRes_PutOn.rects[(int)E_PutOnShelf.E_SHANGJIA_BG], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(guiRes_PutOn.rects[(int)E_PutOnShelf.E_SHANGJIA_BG],
                     S._("上架"), CommonText.str24middleStyles[10]);
            if (MyGUI.Button(guiRes_PutOn.rects[(int)E_PutOnShelf.E_SHANGJIA_BG],
                          "", GUIStyle.none))
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("请在右侧选择您要寄售的物品！"), CommonText.textColors[7], false));
            }
        }
        else if (MyGUI.Button(guiRes_PutOn.rects[(int)E_PutOnShelf.E_SHANGJIA_BG],
                         S._("上架"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
        {
            GUIEvent((int)EnumGUIEvent.PutOnShelf);
        }
        //提示文字二
        if (BusinessManager.AuctionSerchInfo != null)
        {
            string tips = string.Format(S._("寄售最低价格为{0},最高价格为{1}\n物品成功售出时，将收取{2}%的交易税。"), BusinessManager.auctionParm.iMinPrice, BusinessManager.auctionParm.iMaxPrice, (BusinessManager.auctionParm.fShuiLv * 100).ToString("F0"));
            MyGUI.Label(guiRes_PutOn.rects[(int)E_PutOnShelf.E_MIDLLE_TIPS],
                    tips, CommonText.str18upperleftStyles[10]);
        }

        //物品列表
        if (playerSellList == null || playerSellList.Count <= 0)
        {
            if (Control.inputManager.GetState())
            {
                GUI.Label(guiRes_PutOn.rects[(int)E_PutOnShelf.E_LIST], string.Format(S._("您没有什么可寄售的物品...(ㄒoㄒ)"), selStrings[storeGridInt]), CommonText.str28middleStyles[9]);
            }
            return;
        }
        GUI.BeginGroup(guiRes_PutOn.rects[(int)E_PutOnShelf.E_LIST]);
        GUI.BeginGroup(new Rect(0, fSliderY_Pag, guiRes_PutOn.rects[(int)E_PutOnShelf.E_LIST].width, fTotalHeight_Pag));
        // Starts at the negative viewport origin like the listing table. Each row after the first
        // moves down one E_LIST_ONE height, so row 2 sits at -viewport.y plus 2 heights.
        float posx = -guiRes_PutOn.rects[(int)E_PutOnShelf.E_LIST].x;
        float posy = -guiRes_PutOn.rects[(int)E_PutOnShelf.E_LIST].y;
        for (int i = 0; i < playerSellList.Count; i++)
        {
            if (i != 0)
            {
                posy += guiRes_PutOn.rects[(int)E_PutOnShelf.E_LIST_ONE].height;
            }
            //物品背景pic_bg_donghua2
            GUI.DrawTexture(new Rect(guiRes_PutOn.rects[(int)E_PutOnShelf.E_LIST_FRAME].x + posx,
                                        guiRes_PutOn.rects[(int)E_PutOnShelf.E_LIST_FRAME].y + posy,
                                        guiRes_PutOn.rects[(int)E_PutOnShelf.E_LIST_FRAME].width,
                                        guiRes_PutOn.rects[(int)E_PutOnShelf.E_LIST_FRAME].height), guiRes_PutOn.images[(int)E_PutOnShelf.E_LIST_FRAME]);
            //物品
            Graphics.DrawPropsInfo(new Rect(guiRes_PutOn.rects[(int)E_PutOnShelf.E_LIST_ICON].x + posx,
                                        guiRes_PutOn.rects[(int)E_PutOnShelf.E_LIST_ICON].y + posy,
                                        guiRes_PutOn.rects[(int)E_PutOnShelf.E_LIST_ICON].width,
                                        guiRes_PutOn.rects[(int)E_PutOnShelf.E_LIST_ICON].height), playerSellList[i], true);
            // Clicks count only when the slider reports a click rather than a drag, so scrolling
            // the list does not open item details.
            if (GUI.Button(new Rect(guiRes_PutOn.rects[(int)E_PutOnShelf.E_LIST_ICON].x + posx,
                                        guiRes_PutOn.rects[(int)E_PutOnShelf.E_LIST_ICON].y + posy,
                                        guiRes_PutOn.rects[(int)E_PutOnShelf.E_LIST_ICON].width,
                                        guiRes_PutOn.rects[(int)E_PutOnShelf.E_LIST_ICON].height), "", CommonStyle.rectEmptyButtonStyle)
                                        && sliderControl_Pag.IsClick)
            {
                wantoSelectProps = playerSellList[i];
                GUIEvent((int)EnumGUIEvent.ViewPackageProps);
            }
            //名称
            GUI.Label(new Rect(guiRes_PutOn.rects[(int)E_PutOnShelf.E_LIST_NAME].x + posx,
                                        guiRes_PutOn.rects[(int)E_PutOnShelf.E_LIST_NAME].y + posy,
                                        guiRes_PutOn.rects[(int)E_PutOnShelf.E_LIST_NAME].width,
                                        guiRes_PutOn.rects[(int)E_PutOnShelf.E_LIST_NAME].height), playerSellList[i].strName, CommonText.str26leftStyles[playerSellList[i].iQuality]);
            //等级
            GUI.Label(new Rect(guiRes_PutOn.rects[(int)E_PutOnShelf.E_LIST_LEVEL].x + posx,
                                        guiRes_PutOn.rects[(int)E_PutOnShelf.E_LIST_LEVEL].y + posy,
                                        guiRes_PutOn.rects[(int)E_PutOnShelf.E_LIST_LEVEL].width,
                                        guiRes_PutOn.rects[(int)E_PutOnShelf.E_LIST_LEVEL].height), "Lv" + playerSellList[i].iPropsLevel, CommonText.str26leftStyles[0]);
            //选择
            if (GUI.Button(new Rect(guiRes_PutOn.rects[(int)E_PutOnShelf.E_MASK].x + posx,
                                        guiRes_PutOn.rects[(int)E_PutOnShelf.E_MASK].y + posy,
                                        guiRes_PutOn.rects[(int)E_PutOnShelf.E_MASK].width,
                                        guiRes_PutOn.rects[(int)E_PutOnShelf.E_MASK].height), "", GUIStyle.none)
                                         && sliderControl_Pag.IsClick)
            {
                wantoSelectProps = playerSellList[i];
                GUIEvent((int)EnumGUIEvent.SelectPackageProps);
            }
            // The chosen item is highlighted by matching ids, so the highlight survives a rebuilt
            // list that holds new objects with the same id.
            if (mainProps != null && mainProps.id == playerSellList[i].id)
            {
                Graphics.DrawTextureWithPixBorder(new Rect(guiRes_PutOn.rects[(int)E_PutOnShelf.E_LIST_ONE].x + posx,
                                        guiRes_PutOn.rects[(int)E_PutOnShelf.E_LIST_ONE].y + posy,
                                        guiRes_PutOn.rects[(int)E_PutOnShelf.E_LIST_ONE].width,
                                        guiRes_PutOn.rects[(int)E_PutOnShelf.E_LIST_ONE].height),
                                        CommonTexture2.SelectFrameWidth, 10);
            }
        }
        GUI.EndGroup();
        GUI.EndGroup();
        if (sliderControl_Pag.IsNeedDrawBar)
        {
            GUI.Label(sliderControl_Pag.SliderBarRect(), "", CommonStyle.sliderBarStyle);
        }
        if (sliderControl_Pag.isNeedDrawTopShade)
        {
            GUI.DrawTexture(guiRes_PutOn.rects[(int)E_PutOnShelf.E_TOPSHADE], guiRes_PutOn.images[(int)E_PutOnShelf.E_TOPSHADE]);
        }
        if (sliderControl_Pag.isNeedDrawEndShade)
        {
            GUI.DrawTexture(guiRes_PutOn.rects[(int)E_PutOnShelf.E_BLAKWSHADE], guiRes_PutOn.images[(int)E_PutOnShelf.E_BLAKWSHADE]);
        }
    }

    /// <summary>
    /// Draws the exchange tab: a scrollable grid of redeemable items priced in the player's
    /// currency, the recent orders with cancel buttons, and a form whose fields depend on the
    /// selected item's type. The submit button is live only after an item is chosen.
    /// </summary>
    private void ShowExchange()
    {
        //pic_bg_donghua1
        Graphics.DrawTextureWithPixBorder(guiRes_Exchange.rects[(int)E_Exchange.E_EXCHANGE_LIST_FRAME], guiRes_Exchange.images[(int)E_Exchange.E_EXCHANGE_LIST_FRAME], 10);
        //pic_bg_donghua2
        Graphics.DrawTextureWithPixBorder(guiRes_Exchange.rects[(int)E_Exchange.E_ORDER_FRAME], guiRes_Exchange.images[(int)E_Exchange.E_EXCHANGE_LIST_FRAME], 10);

        //兑换物品
        if (BusinessManager.auctionParm != null && BusinessManager.auctionParm.listExchangeProps != null)
        {
            // The content height is recomputed every draw, so Action's next SliderUpDown call uses
            // the current item count.
            fTotalHeight_Exchange = BusinessManager.auctionParm.listExchangeProps.Count * guiRes_Exchange.rects[(int)E_Exchange.E_EXCHANGE_LIST_ONE].height;
            GUI.BeginGroup(guiRes_Exchange.rects[(int)E_Exchange.E_EXCHANGE_LIST]);
            GUI.BeginGroup(new Rect(0, fSliderY_Exchange, guiRes_Exchange.rects[(int)E_Exchange.E_EXCHANGE_LIST].width, fTotalHeight_Exchange));
            for (int i = 0; i < BusinessManager.auctionParm.listExchangeProps.Count; i++)
            {
                float posx = -guiRes_Exchange.rects[(int)E_Exchange.E_EXCHANGE_LIST].x;
                float posy = -guiRes_Exchange.rects[(int)E_Exchange.E_EXCHANGE_LIST].y + i * guiRes_Exchange.rects[(int)E_Exchange.E_EXCHANGE_LIST_ONE].height;
                // A null entry is skipped but still uses its slot, because positions come from i,
                // not from a drawn-row count.
                if (BusinessManager.auctionParm.listExchangeProps[i] == null)
                {
                    continue;
                }
                //图标
                Rect iconRect = new Rect(guiRes_Exchange.rects[(int)E_Exchange.E_EXCHANGE_PICTURE].x + posx,
                                        guiRes_Exchange.rects[(int)E_Exchange.E_EXCHANGE_PICTURE].y + posy,
                                        guiRes_Exchange.rects[(int)E_Exchange.E_EXCHANGE_PICTURE].width,
                                        guiRes_Exchange.rects[(int)E_Exchange.E_EXCHANGE_PICTURE].height);
                GUI.DrawTexture(iconRect, guiRes_Exchange.images[(int)E_Exchange.E_EXCHANGE_PICTURE]);
                // The item's own icon, when loaded, is drawn over the frame texture in the same
                // rect.
                if (BusinessManager.auctionParm.listExchangeProps[i].texIcon != null)
                {
                    GUI.DrawTexture(iconRect, BusinessManager.auctionParm.listExchangeProps[i].texIcon);
                }
                //星币
                GUI.DrawTexture(new Rect(guiRes_Exchange.rects[(int)E_Exchange.E_ICON_BG].x + posx,
                                        guiRes_Exchange.rects[(int)E_Exchange.E_ICON_BG].y + posy,
                                        guiRes_Exchange.rects[(int)E_Exchange.E_ICON_BG].width,
                                        guiRes_Exchange.rects[(int)E_Exchange.E_ICON_BG].height), guiRes_Exchange.images[(int)E_Exchange.E_ICON_BG]);
                GUI.DrawTexture(new Rect(guiRes_Exchange.rects[(int)E_Exchange.E_ICON].x + posx,
                                        guiRes_Exchange.rects[(int)E_Exchange.E_ICON].y + posy,
                                        guiRes_Exchange.rects[(int)E_Exchange.E_ICON].width,
                                        guiRes_Exchange.rects[(int)E_Exchange.E_ICON].height), guiRes_Exchange.images[(int)E_Exchange.E_ICON]);
                //价格
                MyGUI.Label(new Rect(guiRes_Exchange.rects[1].x + posx,
                                    guiRes_Exchange.rects[1].y + posy,
                                    guiRes_Exchange.rects[1].width,
                                    guiRes_Exchange.rects[1].height), S._("兑换价:"), CommonText.str20rightStyles[0]);
                // Prices the player can afford use style 0 and the rest use style 7. The item
                // stays selectable either way.
                if (PlayerManager.player.iXingBi >= BusinessManager.auctionParm.listExchangeProps[i].iPrice)
                {
                    GUI.Label(new Rect(guiRes_Exchange.rects[(int)E_Exchange.E_EXCHANGE_LIST_TWO].x + posx,
                                    guiRes_Exchange.rects[(int)E_Exchange.E_EXCHANGE_LIST_TWO].y + posy,
                                    guiRes_Exchange.rects[(int)E_Exchange.E_EXCHANGE_LIST_TWO].width,
                                    guiRes_Exchange.rects[(int)E_Exchange.E_EXCHANGE_LIST_TWO].height), BusinessManager.auctionParm.listExchangeProps[i].iPrice.ToString(), CommonText.str20leftStyles[0]);
                }
                else
                {
                    GUI.Label(new Rect(guiRes_Exchange.rects[(int)E_Exchange.E_EXCHANGE_LIST_TWO].x + posx,
                                    guiRes_Exchange.rects[(int)E_Exchange.E_EXCHANGE_LIST_TWO].y + posy,
                                    guiRes_Exchange.rects[(int)E_Exchange.E_EXCHANGE_LIST_TWO].width,
                                    guiRes_Exchange.rects[(int)E_Exchange.E_EXCHANGE_LIST_TWO].height), BusinessManager.auctionParm.listExchangeProps[i].iPrice.ToString(), CommonText.str20leftStyles[7]);
                }
                //选择
                if (GUI.Button(iconRect, "", CommonStyle.rectEmptyButtonStyle) && sliderControl_Exchange.IsClick)
                {
                    iWantSelectExchangeID = BusinessManager.auctionParm.listExchangeProps[i].id;
                    wantSelectExchange = BusinessManager.auctionParm.listExchangeProps[i];
                    GUIEvent((int)EnumGUIEvent.SelectExchangeProps);
                }
                if (iCurSelectExchangeID == BusinessManager.auctionParm.listExchangeProps[i].id)
                {
                    Graphics.DrawTextureWithPixBorder(iconRect, CommonTexture2.SelectFrameWidth, 15);
                }
            }
            GUI.EndGroup();
            GUI.EndGroup();
            if (sliderControl_Exchange != null && sliderControl_Exchange.isNeedDrawTopShade)
            {
                GUI.DrawTexture(guiRes_Exchange.rects[(int)E_Exchange.E_TOPSHADE], guiRes_Exchange.images[(int)E_Exchange.E_TOPSHADE]);
            }
            if (sliderControl_Exchange != null && sliderControl_Exchange.isNeedDrawEndShade)
            {
                GUI.DrawTexture(guiRes_Exchange.rects[(int)E_Exchange.E_BLAKWSHADE], guiRes_Exchange.images[(int)E_Exchange.E_BLAKWSHADE]);
            }
        }
        //订单列表
        GUI.DrawTexture(guiRes_Exchange.rects[(int)E_Exchange.E_ORDER_TIPS], guiRes_Exchange.images[(int)E_Exchange.E_ORDER_TIPS]);
        GUI.Label(guiRes_Exchange.rects[(int)E_Exchange.E_ORDER_TIPS_HINT], S._("最近订单"), CommonText.str24middleStyles[4]);
        if (BusinessManager.auctionParm != null && BusinessManager.auctionParm.listExchangeOrder != null)
        {
            fTotalHeight_Order = BusinessManager.auctionParm.listExchangeOrder.Count * guiRes_Exchange.rects[(int)E_Exchange.E_ORDER_LIST_ONE].height;
            GUI.BeginGroup(guiRes_Exchange.rects[(int)E_Exchange.E_EXCHANGE_ORDER_LIST]);
            GUI.BeginGroup(new Rect(0, fSliderY_Order, guiRes_Exchange.rects[(int)E_Exchange.E_EXCHANGE_ORDER_LIST].width, fTotalHeight_Order));
            // Orders are drawn in reverse, so the last entry in the list appears at the top. With
            // 3 orders, i = 2 gets rowIndex 0 and the label 1, and i = 0 gets rowIndex 2 and the
            // label 3.
            for (int i = BusinessManager.auctionParm.listExchangeOrder.Count - 1; i >= 0; i--)
            {
                if (BusinessManager.auctionParm.listExchangeOrder[i] == null)
                {
                    continue;
                }
                int rowIndex = BusinessManager.auctionParm.listExchangeOrder.Count - 1 - i;
                float posx = -guiRes_Exchange.rects[(int)E_Exchange.E_EXCHANGE_ORDER_LIST].x;
                float posy = -guiRes_Exchange.rects[(int)E_Exchange.E_EXCHANGE_ORDER_LIST].y + rowIndex * guiRes_Exchange.rects[(int)E_Exchange.E_ORDER_LIST_ONE].height;
                // The order text shows the phone number when one is present, otherwise the
                // ZhiFuBao account, otherwise a bare tilde.
                string strInfo = "~";
                if (BusinessManager.auctionParm.listExchangeOrder[i].strPhone != null && BusinessManager.auctionParm.listExchangeOrder[i].strPhone.Length > 0)
                {
                    strInfo = string.Format("{0}）{1}    {2}", rowIndex + 1, BusinessManager.auctionParm.listExchangeOrder[i].strPropsName, BusinessManager.auctionParm.listExchangeOrder[i].strPhone );
                }
                else if (BusinessManager.auctionParm.listExchangeOrder[i].strZhiFuBao != null)
                {
                    strInfo = string.Format("{0}）{1}    {2}", rowIndex + 1, BusinessManager.auctionParm.listExchangeOrder[i].strPropsName,BusinessManager.auctionParm.listExchangeOrder[i].strZhiFuBao);
                }
                GUI.Label(new Rect(guiRes_Exchange.rects[(int)E_Exchange.E_ORDER_LIST_INFO].x + posx,
                                    guiRes_Exchange.rects[(int)E_Exchange.E_ORDER_LIST_INFO].y + posy,
                                    guiRes_Exchange.rects[(int)E_Exchange.E_ORDER_LIST_INFO].width,
                                    guiRes_Exchange.rects[(int)E_Exchange.E_ORDER_LIST_INFO].height), strInfo, CommonText.str18leftStyles[10]);
                Rect tempRect = new Rect(guiRes_Exchange.rects[(int)E_Exchange.E_CANCLE_BUTTON].x + posx,
                                          guiRes_Exchange.rects[(int)E_Exchange.E_CANCLE_BUTTON].y + posy,
                                          guiRes_Exchange.rects[(int)E_Exchange.E_CANCLE_BUTTON].width,
                                          guiRes_Exchange.rects[(int)E_Exchange.E_CANCLE_BUTTON].height);
                // Only flag 0 offers the cancel button. Flags 1 and 2 show status text, and any
                // other flag leaves the cell empty.
                if (BusinessManager.auctionParm.listExchangeOrder[i].flag == 0)
                {
                    if (MyGUI.Button(tempRect, S._("撤销"), CommonStyle.buttonStyle36) && sliderControl_Order.IsClick)
                    {
                        lSelectOrderID = BusinessManager.auctionParm.listExchangeOrder[i].lOrderID;
                        GUIEvent((int)EnumGUIEvent.CancleOrder);
                    }
                }
                else if (BusinessManager.auctionParm.listExchangeOrder[i].flag == 1)
                {
                    GUI.Label(tempRect, S._("正在处理"), CommonText.str18middleStyles[11]);
                }
                else if (BusinessManager.auctionParm.listExchangeOrder[i].flag == 2)
                {
                    GUI.Label(tempRect, S._("已完成"), CommonText.str18middleStyles[11]);
                }
            }
            GUI.EndGroup();
            GUI.EndGroup();
        }

        //兑换信息
        GUI.DrawTexture(guiRes_Exchange.rects[(int)E_Exchange.E_EXCHANGE_INFO], 
                            guiRes_Exchange.images[(int)E_Exchange.E_EXCHANGE_INFO]);
        GUI.DrawTexture(guiRes_Exchange.rects[(int)E_Exchange.E_EXCHANGE_ICON_BG], guiRes_Exchange.images[(int)E_Exchange.E_EXCHANGE_PICTURE]);
        if (BusinessManager.auctionParm != null && BusinessManager.auctionParm.strExchangeTips != null)
        {
            GUI.Label(guiRes_Exchange.rects[(int)E_Exchange.TIPS], BusinessManager.auctionParm.strExchangeTips, CommonText.str18leftStyles[10]);
        }

        // The form appears only after an item is committed through SelectExchangeProps. needShow
        // records whether the entered contact passes validation and decides whether submitting
        // goes ahead.
        if (curSelectExchange != null)
        {
            if (curSelectExchange.texIcon != null)
            {
                GUI.DrawTexture(guiRes_Exchange.rects[(int)E_Exchange.E_EXCHANGE_ICON_BG], curSelectExchange.texIcon);
            }
            bool needShow = false;
            // Type 1 items take a phone number of at most 11 characters, and the check mark
            // appears only when CheckPhonenum accepts it.
            if (curSelectExchange.iType == 1)
            {
                GUI.Label(guiRes_Exchange.rects[(int)E_Exchange.E_PHONE_LABEL], S._("充值手机号："), CommonText.str22rightStyles[4]);
                GUI.DrawTexture(guiRes_Exchange.rects[(int)E_Exchange.E_PHONE_BG], guiRes_Exchange.images[(int)E_Exchange.E_ICON_BG]);
                if (strPhoneNumber == string.Empty)
                {
                    GUI.Label(guiRes_Exchange.rects[(int)E_Exchange.E_PHONE_BG], S._("点击输入"), CommonText.str18middleStyles[9]);
                }
                bool show = GUI.enabled;
                if (this.gdata != null)
                {
                    GUI.enabled = show && this.gdata.isFocus;
                }
                strPhoneNumber = GUI.TextArea(guiRes_Exchange.rects[(int)E_Exchange.E_PHONE_BG], strPhoneNumber, 11, CommonText.str18middleStyles[0]);
                GUI.enabled = show;
                needShow = Utils.CheckPhonenum(strPhoneNumber);
                if (needShow)
                {
                    GUI.DrawTexture(guiRes_Exchange.rects[(int)E_Exchange.E_PHONE_RIGHT], guiRes_Exchange.images[(int)E_Exchange.E_PHONE_RIGHT]);
                }
            }
            else if (curSelectExchange.iType == 2)
            {
                GUI.Label(guiRes_Exchange.rects[(int)E_Exchange.E_ACOUNT_LABLE], S._("支付宝账号："), CommonText.str22rightStyles[4]);
                GUI.DrawTexture(guiRes_Exchange.rects[(int)E_Exchange.E_ACOUNT_BG], guiRes_Exchange.images[(int)E_Exchange.E_ICON_BG]);
                if (strZhiFuBaoAcount == string.Empty)
                {
                    GUI.Label(guiRes_Exchange.rects[(int)E_Exchange.E_ACOUNT_BG], S._("点击输入"), CommonText.str18middleStyles[9]);
                }
                bool show = GUI.enabled;
                if (this.gdata != null)
                {
                    GUI.enabled = show && this.gdata.isFocus;
                }
                strZhiFuBaoAcount = GUI.TextArea(guiRes_Exchange.rects[(int)E_Exchange.E_ACOUNT_BG], strZhiFuBaoAcount, 50, CommonText.str18middleStyles[0]);
                GUI.enabled = show;
                needShow = Utils.CheckPhonenum(strZhiFuBaoAcount) || Utils.CheckEamil(strZhiFuBaoAcount);
                if (needShow)
                {
                    GUI.DrawTexture(guiRes_Exchange.rects[(int)E_Exchange.E_ACOUNT_RIGHT], guiRes_Exchange.images[(int)E_Exchange.E_PHONE_RIGHT]);
                }
                //
                GUI.Label(guiRes_Exchange.rects[(int)E_Exchange.E_NAME_LABLE], S._("支付宝昵称："), CommonText.str22rightStyles[4]);
                GUI.DrawTexture(guiRes_Exchange.rects[(int)E_Exchange.E_NAME_BG], guiRes_Exchange.images[(int)E_Exchange.E_ICON_BG]);
                if (strZhiFuBaoNick == string.Empty)
                {
                    GUI.Label(guiRes_Exchange.rects[(int)E_Exchange.E_NAME_BG], S._("点击输入"), CommonText.str18middleStyles[9]);
                }
                show = GUI.enabled;
                if (this.gdata != null)
                {
                    GUI.enabled = show && this.gdata.isFocus;
                }
                strZhiFuBaoNick = GUI.TextArea(guiRes_Exchange.rects[(int)E_Exchange.E_NAME_BG], strZhiFuBaoNick, 50, CommonText.str18middleStyles[0]);
                GUI.enabled = show;
            }

            // With any type other than 1 or 2, needShow stays false, so the button only shows the
            // format error tip.
            if (MyGUI.Button(guiRes_Exchange.rects[(int)E_Exchange.E_COMMIT_ORDER], S._("提交订单"), CommonStyle.buttonStyle24, CommonText.outLineColors[1]))
            {
                if (needShow)
                {
                    GUIEvent((int)EnumGUIEvent.SubmitOrder);
                }
                else
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("输入格式有误"), CommonText.textColors[7], false));
                }
            }
        }
        else
        {
            Graphics.DrawGrayTexture(guiRes_Exchange.rects[(int)E_Exchange.E_COMMIT_ORDER], CommonStyle.buttonStyle24.normal.background);
            MyGUI.Label(guiRes_Exchange.rects[(int)E_Exchange.E_COMMIT_ORDER], S._("提交订单"), CommonText.str24middleStyles[10]);
        }
    }

    /// <summary>
    /// IGUI members that do nothing in this window: no current button is reported and no hint box
    /// is drawn.
    /// </summary>
    public int CurrentClickButton()
    {
        return 0;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
        return;
    }

    public GuiData GetGUIData()
    {
        return gdata;
    }

    /// <summary>
    /// Central handler for every click. The event id is recorded in the GUI manager before the
    /// checks, so even a rejected event is stored there. Each case reads the fields staged just
    /// before the call.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;
        // Rejected when the window lacks focus or the input manager blocks input. The staged
        // selection then stays unused.
        if (!this.gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }
        //检测释放触发检测
        if (!Control.myGuideManager.CanTriggerUiEvent())
        {
            return;
        }
        EnumGUIEvent id = (EnumGUIEvent)eventType;

        switch (id)
        {
            case EnumGUIEvent.CloseGUI://关闭面板 
                ResetPutOnInfo();
                Control.guiManager.CloseGUI(this);
                break;
            // Tab switch: both lists scroll to the top, the put-on form is cleared, and the new
            // tab is committed. Browse re-measures the cached listings, put-on builds the sellable
            // list if missing, and manage uses or requests the player's listings. The exchange tab
            // needs no loading here.
            case EnumGUIEvent.XuanXiangKa: //选
                {
                    Control.audioManager.PlaySound("yx_ui_tabqiehuan");
                    if (this.sliderControl != null)
                    {
                        this.sliderControl.SlideToTop();
                    }
                    if (this.sliderControl_Pag != null)
                    {
                        this.sliderControl_Pag.SlideToTop();
                    }
                    ResetPutOnInfo();
                    SHOW_TYPE = (EnumShowType)selectGridInt;
                    storeGridInt = selectGridInt;
                    if (SHOW_TYPE == EnumShowType.AUCTION_VIEW)
                    {
                        this.isEnableGetMore = true;
                        CalculateTotalHeight(BusinessManager.AuctionSellList);
                    }
                    else if (SHOW_TYPE == EnumShowType.PUT_ON_SHELF)
                    {
                        InitPlayerSellList();
                    }
                    else if (SHOW_TYPE == EnumShowType.MY_AUCTION)
                    {
                        RequestMyList();
                    }
                }
                break;
            case EnumGUIEvent.Quality://品级选择
                {
                    Control.audioManager.PlaySound("yx_ui_dianji");
                }
                break;
            // Toggles the popup. The levels come from GetAuctionSerchLevels(1, 1, 1), and an empty
            // result shows a tip instead of opening an empty popup.
            case EnumGUIEvent.OpenLevelWindow://等级按钮 
                {
                    Control.audioManager.PlaySound("yx_ui_chuangkou2");
                    if (isShowLevelWindow)
                    {
                        isShowLevelWindow = false;
                    }
                    else
                    {
                        listSerchLevels = Control.businessManager.GetAuctionSerchLevels(1, 1, 1);
                        if (listSerchLevels.Count <= 0)
                        {
                            Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("该类商品不可以按等级检索！"), false));
                        }
                        else
                        {
                            isShowLevelWindow = true;
                        }
                    }
                }
                break;
            // A new request is sent only when the chosen level differs from the current one. It
            // uses the stored search fields and name, not the text in the box, and starts again at
            // entry 1.
            case EnumGUIEvent.SelectLevel://选择等级
                {
                    Control.audioManager.PlaySound("yx_ui_dianji");
                    if (iCurSelectLevel != BusinessManager.AuctionSerchInfo.iLevel)
                    {
                        Control.businessManager.RequestAuctionList(true, BusinessManager.AuctionSerchInfo.iBigType, BusinessManager.AuctionSerchInfo.iSecondType, BusinessManager.AuctionSerchInfo.iThirdType,
                       BusinessManager.AuctionSerchInfo.iQuality, iCurSelectLevel, BusinessManager.AuctionSerchInfo.strSerchName, 1, BusinessManager.AuctionSerchInfo.iPerGetCount);
                    }
                    isShowLevelWindow = false;
                }
                break;
            // An empty search box shows a tip. Otherwise the first page is requested with the
            // current box text.
            case EnumGUIEvent.Search://搜索
                {
                    Control.audioManager.PlaySound("yx_ui_dianji");
                    if (strCurSerchName == string.Empty)
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("请输入要检索的物品名称！"), false));
                    }
                    else
                    {
                        RequestSellList(1, BusinessManager.AuctionSerchInfo.iPerGetCount);
                    }
                }
                break;
            // Makes the clicked listing the package manager's current item, then asks for its
            // details by its iBianHao number.
            case EnumGUIEvent.ViewProps://查看物品
                {
                    Control.audioManager.PlaySound("yx_ui_dianji");
                    Control.packageManager.CurSelectProps = wantoSelectProps;
                    Control.businessManager.ViewAuctionProps(true, Control.packageManager.CurSelectProps.businessAttr.iBianHao);
                }
                break;
            case EnumGUIEvent.BuyProps://购买物品
                {
                    Control.audioManager.PlaySound("yx_ui_dianji");
                    Control.packageManager.CurSelectProps = wantoSelectProps;
                    Control.businessManager.HandleBuyFromAuction();
                }
                break;
            // Builds a confirmation showing the item name in its quality colour and its stack
            // count. The listing's iBianHao is handed to a RemoveFromShelfQuestion shown through
            // QuestionGUI.
            case EnumGUIEvent.RemoveFromShelf://下架物品
                {
                    Control.audioManager.PlaySound("yx_ui_dianji");
                    Control.packageManager.CurSelectProps = wantoSelectProps;
                    string qualityColor = Utils.ColorToHex(CommonText.textColors[Control.packageManager.CurSelectProps.iQuality]);
                    string propName = Control.packageManager.CurSelectProps.strName;
                    int stackCount = Control.packageManager.CurSelectProps.iCurStack;
                    string hintString = string.Format(S._("确定下架商品？\n\n[<color={0}>{1}</color>]x{2}"), qualityColor, propName, stackCount);
                    RemoveFromShelfQuestion rfsq = new RemoveFromShelfQuestion();
                    rfsq.SetData(Control.packageManager.CurSelectProps.businessAttr.iBianHao);
                    QuestionGUI gui = new QuestionGUI(hintString, rfsq, false);
                    Control.guiManager.OpenGUI(gui);
                }
                break;
            // Builds a message from the listing's registered item info, stack count and price. It
            // is appended to, not replacing, any text already in the chat input, and the chat
            // window is then opened.
            case EnumGUIEvent.YaoHe:
                string tempStr = string.Format(S._("各位老板：{0}x{1}已挂寄售，售价{2}，欲购从速！"), ChatSystemGUI.RegistPropInfo(wantoSelectProps), wantoSelectProps.iCurStack, wantoSelectProps.businessAttr.iBuyPrice);
                ChatMainGUI.Instance.InputContent += tempStr;
                Control.guiManager.OpenGUI(ChatMainGUI.Instance);
                break;
            // Requests the next page as a 1-based range after what is loaded. With 20 loaded and
            // iPerGetCount 20, it asks for 21 to 40, and a loading tip is shown meanwhile.
            case EnumGUIEvent.GetMore://取得其它拍卖物品
                {
                    if (BusinessManager.AuctionSellList.Count >= BusinessManager.AuctionSerchInfo.iTotalCount)
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("没有更多了！"), CommonText.textColors[7], false));
                    }
                    else
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("努力加载中...O(∩_∩)O~"), false));
                        int minCount = BusinessManager.AuctionSellList.Count + 1;
                        int maxCount = BusinessManager.AuctionSellList.Count + BusinessManager.AuctionSerchInfo.iPerGetCount;
                        RequestSellList(minCount, maxCount);
                    }
                }
                break;
            // Opens a number pad driven by an InputOnePrice handler.
            case EnumGUIEvent.SetPrice:
                {
                    Control.audioManager.PlaySound("yx_ui_dianji");
                    InputOnePrice ip = new InputOnePrice();
                    NumberPadGUI numberPad = new NumberPadGUI(ip, S._("请输入寄售价格"));
                    Control.guiManager.OpenGUI(numberPad);
                }
                break;
            // Needs a positive price. The confirmation text shows price, item and stack, and gains
            // a settlement note when the exchange system is on. Item id, price, settlement type
            // and designated buyer are handed to PutOnTheShelfQuestion.
            case EnumGUIEvent.PutOnShelf:
                {
                    Control.audioManager.PlaySound("yx_ui_dianji");
                    if (iPrice <= 0)
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("请输入寄售价格"), CommonText.textColors[7], false));
                        return;
                    }
                    string priceColor = Utils.ColorToHex(CommonText.textColors[1]);
                    string qualityColor = Utils.ColorToHex(CommonText.textColors[mainProps.iQuality]);
                    string hintString = string.Format(S._("是否以<color={0}>{1}</color>钻石的价格寄售物品？\n[<color={2}>{3}</color>]x{4}"), priceColor, iPrice, qualityColor, mainProps.strName, mainProps.iCurStack);
                    if (BusinessManager.auctionParm.isOpenExchangeSystem)
                    {
                        if (iCurSelectSellType == 0)
                        {
                            hintString = string.Format(S._("{0}\n(出售成功将以钻石结算）"),hintString);
                        }
                        else if (iCurSelectSellType == 1)
                        {
                            hintString = string.Format(S._("{0}\n(出售成功将以星币结算）"), hintString);
                        }
                    }
                    PutOnTheShelfQuestion putOnShelf = new PutOnTheShelfQuestion();
                    putOnShelf.SetData(mainProps.id, iPrice, iCurSelectSellType, strTargetBuyer, iTargetBuyer);
                    QuestionGUI gui = new QuestionGUI(hintString, putOnShelf, false);
                    Control.guiManager.OpenGUI(gui);
                }
                break;
            case EnumGUIEvent.GetBackPorps:
                {
                    Control.audioManager.PlaySound("yx_ui_dianji");
                    ResetPutOnInfo();
                }
                break;
            // Opens the social picker next to the buyer field, converting the field's position to
            // screen coordinates. The picker offers friends, nearby players and contacts and
            // reports back through OnSelectBuyer.
            case EnumGUIEvent.SelectBuyer://选择目标
                {
                    Control.audioManager.PlaySound("yx_ui_dianji");
                    Vector2 pos = new Vector2(gdata.x + guiRes_PutOn.rects[(int)E_PutOnShelf.E_BUYER_BG].x,
                                        gdata.y + guiRes_PutOn.rects[(int)E_PutOnShelf.E_BUYER_BG].y);
                    Control.guiManager.OpenGUI(
                        new SocialMiniGUI(pos, OnSelectBuyer,
                            new SocialType[]{
                            SocialType.Friend,
                            SocialType.Nearby,
                            SocialType.Contact }
                            )
                    );
                }
                break;
            case EnumGUIEvent.AddDiamond://加钻石
                {
                    Control.audioManager.PlaySound("yx_ui_dianji");
                    Control.playerManager.HandleAddDiamond();
                }
                break;
            // Opens the package item details. The split option is offered only for stacks larger
            // than one.
            case EnumGUIEvent.ViewPackageProps:
                {
                    Control.audioManager.PlaySound("yx_ui_dianji");
                    Control.packageManager.CurSelectProps = wantoSelectProps;
                    PropsInfoGUI tempGUI = new PropsInfoGUI(Control.packageManager.CurSelectProps);
                    if (Control.packageManager.CurSelectProps.iCurStack > 1)
                    {
                        tempGUI.SetMenuBtn(EnumMenu.SplitProps);
                    }
                    else
                    {
                        tempGUI.SetMenuBtn(EnumMenu.Null);
                    }
                    Control.guiManager.OpenGUI(tempGUI);
                }
                break;
            // The form is reset before the item is set, because ResetPutOnInfo clears mainProps.
            // Swapping this order would leave no item chosen. Choosing an item also drops any
            // price and buyer entered earlier.
            case EnumGUIEvent.SelectPackageProps:
                {
                    Control.audioManager.PlaySound("yx_ui_dianji");
                    Control.packageManager.CurSelectProps = wantoSelectProps;
                    ResetPutOnInfo();
                    mainProps = wantoSelectProps;
                }
                break;
            // Commits the staged exchange item and pre-fills the contact fields for its type from
            // auctionParm, clearing the other type's fields. With auctionParm null, the previous
            // field values stay.
            case EnumGUIEvent.SelectExchangeProps:
                {
                    Control.audioManager.PlaySound("yx_ui_dianji");
                    iCurSelectExchangeID = iWantSelectExchangeID;
                    curSelectExchange = wantSelectExchange;
                    if (BusinessManager.auctionParm != null)
                    {
                        if (curSelectExchange.iType == 1)
                        {
                            strPhoneNumber = BusinessManager.auctionParm.strPhoneNumber;
                            strZhiFuBaoAcount = string.Empty;
                            strZhiFuBaoNick = string.Empty;
                        }
                        else if (curSelectExchange.iType == 2)
                        {
                            strPhoneNumber = string.Empty;
                            strZhiFuBaoAcount = BusinessManager.auctionParm.strZhiFuBaoCount;
                            strZhiFuBaoNick = BusinessManager.auctionParm.strZhiFuBaoName;
                        }
                    }
                }
                break;
            // Hands the item id and all three contact fields to SubmitOrderQuestion, behind a
            // confirmation prompt.
            case EnumGUIEvent.SubmitOrder:
                {
                    SubmitOrderQuestion soq = new SubmitOrderQuestion();
                    soq.SetData(iCurSelectExchangeID, strPhoneNumber, strZhiFuBaoAcount, strZhiFuBaoNick);
                    QuestionGUI gui = new QuestionGUI(S._("确定要提交订单吗？"), soq, false);
                    Control.guiManager.OpenGUI(gui);
                }
                break;
            // Hands the staged order id to CancleOrderQuestion, behind a confirmation prompt.
            case EnumGUIEvent.CancleOrder:
                {
                    CancleOrderQuestion coq = new CancleOrderQuestion();
                    coq.SetData(lSelectOrderID);
                    QuestionGUI gui = new QuestionGUI(S._("确定要撤销该订单吗？"), coq, false);
                    Control.guiManager.OpenGUI(gui);
                }
                break;
        }
    }

    /// <summary>
    /// Passes focus to every scroll control and the category buttons, so they all ignore input
    /// while another window is on top.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;

        if (sliderControl != null)
        {
            sliderControl.SetFoucs(ok);
        }
        if (sliderControl_Pag != null)
        {
            sliderControl_Pag.SetFoucs(ok);
        }
        if (sliderControl_Exchange != null)
        {
            sliderControl_Exchange.SetFoucs(ok);
        }
        if (sliderControl_Order != null)
        {
            sliderControl_Order.SetFoucs(ok);
        }
        if (drawTwoLevelBtnList != null)
        {
            drawTwoLevelBtnList.SetFoucs(ok);
        }
    }

    /// <summary>
    /// Picker callback that stores the chosen role's name and id as the designated buyer.
    /// </summary>
    private void OnSelectBuyer(SocialBody role, SocialType type, string social_tag_name)
    {
        strTargetBuyer = role.name;
        iTargetBuyer = role.id;
    }

    /// <summary>
    /// Sends the current search filters with the live search box text and a 1-based range of
    /// entries. It creates the shared search info if it does not exist yet.
    /// </summary>
    public void RequestSellList(int iMinCount, int iMaxCount)
    {
        if (BusinessManager.AuctionSerchInfo == null)
        {
            BusinessManager.AuctionSerchInfo = new BusinessManager.AuctionSerch();
        }
        Control.businessManager.RequestAuctionList(true, BusinessManager.AuctionSerchInfo.iBigType,
            BusinessManager.AuctionSerchInfo.iSecondType, BusinessManager.AuctionSerchInfo.iThirdType,
            BusinessManager.AuctionSerchInfo.iQuality, BusinessManager.AuctionSerchInfo.iLevel,
            strCurSerchName, iMinCount, iMaxCount);
    }

    /// <summary>
    /// A cached non-empty list is only re-measured. Otherwise the height drops to zero and the list
    /// is requested, and the height is set later when CalculateTotalHeight is called with the
    /// answer.
    /// </summary>
    public void RequestMyList()
    {
        if (BusinessManager.MyAuctionList != null && BusinessManager.MyAuctionList.Count > 0)
        {
            CalculateTotalHeight(BusinessManager.MyAuctionList);
        }
        else
        {
            fTotalHeight = 0;
            Control.businessManager.RequestMyAuctionList(true);
            return;
        }
    }

    public void SetPrice(int price)
    {
        iPrice = price;
    }

    /// <summary>
    /// Sizes the main listing table to a list's entry count, and on the browse tab also sets the
    /// GetMore latch again. It zeroes the height for a null or empty list, or after Free has
    /// dropped the layout.
    /// </summary>
    public void CalculateTotalHeight(Dictionary<int, Props> dic)
    {
        if (SHOW_TYPE == EnumShowType.AUCTION_VIEW)
        {
            isEnableGetMore = true; //  重置开关
        }
        if (dic == null || dic.Count <= 0 || guiRes == null)
        {
            fTotalHeight = 0;
            return;
        }
        fTotalHeight = dic.Count * guiRes.rects[(int)E_Sale.E_AUCTION_LIST_SHOW_ONE].height;
    }

    /// <summary>
    /// Clears the put-on form: no item, no price and no designated buyer. The settlement choice is
    /// kept.
    /// </summary>
    public void ResetPutOnInfo()
    {
        if (mainProps != null)
        {
            mainProps = null;
        }
        iPrice = 0;
        strTargetBuyer = string.Empty;
        iTargetBuyer = -1;
    }
    /// <summary>
    /// By default an existing list is reused as is. With isNeedUpdate, the old icons are released
    /// and the list is rebuilt from the package. Either way the scroll height is recomputed, and it
    /// is zero when the package returns no list.
    /// </summary>
    public void InitPlayerSellList(bool isNeedUpdate = false)
    {
        if (!isNeedUpdate)
        {
            if (playerSellList == null)
            {
                playerSellList = Control.packageManager.GetSellAuctionPropsList();
                InitPlayerSellListIcon();
            }
        }
        else
        {
            FreePlayerSellList();
            playerSellList = Control.packageManager.GetSellAuctionPropsList();
            InitPlayerSellListIcon();
        }
        fTotalHeight_Pag = 0;
        if (playerSellList != null)
        {
            fTotalHeight_Pag = playerSellList.Count * guiRes_PutOn.rects[(int)E_PutOnShelf.E_LIST_ONE].height;
        }
    }

    /// <summary>
    /// Releases only the icons that were actually loaded, using each item's picture name, and
    /// clears the texture reference before dropping the list.
    /// </summary>
    private void FreePlayerSellList()
    {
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
    }

    /// <summary>
    /// Loads icons only for items that have none, so calling it again does not load a texture
    /// twice.
    /// </summary>
    private void InitPlayerSellListIcon()
    {
        if (playerSellList == null)
        {
            return;
        }
        for (int i = 0; i < playerSellList.Count; i++)
        {
            if (playerSellList[i].texPicture == null)
            {
                playerSellList[i].texPicture = Resource.GetIcon(playerSellList[i].strPictureName);
            }
        }
    }
}

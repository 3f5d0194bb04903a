/*
 * Runs a treasure-dig activity panel drawn inside the content area of a parent PayActivityMainGUI.
 * Init builds the sliders and styles from the numbered GUIResource layout tables and requests the
 * starting state. InitDiggerData then fills the counters, two scrolling notice lists and the prize
 * grid. Each frame, Action advances scrolling, the round countdown, the dig animation timer and
 * the random highlight frames. ShowArea draws the panel and turns presses into numeric codes that
 * GUIEvent handles. A dig request goes out at once when animation is skipped, or when fDigTime
 * runs out; RefreshDiggerInfo applies the result to counts, diamonds and notices, and queues icons
 * that fly from the won cells.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Implements IGUI, but it is drawn by its parent: every layout rect is relative to pam.SonGUIRect,
/// and Init reads the parent's GUI data, so the parent must be initialised first.
/// </summary>
public class DigTreasureGUI : IGUI
{
    /// <summary>
    /// Layout table whose rects and images are read by fixed index; it is null before Init and
    /// after Free.
    /// </summary>
    private GUIResource guiRes;

    private GuiData gdata;

    /// <summary>
    /// Total digs left today, free digs included; it is reduced locally in RefreshDiggerInfo and
    /// clamped at 0 there.
    /// </summary>
    private int iLeftDigTime;

    /// <summary>
    /// While this is above zero, the single-dig button costs nothing and raises event 1 instead of
    /// 2.
    /// </summary>
    private int iLeftFreeDigTime;

    /// <summary>
    /// Diamond cost of one dig, compared with PlayerManager.player.iDiamond to choose between event
    /// 2 and event 12.
    /// </summary>
    private int iOneDigIngot;

    /// <summary>
    /// Diamond cost of ten digs; the ten-dig button also needs at least 10 remaining digs.
    /// </summary>
    private int iTenDigIngot;

    /// <summary>
    /// Round number from the server; zero or less makes ShowArea draw both dig buttons disabled. It
    /// is sent with every dig request.
    /// </summary>
    private int iCurrRound;

    /// <summary>
    /// Seconds left in the round, counted down in Action and shown through Utils.TimeFormate after
    /// truncation to whole seconds.
    /// </summary>
    private float fLeftCurrRoundTime;

    /// <summary>
    /// Prize pool shown in an 8-column grid; indices into this list are what lisGetPropsIndexs and
    /// the iCurFramIndex fields hold.
    /// </summary>
    private List<DigWuPin> digProps;

    /// <summary>
    /// Notices from other players; entries whose roleID equals the local player's id are dropped
    /// before they are added here.
    /// </summary>
    private List<DigNotice> otherDigNotice;

    /// <summary>
    /// The local player's own dig notices, each shown with the name "我" (me).
    /// </summary>
    private List<DigNotice> selfDigNotice;

    /// <summary>
    /// Wrap width passed to DigNotice.BuildTextView: the notice area width minus 16.
    /// </summary>
    private float fDigNoticeWidth;

    private Slide otherDigNoticeSlide;

    private Slide selfDigNoticeSlide;

    private SliderControl propSlide;

    /// <summary>
    /// Scroll offset of the prize grid, produced each frame by propSlide.SliderUpDown and applied
    /// as the inner group's y.
    /// </summary>
    private float propY;

    /// <summary>
    /// Height of the prize grid content: row count times rects[47].height, set in InitDiggerData.
    /// </summary>
    private float propTotalHeight;

    /// <summary>
    /// While true, GUIEvent ignores every code below 100; only event 107 toggles it.
    /// </summary>
    private bool isShowAllWuPin;

    /// <summary>
    /// Prop id that event 105 shows in the item viewer; it is set from grid clicks or from notice
    /// text clicks.
    /// </summary>
    private int iClickPropId;

    /// <summary>
    /// Value returned by the last notice textView.Draw call; event 106 reuses it as the player id
    /// for the social menu.
    /// </summary>
    private int iClickDigMsgEvent;

    /// <summary>
    /// Anchor of the player menu opened by event 106: the top-left corner of the other-notice area.
    /// </summary>
    private int iClickX;

    private int iClickY;

    private string strSelectedPlayer;

    private string strTips;

    private GUIStyle digStyle;

    /// <summary>
    /// Four candidate positions for the digging animation; one is chosen at random in Init and
    /// before each dig.
    /// </summary>
    private Rect[] digRects;

    /// <summary>
    /// Seconds of dig animation left before the request is sent. A value above zero means a dig is
    /// running, which blocks new dig presses and switches the grid to random frames.
    /// </summary>
    private float fDigTime;

    private Rect digRect;

    /// <summary>
    /// Current animation frame, swapped in Action; it stays null until the first animated dig, so
    /// nothing is drawn before then.
    /// </summary>
    private Texture2D digTex;

    //为动画效果，玩家从所有的道具中选择3个作为动画红框循环的效果
    private float fFramTimeStore;

    /// <summary>
    /// Grid indices framed during the animation; only the first is used for single digs, all three
    /// for ten digs.
    /// </summary>
    private int iCurFramIndex_1;

    private int iCurFramIndex_2;

    private int iCurFramIndex_3;

    /// <summary>
    /// Minimum gap between highlight reshuffles, so the frames jump about ten times a second.
    /// </summary>
    private float fFramTimeSpace = 0.1f;

    /// <summary>
    /// Grid indices of the prizes just won; they are flashed once the animation ends, and each sent
    /// request resets this to an empty list.
    /// </summary>
    private List<int> lisGetPropsIndexs;

    /// <summary>
    /// Dig kind sent to the server: 0 for a free dig, 1 for a paid single dig, 2 for ten digs
    /// (eventType - 1).
    /// </summary>
    private byte bDigType;

    /// <summary>
    /// When set, a dig press sends its request at once with no animation.
    /// </summary>
    private bool isSkipAni;

    private PayActivityMainGUI pam;

    /// <summary>
    /// Screen offset of the parent's content area (parent position plus SonGUIRect). It is added to
    /// the slider rects, which are built outside the drawing group.
    /// </summary>
    private int TEMP_X;

    private int TEMP_Y;

    /// <summary>
    /// Stores the parent only; no resources exist until Init runs.
    /// </summary>
    public DigTreasureGUI(PayActivityMainGUI pam)
        : base()
    {
        this.pam = pam;
    }

    /// <summary>
    /// Adds guiRes to the manager's list, so Init must already have created it.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// Builds everything from the layout table and asks for the starting data. It must run after
    /// the parent's GUI data exists, because TEMP_X and TEMP_Y are read from it.
    /// </summary>
    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_DigTreasureGUI;
        guiRes = new GUIResource("DigTreasureGUI", true, 0, 0);
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        gdata.x = guiRes.ox;
        gdata.y = guiRes.oy;
        TEMP_X = (int)pam.GetGUIData().x + (int)pam.SonGUIRect.x;
        TEMP_Y = (int)pam.GetGUIData().y + (int)pam.SonGUIRect.y;
        // The prize grid slider covers rects[46], the same area ShowDigWuPin groups on, shifted
        // into parent coordinates.
        propSlide = new SliderControl(new Rect(guiRes.rects[46].x + TEMP_X, guiRes.rects[46].y + TEMP_Y, guiRes.rects[46].width, guiRes.rects[46].height), Control.inputManager, pam.GetGUIData());
        otherDigNoticeSlide = new Slide(new Rect(guiRes.rects[2].x + TEMP_X, guiRes.rects[2].y + TEMP_Y, guiRes.rects[2].width, guiRes.rects[2].height), Control.inputManager, -1f, SlideType.UpDown, 1000f);
        selfDigNoticeSlide = new Slide(new Rect(guiRes.rects[11].x + TEMP_X, guiRes.rects[11].y + TEMP_Y, guiRes.rects[11].width, guiRes.rects[11].height), Control.inputManager, -1f, SlideType.UpDown, 1000f);
        digStyle = new GUIStyle();
        digStyle.normal.background = guiRes.images[8];
        digStyle.active.background = guiRes.images[7];
        // The 16-pixel margin keeps notice text inside the notice area's width.
        fDigNoticeWidth = guiRes.rects[2].width - 16f;
        digProps = new List<DigWuPin>();
        otherDigNotice = new List<DigNotice>();
        selfDigNotice = new List<DigNotice>();
        // InitDiggerData clears and fills the three lists, so they are created before this request
        // goes out.
        Control.digTreasureManager.HandleInitDig(true, false, null);
        digRects = new Rect[4];
        digRects[0] = guiRes.rects[56];
        digRects[1] = guiRes.rects[57];
        digRects[2] = guiRes.rects[58];
        digRects[3] = guiRes.rects[59];
        // Random.Range with int bounds excludes the upper bound, giving an index from 0 to 3.
        int num = UnityEngine.Random.Range(0, digRects.Length);
        digRect = digRects[num];
        strTips = S._("（1）挖宝活动中根据VIP等级每位玩家每天有一定免费挖宝次数\n（2）每次挖宝可以获得一个物品奖励，十次挖宝获得十个物品\n（3）每次挖宝将消耗一定数量的钻石\n（4）挖宝前请先确认背包有足够的格子");
    }

    /// <summary>
    /// Releases the layout, then the prize icons held by digProps, then any queued fly icons.
    /// Clearing gdata makes Action and Draw return early afterwards.
    /// </summary>
    private void Free()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        if (gdata != null) gdata = null;
        LoadPropIcon(true);
        Graphics.FreeFlyIconAndString();
    }

    public void Open()
    {
        Control.audioManager.PlaySound("yx_ui_tabqiehuan", 0f, 0f);
        gdata.isShow = true;
    }

    /// <summary>
    /// Hides the panel and releases its resources; Init must run again before the panel can be
    /// shown.
    /// </summary>
    public void Close()
    {
        gdata.isShow = false;
        Free();
    }

    /// <summary>
    /// Per-frame update; it does nothing unless the panel exists, is shown and has focus.
    /// </summary>
    public void Action()
    {
        if ((gdata == null) || (!gdata.isShow) || (!gdata.isFocus))
        {
            return;
        }
        if (gdata.isFocus)
        {
            if (propSlide != null)
            {
                // Passes the grid's full content height and receives the scroll offset that
                // ShowDigWuPin applies.
                propY = propSlide.SliderUpDown(propTotalHeight, 0f, false);
            }
            otherDigNoticeSlide.Update();
            selfDigNoticeSlide.Update();
            if (fLeftCurrRoundTime > 0f)
            {
                // Counts the round timer down by frame time and clamps it at 0, so the display
                // never shows a negative time.
                fLeftCurrRoundTime -= Time.deltaTime;
                if (fLeftCurrRoundTime <= 0f)
                {
                    fLeftCurrRoundTime = 0f;
                }
            }
        }
        if (fDigTime > 0f)
        {
            fDigTime -= Time.deltaTime;
            // Alternates frames by wall time: the first 300 ms of each second show images[56] and
            // the remaining 700 ms show images[59]. At Time.time 12.25, 12250 % 1000 = 250, which
            // is below 300, so images[56] is shown.
            digTex = ((int)(Time.time * 1000) % 1000 < 300) ? guiRes.images[56] : guiRes.images[59];
            if (fDigTime <= 0f)
            {
                fDigTime = 0f;
                // When the animation ends, the won-index list is cleared before the request is
                // sent, so RefreshDiggerInfo starts from an empty set.
                lisGetPropsIndexs = new List<int>();
                Control.digTreasureManager.HandleDig(true, iCurrRound, bDigType, null);
            }
        }
        // Picks three random grid indices every 0.1 s; they may coincide, and ShowDigWuPin only
        // uses them while fDigTime is above zero.
        if (digProps != null && digProps.Count > 0 && Time.time - fFramTimeStore >= fFramTimeSpace)
        {
            fFramTimeStore = Time.time;
            iCurFramIndex_1 = UnityEngine.Random.Range(0, digProps.Count);
            iCurFramIndex_2 = UnityEngine.Random.Range(0, digProps.Count);
            iCurFramIndex_3 = UnityEngine.Random.Range(0, digProps.Count);
        }
    }

    public void Draw()
    {
        if ((gdata != null) && gdata.isShow && pam != null)
        {
            // Grouping on the parent's content rect makes every guiRes rect relative to that area.
            GUI.BeginGroup(pam.SonGUIRect);
            ShowArea();
            GUI.EndGroup();

            if (propSlide != null && isShowAllWuPin)
            {
                // The slider arrow is drawn after EndGroup, in the slider's own parent-offset
                // coordinates.
                propSlide.DrawFlashingArrow(false);
            }
        }
    }

    /// <summary>
    /// Draws the whole panel and maps presses to GUIEvent codes. GUI.enabled and the font sizes of
    /// two shared styles are saved here and restored at the end, so the size-18 override does not
    /// leak into other panels.
    /// </summary>
    private void ShowArea()
    {
        bool enabled = GUI.enabled;
        int fontSize_1 = CommonStyle.buttonStyle32.fontSize;
        int fontSize_2 = CommonStyle.buttonStyle35.fontSize;
        CommonStyle.buttonStyle32.fontSize = CommonFont.Size18;
        CommonStyle.buttonStyle35.fontSize = CommonFont.Size18;
        Graphics.DrawTextureWithPixBorder(guiRes.rects[23], guiRes.images[23], 50);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[54], guiRes.images[54], 50);
        GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);
        GUI.DrawTexture(guiRes.rects[17], guiRes.images[17]);
        GUI.DrawTexture(guiRes.rects[3], guiRes.images[17]);
        GUI.DrawTexture(guiRes.rects[24], guiRes.images[24]);
        if (digTex)
        {
            GUI.DrawTexture(digRect, digTex);
        }
        ShowDigWuPin();
        GUI.Label(guiRes.rects[35], S._("倒计时："), CommonText.str20rightStyles[7]);
        GUI.Label(guiRes.rects[37], S._("免费次数："), CommonText.str20rightStyles[4]);
        GUI.Label(guiRes.rects[38], iLeftFreeDigTime + string.Empty, CommonText.str20leftStyles[4]);
        GUI.Label(guiRes.rects[39], S._("剩余次数："), CommonText.str20rightStyles[4]);
        GUI.Label(guiRes.rects[40], iLeftDigTime + string.Empty, CommonText.str20leftStyles[4]);
        GUI.DrawTexture(guiRes.rects[21], guiRes.images[21]);
        GUI.DrawTexture(guiRes.rects[22], guiRes.images[21]);
        GUI.DrawTexture(guiRes.rects[12], guiRes.images[12]);
        GUI.DrawTexture(guiRes.rects[4], guiRes.images[12]);
        GUI.Label(guiRes.rects[13], S._("公告"), CommonText.str26middleStyles[4]);
        GUI.Label(guiRes.rects[20], S._("挖宝记录"), CommonText.str26middleStyles[4]);
        GUI.DrawTexture(guiRes.rects[31], guiRes.images[31]);
        GUI.DrawTexture(guiRes.rects[32], guiRes.images[31]);
        ShowSelfDigNotice();
        ShowOtherDigNotice();
        GUI.DrawTexture(guiRes.rects[29], guiRes.images[29]);
        GUI.DrawTexture(guiRes.rects[33], guiRes.images[29]);
        // A round number of zero or less means the activity is closed: both buttons are drawn
        // disabled with their costs, and GUI.enabled is turned back on for the controls below.
        if (iCurrRound <= 0)
        {
            GUI.Label(guiRes.rects[36], S._("未开放"), CommonText.str20leftStyles[7]);
            GUI.Label(guiRes.rects[14], S._("挖宝一次"), CommonText.str16middleStyles[7]);
            GUI.Label(guiRes.rects[16], S._("挖宝十次"), CommonText.str16middleStyles[7]);
            GUI.enabled = false;
            GUI.Button(guiRes.rects[7], string.Empty, digStyle);
            GUI.Label(guiRes.rects[41], string.Empty + iOneDigIngot, CommonText.str24middleStyles[0]);
            GUI.Button(guiRes.rects[8], string.Empty, digStyle);
            GUI.Label(guiRes.rects[42], iTenDigIngot + string.Empty, CommonText.str24middleStyles[0]);
            GUI.enabled = true;
        }
        else
        {
            // Chooses each button's event. With 5 digs left, no free digs, a one-dig cost of 20
            // and 15 diamonds, the single button shows its cost in style 7 and raises 12 (too few
            // diamonds). The ten button raises 11 (too few digs) because 5 < 10.
            GUI.Label(guiRes.rects[36], Utils.TimeFormate((int)fLeftCurrRoundTime, true), CommonText.str20leftStyles[7]);
            if (iLeftDigTime > 0)
            {
                GUI.Label(guiRes.rects[14], S._("挖宝一次"), CommonText.str16middleStyles[0]);
                if (iLeftFreeDigTime > 0)
                {
                    GUI.Label(guiRes.rects[41], S._("免费"), CommonText.str24middleStyles[0]);
                    if (GUI.Button(guiRes.rects[7], string.Empty, digStyle))
                    {
                        GUIEvent(1);
                    }
                }
                else if (iOneDigIngot <= PlayerManager.player.iDiamond)
                {
                    GUI.Label(guiRes.rects[41], string.Empty + iOneDigIngot, CommonText.str24middleStyles[0]);
                    if (GUI.Button(guiRes.rects[7], string.Empty, digStyle))
                    {
                        GUIEvent(2);
                    }
                }
                else
                {
                    if (GUI.Button(guiRes.rects[7], string.Empty, digStyle))
                    {
                        GUIEvent(12);
                    }
                    GUI.Label(guiRes.rects[41], string.Empty + iOneDigIngot, CommonText.str24middleStyles[7]);
                }
                // Ten digs never use free digs: they need at least 10 remaining digs plus the
                // ten-dig diamond cost.
                if (iLeftDigTime >= 10)
                {
                    GUI.Label(guiRes.rects[16], S._("挖宝十次"), CommonText.str16middleStyles[0]);
                    if (iTenDigIngot <= PlayerManager.player.iDiamond)
                    {
                        GUI.Label(guiRes.rects[42], string.Empty + iTenDigIngot, CommonText.str24middleStyles[0]);
                        if (GUI.Button(guiRes.rects[8], string.Empty, digStyle))
                        {
                            GUIEvent(3);
                        }
                    }
                    else
                    {
                        GUI.Label(guiRes.rects[42], iTenDigIngot + string.Empty, CommonText.str24middleStyles[7]);
                        if (GUI.Button(guiRes.rects[8], string.Empty, digStyle))
                        {
                            GUIEvent(12);
                        }
                    }
                }
                else
                {
                    GUI.Label(guiRes.rects[16], S._("挖宝十次"), CommonText.str16middleStyles[7]);
                    GUI.Label(guiRes.rects[42], string.Empty + iTenDigIngot, CommonText.str24middleStyles[0]);
                    if (GUI.Button(guiRes.rects[8], string.Empty, digStyle))
                    {
                        GUIEvent(11);
                    }
                }
            }
            else
            {
                GUI.Label(guiRes.rects[14], S._("挖宝一次"), CommonText.str16middleStyles[7]);
                GUI.Label(guiRes.rects[41], string.Empty + iOneDigIngot, CommonText.str24middleStyles[0]);
                GUI.Label(guiRes.rects[16], S._("挖宝十次"), CommonText.str16middleStyles[7]);
                GUI.Label(guiRes.rects[42], iTenDigIngot + string.Empty, CommonText.str24middleStyles[0]);
                if (GUI.Button(guiRes.rects[7], string.Empty, digStyle))
                {
                    GUIEvent(11);
                }
                if (GUI.Button(guiRes.rects[8], string.Empty, digStyle))
                {
                    GUIEvent(11);
                }
            }
        }
        // Bag button (event 18); below it come the help button (event 14) and the skip-animation
        // checkbox (event 13).
        if (MyGUI.Button(guiRes.rects[9], S._(" 　背包"), CommonStyle.buttonStyle23, CommonText.outLineColors[2]))
        {
            GUIEvent(18);
        }
        GUI.DrawTexture(guiRes.rects[10], guiRes.images[10]);
        if (GUI.Button(guiRes.rects[10], string.Empty, CommonStyle.rectEmptyButtonStyle))
        {
            GUIEvent(14);
        }
        GUI.Label(guiRes.rects[18], S._("跳过动画"), CommonText.str20rightStyles[5]);
        GUI.DrawTexture(guiRes.rects[15], guiRes.images[15]);
        // Check mark overlay shown while skipping is on.
        if (isSkipAni)
        {
            GUI.DrawTexture(guiRes.rects[44], guiRes.images[44]);
        }
        if (GUI.Button(guiRes.rects[15], string.Empty, GUIStyle.none))
        {
            GUIEvent(13);
        }
        // Fly icons queued by RefreshDiggerInfo are drawn inside the parent content group,
        // matching the coordinates they were queued with.
        Graphics.DrawFlyIcon();
        CommonStyle.buttonStyle32.fontSize = fontSize_1;
        CommonStyle.buttonStyle35.fontSize = fontSize_2;
        GUI.enabled = enabled;
    }

    /// <summary>
    /// Stacks the player's own notices vertically inside rects[11]. The first view starts at the
    /// slide position and each later view starts just below the previous one's RealRect. The x part
    /// of the vector cancels the group origin, so the first view lands at (0, CurrSlidePos).
    /// </summary>
    private void ShowSelfDigNotice()
    {
        if (selfDigNotice == null || selfDigNotice.Count <= 0)
        {
            return;
        }
        Vector2 vector = new Vector2(-guiRes.rects[11].x, selfDigNoticeSlide.CurrSlidePos - guiRes.rects[11].y);
        GUI.BeginGroup(guiRes.rects[11]);
        for (int i = 0; i < selfDigNotice.Count; i++)
        {
            if (selfDigNotice[i] == null)
            {
                continue;
            }
            if (selfDigNotice[i].textView == null)
            {
                continue;
            }
            Rect rect = new Rect();
            if (i == 0)
            {
                rect = new Rect(guiRes.rects[11].x + vector.x, guiRes.rects[11].y + vector.y, guiRes.rects[11].width, guiRes.rects[11].height);
            }
            if (i > 0)
            {
                rect = selfDigNotice[i - 1].textView.RealRect;
                rect.y += rect.height;
            }
            selfDigNotice[i].textView.SetStartPos(rect.x, rect.y);
            iClickDigMsgEvent = selfDigNotice[i].textView.Draw();
            // Draw returns a clicked link value. A value equal to the row's own roleID is ignored
            // here; any other positive value is treated as a prop id. Clicks count only when the
            // slide reports IsClick.
            if (iClickDigMsgEvent > 0 && selfDigNoticeSlide.IsClick && iClickDigMsgEvent != selfDigNotice[i].roleID)
            {
                iClickPropId = iClickDigMsgEvent;
                GUIEvent(105);
            }
        }
        GUI.EndGroup();
    }

    /// <summary>
    /// Same stacking as ShowSelfDigNotice, but inside rects[2], where a link can also name another
    /// player.
    /// </summary>
    private void ShowOtherDigNotice()
    {
        if (otherDigNotice == null || otherDigNotice.Count <= 0)
        {
            return;
        }
        Vector2 vector = new Vector2(-guiRes.rects[2].x, otherDigNoticeSlide.CurrSlidePos - guiRes.rects[2].y);
        GUI.BeginGroup(guiRes.rects[2]);
        for (int i = 0; i < otherDigNotice.Count; i++)
        {
            if (otherDigNotice[i] == null)
            {
                continue;
            }
            if (otherDigNotice[i].textView == null)
            {
                continue;
            }
            Rect rect = new Rect();
            if (i == 0)
            {
                rect = new Rect(guiRes.rects[2].x + vector.x, guiRes.rects[2].y + vector.y, guiRes.rects[2].width, guiRes.rects[2].height);
            }
            // When the previous row has no text view, rect stays at its default of (0, 0), so this
            // row starts at the group's top.
            if (i > 0 && otherDigNotice[i - 1].textView != null)
            {
                rect = otherDigNotice[i - 1].textView.RealRect;
                rect.y += rect.height;
            }
            otherDigNotice[i].textView.SetStartPos(rect.x, rect.y);
            iClickDigMsgEvent = otherDigNotice[i].textView.Draw();
            // A value equal to the row's roleID opens the player menu anchored at the notice
            // area's corner; any other value from 0 up is shown as a prop, and event 105 ignores
            // ids below 1.
            if (iClickDigMsgEvent >= 0 && otherDigNoticeSlide.IsClick)
            {
                if (iClickDigMsgEvent == otherDigNotice[i].roleID)
                {
                    strSelectedPlayer = otherDigNotice[i].roleName;
                    iClickX = (int)guiRes.rects[2].x;
                    iClickY = (int)guiRes.rects[2].y;
                    GUIEvent(106);
                }
                else
                {
                    iClickPropId = iClickDigMsgEvent;
                    GUIEvent(105);
                }
            }
        }
        GUI.EndGroup();
    }

    /// <summary>
    /// Draws the prize pool as an 8-column grid inside rects[46], or a "no records" label when the
    /// pool is empty.
    /// </summary>
    private void ShowDigWuPin()
    {
        if (digProps == null || digProps.Count <= 0)
        {
            GUI.Label(guiRes.rects[46], S._("暂无相关记录"), CommonText.str30middleStyles[4]);
            return;
        }
        GUI.BeginGroup(guiRes.rects[46]);
        // The inner group is moved by propY to scroll, and its height covers all rows.
        GUI.BeginGroup(new Rect(0f, propY, guiRes.rects[46].width, propTotalHeight));
        for (int i = 0; i < digProps.Count; i++)
        {
            if (digProps[i] == null)
            {
                continue;
            }
            // Column and row come from the index, and rects[46] is subtracted because drawing
            // happens inside its group. With i = 10 and a rects[47] cell of 80×90: column 2, row
            // (10 - 2) / 8 = 1, so cellX = 160 - x46 and cellY = 90 - y46.
            float cellX = ((float)(i % 8 * (double)guiRes.rects[47].width) - guiRes.rects[46].x);
            float cellY = ((float)((i - i % 8) / 8 * (double)guiRes.rects[47].height) - guiRes.rects[46].y);
            Rect rect = new Rect(guiRes.rects[1].x + cellX, guiRes.rects[1].y + cellY, guiRes.rects[1].width, guiRes.rects[1].height);
            // The quality value indexes colour tables; InitDiggerData clamps it to 1..7.
            GUI.DrawTexture(rect, CommonTexture2.PropsColorBGSquare[digProps[i].iPropQuality]);
            if (digProps[i].icon != null)
            {
                GUI.DrawTexture(rect, digProps[i].icon);
            }
            // A press opens the item view only when the grid slider reports a click.
            if (GUI.Button(rect, string.Empty, GUIStyle.none) && propSlide.IsClick)
            {
                iClickPropId = digProps[i].iPropId;
                GUIEvent(105);
            }
            GUI.DrawTexture(new Rect(guiRes.rects[55].x + cellX, guiRes.rects[55].y + cellY, guiRes.rects[55].width, guiRes.rects[55].height), guiRes.images[55]);
            GUI.Label(new Rect(guiRes.rects[50].x + cellX, guiRes.rects[50].y + cellY, guiRes.rects[50].width, guiRes.rects[50].height), digProps[i].strPropName, CommonText.str14middleStyles[digProps[i].iPropQuality]);
            // While the animation runs, ten-dig requests frame three random cells and other
            // requests frame one; afterwards, the cells of won prizes flash instead.
            if (fDigTime > 0f)
            {
                if (bDigType == 2)
                {
                    if (i == iCurFramIndex_1 || i == iCurFramIndex_2 || i == iCurFramIndex_3)
                    {
                        GUI.DrawTexture(rect, CommonTexture2.SelectFrameSquare);
                    }
                }
                else if (i == iCurFramIndex_1)
                {
                    GUI.DrawTexture(rect, CommonTexture2.SelectFrameSquare);
                }
            }
            else if (lisGetPropsIndexs != null && lisGetPropsIndexs.Count > 0 && lisGetPropsIndexs.Contains(i))
            {
                Graphics.DrawFlashTexture(rect, CommonTexture2.SelectFrameSquare, 3f);
            }
            // Extra badge for prizes flagged as special in the prize data.
            if (digProps[i].isNonsuch)
            {
                GUI.DrawTexture(new Rect(guiRes.rects[53].x + cellX, guiRes.rects[53].y + cellY, guiRes.rects[53].width, guiRes.rects[53].height), guiRes.images[53]);
            }
        }
        GUI.EndGroup();
        GUI.EndGroup();
    }

    /// <summary>
    /// Handles a choice from the player menu opened by event 106; obj must be the SocialBody passed
    /// to GameMenuGUI, since the cast throws for any other type.
    /// </summary>
    private void OnMenuCallBack(SocialMenuItem item, int item_index, object obj)
    {
        var body = (SocialBody)obj;
        switch (item)
        {
            case SocialMenuItem.checkPlayer:
                Control.playerManager.RequestOtherPlayerData(true, body.id, null);
                break;
            case SocialMenuItem.chat:
                ChatSystemGUI.SetToPrivateChat(body.id, body.name, body.profession);
                break;
            case SocialMenuItem.addFriend:
                SocialManager.Add(true, body.name, body.id, 1, null);
                break;
            case SocialMenuItem.blackList:
                SocialManager.Add(true, body.name, body.id, 2, null);
                break;
            case SocialMenuItem.mail:
                SocialGUI.WriteMailToPlayer(body.id, body.name, null);
                break;
            case SocialMenuItem.copyName:
                // Appends the name to the chat input rather than replacing it, then opens the chat
                // window.
                ChatMainGUI.Instance.InputContent += body.name;
                Control.guiManager.OpenGUI(ChatMainGUI.Instance);
                break;
        }
    }

    /// <summary>
    /// Central handler for every panel action code. The code is recorded on the GUI manager before
    /// any check; nothing else happens unless the panel has focus and the input manager's state is
    /// true. Codes below 100 are dropped while isShowAllWuPin is set.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;
        if (!(gdata.isFocus && Control.inputManager.GetState()))
        {
            return;
        }
        Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
        if (eventType < 100 && isShowAllWuPin)
        {
            return;
        }
        switch (eventType)
        {
            case 0:
                Control.guiManager.CloseGUI(GUIDef.GUI_DigTreasureGUI);
                break;
            case 1:
            case 2:
            case 3:
                // Only one dig may run at a time; a press during the animation just shows a wait
                // tip.
                if (fDigTime > 0f)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("地鼠正在拼命为你挖宝，请稍后..."), false));
                    return;
                }
                int num = UnityEngine.Random.Range(0, digRects.Length);
                digRect = digRects[num];
                // Maps the button code to the dig kind: 1 (free) becomes 0, 2 (single paid)
                // becomes 1, 3 (ten) becomes 2.
                bDigType = (byte)(eventType - 1);
                int emptySlotCount = Control.packageManager.PackageEmptyCount(1);
                // Ten digs need at least 10 empty bag slots and any other dig needs 1; otherwise
                // the press ends with a tip and no request.
                if (bDigType == 2)
                {
                    if (emptySlotCount < 10)
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("背包剩余空格数不足10个，无法进行挖宝"), false));
                        return;
                    }
                }
                else if (emptySlotCount < 1)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("背包剩余空格数不足1个，无法进行挖宝"), false));
                    return;
                }
                // With skipping on, the request goes out now. Otherwise the timer is set to 4 s
                // for ten digs or 2 s for one, and Action sends the request when it reaches zero.
                if (isSkipAni)
                {
                    fDigTime = 0f;
                    lisGetPropsIndexs = new List<int>();
                    Control.digTreasureManager.HandleDig(true, iCurrRound, bDigType, null);
                }
                else
                {
                    fDigTime = (eventType == 3) ? ((float)4) : ((float)2);
                }
                break;
            case 11:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("次数不足，请改天再试..."), false));
                break;
            case 12:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("挖宝所需钻石不足..."), false));
                break;
            case 13:
                isSkipAni = !isSkipAni;
                break;
            case 14:
                Control.guiManager.OpenGUI(new ExplainGUI(strTips, S._("说明"), 1f));
                break;
            case 18:
                PackageGUI top = new PackageGUI(true, 0);
                PlayerEquipGUI down = new PlayerEquipGUI(0, 0);
                Control.guiManager.OpenGUI(new FullScreenGUI(down, top));
                break;
            case 105:
                // Ids from notice clicks can be 0, so only positive ids open the read-only item
                // view.
                if (iClickPropId > 0)
                {
                    Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1L, iClickPropId, -1, null, new EnumMenu[0]);
                }
                break;
            case 106:
                // iClickDigMsgEvent still holds the clicked role id, because ShowOtherDigNotice
                // raises 106 right after reading it.
                if (iClickDigMsgEvent > 0)
                {
                    SocialBody socialBody = new SocialBody();
                    socialBody.id = iClickDigMsgEvent;
                    socialBody.name = strSelectedPlayer;
                    Control.guiManager.OpenGUI(new GameMenuGUI(new Vector2(iClickX, iClickY), socialBody, OnMenuCallBack, SocialManager.GenMenuItem(iClickDigMsgEvent), strSelectedPlayer));
                }
                break;
            case 107:
                isShowAllWuPin = !isShowAllWuPin;
                break;
        }
    }

    /// <summary>
    /// Applies the full state message, reading fields in this fixed order: append flag, free digs,
    /// remaining digs, single cost, ten cost, round, round seconds, other notices, own notices,
    /// prize pool. A first byte of 1 appends notices to the current lists; any other value replaces
    /// them.
    /// </summary>
    public void InitDiggerData(Message reMsg)
    {
        if (reMsg == null)
        {
            return;
        }
        bool flag = reMsg.GetByte() == 1;
        iLeftFreeDigTime = reMsg.GetShort();
        iLeftDigTime = reMsg.GetShort();
        iOneDigIngot = reMsg.GetShort();
        iTenDigIngot = reMsg.GetShort();
        iCurrRound = reMsg.GetInt();
        fLeftCurrRoundTime = reMsg.GetInt();
        short otherNoticeCount = reMsg.GetShort();
        if (!flag)
        {
            otherDigNotice.Clear();
        }
        Debuger.LogError("挖宝公告数组长度: " + otherNoticeCount);
        // Each other notice is role id, name, dig flag, then an item count followed by id, name
        // and quality per item. All items are read before any skip check, so the message position
        // stays aligned.
        for (int i = 0; i < otherNoticeCount; i++)
        {
            DigNotice notice = new DigNotice();
            notice.roleID = reMsg.GetInt();
            notice.roleName = reMsg.GetString();
            notice.digFlag = reMsg.GetByte();
            short itemCount = reMsg.GetShort();
            Debuger.Log("物品数组长度: " + itemCount);
            notice.wupinId = new int[itemCount];
            notice.wupinName = new string[itemCount];
            notice.wupinPinZhi = new byte[itemCount];
            for (int j = 0; j < itemCount; j++)
            {
                notice.wupinId[j] = reMsg.GetInt();
                notice.wupinName[j] = reMsg.GetString();
                notice.wupinPinZhi[j] = reMsg.GetByte();
                // Quality is clamped to 1..7 because later code uses it as a style index; 0
                // becomes 1 and 9 becomes 7.
                notice.wupinPinZhi[j] = (byte)Mathf.Clamp(notice.wupinPinZhi[j], 1, 7);
            }
            if (notice.wupinId == null || notice.wupinId.Length < 1)
            {
                continue;
            }
            // The player's own digs are dropped from this list because they arrive in the
            // own-notice section.
            if (notice.roleID == PlayerManager.player.id)
            {
                continue;
            }
            notice.BuildTextView(fDigNoticeWidth);
            otherDigNotice.Add(notice);
        }
        short selfNoticeCount = reMsg.GetShort();
        if (!flag)
        {
            selfDigNotice.Clear();
        }
        // Own notices carry no role id or name on the wire; the local player's id and "我" are
        // filled in.
        for (int i = 0; i < selfNoticeCount; i++)
        {
            DigNotice selfNotice = new DigNotice();
            selfNotice.roleID = (int)PlayerManager.player.id;
            selfNotice.roleName = S._("我");
            selfNotice.digFlag = reMsg.GetByte();
            short itemCount = reMsg.GetShort();
            selfNotice.wupinId = new int[itemCount];
            selfNotice.wupinName = new string[itemCount];
            selfNotice.wupinPinZhi = new byte[itemCount];
            for (int j = 0; j < itemCount; j++)
            {
                selfNotice.wupinId[j] = reMsg.GetInt();
                selfNotice.wupinName[j] = reMsg.GetString();
                selfNotice.wupinPinZhi[j] = reMsg.GetByte();
                selfNotice.wupinPinZhi[j] = (byte)Mathf.Clamp(selfNotice.wupinPinZhi[j], 1, 7);
            }
            if (selfNotice.wupinId == null || selfNotice.wupinId.Length < 1)
            {
                continue;
            }
            selfNotice.BuildTextView(fDigNoticeWidth);
            selfDigNotice.Add(selfNotice);
        }
        short propCount = reMsg.GetShort();
        // The prize pool is always replaced, whatever the append flag says.
        digProps.Clear();
        for (int i = 0; i < propCount; i++)
        {
            DigWuPin wp = new DigWuPin();
            wp.iPropId = reMsg.GetInt();
            wp.strPropName = reMsg.GetString();
            wp.strIcon = reMsg.GetString();
            wp.iPropQuality = reMsg.GetByte();
            wp.iPropQuality = (byte)Mathf.Clamp(wp.iPropQuality, 1, 7);
            wp.isNonsuch = (reMsg.GetByte() == 1) ? true : false;
            // Names longer than 4 characters are cut to 3 characters plus "..": a 6-character name
            // shows its first 3 characters and "..", while a 4-character name is kept.
            if (wp.strPropName.Length > 4)
            {
                wp.strPropName = wp.strPropName.Substring(0, 3);
                wp.strPropName += "..";
            }
            digProps.Add(wp);
        }
        Debuger.Log("otherDigNotice: " + otherDigNotice.Count);
        // Scroll lengths are the summed notice heights; both lists then scroll to the bottom so
        // the newest notice shows.
        otherDigNoticeSlide.MaxLength = GetDigNoticeSlideLength(otherDigNotice);
        selfDigNoticeSlide.MaxLength = GetDigNoticeSlideLength(selfDigNotice);
        otherDigNoticeSlide.MoveToBottom();
        selfDigNoticeSlide.SlideToBottom();
        // An empty or short pool still gets one row; otherwise the row count rounds up. For 17
        // prizes, 17 / 8 = 2 with remainder 1, giving 3 rows.
        int rowCount = 0;
        if (digProps.Count < 8)
        {
            rowCount = 1;
        }
        else
        {
            rowCount = digProps.Count / 8;
            if (digProps.Count % 8 != 0)
            {
                rowCount++;
            }
        }
        propTotalHeight = rowCount * guiRes.rects[47].height;
        // Icons are loaded only after the pool is rebuilt, because LoadPropIcon walks digProps.
        LoadPropIcon(false);
    }

    /// <summary>
    /// 单人挖宝后的刷新
    /// </summary>
    public void RefreshDiggerInfo(Message reMsg)
    {
        if (reMsg == null)
        {
            return;
        }
        // Reads one dig result in the same notice layout as InitDiggerData's other-notice section.
        DigNotice notice = new DigNotice();
        notice.roleID = reMsg.GetInt();
        notice.roleName = reMsg.GetString();
        notice.digFlag = reMsg.GetByte();
        short itemCount = reMsg.GetShort();
        notice.wupinId = new int[itemCount];
        notice.wupinName = new string[itemCount];
        notice.wupinPinZhi = new byte[itemCount];
        for (int i = 0; i < itemCount; i++)
        {
            notice.wupinId[i] = reMsg.GetInt();
            notice.wupinName[i] = reMsg.GetString();
            notice.wupinPinZhi[i] = reMsg.GetByte();
            notice.wupinPinZhi[i] = (byte)Mathf.Clamp(notice.wupinPinZhi[i], 1, 7);
        }
        // A result with no items is ignored, and no counters change.
        if (notice.wupinId == null || notice.wupinId.Length < 1)
        {
            return;
        }
        if (notice.roleID == PlayerManager.player.id)
        {
            notice.roleName = S._("我");
            notice.BuildTextView(fDigNoticeWidth);
            selfDigNotice.Add(notice);
            // Dig flag 1 is a paid single dig: one cost in diamonds and one dig are deducted. Flag
            // 2 deducts the ten-dig cost and 10 digs. Any other flag counts as a free dig and uses
            // one free dig and one remaining dig. All of these changes are local.
            if (notice.digFlag == 1)
            {
                PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.Diamond, -iOneDigIngot, 0, "地鼠挖宝消耗");
                iLeftDigTime--;
            }
            else if (notice.digFlag == 2)
            {
                PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.Diamond, -iTenDigIngot, 0, "地鼠挖宝消耗");
                iLeftDigTime -= 10;
            }
            else
            {
                iLeftFreeDigTime--;
                iLeftDigTime--;
            }
            if (notice.wupinId.Length > 0)
            {
                // Each won id is matched to the first grid cell with that id. Its index is
                // recorded once for flashing, and an icon flies from that cell toward rects[30].
                // Adding propY here gives the same spot that ShowDigWuPin draws, because the
                // rects[46] group offsets cancel.
                int[] wupinId = notice.wupinId;
                foreach (int pid in wupinId)
                {
                    for (int j = 0; j < digProps.Count; j++)
                    {
                        if (digProps[j] == null)
                        {
                            continue;
                        }
                        if (digProps[j].iPropId == pid)
                        {
                            if (lisGetPropsIndexs == null)
                            {
                                lisGetPropsIndexs = new List<int>();
                            }
                            if (!lisGetPropsIndexs.Contains(j))
                            {
                                lisGetPropsIndexs.Add(j);
                            }
                            float cellX = (j % 8 * guiRes.rects[47].width);
                            float cellY = ((j - j % 8) / 8 * guiRes.rects[47].height + propY);
                            Rect fromRect = new Rect(guiRes.rects[1].x + cellX, guiRes.rects[1].y + cellY, guiRes.rects[1].width, guiRes.rects[1].height);
                            Graphics.AddIconReadyToFly(fromRect, guiRes.rects[30], digProps[j].strIcon, null, 0.5f, 0.7f, 0f, 1.3f);
                            break;
                        }
                    }
                }
            }
            // Local deductions can go below zero (for example, 5 digs minus 10), so both counts
            // are clamped at 0.
            if (iLeftDigTime < 0)
            {
                iLeftDigTime = 0;
            }
            if (iLeftFreeDigTime < 0)
            {
                iLeftFreeDigTime = 0;
            }
            if (selfDigNoticeSlide != null)
            {
                selfDigNoticeSlide.MaxLength += notice.textView.RealRect.height;
                selfDigNoticeSlide.MoveToBottom();
            }
        }
        else
        {
            notice.BuildTextView(fDigNoticeWidth);
            otherDigNotice.Add(notice);
            if (otherDigNoticeSlide != null)
            {
                otherDigNoticeSlide.MaxLength += notice.textView.RealRect.height;
                otherDigNoticeSlide.MoveToBottom();
            }
        }
        // Recomputes both scroll lengths from every notice's height and scrolls both lists to the
        // bottom to show the newest entry.
        otherDigNoticeSlide.MaxLength = GetDigNoticeSlideLength(otherDigNotice);
        selfDigNoticeSlide.MaxLength = GetDigNoticeSlideLength(selfDigNotice);
        otherDigNoticeSlide.MoveToBottom();
        selfDigNoticeSlide.SlideToBottom();
    }

    /// <summary>
    /// 获得挖宝记录的滚动条的高度信息
    /// </summary>
    private float GetDigNoticeSlideLength(List<DigNotice> notices)
    {
        if (notices == null || notices.Count < 1)
        {
            return 0f;
        }
        // Sums the rendered heights and skips null entries and entries without a view; notices of
        // 20, 40 and 20 pixels give 80.
        float num = 0f;
        foreach (DigNotice digNotice in notices)
        {
            if (digNotice == null)
            {
                continue;
            }
            if (digNotice.textView == null)
            {
                continue;
            }
            num += digNotice.textView.RealRect.height;
        }
        return num;
    }

    /// <summary>
    /// With isFree, releases each loaded prize icon by name and clears its reference; otherwise
    /// loads a 60×60 icon for every prize that has an icon name.
    /// </summary>
    private void LoadPropIcon(bool isFree)
    {
        if (this.digProps == null)
        {
            return;
        }
        if (isFree)
        {
            foreach (DigWuPin pro in this.digProps)
            {
                if (pro.icon != null)
                {
                    Resource.FreeIcon(pro.strIcon);
                    pro.icon = null;
                }
            }
        }
        else
        {
            foreach (DigWuPin pro2 in this.digProps)
            {
                if (pro2.strIcon != null)
                {
                    pro2.icon = Resource.GetIcon(pro2.strIcon, 60, 60, false, false);
                }
            }
        }
    }

    /// <summary>
    /// Also switches both notice slides, so the lists stop responding to input when focus is lost.
    /// It needs Init to have run first.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
        otherDigNoticeSlide.Enable = ok;
        selfDigNoticeSlide.Enable = ok;
    }

    /// <summary>
    /// The panel never reports a clicked button through this interface; it always returns 0.
    /// </summary>
    public int CurrentClickButton()
    {
        return 0;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }

    public GuiData GetGUIData()
    {
        return gdata;
    }

    /// <summary>
    /// Number-pad callbacks for sending flowers to the stored player. The upper limit comes from
    /// the package manager for SocialManager.FlowerPropID, and the lower limit is 0.
    /// </summary>
    private class FlowerNumPadEvent : INumPadEvent
    {
        SocialBody social_body;

        public FlowerNumPadEvent(SocialBody social_body)
        {
            this.social_body = social_body;
        }


        #region INumPadEvent 成员

        public int CalculationMax()
        {
            return Control.packageManager.GetPropsMoneyCountByID(SocialManager.FlowerPropID, 1);
        }

        public int CalculationMin()
        {
            return 0;
        }

        /// <summary>
        /// Sends only a positive amount, cast to short, and closes the pad whether or not anything
        /// is sent.
        /// </summary>
        public void ProcessOK(int inputNum)
        {
            if (inputNum > 0)
            {
                SocialManager.SendFlower(true, social_body.id, (short)inputNum, null);
            }
            Control.guiManager.CloseGUI(GUIDef.GUI_NumberPadGUI);
        }

        public void ProcessCancel()
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_NumberPadGUI);
        }

        #endregion

    }
}

/*
 * Shows a scrollable grid of cross-server activity entrances, four to a row, where selecting a
 * tile opens an animated info panel with its description and rewards. InitPlayEntrance builds a
 * fixed list of five entries and computes the scrollable height. Action turns slider input into a
 * vertical offset, and ShowWindow draws every tile at that offset, shifting later tiles to make
 * room for the panel. Clicks on tiles and reward icons go through GUIEvent. The first click on a
 * tile selects it, and a second click on the same tile opens its screen or shows a level or
 * not-open tip.
 */
using UnityEngine;
using System.Collections.Generic;

public class KuaFuEntranceGUI : IGUI
{
    /// <summary>
    /// One tile in the grid, holding its display name, icon, level gate, description text, reward
    /// list and the screen that a confirmed click opens.
    /// </summary>
    class KuaFuEntrance
    {
        public int id;
        public string strName;
        public string strIcon;
        public Texture2D texIcon;
        /// <summary>
        /// A negative value marks the entrance as not open yet, so it is drawn grey with a
        /// stay-tuned overlay. Otherwise it is the minimum player level needed to enter.
        /// </summary>
        public int iNeedLevel;   
        public string strDes;
        public Reward[] aRewards; 
        /// <summary>
        /// Passed to guiManager.OpenGUI when a selected, unlocked tile is clicked a second time.
        /// </summary>
        public IGUI openGUI;
    }

    private GUIResource guiRes = null;
    private GuiData gdata;
    private SliderControl sliderControl = null;
    //滚动条位置
    private float fSliderY = 0;
    //界面总高度
    private float fTotalHeight = 0;
    private int iPerLine = 4;   //每行显示四个
    //当前选定的
    private int iCurSelectIndex = -1;
    //即将选定的
    private int iWanToSelectIndex = -1;
    //当前的奖励
    private Reward curSelectReward;
    //跨服列表
    private List<KuaFuEntrance> listKuaFuEntrance;
    /// <summary>
    /// Entry that GUIEvent acts on when the Do event arrives. It is set on every tile click,
    /// together with iWanToSelectIndex.
    /// </summary>
    private KuaFuEntrance curSelectEntrance;

    /// <summary>
    /// Current drawn height of the selected tile's info panel. It grows each frame up to the full
    /// rect height and is reset to 0 whenever the selection changes, which replays the opening
    /// animation.
    /// </summary>
    private float fCurInfoBGHeight;

    public KuaFuEntranceGUI()
    {   
    }

    /// <summary>
    /// Registers guiRes with the GUI manager, so it is only meaningful after Init has created
    /// guiRes.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// Builds the window data from the layout resource, creates the slider and then the entrance
    /// list. InitPlayEntrance comes last because it reads guiRes rects to compute the total height.
    /// </summary>
    public void Init()
    {
        gdata  = new GuiData();
        gdata.isShow = false;
        gdata.id = UIID.KuaFuEntranceGUI;
        guiRes = new GUIResource("KuaFuEntranceGUI",true,-1,-1);
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        // The slider area is in screen space, so the window origin is added to the list rect,
        // which is relative to the window.
        Rect rectSlider = new Rect(gdata.x + guiRes.rects[RectID.rectPlayEntrance].x, gdata.y + guiRes.rects[RectID.rectPlayEntrance].y,
            guiRes.rects[RectID.rectPlayEntrance].width, guiRes.rects[RectID.rectPlayEntrance].height);
        sliderControl = new SliderControl(rectSlider, Control.inputManager, gdata);
        InitPlayEntrance();
    }

    private void InitPlayEntrance()
    {
        // Five entries are built in display order, and list order decides their grid position
        // (index % iPerLine is the column).
        listKuaFuEntrance = new List<KuaFuEntrance>();
        KuaFuEntrance t = new KuaFuEntrance();
        listKuaFuEntrance.Add(t);
        t.id = 1;
        t.strName = S._("跨服邀战");
        t.strIcon = "UI_KF_yaozhan";
        t.texIcon = Resource.GetIcon(t.strIcon);
        t.iNeedLevel = 55;
        t.openGUI = new ShowInfoGUI(S._("TODO：打开跨服邀战界面"), null);
        t.strDes = S._("高手不寂寞，你可以跨服邀战，山外有山人外有人，你是棒棒哒啊！");
        //奖励
        t.aRewards = new Reward[4];
        // Every entrance gets four identical gold reward entries, and the info panel draws one
        // icon cell per array element.
        for(int i=0;i<t.aRewards.Length;++i)
        {
            t.aRewards[i] = new Reward();
            t.aRewards[i].iType = (int)RewardType.RewardTypeGold;
            t.aRewards[i].id = 1;
            t.aRewards[i].iNum = 9999;
            t.aRewards[i].strName = S._("金币");
            t.aRewards[i].strIcon = string.Empty;
            t.aRewards[i].texIcon = Resource.GetIcon(t.aRewards[i].strIcon);

            t.aRewards[i].iQuality = 1;
            t.aRewards[i].iPlayerLevel = 11;
            t.aRewards[i].strDes = S._("我是金币金币金币");
        }

        KuaFuEntrance t2 = new KuaFuEntrance();
        t2.id = 1;
        t2.strName = S._("跨服个人赛");
        t2.strIcon = "UI_KF_geren";
        t2.texIcon = Resource.GetIcon(t2.strIcon);
        t2.iNeedLevel = 55;
        t2.openGUI = new ShowInfoGUI(S._("TODO：打开跨服个人赛"), null);
        t2.strDes = S._("跨服个人竞技每周二的12:20-12:40开放！");
        //奖励
        t2.aRewards = new Reward[4];
        for (int i = 0; i < t2.aRewards.Length; ++i)
        {
            t2.aRewards[i] = new Reward();
            t2.aRewards[i].iType = (int)RewardType.RewardTypeGold;
            t2.aRewards[i].id = 1;
            t2.aRewards[i].iNum = 9999;
            t2.aRewards[i].strName = S._("金币");
            t2.aRewards[i].strIcon = string.Empty;
            t2.aRewards[i].texIcon = Resource.GetIcon(t2.aRewards[i].strIcon);

            t2.aRewards[i].iQuality = 1;
            t2.aRewards[i].iPlayerLevel = 11;
            t2.aRewards[i].strDes = S._("我是金币金币金币");
        }
        listKuaFuEntrance.Add(t2);

        KuaFuEntrance t3 = new KuaFuEntrance();
        t3.strName = S._("跨服组队赛");
        t3.strIcon = "UI_KF_zudui";
        t3.texIcon = Resource.GetIcon(t3.strIcon);
        t3.iNeedLevel = 55;
        t3.openGUI = new ShowInfoGUI(S._("TODO：打开跨服战队赛"), null);
        
        t3.strDes = S._("跨服战队竞技每周四的18:00-19:00开放！");
        //奖励
        t3.aRewards = new Reward[4];
        for (int i = 0; i < t3.aRewards.Length; ++i)
        {
            t3.aRewards[i] = new Reward();
            t3.aRewards[i].iType = (int)RewardType.RewardTypeGold;
            t3.aRewards[i].id = 1;
            t3.aRewards[i].iNum = 9999;
            t3.aRewards[i].strName = S._("金币");
            t3.aRewards[i].strIcon = string.Empty;
            t3.aRewards[i].texIcon = Resource.GetIcon(t3.aRewards[i].strIcon);

            t3.aRewards[i].iQuality = 1;
            t3.aRewards[i].iPlayerLevel = 11;
            t3.aRewards[i].strDes = S._("我是金币金币金币");
        }
        listKuaFuEntrance.Add(t3);

        KuaFuEntrance t4 = new KuaFuEntrance();
        t4.strName = S._("群龙盛宴");
        t4.strIcon = "UI_KF_gonghui";
        t4.texIcon = Resource.GetIcon(t4.strIcon);
        t4.iNeedLevel = 15;
        t4.openGUI = new ShowInfoGUI(S._("TODO：打开跨服公会赛"), null);
        t4.strDes = S._("跨服公会赛每周五的22:00-23:00开放！");
        //奖励
        t4.aRewards = new Reward[4];
        for (int i = 0; i < t4.aRewards.Length; ++i)
        {
            t4.aRewards[i] = new Reward();
            t4.aRewards[i].iType = (int)RewardType.RewardTypeGold;
            t4.aRewards[i].id = 1;
            t4.aRewards[i].iNum = 9999;
            t4.aRewards[i].strName = S._("金币");
            t4.aRewards[i].strIcon = string.Empty;
            t4.aRewards[i].texIcon = Resource.GetIcon(t4.aRewards[i].strIcon);

            t4.aRewards[i].iQuality = 1;
            t4.aRewards[i].iPlayerLevel = 11;
            t4.aRewards[i].strDes = S._("我是金币金币金币");
        }
        listKuaFuEntrance.Add(t4);

        KuaFuEntrance t5 = new KuaFuEntrance();
        t5.strName = S._("跨服阵营战");
        t5.strIcon = "UI_KF_zhenying";
        t5.texIcon = Resource.GetIcon(t5.strIcon);
        // -1 makes this entrance count as not open in both drawing and GUIEvent.
        t5.iNeedLevel = -1;
        t5.openGUI = new ShowInfoGUI(S._("TODO：打开跨服阵营战"), null);
        t5.strDes = S._("跨服阵营战每周六的22:00-23:00开放！");
        //奖励
        t5.aRewards = new Reward[4];
        for (int i = 0; i < t5.aRewards.Length; ++i)
        {
            t5.aRewards[i] = new Reward();
            t5.aRewards[i].iType = (int)RewardType.RewardTypeGold;
            t5.aRewards[i].id = 1;
            t5.aRewards[i].iNum = 9999;
            t5.aRewards[i].strName = S._("金币");
            t5.aRewards[i].strIcon = string.Empty;
            t5.aRewards[i].texIcon = Resource.GetIcon(t5.aRewards[i].strIcon);

            t5.aRewards[i].iQuality = 1;
            t5.aRewards[i].iPlayerLevel = 11;
            t5.aRewards[i].strDes = S._("我是金币金币金币");
        }
        listKuaFuEntrance.Add(t5);
        //计算总高度，使列表可以滚动
        int iRowNum = (int)UnityEngine.Mathf.Ceil((float)listKuaFuEntrance.Count / (float)iPerLine);
        //多了一行空白的
        iRowNum += 1;
        // Height spans the rows plus the offset of the first tile rect from the list origin. With
        // five entries and four per line, ceil(5/4)=2 rows, plus one extra gives 3, so the height
        // is 3 × rects[11].height + (rects[11].y − list y).
        fTotalHeight = iRowNum * guiRes.rects[11].height + (guiRes.rects[11].y - guiRes.rects[RectID.rectPlayEntrance].y);
    }

    /// <summary>
    /// Called from Close. It drops the window data, releases the layout resource and entrance
    /// icons, and leaves the entrance list itself in place.
    /// </summary>
    private void Free()
    {
        gdata = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        sliderControl = null;
        FreeIcons();
    }

    public void Open()
    {
        gdata.isShow = true;
    }

    public void Close()
    {
        Free();
    }

    /// <summary>
    /// Only the focused window scrolls. The slider returns the new group offset from the full
    /// content height, and ShowWindow reads it on the next draw.
    /// </summary>
    public void Action()
    {
        if (gdata == null || !gdata.isFocus)
            return;
        if (sliderControl != null)
        {
            fSliderY = sliderControl.SliderUpDown(fTotalHeight);
        }
    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            // All rects in guiRes are relative to the window, so drawing inside this group keeps
            // them in place wherever the window sits.
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            ShowWindow(gdata.id);
            GUI.EndGroup();
        }
    }

    private void ShowWindow(int iWindowID)
    {
        // Returning right after the close event skips drawing the rest of the window for this
        // frame.
        if (GUI.Button(guiRes.rects[RectID.rectReturnButton],string.Empty,CommonStyle.returnButtonStyle))
        {
            GUIEvent((int)GUIEventType.GUIEventClose);
            return;
        }

        GUI.DrawTexture(guiRes.rects[RectID.rectBannerBg], guiRes.images[ImageID.imageBannerBg]);

        Graphics.DrawTextureWithPixBorder(guiRes.rects[RectID.rectTopBg],guiRes.images[ImageID.imageTopBg],CommonConst.TopBgPix);
        GUI.DrawTexture(guiRes.rects[RectID.rectWindowTitle], guiRes.images[ImageID.imageWindowTitle]);
        GUI.Label(guiRes.rects[RectID.rectWindowTitleText], S._("跨服"), CommonText.str24middleStyles[0]);

        if (listKuaFuEntrance != null)
        {
            // The outer group clips to the list area, and the inner group is shifted by fSliderY
            // to scroll content of height fTotalHeight.
            GUI.BeginGroup(guiRes.rects[RectID.rectPlayEntrance]);
            GUI.BeginGroup(new Rect(0, fSliderY, guiRes.rects[RectID.rectPlayEntrance].width, fTotalHeight));
            for (int i = 0; i < listKuaFuEntrance.Count; ++i)
            {
                if (listKuaFuEntrance[i] == null)
                    continue;
                // Tile rects are stored in window coordinates, so subtracting the list rect origin
                // converts them into the inner group's coordinates.
                float fx = 0;   //用于说需要加上的横坐标偏移 
                float fy = 0;
                // Once a tile is selected, every tile at least one full row after it is placed as
                // if its index were one higher. This frees a slot for the selected tile's info
                // panel.
                if (iCurSelectIndex != -1 &&  i >= iCurSelectIndex + iPerLine)
                {
                    //从下一行开始  
                    fx = -guiRes.rects[RectID.rectPlayEntrance].x + ((i + 1) % iPerLine) * guiRes.rects[11].width;
                    // With four per line, selection at 0 and i=4, i+1=5 gives column 5%4=1 and row
                    // (5−1)/4=1, so tile 4 moves from column 0 to column 1 of the second row.
                    fy = -guiRes.rects[RectID.rectPlayEntrance].y + ((i + 1 - (i + 1)%iPerLine) / iPerLine) * guiRes.rects[11].height;
                }
                else
                {
                    //从当前行开始
                    fx = -guiRes.rects[RectID.rectPlayEntrance].x + (i % iPerLine) * guiRes.rects[11].width;
                    fy = -guiRes.rects[RectID.rectPlayEntrance].y + ((i - i % iPerLine) / iPerLine) * guiRes.rects[11].height;
                }
                if (iCurSelectIndex == i)
                {
                    // Growth per frame is deltaTime × twice the full height, so the panel reaches
                    // full height in about half a second.
                    if (fCurInfoBGHeight < guiRes.rects[RectID.rectCurSelectInfoBG].height)
                    {
                        fCurInfoBGHeight += UnityEngine.Time.deltaTime * guiRes.rects[RectID.rectCurSelectInfoBG].height * 2;
                    }
                    
                    // The panel rect is tied to the selected tile's offset, and its animated
                    // height is used both for the bordered background and for the clipping group.
                    Rect rectInfoBG = new Rect(guiRes.rects[RectID.rectCurSelectInfoBG].x + fx, guiRes.rects[RectID.rectCurSelectInfoBG].y + fy,
                        guiRes.rects[RectID.rectCurSelectInfoBG].width, fCurInfoBGHeight);
                    Graphics.DrawTextureWithPixBorder(rectInfoBG, guiRes.images[ImageID.imageCurSelectInfoBG], 10);
                    GUI.BeginGroup(rectInfoBG);
                    // Inside the panel group, coordinates are relative to the panel, so
                    // rectInfoBG.x and y are subtracted from the tile-shifted positions.
                    GUI.Label(new Rect(guiRes.rects[RectID.rectInfoText].x + fx - rectInfoBG.x, guiRes.rects[RectID.rectInfoText].y + fy - rectInfoBG.y,
                        guiRes.rects[RectID.rectInfoText].width, guiRes.rects[RectID.rectInfoText].height), listKuaFuEntrance[i].strDes, CommonText.str20upperleftStyles[10]);
                    //奖励
                    if (listKuaFuEntrance[i].aRewards != null && listKuaFuEntrance[i].aRewards.Length > 0 )
                    {
                        GUI.Label(new Rect(guiRes.rects[RectID.rectRewardText].x + fx - rectInfoBG.x, guiRes.rects[RectID.rectRewardText].y + fy - rectInfoBG.y,
                            guiRes.rects[RectID.rectRewardText].width, guiRes.rects[RectID.rectRewardText].height), S._("可能获得奖励"),CommonText.str20middleStyles[5]);
                        //每个有战一格
                        for (int n = 0; n < listKuaFuEntrance[i].aRewards.Length; ++n)
                        {
                            if (listKuaFuEntrance[i].aRewards[n] == null)
                                continue;
                            // Reward cells sit side by side, each shifted by the width of the
                            // reward icon background rect. Reward n starts at n × that width.
                            Rect rectR = new Rect(guiRes.rects[RectID.rectRewardIcon].x + fx - rectInfoBG.x + n * (guiRes.rects[RectID.rectRewardIconBG].width),
                                guiRes.rects[RectID.rectRewardIcon].y + fy - rectInfoBG.y, guiRes.rects[RectID.rectRewardIcon].width, guiRes.rects[RectID.rectRewardIcon].height);
                            Graphics.DrawRewardInfo(rectR, listKuaFuEntrance[i].aRewards[n]);
                            // A press only counts when the slider reports a click, so releasing a
                            // scroll drag over an icon does not open the reward preview.
                            if (GUI.Button(rectR, string.Empty, CommonStyle.rectEmptyButtonStyle) && sliderControl.IsClick)
                            {
                                curSelectReward = listKuaFuEntrance[i].aRewards[n];
                                GUIEvent((int)GUIEventType.GUIEventViewReward);
                            }
                        }
                    }
                    GUI.EndGroup();
                }
                GUI.DrawTexture(new Rect(guiRes.rects[RectID.rectPlayEntranceBG].x + fx, guiRes.rects[RectID.rectPlayEntranceBG].y + fy,
                    guiRes.rects[RectID.rectPlayEntranceBG].width, guiRes.rects[RectID.rectPlayEntranceBG].height), guiRes.images[ImageID.imagePlayEntranceBG]);
                //图标
                Rect rectIcon = new Rect(guiRes.rects[RectID.rectPlayEntranceBG].x + fx, guiRes.rects[RectID.rectPlayEntranceBG].y + fy,
                    guiRes.rects[RectID.rectPlayEntranceBG].width, guiRes.rects[RectID.rectPlayEntranceBG].height);
                if (listKuaFuEntrance[i].texIcon != null)
                {
                    // The icon is greyed both for entrances that are not open and for those above
                    // the player's level.
                    if (listKuaFuEntrance[i].iNeedLevel < 0 || listKuaFuEntrance[i].iNeedLevel > PlayerManager.player.iLevel)
                    {
                        Graphics.DrawGrayTexture(rectIcon, listKuaFuEntrance[i].texIcon);
                    }
                    else
                    {
                        GUI.DrawTexture(rectIcon, listKuaFuEntrance[i].texIcon);
                    }
                }
                // The lock overlay shares one rect for both the not-open label and the
                // level-requirement label.
                Rect rectLock = new Rect(guiRes.rects[RectID.rectNoOpenTip].x + fx, guiRes.rects[RectID.rectNoOpenTip].y + fy,
                                  guiRes.rects[RectID.rectNoOpenTip].width, guiRes.rects[RectID.rectNoOpenTip].height);
                if (listKuaFuEntrance[i].iNeedLevel < 0 )
                {
                    FadeInOut.DrawAlpha(rectLock, -1);
                    GUI.Label(rectLock, S._("敬请期待"), CommonText.str20middleStyles[(int)CsColor.Red]);
                }
                if (listKuaFuEntrance[i].iNeedLevel > PlayerManager.player.iLevel)
                {
                    FadeInOut.DrawAlpha(rectLock, -1);
                    GUI.Label(rectLock,string.Format( S._("角色<color={0}>{1}级</color>开启"),CommonText.strTextColors[(int)CsColor.Red] ,listKuaFuEntrance[i].iNeedLevel), CommonText.str20middleStyles[0]);
                }
                //文字
                GUI.Label(new Rect(guiRes.rects[RectID.rectTextBg].x + fx, guiRes.rects[RectID.rectTextBg].y + fy,
                    guiRes.rects[RectID.rectTextBg].width, guiRes.rects[RectID.rectTextBg].height), listKuaFuEntrance[i].strName, CommonText.str20middleStyles[0]);
                //按钮
                if (GUI.Button(rectIcon, string.Empty, CommonStyle.circleEmptyButtonStyle) && sliderControl.IsClick)
                {
                    iWanToSelectIndex = i;
                    curSelectEntrance = listKuaFuEntrance[i];
                    GUIEvent((int)GUIEventType.GUIEventDo);
                }
                if (iCurSelectIndex == i) //点进入
                {
                    GUI.DrawTexture(rectIcon, CommonTexture2.SelectFrameCircle);
                    // The enter hint is only drawn on the selected tile when the player meets the
                    // level gate. The text is drawn at −1 and +1 offsets in a dark style under a
                    // yellow copy, giving an outlined look.
                    if (listKuaFuEntrance[i].iNeedLevel >= 0 && listKuaFuEntrance[i].iNeedLevel <= PlayerManager.player.iLevel)
                    {
                        GUI.Label(new Rect(rectIcon.x - 1, rectIcon.y - 1, rectIcon.width, rectIcon.height), S._("点击进入"), CommonText.str30middleStyles[(int)CsColor.BlackWhite]);
                        GUI.Label(new Rect(rectIcon.x + 1, rectIcon.y + 1, rectIcon.width, rectIcon.height), S._("点击进入"), CommonText.str30middleStyles[(int)CsColor.BlackWhite]);
                        GUI.Label(rectIcon, S._("点击进入"), CommonText.str30middleStyles[(int)CsColor.Yellow]);
                    }
                }   
            }

            GUI.EndGroup();
            GUI.EndGroup();
            //滚动
            if (sliderControl != null)
            {
                // Arrow and shade drawing happen after both groups end, so they use unscrolled
                // window coordinates.
                sliderControl.DrawFlashingArrow();
            }
            if (sliderControl.isNeedDrawTopShade)
                GUI.DrawTexture(guiRes.rects[RectID.rectTopShade], guiRes.images[ImageID.imageTopShade]);
            if (sliderControl.isNeedDrawEndShade)
                GUI.DrawTexture(guiRes.rects[RectID.rectGoldLineBottom], guiRes.images[ImageID.imageGoldLineBottom]);
        }
    }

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
    /// The event type is recorded on the manager before the focus and input check, so it is set
    /// even when the event is then ignored.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;
        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }
        switch (eventType)
        {
            case (int)GUIEventType.GUIEventClose:
                Control.guiManager.CloseGUI(UIID.KuaFuEntranceGUI);
                break;
            case (int)GUIEventType.GUIEventDo:
                // A click on a tile other than the selected one only selects it and restarts the
                // panel animation. A click on the already selected tile tries to enter it.
                if (iWanToSelectIndex != iCurSelectIndex)
                {
                    //选择了，打开详细信息
                    iCurSelectIndex = iWanToSelectIndex;
                    fCurInfoBGHeight = 0;
                }
                else //真正进入
                {
                    // Not-open entrances and level-locked entrances each open a tip window instead
                    // of the entrance's screen.
                    if (curSelectEntrance.iNeedLevel < 0)
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2, string.Format(S._("{0}暂未开放，敬请期待！"), curSelectEntrance.strName), CommonText.textColors[(int)CsColor.Red]));
                    }
                    else if (curSelectEntrance.iNeedLevel <= PlayerManager.player.iLevel)
                    {
                        Control.guiManager.OpenGUI(curSelectEntrance.openGUI);
                    }
                    else
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2, string.Format(S._("角色达到{0}级开启"), curSelectEntrance.iNeedLevel), CommonText.textColors[(int)CsColor.Red]));
                    } 
                }
                break;
            //预览奖励
            case (int)GUIEventType.GUIEventViewReward:
                // curSelectReward was set by the reward icon button just before this event was
                // raised.
                Control.packageManager.ViewReward(curSelectReward);
                break;
            default:
                break;
        }
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
        if (sliderControl != null)
        {
            sliderControl.SetFoucs(ok);
        }
    }

    /// <summary>
    /// Icons are released by their stored name, and the texture reference is cleared so a later
    /// draw skips the icon instead of using a released texture.
    /// </summary>
    private void FreeIcons()
    {
        if (listKuaFuEntrance == null)
            return;
        for (int i = 0; i < listKuaFuEntrance.Count; ++i)
        {
            if (listKuaFuEntrance[i] == null)
                continue;
            Resource.FreeIcon(listKuaFuEntrance[i].strIcon);
            listKuaFuEntrance[i].texIcon = null;
        }
    }
}

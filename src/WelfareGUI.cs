/*
 * Runs a window that shows the welfare instances of the tab selected in Control.welfareManager as
 * cards in a horizontal strip that scrolls, with tab buttons, sweep and enter buttons, and a rules
 * popup. Init builds the window rect and a SliderControl, then moves the slider to the manager's
 * stored SelectIndex. Each Action pass reads the slider's horizontal offset into fStartX and works
 * out SelectIndex again from it. Draw uses the same fStartX to place the cards. Clicks go by
 * number to GUIEvent, which changes the manager's tab, starts entry into a zone or opens other
 * windows.
 */
using UnityEngine;

public class WelfareGUI : IGUI
{
    GuiData gData = null;
    GUIResource guiRes;
    
    /// <summary>
    /// Horizontal scroll offset of the card strip, written by Action and read by both
    /// RecalSelectIndex and DrawCrossings.
    /// </summary>
    float fStartX;
    SliderControl selectSlide;
    float fSelectSlideWidth;

    public WelfareGUI()
    {

    }

    public void Init()
    {
        gData = new GuiData();
        gData.isShow = false;
        gData.id = EGUIWindow.WindowID_Welfare;
        gData.isSingleUI = true;
        guiRes = new GUIResource("WelfareGUI", true, -1, -1);
        gData.x = (int)guiRes.ox;
        gData.y = (int)guiRes.oy;
        gData.width = guiRes.width;
        gData.height = guiRes.height;

        // The slider area is rects[16] moved from window space into screen space by adding the
        // window origin.
        Rect slideRect = new Rect(gData.x + guiRes.rects[16].x,
               gData.y + guiRes.rects[16].y,
               guiRes.rects[16].width,
               guiRes.rects[16].height);
        selectSlide = new SliderControl(slideRect, Control.inputManager, gData);
        // Scroll width is three card widths plus the viewport width minus one card; e.g. cards 200
        // wide in a 500-wide viewport give 600 + 300 = 900.
        fSelectSlideWidth = (guiRes.rects[17].width * 3) + (guiRes.rects[16].width - guiRes.rects[17].width);

        // Must run before the next line, which reads the SelectIndex this call prepares.
        Control.welfareManager.InitWelfareInfo(true);

        // Starts the strip scrolled to the stored card: SelectIndex 2 with cards 200 wide gives
        // -400.
        selectSlide.SetSlideValue = -guiRes.rects[17].width * Control.welfareManager.SelectIndex;
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Action()
    {
        // Scrolling and selection update only while the window is shown and focused; the null
        // check covers the state left by Close.
        if (gData == null || gData.isShow == false || gData.isFocus == false)
        {
            return;
        }

        if (selectSlide != null)
        {
            // The total strip width and the card width rects[17].width go to the slider, and the
            // offset it returns is kept in fStartX.
            fStartX = selectSlide.SliderLeftRight(fSelectSlideWidth, guiRes.rects[17].width, true);
            RecalSelectIndex();
        }
    }

    /// <summary>
    /// Picks the first card whose right edge, fStartX + width * (offset + 1), lies past the left
    /// edge of the card slot rects[3].x. With fStartX -450, width 200 and rects[3].x 20, offsets 0
    /// and 1 give -250 and -50, offset 2 gives 150, so SelectIndex becomes 2. If no card passes,
    /// including an empty list, SelectIndex keeps its old value.
    /// </summary>
    public void RecalSelectIndex()
    {
        int offset = 0;
        foreach (var pair in Control.welfareManager.GetCurTabZoneInfoEnumerator())
        {
            if (fStartX + (guiRes.rects[17].width * (offset + 1)) >
                guiRes.rects[3].x)
            {
                Control.welfareManager.SelectIndex = offset;
                break;
            }
            offset++;
        }
    }

    public void Draw()
    {
        if (gData != null && gData.isShow == true)
        {
            // The group makes every rect used in Window relative to the window origin.
            GUI.BeginGroup(new Rect(gData.x, gData.y, gData.width, gData.height));
            Window(gData.id);
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// Tab number offset sits offset widths to the right of rects[26]. Only tabs other than the
    /// current SelectTabIndex get a clickable button; the current tab is drawn with images[4]. A
    /// click returns before the label is drawn in that frame.
    /// </summary>
    void AddSelectCardBtn(int  offset, string name, GUIStyle style, int event_id)
    {
        Rect rect = guiRes.rects[26];

        Rect tabRect = new Rect(rect.x + (offset * rect.width), rect.y, rect.width, rect.height);
        if (offset != Control.welfareManager.SelectTabIndex)
        {
            GUI.DrawTexture(tabRect, guiRes.images[26]);
            if (GUI.Button(tabRect, string.Empty, GUIStyle.none))
            {
                GUIEvent(event_id);
                return;
            }
        }
        else
        {
            GUI.DrawTexture(tabRect, guiRes.images[4]);
        }

        MyGUI.Label(tabRect, name, CommonText.str24middleStyles[5]);
    }

    void Window(int windowId)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[1], guiRes.images[1], 10);
        // Each handled click returns at once, so nothing after it is drawn in the frame in which
        // the event, such as closing the window, took effect.
        if (GUI.Button(guiRes.rects[5], string.Empty, CommonStyle.returnButtonStyle))
        {
            GUIEvent(1);
            return;
        }

        //第一行标签
        {
            int offset = 0;
            foreach (var pair in Control.welfareManager.GetCurTabTypeInfoEnumerator())
            {
                // Tab event ids start at 2, matching GUIEvent cases 2 to 4 for the first three
                // tabs.
                AddSelectCardBtn(offset, pair.name, CommonStyle.selectionGridDownStyle, (2 + offset));
                offset++;
            }
        }

        //第二行标题
            string status_name = "0";
            WelfareZoneInfo wzinfo = Control.welfareManager.GetCurSelectZoneInfo();
            if (wzinfo != null)
            {
                // Remaining entries are sum_count minus count, e.g. 5 - 2 shows 3; with no
                // selected zone the text stays "0".
                status_name = string.Format("{0}", wzinfo.sum_count - wzinfo.count);
            }

        MyGUI.Label(guiRes.rects[12], S._("当日可进入次数：") + status_name, CommonText.str22rightStyles[5]);
        // Event 10 calls login_zone(1) and event 11, from the button below, calls login_zone(0)
        // for the selected zone.
        if (GUI.Button(guiRes.rects[15],string.Empty,CommonStyle.buttonStyle))
            {
                GUIEvent(10);
                return;
            }
            GUI.Label(guiRes.rects[15],S._("扫荡"),CommonText.str28middleStyles[5]);
        //guiRes.rects[14]按钮
        if (GUI.Button(guiRes.rects[14], string.Empty, CommonStyle.buttonStyle))
            {
                GUIEvent(11);
                return;
            }
            GUI.Label(guiRes.rects[14], S._("进入"), CommonText.str28middleStyles[5]);

        //滚动副本

        DrawCrossings();

        ////第三行 按钮
        GUI.DrawTexture(guiRes.rects[6], guiRes.images[6]);
        if (GUI.Button(guiRes.rects[6], string.Empty, GUIStyle.none))
        {
            GUIEvent(20);
            return;
        }

        ////第三行 按钮
        GUI.DrawTexture(guiRes.rects[7], guiRes.images[7]);
        if (GUI.Button(guiRes.rects[7], string.Empty, GUIStyle.none))
        {
            GUIEvent(21);
            return;
        }
    }

    Rect OffsetRect(Rect rect, Vector2 pos)
    {
        return new Rect(rect.x + pos.x, rect.y + pos.y, rect.width, rect.height);
    }

    void DrawCrossings()
    {
        // Rects are in window space. Subtracting rects[16].x moves them into the clipping group
        // that starts at rects[16], and fStartX adds the scroll offset. pos.x grows by one card
        // width per zone, so card n is drawn n widths to the right.
        Vector2 pos = new Vector2(fStartX - guiRes.rects[16].x, -guiRes.rects[3].y);

        GUI.BeginGroup(guiRes.rects[16]);

        WelfareType wtype = Control.welfareManager.GetCurSelectType();

        foreach (var pair in Control.welfareManager.GetCurTabZoneInfoEnumerator())
        {
            GUI.DrawTexture(OffsetRect(guiRes.rects[3], pos), wtype.icon);

            GUI.DrawTexture(OffsetRect(guiRes.rects[19], pos), guiRes.images[19]);
            // The offset grows with the number of digits in the level, e.g. level 45 with a digit
            // rect 12 wide gives 24.
            float offset = pair.level.ToString().Length * guiRes.rects[22].width;

            Rect r = OffsetRect(guiRes.rects[22], pos);

            Graphics.DrawBattleNumber(pair.level, 1, r.x + offset, r.y, r.width, r.height, CommonTexture2.NumberStyleCritDamage);

            GUI.DrawTexture(OffsetRect(guiRes.rects[25], pos), guiRes.images[25]);
            if (GUI.Button(OffsetRect(guiRes.rects[23], pos), string.Empty, CommonStyle.buttonStyle61))
            {
                GUIEvent(30);
                // Breaking stops the remaining cards from being drawn this frame, while
                // GUI.EndGroup below still runs, so the group stays balanced.
                break;
            }
            
            MyGUI.Label(OffsetRect(guiRes.rects[8], pos), S._("单个怪物掉落:"), CommonText.str18leftStyles[5]);
            // rewardShows[0] fills the drop slot and rewardShows[1] the best-record slot, so each
            // zone needs at least two entries.
            Graphics.DrawRewardInfo(OffsetRect(guiRes.rects[18], pos), pair.rewardShows[0],true);
            if (GUI.Button(OffsetRect(guiRes.rects[18], pos), string.Empty, GUIStyle.none))
            {
                Control.packageManager.ViewReward(pair.rewardShows[0]);
                break;
            }

            MyGUI.Label(OffsetRect(guiRes.rects[9], pos), S._("最佳记录:"), CommonText.str18leftStyles[5]);

            // With a best-record count of zero or less, the slot shows a text label in place of a
            // reward that can be viewed.
            if (pair.rewardShows[1].iNum > 0)
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[21], pos), guiRes.images[21]);
                Graphics.DrawRewardInfo(OffsetRect(guiRes.rects[20], pos), pair.rewardShows[1],true);
                if (GUI.Button(OffsetRect(guiRes.rects[20], pos), string.Empty, GUIStyle.none))
                {
                    Control.packageManager.ViewReward(pair.rewardShows[1]);
                    break;
                }
            }
            else
            {
                MyGUI.Label(OffsetRect(guiRes.rects[20], pos), S._("无"), CommonText.str18middleStyles[5]);
            }

            MyGUI.Label(OffsetRect(guiRes.rects[10], pos), S._("推荐战力:"), CommonText.str18leftStyles[5]);
            MyGUI.Label(OffsetRect(guiRes.rects[11], pos), string.Format("{0}", pair.fighting), CommonText.str18leftStyles[1]);
            
            pos.x += guiRes.rects[17].width;
        }

        GUI.EndGroup();
    }

    bool ChooseWelfareType(byte wtype)
    {
        // Refuses the tab when its required level is above the player's and shows a tip for 2
        // seconds; callers change SelectTabIndex only when this returns true.
        WelfareType wdata = Control.welfareManager.GetWelfareType(wtype);
        if (wdata.level > PlayerManager.player.iLevel)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, string.Format(S._("需要角色等级达到{0}级"), wdata.level), CommonText.textColors[7], false));
            return false;
        }
        return true;
    }

    public void GUIEvent(int eventType)
    {
        switch (eventType)
        {
            case 1:
                Control.guiManager.CloseGUI();
                break;
            case 2:
                if (ChooseWelfareType(0))
                {
                    Control.welfareManager.SelectTabIndex = 0;
                }
                break;
            case 3:
                if (ChooseWelfareType(1))
                {
                    Control.welfareManager.SelectTabIndex = 1;
                }
                break;
            case 4:
                if (ChooseWelfareType(2))
                {
                    Control.welfareManager.SelectTabIndex = 2;
                }
                break;
            case 10:
                login_zone(1);
                break;
            case 11:
                login_zone(0);
                break;
            case 30:
                // Seven rule lines are joined into one text that ExplainGUI shows.
                string rules = string.Format("{0}{1}{2}{3}{4}{5}{6}",
                    S._("1.福利副本包含金币、银币副本等\n"),
                    S._("2.每个福利副本均具有等级\n"),
                    S._("3.每个福利副本的单日完成次数相互独立\n"),
                    S._("4.于限定时间内击杀尽可能多的怪物，击杀的越多，角色所能获得的奖励越丰厚\n"),
                    S._("5.一次通关后，角色将可通过扫荡完成该等级的福利副本\n"),
                    S._("6.扫荡奖励将等于角色通关该副本的最好成绩\n"),
                    S._("7.进入副本攻略副本将有一定概率获得额外的掉落奖励"));
                Control.guiManager.OpenGUI(new ExplainGUI(rules, S._("福利副本规则"), 1f));
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Does nothing when the manager has no selected zone; login_type 1 comes from the sweep button
    /// and 0 from the enter button.
    /// </summary>
    public void login_zone(byte login_type)
    {
        WelfareZoneInfo wzinfo = Control.welfareManager.GetCurSelectZoneInfo();
        if (wzinfo != null)
        {
            Control.welfareManager.LoginZone(true, login_type, wzinfo.wtype, wzinfo.level);
        }
    }

    public void Open()
    {
        gData.isShow = true;
    }

    /// <summary>
    /// After Close gData is null, so Open or SetFoucs need a fresh Init, while Action and Draw just
    /// skip.
    /// </summary>
    public void Close()
    {
        gData.isShow = false;
        gData = null;
        guiRes.Free();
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
        return gData;
    }

    /// <summary>
    /// Focus is passed on to the slider as well.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        gData.isFocus = ok;
        selectSlide.SetFoucs(ok);
    } 
}

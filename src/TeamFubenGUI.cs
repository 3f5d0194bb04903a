/*
 * Drives the team dungeon window: it keeps a static list of checkpoint zones filled from server
 * messages, draws the zone tabs, a scrollable checkpoint list, the selected checkpoint's details
 * and award strip, and turns clicks into numbered GUIEvent actions. Static data outlives each
 * window instance, so Init either requests zone info from FubenManager or rebuilds from the cached
 * list, and Close frees textures and nulls gData so Draw and Action stop. The static update
 * methods locate a checkpoint by id across every zone and then change its fields or the shared
 * daily counters. InitEnterTime recomputes remaining entries and purchases from VIP permissions
 * and the used and bought counts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ComponentEngine;

public class TeamFubenGUI : IGUI
{
    /// <summary>
    /// Null after Close; Draw and Action test it so a closed instance draws and handles nothing.
    /// </summary>
    private GuiData gData;
    private GUIResource guiRes;

    /// <summary>
    /// Tab captions, kept in the same order as zoneDatas so a SelectionGrid index is also a
    /// zoneDatas index.
    /// </summary>
    private static string[] ShowNames;
    /// <summary>
    /// Entries used today, taken from InitTeamZoneInfo and raised by ReduceEnterTime.
    /// </summary>
    private static int iHadEnterTime;

    private static int iHadBuyTime;
    /// <summary>
    /// Entries left today, set by InitEnterTime and clamped to zero or more, so a value of 0 means
    /// none are left.
    /// </summary>
    private static int iSurplusTime = 5;

    public static int iIngotForBuy = 5;
    private static int iTimeByBuy;

    /// <summary>
    /// Purchases left today, set by InitEnterTime; ShowBuyQuestion offers a purchase only while it
    /// is above zero.
    /// </summary>
    private static int iSurplusBuyTime;

    /// <summary>
    /// Index into EnumManager.strEnumEconomicValue that ShowBuyQuestion uses to name the currency
    /// of a purchase.
    /// </summary>
    public static int bTypeForBuyTime;

    /// <summary>
    /// Price of one purchase, shown in the ShowBuyQuestion prompt.
    /// </summary>
    public static int iValueForBuyTime;
    private static int iCurrVipLevel;

    private enum ZoneType
    {
        elite,
        diffic
    }

    /// <summary>
    /// One tab of checkpoints together with its own selected row and list scroll offset, so
    /// switching tabs keeps each tab's position.
    /// </summary>
    private class ZoneData
    {
        public TeamFubenGUI.ZoneType zt;
		
        public List<CheckpointData> datas;
		
        /// <summary>
        /// Selected row in datas; starts at -1 and is set to 0 by SelectLastCrossing or to the
        /// clicked row in DrawCrossings.
        /// </summary>
        public int iSel;
		
        /// <summary>
        /// Vertical scroll offset of the checkpoint list, written by Action from zoneSlide and used
        /// as the inner group origin in DrawCrossings.
        /// </summary>
        public float fStartY;
		
        public ZoneData()
        {
            this.fStartY = 0f;
            this.iSel = -1;
        }
    }
	
    /// <summary>
    /// Shared by every instance and every static handler; null until InitTeamZoneInfo runs and
    /// again after ClearTeamZoneInfo.
    /// </summary>
    private static List<TeamFubenGUI.ZoneData> zoneDatas;
    /// <summary>
    /// Index of the shown tab, or -1 when none is chosen; Window draws nothing past the header
    /// while it is -1.
    /// </summary>
    private static int iSelTab = -1;
    private SliderControl zoneSlide;
    private SliderControl awardSlide;
    /// <summary>
    /// Horizontal scroll offset of the random award strip, written by Action and read as the inner
    /// group origin in DrawSelectCrossing.
    /// </summary>
    private float fawardStartX;
    /// <summary>
    /// Reward remembered from the last award click so that GUIEvent(7) can open its view.
    /// </summary>
    private Reward clickAward;

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(this.guiRes);
    }

    /// <summary>
    /// Returns the recommended fighting power of the checkpoint with this id, or -1 when no zone
    /// data is loaded or the id is not found; the value stays at its default until detail info has
    /// been read for that checkpoint.
    /// </summary>
    public static int GetFighting(int checkpoint)
    {
        if (TeamFubenGUI.zoneDatas == null)
        {
            return -1;
        }
        foreach (TeamFubenGUI.ZoneData zone in TeamFubenGUI.zoneDatas)
        {
            foreach (CheckpointData entry in zone.datas)
            {
                if (entry.iCheckPointId == checkpoint)
                {
                    return entry.iFighting;
                }
            }
        }
        return -1;
    }
	
    /// <summary>
    /// Builds the window from the "TeamFubenGUI" layout; rects[36] is the clip area of the
    /// checkpoint list and rects[7] the clip area of the award strip, each offset by the window
    /// origin for its slider. With no cached zones it asks FubenManager for them, otherwise it
    /// rebuilds from the cache with InitInfo(false) so the earlier tab and row stay selected.
    /// </summary>
    public void Init()
    {
        this.gData = new GuiData();
        this.gData.isShow = false;
        this.gData.id = GUIDef.GUI_TeamFubenGUI;
        this.gData.isSingleUI = true;
        this.guiRes = new GUIResource("TeamFubenGUI", true, -1, -1);
        this.gData.x = (int)this.guiRes.ox;
        this.gData.y = (int)this.guiRes.oy;
        this.gData.width = this.guiRes.width;
        this.gData.height = this.guiRes.height;
        Rect rClipInRect = new Rect(this.gData.x + this.guiRes.rects[36].x, this.gData.y + this.guiRes.rects[36].y, this.guiRes.rects[36].width, this.guiRes.rects[36].height);
        this.zoneSlide = new SliderControl(rClipInRect, Control.inputManager, this.gData);
        this.zoneSlide.SlideToTop();
        rClipInRect = new Rect(this.gData.x + this.guiRes.rects[7].x, this.gData.y + this.guiRes.rects[7].y, this.guiRes.rects[7].width, this.guiRes.rects[7].height);
        this.awardSlide = new SliderControl(rClipInRect, Control.inputManager, this.gData);
        this.awardSlide.SlideToTop();
        if (TeamFubenGUI.zoneDatas == null)
        {
            FubenManager.HandleInitTeamzoneInfo(true, null);
        }
        else
        {
            this.InitInfo(false);
        }
    }
	
    public void Open()
    {
        this.gData.isShow = true;
    }
	
    /// <summary>
    /// FreeIcons runs before the fields are cleared; the static zone data itself is kept for the
    /// next Init.
    /// </summary>
    public void Close()
    {
        this.FreeIcons();
        this.gData.isShow = false;
        this.gData = null;
        this.guiRes.Free();
        this.zoneSlide = null;
        this.awardSlide = null;
    }
	
    /// <summary>
    /// Each frame, feeds input to the sliders while the window is shown, focused and has zones. The
    /// list slider receives the content height as row count times the row height rects[31].height,
    /// so 4 rows of 100 give 400, and its result is saved in the current tab's fStartY. The award
    /// slider runs only after the selected checkpoint's detail info has arrived and it has random
    /// awards.
    /// </summary>
    public void Action()
    {
        if (this.gData == null || !this.gData.isShow || !this.gData.isFocus || TeamFubenGUI.zoneDatas == null || TeamFubenGUI.zoneDatas.Count == 0)
        {
            return;
        }
        TeamFubenGUI.zoneDatas[TeamFubenGUI.iSelTab].fStartY = this.zoneSlide.SliderUpDown(TeamFubenGUI.zoneDatas[TeamFubenGUI.iSelTab].datas.Count * this.guiRes.rects[31].height, this.guiRes.rects[31].height, true);
        TeamFubenGUI.ZoneData zoneData = TeamFubenGUI.zoneDatas[TeamFubenGUI.iSelTab];
        if (zoneData.datas[zoneData.iSel] != null && zoneData.datas[zoneData.iSel].hadGetIndetailInfo && zoneData.datas[zoneData.iSel].finishAward.Length > 0)
        {
            this.fawardStartX = this.awardSlide.SliderLeftRight(zoneData.datas[zoneData.iSel].finishAward.Length * this.guiRes.rects[60].width, this.guiRes.rects[60].width, true);
        }
    }
	
    /// <summary>
    /// Draws everything inside a group at the window origin, so the layout rects passed to Window
    /// are relative to the window.
    /// </summary>
    public void Draw()
    {
        if (this.gData == null || !this.gData.isShow)
        {
            return;
        }
        GUI.BeginGroup(new Rect(this.gData.x, this.gData.y, this.gData.width, this.gData.height));
        this.Window(this.gData.id);
        GUI.EndGroup();
    }
	
    /// <summary>
    /// Pressing the return button closes the window through GUIEvent(1), and the method returns at
    /// once so nothing else is drawn on that frame.
    /// </summary>
    private void Window(int windowId)
    {
        if (GUI.Button(this.guiRes.rects[2], string.Empty, CommonStyle.returnButtonStyle))
        {
            this.GUIEvent(1);
            return;
        }
        GUI.Label(this.guiRes.rects[76], S._("团队副本"), CommonText.str30leftStyles[0]);
        Graphics.DrawTextureWithPixBorder(this.guiRes.rects[3], this.guiRes.images[3], 10);
        if (TeamFubenGUI.zoneDatas == null || TeamFubenGUI.zoneDatas.Count == 0)
        {
            return;
        }
        if (TeamFubenGUI.iSelTab == -1)
        {
            return;
        }
        // One column of tabs; the grid height is one tab height from rects[68] times the number of
        // zones, so each zone gets one tab.
        int num = MyGUI.SelectionGrid(new Rect(this.guiRes.rects[68].x, this.guiRes.rects[68].y, this.guiRes.rects[68].width, this.guiRes.rects[68].height * TeamFubenGUI.zoneDatas.Count), TeamFubenGUI.iSelTab, TeamFubenGUI.ShowNames, 1, CommonStyle.buttonStyle3, default(Color));
        // iSelTab is set before GUIEvent(2) because InitSelectCrossion reads it to choose the
        // checkpoint to load, and the award strip scrolls back to the start for the new tab.
        if (num != TeamFubenGUI.iSelTab)
        {
            this.awardSlide.SlideToTop();
            TeamFubenGUI.iSelTab = num;
            this.GUIEvent(2);
        }
        this.DrawCrossings();
        this.DrawSelectCrossing();
        GUI.DrawTexture(this.guiRes.rects[37], this.guiRes.images[37]);
        GUI.Label(this.guiRes.rects[73], S._("本日可进入次数："), CommonText.str22middleStyles[0]);
        GUI.DrawTexture(this.guiRes.rects[38], this.guiRes.images[38]);
        // Shows the remaining entry count; the add button beside it opens the purchase prompt
        // through GUIEvent(4).
        GUI.Label(this.guiRes.rects[75], TeamFubenGUI.iSurplusTime.ToString(), CommonText.str24middleStyles[0]);
        if (GUI.Button(this.guiRes.rects[39], string.Empty, CommonStyle.addButtonCircleStyle))
        {
            this.GUIEvent(4);
        }
    }
	
    private Rect OffsetRect(Rect rect, Vector2 pos)
    {
        return new Rect(rect.x + pos.x, rect.y + pos.y, rect.width, rect.height);
    }
	
    /// <summary>
    /// Draws the details panel for the current tab's selected row. Text fields are shown only once
    /// detail info has arrived through InitCheckpointIndetailInfoData; until then the method
    /// returns after drawing the background.
    /// </summary>
    private void DrawSelectCrossing()
    {
        GUI.DrawTexture(this.guiRes.rects[40], this.guiRes.images[74]);
        CheckpointData checkpointData = TeamFubenGUI.zoneDatas[TeamFubenGUI.iSelTab].datas[TeamFubenGUI.zoneDatas[TeamFubenGUI.iSelTab].iSel];
        if (!checkpointData.hadGetIndetailInfo)
        {
            return;
        }
        GUI.Label(this.guiRes.rects[41], string.Format(S._("推荐战力：{0}"), string.Format("<color={0}>{1}</color>", CommonText.strTextColors[10], checkpointData.iFighting.ToString())), CommonText.str20leftStyles[14]);
        GUI.Label(this.guiRes.rects[43], string.Format(S._("副本难度：{0}"), string.Format("<color={0}>{1}</color>", CommonText.strTextColors[10], checkpointData.strDifficult)), CommonText.str20leftStyles[14]);
        GUI.Label(this.guiRes.rects[44], string.Format(S._("消耗体力：{0}"), string.Format("<color={0}>{1}</color>", CommonText.strTextColors[10], checkpointData.iSpentTili.ToString())), CommonText.str20leftStyles[14]);
        GUI.Label(this.guiRes.rects[45], string.Format(S._("限定时间：{0}"), string.Format("<color={0}>{1}</color>", CommonText.strTextColors[10], checkpointData.strLimitTime)), CommonText.str20leftStyles[14]);
        GUI.Label(this.guiRes.rects[46], string.Format(S._("通关条件：{0}"), string.Format("<color={0}>{1}</color>", CommonText.strTextColors[10], checkpointData.strFinish)), CommonText.str20leftStyles[14]);
        GUI.DrawTexture(this.guiRes.rects[53], this.guiRes.images[53]);
        GUI.DrawTexture(this.guiRes.rects[55], this.guiRes.images[53]);
        GUI.Label(this.guiRes.rects[57], S._("首通奖励"), CommonText.str16middleStyles[0]);
        // Only the first first-clear reward is drawn. The extra texture on it is drawn when the
        // checkpoint has any appraisal above zero.
        if (checkpointData.firstFinishAward != null && checkpointData.firstFinishAward.Length > 0)
        {
            Graphics.DrawRewardInfo(this.guiRes.rects[59], checkpointData.firstFinishAward[0], true);
            if (GUI.Button(this.guiRes.rects[59], string.Empty, GUIStyle.none))
            {
                this.clickAward = checkpointData.firstFinishAward[0];
                this.GUIEvent(7);
            }
            if (checkpointData.iAppraisal > 0)
            {
                GUI.DrawTexture(this.guiRes.rects[79], this.guiRes.images[79]);
            }
        }
        GUI.DrawTexture(this.guiRes.rects[63], this.guiRes.images[53]);
        GUI.DrawTexture(this.guiRes.rects[56], this.guiRes.images[53]);
        GUI.Label(this.guiRes.rects[58], S._("随机奖励 "), CommonText.str16middleStyles[0]);
        // Two nested groups build the strip: the outer one clips to rects[7] and the inner one
        // slides left or right by fawardStartX, with a width of one slot from rects[60] per
        // reward.
        if (checkpointData.finishAward != null && checkpointData.finishAward.Length > 0)
        {
            GUI.BeginGroup(this.guiRes.rects[7]);
            GUI.BeginGroup(new Rect(this.fawardStartX, 0f, this.guiRes.rects[60].width * checkpointData.finishAward.Length, this.guiRes.rects[60].height));
            for (int i = 0; i < checkpointData.finishAward.Length; i++)
            {
                // The x position subtracts the origin of the clip group, so
                // each item is placed relative to the scrolled strip and spaced one slot width
                // apart.
                Rect rect = new Rect(this.guiRes.rects[60].x - this.guiRes.rects[7].x + i * this.guiRes.rects[60].width, this.guiRes.rects[60].y - this.guiRes.rects[7].y, this.guiRes.rects[60].width, this.guiRes.rects[60].height);
                Graphics.DrawRewardInfo(rect, checkpointData.finishAward[i], true);
                // A click counts only when awardSlide reports IsClick, so dragging the strip does
                // not open a reward.
                if (GUI.Button(rect, string.Empty, GUIStyle.none) && this.awardSlide.IsClick)
                {
                    this.clickAward = checkpointData.finishAward[i];
                    this.GUIEvent(7);
                }
            }
            GUI.EndGroup();
            GUI.EndGroup();
        }
        // State 2 is the state CanEnterCrossing rejects; the single and team buttons are then
        // drawn as grey textures with labels and cannot be pressed, and the method returns.
        if (checkpointData.state == 2)
        {
            Graphics.DrawGrayTexture(this.guiRes.rects[64], CommonStyle.buttonStyle21.normal.background);
            MyGUI.Label(this.guiRes.rects[64], S._("单人"), CommonText.str24middleStyles[10], 1f, default(Color));
            Graphics.DrawGrayTexture(this.guiRes.rects[66], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(this.guiRes.rects[66], S._("多人"), CommonText.str24middleStyles[10], 1f, default(Color));
            return;
        }
        // The single button leads to GUIEvent(9) and the team button to GUIEvent(3).
        if (MyGUI.Button(this.guiRes.rects[64], S._("单人"), CommonStyle.buttonStyle21, default(Color)))
        {
            this.GUIEvent(9);
        }
        if (MyGUI.Button(this.guiRes.rects[66], S._("多人"), CommonStyle.buttonStyle, default(Color)))
        {
            this.GUIEvent(3);
        }
    }
	
    /// <summary>
    /// Turns a window-space layout rect into a position inside the list clip group by subtracting
    /// the rects[36] origin, then moves it down by one row height per index; with a row height of
    /// 100, index 2 lands 200 below row 0.
    /// </summary>
    private Rect ZoneItemRect(Rect item, int index)
    {
        return new Rect(item.x - this.guiRes.rects[36].x, item.y - this.guiRes.rects[36].y + this.guiRes.rects[31].height * index, item.width, item.height);
    }
	
    /// <summary>
    /// Draws the current tab's rows inside rects[36], with an inner group shifted by fStartY so the
    /// list scrolls as a whole.
    /// </summary>
    private void DrawCrossings()
    {
        GUI.DrawTexture(this.guiRes.rects[74], this.guiRes.images[74]);
        GUI.BeginGroup(this.guiRes.rects[36]);
        GUI.BeginGroup(new Rect(0f, TeamFubenGUI.zoneDatas[TeamFubenGUI.iSelTab].fStartY, this.guiRes.rects[36].width, this.guiRes.rects[31].height * TeamFubenGUI.zoneDatas[TeamFubenGUI.iSelTab].datas.Count));
        for (int i = 0; i < TeamFubenGUI.zoneDatas[TeamFubenGUI.iSelTab].datas.Count; i++)
        {
            CheckpointData checkpointData = TeamFubenGUI.zoneDatas[TeamFubenGUI.iSelTab].datas[i];
            GUI.DrawTexture(this.ZoneItemRect(this.guiRes.rects[31], i), checkpointData.fubenIcon);
            GUI.DrawTexture(this.ZoneItemRect(this.guiRes.rects[10], i), this.guiRes.images[10]);
            GUI.DrawTexture(this.ZoneItemRect(this.guiRes.rects[4], i), this.guiRes.images[4]);
            // Rows in state 2 show the strOpen text and three empty rating marks instead of the
            // monster icon and description.
            if (checkpointData.state == 2)
            {
                GUI.DrawTexture(this.ZoneItemRect(this.guiRes.rects[77], i), this.guiRes.images[77]);
                MyGUI.Label(this.ZoneItemRect(this.guiRes.rects[6], i), checkpointData.strOpen, CommonText.str20middleStyles[0], 1f, default(Color));
                GUI.DrawTexture(this.ZoneItemRect(this.guiRes.rects[5], i), this.guiRes.images[16]);
                GUI.DrawTexture(this.ZoneItemRect(this.guiRes.rects[15], i), this.guiRes.images[16]);
                GUI.DrawTexture(this.ZoneItemRect(this.guiRes.rects[16], i), this.guiRes.images[16]);
            }
            else
            {
                GUI.DrawTexture(this.ZoneItemRect(this.guiRes.rects[9], i), checkpointData.monsterIcon);
                MyGUI.Label(this.ZoneItemRect(this.guiRes.rects[6], i), checkpointData.strDes, CommonText.str14upperleftStyles[10], 1f, default(Color));
                Rect[] array = new Rect[]
                {
                    this.guiRes.rects[5],
                    this.guiRes.rects[15],
                    this.guiRes.rects[16]
                };
                // Fills one mark per appraisal point from left to right: with iAppraisal 2, marks
                // 1 and 2 use images[5] and mark 3 uses images[16]; any value of 3 or more fills
                // all three.
                for (int j = 1; j <= array.Length; j++)
                {
                    if (j > checkpointData.iAppraisal)
                    {
                        GUI.DrawTexture(this.ZoneItemRect(array[j - 1], i), this.guiRes.images[16]);
                    }
                    else
                    {
                        GUI.DrawTexture(this.ZoneItemRect(array[j - 1], i), this.guiRes.images[5]);
                    }
                }
            }
            if (i == TeamFubenGUI.zoneDatas[TeamFubenGUI.iSelTab].iSel)
            {
                Graphics.DrawTextureWithPixBorder(this.ZoneItemRect(this.guiRes.rects[31], i), CommonTexture2.SelectFrameWidth, 20);
            }
            // A row click counts only when zoneSlide reports IsClick, so scrolling does not change
            // the selection. The award strip resets only when a different row is chosen, and
            // GUIEvent(8) then loads that row's details.
            if (GUI.Button(this.ZoneItemRect(this.guiRes.rects[31], i), string.Empty, GUIStyle.none) && this.zoneSlide.IsClick)
            {
                if (TeamFubenGUI.zoneDatas[TeamFubenGUI.iSelTab].iSel != i)
                {
                    this.awardSlide.SlideToTop();
                }
                TeamFubenGUI.zoneDatas[TeamFubenGUI.iSelTab].iSel = i;
                this.GUIEvent(8);
            }
        }
        GUI.EndGroup();
        GUI.EndGroup();
    }
	
    /// <summary>
    /// Always reports -1.
    /// </summary>
    public int CurrentClickButton()
    {
        return -1;
    }
	
    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }
	
    public GuiData GetGUIData()
    {
        return this.gData;
    }
	
    /// <summary>
    /// Handles the numbered actions raised by the drawing code; nothing happens unless the window
    /// has focus and the input manager's GetState returns true.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        if (!this.gData.isFocus || !Control.inputManager.GetState())
        {
            return;
        }
        switch (eventType)
        {
            case 1:
                Control.guiManager.CloseGUI();
                return;
            case 2:
                Control.audioManager.PlaySound("yx_ui_tabqiehuan", 0f, 0f);
                this.InitSelectCrossion(true);
                return;
            case 3:
            {
                // The team window gets the checkpoint name and id, plus a flag that is true when
                // the player's total power is below the recommended power. With no entries left,
                // the purchase prompt opens instead.
                CheckpointData crossingID = TeamFubenGUI.zoneDatas[TeamFubenGUI.iSelTab].datas[TeamFubenGUI.zoneDatas[TeamFubenGUI.iSelTab].iSel];
                if (TeamFubenGUI.iSurplusTime > 0)
                {
                    Control.guiManager.OpenGUI(TeamGUI.Instance().InitAttribute(crossingID.strName, crossingID.iCheckPointId, PlayerManager.player.iPlayerTotalZhanLi < crossingID.iFighting));
                }
                else
                {
                    this.ShowBuyQuestion();
                }
                break;
            }
            case 4:
                this.ShowBuyQuestion();
                return;
            case 5:
            case 6:
                break;
            case 7:
                if (this.clickAward != null)
                {
                    Control.packageManager.ViewReward(this.clickAward);
                    return;
                }
                break;
            case 8:
                this.InitSelectCrossion(false);
                return;
            case 9:
            {
                // iSurplusTime is clamped to zero or more in InitEnterTime, so 0 here means no
                // entries remain.
                if (TeamFubenGUI.iSurplusTime == 0)
                {
                    this.ShowBuyQuestion();
                    return;
                }
                CheckpointData checkpointData = TeamFubenGUI.zoneDatas[TeamFubenGUI.iSelTab].datas[TeamFubenGUI.zoneDatas[TeamFubenGUI.iSelTab].iSel];
                // Below the recommended power, entering waits for the player to confirm through
                // EnterTeamFubenQuestion; otherwise the login request goes out at once.
                if (PlayerManager.player.iPlayerTotalZhanLi < checkpointData.iFighting)
                {
                    QuestionGUI questionGUI = new QuestionGUI(S._("当前战力低于推荐战力,确定一个人前往挑战?"), new EnterTeamFubenQuestion(checkpointData.iCheckPointId), false, -1f, true);
                    Control.guiManager.OpenGUI(questionGUI);
                    return;
                }
                FubenManager.HandleLoginCheckpoint(true, checkpointData.iCheckPointId, null);
                break;
            }
            default:
                return;
        }
    }
	
    /// <summary>
    /// Chooses tab 0 whenever at least one zone exists, leaves iSelTab at -1 for an empty list, and
    /// resets every zone's selected row to 0.
    /// </summary>
    private void SelectLastCrossing()
    {
        TeamFubenGUI.iSelTab = -1;
        for (int i = 0; i < TeamFubenGUI.zoneDatas.Count; i++)
        {
            if (TeamFubenGUI.iSelTab == -1)
            {
                TeamFubenGUI.iSelTab = i;
            }
            TeamFubenGUI.zoneDatas[i].iSel = 0;
        }
    }
	
    /// <summary>
    /// Loads the selected checkpoint: it asks FubenManager for detail info only the first time, and
    /// loads award icons with what is already present, skipping award arrays that are still null.
    /// With isScroll true it also moves zoneSlide to the tab's saved fStartY.
    /// </summary>
    private void InitSelectCrossion(bool isScroll = false)
    {
        if (TeamFubenGUI.zoneDatas == null || TeamFubenGUI.zoneDatas.Count == 0 || TeamFubenGUI.iSelTab == -1)
        {
            return;
        }
        CheckpointData checkpointData = TeamFubenGUI.zoneDatas[TeamFubenGUI.iSelTab].datas[TeamFubenGUI.zoneDatas[TeamFubenGUI.iSelTab].iSel];
        if (!checkpointData.hadGetIndetailInfo)
        {
            FubenManager.HandleGetCheckpointData(true, checkpointData.iCheckPointId, null);
        }
        this.LoadAwardIcon(checkpointData);
        if (isScroll)
        {
            this.zoneSlide.SetSlideValue = TeamFubenGUI.zoneDatas[TeamFubenGUI.iSelTab].fStartY;
        }
    }
	
    /// <summary>
    /// While purchases remain, opens a confirmation whose BuyEnterTimeQuestion asks to buy one team
    /// dungeon entry; the prompt shows the price and currency name from the static buy fields. With
    /// none left it shows an information box instead.
    /// </summary>
    private void ShowBuyQuestion()
    {
        if (TeamFubenGUI.iSurplusBuyTime > 0)
        {
            string strEnumEconomicValue = EnumManager.strEnumEconomicValue[TeamFubenGUI.bTypeForBuyTime];
            string tipInfo = string.Format(S._("是否需要花费<color=yellow>{0}{1}</color>购买1次进入次数?\n剩余购买次数<color=yellow>{2}</color>"), TeamFubenGUI.iValueForBuyTime, strEnumEconomicValue, TeamFubenGUI.iSurplusBuyTime);
            BuyEnterTimeQuestion result = new BuyEnterTimeQuestion(ComponentEngine.ESceneType.ETeamFuben, 1);
            QuestionGUI questionGUI = new QuestionGUI(tipInfo, result, false, -1f, true);
            Control.guiManager.OpenGUI(questionGUI);
            return;
        }
        ShowInfoGUI showInfoGUI = new ShowInfoGUI(S._("今日可购买次数已经用完,请明天再来！"), null);
        Control.guiManager.OpenGUI(showInfoGUI);
    }
	
    /// <summary>
    /// Sliders are null after Close, hence the checks; both sliders follow the window's focus.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        this.gData.isFocus = ok;
        if (this.zoneSlide != null)
        {
            this.zoneSlide.SetFoucs(ok);
        }
        if (this.awardSlide != null)
        {
            this.awardSlide.SetFoucs(ok);
        }
    }
	
    /// <summary>
    /// Parses the zone list message in a fixed read order: used entries, bought entries, currency
    /// type and price, then a short count and that many elite records, then a short count and that
    /// many hard records. The hard zone is inserted at index 0, so when both exist the hard tab
    /// comes first and ShowNames stays in step with zoneDatas. A zone with a count of zero is left
    /// out entirely, and iSelTab is not changed here.
    /// </summary>
    public static void InitTeamZoneInfo(Message msg)
    {
        TeamFubenGUI.iHadEnterTime = msg.GetByte();
        TeamFubenGUI.iHadBuyTime = msg.GetByte();
        TeamFubenGUI.bTypeForBuyTime = msg.GetByte();
        TeamFubenGUI.iValueForBuyTime = msg.GetInt();
        // Negative byte counts from the message are clamped to zero before they are used in
        // InitEnterTime.
        TeamFubenGUI.iHadEnterTime = Mathf.Max(0, TeamFubenGUI.iHadEnterTime);
        TeamFubenGUI.iHadBuyTime = Mathf.Max(0, TeamFubenGUI.iHadBuyTime);
        List<string> list = new List<string>();
        TeamFubenGUI.zoneDatas = new List<TeamFubenGUI.ZoneData>();
        int eliteCount = msg.GetShort();
        if (eliteCount > 0)
        {
            TeamFubenGUI.ZoneData zoneData = new TeamFubenGUI.ZoneData();
            zoneData.zt = TeamFubenGUI.ZoneType.elite;
            zoneData.datas = new List<CheckpointData>();
            for (int i = 0; i < eliteCount; i++)
            {
                CheckpointData checkpointData = new CheckpointData();
                checkpointData.iCheckPointId = msg.GetInt();
                checkpointData.strName = msg.GetString();
                checkpointData.strMonsterIcon = msg.GetString();
                checkpointData.strFubenIcon = msg.GetString();
                checkpointData.iBlindFuben = msg.GetInt();
                checkpointData.iAppraisal = msg.GetByte();
                checkpointData.strDes = msg.GetString();
                checkpointData.strDifficult = S._("精英");
                checkpointData.isTeamZone = true;
                // The record is passed by ref so CheckTeamFubenState can set fields on it, such as
                // its state, before it is stored.
                FubenManager.CheckTeamFubenState(ref checkpointData);
                zoneData.datas.Add(checkpointData);
            }
            TeamFubenGUI.zoneDatas.Add(zoneData);
            list.Add(S._("精英"));
        }
        int hardCount = msg.GetShort();
        if (hardCount > 0)
        {
            TeamFubenGUI.ZoneData zoneData = new TeamFubenGUI.ZoneData();
            zoneData.zt = TeamFubenGUI.ZoneType.diffic;
            zoneData.datas = new List<CheckpointData>();
            for (int j = 0; j < hardCount; j++)
            {
                CheckpointData checkpointData = new CheckpointData();
                checkpointData.iCheckPointId = msg.GetInt();
                checkpointData.strName = msg.GetString();
                checkpointData.strMonsterIcon = msg.GetString();
                checkpointData.strFubenIcon = msg.GetString();
                checkpointData.iBlindFuben = msg.GetInt();
                checkpointData.iAppraisal = msg.GetByte();
                checkpointData.strDes = msg.GetString();
                checkpointData.strDifficult = S._("困难");
                checkpointData.isTeamZone = true;
                FubenManager.CheckTeamFubenState(ref checkpointData);
                zoneData.datas.Add(checkpointData);
            }
            TeamFubenGUI.zoneDatas.Insert(0, zoneData);
            list.Insert(0, S._("困难"));
        }
        TeamFubenGUI.ShowNames = list.ToArray();
    }
	
    /// <summary>
    /// Refreshes the counters first, then checks the checkpoint with this id. It returns false for
    /// no zone data, an unknown id, state 2 or no entries left, and shows a tip for the last two
    /// only when showWrongTip is set; a known, open checkpoint with entries left returns true.
    /// </summary>
    public static bool CanEnterCrossing(int crossing, bool showWrongTip)
    {
        TeamFubenGUI.InitEnterTime();
        if (TeamFubenGUI.zoneDatas == null)
        {
            return false;
        }
        foreach (TeamFubenGUI.ZoneData zone in TeamFubenGUI.zoneDatas)
        {
            foreach (CheckpointData entry in zone.datas)
            {
                if (entry.iCheckPointId == crossing)
                {
                    if (entry.state == 2)
                    {
                        if (showWrongTip)
                        {
                            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("该关卡还未开启!"), false));
                        }
                        return false;
                    }
                    if (TeamFubenGUI.iSurplusTime <= 0)
                    {
                        if (showWrongTip)
                        {
                            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("进入该关卡的次数已经用完!"), false));
                        }
                        return false;
                    }
                    return true;
                }
            }
        }
        return false;
    }
	
    /// <summary>
    /// Fills the detail fields of the first checkpoint whose id matches, reading reMsg in a fixed
    /// order that has to match the message layout: power, stamina, time limit, team flag, sweep
    /// appraisal, finish text, description, buy currency and price, then each award list as a short
    /// count followed by that many rewards. When zone data is missing or the id is unknown it
    /// returns false without reading reMsg.
    /// </summary>
    public static bool InitCheckpointIndetailInfoData(int data, Message reMsg)
    {
        if (TeamFubenGUI.zoneDatas == null)
        {
            return false;
        }
        CheckpointData checkpointData = null;
        foreach (TeamFubenGUI.ZoneData zone in TeamFubenGUI.zoneDatas)
        {
            foreach (CheckpointData entry in zone.datas)
            {
                if (entry.iCheckPointId == data)
                {
                    checkpointData = entry;
                    entry.hadGetIndetailInfo = true;
                    break;
                }
            }
            if (checkpointData != null)
            {
                break;
            }
        }
        if (checkpointData != null)
        {
            checkpointData.iFighting = reMsg.GetInt();
            checkpointData.iSpentTili = reMsg.GetShort();
            checkpointData.LimitTime = reMsg.GetShort();
            // A byte of 0 means the checkpoint can be played as a team; any other value clears
            // isCanTeam.
            checkpointData.isCanTeam = (reMsg.GetByte() == 0);
            checkpointData.iMopUpApp = reMsg.GetByte();
            checkpointData.strFinish = reMsg.GetString();
            checkpointData.strDes = reMsg.GetString();
            checkpointData.bTyprForBuy = reMsg.GetByte();
            checkpointData.iValueForBuy = reMsg.GetInt();
            int firstAwardCount = reMsg.GetShort();
            checkpointData.firstFinishAward = new Reward[firstAwardCount];
            int firstAwardIndex = 0;
            while (firstAwardIndex < firstAwardCount)
            {
                checkpointData.firstFinishAward[firstAwardIndex] = new Reward();
                checkpointData.firstFinishAward[firstAwardIndex].iType = reMsg.GetByte();
                checkpointData.firstFinishAward[firstAwardIndex].id = reMsg.GetInt();
                checkpointData.firstFinishAward[firstAwardIndex].iNum = reMsg.GetInt();
                checkpointData.firstFinishAward[firstAwardIndex].strName = reMsg.GetString();
                checkpointData.firstFinishAward[firstAwardIndex].strIcon = reMsg.GetString();
                checkpointData.firstFinishAward[firstAwardIndex].iQuality = reMsg.GetByte();
                checkpointData.firstFinishAward[firstAwardIndex].iPlayerLevel = reMsg.GetShort();
                checkpointData.firstFinishAward[firstAwardIndex].strDes = reMsg.GetString();
                firstAwardIndex++;
            }
            int finishAwardCount = reMsg.GetShort();
            checkpointData.finishAward = new Reward[finishAwardCount];
            int finishAwardIndex = 0;
            while (finishAwardIndex < finishAwardCount)
            {
                checkpointData.finishAward[finishAwardIndex] = new Reward();
                checkpointData.finishAward[finishAwardIndex].iType = reMsg.GetByte();
                checkpointData.finishAward[finishAwardIndex].id = reMsg.GetInt();
                checkpointData.finishAward[finishAwardIndex].iNum = reMsg.GetInt();
                checkpointData.finishAward[finishAwardIndex].strName = reMsg.GetString();
                checkpointData.finishAward[finishAwardIndex].strIcon = reMsg.GetString();
                checkpointData.finishAward[finishAwardIndex].iQuality = reMsg.GetByte();
                checkpointData.finishAward[finishAwardIndex].iPlayerLevel = reMsg.GetShort();
                checkpointData.finishAward[finishAwardIndex].strDes = reMsg.GetString();
                finishAwardIndex++;
            }
            checkpointData.iTotalEnterTime = reMsg.GetShort();
            checkpointData.iHadEnterTime = reMsg.GetShort();
            checkpointData.iHadBuyTime = reMsg.GetByte();
            checkpointData.fFinishTime = reMsg.GetInt();
            return true;
        }
        return false;
    }
	
    /// <summary>
    /// Counts one more entry only when the id belongs to a team checkpoint, then recomputes the
    /// remaining counts; other ids leave the counters alone.
    /// </summary>
    public static void ReduceEnterTime(int crossingID)
    {
        if (TeamFubenGUI.zoneDatas == null)
        {
            return;
        }
        foreach (TeamFubenGUI.ZoneData zone in TeamFubenGUI.zoneDatas)
        {
            foreach (CheckpointData entry in zone.datas)
            {
                if (entry.iCheckPointId == crossingID)
                {
                    TeamFubenGUI.iHadEnterTime++;
                    TeamFubenGUI.InitEnterTime();
                    return;
                }
            }
        }
    }
	
    /// <summary>
    /// Raises the stored appraisal only when the new value is higher, so a weaker result never
    /// lowers the shown rating; only the first matching checkpoint is changed.
    /// </summary>
    public static void ModifyCrossingApp(int crossingID, byte app)
    {
        if (TeamFubenGUI.zoneDatas == null)
        {
            return;
        }
        foreach (TeamFubenGUI.ZoneData zone in TeamFubenGUI.zoneDatas)
        {
            foreach (CheckpointData entry in zone.datas)
            {
                if (entry.iCheckPointId == crossingID)
                {
                    if (entry.iAppraisal < app)
                    {
                        entry.iAppraisal = app;
                    }
                    return;
                }
            }
        }
    }
	
    /// <summary>
    /// Matches on iBlindFuben, not on the checkpoint id, and sets state to 0 when app is above
    /// zero; for example, a locked checkpoint whose iBlindFuben is 12 opens when 12 arrives with
    /// app 1, and only the first match is changed.
    /// </summary>
    public static void ModifyCrossingState(int crossingID, byte app)
    {
        if (TeamFubenGUI.zoneDatas == null)
        {
            return;
        }
        foreach (TeamFubenGUI.ZoneData zone in TeamFubenGUI.zoneDatas)
        {
            foreach (CheckpointData entry in zone.datas)
            {
                if (entry.iBlindFuben == crossingID)
                {
                    if (entry.state != 0 && app > 0)
                    {
                        entry.state = 0;
                    }
                    return;
                }
            }
        }
    }
	
    /// <summary>
    /// Counts one more purchase and recomputes the remaining entries and purchases.
    /// </summary>
    public static void ModifyEnterTime(int surTime, int surBuyTime)
    {
        TeamFubenGUI.iHadBuyTime++;
        TeamFubenGUI.InitEnterTime();
    }
	
    /// <summary>
    /// Dropping the list makes the next Init ask FubenManager for zone info again, and resetting
    /// iSelTab stops Window from drawing tabs.
    /// </summary>
    public static void ClearTeamZoneInfo()
    {
        TeamFubenGUI.iSelTab = -1;
        if (TeamFubenGUI.zoneDatas != null)
        {
            TeamFubenGUI.zoneDatas = null;
        }
    }
	
    /// <summary>
    /// Loads a 60 by 60 icon only where the texture is still null, so repeated calls after Init do
    /// not reload icons that are already present.
    /// </summary>
    private void LoadCrossingsIcons()
    {
        if (TeamFubenGUI.zoneDatas == null)
        {
            return;
        }
        foreach (TeamFubenGUI.ZoneData zone in TeamFubenGUI.zoneDatas)
        {
            foreach (CheckpointData entry in zone.datas)
            {
                if (entry.fubenIcon == null)
                {
                    entry.fubenIcon = Resource.GetIcon(entry.strFubenIcon, 60, 60, false, false);
                }
                if (entry.monsterIcon == null)
                {
                    entry.monsterIcon = Resource.GetIcon(entry.strMonsterIcon, 60, 60, false, false);
                }
            }
        }
    }
	
    /// <summary>
    /// Does nothing for a null checkpoint and skips null award arrays and null rewards, and it
    /// fills only icons that are still missing.
    /// </summary>
    public void LoadAwardIcon(CheckpointData checkpoint)
    {
        if (checkpoint == null)
        {
            return;
        }
        if (checkpoint.firstFinishAward != null)
        {
            Reward[] firstFinishAward = checkpoint.firstFinishAward;
            for (int i = 0; i < firstFinishAward.Length; i++)
            {
                Reward reward = firstFinishAward[i];
                if (reward != null && reward.texIcon == null)
                {
                    reward.texIcon = Resource.GetIcon(reward.strIcon, 60, 60, false, false);
                }
            }
        }
        if (checkpoint.finishAward != null)
        {
            Reward[] finishAward = checkpoint.finishAward;
            for (int j = 0; j < finishAward.Length; j++)
            {
                Reward reward2 = finishAward[j];
                if (reward2 != null && reward2.texIcon == null)
                {
                    reward2.texIcon = Resource.GetIcon(reward2.strIcon, 60, 60, false, false);
                }
            }
        }
    }
	
    private void FreeIcons()
    {
        if (TeamFubenGUI.zoneDatas == null)
        {
            return;
        }
        foreach (TeamFubenGUI.ZoneData zone in TeamFubenGUI.zoneDatas)
        {
            foreach (CheckpointData entry in zone.datas)
            {
                this.FreeIcon(entry);
            }
        }
    }
	
    /// <summary>
    /// Frees each icon by the same name it was loaded with and nulls the texture, so a later load
    /// step fetches it again.
    /// </summary>
    private void FreeIcon(CheckpointData checkpoint)
    {
        if (checkpoint.fubenIcon != null)
        {
            Resource.FreeIcon(checkpoint.strFubenIcon);
            checkpoint.fubenIcon = null;
        }
        if (checkpoint.monsterIcon != null)
        {
            Resource.FreeIcon(checkpoint.strMonsterIcon);
            checkpoint.monsterIcon = null;
        }
        if (checkpoint.firstFinishAward != null)
        {
            Reward[] firstFinishAward = checkpoint.firstFinishAward;
            for (int i = 0; i < firstFinishAward.Length; i++)
            {
                Reward reward = firstFinishAward[i];
                if (reward != null && reward.texIcon != null)
                {
                    Resource.FreeIcon(reward.strIcon);
                    reward.texIcon = null;
                }
            }
        }
        if (checkpoint.finishAward != null)
        {
            Reward[] finishAward = checkpoint.finishAward;
            for (int j = 0; j < finishAward.Length; j++)
            {
                Reward reward2 = finishAward[j];
                if (reward2 != null && reward2.texIcon != null)
                {
                    Resource.FreeIcon(reward2.strIcon);
                    reward2.texIcon = null;
                }
            }
        }
    }
	
    /// <summary>
    /// Loads list icons, picks tab 0 and row 0 only when isInit is true, loads the selected
    /// checkpoint and restores its scroll position, then recomputes the entry counts.
    /// </summary>
    public void InitInfo(bool isInit = true)
    {
        this.LoadCrossingsIcons();
        if (isInit)
        {
            this.SelectLastCrossing();
        }
        this.InitSelectCrossion(true);
        TeamFubenGUI.InitEnterTime();
    }
	
    /// <summary>
    /// Remaining entries are free entries plus bought ones minus used ones, and remaining purchases
    /// are the VIP buy limit minus bought ones. For example, 3 free, 1 bought and 2 used leave 2
    /// entries, and a limit of 5 leaves 4 purchases. A missing permission counts as 0.
    /// </summary>
    private static void InitEnterTime()
    {
        int buyLimit = 0;
        VIPPermission buyPermission = Control.vipManager.GetPermissonBuyEnum(EnumPermission.TeamFuBenBuyToTalCount);
        if (buyPermission != null)
        {
            buyLimit = buyPermission.iTotalCount;
        }
        buyLimit = Mathf.Max(0, buyLimit);
        int freeCount = 0;
        VIPPermission freePermission = Control.vipManager.GetPermissonBuyEnum(EnumPermission.TeamFuBenFreeCount);
        if (freePermission != null)
        {
            freeCount = freePermission.iTotalCount;
        }
        freeCount = Mathf.Max(0, freeCount);
        TeamFubenGUI.iSurplusTime = freeCount + TeamFubenGUI.iHadBuyTime - TeamFubenGUI.iHadEnterTime;
        // The notification count is set before the clamp below, so it receives the unclamped
        // value.
        Control.fightGUI.SetNotifyNum(BtnFunc.zuduifuben, 0, TeamFubenGUI.iSurplusTime);
        TeamFubenGUI.iSurplusBuyTime = buyLimit - TeamFubenGUI.iHadBuyTime;
        TeamFubenGUI.iSurplusTime = Mathf.Max(0, TeamFubenGUI.iSurplusTime);
        TeamFubenGUI.iSurplusBuyTime = Mathf.Max(0, TeamFubenGUI.iSurplusBuyTime);
    }
}

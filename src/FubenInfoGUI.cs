/*
 * Shows an information panel for one checkpoint as a single shared instance. Instance(id) stores
 * the id in a static field, and Init uses that id to fetch the CheckpointData from FubenManager
 * and load its icons. Draw renders the panel inside a group placed at the resource offset. Window
 * lays out labels, completion requirements as rows of stars, awards paged three at a time, and a
 * secondary button whose role depends on checkpoint flags and counters. Clicks from Draw and
 * Action all pass through GUIEvent, which checks the event filter, focus, input state and guide
 * state before acting; Close releases the instance, the resource and the icons.
 */
using UnityEngine;

/**  
 *副本信息
 */
public class FubenInfoGUI : IGUI
{
    /// <summary>
    /// Window state: visibility, focus, id, position and event filter. Close sets it to null, which
    /// is why Action and Draw test it before use.
    /// </summary>
    private GuiData guiData;
    private GUIResource guiRes;

    /// <summary>
    /// Three screen slots for finishAward entries, laid out in Init from the first two award rects.
    /// </summary>
    private Rect[] awardRects;
    /// <summary>
    /// Index of the first finishAward shown in the three slots; the ToLeft and ToRight events move
    /// it by 3. Close drops the instance, so a reopened panel starts again at 0.
    /// </summary>
    private int iStartAwardIndex = 0;

    /// <summary>
    /// Shared instance; Close sets it to null so the next Instance call builds a new object with
    /// fresh fields.
    /// </summary>
    static FubenInfoGUI fubenInfoGUI;

    /// <summary>
    /// Stays null when FubenManager has no data for the id; Window then draws a disabled
    /// placeholder layout.
    /// </summary>
    CheckpointData checkpoint;
    /// <summary>
    /// The background rect converted to screen coordinates by adding the window origin, because
    /// Action compares it with the scaled screen mouse position rather than with group-local
    /// coordinates.
    /// </summary>
    private Rect outRect;
    /// <summary>
    /// Every Instance call overwrites this, even when it returns an existing instance;
    /// SetCheckpointData uses it to reject data for other checkpoints.
    /// </summary>
    static int iCheckpointId;
    /// <summary>
    /// Set by DrawAward just before it raises the Award event, so that GUIEvent knows which reward
    /// to show.
    /// </summary>
    private Reward clickAward;
    /// <summary>
    /// Label and star rects for up to three completion requirements; rows past the third are not
    /// drawn.
    /// </summary>
    private Rect[] completeNeedNameRect;
    private Rect[] completeNeedStarRect;

    /// <summary>
    /// Private, so callers must go through Instance.
    /// </summary>
    private FubenInfoGUI() { }

    /// <summary>
    /// Registers guiRes with the manager; Init must run first, otherwise guiRes is still null.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// Returns the shared panel and records the checkpoint id. It does not fetch data itself, so
    /// Init must follow for the id to take effect.
    /// </summary>
    public static FubenInfoGUI Instance(int checkpoint)
    {
        if (fubenInfoGUI == null)
            fubenInfoGUI = new FubenInfoGUI();

        iCheckpointId = checkpoint;
        return fubenInfoGUI;
    }

    public void Init()
    {
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = WindowID.WindowID_FubenInfo;
        guiData.isSingleUI = true;

        guiRes = new GUIResource("FubenInfoGUI");
        // Window position and size come from the layout resource, cast from float to int.
        guiData.x = (int)(guiRes.ox);
        guiData.y = (int)(guiRes.oy);
        guiData.width = (int)(guiRes.width);
        guiData.height = (int)(guiRes.height);

        // 三个奖励位置
        awardRects = new Rect[3];
        for (int i = 0; i < 3; i++)
        {
            awardRects[i] = guiRes.rects[(int)FubenInfoRect.FubenInfoRect_Award1];
            // Rect is a struct, so each slot is its own copy. Slot i sits at Award1.x plus i times
            // the gap between Award1 and Award2; with x values of 100 and 180, the slots land at
            // 100, 180 and 260.
            awardRects[i].x = guiRes.rects[(int)FubenInfoRect.FubenInfoRect_Award1].x + (guiRes.rects[(int)FubenInfoRect.FubenInfoRect_Award2].x - guiRes.rects[(int)FubenInfoRect.FubenInfoRect_Award1].x) * i;
        }

        completeNeedNameRect = new Rect[3];
        completeNeedNameRect[0] = guiRes.rects[(int)FubenInfoRect.FubenInfoRect_CompleteNeedName1];
        completeNeedNameRect[1] = guiRes.rects[(int)FubenInfoRect.FubenInfoRect_CompleteNeedName2];
        completeNeedNameRect[2] = guiRes.rects[(int)FubenInfoRect.FubenInfoRect_CompleteNeedName3];

        completeNeedStarRect = new Rect[3];
        completeNeedStarRect[0] = guiRes.rects[(int)FubenInfoRect.FubenInfoRect_CompleteNeedStar1];
        completeNeedStarRect[1] = guiRes.rects[(int)FubenInfoRect.FubenInfoRect_CompleteNeedStar2];
        completeNeedStarRect[2] = guiRes.rects[(int)FubenInfoRect.FubenInfoRect_CompleteNeedStar3];

        // Lookup by the stored id. When it returns null, icons load later through
        // SetCheckpointData.
        checkpoint = FubenManager.GetCheckpoint(iCheckpointId);
        if (checkpoint != null)
        {
            LoadIcon();
        }

        // Uses the same rect index as the drawn background, but offsets it by the window origin.
        outRect = guiRes.rects[(int)FubenInfoRect.FubenInfoRect_BGWhite];
        outRect.x += guiData.x;
        outRect.y += guiData.y;
    }

    public void Open()
    {
        // Only raises the flag; data and icons were set up in Init.
        guiData.isShow = true;
    }

    public void Close()
    {
        guiData.isShow = false;

        // Clearing the singleton and guiData means any later Draw or GUIEvent on this object sees
        // no window data.
        fubenInfoGUI = null;
        guiData = null;
        guiRes.Free();
        // Asks the checkpoint chooser, if the manager still has it, to open its cloud.
        ChooseFubenGUI chooseFubenGUI = Control.guiManager.FindGUI(WindowID.WindowID_ChooseFuben) as ChooseFubenGUI;
        if(chooseFubenGUI != null)
            chooseFubenGUI.OpenCloud();

        // Icons are freed only when a checkpoint was loaded, by the same names that LoadIcon used.
        if (checkpoint != null)
        {
            FreeIcon();
        }
    }

    /// <summary>
    /// Loads 60x60 icons for the checkpoint and for each non-null reward in both award arrays;
    /// FreeIcon releases them by the same string names.
    /// </summary>
    private void LoadIcon()
    {
        checkpoint.fubenIcon = Resource.GetIcon(checkpoint.strFubenIcon, 60, 60);
        if (checkpoint.firstFinishAward != null)
        {
            foreach (Reward reward in checkpoint.firstFinishAward)
            {
                if (reward == null)
                {
                    continue;
                }
                reward.texIcon = Resource.GetIcon(reward.strIcon, 60, 60);
            }
        }

        if (checkpoint.finishAward != null)
        {
            foreach (Reward reward in checkpoint.finishAward)
            {
                if (reward == null)
                {
                    continue;
                }
                reward.texIcon = Resource.GetIcon(reward.strIcon, 60, 60);
            }
        }
    }

    /// <summary>
    /// Mirrors LoadIcon: it releases the checkpoint icon and each non-null reward icon by name.
    /// </summary>
    private void FreeIcon()
    {
        Resource.FreeIcon(checkpoint.strFubenIcon);
        if (checkpoint.firstFinishAward != null)
        {
            foreach (Reward reward in checkpoint.firstFinishAward)
            {
                if (reward == null)
                {
                    continue;
                }
                Resource.FreeIcon(reward.strIcon);
            }
        }

        if (checkpoint.finishAward != null)
        {
            foreach (Reward reward in checkpoint.finishAward)
            {
                if (reward == null)
                {
                    continue;
                }
                Resource.FreeIcon(reward.strIcon);
            }
        }
    }

    /// <summary>
    /// Takes data that arrives after Init. Null data, or data whose id differs from the stored one,
    /// is ignored; with id 5 stored, data for checkpoint 7 is dropped.
    /// </summary>
    public void SetCheckpointData(CheckpointData data)
    {
        if (data == null || data.iCheckPointId != iCheckpointId)
            return;

        checkpoint = data;
        LoadIcon();
    }

    /**
     * 游戏逻辑相关的能在这里实现
     */
    public void Action()
    {
        // Returns early only when window data exists and lacks focus.
        if (guiData != null && !guiData.isFocus)
        {
            return;
        }

        //处理键盘鼠标事件，不在GUI上响应的，可以放在此函数中实现
        if (Control.inputManager.GetMouseButtonDown((int)MouseKey.leftMouse))
        {
            Vector2 position = Control.inputManager.ScaledScreenMousePosition;
            // A left click outside the background raises OutClose. It goes through GUIEvent and
            // its checks, so it may be filtered out.
            if (!outRect.Contains(position))
            {
                GUIEvent((int)FubenInfoEvent.FubenInfoEvent_OutClose);
            }
        }
    }

    /**
     * GUI的绘制相关工作放在这里实现
     * */
    public void Draw()
    {
        if (guiData != null && guiData.isShow)
        {
            // Inside the group, every guiRes rect is relative to the window origin.
            GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));

            Window(guiData.id);
            GUI.EndGroup();
        }
    }

    private void Window(int windowId)
    {
        // Saved so that the end of Window can restore the enabled state.
        bool isEnable = GUI.enabled;
        
        //大背景框
        GUI.DrawTexture(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_BGWhite], guiRes.images[(int)FubenInfoRect.FubenInfoRect_BGWhite]);
        //副本图片框
        GUI.DrawTexture(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_BGInfo], guiRes.images[(int)FubenInfoRect.FubenInfoRect_BGInfo]);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_Out], guiRes.images[(int)FubenInfoRect.FubenInfoRect_Out], 10);
        //奖励框
        Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_Award], guiRes.images[(int)FubenInfoRect.FubenInfoRect_Award], 10);

        //奖励背景
        GUI.DrawTexture(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_Award1Bg], guiRes.images[(int)FubenInfoRect.FubenInfoRect_Award1Bg]);
        GUI.DrawTexture(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_Award2Bg], guiRes.images[(int)FubenInfoRect.FubenInfoRect_Award1Bg]);
        GUI.Label(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_AwardName], S._("随机奖励"), CommonText.str22middleStyles[0]);
        GUI.Label(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_FirstAwardName], S._("首通奖励"), CommonText.str22middleStyles[0]);

        // Without data, the paging arrows are shown disabled and the two action buttons are drawn
        // as grey textures with labels and no click handling.
        if (checkpoint == null)
        {
            GUI.enabled = false;
            GUI.Button(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_AwardLeft], string.Empty, CommonStyle.leftPageBtnSmallStyle);
            GUI.Button(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_AwardRight], string.Empty, CommonStyle.rightPageBtnSmallStyle);
            GUI.enabled = true;

            GUI.Label(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_TimesLab], S._("进入次数："), CommonText.str20leftStyles[(int)CTS20L.CTS20L_14]);

            Graphics.DrawGrayTexture(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_IntoFuben], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_IntoFuben], S._("进入副本"), CommonText.str24middleStyles[(int)CTS24M.CTS24M_10]);

            Graphics.DrawGrayTexture(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_TeamFuben], CommonStyle.buttonStyle21.normal.background);
            MyGUI.Label(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_TeamFuben], S._("扫荡"), CommonText.str24middleStyles[(int)CTS24M.CTS24M_10]);
            return;
        }

        // Uses Unity's object-to-bool conversion, which is false for a null or destroyed texture.
        if (checkpoint.fubenIcon)
        {
            GUI.DrawTexture(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_Out], checkpoint.fubenIcon);
        }

        if (checkpoint.listCompleteNeed != null && checkpoint.listCompleteNeed.Count > 0)
        {
            for (int i = 0; i < checkpoint.listCompleteNeed.Count; i++)
            {
                // The index check caps the rows at the three prepared rects; null entries leave
                // their row blank.
                if (checkpoint.listCompleteNeed[i] == null || i >= completeNeedNameRect.Length)
                    continue;

                MyGUI.Label(completeNeedNameRect[i], checkpoint.listCompleteNeed[i].strComplete, CommonText.str16rightStyles[(int)CTS16R.CTS16R_0]);
                for (int j = 0; j < checkpoint.listCompleteNeed[i].iStar; ++j)
                {
                    // Stars run left to right, one star width apart. With a rect at x 400 and
                    // width 20, iStar 3 gives stars at 400, 420 and 440.
                    Rect star = new Rect(completeNeedStarRect[i].x + j * completeNeedStarRect[i].width, completeNeedStarRect[i].y, completeNeedStarRect[i].width, completeNeedStarRect[i].height);
                    GUI.DrawTexture(star, guiRes.images[(int)FubenInfoRect.FubenInfoRect_CompleteNeedStar1]);
                }
            }
        }

        MyGUI.Label(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_ResultName], checkpoint.strName, CommonText.str30middleStyles[(int)CTS30M.CTS30M_0]);
        //副本信息
        GUI.Label(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_FightingLab], S._("推荐战力：") + string.Format("<color={0}>{1}</color>", CommonText.strTextColors[(int)CTColor.CTColor_Yellow], checkpoint.iFighting.ToString()), CommonText.str20leftStyles[(int)(CTS20L.CTS20L_14)]);
        GUI.Label(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_DifficultyLab], S._("副本难度：") + string.Format("<color={0}>{1}</color>", CommonText.strTextColors[(int)CTColor.CTColor_Yellow], checkpoint.strDifficult), CommonText.str20leftStyles[(int)(CTS20L.CTS20L_14)]);
        GUI.Label(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_TimeLab], S._("限定时间：") + string.Format("<color={0}>{1}</color>", CommonText.strTextColors[(int)CTColor.CTColor_Yellow], checkpoint.strLimitTime), CommonText.str20leftStyles[(int)(CTS20L.CTS20L_14)]);
        GUI.Label(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_TongguanLab], S._("通关条件：") + string.Format("<color={0}>{1}</color>", CommonText.strTextColors[(int)CTColor.CTColor_Yellow], checkpoint.strFinish), CommonText.str20leftStyles[(int)(CTS20L.CTS20L_14)]);
        GUI.Label(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_HaoliLab], S._("消耗体力：") + string.Format("<color={0}>{1}</color>", CommonText.strTextColors[(int)CTColor.CTColor_Yellow], checkpoint.iSpentTili.ToString()), CommonText.str20leftStyles[(int)(CTS20L.CTS20L_14)]);

        // A negative iSurpTime shows the unlimited label; zero and positive values show the number
        // itself.
        if (checkpoint.iSurpTime < 0)
            GUI.Label(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_TimesLab], S._("进入次数：") + string.Format("<color={0}>{1}</color>", CommonText.strTextColors[(int)CTColor.CTColor_Yellow], S._("无限制")), CommonText.str20leftStyles[(int)(CTS20L.CTS20L_14)]);
        else
            GUI.Label(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_TimesLab], S._("进入次数：") + string.Format("<color={0}>{1}</color>", CommonText.strTextColors[(int)CTColor.CTColor_Yellow], checkpoint.iSurpTime.ToString()), CommonText.str20leftStyles[(int)(CTS20L.CTS20L_14)]);

        MyGUI.Label(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_Target], checkpoint.strDes, CommonText.str20leftStyles[(int)(CTS20L.CTS20L_9)]);

        DrawAward(checkpoint.firstFinishAward, checkpoint.finishAward);

        // The entry button is always active when data exists; GUIEvent decides whether entry is
        // allowed.
        if (MyGUI.Button(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_IntoFuben], S._("进入副本"), CommonStyle.buttonStyle, CommonText.outLineColors[(int)COLOR.COLOR_YELLOW_DARK]))
        {
            GUIEvent((int)FubenInfoEvent.FubenInfoEvent_IntoFuben);
        }

        // Secondary button, chosen in this order: isCanTeam gives a team button; isTeamZone gives
        // a grey team label; nonzero iSurpTime (negative included) gives mop-up when iAppraisal
        // reaches iMopUpApp; FightGUI.isNeedShowVIP gives a buy button while purchases remain;
        // every other case is a grey mop-up label.
        if (checkpoint.isCanTeam)
        {
            if (MyGUI.Button(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_TeamFuben], S._("组队"), CommonStyle.buttonStyle21, CommonText.outLineColors[(int)COLOR.COLOR_DARKBROWN]))
            {
                GUIEvent((int)FubenInfoEvent.FubenInfoEvent_TeamFuben);
            }
        }
        else if(checkpoint.isTeamZone)
        {
            Graphics.DrawGrayTexture(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_TeamFuben], CommonStyle.buttonStyle21.normal.background);
            MyGUI.Label(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_TeamFuben], S._("组队"), CommonText.str24middleStyles[(int)CTS24M.CTS24M_10]);
        }
        else if (checkpoint.iSurpTime != 0)
        {
            if(checkpoint.iAppraisal >= checkpoint.iMopUpApp)
            {
                if (MyGUI.Button(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_TeamFuben], S._("扫荡"), CommonStyle.buttonStyle21, CommonText.outLineColors[(int)COLOR.COLOR_DARKBROWN]))
                {
                    GUIEvent((int)FubenInfoEvent.FubenInfoEvent_MopUp);
                }
            }
            else
            {
                Graphics.DrawGrayTexture(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_TeamFuben], CommonStyle.buttonStyle21.normal.background);
                MyGUI.Label(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_TeamFuben], S._("扫荡"), CommonText.str24middleStyles[(int)CTS24M.CTS24M_10]);
                // An invisible button over the grey label still catches the click, so the player
                // gets a tip that explains why the action is unavailable.
                if (MyGUI.Button(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_TeamFuben], string.Empty, GUIStyle.none))
                {
                    GUIEvent((int)FubenInfoEvent.FubenInfoEvent_NoAOrTime);
                }
            }
        }
        else if (FightGUI.isNeedShowVIP)
        {
            if (checkpoint.iSurpBuyTime > 0)
            {
                if (MyGUI.Button(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_TeamFuben], S._("购买"), CommonStyle.buttonStyle21, CommonText.outLineColors[(int)COLOR.COLOR_DARKBROWN]))
                {
                    GUIEvent((int)FubenInfoEvent.FubenInfoEvent_BuyTime);
                }
            }
            else
            {
                Graphics.DrawGrayTexture(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_TeamFuben], CommonStyle.buttonStyle21.normal.background);
                MyGUI.Label(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_TeamFuben], S._("扫荡"), CommonText.str24middleStyles[(int)CTS24M.CTS24M_10]);
                if (MyGUI.Button(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_TeamFuben], string.Empty, GUIStyle.none))
                {
                    GUIEvent((int)FubenInfoEvent.FubenInfoEvent_MopUpTip);
                }
            }
        }
        else
        {
            Graphics.DrawGrayTexture(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_TeamFuben], CommonStyle.buttonStyle21.normal.background);
            MyGUI.Label(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_TeamFuben], S._("扫荡"), CommonText.str24middleStyles[(int)CTS24M.CTS24M_10]);
            if (MyGUI.Button(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_TeamFuben], string.Empty, GUIStyle.none))
            {
                GUIEvent((int)FubenInfoEvent.FubenInfoEvent_MopUpTip);
            }
        }
         

        // Restores the enabled state saved at the top of Window.
        GUI.enabled = isEnable;
    }

    /// <summary>
    /// Draws only the first element of firstAward, with the Yilingqu overlay when iAppraisal is
    /// above 0, then a window of up to three finishAward entries. Clicking any of them stores it in
    /// clickAward and raises Award.
    /// </summary>
    private void DrawAward(Reward[] firstAward, Reward[] finishAward)
    {
        //第一次奖励
        if(firstAward != null && firstAward.Length > 0)
        {
            Graphics.DrawRewardInfo(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_FirstAward], firstAward[0], false);
            
            if (checkpoint.iAppraisal > 0)
            {
                GUI.DrawTexture(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_Yilingqu], guiRes.images[(int)FubenInfoRect.FubenInfoRect_Yilingqu]);
            }
            if (GUI.Button(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_FirstAward], string.Empty, GUIStyle.none))
            {
                clickAward = firstAward[0];
                GUIEvent((int)FubenInfoEvent.FubenInfoEvent_Award);
            }
        }
        else
        {
            // With no first award, the resource's own placeholder image fills the slot.
            GUI.DrawTexture(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_FirstAward], guiRes.images[(int)FubenInfoRect.FubenInfoRect_FirstAward]);
        }

        // 绘制奖励
        if (finishAward != null && finishAward.Length > 0)
        {
            int index = 0;
            // With 7 awards and a start of 3, entries 3, 4 and 5 fill the slots, and both arrows
            // show (3 >= 3 and 6 < 7). With a start of 6, only entry 6 is drawn and the right
            // arrow is hidden.
            for (int i = iStartAwardIndex; i < finishAward.Length; i++)
            {
                if (index >= 3) break;
                Graphics.DrawRewardInfo(awardRects[index], finishAward[i], false);
                if (GUI.Button(awardRects[index], string.Empty, GUIStyle.none))
                {
                    clickAward = finishAward[i];
                    GUIEvent((int)FubenInfoEvent.FubenInfoEvent_Award);
                }
                index++;
            }

            // Short-circuit evaluation means an arrow is not drawn at all when paging that way
            // would leave the valid range.
            if (iStartAwardIndex >= 3 && GUI.Button(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_AwardLeft], string.Empty, CommonStyle.leftPageBtnSmallStyle))
            {
                GUIEvent((int)FubenInfoEvent.FubenInfoEvent_ToLeft);
            }

            if (iStartAwardIndex + 3 < finishAward.Length && GUI.Button(guiRes.rects[(int)FubenInfoRect.FubenInfoRect_AwardRight], string.Empty, CommonStyle.rightPageBtnSmallStyle))
            {
                GUIEvent((int)FubenInfoEvent.FubenInfoEvent_ToRight);
            }
        }
    }

    public int CurrentClickButton()
    {
        // Returns -1 whatever was clicked.
        return -1;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }

    public GuiData GetGUIData()
    {
        // Returns null after Close.
        return guiData;
    }

    /**
     * 响应窗口事件
     * */
    public void GUIEvent(int eventType)
    {
        //如果过滤掉了相应的事件，则不触发
        if (guiData.filterEvent != -1)
        {
            if (guiData.filterEvent != eventType)
                return;
        }

        // Recorded after the filter but before the focus, input and guide checks, so a blocked
        // event is still recorded here.
        Control.guiManager.currentGUIEventType = eventType;

        if (!guiData.isFocus || !Control.inputManager.GetState())
        {
            return;
        }

        if (Control.myGuideManager.CanTriggerUiEvent() == false)
        {
            return;
        }

        switch (eventType)
        {
            case (int)FubenInfoEvent.FubenInfoEvent_Back:
                Control.guiManager.CloseGUI();
                break;
            case (int)FubenInfoEvent.FubenInfoEvent_IntoFuben:
                // No entries left: if purchases remain, a buy question opens, otherwise a tip. In
                // both cases entry stops here. A negative count skips this block.
                if (checkpoint.iSurpTime == 0)
                {
                    if (checkpoint.iSurpBuyTime > 0)
                    {
                        // Arguments: the price, the currency name looked up by bTyprForBuy, and
                        // the purchases left. The BuyTime case builds the same question.
                        string strText = string.Format(S._("是否需要花费<color=yellow>{0}{1}</color>购买1次进入次数?\n剩余购买次数<color=yellow>{2}</color>"), checkpoint.iValueForBuy, EnumManager.strEnumEconomicValue[(int)checkpoint.bTyprForBuy], checkpoint.iSurpBuyTime);
                        BuyEnterTimeQuestion quesntion = new BuyEnterTimeQuestion(ComponentEngine.ESceneType.ECheckpoint, checkpoint.iCheckPointId);
                        QuestionGUI questionGUI = new QuestionGUI(strText, quesntion, false, -1, true);
                        Control.guiManager.OpenGUI(questionGUI);
                    }
                    else
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("当天进入次数已用完!"), false));
                    }
                    return;
                }

                // Entry is refused when the cost is positive and above the player's current iTiLi.
                // A cost of 0 never blocks.
                if (checkpoint.iSpentTili > 0 && checkpoint.iSpentTili > PlayerManager.player.iTiLi)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("体力不足，无法进入！\n<color=green>Tips:公会温泉可以恢复体力哦~</color>"), false));
                }
                else if (Control.packageManager.PackageEmptyCount(1) < (int)PackageManager.SelfRemainSpace.EQUIP)
                {
                    Control.guiManager.OpenGUI(new EquipExtractConfigGUI(false));
                    Control.guiManager.OpenGUI(new TipsInfoGUI((int)PackageManager.SelfRemainSpace.EQUIP, S._("背包空格数不足3个，无法进入副本\n清理一下背包中的装备吧"), CommonText.textColors[(int)CTColor.CTColor_Yellow], false));
                }
                else
                {
                    // All checks passed, so the request goes to FubenManager with this
                    // checkpoint's id.
                    FubenManager.HandleLoginCheckpoint(true, checkpoint.iCheckPointId, null);
                }
                break;
            case (int)FubenInfoEvent.FubenInfoEvent_TeamFuben:
                // The last argument is true when the recommended iFighting exceeds the player's
                // iEuqipScore.
                Control.guiManager.OpenGUI(TeamGUI.Instance().InitAttribute(checkpoint.strName, checkpoint.iCheckPointId, checkpoint.iFighting > PlayerManager.player.iEuqipScore));
                break;
            case (int)FubenInfoEvent.FubenInfoEvent_MopUp:
                Control.guiManager.OpenGUI(MopUpGUI.Instance(checkpoint));
                break;
            case (int)FubenInfoEvent.FubenInfoEvent_BuyTime:
                {
                    string strText = string.Format(S._("是否需要花费<color=yellow>{0}{1}</color>购买1次进入次数?\n剩余购买次数<color=yellow>{2}</color>"), checkpoint.iValueForBuy, EnumManager.strEnumEconomicValue[(int)checkpoint.bTyprForBuy], checkpoint.iSurpBuyTime);
                    BuyEnterTimeQuestion quesntion = new BuyEnterTimeQuestion(ComponentEngine.ESceneType.ECheckpoint, checkpoint.iCheckPointId);
                    QuestionGUI questionGUI = new QuestionGUI(strText, quesntion, false, -1, true);
                    Control.guiManager.OpenGUI(questionGUI);
                    break;
                }
            case (int)FubenInfoEvent.FubenInfoEvent_NoAOrTime:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("评分不足,无法扫荡!"), false));
                break;
            case (int)FubenInfoEvent.FubenInfoEvent_MopUpTip:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("当天进入次数已用完!"), false));
                break;
            case (int)FubenInfoEvent.FubenInfoEvent_ToLeft:
                // Not clamped here; DrawAward shows each arrow only when the move stays inside the
                // array.
                iStartAwardIndex -= 3;
                break;
            case (int)FubenInfoEvent.FubenInfoEvent_ToRight:
                iStartAwardIndex += 3;
                break;
            case (int)FubenInfoEvent.FubenInfoEvent_Award:
                // Guards against an Award event raised before any award was clicked.
                if (clickAward != null)
                {
                    Control.packageManager.ViewReward(clickAward);
                }
                break;
            case (int)FubenInfoEvent.FubenInfoEvent_OutClose:
                // Closes this window by id, while Back calls CloseGUI with no argument.
                Control.guiManager.CloseGUI(guiData.id);
                break;
            default:
                break;
        }
    }

    public void SetFoucs(bool ok)
    {
        // guiData must be non-null, so this works only between Init and Close.
        guiData.isFocus = ok;
    }
}

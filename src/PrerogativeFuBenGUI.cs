/*
 * Shows a horizontally scrollable row of VIP dungeon cards inside a parent pay-activity window and
 * acts on their enter and reward clicks. Init places layout rects relative to the parent window,
 * builds the slider and asks the prerogative activity manager for data. UpdateData then copies the
 * manager's dungeon data and turns drawing on. Each frame Action moves the slider offset and
 * counts down leftTime, while Draw renders the cards shifted by that offset. A click stores the
 * chosen dungeon or reward before calling GUIEvent, which checks the player's VIP range before
 * sending an entry request.
 */
using System;
using UnityEngine;

/// <summary>
/// VIP每日副本。
/// </summary>
public class PrerogativeFuBenGUI : IGUI
{
    private GUIResource guiRes;
    private GuiData gdata;

    /// <summary>
    /// Stays null until UpdateData finds manager data; while it is null, Window draws only the
    /// background frames.
    /// </summary>
    public PrerogativeFuBen prerogativeFuben;

    /// <summary>
    /// Set by a card's enter button just before GUIEvent(1) reads it.
    /// </summary>
    private PrerogativeFuBen.VIPFuBen selectFuben;
    private SliderControl sliderControl;
    /// <summary>
    /// Horizontal scroll offset returned by the slider, used as the x of the inner drawing group.
    /// </summary>
    private float sliderW;
    /// <summary>
    /// Total scroll width of all cards, passed to the slider as its range.
    /// </summary>
    private float sideWidth;
    private PayActivityMainGUI pam;
    /// <summary>
    /// False from Init until UpdateData sees data, so Draw shows nothing before then.
    /// </summary>
    public bool drawFlag = false;

    /// <summary>
    /// Screen offset of the parent's child area, added to rects[1] so the slider's rect is in
    /// screen coordinates.
    /// </summary>
    int TEMP_X;
    int TEMP_Y;

    Rect cardBgRect;
    Rect fubenImageRect;
    Rect desRect;
    Rect vipRangeRect;
    Rect rewardTitleBgRect;
    Rect firstRewardRect;
    Rect leftCountRect;
    Rect enterRect;
    Rect rewardTitleRect;
    /// <summary>
    /// Horizontal distance between cards (from rects[14]) and between rewards within a card (from
    /// rects[11]).
    /// </summary>
    float cardStep;
    float rewardStep;

    /// <summary>
    /// Set by a reward button just before GUIEvent(2) reads it.
    /// </summary>
    Reward selectReward;

    public PrerogativeFuBenGUI(PayActivityMainGUI pam)
    {
        this.pam = pam;
    }
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        this.drawFlag = false;
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_PrerogativeFuBenGUI;
        guiRes = new GUIResource("PrerogativeFuBenGUI", true, -1, -1);
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        gdata.x = guiRes.ox;
        gdata.y = guiRes.oy;

        // The parent window origin plus its child-rect offset; the slider gets this absolute rect,
        // while drawing uses group-relative rects.
        TEMP_X = (int)pam.GetGUIData().x + (int)pam.SonGUIRect.x;
        TEMP_Y = (int)pam.GetGUIData().y + (int)pam.SonGUIRect.y;
        this.sliderControl = new SliderControl(new Rect(guiRes.rects[1].x + TEMP_X, guiRes.rects[1].y + TEMP_Y, guiRes.rects[1].width, guiRes.rects[1].height), Control.inputManager, pam.GetGUIData());

        // Card sub-rects are stored relative to rects[17], the first card's origin, so each card
        // can be placed by adding i * cardStep to x alone.
        cardBgRect = new Rect(guiRes.rects[18].x - guiRes.rects[17].x, guiRes.rects[18].y - guiRes.rects[17].y, guiRes.rects[18].width, guiRes.rects[18].height);
        fubenImageRect = new Rect(guiRes.rects[23].x - guiRes.rects[17].x, guiRes.rects[23].y - guiRes.rects[17].y, guiRes.rects[23].width, guiRes.rects[23].height);
        desRect = new Rect(guiRes.rects[8].x - guiRes.rects[17].x, guiRes.rects[8].y - guiRes.rects[17].y, guiRes.rects[8].width, guiRes.rects[8].height);
        vipRangeRect = new Rect(guiRes.rects[9].x - guiRes.rects[17].x, guiRes.rects[9].y - guiRes.rects[17].y, guiRes.rects[9].width, guiRes.rects[9].height);
        rewardTitleBgRect = new Rect(guiRes.rects[33].x - guiRes.rects[17].x, guiRes.rects[33].y - guiRes.rects[17].y, guiRes.rects[33].width, guiRes.rects[33].height);
        firstRewardRect = new Rect(guiRes.rects[10].x - guiRes.rects[17].x, guiRes.rects[10].y - guiRes.rects[17].y, guiRes.rects[10].width, guiRes.rects[10].height);
        leftCountRect = new Rect(guiRes.rects[13].x - guiRes.rects[17].x, guiRes.rects[13].y - guiRes.rects[17].y, guiRes.rects[13].width, guiRes.rects[13].height);
        enterRect = new Rect(guiRes.rects[2].x - guiRes.rects[17].x, guiRes.rects[2].y - guiRes.rects[17].y, guiRes.rects[2].width, guiRes.rects[2].height);
        rewardTitleRect = new Rect(guiRes.rects[16].x - guiRes.rects[17].x, guiRes.rects[16].y - guiRes.rects[17].y, guiRes.rects[16].width, guiRes.rects[16].height);
        cardStep = guiRes.rects[14].width;
        rewardStep = guiRes.rects[11].width;

        // Requests dungeon data from the manager; the panel draws nothing until UpdateData picks
        // that data up.
        Control.prerogativeActivityManager.HandleInitPrerogativeFuben(true, null);
    }

    public void UpdateData()
    {
        if (Control.prerogativeActivityManager.prerogativeFuBen != null)
        {
            prerogativeFuben = Control.prerogativeActivityManager.prerogativeFuBen;
            if (prerogativeFuben.vipFuBens != null && prerogativeFuben.vipFuBens.Length > 0)
            {
                // Scroll extent is one card width (cardStep) per dungeon; for example, 4 dungeons with
                // cardStep = 300 give sideWidth = 1200. With no dungeons it keeps its previous value.
                sideWidth = prerogativeFuben.vipFuBens.Length * cardStep;
            }
            drawFlag = true;
        }
    }

    /// <summary>
    /// After this, gdata, sliderControl and pam are null, so the null guards in Action and Draw
    /// skip all work.
    /// </summary>
    void Free()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;
        sliderControl = null;
        pam = null;
    }

    public void Open()
    {
        gdata.isShow = true;
        Control.audioManager.PlaySound("yx_ui_tabqiehuan");
    }

    public void Close()
    {
        Free();
    }

    public void Action()
    {
        // The slider scrolls only while this panel has focus; otherwise sliderW keeps its last
        // value.
        if (sliderControl != null && gdata != null && gdata.isFocus)
        {
            this.sliderW = sliderControl.SliderLeftRight(sideWidth, cardStep);
        }
        if (prerogativeFuben != null)
        {
            // Counts down in seconds and clamps at zero so the remaining time never goes negative.
            prerogativeFuben.leftTime -= Time.deltaTime;
            if (prerogativeFuben.leftTime <= 0)
            {
                prerogativeFuben.leftTime = 0;
            }
        }
    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow && this.drawFlag && this.pam != null)
        {
            // Window's rects are relative to the parent's child area, so it must be drawn inside
            // this group.
            GUI.BeginGroup(pam.SonGUIRect);
            Window();
            GUI.EndGroup();
            if (sliderControl != null)
            {
                // Drawn after the group closes, so the arrow is not clipped to the child area.
                sliderControl.DrawFlashingArrow(true);
            }
        }
    }

    private void Window()
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[21], guiRes.images[21], 50);
        GUI.DrawTexture(guiRes.rects[22], guiRes.images[22]);

        if (prerogativeFuben == null) return;

        MyGUI.Label(guiRes.rects[4], string.Format("{0}{1}", S._("活动时间："), prerogativeFuben.activityTime), CommonText.str20leftStyles[0]);
        MyGUI.Label(guiRes.rects[7], string.Format("{0}{1}", S._("活动说明："), prerogativeFuben.activityDes), CommonText.str20leftStyles[0]);

        // With no dungeons, the time and description labels are still shown but no cards are
        // drawn.
        if (prerogativeFuben.vipFuBens == null || prerogativeFuben.vipFuBens.Length <= 0) return;

        // The outer group clips to the viewport rects[1]. The inner group is shifted by sliderW
        // and widened by sideWidth so cards scrolled into view are not clipped.
        GUI.BeginGroup(guiRes.rects[1]);
        GUI.BeginGroup(new Rect(sliderW, 0, guiRes.rects[1].width + sideWidth, guiRes.rects[1].height));

        // Card i is drawn at i * cardStep along x. For example, with cardStep = 300, card 2's
        // enter button sits at enterRect.x + 600.
        for (int i = 0; i < prerogativeFuben.vipFuBens.Length; i++)
        {
            Graphics.DrawTextureWithPixBorder(new Rect(cardBgRect.x + i * cardStep, cardBgRect.y, cardBgRect.width, cardBgRect.height), guiRes.images[18], 50);
            GUI.DrawTexture(new Rect(fubenImageRect.x + i * cardStep, fubenImageRect.y, fubenImageRect.width, fubenImageRect.height), prerogativeFuben.vipFuBens[i].txtFubenBg);

            MyGUI.Label(new Rect(desRect.x + i * cardStep, desRect.y, desRect.width, desRect.height), prerogativeFuben.vipFuBens[i].des, CommonText.str26middleStyles[5]);
            MyGUI.Label(new Rect(vipRangeRect.x + i * cardStep, vipRangeRect.y, vipRangeRect.width, vipRangeRect.height), string.Format(S._("进入条件：VIP等级V{0}-V{1}"), prerogativeFuben.vipFuBens[i].minVip, prerogativeFuben.vipFuBens[i].maxVip), CommonText.str20middleStyles[0]);

            GUI.DrawTexture(new Rect(rewardTitleBgRect.x + i * cardStep, rewardTitleBgRect.y, rewardTitleBgRect.width, rewardTitleBgRect.height), guiRes.images[33]);
            MyGUI.Label(new Rect(rewardTitleRect.x + i * cardStep, rewardTitleRect.y, rewardTitleRect.width, rewardTitleRect.height), S._("随机奖励"), CommonText.str22middleStyles[0]);
            for (int j = 0; j < prerogativeFuben.vipFuBens[i].rewards.Length; j++)
            {
                // Reward j of card i is offset by both steps. For example, i = 1 and j = 2 with
                // cardStep = 300 and rewardStep = 80 give firstRewardRect.x + 460.
                Rect rewardRect = new Rect(firstRewardRect.x + i * cardStep + j * rewardStep, firstRewardRect.y, firstRewardRect.width, firstRewardRect.height);
                Graphics.DrawRewardInfo(rewardRect, prerogativeFuben.vipFuBens[i].rewards[j]);
                // The press counts only when sliderControl.IsClick is also true, so the button
                // must pass the slider's click check too.
                if (GUI.Button(rewardRect, string.Empty, GUIStyle.none) && sliderControl.IsClick)
                {
                    selectReward = prerogativeFuben.vipFuBens[i].rewards[j];
                    GUIEvent(2);
                }
            }
            // The remaining count uses the dungeon's own colour and the total uses a fixed text
            // colour, both through rich-text color tags.
            MyGUI.Label(new Rect(leftCountRect.x + i * cardStep, leftCountRect.y, leftCountRect.width, leftCountRect.height), string.Format(S._("剩余次数：<color={0}>{1}</color><color={2}>/{3}</color>"), prerogativeFuben.vipFuBens[i].leftColor, prerogativeFuben.vipFuBens[i].LeftCount, CommonText.strTextColors[9], prerogativeFuben.vipFuBens[i].totalCount), CommonText.str18leftStyles[0]);

            // With no entries left, a grayed texture and a plain label replace the button, so
            // entering is impossible.
            if (prerogativeFuben.vipFuBens[i].LeftCount > 0)
            {
                if (MyGUI.Button(new Rect(enterRect.x + i * cardStep, enterRect.y, enterRect.width, enterRect.height), S._("进入"), CommonStyle.buttonStyle, CommonText.outLineColors[1]) && sliderControl.IsClick)
                {
                    selectFuben = prerogativeFuben.vipFuBens[i];
                    GUIEvent(1);
                }
            }
            else
            {
                Graphics.DrawGrayTexture(new Rect(enterRect.x + i * cardStep, enterRect.y, enterRect.width, enterRect.height), CommonStyle.buttonStyle.normal.background);
                MyGUI.Label(new Rect(enterRect.x + i * cardStep, enterRect.y, enterRect.width, enterRect.height), S._("进入"), CommonText.str24middleStyles[10]);
            }
        }
        GUI.EndGroup();
        GUI.EndGroup();
    }

    public void GUIEvent(int eventType)
    {
        // Recorded before the focus check, so even an ignored event updates currentGUIEventType.
        Control.guiManager.currentGUIEventType = eventType;

        if (!gdata.isFocus || !Control.inputManager.GetState()) return;

        Control.audioManager.PlaySound("yx_ui_dianji");
        // 0 closes this window, 1 tries to enter selectFuben, and 2 shows selectReward's details.
        if (eventType == 0)
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_PrerogativeFuBenGUI);
        }
        else if (eventType == 1)
        {
            // A level below minVip opens a question dialog that offers recharge. A level above
            // maxVip shows a two-second tip. Only a level within [minVip, maxVip] sends the entry
            // request with the dungeon id.
            if (VIPManager.iPlayerVIPLevel < selectFuben.minVip)
            {
                LoginPrerogativeFubenQuestion lpqq = new LoginPrerogativeFubenQuestion();
       
                QuestionGUI qgui = new QuestionGUI(string.Format(S._("对不起，您VIP等级不足，无法进入该副本 [等级要求（V{0}）]\n\n是否马上充值提升VIP？"), selectFuben.minVip), lpqq, true);
                Control.guiManager.OpenGUI(qgui);
            }
            else if (VIPManager.iPlayerVIPLevel > selectFuben.maxVip)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("VIP等级高于限制等级"), CommonText.textColors[7], false));
            }
            else
            {
                Control.prerogativeActivityManager.HandleLoginPrerogativeFuben(true, selectFuben.id, null);
            }
        }
        else if (eventType == 2)
        {
            Control.packageManager.ViewReward(selectReward);
        }
    }
    public void SetFoucs(bool ok)
    {
        // Focus is forwarded to the slider so that scrolling and clicks follow this panel's focus.
        gdata.isFocus = ok;
        this.sliderControl.SetFoucs(ok);
    }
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
        return this.gdata;
    }
}

/// <summary>
/// Handles the answer to the low-VIP question dialog. OK closes the dungeon window and opens
/// recharge before closing the dialog itself.
/// </summary>
public class LoginPrerogativeFubenQuestion : IGUIEvent
{
    public LoginPrerogativeFubenQuestion()
    {
    }

    public void ProcessOK()
    {
        Control.guiManager.CloseGUI(GUIDef.GUI_PrerogativeFuBenGUI);
        Control.playerManager.HandleRecharge();//进入充值页面
        Control.guiManager.CloseGUI();//关闭问题框ui
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();//关闭问题框ui
    }
}

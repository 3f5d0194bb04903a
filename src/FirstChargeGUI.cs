/*
 * Shows the first-recharge reward window and lets the player view rewards, go to recharge or claim
 * the pack. Init builds gdata and guiRes, looks up the activity, picks the featured reward and
 * precomputes rects; Open makes the window visible and Close frees everything. Draw renders
 * through MainWindow, and clicks are routed into GUIEvent, which acts only while the window has
 * focus and input is enabled. Init must run before Open or SetGUIResourceList. After Close, the
 * window draws nothing until Init runs again.
 */
using UnityEngine;

public class FirstChargeGUI : IGUI {
    private GUIResource guiRes;
    private GuiData gdata;

    private Texture2D image_1;
    private Texture2D image_2;
    private Texture2D image_3;

    /// <summary>
    /// act is the first-recharge activity found in Init. It stays null when rechargeAwardsManager
    /// has no such activity, and suit is then null too.
    /// </summary>
    private Activity act;
    private Suit suit;

    /// <summary>
    /// These layout values are relative to the window group and are read from guiRes in Init;
    /// rectGap is the horizontal step between reward slots.
    /// </summary>
    private Rect featuredRewardRect;
    private Rect rewardSlotRect;
    private float rectGap;

    /// <summary>
    /// rectClose is offset by the window position into screen coordinates, because Action tests it
    /// against the mouse position rather than inside the drawing group.
    /// </summary>
    private Rect rectClose;

    /// <summary>
    /// Holds the reward last clicked, so the VIEW event can pass it to the package manager.
    /// </summary>
    private Reward tempReward;

    /// <summary>
    /// Index into suit.pas of the reward drawn in the large featured slot.
    /// </summary>
    private int specialReward;

    public FirstChargeGUI()
    {
    }

    /// <summary>
    /// guiRes is created in Init, so this must run after Init and before Close sets it to null.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);

    }

    /// <summary>
    /// gdata is created in Init and set to null by Close, so Init must have run first.
    /// </summary>
    public void Open()
    {
        Control.audioManager.PlaySound("yx_ui_tabqiehuan", 0, 0);
        gdata.isShow = true;
    }

    public void Close()
    {
        Free();
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_FirstChargeGUI;

        guiRes = new GUIResource("FirstChargeGUI", true);
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        // Centers the window; for example, a screen width of 1280 and a window width of 800 give x
        // = 240.
        gdata.x = (Screen.width - gdata.width) / 2;
        gdata.y = (Screen.height - gdata.height) / 2;

        //RESOURCE INFO
        if (Control.rechargeAwardsManager.acts.TryGetValue((int)ActivityLimit.shouchongyouli, out act))
        {
            // This only runs if the first-top-up activity exists. If it does not, act stays null,
            // and Free and MainWindow check for that before dereferencing it.
            image_1 = Resource.GetIcon(act.image_3_1);
            image_2 = Resource.GetIcon(act.image_3_2);
            image_3 = Resource.GetIcon(act.image_3_3);
            if (act.packs.Length > 0)
            {
                // packs[0] is checked for existence here, and the loop below checks it again
                // before reading packs[0].suits[0].
                suit = act.packs[0].suits[0];
            }
            // Picks the featured reward. It takes the first item whose iType is not 1 and replaces
            // it only with a later non-1 item of strictly higher iQuality, so ties keep the
            // earlier item. Example: iType [1,2,2] and iQuality [5,3,4] give index 1 at i=1, then
            // 2 at i=2. If every item has iType 1, or there are none, index 0 is used.
            int tempIndex = -1;
            for (int i = 0; act.packs.Length > 0 && i < act.packs[0].suits[0].pas.Length; i++)
            {
                if (tempIndex == -1 && act.packs[0].suits[0].pas[i].iType != 1)
                {
                    tempIndex = i;
                }
                else if (act.packs[0].suits[0].pas[i].iType != 1 && act.packs[0].suits[0].pas[i].iQuality > act.packs[0].suits[0].pas[tempIndex].iQuality)
                {
                    tempIndex = i;
                }
            }
            if (tempIndex == -1)
            {
                tempIndex = 0;
            }
            specialReward = tempIndex;
        }

        rectClose = new Rect(guiRes.rects[(int)NormalWindow.CLOSE].x + gdata.x,
                                    guiRes.rects[(int)NormalWindow.CLOSE].y + gdata.y,
                                    guiRes.rects[(int)NormalWindow.CLOSE].width,
                                    guiRes.rects[(int)NormalWindow.CLOSE].height);

        featuredRewardRect = guiRes.rects[3];
        rewardSlotRect = guiRes.rects[23];
        rectGap = guiRes.rects[11].width;
    }

    /// <summary>
    /// Icons are freed by the names stored in act, so this must happen before act is cleared.
    /// Setting gdata to null stops Draw and Action until Init runs again.
    /// </summary>
    private void Free()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }

        gdata = null;


        if (act != null)
        {
            Resource.FreeIcon(act.image_3_1);
            Resource.FreeIcon(act.image_3_2);
            Resource.FreeIcon(act.image_3_3);
        }

        image_1 = null;
        image_2 = null;
        image_3 = null;
        suit = null;
        act = null;
    }

    public void Action()
    {
        if (gdata != null && gdata.isFocus)
        {
            Vector2 vec = Control.inputManager.ScaledScreenMousePosition;
            if (Control.inputManager.GetMouseButtonDown(MouseType.MouseLeft))
            {
                if (!rectClose.Contains(vec))
                {
                    GUIEvent((int)GUIEventType.HIDE);
                    return;
                }
            }
        }
    }

    public void Draw()
    {
        // BeginGroup makes every rect used in MainWindow relative to the window's top-left corner.
        if (gdata != null && gdata.isShow)
        {
            GUI.BeginGroup(new Rect(
                                gdata.x,
                                gdata.y,
                                gdata.width,
                                gdata.height));
            MainWindow(gdata.id);
            GUI.EndGroup();
        }
    }

    private void MainWindow(int windowID)
    {
        //背景
        Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)NormalWindow.BG2], guiRes.images[(int)NormalWindow.BG2], 80);
        GUI.DrawTexture(guiRes.rects[(int)NormalWindow.TITLE], guiRes.images[(int)NormalWindow.TITLE]);
        MyGUI.Label(guiRes.rects[(int)NormalWindow.TITLE_LABEL], S._("首充好礼"), CommonText.str30middleStyles[0]);
        GUI.DrawTexture(guiRes.rects[4], image_1);
        GUI.DrawTexture(guiRes.rects[17], image_2);
        GUI.DrawTexture(guiRes.rects[5], image_3);

        // When no activity was found, suit is null, so no rewards are drawn, only the background,
        // images and recharge button.
        if (suit != null && suit.pas != null)
        {
            Graphics.DrawRewardInfo(featuredRewardRect, suit.pas[specialReward], false);
            if (GUI.Button(featuredRewardRect, string.Empty, CommonStyle.rectEmptyButtonStyle))
            {
                tempReward = suit.pas[specialReward];
                GUIEvent((int)GUIEventType.VIEW);
            }
            Graphics.DrawFrameTexture(guiRes.rects[6], CommonTexture2.rewardTex, 4, 4, (int)(Time.time * 15));
            int index = 0;
            // The featured reward is drawn in featuredRewardRect. The rest fill slots from
            // rewardSlotRect, stepping right by rectGap. For example, with specialReward 1 and three
            // rewards, items 0 and 2 go in slots 0 and 1.
            for (int i = 0; i < suit.pas.Length; i++)
            {
                if (i == specialReward)
                {
                    continue;
                }
                Rect rect = new Rect(rewardSlotRect.x + index * rectGap, rewardSlotRect.y, rewardSlotRect.width, rewardSlotRect.height);
                Graphics.DrawRewardInfo(rect, suit.pas[i], false);
                if (GUI.Button(rect, string.Empty, CommonStyle.rectEmptyButtonStyle))
                {
                    tempReward = suit.pas[i];
                    GUIEvent((int)GUIEventType.VIEW);
                }
                index++;
            }
        }

        // A player who has never recharged sees a go-recharge button. Otherwise the first pack's
        // times value decides the button: above 0 lets the reward be claimed, 0 shows a grayed
        // unclickable button, and a negative value shows a button whose click is ignored.
        if (VIPManager.iRechargedIngot == 0)
        {
            if (GUI.Button(guiRes.rects[(int)NormalWindow.BTN_OK], string.Empty, CommonStyle.goRechargeBtnStyle))
            {
                GUIEvent((int)GUIEventType.RECHARGING);
                return;
            }
        }
        else if (act != null && act.packs.Length > 0)
        {
            //按钮
            if (act.packs[0].times > 0)
            {
                if (GUI.Button(guiRes.rects[(int)NormalWindow.BTN_OK], string.Empty, CommonStyle.buttonStyle41))
                {
                    GUIEvent((int)GUIEventType.OK);
                    return;
                }
                MyGUI.Label(guiRes.rects[(int)NormalWindow.BTN_OK], S._("领取奖励"), CommonText.str28middleStyles[0], 1f, CommonText.outLineColors[2]);
            }
            else if (act.packs[0].times == 0)
            {
                Graphics.DrawGrayTexture(guiRes.rects[(int)NormalWindow.BTN_OK], CommonStyle.buttonStyle41.normal.background);
                MyGUI.Label(guiRes.rects[(int)NormalWindow.BTN_OK], S._("领取"), CommonText.str28middleStyles[0]);
            }
            else
            {
                GUI.Button(guiRes.rects[(int)NormalWindow.BTN_OK], string.Empty, CommonStyle.buttonStyle41);
                MyGUI.Label(guiRes.rects[(int)NormalWindow.BTN_OK], S._("已领取"), CommonText.str28middleStyles[0], 1f, CommonText.outLineColors[2]);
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

    public GuiData GetGUIData()
    {
        return gdata;
    }

    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;
        // currentGUIEventType is recorded even when the event is then dropped because the window
        // lacks focus or input is blocked.
        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }
        if (eventType == (int)GUIEventType.HIDE)
        {
            Control.guiManager.CloseGUI();
        }
        else if (eventType == (int)GUIEventType.RECHARGING)
        {
            Control.guiManager.CloseAllGUI();
            Control.playerManager.HandleRecharge();
        }
        else if (eventType == (int)GUIEventType.VIEW)
        {
            Control.packageManager.ViewReward(tempReward);
        }else if (eventType == (int)GUIEventType.OK)
        {
            Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);
            // OK is raised only from the branch where act exists and has at least one pack, so
            // act.packs[0] can be read here.
            Control.rechargeAwardsManager.GetAwards(true, act.id, act.packs[0].id, act.packs[0].suits[0].id);
        }
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }
}

/*
 * Shows a popup that lists the award tiers of the party recharge activity held by
 * Control.prerogativeActivityManager. Each row has a title, the player's own rewards, the guild
 * rewards and a claim button whose look follows the tier's getFlag. Init takes the recharge data
 * once, sizes a vertical SliderControl to fit all rows and loads each reward icon; Close frees the
 * resource, the window data and those icons again. Action closes the window on a click outside
 * outRect and updates the scroll offset sliderY1, which Window uses to shift the rows. Clicks set
 * selectPartyAward or selectReward and then go through GUIEvent, which drops them unless the
 * window has focus and the input manager allows input.
 */
using UnityEngine;

public class WulinPartyCelebrateGUI : IGUI
{
    private GUIResource guiRes;

    private GuiData gdata;

    /// <summary>
    /// Taken from the manager once in Init; stays null when the manager has none, and the draw and
    /// icon passes check for that.
    /// </summary>
    public WuLinPartyRecharge wulinPartyRecharge;

    /// <summary>
    /// Set by a claim click just before GUIEvent(1) reads its id.
    /// </summary>
    private WuLinPartyRecharge.Awards selectPartyAward;

    /// <summary>
    /// Set by a reward icon click just before GUIEvent(3) opens it.
    /// </summary>
    private Reward selectReward;

    /// <summary>
    /// rects[46] moved from window space to screen coordinates, so it can be tested against the
    /// scaled mouse position.
    /// </summary>
    private Rect outRect;


    private SliderControl sliderControl1;

    /// <summary>
    /// sliderY1 is the vertical scroll offset returned by the slider; sideHeight1 is the full
    /// height of all rows.
    /// </summary>
    float sliderY1;
    float sideHeight1;

    public WulinPartyCelebrateGUI()
    {
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = EGUIWindow.WindowID_WulinPartyCelebrate;

        guiRes = new GUIResource("WulinPartyCelebrateGUI",true);
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        gdata.x = guiRes.ox;
        gdata.y = guiRes.oy;

        // The slider covers the scroll viewport rects[11] in screen coordinates.
        sliderControl1 = new SliderControl(new Rect(guiRes.rects[11].x + gdata.x,
          guiRes.rects[11].y + gdata.y, guiRes.rects[11].width, guiRes.rects[11].height), Control.inputManager, null);//设置滑动控制


        if (Control.prerogativeActivityManager.wulinPartyRecharge != null)
        {
            wulinPartyRecharge = Control.prerogativeActivityManager.wulinPartyRecharge;

            //高度同排行榜gui
            if (wulinPartyRecharge.awards != null && wulinPartyRecharge.awards.Length > 0)
            {
                // One row height rects[2].height per tier: 4 tiers of 150 give 600. With no tiers
                // it stays 0.
                sideHeight1 = wulinPartyRecharge.awards.Length * guiRes.rects[2].height;
            }
        }

        outRect = guiRes.rects[46];
        outRect.x += gdata.x;
        outRect.y += gdata.y;

        // Runs after wulinPartyRecharge is set, because it reads that field.
        LoadIcon();
    }

    /// <summary>
    /// Fills each reward's texIcon from its strIcon for both reward lists of every tier that isn't
    /// null; FreeIcon releases the same names.
    /// </summary>
    private void LoadIcon()
    {
        if (wulinPartyRecharge == null)
        {
            return;
        }
        if (wulinPartyRecharge.awards != null && wulinPartyRecharge.awards.Length > 0)
        {
            for (int i = 0; i < wulinPartyRecharge.awards.Length; i++)
            {
                if (wulinPartyRecharge.awards[i] == null)
                {
                    continue;
                }
                if (wulinPartyRecharge.awards[i].selfRewards != null && wulinPartyRecharge.awards[i].selfRewards.Length > 0)
                {
                    for (int j = 0; j < wulinPartyRecharge.awards[i].selfRewards.Length; j++)
                    {
                        wulinPartyRecharge.awards[i].selfRewards[j].texIcon = Resource.GetIcon(wulinPartyRecharge.awards[i].selfRewards[j].strIcon);
                    }
                }
                if (wulinPartyRecharge.awards[i].juntuanRewards != null && wulinPartyRecharge.awards[i].juntuanRewards.Length > 0)
                {
                    for (int j = 0; j < wulinPartyRecharge.awards[i].juntuanRewards.Length; j++)
                    {
                       
                        wulinPartyRecharge.awards[i].juntuanRewards[j].texIcon = Resource.GetIcon(wulinPartyRecharge.awards[i].juntuanRewards[j].strIcon);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Releases the icons LoadIcon requested, going through the same wulinPartyRecharge tiers and
    /// reward lists.
    /// </summary>
    private void FreeIcon()
    {
        if (wulinPartyRecharge == null)
        {
            return;
        }
        if (wulinPartyRecharge.awards != null && wulinPartyRecharge.awards.Length > 0)
        {
            for (int i = 0; i < wulinPartyRecharge.awards.Length; i++)
            {
                if(wulinPartyRecharge.awards[i] == null)
                {
                    continue;
                }
                if (wulinPartyRecharge.awards[i].selfRewards != null)
                {
                    for (int j = 0; j < wulinPartyRecharge.awards[i].selfRewards.Length; j++)
                    {
                        Resource.FreeIcon(wulinPartyRecharge.awards[i].selfRewards[j].strIcon);
                    }
                }
                if (wulinPartyRecharge.awards[i].juntuanRewards != null && wulinPartyRecharge.awards[i].juntuanRewards.Length > 0)
                {
                    for (int j = 0; j < wulinPartyRecharge.awards[i].juntuanRewards.Length; j++)
                    {
                        Resource.FreeIcon(wulinPartyRecharge.awards[i].juntuanRewards[j].strIcon);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Frees the resource, drops gdata and releases the icons; after this Draw and Action skip, and
    /// the window needs Init again before Open.
    /// </summary>
    private void Free()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;

        FreeIcon();
    }

    public void Open()
    {
        gdata.isShow = true;
        Control.audioManager.PlaySound("yx_ui_chuangkou2", 0f, 0f);
    }

    public void Close()
    {
        Free();
    }

    public void Action()
    {
        if (gdata != null && gdata.isShow == true && gdata.isFocus == true)
        {
            // A mouse press outside the panel closes the window through GUIEvent(0).
            Vector2 pos = Control.inputManager.ScaledScreenMousePosition;
            if (Control.inputManager.GetMouseButtonDown(0) && !outRect.Contains(pos))
            {
                GUIEvent(0);
            }

            if (sliderControl1 != null)
            {
                // The slider gets the full content height, and the offset it returns moves the
                // inner group in Window.
                sliderY1 = sliderControl1.SliderUpDown(sideHeight1);
            }
        }
    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow == true)
        {
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));            
            Window(gdata.id);
            GUI.EndGroup();
        }
    }

    private void Window(int id)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[46], guiRes.images[46], 50);
        GUI.DrawTexture(guiRes.rects[53], guiRes.images[53]);

        GUI.DrawTexture(guiRes.rects[68], guiRes.images[68]);

        MyGUI.Label(guiRes.rects[55], S._("酒会助兴"), CommonText.str24middleStyles[19]);

        GUI.Label(guiRes.rects[54], wulinPartyRecharge != null ? wulinPartyRecharge.des : string.Empty, CommonText.str22middleStyles[10]);

        if (wulinPartyRecharge != null)
        {
            // buttonStyle32 is a shared style; its font size is set to 16 for the claim buttons
            // and put back at the end of this block, so other users of the style keep their size.
            // A return inside the block would skip that restore.
            int fontSize = CommonStyle.buttonStyle32.fontSize;
            CommonStyle.buttonStyle32.fontSize = CommonFont.Size16;
            if (wulinPartyRecharge.awards != null && wulinPartyRecharge.awards.Length > 0)
            {
                // The outer group clips to the viewport, and the inner group, placed at sliderY1
                // and sideHeight1 tall, holds every row, so the offset scrolls them together.
                GUI.BeginGroup(guiRes.rects[11]);

                GUI.BeginGroup(new Rect(0, sliderY1, guiRes.rects[11].width, sideHeight1));

                for (int i = 0; i < wulinPartyRecharge.awards.Length; i++)
                {
                    // x1 and y1 turn window-space rects into group space and move row i down by i
                    // row heights; with rects[11].y 100 and rows of 150, row 2 gets y1 = -100 +
                    // 300 = 200.
                    float x1 = -guiRes.rects[11].x;
                    float y1 = -guiRes.rects[11].y + i * guiRes.rects[2].height;


                    GUI.DrawTexture(new Rect(guiRes.rects[7].x + x1, guiRes.rects[7].y + y1, guiRes.rects[7].width, guiRes.rects[7].height), guiRes.images[53]);
                    GUI.DrawTexture(new Rect(guiRes.rects[21].x + x1, guiRes.rects[21].y + y1, guiRes.rects[21].width, guiRes.rects[21].height), guiRes.images[21]);

                    //标题
                    GUI.Label(new Rect(guiRes.rects[3].x + x1, guiRes.rects[3].y + y1, guiRes.rects[3].width, guiRes.rects[3].height), wulinPartyRecharge.awards[i].title, CommonText.str18middleStyles[5]);
                    

                    GUI.Label(new Rect(guiRes.rects[31].x + x1,
                                           guiRes.rects[31].y + y1,
                                           guiRes.rects[31].width,
                                           guiRes.rects[31].height), S._("我能获得的礼品包"), CommonText.str16leftStyles[19]);

                    GUI.Label(new Rect(guiRes.rects[1].x + x1,
                                                       guiRes.rects[1].y + y1,
                                                       guiRes.rects[1].width,
                                                       guiRes.rects[1].height), S._("公会成员酒会助兴礼包"), CommonText.str16leftStyles[19]);

                    if (wulinPartyRecharge.awards[i].selfRewards != null && wulinPartyRecharge.awards[i].selfRewards.Length > 0)
                    {
                      
                        GUI.BeginGroup(new Rect(guiRes.rects[12].x + x1,
                                                   guiRes.rects[12].y + y1,
                                                   guiRes.rects[12].width,
                                                   guiRes.rects[12].height));

                        for (int j = 0; j < wulinPartyRecharge.awards[i].selfRewards.Length; j++)
                        {
                            // Inside the group at rects[12], each reward cell moves right by
                            // rects[14].width, and the same shift applies to its count, frame and
                            // button rects.
                            float x2 = -guiRes.rects[12].x + j * guiRes.rects[14].width;
                            float y2 = -guiRes.rects[12].y;

                            // iQuality indexes the table of quality backgrounds.
                            GUI.DrawTexture(new Rect(guiRes.rects[4].x + x2, guiRes.rects[4].y + y2,
                                                guiRes.rects[4].width, guiRes.rects[4].height), CommonTexture2.PropsColorBGSquare[wulinPartyRecharge.awards[i].selfRewards[j].iQuality]);
                            GUI.DrawTexture(new Rect(guiRes.rects[4].x + x2, guiRes.rects[4].y + y2,
                                                guiRes.rects[4].width, guiRes.rects[4].height), wulinPartyRecharge.awards[i].selfRewards[j].texIcon);

                            GUI.DrawTexture(new Rect(guiRes.rects[37].x + x2, guiRes.rects[37].y + y2,
                                                   guiRes.rects[37].width,
                                                   guiRes.rects[37].height), guiRes.images[37]);
                            // Own rewards with a count of zero or less show no number.
                            if (wulinPartyRecharge.awards[i].selfRewards[j].iNum > 0)
                            {
                                GUI.Label(new Rect(guiRes.rects[38].x + x2,
                                                    guiRes.rects[38].y + y2,
                                                    guiRes.rects[38].width,
                                               guiRes.rects[38].height),
                                               wulinPartyRecharge.awards[i].selfRewards[j].iNum.ToString(),
                                               CommonText.str14middleStyles[19]);

                            }
                            
                            // GUI.Button is evaluated first, so the button is drawn and handled
                            // every frame; the click counts only while sliderControl1.IsClick is
                            // also true.
                            if (GUI.Button(new Rect(guiRes.rects[4].x + x2, guiRes.rects[4].y + y2,
                                                guiRes.rects[4].width, guiRes.rects[4].height), string.Empty, CommonStyle.rectEmptyButtonStyle)&&sliderControl1.IsClick)
                            {
                                selectReward = wulinPartyRecharge.awards[i].selfRewards[j];
                                GUIEvent(3);
                            }

                        }
                        GUI.EndGroup();
                    }

                    // getFlag picks one of three states: NotGet draws a claim button, Geted a
                    // grayed button with a received label, CanNotGet a grayed button with the
                    // claim text. Any other value draws nothing in that slot.
                    if (wulinPartyRecharge.awards[i].getFlag == (int)EActivityReward.NotGet)
                    {
                        if (MyGUI.Button(new Rect(guiRes.rects[8].x + x1,
                                                    guiRes.rects[8].y + y1,
                                                    guiRes.rects[8].width,
                                                    guiRes.rects[8].height),
                                                    S._("领取"), CommonStyle.buttonStyle32) && sliderControl1.IsClick)
                        {
                            selectPartyAward = wulinPartyRecharge.awards[i];
                            // The claim goes through GUIEvent(1), which asks the manager to hand
                            // out this tier by its id.
                            GUIEvent(1);
                        }
                    }
                    else if (wulinPartyRecharge.awards[i].getFlag == (int)EActivityReward.Geted)
                    {
                        Graphics.DrawGrayTexture(new Rect(guiRes.rects[8].x + x1,
                                                    guiRes.rects[8].y + y1,
                                                    guiRes.rects[8].width,
                                                    guiRes.rects[8].height), CommonStyle.buttonStyle32.normal.background);

                        MyGUI.Label(new Rect(guiRes.rects[8].x + x1,
                                                    guiRes.rects[8].y + y1,
                                                    guiRes.rects[8].width,
                                                    guiRes.rects[8].height), S._("已领取"), CommonText.str20middleStyles[10]);
                    }
                    else if (wulinPartyRecharge.awards[i].getFlag == (int)EActivityReward.CanNotGet)
                    {
                        Graphics.DrawGrayTexture(new Rect(guiRes.rects[8].x + x1,
                                                    guiRes.rects[8].y + y1,
                                                    guiRes.rects[8].width,
                                                    guiRes.rects[8].height), CommonStyle.buttonStyle32.normal.background);

                        MyGUI.Label(new Rect(guiRes.rects[8].x + x1,
                                                    guiRes.rects[8].y + y1,
                                                    guiRes.rects[8].width,
                                                    guiRes.rects[8].height), S._("领取"), CommonText.str20middleStyles[10]);
                    }

                    if (wulinPartyRecharge.awards[i].juntuanRewards != null && wulinPartyRecharge.awards[i].juntuanRewards.Length > 0)
                    {
                    
                        GUI.BeginGroup(new Rect(guiRes.rects[15].x + x1,
                                                   guiRes.rects[15].y + y1,
                                                   guiRes.rects[15].width,
                                                   guiRes.rects[15].height));

                        for (int j = 0; j < wulinPartyRecharge.awards[i].juntuanRewards.Length; j++)
                        {
                            float x2 = -guiRes.rects[15].x + j * guiRes.rects[16].width;
                            float y2 = -guiRes.rects[15].y;

                            // Guild rewards use images[4] as the cell background, in place of a
                            // quality colour.
                            GUI.DrawTexture(new Rect(guiRes.rects[9].x + x2, guiRes.rects[9].y + y2,
                                              guiRes.rects[9].width, guiRes.rects[9].height), guiRes.images[4]);

                            GUI.DrawTexture(new Rect(guiRes.rects[9].x + x2, guiRes.rects[9].y + y2,
                                              guiRes.rects[9].width, guiRes.rects[9].height), wulinPartyRecharge.awards[i].juntuanRewards[j].texIcon);
                          

                            GUI.DrawTexture(new Rect(guiRes.rects[20].x + x2, guiRes.rects[20].y + y2,
                                                   guiRes.rects[20].width,
                                                   guiRes.rects[20].height), guiRes.images[37]);

                            // A guild reward with a count of zero shows "?".
                            GUI.Label(new Rect(guiRes.rects[22].x + x2,
                                                guiRes.rects[22].y + y2,
                                                guiRes.rects[22].width,
                                           guiRes.rects[22].height),
                                           wulinPartyRecharge.awards[i].juntuanRewards[j].iNum == 0 ? "?" : wulinPartyRecharge.awards[i].juntuanRewards[j].iNum.ToString(),
                                           CommonText.str14middleStyles[19]);


                            
                            if (GUI.Button(new Rect(guiRes.rects[9].x + x2, guiRes.rects[9].y + y2,
                                                   guiRes.rects[9].width, guiRes.rects[9].height), string.Empty, CommonStyle.rectEmptyButtonStyle)&&sliderControl1.IsClick)
                            {
                                selectReward = wulinPartyRecharge.awards[i].juntuanRewards[j];
                                GUIEvent(3);
                            }

                        }
                        GUI.EndGroup();
                    }
                }

                GUI.EndGroup();


                GUI.EndGroup();
            }
            // Restores the saved size even when there are no tiers.
            CommonStyle.buttonStyle32.fontSize = fontSize;
        }
    }

    public void GUIEvent(int eventType)
    {
        // The event type is stored on the GUI manager before the checks, so it is recorded even
        // when the event is dropped.
        Control.guiManager.currentGUIEventType = eventType;

        // Events are dropped when the window lacks focus or inputManager.GetState() is false;
        // gdata must still be set here.
        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }
        Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
        // 0 closes this window by its id, 1 claims the selected tier and 3 opens a view of the
        // selected reward.
        if (eventType == 0)
        {
            Control.guiManager.CloseGUI(EGUIWindow.WindowID_WulinPartyCelebrate);
        }
        else if (eventType == 1)
        {
            Control.prerogativeActivityManager.HandleGetAwards(true, 0, selectPartyAward.id);
        }
        else if (eventType == 3)
        {
            Control.guiManager.OpenGUI(new ViewRewardGUI(selectReward));
        }
    }

    public void SetFoucs(bool ok)
    {
        // Focus is passed on to the slider as well.
        gdata.isFocus = ok;
        sliderControl1.SetFoucs(ok);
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
}

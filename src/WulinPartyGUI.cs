/*
 * Draws a tab inside PayActivityMainGUI's SonGUIRect. Init builds the layout and asks the
 * prerogative activity manager for party data, which UpdateData copies in; until then Window draws
 * only the background. Action counts the activity and party timers down each frame, and Window
 * uses the party timer to decide whether the toast button, the start button and the seat invites
 * are live. An invite takes two steps: the seat button stores its seat in inviteSeat and opens a
 * friend picker, whose OnSelectFriend callback sends the invite for that seat.
 */
using UnityEngine;

/// <summary>
/// Party tab of the paid-activity window: the party's terms, its seats (an empty seat invites a
/// friend), the start button, the recharge gifts and, while a party runs, its toasts.
/// </summary>
public class WulinPartyGUI : IGUI
{
    private GUIResource guiRes;
    private GuiData gdata;
    private PayActivityMainGUI pam;
    /// <summary>
    /// Screen origin of the tab, the parent's position plus SonGUIRect's offset; seat rects are
    /// group-local, so this is added to place the friend picker.
    /// </summary>
    private int TEMP_X;
    private int TEMP_Y;
    /// <summary>
    /// Seat position of the empty seat whose invite button was clicked last; OnSelectFriend sends
    /// the invite for this seat.
    /// </summary>
    private byte inviteSeat;

    /// <summary>
    /// Null until UpdateData runs; Action then does nothing and Window draws only the background.
    /// </summary>
    public WuLinParty wulinParty;

    public WulinPartyGUI(PayActivityMainGUI pam)
    {
        this.pam = pam;
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_WulinPartyGUI;
        guiRes = new GUIResource("WulinPartyGUI", true, 0, 0);
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        gdata.x = guiRes.ox;
        gdata.y = guiRes.oy;
        // Read once here, so the cached origin does not follow later changes to the parent's
        // position.
        TEMP_X = (int)pam.GetGUIData().x + (int)pam.SonGUIRect.x;
        TEMP_Y = (int)pam.GetGUIData().y + (int)pam.SonGUIRect.y;
        Control.prerogativeActivityManager.HandleWuLinPartyInit(true, null);
    }

    /// <summary>
    /// Takes the party data the manager has just read.
    /// </summary>
    public void UpdateData()
    {
        // Copies a reference, so the countdowns in Action change the manager's object, which
        // WulinPartyStatusGUI also reads.
        wulinParty = Control.prerogativeActivityManager.wulinParyt;
    }

    public void Open()
    {
        gdata.isShow = true;
        Control.audioManager.PlaySound("yx_ui_tabqiehuan");
    }

    /// <summary>
    /// After this, Draw stops at its null checks on gdata and pam, so a closed tab draws nothing.
    /// </summary>
    public void Close()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;
        pam = null;
    }

    public void Action()
    {
        if (wulinParty == null)
        {
            return;
        }
        // Both timers drop by the frame time and are clamped at 0; partyLeftTime reaching 0 ends
        // the running state that Window tests.
        wulinParty.activityLeftTime = Mathf.Max(0f, wulinParty.activityLeftTime - Time.deltaTime);
        wulinParty.partyLeftTime = Mathf.Max(0f, wulinParty.partyLeftTime - Time.deltaTime);
    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow && pam != null)
        {
            // Window's rects are relative to SonGUIRect, so they are drawn inside this group.
            GUI.BeginGroup(pam.SonGUIRect);
            Window();
            GUI.EndGroup();
        }
    }

    private void Window()
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[0], guiRes.images[0], 50);
        if (wulinParty == null)
        {
            return;
        }
        MyGUI.Label(guiRes.rects[1], string.Format("{0}{1}", S._("活动时间："), wulinParty.activityTime), CommonText.str16leftStyles[0]);
        MyGUI.Label(guiRes.rects[2], string.Format("{0}{1}", S._("活动说明："), wulinParty.activityDes), CommonText.str16leftStyles[0]);
        GUI.Label(guiRes.rects[3], string.Format(S._("剩余次数：{0}"), wulinParty.leftCount), CommonText.str18leftStyles[0]);
        GUI.Label(guiRes.rects[4], string.Format(S._("开启条件：VIP{0}，{1}x{2}"), wulinParty.minVIPLevel, wulinParty.daojuName, wulinParty.daojuCount), CommonText.str18leftStyles[0]);
        // The party counts as running while partyLeftTime is above 0; this one flag drives the
        // toast button, the start button and the seat invites.
        bool isRunning = wulinParty.partyLeftTime > 0f;
        if (isRunning)
        {
            GUI.Label(guiRes.rects[5], string.Format(S._("酒会剩余时间：{0}"), Utils.TimeFormate((int)wulinParty.partyLeftTime)), CommonText.str18leftStyles[4]);
            if (MyGUI.Button(guiRes.rects[11], S._("祝酒"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                Control.guiManager.OpenGUI(new WulinPartyStatusGUI());
            }
        }

        // While a party runs or no starts are left (leftCount 0 or less), the start button is
        // drawn greyed as a plain label and cannot be clicked.
        if (isRunning || wulinParty.leftCount <= 0)
        {
            Graphics.DrawGrayTexture(guiRes.rects[6], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(guiRes.rects[6], S._("开始酒会"), CommonText.str24middleStyles[10]);
        }
        else if (MyGUI.Button(guiRes.rects[6], S._("开始酒会"), CommonStyle.buttonStyle35, CommonText.outLineColors[2]))
        {
            Control.audioManager.PlaySound("yx_ui_dianji");
            Control.prerogativeActivityManager.HandleWuLinPartyStart(true, null);
        }

        if (wulinParty.partySeats != null)
        {
            for (int i = 0; i < wulinParty.partySeats.Length; i++)
            {
                WuLinParty.PartySeat seat = wulinParty.partySeats[i];
                // Seats sit side by side, each shifted one seat width: with a width of 120, seat 2
                // is drawn 240 pixels right of rects[7].
                float ox = i * guiRes.rects[7].width;
                GUI.DrawTexture(Utils.OffsetRect(guiRes.rects[7], ox, 0), guiRes.images[7]);
                GUI.Label(Utils.OffsetRect(guiRes.rects[8], ox, 0), seat.seatName, CommonText.str18middleStyles[0]);
                // roleID above 0 marks a taken seat; an empty seat shows its invite button only
                // while no party runs.
                if (seat.roleID > 0)
                {
                    GUI.Label(Utils.OffsetRect(guiRes.rects[9], ox, 0), seat.roleName, CommonText.str18middleStyles[5]);
                }
                else if (!isRunning && MyGUI.Button(Utils.OffsetRect(guiRes.rects[9], ox, 0), S._("邀请"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                {
                    inviteSeat = seat.seatPosition;
                    // Group-local button position plus the tab's screen origin gives the picker a
                    // screen position at this seat's invite button.
                    Vector2 pos = new Vector2(TEMP_X + guiRes.rects[9].x + ox, TEMP_Y + guiRes.rects[9].y);
                    Control.guiManager.OpenGUI(new SocialMiniGUI(pos, OnSelectFriend, SocialType.Friend));
                }
            }
        }

        if (MyGUI.Button(guiRes.rects[10], S._("充值好礼"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
        {
            Control.prerogativeActivityManager.HandleWuLinPartyRecharge(true, null);
        }
    }

    private void OnSelectFriend(SocialBody role, SocialType type, string social_tag_name)
    {
        // Sends the invite for the seat stored when its button was clicked; role.id is narrowed to
        // int for the request.
        Control.prerogativeActivityManager.HandleWuLinPartyInvite(true, inviteSeat, (int)role.id, null);
    }


    public int CurrentClickButton()
    {
        return -1;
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
    }

    public void SetFoucs(bool ok)
    {
        if (gdata != null)
        {
            gdata.isFocus = ok;
        }
    }
}

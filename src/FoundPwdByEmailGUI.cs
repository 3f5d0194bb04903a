/*
 * A modal panel for requesting a password reset by email. Init builds the panel data and centres
 * it from the resource layout. Each focused frame, Action rechecks both input fields and closes
 * the panel when the user clicks outside it. Draw renders the two text fields, each with a check
 * or cross mark taken from those checks. The confirm button and the outside click both go through
 * GUIEvent, which acts only while the panel has focus and the input manager's GetState is true.
 * Close frees the resource and sets gdata to null, after which Action and Draw do nothing.
 */
using UnityEngine;

public class FoundPwdByEmailGUI :IGUI
{
    GuiData gdata;
    GUIResource guiRes;

    /// <summary>
    /// Recomputed from username by Action on every focused, shown frame; Draw and the confirm
    /// handler read this cached flag instead of checking again.
    /// </summary>
    private bool isUsernameTrue;                //账号是否填写正确
    private bool isEmailTrue;                   //邮箱是否填写正确

    /// <summary>
    /// Replaced on each GUI pass by the text area's return value, and only while the panel is
    /// focused.
    /// </summary>
    string username = string.Empty;             //用户名
    string email = string.Empty;                //注册email


    public FoundPwdByEmailGUI()
    {
    }

    /// <summary>
    /// Adds the guiRes created by Init, so Init has to run first for a real resource to be
    /// registered.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIId.FOUND_PWD_BY_EMAIL;
        guiRes = new GUIResource("FoundPwdByEmailGUI", true, 0, 0);
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        // Centres the panel. For example, a 1280-wide screen and a 600-wide panel give x = 340.
        // Action uses these coordinates for its click-outside test.
        gdata.x = (Screen.width - gdata.width) / 2.0f;
        gdata.y = (Screen.height - gdata.height) / 2.0f;
    }
    public void Open()
    {
        gdata.isShow = true;
    }
    public void Close()
    {
        // gdata is cleared together with the resource, so the null tests in Action and Draw stop
        // all work on the panel.
        gdata = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
    }
    public void Action()
    {
        if (gdata != null && gdata.isShow && gdata.isFocus)
        {
            // Both flags follow the latest typed text, so the marks in Draw and the check in
            // GUIEvent match what is on screen.
            isUsernameTrue = Utils.CheckUserName(username);
            isEmailTrue = Utils.CheckEamil(email);

            Vector2 mouseOnGUI = Control.inputManager.ScaledScreenMousePosition;
            //点到界面外自动关闭
            if (Control.inputManager.GetMouseButtonDown(0))
            {
                Rect screenrect = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
                // A left press outside the panel bounds closes it, and the return skips the rest
                // of this frame's work.
                if (screenrect.Contains(mouseOnGUI) == false)
                {
                    GUIEvent(GUIEventType.BUTTON_CLOSE);
                    return;
                }
            }
        }
    }
    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            // The group origin is recomputed from the current screen size, so every rect used in
            // Window is relative to the panel's top-left corner.
            GUI.BeginGroup(new Rect((Screen.width - gdata.width) / 2.0f, (Screen.height - gdata.height) / 2.0f, gdata.width, gdata.height));
            Window(gdata.id);
            GUI.EndGroup();
        }
    }
    void Window(int windowID)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3], 50);
        GUI.DrawTexture(guiRes.rects[4], guiRes.images[4]); //黄色线条
        MyGUI.Label(guiRes.rects[103], S._("邮箱找回"), CommonText.str26middleStyles[0], 1.0f, default(Color));


        //输入账号
        GUI.Label(guiRes.rects[9], S._("账号："), CommonText.str24rightStyles[10]);
        GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);       //框
        // Without focus the field is not drawn at all, so the text can be neither seen nor edited;
        // the empty-field placeholder still appears.
        if (gdata != null && gdata.isFocus)
        {
            // Input is capped at 12 characters.
            username = GUI.TextArea(guiRes.rects[18], username, 12, CommonText.str22leftStyles[0]);
        }

        if (username.Length == 0)
        {
            GUI.Label(guiRes.rects[18], S._("请输入账号"), CommonText.str22leftStyles[10]);
        }
        else
        {
            // Both marks share one rect and only the image index changes with the flag. A
            // non-empty but invalid name therefore shows the cross.
            if (isUsernameTrue)
            {
                GUI.DrawTexture(guiRes.rects[13], guiRes.images[13]);        //对号
            }
            else
            {
                GUI.DrawTexture(guiRes.rects[13], guiRes.images[14]);        //叉号
            }
        }


        GUI.Label(guiRes.rects[12], S._("邮箱："), CommonText.str24rightStyles[10]);
        GUI.DrawTexture(guiRes.rects[6], guiRes.images[5]);       //框
        if (gdata != null && gdata.isFocus)
        {
            // The email field accepts up to 50 characters, compared with 12 for the account.
            email = GUI.TextArea(guiRes.rects[10], email, 50, CommonText.str22leftStyles[10]);
        }

        if (email.Length == 0)
        {
            GUI.Label(guiRes.rects[10], S._("请输入绑定的邮箱"), CommonText.str22leftStyles[10]);
        }
        else
        {
            if (isEmailTrue)
            {
                GUI.DrawTexture(guiRes.rects[14], guiRes.images[13]);        //对号
            }
            else
            {
                GUI.DrawTexture(guiRes.rects[14], guiRes.images[14]);        //叉号
            }
        }





        //确定
        if (MyGUI.Button(guiRes.rects[7], S._("确定"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
        {
            GUIEvent(GUIEventType.BUTTON_SURE);
            return;
        }
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {

    }

    public GuiData GetGUIData()
    {
        return gdata;
    }

    /// <summary>
    /// Always reports no event, because clicks are dispatched straight to GUIEvent.
    /// </summary>
    public int CurrentClickButton()
    {
        return GUIEventType.NOEVENT;
    }

    public void GUIEvent(int eventType)
    {
        // The event type is recorded on the GUI manager even when the guard below then rejects it.
        Control.guiManager.currentGUIEventType = eventType;
        // The event is dropped, with no sound, when the panel has lost focus or the input
        // manager's GetState returns false.
        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }

        Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
        if (eventType == GUIEventType.BUTTON_CLOSE)
        {
            Control.guiManager.CloseGUI(GUIId.FOUND_PWD_BY_EMAIL);
        }
        else if (eventType == GUIEventType.BUTTON_SURE)
        {
            // Uses the flags from the last Action pass. If either is false, a two-second tip opens
            // and no request is sent.
            if (isEmailTrue && isUsernameTrue)
            {
                Control.messageHandler.FindPassword(username, email);
            }
            else
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0F, S._("信息填写不正确！"), CommonText.textColors[7], false));
            }
        }
    }

    /// <summary>
    /// Needs gdata, so it is only usable between Init and Close.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }
}

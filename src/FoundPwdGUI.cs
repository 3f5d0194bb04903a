/*
 * The entry panel for password recovery, offering two buttons. The email button only shows a
 * two-second "not yet open" tip; the customer-service button opens a new FoundPwdByGMGUI. Init
 * centres the panel, and Action raises CLOSE_WINDOW on a left click outside its bounds. Every
 * event passes through GUIEvent, which acts only while the panel is focused and the input
 * manager's GetState is true. Close delegates to Free, which releases the resource and sets gdata
 * to null.
 */
using UnityEngine;

public class FoundPwdGUI : IGUI
{
    private GUIResource guiRes;
    private GuiData gdata;

    /// <summary>
    /// A screen-space copy of layout rect 3, offset by the panel's centred position.
    /// </summary>
    private Rect rectCloseWindow;

    public FoundPwdGUI()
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
        gdata.id = GUIId.FOUND_PWD_GUI;
        guiRes = new GUIResource("FoundPwdGUI", true, -1, -1);
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        gdata.x = (Screen.width - gdata.width) / 2.0f;
        gdata.y = (Screen.height - gdata.height) / 2.0f;

        // Layout rects are relative to the panel, so adding gdata.x and gdata.y gives screen
        // coordinates. For example, a rect at (20,10) with the panel at (340,60) becomes (360,70).
        rectCloseWindow = new Rect(guiRes.rects[3].x + gdata.x, guiRes.rects[3].y + gdata.y, guiRes.rects[3].width, guiRes.rects[3].height);

    }
    private void Free()
    {
        gdata = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
    }
    public void Open()
    {
        gdata.isShow = true;
    }
    public void Close()
    {
        Free();
    }
    public void Action()
    {
        if (gdata != null && gdata.isShow && gdata.isFocus)
        {
            if (Control.inputManager.GetMouseButtonDown(0))
            {
                Vector2 mouseOnGUI = Control.inputManager.ScaledScreenMousePosition;
                // Built from the position computed in Init, and compared with the scaled mouse
                // position.
                Rect windowRect = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
                if (windowRect.Contains(mouseOnGUI) == false)
                {
                    GUIEvent(GUIEventType.CLOSE_WINDOW);
                    return;
                }
            }

        }
    }
    public void Draw()
    {
        if (gdata.isShow)
        {
            GUI.BeginGroup(new Rect((Screen.width - gdata.width) / 2.0f, (Screen.height - gdata.height) / 2.0f, gdata.width, gdata.height));
            ShowWindow(gdata.id);
            GUI.EndGroup();
        }

    }
    void ShowWindow(int windowID)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3], 10);
        GUI.DrawTexture(guiRes.rects[4], guiRes.images[4]); //黄色线条
        MyGUI.Label(guiRes.rects[103], S._("找回密码"), CommonText.str26middleStyles[0], 1.0f, default(Color));

        //邮箱找回
        if (MyGUI.Button(guiRes.rects[5], S._("邮箱找回"), CommonStyle.buttonStyle, default(Color)))
        {
            // There is no return here, so both buttons are still drawn and tested in the same
            // pass.
            GUIEvent(GUIEventType.BUTTON_EMAIL);
        }

        //联系客服
        if (MyGUI.Button(guiRes.rects[8], S._("联系客服"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
        {
            GUIEvent(GUIEventType.BUTTON_GM);
        }
    }
    public int CurrentClickButton()
    {
        // Always returns 0, because clicks go straight to GUIEvent.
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
        // Recorded before the focus guard, so even ignored events leave their type on the manager.
        Control.guiManager.currentGUIEventType = eventType;
        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }
        Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
        if (eventType == GUIEventType.BUTTON_EMAIL)
        {
            // The email option opens no email panel; it only shows this two-second tip.
            Control.guiManager.OpenGUI(new TipsInfoGUI(2.0F, S._("暂未开放"), CommonText.textColors[7], false));
        }
        else if (eventType == GUIEventType.BUTTON_GM)
        {
            // Each press hands the manager a newly constructed panel.
            Control.guiManager.OpenGUI(new FoundPwdByGMGUI());
        }
        else if (eventType == GUIEventType.CLOSE_WINDOW)
        {
            // CLOSE_WINDOW, raised by a click outside the panel, is the only event that closes it.
            Control.guiManager.CloseGUI(GUIId.FOUND_PWD_GUI);
        }
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }

}

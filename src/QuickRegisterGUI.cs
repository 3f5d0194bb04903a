/*
 * Asks for a password for quick registration, checks its format each frame, and on success hands
 * it to a new QuickEnterGameGUI, which creates the account. Action refreshes isPasswordTrue while
 * the window is shown and focused, Draw uses that flag for the valid or invalid marker, and
 * GUIEvent checks it again before letting the password through. A click outside the window closes
 * it, and the terms text opens QuabeVelServiceGUI.
 */
using UnityEngine;

public class QuickRegisterGUI : IGUI
{
    private GUIResource guiRes;
    GuiData gdata;
    private string strPassword = string.Empty;
    /// <summary>
    /// Result of Utils.CheckPassword on strPassword, refreshed only in Action, so it reflects the
    /// text as of the last Action call.
    /// </summary>
    private bool isPasswordTrue = false;
    
    public QuickRegisterGUI()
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
        gdata.id = (int)GUIType.QUICKREGISTERGUI;
        guiRes = new GUIResource("QuickRegisterGUI",true);
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
		gdata.x = (Screen.width - gdata.width)/2;
        gdata.y = (Screen.height - gdata.height)/2;
    }
    
    void Free()
    {
        if (guiRes != null) { guiRes.Free(); guiRes = null; }
        gdata = null;
    }

    public void Open()
    {
        gdata.isShow =true;
        
        Control.audioManager.PlaySound("yx_ui_chuangkou2");
    }

    public void Close()
    {
        Free();
    }
    
    public void Action()
    {
        if (gdata != null && gdata.isShow && gdata.isFocus)
        {
            // Rechecked every frame so the marker follows the typing.
            isPasswordTrue = Utils.CheckPassword(strPassword);
            Vector2 mp = Control.inputManager.ScaledScreenMousePosition;
            if (Control.inputManager.GetMouseButtonDown(0))
            {
                Rect windowRect = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
                if (!windowRect.Contains(mp))
                {
                    GUIEvent(0);
                    return;
                }
            }
        }
    }
    
    public void Draw()
    {
        if (gdata != null && gdata.isShow == true)
        {
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            
            QuestionWindow(gdata.id);
            GUI.EndGroup();
        }
    }
    
    void QuestionWindow(int windowId)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3],10); ;//window
        GUI.DrawTexture(guiRes.rects[13], guiRes.images[13]);//icon

        MyGUI.Label(guiRes.rects[103], S._("快速进入"), CommonText.str30middleStyles[0]);
        GUI.DrawTexture(guiRes.rects[5],guiRes.images[5]);//textField bg
        // The field is drawn, and so editable, only while this window has focus; input is masked
        // with '*' and capped at 12 characters.
        if (gdata != null && gdata.isFocus)
        {
            strPassword = Utils.GUIPasswordField(guiRes.rects[18],strPassword, '*', 12, CommonText.str20leftStyles[10]);
        }
        // Empty text shows a hint in the field's rect; otherwise images[2] or images[21] at
        // rects[2] marks the password as valid or not.
        if (strPassword.Length == 0)
        {
            GUI.Label(guiRes.rects[18], S._("请输入密码."), CommonText.str20leftStyles[10]);
        }
        else if (isPasswordTrue)
        {
            GUI.DrawTexture(guiRes.rects[2], guiRes.images[2]);
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[2], guiRes.images[21]);
        }

        GUI.Label(guiRes.rects[14], S._("注册即同意"), CommonText.str20middleStyles[9]);//str
        GUI.Label(guiRes.rects[15], S._("《游戏服务条款》"), CommonText.str20middleStyles[5]);//str
        // An invisible button over the terms label makes the label clickable and sends event 2.
        if (GUI.Button(guiRes.rects[15], string.Empty, GUIStyle.none))
        {
            GUIEvent(2);
        }
        
        if (MyGUI.Button(guiRes.rects[6],S._("完成注册"), CommonStyle.buttonStyle, CommonText.outLineColors[1])) // 6
        {
             GUIEvent(1);
           return;
        }
    }

    /// <summary>
    /// 当前点击的按钮
    /// </summary>
    /// <returns></returns>
    public int CurrentClickButton()
    {
        return 0;
    }

    public void DrawHintBox(Rect targetposition,bool showme,HintType type)
    {
    }

    public GuiData GetGUIData()
    {
        return gdata;
    }

    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;
        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }

        Control.audioManager.PlaySound("yx_ui_dianji");

        if (eventType == 0)//关闭界面
        {
            Control.guiManager.CloseGUI(this.gdata.id);
        }
        else if (eventType == 1)
        {
            // Two checks run in order: an empty password, then a bad format, each shows a
            // two-second tip and keeps this window open.
            if (strPassword.Length == 0)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("请输入密码！"), CommonText.textColors[7]));
                return;
            }
            if (!isPasswordTrue) 
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("密码格式错误！"), CommonText.textColors[7]));
                return;
            }
            // This window is closed before the next one opens, and the password is passed to it.
            Control.guiManager.CloseGUI(this.gdata.id);
            Control.guiManager.OpenGUI(new QuickEnterGameGUI(strPassword));
        }
        else if (eventType == 2)
        {
            Control.guiManager.OpenGUI(new QuabeVelServiceGUI());
        }
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }
}

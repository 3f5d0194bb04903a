/*
 * Shows a window to bind an email to the account or, if PlayerManager already holds a bound email
 * at Init, to unbind it. Both paths take two steps: request a verification code, then submit it.
 * While binding, Action checks the typed email each frame with Utils.CheckEamil, and Draw makes
 * the code and submit buttons act only when the input allows. Button presses go through GUIEvent
 * with ids 0 to 4, which call PlayerManager's bind or unbind request. BinDingSuccess records a
 * finished bind and closes the window, and SetGetCodeBtnEnable turns off the get-code button.
 */
using UnityEngine;


public class BindingAccountGUI : IGUI
{
    GuiData gdata;
    GUIResource guiRes;

    private string bindingemail = string.Empty;
    private string strVcode = string.Empty;

    /// <summary>
    /// Chooses bind or unbind mode. It is set in Init and changed only by BinDingSuccess.
    /// </summary>
    bool isAlreadyBindingEmail;
    string emailTips = S._("邮箱格式必须为***@***.***");
    /// <summary>
    /// Result of the email format check, refreshed in Action only while in bind mode.
    /// </summary>
    bool isEmailTrue = false;

    /// <summary>
    /// Once SetGetCodeBtnEnable clears this, nothing in this class sets it back, so the get-code
    /// button stays disabled for this instance.
    /// </summary>
    bool isGetCodeBtnEnable = true;

    Rect rectClose;

    public BindingAccountGUI() { }

    // 添加当前GUI涉及的资源
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.id = (int)GUIType.BINDING;
        guiRes = new GUIResource("BindingAccountGUI");
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;

        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        // A non-empty stored email switches the window to unbind mode and fills in that email. A
        // null or empty value means bind mode.
        if (PlayerManager.strBindingEmail != null && PlayerManager.strBindingEmail.Length > 0)
        {
            //是否已经绑定了邮箱
            isAlreadyBindingEmail = true;
            bindingemail = PlayerManager.strBindingEmail;
        }
        else
        {
            isAlreadyBindingEmail = false;
        }


        rectClose = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
    }

    // 打开
    public void Open()
    {
        gdata.isShow = true;

        Control.audioManager.PlaySound("yx_ui_chuangkou2", 0, 0);
    }

    // 关闭
    public void Close()
    {

        // 清空GUI数据
        gdata = null;
        // Close drops gdata and frees the resource, and Draw and Action check gdata for null, so
        // afterwards they do nothing.
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
    }

    // 按键触发
    public void Action()
    {
        if (gdata != null)
        {
            if (!gdata.isShow)
                return;
            if (!gdata.isFocus)
                return;

            Vector2 mousePoint = Control.inputManager.ScaledScreenMousePosition;
            if (Control.inputManager.GetMouseButtonDown(0))
            {
                // A click outside the window closes it through GUIEvent(0).
                if (!rectClose.Contains(mousePoint))
                {
                    GUIEvent(0);
                    return;
                }
            }
            // In unbind mode the email comes from PlayerManager and is not edited, so it is not
            // checked.
            if (!isAlreadyBindingEmail)
            {
                //绑定的时候才检查
                isEmailTrue = Utils.CheckEamil(bindingemail);//检查邮箱是否符合标准
            }
        }
    }

    // 绘制
    public void Draw()
    {
        if (gdata != null)
        {
            if (gdata.isShow)
            {
                GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));

                Window(gdata.id);

                GUI.EndGroup();
            }
        }
    }

    // GUI绘制函数
    private void Window(int windowID)
    {
        GUI.DrawTexture(guiRes.rects[3], guiRes.images[3]);

        Graphics.DrawTextureWithPixBorder(guiRes.rects[46], guiRes.images[46]);
        GUI.DrawTexture(guiRes.rects[4], guiRes.images[4]);//绑定账号

        GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);//绑定邮箱
        GUI.DrawTexture(guiRes.rects[6], guiRes.images[5]);//填写验证码

        if (isAlreadyBindingEmail)
        {
            GUI.Label(guiRes.rects[103], S._("账号解绑"), CommonText.str24middleStyles[0]);
        }
        else
        {
            GUI.Label(guiRes.rects[103], S._("绑定账号"), CommonText.str24middleStyles[0]);
        }

        //绑定邮箱
        GUI.Label(guiRes.rects[9], (S._("绑定邮箱")), CommonText.str24middleStyles[10]);

        //--------------------绑定邮箱----------------------------
        if (isAlreadyBindingEmail)
        {
            //已经绑定了邮箱
            GUI.Label(guiRes.rects[18], bindingemail, CommonText.str26middleStyles[2]);
            // GUI.enabled covers only the get-code button, so it draws disabled after
            // SetGetCodeBtnEnable. Setting it back to true keeps later controls active.
            GUI.enabled = isGetCodeBtnEnable;
            if (MyGUI.Button(guiRes.rects[7], S._("获取验证码"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                GUIEvent(3);//请求解绑邮箱验证码
            }
            GUI.enabled = true;
        }
        else
        {
            if (gdata != null && gdata.isFocus)
            {
                // The email can be edited only while focused and holds at most 50 characters. The
                // placeholder below is drawn over the field when it is empty.
                bindingemail = GUI.TextArea(guiRes.rects[18], bindingemail, 50, CommonText.str26middleStyles[2]);
            }
            if (bindingemail.Length == 0)
            {
                //Email可能为空
                GUI.Label(guiRes.rects[18], S._("请输入绑定邮箱"), CommonText.str26middleStyles[2]);

                // Without a valid email, the get-code button is drawn but its result is ignored,
                // so a click does nothing.
                MyGUI.Button(guiRes.rects[7], S._("获取验证码"), CommonStyle.buttonStyle, CommonText.outLineColors[1]);
            }
            else
            {
                if (isEmailTrue)
                {
                    //邮箱可能不为空,且是True			
                    GUI.DrawTexture(guiRes.rects[17], guiRes.images[17]);

                    GUI.enabled = isGetCodeBtnEnable;
                    if (MyGUI.Button(guiRes.rects[7], S._("获取验证码"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                    {
                        GUIEvent(1);//请求绑定邮箱验证码
                    }
                    GUI.enabled = true;
                }
                else
                {
                    //邮箱可能不为空,且是false					

                    GUI.DrawTexture(guiRes.rects[17], guiRes.images[21]);
                    // An invalid email shows the images[21] marker and the format tip.
                    GUI.Label(guiRes.rects[1], emailTips, CommonText.str22leftStyles[4]);

                    MyGUI.Button(guiRes.rects[7], S._("获取验证码"), CommonStyle.buttonStyle, CommonText.outLineColors[1]);
                }
            }
        }

        //--------------------验证码----------------------------
        GUI.Label(guiRes.rects[12], S._("验证码"), CommonText.str24middleStyles[10]);
        if (gdata != null && gdata.isFocus)
        {
            // The code field holds at most 6 characters and, like the email, can be edited only
            // while focused.
            strVcode = GUI.TextArea(guiRes.rects[10], strVcode, 6, CommonText.str26middleStyles[2]);
        }

        if (strVcode.Length == 0)
        {
            GUI.Label(guiRes.rects[10], S._("请输入验证码"), CommonText.str26middleStyles[2]);
        }


        GUI.Label(guiRes.rects[25], S._("系统会将验证码发送到绑定邮箱中，请注意查收！"), CommonText.str22leftStyles[4]);

        if (isAlreadyBindingEmail)
        {
            // Submitting is possible only with a non-empty code. Otherwise the button is drawn
            // with no effect.
            if (strVcode != null && strVcode.Length > 0)
            {
                if (MyGUI.Button(guiRes.rects[8], S._("解绑"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                {
                    GUIEvent(4);//请求解绑邮箱
                }
            }
            else
            {
                MyGUI.Button(guiRes.rects[8], S._("解绑"), CommonStyle.buttonStyle, CommonText.outLineColors[1]);
            }
        }
        else
        {
            if (strVcode != null && strVcode.Length > 0)
            {
                if (MyGUI.Button(guiRes.rects[8], S._("绑定"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                {
                    GUIEvent(2);//请求绑定邮箱
                }
            }
            else
            {
                MyGUI.Button(guiRes.rects[8], S._("绑定"), CommonStyle.buttonStyle, CommonText.outLineColors[1]);
            }
        }
    }

    // 返回涉及GUI中点击的元素的名称
    public int CurrentClickButton()
    {
        return 0;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {

    }

    // 获取GUI的数据
    public GuiData GetGUIData()
    {
        return gdata;
    }

    // GUI事件
    public void GUIEvent(int eventType)
    {
        // A filterEvent other than -1 lets only that one event id through.
        if (gdata.filterEvent != -1 && gdata.filterEvent != eventType)
            return;

        Control.guiManager.currentGUIEventType = eventType;

        if (!gdata.isFocus)
        {
            return;
        }

        // The click sound plays only after the filter and focus checks pass.
        Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);

        switch (eventType)
        {
            case 0:
                {
                    // 关闭界面
                    Control.guiManager.CloseGUI((int)(GUIType.BINDING));
                }
                break;
            // Requests pass an empty code to ask for a code and the typed code to confirm. Binding
            // also sends the email, and unbinding sends only the code.
            case 1:
                {
                    //获取绑定邮箱验证码
                    Control.playerManager.BindingAccount(true, bindingemail, string.Empty, null);
                }
                break;
            case 2:
                {
                    //绑定邮箱
                    Control.playerManager.BindingAccount(true, bindingemail, strVcode, null);
                }
                break;
            case 3:
                {
                    //获取解绑邮箱验证码
                    Control.playerManager.UnBindingAccount(true, string.Empty, null);
                }
                break;
            case 4:
                {
                    //解绑邮箱
                    Control.playerManager.UnBindingAccount(true, strVcode, null);
                }
                break;
            default:
                break;
        }
    }

    //设置窗口焦点
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }

    //绑定成功
    public void BinDingSuccess()
    {
        //改变bool值
        isAlreadyBindingEmail = true;
        // Stores the email in PlayerManager before closing, so a window initialized later starts
        // in unbind mode.
        PlayerManager.strBindingEmail = bindingemail;
        Control.guiManager.CloseGUI(this);
    }

    public void SetGetCodeBtnEnable()
    {
        isGetCodeBtnEnable = false;
    }

}

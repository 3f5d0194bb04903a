/*
 * Holds two confirmation handlers and a real-name verification window. When their dialog is
 * accepted, the handlers close the current GUI and pass the data they stored to the business
 * manager. Each handler's SetData has to run before ProcessOK, because ProcessOK only sends what
 * SetData stored. The window follows the IGUI lifecycle: Init builds its GuiData and resources,
 * Open shows it, and Action and Draw run each frame. GUIEvent turns a click outside the window or
 * on the confirm button into closing it, or into sending the entered name and ID to the message
 * handler.
 */
using UnityEngine;
using System;
using System.Linq;

/************************************************************************************/
/************************************************************************************/
//玩家申请提交群问
public class SubmitOrderQuestion : IGUIEvent
{
    //道具id
    private int iPropsID;
    /// <summary>
    /// Phone, account and nick are stored exactly as given, and nothing here checks them, so empty
    /// or null values reach SubmitOrder unchanged.
    /// </summary>
    private string strPhone;
    private string strAcount;
    private string strNick;
    public void ProcessOK()
    {
        // The dialog is closed before the request is sent; ProcessCancel only closes it and sends
        // nothing.
        Control.guiManager.CloseGUI();
        Control.businessManager.SubmitOrder(true, iPropsID, strPhone, strAcount, strNick, null);
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
    }
    /// <summary>
    /// Must be called before the dialog can be accepted; otherwise ProcessOK sends id 0 and null
    /// strings, which are the field defaults.
    /// </summary>
    public void SetData(int id, string phone, string acount, string nick)
    {
        iPropsID = id;
        strPhone = phone;
        strAcount = acount;
        strNick = nick;
    }
}

/************************************************************************************/
/************************************************************************************/
//玩家 取消 订单
public class CancleOrderQuestion : IGUIEvent
{
    public void ProcessOK()
    {
        Control.guiManager.CloseGUI();
        // Sends the id stored by SetData, which is 0 if SetData was never called.
        Control.businessManager.CancelOrder(true,lOrderID, null);
    }
    private long lOrderID;
    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
    }
    public void SetData(long lOrder)
    {
        lOrderID = lOrder;
    }
}

/************************************************************************************/
/************************************************************************************/
//防沉迷玩家实名认证界面
public class AuthenticationGUI : IGUI
{
    private GuiData gdata;
    private GUIResource guiRes;

    /// <summary>
    /// These start empty rather than null, so the Length checks in Window work before anything has
    /// been typed.
    /// </summary>
    private string strName=string.Empty;
    private string strIDCode=string.Empty;

    //产生 使用资源
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }
    /// <summary>
    /// Must run before Open, SetFoucs or GUIEvent, since they dereference gdata without a null
    /// check; Close sets gdata back to null, so Init must run again before the next Open.
    /// </summary>
    public void Init()
    {
        //初始化数据
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = (int)GuiId.AuthenticationGUI;
        guiRes = new GUIResource("AuthenticationGUI");
        gdata.x = guiRes.ox;
        gdata.y = guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
    }
    public void Open()
    {
        gdata.isShow = true;
    }
    public void Close()
    {
        gdata = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
    }
    public void Action()
    {
        Vector2 mousePos;
        // Only a visible, focused window reacts; a left click outside the centred window rectangle
        // is treated as Cancel.
        if (gdata != null && gdata.isShow && gdata.isFocus)
        {
            mousePos = Control.inputManager.ScaledScreenMousePosition;
            if (Control.inputManager.GetMouseButtonDown(0))
            {
                // This is the same centred rectangle that Draw uses, so the hit test matches what
                // is on screen; for example, a 1280-wide screen and a 600-wide window give a left
                // edge of (1280-600)/2 = 340.
                if (!new Rect((Screen.width - gdata.width) / 2, (Screen.height - gdata.height) / 2, gdata.width, gdata.height).Contains(mousePos))
                {
                    GUIEvent((int)AuthenticationGUIType.Cancel);
                    return;
                }
            }
        }
    }
    //绘制操作
    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            //绘制窗体
            GUI.BeginGroup(new Rect((Screen.width - gdata.width) / 2, (Screen.height - gdata.height) / 2, gdata.width, gdata.height));
            Window(gdata.id);
            GUI.EndGroup();
        }
    }
    private void Window(int windowID)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3], 50);
        GUI.DrawTexture(guiRes.rects[4], guiRes.images[4]);

        MyGUI.Label(guiRes.rects[103], S._("游戏防沉迷身份验证"), CommonText.str28middleStyles[0], 1, default(Color));

        GUI.Label(guiRes.rects[9], S._("姓名："), CommonText.str24rightStyles[10]);

        GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);
        // While the window lacks focus, no text area is drawn, so typed text is hidden but kept in
        // strName.
        if (gdata!=null&&gdata.isFocus)
        {
            // Input is capped at 12 characters; the placeholder below is drawn in the same rect
            // only while nothing has been typed.
            strName= GUI.TextArea(guiRes.rects[18], strName, 12, CommonText.str22middleStyles[0]);
        }
        if (strName.Length == 0)
        {
            GUI.Label(guiRes.rects[18], S._("请输入你的姓名"), CommonText.str22middleStyles[10]);
        }

        GUI.Label(guiRes.rects[12], S._("身份证："), CommonText.str24rightStyles[10]);

        GUI.DrawTexture(guiRes.rects[6], guiRes.images[5]);
        if (gdata != null && gdata.isFocus)
        {
            // Capped at 18 characters, and shares its rect with the placeholder drawn below when
            // empty.
            strIDCode = GUI.TextArea(guiRes.rects[10], strIDCode, 18, CommonText.str22middleStyles[10]);
        }
        if (strIDCode.Length == 0)
        {
            GUI.Label(guiRes.rects[10], S._("请输入你的身份证号码"), CommonText.str22middleStyles[10]);
        }

        // Confirm goes through GUIEvent, which validates the fields; the return skips the rest of
        // this frame's drawing.
        if (MyGUI.Button(guiRes.rects[7], S._("验证"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
        {
            GUIEvent((int)AuthenticationGUIType.Confirm);
            return;
        }
    }
    //显示tips
    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }
    //获取界面数据
    public GuiData GetGUIData()
    {
        return this.gdata;
    }
    //记录当前按钮
    public int CurrentClickButton()
    {
        return -1;
    }
    //界面事件处理
    public void GUIEvent(int eventType)
    {
        //设置当前被点击的类型
        Control.guiManager.currentGUIEventType = eventType;
        // The event type is recorded before this check, so even ignored clicks update
        // currentGUIEventType; nothing else happens unless the window is focused and the input
        // manager's state allows it.
        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }
        Control.audioManager.PlaySound("yx_ui_dianji");
        if (eventType == (int)AuthenticationGUIType.Cancel)
        {
            Control.guiManager.CloseGUI((int)GuiId.AuthenticationGUI);
        }
        else if (eventType == (int)AuthenticationGUIType.Confirm)
        {
            // Only emptiness is checked, so whitespace-only text passes and is sent as typed. On
            // success the window closes before the request goes out; otherwise it stays open and a
            // 2-second tip is shown.
            if (strName != string.Empty && strIDCode != string.Empty)
            {
                Control.guiManager.CloseGUI((int)GuiId.AuthenticationGUI);
                Control.messageHandler.Authentication(strName, strIDCode);
            }
            else
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("信息填写不正确！"), CommonText.textColors[7]));
            }
        }
    }
    //设置焦点
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }
}

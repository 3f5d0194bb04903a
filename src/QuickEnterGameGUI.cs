/*
 * Shows the generated account and the chosen password after quick registration and, on the login
 * button, sends a register request for them. Init must run before Draw or GUIEvent, because it
 * builds both the GuiData and the account; a click outside the centered window closes it without
 * registering.
 */
using UnityEngine;

public class QuickEnterGameGUI : IGUI
{
    private GUIResource guiRes;
    GuiData gdata;
    private string strPassword;
    private string strAccount;
    
    /// <summary>
    /// The password comes from QuickRegisterGUI after it passed that window's format check.
    /// </summary>
    public QuickEnterGameGUI(string strPassword)
    {
        this.strPassword = strPassword;
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = (int)GUIType.QUICKENTERGAME;
        guiRes = new GUIResource("QuickEnterGameGUI", true);
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
		gdata.x = (Screen.width - gdata.width)/2;
        gdata.y = (Screen.height - gdata.height)/2;
        
        strAccount = System.DateTime.Now.ToString("yyMMdd");  
        string[] str = new string[24] { "A", "B", "C", "D", "E", "F", "G", "H", "J", "K", "L", "M", "N", "P", "Q", "R",
                                         "S", "T", "U", "V", "W", "X", "Y", "Z" };
        int rand = UnityEngine.Random.Range(0, 23);
        strAccount += str[rand];
        strAccount += UnityEngine.Random.Range(1000, 9999);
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
            Vector2 mp = Control.inputManager.ScaledScreenMousePosition;
            if (Control.inputManager.GetMouseButtonDown(0))
            {
                Rect windowRect = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
                // A left click anywhere outside the window counts as close event 0.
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
        Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3],50); ;//window
        GUI.DrawTexture(guiRes.rects[4], guiRes.images[4]);//icon
        
        MyGUI.Label(guiRes.rects[103],S._("注册成功"), CommonText.str30middleStyles[0]);
        
        GUI.Label(guiRes.rects[9],S._("账号:"), CommonText.str26rightStyles[10]);//str
        GUI.DrawTexture(guiRes.rects[5],guiRes.images[5]);//textField bg
        GUI.Label(guiRes.rects[18], strAccount, CommonText.str26leftStyles[0]);//str
        
         GUI.Label(guiRes.rects[12],S._("密码:"), CommonText.str26rightStyles[10]);//str
        GUI.DrawTexture(guiRes.rects[6],guiRes.images[5]);//textField bg
        GUI.Label(guiRes.rects[10], strPassword, CommonText.str26leftStyles[0]);//str


        if (MyGUI.Button(guiRes.rects[8],S._("登录"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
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
        // Events are dropped unless this window has focus and Control.inputManager.GetState()
        // returns true.
        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }

        Control.audioManager.PlaySound("yx_ui_dianji");

        if (eventType == 0)//关闭界面
        {
            Control.guiManager.CloseGUI(this.gdata.id);
        }
        else//"登录"
        { 
            Control.guiManager.CloseGUI(this.gdata.id);
            // The flags and the PlayerManager credentials are set before the request is sent;
            // PlayerManager keeps the password as typed, and only the sent copy goes through
            // Utils.SimpleEncrypt.
            MessageEvents.isQuickRegister = true;
            MessageEvents.isRegisterSuccess = false;
            PlayerManager.strLoginAccount =strAccount;
            PlayerManager.strLoginPwd = strPassword;
            Control.messageHandler.Register(this.strAccount, Utils.SimpleEncrypt(this.strPassword));
        }
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }
}

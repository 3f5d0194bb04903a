/*
 * Shows how many ordinary and advanced treasure-map items the player's package holds, and for each
 * kind offers either a way to obtain one or a button that uses the first stack found. Init centres
 * the window on the screen and scans the package once through FindProps, so the counts and stacks
 * stay as found until the window is built again. Action closes the window when the left mouse
 * button is pressed outside it. Every button goes through GUIEvent, which acts only with focus and
 * an active input state.
 */
using UnityEngine;
/// <summary>
/// 藏宝图概况
/// </summary>
public class CangBaoTuGUI : IGUI
{
    /// <summary>
    /// Codes for closing and the four buttons; LEFT_ values come from buttons shown when a count is
    /// zero, RIGHT_ values from buttons shown when it is positive.
    /// </summary>
    private enum GUIEventType
    {
        CLOSE = 0,
        LEFT_PUTONG = 1,
        LEFT_GAOJI = 2,
        RIGHT_PUTONG = 3,
        RIGHT_GAOJI = 4
    }

    private GUIResource guiRes;
    private GuiData gdata;

    private Rect rectCloseWindow;


    private int iPutongCount = 0;
    private Props firstPuTong;
    private int iGaoJiCount = 0;
    private Props firstGaoJi;

    /// <summary>
    /// Item id passed to PropsDropInfoGUI when the advanced map is missing.
    /// </summary>
    private int iGaoJiPropsID = 50920001;


    public CangBaoTuGUI()
    { }
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_CangBaoTuGUI;

        guiRes = new GUIResource("CangBaoTuGUI");
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        gdata.isShowBlack = true;


        // Centres the window; with a 1280-wide screen and an 800-wide window, x = (1280 - 800) / 2
        // = 240.
        gdata.x = (Screen.width - gdata.width) / 2f;
        gdata.y = (Screen.height - gdata.height) / 2f;

        // Screen-space window bounds, the same rectangle Draw uses, kept for the outside-click
        // test in Action.
        rectCloseWindow = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);

        FindProps();
    }

    /// <summary>
    /// 从背包中查找相应的物品
    /// </summary>
    private void FindProps()
    {
        // A null package leaves both counts at 0, so both sections show the obtain button.
        if (PackageManager.PackageProps == null)
            return;
        for (int m = 0; m < PackageManager.PackageProps.Length; m++)
        {
            // Skips empty slots.
            if (PackageManager.PackageProps[m] == null || PackageManager.PackageProps[m].id <= 0)
                continue;

            if (PackageManager.PackageProps[m].iBigType == EnumManager.iEnumPropsBigType[5] &&
                PackageManager.PackageProps[m].iSecondType == EnumManager.iEnumXiaoHaoSecondType[9])
            {
                // Within the matching big and second type, third type 1 counts as ordinary and 2
                // as advanced; stack sizes are summed and the first matching slot of each kind is
                // kept for use.
                if (PackageManager.PackageProps[m].iThirdType == 1)
                {
                    iPutongCount += PackageManager.PackageProps[m].iCurStack;
                    if (firstPuTong == null)
                        firstPuTong = PackageManager.PackageProps[m];
                }
                else if (PackageManager.PackageProps[m].iThirdType == 2)
                {
                    iGaoJiCount += PackageManager.PackageProps[m].iCurStack;
                    if (firstGaoJi == null)
                        firstGaoJi = PackageManager.PackageProps[m];
                }
            }
        }
    }
    private void Free()
    {
        
        // Drops the window data and resources; with gdata null, Action and Draw do nothing.
        gdata = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
    }

    /// <summary>
    /// 打开GUI
    /// </summary>
    public void Open()
    {
        gdata.isShow = true;
        Control.audioManager.PlaySound("yx_ui_chuangkou2", 0.0f, 0.0f);
    }

    /// <summary>
    /// 关闭GUI
    /// </summary>
    public void Close()
    {
        Free();
    }

    /// <summary>
    /// 每桢执行 操作
    /// </summary>
    public void Action()
    {
        if (gdata == null)
            return;
        if (gdata.isFocus == false)
            return;
        // Closes on a left press whose scaled position lies outside rectCloseWindow; presses
        // inside are left to the buttons drawn in ShowWindow.
        if (Control.inputManager.GetMouseButtonDown(0))
        {
            Vector2 pos = Control.inputManager.ScaledScreenMousePosition;

            if (!rectCloseWindow.Contains(pos))
            {
                GUIEvent((int)GUIEventType.CLOSE);
                return;
            }
        }
    }
    /// <summary>
    /// 绘制GUI
    /// </summary>
    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));

            ShowWindow(gdata.id);
            GUI.EndGroup();
        }
    }

    void ShowWindow(int iWindowID)
    {
        //元素图素
        Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3], 80);
        GUI.Label(guiRes.rects[5], S._("普通藏宝图"), CommonText.str22middleStyles[1]);


        GUI.DrawTexture(guiRes.rects[17], guiRes.images[17]);
        GUI.DrawTexture(guiRes.rects[10], guiRes.images[10]);
        MyGUI.Label(guiRes.rects[7], string.Format(S._("拥有：{0}"), iPutongCount), CommonText.str20middleStyles[0]);

        // A count of zero shows the obtain button and a positive count the use button; the use
        // path can rely on firstPuTong because a positive count needs at least one matching slot.
        if (iPutongCount <= 0)
        {
            if (MyGUI.Button(guiRes.rects[8], S._("获取"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                GUIEvent((int)GUIEventType.LEFT_PUTONG);
            }
        }
        else
        {
            if (MyGUI.Button(guiRes.rects[8], S._("寻宝"), CommonStyle.buttonStyle35, CommonText.outLineColors[2]))
            {
                GUIEvent((int)GUIEventType.RIGHT_PUTONG);
            }
        }

        GUI.Label(guiRes.rects[6], S._("高级藏宝图"), CommonText.str22middleStyles[3]);
        GUI.DrawTexture(guiRes.rects[4], guiRes.images[4]);
        GUI.DrawTexture(guiRes.rects[11], guiRes.images[11]);
        MyGUI.Label(guiRes.rects[9], string.Format(S._("拥有：{0}"), iGaoJiCount), CommonText.str20middleStyles[0]);
        if (iGaoJiCount <= 0)
        {
            if (MyGUI.Button(guiRes.rects[1], S._("获取"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                GUIEvent((int)GUIEventType.LEFT_GAOJI);
            }
        }
        else
        {
            if (MyGUI.Button(guiRes.rects[1], S._("寻宝"), CommonStyle.buttonStyle35, CommonText.outLineColors[2]))
            {
                GUIEvent((int)GUIEventType.RIGHT_GAOJI);
            }
        }
    }
    /// <summary>
    /// 由于此GUI只有两个按钮 ，直接返回 0
    /// </summary>
    /// <returns></returns>
    public int CurrentClickButton()
    {
        return 0;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type) { }

    public GuiData GetGUIData()
    {
        return gdata;
    }

    /// <summary>
    /// 处理GUI动作事件
    /// </summary>
    /// <param name="eventType"></param>
    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;
        //按钮特殊事件

        if (this.gdata.isFocus == false || Control.inputManager.GetState() == false) { return; }
        if ((int)GUIEventType.CLOSE == eventType)
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_CangBaoTuGUI);
        }
        else if ((int)(GUIEventType.LEFT_PUTONG) == eventType)//获取普通藏宝图
        {
            Control.guiManager.OpenGUI(new TaskGUI(2));
        }
        else if ((int)GUIEventType.LEFT_GAOJI == eventType)//查看高级藏宝图的获取途径
        {
            Control.guiManager.OpenGUI(new PropsDropInfoGUI(iGaoJiPropsID));
        }
        else if ((int)GUIEventType.RIGHT_PUTONG == eventType)//使用普通藏宝图
        {
            Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);
            // All GUIs are closed before the first ordinary stack found by FindProps is used
            // through a GameMenuItem.
            Control.guiManager.CloseAllGUI();
            GameMenuItem tmpGmi = new GameMenuItem();
            tmpGmi.targetProps = firstPuTong;
            tmpGmi.UseConsumeProps();
        }
        else if ((int)GUIEventType.RIGHT_GAOJI == eventType)//使用高级藏宝图
        {
            Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);
            Control.guiManager.CloseAllGUI();
            GameMenuItem tmpGmi = new GameMenuItem();
            tmpGmi.targetProps = firstGaoJi;
            tmpGmi.UseConsumeProps();
        }

    }







    /// <summary>
    /// 设置焦点区域
    /// </summary>
    public void SetFoucs(bool ok)
    {
        this.gdata.isFocus = ok;
    }
}

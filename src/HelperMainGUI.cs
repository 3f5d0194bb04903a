/*
 * Hosts the helper window with four tabs (announcement, growth, schedule and weekly calendar) as
 * child GUIs that are all created in Init and opened, focused and closed together. Each frame,
 * only the child whose index is stored in iStoreSelectTitle receives Action and Draw, and the tab
 * row changes that index through GUIEvent(1). Children are drawn inside the rects[3] group and
 * read this window's GuiData and SonGUIRect while they initialise, so both must be ready before
 * InitSonGUI runs. A click outside the window closes it through GUIEvent(0).
 */
using UnityEngine;
using System;
public class HelperMainGUI : IGUI
{
    private GUIResource guiRes;
    private GuiData gdata;

    /// <summary>
    /// The tab row area, which is rects[10] repeated four times across.
    /// </summary>
    Rect rtSelectGrid;
    /// <summary>
    /// iSelectTitle follows the tab row, while iStoreSelectTitle is the tab actually shown and
    /// changes only through GUIEvent(1).
    /// </summary>
    int iSelectTitle = 0;
    int iStoreSelectTitle = 0;

    public HelperGrowGUI helperGrowGUI;
    public HelperPostGUI helperPostGUI;
    public HelperScheduleGUI helperScheduleGUI;
    public HelperWeekGUI helperWeekGUI;
    bool isDoOnece = false;

    /// <summary>
    /// Titles in tab order; their indices match the cases in ActionSonGUI and DrawSonGUI.
    /// </summary>
    string[] strTitles = new string[] { S._("公告"), S._("成长"), S._("日程"), S._("周历") };

    public HelperMainGUI(int iOpenSonGUI = 0)
    {
        // The starting tab index is used for both values, so no switch event fires on the first
        // draw.
        iSelectTitle = iOpenSonGUI;
        iStoreSelectTitle = iOpenSonGUI;
    }

    /// <summary>
    /// 注册gui资源
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// 打开到哪个界面
    /// </summary>
    void OpenSonGUI()
    {
        // Every existing child is opened, not only the selected one.
        if (helperGrowGUI != null)
        {
            helperGrowGUI.Open();
        }
        if (helperPostGUI != null)
        {
            helperPostGUI.Open();
        }
        if (helperScheduleGUI != null)
        {
            helperScheduleGUI.Open();
        }
        if (helperWeekGUI != null)
        {
            helperWeekGUI.Open();
        }
    }

    /// <summary>
    /// 初始化界面类
    /// </summary>
    void InitSonGUI()
    {
        // Schedule data is initialised only when it is missing or empty, before the children are
        // built.
        if (Control.scheduleHelperManager.schedulePs==null|| Control.scheduleHelperManager.schedulePs.Count==0)
        {
            Control.scheduleHelperManager.Init();
        }
        // Each child is built with this window and initialised at once, so this window's position
        // and resource must already exist at this point.
        helperGrowGUI = new HelperGrowGUI(this);
        helperGrowGUI.Init();

        helperPostGUI = new HelperPostGUI(this);
        helperPostGUI.Init();
        helperScheduleGUI = new HelperScheduleGUI(this);
        helperScheduleGUI.Init();
        helperWeekGUI = new HelperWeekGUI(this);
        helperWeekGUI.Init();
    }

   /// <summary>
   /// 释放界面类
   /// </summary>
    void FreeSonGUI()
    {
        if (helperGrowGUI != null)
        {
            helperGrowGUI.Close();
            helperGrowGUI = null;
        }
        if (helperPostGUI != null)
        {
            helperPostGUI.Close();
            helperPostGUI = null;
        }
        if (helperScheduleGUI != null)
        {
            helperScheduleGUI.Close();
            helperScheduleGUI = null;
        }
        if (helperWeekGUI != null)
        {
            helperWeekGUI.Close();
            helperWeekGUI = null;
        }
    }

    /// <summary>
    /// Index mapping is 0 announcement, 1 growth, 2 schedule and 3 weekly calendar; any other value
    /// does nothing.
    /// </summary>
    void ActionSonGUI(int index)
    {
        switch (index)
        {
            case 1:
                if (helperGrowGUI != null)
                {
                    helperGrowGUI.Action();
                }
                break;
            case 0:
                if (helperPostGUI != null)
                {
                    helperPostGUI.Action();
                }
                break;
            case 2:
                if (helperScheduleGUI!= null)
                {
                    helperScheduleGUI.Action();
                }
                break;
            case 3:
                if (helperWeekGUI != null)
                {
                    helperWeekGUI.Action();
                }
                break;
        }
    }

    void DrawSonGUI(int index)
    {
        switch (index)
        {
            case 1:
                if (helperGrowGUI != null)
                {
                    helperGrowGUI.Draw();
                }
                break;
            case 0:
                if (helperPostGUI != null)
                {
                    helperPostGUI.Draw();
                }
                break;
            case 2:
                if (helperScheduleGUI != null)
                {
                    helperScheduleGUI.Draw();
                }
                break;
            case 3:
                if (helperWeekGUI != null)
                {
                    helperWeekGUI.Draw();
                }
                break;
        }
    }

    void SetSonGUIFoucs(bool ok)
    {
        if (helperGrowGUI!=null)
        {
            helperGrowGUI.SetFoucs(ok);
        }
        if (helperPostGUI != null)
        {
            helperPostGUI.SetFoucs(ok);
        }
        if (helperScheduleGUI != null)
        {
            helperScheduleGUI.SetFoucs(ok);
        }
        if (helperWeekGUI != null)
        {
            helperWeekGUI.SetFoucs(ok);
        }
    }

    // 获得当前子界面的数据Rect
    public Rect SonGUIRect { get { return guiRes.rects[3]; } }
    /// <summary>
    /// 设置当前GUI为初始值
    /// </summary>
    public void Init()
    {
        //实例化数据类
        gdata = new GuiData();
        //设置当前界面
        gdata.isShow = false;
        //设置当前界面ID
        gdata.id = GUIDef.GUI_HelperMainGUI;
        //设置当前界面的阴影
        gdata.isShowBlack = true;

        //读取Style
        guiRes = new GUIResource("HelperMainGUI", true, -1, -1);

        //获取整个界面宽度
        gdata.width = guiRes.width;

        //获取整个界面高度
        gdata.height = guiRes.height;

        //设置界面坐标
        gdata.x = (Screen.width - gdata.width) / 2;
        gdata.y = (Screen.height - gdata.height) / 2;

        //选择按钮区域
        rtSelectGrid = new Rect(guiRes.rects[10].x, guiRes.rects[10].y,guiRes.rects[10].width* 4, guiRes.rects[10].height);

        //初始化部分界面
        InitSonGUI();
        Debuger.Log("打开小助手主界面");
    }

    /// <summary>
    /// 释放界面资源
    /// </summary>
    private void Free()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;
        // Children are closed after this window's resource is freed and its data cleared.
        FreeSonGUI();
    }
    public void Open()
    {
        gdata.isShow = true;
        OpenSonGUI();
    }

    public void Close()
    {
        Free();
    }

    public void Action()
    {
        if (gdata != null && gdata.isShow && gdata.isFocus)
        {
            // The child's Action runs before the outside-click check, so the selected page still
            // handles input on the frame that closes the window.
            ActionSonGUI(iStoreSelectTitle);
            if (Control.inputManager.GetMouseButtonDown(0))
            {
                // The window rect is in screen coordinates, matching the scaled mouse position.
                if (new Rect(gdata.x, gdata.y, gdata.width, gdata.height).Contains(Control.inputManager.ScaledScreenMousePosition) == false)//判断鼠标范围
                {
                    GUIEvent(0);
                } 
            }
        }
    }

    public void Draw()
    {

        if (gdata != null && gdata.isShow )
        {
            GUI.BeginGroup(new Rect(gdata.x,gdata.y,gdata.width,gdata.height));
            Window(gdata.id);
            GUI.EndGroup();
        }
    }

    private void Window(int id)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[19],guiRes.images[19],60);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[37],guiRes.images[37],30);
        GUI.DrawTexture(guiRes.rects[2], guiRes.images[2]);

        MyGUI.Label(guiRes.rects[65], S._("小助手"), CommonText.str30middleStyles[0]);
//绘制标题选择按钮
        bool bEnabled = GUI.enabled;
        if (gdata != null)
        {
            // The tab row is disabled while the window lacks focus or the input manager's state is
            // off; the previous enabled state is restored right after.
            GUI.enabled = bEnabled && gdata.isFocus && Control.inputManager.GetState();
        }
        iSelectTitle = MyGUI.SelectionGrid(rtSelectGrid, iSelectTitle, strTitles, 4, CommonStyle.selectionGridDownStyle);
        GUI.enabled = bEnabled;
        // A new tab choice is stored through GUIEvent(1) before the child is drawn, so the new
        // page appears in the same frame.
        if (iSelectTitle != iStoreSelectTitle)
        {
            GUIEvent(1);
        }

        // Children position themselves relative to this rects[3] group, which is the rect
        // SonGUIRect returns.
        GUI.BeginGroup(guiRes.rects[3]);
        DrawSonGUI(iStoreSelectTitle);
        GUI.EndGroup();
    }

    public void GUIEvent(int eventType)
    {
        ///设置当前事件类型
        Control.guiManager.currentGUIEventType = eventType;

        ///判断界面是否处于可输入状态
        if (!gdata.isFocus || !Control.inputManager.GetState())
        { return; }

        //处理事件
        if (eventType != 0)
        {
            Control.audioManager.PlaySound("yx_ui_dianji");
        }

        // Event 0 closes the window without the click sound; event 1 commits the tab choice.
        switch (eventType)
        {
            case 0:
                //关闭该界面
                Control.guiManager.CloseGUI(GUIDef.GUI_HelperMainGUI);
                break;
            case 1:
                iStoreSelectTitle=iSelectTitle;
                break;
        }
    }


    /// <summary>
    /// 设置界面是否获得焦点
    /// </summary>
    /// <param name="ok"></param>
    public void SetFoucs(bool ok)
    {
        // Focus goes to every child, including the tabs that are not shown.
        gdata.isFocus = ok;
        SetSonGUIFoucs(ok);
    }

    /// <summary>
    /// 设置鼠标点击到哪个按钮上了，用于引导
    /// </summary>
    /// <returns></returns>
    public int CurrentClickButton()
    {
        return 0; ;
    }

    /// <summary>
    /// 说明tips
    /// </summary>
    /// <param name="targetposition"></param>
    /// <param name="showme"></param>
    /// <param name="type"></param>
    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }

    public GuiData GetGUIData()
    {
        return this.gdata;
    }
}

/*
 * Shows a centered, text-only window for a multiple-rewards event, with a countdown read from a
 * timed event that Init registers with the event timer manager. Action raises the close event when
 * a mouse release lands outside the window while it is focused. GUIEvent then closes the window
 * through the GUI manager. Close frees the layout and gdata, which makes Draw and Action skip.
 */
using UnityEngine;


public class MultipleRewardsGUI : IGUI
{
    //游戏资源对象
    private GUIResource guiRes;
    //窗口数据对象
    private GuiData gdata;

    //多倍奖励限时事件
    public MultipleRewardsLimitTimeEvent multipleRewardsLimitTimeEvent;

    //构造函数
    public MultipleRewardsGUI()
    {
    }

    //设置游资源管理器的GUIResource队列
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(this.guiRes);
    }

    //初始化
    public void Init()
    {
        this.gdata = new GuiData();
        this.gdata.isShow = false;
        this.gdata.id = GUIDef.GUI_MultipleRewardsGUI;

        //初始化资源
        this.guiRes = new GUIResource("MultipleRewardsGUI", true, -1, -1);
        this.gdata.width = this.guiRes.width;
        this.gdata.height = this.guiRes.height;
        // Centers on screen; a 1280-wide screen and an 800-wide window give x = 240.
        this.gdata.x = (Screen.width - this.gdata.width) / 2f;
        this.gdata.y = (Screen.height - this.gdata.height) / 2f;

        //初始化多倍奖励限时事件
        this.multipleRewardsLimitTimeEvent = new MultipleRewardsLimitTimeEvent(172800,true);
        Control.eventTimerManager.Add(this.multipleRewardsLimitTimeEvent);

        Debuger.Log("打开多倍奖励界面");
    }

    //释放资源
    private void Free()
    {
        //释放其它对象
        if (this.guiRes != null)
        {
            this.guiRes.Free();
            this.guiRes = null;
        }

        this.gdata = null;
    }

    //打开
    public void Open()
    {
        this.gdata.isShow = true;
        Control.audioManager.PlaySound("yx_ui_tabqiehuan");
    }

    //关闭
    public void Close()
    {
        this.Free();
    }

    //操作
    public void Action()
    {
        // Only a mouse release outside the window rectangle closes it; clicks inside do nothing
        // here.
        if (this.gdata != null && this.gdata.isShow == true && this.gdata.isFocus == true && Control.inputManager.GetMouseButtonUp(0) == true)
        {
            Rect winRect = new Rect(this.gdata.x, this.gdata.y, this.gdata.width, this.gdata.height);
            if (!winRect.Contains(Control.inputManager.ScaledScreenMousePosition))
            {
                this.GUIEvent(SortIndex.GUIEVENTTYPE0);
            }
        }
    }

    //绘制
    public void Draw()
    {
        if (this.gdata != null && this.gdata.isShow == true)
        {
            // The group places guiRes rects relative to the window origin, the same rectangle
            // Action tests against.
            GUI.BeginGroup(new Rect(this.gdata.x, this.gdata.y, this.gdata.width, this.gdata.height));
            this.Window(this.gdata.id);
            GUI.EndGroup();
        }
    }

    //窗口
    private void Window(int id)
    {
        GUI.DrawTexture(this.guiRes.rects[15],this.guiRes.images[15]);

        GUI.DrawTexture(this.guiRes.rects[17], this.guiRes.images[17]);
        GUI.Label(this.guiRes.rects[16], S._("活动时间："), CommonText.str24leftStyles[4]);
        GUI.Label(this.guiRes.rects[6], "6.20-6.22", CommonText.str24leftStyles[5]);

        GUI.Label(this.guiRes.rects[1], S._("剩余时间："), CommonText.str24leftStyles[4]);
        // The remaining time is fetched and formatted again on every draw, so the countdown
        // updates live.
        GUI.Label(this.guiRes.rects[7], Utils.GetTime(this.multipleRewardsLimitTimeEvent.GetSurplusTime()), CommonText.str24leftStyles[5]);
        GUI.Label(this.guiRes.rects[20], S._("多倍奖励艺术字"), CommonText.str30middleStyles[0]);
        GUI.Label(this.guiRes.rects[21], S._("活动说明："), CommonText.str20leftStyles[10]);

        GUI.Label(this.guiRes.rects[22], S._("活动内容"), CommonText.str20upperleftStyles[9]);

        GUI.Label(this.guiRes.rects[2], S._("活动范围："), CommonText.str20leftStyles[10]);
        GUI.Label(this.guiRes.rects[3], S._("活动条件："), CommonText.str20leftStyles[10]);

        GUI.Label(this.guiRes.rects[4], S._("全副本 / 军营外野、山谷"), CommonText.str20leftStyles[10]);
        GUI.Label(this.guiRes.rects[5], S._("角色31至50级 / VIP4级以上"), CommonText.str20leftStyles[10]);
    }

    // 返回选中按钮的位置
    public int CurrentClickButton()
    {
        return 0;
    }

    // 绘图提示框
    // targetposition:要提示的矩形
    // showme:是否绘制
    // type:类型(方形、圆形......)
    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }

    // 返回本窗口GuiData的引用
    public GuiData GetGUIData()
    {
        return this.gdata;
    }

    //GUI中的事件
    public void GUIEvent(int eventType)
    {
        
        // The click sound and the close only happen when the window is focused and the input state
        // allows it.
        Control.guiManager.currentGUIEventType = eventType;
        if (!this.gdata.isFocus || !Control.inputManager.GetState())
            return;

        Control.audioManager.PlaySound("yx_ui_dianji");
        if (eventType == (int)SortIndex.GUIEVENTTYPE0)
        {
            Debuger.Log("关闭多倍奖励界面");
            Control.guiManager.CloseGUI(GUIDef.GUI_MultipleRewardsGUI);
        }
    }

    //设置此窗口的焦点属性
    public void SetFoucs(bool ok)
    {
        this.gdata.isFocus = ok;
    }
}

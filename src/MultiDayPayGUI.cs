/*
 * Shows the recharge activity stored under key 6 inside the parent pay-activity window's sub-area.
 * The activity's later packs go in a scrollable list with one row per suit, and pack 0 gets a
 * fixed panel; claim and reward clicks go to the recharge and package managers. Init sizes the
 * scroll content from the suit count and makes layout rects relative to the row template rect 14,
 * so rows stack by adding a running Y. While focused, Action reads the slider offset each frame
 * and ShowArea shifts the list by it. Close frees every reference, so Init has to run again before
 * the window can be reopened.
 */
using UnityEngine;

public class MultiDayPayGUI : IGUI
{
    private GUIResource guiRes;
    // 窗口数据
    private GuiData gdata;
    /// <summary>
    /// Parent window; its GuiData origin plus SonGUIRect is where this view is drawn, and Init uses
    /// them to place the slider in screen coordinates.
    /// </summary>
    private PayActivityMainGUI pam;
    private SliderControl sliderControl;
    /// <summary>
    /// Offset returned by SliderUpDown, used as the inner group's Y in ShowArea; 0 shows the top of
    /// the list.
    /// </summary>
    private float sliderY = 0;
    /// <summary>
    /// Extra scrollable height: total suits across every pack times the row height. Packs with 1, 2
    /// and 3 suits and a row height of 100 give 600.
    /// </summary>
    private float sideHeight;
    private Activity act;
    /// <summary>
    /// Start and end line shown above act.des at the bottom of ShowArea.
    /// </summary>
    private string actTimeDes = string.Empty;

    /// <summary>
    /// Vertical pitch between list rows, taken from the height of rect 14.
    /// </summary>
    private float heightSpace;
    /// <summary>
    /// Horizontal pitch between reward icons, taken from the width of rect 25.
    /// </summary>
    private float widthSpace;

    //Rect index=14
    private Rect rect_1;//index=22
    private Rect rect_2;//index=9
    private Rect rect_3;//index=7

    private Rect rect_5;//index=35
    private Rect rect_8;//index=8

    /// <summary>
    /// Screen offset of the parent's sub-area: parent window origin plus SonGUIRect origin.
    /// </summary>
    private int TEMP_X;
    private int TEMP_Y;

    public MultiDayPayGUI(PayActivityMainGUI mainGUI)
    {
        this.pam = mainGUI;
    }

    // 设置游资源管理器的GUIResource队列
    public void SetGUIResourceList()
    {
        // guiRes is only created in Init, so calling this before Init adds null to the manager's
        // list.
        Control.guiManager.guiResources.Add(this.guiRes);
    }

    // 初始化
    public void Init()
    {
        this.gdata = new GuiData();
        this.gdata.isShow = false;
        this.gdata.id = GUIDef.GUI_MultiDayPayGUI;

        // The layout's origin and size become the window data; layout indexes used below refer to
        // its rects and images.
        this.guiRes = new GUIResource("MultiDayPayGUI", true, 0, 0);
        this.gdata.x = (int)this.guiRes.ox;
        this.gdata.y = (int)this.guiRes.oy;
        this.gdata.width = this.guiRes.width;
        this.gdata.height = this.guiRes.height;

        // Without packs the time text stays empty and there is nothing to scroll.
        if (Control.rechargeAwardsManager.acts.TryGetValue(6, out act))
        {
            int total = 0;
            if (act.packs != null)
            {
                actTimeDes = string.Format(S._("活动时间：{0}至{1}"), act.start_time, act.end_time);
                for (int i = 0; i < act.packs.Length; i++)
                {
                    total += act.packs[i].suits.Count;
                }
                // Every pack counts here, and each suit adds one row height.
                sideHeight = total * guiRes.rects[14].height;
            }
            else
            {
                actTimeDes = string.Empty;
                sideHeight = 0;
            }
        }

        heightSpace = guiRes.rects[14].height;
        widthSpace = guiRes.rects[25].width;

        // Each row element is stored as an offset from rect 14, so adding nextYPos moves it into
        // row n. Rect 22 at (120, 340) with rect 14 at (100, 300) becomes (20, 40, w, h).
        rect_1 = new Rect(guiRes.rects[22].x - guiRes.rects[14].x, guiRes.rects[22].y - guiRes.rects[14].y, guiRes.rects[22].width, guiRes.rects[22].height);
        rect_2 = new Rect(guiRes.rects[9].x - guiRes.rects[14].x, guiRes.rects[9].y - guiRes.rects[14].y, guiRes.rects[9].width, guiRes.rects[9].height);
        rect_3 = new Rect(guiRes.rects[7].x - guiRes.rects[14].x, guiRes.rects[7].y - guiRes.rects[14].y, guiRes.rects[7].width, guiRes.rects[7].height);

        rect_5 = new Rect(guiRes.rects[35].x - guiRes.rects[14].x, guiRes.rects[35].y - guiRes.rects[14].y, guiRes.rects[35].width, guiRes.rects[35].height);
        rect_8 = new Rect(guiRes.rects[8].x - guiRes.rects[14].x, guiRes.rects[8].y - guiRes.rects[14].y, guiRes.rects[8].width, guiRes.rects[8].height);

        this.TEMP_X = (int)pam.GetGUIData().x + (int)this.pam.SonGUIRect.x;
        this.TEMP_Y = (int)pam.GetGUIData().y + (int)this.pam.SonGUIRect.y;

        // The slider covers the list viewport, rect 16, shifted by TEMP_X/TEMP_Y because it is not
        // drawn inside the GUI groups. SlideToTop starts the list at its first row.
        this.sliderControl = new SliderControl(new Rect(this.guiRes.rects[16].x + TEMP_X, this.guiRes.rects[16].y + TEMP_Y, this.guiRes.rects[16].width, this.guiRes.rects[16].height), Control.inputManager, pam.GetGUIData());
        this.sliderControl.SlideToTop();
    }

    private void Free()
    {
        // Drops every reference. Draw and Action then skip through their gdata null checks, but
        // Open needs a fresh Init.
        this.pam = null;
        if (this.guiRes != null)
        {
            this.guiRes.Free();
            this.guiRes = null;
        }
        this.gdata = null;
        this.act = null;
        this.sliderControl = null;
        this.actTimeDes = null;
    }

    // 打开
    public void Open()
    {
        Control.audioManager.PlaySound("yx_ui_tabqiehuan");
        this.gdata.isShow = true;
    }

    // 关闭
    public void Close()
    {
        this.Free();
    }

    // 一堆操作
    public void Action()
    {
        // Scrolling only follows input while the window has focus; sideHeight is passed as the
        // content height beyond the viewport.
        if (this.sliderControl != null && this.gdata != null && this.gdata.isFocus == true)
        {
            this.sliderY = this.sliderControl.SliderUpDown(this.sideHeight, 0);
        }
    }

    //画元素
    public void Draw()
    {
        if (this.gdata != null && this.gdata.isShow == true && null != this.pam)
        {
            // ShowArea draws relative to the parent's sub-area. The slider arrow is drawn after
            // EndGroup because the slider uses screen coordinates.
            GUI.BeginGroup(this.pam.SonGUIRect);
            this.ShowArea();
            GUI.EndGroup();

            if (this.sliderControl != null)
            {                
                this.sliderControl.DrawFlashingArrow(false);
            }            
        }
    }

    /// <summary>
    /// Draws the background frames, then the scrolled list clipped to rect 16, then the fixed
    /// pack-0 panel, then the time and description text.
    /// </summary>
    private void ShowArea()
    {
        Graphics.DrawTextureWithPixBorder(this.guiRes.rects[15], this.guiRes.images[15], 50);
        Graphics.DrawTextureWithPixBorder(this.guiRes.rects[2], this.guiRes.images[2], 50);
        GUI.DrawTexture(this.guiRes.rects[6], this.guiRes.images[6]);

        // The outer group clips to the viewport. The inner group is moved by sliderY and made
        // sideHeight taller, so rows below the viewport can scroll into view.
        GUI.BeginGroup(this.guiRes.rects[16]);
        GUI.BeginGroup(new Rect(0, this.sliderY, this.guiRes.rects[16].width, this.guiRes.rects[16].height + this.sideHeight));
        if (this.act.packs != null)
        {
            float nextYPos = 0;
            // Starts at pack 1 because pack 0 is drawn in the fixed panel below; each suit of each
            // pack gets its own row.
            for (int i = 1; i < this.act.packs.Length; i++)
            {
                for (int j = 0; j < this.act.packs[i].suits.Count; j++)
                {
                    Graphics.DrawTextureWithPixBorder(new Rect(this.rect_3.x, this.rect_3.y + nextYPos, rect_3.width, rect_3.height), this.guiRes.images[7], 30);
                    // Packs with several suits tag each row with j + 1, so the second suit shows
                    // 2.
                    if (this.act.packs[i].suits.Count > 1)
                    {
                        MyGUI.Label(new Rect(this.rect_2.x, this.rect_2.y + nextYPos, this.rect_2.width, this.rect_2.height), string.Format(S._("{0}<color=lime>[可选套餐{1}]</color>"), this.act.packs[i].name, j + 1), CommonText.str20leftStyles[0]);
                    }
                    else
                    {
                        MyGUI.Label(new Rect(this.rect_2.x, this.rect_2.y + nextYPos, this.rect_2.width, this.rect_2.height), this.act.packs[i].name, CommonText.str20leftStyles[0]);
                    }

                    if (this.act.packs[i].suits[j].pas != null)
                    {
                        for (int k = 0; k < this.act.packs[i].suits[j].pas.Length; k++)
                        {
                            // Reward k is moved right by k * widthSpace; with widthSpace 80, the
                            // third reward (k = 2) sits 160 to the right of rect_1.
                            Rect rect_local = new Rect(this.rect_1.x + k * widthSpace, this.rect_1.y + nextYPos, this.rect_1.width, this.rect_1.height);
                            Graphics.DrawRewardInfo(rect_local, this.act.packs[i].suits[j].pas[k]);
                            // A transparent button over the icon stores the reward and raises
                            // event type 2. In the list, a click also needs sliderControl.IsClick.
                            if (GUI.Button(rect_local, string.Empty, CommonStyle.rectEmptyButtonStyle) && sliderControl.IsClick)
                            {
                                this.selectReward = this.act.packs[i].suits[j].pas[k];
                                this.GUIEvent(SortIndex.GUIEVENTTYPE2);
                            }
                        }
                    }

                    // times chooses the button state: 0 gives a greyed claim label, a negative
                    // value a greyed claimed label, and a positive value a live claim button.
                    if (this.act.packs[i].times == 0)
                    {
                        Graphics.DrawGrayTexture(new Rect(this.rect_8.x, this.rect_8.y + nextYPos, rect_8.width, rect_8.height), CommonStyle.buttonStyle.normal.background);
                        MyGUI.Label(new Rect(this.rect_8.x, this.rect_8.y + nextYPos, rect_8.width, rect_8.height), S._("领取"), CommonText.str24middleStyles[10]);

                    }
                    else if (this.act.packs[i].times < 0)
                    {
                        Graphics.DrawGrayTexture(new Rect(this.rect_8.x, this.rect_8.y + nextYPos, rect_8.width, rect_8.height), CommonStyle.buttonStyle.normal.background);
                        MyGUI.Label(new Rect(this.rect_8.x, this.rect_8.y + nextYPos, rect_8.width, rect_8.height), S._("已领取"), CommonText.str24middleStyles[10]);
                    }
                    else if(MyGUI.Button(new Rect(this.rect_8.x, this.rect_8.y + nextYPos, rect_8.width, rect_8.height), S._("领取"), CommonStyle.buttonStyle, CommonText.outLineColors[1]) && sliderControl.IsClick)
                    {
                        // The ids go into fields because GUIEvent takes only the event type.
                        this.act_id = this.act.id;
                        this.pack_id = this.act.packs[i].id;
                        this.set_id = this.act.packs[i].suits[j].id;
                        this.GUIEvent(SortIndex.GUIEVENTTYPE1);
                    }
                    // Each suit row advances the running Y by one row height.
                    nextYPos += heightSpace;
                }
            }
        }
        GUI.EndGroup();       
        GUI.EndGroup();

        Graphics.DrawTextureWithPixBorder(new Rect(this.guiRes.rects[11].x, this.guiRes.rects[11].y, this.guiRes.rects[11].width, this.guiRes.rects[11].height), this.guiRes.images[7], 30);
        GUI.DrawTexture(this.guiRes.rects[17], this.guiRes.images[17]);
        MyGUI.Label(this.guiRes.rects[34], S._("豪华大礼"), CommonText.str26middleStyles[0]);

        // The fixed panel shows only the first suit of pack 0. Its buttons are not gated by
        // sliderControl.IsClick.
        if (this.act.packs != null && this.act.packs.Length > 0)
        {
            MyGUI.Label(this.guiRes.rects[31], this.act.packs[0].name, CommonText.str20leftStyles[0]);
            if (this.act.packs[0].suits[0].pas != null)
            {
                for (int k = 0; k < this.act.packs[0].suits[0].pas.Length; k++)
                {
                    Rect rect_local = new Rect(this.guiRes.rects[36].x + k * widthSpace, this.guiRes.rects[36].y, this.guiRes.rects[36].width, this.guiRes.rects[36].height);
                    Graphics.DrawRewardInfo(rect_local, this.act.packs[0].suits[0].pas[k]);
                    if (GUI.Button(rect_local, string.Empty, CommonStyle.rectEmptyButtonStyle))
                    {
                        this.selectReward = this.act.packs[0].suits[0].pas[k];
                        this.GUIEvent(SortIndex.GUIEVENTTYPE2);
                    }
                }
            }

            // Same times rule as the list rows: 0 is greyed, a negative value is claimed, and a
            // positive value is a live button.
            if (this.act.packs[0].times == 0)
            {
                Graphics.DrawGrayTexture(this.guiRes.rects[30], CommonStyle.buttonStyle.normal.background);
                MyGUI.Label(this.guiRes.rects[30], S._("领取"), CommonText.str24middleStyles[10]);
            }                
            else if (this.act.packs[0].times < 0)
            {
                Graphics.DrawGrayTexture(this.guiRes.rects[30], CommonStyle.buttonStyle.normal.background);
                MyGUI.Label(this.guiRes.rects[30], S._("已领取"), CommonText.str24middleStyles[10]);
            }
            else if (MyGUI.Button(this.guiRes.rects[30], S._("领取"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                this.act_id = this.act.id;
                this.pack_id = this.act.packs[0].id;
                this.set_id = this.act.packs[0].suits[0].id;
                this.GUIEvent(SortIndex.GUIEVENTTYPE1);
            }
        }
        // Time line and activity description are joined with a newline into one label.
        MyGUI.Label(this.guiRes.rects[1], string.Format("{0}\n{1}", this.actTimeDes, this.act.des), CommonText.str20leftStyles[0]);
    }

    public int CurrentClickButton()
    {
        // No button index is tracked; this always returns 0.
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

    /// <summary>
    /// Ids from the last claim click, read by GUIEvent for type 1.
    /// </summary>
    private int act_id;
    private int pack_id;
    private int set_id;
    /// <summary>
    /// Reward from the last icon click, passed to ViewReward for type 2.
    /// </summary>
    private Reward selectReward;

    // GUI中的事件
    public void GUIEvent(int eventType)
    {
        // The event type is recorded on the manager before the focus and input check, so it is set
        // even when the event is then ignored.
        Control.guiManager.currentGUIEventType = eventType;
        if (!this.gdata.isFocus || !Control.inputManager.GetState())
            return;    
        if (eventType == SortIndex.GUIEVENTTYPE1)
        {
            Control.rechargeAwardsManager.GetAwards(true, act_id, pack_id, set_id);
        }
        else if (eventType == SortIndex.GUIEVENTTYPE2)
        {
            Control.packageManager.ViewReward(this.selectReward);
        }
    }

    // 设置此窗口的焦点属性
    public void SetFoucs(bool ok)
    {
        this.gdata.isFocus = ok;
        if (this.sliderControl != null)
        {
            // The slider's focus mirrors the window's, so scrolling stops when the window loses
            // focus.
            this.sliderControl.SetFoucs(ok);            
        }         
    }

}

///<summary>多种类型按钮</summary>
///<para>普通按钮，点击后松开回复"正常状态"</para>
///<para>单选按钮，点击松开回复"选中状态"</para>
public class MultipleButton
{
    /// <summary>
    /// With isEnable true, a TYPE_NULL button draws nothing in Draw, because only NORMAL and CHOICE
    /// have branches.
    /// </summary>
    public static int TYPE_NORMAL = 0; //普通按钮
    public static int TYPE_CHOICE = 1; //选择按钮
    public static int TYPE_NULL = 2; //空按钮
    public static int STATUS_OPEN = 1; //打开状态
    public static int STATUS_CLOSE = 2; //关闭状态

    private GUIStyle style;
    private int type; //按钮类型
    private int status; //当前状态
    private int fontSize; //字体大小
    private Texture2D upImage; //按钮正常图片
    private Texture2D downImage; //按钮点击时图片
    private bool isEnable; //按钮是否有效
    /// <summary>
    /// True from a press inside the rect until release, or until no touch is over it; drives the
    /// pressed image and the repeat firing.
    /// </summary>
    private bool isClick;
    /// <summary>
    /// fStartTime and hadRecordTouchTime time the repeat firing while a press is held.
    /// </summary>
    private float fStartTime;//开始记录时间时刻(Time.time)
    private bool hadRecordTouchTime = false; //是否已经记录
    public bool needTouchClick = false;//是否需要支持连续点击(一直按着不放时持续响应)

    public MultipleButton(int btnType, Texture2D upImg, Texture2D downImg, bool needTouchClick = false)
    {
        type = btnType;
        upImage = upImg;
        downImage = downImg;
        status = STATUS_OPEN;
        isEnable = true;
        isClick = false;
        this.needTouchClick = needTouchClick;
    }

    public void SetEnable(bool ok)
    {
        isEnable = ok;
    }

    public void SetStatus(bool status)
    {
        if (status)
            this.status = STATUS_OPEN;
        else
            this.status = STATUS_CLOSE;
    }

    /// <summary>
    /// Only UpdateMobile is used here; a disabled button never reports a click.
    /// </summary>
    public bool Update(Rect rect)
    {
        if (isEnable)
        {
            return UpdateMobile(rect);
        }

        return false;
    }

    /// <summary>
    /// Returns true on the frame of a press inside the rect. While the press is held with
    /// needTouchClick, it also returns true every 0.18 s. A release over a choice button toggles
    /// its status.
    /// </summary>
    public bool UpdatePc(Rect rect)
    {
        bool canClick = false;
        Vector3 pos = Control.inputManager.ScaledScreenMousePosition;
        if (Control.inputManager.GetMouseButtonDown(0))
        {

            // The bounds check includes the right and bottom edges, which Rect.Contains excludes.
            if (pos.x >= rect.x && pos.x <= rect.x + rect.width &&
                pos.y >= rect.y && pos.y <= rect.y + rect.height)
            {
                isClick = true;
                canClick = true;
                hadRecordTouchTime = false; //记录
            }
            else
            {
                isClick = false;
            }
        }
        else if (Control.inputManager.GetMouseButtonUp(0))
        {
            if (pos.x >= rect.x && pos.x <= rect.x + rect.width &&
                pos.y >= rect.y && pos.y <= rect.y + rect.height)
            {
                if (type == TYPE_CHOICE)
                    status = status == STATUS_OPEN ? STATUS_CLOSE : STATUS_OPEN;
            }

            hadRecordTouchTime = false;
            isClick = false;
        }
        else if (Control.inputManager.GetMouseButton(0))
        {//持续按下未松开点击
            if (needTouchClick && isClick)
            {
                if (!hadRecordTouchTime)
                {
                    fStartTime = Time.time;
                    hadRecordTouchTime = true;
                }
                // The first held frame after the press records fStartTime. Repeats then fire once
                // at least 0.18 s have passed, e.g. at 1.18 and 1.36 after a start at 1.00.
                if (Time.time - fStartTime >= 0.18f)
                {//隔0.18秒才触发一次
                    fStartTime = Time.time;
                    canClick = true;
                }
            }
        }
        return canClick;
    }

    public bool UpdateMobile(Rect rect)
    {
        bool canClick = false;

        // Scans every touch, but only touches over the rect affect state. isClick clears when no
        // touch is active or when none over the rect is Began, Moved or Stationary.
        int touchCount = Control.inputManager.GetTouchCount();
        if (touchCount > 0)
        {
            bool noTouch = true;
            for (int i = 0; i < touchCount; i++)
            {
                var t = Control.inputManager.GetTouch(i);
                var pos = Control.inputManager.GetScaledTouchPos(i);
                if (rect.Contains(pos))
                {
                    switch (t.phase)
                    {
                        case TouchPhase.Began:
                            // The isClick guard makes a press report only once until the touch
                            // leaves or ends.
                            if (!isClick)
                            {//禁止手指不移开时重复点击
                                isClick = true;
                                canClick = true;
                                hadRecordTouchTime = false; //记录
                            }
                            noTouch = false;
                            break;
                        case TouchPhase.Ended:
                            isEnable = true;//恢复允许点击状态
                            // A choice button toggles when the touch is lifted over it, as UpdatePc
                            // does on a mouse release.
                            if (type == TYPE_CHOICE)
                                status = status == STATUS_OPEN ? STATUS_CLOSE : STATUS_OPEN;
                            break;
                        case TouchPhase.Moved:
                        case TouchPhase.Stationary://按住不放
                            if (needTouchClick && isClick)
                            {
                                if (!hadRecordTouchTime)
                                {
                                    fStartTime = Time.time;
                                    hadRecordTouchTime = true;
                                }
                                if (Time.time - fStartTime >= 0.18f)
                                {//隔0.18秒才触发一次
                                    fStartTime = Time.time;
                                    canClick = true;
                                }
                            }
                            noTouch = false;
                            break;
                    }
                }
            }
            // An Ended touch does not clear noTouch, so lifting the finger resets isClick and lets
            // the next Began fire.
            if (noTouch)
            {//检测都不点击
                isClick = false;
            }
        }
        else
        {
            isClick = false;
        }

        return canClick;
    }

    //只绘制一种图片，可同时绘制文字
    public void Draw(Rect rect, string strContent)
    {
        if (isEnable)
        {
            if (type == TYPE_NORMAL)
            {
                if (isClick)
                    GUI.DrawTexture(rect, downImage);
                else
                    GUI.DrawTexture(rect, upImage);

                if (strContent != null && null != style)
                {
                    // Centers the text by treating each character as fontSize wide. Width 200, 4
                    // characters and fontSize 20 give posX = x + 60; posY centers one
                    // fontSize-high line.
                    float posX = rect.x + (rect.width - strContent.Length * fontSize) / 2;
                    float posY = rect.y + (rect.height - fontSize) / 2;
                    GUI.Label(new Rect(posX, posY, rect.width, rect.height), strContent, style);
                }
            }
            else if (type == TYPE_CHOICE)
            {
                // A choice button shows the up image when open and the down image when closed.
                if (status == STATUS_OPEN)
                    GUI.DrawTexture(rect, upImage);
                else
                    GUI.DrawTexture(rect, downImage);
            }
        }
        else
        {
            // When disabled, every type draws the up image plus the label; it never shows the down
            // image.
            GUI.DrawTexture(rect, upImage);

            if (strContent != null && null != style)
            {
                float posX = rect.x + (rect.width - strContent.Length * fontSize) / 2;
                float posY = rect.y + (rect.height - fontSize) / 2;
                GUI.Label(new Rect(posX, posY, rect.width, rect.height), strContent, style);
            }
        }
    }

    public void Free()
    {
        // Only the texture references are dropped; type, status and flags are left as they are.
        upImage = null;
        downImage = null;
    }
}

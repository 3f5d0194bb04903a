/*
 * Draws the single-recharge activity page as a child area inside the PayActivityMainGUI window.
 * Init looks up the activity and sizes a scrollable list with one row per suit of every pack.
 * ShowArea draws each row's rewards and a claim button whose state depends on the pack's times
 * value. A click stores the chosen ids or reward in fields, and GUIEvent then reads them to call
 * rechargeAwardsManager.GetAwards or packageManager.ViewReward. Init needs the parent's GUI data
 * and SonGUIRect, because the slider's screen position is built from them.
 */
using System;
using UnityEngine;
using SObject = System.Object;
using Object = UnityEngine.Object;

public class SinglePayGUI : IGUI
{
    private GUIResource guiRes;
    private GuiData gdata;
    /// <summary>
    /// The parent window; its SonGUIRect is both the drawing group and the offset for screen
    /// coordinates. Draw stops once Free clears it.
    /// </summary>
    private PayActivityMainGUI pam;

    private SliderControl sliderControl;        // 活动内存滚动条类
    private float sliderY;                       // 滚动条滚动量
    /// <summary>
    /// Computed as the number of rows times the row height; for example, packs holding 3 and 1
    /// suits with a 120-high row give 4 * 120 = 480.
    /// </summary>
    private float sideHeight;                    // 容器高度  取得充值活动数据   

    private Activity act;                        // 临时活动对象
    private float heightSpace = 0f;              // 选项间隔高度
    private float widthSpace = 0f;               // 选项间隔宽度

    /// <summary>
    /// Child rects from the layout, shifted so they are relative to the row template rects[14]; a
    /// row is then placed by adding only its vertical offset.
    /// </summary>
    private Rect rect_1;
    private Rect rect_2;
    private Rect rect_3;
    private Rect rect_5;
    private Rect rect_8;

    /// <summary>
    /// The page origin in screen coordinates: the parent window origin plus the child area's
    /// offset.
    /// </summary>
    private int TEMP_X;
    private int TEMP_Y;

    /// <summary>
    /// Filled when a claim button is clicked and read back by GUIEvent to say which pack and suit
    /// to claim.
    /// </summary>
    private int act_id;
    private int pack_id;
    private int set_id;

    public SinglePayGUI(PayActivityMainGUI mainGUI)
    {
        pam = mainGUI;
    }

    // 添加要卸载的资源
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    // init local Resources
    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = (int)GUIENUM.SINGLEPAY;

        guiRes = new GUIResource("SinglePayGUI");

        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        if (Control.rechargeAwardsManager.acts.TryGetValue((int)ACTCategory.SINPLE_CHARGE, out act))
        {
            int count = 0;      // 父页面数量

            if (act.packs != null)
            {
                actTimeDes = string.Format(S._("活动时间：{0}至{1}"), act.start_time, act.end_time);

                // One row is counted for each suit, matching the nested loops in ShowArea.
                foreach (var pack in act.packs)
                {
                    count += pack.suits.Count;
                }

                sideHeight = count * guiRes.rects[14].height;
            }
            else
            {
                // With no packs there are no rows, so nothing can be scrolled.
                actTimeDes = string.Empty;
                sideHeight = 0f;
            }
        }

        // The vertical step between rows and the horizontal step between reward cells.
        heightSpace = guiRes.rects[14].height;
        widthSpace = guiRes.rects[24].width;

        rect_1 = new Rect(guiRes.rects[23].x - guiRes.rects[14].x, guiRes.rects[23].y - guiRes.rects[14].y, guiRes.rects[23].width, guiRes.rects[23].height);
        rect_2 = new Rect(guiRes.rects[9].x - guiRes.rects[14].x, guiRes.rects[9].y - guiRes.rects[14].y, guiRes.rects[9].width, guiRes.rects[9].height);
        rect_3 = new Rect(guiRes.rects[35].x - guiRes.rects[14].x, guiRes.rects[35].y - guiRes.rects[14].y, guiRes.rects[35].width, guiRes.rects[35].height);
        rect_5 = new Rect(guiRes.rects[26].x - guiRes.rects[14].x, guiRes.rects[26].y - guiRes.rects[14].y, guiRes.rects[26].width, guiRes.rects[26].height);
        rect_8 = new Rect(guiRes.rects[8].x - guiRes.rects[14].x, guiRes.rects[8].y - guiRes.rects[14].y, guiRes.rects[8].width, guiRes.rects[8].height);

        TEMP_X = (int)pam.GetGUIData().x + (int)pam.SonGUIRect.x;
        TEMP_Y = (int)pam.GetGUIData().y + (int)pam.SonGUIRect.y;

        // The slider's touch rect must be in screen coordinates to match the mouse position, so
        // the TEMP_X/TEMP_Y origin is added to the layout rect.
        sliderControl = new SliderControl(new Rect(guiRes.rects[16].x + TEMP_X, guiRes.rects[16].y + TEMP_Y, guiRes.rects[16].width, guiRes.rects[16].height), Control.inputManager, pam.GetGUIData());
        sliderControl.SlideToTop();
    }

    // 释放资源
    private void Free()
    {
        // Every reference is cleared, and Draw and Action check these for null before they do
        // anything.
        pam = null;

        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }

        gdata = null;
        act = null;
        sliderControl = null;
        actTimeDes = null;
    }

    // 打开窗口
    public void Open()
    {
        Control.audioManager.PlaySound("yx_ui_tabqiehuan");
        gdata.isShow = true;
    }

    // 关闭窗口
    public void Close()
    {
        Free();
    }

    public void Action()
    {
        if (sliderControl != null && gdata != null && gdata.isFocus)
        {
            // The scroll offset is recomputed each focused frame from the total content height,
            // and ShowArea uses it as the inner group's y.
            sliderY = sliderControl.SliderUpDown(sideHeight);
        }
    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow && pam != null)
        {
            // Layout rects are relative to the child area; the flashing arrow is drawn outside
            // this group.
            GUI.BeginGroup(pam.SonGUIRect);
            ShowArea();
            GUI.EndGroup();

            if (sliderControl != null)
            {
                sliderControl.DrawFlashingArrow();
            }
        }
    }

    string actTimeDes = string.Empty;

    // 显示充值页面
    private void ShowArea()
    {
        //最底层的背景框，如果界面有显示，一定要保留
        Graphics.DrawTextureWithPixBorder(guiRes.rects[15], guiRes.images[15], 50);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[4], guiRes.images[4], 50);

        // 活动标题
        GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);

        // 容器
        GUI.BeginGroup(guiRes.rects[16]);
        // The outer group clips to the visible container. The inner group is shifted by sliderY
        // and made taller by sideHeight, so rows below the fold still lay out and scroll into
        // view.
        GUI.BeginGroup(new Rect(0f, sliderY, guiRes.rects[16].width, guiRes.rects[16].height + sideHeight));

        // 展示礼包
        if (act.packs != null)
        {
            // Grows by heightSpace after each suit, so every suit gets its own row; the third row
            // sits at 2 * heightSpace.
            float space = 0f;
            for (int i = 0; i < act.packs.Length; i++)
            {
                for (int j = 0; j < act.packs[i].suits.Count; j++)
                {
                    Graphics.DrawTextureWithPixBorder(new Rect(rect_3.x, rect_3.y + space, rect_3.width, rect_3.height), guiRes.images[35], 30);
                    // A numbered option suffix is shown only when a pack has several suits; j + 1
                    // makes the numbering start at 1.
                    if (act.packs[i].suits.Count > 1)
                    {
                        MyGUI.Label(new Rect(rect_2.x, rect_2.y + space, rect_2.width, rect_2.height),
                            string.Format(S._("{0}<color=lime>[可选套餐{1}]</color>"), act.packs[i].name, j + 1), CommonText.str22leftStyles[(int)TEXT22LEFT.WHITE]);
                    }
                    else
                    {
                        MyGUI.Label(new Rect(rect_2.x, rect_2.y + space, rect_2.width, rect_2.height),
                            act.packs[i].name, CommonText.str22leftStyles[(int)TEXT22LEFT.WHITE]);
                    }

                    float chid_Width = 0f;
                    if (act.packs[i].suits[j].pas != null)
                    {
                        chid_Width += act.packs[i].suits[j].pas.Length * widthSpace;
                    }

                    int count2 = 0;
                    if (act.packs[i].suits[j].pas != null)
                    {
                        for (int k = 0; k < act.packs[i].suits[j].pas.Length; k++)
                        {
                            // Reward k is placed k cells to the right; for example, with
                            // widthSpace 90 the third reward starts 180 units right of rect_1.
                            Rect rcRewardInfo = new Rect(rect_1.x + k * widthSpace, rect_1.y + space, rect_1.width, rect_1.height);
                            Graphics.DrawRewardInfo(rcRewardInfo, act.packs[i].suits[j].pas[k], false);
                            // The click counts only when the press is also reported as a click by
                            // sliderControl, not just as a button press.
                            if (GUI.Button(rcRewardInfo, string.Empty, CommonStyle.rectEmptyButtonStyle) && sliderControl.IsClick)
                            {
                                selectReward = act.packs[i].suits[j].pas[k];
                                GUIEvent((int)CMD_PLAYERRECHARGE.BUTTON_AWARDS_DES);
                            }
                        }

                        count2 = act.packs[i].suits[j].pas.Length;
                    }

                    // times belongs to the pack, so every suit row of that pack shows the same
                    // state: 0 shows a greyed claim label, a negative value shows greyed claimed
                    // text, and a positive value shows a live button with the count.
                    if ( act.packs[i].times == 0)
                    {
                        Graphics.DrawGrayTexture(new Rect(rect_8.x, rect_8.y + space, rect_8.width, rect_8.height), CommonStyle.buttonStyle.normal.background);
                        MyGUI.Label(new Rect(rect_8.x, rect_8.y + space, rect_8.width, rect_8.height), S._("领取"), CommonText.str24middleStyles[(int)TEXT24MIDDLE.WHITE]);
                    }
                    else if( act.packs[i].times < 0)
                    {
                        Graphics.DrawGrayTexture(new Rect(rect_8.x, rect_8.y + space, rect_8.width, rect_8.height), CommonStyle.buttonStyle.normal.background);
                        MyGUI.Label(new Rect(rect_8.x, rect_8.y + space, rect_8.width, rect_8.height), S._("已领取"), CommonText.str24middleStyles[(int)TEXT24MIDDLE.WHITE]);
                    }
                    else if (MyGUI.Button(new Rect(rect_8.x, rect_8.y + space, rect_8.width, rect_8.height), string.Format(S._("领取({0})"), act.packs[i].times), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                    {
                        // GUIEvent takes only an event type, so the ids it needs are stored in
                        // fields first.
                        this.act_id = act.id;
                        this.pack_id = act.packs[i].id;
                        this.set_id = act.packs[i].suits[j].id;
                        GUIEvent((int)CMD_PLAYERRECHARGE.BUTTON_AWARDS);
                    }

                    space += heightSpace;
                }
            }
        }

        GUI.EndGroup();
        GUI.EndGroup();

        // Drawn outside the scrolled container: the time line first, then the activity's
        // description below it.
        MyGUI.Label(guiRes.rects[29], string.Format("{0}\n{1}", actTimeDes, act.des), CommonText.str18leftStyles[(int)TEXT18LEFT.NORMAL], 1f, Color.black);
    }

    public int CurrentClickButton()
    {
        return (int)HOMEGUI_BUTTONNAME.NULL;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
        return;
    }

    public GuiData GetGUIData()
    {
        return gdata;
    }

    /// <summary>
    /// Set by a reward cell click and passed to ViewReward by GUIEvent.
    /// </summary>
    private Reward selectReward;

    public void GUIEvent(int eventType)
    {
        // Recorded before the focus check, so the manager sees the event type even when nothing
        // runs.
        Control.guiManager.currentGUIEventType = eventType;
        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }

        if (eventType == (int)CMD_PLAYERRECHARGE.BUTTON_AWARDS)
        {
            Control.rechargeAwardsManager.GetAwards(true, act_id, pack_id, set_id);
        }
        else if (eventType == (int)CMD_PLAYERRECHARGE.BUTTON_AWARDS_DES)
        {
            Control.packageManager.ViewReward(selectReward);
        }
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;

        if (sliderControl != null)
        {
            // Focus is passed on to the slider as well, so scrolling follows this page's focus.
            sliderControl.SetFoucs(ok);
        }
    }

}

/*
 * Draws the holiday gift activity page inside the child area of the parent pay-activity window.
 * The page has a vertically scrolling description, a horizontally scrolling strip with the current
 * suit's rewards, a claim button and the activity dates. Init reads the holiday-gift activity from
 * the recharge awards manager and sizes both sliders from that content. Each frame, Action turns
 * slider input into offsets that ShowArea applies as group positions. Clicks go through GUIEvent,
 * which acts only with focus and enabled input. After Close, Action and Draw do nothing because
 * the window data is cleared.
 */
using UnityEngine;
using System;

/// <summary>
/// 节日礼包活动界面.
/// </summary>
public class HolidayGiftGUI: IGUI
{
    private PayActivityMainGUI pam;    //主界面
    private Activity act;//活动
    private string actTimeDes = string.Empty;//活动日期描述
    private string strContent = string.Empty;//礼包概述
    private GUIResource guiRes;   //GUI工具对象
    private GuiData gdata;      //窗口数据
    private Suit suit;//奖励套装
    /// <summary>
    /// Taken from rects[18]; reward j is placed at j * widthSpace inside the strip.
    /// </summary>
    private float widthSpace;//每个奖励宽度
    private SliderControl sliderControl;
    private SliderControl sliderControl2;
    /// <summary>
    /// Horizontal offset of the reward strip, refreshed by sliderControl in Action and used as the
    /// inner group's x.
    /// </summary>
    private float sliderW;
    /// <summary>
    /// Vertical offset of the description text, refreshed by sliderControl2 and used as the inner
    /// group's y.
    /// </summary>
    private float fSliderY;
    /// <summary>
    /// Scroll range of the reward strip: widthSpace times the reward count, e.g. 5 rewards at 80 px
    /// give 400.
    /// </summary>
    private float sideWidth;
    /// <summary>
    /// Height of the description when wrapped to the width of rects[1]; it is both the label height
    /// and the vertical slider range.
    /// </summary>
    private float fTotalHeight;
    private Rect rectSlider;//控制条响应区;

    private int act_id;//活动ID
    private int pack_id;
    private int set_id;
    /// <summary>
    /// Index into packs[0].suits; the claim button reads it for set_id, and event 2 cycles it.
    /// </summary>
    private int suitId = 0;
    private Reward selectReward;

    private float X_1;//闪光图标相对于滑动条的坐标
    private float X_2;

    private float Y_1;
    private float Y_2;

    //临时变量
    private int TEMP_X;
    private int TEMP_Y;

    public HolidayGiftGUI(PayActivityMainGUI mainGUI)
    {
        this.pam = mainGUI;
    }

    /// <summary>
    /// 加入资源管理器.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }
    /// <summary>
    /// 初始化.
    /// </summary>
    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_HolidayGiftGUI;
        guiRes = new GUIResource("HolidayGiftGUI", true);

        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        //默认显示第一套
        if (Control.rechargeAwardsManager.acts.TryGetValue((int)ActType.ACT_HOLIDAY_GIFT, out act) && act.packs != null && act.packs.Length > 0)
        {
            // At start only the first pack's first suit is shown; with no activity, suit stays
            // null and the strip is empty and the claim button greyed.
            suit = act.packs[0].suits[0];
        }
        //改变描述
        if (act != null && act.des != null && act.des.Length > 0)
        {
            // The description uses '|' as a line separator, and each segment ends with a newline,
            // e.g. "a|b" becomes "a\nb\n".
            string[] contents = act.des.Split(new char[] { '|' });
            for (int i = 0; i < contents.Length; i++)
            {
                strContent = strContent + contents[i] + "\n";
            }
        }
        widthSpace = guiRes.rects[18].width;

        // Screen offset of the child area (parent window position plus SonGUIRect), needed because
        // the sliders test input in screen space while drawing happens inside groups.
        TEMP_X = (int)pam.GetGUIData().x + (int)pam.SonGUIRect.x;
        TEMP_Y = (int)pam.GetGUIData().y + (int)pam.SonGUIRect.y;

        // rects[9] is the reward strip and rects[1] is the description box; both are shifted into
        // screen coordinates for hit testing.
        sliderControl = new SliderControl(new Rect(guiRes.rects[9].x + TEMP_X, guiRes.rects[9].y + TEMP_Y, guiRes.rects[9].width, guiRes.rects[9].height), Control.inputManager, pam.GetGUIData());
        sliderControl2 = new SliderControl(new Rect(guiRes.rects[1].x + TEMP_X, guiRes.rects[1].y + TEMP_Y, guiRes.rects[1].width, guiRes.rects[1].height), Control.inputManager, pam.GetGUIData());

        // A null suit gives a zero range, so the strip cannot scroll.
        sideWidth = suit != null ? widthSpace * suit.pas.Length : 0f;
        fTotalHeight = CommonText.str22leftStyles[0].CalcHeight(new GUIContent(strContent), guiRes.rects[1].width);

        sliderW = 0f;

        // Stays empty when no holiday-gift activity exists.
        actTimeDes = act != null ? string.Format(S._("活动时间：{0}至{1}"), act.start_time, act.end_time) : string.Empty;

        // Positions of rects[28] and rects[27] relative to the strip origin rects[9].
        X_1 = guiRes.rects[28].x - guiRes.rects[9].x;
        X_2 = guiRes.rects[27].x - guiRes.rects[9].x;

        Y_1 = guiRes.rects[28].y - guiRes.rects[9].y;
        Y_2 = guiRes.rects[27].y - guiRes.rects[9].y;
    }

    private void Free()
    {
        pam = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;
        act = null;
        actTimeDes = null;
        sliderControl = null;
        sliderControl2 = null;
    }

    public void Open()
    {
        Control.audioManager.PlaySound("yx_ui_tabqiehuan", 0, 0);
        gdata.isShow = true;
    }

    public void Close()
    {
        Free();
    }

    public void Action()
    {
        if (gdata != null && gdata.isFocus)
        {
            if (sliderControl != null)
            {
                // Sliders are only updated while the window has focus, so offsets freeze
                // otherwise.
                sliderW = sliderControl.SliderLeftRight(sideWidth);
            }
            if (sliderControl2 != null)
            {
                fSliderY = sliderControl2.SliderUpDown(fTotalHeight);
            }
        }
    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow && pam != null)
        {
            // The group makes every guiRes rect relative to the child area; the flashing arrow is
            // drawn after EndGroup, in outer coordinates.
            GUI.BeginGroup(pam.SonGUIRect);
            ShowArea();
            GUI.EndGroup();
            if (sliderControl != null)
            {
                sliderControl.DrawFlashingArrow(true);
            }
        }
    }

    private void ShowArea()
    {
        //1.显示礼包信息
        Graphics.DrawTextureWithPixBorder(guiRes.rects[15], guiRes.images[15], 50);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[6], guiRes.images[6], 30);

        GUI.DrawTexture(guiRes.rects[7], guiRes.images[7]);

        //概述控制区
        GUI.BeginGroup(guiRes.rects[1]);
        // The outer group clips to the description box, and the inner group moves the full-height
        // text by fSliderY to scroll it.
        GUI.BeginGroup(new Rect(0f, fSliderY, guiRes.rects[1].width, fTotalHeight));
        GUI.Label(new Rect(0f, 0f, guiRes.rects[1].width, fTotalHeight), strContent, CommonText.str22leftStyles[0]);
        GUI.EndGroup();
        GUI.EndGroup();

        GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);
        MyGUI.Label(guiRes.rects[2], S._("奖励物品:"), CommonText.str28rightStyles[0]);

        //2.奖励物品
        GUI.BeginGroup(guiRes.rects[9]);
        // The inner group is widened by sideWidth so rewards past the visible width are still laid
        // out, then shifted by sliderW.
        GUI.BeginGroup(new Rect(sliderW, 0f, sideWidth + guiRes.rects[9].width, guiRes.rects[9].height));
        int i = 0;
        if (suit != null && suit.pas != null)
        {
            for (int j = 0; j < suit.pas.Length; j++)
            {
                // Third reward: i=2 with widthSpace 80 gives x=160; the size comes from rects[27].
                Rect reward = new Rect(i * widthSpace, 0f, guiRes.rects[27].width, guiRes.rects[27].height);
                Graphics.DrawRewardInfo(reward, suit.pas[j]);
                // An invisible button over the icon stores the clicked reward before raising event
                // 3, which views selectReward.
                if (GUI.Button(reward, string.Empty, CommonStyle.rectEmptyButtonStyle))
                {
                    selectReward = suit.pas[j];
                    GUIEvent(3);
                }
                i++;
            }
        }
        GUI.EndGroup();
        GUI.EndGroup();

        //3.领取按钮
        if (suit == null || act.packs[0].times == 0)
        {
            //不可领取
            Graphics.DrawGrayTexture(guiRes.rects[25], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(guiRes.rects[25], S._("领取"), CommonText.str24middleStyles[10]);
        }
        else if (act.packs[0].times < 0)
        {
            //已领取
            Graphics.DrawGrayTexture(guiRes.rects[25], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(guiRes.rects[25], S._("已领取"), CommonText.str24middleStyles[10]);
        }
        else
        {
            //领取
            if (MyGUI.Button(guiRes.rects[25], S._("领取"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                // The claim button is greyed "claim" when times is 0 (or there is no suit), greyed
                // "claimed" when times is negative, and active only when positive; IDs are stored
                // in fields because GUIEvent reads them.
                this.act_id = act.id;
                this.pack_id = act.packs[0].id;
                this.set_id = act.packs[0].suits[suitId].id;
                GUIEvent(1);
            }
        }
        GUI.Label(guiRes.rects[8], actTimeDes, CommonText.str20leftStyles[0]);
    }

    public int CurrentClickButton()
    {
        return 0;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }
    /// <summary>
    /// 处理窗口状态
    /// </summary>
    public GuiData GetGUIData()
    {
        return gdata;
    }

    /// <summary>
    /// 鼠标事件.[1领取][2切换套装][3查看奖励]
    /// </summary>
    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;
        // The event type is recorded even when the event is then ignored for lacking focus or
        // input.
        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }
        if (eventType == 1)
        {
            Control.rechargeAwardsManager.GetAwards(true, act_id, pack_id, set_id);
        }
        else if (eventType == 2)
        {
            int currentIndex = suitId;
            // Cycles to the next suit and wraps, e.g. with 3 suits suitId 2 goes to 0; with one
            // suit the index stays 0 and nothing changes.
            if (currentIndex + 1 < act.packs[0].suits.Count)
            {
                currentIndex = currentIndex + 1;
            }
            else if (currentIndex + 1 == act.packs[0].suits.Count)
            {
                currentIndex = 0;
            }
            if (currentIndex != suitId)
            {
                suitId = currentIndex;
                suit = act.packs[0].suits[currentIndex];
            }
        }
        else if (eventType == 3)
        {
            Control.packageManager.ViewReward(selectReward);
        }
    }
    /// <summary>
    /// 设置窗口焦点
    /// </summary>
    public void SetFoucs(bool ok)
    {
        // Focus is forwarded to both sliders so they stop reacting when the window loses it.
        this.gdata.isFocus = ok;
        if (sliderControl != null)
        {
            sliderControl.SetFoucs(ok);
        }
        if (sliderControl2 != null)
        {
            sliderControl2.SetFoucs(ok);
        }
    }
}

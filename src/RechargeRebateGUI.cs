/*
 * Shows the recharge rebate list for activity 10 as a horizontally scrolling row of reward entries
 * inside the parent window's child area, and sends a claim request when an entry's button is
 * pressed. Init loads the layout, looks the activity up in rechargeAwardsManager, converts
 * template rects to positions relative to the list area rects[16], and creates the SliderControl.
 * Each frame Action asks the slider for the scroll offset while focused, and Draw lays out one
 * slot per suit of every pack, shifted by that offset. CalcSliderPos needs Init first because it
 * reads act and sliderControl, and Close nulls every field, after which Draw and Action do
 * nothing.
 */
using System;
using UnityEngine;
using System.Runtime.InteropServices;

///奖励回馈GUI
public class RechargeRebateGUI : IGUI
{
    GUIResource guiRes;
    GuiData gdata;

    PayActivityMainGUI pam = null;

    /// <summary>
    /// Scroll offset returned by SliderControl.SliderLeftRight. It is used as the x of the inner
    /// group, so scrolling right makes it negative and moves the entries left.
    /// </summary>
    float sliderW = 0;
    /// <summary>
    /// Total width of the scrolled content: number of suits across all packs times the slot width
    /// rects[14].width.
    /// </summary>
    float sideWidth = 0;//滑动量
    /// <summary>
    /// Reward tiers come from act.packs. CalcSliderPos compares each pack with the next one, so its
    /// search relies on packs being in ascending min_zuanshi order.
    /// </summary>
    Activity act;
    SliderControl sliderControl;
    /// <summary>
    /// The four entry rects below are relative to the list area origin and get shifted by each
    /// slot's offset when drawn.
    /// </summary>
    Rect rewardBgRect;//背景层rect
    Rect rewardIconRect;//图标rect
    Rect rewardDescRect;//文字描述rect
    Rect rewardBtnRect;//按钮rect

    /// <summary>
    /// Screen offset of the parent's child area: the parent window position plus SonGUIRect.
    /// </summary>
    int TEMP_X;//中间变量
    int TEMP_Y;

    /// <summary>
    /// The three ids are captured when a claim button is pressed and read by GUIEvent(1).
    /// </summary>
    int act_id = 0;//id
    int pack_id = 0;
    int set_id = 0;

    string title;
    string actTimeDes = string.Empty;

    /// <summary>
    /// Index of the pack to highlight. It stays -1 (nothing highlighted) until CalcSliderPos finds
    /// a reached tier.
    /// </summary>
    int flag = -1;

    /// <summary>
    /// Keeps the parent window, whose child area and GuiData are used for drawing and for placing
    /// the slider.
    /// </summary>
    public RechargeRebateGUI(PayActivityMainGUI mainGUI)
    {
        pam = mainGUI;
        //邮箱中充值返利标签消失
        Control.rechargeAwardsManager.Consume(true, 10);
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }


    /// <summary>
    /// Finds the highest pack whose min_zuanshi the ingots reach, highlights it and scrolls to it.
    /// Example with thresholds 100, 500 and 1000: 600 ingots match i=1 (500 ≤ 600 &lt; 1000), so
    /// the slide value becomes -1 slot width. 50 ingots match nothing, and flag keeps its old
    /// value.
    /// </summary>
    public void CalcSliderPos(int ingots)
    {
        int index = 0;

        // With a single pack there is no next threshold to compare against, so only the minimum is
        // checked.
        if (act.packs.Length == 1)
        {
            if (act.packs[0].min_zuanshi <= ingots)
            {
                index = 0;
                flag = 0;
            }
        }
        else if (act.packs.Length > 1)
        {
            for (int i = 0; i < act.packs.Length - 1; i++)
            {
                if (act.packs[i].min_zuanshi <= ingots && ingots < act.packs[i + 1].min_zuanshi)
                {
                    index = i;
                    flag = i;
                    break;
                }
            }

            // The loop stops one before the end because the last pack has no upper bound, so it is
            // checked on its own here. Example: 1200 ingots give index 2.
            if (act.packs[act.packs.Length - 1].min_zuanshi <= ingots)
            {
                index = act.packs.Length - 1;
                flag = act.packs.Length - 1;
            }
        }

        // Index 0 leaves the slider where it is, which is at the start after Init.
        if (index > 0)
        {
            sliderControl.SetSlideValue = -(index * guiRes.rects[14].width);
        }
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_RechargeRebateGUI;

        guiRes = new GUIResource("RechargeRebateGUI", true, 0, 0);
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        // Example of the conversion: a template at x=300 with rects[16] at x=100 gives x=200
        // inside the list group.
        rewardBgRect = new Rect(guiRes.rects[27].x - guiRes.rects[16].x,
                          guiRes.rects[27].y - guiRes.rects[16].y,
                          guiRes.rects[27].width, guiRes.rects[27].height);

        rewardIconRect = new Rect(guiRes.rects[2].x - guiRes.rects[16].x,
                          guiRes.rects[2].y - guiRes.rects[16].y,
                          guiRes.rects[2].width, guiRes.rects[2].height);

        rewardDescRect = new Rect(guiRes.rects[31].x - guiRes.rects[16].x,
                        guiRes.rects[31].y - guiRes.rects[16].y,
                        guiRes.rects[31].width, guiRes.rects[31].height);

        rewardBtnRect = new Rect(guiRes.rects[8].x - guiRes.rects[16].x,
                        guiRes.rects[8].y - guiRes.rects[16].y,
                        guiRes.rects[8].width, guiRes.rects[8].height);

        // If activity 10 is absent, act stays null, sideWidth stays 0 and the time text stays
        // empty.
        if (Control.rechargeAwardsManager.acts.TryGetValue(10, out act))
        {

            int totalNum = 0;
            if (act.packs != null)
            {
                // The first pair is the activity period and the second pair is the claim period,
                // which runs from end_time to end_disp_time.
                actTimeDes = string.Format(S._("活动时间：{0}至{1}\n领取时间：{2}至{3}"), act.start_time, act.end_time, act.end_time, act.end_disp_time);

                foreach (var pack in act.packs)
                {
                    totalNum += pack.suits.Count;
                }

                // Example: packs with 1 and 2 suits and a slot width of 200 give 3 × 200 = 600.
                sideWidth = totalNum * guiRes.rects[14].width;
            }
            else
            {
                actTimeDes = string.Empty;
                sideWidth = 0;
            }

        }

        TEMP_X = (int)pam.GetGUIData().x + (int)pam.SonGUIRect.x;
        TEMP_Y = (int)pam.GetGUIData().y + (int)pam.SonGUIRect.y;

        // The slider's area is rects[16] moved by the parent offset, so it lines up with where the
        // list is drawn inside the parent's child area.
        sliderControl = new SliderControl(new Rect(guiRes.rects[16].x + TEMP_X, guiRes.rects[16].y + TEMP_Y, guiRes.rects[16].width, guiRes.rects[16].height), Control.inputManager, pam.GetGUIData());

        sliderControl.SlideToTop();
    }

    /// <summary>
    /// Releases the layout resource and drops every reference. Draw and Action check for null, so
    /// they stop working afterwards.
    /// </summary>
    void Free()
    {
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

    public void Open()
    {
        //播放打开界面的音效
        Control.audioManager.PlaySound("yx_ui_tabqiehuan");
        gdata.isShow = true;
    }

    public void Close()
    {
        Free();
    }


    /// <summary>
    /// Scrolling only follows input while this window has focus. The slot width is passed as the
    /// step size.
    /// </summary>
    public void Action()
    {
        if (sliderControl != null)
        {
            if (gdata != null && gdata.isFocus)
            {
                sliderW = sliderControl.SliderLeftRight(sideWidth, guiRes.rects[14].width);
            }
        }
    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow && pam != null)
        {
            GUI.BeginGroup(pam.SonGUIRect);
            ShowArea();
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// The outer group clips to the list area. The inner group is shifted by sliderW and is
    /// sideWidth wide, and entries are placed in it at iOffset steps.
    /// </summary>
    void ShowArea()
    {

        Graphics.DrawTextureWithPixBorder(guiRes.rects[15], guiRes.images[15], 80);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[6], guiRes.images[6], 50);

        //装饰
        GUI.DrawTexture(guiRes.rects[7], guiRes.images[7]);

        // The ingots recharged so far and the gap to the next award are both read live from
        // rechargeAwardsManager.
        MyGUI.Label(guiRes.rects[32], string.Format(S._("活动期间你充值的钻石：<color={0}>{1}</color>       距更高奖励差：<color={2}>{3}</color>"), CommonText.strTextColors[5], Control.rechargeAwardsManager.chongzhifanli_ingots, CommonText.strTextColors[5], Control.rechargeAwardsManager.chongzhifanli_next_award), CommonText.str26middleStyles[0]);

        GUI.BeginGroup(guiRes.rects[16]);
        //滑动列表
        GUI.BeginGroup(new Rect(sliderW, 0, sideWidth, guiRes.rects[16].height));
        if (act.packs != null)
        {
            float iOffset = 0.0f;
            for (int i = 0; i < act.packs.Length; i++)
            {
                for (int j = 0; j < act.packs[i].suits.Count; j++)
                {
                    // Only the pack selected by CalcSliderPos gets the highlight background. Its
                    // icon also shakes if the pack can still be claimed (times > 0).
                    if (flag == i)
                    {
                        //高亮显示，要领取部分突出显示
                        GUI.DrawTexture(new Rect(rewardBgRect.x + iOffset, rewardBgRect.y, rewardBgRect.width, rewardBgRect.height), guiRes.images[27]);

                        if (act.packs[i].times > 0)
                        {
                            Graphics.DrawShockTexture(new Rect(rewardIconRect.x + iOffset, rewardIconRect.y, rewardIconRect.width, rewardIconRect.height), guiRes.images[2], 1.5f);
                        }
                        else
                        {
                            GUI.DrawTexture(new Rect(rewardIconRect.x + iOffset, rewardIconRect.y, rewardIconRect.width, rewardIconRect.height), guiRes.images[2]);
                        }
                    }
                    else
                    {
                        GUI.DrawTexture(new Rect(rewardIconRect.x + iOffset, rewardIconRect.y, rewardIconRect.width, rewardIconRect.height), guiRes.images[2]);
                    }

                    // Packs with several suits title each entry with its 1-based option number, so
                    // the player can tell the options apart.
                    if (act.packs[i].suits.Count > 1)
                    {
                        title = string.Format(S._("{0}<color=lime>[可选套餐{1}]</color>"), act.packs[i].name, j + 1);
                    }
                    else
                    {
                        title = act.packs[i].name;
                    }

                    //隐匿性动作
                    if (GUI.Button(new Rect(rewardIconRect.x + iOffset, rewardIconRect.y, rewardIconRect.width, rewardIconRect.height), string.Empty, CommonStyle.rectEmptyButtonStyle) && sliderControl.IsClick)
                    {
                        Control.guiManager.OpenGUI(new ViewMultipleRewardGUI(act.packs[i].suits[j].pas, title));

                    }

                    GUI.Label(new Rect(rewardDescRect.x + iOffset, rewardDescRect.y, rewardDescRect.width, rewardDescRect.height), title, CommonText.str22middleStyles[5]);

                    // Meaning of times: 0 shows a grey "claim", a negative value shows a grey
                    // "claimed", and a positive value shows the live claim button.
                    if (act.packs[i].times == 0)
                    {
                        Graphics.DrawGrayTexture(new Rect(rewardBtnRect.x + iOffset, rewardBtnRect.y, rewardBtnRect.width, rewardBtnRect.height), CommonStyle.buttonStyle.normal.background);
                        MyGUI.Label(new Rect(rewardBtnRect.x + iOffset, rewardBtnRect.y, rewardBtnRect.width, rewardBtnRect.height), S._("领取"), CommonText.str24middleStyles[10]);
                    }
                    else if (act.packs[i].times < 0)
                    {
                        Graphics.DrawGrayTexture(new Rect(rewardBtnRect.x + iOffset, rewardBtnRect.y, rewardBtnRect.width, rewardBtnRect.height), CommonStyle.buttonStyle.normal.background);
                        MyGUI.Label(new Rect(rewardBtnRect.x + iOffset, rewardBtnRect.y, rewardBtnRect.width, rewardBtnRect.height), S._("已领取"), CommonText.str24middleStyles[10]);
                    }
                    else if (MyGUI.Button(new Rect(rewardBtnRect.x + iOffset, rewardBtnRect.y, rewardBtnRect.width, rewardBtnRect.height), S._("领取"), CommonStyle.buttonStyle, CommonText.outLineColors[1]) && sliderControl.IsClick)
                    {
                        // The ids are stored first because GUIEvent reads them from fields.
                        act_id = act.id;
                        pack_id = act.packs[i].id;
                        set_id = act.packs[i].suits[j].id;
                        GUIEvent(1);
                    }

                    // Each suit takes one slot, so a pack with several suits spans several slots.
                    iOffset += guiRes.rects[14].width;
                }
            }
        }
        GUI.EndGroup();
        GUI.EndGroup();

        // The left page button is greyed until at least one full slot has been scrolled. Example:
        // with a width of 200 and sliderW = -150, 150 < 200, so it stays grey.
        if (-sliderW < guiRes.rects[14].width)
        {
            Graphics.DrawGrayTexture(guiRes.rects[37], CommonStyle.leftPageButtonStyle.normal.background);
        }
        else if (GUI.Button(guiRes.rects[37], string.Empty, CommonStyle.leftPageButtonStyle))
        {
            sliderControl.SetSlideValue += guiRes.rects[14].width;
        }

        // The right page button greys out once fewer than two more slots remain. Example:
        // sideWidth 1000 and width 200 grey it at -sliderW ≥ 600.
        if ((-sliderW >= sideWidth - 2 * guiRes.rects[14].width))
        {
            Graphics.DrawGrayTexture(guiRes.rects[25], CommonStyle.rightPageButtonStyle.normal.background);
        }
        else if (GUI.Button(guiRes.rects[25], string.Empty, CommonStyle.rightPageButtonStyle))
        {

            sliderControl.SetSlideValue -= guiRes.rects[14].width;
        }

        // The activity and claim periods are shown above the activity's own description.
        GUI.Label(guiRes.rects[29], string.Format("{0}\n{1}", actTimeDes, act.des), CommonText.str16leftStyles[0]);

    }

    public int CurrentClickButton()
    {
        return 0;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }

    public GuiData GetGUIData()
    {
        return gdata;
    }

    /// <summary>
    /// The event type is recorded before the checks, so it is set even when the claim is then
    /// ignored for lack of focus or input.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;

        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }


        ///<summary>
        ///*************** 领取奖励 ***************
        ///</summary>
        if (eventType == 1)
        {
            Control.rechargeAwardsManager.GetAwards(true, act_id, pack_id, set_id);
        }

    }

    /// <summary>
    /// Focus is also passed on to the slider so that dragging follows this window's focus.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
        if (sliderControl != null)
            sliderControl.SetFoucs(ok);
    }
}

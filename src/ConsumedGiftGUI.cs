/*
 * Shows the consumption-reward screen for activity 7 as a child panel drawn inside
 * PayActivityMainGUI's child rect. The constructor asks rechargeAwardsManager for the consume
 * data, and Init loads the "ConsumedGiftGUI" layout, reads activity 7 from acts and precomputes
 * the row rects and the scrollable height. Each frame, Action reads the slider offset while the
 * panel has focus, and Draw calls ShowArea, which draws one scrolled row per suit of each pack.
 * Clicks store ids or a reward in fields and go through GUIEvent, which acts only with focus and
 * active input. Init must run before Open or SetFoucs, which dereference gdata.
 */
using UnityEngine;
/// <summary>
/// 消费有礼
/// </summary>
public class ConsumedGiftGUI : IGUI
{
    /// <summary>
    /// 消费有礼GUI资源数据
    /// </summary>
    GUIResource guiRes;

    /// <summary>
    /// Frame state (position, size, show and focus flags) for this panel; created in Init and
    /// nulled by Close, after which Draw and Action do nothing.
    /// </summary>
    GuiData gdata;
    /// <summary>
    /// 主界面引用
    /// </summary>
    PayActivityMainGUI pam = null;

    /// <summary>
    /// 滑动条插件
    /// </summary>
    SliderControl sliderControl;
    /// <summary>
    /// 滚动条的y
    /// </summary>
    float sliderY = 0;
    /// <summary>
    /// 滑动区域的高度
    /// </summary>
    float sideHeight = 0;
    /// <summary>
    /// 活动
    /// </summary>
    Activity act;
    /// <summary>
    /// 字体之间的距离
    /// </summary>
    float heightSpace = 0;
    /// <summary>
    /// 物品之间的距离
    /// </summary>
    float widthSpace = 0;
    /// <summary>
    /// 活动时间描述
    /// </summary>
    string actTimeDes = string.Empty;
    /// <summary>
    /// rect_0 is in panel coordinates; the others are offsets from the row template rects[14], so
    /// adding a row's curHeightSpace places them in any row.
    /// </summary>
    Rect rect_0;
    Rect rect_1;
    Rect rect_2;
    Rect rect_3;
    Rect rect_5;
    Rect rect_8;

    /// <summary>
    /// Screen position of this panel: main GUI origin plus its child rect origin. The slider's rect
    /// is built in screen coordinates with it, while drawing happens inside GUI groups.
    /// </summary>
    int TEMP_X;
    int TEMP_Y;

    /// <summary>
    /// Ids of the pack row whose claim button was last pressed, written in ShowArea and read by
    /// GUIEvent for the GIFT_TOKEN request.
    /// </summary>
    int act_id;
    int pack_id;
    int set_id;
    /// <summary>
    /// 当前选中显示的物品
    /// </summary>
    Reward selectReward;

    /// <summary>
    /// Requests consume data for activity id 7, the same id Init then looks up in acts.
    /// </summary>
    public ConsumedGiftGUI(PayActivityMainGUI mainGUI)
    {
        pam = mainGUI;
        Control.rechargeAwardsManager.Consume(true, 7, null);
    }

    /// <summary>
    /// 设置资源队列
    /// </summary>
    public void SetGUIResourceList()
    {
        // guiRes is still null until Init runs.
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_ConsumedGiftGUI;

        guiRes = new GUIResource("ConsumedGiftGUI", true, 0, 0);
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        // If activity 7 is missing, act stays null and ShowArea skips the rows and the activity
        // description.
        if (Control.rechargeAwardsManager.acts.TryGetValue(7, out act))
        {
            // Suits are counted rather than packs because ShowArea draws one row per suit. For
            // example, packs with 1 and 3 suits give 4 rows, so sideHeight is 4 times the row
            // height.
            int packs_num = 0;
            if (act.packs != null)
            {
                actTimeDes = string.Format(S._("活动时间：{0}至{1}"), act.start_time, act.end_time);

                for (int i = 0; i < act.packs.Length; i++)
                {
                    packs_num += act.packs[i].suits.Count;
                }
                sideHeight = packs_num * guiRes.rects[14].height;
            }
            else
            {
                actTimeDes = string.Empty;
                sideHeight = 0;
            }
        }

        // Row pitch equals the template row height, so rows stack with no gap; widthSpace is the
        // horizontal step between reward icons in one row.
        heightSpace = guiRes.rects[14].height;
        widthSpace = guiRes.rects[24].width;

        rect_0 = new Rect(guiRes.rects[32].x, guiRes.rects[32].y, guiRes.rects[32].width, guiRes.rects[32].height);
        rect_1 = new Rect(guiRes.rects[23].x - guiRes.rects[14].x, guiRes.rects[23].y - guiRes.rects[14].y,
            guiRes.rects[23].width, guiRes.rects[23].height);
        rect_2 = new Rect(guiRes.rects[31].x - guiRes.rects[14].x, guiRes.rects[31].y - guiRes.rects[14].y,
            guiRes.rects[31].width, guiRes.rects[31].height);
        rect_3 = new Rect(guiRes.rects[7].x - guiRes.rects[14].x, guiRes.rects[7].y - guiRes.rects[14].y,
            guiRes.rects[7].width, guiRes.rects[7].height);
        rect_5 = new Rect(guiRes.rects[26].x - guiRes.rects[14].x, guiRes.rects[26].y - guiRes.rects[14].y,
            guiRes.rects[26].width, guiRes.rects[26].height);
        rect_8 = new Rect(guiRes.rects[8].x - guiRes.rects[14].x, guiRes.rects[8].y - guiRes.rects[14].y,
            guiRes.rects[8].width, guiRes.rects[8].height);

        TEMP_X = (int)pam.GetGUIData().x + (int)pam.SonGUIRect.x;
        TEMP_Y = (int)pam.GetGUIData().y + (int)pam.SonGUIRect.y;

        //滑动条插件
        sliderControl = new SliderControl(new Rect(guiRes.rects[16].x + TEMP_X, guiRes.rects[16].y + TEMP_Y
            , guiRes.rects[16].width, guiRes.rects[16].height), Control.inputManager, pam.GetGUIData());
        // Starts at the top so the first row is visible when the panel opens.
        sliderControl.SlideToTop();
    }

    #region 释放

    /// <summary>
    /// Drops all references and frees the layout resource; Draw and Action check for null
    /// afterwards, but Open, GUIEvent and SetFoucs would dereference the null gdata.
    /// </summary>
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
        sliderControl = null;
        actTimeDes = null;
    }
    #endregion

    #region 打开关闭GUI

    public void Open()
    {
        Control.audioManager.PlaySound("yx_ui_tabqiehuan", 0F, 0F);
        // Sets only visibility; scrolling in Action also needs focus, which comes through
        // SetFoucs.
        gdata.isShow = true;
    }

    public void Close()
    {
        Free();
    }
    #endregion

    #region 更新

    public void Action()
    {
        if (sliderControl != null && gdata != null && gdata.isFocus)
        {
            // Passes the content height from Init; the returned value becomes the y origin of the
            // scrolled inner group in ShowArea.
            sliderY = sliderControl.SliderUpDown(sideHeight, 0F);
        }
    }
    #endregion
    
    #region 绘图

    public void Draw()
    {
        if (gdata != null && gdata.isShow && pam != null)
        {
            // Everything ShowArea draws is positioned relative to the main GUI's child rect.
            GUI.BeginGroup(pam.SonGUIRect);

            ShowArea();

            GUI.EndGroup();
            if (sliderControl != null)
            {
                // Drawn after the group ends, since the slider's rect is in screen coordinates.
                sliderControl.DrawFlashingArrow(false);
            }
        }
    }
    #endregion

    #region 绘制区域
    private void ShowArea()
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[15], guiRes.images[15], 50);

        MyGUI.Label(rect_0, string.Format(S._("活动期间你消费的元宝：<color={0}>{1}</color>       距下一奖励差：<color={2}>{3}</color>"), 
            CommonText.strTextColors[5], Control.rechargeAwardsManager.xiaofeiyouli_ingots, 
            CommonText.strTextColors[5], Control.rechargeAwardsManager.xiaofeiyouli_next_award), CommonText.str26leftStyles[0]);

        Graphics.DrawTextureWithPixBorder(guiRes.rects[2], guiRes.images[2], 50);
        GUI.DrawTexture(guiRes.rects[6], guiRes.images[6]);

        // The outer group clips to the visible list area rects[16]; the inner group is shifted by
        // sliderY and is made taller by sideHeight so lower rows are not cut off by the inner
        // group's own edge.
        GUI.BeginGroup(guiRes.rects[16]);
        GUI.BeginGroup(new Rect(0, sliderY, guiRes.rects[16].width, guiRes.rects[16].height + sideHeight));
        if (act != null && act.packs != null)
        {
            // Grows by one heightSpace per suit across all packs, so row n is drawn at n times
            // heightSpace; with 80-pixel rows the third row starts at 160.
            float curHeightSpace = 0f;
            for (int i = 0; i < act.packs.Length; i++)
            {
                for (int j = 0; j < act.packs[i].suits.Count; j++)
                {
                    Graphics.DrawTextureWithPixBorder(new Rect(rect_3.x, rect_3.y + curHeightSpace,
                        rect_3.width, rect_3.height), guiRes.images[7], 30);

                    // A pack with several suits shows one row per suit, numbered from 1 so the
                    // rows can be told apart.
                    if (act.packs[i].suits.Count > 1)
                    {
                        MyGUI.Label(new Rect(rect_2.x, rect_2.y + curHeightSpace,
                              rect_2.width, rect_2.height), string.Format(S._("{0}<color=lime>[可选套餐{1}]</color>"), 
                              act.packs[i].name, j+1), CommonText.str22leftStyles[0]);
                    }
                    else
                    {
                        MyGUI.Label(new Rect(rect_2.x, rect_2.y + curHeightSpace,
                              rect_2.width, rect_2.height), act.packs[i].name, CommonText.str22leftStyles[0]);
                    }

                    if (act.packs[i].suits[j].pas != null)
                    {
                        for (int k = 0; k < act.packs[i].suits[j].pas.Length; k++)
                        {
                            Rect rewardInfo = new Rect(rect_1.x + k * widthSpace, rect_1.y + curHeightSpace,
                                                    rect_1.width, rect_1.height);
                            Graphics.DrawRewardInfo(rewardInfo, act.packs[i].suits[j].pas[k]);
                            // An empty, invisible button over the icon makes the icon clickable.
                            if (GUI.Button(rewardInfo, string.Empty, CommonStyle.rectEmptyButtonStyle))
                            {
                                // The detail view opens only when sliderControl.IsClick is also
                                // true.
                                if (sliderControl.IsClick)
                                {
                                    // 查看物品详情
                                    selectReward = act.packs[i].suits[j].pas[k];
                                    GUIEvent((int)GUI_EVENT_TYPE.SHOULD_SHOW_DETAIL);
                                }
                            }
                        }
                    }

                    //尚未完成
                    if (act.packs[i].times == 0)
                    {
                        // times of 0 gives a grayed, inert "领取", a negative value a grayed "已领取",
                        // and a positive value a live button. The state belongs to the pack, so
                        // every suit row of one pack shows the same state.
                        Graphics.DrawGrayTexture(new Rect(rect_8.x, rect_8.y + curHeightSpace,
                            rect_8.width, rect_8.height), CommonStyle.buttonStyle.normal.background);
                        MyGUI.Label(new Rect(rect_8.x, rect_8.y + curHeightSpace,
                            rect_8.width, rect_8.height), S._("领取"), CommonText.str24middleStyles[10]);
                    }
                    else if (act.packs[i].times < 0)
                    {
                        Graphics.DrawGrayTexture(new Rect(rect_8.x, rect_8.y + curHeightSpace,
                            rect_8.width, rect_8.height), CommonStyle.buttonStyle.normal.background);
                        MyGUI.Label(new Rect(rect_8.x, rect_8.y + curHeightSpace,
                            rect_8.width, rect_8.height), S._("已领取"), CommonText.str24middleStyles[10]);
                    }
                    else if (MyGUI.Button(new Rect(rect_8.x, rect_8.y + curHeightSpace,
                                      rect_8.width, rect_8.height), S._("领取"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                    {
                        if (sliderControl.IsClick)
                        {
                            // The request carries the suit id as well, so the row pressed picks
                            // one suit of a multi-suit pack.
                            act_id = act.id;
                            pack_id = act.packs[i].id;
                            set_id = act.packs[i].suits[j].id;
                            GUIEvent((int)GUI_EVENT_TYPE.GIFT_TOKEN);
                        }
                    }

                    // Advances to the next row position after each suit, whatever the pack.
                    curHeightSpace += heightSpace;
                }
            }
        }
        GUI.EndGroup();
        GUI.EndGroup();

        // When activity 7 was not found, only actTimeDes (still empty) fills the first line and
        // the second line is empty.
        MyGUI.Label(guiRes.rects[29], string.Format("{0}\n{1}", actTimeDes, act != null ? act.des : string.Empty), CommonText.str20leftStyles[0], 1f, Color.black);
    }
    #endregion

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
    /// 与外部通讯
    /// </summary>
    /// <param name="eventType"></param>
    public void GUIEvent(int eventType)
    {
        // The event type is recorded on guiManager before the focus and input check, so it is set
        // even when the event is then ignored.
        Control.guiManager.currentGUIEventType = eventType;

        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }

        // GIFT_TOKEN uses the ids stored by ShowArea; SHOULD_SHOW_DETAIL uses selectReward.
        if (eventType == (int)GUI_EVENT_TYPE.GIFT_TOKEN)
        {
            Control.rechargeAwardsManager.GetAwards(true, act_id, pack_id, set_id);
        }
        else if (eventType == (int)GUI_EVENT_TYPE.SHOULD_SHOW_DETAIL)
        {
            Control.packageManager.ViewReward(selectReward);
        }
    }

    /// <summary>
    /// 设置焦点控制
    /// </summary>
    public void SetFoucs(bool ok)
    {
        // The slider gets the same focus, so scrolling follows the panel's focus.
        gdata.isFocus = ok;
        if (sliderControl != null)
        {
            sliderControl.SetFoucs(ok);
        }
    }

}

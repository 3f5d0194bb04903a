/*
 * Shows the consumption ranking for activity 8 inside PayActivityMainGUI's child rect. The
 * constructor requests ranking data, and Init loads the "ConsumedRankingGUI" layout, builds the
 * time text and finds the claim-button state ab for the activity's type. ShowArea draws the column
 * headers and a scrolled row for each xiaofei_ranking entry, showing the rewards of the pack
 * chosen by that entry's packageIndex. It then draws the player's own spending, rank, rewards and
 * claim button. Init leaves sideHeight at 0; CalcSideHeight sets it. Clicks store ids or a reward
 * and pass through GUIEvent, which acts only with focus and active input.
 */
using UnityEngine;
/// <summary>
/// 消费排行
/// </summary>
public class ConsumedRankingGUI : IGUI
{
    /// <summary>
    /// 消费排行GUI资源数据
    /// </summary>
    GUIResource guiRes;

    /// <summary>
    /// Frame state for this panel; created in Init and nulled by Close, after which Draw and Action
    /// do nothing.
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
    /// Claim state looked up in actBtnDic by activity type; its times field drives the player's own
    /// claim button. It is looked up only when activity 8 exists.
    /// </summary>
    ActBtn ab;
    /// <summary>
    /// rect_0, rect_1, rect_2 and rect_5 are offsets from the row template rects[10], so they are
    /// placed per row; rect_8 is in panel coordinates, for the player's own reward strip below the
    /// list.
    /// </summary>
    Rect rect_0;
    Rect rect_1;
    Rect rect_2;
    Rect rect_5;
    Rect rect_8;


    /// <summary>
    /// Screen position of this panel: main GUI origin plus its child rect origin, used to put the
    /// slider's rect in screen coordinates.
    /// </summary>
    int TEMP_X;
    int TEMP_Y;


    /// <summary>
    /// Ids for the claim request, written when the claim button is pressed and read by GUIEvent.
    /// </summary>
    int act_id;
    int pack_id;
    int set_id;
    /// <summary>
    /// 当前选中显示的物品
    /// </summary>
    Reward selectReward;

    public ConsumedRankingGUI(PayActivityMainGUI mainGUI)
    {
        pam = mainGUI;
        // Requests ranking data for activity id 8, the same id Init looks up in acts.
        Control.rechargeAwardsManager.Ranking(true, 8, null);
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
        gdata.id = GUIDef.GUI_ConsumedRankingGUI;

        guiRes = new GUIResource("ConsumedRankingGUI", true, 0, 0);
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        if (Control.rechargeAwardsManager.acts.TryGetValue(8, out act))
        {
            if (act.packs != null)
            {
                // The claim window runs from end_time to end_disp_time, so end_time fills two
                // placeholders.
                actTimeDes = string.Format(S._("活动时间：{0}至{1}\n领取时间：{2}至{3}"), act.start_time, act.end_time, act.end_time, act.end_disp_time);
            }
            else
            {
                actTimeDes = string.Empty;
                sideHeight = 0;
            }
        }

        // Row pitch equals the template row height, and widthSpace is the step between reward
        // icons.
        heightSpace = guiRes.rects[10].height;
        widthSpace = guiRes.rects[34].width;

        // The button entry is looked up only when activity 8 was found; ab stays null if no
        // button entry exists for the type.
        if (act != null)
        {
            Control.rechargeAwardsManager.actBtnDic.TryGetValue((int)act.type, out ab);
        }

        rect_0 = new Rect(guiRes.rects[6].x - guiRes.rects[10].x, guiRes.rects[6].y - guiRes.rects[10].y,
            guiRes.rects[6].width, guiRes.rects[6].height);
        rect_1 = new Rect(guiRes.rects[9].x - guiRes.rects[10].x, guiRes.rects[9].y - guiRes.rects[10].y,
            guiRes.rects[9].width, guiRes.rects[9].height);
        rect_2 = new Rect(guiRes.rects[32].x - guiRes.rects[10].x, guiRes.rects[32].y - guiRes.rects[10].y,
            guiRes.rects[32].width, guiRes.rects[32].height);
        rect_5 = new Rect(guiRes.rects[22].x - guiRes.rects[10].x, guiRes.rects[22].y - guiRes.rects[10].y,
            guiRes.rects[22].width, guiRes.rects[22].height);
        rect_8 = new Rect(guiRes.rects[1].x, guiRes.rects[1].y,
            guiRes.rects[1].width, guiRes.rects[1].height);


        TEMP_X = (int)pam.GetGUIData().x + (int)pam.SonGUIRect.x;
        TEMP_Y = (int)pam.GetGUIData().y + (int)pam.SonGUIRect.y;

        //滑动条插件
        sliderControl = new SliderControl(new Rect(guiRes.rects[14].x + TEMP_X, guiRes.rects[14].y + TEMP_Y
            , guiRes.rects[14].width, guiRes.rects[14].height), Control.inputManager, pam.GetGUIData());
        // Starts at the top so the first ranks are visible.
        sliderControl.SlideToTop();
    }
    /// <summary>
    /// Sets the scrollable content height as sh rows times the row height; for example, 20 entries
    /// with 60-pixel rows give 1200. Until it is called, sideHeight stays 0.
    /// </summary>
    public void CalcSideHeight(int sh)
    {
        sideHeight = sh * guiRes.rects[10].height;
    }
    #region 释放

    /// <summary>
    /// Drops all references and frees the layout resource; Open, GUIEvent and SetFoucs would then
    /// dereference the null gdata.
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
        // Sets only visibility; scrolling also needs focus from SetFoucs.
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
            // The returned offset becomes the y origin of the scrolled inner group in ShowArea.
            sliderY = sliderControl.SliderUpDown(sideHeight, 0F);
        }
    }
    #endregion

    #region 绘图

    public void Draw()
    {
        if (gdata != null && gdata.isShow && pam != null)
        {
            // All of ShowArea is positioned relative to the main GUI's child rect.
            GUI.BeginGroup(pam.SonGUIRect);

            ShowArea();

            GUI.EndGroup();

            if (sliderControl != null)
            {
                sliderControl.DrawFlashingArrow(false);
            }
        }
    }
    #endregion

    #region 绘制区域
    private void ShowArea()
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[15], guiRes.images[15], 50);


        Graphics.DrawTextureWithPixBorder(guiRes.rects[20], guiRes.images[20], 50);
        GUI.DrawTexture(guiRes.rects[21], guiRes.images[21]);

        MyGUI.Label(guiRes.rects[31], S._("排名"), CommonText.str24middleStyles[0]);
        MyGUI.Label(guiRes.rects[4], S._("玩家名称"), CommonText.str24middleStyles[0]);
        MyGUI.Label(guiRes.rects[5], S._("获得奖励"), CommonText.str24middleStyles[0]);

        // The outer group clips to the visible list rects[14]; the inner group is shifted by
        // sliderY and made taller by sideHeight so later rows are not cut off.
        GUI.BeginGroup(guiRes.rects[14]);
        GUI.BeginGroup(new Rect(0, sliderY, guiRes.rects[14].width, guiRes.rects[14].height + sideHeight));
        // Rows come from the server ranking list, not from act.packs; a null or empty list draws
        // no rows.
        if (Control.rechargeAwardsManager.xiaofei_ranking != null && Control.rechargeAwardsManager.xiaofei_ranking.Count > 0)
        {
            float curHeightSpace = 0f;
            ConsumeRanking ranking;
            for (int i = 0; i < Control.rechargeAwardsManager.xiaofei_ranking.Count; i++)
            {
                ranking = Control.rechargeAwardsManager.xiaofei_ranking[i];
                Graphics.DrawTextureWithPixBorder(new Rect(rect_5.x, rect_5.y + curHeightSpace,
                        rect_5.width, rect_5.height), guiRes.images[22], 30);

                MyGUI.Label(new Rect(rect_0.x, rect_0.y + curHeightSpace,
                rect_0.width, rect_0.height), ranking.num.ToString(), CommonText.str24middleStyles[0]);
                MyGUI.Label(new Rect(rect_1.x, rect_1.y + curHeightSpace,
                rect_1.width, rect_1.height), ranking.name, CommonText.str24middleStyles[0]);

                // Each entry's packageIndex picks the pack, and only suit 0 of it is shown; this
                // reads act.packs, so act and that pack index must exist.
                if (act.packs[ranking.packageIndex].suits[0].pas != null)
                {
                    for (int j = 0; j < act.packs[ranking.packageIndex].suits[0].pas.Length; j++)
                    {
                        Rect rewardInfo = new Rect(rect_2.x + j * widthSpace, rect_2.y + curHeightSpace,
                                                           rect_2.width, rect_2.height);
                        Graphics.DrawRewardInfo(rewardInfo, act.packs[ranking.packageIndex].suits[0].pas[j]);
                        // An invisible button over the icon makes it clickable; the detail view
                        // also needs sliderControl.IsClick.
                        if (GUI.Button(rewardInfo, string.Empty, GUIStyle.none))
                        {
                            if (sliderControl.IsClick)
                            {
                                // 查看物品详情
                                selectReward = act.packs[ranking.packageIndex].suits[0].pas[j];
                                GUIEvent((int)GUI_EVENT_TYPE.SHOULD_SHOW_DETAIL);
                            }
                        }
                    }
                }
                // One row per ranking entry, so entry i starts at i times heightSpace.
                curHeightSpace += heightSpace;
            }
        }
        GUI.EndGroup();
        GUI.EndGroup();
        // When activity 8 was not found, the second line of the description is empty.
        MyGUI.Label(guiRes.rects[29], string.Format("{0}\n{1}", actTimeDes, act != null ? act.des : string.Empty), CommonText.str16leftStyles[0], 1f, Color.black);


        // The player's own section uses the same row image as the list, drawn unscrolled outside
        // the groups.
        Graphics.DrawTextureWithPixBorder(new Rect(guiRes.rects[23].x,
                guiRes.rects[23].y, guiRes.rects[23].width,
                guiRes.rects[23].height), guiRes.images[22], 30);

        MyGUI.Label(guiRes.rects[7], string.Format(S._("我的消费:{0}"), Control.rechargeAwardsManager.xiaofei_ingots), CommonText.str24leftStyles[0]);

        // -1 means not on the list. Otherwise the position counts from 1, so position 3 reads
        // xiaofei_ranking[2] to find the player's pack.
        if (Control.rechargeAwardsManager.xiaofei_position == -1)
        {
            MyGUI.Label(guiRes.rects[16], S._("我的排名:未上榜"), CommonText.str24leftStyles[0]);
        }
        else
        {
            MyGUI.Label(guiRes.rects[16], string.Format(S._("我的排名:{0}"), Control.rechargeAwardsManager.xiaofei_position), CommonText.str24leftStyles[0]);
            MyGUI.Label(guiRes.rects[17], S._("我的奖励"), CommonText.str24leftStyles[0]);
            Pack thePack = act.packs[Control.rechargeAwardsManager.xiaofei_ranking[Control.rechargeAwardsManager.xiaofei_position - 1].packageIndex];
            // Here every suit of the pack is drawn, unlike the list rows, which show only suit 0.
            for (int i = 0; i < thePack.suits.Count; i++)
            {
                if (thePack.suits[i].pas != null)
                {
                    for (int j = 0; j < thePack.suits[i].pas.Length; j++)
                    {
                        Rect rewardInfo = new Rect(rect_8.x + j * widthSpace, rect_8.y,
                                                     rect_8.width, rect_8.height);
                        Graphics.DrawRewardInfo(rewardInfo, thePack.suits[i].pas[j]);
                        if (GUI.Button(rewardInfo, string.Empty, GUIStyle.none))
                        {
                            if (sliderControl.IsClick)
                            {
                                // 查看物品详情
                                selectReward = thePack.suits[i].pas[j];
                                GUIEvent((int)GUI_EVENT_TYPE.SHOULD_SHOW_DETAIL);
                            }
                        }
                    }
                }
            }

            // ab must be set here. A times of 0 gives a grayed "领取", a negative value a grayed
            // "已领取", and a positive value a live button.
            if (ab.times == 0)
            {
                Graphics.DrawGrayTexture(guiRes.rects[8], CommonStyle.buttonStyle.normal.background);
                MyGUI.Label(guiRes.rects[8], S._("领取"), CommonText.str24middleStyles[10]);
            }
            else if (ab.times < 0)
            {
                Graphics.DrawGrayTexture(guiRes.rects[8], CommonStyle.buttonStyle.normal.background);
                MyGUI.Label(guiRes.rects[8], S._("已领取"), CommonText.str24middleStyles[10]);
            }
            else if (MyGUI.Button(guiRes.rects[8], S._("领取"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                // This claim is not gated by sliderControl.IsClick, and it always sends suit 0's
                // id.
                act_id = act.id;
                pack_id = thePack.id;
                set_id = thePack.suits[0].id;
                GUIEvent((int)GUI_EVENT_TYPE.GIFT_TOKEN);
            }
        }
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
        // The event type is stored before the focus and input check, so it is recorded even when
        // ignored.
        Control.guiManager.currentGUIEventType = eventType;

        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }

        // GIFT_TOKEN uses the ids stored in ShowArea; SHOULD_SHOW_DETAIL uses selectReward.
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

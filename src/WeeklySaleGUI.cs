/*
 * A child page drawn inside PayActivityMainGUI's SonGUIRect that shows the weekly sale activity: a
 * horizontally scrolling strip of pack/suit cards, a buy button, the activity description and a
 * reset countdown. Init reads the activity stored under the WeeklyData tag, lays out card rects
 * relative to the slider viewport, sums the strip width, starts a countdown to end_time and places
 * the slider in screen coordinates from the parent's position. Picking a card stores the activity,
 * pack and suit ids. Buying compares the player's diamonds with the selected pack's price and
 * opens a confirmation whose OK handler receives those ids. Free removes the timer and drops the
 * parent and the activity.
 */
using UnityEngine;
using System;

public class WeeklySaleGUI : IGUI
{
    GUIResource guiRes;
    GuiData gdata;
    /// <summary>
    /// Parent page; Draw renders inside its SonGUIRect and draws nothing once this is null.
    /// </summary>
    PayActivityMainGUI pam;
    SliderControl sliderControl;
    /// <summary>
    /// Horizontal scroll offset returned by SliderLeftRight in Action.
    /// </summary>
    float sliderW = 0;

    /// <summary>
    /// Width of the whole card strip: total number of suits across all packs times one card step.
    /// </summary>
    float sideWidth = 0;
    Activity act;
    Rect rewardBGRect;
    Rect rewardIconRect;
    Rect rewardDescRect;
    Rect rewardBtnRect;
    Rect rewardDiaRect;
    string actTimeDes = string.Empty;

    /// <summary>
    /// Button state for this activity type; its times field decides how the buy button is drawn.
    /// </summary>
    ActBtn ab;

    /// <summary>
    /// Screen origin of this page: the parent's window position plus the child rect's offset.
    /// </summary>
    int TEMP_X;
    int TEMP_Y;

    int act_id;
    int pack_id;
    int set_id;
    /// <summary>
    /// Index into act.packs used for the price check and the highlight; it starts at 0, matching
    /// the preselected first pack.
    /// </summary>
    int selectedPack;
    /// <summary>
    /// Countdown to the activity's end; it is added to the timer manager in Init and removed in
    /// Free.
    /// </summary>
    WeeklySaleEvent wse;

    public WeeklySaleGUI(PayActivityMainGUI mainGUI)
    {
        pam = mainGUI;
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        this.gdata = new GuiData();
        this.gdata.isShow = false;
        this.gdata.id = (int)GUIData.cWEEKLY_SALE_GUI_ID;

        // 初始化 GUIResource
        this.guiRes = new GUIResource("WeeklySaleGUI");

        this.gdata.x = (int)guiRes.ox;
        this.gdata.y = (int)guiRes.oy;
        this.gdata.width = guiRes.width;
        this.gdata.height = guiRes.height;

        // 初始化所属控件的窗口范围
        rewardBGRect = new Rect(guiRes.rects[(int)EnumWeeklySale.RewardBG].x - guiRes.rects[(int)EnumWeeklySale.SliderView].x,guiRes.rects[(int)EnumWeeklySale.RewardBG].y - guiRes.rects[(int)EnumWeeklySale.SliderView].y,guiRes.rects[(int)EnumWeeklySale.RewardBG].width,guiRes.rects[(int)EnumWeeklySale.RewardBG].height);
        rewardIconRect = new Rect(guiRes.rects[(int)EnumWeeklySale.RewardIcon].x - guiRes.rects[(int)EnumWeeklySale.SliderView].x,guiRes.rects[(int)EnumWeeklySale.RewardIcon].y - guiRes.rects[(int)EnumWeeklySale.SliderView].y,guiRes.rects[(int)EnumWeeklySale.RewardIcon].width,guiRes.rects[(int)EnumWeeklySale.RewardIcon].height);
        rewardDescRect = new Rect(guiRes.rects[(int)EnumWeeklySale.RewardDesc].x- guiRes.rects[(int)EnumWeeklySale.SliderView].x,guiRes.rects[(int)EnumWeeklySale.RewardDesc].y- guiRes.rects[(int)EnumWeeklySale.SliderView].y,guiRes.rects[(int)EnumWeeklySale.RewardDesc].width,guiRes.rects[(int)EnumWeeklySale.RewardDesc].height);
        rewardBtnRect = new Rect(guiRes.rects[(int)EnumWeeklySale.RewardBtn].x- guiRes.rects[(int)EnumWeeklySale.SliderView].x,guiRes.rects[(int)EnumWeeklySale.RewardBtn].y- guiRes.rects[(int)EnumWeeklySale.SliderView].y,guiRes.rects[(int)EnumWeeklySale.RewardBtn].width,guiRes.rects[(int)EnumWeeklySale.RewardBtn].height);
        rewardDiaRect = new Rect(guiRes.rects[(int)EnumWeeklySale.RewardDia].x- guiRes.rects[(int)EnumWeeklySale.SliderView].x,guiRes.rects[(int)EnumWeeklySale.RewardDia].y - guiRes.rects[(int)EnumWeeklySale.SliderView].y,guiRes.rects[(int)EnumWeeklySale.RewardDia].width,guiRes.rects[(int)EnumWeeklySale.RewardDia].height);
        

        // 初始化数据 
        if (Control.rechargeAwardsManager.acts.TryGetValue((int)EnumActTags.WeeklyData, out act))
        {
            // 计算偏移量
            int sum = 0;
            if (act.packs != null)
            {
                actTimeDes = string.Format(S._("活动时间：{0}至{1}"), act.start_time, act.end_time);
                // DateTime.Parse throws a FormatException if end_time cannot be parsed. The timer
                // length is the remaining time in whole seconds, which is negative if end_time has
                // already passed.
                DateTime endTime = DateTime.Parse(act.end_time);
                TimeSpan sTime = endTime - DateTime.Now;
                wse = new WeeklySaleEvent((int)sTime.TotalSeconds, true);
                Control.eventTimerManager.Add(wse);

                foreach (Pack p in act.packs)
                {
                    // Example: two packs with 3 and 2 suits give 5 cards, so sideWidth is 5 card
                    // steps.
                    sum = sum + p.suits.Count;
                }
                sideWidth = sum * guiRes.rects[(int)EnumWeeklySale.RewardBackGround].width;
            }
            else
            {
                actTimeDes = string.Empty;
                sideWidth = 0;
            }

            // 默认选中第一个礼包
            act_id = act.id;
            // Preselects the first suit of the first pack when one exists; otherwise pack_id and
            // set_id keep their previous values.
            if (act.packs != null && act.packs.Length > 0 && act.packs[0].suits.Count > 0)
            {
                pack_id = act.packs[0].id;
                set_id = act.packs[0].suits[0].id;
            }
        }

        // 初始化按钮自身控件窗口范围
        Control.rechargeAwardsManager.actBtnDic.TryGetValue((int)act.type, out ab);
        TEMP_X = (int)this.pam.GetGUIData().x + (int)this.pam.SonGUIRect.x;
        TEMP_Y = (int)this.pam.GetGUIData().y + (int)this.pam.SonGUIRect.y;
        // 初始化滚动条
        this.sliderControl = new SliderControl(new Rect(guiRes.rects[(int)EnumWeeklySale.SliderView].x + TEMP_X, guiRes.rects[(int)EnumWeeklySale.SliderView].y + TEMP_Y, guiRes.rects[(int)EnumWeeklySale.SliderView].width, guiRes.rects[(int)EnumWeeklySale.SliderView].height), Control.inputManager, pam.GetGUIData());

        // Each Init starts the strip at its starting scroll position.
        this.sliderControl.SlideToTop();
    }

    private void Free()
    {
        this.pam = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;
        act = null;
        this.sliderControl = null;
        this.actTimeDes = null;
        if (wse != null)
        {
            // Removing the timer stops it from running on after the page is closed.
            Control.eventTimerManager.Del(wse);
        }
    }

    public void Open()
    {
        Control.audioManager.PlaySound("yx_ui_tabqiehuan");

        this.gdata.isShow = true;
    }

    public void Close()
    {
        Free();
    }

    public void Action()
    {
        // 判断焦点
        // 判断滚动条
        if (this.sliderControl != null && gdata != null && gdata.isFocus)
        {
            // Passes the strip width and one card width; the result offsets the inner group in
            // ShowArea.
            sliderW = this.sliderControl.SliderLeftRight(sideWidth, guiRes.rects[(int)EnumWeeklySale.RewardBackGround].width, true);
        }
    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow && pam != null)
        {
            // 窗口处理
            GUI.BeginGroup(pam.SonGUIRect);

            ShowArea();

            GUI.EndGroup();
        }

    }

    private void ShowArea()
    {
        //绘制礼包背景
        Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)EnumWeeklySale.Background], guiRes.images[(int)EnumWeeklySale.Background], 80);
        
        //时间底图
        Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)EnumWeeklySale.TimeBG], guiRes.images[(int)EnumWeeklySale.TimeBG], 50);

        //时间时钟
        GUI.DrawTexture(guiRes.rects[(int)EnumWeeklySale.TimeIcon], guiRes.images[(int)EnumWeeklySale.TimeIcon]);
        MyGUI.Label(guiRes.rects[(int)EnumWeeklySale.TimeDesc], actTimeDes, CommonText.str20leftStyles[(int)EnumColor.Cyan], 1);

        GUI.BeginGroup(guiRes.rects[(int)EnumWeeklySale.SliderView]);
        // The inner group is moved by sliderW and widened by sideWidth, so cards beyond the
        // viewport can scroll into view.
        GUI.BeginGroup(new Rect(sliderW,0,guiRes.rects[(int)EnumWeeklySale.SliderView].width + sideWidth,guiRes.rects[(int)EnumWeeklySale.SliderView].height));

        // 绘制礼包
        if (act.packs != null)
        {
            // Running x offset, advanced by one card step for every suit across all packs, e.g.
            // the third card is drawn at two steps.
            float sum = 0;
            for (int i = 0; i < act.packs.Length; i++)
            {
                for (int j = 0; j < act.packs[i].suits.Count; j++)
                { // 背景
                    Graphics.DrawTextureWithPixBorder(new Rect(rewardBGRect.x + sum, rewardBGRect.y, rewardBGRect.width, rewardBGRect.height), guiRes.images[(int)EnumWeeklySale.RewardBG], 20);

                    // 物品内容
                    GUI.DrawTexture(new Rect(rewardIconRect.x + sum, rewardIconRect.y, rewardIconRect.width, rewardIconRect.height), guiRes.images[(int)EnumWeeklySale.RewardIcon]);
                    // The icon button opens a ViewMultipleRewardGUI with the suit's pas list,
                    // titled with the pack name.
                    if (GUI.Button(new Rect(rewardIconRect.x + sum, rewardIconRect.y, rewardIconRect.width, rewardIconRect.height), string.Empty, CommonStyle.rectEmptyButtonStyle))
                    {
                        Control.guiManager.OpenGUI(new ViewMultipleRewardGUI(act.packs[i].suits[j].pas, act.packs[i].name)); 
                    }

                    // 礼包介绍
                    GUI.DrawTexture(new Rect(rewardDiaRect.x + sum, rewardDiaRect.y, rewardDiaRect.width, rewardDiaRect.height), guiRes.images[(int)EnumWeeklySale.RewardDia]);
                    MyGUI.Label(new Rect(rewardDescRect.x + sum, rewardDescRect.y, rewardDescRect.width, rewardDescRect.height), act.packs[i].min_zuanshi.ToString(), CommonText.str22leftStyles[(int)EnumColor.Cyan], 1);

                    // 礼包选择按钮
                    if (GUI.Button(new Rect(rewardBtnRect.x + sum, rewardBtnRect.y, rewardBtnRect.width, rewardBtnRect.height), string.Empty, CommonStyle.rectEmptyButtonStyle) && sliderControl.IsClick)
                    {
                        act_id = act.id;
                        pack_id = act.packs[i].id;
                        set_id = act.packs[i].suits[j].id;
                        selectedPack = i;
                    }

                    // 被选择效果
                    if (selectedPack == i)
                    {
                        GUI.DrawTexture(new Rect(rewardBtnRect.x + sum, rewardBtnRect.y, rewardBtnRect.width, rewardBtnRect.height), CommonStyle.rectEmptyButtonStyle.active.background);
                    }

                    sum = sum + guiRes.rects[(int)EnumWeeklySale.RewardBackGround].width;
                }
            }
        }

        GUI.EndGroup();
        GUI.EndGroup();
        
        //购买按钮
        if (ab.times == 0)
        {
            Graphics.DrawGrayTexture(guiRes.rects[(int)EnumWeeklySale.BuyBtn], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(guiRes.rects[(int)EnumWeeklySale.BuyBtn], S._("购买"), CommonText.str24middleStyles[10], 1);
        }
        else if (ab.times < 0)
        {
            Graphics.DrawGrayTexture(guiRes.rects[(int)EnumWeeklySale.BuyBtn], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(guiRes.rects[(int)EnumWeeklySale.BuyBtn], S._("已购买"), CommonText.str24middleStyles[10], 1);
        }
        else
        {
            if (MyGUI.Button(guiRes.rects[(int)EnumWeeklySale.BuyBtn], S._("购买"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                GUIEvent((int)EnumGUIEventType.EVENT_1_GUI_EVENT);
            }
        }

        // 描述
        MyGUI.Label(guiRes.rects[(int)EnumWeeklySale.DescBoard], act.des, CommonText.str20leftStyles[(int)EnumColor.Green], 1);

        // 活动重置倒计时
        if (wse != null && wse.GetSurplusTime() > 0)
        {
            MyGUI.Label(guiRes.rects[(int)EnumWeeklySale.ResetTime], string.Format("{0}<color={1}>【{2}】</color>", S._("距离活动重置时间还有"), CommonText.strTextColors[(int)EnumColor.Red], Utils.GetTime2(wse.GetSurplusTime())), CommonText.str22rightStyles[(int)EnumColor.Cyan], 1);
        }
        else
        {
            MyGUI.Label(guiRes.rects[(int)EnumWeeklySale.ResetTime], S._("请重新打开页面刷新！"), CommonText.str22rightStyles[(int)EnumColor.Cyan], 1);
        }
    }

    public int CurrentClickButton()
    {
        return 0;
    }
    public void DrawHintBox(Rect targetposition, bool showme ,HintType type)
    { 
    
    }
    public GuiData GetGUIData ()
    {
        return this.gdata;
    }

    public void GUIEvent(int eventType)
    {
        // Recorded before the checks, so the event type is stored even when it is then ignored.
        Control.guiManager.currentGUIEventType = eventType;
        // 窗口处理是否有焦点
        if (gdata.isFocus == false || !Control.inputManager.GetState())
        {
            return;
        }

        if (eventType == (int)EnumGUIEventType.EVENT_1_GUI_EVENT)  // 购买礼包 
        {
            // 检查是否资源足够
            if (PlayerManager.player.iDiamond < act.packs[selectedPack].min_zuanshi)
            {
                RechargeQuestion rechargeQuestion = new RechargeQuestion(EnumManager.EnumEconomicValue.Diamond);
                QuestionGUI questionGUI = new QuestionGUI(S._("您的钻石数量不足，是否马上充值？"), rechargeQuestion, S._("充值"), S._("取消"), false, -1.0f, true);
                Control.guiManager.OpenGUI(questionGUI);
            }
            else
            {
                // The purchase request itself is sent only if the user confirms, through
                // WeeklySaleQuestionGUI with the stored ids.
                Control.guiManager.OpenGUI(new QuestionGUI(string.Format(S._("是否花费{0}钻石，购买该礼包？"), act.packs[selectedPack].min_zuanshi), new WeeklySaleQuestionGUI(act_id, pack_id, set_id), false, -1.0f, true));
            }
        }
    }
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
        // The slider is forwarded focus only while it exists, i.e. between Init and Free.
        if (sliderControl != null)
            sliderControl.SetFoucs(ok);
    }
}

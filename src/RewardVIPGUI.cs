/*
 * Shows the VIP reward panel inside a parent window: a horizontally scrolling strip of the
 * player's daily rewards and one of their VIP level rewards, each with a claim or recharge button
 * chosen by iFlag, plus an info button and a count badge. The constructor takes the parent's
 * GuiData, whose x and y place the two SliderControl input areas, and Init must run before Open,
 * Draw or Action. Action, when focused, stores each slider's value, and ShowArea shifts the reward
 * strips by it. Clicks and buttons go through GUIEvent, which hands work to the managers on
 * Control.
 */
using UnityEngine;
using System;
//奖励界面
public class RewardVIPGUI : IGUI
{
	/// <summary>
	/// Layout loaded in Init; its rects and images are looked up by fixed index and drawn in the
	/// parent's coordinates.
	/// </summary>
	private GUIResource guiRes;      									//guiRes		
	private GuiData gdata;
    /// <summary>
    /// Parent window data from the constructor; only its x and y are read, to move the slider input
    /// rects by the parent's position.
    /// </summary>
    private GuiData mainGUIdata;

    private SliderControl sliderControl_Day;            //每日奖励滑动控制
    private Rect rectSlider_Day;                        //大滑动块的大小
    /// <summary>
    /// Value returned by sliderControl_Day.SliderLeftRight on each focused Action, used by ShowArea
    /// as the x of the inner drawing group.
    /// </summary>
    private float fSliderY_Day;                         //当前滑动值位置
    /// <summary>
    /// Stays 0 unless Init finds day rewards for the current VIP level.
    /// </summary>
    private float fTotalWidth_Day;                      //每日奖励List总长度

    private SliderControl sliderControl_Level;          //等级奖励滑动控制
    private Rect rectSlider_Level;                      //大滑动块的大小
    private float fSliderY_Level;                       //当前滑动值位置
    private float fTotalWidth_Level;                    //等级奖励List总长度

    /// <summary>
    /// Set just before a reward click event is raised, because GUIEvent passes it to ViewReward.
    /// </summary>
    private Reward curSelectReward;                     //点击显示Tips的Reward

    public RewardVIPGUI(GuiData main)
    {
        // Init reads mainGUIdata's x and y, so it must not be null.
        mainGUIdata = main;
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(this.guiRes);
    }
	
	public void Init()
	{		
		// The panel starts hidden; Open sets isShow, and focus comes only through SetFoucs.
		gdata= new GuiData();
        gdata.isShow = false;
		gdata.id = GUIType.VIPREWARD;
		
		guiRes=new GUIResource("RewardVIPGUI",true, 0, 0);
		gdata.x = (int)guiRes.ox;
		gdata.y = (int)guiRes.oy;
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;

        //滑动区域初始化
        rectSlider_Day = new Rect(mainGUIdata.x+guiRes.rects[18].x,mainGUIdata.y+guiRes.rects[18].y,guiRes.rects[18].width,guiRes.rects[18].height);
        // The slider rect is rects[18] moved by the parent's position, while ShowArea draws
        // rects[18] unmoved in the parent's coordinates.
        sliderControl_Day = new SliderControl(rectSlider_Day, Control.inputManager, mainGUIdata);

        rectSlider_Level = new Rect(mainGUIdata.x+guiRes.rects[20].x, mainGUIdata.y+guiRes.rects[20].y, guiRes.rects[20].width, guiRes.rects[20].height);
        sliderControl_Level = new SliderControl(rectSlider_Level, Control.inputManager, mainGUIdata);

        //滑动区域的总长度计算
        if (VIPManager.aVipLevelRewards != null && VIPManager.iPlayerVIPLevel > 0 && VIPManager.iPlayerVIPLevel < VIPManager.aVipLevelRewards.Length && VIPManager.aVipLevelRewards[VIPManager.iPlayerVIPLevel] != null)
        {
            // Both totals are computed only when the level is above 0 and is a valid index into
            // aVipLevelRewards; otherwise they stay 0.
            if (VIPManager.aVipLevelRewards[VIPManager.iPlayerVIPLevel].dayReward != null && VIPManager.aVipLevelRewards[VIPManager.iPlayerVIPLevel].dayReward.aRewards != null)
            {
                int day_reward_count = VIPManager.aVipLevelRewards[VIPManager.iPlayerVIPLevel].dayReward.aRewards.Length;
                // Day reward width uses rects[5] as the item pitch, as ShowArea spaces day items
                // by rects[5]. With 5 items of width 100 and a 20 offset, the total is 5 * 100 +
                // 20 = 520.
                fTotalWidth_Day = day_reward_count * guiRes.rects[5].width +(guiRes.rects[5].x - guiRes.rects[18].x);
            }

            if (VIPManager.aVipLevelRewards[VIPManager.iPlayerVIPLevel].aRewards != null)
            {
                int level_reward_count = VIPManager.aVipLevelRewards[VIPManager.iPlayerVIPLevel].aRewards.Length;
                // Level reward width uses rects[24] as the pitch, as ShowArea spaces level items
                // by rects[24].
                fTotalWidth_Level = level_reward_count * guiRes.rects[24].width + (guiRes.rects[24].x - guiRes.rects[20].x);
            }
        }
	}	
	/// <summary>
	/// Releases the layout and drops gdata and both sliders; afterwards Draw and Action return
	/// early because gdata is null.
	/// </summary>
	void Free()
    {
		if(guiRes != null)
		{
			guiRes.Free();
			guiRes = null;
		}
		gdata= null;
        sliderControl_Day = null;
        sliderControl_Level = null;
	}
	public void Open()
	{
        // Only makes the panel visible; Action also needs gdata.isFocus, which SetFoucs sets.
        gdata.isShow = true;
	}
	
	public void Close()
	{
		Free();
	}
	
	public void Action()
	{
		// Scrolling is updated only while visible and focused; Draw keeps using the last stored
		// values otherwise.
		if(gdata == null || gdata.isShow == false || gdata.isFocus == false) 
            return;

        fSliderY_Day = sliderControl_Day.SliderLeftRight(fTotalWidth_Day, 0f, false);
        fSliderY_Level = sliderControl_Level.SliderLeftRight(fTotalWidth_Level, 0f, false);
	}
	
	public void Draw()
	{
		if(gdata == null || gdata.isShow == false) return;
		ShowArea(gdata.id);
	}
	
	/// <summary>
	/// Draws both reward areas, the info button and the badge every frame; windowID is not read.
	/// </summary>
	void ShowArea(int windowID)
	{
        //每日奖励区域
        Graphics.DrawTextureWithPixBorder(guiRes.rects[14], guiRes.images[14], 20);
        GUI.DrawTexture(guiRes.rects[4], guiRes.images[4]);
        GUI.Label(guiRes.rects[98], string.Format(S._("VIP{0}每日奖励"),VIPManager.iPlayerVIPLevel), CommonText.str22middleStyles[0]);
        // The day area's rewards and button are drawn only when a reward entry exists for the
        // current level.
        if (VIPManager.aVipLevelRewards != null && (VIPManager.aVipLevelRewards[VIPManager.iPlayerVIPLevel] != null))
        {
            VIPManager.VipReward vipdayReward = VIPManager.aVipLevelRewards[VIPManager.iPlayerVIPLevel].dayReward;
            if (vipdayReward != null && vipdayReward.aRewards != null)
            {
                // The outer group clips to the visible strip rects[18]; the inner group starts at
                // fSliderY_Day and is fTotalWidth_Day wide, so a changed value moves the items
                // inside the clip.
                GUI.BeginGroup(guiRes.rects[18]);
                GUI.BeginGroup(new Rect(fSliderY_Day, 0, fTotalWidth_Day, guiRes.rects[18].height));
                for (int i = 0; i < vipdayReward.aRewards.Length; i++)
                {
                    // A null entry is skipped but keeps its slot, leaving a gap one pitch wide.
                    if (vipdayReward.aRewards[i] == null)
                        continue;

                    // rects[12] is in parent coordinates, so the group origin rects[18].x is
                    // subtracted and each item moves right by one rects[5].width. With rects[18].x
                    // = 30, rects[12].x = 40 and a width of 100, item 2 lands at 40 - 30 + 200 =
                    // 210 inside the inner group.
                    float offSetX = -guiRes.rects[18].x + i * guiRes.rects[5].width;
                    float offSetY = -guiRes.rects[18].y;

                    Graphics.DrawRewardInfo(new Rect(guiRes.rects[12].x+offSetX,guiRes.rects[12].y+offSetY,guiRes.rects[12].width,guiRes.rects[12].height) , vipdayReward.aRewards[i],false);
                    // An invisible button over the reward; the press is acted on only when
                    // sliderControl_Day.IsClick is true.
                    if (GUI.Button(new Rect(guiRes.rects[12].x + offSetX, guiRes.rects[12].y + offSetY, guiRes.rects[12].width, guiRes.rects[12].height), string.Empty, CommonStyle.rectEmptyButtonStyle))
                    {
                        if (sliderControl_Day.IsClick)
                        {
                            curSelectReward = vipdayReward.aRewards[i];
                            GUIEvent((int)Torvania.GUIEventType.VIP_REWARD_CLICK_DAY);
                        }
                    }
                }
                // Both groups are closed before the claim button, so the early return below leaves
                // no group open.
                GUI.EndGroup();
                GUI.EndGroup();

                // iFlag picks what is shown: 0 a greyed label that cannot be pressed, 1 a claim
                // button, 2 a recharge button; any other value draws nothing here.
                if (vipdayReward.iFlag == 0)
                {
                    Graphics.DrawGrayTexture(guiRes.rects[9], CommonStyle.buttonStyle.normal.background);
                    MyGUI.Label(guiRes.rects[9], S._("已领取"), CommonText.str24middleStyles[(int)StyleF24S20C11.TextAnchorMiddleCenter], 1.0f, default(Color));
                }
                else if (vipdayReward.iFlag == 1)      //可以领取
                {
                    if (MyGUI.Button(guiRes.rects[9], S._("领取"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                    {
                        GUIEvent((int)Torvania.GUIEventType.VIP_REWARD_BUTTON_DAY);
                        // Returning ends this frame's drawing, skipping the level area, the info
                        // button and the badge until the next frame.
                        return;
                    }
                }
                else if (vipdayReward.iFlag == 2)     //充值领取
                {
                    if (MyGUI.Button(guiRes.rects[9], S._("充值领取"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                    {
                        GUIEvent((int)Torvania.GUIEventType.VIP_REWARD_BUTTON_RECHARGE);
                    }
                }
            }
        }

        //等级奖励
        Graphics.DrawTextureWithPixBorder(guiRes.rects[19], guiRes.images[14], 20);
        GUI.DrawTexture(guiRes.rects[3], guiRes.images[4]);
        GUI.Label(guiRes.rects[29], string.Format(S._("VIP{0}等级奖励"), VIPManager.iPlayerVIPLevel), CommonText.str24middleStyles[0]);
        // Same layout as the day area, with rects[20] as the clip, rects[16] as the item rect,
        // rects[24].width as the pitch and rects[7] for the button.
        if (VIPManager.aVipLevelRewards != null && (VIPManager.aVipLevelRewards[VIPManager.iPlayerVIPLevel] != null) && (VIPManager.aVipLevelRewards[VIPManager.iPlayerVIPLevel].aRewards != null))
        {
            GUI.BeginGroup(guiRes.rects[20]);
            GUI.BeginGroup(new Rect(fSliderY_Level,0,fTotalWidth_Level,guiRes.rects[20].height));

            for (int i = 0; i < VIPManager.aVipLevelRewards[VIPManager.iPlayerVIPLevel].aRewards.Length; i++)
            {
                if (VIPManager.aVipLevelRewards[VIPManager.iPlayerVIPLevel].aRewards[i] == null)
                    continue;

                float offSetX = -guiRes.rects[20].x + i * guiRes.rects[24].width;
                float offSetY = -guiRes.rects[20].y;

                Graphics.DrawRewardInfo(new Rect(guiRes.rects[16].x+offSetX, guiRes.rects[16].y+offSetY, guiRes.rects[16].width, guiRes.rects[16].height), VIPManager.aVipLevelRewards[VIPManager.iPlayerVIPLevel].aRewards[i], false);
                if (GUI.Button(new Rect(guiRes.rects[16].x+offSetX, guiRes.rects[16].y+offSetY, guiRes.rects[16].width, guiRes.rects[16].height), string.Empty,CommonStyle.rectEmptyButtonStyle))
                {
                    if (sliderControl_Level.IsClick)
                    {
                        curSelectReward = VIPManager.aVipLevelRewards[VIPManager.iPlayerVIPLevel].aRewards[i];
                        GUIEvent((int)Torvania.GUIEventType.VIP_REWARD_CLICK_LEVEL);
                    }
                }
            }
            GUI.EndGroup();
            GUI.EndGroup();

            // The level reward's iFlag uses the same 0, 1, 2 cases, and both flag 2 buttons raise
            // the same recharge event.
            if (VIPManager.aVipLevelRewards[VIPManager.iPlayerVIPLevel].iFlag == 0)
            {
                Graphics.DrawGrayTexture(guiRes.rects[7],CommonStyle.buttonStyle.normal.background);
                MyGUI.Label(guiRes.rects[7], S._("已领取"), CommonText.str24middleStyles[(int)StyleF24S20C11.TextAnchorMiddleCenter], 1.0f, default(Color));
            }
            else if (VIPManager.aVipLevelRewards[VIPManager.iPlayerVIPLevel].iFlag == 1)
            {
                if (MyGUI.Button(guiRes.rects[7], S._("领取"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                {
                    GUIEvent((int)Torvania.GUIEventType.VIP_REWARD_BUTTON_LEVEL);
                    return;
                }
            }
            else if (VIPManager.aVipLevelRewards[VIPManager.iPlayerVIPLevel].iFlag == 2)
            {
                if (MyGUI.Button(guiRes.rects[7], S._("充值领取"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                {
                    GUIEvent((int)Torvania.GUIEventType.VIP_REWARD_BUTTON_RECHARGE);
                }
            }
        }

        // Raises VIP_BUTTON_INFO, which replaces the VIP window with a VIPDesGUI.
        if (GUI.Button(this.guiRes.rects[27], string.Empty, CommonStyle.vipBtnStyle))
        {
            GUIEvent((int)Torvania.GUIEventType.VIP_BUTTON_INFO);
        }

        
        // The badge with iCanGetRewardCount is drawn only when the count is above 0.
        if (VIPManager.iCanGetRewardCount > 0)
        {
            GUI.DrawTexture(guiRes.rects[6], guiRes.images[6]);
            MyGUI.Label(guiRes.rects[6], VIPManager.iCanGetRewardCount.ToString(), CommonText.str18middleStyles[(int)StyleF18S13C3.TextAnchorMiddleCenter], 1, default(Color));
        }
	}
	public int CurrentClickButton()
	{
		// Always 0; this panel reports no button through this method.
		return 0;
	}
	public void DrawHintBox(Rect targetposition, bool showme,HintType type)
	{}
	
	public GuiData GetGUIData()
	{
		return gdata;
	}
	
	public void GUIEvent(int eventType)
	{
        // The event type is recorded with the GUI manager before the checks, so it is stored even
        // when focus or input state then stops the handling.
        Control.guiManager.currentGUIEventType = eventType;
		// Nothing else runs, not even the click sound, unless the panel has focus and
		// inputManager.GetState() is true.
		if(gdata.isFocus == false || Control.inputManager.GetState() == false)
		{
			return;
		}
        Control.audioManager.PlaySound("yx_ui_dianji",0f,0f);
         if (eventType == (int)Torvania.GUIEventType.VIP_REWARD_CLICK_DAY)
        {
            Control.packageManager.ViewReward(curSelectReward);
        }
        else if (eventType == (int)Torvania.GUIEventType.VIP_REWARD_BUTTON_DAY)
        {
            // The day claim passes 0 as the level argument; the level claim below passes
            // iPlayerVIPLevel.
            Control.vipManager.GetVipReward(true, 0, null);
        }
        else if (eventType == (int)Torvania.GUIEventType.VIP_REWARD_CLICK_LEVEL)
        {
            Control.packageManager.ViewReward(curSelectReward);
        }
        else if (eventType == (int)Torvania.GUIEventType.VIP_REWARD_BUTTON_LEVEL)
        {
            Control.vipManager.GetVipReward(true, VIPManager.iPlayerVIPLevel, null);
        }
        else if (eventType == (int)Torvania.GUIEventType.VIP_REWARD_BUTTON_RECHARGE)
        {
            Control.playerManager.HandleRecharge();
        }
        else if (eventType == (int)Torvania.GUIEventType.VIP_BUTTON_INFO)
        {
            // The GUIType.VIP window is closed before the description window opens.
            Control.guiManager.CloseGUI(GUIType.VIP);
            Control.guiManager.OpenGUI(new VIPDesGUI(0));
        }
	}
	
	public void SetFoucs(bool ok)
	{
		// Focus is passed on to both sliders; the null checks cover calls made after Free has
		// dropped them.
		gdata.isFocus=ok;
        if (sliderControl_Day != null)
        {
            sliderControl_Day.SetFoucs(ok);
        }
        if (sliderControl_Level != null)
        {
            sliderControl_Level.SetFoucs(ok);
        }
	}
}

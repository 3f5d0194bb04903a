/*
 * Shows the recharge ranking tab inside the child rect of a PayActivityMainGUI. The constructor
 * requests ranking data for activity key 9, and Init reads that activity and its ActBtn from the
 * awards manager. Init also builds row-relative rects from the origin of rect 10 and a slider
 * placed in screen space through the parent's position. Draw lists chongzhi_ranking rows with the
 * first suit of each rank's pack, then the player's own total, position, rewards and claim button.
 * Clicks save the ids or reward in fields and raise GUIEvent, where 1 claims awards and 2 views a
 * reward.
 */
using UnityEngine;
using System;

public class RechargeRankingGUI:IGUI
{	
    private GUIResource guiRes;	
    private GuiData gdata;
    /// <summary>
    /// The parent supplies the rect this tab draws in, its screen origin, and the GuiData handed to
    /// the slider.
    /// </summary>
    private PayActivityMainGUI pam;
	
	private SliderControl sliderControl;
	private float sliderY;
	private float sideHeight;
	
	private string actTimeDes = "";
	private Activity act;
	private float heightSpace;
	private float widthSpace;
	
	/// <summary>
	/// Claim button state for the activity type: times 0 draws a gray claim, a negative value draws
	/// the claimed label, and a positive value gives a clickable button.
	/// </summary>
	ActBtn ab;
	
	/// <summary>
	/// rect_0, rect_1, rect_2 and rect_5 are relative to row rect 10 so each row can shift them by
	/// tempdis; rect_8 is a plain copy of rect 1.
	/// </summary>
	Rect rect_0;
	Rect rect_1;
	Rect rect_2;
	Rect rect_5;
	Rect rect_8;
	
	/// <summary>
	/// Screen origin of the child area, equal to the parent window position plus the SonGUIRect
	/// offset.
	/// </summary>
	int TEMP_X;
	int TEMP_Y;
	
	/// <summary>
	/// Saved when the claim button is clicked and read by event 1 in GUIEvent.
	/// </summary>
	int act_id;
	int pack_id;
	int set_id;
	
	Reward selectReward;
	
	public RechargeRankingGUI(PayActivityMainGUI mainGUI) {
	    this.pam = mainGUI;
        // The request goes out before Init; 9 is the same activity key Init looks up in acts.
        Control.rechargeAwardsManager.Ranking(true, 9, null);
    }
	
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}

    public void Init() {
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_RechargeRankingGUI;
		guiRes = new GUIResource("RechargeRankingGUI", true, 0, 0);
		
		gdata.x = (int) guiRes.ox;
		gdata.y = (int) guiRes.oy;
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;
		
		if (Control.rechargeAwardsManager.acts.TryGetValue(9, out act)) {
			if(act.packs != null)
			{
				// end_time fills both the end of the activity and the start of the claim period.
				actTimeDes = string.Format(S._("活动时间：{0}至{1}\n领取时间：{2}至{3}"),act.start_time,act.end_time,act.end_time,act.end_disp_time);
			}else 
			{
				actTimeDes = string.Empty;
				sideHeight = 0;
			}
			
		}
		
		// Row pitch comes from the height of rect 10; reward icon pitch comes from the width of
		// rect 34.
		heightSpace = guiRes.rects[10].height;
		widthSpace = guiRes.rects[34].width;
		
		Control.rechargeAwardsManager.actBtnDic.TryGetValue((int)act.type, out ab);
		
		rect_0 = new Rect(guiRes.rects[6].x-guiRes.rects[10].x,guiRes.rects[6].y-guiRes.rects[10].y,guiRes.rects[6].width,guiRes.rects[6].height);
		rect_1 = new Rect(guiRes.rects[9].x-guiRes.rects[10].x,guiRes.rects[9].y-guiRes.rects[10].y,guiRes.rects[9].width,guiRes.rects[9].height);
		rect_2 = new Rect(guiRes.rects[32].x-guiRes.rects[10].x,guiRes.rects[32].y-guiRes.rects[10].y,guiRes.rects[32].width,guiRes.rects[32].height);
		rect_5 = new Rect(guiRes.rects[22].x-guiRes.rects[10].x,guiRes.rects[22].y-guiRes.rects[10].y,guiRes.rects[22].width,guiRes.rects[22].height);
		rect_8 = new Rect(guiRes.rects[1].x,guiRes.rects[1].y,guiRes.rects[1].width,guiRes.rects[1].height);

		TEMP_X = (int) pam.GetGUIData().x + (int)pam.SonGUIRect.x;
		TEMP_Y = (int) pam.GetGUIData().y + (int)pam.SonGUIRect.y;
		// The slider rect is in screen space, while ShowArea draws rect 14 relative to SonGUIRect;
		// both cover the same area. Each Init resets the scroll to the top.
		sliderControl = new SliderControl(new Rect(guiRes.rects[14].x+TEMP_X,guiRes.rects[14].y+TEMP_Y,
		                                           guiRes.rects[14].width,guiRes.rects[14].height),Control.inputManager,pam.GetGUIData());
		sliderControl.SlideToTop();	
	}

    /// <summary>
    /// Set by a caller; for example 5 rows of height 60 give 300 of extra scroll.
    /// </summary>
    public void CalcSideHeight(int sh) {
		sideHeight = sh*guiRes.rects[10].height;
	}

    /// <summary>
    /// Leaves gdata null, which the null checks in Action and Draw use to skip work.
    /// </summary>
    private void Free() {
		pam = null;
		if(guiRes != null)
		{
			guiRes.Free();
			guiRes = null;
		}
		gdata = null;
		act = null;
		
		sliderControl = null;
		actTimeDes = null;
	}

    public void Open() {
        Control.audioManager.PlaySound(AudioName.yx_ui_tabqiehuan);
        gdata.isShow = true;
    }

    public void Close() {
        Free();
    }

    public void Action() {
		if(sliderControl != null && gdata != null && gdata.isFocus)
		{
			sliderY = sliderControl.SliderUpDown(sideHeight,0);
		}
	}

    public void Draw() {
		if(gdata != null && gdata.isShow && pam != null)
		{
			// Makes every rect in ShowArea relative to the parent's child area.
			GUI.BeginGroup(pam.SonGUIRect);
			ShowArea();					
			GUI.EndGroup();
			
			if (sliderControl != null) {
				sliderControl.DrawFlashingArrow(false);
			}
		}
	}

    private void ShowArea() {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[15], guiRes.images[15], 50);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[20], guiRes.images[20], 50);
        GUI.DrawTexture(guiRes.rects[21], guiRes.images[21]);
				
        MyGUI.Label(guiRes.rects[31], S._("排名"), CommonText.str24middleStyles[0]);
				
        MyGUI.Label(guiRes.rects[4], S._("玩家名称"), CommonText.str24middleStyles[0]);
                				
        MyGUI.Label(guiRes.rects[5], S._("获得奖励"), CommonText.str24middleStyles[0]);
				
        GUI.BeginGroup(guiRes.rects[14]);
        // The inner group is moved by the slider offset and stretched by sideHeight to fit all
        // rows.
        GUI.BeginGroup(new Rect(0,sliderY, guiRes.rects[14].width, guiRes.rects[14].height+sideHeight) );
		if(Control.rechargeAwardsManager.chongzhi_ranking != null && Control.rechargeAwardsManager.chongzhi_ranking.Count > 0)
		{
			// tempdis grows by heightSpace per row, so row 2 with a height of 60 sits 120 lower.
			float tempdis = 0;
			for(int i = 0; i < Control.rechargeAwardsManager.chongzhi_ranking.Count; i++)
			{
				ConsumeRanking cr = Control.rechargeAwardsManager.chongzhi_ranking[i];
				Graphics.DrawTextureWithPixBorder(new Rect(rect_5.x,
					rect_5.y+tempdis,rect_5.width,rect_5.height),guiRes.images[22],30);
				MyGUI.Label(new Rect(rect_0.x,rect_0.y+tempdis,rect_0.width,rect_0.height),cr.num.ToString(),CommonText.str24middleStyles[0]);
				MyGUI.Label(new Rect(rect_1.x,rect_1.y+tempdis,rect_1.width,rect_1.height),cr.name,CommonText.str24middleStyles[0]);
				// The list shows only the first suit of each rank's pack, with rewards placed
				// widthSpace apart.
				if(act.packs[cr.packageIndex].suits[0].pas != null)
				{
					for(int j = 0; j < act.packs[cr.packageIndex].suits[0].pas.Length; j ++)
					{
						Rect reward_rect = new Rect(rect_2.x+j*widthSpace,rect_2.y+tempdis,rect_2.width,rect_2.height);
						Graphics.DrawRewardInfo(reward_rect, act.packs[cr.packageIndex].suits[0].pas[j],false);
						                   
						if(GUI.Button(reward_rect, string.Empty, GUIStyle.none))
						{
							// The reward is opened only when the slider reports IsClick.
							if(sliderControl.IsClick)
							{
								selectReward = act.packs[cr.packageIndex].suits[0].pas[j];
								GUIEvent(2);
							}
						}
					}
				}
				tempdis += heightSpace;
			}
			
		}
		
        GUI.EndGroup();
		GUI.EndGroup();
		
		MyGUI.Label(guiRes.rects[29], string.Format("{0}\n{1}",actTimeDes,act.des),CommonText.str16leftStyles[0],1,Color.black);
				
        Graphics.DrawTextureWithPixBorder(new Rect(guiRes.rects[23].x, guiRes.rects[23].y,
            guiRes.rects[23].width, guiRes.rects[23].height),guiRes.images[22],30);
        MyGUI.Label(guiRes.rects[7],string.Format(S._("我的充值:{0}"),Control.rechargeAwardsManager.chongzhi_ingots),CommonText.str24leftStyles[0]);
		// A position of -1 means not ranked; otherwise it is 1-based, so entry position-1 gives
		// the player's packageIndex.
		if(Control.rechargeAwardsManager.chongzhi_position == -1)
		{
        	MyGUI.Label(guiRes.rects[16],S._("我的排名:未上榜"),CommonText.str24leftStyles[0]);
		}else {
			MyGUI.Label(guiRes.rects[16],string.Format(S._("我的排名:{0}"),Control.rechargeAwardsManager.chongzhi_position),CommonText.str24leftStyles[0]);
            MyGUI.Label(guiRes.rects[17],S._("我的奖励"),CommonText.str24leftStyles[0]);
			Pack my_pack = act.packs[Control.rechargeAwardsManager.chongzhi_ranking[Control.rechargeAwardsManager.chongzhi_position-1].packageIndex];
			
			for(int j = 0; j < my_pack.suits.Count; j ++)
			{
				if(my_pack.suits[j].pas != null)
				{
					for(int k = 0; k < my_pack.suits[j].pas.Length; k ++)
					{
						// Positions depend only on k, so every suit starts from the x of rect_8.
						Rect reward_rect = new Rect(rect_8.x+k*widthSpace,rect_8.y,rect_8.width,rect_8.height);
						Graphics.DrawRewardInfo(reward_rect, my_pack.suits[j].pas[k],false);
						
						if(GUI.Button(reward_rect, string.Empty, GUIStyle.none))
						{
							if(sliderControl.IsClick)
							{
								selectReward = my_pack.suits[j].pas[k];
								GUIEvent(2);
							}
						}
					}
				}
			}
			if(ab.times == 0)
			{
                Graphics.DrawGrayTexture(guiRes.rects[8], CommonStyle.buttonStyle.normal.background);
                MyGUI.Label(guiRes.rects[8], S._("领取"), CommonText.str24middleStyles[10]);
			}else if(ab.times < 0)
			{
				Graphics.DrawGrayTexture(guiRes.rects[8], CommonStyle.buttonStyle.normal.background);
				MyGUI.Label(guiRes.rects[8],S._("已领取"),CommonText.str24middleStyles[10]);
			}
            else if (MyGUI.Button(guiRes.rects[8], S._("领取"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
				act_id = act.id;
				pack_id = my_pack.id;
				// The set id is always taken from the pack's first suit.
				set_id = my_pack.suits[0].id;
				GUIEvent(1);
            }
		}
    }

    public int CurrentClickButton() {
        return 0;
	}

    public void DrawHintBox(Rect targetposition, bool showme, HintType type) {
	}

    public GuiData GetGUIData() {
		return gdata;
	}

    public void GUIEvent(int eventType) {
		// Recorded before the focus and input-state check, which can still drop the event.
		Control.guiManager.currentGUIEventType = eventType;
		
		if(!gdata.isFocus || !Control.inputManager.GetState())
			return;
		
		if(eventType == 1)
		{
			Control.rechargeAwardsManager.GetAwards(true,act_id,pack_id,set_id, null);
		}else if(eventType == 2)
		{
			Control.packageManager.ViewReward(selectReward);
		}
	}

    public void SetFoucs(bool ok) {
        gdata.isFocus = ok;
        // sliderControl is null-checked but gdata is not, so this needs a window that is
        // initialised and not freed.
        if (sliderControl != null)
		{
			sliderControl.SetFoucs(ok);
		}
	}
}

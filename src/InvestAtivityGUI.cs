/*
 * Shows the investment activity inside a sub-area of a parent PayActivityMainGUI: an invest
 * button, a scrollable list of level-gated return rows with reward icons and claim buttons, and an
 * explanation button. Init builds the layout and a scroll slider positioned with the parent's
 * offset, then asks the month card manager to set up the activity. UpdateData later pulls that
 * activity, sizes the scroll content, loads icons and sets drawFlag, and Draw renders nothing
 * until then. Action feeds the slider offset into investY, which Window uses to shift the list.
 * Clicks go through GUIEvent codes 4, 5 and 6 to the recharge, claim and reward-view handlers.
 */
using System;
using UnityEngine;

public class InvestAtivityGUI : IGUI
{
	private GUIResource guiRes;
	private GuiData gdata;
	
	public InvestActivity investAtivity;
	
	private SliderControl investSlider;		//滑块
	/// <summary>
	/// Height of the whole scrolled list: one rects[40] row height per investReturn entry, e.g. 5
	/// entries with 80-pixel rows give 400.
	/// </summary>
	private float investTotalHeight;
	/// <summary>
	/// Scroll offset returned by the slider and used as the y of the inner list group in Window.
	/// </summary>
	private float investY;
	private int investSelectIndex;			//当前选择index
	/// <summary>
	/// The claim request sends this level, not the row index, so it is stored alongside the index
	/// before event 5 fires.
	/// </summary>
	private int investSelectLevel;			//当前选择的level
	/// <summary>
	/// Reward handed to ViewReward when event 6 fires.
	/// </summary>
	private Reward curSelectReward;			//当前选择的物品
	
	private PayActivityMainGUI pam;
	/// <summary>
	/// Stays false until UpdateData finds activity data; Draw checks it together with isShow.
	/// </summary>
	public bool drawFlag;
	
	//临时变量，记录父节点偏移量
	int TEMP_X;
	int TEMP_Y;
	/// <summary>
	/// The parent is kept so Init can read its position and sub-rect and Draw can group into
	/// SonGUIRect.
	/// </summary>
	public InvestAtivityGUI(PayActivityMainGUI pam)
	{
		this.pam = pam;
	}
	
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}
	
	public void Init()
	{
		drawFlag = false;
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_InvestAtivityGUI;
		
		// All rects and images indexes used below refer into this layout resource.
		guiRes = new GUIResource("InvestAtivityGUI",true,-1,-1);
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;
		gdata.x = guiRes.ox;
		gdata.y = guiRes.oy;
		
		//获取偏移量
		TEMP_X = (int)pam.GetGUIData().x + (int)pam.SonGUIRect.x;
		// The slider works in screen space, so its rect is rects[38] shifted by the parent window
		// origin plus the parent's SonGUIRect offset, summed here.
		TEMP_Y = (int)pam.GetGUIData().y + (int)pam.SonGUIRect.y;
		//设置滑动的偏移量
		investSlider = new SliderControl(new Rect(guiRes.rects[38].x + TEMP_X, guiRes.rects[38].y + TEMP_Y, guiRes.rects[38].width, guiRes.rects[38].height),Control.inputManager,pam.GetGUIData());
		
		// The panel does not read the result here; UpdateData picks up
		// Control.monthCardManager.investActivity once it is set.
		Control.monthCardManager.HandleInitInvestActivity(true, null);
	}
	
	public void UpdateData()
	{
		// With no activity yet, nothing changes and drawFlag keeps its value.
		if(Control.monthCardManager.investActivity != null)
		{
			investAtivity = Control.monthCardManager.investActivity;
			if(investAtivity.investReturn != null)
			{
				// If investReturn is null the height keeps its previous value, 0 on a new panel.
				investTotalHeight = investAtivity.investReturn.Length*guiRes.rects[40].height;
			}
			LoadIcon();
			drawFlag = true;
		}
	}
	//加载Icon
	private void LoadIcon()
	{
		// Null entries and null reward arrays are skipped at each level; every remaining reward
		// gets texIcon looked up from strIcon, and FreeIcon walks the same structure to release
		// them.
		if(investAtivity == null)
			return;
		if(investAtivity.investReturn == null)
			return;
		if(investAtivity.investReturn.Length > 0)
		{
			for(int i=0;i<investAtivity.investReturn.Length;i++)
			{
				if(investAtivity.investReturn[i] == null)
					continue;
				if(investAtivity.investReturn[i].rewards != null)
				{
					foreach(Reward r1 in investAtivity.investReturn[i].rewards)
					{
						if(r1 == null)
							continue;
						r1.texIcon = Resource.GetIcon(r1.strIcon);
					}
				}
			}
		}
	}
	
	//释放内存
	private void Free()
	{
		// After this runs, gdata, pam and the slider are null, so Action and Draw do nothing.
		if(guiRes != null)
		{
			guiRes.Free();
			guiRes = null;
		}
		gdata = null;
		investSlider = null;
		pam = null;
		
		// investAtivity is not cleared above, so FreeIcon can still walk the rewards whose icons
		// LoadIcon fetched.
		FreeIcon();
	}
	//释放icon
	private void FreeIcon()
	{
		if(investAtivity == null)
			return;
		if(investAtivity.investReturn == null)
			return;
		if(investAtivity.investReturn.Length > 0)
		{
			for(int i=0;i<investAtivity.investReturn.Length;i++)
			{
				if(investAtivity.investReturn[i] == null)
					continue;
				if(investAtivity.investReturn[i].rewards != null)
				{
					foreach(Reward r1 in investAtivity.investReturn[i].rewards)
					{
						if(r1 == null)
							continue;
						Resource.FreeIcon(r1.strIcon);
					}
				}
			}
		}
	}
	
	public void Open()
	{
		Control.audioManager.PlaySound ("yx_ui_tabqiehuan",0,0);
		// Draw also needs drawFlag from UpdateData before anything appears.
		gdata.isShow = true;
	}
	
	public void Close()
	{
		Free();
	}
	
	public void Action()
	{ 
        // The list only scrolls while the panel is shown and focused.
        if (gdata !=null && gdata.isShow && gdata.isFocus) 
        {
			if(investSlider != null)
			{
				investY = investSlider.SliderUpDown(investTotalHeight,0,false);
			}
        }            
	}
	
	public void Draw()
	{
		if(gdata != null && gdata.isShow && drawFlag)
		{
			if(pam == null)
				return;
			
			// Window's rects are laid out relative to the parent's sub-rect, so they are drawn
			// inside that group.
			GUI.BeginGroup(pam.SonGUIRect);
			Window();
			GUI.EndGroup();
			
			if(investSlider != null)
			{
				// The arrow is drawn after the group closes, in the same screen space as the
				// slider's rect.
				investSlider.DrawFlashingArrow(false);
			}
		}
	}
	
	private void Window()
	{
		//标题
		Graphics.DrawTextureWithPixBorder(guiRes.rects[5],guiRes.images[5],50);
		//内容
		Graphics.DrawTextureWithPixBorder(guiRes.rects[1],guiRes.images[1],30);
		
		GUI.DrawTexture(guiRes.rects[9],guiRes.images[9]);
		
		GUI.DrawTexture(guiRes.rects[14],guiRes.images[14]);
		GUI.DrawTexture(guiRes.rects[15],guiRes.images[15]);
		GUI.DrawTexture(guiRes.rects[17],guiRes.images[17]);
		
		if(investAtivity != null)
		{
			if(investAtivity.flag == 0)//未投资
			{
				// Before investing, players above level 60 get a gray, unclickable label; others
				// get a live button firing event 4 plus a highlight animation whose frame advances
				// 15 times per second.
				if(PlayerManager.player.iLevel > 60)
				{
					Graphics.DrawGrayTexture(guiRes.rects[8],CommonStyle.buttonStyle25.normal.background);
					MyGUI.Label(guiRes.rects[8],S._("立即投资"),CommonText.str24middleStyles[10]);
				}
				else
				{
					if(MyGUI.Button(guiRes.rects[8],S._("立即投资"),CommonStyle.buttonStyle25,CommonText.outLineColors[3]))
					{
						GUIEvent(4);
					}
					Graphics.DrawFrameTexture(guiRes.rects[20],CommonTexture2.rewardTex,4,4,(int)(Time.time*15));
				}
			}
			else if(investAtivity.flag == 1)//已投资
			{
				Graphics.DrawGrayTexture(guiRes.rects[8],CommonStyle.buttonStyle.normal.background);
				MyGUI.Label(guiRes.rects[8],S._("已投资"),CommonText.str24middleStyles[10]);
			}
			
			//投资返利列表
			GUI.BeginGroup(guiRes.rects[38]);
			// The outer rects[38] group clips to the visible area; this inner group holds the full
			// content height and moves by investY.
			GUI.BeginGroup(new Rect(0,investY,guiRes.rects[38].width,investTotalHeight));
			if(investAtivity.investReturn != null)
			{
				for(int i=0;i<investAtivity.investReturn.Length;i++)
				{
					if(investAtivity.investReturn[i] == null)
						continue;
					// Row rects are in panel space, so the list group's origin is subtracted; row
					// i then moves down i row heights, e.g. row 2 with 80-pixel rows sits 160
					// below row 0.
					float xx = -guiRes.rects[38].x ;
					float yy = -guiRes.rects[38].y + i*guiRes.rects[40].height;
					//背景框
					Graphics.DrawTextureWithPixBorder(new Rect(guiRes.rects[18].x + xx,guiRes.rects[18].y + yy,guiRes.rects[18].width,guiRes.rects[18].height),
						guiRes.images[18],30);
					//等级要求
					if(investAtivity.investReturn[i].needLevel > 0)
					{
						GUI.Label(new Rect(guiRes.rects[6].x + xx,guiRes.rects[6].y + yy,guiRes.rects[6].width,guiRes.rects[6].height),
							string.Format(S._("达到{0}级，将能获得："),investAtivity.investReturn[i].needLevel),CommonText.str20leftStyles[0]);
					}
					
					// Before investing, every row shows a gray claim label that cannot be pressed.
					if(investAtivity.flag == 0)//未投资
					{
						Graphics.DrawGrayTexture(new Rect(guiRes.rects[36].x + xx,guiRes.rects[36].y + yy,guiRes.rects[36].width,guiRes.rects[36].height),
							CommonStyle.buttonStyle.normal.background);
						MyGUI.Label(new Rect(guiRes.rects[36].x + xx,guiRes.rects[36].y + yy,guiRes.rects[36].width,guiRes.rects[36].height),
							S._("领取"),CommonText.str24middleStyles[10]);
					}
					else if(investAtivity.flag == 1)//已投资
					{
						// Invested but unclaimed: a gray level-too-low label while the player's
						// level is below needLevel, otherwise a live claim button.
						if(investAtivity.investReturn[i].isHaveGet == 0)//未领取
						{
							if(PlayerManager.player.iLevel < investAtivity.investReturn[i].needLevel)
							{
								Graphics.DrawGrayTexture(new Rect(guiRes.rects[36].x + xx,guiRes.rects[36].y + yy,guiRes.rects[36].width,guiRes.rects[36].height),
									CommonStyle.buttonStyle.normal.background);
								MyGUI.Label(new Rect(guiRes.rects[36].x + xx,guiRes.rects[36].y + yy,guiRes.rects[36].width,guiRes.rects[36].height),
									S._("等级不足"),CommonText.str24middleStyles[10]);
							}
							else
							{
								if(MyGUI.Button(new Rect(guiRes.rects[36].x + xx,guiRes.rects[36].y + yy,guiRes.rects[36].width,guiRes.rects[36].height),
									S._("领取"),CommonStyle.buttonStyle,CommonText.outLineColors[1]))
								{
									// Only a press the slider counts as a click triggers the
									// claim, so a drag released over the button does not.
									if(investSlider.IsClick)//判断是否是滑动
									{
										investSelectIndex = i;
										investSelectLevel = investAtivity.investReturn[i].needLevel;
										// GUIEvent reads investSelectLevel, so both values are set
										// before the call.
										GUIEvent(5);
									}
								}
							}
						}
						else if(investAtivity.investReturn[i].isHaveGet == 1)//已领取
						{
							Graphics.DrawGrayTexture(new Rect(guiRes.rects[36].x + xx,guiRes.rects[36].y + yy,guiRes.rects[36].width,guiRes.rects[36].height),
								CommonStyle.buttonStyle.normal.background);
							MyGUI.Label(new Rect(guiRes.rects[36].x + xx,guiRes.rects[36].y + yy,guiRes.rects[36].width,guiRes.rects[36].height),
								S._("已领取"),CommonText.str24middleStyles[10]);
						}
					}
					
					//奖品列表
					GUI.BeginGroup(new Rect(guiRes.rects[13].x + xx,guiRes.rects[13].y + yy,guiRes.rects[13].width,guiRes.rects[13].height));
					// rewards is skipped when null, as in LoadIcon; reward j sits
					// one rects[19] width to the right of reward j-1.
					for(int j=0;investAtivity.investReturn[i].rewards != null && j<investAtivity.investReturn[i].rewards.Length;j++)
					{
						// As with rows, reward rects are in panel space, so rects[13]'s origin is
						// subtracted to place them inside the rewards group.
						float x1 = -guiRes.rects[13].x + j*guiRes.rects[19].width;
						float y1 = -guiRes.rects[13].y;
						Rect rect = new Rect(guiRes.rects[3].x + x1,guiRes.rects[3].y + y1,guiRes.rects[3].width,guiRes.rects[3].height);
						//显示物品或道具
						Graphics.DrawRewardInfo(rect,investAtivity.investReturn[i].rewards[j],false);
						//点击查看物品
						if(GUI.Button(new Rect(guiRes.rects[3].x + x1,guiRes.rects[3].y + y1,guiRes.rects[3].width,guiRes.rects[3].height),string.Empty,
							CommonStyle.rectEmptyButtonStyle))
						{
							// Uses the same drag check before opening the reward view.
							if(investSlider.IsClick)
							{
								curSelectReward = investAtivity.investReturn[i].rewards[j];
								GUIEvent(6);
							}
						}
					}
					GUI.EndGroup();
				}
			}
			GUI.EndGroup();
			GUI.EndGroup();
			
			//说明按钮
			if(GUI.Button(guiRes.rects[29],string.Empty,CommonStyle.buttonStyle61))
			{
				// Opens an explanation window showing the activity's investDes text.
				Control.guiManager.OpenGUI(new ExplainGUI(investAtivity.investDes,S._("说明"),1));
			}
		}
	}
	
	public void GUIEvent(int eventType)
	{
 
        // The type is recorded on the manager before the focus and input checks, so it is set even
        // when no action follows.
        Control.guiManager.currentGUIEventType = eventType;
        if (!gdata.isFocus || !Control.inputManager.GetState())
            return;
		Control.audioManager.PlaySound ("yx_ui_dianji",0,0);
        if (eventType == 0)//退出  
        {
			Control.guiManager.CloseGUI(gdata.id);
        }
		else if(eventType == 4)//充值
		{
			Control.playerManager.HandleRecharge();
		}
		else if(eventType == 5)//领取投资返还
		{
			// The claim is sent by level, taken from the row chosen in Window.
			Control.monthCardManager.HandleGetInvestBack(true,investSelectLevel,null);
		}
		else if(eventType == 6)//显示物品详细
		{
			Control.packageManager.ViewReward(curSelectReward);
		}
	}
	
	public void SetFoucs(bool ok)
	{
		// Focus is passed on to the slider as well, so its input matches the panel's.
		gdata.isFocus = ok;
		if(investSlider != null)
		{
			investSlider.SetFoucs(ok);
		}
	}
	
	public int CurrentClickButton()
	{
		return 0;
	}
	
	public void DrawHintBox(Rect targetposition,bool showme,HintType type)
	{
	}
	
	public GuiData GetGUIData()
	{
		return gdata;
	}
}

/*
 * Shows a VIP window for one VIP level at a time: a vertically scrolling list of that level's
 * permission text, horizontally scrolling strips of its level rewards and daily rewards, the
 * player's recharge progress, and buttons to page between levels, claim rewards or recharge. Init
 * reads the GUIResource layout, asks the VIP manager for descriptions, permissions and rewards,
 * picks the starting level and loads reward icons; Free undoes this. Each frame Action feeds input
 * into three SliderControl instances and keeps their offsets, which MainWindow uses to shift the
 * drawn content. Button presses and outside clicks all go through GUIEvent as numeric codes, which
 * dispatch to the managers or page the shown level through GetShowContent.
 */
using System;
using UnityEngine;

public class VIPDesGUI : IGUI
{
	private GUIResource guiRes;
	private GuiData gdata;
	private Rect rectCloseWindow;
	
	private SliderControl sliderControl;			// 上下滑动控件
	
	private float fSliderY;													// 滑动条位置
	private float fTotalHeight;												// 整个滑动条的高度，根据文字描述来计算得到
	
	private SliderControl levelSliderControl;		// 等级奖励滑动控件
	/// <summary>
	/// Horizontal offset returned each frame by levelSliderControl; MainWindow uses it as the x of
	/// the inner group that holds the level reward cells.
	/// </summary>
	private float fLevelSliderX;
	/// <summary>
	/// Content width of the level reward strip, set in GetShowContent as reward count times
	/// iPerRewardWidth; for example 5 rewards with 100-wide cells give 500.
	/// </summary>
	private float fLevelTotalWidth;
	
	private SliderControl daySliderControl;			// 每日奖励滑动控件
	private float fDaySliderX;
	private float fDayTotalWidth;
	
	private string[] aShowContent;										// vip下属权限的文字描述
	private int iPerRowHight;												// 每行文字的高度，用来根据文字数量计算整个滑动条的高度
	private int	iCurShowVipLevel;											// 当前显示的vip等级信息
	private int iVipMaxLevel;											// 配置文件中拥有的vip等级，即支持的最高等级
	
	private Reward curSelectReward;										// 当前选中的奖励物品
	private int iPerRewardWidth;											// 物品显示时的每个格的宽度
	private int iWantShowLevel;											// 期望刚打开时显示哪个vip等级信息
	
	/// <summary>
	/// A value of 0 or less makes Init open at the player's own VIP level; larger values are
	/// clamped in Init to the highest configured level.
	/// </summary>
	public VIPDesGUI(int iWantShowLevel = 0)
	{
		this.iWantShowLevel = iWantShowLevel;
	}
	
	
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);	
	}
	
	public void Open()
	{
		gdata.isShow = true;
		Control.audioManager.PlaySound("yx_ui_chuangkou2", 0, 0);
	}
	
	public void Close()
	{
		Free();
	}
	
	public void Init()
	{
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_VIPDesGUI;
		guiRes = new GUIResource("VIPDesGUI", true, -1, -1);
		gdata.x = (int)guiRes.ox;
		gdata.y = (int)guiRes.oy;
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;
		gdata.isShowBlack = true;
		
		// Whole window rectangle in screen coordinates; Action closes the window on any left click
		// outside it.
		rectCloseWindow = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
		// Row height and reward cell width come from layout rects 35 and 57 and set the scroll
		// extents computed in GetShowContent.
		iPerRowHight = (int)guiRes.rects[35].height;
		iPerRewardWidth = (int)guiRes.rects[57].width;
		
		// Paired with InitVipDes(false) in Free; iVipMaxLevel is read from aVipDes right after,
		// and stays 0 if aVipDes is null.
		Control.vipManager.InitVipDes(true);
		if (null != VIPManager.aVipDes)
		{
			iVipMaxLevel = VIPManager.aVipDes.Length;
		}
		
		// Slider rects are offset by the window position, unlike the rects drawn in MainWindow,
		// which are already inside the window's group.
		Rect sliderRect = new Rect(gdata.x + guiRes.rects[58].x, gdata.y + guiRes.rects[58].y, guiRes.rects[58].width, guiRes.rects[58].height);
		// Only the vertical slider receives gdata and the width of rects[16]; the two horizontal
		// sliders receive null.
		sliderControl = new SliderControl(sliderRect, Control.inputManager, gdata, guiRes.rects[16].width);
		
		Rect levelSliderRect = new Rect(gdata.x + guiRes.rects[59].x, gdata.y + guiRes.rects[59].y, guiRes.rects[59].width, guiRes.rects[59].height);
		levelSliderControl = new SliderControl(levelSliderRect, Control.inputManager, null);
		
		Rect daySliderRect = new Rect(gdata.x + guiRes.rects[60].x, gdata.y + guiRes.rects[60].y, guiRes.rects[60].width, guiRes.rects[60].height);
		daySliderControl = new SliderControl(daySliderRect, Control.inputManager, null);
		
		// 权限列表不需要随时动态更新，由服务器随便返回就可以，不过需要在打开之前清空权限列表，用来确保服务器返回，若服务器没有返回，则可以知道当前还没有准备好权限数据
		if (VIPManager.isNeedUpdateVipPermission)
		{
			Control.vipManager.InitVipPermission();
		}
		
		if (VIPManager.isNeedUpdateVipReward)
		{
			Control.vipManager.InitVipRewardData();
		}
		
		// 初始化当前vip权限信息
		if (null != VIPManager.aVipDes)
		{
			// Example: with 11 descriptions and iWantShowLevel 15 the window opens at level 10;
			// with iWantShowLevel 0 and a player level of 0 it opens at 1 through the check below.
			int iTempMax = VIPManager.aVipDes.Length - 1;
			if (iWantShowLevel > 0)
			{
				iCurShowVipLevel = iWantShowLevel > iTempMax ? iTempMax : iWantShowLevel;	// 若想要显示的vip信息超出了最大范围，则显示为最大值
			}
			else
			{
				iCurShowVipLevel = VIPManager.iPlayerVIPLevel > iTempMax ? iTempMax : VIPManager.iPlayerVIPLevel;
			}
			
			if (iCurShowVipLevel <= 0)
			{
				iCurShowVipLevel = 1;
			}
			
			// Runs after the sliders exist and after the reward data is loaded, because
			// GetShowContent only resets the sliders and computes the reward strip widths when
			// they are non-null.
			GetShowContent(iCurShowVipLevel);
		}
		
		// Icons are loaded for every level's rewards, not just the shown one, so paging between
		// levels needs no further loading.
		InitIcons();
	}
	
	/// <summary>
	/// Called from Close. Clearing gdata makes Action and Draw return early; FreeIcons runs last
	/// and reads only VIPManager's arrays.
	/// </summary>
	private void Free()
	{
		if (null != guiRes)
		{
			guiRes.Free();
			guiRes = null;
		}
		gdata = null;
		sliderControl = null;
		levelSliderControl = null;
		daySliderControl = null;
		Control.vipManager.InitVipDes(false);
		FreeIcons();
	}
	
	/// <summary>
	/// Walks every level's level rewards and daily rewards, skipping null levels and null rewards,
	/// and stores the texture from Resource.GetIcon in each Reward's texIcon.
	/// </summary>
	private void InitIcons()
	{
		if (null == VIPManager.aVipLevelRewards)
		{
			return;
		}
		
		for (int ii = 0; ii < VIPManager.aVipLevelRewards.Length; ++ii)
		{
			if (null == VIPManager.aVipLevelRewards[ii])
			{
				continue;
			}
			
			if (null != VIPManager.aVipLevelRewards[ii].aRewards)
			{
				foreach (Reward rw in VIPManager.aVipLevelRewards[ii].aRewards)
				{
					if (null == rw)
					{
						continue;
					}
					rw.texIcon = Resource.GetIcon(rw.strIcon, 1, 1, false);
				}
			}
			
			if (null != VIPManager.aVipLevelRewards[ii].dayReward && null != VIPManager.aVipLevelRewards[ii].dayReward.aRewards)
			{
				foreach (Reward rw in VIPManager.aVipLevelRewards[ii].dayReward.aRewards)
				{
					if (null == rw)
					{
						continue;
					}
					rw.texIcon = Resource.GetIcon(rw.strIcon, 1, 1, false);
				}
			}
		}
	}
	
	/// <summary>
	/// Walks the same arrays as InitIcons but frees only rewards whose texIcon is set; texIcon
	/// itself is left as it was.
	/// </summary>
	private void FreeIcons()
	{
		if (null == VIPManager.aVipLevelRewards)
		{
			return;
		}
		
		for (int ii = 0; ii < VIPManager.aVipLevelRewards.Length; ++ii)
		{
			if (null == VIPManager.aVipLevelRewards[ii])
			{
				continue;
			}
			
			if (null != VIPManager.aVipLevelRewards[ii].aRewards)
			{
				foreach (Reward rw in VIPManager.aVipLevelRewards[ii].aRewards)
				{
					if (null == rw || null == rw.texIcon)
					{
						continue;
					}
					Resource.FreeIcon(rw.strIcon);
				}
			}
			
			if (null != VIPManager.aVipLevelRewards[ii].dayReward && null != VIPManager.aVipLevelRewards[ii].dayReward.aRewards)
			{
				foreach (Reward rw in VIPManager.aVipLevelRewards[ii].dayReward.aRewards)
				{
					if (null == rw || null == rw.texIcon)
					{
						continue;
					}
					Resource.FreeIcon(rw.strIcon);
				}
			}
		}
	}
	
	/// <summary>
	/// Runs only while shown and focused. An outside left click closes the window and skips the
	/// sliders for that frame; otherwise each slider reads input and returns its offset within the
	/// content extent set by GetShowContent.
	/// </summary>
	public void Action()
	{
		if (gdata == null || !gdata.isShow || !gdata.isFocus)
		{
			return;
		}
		
		Vector2 pos = Control.inputManager.ScaledScreenMousePosition;
		// clicking anywhere outside the window closes it.
		if(Control.inputManager.GetMouseButtonDown(0) && !rectCloseWindow.Contains(pos))
		{
			GUIEvent(0);
			return;
		}

		if (null != sliderControl)
		{
			fSliderY = sliderControl.SliderUpDown(fTotalHeight);
		}
		
		if (null != levelSliderControl)
		{
			fLevelSliderX = levelSliderControl.SliderLeftRight(fLevelTotalWidth);
		}
		
		if (null != daySliderControl)
		{
			fDaySliderX = daySliderControl.SliderLeftRight(fDayTotalWidth);
		}
	}
	
	public void Draw()
	{
		if (gdata != null && gdata.isShow)
		{
			// Everything MainWindow draws is positioned relative to the window's top-left corner.
			GUI.BeginGroup(new Rect(gdata.x,gdata.y,gdata.width,gdata.height));
			MainWindow(gdata.id);
			GUI.EndGroup();
		}
	}
	
	private void MainWindow(int windowID)
	{
		// 整个界面时竖向滑动的
		GUI.DrawTexture(guiRes.rects[2], guiRes.images[2]);
		GUI.DrawTexture(guiRes.rects[9], guiRes.images[9]);					// 上部vip进度条底图
		MyGUI.Label(guiRes.rects[37], S._("VIP特权"), CommonText.str30middleStyles[0]);
		Graphics.DrawTextureWithPixBorder(guiRes.rects[4], guiRes.images[4], 20);
		
		// This icon shows the player's actual VIP level, not the level being browsed.
		GUI.DrawTexture(guiRes.rects[61], CommonTexture2.VipIcon[VIPManager.iPlayerVIPLevel]);
		// When the recharged amount equals the upgrade threshold no next-level hint is drawn;
		// otherwise the remaining amount is iUpdateIngot minus iRechargedIngot, for example 500
		// minus 320 shows 180, and the next-level icon is drawn only if VipIcon has an entry for
		// it.
		if (VIPManager.iUpdateIngot != VIPManager.iRechargedIngot)
		{
			GUI.Label(guiRes.rects[34], string.Format(S._("再充值<color={0}>{1}</color>钻石可升级为："), CommonText.strTextColors[5], VIPManager.iUpdateIngot - VIPManager.iRechargedIngot), CommonText.str18rightStyles[18]);
			if (VIPManager.iPlayerVIPLevel + 1 < CommonTexture2.VipIcon.Length)
			{
				GUI.DrawTexture(guiRes.rects[62], CommonTexture2.VipIcon[VIPManager.iPlayerVIPLevel + 1]);
			}
		}
		
		GUI.DrawTexture(guiRes.rects[10], guiRes.images[10]);									// 进度条底图
		// The fill texture is drawn at full width inside a group whose width is the recharge ratio
		// times the bar width, so the group clips it; 320 of 500 on a 400-wide bar shows the left
		// 256 pixels.
		GUI.BeginGroup(new Rect(guiRes.rects[11].x, guiRes.rects[11].y, (float)(VIPManager.iRechargedIngot/(float)(VIPManager.iUpdateIngot)) * guiRes.rects[11].width, guiRes.rects[11].height));
			GUI.DrawTexture (new Rect(0, 0, guiRes.rects[11].width, guiRes.rects[11].height), guiRes.images[11]);
		GUI.EndGroup();
		MyGUI.Label(guiRes.rects[5], VIPManager.iRechargedIngot + "/" + VIPManager.iUpdateIngot, CommonText.str16middleStyles[0]);
		
    	if (GUI.Button(guiRes.rects[12], "", CommonStyle.rechargeBtnStyle))
		{
			GUIEvent(1);	
		}
		
		// 权限框
		Graphics.DrawTextureWithPixBorder(guiRes.rects[6], guiRes.images[4], 15);
		Graphics.DrawTextureWithPixBorder(guiRes.rects[13], guiRes.images[13], 10);
		GUI.Label(guiRes.rects[79], string.Format("VIP{0}", iCurShowVipLevel), CommonText.str26middleStyles[5]);
		GUI.Label(guiRes.rects[75], S._("特权"), CommonText.str24leftStyles[5]);
		// The outer group clips to the scroll viewport rects[58]; the inner group is moved by
		// fSliderY and is fTotalHeight tall, so rows scroll under the clip.
		GUI.BeginGroup(guiRes.rects[58]);					// sliderControl 使用的矩阵范围
			GUI.BeginGroup(new Rect(0, fSliderY, guiRes.rects[58].width, fTotalHeight));
				if (null != aShowContent)
				{
					for (int ii = 0; ii < aShowContent.Length; ++ii)
					{
						float ox = -guiRes.rects[58].x;		// sliderControl 使用的坐标系是按照以左上角为原点计算的，所以在计算文本坐标的时候需要偏移
						// Row ii sits ii row heights below rects[35], and subtracting the viewport
						// origin turns window coordinates into group coordinates; with viewport y
						// 200, rects[35].y 210 and rows 30 high, row 2 is drawn at y 70 inside the
						// group.
						float oy = -guiRes.rects[58].y + ii * guiRes.rects[35].height;
						GUI.Label(new Rect(guiRes.rects[35].x + ox, guiRes.rects[35].y + oy, guiRes.rects[35].width, guiRes.rects[35].height), aShowContent[ii], CommonText.str20leftStyles[10]);
					}
				}
			GUI.EndGroup();
		GUI.EndGroup();
		// The scrollbar is drawn after both groups are closed, so its rect is in window
		// coordinates.
		if (sliderControl.IsNeedDrawBar)
		{
			GUI.Label(sliderControl.SliderBarRect(), "",CommonStyle.sliderBarStyle);
		}
		
		// 等级奖励框
		GUI.DrawTexture(guiRes.rects[29], guiRes.images[29]);
		Graphics.DrawTextureWithPixBorder(guiRes.rects[30], guiRes.images[4], 20);
		GUI.DrawTexture(guiRes.rects[14], guiRes.images[13]);
		GUI.Label(guiRes.rects[45], string.Format("VIP{0}", iCurShowVipLevel), CommonText.str26middleStyles[5]);
		GUI.Label(guiRes.rects[46], S._("等级奖励"), CommonText.str24leftStyles[0]);
		// The whole level reward strip and its claim button are skipped when the shown level has
		// no reward list.
		if (null != VIPManager.aVipLevelRewards && null != VIPManager.aVipLevelRewards[iCurShowVipLevel] && null != VIPManager.aVipLevelRewards[iCurShowVipLevel].aRewards)
		{
			GUI.BeginGroup(guiRes.rects[59]);		// levelSliderControl 使用的矩阵范围
				GUI.BeginGroup(new Rect(fLevelSliderX, 0, fLevelTotalWidth, guiRes.rects[59].height));
					for (int ii = 0; ii < VIPManager.aVipLevelRewards[iCurShowVipLevel].aRewards.Length; ++ii)
					{
						if (null == VIPManager.aVipLevelRewards[iCurShowVipLevel].aRewards[ii])
						{
							continue;
						}
						
						// Cells step right by the rects[57] width per index, the same width
						// GetShowContent multiplies by the reward count to get fLevelTotalWidth.
						float ox = -guiRes.rects[59].x + ii * guiRes.rects[57].width;		// sliderControl 使用的坐标系是按照以左上角为原点计算的，所以在计算文本坐标的时候需要偏移
						float oy = -guiRes.rects[59].y;
						
						Graphics.DrawRewardInfo (new Rect(guiRes.rects[17].x + ox, guiRes.rects[17].y + oy, guiRes.rects[17].width, guiRes.rects[17].height), VIPManager.aVipLevelRewards[iCurShowVipLevel].aRewards[ii]);
						// A press on a cell opens the reward view only when levelSliderControl
						// also reports IsClick; the chosen reward is kept in curSelectReward for
						// GUIEvent 2.
						if (GUI.Button(new Rect(guiRes.rects[17].x + ox, guiRes.rects[17].y + oy, guiRes.rects[17].width, guiRes.rects[17].height), "", CommonStyle.rectEmptyButtonStyle)
							&& levelSliderControl.IsClick)
						{
							curSelectReward = VIPManager.aVipLevelRewards[iCurShowVipLevel].aRewards[ii];
							GUIEvent(2);	
						}
					}
				GUI.EndGroup();		// end begin group: Rect(fLevelSliderX, 0, fLevelTotalWidth, guiRes.rects[59].height)
			GUI.EndGroup();			// end begin group: guiRes.rects[59]
			
			// iFlag picks the claim control: 0 draws a grayed already-claimed label, 1 a claim
			// button sending event 3, 2 a recharge-to-claim button sending event 1, and any other
			// value draws nothing.
			if(VIPManager.aVipLevelRewards[iCurShowVipLevel].iFlag == 0)
			{
				Graphics.DrawGrayTexture(guiRes.rects[27], CommonStyle.buttonStyle26.normal.background);
				MyGUI.Label(guiRes.rects[27], S._("已领取"), CommonText.str24middleStyles[10]);
			}
			else if(VIPManager.aVipLevelRewards[iCurShowVipLevel].iFlag == 1)
			{
				if(MyGUI.Button(guiRes.rects[27], S._("领取"), CommonStyle.buttonStyle26, CommonText.outLineColors[2]))
				{
					GUIEvent(3);
					// Returning right after the claim event skips the rest of the window for this
					// frame.
					return;
				}
			}
			else if(VIPManager.aVipLevelRewards[iCurShowVipLevel].iFlag == 2)
			{
				if(MyGUI.Button(guiRes.rects[27], S._("充值领取"), CommonStyle.buttonStyle26, CommonText.outLineColors[2]))
				{
					GUIEvent(1);	
				}
			}
		}
		
		// 每日奖励框
		Graphics.DrawTextureWithPixBorder(guiRes.rects[31], guiRes.images[4], 20);
		GUI.DrawTexture(guiRes.rects[15], guiRes.images[13]);
		GUI.Label(guiRes.rects[50], string.Format("VIP{0}", iCurShowVipLevel), CommonText.str26middleStyles[5]);
		GUI.Label(guiRes.rects[51], S._("每日奖励"), CommonText.str24leftStyles[0]);
		if (null != VIPManager.aVipLevelRewards && null != VIPManager.aVipLevelRewards[iCurShowVipLevel])
		{
			// Same layout as the level strip, using rects[60] as viewport, rects[22] as the cell,
			// daySliderControl for offsets and event 4 for viewing a reward.
			VIPManager.VipReward dayReward = VIPManager.aVipLevelRewards[iCurShowVipLevel].dayReward;
			if (null != dayReward && null != dayReward.aRewards)
			{
				GUI.BeginGroup(guiRes.rects[60]);		// daySliderControl 使用的矩阵范围
					GUI.BeginGroup(new Rect(fDaySliderX, 0, fDayTotalWidth, guiRes.rects[60].height));
						for (int ii = 0; ii < dayReward.aRewards.Length; ++ii)
						{
							if (null == dayReward.aRewards[ii])
							{
								continue;
							}
							float ox = -guiRes.rects[60].x + ii * guiRes.rects[57].width;		// sliderControl 使用的坐标系是按照以左上角为原点计算的，所以在计算文本坐标的时候需要偏移
							float oy = -guiRes.rects[60].y;
							
							Graphics.DrawRewardInfo (new Rect(guiRes.rects[22].x + ox, guiRes.rects[22].y + oy, guiRes.rects[22].width, guiRes.rects[22].height), dayReward.aRewards[ii]);
							if (GUI.Button(new Rect(guiRes.rects[22].x + ox, guiRes.rects[22].y + oy, guiRes.rects[22].width, guiRes.rects[22].height), "", CommonStyle.rectEmptyButtonStyle)
								&& daySliderControl.IsClick)
							{
								curSelectReward = dayReward.aRewards[ii];
								GUIEvent(4);	
							}
						}
					GUI.EndGroup();		// end begin group: Rect(fDaySliderX, 0, fDayTotalWidth, guiRes.rects[60].height)
				GUI.EndGroup();			// end begin group: guiRes.rects[60]
			
				if(dayReward.iFlag == 0)
				{
					Graphics.DrawGrayTexture(guiRes.rects[28], CommonStyle.buttonStyle26.normal.background);
					MyGUI.Label(guiRes.rects[28], S._("已领取"), CommonText.str24middleStyles[10]);
				}
				else if(dayReward.iFlag == 1)
				{
					if(MyGUI.Button(guiRes.rects[28], S._("领取"), CommonStyle.buttonStyle26, CommonText.outLineColors[2]))
					{
						// The daily claim sends event 5, which calls GetVipReward with level 0
						// instead of the shown level; drawing stops for this frame.
						GUIEvent(5);
						return;
					}
				}
				else if(dayReward.iFlag == 2)
				{
					if(MyGUI.Button(guiRes.rects[28], S._("充值领取"), CommonStyle.buttonStyle26, CommonText.outLineColors[2]))
					{
						GUIEvent(1);	
					}
				}
			}
		}
		
		// left & right button
		if (iCurShowVipLevel > 1)
		{
	    	// Paging stops at level 1 on the left and at aVipDes.Length - 1 on the right, the same
	    	// bounds GUIEvent 6 and 7 check again; at a bound a static image replaces the button.
	    	if (GUI.Button(guiRes.rects[32], "", CommonStyle.leftPageButtonStyle))
			{
				GUIEvent(6);	
			}
		}
		else
		{
			GUI.DrawTexture(guiRes.rects[47], guiRes.images[47]);
		}
		
		if (iCurShowVipLevel < VIPManager.aVipDes.Length - 1)
		{
	    	if (GUI.Button(guiRes.rects[33], "", CommonStyle.rightPageButtonStyle))
			{
				GUIEvent(7);	
			}
		}
		else
		{
			GUI.DrawTexture(guiRes.rects[48], guiRes.images[48]);
		}
		
		// caption  at bottom
		if (iCurShowVipLevel > 1)
		{
			// Level 1 uses a shorter caption; higher levels add that every privilege from VIP1 up
			// to the shown level applies. The cost comes from aVipCost at the shown level.
			GUI.Label(guiRes.rects[52], string.Format(S._("温馨提示：累计充值{0}钻可升级为VIP{1}，可享受VIP1至VIP{2}的所有特权！"), VIPManager.aVipCost[iCurShowVipLevel], iCurShowVipLevel, iCurShowVipLevel), CommonText.str18leftStyles[0]);
		}
		else
		{
			GUI.Label(guiRes.rects[52], string.Format(S._("温馨提示：累计充值{0}钻可升级为VIP{1}，享受VIP特权！"), VIPManager.aVipCost[iCurShowVipLevel], iCurShowVipLevel, iCurShowVipLevel), CommonText.str18leftStyles[0]);
		}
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
	/// Stores the event code on the GUI manager first, then acts only while focused and while the
	/// input manager's GetState is true. Codes: 0 close, 1 close then recharge, 2 and 4 view
	/// curSelectReward, 3 claim the shown level's reward, 5 claim with level 0, 6 and 7 page down
	/// and up. Every code except 0 plays the click sound.
	/// </summary>
	public void GUIEvent (int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;
		if (!gdata.isFocus || !Control.inputManager.GetState())
		{
			return;
		}
		
		if (eventType != 0)
		{
			Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);
		}
		
		if (eventType == 0) // close Button button clicked.
		{
			Control.guiManager.CloseGUI(GUIDef.GUI_VIPDesGUI);	
		}
		else if (eventType == 1)
		{
			Control.guiManager.CloseGUI(GUIDef.GUI_VIPDesGUI);	
			Control.playerManager.HandleRecharge();
		}
		else if (eventType == 2)
		{
			Control.packageManager.ViewReward(curSelectReward);
		}
		else if (eventType == 3)
		{
			Control.vipManager.GetVipReward(true, iCurShowVipLevel);
		}
		else if (eventType == 4)
		{
			Control.packageManager.ViewReward(curSelectReward);
		}
		else if (eventType == 5)
		{
			Control.vipManager.GetVipReward(true, 0);
		}
		else if (eventType == 6)
		{
			if (iCurShowVipLevel > 1)
			{
				// Paging reloads the rows and strip widths and moves all three sliders back to
				// their start.
				--iCurShowVipLevel;
				GetShowContent(iCurShowVipLevel);
			}
		}
		else if (eventType == 7)
		{
			if (iCurShowVipLevel < VIPManager.aVipDes.Length - 1)
			{
				++iCurShowVipLevel;
				GetShowContent(iCurShowVipLevel);
			}
		}
	}
	
	/// <summary>
	/// Focus is passed on to every slider that exists, so they stop taking input together with the
	/// window.
	/// </summary>
	public void SetFoucs (bool ok)
	{
		gdata.isFocus = ok;
		if (sliderControl != null)
			sliderControl.SetFoucs (ok);
		if (levelSliderControl != null)
			levelSliderControl.SetFoucs (ok);
		if (daySliderControl != null)
			daySliderControl.SetFoucs (ok);
	}
	
	/// <summary>
	/// 根据输入参数，来计算当前vip等级下能够显示的描述
	/// </summary>
	/// <param name='iVipLevel'>
	/// vip等级
	/// </param>
	private void GetShowContent(int iVipLevel)
	{
		// Leaves all state unchanged when the level has no description. Otherwise the text is
		// split on '|' into rows and the scroll height is one row more than the row count, for
		// example 4 rows of 30 give 150. A strip width is kept from the previous level when the
		// new level has no rewards of that kind.
		if (null == VIPManager.aVipDes || iVipLevel >= VIPManager.aVipDes.Length || null == VIPManager.aVipDes[iVipLevel])
		{
			return;
		}
		
		aShowContent = VIPManager.aVipDes[iVipLevel].Split('|');
		if (null != aShowContent && aShowContent.Length > 0)
		{
			fTotalHeight = (aShowContent.Length + 1) * iPerRowHight;
		}
		
		if (sliderControl != null)
		{
			sliderControl.SlideToTop();
		}
		
		if (null != levelSliderControl)
		{
			levelSliderControl.SlideToTop();
			if (null != VIPManager.aVipLevelRewards && null != VIPManager.aVipLevelRewards[iVipLevel] && null != VIPManager.aVipLevelRewards[iVipLevel].aRewards)
			{
				fLevelTotalWidth = VIPManager.aVipLevelRewards[iVipLevel].aRewards.Length * iPerRewardWidth;
			}
		}
		
		if (null != daySliderControl)
		{
			daySliderControl.SlideToTop();
			if (null != VIPManager.aVipLevelRewards && null != VIPManager.aVipLevelRewards[iVipLevel] && null != VIPManager.aVipLevelRewards[iVipLevel].dayReward && null != VIPManager.aVipLevelRewards[iVipLevel].dayReward.aRewards)
			{
				fDayTotalWidth = VIPManager.aVipLevelRewards[iVipLevel].dayReward.aRewards.Length * iPerRewardWidth;
			}
		}
	}
	
	/// <summary>
	/// Unlike Init, applies no clamping; the level is stored as given and then GetShowContent
	/// reloads rows, widths and slider positions for it.
	/// </summary>
	public void SetCurShowLevel(int iCurLevel)
	{
		iCurShowVipLevel = iCurLevel;
		GetShowContent(iCurLevel);
	}
	
	public void FlyGetRewardString()
	{
		// Returns at once unless the shown level is a valid index into aVipLevelRewards.
		if (iCurShowVipLevel <= 0 || iCurShowVipLevel >= VIPManager.aVipLevelRewards.Length)
			return;
		Rect leaveRect = new Rect(guiRes.rects[151].x, guiRes.rects[151].y, 
			guiRes.rects[151].width * 2.0f, guiRes.rects[151].height);
	}
}

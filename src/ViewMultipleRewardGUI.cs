/*
 * Shows a set of rewards in a centered popup as a vertically scrolling grid of four per row, under
 * a title that defaults to a reward-list caption. Init centers the window on the screen, creates
 * one SliderControl over the grid viewport, computes the scroll height from the row count and
 * loads every reward's icon; Close frees the layout, the slider and the icons. Action closes on an
 * outside click or feeds input to the slider, Window draws the grid shifted by the slider offset,
 * and GUIEvent handles closing and viewing a picked reward.
 */
using System;
using UnityEngine;

public class ViewMultipleRewardGUI: IGUI
{
	private GUIResource guiRes		= null;
	private GuiData	gdata			= null;
	private Rect rectCloseWindow;
	
	private Reward[] showReward;					// 当前要显示的物品合集
	
	private Reward selectReward;					// 当前选中的具体物品
	private SliderControl sliderControl;			// 上下滑动控件
	
	private float fSliderY;							// 滑动条位置
	private float fTotalHeight;						// 整个滑动条的高度，需要计算得到
	
	private string strTheTitle;						// 标题文字
	
	/// <summary>
	/// The array reference is kept as is; Init later writes icon textures onto the Reward objects
	/// it holds.
	/// </summary>
	public ViewMultipleRewardGUI( Reward[] reward, string strTitle = null)
	{
		showReward = reward;
		if (null != strTitle)
			strTheTitle = strTitle;
		else
			strTheTitle = S._("奖励列表");
	}
	
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);	
	}
	
	public void Init()
	{
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_ViewMultipleRewardGUI;
		
		guiRes = new GUIResource("ViewMultipleRewardGUI", true, 0, 0);
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;
		// Centers the window; a 600-wide window on a 1280-wide screen starts at x 340.
		gdata.x = (Screen.width - gdata.width) / 2.0f;
		gdata.y = (Screen.height - gdata.height) / 2.0f;
		
		rectCloseWindow = new Rect( gdata.x , gdata.y , gdata.width, gdata.height);
		
		// 创建滑动列表，方便其他游戏部分来调用显示奖励列表
		Rect sliderRect = new Rect(gdata.x + guiRes.rects[12].x, gdata.y + guiRes.rects[12].y, guiRes.rects[12].width, guiRes.rects[12].height);
		sliderControl = new SliderControl(sliderRect, Control.inputManager, null);
		
		if (null != showReward && showReward.Length > 0)
		{
			int iRow = 0;
			// Rows round up: 9 rewards make 3 rows, so the scroll height is three cell heights of
			// rects[11].
			iRow = (int)Mathf.Ceil(showReward.Length / 4.0f);
			fTotalHeight = iRow * guiRes.rects[11].height;
		}
		
		InitIcons();
	}
	
	private void InitIcons()
	{
		if (null == showReward || showReward.Length <= 0)
		{
			return;
		}
		
		for (int ii = 0; ii < showReward.Length; ++ii)
		{
			if (null == showReward[ii])
			{
				continue;
			}
			showReward[ii].texIcon = Resource.GetIcon(showReward[ii].strIcon, 1, 1, false);
		}
	}

	private void FreeIcons()
	{
		if (null == showReward || showReward.Length <= 0)
		{
			return;
		}
		
		for (int ii = 0; ii < showReward.Length; ++ii)
		{
			if (null == showReward[ii])
			{
				continue;
			}
			// Frees the icon of every non-null reward whether or not its texIcon was set.
			Resource.FreeIcon(showReward[ii].strIcon);
		}
	}
	
	public void Open()
	{
		gdata.isShow = true;
		Control.audioManager.PlaySound("yx_ui_chuangkou2", 0, 0);
	}
	
	public void Close()
	{
		if (null != guiRes)
		{
			guiRes.Free();
			guiRes = null;
		}
		gdata = null;
		sliderControl = null;
		FreeIcons();
	}
	
	public void Action()
	{
		if (gdata == null || !gdata.isShow
			|| !gdata.isFocus)
		{
			return;
		}
		Vector2 pos = Control.inputManager.ScaledScreenMousePosition;
		// clicking anywhere outside the window closes it.
		if(Control.inputManager.GetMouseButtonDown(0) && !rectCloseWindow.Contains(pos)
			)
		{
			GUIEvent(0);
			return;
		}
		
		
		if (null != sliderControl)
		{
			fSliderY = sliderControl.SliderUpDown(fTotalHeight);
		}
	}
	
	public void Draw()
	{
		if (gdata != null && gdata.isShow)
		{
			GUI.BeginGroup(new Rect(gdata.x,gdata.y,gdata.width,gdata.height));
			Window(gdata.id);
			GUI.EndGroup();
		}
	}

	private void Window(int windowID)
	{
		// ----------整个container 容器背------
		Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3], 80);		// 容器背景
		GUI.DrawTexture(guiRes.rects[156], guiRes.images[156]);							// 标题框
		MyGUI.Label(guiRes.rects[4], strTheTitle, CommonText.str24middleStyles[0]);
		
		// ----------滚动条背景------
		Graphics.DrawTextureWithPixBorder(guiRes.rects[22], guiRes.images[22], 30);	

		// With no rewards only the frame, title and list background are drawn.
		if (null == showReward)
		{
			return;
		}
		GUI.BeginGroup(guiRes.rects[12]);							// sliderControl 使用的矩阵范围
			GUI.BeginGroup(new Rect(0, fSliderY, guiRes.rects[12].width, fTotalHeight));
		
				for (int ii = 0; ii < showReward.Length; ++ii)
				{
					// Column is ii % 4 and row is (ii - ii % 4) / 4 in integer division, so ii 6
					// sits in column 2, row 1; subtracting the viewport origin turns window
					// coordinates into group coordinates.
					float ox = (ii % 4) * guiRes.rects[11].width - guiRes.rects[12].x;		// sliderControl 使用的坐标系是按照以左上角为原点计算的，所以在计算文本坐标的时候需要偏移
					float oy = (ii - (ii % 4)) / 4 * guiRes.rects[11].height - guiRes.rects[12].y;

					if (null == showReward[ii])
					{
						continue;
					}
					
					Graphics.DrawRewardInfo (new Rect(guiRes.rects[6].x + ox, guiRes.rects[6].y + oy, guiRes.rects[6].width, guiRes.rects[6].height), showReward[ii]);
					// A press opens the reward view only when sliderControl also reports IsClick.
					if (GUI.Button(new Rect(guiRes.rects[6].x + ox, guiRes.rects[6].y + oy, guiRes.rects[6].width, guiRes.rects[6].height), "", CommonStyle.rectEmptyButtonStyle)
						&& sliderControl.IsClick)
					{
						selectReward = showReward[ii];
						GUIEvent(1);
					}
				}
				
			GUI.EndGroup();
		GUI.EndGroup();
	}
	
	/// <summary>
	/// Besides the focus and input checks, every event is dropped while the guide manager disallows
	/// UI events; only code 1 plays the click sound.
	/// </summary>
	public void GUIEvent (int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;
		if (!gdata.isFocus || !Control.inputManager.GetState())
		{
			return;
		}
		
		// MyGuideManager不允许进行交互操作的时候，不触发任何GUI操作
		if (!Control.myGuideManager.CanTriggerUiEvent())
		{
			return;
		}
		
		if (eventType == 0) // close Button button clicked.
		{
			Control.guiManager.CloseGUI(GUIDef.GUI_ViewMultipleRewardGUI);	
		}
		else if (eventType == 1)
		{
			Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);
			Control.packageManager.ViewReward(selectReward);
		}
	}
	
	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
		if (sliderControl != null)
			sliderControl.SetFoucs(ok);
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
}

/*
 * Shows a vertically scrolling list of seven-day login rewards read from
 * DailyLoginManager.aSevenDayRewards, one row per day with its items, description and claim
 * button. Init loads the layout, precomputes each row's rects, creates the SliderControl, scrolls
 * to a claimable row and loads item icons; Close frees the layout and those icons again. Each
 * frame Action turns slider input into fSliderY, and Draw renders the rows shifted by it. Clicking
 * an item opens its details through the package manager, and clicking a row's claim button sends
 * that row's iCreatRoleDays to the daily-login manager.
 */
using UnityEngine;
using System;

public class RewardSevenDayGUI : IGUI
{
    GuiData gdata;          // 本GUI的管理器
    GUIResource guiRes;      // 资源
    GuiData mainGUIdata;

    SliderControl sliderControl;        // 滚动条控制器
	Rect rectSlider;					// 滚动条区域
	float fSliderY;						// 滚动条的位置
	float fTotalHeight;					// 总区域的高度
	
	int iSelectDay;						// 要领取的天数
	
	/// <summary>
	/// Item clicked last; GUIEvent passes it to ViewReward.
	/// </summary>
	Reward selectReward;
	Rect rectSelect;					// 选中的奖品方框
	
    /// <summary>
    /// Per-row rects, already local to the scroll group; each row sits one row height below the
    /// previous one.
    /// </summary>
    Rect[] rectDayBG;
	Rect[] rectDay;
	Rect[] rectBG;
	Rect[] rectFirstProps;
	Rect[] rectFirstNum;
	Rect[] rectBtn;
	Rect[] rectDes;
	
	public RewardSevenDayGUI(GuiData main)
    {
        mainGUIdata = main;
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        // 定义管理数据
        this.gdata = new GuiData();
        this.gdata.id = GUIPanelDefine.DAILY_SD_GUI_ID;

        // 在引擎启动的时候 将GUI的属性从配置文件中读取出来
        // 初始化GUI界面的属性值
        this.guiRes = new GUIResource("RewardSevenDayGUI", true, 0, 0);

        gdata.x = (int)this.guiRes.ox;
        gdata.y = (int)this.guiRes.oy;
        gdata.width = this.guiRes.width;
        gdata.height = this.guiRes.height;

        // With no rewards the arrays are still sized for 7 rows, so the rects and slider exist
        // even though ShowArea then draws nothing.
        int iLen = 0;
		if(DailyLoginManager.aSevenDayRewards != null)
		{
			iLen = DailyLoginManager.aSevenDayRewards.Length;
		}
        if (iLen <= 0)
        {
            iLen = 7;
        }

		if(iLen > 0)
		{
			rectDayBG = new Rect[iLen];
			rectDay = new Rect[iLen];
			rectBG = new Rect[iLen];
			rectFirstProps = new Rect[iLen];
			rectFirstNum = new Rect[iLen];
			rectBtn = new Rect[iLen];
			rectDes = new Rect[iLen];
			
			for(int i=0;i<iLen;i++)
			{
                // Rows share x and are stacked by the row height, with the scroll rect origin
                // subtracted to make them group-local. Example: row height 120, scroll y 30, i = 3
                // gives fY = 360 - 30 = 330.
                float fX = -guiRes.rects[(int)RectName.Rich_DL_Rect_SDScroll].x;
                float fY = i * guiRes.rects[(int)RectName.Rich_DL_Rect_SDEveryY].height - guiRes.rects[(int)RectName.Rich_DL_Rect_SDScroll].y;

                rectDayBG[i] = new Rect(guiRes.rects[(int)RectName.Rich_DL_Rect_SDDays].x + fX, guiRes.rects[(int)RectName.Rich_DL_Rect_SDDays].y + fY, guiRes.rects[(int)RectName.Rich_DL_Rect_SDDays].width, guiRes.rects[(int)RectName.Rich_DL_Rect_SDDays].height);
                rectDay[i] = new Rect(guiRes.rects[(int)RectName.Rich_DL_Rect_SDTitle].x + fX, guiRes.rects[(int)RectName.Rich_DL_Rect_SDTitle].y + fY, guiRes.rects[(int)RectName.Rich_DL_Rect_SDTitle].width, guiRes.rects[(int)RectName.Rich_DL_Rect_SDTitle].height);

                rectBG[i] = new Rect(guiRes.rects[(int)RectName.Rich_DL_Rect_SDbg].x + fX, guiRes.rects[(int)RectName.Rich_DL_Rect_SDbg].y + fY, guiRes.rects[(int)RectName.Rich_DL_Rect_SDbg].width, guiRes.rects[(int)RectName.Rich_DL_Rect_SDbg].height);
                rectFirstProps[i] = new Rect(guiRes.rects[(int)RectName.Rich_DL_RECT_SDIcon].x + fX, guiRes.rects[(int)RectName.Rich_DL_RECT_SDIcon].y + fY, guiRes.rects[(int)RectName.Rich_DL_RECT_SDIcon].width, guiRes.rects[(int)RectName.Rich_DL_RECT_SDIcon].height);
                rectFirstNum[i] = new Rect(guiRes.rects[(int)RectName.Rich_DL_Rect_SDNum].x + fX, guiRes.rects[(int)RectName.Rich_DL_Rect_SDNum].y + fY, guiRes.rects[(int)RectName.Rich_DL_Rect_SDNum].width, guiRes.rects[(int)RectName.Rich_DL_Rect_SDNum].height);
                rectBtn[i] = new Rect(guiRes.rects[(int)RectName.Rich_DL_Rect_SDBtn].x + fX, guiRes.rects[(int)RectName.Rich_DL_Rect_SDBtn].y + fY, guiRes.rects[(int)RectName.Rich_DL_Rect_SDBtn].width, guiRes.rects[(int)RectName.Rich_DL_Rect_SDBtn].height);
                rectDes[i] = new Rect(guiRes.rects[(int)RectName.Rich_DL_Rect_SDDes].x + fX, guiRes.rects[(int)RectName.Rich_DL_Rect_SDDes].y + fY, guiRes.rects[(int)RectName.Rich_DL_Rect_SDDes].width, guiRes.rects[(int)RectName.Rich_DL_Rect_SDDes].height);
			}
		}

        // Content height is exactly the rows' total, e.g. 7 rows of 120 gives 840.
        fTotalHeight = iLen * guiRes.rects[(int)RectName.Rich_DL_Rect_SDEveryY].height;
        // The slider area is placed in the owning panel's coordinates by adding mainGUIdata's
        // origin.
        rectSlider = new Rect(mainGUIdata.x + guiRes.rects[(int)RectName.Rich_DL_Rect_SDScroll].x, mainGUIdata.y + guiRes.rects[(int)RectName.Rich_DL_Rect_SDScroll].y, guiRes.rects[(int)RectName.Rich_DL_Rect_SDScroll].width, guiRes.rects[(int)RectName.Rich_DL_Rect_SDScroll].height);
		sliderControl = new SliderControl(rectSlider, Control.inputManager, mainGUIdata, guiRes.rects[(int)RectName.Rich_DL_WinMR].width, 0);

        // 定位到能领取的奖励
        if (DailyLoginManager.aSevenDayRewards != null)
        {
            for (int i = 0; i < DailyLoginManager.aSevenDayRewards.Length; i++)
            {
                if (DailyLoginManager.aSevenDayRewards[i] != null && DailyLoginManager.aSevenDayRewards[i].iFlag == 1)
                {
                    int iCount = i;
                    // Scrolls so row i sits at the top; the loop does not stop at a match, so the
                    // last claimable row wins. Example: rows 1 and 3 claimable, row height 120,
                    // ends at -(3 * 120) = -360.
                    sliderControl.SetSlideValue = -(iCount * guiRes.rects[(int)RectName.Rich_DL_Rect_SDEveryY].height);
                }
            }
        }

        // Icons load after the layout so item textures exist for the first Draw; Close frees them
        // again.
        InitIcons();
    }

    public void Open()
    {
        this.gdata.isShow = true;
    }

    /// <summary>
    /// Frees the layout, drops gdata and the slider, then frees the item icons; afterwards Action
    /// and Draw stop at their null checks.
    /// </summary>
    public void Close()
    {
        if (this.guiRes != null)
        {
            this.guiRes.Free();

            this.guiRes = null;
        }

        gdata = null;
        sliderControl = null;

        // 释放图标
        FreeIcons();
    }

    public void Action()
    {
        // Scrolling only runs while the panel is visible and focused.
        if (gdata == null || !gdata.isShow || !gdata.isFocus)
        {
            return;
        }

        // 更新滚动条位置
        if (sliderControl != null)
        {
            // SliderUpDown gets the content height and the row height and returns the vertical
            // offset for the inner group.
            fSliderY = sliderControl.SliderUpDown(fTotalHeight, guiRes.rects[(int)RectName.Rich_DL_Rect_SDEveryY].height, true);
        }
    }

    public void Draw()
    {
        if(gdata != null && gdata.isShow)
        {
            this.ShowArea();
        }
    }

    void ShowArea()
    {
		// Returns before any group is opened, so no Begin/End pair is left open.
		if(DailyLoginManager.aSevenDayRewards == null)
		{
			return;
		}
        GUI.BeginGroup(guiRes.rects[(int)RectName.Rich_DL_Rect_SDScroll]);
        // The outer group clips to the scroll area; the inner one is moved by fSliderY so rows
        // scroll inside it.
        GUI.BeginGroup(new Rect(0, fSliderY, guiRes.rects[(int)RectName.Rich_DL_Rect_SDScroll].width, fTotalHeight));
		
		// Indexes rects sized at Init by the array's current length, so the array must not grow
		// past that size while the GUI is open.
		for(int i=0;i<DailyLoginManager.aSevenDayRewards.Length;i++)
		{
            Graphics.DrawTextureWithPixBorder(rectBG[i], guiRes.images[(int)ImageName.Common_Img_Boder4], 50);
            GUI.DrawTexture(rectDayBG[i], guiRes.images[(int)ImageName.Rich_DL_Img_SDDay]);
		
			// Rows 0 to 6 use fixed day names; from row 7 on the day number i + 1 is formatted
			// into a template.
			if(i == 0)
			{
				MyGUI.Label(rectDay[i], S._("第一天"), CommonText.str24middleStyles[0], 1.0f);
			}
			if(i == 1)
			{
				MyGUI.Label(rectDay[i], S._("第二天"), CommonText.str24middleStyles[0], 1.0f);
			}
			if(i == 2)
			{
				MyGUI.Label(rectDay[i], S._("第三天"), CommonText.str24middleStyles[0], 1.0f);
			}
			if(i == 3)
			{
				MyGUI.Label(rectDay[i], S._("第四天"), CommonText.str24middleStyles[0], 1.0f);
			}
			if(i == 4)
			{
				MyGUI.Label(rectDay[i], S._("第五天"), CommonText.str24middleStyles[0], 1.0f);
			}
			if(i == 5)
			{
				MyGUI.Label(rectDay[i], S._("第六天"), CommonText.str24middleStyles[0], 1.0f);
			}
			if(i == 6)
			{
				MyGUI.Label(rectDay[i], S._("第七天"), CommonText.str24middleStyles[0], 1.0f);
			}
			if(i >= 7)
			{
				MyGUI.Label(rectDay[i], string.Format(S._("第{0}天"), i + 1), CommonText.str24middleStyles[0], 1.0f);
			}
			
			// 奖励
			if(DailyLoginManager.aSevenDayRewards[i] == null || DailyLoginManager.aSevenDayRewards[i].aRewards == null)
			{
				continue;
			}
			
			for(int j=0;j<DailyLoginManager.aSevenDayRewards[i].aRewards.Length;j++)
			{
				if(DailyLoginManager.aSevenDayRewards[i].aRewards[j] == null)
				{
					continue;
				}
				
				// Items in a row sit side by side, j item widths to the right of the first icon
				// rect.
				float fX = j * guiRes.rects[(int)RectName.Rich_DL_Rect_SDeveryX].width;
				
				Rect rectView = new Rect(rectFirstProps[i].x + fX, rectFirstProps[i].y, rectFirstProps[i].width, rectFirstProps[i].height);
                Graphics.DrawRewardInfo(rectView, DailyLoginManager.aSevenDayRewards[i].aRewards[j], false);
                // On a click the frame position and item are stored and the event fires; both
                // groups are closed before returning so Begin/End stay balanced, and the rest of
                // this frame is not drawn.
                if (GUI.Button(rectView, string.Empty, CommonStyle.rectEmptyButtonStyle) && sliderControl.IsClick)
                {
                    rectSelect = rectView;
                    selectReward = DailyLoginManager.aSevenDayRewards[i].aRewards[j];
                    GUIEvent((int)GUIPanelDefine.DAILY_SD_SELECT);
                    GUI.EndGroup();
                    GUI.EndGroup();
                    return;
                }
			}
			
			//  描述
			MyGUI.Label(rectDes[i], DailyLoginManager.aSevenDayRewards[i].strSevenDayDes, CommonText.str18leftStyles[10], 1.0f);

            // 领取按钮
            if (DailyLoginManager.aSevenDayRewards[i].iFlag == 0)
            {
                // Claimed rows (iFlag 0) get a grayed button with the claimed text; only iFlag 1
                // gets a working button, and any other value a grayed claim label.
                Graphics.DrawGrayTexture(rectBtn[i], CommonStyle.buttonStyle.normal.background);

                MyGUI.Label(rectBtn[i], S._("已领取"), CommonText.str24middleStyles[10], 1.0f);
            }
            else if (DailyLoginManager.aSevenDayRewards[i].iFlag == 1)
            {
                if (MyGUI.Button(rectBtn[i], S._("领取"), CommonStyle.buttonStyle, CommonText.outLineColors[1]) && sliderControl.IsClick)
                {
                    // The day sent for claiming is the row's iCreatRoleDays, not its index.
                    iSelectDay = DailyLoginManager.aSevenDayRewards[i].iCreatRoleDays;
                    GUIEvent((int)GUIPanelDefine.DAILY_SD_GET);
                    GUI.EndGroup();
                    GUI.EndGroup();
                    return;
                }
            }
            else
            {
                Graphics.DrawGrayTexture(rectBtn[i], CommonStyle.buttonStyle.normal.background);

                MyGUI.Label(rectBtn[i], S._("领取"), CommonText.str24middleStyles[10], 1.0f);
            }
		}
        // Drawn inside the inner group so the selection frame scrolls with the rows; before any
        // click rectSelect is a zero rect at the origin.
        GUI.DrawTexture(rectSelect, CommonTexture2.SelectFrameSquare);

        GUI.EndGroup();
        GUI.EndGroup();
		
		// 滚动箭头
        GUI.DrawTexture(guiRes.rects[(int)RectName.Rich_DL_Rect_SDTitleBugle], guiRes.images[(int)ImageName.Rich_DL_Img_SDSwallow]);
        // The scroll bar is only drawn when the slider reports it is needed.
        if (sliderControl.IsNeedDrawBar)
        {
            GUI.Label(sliderControl.SliderBarRect(), string.Empty, CommonStyle.sliderBarStyle);
        }
    }

    // 返回当前GUI选中的Button
    public int CurrentClickButton()
    {
        return 0;
    }

    public void DrawHintBox(Rect targetposition, bool showme,HintType type)
    {

    }

    public GuiData GetGUIData()
    {
        return gdata;
    }

    /// <summary>
    /// Records the event type before the focus and input check, then plays the click sound and
    /// handles close, item view or claim; the claim casts iSelectDay to byte, so only its low 8
    /// bits are sent. It reads gdata, so it must not run after Close.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;
        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }
		Control.audioManager.PlaySound("yx_ui_dianji",0,0);

        // 关闭
        if (eventType == (int)GUIPanelDefine.DAILY_SD_CLOSE)
        {
            Control.guiManager.CloseGUI(GUIPanelDefine.DAILY_SD_GUI_ID);
        }
        else if (eventType == (int)GUIPanelDefine.DAILY_SD_SELECT)			// 选择
        {
            // 打开道具信息界面
            Control.packageManager.ViewReward(selectReward);
        }
        else if (eventType == (int)GUIPanelDefine.DAILY_SD_GET)			// 领取
        {
            // 网络通知领取
            Control.dailyLoginManager.GetSevenDayReward(true, (byte)iSelectDay, null);
        }
    }

    public void SetFoucs(bool ok)
    {
        // Focus also goes to the slider, which Action only drives while focused.
        gdata.isFocus = ok;

        if (sliderControl != null)
        {
            sliderControl.SetFoucs(ok);
        }
    }
	
	
	/// <summary>
	/// Frees each item icon by its strIcon, skipping null days, days without rewards and null
	/// items; InitIcons walks the same entries.
	/// </summary>
	public void FreeIcons()
    {
		if(DailyLoginManager.aSevenDayRewards == null)
		{
			return;
		}
		
		for(int i=0;i<DailyLoginManager.aSevenDayRewards.Length;i++)
		{
			if(DailyLoginManager.aSevenDayRewards[i] == null)
			{
				continue;
			}
			
			if(DailyLoginManager.aSevenDayRewards[i].aRewards == null)
			{
				continue;
			}
			
			for(int j=0;j<DailyLoginManager.aSevenDayRewards[i].aRewards.Length;j++)
			{
				if(DailyLoginManager.aSevenDayRewards[i].aRewards[j] == null)
				{
					continue;
				}
				
				Resource.FreeIcon(DailyLoginManager.aSevenDayRewards[i].aRewards[j].strIcon);
			}
		}
    }
	
	/// <summary>
	/// Loads each item's icon texture into the reward's texIcon field.
	/// </summary>
	public void InitIcons()
    {
		if(DailyLoginManager.aSevenDayRewards == null)
		{
			return;
		}
		
		for(int i=0;i<DailyLoginManager.aSevenDayRewards.Length;i++)
		{
			if(DailyLoginManager.aSevenDayRewards[i] == null)
			{
				continue;
			}
			
			if(DailyLoginManager.aSevenDayRewards[i].aRewards == null)
			{
				continue;
			}
			
			for(int j=0;j<DailyLoginManager.aSevenDayRewards[i].aRewards.Length;j++)
			{
				if(DailyLoginManager.aSevenDayRewards[i].aRewards[j] == null)
				{
					continue;
				}
				
				DailyLoginManager.aSevenDayRewards[i].aRewards[j].texIcon = Resource.GetIcon(DailyLoginManager.aSevenDayRewards[i].aRewards[j].strIcon, 1, 1, false, false);
			}
		}
    }
	
	public void FlyGetRewardString(int iDays)
	{
		if(iDays <= 0 || iDays > DailyLoginManager.aSevenDayRewards.Length)
		{
			return;
		}
		
		int iIndex = iDays - 1;
	}
}

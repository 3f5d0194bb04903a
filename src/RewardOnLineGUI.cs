/*
 * Shows two horizontally scrolling strips of daily-login rewards, one for online-time rewards and
 * one for missed-activity compensation, both read from DailyLoginManager's static arrays. Init
 * must run before Open: it creates gdata, loads the layout resource and precomputes one
 * background, icon and time rect per reward, plus a SliderControl for each non-empty strip. Each
 * frame Action reads the sliders' horizontal offsets into fOnlineSliderX and fOfflineSliderX, and
 * Draw renders the strips shifted by those offsets. Clicks go through GUIEvent, which either opens
 * a reward preview or asks the manager to claim the first claimable reward of a strip.
 */
using UnityEngine;
using System;

public class RewardOnLineGUI : IGUI
{
    GUIResource guiRes;		// 资源
	GuiData gdata;
    GuiData mainGUIdata;
	
    /// <summary>
    /// Status icons drawn over each reward: texAlreadyGet for iFlag 0, texCanGet (shaking) for 1,
    /// texCannotGet for 2; any other flag value draws no icon.
    /// </summary>
    Texture2D texCanGet;
    Texture2D texAlreadyGet;
    Texture2D texCannotGet;
	
	Reward[] aSelectRewards;		// 选中的奖品数组
    /// <summary>
    /// Activity name of the clicked offline reward, used as the preview window's title; online
    /// previews use a fixed title instead.
    /// </summary>
    string strSelectRewardsDes;

    /// <summary>
    /// Per-reward rects for the online strip, indexed like DailyLoginManager.aOnLineRewards and
    /// already local to the scroll group; they stay null when that array was null or empty at Init.
    /// </summary>
    Rect[] rectOnlineBG;
    Rect[] rectOnlineIcon;
    Rect[] rectOnlineTime;

    /// <summary>
    /// Offline counterparts, indexed like aOffLineRewards, with the same null rule.
    /// </summary>
    Rect[] rectOfflineBG;
    Rect[] rectOfflineIcon;
    Rect[] rectOfflineTime;

    SliderControl sliderOnlineControl;          // 滚动条控制器
    Rect rectOnlineSlider;                      // 滚动条区域
    /// <summary>
    /// Horizontal offset of the online strip's inner group, refreshed by Action from the slider.
    /// </summary>
    float fOnlineSliderX;
    /// <summary>
    /// Full content width of the online strip, used both as the slider's range and as the inner
    /// group's width.
    /// </summary>
    float fOnlineTotalWidth;

    SliderControl sliderOfflineControl;         // 滚动条控制器
    Rect rectOfflineSlider;                     // 滚动条区域
    float fOfflineSliderX;
    float fOfflineTotalWidth;

    Rect rectSelect;
	
	/// <summary>
	/// Keeps the owning panel's GuiData, whose x and y place the sliders' hit areas.
	/// </summary>
	public RewardOnLineGUI(GuiData main)
    {
        mainGUIdata = main;
    }

    /// <summary>
    /// Adds the resource loaded in Init to the manager's list; called before Init it would add
    /// null.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        // 定义管理数据
        this.gdata = new GuiData();
        // Hidden until Open sets isShow; Action and Draw do nothing before then.
        gdata.isShow = false;
        gdata.id = GUIPanelDefine.DAILY_OL_GUI_ID;

        // 在引擎启动的时候 将GUI的属性从配置文件中读取出来
        // 初始化GUI界面的属性值
        guiRes = new GUIResource("RewardOnLineGUI", true, 0, 0);

        // Position and size come from the loaded layout, not from the owning panel.
        gdata.x = (int)this.guiRes.ox;
        gdata.y = (int)this.guiRes.oy;
        gdata.width = this.guiRes.width;
        gdata.height = this.guiRes.height;
		
		texAlreadyGet = guiRes.images[(int)ImageName.Rich_DL_Img_OLR_Flag2];
		texCanGet = guiRes.images[(int)ImageName.Rich_DL_Img_OLR_Flag];
		texCannotGet = guiRes.images[(int)ImageName.Rich_DL_Img_OLR_Flag3];
		
		// The online strip exists only if rewards are present when Init runs; otherwise its rects
		// and slider stay null and ShowOnlienReward returns early.
		if(DailyLoginManager.aOnLineRewards != null && DailyLoginManager.aOnLineRewards.Length > 0)
		{
			int iLen = DailyLoginManager.aOnLineRewards.Length;
			rectOnlineBG = new Rect[iLen];
            rectOnlineIcon = new Rect[iLen];
            rectOnlineTime = new Rect[iLen];
			
			for(int i=0;i<iLen;i++)
			{
				// Item i is moved right by i item widths, and the scroll rect's origin is
				// subtracted so the rect is local to the group opened at that rect. Example: item
				// width 100, scroll x 40, i = 2 gives fX = 200 - 40 = 160, so the background lands
				// at OLbg.x + 160 inside the group.
				float fX = i * guiRes.rects[(int)RectName.Rich_DL_Rect_OLeveryX].width - guiRes.rects[(int)RectName.Rich_DL_Rect_OLScroll].x;
                // All items share one row; fY only moves them into the scroll group's coordinates.
                float fY = -guiRes.rects[(int)RectName.Rich_DL_Rect_OLScroll].y;
            
                rectOnlineBG[i] = new Rect(guiRes.rects[(int)RectName.Rich_DL_Rect_OLbg].x + fX, guiRes.rects[(int)RectName.Rich_DL_Rect_OLbg].y + fY, guiRes.rects[(int)RectName.Rich_DL_Rect_OLbg].width, guiRes.rects[(int)RectName.Rich_DL_Rect_OLbg].height);
                rectOnlineIcon[i] = new Rect(guiRes.rects[(int)RectName.Rich_DL_OnLineFlag].x + fX, guiRes.rects[(int)RectName.Rich_DL_OnLineFlag].y + fY, guiRes.rects[(int)RectName.Rich_DL_OnLineFlag].width, guiRes.rects[(int)RectName.Rich_DL_OnLineFlag].height);
                rectOnlineTime[i] = new Rect(guiRes.rects[(int)RectName.Rich_DL_Rect_OLTime].x + fX, guiRes.rects[(int)RectName.Rich_DL_Rect_OLTime].y + fY, guiRes.rects[(int)RectName.Rich_DL_Rect_OLTime].width, guiRes.rects[(int)RectName.Rich_DL_Rect_OLTime].height);
           }

           // Content width is all item widths plus the gap between the first item column and the
           // scroll area's left edge. Example: 5 items of width 100, OLeveryX.x 60, scroll x 40
           // gives 500 + 20 = 520.
           fOnlineTotalWidth = (iLen * guiRes.rects[(int)RectName.Rich_DL_Rect_OLeveryX].width) + (guiRes.rects[(int)RectName.Rich_DL_Rect_OLeveryX].x - guiRes.rects[(int)RectName.Rich_DL_Rect_OLScroll].x);

            // 滚动条控制器
           rectOnlineSlider = new Rect(mainGUIdata.x + guiRes.rects[(int)RectName.Rich_DL_Rect_OLScroll].x, mainGUIdata.y + guiRes.rects[(int)RectName.Rich_DL_Rect_OLScroll].y, guiRes.rects[(int)RectName.Rich_DL_Rect_OLScroll].width, guiRes.rects[(int)RectName.Rich_DL_Rect_OLScroll].height);
           // The slider's hit area is the scroll rect offset by the owning panel's origin
           // (mainGUIdata), whereas drawing uses the scroll rect unchanged.
           sliderOnlineControl = new SliderControl(rectOnlineSlider, Control.inputManager, mainGUIdata);
		}
		
        // 获得离线活动奖励
		if(DailyLoginManager.aOffLineRewards != null && DailyLoginManager.aOffLineRewards.Length > 0)
		{
			// Same construction as the online strip, using the OFF layout rects.
			int iLen = DailyLoginManager.aOffLineRewards.Length;
			rectOfflineBG = new Rect[iLen];
            rectOfflineIcon = new Rect[iLen];
            rectOfflineTime = new Rect[iLen];

            for (int i = 0; i < iLen; i++)
            {
                float fX = i * guiRes.rects[(int)RectName.Rich_DL_Rect_OFFeveryX].width - guiRes.rects[(int)RectName.Rich_DL_Rect_OFFScroll].x;
                float fY = -guiRes.rects[(int)RectName.Rich_DL_Rect_OFFScroll].y;

                rectOfflineBG[i] = new Rect(guiRes.rects[(int)RectName.Rich_DL_Rect_OFFbg].x + fX, guiRes.rects[(int)RectName.Rich_DL_Rect_OFFbg].y + fY, guiRes.rects[(int)RectName.Rich_DL_Rect_OFFbg].width, guiRes.rects[(int)RectName.Rich_DL_Rect_OFFbg].height);
                rectOfflineIcon[i] = new Rect(guiRes.rects[(int)RectName.Rich_DL_OffRwdFlag].x + fX, guiRes.rects[(int)RectName.Rich_DL_OffRwdFlag].y + fY, guiRes.rects[(int)RectName.Rich_DL_OffRwdFlag].width, guiRes.rects[(int)RectName.Rich_DL_OffRwdFlag].height);
                rectOfflineTime[i] = new Rect(guiRes.rects[(int)RectName.Rich_DL_Rect_OFFTime].x + fX, guiRes.rects[(int)RectName.Rich_DL_Rect_OFFTime].y + fY, guiRes.rects[(int)RectName.Rich_DL_Rect_OFFTime].width, guiRes.rects[(int)RectName.Rich_DL_Rect_OFFTime].height);
            }

            fOfflineTotalWidth = (iLen * guiRes.rects[(int)RectName.Rich_DL_Rect_OFFeveryX].width) + (guiRes.rects[(int)RectName.Rich_DL_Rect_OFFeveryX].x - guiRes.rects[(int)RectName.Rich_DL_Rect_OFFScroll].x);

            // 滚动条控制器
            rectOfflineSlider = new Rect(mainGUIdata.x + guiRes.rects[(int)RectName.Rich_DL_Rect_OFFScroll].x, mainGUIdata.y + guiRes.rects[(int)RectName.Rich_DL_Rect_OFFScroll].y, guiRes.rects[(int)RectName.Rich_DL_Rect_OFFScroll].width, guiRes.rects[(int)RectName.Rich_DL_Rect_OFFScroll].height);
            sliderOfflineControl = new SliderControl(rectOfflineSlider, Control.inputManager, mainGUIdata);
		}
    }

    /// <summary>
    /// Releases the layout resource and drops gdata and both sliders; afterwards Action and Draw
    /// stop at their null checks, while Open and GUIEvent use gdata directly and need Init to run
    /// again.
    /// </summary>
    void Free()
    {
        if (guiRes != null)
        {
            guiRes.Free();

            guiRes = null;
        }

        gdata = null;
        sliderOnlineControl = null;
        sliderOfflineControl = null;
    }

    public void Open()
    {
        gdata.isShow = true;
    }

    public void Close()
    {
        this.Free();
    }

    public void Action()
    {
        // Sliders only advance while the panel is visible and focused, so an unfocused panel keeps
        // its last scroll offset.
        if (gdata == null || !gdata.isShow || !gdata.isFocus)
        {
            return;
        }

        // 更新滚动条在线位置
        if (sliderOnlineControl != null)
        {
            // SliderLeftRight is given the content width and returns the offset the strip is drawn
            // at.
            fOnlineSliderX = sliderOnlineControl.SliderLeftRight(fOnlineTotalWidth, 0, false);
        }

        // 更新滚动条离线位置
        if (sliderOfflineControl != null)
        {
            fOfflineSliderX = sliderOfflineControl.SliderLeftRight(fOfflineTotalWidth, 0, false);
        }
    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            this.ShowArea();
        }
    }

    /// <summary>
    /// Draws the online panel and then the offline panel, each as a bordered frame, icon, title and
    /// its scrolling strip.
    /// </summary>
    void ShowArea()
    {
		// 在线奖励
		#region 在线奖励
		Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)RectName.Rich_DL_Rect_OLbg2], guiRes.images[(int)ImageName.Common_Img_Boder4], 50);

        GUI.DrawTexture(guiRes.rects[(int)RectName.Rich_DL_Rect_OLBugle], guiRes.images[(int)ImageName.Rich_DL_Img_OaiLeft]);
        GUI.Label(guiRes.rects[(int)RectName.Rich_DL_Rect_OLTitle], S._("在线奖励"), CommonText.str24middleStyles[0]);
		
		ShowOnlienReward();
		#endregion
		
		// 离线奖励
		#region 错过奖励补偿
		Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)RectName.Rich_DL_Rect_OFFbg2], guiRes.images[(int)ImageName.Common_Img_Boder4], 50);

        GUI.DrawTexture(guiRes.rects[(int)RectName.Rich_DL_Rect_OFFBugle], guiRes.images[(int)ImageName.Rich_DL_Img_OaiLeft]);
        GUI.Label(guiRes.rects[(int)RectName.Rich_DL_Rect_OFFTitle], S._("错过日常活动补偿"), CommonText.str24middleStyles[0]);
		
		ShowOfflineReward();
		#endregion
    }

    void ShowOnlienReward()
    {
        // rectOnlineBG is null when Init saw no rewards, so a list filled only after Init is not
        // drawn either.
        if (DailyLoginManager.aOnLineRewards == null || rectOnlineBG == null)
        {
            return;
        }

        // The outer group clips to the scroll area; the inner group is moved by fOnlineSliderX and
        // is fOnlineTotalWidth wide, so items scroll while staying clipped. Both groups are closed
        // after the loop.
        GUI.BeginGroup(guiRes.rects[(int)RectName.Rich_DL_Rect_OLScroll]);
        GUI.BeginGroup(new Rect(fOnlineSliderX, 0, fOnlineTotalWidth, guiRes.rects[(int)RectName.Rich_DL_Rect_OLScroll].height));
        // Becomes true if any reward has iFlag 1, which enables the shared claim button below.
        bool bShowButton = false;
		// Uses the array's current length to index rects sized at Init, so the array must keep its
		// Init length while this GUI is open.
		for(int i=0;i<DailyLoginManager.aOnLineRewards.Length;i++)
		{
			// Null entries get no frame, icon, time label or click area.
			if(DailyLoginManager.aOnLineRewards[i] == null)
			{
				continue;
			}

            GUI.DrawTexture(rectOnlineBG[i], guiRes.images[(int)ImageName.Common_Img_Boder]);
            if (DailyLoginManager.aOnLineRewards[i].iFlag == 0)
            {
                GUI.DrawTexture(rectOnlineIcon[i], texAlreadyGet);
            }
            else if (DailyLoginManager.aOnLineRewards[i].iFlag == 2)
            {
                GUI.DrawTexture(rectOnlineIcon[i], texCannotGet);
            }
            else if (DailyLoginManager.aOnLineRewards[i].iFlag == 1)
            {
                Graphics.DrawShockTexture(rectOnlineIcon[i], texCanGet, 1.5f, 10f);
                bShowButton = true;
            }

            // The preview opens only when the slider reports IsClick; the item's rewards are
            // stored first because GUIEvent reads aSelectRewards.
            if (GUI.Button(rectOnlineBG[i], string.Empty, CommonStyle.rectEmptyButtonStyle) && sliderOnlineControl.IsClick)
            {
                aSelectRewards = DailyLoginManager.aOnLineRewards[i].aRewards;
                GUIEvent((int)GUIPanelDefine.DAILY_BTN_RWDL);
            }
			
			// Label priority: a live countdown event, else a positive stored remaining time, else
			// a highlighted 00:00 for unclaimed rewards; claimed rewards with no time left show no
			// label.
			if(DailyLoginManager.aOnLineRewards[i].leftTimeEvent != null)
			{
				GUI.Label(rectOnlineTime[i], Utils.TimeFormate(DailyLoginManager.aOnLineRewards[i].leftTimeEvent.GetSurplusTime(), false), CommonText.str20middleStyles[0]);
			}
            else if (DailyLoginManager.aOnLineRewards[i].iOnLineLeftTime > 0)
            {
                GUI.Label(rectOnlineTime[i], Utils.TimeFormate(DailyLoginManager.aOnLineRewards[i].iOnLineLeftTime, false), CommonText.str20middleStyles[0]);
            }
            else if (DailyLoginManager.aOnLineRewards[i].iOnLineLeftTime <= 0 && DailyLoginManager.aOnLineRewards[i].iFlag != 0)
            {
                GUI.Label(rectOnlineTime[i], "00:00", CommonText.str20middleStyles[1]);
            }
		}
        GUI.EndGroup();
        GUI.EndGroup();
		
		// The claim button is active only when some reward is claimable; otherwise a grayed image
		// with the same text is drawn, which does not react to clicks.
		if(bShowButton)
		{
            if (MyGUI.Button(guiRes.rects[(int)RectName.Rich_DL_Rect_OLBtn], S._("领取"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
			{
				GUIEvent((int)GUIPanelDefine.DAILY_BTN_OLNEED);
			}
		}
		else
		{
			Graphics.DrawGrayTexture(guiRes.rects[(int)RectName.Rich_DL_Rect_OLBtn], CommonStyle.buttonStyle.normal.background);
			
			MyGUI.Label(guiRes.rects[(int)RectName.Rich_DL_Rect_OLBtn], S._("领取"), CommonText.str24middleStyles[10], 1.0f);
		}

        // 滚动条箭头
        if (sliderOnlineControl != null)
        {
            // Drawn outside both groups, so the arrow is not shifted by the scroll offset.
            sliderOnlineControl.DrawFlashingArrow(true);
        }
    }
	
	/// <summary>
	/// Same flow as ShowOnlienReward, except that a click also stores strActivityName as the
	/// preview title, the time label has no stored-time fallback, and the claim button sends
	/// DAILY_BTN_OFFNEED.
	/// </summary>
	void ShowOfflineReward()
	{
        if (DailyLoginManager.aOffLineRewards == null || rectOfflineBG == null)
        {
            return;
        }

        GUI.BeginGroup(guiRes.rects[(int)RectName.Rich_DL_Rect_OFFScroll]);
        GUI.BeginGroup(new Rect(fOfflineSliderX, 0, fOfflineTotalWidth, guiRes.rects[(int)RectName.Rich_DL_Rect_OFFScroll].height));
        bool bShowButton = false;
		for(int i=0;i<DailyLoginManager.aOffLineRewards.Length;i++)
		{
			if(DailyLoginManager.aOffLineRewards[i] == null)
			{
				continue;
			}

            GUI.DrawTexture(rectOfflineBG[i], guiRes.images[(int)ImageName.Common_Img_Boder]);
            if (DailyLoginManager.aOffLineRewards[i].iFlag == 0)
            {
                GUI.DrawTexture(rectOfflineIcon[i], texAlreadyGet);
            }
            else if (DailyLoginManager.aOffLineRewards[i].iFlag == 2)
            {
                GUI.DrawTexture(rectOfflineIcon[i], texCannotGet);
            }
            else if (DailyLoginManager.aOffLineRewards[i].iFlag == 1)
            {
                Graphics.DrawShockTexture(rectOfflineIcon[i], texCanGet, 1.5f, 10f);
                bShowButton = true;
            }
            if (GUI.Button(rectOfflineBG[i], string.Empty, CommonStyle.rectEmptyButtonStyle) && sliderOfflineControl.IsClick)
            {
                aSelectRewards = DailyLoginManager.aOffLineRewards[i].aRewards;
                strSelectRewardsDes = DailyLoginManager.aOffLineRewards[i].strActivityName;
                GUIEvent((int)GUIPanelDefine.DAILY_BTN_RWDLF);
            }
			
			// Without a countdown event, every unclaimed reward shows the highlighted 00:00.
			if(DailyLoginManager.aOffLineRewards[i].leftTimeEvent != null)
			{
				GUI.Label(rectOfflineTime[i], Utils.TimeFormate(DailyLoginManager.aOffLineRewards[i].leftTimeEvent.GetSurplusTime(), false), CommonText.str20middleStyles[0]);
			}
            else if (DailyLoginManager.aOffLineRewards[i].iFlag != 0)
            {
                GUI.Label(rectOfflineTime[i], "00:00", CommonText.str20middleStyles[1]);
            }
		}
        GUI.EndGroup();
        GUI.EndGroup();
		
		if(bShowButton)
        {
            if (MyGUI.Button(guiRes.rects[(int)RectName.Rich_DL_Rect_OFFBtn], S._("领取"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
			{
				GUIEvent((int)GUIPanelDefine.DAILY_BTN_OFFNEED);
			}
		}
		else
		{
			Graphics.DrawGrayTexture(guiRes.rects[(int)RectName.Rich_DL_Rect_OFFBtn], CommonStyle.buttonStyle.normal.background);
			
			MyGUI.Label(guiRes.rects[(int)RectName.Rich_DL_Rect_OFFBtn], S._("领取"), CommonText.str24middleStyles[10], 1.0f);
		}

        // 滚动条箭头
        if (sliderOfflineControl != null)
        {
            sliderOfflineControl.DrawFlashingArrow(true);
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
	/// Records the event type with the GUI manager before the focus and input check, so the type is
	/// set even when the event is then ignored. It reads gdata, so it must not run after Close.
	/// </summary>
	public void GUIEvent(int eventType)
	{
        Control.guiManager.currentGUIEventType = eventType;
        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }
		// The click sound plays for every event that passes the check, including types that match
		// no branch.
		Control.audioManager.PlaySound("yx_ui_dianji",0,0);

		// 在线奖励领取
		if(eventType == (int)GUIPanelDefine.DAILY_BTN_OLNEED)
		{
			// Only the first reward with iFlag 1 is claimed per press, identified by its
			// iOnLineRound; further claimable rewards need another press.
			if(DailyLoginManager.aOnLineRewards != null)
			{
				for(int i=0;i<DailyLoginManager.aOnLineRewards.Length;i++)
				{
					if(DailyLoginManager.aOnLineRewards[i] != null && DailyLoginManager.aOnLineRewards[i].iFlag == 1)
					{
						// 通知领取
						Control.dailyLoginManager.GetOnLineAward(true, DailyLoginManager.aOnLineRewards[i].iOnLineRound, null);
						break;
					}
				}
			}
		}
		else if(eventType == (int)GUIPanelDefine.DAILY_BTN_RWDL)		// 在线奖励查看
		{
            // aSelectRewards was set by the item click in ShowOnlienReward just before this event.
            Control.guiManager.OpenGUI(new ViewMultipleRewardGUI(aSelectRewards, S._("在线奖励")));
		}
        else if (eventType == (int)GUIPanelDefine.DAILY_BTN_OFFNEED)		// 离线奖励领取
        {
            if(DailyLoginManager.aOffLineRewards != null)
			{
				for(int i=0;i<DailyLoginManager.aOffLineRewards.Length;i++)
				{
					// Offline claims are identified by iActivityId instead of a round, again only
					// the first claimable entry per press.
					if(DailyLoginManager.aOffLineRewards[i] != null && DailyLoginManager.aOffLineRewards[i].iFlag == 1)
					{
						// 通知领取
						Control.dailyLoginManager.GetOffLineReward(true, DailyLoginManager.aOffLineRewards[i].iActivityId, null);
						break;
					}
				}
			}
		}
		else if(eventType == (int)GUIPanelDefine.DAILY_BTN_RWDLF)		// 离线奖励查看
		{
            // The title is the activity name stored with the clicked offline reward.
            Control.guiManager.OpenGUI(new ViewMultipleRewardGUI(aSelectRewards, strSelectRewardsDes));
		}
	}
	
	/// <summary>
	/// Focus also goes to both sliders, and Action only scrolls while focused.
	/// </summary>
	public void SetFoucs(bool ok)
	{
        gdata.isFocus = ok;
        if (sliderOnlineControl != null)
        {
            sliderOnlineControl.SetFoucs(ok);
        }

        if (sliderOfflineControl != null)
        {
            sliderOfflineControl.SetFoucs(ok);
        }
	}
	
	
	public bool IsHaveRewardToGet()
	{
		return false;
	}
}

/*
 * Shows a scrollable list with one row per entry in Control.usrManager.resRewards, where the
 * player can download each level section's resources, claim its reward or open a reward preview.
 * Init builds the layout from the "ResourceGUI" rects and turns rects 12, 13, 14 and 38 into
 * offsets relative to rect 6, so they can be drawn inside the scroll group. Action reads the
 * slider into sliderY, and Draw renders the rows shifted by it. A button press in ShowArea stores
 * that row's ResReward in the tempResReward field and calls GUIEvent, which acts on the stored
 * row. Close frees resources and nulls gdata, so Init must run again before the window is reused.
 */
using UnityEngine;

/// <summary>
/// 资源GUI
/// </summary>
public class ResourceGUI : IGUI
{
	/// <summary>
	/// This window's own data; once Close sets it to null, Action and Draw do nothing.
	/// </summary>
	private GuiData gdata;
	private GUIResource guiRes;
    /// <summary>
    /// Parent window data; its x and y shift the slider's hit area into screen space, while drawing
    /// uses rects local to the group.
    /// </summary>
    private GuiData mainGUIdata;

    SliderControl sliderControl;
    /// <summary>
    /// Scroll offset returned by the slider and used as the y of the inner drawing group.
    /// </summary>
    private float sliderY;
    /// <summary>
    /// Extra scroll range: the number of rows times the height of rect 7.
    /// </summary>
    private float sideHeight;
    string strTips = string.Empty;

    private Rect rewardRect;
    private Rect levelDescRect;
    private Rect sizeDescRect;
    private Rect btnRect;
    private Texture2D[] boxTexs;
    private Texture2D progressBG;

    //临时RewardIdx
    ResReward tempResReward;

    public ResourceGUI(GuiData main)
	{
        mainGUIdata = main;
	}


	public void SetGUIResourceList()
	{
		// Must follow Init, which creates guiRes.
		Control.guiManager.guiResources.Add(guiRes);
	}
	
	public void Init()
	{
		gdata = new GuiData ();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_ResourceGUI;
		guiRes = new GUIResource("ResourceGUI");
		gdata.x = ( int ) guiRes.ox;
		gdata.y = ( int ) guiRes.oy;
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;

        // The hit rect is rect 6 shifted by the parent's position, but the slider is bound to this
        // window's gdata.
        sliderControl = new SliderControl(new Rect(guiRes.rects[6].x + mainGUIdata.x, guiRes.rects[6].y + mainGUIdata.y, guiRes.rects[6].width, guiRes.rects[6].height), Control.inputManager, gdata);
        // The row count is read only here; if resRewards changes later, SetSideHeight must be
        // called again to resize the scroll range.
        SetSideHeight();
        // Subtracting rect 6's origin makes these rects relative to the group that ShowArea opens
        // at rect 6; for example, rect 12 at x 300 with rect 6 at x 100 gives x 200.
        rewardRect = new Rect(guiRes.rects[12].x - guiRes.rects[6].x, guiRes.rects[12].y - guiRes.rects[6].y, guiRes.rects[12].width, guiRes.rects[12].height);
        levelDescRect = new Rect(guiRes.rects[13].x-guiRes.rects[6].x, guiRes.rects[13].y- guiRes.rects[6].y, guiRes.rects[13].width, guiRes.rects[13].height);
        sizeDescRect = new Rect(guiRes.rects[14].x - guiRes.rects[6].x, guiRes.rects[14].y - guiRes.rects[6].y, guiRes.rects[14].width, guiRes.rects[14].height);
        btnRect= new Rect(guiRes.rects[38].x - guiRes.rects[6].x, guiRes.rects[38].y - guiRes.rects[6].y, guiRes.rects[38].width, guiRes.rects[38].height);
        // Box images by reward state: index 0 for status 0, index 2 for status 1, and index 1 for
        // statuses 2 and 3.
        boxTexs = new Texture2D[3];
        boxTexs[0] = Resource.LoadUI("ui_baoxiang_guan");
        boxTexs[1] = Resource.LoadUI("ui_baoxiang_kai");
        boxTexs[2] = Resource.LoadUI("ui_baoxiang_hui");

        progressBG= Resource.LoadUI("ui_heisediejia");
        // Help text that event 4 passes to ExplainGUI.
        strTips = S._("1.达到指定等级后，必须下载下一等级段的资源，\n2.完成各等级段资源下载后，即可领取丰厚奖励，\n3.可提前下载所有资源，越早下载越早领取奖励，\n4.如若出现资源异常，可尝试重新下载各段资源。");
    }

    public void SetSideHeight()
    {
        // For example, 5 rewards with rows 80 high give 400 of scroll range; the scroll position
        // also goes back to the top.
        sideHeight = Control.usrManager.resRewards.Count * guiRes.rects[7].height;
        sliderY = 0;
    }

    public void Open()
    {
		gdata.isShow = true;
    }


	public void Close()
	{
		// gdata is nulled first; Action and Draw check it, so the object stays alive but does
		// nothing.
		gdata = null;
		if( guiRes != null )
		{
			guiRes.Free();
			guiRes = null;
		}
        // Needs Init to have run, because boxTexs is used here without a check.
        for (int i=0;i< boxTexs.Length;i++)
        {
            if(boxTexs[i]!=null)
            {
                Resources.UnloadAsset(boxTexs[i]);
                boxTexs[i] = null;
            }
        }
        if(progressBG!=null)
        {
            Resources.UnloadAsset(progressBG);
            progressBG = null;
        }
        sliderControl = null;

    }
	
	public void Action()
    {
        // Only a window that is visible and focused scrolls.
        if(gdata!=null &&gdata.isShow&& gdata.isFocus)
        {
            sliderY = sliderControl.SliderUpDown(sideHeight);
        }
    }
	
	public void Draw()
	{
        if (gdata != null && gdata.isShow)
        {
            ShowArea();
        }
       
    }
    private void ShowArea()
    {
        // The outer group clips to rect 6; the inner group, shifted by sliderY and taller by
        // sideHeight, holds every row so they scroll inside the clip.
        GUI.BeginGroup(guiRes.rects[6]);
        GUI.BeginGroup(new Rect(0, sliderY,guiRes.rects[6].width, guiRes.rects[6].height + sideHeight));
       
        // This local hides the field of the same name; each button handler copies it into the
        // field through this., so GUIEvent sees the clicked row.
        ResReward tempResReward;
        // The keys are copied into a list so rows can be indexed; row i sits at i times rect 7's
        // height, in the order the dictionary enumerates them.
        System.Collections.Generic.List<int> resIndexList = new System.Collections.Generic.List<int>(Control.usrManager.resRewards.Keys);
        for (int i = 0; i < resIndexList.Count; i++)
        {
            Rect tempRect = new Rect(0, guiRes.rects[7].height * i, guiRes.rects[8].width, guiRes.rects[8].height);
            Graphics.DrawTextureWithPixBorder(tempRect, guiRes.images[8], 20);
            if (Control.usrManager.resRewards.TryGetValue(resIndexList[i], out tempResReward))
            {
                //当前加载等级
                if (UpdateSectionResourceManager.currentDownloadFilelevel==tempResReward.level)
                {
                    // Skipped when fileSize is zero, which avoids dividing by zero. The bar width
                    // is the downloaded fraction of rect 7's width: 30 of 120 bytes on a row 400
                    // wide gives 100.
                    if (Control.usrManager.fileSize!=0)
                    {
                        Graphics.DrawSinglePixelRect(new Rect(0, guiRes.rects[7].height * i, (float)Control.usrManager.fileCurrentSize / (float)Control.usrManager.fileSize * guiRes.rects[7].width, guiRes.rects[7].height), Color.green);
                        GUI.DrawTexture(new Rect(0, guiRes.rects[7].height * i, (float)Control.usrManager.fileCurrentSize / (float)Control.usrManager.fileSize * guiRes.rects[7].width, guiRes.rects[7].height), progressBG);
                    }

                }

                //领取状态
                if (tempResReward.status == 0)//不可领取
                {
                    GUI.DrawTexture(new Rect(rewardRect.x, rewardRect.y + guiRes.rects[7].height * i,rewardRect.width, rewardRect.height),boxTexs[0]);
                    if (MyGUI.Button(new Rect(btnRect.x, btnRect.y + guiRes.rects[7].height * i, btnRect.width, btnRect.height),S._("领取"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                    {
                        this.tempResReward = tempResReward;
                        GUIEvent(2);
                    }
                }
                else if (tempResReward.status == 1)//未领取
                {
                    GUI.DrawTexture(new Rect(rewardRect.x, rewardRect.y + guiRes.rects[7].height * i, rewardRect.width, rewardRect.height), boxTexs[2]);
                    //下载状态才能下载
                    if (UpdateSectionResourceManager.currentDownloadFilelevel == -1)
                    {
                        if (MyGUI.Button(new Rect(btnRect.x, btnRect.y + guiRes.rects[7].height * i, btnRect.width, btnRect.height),S._("下载"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                        {
                            this.tempResReward = tempResReward;
                            GUIEvent(1);
                        }
                    }
                    else
                    {
                        Graphics.DrawGrayTexture(new Rect(btnRect.x, btnRect.y + guiRes.rects[7].height * i, btnRect.width, btnRect.height), CommonStyle.buttonStyle.normal.background);
                        MyGUI.Label(new Rect(btnRect.x, btnRect.y + guiRes.rects[7].height * i, btnRect.width, btnRect.height), S._("下载"), CommonText.str24middleStyles[10]);
                    }
                }
                else if(tempResReward.status == 2)//已领取
                {
                    GUI.DrawTexture(new Rect(rewardRect.x, rewardRect.y + guiRes.rects[7].height * i, rewardRect.width, rewardRect.height), boxTexs[1]);
                    Graphics.DrawGrayTexture(new Rect(btnRect.x, btnRect.y + guiRes.rects[7].height * i, btnRect.width, btnRect.height), CommonStyle.buttonStyle.normal.background);
                    MyGUI.Label(new Rect(btnRect.x, btnRect.y + guiRes.rects[7].height * i, btnRect.width, btnRect.height), S._("已领取"), CommonText.str24middleStyles[10]);
                }
                else if (tempResReward.status == 3)//没领奖未下载
                {
                    GUI.DrawTexture(new Rect(rewardRect.x, rewardRect.y + guiRes.rects[7].height * i, rewardRect.width, rewardRect.height), boxTexs[1]);
                    //下载状态才能下载
                    if (UpdateSectionResourceManager.currentDownloadFilelevel == -1)
                    {
                        if (MyGUI.Button(new Rect(btnRect.x, btnRect.y + guiRes.rects[7].height * i, btnRect.width, btnRect.height),S._("下载"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                        {
                            this.tempResReward = tempResReward;
                            GUIEvent(1);
                        }
                    }
                    else
                    {
                        Graphics.DrawGrayTexture(new Rect(btnRect.x, btnRect.y + guiRes.rects[7].height * i, btnRect.width, btnRect.height), CommonStyle.buttonStyle.normal.background);
                        MyGUI.Label(new Rect(btnRect.x, btnRect.y + guiRes.rects[7].height * i, btnRect.width, btnRect.height), S._("下载"), CommonText.str24middleStyles[10]);
                    }
                }

                // An invisible button over the box image opens the reward preview for this row,
                // whatever the row's status.
                if (GUI.Button(new Rect(rewardRect.x, rewardRect.y + guiRes.rects[7].height * i, rewardRect.width, rewardRect.height), string.Empty,GUIStyle.none))
                {
                    this.tempResReward = tempResReward;
                    GUIEvent(3);
                }

                //等级段描述
                MyGUI.Label(new Rect(levelDescRect.x, levelDescRect.y + guiRes.rects[7].height * i, levelDescRect.width, levelDescRect.height), tempResReward.level_desc, CommonText.str20leftStyles[0]);
                //资源大小
                if (UpdateSectionResourceManager.currentDownloadFilelevel == tempResReward.level)
                {
                    if (Control.usrManager.fileSize != 0)
                    {
                        // Shows live progress in megabytes with two decimals; for example, 5242880
                        // of 20971520 bytes prints 5.00M/20.00M. Rows that are not downloading
                        // show the static size description instead.
                        MyGUI.Label(new Rect(sizeDescRect.x, sizeDescRect.y + guiRes.rects[7].height * i, sizeDescRect.width, sizeDescRect.height),string.Format( "{0}M/{1}M", (Control.usrManager.fileCurrentSize / 1048576f).ToString("f2"), (Control.usrManager.fileSize / 1048576f).ToString("f2")), CommonText.str20leftStyles[0]);
                    }
                    else
                        MyGUI.Label(new Rect(sizeDescRect.x, sizeDescRect.y + guiRes.rects[7].height * i, sizeDescRect.width, sizeDescRect.height),tempResReward.size_desc, CommonText.str20leftStyles[0]);
                }
                else
                    MyGUI.Label(new Rect(sizeDescRect.x, sizeDescRect.y + guiRes.rects[7].height * i, sizeDescRect.width, sizeDescRect.height), tempResReward.size_desc, CommonText.str20leftStyles[0]);
            }
        }

        GUI.EndGroup();
        GUI.EndGroup();

        // Drawn outside both groups, so rect 29 is in window space and does not scroll.
        if (GUI.Button(guiRes.rects[29], string.Empty, CommonStyle.buttonStyle61))
        {
            GUIEvent(4);
        }// explain
    }


	public int CurrentClickButton()
	{
		return 0;
	}
	
	public void DrawHintBox( Rect targetposition, bool showme, HintType type )
	{
	}
	
	public GuiData GetGUIData()
	{
		return gdata;
	}
	
	public void GUIEvent( int eventType )
	{
        // A filterEvent other than -1 lets only that event type through; for example, a filter of
        // 2 drops downloads and previews.
        if (gdata.filterEvent != -1 && gdata.filterEvent != eventType)
        {
            return;
        }

        // The event type is recorded even when the window has no focus and nothing else happens.
        Control.guiManager.currentGUIEventType = eventType;
        if (!gdata.isFocus)
        {
            return;

        }
        if (eventType == 0)
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_ResourceGUI);
        }
        else if(eventType == 1)
        {
            // Only one section downloads at a time; while one is running, a two-second red tip
            // naming its level is shown instead.
            if (UpdateSectionResourceManager.currentDownloadFilelevel != -1)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format(S._("请等待【{0}】级资源下载完毕再试！"), UpdateSectionResourceManager.currentDownloadFilelevel), Color.red));
            }
            else
                Control.usrManager.DownloadSectionResource(this.tempResReward.level);

        }
        else if(eventType == 2)
        {
            // rewardLevel is set before the claim request is made, so it names the level being
            // claimed.
            UpdateSectionResourceManager.rewardLevel = tempResReward.level;
            Control.usrManager.ReceiveReward(true, tempResReward.id);
        }
        else if(eventType == 3)
        {
            Control.dailyLoginManager.GetRewardsShowInfo(true, 50, tempResReward.reward);//奖励说明
        }
        else if(eventType == 4)
        {
            Control.guiManager.OpenGUI(new ExplainGUI(strTips, S._("说明")));
        }
    }

	/// <summary>
	/// Focus is also passed to the slider, which is null after Close.
	/// </summary>
	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
        if(sliderControl!=null)
        {
            sliderControl.SetFoucs(ok);
        }
	}
	
}

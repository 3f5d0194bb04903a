/*
 * Shows the result screen of a team match. Init copies the self team id, win flag, teams and
 * awards from Control.athleticsTeamManager, and sizes two scrollable member lists. Action updates
 * the lists' scroll offsets from two SliderControls, and Window draws the self team on the left
 * and every other team on the right. Each side's scroll height is its member count times the
 * TD_HEIGHT row height. The sliders get screen-space rects, built by adding the window origin to
 * the group rects. The awards shown are read from the manager again on every draw; the other data
 * is read once in Init.
 */
using UnityEngine;


public class AthleticsCalcGUI : IGUI 
{

	GuiData gdata;
	
	//GUI资源对象
	GUIResource guiRes;
	
	
	/// <summary>
	/// The left side belongs to the team whose teamID equals selfTeamID. These rects are cached
	/// from the layout in Init.
	/// </summary>
	Rect leftTeamNameRect;
	Rect leftTeamExpRect;
	Rect leftGroupRecf;
	//上下进度条的方向
	SliderControl leftSlide;
	/// <summary>
	/// Current vertical offset of the left member list. Action writes it from leftSlide, and Window
	/// uses it as the inner group's y.
	/// </summary>
	float leftSliderY1;
	/// <summary>
	/// Total content height of the left list, for example 5 members with a 40-pixel TD_HEIGHT row
	/// give 200. It stays 0 if no self team with members is found.
	/// </summary>
	float leftSideHeight1;
	
	/// <summary>
	/// Right-side counterparts of the left fields. When several teams are not the self team, the
	/// last one in athleticsTeams sets rightSideHeight1.
	/// </summary>
	Rect rightTeamNameRect;
	Rect rightTeamExpRect;
	Rect rightGroupRecf;
	SliderControl rightSlide;
	float rightSliderY1;
	float rightSideHeight1;
	
	/// <summary>
	/// Init overwrites these only when the manager's arrays are non-null; otherwise they keep their
	/// earlier values.
	/// </summary>
	public AthleticsTeam[] athleticsTeams;
	public AthleticsAwards[] athleticsAwards;
	public long selfTeamID;
	public bool isWin = false;
	
	
	
	public AthleticsCalcGUI(){	}
	public void Init()
	{		
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = (int)EnumGUI.bsGUIext_athletics_AthleticsCalcGUI;
		
		//加载Asset bundle
		guiRes = new GUIResource ("AthleticsCalcGUI");
		
		gdata.width  = guiRes.width;
		gdata.height = guiRes.height;
		gdata.x = guiRes.ox;
		gdata.y = guiRes.oy;
		
		//显示需要的数据
		selfTeamID = Control.athleticsTeamManager.selfTeamID;
		
		// The manager stores the result as a number. Only 1 counts as a win; any other value shows
		// the lose image.
		isWin = Control.athleticsTeamManager.isWin == 1?true:false;
		
		if(Control.athleticsTeamManager.athleticsAwards != null)
		{
			athleticsAwards = Control.athleticsTeamManager.athleticsAwards;
		}
		if(Control.athleticsTeamManager.athleticsTeams != null)
		{
			athleticsTeams = Control.athleticsTeamManager.athleticsTeams;
			for(int i=0;i<athleticsTeams.Length;++i)
			{
				// Null teams and teams without a member array are skipped, so the matching height
				// keeps its previous value, which is 0 on a fresh instance.
				if(athleticsTeams[i] == null || athleticsTeams[i].teamMembers == null)
					continue;
				if(selfTeamID == athleticsTeams[i].teamID)
				{
					leftSideHeight1 = athleticsTeams[i].teamMembers.Length * guiRes.rects[(int)ENUM_ARENA_PROP.TD_HEIGHT].height;
				}
				else
				{
					rightSideHeight1 = athleticsTeams[i].teamMembers.Length * guiRes.rects[(int)ENUM_ARENA_PROP.TD_HEIGHT].height;
				}
			}
		}
		leftTeamNameRect = guiRes.rects[(int)ENUM_VIEWSPRITE.left_title];
		leftTeamExpRect = guiRes.rects[(int)ENUM_LABEL.teamValue1];
		leftGroupRecf = guiRes.rects[(int)ENUM_ARENA_PROP.left_group];	
		// SliderControl needs screen coordinates, so the group rect is shifted by the window
		// origin. Window draws the same list inside the window group using the unshifted
		// leftGroupRecf.
		leftSlide = new SliderControl(new Rect(guiRes.rects[(int)ENUM_ARENA_PROP.left_group].x + gdata.x,
													guiRes.rects[(int)ENUM_ARENA_PROP.left_group].y + gdata.y,
													guiRes.rects[(int)ENUM_ARENA_PROP.left_group].width,
													guiRes.rects[(int)ENUM_ARENA_PROP.left_group].height),Control.inputManager,null);
		
		rightTeamNameRect = guiRes.rects[(int)ENUM_VIEWSPRITE.right_title];
		rightTeamExpRect = guiRes.rects[(int)ENUM_LABEL.teamValue2];
		rightGroupRecf = guiRes.rects[(int)ENUM_ARENA_PROP.right_group];	
		rightSlide = new SliderControl(new Rect(guiRes.rects[(int)ENUM_ARENA_PROP.right_group].x + gdata.x,
													guiRes.rects[(int)ENUM_ARENA_PROP.right_group].y + gdata.y,
													guiRes.rects[(int)ENUM_ARENA_PROP.right_group].width,
													guiRes.rects[(int)ENUM_ARENA_PROP.right_group].height),Control.inputManager,null);
		
	}
	//设置自身GUI的资源到GUIManager,由GUIManager统一资源,统一释放
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}
	public void Close()
	{
		Free();
	
	}
	
	//释放资源
	private void Free()
	{
		gdata = null;
		if(guiRes!=null)
		{
			guiRes.Free();
			guiRes=null;
		}	
		
	}
	public void Action()
	{
		// Scrolling updates only while the window is shown and focused, so an unfocused window
		// keeps its last offsets.
		if(gdata!=null && gdata.isShow && gdata.isFocus)
		{
			if(leftSlide != null)
			{
				// The content height is passed in, and the returned value replaces leftSliderY1 on
				// every call. Window reads it on the next draw.
				leftSliderY1 = leftSlide.SliderUpDown(leftSideHeight1,0,false);
			}
			if(rightSlide != null)
			{
				rightSliderY1 = rightSlide.SliderUpDown(rightSideHeight1,0,false);
			}
		}
	}

	//绘制
	public void Draw()
	{
		if(gdata!=null && gdata.isShow)
		{
			gdata.OnStatus();
			GUI.BeginGroup(new Rect(gdata.x,gdata.y,gdata.width,gdata.height));
			Window(gdata.id); 
			GUI.EndGroup();
			
		}
	}
    //主窗口
    void Window(int windowID)
    {	
		GUI.DrawTexture(guiRes.rects[(int)ENUM_VIEWSPRITE.background],guiRes.images[(int)ENUM_VIEWSPRITE.background]);
		
		GUI.DrawTexture(guiRes.rects[(int)ENUM_VIEWSPRITE.left_img],guiRes.images[(int)ENUM_VIEWSPRITE.left_img]);	
		// The right-side frame reuses the left_img texture, placed in the right_img rect.
		GUI.DrawTexture(guiRes.rects[(int)ENUM_VIEWSPRITE.right_img],guiRes.images[(int)ENUM_VIEWSPRITE.left_img]);	
		
		GUI.Label(guiRes.rects[(int)ENUM_LABEL.cellHeader1],S._("角色"),CommonText.str22middleStyles[9]);
		GUI.Label(guiRes.rects[(int)ENUM_LABEL.cellTitle4],S._("段位"),CommonText.str22middleStyles[9]);
		GUI.Label(guiRes.rects[(int)ENUM_LABEL.cellTitle5],S._("伤害量"),CommonText.str22middleStyles[9]);
		
		GUI.Label(guiRes.rects[(int)ENUM_LABEL.cellHeader2],S._("角色"),CommonText.str22middleStyles[9]);
		GUI.Label(guiRes.rects[(int)ENUM_LABEL.cellTitle7],S._("段位"),CommonText.str22middleStyles[9]);
		GUI.Label(guiRes.rects[(int)ENUM_LABEL.cellTitle8],S._("伤害量"),CommonText.str22middleStyles[9]);
		
		MyGUI.Label(guiRes.rects[(int)ENUM_LABEL.reward],S._("奖励："),CommonText.str24middleStyles[1]);
		
		if(isWin)
			GUI.DrawTexture(guiRes.rects[(int)ENUM_VIEWSPRITE.image_win],guiRes.images[(int)ENUM_VIEWSPRITE.image_win]);	
		else
			GUI.DrawTexture(guiRes.rects[(int)ENUM_VIEWSPRITE.image_lose],guiRes.images[(int)ENUM_VIEWSPRITE.image_lose]);	

		if(athleticsTeams != null)
		{
			for(int k=0;k<athleticsTeams.Length;++k)
			{
				// Teams are routed by id. The self team goes to the left column together with the
				// awards. Every other team goes to the right column, and all of them share the
				// same right-side rects.
				if(selfTeamID == athleticsTeams[k].teamID)
				{
					//左边
					MyGUI.Label(leftTeamNameRect,athleticsTeams[k].teamName,CommonText.str26middleStyles[1]);
					// A positive exp gets a + prefix; zero or negative values print as they are.
					// For example, 15 shows as "+15" and -3 as "-3".
					if(athleticsTeams[k].teamExp>0)
						GUI.Label(leftTeamExpRect,"+" + athleticsTeams[k].teamExp,CommonText.str24leftStyles[10]);
					else
						GUI.Label(leftTeamExpRect,athleticsTeams[k].teamExp + "",CommonText.str24leftStyles[10]);
					
					// The outer group clips to the visible list area. The inner group is shifted
					// by leftSliderY1 and is as tall as leftSideHeight1, so all rows scroll
					// together.
					GUI.BeginGroup(leftGroupRecf);
					GUI.BeginGroup(new Rect(0,leftSliderY1,leftGroupRecf.width,leftSideHeight1));	
					if(athleticsTeams[k].teamMembers != null && athleticsTeams[k].teamMembers.Length>0)
					{
						for(int i=0;i<athleticsTeams[k].teamMembers.Length;++i)
						{
							if(athleticsTeams[k].teamMembers == null)
								continue;
							// The row templates (Name1, Value4, Value3, bar_up) are
							// window-relative, so subtracting the group origin makes them
							// group-relative. Each row then moves down by one TD_HEIGHT; for
							// example, row 2 with a 40-pixel row is drawn 80 pixels below row 0.
							float dx = -leftGroupRecf.x;
							float dy = -leftGroupRecf.y + i * guiRes.rects[(int)ENUM_ARENA_PROP.TD_HEIGHT].height;
							GUI.Label(new Rect(guiRes.rects[(int)ENUM_LABEL.Name1].x+dx,guiRes.rects[(int)ENUM_LABEL.Name1].y+dy,guiRes.rects[(int)ENUM_LABEL.Name1].width,guiRes.rects[(int)ENUM_LABEL.Name1].height),athleticsTeams[k].teamMembers[i].name,CommonText.str20middleStyles[2]);
							GUI.Label(new Rect(guiRes.rects[(int)ENUM_LABEL.Value4].x+dx,guiRes.rects[(int)ENUM_LABEL.Value4].y+dy,guiRes.rects[(int)ENUM_LABEL.Value4].width,guiRes.rects[(int)ENUM_LABEL.Value4].height),athleticsTeams[k].teamMembers[i].duanwei+string.Empty,CommonText.str20middleStyles[9]);
							GUI.Label(new Rect(guiRes.rects[(int)ENUM_LABEL.Value3].x+dx,guiRes.rects[(int)ENUM_LABEL.Value3].y+dy,guiRes.rects[(int)ENUM_LABEL.Value3].width,guiRes.rects[(int)ENUM_LABEL.Value3].height),athleticsTeams[k].teamMembers[i].outPut+string.Empty,CommonText.str20middleStyles[9]);
							GUI.DrawTexture(new Rect(guiRes.rects[(int)ENUM_VIEWSPRITE.bar_up].x + dx,guiRes.rects[(int)ENUM_VIEWSPRITE.bar_up].y+dy,guiRes.rects[(int)ENUM_VIEWSPRITE.bar_up].width,guiRes.rects[(int)ENUM_VIEWSPRITE.bar_up].height),guiRes.images[(int)ENUM_VIEWSPRITE.bar_up]);
						}
					}
					// Both groups must close, in reverse order, before the awards open a group of
					// their own.
					GUI.EndGroup();
					GUI.EndGroup();
					
					//奖励
					if(Control.athleticsTeamManager.athleticsAwards != null && Control.athleticsTeamManager.athleticsAwards.Length>0)
					{
						// Awards are laid out horizontally. icon1 gives the group origin and
						// icon2's width gives the spacing, so award i sits i times that width to
						// the right of the tongqian template rects.
						GUI.BeginGroup(guiRes.rects[(int)ENUM_ARENA_PROP.icon1]);
						for(int i=0;i<Control.athleticsTeamManager.athleticsAwards.Length;++i )
						{
							float dx = -guiRes.rects[(int)ENUM_ARENA_PROP.icon1].x + i*guiRes.rects[(int)ENUM_ARENA_PROP.icon2].width;
							float dy = -guiRes.rects[(int)ENUM_ARENA_PROP.icon1].y;
							// The award type indexes CommonTexture2.EconomicIcon directly, so
							// every type value must be a valid index into that array.
							GUI.DrawTexture(new Rect(guiRes.rects[(int)ENUM_VIEWSPRITE.tongqian].x + dx,guiRes.rects[(int)ENUM_VIEWSPRITE.tongqian].y+dy,guiRes.rects[(int)ENUM_VIEWSPRITE.tongqian].width,guiRes.rects[(int)ENUM_VIEWSPRITE.tongqian].height),CommonTexture2.EconomicIcon[(int)Control.athleticsTeamManager.athleticsAwards[i].type]);
			                GUI.Label(new Rect(guiRes.rects[(int)ENUM_LABEL.tongqian].x + dx,guiRes.rects[(int)ENUM_LABEL.tongqian].y+dy,guiRes.rects[(int)ENUM_LABEL.tongqian].width,guiRes.rects[(int)ENUM_LABEL.tongqian].height), Control.athleticsTeamManager.athleticsAwards[i].count + string.Empty, CommonText.str22leftStyles[10]);
						}
						GUI.EndGroup();
					}
				}
				else
				{				
					//右边
					MyGUI.Label(rightTeamNameRect,athleticsTeams[k].teamName,CommonText.str26middleStyles[10]);
					GUI.Label(rightTeamExpRect,"+" + athleticsTeams[k].teamExp,CommonText.str24leftStyles[10]);
					// Same two-group scroll layout as the left side, using rightSliderY1,
					// rightSideHeight1 and the second set of row rects.
					GUI.BeginGroup(rightGroupRecf);
					GUI.BeginGroup(new Rect(0,rightSliderY1,rightGroupRecf.width,rightSideHeight1));	
					if(athleticsTeams[k].teamMembers != null && athleticsTeams[k].teamMembers.Length>0)
					{
						for(int i=0;i<athleticsTeams[k].teamMembers.Length;++i)
						{
							if(athleticsTeams[k].teamMembers == null)
								continue;
							float dx = -rightGroupRecf.x;
							float dy = -rightGroupRecf.y + i * guiRes.rects[(int)ENUM_ARENA_PROP.TD_HEIGHT].height;			
							GUI.Label(new Rect(guiRes.rects[(int)ENUM_LABEL.Name2].x+dx,guiRes.rects[(int)ENUM_LABEL.Name2].y+dy,guiRes.rects[(int)ENUM_LABEL.Name2].width,guiRes.rects[(int)ENUM_LABEL.Name2].height),athleticsTeams[k].teamMembers[i].name,CommonText.str20middleStyles[7]);
							GUI.Label(new Rect(guiRes.rects[(int)ENUM_LABEL.Value6].x+dx,guiRes.rects[(int)ENUM_LABEL.Value6].y+dy,guiRes.rects[(int)ENUM_LABEL.Value6].width,guiRes.rects[(int)ENUM_LABEL.Value6].height),athleticsTeams[k].teamMembers[i].duanwei+string.Empty,CommonText.str20middleStyles[9]);
							GUI.Label(new Rect(guiRes.rects[(int)ENUM_LABEL.Value5].x+dx,guiRes.rects[(int)ENUM_LABEL.Value5].y+dy,guiRes.rects[(int)ENUM_LABEL.Value5].width,guiRes.rects[(int)ENUM_LABEL.Value5].height),athleticsTeams[k].teamMembers[i].outPut+string.Empty,CommonText.str20middleStyles[9]);
							// Right-side rows are placed with the bar_up2 rect but drawn with the
							// bar_up texture.
							GUI.DrawTexture(new Rect(guiRes.rects[(int)ENUM_VIEWSPRITE.bar_up2].x + dx,guiRes.rects[(int)ENUM_VIEWSPRITE.bar_up2].y+dy,guiRes.rects[(int)ENUM_VIEWSPRITE.bar_up2].width,guiRes.rects[(int)ENUM_VIEWSPRITE.bar_up2].height),guiRes.images[(int)ENUM_VIEWSPRITE.bar_up]);
						}
					}
					
					GUI.EndGroup();
					GUI.EndGroup();
				}
			}
		}
		// Confirm is the only button Window draws. It sends jixu, so the close case in GUIEvent
		// runs only when another caller passes that value.
		if(MyGUI.Button(guiRes.rects[(int)ENUM_BUTTON.bt_6],S._("确定"), CommonStyle.buttonStyle,CommonText.outLineColors[1]))
		{
			GUIEvent((int)EnumButton.jixu);
		}
    }
	//事件
	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType= eventType;
		// Events run only while this window has focus and GetState returns true; otherwise the
		// click is dropped silently.
		if(gdata.isFocus && Control.inputManager.GetState())
	    {
			Control.audioManager.PlaySound("yx_ui_dianji");
	        switch(eventType)
	        {
				case (int)EnumButton.close:
					Control.guiManager.CloseGUI((int)EnumGUI.bsGUIext_athletics_AthleticsCalcGUI);
	            	break;
				case (int)EnumButton.jixu:
					// Outside a scene, isOpenAthleticsGUI is set before the exit call, so it is
					// already true when HandleExitCheckpoint runs. This branch does not close the
					// window itself.
					if(!PlayerManager.isInScene)
					{
						AthleticsTeamManager.isOpenAthleticsGUI = true;
						FubenManager.HandleExitCheckpoint(true,null);
					}
					else
						Control.guiManager.CloseGUI((int)EnumGUI.bsGUIext_athletics_AthleticsCalcGUI);
					break;
			}
	    }
	}
	
	public void Open()
	{
		gdata.isShow =  true;
	}
	public int  CurrentClickButton(){ return 0;}
	public void DrawHintBox(Rect targetposition,bool showme, HintType type){ }
	
	public GuiData GetGUIData()
	{
		return gdata;
	}	
	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
		// Focus is passed on to both sliders so they follow the window's focus, in addition to the
		// isFocus check in Action.
		if(leftSlide != null)
		{
			leftSlide.SetFoucs(ok);
		}
		if(rightSlide != null)
		{
			rightSlide.SetFoucs(ok);
		}
	}		
}

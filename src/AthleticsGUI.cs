/*
 * Runs the arena team window: a panel showing the player's rank progress and weekly points, the
 * team's records or a create-team prompt, a scrollable member list and a popup listing every rank.
 * Server replies reach InitData, which reads static rank data and dynamic team state from a
 * Message in a fixed field order into static fields that Draw and Action read every frame. Action
 * also runs a countdown from the server's remaining time and asks AthleticsTeamManager for fresh
 * info once it runs out. Clicks go through GUIEvent's numeric codes, which open tips,
 * confirmations or input boxes, or send match, create and invite requests.
 */
using System.Collections.Generic;
using UnityEngine;

public class AthleticsGUI : IGUI
{
	private GuiData gdata;

	private GUIResource guiRes;

	private GUIResource teamMemberGuiRes;

	private GUIResource levelGuiRes;

	/// <summary>
	/// Static, so it outlives Close. InitData replaces it with a new AthleticsTeam on every reply,
	/// before any field is read into it.
	/// </summary>
	public static AthleticsTeam athleticsTeam;

	/// <summary>
	/// True while the rank popup is open. Event 17 toggles it, and a click outside the popup's
	/// frame in Action clears it. It also decides which of the two sliders scrolls.
	/// </summary>
	private bool isShowDuanWei;

	/// <summary>
	/// Copied from isInAClan at the end of each InitData. It chooses between the team view and the
	/// create-team prompt, and between a live match button and a greyed one.
	/// </summary>
	public static bool isInTeams;

	/// <summary>
	/// Rank names cached by InitDuanweiTexture. Index i holds the rank stored under dictionary key
	/// i + 1.
	/// </summary>
	private string[] duanweiName;

	public SliderControl teamMemberSlide;

	/// <summary>
	/// Current scroll offset of the member list, fed each focused frame by teamMemberSlide and used
	/// as the inner group's y in DrawAthleticsMembers.
	/// </summary>
	private float sliderY1;

	/// <summary>
	/// Total height of the member list content, set by RefreshHeight. The slider needs it to know
	/// how far the list can scroll.
	/// </summary>
	private float sideHeight1;

	public SliderControl infoSlide;

	/// <summary>
	/// Scroll offset and content height of the rank popup. They play the same roles as sliderY1 and
	/// sideHeight1 for infoSlide.
	/// </summary>
	private float infosliderY1;

	private float infosideHeight1;

	private int iSelectedFriend;

	/// <summary>
	/// Set by event 2 and cleared after the next player pick, so OnSelectPlayer sends an invite
	/// only when the picker was opened for inviting.
	/// </summary>
	private bool isInviting;

	private int iSelectedMember;

	/// <summary>
	/// Mirror of the team's matchFlag, set in ReadDynamicInfo. Window draws the match button for 0,
	/// the cancel button for 1 and the in-battle button for 2.
	/// </summary>
	public static byte teamState;

	/// <summary>
	/// Countdown length in seconds and the Time.time when it started. Action re-requests once
	/// Time.time - storeTime reaches timeCount.
	/// </summary>
	private float timeCount;

	private float storeTime;

	public static bool isInAClan;

	/// <summary>
	/// Read from the server in ReadDynamicInfo. Only 1 makes the match button live. 0, 2, 3 and 4
	/// each have their own tip in event 18, and 0 to 2 let the countdown re-request.
	/// </summary>
	public int fightFlag;

	/// <summary>
	/// Rank table and team-creation requirements. It is built only when InitData receives request
	/// flag 0, so later flag 1 replies keep the earlier table.
	/// </summary>
	public static Info staticInfo;

	/// <summary>
	/// Incremented once for each member read in ReadDynamicInfo. Free is the only place in this
	/// class that zeroes it.
	/// </summary>
	public static int iCount;

	public static int iLeaderLevel;

	public static string strLeader;

	private int iSelectTitle;

	private int iStoreSelectTitle;

	private ModelView modelView;

	private GameObject player;

	/// <summary>
	/// Id, level and name of the member whose id equals the team's leader_id, written while members
	/// are read.
	/// </summary>
	public static int iLeader = -1;

	/// <summary>
	/// Starts true, so the timed re-request in Action stays off until StarCheck receives a
	/// non-negative time. Action sets it back to true after firing, so each countdown requests only
	/// once.
	/// </summary>
	private bool reRequest = true;

	/// <summary>
	/// Seconds left, as read from the server. InitData passes it to StarCheck after each reply.
	/// </summary>
	public int remainTime = -1;

	/// <summary>
	/// Tab labels. Index 0 shows the record page and index 1 the member page, matching the cases in
	/// ShowTabPage.
	/// </summary>
	private string[] strTitles = new string[2]
	{
		S._("等级战绩"),
		S._("战队成员")
	};

	/// <summary>
	/// Builds the window data and the three layout resources, places both sliders, and asks for
	/// arena info right away. Open must be called afterwards to show the window.
	/// </summary>
	public void Init()
	{
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_AthleticsGUI;
		guiRes = new GUIResource("AthleticsGUI");
		teamMemberGuiRes = new GUIResource("AthleticsTeamGUI");
		levelGuiRes = new GUIResource("AthleticsLevelGUI");
		// The window origin comes from the main resource. The group begun in Draw makes every rect
		// drawn inside Window relative to it.
		gdata.x = (int)guiRes.ox;
		gdata.y = (int)guiRes.oy;
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;
		iSelectTitle = 0;
		iStoreSelectTitle = 0;
		// Resource rects are relative to the window, but the sliders test the screen mouse
		// position. That is why gdata.x and gdata.y are added here. With an origin of 100,50 and a
		// list rect at 20,80, the slider area starts at 120,130.
		teamMemberSlide = new SliderControl(new Rect((float)teamMemberGuiRes.rects[11].x + (float)gdata.x, (float)teamMemberGuiRes.rects[11].y + (float)gdata.y, (float)teamMemberGuiRes.rects[11].width, (float)teamMemberGuiRes.rects[11].height), Control.inputManager, null);
		infoSlide = new SliderControl(new Rect((float)levelGuiRes.rects[59].x + (float)gdata.x, (float)levelGuiRes.rects[59].y + (float)gdata.y, (float)levelGuiRes.rects[59].width, (float)levelGuiRes.rects[59].height), Control.inputManager, gdata, levelGuiRes.rects[62].width, 0);
		// Asks with 1 once AthleticsTeamManager.isHadGetInfo is set and with 0 before that. Only
		// InitData's flag 0 branch reads the static rank table.
		if (AthleticsTeamManager.isHadGetInfo)
		{
			Control.athleticsTeamManager.HandleGetArenaInfo(true, 1, null);
		}
		else
		{
			Control.athleticsTeamManager.HandleGetArenaInfo(true, 0, null);
		}
		// Static info can survive from an earlier opening, so the popup height is set at once.
		// Otherwise ReadStaticInfo sets it when the table arrives.
		if (staticInfo != null && staticInfo.duanweiInfos != null)
		{
			infosideHeight1 = (float)(staticInfo.duanweiInfos.Count * levelGuiRes.rects[60].height);
		}
	}

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}

	/// <summary>
	/// Content height is the number of array slots times one row's height, so empty slots count.
	/// With maxMembersNum 5 and a 60 px row the list is 300 px tall even with two members.
	/// </summary>
	public void RefreshHeight()
	{
		if (athleticsTeam.teamMembers != null)
		{
			sideHeight1 = athleticsTeam.teamMembers.Length * teamMemberGuiRes.rects[74].height;
		}
	}

	/// <summary>
	/// A negative time is ignored, and the previous countdown state is left as it was. Otherwise
	/// the countdown restarts from now and re-arms the one-shot request in Action.
	/// </summary>
	public void StarCheck(float leftTime)
	{
		if (!(leftTime < 0f))
		{
			timeCount = leftTime;
			storeTime = Time.time;
			reRequest = false;
		}
	}

	/// <summary>
	/// Reads keys 1 through Count from the rank dictionary. The server's rank levels must run
	/// without gaps from 1 upward, or the lookup throws KeyNotFoundException. Needs staticInfo and
	/// its table to be present.
	/// </summary>
	public void InitDuanweiTexture()
	{
		duanweiName = new string[staticInfo.duanweiInfos.Count];
		Debuger.Log("--->duanweiName.Length: " + duanweiName.Length);
		for (int i = 0; i < staticInfo.duanweiInfos.Count; i++)
		{
			duanweiName[i] = staticInfo.duanweiInfos[i + 1].duanwei_name;
		}
	}

	public void Close()
	{
		Free();
	}

	/// <summary>
	/// Drops the window data and main resource, frees every rank icon under keys 1 to Count, and
	/// resets the shared team flags and counters so the next opening starts from the server's
	/// reply.
	/// </summary>
	private void Free()
	{
		gdata = null;
		if (guiRes != null)
		{
			guiRes.Free();
			guiRes = null;
		}
		if (staticInfo != null && staticInfo.duanweiInfos != null)
		{
			for (int i = 0; i < staticInfo.duanweiInfos.Count; i++)
			{
				if (staticInfo.duanweiInfos[i + 1].duanwei_icon != null)
				{
					Resource.FreeIcon(staticInfo.duanweiInfos[i + 1].duanwei_icon);
				}
			}
		}
		teamMemberSlide = null;
		infoSlide = null;
		fightFlag = 0;
		isInAClan = false;
		remainTime = 0;
		iCount = 0;
		FreeModelView();
	}

	/// <summary>
	/// Called every frame. The countdown check runs before the focus test, so the info request
	/// fires even while the window is hidden or unfocused, as long as fightFlag is 0, 1 or 2.
	/// </summary>
	public void Action()
	{
		if (Time.time - storeTime >= timeCount && (fightFlag == 0 || fightFlag == 1 || fightFlag == 2) && !reRequest)
		{
			Debuger.Log("remainTime=0重新请求协议！");
			reRequest = true;
			if (AthleticsTeamManager.isHadGetInfo)
			{
				Control.athleticsTeamManager.HandleGetArenaInfo(true, 1, null);
			}
			else
			{
				Control.athleticsTeamManager.HandleGetArenaInfo(true, 0, null);
			}
		}
		// Everything below handles input and needs the window to be visible and focused.
		if (gdata == null || !gdata.isShow || !gdata.isFocus)
		{
			return;
		}
		Vector2 scaledScreenMousePosition = Control.inputManager.ScaledScreenMousePosition;
		// A left click outside the popup frame, levelGuiRes rect 93, closes the rank popup. A
		// click inside leaves it open.
		if (Control.inputManager.GetMouseButtonDown(0) && isShowDuanWei && !new Rect((float)levelGuiRes.rects[93].x + (float)gdata.x, (float)levelGuiRes.rects[93].y + (float)gdata.y, (float)levelGuiRes.rects[93].width, (float)levelGuiRes.rects[93].height).Contains(scaledScreenMousePosition))
		{
			isShowDuanWei = false;
		}
		// Only one list scrolls at a time. The member list stops while the popup is open, and the
		// popup's list scrolls only then.
		if (teamMemberSlide != null && !isShowDuanWei)
		{
			sliderY1 = teamMemberSlide.SliderUpDown(sideHeight1, 0f);
		}
		if (isShowDuanWei)
		{
			infosliderY1 = infoSlide.SliderUpDown(infosideHeight1, 0f);
		}
		if (modelView != null)
		{
			modelView.Update();
		}
	}

	/// <summary>
	/// Window draws in coordinates relative to the window, so it has to stay between BeginGroup and
	/// EndGroup.
	/// </summary>
	public void Draw()
	{
		if (gdata != null && gdata.isShow)
		{
			GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
			Window(gdata.id);
			GUI.EndGroup();
		}
	}

	private void Window(int windowID)
	{
		// While the rank popup is open, every control drawn before it is disabled. At the end of
		// Window, GUI.enabled is set back to its earlier value so only the popup takes input.
		bool wasEnabled = GUI.enabled;
		GUI.enabled = (!isShowDuanWei && GUI.enabled);
		// The return button sends event 5 and stops drawing for this frame, since the event may
		// close and free this window.
		if (GUI.Button(guiRes.rects[66], string.Empty, CommonStyle.returnButtonStyle))
		{
			GUIEvent(5);
			return;
		}
		GUI.DrawTexture(guiRes.rects[12], guiRes.images[12]);
		if (modelView != null)
		{
			// Show is called before RenderTarget is read, so the texture drawn into rect 6 holds
			// the player model rendered this frame.
			modelView.Show();
			if ((bool)modelView.RenderTarget)
			{
				GUI.DrawTexture(guiRes.rects[6], modelView.RenderTarget);
			}
		}
		GUI.DrawTexture(guiRes.rects[7], guiRes.images[7]);
		MyGUI.Label(guiRes.rects[39], S._("竞技"), CommonText.str30leftStyles[0]);
		ShowSelfInfo();
		// The match button has three forms. Outside a team it is a greyed picture with an
		// invisible button that shows a tip. In a team outside fight window 1 the invisible button
		// sends event 18. In window 1 the form depends on teamState.
		if (isInTeams)
		{
			if (fightFlag == 1)
			{
				if (teamState == 0)
				{
					// While the manager waits for a result, the match button is drawn greyed with
					// no click handling, so no new match can be asked for.
					if (!Control.athleticsTeamManager.isWaitForCalc)
					{
						if (MyGUI.Button(guiRes.rects[2], S._("匹配"), CommonStyle.buttonStyle35, CommonText.outLineColors[2]))
						{
							GUIEvent(4);
						}
					}
					else
					{
						Graphics.DrawGrayTexture(guiRes.rects[2], CommonStyle.buttonStyle35.normal.background);
						MyGUI.Label(guiRes.rects[2], S._("匹配"), CommonText.str24middleStyles[10]);
					}
				}
				else if (teamState == 1)
				{
					if (MyGUI.Button(guiRes.rects[2], S._("取消匹配"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
					{
						GUIEvent(8);
					}
				}
				else if (teamState == 2 && MyGUI.Button(guiRes.rects[2], S._("战斗中"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
				{
					GUIEvent(11);
				}
			}
			else
			{
				Graphics.DrawGrayTexture(guiRes.rects[2], CommonStyle.buttonStyle35.normal.background);
				MyGUI.Label(guiRes.rects[2], S._("匹配"), CommonText.str24middleStyles[10]);
				if (MyGUI.Button(guiRes.rects[2], string.Empty, GUIStyle.none))
				{
					GUIEvent(18);
				}
			}
		}
		else
		{
			Graphics.DrawGrayTexture(guiRes.rects[2], CommonStyle.buttonStyle35.normal.background);
			MyGUI.Label(guiRes.rects[2], S._("匹配"), CommonText.str24middleStyles[10]);
			if (MyGUI.Button(guiRes.rects[2], string.Empty, GUIStyle.none))
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("请先创建竞技战队以参加竞技战斗！"), CommonText.textColors[7]));
			}
		}
		// The tab rect from the resource holds a single row. Multiplying its height by the number
		// of titles stacks both tabs in one column.
		Rect position = new Rect(guiRes.rects[1]);
		position.height *= strTitles.Length;
		int fontSize = CommonStyle.buttonStyle3.fontSize;
		// buttonStyle3 is a shared style, so its font size is raised only for this grid and put
		// back right after.
		CommonStyle.buttonStyle3.fontSize = CommonFont.Size20;
		iSelectTitle = MyGUI.SelectionGrid(position, iSelectTitle, strTitles, 1, CommonStyle.buttonStyle3);
		CommonStyle.buttonStyle3.fontSize = fontSize;
		// The click only takes effect through event 19, which copies the selection into
		// iStoreSelectTitle. If GUIEvent returns early because the window lacks focus or input,
		// the two values stay different and the event is sent again next frame.
		if (iSelectTitle != iStoreSelectTitle)
		{
			GUIEvent(19);
		}
		ShowTabPage();
		GUI.Label(guiRes.rects[16], PlayerManager.player.strName, CommonText.str30middleStyles[10]);
		GUI.DrawTexture(guiRes.rects[65], guiRes.images[65]);
		GUI.Label(guiRes.rects[71], "LV." + PlayerManager.player.iLevel, CommonText.str28middleStyles[12]);
		// Restores the enabled state saved at the top before the popup is drawn, so the popup's
		// controls react to clicks while everything under it stays disabled.
		GUI.enabled = wasEnabled;
		if (isShowDuanWei)
		{
			DrawDuanWeiInfo();
		}
	}

	/// <summary>
	/// Switches on the committed tab, not the raw grid selection, so a page changes only once event
	/// 19 has gone through.
	/// </summary>
	private void ShowTabPage()
	{
		switch (iStoreSelectTitle)
		{
		case 0:
			ShowRecordWindow();
			break;
		case 1:
			ShowTeamMembersWindow();
			break;
		}
	}

	/// <summary>
	/// Shows the rank block, with a name, a progress bar and a button that toggles the rank popup.
	/// Below it come the team's daily and total records, or a create-team prompt when the player
	/// has no team.
	/// </summary>
	private void ShowRecordWindow()
	{
		Graphics.DrawTextureWithPixBorder(guiRes.rects[20], guiRes.images[20], 20);
		GUI.DrawTexture(guiRes.rects[13], guiRes.images[13]);
		GUI.Label(guiRes.rects[19], string.Format(S._("段位等级：{0}级"), PlayerManager.player.iJingJiDuanWei), CommonText.str18middleStyles[0]);
		if (MyGUI.Button(guiRes.rects[8], S._("查看"), CommonStyle.buttonStyle26))
		{
			GUIEvent(17);
		}
		if (staticInfo != null)
		{
			GUI.DrawTexture(guiRes.rects[9], guiRes.images[9]);
			// Looks up the player's rank level directly as a dictionary key. That level must be a
			// key in the server's table.
			GUI.Label(guiRes.rects[40], staticInfo.duanweiInfos[PlayerManager.player.iJingJiDuanWei].duanwei_name, CommonText.str28middleStyles[3]);
			// The group's width is cut to the fraction of experience gained and clips the
			// full-width bar drawn inside it. With a 200 px bar, 30 experience and a 120
			// threshold, 50 px are shown. The float casts keep the division from truncating to
			// zero.
			GUI.BeginGroup(new Rect(guiRes.rects[14].x, guiRes.rects[14].y, guiRes.rects[14].width * ((float)PlayerManager.player.iCurJingJiExp / (float)staticInfo.duanweiInfos[PlayerManager.player.iJingJiDuanWei].jingyan), guiRes.rects[14].height));
			GUI.DrawTexture(new Rect(0f, 0f, guiRes.rects[14].width, guiRes.rects[14].height), guiRes.images[14]);
			GUI.EndGroup();
			GUI.Label(guiRes.rects[14], "(" + PlayerManager.player.iCurJingJiExp + "/" + staticInfo.duanweiInfos[PlayerManager.player.iJingJiDuanWei].jingyan + ")", CommonText.str20middleStyles[0]);
		}
		if (isInTeams && athleticsTeam != null)
		{
			GUI.Label(guiRes.rects[46], S._("队伍名称:"), CommonText.str22leftStyles[0]);
			GUI.Label(guiRes.rects[36], S._("当天战绩:"), CommonText.str22leftStyles[0]);
			GUI.Label(guiRes.rects[21], S._("总战绩:"), CommonText.str22leftStyles[0]);
			GUI.DrawTexture(guiRes.rects[4], guiRes.images[4]);
			GUI.DrawTexture(guiRes.rects[5], guiRes.images[4]);
			GUI.DrawTexture(guiRes.rects[10], guiRes.images[4]);
			GUI.Label(guiRes.rects[11], athleticsTeam.teamName, CommonText.str22middleStyles[0]);
			GUI.Label(guiRes.rects[48], string.Format(S._("{0}场"), athleticsTeam.team_currentTotalCount), CommonText.str22leftStyles[0]);
			// Today's losses are the day's total minus its wins. A total of 7 with 4 wins shows 4
			// wins and 3 losses.
			GUI.Label(guiRes.rects[15], string.Format(S._("{0}胜-{1}负"), athleticsTeam.team_currentWinCount, athleticsTeam.team_currentTotalCount - athleticsTeam.team_currentWinCount), CommonText.str22leftStyles[0]);
			// Total matches are wins plus losses, since the server sends no separate overall
			// count.
			GUI.Label(guiRes.rects[18], string.Format(S._("{0}场"), athleticsTeam.team_winCount + athleticsTeam.team_loseCount), CommonText.str22leftStyles[0]);
			GUI.Label(guiRes.rects[56], string.Format(S._("{0}胜-{1}负"), athleticsTeam.team_winCount, athleticsTeam.team_loseCount), CommonText.str22leftStyles[0]);
		}
		else
		{
			GUI.Label(guiRes.rects[72], S._("\u3000\u3000星辰界武风甚盛，星武联盟的竞技赛正是星辰界武道争锋的一个传统所在。此处有风云勇士封侯拜相，有传奇斗者问鼎巅峰，武道向往，但看你问战之心如何定夺！"), CommonText.str20leftStyles[14]);
			if (MyGUI.Button(guiRes.rects[63], S._("创建战队"), CommonStyle.buttonStyle))
			{
				// The level requirement is checked here before the name box opens. Players below
				// it only get a tip with the required level.
				if (PlayerManager.player.iLevel < staticInfo.xuQiuDengJi)
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format(S._("需角色等级达到{0}才可创建竞技队伍!"), staticInfo.xuQiuDengJi), CommonText.textColors[7]));
				}
				else
				{
					GUIEvent(6);
				}
			}
		}
	}

	/// <summary>
	/// Lays out info tiles side by side, each shifted right by index tile widths from rect 43. With
	/// an 80 px tile, index 2 starts 160 px right of the first.
	/// </summary>
	private void AddSelfInfoItem(int index, string strInfo)
	{
		Rect position = new Rect(guiRes.rects[43]);
		position.x += guiRes.rects[43].width * index;
		GUI.DrawTexture(position, guiRes.images[43]);
		GUI.Label(position, strInfo, CommonText.str20middleStyles[0]);
	}

	private void ShowSelfInfo()
	{
		Graphics.DrawTextureWithPixBorder(guiRes.rects[28], guiRes.images[28], 10);
		MyGUI.Label(guiRes.rects[17], S._("个人信息："), CommonText.str22leftStyles[0]);
		AddSelfInfoItem(0, string.Format(S._("历史积分：{0}"), PlayerManager.player.iJingJiJF));
		AddSelfInfoItem(1, string.Format(S._("本周上限：{0}"), PlayerManager.player.iMaxJingJiJF_Week));
		if (isInTeams && athleticsTeam != null)
		{
			AddSelfInfoItem(2, string.Format(S._("本周获得：{0}"), athleticsTeam.week_jifen));
			// Points still available this week are the weekly cap minus points already gained. A
			// cap of 500 with 320 gained shows 180.
			AddSelfInfoItem(3, string.Format(S._("本周可获：{0}"), PlayerManager.player.iMaxJingJiJF_Week - athleticsTeam.week_jifen));
		}
		else
		{
			AddSelfInfoItem(2, S._("本周获得：--"));
			AddSelfInfoItem(3, S._("本周可获：--"));
		}
	}

	private void ShowTeamMembersWindow()
	{
		GUI.DrawTexture(teamMemberGuiRes.rects[20], teamMemberGuiRes.images[20]);
		if (isInTeams)
		{
			if (athleticsTeam != null)
			{
				DrawAthleticsMembers(athleticsTeam.teamMembers);
			}
			if (MyGUI.Button(teamMemberGuiRes.rects[2], S._("退出战队"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
			{
				GUIEvent(3);
			}
			// Only the leader sees the invite button, which sends event 2.
			if (Control.athleticsTeamManager.IsLocalPlayerLeader() && MyGUI.Button(teamMemberGuiRes.rects[4], S._("邀请加入"), CommonStyle.buttonStyle35, CommonText.outLineColors[2]))
			{
				GUIEvent(2);
			}
		}
	}

	private Rect OffsetRect(Rect rect, float addx, float addy)
	{
		return new Rect(rect.x + addx, rect.y + addy, rect.width, rect.height);
	}

	/// <summary>
	/// Draws one row per non-null member inside two groups. The outer one clips to the list rect
	/// and the inner one is shifted by the scroll offset. Null slots are skipped but still take up
	/// their row's space.
	/// </summary>
	private void DrawAthleticsMembers(Member[] members)
	{
		if (members != null && members.Length >= 1)
		{
			GUI.BeginGroup(teamMemberGuiRes.rects[11]);
			GUI.BeginGroup(new Rect(0f, sliderY1, teamMemberGuiRes.rects[11].width, sideHeight1));
			for (int i = 0; i < members.Length; i++)
			{
				if (members[i] != null)
				{
					// Row layout rects are stored in window coordinates. Subtracting the list
					// rect's origin makes them local to the group, and each row moves down by one
					// row height, rect 74. With 60 px rows, row 2 sits 120 px below row 0.
					float addx = (float)(-teamMemberGuiRes.rects[11].x);
					float addy = (float)(-teamMemberGuiRes.rects[11].y + i * teamMemberGuiRes.rects[74].height);
					GUI.DrawTexture(OffsetRect(teamMemberGuiRes.rects[10], addx, addy), teamMemberGuiRes.images[10]);
					// The profession value is used directly as an index into
					// CommonIcon.ProfessorIcon.
					GUI.DrawTexture(OffsetRect(teamMemberGuiRes.rects[15], addx, addy), CommonIcon.ProfessorIcon[athleticsTeam.teamMembers[i].zhiye]);
					if (athleticsTeam.teamMembers[i].id == athleticsTeam.leader_id)
					{
						GUI.DrawTexture(OffsetRect(teamMemberGuiRes.rects[35], addx, addy), teamMemberGuiRes.images[35]);
					}
					// Style index 1 marks the local player's own row, and index 0 is used for
					// everyone else.
					int num = 0;
					if (athleticsTeam.teamMembers[i].id == PlayerManager.player.id)
					{
						num = 1;
					}
					GUI.Label(OffsetRect(teamMemberGuiRes.rects[40], addx, addy), $"{athleticsTeam.teamMembers[i].name}", CommonText.str20leftStyles[num]);
					GUI.Label(OffsetRect(teamMemberGuiRes.rects[34], addx, addy), $"LV{athleticsTeam.teamMembers[i].dengji}", CommonText.str20leftStyles[num]);
					GUI.Label(OffsetRect(teamMemberGuiRes.rects[53], addx, addy), string.Format(S._("{0}场"), athleticsTeam.teamMembers[i].winCount + athleticsTeam.teamMembers[i].loseCount), CommonText.str18leftStyles[num]);
					GUI.Label(OffsetRect(teamMemberGuiRes.rects[54], addx, addy), string.Format(S._("{0}胜—{1}负"), athleticsTeam.teamMembers[i].winCount, athleticsTeam.teamMembers[i].loseCount), CommonText.str18leftStyles[num]);
					GUI.Label(OffsetRect(teamMemberGuiRes.rects[55], addx, addy), string.Format(S._("({0}阶)"), athleticsTeam.teamMembers[i].duanwei), CommonText.str18leftStyles[num]);
					GUI.DrawTexture(OffsetRect(teamMemberGuiRes.rects[50], addx, addy), teamMemberGuiRes.images[50]);
					// A row click opens a menu only for other members and only when the slider
					// reports IsClick. The leader gets menu list 4 and other members get list 1.
					// Both menus report back to OnMenuCallBack with the Member attached.
					if (GUI.Button(OffsetRect(teamMemberGuiRes.rects[74], addx, addy), string.Empty, CommonStyle.rectEmptyButtonStyle) && members[i].id != PlayerManager.player.id && teamMemberSlide.IsClick)
					{
						if (Control.athleticsTeamManager.IsLocalPlayerLeader())
						{
							Control.guiManager.OpenGUI(new GameMenuGUI(Control.inputManager.ScaledScreenMousePosition, members[i], OnMenuCallBack, SocialStaticInfo.AllSocialMenuItemLists[4].ToArray(), members[i].name));
						}
						else
						{
							Control.guiManager.OpenGUI(new GameMenuGUI(Control.inputManager.ScaledScreenMousePosition, members[i], OnMenuCallBack, SocialStaticInfo.AllSocialMenuItemLists[1].ToArray(), members[i].name));
						}
					}
				}
			}
			GUI.EndGroup();
			GUI.EndGroup();
		}
	}

	/// <summary>
	/// Draws the rank table popup over the disabled window. Rows go through keys 1 to Count in the
	/// same scrolled double-group layout as the member list.
	/// </summary>
	private void DrawDuanWeiInfo()
	{
		Graphics.DrawTextureWithPixBorder(levelGuiRes.rects[93], levelGuiRes.images[93], 80);
		GUI.DrawTexture(levelGuiRes.rects[41], levelGuiRes.images[41]);
		MyGUI.Label(levelGuiRes.rects[57], S._("竞技段位"), CommonText.str26middleStyles[0]);
		GUI.BeginGroup(levelGuiRes.rects[59]);
		GUI.BeginGroup(new Rect(0f, infosliderY1, levelGuiRes.rects[59].width, infosideHeight1));
		for (int i = 0; i < staticInfo.duanweiInfos.Count; i++)
		{
			// Ranks with a threshold of zero or less are skipped, but row positions still use i,
			// so a skipped rank leaves an empty row in the list.
			if (staticInfo.duanweiInfos[i + 1].jingyan > 0)
			{
				float addx = (float)(-levelGuiRes.rects[59].x);
				float addy = (float)(-levelGuiRes.rects[59].y + i * levelGuiRes.rects[60].height);
				if (duanweiName[i] != null)
				{
					MyGUI.Label(new Rect(levelGuiRes.rects[103].x + addx, levelGuiRes.rects[103].y + addy, levelGuiRes.rects[103].width, levelGuiRes.rects[103].height), duanweiName[i], CommonText.str24middleStyles[2]);
				}
				GUI.Label(new Rect(levelGuiRes.rects[113].x + addx, levelGuiRes.rects[113].y + addy, levelGuiRes.rects[113].width, levelGuiRes.rects[113].height), string.Format(S._("需要战点达到{0}"), staticInfo.duanweiInfos[i + 1].jingyan), CommonText.str18middleStyles[16]);
				GUI.DrawTexture(new Rect(levelGuiRes.rects[50].x + addx, levelGuiRes.rects[50].y + addy, levelGuiRes.rects[50].width, levelGuiRes.rects[50].height), levelGuiRes.images[50]);
			}
		}
		GUI.EndGroup();
		GUI.EndGroup();
		GUI.DrawTexture(levelGuiRes.rects[61], levelGuiRes.images[61]);
		// The scroll bar is drawn only when infoSlide says the content is taller than the view.
		if (infoSlide.IsNeedDrawBar)
		{
			MyGUI.Label(infoSlide.SliderBarRect(), string.Empty, CommonStyle.sliderBarStyle);
		}
	}

	/// <summary>
	/// Central handler for button codes. The code is recorded on the GUI manager before the checks,
	/// so it is stored even when the window lacks focus or input is blocked and nothing else
	/// happens.
	/// </summary>
	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;
		if (!gdata.isFocus || !Control.inputManager.GetState())
		{
			return;
		}
		Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
		switch (eventType)
		{
		case 2:
			Debuger.Log("邀请加入");
			isInviting = true;
			// If another window is on top, it is closed first so the friend picker opens over this
			// one.
			if (Control.guiManager.GetCurrentGUI().GetGUIData().id != gdata.id)
			{
				Control.guiManager.CloseGUI();
			}
			Control.guiManager.OpenGUI(new SocialMiniGUI(new Vector2(guiRes.rects[4].x, guiRes.rects[4].y), OnSelectPlayer, SocialType.Friend, SocialType.Nearby, SocialType.Contact));
			break;
		case 3:
		{
			Debuger.Log("退出战队");
			// A leader with other members must hand over leadership before leaving. The loop
			// counts non-null slots, so members A and B plus an empty slot give 2, and leaving is
			// blocked. A leader who is alone gets a disband warning. Other members get a plain
			// leave confirmation.
			if (Control.athleticsTeamManager.IsLocalPlayerLeader())
			{
				int num = 0;
				for (int i = 0; i < athleticsTeam.teamMembers.Length; i++)
				{
					if (athleticsTeam.teamMembers[i] != null)
					{
						num++;
						Debuger.LogError("战队人数：" + num);
					}
				}
				if (num > 1)
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("请先移交队长！"), CommonText.textColors[7]));
					break;
				}
				QuestionGUI disbandQuestion = new QuestionGUI(S._("队伍里无其它成员，您的退出将使竞技队伍被解散，确定退出吗？"), new LeaveTeamQuestion());
				Control.guiManager.OpenGUI(disbandQuestion);
				break;
			}
			QuestionGUI leaveQuestion = new QuestionGUI(string.Format(S._("确定退出竞技队伍{0}吗？"), athleticsTeam.teamName), new LeaveTeamQuestion());
			Control.guiManager.OpenGUI(leaveQuestion);
			break;
		}
		case 4:
			Control.athleticsTeamManager.HandleMatchArena(true, 0);
			break;
		case 5:
			Control.guiManager.CloseGUI(GUIDef.GUI_AthleticsGUI);
			break;
		case 6:
			Debuger.Log("创建战队");
			// Opens a name box whose callback is CreateAthleticsTeam. The prompt shows the
			// creation cost from the static info, with the currency name looked up by xuQiuVType.
			Control.guiManager.OpenGUI(new InputBoxGUI(CreateAthleticsTeam, 12, S._("请输入战队名字"), string.Format(S._("创建战队需要消耗{0}<color={2}>[{1}]</color>"), staticInfo.xuQiuVCount, EnumManager.strEnumEconomicValue[staticInfo.xuQiuVType], Utils.ColorToHex(CommonText.textColors[2]))));
			break;
		case 8:
			// Only the leader may cancel matching, and it is sent as HandleMatchArena with 1,
			// where starting a match uses 0.
			if (Control.athleticsTeamManager.IsLocalPlayerLeader())
			{
				Debuger.Log("取消匹配");
				Control.athleticsTeamManager.HandleMatchArena(true, 1);
			}
			else
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("队长才可以取消排位匹配!"), CommonText.textColors[7]));
			}
			break;
		case 11:
			if (Control.athleticsTeamManager.IsLocalPlayerLeader())
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("战队在战斗中!"), CommonText.textColors[7]));
			}
			break;
		case 15:
		{
			QuestionGUI kickQuestion = new QuestionGUI(string.Format(S._("确定将{0}移出竞技队伍吗？"), MemberName(iSelectedMember)), new MoveOutTeamQuestion(iSelectedMember));
			Control.guiManager.OpenGUI(kickQuestion);
			break;
		}
		case 16:
		{
			QuestionGUI handOverQuestion = new QuestionGUI(string.Format(S._("确定将竞技队伍队长移交{0}吗？"), MemberName(iSelectedMember)), new TransTeamLeaderQuestion(iSelectedMember));
			Control.guiManager.OpenGUI(handOverQuestion);
			break;
		}
		case 17:
			isShowDuanWei = !isShowDuanWei;
			break;
		// Reached only through the invisible button on the greyed match button. Each fightFlag
		// other than 1 has its own tip. Other values show nothing.
		case 18:
			if (fightFlag == 0)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("非战斗时间！"), CommonText.textColors[7]));
			}
			else if (fightFlag == 2)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("排位赛已结束！"), CommonText.textColors[7]));
			}
			else if (fightFlag == 3)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("晋级赛不能匹配！"), CommonText.textColors[7]));
			}
			else if (fightFlag == 4)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("晋级赛已结束！"), CommonText.textColors[7]));
			}
			break;
		// Commits the tab picked in Window so that ShowTabPage switches pages.
		case 19:
			iStoreSelectTitle = iSelectTitle;
			break;
		}
	}

	/// <summary>
	/// Rejects input that still equals the box's prompt text or is empty. The rest goes to
	/// Utils.CheckAthleticsName, and only names that pass are sent to the server.
	/// </summary>
	private void CreateAthleticsTeam(string name)
	{
		if (name == S._("请输入战队名字") || name == string.Empty || name.Length == 0)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("请输入战队名字!"), CommonText.textColors[7]));
		}
		else if (Utils.CheckAthleticsName(name))
		{
			Control.athleticsTeamManager.HandleCreateArena(true, name);
		}
		else
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("战队名称不合法,请重新输入!"), CommonText.textColors[7]));
		}
	}

	/// <summary>
	/// obj is the Member attached when the menu was opened in DrawAthleticsMembers. Each item acts
	/// on that member's id and name.
	/// </summary>
	private void OnMenuCallBack(SocialMenuItem item, int item_index, object obj)
	{
		Member member = (Member)obj;
		switch (item)
		{
		case SocialMenuItem.checkPlayer:
			Control.playerManager.RequestOtherPlayerData(true, member.id);
			break;
		case SocialMenuItem.chat:
			ChatSystemGUI.SetToPrivateChat(member.id, member.name, (byte)member.zhiye);
			break;
		case SocialMenuItem.addFriend:
			SocialManager.Add(true, member.name, member.id, 1);
			break;
		case SocialMenuItem.blackList:
			SocialManager.Add(true, member.name, member.id, 2);
			break;
		case SocialMenuItem.mail:
			SocialGUI.WriteMailToPlayer(member.id, member.name);
			break;
		case SocialMenuItem.changeCaptain:
		{
			TransTeamLeaderQuestion confirmCallBack = new TransTeamLeaderQuestion(member.id);
			string questionText = string.Format(S._("确定将竞技队伍队长移交{0}吗？"), member.name);
			Control.guiManager.OpenGUI(new QuestionGUI(questionText, confirmCallBack));
			break;
		}
		case SocialMenuItem.kickoutAthletic:
		{
			MoveOutTeamQuestion confirmCallBack = new MoveOutTeamQuestion(member.id);
			string questionText = string.Format(S._("确定将{0}移出竞技队伍吗？"), member.name);
			Control.guiManager.OpenGUI(new QuestionGUI(questionText, confirmCallBack));
			break;
		}
		case SocialMenuItem.copyName:
		{
			// Appends the name to whatever is already in the chat input rather than replacing it,
			// then brings the chat window up.
			ChatMainGUI instance = ChatMainGUI.Instance;
			instance.InputContent += member.name;
			Control.guiManager.OpenGUI(ChatMainGUI.Instance);
			break;
		}
		}
	}

	/// <summary>
	/// Called by the friend picker. Players already in a team get a tip. Otherwise an invite is
	/// sent only if event 2 opened the picker and the id is not 0, and the invite flag is then
	/// cleared.
	/// </summary>
	private void OnSelectPlayer(SocialBody role, SocialType type, string social_tag_name)
	{
		iSelectedFriend = role.id;
		if (Control.athleticsTeamManager.IsInClan(iSelectedFriend))
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("邀请对象已经在队伍中了"), CommonText.textColors[7]));
		}
		else
		{
			if (isInviting && iSelectedFriend != 0)
			{
				Control.athleticsTeamManager.HandleInviteArena(true, iSelectedFriend);
			}
			isInviting = false;
		}
	}

	/// <summary>
	/// Finds a member's name by id, giving an empty string when no member matches.
	/// </summary>
	private string MemberName(int id)
	{
		for (int i = 0; i < athleticsTeam.teamMembers.Length; i++)
		{
			if (athleticsTeam.teamMembers[i].id == id)
			{
				return athleticsTeam.teamMembers[i].name;
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Clones the player's base object for the portrait. The clone's AudioListener is removed
	/// because Unity expects only one active listener in a scene. The clone plays a looping idle
	/// animation, and ModelView renders it into a texture for rect 6.
	/// </summary>
	private void InitModelView()
	{
		player = Object.Instantiate(PlayerManager.playerState.BaseGameObject) as GameObject;
		Object.DestroyImmediate(player.GetComponent<AudioListener>());
		Utils.PlayAniamtion(player, AnimationName.IDLE(mounts: true, working: false, PlayerManager.playerState.HasWing), WrapMode.Loop);
		float x = guiRes.rects[6].x;
		float y = guiRes.rects[6].y;
		modelView = new ModelView(new Rect(x, y, guiRes.rects[6].width, guiRes.rects[6].height), player, 1.3f, ViewMode.RenderBufferMode, 0.7f);
	}

	/// <summary>
	/// Frees the render view and destroys the cloned player. Open builds both again.
	/// </summary>
	private void FreeModelView()
	{
		if (modelView != null)
		{
			modelView.Free();
			Object.Destroy(player);
		}
	}

	/// <summary>
	/// Must follow Init, since it uses gdata and guiRes.
	/// </summary>
	public void Open()
	{
		gdata.isShow = true;
		InitModelView();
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
	/// Focus is passed on to both sliders, so they stop reacting to drags while another window has
	/// focus.
	/// </summary>
	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
		if (teamMemberSlide != null)
		{
			teamMemberSlide.SetFoucs(ok);
		}
		if (infoSlide != null)
		{
			infoSlide.SetFoucs(ok);
		}
	}

	/// <summary>
	/// Handles the server's arena info reply. The first byte chooses its layout. Flag 0 builds new
	/// static info and, when the count that follows is 1, reads static and then dynamic fields.
	/// Flag 1 skips a count and reads only dynamic fields. Afterwards the team flag is copied, the
	/// countdown restarted and rank names cached.
	/// </summary>
	public void InitData(Message reMsg)
	{
		byte requestFlag = reMsg.GetByte();
		Debuger.Log("数据请求标志： " + requestFlag);
		athleticsTeam = null;
		athleticsTeam = new AthleticsTeam();
		if (requestFlag == 0)
		{
			staticInfo = new Info();
			int staticInfoCount = reMsg.GetShort();
			if (staticInfoCount == 1)
			{
				ReadStaticInfo(staticInfo, reMsg);
				ReadDynamicInfo(reMsg);
			}
		}
		else if (requestFlag == 1)
		{
			int short2 = reMsg.GetShort();
			ReadDynamicInfo(reMsg);
		}
		isInTeams = isInAClan;
		StarCheck(remainTime);
		InitDuanweiTexture();
	}

	/// <summary>
	/// Field order is the wire format. Reading out of order would shift every later value. Ranks
	/// are stored by their own level byte, so duplicate levels make Dictionary.Add throw.
	/// </summary>
	private void ReadStaticInfo(Info myInfo, Message msg)
	{
		Debuger.Log("获取静态信息");
		myInfo.xuQiuDengJi = msg.GetShort();
		myInfo.xuQiuVType = msg.GetByte();
		myInfo.xuQiuVCount = msg.GetInt();
		myInfo.maxMembersNum = msg.GetByte();
		myInfo.openWeek = msg.GetString();
		Debuger.Log("开放日期: " + myInfo.openWeek);
		myInfo.openTime = msg.GetString();
		Debuger.Log("开放时间: " + myInfo.openTime);
		int duanweiCount = msg.GetShort();
		Debuger.Log("段位信息长度: " + duanweiCount);
		if (duanweiCount > 0)
		{
			Dictionary<int, DuanWei> dictionary = new Dictionary<int, DuanWei>();
			for (int i = 0; i < duanweiCount; i++)
			{
				DuanWei duanWei = new DuanWei();
				duanWei.duanwei_dengJi = msg.GetByte();
				duanWei.duanwei_name = msg.GetString();
				duanWei.duanwei_icon = msg.GetString();
				duanWei.level = msg.GetShort();
				duanWei.jingyan = msg.GetInt();
				duanWei.max_jifen = msg.GetInt();
				dictionary.Add(duanWei.duanwei_dengJi, duanWei);
			}
			myInfo.duanweiInfos = dictionary;
		}
		// Uses the shared staticInfo rather than myInfo. It matches here because InitData passes
		// staticInfo in.
		infosideHeight1 = (float)(staticInfo.duanweiInfos.Count * levelGuiRes.rects[60].height);
	}

	/// <summary>
	/// Reads the fight window, remaining time and an optional team block. A team count of 1 means
	/// the player has a team and its fields and members follow. Any other count leaves the player
	/// without a team, with zero match state and weekly points.
	/// </summary>
	private void ReadDynamicInfo(Message reMsg)
	{
		Debuger.Log("获取动态信息");
		fightFlag = reMsg.GetByte();
		Debuger.Log("fightFlag: " + fightFlag);
		remainTime = reMsg.GetInt();
		Debuger.Log("remainTime: " + remainTime);
		int teamCount = reMsg.GetShort();
		Debuger.Log("teamCount: " + teamCount);
		if (teamCount == 1)
		{
			isInAClan = true;
			athleticsTeam.teamID = reMsg.GetLong();
			Debuger.Log("athleticsTeam.teamID: " + athleticsTeam.teamID);
			athleticsTeam.teamName = reMsg.GetString();
			Debuger.Log("athleticsTeam.teamName: " + athleticsTeam.teamName);
			athleticsTeam.create_roleID = reMsg.GetInt();
			athleticsTeam.leader_id = reMsg.GetInt();
			athleticsTeam.team_winCount = reMsg.GetInt();
			athleticsTeam.team_loseCount = reMsg.GetInt();
			// The byte is always read to keep the stream aligned, but it is kept only during fight
			// window 1. Otherwise matchFlag is forced to 0, so teamState shows the idle button.
			byte matchFlag = reMsg.GetByte();
			if (fightFlag == 1)
			{
				athleticsTeam.matchFlag = matchFlag;
			}
			else
			{
				athleticsTeam.matchFlag = 0;
			}
			int currentWinCount = reMsg.GetInt();
			int currentTotalCount = reMsg.GetInt();
			athleticsTeam.team_currentWinCount = currentWinCount;
			athleticsTeam.team_currentTotalCount = currentTotalCount;
			athleticsTeam.week_jifen = reMsg.GetInt();
			int memberCount = reMsg.GetShort();
			Debuger.Log("成员数量: " + memberCount);
			if (memberCount > 0)
			{
				// The array is sized to maxMembersNum, not to the member count, so the slots after
				// memberCount stay null. Every loop over teamMembers has to skip nulls.
				Member[] array = new Member[staticInfo.maxMembersNum];
				// Reads memberCount members into the first slots. If the count goes over
				// maxMembersNum, the array index throws.
				for (int i = 0; i < memberCount; i++)
				{
					int memberId = reMsg.GetInt();
					Member member = new Member(memberId);
					member.id = memberId;
					member.name = reMsg.GetString();
					Debuger.Log("角色名称: " + member.name);
					member.zhiye = reMsg.GetInt();
					member.dengji = reMsg.GetShort();
					member.winCount = reMsg.GetInt();
					member.loseCount = reMsg.GetInt();
					member.duanwei = reMsg.GetByte();
					array[i] = member;
					iCount++;
					if (member.id == athleticsTeam.leader_id)
					{
						iLeader = member.id;
						iLeaderLevel = member.dengji;
						strLeader = member.name;
					}
				}
				athleticsTeam.teamMembers = array;
				// Recomputes the list height now that the member array has been replaced.
				RefreshHeight();
			}
			teamState = athleticsTeam.matchFlag;
		}
		else
		{
			isInAClan = false;
			athleticsTeam.matchFlag = 0;
			athleticsTeam.week_jifen = 0;
		}
	}

	/// <summary>
	/// Draws the absolute value of a number as a row of digit pictures, one rect width apart, with
	/// texs[d] used for digit d. 305 draws textures 3, 0 and 5 at x, x + w and x + 2w. It needs
	/// exactly ten textures and otherwise draws nothing.
	/// </summary>
	public static void DrawPicNumber(Rect rect, int number, Texture2D[] texs)
	{
		if (texs == null || texs.Length != 10)
		{
			return;
		}
		number = Mathf.Abs(number);
		string text = number.ToString();
		float width = rect.width;
		float height = rect.height;
		float digitX = rect.x;
		foreach (char c in text)
		{
			GUI.DrawTexture(new Rect(digitX, rect.y, width, height), texs[int.Parse(c.ToString())]);
			digitX += width;
		}
	}
}

/*
 * Drives the team panel for a dungeon run, built as a lazily created singleton. Callers are
 * expected to use Instance(), then InitAttribute to set the shared dungeon name, checkpoint id and
 * low-power flag, then Init to lay out rectangles and styles, then Open. Each frame, Draw paints
 * the window from the shared FubenTeam state and Action watches for outside clicks; both turn
 * clicks into numbered events handled by GUIEvent, which calls TeamManager, FubenManager and other
 * GUIs. Invite pickers call back into OnSelectPlayer, which relies on the isInviting flag set when
 * the picker was opened.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public class TeamGUI : IGUI
{
	private TeamGUI()
	{
	}

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(this.guiRes);
	}

	/// <summary>
	/// Creates the panel on first call only; after Close clears the static field, the next call
	/// builds a fresh object that needs Init again.
	/// </summary>
	public static TeamGUI Instance()
	{
		if (TeamGUI.teamGUI == null)
		{
			TeamGUI.teamGUI = new TeamGUI();
		}
		return TeamGUI.teamGUI;
	}

	/// <summary>
	/// Name and checkpoint id are static, so they outlive Close and are reused until the next call;
	/// returns the static singleton field so it can be chained after Instance().
	/// </summary>
	public TeamGUI InitAttribute(string name, int sceneId, bool lowFighting)
	{
		TeamGUI.strFubenName = name;
		TeamGUI.iCheckpointId = sceneId;
		this.isLowFighting = lowFighting;
		return TeamGUI.teamGUI;
	}

	public void Init()
	{
		this.guiData = new GuiData();
		this.guiData.isShow = false;
		this.guiData.id = GUIDef.GUI_TeamGUI;
		this.guiData.isSingleUI = true;
		// Window origin and size are taken from the loaded resource, so positions in guiRes.rects
		// are relative to that origin.
		this.guiRes = new GUIResource("TeamGUI", true, -1, -1);
		this.guiData.x = (int)this.guiRes.ox;
		this.guiData.y = (int)this.guiRes.oy;
		this.guiData.width = this.guiRes.width;
		this.guiData.height = this.guiRes.height;
		// Rect is a struct, so this is a copy; shifting it by the window origin puts it in screen
		// space for the mouse test in Action, while drawing uses the unshifted rects inside the
		// group.
		this.outRect = this.guiRes.rects[80];
		this.outRect.x = this.outRect.x + this.guiData.x;
		this.outRect.y = this.outRect.y + this.guiData.y;
		this.teamNamesRect = new Rect[3];
		this.teamLvelRect = new Rect[3];
		this.teamFightingRect = new Rect[3];
		this.teamAiTagRect = new Rect[3];
		this.teamActionRect = new Rect[3];
		this.teamIconRect = new Rect[3];
		this.teamAddRect = new Rect[3];
		// Member slots form a two-column grid whose spacing comes from the distance between
		// template frames 84/88 (columns) and 84/89 (rows).
		float rowGap = this.guiRes.rects[89].y - this.guiRes.rects[84].y;
		float columnGap = this.guiRes.rects[88].x - this.guiRes.rects[84].x;
		// Slot i gets column i % 2 and row i / 2: slot 0 at the template position, slot 1 one
		// columnGap to the right, slot 2 one rowGap down.
		for (int i = 0; i < 3; i++)
		{
			this.teamNamesRect[i] = this.guiRes.rects[96];
			this.teamNamesRect[i].x = this.teamNamesRect[i].x + (i % 2) * columnGap;
			this.teamNamesRect[i].y = this.teamNamesRect[i].y + (i / 2) * rowGap;
			this.teamLvelRect[i] = this.guiRes.rects[98];
			this.teamLvelRect[i].x = this.teamLvelRect[i].x + (i % 2) * columnGap;
			this.teamLvelRect[i].y = this.teamLvelRect[i].y + (i / 2) * rowGap;
			this.teamFightingRect[i] = this.guiRes.rects[97];
			this.teamFightingRect[i].x = this.teamFightingRect[i].x + (i % 2) * columnGap;
			this.teamFightingRect[i].y = this.teamFightingRect[i].y + (i / 2) * rowGap;
			this.teamAiTagRect[i] = this.guiRes.rects[1];
			this.teamAiTagRect[i].x = this.teamAiTagRect[i].x + (i % 2) * columnGap;
			this.teamAiTagRect[i].y = this.teamAiTagRect[i].y + (i / 2) * rowGap;
			this.teamActionRect[i] = this.guiRes.rects[2];
			this.teamActionRect[i].x = this.teamActionRect[i].x + (i % 2) * columnGap;
			this.teamActionRect[i].y = this.teamActionRect[i].y + (i / 2) * rowGap;
			this.teamIconRect[i] = this.guiRes.rects[3];
			this.teamIconRect[i].x = this.teamIconRect[i].x + (i % 2) * columnGap;
			this.teamIconRect[i].y = this.teamIconRect[i].y + (i / 2) * rowGap;
			this.teamAddRect[i] = this.guiRes.rects[39];
			this.teamAddRect[i].x = this.teamAddRect[i].x + (i % 2) * columnGap;
			this.teamAddRect[i].y = this.teamAddRect[i].y + (i / 2) * rowGap;
		}
		this.chatStyle = new GUIStyle();
		this.chatStyle.normal.background = Resource.LoadUI("ui_fuben_liaotian", typeof(Texture2D));
		this.chatStyle.active.background = Resource.LoadUI("ui_fuben_liaotian2", typeof(Texture2D));
		this.aiInviStyle = new GUIStyle();
		this.aiInviStyle.normal.background = Resource.LoadUI("ui_fuben_yaoqinhaoyou", typeof(Texture2D));
		this.aiInviStyle.active.background = Resource.LoadUI("ui_fuben_yaoqinhaoyou2", typeof(Texture2D));
	}

	public void Open()
	{
		this.guiData.isShow = true;
	}

	public void Close()
	{
		this.guiData.isShow = false;
		// Clearing the singleton and guiData makes later Action and Draw calls on this object
		// return early, and freeing guiRes releases its textures.
		TeamGUI.teamGUI = null;
		this.guiData = null;
		this.guiRes.Free();
	}

	public void Action()
	{
		// Needs focus as well as visibility, so clicks are ignored while another GUI holds focus.
		if (this.guiData == null || !this.guiData.isShow || !this.guiData.isFocus)
		{
			return;
		}
		if (Control.inputManager.GetMouseButtonDown(0))
		{
			Vector2 scaledScreenMousePosition = Control.inputManager.ScaledScreenMousePosition;
			// A click outside the window while not in a team raises event 1, which leaves and
			// closes the panel; inside a team, outside clicks do nothing.
			if (!this.outRect.Contains(scaledScreenMousePosition) && !TeamManager.FubenTeam.isInATeam)
			{
				this.GUIEvent(1);
			}
		}
	}

	public void Draw()
	{
		if (this.guiData == null || !this.guiData.isShow)
		{
			return;
		}
		// Group coordinates let Window draw with the resource's window-relative rects.
		GUI.BeginGroup(new Rect(this.guiData.x, this.guiData.y, this.guiData.width, this.guiData.height));
		this.Window(this.guiData.id);
		GUI.EndGroup();
	}

	private void Window(int windowId)
	{
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[80], this.guiRes.images[110], 30);
		GUI.DrawTexture(this.guiRes.rects[77], this.guiRes.images[77]);
		GUI.DrawTexture(this.guiRes.rects[81], this.guiRes.images[81]);
		GUI.DrawTexture(this.guiRes.rects[93], this.guiRes.images[93]);
		MyGUI.Label(this.guiRes.rects[95], TeamGUI.strFubenName, CommonText.str28middleStyles[0]);
		GUI.DrawTexture(this.guiRes.rects[87], this.guiRes.images[109]);
		GUI.DrawTexture(this.guiRes.rects[86], this.guiRes.images[109]);
		GUI.DrawTexture(this.guiRes.rects[85], this.guiRes.images[109]);
		GUI.DrawTexture(this.guiRes.rects[84], this.guiRes.images[111]);
		GUI.DrawTexture(this.guiRes.rects[88], this.guiRes.images[111]);
		GUI.DrawTexture(this.guiRes.rects[89], this.guiRes.images[111]);
		// Leader status is read once here and decides whether kick buttons and AI tags are drawn.
		this.DrawMemebers(TeamManager.FubenTeam.isInATeam, TeamManager.FubenTeam.members, TeamManager.FubenTeam.IsLocalPlayerLeader());
		if (TeamManager.FubenTeam.isInATeam)
		{
			if (MyGUI.Button(this.guiRes.rects[101], S._("离开队伍"), CommonStyle.buttonStyle35))
			{
				this.GUIEvent(8);
			}
			if (MyGUI.Button(this.guiRes.rects[103], S._("全服招募"), CommonStyle.buttonStyle))
			{
				this.GUIEvent(9);
			}
			// Only the leader can start the dungeon from a team; others see a greyed copy of the
			// button.
			if (TeamManager.FubenTeam.IsLocalPlayerLeader())
			{
				if (MyGUI.Button(this.guiRes.rects[104], S._("进入副本"), CommonStyle.buttonStyle))
				{
					this.GUIEvent(5);
				}
			}
			else
			{
				Graphics.DrawGrayTexture(this.guiRes.rects[104], CommonStyle.buttonStyle.normal.background);
				MyGUI.Label(this.guiRes.rects[104], S._("进入副本"), CommonText.str24middleStyles[10]);
			}
		}
		else
		{
			if (MyGUI.Button(this.guiRes.rects[101], S._("创建队伍"), CommonStyle.buttonStyle35))
			{
				this.GUIEvent(7);
			}
			Graphics.DrawGrayTexture(this.guiRes.rects[103], CommonStyle.buttonStyle.normal.background);
			MyGUI.Label(this.guiRes.rects[103], S._("全服招募"), CommonText.str24middleStyles[10]);
			if (MyGUI.Button(this.guiRes.rects[104], S._("进入副本"), CommonStyle.buttonStyle))
			{
				this.GUIEvent(5);
			}
		}
		// An invisible button over the drawn image at rect 93 opens the chat window through event
		// 2.
		if (GUI.Button(this.guiRes.rects[93], string.Empty, GUIStyle.none))
		{
			this.GUIEvent(2);
		}
		if (MyGUI.Button(this.guiRes.rects[102], S._("快速加入"), CommonStyle.buttonStyle))
		{
			this.GUIEvent(6);
		}
	}

	private void DrawMemebers(bool in_team, MemberData[] myMembers, bool isLeader)
	{
		// The current GUI.enabled value is restored at the end of the member pass.
		bool enabled = GUI.enabled;
		if (!in_team)
		{
			Graphics.DrawGrayTexture(this.guiRes.rects[92], this.guiRes.images[92]);
			return;
		}
		// A full team shows the add-member icon greyed and without a button; otherwise clicking it
		// raises event 11.
		if (TeamManager.FubenTeam.IsTeamFull())
		{
			Graphics.DrawGrayTexture(this.guiRes.rects[92], this.guiRes.images[92]);
		}
		else
		{
			GUI.DrawTexture(this.guiRes.rects[92], this.guiRes.images[92]);
			if (GUI.Button(this.guiRes.rects[92], string.Empty, GUIStyle.none))
			{
				this.GUIEvent(11);
			}
		}
		if (isLeader)
		{
			// Slot 0 never gets a kick or add button; the leader gets a kick button on other
			// filled slots and an add button on empty ones.
			for (int i = 0; i < myMembers.Length; i++)
			{
				if (myMembers[i] != null)
				{
					GUI.Label(this.teamNamesRect[i], myMembers[i].strName, CommonText.str16leftStyles[0]);
					GUI.Label(this.teamLvelRect[i], myMembers[i].strLevel, CommonText.str16leftStyles[1]);
					GUI.Label(this.teamFightingRect[i], myMembers[i].strFighting, CommonText.str16leftStyles[0]);
					GUI.DrawTexture(this.teamIconRect[i], CommonIcon.ProfessorIcon[myMembers[i].iProfession]);
					// A Flag of 1 marks the member with the tag image from guiRes.images[1].
					if (myMembers[i].Flag == 1)
					{
						GUI.DrawTexture(this.teamAiTagRect[i], this.guiRes.images[1]);
					}
					if (i != 0)
					{
						GUI.DrawTexture(this.teamActionRect[i], this.guiRes.images[2]);
						if (GUI.Button(this.teamActionRect[i], string.Empty, GUIStyle.none))
						{
							// The kicked member's role id is stored before raising event 3, which
							// reads it.
							this.iSelectedMemeber = myMembers[i].lRoleId;
							this.GUIEvent(3);
						}
					}
				}
				else if (i != 0)
				{
					if (GUI.Button(this.teamAddRect[i], string.Empty, CommonStyle.addButtonCircleStyle))
					{
						// The center of the slot's icon rect is kept as the anchor for the invite
						// picker opened by event 4.
						this.clickPos = new Vector2(this.teamIconRect[i].x + this.teamIconRect[i].width * 0.5f, this.teamIconRect[i].y + this.teamIconRect[i].height * 0.5f);
						this.GUIEvent(4);
					}
				}
			}
		}
		else
		{
			// Non-leaders see names, levels and icons without kick buttons or AI tags, but may
			// still open the invite picker from empty slots.
			for (int j = 0; j < myMembers.Length; j++)
			{
				if (myMembers[j] != null)
				{
					GUI.Label(this.teamNamesRect[j], myMembers[j].strName, CommonText.str16leftStyles[0]);
					GUI.Label(this.teamLvelRect[j], myMembers[j].strLevel, CommonText.str16leftStyles[1]);
					GUI.Label(this.teamFightingRect[j], myMembers[j].strFighting, CommonText.str20leftStyles[0]);
					GUI.DrawTexture(this.teamIconRect[j], CommonIcon.ProfessorIcon[myMembers[j].iProfession]);
				}
				else if (j != 0)
				{
					if (GUI.Button(this.teamAddRect[j], string.Empty, CommonStyle.addButtonCircleStyle))
					{
						this.clickPos = new Vector2(this.teamIconRect[j].x + this.teamIconRect[j].width * 0.5f, this.teamIconRect[j].y + this.teamIconRect[j].height * 0.5f);
						this.GUIEvent(4);
					}
				}
			}
		}
		GUI.enabled = enabled;
	}

	public int CurrentClickButton()
	{
		return -1;
	}

	public void DrawHintBox(Rect targetposition, bool showme, HintType type)
	{
	}

	public GuiData GetGUIData()
	{
		return this.guiData;
	}

	/// <summary>
	/// A filterEvent other than -1 lets only that event through. The event type is recorded on the
	/// GUI manager before the focus and input-state check, so it is recorded even when no action
	/// runs.
	/// </summary>
	public void GUIEvent(int eventType)
	{
		if (this.guiData.filterEvent != -1 && this.guiData.filterEvent != eventType)
		{
			return;
		}
		Control.guiManager.currentGUIEventType = eventType;
		if (!this.guiData.isFocus || !Control.inputManager.GetState())
		{
			return;
		}
		switch (eventType)
		{
		case 1:
			TeamManager.HandleExitTeam(true, TeamManager.FubenTeam.iTeamId, null);
			Control.guiManager.CloseGUI(this.guiData.id);
			break;
		case 2:
			Control.guiManager.OpenGUI(ChatMainGUI.Instance);
			break;
		case 3:
			TeamManager.HandleEnforceExitTeam(true, this.iSelectedMemeber, TeamManager.FubenTeam.iTeamId, null);
			break;
		case 4:
			this.isInviting = true;
			// When another GUI is on top it is closed first so the picker opens over this panel;
			// the AI team info request runs before the picker appears.
			if (Control.guiManager.GetCurrentGUI().GetGUIData().id != this.guiData.id)
			{
				Control.guiManager.CloseGUI();
			}
			TeamManager.HandleGetAiTeamInfo(true, null);
			// Events 4 and 11 open the same picker and differ only in filter order and in which
			// first filter gets the true flag: the slot button leads with the plain friends list,
			// the add-member icon with the assist list.
			Control.guiManager.OpenGUI(new SocialMiniGUI(new Vector2(this.clickPos.x, this.clickPos.y), new OnSelectSocialBodyCallBack(this.OnSelectPlayer), new SocialFilter[]
			{
				new SocialFilter(SocialType.Friend, S._("好友"), true, false, null),
				new SocialFilter(SocialType.Friend, S._("最近组队"), false, false, null),
				new SocialFilter(SocialType.Friend, S._("附近"), false, false, null),
				new SocialFilter(SocialType.Friend, S._("最近联系"), false, false, null),
				new SocialFilter(SocialType.Friend, S._("好友助战"), true, true, new ShowExtraInfoDelegate(this.ShowExtraInfoDelegate))
			}));
			break;
		case 5:
			// With members, a solo team (count of 1 or less) on a low-power checkpoint asks for
			// confirmation and stops here; otherwise each other member is passed to
			// SocialManager.Add before the checkpoint login request.
			if (TeamManager.FubenTeam.members != null && TeamManager.FubenTeam.members.Length > 0)
			{
				if (TeamManager.FubenTeam.iMemberCount <= 1 && this.isLowFighting)
				{
					QuestionGUI gui = new QuestionGUI(S._("当前战力低于推荐战力,确定一个人前往挑战?"), new EnterTeamFubenQuestion(TeamGUI.iCheckpointId), false, -1f, true);
					Control.guiManager.OpenGUI(gui);
					return;
				}
				MemberData[] members = TeamManager.FubenTeam.members;
				for (int i = 0; i < members.Length; i++)
				{
					MemberData memberData = members[i];
					if (memberData != null)
					{
						if (memberData.lRoleId != PlayerManager.player.id)
						{
							SocialManager.Add(true, memberData.strName, memberData.lRoleId, 5, null);
						}
					}
				}
			}
			else if (this.isLowFighting)
			{
				QuestionGUI gui = new QuestionGUI(S._("当前战力低于推荐战力,确定一个人前往挑战?"), new EnterTeamFubenQuestion(TeamGUI.iCheckpointId), false, -1f, true);
				Control.guiManager.OpenGUI(gui);
				return;
			}
			FubenManager.HandleLoginCheckpoint(true, TeamGUI.iCheckpointId, null);
			break;
		case 6:
			TeamManager.HandleQucikJoinTeam(true, TeamGUI.iCheckpointId, null);
			break;
		case 7:
			TeamManager.HandleCreateTeam(true, TeamGUI.iCheckpointId, null);
			break;
		case 8:
			TeamManager.HandleExitTeam(true, TeamManager.FubenTeam.iTeamId, null);
			break;
		case 9:
		{
			// Team ids below 1 mean no team, so a tip is shown instead of a recruit message.
			if (TeamManager.FubenTeam.iTeamId < 1)
			{
				TipsInfoGUI tipsGUI = new TipsInfoGUI(2f, S._("请先创建个队伍!!"), false);
				Control.guiManager.OpenGUI(tipsGUI);
				break;
			}
			// The message wraps the dungeon name in a color tag and a clickable join link for this
			// team and checkpoint, and is placed in the world-channel chat input for the player to
			// send.
			string text = string.Format(S._("{0}寻求队友!{1}"), ChatSystemGUI.RegistColorInfo(TeamGUI.strFubenName, 4292833279u), ChatSystemGUI.RegistTeamInfo(TeamManager.FubenTeam.iTeamId, TeamGUI.iCheckpointId, S._("点击加入")));
			ChatMainGUI.Instance.InputContent = text;
			ChatMainGUI.Instance.SetChannel(ChatMessageChannel.EMSGTYPE_WORLD);
			Control.guiManager.OpenGUI(ChatMainGUI.Instance);
			break;
		}
		case 10:
			break;
		case 11:
			this.isInviting = true;
			if (Control.guiManager.GetCurrentGUI().GetGUIData().id != this.guiData.id)
			{
				Control.guiManager.CloseGUI();
			}
			TeamManager.HandleGetAiTeamInfo(true, null);
			Control.guiManager.OpenGUI(new SocialMiniGUI(new Vector2(this.clickPos.x, this.clickPos.y), new OnSelectSocialBodyCallBack(this.OnSelectPlayer), new SocialFilter[]
			{
				new SocialFilter(SocialType.Friend, S._("好友助战"), true, true, new ShowExtraInfoDelegate(this.ShowExtraInfoDelegate)),
				new SocialFilter(SocialType.Friend, S._("好友"), false, false, null),
				new SocialFilter(SocialType.Friend, S._("最近组队"), false, false, null),
				new SocialFilter(SocialType.Friend, S._("附近"), false, false, null),
				new SocialFilter(SocialType.Friend, S._("最近联系"), false, false, null)
			}));
			break;
		default:
			break;
		}
	}

	public void SetFoucs(bool ok)
	{
		this.guiData.isFocus = ok;
	}

	/// <summary>
	/// Draws the cost for one row of the assist filter: an icon at the row's bottom-left and the
	/// amount to its right at the row's top, or a centered free label when no cost or a zero cost
	/// is found.
	/// </summary>
	private void ShowExtraInfoDelegate(SocialBody role, SocialFilter filter, Rect rect)
	{
		if (role == null || filter == null)
		{
			return;
		}
		AiInviteNeed inviteNeed = TeamManager.GetInviteNeed(role.id);
		if (inviteNeed != null && inviteNeed.iNeed > 0)
		{
			Rect iconRect = this.guiRes.rects[6];
			iconRect.x = rect.x;
			iconRect.y = rect.y + rect.height - iconRect.height;
			Rect amountRect = this.guiRes.rects[36];
			amountRect.y = rect.y;
			amountRect.x = iconRect.x + iconRect.width;
			GUI.DrawTexture(iconRect, CommonTexture2.EconomicIcon[inviteNeed.iType]);
			GUI.Label(amountRect, inviteNeed.iNeed.ToString(), CommonText.str20leftStyles[4]);
		}
		else
		{
			GUI.Label(rect, S._("免费"), CommonText.str20middleStyles[4]);
		}
	}

	/// <summary>
	/// Called by the picker on a selection. An already present member only produces a tip and
	/// returns before the flags are reset.
	/// </summary>
	private void OnSelectPlayer(SocialBody role, SocialType type, string tag_name)
	{
		if (TeamManager.FubenTeam.IsInTeam(role.id))
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("邀请对象已经在队伍中了"), false));
			return;
		}
		this.iSelectedFriend = role.id;
		if (this.isInviting && this.iSelectedFriend != 0)
		{
			// Rows picked from the assist filter are matched by their translated label; a positive
			// cost needs confirmation through a question box, otherwise the AI invite is sent
			// directly with 0 as its fourth argument.
			if (tag_name == S._("好友助战"))
			{
				AiInviteNeed inviteNeed = TeamManager.GetInviteNeed(this.iSelectedFriend);
				if (inviteNeed != null && inviteNeed.iNeed > 0)
				{
					string text = string.Format(S._("邀请好友助战将消耗<color=yellow>{0}X{1}</color>,确定邀请?"), EnumManager.strEnumEconomicValue[inviteNeed.iType], inviteNeed.iNeed);
					QuestionGUI gui = new QuestionGUI(text, new TeamInvitationAiQuestion(this.iSelectedFriend, TeamGUI.iCheckpointId), false, -1f, true);
					Control.guiManager.OpenGUI(gui);
				}
				else
				{
					TeamManager.HandleTeamAIInvite(true, this.iSelectedFriend, TeamManager.FubenTeam.iSceneId, 0, null);
				}
			}
			else if (!role.online)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("无法邀请不在线的玩家!"), false));
			}
			else
			{
				TeamManager.HandleTeamInvite(true, this.iSelectedFriend, TeamManager.FubenTeam.iSceneId, null);
			}
		}
		this.isInviting = false;
		this.isInvitingAi = false;
	}

	/// <summary>
	/// Null after Close; the early returns in Action and Draw depend on it.
	/// </summary>
	private GuiData guiData;

	private GUIResource guiRes;

	private static TeamGUI teamGUI;

	private int iSelectedFriend;

	/// <summary>
	/// Set when a picker opens and cleared after a selection, so OnSelectPlayer invites only while
	/// this panel is waiting for one.
	/// </summary>
	private bool isInviting;

	private bool isInvitingAi;

	private Rect[] teamNamesRect;

	private Rect[] teamLvelRect;

	private Rect[] teamIconRect;

	private Rect[] teamFightingRect;

	private Rect[] teamAiTagRect;

	private Rect[] teamActionRect;

	private Rect[] teamAddRect;

	/// <summary>
	/// Window outline in screen coordinates, used only for the outside-click test.
	/// </summary>
	private Rect outRect;

	/// <summary>
	/// Role id of the member chosen for kicking, written just before event 3.
	/// </summary>
	private int iSelectedMemeber;

	/// <summary>
	/// Screen anchor for the invite picker; kept from the last empty-slot click and also used by
	/// event 11.
	/// </summary>
	private Vector2 clickPos;

	private GUIStyle chatStyle;

	private GUIStyle aiInviStyle;

	/// <summary>
	/// Set through InitAttribute; makes a solo entry ask for confirmation first.
	/// </summary>
	private bool isLowFighting;

	/// <summary>
	/// Static so the name survives Close and is shared by whichever object Instance() returns.
	/// </summary>
	private static string strFubenName;

	private static int iCheckpointId;
}

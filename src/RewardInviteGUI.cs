/*
 * Runs the invite screen: a scrolling list of invite reward tiers read from the static
 * DailyLoginManager data, an invite-code entry panel, the player's own code, and a scrolling list
 * of invited friends, with an optional description overlay on top. Init must run first, since it
 * builds the layout resource, hit rects and both sliders that InitToShow and ShowArea read.
 * InitToShow loads reward icons, moves claimable tiers forward and sets each list's content
 * height. After that, Action updates scroll offsets each frame and Draw paints with them. Clicks
 * go through GUIEvent, which dispatches to the managers, and Close frees the layout and the icons.
 */
using System;
using UnityEngine;

/// <summary>
/// 邀请界面
/// </summary>
public class RewardInviteGUI : IGUI
{
	private GUIResource guiRes;
	private GuiData gdata;
	private GuiData mainGUIdata;
	public bool isShowDes;
	/// <summary>
	/// Screen-space bounds of the description overlay; a mouse press outside it in Action hides the
	/// overlay.
	/// </summary>
	private Rect rectCloseDes;
	/// <summary>
	/// Reward clicked in the list, set just before GUIEvent(1) shows it.
	/// </summary>
	private Reward selectReward;
	/// <summary>
	/// iBianHao of the tier whose claim button was pressed, read by GUIEvent(0).
	/// </summary>
	private int iSelectBianHao;
	private SliderControl sliderControl_Reward;
	private Rect rectSlider_Reward;
	/// <summary>
	/// Vertical scroll offset returned by the reward slider, used as the inner group's y in
	/// ShowArea.
	/// </summary>
	private float fSliderY_Reward;
	/// <summary>
	/// Full content height of the reward list: tier count times row height.
	/// </summary>
	private float fTotalHeight_Reward;
	private SliderControl sliderControl_Friend;
	private Rect rectSlider_Friend;
	private float fSliderY_Friend;
	private float fTotalHeight_Friend;
	/// <summary>
	/// iPlayerId of the friend row last clicked, read by GUIEvent(10).
	/// </summary>
	private int iSelectFriendID;
	/// <summary>
	/// Invite code typed by the player; while it is empty, ShowArea draws a placeholder and
	/// GUIEvent(3) shows a tip instead of submitting.
	/// </summary>
	private string strInputCode = string.Empty;
	public RewardInviteGUI(GuiData main)
	{
		this.mainGUIdata = main;
	}
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(this.guiRes);
	}
	public void Init()
	{
		this.gdata = new GuiData();
		this.gdata.isShow = false;
		this.gdata.id = GUIDef.GUI_RewardInviteGUI;
		this.guiRes = new GUIResource("RewardInviteGUI", true, 0, 0);
		this.gdata.x = (int)this.guiRes.ox;
		this.gdata.y = (int)this.guiRes.oy;
		this.gdata.width = this.guiRes.width;
		this.gdata.height = this.guiRes.height;
		// Each hit rect adds the main GUI's x and y to the layout rect. This puts it in the same
		// coordinates as the scaled mouse position that Action tests.
		this.rectCloseDes = new Rect(this.mainGUIdata.x + this.guiRes.rects[24].x, this.mainGUIdata.y + this.guiRes.rects[24].y, this.guiRes.rects[24].width, this.guiRes.rects[24].height);
		this.rectSlider_Reward = new Rect(this.mainGUIdata.x + this.guiRes.rects[37].x, this.mainGUIdata.y + this.guiRes.rects[37].y, this.guiRes.rects[37].width, this.guiRes.rects[37].height);
		this.sliderControl_Reward = new SliderControl(this.rectSlider_Reward, Control.inputManager, this.mainGUIdata, this.guiRes.rects[7].width, 0);
		this.rectSlider_Friend = new Rect(this.mainGUIdata.x + this.guiRes.rects[38].x, this.mainGUIdata.y + this.guiRes.rects[38].y, this.guiRes.rects[38].width, this.guiRes.rects[38].height);
		this.sliderControl_Friend = new SliderControl(this.rectSlider_Friend, Control.inputManager, this.mainGUIdata, this.guiRes.rects[13].width, 0);
	}
	/// <summary>
	/// Only Close calls this. It nulls gdata, so Action and Draw return early afterwards, and Init
	/// has to run again before the screen is reused.
	/// </summary>
	private void Free()
	{
		if (this.guiRes != null)
		{
			this.guiRes.Free();
			this.guiRes = null;
		}
		this.gdata = null;
		if (DailyLoginManager.aInviteReward != null)
		{
			for (int i = 0; i < DailyLoginManager.aInviteReward.Length; i++)
			{
				if (DailyLoginManager.aInviteReward[i] != null && DailyLoginManager.aInviteReward[i].aRewards != null)
				{
					for (int j = 0; j < DailyLoginManager.aInviteReward[i].aRewards.Length; j++)
					{
						// Only icons that are loaded are released, and texIcon is cleared so
						// InitToShow knows to load them again.
						if (!(DailyLoginManager.aInviteReward[i].aRewards[j] == null) && !(DailyLoginManager.aInviteReward[i].aRewards[j].texIcon == null))
						{
							Resource.FreeIcon(DailyLoginManager.aInviteReward[i].aRewards[j].strIcon);
							DailyLoginManager.aInviteReward[i].aRewards[j].texIcon = null;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Needs guiRes from Init. Content heights are row count times row height: for example, 4 tiers
	/// with rows 90 high give a reward list 360 high.
	/// </summary>
	public void InitToShow()
	{
		int rewardCount = 0;
		if (DailyLoginManager.aInviteReward != null)
		{
			rewardCount = DailyLoginManager.aInviteReward.Length;
		}
		this.fTotalHeight_Reward = rewardCount * this.guiRes.rects[36].height;
		if (DailyLoginManager.aInviteReward != null)
		{
			for (int i = 0; i < DailyLoginManager.aInviteReward.Length; i++)
			{
				if (DailyLoginManager.aInviteReward[i] != null && DailyLoginManager.aInviteReward[i].aRewards != null)
				{
					for (int j = 0; j < DailyLoginManager.aInviteReward[i].aRewards.Length; j++)
					{
						// Loads an icon only for rewards that have none yet. Free releases icons
						// only where texIcon is set and clears it, so reopening loads them again.
						if (!(DailyLoginManager.aInviteReward[i].aRewards[j] == null) && !(DailyLoginManager.aInviteReward[i].aRewards[j].texIcon != null))
						{
							DailyLoginManager.aInviteReward[i].aRewards[j].texIcon = Resource.GetIcon(DailyLoginManager.aInviteReward[i].aRewards[j].strIcon, 1, 1, false, false);
						}
					}
				}
			}
			// Each pass k swaps every later or equal tier with iFlag 1 into slot k, which leaves
			// all claimable tiers at the front. For example, flags [0,1,1] become [1,1,0]. Order
			// among the moved tiers can change: two flag-1 tiers A,B end up as B,A.
			for (int k = 0; k < DailyLoginManager.aInviteReward.Length; k++)
			{
				for (int l = k; l < DailyLoginManager.aInviteReward.Length; l++)
				{
					if (DailyLoginManager.aInviteReward[l].iFlag == 1)
					{
						DailyLoginManager.InviteRewards inviteRewards = new DailyLoginManager.InviteRewards();
						inviteRewards = DailyLoginManager.aInviteReward[l];
						DailyLoginManager.aInviteReward[l] = DailyLoginManager.aInviteReward[k];
						DailyLoginManager.aInviteReward[k] = inviteRewards;
					}
				}
			}
		}
		int friendCount = 0;
		if (DailyLoginManager.listInviteFriends != null)
		{
			friendCount = DailyLoginManager.listInviteFriends.Count;
		}
		this.fTotalHeight_Friend = friendCount * this.guiRes.rects[18].height;
		Debuger.LogError(string.Concat(new object[]
		{
			"fTotalHeight_Reward =  ",
			this.fTotalHeight_Reward,
			", fTotalHeight_Friend = ",
			this.fTotalHeight_Friend
		}));
	}
	public void Open()
	{
		this.gdata.isShow = true;
	}
	public void Close()
	{
		this.Free();
	}
	public void Action()
	{
		// Input is handled only while the screen is both focused and shown.
		if (this.gdata == null || !this.gdata.isFocus || !this.gdata.isShow)
		{
			return;
		}
		if (Control.inputManager.GetMouseButtonDown(0))
		{
			Vector2 scaledScreenMousePosition = Control.inputManager.ScaledScreenMousePosition;
			if (!this.rectCloseDes.Contains(scaledScreenMousePosition))
			{
				this.isShowDes = false;
			}
		}
		// Scrolling is frozen while the description overlay is up. SliderUpDown takes the content
		// height and returns the offset ShowArea draws with.
		if (this.sliderControl_Reward != null && !this.isShowDes)
		{
			this.fSliderY_Reward = this.sliderControl_Reward.SliderUpDown(this.fTotalHeight_Reward, 0f, false);
		}
		if (this.sliderControl_Friend != null && !this.isShowDes)
		{
			this.fSliderY_Friend = this.sliderControl_Friend.SliderUpDown(this.fTotalHeight_Friend, 0f, false);
		}
	}
	public void Draw()
	{
		if (this.gdata != null && this.gdata.isShow)
		{
			this.ShowArea();
		}
	}
	private void ShowArea()
	{
		// Saves the caller's GUI.enabled and disables everything below while the overlay is
		// showing. It is restored before the overlay is drawn, so only the overlay's buttons
		// respond.
		bool enabled = GUI.enabled;
		GUI.enabled = (enabled && !this.isShowDes);
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[6], this.guiRes.images[6], 50);
		// The outer group clips to the list viewport. The inner group is shifted by the scroll
		// offset and is as tall as the whole content.
		GUI.BeginGroup(this.guiRes.rects[37]);
		GUI.BeginGroup(new Rect(0f, this.fSliderY_Reward, this.guiRes.rects[37].width, this.fTotalHeight_Reward));
		if (DailyLoginManager.aInviteReward != null)
		{
			for (int i = 0; i < DailyLoginManager.aInviteReward.Length; i++)
			{
				// Layout rects are in panel coordinates, so subtracting the viewport origin makes
				// them group-local. For example, with row height 100 and viewport y 150, row 2
				// gets rowY = 200 - 150 = 50.
				float offsetX = -this.guiRes.rects[37].x;
				float rowY = i * this.guiRes.rects[36].height - this.guiRes.rects[37].y;
				if (DailyLoginManager.aInviteReward[i] != null)
				{
					Graphics.DrawTextureWithPixBorder(new Rect(this.guiRes.rects[52].x + offsetX, this.guiRes.rects[52].y + rowY, this.guiRes.rects[52].width, this.guiRes.rects[52].height), this.guiRes.images[6], 40);
					GUI.DrawTexture(new Rect(this.guiRes.rects[55].x + offsetX, this.guiRes.rects[55].y + rowY, this.guiRes.rects[55].width, this.guiRes.rects[55].height), this.guiRes.images[55]);
					MyGUI.Label(new Rect(this.guiRes.rects[25].x + offsetX, this.guiRes.rects[25].y + rowY, this.guiRes.rects[25].width, this.guiRes.rects[25].height), DailyLoginManager.aInviteReward[i].strTitle, CommonText.str22middleStyles[0], 1f, default(Color));
					string progressText = string.Empty;
					// Once progress meets the goal, the text shows need/need in color 1. For
					// example, 7 done of 5 reads 5/5; otherwise it shows cur/need in color 7.
					if (DailyLoginManager.aInviteReward[i].iCurComplete >= DailyLoginManager.aInviteReward[i].iNeedComplete)
					{
						progressText = string.Format(S._("进度：<color={0}>{1}/{2}</color>"), CommonText.strTextColors[1], DailyLoginManager.aInviteReward[i].iNeedComplete, DailyLoginManager.aInviteReward[i].iNeedComplete);
					}
					else
					{
						progressText = string.Format(S._("进度：<color={0}>{1}/{2}</color>"), CommonText.strTextColors[7], DailyLoginManager.aInviteReward[i].iCurComplete, DailyLoginManager.aInviteReward[i].iNeedComplete);
					}
					GUI.Label(new Rect(this.guiRes.rects[29].x + offsetX, this.guiRes.rects[29].y + rowY, this.guiRes.rects[29].width, this.guiRes.rects[29].height), progressText, CommonText.str20middleStyles[0]);
					Rect rewardRect = new Rect(this.guiRes.rects[48].x + offsetX, this.guiRes.rects[48].y + rowY, this.guiRes.rects[48].width, this.guiRes.rects[48].height);
					Rect position = new Rect(this.guiRes.rects[12].x + offsetX, this.guiRes.rects[12].y + rowY, this.guiRes.rects[12].width, this.guiRes.rects[12].height);
					if (DailyLoginManager.aInviteReward[i].aRewards != null && DailyLoginManager.aInviteReward[i].aRewards.Length > 0)
					{
						for (int j = 0; j < DailyLoginManager.aInviteReward[i].aRewards.Length; j++)
						{
							if (!(DailyLoginManager.aInviteReward[i].aRewards[j] == null))
							{
								// Reward icons in a tier sit side by side, each shifted right by
								// one rects[19] width per index.
								float iconX = j * this.guiRes.rects[19].width;
								Graphics.DrawRewardInfo(new Rect(rewardRect.x + iconX, rewardRect.y, rewardRect.width, rewardRect.height), DailyLoginManager.aInviteReward[i].aRewards[j], false);
								// An invisible button covers each icon. A press counts only when
								// the reward slider reports IsClick.
								if (GUI.Button(new Rect(rewardRect.x + iconX, rewardRect.y, rewardRect.width, rewardRect.height), string.Empty, CommonStyle.rectEmptyButtonStyle) && this.sliderControl_Reward.IsClick)
								{
									this.selectReward = DailyLoginManager.aInviteReward[i].aRewards[j];
									this.GUIEvent(1);
								}
							}
						}
						// iFlag picks the claim cell: 0 draws a grayed label, 1 an active button
						// that sends event 0 with the tier's iBianHao, and 2 a grayed, unclickable
						// claim label. IsHaveRewardToGet treats only 1 as claimable.
						if (DailyLoginManager.aInviteReward[i].iFlag == 0)
						{
							Graphics.DrawGrayTexture(new Rect(this.guiRes.rects[53].x + offsetX, this.guiRes.rects[53].y + rowY, this.guiRes.rects[53].width, this.guiRes.rects[53].height), CommonStyle.buttonStyle.normal.background);
							MyGUI.Label(new Rect(this.guiRes.rects[53].x + offsetX, this.guiRes.rects[53].y + rowY, this.guiRes.rects[53].width, this.guiRes.rects[53].height), S._("已领取"), CommonText.str24middleStyles[10], 1f, default(Color));
						}
						else if (DailyLoginManager.aInviteReward[i].iFlag == 1)
						{
							if (MyGUI.Button(new Rect(this.guiRes.rects[53].x + offsetX, this.guiRes.rects[53].y + rowY, this.guiRes.rects[53].width, this.guiRes.rects[53].height), S._("领取"), CommonStyle.buttonStyle, CommonText.outLineColors[1]) && this.sliderControl_Reward.IsClick)
							{
								this.iSelectBianHao = DailyLoginManager.aInviteReward[i].iBianHao;
								this.GUIEvent(0);
							}
						}
						else if (DailyLoginManager.aInviteReward[i].iFlag == 2)
						{
							Graphics.DrawGrayTexture(new Rect(this.guiRes.rects[53].x + offsetX, this.guiRes.rects[53].y + rowY, this.guiRes.rects[53].width, this.guiRes.rects[53].height), CommonStyle.buttonStyle.normal.background);
							MyGUI.Label(new Rect(this.guiRes.rects[53].x + offsetX, this.guiRes.rects[53].y + rowY, this.guiRes.rects[53].width, this.guiRes.rects[53].height), S._("领取"), CommonText.str24middleStyles[10], 1f, default(Color));
						}
					}
				}
			}
		}
		GUI.EndGroup();
		GUI.EndGroup();
		GUI.DrawTexture(this.guiRes.rects[7], this.guiRes.images[7]);
		if (this.sliderControl_Reward.IsNeedDrawBar)
		{
			GUI.Label(this.sliderControl_Reward.SliderBarRect(), string.Empty, CommonStyle.sliderBarStyle);
		}
		// The invite-code entry panel appears only while the code reward has iFlag 1 and the
		// player's level is at most iLimitInviteLevel.
		if (DailyLoginManager.InputCodeReward != null && DailyLoginManager.InputCodeReward.iFlag == 1 && PlayerManager.player.iLevel <= DailyLoginManager.iLimitInviteLevel)
		{
			GUI.DrawTexture(this.guiRes.rects[20], this.guiRes.images[48]);
			Graphics.DrawShockTexture(this.guiRes.rects[21], this.guiRes.images[21], 1.5f, 10f);
			if (GUI.Button(this.guiRes.rects[20], string.Empty, CommonStyle.rectEmptyButtonStyle))
			{
				this.GUIEvent(2);
			}
			MyGUI.Label(this.guiRes.rects[26], S._("受邀奖励"), CommonText.str20leftStyles[10], 1f, default(Color));
			Graphics.DrawTextureWithPixBorder(this.guiRes.rects[15], this.guiRes.images[15], 10);
			// The placeholder is drawn first, so the transparent-styled text area drawn over the
			// same rect shows it while the code is empty.
			if (this.strInputCode == string.Empty)
			{
				GUI.Label(this.guiRes.rects[27], S._("输入好友邀请码"), CommonText.str18middleStyles[9]);
			}
			// The code is editable, up to 12 characters, only while the screen has focus;
			// otherwise it is drawn as a read-only label.
			if (this.gdata.isFocus)
			{
				this.strInputCode = GUI.TextArea(this.guiRes.rects[27], this.strInputCode, 12, CommonText.str18middleStyles[0]);
			}
			else
			{
				GUI.Label(this.guiRes.rects[27], this.strInputCode, CommonText.str18middleStyles[0]);
			}
			if (MyGUI.Button(this.guiRes.rects[17], S._("接受邀请"), CommonStyle.buttonStyle26, default(Color)))
			{
				this.GUIEvent(3);
			}
		}
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[23], this.guiRes.images[6], 30);
		GUI.DrawTexture(this.guiRes.rects[40], this.guiRes.images[55]);
		MyGUI.Label(this.guiRes.rects[28], S._("我的邀请码"), CommonText.str22middleStyles[0], 1f, default(Color));
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[156], this.guiRes.images[15], 10);
		GUI.Label(this.guiRes.rects[30], string.Empty + DailyLoginManager.strMyInviteCode, CommonText.str18middleStyles[1]);
		if (MyGUI.Button(this.guiRes.rects[42], S._("邀请好友"), CommonStyle.buttonStyle26, default(Color)))
		{
			this.GUIEvent(4);
		}
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[22], this.guiRes.images[6], 50);
		GUI.DrawTexture(this.guiRes.rects[1], this.guiRes.images[55]);
		MyGUI.Label(this.guiRes.rects[32], S._("已邀请的好友"), CommonText.str22middleStyles[0], 1f, default(Color));
		// The friend section's frame and title are always drawn, but the list, its viewport frame
		// and scroll bar appear only when the friend list exists. Row positions are computed as
		// for the reward list.
		if (DailyLoginManager.listInviteFriends != null)
		{
			GUI.BeginGroup(this.guiRes.rects[38]);
			GUI.BeginGroup(new Rect(0f, this.fSliderY_Friend, this.guiRes.rects[38].width, this.fTotalHeight_Friend));
			for (int k = 0; k < DailyLoginManager.listInviteFriends.Count; k++)
			{
				float offsetX = -this.guiRes.rects[38].x;
				float rowY = k * this.guiRes.rects[18].height - this.guiRes.rects[38].y;
				if (DailyLoginManager.listInviteFriends[k] != null)
				{
					GUI.DrawTexture(new Rect(this.guiRes.rects[43].x + offsetX, this.guiRes.rects[43].y + rowY, this.guiRes.rects[43].width, this.guiRes.rects[43].height), this.guiRes.images[43]);
					int iPropfession = DailyLoginManager.listInviteFriends[k].iPropfession;
					// The profession value indexes CommonIcon.ProfessorIcon directly.
					GUI.DrawTexture(new Rect(this.guiRes.rects[14].x + offsetX, this.guiRes.rects[14].y + rowY, this.guiRes.rects[14].width, this.guiRes.rects[14].height), CommonIcon.ProfessorIcon[iPropfession]);
					GUI.Label(new Rect(this.guiRes.rects[33].x + offsetX, this.guiRes.rects[33].y + rowY, this.guiRes.rects[33].width, this.guiRes.rects[33].height), DailyLoginManager.listInviteFriends[k].strName, CommonText.str20middleStyles[10]);
					GUI.Label(new Rect(this.guiRes.rects[34].x + offsetX, this.guiRes.rects[34].y + rowY, this.guiRes.rects[34].width, this.guiRes.rects[34].height), "Lv." + DailyLoginManager.listInviteFriends[k].iLevel, CommonText.str16middleStyles[10]);
					// The whole row background acts as a button that needs the friend slider's
					// IsClick. It stores the friend's player id for event 10.
					if (GUI.Button(new Rect(this.guiRes.rects[43].x + offsetX, this.guiRes.rects[43].y + rowY, this.guiRes.rects[43].width, this.guiRes.rects[43].height), string.Empty, CommonStyle.rectEmptyButtonStyle) && this.sliderControl_Friend.IsClick)
					{
						this.iSelectFriendID = DailyLoginManager.listInviteFriends[k].iPlayerId;
						this.GUIEvent(10);
					}
				}
			}
			GUI.EndGroup();
			GUI.EndGroup();
			GUI.DrawTexture(this.guiRes.rects[13], this.guiRes.images[7]);
			if (this.sliderControl_Friend.IsNeedDrawBar)
			{
				GUI.Label(this.sliderControl_Friend.SliderBarRect(), string.Empty, CommonStyle.sliderBarStyle);
			}
		}
		GUI.enabled = enabled;
		// The overlay draws after GUI.enabled is restored, so its three buttons (events 5–7) stay
		// clickable while the rest is disabled.
		if (this.isShowDes)
		{
			Graphics.DrawTextureWithPixBorder(this.guiRes.rects[24], this.guiRes.images[24], 80);
			GUI.DrawTexture(this.guiRes.rects[35], this.guiRes.images[35]);
			GUI.Label(this.guiRes.rects[39], S._("邀请好友"), CommonText.str24middleStyles[0]);
			GUI.DrawTexture(this.guiRes.rects[56], this.guiRes.images[6]);
			GUI.DrawTexture(this.guiRes.rects[44], this.guiRes.images[44]);
			if (GUI.Button(this.guiRes.rects[56], string.Empty, CommonStyle.rectEmptyButtonStyle))
			{
				this.GUIEvent(5);
			}
			GUI.DrawTexture(this.guiRes.rects[57], this.guiRes.images[6]);
			GUI.DrawTexture(this.guiRes.rects[50], this.guiRes.images[50]);
			if (GUI.Button(this.guiRes.rects[57], string.Empty, CommonStyle.rectEmptyButtonStyle))
			{
				this.GUIEvent(6);
			}
			GUI.DrawTexture(this.guiRes.rects[58], this.guiRes.images[6]);
			GUI.DrawTexture(this.guiRes.rects[51], this.guiRes.images[51]);
			if (GUI.Button(this.guiRes.rects[58], string.Empty, CommonStyle.rectEmptyButtonStyle))
			{
				this.GUIEvent(7);
			}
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
		return this.gdata;
	}
	/// <summary>
	/// Event codes: 0 claims a tier, 1 views a reward, 2 lists the invite-code rewards, 3 submits
	/// the typed code, 4 closes all GUIs and calls PrintScreen at full screen size, 5–7 come from
	/// the overlay, and 10 requests a friend's data. The event type is recorded on the GUI manager
	/// before the focus and input-state check, so it is stored even when the click is then ignored.
	/// </summary>
	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;
		if (!this.gdata.isFocus || !Control.inputManager.GetState())
		{
			return;
		}
		Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
		if (eventType == 0)
		{
			// Uses the tier id that ShowArea stored just before raising event 0.
			Control.dailyLoginManager.GetInviteReward(true, this.iSelectBianHao, null);
		}
		else if (eventType == 1)
		{
			Control.packageManager.ViewReward(this.selectReward);
		}
		else if (eventType == 2)
		{
			if (DailyLoginManager.InputCodeReward != null && DailyLoginManager.InputCodeReward.aRewards != null)
			{
				Control.guiManager.OpenGUI(new ViewMultipleRewardGUI(DailyLoginManager.InputCodeReward.aRewards, S._("接受邀请奖励")));
			}
		}
		else if (eventType == 3)
		{
			// An empty code opens a two-second tip instead of sending a request.
			if (this.strInputCode == string.Empty)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("请输入好友的邀请码！"), CommonText.textColors[7], false));
			}
			else
			{
				Control.dailyLoginManager.InputInviteCode(true, this.strInputCode, null);
			}
		}
		else if (eventType == 4)
		{
			Control.guiManager.CloseAllGUI();
			Control.inputManager.PrintScreen(Screen.width, Screen.height, 0, 0, true, true);
		}
		else
		{
			// Overlay buttons only play the click sound; no action follows.
			if (eventType == 5 || eventType == 6 || eventType == 7)
			{
				return;
			}
			if (eventType == 10)
			{
				Control.playerManager.RequestOtherPlayerData(true, this.iSelectFriendID, null);
			}
		}
	}
	/// <summary>
	/// Focus is also passed to both sliders so they react to input only when the screen does.
	/// </summary>
	public void SetFoucs(bool ok)
	{
		this.gdata.isFocus = ok;
		if (this.sliderControl_Reward != null)
		{
			this.sliderControl_Reward.SetFoucs(ok);
		}
		if (this.sliderControl_Friend != null)
		{
			this.sliderControl_Friend.SetFoucs(ok);
		}
	}
	/// <summary>
	/// Reports true as soon as any non-null tier has iFlag 1, the state that shows an active claim
	/// button; a null or empty array gives false.
	/// </summary>
	public bool IsHaveRewardToGet()
	{
		if (DailyLoginManager.aInviteReward != null)
		{
			for (int i = 0; i < DailyLoginManager.aInviteReward.Length; i++)
			{
				if (DailyLoginManager.aInviteReward[i] != null && DailyLoginManager.aInviteReward[i].iFlag == 1)
				{
					return true;
				}
			}
		}
		return false;
	}
}

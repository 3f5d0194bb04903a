/*
 * Runs a tabbed reward window whose tabs are chosen at Init from availability flags and whose body
 * is one of seven child panels. Init fills dicSonGUIIndex with a contiguous tab index for each
 * shown panel and creates every child panel whether or not it has a tab. Action and Draw forward
 * input and painting only to the panel in iSelectSonType. Each frame, MainWindow compares the
 * grid's selection with iShowIndex and hands any change to GUIEvent(1), which maps the index back
 * to a panel type. Init must run before Open, Draw or SetGUIResourceList, since it creates gdata
 * and guiRes, and Close releases both.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class RewardMainGUI : IGUI
{
	private GUIResource guiRes;

	private GuiData gdata;

	private Rect rectCloseWindow;

	private string[] selectStrings;

	private Rect rectGrid;

	/// <summary>
	/// Index of the tab whose panel is shown; iSelectIndex is what the grid returns this frame, and
	/// a difference between them signals a tab switch.
	/// </summary>
	private int iShowIndex;

	private int iSelectIndex;

	/// <summary>
	/// Panel that receives Action and Draw. It starts as the constructor's argument even when that
	/// panel has no tab.
	/// </summary>
	private RewardMainGUI.enumSonGUIType iSelectSonType;

	public RewardOnLineGUI rewardOnLineGUI;

	public RewardDailySignGUI rewardDailySignGUI;

	public RewardInviteGUI rewardInviteGUI;

	public RewardSevenDayGUI rewardSevenDayGUI;

	public RewardCDKEYGUI rewardCDKEYGUI;

	public ResourceGUI resourceGUI;

	public RewardVIPGUI rewardVIPGUI;

	/// <summary>
	/// Maps each shown panel to its tab position. Values run 0, 1, 2… with no gaps, so each index
	/// matches at most one key.
	/// </summary>
	private Dictionary<RewardMainGUI.enumSonGUIType, int> dicSonGUIIndex = new Dictionary<RewardMainGUI.enumSonGUIType, int>();

	/// <summary>
	/// Area taken from the layout resource for child panels to use, valid only while guiRes exists.
	/// </summary>
	public Rect SonGUIRect
	{
		get
		{
			return this.guiRes.rects[12];
		}
	}

	public RewardMainGUI(RewardMainGUI.enumSonGUIType type = RewardMainGUI.enumSonGUIType.T_rewardDailySign)
	{
		this.iSelectSonType = type;
	}

	/// <summary>
	/// Opens every child that exists. After Init that is all seven, including those with no tab.
	/// </summary>
	private void OpenSonGUI()
	{
		if (this.rewardOnLineGUI != null)
		{
			this.rewardOnLineGUI.Open();
		}
		if (this.rewardInviteGUI != null)
		{
			this.rewardInviteGUI.Open();
		}
		if (this.rewardCDKEYGUI != null)
		{
			this.rewardCDKEYGUI.Open();
		}
		if (this.rewardDailySignGUI != null)
		{
			this.rewardDailySignGUI.Open();
		}
		if (this.rewardSevenDayGUI != null)
		{
			this.rewardSevenDayGUI.Open();
		}
		if (this.resourceGUI != null)
		{
			this.resourceGUI.Open();
		}
		if (this.rewardVIPGUI != null)
		{
			this.rewardVIPGUI.Open();
		}
	}

	/// <summary>
	/// Each child gets this window's GuiData, so this must run after Init creates gdata.
	/// </summary>
	private void InitSonGUI()
	{
		this.rewardOnLineGUI = new RewardOnLineGUI(this.GetGUIData());
		this.rewardOnLineGUI.Init();
		this.rewardInviteGUI = new RewardInviteGUI(this.GetGUIData());
		this.rewardInviteGUI.Init();
		this.rewardCDKEYGUI = new RewardCDKEYGUI(this.GetGUIData());
		this.rewardCDKEYGUI.Init();
		this.rewardDailySignGUI = new RewardDailySignGUI(this.GetGUIData());
		this.rewardDailySignGUI.Init();
		this.rewardSevenDayGUI = new RewardSevenDayGUI(this.GetGUIData());
		this.rewardSevenDayGUI.Init();
		this.resourceGUI = new ResourceGUI(this.GetGUIData());
		this.resourceGUI.Init();
		this.rewardVIPGUI = new RewardVIPGUI(this.GetGUIData());
		this.rewardVIPGUI.Init();
	}

	/// <summary>
	/// Closes each child and nulls the field, so a later Open, Action or Draw skips them.
	/// </summary>
	private void FreeSonGUI()
	{
		if (this.rewardOnLineGUI != null)
		{
			this.rewardOnLineGUI.Close();
			this.rewardOnLineGUI = null;
		}
		if (this.rewardInviteGUI != null)
		{
			this.rewardInviteGUI.Close();
			this.rewardInviteGUI = null;
		}
		if (this.rewardCDKEYGUI != null)
		{
			this.rewardCDKEYGUI.Close();
			this.rewardCDKEYGUI = null;
		}
		if (this.rewardDailySignGUI != null)
		{
			this.rewardDailySignGUI.Close();
			this.rewardDailySignGUI = null;
		}
		if (this.rewardSevenDayGUI != null)
		{
			this.rewardSevenDayGUI.Close();
			this.rewardSevenDayGUI = null;
		}
		if (this.resourceGUI != null)
		{
			this.resourceGUI.Close();
			this.resourceGUI = null;
		}
		if (this.rewardVIPGUI != null)
		{
			this.rewardVIPGUI.Close();
			this.rewardVIPGUI = null;
		}
	}

	/// <summary>
	/// A type with no matching case or a null panel does nothing.
	/// </summary>
	private void ActionSonGUI(RewardMainGUI.enumSonGUIType type)
	{
		switch (type)
		{
		case RewardMainGUI.enumSonGUIType.T_rewardOnline:
			if (this.rewardOnLineGUI != null)
			{
				this.rewardOnLineGUI.Action();
			}
			break;
		case RewardMainGUI.enumSonGUIType.T_rewardDailySign:
			if (this.rewardDailySignGUI != null)
			{
				this.rewardDailySignGUI.Action();
			}
			break;
		case RewardMainGUI.enumSonGUIType.T_rewardSevenDay:
			if (this.rewardSevenDayGUI != null)
			{
				this.rewardSevenDayGUI.Action();
			}
			break;
		case RewardMainGUI.enumSonGUIType.T_rewardInvite:
			if (this.rewardInviteGUI != null)
			{
				this.rewardInviteGUI.Action();
			}
			break;
		case RewardMainGUI.enumSonGUIType.T_rewardCDKEY:
			if (this.rewardCDKEYGUI != null)
			{
				this.rewardCDKEYGUI.Action();
			}
			break;
		case RewardMainGUI.enumSonGUIType.T_rewardResource:
			if (this.resourceGUI != null)
			{
				this.resourceGUI.Action();
			}
			break;
		case RewardMainGUI.enumSonGUIType.T_rewardVIP:
			if (this.rewardVIPGUI != null)
			{
				this.rewardVIPGUI.Action();
			}
			break;
		}
	}

	private void DrawSonGUI(RewardMainGUI.enumSonGUIType type)
	{
		switch (type)
		{
		case RewardMainGUI.enumSonGUIType.T_rewardOnline:
			if (this.rewardOnLineGUI != null)
			{
				this.rewardOnLineGUI.Draw();
			}
			break;
		case RewardMainGUI.enumSonGUIType.T_rewardDailySign:
			if (this.rewardDailySignGUI != null)
			{
				this.rewardDailySignGUI.Draw();
			}
			break;
		case RewardMainGUI.enumSonGUIType.T_rewardSevenDay:
			if (this.rewardSevenDayGUI != null)
			{
				this.rewardSevenDayGUI.Draw();
			}
			break;
		case RewardMainGUI.enumSonGUIType.T_rewardInvite:
			if (this.rewardInviteGUI != null)
			{
				this.rewardInviteGUI.Draw();
			}
			break;
		case RewardMainGUI.enumSonGUIType.T_rewardCDKEY:
			if (this.rewardCDKEYGUI != null)
			{
				this.rewardCDKEYGUI.Draw();
			}
			break;
		case RewardMainGUI.enumSonGUIType.T_rewardResource:
			if (this.resourceGUI != null)
			{
				this.resourceGUI.Draw();
			}
			break;
		case RewardMainGUI.enumSonGUIType.T_rewardVIP:
			if (this.rewardVIPGUI != null)
			{
				this.rewardVIPGUI.Draw();
			}
			break;
		}
	}

	/// <summary>
	/// Keeps every child's focus in step with the window, including panels that are not visible.
	/// </summary>
	private void SetSonGUIFoucs(bool ok)
	{
		if (this.rewardOnLineGUI != null)
		{
			this.rewardOnLineGUI.SetFoucs(ok);
		}
		if (this.rewardInviteGUI != null)
		{
			this.rewardInviteGUI.SetFoucs(ok);
		}
		if (this.rewardCDKEYGUI != null)
		{
			this.rewardCDKEYGUI.SetFoucs(ok);
		}
		if (this.rewardDailySignGUI != null)
		{
			this.rewardDailySignGUI.SetFoucs(ok);
		}
		if (this.rewardSevenDayGUI != null)
		{
			this.rewardSevenDayGUI.SetFoucs(ok);
		}
		if (this.resourceGUI != null)
		{
			this.resourceGUI.SetFoucs(ok);
		}
		if (this.rewardVIPGUI != null)
		{
			this.rewardVIPGUI.SetFoucs(ok);
		}
	}

	/// <summary>
	/// Adds guiRes to the manager's list; before Init, guiRes is null.
	/// </summary>
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(this.guiRes);
	}

	/// <summary>
	/// Selects a tab directly. If the type has no tab, both indices fall back to 0 but
	/// iSelectSonType keeps its previous value.
	/// </summary>
	public void SetShowRewardType(RewardMainGUI.enumSonGUIType iType)
	{
		if (this.dicSonGUIIndex.ContainsKey(iType))
		{
			this.iSelectIndex = this.dicSonGUIIndex[iType];
			this.iShowIndex = this.dicSonGUIIndex[iType];
			this.iSelectSonType = iType;
		}
		else
		{
			this.iSelectIndex = 0;
			this.iShowIndex = 0;
		}
	}

	/// <summary>
	/// Shows the window, plays the open sound and opens the children; gdata must already exist.
	/// </summary>
	public void Open()
	{
		this.gdata.isShow = true;
		Control.audioManager.PlaySound("yx_ui_chuangkou2", 0f, 0f);
		this.OpenSonGUI();
	}

	/// <summary>
	/// Closing frees everything, so the window needs a new Init before reuse.
	/// </summary>
	public void Close()
	{
		this.Free();
	}

	public void Init()
	{
		this.gdata = new GuiData();
		this.gdata.isShow = false;
		this.gdata.id = GUIDef.GUI_RewardMainGUI;
		this.gdata.isShowBlack = true;
		// The layout resource supplies the window position, size and the rect and image tables
		// used below.
		this.guiRes = new GUIResource("RewardMainGUI", true, -1, -1);
		this.gdata.x = (int)this.guiRes.ox;
		this.gdata.y = (int)this.guiRes.oy;
		this.gdata.width = this.guiRes.width;
		this.gdata.height = this.guiRes.height;
		// The window's full bounds, used by Action so a click outside the window closes it.
		this.rectCloseWindow = new Rect((float)this.gdata.x, (float)this.gdata.y, (float)this.gdata.width, (float)this.gdata.height);
		bool isNeedShowDailySin = Control.dailyLoginManager.IsNeedShowDailySin;
		bool isNeedShowOnLineSin = Control.dailyLoginManager.IsNeedShowOnLineSin;
		bool isNeedShowSevenDayReward = Control.dailyLoginManager.IsNeedShowSevenDayReward;
		bool isNeedShowCDKeyReward = Control.dailyLoginManager.IsNeedShowCDKeyReward;
		bool isInviteEnabled = Utils.CheckEnable(1);
		bool hasVipRewardToGet = VIPManager.iCanGetRewardCount > 0;
		bool isResourceEnabled = Utils.CheckEnable(2);
		// The order of the blocks below fixes the tab order: daily sign, online, seven day,
		// invite, CDKEY, VIP, resource. This differs from the enum order. For example, if only
		// daily sign and VIP are shown, they get indices 0 and 1.
		int tabCount = 0;
		List<string> tabNames = new List<string>();
		if (isNeedShowDailySin)
		{
			// Dictionary.Add throws on a key that is already present, so Init may run only once
			// per instance.
			this.dicSonGUIIndex.Add(RewardMainGUI.enumSonGUIType.T_rewardDailySign, tabCount);
			tabNames.Add(S._("签到"));
			tabCount++;
		}
		if (isNeedShowOnLineSin)
		{
			this.dicSonGUIIndex.Add(RewardMainGUI.enumSonGUIType.T_rewardOnline, tabCount);
			tabNames.Add(S._("在线"));
			tabCount++;
		}
		if (isNeedShowSevenDayReward)
		{
			this.dicSonGUIIndex.Add(RewardMainGUI.enumSonGUIType.T_rewardSevenDay, tabCount);
			tabNames.Add(S._("七日"));
			tabCount++;
		}
		if (isInviteEnabled)
		{
			this.dicSonGUIIndex.Add(RewardMainGUI.enumSonGUIType.T_rewardInvite, tabCount);
			tabNames.Add(S._("邀请"));
			tabCount++;
		}
		if (isNeedShowCDKeyReward)
		{
			this.dicSonGUIIndex.Add(RewardMainGUI.enumSonGUIType.T_rewardCDKEY, tabCount);
			tabNames.Add(S._("兑换"));
			tabCount++;
		}
		if (hasVipRewardToGet)
		{
			this.dicSonGUIIndex.Add(RewardMainGUI.enumSonGUIType.T_rewardVIP, tabCount);
			tabNames.Add(S._("VIP"));
			tabCount++;
		}
		if (isResourceEnabled)
		{
			this.dicSonGUIIndex.Add(RewardMainGUI.enumSonGUIType.T_rewardResource, tabCount);
			tabNames.Add(S._("资源"));
			tabCount++;
		}
		// The grid is as wide as one tab rect times the tab count. With 3 tabs of width 120 it is
		// 360 wide; with none it is 0 wide.
		this.rectGrid = new Rect(this.guiRes.rects[39].x, this.guiRes.rects[39].y, this.guiRes.rects[39].width * tabCount, this.guiRes.rects[39].height);
		if (tabNames.Count > 0)
		{
			this.selectStrings = new string[tabNames.Count];
			for (int i = 0; i < tabNames.Count; i++)
			{
				this.selectStrings[i] = tabNames[i];
			}
		}
		else
		{
			// With no tabs, the grid still gets one placeholder entry so that it is never handed
			// an empty array.
			this.selectStrings = new string[]
			{
				"error"
			};
		}
		this.InitSonGUI();
		// Starts loading invite rewards early if the invite tab exists and nothing is cached yet.
		if (isInviteEnabled && (DailyLoginManager.aInviteReward == null || DailyLoginManager.aInviteReward.Length <= 0))
		{
			Control.dailyLoginManager.InitInviteReward(true, null);
		}
	}

	/// <summary>
	/// Frees the layout resource and drops gdata, after which Draw and Action skip their
	/// gdata-guarded work.
	/// </summary>
	private void Free()
	{
		if (this.guiRes != null)
		{
			this.guiRes.Free();
			this.guiRes = null;
		}
		this.gdata = null;
		this.FreeSonGUI();
		Graphics.FreeFlyIconAndString();
	}

	/// <summary>
	/// A left click outside the window first hides an open invite description. Only a later outside
	/// click tries to close the window. Clicks inside, or frames without a click, go to the
	/// selected panel.
	/// </summary>
	public void Action()
	{
		if (this.gdata != null && this.gdata.isFocus && Control.inputManager.GetMouseButtonDown(0))
		{
			Vector2 scaledScreenMousePosition = Control.inputManager.ScaledScreenMousePosition;
			if (!this.rectCloseWindow.Contains(scaledScreenMousePosition))
			{
				if (this.rewardInviteGUI != null && this.rewardInviteGUI.isShowDes)
				{
					this.rewardInviteGUI.isShowDes = false;
					return;
				}
				this.GUIEvent(0);
				return;
			}
		}
		this.ActionSonGUI(this.iSelectSonType);
	}

	/// <summary>
	/// Everything is drawn inside a group at the window's position, so the rects in MainWindow are
	/// relative to the window.
	/// </summary>
	public void Draw()
	{
		if (this.gdata != null && this.gdata.isShow)
		{
			GUI.BeginGroup(new Rect((float)this.gdata.x, (float)this.gdata.y, (float)this.gdata.width, (float)this.gdata.height));
			this.MainWindow(this.gdata.id);
			GUI.EndGroup();
		}
	}

	private void MainWindow(int windowID)
	{
		GUI.DrawTexture(this.guiRes.rects[153], this.guiRes.images[153]);
		GUI.DrawTexture(this.guiRes.rects[49], this.guiRes.images[49]);
		MyGUI.Label(this.guiRes.rects[65], S._("奖励"), CommonText.str30middleStyles[0], 1f, default(Color));
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[2], this.guiRes.images[2], 20);
		// Disables the tab grid while the window lacks focus or input is blocked, then restores
		// the previous GUI.enabled so later drawing is unaffected.
		bool enabled = GUI.enabled;
		if (this.gdata != null)
		{
			GUI.enabled = (enabled && this.gdata.isFocus && Control.inputManager.GetState());
		}
		this.iSelectIndex = MyGUI.SelectionGrid(this.rectGrid, this.iSelectIndex, this.selectStrings, this.selectStrings.Length, CommonStyle.selectionGridDownStyle, CommonText.outLineColors[1]);
		GUI.enabled = enabled;
		// A new selection is committed through GUIEvent(1), which updates iShowIndex. Until then,
		// the old panel is still drawn this frame.
		if (this.iSelectIndex != this.iShowIndex)
		{
			this.GUIEvent(1);
		}
		foreach (KeyValuePair<RewardMainGUI.enumSonGUIType, int> current in this.dicSonGUIIndex)
		{
			// Badges move right by one tab width per index. With a tab width of 120, the badge for
			// index 2 sits 240 right of rect 53.
			float badgeX = current.Value * this.guiRes.rects[39].width;
			Rect badgeRect = new Rect(this.guiRes.rects[53].x + badgeX, this.guiRes.rects[53].y, this.guiRes.rects[53].width, this.guiRes.rects[53].height);
			// Only daily sign, online, seven day, invite and VIP show a count badge, and only when
			// their count is positive. CDKEY and resource show none.
			if (current.Key == RewardMainGUI.enumSonGUIType.T_rewardDailySign)
			{
				if (DailyLoginManager.isDailySignCanGetReward > 0)
				{
					GUI.DrawTexture(badgeRect, this.guiRes.images[53]);
					MyGUI.Label(badgeRect, DailyLoginManager.isDailySignCanGetReward.ToString(), CommonText.str18middleStyles[12], 1f, default(Color));
				}
			}
			else if (current.Key == RewardMainGUI.enumSonGUIType.T_rewardOnline)
			{
				if (DailyLoginManager.isOnLineCanGetReward > 0)
				{
					GUI.DrawTexture(badgeRect, this.guiRes.images[53]);
					MyGUI.Label(badgeRect, DailyLoginManager.isOnLineCanGetReward.ToString(), CommonText.str18middleStyles[12], 1f, default(Color));
				}
			}
			else if (current.Key == RewardMainGUI.enumSonGUIType.T_rewardSevenDay)
			{
				if (DailyLoginManager.isSevenDayCanGetReward > 0)
				{
					GUI.DrawTexture(badgeRect, this.guiRes.images[53]);
					MyGUI.Label(badgeRect, DailyLoginManager.isSevenDayCanGetReward.ToString(), CommonText.str18middleStyles[12], 1f, default(Color));
				}
			}
			else if (current.Key == RewardMainGUI.enumSonGUIType.T_rewardInvite)
			{
				if (DailyLoginManager.isInviteCanGetReward > 0)
				{
					GUI.DrawTexture(badgeRect, this.guiRes.images[53]);
					MyGUI.Label(badgeRect, DailyLoginManager.isInviteCanGetReward.ToString(), CommonText.str18middleStyles[12], 1f, default(Color));
				}
			}
			else if (current.Key == RewardMainGUI.enumSonGUIType.T_rewardVIP && VIPManager.iCanGetRewardCount > 0)
			{
				GUI.DrawTexture(badgeRect, this.guiRes.images[53]);
				MyGUI.Label(badgeRect, VIPManager.iCanGetRewardCount.ToString(), CommonText.str18middleStyles[12], 1f, default(Color));
			}
		}
		// Drawn after the grid and badges, so the panel is painted over them.
		this.DrawSonGUI(this.iSelectSonType);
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

	public void GUIEvent(int eventType)
	{
		// The event type is recorded with the manager even when focus or input state causes an
		// early return.
		Control.guiManager.currentGUIEventType = eventType;
		if (!this.gdata.isFocus || !Control.inputManager.GetState())
		{
			return;
		}
		if (eventType == 0)
		{
			// The daily sign panel can veto closing; if that panel is absent, the window closes.
			if (this.rewardDailySignGUI == null || this.rewardDailySignGUI.CanCloseThisUI())
			{
				Control.guiManager.CloseGUI(GUIDef.GUI_RewardMainGUI);
			}
		}
		else if (eventType == 1)
		{
			Control.audioManager.PlaySound("yx_ui_tabqiehuan", 0f, 0f);
			this.iShowIndex = this.iSelectIndex;
			// Looks up the panel for the new index. If no value matches, iSelectSonType keeps its
			// old panel.
			foreach (KeyValuePair<RewardMainGUI.enumSonGUIType, int> current in this.dicSonGUIIndex)
			{
				if (current.Value == this.iShowIndex)
				{
					this.iSelectSonType = current.Key;
					break;
				}
			}
			if (this.iSelectSonType == RewardMainGUI.enumSonGUIType.T_rewardInvite)
			{
				// Invite rewards that are already loaded refresh the panel. Otherwise a load is
				// requested and the panel is not refreshed here.
				if (DailyLoginManager.aInviteReward != null && DailyLoginManager.aInviteReward.Length > 0)
				{
					if (this.rewardInviteGUI != null)
					{
						this.rewardInviteGUI.InitToShow();
					}
				}
				else
				{
					Control.dailyLoginManager.InitInviteReward(true, null);
				}
			}
			else if (this.iSelectSonType == RewardMainGUI.enumSonGUIType.T_rewardResource)
			{
				Control.usrManager.INIT(true, null);
			}
			Graphics.FreeFlyIconAndString();
		}
	}

	/// <summary>
	/// gdata must exist, so this is valid only between Init and Close.
	/// </summary>
	public void SetFoucs(bool ok)
	{
		this.gdata.isFocus = ok;
		this.SetSonGUIFoucs(ok);
	}

	/// <summary>
	/// Identifies the child panels. Tab positions come from Init, not from these values.
	/// </summary>
	public enum enumSonGUIType
	{
		T_rewardDailySign,
		T_rewardOnline,
		T_rewardSevenDay,
		T_rewardInvite,
		T_rewardCDKEY,
		T_rewardResource,
		T_rewardVIP
	}
}

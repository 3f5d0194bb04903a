// GUI event ids: what a window passes to its own GUIEvent(int) and tests in it.

// BaGuaFuBenGUI 事件
public enum BaGuaFuBenGUIEventType
{
	/// <summary>
	/// Values 0 to 15 reach BaGuaFuBenGUI's GUIEvent(int); each refresh colour has a NoTime variant
	/// one below its normal one, for example Pink at 2 and 3.
	/// </summary>
	ClickCloseBTN = 0,
	ClickProps = 1,
	ClickNoTimeRefreshPinkBTN = 2,
	ClickRefreshPinkBTN = 3,
	ClickNoTimeRefreshGoldBTN = 4,
	ClickRefreshGoldBTN = 5,
	ClickNoTimeRefreshOrangeBTN = 6,
	ClickRefreshOrangeBTN = 7,
	ClickNoTimeRefreshPurpleBTN = 8,
	ClickRefreshPurpleBTN = 9,
	ClickNoTimeFreeRefreshBTN = 10,
	ClickFreeRefreshBTN = 11,
	ClickNoTimeRefreshWhiteBTN = 12,
	ClickRefreshWhiteBTN = 13,
	ClickSweepFuBen = 14,
	ClickChuanzhenBTN = 15,
}

// TaskGUI 事件
public enum manager_event_type
{
	/// <summary>
	/// Values run 0 to 10 without gaps.
	/// </summary>
	Manager_Gui_Close = 0,
	Manager_Gui_Close_DailyTask_Reward = 1,
	Manager_Gui_Open = 2,
	RequestFinishTask = 3,
	RequestAcceptTask = 4,
	RequestTrackTask = 5,
	FinishTask = 6,
	Manager_Compete_Detail = 7,
	Manager_Show_Update = 8,
	Manager_Task_Updated = 9,
	Manager_Show_Update_Nothing = 10,
}

// EquipExtractConfigGUI 事件
public enum EquipExtractCommand
{
	/// <summary>
	/// Values run 0 to 11; the quality selections are 8 to 11.
	/// </summary>
	CloseWindow = 0,
	UnCheckEquip = 1,
	CheckEquip = 2,
	SelectSelfProfessor = 3,
	SelectOtherProfessor = 4,
	OpenQualityWindow = 5,
	Extract = 6,
	Sell = 7,
	SelectOrange = 8,
	SelectPurple = 9,
	SelectBlue = 10,
	SelectGreen = 11,
}

// ChooseFubenGUI 事件; 点击关卡图标时调用 GUIEvent(4)
public enum ChooseFubenGUIEvent
{
	/// <summary>
	/// Values run 0 to 10 with no gaps; left/right navigation has two pairs, 3/5 and 6/7.
	/// </summary>
	SHQ_UP_CHAPTER_LIST = 0,
	RETURN_UI = 1,
	SHQ_DOWN_CHAPTER_LIST = 2,
	PV_LEFT_CHAPTER_2 = 3,
	SHOW_CHAPTER_INFO = 4,
	NEXT_RIGHT_CHAPTER_2 = 5,
	PV_LEFT_CHAPTER = 6,
	NEXT_RIGHT_CHAPTER = 7,
	CLICK_CHAPTER = 8,
	CHECK_STORE = 9,
	GET_STORE = 10,
}

// FubenInfoGUI 事件
public enum FubenInfoEvent
{
	/// <summary>
	/// Values run 0 to 10 with no gaps.
	/// </summary>
	FubenInfoEvent_OutClose = 0,
	FubenInfoEvent_IntoFuben = 1,
	FubenInfoEvent_TeamFuben = 2,
	FubenInfoEvent_MopUp = 3,
	FubenInfoEvent_NoAOrTime = 4,
	FubenInfoEvent_BuyTime = 5,
	FubenInfoEvent_MopUpTip = 6,
	FubenInfoEvent_Award = 7,
	FubenInfoEvent_ToLeft = 8,
	FubenInfoEvent_ToRight = 9,
	FubenInfoEvent_Back = 10,
}

// SettingGUI / ShowInfoGUI 按钮事件
public enum enumGUIButton
{
	CLOSE = 0,
	KASITUOLI = 1,
	CONTACT = 2,
	FANHUIJUESE = 3,
	SETTINGLANGUAGE = 4,
	FoundPwd = 5,
	ModifyPwd = 6,
	/// <summary>
	/// FANKUI reuses CONTACT's value 2, so the two cannot be separate switch cases, and no member
	/// has value 7; CONFIRM is 8.
	/// </summary>
	FANKUI = CONTACT, // 联系客服 opens the feedback window
	CONFIRM = 8,
}

// ArenaInspireGUI / AthleticsCreateTeamGUI / AthleticsCalcGUI 按钮事件
public enum EnumButton
{
	/// <summary>
	/// One value set serves all three windows: 0 to 6 with no gaps.
	/// </summary>
	zhanli = 0,
	xiaobuji = 1,
	zhongbuji = 2,
	dabuji = 3,
	close = 4,
	jixu = 5,
	confirm = 6,
}

// WareHouseGUI / ViewRewardGUI / ViewRewardListGUI / WeeklySaleGUI 事件
public enum EnumGUIEventType
{
	/// <summary>
	/// Values match the same-named constants in the static GUIEventType class: 0, 1, 2, 3.
	/// </summary>
	EXIT_CHILD_GUI_EVENT = 0,
	EVENT_2_GUI_EVENT = 1,
	GET_MORE = 2,
	EVENT_1_GUI_EVENT = 3,
}

// MagicWeaponGUI 按钮事件
public enum GUIComponentID
{
	/// <summary>
	/// UNKNOW is -1, below every button value.
	/// </summary>
	UNKNOW = -1,
	MAGIC_WEAPON_RETURN_MENU_BUTTON = 0,
	MAGIC_WEAPON_SHOW_MONSTER_BTN = 1,
	MAGIC_WEAPON_SKILL_UPGRADE_BTN = 2,
	MAGIC_WEAPON_SKILL_UNEQUIP_BTN = 3,
	MAGIC_WEAPON_SKILL_EQUIP_BTN = 4,
}

// ConsumedGiftGUI / ConsumedRankingGUI 事件
public enum GUI_EVENT_TYPE
{
	SHOULD_SHOW_DETAIL = 0,
	GIFT_TOKEN = 1,
}

// CollectionActivityGUI 事件
public enum GUIEVENT
{
	/// <summary>
	/// CLOSE is 3 here but 0 in WindowEvent and enumGUIButton, so each window's enum must be used
	/// with its own GUIEvent.
	/// </summary>
	VIEW_REWARD = 0,
	VIEW_PROP = 1,
	GET_AWARD = 2,
	CLOSE = 3,
}

// MultiDayPayGUI / MultipleRewardsGUI 事件
public class SortIndex
{
	/// <summary>
	/// Plain int constants, passed to GUIEvent(int) without a cast.
	/// </summary>
	public const int GUIEVENTTYPE0 = 0;
	public const int GUIEVENTTYPE1 = 1;
	public const int GUIEVENTTYPE2 = 2;
}

// SelectPetSkillGUI 事件
public enum SELECTPETSKILLGUIEvent
{
	CHOOSE_SKILLBOOK = 0,
	SELECT = 1,
	QUIT = 2,
	OBLIQUITOUS = 3,
}

// AuthenticationGUI 事件
public enum AuthenticationGUIType
{
	Cancel = 0,
	Confirm = 1,
}

// PropsDropInfoGUI 事件
public enum WindowEvent
{
	CLOSE = 0,
	SELECT_DROPINFO = 1,
}

// RankBoardGUI / RankActivityGUI 按钮事件
public enum ButtonName
{
	ACTIVITY_RULEEXPLAIN = 0,
	RANKBOARD_CLOSE = 1,
}

// SinglePayGUI 按钮事件
public enum CMD_PLAYERRECHARGE
{
	BUTTON_AWARDS_DES = 0,
	BUTTON_AWARDS = 1,
}

// FullScreenGUI 事件
public enum FullScreenGUIEvent
{
	CloseOrBackEvent = 0,
}

// GetPropMoneySpecialGUI 事件
public enum WidgetEvens
{
	CLOSE_GUI = 0,
}

// QuabeVelServiceGUI 事件
public enum QuabeVelServiceGUIEvent
{
	/// <summary>
	/// OK is 0 here, while GUIEventType.OK is 21.
	/// </summary>
	OK = 0,
}

// ShowSkillDesGUI 按钮事件
public enum CMD_HOME
{
	BUTTON_CLOSE = 0,
}

// SpiritBlessGUI 事件
public enum EnumEventType
{
	SpiritBless_1 = 0,
}

public class GUIConstant
{
	// GMMainGUI 事件
	public enum GMMainGUIEvent
	{
		/// <summary>
		/// Nested in GUIConstant, so callers write GUIConstant.GMMainGUIEvent.
		/// </summary>
		Close = 0,
		Warp = 1,
		Return = 2,
		Search = 3,
		Send = 4,
	}
}

namespace Torvania
{
	// RewardVIPGUI 事件
	public enum GUIEventType
	{
		/// <summary>
		/// Inside namespace Torvania this enum hides the global static GUIEventType class, so code
		/// there must write global::GUIEventType to reach the class.
		/// </summary>
		VIP_REWARD_CLICK_DAY = 0,
		VIP_REWARD_BUTTON_DAY = 1,
		VIP_REWARD_BUTTON_RECHARGE = 2,
		VIP_REWARD_CLICK_LEVEL = 3,
		VIP_REWARD_BUTTON_LEVEL = 4,
		VIP_BUTTON_INFO = 5,
	}
}

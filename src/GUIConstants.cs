// Window ids under the names the windows and managers use; each is the GUIDef id of that window.

public class EnumGUI
{
	/// <summary>
	/// Every constant here copies a GUIDef window id, and several names share one id:
	/// NPCBusinessInstanceID and NPC_Business, AuctionMainInstanceID and Auction,
	/// PayActivityMainGUI and sPAY_ACTIVITY_MAIN_WND.
	/// </summary>
	public const int bsGUIext_arena_jewu_inspire = GUIDef.GUI_ArenaInspire;
	public const int NPCBusinessInstanceID = GUIDef.GUI_NPCBusinessGUI;
	public const int NPC_Business = GUIDef.GUI_NPCBusinessGUI;
	public const int StoreBusiness_GUI = GUIDef.GUI_StoreBusinessGUI;
	public const int AuctionMainInstanceID = GUIDef.GUI_AuctionMainGUI;
	public const int Auction = GUIDef.GUI_AuctionMainGUI;
	public const int LuckyStore_Log = GUIDef.GUI_LuckyLogGUI;
	public const int FullscreenGUI = GUIDef.GUI_FullScreenGUI;
	public const int Player_EquipGUI = GUIDef.GUI_PlayerEquipGUI;
	public const int Player_EquipStrengGUI = GUIDef.GUI_EquipStrengthenGUI;
	public const int StonesComposeGUI = GUIDef.GUI_StonesComposeGUI;
	public const int FashionStrengthenGUI = GUIDef.GUI_FashionStrengthenGUI;
	public const int GuildTreasGUI = GUIDef.GUI_GuildTreasuryGUI;
	public const int HordeTreasGUI = GUIDef.GUI_HordeTreasureGUI;
	public const int MagicWeaponGUI = GUIDef.GUI_MagicWeaponGUI;
	public const int PetGUI = GUIDef.GUI_PetGUI;
	public const int PET_SELECT_SKILL_GUI = GUIDef.GUI_SelectPetSkillGUI;
	/// <summary>
	/// Same window id as GUIType.Mount, though the name does not say so.
	/// </summary>
	public const int PowerGUI = GUIDef.GUI_MountGUI; // 坐骑
	public const int Relive = GUIDef.GUI_ReliveGUI;
	/// <summary>
	/// MopUp opens the on-hook window, which has a different GUIDef id from EnumGuiId.HangUpGUI.
	/// </summary>
	public const int MopUp = GUIDef.GUI_OnHookGUI;
	public const int RechargeGUI = GUIDef.GUI_RechargeGUI;
	public const int PayActivityMainGUI = GUIDef.GUI_PayActivityMainGUI;
	public const int sPAY_ACTIVITY_MAIN_WND = GUIDef.GUI_PayActivityMainGUI;
	public const int bsGUIext_athletics_create_arena = GUIDef.GUI_AthleticsCreateTeamGUI;
	public const int bsGUIext_athletics_AthleticsCalcGUI = GUIDef.GUI_AthleticsCalcGUI;
}

public class GUIType
{
	/// <summary>
	/// Window ids again; FULLSCREENGUI and PLAYERATTRIBUTEGUI_SC are equal, as are BINDING and
	/// BINDTELPHONE, and PAYACTIVITY and PayActivityMainGUI.
	/// </summary>
	public const int QUESTION = GUIDef.GUI_QuestionGUI;
	public const int SHOWINFO = GUIDef.GUI_ShowInfoGUI;
	public const int SETTING = GUIDef.GUI_SystemSetupGUI;
	public const int FULLSCREENGUI = GUIDef.GUI_FullScreenGUI;
	public const int PLAYERATTRIBUTEGUI_SC = GUIDef.GUI_FullScreenGUI; // 人物属性/装备所在的全屏窗口
	public const int PLAYEREQUIPGUI = GUIDef.GUI_PlayerEquipGUI;
	/// <summary>
	/// Despite its name, BAG is the equipment strengthen window, not the package window;
	/// WindowID.WindowID_Package holds GUI_PackageGUI.
	/// </summary>
	public const int BAG = GUIDef.GUI_EquipStrengthenGUI; // GetGUIFromID: 装备强化
	public const int FASHION = GUIDef.GUI_FashionStrengthenGUI;
	public const int RAISEFORCE = GUIDef.GUI_RaiseForceGUI;
	public const int QUICKREGISTERGUI = GUIDef.GUI_QuickRegisterGUI;
	public const int QUICKENTERGAME = GUIDef.GUI_QuickEnterGameGUI;
	/// <summary>
	/// EZPLAYSERVICE resolves to GUI_QuabeVelServiceGUI, the window whose events
	/// QuabeVelServiceGUIEvent lists.
	/// </summary>
	public const int EZPLAYSERVICE = GUIDef.GUI_QuabeVelServiceGUI;
	public const int BINDING = GUIDef.GUI_BindingAccountGUI;
	public const int BINDTELPHONE = GUIDef.GUI_BindingAccountGUI;
	/// <summary>
	/// SELECTPET is the pet selection window, a different id from EnumGUI.PET_SELECT_SKILL_GUI.
	/// </summary>
	public const int SELECTPET = GUIDef.GUI_SelectPetGUI;
	public const int HEROSOUL = GUIDef.GUI_HeroSoulGUI;
	public const int VIPDesGUI = GUIDef.GUI_VIPDesGUI;
	public const int VIP = GUIDef.GUI_RewardMainGUI; // RewardVIPGUI 所在的奖励主界面
	/// <summary>
	/// VIPREWARD differs from VIP: this is the RewardVIPGUI window itself.
	/// </summary>
	public const int VIPREWARD = GUIDef.GUI_RewardVIPGUI;
	public const int TILI = GUIDef.GUI_TiLiMainGUI;
	public const int PAYACTIVITY = GUIDef.GUI_PayActivityMainGUI;
	public const int PayActivityMainGUI = GUIDef.GUI_PayActivityMainGUI;
	public const int WULINPARTYCELEBRATEGUI = GUIDef.GUI_PartyCelebrate;
	public const int Mount = GUIDef.GUI_MountGUI;
	public const int HORDEOVERVIEW = GUIDef.GUI_HordeOverViewGUI;
	/// <summary>
	/// BATTLECONFIG equals GUIEnum.BattleConfigGUI; BATTLERESULT is a separate window.
	/// </summary>
	public const int BATTLECONFIG = GUIDef.GUI_BattleConfigGUI;
	public const int BATTLERESULT = GUIDef.GUI_BattleResultGUI;
}

public class GUIEnum
{
	/// <summary>
	/// FullSrceenGUI keeps that spelling; it equals FullScreenGUI in GUIID and the other
	/// full-screen aliases.
	/// </summary>
	public const int FullSrceenGUI = GUIDef.GUI_FullScreenGUI;
	public const int EquipStrengthenGUI = GUIDef.GUI_EquipStrengthenGUI;
	public const int StonesComposeGUI = GUIDef.GUI_StonesComposeGUI;
	public const int PilotGUI = GUIDef.GUI_PilotGUI;
	public const int GuildMainGUI = GUIDef.GUI_GuildMainGUI;
	public const int GuildFlagGUI = GUIDef.GUI_GuildFlagsGUI;
	public const int BattleConfigGUI = GUIDef.GUI_BattleConfigGUI;
	/// <summary>
	/// The tournament window maps to GUI_MatchTreeGUI.
	/// </summary>
	public const int GuildTournamentGUI = GUIDef.GUI_MatchTreeGUI;
}

public class WindowID
{
	/// <summary>
	/// Window ids behind WindowID_* names; WindowID_PlayerViewEquip is the other-player equipment
	/// window, distinct from WindowID_PlayerEquip.
	/// </summary>
	public const int WindowID_FullScreen = GUIDef.GUI_FullScreenGUI;
	public const int WindowID_Package = GUIDef.GUI_PackageGUI;
	public const int WindowID_WareHouse = GUIDef.GUI_WareHouseGUI;
	public const int WindowID_PlayerEquip = GUIDef.GUI_PlayerEquipGUI;
	public const int WindowID_EquipStrengthen = GUIDef.GUI_EquipStrengthenGUI;
	public const int WindowID_EquipGem = GUIDef.GUI_StonesComposeGUI; // 宝石升级
	public const int WindowID_FashionStrengthen = GUIDef.GUI_FashionStrengthenGUI;
	public const int WindowID_PlayerViewEquip = GUIDef.GUI_OtherPlayerEquipGUI;
	public const int WindowID_PlayerAttribute = GUIDef.GUI_PlayerAttributeGUI;
	public const int WindowID_ChooseFuben = GUIDef.GUI_ChooseFubenGUI;
	public const int WindowID_FubenInfo = GUIDef.GUI_FubenInfoGUI;
	public const int WindowID_Cloud = GUIDef.GUI_CloudGUI;
	public const int WindowID_CollectionActivity = GUIDef.GUI_CollectionGUI;
	public const int WindowID_GuildRank = GUIDef.GUI_GuildRankGUI;
	public const int WindowID_GuildResponse = GUIDef.GUI_GuildResponseGUI;
}

public class EGUIWindow
{
	/// <summary>
	/// UI_CONFIRM is the question window, the same id as GUIType.QUESTION, GuiId.QuestionGUI,
	/// GUIData.QUESTION_GUI, GUIDepth.TopMost and EnumGuiIDDEFINE.QuestionGUI.
	/// </summary>
	public const int UI_CONFIRM = GUIDef.GUI_QuestionGUI;
	public const int TeamGUI = GUIDef.GUI_TeamGUI;
	/// <summary>
	/// Athletics and AthleticsName are different windows; AthleticsName equals
	/// EnumGUI.bsGUIext_athletics_create_arena.
	/// </summary>
	public const int Athletics = GUIDef.GUI_AthleticsGUI;
	public const int AthleticsName = GUIDef.GUI_AthleticsCreateTeamGUI; // 输入战队名
	public const int WindowID_WulinPartyCelebrate = GUIDef.GUI_PartyCelebrate;
	public const int WindowID_Welfare = GUIDef.GUI_WealfareGUI;
}

public class EGUIWINDOW
{
	public const int UI_WINDOW_GAIN_ITEMS = GUIDef.GUI_GetPropMoneySpecialGUI;
}

public class GUIPanelDefine
{
	/// <summary>
	/// Mixes two window ids with button indexes; DAILY_BTN_* run 0 to 3 and DAILY_SD_* run 0 to 2,
	/// so these overlap and only mean something together with the window they belong to.
	/// </summary>
	public const int DAILY_OL_GUI_ID = GUIDef.GUI_RewardOnLineGUI;
	public const int DAILY_BTN_RWDL = 0;
	public const int DAILY_BTN_OLNEED = 1;
	public const int DAILY_BTN_RWDLF = 2;
	public const int DAILY_BTN_OFFNEED = 3;
	public const int DAILY_SD_GUI_ID = GUIDef.GUI_RewardSevenDayGUI;
	public const int DAILY_SD_CLOSE = 0;
	public const int DAILY_SD_SELECT = 1;
	/// <summary>
	/// DAILY_SD_GET is 2, the same number as DAILY_BTN_RWDLF.
	/// </summary>
	public const int DAILY_SD_GET = 2;
}

public class GuiId
{
	public const int QuestionGUI = GUIDef.GUI_QuestionGUI;
	public const int AuthenticationGUI = GUIDef.GUI_AuthenticationGUI;
	public const int BaGuaFuBenGUI = GUIDef.GUI_BaGuaFuBenGUI;
	/// <summary>
	/// Same id as GUIEnum.GuildFlagGUI.
	/// </summary>
	public const int GuildFlagsGUI = GUIDef.GUI_GuildFlagsGUI;
	public const int GuildHomeRoberGUI = GUIDef.GUI_GuildHomeRoberGUI;
	public const int GuildHomeBossGUI = GUIDef.GUI_GuildHomeBossGUI;
}

public class GUIID
{
	/// <summary>
	/// Repeats the full-screen, equipment, strengthen and attribute ids found under other class
	/// names here.
	/// </summary>
	public const int FullScreenGUI = GUIDef.GUI_FullScreenGUI;
	public const int PlayerEquipGUI = GUIDef.GUI_PlayerEquipGUI;
	public const int EquipStrengthGUI = GUIDef.GUI_EquipStrengthenGUI;
	public const int FashionStrengthGUI = GUIDef.GUI_FashionStrengthenGUI;
	public const int PlayerAttributeGUI = GUIDef.GUI_PlayerAttributeGUI;
	public const int HordeMainGUI = GUIDef.GUI_HordeMainGUI;
	public const int HordeGoldMountainGUI = GUIDef.GUI_HordeGoldMountainGUI;
}

public class GUIData
{
	public const int QUESTION_GUI = GUIDef.GUI_QuestionGUI;
	public const int cFULLSCREEN_GUI_ID = GUIDef.GUI_FullScreenGUI;
	/// <summary>
	/// The warehouse, view-reward, reward-list and weekly-sale windows here are the ones whose
	/// events EnumGUIEventType lists.
	/// </summary>
	public const int cWAREHOUSE_GUI_ID = GUIDef.GUI_WareHouseGUI;
	public const int cVIEW_REWARD_GUI_ID = GUIDef.GUI_ViewRewardGUI;
	public const int cVIEW_REWARDLIST_GUI_ID = GUIDef.GUI_ViewRewardListGUI;
	public const int cWEEKLY_SALE_GUI_ID = GUIDef.GUI_WeeklySaleGUI;
}

public class GUIDefine
{
	/// <summary>
	/// USERLOGINGUI equals GuiLabelTextDefine.UserLoginGUI and
	/// NewGUIManager.EnumGUIType.UserLoginGUI.
	/// </summary>
	public const int USERLOGINGUI = GUIDef.GUI_UserLoginGUI;
	/// <summary>
	/// SERVERLIST holds the same value as GUIEventType.EVENT_SELECT_REGION.
	/// </summary>
	public const int SERVERLIST = GUIDef.GUI_ServerSelectGUI;
	public const int ARENARESULT = GUIDef.GUI_ArenaCalcGUI;
	public const int NETWORK = GUIDef.GUI_ShowInfoGUI; // 断线/重连提示框
}

public class EnumGuiId
{
	public const int HangUpGUI = GUIDef.GUI_HangUpGUI;
	public const int TRIALSGUI = GUIDef.GUI_TrialsGUI;
	public const int TRIALCARNETGUI = GUIDef.GUI_TrialCarnetGUI;
	public const int GuildViewGUI = GUIDef.GUI_GuildViewGUI;
	/// <summary>
	/// Same id as EnumGUI.GuildTreasGUI.
	/// </summary>
	public const int GuildTreasuryGUI = GUIDef.GUI_GuildTreasuryGUI;
}

public class GUIId
{
	/// <summary>
	/// The three password-recovery windows each have their own GUIDef id.
	/// </summary>
	public const int FOUND_PWD_GUI = GUIDef.GUI_FoundPwdGUI;
	public const int FOUND_PWD_BY_EMAIL = GUIDef.GUI_FoundPwdByEmailGUI;
	public const int FOUND_PWD_BY_GM = GUIDef.GUI_FoundPwdByGMGUI;
}

public class EnumGUIID
{
	/// <summary>
	/// SysTipsCommon shares GUI_TipsInfoGUI with NewGUIManager.EnumGUIType.TipsInfoGUI.
	/// </summary>
	public const int SysTipsCommon = GUIDef.GUI_TipsInfoGUI;
	public const int FightingPrompt = GUIDef.GUI_TowerFightingPromptGUI;
	/// <summary>
	/// Same id as GUIType.TILI.
	/// </summary>
	public const int ShopGUITILIMAIN = GUIDef.GUI_TiLiMainGUI;
}

public class GUIDepth
{
	/// <summary>
	/// Despite the class name, this is a window id, not a depth or layer value.
	/// </summary>
	public const int TopMost = GUIDef.GUI_QuestionGUI; // 最上层的询问窗口
}

public class GUIWindow
{
	/// <summary>
	/// Same id as GUIType.HEROSOUL.
	/// </summary>
	public const int HeroSoulGUI = GUIDef.GUI_HeroSoulGUI;
}

public class GUIZorder
{
	/// <summary>
	/// These are also window ids, not z-order values: the arena window and its waiting window.
	/// </summary>
	public const int ID_GUI_ARENA = GUIDef.GUI_ArenaGUI;
	public const int ID_GUI_DOME_WATCH = GUIDef.GUI_ArenaWaitGUI;
}

public class GUIInterface
{
	public enum GUI_NAME
	{
		/// <summary>
		/// Enum members take GUIDef values, so casting a GUI_NAME to int gives the window id.
		/// </summary>
		GUI_RECREATION = GUIDef.GUI_PlayEntranceGUI,
		GUI_PROMOTIONS = GUIDef.GUI_RewardMainGUI,
	}
}

public class UIID
{
	public const int KuaFuEntranceGUI = GUIDef.GUI_KuaFuEntranceGUI;
	/// <summary>
	/// Same id as EnumGUI.LuckyStore_Log.
	/// </summary>
	public const int LuckyLogGUI = GUIDef.GUI_LuckyLogGUI;
}

public class EnumGuiIDDEFINE
{
	public const int QuestionGUI = GUIDef.GUI_QuestionGUI;
	/// <summary>
	/// Same id as the PayActivityMainGUI constants in EnumGUI and GUIType.
	/// </summary>
	public const int PayActivityMainGUI = GUIDef.GUI_PayActivityMainGUI;
	public const int SpiritBlessGUI = GUIDef.GUI_SpiritBlessGUI;
}

public class GameGUIType
{
	public const int PRINTSCREEN = GUIDef.GUI_PrintScreenGUI;
}

public class PanelID
{
	public const int MountIllustratedGUI = GUIDef.GUI_MountIllustratedGUI;
}

public class GUIIndex
{
	public const int ItemInfo = GUIDef.GUI_PropsInfoGUI;
	public const int Social = GUIDef.GUI_SocialGUI;
}

public class GuiLabelTextDefine
{
	/// <summary>
	/// These are window ids, not label text, despite the class name.
	/// </summary>
	public const int UserLoginGUI = GUIDef.GUI_UserLoginGUI;
	public const int UserRegisterGUI = GUIDef.GUI_UserRegisterGUI;
}

public class GUIWindowsId
{
	public const int MAGIC_WEAPON = GUIDef.GUI_MagicWeaponGUI;
}

public class GUIENUM
{
	public const int SINGLEPAY = GUIDef.GUI_SinglePayGUI;
}

public class GUIIdList
{
	/// <summary>
	/// SOCIAL equals GUIIndex.Social.
	/// </summary>
	public const int SOCIAL = GUIDef.GUI_SocialGUI;
}

public class NewGUIManager
{
	public class EnumGUIType
	{
		/// <summary>
		/// Several nested names point at other windows: CheckAccountGUI is the system setup window,
		/// the same as GUIType.SETTING; FirstContactGUI is the modify-password window; PetLibGUI is
		/// the pet window; FourCornerGUI is the map window.
		/// </summary>
		public const int TipsInfoGUI = GUIDef.GUI_TipsInfoGUI;
		public const int CheckAccountGUI = GUIDef.GUI_SystemSetupGUI; // 修改密码前打开的设置窗口
		public const int FirstContactGUI = GUIDef.GUI_ModifyPasswordGUI;
		public const int UserLoginGUI = GUIDef.GUI_UserLoginGUI;
		public const int NPCBusinessGUI = GUIDef.GUI_NPCBusinessGUI;
		public const int StoreBusinessGUI = GUIDef.GUI_StoreBusinessGUI;
		public const int AuctionMainGUI = GUIDef.GUI_AuctionMainGUI;
		public const int BaGuaFuBenGUI = GUIDef.GUI_BaGuaFuBenGUI;
		public const int PetLibGUI = GUIDef.GUI_PetGUI;
		public const int FourCornerGUI = GUIDef.GUI_MapGUI;
	}
}

// Enums and constant sets the managers and windows use.

// 聊天频道; EMSGTYPE_* 是协议值, 其余名字是同一频道的别名
public enum ChatMessageChannel
{
	EMSGTYPE_ALL = 0,       // 综合
	EMSGTYPE_PRIVATE = 1,   // 私聊
	EMSGTYPE_NATIVE = 2,    // 本地
	EMSGTYPE_TEAM = 3,      // 队伍
	EMSGTYPE_GUILD = 4,     // 公会
	EMSGTYPE_WORLD = 5,     // 世界
	EMSGTYPE_CAMP = 6,      // 阵营
	EMSGTYPE_SYSTEM = 7,    // 系统
	EMSGTYPE_NOTICE = 8,    // 公告
	EMSGTYPE_ACTIVITY = 9,  // 活动
	EMSGTYPE_TRUMPET = 10,  // 喇叭

	/// <summary>
	/// Aliases share integer values with the EMSGTYPE_* members, so a switch cannot use an alias
	/// and its target as separate cases, and ToString on such a value may give any of the names
	/// that share it.
	/// </summary>
	EM_CHAT_ALL = EMSGTYPE_ALL,
	CurrentChannel = EMSGTYPE_ALL,
	Local = EMSGTYPE_NATIVE,
	Unit = EMSGTYPE_NATIVE,
	Wild = EMSGTYPE_NATIVE,
	TeamChannel = EMSGTYPE_TEAM,
	/// <summary>
	/// Clan messages therefore carry the team value 3 and cannot be told apart from team ones by
	/// channel.
	/// </summary>
	EMSGTYPE_CLAN = EMSGTYPE_TEAM,  // 战队
	UnionChannel = EMSGTYPE_GUILD,
	EGuild = EMSGTYPE_GUILD,
	CHAT_WORLD = EMSGTYPE_WORLD,
	EMSGTYPE_SECT = EMSGTYPE_CAMP,
	System = EMSGTYPE_SYSTEM,
	SYSTEM = EMSGTYPE_SYSTEM,
	systemChanel = EMSGTYPE_SYSTEM,
	MSG_CHAT_SYSTEM = EMSGTYPE_SYSTEM,
	Tip = EMSGTYPE_SYSTEM,
	Warn = EMSGTYPE_SYSTEM,
	Guid = EMSGTYPE_SYSTEM,
	SAFE_REGION = EMSGTYPE_SYSTEM,
	CMC_FORCE = EMSGTYPE_SYSTEM,
}

public enum ChatMode
{
	Private,
	Group,
}

// 提示框类型 (IGUI.DrawHintBox)
public enum HintType
{
}

public enum EInvitationType
{
	Team,
	Clan,
	Apprentice,
	Recruit,
}

public enum EAUDIO_TYPE
{
	EAUDIO_SOUND,
	EAUDIO_MUSIC,
	EAUDIO_VOICE,
}

// 称号类型: 独占一个槽位, 或与另一个拼合(占半个槽位)
public enum EHonorType : byte
{
	Exclusive = 0,
	Mergence = 1,
	/// <summary>
	/// Alias of Mergence; both are byte 1.
	/// </summary>
	HHT_PERMANENT = Mergence,
}

public enum EHonorSlotFlag
{
	/// <summary>
	/// Implicit values: Empty 0, Half 1, Full 2, from unused to filled.
	/// </summary>
	Empty,
	Half,
	Full,
}

public enum EEffectType
{
}

// ti_guanqia_anquanqu.dat 的区域类型
public enum AreaType : byte
{
	AreaFixedSafeRadius = 1,
}

public enum AreaStartFlag : byte
{
	AreaDefaultStart = 1,
}

// 排行活动的类型 (Activity.type)
public enum ActEnum
{
	xiaofeipaixing = 8,
	chongzhipaixing = 9,
}

// 宠物技能品质, 也是文字颜色下标
public enum Quality : byte
{
	silver = 0,
	/// <summary>
	/// Values are sparse, so casting to int gives index 0, 4 or 6 directly.
	/// </summary>
	oringe = 4,
	pink = 6,
}

public enum EnumBaGuaRewardColorType
{
	/// <summary>
	/// AllRandom 0 sits outside the colour range 1 to 5.
	/// </summary>
	AllRandom = 0,
	White = 1,
	Purple = 2,
	Orange = 3,
	Gold = 4,
	Pink = 5,
}

// 充值活动类型 (Activity.type, PayActivityMainGUI.OpenSonGUI)
public enum ActivityLimit
{
	shouchongyouli = 1,
}

public enum ACTCategory
{
	SINPLE_CHARGE = 2,
}

public enum ActType
{
	ACT_HOLIDAY_GIFT = 12,
}

public enum EnumActTags
{
	WeeklyData = 13,
}

public enum EnumRechargeType
{
	MonthCard = 1,
	ForeverCard = 2,
	InvestmentCard = 3,
}

// 奖励领取标记
public enum EActivityReward
{
	NotGet = 0,
	Geted = 1,
	CanNotGet = 2,
}

public enum RewardType
{
	RewardTypeGold = 1, // Reward.iType 1: 货币
}

public enum FriendRelation
{
	/// <summary>
	/// Values are taken from SocialType, so they follow it if its members change.
	/// </summary>
	FR_FRIEND = SocialType.Friend,
	FR_BLACKLIST = SocialType.Black,
}

// Player.AddOrReduceEconomicValue 的 tipsType: 3 聊天和提示框都显示
public enum RecordType
{
	BLESS_COFFER_RECEIVE = 3,
}

// ChatSystemManager.HandleLoaclMessage 的 billBoardLevel
public enum LocalMessageFlag
{
	CopyTypeFight = 1,
}

// PackageManager.GetPropsMoneyCountByID 的 type: 1 包裹
public enum eUpdateType
{
	UPDATE_BAG = 1,
}

// EnumManager.iEnumPackage 的下标
public enum EnumPackage
{
	WareHouse = 2,
}

// EquipStrengthenGUI 打开的页签 (GetGUIFromID 的参数)
public enum GUIBag
{
	/// <summary>
	/// The value is taken from EquipStrengthenGUI's grid enum, so opening with Eguipment selects
	/// the QiangHua tab.
	/// </summary>
	Eguipment = EquipStrengthenGUI.EnumEquipStrengGrid.QiangHua,
}

public class ItemPack
{
	public enum EType
	{
		/// <summary>
		/// Implicit values 0, 1, 2 in declaration order.
		/// </summary>
		ENUM_PACK_EQUITS,
		ENUM_PACK_BACKBAG,
		ENUM_PACK_BINDBAG,
	}
}

public enum AthleticsStatus
{
	NONE = 0,
	JOIN = 1,
	FIGHT = 2,
}

public enum AthleticsMatchResult
{
	LUNKONG = -1,
	JINGJILUNKONG = -2,
}

public enum AthleticsMatchFlag
{
	AM_TYPE_JINJI = 1,
}

public enum CoolDownType
{
	TYPE_1 = 1, // 准备倒计时
	TYPE_2 = 2, // 战斗倒计时
	TYPE_3 = 3, // 副本计时
}

// FightGUI.timeCounterType: 0 倒计时, 1 正计时
public enum TimerType
{
	/// <summary>
	/// TIMER_2 is 1 even though its name ends in 2; the value, not the name suffix, is what matches
	/// timeCounterType.
	/// </summary>
	TIMER_1 = 0,
	TIMER_2 = 1,
}

public enum EUseMagicWeaponSkillResult
{
	MAIN_SKILL = 1,
	ASSIST_SKILL = 2,
	PHYSICS_SKILL = 3,
	FORM_SKILL = 4,
}

// CurrentClickButton 的返回值
public enum EGUIEvent
{
	Nomal = 0,
}

public enum GUICloseType
{
	CloseButton = 0,
}

public enum HOMEGUI_BUTTONNAME
{
	NULL = -1,
}

public enum MouseKey
{
	leftMouse = 0,
}

public class MouseType
{
	/// <summary>
	/// Same value as MouseKey.leftMouse.
	/// </summary>
	public const int MouseLeft = 0;
}

public class ResourceType
{
	public const int PROP = 1; // 道具图标尺寸
}

public class GuildSPAType
{
	public const byte SPA_1 = 1;
}

public class GameDataConstant
{
	public const float messageShowTime = 2f;
}

// DrawTextureWithPixBorder 的边框像素
public class CommonConst
{
	public const int WindowBgPix = 30;
	public const int TopBgPix = 10;
	public const int InfoBgPix = 10;
}

public class Layers
{
	/// <summary>
	/// Layer 9 is one of the bits included in LAYER_MASK_DYNAMIC.
	/// </summary>
	public const int LAYER_NB_MONSTER = 9;
	// 玩家 8, 精英怪 9, 怪物 10, NPC 11: 地面射线要忽略的层
	public const int LAYER_MASK_DYNAMIC = (1 << 8) | (1 << 9) | (1 << 10) | (1 << 11);
}

public class AudioName
{
	/// <summary>
	/// Each constant's value is the same as its own name.
	/// </summary>
	public const string yx_ui_chuangkou2 = "yx_ui_chuangkou2";
	public const string yx_ui_tabqiehuan = "yx_ui_tabqiehuan";
}

public class AnimationName
{
	// 界面展示模型的待机动作: 带翅膀时用翅膀待机
	public static string IDLE(bool mounts, bool working, bool wing)
	{
		// Only wing affects the result: true gives cbdj, false gives daiji1; mounts and working
		// are ignored.
		return wing ? "cbdj" : "daiji1";
	}
}

public class CrossingManager
{
	// Crossing.state
	public enum TowerState : byte
	{
		/// <summary>
		/// Byte values compared against Crossing.state.
		/// </summary>
		Openable = 0, // 可开启
		Open = 1,     // 已结束
		Mask = 2,     // 关闭
	}
}

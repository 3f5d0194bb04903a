// Message types and result codes of single managers. A reply type is its request plus 10000.

public enum OP
{
	CHECKNETWORK = 507,
	BindingAccount = 510,
	UnBindingAccount = 511,
	InitRoleList = 600,
	CreateRole = 601,
	DeleteRole = 602,
	RandomNickname = 603,
	InitGame = 604,
	UpdatePlayerAttribute = 1000,
	UpdatePlayerEconomicValue = 1001,
	GetModifyNameCost = 1005,
	ModifyRoleName = 1006,
	RefreshTili = 1007,
	BuyNum = 1008,
	GetShengWangAttr = 1012,
	RequestPlayerData = 1014,
	GetSkillList = 1015,
	LearnSkill = 1016,
	EquipSkill = 1017,
	UpgradeSkill = 1018,
	UpdateSkillAddition = 1019,
	GetBuyShuZhiCfg = 1022,
	DIVORCEPLAYERSTUCK = 2301,
	RoleExitGame = 2512
}

/// <summary>
/// Follows the same offset: ArenaGetLeiTaiInfo_Respone is 2056 plus 10000.
/// </summary>
public enum OpCode
{
	ArenaUseTishen_Req = 1204,
	ArenaGetLeiTaiInfo_Req = 2056,
	ArenaNotifySignupLeiTai_Req = 2057,
	ArenaSignupLeiTai_Req = 2058,
	ArenaNotifyJoinLeiTai_Req = 2059,
	ArenaJoinLeiTai_Req = 2060,
	ArenaLeiTaiFightResult_Req = 2061,
	ArenaExitLeiTai_Req = 2062,
	ArenaGetLeiTaiInfo_Respone = 12056
}

/// <summary>
/// Declared as short, matching Message's short type without a cast.
/// </summary>
public static class MsgID
{
	public const short LoadMountInfo_Req = 4200;
	public const short MountEvolution_Req = 4202;
	public const short MountSummon_Req = 4203;
	public const short MountUseCard_Req = 4204;
}

/// <summary>
/// MAIL_SEND_RSP and MAIL_CONTENT_RSP are the replies to 3100 and 3105 by the same offset.
/// </summary>
public static class MessageType
{
	public const short MAIL_SEND_REQ = 3100;
	public const short MAIL_LIST_REQ = 3104;
	public const short MAIL_CONTENT_REQ = 3105;
	public const short MAIL_PICK_ATTACHMENT_REQ = 3107;
	public const short FEEDBACK_REQ = 4002;
	public const short MAIL_SEND_RSP = 13100;
	public const short MAIL_CONTENT_RSP = 13105;
}

/// <summary>
/// Each SC_ value is its CS_ value plus 10000, so the buy request 6402 is answered as 16402.
/// </summary>
public enum NetMessageCommand
{
	CS_REQ_MYSTERYSHOP_INFO = 6400,
	CS_REQ_MYSTERYSHOP_REFRESH = 6401,
	CS_REQ_MYSTERYSHOP_BUY = 6402,
	SC_REQ_MYSTERYSHOP_INFO = 16400,
	SC_REQ_MYSTERYSHOP_REFRESH = 16401,
	SC_REQ_MYSTERYSHOP_BUY = 16402
}

public enum NetworkCommand
{
	GATHER_START = 2208,
	GATHER_STOP = 2209,
	CATCH_GET_POS = 2212,
	CATCH_TAKE = 2213
}

/// <summary>
/// OK is zero and every failure code is negative.
/// </summary>
public enum NetworkStatusCode
{
	OK = 0,
	FAIL_1 = -1,
	FAIL_2 = -2,
	FAIL_3 = -3,
	FAIL_4 = -4,
	FAIL_5 = -5,
	FAIL_6 = -6
}

/// <summary>
/// SocialManager's reply results; the tips shown give SERVER_ERROR as code -1 and FAIL as -2, and a
/// blessing refused as -5 (not mutual friends), -6 (oneself) or -7 (offline).
/// </summary>
public enum MessageRetrunValue
{
	SUCCEED = 0,
	SERVER_ERROR = -1,
	FAIL = -2,
	NO_THIS_PLAYER = -3,
	ALREADY_EXISTED = -4,
	MUTUAL_FRONDS = -5,
	CANT_ADDSELF = -6,
	OFFLINE = -7,
	OUT_OF_MAXNUM = -8,
	ALREADY_BLESS = -9,
	ALREADY_PICK = -10,
	WITHOUT_PRECIOUS = -11,
	NO_ENOUGH_MONEY = -12
}

/// <summary>
/// Zero is success and the error codes are negative.
/// </summary>
public enum EGS_RESULT
{
	eSUCCEED = 0,
	GS_ERR_LOGICERROR = -1,
	GS_ERR_SERVERERROR = -2
}

/// <summary>
/// Holds short message codes for skills, dungeons, teams, frame-state sync, pets and mounts, split
/// into client requests (C2S) and server replies or notices (S2C). Most replies are the request
/// plus 10000, such as C2S_CREATE_TEAM 2021 and S2C_CREATE_TEAM 12021. Several replies stand alone
/// or use other numbers, so each pairing has to be read from the values. The ranges interleave with
/// those of RoleItemMessageInfo and SceneTaskMessageInfo, so a new code must be checked against all
/// three classes.
/// </summary>
public class SkillFubenMessageInfo
{
	/* 1000.角色系统 */ 
	public const short C2S_SKILL_GET_LIST = 1015;
	public const short C2S_SKILL_LEARN  = 1016;
	public const short C2S_SKILL_EQUIP = 1017;
	public const short C2S_SKILL_UPGRADE= 1018;
	public const short C2S_SKILL_UPDATE_ADDITION = 1019; //刷新技能的附加属性
	/// <summary>
	/// 1020 is not used as a request, yet its reply slot 11020 is taken by
	/// SceneTaskMessageInfo.S2C_PAY_RESULT.
	/// </summary>
	public const short C2S_BUY_ENTER_TIME = 1021; //购买pvp活动、副本剩余进入时间

    /// <summary>
    /// 1405 is also SceneTaskMessageInfo.C2S_TANSUO_ZONE, and 11405 matches its reply as well.
    /// </summary>
    public const short C2S_MOP_UP = 1405;
	
	
	public const short S2C_SKILL_GET_LIST = 11015;
	public const short S2C_SKILL_LEARN  = 11016;
	public const short S2C_SKILL_EQUIP = 11017;
	public const short S2C_SKILL_UPGRADE= 11018;
	public const short S2C_SKILL_UPDATE_ADDITION = 11019; //刷新技能的附加属性
	public const short S2C_BUY_ENTER_TIME = 11021; //购买pvp活动、副本剩余进入时间

    public const short S2C_MOP_UP = 11405;
	
    // COPY SERVER 关卡记录结果
    public const short S2C_OPEN_GUANQIA = 11004;

    /* 2000-2016.副本 */
    public const short C2S_LOGIN_FUBEN = 2001;
    /// <summary>
    /// The logout reply S2C_LOGOUT_FUBEN is 12004, not 12011, so this pair cannot be found by
    /// adding 10000.
    /// </summary>
    public const short C2S_LOGOUT_FUBEN = 2011;
    public const short C2S_GET_ALL_PIANZHANF_INFO = 2013;	/* 获得所有片章奖励信息 */
    public const short C2S_GET_FUBEN_INFO = 2015;	/* 获得副本通过信息 */
    public const short C2S_GET_TEAMZONE_INFO = 2016;	/* 获得组队列表 */

    // 组队
    // 普通发析包
    public const short C2S_CREATE_TEAM = 2021;		//创建队伍
    /// <summary>
    /// Team requests run 2021 to 2030 without gaps, and each reply below is the request plus 10000,
    /// for example C2S_TRANSFER_TEAM_LEADER 2030 and S2C_TRANSFER_TEAM_LEADER 12030.
    /// </summary>
    public const short C2S_EXIT_TEAM = 2022;		//退出队伍
    public const short C2S_TEAM_INVITE = 2023;		//邀请组队
    public const short C2S_REPLY_TEAM_INVITE = 2024;	//邀请答复
    public const short C2S_JOIN_TEAM = 2025;			//加入队伍
    public const short C2S_ENFORCE_EXIT_TEAM = 2026;	//强行踢出队伍
    public const short C2S_QUICK_JOIN_TEAM = 2027;		//快速加入队伍
    public const short C2S_TEAM_INVITE_AI = 2028;		//组队邀请NPC
    public const short C2S_GET_AI_TEAM_INFO = 2029;	//查看NPC信息
    public const short C2S_TRANSFER_TEAM_LEADER = 2030;		//转让队长

    // 存储在 WorldServer 中的组队信息ID
    public const short S2C_INIT_TEAM_DATA = 12505;
    /// <summary>
    /// 12505 and 12506 have no request in this class. The same 12500 range also holds
    /// RoleItemMessageInfo.S2C_ROLE_EXIT_GAME 12512.
    /// </summary>
    public const short S2C_TEAM_SYN = 12506;

    public const short S2C_LOGIN_FUBEN = 12001;
    /// <summary>
    /// A separate error reply to C2S_LOGIN_FUBEN 2001, alongside the normal reply 12001.
    /// </summary>
    public const short S2C_LOGIN_FUBEN_ERROR = 12002;
    public const short S2C_LOGOUT_FUBEN = 12004;
    public const short S2C_GET_ALL_PIANZHANF_INFO = 12013;		/* 获得所有片章奖励信息 */
    public const short S2C_GET_FUBEN_INFO = 12015;				/* 获得副本通过信息 */
    public const short S2C_GET_TEAMZONE_INFO = 12016;			/* 获得组队列表 */
    //组队
    public const short S2C_CREATE_TEAM = 12021;	//创建队伍
    public const short S2C_EXIT_TEAM = 12022;	//退出队伍
    public const short S2C_TEAM_INVITE = 12023;	//邀请组队
    public const short S2C_REPLY_TEAM_INVITE = 12024;	//邀请答复
    public const short S2C_JOIN_TEAM = 12025;			//加入队伍	
    public const short S2C_ENFORCE_EXIT_TEAM = 12026;	//强行踢出队伍
    public const short S2C_QUICK_JOIN_TEAM = 12027;		//快速加入队伍
    public const short S2C_TEAM_INVITE_AI = 12028;		//组队邀请NPC
    public const short S2C_GET_AI_TEAM_INFO = 12029;		//查看NPC信息
    public const short S2C_TRANSFER_TEAM_LEADER = 12030;		//转让队长

    /// <summary>
    /// 2301 and C2S_PET_CALL 2302 share the 2300 range, although the pet block is 2900; their
    /// replies are 12301 and 12302.
    /// </summary>
    public const short C2S_DIVORCE_STUCK = 2301;        // 与情侣解除卡点
    public const short C2S_GET_PIANZHANG_AWARD = 2412; // 副本通关奖励
    public const short S2C_DIVORCE_STUCK = 12301;
    public const short S2C_GET_PIANZHANG_AWARD = 12412;
    /* 8000.翻牌 */
    public const short C2S_FLOP_CARD = 8103;
    public const short S2C_FLOP_CARD = 18103;

    /* 10000.消除节点 */
    public const short S2C_CLEAR_SCENE = 28102;

    // 换装备 强制同步属性初始
    public const short S2C_ATTRS_COST_SYN = 18110;

    /* 2100.状态同步－自己 */
    public const short C2S_SCENE_FRAME_REQUEST = 2100;
    public const short C2S_SCENE_REQUEST_UNIT = 2103;
    /// <summary>
    /// The frame request 2100 is answered under 12101, not 12100, and no reply code is declared for
    /// C2S_SCENE_REQUEST_UNIT 2103.
    /// </summary>
    public const short S2C_SCENE_FRAME_UPDATE = 12101;

    /* 2200.状态同步－副本 */
    public const short C2S_FUBEN_FRAME_REQUEST = 2200;
    public const short C2S_PICK_DROPS = 2202;
    public const short C2S_REVIVE = 2204;
    public const short C2S_REVIVE_EX = 2205;
    public const short C2S_FUBEN_REQUEST_UNIT = 2206;

    public const short S2C_FUBEN_FRAME_REQUEST = 12200;
    /// <summary>
    /// 12201 is a frame update with no request of its own, and C2S_FUBEN_REQUEST_UNIT 2206 has no
    /// reply code here.
    /// </summary>
    public const short S2C_FUBEN_FRAME_UPDATE = 12201;
    public const short S2C_PICK_DROPS = 12202;
    public const short S2C_REVIVE = 12204;
    public const short S2C_REVIVE_EX = 12205;

    /* 2900.宠物系统 */
    public const short C2S_PET_GET_ALL                  = 2900;
    public const short C2S_PET_RESET_APTITUDE           = 2901;
    public const short C2S_PET_UP_EQUIPMENT             = 2902;
    public const short C2S_PET_USE_PROP                 = 2903;
    public const short C2S_PET_COMPOSE                  = 2904;
    public const short C2S_PET_SET_STATE                = 2905;
    public const short C2S_PET_CHANGE_NAME              = 2908;
    public const short C2S_PET_RELEASE                  = 2909;
    public const short C2S_PET_USE_EGG                  = 2910;
    public const short C2S_PET_LEARN_SKILL              = 2911;
    public const short C2S_PET_CHECK                    = 2913;     // 检测宠物状态
    public const short C2S_PET_LIGHTUP                  = 2914;
    public const short C2S_PET_SYNC_LIGHTUP_ATTRS       = 2915;
    public const short C2S_PET_RESET_SKILL              = 2916;
    public const short C2S_PET_REVIVE_LIFE              = 2917;

    public const short C2S_PET_CALL                     = 2302;     // 召唤宠物

    public const short S2C_PET_GET_ALL                  = 12900;
    public const short S2C_PET_RESET_APTITUDE           = 12901;
    public const short S2C_PET_UP_EQUIPMENT             = 12902;
    public const short S2C_PET_USE_PROP                 = 12903;
    public const short S2C_PET_COMPOSE                  = 12904;
    public const short S2C_PET_SET_STATE                = 12905;
    /// <summary>
    /// 12907 and 12912 (S2C_PET_EXPE) are replies without a request. The requests 2906, 2907 and
    /// 2912 are not declared, so the pet requests are not contiguous.
    /// </summary>
    public const short S2C_PET_ATTR_SYN                 = 12907;     //宠物属性同步
    public const short S2C_PET_CHANGE_NAME              = 12908;
    public const short S2C_PET_RELEASE                  = 12909;
    public const short S2C_PET_USE_EGG                  = 12910;
    public const short S2C_PET_LEARN_SKILL              = 12911;
    public const short S2C_PET_EXPE                     = 12912;
    public const short S2C_PET_CHECK                    = 12913;
    public const short S2C_PET_LIGHTUP                  = 12914;
    public const short S2C_PET_SYNC_LIGHTUP_ATTRS       = 12915;
    public const short S2C_PET_RESET_SKILL              = 12916;
    public const short S2C_PET_REVIVE_LIFE              = 12917;

    public const short S2C_PET_CALL                     = 12302;

    /* 4200 坐骑系统 */
    public const short C2S_MOUNT_INIT_DATA = 4200;
    public const short C2S_MOUNT_TRAIN = 4201;
    public const short C2S_MOUNT_EVOLUTION = 4202;
    public const short C2S_MOUNT_SUMMON = 4203;
    public const short C2S_MOUNT_USE_EGG = 4204;

    /// <summary>
    /// Mount codes 4200 to 4204 pair with 14200 to 14204. The block lies between
    /// SceneTaskMessageInfo's 4100 payment codes and RoleItemMessageInfo's 4300 invite codes.
    /// </summary>
    public const short S2C_MOUNT_INIT_DATA = 14200;
    public const short S2C_MOUNT_TRAIN = 14201;
    public const short S2C_MOUNT_EVOLUTION = 14202;
    public const short S2C_MOUNT_SUMMON = 14203;
    public const short S2C_MOUNT_USE_EGG = 14204;
}

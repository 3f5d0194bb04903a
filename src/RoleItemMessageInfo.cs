/// <summary>
/// Holds message codes as short constants, split into client requests (C2S) and server replies
/// (S2C), and grouped by feature in blocks of a hundred, such as 600 for roles, 1300 for the bag
/// and 3600 for auction. In most pairs the reply is the request plus 10000, so C2S_CREATE_ROLE 601
/// is answered by S2C_CREATE_ROLE 10601. The class has no state or methods. Because every member is
/// const, C# compiles each value into the code that reads it, so changing a value means rebuilding
/// every assembly that uses it.
/// </summary>
public class RoleItemMessageInfo
{
	/* 100  资源加载 */			
	
	/* 200.登录账号 */ 
	/* 300.改密码 */
	/* 400.登录游戏 */ 
	public const short C2S_BINDING_ACCOUNT = 510;
	public const short C2S_UNBINDING_ACCOUNT = 511;
	
	/// <summary>
	/// 510 and 511 lie in the 500 range even though they are listed under the 400 heading; their
	/// replies keep the 10000 gap, 10510 and 10511.
	/// </summary>
	public const short S2C_BINDING_ACCOUNT = 10510;
	public const short S2C_UNBINDING_ACCOUNT = 10511;
	
	/* 600.玩家角色 */
	public const short C2S_INIT_ROLE_LIST = 600;
	public const short C2S_CREATE_ROLE = 601;
	public const short C2S_DELETE_ROLE = 602;
	public const short C2S_RANDOM_NICKNAME = 603;
	public const short C2S_INIT_SYN = 604;
	
	public const short S2C_INIT_ROLE_LIST = 10600;
	public const short S2C_CREATE_ROLE = 10601;
	public const short S2C_DELETE_ROLE = 10602;
	public const short S2C_RANDOM_NICKNAME = 10603;
	public const short S2C_INIT_SYN = 10604;
    /// <summary>
    /// Declared ahead of its request C2S_INIT_UPDATE_LOG 605; declaration order has no effect on
    /// const values, and the pair keeps the 10000 gap.
    /// </summary>
    public const short S2C_INIT_UPDATE_LOG = 10605;
    public const short C2S_INIT_UPDATE_LOG = 605; // 历史版本停服维护时保存公告内容,热更以后成功登陆的玩家从这里读

    /// <summary>
    /// 1017 is also the value of SkillFubenMessageInfo.C2S_SKILL_EQUIP, so this number alone does not tell
    /// which class the code belongs to.
    /// </summary>
    public const short C2S_LOADING_TIPS = 1017;

    /* 1000.数据同步 */
    public const short C2S_UPDATE_PLAYER_ATTR = 1000;			//更新角色属性
    public const short C2S_UPDATE_PLAYER_ECONOMIC = 1001;		//更新角色金钱
    public const short C2S_PLAYER_LEVELUP = 1002;				//升级反馈
    public const short C2S_UPGRADE_DUANWEI = 1003;				//修炼境界
    public const short C2S_MODIFY_NAME_COST = 1005;			    //角色改名信息
    public const short C2S_MODIFY_PLAYER_NAME = 1006;			//修改角色名字
    /// <summary>
    /// This block skips 1004 and 1007 to 1011. SkillFubenMessageInfo answers with 11004
    /// (S2C_OPEN_GUANQIA) and takes 1015 to 1021, so a new code in this block must be checked
    /// against that class as well.
    /// </summary>
    public const short C2S_INIT_SHENGWANG_LEVEL = 1012;         //声望等级
	public const short C2S_MODIFY_GUILD_NAME = 1013;			//帮会改名
	public const short C2S_OTHER_PLAYER_DATA = 1014;			//请求其他角色数据
	
	/// <summary>
	/// Every reply in this block is its request plus 10000, for example C2S_UPGRADE_DUANWEI 1003
	/// and S2C_UPGRADE_DUANWEI 11003.
	/// </summary>
	public const short S2C_UPDATE_PLAYER_ATTR = 11000;
	public const short S2C_UPDATE_PLAYER_ECONOMIC = 11001;
	public const short S2C_PLAYER_LEVELUP = 11002;
	public const short S2C_UPGRADE_DUANWEI = 11003;
	public const short S2C_MODIFY_NAME_COST = 11005;
	public const short S2C_MODIFY_PLAYER_NAME = 11006;
	public const short S2C_INIT_SHENGWANG_LEVEL = 11012;
	public const short S2C_MODIFY_GUILD_NAME = 11013;
	public const short S2C_OTHER_PLAYER_DATA = 11014;			//请求其他角色数据
			
	/* 1100.装备强化 */ 
	public const short C2S_CHANGE_EQUIPMENT = 1100;
	public const short C2S_STRONG_EQUIPMENT = 1101;
	public const short C2S_HIT_STARS = 1102;
	public const short C2S_INSERT_STONES = 1103;
	public const short C2S_STONES_REMOVED = 1104;
	public const short C2S_STONES_COMPOSE = 1105;
	public const short C2S_FIXPROPS_COMPOSE = 1106;
	/// <summary>
	/// 1107 is left out of both the requests and the replies, so the 1100 block runs 1100 to 1106
	/// and then 1108 to 1113.
	/// </summary>
	public const short C2S_EQUIP_JULING = 1108;		//聚灵
	public const short C2S_TILIAN_LINGQI = 1109;	//洗练
	public const short C2S_EQUIP_FENGLING = 1110;	//封灵
	public const short C2S_LEVELUP_LINGXING = 1111;	//炼星
	public const short C2S_FIX_EQUIP = 1112;		//修理
	public const short C2S_SYNC_NAIJIU = 1113;		//同步耐久
	
	public const short S2C_CHANGE_EQUIPMENT = 11100;
	public const short S2C_STRONG_EQUIPMENT = 11101;
	public const short S2C_HIT_STARS = 11102;
	public const short S2C_INSERT_STONES = 11103;
	public const short S2C_STONES_REMOVED = 11104;
	public const short S2C_STONES_COMPOSE = 11105;
	public const short S2C_FIXPROPS_COMPOSE = 11106;
	public const short S2C_EQUIP_JULING = 11108;
	public const short S2C_TILIAN_LINGQI = 11109;
	public const short S2C_EQUIP_FENGLING = 11110;
	public const short S2C_LEVELUP_LINGXING = 11111;
	public const short S2C_FIX_EQUIP = 11112;
	public const short S2C_SYNC_NAIJIU = 11113;
	
	/* 1200.道具行为 */ 
	public const short C2S_GET_PROPS = 1200;
	public const short C2S_THROW_PROPS = 1201;	
	public const short C2S_GM_GETPROPS = 1202;
	/// <summary>
	/// 1203 and 1204 are skipped, so requests jump from 1202 to 1205 and replies from 11202 to
	/// 11205.
	/// </summary>
	public const short C2S_USE_TREASURE_BOX = 1205;
	public const short C2S_USE_GUILD_PROP = 1206;
	public const short C2S_PROPS_TIME_OUT = 1207;
	
	public const short S2C_GET_PROPS = 11200;
	public const short S2C_THROW_PROPS = 11201;
	public const short S2C_GM_GETPROPS = 11202;
	public const short S2C_USE_TREASURE_BOX = 11205;
	public const short S2C_USE_GUILD_PROP = 11206;
	public const short S2C_PROPS_TIME_OUT = 11207;
	

    
	/* 2200.回血型道具使用 */
    public const short C2S_HPMP_MEDICINE_USED = 2203;
    /// <summary>
    /// 2203 and 12203 sit in a range that other classes also use: SkillFubenMessageInfo takes 2200,
    /// 2202 and 2204 to 2206, and SceneTaskMessageInfo takes 2215, 2230 and 2231. A new 2200-range
    /// code has to be checked against all three classes.
    /// </summary>
    public const short S2C_HPMP_MEDICINE_USED = 12203;
	
	/* 1300.背包 */ 
	public const short C2S_INIT_PACKAGE = 1300;
	public const short C2S_EXPAND_PACKAGE = 1301;
	public const short C2S_SPLIT_PROPS = 1302;
	public const short C2S_MOVE_PROPS = 1303;
	public const short C2S_ARRANGE_PACKAGE = 1304;
	public const short C2S_PACKAGE_CHANGE = 1305;
	public const short C2S_PROPS_EXTRACT = 1306;	//元石萃取
	public const short C2S_USE_EXPAND_PROPS = 1307;	//使用扩展背包道具
	
	public const short S2C_INIT_PACKAGE = 11300;
	public const short S2C_EXPAND_PACKAGE = 11301;
	public const short S2C_SPLIT_PROPS = 11302;
	public const short S2C_MOVE_PROPS = 11303;
	public const short S2C_ARRANGE_PACKAGE = 11304;
	public const short S2C_PACKAGE_CHANGE = 11305;
	public const short S2C_PROPS_EXTRACT = 11306;
	public const short S2C_USE_EXPAND_PROPS = 11307;

    /* 1900.VIP */
    public const short C2S_INIT_VIP_DATA = 1900;
    public const short C2S_INIT_VIP_AWARD = 1901;
    public const short C2S_GET_VIP_AWARD = 1902;

    public const short S2C_INIT_VIP_DATA = 11900;
    public const short S2C_INIT_VIP_AWARD = 11901;
    public const short S2C_GET_VIP_AWARD = 11902;
	
	/* 3300.商城 npc商店*/
	public const short C2S_NPC_SELL_LIST = 3300;
	public const short C2S_BUY_FROM_NPC = 3301;
	public const short C2S_PROPS_SELL = 3302;
	
	public const short S2C_NPC_SELL_LIST = 13300;
	public const short S2C_BUY_FROM_NPC = 13301;
	public const short S2C_PROPS_SELL = 13302;

    /* 3400.商城 store*/
    public const short C2S_STORE_SELL_LIST = 3400;
    public const short C2S_BUY_FROM_STORE = 3401;

    public const short S2C_STORE_SELL_LIST = 13400;
    public const short S2C_BUY_FROM_STORE = 13401;

    /* 3500.天天抽签 */
    public const short C2S_INIT_LUCKY_LOTTERY = 3500;
    public const short C2S_START_LUCKY_LOTTERY = 3501;
    public const short C2S_GET_LUCKY_BOX = 3502;
    public const short C2S_GET_LUCKY_LOGS = 3503;

    public const short S2C_INIT_LUCKY_LOTTERY = 13500;
    public const short S2C_START_LUCKY_LOTTERY = 13501;
    public const short S2C_GET_LUCKY_BOX = 13502;
    public const short S2C_GET_LUCKY_LOGS = 13503;

    /* 3600.拍卖 */
    public const short C2S_REQUEST_AUCTION_LIST = 3600;
    public const short C2S_PUT_ON_SHELF = 3601;
    public const short C2S_REMOVED_FROM_SHELF = 3602;
    public const short C2S_BUY_FROM_AUCTION = 3603;
    public const short C2S_MY_AUCTION_LIST = 3604;
    public const short C2S_INIT_AUCTION_PROPS = 3605;
    public const short C2S_INIT_AUCTION_PRAM = 3606;
    public const short C2S_SUBMIT_ORDER = 3607;
    public const short C2S_CANCLE_ORDER = 3608;
	
    public const short S2C_REQUEST_AUCTION_LIST = 13600;
    public const short S2C_PUT_ON_SHELF = 13601;
    public const short S2C_REMOVED_FROM_SHELF = 13602;
    public const short S2C_BUY_FROM_AUCTION = 13603;
    public const short S2C_MY_AUCTION_LIST = 13604;
    public const short S2C_INIT_AUCTION_PROPS = 13605;
    public const short S2C_INIT_AUCTION_PRAM = 13606;
    public const short S2C_SUBMIT_ORDER = 13607;
    public const short S2C_CANCLE_ORDER = 13608;

    /* 2400.签到、月卡、周卡 */
    public const short C2S_INIT_DAILY_LOGIN                 = 2400;
    public const short C2S_DAILY_LOGIN                      = 2401;
    public const short C2S_DAILY_REPAIR                     = 2402;
    public const short C2S_GET_MONTH_REWARD                 = 2403;
    public const short C2S_GET_DAILY_REWARD                 = 2404;
    public const short C2S_GET_SEVENDAY_REWARD              = 2405;
    public const short C2S_GET_ONLINE_AWARD                 = 2406;
    public const short C2S_GET_OFFLINE_AWARD                = 2407;
    // 奖励所见即所得
    public const short C2S_GET_REWARD_SHOW_INFO             = 2410;
    /// <summary>
    /// 2408 and 2409 are skipped. 2412, right after this block, is
    /// SkillFubenMessageInfo.C2S_GET_PIANZHANG_AWARD, so the 2400 range is shared between the two
    /// classes.
    /// </summary>
    public const short C2S_SEND_CDKEY                       = 2411;

    public const short S2C_INIT_DAILY_LOGIN                 = 12400;
    public const short S2C_DAILY_LOGIN                      = 12401;
    public const short S2C_DAILY_REPAIR                     = 12402;
    public const short S2C_GET_MONTH_REWARD                 = 12403;
    public const short S2C_GET_DAILY_REWARD                 = 12404;
    public const short S2C_GET_SEVENDAY_REWARD              = 12405;
    public const short S2C_GET_ONLINE_AWARD                 = 12406;
    public const short S2C_GET_OFFLINE_AWARD                = 12407;
    public const short S2C_GET_REWARD_SHOW_INFO             = 12410;
    public const short S2C_SEND_CDKEY                       = 12411;
    /* 2000.场景 */
    public const short C2S_LOAD_SCENE                     = 2000;
    /// <summary>
    /// The enter-scene code here is 2012, while SceneTaskMessageInfo declares 2005 under the same name, so
    /// the class that is referenced decides the value sent.
    /// </summary>
    public const short C2S_ENTER_SCENE                    = 2012;
    /// <summary>
    /// C2S_LOAD_SCENE 2000, C2S_BACK_SCENE 2003 and S2C_LOAD_SCENE 12000 carry the same values in
    /// SceneTaskMessageInfo; only the enter-scene pair differs.
    /// </summary>
    public const short C2S_BACK_SCENE                     = 2003;
    public const short S2C_LOAD_SCENE                     = 12000;
    /// <summary>
    /// Pairs with C2S_ENTER_SCENE 2012 by the 10000 rule, whereas SceneTaskMessageInfo pairs 2005
    /// with 12005. A request and the reply awaited for it should therefore come from the same
    /// class.
    /// </summary>
    public const short S2C_ENTER_SCENE                    = 12012;

    /// <summary>
    /// Declared ahead of its request 2512. The 12500 range is shared with SkillFubenMessageInfo,
    /// which uses 12505 and 12506 for team data.
    /// </summary>
    public const short S2C_ROLE_EXIT_GAME                 = 12512;
    public const short C2S_ROLE_EXIT_GAME                 = 2512; // 当前角色退出游戏

    /* 4300.邀请码 */
    public const short C2S_INIT_INVITE_REWARD = 4300;
    public const short C2S_GET_INVITE_REWARD = 4301;
    public const short C2S_INPUT_INVITE_CODE = 4302;


    /// <summary>
    /// The highest request here is 4302, so its reply 14302 stays well inside the short limit of
    /// 32767. A block starting above 22767 could not keep the plus-10000 rule without overflowing
    /// the type.
    /// </summary>
    public const short S2C_INIT_INVITE_REWARD = 14300;  
    public const short S2C_GET_INVITE_REWARD = 14301;
    public const short S2C_INPUT_INVITE_CODE = 14302;
}

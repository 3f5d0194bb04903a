/// <summary>
/// Defines the request and reply message codes for role, chat, magic weapon, collecting, treasure,
/// honor, social, rank, mail, guild, and gate and line switching as `short` constants. A reply's
/// number is its request's number plus 10000, and some pairs match by number even though their
/// names differ. Some replies have no request: these are server-only pushes that still take a
/// number in the reply sequence, so the matching request number stays unused. Some requests, such
/// as C2S_SWITCH_LINE, have no reply constant.
/// </summary>
public class SocialGuildMessageInfo
{
    /// <summary>
    /// The role code 1024 and its reply 11024 sit among the 1000 range codes in
    /// ArenaFashionMessageInfo, one above dress sync 1023.
    /// </summary>
    public const short C2S_ROLE_GET_PROFROFESION = 1024;
    public const short S2C_ROLE_GET_PROFROFESION = 11024;
    public const short C2S_CHAT_BASE_PARAM = 3000;
    public const short C2S_CHAT_GETPHRASES = 3001;
    public const short C2S_CHAT_EDITPHRASES = 3002;
    public const short C2S_POST_CHATMESSAGE = 3003;
    public const short C2S_POST_TRUMPETMESSAGE = 3006;
    public const short C2S_POST_VOICEMESSAGE = 3090;
    public const short S2C_CHAT_BASE_PARAM = 13000;
    public const short S2C_CHAT_GETPHRASES = 13001;
    public const short S2C_CHAT_EDITPHRASES = 13002;
    /// <summary>
    /// This reply's number matches C2S_POST_CHATMESSAGE 3003 under the +10000 rule, although the
    /// names differ.
    /// </summary>
    public const short S2C_GET_CHATFEEDBACK = 13003;
    /// <summary>
    /// The pushes 13004 and 13005 have no requests, so 3004 and 3005 are unused on the request
    /// side.
    /// </summary>
    public const short S2C_GET_CHATMESSAGE = 13004;
    public const short S2C_GET_SYSTEMMESSAGE = 13005;
    public const short S2C_POST_TRUMPETMESSAGE = 13006;
    /// <summary>
    /// Trumpet has a post pair at 3006 and 13006 plus a push at 13007. Request 3007 is unused.
    /// </summary>
    public const short S2C_GET_TRUMPETMESSAGE = 13007;
    public const short S2C_POST_VOICEMESSAGE = 13090;
    /// <summary>
    /// The voice reply-only push 13091 follows the voice post pair at 3090 and 13090.
    /// </summary>
    public const short S2C_GET_VOICEMESSAGE = 13091;
    /// <summary>
    /// The magic weapon run from 1800 to 1809 also contains fuben reward 1805 and bagua sweep 1806.
    /// All the codes in the run are consecutive, so a new code in this group would take 1810.
    /// </summary>
    public const short C2S_MAGICWEAPON_INIT = 1800;
    public const short S2C_MAGICWEAPON_INIT = 11800;
    public const short C2S_MAGICWEAPON_BAPTIZE = 1801;
    public const short S2C_MAGICWEAPON_BAPTIZE = 11801;
    public const short C2S_MAGICWEAPON_EQUIP = 1802;
    public const short S2C_MAGICWEAPON_EQUIP = 11802;
    public const short C2S_MAGICWEAPON_SUMMON = 1803;
    public const short S2C_MAGICWEAPON_SUMMON = 11803;
    public const short C2S_MAGICWEAPON_FEED = 1804;
    public const short S2C_MAGICWEAPON_FEED = 11804;
    public const short C2S_INIT_FUBEN_REWARD = 1805;
    public const short S2C_INIT_FUBEN_REWARD = 11805;
    public const short C2S_SWEEP_BAGUA_FUBEN = 1806;
    public const short S2C_SWEEP_BAGUA_FUBEN = 11806;
    public const short C2S_INIT_MAGICWEAPON_SKILLS = 1807;
    public const short S2C_INIT_MAGICWEAPON_SKILLS = 11807;
    public const short C2S_UPGRADE_MAGICWEAPON_SKILL = 1808;
    public const short S2C_UPGRADE_MAGICWEAPON_SKILL = 11808;
    public const short C2S_EQUIP_MAGICWEAPON_SKILL = 1809;
    public const short S2C_EQUIP_MAGICWEAPON_SKILL = 11809;
    public const short C2S_COLLECT_START = 2208;
    public const short S2C_COLLECT_START = 12208;
    public const short C2S_COLLECT_STOP = 2209;
    public const short S2C_COLLECT_STOP = 12209;
    /// <summary>
    /// Collect done is a push with no request, so 2210 stays free on the request side. The number
    /// 2211 is unused on both sides, and treasure then starts at 2212.
    /// </summary>
    public const short S2C_COLLECT_DONE = 12210;
    public const short C2S_GET_TREASURE_POSITION = 2212;
    public const short S2C_GET_TREASURE_POSITION = 12212;
    public const short C2S_DIG_TREASURE = 2213;
    public const short S2C_DIG_TREASURE = 12213;
    /// <summary>
    /// The honor codes run from 2800 to 2803, with replies from 12800 to 12803.
    /// </summary>
    public const short C2S_HONOR_INIT = 2800;
    public const short S2C_HONOR_INIT = 12800;
    public const short C2S_HONOR_WEAR = 2801;
    public const short S2C_HONOR_WEAR = 12801;
    public const short C2S_HONOR_EQUIP = 2802;
    public const short S2C_HONOR_EQUIP = 12802;
    public const short C2S_HONOR_USE_PROP = 2803;
    public const short S2C_HONOR_USE_PROP = 12803;
    /// <summary>
    /// The social requests use 3200 to 3214 with gaps. Requests 3203 and 3208 are absent because
    /// their replies, 13203 and 13208, are pushes. The numbers 3205 and 3207 have no constant on
    /// either side.
    /// </summary>
    public const short C2S_SOCIAL_INIT = 3200;
    public const short S2C_SOCIAL_INIT = 13200;
    public const short C2S_SOCIAL_ADD = 3201;
    public const short S2C_SOCIAL_ADD = 13201;
    public const short C2S_SOCIAL_DEL = 3202;
    public const short S2C_SOCIAL_DEL = 13202;
    public const short S2C_SOCIAL_ONLINE = 13203;
    public const short C2S_SOCIAL_LIST = 3204;
    public const short S2C_SOCIAL_LIST = 13204;
    public const short C2S_SOCIAL_COUNT = 3206;
    public const short S2C_SOCIAL_COUNT = 13206;
    public const short S2C_SOCIAL_ADDED = 13208;
    public const short C2S_SOCIAL_BLESS = 3209;
    public const short S2C_SOCIAL_BLESS = 13209;
    public const short C2S_SOCIAL_INIT_PRECIOUS = 3210;
    public const short S2C_SOCIAL_INIT_PRECIOUS = 13210;
    public const short C2S_SOCIAL_COLLECT_PRECIOUS = 3211;
    public const short S2C_SOCIAL_COLLECT_PRECIOUS = 13211;
    public const short C2S_SOCIAL_ROLE_SCENE = 3212;
    public const short S2C_SOCIAL_ROLE_SCENE = 13212;
    public const short C2S_SOCIAL_SEND_FLOWER = 3213;
    public const short S2C_SOCIAL_SEND_FLOWER = 13213;
    public const short C2S_SOCIAL_COLLECT_KILL = 3214;
    public const short S2C_SOCIAL_COLLECT_KILL = 13214;
    /// <summary>
    /// The rank codes run from 2600 to 2603, with replies from 12600 to 12603.
    /// </summary>
    public const short C2S_RANK_INIT = 2600;
    public const short S2C_RANK_INIT = 12600;
    public const short C2S_RANK_GET_DATA = 2601;
    public const short S2C_RANK_GET_DATA = 12601;
    public const short C2S_RANK_INIT_ACTIVITIES = 2602;
    public const short S2C_RANK_INIT_ACTIVITIES = 12602;
    public const short C2S_RANK_COLLECT_REWARD = 2603;
    public const short S2C_RANK_COLLECT_REWARD = 12603;
    /// <summary>
    /// The mail requests use 3100, 3103, 3104, 3105 and 3107. The number 3102 has only the push
    /// reply 13102, and 3101 and 3106 are unused on both sides.
    /// </summary>
    public const short C2S_MAIL_POST = 3100;
    public const short S2C_MAIL_POST = 13100;
    public const short S2C_MAIL_NEWNOTIFY = 13102;
    /// <summary>
    /// This request pairs by number with S2C_MAIL_GETNEWNUM 13103, although the names differ.
    /// </summary>
    public const short C2S_MAIL_GETMAILNUM = 3103;
    public const short S2C_MAIL_GETNEWNUM = 13103;
    public const short C2S_MAIL_GETLIST = 3104;
    public const short S2C_MAIL_GETLIST = 13104;
    public const short C2S_MAIL_GETCONTENT = 3105;
    public const short S2C_MAIL_GETCONTENT = 13105;
    public const short C2S_MAIL_PICKATTACHMENT = 3107;
    public const short S2C_MAIL_PICKATTACHMENT = 13107;
    /// <summary>
    /// The guild block covers 1521 to 1574, with replies from 11521 to 11574. Hero soul in
    /// SystemActivityMessageInfo starts at 1600, so the guild block can grow only up to 1599.
    /// </summary>
    public const short C2S_GUILD_GET_BASE_DATA = 1521;
    public const short S2C_GUILD_GET_BASE_DATA = 11521;
    public const short C2S_GUILD_GET_INFO = 1522;
    /// <summary>
    /// This reply pairs by number with C2S_GUILD_GET_INFO 1522, although one name says GET and the
    /// other INIT.
    /// </summary>
    public const short S2C_GUILD_INIT_INFO = 11522;
    public const short C2S_GUILD_GET_MEMBERS = 1523;
    public const short S2C_GUILD_GET_MEMBERS = 11523;
    public const short C2S_GUILD_GET_RANK = 1524;
    public const short S2C_GUILD_GET_RANK = 11524;
    public const short C2S_GUILD_GET_CREATE_EVENTS = 1525;
    public const short S2C_GUILD_GET_CREATE_EVENTS = 11525;
    public const short C2S_GUILD_CREATE = 1526;
    public const short S2C_GUILD_CREATE = 11526;
    public const short C2S_GUILD_RESPONSE_CREATE = 1527;
    public const short S2C_GUILD_RESPONSE_CREATE = 11527;
    /// <summary>
    /// The numbers 11528 and 11529 are pushes, so 1528 and 1529 have no request constant.
    /// </summary>
    public const short S2C_GUILD_CREATE_RESULT = 11528;
    public const short S2C_GUILD_CHANGE_CAMP_RESULT = 11529;
    public const short C2S_GUILD_QUIT = 1530;
    public const short S2C_GUILD_QUIT = 11530;
    public const short C2S_GUILD_APPLY_JOIN = 1531;
    public const short S2C_GUILD_APPLY_JOIN = 11531;
    public const short C2S_GUILD_GET_APPLYS = 1532;
    public const short S2C_GUILD_GET_APPLYS = 11532;
    public const short C2S_GUILD_INVITE_PLAYER = 1533;
    public const short S2C_GUILD_INVITE_PLAYER = 11533;
    public const short C2S_GUILD_ANSWER_INVITE = 1534;
    public const short S2C_GUILD_ANSWER_INVITE = 11534;
    public const short C2S_GUILD_MANAGE_MEMBERS = 1535;
    public const short S2C_GUILD_MANAGE_MEMBERS = 11535;
    public const short C2S_GUILD_GET_FLAGS = 1536;
    public const short S2C_GUILD_GET_FLAGS = 11536;
    public const short C2S_GUILD_GRAB_FLAG = 1537;
    public const short S2C_GUILD_GRAB_FLAG = 11537;
    /// <summary>
    /// Guild upgrade is a push at 11538, and 1538 has no request.
    /// </summary>
    public const short S2C_GUILD_UPGRADE = 11538;
    public const short C2S_GUILD_GET_BENEFIT_DATA = 1539;
    public const short S2C_GUILD_GET_BENEFIT_DATA = 11539;
    public const short C2S_GUILD_GET_TREASUTY_DATA = 1540;
    public const short S2C_GUILD_GET_TREASUTY_DATA = 11540;
    public const short C2S_GUILD_DRAW_LOTTERY = 1541;
    public const short S2C_GUILD_DRAW_LOTTERY = 11541;
    /// <summary>
    /// The number 1542 is skipped on both sides, so the enjoy spa code follows draw lottery at
    /// 1543.
    /// </summary>
    public const short C2S_GUILD_ENJOY_SPA = 1543;
    public const short S2C_GUILD_ENJOY_SPA = 11543;
    public const short C2S_GUILD_GET_BENEFIT = 1544;
    public const short S2C_GUILD_GET_BENEFIT = 11544;
    public const short C2S_GUILD_GET_FACILITY_DATA = 1545;
    public const short S2C_GUILD_GET_FACILITY_DATA = 11545;
    public const short C2S_GUILD_UPGRADE_FACILITY = 1546;
    public const short S2C_GUILD_UPGRADE_FACILITY = 11546;
    public const short C2S_GUILD_GET_ACTIVITIES_DATA = 1547;
    public const short S2C_GUILD_GET_ACTIVITIES_DATA = 11547;
    public const short C2S_OPEN_GUILD_HOME_LOOT = 1548;
    public const short S2C_OPEN_GUILD_HOME_LOOT = 11548;
    public const short C2S_OPEN_GUILD_HOME_BOSS = 1549;
    public const short S2C_OPEN_GUILD_HOME_BOSS = 11549;
    /// <summary>
    /// This push has no request, so 1550 is unused.
    /// </summary>
    public const short S2C_DEFEND_GUILD_HOME_ROBBER = 11550;
    public const short C2S_LOGIN_GUILD_HOME = 1551;
    public const short S2C_LOGIN_GUILD_HOME = 11551;
    public const short C2S_GET_GUILD_HOME_BOSS_DATA = 1552;
    public const short S2C_GET_GUILD_HOME_BOSS_DATA = 11552;
    public const short C2S_GET_GUILD_HOME_ROBBER_DATA = 1553;
    public const short S2C_GET_GUILD_HOME_ROBBER_DATA = 11553;
    /// <summary>
    /// Four pushes in a row, from 11554 to 11557, carry boss, robber and loot results and the
    /// treasury log. Request numbering resumes at 1558.
    /// </summary>
    public const short S2C_GUILD_HOME_BOSS_RESULT = 11554;
    public const short S2C_GUILD_HOME_ROBBER_RESULT = 11555;
    public const short S2C_GUILD_HOME_LOOT_RESULT = 11556;
    public const short S2C_GUILD_TREASURY_LOG_NOTIFY = 11557;
    public const short C2S_GET_GUILD_MATCH_INFO = 1558;
    public const short S2C_GET_GUILD_MATCH_INFO = 11558;
    public const short C2S_BET_GUILD_MATCH = 1559;
    public const short S2C_BET_GUILD_MATCH = 11559;
    public const short C2S_PICK_GUILD_BET_AWARD = 1560;
    public const short S2C_PICK_GUILD_BET_AWARD = 11560;
    /// <summary>
    /// The match notify push takes 11561, so 1561 has no request.
    /// </summary>
    public const short S2C_GUILD_MATCH_NOTIFY = 11561;
    public const short C2S_GET_GUILD_TEAM_INFO = 1562;
    public const short S2C_GET_GUILD_TEAM_INFO = 11562;
    public const short C2S_STOP_GUILD_TEAM_INFO = 1563;
    public const short S2C_STOP_GUILD_TEAM_INFO = 11563;
    /// <summary>
    /// The team info push takes 11564, and 1564 has no request.
    /// </summary>
    public const short S2C_GUILD_TEAM_INFO_NOTIFY = 11564;
    public const short C2S_JOIN_GUILD_TEAM = 1565;
    public const short S2C_JOIN_GUILD_TEAM = 11565;
    public const short C2S_LEAVE_GUILD_TEAM = 1566;
    public const short S2C_LEAVE_GUILD_TEAM = 11566;
    public const short C2S_KICK_GUILD_TEAM = 1567;
    public const short S2C_KICK_GUILD_TEAM = 11567;
    /// <summary>
    /// The match result push takes 11568, so impeach continues at 1569.
    /// </summary>
    public const short S2C_GUILD_MATCH_RESULT = 11568;
    public const short C2S_IMPEACH_GUILD_LEADER = 1569;
    public const short S2C_IMPEACH_GUILD_LEADER = 11569;
    /// <summary>
    /// The territory codes from 1570 to 1574 are the highest numbers in the guild block.
    /// </summary>
    public const short C2S_GET_TERRITORY_INFO = 1570;
    public const short S2C_GET_TERRITORY_INFO = 11570;
    public const short C2S_GIVEUP_TERRITORY = 1571;
    public const short S2C_GIVEUP_TERRITORY = 11571;
    public const short C2S_GET_TERRITORY_BID_INFO = 1572;
    public const short S2C_GET_TERRITORY_BID_INFO = 11572;
    public const short C2S_BID_TERRITORY = 1573;
    public const short S2C_BID_TERRITORY = 11573;
    public const short C2S_GIVEUP_BID_TERRITORY = 1574;
    public const short S2C_GIVEUP_BID_TERRITORY = 11574;
    /// <summary>
    /// Gate transmit uses 2003 and 12003. TowerTrialMessageInfo uses 2014 nearby, and
    /// SystemActivityMessageInfo uses the reply 12109.
    /// </summary>
    public const short C2S_GATE_TRANSMIT = 2003;
    public const short S2C_GATE_TRANSMIT = 12003;
    /// <summary>
    /// Switch line has a request code only, and 12004 is not defined here.
    /// </summary>
    public const short C2S_SWITCH_LINE = 2004;
}

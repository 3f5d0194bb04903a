/// <summary>
/// Defines the message codes for network checks, account binding, recharge and zuanshi sync, tasks,
/// hero soul, GM commands, feedback, resources, spirit bless, recharge awards, mystery, welfare
/// zone and schedule as `short` constants. Each reply equals its request plus 10000, and the codes
/// run from 507 (reply 10507) up to 6501 (reply 16501).
/// </summary>
public class SystemActivityMessageInfo
{
    /// <summary>
    /// These are the lowest codes in the four message classes, which puts their replies in the
    /// 10500s instead of 11000 and above.
    /// </summary>
    public const short C2S_CHECK_NETWORK = 507;
    public const short S2C_CHECK_NETWORK = 10507;
    /// <summary>
    /// Binding uses 510 and 511. The numbers 508 and 509 have no constant on either side.
    /// </summary>
    public const short C2S_BINDING_ACCOUNT = 510;
    public const short C2S_UNBINDING_ACCOUNT = 511;
    public const short S2C_BINDING_ACCOUNT = 10510;
    public const short S2C_UNBINDING_ACCOUNT = 10511;
    /// <summary>
    /// These codes continue the 1007 and 1008 codes in ArenaFashionMessageInfo, so 1007 to 1011 is
    /// split across two classes.
    /// </summary>
    public const short C2S_GET_RECHARGE_LIST = 1009;
    public const short C2S_GET_RECHARGE_ORDER = 1010;
    public const short C2S_SYNC_ZUANSHI = 1011;
    public const short S2C_GET_RECHARGE_LIST = 11009;
    public const short S2C_GET_RECHARGE_ORDER = 11010;
    public const short S2C_SYNC_ZUANSHI = 11011;
    /// <summary>
    /// The task codes run from 1420 to 1427, with 1425 unused on both sides.
    /// </summary>
    public const short C2S_TASK_INIT = 1420;
    public const short C2S_TASK_ACCEPT = 1421;
    public const short C2S_TASK_EVENT = 1422;
    public const short C2S_TASK_SYNC_EVENT = 1423;
    public const short C2S_TASK_FINISH = 1424;
    public const short C2S_TASK_DAILY_AWARD = 1426;
    public const short C2S_TASK_REFRESH_COMPETE = 1427;
    public const short S2C_TASK_INIT = 11420;
    public const short S2C_TASK_ACCEPT = 11421;
    public const short S2C_TASK_EVENT = 11422;
    public const short S2C_TASK_SYNC_EVENT = 11423;
    public const short S2C_TASK_FINISH = 11424;
    public const short S2C_TASK_DAILY_AWARD = 11426;
    public const short S2C_TASK_REFRESH_COMPETE = 11427;
    public const short C2S_HEROSOUL_INIT = 1600;
    public const short C2S_HEROSOUL_CHANGE_VALUE = 1601;
    public const short C2S_HEROSOUL_DRAG_SKILL = 1602;
    public const short C2S_HEROSOUL_SWALLOW = 1603;
    public const short C2S_HEROSOUL_ACTIVATE = 1604;
    public const short S2C_HEROSOUL_INIT = 11600;
    public const short S2C_HEROSOUL_CHANGE_VALUE = 11601;
    public const short S2C_HEROSOUL_DRAG_SKILL = 11602;
    public const short S2C_HEROSOUL_SWALLOW = 11603;
    public const short S2C_HEROSOUL_ACTIVATE = 11604;
    /// <summary>
    /// GM commands take 4000 and 4001, and feedback shares the same run at 4002.
    /// </summary>
    public const short C2S_GM_INIT_CMD_LIST = 4000;
    public const short C2S_GM_EXEC_CMD = 4001;
    public const short S2C_GM_INIT_CMD_LIST = 14000;
    public const short S2C_GM_EXEC_CMD = 14001;
    public const short C2S_FEEDBACK = 4002;
    public const short S2C_FEEDBACK = 14002;
    public const short C2S_RESOURCE_INIT = 4700;
    public const short C2S_RESOURCE_RECEIVE_REWARD = 4701;
    public const short S2C_RESOURCE_INIT = 14700;
    public const short S2C_RESOURCE_RECEIVE_REWARD = 14701;
    public const short C2S_SPIRIT_BLESS_INIT = 4800;
    public const short C2S_SPIRIT_BLESS_GET = 4801;
    public const short S2C_SPIRIT_BLESS_INIT = 14800;
    public const short S2C_SPIRIT_BLESS_GET = 14801;
    /// <summary>
    /// The recharge awards codes run from 4900 to 4906, with 4904 unused on both sides.
    /// </summary>
    public const short C2S_RECHARGE_AWARDS_INIT = 4900;
    public const short C2S_RECHARGE_AWARDS_GET_AWARDS = 4901;
    public const short C2S_RECHARGE_AWARDS_NOTIFY = 4902;
    public const short C2S_RECHARGE_AWARDS_RANKING = 4903;
    public const short C2S_RECHARGE_AWARDS_CONSUME = 4905;
    public const short C2S_RECHARGE_AWARDS_RANK_NOTIFY = 4906;
    public const short S2C_RECHARGE_AWARDS_INIT = 14900;
    public const short S2C_RECHARGE_AWARDS_GET_AWARDS = 14901;
    public const short S2C_RECHARGE_AWARDS_NOTIFY = 14902;
    public const short S2C_RECHARGE_AWARDS_RANKING = 14903;
    public const short S2C_RECHARGE_AWARDS_CONSUME = 14905;
    public const short S2C_RECHARGE_AWARDS_RANK_NOTIFY = 14906;
    /// <summary>
    /// The NPC talk code 12109 is a server-only message with no C2S twin in this class. Its number
    /// falls in the range used by SocialGuildMessageInfo's 2000 block.
    /// </summary>
    public const short S2C_NPC_TALK = 12109;
    public const short C2S_INIT_MYSTERY = 6400;
    public const short C2S_REFRESH_MYSTERY = 6401;
    public const short C2S_BUY_ITEM_MYSTERY = 6402;
    public const short S2C_INIT_MYSTERY = 16400;
    public const short S2C_REFRESH_MYSTERY = 16401;
    public const short S2C_BUY_ITEM_MYSTERY = 16402;
    public const short C2S_INIT_WELFARE_ZONE = 6500;
    public const short C2S_LOGIN_WELFARE_ZONE = 6501;
    public const short S2C_INIT_WELFARE_ZONE = 16500;
    public const short S2C_LOGIN_WELFARE_ZONE = 16501;
    /// <summary>
    /// Schedule is listed last but numbered 4400 and 4401, below the prerogative fuben block at
    /// 4500 in ArenaFashionMessageInfo.
    /// </summary>
    public const short C2S_SCHEDULE_INIT = 4400;
    public const short C2S_ACTIVITY_NOTIFY = 4401;
    public const short S2C_SCHEDULE_INIT = 14400;
    public const short S2C_ACTIVITY_NOTIFY = 14401;
}

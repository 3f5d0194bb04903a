/// <summary>
/// Defines the request and reply message codes for leitai, arena, fashion, tili and shuzhi buying,
/// invest, dig, recharge cards, prerogative fuben and wine party, and horde as `short` constants.
/// Each C2S request code has an S2C reply code equal to the request plus 10000: for example,
/// C2S_JOIN_LEITAI 2060 pairs with S2C_JOIN_LEITAI 12060. The class has no state and no methods.
/// Because these are `const` values, callers in other assemblies compile the number in and keep the
/// old value until they are rebuilt.
/// </summary>
public class ArenaFashionMessageInfo
{
    /// <summary>
    /// The leitai requests form one unbroken run from 2056 to 2062, and their replies run from
    /// 12056 to 12062.
    /// </summary>
    public const short C2S_GET_LEITAI_INFO = 2056;
    public const short C2S_NOTIFY_SIGNUP_LEITAI = 2057;
    public const short C2S_SIGNUP_LEITAI = 2058;
    public const short C2S_NOTIFY_JOIN_LEITAI = 2059;
    public const short C2S_JOIN_LEITAI = 2060;
    public const short C2S_LEITAI_FIGHT_RESULT = 2061;
    public const short C2S_EXIT_LEITAI = 2062;
    /// <summary>
    /// This code is grouped with leitai but is numbered 1204, far from the 2056 run. It is one
    /// above C2S_USE_JIFEN_SHANGXIAN 1203, which is listed with the arena codes. Numbers in this
    /// class follow their own ranges, not the order of the listing.
    /// </summary>
    public const short C2S_USE_TISHEN = 1204;
    public const short S2C_GET_LEITAI_INFO = 12056;
    public const short S2C_NOTIFY_SIGNUP_LEITAI = 12057;
    public const short S2C_SIGNUP_LEITAI = 12058;
    public const short S2C_NOTIFY_JOIN_LEITAI = 12059;
    public const short S2C_JOIN_LEITAI = 12060;
    public const short S2C_LEITAI_FIGHT_RESULT = 12061;
    public const short S2C_EXIT_LEITAI = 12062;
    public const short S2C_USE_TISHEN = 11204;
    /// <summary>
    /// Arena codes run from 1500 to 1512, with replies from 11500 to 11512. The guild codes in
    /// SocialGuildMessageInfo begin at 1521, so this block cannot grow past 1520 without a clash.
    /// </summary>
    public const short C2S_GET_ARENA_INFO = 1500;
    public const short C2S_CREATE_ARENA = 1501;
    public const short C2S_LEAVE_ARENA = 1502;
    public const short C2S_INVITE_ARENA = 1503;
    public const short C2S_REPLY_INVITE_ARENA = 1504;
    public const short C2S_FORCE_LEAVE_ARENA = 1505;
    public const short C2S_TRANSFER_ARENA_LEADER = 1506;
    public const short C2S_SYNC_ARENA_INFO = 1507;
    public const short C2S_MATCH_ARENA = 1508;
    public const short C2S_NOTIFY_JOIN_ARENA_FIGHT = 1509;
    public const short C2S_JOIN_ARENA_FIGHT = 1510;
    public const short C2S_REPORT_ARENA_RESULT = 1511;
    public const short C2S_NOTIFY_ARENA_JINJI = 1512;
    /// <summary>
    /// This code sits below the 1500 arena range and next to the tishen code 1204. Its reply is
    /// 11203 under the same +10000 rule.
    /// </summary>
    public const short C2S_USE_JIFEN_SHANGXIAN = 1203;
    public const short S2C_GET_ARENA_INFO = 11500;
    public const short S2C_CREATE_ARENA = 11501;
    public const short S2C_LEAVE_ARENA = 11502;
    public const short S2C_INVITE_ARENA = 11503;
    public const short S2C_REPLY_INVITE_ARENA = 11504;
    public const short S2C_FORCE_LEAVE_ARENA = 11505;
    public const short S2C_TRANSFER_ARENA_LEADER = 11506;
    public const short S2C_SYNC_ARENA_INFO = 11507;
    public const short S2C_MATCH_ARENA = 11508;
    public const short S2C_NOTIFY_JOIN_ARENA_FIGHT = 11509;
    public const short S2C_JOIN_ARENA_FIGHT = 11510;
    public const short S2C_REPORT_ARENA_RESULT = 11511;
    public const short S2C_NOTIFY_ARENA_JINJI = 11512;
    public const short S2C_USE_JIFEN_SHANGXIAN = 11203;
    /// <summary>
    /// The fashion requests use 1700 to 1708, except dress sync. The magic weapon block in
    /// SocialGuildMessageInfo starts at 1800, so new fashion codes have room up to 1799.
    /// </summary>
    public const short C2S_GET_FASHION_INFO = 1700;
    public const short C2S_COMPOSITE_FASHION = 1701;
    public const short C2S_STRENGTHEN_FASHION = 1702;
    public const short C2S_CHANGE_FASHION = 1703;
    public const short C2S_DELETE_FASHION = 1704;
    public const short C2S_USE_FASHION = 1705;
    public const short C2S_SPLIT_FASHION = 1706;
    /// <summary>
    /// The dress sync code is 1023, which sits next to the role code 1024 in SocialGuildMessageInfo rather
    /// than in the fashion block. Its reply is 11023.
    /// </summary>
    public const short C2S_FASHION_DRESS_SYN = 1023;
    /// <summary>
    /// Identify codes continue at 1707 and 1708 because dress sync took 1023 out of the fashion
    /// run.
    /// </summary>
    public const short C2S_INIT_FASHION_IDENTIFY = 1707;
    public const short C2S_IDENTIFY_FASHION = 1708;
    public const short S2C_GET_FASHION_INFO = 11700;
    public const short S2C_COMPOSITE_FASHION = 11701;
    public const short S2C_STRENGTHEN_FASHION = 11702;
    public const short S2C_CHANGE_FASHION = 11703;
    public const short S2C_DELETE_FASHION = 11704;
    public const short S2C_USE_FASHION = 11705;
    public const short S2C_SPLIT_FASHION = 11706;
    public const short S2C_FASHION_DRESS_SYN = 11023;
    public const short S2C_INIT_FASHION_IDENTIFY = 11707;
    public const short S2C_IDENTIFY_FASHION = 11708;
    /// <summary>
    /// The tili and shuzhi codes take 1007, 1008 and 1022. SystemActivityMessageInfo uses 1009 to
    /// 1011, and 1023 and 1024 belong to dress sync and the role code. Any new code near 1000 has
    /// to be checked against every message class.
    /// </summary>
    public const short C2S_REFRESH_TILI = 1007;
    public const short C2S_BUY_SHUZHI = 1008;
    public const short C2S_GET_BUY_SHUZHI_INFO = 1022;
    public const short S2C_REFRESH_TILI = 11007;
    public const short S2C_BUY_SHUZHI = 11008;
    public const short S2C_GET_BUY_SHUZHI_INFO = 11022;
    /// <summary>
    /// The invest block holds 3700 and 3701, and the horde block begins at 3800.
    /// </summary>
    public const short C2S_INIT_INVEST = 3700;
    public const short C2S_GET_INVESTBACK = 3701;
    public const short S2C_INIT_INVEST = 13700;
    public const short S2C_GET_INVESTBACK = 13701;
    /// <summary>
    /// Dig codes 2700 to 2702 sit beside the treasure dig codes 2212 and 2213 in SocialGuildMessageInfo. They
    /// are separate messages and must not be merged.
    /// </summary>
    public const short C2S_INIT_DIG = 2700;
    public const short C2S_EXIT_DIG = 2701;
    public const short C2S_DIG = 2702;
    public const short S2C_INIT_DIG = 12700;
    public const short S2C_EXIT_DIG = 12701;
    public const short S2C_DIG = 12702;
    /// <summary>
    /// Recharge card list and get use 2408 and 2409, with replies 12408 and 12409.
    /// </summary>
    public const short C2S_RECHARGE_CARD_LIST = 2408;
    public const short C2S_GET_RECHARGE_CARD = 2409;
    public const short S2C_RECHARGE_CARD_LIST = 12408;
    public const short S2C_GET_RECHARGE_CARD = 12409;
    /// <summary>
    /// This block holds eleven consecutive requests from 4500 to 4510. SystemActivityMessageInfo's
    /// next block starts at 4700.
    /// </summary>
    public const short C2S_PREROGATIVE_FUBEN_INIT = 4500;
    public const short C2S_PREROGATIVE_FUBEN_LOGIN = 4501;
    public const short C2S_WINE_PARTY_INIT = 4502;
    public const short C2S_UPDATE_TOAST_TEXT = 4503;
    public const short C2S_WINE_PARTY_RECHARGE = 4504;
    public const short C2S_WINE_PARTY_INVITE = 4505;
    public const short C2S_WINE_PARTY_START = 4506;
    public const short C2S_WINE_PARTY_END = 4507;
    public const short C2S_KILL_MONSTERS_INIT = 4508;
    public const short C2S_COLLECTION_INIT = 4509;
    public const short C2S_GET_AWARDS = 4510;
    /// <summary>
    /// Replies here reach 14510. A `short` tops out at 32767, so any request code above 22767 would
    /// leave no room for its +10000 reply.
    /// </summary>
    public const short S2C_PREROGATIVE_FUBEN_INIT = 14500;
    public const short S2C_PREROGATIVE_FUBEN_LOGIN = 14501;
    public const short S2C_WINE_PARTY_INIT = 14502;
    public const short S2C_UPDATE_TOAST_TEXT = 14503;
    public const short S2C_WINE_PARTY_RECHARGE = 14504;
    public const short S2C_WINE_PARTY_INVITE = 14505;
    public const short S2C_WINE_PARTY_START = 14506;
    public const short S2C_WINE_PARTY_END = 14507;
    public const short S2C_KILL_MONSTERS_INIT = 14508;
    public const short S2C_COLLECTION_INIT = 14509;
    public const short S2C_GET_AWARDS = 14510;
    /// <summary>
    /// The horde requests run from 3800 to 3808 with no gaps, and their replies run from 13800 to
    /// 13808.
    /// </summary>
    public const short C2S_INIT_HORDE = 3800;
    public const short C2S_JOIN_HORDE = 3801;
    public const short C2S_TRANSFER_HORDE = 3802;
    public const short C2S_HORDE_VOTE_INIT = 3803;
    public const short C2S_HORDE_VOTE = 3804;
    public const short C2S_HORDE_WELFARE_INIT = 3805;
    public const short C2S_HORDE_TREASURE_INIT = 3806;
    public const short C2S_HORDE_SWEEPSTAKE = 3807;
    public const short C2S_HORDE_ACTIVITY_INIT = 3808;
    public const short S2C_INIT_HORDE = 13800;
    public const short S2C_JOIN_HORDE = 13801;
    public const short S2C_TRANSFER_HORDE = 13802;
    public const short S2C_HORDE_VOTE_INIT = 13803;
    public const short S2C_HORDE_VOTE = 13804;
    public const short S2C_HORDE_WELFARE_INIT = 13805;
    public const short S2C_HORDE_TREASURE_INIT = 13806;
    public const short S2C_HORDE_SWEEPSTAKE = 13807;
    public const short S2C_HORDE_ACTIVITY_INIT = 13808;
}

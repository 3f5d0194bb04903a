/*
 * Holds plain enumerations of numeric codes. Many of these enums give a second name to an existing
 * value, so the two names compare equal, and Enum.ToString may return either name for that value.
 * The byte-backed enums take one byte each and cannot hold values above 255.
 */
using UnityEngine;

/// <summary>
/// Codes 6 to 10 are unused, and the numbered entries start at 11, so TYPEn equals n + 10; for
/// example, TYPE4 is 14.
/// </summary>
public enum AccountType
{
    ANONYMOUS = 0,
    REGISTERED = 1,
    SINA_WEIBO = 2,
    QQ = 3,
    QQ_WEIBO = 4,
    ND91 = 5,
    TYPE1 = 11,
    TYPE2 = 12,
    TYPE3 = 13,
    TYPE4 = 14,
    TYPE5 = 15,
    TYPE6 = 16,
    TYPE7 = 17,
    TYPE8 = 18,
    TYPE9 = 19,
    TYPE10 = 20,
}

/// <summary>
/// The enum is byte-backed and starts at 1, so default(EMUSIC_PLAY_MODE) is 0 and matches no named
/// mode.
/// </summary>
public enum EMUSIC_PLAY_MODE : byte
{
    EMUSIC_PLAY_RANDOM = 1,
    EMUSIC_PLAY_ODER = 2,
}

public enum EMUSIC_TYPE
{
    EMUSIC_STOP = 0,
    EMUSIC_SCENE = 1,
    EMUSIC_BOSS = 2,
    EMUSIC_FINISH = 3,
    EMUSIC_LOGIN = 4,
    EMUSIC_ROLE = 5,
}

/// <summary>
/// These values are plain codes, not bit flags: 3 is skipped, and EReset is 5 rather than a
/// combination of EExp and ELife.
/// </summary>
public enum EPetAttribute
{
    EExp = 1,
    EAptitude = 2,
    ELife = 4,
    EReset = 5,
}

public enum EResolutionQuality
{
    Low = 0,
    Middle = 1,
    High = 2,
    Ultra = 3,
    God = 4,
}

public enum ETargetType
{
    EEnemy = 1,
    EFriend = 2,
    EFriendAndSelf = 3,
    EAllNotSelf = 4,
    EAllAndSelf = 5,
    ESelf = 6,
}

public enum EZoneShape
{
    Zone_Circular = 0,
    Zone_Square = 1,
}

public enum EmitMode
{
    Random = 0,
    Spread = 1,
}

public enum EmitOriginRule
{
    BaseOnSelf_Follow = 0,
    BaseOnSelf_Static = 1,
    BaseOnTarget_Follow = 2,
    BaseOnTarget_Static = 3,
}

public enum EmitShape
{
    Square = 0,
    Circular = 1,
}

/// <summary>
/// Null and NULL both name 0. The other entries are grouped in numeric bands, not in declaration
/// order: 102 to 112 handle props and composing, 120 to 125 cover dressing, 130 and 131 cover
/// storage, 140 to 145 cover buying and selling, and 160 to 176 are the Use entries.
/// </summary>
public enum EnumMenu
{
    Null = 0,
    NULL = Null,
    UseBox = 160,
    UsePackage = 161,
    UseMedicines = 162,
    UsePet = 163,
    UseMount = 164,
    UseFashion = 165,
    UseChengHao = 166,
    UseDaiZhan = 167,
    UseJFJuan = 168,
    UseCangBaoTu = 169,
    UseGuildProps = 170,
    UseFashionSuiPian = 171,
    UsePetProps = 172,
    UseExpandProps = 173,
    UseDuLiProps = 174,
    UseDaiBiProps = 175,
    UseFaBaoProps = 176,
    PutOnPackage = 130,
    PutOnWareHouse = 131,
    DressEquip = 120,
    TakeOffEquip = 121,
    ComposeEquip = 111,
    SplitProps = 104,
    ThrowProps = 106,
    ShowProps = 107,
    SoldToNPC = 142,
    TiLian = 102,
    DressFashion = 122,
    TakeOffFashion = 123,
    FashionBreak = 125,
    BuyFromNPC = 140,
    BuyBack = 141,
    BuyFromStore = 144,
    BuyFromAuction = 143,
    EmailSeller = 145,
    TryDressFashion = 124,
    ComposeStones = 109,
    ComposeStonesOneKey = 110,
    UseStones = 112,
    PropsDrop = 103,
}

/// <summary>
/// Free counts occupy 20000 to 20004 and buy totals occupy 30000 to 30007. The two ranges are not
/// aligned by name: 20000 is TaFangFreeCount, but 30000 is FuBenBuyTotalCount.
/// </summary>
public enum EnumPermission
{
    TaFangFreeCount = 20000,
    TeamFuBenFreeCount = 20001,
    AIInviteFreeCount = 20002,
    ShiLianFreeCount = 20003,
    DigTreasureFreeCount = 20004,
    FuBenBuyTotalCount = 30000,
    TaFangBuyTotalCount = 30001,
    TeamFuBenBuyToTalCount = 30002,
    ShiLianBuyTotalCount = 30003,
    BuQianTotalCount = 30004,
    TiLiBuyTotalCount = 30005,
    JinBiBuyTotalCount = 30006,
    YinBiBuyTotalCount = 30007,
}

public enum EnumStoryType
{
    Words = 0,
    Picture = 1,
    Dialog = 2,
}

public enum FunctionBtnEventType
{
    gonghuibaoku = 1,
    gonghuishangdian = 2,
    wenquanchi = 3,
    jianyuanjianshe = 4,
}

public enum FunctionBtnType
{
    UI = 1,
    Event = 2,
}

public enum Gender
{
    UNKNOW = 0,
    MALE = 1,
    FEMALE = 2,
}

/// <summary>
/// ENone is -1, outside the 0 and 1 results, so default(GuideEvent) is EExit, not ENone.
/// </summary>
public enum GuideEvent
{
    ENone = -1,
    EExit = 0,
    EFinish = 1,
}

public enum GuildActivityType
{
    Unknow = 0,
    Mission = 1,
    HomeLoot = 2,
    HomeBoss = 3,
    HomeRobber = 4,
    LandWar = 5,
    Arena = 6,
    ArenaCS = 7,
}

public enum GuildAuthority
{
    VerifyApplicant = 1,
    InvitePlayer = 2,
    Announcement = 3,
    BuyGuildFlag = 4,
    AdjustDuty = 5,
    FireMember = 6,
    KickMember = 7,
    StartPlunder = 8,
    BiddingLand = 9,
    GiveupLand = 10,
    StartBoss = 11,
    UpgradeHomeland = 12,
    ChangeCamp = 13,
    ChangeName = 14,
}

public enum GuildBenefitType
{
    Treasury = 1,
    Store = 2,
    SPA = 3,
    Dividends = 4,
    LandYields = 5,
}

/// <summary>
/// The byte-backed codes run from 1 to 10, with 0 as UnKnow. SocialMenuItem reuses the same names
/// with these numbers offset by 20.
/// </summary>
public enum GuildDutyType : byte
{
    UnKnow = 0,
    HuiZhang = 1,
    FuHuiZhang = 2,
    ZongJiaoTou = 3,
    WuZhe = 4,
    ZhiDuoXing = 5,
    MoKe = 6,
    TianHouGong = 7,
    JiaLi = 8,
    ChengYuan = 9,
    XinChengYuan = 10,
    // Second spellings used by GuildManager. QianJinHuiHuan matches no duty the server sends, so
    // the cancel menu entry (SocialMenuItem 31) finds no duty and sends -1.
    ZhangLao = ZongJiaoTou,
    JingYing = WuZhe,
    XinShou = ZhiDuoXing,
    RongYuHuiYuan = MoKe,
    ZiShenHuiYuan = TianHouGong,
    PuTongHuiYuan = JiaLi,
    JianXiHuiYuan = ChengYuan,
    QianJinHuiHuan = 11,
}

/// <summary>
/// ViceLeaderStatue and SpaPool share the value 2, so they compare equal. A switch cannot give them
/// separate case labels, and converting 2 back to a name yields only one of them.
/// </summary>
public enum GuildFacilityType
{
    None = 0,
    LeaderStatue = 1,
    ViceLeaderStatue = 2,
    SpaPool = 2,
    Mine = 3,
    GateDefender = 4,
    MidfieldDefender = 5,
    CenterDefender = 6,
}

/// <summary>
/// LicenceChange is another name for AdjustDuty (5); it has no code of its own.
/// </summary>
public enum GuildManageType : byte
{
    FireMember = 1,
    AgreeApply = 2,
    RefuseApply = 3,
    IgnoreApplys = 4,
    AdjustDuty = 5,
    LicenceChange = AdjustDuty,
    ChangeNotice = 6,
    ChangeCamp = 7,
    ResponseChangeCamp = 8,
}

public enum GuildTreasuryIncomeType : byte
{
    HomeRob = 1,
    HomeBoss = 2,
    ResitRobber = 3,
    Land = 4,
    Arena = 5,
    ArenaCS = 6,
    Mine = 7,
}

public enum GuildTreasuryLogFlag : byte
{
    Income = 1,
    DrawLottery = 2,
    RobByGuild = 3,
    RobByMonster = 4,
}

/// <summary>
/// None is -1, so default(HitAnim) is Fly (0), not None.
/// </summary>
public enum HitAnim
{
    None = -1,
    Fly = 0,
    Stiff = 1,
    Anim = 2,
}

public enum MagicWeaponGUITag
{
    Skill = 0,
    Feed = 1,
    Baptize = 2,
}

/// <summary>
/// The enum is byte-backed, with None at 0 as the default state.
/// </summary>
public enum MatchState : byte
{
    None = 0,
    Biding = 1,
    Fighting = 2,
    Ended = 3,
}

public enum MyGuideType : byte
{
    ETalk = 0,
    EEvent = 1,
    EOpenUI = 2,
    EClickUIArea = 3,
    EMoveUIArea = 4,
}

public enum PathType
{
    MasterBased = 0,
    Static = 1,
    Line = 2,
    AutoTrack = 3,
    Spline = 4,
}

public enum PetAction
{
    EBackZero = 1,
    EResetAttribute = 2,
    EImprLoyaltyGoods = 3,
    ERelease = 4,
    EGotoNpc = 5,
    EGotoShop = 6,
    EResetSkill = 7,
}

public enum RankType
{
    RANK_TYPE_LEVEL = 1,
    RANK_TYPE_REPUTATION = 2,
    RANK_TYPE_EQUIP = 3,
    RANK_TYPE_GUARD = 4,
    RANK_TYPE_ARENA = 5,
    RANK_TYPE_FIGHTING = 6,
    RANK_TYPE_KARENA = 7,
    RANK_TYPE_KILLMONSTER = 8,
    RANK_TYPE_BOSSHURT = 9,
    RANK_TYPE_USEPROP = 10,
    RANK_TYPE_HONOUR = 11,
}

public enum SceneLoadMode
{
    Once = 0,
    BaseArea = 1,
    SELECT = 2,
    SCENE = 3,
}

/// <summary>
/// This enum is internal, so only code in the same assembly can use it; the other enums here are
/// public.
/// </summary>
internal enum ShowArea
{
    topRight_1 = 0,
    bottom_1 = 1,
    bottom_2 = 2,
    bottom_3 = 3,
    bottomRight_1 = 4,
    bottomRight_2 = 5,
    huodong = 6,
}

/// <summary>
/// RightLeft equals LeftRight (0), so code cannot tell the two apart. UpDown is the only other
/// distinct value.
/// </summary>
public enum SlideType
{
    LeftRight = 0,
    UpDown = 1,
    RightLeft = LeftRight,
}

/// <summary>
/// The enum is byte-backed, and codes 10 and 11 are skipped between sendFlower and kickout.
/// </summary>
public enum SocialMenuItem : byte
{
    checkPlayer = 0,
    chat = 1,
    mail = 2,
    addFriend = 3,
    delFriend = 4,
    blackList = 5,
    copyName = 6,
    moveEnemy = 7,
    inviteJoin = 8,
    sendFlower = 9,
    kickout = 12,
    checkPet = 13,
    changeCaptain = 14,
    kickoutAthletic = 15,
    checkMember = 16,
    changeJob = 17,
    fireMember = 18,
    changeChairman = 19,
    /// <summary>
    /// UnKnow at 20 starts the guild-duty block. XinChengYuan is 30, ten above it, which matches
    /// GuildDutyType.XinChengYuan at 10. cutPosition follows at 31.
    /// </summary>
    UnKnow = 20,
    HuiZhang = 21,
    FuHuiZhang = 22,
    ZongJiaoTou = 23,
    WuZhe = 24,
    ZhiDuoXing = 25,
    MoKe = 26,
    TianHouGong = 27,
    JiaLi = 28,
    ChengYuan = 29,
    XinChengYuan = 30,
    cutPosition = 31,
    wildTeamChangeCaptain = 32,
    wildTeamKickout = 33,
    wildTeamExit = 34,
    wildInviteJoin = 35,
    // The names below are second spellings of the values above, used by SocialStaticInfo,
    // GuildManager and the chat name menu.
    CHAKANWANJIA = checkPlayer,
    CHATING = chat,
    BIAOQING = mail,
    TIANJIA = addFriend,
    SHANCHU = delFriend,
    HEIMINGDAN = blackList,
    FUZHIMINGCHENG = copyName,
    YIKAI = moveEnemy,
    YAOQINGRUHUI = inviteJoin,
    unionInvite = inviteJoin,
    SONGHUA = sendFlower,
    JINGJIE = kickout,
    CHAKANCHONGWU = checkPet,
    YISONGCHUANWEI = changeCaptain,
    JINGJIE_1 = kickoutAthletic,
    CHAKANCHENGYUAN = checkMember,
    TONGZHI = changeJob,
    KAICHU = fireMember,
    GAM = changeChairman,
    CHAKANWANJIA_1 = UnKnow,
    HUIZHANG = HuiZhang,
    FU_HUIZHANG = FuHuiZhang,
    ZONGJIAOTOU = ZongJiaoTou,
    WUZHE = WuZhe,
    ZHIDUOXING = ZhiDuoXing,
    MOKE = MoKe,
    TIANHOUGONG = TianHouGong,
    JIALI = JiaLi,
    CHENGYUAN = ChengYuan,
    XUEWEN = XinChengYuan,
    GAM_1 = cutPosition,
    cancel = cutPosition,
    GAM_DUIZHANG = wildTeamChangeCaptain,
    JINGJIE_2 = wildTeamKickout,
    LIKAIDUIWU = wildTeamExit,
    YAOQINGZUDUI = wildInviteJoin,
    // 20 plus the GuildDutyType member of the same name.
    ZhangLao = 23,
    JingYing = 24,
    XinShou = 25,
    RongYuHuiYuan = 26,
    ZiShenHuiYuan = 27,
    PuTongHuiYuan = 28,
    JianXiHuiYuan = 29,
    XinChengyuan = XinChengYuan,
    QianJinHuiHuan = 31,
    // Key of the stranger menu in SocialStaticInfo.AllSocialMenuItemLists.
    nameMenu = 1,
}

/// <summary>
/// The enum is byte-backed. The upper-case names, together with None, STRANGERS and BlackList, are
/// second names for the values above; for example, STRANGERS is UnKnow (0).
/// </summary>
public enum SocialType : byte
{
    UnKnow = 0,
    Friend = 1,
    Black = 2,
    Enemy = 3,
    Contact = 4,
    Teammate = 5,
    Apply = 6,
    Nearby = 7,
    // Len is the slot after Apply; Nearby uses it.
    Len = 7,
    None = UnKnow,
    STRANGERS = UnKnow,
    FRIEND = Friend,
    BlackList = Black,
    BLACKLIST = Black,
    ENEMY = Enemy,
    RECENT = Contact,
    RECENT_TEAM = Teammate,
    REQUEST = Apply,
    NEARBY = Nearby,
}

public enum StoryToggleType
{
    LevelEvent = 1,
    Scene = 2,
    Task = 3,
    Event = 4,
    Goods = 5,
    FightEvent = 6,
}

public enum SysID
{
    hasYouhuika = 1,
    hasTouzika = 2,
    yongzheshilian = 3,
    zuduifuben = 4,
    wuziyayun = 5,
    tafang = 6,
    bagua = 7,
}

/// <summary>
/// The four sides take 0 to 3 and the four corners take 4 to 7, so any value below 4 is a single
/// side.
/// </summary>
public enum TagPos : byte
{
    ERight = 0,
    ELeft = 1,
    ETop = 2,
    EBottom = 3,
    ERightTop = 4,
    ELeftTop = 5,
    ERightBottom = 6,
    ELeftBottom = 7,
}

public enum TransmitForm : byte
{
    ProgressBar = 0,
    Animation = 1,
}

/// <summary>
/// FLIGHT is a second name for Flight (0).
/// </summary>
public enum TransmitType : byte
{
    Flight = 0,
    Jump = 1,
    FLIGHT = Flight,
}

public enum ViewBlockType
{
    Text = 0,
    Image = 1,
    Voice = 2,
}

public enum ViewMode
{
    ViewPortMode = 0,
    RenderBufferMode = 1,
}

public enum VisualType
{
    EOther = 0,
    EAction = 1,
    EEmiter = 2,
    EHit = 3,
    EBullet = 4,
}

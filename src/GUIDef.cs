/*
 * Collects the numeric ids of the game's screens as public int constants, grouped by feature into
 * numeric bands. System screens use 0 to 41 plus 999, login uses 51 to 72 and fight uses 100 to
 * 107. From 151 upward, most feature bands begin at a multiple of 50 plus one; for example, guild
 * starts at 1301 = 26 * 50 + 1, while the instance band starts at 252. Being const, each value is
 * copied into the code that names it at compile time, so renumbering an id means rebuilding
 * everything that uses it. No value here repeats, and none is negative.
 */
using UnityEngine;

/// <summary>
/// Holds no state and has no instances; the class only groups the constants. They are plain ints
/// rather than an enum, so the compiler does not tie them to a type. Because they are const, they
/// can also appear in switch case labels and attribute arguments.
/// </summary>
public class GUIDef
{
    /////// system
    //////////////////////////////////////////////////
    public const int GUI_MainMenuGUI = 0;
    /// <summary>
    /// System band: ids 0 to 41 in order, with 7, 9 and 13 not assigned here. The system message id
    /// sits far outside the band at 999.
    /// </summary>
    public const int GUI_GameMenuGUI = 1;
    public const int GUI_QuestionGUI = 2;
    public const int GUI_PopuInfoGUI = 3;
    public const int GUI_ShowInfoGUI = 4;
    public const int GUI_ConfirmGUI = 5;    // 确认提示窗
    public const int GUI_PromptWindowGUI = 6;//通用提示窗
    /// <summary>
    /// 999 lies outside every band in this class, between pay activity at 951 to 972 and the rank
    /// board at 1001, and no other constant shares it.
    /// </summary>
    public const int GUI_SystemInformationGUI = 999;  // 系统消息
    public const int GUI_SystemSetupGUI = 8; // 系统设置 
    public const int GUI_HandleDragGUI = 10; // 拖拽处理
    public const int GUI_TipsInfoGUI = 11; // 更新消息提示框
    public const int GUI_NumberPadGUI = 12;  // 数字键盘窗口
    public const int GUI_GMMainGUI = 14;  // 作弊界面
    public const int GUI_FullScreenGUI = 15;  // 大分辨率界面
    public const int GUI_ProgressBarGUI = 16;  // 进度条
    public const int GUI_DevelopersInfoGUI = 17; // 开发商信息界面(gm命令)
    public const int GUI_ShowDesGUI = 18; // 界面描述说明
    public const int GUI_ShowImageGUI = 19; // 显示图片
    public const int GUI_InputBoxGUI  = 20;// 输入界面（GM命令）
    public const int GUI_TipsGuildGUI = 21; //点击tips 按钮提示
    public const int GUI_PrintScreenGUI = 22; //截屏界面
    public const int GUI_OutSystemSetupGUI = 23;// 剧情设置界面
    public const int GUI_SelectionBoxGUI = 24;// 跳过剧情设置界面
    public const int GUI_GuideSceneGUI = 25; //引导剧情播放界面
    public const int GUI_HealthyGamePostGUI = 26;//防沉迷提示界面
    public const int GUI_RaiseZhanLiGUI = 27; //提升战力界面
    public const int GUI_ForceChangeGUI = 28;  // 战力变化界面
    public const int GUI_ActivateAccountGUI = 29; // 小屏登录界面激活账号
    public const int GUI_FeedbackGUI = 30; //用户反馈
    public const int GUI_ExplainGUI = 31; //说明界面
    public const int GUI_PlayEntranceGUI = 32; //玩法入口
    public const int GUI_KuaFuEntranceGUI = 33;//跨服入口
    public const int GUI_OpenNewSystemGUI = 34;//开启新功能
    public const int GUI_RaiseForceGUI = 35; //提升战力
    public const int GUI_HangUpGUI = 36;//离线挂机
    public const int GUI_GetPropMoneySpecialGUI = 37;  // 获得道具，货币特殊提示
    public const int GUI_CangBaoTuGUI = 38; // 藏宝图
    public const int GUI_TrackBaoZangGUI = 39; // 输入寻宝坐标界面
    public const int GUI_JumpQuestionGUI = 40; // 跳过剧情弹出框
    public const int GUI_SetLanguageGUI = 41; // 语言设置界面

    //////login
    public const int GUI_UserLoginGUI = 51;   // 登录界面
    /// <summary>
    /// Login band: 51 to 72 with no gaps and one id per screen, so the next free id in the band is
    /// 73.
    /// </summary>
    public const int GUI_UserRegisterGUI = 52;   // 用户注册界面
    public const int GUI_ServerSelectGUI = 53;   // 服务器选择界面
    public const int GUI_SelectRoleGUI =  54;     // 角色选择界面
    public const int GUI_CreateRoleGUI =  55;     // 创建角色界面
    public const int GUI_FoundPwdGUI = 56;      // 找回密码保护
    public const int GUI_ModifyPasswordGUI = 57; // 修改密码界面
    public const int GUI_FoundPwdWindowGUI = 58;  // 找回密码界面
    public const int GUI_SetUpGUI = 59;  // 设置界面
    public const int GUI_BindingAccountGUI = 60; // 绑定账号界面
    public const int GUI_GameStoryGUI = 61;  // 游戏剧情 
    public const int GUI_ModifyNamePostGUI = 62;//建议修改页面
    public const int GUI_ServerSelectPostGUI =63;//建议创建角色页面
    public const int GUI_ServerFirstChoiceGUI = 64 ;//推荐服务器
    public const int GUI_QuickRegisterGUI = 65; //快速注册界面
    public const int GUI_QuickEnterGameGUI =66;//快速进入游戏
    public const int GUI_QuabeVelServiceGUI = 67; //小屏登录界面
    public const int GUI_ChangeRoleNameGUI = 68; // 修改角色名字
    public const int GUI_FoundPwdByEmailGUI = 69; // 邮件找回密码
    public const int GUI_FoundPwdByGMGUI = 70; // gm找回密码信息
    public const int GUI_DeleteRoleGUI = 71; // 注销角色
    public const int GUI_AuthenticationGUI = 72; // 实名认证

    /////// fight
    //////////////////////////////////////////////////
    public const int GUI_FightGUI = 100; //战斗界面
    /// <summary>
    /// Fight band: 100 to 107, contiguous, starting on the round hundred rather than at 101.
    /// </summary>
    public const int GUI_PackageGUI = 101;   //背包
    public const int GUI_WareHouseGUI = 102;    // 仓库
    public const int GUI_PropsInfoGUI = 103;    // 道具信息窗口
    public const int GUI_PropsDropInfoGUI = 104;    // 道具信息掉落窗口
    public const int GUI_GetPropsTipsGUI = 105;    // 得到物品提示 
    public const int GUI_UsePropsGUI = 106;    // 使用物品批量窗口
    public const int GUI_ExpandSelectGUI = 107;    // 扩充背包和仓库批量选择窗口      

    /////// equip  （star）
    //////////////////////////////////////////////////
    public const int GUI_PlayerEquipGUI = 151;  // 角色装备界面
    /// <summary>
    /// Equip band: 151 to 158, with 155 not assigned.
    /// </summary>
    public const int GUI_EquipStrengthenGUI = 152;  // 套装强化
    public const int GUI_StonesComposeGUI = 153;  // 宝石镶嵌
    public const int GUI_EquipExtractConfigGUI = 154;  // 装备继承
    public const int GUI_FashionStrengthenGUI = 156; //时装强化
    public const int GUI_OtherPlayerEquipGUI = 157;//其他玩家角色装备
    public const int GUI_OtherPlayerAttrGUI = 158; // 其他玩家详细属性

    /////// player
    //////////////////////////////////////////////////
    public const int GUI_PlayerAttributeGUI = 201;  // 角色属性信息界面

    /////// instance
    /////////////////////////////////////////////////
    public const int GUI_AllServeFastestPassGUI = 252; // 全服最快通关
    /// <summary>
    /// Instance ids fall in two ranges, 252 to 259 and 301 to 310, leaving 251 and 260 to 300
    /// unassigned between and before them.
    /// </summary>
    public const int GUI_TowerFightingPromptGUI = 253; // 五行塔挑战提示
    public const int GUI_TowerGUI = 254; // 五行塔数据
    public const int GUI_TowerPropBuyGUI = 255; // 五行塔道具购买
    public const int GUI_TrialsGUI = 256; // 历练每日试炼
    public const int GUI_TrialMopGUI = 257; // 历练扫荡界面
    public const int GUI_TrialCarnetGUI = 258;
    public const int GUI_TaWaveShowGUI = 259;
    public const int GUI_ChooseFubenGUI = 301;   // 副本选择面板
    public const int GUI_FubenInfoGUI = 302;    // 副本信息窗口
    public const int GUI_TeamGUI = 303;    //  组队
    public const int GUI_CompleteFubenGUI = 304;    // 副本完成窗口
    public const int GUI_OnHookGUI = 305;    // 离线挂机场景
    public const int GUI_FlopGUI = 306; // 翻牌界面
    public const int GUI_InvitationGUI = 307; // 组队邀请界面
    public const int GUI_TeamFubenGUI = 308; //队员所在副本界面
    public const int GUI_ReliveGUI = 309; // 复活点界面
    public const int GUI_CloudGUI = 310; //出云剑阁界面

    /////// arena (5V5)
    /////////////////////////////////////////////////
    public const int GUI_ArenaGUI = 351; // 竞技场界面
    /// <summary>
    /// Arena band: 351 to 354, contiguous.
    /// </summary>
    public const int GUI_ArenaWaitGUI = 352; // 竞技场等待结算界面
    public const int GUI_ArenaCalcGUI = 353; // 竞技场结算界面
    public const int GUI_ArenaInspire = 354; // 竞技场鼓舞界面

    /////// chat
    /////////////////////////////////////////////////
    public const int GUI_ChatMainGUI = 401;   // 聊天控制主界面
    /// <summary>
    /// Chat band: 401 to 406, contiguous.
    /// </summary>
    public const int GUI_ChatFunctionGUI = 402;   // 聊天功能按钮界面
    public const int GUI_ChatConfigGUI = 403;  // 聊天通道设置界面
    public const int GUI_ChatRoomGUI = 404;  // 聊天窗口
    public const int GUI_ChatMiniGUI = 405;  // 迷你聊天界面
    public const int GUI_ChatBillBoardGUI = 406; // 小喇叭

    /////// GUI_Athletics  （S3V3）
    /////////////////////////////////////////////////
    public const int GUI_AthleticsGUI = 451;  // 竞技界面
    /// <summary>
    /// 3V3 band: 451 to 454. The hero soul band that follows holds only 501.
    /// </summary>
    public const int GUI_AthleticsCreateTeamGUI = 452;  // 创建队伍界面
    public const int GUI_AthleticsCalcGUI = 453;   // 结算界面
    public const int GUI_AthleticsShieldGUI = 454; // 屏蔽界面

    /////// GUI_SoulStone  （hero soul）
    /////////////////////////////////////////////////
    public const int GUI_HeroSoulGUI = 501;  // 刻印界面

    /////// reward
    /////////////////////////////////////////////////
    public const int GUI_VIPDesGUI = 551; // VIP说明界面
    /// <summary>
    /// Reward band: 551 to 560, contiguous.
    /// </summary>
    public const int GUI_RewardMainGUI = 552; // 福利主面板
    public const int GUI_RewardDailySignGUI = 553; // 每日签到
    public const int GUI_RewardSevenDayGUI = 554;// 七日签到
    public const int GUI_RewardCDKEYGUI = 555; // 兑换码
    public const int GUI_RewardOnLineGUI = 556; // 在线奖励
    public const int GUI_RewardInviteGUI = 557; // 邀请奖励
    public const int GUI_ViewMultipleRewardGUI = 558; // 收益查看
    public const int GUI_ViewRewardGUI = 559; // 查看奖励
    public const int GUI_RewardVIPGUI = 560;// VIP礼包

    /////// business (buy and sell)
    /////////////////////////////////////////////////
    public const int GUI_NPCBusinessGUI = 601; // npc 买卖界面
    public const int GUI_StoreBusinessGUI = 602;// 神秘商店
    public const int GUI_LuckyStoreGUI = 603;// 积分商城

    /// <summary>
    /// The auction id 604 and the log id 605 are set apart by blank lines but continue the business
    /// band from 601 through 606.
    /// </summary>
    public const int GUI_AuctionMainGUI =  604;// 拍卖

    public const int GUI_LuckyLogGUI = 605; // 抽奖记录
    public const int GUI_NPCQuickSellGUI = 606;// 快速出售

    /////// magic weapon
    ///  //////////////////////////////////////////////////////
    public const int GUI_MagicWeaponGUI = 651;  // 法 宝 祭炼、升级
    /// <summary>
    /// Magic weapon band: 651 to 654, which also includes GUI_BaGuaFuBenGUI at 654.
    /// </summary>
    public const int GUI_MagicWeaponAttisGUI = 652; // 法宝 天赋列表
    public const int GUI_MagicWeaponSwitchGUI = 653; // 法宝 法力传输
    public const int GUI_BaGuaFuBenGUI = 654; // 八卦副本结算界面

    /////// honor  use
    //////////////////////////////////////////////////////
    public const int GUI_HonorGUI = 701; // 称号界面
    public const int GUI_HonorShowGUI = 702;  // 称号获得

    /////// pet
    //////////////////////////////////////////////////////
    public const int GUI_PetGUI = 751; // 宠物界面
    /// <summary>
    /// Pet band: 751 to 758, contiguous.
    /// </summary>
    public const int GUI_SelectPetGUI = 752; // 宠物选择界面
    public const int GUI_PetSynthesisPreviewGUI=753;    //宠物突破预览
    public const int GUI_SelectPetSkillGUI = 754; // 宠物技能选择
    public const int GUI_ShowSkillDesGUI = 755; // 宠物技能描述
    public const int GUI_PetViwerGUI = 756; // 宠物天赋界面
	public const int GUI_PetLightAttrGUI = 757; // 宠物天赋点亮界面
    public const int GUI_PetIllustratedGUI = 758; // 宠物图鉴

    /////// task
    //////////////////////////////////////////////////////
    public const int GUI_TaskGUI = 801; // 任务列表窗口
    /// <summary>
    /// Task band: 801 to 806. The tiLi band that follows has only 851, and social has only 901 and
    /// 902.
    /// </summary>
    public const int GUI_BusinessRewardGUI = 802; // 商会任务自动完成窗口
    public const int GUI_CampRewardOneGUI = 803; // 阵营悬赏一键完成窗口
    public const int GUI_CampRewardTwoGUI = 804; // 阵营悬赏接取界面
    public const int GUI_TaskSubmitGoodsGUI = 805; // 阵营接取界面
    public const int GUI_NPCFunctionGUI = 806; // npc功能开启界面

    /////// tiLi  use
    //////////////////////////////////////////////////////
    public const int GUI_TiLiMainGUI = 851; // 获取体力界面

    /////// social  use
    //////////////////////////////////////////////////////
    public const int GUI_SocialGUI = 901; // 社会关系界面
    public const int GUI_SocialMiniGUI = 902; // 社会关系界面（mini）

    /////// social  payActivity
    //////////////////////////////////////////////////////
    public const int GUI_PayActivityMainGUI = 951;     // 充值活动母界面
    /// <summary>
    /// Pay activity band: 951 to 972, the longest single run in the class at 22 consecutive ids. It
    /// leaves 973 to 998 free below the system message id at 999.
    /// </summary>
    public const int GUI_FirstPayGUI = 952;            // 首冲好礼
    public const int GUI_SinglePayGUI = 953;           // 单笔充值
    public const int GUI_DailyFirstPayGUI = 954;        // 每日首冲
    public const int GUI_MultiDayPayGUI = 955;         // 连续多日
    public const int GUI_AccumulatedPayGUI = 956;      // 累计充值
    public const int GUI_DailyAccumulatedPayGUI = 957; // 每日累计
    public const int GUI_ConsumedGiftGUI = 958;        // 消费有礼
    public const int GUI_ConsumedRankingGUI = 959;    //消费排行
    public const int GUI_DigTreasureGUI = 960;         // 探宝活动
    public const int GUI_RechargeRankingGUI = 961;    //充值排行
    public const int GUI_MysteryShopGUI = 962;         // 每日神秘商店
    public const int GUI_MonthCardGUI = 963;           // 月卡特权
    public const int GUI_MultipleRewardsGUI = 964;     // 多倍收益
    public const int GUI_FirstChargeGUI = 965;         // 首次充值(注意和gui_PayActivityMain区分开)
    public const int GUI_InvestAtivityGUI = 966;       // 投资计划
    public const int GUI_ConsumedRebateGUI = 967;     // 消费返利
    public const int GUI_ViewRewardListGUI = 968;     // 查看奖励详细列表
    public const int GUI_RechargeRebateGUI = 969;      // 充值返利
    public const int GUI_HolidayGiftGUI = 970;        //节日礼包
    public const int GUI_WeeklySaleGUI = 971;        //周周特惠
    public const int GUI_SpiritBlessGUI = 972;        //神识祝福

    /////// rank board
    //////////////////////////////////////////////////////
    public const int GUI_RankBoardGUI = 1001; // 排行榜
    /// <summary>
    /// The rank board holds 1001 and 1002, and the mount band that follows holds 1051 and 1052.
    /// </summary>
    public const int GUI_RankActivityGUI = 1002;  // 排行奖励

    /////// mount
    //////////////////////////////////////////////////////
    public const int GUI_MountGUI = 1051; //坐骑界面(首次使用技能神马都是浮云)
    public const int GUI_MountIllustratedGUI = 1052; //坐骑图鉴

    /////// GrowupHelper
    //////////////////////////////////////////////////////
    public const int GUI_HelperMainGUI   = 1101; //小助手(炼气系统)主界面
    /// <summary>
    /// GrowupHelper band: 1101 to 1107, contiguous.
    /// </summary>
    public const int GUI_HelperPostGUI = 1102;//小助手建议界面（炼气系统）
    public const int GUI_HelperGrowGUI = 1103;//小助手炼气界面(突破界面)(炼气系统)
    public const int GUI_HelperScheduleGUI = 1104;//小助手 成长目标开启日程活动功能(炼气系统)
    public const int GUI_HelperWeekGUI = 1105;//小助手 本周推荐(炼气系统)
    public const int GUI_HelperFightingGUI = 1106;//小助手 战力提升(炼气系统)
    public const int GUI_HelperWeekDetailGUI = 1107;//小助手 本周推荐详细(炼气系统)

    /// <summary>
    /// 1151 stands alone with no heading, in the band after GrowupHelper.
    /// </summary>
    public const int GUI_RechargeGUI = 1151;//冲值界面
    

    /////// prerogative board
    //////////////////////////////////////////////////////
    public const int GUI_PrerogativeFuBenGUI = 1201;//特权副本界面
    /// <summary>
    /// Prerogative band: 1201 to 1206, contiguous.
    /// </summary>
    public const int GUI_WulinPartyGUI = 1202;  // 武林盛典界面
    public const int GUI_PartyCelebrate = 1203; //武林盛典助威结算界面
    public const int GUI_WulinPartyStatusGUI = 1204;  // 武林盛典当前开启状态
    public const int GUI_KillMonstersGUI = 1205;  // 剿魔界面
    public const int GUI_CollectionGUI = 1206; // 收集界面


    /////// horde waterDrop
    //////////////////////////////////////////////////////
    public const int GUI_HordeMainGUI     = 1251; //天下第一主界面
    /// <summary>
    /// Horde band: 1251 to 1258, contiguous.
    /// </summary>
    public const int GUI_HordeWelfareGUI = 1252; //天下第一福利
    public const int GUI_HordeActivityGUI = 1253; //天下第一活动
    public const int GUI_HordeOverViewGUI = 1254; //天下第一总览
    public const int GUI_HordeChooseGUI      = 1255; //天下第一阵营选择
    public const int GUI_HordeVoteGUI = 1256; //天下第一免战投票
    public const int GUI_HordeTreasureGUI    = 1257; //天下第一战魂区界面,包含战魂区塔
    public const int GUI_HordeGoldMountainGUI = 1258; //天下第一金山界面

    /////// guild guild
    //////////////////////////////////////////////////////
    public const int GUI_GuildRankGUI = 1301; // 宗门排行榜界面
    /// <summary>
    /// Guild band: 1301 to 1314 with 1313 not assigned, so 1314 is the highest guild id.
    /// </summary>
    public const int GUI_GuildViewGUI = 1302; // 宗门主界面
    public const int GUI_GuildResponseGUI = 1303; // 宗门响应界面
    public const int GUI_GuildFlagsGUI = 1304; // 宣旗界面
    public const int GUI_GuildApplysGUI = 1305; // 宗门申请界面
    public const int GUI_GuildMainGUI = 1306; // 宗门加入界面
    public const int GUI_GuildTreasuryGUI    = 1307; // 宗门宝库界面
    public const int GUI_GuildHomeRoberGUI   = 1308; // 流寇响应界面
    public const int GUI_GuildHomeBossGUI = 1309; // 清缴巨奸响应界面
    public const int GUI_BattleConfigGUI = 1310; // 宗门战配置界面
    public const int GUI_MatchTreeGUI = 1311; //树状比赛图
    public const int GUI_GuildBetGUI = 1312; //宗门战竞猜
    public const int GUI_BattleResultGUI = 1314; // 宗门战结果界面

    /////// others
    //////////////////////////////////////////////////////
    public const int GUI_MapGUI = 1351; // 小地图
    /// <summary>
    /// The last bands hold few ids: others has 1351 and 1352, resource has 1401, and welfare has
    /// 1451, the highest value in the class.
    /// </summary>
    public const int GUI_PilotGUI = 1352; // 领航界面

    /////// resource
    //////////////////////////////////////////////////////
    public const int GUI_ResourceGUI = 1401; // 资源界面

    /////// Welfare
    //////////////////////////////////////////////////////
    public const int GUI_WealfareGUI = 1451; // 福利界面
}

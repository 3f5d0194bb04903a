/*
 * Client-side state store and protocol handler for guild features, kept entirely in static fields
 * that the getters expose as live references. Most methods take an isReq flag. With true, they
 * build a Message from their arguments and send it. With false, they parse the server reply in the
 * exact field order it was written: first a leading short result code, where 0 continues and
 * negative codes open a tip and return, then the shared lists, counters and chat output are
 * updated. Handle* methods parse server pushes only. GetGuildBaseData must have filled
 * guild_base_data before member, guild or duty replies arrive, because those look up duty_infos
 * directly. The nested event classes turn dialog buttons back into requests.
 */
using UnityEngine;
using System.Collections.Generic;
using ComponentEngine;

/// <summary>
/// 公会系统管理类;
/// </summary>
public static class GuildManager
{
	#region static filed

	#region converter dictionary
	/// <summary>
	/// 公会职位枚举映射为社交面板菜单枚举;
	/// </summary>
    public static Dictionary<GuildDutyType, SocialMenuItem> GuildDutyTypeToSocialMenuItem = new Dictionary<GuildDutyType, SocialMenuItem>
    {
        {GuildDutyType.HuiZhang, SocialMenuItem.HuiZhang},
        {GuildDutyType.FuHuiZhang, SocialMenuItem.FuHuiZhang},
        {GuildDutyType.ZhangLao, SocialMenuItem.ZhangLao},
        {GuildDutyType.JingYing, SocialMenuItem.JingYing},
        {GuildDutyType.XinShou, SocialMenuItem.XinShou},
        {GuildDutyType.RongYuHuiYuan, SocialMenuItem.RongYuHuiYuan},
        {GuildDutyType.ZiShenHuiYuan, SocialMenuItem.ZiShenHuiYuan},
        {GuildDutyType.PuTongHuiYuan, SocialMenuItem.PuTongHuiYuan},
        {GuildDutyType.JianXiHuiYuan, SocialMenuItem.JianXiHuiYuan},
        {GuildDutyType.QianJinHuiHuan, SocialMenuItem.QianJinHuiHuan},
        {GuildDutyType.XinChengYuan, SocialMenuItem.XinChengyuan},
    };
    
	/// <summary>
	/// 社交面板菜单枚举映射为公会职位枚举;
	/// </summary>
	public static Dictionary<SocialMenuItem, GuildDutyType> SocialMenuItemToGuildDutyType = new Dictionary<SocialMenuItem, GuildDutyType>
    {
		{SocialMenuItem.HuiZhang,GuildDutyType.HuiZhang},
        {SocialMenuItem.FuHuiZhang,GuildDutyType.FuHuiZhang},
        {SocialMenuItem.ZhangLao,GuildDutyType.ZhangLao},
        {SocialMenuItem.JingYing,GuildDutyType.JingYing},
        {SocialMenuItem.XinShou,GuildDutyType.XinShou},
        {SocialMenuItem.RongYuHuiYuan,GuildDutyType.RongYuHuiYuan},
        {SocialMenuItem.ZiShenHuiYuan,GuildDutyType.ZiShenHuiYuan},
        {SocialMenuItem.PuTongHuiYuan,GuildDutyType.PuTongHuiYuan},
        {SocialMenuItem.JianXiHuiYuan,GuildDutyType.JianXiHuiYuan},
        {SocialMenuItem.QianJinHuiHuan,GuildDutyType.QianJinHuiHuan},
        {SocialMenuItem.XinChengyuan,GuildDutyType.XinChengYuan}
    };
    #endregion

	/// <summary>
	/// Filled only by the GetGuildBaseData reply and left untouched by Reset, so it survives a
	/// reset. Once it is set, later GetGuildBaseData requests are skipped. Its duty_infos table
	/// must contain every duty type the server later sends, or the direct indexer lookups in
	/// InitGuildInfo, GetGuildMembers and ManageGuild throw KeyNotFoundException.
	/// </summary>
	private static GuildBaseData guild_base_data = null;			//公会基础数据;
	/// <summary>
	/// Holds the pending guild-creation event the player created or responded to. It is filled by
	/// CreateGuild, ResponseGuildCreateEvent and the -4 branch of InitGuildInfo, and cleared when
	/// HandleGuildCreateResult reports any outcome or the player quits. CreateGuild and the -4
	/// branch also null player_guild when they fill it.
	/// </summary>
	private static GuildCreateEvent responsed_guild = null;			//玩家响应的公会;
	/// <summary>
	/// null means the player is in no guild. It is rebuilt as a new object by every successful
	/// InitGuildInfo reply, and set to null by creation failure, dissolution, quitting, being fired
	/// and Reset. Several handlers guard on it before writing fields, and some test it through an
	/// implicit bool conversion.
	/// </summary>
	private static GuildInfo player_guild = null;					//玩家所在公会;
	/// <summary>
	/// Points at an entry of guild_base_data.duty_infos, so it is shared with that table rather
	/// than copied. It is reassigned by InitGuildInfo, duty adjustments and impeachment. Reset and
	/// leaving the guild do not clear it.
	/// </summary>
	private static GuildDuty	player_duty = null;					//玩家的公会职位;

	/// <summary>
	/// Maps a guild id to that guild's member list. GetGuildMembers refills an existing list in
	/// place with Clear and Add, so any UI already holding the list reference sees the new
	/// contents. Quit, fire, agree-apply, duty and impeachment handlers patch the player's own
	/// guild entry only when it is present.
	/// </summary>
	private static Dictionary< long , List<GuildMember> > guilds_member_cache = new Dictionary<long, List<GuildMember>> ();		//公会成员缓存列表;

	/// <summary>
	/// 玩家公会成员;
	/// </summary>
	public static Dictionary<long,List<GuildMember>> GuildsMemberCache
	{
		// Returns the live dictionary itself, so changes made by callers alter the shared cache.
		get
		{
			return guilds_member_cache;
		}
	}

	/// <summary>
	/// Keyed by camp byte. GetGuildsRanks writes key 1 for the first camp block and key 2 for the
	/// second, and ApplyJoinGuild flips is_appled inside these lists.
	/// </summary>
	private static Dictionary<byte,List<GuildInfo>>	guilds_ranks = new Dictionary<byte, List<GuildInfo>>();				//公会排行;

	/// <summary>
	/// 公会排行;
	/// </summary>
	public static Dictionary<byte,List<GuildInfo>> GuildsRanks
	{
		get
		{
			return guilds_ranks;
		}
	}
	/// <summary>
	/// Pending creation events, rebuilt in full by each GetGuildCreateEvents reply.
	/// ResponseGuildCreateEvent removes an event when the server answers -4, and searches it when
	/// responsed_guild is null.
	/// </summary>
	private static List<GuildCreateEvent> guild_create_events = new List<GuildCreateEvent>();		//公会请求创建事件队列;
	
	/// <summary>
	/// 公会创建事件队列;
	/// </summary>
	public static List<GuildCreateEvent> GuildCreateEvents
	{
		get
		{
			return guild_create_events;
		}
	}
	
	#endregion

	#region static 属性

	/// <summary>
	/// 公会的基础静态数据(多数据来源于公会配置表,具体见公会设定文档);
	/// </summary>
	public static GuildBaseData GuildBaseData
	{
		get
		{
			return guild_base_data;
		}
	}

	/// <summary>
	/// 玩家所响应的公会;
	/// </summary>
	public static GuildCreateEvent ResponsedGuild
	{
		get
		{
			return responsed_guild;
		}
	}

	/// <summary>
	/// 玩家所在工会;
	/// </summary>
	public static GuildInfo PlayerGuild
	{
		get
		{
			return player_guild;
		}
	}

	/// <summary>
	/// 玩家的公会职位;
	/// </summary>
	public static GuildDuty PlayerDuty
	{
		get
		{
			return player_duty;
		}
	}

	/// <summary>
	/// 玩家是否是会长;
	/// </summary>
	public static bool IsLeader
	{
		get
		{
			// Compares the cached leader_id with the local player id and is false when there is no
			// guild. AdjustDuty and ImpeachGuildLeader rewrite leader_id, so this follows
			// leadership changes received through those handlers. QuitGuild reads it before
			// clearing player_guild.
			return player_guild != null && player_guild.leader_id == PlayerManager.player.id;
		}
	}

	/// <summary>
	/// Applicants as GuildMember objects, replaced by each GetGuildApplys reply. On AgreeApply the
	/// same object is moved into the member cache, with its duty fields filled in.
	/// </summary>
	private static List<GuildMember> guild_applys = new List<GuildMember> ();			//公会申请者列表;

	/// <summary>
	/// 公会申请者列表;
	/// </summary>
	public static List<GuildMember> GuildApplys
	{
		get
		{
			return guild_applys;
		}
	}

	/// <summary>
	/// Adds one to the red-dot count in RefreshRedDotOnFightGUI. It is set by incoming applications
	/// and by an applications reply with at least one entry, and is reset to false only by Reset
	/// within this class.
	/// </summary>
	public static bool isApplysNeedTips = false;           //审批有未读消息

	/// <summary>
	/// Replaced in full by each GetGuildFlags reply. GrabGuildFlag re-requests it only while the
	/// flag window is open.
	/// </summary>
	private static List<GuildFlag> guild_flags = new List<GuildFlag> ();					//公会战旗列表;

	/// <summary>
	/// 公会战旗列表;
	/// </summary>
	public static List<GuildFlag> GuildFlags
	{
		get
		{
			return guild_flags;
		}
	}

	/// <summary>
	/// Replaced by GetGuildBenefitData. Gate checks and claim handlers look entries up by
	/// GuildBenefitType, so an empty list makes those lookups return null.
	/// </summary>
	private static List<GuildBenefit> guild_benefits = new List<GuildBenefit> ();			//公会福利列表;

	/// <summary>
	/// 公会福利列表;
	/// </summary>
	public static List<GuildBenefit>	GuildBenefits
	{
		get
		{
			return guild_benefits;
		}
	}

	/// <summary>
	/// Draw count left. It is set by GetGuildTreasuryData and decremented once per successful
	/// DrawLottery reply, and reaching 0 or below marks the Treasury benefit as claimed.
	/// </summary>
	private static short treasury_draw_lottery_times = 0;		//宝库抽奖可抽奖次数;
	/// <summary>
	/// Next draw's contribution cost. DrawLottery overwrites it with the value the server returns
	/// after each draw.
	/// </summary>
	private static int draw_lottery_cost_contribution_value = 0;		//宝库抽奖消耗的贡献值;
	/// <summary>
	/// Filled only from the treasury reply and read through RateToDrawRareItem.
	/// </summary>
	private static float rate_to_draw_rare_item = 0f;			//宝库抽奖抽中稀世宝物的概率;

	/// <summary>
	/// 宝库抽奖可抽奖次数;
	/// </summary>
	public static short TreasuryDrawLotteryTimes
	{
		get
		{
			return treasury_draw_lottery_times;
		}
	}

	/// <summary>
	/// 宝库抽奖消耗的贡献值;
	/// </summary>
	public static int DrawLotteryCostContributionValue
	{
		get
		{
			return draw_lottery_cost_contribution_value;
		}
	}

	/// <summary>
	/// 宝库抽奖抽中稀世宝物的概率;
	/// </summary>
	public static float RateToDrawRareItem
	{
		get
		{
			return rate_to_draw_rare_item;
		}
	}

	/// <summary>
	/// Current treasury contents, replaced by each GetGuildTreasuryData reply.
	/// </summary>
	private static List<GuildTreasuryItem> guild_treasury_items = new List<GuildTreasuryItem> ();		//公会宝库物品列表;

	/// <summary>
	/// 公会宝库物品列表;
	/// </summary>
	public static List<GuildTreasuryItem> GuildTreasuryItems
	{
		get
		{
			return guild_treasury_items;
		}
	}

	/// <summary>
	/// Treasury activity log. It is replaced by GetGuildTreasuryData and appended to by
	/// HandleTreasuryLogNotify, and both set is_dirty so the cached display height is recomputed.
	/// </summary>
	private static List<GuildTreasuryLog> guild_treasury_logs = new List<GuildTreasuryLog> ();		//公会宝库动态列表;
	
	/// <summary>
	/// 公会宝库动态列表;
	/// </summary>
	public static List<GuildTreasuryLog> GuildTreasuryLogs
	{
		get
		{
			return guild_treasury_logs;
		}
	}

	/// <summary>
	/// Match bracket and bet state. It is created lazily by DragonTigerMatch, or reset and refilled
	/// in place by GetGuildMatchInfo.
	/// </summary>
	private static GuildMatchEvent dragon_tiger_match = null;							//龙虎战事件;

	/// <summary>
	/// 公会龙虎竞猜;
	/// </summary>
	public static GuildMatchEvent DragonTigerMatch
	{
		get
		{
			// The lazy creation means the property never yields null, whereas PickBetReward reads
			// the field and checks it for null itself.
			if( dragon_tiger_match == null )
			{
				dragon_tiger_match = new GuildMatchEvent();
			}
			return dragon_tiger_match;
		}
	}

	/// <summary>
	/// Cache flag for guild_treasury_log_height. It starts true so the first height request
	/// computes a value.
	/// </summary>
	private static bool	is_dirty = true;						//标志公会相关数据是否已经改变;
	private static float	guild_treasury_log_height = 0f;			//公会宝库动态界面高度;
	/// <summary>
	/// 公会宝库动态界面高度;
	/// </summary>
	public static float GuildTreasuryLogHeight(float line_width)
	{
		// Sums View(line_width).maxHeight over every log only when the cache is dirty, then clears
		// the flag. Until the logs change, later calls return that sum for any line_width.
		// Example: three logs of heights 20, 35 and 20 give 75.
		if( is_dirty )
		{
			guild_treasury_log_height = 0f;
			for( int i = 0 ; i < guild_treasury_logs.Count; ++i )
			{
				guild_treasury_log_height += guild_treasury_logs[i].View(line_width).maxHeight;
			}
			is_dirty = false;
		}

		return guild_treasury_log_height;
	}

	/// <summary>
	/// Replaced by GetGuildFacilityData. UpgradeGuildFacility updates the matching entry in place.
	/// </summary>
	private static List<GuildFacility> guild_facilities = new List<GuildFacility> ();		//公会设施列表;

	/// <summary>
	/// 公会设施列表;
	/// </summary>
	public static List<GuildFacility> GuildFacilities
	{
		get
		{
			return guild_facilities;
		}
	}

	/// <summary>
	/// Kept sorted by ComparisonActivity after each load. Handlers find entries by
	/// GuildActivityType and write state, battle_state and team lists directly.
	/// </summary>
	private static List<GuildActivity> guild_activities = new List<GuildActivity> ();		//公会活动列表;
	/// <summary>
	/// GetGuildActivitiesData sends its request only while this is true. Loot, boss, robber and
	/// login-failure handlers and Reset set it back to true.
	/// </summary>
	private static bool is_activities_dirty = true;											//公会活动列表数据是否脏了;
	/// <summary>
	/// 公会活动列表;
	/// </summary>
	public static List<GuildActivity> GuildActivities
	{
		get
		{
			return guild_activities;
		}
	}

	/// <summary>
	/// All spa bosses from the last home-boss reply. The companion list holds only today's entries.
	/// </summary>
	private static List<GuildHomeMonster> guild_spa_bosses = new List<GuildHomeMonster> ();			//公会温泉BOSS;
	private static List<GuildHomeMonster> today_guild_spa_bosses = new List<GuildHomeMonster> ();	//今日将要激活的公会温泉BOSS;

	/// <summary>
	/// 公会温泉BOSS;
	/// </summary>
	public static List<GuildHomeMonster> GuildHomeBosses
	{
		get
		{
			return guild_spa_bosses;
		}
	}

	/// <summary>
	/// 今日将要激活的公会温泉BOSS;
	/// </summary>
	public static List<GuildHomeMonster> TodayGuildHomeBosses
	{
		get
		{
			return today_guild_spa_bosses;
		}
	}

	/// <summary>
	/// Robbers for the home defence, with their wave count kept in rober_wave_count. Both are
	/// filled by GetGuildHomeRobberData.
	/// </summary>
	private static List<GuildHomeMonster> guild_home_robers = new List<GuildHomeMonster> ();		//公会财宝强盗;

	/// <summary>
	/// 公会财宝强盗;
	/// </summary>
	public static List<GuildHomeMonster> GuildHomeRobers
	{
		get
		{
			return guild_home_robers;
		}
	}

	/// <summary>
	/// These five counters are all set by GetGuildHomeBossData. Reset zeroes only current_spa_count
	/// and today_spa_count, so the other three keep their values until the next boss data reply.
	/// </summary>
	private static short current_spa_count = 0;						//今日当前所有已开始的家园BOSS个数;
	private static short today_spa_count = 0;						//今日所有家园BOSS个数;
	private static short activated_boss_count = 0;					//可激活BOSS数量,即当前满足家园BOSS激活条件的BOSS数量;
	private static short today_activated_boss_count = 0;			//今日已开启BOSS个数
	private static short killed_boss_count = 0;						//已击杀BOSS数量;

	/// <summary>
	/// 判断BOSS温泉是否已经全部开启(当前家园BOSS个数==家长所有家园BOSS个数);
	/// </summary>
	public static short CurrentSpaCount
	{
		get
		{
			return current_spa_count;
		}
	}

	/// <summary>
	/// 家园BOSS可激活个数;
	/// </summary>
	public static short ActivatedBossCount
	{
		get
		{
			return activated_boss_count;
		}
	}

	/// <summary>
	/// 家园BOSS已击杀个数;
	/// </summary>
	public static short KilledBossCount
	{
		get
		{
			return killed_boss_count;
		}
	}

	/// <summary>
	/// 温泉池中所有当日的BOSS个数;
	/// </summary>
	public static short TodaySpaCount
	{
		get
		{
			return today_spa_count;
		}
	}

	/// <summary>
	/// 今日已开启BOSS个数;
	/// </summary>
	public static short TodayActivatedBossCount
	{
		get
		{
			return today_activated_boss_count;
		}
	}

	/// <summary>
	/// Read as a byte from the robber data reply and zeroed by Reset.
	/// </summary>
	private static byte rober_wave_count = 0;						//家园强盗的波数;

	/// <summary>
	/// 家园强盗的波数；
	/// </summary>
	public static byte RoberWaveCount
	{
		get
		{
			return rober_wave_count;
		}
	}

	/// <summary>
	/// Counts successful InitGuildInfo replies. The first one, seen at 0, triggers one-time fetches
	/// of benefits, activities and members. Reset returns it to 0 so those fetches run again.
	/// </summary>
	private static int req_init_count = 0;							//向服务端请求的初始化次数;

	#endregion

	#region static function

	/// <summary>
	/// 公会相关数据重置;
	/// </summary>
	public static void Reset()
	{
		// Clears per-session guild state. guild_base_data, player_duty and dragon_tiger_match are
		// not touched, so static config stays loaded and a later GetGuildBaseData request is
		// skipped.
		responsed_guild = null;
		player_guild = null;
		
		guilds_member_cache.Clear ();
		guilds_ranks.Clear ();
		guild_create_events.Clear ();
		guild_applys.Clear ();
		guild_flags.Clear ();
		guild_benefits.Clear ();
		
		treasury_draw_lottery_times = 0;
		draw_lottery_cost_contribution_value = 0;
		rate_to_draw_rare_item = 0f;
		
		guild_treasury_items.Clear ();
		guild_treasury_logs.Clear ();

		guild_facilities.Clear ();
		guild_activities.Clear ();

		guild_spa_bosses.Clear ();
		today_guild_spa_bosses.Clear ();
		guild_home_robers.Clear ();
		
		current_spa_count = 0;
		today_spa_count = 0;
		rober_wave_count = 0;
		// Lets the next GetGuildActivitiesData request go out after a reset.
		is_activities_dirty = true;
		
		req_init_count = 0;

		isApplysNeedTips = false;
	}

	/// <summary>
	/// 打开公会商店界面;
	/// </summary>
	public static void OpenGuildStoreGUI()
	{
		// The checks run in order: in a guild, Store benefit present, guild level, then join days.
		// The NPC shop opens only when all of them pass, and each failure shows a single tip and
		// returns.
		if( player_guild == null )
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("您还没加入公会!")));
			return;
		}
		GuildBenefit benefit = guild_benefits.Find (item => item.type == GuildBenefitType.Store);
		// No Store entry means the benefit data is missing. The method falls back to the main
		// guild window's Benefit tab, reusing an open window or creating one.
		if (benefit == null) 
		{
			GuildMainGUI main = (GuildMainGUI)Control.guiManager.FindGUI(GUIEnum.GuildMainGUI);
			if( main != null )
			{
				// Already on the Benefit tab, so nothing is reselected and no tip is shown.
				if( main.CurrentTag == GuildMainGUI.GuildGUITag.Benefit )
				{
					return;
				}
				main.SelectTag(GuildMainGUI.GuildGUITag.Benefit,true);
			}
			else
			{
				Control.guiManager.OpenGUI(new GuildMainGUI(GuildMainGUI.GuildGUITag.Benefit,true));
			}
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("请手动打开公会商店界面,进行查看!")));
			return;
		}

		// Example: guild level 3 with guild_level_req 5 shows the tip with 5 and stops before the
		// join-days check.
		if( player_guild.level < benefit.guild_level_req )
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f,string.Format( S._("公会等级不足{0}级,尚未开放!"), benefit.guild_level_req)));
			return;
		}
		if( player_guild.player_join_days < benefit.join_days_req )
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f,string.Format( S._("您的入会天数不足{0}天!"), benefit.join_days_req)));
			return;
		}

		// store_npc_id comes from the guild info reply and is refreshed by HandleUpdateGuild on
		// level-up.
		Control.guiManager.OpenGUI (new NPCBusinessGUI (player_guild.store_npc_id, S._("公会商店")));
	}

	/// <summary>
	/// 打开公会宝库界面;
	/// </summary>
	public static void OpenGuildTreasuryGUI()
	{
		// Follows the same flow as the store, but checks no join days on the client. The server's
		// -4 reply to DrawLottery covers that case.
		if( player_guild == null )
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("您还没加入公会!")));
			return;
		}
		GuildBenefit benefit = guild_benefits.Find (item => item.type == GuildBenefitType.Treasury);
		if (benefit == null) 
		{
			GuildMainGUI main = (GuildMainGUI)Control.guiManager.FindGUI(GUIEnum.GuildMainGUI);
			if( main != null )
			{
				if( main.CurrentTag == GuildMainGUI.GuildGUITag.Benefit )
				{
					return;
				}
				main.SelectTag(GuildMainGUI.GuildGUITag.Benefit,true);
			}
			else
			{
				Control.guiManager.OpenGUI(new GuildMainGUI(GuildMainGUI.GuildGUITag.Benefit,true));
			}
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("请手动打开公会宝库界面,进行查看!")));
			return;
		}
		
		// Example: level 2 against a requirement of 4 stops here with a tip showing 4.
		if( player_guild.level < benefit.guild_level_req )
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f,string.Format(S._("公会等级不足{0}级,尚未开放!"), benefit.guild_level_req)));
			return;
		}
		
		Control.guiManager.OpenGUI (new GuildTreasuryGUI ());
	}
	
	/// <summary>
	/// 打开公会设施界面;
	/// </summary>
	public static void OpenGuildFacilityGUI()
	{
		// Requires only guild membership. An already open main window has its tab switched instead
		// of a second window being opened.
		if( player_guild == null )
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("您还没加入公会!")));
			return;
		}
		GuildMainGUI main = (GuildMainGUI)Control.guiManager.FindGUI(GUIEnum.GuildMainGUI);
		if( main != null )
		{
			if( main.CurrentTag == GuildMainGUI.GuildGUITag.Facility )
			{
				return;
			}
			main.SelectTag(GuildMainGUI.GuildGUITag.Facility,true);
		}
		else
		{
			Control.guiManager.OpenGUI(new GuildMainGUI(GuildMainGUI.GuildGUITag.Facility,true));
		}
	}

	/// <summary>
	/// 打开公会活动界面;
	/// </summary>
	public static void OpenGuildActivityGUI()
	{
		// Same tab-switching pattern as the facility method, with the Activity tab.
		if( player_guild == null )
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("您还没加入公会!")));
			return;
		}
		GuildMainGUI main = (GuildMainGUI)Control.guiManager.FindGUI(GUIEnum.GuildMainGUI);
		if( main != null )
		{
			if( main.CurrentTag == GuildMainGUI.GuildGUITag.Activity )
			{
				return;
			}
			main.SelectTag(GuildMainGUI.GuildGUITag.Activity,true);
		}
		else
		{
			Control.guiManager.OpenGUI(new GuildMainGUI(GuildMainGUI.GuildGUITag.Activity,true));
		}
	}

	/// <summary>
	/// 获取公会基础数据;
	/// </summary>
	public static void GetGuildBaseData( bool isReq , Message msg )
	{
		// The request is sent at most once while guild_base_data is set, since Reset does not
		// clear it.
		if( isReq )
		{
			if( guild_base_data != null )
			{
				return;
			}
			msg = new Message(MessageID.GetGuildBaseDataReq);
			msg.Send ();
		}
		else
		{
			// Only -1 and -2 stop parsing. With no default branch, any other code carries on to
			// read the body as on success.
			short type = msg.GetShort ();
			switch(type)
			{
			case 0:
				break;
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("获取公会数据失败(错误码:-1)"),Color.red));
				return;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("获取公会数据失败,服务器错误(错误码:-2)"),Color.red));
				return;
			}

			//获取公会基础数据;
			guild_base_data = new GuildBaseData ();
			// These reads must follow the server's write order exactly, because every field is
			// read sequentially from the same buffer.
			guild_base_data.create_guild_lv_req = msg.GetShort ();
			guild_base_data.create_guild_value_type_req = msg.GetByte ();
			guild_base_data.create_guild_value_count_req = msg.GetInt ();
			guild_base_data.create_need_responders_num = msg.GetByte ();
			guild_base_data.change_camp_need_responders_scale = msg.GetFloat ();
			guild_base_data.join_guild_lv_req = msg.GetShort ();
			guild_base_data.impeach_days_req = msg.GetByte ();
			guild_base_data.impeach_value_type_req = (EnumManager.EnumEconomicValue)msg.GetByte ();
			guild_base_data.impeach_value_count_req = msg.GetInt ();
			guild_base_data.desc = msg.GetString ();
			//获取公会职位数据;
			short count = msg.GetShort ();
			// Each duty entry is a type byte, a name, an authority string and a level byte, in
			// that order.
			for( int i = 0 ; i < count ; ++i )
			{
				GuildDuty duty = new GuildDuty();
				duty.type = (GuildDutyType)msg.GetByte();
				duty.name = msg.GetString();
				duty.authority = msg.GetString();
				// Example: "1|3|x" splits into three parts, adding authorities 1 and 3 while "x"
				// fails TryParse and is skipped. An empty string yields one empty part and no
				// authorities.
				string[] authorities = duty.authority.Split(new char[]{'|'});
				for( int j = 0 ; j < authorities.Length; ++j )
				{
					int authority = -1;
					if( int.TryParse(authorities[j], out authority ) )
					{
						duty.authorities.Add((GuildAuthority)authority);
					}
				}
				duty.level = msg.GetByte();
				// Dictionary.Add throws ArgumentException if one reply repeats a duty type.
				guild_base_data.duty_infos.Add(duty.type,duty);
			}
			//获取龙虎战静态数据;
			guild_base_data.bet_value_type = (EnumManager.EnumEconomicValue)msg.GetByte();
			guild_base_data.bet_win_odds = msg.GetFloat();
			guild_base_data.bet_lose_odds = msg.GetFloat();
			guild_base_data.bet_levels.Clear();
			count = msg.GetShort();
			// Each bet level pairs a role level requirement with a bet amount, kept in the order
			// received.
			for( int i = 0 ; i < count; ++i )
			{
				GuildBetLevel level = new GuildBetLevel();
				level.role_level_req = msg.GetShort();
				level.bet_value_count = msg.GetInt();
				guild_base_data.bet_levels.Add(level);
			}
		}
	}
	
	/// <summary>
	/// 获取公会信息;
	/// </summary>
	public static void InitGuildInfo( bool isReq , Message msg)
	{
		// Unlike GetGuildBaseData this request has no cache check. Join, approval, creation and
		// response paths call it to refresh the guild snapshot.
		if( isReq )
		{
			msg = new Message(MessageID.InitGuildInfoReq);
			msg.Send ();
		}
		else
		{
			// -3 returns and leaves all state as it was. -4 means the body carries a pending
			// creation event instead of a guild.
			short type = msg.GetShort ();
			switch(type)
			{
			case 0:
				break;
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("获取公会信息失败(错误码:-1)"),Color.red));
				return;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("获取公会信息失败,服务器错误(错误码:-2)"),Color.red));
				return;
			case -3:
				return;
			case -4: 
				// This branch fills responsed_guild from the body and sets player_guild to null,
				// so the player is treated as waiting on a creation.
				responsed_guild = new GuildCreateEvent();
				responsed_guild.id = msg.GetLong();
				responsed_guild.name = msg.GetString();
				responsed_guild.camp = msg.GetByte();
				responsed_guild.creator_id = msg.GetInt();
				responsed_guild.creator_name = msg.GetString();
				player_guild = null;
				return;
			}

			// A new GuildInfo is built on every reply, so code still holding the previous object
			// does not see these values.
			player_guild = new GuildInfo();
			player_guild.id = msg.GetLong ();
			player_guild.name = msg.GetString ();
			player_guild.camp = msg.GetByte ();
			player_guild.leader_id = msg.GetInt ();
			player_guild.leader_name = msg.GetString ();
			player_guild.level = msg.GetShort ();
			player_guild.store_npc_id = msg.GetInt ();
			player_guild.totle_members_num = msg.GetShort ();
			player_guild.current_members_num = msg.GetShort ();
			player_guild.current_exp = msg.GetInt ();
			player_guild.upgrade_need_exp = msg.GetInt ();
			player_guild.gold_coin_num = msg.GetInt ();
			player_guild.silver_coin_num = msg.GetInt ();
			player_guild.force_value = msg.GetInt ();
			player_guild.notice = msg.GetString ();
			player_guild.rank = msg.GetShort ();
			player_guild.need_active_value = msg.GetShort ();
			player_guild.current_active_value = msg.GetShort ();
			player_guild.need_depression_days = msg.GetShort ();
			player_guild.current_depression_days = msg.GetShort ();
			player_guild.flag_id = msg.GetInt();
			player_guild.flag_name = msg.GetString();
			player_guild.flag_icon_file = msg.GetString();
			player_guild.total_land_num = msg.GetByte();
			player_guild.current_land_num = msg.GetByte();
			player_guild.plunder_num = msg.GetInt();
			player_guild.change_camp_cd = msg.GetInt();
			player_guild.change_camp_deadline = msg.GetInt();
			player_guild.change_camp_agree_num = msg.GetShort();
			player_guild.is_agree_change_camp = msg.GetByte() == 1;
			// The duty type is read between change-camp data and join days because that is where
			// the server writes it. It is converted to a duty entry only after all fields are
			// read.
			GuildDutyType duty_type = (GuildDutyType)msg.GetByte();
			player_guild.player_join_days = msg.GetInt();

			// Needs guild_base_data already loaded: a null table throws NullReferenceException and
			// an unknown type throws KeyNotFoundException.
			player_duty = guild_base_data.duty_infos[duty_type];
			// Time.time truncated to whole seconds marks when this snapshot arrived. Example:
			// 125.8 becomes 125.
			player_guild.get_data_time = (int)Time.time;
			
			//修改玩家角色的状态面板显示;
			DomeSceneCore.Instance.LocalPlayerUnit.Draw.ModifyGuildInfo(player_guild.name, player_duty.name, player_guild.flag_icon_file);

			//部分首次初始化的拉取行为;
			if( req_init_count == 0 )
			{
				//检测公会活跃度，给出连续萧条提示;
				if( player_guild.current_depression_days > 3 )
				{
					//服务端无提示信息，则客户端自动添加公会萧条时间提示信息;
					string mess = string.Format( S._("公会已经连续萧条{0}天,快召回昔日的伙伴们,一起重整旗鼓吧!"), player_guild.current_depression_days );
					// Fires only above 3 days. Example: 4 depression days posts the message with
					// 4, while exactly 3 posts nothing.
					ChatSystemManager.HandleLoaclMessage(mess , ChatMessageChannel.UnionChannel, 0);
				}
				//请求公会福利数据;
				if( guild_benefits.Count == 0 )
				{
					// Fetched only while the list is empty, so later benefit refreshes need an
					// explicit call.
					GetGuildBenefitData(true,null);
				}
				//请求公会活动数据;
				if( guild_activities.Count == 0 )
				{
					// Also gated by is_activities_dirty inside GetGuildActivitiesData.
					GetGuildActivitiesData(true,null);
				}
				//请求玩家公会成员数据;
				if (!guilds_member_cache.ContainsKey (player_guild.id)) 
				{
					// Members are fetched only when no cache entry exists for this guild id.
					GetGuildMembers( true , player_guild.id, null );
				}
			}
			// Incremented after the first-time block so only the first successful reply runs it.
			req_init_count ++;

			// Sent on every successful reply. If the answer holds any applications, the red-dot
			// flag is set.
			GetGuildApplys(true,null);           //向服务器发出检查是否有新申请的请求
		}
	}

	/// <summary>
	/// 获取公会成员列表;
	/// </summary>
	public static void GetGuildMembers( bool isReq , long guild_id , Message msg )
	{
		// Works for any guild id, not only the player's, and the reply fills guilds_member_cache
		// under that id.
		if( isReq )
		{
			msg = new Message( MessageID.GetGuildMembersReq );
			msg.PutLong( guild_id );
			msg.Send();
		}
		else
		{
			short type = msg.GetShort ();
			switch(type)
			{
			case 0:
				break;
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("获取公会成员列表失败(错误码:-1)"),Color.red));
				return;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("获取公会成员列表失败,服务器错误(错误码:-2)"),Color.red));
				return;
			}

			//获取公会成员列表;
			guild_id = msg.GetLong();
			string guild_name = msg.GetString();
			short count = msg.GetShort ();
			List< GuildMember > members = null;
			// The existing list is reused so outside references stay valid, and a new list is
			// added only for an unseen guild.
			if( guilds_member_cache.ContainsKey(guild_id) )
			{
				members = guilds_member_cache[guild_id];
				members.Clear ();
			}
			else
			{
				members = new List<GuildMember>();
				guilds_member_cache.Add( guild_id , members );
			}

			for( int i = 0 ; i < count ; ++ i)
			{
				GuildMember guild_member = new GuildMember ();
				guild_member.id = msg.GetInt ();
				guild_member.name = msg.GetString ();
				guild_member.profession = msg.GetByte ();
				guild_member.vip_lv = msg.GetByte ();
				guild_member.level = msg.GetShort ();
				guild_member.duty_type = (GuildDutyType)msg.GetByte ();
				// Each member's duty object is shared from duty_infos, so an unknown duty type
				// throws KeyNotFoundException.
				guild_member.duty = guild_base_data.duty_infos[guild_member.duty_type];
				guild_member.rank = msg.GetShort ();
				guild_member.force_value = msg.GetInt ();
				guild_member.contribution_value = msg.GetInt ();
				guild_member.is_online = (msg.GetByte()==1);
				guild_member.join_days = msg.GetInt();
				guild_member.last_login_days = msg.GetInt();
				members.Add (guild_member);
			}

			//若是玩家公会成员，则按照在线状态、职位、加入天数、人物战力,排列位次;
			if( PlayerGuild && PlayerGuild.id == guild_id )
			{
				// Own-guild lists also sort by online status, while other guilds' lists ignore it.
				members.Sort(ComparisonSelfGuildMember);
			}
			else //无需按照在线状态排列，仅按照职位、加入天数、战力排序;
			{
				members.Sort(ComparisonOtherGuildMember);
			}
		}
	}

	/// <summary>
	/// 自身公会成员对比函数;
	/// </summary>
	public static int ComparisonSelfGuildMember(GuildMember member1 , GuildMember member2)
	{
		//在线成员排在前面;
		int ret = member2.is_online.CompareTo(member1.is_online);
		
		// Worked case: A online, B offline gives false.CompareTo(true) = -1, so A sorts first.
		// With both online and duty values 2 and 5, A (2) comes first. With equal duty and join
		// days 30 versus 10, the 30-day member comes first.
		if( ret == 0 )//在线状态相同时，按职位升序，再按加入天数降序，最后按战力降序排列;
		{
			ret = member1.duty_type.CompareTo(member2.duty_type);
			if( ret == 0 )
			{
				ret = member2.join_days.CompareTo(member1.join_days);
				if( ret == 0 )
				{
					return member2.force_value.CompareTo(member1.force_value);
				}
			}
		}
		return ret;
	}
	
	/// <summary>
	/// 其它公会成员对比函数;
	/// </summary>
	public static int ComparisonOtherGuildMember(GuildMember member1 , GuildMember member2)
	{
		//按职位升序，再按加入天数降序，最后按战力降序排列;
		int ret = member1.duty_type.CompareTo(member2.duty_type);
		// Example: two members with equal duty and join days but force 900 and 1200 sort the 1200
		// member first, because the arguments are swapped for descending order.
		if( ret == 0 )
		{
			ret = member2.join_days.CompareTo(member1.join_days);
			if( ret == 0 )
			{
				return member2.force_value.CompareTo(member1.force_value);
			}
		}
		return ret;
	}

	/// <summary>
	/// 获取公会排行;
	/// </summary>
	public static void GetGuildsRanks( bool isReq , Message msg)
	{
		// The reply replaces every ranking. Both camp lists are rebuilt from two consecutive
		// blocks in the same message.
		if( isReq )
		{
			msg = new Message(MessageID.GetGuildsRanksReq);
			msg.Send();
		}
		else
		{
			short type = msg.GetShort ();
			switch(type)
			{
			case 0:
				break;
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("获取公会排行失败(错误码:-1)"),Color.red));
				return;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("获取公会排行失败,服务器错误(错误码:-2)"),Color.red));
				return;
			}

			//获取公会排行列表;
			guilds_ranks.Clear ();
			List<GuildInfo> guilds = new List<GuildInfo> ();
		    //旗衡阵营;
			short count = msg.GetShort ();
			for( int i = 0 ; i < count ; ++ i)
			{
				GuildInfo info = new GuildInfo();
				// The server does not send camp per entry, so the block position sets it: the
				// first block is camp 1.
				info.camp = (byte)1;
				info.id = msg.GetLong ();
				info.name = msg.GetString();
				info.level = msg.GetShort ();
				info.totle_members_num = msg.GetShort ();
				info.current_members_num = msg.GetShort ();
				info.force_value = msg.GetInt ();
				info.is_appled = msg.GetByte() == 1;

				guilds.Add( info );
			}
			// Add is safe here because guilds_ranks was cleared above.
			guilds_ranks.Add((byte)1,guilds);
			
			guilds = new List<GuildInfo> ();
			//渊虹阵营;
			count = msg.GetShort ();
			for( int i = 0 ; i < count ; ++ i)
			{
				GuildInfo info = new GuildInfo();
				// The second block is camp 2.
				info.camp = (byte)2;
				info.id = msg.GetLong ();
				info.name = msg.GetString();
				info.level = msg.GetShort ();
				info.totle_members_num = msg.GetShort ();
				info.current_members_num = msg.GetShort ();
				info.force_value = msg.GetInt ();
				info.is_appled = msg.GetByte() == 1;
				
				guilds.Add( info );
			}
			guilds_ranks.Add((byte)2,guilds);
		}
	}

	/// <summary>
	/// 获取公会创建事件队列;
	/// </summary>
	public static void GetGuildCreateEvents( bool isReq , Message msg)
	{
		if( isReq )
		{
			msg = new Message(MessageID.GetGuildCreateEventReq);
			msg.Send();
		}
		else
		{
			short type = msg.GetShort ();
			switch(type)
			{
			case 0:
				break;
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("获取公会创建事件失败(错误码:-1)"),Color.red));
				return;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("获取公会创建事件失败,服务器错误(错误码:-2)"),Color.red));
				return;
			}
			//获取公会创建事件列表;
			guild_create_events.Clear ();
			// A zero count leaves the queue empty after the Clear.
			short count = msg.GetShort ();
			for( int i = 0 ; i < count ; ++ i)
			{
				GuildCreateEvent item = new GuildCreateEvent();
				item.id = msg.GetLong ();
				item.name = msg.GetString ();
				item.creator_id = msg.GetInt ();
				item.creator_name = msg.GetString ();
				item.need_responders_num = msg.GetShort ();
				item.current_responders_num = msg.GetShort ();
				item.create_deadline = msg.GetInt ();
				// Stamps the receipt time in whole seconds next to the server's create_deadline
				// value.
				item.get_data_time = (int)Time.time;
				
				guild_create_events.Add (item);
			}
		}
	}

	/// <summary>
	/// 请求创建公会;
	/// </summary>
	public static void CreateGuild( bool isReq , string name , Message msg)
	{
		if( isReq )
		{
			// Refused on the client when bCamp is 0, so the request is never sent.
			if( PlayerManager.player.bCamp == 0)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("您必须先加入一个阵营，才能申请创建公会"),Color.red));
				return;
			}
			msg = new Message( MessageID.CreateGuildReq );
			msg.PutString( name );
			msg.Send();
		}
		else
		{
			short type = msg.GetShort ();
			switch(type)
			{
			case 0:
				// Success opens the response window and an info window, then continues to parse
				// the body.
				Control.guiManager.OpenGUI(new GuildResponseGUI());
				Control.guiManager.OpenGUI(new ShowInfoGUI(S._("恭喜您,公会创建申请成功,赶快号召小伙伴响应您的申请吧!"),null));
				break;
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("申请创建公会失败(错误码:-1)"),Color.red));
				return;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("申请创建公会失败,服务器错误(错误码:-2)"),Color.red));
				return;
			case -3:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("您已经加入公会，无法申请创建公会"),Color.red));
				return;
			case -4:
				Control.guiManager.OpenGUI(new ShowInfoGUI(S._("该阵营公会数量已经饱和!\n您可以考虑加入其他公会或者等待其他公会解散后再来争取名额!"),null));
				return;
			case -5:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("公会名称不合法"),Color.red));
				return;
			case -6:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("您的资金不足，无法创建公会"),Color.red));
				return;
			case -7:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("您的等级不足，无法创建公会"),Color.red));
				return;
			case -8:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("该公会名称已存在"),Color.red));
				return;
			}

			// The server sends only id and name, so camp and creator come from the local player.
			responsed_guild = new GuildCreateEvent ();
			responsed_guild.id = msg.GetLong ();
			responsed_guild.name = msg.GetString ();
			responsed_guild.camp = PlayerManager.player.bCamp;
			responsed_guild.creator_id = (int)PlayerManager.player.id;
			responsed_guild.creator_name = PlayerManager.player.strName;
			// player_guild is cleared. The client then deducts create_guild_value_count_req of
			// create_guild_value_type_req from the player; with a cost of 500 it adds -500.
			player_guild = null;

			//客户端处理;
			//客户端扣除响应需要的费用;
			PlayerManager.player.AddOrReduceEconomicValue( (EnumManager.EnumEconomicValue)guild_base_data.create_guild_value_type_req , -guild_base_data.create_guild_value_count_req , 1 , "创建公会消耗");
		}
	}

	/// <summary>
	/// 响应公会创建事件;
	/// </summary>
	public static void ResponseGuildCreateEvent( bool isReq , long guild_id , Message msg )
	{
		if( isReq )
		{
			msg = new Message(MessageID.ResponseGuildCreateEventReq);
			msg.PutLong(guild_id);
			msg.Send();
		}
		else
		{
			short type = msg.GetShort ();
			switch(type)
			{
			case 0:
				break;
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("响应失败(错误码:-1)"),Color.red));
				return;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("响应失败,服务器错误(错误码:-2)"),Color.red));
				return;
			case -3:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("您已经加入公会，无法进行响应操作"),Color.red));
				return;
			case -4:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("响应失败,该公会已成功创建"),Color.red));
				// Even on failure -4 the body carries the guild id, so the already created guild's
				// event is dropped from the queue.
				guild_id = msg.GetLong();
				guild_create_events.RemoveAll(item => item.id == guild_id);
				return;
			case -5:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("您与该公会不属同一阵营，无法进行响应"),Color.red));
				return;
			case -6:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("响应失败,同意加入人数已满"),Color.red));
				return;
			case -7:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("您的等级不足，无法进行响应"),Color.red));
				return;
			}

			//响应成功后,数据处理与公会响应成功通知相同,需要传递最新的公会信息;
			guild_id = msg.GetLong();
			// With no cached pending guild, the method looks the event up in the queue. If that
			// also fails it requests a full InitGuildInfo and returns without reading the rest of
			// the body.
			if( responsed_guild == null )
			{
				responsed_guild = guild_create_events.Find(item => item.id == guild_id);
				if( responsed_guild == null )
				{
					InitGuildInfo(true,null);
					return;
				}
			}

			// The responder count is read as a single byte here.
			responsed_guild.current_responders_num = msg.GetByte ();
			int player_id = msg.GetInt();
			string player_name = msg.GetString();

			// The chat lines show the needed count from guild_base_data, so they are skipped while
			// it is null. Other players get a "responded" line, and the responder gets a tip plus
			// their own line.
			if( guild_base_data != null )
			{
				if( player_id != PlayerManager.player.id )
				{
					ChatSystemManager.HandleLoaclMessage(string.Format( S._("{0}响应了您的号召,当前响应创建公会的人数为{1}/{2}.") , ChatMessage.PlayerString(player_id, player_name), responsed_guild.current_responders_num, guild_base_data.create_need_responders_num) , ChatMessageChannel.UnionChannel, 0);
				}
				else
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("响应成功,若公会创建成功,您将自动成为此公会成员!"),false));
					ChatSystemManager.HandleLoaclMessage(string.Format( S._("您响应了{0}的号召,当前响应创建公会的人数为{1}/{2}.") , ChatMessage.PlayerString(responsed_guild.creator_id, responsed_guild.creator_name), responsed_guild.current_responders_num , guild_base_data.create_need_responders_num) , ChatMessageChannel.UnionChannel, 0);
				}
			}
		}
	}

	/// <summary>
	/// 公会创建结果;
	/// </summary>
	public static void HandleGuildCreateResult( Message msg )
	{
		// Pushed by the server. After the result short come an outcome byte, the guild id and
		// name, and the leader id and name.
		short res = msg.GetShort ();
		switch(res)
		{
		case 0:
			break;
		case -1:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("创建公会失败(错误码:-1)"),Color.red));
			return;
		case -2:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("创建公会失败,服务器错误(错误码:-2)"),Color.red));
			return;
		}

		byte type = msg.GetByte ();
		long guild_id = msg.GetLong ();
		string guild_name = msg.GetString ();
		int leader_id = msg.GetInt ();
		string leader_name = msg.GetString ();
		switch( type )
		{
		// Outcome 0 is success. responsed_guild is cleared before InitGuildInfo so the fresh reply
		// fills player_guild.
		case 0 :
			if( PlayerManager.player.id == leader_id )
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(3f,string.Format(S._("恭喜您,您的公会[{0}]成功创建啦!开始您的领导之路吧!"),guild_name),false));
			}
			else
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,string.Format(S._("您响应的公会[{0}]创建成功!"),guild_name),false));
			}
			ChatSystemManager.HandleLoaclMessage(string.Format( S._("公会{0}创建成功!赶快和小伙伴们一起开启新世界吧!") , ChatMessage.GuildString(guild_id,guild_name)) , ChatMessageChannel.UnionChannel, 0);

			responsed_guild = null;
			InitGuildInfo(true,null);        

			break;
		// Outcome 1 is failure: both the pending event and the guild are dropped.
		case 1:
			responsed_guild = null;
			player_guild = null;
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f,string.Format(S._("公会[{0}]创建失败!"),guild_name) , Color.red ));
			ChatSystemManager.HandleLoaclMessage(string.Format( S._("很遗憾的告诉您,由于响应人数不足,公会{0}创建失败!") , ChatMessage.GuildString(guild_id,guild_name)) , ChatMessageChannel.UnionChannel, 0);
			break;
		case 2:  // 公会连续萧条，已自动解散
			// Outcome 2 is dissolution. All windows close only if the main guild window is open.
			if(Control.guiManager.FindGUI(GUIEnum.GuildMainGUI)!=null)
			{
				Control.guiManager.CloseAllGUI();
			}
			player_guild = null;
			responsed_guild = null;
			Control.guiManager.OpenGUI(new ShowInfoGUI(S._("公会连续萧条，已经自动解散.\n不过不用担心,您的可用公会贡献没有任何损失"),null));
			ChatSystemManager.HandleLoaclMessage(S._("公会连续萧条，已经自动解散.不过不用担心,您的可用公会贡献没有任何损失"),ChatMessageChannel.UnionChannel , 0);
			break;
		}
	}

	/// <summary>
	/// 公会阵营转移结果通知;
	/// </summary>
	public static void HandleGuildChangeCamp( Message msg )
	{
		short type = msg.GetShort ();
		switch(type)
		{
		case 0:
			break;
		case -1:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("公会阵营转移失败(错误码:-1)"),Color.red));
			return;
		case -2:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("公会阵营转移失败,服务器错误(错误码:-2)"),Color.red));
			return;
		}

		// Success is encoded as byte 0 here, so any non-zero value means the vote failed.
		bool is_successed = msg.GetByte() == 0;
		long guild_id = msg.GetLong ();
		string guild_name = msg.GetString ();
		byte result_camp = msg.GetByte ();

		// Ignores pushes about a guild the client does not hold as its own.
		if (player_guild == null || player_guild.id != guild_id) 
		{
			Debuger.LogWarning("服务端推送了一条不合理的通知: HandleGuildChangeCamp()");
			return;
		}
		if (is_successed)
		{
			player_guild.camp = result_camp;
			// The player's own camp follows the guild's new camp.
			PlayerManager.player.bCamp = result_camp;
			// result_camp is used directly as an index into strEnumCamp.
			Control.guiManager.OpenGUI(new ShowInfoGUI(string.Format(S._("您所在的公会已成功转换至\n\n[{0}]!"),EnumManager.strEnumCamp[result_camp]),null));
			ChatSystemManager.HandleLoaclMessage(string.Format(S._("您所在的公会已成功转换至\n\n[{0}]!"),EnumManager.strEnumCamp[result_camp]),ChatMessageChannel.UnionChannel , 0);		
		}
		else
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f,string.Format(S._("因支持人数未满足需求,公会未能转移阵营!"),guild_name),false));		
			ChatSystemManager.HandleLoaclMessage(string.Format(S._("因支持人数未满足需求,公会未能转移阵营!"),ChatMessage.GuildString(guild_id,guild_name)),ChatMessageChannel.UnionChannel , 0);	
		}
		// Clears the vote countdown. ManageGuild ChangeCamp sets it to 24*3600 when a vote starts.
		player_guild.change_camp_deadline = -1;
	}

	/// <summary>
	/// 离开公会;
	/// </summary>
	/// <param name="isReq">If set to <c>true</c> is req.</param>
	public static void QuitGuild( bool isReq,Message msg )
	{
		// The reply path serves both the leaver and other members, and the two cases are told
		// apart by the player id in the body.
		if( isReq )
		{
			msg = new Message(MessageID.QuitGuildReq);
			msg.Send();
		}
		else
		{
			short type = msg.GetShort ();
			switch(type)
			{
			case 0:
				break;
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("离开公会失败(错误码:-1)"),Color.red));
				return;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("离开公会失败,服务器错误(错误码:-2)"),Color.red));
				return;
			case -3:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("解散公会前须先清空成员"),Color.red));
				return;
			}

			//通知相关信息;
			int player_id = msg.GetInt();
			string player_name = msg.GetString();

			if( player_id != PlayerManager.player.id )
			{
				ChatSystemManager.HandleLoaclMessage(string.Format(S._("{0}退出了公会!"), ChatMessage.PlayerString(player_id,player_name)), ChatMessageChannel.UnionChannel, 0);
				
				//修改公会成员缓存;
				if( player_guild != null && guilds_member_cache.ContainsKey(player_guild.id) )
				{
					// Removes the leaver from the cached member list and lowers the guild's member
					// count. Both happen only when this client holds the cache.
					guilds_member_cache[player_guild.id].RemoveAll(item => item.id == player_id);
					player_guild.current_members_num -= 1;
				}
			}
			else
			{
				//重置相关变量;
				if(Control.guiManager.FindGUI(GUIEnum.GuildMainGUI)!=null)
				{
					Control.guiManager.CloseAllGUI();
				}
				
				// Read before player_guild is nulled below, since IsLeader is false without a
				// guild. For the leader the tip reports dissolution, otherwise a plain exit.
				if(IsLeader)
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("您的公会已解散"),false));
					ChatSystemManager.HandleLoaclMessage(S._("您的公会已解散!"),ChatMessageChannel.UnionChannel , 0);
				}
				else
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("您已退出公会"),false));
					ChatSystemManager.HandleLoaclMessage(S._("您退出了公会!"),ChatMessageChannel.UnionChannel , 0);
					//玩家离开公会，公会积分值应该设置为0;
					PlayerManager.player.ModifyEconomicValue(EnumManager.EnumEconomicValue.GongHuiGX, 0);
				}				

				// Clears guild and pending-creation state and blanks the guild text on the local
				// player's name display.
				player_guild = null;
				responsed_guild = null;
				DomeSceneCore.Instance.LocalPlayerUnit.Draw.ModifyGuildInfo(string.Empty, string.Empty, string.Empty);
			}
		}
	}
	
	/// <summary>
	/// 申请宫会;
	/// </summary>
	public static void ApplyJoinGuild( bool isReq , long guild_id , Message msg )
	{
		if( isReq )
		{
			msg = new Message(MessageID.ApplyJoinGuildReq);
			msg.PutLong (guild_id);
			msg.Send();
		}
		else
		{
			short type = msg.GetShort ();
			switch(type)
			{
			case 0:
				break;
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("申请加入公会失败(错误码:-1)"),Color.red));
				return;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("申请加入公会失败,服务器错误(错误码:-2)"),Color.red));
				return;
			case -3:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("该公会成员已满，无法申请加入"),Color.red));
				return;
			case -4:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("您已经在公会中，无法申请加入其他公会"),Color.red));
				return;
			case -5:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("该公会已不存在，无法申请加入"),Color.red));
				return;
			case -6:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("该公会申请列表已满，无法申请加入"),Color.red));
				return;
			case -7:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("您的等级不足，无法申请加入"),Color.red));
				return;
			case -8:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("您与该公会不属于同一阵营，无法申请加入"),Color.red));
				return;
			case -9:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("你已经提交了入会请求，请耐心等待"),Color.red));
				return;
			case -10:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("您正在响应一个公会的创建，无法申请加入其他公会"),Color.red));
				return;
			}

			//修改工会排行中对应公会的申请标志;
			guild_id = msg.GetLong ();
			int applyer_id = msg.GetInt();
			string applyer_name = msg.GetString();
			// Marks the guild as applied-to in every camp list that contains its id.
			foreach( List<GuildInfo> list in guilds_ranks.Values )
			{
				GuildInfo item = list.Find(match => match.id==guild_id);
				if( item != null )
				{
					item.is_appled = true;
				}
			}

		    // The applicant gets a confirmation tip. Other recipients get a chat notice and the
		    // red-dot flag.
		    if( applyer_id == PlayerManager.player.id )
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("加入申请已提交,请等待公会管理人员审批结果"),false));
			}
			else
			{
				//公会频道下，弹出通知信息;
				ChatSystemManager.HandleLoaclMessage(string.Format (S._("{0}申请加入工会"), ChatMessage.PlayerString(applyer_id, applyer_name)), ChatMessageChannel.UnionChannel, 0);
				isApplysNeedTips = true;
				// Recounts the badge now that isApplysNeedTips is true.
				RefreshRedDotOnFightGUI();
			}
		}
	}

	/// <summary>
	/// 获取申请列表;
	/// </summary>
	public static void GetGuildApplys( bool isReq , Message msg = null )
	{
		if( isReq )
		{
			msg = new Message(MessageID.GetGuildApplysReq);
			msg.Send();
		}
		else
		{
			short type = msg.GetShort ();
			switch(type)
			{
			case 0:
				break;
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("获取申请列表失败(错误码:-1)"),Color.red));
				return;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("获取申请列表失败,服务器错误(错误码:-2)"),Color.red));
				return;
			case -3:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("获取申请列表失败,您没有权限"),Color.red));
				return;
			}

			// The list is replaced, and a zero count empties it.
			guild_applys.Clear ();
			short count = msg.GetShort ();

			for( int i = 0 ; i < count ; ++i )
			{
				GuildMember member = new GuildMember ();
				member.id = msg.GetInt ();
				member.name = msg.GetString ();
				member.profession = msg.GetByte ();
				member.vip_lv = msg.GetByte ();
				member.level = msg.GetShort ();
				member.force_value = msg.GetInt ();
				member.rank = msg.GetShort ();
				member.apply_time = msg.GetString ();

				guild_applys.Add( member );
			}
			// Only sets the flag. A zero count leaves a previous true value in place.
			if (count>0)
			{
				isApplysNeedTips = true;
				RefreshRedDotOnFightGUI();            //通知主界面添加审核提示
			}
		}
	}
	
	/// <summary>
	/// 邀请玩家入会;
	/// </summary>
	public static void InvitePlayerJoinGuild( bool isReq , int player_id , Message msg = null)
	{
		// The success body names the inviter and guild and opens a yes/no question. Its
		// InviteJoinGuildAskEvent sends AnswerInviteJoinGuildEvent with answer 0 or 1.
		if( isReq )
		{
			msg = new Message(MessageID.InvitePlayerJoinGuildReq);
			msg.PutInt(player_id);
			msg.Send();
		}
		else
		{
			short type = msg.GetShort ();
			switch(type)
			{
			case 0:
				break;
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("邀请玩家入会失败(错误码:-1)"),Color.red));
				return;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("邀请玩家入会失败,服务器错误(错误码:-2)"),Color.red));
				return;
			case -3:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("您没有权限，无法邀请玩家入会"),Color.red));
				return;
			case -4:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("公会人数已满，无法邀请入会"),Color.red));
				return;
			case -5:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("对方已加入其他公会，无法邀请入会"),Color.red));
				return;
			case -6:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("对方不在线，无法邀请入会"),Color.red));
				return;
			case -7:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("该玩家角色等级不足，无法邀请入会"),Color.red));
				return;
			case -8:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("该玩家阵营不符，无法邀请入会"),Color.red));
				return;
			}
			//获取邀请列表;
			int invite_id = msg.GetInt ();
			string invite_name = msg.GetString ();
			long invite_guild_id = msg.GetLong ();
			string invite_guild_name = msg.GetString ();

			Control.guiManager.OpenGUI(new QuestionGUI(string.Format( S._("[{0}]邀请您加入公会[{1}],是否同意?"),invite_name, invite_guild_name ) , new InviteJoinGuildAskEvent( invite_guild_id,invite_guild_name ,invite_id , invite_name), true ,20 , true ));
		}
	}


	/// <summary>
	/// 应答入会邀请事件;
	/// </summary>
	public static void AnswerInviteJoinGuildEvent( bool isReq , long guild_id , int invite_id , byte answer , Message msg )
	{
		if( isReq )
		{
			// answer is 0 for accept and 1 for refuse, as sent by InviteJoinGuildAskEvent.
			msg = new Message(MessageID.AnswerInviteJoinGuildEventReq);
			msg.PutLong(guild_id);
			msg.PutInt(invite_id);
			msg.PutByte(answer);
			msg.Send();
		}
		else
		{
			short type = msg.GetShort ();
			switch(type)
			{
			case 0:
				break;
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("答复邀请失败(错误码:-1)"),Color.red));
				return;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("答复邀请失败,服务器错误(错误码:-2)"),Color.red));
				return;
			case -3:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("公会人数已满，无法加入该公会"),Color.red));
				return;
			case -4:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("您已经在公会，答复邀请失败"),Color.red));
				return;
			case -5:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("您的阵营不符，无法加入该公会"),Color.red));
				return;
			case -6:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("您的等级不足，无法加入该公会"),Color.red));
				return;
			}

			//获取响应结果;
			answer = msg.GetByte();
			invite_id = msg.GetInt();
			string invite_name = msg.GetString();
			int operator_id = msg.GetInt();
			string operator_name = msg.GetString();

			guild_id = msg.GetLong();
			string guild_name = msg.GetString();

			// Answer 0 is acceptance, and operator_id is the player who answered.
			if( answer == 0 )
			{
				//若玩家本人接受了工会邀请，则提示信息;
				if( operator_id == PlayerManager.player.id )
				{
					// The newly joined player refreshes through InitGuildInfo, whose first reply
					// also fetches members, benefits and activities.
					Control.guiManager.OpenGUI(new TipsInfoGUI(3f,string.Format(S._("您已成功加入[{0}]公会,快去和小伙伴们打声招呼吧!"),guild_name),false));
					//请求公会信息，会自动请求公会成员列表、福利和活动数据;
					InitGuildInfo(true,null);
				}
				else
				{
					ChatSystemManager.HandleLoaclMessage(string.Format(S._("{0}加入了公会!"), ChatMessage.PlayerString(operator_id,operator_name)), ChatMessageChannel.UnionChannel, 0);

					if( player_guild != null )
					{
						// Only the count changes. The cached member list does not get the newcomer
						// here.
						player_guild.current_members_num +=1;
					}
				}
			}
			else
			{
				// A refusal notice is shown only to other members, such as the inviter.
				if(operator_id != PlayerManager.player.id )
				{
					ChatSystemManager.HandleLoaclMessage(string.Format(S._("{0}拒绝了您的邀请"), ChatMessage.PlayerString(operator_id,operator_name)), ChatMessageChannel.UnionChannel, 0);
				}
			}
		}
	}

	/// <summary>
	/// 公会管理;
	/// </summary>
	public static void ManageGuild ( bool isReq , GuildManageType op_type , string args , int player_id , Message msg)
	{
		if( isReq )
		{
			// args is sent as a string, carrying a duty number for AdjustDuty or the new text for
			// ChangeNotice.
			msg = new Message(MessageID.ManageGuildReq);
			msg.PutByte((byte)op_type);
			msg.PutString(args);
			msg.PutInt(player_id);
			msg.Send();
		}
		else
		{
			short type = msg.GetShort ();
			switch(type)
			{
			case 0:
				break;
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("操作失败(错误码:-1)"),Color.red));
				return;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("操作失败,服务器错误(错误码:-2)"),Color.red));
				return;
			case -3:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("操作失败,您的权限不足"),Color.red));
				return;
			case -4:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("操作失败,审批目标不存在"),Color.red));
				return;
			case -5:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("操作失败,公会成员已满"),Color.red));
				return;
			case -6:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("操作失败,此职位人数已达上限"),Color.red));
				return;
			case -7:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("操作失败,没有找到此成员"),Color.red));
				return;
			case -8:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("操作失败,角色已存在公会中"),Color.red));
				return;
			case -9:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("操作失败,无法将会长转换给非副会长成员"),Color.red));
				return;
			case -10:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("操作失败,战斗状态不能开除"),Color.red));
				return;
			case -11:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("操作失败,角色阵营不满足"),Color.red));
				return;
			case -12:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("操作失败,转移阵营时间间隔太短"),Color.red));
				return;
			case -13:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("操作失败,已申请转移阵营"),Color.red));
				return;
			case -14:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("操作失败,公会没有申请转移阵营"),Color.red));
				return;
			case -15:
				Control.guiManager.OpenGUI(new TipsInfoGUI(3f,S._("操作失败,阵营领袖选举期间无法发起阵营转移"),Color.red));
				return;
			case -16:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("操作失败,无法从低活跃度阵营转移到高活跃度阵营"),Color.red));
				return;
			case -17:
				Control.guiManager.OpenGUI(new TipsInfoGUI(3f,S._("操作失败,该阵营公会数量已满"),Color.red));
				return;
			}
			//获取相关参数;
			op_type = (GuildManageType)msg.GetByte();
			args = msg.GetString();
			int operator_id = msg.GetInt();
			string operator_name = msg.GetString();
			player_id = msg.GetInt();
			string name = msg.GetString();

			//提示操作成功;
			if(operator_id == PlayerManager.player.id)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("操作成功"),false));
			}
			switch( op_type )
			{
			//开除成员;
			case GuildManageType.FireMember:
				//提示被开除信息;
				if( operator_id == PlayerManager.player.id)
				{
					// The operator's client lowers the count here, whether or not it holds the
					// member cache.
					ChatSystemManager.HandleLoaclMessage(string.Format( S._("{0}被您请出公会"), ChatMessage.PlayerString(player_id,name)), ChatMessageChannel.UnionChannel, 0);
					//修改公会当前成员个数;
					if( player_guild != null )
					{
						player_guild.current_members_num -=1;
					}
				}
				else if( player_id == PlayerManager.player.id )
				{
					//重置公会相关变量;
					if(Control.guiManager.FindGUI(GUIEnum.GuildMainGUI)!=null)
					{
						Control.guiManager.CloseAllGUI();
					}
					Control.guiManager.OpenGUI(new ShowInfoGUI(string.Format(S._("您被<color=green>[{0}]</color>请出公会.\n不用担心,您的可用公会贡献没有任何损失"), operator_name),null));
					ChatSystemManager.HandleLoaclMessage(string.Format(S._("非常遗憾,您被{0}请出公会.不用担心,您的可用公会贡献没有任何损失,现在,申请加入新的公会继续冒险吧!"), ChatMessage.PlayerString(operator_id,operator_name)), ChatMessageChannel.UnionChannel, 0);
					// The kicked player loses its guild state and name display text.
					// responsed_guild is left unchanged.
					player_guild = null;
					DomeSceneCore.Instance.LocalPlayerUnit.Draw.ModifyGuildInfo(string.Empty, string.Empty, string.Empty);
				}
				else
				{
					ChatSystemManager.HandleLoaclMessage(string.Format( S._("{0}被{1}请出公会"), ChatMessage.PlayerString(player_id,name) , ChatMessage.PlayerString(operator_id,operator_name)), ChatMessageChannel.UnionChannel, 0);
				}

				//修改公会成员缓存;
				if( player_guild != null && guilds_member_cache.ContainsKey(player_guild.id) )
				{
					// Removes the fired member from the cached list. Since the operator's client
					// already decremented above, only other clients decrement here. Example: 20
					// members becomes 19 on each client once.
					guilds_member_cache[player_guild.id].RemoveAll(m => m.id == player_id);
					if( operator_id != PlayerManager.player.id )
					{
						player_guild.current_members_num -=1;
					}
				}

				break;
			//同意成员申请;
			case GuildManageType.AgreeApply:
				//被同意加入的是自己;
				if( player_id == PlayerManager.player.id )
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f,string.Format(S._("{0}同意了您加入公会的请求!"),operator_name),false));
					ChatSystemManager.HandleLoaclMessage(string.Format(S._("{0}同意了您加入公会的请求!"),ChatMessage.PlayerString(operator_id,operator_name)), ChatMessageChannel.UnionChannel, 0);
					//初始化玩家的公会信息;	
					InitGuildInfo(true,null);	

				}
				else //其他玩家加入公会;
				{
					ChatSystemManager.HandleLoaclMessage(string.Format(S._("{0}加入了公会!"), ChatMessage.PlayerString(player_id,name)), ChatMessageChannel.UnionChannel, 0);

					// The accepted GuildMember object is moved from the applicant list into the
					// member cache. This happens only if this client holds both lists and a guild.
					GuildMember member = guild_applys.Find(match => match.id==player_id);
					if( player_guild != null && member != null && guilds_member_cache.ContainsKey(player_guild.id) )
					{
						guild_applys.Remove(member);
						//默认加入者为新成员;
						member.duty_type = GuildDutyType.XinChengYuan;
						// New members always enter with duty XinChengYuan, whose entry must exist
						// in duty_infos.
						member.duty = guild_base_data.duty_infos[member.duty_type];
						guilds_member_cache[player_guild.id].Add(member);
						player_guild.current_members_num +=1;
					}
				}
				break;
			//拒绝成员申请;
			case GuildManageType.RefuseApply:
				// Removes the refused applicant if present; an absent id is ignored.
				GuildMember item = guild_applys.Find(match => match.id==player_id);
				if( item != null )
				{
					guild_applys.Remove(item);
				}
				break;

			//忽略申请;
			case  GuildManageType.IgnoreApplys:
				// Ignoring applications empties the whole list at once.
				guild_applys.Clear();
				break;

			//职位调整;
			case GuildManageType.AdjustDuty:
				//备注信息为调整后的职位;
				byte duty = 0;
				// A failed parse leaves duty at 0. Example: "3" gives duty 3, which is cast to
				// GuildDutyType.
				byte.TryParse( args , out duty );
				GuildDutyType duty_type = (GuildDutyType)duty;
				// HuiZhang is a transfer: the target takes HuiZhang and the operator becomes
				// FuHuiZhang.
				if( duty_type == GuildDutyType.HuiZhang )
				{
					if( player_id == PlayerManager.player.id )//自己被任命为会长;
					{
						ChatSystemManager.HandleLoaclMessage( string.Format( S._("您的公会职位被{0}调整为{1}"),ChatMessage.PlayerString(operator_id,operator_name) , ChatMessage.ColorString(0x7F7FFFFFu,GuildBaseData.duty_infos[duty_type].name)) , ChatMessageChannel.UnionChannel , 0);
						Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format(S._("您的公会职位被[{0}]调整为[{1}]"), operator_name, GuildBaseData.duty_infos[duty_type].name),false ));
						player_duty = GuildBaseData.duty_infos[duty_type];
						DomeSceneCore.Instance.LocalPlayerUnit.Draw.ModifyGuildInfo(player_guild.name, player_duty.name, player_guild.flag_icon_file);
					}
					else if( operator_id == PlayerManager.player.id )//自己将职位转让了其他人;
					{
						ChatSystemManager.HandleLoaclMessage( string.Format( S._("{0}职位已转移给{1}") , ChatMessage.ColorString(0x7F7FFFFFu,GuildBaseData.duty_infos[duty_type].name) , ChatMessage.PlayerString(player_id,name) ) , ChatMessageChannel.UnionChannel , 0);
						Control.guiManager.OpenGUI(new TipsInfoGUI(2f,string.Format(S._("转移成功,您现在是[{0}]了"),GuildBaseData.duty_infos[GuildDutyType.FuHuiZhang].name) , false ));
						// The operator's own cached duty becomes FuHuiZhang.
						player_duty = GuildBaseData.duty_infos[GuildDutyType.FuHuiZhang];
						DomeSceneCore.Instance.LocalPlayerUnit.Draw.ModifyGuildInfo(player_guild.name, player_duty.name, player_guild.flag_icon_file);
					}
					else//他人之间转移会长职位;
					{
						ChatSystemManager.HandleLoaclMessage( string.Format( S._("{0}将{1}职位转移给{2}了") , ChatMessage.PlayerString(operator_id,operator_name) , ChatMessage.ColorString(0x7F7FFFFFu,GuildBaseData.duty_infos[duty_type].name) , ChatMessage.PlayerString(player_id,name) ) , ChatMessageChannel.UnionChannel , 0);
					}
					//同时修改会长id和name;
					if( player_guild )
					{
						// Keeps leader_id in step so IsLeader reflects the transfer.
						player_guild.leader_id = player_id;
						player_guild.leader_name = name;
					}
					
					//若修改公会成员缓存，必须会长、副会长都需要修改;
					if( guilds_member_cache.ContainsKey(player_guild.id) )
					{
						// The old leader's cached entry is switched to FuHuiZhang. The target's
						// entry is updated by the shared block below.
						GuildMember old_leader = guilds_member_cache[player_guild.id].Find( match => match.id == operator_id );
						if( old_leader != null )
						{
							old_leader.duty_type = GuildDutyType.FuHuiZhang;
							old_leader.duty = guild_base_data.duty_infos[GuildDutyType.FuHuiZhang];
						}
					}
				}
				else
				{
					if( player_id == PlayerManager.player.id )
					{
						ChatSystemManager.HandleLoaclMessage( string.Format( S._("您的公会职位被{0}调整为{1}") , ChatMessage.PlayerString(operator_id,operator_name ) ,  ChatMessage.ColorString(0x7F7FFFFFu,GuildBaseData.duty_infos[duty_type].name)) , ChatMessageChannel.UnionChannel , 0);
						Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format(S._("您的公会职位被[{0}]调整为[{1}]"), operator_name, GuildBaseData.duty_infos[duty_type].name),false ));
						player_duty = GuildBaseData.duty_infos[duty_type];
						DomeSceneCore.Instance.LocalPlayerUnit.Draw.ModifyGuildInfo(player_guild.name, player_duty.name, player_guild.flag_icon_file);
					}
					else if( operator_id == PlayerManager.player.id )
					{
						ChatSystemManager.HandleLoaclMessage( string.Format( S._("{0}的公会职位被您调整为{1}") , ChatMessage.PlayerString( player_id , name ) ,  ChatMessage.ColorString(0x7F7FFFFFu,GuildBaseData.duty_infos[duty_type].name) ) , ChatMessageChannel.UnionChannel , 0);
					}
					else
					{
						ChatSystemManager.HandleLoaclMessage( string.Format( S._("{0}的公会职位被{1}调整为{2}") , ChatMessage.PlayerString( player_id , name ) , ChatMessage.PlayerString(operator_id,operator_name) ,  ChatMessage.ColorString(0x7F7FFFFFu,GuildBaseData.duty_infos[duty_type].name) ) , ChatMessageChannel.UnionChannel , 0);
					}
				}
				// Both transfer and ordinary adjustments update the target's cached duty here.
				if( player_guild != null && guilds_member_cache.ContainsKey(player_guild.id) )
				{
					GuildMember target_member = guilds_member_cache[player_guild.id].Find( match => match.id == player_id );
					if( target_member != null )
					{
						target_member.duty_type = duty_type;
						target_member.duty = guild_base_data.duty_infos[duty_type];
					}
				}
				break;
			
			//修改公会公告;
			case GuildManageType.ChangeNotice:
				//如果是本人处理，无需推送提示信息;
				if( operator_id != PlayerManager.player.id )
				{
					ChatSystemManager.HandleLoaclMessage(S._("公会公告有更新!"), ChatMessageChannel.UnionChannel, 0);
				}
				if ( player_guild != null )
				{
					// args carries the new notice text for this operation.
					player_guild.notice = args;
				}
				break;

			//发起阵营转移请求;
			case GuildManageType.ChangeCamp:
				// The vote window is 24*3600 = 86400, measured from get_data_time set just below.
				player_guild.change_camp_deadline = 24*3600;
				if( operator_id != PlayerManager.player.id )
				{
					ChatSystemManager.HandleLoaclMessage(string.Format( S._("{0}发起了公会阵营转移投票,请在{1}内参与投票"),ChatMessage.PlayerString(operator_id,operator_name),Utils.TimeFormateToSMHDSimple(player_guild.change_camp_deadline)), ChatMessageChannel.UnionChannel, 0);
				}
				else
				{
					// The initiator counts as agreeing, and the agree count starts at 1 for the
					// initiator.
					player_guild.is_agree_change_camp = true;
				}
				player_guild.change_camp_agree_num = 1;
				player_guild.get_data_time = (int)Time.time;
				break;

			//响应阵营转移;
			case GuildManageType.ResponseChangeCamp:
				if( operator_id == PlayerManager.player.id )
				{
					player_guild.is_agree_change_camp = true;
				}
				// Each response push adds one agreement.
				player_guild.change_camp_agree_num ++;
				ChatSystemManager.HandleLoaclMessage(string.Format( S._("{0}同意了公会阵营转移"), ChatMessage.PlayerString(operator_id,operator_name) ), ChatMessageChannel.UnionChannel, 0);
				break;
			}
		}
	}

	/// <summary>
	/// 获取公会战旗;
	/// </summary>
	public static void GetGuildFlags( bool isReq = true , Message msg = null )
	{
		// isReq defaults to true, so a bare call sends the request.
		if( isReq )
		{
			msg = new Message(MessageID.GetGuildFlagsReq);
			msg.Send();
		}
		else
		{
			short type = msg.GetShort ();
			switch(type)
			{
			case 0:
				break;
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("获取战旗数据失败(错误码:-1)"),Color.red));
				return;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("获取战旗数据失败,服务器错误(错误码:-2)"),Color.red));
				return;
			}
			guild_flags.Clear ();
			short count = msg.GetShort ();
			for( int i = 0 ; i < count ; ++ i )
			{
				GuildFlag item = new GuildFlag ();
				item.id = msg.GetInt ();
				item.name = msg.GetString ();
				item.icon_file = msg.GetString ();
				item.owner_guild_id = msg.GetLong ();
				item.owner_guild_name = msg.GetString ();
				item.need_plunder_num = msg.GetInt ();
				item.need_cost_type = msg.GetByte ();
				item.need_cost_num = msg.GetInt ();
				item.buff_id = msg.GetInt ();
				item.buff_name = msg.GetString ();
				item.buff_icon_file = msg.GetString ();
				item.buff_desc = msg.GetString ();
				
				guild_flags.Add( item );
			}
		}
	}

	/// <summary>
	/// 夺取战旗;
	/// </summary>
	public static void GrabGuildFlag( bool isReq , int flag_id , Message msg )
	{
		if( isReq )
		{
			msg = new Message(MessageID.GrabGuildFlagReq);
			msg.PutInt(flag_id);
			msg.Send();
		}
		else
		{
			short type = msg.GetShort ();
			switch(type)
			{
			case 0:
				break;
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("夺取战旗失败(错误码:-1)"),Color.red));
				return;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("夺取战旗失败,服务器错误(错误码:-2)"),Color.red));
				return;
			case -3:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("您的权限不足，无法进行夺旗操作"),Color.red));
				return;
			case -4:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("掠夺次数不足，无法夺取该战旗"),Color.red));
				return;
			case -5:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("公会资金不足，无法夺取该战旗"),Color.red));
				return;
			}

			//获取参数;
			flag_id = msg.GetInt ();
			string flag_name = msg.GetString ();
			string icon_file = msg.GetString ();

			long guild_id = msg.GetLong ();
			string guild_name = msg.GetString ();

			int operator_id = msg.GetInt ();
			string operator_name = msg.GetString ();
			
			long grab_guild_id = msg.GetLong ();
			string grab_guild_name = msg.GetString ();

			//提示玩家夺取成功;
			if( operator_id == PlayerManager.player.id )
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("夺旗成功"),false));
			}
			
			// The two checks are independent, since the player's guild can be the winner or the
			// loser.
			if( player_guild )
			{
				//通知我方公会;
				if( guild_id == player_guild.id )
				{
					// The old icon is released before the flag fields are replaced.
					player_guild.FreeIcon();
					player_guild.flag_id = flag_id;
					player_guild.flag_icon_file = icon_file;
					player_guild.flag_name = flag_name;
					
					//修改玩家角色的状态面板显示;
					DomeSceneCore.Instance.LocalPlayerUnit.Draw.ModifyGuildInfo(player_guild.name, player_duty.name, player_guild.flag_icon_file);
					
					//通知我方公会夺取战旗;
					ChatSystemManager.HandleLoaclMessage( string.Format( S._("贵公会的{0}成功夺取了战旗:{1}"), ChatMessage.PlayerString(operator_id,operator_name) , ChatMessage.ColorString(0xFFFF00FFu,flag_name)), ChatMessageChannel.UnionChannel, 0);
				}
				//通知敌方公会;
				if( grab_guild_id == player_guild.id )
				{
					player_guild.FreeIcon();
					// The losing guild is left without a flag: id -1 and empty name and icon.
					player_guild.flag_id = -1;
					player_guild.flag_icon_file = string.Empty;
					player_guild.flag_name = string.Empty;
					
					//修改玩家角色的状态面板显示;
					DomeSceneCore.Instance.LocalPlayerUnit.Draw.ModifyGuildInfo(player_guild.name, player_duty.name, player_guild.flag_icon_file);
					
					//通知对方公会夺取战旗;
					ChatSystemManager.HandleLoaclMessage( string.Format( S._("来自{0}公会的{0}夺取了贵公会的战旗:{1}"),ChatMessage.GuildString(guild_id,guild_name), ChatMessage.PlayerString(operator_id,operator_name) ,ChatMessage.ColorString(0xFFFF00FFu,flag_name)), ChatMessageChannel.UnionChannel, 0);
				}
			}

			//若战旗相关的界面正处于打开状态;
			if( Control.guiManager.FindGUI(GUIEnum.GuildFlagGUI) != null )
			{
				// The flag list is re-requested only while the flag window is open.
				GetGuildFlags(true,null);
			}
		}
	}

	/// <summary>
	/// 处理公会升级推送结果;
	/// </summary>
	public static void HandleUpdateGuild( Message msg )
	{
		short type = msg.GetShort ();
		switch(type)
		{
		case 0:
			break;
		case -1:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("公会升级错误(错误码:-1)"),Color.red));
			return;
		case -2:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("公会升级错误,服务器错误(错误码:-2)"),Color.red));
			return;
		}
		
		// The level-up push is ignored when this client holds no guild.
		if( player_guild == null )
		{
			return;
		}
		
		// The level arrives as a byte and is stored into the guild's level field.
		byte level = msg.GetByte ();
		int npc_id = msg.GetInt ();
		player_guild.level = level;
		// The store NPC can change with level, which is why OpenGuildStoreGUI uses this value.
		player_guild.store_npc_id = npc_id;

		ChatSystemManager.HandleLoaclMessage (string.Format ( S._ ("您所在公会升至{0}级!"), level), ChatMessageChannel.UnionChannel, 0);
	}

	/// <summary>
	/// 获取公会福利数据;
	/// </summary>
	public static void GetGuildBenefitData( bool isReq ,Message msg )
	{
		if( isReq )
		{
			msg = new Message(MessageID.GetGuildBenefitDataReq);
			msg.Send();
		}
		else
		{
			short type = msg.GetShort ();
			switch(type)
			{
			case 0:
				break;
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("获取公会福利数据失败(错误码:-1)"),Color.red));
				return;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("获取公会福利数据失败,服务器错误(错误码:-2)"),Color.red));
				return;
			}

			//解析公会福利数据;
			guild_benefits.Clear ();
			short count = msg.GetShort ();
			for( int i = 0 ; i < count ; ++ i )
			{
				GuildBenefit item = new GuildBenefit ();
				item.type = (GuildBenefitType)msg.GetInt ();
				item.name = msg.GetString ();
				item.icon_file = msg.GetString ();
				item.desc = msg.GetString ();
				item.context = msg.GetString ();
				item.guild_level_req = msg.GetShort ();
				item.join_days_req = msg.GetShort ();
				item.open_state = msg.GetByte ();
				item.get_flag = msg.GetByte ();
				item.gold_coin_num = msg.GetInt ();
				item.silver_coin_num = msg.GetInt ();

				guild_benefits.Add(item);
			}
			
			RefreshRedDotOnFightGUI();            
		}
	}

	/// <summary>
	/// Badge count = claimable benefits + activities needing a tip + 1 if applications are flagged.
	/// Example: 2 benefits, 1 activity and the flag give 4 on the guild button.
	/// </summary>
	public static void RefreshRedDotOnFightGUI()       //控制红点显示
	{
		int count = 0;
		for(int i = 0;i < guild_benefits.Count;i++)
		{
			if(guild_benefits[i].can_get)
			{
				count++;
			}
		}

		for(int i = 0;i < guild_activities.Count;i++)
		{
			if(guild_activities[i].need_tip)
			{
				count++;
			}
		}


		if(isApplysNeedTips)
		{
			count++;
		}

		Control.fightGUI.SetNotifyNum(BtnFunc.gonghui,8,count);

	}
	/// <summary>
	/// 获取公会宝库数据;
	/// </summary>
	public static void GetGuildTreasuryData( bool isReq , Message msg )
	{
		if( isReq )
		{
			msg = new Message(MessageID.GetGuildTreasuryDataReq);
			msg.Send();
		}
		else
		{
			short type = msg.GetShort ();
			switch(type)
			{
			case 0:
				break;
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("获取公会宝库数据失败(错误码:-1)"),Color.red));
				return;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("获取公会宝库数据失败,服务器错误(错误码:-2)"),Color.red));
				return;
			}

			//获取公会宝库静态数据;
			treasury_draw_lottery_times = msg.GetShort();
			draw_lottery_cost_contribution_value = msg.GetInt();
			rate_to_draw_rare_item = msg.GetFloat();
			
			//获取公会宝库物品数据;
			guild_treasury_items.Clear ();
			short count = msg.GetShort();
			for( int i = 0 ; i < count ; ++ i )
			{
				GuildTreasuryItem item = new GuildTreasuryItem();
				item.id = msg.GetInt();
				item.name = msg.GetString();
				item.icon_file = msg.GetString();
				item.quality = msg.GetByte();
				item.num = msg.GetInt();
				item.rare_flag = msg.GetByte();
				guild_treasury_items.Add(item);
			}
			
			//获取公会宝库动态列表;
			guild_treasury_logs.Clear ();
			// The log list is replaced, so the cached display height must be recomputed.
			is_dirty = true;
			count = msg.GetShort();
			for( int i = 0 ; i < count ; ++ i )
			{
				GuildTreasuryLog log = new GuildTreasuryLog();
				log.flag = (GuildTreasuryLogFlag)msg.GetByte();
				log.income_type = (GuildTreasuryIncomeType)msg.GetByte();
				log.obj_id = msg.GetLong();
				log.obj_name = msg.GetString();
				
				// Log items carry no icon_file field, unlike the treasury list above.
				short num = msg.GetShort();
				for( int j = 0; j < num ; ++ j )
				{
					GuildTreasuryItem item = new GuildTreasuryItem();
					item.id = msg.GetInt();
					item.name = msg.GetString();
					item.quality = msg.GetByte();
					item.num = msg.GetInt();
					item.rare_flag = msg.GetByte();
					
					log.treasury_items.Add(item);
				}
				guild_treasury_logs.Add(log);
			}
		}
	}

	/// <summary>
	/// 公会宝库抽奖;
	/// </summary>
	public static void DrawLottery( bool isReq , Message msg )
	{
		if( isReq )
		{
			msg = new Message(MessageID.DrawLotteryReq);
			msg.Send();
		}
		else
		{
			short type = msg.GetShort ();
			switch(type)
			{
			case 0:
				break;
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("公会宝库抽奖失败(错误码:-1)"),Color.red));
				return;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("公会宝库抽奖失败,服务器错误(错误码:-2)"),Color.red));
				return;
			case -3:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("您的抽取次数已用完，请明日再来！"),Color.red));
				return;
			case -4:
				// -4 reads join_days_req from the Treasury benefit entry to show the required
				// days.
				GuildBenefit b = guild_benefits.Find(item => item.type == GuildBenefitType.Treasury);
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,string.Format(S._("您加入公会不足{0}天，无法进行宝库抽奖") ,b.join_days_req) , Color.red ));
				return;
			case -5:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("公会宝库已空，快去进行公会活动赢取宝物吧！"),Color.red));
				return;
			case -6:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("您的公会贡献不足，无法进行抽奖！"),Color.red));
				return;
			case -7:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("您的背包空间不足，无法进行抽奖！"),Color.red));
				return;
			}

			//获取抽取的信息;
			if(player_guild == null)
			{
				// A reply with no guild on the client is ignored before the body is read.
				return;
			}
			// origin_value is the contribution actually spent, and the second int becomes the cost
			// of the next draw.
			int origin_value = msg.GetInt();
			draw_lottery_cost_contribution_value = msg.GetInt();
			treasury_draw_lottery_times --;
			GuildTreasuryItem treasury_item = new GuildTreasuryItem();
			treasury_item.id = msg.GetInt();
			treasury_item.name = msg.GetString();
			treasury_item.quality = msg.GetByte();
			treasury_item.num = msg.GetInt();
			treasury_item.rare_flag = msg.GetByte();

			// Ids below 128 are treated as economic value types and credited directly. Example: id
			// 5 with num 100 adds 100 of value type 5 and shows the coin window.
			if( treasury_item.id < 128 )
			{
				PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)treasury_item.id, treasury_item.num,1,"公会宝库抽奖获得");
				//提示客户端抽取到的游戏币;
				Control.guiManager.OpenGUI(new GetPropMoneySpecialGUI(treasury_item.id,treasury_item.num,2));
			}
			//扣除贡献积分;
			PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.GongHuiGX, -origin_value,1,"公会宝库抽奖消耗");

			// At zero draws left the Treasury benefit's get_flag becomes 2, which is the value the
			// other claim handlers also set.
			if( treasury_draw_lottery_times <= 0 )
			{
				//抽完次数，修改图标颜色;
				GuildBenefit guild_benefit = guild_benefits.Find(item => item.type == GuildBenefitType.Treasury);
				if( guild_benefit )
				{
					guild_benefit.get_flag = 2;
				}
			}

			RefreshRedDotOnFightGUI();
		}
	}

	/// <summary>
	/// 进入公会温泉(原家园温泉);
	/// </summary>
	public static void EnjoyGuildSPA( bool isReq , byte flag , Message msg = null )
	{
		if( isReq )
		{
			msg = new Message(MessageID.EnjoyGuildSPAReq);
			msg.PutByte( flag );
			msg.Send();
		}
		else
		{
			short type = msg.GetShort ();
			switch(type)
			{
			case 0:
				break;
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("开启温泉失败(错误码:-1)"),Color.red));
				return;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("开启温泉失败,服务器错误(错误码:-2)"),Color.red));
				return;
			case -3:
				Control.guiManager.OpenGUI(new GameStoryGUI(S._("Player,您今天已经泡过一次温泉了,还是明天再来吧!")));
				return;
			case -4:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("开启温泉失败,公会等级不足"),Color.red));
				return;
			case -5:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("开启温泉失败,您入会时间不足"),Color.red));
				return;
			}

			//重置状态、给予客户端一定体力奖励;
			flag = msg.GetByte ();
			short physique = msg.GetShort ();
			PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.TiLi, physique, 3,"公会温泉获得体力");

			GuildBenefit guild_benefit = guild_benefits.Find(item => item.type == GuildBenefitType.SPA );
			if( guild_benefit )
			{
				// Marks the SPA benefit as used for today and recounts the badge.
				guild_benefit.get_flag = 2;
			}
			RefreshRedDotOnFightGUI();
		}
	}

	/// <summary>
	/// 领取公会福利（会长）;
	/// </summary>
	/// <param name="isReq">If set to <c>true</c> is req.</param>
	/// <param name="type">Type:1.领取公会分红(需消耗游戏币和会长可分红数量) 2 领取领地收益(需消耗游戏币和可领取数量);</param>
	public static void PickGuildBenefit( bool isReq , byte type , Message msg )
	{
		if( isReq )
		{
			msg = new Message(MessageID.PickGuildBenefitReq);
			msg.PutByte(type);
			msg.Send();
		}
		else
		{
			short res = msg.GetShort ();
			switch(res)
			{
			case 0:
				break;
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("领取失败(错误码:-1)"),Color.red));
				return;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("领取失败,服务器错误(错误码:-2)"),Color.red));
				return;
			case -3:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("您的背包空间不足，无法领取奖励"),Color.red));
				return;
			}

			//处理客户端相应操作;
			type = msg.GetByte ();
			GuildBenefit item = null;
			string info = string.Empty;
			switch( type )
			{
			case 1:
				info = S._("领取公会分红");
				item = guild_benefits.Find(match=>match.type == GuildBenefitType.Dividends);
				break;
			case 2:
				info = S._("领取领地收益");
				item = guild_benefits.Find(match=>match.type == GuildBenefitType.LandYields);
				break;
			}
			if( item != null )
			{
				item.get_flag = 2;
			}

			// The rewards are a list of (value type byte, amount int) pairs, each credited to the
			// player.
			short num = msg.GetShort ();
			for( int i = 0 ; i < num ; ++i )
			{
				byte prop_type = msg.GetByte();
				int count = msg.GetInt();

				PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)prop_type,count,3,info );
			}
		}
	}

	/// <summary>
	/// 获取公会设施数据;
	/// </summary>
	public static void GetGuildFacilityData( bool isReq , Message msg )
	{
		if( isReq )
		{
			msg = new Message(MessageID.GetGuildFacilityDataReq);
			msg.Send();
		}
		else
		{
			short type = msg.GetShort ();
			switch(type)
			{
			case 0:
				break;
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("获取公会设施数据失败(错误码:-1)"),Color.red));
				return;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("获取公会设施数据失败,服务器错误(错误码:-2)"),Color.red));
				return;
			}

			//获取公会设施数据;
			guild_facilities.Clear ();
			short count = msg.GetShort();
			for( int i = 0 ; i < count ; ++ i )
			{
				GuildFacility item = new GuildFacility();
				item.type = (GuildFacilityType)msg.GetInt();
				item.name = msg.GetString();
				item.icon_file = msg.GetString();
				item.level = msg.GetShort();
				item.desc = msg.GetString();
				//此设施开启的属性修正值列表;
				short num = msg.GetShort();
				for( int j = 0; j < num ; ++ j )
				{
					Attri attri = new Attri();
					attri.type = msg.GetByte();
					attri.value = msg.GetInt();
					switch( (ComponentEngine.EnumAttrType)attri.type )
					{
					case ComponentEngine.EnumAttrType.iMaxHp:
						item.max_hp = attri.value;
						break;
					case ComponentEngine.EnumAttrType.iAttack:
						item.attack_value = attri.value;
						break;
					case ComponentEngine.EnumAttrType.iDefense:
						item.defend_value = attri.value;
						break;
					}
				}
				item.upgrade_guild_lv_req = msg.GetShort();
				item.upgrade_cost_type = msg.GetByte();
				item.upgrade_cost_count = msg.GetInt();
				//是否有下一级设施属性修正值(满级设施无下一级的设施数据);
				num = msg.GetShort();
				for( int j = 0; j < num ; ++ j )
				{
					Attri attri = new Attri();
					attri.type = msg.GetByte();
					attri.value = msg.GetInt();
					switch( (ComponentEngine.EnumAttrType)attri.type )
					{
					case ComponentEngine.EnumAttrType.iMaxHp:
						item.next_max_hp = attri.value;
						break;
					case ComponentEngine.EnumAttrType.iAttack:
						item.next_attack_value = attri.value;
						break;
					case ComponentEngine.EnumAttrType.iDefense:
						item.next_defend_value = attri.value;
						break;
					}
				}

				guild_facilities.Add(item);
			}
		}
	}

	/// <summary>
	/// 升级公会设施;
	/// </summary>
	public static void UpgradeGuildFacility( bool isReq , GuildFacilityType facility_type , Message msg )
	{
		if( isReq )
		{
			msg = new Message(MessageID.UpgradeGuildFacilityReq);
			msg.PutInt((int)facility_type);
			msg.Send();
		}
		else
		{
			short type = msg.GetShort ();
			switch(type)
			{
			case 0:
				break;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("升级公会设施失败,服务器错误(错误码:-2)"),Color.red));
				return;
			case -3:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("您的权限不足，无法进行升级操作"),Color.red));
				return;
			case -4:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("升该设施已升至满级"),Color.red));
				return;
			case -5:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("公会等级不足，无法提升该设施等级"),Color.red));
				return;
			case -6:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("公会资金不足"),Color.red));
				return;
			case -7:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("防御塔等级不能超过矿洞等级"),Color.red));
				return;
			// The default branch catches -1 and any unlisted code, so only 0 reaches parsing.
			default:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("升级公会设施失败(错误码:-1)"),Color.red));
				return;
			}

			//获取协议报文数据;
			facility_type = (GuildFacilityType)msg.GetInt();
			string name = msg.GetString();
			short level = msg.GetShort();
			short upgrade_lv_req = msg.GetShort();
			byte cost_type = msg.GetByte();
			int cost_count = msg.GetInt();
			List<Attri> attri_list = new List<Attri>();
			short num = msg.GetShort();
			for( int j = 0; j < num ; ++ j )
			{
				Attri attri = new Attri();
				attri.type = msg.GetByte();
				attri.value = msg.GetInt();
				attri_list.Add(attri);
			}
			
			int operator_id = msg.GetInt();
			string operator_name = msg.GetString();

			//提示玩家和小伙伴;
			if( operator_id != PlayerManager.player.id )
			{
				ChatSystemManager.HandleLoaclMessage (string.Format ( S._("{0}升级了公会设施:{1}"), ChatMessage.PlayerString(operator_id , operator_name ) , ChatMessage.ColorString(0xFFFF00FFu,name) ), ChatMessageChannel.UnionChannel, 0);
			}
			else
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("升级成功!"),false));
			}

				

			//更新公会设施数据;
			GuildFacility item = guild_facilities.Find( match => match.type == facility_type );
			
			// A facility the client has not loaded is skipped after the notices.
			if( item == null )
			{
				return;
			}
			// Deducts the old cost before it is overwritten: type 1 is gold, anything else silver.
			// Example: cost type 1 with 300 and 1000 gold leaves 700.
			if( item.upgrade_cost_type == 1 )
			{
				player_guild.gold_coin_num -= item.upgrade_cost_count;
			}
			else
			{
				player_guild.silver_coin_num -= item.upgrade_cost_count;
			}
			item.level = level;
			item.upgrade_guild_lv_req = upgrade_lv_req;
			item.upgrade_cost_type = cost_type;
			item.upgrade_cost_count = cost_count;
			// Each listed attribute shifts its old next value into the current slot and stores the
			// new next value.
			if( attri_list.Count > 0 )
			{
				for( int i = 0 ; i < attri_list.Count; ++ i )
				{
					switch( (ComponentEngine.EnumAttrType)attri_list[i].type )
					{
					case ComponentEngine.EnumAttrType.iMaxHp:
						item.max_hp = item.next_max_hp;
						item.next_max_hp = attri_list[i].value;
						break;
					case ComponentEngine.EnumAttrType.iAttack:
						item.attack_value = item.next_attack_value;
						item.next_attack_value = attri_list[i].value;
						break;
					case ComponentEngine.EnumAttrType.iDefense:
						item.defend_value = item.next_defend_value;
						item.next_defend_value = attri_list[i].value;
						break;
					}
				}
			}
			else
			{
				// An empty list means the new level is the top: next values become current and
				// next is set to -1. Example: max_hp 500 with next 700 becomes 700 and -1.
				item.max_hp = item.next_max_hp;
				item.next_max_hp = -1;
				item.attack_value = item.next_attack_value;
				item.next_attack_value = -1;
				item.defend_value = item.next_defend_value;
				item.next_defend_value = -1;
			}
		}
	}

	/// <summary>
	/// 获取公会活动数据;
	/// </summary>
	public static void GetGuildActivitiesData( bool isReq , Message msg )
	{
		if( isReq )
		{
			// Skipped while the flag is false.
			if( !is_activities_dirty )
			{
				return;
			}
			msg = new Message(MessageID.GetGuildActivitiesDataReq);
			msg.Send();
		}
		else
		{
			short type = msg.GetShort ();
			switch(type)
			{
			case 0:
				break;
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("获取公会活动数据失败(错误码:-1)"),Color.red));
				return;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("获取公会活动数据失败,服务器错误(错误码:-2)"),Color.red));
				return;
			}
			guild_activities.Clear ();
			short count = msg.GetShort();
			for( short i = 0 ; i < count ; ++ i )
			{
				GuildActivity item = new GuildActivity();
				item.type = (GuildActivityType)msg.GetInt();
				item.name = msg.GetString();
				item.icon_file = msg.GetString();
				item.guild_level_req = msg.GetShort();
				item.join_days_req = msg.GetByte();
				item.open_time_desc = msg.GetString();
				item.desc = msg.GetString();
				item.content = msg.GetString();
				item.state = msg.GetByte();
				//奖励处理;
				short num = msg.GetShort();
				for( short j = 0; j < num ; ++ j )
				{
					Reward reward = new Reward();
					reward.iType = msg.GetByte();
					reward.id = msg.GetInt();
					reward.iNum = msg.GetInt();
					reward.strName = msg.GetString();
					reward.strIcon = msg.GetString();
					reward.iQuality = msg.GetByte();
					reward.iPlayerLevel = msg.GetShort();
					reward.strDes = msg.GetString();
					
					item.rewards.Add(reward);
				}
				guild_activities.Add (item);
			}

			//对公会活动进行排序;
			guild_activities.Sort(ComparisonActivity);
			
			// Activities feed need_tip into the badge count, so it is recounted after loading.
			RefreshRedDotOnFightGUI();                 
		}
	}

	/// <summary>
	/// 公会活动对比函数;
	/// </summary>
	public static int ComparisonActivity( GuildActivity activity1 , GuildActivity activity2 )
	{
		// Higher state sorts first, then lower type. Example: states 0 and 2 put the state-2
		// activity first, and equal states order by type value.
		int res = activity2.state.CompareTo(activity1.state);
		if( res == 0 )
		{
			res = activity1.type.CompareTo(activity2.type);
		}
		return res;
	}

	/// <summary>
	/// 公会活动栏开启家园掠夺;
	/// </summary>
	public static void OpenGuildHomeLoot( bool isReq , long guild_id , Message msg )
	{
		if( isReq )
		{
			msg = new Message(MessageID.OpenGuildHomeLootReq);
			msg.PutLong(guild_id);
			msg.Send();
		}
		else
		{
			short type = msg.GetShort ();
			switch(type)
			{
			case 0:
				break;
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("发起掠夺失败(错误码:-1)"),Color.red));
				return;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("发起掠夺失败,服务器错误(错误码:-2)"),Color.red));
				return;
			case -3:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("您的权限不足，无法发起掠夺"),Color.red));
				return;
			case -4:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("公会正在掠夺中,不可重复发起"),Color.red));
				return;
			case -5:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("今日已掠夺成功，无法再次发起掠夺"),Color.red));
				return;
			case -6:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("今日已掠夺过该公会，无法再次作为掠夺对象"),Color.red));
				return;
			case -7:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._(",该公会已被其它公会成功掠夺，无法再次作为掠夺对象"),Color.red));
				return;
			case -8:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("非活动时间，无法发起掠夺"),Color.red));
				return;
			case -9:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("公会等级不足，无法发起掠夺"),Color.red));
				return;
			case -10:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("目标公会等级不足，无法发起掠夺"),Color.red));
				return;
			case -11:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("该公会正在被其它公会掠夺中，暂时无法发起掠夺"),Color.red));
				return;
			}

			//获取通知信息;
			int operator_id = msg.GetInt();
			string operator_name = msg.GetString();
			
			guild_id = msg.GetLong();
			string attack_guild_name = msg.GetString();
			
			long guard_guild_id = msg.GetLong();
			string guard_guild_name = msg.GetString();

			// Four audiences: no guild, attacker, defender and bystander. Only attacker and
			// defender members get a join question.
			if( player_guild == null )
			{
				//无公会快捷提示;
				string content = string.Format( S._("{0}公会向{1}公会发起家园掠夺"), ChatMessage.GuildString(guild_id,attack_guild_name) , ChatMessage.GuildString(guard_guild_id,guard_guild_name)); 
				ChatSystemManager.HandleLoaclMessage( content , ChatMessageChannel.CurrentChannel, 0 );
			}
			else if( guild_id == player_guild.id )
			{
				if( operator_id == PlayerManager.player.id )
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("发起成功"),false));
				}
				//进攻方快速提示;
				string content = string.Format( S._("{0}向{1}公会发起了家园掠夺,赶快参加战斗吧!"), ChatMessage.PlayerString(operator_id,operator_name) , ChatMessage.GuildString(guard_guild_id,guard_guild_name) );
				ChatSystemManager.HandleLoaclMessage( content , ChatMessageChannel.UnionChannel, 0 );
				//UI 提示加入战斗(进攻方);
				if( Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.JoinGuildActivity) )
				{
					// The question passes 2 to JoinActivityAskEvent, which forwards it to
					// LoginGuildHome as its type.
					Control.guiManager.OpenGUI(new QuestionGUI(string.Format( S._("是否立即参与对<color=green>[{0}]</color>公会的掠夺?"), guard_guild_name ) , new JoinActivityAskEvent(2) , false, 30 , true ));
				}
			}
			else if( guard_guild_id == player_guild.id )
			{
				//防守方快捷提示;
				string content = string.Format( S._("{0}公会垂涎我公会宝库已久,现在正向我家园发起进攻!全体成员速速集结,击退这群土匪!"), ChatMessage.GuildString(guild_id,attack_guild_name)); 
				ChatSystemManager.HandleLoaclMessage( content , ChatMessageChannel.UnionChannel, 0 );
				//UI 提示加入战斗(防守方);
				if( Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.JoinGuildActivity) )
				{
					// The defender's question passes 1.
					Control.guiManager.OpenGUI(new QuestionGUI(string.Format( S._("公会家园遭到<color=green>[{0}]</color>公会入侵!\n是否立即前往防守?"), attack_guild_name ) , new JoinActivityAskEvent(1) , false, 30 , true ));
				}
			}
			else
			{
				//无公会快捷提示;
				string content = string.Format( S._("{0}公会向{1}公会发起家园掠夺"), ChatMessage.GuildString(guild_id,attack_guild_name) , ChatMessage.GuildString(guard_guild_id,guard_guild_name)); 
				ChatSystemManager.HandleLoaclMessage( content , ChatMessageChannel.CurrentChannel, 0 );
			}

			//修改活动状态;
			GuildActivity item = guild_activities.Find( match => match.type == GuildActivityType.HomeLoot );
			if( item != null )
			{
				// Marks home loot as running and lets the activity list be re-requested.
				item.state = 1;
			}
			is_activities_dirty = true;
		}
	}

	/// <summary>
	/// 公会活动栏开启家园BOSS;
	/// </summary>
	public static void OpenGuildHomeBoss( bool isReq , Message msg = null )
	{
		if( isReq )
		{
			msg = new Message(MessageID.OpenGuildHomeBossReq);
			msg.Send();
		}
		else
		{
			short type = msg.GetShort ();
			switch(type)
			{
			case 0:
				break;
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("开启家园BOSS失败(错误码:-1)"),Color.red));
				return;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("开启家园BOSS失败,服务器错误(错误码:-2)"),Color.red));
				return;
			case -3:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("您的权限不足，无法开启家园BOSS"),Color.red));
				return;
			case -4:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("与家园BOSS的战斗正在进行中，无法执行开启操作"),Color.red));
				return;
			case -5:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("今日已讨伐过家园BOSS，请明日再来"),Color.red));
				return;
			case -6:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("温泉下游的BOSS还没有被激怒，快让大伙去温泉池洗澡吧！"),Color.red));
				return;
			case -7:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("当前非活动时间，无法开启家园BOSS"),Color.red));
				return;
			case -8:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("公会等级不足，无法开启家园BOSS"),Color.red));
				return;
			}
			//获取操作者id和名字;
			int operator_id = msg.GetInt();
			string operator_name = msg.GetString();
			
			//判断发起者是不是自己，如果是自己，做提示;
			if( operator_id == PlayerManager.player.id )
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("家园BOSS战开启成功!"),false));
			}
			
			//如果当前处在可参与活动的地图，则弹出UI提示，询问是否进入讨伐家园BOSS;
			if( Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.JoinGuildActivity) )
			{
				// The value 3 is forwarded to LoginGuildHome when the player accepts.
				Control.guiManager.OpenGUI(new QuestionGUI(string.Format( S._("[{0}]邀请大家一同讨伐家园BOSS！\n是否立即前往?"), operator_name ) , new JoinActivityAskEvent(3) , false, 30 , false ));
			}
			
			//公会频道，做传令;
			string content = string.Format( S._("{0}邀请大家一同讨伐家园BOSS！打败BOSS可获得丰厚奖励，公会宝库会增加稀世珍宝！快进入家园参战吧"), ChatMessage.PlayerString(operator_id,operator_name) );
			ChatSystemManager.HandleLoaclMessage( content , ChatMessageChannel.UnionChannel, 0 );
			
			//修改活动状态;
			GuildActivity item = guild_activities.Find( match => match.type == GuildActivityType.HomeBoss );
			if( item != null )
			{
				// Marks home boss as running and lets the activity list be re-requested.
				item.state = 1;
			}
			is_activities_dirty = true;
		}
	}

	/// <summary>
	/// 处理家园强盗来袭通知;
	/// </summary>
	public static void HandleHomeBeRobNotify( Message msg )
	{
		short type = msg.GetShort ();
		switch(type)
		{
		case 0:
			break;
		case -1:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("家园强盗事件(错误码:-1)"),Color.red));
			return;
		case -2:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("家园强盗事件,服务器错误(错误码:-2)"),Color.red));
			return;
		}

		//当前场景可参与公会活动时，UI弹出提示;
		if( Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.JoinGuildActivity) )
		{
			Control.guiManager.OpenGUI(new QuestionGUI(S._("公会家园遭遇强盗袭击!\n是否加入家园保卫战?"), new JoinActivityAskEvent(4) , false, 30 , false ));
		}
		//修改活动状态;
		GuildActivity item = guild_activities.Find( match => match.type == GuildActivityType.HomeRobber );
		if( item != null )
		{
			// State 0 becomes 2, and any other state becomes 3. Example: an activity already at 1
			// moves to 3.
			if( item.state == 0 )
			{
				item.state = 2;
			}
			else
			{
				item.state = 3;
			}
		}
		is_activities_dirty = true;

		//无论如何，公会聊天频道提示强盗来袭，快加入战斗; 	
		ChatSystemManager.HandleLoaclMessage( S._("公会家园遭到强盗袭击,赶快加入保卫战吧！如果被强盗洗劫,公会宝库将损失大量资金!"), ChatMessageChannel.UnionChannel, 0 );
	}

	/// <summary>
	/// 进入公会家园;
	/// </summary>
	public static void LoginGuildHome( bool isReq , short type , Message msg )
	{
		if( isReq )
		{
			msg = new Message(MessageID.LoginGuildHomeReq);
			msg.PutShort(type);
			msg.Send();
		}
		else
		{
			short res = msg.GetShort ();
			switch(res)
			{
			case 0:
				// Success returns at once. Each error case shows its tip and then reads the
				// trailing short.
				return;
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("进入失败(错误码:-1)"),Color.red));
				break;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("进入失败,服务器错误(错误码:-2)"),Color.red));
				break;
			case -3:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("进入失败,活动未开启"),Color.red));
				// -3 marks activities dirty so the next activity request is actually sent.
				is_activities_dirty = true;
				break;
			case -4:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("您的入会天数不足，无法参与正在进行的公会活动"),Color.red));
				break;
			case -5:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("参与活动人数已满，请稍后再试"),Color.red));
				break;
			}

			type = msg.GetShort();
		}
	}

	/// <summary>
	/// 获取公会家园BOSS数据;
	/// </summary>
	public static void GetGuildHomeBossData( bool isReq = true , Message msg = null )
	{
		if( isReq )
		{
			msg = new Message(MessageID.GetGuildHomeBossDataReq);
			msg.Send();
		}
		else
		{
			short type = msg.GetShort ();
			switch(type)
			{
			case 0:
				break;
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("获取家园BOSS数据失败(错误码:-1)"),Color.red));
				return;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("获取家园BOSS数据失败,服务器错误(错误码:-2)"),Color.red));
				return;
			}
			//解析家园BOSS数据;
			today_spa_count = msg.GetShort();
			today_guild_spa_bosses.Clear();
			short count = msg.GetShort();
			for( short i = 0 ; i < count ; ++ i )
			{
				GuildHomeMonster item = new GuildHomeMonster();
				item.name = msg.GetString();
				item.icon_file = msg.GetString();
				item.level = msg.GetShort();
				item.spa_count_req = msg.GetShort();
				
				today_guild_spa_bosses.Add(item);
			}
			
			today_activated_boss_count = msg.GetShort();
			killed_boss_count = msg.GetShort();
			current_spa_count = msg.GetShort();

			guild_spa_bosses.Clear();
			count = msg.GetShort();
			for( short i = 0 ; i < count ; ++ i )
			{
				GuildHomeMonster item = new GuildHomeMonster();
				item.name = msg.GetString();
				item.icon_file = msg.GetString();
				item.level = msg.GetShort();
				item.spa_count_req = msg.GetShort();

				guild_spa_bosses.Add(item);
			}
			activated_boss_count = msg.GetShort();
		}
	}

	/// <summary>
	/// 获取公会家园强盗数据;
	/// </summary>
	public static void GetGuildHomeRobberData( bool isReq = true , Message msg = null )
	{
		if( isReq )
		{
			msg = new Message(MessageID.GetGuildHomeRobberDataReq);
			msg.Send();
		}
		else
		{
			short type = msg.GetShort ();
			switch(type)
			{
			case 0:
				break;
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("获取家园强盗数据失败(错误码:-1)"),Color.red));
				return;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("获取家园强盗数据失败,服务器错误(错误码:-2)"),Color.red));
				return;
			}

			//获取家园强盗数据;
			rober_wave_count = msg.GetByte();
			guild_home_robers.Clear();
			short count = msg.GetShort();
			for( short i = 0 ; i < count ; ++ i )
			{
				GuildHomeMonster item = new GuildHomeMonster();
				item.name = msg.GetString();
				item.icon_file = msg.GetString();
				item.level = msg.GetShort();
				item.type = (ComponentEngine.EMonsterType)msg.GetByte();

				guild_home_robers.Add(item);
			}
		}
	}

	/// <summary>
	/// 使用公会道具;
	/// </summary>
	public static void UseGuildProp( bool isReq , long prop_guid , short num , Message msg )
	{
		if( isReq )
		{
			// Checked on the client: a null guild or id -1 stops the request.
			if( player_guild == null || player_guild.id == -1L )
			{
				//客户端检测玩家是否所在公会;
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("您当前未加入公会，无法使用公会道具") ,Color.red));
				return;
			}

			// Uses the general item-use message with the prop guid and quantity.
			msg = new Message (MessageID.UseItemReq);
			msg.PutLong(prop_guid);
			msg.PutShort(num);
			msg.Send();
		}
		else
		{
			short res = msg.GetShort ();
			switch(res)
			{
			case 0:
				break;
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("使用道具失败(错误码:-1)"),Color.red));
				return;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("使用道具失败,服务器错误(错误码:-2)"),Color.red));
				return;
			case -3:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("该物品不存在，使用失败"),Color.red));
				return;
			case -4:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("物品数量不足"),Color.red));
				return;
			case -5:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("角色等级不足，无法使用"),Color.red));
				return;
			case -6:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("您当前未加入公会，无法使用公会道具"),Color.red));
				return;
			}

			//不检测场景，仅检测是否有公会;
			if( player_guild == null || player_guild.id == -1L )
			{
				return;
			}
			
			//获取增加的积分;
			byte type = msg.GetByte ();
			int add_value = msg.GetInt ();
			int cost_value = msg.GetInt ();
			// Type 0 only shows an exp tip, 1 adds to guild gold and 2 to guild silver. After the
			// switch, cost_value is credited as GongHuiGX for every type.
			switch( type )
			{
			case 0:
				//向玩家提示公会经验增加的提示信息;
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format( S._("公会经验+{0}") , add_value ),Color.green,false));
				break;
			case 1:
				player_guild.gold_coin_num += add_value;
				//向玩家提示公会资金增加的提示信息;
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format( S._("公会金币+{0}") , add_value ),Color.green,false));
				break;
			case 2:
				player_guild.silver_coin_num += add_value;
				//向玩家提示公会资金增加的提示信息;
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format( S._("公会银币+{0}") , add_value ),Color.green,false));
				break;
			}

			//玩家获得的公会贡献;
			PlayerManager.player.AddOrReduceEconomicValue( EnumManager.EnumEconomicValue.GongHuiGX, cost_value , 3 , "使用公会建设卷获得" );
		}
	}

	/// <summary>
	/// 处理家园BOSS结果通知;
	/// </summary>
	public static void HandleHomeBossResult( Message msg )
	{
		short res = msg.GetShort ();
		//如果场景类型是家园BOSS，则在战斗地图中做结算提示;
		if(DomeSceneCore.Instance.eSceneType == ESceneType.EGuildBoss )
		{
			// Inside the boss scene, results 1 and 2 end the activity and return before any
			// rewards are read. Other results continue to the reward list.
			GuildActivity item = guild_activities.Find( match => match.type == GuildActivityType.HomeBoss );
			switch(res)
			{
			case 0:
				break;
			case 1:
				TowerFightingPromptGUI.Instance.InitTips(S._("家园BOSS已全部消灭!"), false, null, 0);
				// The same countdown value of 10 is set for both end results.
				Control.fightGUI.fFubenCountDownTime = 10;
				if( item != null )
				{
					item.state = 0;
				}
				is_activities_dirty = true;
				return;
			case 2:
				TowerFightingPromptGUI.Instance.InitTips(S._("挑战时间到,未能消灭所有BOSS!"), false, null, 0);
				Control.fightGUI.fFubenCountDownTime = 10;
				if( item != null )
				{
					item.state = 0;
				}
				is_activities_dirty = true;
				return;
			}
		}

		//奖励物品处理;
		short gold_coin_num = msg.GetShort ();
		// The reward list holds (value type byte, amount int) pairs credited to the player.
		short num = msg.GetShort ();
		for( int i = 0; i < num ; ++ i )
		{
			byte prop_type = msg.GetByte();
			int count = msg.GetInt();
			
			PlayerManager.player.AddOrReduceEconomicValue( (EnumManager.EnumEconomicValue)prop_type , count ,3 ,"击杀家园BOSS获得" );
		}

	}

	/// <summary>
	/// 处理家园强盗战斗结果;
	/// </summary>
	/// <param name="msg">Message.</param>
	public static void HandleHomeRoberResult( Message msg )
	{
		// The first short is read before the result byte.
		short gold_coin_num = msg.GetShort ();
		byte result = msg.GetByte ();
		//如果是家园强盗的战斗地图，则做UI提示;
		if( DomeSceneCore.Instance.eSceneType == ESceneType.EGuildRobber )
		{
			switch( result )
			{
			case 0:
				TowerFightingPromptGUI.Instance.InitTips(S._("成功击退所有强盗,大获全胜!"), false, null, 0);
				break;
			case 1:
				TowerFightingPromptGUI.Instance.InitTips(S._("会长雕像被强盗击破,宝库失守!"), false, null, 0);
				break;
			case 2:
				TowerFightingPromptGUI.Instance.InitTips(S._("未能及时消灭所有强盗,宝库失守!"), false, null, 0);
				break;
			}
			// Set after any result in the robber scene.
			Control.fightGUI.fFubenCountDownTime = 10;
		}

		string content = string.Empty;
		switch( result )
		{
		case 0:
			content = S._("恭喜!强盗被尽数消灭.");
			break;
		case 1:
			content = S._("很遗憾！我们未能抵御强盗的洗劫.");
			break;
		case 2:
			content = S._("很遗憾！我们未能抵御强盗的洗劫.");
			break;
		}

		// Sent to guild chat whatever scene the player is in.
		ChatSystemManager.HandleLoaclMessage( content , ChatMessageChannel.UnionChannel, 0 );

		//修改活动状态;
		GuildActivity item = guild_activities.Find( match => match.type == GuildActivityType.HomeRobber );
		if( item != null )
		{
			// Returns the robber activity to state 0 and allows a list refresh.
			item.state = 0;
		}
		is_activities_dirty = true;
	}

	/// <summary>
	/// 处理家园掠夺战斗结果;
	/// </summary>
	public static void HandleHomeLootResult( Message msg )
	{
		short type = msg.GetShort ();

		byte result = msg.GetByte ();  //0:失败 1:成功;
		long attack_guild_id = msg.GetLong ();
		string attack_guild_name = msg.GetString ();
		long guard_guild_id = msg.GetLong ();
		string guard_guild_name = msg.GetString ();

		//消息内容;
		string content = string.Empty;
		// Attacker side: result 1 is a successful loot.
		if( player_guild && attack_guild_id == player_guild.id )
		{
			if( result == 0 )
			{
				content = string.Format( S._("非常遗憾!{0}公会抵抗顽强,我们未能成功掠夺他们的宝库"), ChatMessage.GuildString(guard_guild_id,guard_guild_name) );
				//战斗地图提示;
				if( DomeSceneCore.Instance.eSceneType == ESceneType.EGuildPillage )
				{
					TowerFightingPromptGUI.Instance.InitTips(S._("未能击破对方会长雕像,掠夺失败!"), false, null, 0);
					Control.fightGUI.fFubenCountDownTime = 10;
				}
			}
			else
			{
				content = string.Format( S._("可喜可贺!我们顺利地掠夺了{0}公会的宝库!"), ChatMessage.GuildString(guard_guild_id,guard_guild_name) );
				//战斗地图提示;
				if( DomeSceneCore.Instance.eSceneType == ESceneType.EGuildPillage )
				{
					TowerFightingPromptGUI.Instance.InitTips(S._("成功击破对方会长雕像,大获全胜!"), false, null, 0);
					Control.fightGUI.fFubenCountDownTime = 10;
				}
			}
			//改变活动图标的状态;
			GuildActivity item = guild_activities.Find( match => match.type == GuildActivityType.HomeLoot );
			if( item != null )
			{
				//活动战斗中;
				if( item.state == 3 )
				{
					// Attacker side: state 3 steps back to 2 and any other state resets to 0.
					item.state = 2;
				}
				else
				{
					item.state = 0;
				}
			}
			is_activities_dirty = true;
		}
		else if( player_guild && guard_guild_id == player_guild.id )
		{
			// Defender side: result 0 means the attack failed, so the defence held.
			if( result == 0 )
			{
				content = string.Format( S._("全会上下团结一心,终于击退{0}公会来犯,真是可喜可贺"), ChatMessage.GuildString(attack_guild_id,attack_guild_name) );
				//战斗地图提示;
				if( DomeSceneCore.Instance.eSceneType == ESceneType.EGuildPillage )
				{
					TowerFightingPromptGUI.Instance.InitTips(S._("成功守住会长雕像,大获全胜!"), false, null, 0);
				}
			}
			else
			{
				content = string.Format( S._("非常遗憾!经过一番激战,我们未能守护好公会宝库!"), ChatMessage.GuildString(attack_guild_id,attack_guild_name) );
				//战斗地图提示;
				if( DomeSceneCore.Instance.eSceneType == ESceneType.EGuildPillage )
				{
					TowerFightingPromptGUI.Instance.InitTips(S._("会长雕像被击破,宝库失守!"), false, null, 0);
				}
			}
			//改变活动图标的状态;
			GuildActivity item = guild_activities.Find( match => match.type == GuildActivityType.HomeLoot );
			if( item != null )
			{
				//活动战斗中;
				if( item.state == 3 )
				{
					// Defender side: state 3 steps back to 1 and any other state resets to 0.
					item.state = 1;
				}
				else
				{
					item.state = 0;
				}
			}
			is_activities_dirty = true;
		}
	}

	/// <summary>
	/// 处理宝库动态推送;
	/// </summary>
	public static void HandleTreasuryLogNotify( Message msg )
	{
		// The log is built from the push without a result check and appended at the end of the
		// list.
		short type = msg.GetShort ();
		GuildTreasuryLog log = new GuildTreasuryLog();
		log.flag = (GuildTreasuryLogFlag)msg.GetByte();
		log.income_type = (GuildTreasuryIncomeType)msg.GetByte();
		log.obj_id = msg.GetLong();
		log.obj_name = msg.GetString();
		//宝库物品(可能多于1个);
		short num = msg.GetShort();
		for( int j = 0; j < num ; ++ j )
		{
			GuildTreasuryItem item = new GuildTreasuryItem();
			item.id = msg.GetInt();
			item.name = msg.GetString();
			item.quality = msg.GetByte();
			item.num = msg.GetInt();
			item.rare_flag = msg.GetByte();
			
			log.treasury_items.Add(item);
		}
		guild_treasury_logs.Add(log);
		// Marks the cached log height for recomputation.
		is_dirty = true;

		//公会频道提示宝库动态;
		ChatSystemManager.HandleLoaclMessage( log.Content, ChatMessageChannel.UnionChannel, 0);
	}

	/// <summary>
	/// 获取公会对战信息;
	/// </summary>
	public static void GetGuildMatchInfo( bool isReq , Message msg = null )
	{
		if( isReq )
		{
			msg = new Message( MessageID.GetGuildMatchInfoReq );
			msg.Send();
		}
		else
		{
			short type = msg.GetShort ();
			switch(type)
			{
			case 0:
				break;
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("获取对战信息失败"),Color.red));
				return;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("获取对战信息失败,服务器错误"),Color.red));
				return;
			case -3:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("当前没有对战信息"),false));
				return;
			}

			// The existing object is reset and reused, so holders of the DragonTigerMatch
			// reference see the new data.
			if( dragon_tiger_match )
			{
				dragon_tiger_match.Reset ();
			}
			else
			{
				dragon_tiger_match = new GuildMatchEvent();
			}

			byte state = msg.GetByte();
			byte depth = msg.GetByte();
			// A full binary bracket of depth d has 2^d - 1 nodes. Example: depth 3 gives 7.
			int max_node_count = (int)Mathf.Pow(2,depth) - 1;
			dragon_tiger_match.gui_title = S._("公会对阵表");
			dragon_tiger_match.state = (MatchState)state;
			dragon_tiger_match.match_tree_depth = depth;
			//参赛公会按id建立映射;
			Dictionary<long ,GuildMatchObject > have_args = new Dictionary<long , GuildMatchObject > ();
			short args_num = msg.GetShort ();
			for( int i = 0 ; i < args_num; ++i )
			{
				GuildMatchObject guild = new GuildMatchObject ();
				guild.id = msg.GetLong();
				guild.name = msg.GetString();
				guild.force = msg.GetInt();
				guild.leader_id = msg.GetInt();
				guild.leader_name = msg.GetString();
				guild.leader_profession = msg.GetByte();

				// Dictionary.Add throws if a guild id appears twice.
				have_args.Add( guild.id , guild );
			}

			short node_count = msg.GetShort ();
			// On a mismatch the method returns after the reset, leaving the match without a tree.
			if( node_count != max_node_count )
			{
				//服务端下发的节点数与赛事树深度不符,不处理;
				return;
			}
			//所有的节点信息，必须按照层数的顺序排列;
			Queue<MatchObjectBase> guilds = new Queue<MatchObjectBase>();
			Queue<bool> flags = new Queue<bool>();
			for( int i = 0 ; i < node_count; ++i )
			{
				long id = msg.GetLong();
				if( id != -1L )
				{
					// -1 marks an empty slot. Any other id must be among the guilds read above, or
					// the indexer throws KeyNotFoundException.
					guilds.Enqueue( have_args[id] );
				}
				else
				{
					guilds.Enqueue(null);
				}
				// One flag byte per node is queued in step with the node queue for BuildTree.
				flags.Enqueue( msg.GetByte() == 1 );
			}
			//组装整个赛事树;
			MatchNode.BuildTree( ref dragon_tiger_match.match_tree_root , guilds , flags , dragon_tiger_match.match_tree_depth , 1 );
			//获取玩家下注信息;
			long bet_id = msg.GetLong ();
			// -1 means the player placed no bet.
			if( bet_id != -1L )
			{
				dragon_tiger_match.bet_object = have_args[bet_id];
			}
			else
			{
				dragon_tiger_match.bet_object = null;
			}
			dragon_tiger_match.bet_value_num = msg.GetInt ();
			// The bet currency comes from static config, not from this reply.
			dragon_tiger_match.bet_value_type = guild_base_data.bet_value_type;
			dragon_tiger_match.is_got_reward = (msg.GetByte() == 1 );

			// {0:0%} and {1:P0} scale the floats by 100. Example: 1.5 and 0.8 print as 150% and
			// 80%, with P0 spacing set by culture.
			dragon_tiger_match.gui_tip = string.Format(S._("温馨提示：您可以对心目中的冠军公会进行竞猜；若竞猜正确，您将获得竞猜金额{0:0%}的奖励；若竞猜失败，系统将返还{1:P0}竞猜资金。"), guild_base_data.bet_win_odds , guild_base_data.bet_lose_odds );

			have_args.Clear ();

			//如果赛事已经结束且玩家已经竞猜过且未领奖,则给出TIPS提示;
			if( dragon_tiger_match.state == MatchState.Ended
			   && dragon_tiger_match.bet_object != null
			   && !dragon_tiger_match.is_got_reward )
			{
				// The references are cast to object so the comparison is reference identity, not
				// any overloaded equality. A match against the bracket root's object means the bet
				// picked the champion.
				if( (object)dragon_tiger_match.bet_object == (object)dragon_tiger_match.match_tree_root.match_object )
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(3f, S._("恭喜您竞猜正确,快快领奖吧!") , false ));
				}
				else
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(3f, S._("很遗憾,您竞猜错误,返回部分资金!") , false ));
				}
			}
		}
	}

	/// <summary>
	/// 参与公会投注;
	/// </summary>
	public static void BetGuildMatch( bool isReq , long guild_id , int bet_gold , Message msg = null )
	{
		if( isReq )
		{
			// -1 means no guild was picked. A non-positive amount returns silently.
			if( guild_id == -1L )
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("请选择正确的公会进行竞猜!"),false));
				return;
			}
			if( bet_gold <= 0 )
			{
				return;
			}
			msg = new Message( MessageID.BetGuildMatchReq );
			msg.PutLong(guild_id);
			msg.PutInt(bet_gold);
			msg.Send();

			//设置发送状态;
			MessageHandler.EnableSendingStatus( MessageID.BetGuildMatchRes );
		}
		else
		{
			short type = msg.GetShort ();
			switch(type)
			{
			case 0:
				// Success shows a tip and continues to read the confirmed guild and amount.
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("竞猜成功,祝您好运!"),false));
				break;
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("竞猜失败(错误码-1)"),Color.red));
				return;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("竞猜失败,服务器错误(错误码-2)"),Color.red));
				return;
			case -3:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("尚未进入竞猜阶段"),Color.red));
				return;
			case -4:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("您已参与竞猜"),Color.red));
				return;
			case -5:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("您的资金不足"),Color.red));
				return;
			case -6:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("您的等级不足"),Color.red));
				return;
			}

			guild_id = msg.GetLong ();
			bet_gold = msg.GetInt ();
			//生成客户端cache;
			dragon_tiger_match.bet_object = dragon_tiger_match.FindObjectInTree(item => item.id == guild_id );
			dragon_tiger_match.bet_value_num = bet_gold;
			dragon_tiger_match.bet_value_type = guild_base_data.bet_value_type;
			// Deducts the confirmed amount locally in the configured bet currency.
			PlayerManager.player.AddOrReduceEconomicValue (guild_base_data.bet_value_type, -bet_gold,3,"公会龙虎竞猜消耗");
		}
	}

	/// <summary>
	/// 领取竞猜结果;
	/// </summary>
	public static void PickBetReward( bool isReq , Message msg = null )
	{
		if( isReq )
		{
			msg = new Message( MessageID.PickBetRewardReq );
			msg.Send();
		}
		else
		{
			short type = msg.GetShort ();
			switch(type)
			{
			case 0:
				// The reward amount follows the success code and is credited in the bet currency.
				int count = msg.GetInt();
				if( dragon_tiger_match != null )
				{
					dragon_tiger_match.is_got_reward = true;
				}
				//客户端处理奖励;
				PlayerManager.player.AddOrReduceEconomicValue(guild_base_data.bet_value_type, count,3,"公会龙虎竞猜获得"  );
				break;
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("领取竞猜奖励失败(错误码:-1)"),Color.red));
				return;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("领取竞猜奖励失败,服务器错误(错误码:-2)"),Color.red));
				return;
			case -3:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("竞猜奖励尚未投放，无法领取"),Color.red));
				return;
			case -4:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("您未参与本轮竞猜，无法领取"),Color.red));
				return;
			case -5:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("你已领取过竞猜奖励"),Color.red));
				return;
			}
		}
	}

	/// <summary>
	/// 处理家园对战或公会活动对战推送通知消息;
	/// </summary>
	public static void HandleGuildMatchNotify( Message msg )
	{
		//获取参数;
		short type = msg.GetShort ();
		// The result short is read but not branched on. The body then gives activity, depth, both
		// sides and remaining time.
		GuildActivityType activity_type = (GuildActivityType)msg.GetByte ();
		byte depth = msg.GetByte ();
		long attack_id = msg.GetLong ();
		string attack_name = msg.GetString ();
		long guard_id = msg.GetLong ();
		string guard_name = msg.GetString ();
		int left_time = msg.GetInt ();

		//查询相关活动图标状态变更;
		GuildActivity item = guild_activities.Find( match => match.type == activity_type );
		// Without a loaded entry for this activity the push is only logged.
		if( item == null )
		{
			Debuger.Log(string.Format("GuildManager.HandleGuildMatchNotify()----->客户端尚无公会活动:{0}的数据,无法进行提示处理!", activity_type));
			return;
		}
		item.state = 1;

		//通知公会成员，对应的公会活动战斗打响，请注意准备;
		string content = string.Empty;
		// Both ids positive means a named pairing, otherwise a generic message is used.
		if( attack_id > 0 && guard_id > 0 )
		{
			content = string.Format(S._("公会活动:{0}之{1}对阵{2}的战斗已打响!请双方人员在{3}内完成公会活动战斗准备!"),item.name,ChatMessage.GuildString(attack_id,attack_name),ChatMessage.GuildString(guard_id,guard_name),Utils.TimeFormateToSMHch(left_time) );
		}
		else
		{
			content = string.Format(S._("公会活动:{0}的战斗已打响!请在{1}内完成公会活动战斗准备!"),item.name,Utils.TimeFormateToSMHch(left_time) );
		}
		//公会频道提示;
		ChatSystemManager.HandleLoaclMessage( content , ChatMessageChannel.UnionChannel, 2 );
		
		//如果玩家所在地图可参加公会活动，那么UI提示战斗打响;
		if( Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.JoinGuildActivity) )
		{
			BattleConfigGUI gui = (BattleConfigGUI)Control.guiManager.FindGUI(GUIEnum.BattleConfigGUI);
			// With the battle window open and the player already joined, team info is refreshed
			// instead of asking again.
			if( gui != null && gui.BattleEvent.is_self_joined )//若战斗信息界面存在，而且玩家已经加入队伍，那么更新一次，否则询问是否参战;
			{
				GetGuildTeamInfo(true,activity_type,null);
			}
			else
			{
				string extend = string.Empty;
				if( attack_id > 0 && guard_id > 0 )
				{
					extend = string.Format(S._("之[{0}]对阵[{1}]"), attack_name, guard_name );
				}
				string content2 = string.Format(S._("公会活动:{0}{1}的战斗已打响!\n你是否愿意参战?"), item.name , extend );
				// The dialog argument is left_time minus 5 but at least 10. Example: 60 gives 55
				// and 12 gives 10.
				Control.guiManager.OpenGUI(new QuestionGUI( content2 , new JoinGuildBattleEvent(item), S._("参战"), S._("取消"), false , Mathf.Max(left_time-5,10) , true ) );
			}
		}
	}

	/// <summary>
	/// 获取战场信息;
	/// </summary>
	public static void GetGuildTeamInfo( bool isReq , GuildActivityType activity_type , Message msg = null )
	{
		if( isReq )
		{
			// The request needs a guild and an active entry for this activity.
			if( !player_guild )
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f , S._("您当前没有公会"),Color.red) );
				return;
			}
			GuildActivity item = guild_activities.Find( match => match.type == activity_type );
			if( item == null || item.state == 0 )
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(3f , S._("不存在战场活动,无法获取战场信息"),Color.red) );
				return;
			}
			
			msg = new Message( MessageID.GetGuildTeamInfoReq );
			msg.PutByte((byte)activity_type);
			msg.Send();
		}
		else
		{
			short type = msg.GetShort ();
			switch(type)
			{
			case 0:
				break;
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f , S._("获取战场信息失败(错误码:-1)"),Color.red) );
				return;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f , S._("获取战场信息失败,服务器错误(错误码:-2)"),Color.red) );
				return;
			case -3:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f , S._("获取战场信息失败,当前没有对战信息"),Color.red) );
				// -3 also requests the activity list again.
				GetGuildActivitiesData(true,null);
				return;
			}

			//进行战场信息的获取和信息的筛选;
			activity_type = (GuildActivityType)msg.GetByte();
			GuildActivity item = guild_activities.Find( match => match.type == activity_type );
			//本地不存在进行中的活动;
			if( item == null || item.state == 0 )
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f , S._("获取战场信息出错,不存在战场活动"),Color.red) );
				return;
			}
			//更新相关通知信息;
			item.battle_state = (BattleState)msg.GetByte();
			item.battle_ready_time = msg.GetInt ();
			// battle_ready_time is paired with the local Time.time at receipt so a countdown can
			// be derived.
			item.get_ready_time = Time.time;
			item.team_max_player = msg.GetShort ();

			short num = msg.GetShort();
			for( int i = 0 ; i < num ; ++ i )
			{
				long guild_id = msg.GetLong();
				string guild_name = msg.GetString();
				int server_id = msg.GetInt();
				//清空队伍，然后根据发送过来的顺序进行添加;
				List<BattlePlayer> players = null;
				//当前玩家队伍数据更新;
				if( guild_id == player_guild.id )
				{
					// The team list is chosen by guild id: own guild or enemy.
					players = item.self_teams;
				}
				else//敌方队伍数据更新;
				{
					item.enemy_server_id = server_id;
					if( server_id > 0 )
					{
						// The enemy server name is looked up only for a positive server id.
						ServerInfo info = MessageHandler.serverList.GetServerByID(server_id);
						if( info != null )
						{
							item.enemy_server_name = info.name;
						}
					}
					item.enemy_guild_id = guild_id;
					item.enemy_guild_name = guild_name;
					players = item.enemy_teams;
				}
				
				// Each team list is rebuilt in the order the server sends it.
				players.Clear();
				short player_num = msg.GetShort ();
				for( int j = 0 ; j < player_num; ++ j )
				{
					BattlePlayer player = new BattlePlayer();
					player.id = msg.GetInt();
					player.name = msg.GetString();
					player.profession = msg.GetByte();
					player.level = msg.GetShort();
					if( player.id == PlayerManager.player.id )
					{
						// The joined flag is only raised here and is not lowered when the player
						// is absent.
						item.is_self_joined = true;
					}
					players.Add(player);
				}
			}
			//如果此时，玩家已加入队伍，且处于系统备战阶段，那么打开备战布阵界面;
			if( item.battle_state == BattleState.SystemPrepare && item.is_self_joined )
			{
				// In SystemPrepare with the player joined, the formation window opens with both
				// team lists.
				GuildFightGUI.Instance.SetData( item.self_teams , item.enemy_teams  , null , null );
				GuildFightGUI.Instance.Open();
				Control.guiManager.OpenGUI(new TipsInfoGUI( 15 , S._("战场配置已确定,战斗即将打响...") , true ) );
			}
		}
	}

	/// <summary>
	/// 处理队伍管理通知;
	/// </summary>
	public static void HandleGuildTeamNotify( Message msg )
	{
		short type = msg.GetShort ();
		switch(type)
		{
		case 0:
			break;
		case -1:
			break;
		case -2:
			break;
		}

		//更新信息;
		GuildActivityType activity_type = (GuildActivityType)msg.GetByte ();
		byte notify_type = msg.GetByte ();
		//仅操作这一个玩家的数据;
		BattlePlayer player = new BattlePlayer ();
		player.id = msg.GetInt ();
		player.name = msg.GetString ();
		player.profession = msg.GetByte ();
		player.level = msg.GetShort ();

		// Pushes for an activity that is missing or at state 0 are dropped.
		GuildActivity item = guild_activities.Find( match => match.type == activity_type );
		if( item == null || item.state == 0 )
		{
			return;
		}
		//删除或更新自己队伍的成员信息;
		item.self_teams.RemoveAll(match=>match.id==player.id);

		//更新信息类型，具体见协议解释;
		switch( notify_type )
		{
		// Type 0 is a join. The player was removed just above, so re-adding at the end avoids
		// duplicates.
		case 0:
			if( player.id == PlayerManager.player.id )
			{
				item.is_self_joined = true;
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("您加入了队伍") ,false ) );
			}
			item.self_teams.Add( player );
			break;
		// Types 1 and 2 rely on the removal above and only update the local joined flag and tip.
		case 1:
			if( player.id == PlayerManager.player.id )
			{
				item.is_self_joined = false;
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("您离开了队伍") ,false ) );
			}
			break;
		case 2:
			if( player.id == PlayerManager.player.id )
			{
				item.is_self_joined = false;
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("您被管理员请出了队伍") ,false ) );
			}
			break;
		}
	}

	/// <summary>
	/// 停止同步战场信息;
	/// </summary>
	public static void StopGuildTeamInfo( bool isReq , GuildActivityType activity_type , Message msg = null )
	{
		if( isReq )
		{
			if( !player_guild )
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f , S._("您当前没有公会"),Color.red) );
				return;
			}
			GuildActivity item = guild_activities.Find( match => match.type == activity_type );
			// The client refuses to stop syncing while the player is in a team.
			if( item != null && item.is_self_joined )
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(3f , S._("您当前已加入队伍中,不能离开"),Color.red) );
				return;
			}

			msg = new Message( MessageID.StopGuildTeamInfoReq );
			msg.PutByte( (byte)activity_type );
			msg.Send();
		}
		else
		{
			short type = msg.GetShort ();
			switch(type)
			{
			case 0:
				break;
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(3f , S._("队伍信息同步停止失败(错误码-1)"),Color.red) );
				break;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(3f , S._("队伍信息同步停止失败,服务器错误(错误码-2)"),Color.red) );
				break;
			case -3:
				Control.guiManager.OpenGUI(new TipsInfoGUI(3f , S._("您当前已加入队伍中,不能离开"),Color.red) );
				break;
			}
		}
	}

	/// <summary>
	/// 加入公会队伍;
	/// </summary>
	public static void JoinGuildTeam( bool isReq , GuildActivityType activity_type , Message msg = null )
	{
		if( isReq )
		{
			if( !player_guild )
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f , S._("您当前没有公会"),Color.red) );
				return;
			}
			GuildActivity item = guild_activities.Find( match => match.type == activity_type );
			if( item == null || item.state== 0)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f , S._("不存在战场活动,无法加入战场队伍"),Color.red) );
				return;
			}
			// Joining is allowed only in the Preparing battle state.
			if( item.battle_state != BattleState.Preparing )
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f , S._("当前战场不在备战状态,无法加入战场队伍"),Color.red) );
				return;
			}

			msg = new Message( MessageID.JoinGuildTeamReq );
			msg.PutByte( (byte)activity_type );
			msg.Send();
		}
		else
		{
			short type = msg.GetShort ();
			switch(type)
			{
			case 0:
				break;
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f , S._("加入队伍失败(错误码-1)"),Color.red) );
				break;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f , S._("加入队伍失败,服务器错误(错误码-2)"),Color.red) );
				break;
			case -3:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f , S._("加入队伍失败,当前非备战状态"),Color.red) );
				break;
			case -4:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f , S._("加入队伍失败,重复加入队伍"),Color.red) );
				break;
			case -5:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f , S._("加入队伍失败,当前队伍已满"),Color.red) );
				break;
			case -6:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f , S._("加入队伍失败,新成员无法加入"),Color.red) );
				break;
			}
		}
	}

	/// <summary>
	/// 离开公会队伍;
	/// </summary>
	public static void LeaveGuildTeam( bool isReq , GuildActivityType activity_type , Message msg = null )
	{
		if( isReq )
		{
			// Only guild membership is checked locally and the server validates the rest.
			if( !player_guild )
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f , S._("您当前没有公会"),Color.red) );
				return;
			}
			
			msg = new Message( MessageID.LeaveGuildTeamReq );
			msg.PutByte( (byte)activity_type );
			msg.Send();
		}
		else
		{
			short type = msg.GetShort ();
			switch(type)
			{
			case 0:
				break;
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f , S._("离开队伍失败(错误码-1)"),Color.red) );
				break;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f , S._("离开队伍失败,服务器错误(错误码-2)"),Color.red) );
				break;
			case -3:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f , S._("离开队伍失败,当前非备战状态"),Color.red) );
				break;
			case -4:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f , S._("离开队伍失败,未加入队伍"),Color.red) );
				break;
			}
		}
	}

	/// <summary>
	/// 请出队伍;
	/// </summary>
	public static void KickGuildTeam( bool isReq , GuildActivityType activity_type , int player_id , Message msg = null )
	{
		if( isReq )
		{
			if( !player_guild )
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f , S._("您当前没有公会"),Color.red) );
				return;
			}
			// Skipped when player_duty is null. Otherwise the KickMember authority parsed from the
			// duty's authority string is required.
			if( player_duty && !player_duty.authorities.Contains (GuildAuthority.KickMember) )
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f , S._("您的权限不足"),Color.red) );
				return;
			}
			GuildActivity item = guild_activities.Find( match => match.type == activity_type );
			if( item == null || item.state== 0)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f , S._("不存在战场活动,无法踢出玩家"),Color.red) );
				return;
			}
			if( item.battle_state != BattleState.Preparing )
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f , S._("当前战场不在备战状态,无法踢出玩家"),Color.red) );
				return;
			}

			msg = new Message( MessageID.KickGuildTeamReq );
			msg.PutByte ((byte)activity_type);
			msg.PutInt(player_id);
			msg.Send();
		}
		else
		{
			short type = msg.GetShort ();
			switch(type)
			{
			case 0:
				break;
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f , S._("踢出玩家失败(错误码-1)"),Color.red) );
				break;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f , S._("踢出玩家失败,服务器错误(错误码-2)"),Color.red) );
				break;
			case -3:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f , S._("踢出玩家失败,当前非备战状态"),Color.red) );
				break;
			case -4:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f , S._("踢出玩家失败,您的权限不足"),Color.red) );
				break;
			case -5:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f , S._("踢出玩家失败,对方不在队伍中"),Color.red) );
				break;
			}
		}
	}

	/// <summary>
	/// 处理战斗战果结算通知(关闭战斗准备界面、关闭对战信息界面、关闭相关活动信息界面并清理无用数据、备战布阵界面的开启);
	/// </summary>
	/// <param name="msg">Message.</param>
	public static void HandleBattleResult( Message msg )
	{
		short type = msg.GetShort ();
		GuildActivityType activity_type = (GuildActivityType)msg.GetByte ();
		GuildActivity item = guild_activities.Find (match => match.type == activity_type);
		// Results for an activity the client has not loaded are ignored.
		if (item == null)
		{
			return;
		}
		
		byte result = msg.GetByte ();   //0:本方公会胜利 1:本方公会失败 2:平局;
		long own_guild_id = msg.GetLong ();
		long won_guild_id = msg.GetLong ();
		string won_guild_name = msg.GetString ();
		long lose_guild_id = msg.GetLong ();
		string lose_guild_name = msg.GetString ();
		//清空队伍信息;
		item.self_teams.Clear ();
		item.enemy_teams.Clear ();
		// The activity is reset to ended and idle before the result roster is read.
		item.is_self_joined = false;
		item.battle_state = BattleState.Ended;
		item.state = 0;
		short num = msg.GetShort ();
		for( short i = 0 ; i < num ; ++ i )
		{
			// Each roster row is put into the own or enemy team by comparing its guild id with
			// player_guild.id.
			long guild_id = msg.GetLong ();
			BattlePlayer player = new BattlePlayer();
			player.id = msg.GetInt ();
			player.name = msg.GetString();
			player.damage = msg.GetInt ();
			player.hp = msg.GetInt ();
			if( guild_id == player_guild.id )
			{
				item.self_teams.Add( player );
			}
			else
			{
				item.enemy_teams.Add( player );
			}
		}

		//如果战斗配置界面还开启着，而且战斗已经结束，那么关闭并提示结果;
		BattleConfigGUI gui = (BattleConfigGUI)Control.guiManager.FindGUI(GUIEnum.BattleConfigGUI);
		// The result tip appears only if the battle window is still open and its event reports
		// Ended.
		if( gui != null && gui.BattleEvent.state == BattleState.Ended )
		{
			Control.guiManager.CloseGUI(gui);
			//绿色提示与红色提示内容;
			if( type == -1 )
			{
				// -1 means neither side took part and both are eliminated.
				Control.guiManager.OpenGUI(new TipsInfoGUI(3f, S._("由于双方无人参战,两个公会均被淘汰!") ,false));
			}
			else if( own_guild_id == player_guild.id )
			{
				// An empty enemy roster changes the win tip to a walkover message.
				if( item.enemy_teams.Count == 0 )
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(3f, S._("由于对方公会无人参战,贵公会胜利了!") ,false));
				}
				else
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(3f, S._("战斗结束,贵公会胜利了!") ,false));
				}
			}
			else
			{
				if( item.self_teams.Count == 0 )
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(3f, S._("由于贵公会无人参战,贵公会失败了!") ,false));
				}
				else
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(3f, S._("战斗结束,贵公会失败了!") ,false));
				}
			}
		}

		//公会对战所在的战斗地图中，弹出战报;
		if( (activity_type == GuildActivityType.Arena && DomeSceneCore.Instance.eSceneType == ESceneType.EBrotherhood) ||
		   (activity_type == GuildActivityType.ArenaCS && DomeSceneCore.Instance.eSceneType == ESceneType.EStrideGuild) )
		{
			// The result window appears only in the scene matching the activity: Arena in
			// EBrotherhood, ArenaCS in EStrideGuild.
			Control.guiManager.OpenGUI(new BattleResultGUI( item.self_teams , item.enemy_teams , own_guild_id == player_guild.id));
			Control.fightGUI.fFubenCountDownTime = 20;
		}
		// The bracket is refreshed if the tournament window is open.
		if( Control.guiManager.FindGUI(GUIEnum.GuildTournamentGUI) != null )
		{
			GetGuildMatchInfo(true,null);
		}
	}

	/// <summary>
	/// 弹劾会长;
	/// </summary>
	public static void ImpeachGuildLeader( bool isReq , Message msg )
	{
		if( isReq )
		{
			msg = new Message ( MessageID.ImpeachGuildLeaderReq );
			msg.Send();
		}
		else
		{
			short type = msg.GetShort ();
			// There is no case 0, so 0 and any unlisted code go on to parse the body.
			switch(type)
			{
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f , S._("弹劾失败(错误码-1)"),Color.red) );
				return;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f , S._("弹劾失败,服务器错误(错误码-2)"),Color.red) );
				return;
			case -3:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f , S._("弹劾失败,会长离线天数不足"),Color.red) );
				return;
			case -4:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f , S._("弹劾失败,副会长离线天数不足"),Color.red) );
				return;
			case -5:
				// The impeach value type is used directly as an index into strEnumEconomicValue.
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f , string.Format( S._("弹劾失败,您的{0}不足"), EnumManager.strEnumEconomicValue[(int)guild_base_data.impeach_value_type_req]),Color.red));
				return;
			}

			//接收数据;
			int old_leader_id = msg.GetInt ();
			string old_leader_name = msg.GetString ();
			GuildDutyType change_type = (GuildDutyType)msg.GetByte ();
			int new_leader_id = msg.GetInt ();
			string new_leader_name = msg.GetString ();

			//显示职位调整提示;
			if( old_leader_id == PlayerManager.player.id )
			{
				// The old leader's duty changes only if the new type exists in duty_infos.
				Control.guiManager.OpenGUI(new TipsInfoGUI(3f,string.Format( S._("您被[{0}]弹劾,[{0}]现在是会长了!"), new_leader_name),false));
				if( guild_base_data.duty_infos.ContainsKey(change_type) )
				{
					player_duty = guild_base_data.duty_infos[change_type];
				}
				DomeSceneCore.Instance.LocalPlayerUnit.Draw.ModifyGuildInfo(player_guild.name, player_duty.name, player_guild.flag_icon_file);
			}
			if( new_leader_id == PlayerManager.player.id )
			{
				// The new leader takes HuiZhang and is charged impeach_value_count_req locally,
				// following the refresh of their name display.
				Control.guiManager.OpenGUI(new TipsInfoGUI(3f, S._("弹劾成功,您现在是会长了!"),false));
				if( guild_base_data.duty_infos.ContainsKey(GuildDutyType.HuiZhang) )
				{
					player_duty = guild_base_data.duty_infos[GuildDutyType.HuiZhang];
				}
				DomeSceneCore.Instance.LocalPlayerUnit.Draw.ModifyGuildInfo(player_guild.name, player_duty.name, player_guild.flag_icon_file);
				//弹劾者本地扣除资金;
				PlayerManager.player.AddOrReduceEconomicValue(guild_base_data.impeach_value_type_req,-guild_base_data.impeach_value_count_req,3,"弹劾会长消耗");
			}
			
			// Every member sees the change in guild chat.
			ChatSystemManager.HandleLoaclMessage( string.Format( S._("{0}被{1}弹劾,{1}现在是会长了!"),ChatMessage.PlayerString(old_leader_id,old_leader_name),ChatMessage.PlayerString(new_leader_id,new_leader_name) ) , ChatMessageChannel.UnionChannel , 0 );

			//修改公会成员缓存职位;
			if( guilds_member_cache.ContainsKey(player_guild.id) )
			{
				// Both cached entries are patched only when the member cache for this guild
				// exists.
				List< GuildMember > members = guilds_member_cache[player_guild.id];
				GuildMember old = members.Find( match=>match.id==old_leader_id );
				if( old )
				{
					old.duty_type = change_type;
					if( guild_base_data.duty_infos.ContainsKey(change_type) )
					{
						old.duty = guild_base_data.duty_infos[change_type];
					}
					
				}
				GuildMember new_leader = members.Find(match => match.id == new_leader_id );
				if( new_leader )
				{
					new_leader.duty_type = GuildDutyType.HuiZhang;
					if( guild_base_data.duty_infos.ContainsKey(GuildDutyType.HuiZhang) )
					{
						new_leader.duty = guild_base_data.duty_infos[GuildDutyType.HuiZhang];
					}
				}
			}
			
			//修改本公会缓存的会长ID与会长名字;
			if( player_guild )
			{
				// Updates the leader fields so IsLeader matches the new leader.
				player_guild.leader_id = new_leader_id;
				player_guild.leader_name = new_leader_name;
			}
		}
	}

	/// <summary>
	/// 进入公会活动,参加公会对战的请求;
	/// </summary>
	public class JoinGuildBattleEvent : IGUIEvent
	{
		/// <summary>
		/// The activity passed to the battle config window when the player accepts.
		/// </summary>
		private GuildActivity activity;

		public JoinGuildBattleEvent( GuildActivity activity )
		{
			this.activity = activity;
		}

		#region IGUIEvent implementation

		/// <summary>
		/// Opens the battle config window, then closes the topmost window.
		/// </summary>
		public void ProcessOK ()
		{
			//打开战斗配置界面，并关闭本询问窗口;
			Control.guiManager.OpenGUI ( new BattleConfigGUI( new GuildBattleConfigEvent(activity) ) );
			Control.guiManager.CloseGUI(GUIDepth.TopMost);
		}
		
		public void ProcessCancel ()
		{
			Control.guiManager.CloseGUI(GUIDepth.TopMost);//关闭本询问窗口;
		}

		#endregion
	}

	/// <summary>
	/// 确认入会邀请请求;
	/// </summary>
	public class InviteJoinGuildAskEvent : IGUIEvent
	{
		/// <summary>
		/// Captured from the invitation reply so the answer can name the guild and inviter.
		/// </summary>
		private long guild_id;
		private string guild_name;
		private int invite_id;
		private string invite_name;
		
		public InviteJoinGuildAskEvent( long guild_id , string guild_name , int invite_id , string invite_name )
		{
			this.guild_id = guild_id;
			this.guild_name = guild_name;
			this.invite_id = invite_id;
			this.invite_name = invite_name;
		}
		
		#region IGUIEvent implementation
		
		/// <summary>
		/// Accepting sends answer 0.
		/// </summary>
		public void ProcessOK ()
		{
			//应答加入公会;
			GuildManager.AnswerInviteJoinGuildEvent( true , guild_id , invite_id , 0 ,null );
			Control.guiManager.CloseGUI(GUIDepth.TopMost);
		}
		
		public void ProcessCancel ()
		{
			// Refusing sends answer 1.
			GuildManager.AnswerInviteJoinGuildEvent( true , guild_id , invite_id , 1 , null);
			Control.guiManager.CloseGUI(GUIDepth.TopMost);
		}
		
		#endregion
	}

	/// <summary>
	/// Turns the join question's OK button into a LoginGuildHome request with the stored type.
	/// </summary>
	public class JoinActivityAskEvent : IGUIEvent
	{
		//进入类型 1进攻方确认参与;2防守方确认参与 3家园BOSS 4 防守强盗进攻;
		private short activity_type = -1;

		public JoinActivityAskEvent( short activity_type )
		{
			this.activity_type = activity_type;
		}

		#region IGUIEvent implementation
		public void ProcessOK ()
		{
			// The stored short is sent as the LoginGuildHome type.
			GuildManager.LoginGuildHome(true, activity_type , null);
			Control.guiManager.CloseGUI(GUIDepth.TopMost);
		}

		public void ProcessCancel ()
		{
			Control.guiManager.CloseGUI(GUIDepth.TopMost);
		}
		#endregion
	}


	/// <summary>
	/// 使用道具请求事件;
	/// </summary>
	public class UsePropEvent: INumPadEvent
	{
		/// <summary>
		/// The guid of the prop to use and the number pad's upper limit.
		/// </summary>
		private long lPropsGuid;
		private int iMaxCount;

		public UsePropEvent(long guid, int iMaxCount)
		{
			lPropsGuid = guid;
			this.iMaxCount = iMaxCount;
		}

		#region INumPadEvent implementation

		/// <summary>
		/// The pad is limited to 1 through iMaxCount.
		/// </summary>
		public int CalculationMax ()
		{
			return iMaxCount;
		}
		
		public int CalculationMin ()
		{
			return 1;
		}
		
		public void ProcessOK (int inputNum)
		{
			// inputNum is narrowed to short, which keeps it unchanged as long as iMaxCount fits in
			// a short.
			GuildManager.UseGuildProp( true , lPropsGuid , (short)inputNum , null );
		}
		
		public void ProcessCancel ()
		{
			
		}

		#endregion

	}

	#endregion
}

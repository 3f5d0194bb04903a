/*
 * Acts as the client's network event sink. OnMessage takes each incoming message type and routes
 * it by numeric range to one of several switch methods. Those methods hand the Message to a
 * manager reached through Control, PlayerManager or a static class, passing false, fixed filler
 * arguments such as -1, 0, null or string.Empty, and the message itself. The other public
 * callbacks cover the account and connection lifecycle: connect, disconnect, socket and network
 * errors, reconnect, register, login, password recovery and change, server list and selection,
 * identity verification, logout and account activation. Most of them read a short result code and
 * turn it into Control.gameStatus changes and GUI dialogs or timed tips. State shared across calls
 * lives in the static flags isRegisterSuccess and isQuickRegister, in Control's static fields, and
 * in the ip and port kept by OnSendFirstMsg.
 */
using UnityEngine;


/// <summary>
/// Implements IMessageEvent, so the networking layer calls these methods. Every message handler and
/// lifecycle callback here reaches the game through static members, except OnBorn and
/// OnCreateActor, which write loadType on the Control instance passed to the constructor.
/// </summary>
public class MessageEvents : IMessageEvent
{
	/// <summary>
	/// Only OnBorn and OnCreateActor use this instance, to set loadType. Everything else goes
	/// through static Control members.
	/// </summary>
	private Control control;
    /// <summary>
    /// Last channel server id given to OnChannelServer. It is stored even when null.
    /// </summary>
    public string serverID;
    /// <summary>
    /// Set to true only by OnRegister when the result code is 0. Nothing in this class resets it,
    /// so once one registration succeeds it stays true for the rest of the process.
    /// </summary>
    public static bool isRegisterSuccess;
    /// <summary>
    /// Read by OnRegister in two places. On success it decides whether the login form is filled
    /// with the stored account and password or a success dialog is shown instead. On failure it
    /// decides whether QuickRegisterGUI is reopened before the error tip. This class never changes
    /// it.
    /// </summary>
    public static bool isQuickRegister = false;
    /// <summary>
    /// Together with port, this holds the last values handed to OnSendFirstMsg. SendFirstMsg
    /// replays them after a successful reconnect.
    /// </summary>
    private string ip;
    private int port;

	/// <summary>
	/// Keeps the Control instance so OnBorn and OnCreateActor can switch its load type later.
	/// </summary>
	public MessageEvents( Control control )
	{
		this.control = control;
	}

	/// <summary>
	/// Single entry point for game messages. The guide manager sees every type first, including
	/// types that fall outside all routed ranges, so guide triggers fire even for messages nothing
	/// else handles.
	/// </summary>
	public void OnMessage( int type, Message msg )
	{
		Control.guideManager.HandlerGuiderMessage( type );

		// Ranges are checked in ascending order, and the first branch also catches negative types.
		// Types from 15000 to 15999, 17000 to 17999, 19000 to 27999, and 29000 and up match no
		// branch and are dropped after the guide call. For example, type 16005 fails the first
		// four tests and reaches ProcessMessage6, while 15005 reaches nothing.
		if( type < 12000 )
		{
			ProcessMessage1( type, msg );
		}
		else if(type >= 12000 && type < 13000)
		{
			ProcessMessage2( type, msg );
		}
		else if(type >= 13000 && type < 14000)
		{
			ProcessMessage3( type, msg );
		}
		else if (type >= 14000 && type < 15000)
		{
			ProcessMessage4( type, msg );
		}
		else if (type >= 16000 && type < 17000)
		{
			ProcessMessage6( type, msg );
		}
		else if (type >= 18000 && type < 19000)
		{
			ProcessMessage8( type, msg );
		}
		else if (type >= 28000 && type < 29000)
		{
			ProcessMessage18( type, msg );
		}
	}

	/// <summary>
	/// Handles types below 12000: game and role setup, skills, player attributes and economy,
	/// recharge, VIP, equipment, bag props, trials, tasks, team arena, hero soul, fashion, bagua
	/// and guild. A case label here only works if its Protocol constant is below 12000, since
	/// OnMessage never routes higher values to this switch. Types with no matching case are
	/// ignored.
	/// </summary>
	private void ProcessMessage1( int type, Message msg )
	{
		switch(type)
		{
			// GAME_INIT and ROLE_INIT both go to playerManager. The same false-plus-message form
			// is used for the role create, delete and random-name replies below.
			case Protocol.GAME_INIT:
				Control.playerManager.InitGame( false, msg );
				break;
			case Protocol.DAILY_LOGIN_INIT:
				Control.dailyLoginManager.InitPostData( false, msg );
				break;
			case Protocol.ROLE_INIT:
				Control.playerManager.InitRoleList( false, msg );
				break;
			case Protocol.ROLE_CREATE:
				Control.playerManager.CreateRole( false, string.Empty, -1, msg );
				break;
			case Protocol.ROLE_DELETE:
				Control.playerManager.DeleteRole( false, -1, msg );
				break;
			case Protocol.ROLE_RANDOM:
				Control.playerManager.RandomNickname( false, 0, msg );
				break;

			case Protocol.SKILL_GET_SKILL_LIST:
				Control.playerManager.HandleGetSkillList( false, msg );
				break;
			case Protocol.SKILL_LEARN:
				Control.playerManager.HandleLearnSkill( false, 1, msg );
				break;
			case Protocol.SKILL_UPGRADE:
				Control.playerManager.HandleUpgradeSkill( false, 1, 0, msg );
				break;
			case Protocol.SKILL_ADD_ATTRIBUTE:
				Control.playerManager.HandleUpdateSkillAddition( false, msg );
				break;
			case Protocol.SKILL_BUY_ENTER_COUNT:
				// The buy-enter-count reply goes to FubenManager with scene type EScene and a
				// count of 1, not to playerManager like the other skill types.
				FubenManager.HandleBuyEnterTime( false, ComponentEngine.ESceneType.EScene, 1, msg );
				break;
			case Protocol.SKILL_EQUIP_SKILL:
				Control.playerManager.HandleEquipSkill( false, null, msg );
				break;
			// This type is accepted and does nothing further. OnMessage has already passed it to
			// the guide manager.
			case Protocol.SKILL_CHANGE_KEY:
				break;
			
			// Fashion dress sync is passed on with only the message, the same form used for other
			// server-pushed updates such as PackageChange or HandleSyncArenaInfo.
			case Protocol.FASHION_DRESS_SYN:
				Control.playerManager.HandleFashionDressSyn( msg );
				break;
			case Protocol.ROLE_PROFESSION:
				// Role profession replies go to SocialManager even though they sit among the
				// player types.
				SocialManager.GetRoleProfession( false, -1, msg );
				break;

			case Protocol.PLAYER_ATTR_INFO:
				Control.playerManager.UpdatePlayerAttribute( false, msg );
                break;
			case Protocol.PLAYER_ECONOMIC_INFO:
				// The economic info reply uses -1 as its integer argument before the message.
				Control.playerManager.UpdatePlayerEconomicValue(false, -1, msg);
				break;
			case Protocol.PLAYER_LEVEL_UP:
				Control.playerManager.PlayerLevelUp( msg );
				break;
			case Protocol.PLAYER_UP_DUANWEI:
				Control.playerManager.PlayerDuanWeiUp( msg );
				break;

			case Protocol.PLAYER_MODIFY_NAME_COST_REQ:
				Control.playerManager.GetModifyNameCost( false, msg );
				break;
			case Protocol.PLAYER_MODIFY_NAME_REQ:
				Control.playerManager.ModifyRoleName( false, null, msg );
				break;
			case Protocol.PLAYER_FLUSH_TILI_RES:
				Control.playerManager.HandleRefreshTili( false, msg );
				break;
			case Protocol.PLAYER_BUY_1605:
				Control.playerManager.HandleBuyShuZhi( false, 0, msg );
				break;
			case Protocol.PLAYER_SHENGWANGJILU:
				Control.playerManager.InitShengWangLevel( false, msg );
				break;

			case Protocol.PLAYER_MODIFY_GUILD_NAME_REQ:
				Control.playerManager.ModifyGuildName( false, null, msg );
				break;
			case Protocol.PLAYER_CHA_INFO_REQ:
				Control.playerManager.RequestOtherPlayerData( false, -1, msg );
				break;
			case Protocol.PLAYER_BUY_QUERY1:
				Control.playerManager.HandleGetBuyShuZhiInfo( false, msg );
				break;
			case Protocol.RECHARGE_REQ:
				// The recharge list and order replies use string.Empty for their string
				// parameters. Diamond sync also goes to rechargeManager.
				Control.rechargeManager.GetRechargeList( false, string.Empty, msg );
				break;
			case Protocol.RECHARGE_ORDER_REQ:
				Control.rechargeManager.GetRechargeOrder( false, 0, string.Empty, msg );
				break;
			case Protocol.PLAYER_DIAMOND_SYN:
				Control.rechargeManager.SyncDiamond( false, msg );
				break;

			case Protocol.VIP_PERMISSION_INIT:
				Control.vipManager.InitVipPermission( false, msg );
				break;
			case Protocol.VIP_REWARD_QUERY:
				Control.vipManager.InitVipRewardData( false, msg );
				break;
			case Protocol.VIP_REWARD_GET:
				Control.vipManager.GetVipReward( false, -1, msg );
				break;

			case Protocol.EQUIP_DAZA:
				// Equipment replies mostly pass -1 for slot-like ints and -1L for long ids. The
				// stone compose case further down passes 0, 0 and three -1L values.
				Control.equipmentManager.ChangeEquipment( false, -1, -1L, msg );
				break;
			case Protocol.EQUIP_QIANGHUA:
				Control.equipmentManager.StrengthenEquipment( false, -1, msg );
				break;
			case Protocol.EQUIP_XINGGE:
				Control.equipmentManager.HitStars( false, -1, msg );
				break;
			case Protocol.EQUIP_WUXING_QUERY:
				Control.equipmentManager.InsertStones( false, -1, -1, -1L, msg );
				break;
			case Protocol.EQUIP_WUXING_REMOVE:
				Control.equipmentManager.StonesRemoved( false, -1, -1, msg );
				break;
			case Protocol.EQUIP_WUXING_HECHENG:
                Control.equipmentManager.StonesCompose(false, 0, 0, -1L, -1L, -1L, msg);
				break;
			case Protocol.EQUIP_JULING:
				Control.equipmentManager.EquipJuLing( false, -1, msg );
				break;
			case Protocol.EQUIP_LINGQI:
				Control.equipmentManager.EquipLingQiTiLian( false, -1, msg );
				break;
			case Protocol.EQUIP_FENGLING:
				Control.equipmentManager.EquipFengLing( false, -1, -1, msg );
				break;
			case Protocol.EQUIP_LINGXING_UP:
				Control.equipmentManager.LevelUpLingXing( false, -1, -1, msg );
				break;

			case Protocol.EQUIP_MAOWU_COMPOSE:
				Control.equipmentManager.FixPropsCompose( false, -1, msg );
				break;
			case Protocol.EQUIP_MAOWU_USE:
				Control.equipmentManager.FixEquip( false, -1, -1, msg );
				break;
			case Protocol.EQUIP_MAOWU_INFO:
				Control.equipmentManager.SyncNaiJiu( false, msg );
				break;

			case Protocol.PROPS_QUERY_BAG:
				// Bag queries reuse the general prop initializer with the ViewProps mode and -1
				// filler values for its id and index arguments.
				Control.packageManager.InitSelectProps( PackageManager.EnumInitPropsType.ViewProps, false, -1L, -1, -1, msg );
				break;
			case Protocol.PROPS_DIUQI:
				Control.packageManager.ThrowProps( false, -1, -1, msg );
				break;
			case Protocol.PROPS_USE_BOX:
				Control.packageManager.UseTreasureBox( false, -1L, -1, msg );
				break;
			case Protocol.PROPS_GUILD_USE:
				// A prop-use reply that is handled by GuildManager rather than packageManager.
				GuildManager.UseGuildProp( false, -1L, -1, msg );
				break;
			case Protocol.PROPS_TIMEOUT_NTF:
				Control.packageManager.PropsTimeOut( false, -1L, msg );
				break;

			case Protocol.PROPS_INIT_BAG:
				Control.packageManager.InitPackageData( false, -1, msg );
				break;
			case Protocol.PROPS_EXTEND_BAG:
				Control.packageManager.ExpandPackage( false, -1, -1, -1, msg );
				break;
			case Protocol.PROPS_SPLIT:
				Control.packageManager.SplitProps( false, -1, -1, -1, msg );
				break;
			case Protocol.PROPS_MOVE:
				Control.packageManager.MoveProps( false, -1, -1, msg );
				break;
			case Protocol.PROPS_SORT:
				Control.packageManager.ArrangePackage( false, -1, msg );
				break;
			case Protocol.PROPS_NTF_PKG:
				Control.packageManager.PackageChange( msg );
				break;
			case Protocol.PROPS_EXTRACT:
				Control.packageManager.PropsExtract( false, -1L, null, msg );
				break;
			case Protocol.PROPS_USE_EXPAND:
				Control.packageManager.UseExpandProps( false, -1L, msg );
				break;
			// Checkpoint all-pass is handled by FubenManager with just the message, between the
			// bag and trials groups.
			case Protocol.CHECKPOINT_ALLPASS:
				FubenManager.HandleOpenCheckpoint( msg );
				break;

			case Protocol.TRIALS_INFO:
				Control.trialsManager.GetAllTowerInfoDate( false, msg );
				break;
			case Protocol.TRIALS_REFRESH:
				// The trials refresh and start replies call static TrialsManager methods, while
				// the trials info reply goes through the Control.trialsManager instance.
				TrialsManager.RefeshTrialsTask( false, msg );
				break;
			case Protocol.TRIALS_START:
				TrialsManager.StartTrial( false, 1, msg );
				break;
			case Protocol.FUBEN_SAODANG:
				FubenManager.HandleMopUp( false, 1, 1, msg );
				break;

			case Protocol.TASK_INIT:
				Control.taskManager.InitTask( false, msg );
				break;
			case Protocol.TASK_ACCEPT:
				Control.taskManager.AcceptTask( false, -1, msg );
				break;
			case Protocol.TASK_STATUS:
				// The task status reply passes several filler arguments, including string.Empty.
				// The status sync that follows takes only the message.
				Control.taskManager.TaskEventState( false, -1, 0, 0, string.Empty, msg );
				break;
			case Protocol.TASK_STATUS_SYNC:
                Control.taskManager.SyncTaskEvent(msg);
                break;
			case Protocol.TASK_COMPLETE:
				Control.taskManager.FinishTask( false, -1, 0, msg );
				break;
			case Protocol.TASK_TURN_AWARD:
				Control.taskManager.DailyAward( false, 0, msg );
				break;
			case Protocol.TASK_REFRESH:
				Control.taskManager.RefreshCompete(false, msg);
				break;

			// Team-arena types go to athleticsTeamManager. Join notify and sync take only the
			// message because they are server pushes.
			case Protocol.ARENA_INFO:
				Control.athleticsTeamManager.HandleGetArenaInfo( false, 0, msg );
				break;
			case Protocol.ARENA_CREATE:
				Control.athleticsTeamManager.HandleCreateArena( false, string.Empty, msg );
				break;
			case Protocol.ARENA_LEAVE:
				Control.athleticsTeamManager.HandleLeaveArena( false, msg );
				break;
			case Protocol.ARENA_INVITE:
				Control.athleticsTeamManager.HandleInviteArena( false, -1, msg );
				break;
			case Protocol.ARENA_REPLY_INVITE:
				Control.athleticsTeamManager.HandleReplyInviteArena( false, 0, -1L, -1, msg );
				break;
			case Protocol.ARENA_FORCE_LEAVE:
				Control.athleticsTeamManager.HandleForceLeaveArena( false, -1, msg );
				break;
			case Protocol.ARENA_TRANSFER:
				Control.athleticsTeamManager.HandleTransferArenaLeader( false, -1, msg );
				break;
			case Protocol.ARENA_SYNC:
				Control.athleticsTeamManager.HandleSyncArenaInfo( msg );
				break;
			case Protocol.ARENA_MATCH_REQ:
				Control.athleticsTeamManager.HandleMatchArena( false, 0, msg );
				break;
			case Protocol.ARENA_JOIN_NOTIFY:
				Control.athleticsTeamManager.HandleNotifyJoinArenaFight( msg );
				break;
			case Protocol.ARENA_JOIN:
				Control.athleticsTeamManager.HandleJoinArenaFight( false, msg );
				break;
			case Protocol.ARENA_REPORT:
				Control.athleticsTeamManager.HandleReportArenaResult( false, msg );
				break;
			case Protocol.ARENA_BOTTOM_JINJI_NOTIFY:
				Control.athleticsTeamManager.HandleNotifyArenaJinji( false, msg );
				break;
			case Protocol.PROPS_USE_JIFENSHANGXIAN:
				Control.athleticsTeamManager.HandleUseJifenShangxian( false, -1L, -1, msg );
				break;
			// The substitute-prop reply goes to arenaManager, while the neighbouring score-cap
			// prop reply goes to athleticsTeamManager.
			case Protocol.PROPS_USE_TISHEN:
				Control.arenaManager.HandleUseTishen( false, -1L, -1, msg );
				break;

			case Protocol.HERO_SOUL_INIT:
				Control.heroSoulManager.Init( false, msg );
				break;

			case Protocol.HERO_SOUL_CHANGE_VALUE:
				// Hero soul replies call methods with upper-case names, passing zeros for their
				// integer arguments.
				Control.heroSoulManager.CHANGE_VALUE( false, 0, 0, msg );
				break;

			case Protocol.HERO_SOUL_DRAG_SKILL:
				Control.heroSoulManager.DRAG_SKILL( false, 0, 0, msg );
				break;
			case Protocol.HERO_SOUL_SWALLOW:
				Control.heroSoulManager.SWALLOW( false, 0, 0, msg );
				break;
			case Protocol.HERO_SOUL_ACTIVATE:
				Control.heroSoulManager.ACTIVATE( false, 0, msg );
				break;

			case Protocol.FASHION_QUERY:
				Control.fashionManager.HandleGetFashionInfo( false, msg );
				break;
			case Protocol.FASHION_COMPOSITE:
				Control.fashionManager.HandleCompositeFashion( false, 0, msg );
				break;
			case Protocol.FASHION_STRENGTHEN:
				Control.fashionManager.HandleStrengthenFashion( false, 0, msg );
				break;
			case Protocol.FASHION_CHANGE:
				Control.fashionManager.HandleChangeFashion( false, 0, 0, msg );
				break;
			case Protocol.FASHION_DESTROY:
				Control.fashionManager.HandleDeleteFashion( false, 0, 0, msg );
				break;
			case Protocol.FASHION_USE:
				Control.fashionManager.HandleUseFashion( false, 0L, msg );
				break;
			case Protocol.FASHION_REMOVE:
				Control.fashionManager.HandleSplitFashion( false, 0L, msg );
				break;
			case Protocol.FASHION_IDENTIF_INIT:
				Control.fashionManager.InitIdentifData( false, msg );
				break;
			case Protocol.FASHION_IDENTIF_EXEC:
				Control.fashionManager.FashionIdentif( false, -1, -1, msg );
				break;

			// Bagua types call static MagicWeaponManager methods. Baptize passes null for its
			// collection argument.
			case Protocol.BAGUA_INIT:
				MagicWeaponManager.Init( false, msg );
				break;
			case Protocol.BAGUA_BAPTIZE:
				MagicWeaponManager.Baptize( false, -1, null, msg );
				break;
			case Protocol.BAGUA_EQUIP:
				MagicWeaponManager.Equip( false, 0, 0, -1, msg );
				break;
			case Protocol.BAGUA_SUMMON:
				MagicWeaponManager.Summon( false, -1, 0, msg );
				break;
			case Protocol.BAGUA_FEED:
				MagicWeaponManager.Feed( false, -1, 0, 0, msg );
				break;
			case Protocol.BAGUA_QINGYUN_INIT:
				MagicWeaponManager.InitFuBenReward( false, 0, msg );
				break;
			case Protocol.BAGUA_QINGYUN_SAODANG:
				MagicWeaponManager.SweepBaGuaFuBen( false, msg );
				break;
			case Protocol.BAGUA_SKILL_INIT:
				MagicWeaponManager.InitMagicWeaponSkills( false, msg );
				break;
			case Protocol.BAGUA_SKILL_UPGRADE:
				MagicWeaponManager.UpgradeMagicWeaponSkill( false, -1, msg );
				break;
			case Protocol.BAGUA_SKILL_EQUIP:
				MagicWeaponManager.EquipSkill( false, -1, msg );
				break;

			// Guild types call static GuildManager methods. Result and notify pushes take only the
			// message.
			case Protocol.GUILD_BASE_INFO:
				GuildManager.GetGuildBaseData( false, msg );
				break;
			case Protocol.GUILD_INIT:
				GuildManager.InitGuildInfo( false, msg );
				break;
			case Protocol.GUILD_MEMBERS:
				GuildManager.GetGuildMembers( false, -1L, msg );
				break;
			case Protocol.GUILD_RANK:
				GuildManager.GetGuildsRanks( false, msg );
				break;
			case Protocol.GUILD_PREPARE_LIST:
				GuildManager.GetGuildCreateEvents( false, msg );
				break;
			case Protocol.GUILD_PREPARE_CREATE:
				GuildManager.CreateGuild( false, null, msg );
				break;
			case Protocol.GUILD_PREPARE_OP:
				GuildManager.ResponseGuildCreateEvent( false, -1L, msg );
				break;
			case Protocol.GUILD_CREATE_NOTIFY:
				GuildManager.HandleGuildCreateResult( msg );
				break;
			case Protocol.GUILD_CHANGE_CAMP_NOTIFY:
				GuildManager.HandleGuildChangeCamp( msg );
				break;
			case Protocol.GUILD_QUIT:
				GuildManager.QuitGuild( false, msg );
				break;
			case Protocol.GUILD_APPLY:
				GuildManager.ApplyJoinGuild( false, -1L, msg );
				break;
			case Protocol.GUILD_APPLY_LIST:
				GuildManager.GetGuildApplys( false, msg );
				break;
			case Protocol.GUILD_INVITE:
				GuildManager.InvitePlayerJoinGuild( false, -1, msg );
				break;
			case Protocol.GUILD_INVITE_ACCEPT:
				GuildManager.AnswerInviteJoinGuildEvent( false, -1L, -1, 0, msg );
				break;
			case Protocol.GUILD_ADMIN_OPERATE:
				// Admin operation replies pass GuildManageType.AdjustDuty whatever the operation
				// was. Later team cases pass GuildActivityType.Unknow in the same way.
				GuildManager.ManageGuild( false, GuildManageType.AdjustDuty, null, -1, msg );
				break;
			case Protocol.GUILD_SFLAG:
				GuildManager.GetGuildFlags( false, msg );
				break;
			case Protocol.GUILD_SFLAG_USE:
				GuildManager.GrabGuildFlag( false, -1, msg );
				break;
			case Protocol.GUILD_UPDATE:
				GuildManager.HandleUpdateGuild( msg );
				break;
			case Protocol.GUILD_BENEFIT:
				GuildManager.GetGuildBenefitData( false, msg );
				break;
			case Protocol.GUILD_TREASURY:
				GuildManager.GetGuildTreasuryData( false, msg );
				break;
			case Protocol.GUILD_LOTTERY:
				GuildManager.DrawLottery( false, msg );
				break;
			case Protocol.GUILD_SPA:
				GuildManager.EnjoyGuildSPA( false, 0, msg );
				break;
			case Protocol.GUILD_BENEFIT_OP:
				GuildManager.PickGuildBenefit( false, 0, msg );
				break;
			case Protocol.GUILD_FACILITY:
				GuildManager.GetGuildFacilityData( false, msg );
				break;
			case Protocol.GUILD_FACILITY_UPDATE:
				// The facility upgrade reply passes GuildFacilityType.None as the facility.
				GuildManager.UpgradeGuildFacility( false, GuildFacilityType.None, msg );
				break;
			case Protocol.GUILD_ACTIVITY_TYPE:
				GuildManager.GetGuildActivitiesData( false, msg );
				break;
			case Protocol.GUILD_HOME_LOOT:
				GuildManager.OpenGuildHomeLoot( false, -1L, msg );
				break;
			case Protocol.GUILD_HOME_BOSS:
				GuildManager.OpenGuildHomeBoss( false, msg );
				break;
			case Protocol.GUILD_HOME_BEROB:
				GuildManager.HandleHomeBeRobNotify( msg );
				break;
			case Protocol.GUILD_HOME_LOGIN:
				GuildManager.LoginGuildHome( false, -1, msg );
				break;
			case Protocol.GUILD_HOME_BOSS_INFO:
				GuildManager.GetGuildHomeBossData( false, msg );
				break;
			case Protocol.GUILD_HOME_ROBBER_INFO:
				GuildManager.GetGuildHomeRobberData( false, msg );
				break;
			case Protocol.GUILD_HOME_BOSS_RESULT:
				GuildManager.HandleHomeBossResult( msg );
				break;
			case Protocol.GUILD_HOME_ROBBER_RESULT:
				GuildManager.HandleHomeRoberResult( msg );
				break;
			case Protocol.GUILD_HOME_LOOT_RESULT:
				GuildManager.HandleHomeLootResult( msg );
				break;
			case Protocol.GUILD_TREASURY_LOG_NOTIFY:
				GuildManager.HandleTreasuryLogNotify( msg );
				break;
			case Protocol.GUILD_MATCH_INFO:
				GuildManager.GetGuildMatchInfo( false, msg );
				break;
			case Protocol.GUILD_MATCH_BET:
				GuildManager.BetGuildMatch( false, -1L, -1, msg );
				break;
			case Protocol.GUILD_MATCH_BET_REWARD:
				GuildManager.PickBetReward( false, msg );
				break;
			case Protocol.GUILD_MATCH_INFO_NOTIFY:
				GuildManager.HandleGuildMatchNotify( msg );
				break;
			case Protocol.GUILD_TEAM_INFO:
				GuildManager.GetGuildTeamInfo( false, GuildActivityType.Unknow, msg );
				break;
			case Protocol.GUILD_TEAM_STOP:
				GuildManager.StopGuildTeamInfo( false, GuildActivityType.Unknow, msg );
				break;
			case Protocol.GUILD_TEAM_NOTIFY:
				GuildManager.HandleGuildTeamNotify( msg );
				break;
			case Protocol.GUILD_TEAM_JOIN:
				GuildManager.JoinGuildTeam( false, GuildActivityType.Unknow, msg );
				break;
			case Protocol.GUILD_TEAM_LEAVE:
				GuildManager.LeaveGuildTeam( false, GuildActivityType.Unknow, msg );
				break;
			case Protocol.GUILD_TEAM_KICK:
				GuildManager.KickGuildTeam( false, GuildActivityType.Unknow, -1, msg );
				break;
			case Protocol.GUILD_TEAM_RESULT:
				GuildManager.HandleBattleResult( msg );
				break;
			case Protocol.GUILD_IMPEACH_LEADER:
				GuildManager.ImpeachGuildLeader( false, msg );
				break;
		}
	}

	/// <summary>
	/// Handles types from 12000 to 12999: scene and instance frame sync, drops, revive, HP use,
	/// collection and treasure digging, scene login and transfer, checkpoints, teams, pets, the
	/// leitai arena, titles, NPC talk, daily login rewards, month cards, the tianjiang dig, ranks,
	/// and the literal type 12003.
	/// </summary>
	private void ProcessMessage2( int type, Message msg )
	{
		switch(type)
		{
			// Scene and instance frame updates are pushed often and go straight to sceneManager
			// with only the message.
			case Protocol.ACTOR_INFO_SYN_SCENE:
				Control.sceneManager.HandleSceneFrameUpdate( msg );
				break;
			case Protocol.ACTOR_INFO_SYN_FUBEN:
				Control.sceneManager.HandleFubenFrameUpdate( msg );
				break;
			case Protocol.ACTOR_PICK_DROP:
				Control.sceneManager.HandlePickDrops( false, 1L, msg );
				break;
			// Both revive types share HandleRelive. The second argument tells them apart: 0 for
			// the normal revive and 1 for the diamond revive.
			case Protocol.CHECKPOINT_REVIVE_NORMAL:
				FubenManager.HandleRelive( false, 0, msg );
				break;
			case Protocol.CHECKPOINT_REVIVE_DIAMOND:
				FubenManager.HandleRelive( false, 1, msg );
				break;
			case Protocol.PLAYER_USE_HP:
				// HandleUseHp takes the message in the third position, with its long argument
				// last.
				Control.packageManager.UseHpMedicine( false, -1, msg, -1L );
				break;
			case Protocol.COLLECT_START:
				CollectionManager.StartCollect( false, -1, msg );
				break;
			case Protocol.COLLECT_CANCEL:
				CollectionManager.StopCollect( false, -1, msg );
				break;
			case Protocol.COLLECT_FINISH:
				CollectionManager.HandleCollectDone( msg );
				break;
			case Protocol.TREASURE_POSITION_QUERY:
				CollectionManager.GetTreasurePosition( false, -1, msg );
				break;
			case Protocol.TREASURE_DIG:
				CollectionManager.DigTreasure( false, -1, msg );
				break;
			// Scene login, actor transfer and game quit arrive in this range even though role
			// setup types sit in ProcessMessage1.
			case Protocol.SCENE_LOGIN:
				Control.sceneManager.LoginScene( msg );
				break;
			case Protocol.ACTOR_TRANSFER:
				Control.actorManager.HandleEnterSceneBack( msg );
				break;
			case Protocol.GAME_QUIT:
				Control.playerManager.RoleExitGame( false, msg );
				break;
			case Protocol.CHECKPOINT_LOGIN:
				FubenManager.HandleLoginCheckpoint( false, 1, msg );
				break;
			case Protocol.CHECKPOINT_EXIT_FAILED:
				FubenManager.HandleLoginCheckpointFailed( msg );
				break;
			case Protocol.CHECKPOINT_INIT:
				FubenManager.HandleInitChapterInfo( false, msg );
				break;
			case Protocol.CHECKPOINT_REWARD:
				FubenManager.HandleGetChapterAward( false, 1, 1, msg );
				break;
			case Protocol.TEAM_ZONE_QUERY:
				FubenManager.HandleGetCheckpointData( false, 1, msg );
				break;
			case Protocol.TEAM_ZONE_INIT:
				FubenManager.HandleInitTeamzoneInfo( false, msg );
				break;
			case Protocol.TEAM_CREATE:
				// Team replies call static TeamManager methods with 1 as the value for each
				// integer argument. Sync and list pushes take only the message.
				TeamManager.HandleCreateTeam( false, 1, msg );
				break;
			case Protocol.TEAM_FORCE_EXIT:
				TeamManager.HandleEnforceExitTeam( false, 1, 1, msg );
				break;
			case Protocol.TEAM_EXIT:
				TeamManager.HandleExitTeam( false, 1, msg );
				break;
			case Protocol.TEAM_JOIN:
				TeamManager.HandleJoinTeam( false, 1, 1, msg );
				break;
			case Protocol.TEAM_QUICK_JOIN:
				TeamManager.HandleQucikJoinTeam( false, 1, msg );
				break;
			case Protocol.TEAM_REPLY_INVITE:
				TeamManager.HandleReplyTeamInvite( false, 1, 1, 1, msg );
				break;
			case Protocol.TEAM_INVITE:
				TeamManager.HandleTeamInvite( false, 1, 1, msg );
				break;
			case Protocol.TEAM_AI_INVITE:
				TeamManager.HandleTeamAIInvite( false, 1, 1, 1, msg );
				break;
			case Protocol.TEAM_SYN:
				TeamManager.HandleSyncTeam(msg);
				break;
			case Protocol.TEAM_LIST:
				TeamManager.HandleInitTeamData(msg);
				break;
			case Protocol.TEAM_AI_INFO:
				TeamManager.HandleGetAiTeamInfo( false, msg );
				break;
			case Protocol.TEAM_SET_LEADER:
				TeamManager.HandleShiftLeader( false, 1, 1, msg );
				break;
			case Protocol.DIVORCE_STUCK_REQ:
				Control.playerManager.HandleDivorceStuck( false, msg );
				break;
			case Protocol.TASK_TOWER_INFO:
				Control.towerManager.GetAllTowerInfoDate( false, msg );
				break;
			case Protocol.PET_INFO:
				// Pet types reach the pet manager through the static PlayerManager.petManager, not
				// through Control.
				PlayerManager.petManager.HandleGetAllPet( false, msg );
				break;
			case Protocol.PET_RENAME:
                PlayerManager.petManager.HandleChangeName(false, 1, string.Empty, msg);
				break;
			case Protocol.PET_CALL:
				PlayerManager.petManager.HandleCallPet( false, 1, msg );
				break;
			case Protocol.PET_EXP_INFO:
				PlayerManager.petManager.HandleGetExpe( false, msg );
				break;
			case Protocol.PET_RESET_RESIST:
				PlayerManager.petManager.HandleResetAptitude( false, 1, msg );
				break;
			case Protocol.PET_STATE:
				PlayerManager.petManager.HandleSetState( false, 1, 1, msg );
				break;
			case Protocol.PET_RELEASE:
				PlayerManager.petManager.HandleRealesePet( false, 1, msg );
				break;
			case Protocol.PET_USE_EGG:
				PlayerManager.petManager.HandleUseEgg( false, 1L, msg );
				break;
			case Protocol.PET_USE_PROPS:
				PlayerManager.petManager.HandleUseProp( false, 1, 1, 1, msg );
				break;
			case Protocol.PET_LEARN_SKILL:
				PlayerManager.petManager.HandleLearnSkill( false, 1, 1, msg );
				break;
			case Protocol.PET_COMPOUND:
				PlayerManager.petManager.HandleComposePet( false, 1, 1, 1, msg );
				break;
			case Protocol.PET_STREN_EQUIP:
				PlayerManager.petManager.HandleLevelUpEquipment( false, 1, msg );
				break;
			case Protocol.PET_ATTR_SYN:
				PlayerManager.petManager.HandleAttrSync( msg );
				break;
			case Protocol.PET_ACTIVATE:
				PlayerManager.petManager.HandleCheckPet( false, 1, 1, msg );
				break;
			case Protocol.PET_ACTIVATE_ONE:
				PlayerManager.petManager.HandleLightUp( false, 1, 1, msg );
				break;
			case Protocol.PET_ACTIVATE_SYN:
				PlayerManager.petManager.HandleLightUpAttrSync( false, msg );
				break;
			case Protocol.PET_RESET_SKILL_PLAN:
				PlayerManager.petManager.HandleResetSkill( false, -1, msg );
				break;
			case Protocol.PET_FULL_LIFE:
				PlayerManager.petManager.FullLife( false, -1, msg );
				break;
			case Protocol.LEITAI_QUERY:
				Control.arenaManager.HandleGetLeiTaiInfo( false, msg );
				break;
			case Protocol.LEITAI_JOIN_NOTIFY:
				Control.arenaManager.HandleNotifySignupLeiTai( false, msg );
				break;
			case Protocol.LEITAI_SIGN_UP:
				Control.arenaManager.HandleSignupLeiTai( false, msg );
				break;
			case Protocol.LEITAI_FIGHT_NOTIFY:
				Control.arenaManager.HandleNotifyJoinLeiTai( false, msg );
				break;
			case Protocol.LEITAI_FIGHT:
				// Leitai replies go to arenaManager. The fight reply passes 1 where the other
				// leitai cases pass nothing extra.
				Control.arenaManager.HandleJoinLeiTai( false, 1, msg );
				break;
			case Protocol.LEITAI_FIGHT_RESULT:
				Control.arenaManager.HandleLeiTaiFightResult( false, msg );
				break;
			case Protocol.LEITAI_BATTLELIST_QUERY:
				Control.arenaManager.HandleExitLeiTai( false, msg );
				break;
			case Protocol.CHENGHAO_INFO:
				HonorManager.Init( false, msg );
				break;
			case Protocol.CHENGHAO_USE_PROP:
				// Title types call static HonorManager methods. SaveToShow passes null for its
				// collection argument.
				HonorManager.ActiveHonor( false, -1, 0, msg );
				break;
			case Protocol.CHENGHAO_SAVE_TO_SHOWME:
				HonorManager.SaveToShow( false, null, msg );
				break;
			case Protocol.CHENGHAO_USE_PROP_2:
				HonorManager.UseProp( false, -1L, msg );
				break;
			case Protocol.SCENE_NPC_TALK:
				Control.npcManager.AcceptNPCTalk( msg );
				break;

			case Protocol.DAILY_LOGIN_DATE:
				Control.dailyLoginManager.InitDailyLoginData( false, msg );
				break;
			case Protocol.DAILY_SIGN:
				Control.dailyLoginManager.HandleSign( false, msg );
				break;
			case Protocol.DAILY_REPAIR:
				Control.dailyLoginManager.HandleRepairSign( false, -1, msg );
				break;
			case Protocol.DAILY_MONTH_REWARD:
				Control.dailyLoginManager.GetMonthLoginReward( false, 0, msg );
				break;
			case Protocol.DAILY_REWARD:
				Control.dailyLoginManager.GetDailyLoginReward( false, 0, msg );
				break;
			case Protocol.DAILY_SEVEN_DAY_REWARD:
				Control.dailyLoginManager.GetSevenDayReward( false, 0, msg );
				break;
			case Protocol.DAILY_ONLINE_AWARD:
				Control.dailyLoginManager.GetOnLineAward( false, 0, msg );
				break;
			case Protocol.DAILY_OFFLINE_REWARD:
				Control.dailyLoginManager.GetOffLineReward( false, 0, msg );
				break;
			case Protocol.DAILY_SHOW_REWARD:
				Control.dailyLoginManager.GetRewardsShowInfo( false, -1, -1, msg );
				break;
			case Protocol.DAILY_CDKEY_GET_AWARD:
				Control.dailyLoginManager.SendCDKeyGetRewards( false, null, msg );
				break;
			case Protocol.MONTH_CARD_QUERY:
				Control.monthCardManager.HandleInitMonthCard( false, msg );
				break;
			case Protocol.MONTH_CARD_REWARD:
				Control.monthCardManager.HandleGetMonthCardReward( false, -1, msg );
				break;
			case Protocol.TIANJIANG_CHECK:
				// The tianjiang check passes false twice before the message.
				Control.digTreasureManager.HandleInitDig( false, false, msg );
				break;
			case Protocol.TIANJIANG_DIG:
				Control.digTreasureManager.HandleDig( false, 1, 1, msg );
				break;
			case Protocol.TIANJIANG_EXIT:
				Control.digTreasureManager.HandleExitDig( false, msg );
				break;
			case Protocol.RANK_INIT:
				RankManager.InitRankBoards( false, msg );
				break;
			case Protocol.RANK_INFO:
				RankManager.GetRankData( false, 0, msg );
				break;
			case Protocol.RANK_ACT_REQ:
				RankManager.InitRankActivity( false, msg );
				break;
			case Protocol.RANK_ACT_TAKE:
				RankManager.CollectActivityReward( false, -1, msg );
				break;
			// This case uses a bare number instead of a Protocol constant. C# rejects duplicate
			// case labels, so no Protocol constant used in this switch may equal 12003.
			case 12003:
				TransmitManager.GateTransmit( false, -1, -1, -1, msg );
				break;
		}
	}

	/// <summary>
	/// Handles types from 13000 to 13999: chat, mail, friends, NPC buying and selling, the item
	/// mall, the lucky lottery, auctions, pay-mall orders, the invest activity and horde features.
	/// </summary>
	private void ProcessMessage3( int type, Message msg )
	{
		switch(type)
		{
			case Protocol.CHAT_INIT:
				ChatSystemManager.Init( false, msg );
				break;
			case Protocol.CHAT_PHRASE_INIT:
				ChatSystemManager.GetPhrases( false, msg );
				break;
			case Protocol.CHAT_PHRASE_EDIT:
				ChatSystemManager.EditPhrases( false, 0, null, msg );
				break;
			case Protocol.CHAT_CONTENT:
				// The send-chat reply passes the message sixth, between a null and a trailing
				// null, using the EMSGTYPE_ALL channel. The voice send reply has the same argument
				// layout.
				ChatSystemManager.SendChatMessage( false, null, ChatMessageChannel.EMSGTYPE_ALL, -1L, null, msg, null );
				break;
			case Protocol.CHAT_MSG:
				ChatSystemManager.HandleChatMessage( msg );
				break;
			case Protocol.CHAT_NTF:
				ChatSystemManager.HandleSystemMessage( msg );
				break;
			case Protocol.CHAT_HORN:
				// Trumpet send replies put the message third, followed by null.
				ChatSystemManager.SendTrumpetMessage( false, null, msg, null );
				break;
			case Protocol.CHAT_HORN_MSG:
				ChatSystemManager.HandleTrumpetMessage( msg );
				break;
			case Protocol.CHAT_VOICE:
				ChatSystemManager.SendVoiceMessage( false, null, ChatMessageChannel.EMSGTYPE_ALL, -1L, null, msg, null );
				break;
			case Protocol.CHAT_VOICE_MSG:
				ChatSystemManager.HandleVoiceMessage( msg );
				break;

			case Protocol.MAIL_SEND:
				MailManager.SendMail( false, null, msg );
				break;
			case Protocol.MAIL_NOTIFY:
				MailManager.HandleNewMailNotify( msg );
				break;
			case Protocol.MAIL_LIST:
				MailManager.GetMailList( false, 0, msg );
				break;
			case Protocol.MAIL:
				MailManager.GetMailContent( false, -1L, msg );
				break;
			case Protocol.MAIL_PRIZE:
				MailManager.PickAttachment( false, -1L, msg );
				break;

			case Protocol.FRIEND_INIT:
				// Friend types call static SocialManager methods. FRIEND_QUERY passes the message
				// before a trailing null, unlike most cases, where the message comes last.
				SocialManager.Init( false, msg );
				break;
			case Protocol.FRIEND_ADD:
				SocialManager.Add( false, null, -1, 0, msg );
				break;
			case Protocol.FRIEND_DEL:
				SocialManager.Del( false, -1, 0, msg );
				break;
			case Protocol.FRIEND_ISONLINE:
				SocialManager.HandleLoginNotify( msg );
				break;
			case Protocol.FRIEND_LIST:
				SocialManager.GetList( false, 0, 0, 0, msg );
				break;
			case Protocol.FRIEND_COUNT:
				SocialManager.GetCount( false, msg );
				break;
			case Protocol.FRIEND_ADD_NOTIFY:
				SocialManager.HandleAdded( msg );
				break;
			case Protocol.FRIEND_GIVE_PRAY:
				SocialManager.SendBless( false, -1, msg );
				break;
			case Protocol.FRIEND_GIVE_PRAY_INIT:
				SocialManager.InitPrecious( false, msg );
				break;
			case Protocol.FRIEND_GIVE_PRAY_GET:
				SocialManager.CollectPrecious( false, msg );
				break;
			case Protocol.FRIEND_QUERY:
				SocialManager.GetRoleScene( false, -1, msg, null );
				break;
			case Protocol.FRIEND_GIE_FLOWER:
				SocialManager.SendFlower( false, -1, 0, msg );
				break;

			case Protocol.NPC_INFO:
				// The NPC sell list reply passes true after the message.
				Control.businessManager.RequestNPCSellList( false, -1, msg, true );
				break;
			case Protocol.NPC_BUY:
				Control.businessManager.BuyFromNPC( false, -1, -1, -1L, msg );
				break;
			case Protocol.NPC_SELL:
				Control.businessManager.SoldToNPC( false, -1L, null, msg );
				break;
			case Protocol.MALL_INFO:
				// Mall info replies are handled with store type DaoJu whatever store was
				// requested.
				Control.businessManager.RequestStoreSellList( false, BusinessManager.EnumStoreType.DaoJu, msg );
				break;
			case Protocol.MALL_BUY:
				Control.businessManager.BuyFromStore( false, -1, -1, msg );
				break;
			case Protocol.LUCKY_LOTTERY_INIT:
				Control.businessManager.InitLuckyLotteryData( false, msg );
				break;
			case Protocol.LUCKY_LOTTERY_START:
				Control.businessManager.StartLuckyLottery( false, -1, 0, msg );
				break;
			case Protocol.LUCKY_LOTTERY_TAKE_BOX:
				Control.businessManager.GetLuckyBox( false, -1, msg );
				break;
			case Protocol.LUCKY_LOTTERY_LOG:
				Control.businessManager.GetLuckyLogs( false, msg );
				break;
			case Protocol.AUCTION_INIT:
				// The auction list reply passes eight -1 values and string.Empty to match the
				// request method's parameter list.
				Control.businessManager.RequestAuctionList( false, -1, -1, -1, -1, -1, string.Empty, -1, -1, msg );
				break;
			case Protocol.AUCTION_ADD:
				Control.businessManager.PutOnTheShelf( false, -1L, -1, -1, string.Empty, -1, msg );
				break;
			case Protocol.AUCTION_DEL:
				Control.businessManager.RemovedFromTheShelf( false, -1, msg );
				break;
			case Protocol.AUCTION_BUY_INSTANT:
                Control.businessManager.BuyFromAuction(false, -1, msg);
				break;
			case Protocol.AUCTION_QUERY_LOG:
				Control.businessManager.RequestMyAuctionList( false, msg );
				break;
			case Protocol.AUCTION_LINMIT:
				Control.businessManager.InitAuctionCanShu( false, msg );
				break;
			case Protocol.PAY_MALL_BUY:
				// The pay-mall buy reply passes -1 and three empty strings before the message.
				// Cancel order passes -1L.
				Control.businessManager.SubmitOrder( false, -1, string.Empty, string.Empty, string.Empty, msg );
				break;
			case Protocol.PAY_MALL_CANCEL_ORDER:
				Control.businessManager.CancelOrder( false, -1L, msg );
				break;
			case Protocol.ACTIVITY_TOUZI_INIT_REQ:
				Control.monthCardManager.HandleInitInvestActivity( false, msg );
				break;
			case Protocol.ACTIVITY_TOUZI_REQ:
				Control.monthCardManager.HandleGetInvestBack( false, -1, msg );
				break;
			// Horde replies go to hordeManager. Join, transfer and vote pass 0 for their integer
			// argument.
			case Protocol.HORDE_INIT:
				Control.hordeManager.HandleInitHorde( false, msg );
				break;
			case Protocol.HORDE_JOIN:
				Control.hordeManager.HandleJoinHorde( false, 0, msg );
				break;
			case Protocol.HORDE_TRANSFER:
				Control.hordeManager.HandleTransferHorde( false, 0, msg );
				break;
			case Protocol.HORDE_VOTE_INFO:
				Control.hordeManager.HandleVoteInit( false, msg );
				break;
			case Protocol.HORDE_VOTE:
				Control.hordeManager.HandleVote( false, 0, msg );
				break;
			case Protocol.HORDE_WELFRE_INIT:
				Control.hordeManager.HandleHordeWelfareInit( false, msg );
				break;
			case Protocol.HORDE_TREASURE_INIT:
				Control.hordeManager.HandleHordeTreasureInit( false, msg );
				break;
			case Protocol.HORDE_SWEEPSTAKE:
				Control.hordeManager.HandleSweepstake( false, msg );
				break;
			case Protocol.ACTIVITY_HORDE_INIT:
				Control.hordeManager.HandleHordeActivityInit( false, msg );
				break;
		}
	}

	/// <summary>
	/// Handles types from 14000 to 14999: GM commands, feedback, login activity rewards, mounts,
	/// invite rewards, recharge-award activities, prerogative instances and parties, the activity
	/// schedule and spirit bless.
	/// </summary>
	private void ProcessMessage4( int type, Message msg )
	{
		switch (type)
		{
			case Protocol.GMSYSTEM_LIST:
				Control.gmSystemManager.HandleGMListMessage( false, msg );
				break;
			case Protocol.GMSYSTEM_EXEC:
				Control.gmSystemManager.HandleGMExecMessage( false, msg );
				break;
			case Protocol.FEEDBACK_SEND_REQ:
				// The feedback reply passes true after the message, the same trailing-flag form as
				// the NPC sell list case.
				MailManager.SendFeedback( false, 0, string.Empty, msg, true );
				break;
			case Protocol.ACTIVITY_LOGIN_INIT:
				Control.usrManager.INIT( false, msg );
				break;
			case Protocol.ACTIVITY_LOGIN_TAKE:
				Control.usrManager.ReceiveReward( false, 0, msg );
				break;
			case Protocol.MOUNT_INFO:
				// Mount types reach the mount manager through the static
				// PlayerManager.mountManager.
				PlayerManager.mountManager.HandleInitMountInfo( false, msg );
				break;
			case Protocol.MOUNT_SUMMON:
				PlayerManager.mountManager.HandleSummon( false, 1, 1, 1, msg );
				break;
			case Protocol.MOUNT_CARD_USE:
				PlayerManager.mountManager.HandleUseCard( false, 1L, msg );
				break;

			case Protocol.ACTIVITY_SHOUCE_JIHUO:
				// The handbook activation type is handled by the mount manager's evolution method.
				PlayerManager.mountManager.HandleEvolution( false, 1, 1, 1, msg );
				break;

			case Protocol.INVITE_INFO:
				Control.dailyLoginManager.InitInviteReward( false, msg );
				break;
			case Protocol.INVITE_YQM:
				Control.dailyLoginManager.GetInviteReward( false, -1, msg );
				break;
			case Protocol.INVITE_BDYQM:
				Control.dailyLoginManager.InputInviteCode( false, string.Empty, msg );
				break;
			case Protocol.ACTIVITY_SERVERLOGINREWARD_INIT:
                // The recharge-award cases call the manager's methods with zeros for integer
                // arguments. The notify and rank-notify types pass only false and the message.
                Control.rechargeAwardsManager.Init(false, 0, 0, msg);
				break;
			case Protocol.ACTIVITY_SERVERLOGINREWARD_TAKE:
                Control.rechargeAwardsManager.GetAwards(false, 0, 0, 0, msg);
				break;
			case Protocol.ACTIVITY_SERVERLOGINREWARD_NOTIFY:
                Control.rechargeAwardsManager.Notify(false, msg);
				break;
			case Protocol.ACTIVITY_SERVERLOGINREWARD_RANK:
                Control.rechargeAwardsManager.Ranking(false, 0, msg);
				break;
			case Protocol.ACTIVITY_SERVERLOGINREWARD_CON:
                Control.rechargeAwardsManager.Consume(false, 0, msg);
				break;
			case Protocol.ACTIVITY_SERVERLOGINREWARD_RANK_NOTIFY:
                Control.rechargeAwardsManager.RankNotify(false, msg);
				break;
			case Protocol.ACTIVITY_DANBEN:
				Control.prerogativeActivityManager.HandleInitPrerogativeFuben( false, msg );
				break;
			case Protocol.ACTIVITY_DANBEN_LOGIN:
				Control.prerogativeActivityManager.HandleLoginPrerogativeFuben(false, 0, msg);
				break;
			case Protocol.ACTIVITY_WULINPARTY_INFO:
				Control.prerogativeActivityManager.HandleWuLinPartyInit( false, msg );
				break;
			case Protocol.ACTIVITY_WULINPARTY_RECHARGE:
				Control.prerogativeActivityManager.HandleWuLinPartyRecharge( false, msg );
				break;
			case Protocol.ACTIVITY_WULINPARTY_INVITE:
				Control.prerogativeActivityManager.HandleWuLinPartyInvite( false, 0, 0, msg );
				break;
			case Protocol.ACTIVITY_WULINPARTY_START:
				Control.prerogativeActivityManager.HandleWuLinPartyStart( false, msg );
				break;
			case Protocol.ACTIVITY_KILLMONSTERS_INFO:
				Control.prerogativeActivityManager.HandleKillMonstersInit( false, msg );
				break;
			case Protocol.ACTIVITY_COLLECT_INFO:
				Control.prerogativeActivityManager.HandleCollectionInit( false, msg );
				break;
			case Protocol.ACTIVITY_AWARD:
				Control.prerogativeActivityManager.HandleGetAwards( false, 0, 0, msg );
				break;

			case Protocol.ACTIVITY_PLAN_NOTIFY:
				Control.scheduleHelperManager.ActivityNotify( false, msg );
				break;
			case Protocol.OTHER_JILIXUNSHOU_GET_INFO:
				Control.spiritBlessManager.Init( false, msg );
				break;
			case Protocol.OTHER_JILIXUNSHOU_TAKE_INFO:
				Control.spiritBlessManager.Get( false, msg );
				break;
		}
	}

	/// <summary>
	/// Handles types from 16000 to 16999: the mystery shop and welfare zone.
	/// </summary>
	private void ProcessMessage6( int type, Message msg )
	{
		switch (type)
		{
			case Protocol.MYSTERY_SHOP_INIT:
				Control.mysteryShopManager.Init( false, msg );
				break;
			case Protocol.MYSTERY_SHOP_REFRESH:
				Control.mysteryShopManager.Refresh( false, 0, msg );
				break;
			case Protocol.MYSTERY_SHOP_BUY:
				Control.mysteryShopManager.BuyItem( false, 0, msg );
				break;
			case Protocol.WELFARE_INIT:
				Control.welfareManager.InitWelfareInfo( false, msg );
				break;
			case Protocol.WELFARE_LOGIN:
				Control.welfareManager.LoginZone( false, 0, 0, 0, msg );
				break;
		}
	}

	/// <summary>
	/// Handles types from 18000 to 18999: checkpoint card flipping and the attribute cost sync
	/// report.
	/// </summary>
	private void ProcessMessage8( int type, Message msg )
	{
		switch (type)
		{
			case Protocol.CHECKPOINT_FAN_PAI:
				FubenManager.HandleFlop( false, 1, 1, msg );
				break;
			case Protocol.PLAYER_REQ_REPORT:
				Control.playerManager.HandleAttrsCostSync( msg );
				break;
		}
	}

	/// <summary>
	/// The only type handled in the 28000 to 28999 range is checkpoint clear. OnMessage sends the
	/// whole range here, and any other type in it is ignored.
	/// </summary>
	private void ProcessMessage18( int type, Message msg )
	{
		switch (type)
		{
			case Protocol.CHECKPOINT_CLEAR:
				FubenManager.HandleClearCheckpoint( msg );
				break;
		}
	}

	/// <summary>
	/// Called with the outcome of the connection attempt.
	/// </summary>
	public void OnConnected( bool ok)
	{
		if( ok )
		{
            // On success this selects the server recorded as last used in the stored server list.
            // The selection result comes back later through OnSelectServer.
            Control.messageHandler.SelectServer(MessageHandler.serverList.LastServerID());
		}
		else
		{
			// The server list window is closed before the failure dialog opens, so the dialog does
			// not appear over a stale list.
			Control.guiManager.CloseGUI( (int)GUIDefine.SERVERLIST );
			Control.guiManager.OpenGUI( new ShowInfoGUI( S._("连接服务器失败！"), null ) );
		}	
	}
	
	public void OnDisconnected()
	{
        // Only shows a dialog. Game status, timers and input are left unchanged.
        Control.guiManager.OpenGUI( new ShowInfoGUI( S._("断开连接！"), null ) );
	}

    public void OnSocketError(int type)
    {
        ShowInfoGUI agui = null;
        // 1 means the game server. Any other value is treated as the login server.
        if (type == 1) //game server
        {
            agui = new ShowInfoGUI( S._("游戏服务器处于关闭状态！"), null);
            // Both branches attach QuitGame to the dialog, so closing it exits the game.
            agui.SetGUIEvent( new QuitGame() );
            Control.guiManager.OpenGUI( agui );
        }
        else
        {
            agui = new ShowInfoGUI( S._("登录服务器处于关闭状态！"), null);
            agui.SetGUIEvent( new QuitGame() );
            Control.guiManager.OpenGUI( agui );
        }
        // Runs in both branches and hides the network request indicator that OnNetworkError may
        // have turned on.
        NetworkReqGUI.isShow = false;
        

    }
	
	/*
	 * 断线重连处理
	 * 
	 * */
	public bool OnNetworkError()
	{
        // Decides whether reconnection handling should begin. It returns true without changing
        // anything when the current GUI is the user login, arena result or network screen, or when
        // the game is still at the logo or login stage. Otherwise it freezes gameplay and returns
        // false.
        Debuger.LogError("OnNetworkError()");
        // GetCurrentGUI may return null, for example when no window is open. In that case only the
        // game status check below applies.
        IGUI gui = Control.guiManager.GetCurrentGUI();
        if (gui != null)
        {
            if (gui.GetGUIData().id == (int)GUIDefine.USERLOGINGUI || gui.GetGUIData().id == (int)GUIDefine.ARENARESULT || gui.GetGUIData().id == (int)GUIDefine.NETWORK)
            {
                return true;
            }
        }
        // At the logo or login stage no session exists to restore.
        if (Control.gameStatus == Control.STATUS_LOGO || Control.gameStatus == Control.STATUS_LOGIN)
        {
            return true;
        }
		// These four steps pause event timers, show the network indicator, block input and disable
		// guides while the link is down. OnReconnect clears the indicator and re-enables input in
		// both outcomes, but restarts timers only when reconnection succeeds.
		Control.eventTimerManager.EnableTimer(false);
		NetworkReqGUI.isShow = true;
		Control.inputManager.SetEnable(false);
		Control.guideManager.Disable();
		return false;
	}
	
	/// <summary>
	/// Completes the reconnect started after OnNetworkError returned false.
	/// </summary>
	public void OnReconnect(bool ok)
	{
		NetworkReqGUI.isShow = false;
		Control.inputManager.SetEnable(true);
		
		if(ok)
		{
			// Timers resume first. SendFirstMsg then replays the stored ip and port, and after
			// that the heartbeat starts before the network window closes and a 3-second success
			// tip appears.
			Control.eventTimerManager.EnableTimer(true);
            SendFirstMsg();
            Control.messageHandler.HeardPacket();
            Control.guiManager.CloseGUI((int)GUIDefine.NETWORK);
            Control.guiManager.OpenGUI(new TipsInfoGUI(3f, S._("网络重连成功！"), false));
		}
		else if (Control.gameStatus != Control.STATUS_UPDATEVER && Control.gameStatus != Control.STATUS_CHECKVER)
		{
			ShowInfoGUI agui = new ShowInfoGUI(S._("网络重连失败！"), null);
			// JumpToUserLogin runs when the failure dialog is closed and sends the player back to
			// user login.
			JumpToUserLogin callback = new JumpToUserLogin();
			agui.SetGUIEvent(callback);
			Control.guiManager.OpenGUI(agui);
		}
	}

    /// <summary>
    /// Handles the register reply. A null message is ignored. Otherwise a short result code is read
    /// first: 0 means success, -1 to -5 are failures with their own text, and any other code shows
    /// nothing and leaves isRegisterSuccess unchanged.
    /// </summary>
    public void OnRegister(Message msg)
    {
        if (msg == null) return;

        string text = null;

        short retFlag = msg.GetShort();

        // This is an explicit cast, so a null lookup result stays null. A window of another type
        // registered under that id would make the cast throw.
        UserLoginGUI ulg = (UserLoginGUI)Control.guiManager.FindGUI((int)GUIDefine.USERLOGINGUI);

        switch (retFlag)
        {
            case 0:
                // On success the game status moves to login whichever registration path was used.
                Control.gameStatus = Control.STATUS_LOGIN;
                if (isQuickRegister)
                {
                    // Quick registration fills the open login form with the account and password
                    // stored on PlayerManager. If the form is not open, it fills nothing and shows
                    // no dialog.
                    if (ulg != null)
                    {
                        ulg.SetUserName(PlayerManager.strLoginAccount);
                        ulg.SetPassWord(PlayerManager.strLoginPwd);
                    }
                }
                else
                {
                    ShowInfoGUI agui = new ShowInfoGUI(S._("恭喜您！注册成功！"));
                    RegisterSuccessInfo ei = new RegisterSuccessInfo();
                    // RegisterSuccessInfo is the event attached to the success dialog.
                    agui.SetGUIEvent(ei);
                    Control.guiManager.OpenGUI(agui);
                }
                isRegisterSuccess = true;
                break;
            case -1:   // 注册失败
                text = S._("很遗憾，注册失败了！");
                break;
            case -2:
                text = S._("服务器连接错误,请稍后再试！");
                break;
            case -3:   // 账号已存在
                text = S._("账号已存在，请重新输入！");
                break;
            case -4:   // 账号不合法
                text = S._("账号不合法，请重新输入！");
                break;
            case -5:   // 密码不合法
                text = S._("密码不合法，请重新输入！");
                break;
        }

        // Only failure codes set text. For quick registration the form is reopened first, so the
        // 2-second tip opens after it.
        if (text != null)
        {
            if (isQuickRegister)
            {
                Control.guiManager.OpenGUI(new QuickRegisterGUI());
            }
              
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, text,CommonText.textColors[7],false));
        }
    
    }


	/// <summary>
	/// Handles the login result passed as an int state. isLoginReturn is cleared before any branch.
	/// Code 0 closes the login window. Codes -1, -2 and -8 reset the status to the logo stage.
	/// States without a case, for example -4 to -7, show nothing here.
	/// </summary>
	public void OnLogin( int state )
	{
		Control.isLoginReturn = false;
		
		string text = null;
		
		// HardCode
		UserLoginGUI ulg = (UserLoginGUI) Control.guiManager.FindGUI((int)GUIDefine.USERLOGINGUI);
		
		// login success
		switch( state )
		{
		case 0:
			if(ulg != null)
			{
				Control.guiManager.CloseGUI( ulg );
			}
			
			break;
		case -1:   // 登入失败
			text = S._("登录失败！");
			Control.gameStatus = Control.STATUS_LOGO;
			break;
		case -2:
			text = S._("服务器连接错误，请稍后再试！");
			Control.gameStatus = Control.STATUS_LOGO;
			break;
		case -3:   // 密码错误
			text = S._("账号或密码错误，请重新输入！");
			// A wrong password clears only the password field when the login form is open. Without
			// the form, the game falls back to the logo stage.
			if(ulg != null)
			{
				ulg.SetPassWord(string.Empty);
			}
			else
			{
                Control.gameStatus = Control.STATUS_LOGO;
			}
			break;
        case -8:
            // A limit of -1 means the ban is permanent. Any other value is formatted as the
            // remaining time by Utils.TimeFormateToSMHch and inserted into the message.
            if (MessageHandler.iLimitLoginTime == -1)
                text = S._("您的账号已被永久封停！");
            else
                text = string.Format(S._("您的账号已被封停，解封时间剩余：{0}！"), Utils.TimeFormateToSMHch(MessageHandler.iLimitLoginTime));
            Control.gameStatus = Control.STATUS_LOGO;
            break;
		}
		
		if(text != null)
		{
			// Login failure tips stay for 4 seconds, twice as long as the register and password
			// tips.
			Control.guiManager.OpenGUI(new TipsInfoGUI(4f, text, CommonText.textColors[7],false));
		}
	}


    /// <summary>
    /// Handles the password recovery reply. Success opens a dialog rather than a tip. Codes -1 to
    /// -5 show a 2-second tip, and other codes show nothing.
    /// </summary>
    public void OnFindPassword(Message msg)
    {
        if (msg != null)
        {
            string text = null;
            short retFlag = msg.GetShort();
            switch (retFlag)
            {
                case 0:   // 新密码已发出
                    Control.guiManager.OpenGUI(new ShowInfoGUI(S._("新密码已发至您的绑定邮箱，请注意查收！")));
                    break;
                case -1:  // 操作失败
                    text = S._("操作失败！");
                    break;
                case -2:   // 服务器错误
                    text = S._("服务器错误！");
                    break;
                case -3:  // 账号不存在
                    text = S._("账号不存在！");
                    break;
                case -4:  // 邮箱格式错误
                    text = S._("绑定邮箱不正确或邮箱格式错误！");
                    break;
                case -5:
                    text = S._("今日找回次数已用完，请明日再试！");
                    break;
            }

            if (text != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, text,CommonText.textColors[7],false));
            }

        }
    
    }


	/// <summary>
	/// Stores the bound phone and email on PlayerManager, closes the current GUI and opens the
	/// server choice window. The window is opened even when the list is empty; in that case a
	/// 2-second tip saying no servers are available is layered on top.
	/// </summary>
	public void OnServerList( ServerInfo[] serverInfo, int lastServer,string bindingphone,string bindingemail)
	{
        PlayerManager.strBindingPhone = bindingphone;
        PlayerManager.strBindingEmail = bindingemail;
		
		Control.guiManager.CloseGUI();
		
        ServerFirstChoiceGUI sfcg = new ServerFirstChoiceGUI(true);
		Control.guiManager.OpenGUI(sfcg);
        if (serverInfo == null || serverInfo.Length == 0)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("...当前无可用服务器，请留意系统公告..."), CommonText.textColors[7], false));
        }
	}

	/// <summary>
	/// Handles the password change reply. Code 0 sets UserLoginGUI.isModifySuccess and opens a
	/// dialog whose SaveAccountAndPwd event uses the ModifySave mode. Codes -1 to -5 become
	/// 2-second tips, and other codes show nothing.
	/// </summary>
	public void OnModifyPassword( Message msg )
	{
		if( msg != null )
		{
			string text = null;

			short retFlag = msg.GetShort();
		
			switch(retFlag)
			{
			case 0:
				UserLoginGUI.isModifySuccess = true;

                    string[] old = new string[] { string.Empty, string.Empty };

					ShowInfoGUI agui = new ShowInfoGUI(S._("恭喜您，密码更改成功！"));
                    SaveAccountAndPwd mpgui = new SaveAccountAndPwd(SaveAccountAndPwd.EnumSaveAccountType.ModifySave, old[0], old[1]);
					agui.SetGUIEvent( mpgui );
					Control.guiManager.OpenGUI( agui );
				break;
			case -1:   // 原始账号或密码错误
				text = S._("原始账号或密码不正确！");
				break;
			case -2:   // 服务器错误
				text = S._("修改密码，服务器错误！");
				break;
			case -3:   // 新密码不合法
				text = S._("新密码格式不正确！");
				break;
			case -4:   // 新密码和旧密码相同
				text = S._("新密码与旧密码不能相同！");
				break;
			case -5:   // 未绑定邮箱，不能修改密码
				text = S._("未绑定邮箱，不能更改密码！");
				break;
		    }

			
			if( text != null )
			{
            	Control.guiManager.OpenGUI( new TipsInfoGUI( 2f, text,CommonText.textColors[7],false ) );
			}
		}
	}

	/// <summary>
	/// Handles the server selection reply. The server list window is closed before the result code
	/// is examined, so it closes on failure too.
	/// </summary>
	public void OnSelectServer( Message msg )
	{
        if (msg != null)
        {
			string text = null;
			short retFlag = msg.GetShort();

            Control.guiManager.CloseGUI((int)GUIDefine.SERVERLIST);
				
			switch(retFlag)
			{
			case 0:
				
				// 成功获得网关服务器信息
                MessageHandler.serverList.SaveCurLoginServer();
				// Saving the current login server happens before timers restart. That server is
				// later used by GetCurLoginSever for the statistics account.
				Control.eventTimerManager.EnableTimer(true);
				
				// Fields are read in the order the reply carries them: the scene name string,
				// three position floats, three direction floats, then one more float. Changing
				// this order would shift every later value.
				string sceneName = msg.GetString();
				Control.sceneManager.selectRoleSceneName = sceneName;

				float x = msg.GetFloat();
				float y = msg.GetFloat();
				float z = msg.GetFloat();
				PlayerManager.vectPos = new Vector3(x, y, z);

				float dir_x = msg.GetFloat();
				float dir_y = msg.GetFloat();
				float dir_z = msg.GetFloat();
				PlayerManager.vectDir = new Vector3(dir_x, dir_y, dir_z);

				float fEuleryAngle = msg.GetFloat();
				
				// 初始化相机
				// HardCode
				Control.sceneManager.GetCamera();
				
				// All windows close after the camera is fetched and before role creation starts
				// with argument 1.
				Control.guiManager.CloseAllGUI();
                Control.sceneManager.HandleCreateRole(1);

                Control.messageHandler.GetChannelServer();

                // Icons, story info, transmit and monster-track data, and area data are loaded
                // once the role scene has been set up.
                CommonIcon.Load(true);
                Control.gameStoryManager.InitStoryInfo(true);
                TransmitManager.LoadAllTransmitDatas();
                TransmitManager.LoadMonsterTrackData();
                FieldManager.LoadAllAreaData();

                //###: 统计账号信息上报
                string id = NetManager.userid.ToString();
                string name = PlayerManager.strLoginAccount;
                // With Config.enableLogin set, the statistics account uses the player's key id and
                // name. Otherwise it uses NetManager.userid and the login account string.
                if (Config.enableLogin)
                {
                    id = PlayerManager.player.lKeyID.ToString();
                    name = PlayerManager.player.strName;
                }

                Statistics.SetAccount(id, MessageHandler.serverList.GetCurLoginSever().name, name);
				break;
			case -1:   // 失败
				text = S._("登录服务器失败！");
				break;
			case -2:   // 服务器错误
				text = S._("登录服务器，服务器错误！");
				break;
			case -3:   // 服务器爆满
				text = S._("服务器爆满，暂时无法进入！");
				break;
			case -4:   // 服务器维护中
				text = S._("服务器维护中，请稍后再试！");
				break;
			case -5:   // 连接超时
                // Timeout shows a dialog that returns to user login, so text stays null and no red
                // tip follows.
                ShowInfoGUI agui = new ShowInfoGUI(S._("连接超时！"));
                JumpToUserLogin callback = new JumpToUserLogin();
                agui.SetGUIEvent(callback);
                Control.guiManager.OpenGUI(agui);
                break;
		    }
			
			if( text != null )
			{
				// Server selection failures use Color.red for the tip, while the other methods
				// here use CommonText.textColors[7].
				Control.guiManager.OpenGUI( new TipsInfoGUI( 2f, text, Color.red,false) );
			}
        }
    }


	
	/// <summary>
	/// Handles the identity check reply. Code 0 parses the anti-addiction data with mode 1, which
	/// only warns minors. Codes -3 and -4 share one dialog, and -1, -2 and -5 become 2-second tips.
	/// </summary>
	public void OnAuthentication(Message msg)
	{
        if (msg != null)
        {
            string text = null;
            short retFlag = msg.GetShort();
            switch (retFlag)
            {
                case 0:   // 验证成功
                    ReadAuthenticationMsg(msg, 1);
                    break;
                case -1:
                    text = S._("身份证验证，操作失败！请重试");
                    break;
                case -2:   // 服务器错误
                    text = S._("身份证验证，服务器错误！请重试");
                    break;
                case -3:   // 不能通过验证
                case -4:
                        Control.guiManager.OpenGUI(new ShowInfoGUI(S._("您提交的信息未通过公安机关的认证，会受到游戏防沉迷系统限制。请合理安排游戏时间！")));
                    break;
                case -5:
                    text = S._("该账号已绑定身份证！");
                    break;
            }
            if (text != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, text,CommonText.textColors[7],false));
            }
        }
	}

    /// <summary>
    /// Resets every anti-addiction setting on Config, then parses the block that follows. Only a
    /// length of exactly 1 is parsed. Any other value, such as 0 or 2, reads nothing more and
    /// leaves the reset defaults. The iType argument selects the prompt: 0 may prompt binding or
    /// warn a minor, 1 only warns a minor, and other values show nothing.
    /// </summary>
    public void ReadAuthenticationMsg(Message msg, int iType)
    {
        // 初始化
        Config.aAuthTipsTime = null;
        Config.aAuthTips = null;
        Config.aAuthTipsEventFlag = null;
        Config.isNeedAuthentication = false;
        Config.isAlreadyBindIDcard = false;
        Config.isAdultAge = false;
        short Len = msg.GetShort();
        Debuger.LogError("Len: " + Len);
        if (Len == 1)
        {
            // 是否需要防沉迷验证，0 否，1 是
            byte need = msg.GetByte();
            // The need flag counts as true only for the byte 1. Any other byte means no check is
            // required and the rest of the block is not read.
            Config.isNeedAuthentication = need == 1 ? true : false;
            Debuger.LogError("Config.isNeedAuthentication: " + Config.isNeedAuthentication);
            if (Config.isNeedAuthentication)
            {
                // 0：未绑定身份证，1：已绑定身份证
                byte alreadyBind = msg.GetByte();
                // The bound flag counts as true only for the byte 1.
                Config.isAlreadyBindIDcard = alreadyBind == 1 ? true : false;
                Debuger.LogError("Config.isAlreadyBindIDcard: " + Config.isAlreadyBindIDcard);

                // 0：成年人，1：未成年人
                byte adultAge = msg.GetByte();
                // The meaning is inverted compared with the other flags: the byte 0 marks an
                // adult, so isAdultAge is true only when the byte is 0.
                Config.isAdultAge = adultAge == 0 ? true : false;
                Debuger.LogError("Config.isAdultAge: " + Config.isAdultAge);

                // 防沉迷提示语数量
                short antiInfoLen = msg.GetShort();
                Debuger.LogError("len: " + antiInfoLen);
                // Each tip entry is an int time, a string and an int event flag, filling three
                // parallel arrays. For example, a count of 2 reads int, string, int twice, into
                // index 0 and then index 1. A count of zero or less leaves all three arrays null.
                if (antiInfoLen > 0)
                {
                    Config.aAuthTipsTime = new int[antiInfoLen];
                    Config.aAuthTips = new string[antiInfoLen];
                    Config.aAuthTipsEventFlag = new int[antiInfoLen];

                    for (int i = 0; i < antiInfoLen; i++)
                    {
                        int time = msg.GetInt();
                        Config.aAuthTipsTime[i] = time;
                        string tips = msg.GetString();
                        Config.aAuthTips[i] = tips;
                        int ef = msg.GetInt();
                        Config.aAuthTipsEventFlag[i] = ef;

                        Debuger.LogError(string.Format("防沉迷时间：{0}秒___提示语：{1}___事件号：{2}", time, tips, ef));
                    }
                }

                if (iType == 0)
                {
                    // In mode 0 an unbound account is asked to enter ID details through
                    // AuthenticationInputIDCode. A bound minor gets the restriction notice
                    // instead.
                    if (!Config.isAlreadyBindIDcard)
                    {
                        ShowInfoGUI agui = new ShowInfoGUI(S._("为了保护未成年者健康游戏、绿色游戏，建议您前去填写防沉迷信息。"), null);
                        agui.SetGUIEvent(new AuthenticationInputIDCode());
                        Control.guiManager.OpenGUI(agui);
                    }
                    else if (!Config.isAdultAge)//检验成功
                    {
                        Control.guiManager.OpenGUI(new ShowInfoGUI(S._("您被验证为未成年用户，已受到游戏防沉迷系统限制。请合理安排游戏时间！")));
                    }
                }
                else if (iType == 1)
                {
                    if (!Config.isAdultAge)
                    {
                        Control.guiManager.OpenGUI(new ShowInfoGUI(S._("您被验证为未成年用户，已受到游戏防沉迷系统限制。请合理安排游戏时间！")));
                    }
                }
            }
        }       
    }

    /// <summary>
    /// Stores the channel server id even when it is null. Only a non-null id is passed on to
    /// DeviceInterface.SetServer, with an empty second argument.
    /// </summary>
    public void OnChannelServer(string id)
    {
        this.serverID = id;
        if (id != null)
        {
            DeviceInterface.SetServer(id,string.Empty);
        }
    }
	
	/// <summary>
	/// Sets the player load type before switching status to start loading.
	/// </summary>
	public void OnBorn()
	{
		control.loadType = Control.LOADTYPE_PLAYER;
		Control.gameStatus = Control.STATUS_START_LOAD;
	}

    /// <summary>
    /// Same as OnBorn but with the actor load type. The sync state argument is not read.
    /// </summary>
    public void OnCreateActor(SyncState syncState)
    {
        control.loadType = Control.LOADTYPE_ACTOR;
        Control.gameStatus = Control.STATUS_START_LOAD;
    }
	
	/// <summary>
	/// Handles the logout result. Code 0 does nothing. Codes 1 and 3 stop event timers and show
	/// their message. Code 2 closes every window and frees the old role data without any dialog.
	/// Codes -1 and -2 only show their message. Other codes do nothing.
	/// </summary>
	public void OnLoginOut( int result )
	{
		string text = null;

		switch(result)
		{
		case 0:
			// 注销成功
			break;
		case 1:  // 账号在别处登录
            text = S._("您的账号已在别处登录！");
			Control.eventTimerManager.EnableTimer( false );
			break;
		case 2:  // 退出游戏
			Control.guiManager.CloseAllGUI();
			// 释放掉旧的角色数据
			Control.actorManager.QuitAccountFreeData();
			break;
		case 3:
			text = S._("您已被踢下线！");
			Control.eventTimerManager.EnableTimer( false );
			break;
		case -1:
			text = S._("退出游戏失败！");
			break;
		case -2:
			text = S._("退出游戏，服务器错误！");
			break;
		}

		if( text != null )
		{
			ShowInfoGUI agui = new ShowInfoGUI( text );
			// Every logout message dialog carries QuitAccount, so closing it runs the account quit
			// event.
			QuitAccount callback = new QuitAccount();
			agui.SetGUIEvent( callback );
			Control.guiManager.OpenGUI( agui );
		}
	}

    /// <summary>
    /// Returns true exactly for the activation states -4 to -7, each of which opens a window or tip
    /// here. For example, -8 returns false and shows nothing. Only -7 also resets the game status
    /// to the logo stage.
    /// </summary>
    public bool OnLoginActive(int state)
    {
        if (state == -4) // 账号未激活
        {
            Control.guiManager.OpenGUI(new ActivateAccountGUI());
        }
        else if (state == -5) // 激活码错误
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("激活码错误"), CommonText.textColors[7], false));
        }
        else if (state == -6) // 激活码被使用
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("激活码已被使用"), CommonText.textColors[7], false));
        }
        else if (state == -7) // 给账号激活
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("激活码已激活"), CommonText.textColors[7], false));
            Control.gameStatus = Control.STATUS_LOGO;
        }
        return (state <= -4 && state >= -7);
    }

    /// <summary>
    /// Stores the ip and port in the instance fields, where SendFirstMsg reads them after a
    /// successful reconnect.
    /// </summary>
    public void OnSendFirstMsg(string ip, int port)
    {
        this.ip = ip;
        this.port = port;
    }
    private void SendFirstMsg()
    {
        OnSendFirstMsg(ip, port);
    }

    /// <summary>
    /// Sends the payment receipt JSON as a single string in a PAY_MALL_CHECKRE message. After the
    /// send, it calls MessageHandler.EnableSendingStatus for PLAYER_DIAMOND_SYN, the type
    /// ProcessMessage1 routes to rechargeManager.SyncDiamond.
    /// </summary>
    public void CheckPayReceipt(string json)
    {
        Message msg = new Message(Protocol.PAY_MALL_CHECKRE);
        msg.PutString(json);
        msg.Send();
        msg = null;
        MessageHandler.EnableSendingStatus(Protocol.PLAYER_DIAMOND_SYN);
    }
}

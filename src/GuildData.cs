/*
 * Holds guild data: the guild, members, duties, benefits, activities with battle state, flags,
 * creation requests and battle players. GuildInfo and GuildFlag load an icon on first read and
 * keep it until FreeIcon. GuildInfo, GuildMember, GuildDuty, GuildBenefit and GuildActivity
 * convert to bool, so a reference can be tested directly in an if. GuildActivity turns a countdown
 * plus its local receive time into live times. BattleConfigEvent is what a battle setup window
 * reads and calls back into.
 */
using System.Collections.Generic;
using UnityEngine;

// 公会信息
public class GuildInfo
{
	public long id;
	public string name;
	public byte camp;
	public int leader_id;
	public string leader_name;
	public short level;
	public int store_npc_id;
	public int spa_npc_id;
	public short totle_members_num;
	public short current_members_num;
	public int current_exp;
	public int upgrade_need_exp;
	public int gold_coin_num;
	public int silver_coin_num;
	public int force_value;
	public string notice;
	public short rank;
	public short need_active_value;
	public short current_active_value;
	public short need_depression_days;
	public short current_depression_days;
	public int flag_id;
	public string flag_name;
	public string flag_icon_file;
	public byte total_land_num;
	public byte current_land_num;
	public int plunder_num;
	public int change_camp_cd;
	public int change_camp_deadline;
	public short change_camp_agree_num;
	public bool is_agree_change_camp;
	public int player_join_days;
	public bool is_appled;
	public int get_data_time; // 收到数据时的Time.time(秒)

	/// <summary>
	/// Set once a load has been tried, even if GetIcon returned null, so a failed load is not
	/// retried until FreeIcon clears it.
	/// </summary>
	bool flag_loaded;
	Texture2D flag_icon;

	public Texture2D FlagIcon
	{
		get
		{
			if (!flag_loaded)
			{
				flag_icon = Resource.GetIcon(flag_icon_file, 0, 0, false, false);
				flag_loaded = true;
			}
			return flag_icon;
		}
	}

	/// <summary>
	/// Releases the icon by file name and clears the flag, so the next FlagIcon read loads it
	/// again.
	/// </summary>
	public void FreeIcon()
	{
		if (flag_loaded)
		{
			Resource.FreeIcon(flag_icon_file);
			flag_loaded = false;
		}
	}

	/// <summary>
	/// Lets a GuildInfo be tested directly in an if; ReferenceEquals checks the bare reference, so
	/// null converts to false.
	/// </summary>
	public static implicit operator bool(GuildInfo exist)
	{
		return !object.ReferenceEquals(exist, null);
	}
}

// 公会成员
public class GuildMember
{
	public int id;
	public string name;
	public byte profession;
	public byte vip_lv;
	public short level;
	public GuildDutyType duty_type;
	public GuildDuty duty;
	public short rank;
	public int force_value;
	public int contribution_value;
	public bool is_online;
	public int join_days;
	public int last_login_days;
	public string apply_time;

	public static implicit operator bool(GuildMember exist)
	{
		return !object.ReferenceEquals(exist, null);
	}
}

// 公会职位
public class GuildDuty
{
	public GuildDutyType type;
	public string name;
	public string authority; // 权限, '|'分隔
	public List<GuildAuthority> authorities = new List<GuildAuthority>();
	public byte level;

	public static implicit operator bool(GuildDuty exist)
	{
		return !object.ReferenceEquals(exist, null);
	}
}

// 公会福利
public class GuildBenefit : IconObject
{
	public GuildBenefitType type;
	public string name;
	public string desc;
	public string context;
	public short guild_level_req;
	public short join_days_req;
	public byte open_state;
	public int get_flag; // 1 可领取, 2 已领取
	public int gold_coin_num;
	public int silver_coin_num;

	public bool can_get
	{
		// Example: get_flag 1 with both coin counts 0 gives false; get_flag 2 gives false whatever
		// the coins.
		get { return get_flag == 1 && (silver_coin_num > 0 || gold_coin_num > 0); }
	}

	public static implicit operator bool(GuildBenefit exist)
	{
		return !object.ReferenceEquals(exist, null);
	}
}

// 公会活动
public class GuildActivity : IconObject
{
	public GuildActivityType type;
	public string name;
	public short guild_level_req;
	public byte join_days_req;
	public string open_time_desc;
	public string desc;
	public string content;
	public int state; // 0 未开启
	public List<Reward> rewards = new List<Reward>();

	// 战场信息
	public BattleState battle_state;
	public int battle_ready_time; // 距开战秒数(收到时)
	public float get_ready_time; // 收到时的Time.time
	public int team_max_player;
	public long enemy_guild_id;
	public string enemy_guild_name;
	public int enemy_server_id;
	public string enemy_server_name;
	public bool is_self_joined;
	public List<BattlePlayer> self_teams = new List<BattlePlayer>();
	public List<BattlePlayer> enemy_teams = new List<BattlePlayer>();

	public bool need_tip
	{
		// Any positive state, not only 1, asks for a tip.
		get { return state > 0; }
	}

	public float BattleStartLeftTime
	{
		// Seconds still to wait: with battle_ready_time 60 received at Time.time 100, at 130 this
		// is 60 - 30 = 30; at 170 it would be -10 and clamps to 0.
		get { return Mathf.Max(0f, battle_ready_time - (Time.time - get_ready_time)); }
	}

	public float BattleFightTickCount
	{
		// Seconds since the start: at 170 with the same numbers, 170 - 100 - 60 = 10; before the
		// start it stays 0.
		get { return Mathf.Max(0f, Time.time - get_ready_time - battle_ready_time); }
	}

	public static implicit operator bool(GuildActivity exist)
	{
		return !object.ReferenceEquals(exist, null);
	}
}

// 公会战旗
public class GuildFlag : IconObject
{
	public int id;
	public string name;
	public long owner_guild_id;
	public string owner_guild_name;
	public int need_plunder_num;
	public byte need_cost_type; // 1 金币, 否则银币
	public int need_cost_num;
	public int buff_id;
	public string buff_name;
	public string buff_icon_file;
	public string buff_desc;

	bool buff_loaded;
	Texture2D buff_icon;

	public Texture2D BuffIcon
	{
		get
		{
			if (!buff_loaded)
			{
				// Same load-once rule as GuildInfo.FlagIcon, keyed on buff_icon_file.
				buff_icon = Resource.GetIcon(buff_icon_file, 0, 0, false, false);
				buff_loaded = true;
			}
			return buff_icon;
		}
	}

	/// <summary>
	/// Frees the base icon first, then the buff icon if it was loaded.
	/// </summary>
	public override void FreeIcon()
	{
		base.FreeIcon();
		if (buff_loaded)
		{
			Resource.FreeIcon(buff_icon_file);
			buff_loaded = false;
		}
	}
}

// 公会创建申请
public class GuildCreateEvent
{
	public long id;
	public string name;
	public byte camp;
	public int creator_id;
	public string creator_name;
	public short need_responders_num;
	public short current_responders_num;
	public int create_deadline;
	public int get_data_time;
}

// 战场成员
public class BattlePlayer
{
	public int id;
	public string name;
	public byte profession;
	public short level;
	public int hp;
	public int full_hp;
	public int damage;
}

// 战场布阵界面的数据源
public interface BattleConfigEvent
{
	string gui_title { get; }
	string rule_desc { get; }
	BattleState state { get; }
	int team_max_player { get; }
	string self_title { get; }
	List<BattlePlayer> self_team { get; }
	bool is_self_joined { get; }
	string enemy_title { get; }
	List<BattlePlayer> enemy_team { get; }
	float left_start_time { get; }
	float fight_tick_count { get; }
	void OnClickJoinBattle();
	void OnClickLeaveBattle();
	void OnOpenGUI();
	void OnCloseGUI();
	void OnClickChat();
	void OnClickPlayer(BattlePlayer player, bool is_enemy);
}

// 战场状态
public enum BattleState : byte
{
	/// <summary>
	/// Prepare, Preparing and upcoming are all 0, so a switch can name only one of them.
	/// </summary>
	Prepare = 0,
	Preparing = Prepare,
	upcoming = Prepare,
	SystemPrepare = 1,
	Fighting = 2,
	Ended = 3,
}

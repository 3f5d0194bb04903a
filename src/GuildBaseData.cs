/*
 * Guild rule settings. They cover the level and value needed to create or join a guild, the
 * responder count and camp-change scale, impeachment days and cost, duty info per GuildDutyType,
 * and a description. They also cover betting tiers with their value type and win/lose odds. Both
 * collections start empty.
 */
using System.Collections.Generic;

public class GuildBaseData
{
	public short create_guild_lv_req;

	public byte create_guild_value_type_req;

	public int create_guild_value_count_req;

	public short create_need_responders_num;

	public float change_camp_need_responders_scale;

	public short join_guild_lv_req;

	public byte impeach_days_req;

	public EnumManager.EnumEconomicValue impeach_value_type_req;

	public int impeach_value_count_req;

	public Dictionary<GuildDutyType, GuildDuty> duty_infos = new Dictionary<GuildDutyType, GuildDuty>();

	public string desc;

	public List<GuildBetLevel> bet_levels = new List<GuildBetLevel>();

	public EnumManager.EnumEconomicValue bet_value_type;

	public float bet_win_odds;

	public float bet_lose_odds;
}

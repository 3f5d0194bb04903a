using ComponentEngine;

namespace ComponentEngine
{
	/// <summary>
	/// 属性变化的事件委托
	/// </summary>
	public delegate void HpChange(int currhp, int maxhp);
	/// <summary>
	/// Takes the current value first and the maximum second, in the same order as HpChange.
	/// </summary>
	public delegate void EnergyChange(int curr, int max);

	/// <summary>
	/// 单位类型
	/// </summary>
	public enum EUnitType
	{
		/// <summary>
		/// Values are distinct powers of two, so they can be combined and tested as bit flags.
		/// </summary>
		EPlayer = 1,
		EMonster = 2,
		EMechansiam = 4, // 机关怪```用于塔的主动进攻
		ETower = 8, // 机关塔```用于主动进攻
		EPet = 16, // 宠物
		ESafeZone = 32,
		ENpc = 64, // npc
		EVirtualPlayer = 128, // 虚拟玩家
		EStatue = 256, // 雕像
		ECollection = 512
	}

	/// <summary>
	/// 怪物类型
	/// </summary>
	public enum EMonsterType : byte
	{
		/// <summary>
		/// Stored as byte and starting at 1, so a zero byte matches no monster type.
		/// </summary>
		ENormal = 1,	//普通怪物
		EElite = 2,		//精英怪物
		EBoss = 3,		//BOSS
		EWorldBoss = 4,	//世界BOSS
		// Second spellings used for the quality frames of CommonTexture2.
		MALE_MELEE_CAREER = ENormal,
		MALE_MAGIC_CAREER = EElite,
		FEMALE_MELEE_CAREER = EBoss,
		FEMALE_MAGIC_CAREER = EWorldBoss
	}

	/// <summary>
	/// 移动类型
	/// </summary>
	public enum EMoveType
	{
		/// <summary>
		/// The values are spaced apart, and EWaypoint is set to 999, well clear of the others.
		/// </summary>
		EWalk = 0,
		ETell = 2,
		EJump = 16,
		EWaypoint = 999
	}

	/// <summary>
	/// 场景类型
	/// </summary>
	public enum ESceneType
	{
		EScene = 1,
		ECheckpoint = 2,
		ETower = 3,
		ETrial = 4,
		EArena = 5,
		EAthletics = 6,
		ETeamFuben = 7,
		EWild = 8,
		EBaGuaFuben = 9,
		EGuildHome = 10,
		EGuildPillage = 11,
		EGuildBoss = 12,
		EGuildRobber = 13,
		EGuildManor = 14,
		EBrotherhood = 15,
		EStrideAthletics = 16,
		EStrideGuild = 17,
		EHordeGoldMountain = 18,
		EHordeGuess = 19,
		EHordeFight = 20,
		EPrerogativeFuben = 21,
		EQiYuFuBen = 22,
		EFuliFuben = 23
	}
}

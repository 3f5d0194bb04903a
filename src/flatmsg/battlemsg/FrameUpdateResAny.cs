/*
 * Byte tags naming the frame update reply carried in battle; NONE is 0, 1 to 5 match the scene
 * tags, and battle-only kinds run 16 to 25.
 */
namespace flatmsg.battlemsg
{
	public enum FrameUpdateResAny : byte
	{
		NONE = 0,
		FrameUpdateResMove = 1,
		FrameUpdateResDeath = 2,
		FrameUpdateResUnitsSync = 3,
		FrameUpdateResAttrsSync = 4,
		FrameUpdateResTravel = 5,
		FrameUpdateResRevive = 16,
		FrameUpdateResAttack = 17,
		FrameUpdateResEmit = 18,
		FrameUpdateResHit = 19,
		FrameUpdateResClose = 20,
		FrameUpdateResChat = 21,
		FrameUpdateResCombatStandby = 22,
		FrameUpdateResTowerStatus = 23,
		FrameUpdateResAppendBonus = 24,
		FrameUpdateResRemoveBonus = 25
	}
}

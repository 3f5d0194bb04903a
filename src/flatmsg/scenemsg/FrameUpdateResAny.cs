/*
 * Scene tags: NONE plus the first five battle kinds, with the same values.
 */
namespace flatmsg.scenemsg
{
	public enum FrameUpdateResAny : byte
	{
		NONE = 0,
		FrameUpdateResMove = 1,
		FrameUpdateResDeath = 2,
		FrameUpdateResUnitsSync = 3,
		FrameUpdateResAttrsSync = 4,
		FrameUpdateResTravel = 5
	}
}

/*
 * Filter choices for local casts: all forces, players, or immortal players.
 */
using flatmsg.battlemsg;
using flatmsg.scenemsg;

using FlatBuffers;


namespace ComponentEngine
{
	public enum ELocalCastFilterMask
	{
	    EFilterForceAll = 0,
	    EFilterClassPlayer = 1,
	    EFilterClassImmortalPlayer = 2
	}
}

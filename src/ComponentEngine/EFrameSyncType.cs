/*
 * Numbers each kind of frame-synchronised event, from moving and attacking through hits, deaths
 * and revives to bonuses being added or removed.
 */
using flatmsg.battlemsg;
using flatmsg.scenemsg;
using FlatBuffers;

namespace ComponentEngine
{
	public enum EFrameSyncType
	{
	    /// <summary>
	    /// The only negative value; every other kind runs from 1 to 15.
	    /// </summary>
	    EBase               = -1,
	    EMove               =  1,
	    EAttack             =  2,
	    EHit                =  3,
	    EDeath              =  4,
	    EStatusSync         =  5,
	    EAi                 =  6,
	    ERevive             =  7,
	    ERoleSync           =  8,
	    EHitDamage          =  9,
	    EEmit               =  10,
	    ETravel             =  11,
	    EShift              =  12,
	    EAppendBonus        =  13,
	    ERemoveBonus        =  14,
	    EHitEffect          =  15
	}
}

/*
 * Event kinds, and event statuses: inactive 0, active 1, deleted 2.
 */
using ComponentEngine;

namespace ComponentEngine
{
	public enum EEventType
	{
	    EPortal = 1,			// 传送门
	    EWall = 0,				// 墙
	    EStroe = 2,				// NPC 商店
	    EBornMonster = 2		// 出怪事件
	}

	public enum EEventStatus
	{
	    EUnActive = 0,
	    EActive = 1,
	    EDel = 2
	}
}

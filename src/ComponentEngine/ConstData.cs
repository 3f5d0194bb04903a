/*
 * Defines message kinds and combat text colours.
 */
using flatmsg.battlemsg;
using flatmsg.scenemsg;

namespace ComponentEngine
{
	public enum EMsgType
	{
	    ENormal = 1,
	    ECombat = 2,
	}

	public enum ECombatColor
	{
	    ERed = 1,
	    /// <summary>
	    /// Each crit colour is its plain colour plus ten, so ERed 1 gives ECritRed 11.
	    /// </summary>
	    ECritRed = 11,
	    EYellow = 2,
	    ECritYellow = 12,
	    EWhite = 3,
	    ECritWhite = 13,
	    EGreen = 4,
	    EDodge = 5,
	}
}

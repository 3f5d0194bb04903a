/*
 * Callback type that takes one InputCache and returns nothing.
 */
using UnityEngine;
using flatmsg.scenemsg;
using flatmsg.battlemsg;

namespace ComponentEngine
{
	public delegate void SendMessage(InputCache data);
}

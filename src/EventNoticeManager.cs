/*
 * Delivers an event to an actor by resolving the receiver to an id, looking it up in
 * Control.actorManager.allActorScript, and calling its HandlerEvent.
 */
using UnityEngine;

public class EventNoticeManager
{
	public EventNoticeManager()
	{
	}
	public  void SendEventNotice(int event_type , IMonoBehaviour sender , IMonoBehaviour receiver)
	{
		BaseObject player = receiver.GetData();
		if(player != null)
		{
			SendEventNotice(event_type , sender , player.id);
		}
	}
	
	public  void SendEventNotice(int event_type , IMonoBehaviour sender , long receiver)
	{
		// Unknown ids and null entries are silently skipped, so no event is delivered.
		if(Control.actorManager.allActorScript.ContainsKey(receiver))
		{
			IMonoBehaviour actor = Control.actorManager.allActorScript[receiver];
			if(actor != null)
			{
				actor.HandlerEvent((int)event_type , sender);
			}
		}
	}
}

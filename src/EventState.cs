using UnityEngine;
using ComponentEngine;

/// <summary>
/// A scene event's object at its centre: its id, state and the frame it turned active.
/// </summary>
public class EventState : MonoBehaviour
{
	public int iEventId;
	public EEventStatus iState;
	public int iActiveFrame;
	public float fDuration;
	public bool isBornMonster;

	public Vector3 currPosition
	{
		get { return transform.position; }
	}

	public void InitData(EventSync sync)
	{
		iEventId = sync.iEventId;
		fDuration = sync.fDuration;
		isBornMonster = sync.isBornMonster;
	}

	public void SetStatus(EEventStatus state, int activeFrame)
	{
		iState = state;
		iActiveFrame = activeFrame;
	}
}

using UnityEngine;

/// <summary>
/// Livens up a model standing idle: after eight loops of its daiji1 clip it plays daiji2 once,
/// then goes back. Off while NeedSwith is false (a winged model has its own idle).
/// </summary>
public class IdleSwitch : MonoBehaviour
{
	private const int IDLE_ONE_LOOPS = 8;

	public bool NeedSwith = true;

	private Animation anim;
	private string idleOne;
	private string idleTwo;
	private bool isIdleTwo;
	private float switchTime;

	void Start()
	{
		anim = GetComponent<Animation>();
		if (!anim)
		{
			anim = GetComponentInChildren<Animation>();
		}
		if (anim)
		{
			foreach (AnimationState state in anim)
			{
				if (state.name.EndsWith("daiji1"))
				{
					idleOne = state.name;
				}
				else if (state.name.EndsWith("daiji2"))
				{
					idleTwo = state.name;
				}
			}
		}
	}

	void Update()
	{
		if (!NeedSwith || !anim || idleOne == null || idleTwo == null)
		{
			return;
		}
		if (isIdleTwo)
		{
			if (!anim.IsPlaying(idleTwo) || Time.time >= switchTime)
			{
				isIdleTwo = false;
				if (anim.IsPlaying(idleTwo))
				{
					anim.CrossFade(idleOne);
				}
				switchTime = Time.time + anim[idleOne].length * IDLE_ONE_LOOPS;
			}
		}
		else if (!anim.IsPlaying(idleOne))
		{
			switchTime = Time.time + anim[idleOne].length * IDLE_ONE_LOOPS;
		}
		else if (Time.time >= switchTime)
		{
			anim.CrossFade(idleTwo);
			isIdleTwo = true;
			switchTime = Time.time + anim[idleTwo].length;
		}
	}
}

/*
 * Drives a legacy Animation component by clip-name fragments. InitAnimationData scans every clip
 * once and puts idle, walk and run clips on layer -1 and the rest on layer 2. It also maps each
 * clip's suffix after its last underscore to the clip's full name. The Display methods resolve
 * short names through that map, then crossfade or play the clip. Events added to the two idle
 * clips call SwitchIdleClip, which shares the idle counters with DisplayIdle. Awake must run
 * before InitAnimationData, and InitAnimationData before any Display call.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Animation))]
public class AnimationControl : MonoBehaviour
{
	/// <summary>
	/// Counts completed loops of the first idle clip; once it reaches 8, the second idle clip is
	/// crossfaded in.
	/// </summary>
	private int iIdleOneIndex = 0;
	private int iIdleTwoIndex = 0;

	private	string			walk;	
	private string 			normalRun;
	private string			battleRun;
	
	private string[] 		normalIdles;
	private string			fightingIdle;

	private Dictionary<string, string>		allAnimations;

	private EActorType		actorType;

	void Awake()
	{
		normalIdles = new string[2];
		allAnimations = new Dictionary<string, string>(animation.GetClipCount());
	}

	public void InitAnimationData(EActorType type)
	{
		actorType = type;

		foreach (AnimationState state in animation)
		{
			// Every clip starts on layer 2, and the name checks below drop idle and locomotion
			// clips to -1, so higher-layer clips win when both play.
			state.layer = 2;

            string iClipName = state.name;

			if (iClipName.Contains("zhandoudaiji") || iClipName.Contains("daiji") ||
				iClipName.Contains("xingzou") || iClipName.Contains("paobu"))
			{
                state.layer = -1;
			}

			if (iClipName.EndsWith("daiji1"))
			{
				normalIdles[0] = iClipName;

				// The event sits at the clip's last moment, so SwitchIdleClip receives 0 once per
				// completed loop of this idle; the second idle below passes 1.
				AnimationEvent eIdleSwitch = new AnimationEvent();
				eIdleSwitch.time = animation[iClipName].length;
				eIdleSwitch.functionName = "SwitchIdleClip";
				eIdleSwitch.intParameter = 0;
				animation[iClipName].clip.AddEvent(eIdleSwitch);
			}
			else if (iClipName.EndsWith("daiji2"))
			{
				normalIdles[1] = iClipName;

				AnimationEvent eIdleSwitch = new AnimationEvent();
				eIdleSwitch.time = animation[iClipName].length;
				eIdleSwitch.functionName = "SwitchIdleClip";
				eIdleSwitch.intParameter = 1;
				animation[iClipName].clip.AddEvent(eIdleSwitch);
			}

			// animation index storage for usage
			string abbName = iClipName.Substring(iClipName.LastIndexOf('_')+1);
			
			if (!allAnimations.ContainsKey(abbName))
			{
				allAnimations.Add(abbName, iClipName);
			}
		}

		// A fragment with no matching key is kept as given, and CrossFade later returns 0 without
		// playing if no clip has that name.
		fightingIdle = GetCompleteClipName("zhandoudaiji");
		walk = GetCompleteClipName("xingzou");
		normalRun = GetCompleteClipName("paobu1");
		battleRun = GetCompleteClipName("paobu2");
	}

	public void StopAll()
	{
		animation.Stop();
	}

	public void DisplayIdle(bool isFighting, EActorState state)
	{
        // Coming from any other state stops every clip first; repeated calls while already idle
        // only re-issue the crossfade.
        if (state != EActorState.EIdle)
		{
			StopAll();
		}

		if (isFighting)
		{
			CrossFade(fightingIdle, WrapMode.Loop);
		}
		else {
			CrossFade(normalIdles[0], WrapMode.Loop);
			iIdleOneIndex = 0;
			iIdleTwoIndex = 0;
		}
	}
	
	public void DisplayMove(float moveSpeed, EActorState state, bool inBattle)
    {
		if( state != EActorState.EMoving)
		{
			StopAll();
		}
		
		// Speeds of 4 or more pick a run clip and lower speeds the walk; a monster at speed 5
		// outside battle still gets battleRun.
		if (moveSpeed >= 4)
		{
			if (inBattle || actorType == EActorType.EMonster)
			{
				CrossFade(battleRun, WrapMode.Loop);
			}
			else {
				CrossFade(normalRun, WrapMode.Loop);
			}
		}
        else
        {
            CrossFade(walk, WrapMode.Loop);
        }
	}

    public float DisplayAttack(string clip, WrapMode mode = WrapMode.Once)
	{
        clip = GetCompleteClipName(clip);
        return Play(clip, mode, 1f);
	}

    public float DisplayAction(string clip, WrapMode mode = WrapMode.Once, float time = -1)
	{
        clip = GetCompleteClipName(clip);

        // A 2-second clip with time 0.5 plays at speed 4; a missing or zero-length clip keeps
        // speed 1, yet the requested time is still returned.
        if (time > 0 && mode != WrapMode.Loop)
        {
            float clip_speed = 1;
            float length = 0;
            if (animation[clip] != null)
            {
                length = (animation[clip]).length;
            }
            if (length > 0)
            {
                clip_speed = length / time;
            }
            Play(clip, mode, clip_speed);

            return time;
        }
        else
        {
            return Play(clip, mode, 1f);
        }

	}

	
	//重用同名的动作
	private float CrossFade(string clipName, WrapMode mode = WrapMode.Once)
	{
		// A clip missing from the component plays nothing and reports length 0 to the caller.
		if(! animation[clipName])
		{
			return 0f;
		}
		
		animation[clipName].wrapMode = mode;
		animation.CrossFade(clipName);
		
		return GetClipLength(clipName);
	}
	
	private float Play(string clipName, WrapMode mode = WrapMode.Once , float speed=1)
	{
		if(! animation[clipName])
		{
			return 0f;
		}
		
		animation[clipName].wrapMode = mode;
		animation[clipName].speed = speed;
		animation.Play(clipName);
		
		return GetClipLength(clipName);
	}
	
	private float PlayQueued(string clipName, WrapMode mode = WrapMode.Once)
	{
		if(! animation[clipName])
		{
			return 0f;
		}
		
		animation[clipName].wrapMode = mode;
		animation.PlayQueued(clipName);

		return GetClipLength(clipName);
	}
		
	private bool IsClipPlaying(string clipName)
	{
		return animation.IsPlaying(clipName);
	}
		
	private float GetClipLength(string clipName)
	{
		if(animation[clipName] == null)
		{
			return 0f;
		}

		return animation[clipName].length;
	}

	private string GetCompleteClipName(string clipName)
	{
		if (clipName == null || clipName == string.Empty)
		{
			return string.Empty;
		}

		if (allAnimations.ContainsKey(clipName))
		{
			return allAnimations[clipName];
		}
		else
		{
            return clipName;
		}
	}

	private void SwitchIdleClip(int type)
	{
		// After DisplayIdle resets the counter, eight events count it from 0 to 7, and the ninth,
		// seeing 8, crossfades to the second idle. The reset counter is then bumped to 1.
		if(type == 0 )
		{
			if (iIdleOneIndex >= 8)
			{
                if (normalIdles[1] != null)
                {
                    CrossFade(normalIdles[1], WrapMode.Loop);
                    iIdleOneIndex = 0;
                    iIdleTwoIndex = 0;
                }

            }

            iIdleOneIndex++;
		}
		else{
			// An event from the second idle crossfades back to the first idle whenever that clip
			// is present, resetting both counters.
			if (iIdleTwoIndex >= 0)
			{
                if(normalIdles[0] != null)
                {
                    CrossFade(normalIdles[0], WrapMode.Loop);
                    iIdleOneIndex = 0;
                    iIdleTwoIndex = 0;
                }
				
			}

			iIdleTwoIndex++;
		}
	}
	
	public float ClipLength(string name)
	{
		name = GetCompleteClipName(name);
		return GetClipLength(name);
	}
}

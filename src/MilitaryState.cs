/*
 * Keeps movement and battle-timer state for an actor that moves with a CharacterController or by
 * direct transform changes. InitData has to run first. It caches the transform and controller,
 * creates the hatred and cooldown dictionaries, adds a disabled NavMeshAgent and sets
 * hadFinishLoaded, which Action checks before counting down the battle timer. MoveToGoal is called
 * once per frame and returns true once the goal is reached, passed or nearly reached while stuck.
 * ChangeCurrentPos and Idle stop a NavMeshAgent waypoint run only while the state is EMoving.
 * Speed, camp and hit points are read from the mData record.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MilitaryState :MonoBehaviour
{
    protected const float EXIT_BATTLE_TIME = 10f;   // Battle time 10Second
    /// <summary>
    /// Battle countdown in seconds. At or below zero no countdown runs, and -1 is the reset value.
    /// </summary>
    protected float fFightingTime = -1;
    protected long lMaxHatred = -1;
    protected long lTarget = -1;
    protected float fRunTime;
    protected float fEnterBattleTime;
    protected long lMaster = -1;

    protected EActorState iState;
    protected Transform trans;
    protected CharacterController character;
    protected Military mData;
    protected float fSkillRange;


    protected bool hadFinishLoaded;
    protected bool isInBattle = false;

    protected int iCurrMechanic = 0;
    protected int iTargetBuffer;
    protected int iSelectedSkill;

    protected NavMeshAgent nma;
    protected bool isDoingWaypoint;

	protected Dictionary<int, float> cdTimeDict;
	protected Dictionary<int, int> counterDict;
	protected Dictionary<long, int> hatred = null;
    /// <summary>
    ///  Cold skill library
    /// skill id   - skill left cold duration
    /// </summary>
    protected Dictionary<int, float> coldSkill;

    protected float fTargetRadius = 10.0f;
    protected int iTargetCamp = 2;
    protected int iTargetType = 2;
    protected int iLastPatrolIndex = 0;
    protected bool isIncludeSelf = true;
    protected bool isIncludeDead = true;
    protected bool isCompleteLastRound = true;
    protected bool isFixedPos = false;
    protected List<string> strFixedTarget = new List<string>();
    protected bool isAiMode;    // Is AI AI mode
    protected bool isAiEnable;  // Open/close mode 
    protected Vector3 enterBattlePos;   // The position of combat 

    protected List<long> allTargets;

    /// <summary>
    /// True means moves go through the CharacterController with gravity. False means direct
    /// transform moves, after which CheckIsCharacterMove puts the actor back on the terrain.
    /// </summary>
    protected bool isCharacterMove = true;
    protected MilitaryState masterScript;
    protected MilitaryState targetScript;

    protected Vector3 moveDirection;
    /// <summary>
    /// Position from the last frame in which MoveToGoal saw the actor move at 1 unit per second or
    /// faster.
    /// </summary>
    protected Vector3 lastPos;
    /// <summary>
    /// Count of slow frames for MoveToGoal, reset after two or whenever the actor moves fast
    /// enough.
    /// </summary>
    protected int iStayCount = 0;
    public virtual void InitData(MilitaryBornSync data)
    {
        trans = transform;
        character = GetComponent<CharacterController>();
        // set the slope limit
        character.slopeLimit = 60f;
        // Add skills can be coldly duration Sin Dictionary
        coldSkill = new Dictionary<int, float>();
        hadFinishLoaded = true;
        fRunTime = Time.realtimeSinceStartup;
        enterBattlePos = trans.position;
        hatred = new Dictionary<long, int>();
        // The agent is added disabled so it does not drive movement. StopDoWaypoint disables it
        // again after a waypoint run.
        nma = gameObject.AddComponent<NavMeshAgent>();
        nma.angularSpeed = 360;
        nma.enabled = false;
        // Put on the idle
        Idle(0);

        // Turns off shadow receiving on every renderer under this object.
        Renderer[] arr = gameObject.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < arr.Length; i++)
        {
            arr[i].receiveShadows = false;
        }
    }
    protected bool Action()
    {
        // Name: basic action interface
        if (!hadFinishLoaded)  return false;   // can not Action state return
        // Counts the timer down by frame time. On the frame it crosses zero, ExitBattle sets it to
        // -1, so this branch is skipped afterwards.
        if (fFightingTime > 0f)
        {
            fFightingTime -= Time.deltaTime;
            if (fFightingTime <= 0f)
            {
                ExitBattle();
            }
        }
        return true;
    }
    public void MessageControl(SyncState state)
    {
        // The news filter
        if (state == null) return;   // If the information empty, then return directly
    }

    /// <summary>
    /// trans is assigned in InitData, so calling this before then throws.
    /// </summary>
    public Vector3 GetPosition()
    {
        return trans.position;
    }
    public bool IsDead
    {
        get
        {
            return (iState == EActorState.EDie);
        }
    }


    protected Vector3 GetAbsTerrainPos(Vector3 pos)
    {
       	// When no terrain height is found at pos, y falls back to 15.
       	if(!Utils.GetTerrainPos(ref pos))
        {
            pos.y = 15f;
        }
        return pos;
    }
    public void ChangeCurrentPos(Vector3 pos, bool needToIdle = true)
    {
        // current position on the scene
        trans.position = pos;
        // Currently if the player , to stand , because this process will happen often 
        if (needToIdle && iState == EActorState.EMoving)
        {
            Idle(0);
        }
    }

    protected void CheckIsCharacterMove()
    {
        // After a non-controller move, snaps the actor to terrain height through ChangeCurrentPos
        // and switches back to controller movement.
        if (!isCharacterMove)
        {
            Vector3 pos = trans.position;
            ChangeCurrentPos(GetAbsTerrainPos(pos));
            isCharacterMove = true;
        }
    }
    public bool MoveToGoal(Vector3 start, Vector3 goal, float dis = 0, bool isFaceTarget = true)
    {
        // Measured from the current position, not from start. With controller movement y is
        // dropped, so a height difference alone does not block arrival.
        moveDirection = goal - trans.position;
        if (isCharacterMove)
        {
            moveDirection.y = 0;
        }

        // Squared distance minus dis is compared, so dis acts in squared units. With dis 4, the
        // goal counts as reached within about 2 units, because the squared distance must be at
        // most 4.01.
        if (moveDirection.sqrMagnitude - dis <= 0.01f)
        {
            return true;
        }

        Vector3 temp2 = goal - start;
        temp2.y = moveDirection.y;
        // already past the goal
        if (Vector3.Dot(moveDirection, goal - start) < 0f)
        {
            return true;
        }
        if (isCharacterMove)
        {
            // Horizontal speed since lastPos. lastPos updates only in the fast branch, so while
            // stuck the speed is measured from the last good position.
            Vector3 curr_speed = (trans.position - lastPos) / Time.deltaTime;
            curr_speed.y = 0;
            if (curr_speed.magnitude < 1f)
            {
                // Two slow frames count as stuck. If the remaining distance minus dis is within 5
                // the move ends. Otherwise the counter starts again.
                iStayCount++;
                if (iStayCount >= 2)
                {
                    iStayCount = 0;
                    if (moveDirection.magnitude - dis <= 5f)
					{
						return true;
					}
                }
            }
            else
            {
                lastPos = trans.position;
                iStayCount = 0;
            }
            // Object direction
            moveDirection = moveDirection.normalized;
            if (isFaceTarget)
            {
                trans.forward = moveDirection;
            }
            // gravity
            moveDirection += Physics.gravity;
            // acceleration
            moveDirection *= mData.fMoveSpeed * Time.deltaTime;
            // Move
            character.Move(moveDirection);
        }
        else
        {
            // Without the controller the actor moves straight toward the goal, including
            // vertically. Facing uses only x and z so the model does not tilt.
            moveDirection = moveDirection.normalized;
            trans.position += moveDirection * mData.fMoveSpeed * Time.deltaTime;

            if (isFaceTarget)
            {
                trans.forward = new Vector3(moveDirection.x, 0, moveDirection.z);
            }
        }
        // False tells the caller to keep calling on later frames.
        return false;
    }
    public void FaceTarget(Vector2 goalPos)
    {
        // goalPos.y is used as world z, and the current height is kept so the turn stays
        // horizontal.
        Vector3 temp = new Vector3(goalPos.x, trans.position.y, goalPos.y);
        trans.LookAt(temp);
    }

    // Encapsulation

    public EActorState CurrState
    {
        get { return iState; }
        set { iState = value; }
    }
    public long ActorId
    {
        get { return mData.lActorId; }
    }
    public float MoveSpeed
    {
        get { return mData.fMoveSpeed; }
    }
    public int Camp
    {
        get
        {
            return mData.iCamp;
        }
    }
    public float FigureRadius
    {
        get
        {
            return mData.fFigureRadius;
        }
    }
    public int CurrHp
    {
        get
        {
            return mData.iCurrHp;
        }
    }
    public int MaxHp
    {
        get
        {
            return mData.iMaxHp;
        }
    }
    public virtual void ExitBattle()
    {
        fFightingTime = -1f;
        IsInBattle = false;
        if (iState == EActorState.EIdle)
        {
            Idle(0);
        }
    }
    public bool IsInBattle
    {
        get
        {
            return isInBattle;
        }
        set
        {
            isInBattle = value;
        }
    }
    /// <summary>
    /// Returns 0 for camps 10 and above. Returns 1 when the camp equals ours, is 8, or is 6 or 7
    /// while ours is 8. Returns -1 otherwise. Example: ours 3 with camp 8 gives 1, and ours 3 with
    /// camp 6 gives -1.
    /// </summary>
    public int TargetType(int camp)
    {
        if (camp >= 10)
        {
            return 0;
        }
        else
        {
            if (camp == 6 || camp == 7)
            {
                if (mData.iCamp == 8)
                {
                    return 1;
                }
            }
        }

        if (mData.iCamp == camp || camp == 8) return 1;
        return -1;
    }
    
   

    /// <summary>
    ///  Put on the idle state
    /// </summary>
    /// <param name="time">Waiting time  Millisecond</param>
    public bool Idle(float time = 0f)
    {
        // Only a moving actor has a waypoint run to stop. The method returns true in every case.
        if (iState == EActorState.EMoving)
        {
            StopDoWaypoint();
        }
        return true;
    }
    public virtual void StopDoWaypoint()
    {
        // Does nothing until InitData has created the agent. Stop is called only while the agent
        // is enabled.
        if (nma != null)
        {
            if (nma.enabled)
            {
                nma.Stop();
            }
            nma.enabled = false;
            isDoingWaypoint = false;
        }
    }

    void OnDestroy()
    {
    }
}

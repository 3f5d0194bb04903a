/*
 * Drives the local player from the move joystick and picks skill targets. Update proceeds only
 * after Action() and the input manager's state both pass. It turns stick input into a flat,
 * camera-relative direction, probes up to 5 units ahead to choose a target point and calls
 * JoyMove; releasing the stick returns a moving player to Idle once. AutomaticSelectTarget scans
 * living military actors, weights candidates by distance and facing angle, and returns the
 * lowest-weight position along with whether the player must move to reach it.
 */
using NSpeex;
using UnityEngine;
public class PlayerState : MilitaryState
{    
    //============================================================================================
    private Vector3 targetLocation;
    private int MONSTER_ID = 2010;
    private int[] skillEquip =
    { 
        1010,1020, 1030,  1040,  1050
    };
    private int lastSelectedSkill = 0;
    private float lastAttackTime = 0;
    /// <summary>
    /// Combo window in seconds: 0.2 after Start, and the given attack time plus 0.2 after
    /// ModifyAttackTime.
    /// </summary>
    private float BATTER_ATTACK_TIME;
    /// <summary>
    /// 1 while the stick is released, 0 once it has moved, so the release branch calls Idle only
    /// once per push.
    /// </summary>
    private int doOnece=1;
    float storeTime;//移动摇杆离开时间
    float stroeJoystickX;//移动摇杆x出去前的值
    float stroeJoystickY;//移动摇杆y离开前的值
    float X;
    float Y;
    Vector3 movement;//移动方向向量
    //============================================================================================
    // Update is called once per frame
    void Update()
    {
        if (!Action())
        {
            return;
        }
       
        
        if (!Control.inputManager.GetState())
        {
            return;
        }
       // A dead zone of 0.01 on either axis separates a held stick from a released one.
       if ((Mathf.Abs(InputManager.moveJoystick.position.x) >= 0.01) || (Mathf.Abs(InputManager.moveJoystick.position.y) >= 0.01))
        {
            X = InputManager.moveJoystick.position.x;
            Y = InputManager.moveJoystick.position.y;
            movement = Control.sceneManager.mainCameraScript.transform.TransformDirection(new Vector3(InputManager.moveJoystick.position.x, 0, InputManager.moveJoystick.position.y));//根据公式，将坐标系转换为摄像机坐标系
            // Dropping the vertical part before normalizing keeps the direction on the ground
            // plane even when the camera is tilted.
            movement.y = 0;
            movement.Normalize();
            doOnece = 0;
            // The ray starts at the character's height and checks 5 units on layer 0, so the
            // target stops at the first obstacle; with no hit it is 5 units ahead, e.g. from
            // (0,0,0) moving along +x the target is (5,0,0).
            Vector3 rayOrigin = this.trans.position + Vector3.up * this.character.height;
            RaycastHit hit;
            if (Physics.Raycast(rayOrigin, movement, out hit, 5, 1 << 0))//表示只检测Default这个层，即物体可以设置Layer，来进行碰撞
            {
                targetLocation = hit.point;
            }
            else
            {
                targetLocation = this.trans.position + movement * 5;
            }

            // The stored stick values are refreshed only when an axis shifts by more than 0.1 and
            // at least 0.2 s have passed since the last store; with no such shift the timestamp is
            // renewed every 0.5 s.
            if (Mathf.Abs(X - stroeJoystickX) > 0.1 || Mathf.Abs(Y - stroeJoystickY) > 0.1)//移动摇杆方向改变了
            {
                if ((Time.time - storeTime) >= 0.2f)
                {


                    stroeJoystickX = X;
                    stroeJoystickY = Y;
                    storeTime = Time.time;
                }



            }
            else if (Time.time - storeTime >= 0.5)
            {
                storeTime = Time.time;
            }

            JoyMove(targetLocation);
        }
        else//抬手就停下
        {
            // Requiring EMoving means a release during any other state leaves that state
            // untouched.
            if (doOnece == 0 && iState == EActorState.EMoving)
            {
                doOnece = 1;
                stroeJoystickX = 0;
                stroeJoystickY = 0;
                targetLocation = this.trans.position;
                Idle();

            }
            
            
        }
    }
    //==================================================================================
 
    void TouchMove()
    {
        Vector3 dir = targetLocation - (this.trans.position);

        dir.y = 0;

        // Being within 0.1 units of the target (squared distance 0.01) counts as arrival.
        if (dir.sqrMagnitude <= 0.01f)
        {
            Idle();
            return;
        }
    }
    void JoyMove(Vector3 targetPos)
    {
        Control.actorManager.moveTarget.SetActive(false);
    }      
    //============================================================================================
    void InitActionSkills()
    {
        BATTER_ATTACK_TIME = 0.2f;
    }

    //============================================================================================
    void Start()
    {
        InitActionSkills();
    }  
    public override void InitData(MilitaryBornSync data)
    {
        base.InitData(data);
    }
    //============================================================================================
    public void ModifyAttackTime(float attTime)
    {
        lastAttackTime = Time.time;
        BATTER_ATTACK_TIME = attTime+0.2f;
    }
    public void DischargeSkill(int index) { }

    /// <summary>
    /// Returns the xz of the chosen actor, or the point range units ahead when none qualifies.
    /// target and needToMove are only ever set, never cleared, so callers must pass null and false.
    /// A non-positive range becomes 1.
    /// </summary>
    protected Vector2 AutomaticSelectTarget(float range, byte targetType, ref bool needToMove, ref MilitaryState target)
    {
        if (range <= 0)
        {
            range = 1;
        }

        Vector3 pos = trans.position + trans.forward * range;
        Vector3 neededPos = new Vector3(pos.x, pos.y, pos.z);
        float minWeight = 400;
        bool findEnemy = (targetType == (byte)ETargetType.EEnemy);
        //法术以及范围攻击自动寻找
        if (targetType != (byte)ETargetType.ESelf)
        {
            foreach (MilitaryState actor in ActorManager.allMilitaryActor.Values)
            {
                if (actor == null || actor.IsDead)
                    continue;
                float playerSqrDist = Vector3.SqrMagnitude(trans.position - actor.gameObject.transform.position);
                //限定范围
                if (playerSqrDist > range * 3 * range * 3)
                {
                    continue;
                }
                if (actor.ActorId == mData.lActorId)
                    continue;
                int campType = TargetType(actor.Camp);
                if (campType == 0)
                    continue;
                // TargetType result 0 is skipped; an enemy search keeps only actors whose result
                // is not 1, any other search only those whose result is 1.
                if (findEnemy == (campType == 1))
                    continue;
                //计算权重
                float weight = 500;
                Vector3 targetPos = actor.gameObject.transform.position;
                float angle = Utils.AngleWithTarget(trans, targetPos);
                if (playerSqrDist <= 4 * range*range)
                {
                    if (playerSqrDist < range * range && angle < Config.CLOSE_ATTACK_CORRECTION_ANGLE)
                    {
                        weight = playerSqrDist;
                    }
                    else
                    {
                        weight = 100 + playerSqrDist;
                    }
                }
                else
                {
                    if (angle < Config.CLOSE_ATTACK_CORRECTION_ANGLE)
                    {
                        weight = 200 + playerSqrDist;
                    }
                }

                // Using >= lets a later actor with an equal weight replace an earlier one.
                if (minWeight >= weight)
                {
                    minWeight = weight;
                    neededPos.x = targetPos.x;
                    neededPos.y =  targetPos.y;
                    neededPos.z = targetPos.z;
                    target = actor;
                }
            }
            if (target != null)
            {
                float squaredNeededRange = range * range;
                // needToMove is set only when the chosen actor is at least range away; the
                // returned point is the same either way.
                if (Vector3.SqrMagnitude(trans.position - neededPos) >= squaredNeededRange)
                {
                    needToMove = true;
                    return new Vector2(neededPos.x, neededPos.z);
                }
            }
        }

        return new Vector2(neededPos.x, neededPos.z);
    }
}

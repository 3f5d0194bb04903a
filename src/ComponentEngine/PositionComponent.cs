/*
 * Moves a unit each tick, either along a navmesh path or straight toward a goal, and tracks its
 * distance to the local player to drive hiding, nearest-boss bookkeeping and removal. Init binds
 * the transform, character controller and hide distance, and registers the component. HandleMove
 * takes a move or travel action, picks a mode and starts the move animation. MoveToGoal then
 * advances one step per call in that mode and returns true once the goal is reached. FixedUpdated
 * ends timed-out plain moves, syncs waypoints and updates distance-driven state, while
 * FinishMoveToGoal plays idle, applies the stored facing, clears the mode and path and raises the
 * finish callbacks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
namespace ComponentEngine
{
    public sealed class PositionComponent : DomeComponent, DomeInterface,DomeSceneFixedUpdateEvent
    {
        /// <summary>
        /// Signature of the finish callbacks that FinishMoveToGoal raises once a move ends.
        /// </summary>
        public delegate void OnFinishMoveToGoalDelegate();

        /// <summary>
        /// Selects which stepper MoveToGoal runs; with None it returns false, and FixedUpdated
        /// neither times the move out nor syncs waypoints.
        /// </summary>
        public enum MoveMode
        {
            None,
            Nav,
            Straight,
        }
        /// <summary>
        /// Raised after the instance callback, and only when the finishing unit's real id equals
        /// the scene's local player id.
        /// </summary>
        public static OnFinishMoveToGoalDelegate OnLoaclPlayerFinishMoveToGoal = null;

        private Transform trans;

        private CharacterController controller = null;
        private MoveMode moving_mode;
        /// <summary>
        /// Remaining navmesh corners, where the head of the queue is the current waypoint; null
        /// when no nav move is active, which also makes SetMoveSpeed a no-op.
        /// </summary>
        private Queue<Vector3> nav_path_points;

        private Vector3 moveDirection;
        private Vector3 targetPos;
        private Vector3 startPos;
        private Vector3 stopDir;
        private float fAnimationSpeed;
        /// <summary>
        /// Flag passed to PlayMove: 1 for plain moves, or the travel action's own flag.
        /// </summary>
        public byte bActionFlag;
        /// <summary>
        /// Stays at 500 until FixedUpdated first measures it; the local player's own component
        /// returns before the measurement and keeps this value.
        /// </summary>
        private float fSqrDisWithLocalPlayer = 500;

        private bool isActionMove;
        private float fMoveSpeed;
        private bool isTravelMove;
        private bool needToFace;
        /// <summary>
        /// Frame number after which FixedUpdated ends a non-travel move; EnforceRemove sets it to
        /// uint.MaxValue so that check can never pass.
        /// </summary>
        private uint iMoveFrameo;
        /// <summary>
        /// Combat state read at the start of a plain move: 1 turns toward the target at zero speed,
        /// 2 steps along agileDir, and any other value heads for the target.
        /// </summary>
        private int iAgileAffect;
        private Vector3 agileDir;
        /// <summary>
        /// Travel action kept only for local-player or AI travel, so FinishMoveToGoal can report it
        /// back through FinishAction.
        /// </summary>
        private TravelAction moveAction;
        private Transform localPlayerTrans;

        /// <summary>
        /// Radius beyond which the unit hides; FixedUpdated compares its square with the squared
        /// distance.
        /// </summary>
        public float HIDE_DIS { get; set; }

        public OnFinishMoveToGoalDelegate OnFinishMoveToGoal;
        public EUnitType unitType;
        /// <summary>
        /// A null unit leaves the component unbound and unregistered. The hide radius uses the
        /// player value for players and pets and the monster value for every other type.
        /// </summary>
        public void Init(DomeUnitCore unit)
        {
            if (unit == null)
                return;

            SetController(unit.BaseGameObject);
            unitType = unit.uType;
            SetLocalPlayerTrans();
            HIDE_DIS = Entity.uType == EUnitType.EPlayer || Entity.uType == EUnitType.EPet ? DomeSceneCore.Instance.fHidePlayer : DomeSceneCore.Instance.fHideMonster;
            DomeComponentMeta.RegistryObject(this);
        }

        /// <summary>
        /// The first CharacterController found in the children performs all movement, and
        /// ToLookFace reads its height.
        /// </summary>
        public void SetController(GameObject control)
        {
            trans = control.transform;
            controller = control.GetComponentInChildren<CharacterController>();
            if (controller != null)
            {
                // Lets the controller climb steps up to 0.8 units high and walk up any slope.
                controller.stepOffset = 0.8f;              
                controller.slopeLimit = 90.0f;
            }
        }

        public void SetLocalPlayerTrans()
        {
            localPlayerTrans = DomeSceneCore.Instance.LocalPlayerTrans;
        }

        public Transform Transform { get { return trans; } }

        public Vector3 CurrPosition { get { return trans.position; } set { trans.position = value; } }
        /// <summary>
        /// Zero directions are ignored, so the current facing is kept.
        /// </summary>
        public Vector3 Forward { get { return trans.forward; } set { if (value != Vector3.zero) trans.forward = value; } }
        public float SqrDisWithLocalPlayer { get { return fSqrDisWithLocalPlayer; } }

        public Queue<Vector3> NavPathPoint { get { return nav_path_points; } }

        /// <summary>
        /// Returns a point 70% of the controller height above the pivot; for example, a height of 2
        /// gives 1.4 units up.
        /// </summary>
        public Vector3 ToLookFace()
        {           
            return trans.position + Vector3.up * controller.height * 0.7f;    
        }

        public override void Deactivated()
        {
            base.Deactivated();
            DomeComponentMeta.UnRegistryObject(this);
        }

        /// <summary>
        /// Estimates travel time as the sum of the horizontal leg lengths divided by speed. For
        /// example, at speed 2 with legs of 0, 4 and 6 units the time is 5. When no path is found,
        /// the mode falls back to Straight and time keeps the caller's value.
        /// </summary>
        private void WaypointToGoal(float velocity, Vector3 pos,ref float time)
        {
            fMoveSpeed = velocity;
            // Cleared first so that a failed search never leaves a stale path from an earlier
            // move.
            nav_path_points = null;
            Vector3[] points;
            if (FindNavPath(trans.position, pos, out points))
            {
                Vector3 vDiff = points[0] - CurrPosition;
                vDiff.y = 0;
                time = vDiff.magnitude / fMoveSpeed;

                for (int i = 1; i < points.Length; i++)
                {
                    vDiff = points[i] - points[i - 1];
                    vDiff.y = 0;
                    time += vDiff.magnitude / fMoveSpeed;
                }

                nav_path_points = new Queue<Vector3>(points);
                moving_mode = MoveMode.Nav;
            }
            else
                moving_mode = MoveMode.Straight;
        }

        /// <summary>
        /// Returns true when there is no path or the queue is empty, and false while still moving.
        /// Each call faces the head waypoint and moves toward it horizontally by speed times
        /// deltaTime.
        /// </summary>
        private bool RunNav()
        {
            if (nav_path_points == null)
                return true;
            if (nav_path_points.Count == 0)
            {
                // Speed and path are reset here, so a finished nav path leaves no speed for
                // SetMoveSpeed to rescale.
                fMoveSpeed = 0.0f;
                nav_path_points = null;
                return true;
            }

            Vector3 vDiff = nav_path_points.Peek() - trans.position;
            Vector3 to = new Vector3(vDiff.x, 0.0f, vDiff.z);
            float distance = to.magnitude;
            float moveStep = fMoveSpeed * Time.deltaTime;
            if (distance != 0.0f)
            {
                to = to / distance;             
                trans.rotation = Quaternion.LookRotation(to);
                controller.Move(to * moveStep);
                                  
                // If the remaining offset no longer points the way the unit just moved, the unit
                // has reached or passed the waypoint, so it is dropped.
                if (Vector3.Dot(to, nav_path_points.Peek() - trans.position) <= 0)
                    nav_path_points.Dequeue();
            }
            else
            {
                nav_path_points.Dequeue();
            }
            return false;
        }

        /// <summary>
        /// Returns true once the remaining horizontal offset is within 0.1 units, since 0.01 is the
        /// squared limit. In state 2 the length of agileDir is tested instead.
        /// </summary>
        private bool RunStraight()
        {
            if (iAgileAffect == 1)
            {
                moveDirection = targetPos - trans.position;
                moveDirection.y = 0.0f;
                fMoveSpeed = 0f;
            }
            else if (iAgileAffect == 2)
            {
                moveDirection = agileDir;
            }
            else
            {
                moveDirection = targetPos - trans.position;
                moveDirection.y = 0.0f;
            }

            if (moveDirection.sqrMagnitude <= 0.01f)
                return true;


            // Travel moves also stop once the unit has passed the goal, meaning the remaining
            // direction opposes the start-to-goal direction.
            if (isTravelMove)
            {
                Vector3 dir = targetPos - startPos;
                dir.y = moveDirection.y;
                float dp = Vector3.Dot(moveDirection, dir);
                if (dp <= 0f)
                    return true;
            }

            moveDirection = moveDirection.normalized;
            if (moveDirection != Vector3.zero)
            {
                trans.forward = moveDirection;
            }

            // Step length is speed times frame time; for example, speed 5 at 0.02 s moves 0.1
            // units.
            moveDirection *= fMoveSpeed * Time.deltaTime;             
            controller.Move(moveDirection);
                     
            return false;
        }

        /// <summary>
        /// Only applies while a nav path exists, and scales by 0.001; for example, 3000 becomes 3
        /// units per second.
        /// </summary>
        public void SetMoveSpeed(float fSpeed)
        {
            if (nav_path_points != null)
            {
                fMoveSpeed = fSpeed * 0.001f;
            }          
        }

        /// <summary>
        /// Returns the path time estimate for a nav move, and -1 otherwise. Any other action type
        /// still sets the mode to Straight and clears needToFace before returning.
        /// </summary>
        public float HandleMove(ActionBase action)
        {
            float time = -1.0f;
            moving_mode = MoveMode.Straight;
            needToFace = false;
            if (action is MoveAction)
            {
                MoveAction ma = action as MoveAction;

                startPos = trans.position;
                targetPos = ma.goalPos;
                fMoveSpeed = ma.fSpeed;
                bActionFlag = 1;
                fAnimationSpeed = 1f;
                isTravelMove = false;
                iMoveFrameo = ma.iExpectedFrameno;
                // The combat state is captured once per move and is not re-read while stepping.
                iAgileAffect = Entity.Action.GetCombatActionState(ref agileDir);
            }
            else if (action is TravelAction)
            {
                TravelAction ta = action as TravelAction;

                startPos = trans.position;
                targetPos = ta.goalPos;
                fMoveSpeed = ta.fSpeed;
                bActionFlag = ta.actionFlag;
                fAnimationSpeed = ta.fAnimationSpeed;
                isTravelMove = true;
                needToFace = ta.needToFace;
                stopDir = ta.faceDir;
                // Only local-player or AI travel tries the navmesh; other travel moves go
                // straight.
                if (ta.isLocalPlayer || ta.isAiControl)
                {
                    moveAction = ta;
                    WaypointToGoal(fMoveSpeed, targetPos, ref time);
                }
            }
            else
                return time;
            Entity.Action.PlayMove(bActionFlag, -1.0f, false, fAnimationSpeed, false);
            return time;
        }

        /// <summary>
        /// Stops stepping and disables the frame timeout without playing idle, clearing the path or
        /// raising callbacks.
        /// </summary>
        public void EnforceRemove()
        {
            iMoveFrameo = uint.MaxValue;
            moving_mode = MoveMode.None;
        }

        /// <summary>
        /// When called from the frame timeout (moveFrame true), idle is played only if the unit is
        /// still in its move status, so a newer action is not cut off. Afterwards the stored facing
        /// is applied, any kept travel action is finished, the mode and path are cleared, and the
        /// instance callback runs before the static one.
        /// </summary>
        public void FinishMoveToGoal(bool moveFrame = false)
        {
            if (moveFrame)
            {
                if (Entity.Action.current_status == EActionType.EMove)
                    Entity.Action.PlayIdle(false, 1f);
            }
            else
                Entity.Action.PlayIdle(false, 1f);    
            if (needToFace)
            {
                Forward = stopDir;
            }

            if (moveAction != null)
            {
                ((DomeUnitCore)Entity).FinishAction(moveAction);
                moveAction = null;
            }
            moving_mode = MoveMode.None;
            nav_path_points = null;
            if (OnFinishMoveToGoal != null)
                OnFinishMoveToGoal();
            if (OnLoaclPlayerFinishMoveToGoal != null && Entity.iRealId == DomeSceneCore.Instance.LocalPlayerId)
                OnLoaclPlayerFinishMoveToGoal();
        }

        /// <summary>
        /// Returns true when no transform is bound, and false when the mode is None.
        /// </summary>
        public bool MoveToGoal()
        {
            if (null == trans)
            {
                return true;
            }
            switch (moving_mode)
            {
                case MoveMode.Nav:
                    return RunNav();
                case MoveMode.Straight:
                    return RunStraight();
                default:
                    return false;
            }
        }

        /// <summary>
        /// Order matters here: timeout first, then waypoint sync, then an early exit for the local
        /// player before any distance work.
        /// </summary>
        public void FixedUpdated(DomeSceneCore scene)
        {
            if (moving_mode != MoveMode.None && !isTravelMove && scene.iCurrSelfFrameNumber > iMoveFrameo)
                FinishMoveToGoal(true);

            if (moving_mode != MoveMode.None)
                scene.SyncWaypoint((DomeUnitCore)Entity);

            if (Entity == DomeSceneCore.Instance.LocalPlayerUnit)
                return;

            if (localPlayerTrans == null)
                return;
            
            Vector3 delt = trans.position - localPlayerTrans.position;
            fSqrDisWithLocalPlayer = delt.sqrMagnitude;

            if (Entity is DomeUnitCore && !((DomeUnitCore)Entity).IsDead)
            {
                // Units inside the boss radius are passed with false and units outside it with
                // true.
                if (fSqrDisWithLocalPlayer < DomeSceneCore.UI_BOSS_DIS * DomeSceneCore.UI_BOSS_DIS)
                {
                    scene.ModifyNearestBoss(((DomeUnitCore)Entity), false);
                }
                else
                {
                    scene.ModifyNearestBoss(((DomeUnitCore)Entity), true);
                }

                // For example, with HIDE_DIS 20 the unit is shown within a squared distance of 400
                // and hidden beyond it.
                if (fSqrDisWithLocalPlayer < HIDE_DIS * HIDE_DIS)
                {
                    ((DomeUnitCore)Entity).Emerge(true, 1f);
                }
                else
                {
                    ((DomeUnitCore)Entity).Hide(true, 0f);
                    if ((scene.eSceneType == ESceneType.EScene || scene.eSceneType == ESceneType.EWild))
                    {
                        // Hidden units more than 35 units away are removed, but only in the two
                        // listed scene types.
                        if (fSqrDisWithLocalPlayer >= 35 * 35)
                        {
                            scene.RemoveUnit(Entity.iRealId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Snaps both ends to the terrain and samples the navmesh within 5 units for the start and
        /// 10 for the target, falling back to the closest edge. It then computes a path across all
        /// areas and returns its corners.
        /// </summary>
        public static bool FindNavPath(Vector3 start, Vector3 target, out Vector3[] points)
        {
            Utils.GetTerrainPos(ref start);

            NavMeshHit startHit;
            if (!NavMesh.SamplePosition(start, out startHit, 5.0f, -1))
            {
                NavMesh.FindClosestEdge(start, out startHit, -1);
            }

            Utils.GetTerrainPos(ref target);
            NavMeshHit targetHit;
            if (!NavMesh.SamplePosition(target, out targetHit, 10.0f, -1))
            {
                NavMesh.FindClosestEdge(target, out targetHit, -1);
            }


            NavMeshPath path = new NavMeshPath();
            // Rejects hit positions with any infinite coordinate, so no path is calculated from an
            // unresolved endpoint.
            if (!float.IsInfinity(targetHit.position.x) && !float.IsInfinity(targetHit.position.y) && !float.IsInfinity(targetHit.position.z) &&
                !float.IsInfinity(startHit.position.x) && !float.IsInfinity(startHit.position.y) && !float.IsInfinity(startHit.position.z))
            {
                if (NavMesh.CalculatePath(startHit.position, targetHit.position, -1, path))
                {
                    points = path.corners;
                    return true;
                }
            }

            points = null;
            return false;
        }
    }
}

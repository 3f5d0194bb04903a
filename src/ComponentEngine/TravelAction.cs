/*
 * Builds travel actions toward a goal position, either from an actor alone or from FrameTravelSync
 * data, plus a travel event type that holds only fields. On Start the action asks the actor's
 * position component to handle the move, turns the returned time into an expected end frame for
 * local-player or AI-controlled travel, and registers with the scene's move manager. Finish stamps
 * the current frame as both expected and end frame and tells the position component to finish
 * moving to the goal.
 */
using System;
using Vector3 = UnityEngine.Vector3;
using Mathf = UnityEngine.Mathf;
using Object = UnityEngine.Object;
using Transform = UnityEngine.Transform;
using GameObject = UnityEngine.GameObject;

namespace ComponentEngine
{
    public class TravelAction : ActionBase
    {
        public Vector3 goalPos;
        public float fSpeed;
        public bool isLocalPlayer;
        public float fAnimationSpeed = 1;
        public byte actionFlag = 1;

        public Vector3 faceDir;
        public bool needToFace;
        public bool isAiControl;

        public TravelAction(DomeUnitCore actor)
        {
            this.metainfo.base_type = ActionEnum.kActionTravel;
            this.metainfo.respect_affairs = 57348;
            this.metainfo.respect_actions = ActionEnum.kActionMove | ActionEnum.kActionCombat;
            this.metainfo.squeeze_actions = ActionEnum.kActionTravel;

            this.actor = actor;
        }

        public TravelAction(DomeUnitCore actor, FrameTravelSync data)
        {
            this.metainfo.base_type = ActionEnum.kActionTravel;
            // This constructor sets respect_affairs to 4, while the actor-only constructor uses
            // 57348.
            this.metainfo.respect_affairs = 4;
            this.metainfo.respect_actions = ActionEnum.kActionMove | ActionEnum.kActionCombat;
            this.metainfo.squeeze_actions = ActionEnum.kActionTravel;

            this.actor = actor;
            goalPos = data.goalPos;
            fSpeed = data.fSpeed;
            fAnimationSpeed = data.fAnimationSpeed;
            actionFlag = data.actionFlag;
            needToFace = data.needToFace;
            faceDir = data.faceDir;

            isLocalPlayer = data.isLocalPlayer;
            isAiControl = data.isAiControl;
        }

        /// <summary>
        /// Returns 1 for any arguments; unit, pos and speed are never read.
        /// </summary>
        public int FromTarget(DomeUnitCore unit, Vector3 pos, float speed = 0)
        {
            return 1;
        }

        public override void Start(DomeSceneCore scene, uint now)
        {

            float time = actor.Position.HandleMove(this);
            if (isLocalPlayer || isAiControl)
            {
                // A HandleMove result of -1 leaves iExpectedFrameno unchanged; any other time is
                // multiplied by ten and rounded up, so a time of 1.23 sets it to iBeginFrameno
                // plus 13.
                if (time != -1.0f)
                {
                    this.iExpectedFrameno = iBeginFrameno + (uint)Mathf.CeilToInt(time * 10f);
                }
            }

            // Registration happens whether or not an expected frame was set.
            scene.moveManager.AddUnit(actor, this);
        }

        //目标到达，结束
        public override void Finish(DomeSceneCore scene, uint now, bool delayed)
        {
            this.iExpectedFrameno = now;
            this.iEndFrameno = now;
            this.actor.Position.FinishMoveToGoal(false);
        }

        public override void Squeeze(DomeSceneCore scene, uint now, bool delayed)
        {
        }

        private void Baked(DomeSceneCore scene, int depth)
        {
        }

        private void StepForward(DomeSceneCore scene, DomeUnitCore unit)
        {
        }
    }

    public class DomeUnitTravelEvent : DomeMessageFrameEvent
    {
        public int iUnitRefid;
        public float fPosX, fPosZ;
        public float fSpeed;
        public float fScale;
        public int iActionFlag;
        public int iStopFrameno;

        public DomeUnitTravelEvent()
        {

        }

        public void Prepack(DomeMessageFrameBase frame_data, object stack_data)
        {

        }
    }
}

/*
 * Builds move and jump actions from FrameMoveSync data, plus a move event type whose members are
 * empty. MoveAction copies the movement fields; its Start hands the action to the actor's position
 * component and then registers the actor with the scene's move manager. JumpAction's Start instead
 * sets the actor's position and facing straight from the data and ends the action in the same
 * call.
 */
using UnityEngine;

namespace ComponentEngine
{
	public class MoveAction : ActionBase
	{
		public EMoveType iType;
		public Vector3 goalPos;
		public Vector3 dir ;
		public float fSpeed;
		public MoveAction(DomeUnitCore actor, FrameMoveSync data)
		{
			this.metainfo.base_type = ActionEnum.kActionMove;
			this.metainfo.respect_affairs = 57348;
			this.metainfo.respect_actions = ActionEnum.kActionMove|ActionEnum.kActionCombat;
			this.metainfo.squeeze_actions = ActionEnum.kActionTravel;

			this.actor = actor;

			// With null data, type, goal, direction and speed keep their default values, but
			// metainfo and actor are still set.
			if (data==null) return;
			iType =data.iType;
			goalPos = data.goalPos;
			dir = data.dir;
			fSpeed = data.fSpeed;
		}


		public override void Start(DomeSceneCore scene, uint now)
		{
			this.actor.Position.HandleMove(this);
			scene.moveManager.AddUnit(actor, this);
		}
	}

	public class JumpAction : ActionBase
	{
		public Vector3 goalPos;
		public Vector3 dir;

		public JumpAction(DomeUnitCore actor, FrameMoveSync data)
		{
			this.metainfo.base_type = ActionEnum.kActionMove;
			this.metainfo.respect_affairs = 0;
			this.metainfo.respect_actions = 0;
			this.metainfo.squeeze_actions = 0;

			this.actor = actor;
			this.actor = actor;
			// Data is read without a check, so it must not be null here.
			this.goalPos = data.goalPos;
			this.dir = data.dir;
		}

		public override void Start(DomeSceneCore scene, uint now)
		{
			this.actor.Position.CurrPosition=this.goalPos;
			this.actor.Position.Forward = dir;
			// Finishing inside Start completes the jump in the same call that begins it, so no
			// move manager registration is needed.
			this.actor.FinishAction(this);
		}

	}

	public class DomeUnitMoveEvent : DomeMessageFrameEvent
	{
		public DomeUnitMoveEvent(int unit_refid, Vector3 pos, EMoveType type_)
		{
		}
		public void Prepack(DomeMessageFrameBase frame_data, object stack_data)
		{

		}
	}
}

/*
 * Defines a combat standby action that records the actor's current position and plays its idle
 * animation, plus an event that carries a unit refid and a keep time.
 */
using UnityEngine;

namespace ComponentEngine
{
	public class CombatStandbyAction : ActionBase
	{
		public int iKeepTime;
		public DomeUnitCore unit;
		public Vector3 position;

		public CombatStandbyAction()
		{
			this.metainfo.base_type = ActionEnum.kActionCombatStandby;
			this.metainfo.respect_affairs = 0;
			this.metainfo.respect_actions = ActionEnum.kActionCombatStandby;
			this.metainfo.squeeze_actions = 0;
		}

		public void Init(int keep_time)
		{
			this.iKeepTime = keep_time;

			// The expected frame is the begin frame plus the keep time, so iBeginFrameno must be
			// set before Init; begin 100 and keep 30 give 130.
			this.iExpectedFrameno = (uint)iBeginFrameno + (uint)keep_time;
		}

		public override void Start(DomeSceneCore scene, uint now)
		{
			unit=this.actor;
			position = unit.Position.CurrPosition;
			unit.Action.PlayIdle(false, 1.0f);
		}

	}

	public class DomeUnitStandbyEvent : DomeMessageFrameEvent
	{
		public DomeUnitStandbyEvent(int unit_refid, int keep_time)
		{
			this.iUnitRefid = unit_refid;
			this.iKeepTime = keep_time;
		}

		public int iUnitRefid;
		public int iKeepTime;
		public void Prepack(DomeMessageFrameBase frame_data, object stack_data)
		{

		}
	}
}

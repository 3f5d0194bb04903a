using System;
using System.Collections.Generic;
using UnityEngine;

public enum EActorType
{
	EPlayer = 1,
	EMonster = 2,
}

public enum EActorState
{
	EIdle = 0,
	EMoving = 1,
	EDie = 2,
}

namespace ComponentEngine
{
	/// <summary>
	/// Action base types; each is one bit, so the respect and squeeze masks can combine them.
	/// </summary>
	public static class ActionEnum
	{
		public const uint kActionMove = 1;
		public const uint kActionTravel = 2;
		public const uint kActionCombat = 4;
		public const uint kActionAgileCombat = 8;
		public const uint kActionCombatStandby = 16;
	}

	/// <summary>
	/// How a skill action after the first one starts: by itself, by a click within its window, or
	/// by a status.
	/// </summary>
	public enum ActionTriggerMode
	{
		Default = 0,
		Click = 1,
		Status = 2,
	}

	/// <summary>
	/// Movement flags carried by travels: walk or run.
	/// </summary>
	public enum EActionState
	{
		E_Walk = 0,
		E_Run = 1,
	}

	/// <summary>
	/// What a unit's action component is playing.
	/// </summary>
	public enum EActionType
	{
		EIdle = 0,
		EMove = 1,
		EAttack = 2,
		EHit = 3,
		EShift = 4,
		EDie = 5,
		ESpecified = 6,
	}

	/// <summary>
	/// Death kinds beyond the unit types: EDeadDisappear removes the body without a death animation.
	/// </summary>
	public enum EUnitBigType
	{
		EDeadDisappear = 1024,
	}

	/// <summary>
	/// A timed move or attack on a unit's action timeline; the fields mirror AffairBase.
	/// </summary>
	public class ActionBase
	{
		public YarnMeta metainfo = new YarnMeta();
		public int iRefid;
		public DomeUnitCore actor;
		public uint iEndFrameno;
		public uint iBeginFrameno;
		public uint iExpectedFrameno;

		public virtual void Start(DomeSceneCore scene, uint now)
		{
		}

		public virtual void Squeeze(DomeSceneCore scene, uint now, bool delayed)
		{
		}

		public virtual void Finish(DomeSceneCore scene, uint now, bool delayed)
		{
		}
	}

	/// <summary>
	/// Plays one skill action; it interrupts moves, travels, stand-bys and the previous attack, and
	/// waits out shock, stun, freeze and silence.
	/// </summary>
	public class CombatAction : ActionBase
	{
		public AttackData data;
		public bool canMove;
		public bool canRot;

		public CombatAction(DomeUnitCore actor, AttackData data)
		{
			this.metainfo.base_type = ActionEnum.kActionCombat;
			this.metainfo.respect_affairs = 4 | 8192 | 16384 | 65536;
			this.metainfo.respect_actions = 0;
			this.metainfo.squeeze_actions = ActionEnum.kActionMove | ActionEnum.kActionTravel | ActionEnum.kActionCombat
				| ActionEnum.kActionAgileCombat | ActionEnum.kActionCombatStandby;
			this.actor = actor;
			this.data = data;
		}

		public override void Start(DomeSceneCore scene, uint now)
		{
			actor.Action.PlaySkill(this);
		}

		/// <summary>
		/// An interrupted attack drops the attack queued behind it.
		/// </summary>
		public override void Squeeze(DomeSceneCore scene, uint now, bool delayed)
		{
			iEndFrameno = now;
			actor.Action.StopSkill(this);
			if (actor.AttackQueue != null)
				actor.AttackQueue.Clear();
		}

		/// <summary>
		/// A queued follow-up attack starts as soon as this one ends; otherwise the queue empties so
		/// the next attack starts by itself.
		/// </summary>
		public override void Finish(DomeSceneCore scene, uint now, bool delayed)
		{
			iEndFrameno = now;
			actor.Action.StopSkill(this);
			AttackQueueComponent queue = actor.AttackQueue;
			if (queue == null)
				return;
			if (queue.ExistNextAttack(-1) >= 0)
				queue.DoNextAttack();
			else
				queue.Clear();
		}
	}

	/// <summary>
	/// An attack during which the unit keeps moving: it leaves moves and travels running.
	/// </summary>
	public class AgileCombatAction : CombatAction
	{
		public AgileCombatAction(DomeUnitCore actor, AttackData data) : base(actor, data)
		{
			this.metainfo.base_type = ActionEnum.kActionAgileCombat;
			this.metainfo.squeeze_actions = ActionEnum.kActionCombat | ActionEnum.kActionAgileCombat | ActionEnum.kActionCombatStandby;
		}
	}

	/// <summary>
	/// Turns the timeline's reports into the Start, Squeeze and Finish calls of the unit's affairs
	/// and actions.
	/// </summary>
	public class DomeActionCallBack
	{
		private DomeUnitCore unit;
		private DomeSceneCore scene;

		public DomeActionCallBack(DomeUnitCore unit, DomeSceneCore scene)
		{
			this.unit = unit;
			this.scene = scene;
		}

		public void AffairStarted(AffairBase affair, uint now, uint begin, uint end)
		{
			affair.Start(scene, now);
		}

		public void AffairSqueezed(AffairBase affair, uint now, uint begin, uint end, bool delayed)
		{
			affair.iEndFrameno = now;
			affair.Squeeze(scene, now, delayed);
		}

		public void AffairFinished(AffairBase affair, uint now, uint begin, uint end, bool delayed)
		{
			affair.iEndFrameno = now;
			affair.Finish(scene, now, delayed);
		}

		public void ActionStarted(ActionBase action, uint now, uint begin, uint end)
		{
			action.Start(scene, now);
		}

		public void ActionSqueezed(ActionBase action, uint now, uint begin, uint end, bool delayed)
		{
			action.Squeeze(scene, now, delayed);
		}

		public void ActionFinished(ActionBase action, uint now, uint begin, uint end, bool delayed)
		{
			action.Finish(scene, now, delayed);
		}
	}

	/// <summary>
	/// A unit's affair and action timelines. Attaching starts the entry (or squeezes or finishes it
	/// at once when it lies in the past) after stopping the entries it displaces; finished and
	/// squeezed entries stay in the timeline, the oldest dropped once it holds more than its capacity.
	/// </summary>
	public class Fabric
	{
		private YarnFabric yarn = new YarnFabric();
		private AffairStartedCallback affairStarted;
		private AffairSqueezedCallback affairSqueezed;
		private AffairFinishedCallback affairFinished;
		private ActionStartedCallback actionStarted;
		private ActionSqueezedCallback actionSqueezed;
		private ActionFinishedCallback actionFinished;
		private int affairCapacity;
		private int actionCapacity;

		public Fabric(AffairStartedCallback affair_started, AffairSqueezedCallback affair_squeezed, AffairFinishedCallback affair_finished,
			ActionStartedCallback action_started, ActionSqueezedCallback action_squeezed, ActionFinishedCallback action_finished,
			int affair_capacity, int action_capacity)
		{
			affairStarted = affair_started;
			affairSqueezed = affair_squeezed;
			affairFinished = affair_finished;
			actionStarted = action_started;
			actionSqueezed = action_squeezed;
			actionFinished = action_finished;
			affairCapacity = affair_capacity;
			actionCapacity = action_capacity;
		}

		/// <summary>
		/// The scene's current frame, or the begin frame when there is no scene.
		/// </summary>
		private static uint Now(uint begin)
		{
			return DomeSceneCore.Instance != null ? (uint)DomeSceneCore.Instance.iCurrSelfFrameNumber : begin;
		}

		public uint GetAffairState(uint frameno)
		{
			return yarn.GetAffairStateBits(frameno);
		}

		public uint GetActionState(uint frameno)
		{
			return yarn.GetActionStateBits(frameno);
		}

		public bool AttachAffair(uint id, uint begin, uint expected, YarnMeta meta, int respect_group, int squeeze_group, AffairBase affair)
		{
			uint now = Now(begin);
			var squeezed_affairs = new List<KeyValuePair<Interval<uint>, YarnData>>();
			var squeezed_actions = new List<KeyValuePair<Interval<uint>, YarnData>>();
			uint status = yarn.AttachAffair(ref squeezed_affairs, ref squeezed_actions, now, new Interval<uint>(begin, expected),
				meta, respect_group, squeeze_group, affair);
			if (status == (uint)EYarnAttachStatus.kAttachFailure)
				return false;
			NotifySqueezed(squeezed_affairs, squeezed_actions, now);
			yarn.AttachSqueezedAffairs(squeezed_affairs, now);
			yarn.AttachSqueezedActions(squeezed_actions, now);
			affairStarted(affair, now, begin, expected);
			if ((status & (uint)EYarnAttachStatus.kAttachSqueeze) != 0)
				affairSqueezed(affair, now, begin, expected, true);
			else if (expected < now)
				affairFinished(affair, now, begin, expected, true);
			Prune(yarn.affairs_, affairCapacity, now);
			return true;
		}

		public bool AttachAction(uint id, uint begin, uint expected, YarnMeta meta, ActionBase action)
		{
			uint now = Now(begin);
			var squeezed_actions = new List<KeyValuePair<Interval<uint>, YarnData>>();
			uint status = yarn.AttachAction(ref squeezed_actions, now, new Interval<uint>(begin, expected), meta, action);
			if (status == (uint)EYarnAttachStatus.kAttachFailure)
				return false;
			NotifySqueezed(null, squeezed_actions, now);
			yarn.AttachSqueezedActions(squeezed_actions, now);
			actionStarted(action, now, begin, expected);
			if ((status & (uint)EYarnAttachStatus.kAttachSqueeze) != 0)
				actionSqueezed(action, now, begin, expected, true);
			else if (expected < now)
				actionFinished(action, now, begin, expected, true);
			Prune(yarn.actions_, actionCapacity, now);
			return true;
		}

		public bool SqueezeAffair(uint now, uint begin, AffairBase affair)
		{
			if (!yarn.SqueezeAffair(begin, now, affair))
				return false;
			affairSqueezed(affair, now, begin, affair.iExpectedFrameno, false);
			return true;
		}

		public bool SqueezeAction(uint now, uint begin, ActionBase action)
		{
			if (!yarn.SqueezeAction(begin, now, action))
				return false;
			actionSqueezed(action, now, begin, action.iExpectedFrameno, false);
			return true;
		}

		public bool FinishAffair(uint now, uint begin, AffairBase affair)
		{
			if (!yarn.FinishAffair(begin, affair))
				return false;
			affairFinished(affair, now, begin, affair.iExpectedFrameno, false);
			return true;
		}

		public bool FinishAction(uint now, uint begin, ActionBase action)
		{
			if (!yarn.FinishAction(begin, action))
				return false;
			actionFinished(action, now, begin, action.iExpectedFrameno, false);
			return true;
		}

		private void NotifySqueezed(List<KeyValuePair<Interval<uint>, YarnData>> affairs, List<KeyValuePair<Interval<uint>, YarnData>> actions, uint now)
		{
			if (affairs != null)
			{
				foreach (var kv in affairs)
					affairSqueezed((AffairBase)kv.Value.userdata, now, kv.Key.Start, kv.Key.End, false);
			}
			foreach (var kv in actions)
				actionSqueezed((ActionBase)kv.Value.userdata, now, kv.Key.Start, kv.Key.End, false);
		}

		private static void Prune(IntervalTree<uint, YarnData> tree, int capacity, uint now)
		{
			if (tree.Count <= capacity || now == 0)
				return;
			foreach (var kv in tree.GetIntervalsOverlappingWith(new Interval<uint>(0, now - 1)))
			{
				if (!kv.Value.active && kv.Key.End < now)
				{
					tree.Delete(kv.Key, kv.Value);
					if (tree.Count <= capacity)
						return;
				}
			}
		}
	}
}

namespace ComponentEngine.Helper
{
	public static class EActionTriggerMode
	{
		public const ActionTriggerMode ETriggerStatus = ActionTriggerMode.Status;
	}
}

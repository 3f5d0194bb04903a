using System;
using System.Collections.Generic;
using UnityEngine;

namespace ComponentEngine
{
	/// <summary>
	/// What a unit shows: its animations, the skill action it plays (with the bullets that action
	/// fires), hit reactions and displacements. Animation names: daiji (idle), zhandou_daiji (idle in
	/// battle), zou (walk), pao (run), shouji (hit), siwang (death).
	/// </summary>
	public class ActionComponent : DomeComponent, DomeInterface, DomeSceneUpdateEvent
	{
		public event PlayActionDelegate OnPlayAction;
		public event PlayMoveDelegate OnPlayMove;
		public event PlayHitDelegate OnPlayHit;

		public EActionType current_status = EActionType.EIdle;

		private Dictionary<string, Transform> bones;
		private CombatAction playing;
		private ActionHelper playingHelper;
		private float playTime;
		private List<BulletSuit> toEmit = new List<BulletSuit>();
		private Vector3 shiftFrom, shiftTo;
		private float shiftTime = -1f, shiftLength;

		public override void Activated()
		{
			DomeComponentMeta.RegistryObject(this);
		}

		public override void Deactivated()
		{
			DomeComponentMeta.UnRegistryObject(this);
		}

		/// <summary>
		/// The unit's transforms by name, for effects bound to a bone.
		/// </summary>
		public Dictionary<string, Transform> Bones
		{
			get
			{
				if (bones == null)
				{
					bones = new Dictionary<string, Transform>();
					if (Entity != null && Entity.Transform != null)
						AddBones(Entity.Transform);
				}
				return bones;
			}
		}

		private void AddBones(Transform t)
		{
			if (!bones.ContainsKey(t.name))
				bones.Add(t.name, t);
			for (int i = 0; i < t.childCount; i++)
				AddBones(t.GetChild(i));
		}

		private Animation Anim
		{
			get { return Entity != null && Entity.BaseGameObject != null ? Entity.BaseGameObject.GetComponentInChildren<Animation>() : null; }
		}

		private AnimationState State(Animation anim, string name)
		{
			foreach (AnimationState s in anim)
			{
				if (s.name == name)
					return s;
			}
			return null;
		}

		/// <summary>
		/// False when the unit has no clip of that name.
		/// </summary>
		private bool Play(string name, float speed, EActionType status)
		{
			current_status = status;
			Animation anim = Anim;
			AnimationState state = anim != null && !string.IsNullOrEmpty(name) ? State(anim, name) : null;
			if (state == null)
				return false;
			state.speed = speed;
			anim.Play(name);
			return true;
		}

		public void PlayIdle(bool in_battle = false, float speed = 1f)
		{
			Play(in_battle || (Entity != null && Entity.IsInBattle) ? "zhandou_daiji" : "daiji", speed, EActionType.EIdle);
		}

		/// <summary>
		/// Runs (flag E_Run) or walks; a move cancels an action that does not allow moving.
		/// </summary>
		public void PlayMove(byte action_flag, float fade, bool in_battle, float anim_speed, bool force)
		{
			if (current_status == EActionType.EAttack && playing != null && !playing.canMove && !force)
				return;
			Play(action_flag == (byte)EActionState.E_Walk ? "zou" : "pao", anim_speed, EActionType.EMove);
			if (OnPlayMove != null)
				OnPlayMove();
		}

		public bool PlaySpecifiedAnimation(string name, float speed, bool loop)
		{
			return Play(name, speed > 0 ? speed : 1f, EActionType.ESpecified);
		}

		/// <summary>
		/// Holds the clip still at a point of it (0 start, 1 end).
		/// </summary>
		public void FreezeAnimation(string name, float normalized_time)
		{
			if (Play(name, 0f, EActionType.ESpecified))
				State(Anim, name).normalizedTime = normalized_time;
		}

		public void PlayDie(FrameDeathSync death)
		{
			StopAll();
			if (death != null && death.iBigType == (int)EUnitBigType.EDeadDisappear)
			{
				current_status = EActionType.EDie;
				if (Entity.BaseGameObject != null)
					Entity.BaseGameObject.SetActive(false);
				return;
			}
			Play("siwang", 1f, EActionType.EDie);
		}

		public void ResetStatus()
		{
			StopAll();
			if (Entity.BaseGameObject != null)
				Entity.BaseGameObject.SetActive(true);
			PlayIdle(false, 1f);
		}

		/// <summary>
		/// Called once the model's parts or their colours have changed: the bones are read again.
		/// </summary>
		public void ResetRimColor()
		{
			bones = null;
		}

		public void PlayHit(HitHelper hit_helper)
		{
			if (current_status != EActionType.EAttack && current_status != EActionType.EDie && current_status != EActionType.EShift)
				Play("shouji", 1f, EActionType.EHit);
			if (OnPlayHit != null)
				OnPlayHit(hit_helper);
		}

		/// <summary>
		/// Moves the unit from where it was hit to the destination over the hit's shift time.
		/// </summary>
		public void PlayShift(Hit hit, Vector3 hit_pos, Vector3 dst_pos, DomeUnitCore attacker)
		{
			shiftFrom = hit_pos;
			shiftTo = dst_pos;
			shiftLength = hit != null && hit.shift != null ? hit.shift.time : 0f;
			shiftTime = 0f;
			Play("shouji", 1f, EActionType.EShift);
		}

		/// <summary>
		/// 0 when no attack plays, 1 while an attack holds the unit facing its goal, 2 while an agile
		/// attack lets it move along dir.
		/// </summary>
		public int GetCombatActionState(ref Vector3 dir)
		{
			if (playing == null)
				return 0;
			if (!playing.canMove)
				return 1;
			if (Entity.Transform != null)
				dir = Entity.Transform.forward;
			return 2;
		}

		/// <summary>
		/// Takes the action the server named, when it has one, and shortens the action's time by
		/// the catch-up speed of a late attack.
		/// </summary>
		public void PreCheckSkillAction(ref AttackData data)
		{
			if (data == null || data.skillData == null || data.skillData.actions == null)
				return;
			List<Action> actions = data.skillData.actions;
			if (data.iActionBaseId >= 0 && data.iActionBaseId < actions.Count)
			{
				data.iActionIndex = data.iActionBaseId;
				data.fTime = actions[data.iActionIndex].time;
				data.canMove = actions[data.iActionIndex].can_move;
				data.canRot = actions[data.iActionIndex].can_rot;
			}
			if (data.fSpeed > 0 && data.fSpeed < 1)
				data.fTime *= data.fSpeed;
			data.isAglieCombat = data.canMove;
		}

		/// <summary>
		/// Starts a skill action: faces its goal, plays its animation and reports it; the bullets
		/// follow at their emitters' delays and the action finishes after its time.
		/// </summary>
		public void PlaySkill(CombatAction action)
		{
			AttackData data = action.data;
			if (data.skillData == null || data.iActionIndex >= data.skillData.actions.Count)
				return;
			Action act = data.skillData.actions[data.iActionIndex];
			playing = action;
			playTime = 0f;
			if (data.hadTargetPos && Entity.Transform != null)
				Entity.TurnTo(data.goalPos);
			SkillHelper skill = new SkillHelper();
			skill.master = Entity;
			skill.skill_id = data.iSkillId;
			skill.attack_id = data.iAttackNumber;
			skill.action_list = new LinkedList<ActionHelper>();
			for (int i = 0; i < data.skillData.actions.Count; i++)
			{
				ActionHelper h = new ActionHelper();
				h.skill_helper = skill;
				h.action = data.skillData.actions[i];
				h.action_index = i;
				h.iAttackNumber = data.iAttackNumber;
				skill.action_list.AddLast(h);
			}
			LinkedListNode<ActionHelper> node = skill.action_list.First;
			for (int i = 0; i < data.iActionIndex; i++)
				node = node.Next;
			skill.current_action_pointer = node.Value;
			playingHelper = skill.current_action_pointer;
			toEmit.Clear();
			toEmit.AddRange(act.bullet_suits);
			Play(act.anim, data.fSpeed > 0 && data.fSpeed < 1 ? 1f / data.fSpeed : 1f, EActionType.EAttack);
			DomeUnitCore target = DomeSceneCore.Instance != null ? DomeSceneCore.Instance.current_target : null;
			if (OnPlayAction != null)
				OnPlayAction(playingHelper, target);
			if (FightManager.Instance != null && FightManager.Instance.OnPlayAction != null)
				FightManager.Instance.OnPlayAction(playingHelper, target);
			if (Entity.AttackQueue != null)
				Entity.AttackQueue.OnPlayAction(playingHelper);
		}

		public void StopSkill(CombatAction action)
		{
			if (playing != action)
				return;
			playing = null;
			toEmit.Clear();
			if (current_status == EActionType.EAttack)
				PlayIdle(true, 1f);
		}

		private void StopAll()
		{
			playing = null;
			toEmit.Clear();
			shiftTime = -1f;
		}

		public void Updated(DomeSceneCore scene)
		{
			if (Entity == null || Entity.Transform == null)
				return;
			if (playing != null)
			{
				playTime += Time.deltaTime;
				foreach (BulletSuit suit in toEmit.ToArray())
				{
					if (suit == null || suit.emiter == null || playTime >= suit.emiter.delay)
					{
						toEmit.Remove(suit);
						Emit(scene, suit);
					}
				}
				if (playTime >= playing.data.fTime)
					Entity.FinishAction(playing);
			}
			if (shiftTime >= 0f)
			{
				shiftTime += Time.deltaTime;
				float t = shiftLength > 0 ? Mathf.Clamp01(shiftTime / shiftLength) : 1f;
				Entity.Position.CurrPosition = Vector3.Lerp(shiftFrom, shiftTo, t);
				if (t >= 1f)
				{
					shiftTime = -1f;
					PlayIdle(true, 1f);
					if (FightManager.Instance != null && FightManager.Instance.OnShiftEnd != null)
						FightManager.Instance.OnShiftEnd(Entity);
				}
			}
		}

		/// <summary>
		/// Only the local player's bullets (or every unit's in a local dungeon) are fired here; the
		/// server sends the others.
		/// </summary>
		private void Emit(DomeSceneCore scene, BulletSuit suit)
		{
			if (suit == null || suit.emiter == null || BulletManager.Instance == null)
				return;
			if (Entity.iRealId != scene.LocalPlayerId && !DomeSceneCore.IsLocalFuben)
				return;
			AttackData data = playing.data;
			for (int i = 0; i < suit.emiter.count; i++)
				BulletManager.Instance.EmitBullet(Entity, data.skillData, suit.emiter.baseid, i, Entity.Transform.position, Entity.Transform.forward, data.iAttackNumber);
		}
	}
}

using System;
using System.Collections.Generic;
using UnityEngine;
using ComponentEngine;

/// <summary>
/// A skill as its JSON file describes it: the actions it plays one after another.
/// </summary>
public class Skill : ScriptableObject
{
	public List<Action> actions = new List<Action>();
	public float max_attack_dis;
	public float min_attack_dis;

	/// <summary>
	/// Sets a skill's attack distances from its bullets: at most the farthest reach of a bullet
	/// (range plus hit radius), at least 0.
	/// </summary>
	public static void CheckSkill(Skill skill)
	{
		float max = 0f;
		foreach (Action action in skill.actions)
		{
			foreach (BulletSuit suit in action.bullet_suits)
			{
				if (suit != null && suit.bullet != null)
					max = Mathf.Max(max, suit.bullet.range + suit.bullet.radius);
			}
		}
		skill.min_attack_dis = 0f;
		skill.max_attack_dis = max;
	}
}

/// <summary>
/// One action of a skill: its animation, how long it lasts, whether the unit may move or turn
/// meanwhile, how it is triggered and the bullets it emits.
/// </summary>
public class Action
{
	public int baseid;
	public string anim;
	public float time;
	public bool can_move;
	public bool can_rot;
	public ActionTriggerMode triger_mode;
	public float click_valid_time;
	public List<VisualEffect> vfx = new List<VisualEffect>();
	public List<BulletSuit> bullet_suits = new List<BulletSuit>();
}

/// <summary>
/// An emitter and the bullet it fires.
/// </summary>
public class BulletSuit
{
	public Emiter emiter;
	public Bullet bullet;
}

/// <summary>
/// Fires count bullets delay seconds into its action, spread angle degrees apart around the
/// action's direction.
/// </summary>
public class Emiter
{
	public int baseid;
	public float delay;
	public int count = 1;
	public float angle;
}

public enum BulletTarget
{
	Enemy = 0,
	Friend = 1,
	Team = 2,
}

/// <summary>
/// A bullet flies range metres at speed (0: lands at once), hitting the units of its target kind
/// within radius of it.
/// </summary>
public class Bullet
{
	public BulletTarget target;
	public float speed;
	public float range;
	public float radius = 1f;
	public Hit hit = new Hit();
	public VisualEffect warn_effect;
	public VisualEffect visual_effect;
	public SoundEffect sound;
}

/// <summary>
/// What a bullet does to a unit it hits: effects, an optional displacement and visuals.
/// </summary>
public class Hit
{
	public List<BaseElem> elems = new List<BaseElem>();
	public BaseShift shift;
	public List<VisualEffect> vfx = new List<VisualEffect>();
}

/// <summary>
/// A displacement of a hit unit, lasting time seconds.
/// </summary>
public class BaseShift
{
	public float time = 0.3f;
}

namespace ComponentEngine
{
	/// <summary>
	/// A skill a unit has, with its cooldown state.
	/// </summary>
	public class SkillData
	{
		public int iBaseSkillId;
		public int iRealSkillId;
		public int iPos;
		public int iCostEnergy;
		public float fAttackRange;
		public float fColdTime;
		public float fCurrColdTime;
		public float lastColdTime = -1000f;
		public float fHarmAddRate;
		public float fReduceEnergy;
		public float fReduceSkillCold;
		public int iExtraBuff;
		public int[] iRecoveryEnergy;
	}

	/// <summary>
	/// An attack a unit played, looked up by attack number when its bullets and hits arrive.
	/// </summary>
	public class AttackCache
	{
		public int iAttackNumber;
		public int iBaseSkillId;
		public bool hadHandleHit;
	}

	/// <summary>
	/// One action of a skill being played.
	/// </summary>
	public class ActionHelper
	{
		public SkillHelper skill_helper;
		public Action action;
		public int action_index;
		public int iAttackNumber;
	}

	/// <summary>
	/// A bullet hitting a unit.
	/// </summary>
	public class HitHelper
	{
		public DomeUnitCore attacker;
		public DomeUnitCore unit;
		public Emiter emiter;
		public Bullet bullet;
		public int bullet_index;
		public int attack_number;
		public bool triger_shift;
		public Vector3 shift_start;
		public Vector3 shift_end;
	}

	/// <summary>
	/// The bullets in flight. Bullets of the local player (or of any unit in a local dungeon) hit
	/// units and report them; the others only show.
	/// </summary>
	public class BulletManager
	{
		private static BulletManager instance;

		private class Flying
		{
			public DomeUnitCore caster;
			public Emiter emiter;
			public Bullet bullet;
			public int index;
			public int attack_number;
			public Vector3 start;
			public Vector3 dir;
			public float travelled;
			public GameObject model;
			public List<DomeUnitCore> hit = new List<DomeUnitCore>();
		}

		private List<Flying> bullets = new List<Flying>();

		public BulletManager()
		{
			instance = this;
		}

		public static BulletManager Instance { get { return instance; } }

		public static Emiter FindEmiterFromSkill(Skill skill, int emiter_baseid, out Bullet bullet)
		{
			bullet = null;
			if (skill == null)
				return null;
			foreach (Action action in skill.actions)
			{
				foreach (BulletSuit suit in action.bullet_suits)
				{
					if (suit != null && suit.emiter != null && suit.emiter.baseid == emiter_baseid)
					{
						bullet = suit.bullet;
						return suit.emiter;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Fires bullet number index of the emitter from pos; the emitter's spread turns it
		/// (index - (count - 1) / 2) * angle degrees from dir. Without an attack number the bullet
		/// belongs to the caster's latest attack.
		/// </summary>
		public void EmitBullet(DomeUnitCore caster, Skill skill, int emiter_baseid, int index, Vector3 pos, Vector3 dir, int attack_number = -1)
		{
			Bullet bullet;
			Emiter emiter = FindEmiterFromSkill(skill, emiter_baseid, out bullet);
			if (emiter == null || bullet == null)
				return;
			Flying f = new Flying();
			f.caster = caster;
			f.emiter = emiter;
			f.bullet = bullet;
			f.index = index;
			f.attack_number = attack_number >= 0 || caster == null ? attack_number : caster.AttackNumber - 1;
			f.start = pos;
			dir.y = 0;
			f.dir = Quaternion.Euler(0, (index - (emiter.count - 1) * 0.5f) * emiter.angle, 0) * dir.normalized;
			if (bullet.visual_effect != null && VisualManager.Instance != null)
			{
				f.model = new GameObject("Bullet");
				f.model.transform.position = pos;
				VisualManager.Instance.PlayVisualEffect(null, f.model.transform, bullet.visual_effect, VisualType.EOther, 1f);
			}
			bullets.Add(f);
		}

		public void LateUpdate()
		{
			foreach (Flying f in bullets.ToArray())
			{
				f.travelled = f.bullet.speed > 0 ? Mathf.Min(f.bullet.range, f.travelled + f.bullet.speed * Time.deltaTime) : f.bullet.range;
				Vector3 pos = f.start + f.dir * f.travelled;
				if (f.model != null)
					f.model.transform.position = pos;
				CheckHits(f, pos);
				if (f.travelled >= f.bullet.range)
					Remove(f);
			}
		}

		private void CheckHits(Flying f, Vector3 pos)
		{
			DomeSceneCore scene = DomeSceneCore.Instance;
			if (scene == null || f.caster == null || (f.caster.iRealId != scene.LocalPlayerId && !DomeSceneCore.IsLocalFuben))
				return;
			foreach (DomeUnitCore unit in scene.GetUnits(u => u.Position != null && !u.IsDead && u != f.caster))
			{
				if (f.hit.Contains(unit) || !IsTarget(f.bullet.target, f.caster, unit))
					continue;
				Vector3 d = unit.Position.CurrPosition - pos;
				d.y = 0;
				float reach = f.bullet.radius + unit.RealScale;
				if (d.sqrMagnitude > reach * reach)
					continue;
				f.hit.Add(unit);
				HitHelper h = new HitHelper();
				h.attacker = f.caster;
				h.unit = unit;
				h.emiter = f.emiter;
				h.bullet = f.bullet;
				h.bullet_index = f.index;
				h.attack_number = f.attack_number;
				h.triger_shift = f.bullet.hit != null && f.bullet.hit.shift != null && scene.TrigerLocalShiftsElems(f.bullet, unit);
				h.shift_start = unit.Position.CurrPosition;
				h.shift_end = unit.Position.CurrPosition + f.dir * f.bullet.radius;
				if (unit.Action != null)
					unit.Action.PlayHit(h);
				if (FightManager.Instance != null && FightManager.Instance.OnPlayHit != null)
					FightManager.Instance.OnPlayHit(h);
			}
		}

		private static bool IsTarget(BulletTarget target, DomeUnitCore caster, DomeUnitCore unit)
		{
			bool friend = unit.bCamp == caster.bCamp;
			if (target == BulletTarget.Enemy)
				return !friend;
			if (target == BulletTarget.Team)
				return friend && unit.iTeamId != 0 && unit.iTeamId == caster.iTeamId;
			return friend;
		}

		private void Remove(Flying f)
		{
			bullets.Remove(f);
			if (f.model != null)
				UnityEngine.Object.Destroy(f.model);
		}

		public void Free()
		{
			foreach (Flying f in bullets.ToArray())
				Remove(f);
		}
	}
}

using System;
using System.Collections.Generic;
using UnityEngine;
using ComponentEngine;

/// <summary>
/// Editor label and display order of a skill-data class or field.
/// </summary>
[AttributeUsage(AttributeTargets.All)]
public class NameAttribute : Attribute
{
	public string name;
	public int order;

	public NameAttribute(string name, int order)
	{
		this.name = name;
		this.order = order;
	}
}

/// <summary>
/// An effect that lasts duration seconds, shows icon over the unit and plays _vfx on it.
/// </summary>
public class TimedElem : BaseElem
{
	[NameAttribute("持续时间", 1)]
	public float duration;
	[NameAttribute("图标", 2)]
	public int icon = -1;
	[NameAttribute("特效", 3)]
	public List<VisualEffect> _vfx = new List<VisualEffect>();

	public override ElemImplement CreateImplemention(uint begin_frameo, DomeUnitCore attacker, DomeUnitCore target, SkillHelper skill, Bullet bullet)
	{
		return new TimedElemImplement(this, begin_frameo, attacker, target);
	}
}

/// <summary>
/// Raises an attribute by a formula value (percent of it when percent is set) while it lasts.
/// </summary>
[NameAttribute("增益", 0)]
public class BuffElem : TimedElem
{
	[NameAttribute("属性", 4)]
	public EnumAttrType attr = EnumAttrType.iAttack;
	[NameAttribute("数值公式", 5)]
	public string value = "0";
	[NameAttribute("百分比", 6)]
	public bool percent;

	public virtual int Sign { get { return 1; } }

	public override ElemImplement CreateImplemention(uint begin_frameo, DomeUnitCore attacker, DomeUnitCore target, SkillHelper skill, Bullet bullet)
	{
		int amount = Convert.ToInt32(FightManager.CalculatorValue(value, attacker, target, skill, bullet));
		return new BonusElemImplement(this, begin_frameo, attacker, target, attr, Sign * amount, percent);
	}
}

/// <summary>
/// Lowers an attribute by a formula value while it lasts.
/// </summary>
[NameAttribute("减益", 0)]
public class DebuffElem : BuffElem
{
	public override int Sign { get { return -1; } }
}

[NameAttribute("加速", 0)]
public class SpeedUpElem : BuffElem
{
	public SpeedUpElem()
	{
		attr = EnumAttrType.fMoveSpeed;
		percent = true;
	}
}

[NameAttribute("减速", 0)]
public class SlowDownElem : DebuffElem
{
	public SlowDownElem()
	{
		attr = EnumAttrType.fMoveSpeed;
		percent = true;
	}
}

/// <summary>
/// Lowers the target's damage reduction, so it takes more damage.
/// </summary>
[NameAttribute("伤害加深", 0)]
public class HurtDeepenElem : DebuffElem
{
	public HurtDeepenElem()
	{
		attr = EnumAttrType.fHarmRedRate;
	}
}

/// <summary>
/// Puts the unit in the state of an affair (stun, freeze, enchain, silence, shield, parry) while
/// it lasts.
/// </summary>
public abstract class AffairElem : TimedElem
{
	protected abstract AffairBase CreateAffair();

	public override ElemImplement CreateImplemention(uint begin_frameo, DomeUnitCore attacker, DomeUnitCore target, SkillHelper skill, Bullet bullet)
	{
		return new AffairElemImplement(this, begin_frameo, attacker, target, CreateAffair());
	}
}

[NameAttribute("眩晕", 0)]
public class StunElem : AffairElem
{
	protected override AffairBase CreateAffair() { return new StunAffair(); }
}

[NameAttribute("冰冻", 0)]
public class FreezeElem : AffairElem
{
	protected override AffairBase CreateAffair() { return new FreezeAffair(); }
}

[NameAttribute("定身", 0)]
public class EnchainElem : AffairElem
{
	protected override AffairBase CreateAffair() { return new EnchainAffair(); }
}

[NameAttribute("沉默", 0)]
public class SilenceElem : AffairElem
{
	protected override AffairBase CreateAffair() { return new SilenceAffair(); }
}

[NameAttribute("护盾", 0)]
public class ShieldElem : AffairElem
{
	protected override AffairBase CreateAffair() { return new ShieldAffair(); }
}

[NameAttribute("格挡护盾", 0)]
public class ParryShieldElem : AffairElem
{
	protected override AffairBase CreateAffair() { return new ShelterAffait(); }
}

/// <summary>
/// Fades the unit to alpha while it lasts.
/// </summary>
[NameAttribute("隐身", 0)]
public class InvisableElem : TimedElem
{
	[NameAttribute("透明度", 4)]
	public float alpha = 0.3f;

	public override ElemImplement CreateImplemention(uint begin_frameo, DomeUnitCore attacker, DomeUnitCore target, SkillHelper skill, Bullet bullet)
	{
		return new InvisableElemImplement(this, begin_frameo, attacker, target);
	}
}

/// <summary>
/// Summoned units come from the server; the effect only shows.
/// </summary>
[NameAttribute("召唤", 0)]
public class SummonElem : TimedElem
{
}

[NameAttribute("分身", 0)]
public class BunshinElem : TimedElem
{
}

/// <summary>
/// Healing over time; the server sends each heal, whose amount the effect carries.
/// </summary>
[NameAttribute("持续治疗", 0)]
public class CureBuffElem : TimedElem
{
	public override ElemImplement CreateImplemention(uint begin_frameo, DomeUnitCore attacker, DomeUnitCore target, SkillHelper skill, Bullet bullet)
	{
		return new CureBuffElemImplement(this, begin_frameo, attacker, target);
	}
}

/// <summary>
/// Damage over time; the server sends each hurt, whose amount the effect carries.
/// </summary>
[NameAttribute("持续伤害", 0)]
public class HurtBuffElem : TimedElem
{
	public override ElemImplement CreateImplemention(uint begin_frameo, DomeUnitCore attacker, DomeUnitCore target, SkillHelper skill, Bullet bullet)
	{
		return new HurtBuffElemImplement(this, begin_frameo, attacker, target);
	}
}

namespace ComponentEngine
{
	/// <summary>
	/// Runs a TimedElem on its target: plays its effects on start and ends after its duration.
	/// </summary>
	public class TimedElemImplement : ElemImplement
	{
		protected DomeUnitCore attacker;
		protected uint begin_frameno;
		protected float left;

		public TimedElemImplement(TimedElem elem, uint begin_frameno, DomeUnitCore attacker, DomeUnitCore target)
		{
			this.elem_data = elem;
			this.unit = target;
			this.attacker = attacker;
			this.begin_frameno = begin_frameno;
			this.left = elem.duration;
		}

		public override float Duration { get { return ((TimedElem)elem_data).duration; } }
		public override int TexId { get { return ((TimedElem)elem_data).icon; } }
		public float Left { get { return left; } }

		public override void start()
		{
			if (unit != null && unit.Transform != null)
				PlayVisualEffect();
			OnStart();
		}

		/// <summary>
		/// False once the duration has run out.
		/// </summary>
		public override bool update(float delta)
		{
			left -= delta;
			return left > 0;
		}

		public override void finish()
		{
			if (!IsDone)
				OnFinish();
			base.finish();
		}

		protected virtual void OnStart()
		{
		}

		protected virtual void OnFinish()
		{
		}
	}

	/// <summary>
	/// Holds an attribute bonus, under an id of its own, while it lasts.
	/// </summary>
	public class BonusElemImplement : TimedElemImplement
	{
		static int bonusRefid = 0;

		private int refid;
		private EnumAttrType attr;
		private int value;
		private bool percent;

		public BonusElemImplement(TimedElem elem, uint begin_frameno, DomeUnitCore attacker, DomeUnitCore target, EnumAttrType attr, int value, bool percent)
			: base(elem, begin_frameno, attacker, target)
		{
			this.refid = --bonusRefid;
			this.attr = attr;
			this.value = value;
			this.percent = percent;
		}

		protected override void OnStart()
		{
			if (unit != null && unit.CombatPart != null)
				unit.CombatPart.AppendAttrBonus(refid, attr, value, percent ? '%' : '+', true);
		}

		protected override void OnFinish()
		{
			if (unit != null && unit.CombatPart != null)
				unit.CombatPart.RemoveAttrBonus(refid);
		}
	}

	/// <summary>
	/// Keeps an affair on the unit's timeline from the begin frame for the duration (10 frames a
	/// second).
	/// </summary>
	public class AffairElemImplement : TimedElemImplement
	{
		private AffairBase affair;

		public AffairElemImplement(TimedElem elem, uint begin_frameno, DomeUnitCore attacker, DomeUnitCore target, AffairBase affair)
			: base(elem, begin_frameno, attacker, target)
		{
			this.affair = affair;
		}

		public AffairBase Affair { get { return affair; } }

		protected override void OnStart()
		{
			if (unit != null)
				unit.AttachAffair(affair, begin_frameno, begin_frameno + (uint)Mathf.CeilToInt(Duration * 10), elem.respect_group, elem.squeeze_group);
		}

		protected override void OnFinish()
		{
			if (unit != null)
				unit.FinishAffair(affair);
		}
	}

	public class InvisableElemImplement : TimedElemImplement
	{
		public InvisableElemImplement(InvisableElem elem, uint begin_frameno, DomeUnitCore attacker, DomeUnitCore target)
			: base(elem, begin_frameno, attacker, target)
		{
		}

		protected override void OnStart()
		{
			if (unit != null)
				unit.Hide(true, ((InvisableElem)elem_data).alpha);
		}

		protected override void OnFinish()
		{
			if (unit != null)
				unit.Emerge(true, 1);
		}
	}

	public class CureBuffElemImplement : TimedElemImplement
	{
		public int iValue;

		public CureBuffElemImplement(TimedElem elem, uint begin_frameno, DomeUnitCore attacker, DomeUnitCore target)
			: base(elem, begin_frameno, attacker, target)
		{
		}
	}

	public class HurtBuffElemImplement : TimedElemImplement
	{
		public int iValue;

		public HurtBuffElemImplement(TimedElem elem, uint begin_frameno, DomeUnitCore attacker, DomeUnitCore target)
			: base(elem, begin_frameno, attacker, target)
		{
		}
	}

	/// <summary>
	/// Draws an effect's icon over a unit with the seconds it has left.
	/// </summary>
	public class ElemDrawer
	{
		public ElemImplement elem_data;
		private float left;
		private string iconName;
		private Texture2D icon;

		public ElemDrawer(ElemImplement elem, float duration, int tex_id)
		{
			elem_data = elem;
			left = duration;
			iconName = tex_id.ToString();
		}

		public void Update()
		{
			left = Mathf.Max(0f, left - Time.deltaTime);
		}

		public void Draw(Rect rect)
		{
			if (icon == null)
				icon = Resource.GetIcon(iconName);
			if (icon != null)
				GUI.DrawTexture(rect, icon);
			GUI.Label(rect, Mathf.CeilToInt(left).ToString());
		}

		public void FreeIcon()
		{
			if (icon != null)
				Resource.FreeIcon(iconName);
			icon = null;
		}
	}
}

using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace ComponentEngine
{
	/// <summary>
	/// A unit's combat attributes (the server's integers: speeds and intervals in thousandths,
	/// rates in tenths of a percent), its attribute bonuses and the effects (buffs) on it.
	/// </summary>
	public class CombatPartComponent : DomeComponent
	{
		public int iCurrHp, iMaxHp, iCurrEnergy, iMaxEnergy, iAttack, iDefense, iPoFang, iCrit, iTenacity, iHit, iDodge;
		public int fMoveSpeed, fRecoveryHp, fRecoveryEnergy, fAttackRecHp, fAttackRecEnergy, fCritHurtRate, fHarmAddRate,
			fHarmRedRate, fReduceSkillCold, fAttackInterval, iZhanliBuchang, fZeroSkillCold;
		public int iDefenseNeed, iCritNeed, iDodgeNeed, iCurrArmor, iMaxArmor;
		public int iBaseHp, iBaseEnergy, iBaseAttack, iBaseDefense, iBasePoFang, iBaseCrit, iBaseTenacity, iBaseHit, iBaseDodge,
			fBaseMoveSpeed, fBaseRecoveryHp, fBaseRecoveryEnergy, fBaseAttackRecHp, fBaseAttackRecEnergy, fBaseCritHurtRate,
			fBaseHarmAddRate, fBaseHarmRedRate, fBaseReduceSkillCold, fBaseAttackInterval, iBaseZhanliBuchang;
		public float fAlertRange = 15f;
		public float fChaseRange = 15f;

		public HpChange hpChange;
		public EnergyChange energyChange;

		/// <summary>
		/// Total bonus per attribute, as shown next to the attribute.
		/// </summary>
		public Dictionary<EnumAttrType, int> AttrAdditions = new Dictionary<EnumAttrType, int>();

		private class Bonus
		{
			public EnumAttrType attr;
			public int value;
			public int applied;
		}

		private Dictionary<int, Bonus> bonuses = new Dictionary<int, Bonus>();
		private List<ElemImplement> elems = new List<ElemImplement>();

		private static Dictionary<EnumAttrType, FieldInfo> fields;

		private static FieldInfo Field(EnumAttrType attr)
		{
			if (fields == null)
			{
				fields = new Dictionary<EnumAttrType, FieldInfo>();
				foreach (EnumAttrType a in Enum.GetValues(typeof(EnumAttrType)))
				{
					string name = a.ToString().Replace("RecEnergy", "RecoveryEnergy").Replace("iCurEnergy", "iCurrEnergy");
					FieldInfo f = typeof(CombatPartComponent).GetField(name);
					if (f != null)
						fields[a] = f;
				}
			}
			FieldInfo field;
			fields.TryGetValue(attr, out field);
			return field;
		}

		public float CurrHpRatio
		{
			get { return iMaxHp > 0 ? (float)iCurrHp / iMaxHp : 0f; }
		}

		public bool IsBrokenArmor
		{
			get { return iMaxArmor > 0 && iCurrArmor <= 0; }
		}

		public List<ElemImplement> Elems
		{
			get { return elems; }
		}

		public static void Copy(ref CombatPartComponent dst, CombatPartComponent src)
		{
			if (dst == null || src == null)
				return;
			foreach (FieldInfo f in typeof(CombatPartComponent).GetFields())
			{
				if (f.FieldType == typeof(int) || f.FieldType == typeof(float))
					f.SetValue(dst, f.GetValue(src));
			}
			dst.Notify(true, true);
		}

		public int GetAttribute(EnumAttrType attr)
		{
			FieldInfo f = Field(attr);
			return f != null ? (int)f.GetValue(this) : 0;
		}

		public void SetAttribute(EnumAttrType attr, int value)
		{
			FieldInfo f = Field(attr);
			if (f == null)
				return;
			f.SetValue(this, value);
			Notify(attr == EnumAttrType.iCurrHp || attr == EnumAttrType.iMaxHp,
				attr == EnumAttrType.iCurEnergy || attr == EnumAttrType.iMaxEnergy);
		}

		/// <summary>
		/// A change keeps current hp and energy within 0 and their maxima.
		/// </summary>
		public void ChangeAttribute(EnumAttrType attr, int delta)
		{
			int value = GetAttribute(attr) + delta;
			if (attr == EnumAttrType.iCurrHp)
				value = Mathf.Clamp(value, 0, Math.Max(iMaxHp, 0));
			else if (attr == EnumAttrType.iCurEnergy)
				value = Mathf.Clamp(value, 0, Math.Max(iMaxEnergy, 0));
			SetAttribute(attr, value);
		}

		private void Notify(bool hp, bool energy)
		{
			if (hp && hpChange != null)
				hpChange(iCurrHp, iMaxHp);
			if (energy && energyChange != null)
				energyChange(iCurrEnergy, iMaxEnergy);
		}

		/// <summary>
		/// Cooldown shortened by fReduceSkillCold tenths of a percent: 10 s with 250 gives 7.5 s.
		/// </summary>
		public float CalcFinalSkillCold(float cold)
		{
			return Mathf.Max(0f, cold * (1f - fReduceSkillCold / 1000f));
		}

		/// <summary>
		/// Records a bonus under its id ('%' values are percent of the attribute's current value,
		/// others flat). Applied bonuses change the attribute and are taken back on removal; bonuses
		/// the server's attributes already include are only recorded. A known id is replaced.
		/// </summary>
		public void AppendAttrBonus(int refid, EnumAttrType attr, int value, char type, bool apply)
		{
			RemoveAttrBonus(refid);
			Bonus b = new Bonus();
			b.attr = attr;
			b.value = type == '%' ? GetAttribute(attr) * value / 100 : value;
			if (apply)
			{
				b.applied = b.value;
				ChangeAttribute(attr, b.value);
			}
			bonuses.Add(refid, b);
			int total;
			AttrAdditions.TryGetValue(attr, out total);
			AttrAdditions[attr] = total + b.value;
		}

		public void RemoveAttrBonus(int refid)
		{
			Bonus b;
			if (!bonuses.TryGetValue(refid, out b))
				return;
			bonuses.Remove(refid);
			AttrAdditions[b.attr] -= b.value;
			if (b.applied != 0)
				ChangeAttribute(b.attr, -b.applied);
		}

		public void AttachElem(BaseElem elem, uint begin_frameno, DomeUnitCore attacker, SkillHelper skill, Bullet bullet)
		{
			if (elem == null)
				return;
			AttachElem(elem.CreateImplemention(begin_frameno, attacker, Entity, skill, bullet));
		}

		/// <summary>
		/// Attaches every effect of a hit.
		/// </summary>
		public void AttachElem(Hit hit, uint begin_frameno, DomeUnitCore attacker, SkillHelper skill, Bullet bullet)
		{
			if (hit == null || hit.elems == null)
				return;
			foreach (BaseElem elem in hit.elems)
				AttachElem(elem, begin_frameno, attacker, skill, bullet);
		}

		/// <summary>
		/// An effect is refused while another of its respect group runs, and ends the ones of its
		/// squeeze group; group 0 is no group.
		/// </summary>
		public void AttachElem(ElemImplement impl)
		{
			if (impl == null || impl.elem == null)
				return;
			BaseElem data = impl.elem;
			if (data.respect_group != 0 && elems.Exists(e => e.elem.respect_group == data.respect_group))
				return;
			if (data.squeeze_group != 0)
			{
				foreach (ElemImplement e in elems.FindAll(e => e.elem.squeeze_group == data.squeeze_group))
					EndElem(e);
			}
			elems.Add(impl);
			impl.start();
			if (Entity != null && Entity.Draw != null)
				Entity.Draw.ElemModify(impl, true);
		}

		/// <summary>
		/// Runs every effect for delta seconds and ends those that have run out.
		/// </summary>
		public void UpdateElems(float delta)
		{
			foreach (ElemImplement e in elems.ToArray())
			{
				if (!e.update(delta))
					EndElem(e);
			}
		}

		private void EndElem(ElemImplement e)
		{
			elems.Remove(e);
			e.finish();
			if (Entity != null && Entity.Draw != null)
				Entity.Draw.ElemModify(e, false);
		}

		/// <summary>
		/// Death empties hp and ends every effect.
		/// </summary>
		public void PlayDie()
		{
			foreach (ElemImplement e in elems.ToArray())
				EndElem(e);
			SetAttribute(EnumAttrType.iCurrHp, 0);
		}

		public override void Deactivated()
		{
			foreach (ElemImplement e in elems.ToArray())
				EndElem(e);
		}
	}

	/// <summary>
	/// The scene's combat part: runs the effects on every unit each frame.
	/// </summary>
	public class CombatManagerComponent : DomeComponent, DomeInterface, DomeSceneUpdateEvent
	{
		public override void Activated()
		{
			DomeComponentMeta.RegistryObject(this);
		}

		public override void Deactivated()
		{
			DomeComponentMeta.UnRegistryObject(this);
		}

		public void Updated(DomeSceneCore scene)
		{
			foreach (DomeComponentManager unit in new List<DomeComponentManager>(scene.GetAllUnits()))
			{
				if (unit.CombatPart != null)
					unit.CombatPart.UpdateElems(Time.deltaTime);
			}
		}
	}
}

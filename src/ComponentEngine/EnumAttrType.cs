using ComponentEngine;

namespace ComponentEngine
{
	/// <summary>
	/// 属性枚举类
	/// </summary>
	public enum EnumAttrType
	{
		/// <summary>
		/// The i and f prefixes mark integer and floating-point attributes; the ids are fixed
		/// numbers, so existing values must not be renumbered.
		/// </summary>
		iCurrHp = 1,		//当前生命
		iCurEnergy = 2,		//当前能量
		iMaxEnergy = 3,		//最大能量
		iMaxHp = 4,			//最大生命值
		iAttack = 5,		//攻击力
		iDefense = 6,		//防御力
		iPoFang = 7,		//破防(弃用)
		iCrit = 8,			//暴击(弃用)
		iTenacity = 9,		//韧性
		iHit = 10,			//命中
		iDodge = 11,		//闪避
		fMoveSpeed = 12,	//移动速度
		fRecoveryHp = 13,	//生命回复速度
		fRecEnergy = 14,	//能量回复速度
		fAttackRecHp = 15,	//攻击回血比例
		fAttackRecEnergy = 16,//攻击回能比例
		fCritHurtRate = 17, //暴击伤害比例
		fHarmAddRate = 18,	//伤害增加比例
		fHarmRedRate = 19,	//伤害减免比例
		fReduceSkillCold = 20,//技能冷却缩减
		fAttackInterval = 21,//操作间隔
		iZhanliBuchang = 22,
	    fZeroSkillCold = 23,//技能0冷却概率

	    // 需要计算的属性，通过除以一个常数得到
	    iDefenseNeed = 30,
	    /// <summary>
	    /// Derived values, obtained by dividing by a constant rather than stored directly.
	    /// </summary>
	    iCritNeed = 31,
	    iDodgeNeed = 32,

	    iCurrArmor = 33,

	    iMaxArmor = 34,


		// 基础数据，只需要加基础变动，不需要计算
		iBaseHp = 64,		//基础生命
		/// <summary>
		/// Base ids run from 63 to 82 and are not ordered by name: base energy is 63, below base hp
		/// at 64.
		/// </summary>
		iBaseEnergy = 63,		//基础能量
		iBaseAttack = 65,		//攻击力
		iBaseDefense = 66,		//防御力
		iBasePoFang = 67,		//破防
		iBaseCrit = 68,			//暴击
		iBaseTenacity = 69,		//韧性
		iBaseHit = 70,			//命中
		iBaseDodge = 71,		//闪避
		fBaseMoveSpeed = 72,	//移动速度
		fBaseRecoveryHp = 73,	//生命回复
		fBaseRecEnergy = 74,	//能量回复
		fBaseAttackRecHp = 75,	//攻击回血
		fBaseAttackRecEnergy = 76,//攻击回能
		fBaseCritHurtRate = 77,   //暴击伤害
		fBaseHarmAddRate = 78,	//伤害增加
		fBaseHarmRedRate = 79,	//伤害减免
		fBaseReduceSkillCold = 80,//技能冷却缩减
		fBaseAttackInterval = 81,//操作间隔
	    iBaseZhanliBuchang = 82
	}
}

/*
 * Holds what one skill cast needs (skill, caster, target, position, range, cooldown) and turns an
 * effect's two formula entries into numbers scaled by a Military's level or attack. The instance
 * helper passes both formula triples to the static switch.
 */
using UnityEngine;

public class AttackData
{
    public int iSkillId;
    public int iCastId;
    public EActorType castType;
    public Skill currSkill;
    public Vector3 goalPos;
    public MilitaryState targetScript;
    public int iActionIndex;
    public float click_valid_time;
    public int iEquipPos;
    public float fColdTime;
    public byte bigType;
    public float fAttackRange; //技能的攻击范围
    public ETargetType hitType;
    public bool isTargetInAttackRange;//玩家是否在主动攻击怪物循环的距离范围内

    /// <summary>
    /// When ef is null, firvalue and secvalue keep whatever the caller passed in.
    /// </summary>
    protected void ComputeEffectValue(Effect ef, Military military, ref float firvalue, ref float secvalue)
    {
        if (ef == null)
        {
            return;
        }

        firvalue = ComputeEffectValue((int)ef.firFormula, ef.fFirCardinal, ef.fFirVariable, military);
        secvalue = ComputeEffectValue((int)ef.secFormula, ef.fSecCardinal, ef.fSecVariable, military);
    }

    /// <summary>
    /// Each result is linear in level or attack: formula 0 with bas 10, change 2 and iLevel 5 gives
    /// 10 + 2 * 5 = 20. Unlisted formulas yield 0, and militaryData is read only for formulas 0, 1,
    /// 5 and 14.
    /// </summary>
    public static float ComputeEffectValue(int formula, float bas, float change, Military militaryData)
    {
        switch (formula)
        {
            case 0:
                return bas + change * militaryData.iLevel;
            case 1:
            case 5:
                return bas + change * militaryData.iAttack;
            case 14:
                return bas + change * militaryData.iLevel;
            case 8:
                return 0;
            case 9:
                return 0;
        }
        return 0;
    }
}

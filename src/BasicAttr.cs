/// <summary>
/// Plain bag of combat and movement stats: health, energy, attack, defense, hit, dodge, crit and
/// their thresholds, plus ranges and speed. It can be seeded from a born-sync message, which fills
/// only level and the alert and chase ranges, or copied field by field from another instance.
/// </summary>
public class BasicAttr
{
    public int iMaxHP;
    public int iCurHP;
    public int iRecHP;
    public float fAttackRecHp;
    public int iMaxEnergy;
    public int iCurEnergy;
    public int iRecEnergy;
    public int iAttackRecEnergy;
    public int iAttack;
    public int iDefense;
    public int iPoFang;
    public int iHit;
    public int iDodge;
    public int iCrit;
    public int iTenacity;
    public float fCritHurtRate;
    public float fReduceSkillCold;
    public float fHarmAddRate;
    public float fHarmRedRate;
    public int iDodgeNeed;
    public int iCritNeed;
    public int iDefenseNeed;
    public float fAttackRange;
    public float fAttackInterval;

    public int iLevel;
    public float fAlertRange;
    public float fChaseRange;
    public float fBaseSpeed;
    public float fCurrSpeed;

    public float fSpeedAdd;
    public float fSpeedReduce;

    public BasicAttr()
    {

    }

    /// <summary>
    /// A null state leaves every field at its default of zero.
    /// </summary>
    public BasicAttr(MilitaryBornSync state)
    {
        if (state == null)
        {
            return;
        }

        iLevel = state.iLevel;
        fAlertRange = state.fAlbertRange;
        fChaseRange = state.fChaseRange;
    }

    /// <summary>
    /// Copies from at into attr and does nothing if either is null. Current HP and energy,
    /// tenacity, attack range, the crit-hurt, harm and skill-cold rates, the attack-recovery values
    /// and the speed modifiers are not copied, so attr keeps its own.
    /// </summary>
    public static void Copy(BasicAttr attr, BasicAttr at)
    {
        if (attr == null || at == null)
            return;

        attr.iLevel = at.iLevel;
        attr.iMaxHP = at.iMaxHP;
        attr.iMaxEnergy = at.iMaxEnergy;
        attr.fBaseSpeed = at.fBaseSpeed;
        attr.fCurrSpeed = at.fCurrSpeed;
        attr.iRecHP = at.iRecHP;
        attr.iRecEnergy = at.iRecEnergy;
        attr.iAttack = at.iAttack;
        attr.iDefense = at.iDefense;
        attr.fAttackInterval = at.fAttackInterval;
        attr.iPoFang = at.iPoFang;

        attr.iHit = at.iHit;
        attr.iDodge = at.iDodge;
        attr.iCrit = at.iCrit;
        attr.iDefenseNeed = at.iDefenseNeed;
        attr.iCritNeed = at.iCritNeed;
        attr.iDodgeNeed = at.iDodgeNeed;
        attr.fAlertRange = at.fAlertRange;
        attr.fChaseRange = at.fChaseRange;
    }
}

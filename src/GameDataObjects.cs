/*
 * Mechanic keeps status effects as bit flags in one int mask and offers static tests on that mask:
 * whether a unit may use a skill type, may move, or has a steal interrupted, and which immunity
 * applies to an attack. The tests are stateless and can be called in any order, and IsImmuneAttack
 * builds its result from IsInvincible, IsMagicImmune and IsPhysicalImmune. Military is a plain
 * data holder for a unit's combat stats, appearance, camp and spawn placement, with one
 * constructor that copies spawn fields from a MilitaryBornSync message.
 */
using UnityEngine;
using ComponentEngine;

public class Mechanic
{
    //以下属性最高的优先级，优先级相互，哪个最先触发则哪个生效
    public const int MECHANIC_NONE = 0x00000000;
    public const int MECHANIC_DINGSHEN = 0x00000001;	//定身
    public const int MECHANIC_JIAOXIE = 0x00000002;		//缴械
    public const int MECHANIC_CHENMO = 0x00000004;		//沉默
    public const int MECHANIC_WUMIAN = 0x00000008;		//物免
    public const int MECHANIC_MOMIAN = 0x00000010;		//魔免
    public const int MECHANIC_HUNSHUI = 0x00000020;		//昏睡
    public const int MECHANIC_JINMO = 0x00000040;		//禁魔

    //是否能使用魔法攻击.
    public static bool IsCanAct( int curMechanic, byte skillType )
    {
        // Starts true and ANDs in one "flag not set" test per step, so any single blocking bit
        // makes the result false; for example mask 0x04 blocks MAIN_SKILL and ASSIST_SKILL but
        // still lets PHYSICS_SKILL through.
        bool condition = true;

        //如果是使用魔法攻击则判断沉默及睡眠
        if( skillType == (byte)EUseMagicWeaponSkillResult.MAIN_SKILL
            || skillType == (byte)EUseMagicWeaponSkillResult.ASSIST_SKILL )
        {
            condition = condition && ( MECHANIC_HUNSHUI & curMechanic ) == 0;
            condition = condition && ( MECHANIC_CHENMO & curMechanic ) == 0;
        }
        else	//其他情况状态，走这
        {
            // Every non-magic skill type is blocked by MECHANIC_HUNSHUI or MECHANIC_JIAOXIE, while
            // MECHANIC_CHENMO is not tested on this branch.
            condition = condition && ( MECHANIC_HUNSHUI & curMechanic ) == 0;
            condition = condition && ( MECHANIC_JIAOXIE & curMechanic ) == 0; //不处于缴械状态			
            if( skillType == (byte)EUseMagicWeaponSkillResult.PHYSICS_SKILL
                || skillType == (byte)EUseMagicWeaponSkillResult.FORM_SKILL )
            {
                // Only PHYSICS_SKILL and FORM_SKILL are stopped by MECHANIC_DINGSHEN; other
                // non-magic types still pass with that bit set.
                condition = condition && ( MECHANIC_DINGSHEN & curMechanic ) == 0;
            }
        }
        return condition;
    }

    //是否能打断偷取
    public static bool IsInterruptSteal( int curMechanic )
    {
        // Starts false and ORs in each test, so the result is true when any of the three bits is
        // set, and a zero mask gives false.
        bool condition = false;
        condition = condition || ( MECHANIC_DINGSHEN & curMechanic ) != 0; //处于定身状态
        condition = condition || ( MECHANIC_CHENMO & curMechanic ) != 0;
        condition = condition || ( MECHANIC_HUNSHUI & curMechanic ) != 0;

        return condition;
    }

    public static bool IsCanMove( int curMechanic )
    {
        // Movement depends only on MECHANIC_HUNSHUI and MECHANIC_DINGSHEN; other bits such as
        // MECHANIC_JIAOXIE or MECHANIC_CHENMO leave it allowed.
        bool condition = true;
        condition = condition && ( MECHANIC_HUNSHUI & curMechanic ) == 0; //不睡眠
        condition = condition && ( MECHANIC_DINGSHEN & curMechanic ) == 0; //不处于定身状态

        return condition;
    }

    //是否物理免疫
    public static bool IsPhysicalImmune( int curMechanic )
    {
        // The AND yields either 0 or the flag's own positive value, so the "> 0" comparison is a
        // plain set-bit test.
        if( ( MECHANIC_WUMIAN & curMechanic ) > 0 )
            return true;
        return false;
    }

    //是否魔法免疫
    public static bool IsMagicImmune( int curMechanic )
    {
        if( ( MECHANIC_MOMIAN & curMechanic ) > 0 )
            return true;
        return false;
    }

    //是否禁魔
    public static bool IsForbiddenSkill( int curMechanic )
    {
        if( ( MECHANIC_JINMO & curMechanic ) > 0 )
            return true;
        return false;
    }
    //无敌状态
    public static bool IsInvincible( int curMechanic )
    {
        // Both immunity bits must be set together; for example mask 0x18 gives true, while 0x10 or
        // 0x08 alone gives false.
        bool bCondition = ( MECHANIC_MOMIAN & curMechanic ) > MECHANIC_NONE;
        bCondition &= ( MECHANIC_WUMIAN & curMechanic ) > MECHANIC_NONE;

        return bCondition;
    }
    //是否免疫伤害
    public static int IsImmuneAttack( int curMechanic, bool isMagicAttack )
    {
        // The return value is a code, not a bool: 100 when invincible, 50 for a magic attack under
        // magic immunity, 1 for a physical attack under physical immunity, -1 otherwise.
        // Invincibility is checked first, so it wins for either attack kind. Example: mask 0x08
        // with isMagicAttack true returns -1, because only the physical bit is set.
        if( IsInvincible( curMechanic ) == true )
        {
            return 100;
        }
        if( isMagicAttack )
        {
            if( IsMagicImmune( curMechanic ) )
            {
                return 50;
            }
        }
        else
        {
            if( IsPhysicalImmune( curMechanic ) )
            {
                return 1;
            }
        }
        return -1;
    }
}

// 军团基类
public class Military : BaseObject
{
    public long lActorId;
    public int iMaxHp;
    public int iCurrHp;
    public int iRecoveryHp;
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
    public float fMoveSpeed;
    public float fBaseSpeed;
    public float fSpeedAdd;
    public float fSpeedReduce;
    public float fCritHurtRate;
    public float fReduceSkillCold;
    public float fHarmAddRate;
    public float fHarmRedRate;
    public int iDodgeNeed;
    public int iCritNeed;
    public int iDefenseNeed;
    public float fBaseAttackRange;
    public float fAttackRange;
    public float fBaseAttackInterval;
    public float fAttackInterval;

    /// <summary>
    /// These defaults apply to the parameterless constructor; the MilitaryBornSync constructor
    /// overwrites all four.
    /// </summary>
    public float fSize = 1.0f; // 外表大小(模型整体)
    public float fFigureRadius = 0.5f; // 圆柱体的半径, 头顶位置
    public float fRealScale = 1.0f;
    public float fVisualScale = 1.0f;
    public EUnitType bigType;
    public byte bSmallType;
    public int bProfession;
    public string strModel;
    public int iLevel;
    public string strName;
    public string strIcon;
    public Texture2D texPhoto;
    public string eventName;
    public int iBornCamp;
    public int iCamp;
    public bool isInSafeZone;
    public float fAlbertRange;
    public float fChaseRange;

    public string strSkinTex;

    public Vector3 dir;
    public Vector3 bornPos;
    public Vector3[] patrols;
    public int[] skills;

    public Military()
    {
    }

    /// <summary>
    /// Copies identity, appearance, camp, ranges and spawn placement from the message. The combat
    /// stats (HP, energy, attack, defence, speeds, intervals) and iBornCamp are not set here and
    /// keep their defaults. patrols and skills are arrays, so the new object shares the same array
    /// instances as the message.
    /// </summary>
    public Military(MilitaryBornSync state)
    {
        id = state.id;
        strName = state.strName;
        strModel = state.strModelName;
        bigType = state.bigType;
        bSmallType = (byte)state.smallType;
        iLevel = state.iLevel;
        bProfession = state.bProfession;
        strIcon = state.strIcon;
        eventName = state.eventName;
        iCamp = state.iCamp;
        fAlbertRange = state.fAlbertRange;
        fSize = state.fSize;
        fFigureRadius = state.fFigureRadius;
        fRealScale = state.fRealScale;
        fVisualScale = state.fVisualScale;
        fChaseRange = state.fChaseRange;
        strSkinTex = state.strSkinTex;
        dir = state.bornDir;
        bornPos = state.bornPos;
        patrols = state.patrols;
        skills = state.skills;
    }
}

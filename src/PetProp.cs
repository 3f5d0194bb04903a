/*
 * Describes an item used on a pet. For aptitude items, ModifyUseTime reads one pet aptitude,
 * chosen by affectAptitudeType, and caches its remaining uses, ratio and current value. The
 * AffectAptitude setter clamps the index into the name table and stores the matching label. The
 * HaveCount setter clamps negatives to 0 and picks color code 7 or 1.
 */
using UnityEngine;

/// <summary>
/// 宠物道具
/// </summary>
public class PetProp
{
    public int iGoods;
    /// <summary>
    /// 道具名称
    /// </summary>
    public string strName;

    /// <summary>
    /// 图标
    /// </summary>
    public string strIcon;

    /// <summary>
    /// 需要数量(transfer使用)
    /// </summary>
    public int iNeedCount = 1;

    /// <summary>
    /// 使用的数量(prop使用)
    /// </summary>
    public int iUseCount = -1;

    /// <summary>
    /// 作用值
    /// </summary>
    public int iAffectValue;

    /// <summary>
    /// 作用类型
    /// </summary>
    private EPetAttribute iAffectType;

    /// <summary>
    /// Writing this field directly skips the clamp in AffectAptitude and leaves strAffectAptitude
    /// unchanged.
    /// </summary>
    public byte affectAptitudeType;
    public float fAptitudeRatio;
    public string strAffectAptitude;

    /// <summary>
    /// Index order is 0 power, 1 defense, 2 physique, 3 agility, 4 savvy, the same as the switch in
    /// Pet.SetAptitude. Other values leave all three results unchanged.
    /// </summary>
    public void ModifyUseTime(Pet pet)
    {
        if (pet == null || iAffectType != EPetAttribute.EAptitude)
            return;
        switch (affectAptitudeType)
        {
            case 0:
                // With iUseCount 5 and iAddPowerTime 2 this gives 3; with iAddPowerTime 7 it gives
                // -2, which the clamp below turns into 0.
                iSurUseTime = iUseCount - pet.iAddPowerTime;
                fAptitudeRatio = (float)pet.iPowerAptitude / (float)pet.iMaxPowerAptitude;
                iCurrAptitudeValue = pet.iPowerAptitude;
                break;
            case 1:
                iSurUseTime = iUseCount - pet.iAddDefenseTime;
                fAptitudeRatio = (float)pet.iDefenseAptitude / (float)pet.iMaxDefenseAptitude;
                iCurrAptitudeValue = pet.iDefenseAptitude;
                break;
            case 2:
                iSurUseTime = iUseCount - pet.iAddPhysiqueTime;
                fAptitudeRatio = (float)pet.iPhysiqueAptitude / (float)pet.iMaxPhysiqueAptitude;
                iCurrAptitudeValue = pet.iPhysiqueAptitude;
                break;
            case 3:
                iSurUseTime = iUseCount - pet.iAddAgilityTime;
                fAptitudeRatio = (float)pet.iAgilityAptitude / (float)pet.iMaxAgilityAptitude;
                iCurrAptitudeValue = pet.iAgilityAptitude;
                break;
            case 4:
                iSurUseTime = iUseCount - pet.iAddSavvyTime;
                fAptitudeRatio = (float)pet.iSavvyAptitude / (float)pet.iMaxSavvyAptitude;
                iCurrAptitudeValue = pet.iSavvyAptitude;
                break;
        }
        if (iSurUseTime < 0)
            iSurUseTime = 0;
    }
    /// <summary>
    /// Order must match the index in ModifyUseTime.
    /// </summary>
    private static string[] APTITUDE_NAME={
                S._("攻击资质"),
                S._("防御资质"),
                S._("体质资质"),
                S._("敏捷资质"),
                S._("成长值")
        };

    public EPetAttribute AffectType
    {
        set
        {
            iAffectType = value;
        }
        get
        {
            return iAffectType;
        }
    }

    /// <summary>
    /// 影响资质的属性
    /// </summary>
    public byte AffectAptitude
    {
        set
        {
            affectAptitudeType = value;
            // A byte cannot be negative, so only the upper end is clamped: 9 becomes 4, the last
            // entry.
            if (affectAptitudeType > APTITUDE_NAME.Length - 1)
            {
                affectAptitudeType = (byte)(APTITUDE_NAME.Length - 1);
            }
            strAffectAptitude = APTITUDE_NAME[(int)affectAptitudeType];
        }
        get
        {
            return affectAptitudeType;
        }
    }

    /// <summary>
    /// 当前资质值
    /// </summary>
    public int iCurrAptitudeValue;

    /// <summary>
    /// 图标图片
    /// </summary>
    public Texture2D icon;

    /// <summary>
    /// 背包中剩余数量
    /// </summary>
    private int iHaveCount;
    public int HaveCount
    {
        set
        {
            iHaveCount = value;
            if (iHaveCount < 0) iHaveCount = 0;
            // The zero check marks an empty stack even when iNeedCount is 0 or less. With need 1,
            // have 0 gives 7 and have 2 gives 1. The color is computed only on set, so changing
            // iNeedCount afterwards does not update it.
            if (iHaveCount < iNeedCount || iHaveCount == 0)
            {
                iCountColor = 7;
            }
            else
            {
                iCountColor = 1;
            }
        }
        get
        {
            return iHaveCount;
        }
    }
  
  
    public int iCountColor;
  
    /// <summary>
    /// 品质
    /// </summary>
    public int iQuality;

    /// <summary>
    /// Written only by ModifyUseTime, which leaves it at 0 or above.
    /// </summary>
    public int iSurUseTime;
};

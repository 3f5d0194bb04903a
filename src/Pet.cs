using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 宠物
/// </summary>
public class Pet
{
    /// <summary>
    /// 宠物实际Id
    /// </summary>
    public int iRealId;
    /// <summary>
    /// 宠物模板id
    /// </summary>
    public int iTemplateId;
    /// <summary>
    /// 宠物名字
    /// </summary>
    public string strName;

    /// <summary>
    /// 宠物头像图标
    /// </summary> 
    public string strIcon;

    /// <summary>
    ///宠物头像图标图片
    /// </summary> 
    public Texture2D icon;

    /// <summary>
    /// 模型
    /// </summary>
    public string strModel;

    /// <summary>
    /// 移动速度
    /// </summary>
    public float fMoveSpeed;

    /// <summary>
    /// 战斗力
    /// </summary>
    public int iFighting;

    /// <summary>
    /// 体资质
    /// </summary>
    public int iPhysiqueAptitude;

    /// <summary>
    /// 力资质
    /// </summary>
    public int iPowerAptitude;

    /// <summary>
    /// 防资质
    /// </summary>
    public int iDefenseAptitude;

    /// <summary>
    /// 敏资质
    /// </summary>
    public int iAgilityAptitude;

    /// <summary>
    /// 最低体资质
    /// </summary>
    public int iMinPhysiqueAptitude;

    /// <summary>
    /// 最低力资质
    /// </summary>
    public int iMinPowerAptitude;

    /// <summary>
    /// 最低防资质
    /// </summary>
    public int iMinDefenseAptitude;

    /// <summary>
    /// 最低敏资质
    /// </summary>
    public int iMinAgilityAptitude;

    /// <summary>
    /// 最高体资质
    /// </summary>
    public int iMaxPhysiqueAptitude;

    /// <summary>
    /// 最高力资质
    /// </summary>
    public int iMaxPowerAptitude;

    /// <summary>
    /// 最高防资质
    /// </summary>
    public int iMaxDefenseAptitude;

    /// <summary>
    /// 最高敏资质
    /// </summary>
    public int iMaxAgilityAptitude;

    /// <summary>
    /// 悟资质
    /// </summary>
    public int iSavvyAptitude;

    /// <summary>
    /// 最高悟资质
    /// </summary>
    public int iMaxSavvyAptitude;

    /// <summary>
    /// 最低悟资质
    /// </summary>
    public int iMinSavvyAptitude;

    /// <summary>
    /// 悟资质比例
    /// </summary>
    public float fSavvyAptitudeRatio;

    /// <summary>
    /// 体资质比例
    /// </summary>
    public float fPhysiqueAptitudeRatio;

    /// <summary>
    /// 力资质比例
    /// </summary>
    public float fPowerAptitudeRatio;

    /// <summary>
    /// 防资质比例
    /// </summary>
    public float fDefenseAptitudeRatio;

    /// <summary>
    /// 敏资质比例
    /// </summary>
    public float fAgilityAptitudeRatio;

    /// <summary>
    /// 经验上涨比例 用于人物面板下方的宠物信息
    /// </summary>
    public float fExpRatio;

    /// <summary>
    /// 体资质已经使用了多少次资质提升药水
    /// </summary>
    public int iAddPhysiqueTime;

    /// <summary>
    /// 力资质已经使用了多少次资质提升药水
    /// </summary>
    public int iAddPowerTime;

    /// <summary>
    /// 防资质已经使用了多少次资质提升药水
    /// </summary>
    public int iAddDefenseTime;

    /// <summary>
    /// 敏资质已经使用了多少次资质提升药水
    /// </summary>
    public int iAddAgilityTime;

    /// <summary>
    /// 悟资质已经使用了多少次资质提升药水
    /// </summary>
    public int iAddSavvyTime;

    /// <summary>
    /// 生命
    /// </summary>
    public int iLife;

    /// <summary>
    /// 最大生命
    /// </summary>
    public int iMaxLife;

    /// <summary>
    /// 补充生命的价格（点数）
    /// </summary>
    public int iFullLifeCostType;

    /// <summary>
    /// 补充生命的价格（数值）
    /// </summary>
    public int iFullLifeCostValue;

    /// <summary>
    /// 生命比例 用于描述宠物生命值
    /// </summary>
    public float fLifeRatio;

    /// <summary>
    /// 宠物等级
    /// </summary>
    public int iLevel;

    /// <summary>
    /// 当前经验值
    /// </summary>
    public int iCurExpe;

    /// <summary>
    /// 升级所需经验
    /// </summary>
    public int iUpdateExpe;

    /// <summary>
    /// 战斗模式最大HP
    /// </summary>
    public int iMaxHP;

    /// <summary>
    /// 最大HP回复值
    /// </summary>
    public int iRecoveryHP;

    /// <summary>
    /// 战斗模式最大气力值
    /// </summary>
    public int iMaxEnergy;

    /// <summary>
    /// 气力值回复值
    /// </summary>
    public int iRecoveryEnergy;

    /// <summary>
    /// 攻击
    /// </summary>
    public int iAttack;

    /// <summary>
    /// 防御
    /// </summary>
    public int iDefense;

    /// <summary>
    /// 破防
    /// </summary>
    public int iPoFang;

    /// <summary>
    /// 命中
    /// </summary>
    public int iHit;

    /// <summary>
    /// 闪避
    /// </summary>
    public int iDodge;

    /// <summary>
    /// 暴击
    /// </summary>
    public int iCrit;

    /// <summary>
    /// 韧性
    /// </summary>
    public int iTenacity;

    /// <summary>
    /// 实际最大hp
    /// </summary>
    public int iRealMaxHP;

    /// <summary>
    /// 实际最大精力值
    /// </summary>
    public int iRealMaxEnergy;

    /// <summary>
    /// 实际攻击值
    /// </summary>
    public int iRealAttack;

    /// <summary>
    /// 实际防御值
    /// </summary>
    public int iRealDefense;

    /// <summary>
    /// 实际破防值
    /// </summary>
    public int iRealPoFang;

    /// <summary>
    /// 实际命中值
    /// </summary>
    public int iRealHit;

    /// <summary>
    /// 实际闪避值
    /// </summary>
    public int iRealDodge;

    /// <summary>
    /// 实际暴击值
    /// </summary>
    public int iRealCrit;

    /// <summary>
    /// 实际韧性值
    /// </summary>
    public int iRealTenacity;

    /// <summary>
    /// 宠物战力
    /// </summary>
    public int iPetZhanLi;

    /// <summary>
    /// 宠物评测等级(default=0)
    /// 宠物评测等级:1.巨龙级 2.狼王级 3.猎鹰级 4.剑灵级 5.圣骑级
    ///         6.幽灵级 7.战士级 8.孤鹰级 9.虎头级 10.狗血级
    /// 如果为二级库的宠物, 则=-1
    /// </summary>
    public int iScoreLevel;

    /// <summary>
    /// 宠物评测图标
    /// </summary>
    public string strScoreIcon;

    /// <summary>
    /// 宠物评测星星(异于strAptitude)
    /// </summary>
    public Texture2D texScoreIcon;

    /// <summary>
    /// 最大激活技能数量(剩余可激活数量)
    /// </summary>
    public int iMaxActiveSkillsCount;

    /// <summary>
    /// 宠物的肤色
    /// </summary>
    public Color skinColor;

    /// <summary>
    /// 宠物在模型显示场景中的缩放
    /// </summary>
    public float fScale = 1;

    /// <summary>
    /// 宠物在模型显示场景中的Y轴坐标
    /// </summary>
    public float fPosY;
    public float fPosZ;

    /// <summary>
    /// 宠物在模型显示场景中的旋转角度
    /// </summary>
    public float fRotY = 50;

    /// <summary>
    /// 宠物是否处于战斗状态，是指显示宠物是否需要将main所传的参数display=true
    /// </summary>
    public bool isBattleState;

    /// <summary>
    /// 宠物是否处于战斗中
    /// </summary>
    public bool isInBattle;

    /// <summary>
    /// 宠物是否是普通宠物
    /// </summary>
    public bool isNormalPet;

    public bool isLightUp;

    /// <summary>
    /// 宠物的所有技能
    /// </summary>
    public List<PetSkill> skills;

    /// <summary>
    /// 宠物的激发技能
    /// </summary>
    public List<PetSkill> activeSkills;

    /// <summary>
    /// 宠物的被动技能
    /// </summary>
    public List<PetSkill> passivitySkills;

    /// <summary>
    /// 用于显示宠物模型所创建的gameobj
    /// </summary>
    public GameObject modelShow;

    /// <summary>
    /// 洗练资质药水的大类和小类
    /// </summary>
    public PetProp resetAptitudeGoods;

    /// <summary>
    /// 洗练技能药水的大类和小类
    /// </summary>
    public PetProp resetSkillGoods;

    /// <summary>
    /// 宠物是否被锁定
    /// </summary>
    public bool isLocked;

    /// <summary>
    /// 计算宠物战斗力
    /// </summary>
    public void CalculateZhanLi()
    {
        // Reset first, because every line below adds to the total; leaving the old value would sum
        // twice.
        iPetZhanLi = 0;

        // The first argument picks the attribute kind scored by the equipment manager, 4 through
        // 11, one per real stat, so the pet rating uses the same scale as equipment.
        iPetZhanLi += Control.equipmentManager.CalCulateAttrScore(4, iRealMaxHP);
        iPetZhanLi += Control.equipmentManager.CalCulateAttrScore(5, iRealAttack);
        iPetZhanLi += Control.equipmentManager.CalCulateAttrScore(6, iRealDefense);
        iPetZhanLi += Control.equipmentManager.CalCulateAttrScore(7, iRealPoFang);
        iPetZhanLi += Control.equipmentManager.CalCulateAttrScore(8, iRealCrit);
        iPetZhanLi += Control.equipmentManager.CalCulateAttrScore(9, iRealTenacity);
        iPetZhanLi += Control.equipmentManager.CalCulateAttrScore(10, iRealHit);
        iPetZhanLi += Control.equipmentManager.CalCulateAttrScore(11, iRealDodge);

        //评分需要重新计算
        this.CalculateScore();

    }

    /// <summary>
    /// 获取或计算宠物评分
    /// </summary>
    private void CalculateScore()
    {
        //释放现有评分资源
        if (texScoreIcon != null && strScoreIcon != null)
        {
            Resource.FreeIcon(strScoreIcon);
        }
        texScoreIcon = null;
        strScoreIcon = null;
        iScoreLevel = 0;

        // The score table loads lazily; if loading still leaves it null, the pet keeps level 0 and
        // no icon.
        if (PetManager.listScoreInfo == null)//评分表不存在
        {
            PlayerManager.petManager.InitPetScoreTable();
        }
        if (PetManager.listScoreInfo != null)
        {
            // Average of the five aptitudes, divided by 1000. E.g. aptitudes of 1200, 1100, 1000,
            // 900 and 800 sum to 5000, giving 5000 / 1000 / 5 = 1.0.
            float fApt = (float)(this.iPhysiqueAptitude + this.iPowerAptitude + this.iDefenseAptitude + this.iAgilityAptitude + this.iSavvyAptitude) / 1000.0F / (float)5;
            for (int i = 0; i < PetManager.listScoreInfo.Count; i++)
            {
                if (PetManager.listScoreInfo[i] == null)
                    continue;
                // Ranges are open below and closed above, so a value equal to fMinScore belongs to
                // the tier below. The first match wins, and with no match the level stays 0.
                if ((PetManager.listScoreInfo[i].fMinScore < fApt)
                    && (PetManager.listScoreInfo[i].fMaxScore >= fApt))
                {
                    this.strScoreIcon = PetManager.listScoreInfo[i].strIcon;
                    this.iScoreLevel = (int)PetManager.listScoreInfo[i].iLevel;
                    break;
                }
            }
            if (strScoreIcon != null)
            {
                this.texScoreIcon = Resource.GetIcon(this.strScoreIcon, 1, 1, false, false);
            }

        }
    }

    /// <summary>
    /// type 0 = power, 1 = defense, 2 = physique, 3 = agility, 4 = savvy; other values change
    /// nothing. A useTime of -1 keeps the stored potion count, and the ratio is 0 whenever the
    /// current value or max is 0, so there is no division by zero.
    /// </summary>
    public void SetAptitude(byte type, int curr, int min, int max, int useTime)
    {
        switch (type)
        {
            case 0:
                this.iMinPowerAptitude = min;
                this.iMaxPowerAptitude = max;
                this.iPowerAptitude = curr;
                if ((this.iPowerAptitude == 0) || (this.iMaxPowerAptitude == 0))
                {
                    this.fPowerAptitudeRatio = 0;
                }
                else
                {
                    // E.g. current 800 with a max of 1000 gives a ratio of 0.8.
                    this.fPowerAptitudeRatio = (float)this.iPowerAptitude / this.iMaxPowerAptitude;
                }
                if (useTime != -1)
                    this.iAddPowerTime = useTime;
                break;
            case 1:
                this.iMinDefenseAptitude = min;
                this.iDefenseAptitude = curr;
                this.iMaxDefenseAptitude = max;
                if ((this.iDefenseAptitude == 0) || (this.iMaxDefenseAptitude == 0))
                {
                    this.fDefenseAptitudeRatio = 0;
                }
                else
                {
                    this.fDefenseAptitudeRatio = (float)this.iDefenseAptitude / this.iMaxDefenseAptitude;
                }
                if (useTime != -1)
                    this.iAddDefenseTime = useTime;
                break;
            case 2:
                this.iMinPhysiqueAptitude = min;
                this.iPhysiqueAptitude = curr;
                this.iMaxPhysiqueAptitude = max;
                if ((this.iPhysiqueAptitude == 0) || (this.iMaxPhysiqueAptitude == 0))
                {
                    this.fPhysiqueAptitudeRatio = 0;
                }
                else
                {
                    this.fPhysiqueAptitudeRatio = (float)this.iPhysiqueAptitude / this.iMaxPhysiqueAptitude;
                }
                if (useTime != -1)
                    this.iAddPhysiqueTime = useTime;
                break;
            case 3:
                this.iMinAgilityAptitude = min;
                this.iAgilityAptitude = curr;
                this.iMaxAgilityAptitude = max;
                if ((this.iAgilityAptitude == 0) || (this.iMaxAgilityAptitude == 0))
                {
                    this.fAgilityAptitudeRatio = 0;
                }
                else
                {
                    this.fAgilityAptitudeRatio = (float)this.iAgilityAptitude / this.iMaxAgilityAptitude;
                }
                if (useTime != -1)
                    this.iAddAgilityTime = useTime;
                break;
            case 4:
                this.iMinSavvyAptitude = min;
                this.iSavvyAptitude = curr;
                this.iMaxSavvyAptitude = max;
                if ((this.iSavvyAptitude == 0) || (this.iMaxSavvyAptitude == 0))
                {
                    this.fSavvyAptitudeRatio = 0;
                }
                else
                {
                    this.fSavvyAptitudeRatio = (float)this.iSavvyAptitude / this.iMaxSavvyAptitude;
                }
                if (useTime != -1)
                    this.iAddSavvyTime = useTime;
                break;
        }
    }
};

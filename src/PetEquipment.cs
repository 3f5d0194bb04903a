using UnityEngine;

/// <summary>
/// 宠物装备
/// </summary>
public class PetEquipment
{
    /// <summary>
    /// 当前可强化级别是否满足
    /// </summary>
    public bool canLevelUp;

    /// <summary>
    /// 强化属性数
    /// </summary>
    public const int MAX_UP_PROP = 4;

    /// <summary>
    /// 类型
    /// </summary>
    public int iType;

    /// <summary>
    /// 名称
    /// </summary>
    public string strName;

    /// <summary>
    /// 图标
    /// </summary>
    public string strIcon;

    /// <summary>
    /// 强化等级 
    /// </summary>
    public int iLevel;

    /// <summary>
    /// 下一级别
    /// </summary>
    public int iNextLevel;

    /// <summary>
    /// 资质加成图标图片
    /// </summary>
    public Texture2D icon;
    #region 当前可强化装备等级
    /// <summary>
    /// 当前强化属性名称[0..1]
    /// </summary>
    public byte[] currAffectAttr;

    /// <summary>
    /// 当前强化加成值[0..1]
    /// </summary>
    public int[] currAffectValue;
    #endregion
    #region 下一级强化装备等级
    /// <summary>
    /// 下一强化属性名称[0..1]
    /// </summary>
    public byte[] nextAffectAttr;

    /// <summary>
    /// 下一强化加成值[0..1]
    /// </summary>
    public int[] nextAffectValue;
    #endregion

    /// <summary>
    /// 当前强化属性名称[0..1]
    /// </summary>
    public string strCurrAffect;

    /// <summary>
    /// 下一强化属性名称[0..1]
    /// </summary>
    public string strNextAffect;


    /// <summary>
    /// 强化所需道具
    /// </summary>
    public LevelUpProp[] upProps;

    /// <summary>
    /// 强化需要玩家等级
    /// </summary>
    public int needPlayerLevel;

    /// <summary>
    /// 玩家等级不满足描述颜色
    /// </summary>
    public string needPlayerLevelColor;

    /// <summary>
    /// 强化所需道具
    /// </summary>
    public class LevelUpProp
    {
        /// <summary>
        /// 道具名称
        /// </summary>
        public string strName;

        /// <summary>
        /// 图标
        /// </summary>
        public string strIcon;

        /// <summary>
        /// 道具ID
        /// </summary>
        public int iProp;

        /// <summary>
        /// 图标图片
        /// </summary>
        public Texture2D icon;

        /// <summary>
        /// 需要数量
        /// </summary>
        public int iNeedCount;

        /// <summary>
        /// 背包剩余数量
        /// </summary>
        private int iHaveCount;

        public int HaveCount
        {
            set
            {
                iHaveCount = value;
                if (iHaveCount < 0) iHaveCount = 0;
                // Unlike PetProp, a count of 0 shows as enough when iNeedCount is 0 or less.
                if (iHaveCount < iNeedCount)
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
    };
};

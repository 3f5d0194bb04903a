/*
 * Holds the game's static lookup tables: each maps a numeric code to localized display text, for
 * professions, camps, attribute names, item categories and sub-categories, binding state, quality,
 * equipment and fashion slots, and currencies. Most tables come in pairs: a str* dictionary from
 * code to text and an i* dictionary that maps the same codes to themselves. Constructing an
 * EnumManager runs InitData, which replaces every static dictionary with a freshly filled one, so
 * the dictionaries stay null until the first instance exists. GetAttrString and GetFightAttrString
 * turn an integer attribute value into display text, scaling it by type and optionally adding the
 * localized name and Unity rich-text color tags.
 */
using System.Collections.Generic;
using UnityEngine;
using ComponentEngine;

public class EnumManager
{
    /// <summary>
    /// Camp names by index (0 none, 1 and 2 the two camps). S._ runs once, when the static field
    /// initializers run, so InitData does not rebuild this array the way it rebuilds the
    /// dictionaries.
    /// </summary>
    public static string[] strEnumCamp = new string[]
	{
        S._("无"),
		S._("黑暗阵营"),
		S._("光明阵营")
	};
    /// <summary>
    /// Key 0 is the "all" entry and keys 1 to 6 are professions; filled by InitEnumProfessor.
    /// </summary>
    public static Dictionary<int, string> strEnumProfessor;

    /// <summary>
    /// Keyed by (int)EnumAttrType. GetAttrString reads it to add the attribute's name, so InitData
    /// must have run before a name is requested.
    /// </summary>
    public static Dictionary<int, string> strEnumAttrName;

    public static int[] iEnumPackage = new int[]
	{
		0,
		1,
		2
	};

    // 物品4大类型
    public static Dictionary<int, string> strEnumPropsBigType;

    //物品4大类型
    public static Dictionary<int, int> iEnumPropsBigType;

    #region 道具子类
    /// <summary>
    /// Prop sub-category code to label, 0 being "all"; the i* partner below maps each of 0 to 7 to
    /// itself.
    /// </summary>
    public static Dictionary<int, string> strEnumDaoJuSecondType;

    public static Dictionary<int, int> iEnumDaoJuSecondType;
    #endregion

    #region 宠物子类
    /// <summary>
    /// Pet-item sub-category labels for codes 0 to 7, where 7 is the "unknown" entry.
    /// </summary>
    public static Dictionary<int, string> strEnumPetThirdType;

    public static Dictionary<int, int> iEnumPetThirdType;
    #endregion

    #region 宝石子类
    /// <summary>
    /// Gem sub-category labels for codes 0 to 3.
    /// </summary>
    public static Dictionary<int, string> strEnumBaoShiSecondType;

    public static Dictionary<int, int> iEnumBaoShiSecondType;
    #endregion

    #region 消耗子类
    /// <summary>
    /// Consumable sub-category labels for codes 0 to 11.
    /// </summary>
    public static Dictionary<int, string> strEnumXiaoHaoSecondType;

    public static Dictionary<int, int> iEnumXiaoHaoSecondType;
    #endregion

    #region 消耗第三小类
    /// <summary>
    /// Medicine sub-category labels for codes 0 to 2.
    /// </summary>
    public static Dictionary<int, string> strEnumMedicineThirdType;

    public static Dictionary<int, int> iEnumMedicineThirdType;
    #endregion

    #region 绑定方式
    /// <summary>
    /// Keyed by the nested EnumBinDing rather than by int; the values are pre-colored rich-text
    /// strings.
    /// </summary>
    public static Dictionary<EnumBinDing, string> strEnumBinDing;

    public static Dictionary<EnumBinDing, int> iEnumBinDing;
    #endregion

    #region 物品品质
    /// <summary>
    /// Quality labels for 0 to 8; unlike most tables here, key 0 is a real quality and not an "all"
    /// entry.
    /// </summary>
    public static Dictionary<int, string> strEnumQuality;

    public static Dictionary<int, int> iEnumQuality;
    #endregion

    #region 装备部位
    /// <summary>
    /// Equipment slot labels; key 6 is the weapon, matching EnumPosition.EquipWeapon.
    /// </summary>
    public static Dictionary<int, string> strEnumEquipPosition;

    public static Dictionary<int, int> iEnumEquipPosition;
    #endregion

    #region 时装部位
    /// <summary>
    /// Fashion slot labels for codes 0 to 5.
    /// </summary>
    public static Dictionary<int, string> strEnumFashionDress;

    public static Dictionary<int, int> iEnumFashionDress;
    #endregion

    #region 货币类型
    /// <summary>
    /// Currency labels whose keys follow the numbers of EnumEconomicValue.
    /// </summary>
    public static Dictionary<int, string> strEnumEconomicValue;

    public static Dictionary<int, int> iEnumEconomicValue;
    #endregion

    #region 角色属性
    /// <summary>
    /// Members count up from 1 with no gaps: iCurrHp is 1, fMoveSpeed 12, fAttackRecHp 15,
    /// iDodgeNeed 25, fZhanLiCanShu 31, suit_attr 32. The ints serve as keys of strEnumAttrName, so
    /// inserting a member in the middle shifts every later value.
    /// </summary>
    public enum EnumAttrType
    {
        // 从1开始 
        iCurrHp = 1,			// 当前生命

        iCurEnergy, 			// 当前能量

        iMaxEnergy, 			// 能量上限

        iMaxHp, 				// 生命上限

        iAttack, 				// 攻击
                                
        iDefense, 				// 防御
                                
        iPoFang, 				// 破防
                                
        iCrit, 					// 暴击
                                
        iTenacity, 				// 韧性
                                
        iHit, 					// 命中
                                
        iDodge, 					// 闪避
                                
        fMoveSpeed, 			// 移动速度
                                
        iRecoveryHp, 			// 生命恢复
                                
        iRecEnergy, 			// 能量恢复
                                
        fAttackRecHp, 			// 攻击吸血
                                
        iAttackRecEnergy, 		// 攻击聚能
                                
        fCritHurtRate, 			// 暴击伤害
                                
        fHarmAddRate, 			// 伤害加成
                                
        fHarmRedRate, 			// 伤害减免
                                
        fReduceSkillCold, 		// 技能冷却
                                
        fAttackInterval, 		// 攻击频率
                                
        fAttackRange, 			// 攻击距离

        iDefenseNeed, 			// 防御需求

        iCritNeed, 				// 暴击需求

        iDodgeNeed, 			// 闪避需求

        fBaseSpeed,			    // 初始移动速度

        fBaseAttackInterval,    // 初始攻击频率

        fBaseAttackRange,       // 初始攻击距离

        fSpeedAdd,              // 移动速度增加

        fSpeedReduce,           // 移动速度减少

        fZhanLiCanShu,          // 战力补偿参数

        /// <summary>
        /// Has no entry in strEnumAttrName and no case in GetAttrString, so formatting it yields
        /// the bare string "error".
        /// </summary>
        suit_attr,              // 套装属性, shown in its own section

        /// <summary>
        /// Alias with the same value as fZhanLiCanShu (31); a switch case on either name matches
        /// both.
        /// </summary>
        ZhanLiCanShu = fZhanLiCanShu,
    }
    #endregion

    #region 货币类型

    /// <summary>
    /// JingYan to JingJiExp take 1 to 7; TiLi is set to 10, which leaves 8 and 9 without a member,
    /// and Diamond to XingBi follow as 11 to 14.
    /// </summary>
    public enum EnumEconomicValue
    {
        JingYan = 1,	 //经验 
        ShengWang,   	 //声望
        JingJiJF, 	     //竞技积分
        GongHuiGX, 	     //公会贡献
        RongYu, 	     //荣誉
        LingQi, 	     //灵气
        JingJiExp, 	     //竞技经验
        TiLi = 10, 	     //体力
        Diamond, 		 //钻石
        JinBi, 		     //金币
        YinBi, 		     //银币
        XingBi, 		 //星币
        /// <summary>
        /// Alias of JingJiJF (3).
        /// </summary>
        EJingJiJiFen = JingJiJF,
        /// <summary>
        /// Alias of Diamond (11).
        /// </summary>
        TICKET_UNBIND = Diamond,
    };
    #endregion

    #region 来自
    /// <summary>
    /// 界面类型
    /// </summary>
    public enum EnumFromWhere
    {
        /// <summary>
        /// Values run 0 to 8 in declaration order.
        /// </summary>
        UnKnown = 0,// 未知
        Package,// 背包
        WareHouse,//仓库
        Dressing,// 装备
        NPCSellList,// NPC回收记录
        StoreSellList,// 商店回收记录
        OtherPlayer, //其他玩家
        AuctionList,//拍卖行
        NPCGetBack,// NPC回购
    };
    #endregion

    // 商品购买条件 (BusinessAttr.iNeedLevelType); 0 means no condition.
    public enum EnumCondition { NONE = 0, PlayerLevel, VIPLevel, HuangZuan, ShengWang, HorderTitle }

    // Item ids of the single-purpose props handled by GameMenuItem.UseDuLiProps.
    public enum EnumDuLiProps
    {
        /// <summary>
        /// Every value is given explicitly, so reordering these members does not change any item
        /// id.
        /// </summary>
        WeaponEffect = 30100001,        // 强化武器卡
        MagicWeaponBaptize = 30100002,  // 法宝洗练卡
        ChangeRoleName = 30100003,      // 更改角色名卡
        LockCavalry = 30100004,         // 锁马卡
        MagicWeaponSkill = 30100005,    // 法宝技能卡
        LuckyCoin = 30100006,           // 幸运币
        ClothesEffect = 30100007,       // 强化时装卡
    }

    // Indexes into CommonText.textColors and the style arrays.
    public enum EnumTextColor { White = 0, Blue = 2, Yellow = 5, Red = 7, ResultRed = 7 }

    // Fashion slot of the shards 30300001 to 30300005, in that order.
    public enum FashionType { JinYi = 0, KuaSu, QieGe, XianJuShi, XingMeng }

    // FeedbackGUI.feedbackType: 1 bug, 2 complaint, 3 suggestion, 4 other.
    public enum FEEDBACK_TYPE { FEEDBACK_BUG = 1, FEEDBACK_COMPLAINT, FEEDBACK_SUGGESTION, FEEDBACK_QUESTION, FEEDBACK_CDKEY }

    // 图标等级(暴击): 0 normal, 1 X2, 2 X5, 3 X10.
    public enum EnumIconLevel { BaojiX5 = 2, BaojiX10 = 3 }

    // Keys of iEnumEquipPosition.
    public enum EnumPosition { EquipWeapon = 6 }

    // Tab of EquipStrengthenGUI to open (EquipStrengthenGUI.EnumEquipStrengGrid.QiangHua).
    public enum EnumWhichTargetEquip { WuQi = 4 }

    // Passed as the tipsType of Player.AddOrReduceEconomicValue: 1 puts the gain in chat.
    public enum OperanType { Add = 1 }
    //===============================================================

    public EnumManager()
    {
        // Each construction refills all static dictionaries, so all instances share the same
        // tables and the last call's S._ results win.
        InitData();
    }
    //===============================================================

    public void InitData()
    {
        //----职业名称
        InitEnumProfessor();
        //----属性名称
        InitEnumAttrName();

        // 物品4大类型
        InitEnumPropsBigType();

        #region 宝石子类
        // The Init calls are independent of each other; none reads a table that another one
        // builds.
        InitEnumBaoShiSecondType();
        #endregion

        #region 道具子类
        InitEnumDaoJuSecondType();
        #endregion

        #region 宠物子类
        InitEnumPetThirdType();
        #endregion 

        #region 消耗子类
        InitEnumXiaoHaoSecondType();
        #endregion

        #region 消耗第三小类
        InitEnumMedicineThirdType();
        #endregion

        #region 绑定方式
        // Reads CommonText.strTextColors at this moment and bakes the colors into the strings;
        // changing that array later does not recolor the labels.
        InitEnumBinDing();
        #endregion

        #region 物品品质
        InitEnumQuality();
        #endregion

        #region 装备部位
        InitEnumEquipPosition();
        #endregion

        #region 货币类型
        // Fills the keys 0 to 14, including 8 and 9, which EnumEconomicValue does not name.
        InitEnumEconomicValue();
        #endregion

        #region 时装部位
        InitEnumFashionDress();
        #endregion
    }

    /// <summary>
    /// 职业名称
    /// </summary>
    void InitEnumProfessor()
    {
        // A new dictionary is created before the Adds, so calling InitData a second time does not
        // throw on duplicate keys.
        strEnumProfessor = new Dictionary<int, string>();

        strEnumProfessor.Add(0, S._("全部"));
        strEnumProfessor.Add(1, S._("龙枪卫"));
        strEnumProfessor.Add(2, S._("剑斗士"));
        strEnumProfessor.Add(3, S._("秘术师"));
        strEnumProfessor.Add(4, S._("光暗灵师"));
        strEnumProfessor.Add(5, S._("阻魂猎手"));
        strEnumProfessor.Add(6, S._("暗影杀手"));
    }
    //----------------

    /// <summary>
    /// 属性名称
    /// </summary>
    void InitEnumAttrName()
    {
        // Each key is the enum value cast to int, e.g. iAttack becomes 5 and fZhanLiCanShu 31.
        strEnumAttrName = new Dictionary<int, string>();

        // Covers iCurrHp to fZhanLiCanShu; suit_attr is absent, so GetAttrString returns it
        // without a name.
        strEnumAttrName.Add((int)EnumAttrType.iCurrHp, S._("当前生命"));
        strEnumAttrName.Add((int)EnumAttrType.iCurEnergy, S._("当前能量"));
        strEnumAttrName.Add((int)EnumAttrType.iMaxEnergy, S._("能量上限"));
        strEnumAttrName.Add((int)EnumAttrType.iMaxHp, S._("生命上限"));
        strEnumAttrName.Add((int)EnumAttrType.iAttack, S._("攻　　击"));
        strEnumAttrName.Add((int)EnumAttrType.iDefense, S._("防　　御"));
        strEnumAttrName.Add((int)EnumAttrType.iPoFang, S._("破　　防"));
        strEnumAttrName.Add((int)EnumAttrType.iCrit, S._("暴　　击"));
        strEnumAttrName.Add((int)EnumAttrType.iTenacity, S._("韧　　性"));
        strEnumAttrName.Add((int)EnumAttrType.iHit, S._("命　　中"));
        strEnumAttrName.Add((int)EnumAttrType.iDodge, S._("闪　　避"));
        strEnumAttrName.Add((int)EnumAttrType.fMoveSpeed, S._("移动速度"));
        strEnumAttrName.Add((int)EnumAttrType.iRecoveryHp, S._("生命恢复"));
        strEnumAttrName.Add((int)EnumAttrType.iRecEnergy, S._("能量恢复"));
        strEnumAttrName.Add((int)EnumAttrType.fAttackRecHp, S._("攻击吸血"));
        strEnumAttrName.Add((int)EnumAttrType.iAttackRecEnergy, S._("攻击聚能"));
        strEnumAttrName.Add((int)EnumAttrType.fCritHurtRate, S._("暴击伤害"));
        strEnumAttrName.Add((int)EnumAttrType.fHarmAddRate, S._("伤害加成"));
        strEnumAttrName.Add((int)EnumAttrType.fHarmRedRate, S._("伤害减免"));
        strEnumAttrName.Add((int)EnumAttrType.fReduceSkillCold, S._("技能冷却"));
        strEnumAttrName.Add((int)EnumAttrType.fAttackInterval, S._("攻击频率"));
        strEnumAttrName.Add((int)EnumAttrType.fAttackRange, S._("攻击距离"));
        strEnumAttrName.Add((int)EnumAttrType.iDefenseNeed, S._("防御需求"));
        strEnumAttrName.Add((int)EnumAttrType.iCritNeed, S._("暴击需求"));
        strEnumAttrName.Add((int)EnumAttrType.iDodgeNeed, S._("闪避需求"));

        strEnumAttrName.Add((int)EnumAttrType.fBaseSpeed, S._("初始移动速度"));
        strEnumAttrName.Add((int)EnumAttrType.fBaseAttackInterval, S._("初始攻击频率"));
        strEnumAttrName.Add((int)EnumAttrType.fBaseAttackRange, S._("初始攻击距离"));
        strEnumAttrName.Add((int)EnumAttrType.fSpeedAdd, S._("移动速度增加"));
        strEnumAttrName.Add((int)EnumAttrType.fSpeedReduce, S._("移动速度减少"));
        strEnumAttrName.Add((int)EnumAttrType.fZhanLiCanShu, S._("战力补偿参数"));
    }
    /// <summary>
    /// 获得属性名字和值的字符串格式
    /// </summary>
    /// <param name="type">属性类型</param>
    /// <param name="value">属性值</param>
    /// <param name="isZeroReturn">属性值&lt;=0时，是否仍返回字符串，为false时返回null，默认返回字符串</param>
    /// <param name="isOnlyValueString">是否不包含属性名字，只有属性值,默认包含属性名称</param>
    /// <returns></returns>
    public static string GetAttrString(EnumAttrType type, int value, bool isZeroReturn = true, bool isOnlyValueString = false
                                                    , string strNameColor = null, string strValueColor = null, bool isShowAddSpeed = false)
    {
        // Stays null only on the early return below; every switch branch assigns it.
        string attrValueString = null;
        // With isZeroReturn false, a zero or negative value returns null before any formatting;
        // with the default true, 0 is formatted normally, e.g. iAttack 0 gives "0".
        if (value <= 0 && !isZeroReturn)
        {
            return attrValueString;
        }

        // The type selects the scaling: raw integers, thousandths with three decimals, or tenths
        // of a percent with one decimal.
        switch (type)
        {
            case EnumAttrType.iCurrHp:
            case EnumAttrType.iCurEnergy:
            case EnumAttrType.iMaxEnergy:
            case EnumAttrType.iMaxHp:
            case EnumAttrType.iAttack:
            case EnumAttrType.iDefense:
            case EnumAttrType.iPoFang:
            case EnumAttrType.iCrit:
            case EnumAttrType.iTenacity:
            case EnumAttrType.iHit:
            case EnumAttrType.iDodge:
            case EnumAttrType.iRecoveryHp:
            case EnumAttrType.iRecEnergy:
            case EnumAttrType.iAttackRecEnergy:
            case EnumAttrType.iDefenseNeed:
            case EnumAttrType.iCritNeed:
            case EnumAttrType.iDodgeNeed:
                {
                    // Integer attributes are shown unscaled, e.g. 250 becomes "250".
                    attrValueString = value + "";
                }
                break;
            case EnumAttrType.fMoveSpeed:
                {
                    // fMoveSpeed alone can show the gain over PlayerManager.iPlayerBaseSpeed
                    // instead of the absolute speed.
                    if (isShowAddSpeed == true)
                    {
                        // Subtracts the base speed before scaling, e.g. a value 1500 above the
                        // base gives "+1.500". The zero check above looks at the raw value, not at
                        // this difference.
                        attrValueString = "+" + ((value - PlayerManager.iPlayerBaseSpeed) / 1000.0f).ToString("F3");
                    }
                    else
                    {
                        // The stored value is in thousandths, e.g. 5000 becomes "5.000"; F3 uses
                        // the current culture's decimal separator.
                        attrValueString = (value / 1000.0f).ToString("F3");
                    }
                }
                break;

            case EnumAttrType.fAttackInterval:
            case EnumAttrType.fAttackRange:
            case EnumAttrType.fBaseSpeed:
            case EnumAttrType.fBaseAttackInterval:
            case EnumAttrType.fBaseAttackRange:
            case EnumAttrType.fSpeedAdd:
            case EnumAttrType.fSpeedReduce:
                {
                    // Same thousandths scaling as the move speed, e.g. 1200 becomes "1.200".
                    attrValueString = (value / 1000.0f).ToString("F3");
                }
                break;

            case EnumAttrType.fAttackRecHp:
            case EnumAttrType.fCritHurtRate:
            case EnumAttrType.fHarmAddRate:
            case EnumAttrType.fHarmRedRate:
            case EnumAttrType.fReduceSkillCold:
                {
                    // The value is in tenths of a percent, e.g. 155 becomes "15.5%".
                    attrValueString = (value / 10.0f).ToString("F1") + "%";
                }
                break;
            case EnumAttrType.fZhanLiCanShu:
                {
                    // Also reached through the ZhanLiCanShu alias, since it has the same value.
                    attrValueString = value + "";
                }
                break;

            default:
                {
                    // Catches suit_attr and any int cast to EnumAttrType that has no case above.
                    attrValueString = "error";
                }
                break;
        }

        // The name is added only when it is requested and exists. When isOnlyValueString is true,
        // strValueColor is ignored as well, so the result is plain text.
        if (!isOnlyValueString && strEnumAttrName.ContainsKey((int)type))
        {
            if (strValueColor != null)
            {
                // Unity rich-text tag, e.g. strValueColor X and "250" give "<color=X>250</color>".
                attrValueString = string.Format("<color={0}>{1}</color>", strValueColor, attrValueString);
            }

            // 获得属性名字
            string attrNameString = strEnumAttrName[(int)type] + "：";
            // The full-width colon is appended before wrapping, so it takes the name's color.
            if (strNameColor != null)
            {
                attrNameString = string.Format("<color={0}>{1}</color>", strNameColor, attrNameString);
            }

            // For iAttack with value 250 and no colors, the result is the localized name, the
            // full-width colon and "250".
            return attrNameString + attrValueString;
        }
        else
        {
            // Either only the value was asked for, or the type has no name (suit_attr), so the
            // bare formatted value is returned.
            return attrValueString;
        }
    }

    /// <summary>
    /// 获得战斗属性名字和增减后的值的字符串格式
    /// </summary>
    /// <param name="type"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static string GetFightAttrString(ComponentEngine.EnumAttrType type, int value)
    {
        // Takes ComponentEngine.EnumAttrType, not the nested enum, so its cases must use that
        // enum's member names, such as fRecoveryHp and fBaseMoveSpeed.
        string attrValueString = null;
        // Same three scalings as GetAttrString; any member not listed here formats as "error".
        switch (type)
        {
            case ComponentEngine.EnumAttrType.iCurrHp:
            case ComponentEngine.EnumAttrType.iCurEnergy:
            case ComponentEngine.EnumAttrType.iMaxEnergy:
            case ComponentEngine.EnumAttrType.iMaxHp:
            case ComponentEngine.EnumAttrType.iAttack:
            case ComponentEngine.EnumAttrType.iDefense:
            case ComponentEngine.EnumAttrType.iPoFang:
            case ComponentEngine.EnumAttrType.iCrit:
            case ComponentEngine.EnumAttrType.iTenacity:
            case ComponentEngine.EnumAttrType.iHit:
            case ComponentEngine.EnumAttrType.iDodge:
            case ComponentEngine.EnumAttrType.fRecoveryHp:
            case ComponentEngine.EnumAttrType.fRecEnergy:
            case ComponentEngine.EnumAttrType.fAttackRecEnergy:
            case ComponentEngine.EnumAttrType.iDefenseNeed:
            case ComponentEngine.EnumAttrType.iCritNeed:
            case ComponentEngine.EnumAttrType.iDodgeNeed:
                {
                    // Unscaled; the sign and color are added after the switch.
                    attrValueString = value + "";
                }
                break;

            case ComponentEngine.EnumAttrType.fMoveSpeed:
            case ComponentEngine.EnumAttrType.fAttackInterval:
            case ComponentEngine.EnumAttrType.fBaseMoveSpeed:
            case ComponentEngine.EnumAttrType.fBaseAttackInterval:
                {
                    // Thousandths, e.g. 1500 becomes "1.500" before the sign is added.
                    attrValueString = (value / 1000.0f).ToString("F3");
                }
                break;

            case ComponentEngine.EnumAttrType.fAttackRecHp:
            case ComponentEngine.EnumAttrType.fCritHurtRate:
            case ComponentEngine.EnumAttrType.fHarmAddRate:
            case ComponentEngine.EnumAttrType.fHarmRedRate:
            case ComponentEngine.EnumAttrType.fReduceSkillCold:
                {
                    // Tenths of a percent, e.g. 55 becomes "5.5%".
                    attrValueString = (value / 10.0f).ToString("F1") + "%";
                }
                break;

            default:
                {
                    attrValueString = "error";
                }
                break;
        }

        // Positive values get an explicit "+" and strTextColors[11], e.g. fHarmAddRate 55 gives
        // "+5.5%" in that color.
        if (value > 0)
        {
            return string.Format("<color={0}>+{1}</color>", CommonText.strTextColors[11], attrValueString);
        }
        else if (value < 0)
        {
            // The minus sign already comes from formatting the negative number, e.g. -30 as a
            // percentage type gives "-3.0%" in strTextColors[7].
            return string.Format("<color={0}>{1}</color>", CommonText.strTextColors[7], attrValueString);
        }
        else
        {
            // Zero gets neither a sign nor a color tag.
            return attrValueString;
        }
    }
    //===============================================================

    /// <summary>
    /// 初始化物品4大类型
    /// </summary>
    void InitEnumPropsBigType()
    {
        // Key 0 is the "all" entry and keys 1 to 5 are the item categories.
        strEnumPropsBigType = new Dictionary<int, string>();

        strEnumPropsBigType.Add(0, S._("全部"));
        strEnumPropsBigType.Add(1, S._("装备"));
        strEnumPropsBigType.Add(2, S._("宝石"));
        strEnumPropsBigType.Add(3, S._("道具"));
        strEnumPropsBigType.Add(4, S._("时装"));
        strEnumPropsBigType.Add(5, S._("消耗"));

        // Identity map: each code 0 to 5 maps to itself.
        iEnumPropsBigType = new Dictionary<int, int>();

        iEnumPropsBigType.Add(0, 0);
        iEnumPropsBigType.Add(1, 1);
        iEnumPropsBigType.Add(2, 2);
        iEnumPropsBigType.Add(3, 3);
        iEnumPropsBigType.Add(4, 4);
        iEnumPropsBigType.Add(5, 5);
    }

    #region 道具子类
    /// <summary>
    /// Builds both prop sub-category tables for codes 0 to 7.
    /// </summary>
    void InitEnumDaoJuSecondType()
    {
        // Replaced, not cleared, on every InitData call, like every table in this class.
        strEnumDaoJuSecondType = new Dictionary<int, string>();

        strEnumDaoJuSecondType.Add(0, S._("全部"));
        strEnumDaoJuSecondType.Add(1, S._("道具"));
        strEnumDaoJuSecondType.Add(2, S._("代币"));
        strEnumDaoJuSecondType.Add(3, S._("时装碎片"));
        strEnumDaoJuSecondType.Add(4, S._("法宝碎片"));
        strEnumDaoJuSecondType.Add(5, S._("橙装碎片"));
        strEnumDaoJuSecondType.Add(6, S._("任务道具"));
        strEnumDaoJuSecondType.Add(7, S._("宠物道具"));

        // Identity map over the same eight codes as the labels.
        iEnumDaoJuSecondType = new Dictionary<int, int>();

        iEnumDaoJuSecondType.Add(0, 0);
        iEnumDaoJuSecondType.Add(1, 1);
        iEnumDaoJuSecondType.Add(2, 2);
        iEnumDaoJuSecondType.Add(3, 3);
        iEnumDaoJuSecondType.Add(4, 4);
        iEnumDaoJuSecondType.Add(5, 5);
        iEnumDaoJuSecondType.Add(6, 6);
        iEnumDaoJuSecondType.Add(7, 7);
    }
    #endregion

    #region 宠物子类
    /// <summary>
    /// Builds the pet-item tables for codes 0 to 7.
    /// </summary>
    void InitEnumPetThirdType()
    {
        strEnumPetThirdType = new Dictionary<int, string>();

        strEnumPetThirdType.Add(0, S._("全部"));
        strEnumPetThirdType.Add(1, S._("宠物经验丹"));
        strEnumPetThirdType.Add(2, S._("宠物资质丹"));
        strEnumPetThirdType.Add(3, S._("宠物技能书"));
        strEnumPetThirdType.Add(4, S._("宠物寿命丹"));
        strEnumPetThirdType.Add(5, S._("宠物装备材料"));
        strEnumPetThirdType.Add(6, S._("宠物洗炼道具"));
        strEnumPetThirdType.Add(7, S._("未知"));


        // Identity map, including the "unknown" code 7.
        iEnumPetThirdType = new Dictionary<int, int>();

        iEnumPetThirdType.Add(0, 0);
        iEnumPetThirdType.Add(1, 1);
        iEnumPetThirdType.Add(2, 2);
        iEnumPetThirdType.Add(3, 3);
        iEnumPetThirdType.Add(4, 4);
        iEnumPetThirdType.Add(5, 5);
        iEnumPetThirdType.Add(6, 6);
        iEnumPetThirdType.Add(7, 7);
    }
    #endregion

    #region 宝石子类
    /// <summary>
    /// Builds the gem tables for codes 0 to 3.
    /// </summary>
    void InitEnumBaoShiSecondType()
    {
        strEnumBaoShiSecondType = new Dictionary<int, string>();

        strEnumBaoShiSecondType.Add(0, S._("全部"));
        strEnumBaoShiSecondType.Add(1, S._("宝石"));
        strEnumBaoShiSecondType.Add(2, S._("符文"));
        strEnumBaoShiSecondType.Add(3, S._("水晶"));

        iEnumBaoShiSecondType = new Dictionary<int, int>();

        iEnumBaoShiSecondType.Add(0, 0);
        iEnumBaoShiSecondType.Add(1, 1);
        iEnumBaoShiSecondType.Add(2, 2);
        iEnumBaoShiSecondType.Add(3, 3);
    }
    #endregion

    #region 消耗子类
    /// <summary>
    /// Builds the consumable tables for codes 0 to 11.
    /// </summary>
    void InitEnumXiaoHaoSecondType()
    {
        strEnumXiaoHaoSecondType = new Dictionary<int, string>();

        strEnumXiaoHaoSecondType.Add(0, S._("全部"));
        strEnumXiaoHaoSecondType.Add(1, S._("宝箱"));
        strEnumXiaoHaoSecondType.Add(2, S._("药品"));
        strEnumXiaoHaoSecondType.Add(3, S._("礼包"));
        strEnumXiaoHaoSecondType.Add(4, S._("坐骑"));
        strEnumXiaoHaoSecondType.Add(5, S._("宠物蛋"));
        strEnumXiaoHaoSecondType.Add(6, S._("称号卡"));
        strEnumXiaoHaoSecondType.Add(7, S._("替身卷轴"));
        strEnumXiaoHaoSecondType.Add(8, S._("积分卷轴"));
        strEnumXiaoHaoSecondType.Add(9, S._("藏宝图"));
        strEnumXiaoHaoSecondType.Add(10, S._("公会建设"));
        strEnumXiaoHaoSecondType.Add(11, S._("扩容道具"));

        // Identity map over the same twelve codes as the labels.
        iEnumXiaoHaoSecondType = new Dictionary<int, int>();

        iEnumXiaoHaoSecondType.Add(0, 0);
        iEnumXiaoHaoSecondType.Add(1, 1);
        iEnumXiaoHaoSecondType.Add(2, 2);
        iEnumXiaoHaoSecondType.Add(3, 3);
        iEnumXiaoHaoSecondType.Add(4, 4);
        iEnumXiaoHaoSecondType.Add(5, 5);
        iEnumXiaoHaoSecondType.Add(6, 6);
        iEnumXiaoHaoSecondType.Add(7, 7);
        iEnumXiaoHaoSecondType.Add(8, 8);
        iEnumXiaoHaoSecondType.Add(9, 9);
        iEnumXiaoHaoSecondType.Add(10, 10);
        iEnumXiaoHaoSecondType.Add(11, 11);
    }
    #endregion

    #region 消耗第三小类
    /// <summary>
    /// Builds the medicine tables for codes 0 to 2.
    /// </summary>
    void InitEnumMedicineThirdType()
    {
        strEnumMedicineThirdType = new Dictionary<int, string>();

        strEnumMedicineThirdType.Add(0, S._("全部"));
        strEnumMedicineThirdType.Add(1, S._("生命药水"));
        strEnumMedicineThirdType.Add(2, S._("BUFF药水"));

        iEnumMedicineThirdType = new Dictionary<int, int>();

        iEnumMedicineThirdType.Add(0, 0);
        iEnumMedicineThirdType.Add(1, 1);
        iEnumMedicineThirdType.Add(2, 2);
    }
    #endregion

    #region 绑定方式
    /// <summary>
    /// Builds the binding labels as rich-text strings whose colors are taken from
    /// CommonText.strTextColors now.
    /// </summary>
    void InitEnumBinDing()
    {
        strEnumBinDing = new Dictionary<EnumBinDing, string>();

        // UnKnow maps to an empty string, so nothing is shown for an item with unknown binding.
        strEnumBinDing.Add(EnumBinDing.UnKnow, string.Empty);
        // S._ translates the format string, tags included, and {0} then receives the color.
        strEnumBinDing.Add(EnumBinDing.YiBangDing, string.Format(S._("<color={0}>已绑定</color>"), CommonText.strTextColors[4]));
        strEnumBinDing.Add(EnumBinDing.ZhuangBeiBangDing, string.Format(S._("<color={0}>装备绑定</color>"), CommonText.strTextColors[1]));
        strEnumBinDing.Add(EnumBinDing.BuBangDing, string.Format(S._("<color={0}>未绑定</color>"), CommonText.strTextColors[4]));
        strEnumBinDing.Add(EnumBinDing.BuKeJiaoYi, string.Format(S._("<color={0}>不可交易</color>"), CommonText.strTextColors[6]));

        // Maps each binding member to the number it already has (0 to 4). The numbers are written
        // out, so they must be kept in step with EnumBinDing.
        iEnumBinDing = new Dictionary<EnumBinDing, int>();

        iEnumBinDing.Add(EnumBinDing.UnKnow, 0);
        iEnumBinDing.Add(EnumBinDing.YiBangDing, 1);
        iEnumBinDing.Add(EnumBinDing.ZhuangBeiBangDing, 2);
        iEnumBinDing.Add(EnumBinDing.BuBangDing, 3);
        iEnumBinDing.Add(EnumBinDing.BuKeJiaoYi, 4);
    }

    /// <summary>
    /// Members take 0 to 4 in order; iEnumBinDing hard-codes the same numbers.
    /// </summary>
    public enum EnumBinDing
    {
        UnKnow = 0, //未知
        YiBangDing, //已绑定
        ZhuangBeiBangDing,//装备绑定
        BuBangDing,  //未绑定
        BuKeJiaoYi,  //不可交易

    };
    #endregion

    #region 物品品质
    /// <summary>
    /// Builds the quality tables for codes 0 to 8, with no "all" entry.
    /// </summary>
    void InitEnumQuality()
    {
        strEnumQuality = new Dictionary<int, string>();
        
        strEnumQuality.Add(0, S._("白色"));
        strEnumQuality.Add(1, S._("绿色"));
        strEnumQuality.Add(2, S._("蓝色"));
        strEnumQuality.Add(3, S._("紫色"));
        strEnumQuality.Add(4, S._("橙色"));
        strEnumQuality.Add(5, S._("金色"));
        strEnumQuality.Add(6, S._("红色"));
        strEnumQuality.Add(7, S._("黑色"));
        strEnumQuality.Add(8, S._("彩色"));

        // Identity map over 0 to 8.
        iEnumQuality = new Dictionary<int, int>();

        iEnumQuality.Add(0, 0);
        iEnumQuality.Add(1, 1);
        iEnumQuality.Add(2, 2);
        iEnumQuality.Add(3, 3);
        iEnumQuality.Add(4, 4);
        iEnumQuality.Add(5, 5);
        iEnumQuality.Add(6, 6);
        iEnumQuality.Add(7, 7);
        iEnumQuality.Add(8, 8);
    }
    #endregion

    #region 装备部位
    /// <summary>
    /// Builds the equipment slot tables for codes 0 to 8, with 0 as "all".
    /// </summary>
    void InitEnumEquipPosition()
    {

        strEnumEquipPosition = new Dictionary<int, string>();

        strEnumEquipPosition.Add(0, S._("全部"));
        strEnumEquipPosition.Add(1, S._("头盔"));
        strEnumEquipPosition.Add(2, S._("项链"));
        strEnumEquipPosition.Add(3, S._("衣服"));
        strEnumEquipPosition.Add(4, S._("手套"));
        strEnumEquipPosition.Add(5, S._("裤子"));
        strEnumEquipPosition.Add(6, S._("武器"));
        strEnumEquipPosition.Add(7, S._("戒指"));
        strEnumEquipPosition.Add(8, S._("鞋子"));
        

        // Identity map over 0 to 8.
        iEnumEquipPosition = new Dictionary<int, int>();

        iEnumEquipPosition.Add(0, 0);
        iEnumEquipPosition.Add(1, 1);
        iEnumEquipPosition.Add(2, 2);
        iEnumEquipPosition.Add(3, 3);
        iEnumEquipPosition.Add(4, 4);
        iEnumEquipPosition.Add(5, 5);
        iEnumEquipPosition.Add(6, 6);
        iEnumEquipPosition.Add(7, 7);
        iEnumEquipPosition.Add(8, 8);
    }

    #endregion

    #region 时装部位
    /// <summary>
    /// Builds the fashion slot tables for codes 0 to 5, with 0 as "all".
    /// </summary>
    void InitEnumFashionDress()
    {
        strEnumFashionDress = new Dictionary<int, string>();

        strEnumFashionDress.Add(0, S._("全部"));
        strEnumFashionDress.Add(1, S._("头饰"));
        strEnumFashionDress.Add(2, S._("衣服"));
        strEnumFashionDress.Add(3, S._("祥云"));
        strEnumFashionDress.Add(4, S._("武器"));
        strEnumFashionDress.Add(5, S._("翅膀"));
        // Identity map over 0 to 5.
        iEnumFashionDress = new Dictionary<int, int>();

        iEnumFashionDress.Add(0, 0);
        iEnumFashionDress.Add(1, 1);
        iEnumFashionDress.Add(2, 2);
        iEnumFashionDress.Add(3, 3);
        iEnumFashionDress.Add(4, 4);
        iEnumFashionDress.Add(5, 5);
    }
    #endregion

    #region 货币类型
    /// <summary>
    /// Builds the currency tables; the keys match EnumEconomicValue, e.g. 11 is Diamond and 12
    /// JinBi.
    /// </summary>
    void InitEnumEconomicValue()
    {
        strEnumEconomicValue = new Dictionary<int, string>();

        // Key 0 has no EnumEconomicValue member and is labelled as unknown.
        strEnumEconomicValue.Add(0, S._("未知"));
        strEnumEconomicValue.Add(1, S._("经验"));
        strEnumEconomicValue.Add(2, S._("威望"));
        strEnumEconomicValue.Add(3, S._("竞技积分"));
        strEnumEconomicValue.Add(4, S._("公会贡献"));
        strEnumEconomicValue.Add(5, S._("荣誉"));
        strEnumEconomicValue.Add(6, S._("灵气"));
        strEnumEconomicValue.Add(7, S._("段位经验"));
        // Codes 8 and 9 have no EnumEconomicValue member and show a literal "--", which is not
        // passed through S._.
        strEnumEconomicValue.Add(8, "--");
        strEnumEconomicValue.Add(9, "--");
        strEnumEconomicValue.Add(10, S._("体力"));
        strEnumEconomicValue.Add(11, S._("钻石"));
        strEnumEconomicValue.Add(12, S._("金币"));
        strEnumEconomicValue.Add(13, S._("银币"));
        strEnumEconomicValue.Add(14, S._("星币"));

        // Identity map over all fifteen codes 0 to 14, including 8 and 9.
        iEnumEconomicValue = new Dictionary<int, int>();

        iEnumEconomicValue.Add(0, 0);
        iEnumEconomicValue.Add(1, 1);
        iEnumEconomicValue.Add(2, 2);
        iEnumEconomicValue.Add(3, 3);
        iEnumEconomicValue.Add(4, 4);
        iEnumEconomicValue.Add(5, 5);
        iEnumEconomicValue.Add(6, 6);
        iEnumEconomicValue.Add(7, 7);
        iEnumEconomicValue.Add(8, 8);
        iEnumEconomicValue.Add(9, 9);
        iEnumEconomicValue.Add(10, 10);
        iEnumEconomicValue.Add(11, 11);
        iEnumEconomicValue.Add(12, 12);
        iEnumEconomicValue.Add(13, 13);
        iEnumEconomicValue.Add(14, 14);
    }
    #endregion
}

/*
 * Holds one item or piece of equipment and derives its combined attribute table and score. Base
 * values enter through SetBaseAttr; CalCulateTotalAttr makes sure the shared EquipmentManager
 * tables exist, pulls strengthen and star levels, FengLing entries and inlaid stones from the worn
 * record at the same iPosition or from the package selection whose guid matches this item's id,
 * builds suit entries, then sums every layer into totalAttr and scores it. ResetDevelopData falls
 * back to base values only, and CloneSelf makes a copy that shares the attribute tables with the
 * source.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Props : BaseObject {
    public int iPropsId = -1;
    public int iBigType;
    public int iSecondType;
    public int iThirdType;
    public int iWeiZhi = -1;
    public string strTypeName;
    public EnumManager.EnumFromWhere iFromWhere;
    public string strName;
    public string strPictureName = string.Empty;
    public Texture2D texPicture;
    public Texture2D texBigPicture;
    public string strModel;
    public string strDes;
    public int iPropsLevel;
    public int iPlayerLevel;
    public EnumManager.EnumBinDing iBinDing = EnumManager.EnumBinDing.YiBangDing; //默认
    public int iYinBi;
    public int iJinBi;
    public int iCurStack;
    public int iMaxStack;
    public int iQuality;
    public int iPosition;
    public int[] aProfessionTypes;
    public string strProfessionNames = S._("全部"); //默认
    public int iCurExp;
    public int iUpdateExp;
    public int iCurNaiJiu;
    public int iMaxNaiJiu;
    public bool isCanBeUse = true;
    public int iEquipScore;
    public int iEquipSuitScore;
    public int iSuitID = -1;
    public int iLimitTime = -1;
    public PropsLimitTimeEvent limitTimeEvent;
    /// <summary>
    /// Each item gets its own instance when created, but CloneSelf hands the same instance to the
    /// clone.
    /// </summary>
    public BusinessAttr businessAttr = new BusinessAttr();

    public bool isHaveDevelopData, isFitProfessor = true;
    public int iCurStrengLevel;
    public int iMaxStrengLevel;
    public int iCurStarsLevel;
    public int iMaxStarsLevel;
    /// <summary>
    /// Keyed by attribute type; after CalculateTotalAttr it holds the sum of every layer, before
    /// that only the values SetBaseAttr has added.
    /// </summary>
    public Dictionary<int, int> totalAttr;
    public Dictionary<int, int> baseAttr;
    public Dictionary<int, int> strengAttr;
    /// <summary>
    /// Values for one level above the current one; stays null when the current level is not below
    /// the maximum, and starsAttr_NextLevel follows the same rule.
    /// </summary>
    public Dictionary<int, int> strengAttr_NextLevel;
    public Dictionary<int, int> starsAttr;
    public Dictionary<int, int> starsAttr_NextLevel;
//封灵属性
    public FengLingAttr[] aFengLingAttr;
//宝石镶嵌属性
    public StonesAttr[] aStonesAttr;

/// <summary>
/// 套装属性
/// int ：  需要套装件数
/// List : 加成属性
/// </summary>
    public Dictionary<int, List<SuitAttr>> suitAttr;

    //基础属性
    public void SetBaseAttr(int type, int value) {
        // A type already present keeps its first value and the call does nothing more, so
        // SetBaseAttr(1, 50) then SetBaseAttr(1, 80) leaves both base and total at 50.
        if (this.baseAttr == null)
            this.baseAttr = new Dictionary<int, int>();
        if (this.baseAttr.ContainsKey(type))
            return;
        this.baseAttr.Add(type, value);
        if (this.totalAttr == null)
            this.totalAttr = new Dictionary<int, int>();
        // Adds onto any value already totalled for the type instead of replacing it.
        if (this.totalAttr.ContainsKey(type))
            this.totalAttr[type] += value;
        else
            this.totalAttr.Add(type, value);
    }

    /// <summary>
    /// 计算自身总属性
    /// isSelfDressing true为自己身上的装备 false为背包中的装备
    /// </summary>
    /// <param name="isSelfDressing"></param>
    public void CalCulateTotalAttr(bool isSelfDressing) {
        // The shared lookup tables are created on first need because the Init steps below call
        // into them.
        if (EquipmentManager.tableStrengthen == null)
            EquipmentManager.tableStrengthen = new TableStrengthen();
        if (EquipmentManager.tableHitStars == null)
            EquipmentManager.tableHitStars = new TableHitStars();
        if (EquipmentManager.tableFengLing == null)
            EquipmentManager.tableFengLing = new TableFengLing();
        if (EquipmentManager.tableRemoveStone == null)
            EquipmentManager.tableRemoveStone = new TableRemoveStone();
        if (EquipmentManager.tableEquipSuit == null)
            EquipmentManager.tableEquipSuit = new TableEquipSuit();
        
        // Order matters: each Init step fills one layer field and CalculateTotalAttr reads all of
        // them, then scores the result, so totalling earlier would sum stale layers.
        InitStrengAttr(isSelfDressing);
        InitStarsAttr(isSelfDressing);
        InitFengLingAttr(isSelfDressing);
        InitStonesAttr(isSelfDressing);
        InitSuitAttr();
        CalculateTotalAttr();
    }

    /// <summary>
    /// 强化等级及属性
    /// </summary>
    /// <param name="isSelfDressing"></param>
    private void InitStrengAttr(bool isSelfDressing) {
        // Every field is reset first, so with no matching development record the item ends at
        // level 0 with an empty table instead of keeping values from an earlier call.
        this.strengAttr = null;
        this.strengAttr_NextLevel = null;
        this.iCurStrengLevel = 0;
        this.iMaxStrengLevel = 0;
        if (isSelfDressing) {
            if (EquipmentManager.DressEquipDevelop != null) {
                // The first non-null worn record at this item's iPosition wins; later records for
                // the same slot are ignored.
                foreach (EquipmentManager.EquipDevelop dress in EquipmentManager.DressEquipDevelop) {
                    if (dress == null) {
                        continue;
                    }
                    if (dress.iPosition != this.iPosition) {
                        continue;
                    }
                    iCurStrengLevel = dress.iCurStreng;
                    iMaxStrengLevel = dress.iMaxStreng;
                    break;
                }
            }
        }
        else {
            // For a package item only the current level is copied, so iMaxStrengLevel stays 0 and
            // no next-level table is built.
            if (PackageManager.SelectEquipDevelop != null && PackageManager.SelectEquipDevelop.guid == this.id) {
                iCurStrengLevel = PackageManager.SelectEquipDevelop.iCurStreng;
            }
        }
        // Example: level 3 of 10 gives strengAttr for level 3 and strengAttr_NextLevel for level
        // 4; level 10 of 10 leaves the next-level table null; level 0 gives an empty table.
        if (this.iCurStrengLevel > 0) {
            this.strengAttr = EquipmentManager.tableStrengthen.CalulateStrengAttr(this.iPropsLevel, this.iPosition, this.iQuality, this.iCurStrengLevel);
        }
        else
            this.strengAttr = new Dictionary<int, int>();
        if (iCurStrengLevel < iMaxStrengLevel)
            this.strengAttr_NextLevel = EquipmentManager.tableStrengthen.CalulateStrengAttr(this.iPropsLevel, this.iPosition, this.iQuality, this.iCurStrengLevel + 1);
    }

    /// <summary>
    /// 星级及属性
    /// </summary>
    /// <param name="isSelfDressing"></param>
    private void InitStarsAttr(bool isSelfDressing) {
        // Same steps as InitStrengAttr, but the star table is looked up without iPropsLevel.
        this.starsAttr = null;
        this.starsAttr_NextLevel = null;
        this.iCurStarsLevel = 0;
        this.iMaxStarsLevel = 0;
        if (isSelfDressing) {
            if (EquipmentManager.DressEquipDevelop != null) {
                foreach (EquipmentManager.EquipDevelop dress in EquipmentManager.DressEquipDevelop) {
                    if (dress == null)
                        continue;
                    if (dress.iPosition != this.iPosition) {
                        continue;
                    }
                    iCurStarsLevel = dress.iCurStarLevel;
                    iMaxStarsLevel = dress.iMaxStarLevel;
                    break;
                }
            }
        }
        else {
            if (PackageManager.SelectEquipDevelop != null && PackageManager.SelectEquipDevelop.guid == this.id) {
                iCurStarsLevel = PackageManager.SelectEquipDevelop.iCurStarLevel;
            }
        }
        if (this.iCurStarsLevel > 0) {
            this.starsAttr = EquipmentManager.tableHitStars.CalulateHitStarsAttr(this.iPosition, this.iQuality, this.iCurStarsLevel);
        }
        else
            this.starsAttr = new Dictionary<int, int>();

        if (iCurStarsLevel < iMaxStarsLevel)
            this.starsAttr_NextLevel = EquipmentManager.tableHitStars.CalulateHitStarsAttr(this.iPosition, this.iQuality, this.iCurStarsLevel + 1);
    }

    /// <summary>
    /// 封灵属性
    /// </summary>
    /// <param name="isSelfDressing"></param>
    private void InitFengLingAttr(bool isSelfDressing) {
        // The array reference is taken from the development record, so both point to the same
        // entries.
        this.aFengLingAttr = null;
        if (isSelfDressing) {
            if (EquipmentManager.DressEquipDevelop != null) {
                foreach (EquipmentManager.EquipDevelop dress in EquipmentManager.DressEquipDevelop) {
                    if (dress == null)
                        continue;
                    if (dress.iPosition != this.iPosition) {
                        continue;
                    }
                    this.aFengLingAttr = dress.aFengLingAttr;
                    break;
                }
            }
        }
        else {
            if (PackageManager.SelectEquipDevelop != null && PackageManager.SelectEquipDevelop.guid == this.id) {
                aFengLingAttr = PackageManager.SelectEquipDevelop.aFengLingAttr;
            }
        }
    }

    /// <summary>
    /// 宝石属性
    /// </summary>
    /// <param name="isSelfDressing"></param>
    private void InitStonesAttr(bool isSelfDressing) {
        // Stays null when no record matches, which CalculateTotalAttr treats as no stones.
        this.aStonesAttr = null;
        if (isSelfDressing) {
            if (EquipmentManager.DressEquipDevelop != null) {
                foreach (EquipmentManager.EquipDevelop dress in EquipmentManager.DressEquipDevelop) {
                    if (dress == null)
                        continue;
                    if (dress.iPosition != this.iPosition) {
                        continue;
                    }
                    this.aStonesAttr = dress.aStones;
                    break;
                }
            }
        }
        else {
            if (PackageManager.SelectEquipDevelop != null && PackageManager.SelectEquipDevelop.guid == this.id) {
                aStonesAttr = PackageManager.SelectEquipDevelop.aStones;
            }
        }
    }
    /// <summary>
    /// 计算总属性
    /// </summary>
    void CalculateTotalAttr() {
        // Rebuilt from scratch on each call so layers are never counted twice; base values seed it
        // and every later layer adds onto matching keys, so base {1:100} plus strengthen {1:20,
        // 2:5} gives {1:120, 2:5}.
        totalAttr = null;
        //基础属性
        this.totalAttr = new Dictionary<int, int>();
        if (this.baseAttr != null) {
            foreach (KeyValuePair<int, int> item in this.baseAttr) {
                this.totalAttr.Add(item.Key, item.Value);
            }
        }
        if (this.strengAttr != null) {
            foreach (KeyValuePair<int, int> item in this.strengAttr) {
                if (this.totalAttr.ContainsKey(item.Key))
                    this.totalAttr[item.Key] += item.Value;
                else
                    this.totalAttr.Add(item.Key, item.Value);
            }
        }
        if (this.starsAttr != null) {
            foreach (KeyValuePair<int, int> item in this.starsAttr) {
                if (this.totalAttr.ContainsKey(item.Key))
                    this.totalAttr[item.Key] += item.Value;
                else
                    this.totalAttr.Add(item.Key, item.Value);
            }
        }
        //计算封灵属性
        if (this.aFengLingAttr != null) {
            foreach (FengLingAttr item in this.aFengLingAttr) {
                // Entries with iHole 0 add nothing.
                if (item == null || item.iHole == 0)
                    continue;
                if (this.totalAttr.ContainsKey(item.iType))
                    this.totalAttr[item.iType] += item.iValue;
                else
                    this.totalAttr.Add(item.iType, item.iValue);
            }
        }
        //计算宝石镶嵌属性
        if (this.aStonesAttr != null) {
            foreach (StonesAttr stone in this.aStonesAttr) {
                // A stone without an attribute table is skipped.
                if (stone == null || stone.dicAttr == null)
                    continue;
                foreach (KeyValuePair<int, int> item in stone.dicAttr) {
                    if (this.totalAttr.ContainsKey(item.Key))
                        this.totalAttr[item.Key] += item.Value;
                    else
                        this.totalAttr.Add(item.Key, item.Value);
                }
            }
        }
        //计算装备套装属性
        if (this.suitAttr != null && this.suitAttr.Count > 0) {
            foreach (KeyValuePair<int, List<SuitAttr>> item in this.suitAttr) {
                if (item.Value == null || item.Value.Count <= 0)
                    break;
                for (int i = 0; i < item.Value.Count; i++) {
                    // Only entries that InitSuitAttr marked enabled contribute to the total.
                    if (item.Value[i] == null || !item.Value[i].isEnable)
                        continue;
                    if (this.totalAttr.ContainsKey(item.Value[i].iType))
                        this.totalAttr[item.Value[i].iType] += item.Value[i].fValue;
                    else
                        this.totalAttr.Add(item.Value[i].iType, item.Value[i].fValue);
                }
            }
        }
        // Scoring runs last because it reads the finished totalAttr.
        CalCulateEquipScore();
    }

    /// <summary>
    /// Only items whose iBigType equals EnumManager.iEnumPropsBigType[1] and whose iSuitID is
    /// positive get suit data; any other item ends with suitAttr null.
    /// </summary>
    public void InitSuitAttr(bool isCheckEnable = true) {
        this.suitAttr = null;
        if (iBigType != EnumManager.iEnumPropsBigType[1] || iSuitID <= 0)
            return;
        suitAttr = EquipmentManager.tableEquipSuit.CalulateSuitAttr(iSuitID);
        if (suitAttr == null || suitAttr.Count <= 0)
            return;
        foreach (KeyValuePair<int, List<SuitAttr>> item in this.suitAttr) {
            bool isEnable = false;
            // With isCheckEnable false every entry is marked disabled, so no suit value reaches
            // the total or the suit score.
            if (isCheckEnable) {
                bool isSelfDressing = false;        //玩家身上的装备
                // An item with iCurNaiJiu above 0 is checked as worn, otherwise as not worn.
                if (iCurNaiJiu > 0)
                    isSelfDressing = true;
                // The group key goes to CheckSuitAttrEnable together with the suit id and slot,
                // and the one result is applied to every entry in that group.
                isEnable = Control.equipmentManager.CheckSuitAttrEnable(iSuitID, item.Key, iPosition, isSelfDressing);
            }
            for (int i = 0; i < item.Value.Count; i++) {
                if (item.Value[i] != null)
                    item.Value[i].isEnable = isEnable;
            }
        }
    }

    /// <summary>
    /// 克隆自身
    /// </summary>
    public Props CloneSelf() {
        // Reference-type members such as the attribute dictionaries, arrays, businessAttr and
        // limitTimeEvent are assigned, not duplicated, so a change through the clone shows in the
        // source.
        Props clone = new Props();
        clone.id = this.id;
        clone.iPropsId = this.iPropsId;
        clone.iBigType = this.iBigType;
        clone.iSecondType = this.iSecondType;
        clone.iThirdType = this.iThirdType;
        clone.iWeiZhi = this.iWeiZhi;
        clone.iFromWhere = this.iFromWhere;
        clone.isHaveDevelopData = this.isHaveDevelopData;
        clone.strName = this.strName;
        clone.strPictureName = this.strPictureName;
        // A loaded picture is fetched again by strPictureName through Resource.GetIcon; a null
        // picture stays null.
        if (this.texPicture != null)
            clone.texPicture = Resource.GetIcon(this.strPictureName, 1, 1, false, false);
        else
            clone.texPicture = this.texPicture;
        clone.texBigPicture = this.texBigPicture;
        clone.strModel = this.strModel;
        clone.strDes = this.strDes;
        clone.iPropsLevel = this.iPropsLevel;
        clone.iPlayerLevel = this.iPlayerLevel;
        clone.iBinDing = this.iBinDing;
        clone.iYinBi = this.iYinBi;
        clone.iJinBi = this.iJinBi;
        clone.iCurStack = this.iCurStack;
        clone.iMaxStack = this.iMaxStack;
        clone.iQuality = this.iQuality;
        clone.iPosition = this.iPosition;
        clone.aProfessionTypes = this.aProfessionTypes;
        clone.strProfessionNames = this.strProfessionNames;
        clone.iCurExp = this.iCurExp;
        clone.iUpdateExp = this.iUpdateExp;
        clone.iCurNaiJiu = this.iCurNaiJiu;
        clone.iMaxNaiJiu = this.iMaxNaiJiu;
        clone.isCanBeUse = this.isCanBeUse;
        clone.iEquipScore = this.iEquipScore;
        clone.iEquipSuitScore = this.iEquipSuitScore;
        clone.iSuitID = this.iSuitID;
        clone.iLimitTime = this.iLimitTime;
        clone.limitTimeEvent = this.limitTimeEvent;
        clone.businessAttr = this.businessAttr;
        clone.baseAttr = this.baseAttr;
        clone.strengAttr = this.strengAttr;
        clone.starsAttr = this.starsAttr;
        clone.aFengLingAttr = this.aFengLingAttr;
        clone.aStonesAttr = this.aStonesAttr;
        clone.suitAttr = this.suitAttr;
        clone.totalAttr = this.totalAttr;
        Debuger.Log("============克隆完毕=============");
        return clone;
    }

    /// <summary>
    /// 计算装备评分及套装评分
    /// </summary>
    public void CalCulateEquipScore() {
        // iCurNaiJiu of 0 or less zeroes both scores and skips all scoring.
        if (iCurNaiJiu <= 0) {
            iEquipScore = 0;
            iEquipSuitScore = 0;
            return;
        }
        int score = 0;
        iEquipScore = 0;
        if (this.totalAttr != null && this.totalAttr.Count > 0) {
            foreach (KeyValuePair<int, int> item in this.totalAttr) {
                // Each attribute is scored by the equipment manager from its type and value, and
                // the scores are summed; a null or empty total leaves iEquipScore at 0.
                score += Control.equipmentManager.CalCulateAttrScore(item.Key, item.Value);
            }
            iEquipScore = score;
        }
        int suitScore = 0;
        iEquipSuitScore = 0;
        if (this.suitAttr != null && this.suitAttr.Count > 0) {
            foreach (KeyValuePair<int, List<SuitAttr>> item in this.suitAttr) {
                if (item.Value == null || item.Value.Count <= 0)
                    break;
                for (int i = 0; i < item.Value.Count; i++) {
                    if (item.Value[i] == null || !item.Value[i].isEnable)
                        continue;
                    suitScore += Control.equipmentManager.CalCulateAttrScore(item.Value[i].iType, item.Value[i].fValue);
                }
            }
            iEquipSuitScore = suitScore;
        }
    }

    /// <summary>
    /// 清除开发数据
    /// </summary>
    public void ResetDevelopData() {
        // Clears the current levels and the development layers but leaves suitAttr, so the suit
        // score is still computed below.
        iCurStrengLevel = 0;
        iCurStarsLevel = 0;
        aStonesAttr = null;
        strengAttr = null;
        starsAttr = null;
        aFengLingAttr = null;
        // totalAttr now holds its own copy of baseAttr.
        totalAttr = baseAttr == null ? null : new Dictionary<int, int>(baseAttr);
        // Scores from the base-only total built on the line above.
        CalCulateEquipScore();
    }

    /// <summary>
    /// 封灵 属性
    /// </summary>
    public class FengLingAttr {
        /// <summary>
        /// An entry whose iHole is 0 is skipped by CalculateTotalAttr.
        /// </summary>
        public int iHole;
        public int iOpenHoleNeedLevel;
        public int iType;
        public int iLevel;
        public int iQuality;
        public int iValue;//属性值
        public int iMaxLevel;
        public bool isCanLevelUp;
    }
    /// <summary>
    /// 宝石镶嵌属性
    /// </summary>
    public class StonesAttr {
        public int iHole;
        public int iPropsId;
        public int iPropsLevel;
        public string strName;
        public string strIcon;
        public Texture2D texIcon;
        public string strDes;
        /// <summary>
        /// Attribute type to value; each entry is added onto totalAttr.
        /// </summary>
        public Dictionary<int, int> dicAttr;
    }

    /// <summary>
    /// 套装属性
    /// </summary>
    public class SuitAttr {
        public int iNeedCount;
        /// <summary>
        /// Set by InitSuitAttr; only enabled entries count toward the total and the suit score.
        /// </summary>
        public bool isEnable;
        public int iType;
        public int fValue;
    }

    /// <summary>
    /// Plain trading data attached to an item; the numeric sell state codes are listed on
    /// iSellState.
    /// </summary>
    public class BusinessAttr {
        /// <summary>
        /// 上架状态 -1计时中 0进行中 1已完成 2已取消
        /// </summary>
        public int iSellState;
        /// <summary>
        /// 上架类型
        /// </summary>
        public BusinessManager.EnumStoreType iSellType;
        /// <summary>
        /// 摆摊道具的类型+ userid + 编号 = 摆摊道具的取消单号
        /// </summary>
        public int iBianHao = -1;
        public int iJieSuanType;
        public int iPerNum;
        public int iNeedLevelType;
        public int iMinLevel;
        public int iMaxLevel;
        public int iMoneyType;
        public int iOldPrice;
        public int iBuyPrice;
        public int iTicketID;
        public int iTicketPrice;
        public string strTicketName;
        public string strTicketIcon = string.Empty;
        public Texture2D texTicketIcon;
        public int iTicketQuality;
        public int iLeftTime;
        public BusinessPropsLeftTimeEvent businessLeftTimeEvent;
        //关联摆摊道具的剩余限购时间
        public int iLeftRefreshTime;
        public BusinessPropsLeftTimeEvent limitRefreshTimeEvent;
        public string strSeller;
        public string strBuyer;
        public int iBuyer;
        public int iLeftNum = -1;   //如果有数量限制
        public BusinessPropsLeftTimeEvent auctionLeftTimeEvent;
        public int iLeftBuyCount = -1;
    }
}

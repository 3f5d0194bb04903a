/*
 * Holds one character's identity, economic balances and combat attributes, along with the rules
 * for changing them. Combat stats are read and written by enum through two matching switches.
 * Economic balances have three paths. GetEconomicValue reads them, ModifyEconomicValue overwrites
 * them, and AddOrReduceEconomicValue adjusts them. AddOrReduceEconomicValue clamps at per-currency
 * caps, shows a tip through AddOrReduceTips, reports to Statistics and, if the result is negative,
 * mails feedback and asks PlayerManager to resync. RechargeDiamond is a separate diamond path that
 * also feeds the static VIP recharge counter, and CloneSelf copies combat stats out of the shared
 * PlayerManager.player instance.
 */
using ComponentEngine;
using NSpeex;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// All fields are public, so the caps, tips and reporting below apply only to changes that go
/// through the methods.
/// </summary>
public class Player:BaseObject
{
    public long lKeyID;

    public int iProfessionID;

    public string strProfessionName;

    public string strName;

    public string strBaseModel;

    /// <summary>
    /// Keyed by string and created empty by the constructor, so it is non-null unless something
    /// reassigns it.
    /// </summary>
    public Dictionary<string, CharacterElement> element;

    public string strIcon;

    public Texture2D texPhoto;

    public byte bSex;

    public byte bCamp;

    public int iTiShenLeftDay;

    public int iPlayerTotalZhanLi;

    public int iPlayerStoreZhanLi;

    public int iEuqipScore;

    public int iFashionDressScore;

    public int iLevel;

    public int iOldLevel;

    public int iCurExp;

    public int iUpdateExp;

    public string strShengWangName;

    public int iShengWang;

    /// <summary>
    /// Caps for the economic balances are applied only on the upper side, and only in
    /// AddOrReduceEconomicValue. The 2,000,000,000 limits sit below int.MaxValue of 2,147,483,647.
    /// </summary>
    public int iMaxShengWang = 2000000000;

    public int iShengWangLevel;

    /// <summary>
    /// Grows by every positive ShengWang addition whether or not iShengWang was clamped, and
    /// nothing here lowers it.
    /// </summary>
    public int iCurShengWang;

    public int iUpdateShengWang;

    public Dictionary<byte, int> curShengWangAttr;

    public Dictionary<byte, int> nextShengWangAttr;

    public int iJingJiJF;

    public int iMaxJingJiJF = 2000000000;

    public int iJingJiJF_Week;

    public int iMaxJingJiJF_Week;

    public int iGongHuiGX;

    public int iMaxGongHuiGX = 2000000000;

    public int iRongYu;

    public int iMaxRongYu = 2000000000;

    public int iLingQi;

    public int iMaxLingQi = 2000000000;

    public int iJingJiDuanWei;

    public int iCurJingJiExp;

    public int iUpdateJingJiExp;

    public int iTiLi;

    public int iBaseTiLi;

    /// <summary>
    /// Limit for TiLi in AddOrReduceEconomicValue; ModifyEconomicValue can still set TiLi above it.
    /// </summary>
    public int iMaxTiLi = 2000;

    /// <summary>
    /// Diamonds, like iCurJingJiExp, get no cap in any method here.
    /// </summary>
    public int iDiamond;

    public int iMaxDiamond = 2000000000;

    public int iJinBi;

    public int iMaxJinBi = 2000000000;

    public int iYinBi;

    public int iMaxYinBi = 2000000000;

    public int iXingBi;

    public int iMaxXingBi = 2000000000;

    public int iMaxHp;

    public int iCurrHp;

    public int iRecoveryHp;

    public int fAttackRecHp;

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

    public int fMoveSpeed;

    public int fBaseSpeed;

    public int fSpeedAdd;

    public int fSpeedReduce;

    public int fCritHurtRate;

    public int fReduceSkillCold;

    public int fHarmAddRate;

    public int fHarmRedRate;

    public int iDodgeNeed;

    public int iCritNeed;

    public int iDefenseNeed;

    public int fBaseAttackRange;

    public int fAttackRange;

    public int fBaseAttackInterval;

    public int fAttackInterval;

    public int fZhanLiCanShu;

    public int iStoryProcess;

    /// <summary>
    /// Only element is allocated; curShengWangAttr and nextShengWangAttr stay null until assigned
    /// elsewhere.
    /// </summary>
    public Player()
    {
        element = new Dictionary<string, CharacterElement>();
    }

    /// <summary>
    /// Writes the field matching type, and types without a case fall to default and are ignored. A
    /// new attribute field needs a case here and in GetPlayerAttribute, plus an entry in CloneSelf
    /// if it should be copied.
    /// </summary>
    public void SetPlayerAttribute(EnumManager.EnumAttrType type, int value)
    {
        switch (type)
        {
            case EnumManager.EnumAttrType.iCurrHp:
                iCurrHp = value;
                break;
            case EnumManager.EnumAttrType.iCurEnergy:
                iCurEnergy = value;
                break;
            case EnumManager.EnumAttrType.iMaxEnergy:
                iMaxEnergy = value;
                break;
            case EnumManager.EnumAttrType.iMaxHp:
                iMaxHp = value;
                break;
            case EnumManager.EnumAttrType.iAttack:
                iAttack = value;
                break;
            case EnumManager.EnumAttrType.iDefense:
                iDefense = value;
                break;
            case EnumManager.EnumAttrType.iPoFang:
                iPoFang = value;
                break;
            case EnumManager.EnumAttrType.iCrit:
                iCrit = value;
                break;
            case EnumManager.EnumAttrType.iTenacity:
                iTenacity = value;
                break;
            case EnumManager.EnumAttrType.iHit:
                iHit = value;
                break;
            case EnumManager.EnumAttrType.iDodge:
                iDodge = value;
                break;
            case EnumManager.EnumAttrType.iRecoveryHp:
                iRecoveryHp = value;
                break;
            case EnumManager.EnumAttrType.iRecEnergy:
                iRecEnergy = value;
                break;
            case EnumManager.EnumAttrType.iAttackRecEnergy:
                iAttackRecEnergy = value;
                break;
            case EnumManager.EnumAttrType.iDefenseNeed:
                iDefenseNeed = value;
                break;
            case EnumManager.EnumAttrType.iCritNeed:
                iCritNeed = value;
                break;
            case EnumManager.EnumAttrType.iDodgeNeed:
                iDodgeNeed = value;
                break;
            case EnumManager.EnumAttrType.fMoveSpeed:
                fMoveSpeed = value;
                break;
            case EnumManager.EnumAttrType.fAttackInterval:
                fAttackInterval = value;
                break;
            case EnumManager.EnumAttrType.fAttackRange:
                fAttackRange = value;
                break;
            case EnumManager.EnumAttrType.fBaseSpeed:
                fBaseSpeed = value;
                break;
            case EnumManager.EnumAttrType.fBaseAttackInterval:
                fBaseAttackInterval = value;
                break;
            case EnumManager.EnumAttrType.fBaseAttackRange:
                fBaseAttackRange = value;
                break;
            case EnumManager.EnumAttrType.fSpeedAdd:
                fSpeedAdd = value;
                break;
            case EnumManager.EnumAttrType.fSpeedReduce:
                fSpeedReduce = value;
                break;
            case EnumManager.EnumAttrType.fAttackRecHp:
                fAttackRecHp = value;
                break;
            case EnumManager.EnumAttrType.fCritHurtRate:
                fCritHurtRate = value;
                break;
            case EnumManager.EnumAttrType.fHarmAddRate:
                fHarmAddRate = value;
                break;
            case EnumManager.EnumAttrType.fHarmRedRate:
                fHarmRedRate = value;
                break;
            case EnumManager.EnumAttrType.fReduceSkillCold:
                fReduceSkillCold = value;
                break;
            case EnumManager.EnumAttrType.fZhanLiCanShu:
                fZhanLiCanShu = value;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Mirrors SetPlayerAttribute case for case; an unmatched type returns 0, which looks the same
    /// as a stored zero.
    /// </summary>
    public int GetPlayerAttribute(EnumManager.EnumAttrType type)
    {
        int value = 0;

        switch (type)
        {
            case EnumManager.EnumAttrType.iCurrHp:
                value = iCurrHp;
                break;
            case EnumManager.EnumAttrType.iCurEnergy:
                value = iCurEnergy;
                break;
            case EnumManager.EnumAttrType.iMaxEnergy:
                value = iMaxEnergy;
                break;
            case EnumManager.EnumAttrType.iMaxHp:
                value = iMaxHp;
                break;
            case EnumManager.EnumAttrType.iAttack:
                value = iAttack;
                break;
            case EnumManager.EnumAttrType.iDefense:
                value = iDefense;
                break;
            case EnumManager.EnumAttrType.iPoFang:
                value = iPoFang;
                break;
            case EnumManager.EnumAttrType.iCrit:
                value = iCrit;
                break;
            case EnumManager.EnumAttrType.iTenacity:
                value = iTenacity;
                break;
            case EnumManager.EnumAttrType.iHit:
                value = iHit;
                break;
            case EnumManager.EnumAttrType.iDodge:
                value = iDodge;
                break;
            case EnumManager.EnumAttrType.iRecoveryHp:
                value = iRecoveryHp;
                break;
            case EnumManager.EnumAttrType.iRecEnergy:
                value = iRecEnergy;
                break;
            case EnumManager.EnumAttrType.iAttackRecEnergy:
                value = iAttackRecEnergy;
                break;
            case EnumManager.EnumAttrType.iDefenseNeed:
                value = iDefenseNeed;
                break;
            case EnumManager.EnumAttrType.iCritNeed:
                value = iCritNeed;
                break;
            case EnumManager.EnumAttrType.iDodgeNeed:
                value = iDodgeNeed;
                break;
            case EnumManager.EnumAttrType.fMoveSpeed:
                value = fMoveSpeed;
                break;
            case EnumManager.EnumAttrType.fAttackInterval:
                value = fAttackInterval;
                break;
            case EnumManager.EnumAttrType.fAttackRange:
                value = fAttackRange;
                break;
            case EnumManager.EnumAttrType.fBaseSpeed:
                value = fBaseSpeed;
                break;
            case EnumManager.EnumAttrType.fBaseAttackInterval:
                value = fBaseAttackInterval;
                break;
            case EnumManager.EnumAttrType.fBaseAttackRange:
                value = fBaseAttackRange;
                break;
            case EnumManager.EnumAttrType.fSpeedAdd:
                value = fSpeedAdd;
                break;
            case EnumManager.EnumAttrType.fSpeedReduce:
                value = fSpeedReduce;
                break;
            case EnumManager.EnumAttrType.fAttackRecHp:
                value = fAttackRecHp;
                break;
            case EnumManager.EnumAttrType.fCritHurtRate:
                value = fCritHurtRate;
                break;
            case EnumManager.EnumAttrType.fHarmAddRate:
                value = fHarmAddRate;
                break;
            case EnumManager.EnumAttrType.fHarmRedRate:
                value = fHarmRedRate;
                break;
            case EnumManager.EnumAttrType.fReduceSkillCold:
                value = fReduceSkillCold;
                break;
            case EnumManager.EnumAttrType.fZhanLiCanShu:
                value = fZhanLiCanShu;
                break;
            default:
                break;
        }

        return value;
    }

    /// <summary>
    /// JingYan reads iCurExp and JingJiExp reads iCurJingJiExp, and the other types read their
    /// same-named field. An unmatched type gives 0, so skill checks treat it as an empty balance.
    /// </summary>
    public int GetEconomicValue(EnumManager.EnumEconomicValue type)
    {
        int data = 0;
        switch (type)
        {
            case EnumManager.EnumEconomicValue.JingYan:
                data = iCurExp;
                break;
            case EnumManager.EnumEconomicValue.ShengWang:
                data = iShengWang;
                break;
            case EnumManager.EnumEconomicValue.JingJiJF:
                data = iJingJiJF;
                break;
            case EnumManager.EnumEconomicValue.GongHuiGX:
                data = iGongHuiGX;
                break;
            case EnumManager.EnumEconomicValue.RongYu:
                data = iRongYu;
                break;
            case EnumManager.EnumEconomicValue.LingQi:
                data = iLingQi;
                break;
            case EnumManager.EnumEconomicValue.JingJiExp:
                data = iCurJingJiExp;
                break;
            case EnumManager.EnumEconomicValue.TiLi:
                data = iTiLi;
                break;
            case EnumManager.EnumEconomicValue.Diamond:
                data = iDiamond;
                break;
            case EnumManager.EnumEconomicValue.JinBi:
                data = iJinBi;
                break;
            case EnumManager.EnumEconomicValue.YinBi:
                data = iYinBi;
                break;
            case EnumManager.EnumEconomicValue.XingBi:
                data = iXingBi;
                break;
            default:
                break;
        }
        return data;
    }
    /// <summary>
    /// Adds value to iDiamond with no cap, then updates VIP progress and posts a local chat
    /// message.
    /// </summary>
    public void RechargeDiamond(int value)
    {
        iDiamond += value;
        if (value > 0)
        {
            // VIPManager.iRechargedIngot is static and grows only on positive recharges. Example:
            // counter 90, threshold 100, recharge 20 gives 110, which reaches the threshold and
            // calls RefreshVIPdata.
            VIPManager.iRechargedIngot+=value;
            if (VIPManager.iRechargedIngot >= VIPManager.iUpdateIngot)
            {
                Control.vipManager.RefreshVIPdata();
            }
        }
        // A zero value changes nothing and posts no message, and a loss is shown with its absolute
        // amount.
        if (value > 0)
        {
            ChatSystemManager.HandleLoaclMessage(string.Format(S._("获得{0}钻石"), value), ChatMessageChannel.Local, 0);
        }
        else if (value < 0)
        {
            ChatSystemManager.HandleLoaclMessage(string.Format(S._("失去{0}钻石"), Mathf.Abs(value)), ChatMessageChannel.Local, 0);
        }
    }
    /// <summary>
    /// Adds value to one balance (a negative value spends) and returns the tip text. A zero value
    /// returns an empty string at once, so no tip, statistic or negative check runs. tipsType 0
    /// also returns empty. strFrome is the source tag written into the statistics line and the
    /// feedback mail.
    /// </summary>
    public string AddOrReduceEconomicValue(EnumManager.EnumEconomicValue type, int value, int tipsType = 1, string strFrome ="null")
    {
        string str = string.Empty;
        if (value == 0)
        {
            return str;
        }
        switch (type)
        {
            case EnumManager.EnumEconomicValue.JingYan:
                // Experience changes only while iUpdateExp is positive. Otherwise the amount is
                // dropped, but the tip and statistics below still report it.
                if (iUpdateExp > 0)
                {
                    iCurExp += value;
                }
                break;
            case EnumManager.EnumEconomicValue.ShengWang:
                iShengWang += value;
                // The cap is applied after the add. Example: iShengWang 1,999,999,000 plus 5,000
                // gives 2,000,004,000, which is cut back to 2,000,000,000. The other capped
                // balances work the same way.
                if (iShengWang > iMaxShengWang)
                {
                    iShengWang = iMaxShengWang;
                }
                if (value > 0)
                {
                    iCurShengWang += value;
                }
                break;
            case EnumManager.EnumEconomicValue.JingJiJF:
                iJingJiJF += value;
                if (iJingJiJF > iMaxJingJiJF)
                {
                    iJingJiJF = iMaxJingJiJF;
                }
                break;
            case EnumManager.EnumEconomicValue.GongHuiGX:
                iGongHuiGX += value;
                if (iGongHuiGX > iMaxGongHuiGX)
                {
                    iGongHuiGX = iMaxGongHuiGX;
                }
                break;
            case EnumManager.EnumEconomicValue.RongYu:
                iRongYu += value;
                if (iRongYu > iMaxRongYu)
                {
                    iRongYu = iMaxRongYu;
                }
                break;
            case EnumManager.EnumEconomicValue.LingQi:
                iLingQi += value;
                if (iLingQi > iMaxLingQi)
                {
                    iLingQi = iMaxLingQi;
                }
                break;
            case EnumManager.EnumEconomicValue.TiLi:
                iTiLi += value;
                if (iTiLi > iMaxTiLi)
                {
                    iTiLi = iMaxTiLi;
                }
                break;
            // JingJiExp and Diamond are not clamped here, and Diamond does not touch the VIP
            // counter that RechargeDiamond updates.
            case EnumManager.EnumEconomicValue.JingJiExp:
                iCurJingJiExp += value;
                break;
            case EnumManager.EnumEconomicValue.Diamond:
                iDiamond += value;
                break;
            case EnumManager.EnumEconomicValue.JinBi:
                iJinBi += value;
                if (iJinBi > iMaxJinBi)
                {
                    iJinBi = iMaxJinBi;
                }
                break;
            case EnumManager.EnumEconomicValue.YinBi:
                iYinBi += value;
                if (iYinBi > iMaxYinBi)
                {
                    iYinBi = iMaxYinBi;
                }
                break;
            case EnumManager.EnumEconomicValue.XingBi:
                iXingBi += value;
                if (iXingBi > iMaxXingBi)
                {
                    iXingBi = iMaxXingBi;
                }
                break;
            default:
                break;
        }

        // The scene override in AddOrReduceTips runs only after this test, so tipsType 0 stays
        // silent in every scene.
        if (tipsType != 0)
        {
            str = AddOrReduceTips(type, value, tipsType);
        }

        // Read back after the change and the clamp, so statistics and the negative check see the
        // final balance, not the requested one.
        int remainValue = GetEconomicValue(type);//作为日志记录

        //上报经济类的指标
        int mbId = 3;
        // Diamond reports 1, JinBi 2 and every other type 3. Example: gaining 50 Diamond from
        // source "shop" with 150 left sends "50|Diamond|1|shop|150", because concatenation writes
        // the enum name. Spending sends the absolute amount.
        if (type == EnumManager.EnumEconomicValue.Diamond)//钻石
            mbId = 1;
        if (type == EnumManager.EnumEconomicValue.JinBi)//金币
            mbId = 2;
        if (value > 0)//获得
            Statistics.GetGameCoin(value + "|" + type + "|" + mbId + "|" + strFrome + "|" + remainValue);
        else if (value < 0)//消费
            Statistics.UseGameCoin(Mathf.Abs(value) + "|" + type + "|" + mbId + "|" + strFrome + "|" + remainValue);

        // A negative balance is left as it is locally. It is reported by mail with the player id,
        // name, type, new value and source, and then a server update for that type is requested.
        if (remainValue < 0)
        {
            //客户端经济数据异常--发送邮件到GM
          MailManager.SendFeedback(true, 1, String.Format("[勿回复]玩家经济数值异常！玩家ID:{0}，名称:{1}，{2}变为{3}，触发原因:{4}", id, strName, type, remainValue, strFrome), null, false);
          Control.playerManager.UpdatePlayerEconomicValue(true, (int)type, null);// 请求服务器同步修正
        }

        return str;
    }

    /// <summary>
    /// Looks up the type's display name in strEnumEconomicValue by (int)type, so every type passed
    /// in must be within that array. tipsType 1 writes a chat line, 2 opens a TipsInfoGUI and 3
    /// does both. Any other value shows nothing but still returns the text.
    /// </summary>
    private string AddOrReduceTips(EnumManager.EnumEconomicValue type, int value, int tipsType = 1)
    {
       // In EWild and EFuliFuben scenes, tips are forced to chat only, overriding a 2 or 3 from
       // the caller.
       if(SceneManager.sceneCore.eSceneType == ESceneType.EWild || SceneManager.sceneCore.eSceneType == ESceneType.EFuliFuben)
       {
           tipsType = 1;
       }
        
        string str = string.Empty;
        if (value > 0)
        {
            str = string.Format(S._("获得：{0} x{1}"), EnumManager.strEnumEconomicValue[(int)type], value);
        }
        else if (value < 0)
        {
            // Losses pick one of two wordings: the type whose integer equals iEnumEconomicValue[7]
            // gets the first, and all other types get the second.
            if ((int)type == EnumManager.iEnumEconomicValue[7])
            {
                str = string.Format(S._("扣除：{0} x{1}"), EnumManager.strEnumEconomicValue[(int)type], Mathf.Abs(value)); 
            }
            else
            {
                str = string.Format(S._("消耗：{0} x{1}"), EnumManager.strEnumEconomicValue[(int)type], Mathf.Abs(value));
            }
        }
        if (value != 0)
        {
            if (tipsType == 1)
            {
                ChatSystemManager.HandleLoaclMessage(str, ChatMessageChannel.Local, false);
            }
            else if (tipsType == 2)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, str, false));
            }
            else if (tipsType == 3)
            {
                ChatSystemManager.HandleLoaclMessage(str, ChatMessageChannel.Local, false);
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, str, false));
            }
        }

        return str;
    }

    /// <summary>
    /// Overwrites a balance with no cap, tip, statistics or negative check, unlike
    /// AddOrReduceEconomicValue. Unmatched types are ignored.
    /// </summary>
    public void ModifyEconomicValue(EnumManager.EnumEconomicValue type, int value)
    {
        switch (type)
        {
            case EnumManager.EnumEconomicValue.JingYan:
                iCurExp = value;
                break;
            case EnumManager.EnumEconomicValue.ShengWang:
                iShengWang = value;
                break;
            case EnumManager.EnumEconomicValue.JingJiJF:
                iJingJiJF = value;
                break;
            case EnumManager.EnumEconomicValue.GongHuiGX:
                iGongHuiGX = value;
                break;
            case EnumManager.EnumEconomicValue.RongYu:
                iRongYu = value;
                break;
            case EnumManager.EnumEconomicValue.LingQi:
                iLingQi = value;
                break;
            case EnumManager.EnumEconomicValue.JingJiExp:
                iCurJingJiExp = value;
                break;
            case EnumManager.EnumEconomicValue.TiLi:
                iTiLi = value;
                break;
            case EnumManager.EnumEconomicValue.Diamond:
                iDiamond = value;
                break;
            case EnumManager.EnumEconomicValue.JinBi:
                iJinBi = value;
                break;
            case EnumManager.EnumEconomicValue.YinBi:
                iYinBi = value;
                break;
            case EnumManager.EnumEconomicValue.XingBi:
                iXingBi = value;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Builds a new Player and fills the combat attributes named in the initializer from
    /// PlayerManager.player, which must be set or reading it throws. Identity, level and currency
    /// fields keep their defaults, and element is the constructor's new empty dictionary. All
    /// copied values are ints, so the copy shares no state with the source.
    /// </summary>
    public Player CloneSelf()
    {
        return new Player
        {
            iCurrHp = PlayerManager.player.iCurrHp,
            iCurEnergy = PlayerManager.player.iCurEnergy,
            iMaxEnergy = PlayerManager.player.iMaxEnergy,
            iMaxHp = PlayerManager.player.iMaxHp,
            iAttack = PlayerManager.player.iAttack,
            iDefense = PlayerManager.player.iDefense,
            iPoFang = PlayerManager.player.iPoFang,
            iCrit = PlayerManager.player.iCrit,
            iTenacity = PlayerManager.player.iTenacity,
            iHit = PlayerManager.player.iHit,
            iDodge = PlayerManager.player.iDodge,
            fMoveSpeed = PlayerManager.player.fMoveSpeed,
            iRecoveryHp = PlayerManager.player.iRecoveryHp,
            iRecEnergy = PlayerManager.player.iRecEnergy,
            fAttackRecHp = PlayerManager.player.fAttackRecHp,
            iAttackRecEnergy = PlayerManager.player.iAttackRecEnergy,
            fCritHurtRate = PlayerManager.player.fCritHurtRate,
            fHarmAddRate = PlayerManager.player.fHarmAddRate,
            fHarmRedRate = PlayerManager.player.fHarmRedRate,
            fReduceSkillCold = PlayerManager.player.fReduceSkillCold,
            fAttackInterval = PlayerManager.player.fAttackInterval,
            fAttackRange = PlayerManager.player.fAttackRange,

            iDefenseNeed = PlayerManager.player.iDefenseNeed,
            iCritNeed = PlayerManager.player.iCritNeed,
            iDodgeNeed = PlayerManager.player.iDodgeNeed,
            fBaseSpeed = PlayerManager.player.fBaseSpeed,
            fBaseAttackInterval = PlayerManager.player.fBaseAttackInterval,
            fBaseAttackRange=PlayerManager.player.fBaseAttackRange,
            fSpeedAdd=PlayerManager.player.fSpeedAdd,
            fSpeedReduce=PlayerManager.player.fSpeedReduce,
        };
    }
}

/*
 * Keeps the player's VIP state, filled in from server replies. InitVipPermission,
 * InitVipRewardData and GetVipReward each work in two calls. With isReq true they send request
 * 1900, 1901 or 1902. With isReq false they parse the reply, reading fields in the exact order the
 * server writes them. The permission reply fills lVipPermission, which GetPermissonBuyEnum and
 * CheckPermisssion search. The reward reply fills aVipLevelRewards and iCanGetRewardCount, which
 * claim replies update and push to the VIP button's notification number. InitVipDes loads
 * per-level texts and costs from a table, and Reset clears the data.
 */
using UnityEngine;
using System.Collections.Generic;
using ComponentEngine;

/**
 * VIP管理类
 * 说明：主要用于管理玩家vip数据
 */
public class VIPManager
{
    private Control control;
    public static int iPlayerVIPLevel = 0;/**玩家Vip等级*/
    public static int iRechargedIngot = 0;/**玩家已充值金额*/
    public static int iUpdateIngot = 0;/**玩家VIP升级需要金额*/
    /// <summary>
    /// Cleared after a successful permission reply; set again by Reset, and by CheckPermisssion
    /// when it finds no permission data.
    /// </summary>
    public static bool isNeedUpdateVipPermission = true;/**是否需要更新vip特权数据*/
    /// <summary>
    /// Cleared after a successful reward reply and set again by Reset.
    /// </summary>
    public static bool isNeedUpdateVipReward = true;/**是否需要更新vip奖励数据*/
    //vip特权数据list
    private List<VIPPermission> lVipPermission = null;
    /**VIP奖励领取信息*/
    public static VipReward[] aVipLevelRewards = null;
    /// <summary>
    /// Rewards claimable now: each unclaimed level reward whose tier is at or below the player's
    /// VIP level, plus the unclaimed daily reward of the player's own tier. It is rebuilt by each
    /// reward reply, lowered by one per claim reply, and shown as the VIP button's number.
    /// </summary>
    public static int iCanGetRewardCount = 0;
    /// <summary>
    /// Both arrays are indexed by VIP level as read from ti_vip.dat, not by row order; see
    /// InitVipDes.
    /// </summary>
    public static string[] aVipDes = null;//vip信息
    public static int[] aVipCost = null;//vip特权花费

    public VIPManager()
    {}
    /***脚本建议调用****/
    /**检查vip系统是否开启*/
    public void CheckVIPSystemEnable()
    {
    }
    /**初始VIP特权数据*/
    public void InitVipPermission(bool isReq = true, Message reMsg = null)
    {
        // The request call only sends 1900. The data changes when the reply is passed back into
        // this method with isReq false. A call with isReq false and a null reMsg does nothing.
        if (isReq)
        {
            Message msg = new Message(1900);
            msg.Send();
            Debuger.Log(this + ":InitVipPermission:请初始化VIP特权数据...");
        }
        else if (reMsg != null)
        {
            string strPrompt = null;
            // The result code comes first. Only 0 is followed by a payload; -1 and -2 pick a
            // prompt, and any other code is ignored without a message.
            short result = reMsg.GetShort();
            Debuger.Log(this + ":InitVipPermission:【【【【" + result + "】】】");
            switch (result)
            {
                case 0:
                    {
                        //角色VIP等级
                        iPlayerVIPLevel = reMsg.GetByte();
                        //已经充值金额
                        iRechargedIngot = reMsg.GetInt();
                        //VIP升级还需要充值
                        iUpdateIngot = reMsg.GetInt();
                        // A remaining amount of zero or less means top VIP level. The code then
                        // makes the two amounts equal, e.g. 5000 recharged with 0 remaining leaves
                        // both iRechargedIngot and iUpdateIngot at 5000.
                        if (iUpdateIngot <= 0)
                        {
                            iUpdateIngot = iRechargedIngot;
                            Debuger.Log("【满级VIP=============】");
                        }
                        Debuger.Log("vip等级：" + iPlayerVIPLevel + ",已充值：" + iRechargedIngot + "，升级需要：" + iUpdateIngot);
                        //特权数量
                        int iLength = reMsg.GetShort();
                        Debuger.Log("特权总数量：" + iLength);
                        // A new list replaces the old one, so repeated replies never pile up
                        // entries. Each entry's fields are read in wire order: short enum, byte
                        // allow, short total, short left, byte VIP level, short player level, byte
                        // money type, int cost. Reading one out of order shifts every later field.
                        lVipPermission = new List<VIPPermission>();
                        for (int i = 0; i < iLength; i++)
                        {
                            VIPPermission vPv = new VIPPermission();
                            vPv.iEnum = (EnumPermission)reMsg.GetShort();
                            int iAllowType = reMsg.GetByte();
                            bool isAll = false;
                            // Only an allow byte of exactly 1 grants the permission; 0 or any
                            // other value leaves it denied until CheckPermisssion finds that the
                            // player level has been met.
                            if (iAllowType == 1)
                            {
                                isAll = true;
                            }
                            vPv.isAllow = isAll;
                            vPv.iTotalCount = reMsg.GetShort();
                            vPv.iLeftCount = reMsg.GetShort();

                            vPv.iVipLevel = reMsg.GetByte();
                            vPv.iPlayerLevel = reMsg.GetShort();
                            vPv.iMoneyType = reMsg.GetByte();
                            vPv.iCostMoney = reMsg.GetInt();
                            lVipPermission.Add(vPv);
                        }
                        // Pushes the newly read VIP level to the player's state display.
                        ChangeVipShow();
                        isNeedUpdateVipPermission = false;

                        //通知商城NPC，特权不同，相当于方正不同
                        BusinessManager.isNeedUpdateNPCSell = true;
                        //如果此时是打开vip特权界面的，就刷新数据
                        VIPDesGUI vIPDesGUI = (VIPDesGUI)Control.guiManager.FindGUI((int)GUIType.VIPDesGUI);
                        // The privilege window is refreshed only when FindGUI returns it;
                        // otherwise the new data is simply stored.
                        if (vIPDesGUI != null)
                        {
                            vIPDesGUI.SetCurShowLevel(iPlayerVIPLevel);
                        }
                        break;
                    }
                case -1:
                    strPrompt = S._("初始化VIP特权数据，失败！（错误码：-1）");
                    break;
                case -2:
                    strPrompt = S._("初始化VIP特权数据，服务器错误！（错误码：-2）");
                    break;
            }
            // Failure prompts are shown only when FightGUI.isNeedShowVIP is set. On success
            // strPrompt stays null, so no prompt is shown either way.
            if (FightGUI.isNeedShowVIP)
            {//是否需要提示
                if (strPrompt != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, strPrompt, CommonText.textColors[(int)ColorType.Red], false));
                }
            }
        }
    }
    /**初始VIP奖励数据*/
    public void InitVipRewardData(bool isReq = true, Message reMsg = null)
    {
        // Sends 1901. The reward array and the claimable count change only when the reply comes
        // back through this method with isReq false.
        if (isReq)
        {
            Message msg = new Message(1901);
            msg.Send();
            Debuger.Log(this + ":InitVipRewardData:初始VIP奖励数据...");
        }
        else if (reMsg != null)
        {
            string strPrompt = null;
            short result = reMsg.GetShort();
            Debuger.Log(this + ":InitVipRewardData:【【【【" + result + "】】】");
            switch (result)
            {
                case 0:
                    {
                        // The claimable count is rebuilt from this reply alone, so earlier counts
                        // never carry over.
                        iCanGetRewardCount = 0;
                        iPlayerVIPLevel = reMsg.GetByte();
                        //每日奖励是否领取 0:没有领取 1：已经领取
                        byte iIsReceivedByDay = reMsg.GetByte();
                        int count = reMsg.GetShort();
                        // Old data is dropped even when the reply lists no tiers. A count of 0
                        // leaves aVipLevelRewards null, which GetVipReward checks before scanning.
                        aVipLevelRewards = null;
                        if (count > 0)
                        {
                            // Sized count+1 and filled at each entry's own VIP level, not by
                            // arrival order. With tiers 1..count, slot 0 stays null. The reply's
                            // tier levels must lie in 0..count, and readers skip null slots.
                            aVipLevelRewards = new VipReward[count+1];
                            for (int i = 0; i < count; i++)
                            {
                                VipReward tmpVipReward = new VipReward();

                                tmpVipReward.iVipLevel = reMsg.GetByte();
                                int iIsReceived = reMsg.GetByte();//是否领取
                                // Level reward state. A claimed reward gets flag 0. An unclaimed
                                // reward gets flag 2 while the player's VIP level is below the
                                // tier, and otherwise flag 1, which also adds to the count. E.g.
                                // with player VIP 3: unclaimed tier 2 gives 1, unclaimed tier 5
                                // gives 2.
                                if (iIsReceived == 0)
                                {
                                    if (iPlayerVIPLevel < tmpVipReward.iVipLevel)
                                    {//还不能领取
                                        tmpVipReward.iFlag = 2;
                                    }
                                    else
                                    {//等级满足
                                        tmpVipReward.iFlag = 1;
                                        iCanGetRewardCount++;
                                    }
                                }
                                else
                                {//已经领取
                                    tmpVipReward.iFlag = 0;
                                }
                                //奖励物品列表
                                int rewardCount = reMsg.GetShort();
                                if (rewardCount > 0)
                                {
                                    tmpVipReward.aRewards = new Reward[rewardCount];
                                    for (int j = 0; j < rewardCount; j++)
                                    {
                                        tmpVipReward.aRewards[j] = new Reward();
                                        tmpVipReward.aRewards[j].iType = reMsg.GetByte();
                                        tmpVipReward.aRewards[j].id = reMsg.GetInt();
                                        tmpVipReward.aRewards[j].iNum = reMsg.GetInt();
                                        tmpVipReward.aRewards[j].strName = reMsg.GetString();
                                        tmpVipReward.aRewards[j].strIcon = reMsg.GetString();
                                        tmpVipReward.aRewards[j].iQuality = reMsg.GetByte();
                                        tmpVipReward.aRewards[j].iPlayerLevel = reMsg.GetShort();
                                        tmpVipReward.aRewards[j].strDes = reMsg.GetString();
                                    }
                                }
                                //每日奖励
                                int dayRewardCount = reMsg.GetShort();
                                // dayReward exists only for tiers that send daily items, so
                                // dayReward can be null on other tiers.
                                if (dayRewardCount > 0)
                                {
                                    tmpVipReward.dayReward = new VipReward();

                                    // The one daily-claimed byte read above applies only to the
                                    // tier equal to the player's VIP level, so at most one daily
                                    // reward adds to iCanGetRewardCount.
                                    if (tmpVipReward.iVipLevel < iPlayerVIPLevel)
                                    {//玩家VIP等级大于该档，不显示每日奖励
                                        tmpVipReward.dayReward.iFlag = 0;
                                    }
                                    else if (tmpVipReward.iVipLevel == iPlayerVIPLevel)
                                    {//玩家VIP等级等于该档，显示、可领、或已领
                                        if (iIsReceivedByDay == 0)
                                        {
                                            tmpVipReward.dayReward.iFlag = 1;
                                            iCanGetRewardCount++;
                                        }
                                        else
                                        {
                                            tmpVipReward.dayReward.iFlag = 0;
                                        }
                                    }
                                    else
                                    {//玩家VIP等级小于该档， 不显示
                                        tmpVipReward.dayReward.iFlag = 2;
                                    }
                                    tmpVipReward.dayReward.aRewards = new Reward[dayRewardCount];
                                    for (int k = 0; k < dayRewardCount; k++)
                                    {
                                        tmpVipReward.dayReward.aRewards[k] = new Reward();
                                        tmpVipReward.dayReward.aRewards[k].iType = reMsg.GetByte();
                                        tmpVipReward.dayReward.aRewards[k].id = reMsg.GetInt();
                                        tmpVipReward.dayReward.aRewards[k].iNum = reMsg.GetInt();
                                        tmpVipReward.dayReward.aRewards[k].strName = reMsg.GetString();
                                        tmpVipReward.dayReward.aRewards[k].strIcon = reMsg.GetString();
                                        tmpVipReward.dayReward.aRewards[k].iQuality = reMsg.GetByte();
                                        tmpVipReward.dayReward.aRewards[k].iPlayerLevel = reMsg.GetShort();
                                        tmpVipReward.dayReward.aRewards[k].strDes = reMsg.GetString();
                                    }
                                }
                                
                                // A repeated tier level overwrites the earlier entry, but the
                                // count that entry added stays in iCanGetRewardCount.
                                aVipLevelRewards[tmpVipReward.iVipLevel] = tmpVipReward;
                            }
                        }

                        isNeedUpdateVipReward = false;
                        // Publishes the rebuilt count to the VIP button. The daily login manager
                        // then rechecks its reward states, which may depend on this count.
                        Control.fightGUI.SetNotifyNum(BtnFunc.vip, 0, iCanGetRewardCount);
                        Control.dailyLoginManager.CheckAllRewardState(0);
                        break;
                    }
                case -1:
                    strPrompt = S._("初始VIP奖励数据，失败！（错误码：-1）");
                    break;
                case -2:
                    strPrompt = S._("初始VIP奖励数据，服务器出错！（错误码：-2）");
                    break;
            }
            if (FightGUI.isNeedShowVIP)
            {//是否需要提示
                if (strPrompt != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, strPrompt, CommonText.textColors[(int)ColorType.Red], false));
                }
            }
        }
    }
    /**领取奖励, 0:每日奖励，其他：对应VIP等级的奖励*/
    public void GetVipReward(bool isReq, int type, Message reMsg = null)
    {
        // Sends 1902 with the type as one byte: 0 for the daily reward, otherwise a VIP level. It
        // then turns on MessageHandler's sending status with id 11902.
        if (isReq)
        {
            Message msg = new Message(1902);
            msg.PutByte((byte)type);
            msg.Send();
            MessageHandler.EnableSendingStatus(11902);
            Debuger.Log(this + ":GetVipReward:领取VIP奖励...type = " + type);
        }
        else if (reMsg != null)
        {
            string strPrompt = null;
            short result = reMsg.GetShort();
            // The reply echoes the requested type, and the flags below are updated from this
            // echoed value rather than from the caller's argument.
            int for_type = reMsg.GetByte();
            Debuger.Log(this + ":GetVipReward:【【【【" + result + "】】】req_type = " + for_type);
            switch (result)
            {
                case 0:
                    {
                        // reward_id is used as the count of (byte kind, int amount) pairs that
                        // follow. Each pair is added to the player's economic values with the
                        // description built here. E.g. for_type 3 gives the level-3 text, and 0
                        // gives the daily text.
                        short reward_id = reMsg.GetShort();
                        string des = S._("领取VIP奖励");
                        if (for_type == 0)
                        {
                            des = S._("领取VIP每日奖励");
                        }
                        else{
                            des = string.Format(S._("领取VIP{0}等级奖励"), for_type);
                        }
                        if (reward_id > 0)
                        {
                            for (int i = 0; i < reward_id; i++)
                            {
                                int for_econemic_color = reMsg.GetByte();
                                int value = reMsg.GetInt();
                                PlayerManager.player.AddOrReduceEconomicValue(
                                    (EnumManager.EnumEconomicValue)for_econemic_color, value, (byte)EnumManager.OperanType.Add, des);
                            }
                        }
                        // Marks the claimed reward locally. For type 0 this is the daily reward of
                        // the tier equal to the player's VIP level; otherwise it is the level
                        // reward of the tier equal to for_type. Every matching non-null slot is
                        // updated.
                        if (aVipLevelRewards != null)
                        {
                            for (int i = 0; i < aVipLevelRewards.Length; i++)
                            {
                                if (aVipLevelRewards[i] == null)
                                {
                                    continue;
                                }
                                if (for_type == 0)
                                {//领取每日奖励
                                    if (aVipLevelRewards[i].iVipLevel == iPlayerVIPLevel)
                                    {
                                        aVipLevelRewards[i].dayReward.iFlag = 0;
                                    }
                                }
                                else
                                {//领取等级奖励
                                    if (aVipLevelRewards[i].iVipLevel == for_type)
                                    {
                                        aVipLevelRewards[i].iFlag = 0;
                                    }
                                }
                            }
                        }
                        // The count is lowered by one instead of being recounted from the array,
                        // so it stays in step only if it was right before.
                        iCanGetRewardCount--;
                        Control.fightGUI.SetNotifyNum(BtnFunc.vip, 0, iCanGetRewardCount);
                        Control.dailyLoginManager.CheckAllRewardState(0);
                        break;
                    }
                case -1:
                    strPrompt = S._("领取VIP奖励，失败！（错误码：-1）");
                    break;
                case -2:
                    strPrompt = S._("领取VIP奖励，服务器错误！（错误码：-2）");
                    break;
                case -3:
                    strPrompt = S._("包裹空间不足！");
                    break;
                // -4 means the server already has the reward as claimed. The local entry is marked
                // claimed and the count lowered in the same way as on success, so the client
                // matches the server while the prompt is still shown.
                case -4:
                    strPrompt = S._("该奖励已领取！");
                    if (aVipLevelRewards != null)
                    {
                        for (int i = 0; i < aVipLevelRewards.Length; i++)
                        {
                            if (aVipLevelRewards[i] == null)
                            {
                                continue;
                            }
                            if (for_type == 0)
                            {//领取每日奖励
                                if (aVipLevelRewards[i].iVipLevel == iPlayerVIPLevel)
                                {
                                    aVipLevelRewards[i].dayReward.iFlag = 0;
                                }
                            }
                            else
                            {//领取等级奖励
                                if (aVipLevelRewards[i].iVipLevel == for_type)
                                {
                                    aVipLevelRewards[i].iFlag = 0;
                                }
                            }
                        }
                    }
                    iCanGetRewardCount--;
                    Control.fightGUI.SetNotifyNum(BtnFunc.vip, 0, iCanGetRewardCount);
                    Control.dailyLoginManager.CheckAllRewardState(0);
                    break;
                case -5:
                    strPrompt = S._("您还不能领取该VIP等级的奖励！");
                    break;
            }
            // Unlike the two init methods, claim prompts are shown whatever FightGUI.isNeedShowVIP
            // is.
            if (strPrompt != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, strPrompt, CommonText.textColors[(int)ColorType.Red], false));
            }
        }
    }
    /**初始VIP字段相关内容*/
    //vip信息
    public void InitVipDes(bool isInit)
    {
        // isInit true reads ti_vip.dat through Resource.ReadTable. If the table can't be read,
        // both arrays keep their old values. isInit false sets both arrays to null.
        if (isInit)
        {
            FileIO fileIO = Resource.ReadTable("ti_vip.dat", true);
            if (fileIO != null)
            {
                int iLength = fileIO.GetShort();
                // One spare slot because rows are stored at their level byte. Levels 1..N fit N+1
                // slots, and slot 0 keeps null or 0 unless a level 0 row exists.
                aVipDes = new string[iLength + 1];
                aVipCost = new int[iLength + 1];
                for (int i = 0; i < iLength; i++)
                {
                    short iLevel = fileIO.GetByte();
                    int iCost = fileIO.GetInt();//升级所需充值金额
                    // The two gift fields are read only to step past them to the description;
                    // their values are not kept.
                    int iShareLvGift = fileIO.GetInt();//分级礼包类型
                    int iShareCoin = fileIO.GetInt();//获取礼包金额
                    string des = fileIO.GetString();
                    aVipDes[iLevel] = des;
                    aVipCost[iLevel] = iCost;
                }
                fileIO.Close();
            }
        }
        else
        {
            aVipDes = null;
            aVipCost = null;
        }
    }
    /*******外部接口******/
    /**获得VIP权限的数据*/
    public VIPPermission GetPermissonBuyEnum(EnumPermission pm)
    {
        // Returns the first entry whose enum matches. It returns null before permission data is
        // loaded or when no entry matches, and null entries are skipped.
        if (lVipPermission == null)
        {
            return null;
        }
        for (int i = 0; i < lVipPermission.Count; i++)
        {
            if (lVipPermission[i] != null && lVipPermission[i].iEnum == pm)
            {
                return lVipPermission[i];
            }
        }
        return null;
    }

    /**检查该功能是否可用，条件:VIP<=玩家VIP, 玩家等级<=玩家等级； 不满足，弹出对应提示框*/
    public bool CheckPermisssion(EnumPermission pm)
    {
        // Missing or empty data counts as denied. The player gets a prompt and the permission data
        // is flagged for update.
        if (lVipPermission == null || lVipPermission.Count <= 0)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("获取玩家VIP数据出错，请打开vip特权界面进行更新！"),
                                CommonText.textColors[(int)ColorType.Red], false));
            isNeedUpdateVipPermission = true;
            return false;
        }
        for (int i = 0; i < lVipPermission.Count; i++)
        {
            // Only the first entry with this enum decides the result; later duplicates are never
            // reached.
            if (lVipPermission[i].iEnum == pm)
            {
                if (lVipPermission[i].isAllow)
                {
                    return true;
                }
                // A permission with a price is passed to OpenQuestionGUI, and the check returns
                // false without a tip.
                if (lVipPermission[i].iCostMoney > 0)
                {//提示询问花钱同意
                    OpenQuestionGUI(lVipPermission[i]);
                }
                else
                {
                    string strPrompt;
                    string strSuggest = S._("方可使用该功能！");
                    // Meeting the player level alone passes, and isAllow is set so later checks
                    // return at once. E.g. requirement level 30: a level 32 player gets true; a
                    // level 25 player with iVipLevel 2 gets a prompt naming level 30 or VIP 2.
                    if (lVipPermission[i].iPlayerLevel > 0)
                    {
                        if (PlayerManager.player.iLevel >= lVipPermission[i].iPlayerLevel)
                        {//玩家等级判定
                            lVipPermission[i].isAllow = true;
                            return true;
                        }
                        if (lVipPermission[i].iVipLevel > 0)
                        {
                            strPrompt = string.Format(S._("角色等级达到{0}级，或者VIP等级达到{1}级，{2}"), 
                                 lVipPermission[i].iPlayerLevel, lVipPermission[i].iVipLevel, strSuggest);
                        }
                        else
                        {
                            strPrompt = string.Format(S._("角色等级达到{0}级，{1}"), 
                                 lVipPermission[i].iPlayerLevel, strSuggest);
                        }
                    }
                    else if (lVipPermission[i].iVipLevel > 0)
                    {
                        strPrompt = string.Format(S._("VIP等级达到{0}级，{1}"), 
                            lVipPermission[i].iVipLevel, strSuggest);
                    }
                    else
                    {
                        // A row with neither a player level nor a VIP level requirement gets an
                        // error prompt.
                        strPrompt = S._("读取VIP特权数据出错，填表有误！");
                    }
                    
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, strPrompt,
                                        CommonText.textColors[(int)ColorType.Red], false));
                }
                return false;
            }
        }
        // No entry for pm at all: the prompt names the enum value and the check denies.
        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format(S._("查询该功能VIP特权数据出错！({0})"), pm),
            CommonText.textColors[(int)ColorType.Red], false));
        return false;
    }
    /**询问是否要花金币升级VIP*/
    private void OpenQuestionGUI(VIPPermission pm)
    {
        EnumPermission curPm = pm.iEnum;
    }
    /**改变显示*/
    public void ChangeVipShow()
    {
        // VIP level 0 is never pushed to the display, and nothing happens before playerState
        // exists.
        if (iPlayerVIPLevel > 0 && PlayerManager.playerState != null)
        {
            PlayerManager.playerState.Draw.ModifyVipLevel(iPlayerVIPLevel);
        }
    }
    /// <summary>
    /// Only sends both requests; the data changes later, as each reply is handled.
    /// </summary>
    public void RefreshVIPdata()
    {
        this.InitVipPermission(true, null);
        this.InitVipRewardData(true,null);
    }
    /// <summary>
    /// One VIP tier's level reward. The same type holds the tier's daily reward in dayReward, whose
    /// own dayReward stays null.
    /// </summary>
    public class VipReward
    {
        public int iVipLevel;
        public int iFlag;/**0:已经领取，1：可以领取，2：不可领取*/
        public Reward[] aRewards;//Vip升级奖励
        public VipReward dayReward;//Vip每日奖励
    }
    /// <summary>
    /// Clears the permission, reward and table data, flags both kinds for update and sets the VIP
    /// button's number to 0. The VIP level and recharge amounts keep their values.
    /// </summary>
    public void Reset(){
        lVipPermission = null;
        aVipLevelRewards = null;
        isNeedUpdateVipPermission = true;
        isNeedUpdateVipReward = true;
        aVipDes = null;
        aVipCost = null;
        iCanGetRewardCount = 0;

        Control.fightGUI.SetNotifyNum(BtnFunc.vip, 0, iCanGetRewardCount);
    }
}

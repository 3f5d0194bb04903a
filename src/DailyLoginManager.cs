using System;
using System.Collections.Generic;
using System.Security;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;
using NSpeex;
using ICSharpCode.SharpZipLib.Zip; 
using ComponentEngine;

/// <summary>
/// All reward data is held in static fields, so every instance reads and writes one shared set of
/// state; isNeedRemindBuyMonthCard is the only per-instance field.
/// </summary>
public class DailyLoginManager
{
    /// <summary>
    /// One reward entry type shared by the month, daily-login and seven-day arrays; each array uses
    /// a different field as its key and only the fields its reader fills.
    /// </summary>
    public class DailyRewards
    {
        public bool isSignInFlag;//是否点击签到
        public int iSignInQianDaoTimes;//签到次数
        public short sSignInQianDaoLevel;
        /// <summary>
        /// Month entries use this as a sign-count threshold compared with iTotalSignDays;
        /// daily-login entries use it as the day number that a successful GetDailyLoginReward reply
        /// is matched on.
        /// </summary>
        public int iLoginDays;
        /// <summary>
        /// Filled only for seven-day entries; GetSevenDayReward matches the echoed day against it,
        /// and those entries also carry strSevenDayDes.
        /// </summary>
        public int iCreatRoleDays;
       
        public string strSevenDayDes;
        /// <summary>
        /// The server sends this value; afterwards the client moves it locally: month entries drop
        /// from 1 to 2 when the sign count is short and rise from 2 to 1 after signing, and any
        /// successful claim sets it to 0.
        /// </summary>
        public int iFlag; //0已领取,1可以领取,2不可领取
        public Reward[] aRewards;
    }

    /// <summary>
    /// Each of these three arrays is replaced only when its reply count is positive, so a zero
    /// count leaves the previous array in place until Reset sets it to null.
    /// </summary>
    public static DailyRewards[] aDailyLoginRewards;//每日签到奖励
    public static DailyRewards[] aMonthLoginRewards; //月签到达标奖励
    public static DailyRewards[] aSevenDayRewards; //七日登录奖励

    /// <summary>
    /// Last string of the init reply; IsNeedShowCDKeyReward shows the CD-key page only when it is
    /// non-null and non-empty.
    /// </summary>
    public static string strCDKeyDes;//激活码说明


    public static int iCurMonth;
    public static int iMonthDayCount;
    /// <summary>
    /// One-based: CheckAllRewardState reads aLoginDays[iCurDay - 1] and guards against 0 or a value
    /// past the month, which is the state before the init reply.
    /// </summary>
    public static int iCurDay; //当前几号
    /// <summary>
    /// Feeds the weekday formula in ReadDailyMonthMsg; each later day's weekday is an offset from
    /// this one.
    /// </summary>
    public static int iFirstDayWeek; //第一号是星期几
    /// <summary>
    /// Set to signed plus repair-signed days from the init reply, then raised by one on each
    /// successful sign or repair-sign; month-reward thresholds compare against it.
    /// </summary>
    public static int iTotalSignDays;//已经签到的天数
    public static int iTotalBuQian;//可以补签的次数//这个最终没用啊。。。。
    /// <summary>
    /// CheckRepairSign uses iAlreadyBuQian + 1, the number of the next repair-sign, to choose its
    /// cost tier; a successful HandleRepairSign reply raises it.
    /// </summary>
    public static int iAlreadyBuQian;//已经补签的次数
    /// <summary>
    /// One cost tier read from the init reply as byte, byte, int; CheckRepairSign takes the first
    /// tier in list order whose iMinTime is at most the upcoming repair-sign count.
    /// </summary>
    public class BuQianCost
    {
        public int iMinTime;//第几次补签
        /// <summary>
        /// Currency type passed through EnumManager; a tier with type 0 and cost 0 is treated as
        /// free by CheckRepairSign.
        /// </summary>
        public int iCostType;
        public int iCostNum;
    }
    /// <summary>
    /// Rebuilt only when the init reply lists at least one tier; while null or empty, repair-sign
    /// requests are sent without a confirmation dialog.
    /// </summary>
    public static List<BuQianCost> listBuQianCost;
    /// <summary>
    /// One calendar cell; aLoginDays[i] holds day i + 1, so every lookup by a day number from the
    /// server subtracts one.
    /// </summary>
    public class LoginDay
    {
        public int iDay;
        /// <summary>
        /// Ranges 1 to 7: ReadDailyMonthMsg stores 7 where the modulo gives 0.
        /// </summary>
        public int iWeek;
        public bool isSpecialDay;//是否特殊节日
        /// <summary>
        /// Name of the special day; sign and repair-sign success tips insert it when the reply's
        /// broadcast byte is 1.
        /// </summary>
        public string strSpecialDay;
        public Reward[] aRewards;
        public bool isSign; //今日是否已经签到
        public bool isCanBuQian;//是否可以补签
        public bool isAlreadyBuQian;//已经补签过了
    }
    /// <summary>
    /// Length equals iMonthDayCount; a day number outside 1..length in any reply would index past
    /// it and throw.
    /// </summary>
    public static LoginDay[] aLoginDays;//每月各天数据

    /// <summary>
    /// Overwritten by the init reply and by every online-claim and offline-claim reply; online
    /// round budgets, offline-activity thresholds and anti-addiction delays are all measured
    /// against it.
    /// </summary>
    public static int iPlayerOnlineTime;//玩家当前总在线时长

    /// <summary>
    /// One online-time round; rounds are consumed in order, so iOnLineTotalTime is the time this
    /// round needs after the earlier rounds, and iOnLineLeftTime is what is still lacking, 0 once
    /// reached.
    /// </summary>
    public class OnLineRewards
    {
        public int iOnLineRound;
        public int iOnLineTotalTime;
        public int iOnLineLeftTime;

        /// <summary>
        /// Set only for the round SetCurRoundTiming starts; it has to be removed from
        /// eventTimerManager before being dropped, which Reset and the -3 reply of GetOnLineAward
        /// do.
        /// </summary>
        public RewardOnLineTimeEvent leftTimeEvent;
        public int iFlag; //0已领取,1可以领取,2不可领取
        public Reward[] aRewards;
    }
    public static OnLineRewards[] aOnLineRewards;

    /// <summary>
    /// One offline-activity compensation entry; iNeedOnlineTime is compared with iPlayerOnlineTime,
    /// and while it is not reached leftTimeEvent counts down the difference.
    /// </summary>
    public class OffLineRewards
    {
        public int iActivityId; //活动ID
        public string strActivityName;//活动名称
        public int iNeedOnlineTime; //活动开启的时间
        public RewardOffLineTimeEvent leftTimeEvent;
        public int iFlag; //0已领取,1可以领取,2不可领取
        public Reward[] aRewards;
    }
    public static OffLineRewards[] aOffLineRewards;


    /// <summary>
    /// Cleared at the start of each ReadOffLineMsg and set there only when currency was granted but
    /// no items were.
    /// </summary>
    public bool isNeedRemindBuyMonthCard ;//是否需要提示购买月卡

    /// <summary>
    /// These four are counts, not booleans: each CheckAllRewardState call zeroes and rebuilds them
    /// from entries at flag 1, and offline-activity entries are added to the online count.
    /// </summary>
    public static int isDailySignCanGetReward; //日常签到可以领取的次数
    public static int isOnLineCanGetReward; //在线奖励可领取次数
    public static int isSevenDayCanGetReward; //七天奖励可领取次数
    public static int isInviteCanGetReward; //邀请好友可领取次数

    //获取可领取奖励命令
    public bool CheckAllRewardState(int iCheckType = 0)
    {
        // Returns true when anything is claimable, or with iCheckType 1 only whether today is
        // still unsigned; either way the counters and the red-dot count are refreshed first.
        // Example: today unsigned, one month entry and one invite entry at flag 1, VIP count 0
        // gives daily count 2, invite count 1, total 3 on the red dot, and true in both modes.
        int iAllRewardCount = 0;//全部可领取奖励个数

        // Zeroing first makes each call a fresh recount instead of adding to the previous result.
        isDailySignCanGetReward = 0;
        isOnLineCanGetReward = 0;
        isSevenDayCanGetReward = 0;
        isInviteCanGetReward = 0;

        bool isHaveTodaySignReward = false;//今日是否还没有签到
        //检查是否有今日还没有签到
        if (aLoginDays != null && iCurDay >= 1 && iCurDay <= aLoginDays.Length && aLoginDays[iCurDay - 1] != null && aLoginDays[iCurDay - 1].isSign == false)
        {
            isDailySignCanGetReward++;
            isHaveTodaySignReward = true;
        }
        //检查月签奖励
        if (aMonthLoginRewards != null)
        {
            for (int i = 0; i < aMonthLoginRewards.Length; i++)
            {
                if (aMonthLoginRewards[i] != null && aMonthLoginRewards[i].iFlag == 1)
                {
                    isDailySignCanGetReward++;
                }
            }
        }
        //检查连续登陆奖励
        if (aDailyLoginRewards != null)
        {
            for (int i = 0; i < aDailyLoginRewards.Length; i++)
            {
                if (aDailyLoginRewards[i] != null && aDailyLoginRewards[i].iFlag == 1)
                {
                    isDailySignCanGetReward++;
                }
            }
        }
        //检查在线奖励
        if (aOnLineRewards != null)
        {
            for (int i = 0; i < aOnLineRewards.Length; i++)
            {
                if (aOnLineRewards[i] != null && aOnLineRewards[i].iFlag == 1)
                {
                    isOnLineCanGetReward++;
                }
            }
        }
        //检查离线补偿
        if (aOffLineRewards != null)
        {
            // Offline-activity compensation has no counter of its own and is added to the online
            // count.
            for (int i = 0; i < aOffLineRewards.Length; i++)
            {
                if (aOffLineRewards[i] != null && aOffLineRewards[i].iFlag == 1)
                {
                    isOnLineCanGetReward++;
                }
            }
        }
        //检查七日奖励
        if (aSevenDayRewards != null)
        {
            for (int i = 0; i < aSevenDayRewards.Length; i++)
            {
                if (aSevenDayRewards[i] != null && aSevenDayRewards[i].iFlag == 1)
                {
                    isSevenDayCanGetReward++;
                }
            }
        }
        //检查邀请奖励
        if (aInviteReward != null)
        {
            for (int i = 0; i < aInviteReward.Length; i++)
            {
                if (aInviteReward[i] != null && aInviteReward[i].iFlag == 1)
                {
                    isInviteCanGetReward++;
                }
            }
        }

        // The VIP gift count is added after this sum, so it changes the red dot and the return
        // value but none of the four category counters.
        iAllRewardCount = isDailySignCanGetReward + isOnLineCanGetReward + isSevenDayCanGetReward + isInviteCanGetReward;
        //检查VIP礼包领取
        iAllRewardCount += VIPManager.iCanGetRewardCount;

        //红点标记
        Control.fightGUI.SetNotifyNum(BtnFunc.jiangli, 0, iAllRewardCount);

        // The notification count has already been set above, so callers asking only about today
        // still refresh the red dot.
        if (iCheckType == 1)
        {
            return isHaveTodaySignReward;
        }

        if (iAllRewardCount > 0)
        {
            return true;
        }
        
        return false;
    }

    //激活在线奖励的时间
    public void SetCurRoundTiming()
    {
        // Starts a countdown for the first round that is still at flag 2 with time left, then
        // stops, so each call starts at most one online countdown; rounds at 0 or 1 are passed
        // over.
        if (aOnLineRewards == null)
            return;
        for (int i = 0; i < aOnLineRewards.Length; i++)
        {
            if (aOnLineRewards[i].iFlag == 2 && aOnLineRewards[i].iOnLineLeftTime > 0)
            {
                // The event is created with the round's remaining time, and SetRewardData tags it
                // with the round number.
                aOnLineRewards[i].leftTimeEvent = new RewardOnLineTimeEvent(aOnLineRewards[i].iOnLineLeftTime, true);
                aOnLineRewards[i].leftTimeEvent.SetRewardData(aOnLineRewards[i].iOnLineRound);
                Control.eventTimerManager.Add(aOnLineRewards[i].leftTimeEvent);
                Debuger.Log("设置在线奖励，第【" + aOnLineRewards[i].iOnLineRound + "】轮开始倒计时.." + "【" + aOnLineRewards[i].iOnLineLeftTime + "】秒");

                // Later unreached rounds get no timer here; they get one only on a later call,
                // such as the recompute in GetOnLineAward's -3 reply.
                break;
            }
        }
    }

    /// <summary>
    /// Show types echoed by the reward-info reply: the values 0 to 13 are routed to PlayEntranceGUI
    /// by SetCurShowRewards, and 50 opens a single reward view in GetRewardsShowInfo.
    /// </summary>
    public enum EnumRewardShow
    {
        zuduifuben = 0,
        yongzheshilian,
        jiqingtafang,
        baguazhenfa,
        quanminleitai,
        zhanduijingji,
        wuziyayun,
        shijieboss,
        jiejiuzuoqi,
        diaoyudasai,
        cangbaotu,
        gonghuihuodong,
        zhenyinghuodong,
        fulifuben,

        /// <summary>
        /// The explicit 50 leaves 14 to 49 unnamed; a reply type in that range is cast and passed
        /// on, and SetCurShowRewards does nothing for it.
        /// </summary>
        ziyuanjiangli = 50,
    }



    //初始化每日登录数据
    public void InitDailyLoginData(bool isReq, Message reMsg)
    {
        if (isReq == true)
        {
            // Request 2400 has no body; the else branch below parses the reply.
            Message newMsg = new Message(2400);
            newMsg.Send();

            Debuger.Log(this + ":InitDailyLoginData:初始化每日登陆数据....");

            // Every request in this class passes its message number plus 10000 to
            // MessageHandler.EnableSendingStatus, here 2400 gives 12400.
            MessageHandler.EnableSendingStatus(12400);
        }
        else if (reMsg != null)
        {
            string strTips = null;

            // The result short comes first and only code 0 reads the rest of the body; on error
            // codes the remaining fields are left unread.
            short sResult = reMsg.GetShort();
            Debuger.Log("InitDailyLoginData...result:" + sResult);
            switch (sResult)
            {
                case 0:
                    // The read order must match the reply layout exactly: calendar with month and
                    // daily entries, then seven-day, online rounds, offline reward, offline
                    // activities and the CD-key text, each helper consuming only its own section.
                    ReadDailyMonthMsg(reMsg);
                    ReadSevenDayMsg(reMsg);
                    
                    ReadOnlineMsg(reMsg);

                    ReadOffLineMsg(reMsg);

                    ReadOffLineActivityMsg(reMsg);

                    strCDKeyDes = reMsg.GetString();

                    // The reward panel auto-opens on the daily-sign tab only if today is unsigned,
                    // the level is above the auto-open level, no guide is running, the player is
                    // in a scene and the panel isn't open. CheckAllRewardState(1) is the first
                    // operand, so it always runs and refreshes the red dot even when a later
                    // condition fails.
                    if (CheckAllRewardState(1) && PlayerManager.player.iLevel > NoviceGuideManager.iAutoOpenRewardGUILevel && Control.myGuideManager.IsGuiding == false && PlayerManager.isInScene && Control.guiManager.FindGUI((short)GUIInterface.GUI_NAME.GUI_PROMOTIONS) == null)
                    {
                        RewardMainGUI rewardMainGUI = new RewardMainGUI(RewardMainGUI.enumSonGUIType.T_rewardDailySign);
                        Control.guiManager.OpenGUI(rewardMainGUI);
                    }

                    break;

                case -1:
                    strTips = S._("初始化每日登录数据，操作失败！（错误码：-1）");
                    break;

                case -2:
                    strTips = S._("初始化每日登录数据，服务器错误！（错误码：-2）");
                    break;
            }

            // A result code not listed in the switch leaves strTips null, so nothing is shown.
            if (strTips != null)
            {
                // Every error tip in this class uses this red TipsInfoGUI with 2f; success tips
                // use the green colour.
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, strTips, CommonText.textColors[(int)CommonText.TipsInfoColor.Red]));
            }
        }
    }


    private void ReadDailyMonthMsg(Message reMsg)
    {
        // The header is four bytes in this order: month, day count, weekday of the 1st, today's
        // day; aLoginDays is sized from the day count before any day list is read.
        iCurMonth = reMsg.GetByte();
        iMonthDayCount = reMsg.GetByte();
        iFirstDayWeek = reMsg.GetByte();
        iCurDay = reMsg.GetByte();
        aLoginDays = new LoginDay[iMonthDayCount];

        for (int i = 0; i < iMonthDayCount; i++)
        {
            aLoginDays[i] = new LoginDay();
            aLoginDays[i].iDay = i + 1;
            // Weekday by offset from the 1st: with the 1st on weekday 3, day 5 (i = 4) gives (4 +
            // 3) % 7 = 0, stored as 7, and day 6 gives 1.
            aLoginDays[i].iWeek = ((i % 7) + iFirstDayWeek) % 7;
            if (aLoginDays[i].iWeek == 0)
            {
                aLoginDays[i].iWeek = 7;
            }
            aLoginDays[i].isSign = false;

            // Every day before today starts as repair-signable; the signed and repair-signed lists
            // below clear the flag again for days already covered.
            if ((i + 1) < iCurDay)
            {
                aLoginDays[i].isCanBuQian = true;
            }
        }

        //已经签到的天数
        iTotalSignDays = 0;
        // A comma-separated list of day numbers; an empty string skips parsing, while each piece
        // is passed to int.Parse and used as an index, so pieces must be numbers in
        // 1..iMonthDayCount.
        string strDays = reMsg.GetString();

        if (strDays.Length > 0)
        {
            string[] aDays = strDays.Split(new char[] { ',' });
            // Example: "1,2,5" adds 3 to the count and marks days 1, 2 and 5 signed and not
            // repair-signable.
            iTotalSignDays += aDays.Length;

            for (int i = 0; i < aDays.Length; i++)
            {
                int iDay = int.Parse(aDays[i]);
                aLoginDays[iDay - 1].isSign = true;

                aLoginDays[iDay - 1].isCanBuQian = false;
            }
        }
        else    
        {
            iTotalSignDays = 0;
        }

        //已经补签的天数
            string strBuQianDays = reMsg.GetString();
            // Repair-signed days also count as signed: a signed list "1,2,5" and a repair list "3"
            // give iTotalSignDays 4 and iAlreadyBuQian 1.
            if (strBuQianDays.Length > 0)
            {
                string[] aDays = strBuQianDays.Split(new char[] { ',' });
                iAlreadyBuQian = aDays.Length; 
                iTotalSignDays += iAlreadyBuQian;

                for (int i = 0; i < aDays.Length; i++)
                {
                    int iDay = int.Parse(aDays[i]);
                    aLoginDays[iDay - 1].isAlreadyBuQian = true;
                    aLoginDays[iDay - 1].isSign = true;

                    aLoginDays[iDay - 1].isCanBuQian = false;
                }
            }
            else    //0
            {
                iAlreadyBuQian = 0;
            }

        //可以补签次数
        iTotalBuQian = reMsg.GetByte();

        //获取补签花费
        short sBuQianCostCount = reMsg.GetShort();
        // The tier count is always read, but the list is rebuilt only when it is positive; with
        // zero, the previous listBuQianCost stays.
        if (sBuQianCostCount > 0)
        {
            listBuQianCost = new List<BuQianCost>();

            for (int i = 0; i < sBuQianCostCount; i++)
            {
                BuQianCost kBuQianCost = new BuQianCost();

                kBuQianCost.iMinTime = reMsg.GetByte();
                kBuQianCost.iCostType = reMsg.GetByte();
                kBuQianCost.iCostNum = reMsg.GetInt();

                listBuQianCost.Add(kBuQianCost);
            }
        }


        //读取特殊日期恢复
        short sSpecialRoundCount = reMsg.GetShort();
        // Each special day is a byte day number, a name string, then its reward list; the day must
        // lie in 1..iMonthDayCount since it indexes aLoginDays.
        if (0 < sSpecialRoundCount)
        {
            for (int i = 0; i < sSpecialRoundCount; i++)
            {
                int iSpecialDay = reMsg.GetByte();
                aLoginDays[iSpecialDay - 1].isSpecialDay = true;
                aLoginDays[iSpecialDay - 1].strSpecialDay = reMsg.GetString();
                //根据再读取每轮奖励的物品
                short sSpecialRewardCount = reMsg.GetShort();
                if (0 < sSpecialRewardCount)
                {
                    aLoginDays[iSpecialDay - 1].aRewards = new Reward[sSpecialRewardCount];
                    for (int j = 0; j < sSpecialRewardCount; j++)
                    {
                        aLoginDays[iSpecialDay - 1].aRewards[j] = new Reward();

                        // The common reward layout used throughout this class: byte type, int id,
                        // int count, string name, string icon, byte quality, short level, string
                        // description; moving any read shifts every later field in the message.
                        aLoginDays[iSpecialDay - 1].aRewards[j].iType = reMsg.GetByte();
                        aLoginDays[iSpecialDay - 1].aRewards[j].id = reMsg.GetInt();
                        aLoginDays[iSpecialDay - 1].aRewards[j].iNum = reMsg.GetInt();
                        aLoginDays[iSpecialDay - 1].aRewards[j].strName = reMsg.GetString();
                        aLoginDays[iSpecialDay - 1].aRewards[j].strIcon = reMsg.GetString();
                        aLoginDays[iSpecialDay - 1].aRewards[j].iQuality = reMsg.GetByte();
                        aLoginDays[iSpecialDay - 1].aRewards[j].iPlayerLevel = reMsg.GetShort();
                        aLoginDays[iSpecialDay - 1].aRewards[j].strDes = reMsg.GetString();
                    }
                }
            }
        }



        // Each month entry is a byte threshold, a byte flag and a reward list.
        short sMonthCount = reMsg.GetShort();
        if (sMonthCount > 0)
            aMonthLoginRewards = new DailyRewards[sMonthCount];
        for (short sIndex = 0; sIndex < sMonthCount; sIndex++)
        {
            aMonthLoginRewards[sIndex] = new DailyRewards();
            aMonthLoginRewards[sIndex].iLoginDays = reMsg.GetByte();
            aMonthLoginRewards[sIndex].iFlag = reMsg.GetByte();
            // A server flag of 1 is kept only if the sign count reaches the threshold: with 5 days
            // signed, a 7-day entry at 1 becomes 2. Flags 0 and 2 stay as sent, and iTotalSignDays
            // is already final here because both day lists came earlier in the reply.
            if (aMonthLoginRewards[sIndex].iFlag == 1)
            {
                if (iTotalSignDays < aMonthLoginRewards[sIndex].iLoginDays)
                {
                    aMonthLoginRewards[sIndex].iFlag = 2;
                }
            }

            //根据再读取每轮奖励的物品
            short sItemCount = reMsg.GetShort();
            if (sItemCount > 0)
            {
                aMonthLoginRewards[sIndex].aRewards = new Reward[sItemCount];
                for (short sItemIndex = 0; sItemIndex < sItemCount; sItemIndex++)
                {
                    aMonthLoginRewards[sIndex].aRewards[sItemIndex] = new Reward();

                    aMonthLoginRewards[sIndex].aRewards[sItemIndex].iType = reMsg.GetByte();
                    aMonthLoginRewards[sIndex].aRewards[sItemIndex].id = reMsg.GetInt();
                    aMonthLoginRewards[sIndex].aRewards[sItemIndex].iNum = reMsg.GetInt();
                    aMonthLoginRewards[sIndex].aRewards[sItemIndex].strName = reMsg.GetString();
                    aMonthLoginRewards[sIndex].aRewards[sItemIndex].strIcon = reMsg.GetString();
                    aMonthLoginRewards[sIndex].aRewards[sItemIndex].iQuality = reMsg.GetByte();
                    aMonthLoginRewards[sIndex].aRewards[sItemIndex].iPlayerLevel = reMsg.GetShort();
                    aMonthLoginRewards[sIndex].aRewards[sItemIndex].strDes = reMsg.GetString();
                }
            }
        }

        //每日登陆
        short sDailyCount = reMsg.GetShort();
        // Daily-login entries keep the server flag as sent, without the threshold check that month
        // entries get.
        if (sDailyCount > 0)
            aDailyLoginRewards  = new DailyRewards[sDailyCount];
        for (short sIndex = 0; sIndex < sDailyCount; sIndex++)
        {
            aDailyLoginRewards[sIndex] = new DailyRewards();
            aDailyLoginRewards[sIndex].iLoginDays = reMsg.GetByte();
            aDailyLoginRewards[sIndex].iFlag = reMsg.GetByte();

            //根据再读取每轮奖励的物品
            short sItemCount = reMsg.GetShort();
            if (sItemCount > 0)
            {
                aDailyLoginRewards[sIndex].aRewards = new Reward[sItemCount];
                for (short sItemIndex = 0; sItemIndex < sItemCount; sItemIndex++)
                {
                    aDailyLoginRewards[sIndex].aRewards[sItemIndex] = new Reward();

                    aDailyLoginRewards[sIndex].aRewards[sItemIndex].iType = reMsg.GetByte();
                    aDailyLoginRewards[sIndex].aRewards[sItemIndex].id = reMsg.GetInt();
                    aDailyLoginRewards[sIndex].aRewards[sItemIndex].iNum = reMsg.GetInt();
                    aDailyLoginRewards[sIndex].aRewards[sItemIndex].strName = reMsg.GetString();
                    aDailyLoginRewards[sIndex].aRewards[sItemIndex].strIcon = reMsg.GetString();
                    aDailyLoginRewards[sIndex].aRewards[sItemIndex].iQuality = reMsg.GetByte();
                    aDailyLoginRewards[sIndex].aRewards[sItemIndex].iPlayerLevel = reMsg.GetShort();
                    aDailyLoginRewards[sIndex].aRewards[sItemIndex].strDes = reMsg.GetString();
                }
            }
        }
    }

    private void ReadSevenDayMsg(Message reMsg)
    {
        // Each seven-day entry is a byte role-creation day, a byte flag, a description string and
        // a reward list; flags are kept as sent.
        short sSevenDayCount = reMsg.GetShort();
        if (sSevenDayCount > 0)
            aSevenDayRewards = new DailyRewards[sSevenDayCount];
        for (short sIndex = 0; sIndex < sSevenDayCount; sIndex++)
        {
            aSevenDayRewards[sIndex] = new DailyRewards();
            aSevenDayRewards[sIndex].iCreatRoleDays = reMsg.GetByte();
            aSevenDayRewards[sIndex].iFlag = reMsg.GetByte();

            aSevenDayRewards[sIndex].strSevenDayDes = reMsg.GetString();

            //根据再读取每轮奖励的物品
            short sItemCount = reMsg.GetShort();
            if (sItemCount > 0)
            {
                aSevenDayRewards[sIndex].aRewards = new Reward[sItemCount];
                for (short sItemIndex = 0; sItemIndex < sItemCount; sItemIndex++)
                {
                    aSevenDayRewards[sIndex].aRewards[sItemIndex] = new Reward();

                    aSevenDayRewards[sIndex].aRewards[sItemIndex].iType = reMsg.GetByte();
                    aSevenDayRewards[sIndex].aRewards[sItemIndex].id = reMsg.GetInt();
                    aSevenDayRewards[sIndex].aRewards[sItemIndex].iNum = reMsg.GetInt();
                    aSevenDayRewards[sIndex].aRewards[sItemIndex].strName = reMsg.GetString();
                    aSevenDayRewards[sIndex].aRewards[sItemIndex].strIcon = reMsg.GetString();
                    aSevenDayRewards[sIndex].aRewards[sItemIndex].iQuality = reMsg.GetByte();
                    aSevenDayRewards[sIndex].aRewards[sItemIndex].iPlayerLevel = reMsg.GetShort();
                    aSevenDayRewards[sIndex].aRewards[sItemIndex].strDes = reMsg.GetString();
                }
            }
        }
    }

    private void ReadOnlineMsg(Message reMsg)
    {
        iPlayerOnlineTime = reMsg.GetInt();//当前总时间

        // Budget walk: each claimed or reached round subtracts its time, the first unreached round
        // gets the shortfall as its countdown and zeroes the budget, and later rounds wait their
        // full time. Example: 1500 online with unclaimed rounds of 600, 600 and 900 makes rounds 1
        // and 2 claimable with 300 left over, round 3 flag 2 with 600 to go, and a round 4 of 300
        // would show 300.
        int iLeftOnlineTime = iPlayerOnlineTime;//剩余在线时间, 用来计算哪轮可以领取

        short sCount = reMsg.GetShort();//在线总轮次

        // Sized by the round count, but entries are stored by round number further down, so rounds
        // must be numbered 1..count.
        aOnLineRewards = new OnLineRewards[sCount];

        for (int i = 0; i < sCount; i++)
        {
            OnLineRewards kOnline = new OnLineRewards();

            kOnline.iOnLineRound = reMsg.GetByte();
            kOnline.iFlag = reMsg.GetByte();
            kOnline.iOnLineTotalTime = reMsg.GetInt();
            kOnline.iOnLineLeftTime = kOnline.iOnLineTotalTime;

            // Claimed rounds still consume their time, so later rounds are measured after them.
            if (kOnline.iFlag == 0)//已经领取了
            {
                kOnline.iOnLineLeftTime = 0;

                iLeftOnlineTime -= kOnline.iOnLineTotalTime;
            }
            else if (iLeftOnlineTime - kOnline.iOnLineTotalTime >= 0)//已经过去
            {
                if (kOnline.iFlag != 0)
                {
                    kOnline.iFlag = 1;//设置成可领取状态
                }

                kOnline.iOnLineLeftTime = 0;

                iLeftOnlineTime -= kOnline.iOnLineTotalTime;
            }
            else//时间未到
            {
                // Not reached: the flag is forced to 2 whatever the server sent, and the countdown
                // is the part of this round's time the remaining budget doesn't cover.
                kOnline.iFlag = 2;

                kOnline.iOnLineLeftTime = kOnline.iOnLineTotalTime - iLeftOnlineTime;

                iLeftOnlineTime = 0;
            }

            short sRewardCount = reMsg.GetShort();

            // Created even for a zero count, so an online round's aRewards is never null.
            kOnline.aRewards = new Reward[sRewardCount];

            if (sRewardCount > 0)
            {
                for (int j = 0; j < sRewardCount; j++)
                {
                    kOnline.aRewards[j] = new Reward();
                    kOnline.aRewards[j].iType = reMsg.GetByte();
                    kOnline.aRewards[j].id = reMsg.GetInt();
                    kOnline.aRewards[j].iNum = reMsg.GetInt();
                    kOnline.aRewards[j].strName = reMsg.GetString();
                    kOnline.aRewards[j].strIcon = reMsg.GetString();
                    kOnline.aRewards[j].iQuality = reMsg.GetByte();
                    kOnline.aRewards[j].iPlayerLevel = reMsg.GetShort();
                    kOnline.aRewards[j].strDes = reMsg.GetString();
                    
                }
            }

            // Stored by round number rather than arrival order, so aOnLineRewards[k] is round k +
            // 1.
            aOnLineRewards[kOnline.iOnLineRound - 1] = kOnline;
        }

        // Called after all rounds are built so it can find the first unreached round across the
        // whole array.
        SetCurRoundTiming();

        //读取是否开启了防沉迷系统
        if (Config.isNeedAuthentication && Config.aAuthTipsTime != null)
        {
            Debuger.LogError("防沉迷系统启动:Config.aAuthTipsTime.Length =" + Config.aAuthTipsTime.Length);
            for (int j = 0; j < Config.aAuthTipsTime.Length;j++)
            {
                int iTime = Config.aAuthTipsTime[j] - iPlayerOnlineTime;
                Debuger.LogError("iTime =" + iTime);

                if (iTime > 0)
                {
                    AuthenticationTipsTimeEvent mTipsTimeEvent = new AuthenticationTipsTimeEvent(iTime, true);
                    mTipsTimeEvent.SetData(Config.aAuthTips[j], Config.aAuthTipsEventFlag[j]);
                    Control.eventTimerManager.Add(mTipsTimeEvent);

                    Debuger.LogError("创建防沉迷计时器...倒计时:" + iTime);
                }
                else if (Config.aAuthTipsEventFlag[j] == 1) //循环事件
                {
                    AuthenticationTipsTimeEvent mTipsTimeEvent = new AuthenticationTipsTimeEvent(1800, true);
                    mTipsTimeEvent.SetData(Config.aAuthTips[j], Config.aAuthTipsEventFlag[j]);
                    Control.eventTimerManager.Add(mTipsTimeEvent);

                    Debuger.LogError("创建防沉迷计时器...倒计时:循环半小时");
                }
            }
        }
    }
    private void ReadOffLineMsg(Message reMsg)
    {
            // Cleared on every init reply so the reminder only reflects the latest offline report.
            isNeedRemindBuyMonthCard = false;

        // A zero or negative value means no offline section follows, and nothing more is read
        // here.
        short sOffLineSecond = reMsg.GetShort(); //离线总时间(应该是1小时)

        Debuger.Log("是否有离线奖励：" + sOffLineSecond);

        if (sOffLineSecond > 0)
        {
            int iShowMaxMin = reMsg.GetShort();
            int iOffLineMin = reMsg.GetInt();
            string strTips = string.Empty;
            // Up to the cap the real minutes are shown, beyond it the cap: with a cap of 480, 300
            // minutes shows 300 and 600 shows more than 480.
            if (iOffLineMin <= iShowMaxMin)
            {
                strTips = string.Format(S._("勇士，您已经离开游戏{0}分钟，获得离线奖励："), iOffLineMin);
            }
            else
            {
                strTips = string.Format(S._("勇士，您已经离开游戏超过{0}分钟，获得离线奖励："), iShowMaxMin);
            }

            //聊天栏提示
            string strContent = string.Empty;
            
            short sRewardCount = reMsg.GetShort();
            for (int i = 0; i < sRewardCount; i++)
            {
                // Currency rewards are credited locally as they are read, and each is appended to
                // the chat text as name x count, the name taken from strEnumEconomicValue by type.
                byte bType = reMsg.GetByte();
                int iNum = reMsg.GetInt();

                strContent += string.Format("{0}x{1} ", EnumManager.strEnumEconomicValue[(int)bType], iNum);

                PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)bType, iNum, 0, "离线奖励");
            }
            //显示奖励物品
            short sRewardItemCount = reMsg.GetShort();
            if (sRewardItemCount > 0 )
            {
                Reward[] aRewards = new Reward[sRewardItemCount];
                // Items use a shorter layout, int id, string name, string icon, byte quality, int
                // count, and their type is set to Item locally instead of being read.
                for (int i = 0; i < sRewardItemCount; i++)
                {
                    aRewards[i] = new Reward();
                    aRewards[i].iType = (byte)PackageManager.EnumPackage.Item;
                    aRewards[i].id = reMsg.GetInt();
                    aRewards[i].strName = reMsg.GetString();
                    aRewards[i].strIcon = reMsg.GetString();
                    aRewards[i].iQuality = reMsg.GetByte();
                    aRewards[i].iNum = reMsg.GetInt();
                }

                Control.guiManager.OpenGUI(new ViewMultipleRewardGUI(aRewards, S._("离线垂钓奖励")));
            }

            // Without items the purchase hint is appended to the chat text; the reminder flag
            // below additionally needs at least one currency reward.
            if (sRewardItemCount <= 0 )
            {
                strContent += S._("（购买月卡或无限卡可以开启离线垂钓功能，获得更丰厚的物品奖励）");
            }
            ChatSystemManager.HandleLoaclMessage(strTips + strContent, ChatMessageChannel.systemChanel);

            if (sRewardCount > 0 && sRewardItemCount <= 0)
            {
                isNeedRemindBuyMonthCard = true;
            }
        }
    }
    private void ReadOffLineActivityMsg(Message reMsg)
    {
        // The array is replaced on every init reply, even with zero entries, unlike the month,
        // daily and seven-day arrays.
        short sCount = reMsg.GetShort();

        Debuger.Log("离线活动补偿，数量：" + sCount);

        aOffLineRewards = new OffLineRewards[sCount];

        if (sCount > 0)
        {
            for (int i = 0; i < sCount; i++)
            {
                aOffLineRewards[i] = new OffLineRewards();
                aOffLineRewards[i].iActivityId = reMsg.GetInt();
                aOffLineRewards[i].strActivityName = reMsg.GetString();
                aOffLineRewards[i].iNeedOnlineTime = reMsg.GetInt();
                // Reached entries get flag 1 and no timer; otherwise flag 2 and a countdown of the
                // difference, e.g. 7200 needed with 5000 online gives 2200, tagged with the
                // activity id.
                if (iPlayerOnlineTime >= aOffLineRewards[i].iNeedOnlineTime)
                {
                    aOffLineRewards[i].iFlag = 1;
                }
                else
                {
                    aOffLineRewards[i].iFlag = 2;

                    int iTimeLeft = aOffLineRewards[i].iNeedOnlineTime - iPlayerOnlineTime;
                    aOffLineRewards[i].leftTimeEvent = new RewardOffLineTimeEvent(iTimeLeft, true);
                    aOffLineRewards[i].leftTimeEvent.SetRewardData(aOffLineRewards[i].iActivityId);
                    Control.eventTimerManager.Add(aOffLineRewards[i].leftTimeEvent);
                }

                short sRewardCount = reMsg.GetShort();
                aOffLineRewards[i].aRewards = new Reward[sRewardCount];
                if (sRewardCount > 0)
                {
                    for (int j = 0; j < sRewardCount; j++)
                    {
                        aOffLineRewards[i].aRewards[j] = new Reward();
                        aOffLineRewards[i].aRewards[j].iType = reMsg.GetByte();
                        aOffLineRewards[i].aRewards[j].id = reMsg.GetInt();
                        aOffLineRewards[i].aRewards[j].iNum = reMsg.GetInt();
                        aOffLineRewards[i].aRewards[j].strName = reMsg.GetString();
                        aOffLineRewards[i].aRewards[j].strIcon = reMsg.GetString();
                        aOffLineRewards[i].aRewards[j].iQuality = reMsg.GetByte();
                        aOffLineRewards[i].aRewards[j].iPlayerLevel = reMsg.GetShort();
                        aOffLineRewards[i].aRewards[j].strDes = reMsg.GetString();
                    }
                }
            }
        }
    }

    public void HandleSign(bool isReq, Message reMsg = null)
    {
        if (isReq == true)
        {
            // Request 2401 carries no day; the reply reports which day was signed.
            Message newMsg = new Message(2401);
            newMsg.Send();

            Debuger.Log(this + ":HandleSign:处理今日签到....");

            MessageHandler.EnableSendingStatus(12401);
        }
        else if (reMsg != null)
        {
            string strTips = null;

            short sResult = reMsg.GetShort();
            // The day byte is read for every result, ahead of the switch, because the -3 branch
            // also uses it.
            int iSignDay = reMsg.GetByte();
            Debuger.Log("HandleSign...result:" + sResult);
            switch (sResult)
            {
                case 0:
                    Control.audioManager.PlaySound("yx_ui_jianglilq");

                    // Local bookkeeping mirrors the server: +1 sign count, the day marked signed,
                    // then every month entry at flag 2 whose threshold is now met becomes 1.
                    // Example: thresholds 7 and 14 with the count going 6 to 7 make only the 7-day
                    // entry claimable.
                    iTotalSignDays++;
                    aLoginDays[iSignDay - 1].isSign = true;//修改对应日子

                    Debuger.Log("修改" + iSignDay + "号为已签到，总签到天数为：" + iTotalSignDays);

                    if (aMonthLoginRewards != null)
                    {
                        for (int i = 0; i < aMonthLoginRewards.Length; i++)
                        {
                            if (aMonthLoginRewards[i] == null)
                                continue;
                            if (iTotalSignDays >= aMonthLoginRewards[i].iLoginDays && aMonthLoginRewards[i].iFlag == 2)
                                aMonthLoginRewards[i].iFlag = 1;
                        }
                    }

                    // The broadcast byte and the special-day rewards are read only on success;
                    // when it is 1 the tip names strSpecialDay from the init reply and the listed
                    // currencies are credited.
                    byte isBroadcast = reMsg.GetByte();
                    if (isBroadcast == 1)//设置了是广播信息
                    {
                        string strSpecialDay = aLoginDays[iSignDay - 1].strSpecialDay;
                        //签到成功，获得[百鬼现世]奖励！
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format(S._("签到成功，获得[{0}]奖励！"), strSpecialDay), CommonText.textColors[(int)CommonText.TipsInfoColor.Green]));

                        short sRewardCount = reMsg.GetShort();
                        if (sRewardCount > 0)
                        {
                            for (int i = 0; i < sRewardCount; i++)
                            {
                                int iType = reMsg.GetByte();
                                int iNum = reMsg.GetInt();
                                PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)iType, iNum, 3, "签到节日奖励");
                            }
                        }
                    }
                    else
                        {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("签到成功！"), CommonText.textColors[(int)CommonText.TipsInfoColor.Green]));
                    }

                    // Recounting after the local changes removes today's sign from the red dot and
                    // adds any month entry that just became claimable.
                    CheckAllRewardState();

                    break;

                case -1:
                    strTips = S._("处理今日签到，操作失败！（错误码：-1）");
                    break;

                case -2:
                    strTips = S._("处理今日签到，服务器错误！（错误码：-2）");
                    break;

                case -3:
                    strTips = S._("今日已签到！");
                    // Marks the day signed so the calendar matches the server, but leaves
                    // iTotalSignDays unchanged.
                    aLoginDays[iSignDay - 1].isSign = true;//修改对应日子
                    Debuger.Log("修改" + iSignDay + "号为已签到，总签到天数为：" + iTotalSignDays);
                    break;

                case -4:
                    strTips = S._("背包空间不足，无法获得奖励！");
                    break;
            }

            if (strTips != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, strTips, CommonText.textColors[(int)CommonText.TipsInfoColor.Red]));
            }
        }
    }

    public void HandleRepairSign(bool isReq, int iDay, Message reMsg)
    {
        if (isReq == true)
        {
            Message newMsg = new Message(2402);
            // Unlike today's sign, this request carries the day to repair as a single byte.
            newMsg.PutByte((byte)iDay);
            newMsg.Send();

            Debuger.Log(this + ":HandleRepairSign:处理补签...iDay = " + iDay);

            MessageHandler.EnableSendingStatus(12402);
        }
        else if (reMsg != null)
        {
            string strTips = null;

            short sResult = reMsg.GetShort();
            // Day, cost type and cost are read for every result; -5 uses the cost type to pick its
            // message.
            int iSignDay = reMsg.GetByte();
            byte bCostType = reMsg.GetByte();
            int iCostNum = reMsg.GetInt();

            Debuger.Log("HandleRepairSign...result:" + sResult);
            switch (sResult)
            {
                case 0:
                    Control.audioManager.PlaySound("yx_ui_jianglilq");

                    // Same bookkeeping as a normal sign, plus clearing isCanBuQian and marking the
                    // day as repair-signed.
                    iTotalSignDays++;
                    aLoginDays[iSignDay - 1].isSign = true;//修改对应日子

                    aLoginDays[iSignDay - 1].isCanBuQian = false;
                    aLoginDays[iSignDay - 1].isAlreadyBuQian = true;

                    Debuger.Log("修改" + iSignDay + "号为已签到，总签到天数为：" + iTotalSignDays);

                    if (aMonthLoginRewards != null)
                    {
                        for (int i = 0; i < aMonthLoginRewards.Length; i++)
                        {
                            if (aMonthLoginRewards[i] == null)
                                continue;
                            if (iTotalSignDays >= aMonthLoginRewards[i].iLoginDays && aMonthLoginRewards[i].iFlag == 2)
                                aMonthLoginRewards[i].iFlag = 1;
                        }
                    }

                    // Raising the counter moves the next CheckRepairSign on to the cost tier for
                    // the following repair.
                    iAlreadyBuQian++;

                    //消耗元宝
                    if (bCostType > 0)
                    {
                        // The cost is deducted locally as a negative amount only when a cost type
                        // is given; type 0 means no charge.
                        PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)bCostType, -iCostNum, 1, "补签消耗");
                    }

                    byte isBroadcast = reMsg.GetByte();
                    if (isBroadcast == 1)//设置了是广播信息
                    {
                        string strSpecialDay = aLoginDays[iSignDay - 1].strSpecialDay;
                        //补签成功，获得[盘古开天节]奖励！
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format(S._("补签成功，获得[{0}]奖励！"), strSpecialDay), CommonText.textColors[(int)CommonText.TipsInfoColor.Green]));

                        short sRewardCount = reMsg.GetShort();
                        if (sRewardCount > 0)
                        {
                            for (int i = 0; i < sRewardCount; i++)
                            {
                                int iType = reMsg.GetByte();
                                int iNum = reMsg.GetInt();
                                PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)iType, iNum, 3, "签到节日奖励");
                            }
                        }
                    }
                    else
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("补签成功！"), CommonText.textColors[(int)CommonText.TipsInfoColor.Green]));
                    }

                    CheckAllRewardState();

                    break;

                case -1:
                    strTips = S._("处理补签，操作失败！（错误码：-1）");
                    break;

                case -2:
                    strTips = S._("处理补签，服务器错误！（错误码：-2）");
                    break;

                case -3:
                    strTips = S._("今日已签到！");
                    aLoginDays[iSignDay - 1].isSign = true;//修改对应日子
                    Debuger.Log("修改" + iSignDay + "号为已签到，总签到天数为：" + iTotalSignDays);
                    break;

                case -4:
                    strTips = S._("背包空间不足，无法获得奖励！");
                    break;

                case -5:
                    // The raw cost byte is compared with the Diamond entry mapped through
                    // iEnumEconomicValue; a diamond shortage goes to the player manager's handler
                    // instead of a tip, other currencies get a tip naming them.
                    if (bCostType == EnumManager.iEnumEconomicValue[(int)EnumManager.EnumEconomicValue.Diamond])
                    {
                        Control.playerManager.HandleDiamondNotEnough();
                    }
                    else
                    {
                        strTips = string.Format(S._("{0}不足，无法补签！"), EnumManager.strEnumEconomicValue[(int)bCostType]);
                    }
                    
                    break;

                case -6:
                    // The hint about raising VIP is shown only when FightGUI.isNeedShowVIP is set.
                    if (FightGUI.isNeedShowVIP)
                    {
                        strTips = S._("本月补签次数已用完，提升VIP可以增加补签次数！");
                    }
                    else
                    {
                        strTips = S._("本月补签次数已用完！");
                    }
                    break;
            }

            if (strTips != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, strTips, CommonText.textColors[(int)CommonText.TipsInfoColor.Red]));
            }
        }
    }

    public void CheckRepairSign(int iRepairDay)
    {
        // With no cost table the repair request is sent at once, without a confirmation dialog.
        if (listBuQianCost == null || listBuQianCost.Count <= 0)
        {
            HandleRepairSign(true, iRepairDay, null);
            return;
        }

        int iCostType = 0;
        int iCostNum = 0;

        // The first tier in list order whose iMinTime is at most iAlreadyBuQian + 1 wins, so the
        // result depends on the order sent: with tiers {3: 20} then {1: 10}, the third repair
        // (iAlreadyBuQian 2) costs 20 and the first costs 10.
        for (int i = 0; i < listBuQianCost.Count; i++)
        {
            if (listBuQianCost[i] == null)
                continue;
            if (iAlreadyBuQian + 1 >= listBuQianCost[i].iMinTime)
            {
                iCostType = listBuQianCost[i].iCostType;
                iCostNum = listBuQianCost[i].iCostNum;
                break;
            }
        }

        // No matching tier, or a tier with type 0 and cost 0, also counts as free and sends the
        // request directly.
        if (iCostType == 0 && iCostNum == 0)
        {
            HandleRepairSign(true, iRepairDay, null);
            return;
        }

        // Otherwise a yes/no dialog shows the cost, the currency name and the day;
        // RepairSignQuestion carries the day, and in this case this method sends nothing itself.
        string strQuestion = string.Format(S._("是否花费{0}{1}，对{2}号进行补签？"), iCostNum, EnumManager.strEnumEconomicValue[iCostType], iRepairDay);

        RepairSignQuestion kSignQuestion = new RepairSignQuestion();
        kSignQuestion.SetData(iRepairDay);

        QuestionGUI kGui = new QuestionGUI(strQuestion, kSignQuestion);

        Control.guiManager.OpenGUI(kGui);
    }

    //领取月登陆奖励
    public void GetMonthLoginReward(bool isReq, byte bDays, Message reMsg = null)
    {
        if (isReq == true)
        {
            // The request names the entry by its threshold day count, the same value the reply
            // echoes back.
            Message newMsg = new Message(2403);
            newMsg.PutByte(bDays);
            newMsg.Send();

            Debuger.Log(this + ":GetMonthLoginReward:领取" + bDays + "日奖励...");

            MessageHandler.EnableSendingStatus(12403);
        }
        else if (reMsg != null)
        {
            string strTips = null;

            short sResult = reMsg.GetShort();
            Debuger.Log("GetMonthLoginReward...result:" + sResult);
            switch (sResult)
            {
                case 0:
                    Control.audioManager.PlaySound("yx_ui_jianglilq");

                    // The echoed day count finds the entry by iLoginDays, and the first match is
                    // set to 0.
                    int iSignDay = reMsg.GetByte();

                    if (aMonthLoginRewards != null)
                    {
                        for (int i = 0; i < aMonthLoginRewards.Length; i++)
                        {
                            if (aMonthLoginRewards[i].iLoginDays == iSignDay)
                            {
                                aMonthLoginRewards[i].iFlag = 0;//已领取
                                break;
                            }
                        }
                    }

                    short sGetRewardCount = reMsg.GetShort();
                    if (sGetRewardCount > 0)
                    {
                        for (int i = 0; i < sGetRewardCount; i++)
                        {
                            int iType = reMsg.GetByte();
                            int iNum = reMsg.GetInt();
                            // Each listed currency is credited with a source text that includes
                            // the day count.
                            PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)iType, iNum, 3, string.Format("累积签到{0}天奖励", iSignDay));
                        }
                    }

                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format(S._("获得签到{0}天奖励！"), iSignDay), CommonText.textColors[(int)CommonText.TipsInfoColor.Green]));

                    CheckAllRewardState();

                    break;

                case -1:
                    strTips = S._("领取奖励，操作失败！（错误码：-1）");
                    break;

                case -2:
                    strTips = S._("领取奖励，服务器错误！（错误码：-2）");
                    break;

                case -3:
                    strTips = S._("您还不可以领取该奖励！");
                    break;

                case -4:
                    strTips = S._("该奖励已领取！");
                    break;

                case -5:
                    strTips = S._("背包已满！");
                    break;
            }

            if (strTips != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, strTips, CommonText.textColors[(int)CommonText.TipsInfoColor.Red]));
            }
        }
    }

    //领取每日登陆奖励
    public void GetDailyLoginReward(bool isReq, byte bDays, Message reMsg = null)
    {
        if (isReq == true)
        {
            // The request names the daily-login entry by its day number, sent as a byte.
            Message newMsg = new Message(2404);
            newMsg.PutByte(bDays);
            newMsg.Send();

            Debuger.Log(this + ":GetDailyLoginReward:领取" + bDays + "天奖励...");

            MessageHandler.EnableSendingStatus(12404);
        }
        else if (reMsg != null)
        {
            string strTips = null;

            short sResult = reMsg.GetShort();
            Debuger.Log("GetDailyLoginReward...result:" + sResult);
            switch (sResult)
            {
                case 0:
                    Control.audioManager.PlaySound("yx_ui_jianglilq");

                    // The echoed day number finds the entry by iLoginDays; only the first match is
                    // set to 0.
                    int iSignDay = reMsg.GetByte();

                    if (aDailyLoginRewards != null)
                    {
                        for (int i = 0; i < aDailyLoginRewards.Length; i++)
                        {
                            if (aDailyLoginRewards[i].iLoginDays == iSignDay)
                            {
                                aDailyLoginRewards[i].iFlag = 0;//已领取
                                break;
                            }
                        }
                    }

                    short sGetRewardCount = reMsg.GetShort();
                    if (sGetRewardCount > 0)
                    {
                        for (int i = 0; i < sGetRewardCount; i++)
                        {
                            int iType = reMsg.GetByte();
                            int iNum = reMsg.GetInt();
                            PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)iType, iNum, 3, string.Format("连续登陆{0}天奖励", iSignDay));
                        }
                    }

                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format(S._("获得连续登陆{0}天奖励！"), iSignDay), CommonText.textColors[(int)CommonText.TipsInfoColor.Green]));

                    CheckAllRewardState();

                    break;

                case -1:
                    strTips = S._("领取奖励，操作失败！（错误码：-1）");
                    break;

                case -2:
                    strTips = S._("领取奖励，服务器错误！（错误码：-2）");
                    break;

                case -3:
                    strTips = S._("您还不可以领取该奖励！");
                    break;

                case -4:
                    strTips = S._("该奖励已领取！");
                    break;

                case -5:
                    strTips = S._("背包已满！");
                    break;
            }

            if (strTips != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, strTips, CommonText.textColors[(int)CommonText.TipsInfoColor.Red]));
            }
        }
    }

    /// <summary>
    /// 领取七日玩家创建角色达到天数奖励
    /// </summary>
    public void GetSevenDayReward(bool isReq, byte bDays, Message reMsg)
    {
        if (isReq == true)
        {
            // The request names the seven-day entry by its role-creation day.
            Message newMsg = new Message(2405);
            newMsg.PutByte(bDays);
            newMsg.Send();

            Debuger.Log(this + ":GetSevenDayReward:领取" + bDays + "天奖励...");

            MessageHandler.EnableSendingStatus(12405);
        }
        else if (reMsg != null)
        {
            string strTips = null;

            short sResult = reMsg.GetShort();
            Debuger.Log("GetSevenDayReward...result:" + sResult);
            switch (sResult)
            {
                case 0:
                    Control.audioManager.PlaySound("yx_ui_jianglilq");

                    // The echoed day is matched against iCreatRoleDays, not iLoginDays, and the
                    // first match is set to 0.
                    int iCreateRoleDay = reMsg.GetByte();

                    if (aSevenDayRewards != null)
                    {
                        for (int i = 0; i < aSevenDayRewards.Length; i++)
                        {
                            if (aSevenDayRewards[i].iCreatRoleDays == iCreateRoleDay)
                            {
                                aSevenDayRewards[i].iFlag = 0;//已领取
                                break;
                            }
                        }
                    }

                    short sGetRewardCount = reMsg.GetShort();
                    if (sGetRewardCount > 0)
                    {
                        for (int i = 0; i < sGetRewardCount; i++)
                        {
                            int iType = reMsg.GetByte();
                            int iNum = reMsg.GetInt();
                            PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)iType, iNum, 3, string.Format("七日奖励_第{0}天", iCreateRoleDay));
                        }
                    }

                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format(S._("获得第{0}日奖励！"), iCreateRoleDay), CommonText.textColors[(int)CommonText.TipsInfoColor.Green]));

                    CheckAllRewardState();

                    break;

                case -1:
                    strTips = S._("领取奖励，操作失败！（错误码：-1）");
                    break;

                case -2:
                    strTips = S._("领取奖励，服务器错误！（错误码：-2）");
                    break;

                case -3:
                    strTips = S._("您还不可以领取该奖励！");
                    break;

                case -4:
                    strTips = S._("该奖励已领取！");
                    break;

                case -5:
                    strTips = S._("背包已满！");
                    break;
            }

            if (strTips != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, strTips, CommonText.textColors[(int)CommonText.TipsInfoColor.Red]));
            }
        }
    }

    public bool IsNeedShowSevenDayReward
    {
        get
        {
            // False before the init reply or when no seven-day entries have ever arrived.
            if (aSevenDayRewards == null || aSevenDayRewards.Length == 0)
                return false;
            else
                return true;
        }
    }
    public bool IsNeedShowCDKeyReward
    {
        get
        {
            if (strCDKeyDes == null || strCDKeyDes == string.Empty)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }
    public bool IsNeedShowDailySin
    {
        get
        {
            // Constant true: the daily-sign page is always offered.
            return true;
        }
    }
    public bool IsNeedShowOnLineSin
    {
        get
        {
            // Constant true: the online-reward page is always offered.
            return true;
        }
    }

    //领取在线奖励
    public void GetOnLineAward(bool isReq, int iRound, Message reMsg)
    {
        if (isReq == true)
        {
            Message newMsg = new Message(2406);
            // The round number is sent as a byte.
            newMsg.PutByte((byte)iRound);
            newMsg.Send();

            Debuger.Log(this + ":GetOnLineAward:请求领取在线奖励,第【" + iRound + "】轮...");

            MessageHandler.EnableSendingStatus(12406);
        }
        else if (reMsg != null)
        {
            string strTips = null;

            short sResult = reMsg.GetShort();
            Debuger.Log(this + ":GetOnLineAward:【【【【" + sResult + "】】】");
            // Round and server online time are read for every result and iPlayerOnlineTime is
            // overwritten before the switch, so the -3 recompute uses the server's value.
            int iGetRound = reMsg.GetByte();
            iPlayerOnlineTime = reMsg.GetInt();
            int iLeftOnlineTime = iPlayerOnlineTime;
            switch (sResult)
            {
                case 0:
                    Control.audioManager.PlaySound("yx_ui_jianglilq");

                    short sRewardCount = reMsg.GetShort();
                    for (int i = 0; i < sRewardCount; i++)
                    {
                        byte bType = reMsg.GetByte();
                        int iNum = reMsg.GetInt();
                        PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)bType, iNum, 3, "在线奖励");
                    }

                    // With no rounds loaded the method returns here, after the currencies are
                    // credited but before the recount and any tip.
                    if (aOnLineRewards == null)
                        return;

                    for (int i = 0; i < aOnLineRewards.Length; i++)
                    {
                        // The claimed round is matched by iOnLineRound and set to 0; rounds are
                        // not re-timed on success.
                        if (aOnLineRewards[i].iOnLineRound == iGetRound)
                        {
                            aOnLineRewards[i].iFlag = 0;//已领取
                            break;
                        }
                    }

                    CheckAllRewardState();

                    break;

                case -1:
                    strTips = S._("领取在线奖励，操作失败！（错误码：-1）");
                    break;

                case -2:
                    strTips = S._("领取在线奖励，服务器出错！（错误码：-2）");
                    break;

                case -3:
                    strTips = S._("本轮领取时间未到！");

                    if (aOnLineRewards == null)
                        return;

                    //按服务器时间重新计算各轮状态
                    for (int i = 0; i < aOnLineRewards.Length; i++)
                    {
                        // Every existing countdown is removed first so SetCurRoundTiming below
                        // doesn't start a second timer for a round that already has one.
                        if (aOnLineRewards[i].leftTimeEvent != null)
                        {
                            Control.eventTimerManager.Del(aOnLineRewards[i].leftTimeEvent);
                            aOnLineRewards[i].leftTimeEvent = null;
                        }

                        aOnLineRewards[i].iOnLineLeftTime = aOnLineRewards[i].iOnLineTotalTime;

                        // Each round is reclassified against the server time: covered rounds
                        // become 1, keeping 0 if already claimed, and consume their time; others
                        // become 2 with the shortfall. Example: 1300 with rounds of 600 and 900
                        // makes round 1 claimable and shows 200 left on round 2.
                        if (iLeftOnlineTime - aOnLineRewards[i].iOnLineTotalTime >= 0)
                        {
                            if (aOnLineRewards[i].iFlag != 0)
                            {
                                aOnLineRewards[i].iFlag = 1;
                            }

                            aOnLineRewards[i].iOnLineLeftTime = 0;

                            iLeftOnlineTime -= aOnLineRewards[i].iOnLineTotalTime;
                        }
                        else
                        {
                            aOnLineRewards[i].iFlag = 2;

                            aOnLineRewards[i].iOnLineLeftTime = aOnLineRewards[i].iOnLineTotalTime - iLeftOnlineTime;
                        }
                    }

                    // Restarts exactly one countdown, for the first round now at flag 2 with time
                    // left.
                    SetCurRoundTiming();
                    break;

                case -4:
                    strTips = S._("本轮奖励已领取！");

                    if (aOnLineRewards == null)
                        return;

                    for (int i = 0; i < aOnLineRewards.Length; i++)
                    {
                        if (aOnLineRewards[i].iOnLineRound == iGetRound)
                        {
                            // The server reports the round as claimed, so the local entry is set
                            // to 0 to match; no recount follows here.
                            aOnLineRewards[i].iFlag = 0;
                            break;
                        }
                    }
                    break;

                case -5:
                    strTips = S._("背包空间不足！");
                    break;
            }

            if (strTips != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, strTips, CommonText.textColors[(int)CommonText.TipsInfoColor.Red]));
            }
        }
    }

    //领取离线错过活动补偿
    public void GetOffLineReward(bool isReq, int iActivity, Message reMsg)
    {
        if (isReq == true)
        {
            Message newMsg = new Message(2407);
            // The activity id is sent as an int.
            newMsg.PutInt(iActivity);
            newMsg.Send();

            Debuger.Log(this + ":GetOffLineReward:请求领取离线补偿，活动ID【" + iActivity + "】...");

            MessageHandler.EnableSendingStatus(12407);
        }
        else if (reMsg != null)
        {
            string strTips = null;

            short sResult = reMsg.GetShort();
            Debuger.Log(this + ":GetOffLineReward:【" + sResult + "】");
            int iActivityId = reMsg.GetInt();
            // The server's online time overwrites iPlayerOnlineTime for every result, ahead of the
            // switch.
            iPlayerOnlineTime = reMsg.GetInt();
            switch (sResult)
            {
                case 0:
                    Control.audioManager.PlaySound("yx_ui_jianglilq");

                    short sRewardCount = reMsg.GetShort();
                    for (int i = 0; i < sRewardCount; i++)
                    {
                        byte bType = reMsg.GetByte();
                        int iNum = reMsg.GetInt();
                        PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)bType, iNum, 3, "离线错过活动补偿奖励");
                    }

                    if (aOffLineRewards == null)
                        return;

                    for (int i = 0; i < aOffLineRewards.Length; i++)
                    {
                        // The claimed entry is found by activity id and set to 0.
                        if (aOffLineRewards[i].iActivityId == iActivityId)
                        {
                            aOffLineRewards[i].iFlag = 0;//已领取
                            Debuger.Log("活动【" + iActivityId + "】补偿奖励，领取成功，设置成已领取...");
                            break;
                        }
                    }

                    CheckAllRewardState();

                    break;

                case -1:
                    strTips = S._("领取离线错过活动补偿，操作失败！（错误码：-1）");
                    break;

                case -2:
                    strTips = S._("领取离线错过活动补偿，服务器出错！（错误码：-2）");
                    break;

                case -3:
                    strTips = S._("该补偿领取时间未到！");

                    if (aOffLineRewards == null)
                        return;

                    for (int i = 0; i < aOffLineRewards.Length; i++)
                    {
                        // Only the named activity is re-evaluated against the server's online
                        // time, replacing its countdown; other activities keep their timers.
                        if (aOffLineRewards[i].iActivityId != iActivityId)
                            continue;

                        if (aOffLineRewards[i].leftTimeEvent != null)
                        {
                            Control.eventTimerManager.Del(aOffLineRewards[i].leftTimeEvent);
                            aOffLineRewards[i].leftTimeEvent = null;
                        }

                        if (iPlayerOnlineTime >= aOffLineRewards[i].iNeedOnlineTime)
                        {
                            aOffLineRewards[i].iFlag = 1;
                        }
                        else
                        {
                            aOffLineRewards[i].iFlag = 2;

                            int iTimeLeft = aOffLineRewards[i].iNeedOnlineTime - iPlayerOnlineTime;
                            aOffLineRewards[i].leftTimeEvent = new RewardOffLineTimeEvent(iTimeLeft, true);
                            aOffLineRewards[i].leftTimeEvent.SetRewardData(aOffLineRewards[i].iActivityId);
                            Control.eventTimerManager.Add(aOffLineRewards[i].leftTimeEvent);
                        }
                    }
                    break;

                case -4:
                    strTips = S._("背包空间不足！");
                    break;
            }

            if (strTips != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, strTips, CommonText.textColors[(int)CommonText.TipsInfoColor.Red]));
            }
        }
    }

    //发送激活码获得奖励
    public void SendCDKeyGetRewards(bool isReq, string strCDKey, Message reMsg = null)
    {
        if (isReq == true)
        {
            Message newMsg = new Message(2411);
            // The typed key is sent as a string.
            newMsg.PutString(strCDKey);
            newMsg.Send();

            Debuger.Log(this + ":SendCDKeyGetRewards:输入的CDKEY为：" + strCDKey);

            MessageHandler.EnableSendingStatus(12411);
        }
        else if (reMsg != null)
        {
            string strTips = null;

            short sResult = reMsg.GetShort();
            Debuger.Log("SendCDKeyGetRewards...result:" + sResult);
            switch (sResult)
            {
                case 0:
                    // Success shows no tip of its own; the sound, the credited currencies and the
                    // cleared input are the visible result.
                    Control.audioManager.PlaySound("yx_ui_jianglilq");

                    //显示获得的奖励
                    short sRewardCount = reMsg.GetShort();    
                    for (int i = 0; i < sRewardCount; i++)
                    {
                        byte bType = reMsg.GetByte();
                        int iNum = reMsg.GetInt();
                        PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)bType, iNum, 3, "CD-KEY奖励");
                    }

                    // The input box is reset only when the reward panel and its CD-key page are
                    // open.
                    RewardMainGUI rewardMainGUI = (RewardMainGUI)Control.guiManager.FindGUI((short)GUIInterface.GUI_NAME.GUI_PROMOTIONS);
                    //在这里重置激活码输入框
                    if (rewardMainGUI != null && rewardMainGUI.rewardCDKEYGUI != null)
                    {
                        rewardMainGUI.rewardCDKEYGUI.ResetInput();
                    }

                    break;

                case -1:
                    strTips = S._("发送CD-KEY，操作失败！（错误码：-1）");
                    break;

                case -2:
                    strTips = S._("发送CD-KEY，服务器错误！（错误码：-2）");
                    break;

                case -3:
                    // Codes -3 to -11 each map to one fixed tip, and the key input is left as
                    // typed.
                    strTips = S._("无效的CD-KEY！");
                    break;

                case -4:
                    strTips = S._("此渠道不可使用该CD-KEY！");
                    break;

                case -5:
                    strTips = S._("该CD-KEY无法在本服务器使用！");
                    break;

                case -6:
                    strTips = S._("该CD-KEY未到使用时间！");
                    break;

                case -7:
                    strTips = S._("该CD-KEY已过期！");
                    break;

                case -8:
                    strTips = S._("你已使用过该CD-KEY！");
                    break;

                case -9:
                    strTips = S._("该CD-KEY已被使用！");
                    break;
                    
                case -10:
                    strTips = S._("该批次CD-KEY的使用次数已用完！");
                    break;

                case -11:
                    strTips = S._("背包空间不足，请先清理背包！");
                    break;
                
            }

            if (strTips != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, strTips, CommonText.textColors[(int)CommonText.TipsInfoColor.Red]));
            }
        }
    }

    public void GetRewardsShowInfo(bool isReq, int flag, int iRewardId, Message reMsg = null)
    {
        if (isReq == true)
        {
            Message newMsg = new Message(2410);
            // flag and iRewardId are sent as two ints; the reply echoes a type and an id.
            newMsg.PutInt(flag);
            newMsg.PutInt(iRewardId);
            newMsg.Send();
            MessageHandler.EnableSendingStatus(12410);
        }
        else if (reMsg != null)
        {
            string strTips = null;

            short sResult = reMsg.GetShort();
            Debuger.Log("获取奖励展示信息...result:" + sResult);
            switch (sResult)
            {
                case 0:

                    // Cast to EnumRewardShow below; 50 shows the first reward directly instead of
                    // routing by type.
                    int type = reMsg.GetInt();
                    int iCurID = reMsg.GetInt();

                    short sCount = reMsg.GetShort();
                    // With no rewards nothing is opened or routed.
                    if (sCount > 0)
                    {
                        Reward[] aRewards = new Reward[sCount];

                        for (int i = 0; i < sCount; i++)
                        {
                            aRewards[i] = new Reward();
                            aRewards[i].iType = reMsg.GetByte();
                            aRewards[i].id = reMsg.GetInt();
                            aRewards[i].iNum = reMsg.GetInt();
                            aRewards[i].strName = reMsg.GetString();
                            aRewards[i].strIcon = reMsg.GetString();
                            // Icons are requested as each reward is read; the other reward readers
                            // in this class leave texIcon unset.
                            aRewards[i].texIcon = Resource.GetIcon(aRewards[i].strIcon, 1, 1);//texture下载
                            aRewards[i].iQuality = reMsg.GetByte();
                            aRewards[i].iPlayerLevel = reMsg.GetShort();
                            aRewards[i].strDes = reMsg.GetString();
                        }

                        if (type == (int)EnumRewardShow.ziyuanjiangli) //50 为全部
                        {
                            if (aRewards.Length > 0)
                            {
                                Control.packageManager.ViewReward(aRewards[0]);
                            }
                        }
                        else
                        {
                            SetCurShowRewards((EnumRewardShow)type, iCurID, aRewards);
                        }
                    }

                    break;

                case -1:
                    strTips = S._("获取奖励信息，操作失败！（错误码：-1）");
                    break;

                case -2:
                    strTips = S._("获取奖励信息，服务器错误！（错误码：-2）");
                    break;
                    
            }

            if (strTips != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, strTips, CommonText.textColors[(int)CommonText.TipsInfoColor.Red]));
            }
        }
    }

    private void SetCurShowRewards(EnumRewardShow showType, int rewardID, Reward[] aRewards)
    {
        // Every named type below 50 goes to PlayEntranceGUI when it is open; when it is closed the
        // rewards are dropped.
        switch (showType)
        {
            case EnumRewardShow.zuduifuben:
            case EnumRewardShow.yongzheshilian:
            case EnumRewardShow.jiqingtafang:
            case EnumRewardShow.baguazhenfa:
            case EnumRewardShow.quanminleitai:
            case EnumRewardShow.zhanduijingji:
            case EnumRewardShow.wuziyayun:
            case EnumRewardShow.shijieboss:
            case EnumRewardShow.jiejiuzuoqi:
            case EnumRewardShow.diaoyudasai:
            case EnumRewardShow.cangbaotu:
            case EnumRewardShow.gonghuihuodong:
            case EnumRewardShow.zhenyinghuodong:
            case EnumRewardShow.fulifuben:
                PlayEntranceGUI playEntranceGUI = (PlayEntranceGUI)Control.guiManager.FindGUI((short)GUIInterface.GUI_NAME.GUI_RECREATION);
                if (playEntranceGUI != null)
                {
                    playEntranceGUI.SetRewards(showType, rewardID, aRewards);
                }
                break;
        }
    }

    //更新公告数据
    //版本控制
    public static int iPostXuHao;
    /// <summary>
    /// Filled by InitPostData; ChcekVersionLog compares iPostXuHao with the saved value to decide
    /// whether to open the notice.
    /// </summary>
    public static string strPostContents;
    public void InitPostData(bool isReq, Message reMsg)
    {
        if (isReq == true)
        {
            // Written 0605, which is decimal 605 in C#, so its status number is 10605.
            Message newMsg = new Message(0605);
            newMsg.Send();

            Debuger.Log(this + ":InitPostData:初始化更新公告数据...：");

            MessageHandler.EnableSendingStatus(10605);
        }
        else if (reMsg != null)
        {
            string strTips = null;

            short sResult = reMsg.GetShort();
            Debuger.Log("InitPostData...result:" + sResult);
            switch (sResult)
            {
                case 0:                    
                    // On success the notice number and text are stored; nothing is opened here.
                    iPostXuHao = reMsg.GetInt();
                    strPostContents = reMsg.GetString();

                    break;

                case -1:
                    strTips = S._("获取更新公告数据，操作失败！（错误码：-1）");
                    break;

                case -2:
                    strTips = S._("获取更新公告数据，服务器错误！（错误码：-2）");
                    break;
                    
            }

            if (strTips != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, strTips, CommonText.textColors[(int)CommonText.TipsInfoColor.Red]));
            }
        }
    }

    //公告访问 
    public void ChcekVersionLog()
    {
        // Opens the helper window once per notice number: saving iPostXuHao after opening makes
        // later checks fail until a different number arrives. Example: saved 12 and received 13,
        // level above the threshold, no guide, non-empty text opens it and saves 13.
        if (Config.GetPostVersion() != iPostXuHao && Control.myGuideManager.IsGuiding == false && PlayerManager.player.iLevel > NoviceGuideManager.iAutoOpenHelperGUILevel && strPostContents != null && strPostContents.Length > 0)
        {
            HelperMainGUI helperMainGUI = new HelperMainGUI(0);
            Control.guiManager.OpenGUI(helperMainGUI);

            Config.SavePostVersion(iPostXuHao);
        }
    }

    //邀请好友获得奖励
    public static int iLimitInviteLevel;//可以输入邀请码的限制等级
    public static string strMyInviteCode;//自己的邀请码
    public static string strInviteAD;//邀请广告
    public static List<InviteFriends> listInviteFriends;//已经邀请好友列表
    public class InviteFriends
    {
        public int iPlayerId;//角色id
        public string strName;//角色名
        public int iPropfession;//角色类型
        public int iLevel;//角色等级
    }

    /// <summary>
    /// iFlag follows the same rule as other entries here: CheckAllRewardState counts 1 and a
    /// successful claim sets 0.
    /// </summary>
    public class InviteRewards
    {
        public int iBianHao;
        public string strTitle;
        public int iCurComplete;
        public int iNeedComplete;
        public int iFlag;
        public Reward[] aRewards;
    }
     /// <summary>
     /// Replaced only when the reply lists entries; counted by CheckAllRewardState and matched by
     /// iBianHao in GetInviteReward.
     /// </summary>
     public static InviteRewards[] aInviteReward;//邀请好友奖励
    
    public void InitInviteReward(bool isReq, Message reMsg)
    {
        if (isReq == true)
        {
            // Request 4300 has no body.
            Message newMsg = new Message(4300);
            newMsg.Send();

            Debuger.Log(this + ":InitInviteReward:初始化邀请奖励数据...：");

            MessageHandler.EnableSendingStatus(14300);
        }
        else if (reMsg != null)
        {
            string strTips = null;

            short sResult = reMsg.GetShort();
            Debuger.Log("InitInviteReward...result:" + sResult);
            switch (sResult)
            {
                case 0:
                    strMyInviteCode = reMsg.GetString();
                    strInviteAD = reMsg.GetString();
                    iLimitInviteLevel = reMsg.GetShort();

                    // Placeholders are replaced in the ad text; $Server is replaced only when a
                    // current login server is known, otherwise the token stays in the text.
                    strInviteAD = strInviteAD.Replace("$Player", PlayerManager.player.strName);
                    if (MessageHandler.serverList.GetCurLoginSever() != null)
                    {
                        strInviteAD = strInviteAD.Replace("$Server", MessageHandler.serverList.GetCurLoginSever().name);
                    }
                    strInviteAD = strInviteAD.Replace("$Code", strMyInviteCode);

                    //邀请好友奖励
                    short sCount = reMsg.GetShort();
                    // Each entry is int id, string title, byte flag, int done, int needed, then a
                    // reward list; the flag comes before the progress ints.
                    if (sCount > 0)
                    {
                        aInviteReward = new InviteRewards[sCount];
                        for (int i = 0; i < sCount; i++)
                        {
                            aInviteReward[i] = new InviteRewards();
                            aInviteReward[i].iBianHao = reMsg.GetInt();
                            aInviteReward[i].strTitle = reMsg.GetString();
                            aInviteReward[i].iFlag = reMsg.GetByte();
                            aInviteReward[i].iCurComplete = reMsg.GetInt();
                            aInviteReward[i].iNeedComplete = reMsg.GetInt();
                            short sRewardCount = reMsg.GetShort();
                            if (sRewardCount > 0)
                            {
                                aInviteReward[i].aRewards = new Reward[sRewardCount];
                                for (int j = 0; j < sRewardCount; j++)
                                {
                                    aInviteReward[i].aRewards[j] = new Reward();
                                    aInviteReward[i].aRewards[j].iType = reMsg.GetByte();
                                    aInviteReward[i].aRewards[j].id = reMsg.GetInt();
                                    aInviteReward[i].aRewards[j].iNum = reMsg.GetInt();
                                    aInviteReward[i].aRewards[j].strName = reMsg.GetString();
                                    aInviteReward[i].aRewards[j].strIcon = reMsg.GetString();
                                    aInviteReward[i].aRewards[j].iQuality = reMsg.GetByte();
                                    aInviteReward[i].aRewards[j].iPlayerLevel = reMsg.GetShort();
                                    aInviteReward[i].aRewards[j].strDes = reMsg.GetString();
                                }
                            }
                        }
                    }

                    //已邀请好友列表     
                    short sLength = reMsg.GetShort();
                    // The friend list is rebuilt on each reply; each friend is int id, string
                    // name, byte profession, short level.
                    listInviteFriends = new List<InviteFriends>();
                    for (int i = 0; i < sLength; i++)
                    {
                        InviteFriends kInviteFriends = new InviteFriends();
                        kInviteFriends.iPlayerId = reMsg.GetInt();
                        kInviteFriends.strName = reMsg.GetString();
                        kInviteFriends.iPropfession = reMsg.GetByte();
                        kInviteFriends.iLevel = reMsg.GetShort();
                        listInviteFriends.Add(kInviteFriends);
                    }

                    //输入邀请码奖励
                    byte bIsInput = reMsg.GetByte();
                    // InputCodeReward is created only when its reward list is non-empty, with the
                    // preceding byte as its iFlag; otherwise the previous object stays.
                    short sARlength = reMsg.GetShort();
                    if (sARlength > 0)
                    {
                        InputCodeReward = new InviteRewards();
                        InputCodeReward.iFlag = bIsInput;
                        InputCodeReward.aRewards = new Reward[sARlength];
                        for (int i = 0; i < sARlength; i++)
                        {
                            InputCodeReward.aRewards[i] = new Reward();
                            InputCodeReward.aRewards[i].iType = reMsg.GetByte();
                            InputCodeReward.aRewards[i].id = reMsg.GetInt();
                            InputCodeReward.aRewards[i].iNum = reMsg.GetInt();
                            InputCodeReward.aRewards[i].strName = reMsg.GetString();
                            InputCodeReward.aRewards[i].strIcon = reMsg.GetString();
                            InputCodeReward.aRewards[i].iQuality = reMsg.GetByte();
                            InputCodeReward.aRewards[i].iPlayerLevel = reMsg.GetShort();
                            InputCodeReward.aRewards[i].strDes = reMsg.GetString();
                        }
                    }

                    // The invite page is refreshed only if the reward panel and that page are
                    // open; the recount follows since invite entries feed the red dot.
                    RewardMainGUI rewardMainGUI = (RewardMainGUI)Control.guiManager.FindGUI((short)GUIInterface.GUI_NAME.GUI_PROMOTIONS);
                    if (rewardMainGUI != null && rewardMainGUI.rewardInviteGUI != null)
                    {
                        rewardMainGUI.rewardInviteGUI.InitToShow();
                    }

                    CheckAllRewardState();
                    break;

                case -1:
                    strTips = S._("初始化邀请好友奖励数据，操作失败！（错误码：-1）");
                    break;

                case -2:
                    strTips = S._("初始化邀请好友奖励数据，服务器错误！（错误码：-2）");
                    break;
            }

            if (strTips != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, strTips, CommonText.textColors[(int)CommonText.TipsInfoColor.Red]));
            }
        }
    }

    public void GetInviteReward(bool isReq, int iBianHao, Message reMsg)
    {
        if (isReq == true)
        {
            Message newMsg = new Message(4301);
            // The invite reward is named by iBianHao, sent as an int.
            newMsg.PutInt(iBianHao);
            newMsg.Send();

            Debuger.Log(this + ":GetInviteReward:领取邀请奖励数据...：" + iBianHao);

            MessageHandler.EnableSendingStatus(14301);
        }
        else if (reMsg != null)
        {
            string strTips = null;

            short sResult = reMsg.GetShort();
            // The id is read for every result; on success it finds the entry to set to 0.
            int iReqBianHao = reMsg.GetInt();
            Debuger.Log("GetInviteReward...result:" + sResult + ", iReqBianHao = " + iReqBianHao);
            switch (sResult)
            {
                case 0:
                    if (aInviteReward != null)
                    {
                        for (int i = 0; i < aInviteReward.Length; i++)
                        {
                            if (aInviteReward[i] != null && aInviteReward[i].iBianHao == iReqBianHao)
                            {
                                aInviteReward[i].iFlag = 0;
                                break;
                            }
                        }
                    }

                    short sRewardCount = reMsg.GetShort();
                    if (sRewardCount > 0)
                    {
                        for (int i = 0; i < sRewardCount; i++)
                        {
                            byte bType = reMsg.GetByte();
                            int iNum = reMsg.GetInt();
                            PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)bType, iNum, 3, "邀请好友奖励");
                        }
                    }

                    CheckAllRewardState();
                    break;

                case -1:
                    strTips = S._("领取邀请奖励，操作失败！（错误码：-1）");
                    break;

                case -2:
                    strTips = S._("领取邀请奖励，服务器错误！（错误码：-2）");
                    break;

                case -3:
                    strTips = S._("未达到领取条件！");
                    break;

                case -4:
                    strTips = S._("该奖励已领取！");
                    break;

                case -5:
                    strTips = S._("背包空间不足！");
                    break;
            }

            if (strTips != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, strTips, CommonText.textColors[(int)CommonText.TipsInfoColor.Red]));
            }
        }
    }

    /// <summary>
    /// Null until an invite reply brings input-code rewards; a successful InputInviteCode reply
    /// sets its flag to 0 when present.
    /// </summary>
    public static InviteRewards InputCodeReward; //输入邀请码奖励

    public void InputInviteCode(bool isReq, string strCode, Message reMsg)
    {
        if (isReq == true)
        {
            Message newMsg = new Message(4302);
            // The entered code is sent as a string.
            newMsg.PutString(strCode);
            newMsg.Send();

            Debuger.Log(this + ":InputInviteCode:输入邀请码...：" + strCode);

            MessageHandler.EnableSendingStatus(14302);
        }
        else if (reMsg != null)
        {
            string strTips = null;

            short sResult = reMsg.GetShort();
            Debuger.Log("InputInviteCode...result:" + sResult);
            switch (sResult)
            {
                case 0:

                    // On success the input-code reward becomes claimed, if the invite reply
                    // created it.
                    if (InputCodeReward != null)
                    {
                        InputCodeReward.iFlag = 0;
                    }

                    short sRewardCount = reMsg.GetShort();
                    if (sRewardCount > 0)
                    {
                        for (int i = 0; i < sRewardCount; i++)
                        {
                            byte bType = reMsg.GetByte();
                            int iNum = reMsg.GetInt();
                            PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)bType, iNum, 3, "输入邀请码奖励");
                        }
                    }

                    CheckAllRewardState();

                    break;

                case -1:
                    strTips = S._("输入邀请码，操作失败！（错误码：-1）");
                    break;

                case -2:
                    strTips = S._("输入邀请码，服务器错误！（错误码：-2）");
                    break;

                case -3:
                    strTips = S._("邀请码有误，请重新输入！");
                    break;

                case -4:
                    strTips = S._("你已输入过一次邀请码！");
                    break;
                    
                case -5:
                    strTips = S._("你已超过限制等级，无法输入他人邀请码！");
                    break;

                case -6:
                    strTips = S._("相同账号下的角色不能互相邀请！");
                    break;

                case -7:
                    strTips = S._("背包空间不足，请先清理背包！");
                    break;
                    
            }

            if (strTips != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, strTips, CommonText.textColors[(int)CommonText.TipsInfoColor.Red]));
            }
        }
    }

    //重置数据
    public void Reset()
    {
        // Clears the sign, month, seven-day and invite state for a fresh load.
        aDailyLoginRewards = null;
        aMonthLoginRewards = null;
        aSevenDayRewards = null;

        iCurMonth = 0;
        iMonthDayCount = 0;
        iCurDay = 0; //当前几号
        iFirstDayWeek = 0; //第一号是星期几
        iTotalSignDays = 0;//已经签到的天数

        aLoginDays = null;

        // The online countdowns are removed from eventTimerManager before the array is dropped,
        // since afterwards this class holds no reference to delete them.
        if (aOnLineRewards != null)
        {
            for (int i = 0; i < aOnLineRewards.Length; i++)
            {
                if (aOnLineRewards[i] != null && aOnLineRewards[i].leftTimeEvent != null)
                {
                    Control.eventTimerManager.Del(aOnLineRewards[i].leftTimeEvent);
                    aOnLineRewards[i].leftTimeEvent = null;
                }
            }

            aOnLineRewards = null;
        }

        strMyInviteCode = null;
        strInviteAD = null;
        iLimitInviteLevel = 0;
        if (listInviteFriends != null)
        {
            // Cleared before being set to null, so any other holder of the same list instance also
            // sees it empty.
            listInviteFriends.Clear();
            listInviteFriends = null;
        }
        aInviteReward = null;
        InputCodeReward = null;
    }
}

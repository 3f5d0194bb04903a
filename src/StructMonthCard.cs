/*
 * Keeps the client's copy of two paid activities and trades messages with the server for them: a
 * list of bought cards with daily rewards, and an investment plan whose rewards open at set player
 * levels. Each Handle method has two modes: with isReq true it builds and sends a request, and
 * with isReq false it reads the server's reply from reMsg field by field, so the read order must
 * match the order the server writes. Init replies first clear the stored state through the
 * matching Reset method, then rebuild it and refresh an open PayActivityMainGUI. Claim replies
 * credit the returned amounts to the player and mark the claimed entry in the panel's own activity
 * data. A nonzero result only opens a tip.
 */
using UnityEngine;

public class MonthCardManager
{
    /// <summary>
    /// Stays null until a successful init reply, and is set back to null by MonthCardReset at the
    /// start of every init reply.
    /// </summary>
    public MonthCardActivity monthCardActivity = null;
    public InvestActivity investActivity = null;
    /// <summary>
    /// Set to true during init when a bought card has cardType 1, and set back to false by a claim
    /// that uses up the last remaining day.
    /// </summary>
    public bool isHaveMonthCard = false;
    public int monthCardID = 0;
    /// <summary>
    /// Any bought card whose cardType is not 1 counts as unlimited here.
    /// </summary>
    public bool isHaveUnlimitedCard = false;
    public int unlimitedCardID = 0;
    public MonthCardManager()
    {
       
    }

    /// <summary>
    /// 初始化 月卡
    /// </summary>
    public void HandleInitMonthCard(bool isReq, Message reMsg)
    {
        // In request mode reMsg is not read, and in reply mode no request is sent.
        if (isReq)
        {
            Message reqMsg = new Message((short)MessageID.C2R_INIT_MONTH_CARD_REQ);
            reqMsg.Send();
            reqMsg = null;
            // Each request method passes its own code to EnableSendingStatus right after sending.
            MessageHandler.EnableSendingStatus(12408);
        }
        else
        {
            // The reset runs before the null check, so even a null reply leaves no card state
            // behind.
            MonthCardReset();
            if (reMsg == null) return;

            short result = reMsg.GetShort();
            // Result 0 is success; -1 and -2 open a tip, and any other value leaves the state
            // cleared with no message.
            if (result == 0)
            {
                monthCardActivity = new MonthCardActivity();               
                monthCardActivity.des = reMsg.GetString();
                short monthCardsCount = reMsg.GetShort();
                // A count of zero or less leaves monthCards null.
                if (monthCardsCount > 0)
                {
                    monthCardActivity.monthCards = new MonthCard[monthCardsCount];
                    for (int i = 0; i < monthCardsCount; i++)
                    {
                        MonthCard monthCard = new MonthCard();
                        monthCard.cardID = reMsg.GetInt();
                        monthCard.icon = reMsg.GetString();
                        monthCard.cardType = reMsg.GetByte();
                        monthCard.zuanshi = reMsg.GetInt();
                        monthCard.totalDays = (short)reMsg.GetShort();
                        monthCard.isBuy = reMsg.GetByte();
                        monthCard.isGet = reMsg.GetByte();
                        monthCard.remainDays = reMsg.GetShort();
                        // If several bought cards have cardType 1, the last one read sets
                        // monthCardID.
                        if (monthCard.isBuy == 1)
                        {
                            if (monthCard.cardType == 1)
                            {
                                isHaveMonthCard = true;
                                monthCardID = monthCard.cardID;
                                if (monthCard.isGet == 0)
                                {
                                    // Trace: a bought type-1 card with remainDays 5 is stored as 4
                                    // when isGet is 0, and stays 5 when isGet is 1.
                                    monthCard.remainDays--;
                                }
                            }
                            else
                            {
                                isHaveUnlimitedCard = true;
                                unlimitedCardID = monthCard.cardID;
                            }
                        }
                        // Each card's rewards follow its own fields; a count of zero or less
                        // leaves rewards null. Each reward is read as type, id, count, name, icon,
                        // quality, level and description.
                        short rewardsCount = reMsg.GetShort();
                        if (rewardsCount > 0)
                        {
                            monthCard.rewards = new Reward[rewardsCount];
                            for (int j = 0; j < rewardsCount; j++)
                            {
                                Reward oneot = new Reward();
                                oneot.iType = reMsg.GetByte();
                                oneot.id = reMsg.GetInt();
                                oneot.iNum = reMsg.GetInt();
                                oneot.strName = reMsg.GetString();
                                oneot.strIcon = reMsg.GetString();
                                oneot.iQuality = reMsg.GetByte();
                                oneot.iPlayerLevel = (short)reMsg.GetShort();
                                oneot.strDes = reMsg.GetString();
                                monthCard.rewards[j] = oneot;
                            }
                        }
                        monthCardActivity.monthCards[i] = monthCard;
                    }
                }

                // The panel is refreshed only when FindGUI returns one; otherwise the data is just
                // kept on this manager.
                PayActivityMainGUI gui = (PayActivityMainGUI)Control.guiManager.FindGUI((int)GUIType.PayActivityMainGUI);
                if (gui != null)
                {
                    gui.monthCardGUI.UpdateData();
                }

            }
            else if (result == -1)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(GameDataConstant.messageShowTime, S._("失败!(错误码：-1)"), CommonText.textColors[7], false));
            }
            else if (result == -2)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(GameDataConstant.messageShowTime, S._("服务器错误!(错误码：-2)"), CommonText.textColors[7], false));
            }
        }



    }
    /// <summary>
    /// 领取月卡奖励
    /// </summary>
    public void HandleGetMonthCardReward(bool isReq, int cardID, Message reMsg)
    {
        if (isReq)
        {
            Message reqMsg = new Message((short)MessageID.C2R_GET_MONTH_CARD_REWARD_REQ);
            // The card's ID is the only field sent.
            reqMsg.PutInt(cardID);
            reqMsg.Send();
            reqMsg = null;
            MessageHandler.EnableSendingStatus(12409);
        }
        else
        {
            // Unlike the init reply, nothing is reset here, so a null reply leaves the stored
            // state as it was.
            if (reMsg == null) return;

            short result = reMsg.GetShort();
            if (result == 0)
            {
                // The ID of the card just claimed, matched against cardID in the panel's list
                // below.
                int getID = reMsg.GetInt();
                short shuzhiCount = (short)reMsg.GetShort();
                if (shuzhiCount > 0)
                {
                    LevelInvestShuZhi[] shuzhiData = new LevelInvestShuZhi[shuzhiCount];
                    for (int i = 0; i < shuzhiCount; i++)
                    {
                        LevelInvestShuZhi oneshuzhi = new LevelInvestShuZhi();
                        oneshuzhi.shuzhiType = reMsg.GetByte();
                        oneshuzhi.shuzhiCount = reMsg.GetInt();
                        shuzhiData[i] = oneshuzhi;
                        // Each type and amount pair is credited to the player as soon as it is
                        // read, with the type byte cast to EnumEconomicValue.
                        PlayerManager.player.AddOrReduceEconomicValue(((EnumManager.EnumEconomicValue)shuzhiData[i].shuzhiType), shuzhiData[i].shuzhiCount, (int)Statistics.FlowType.Product, "领取月卡奖励");
                    }
                }
                Control.rechargeAwardsManager.Notify(true, null);

                PayActivityMainGUI gui = (PayActivityMainGUI)Control.guiManager.FindGUI((int)GUIType.PayActivityMainGUI);
                if (gui != null)
                {
                    MonthCardGUI cardGUI = gui.monthCardGUI;
                    // Returning here only skips the panel update; the player has already been
                    // credited.
                    if (cardGUI == null) return;
                    if (cardGUI.monthCardActivity == null) return;

                    for (int i = 0; i < cardGUI.monthCardActivity.monthCards.Length; i++)
                    {
                        if (cardGUI.monthCardActivity.monthCards[i] == null) continue;
                        if (cardGUI.monthCardActivity.monthCards[i].cardID == getID)
                        {
                            cardGUI.monthCardActivity.monthCards[i].isGet = 0;
                            if (cardGUI.monthCardActivity.monthCards[i].cardType == 1)
                            {
                                // Only type-1 cards count down. Trace: remainDays 3 becomes 2 and
                                // the card stays bought; remainDays 1 sets isBuy to 0, clears
                                // isHaveMonthCard and drops remainDays to 0.
                                if (cardGUI.monthCardActivity.monthCards[i].remainDays == 1)
                                {
                                    cardGUI.monthCardActivity.monthCards[i].isBuy = 0;
                                    isHaveMonthCard = false;
                                }
                                cardGUI.monthCardActivity.monthCards[i].remainDays--;
                            }
                            // Only the first card with a matching ID is updated.
                            break;
                        }
                    }
                }


            }
            else if (result == -1)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(GameDataConstant.messageShowTime, S._("获取领取月卡奖励失败!(错误码：-1)"), CommonText.textColors[7], false));
            }
            else if (result == -2)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(GameDataConstant.messageShowTime, S._("获取领取月卡奖励服务器错误!(错误码：-2)"), CommonText.textColors[7], false));
            }
            else if (result == -3)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(GameDataConstant.messageShowTime, S._("已领取!"), CommonText.textColors[7], false));
            }
            else if (result == -4)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(GameDataConstant.messageShowTime, S._("背包空间不足!"), CommonText.textColors[7], false));
            }
        }
    }

    /// <summary>
    /// Clears only the investment data; the card fields are left alone.
    /// </summary>
    public void InvestReset()
    {
        investActivity = null;
    }

    /// <summary>
    /// Puts every card field back to the values it has at construction.
    /// </summary>
    public void MonthCardReset()
    {
        monthCardActivity = null;
        isHaveMonthCard = false;
        monthCardID = 0;
        isHaveUnlimitedCard = false;
        unlimitedCardID = 0;
    }

    /// <summary>
    /// 初始化 投资计划
    /// </summary>
    public void HandleInitInvestActivity(bool isReq, Message reMsg)
    {
        if (isReq)
        {
            Message reqMsg = new Message((short)MessageID.C2R_INIT_INVEST_ACTIVITY_REQ);
            reqMsg.Send();
            reqMsg = null;
            MessageHandler.EnableSendingStatus(13700);
        }
        else
        {
            // As with the card init, state is cleared before the null check.
            InvestReset();
            if (reMsg == null) return;

            short result = reMsg.GetShort();
            if (result == 0)
            {
                investActivity = new InvestActivity();
                investActivity.investDes = reMsg.GetString();
                // The three times are kept as the server's text and are not parsed here.
                investActivity.startTime = reMsg.GetString();
                investActivity.investEndTime = reMsg.GetString();
                investActivity.endTime = reMsg.GetString();
                investActivity.limitLevel = reMsg.GetInt();
                investActivity.flag = reMsg.GetByte();
                short investReturnCount = (short)reMsg.GetShort();
                // A count of zero or less leaves investReturn null.
                if (investReturnCount > 0)
                {
                    investActivity.investReturn = new InvestReturn[investReturnCount];
                    for (int i = 0; i < investReturnCount; i++)
                    {
                        InvestReturn investOne = new InvestReturn();
                        // Each tier is read as claimed flag, needed level, then its reward list,
                        // in the same reward layout as the card rewards.
                        investOne.isHaveGet = reMsg.GetByte();
                        investOne.needLevel = reMsg.GetInt();
                        short rewardsCount = reMsg.GetShort();
                        if (rewardsCount > 0)
                        {
                            investOne.rewards = new Reward[rewardsCount];
                            for (int j = 0; j < rewardsCount; j++)
                            {
                                Reward oneot = new Reward();
                                oneot.iType = reMsg.GetByte();
                                oneot.id = reMsg.GetInt();
                                oneot.iNum = reMsg.GetInt();
                                oneot.strName = reMsg.GetString();
                                oneot.strIcon = reMsg.GetString();
                                oneot.iQuality = reMsg.GetByte();
                                oneot.iPlayerLevel = (short)reMsg.GetShort();
                                oneot.strDes = reMsg.GetString();
                                investOne.rewards[j] = oneot;
                            }
                        }
                        investActivity.investReturn[i] = investOne;
                    }
                }
                PayActivityMainGUI gui = (PayActivityMainGUI)Control.guiManager.FindGUI((int)GUIType.PayActivityMainGUI);
                if (gui != null)
                {
                    gui.investAtivityGUI.UpdateData();
                }
            }
            else if (result == -1)
            {
                // These tips use the overload without a colour argument, unlike the card tips.
                Control.guiManager.OpenGUI(new TipsInfoGUI(GameDataConstant.messageShowTime, S._("失败!(错误码：-1)"), false));
            }
            else if (result == -2)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(GameDataConstant.messageShowTime, S._("服务器错误!(错误码：-2)"), false));
            }
            else if (result == -3)
            {
                // Result -3 means there is no investment activity.
                Control.guiManager.OpenGUI(new TipsInfoGUI(GameDataConstant.messageShowTime, S._("无投资活动！"), false));
            }
        }       
    }

    /// <summary>
    /// 获取投资计划返回
    /// </summary>
    public void HandleGetInvestBack(bool isReq, int level, Message reMsg)
    {
        if (isReq)
        {
            Message reqMsg = new Message((short)MessageID.C2R_GET_INVEST_BACK_REQ);
            // The level sent picks the tier; the reply returns a level that is matched against
            // needLevel.
            reqMsg.PutInt(level);
            reqMsg.Send();
            reqMsg = null;
            MessageHandler.EnableSendingStatus(13701);
        }
        else
        {
            if (reMsg == null) return;

            short result = reMsg.GetShort();
            if (result == 0)
            {
                // The level of the tier just claimed, compared with each tier's needLevel below.
                int haveGetIn= reMsg.GetInt();
                short shuzhiCount = (short)reMsg.GetShort();
                if (shuzhiCount > 0)
                {
                    LevelInvestShuZhi[] shuzhiData = new LevelInvestShuZhi[shuzhiCount];
                    for (int i = 0; i < shuzhiCount; i++)
                    {
                        LevelInvestShuZhi oneshuzhi = new LevelInvestShuZhi();
                        oneshuzhi.shuzhiType = reMsg.GetByte();
                        oneshuzhi.shuzhiCount = reMsg.GetInt();
                        shuzhiData[i] = oneshuzhi;
						// Every type except TICKET_UNBIND is credited through
						// AddOrReduceEconomicValue with no tip; TICKET_UNBIND is instead recorded
						// with Statistics.UseCoins and announced in a tip.
						if(shuzhiData[i].shuzhiType != (byte)EnumManager.EnumEconomicValue.TICKET_UNBIND)
						{
							PlayerManager.player.AddOrReduceEconomicValue(((EnumManager.EnumEconomicValue)shuzhiData[i].shuzhiType), shuzhiData[i].shuzhiCount, (int)Statistics.FlowType.Product, "领取投资卡奖励");
						}
						else
						{
							Statistics.UseCoins(S._("投资计划回报"),1, S._("钻石"), shuzhiData[i].shuzhiCount);
							// Trace: a TICKET_UNBIND amount of 100 shows the type's name from
							// strEnumEconomicValue followed by x100.
							Control.guiManager.OpenGUI(new TipsInfoGUI(GameDataConstant.messageShowTime, string.Format(S._("获得[{0}]x{1}"), EnumManager.strEnumEconomicValue[(int)shuzhiData[i].shuzhiType], shuzhiData[i].shuzhiCount),false));
						}
                    }
                }

                PayActivityMainGUI gui = (PayActivityMainGUI)Control.guiManager.FindGUI((int)GUIType.PayActivityMainGUI);
                if (gui != null)
                {
                    InvestAtivityGUI investGui = gui.investAtivityGUI;
                    
                    // All three links are checked because the panel's investment data or its tier
                    // array may be null.
                    if (investGui != null &&
                        investGui.investAtivity != null && 
                        investGui.investAtivity.investReturn != null)
                    {
                        for (int i = 0; i < investGui.investAtivity.investReturn.Length; i++)
                        {
                            // The loop does not stop at a match, so every tier with the returned
                            // level is marked as claimed.
                            if (investGui.investAtivity.investReturn[i].needLevel == haveGetIn)
                            {
                                investGui.investAtivity.investReturn[i].isHaveGet = 1;
                            }
                        }
                    }
                }

            }
            else if (result == -1)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(GameDataConstant.messageShowTime, S._("领取投资返还失败!(错误码：-1)"), false));
            }
            else if (result == -2)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(GameDataConstant.messageShowTime, S._("领取投资返还服务器错误!(错误码：-2)"), false));
            }
            else if (result == -3)
            {
                // Result -3 means the player's level is too low; -4 means the bag is full.
                Control.guiManager.OpenGUI(new TipsInfoGUI(GameDataConstant.messageShowTime, S._("角色等级不足!"), false));
            }
            else if (result == -4)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(GameDataConstant.messageShowTime, S._("背包空间不足!"), false));
            }
        }
    }
}

/// <summary>
/// Built only by the card init reply; monthCards stays null when the reply lists no cards.
/// </summary>
public class MonthCardActivity
{
    public string des;
    public MonthCard[] monthCards;
    public MonthCardActivity()
    {

    }
}


public class MonthCard
{
    public int cardID;
    public string icon;
    /// <summary>
    /// Not filled by the reply parsing here.
    /// </summary>
    public Texture2D texture;//图片

    /// <summary>
    /// The manager treats 1 as the month card and every other value as an unlimited card.
    /// </summary>
    public byte cardType;
    public int zuanshi;
    /// <summary>
    /// Read as a short and widened to int.
    /// </summary>
    public int totalDays;
    public byte isBuy;//是否购买
    public byte isGet;//今日是否已经领取
    /// <summary>
    /// Changed on the client as well: lowered by one at init when a bought type-1 card's isGet is
    /// 0, and lowered again after each claim.
    /// </summary>
    public int remainDays;//剩余天数
    public Reward[] rewards;

    public MonthCard()
    {

    }
}

/// <summary>
/// Built only by the investment init reply; investReturn stays null when the reply lists no tiers.
/// </summary>
public class InvestActivity
{
    public string investDes;
    public string startTime;
    public string investEndTime;
    public string endTime;
    public int limitLevel;//开启等级
    public byte flag;
    public InvestReturn[] investReturn;

    public InvestActivity()
    {

    }
}

public class InvestReturn
{
    /// <summary>
    /// Set to 1 on the client when a claim reply returns this tier's needLevel.
    /// </summary>
    public byte isHaveGet;
    public int needLevel;
    public Reward[] rewards;

    public InvestReturn()
    {

    }
}

/// <summary>
/// One type and amount pair from a claim reply, where the type byte is cast to EnumEconomicValue
/// and the amount is credited to the player.
/// </summary>
public class LevelInvestShuZhi
{
    public byte shuzhiType;
    public int shuzhiCount;

    public LevelInvestShuZhi()
    {

    }
}

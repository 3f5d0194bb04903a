/*
 * Sends game events to the TalkingData game analytics SDK behind a single on/off switch. OnStart,
 * SetAccount and the typed methods forward to TalkingDataGA, TDGAAccount, TDGAVirtualCurrency,
 * TDGAItem and TDGAMission. A second set of methods takes '|'-separated records, picks fields into
 * those typed calls, and also passes the raw record to native code through DeviceInterface.Call
 * with a "Stat_" command. That native call is not gated by the switch.
 */
using UnityEngine;
using System.Collections.Generic;

public class Statistics
{
    // Passed as the tipsType of Player.AddOrReduceEconomicValue: 1 puts the gain in chat.
    public enum FlowType { Product = 1 }

    /// <summary>
    /// Starts true; when false, every SDK call except SetLevel returns early.
    /// </summary>
    private static bool isEnable = true;
    public static void OnEnable(bool ok)
    {
        isEnable = ok;
    }
    
    /// <summary>
    /// Set by SetAccount and kept for SetLevel; stays null until SetAccount runs while enabled.
    /// </summary>
    static TDGAAccount account;
    public static void OnStart()
    {
        if (!isEnable)
        {
            return;
        }
        TalkingDataGA.OnStart(Config.tkID, Config.CHANNEL_NAME);
    }
    
    public static void OnEnd()
    {
        if (!isEnable)
        {
            return;
        }
        TalkingDataGA.OnEnd();
        TalkingDataGA.OnKill();
    }
    
    public static void OnEvent(string id, Dictionary<string, object> eventData)
    {
        if (!isEnable)
        {
            return;
        }
        TalkingDataGA.OnEvent(id, eventData);
    }
    
    public static void SetAccount(string id, string server, string name)
    {
        if (!isEnable)
        {
            return;
        }
        // Server type and name are set only when the SDK hands back an account object.
        account = TDGAAccount.SetAccount(id);
        if (account != null)
        {
            account.SetGameServer(server);
            account.SetAccountType(AccountType.REGISTERED);
            account.SetAccountName(name);
        }
    }
    
    /// <summary>
    /// Checks only account, not isEnable, so it still reports after OnEnable(false) if an account
    /// was set earlier.
    /// </summary>
    public static void SetLevel(int level)
    {
        if (account != null)
        {
            account.SetLevel(level);
        }
    }
    
    public static void OnPay(bool status, string orderid, string name, int amount1, int amount2, string paytype)
    {
        if (!isEnable)
        {
            return;
        }
        // false records the charge request with the currency type "CNY", amount1 before it and
        // amount2 after it; true records success for that order id alone.
        if (!status)
        {
            TDGAVirtualCurrency.OnChargeRequest(orderid, name, amount1, "CNY", amount2, paytype);
        }
        else
        {
            TDGAVirtualCurrency.OnChargeSuccess(orderid);
        }
    }
    
    public static void OnReward(double amount, string info)
    {
        if (!isEnable)
        {
            return;
        }
        TDGAVirtualCurrency.OnReward(amount, info);
    }
    
    public static void UseCoins(string name, int number, string coinname, double amount)
    {
        if (!isEnable)
        {
            return;
        }
        TDGAItem.OnPurchase(name + "(" + coinname + ")", number, amount);
    }
    
    public static void UseItem(string name, int number)
    {
        if (!isEnable)
        {
            return;
        }
        TDGAItem.OnUse(name, number);
    }
    
    /**
     * Type:任务阶段，开始为1，完成为2，失败为3
     * name:任务名
     * info:描述，当失败时用到
     */
    public static void OnMission(int type, string name, string info)
    {
        if (!isEnable)
        {
            return;
        }
        // Any type other than 1 or 2 counts as a failure, not only 3.
        if (type == 1)
        {
            TDGAMission.OnBegin(name);
        }
        else if (type == 2)
        {
            TDGAMission.OnCompleted(name);
        }
        else
        {
            TDGAMission.OnFailed(name, info);
        }
    }

    // 收银台接口 action:“pay”，订单号|角色名|购买钻石数|真实充值人民币数
    public static void Pay(string data)
    {
        // Needs at least four fields: the order id, the name, and two integers. The ss.Length
        // check always passes after Split, so a shorter record throws.
        string[] ss = data.Split('|');//主要是为了把这个订单纳入统计
        if (ss != null && ss.Length > 0)
        {
            // Logs a request and then its success back to back, so the order is counted as a
            // completed charge in one call.
            OnPay(false, ss[0], ss[1], int.Parse(ss[2]), int.Parse(ss[3]), string.Empty);
            OnPay(true, ss[0], ss[1], int.Parse(ss[2]), int.Parse(ss[3]), string.Empty);
        }
    }

    // “buy”, 订单号|角色名，购买物品|物品数量|货币类型|物品单价
    public static void Buy(string data)
    {
        string[] ss = data.Split('|');
        if (ss != null && ss.Length > 0)
        {
            // Uses fields 1 to 4 (name, count, coin type, price); field 0 is not read.
            UseCoins(ss[1], int.Parse(ss[2]), ss[3], double.Parse(ss[4]));
            DeviceInterface.Call("Stat_Buy", data, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
        }
    }

    // "use_item",订单号|角色名，使用物品  |使用数量
    public static void UseItem(string data)
    {
        string[] ss = data.Split('|');
        if (ss != null && ss.Length > 0)
        {
            UseItem(ss[1], int.Parse(ss[2]));
            DeviceInterface.Call("Stat_UseItem", data, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
        }
    }

    // “get_item”，订单号|角色名 |获得物品 |价值人民币 获得虚拟物品
    public static void GetItem(string data)
    {
        string[] ss = data.Split('|');
        if (ss != null && ss.Length > 0)
        {
            OnReward(double.Parse(ss[2]), ss[1]);
            DeviceInterface.Call("Stat_GetItem", data, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
        }
    }

    // “get_coins”,订单号|角色名|获得个数 |价值人民币 获得虚拟货币
    public static void GetGameCoin(string data)
    {
        string[] ss = data.Split('|');
        if (ss != null && ss.Length > 0)
        {
            OnReward(double.Parse(ss[0]), ss[1]);
            DeviceInterface.Call("Stat_GetGameCoin", data, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
        }
    }

    // “use_coins”，订单号|角色名|使用个数|货币类型 使用虚拟货币
    public static void UseGameCoin(string data)
    {
        string[] ss = data.Split('|');
        if (ss != null && ss.Length > 0)
        {
            UseItem(ss[1], int.Parse(ss[0]));
            DeviceInterface.Call("Stat_UseGameCoin", data, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
        }
    }

    // “task_finish”,订单号|角色名|完成任务ID
    public static void TaskFinish(string data)
    {
        string[] ss = data.Split('|');
        if (ss != null && ss.Length > 0)
        {
            OnMission(2, ss[1], "finish");
            DeviceInterface.Call("Stat_TaskFinish", data, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
        }
    }

    // “task_failed”,订单号|角色名|执行任务ID|执行中止原因
    public static void TaskFail(string data)
    {
        string[] ss = data.Split('|');
        if (ss != null && ss.Length > 0)
        {
            OnMission(3, ss[1], ss[3]);
            DeviceInterface.Call("Stat_TaskFail", data, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
        }
    }

    // “gift_bag”, 订单号|系统奖励礼包ID
    public static void GiftBag(string data)
    {
			// Unlike the other record methods, this one only forwards to native code and makes no
			// SDK call.
			DeviceInterface.Call("Stat_GiftBag", data, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
    }
}

/*
 * Client-side exchange for several paid or timed activities: a prerogative dungeon, a party with
 * seats and a recharge reward list, kill-monster tasks, collection tasks, and reward claims. Each
 * Handle method works in two directions: with isReq true it builds and sends a request, and with
 * isReq false it reads the server's reply in a fixed field order. On a reply, the manager's field
 * for that activity is cleared first and rebuilt only when the result code is 0, and then any open
 * GUI panel is refreshed. Negative codes open a deep-red tip instead. Claim, start and invite
 * replies do not re-request data; they patch the objects held by the open panels in place. The
 * classes at the end are plain containers that these handlers fill.
 */
using System;
using System.Text;
using UnityEngine;

/// <summary>
/// Holds the latest parsed state for each activity. A reply always nulls the matching field before
/// anything else, so a null field means the last reply failed, was missing, or has not arrived yet.
/// </summary>
public class PrerogativeActivityManager
{
    /// <summary>
    /// Rebuilt by HandleInitPrerogativeFuben; each successful reply replaces the whole object
    /// rather than merging into it.
    /// </summary>
    public PrerogativeFuBen prerogativeFuBen;
    /// <summary>
    /// Rebuilt by HandleWuLinPartyInit. The start and invite replies do not write here; they patch
    /// the wulinParty reached through the open WulinPartyGUI.
    /// </summary>
    public WuLinParty wulinParyt;
    /// <summary>
    /// Rebuilt by HandleWuLinPartyRecharge. Claims mark awards on the object reached through
    /// WulinPartyCelebrateGUI, not through this field.
    /// </summary>
    public WuLinPartyRecharge wulinPartyRecharge;
    /// <summary>
    /// Rebuilt by HandleKillMonstersInit; claim replies adjust counts through
    /// KillMonstersGUI.killMonster instead.
    /// </summary>
    public KillMonster killMonster;
    /// <summary>
    /// Rebuilt by HandleCollectionInit; claim replies adjust counts through
    /// CollectionActivityGUI.collectionActivity instead.
    /// </summary>
    public CollectionActivity collectionActivi;

    //特权副本活动消息处理 4500
    public void HandleInitPrerogativeFuben(bool isReq, Message reMsg)
    {
        // With isReq true, only an empty init request is sent and reMsg is ignored. With isReq
        // false, only reMsg is read. The same pattern holds for every Handle method below.
        if (isReq)
        {
            Message msg = new Message((short)MessageID.PrerogativeFubenInitMsgID);
            msg.Send();
            msg = null;
            // EnableSendingStatus follows Send with a number that differs per handler: 14500 here,
            // and 14501 to 14504, 14508 and 14509 in the others. The start, invite and award
            // requests do not make this call.
            MessageHandler.EnableSendingStatus(14500);
        }
        else
        {

            // The reset comes before the null and result checks, so a null message or any nonzero
            // result leaves prerogativeFuBen null instead of holding data from an earlier reply.
            PrerogativeFubenReset();

            if (reMsg == null)
                return;
            // Reads are strictly sequential. Every Get call below must match the server's field
            // order and width, because one wrong width shifts every later field.
            short result = reMsg.GetShort();
            if (result == 0)
            {
                prerogativeFuBen = new PrerogativeFuBen();
                prerogativeFuBen.activityTime = reMsg.GetString();
                prerogativeFuBen.leftTime = reMsg.GetInt();
                prerogativeFuBen.activityDes = reMsg.GetString();
                // The dungeon count is a short. Zero or less leaves vipFuBens null rather than
                // empty, so code that reads it must null-check it.
                short vipFubensLenth=reMsg.GetShort();
                if(vipFubensLenth>0)
                {
                    prerogativeFuBen.vipFuBens = new PrerogativeFuBen.VIPFuBen[vipFubensLenth];
                    for (int i = 0; i < vipFubensLenth; i++)
                    {
                        PrerogativeFuBen.VIPFuBen vipFuben = new PrerogativeFuBen.VIPFuBen();
                        // Per dungeon: int id, int dungeon id, string name, string description,
                        // int min VIP, int max VIP, int total count, int left count, string
                        // background icon, then the reward list.
                        vipFuben.id= reMsg.GetInt();
                        vipFuben.fubenID= reMsg.GetInt();
                        vipFuben.fubenName= reMsg.GetString();
                        vipFuben.des= reMsg.GetString();
                        vipFuben.minVip= reMsg.GetInt();
                        vipFuben.maxVip= reMsg.GetInt();
                        vipFuben.totalCount= reMsg.GetInt();
                        // This goes through the LeftCount property, whose setter also picks
                        // leftColor. For example, 3 gives the green colour string and 0 gives deep
                        // red.
                        vipFuben.LeftCount= reMsg.GetInt();
                        vipFuben.fubenBg= reMsg.GetString();
                        // Only this handler loads textures while parsing: the 60 by 60 background
                        // icon here and each reward icon below. The other handlers leave the
                        // texture fields unset.
                        vipFuben.txtFubenBg=Resource.GetIcon(vipFuben.fubenBg,60,60);
                        short vipRewardsLenth=reMsg.GetShort();
                        // Unlike the dungeon list, this array is created without a positive check,
                        // so a reward count of 0 yields an empty array, not null.
                        vipFuben.rewards=new Reward[vipRewardsLenth];
                        for (int j = 0; j < vipRewardsLenth; j++)
                        {
                            Reward newAward = new Reward();
                            // Rewards use the same eight-field layout in every handler here: byte
                            // type, int id, int count, string name, string icon, byte quality,
                            // short player level, string description.
                            newAward.iType = reMsg.GetByte();
                            newAward.id = reMsg.GetInt();
                            newAward.iNum = reMsg.GetInt();
                            newAward.strName = reMsg.GetString();
                            newAward.strIcon = reMsg.GetString();
                            newAward.iQuality = reMsg.GetByte();
                            newAward.iPlayerLevel = reMsg.GetShort();
                            newAward.strDes = reMsg.GetString();
                            newAward.texIcon=Resource.GetIcon(newAward.strIcon,60,60);
                            vipFuben.rewards[j] = newAward;

                        }
                        prerogativeFuBen.vipFuBens[i] = vipFuben;

                    }

                    
                }

                // The panel is refreshed only after prerogativeFuBen is complete. If the
                // pay-activity window is not open, nothing is redrawn and the data simply stays in
                // the field.
                PayActivityMainGUI payActivityMainGUI = (PayActivityMainGUI)Control.guiManager.FindGUI((int)GUIType.PAYACTIVITY);
                if (payActivityMainGUI != null)
                {
                    payActivityMainGUI.prerogativeFuBenGUI.UpdateData();
                }

            }
            else if (result == -1)
            {
                // Codes -1 to -3 each open a tip with the same 2.0f argument and deep-red colour.
                // Any other nonzero code opens nothing, and prerogativeFuBen stays null because of
                // the reset above.
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("失败!(错误码：-1)")  , CommonText.textColors[(int)TextColorEnum.RedDeep], false)); 
            }
            else if (result == -2)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("服务器错误!(错误码：-2)")  , CommonText.textColors[(int)TextColorEnum.RedDeep], false)); 
            }
            else if (result == -3)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("活动已过期")  , CommonText.textColors[(int)TextColorEnum.RedDeep], false)); 
            }
        }


    }
    public void HandleLoginPrerogativeFuben(bool isReq,int fubenID, Message reMsg)
    {
        // The request carries the chosen dungeon id as one int. The reply holds only a result
        // code, and result 0 changes no state in this class.
        if (isReq)
        {
            Message msg = new Message((short)MessageID.PrerogativeFubenLoginMsgID);
            msg.PutInt(fubenID);
            msg.Send();
            msg = null;
            Debuger.Log("获取进入特权副本信息");
            MessageHandler.EnableSendingStatus(14501);
        }
        else
        {

            if (reMsg == null)
                return;
            
            // Codes -1 to -4 each map to their own tip; any other value opens nothing.
            short result = reMsg.GetShort();
            Debuger.Log("获取进入特权副本回复 result = " + result);
            if (result == 0)
            {
            }
            else if (result == -1)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("失败!(错误码：-1)")  , CommonText.textColors[(int)TextColorEnum.RedDeep], false)); 
            }
            else if (result == -2)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("服务器错误!(错误码：-2)")  , CommonText.textColors[(int)TextColorEnum.RedDeep], false)); 
            }
            else if (result == -3)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("VIP权限不足")  , CommonText.textColors[(int)TextColorEnum.RedDeep], false)); 
            }
            else if (result == -4)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("次数已用完")  , CommonText.textColors[(int)TextColorEnum.RedDeep], false)); 
            }
        }


    }
    public void HandleWuLinPartyInit(bool isReq,Message reMsg)
    {
        if(isReq)
        {
            Message msg = new Message((short)MessageID.WulinPartyInitMsgID);
            msg.Send();
            msg = null;
            Debuger.Log("获取武林酒会初始化信息");
            MessageHandler.EnableSendingStatus(14502);
        }
        else
        {
            // Cleared before the null check for the same reason as in the dungeon handler: a
            // failed reply must not leave the previous party data in place.
            WuLinPartyReset();

            if (reMsg == null)
                return;
            short result = reMsg.GetShort();
            if(result ==0)
            {
                wulinParyt=new WuLinParty();
                // The party fields arrive as byte VIP level, string time, int activity left time,
                // string description, int party left time, byte left count, byte seat count, int
                // item id, string item name and byte item count. The byte values widen into the
                // int fields.
                wulinParyt.minVIPLevel=reMsg.GetByte();
                Debuger.LogError("需求vip最小等级: "+wulinParyt.minVIPLevel);
                wulinParyt.activityTime=reMsg.GetString();
                wulinParyt.activityLeftTime=reMsg.GetInt();
                wulinParyt.activityDes=reMsg.GetString();
                wulinParyt.partyLeftTime=reMsg.GetInt();
                wulinParyt.leftCount=reMsg.GetByte();
                wulinParyt.seatCount=reMsg.GetByte();
                wulinParyt.daojuID=reMsg.GetInt();
                wulinParyt.daojuName=reMsg.GetString();
                wulinParyt.daojuCount=reMsg.GetByte();
                short seatsLenth=reMsg.GetShort();
                // Each seat reads byte position, string seat name, int role id and string role
                // name. A seat count of zero or less leaves partySeats null.
                if(seatsLenth>0)
                {
                    wulinParyt.partySeats=new WuLinParty.PartySeat[seatsLenth];


                    for (int i = 0; i < seatsLenth; i++)
                    {
                        WuLinParty.PartySeat pS = new WuLinParty.PartySeat();
                        pS.seatPosition = reMsg.GetByte();
                        pS.seatName = reMsg.GetString();
                        pS.roleID = reMsg.GetInt();
                        pS.roleName = reMsg.GetString();
                        wulinParyt.partySeats[i] = pS;
                    }
                }


                // The panel refresh runs before the timer is created, so during UpdateData the new
                // object's wulinPartyTimeEvent is still null.
                PayActivityMainGUI payActivityMainGUI = (PayActivityMainGUI)Control.guiManager.FindGUI((int)GUIType.PAYACTIVITY);
                if (payActivityMainGUI != null)
                {
                    payActivityMainGUI.wulinPartyGUI.UpdateData();
                }

                // A countdown event is created and registered only when a party is already
                // running, that is when partyLeftTime is above zero. The value came from GetInt,
                // so the cast back to int loses nothing.
                if(wulinParyt.partyLeftTime>0)
                {
                    wulinParyt.wulinPartyTimeEvent=new WulinPartyLeftTimeEvent((int)wulinParyt.partyLeftTime,true);
                    Control.eventTimerManager.Add(wulinParyt.wulinPartyTimeEvent);
                }
            }
            else if (result == -1)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("失败!(错误码：-1)")  , CommonText.textColors[(int)TextColorEnum.RedDeep], false)); 
            }
            else if (result == -2)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("服务器错误!(错误码：-2)")  , CommonText.textColors[(int)TextColorEnum.RedDeep], false)); 
            }
            else if (result == -3)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("活动已过期")  , CommonText.textColors[(int)TextColorEnum.RedDeep], false)); 
            }
            else if (result == -4)
            {
            }
        }

    }
    public void HandleUpateToastText(bool isReq,Message reMsg)
    {
        if(isReq)
        {
            Message msg = new Message((short)MessageID.UpdateToastTextMsgID);
            msg.Send();
            msg = null;
            Debuger.Log("获取更新祝酒语信息");
            MessageHandler.EnableSendingStatus(14503);
        }
        else
        {
            // toastTexts is a static field on WulinPartyStatusGUI, shared by all users of that
            // class. It is cleared first so a failed reply leaves no stale lines, and it stays
            // null when the reply lists zero lines.
            WulinPartyStatusGUI.toastTexts=null;

            if (reMsg == null)
                return;
            short result = reMsg.GetShort();
            Debuger.Log("获取更新祝酒语回复 result = " + result);
            if(result==0)
            {
                // On success the reply is a short count followed by that many strings. A count of
                // 3, for example, fills toastTexts[0] through toastTexts[2] in stream order.
                short toastTextLenth=reMsg.GetShort();
                if(toastTextLenth>0)
                {
                    WulinPartyStatusGUI.toastTexts=new string[toastTextLenth];
                    for (int i = 0; i < toastTextLenth; i++)
                    {
                        WulinPartyStatusGUI.toastTexts[i]=reMsg.GetString();
                    }
                }

            }
            else if (result == -1)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("失败!(错误码：-1)")  , CommonText.textColors[(int)TextColorEnum.RedDeep], false)); 
            }
            else if (result == -2)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("服务器错误!(错误码：-2)")  , CommonText.textColors[(int)TextColorEnum.RedDeep], false)); 
            }
            else if (result == -3)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("酒会已经结束")  , CommonText.textColors[(int)TextColorEnum.RedDeep], false)); 
            }
        }

    }
    public void HandleWuLinPartyRecharge(bool isReq,Message reMsg)
    {
        if(isReq)
        {
            Message msg = new Message((short)MessageID.WulinPartyReChargeInitMsgID);
            msg.Send();
            msg = null;
            Debuger.Log("获取酒会充值信息");
            MessageHandler.EnableSendingStatus(14504);
        }
        else
        {
            // Cleared first, so any nonzero result or missing message leaves no recharge data
            // behind.
            wulinPartyRecharge=null;

            if (reMsg == null)
                return;
            short result = reMsg.GetShort();
            Debuger.Log("获取酒会充值回复 result = " + result);
            if(result==0)
            {
                wulinPartyRecharge=new WuLinPartyRecharge();
                // Layout: string description, short award count, then per award an int id, string
                // title, short claim flag, and two reward lists, each prefixed by its own short
                // count.
                wulinPartyRecharge.des=reMsg.GetString();
                short awardLenth=reMsg.GetShort();
                Debuger.Log("助兴礼包长度: "+awardLenth);
                if(awardLenth>0)
                {
                    wulinPartyRecharge.awards=new WuLinPartyRecharge.Awards[awardLenth];

                    for (int i = 0; i < awardLenth; i++)
                    {
                        WuLinPartyRecharge.Awards awards=new WuLinPartyRecharge.Awards();
                        awards.id=reMsg.GetInt();
                        awards.title=reMsg.GetString();
                        // A short widened into getFlag. HandleGetAwards later sets it to 1 in
                        // place when a claim for this id succeeds.
                        awards.getFlag=reMsg.GetShort();
                        Debuger.Log("酒会助兴礼包flag： "+awards.getFlag);
                        short showCount=reMsg.GetShort();
                        Debuger.Log("助兴showCount: "+showCount);
                        // Both reward lists stay null when their count is zero or less, so drawing
                        // code must handle a missing list.
                        if(showCount>0)
                        {
                            awards.selfRewards=new Reward[showCount];

                            for (int j = 0; j < showCount; j++)
                            {
                                Reward newAward = new Reward();
                                newAward.iType = reMsg.GetByte();
                                newAward.id = reMsg.GetInt();
                                newAward.iNum = reMsg.GetInt();
                                newAward.strName = reMsg.GetString();
                                Debuger.LogError("r.strName: "+newAward.strName);
                                newAward.strIcon = reMsg.GetString();
                                Debuger.LogError("r.strIcon: "+newAward.strIcon);
                                newAward.iQuality = reMsg.GetByte();
                                newAward.iPlayerLevel = reMsg.GetShort();
                                newAward.strDes = reMsg.GetString();
                                Debuger.LogError("r.strDes: "+newAward.strDes);
                                awards.selfRewards[j]=newAward;
                            }
                        }

                        // The second list's count sits right after the last reward of the first
                        // list. Reading it earlier would misalign both lists.
                        short showJunCount=reMsg.GetShort();
                        Debuger.Log("助兴showCountJuntuan: "+showJunCount);
                        if(showJunCount>0)
                        {
                            awards.juntuanRewards=new Reward[showJunCount];

                            for (int j = 0; j < showJunCount; j++)
                            {
                                Reward newAward = new Reward();
                                newAward.iType = reMsg.GetByte();
                                newAward.id = reMsg.GetInt();
                                newAward.iNum = reMsg.GetInt();
                                newAward.strName = reMsg.GetString();
                                newAward.strIcon = reMsg.GetString();
                                newAward.iQuality = reMsg.GetByte();
                                newAward.iPlayerLevel = reMsg.GetShort();
                                newAward.strDes = reMsg.GetString();
                                awards.juntuanRewards[j]=newAward;
                            }
                        }

                        wulinPartyRecharge.awards[i]=awards;
                    }
                }

                // Opened only on result 0, after wulinPartyRecharge is fully built. Error replies
                // open a tip instead.
                Control.guiManager.OpenGUI(new WulinPartyCelebrateGUI());
            }
            else if (result == -1)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("失败!(错误码：-1)"), CommonText.textColors[(int)TextColorEnum.RedDeep], false));
            }
            else if (result == -2)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("服务器错误!(错误码：-2)"), CommonText.textColors[(int)TextColorEnum.RedDeep], false));
            }
            else if (result == -3)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("酒会已经结束"), CommonText.textColors[(int)TextColorEnum.RedDeep], false));
            }
        }
    }
    public void HandleGetAwards(bool isReq,byte type,int id,Message reMsg = null)//type 0酒会 1杀怪 2收集
    {
        // The request sends the type as a byte and the id as an int. The reply echoes both back,
        // and the echoed values, not these arguments, decide which local data is patched.
        if(isReq)
        {
            Message msg = new Message((short)MessageID.ReceiveAwardsMsgID);
            msg.PutByte(type);
            msg.PutInt(id);
            msg.Send();
            msg = null;
        }
        else
        {
            if (reMsg == null)
                return;
            // tips stays null on success and for any code outside -1 to -10, so a single check at
            // the end opens at most one tip.
            string tips=null;
            short result = reMsg.GetShort();
            switch(result)
            {
                
                case 0:
                    {
                        // The echoed type is a byte widened to int. The echoed id is what gets
                        // matched against award, task or collection ids below.
                        int typeReturn=reMsg.GetByte();
                        Debuger.Log("typeReturn: "+typeReturn);
                        int idReturn=reMsg.GetInt();
                        Debuger.Log("idReturn: "+idReturn);
                        short awardCount=reMsg.GetShort();
                        
                        if(awardCount>0)
                        {
                            // Each entry is an int kind, cast to EnumEconomicValue, and an int
                            // amount, applied to the player one at a time. For example, a count of
                            // 2 with pairs (k1, 100) and (k2, 5) makes two
                            // AddOrReduceEconomicValue calls, each with 3 and a log text chosen by
                            // the echoed type.
                            for (int i = 0; i < awardCount; i++)
                            {
                                int award=reMsg.GetInt();
                                int awardNum=reMsg.GetInt();
                                string logstr=S._("领取活动奖励");
                                if(typeReturn==0)
                                {
                                    logstr =S._("领取酒会奖励");
                                }
                                else if(typeReturn==1)
                                {
                                    logstr=S._("领取杀怪奖励");
                                }
                                else if(typeReturn==2)
                                {
                                    logstr=S._("领取收集奖励");
                                }
                                PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)award,awardNum,3,logstr);
                            }
                        }
                        // For type 0, every award whose id equals idReturn is marked claimed with
                        // getFlag 1 on the data of the open WulinPartyCelebrateGUI. If that window
                        // or its award list is missing, no mark is made.
                        if (typeReturn == 0)
                        {
                            WulinPartyCelebrateGUI wulinPartyCelebrateGUI = (WulinPartyCelebrateGUI)Control.guiManager.FindGUI((int)GUIType.WULINPARTYCELEBRATEGUI);
                            if (wulinPartyCelebrateGUI != null&&wulinPartyCelebrateGUI.wulinPartyRecharge!=null&&wulinPartyCelebrateGUI.wulinPartyRecharge.awards!=null&&wulinPartyCelebrateGUI.wulinPartyRecharge.awards.Length>0)
                            {
                                for (int i = 0; i < wulinPartyCelebrateGUI.wulinPartyRecharge.awards.Length; i++)
                                {
                                    if(wulinPartyCelebrateGUI.wulinPartyRecharge.awards[i].id==idReturn)
                                    {
                                        wulinPartyCelebrateGUI.wulinPartyRecharge.awards[i].getFlag=1;
                                    }
                                }
                            }
                        }
                        if(typeReturn==1)
                        {
                            PayActivityMainGUI payActivityMainGUI = (PayActivityMainGUI)Control.guiManager.FindGUI((int)GUIType.PAYACTIVITY);
                            if (payActivityMainGUI != null)
                            {
                                // Each missing link in this chain uses break, which leaves the
                                // whole switch. tips is still null then, so no tip appears, and
                                // the economic values added above remain applied.
                                KillMonstersGUI h=payActivityMainGUI.killMonstersGUI;
                                if(h==null)
                                {
                                    break;
                                }
                                if(h.killMonster==null)
                                {
                                    break;
                                }
                                if(h.killMonster.killMonsterTasks==null)
                                {
                                    break;
                                }
                                if(h.killMonster.killMonsterTasks.Length>0)
                                {
                                    for (int i = 0; i < h.killMonster.killMonsterTasks.Length; i++)
                                    {
                                        if(h.killMonster.killMonsterTasks[i]==null)
                                        {
                                            continue;
                                        }
                                        if(h.killMonster.killMonsterTasks[i].id==idReturn)
                                        {
                                            // A serverLeftCount of -1 selects the per-player
                                            // count: then leftCount drops by one; otherwise
                                            // serverLeftCount drops by one. Either way the result
                                            // is clamped at 0, so 0 would become -1 and is pulled
                                            // back to 0.
                                            if(h.killMonster.killMonsterTasks[i].serverLeftCount==-1)
                                            {
                                                h.killMonster.killMonsterTasks[i].leftCount--;
                                                h.killMonster.killMonsterTasks[i].leftCount=Mathf.Clamp(h.killMonster.killMonsterTasks[i].leftCount,0,int.MaxValue);
                                            }
                                            else
                                            {
                                                h.killMonster.killMonsterTasks[i].serverLeftCount--;
                                                h.killMonster.killMonsterTasks[i].serverLeftCount=Mathf.Clamp(h.killMonster.killMonsterTasks[i].serverLeftCount,0,int.MaxValue);
                                            }
                                            if(h.killMonster.killMonsterTasks[i].monsters!=null&&h.killMonster.killMonsterTasks[i].monsters.Length>0)
                                            {
                                                for (int j = 0; j < h.killMonster.killMonsterTasks[i].monsters.Length; j++)
                                                {
                                                    if(h.killMonster.killMonsterTasks[i].monsters[j]==null)
                                                    {
                                                        continue;
                                                    }
                                                    // Each monster's progress is reduced by one full
                                                    // target, and any extra is kept. For example,
                                                    // currentCount 7 with totalCount 5 becomes 2, while
                                                    // 3 with 5 would be -2 and is clamped to 0.
                                                    h.killMonster.killMonsterTasks[i].monsters[j].currentCount-=h.killMonster.killMonsterTasks[i].monsters[j].totalCount;
                                                    h.killMonster.killMonsterTasks[i].monsters[j].currentCount=Mathf.Clamp(h.killMonster.killMonsterTasks[i].monsters[j].currentCount,0,int.MaxValue);
                                                }
                                            }
                                        }

                                    }
                                }
                            }
                        }
                        // Type 2 applies the same count rule to every collection whose id matches.
                        // Collections carry no per-item progress, so nothing else is adjusted.
                        if(typeReturn==2)
                        {
                            PayActivityMainGUI payActivityMainGUI = (PayActivityMainGUI)Control.guiManager.FindGUI((int)GUIType.PAYACTIVITY);
                            if (payActivityMainGUI != null)
                            {
                                CollectionActivityGUI h=payActivityMainGUI.collectionActivityGUI;
                                if(h==null)
                                {
                                    break;
                                }
                                if(h.collectionActivity==null)
                                {
                                    break;
                                }
                                if(h.collectionActivity.collections==null)
                                {
                                    break;
                                }
                                if(h.collectionActivity.collections.Length>0)
                                {
                                    for (int i = 0; i < h.collectionActivity.collections.Length; i++)
                                    {
                                        if(h.collectionActivity.collections[i]==null)
                                        {
                                            continue;
                                        }
                                        if(h.collectionActivity.collections[i].id==idReturn)
                                        {
                                            if(h.collectionActivity.collections[i].serverLeftCount==-1)
                                            {
                                                h.collectionActivity.collections[i].leftCount--;
                                                h.collectionActivity.collections[i].leftCount=Mathf.Clamp(h.collectionActivity.collections[i].leftCount,0,int.MaxValue);
                                            }
                                            else
                                            {
                                                h.collectionActivity.collections[i].serverLeftCount--;
                                                h.collectionActivity.collections[i].serverLeftCount=Mathf.Clamp(h.collectionActivity.collections[i].serverLeftCount,0,int.MaxValue);
                                            }
                                        }

                                    }
                                    
                                }
                            }

                        }
                    }
                    break;
                case -1:
                    tips = S._("失败!(错误码：-1)");
                    break;
                case -2:
                    tips = S._("服务器错误!(错误码：-2)");
                    break;
                case -3:
                    tips = S._("背包空间不足");
                    break;
                case -4:
                    tips = S._("当日次数已用完");
                    break;
                case -5:
                    tips = S._("本服次数已用完");
                    break;
                case -6:
                    tips = S._("酒会间充值不足");
                    break;
                case -7:
                    tips = S._("杀怪任务未完成");
                    break;
                case -8:
                    tips = S._("失收集物品未完成");
                    break;
                case -9:
                    tips = S._("活动已过期");
                    break;
                case -10:
                    tips = S._("已领取");
                    break;
                
            }
            if(tips!=null)
            {
                // Every error code in the switch above ends up here, using the same 2.0f argument
                // and deep-red colour as the other handlers.
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, tips, CommonText.textColors[(int)TextColorEnum.RedDeep], false));
            }
        }
    }
    public void HandleWuLinPartyStart(bool isReq,Message reMsg)
    {
        if(isReq)
        {
            // Casting through int first gives the same short value as a direct cast.
            Message msg = new Message((short)(int)MessageID.WulinPartyStartMsgId);
            msg.Send();
            msg = null;
            Debuger.Log("获取开始酒会信息");
        }
        else
        {
            if (reMsg == null)
                return;
            string tips=null;
            short result = reMsg.GetShort();
            Debuger.Log("获取开始酒会回复 result = " + result);
            switch(result)
            {
                
                case 0:
                    {
                        // On success the reply carries only the new party length. It replaces
                        // partyLeftTime on the party held by the open WulinPartyGUI, and a fresh
                        // timer event is built from it and registered.
                        int leftTime=reMsg.GetInt();
                        PayActivityMainGUI payActivityMainGUI = (PayActivityMainGUI)Control.guiManager.FindGUI((int)GUIType.PAYACTIVITY);
                        if (payActivityMainGUI != null)
                        {
                            WulinPartyGUI h=payActivityMainGUI.wulinPartyGUI;
                            if(h!=null)
                            {
                                h.wulinParty.partyLeftTime=leftTime;
                                h.wulinParty.wulinPartyTimeEvent=new WulinPartyLeftTimeEvent((int)h.wulinParty.partyLeftTime,true);
                                Control.eventTimerManager.Add(h.wulinParty.wulinPartyTimeEvent);
                                // leftCount falls by one only when it is above zero, so 2 becomes
                                // 1 and 0 stays 0. The clamp after the decrement then always keeps
                                // the value.
                                if(h.wulinParty.leftCount>0)
                                {
                                    h.wulinParty.leftCount--;
                                    h.wulinParty.leftCount=Mathf.Clamp(h.wulinParty.leftCount,0,int.MaxValue);
                                }
                            }
                        }

                    }
                    break;
                case -1:
                    tips = S._("失败!(错误码：-1)");
                    break;
                case -2:
                    tips = S._("服务器错误!(错误码：-2)");
                    break;
                case -3:
                    tips = S._("活动已过期");
                    break;
                case -4:
                    tips = S._("道具不足");
                    break;
                case -5:
                    tips = S._("权限不足");
                    break;
                case -6:
                    tips = S._("当前酒会还未结束！");
                    break;
                case -7:
                    tips = S._("次数不足！");
                    break;
                
            }
            if(tips!=null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, tips, CommonText.textColors[(int)TextColorEnum.RedDeep], false));
            }
        }
    }
    public void HandleWuLinPartyInvite(bool isReq,byte position,int roleID,Message reMsg)
    {
        if(isReq)
        {
            // The seat position goes first as a byte, followed by the invited role id as an int.
            Message msg = new Message((short)(int)MessageID.WulinPartyInviteMsgId);
            msg.PutByte(position);
            Debuger.LogError("发送的position： "+position);
            msg.PutInt(roleID);
            msg.Send();
            msg = null;
            Debuger.Log("获取邀请好友信息");
        }
        else
        {
            if (reMsg == null)
                return;
            
            short result = reMsg.GetShort();
            Debuger.Log("获取邀请好友回复 result = " + result);
            switch(result)
            {
                
                case 0:
                    {
                        // The reply echoes the seat position, role id and role name. The first
                        // seat whose seatPosition equals the echoed one takes the new id and name,
                        // and the loop stops there. Seats are matched by position, not by index.
                        byte rPosition=reMsg.GetByte();
                        int rRoleID=reMsg.GetInt();
                        string rRoleName=reMsg.GetString();
                        PayActivityMainGUI payActivityMainGUI = (PayActivityMainGUI)Control.guiManager.FindGUI((int)GUIType.PAYACTIVITY);
                        if (payActivityMainGUI != null)
                        {
                            WulinPartyGUI h=payActivityMainGUI.wulinPartyGUI;
                            if(h!=null&&h.wulinParty.partySeats!=null&&h.wulinParty.partySeats.Length>0)
                            {
                                for (int i = 0; i < h.wulinParty.partySeats.Length; i++)
                                {
                                    if(h.wulinParty.partySeats[i].seatPosition==rPosition)
                                    {
                                        h.wulinParty.partySeats[i].roleID=rRoleID;
                                        h.wulinParty.partySeats[i].roleName=rRoleName;
                                        break;
                                    }
                                }
                            }
                        }

                    }
                    break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("失败!(错误码：-1)") , CommonText.textColors[(int)TextColorEnum.RedDeep], false));
                    break;
                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("服务器错误!(错误码：-2)") , CommonText.textColors[(int)TextColorEnum.RedDeep], false));
                    break;
                case -3:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("酒会已开始") , CommonText.textColors[(int)TextColorEnum.RedDeep], false));
                    break;
                case -4:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("好友不在线") , CommonText.textColors[(int)TextColorEnum.RedDeep], false));
                    break;
                case -5:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("权限不足") , CommonText.textColors[(int)TextColorEnum.RedDeep], false));
                    break;
                case -6:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("好友已在酒会中！") , CommonText.textColors[(int)TextColorEnum.RedDeep], false));
                    break;
                
            }
        }
    }
    public void HandleKillMonstersInit(bool isReq,Message reMsg = null)
    {
        if(isReq)
        {
            Message msg = new Message((short)(int)MessageID.KillMonstersInitMsgId);
            msg.Send();
            msg = null;
            MessageHandler.EnableSendingStatus(14508);
        }
        else
        {
            // Cleared before the null check, so a failed or missing reply leaves killMonster null.
            killMonster=null;
            if (reMsg == null)
                return;
            
            short result = reMsg.GetShort();
            Debuger.Log("获取杀怪初始化回复 result = " + result);
            switch(result)
            {
                
                case 0:
                {
                    killMonster=new KillMonster();
                    killMonster.activityTime=reMsg.GetString();
                    killMonster.leftTime=reMsg.GetInt();
                    killMonster.activityDesc=reMsg.GetString();
                    short resultCount=reMsg.GetShort();

                    if(resultCount>0)
                    {
                        killMonster.killMonsterTasks=new KillMonster.KillMonsterTask[resultCount];
                        for (int i = 0; i < resultCount; i++)
                        {
                            KillMonster.KillMonsterTask monsterTask=new KillMonster.KillMonsterTask();
                            // The task id is read as a short even though the field is an int. The
                            // collection handler reads its id as a full int, so the two layouts
                            // differ at this point.
                            monsterTask.id=reMsg.GetShort();
                            monsterTask.type=reMsg.GetByte();
                            monsterTask.title=reMsg.GetString();
                            monsterTask.iconName=reMsg.GetString();
                            short awardCount=reMsg.GetShort();
                            if(awardCount>0)
                            {
                                monsterTask.award=new Reward[awardCount];
                                for (int j = 0; j < awardCount; j++)
                                {
                                    Reward newAward = new Reward();
                                    newAward.iType = reMsg.GetByte();
                                    newAward.id = reMsg.GetInt();
                                    newAward.iNum = reMsg.GetInt();
                                    newAward.strName = reMsg.GetString();
                                    newAward.strIcon = reMsg.GetString();
                                    newAward.iQuality = reMsg.GetByte();
                                    newAward.iPlayerLevel = reMsg.GetShort();
                                    newAward.strDes = reMsg.GetString();

                                    // Names of three or more characters are cut to their first two
                                    // characters plus "...". For example, "ABCDE" and "ABC" both
                                    // become "AB...", while a two-character name stays as it is.
                                    if (newAward.strName.Length >=3)
                                    {
                                        newAward.strName=newAward.strName.Substring(0,2);
                                        newAward.strName+="...";
                                    }
                                    monsterTask.award[j]=newAward;
                                }
                            }
                            // After the rewards come a short total, a byte leftCount and an int
                            // serverLeftCount. HandleGetAwards later decrements the last two.
                            monsterTask.totalCount=reMsg.GetShort();
                            monsterTask.leftCount=reMsg.GetByte();
                            monsterTask.serverLeftCount=reMsg.GetInt();

                            short killCount=reMsg.GetShort();
                            if(killCount>0)
                            {
                                monsterTask.monsters=new KillMonster.Monster[killCount];
                                for (int j = 0; j < killCount; j++)
                                {
                                    KillMonster.Monster monster=new KillMonster.Monster();
                                    // Each monster reads int dungeon id, int monster id, int
                                    // target count, int current count and string description.
                                    monster.fubenID=reMsg.GetInt();
                                    monster.id=reMsg.GetInt();
                                    monster.totalCount=reMsg.GetInt();
                                    monster.currentCount=reMsg.GetInt();
                                    monster.des=reMsg.GetString();
                                    // textLength estimates the description's width as its
                                    // character count times CommonFont.Size20. A 6-character
                                    // description, for example, gives 6 times Size20.
                                    monster.textLength=monster.des.ToCharArray().Length*CommonFont.Size20;
                                    monsterTask.monsters[j]=monster;
                                }
                            }
                            killMonster.killMonsterTasks[i]=monsterTask;
                        }
                    }



                    // The kill-monster panel is refreshed only when the pay-activity window is
                    // open and only on result 0.
                    PayActivityMainGUI payActivityMainGUI = (PayActivityMainGUI)Control.guiManager.FindGUI((int)GUIType.PAYACTIVITY);
                    if (payActivityMainGUI != null)
                    {
                        payActivityMainGUI.killMonstersGUI.UpdateData();
                    }
                }
                    break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("失败!(错误码：-1)") , CommonText.textColors[(int)TextColorEnum.RedDeep], false));
                    break;
                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("服务器错误!(错误码：-2)") , CommonText.textColors[(int)TextColorEnum.RedDeep], false));
                    break;
                case -3:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("活动已过期") , CommonText.textColors[(int)TextColorEnum.RedDeep], false));
                    break;
                
            }
        }
    }
    public void HandleCollectionInit(bool isReq,Message reMsg = null)
    {
        if(isReq)
        {
            Message msg = new Message((short)(int)MessageID.CollectionInitMsgId);
            msg.Send();
            msg = null;
            Debuger.Log("获取收集初始化信息");
            MessageHandler.EnableSendingStatus(14509);
        }
        else
        {
            // Cleared before the null check for the same reason as the other init replies.
            collectionActivi=null;
            if (reMsg == null)
                return;
            
            short result = reMsg.GetShort();
            Debuger.Log("获取收集初始化回复 result = " + result);
            switch(result)
            {
                
                case 0:
                {
                    collectionActivi=new CollectionActivity();
                    collectionActivi.activityTime=reMsg.GetString();
                    collectionActivi.leftTime=reMsg.GetInt();
                    collectionActivi.activityDesc=reMsg.GetString();
                    short taskCount=reMsg.GetShort();

                    if(taskCount>0)
                    {
                        collectionActivi.collections=new CollectionActivity.Collection[taskCount];
                        for (int i = 0; i < taskCount; i++)
                        {
                            CollectionActivity.Collection collection=new CollectionActivity.Collection();
                            // The layout matches a kill task up to the counts, except that the id
                            // is a full int. The monster list is replaced by a list of needed
                            // items.
                            collection.id=reMsg.GetInt();
                            collection.type=reMsg.GetByte();
                            collection.title=reMsg.GetString();
                            collection.icon=reMsg.GetString();
                            short awardCount=reMsg.GetShort();
                            if(awardCount>0)
                            {
                                collection.award=new Reward[awardCount];
                                for (int j = 0; j < awardCount; j++)
                                {
                                    Reward newAward = new Reward();
                                    newAward.iType = reMsg.GetByte();
                                    newAward.id = reMsg.GetInt();
                                    newAward.iNum = reMsg.GetInt();
                                    newAward.strName = reMsg.GetString();
                                    newAward.strIcon = reMsg.GetString();
                                    newAward.iQuality = reMsg.GetByte();
                                    newAward.iPlayerLevel = reMsg.GetShort();
                                    newAward.strDes = reMsg.GetString();
                                    if (newAward.strName.Length >=3)
                                    {
                                        newAward.strName=newAward.strName.Substring(0,2);
                                        newAward.strName+="...";
                                    }
                                    collection.award[j]=newAward;
                                }
                            }
                            collection.totalCount=reMsg.GetShort();
                            // Both counts are logged for debugging. serverLeftCount uses the same
                            // -1 rule that HandleGetAwards applies.
                            Debuger.Log("<color=blue>totalCount: "+"</color>"+collection.totalCount);
                            collection.leftCount=reMsg.GetByte();
                            collection.serverLeftCount=reMsg.GetInt();
                            Debuger.Log("<color=blue>serverLeftCount: "+"</color>"+collection.serverLeftCount);

                            //task上面的道具显示
                            short taskItemCount=reMsg.GetShort();
                            if(taskItemCount>0)
                            {
                                // Needed items use the full reward layout and the same name cut.
                                // The array stays null when their count is zero or less.
                                collection.collectNeeds=new Reward[taskItemCount];
                                for (int j = 0; j < taskItemCount; j++)
                                {
                                    Reward newAward = new Reward();
                                    newAward.iType = reMsg.GetByte();
                                    newAward.id = reMsg.GetInt();
                                    newAward.iNum = reMsg.GetInt();
                                    newAward.strName = reMsg.GetString();
                                    newAward.strIcon = reMsg.GetString();
                                    newAward.iQuality = reMsg.GetByte();
                                    newAward.iPlayerLevel = reMsg.GetShort();
                                    newAward.strDes = reMsg.GetString();
                                    if (newAward.strName.Length >=3)
                                    {
                                        newAward.strName=newAward.strName.Substring(0,2);
                                        newAward.strName+="...";
                                    }
                                    collection.collectNeeds[j]=newAward;
                                }
                            }
                            collectionActivi.collections[i]=collection;
                        }
                    }



                    // The collection panel is refreshed only after every task is stored.
                    PayActivityMainGUI payActivityMainGUI = (PayActivityMainGUI)Control.guiManager.FindGUI((int)GUIType.PAYACTIVITY);
                    if (payActivityMainGUI != null)
                    {
                        payActivityMainGUI.collectionActivityGUI.UpdateData();
                    }
                }
                    break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("失败!(错误码：-1)") , CommonText.textColors[(int)TextColorEnum.RedDeep], false));
                    break;
                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("服务器错误!(错误码：-2)") , CommonText.textColors[(int)TextColorEnum.RedDeep], false));
                    break;
                case -3:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("活动已过期") , CommonText.textColors[(int)TextColorEnum.RedDeep], false));
                    break;
                
            }
        }
    }
    private void PrerogativeFubenReset()
    {
        // Only the reference is dropped. The init handler calls this before reading the reply.
        prerogativeFuBen = null;
    }
    private void WuLinPartyReset()
    {
        // Only the field is set to null. Any timer event that belonged to the old party is not
        // touched here.
        wulinParyt=null;
    }


}

/// <summary>
/// Filled only by HandleInitPrerogativeFuben. The float leftTime holds an int read from the stream.
/// </summary>
public class PrerogativeFuBen
{
    public string activityTime;//活动时间
    public float leftTime;//活动剩余时间
    public string activityDes;//活动描述
    public VIPFuBen[] vipFuBens;
    public class VIPFuBen
    {
        public int id;//活动id
        public int fubenID;//副本id
        public string fubenName;//副本名称
        public string des;//描述
        public int minVip;//需求最小vip
        public int maxVip;//需求最大vip
        public int totalCount;//总共可挑战次数
        /// <summary>
        /// Private so that every write goes through LeftCount, which keeps leftColor in step with
        /// the count.
        /// </summary>
        private int leftCount;//剩余次数 
        /// <summary>
        /// A colour string taken from CommonText.strTextColors, set only by the LeftCount setter.
        /// It stays null until LeftCount is first assigned.
        /// </summary>
        public string leftColor;

        public int LeftCount
        {
            get
            {
                return leftCount;
            }
            set
            {
                leftCount = value;
                if (leftCount > 0)
                {
                    leftColor = CommonText.strTextColors[(int)TextColorEnum.Green];
                }
                else
                {
                    leftColor = CommonText.strTextColors[(int)TextColorEnum.RedDeep];
                }
            }
        }
        public string fubenBg;//副本图标
        /// <summary>
        /// Loaded from fubenBg at 60 by 60 while parsing.
        /// </summary>
        public Texture2D txtFubenBg;//副本图标
        /// <summary>
        /// Never null after parsing; zero rewards give an empty array.
        /// </summary>
        public Reward[] rewards;


    }

}

/// <summary>
/// Filled by HandleWuLinPartyInit. Start and invite replies later change partyLeftTime,
/// wulinPartyTimeEvent, leftCount and seat occupants in place on the instance WulinPartyGUI holds.
/// </summary>
public class WuLinParty
{
    public byte minVIPLevel;//充值至最小VIP等级
    public string activityTime;//活动时间
    public float activityLeftTime;//活动剩余时间
    public string activityDes;//活动描述
    public float partyLeftTime;//酒会剩余时间
    /// <summary>
    /// Set at init only when partyLeftTime is above zero, and replaced by each successful start
    /// reply.
    /// </summary>
    public WulinPartyLeftTimeEvent wulinPartyTimeEvent;//酒会计时器
    public int leftCount;//剩余次数
    public int seatCount;//座位数量
    public int daojuID;//酒会开始所需道具ID
    public string daojuName;//酒会开始所需道具名称
    public int daojuCount;//酒会开始需求道具数量
    /// <summary>
    /// Null when the init reply lists no seats. Invite replies find entries by seatPosition.
    /// </summary>
    public PartySeat[] partySeats;

    public class PartySeat
    {
        public byte seatPosition;//座位ID
        public string seatName;//座位名称
        public int roleID;//成员ID
        public string roleName;//成员名字

    }
}
/// <summary>
/// Filled by HandleWuLinPartyRecharge on result 0.
/// </summary>
public class WuLinPartyRecharge
{
    public string des;//充值描述
    public Awards[] awards;//充值奖励
    public class Awards
    {
        public int id;//奖励ID
        public string title;//充值点描述："1.充值至1套元宝，可领取以下充值礼包"
        /// <summary>
        /// Read from the stream as a short. A successful claim sets it to 1 locally.
        /// </summary>
        public int getFlag;//礼包领取标示
        public Reward[] selfRewards;//个辉展示
        /// <summary>
        /// Null when the reply lists none, just like selfRewards.
        /// </summary>
        public Reward[] juntuanRewards;//军团展示
    }
    public class ShuZhiAward//实物奖励
    {
        public byte shuzhiType;//类型
        public int shuzhiCount;//数量
    }

}

/// <summary>
/// Filled by HandleKillMonstersInit. Claim replies adjust task counts and monster progress in
/// place.
/// </summary>
public class KillMonster
{
    public string activityTime;//活动时间
    public float leftTime;//活动剩余时间
    public string activityDesc;//活动描述
    /// <summary>
    /// Null when the reply lists no tasks. Claim handling skips null entries and matches by id.
    /// </summary>
    public KillMonsterTask[] killMonsterTasks;
    public class KillMonsterTask
    {
        public int id;//任务ID
        public byte type;
        public string title;//任务标题
        public string iconName;//图标名字
        public Texture2D iconTex;
        public Reward[] award;//,,,,完成任务奖励 {int(类型),int(ID),int(数量),String(名字),String(图标),byte(品质),short(玩家等级),String(确认框描述)}
        public int totalCount;//杀怪次数
        /// <summary>
        /// Filled from a single byte at parse time. A claim lowers it only when serverLeftCount is
        /// -1.
        /// </summary>
        public int leftCount;//杀怪剩余
        /// <summary>
        /// When this is -1, HandleGetAwards decrements leftCount instead; otherwise this value is
        /// decremented and clamped at 0.
        /// </summary>
        public int serverLeftCount;//本服可杀怪次数剩余
        public Monster[] monsters;
    }

    public class Monster
    {
        public int fubenID;//副本ID
        public int id;//怪物ID
        public int totalCount;//总共击杀次数
        /// <summary>
        /// After a successful claim, totalCount is subtracted from this and the result is clamped
        /// at 0.
        /// </summary>
        public int currentCount;//已击杀次数
        public string des;//包含杀怪数量
        /// <summary>
        /// Set while parsing to the description's character count times CommonFont.Size20.
        /// </summary>
        public int textLength;
    }


}

/// <summary>
/// Filled by HandleCollectionInit. It shares KillMonster's task shape, except that it lists needed
/// items instead of monsters.
/// </summary>
public class CollectionActivity
{
    public string activityTime;//活动时间
    public float leftTime;//活动剩余时间
    public string activityDesc;//活动描述
    /// <summary>
    /// Null when the reply lists no tasks. A claim lowers leftCount or serverLeftCount on the entry
    /// whose id matches.
    /// </summary>
    public Collection[] collections;
    public class Collection
    {
        public int id;//任务ID
        public byte type;
        public string title;//任务标题
        public string icon;//图标名字
        public Texture2D iconTex;
        public Reward[] award;//,,,,完成任务奖励 {int(类型),int(ID),int(数量),String(名字),String(图标),byte(品质),short(玩家等级),String(确认框描述)}
        public int totalCount;//杀怪次数
        public int leftCount;//杀怪剩余
        /// <summary>
        /// The same -1 rule applies here: -1 sends the claim decrement to leftCount.
        /// </summary>
        public int serverLeftCount;//本服可杀怪次数剩余
        /// <summary>
        /// Items the task asks for, parsed in the eight-field reward layout, with names cut to two
        /// characters plus "..." when they are longer than two.
        /// </summary>
        public Reward[] collectNeeds;
    }



}

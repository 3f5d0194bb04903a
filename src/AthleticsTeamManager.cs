/*
 * Client side of the arena team feature. Most Handle methods work in two directions: with isReq
 * true they build a numbered Message and send it, and with isReq false they read a reply that
 * starts with a short result code. A zero code updates state, and the known negative codes become
 * a red tip window. Roster, member count, leader and membership flags are kept in static fields of
 * AthleticsGUI, so these methods and that window share one cached team. The class also tracks
 * units seen in the arena scene in myTeam and otherTeam, and turns countdown frames into ready,
 * fight and limit timers on the fight GUI. isWaitForCalc is set when a match is announced and
 * cleared once a result is parsed, which keeps a late cancel-match reply from showing a tip.
 */
using System.Collections.Generic;
using UnityEngine;
using flatmsg.battlemsg;
using ComponentEngine;

/// <summary>
/// One instance is reached through Control.athleticsTeamManager, and the handlers call back into it
/// through that path. Instance fields hold per-match data, while roster data lives in AthleticsGUI
/// statics.
/// </summary>
public class AthleticsTeamManager
{
    /// <summary>
    /// 是否打开竞技排位界面
    /// </summary>
    public bool isPaiWei;
    /// <summary>
    /// 是否打开过竞技界面
    /// </summary>
    public static bool isHadGetInfo = false;

    /// <summary>
    /// Units of the local player's own team in the current scene, not counting the local player.
    /// Entries are unique by iRealId, and a unit's index also picks its chat bubble slot on the
    /// fight GUI.
    /// </summary>
    public List<DomeUnitCore> myTeam = new List<DomeUnitCore>();

    /// <summary>
    /// Units of opposing teams in the current scene, unique by iRealId. No chat bubbles are
    /// registered for them.
    /// </summary>
    public List<DomeUnitCore> otherTeam = new List<DomeUnitCore>();

    /// <summary>
    /// 竞技战斗结果返回战队信息数组
    /// </summary>
    public AthleticsTeam[] athleticsTeams = null;
    /// <summary>
    /// 竞技战斗结果返回的奖励
    /// </summary>
    public AthleticsAwards[] athleticsAwards = null;
    /// <summary>
    /// 自己队伍ID(为队伍排名使用标识)
    /// </summary>
    public long selfTeamID = 0;
    /// <summary>
    /// 战斗结果
    /// </summary>
    public byte isWin = 0;
    /// <summary>
    /// 准备时间
    /// </summary>
    public int readyTime = 0;
    /// <summary>
    /// 战斗时间
    /// </summary>
    public int fightTime = 0;
    /// <summary>
    /// 是否正在等待结算结果
    /// </summary>
    public bool isWaitForCalc = false;

    /// <summary>
    /// Only read and cleared in this class, by OpenAthleicsGUI, and only together with isPaiWei.
    /// </summary>
    static public bool isOpenAthleticsGUI = false;

    /// <summary>
    /// Clears only the cached team and member count. Unlike Clear, it leaves isInAClan and the
    /// leader fields as they are.
    /// </summary>
    public void Reset()
    {
        AthleticsGUI.athleticsTeam = null;
        AthleticsGUI.iCount = 0;
        isWaitForCalc = false;
    }

    /// <summary>
    /// Callers in this class pass flag 1 once isHadGetInfo is true and 0 before that. On a reply
    /// the cached roster is dropped first, and the open window then reloads it from the message.
    /// </summary>
    public void HandleGetArenaInfo(bool isReq, byte flag, Message reMsg)
    {
        if (isReq)
        {
            Message sendMessage = new Message(1500);
            sendMessage.PutByte(flag);
            sendMessage.Send();
            sendMessage = null;
            Debuger.Log("获取竞技信息");
            // The value passed is the request id plus 10000, which is the same pattern the
            // join-fight request uses with 1510 and 11510.
            MessageHandler.EnableSendingStatus(11500);
        }
        else
        {
            // Runs before the null check, so a null reply or an error code still leaves no cached
            // team and a count of 0.
            Reset();
            if (reMsg == null)
            {
                return;
            }

            // A code of 0 hands the rest of the message, unread, to the window's InitData. Codes
            // -1 and -2 show a tip, and any other code does nothing beyond the Reset above.
            int result = reMsg.GetShort();
            Debuger.Log("获取竞技信息 result = " + result);
            if (result == 0)
            {
                // Set even if the window is closed and the payload is discarded. Later refresh
                // requests will then send flag 1.
                isHadGetInfo = true;
                AthleticsGUI athleticsGUI = (AthleticsGUI)Control.guiManager.FindGUI(EGUIWindow.Athletics);
                if (athleticsGUI != null)
                {
                    athleticsGUI.InitData(reMsg);
                }
            }
            else if (result == -1)
            {
                TipsInfoGUI info = new TipsInfoGUI(2f, S._("获取竞技信息失败!(错误码：-1)"), CommonText.textColors[7]);
                Control.guiManager.OpenGUI(info);
            }
            else if (result == -2)
            {
                TipsInfoGUI info = new TipsInfoGUI(2f, S._("获取竞技信息服务器错误!(错误码：-2)"), CommonText.textColors[7]);
                Control.guiManager.OpenGUI(info);
            }
        }
    }

    /// <summary>
    /// The request carries only the team name. On success the reply also carries the new team id
    /// and name before any other data.
    /// </summary>
    public void HandleCreateArena(bool isReq, string name, Message reMsg = null)
    {
        if (isReq)
        {
            Message sendMessage = new Message(1501);
            sendMessage.PutString(name);
            sendMessage.Send();
            sendMessage = null;
            Debuger.Log("发送创建战队请求");
        }
        else
        {
            string reason = null;
            int result = reMsg.GetShort();
            switch (result)
            {
                case 0:
                    long teamID = reMsg.GetLong();
                    string teamName = reMsg.GetString();
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("队伍创建成功!")));
                    Control.guiManager.CloseGUI(EGUIWindow.AthleticsName);

                    // Charges the creation cost locally: xuQiuVCount units of the currency
                    // xuQiuVType from AthleticsGUI.staticInfo, negated so the value goes down. For
                    // example, a cost of 100 passes -100.
                    PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)AthleticsGUI.staticInfo.xuQiuVType, -AthleticsGUI.staticInfo.xuQiuVCount, 1, "创建竞技战队消耗");

                    // When the arena window is open, a fresh info request is sent so the new team
                    // is shown. Flag 1 is used if info was loaded before, otherwise 0.
                    AthleticsGUI athleticsGUI = (AthleticsGUI)Control.guiManager.FindGUI(EGUIWindow.Athletics);
                    if (athleticsGUI != null)
                    {
                        if (isHadGetInfo)
                        {
                            Control.athleticsTeamManager.HandleGetArenaInfo(true, 1, null);
                        }
                        else
                        {
                            Control.athleticsTeamManager.HandleGetArenaInfo(true, 0, null);
                        }
                    }

                    break;
                case -1:
                    reason = S._("创建竞技队伍失败!(错误码：-1)");
                    break;
                case -2:
                    reason = S._("创建竞技队伍服务器错误!(错误码：-2)");
                    break;
                case -3:
                    reason = S._("角色已存在队伍中");
                    break;
                case -4:
                    reason = S._("角色等级不足!");
                    break;
                case -5:
                    reason = S._("队伍名称不合法!");
                    break;
                case -6:
                    reason = S._("该队伍名字已被使用，请重新输入！");
                    break;
                case -7:
                    // Names the same currency type the success path charges, so the message
                    // matches what was missing.
                    reason = string.Format(S._("{0}不足"), EnumManager.strEnumEconomicValue[AthleticsGUI.staticInfo.xuQiuVType]);
                    break;
            }

            // Only the listed failure codes set reason. Success and unrecognised codes show no red
            // tip.
            if (reason != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, reason, CommonText.textColors[7]));
            }
        }
    }

    /// <summary>
    /// The request has no payload. On success the arena window is closed, and the local roster
    /// cache is not changed here.
    /// </summary>
    public void HandleLeaveArena(bool isReq, Message reMsg)
    {
        if (isReq)
        {
            Message sendMessage = new Message(1502);
            sendMessage.Send();
            sendMessage = null;
            Debuger.Log("发送离开竞技队伍请求");
        }
        else
        {
            string reason = null;
            int result = reMsg.GetShort();
            switch (result)
            {
                case 0:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("离开竞技队伍成功!")));
                    Control.guiManager.CloseGUI(EGUIWindow.Athletics);
                    break;
                case -1:
                    reason = S._("离开竞技队伍失败!(错误码：-1)");
                    break;
                case -2:
                    reason = S._("离开竞技队伍服务器错误!(错误码：-2)");
                    break;
                case -3:
                    reason = S._("战斗状态不能解散队伍!");
                    break;
                case -4:
                    reason = S._("排位赛不能解散队伍!");
                    break;
            }

            if (reason != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, reason, CommonText.textColors[7]));
            }
        }
    }

    /// <summary>
    /// joinID is written as an int and names the role to invite. A zero reply is the invitation as
    /// seen by the invitee. It carries the inviter's id and name and the team's id and name, in
    /// that order.
    /// </summary>
    public void HandleInviteArena(bool isReq, int joinID, Message reMsg = null)
    {
        if (isReq)
        {
            Message sendMessage = new Message(1503);
            sendMessage.PutInt(joinID);
            sendMessage.Send();
            sendMessage = null;
            Debuger.Log("发送邀请加入竞技队伍请求");
        }
        else
        {
            string reason = null;
            int result = reMsg.GetShort();
            switch (result)
            {
                case 0:
                    int roleID = reMsg.GetInt();
                    string roleName = reMsg.GetString();
                    long teamID = reMsg.GetLong();
                    string teamName = reMsg.GetString();
                    string content = string.Format(S._("{0}邀请您加入竞技队伍{1},确定加入吗？"), roleName, teamName);
                    // The question object keeps the team id and inviter id so that the answer can
                    // refer to them.
                    Control.guiManager.OpenGUI(new QuestionGUI(content, new AthleticsInvitationQuestion(teamID, roleID)));
                    break;
                case -1:
                    reason = S._("邀请加入竞技队伍失败!(错误码：-1)");
                    break;
                case -2:
                    reason = S._("邀请加入竞技队伍服务器错误!(错误码：-2)");
                    break;
                case -3:
                    reason = S._("队伍已满!");
                    break;
                case -4:
                    reason = S._("角色不在线!");
                    break;
                case -5:
                    reason = S._("角色等级不足!");
                    break;
                case -6:
                    reason = S._("该角色已有战队");
                    break;
            }

            if (reason != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, reason, CommonText.textColors[7]));
            }
        }
    }

    /// <summary>
    /// The request writes flag, teamID and leaderID in that order. A zero reply carries only a role
    /// name and is shown as that role having declined the invitation.
    /// </summary>
    public void HandleReplyInviteArena(bool isReq, byte flag, long teamID, int leaderID, Message reMsg)
    {
        if (isReq)
        {
            Message sendMessage = new Message(1504);
            sendMessage.PutByte(flag);
            sendMessage.PutLong(teamID);
            sendMessage.PutInt(leaderID);
            sendMessage.Send();
            sendMessage = null;
            Debuger.Log("发送回复竞技队伍邀请请求");
        }
        else
        {
            string reason = null;
            int result = reMsg.GetShort();
            switch (result)
            {
                case 0:
                    string name = reMsg.GetString();
                    Debuger.Log("被邀请角色名称: " + name);
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format(S._("{0}拒绝了你的邀请!"), name), CommonText.textColors[7]));
                    break;
                case -1:
                    reason = S._("回复竞技队伍邀请失败!(错误码：-1)");
                    break;
                case -2:
                    reason = S._("回复竞技队伍邀请服务器错误!(错误码：-2)");
                    break;
                case -3:
                    reason = S._("队伍不存在!");
                    break;
                case -4:
                    reason = S._("队伍已满!");
                    break;
                case -5:
                    reason = S._("角色等级不足!");
                    break;
                case -6:
                    reason = S._("该角色已有战队!");
                    break;
            }

            if (reason != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, reason, CommonText.textColors[7]));
            }
        }
    }

    /// <summary>
    /// The role id to remove is sent as an int. A zero reply changes nothing here, and only -1
    /// shows a tip. Other codes are ignored.
    /// </summary>
    public void HandleForceLeaveArena(bool isReq, int roleID, Message reMsg)
    {
        if (isReq)
        {
            Message sendMessage = new Message(1505);
            sendMessage.PutInt(roleID);
            sendMessage.Send();
            sendMessage = null;
            Debuger.Log("发送踢出竞技队伍请求");
        }
        else
        {
            int result = reMsg.GetShort();
            switch (result)
            {
                case 0:
                    break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("踢出竞技队伍失败(错误码：-1)"), CommonText.textColors[7]));
                    break;
            }
        }
    }

    /// <summary>
    /// Same shape as the kick request: one int role id is sent, a zero reply does nothing here, and
    /// only -1 is reported.
    /// </summary>
    public void HandleTransferArenaLeader(bool isReq, int roleID, Message reMsg)
    {
        if (isReq)
        {
            Message sendMessage = new Message(1506);
            sendMessage.PutInt(roleID);
            sendMessage.Send();
            sendMessage = null;
            Debuger.Log("发送转移竞技队长请求");
        }
        else
        {
            int result = reMsg.GetShort();
            switch (result)
            {
                case 0:
                    break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("转移竞技队长失败(错误码：-1)"), CommonText.textColors[7]));
                    break;
            }
        }
    }

    /// <summary>
    /// Pushed roster change with no request side. A fixed header of type, role id, name, job, level
    /// and tier is read for every type before the switch, so every type must send all six fields.
    /// Types 1 to 5 are join, leave, kick, leader change and tier change.
    /// </summary>
    public void HandleSyncArenaInfo(Message reMsg)
    {
        int result = reMsg.GetShort();
        Debuger.Log("竞技队伍信息同步");
        if (result == 0)
        {
            int type = reMsg.GetByte();
            int roleID = reMsg.GetInt();
            string roleName = reMsg.GetString();
            int zhiYe = reMsg.GetInt();
            short dengji = reMsg.GetShort();
            byte duanwei = reMsg.GetByte();
            switch (type)
            {
                case 1://加入队伍
                    // The cache is updated with the real name before roleName may be replaced by
                    // the second-person word for the messages below.
                    Control.athleticsTeamManager.JoinClan(roleID, roleName, zhiYe, dengji, duanwei);
                    // When the local player is the one who joined and the window is open, the full
                    // team info is requested again, because JoinClan alone only fills one slot.
                    if (roleID == PlayerManager.player.id)
                    {
                        roleName = S._("你");
                        AthleticsGUI athleticsGUI = (AthleticsGUI)Control.guiManager.FindGUI(EGUIWindow.Athletics);
                        if (athleticsGUI != null)
                        {
                            if (isHadGetInfo)
                            {
                                Control.athleticsTeamManager.HandleGetArenaInfo(true, 1, null);
                            }
                            else
                            {
                                Control.athleticsTeamManager.HandleGetArenaInfo(true, 0, null);
                            }
                        }
                    }
                    ChatSystemManager.HandleLoaclMessage(string.Format(S._("{0}加入战队"), roleName), ChatMessageChannel.EMSGTYPE_CLAN, false);
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format(S._("{0}加入竞技队伍!"), roleName)));
                    break;
                case 2://离开队伍
                    // For the local player, ExitClan clears the whole cached team through
                    // DissolveGroup.
                    Control.athleticsTeamManager.ExitClan(roleID);
                    if (roleID == PlayerManager.player.id)
                    {
                        roleName = S._("你");
                    }
                    ChatSystemManager.HandleLoaclMessage(string.Format(S._("{0}离开战队!"), roleName), ChatMessageChannel.EMSGTYPE_CLAN, false);
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format(S._("{0}离开竞技队伍!"), roleName)));
                    break;
                case 3://被踢出队伍
                    // Same cache update as leaving. When it is the local player and the window is
                    // open, the window is closed and the method returns early, so no chat line,
                    // tip or height refresh follows.
                    Control.athleticsTeamManager.ExitClan(roleID);
                    if (roleID == PlayerManager.player.id)
                    {
                        roleName = S._("你");
                        // 强制退出, athleticsGui 关闭
                        AthleticsGUI athleticsGUI = (AthleticsGUI)Control.guiManager.FindGUI(EGUIWindow.Athletics);
                        if (athleticsGUI != null)
                        {
                            Control.guiManager.CloseGUI(athleticsGUI);
                            return;
                        }
                    }
                    ChatSystemManager.HandleLoaclMessage(string.Format(S._("{0}被请出了战队"), roleName), ChatMessageChannel.EMSGTYPE_CLAN, false);
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format(S._("{0}已被移出竞技队伍！"), roleName)));
                    break;
                case 4://转移队长
                    Control.athleticsTeamManager.ShiftLeader(roleID);
                    if (roleID == PlayerManager.player.id)
                    {
                        roleName = S._("你");
                    }
                    ChatSystemManager.HandleLoaclMessage(string.Format(S._("{0}被任命为队长"), roleName), ChatMessageChannel.EMSGTYPE_CLAN, false);
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format(S._("{0}现成为竞技队伍的队长！"), roleName)));
                    break;
                case 5:
                    // Only the cached tier changes, and the local player's own tier when it is
                    // their slot. No tip is shown, only a chat line with the tier number.
                    Control.athleticsTeamManager.UpdateTeamerDuanWei(roleID, duanwei);
                    if (roleID == PlayerManager.player.id)
                    {
                        roleName = S._("你");
                    }

                    ChatSystemManager.HandleLoaclMessage(string.Format(S._("{0}段位升级为{1}段"), roleName, duanwei), ChatMessageChannel.EMSGTYPE_CLAN, false);
                    break;

                default:
                    break;
            }

            // Runs after every type, including unknown ones, so the open window re-lays out its
            // rows from the updated cache.
            AthleticsGUI athleticsGUI1 = (AthleticsGUI)Control.guiManager.FindGUI(EGUIWindow.Athletics);
            if (athleticsGUI1 != null)
            {
                athleticsGUI1.RefreshHeight();
            }
        }
    }

    /// <summary>
    /// flag is sent as one byte. A zero reply carries flagMatch: 0 means the team entered the queue
    /// and teamState becomes JOIN, 1 means it left and teamState becomes NONE.
    /// </summary>
    public void HandleMatchArena(bool isReq, byte flag, Message reMsg = null)
    {
        if (isReq)
        {
            Message sendMessage = new Message(1508);
            sendMessage.PutByte(flag);
            sendMessage.Send();
            sendMessage = null;
            Debuger.Log("发送竞技匹配请求");
        }
        else
        {
            string reason = null;
            int result = reMsg.GetShort();
            switch (result)
            {
                case 0:
                    byte flagMatch = reMsg.GetByte();
                    if (flagMatch == 0)
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("成功加入匹配队列，请等待！")));
                        AthleticsGUI.teamState = (int)AthleticsStatus.JOIN;
                    }
                    else if (flagMatch == 1)
                    {
                        // While a match has been announced and no result has been parsed yet, a
                        // cancel reply updates state quietly, without the cancel tip.
                        if (!isWaitForCalc)
                        {
                            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("您的队伍已取消竞技匹配！")));
                        }

                        AthleticsGUI.teamState = (int)AthleticsStatus.NONE;
                    }
                    break;
                case -1:
                    reason = S._("竞技匹配失败(错误码：-1)");
                    break;
                // Code -2 has no case here, so it shows nothing. The same goes for any other
                // unlisted code.
                case -3:
                    reason = S._("非匹配时间");
                    break;
                case -4:
                    reason = S._("没有战队");
                    break;
                case -5:
                    reason = S._("非队长不能匹配");
                    break;
                case -6:
                    reason = S._("战队在战斗中");
                    break;
            }

            if (reason != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, reason, CommonText.textColors[7]));
            }
        }
    }

    /// <summary>
    /// Pushed match notice. The short is compared with AthleticsMatchResult values: LUNKONG only
    /// shows the bye text in a tip and in clan chat, and JINGJILUNKONG reads a type byte and a
    /// period byte and asks the player to fight.
    /// </summary>
    public void HandleNotifyJoinArenaFight(Message reMsg)
    {
        int result = reMsg.GetShort();
        Debuger.Log("通知加入竞技战斗");
        if (result == (int)AthleticsMatchResult.LUNKONG /*-1是轮空*/ )
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("晋级赛本次匹配轮空，恭喜您直接晋级下轮匹配，请等待！")));
            ChatSystemManager.HandleLoaclMessage(S._("晋级赛本次匹配轮空，恭喜您直接晋级下轮匹配，请等待！"), ChatMessageChannel.EMSGTYPE_CLAN, false);
        }
        else if (result == (int)AthleticsMatchResult.JINGJILUNKONG)
        {
            byte type = reMsg.GetByte();
            byte period = reMsg.GetByte();
            string str = string.Empty;
            // Type 1 and type 3 choose the two prompt texts. Any other type leaves str empty, and
            // the question still opens.
            if (type == 1)
			{
                str = S._("[排位赛]匹配成功，请尽快进入竞技场！");
            }
            else if (type == 3)
			{
                str = S._("[晋级赛]匹配成功，请尽快进入竞技场！");
            }
            QuestionGUI guiForJoinFight = new QuestionGUI(str, new JoinAthleticsQuestion(), S._("参战"), S._("放弃"), false, period);
            Control.guiManager.OpenGUI(guiForJoinFight);
            // From here until HandleReportArenaResult finishes a successful parse, cancel-match
            // tips are suppressed.
            isWaitForCalc = true;
        }
    }

    /// <summary>
    /// The request has no payload. A zero reply names a role, and only the reply about the local
    /// player changes state. It shows a tip built with the byte read into zhiYe as its first
    /// argument, and marks the team as fighting.
    /// </summary>
    public void HandleJoinArenaFight(bool isReq, Message reMsg)
    {
        if (isReq)
        {
            Message sendMessage = new Message(1510);
            sendMessage.Send();
            sendMessage = null;
            Debuger.Log("发送加入竞技战斗请求");
            MessageHandler.EnableSendingStatus(11510);
        }
        else
        {
            string reason = null;
            int result = reMsg.GetShort();
            switch (result)
            {
                case 0:
                    int roleID = reMsg.GetInt();
                    string roleName = reMsg.GetString();
                    int zhiYe = reMsg.GetByte();
                    if (roleID == PlayerManager.player.id)
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(zhiYe, S._("战斗即将开始！"), true));
                        if (AthleticsGUI.athleticsTeam != null)
                        {
                            // matchFlag on the cached team and the static teamState are both set
                            // to FIGHT, so views reading either agree.
                            AthleticsGUI.athleticsTeam.matchFlag = (byte)AthleticsStatus.FIGHT;
                        }

                        AthleticsGUI.teamState = (int)AthleticsStatus.FIGHT;
                    }
                    break;
                case -1:
                    reason = S._("加入竞技失败(错误码：-1)");
                    break;
                case -2:
                    reason = S._("加入竞技服务器错误(错误码：-2)");
                    break;
                case -3:
                    reason = S._("队伍已在战斗中！");
                    break;
                case -4:
                    reason = S._("本轮战斗已结束!");
                    break;
            }

            if (reason != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, reason, CommonText.textColors[7]));
            }
        }
    }

    /// <summary>
    /// The request has no payload. In the reply, codes 0 and 1 are parsed the same way and only
    /// differ in the promotion chat text. Fields arrive as mode byte, win byte, own team id, team
    /// list and award list, in that order.
    /// </summary>
    public void HandleReportArenaResult(bool isReq, Message reMsg)
    {
        if (isReq)
        {
            Message sendMessage = new Message(1511);
            sendMessage.Send();
            sendMessage = null;
            Debuger.Log("竞技战斗结果");
        }
        else
        {
            string reason = null;
            // Cleared first, so a failed or unrecognised reply leaves both arrays null rather than
            // holding data from the last match.
            athleticsTeams = null;
            athleticsAwards = null;
            int result = reMsg.GetShort();
            switch (result)
            {
                case 0:
                case 1:
                    byte flagPro = reMsg.GetByte();
                    isWin = reMsg.GetByte();
                    selfTeamID = reMsg.GetLong();
                    string reward = string.Empty;
                    // Only mode value 1 counts as a ranking match. That flag is later read by
                    // OpenAthleicsGUI.
                    isPaiWei = (flagPro == 1 ? true : false);

                    

                    AthleticsGUI athleticsGUI = (AthleticsGUI)Control.guiManager.FindGUI(EGUIWindow.Athletics);
                    if (athleticsGUI != null && AthleticsGUI.athleticsTeam != null)
                    {
                        // The local counters are adjusted only while the Athletics window exists
                        // and a cached team is present. isWin values
                        // other than 0 and 1 change nothing.
                        if (isWin == 1)
                        {
                            AthleticsGUI.athleticsTeam.team_currentWinCount++;
                            AthleticsGUI.athleticsTeam.team_currentTotalCount++;
                            AthleticsGUI.athleticsTeam.team_winCount++;
                        }
                        else if (isWin == 0)
                        {
                            AthleticsGUI.athleticsTeam.team_currentTotalCount++;
                            AthleticsGUI.athleticsTeam.team_loseCount++;
                        }
                    }

                    // Each team is read as id, name, experience and then a member count with its
                    // members. A count of 0 or less leaves athleticsTeams null, or leaves that
                    // team's member array as constructed.
                    int teamCount = reMsg.GetShort();
                    if (teamCount > 0)
                    {
                        athleticsTeams = new AthleticsTeam[teamCount];
                        for (int i = 0; i < teamCount; ++i)
                        {
                            AthleticsTeam atTeam = new AthleticsTeam();
                            atTeam.teamID = reMsg.GetLong();
                            atTeam.teamName = reMsg.GetString();
                            atTeam.teamExp = reMsg.GetInt();

                            int memberCount = reMsg.GetShort();
                            if (memberCount > 0)
                            {
                                atTeam.teamMembers = new Member[memberCount];
                                for (int j = 0; j < memberCount; ++j)
                                {
                                    Member mem = new Member();
                                    mem.id = reMsg.GetInt();
                                    mem.name = reMsg.GetString();
                                    mem.dengji = reMsg.GetShort();
                                    mem.zhiye = reMsg.GetByte();
                                    // The tier arrives as a short but is kept as a byte, so only
                                    // its low 8 bits survive. For example, 300 is stored as 44.
                                    mem.duanwei = (byte)reMsg.GetShort();
                                    mem.outPut = reMsg.GetInt();
                                    atTeam.teamMembers[j] = mem;
                                }
                            }
                            athleticsTeams[i] = atTeam;
                        }
                    }

                    // Each award is stored, added to the player's economy value at once, and
                    // appended to reward as the currency name, "x", the count and a dot. For
                    // example, a count of 50 adds name + "x50.".
                    int awardsCount = reMsg.GetShort();
                    Debuger.LogError("竞技结算awardsCount： " + awardsCount);
                    if (awardsCount > 0)
                    {
                        athleticsAwards = new AthleticsAwards[awardsCount];
                        for (int i = 0; i < awardsCount; ++i)
                        {
                            AthleticsAwards awards = new AthleticsAwards();
                            awards.type = reMsg.GetByte();
                            awards.count = reMsg.GetInt();
                            Debuger.LogError("竞技结算type： " + awards.type);

                            athleticsAwards[i] = awards;
                            reward = reward + EnumManager.strEnumEconomicValue[awards.type] + "x" + awards.count + ".";

                            PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)awards.type, awards.count, 1, "竞技奖励");
                        }

                        // 把竞技积分移到数组最前面. 用于后面显示
                        AthleticsAwards bak = null;
                        // Moves the arena points award to slot 0 by swapping it with the first
                        // entry. For example, [gold, points, exp] becomes [points, gold, exp]. If
                        // points are already first the loop stops, and with no points award the
                        // order is kept.
                        for (int i = 0; i < athleticsAwards.Length; ++i)
                        {
                            if (athleticsAwards[i].type == EnumManager.iEnumEconomicValue[(int)EnumManager.EnumEconomicValue.EJingJiJiFen])
                            {
                                if(0 == i)
                                {
                                    break;
                                }

                                bak = athleticsAwards[i];
                                athleticsAwards[i] = athleticsAwards[0];
                                athleticsAwards[0] = bak;
                            }
                        }
                    }

                    // 先修改状态, 否则排位赛战斗到结算弹框提交后, 会再发送一次
                    AthleticsGUI.teamState = (int)AthleticsStatus.NONE;
                    // Inside the arena scene a result window opens, and the arrays parsed above
                    // stay on this instance. Elsewhere a tip is shown only when there were awards:
                    // a win byte of 1 gives the green text, and any other value gives the red one.
                    if (SceneManager.sceneCore.eSceneType == ESceneType.EAthletics)
                    {
                        Control.guiManager.OpenGUI(new AthleticsCalcGUI());
                    }
                    else if (awardsCount > 0)
                    {
                        if (isWin == 1)
                        {
                            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format(S._("<color=green>您的战队取得比赛胜利！获得：</color>\n{0}"), reward)));
                        }
                        else
                        {
                            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format(S._("<color=red>您的战队战败了！获得：</color>\n{0}"), reward)));
                        }
                    }

                    // Extra chat lines only for the promotion match mode. A loss also opens an
                    // info window, and a win picks its text from the result code, where 1 is the
                    // opponent forfeiting.
                    if (flagPro == (byte)AthleticsMatchFlag.AM_TYPE_JINJI)
                    {
                        if (isWin == 0)
                        {
                            string content = S._("很遗憾，您的战队在竞技晋级赛中被淘汰！");
                            ChatSystemManager.HandleLoaclMessage(content, ChatMessageChannel.EMSGTYPE_CLAN, (byte)(1));
                            Control.guiManager.OpenGUI(new ShowInfoGUI(content));
                        }
                        else if (isWin == 1)
                        {
                            if (result == 0)
                            {
                                ChatSystemManager.HandleLoaclMessage(S._("恭喜，您的战队在竞技晋级赛中晋级！请等待下一轮匹配！"), ChatMessageChannel.EMSGTYPE_CLAN, (byte)(1));
                            }
                            else
                            {
                                ChatSystemManager.HandleLoaclMessage(S._("由于对手放弃战斗，您所在战队顺利晋级！请等待下一轮匹配！"), ChatMessageChannel.EMSGTYPE_CLAN, (byte)(1));
                            }
                        }
                    }


                    // Reached only on codes 0 and 1, so an error reply leaves cancel-match tips
                    // suppressed.
                    isWaitForCalc = false;
                    break;

                case -1:
                    reason = S._("竞技战斗结果返回失败(错误码：-1)");
                    break;
                case -2:
                    reason = S._("竞技战斗结果返回服务器错误(错误码：-2)");
                    break;
            }

            if (reason != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, reason, CommonText.textColors[7]));
            }
        }
    }

    /// <summary>
    /// The request has no payload. Reply 0 puts the string it reads into the start placeholder of
    /// the qualified text, and reply 1 reports the team did not qualify. Both go to clan chat and
    /// an info window.
    /// </summary>
    public void HandleNotifyArenaJinji(bool isReq, Message reMsg)
    {
        if (isReq)
        {
            Message sendMessage = new Message(1512);
            sendMessage.Send();
            sendMessage = null;
            Debuger.Log("通知战队晋级晋级赛");
        }
        else
        {
            int result = reMsg.GetShort();
            switch (result)
            {
                case 0:
                    string roleNames = reMsg.GetString();
                    string content = string.Format(S._("恭喜，您的战队获得竞技晋级赛资格！晋级赛将于{0}开始！"), roleNames);
                    ChatSystemManager.HandleLoaclMessage(content, ChatMessageChannel.EMSGTYPE_CLAN, (byte)(1));
                    Control.guiManager.OpenGUI(new ShowInfoGUI(content));
                    break;
                case 1:
                    string content2 = S._("很遗憾，您的战队未能顺利晋级！");
                    ChatSystemManager.HandleLoaclMessage(content2, ChatMessageChannel.EMSGTYPE_CLAN, (byte)(1));
                    Control.guiManager.OpenGUI(new ShowInfoGUI(content2));
                    break;
            }
        }
    }

    /// <summary>
    /// Converts a countdown frame into remaining time. A null frame only sets the fight GUI counter
    /// type to -1, and only if no frame has been handled yet, and it leaves isFirstMsg set.
    /// </summary>
    public void HandleAthleticsCoolDown(FrameUpdateResCountDown cooldown, int currentFrame)
    {
        if (cooldown == null)
        {
            if (Control.fightGUI.isFirstMsg)
            {
                Control.fightGUI.timeCounterType = -1;
            }

            return;
        }

        int period = 0;
        CoolDown coolDownMsg = new CoolDown();
        coolDownMsg.frameNum = cooldown.FrameNo;
        coolDownMsg.status = (byte)cooldown.ShowType;
        coolDownMsg.period = cooldown.Period;
        // The frames elapsed since the server frame are divided by 10 with integer division and
        // taken from the period. For example, period 30, frame 100 and current frame 159 give 30 -
        // 59/10 = 30 - 5 = 25.
        period = coolDownMsg.period - (((currentFrame - coolDownMsg.frameNum) / 10));
        if (coolDownMsg.status == (byte)CoolDownType.TYPE_1)//准备倒计时
        {
			Debuger.LogError(">>>>收到的准备倒计时长: " + coolDownMsg.period);
            readyTime = period;
			Debuger.LogError(">>>>计算后实际准备倒计时长: " + readyTime);
        }
        else if (coolDownMsg.status == (byte)CoolDownType.TYPE_2)//战斗倒计时
        {
			Debuger.LogError(">>>>收到的战斗倒计时长: " + coolDownMsg.period);
            fightTime = period;
			Debuger.LogError(">>>>计算后实际战斗倒计时长: " + fightTime);
        }
        else if (coolDownMsg.status == (byte)CoolDownType.TYPE_3)//副本计时
        {
			Debuger.LogError(">>>>收到的副本计时长: " + coolDownMsg.period);
			Control.fightGUI.fLimitTime = period;
			Debuger.LogError(">>>>计算后实际副本计时长: " + Control.fightGUI.fLimitTime);
            // The limit counter uses TIMER_2 only outside the wild scene when the remaining time
            // is already negative. In every other case it uses TIMER_1.
            if (SceneManager.sceneCore.eSceneType != ESceneType.EWild && period < 0)
            {
                Control.fightGUI.timeCounterType = (int)TimerType.TIMER_2;
            }
            else
            {
                Control.fightGUI.timeCounterType = (int)TimerType.TIMER_1;
            }
        }

        // A positive ready time raises DisableAttack by one and a positive fight time lowers it by
        // one, so a ready frame followed by a fight frame returns it to its start. A period of
        // zero or less changes nothing.
        if (readyTime > 0)
        {
            Control.fightGUI.fReadyTime = readyTime;
            Control.fightGUI.DisableAttack++;
        }

        if (fightTime > 0)
        {
            Control.fightGUI.fFightLimitTime = fightTime;
            Control.fightGUI.DisableAttack--;
        }

        // Both fields are reset here, so each call applies only the value its own frame set, and
        // at most one of the two blocks above runs per call.
        readyTime = 0;
        fightTime = 0;

        Control.fightGUI.isFirstMsg = false;
    }

    /// <summary>
    /// The request sends the item guid as a long and the count as a short. A zero reply reads one
    /// int and adds it to the player's weekly arena points cap.
    /// </summary>
    public void HandleUseJifenShangxian(bool isReq, long guid, short count, Message reMsg)
    {
        if (isReq)
        {
            Message sendMessage = new Message(1203);
            sendMessage.PutLong(guid);
            sendMessage.PutShort(count);
            sendMessage.Send();
            sendMessage = null;
            Debuger.Log("使用积分上限道具");
        }
        else
        {
            string reason = null;
            int result = reMsg.GetShort();
            switch (result)
            {
                case 0:
                    int globalID = reMsg.GetInt();
                    PlayerManager.player.iMaxJingJiJF_Week += globalID;
                    break;
                case -1:
                    reason = S._("使用积分上限道具失败(错误码：-1)");
                    break;
                case -2:
                    reason = S._("使用积分上限道具服务器错误(错误码：-2)");
                    break;
                case -3:
                    reason = S._("物品不存在!");
                    break;
                case -4:
                    reason = S._("物品数量不足!");
                    break;
                case -5:
                    reason = S._("角色等级不足!");
                    break;
            }

            if (reason != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, reason, CommonText.textColors[7]));
            }
        }
    }

    /// <summary>
    /// Sorts a scene unit into a team list. Null units, the local player and any unit type other
    /// than player or virtual player are skipped. Matching the local player's iTeamId puts the unit
    /// in myTeam, and every other team id puts it in otherTeam.
    /// </summary>
    public void SetAthletics(DomeUnitCore player)
    {
        if (player == null || player.iRealId == DomeSceneCore.Instance.LocalPlayerId)
            return;
        if (player.uType != EUnitType.EPlayer && player.uType != EUnitType.EVirtualPlayer)
            return;
        if (player.iTeamId == PlayerManager.playerState.iTeamId)
        {
            MyTeamMemberJoinAthletics(player);
        }
        else
        {
            OtherTeamMemberJoinAthletics(player);
        }
    }

    /// <summary>
    /// A unit already in the list, matched by iRealId, only has its chat bubble registered again at
    /// its current index. A new unit is appended and registered at the last index, so with two
    /// members present the third uses index 2.
    /// </summary>
    private void MyTeamMemberJoinAthletics(DomeUnitCore player)
    {
        bool isInMyTeam = false;
        if (myTeam.Count > 0)
        {
            for (int i = 0; i < myTeam.Count; ++i)
            {
                if (myTeam[i].iRealId == player.iRealId)
                {
                    isInMyTeam = true;
                    ChatBubbleGUI.Instance.RegisterPlayer(myTeam[i].iBaseId, Control.fightGUI.GetMemberChatVector2(i), ChatMessageChannel.EMSGTYPE_TEAM);
                    return;
                }
            }
        }

        if (!isInMyTeam)
        {
            myTeam.Add(player);
            ChatBubbleGUI.Instance.RegisterPlayer(player.iBaseId, Control.fightGUI.GetMemberChatVector2(myTeam.Count - 1), ChatMessageChannel.EMSGTYPE_TEAM);
        }
    }

    /// <summary>
    /// Adds a unit only if no entry shares its iRealId. Nothing else happens for opposing units.
    /// </summary>
    private void OtherTeamMemberJoinAthletics(DomeUnitCore player)
    {
        bool isInOtherTeam = false;
        if (otherTeam.Count > 0)
        {
            for (int i = 0; i < otherTeam.Count; ++i)
            {
                if (otherTeam[i].iRealId == player.iRealId)
                {
                    isInOtherTeam = true;
                    return;
                }
            }
        }

        if (!isInOtherTeam)
        {
            otherTeam.Add(player);
        }
    }

    /// <summary>
    /// 离开竞技副本(除自己外)
    /// </summary>
    public void LeaveFuBenTeam(int realID)
    {
        // myTeam is searched first and only the first match is removed, with its team chat bubble
        // unregistered. An id found in neither list changes nothing.
        for (int i = 0; i < myTeam.Count; ++i)
        {
            if (myTeam[i].iRealId == realID)
            {
                // 注销
                ChatBubbleGUI.Instance.UnRegisterPlayer(myTeam[i].iBaseId, ChatMessageChannel.EMSGTYPE_TEAM);

                myTeam.RemoveAt(i);
                return;
            }
        }

        for (int i = 0; i < otherTeam.Count; ++i)
        {
            if (otherTeam[i].iRealId == realID)
            {
                otherTeam.RemoveAt(i);
                return;
            }
        }
    }

    /// <summary>
    /// Empties both scene lists. The cached roster in AthleticsGUI is not touched.
    /// </summary>
    public void ExitAthletics()
    {
        myTeam.Clear();
        otherTeam.Clear();
    }

    public bool IsLocalPlayerLeader()
    {
        // The player id is cast to int before comparison with the stored leader id.
        return IsLeader((int)PlayerManager.player.id);
    }

    /// <summary>
    /// After Clear the stored leader is -1, so no real role counts as leader until new info
    /// arrives.
    /// </summary>
    public bool IsLeader(int role)
    {
        return role == AthleticsGUI.iLeader;
    }

    /// <summary>
    /// The local player is looked up through the isInAClan flag rather than the roster. For other
    /// roles, a null athleticsTeam counts as not in the team.
    /// </summary>
    public bool IsInClan(int role)
    {       
        if (role == PlayerManager.player.id)
        {
            return AthleticsGUI.isInAClan;
        }

        if (AthleticsGUI.athleticsTeam == null || AthleticsGUI.athleticsTeam.teamMembers == null)
        {
            return false;
        }

        for (int i = 0; i < AthleticsGUI.athleticsTeam.teamMembers.Length; i++)
        {
            // Slots can be null because ExitClan clears the old last slot after shifting members
            // down.
            if (AthleticsGUI.athleticsTeam.teamMembers[i] == null)
            {
                continue;
            }
            if (AthleticsGUI.athleticsTeam.teamMembers[i].id == role)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns -1 when the role is already a member, or when staticInfo is loaded and the count has
    /// reached maxMembersNum. Otherwise the member goes into slot iCount and the new count is
    /// returned. For example, a count of 2 with a maximum of 5 fills slot 2 and returns 3.
    /// </summary>
    public int JoinClan(int roleID, string roleName, int zhiYe, short dengji, byte duanwei)
    {
        if (IsInClan(roleID))
        {
            return -1;
        }
        if (AthleticsGUI.staticInfo != null && AthleticsGUI.iCount >= AthleticsGUI.staticInfo.maxMembersNum)
        {
            return -1;
        }

        // Without a cached team or member array no slot is written, but the count below still goes
        // up.
        if (AthleticsGUI.athleticsTeam != null && AthleticsGUI.athleticsTeam.teamMembers != null)
        {
            AthleticsGUI.athleticsTeam.teamMembers[AthleticsGUI.iCount] = new Member(roleID);
            AthleticsGUI.athleticsTeam.teamMembers[AthleticsGUI.iCount].name = roleName;
            AthleticsGUI.athleticsTeam.teamMembers[AthleticsGUI.iCount].zhiye = zhiYe;
            AthleticsGUI.athleticsTeam.teamMembers[AthleticsGUI.iCount].dengji = dengji;
            AthleticsGUI.athleticsTeam.teamMembers[AthleticsGUI.iCount].duanwei = duanwei;
        }

        AthleticsGUI.iCount++;
        return AthleticsGUI.iCount;
    }


    /// <summary>
    /// Removing the local player clears the whole cache. Removing another member shifts each later
    /// member down one slot and clears the old last slot.
    /// </summary>
    public void ExitClan(int role)
    {
        if (!IsInClan(role))
        {
            return;
        }
        if (role == PlayerManager.player.id)
        {
            DissolveGroup();
        }
        else
        {
            // IsInClan has already returned true for a non-local role, which needs a non-null team
            // and member array, so the loop can index them.
            for (int i = 0; i < AthleticsGUI.athleticsTeam.teamMembers.Length; i++)
            {
                if (AthleticsGUI.athleticsTeam.teamMembers[i] == null || AthleticsGUI.athleticsTeam.teamMembers[i].id != role)
                {
                    continue;
                }
                if (i == AthleticsGUI.iCount - 1)
                {
                   AthleticsGUI.athleticsTeam.teamMembers[i] = null;
                }
                else
                {
                    // Each later member is cloned into the slot before it. For example, with a
                    // count of 4 and index 1 removed, slots 1 and 2 take clones of slots 2 and 3,
                    // slot 3 is cleared and the count becomes 3.
                    for (int j = i; j < AthleticsGUI.iCount - 1; j++)
                    {
                        AthleticsGUI.athleticsTeam.teamMembers[j] = Member.Clone(AthleticsGUI.athleticsTeam.teamMembers[j + 1]);
                        if (j + 1 == AthleticsGUI.iCount - 1)
                        {
                            AthleticsGUI.athleticsTeam.teamMembers[j + 1] = null;
                        }
                    }
                }

                AthleticsGUI.iCount--;
                break;
            }
        }
    }

    public void ShiftLeader(int role)
    {
        // For the local player the check uses isInAClan, and for other roles it uses the cached
        // roster. The team's leader_id and the static iLeader are then set together so both agree.
        if (!IsInClan(role))
        {
            return;
        }

        AthleticsGUI.athleticsTeam.leader_id = role;
        AthleticsGUI.iLeader = role;
    }

    /// <summary>
    /// Sets the member's tier and mirrors it to the local player's tier when that member is the
    /// local player. Nothing changes while athleticsTeam is null.
    /// </summary>
    public void UpdateTeamerDuanWei(int role, byte duanwei)
    {
        if (AthleticsGUI.athleticsTeam == null || AthleticsGUI.athleticsTeam.teamMembers == null)
        {
            return;
        }

        for (int i = 0; i < AthleticsGUI.athleticsTeam.teamMembers.Length; i++)
        {
            if (AthleticsGUI.athleticsTeam.teamMembers[i] == null)
            {
                continue;
            }

            if (AthleticsGUI.athleticsTeam.teamMembers[i].id == role)
            {
                AthleticsGUI.athleticsTeam.teamMembers[i].duanwei = duanwei;
                if (AthleticsGUI.athleticsTeam.teamMembers[i].id == PlayerManager.player.id)
                {
                    // 主角设置当前段位
                    PlayerManager.player.iJingJiDuanWei = AthleticsGUI.athleticsTeam.teamMembers[i].duanwei;
                }
                // Stops at the first slot with that id.
                break;
            }
        }
    }

    /// <summary>
    /// Used by ExitClan when the local player leaves or is removed.
    /// </summary>
    void DissolveGroup()
    {
        Clear();
    }

    // 可重用
    public void Clear()
    {
        // Ends membership and drops all cached team and leader data. Leader id and level go to -1
        // and the name to empty, so IsLeader matches no real role afterwards.
        AthleticsGUI.isInAClan = false;
        AthleticsGUI.iCount = 0;
        AthleticsGUI.athleticsTeam = null;
        AthleticsGUI.iLeader = -1;
        AthleticsGUI.strLeader = string.Empty;
        AthleticsGUI.iLeaderLevel = -1;
    }

    /// <summary>
    /// Opens a new arena window only when both flags are set, then clears both so that it happens
    /// once.
    /// </summary>
    public void OpenAthleicsGUI()
    {
        if (isOpenAthleticsGUI && isPaiWei)
        {
            Control.guiManager.OpenGUI(new AthleticsGUI());
            isOpenAthleticsGUI = false;
            isPaiWei = false;
        }
    }
}

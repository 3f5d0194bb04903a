/*
 * Holds the client's state for the camp (horde) feature and handles the matching server messages.
 * Each Handle method has two modes: with isReq true it builds and sends a request, and with isReq
 * false it parses reMsg as the server's reply. When parsing a reply it reads fields in a fixed
 * order, shows a tip for negative result codes, and updates the player data or any open windows.
 * HandleInitHorde fills hordes and the counters, and it is requested again after a successful
 * join; GetHordeActiveAward reads from that data. Vote replies fill vote and open HordeVoteGUI,
 * while the welfare, treasure and activity replies are handed to their windows to parse. The
 * nested classes hold data, and HordeTreasuryLog also builds and caches a chat-style text line
 * with its rendered view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One instance keeps the result of the last camp info reply and the current vote data; Rest clears
/// most of that state before each camp info reply is parsed.
/// </summary>
public class HordeManager
{
    /// <summary>
    /// One camp entry parsed by HandleInitHorde; its id is compared with PlayerManager.player.bCamp
    /// to find the player's own camp.
    /// </summary>
    public class Horde
    {
        /// <summary>
        /// HandleInitHorde fills id, name, icon and des in that order; it does not set icon_tex.
        /// </summary>
        public class Buffer
        {
            public int id;
            public string name;
            public string icon;
            public Texture2D icon_tex;
            public string des;
        }

        /// <summary>
        /// Nested under Horde and written as Horde.HordeManager, which keeps it apart from the
        /// outer class of the same name; HandleInitHorde creates one entry per manager in the
        /// reply.
        /// </summary>
        public class HordeManager
        {
            public int id;
            public int zhiye;
            public int vip;
            public string zhiweiName;
            public string playerName;
        }

        public int id;
        public float active;
        public float activeAward;
        public int levelAverage;
        public int transCostNum;
        /// <summary>
        /// Either null, when the reply lists no buffs, or a three-slot array; slots past the
        /// received count stay null, so any reader must check each slot.
        /// </summary>
        public Buffer[] buffers;
        /// <summary>
        /// Null when the reply lists no managers; otherwise it is sized exactly to the count in the
        /// reply.
        /// </summary>
        public HordeManager[] managers;
    }

    /// <summary>
    /// ReadVoteData builds a new one for each vote init reply; HandleVote later sets flag to 1 on
    /// the copy held by HordeVoteGUI.
    /// </summary>
    public class Vote
    {
        public class Candidate
        {
            public int id;
            public int zhiye;
            public int vip;
            public string name;
            public int level;
            public int zhanli;
            public int zhanliRank;
            public float supportRate;
        }

        /// <summary>
        /// Read from the message as an int and stored as a float.
        /// </summary>
        public float leftTime;
        public byte flag;
        public string des;
        public Candidate[] candidates;
    }

    public class HordeWelfare
    {
        public int id;
        public string name;
        public string icon_file;
        public Texture2D icon;
        public string desc;
        public string context;
        public short xuqiu_dengji;
        public short xuqiu_zhongcheng;
        public int npcID;
    }

    /// <summary>
    /// HandleSweepstake updates leftCount, costRongyu, props and logs on the treasure window's
    /// hordeTreasure after a successful draw.
    /// </summary>
    public class HordeTreasure
    {
        public class TreasureProp
        {
            public int id;
            public string name;
            public string icon;
            public Texture2D iconTex;
            public byte pinzhi;
            public int count;
            public byte flag;
        }

        /// <summary>
        /// Goes down by one on each successful draw and is clamped so it never falls below 0.
        /// </summary>
        public short leftCount;
        public int costRongyu;
        public float rate;
        public int jinbi;
        public int yinbi;
        public List<TreasureProp> props;
        public List<HordeTreasuryLog> logs;
    }
    // 战阵宝库日志
    public class HordeTreasuryLog
    {
        public byte flag;   //1：系统；2：玩家
        public long obj_id;  //用户id
        public string obj_name; // 用户名
        /// <summary>
        /// Starts as an empty list, so Content can loop over it even when nothing was added.
        /// </summary>
        public List<HordeTreasure.TreasureProp> baowu = new List<HordeTreasure.TreasureProp>();

        /// <summary>
        /// Holds the text that Content builds on its first read; it stays null until then.
        /// </summary>
        private string content;
        private MessageView content_view;
        /// <summary>
        /// Starts at -1, which no accepted width can equal because View rejects widths of 0 or
        /// less, so the first valid View call always builds a view.
        /// </summary>
        private float line_width = -1;

        /// <summary>
        /// Builds the text once and caches it, so later changes to flag, obj_name or baowu do not
        /// show. If flag is neither 1 nor 2 and baowu is empty, content stays null and is built
        /// again, still null, on every read.
        /// </summary>
        public string Content
        {
            get
            {
                if (content == null)
                {
                    switch (flag)
                    {
                        case 1:
                            content = string.Format(S._("系统:阵营宝库新增"));
                            break;
                        case 2:
                            content = string.Format(S._("{0}幸运地抽走了"), ChatMessage.PlayerString(obj_id, obj_name, 0, -1));
                            break;
                    }
                    // Appending with += also works when content is null, because C# string
                    // concatenation treats null as empty. Example: two items give the prefix
                    // followed by "A,B", with a comma only between entries.
                    for (int i = 0; i < baowu.Count; i++)
                    {
                        // Ids below 128 are shown as economic values: the count comes first, then
                        // the name looked up in strEnumEconomicValue, and the whole part is
                        // colored. Any other id becomes an item link that PropString builds from
                        // name, id and pinzhi.
                        if (baowu[i].id < 128)
                        {
                            content += ChatMessage.ColorString(0xFFFF00FFu, string.Format("{0}{1}", baowu[i].count, EnumManager.strEnumEconomicValue[baowu[i].id]));
                        }
                        else
                        {
                            content += ChatMessage.PropString(-1, baowu[i].name, baowu[i].id, baowu[i].pinzhi);

                        }
                        if (i != baowu.Count - 1)
                        {
                            content += ",";
                        }
                    }
                }
                return content;
            }
        }

        /// <summary>
        /// Returns a rendered message view of Content laid out for the given width, or null when
        /// the width is not positive.
        /// </summary>
        public MessageView View(float line_width)
        {
            if (line_width <= 0f)
            {
                return null;
            }
            // Rebuilds only when nothing is cached or the width has changed, so repeated calls at
            // the same width reuse one view; a new width replaces the cached view.
            if (content_view == null || this.line_width != line_width)
            {

                // Wraps the log text in a system-channel chat message with senderID -1, so the
                // chat renderer can lay it out like any other message.
                ChatMessage message = new ChatMessage
                {
                    channel = ChatMessageChannel.EMSGTYPE_SYSTEM,
                    messageText = Content,
                    senderID = -1,
                };
                content_view = ChatSystemGUI.GenerateMessageView(message, line_width, false, false, false, null, CommonText.str20leftStyles[0]);
                this.line_width = line_width;
            }
            return content_view;
        }
    }

    public class HordeActivity
    {
        public int id;
        public string name;
        public string icon_file;
        public Texture2D icon;
        public short xuqiu_dengji;
        public short xuqiu_zhongcheng;
        public short openWeek;
        public string openTime;
        public string desc;
        public string context;
    }

    /// <summary>
    /// The camp description from the last successful init reply; Rest does not clear it.
    /// </summary>
    public string des;
    public int joinDays;
    public int zhongchengLevel;
    public int leftDays;

    /// <summary>
    /// Null after Rest and when a reply lists no camps; otherwise it holds one entry per camp, in
    /// the order of the reply.
    /// </summary>
    public Horde[] hordes;

    //服务器格力仪范围内的平均等级
    public int levelAver;

    /// <summary>
    /// Cleared by Rest and at the start of every vote init reply, then filled again by
    /// ReadVoteData.
    /// </summary>
    public Vote vote;

    /// <summary>
    /// Set to true by vote init result 0 and to false by result -3; other results leave it
    /// unchanged, and Rest does not reset it.
    /// </summary>
    public bool isInVoteTime;

    /// <summary>
    /// 获取阵营信息公共接口
    /// </summary>
    public void HandleInitHorde(bool isReq, Message reMsg)
    {
        // With isReq true, reMsg is ignored and only the request is sent; the reply later arrives
        // through the same method with isReq false.
        if (isReq)
        {
            Message msg = new Message((short)MessageID.CS_GET_CAMPINFO_MSGID);
            msg.Send();
            msg = null;
            Debuger.Log("<color=green>获取阵营信息</color>");
            MessageHandler.EnableSendingStatus((short)MessageID.SC_GET_CAMPINFO_MSGID);
        }
        else
        {
            // The old state is cleared before the null check, so even a null reply leaves hordes,
            // vote and the counters reset.
            Rest();
            if (reMsg == null)
            {
                return;
            }
            // Fields must be read in exactly the order the server writes them; reading one field
            // too many or too few shifts every value after it.
            int result = reMsg.GetShort();
            Debuger.Log("获取阵营信息回复 result = " + result);
            if (result == 0)
            {
                des = reMsg.GetString();  // 阵营描述
                joinDays = reMsg.GetInt(); // 加入天数
                zhongchengLevel = reMsg.GetShort(); // 忠诚等级
                leftDays = reMsg.GetInt(); // 剩余转移阵营天数
                //阵营
                int mem_count = reMsg.GetShort();
                // A count of 0 or less leaves hordes null instead of creating an empty array.
                if (mem_count > 0)
                {
                    hordes = new Horde[mem_count];
                    for (int i = 0; i < mem_count; i++)
                    {
                        Horde horde = new Horde();
                        horde.id = reMsg.GetShort();
                        horde.active = reMsg.GetFloat();  //当前活跃值
                        horde.activeAward = reMsg.GetFloat();
                        horde.levelAverage = reMsg.GetShort();//所在服务器节点的平均等级
                        horde.transCostNum = reMsg.GetInt(); //转移阵营消耗的钻石数量
                        Debuger.Log("<color=green>转移钻石：</color>" + horde.transCostNum);
                        // Only the player's own camp sets levelAver.
                        if (PlayerManager.player.bCamp == horde.id)
                        {
                            levelAver = horde.levelAverage;
                        }
                        //阵营buff
                        int buffCount = reMsg.GetShort();
                        if (buffCount > 0)
                        {
                            // The array always has three slots. Every buff entry is still read, so
                            // the stream stays aligned, but only entries 0 to 2 are stored.
                            // Example: buffCount 5 reads five entries and keeps the first three,
                            // while buffCount 1 leaves slots 1 and 2 null.
                            horde.buffers = new Horde.Buffer[3];
                            for (int j = 0; j < buffCount; j++)
                            {
                                Horde.Buffer buffer = new Horde.Buffer();
                                buffer.id = reMsg.GetInt();  //Buffer id
                                buffer.name = reMsg.GetString();  //Buffer 名字
                                buffer.icon = reMsg.GetString();  //icon
                                buffer.des = reMsg.GetString();  //说明
                                Debuger.Log("<color=green>b.des：</color>" + buffer.des);
                                if (j < 3)
                                {
                                    horde.buffers[j] = buffer;
                                }
                            }
                        }
                        //阵营管理层
                        int managerCount = reMsg.GetShort();
                        if (managerCount > 0)
                        {
                            horde.managers = new Horde.HordeManager[managerCount];
                            for (int k = 0; k < managerCount; k++)
                            {
                                Horde.HordeManager manager = new Horde.HordeManager();
                                manager.id = reMsg.GetInt();  //所在职位id
                                manager.zhiye = reMsg.GetShort(); //玩家职业
                                manager.vip = reMsg.GetShort(); //vip
                                manager.zhiweiName = reMsg.GetString();  //职位
                                manager.playerName = reMsg.GetString(); //玩家名
                                horde.managers[k] = manager;
                            }
                        }
                        hordes[i] = horde;
                    }
                }
                // The overview is refreshed only when both the main window and its overview part
                // are open; otherwise the data simply waits in hordes.
                HordeMainGUI mainGui = (HordeMainGUI)Control.guiManager.FindGUI(HordeMainGUI._ID);
                if (mainGui != null && mainGui.hordeOverViewGUI != null)
                {
                    mainGui.hordeOverViewGUI.RefreshData();
                }
            }
            else
            {
                // Results other than 0, -1, -2 and -3 show no tip, and Rest has already cleared
                // the state.
                if (result == -1)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("失败!(错误码：-1)"), CommonText.textColors[7], false));
                }
                else if (result == -2)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("服务器错误!(错误码：-2)"), CommonText.textColors[7], false));
                }
                else if (result == -3)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("尚未加入阵营！"), CommonText.textColors[7], false));
                }
            }
        }
    }

    /// <summary>
    /// Resets the state filled by the init reply; des and isInVoteTime keep their values.
    /// </summary>
    public void Rest()
    {
        hordes = null;
        joinDays = 0;
        zhongchengLevel = 0;
        leftDays = 0;
        levelAver = 0;
        vote = null;
    }

    /// <summary>
    /// 加入阵营
    /// </summary>
    public void HandleJoinHorde(bool isReq, short id, Message reMsg = null)
    {
        if (isReq)
        {
            Message msg = new Message((short)MessageID.CS_JOIN_CAMP_MSGID);
            // The chosen camp id is the only payload of the request.
            msg.PutShort(id);
            msg.Send();
            msg = null;
            Debuger.Log("获取加入阵营信息");
            MessageHandler.EnableSendingStatus((short)MessageID.SC_JOIN_CAMP_MSGID);
        }
        else
        {
            if (reMsg == null)
            {
                return;
            }
            int result = reMsg.GetShort();
            Debuger.Log("获取加入阵营信息回复 result = " + result);
            if (result == 0)
            {
                Control.audioManager.PlaySound("yx_ui_shili_jiaru", 0, 0);
                int camp = reMsg.GetShort(); //加入的阵营ID
                Debuger.Log("<color=#FF0080FF>加入的阵营ID:</color> " + camp);
                // The camp id is narrowed to a byte for bCamp, and the next line uses it as an
                // index into strEnumCamp, so it has to fall inside that table.
                PlayerManager.player.bCamp = (byte)camp;
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, string.Format(S._("成功加入{0}!"), EnumManager.strEnumCamp[camp]), false));
                if (PlayerManager.playerState != null)
                {
                    PlayerManager.playerState.Draw.ModifyProfessionCamp(PlayerManager.player.bCamp, string.Empty);
                }
                // The choose window is closed only on success; a failed join leaves it open so the
                // player can choose again.
                HordeChooseGUI chooseGui = (HordeChooseGUI)Control.guiManager.FindGUI(HordeChooseGUI._ID);
                if (chooseGui != null)
                {
                    Control.guiManager.CloseGUI(chooseGui);
                }
                // Asks for the full camp info again, so hordes, levelAver and the counters match
                // the new camp once the reply reaches HandleInitHorde.
                HandleInitHorde(true, null);
            }
            else
            {
                if (result == -1)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("加入阵营失败!(错误码：-1)"), CommonText.textColors[7], false));
                }
                else if (result == -2)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("加入阵营服务器错误!(错误码：-2)"), CommonText.textColors[7], false));
                }
                else if (result == -3)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("角色等级不足!"), CommonText.textColors[7], false));
                }
            }
        }
    }

    /// <summary>
    /// 转移阵营
    /// </summary>
    public void HandleTransferHorde(bool isReq, short id, Message reMsg)
    {
        if (isReq)
        {
            Message msg = new Message((short)MessageID.CS_TRANSFER_CAMP_MSGID);
            msg.PutShort(id);
            msg.Send();
            msg = null;
            Debuger.Log("获取转移阵营信息");
            MessageHandler.EnableSendingStatus((short)MessageID.SC_TRANSFER_CAMP_MSGID);
        }
        else
        {
            if (reMsg == null)
            {
                return;
            }
            // Error results set text to their tip; success leaves it null, so no tip opens.
            string text = null;
            int result = reMsg.GetShort();
            Debuger.Log("获取加入阵营信息回复 result = " + result);
            switch (result)
            {
                case 0:
                    Control.audioManager.PlaySound("yx_ui_shili_tuichu", 0, 0);
                    // All five success fields are read before any window is touched, so the whole
                    // reply is read even when no window is open.
                    int camp = reMsg.GetShort(); //转入的阵营ID
                    int cost = reMsg.GetInt();  //需求钻石
                    int rongyu = reMsg.GetInt();  //获得荣誉值
                    int transferCost = reMsg.GetInt();  //提升忠诚等级所需花费
                    int leftDays = reMsg.GetInt();  //提升忠诚等级剩余天数
                    Debuger.Log("提升忠诚等级剩余天数: " + leftDays);
                    Debuger.Log("转入的阵营: " + camp);
                    // On the overview window's own hordes, the player's entry in the current
                    // camp's manager list gets id -1; the loop stops at the first match.
                    HordeOverViewGUI gui = (HordeOverViewGUI)Control.guiManager.FindGUI(HordeOverViewGUI._ID);
                    if (gui != null)
                    {
                        for (int i = 0; i < gui.hordes.Length; i++)
                        {
                            if (gui.hordes[i].id == PlayerManager.player.bCamp)
                            {
                                for (int j = 0; j < gui.hordes[i].managers.Length; j++)
                                {
                                    if (gui.hordes[i].managers[j].id == PlayerManager.player.id)
                                    {
                                        gui.hordes[i].managers[j].id = -1;
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                    }
                    // bCamp changes only after the search above, because that search matches on
                    // the old camp value.
                    PlayerManager.player.bCamp = (byte)camp;
                    // Subtracts the cost locally by passing -cost.
                    PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.Diamond, -cost, 1, "转移阵营消耗");
                    HordeMainGUI mainGui = (HordeMainGUI)Control.guiManager.FindGUI(HordeMainGUI._ID);
                    // Sets the overview values to those of a fresh membership, with joinDays 0 and
                    // zhongchengLevel 1; iRongYu is updated only inside this check, so it stays
                    // unchanged when the window is closed.
                    if (mainGui != null && mainGui.hordeOverViewGUI != null)
                    {
                        mainGui.hordeOverViewGUI.transCost = transferCost;
                        mainGui.hordeOverViewGUI.rongyuValue = rongyu;
                        PlayerManager.player.iRongYu = rongyu;
                        mainGui.hordeOverViewGUI.leftDays = leftDays;
                        mainGui.hordeOverViewGUI.joinDays = 0;
                        mainGui.hordeOverViewGUI.zhongchengLevel = 1;
                    }
                    if (PlayerManager.playerState != null)
                    {
                        PlayerManager.playerState.Draw.ModifyProfessionCamp(PlayerManager.player.bCamp, string.Empty);
                    }
                    break;
                case -1:
                    text = S._("转移阵营失败!(错误码：-1)");
                    break;
                case -2:
                    text = S._("转移阵营服务器错误!(错误码：-2)");
                    break;
                case -3:
                    text = S._("钻石不足!");
                    break;
                case -4:
                    text = S._("今天已转移过阵营!");
                    break;
                case -5:
                    text = S._("在公会中不能进行阵营转移!");
                    break;
                case -6:
                    text = S._("投票中不能转移阵营!");
                    break;
            }
            // Results that no case lists leave text null and show nothing.
            if (text != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, text, CommonText.textColors[7], false));
            }
        }
    }

    /// <summary>
    /// 投票初始化
    /// </summary>
    public void HandleVoteInit(bool isReq, Message reMsg)
    {
        if (isReq)
        {
            Message msg = new Message((short)MessageID.CS_CAMP_VOTE_INIT_MSGID);
            msg.Send();
            msg = null;
            Debuger.Log("获取投票初始化信息");
            MessageHandler.EnableSendingStatus((short)MessageID.SC_CAMP_VOTE_INIT_MSGID);
        }
        else
        {
            // vote is dropped before reading, so an error reply leaves no old vote data behind.
            vote = null;
            if (reMsg == null)
            {
                return;
            }
            string text = null;
            int result = reMsg.GetShort();
            Debuger.Log("获取投票初始化回复 result = " + result);
            switch (result)
            {
                case 0:
                    // Both result 0 and result -3 carry vote data and open the vote window; they
                    // differ only in the value written to isInVoteTime.
                    isInVoteTime = true;
                    ReadVoteData(reMsg);
                    break;
                case -1:
                    text = S._("失败!(错误码：-1)");
                    break;
                case -2:
                    text = S._("服务器错误!(错误码：-2)");
                    break;
                case -3:
                    isInVoteTime = false;
                    ReadVoteData(reMsg);
                    break;
            }
            if (text != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, text, CommonText.textColors[7], false));
            }
        }
    }

    /// <summary>
    /// Parses the vote body that follows the result code, then always opens a new HordeVoteGUI;
    /// when candidateCount is 0 or less, candidates stays null.
    /// </summary>
    private void ReadVoteData(Message reMsg)
    {
        vote = new Vote();
        vote.leftTime = reMsg.GetInt();   //投票剩余时间 单位s
        Debuger.Log("投票剩余时间: " + vote.leftTime);
        vote.flag = reMsg.GetByte();  //是否已投票 0：否；1：是
        vote.des = reMsg.GetString();  //会场说明
        Debuger.Log("投票说明: " + vote.des);
        //候选人
        int candidateCount = reMsg.GetShort();
        if (candidateCount > 0)
        {
            vote.candidates = new Vote.Candidate[candidateCount];
            for (int i = 0; i < candidateCount; i++)
            {
                Vote.Candidate temp = new Vote.Candidate();
                temp.id = reMsg.GetInt();  //玩家id
                Debuger.Log("玩家id: " + temp.id);
                temp.zhiye = reMsg.GetShort(); //职业
                temp.vip = reMsg.GetShort(); //vip
                temp.name = reMsg.GetString(); //名字
                temp.level = reMsg.GetInt(); //等级
                temp.zhanli = reMsg.GetInt(); //战斗力
                temp.zhanliRank = reMsg.GetShort(); //战斗力排名
                temp.supportRate = reMsg.GetFloat(); //支持率
                vote.candidates[i] = temp;
            }
        }
        Control.guiManager.OpenGUI(new HordeVoteGUI());
    }

    /// <summary>
    /// 投票
    /// </summary>
    public void HandleVote(bool isReq, int id, Message reMsg)
    {
        if (isReq)
        {
            Message msg = new Message((short)MessageID.CS_CAMP_VOTE_MSGID);
            // The request carries only the chosen candidate's int id.
            msg.PutInt(id);
            msg.Send();
            msg = null;
            Debuger.Log("获取投票信息");
        }
        else
        {
            if (reMsg == null)
            {
                return;
            }
            string text = null;
            int result = reMsg.GetShort();
            Debuger.Log("获取投票回复 result = " + result);
            switch (result)
            {
                case 0:
                    // pId is read before the window lookup, so the reply is read in full even when
                    // the vote window is closed.
                    int pId = reMsg.GetInt();  //被投票候选人id
                    HordeVoteGUI gui = (HordeVoteGUI)Control.guiManager.FindGUI(HordeVoteGUI._ID);
                    if (gui != null)
                    {
                        // If the window has no vote, or has no candidates, the method returns and
                        // leaves the window open; when a vote is present, flag is set to 1 before
                        // the candidates are checked.
                        if (gui.vote == null)
                        {
                            return;
                        }
                        gui.vote.flag = 1;
                        if (gui.vote.candidates == null)
                        {
                            return;
                        }
                        // A matching candidate gets a thank-you tip with their name; when no
                        // candidate matches, the window still closes but no tip appears.
                        for (int i = 0; i < gui.vote.candidates.Length; i++)
                        {
                            if (gui.vote.candidates[i].id == pId)
                            {
                                string pName = gui.vote.candidates[i].name;
                                Control.guiManager.OpenGUI(new TipsInfoGUI(2, string.Format(S._("{0}，感谢您的投票！"), pName), false));
                                Control.guiManager.CloseGUI(gui);
                                return;
                            }
                        }
                        Control.guiManager.CloseGUI(gui);
                    }
                    break;
                case -1:
                    text = S._("投票失败!(错误码：-1)");
                    break;
                case -2:
                    text = S._("投票服务器错误!(错误码：-2)");
                    break;
                case -3:
                    text = S._("投票已过期!");
                    break;
            }
            if (text != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, text, CommonText.textColors[7], false));
            }
        }
    }

    /// <summary>
    /// 阵营福利初始化
    /// </summary>
    public void HandleHordeWelfareInit(bool isReq, Message reMsg)
    {
        if (isReq)
        {
            Message msg = new Message((short)MessageID.CS_WELFARE_INIT_MSGID);
            msg.Send();
            msg = null;
            Debuger.Log("获取阵营福利初始化");
            MessageHandler.EnableSendingStatus((short)MessageID.SC_WELFARE_INIT_MSGID);
        }
        else
        {
            if (reMsg == null)
            {
                return;
            }
            string text = null;
            int result = reMsg.GetShort();
            Debuger.Log("获取阵营福利初始化回复 result = " + result);
            switch (result)
            {
                case 0:
                    HordeMainGUI gui = (HordeMainGUI)Control.guiManager.FindGUI(HordeMainGUI._ID);
                    // The rest of the reply is parsed by the welfare part's InitData; if that part
                    // is not open, the body stays unread.
                    if (gui != null && gui.hordeWelfareGUI != null)
                    {
                        gui.hordeWelfareGUI.InitData(reMsg);
                    }
                    break;
                case -1:
                    text = S._("获取阵营福利初始化失败!(错误码：-1)");
                    break;
                case -2:
                    text = S._("获取阵营福利初始化服务器错误!(错误码：-2)");
                    break;
            }
            if (text != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, text, CommonText.textColors[7], false));
            }
        }
    }

    /// <summary>
    /// 阵营宝库初始化
    /// </summary>
    public void HandleHordeTreasureInit(bool isReq, Message reMsg)
    {
        if (isReq)
        {
            Message msg = new Message((short)MessageID.CS_CAMP_TREASURE_MSGID);
            msg.Send();
            msg = null;
            Debuger.Log("获取阵营宝库初始化");
        }
        else
        {
            if (reMsg == null)
            {
                return;
            }
            string text = null;
            int result = reMsg.GetShort();
            Debuger.Log("获取阵营宝库初始化回复 result = " + result);
            switch (result)
            {
                case 0:
                    // As with welfare, the body after the result code is parsed by the treasure
                    // window, and only while that window is open.
                    HordeTreasureGUI gui = (HordeTreasureGUI)Control.guiManager.FindGUI(HordeTreasureGUI._ID);
                    if (gui != null)
                    {
                        gui.InitData(reMsg);
                    }
                    break;
                case -1:
                    text = S._("获取阵营宝库初始化失败!(错误码：-1)");
                    break;
                case -2:
                    text = S._("获取阵营宝库初始化服务器错误!(错误码：-2)");
                    break;
            }
            if (text != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, text, CommonText.textColors[7], false));
            }
        }
    }

    /// <summary>
    /// 阵营抽奖
    /// </summary>
    public void HandleSweepstake(bool isReq, Message reMsg)
    {
        if (isReq)
        {
            Message msg = new Message((short)MessageID.CS_CAMP_CHOU_MSGID);
            msg.Send();
            msg = null;
            Debuger.Log("获取阵营抽奖");
        }
        else
        {
            if (reMsg == null)
            {
                return;
            }
            string text = null;
            int result = reMsg.GetShort();
            Debuger.Log("获取阵营抽奖回复 result = " + result);
            // needLevel and needFaithLevel come before the switch, so they are read for every
            // result, but only -4 and -8 use them.
            short needLevel = reMsg.GetShort();
            short needFaithLevel = reMsg.GetShort();
            switch (result)
            {
                case 0:
                    // rongyuValue is deducted from the player, while costRongyu is stored on the
                    // window; these are two separate values in the reply.
                    int rongyuValue = reMsg.GetInt();  //消耗阵营荣誉值
                    int costRongyu = reMsg.GetInt();  //计费阵营荣誉值
                    int propId = reMsg.GetInt();  //道具/经济值ID
                    string propName = reMsg.GetString();  //道具名字
                    byte propPinzhi = reMsg.GetByte();  //品质颜色
                    int propCount = reMsg.GetInt();  //整数货币/道具数量
                    byte isNew = reMsg.GetByte(); //0：不是新加入；1：新加入
                    int propLeftCount = reMsg.GetInt();  //剩余道具个数
                    // Honor is deducted whether or not the treasure window is open; every step
                    // after this depends on the window.
                    PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.RongYu, -rongyuValue, 1, "阵营宝库抽奖消耗");
                    HordeTreasureGUI gui = (HordeTreasureGUI)Control.guiManager.FindGUI(HordeTreasureGUI._ID);
                    if (gui != null)
                    {
                        gui.hordeTreasure.costRongyu = costRongyu;
                        --gui.hordeTreasure.leftCount;
                        // The clamp keeps the count at 0 or above. Example: a count of 0 becomes
                        // -1 after the decrement and is clamped back to 0.
                        gui.hordeTreasure.leftCount = (short)Mathf.Clamp(gui.hordeTreasure.leftCount, 0, int.MaxValue);
                        //加入日志记录
                        HordeTreasuryLog log = new HordeTreasuryLog();
                        log.flag = 2;
                        log.obj_id = PlayerManager.player.id;
                        log.obj_name = PlayerManager.player.strName;
                        HordeTreasure.TreasureProp prop = new HordeTreasure.TreasureProp();
                        prop.id = propId;
                        prop.name = propName;
                        prop.pinzhi = propPinzhi;
                        prop.count = propCount;
                        prop.flag = isNew;
                        log.baowu.Add(prop);
                        gui.hordeTreasure.logs.Add(log);
                        gui.logSlide.MoveToBottom();

                        // Searches the listed props for the drawn id; every match has its count
                        // set to propLeftCount.
                        bool isNewAdd = false;
                        for (int i = 0; i < gui.hordeTreasure.props.Count; i++)
                        {
                            if (gui.hordeTreasure.props[i].id == propId)
                            {
                                isNewAdd = true;
                                gui.hordeTreasure.props[i].count = propLeftCount;
                            }
                        }
                        // When no listed prop has the drawn id, the icon count is set through
                        // SetIconNum. The amount is then added to the player, with propId cast to
                        // an economic value type, and a reward popup opens.
                        if (!isNewAdd)
                        {
                            gui.SetIconNum(prop, propLeftCount);
                            PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)propId, propCount, 3, "阵营宝库抽奖获得");
                            Control.guiManager.OpenGUI(new GetPropMoneySpecialGUI(propId, propCount, 2f));
                        }
                    }
                    break;
                case -1:
                    text = S._("获取阵营抽奖失败!(错误码：-1)");
                    break;
                case -2:
                    text = S._("获取阵营抽奖服务器错误!(错误码：-2)");
                    break;
                case -3:
                    text = S._("今日抽奖次数已用完，请明日再来！");
                    break;
                case -4:
                    text = string.Format(S._("需求角色达到阵营平均等级({0}级)!"), needLevel);
                    break;
                case -5:
                    text = S._("阵营宝库为空!");
                    break;
                case -6:
                    text = S._("您的阵营荣誉值不足!");
                    break;
                case -7:
                    text = S._("您的背包空间不足!");
                    break;
                case -8:
                    text = string.Format(S._("需求忠诚等级{0}级!"), needFaithLevel);
                    break;
            }
            if (text != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, text, CommonText.textColors[7], false));
            }
        }
    }

    /// <summary>
    /// 阵营活动初始化
    /// </summary>
    public void HandleHordeActivityInit(bool isReq, Message reMsg = null)
    {
        if (isReq)
        {
            Message msg = new Message((short)MessageID.CS_CAMP_ACTIVITY_MSGID);
            msg.Send();
            msg = null;
            Debuger.Log("获取阵营活动初始化");
            MessageHandler.EnableSendingStatus((short)MessageID.SC_CAMP_ACTIVITY_MSGID);
        }
        else
        {
            if (reMsg == null)
            {
                return;
            }
            string text = null;
            int result = reMsg.GetShort();
            Debuger.Log("获取阵营活动初始化回复 result = " + result);
            switch (result)
            {
                case 0:
                    HordeMainGUI gui = (HordeMainGUI)Control.guiManager.FindGUI(HordeMainGUI._ID);
                    // The activity part parses the rest of the reply itself; when that part is not
                    // open, the body is left unread.
                    if (gui != null && gui.hordeActivityGUI != null)
                    {
                        gui.hordeActivityGUI.InitData(reMsg);
                    }
                    break;
                case -1:
                    text = S._("获取阵营活动初始化失败!(错误码：-1)");
                    break;
                case -2:
                    text = S._("获取阵营活动初始化服务器错误!(错误码：-2)");
                    break;
            }
            if (text != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, text, CommonText.textColors[7], false));
            }
        }
    }

    /// <summary>
    /// A bCamp of 0 means the player has not joined a camp, so each Open method shows a tip instead
    /// of a window.
    /// </summary>
    public void OpenHordeBusinessGUI(int iNPCid = -1)
    {
        if (PlayerManager.player.bCamp == 0)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("请先加入阵营！"), false));
        }
        else
        {
            // A positive NPC id opens that NPC's shop directly; otherwise a tip asks the player to
            // open the shop by hand, and the main camp window opens with argument 0.
            if (iNPCid > 0)
            {
                Control.guiManager.OpenGUI(new NPCBusinessGUI(iNPCid, S._("阵营商店")));
            }
            else
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("请手动打开阵营商店界面，进行查看。"), false));
                Control.guiManager.OpenGUI(new HordeMainGUI(0));
            }
        }
    }

    public void OpenHordeTreasureGUI()
    {
        if (PlayerManager.player.bCamp == 0)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("请先加入阵营！"), false));
        }
        else
        {
            Control.guiManager.OpenGUI(new HordeTreasureGUI());
        }
    }

    /// <summary>
    /// Opens the main camp window with argument 1, where OpenHordeBusinessGUI passes 0.
    /// </summary>
    public void OpenHordeActivityGUI()
    {
        if (PlayerManager.player.bCamp == 0)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("请先加入阵营！"), false));
        }
        else
        {
            Control.guiManager.OpenGUI(new HordeMainGUI(1));
        }
    }

    /// <summary>
    /// Returns the activeAward of the player's camp from the last init reply. It returns 0 when
    /// hordes is null, which happens before any reply and after Rest, or when no entry matches
    /// bCamp.
    /// </summary>
    public float GetHordeActiveAward()
    {
        if (hordes != null)
        {
            for (int i = 0; i < hordes.Length; i++)
            {
                if (PlayerManager.player.bCamp == hordes[i].id)
                {
                    return hordes[i].activeAward;
                }
            }
        }
        return 0f;
    }
}

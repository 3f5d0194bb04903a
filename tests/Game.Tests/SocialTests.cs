using System.Linq;
using UnityEngine;
using Xunit;

// Social jobs: chat, voice chat, friends, mail, feedback, team, guild, guild war, camp.
[Collection("client")]
public class SocialTests : System.IDisposable
{
	readonly ClientFixture c;

	public SocialTests(ClientFixture c)
	{
		this.c = c;
		c.EnterGame();
		Control.guiManager.CloseAllGUI();
		c.CloseTips();
	}

	public void Dispose()
	{
		Control.guiManager.CloseAllGUI();
		ChatMiniGUI.Instance.Reset(); // no voice line left under the HUD's chat lines, where they are tapped open
		c.CloseTips();
	}

	static Message Msg(int type, params object[] fields)
	{
		return ClientFixture.Msg(type, fields);
	}

	// Runs frames for 0.6 s: the HUD's blocks slide in a third of a second.
	void Settle()
	{
		for (int i = 0; i < 60; i++)
		{
			System.Threading.Thread.Sleep(10);
			c.Frames(1);
		}
	}

	// Types a line into the chat window's input (the on-screen keyboard) and presses its send button.
	void ChatSend(string tab, string text)
	{
		c.Click(tab);
		c.Click("输入消息");
		EngineHost.TypeText(text);
		EngineHost.Key(KeyCode.Return);
		c.Frames(2);
		c.Click("发送");
	}

	// The HUD's chat lines open the chat window; a line sent on the world channel comes back and shows.
	[Fact]
	public void ChatSendsALineOnTheWorldChannel()
	{
		c.ClickHud(300, 590); // the chat lines under the HUD
		ChatSend("世界", "hello all");
		Message m = c.Expect(3003);
		Assert.Equal((short)ChatMessageChannel.EMSGTYPE_WORLD, m.GetShort());
		m.GetLong();
		m.GetString();
		Assert.Equal("hello all", m.GetString());
		c.Reply(Msg(Protocol.CHAT_CONTENT, (short)0, (short)ChatMessageChannel.EMSGTYPE_WORLD, 0L, "", 7L, 0, "hello all"));
		Assert.True(c.Drawn("hello all"));
		Assert.True(c.Drawn("输入消息"));
	}

	// A name tapped in a chat line opens the player menu; its 添加好友 asks to add that player as a friend.
	[Fact]
	public void ChatNameMenuAddsTheSenderAsFriend()
	{
		c.Reply(Msg(Protocol.CHAT_MSG, (short)ChatMessageChannel.EMSGTYPE_WORLD, 7L, 9L, "Buddy", (byte)1, 0, "hi there"));
		c.ClickHud(300, 590); // the chat lines under the HUD
		c.Click("综合"); // the window keeps the tab an earlier line was sent on
		c.Click("[Buddy]");
		Assert.True(c.Drawn("聊天") && c.Drawn("黑名单"));
		c.Click("添加好友");
		Message m = c.Expect(MessageID.ADDSOCIALBODY);
		Assert.Equal(("Buddy", 9, (byte)SocialType.Friend), (m.GetString(), m.GetInt(), m.GetByte()));
		c.Reply(Msg(Protocol.FRIEND_ADD, (short)0, (byte)SocialType.Friend, (byte)1, 9, "Buddy", (short)12, "Town", (byte)1, (short)0, 3000, (short)0));
		Assert.True(c.Drawn("添加成功!"));
		SocialManager.Reset();
	}

	// A refused line shows the server's reason and comes back into the input line to be sent again.
	[Theory]
	[InlineData(-4, "您当前没有队伍")]
	[InlineData(-100, "您发送消息过于频繁")]
	[InlineData(-103, "您已被禁言")]
	public void ChatRefusedLineShowsReasonAndIsKept(short result, string tip)
	{
		c.ClickHud(300, 590); // the chat lines under the HUD
		ChatSend("队伍", "team up");
		c.Expect(3003);
		c.Reply(Msg(Protocol.CHAT_CONTENT, result, (short)ChatMessageChannel.EMSGTYPE_TEAM, 0L, "", 7L, 0, "team up"));
		Assert.True(c.Drawn(tip));
		Assert.True(c.Drawn("team up"));
		Assert.False(ChatSystemManager.IsSendingMessage);
		ChatMainGUI.Instance.InputContent = string.Empty;
	}

	// 系统设置 tops the column over the HUD's menu button, unfolded; its 联系客服 opens the feedback window;
	// the typed suggestion goes to the GM and the thanks show.
	[Fact]
	public void FeedbackSendsASuggestion()
	{
		c.ClickHud(1166, 416, true);
		c.Click("联系客服");
		c.Click("游戏建议");
		c.Click("内容");
		EngineHost.TypeText("the map lags");
		c.Frames(2);
		c.Click("发送");
		Message m = c.Expect(MessageType.FEEDBACK_REQ);
		Assert.Equal((short)EnumManager.FEEDBACK_TYPE.FEEDBACK_SUGGESTION, m.GetShort());
		Assert.Equal("the map lags", m.GetString());
		c.Reply(Msg(Protocol.FEEDBACK_SEND_REQ, (short)0, (short)EnumManager.FEEDBACK_TYPE.FEEDBACK_SUGGESTION));
		Assert.True(c.Drawn("您的问题已提交成功"));
	}

	// The HUD's task/team block, slid out by its button, on its 组队 tab: the create-team button asks for a
	// team; the team the server sends shows there.
	[Fact]
	public void TeamCreatedShowsOnTheHud()
	{
		c.ClickHud(8, 247);
		c.ClickHud(148, 176); // 组队
		c.ClickHud(3, 225);
		Assert.Equal(-1, c.Expect(2021).GetInt());
		c.Reply(Msg(Protocol.TEAM_CREATE, (short)0),
			Msg(Protocol.TEAM_LIST, (short)0, "", 0, "", 9, TeamManager.FIELD_TEAM, 7, (short)1, 7, "Hero", (byte)10, 1, 100, 500, 100, (byte)0, (short)1));
		for (int i = 0; i < 60 && !c.Drawn("LV10 Hero"); i++)
		{
			System.Threading.Thread.Sleep(25);
			c.Frames(1);
		}
		Assert.True(c.Drawn("LV10 Hero"));
		c.Click("任务"); // the block as it was: the task tab, slid in
		c.ClickHud(294, 247);
	}

	// A failed leader change shows its tip.
	[Fact]
	public void TeamLeaderChangeRefusedShowsTip()
	{
		c.Reply(Msg(Protocol.TEAM_SET_LEADER, (short)-1));
		Assert.True(c.Drawn("转移队长失败"));
	}

	// An accepted task whose step leads to the camp choice (guide 113), tapped in the HUD's task block, opens
	// the choice; it joins the chosen camp and asks for the camp's data.
	[Fact]
	public void CampChoiceJoinsTheCamp()
	{
		byte camp = PlayerManager.player.bCamp;
		Settle(); // the HUD's own slides after the entry
		c.Reply(Msg(Protocol.TASK_INIT, (short)0, (short)5, (short)0, (short)5, (short)0, (short)100, (short)0, (short)1,
			302, "阵营抉择", (byte)1, (byte)1, (byte)0, (byte)1, 1, (byte)0, (short)1, (short)99, (short)-1, -1, (short)1, (short)0, "", (short)0,
			(short)0, (short)1, (short)2, (byte)0, "113,0", "选择阵营", (short)0, "1", (short)0, "0", (short)0));
		Settle(); // the new task slides the task block out
		c.Click("阵营抉择");
		c.Click("加入我们");
		Assert.Equal(2, c.Expect(MessageID.CS_JOIN_CAMP_MSGID).GetShort());
		c.Reply(Msg(Protocol.HORDE_JOIN, (short)0, (short)2));
		Assert.Equal(2, PlayerManager.player.bCamp);
		Assert.True(c.Drawn("成功加入"));
		Assert.Null(Control.guiManager.FindGUI(HordeChooseGUI._ID));
		c.Expect(MessageID.CS_GET_CAMPINFO_MSGID);
		c.Reply(Msg(Protocol.HORDE_INIT, (short)0, "", 0, (short)0, 0, (short)0));
		PlayerManager.player.bCamp = camp;
		c.ClickHud(294, 247); // the task block slid in again
		Control.taskManager.tasks.Remove(302);
	}

	// Without a guild the HUD menu's guild button opens the guild ranks; applying to a guild of the player's camp marks it applied.
	[Fact]
	public void GuildApplyFromTheRanks()
	{
		byte camp = PlayerManager.player.bCamp;
		var level = PlayerManager.player.iLevel;
		PlayerManager.player.bCamp = 1;
		PlayerManager.player.iLevel = 20;
		c.ClickHud(976, 512, true);
		c.Expect(MessageID.GetGuildsRanksReq);
		c.Reply(Msg(Protocol.GUILD_RANK, (short)0, (short)1, 41L, "Iron Wolves", (short)3, (short)30, (short)12, 9000, (byte)0, (short)0));
		Assert.True(c.Drawn("Iron Wolves"));
		c.Click("申请");
		Assert.Equal(41L, c.Expect(MessageID.ApplyJoinGuildReq).GetLong());
		c.Reply(Msg(Protocol.GUILD_APPLY, (short)0, 41L, PlayerManager.player.id, "Hero"));
		Assert.True(c.Drawn("已申请") && c.Drawn("加入申请已提交"));
		PlayerManager.player.bCamp = camp;
		PlayerManager.player.iLevel = level;
	}

	// A voice line from a team mate shows in the chat window with its length and plays when clicked.
	[Fact]
	public void VoiceLineShowsAndPlays()
	{
		c.ClickHud(300, 590); // the chat lines under the HUD
		c.Click("综合");
		byte[] clip = new byte[1000];
		clip[0] = 1;
		c.Reply(Msg(Protocol.CHAT_VOICE_MSG, (short)ChatMessageChannel.EMSGTYPE_TEAM, 7L, 9L, "Mate", (byte)1, 0, 1, 8000, 8000, clip));
		c.Click("1.0s");
		Assert.Equal(8000, ViewBlock.playing_voice_data.data.Length);
		Assert.True(ViewBlock.playing_voice_data.data[0] > 0);
	}

	// From the HUD's friends button, friend Buddy's 私聊 opens a private chat; the voice button held for 2.5 s
	// records (the microphone's quiet room) and, let go, sends the clip cut to whole seconds (3090), whole in its message.
	[Fact]
	public void VoiceLineRecordsAndSends()
	{
		bool voice = ChatSystemManager.EnableVoiceChat;
		c.EnterGame();
		c.Reply(Msg(Protocol.CHAT_INIT, (short)0, (short)0, (byte)1, -1));
		c.ClickHud(976, 602);
		c.Expect(3210);
		c.Reply(Msg(13210, (short)0, (byte)0, (byte)0, (byte)3));
		c.Expect(3206);
		c.Reply(Msg(13206, (short)0, (byte)1, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)1, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0));
		c.Expect(3204);
		c.Reply(Msg(13204, (short)0, (byte)0, (byte)1, (short)1, (byte)1, 9, "Buddy", (short)12, "Town", (byte)1, (short)0, 3000, (short)5, (byte)0, (short)0, (short)0, (byte)1));
		Assert.True(c.Drawn("Buddy"));
		EngineHost.Click(840, 200);
		c.Frames(10);
		Assert.True(c.Drawn("@Buddy:"));
		Rect button = GUIHost.LastRepaint.FindLast(d => d.Kind == "repeatbutton").Rect;
		EngineHost.Press(button.center.x, button.center.y);
		c.Wait(2.5f);
		Assert.True(c.Drawn("7s"));
		EngineHost.Release();
		c.Frames(2);
		Assert.False(c.Drawn("7s"));
		Message m = c.Expect(3090);
		Assert.Equal((short)ChatMessageChannel.EMSGTYPE_PRIVATE, m.GetShort());
		Assert.Equal(9L, m.GetLong());
		Assert.Equal("Buddy", m.GetString());
		int id = m.GetInt();
		Assert.Equal(new[] { 1, 8000, 24000 }, new[] { m.GetInt(), m.GetInt(), m.GetInt() });
		Assert.Equal(3000, m.GetArray().Length);
		Assert.Throws<System.IO.EndOfStreamException>(() => m.GetByte());
		c.Reply(Msg(Protocol.CHAT_VOICE, (short)0, (short)ChatMessageChannel.EMSGTYPE_PRIVATE, 9L, "Buddy", 7L, 0, id));
		Assert.True(c.Drawn("3.0s"));
		ChatRoomGUI.Instance.RemoveChatMember(9);
		c.Reply(Msg(Protocol.CHAT_INIT, (short)0, (short)0, (byte)(voice ? 1 : 0), -1));
	}
}

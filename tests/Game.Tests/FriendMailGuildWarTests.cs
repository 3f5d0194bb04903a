using Xunit;

// Social jobs: friends, mail, guild war.
[Collection("client")]
public class FriendMailGuildWarTests : System.IDisposable
{
	readonly ClientFixture c;

	public FriendMailGuildWarTests(ClientFixture c)
	{
		this.c = c;
		c.EnterGame();
		Control.guiManager.CloseAllGUI();
		c.CloseTips();
	}

	public void Dispose()
	{
		Control.guiManager.CloseAllGUI();
		c.Frames(3); // a window closes a frame
		c.CloseTips();
	}

	static Message Msg(int type, params object[] fields)
	{
		return ClientFixture.Msg(type, fields);
	}

	// Opens the social window by the HUD's friends button and answers the treasure and count requests it sends.
	void OpenSocial(byte friends)
	{
		c.ClickHud(976, 602);
		c.Expect(MessageID.INITPRECIOUS);
		c.Reply(Msg(Protocol.FRIEND_GIVE_PRAY_INIT, (short)0, (byte)0, (byte)0, (byte)3));
		c.Expect(MessageID.REQSOCIALCOUNT);
		c.Reply(Msg(Protocol.FRIEND_COUNT, (short)0, friends, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, friends, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0));
	}

	// The HUD's friends button opens the friend list, paged from the server; blessing a friend marks it blessed.
	[Fact]
	public void FriendListAndBlessing()
	{
		OpenSocial(1);
		Message m = c.Expect(MessageID.REQSOCIALBODYLIST);
		Assert.Equal(new byte[] { 0, 6, (byte)SocialType.Friend }, new[] { m.GetByte(), m.GetByte(), m.GetByte() });
		c.Reply(Msg(Protocol.FRIEND_LIST, (short)0, (byte)0, (byte)SocialType.Friend, (short)1,
			(byte)1, 9, "Buddy", (short)12, "Town", (byte)1, (short)0, 3000, (short)5, (byte)0, (short)0, (short)0, (byte)1));
		Assert.True(c.Drawn("Buddy") && c.Drawn("1/1"));
		c.Click("祝福");
		Assert.Equal(9, c.Expect(MessageID.SENDBLESSING).GetInt());
		c.Reply(Msg(Protocol.FRIEND_GIVE_PRAY, (short)0, (short)0, (int)PlayerManager.player.id, 9));
		Assert.True(c.Drawn("祝福成功") && c.Drawn("已祝福"));
		SocialManager.Reset();
	}

	// The social window's mail tab lists the new mail; opening one shows its content, and its attachment goes into the player's purse.
	[Fact]
	public void MailAttachmentCollected()
	{
		int silver = PlayerManager.player.iYinBi;
		OpenSocial(0);
		c.Click("邮件");
		Assert.Equal(0, c.Expect(MessageType.MAIL_LIST_REQ).GetByte());
		c.Reply(Msg(Protocol.MAIL_LIST, (short)0, (byte)0, (short)1, (byte)0, 77L, "Mate", "Gift", (byte)0, (byte)1, 1000, 3600));
		Assert.True(c.Drawn("主题:Gift") && c.Drawn("来自:Mate"));
		UnityEngine.EngineHost.Click(620, 200);
		c.Frames(3);
		Assert.Equal(77L, c.Expect(MessageType.MAIL_CONTENT_REQ).GetLong());
		c.Reply(Msg(Protocol.MAIL, (short)0, 77L, 8, "  Here you go", (short)1,
			(byte)1, (int)EnumManager.EnumEconomicValue.YinBi, 500, "银币", "", (byte)1, (short)1, "", (byte)0));
		Assert.True(c.Drawn("Here you go"));
		c.Click("收取");
		Assert.Equal(77L, c.Expect(MessageType.MAIL_PICK_ATTACHMENT_REQ).GetLong());
		c.Reply(Msg(Protocol.MAIL_PRIZE, (short)0, 77L, (short)1, (byte)EnumManager.EnumEconomicValue.YinBi, 500));
		Assert.True(c.Drawn("提取附件成功") && c.Drawn("已收取"));
		Assert.Equal(silver + 500, PlayerManager.player.iYinBi);
		Assert.Empty(MailManager.NewMailList);
		MailManager.Reset();
		PlayerManager.player.iYinBi = silver;
	}

	// Puts the player in guild 41 through the guild replies, opens the guild window by the HUD menu's guild button and its 活动 tab, the
	// guild war's bracket (41 against 42, bets open) and its bet window with guild 42 chosen.
	void OpenGuildBet()
	{
		PlayerManager.player.bCamp = 1; // the guild button opens at level 20, for a player of a camp
		PlayerManager.player.iLevel = 20;
		c.Reply(Msg(Protocol.GUILD_BASE_INFO, (short)0, (short)20, (byte)0, 0, (byte)0, 0f, (short)20, (byte)7, (byte)0, 0, "",
			(short)1, (byte)GuildDutyType.HuiZhang, "会长", "", (byte)1, (byte)EnumManager.EnumEconomicValue.JinBi, 1.5f, 0.5f, (short)1, (short)1, 100));
		c.Reply(Msg(Protocol.GUILD_INIT, (short)0, 41L, "Iron Wolves", (byte)1, 7, "Hero", (short)3, 0, (short)30, (short)12, 0, 100, 0, 0, 9000, "",
			(short)1, (short)0, (short)0, (short)7, (short)0, 0, "", "", (byte)0, (byte)0, 0, 0, 0, (short)0, (byte)0, (byte)GuildDutyType.HuiZhang, 10));
		c.Expect(MessageID.GetGuildActivitiesDataReq);
		c.Reply(Msg(Protocol.GUILD_ACTIVITY_TYPE, (short)0, (short)1, (int)GuildActivityType.Arena, "龙虎战", "", (short)1, (byte)0, "20:00", "Guild war", "", (byte)1, (short)0));
		c.ClickHud(976, 512, true);
		c.Click("活动");
		Assert.True(c.Drawn("Guild war"));
		c.Click("查看");
		c.Expect(MessageID.GetGuildMatchInfoReq);
		c.Reply(Msg(Protocol.GUILD_MATCH_INFO, (short)0, (byte)MatchState.Biding, (byte)2, (short)2, 41L, "Iron Wolves", 9000, 7, "Hero", (byte)1,
			42L, "Red Hawks", 8000, 8, "Hawk", (byte)2, (short)3, -1L, (byte)0, 41L, (byte)0, 42L, (byte)0, -1L, 0, (byte)0));
		Assert.True(c.Drawn("Red Hawks"));
		c.Click("竞猜");
		c.Click("Red Hawks");
		c.Click("确定竞猜");
		Message m = c.Expect(MessageID.BetGuildMatchReq);
		Assert.Equal(42L, m.GetLong());
		Assert.Equal(100, m.GetInt());
	}

	// In a guild, the guild window's 活动 tab lists the guild war; its bracket takes a bet on a guild, paid in gold.
	[Fact]
	public void GuildWarBetOnTheBracket()
	{
		int gold = PlayerManager.player.iJinBi;
		byte camp = PlayerManager.player.bCamp;
		var level = PlayerManager.player.iLevel;
		OpenGuildBet();
		c.Reply(Msg(Protocol.GUILD_MATCH_BET, (short)0, 42L, 100));
		Assert.True(c.Drawn("竞猜成功") && c.Drawn("已竞猜"));
		Assert.Equal(gold - 100, PlayerManager.player.iJinBi);
		PlayerManager.player.iJinBi = gold;
		PlayerManager.player.bCamp = camp;
		PlayerManager.player.iLevel = level;
		GuildManager.Reset();
	}

	// A refused bet shows the server's reason, takes no gold and leaves the bet to be placed again.
	[Theory]
	[InlineData(-3, "尚未进入竞猜阶段")]
	[InlineData(-4, "您已参与竞猜")]
	[InlineData(-5, "您的资金不足")]
	public void GuildWarBetRefused(short result, string tip)
	{
		int gold = PlayerManager.player.iJinBi;
		byte camp = PlayerManager.player.bCamp;
		var level = PlayerManager.player.iLevel;
		OpenGuildBet();
		c.Reply(Msg(Protocol.GUILD_MATCH_BET, result));
		Assert.True(c.Drawn(tip) && c.Drawn("确定竞猜"));
		Assert.Equal(gold, PlayerManager.player.iJinBi);
		PlayerManager.player.bCamp = camp;
		PlayerManager.player.iLevel = level;
		GuildManager.Reset();
	}
}

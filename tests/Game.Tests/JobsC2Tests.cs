using Xunit;

// Social jobs left by group C (JOBS.md §2.D): friends, mail, guild war.
[Collection("client")]
public class JobsC2Tests : System.IDisposable
{
	readonly ClientFixture c;

	public JobsC2Tests(ClientFixture c)
	{
		this.c = c;
		c.EnterGame();
		Control.guiManager.CloseAllGUI();
		c.CloseTips();
	}

	public void Dispose()
	{
		Control.guiManager.CloseAllGUI();
		c.CloseTips();
	}

	static Message Msg(int type, params object[] fields)
	{
		return ClientFixture.Msg(type, fields);
	}

	// Opens the social window from the HUD and answers the treasure and count requests it sends.
	void OpenSocial(byte friends)
	{
		Control.fightGUI.GUIEvent(13);
		c.Expect(MessageID.INITPRECIOUS);
		c.Reply(Msg(Protocol.FRIEND_GIVE_PRAY_INIT, (short)0, (byte)0, (byte)0, (byte)3));
		c.Expect(MessageID.REQSOCIALCOUNT);
		c.Reply(Msg(Protocol.FRIEND_COUNT, (short)0, friends, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, friends, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0));
	}

	// Job 30: the HUD's friends button opens the friend list, paged from the server; blessing a friend marks it blessed.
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
		c.Reply(Msg(Protocol.FRIEND_GIVE_PRAY, (short)0, (short)0, PlayerManager.player.id, 9));
		Assert.True(c.Drawn("祝福成功") && c.Drawn("已祝福"));
		SocialManager.Reset();
	}
}

/*
 * Checks the client's message layer through the shared ClientFixture. It covers how Message fields
 * round-trip, how frames are cut from bytes that arrive split or joined, how a reply reaches the
 * manager that asked for it, and when a dropped connection at login shows a tip.
 */
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

[Collection("client")]
public class NetworkTests
{
	readonly ClientFixture c;

	public NetworkTests(ClientFixture c)
	{
		this.c = c;
		// Tips left by earlier tests would otherwise count as drawn.
		c.CloseTips();
	}

	[Fact]
	public void MessageReadsBackEveryFieldInOrder()
	{
		var m = new Message(1234);
		m.PutByte(255);
		m.PutShort(-2);
		m.PutInt(-3);
		m.PutLong(-4L);
		m.PutFloat(1.5f);
		m.PutString("名字 x");
		m.PutArray(new byte[] { 1, 2, 3 });
		// The copy and the bytes parsed back must both read the same, so ToBytes has to carry the
		// type as well as every field.
		foreach (Message r in new[] { m.Clone(), Message.ReadFrom(new BinaryReader(new MemoryStream(m.ToBytes()))) })
		{
			Assert.Equal(1234, r.GetTypes());
			// The byte 255 read back as signed gives -1.
			Assert.Equal(-1, r.GetSByte());
			Assert.Equal(-2, r.GetShort());
			Assert.Equal(-3, r.GetInt());
			Assert.Equal(-4L, r.GetLong());
			Assert.Equal(1.5f, r.GetFloat());
			Assert.Equal("名字 x", r.GetString());
			Assert.Equal(new byte[] { 1, 2, 3 }, r.GetArray());
		}
	}

	[Fact]
	public void FramesArriveWholeHowTheBytesAreSplit()
	{
		byte[] first = ClientFixture.Msg(Protocol.ROLE_RANDOM, (short)-1).ToBytes();
		byte[] both = ClientFixture.Msg(Protocol.ROLE_RANDOM, (short)-2).ToBytes().Concat(first).ToArray();
		// A frame cut after three bytes, with a pause between the writes, must still be handled as
		// exactly one message.
		c.Server.Write(first.Take(3).ToArray());
		Thread.Sleep(50);
		c.Server.Write(first.Skip(3).ToArray());
		c.Handle(1);
		Assert.True(c.Drawn("（错误码：-1）"));
		c.CloseTips();
		// Two frames in one write must yield two messages, in order.
		c.Server.Write(both);
		c.Handle(2);
		Assert.True(c.Drawn("（错误码：-2）") && c.Drawn("（错误码：-1）"));
	}

	[Fact]
	public void ReplyReachesItsManager()
	{
		Control.playerManager.RandomNickname(true, 1, null);
		Message req = c.Expect((int)OP.RandomNickname);
		Assert.Equal(1, req.GetByte());
		Assert.Equal(Config.language, req.GetString());
		c.Reply(ClientFixture.Msg(Protocol.ROLE_RANDOM, (short)-2));
		Assert.True(c.Drawn("随机获取昵称，服务器错误！"));
		// Once answered, the request is no longer counted as pending.
		Assert.Equal(0, MessageHandler.isHaveReq());
	}

	[Theory]
	[InlineData(true, true)]
	[InlineData(false, false)]
	public void LostConnectionAtLoginShowsTipOnlyOnSocketError(bool reset, bool tip)
	{
		c.ToLogin();
		// Only a reset (true) brings up the closed-server tip, while a plain close shows none.
		c.Server.Drop(reset);
		c.Handle(1);
		Assert.False(Control.netManager.GetConnectStatus());
		Assert.Equal(tip, c.Drawn("游戏服务器处于关闭状态！"));
		Control.guiManager.CloseGUI((int)GUIType.SHOWINFO);
		// Reconnects so later tests in the collection have a server again.
		c.Connect();
	}
}

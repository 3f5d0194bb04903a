using System;
using System.IO;
using UnityEngine;
using Xunit;

[Collection("client")]
public class JobsD3Tests
{
	readonly ClientFixture c;

	public JobsD3Tests(ClientFixture c)
	{
		this.c = c;
		c.CloseTips();
		c.EnterGame();
	}

	[Fact]
	public void Scratch()
	{
		var err = new StringWriter();
		var old = Console.Error;
		Console.SetError(err);
		c.Reply(ClientFixture.Msg(Protocol.SKILL_GET_SKILL_LIST, (short)0, (short)2, "普攻", "", 100, (short)1, 100, (short)1, "", 0, 1000, (short)0, -1, "", (byte)1, (short)0, (short)0, 0f, 0f, 0f, 0,
			"裂地斩", "", 200, (short)1, 200, (short)1, "", 10, 5000, (short)0, -1, "", (byte)1, (short)0, (short)0, 0f, 0f, 0f, 0));
		Control.heroSoulManager.Init(true);
		c.Expect(MessageID.HERO_SOUL_INIT_REQ);
		c.Reply(ClientFixture.Msg(Protocol.HERO_SOUL_INIT, (short)0, 12, 1, 1, 10, 20, 10, 20,
			(short)1, (byte)1, (short)1, (byte)0, -1, (short)0, (short)5, "", "", (short)0));
		Assert.True(c.Drawn("裂地斩"));
		Control.heroSoulManager.Reset();
		Control.guiManager.CloseAllGUI();
		c.Frames(5);
		Console.SetError(old);
		Assert.True(err.ToString() == "", err.ToString());
	}
}

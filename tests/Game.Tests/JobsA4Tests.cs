using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Job 15: NPC talk and story.
[Collection("client")]
public class JobsA4Tests
{
	readonly ClientFixture c;

	public JobsA4Tests(ClientFixture c)
	{
		this.c = c;
		c.CloseTips();
	}

	// The push stubs/GameServer/world.txt sends after REQUEST (its hex: field), as the fake server's message.
	public static Message WorldPush(int request)
	{
		string script = Path.Combine(AppContext.BaseDirectory, "../../../../../stubs/GameServer/world.txt");
		string line = File.ReadLines(script).First(l => l.StartsWith("after " + request + " push ") && l.Contains(" hex:"));
		string[] words = line.Split(' ');
		var m = new Message(short.Parse(words[3]));
		foreach (byte b in Convert.FromHexString(words[4].Substring(4)))
			m.PutByte(b);
		return m;
	}

	// A talk task (guide "1,100101,9001") and the town's frame sync, which bears NPC 100101 beside the player:
	// tapping the NPC's body (under its name) plays story 9001 in GameStoryGUI; the last tap reports the talk
	// (1422), and the server's sync of the finished event hands in the task.
	[Fact]
	public void Job15NpcTalkTaskPlaysStoryAndReportsTalk()
	{
		c.EnterGame();
		c.Reply(ClientFixture.Msg(Protocol.TASK_INIT, (short)0, (short)5, (short)0, (short)5, (short)0, (short)100, (short)0, (short)1,
			302, "村长的嘱托", (byte)1, (byte)1, (byte)0, (byte)1, 2, (byte)0, (short)1, (short)99, (short)-1, -1, (short)1, (short)0, "", (short)0,
			(short)0, (short)1, (short)1, (byte)1, "1,100101,9001", "与村长对话", (short)0, "1", (short)0, "0", (short)0));
		c.Reply(WorldPush(MessageID.GetSceneReqMessageID));
		for (int i = 0; i < 100 && !GUIHost.LastRepaint.Any(d => d.Text == "村长"); i++)
			c.Frames(1);
		Rect name = GUIHost.LastRepaint.Last(d => d.Text == "村长").Rect;
		EngineHost.Click(name.center.x, name.yMax + 30);
		c.Frames(3);
		Assert.True(c.Drawn("Hero，村外的狼群又来了，拜托你去看看。"));
		c.Click("点击继续");
		Assert.True(c.Drawn("交给我吧。"));
		c.Click("点击继续");
		Message m = c.Expect(1422);
		Assert.Equal(new[] { 302, 1, 1 }, new[] { m.GetInt(), m.GetByte(), m.GetByte() });
		Assert.Null(Control.guiManager.FindGUI(61));
		c.Reply(ClientFixture.Msg(Protocol.TASK_STATUS, (short)0), ClientFixture.Msg(Protocol.TASK_STATUS_SYNC, (short)0, 302, (short)1, (byte)1, (byte)2, ""));
		Assert.Equal(302, c.Expect(1424).GetInt());
		c.Reply(ClientFixture.Msg(Protocol.TASK_COMPLETE, (short)0, 302, (byte)0, (short)0));
		// The HUD swallows taps for 0.5 s after a talk closes: let that pass for the tests that follow.
		for (int i = 0; GameStoryGUI.isJustCloseNPCTalkGUI && i < 100; i++)
		{
			System.Threading.Thread.Sleep(10);
			c.Frames(1);
		}
	}
}

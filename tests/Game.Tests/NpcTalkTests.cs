using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// NPC talk and story.
[Collection("client")]
public class NpcTalkTests
{
	readonly ClientFixture c;

	public NpcTalkTests(ClientFixture c)
	{
		this.c = c;
		c.CloseTips();
	}

	// The pushes stubs/GameServer/world.txt sends after REQUEST (a type, or TYPE:HEX), built from its fields as the stand-in builds them.
	public static Message[] WorldPushes(object request)
	{
		string script = Path.Combine(AppContext.BaseDirectory, "../../../../../stubs/GameServer/world.txt");
		return File.ReadLines(script).Where(l => l.StartsWith("after " + request + " push ")).Select(l =>
		{
			string[] words = l.Split(' ');
			var m = new Message(short.Parse(words[3]));
			foreach (string w in words.Skip(4))
			{
				string v = w.Substring(w.IndexOf(':') + 1);
				switch (w.Substring(0, w.IndexOf(':')))
				{
					case "b": m.PutByte(byte.Parse(v)); break;
					case "s": m.PutShort(short.Parse(v)); break;
					case "i": m.PutInt(int.Parse(v)); break;
					case "l": m.PutLong(long.Parse(v)); break;
					case "f": m.PutFloat(float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)); break;
					case "str": m.PutString(v.Replace("\"", "")); break;
					case "hex": foreach (byte b in Convert.FromHexString(v)) m.PutByte(b); break;
				}
			}
			return m;
		}).ToArray();
	}

	// A talk task (guide "1,100101,9001") and the town's frame sync, which bears NPC 100101 beside the player:
	// tapping the NPC's body (under its name) plays story 9001 in GameStoryGUI; the last tap reports the talk
	// (1422), and the server's sync of the finished event hands in the task.
	[Fact]
	public void NpcTalkTaskPlaysStoryAndReportsTalk()
	{
		c.EnterGame();
		c.Reply(ClientFixture.Msg(Protocol.TASK_INIT, (short)0, (short)5, (short)0, (short)5, (short)0, (short)100, (short)0, (short)1,
			302, "村长的嘱托", (byte)1, (byte)1, (byte)0, (byte)1, 2, (byte)0, (short)1, (short)99, (short)-1, -1, (short)1, (short)0, "", (short)0,
			(short)0, (short)1, (short)1, (byte)1, "1,100101,9001", "与村长对话", (short)0, "1", (short)0, "0", (short)0));
		c.Reply(WorldPushes(MessageID.GetSceneReqMessageID));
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

// The one client every test shares (its state is global): put [Collection("client")] on the class and take
// ClientFixture c in the constructor. The fixture boots Control as Player does, runs frames until the login
// screen (install done, UserLoginGUI open) and connects the client to c.Server (FakeServer, 127.0.0.1): it
// answers the time sync (501 -> 10501) and turns down the server selection that follows (500 -> 10500 -1)
// so no request is pending, and closes the tip that shows. Application.Quit (QuitGame) ends the test
// process: avoid it.
//   c.Expect(type)            runs frames until the client sent a request of that type; returns it, read
//                             position at its first field; requests received before it are dropped
//   c.Reply(msgs)             sends replies (or unprompted pushes) and runs the frames that handle them
//   ClientFixture.Msg(type, fields...)  a Message with fields put by their C# type: byte, short, int, long,
//                             float, string, byte[] (PutArray)
//   c.Wait(seconds, done)     runs frames for that much game time, or until done() (optional)
//   c.Frames(n), c.Drawn(text), c.Click(text)   run frames; the last Repaint drew text; click the
//                             last-drawn control with exactly that text (else containing it) and run
//                             the frames the click takes
//   c.ClickAt(x, y)           clicks a screen point (a picture button's rect centre) and runs the frames the click takes
//   c.Touch(x, y)             a finger's tap at a screen point (a button read by touches, as the HUD's skill buttons)
//   c.ClickHud(x, y, menu)    clicks the HUD's button drawn with its rect's top-left at x,y once the HUD's rows stand
//                             still, the HUD's menu (button 1166,596) unfolded (menu) or folded first by its button
//   c.Server.Write(bytes), c.Server.Drop(reset), c.Handle(n)   raw bytes; close the connection;
//                             wait until n items reached the client's MessageQueue and run them
//   c.Type(field, text)       clicks the field drawn with that text, types text, Return
//   c.CloseTips()             closes the tips (TipsInfoGUI) still showing; call it in the test class's
//                             constructor when a test looks for tip text, so an earlier test's tip won't do
//   c.Connect()               connects again (after a test dropped the connection)
//   c.ToLogin()               to the connected login screen with only a fresh login window: from anywhere
//                             else into the game and kicked out first (c.Kicked(), as a kicked-out player goes)
//   c.CloseAll()              closes every window (one a frame) and the tips
//   c.EnterGame()             into the game the way a user selects a role, if not in it yet (in it: closes its windows):
//                             login reply 10101 listing c.Server, connect, select server 0 (select-role scene), role list with role 7
//                             "Hero" (level 10, Warrior), "开始", game init 10604 (scene 1001, diamonds 100,
//                             gold 1000, silver 5000, stamina 50/100, move speed 6000, fashion 3001 worn
//                             at position 1; worn: the worn equipment's fields in place of none, as
//                             EquipmentManager.InitDressEquipment reads them), scene login 12000 into town 1001
//                             ("Town"), then the transfer ack and the magic-weapon skill list the first
//                             born waits on; returns in STATUS_GAMELOOP with FightGUI's HUD and no
//                             request pending.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

[CollectionDefinition("client")]
public class ClientCollection : ICollectionFixture<ClientFixture>
{
}

public class ClientFixture
{
	public readonly FakeServer Server = new FakeServer();

	public ClientFixture()
	{
		EngineHost.DataPath = Path.Combine(AppContext.BaseDirectory, "PlayerData");
		if (Directory.Exists(EngineHost.DataPath))
			Directory.Delete(EngineHost.DataPath, true);
		var build = DeviceInterface.GetSDDir() + "/quabevel/moling/client/build.dat";
		if (File.Exists(build))
			File.Delete(build); // unpack this build's install package again
		new GameObject("Control").AddComponent<Control>();
		var clock = Stopwatch.StartNew();
		while (Control.gameStatus != Control.STATUS_LOGO && Control.gameStatus != Control.STATUS_LOGIN)
		{
			Assert.True(clock.Elapsed.TotalSeconds < 60, "client stuck at status " + Control.gameStatus);
			EngineHost.Frame();
		}
		EngineHost.Click(640, 360); // the logo's 点击屏幕继续 covers the screen: a tap opens the login window
		Until(() => Control.gameStatus != Control.STATUS_LOGO);
		Connect();
	}

	public void Connect()
	{
		Control.netManager.ConnectServer("127.0.0.1", Server.Port);
		Expect(MessageHandler.C2S_TIME_SYN);
		Reply(Msg(MessageHandler.S2C_TIME_SYN, (short)0, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()));
		Expect(MessageHandler.C2S_SELECT_SERVER);
		Reply(Msg(MessageHandler.S2C_SELECT_SERVER, (short)-1));
		CloseTips();
	}

	public void EnterGame(params object[] worn)
	{
		if (Control.gameStatus == Control.STATUS_GAMELOOP)
		{
			CloseAll();
			return;
		}
		Reply(Msg(MessageHandler.S2C_LOGIN, (short)0, 1, (short)0, (short)1, 1, "Local", "127.0.0.1", (short)Server.Port, (byte)0, (byte)0, "", "", "", 0));
		Control.netManager.ConnectServer("127.0.0.1", Server.Port);
		Expect(MessageHandler.C2S_TIME_SYN);
		Reply(Msg(MessageHandler.S2C_TIME_SYN, (short)0, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()));
		Expect(MessageHandler.C2S_SELECT_SERVER);
		Reply(Msg(MessageHandler.S2C_SELECT_SERVER, (short)0, "SelectRole", 0f, 0f, 0f, 0f, 0f, 1f, 0f));
		Expect(MessageHandler.C2S_CHANNEL_SERVER);
		Reply(Msg(MessageHandler.S2C_CHANNEL_SERVER, (short)0, "http://127.0.0.1/"));
		Expect((int)OP.InitRoleList);
		Reply(Msg(Protocol.ROLE_INIT, (short)0, 7, (byte)3, (short)1, 1, (byte)0, "Warrior", "", "", "js_zhanshi", "", "", "", "", "", "", "", "", "", "", "0,0,0", "0,0,1",
			(short)1, 7, "Hero", (short)10, 1, (short)0, (short)0, (short)0));
		Until(() => !NetworkReqGUI.isShow);
		Click("开始");
		Expect((int)OP.InitGame);
		Reply(Msg(Protocol.GAME_INIT, new object[] { (short)0, 1001L, 7, (byte)1, (short)0,
			100, 1000, 5000, 0, 0, 0, 0, 0, 0, 0, (short)1, "", 50, 100, 100, 6,
			(short)10, 0, 1000, (short)0, 0, 100, (short)3, (byte)1, 500, (byte)4, 500, (byte)12, 6000 }
			.Concat(worn.Length > 0 ? worn : new object[] { (short)0, (short)0, 0, (short)0 })
			.Concat(new object[] { (short)1, (byte)1, 3001, "", (byte)2, "", (short)0, 42L }).ToArray()));
		Expect(MessageID.GetSceneReqMessageID);
		Reply(Msg(Protocol.SCENE_LOGIN, (short)0, 70, 1001, 5L, (short)1, 0L, 0, 0, "Town", (byte)1, (byte)0, "Town", 10f, 0f, 10f,
			100, 100, 0f, 45f, 10f, (byte)0, (short)0, "", "", ""));
		Expect(2012);
		Expect(1807);
		Reply(Msg(Protocol.ACTOR_TRANSFER, 0), Msg(11807, (short)0, (short)0, 0, 0));
		Until(() => Control.gameStatus == Control.STATUS_GAMELOOP && MessageHandler.isHaveReq() == 0);
	}

	public void ToLogin()
	{
		if (Control.gameStatus != Control.STATUS_LOGIN || Control.guiManager.FindGUI((int)GUIDefine.USERLOGINGUI) == null)
		{
			EnterGame();
			Kicked();
		}
		CloseAll();
		Control.guiManager.OpenGUI(new UserLoginGUI());
		Frames(2);
	}

	// Kicked out (10004 code 3), 确定: back at the connected login screen.
	public void Kicked()
	{
		Reply(Msg(MessageHandler.S2C_LOGOUT, (short)3));
		Click("确定");
		Expect(MessageHandler.C2S_LOGOUT);
		Connect();
	}

	public void CloseAll()
	{
		Control.guiManager.CloseAllGUI();
		Until(() => Control.guiManager.GetCurrentGUI() == null);
		CloseTips();
	}

	void Until(Func<bool> done)
	{
		var clock = Stopwatch.StartNew();
		while (!done())
		{
			Assert.True(clock.Elapsed.TotalSeconds < 10, "client stuck at status " + Control.gameStatus);
			EngineHost.Frame();
		}
	}

	public void CloseTips()
	{
		var tips = (LinkedList<IGUI>)typeof(GUIManager).GetField("tipsInfoGUIs", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Control.guiManager);
		while (tips.Count > 0)
			Control.guiManager.CloseGUI((int)EnumGUIID.SysTipsCommon);
		Frames(1);
	}

	public static Message Msg(int type, params object[] fields)
	{
		var m = new Message(type);
		foreach (object f in fields)
		{
			switch (f)
			{
				case byte b: m.PutByte(b); break;
				case short s: m.PutShort(s); break;
				case int i: m.PutInt(i); break;
				case long l: m.PutLong(l); break;
				case float x: m.PutFloat(x); break;
				case string s: m.PutString(s); break;
				case byte[] a: m.PutArray(a); break;
				default: throw new ArgumentException("no Put for " + f.GetType());
			}
		}
		return m;
	}

	public Message Expect(int type, int maxFrames = 300)
	{
		Message m;
		for (int i = 0; (m = Server.Take(type, 10)) == null; i++)
		{
			Assert.True(i < maxFrames, "the client sent no request " + type);
			EngineHost.Frame();
		}
		return m;
	}

	public void Reply(params Message[] replies)
	{
		foreach (Message m in replies)
			Server.Write(m.ToBytes());
		Handle(replies.Length);
	}

	// Waits until the client's socket thread queued n items (messages or errors), then runs the frames that handle them and draw what they open.
	public void Handle(int n)
	{
		var queue = (Queue<object>)typeof(MessageQueue).GetField("queue", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Control.messageQueue);
		var clock = Stopwatch.StartNew();
		while (true)
		{
			lock (queue)
			{
				if (queue.Count >= n)
					break;
			}
			Assert.True(clock.Elapsed.TotalSeconds < 5, "the client did not receive what was sent");
			System.Threading.Thread.Sleep(1);
		}
		Frames(2);
	}

	public void Frames(int n)
	{
		for (int i = 0; i < n; i++)
			EngineHost.Frame();
	}

	// Runs frames for seconds of game time, or until done: slides and countdowns follow the game clock,
	// which slow frames hold back.
	public void Wait(float seconds, Func<bool> done = null)
	{
		for (float end = Time.time + seconds; Time.time < end && (done == null || !done());)
			Frames(1);
	}

	public bool Drawn(string text)
	{
		return GUIHost.LastRepaint.Any(c => c.Text.Contains(text));
	}

	public void Click(string text)
	{
		DrawnControl target = GUIHost.LastRepaint.LastOrDefault(c => c.Text == text) ?? GUIHost.LastRepaint.LastOrDefault(c => c.Text.Contains(text));
		Assert.True(target != null, "nothing drawn with text " + text);
		EngineHost.Click(target.Rect.center.x, target.Rect.center.y);
		Frames(3);
	}

	public void ClickAt(float x, float y)
	{
		EngineHost.Click(x, y);
		Frames(3);
	}

	public void Touch(float x, float y)
	{
		EngineHost.TouchDown(x, y);
		EngineHost.TouchUp();
		Frames(3);
	}

	public void ClickHud(float x, float y, bool menu = false)
	{
		Func<float, float, DrawnControl> at = (px, py) => GUIHost.LastRepaint.LastOrDefault(d => d.Kind == "button" && d.Rect.x == px && d.Rect.y == py);
		for (int i = 0, still = 0; still < 10; i++) // the rows slide for a third of a second
		{
			Assert.True(i < 400, "no HUD button drawn at " + x + "," + y);
			if (i % 50 == 49)
				EngineHost.Click(1217, 647); // the menu button: unfolds the menu's rows (gonghui at 976,512) or folds them
			System.Threading.Thread.Sleep(10);
			EngineHost.Frame();
			still = at(x, y) != null && (at(976, 512) != null) == menu ? still + 1 : 0;
		}
		ClickAt(at(x, y).Rect.center.x, at(x, y).Rect.center.y);
	}

	public void Type(string field, string text)
	{
		Click(field);
		EngineHost.TypeText(text);
		EngineHost.Key(KeyCode.Return);
		Frames(5);
	}
}

using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Move and teleport, fight and relive, NPC talk, gather and treasure, tasks.
[Collection("client")]
public class WorldTests
{
	readonly ClientFixture c;

	public WorldTests(ClientFixture c)
	{
		this.c = c;
		c.CloseTips();
	}

	// W pushes the joystick forward: the move tick starts a walk from the born point (10, 10) and
	// the town frame sync reports it (position in thousandths) to the server.
	[Fact]
	public void JoystickMoveSendsFrameSync()
	{
		c.EnterGame();
		Message m = Walk(MessageID.FrameUpdateSceneReqMessageID);
		m.GetInt();
		Assert.Equal(1, m.GetShort());
		Assert.Equal(new[] { 10000, 10000 }, new[] { m.GetInt(), m.GetInt() });
		m.GetShort(); m.GetShort();
		Assert.Equal((int)ComponentEngine.EMoveType.EWalk, m.GetInt());
	}

	// Taps W until the client sends a request of that type; returns it.
	Message Walk(int request)
	{
		Message m;
		// A key is down for one frame only; tapped without pause, one tap meets the 100 ms move tick.
		for (int i = 0; (m = c.Server.Take(request, 0)) == null; i++)
		{
			Assert.True(i < 5000, "no request " + request + " sent");
			EngineHost.Key(KeyCode.W);
			c.Frames(2);
		}
		return m;
	}

	// Fight and relive as world.txt plays it: W walks into the town's jump point 野狼谷 (2003), which leads into
	// dungeon 2001 with a wolf; arriving, the wolf's bite kills the player; the relive window's diamond relive (2205)
	// is charged and closes it; the skill button's touch (dungeon frame 2200 with the attack) is answered by the
	// player's hit killing the wolf, whose name goes.
	[Fact]
	public void FightKillsAndReliveChargesDiamonds()
	{
		c.EnterGame();
		Message gate = Walk(2003);
		Assert.Equal(new[] { 3, 2 }, new[] { gate.GetInt(), gate.GetInt() });
		c.Reply(ClientFixture.Msg(12003, (short)0, 7, 10f, 0f, 16f, 10f, 0f, 12f));
		c.Reply(NpcTalkTests.WorldPushes(2003));
		c.Expect(2012);
		c.Expect(1807);
		c.Reply(ClientFixture.Msg(Protocol.ACTOR_TRANSFER, 0), ClientFixture.Msg(11807, (short)0, (short)0, 0, 0));
		for (int i = 0; i < 100 && SceneManager.sceneCore.GetUnitByRefid(301) == null; i++)
			c.Frames(1);
		Assert.NotNull(SceneManager.sceneCore.GetUnitByRefid(301));
		c.Reply(NpcTalkTests.WorldPushes("2012:070000000600000000000000"));
		for (int i = 0; i < 200 && !c.Drawn("剩余复活次数:3"); i++)
		{
			System.Threading.Thread.Sleep(10);
			c.Frames(1);
		}
		Assert.True(PlayerManager.playerState.IsDead);
		Assert.True(c.Drawn("剩余复活次数:3"));
		int diamonds = PlayerManager.player.iDiamond;
		// The diamond relive is the button the cost "X10" stands beside.
		int cost = GUIHost.LastRepaint.FindIndex(d => d.Text == "X10");
		Rect relive = GUIHost.LastRepaint.Take(cost).Last(d => d.Kind == "button").Rect;
		EngineHost.Click(relive.center.x, relive.center.y);
		c.Expect(2205);
		c.Reply(ClientFixture.Msg(Protocol.CHECKPOINT_REVIVE_DIAMOND, (short)0, 10, 0L));
		Assert.Equal(diamonds - 10, PlayerManager.player.iDiamond);
		Assert.Null(Control.guiManager.FindGUI(309));
		Assert.False(PlayerManager.playerState.IsDead);
		// The HUD's big skill button (147 wide, bottom right) tapped as on a phone: the attack with skill 100 goes
		// in a dungeon frame, answered by the hit that kills the wolf.
		Assert.True(c.Drawn("野狼"));
		Rect skill = GUIHost.LastRepaint.Last(d => d.Kind == "texture" && d.Rect.width == 147).Rect;
		c.Touch(skill.center.x, skill.center.y);
		Message attack = c.Expect(MessageID.FrameUpdateFubenReqMessageID);
		attack.GetInt();
		Assert.Equal(1, attack.GetShort());
		attack.GetInt();
		Assert.Equal(100, attack.GetInt());
		c.Reply(NpcTalkTests.WorldPushes("2200:........0100"));
		var wolf = SceneManager.sceneCore.GetUnitByRefid(301);
		for (int i = 0; i < 200 && wolf != null && !wolf.IsDead; i++)
		{
			System.Threading.Thread.Sleep(10);
			c.Frames(1);
			wolf = SceneManager.sceneCore.GetUnitByRefid(301);
		}
		Assert.True(wolf == null || wolf.IsDead);
		// Dead, the wolf's name is no longer drawn over it.
		c.Frames(1);
		Assert.False(c.Drawn("野狼"));
		// Back to town, as the fixture enters it.
		c.Reply(ClientFixture.Msg(Protocol.SCENE_LOGIN, (short)0, 70, 1001, 5L, (short)1, 0L, 0, 0, "Town", (byte)1, (byte)0, "Town", 10f, 0f, 10f,
			100, 100, 0f, 45f, 10f, (byte)0, (short)0, "", "", ""));
		c.Expect(2012);
		c.Expect(1807);
		c.Reply(ClientFixture.Msg(Protocol.ACTOR_TRANSFER, 0), ClientFixture.Msg(11807, (short)0, (short)0, 0, 0));
	}

	// Gathering: the town's frame sync bears gather point 55 within reach; tapping its button (under its name)
	// sends the start request, the server's go-ahead shows the bar, the finish costs stamina.
	[Fact]
	public void GatherShowsBarAndCostsStamina()
	{
		c.EnterGame();
		int stamina = PlayerManager.player.iTiLi;
		c.Reply(NpcTalkTests.WorldPushes(MessageID.GetSceneReqMessageID));
		for (int i = 0; i < 100 && !c.Drawn("草药"); i++)
			c.Frames(1);
		Rect name = GUIHost.LastRepaint.Last(d => d.Text == "草药").Rect;
		EngineHost.Click(name.center.x, name.y + 90);
		Assert.Equal(55, c.Expect((int)NetworkCommand.GATHER_START).GetInt());
		c.Reply(ClientFixture.Msg(Protocol.COLLECT_START, (short)0, 55, 1, 3));
		Assert.Equal(55, CollectionManager.CollectingUnitID);
		Assert.True(c.Drawn("拼命采集中..."));
		c.Reply(ClientFixture.Msg(Protocol.COLLECT_FINISH, (short)0, 55, 5));
		Assert.Equal(-1, CollectionManager.CollectingUnitID);
		Assert.Equal(stamina - 5, PlayerManager.player.iTiLi);
		Assert.False(c.Drawn("拼命采集中..."));
	}

	// The task list the server pushes shows in the HUD's task tracker; the HUD menu's 任务 window
	// accepts the task (接受), which the server confirms.
	[Fact]
	public void TaskListTracksAndAccepts()
	{
		c.EnterGame();
		// Entering a scene with no tasks slides the task panel shut, and a slide runs to its end
		// before the next can start: the list arrives once it has.
		c.Wait(0.5f);
		c.Reply(ClientFixture.Msg(Protocol.TASK_INIT, (short)0, (short)5, (short)0, (short)5, (short)0, (short)100, (short)0, (short)1,
			301, "初入江湖", (byte)1, (byte)1, (byte)0, (byte)0, 1, (byte)0, (short)1, (short)99, (short)-1, -1, (short)1, (short)0, "", (short)0,
			(short)0, (short)1, (short)2, (byte)0, "~", "收集狼皮", (short)1, 9001, "狼皮", 5, (byte)1, (byte)1, "5", (short)0, "0", (short)0));
		Assert.True(Shows("【主】初入江湖 (Lv.1)"));
		c.ClickHud(1066, 602, true);
		c.Click("接受");
		Assert.Equal(301, c.Expect(1421).GetInt());
		c.Reply(ClientFixture.Msg(Protocol.TASK_ACCEPT, (short)0, 301, (byte)1));
		Assert.True(c.Drawn("接受任务【初入江湖】"));
		Assert.Equal(Task.STATE_ACCEPTED, Control.taskManager.tasks[301].state);
	}

	// Runs frames (up to 2 s of game time) until text is drawn: sliding panels move with the game clock.
	bool Shows(string text)
	{
		c.Wait(2f, () => c.Drawn(text));
		return c.Drawn(text);
	}
}

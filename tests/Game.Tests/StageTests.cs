using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Stage entry and flop, the play entrance; the hero soul window closing after a reset.
[Collection("client")]
public class StageTests
{
	readonly ClientFixture c;

	public StageTests(ClientFixture c)
	{
		this.c = c;
		c.CloseTips();
		c.EnterGame();
	}

	// The HUD's dungeon button loads the chapters; the stage tapped on the chapter map shows its details
	// and 进入副本 enters it (its dungeon scene logs in); the clear's 继续 opens the flop, where a free card turns up its
	// prize; leaving goes back to town.
	[Fact]
	public void StageEnteredFromTheChapterMapThenFreeFlopShowsThePrize()
	{
		c.Reply(ClientFixture.Msg(Protocol.PROPS_INIT_BAG, (short)0, (byte)1, (short)30, (short)30, (short)0)); // a bag with room
		FubenManager.ClearFubenInfo();
		c.ClickHud(1166, 506);
		c.Expect(2013);
		c.Reply(ClientFixture.Msg(Protocol.CHECKPOINT_INIT, (short)0, (short)0,
			(short)1, "山贼营地", 101, "", "", (byte)0, "400,300", "", "", 0, "",
			(short)1, 1, "第一章", "", (short)1, (byte)1, "", "101", (short)0));
		Assert.True(c.Drawn("山贼营地"));
		c.Wait(0.8f); // the clouds part first
		c.ClickAt(410, 310);
		Assert.Equal(101, c.Expect(2015, 600).GetInt());
		c.Reply(ClientFixture.Msg(Protocol.TEAM_ZONE_QUERY, (short)0, 101, 500, (short)5, (short)300, (byte)0, (byte)1, "击败山贼头目", "山贼盘踞之地",
			(byte)11, 10, (short)0, (short)1, (byte)1, 2001, 3, "小还丹", "", (byte)1, (short)1, "回复生命", (short)5, (short)0, (byte)0, 0, (short)0));
		Assert.True(c.Drawn("推荐战力") && c.Drawn("山贼盘踞之地"));
		c.Click("进入副本");
		Assert.Equal(101, c.Expect(2001).GetInt());
		c.Reply(ClientFixture.Msg(Protocol.CHECKPOINT_LOGIN, (short)0, 70, 101, 9L, (short)1, 0L, (short)1, 0L, 0, 0, "山贼营地", (byte)ComponentEngine.ESceneType.ECheckpoint, (byte)0, "Fuben101",
			5f, 0f, 5f, 0f, 0f, 0f, 100, 100, 0f, 45f, 10f, (byte)0, (short)0, "", "", ""));
		c.Expect(2012);
		c.Expect(1807);
		c.Reply(ClientFixture.Msg(Protocol.ACTOR_TRANSFER, 0), ClientFixture.Msg(11807, (short)0, (short)0, 0, 0));
		Assert.Equal(ComponentEngine.ESceneType.ECheckpoint, SceneManager.sceneCore.eSceneType);
		c.Reply(ClientFixture.Msg(Protocol.CHECKPOINT_CLEAR, (short)0, 60, (byte)3, 100, 50, (short)0, (byte)1, (byte)0, (byte)0, 0));
		for (float t = Time.realtimeSinceStartup + 6f; Time.realtimeSinceStartup < t && !c.Drawn("继续");) // the clear's slow motion first
			c.Frames(1);
		c.Click("继续");
		c.Click("确定");
		Message m = c.Expect(8103);
		Assert.Equal((0, 0), (m.GetByte(), m.GetByte()));
		c.Reply(ClientFixture.Msg(Protocol.CHECKPOINT_FAN_PAI, (short)0, (byte)0, (byte)0, (byte)2, 2001, 3, "小还丹", "", (byte)1, (short)1, "回复生命"));
		c.Wait(0.6f); // the card turns over first
		Assert.True(c.Drawn("小还丹"));
		c.Click("退出");
		c.Expect(2011);
		c.Reply(ClientFixture.Msg(Protocol.SCENE_LOGIN, (short)0, 70, 1001, 5L, (short)1, 0L, 0, 0, "Town", (byte)1, (byte)0, "Town", 10f, 0f, 10f,
			100, 100, 0f, 45f, 10f, (byte)0, (short)0, "", "", ""));
		c.Expect(2012);
		c.Expect(1807);
		c.Reply(ClientFixture.Msg(Protocol.ACTOR_TRANSFER, 0), ClientFixture.Msg(11807, (short)0, (short)0, 0, 0));
		Assert.Equal(ComponentEngine.ESceneType.EScene, SceneManager.sceneCore.eSceneType);
	}

	// The HUD's 活动 button opens the play entrance, which asks for the first entry's rewards (ti_kaifang's
	// reward id); every entry's tile is drawn in its grid: a tap on the last row's 福利副本 chooses it, and the
	// world-boss tile opens on the first spot of ti_yewai, shows its rewards, and tracking finds no route.
	[Fact]
	public void PlayEntranceShowsWorldBossSpotAndItsRewards()
	{
		c.ClickHud(958, 5);
		Message m = c.Expect(2410);
		Assert.Equal((0, 1001), (m.GetInt(), m.GetInt()));
		c.Reply(ClientFixture.Msg(Protocol.DAILY_SHOW_REWARD, (short)0, 0, 1001, (short)1, (byte)1, 2001, 5, "小还丹", "", (byte)1, (short)1, "回复生命"));
		c.ClickAt(428, 629); // the fifth row's middle tile
		m = c.Expect(2410);
		Assert.Equal((13, 1014), (m.GetInt(), m.GetInt()));
		c.Reply(ClientFixture.Msg(Protocol.DAILY_SHOW_REWARD, (short)0, 13, 1014, (short)0));
		Assert.True(c.Drawn("福利副本") && c.Drawn("进入"));
		c.ClickAt(428, 385); // the third row's middle tile
		m = c.Expect(2410);
		Assert.Equal((7, 9701), (m.GetInt(), m.GetInt()));
		c.Reply(ClientFixture.Msg(Protocol.DAILY_SHOW_REWARD, (short)0, 7, 9701, (short)1, (byte)1, 2001, 5, "小还丹", "", (byte)1, (short)1, "回复生命"));
		Assert.True(c.Drawn("青云山脚"));
		Assert.True(c.Drawn("可能获得奖励"));
		c.Click("追踪");
		Assert.True(c.Drawn("不存在通往目标场景的通路"));
		Control.guiManager.CloseGUI(32);
	}

	// HeroSoulManager.Reset (role exit, relogin) drops the suit lists before a queued close of the hero soul window (opened by
	// the skill button of the HUD's menu) runs.
	[Fact]
	public void HeroSoulWindowClosesAfterItsDataIsReset()
	{
		c.Reply(ClientFixture.Msg(Protocol.SKILL_GET_SKILL_LIST, (short)0, (short)1, "普攻", "", 100, (short)1, 100, (short)1, "", 0, 1000, (short)0, -1, "", (byte)1, (short)0, (short)0, 0f, 0f, 0f, 0));
		c.ClickHud(616, 602, true); // the skill button of the HUD's unfolded menu
		c.Expect(MessageID.HERO_SOUL_INIT_REQ);
		c.Reply(ClientFixture.Msg(Protocol.HERO_SOUL_INIT, (short)0, 12, 1, 1, 10, 20, 10, 20, (short)0, (short)0));
		Assert.NotNull(Control.guiManager.FindGUI(GUIWindow.HeroSoulGUI));
		var err = new StringWriter();
		TextWriter old = Console.Error;
		Console.SetError(err);
		Control.heroSoulManager.Reset();
		Control.guiManager.CloseAllGUI();
		c.Frames(2);
		Console.SetError(old);
		Assert.Null(Control.guiManager.FindGUI(GUIWindow.HeroSoulGUI));
		Assert.DoesNotContain("Exception", err.ToString());
	}
}

using System.Linq;
using UnityEngine;
using Xunit;

// Economy and PvE jobs: shops, store, auction, mystery shop, dungeons, tower, trials, arena, athletics, entrances, dig treasure.
[Collection("client")]
public class EconomyPveTests
{
	readonly ClientFixture c;

	public EconomyPveTests(ClientFixture c)
	{
		this.c = c;
		c.CloseTips();
	}

	// The HUD's 活动 button opens the play entrance (its first tile chosen); tile (three to a row) is tapped and 进入 opens it.
	void EnterActivity(int tile)
	{
		c.EnterGame();
		c.ClickHud(958, 5);
		Message m = c.Expect(2410);
		c.Reply(ClientFixture.Msg(Protocol.DAILY_SHOW_REWARD, (short)0, m.GetInt(), m.GetInt(), (short)0));
		if (tile > 0)
		{
			c.ClickAt(216 + tile % 3 * 212, 141 + tile / 3 * 122);
			m = c.Expect(2410);
			c.Reply(ClientFixture.Msg(Protocol.DAILY_SHOW_REWARD, (short)0, m.GetInt(), m.GetInt(), (short)0));
		}
		c.Click("进入");
	}

	// The play entrance's 勇者试炼 opens the trials, which ask for their tasks: task 7 ("击杀山贼", bound to no stage) comes, chosen.
	void OpenTrials()
	{
		EnterActivity(5);
		c.Expect(1400);
		c.Reply(ClientFixture.Msg(Protocol.TRIALS_INFO, (short)0, 30, (short)3, (short)0, (byte)11, 10, (byte)11, 10, (short)1,
			7, "击杀山贼", "", (byte)1, "击杀10个山贼", 0, 0, (short)0));
		Assert.True(c.Drawn("击杀山贼"));
	}

	// 开始试炼 starts the chosen trial, which counts kills.
	[Fact]
	public void TrialStartsAndCountsKills()
	{
		OpenTrials();
		c.Click("开始试炼");
		Assert.Equal(7, c.Expect(1403).GetInt());
		c.Reply(ClientFixture.Msg(Protocol.TRIALS_START, (short)0, "击杀山贼", (byte)1, 10));
		Assert.Equal("击杀山贼", TrialsManager.tips);
		Assert.Equal(1, TrialsManager.iCurrType);
		Assert.Equal(10, TrialsManager.iKillCount);
		c.CloseAll();
	}

	// The play entrance's 全民擂台 opens the arena, which asks the leitai state; in the sign-up time its
	// button signs the player up and turns to "已报名".
	[Fact]
	public void ArenaSignsUpForLeitai()
	{
		EnterActivity(1);
		c.Expect((int)OpCode.ArenaGetLeiTaiInfo_Req);
		c.Reply(ClientFixture.Msg(Protocol.LEITAI_QUERY, (short)0, (byte)1, (byte)0));
		Assert.True(c.Drawn("擂台") && c.Drawn("获胜场数：0") && c.Drawn("个人战报"));
		c.Click("报名");
		c.Expect((int)OpCode.ArenaSignupLeiTai_Req);
		c.Reply(ClientFixture.Msg(Protocol.LEITAI_SIGN_UP, (short)0));
		Assert.True(c.Drawn("已报名"));
		Control.arenaManager.Reset();
		c.CloseAll();
	}

	// The play entrance's 战队竞技 opens the athletics window, which asks the athletics info; the reply brings
	// the grades and the player's team in the ranked period, and the leader's "匹配" queues the team.
	[Fact]
	public void AthleticsLeaderQueuesTeamForMatch()
	{
		EnterActivity(4);
		PlayerManager.player.iJingJiDuanWei = 1; // the window looks the grade up among the grades 1..n; the fixture's role has 0
		c.Expect(1500);
		c.Reply(ClientFixture.Msg(Protocol.ARENA_INFO, (short)0, (byte)0, (short)1, (short)10, (byte)1, 100, (byte)3, "周六", "20:00",
			(short)2, (byte)1, "青铜", "", (short)1, 1000, 500, (byte)2, "白银", "", (short)1, 2000, 800,
			(byte)1, 3600, (short)1, 9L, "飞龙队", 7, 7, 5, 2, (byte)0, 3, 5, 120, (short)1, 7, "Hero", 1, (short)10, 5, 2, (byte)1));
		Assert.True(c.Drawn("飞龙队") && c.Drawn("3胜-2负") && c.Drawn("青铜") && c.Drawn("本周获得：120"));
		c.Click("匹配");
		Assert.Equal(0, c.Expect(1508).GetByte());
		c.Reply(ClientFixture.Msg(Protocol.ARENA_MATCH_REQ, (short)0, (byte)0));
		Assert.True(c.Drawn("成功加入匹配队列，请等待！") && c.Drawn("取消匹配"));
		PlayerManager.player.iJingJiDuanWei = 0;
		AthleticsGUI.teamState = 0;
		Control.athleticsTeamManager.Reset();
		c.CloseAll();
	}

	// Dig-treasure state: 3 free digs, 20 digs left, 10 / 90 diamonds a dig / ten digs, round 3 with 3600 s left, no records, two prizes.
	static Message DigState()
	{
		return ClientFixture.Msg(Protocol.TIANJIANG_CHECK, (short)0, (byte)0, (short)3, (short)20, (short)10, (short)90, 3, 3600, (short)0, (short)0,
			(short)2, 2001, "小还丹", "", (byte)2, (byte)0, 2002, "金创药", "", (byte)3, (byte)1);
	}

	// With the dig-treasure activity listed, the HUD's 福利 button opens it, which asks for the round; 挖宝一次 digs; a refusal shows its tip (a wrong round asks for the round again).
	[Theory]
	[InlineData(-6, "轮次不匹配", true)]
	[InlineData(-8, "宝物数量不足", false)]
	public void DigTreasureFailureShowsTipAndResyncsRound(short code, string tip, bool resync)
	{
		c.EnterGame();
		c.Reply(ClientFixture.Msg(Protocol.PROPS_INIT_BAG, (short)0, (byte)1, (short)30, (short)30, (short)0)); // a bag with room
		Control.rechargeAwardsManager.ResetActBtns();
		c.Reply(ClientFixture.Msg(Protocol.ACTIVITY_SERVERLOGINREWARD_NOTIFY, (short)0, (short)1, (byte)30, "天降宝物", (byte)0, "", (short)0));
		c.ClickHud(758, 5);
		c.Expect(2700);
		c.Reply(DigState());
		Assert.True(c.Drawn("金创药"));
		c.Click("挖宝一次");
		Message m = c.Expect(2702, 600); // after the mole's dig
		Assert.Equal(3, m.GetInt());
		c.Reply(ClientFixture.Msg(Protocol.TIANJIANG_DIG, code));
		Assert.True(c.Drawn(tip));
		Assert.False(PackageManager.isNextPackChangeNotPost);
		Assert.Equal(resync, c.Server.Take(2700, 100) != null);
		if (resync)
			c.Reply(DigState());
		c.CloseAll();
		Control.rechargeAwardsManager.ResetActBtns();
	}

	// The play entrance's 激情塔防 opens the towers, which ask for their info; a tower above the player's level, or
	// with no entries left, can't be entered.
	[Theory]
	[InlineData(10, 0, 1, null)]
	[InlineData(20, 0, 1, "该关卡还未开启!")]
	[InlineData(10, 1, 1, "进入该关卡的次数已经用完!")]
	public void TowerInfoGatesEntry(short level, byte entered, byte bought, string tip)
	{
		TowerGUI.ClearTowerInfo(); // the towers are asked for once a session
		EnterActivity(2);
		c.Expect(2014);
		c.Reply(ClientFixture.Msg(Protocol.TASK_TOWER_INFO, (short)0, entered, bought, (byte)1, 20, (short)1,
			31, "寒冰塔", "", level, (byte)0, 0, 0, "", (short)0, "守住基地", (short)0));
		Assert.Equal(tip == null, TowerGUI.CanEnterCrossing(31, true));
		c.Frames(2);
		Assert.Equal(tip != null, tip != null && c.Drawn(tip));
		c.CloseAll();
	}

	// The play entrance's 福利副本 opens the welfare dungeons; 进入 enters the chosen zone, counting the run.
	[Fact]
	public void WelfareZoneEntryCountsTheRun()
	{
		EnterActivity(13);
		c.Expect(6500);
		c.Reply(ClientFixture.Msg(Protocol.WELFARE_INIT, (short)0, (short)1, (byte)1, 20, 5001, "金币副本", "",
			(short)1, 20, (byte)1, 3600, (short)0, 1500, (byte)1, (byte)3));
		Assert.True(c.Drawn("金币副本"));
		c.Click("进入");
		Message m = c.Expect(6501);
		Assert.Equal(new[] { 0, 1, 20 }, new[] { m.GetByte(), m.GetByte(), m.GetInt() });
		c.Reply(ClientFixture.Msg(Protocol.WELFARE_LOGIN, (short)0, (byte)0, (byte)1, 20));
		Assert.Equal(2, Control.welfareManager.GetCurSelectZoneInfo().count);
		c.CloseAll();
	}

	// With no welfare dungeon open, the welfare dungeons' window is still drawn whole, down to its lower row's two buttons under the cards.
	[Fact]
	public void WelfareWindowWithNoZonesIsDrawnWhole()
	{
		EnterActivity(13);
		c.Expect(6500);
		c.Reply(ClientFixture.Msg(Protocol.WELFARE_INIT, (short)0, (short)0, (short)0));
		Assert.True(c.Drawn("当日可进入次数：0"));
		Assert.Equal(2, GUIHost.LastRepaint.Count(d => d.Kind == "button" && d.Rect.y == 600 && d.Rect.width == 80));
		c.CloseAll();
	}

	// The HUD's shop button, 商盟: 立即前往 opens the first shop of the directory, which asks for its goods; 购买, 确定 buys for silver.
	[Fact]
	public void NpcShopFromTheStoreBuysForSilver()
	{
		c.EnterGame();
		c.ClickHud(558, 5);
		if (c.Server.Take(3500, 100) != null) // the shop opens on the lucky store, which asks for its pool once
			c.Reply(ClientFixture.Msg(Protocol.LUCKY_LOTTERY_INIT, (short)0, 0, 8, 3600, (byte)6, (byte)1, 20, 3101, "幸运币", "", (short)1, 10, 100, (short)0, (short)0));
		c.Click("商盟");
		c.Click("立即前往"); // the first shop of the directory, 杂货铺
		Assert.Equal(9, c.Expect(3300).GetInt());
		c.Reply(ClientFixture.Msg(Protocol.NPC_INFO, (short)0, 9, (short)1, 11, 2001, "", "小还丹", (byte)1, (short)1, (short)0, "回复生命",
			(short)0, (short)5, (short)99, (byte)EnumManager.EnumEconomicValue.YinBi, 100, 0, 0, "", "", (byte)0, (byte)0, (short)0, (short)0, -1, 0, (short)0));
		Assert.True(c.Drawn("杂货铺") && c.Drawn("小还丹x5"));
		c.ClickAt(1060, 560); // the chosen goods' 购买
		c.Click("确定");
		Message m = c.Expect(3301);
		Assert.Equal((11, 1), (m.GetInt(), m.GetShort()));
		int silver = PlayerManager.player.GetEconomicValue(EnumManager.EnumEconomicValue.YinBi);
		c.Reply(ClientFixture.Msg(Protocol.NPC_BUY, (short)0, 11, (short)1, 77L, (byte)EnumManager.EnumEconomicValue.YinBi, 100));
		Assert.Equal(silver - 100, PlayerManager.player.GetEconomicValue(EnumManager.EnumEconomicValue.YinBi));
		Control.guiManager.CloseGUI(606);
	}

	// The play entrance's 八卦阵法 opens the window, which asks for its rewards; 扫荡 sweeps it for an entry.
	[Fact]
	public void BaGuaSweepUsesAnEntry()
	{
		EnterActivity(3);
		c.Expect(1805);
		c.Reply(ClientFixture.Msg(Protocol.BAGUA_QINGYUN_INIT, (short)0, (byte)0, (byte)2, (byte)0, 0, (byte)EnumManager.EnumEconomicValue.YinBi, 100, 31,
			(short)1, (byte)1, 2001, (byte)1, (short)3, (byte)1, "", (short)0));
		Assert.True(c.Drawn("x3") && c.Drawn("剩余闯阵次数"));
		c.Click("扫荡");
		c.Expect(1806);
		c.Reply(ClientFixture.Msg(Protocol.BAGUA_QINGYUN_SAODANG, (short)0, (byte)0, 0));
		Assert.Equal(1, MagicWeaponManager.iEnterFuBenTime);
		Assert.True(c.Drawn("恭喜少侠，闯阵成功！"));
		c.CloseAll();
	}

	// The stage mop-up, from the trials' 扫荡: refused for want of entries.
	[Fact]
	public void MopUpRefusedShowsTipAndReleasesBagNotice()
	{
		OpenTrials();
		c.Click("扫荡");
		Message m = c.Expect(1405);
		Assert.Equal((1, 7), (m.GetByte(), m.GetInt()));
		c.Reply(ClientFixture.Msg(Protocol.FUBEN_SAODANG, (short)-6));
		Assert.True(c.Drawn("进入次数不足，无法进行扫荡"));
		Assert.False(PackageManager.isNextPackChangeNotPost);
		c.CloseAll();
	}

	// The play entrance's first tile, 组队副本, opens the team dungeons.
	[Fact]
	public void TeamDungeonListAllowsEntryWithBoughtRun()
	{
		EnterActivity(0);
		c.Expect(2016);
		c.Reply(ClientFixture.Msg(Protocol.TEAM_ZONE_INIT, (short)0, (byte)0, (byte)1, (byte)11, 10,
			(short)1, 201, "狼王巢穴", "", "", 0, (byte)0, "三人同行", (short)0));
		Assert.True(TeamFubenGUI.CanEnterCrossing(201, true));
		Assert.False(TeamFubenGUI.CanEnterCrossing(202, true));
		c.CloseAll();
	}

	// The HUD's 福利 button opens the activity centre on the mystery shop; 刷新 (confirmed) brings its goods,
	// each with its count beside its 数量 label, and 购买 on one buys it.
	[Fact]
	public void MysteryShopRefreshesAndBuysAnOffer()
	{
		c.EnterGame();
		Control.rechargeAwardsManager.ResetActBtns();
		c.Reply(ClientFixture.Msg(Protocol.ACTIVITY_SERVERLOGINREWARD_NOTIFY, (short)0, (short)1, (byte)38, "神秘商店", (byte)1, "", (short)0));
		c.ClickHud(758, 5);
		c.Expect(6400);
		c.Reply(ClientFixture.Msg(Protocol.MYSTERY_SHOP_INIT, (short)0, 3600, 1, 5, (byte)11, 20, 2, (byte)11, 10, "每小时上新"));
		Assert.True(c.Drawn("每小时上新"));
		int diamonds = PlayerManager.player.iDiamond;
		c.Click("刷新");
		c.Click("确定");
		c.Expect(6401);
		c.Reply(ClientFixture.Msg(Protocol.MYSTERY_SHOP_REFRESH, (short)0, 3600, 2, (byte)11, 10, (short)2,
			1, 2001, (short)1, "展示丹", "", (byte)1, (byte)1, (byte)0, (byte)11, 0,
			2, 2002, (short)3, "小还丹", "", (byte)2, (byte)0, (byte)0, (byte)11, 30));
		Assert.True(c.Drawn("小还丹"));
		Rect label = GUIHost.LastRepaint.Last(d => d.Text == "数量").Rect, count = GUIHost.LastRepaint.Last(d => d.Text == "3").Rect;
		Assert.True(count.y == label.y && count.x > label.x, "小还丹's count 3 drawn at " + count);
		Assert.False(count.Overlaps(GUIHost.LastRepaint.Last(d => d.Text == "购买").Rect));
		c.Click("购买");
		Assert.Equal(2, c.Expect(6402).GetInt());
		c.Reply(ClientFixture.Msg(Protocol.MYSTERY_SHOP_BUY, (short)0, 2, (byte)11, 30));
		Assert.True(c.Drawn("已购买"));
		PlayerManager.player.iDiamond = diamonds;
		c.CloseAll();
		Control.rechargeAwardsManager.ResetActBtns();
	}
}

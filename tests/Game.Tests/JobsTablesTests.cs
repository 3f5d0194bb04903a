using System.Linq;
using UnityEngine;
using Xunit;

// Jobs that the install package's tables open (ti_changjing_canshu, ti_zhushou, ti_npcshop_suoyin, ti_vip,
// the minimap picture): each from the town's HUD by clicks, as a user goes. Picture buttons are clicked at
// their rect's centre on the 1280x720 screen.
[Collection("client")]
public class JobsTablesTests
{
	readonly ClientFixture c;

	public JobsTablesTests(ClientFixture c)
	{
		this.c = c;
		c.EnterGame();
		c.CloseTips();
		// The HUD's menu buttons slide (on the clock) after windows close: wait until the bag button is at rest.
		var clock = System.Diagnostics.Stopwatch.StartNew();
		while (!GUIHost.LastRepaint.Any(d => d.Kind == "button" && d.Rect == new Rect(1166, 416, 90, 90)) && clock.Elapsed.TotalSeconds < 5)
			c.Frames(1);
	}

	void ClickAt(float x, float y)
	{
		EngineHost.Click(x, y);
		c.Frames(10);
	}

	// The town allows the helper: its HUD button opens the helper window on its growth page (ti_zhushou,
	// ti_zhushou_fenlei), whose entries offer 前往.
	[Fact]
	public void Job18HelperOpensOnItsPages()
	{
		ClickAt(1111, 647);
		Assert.True(c.Drawn("公告") && c.Drawn("成长") && c.Drawn("日程") && c.Drawn("周历"));
		Assert.True(c.Drawn("前往"));
		c.Expect(4401);
		c.Reply(ClientFixture.Msg(Protocol.ACTIVITY_PLAN_NOTIFY, (short)0, 0, (short)0, (short)0));
	}

	// The town allows the warehouse: the bag's 仓库 asks for it (1300, package 2).
	[Fact]
	public void Job19WarehouseOpensFromTheBag()
	{
		c.Reply(ClientFixture.Msg(Protocol.PROPS_INIT_BAG, (short)0, (byte)1, (short)30, (short)30, (short)0)); // the bag asked on entering the game
		ClickAt(1211, 461);
		c.Click("仓库");
		Assert.False(c.Drawn("当前场景无法打开随身仓库！"));
		while (c.Expect(1300).GetByte() != 2) { } // the bag's own (package 1) was asked on entering the game
		c.Reply(ClientFixture.Msg(Protocol.PROPS_INIT_BAG, (short)0, (byte)2, (short)30, (short)30, (short)0));
		Assert.NotNull(((FullScreenGUI)Control.guiManager.FindGUI(GUIType.PLAYERATTRIBUTEGUI_SC)).GetWareHouseGUI());
	}

	// The town allows the attribute panel: the HUD portrait opens it.
	[Fact]
	public void Job21PortraitOpensTheAttributePanel()
	{
		ClickAt(67, 67);
		Assert.False(c.Drawn("当前场景无法查看角色属性"));
		Assert.True(c.Drawn("角色属性") && c.Drawn("Lv.10"));
		c.Reply(ClientFixture.Msg(Protocol.PLAYER_MODIFY_NAME_COST_REQ, (short)0, 30100003, "更名卡", (byte)1, "", (short)1, 30100004, "公会更名卡", (byte)1, "", (short)1),
			ClientFixture.Msg(11707, (short)0, (short)0, (byte)4)); // the rename cost and fashion appraisal data the panel asks for
	}

	// The store's 商盟 tab lists the shops of ti_npcshop_suoyin; 立即前往 opens shop 9 (3300).
	[Fact]
	public void Job37NpcShopTabOpensTheShop()
	{
		ClickAt(608, 55);
		c.Expect(3500);
		var lottery = new System.Collections.Generic.List<object> { (short)0, 0, 8, 3600, (byte)6, (byte)1, 20, 3101, "幸运币", "", (short)1, 10, 100, (short)24 };
		for (int i = 1; i <= 24; i++)
			lottery.AddRange(new object[] { 2000 + i, "宝物" + i, "", (byte)1, (short)1 });
		lottery.Add((short)0);
		c.Reply(ClientFixture.Msg(Protocol.LUCKY_LOTTERY_INIT, lottery.ToArray())); // the lucky store's draw the store asks for
		c.Click("商盟");
		Assert.True(c.Drawn("杂货铺") && c.Drawn("出售药品和日常消耗品。"));
		c.Click("立即前往");
		Assert.Equal(9, c.Expect(3300).GetInt());
		c.Reply(ClientFixture.Msg(Protocol.NPC_INFO, (short)0, 9, (short)0));
	}

	// With pay on, the bag's diamond + opens the recharge window, whose VIP picture opens the VIP window: the
	// VIP-0 player's level and what the next (ti_vip level 1, 100 diamonds) costs.
	[Fact]
	public void Job52VipWindowDrawsItsLevels()
	{
		ClickAt(1211, 461);
		Config.enablePay = true;
		try
		{
			ClickAt(813, 30);
			c.Expect(1009);
			c.Reply(ClientFixture.Msg(11009, (short)0, (short)0));
		}
		finally
		{
			Config.enablePay = false;
		}
		var recharge = new GUIResource("RechargeGUI", true);
		ClickAt(recharge.ox + recharge.rects[1].center.x, recharge.oy + recharge.rects[1].center.y);
		recharge.Free();
		c.Expect(1900);
		c.Expect(1901);
		c.Reply(ClientFixture.Msg(11900, (short)0, (byte)0, 0, 100, (short)0), ClientFixture.Msg(11901, (short)0, (byte)0, (byte)0, (short)0));
		Assert.True(c.Drawn("VIP特权") && c.Drawn("再充值<color=#dbd407ff>100</color>钻石可升级为："));
	}

	// The town allows the map: the minimap is drawn and tapping it opens the world map.
	[Fact]
	public void TownMinimapOpensTheWorldMap()
	{
		Assert.True(c.Drawn("Town"));
		Rect map = new Rect(1081, 32, 196, 146);
		Assert.Contains(GUIHost.LastRepaint, d => d.Kind == "button" && d.Rect == map);
		ClickAt(map.center.x, map.center.y);
		Assert.True(c.Drawn("世界地图"));
	}
}

using System.Linq;
using UnityEngine;
using Xunit;

// Jobs that the install package's tables open (ti_changjing_canshu, ti_zhushou, ti_npcshop_suoyin, ti_vip,
// the minimap picture): each from the town's HUD by clicks, as a user goes. Picture buttons are clicked at
// their rect's centre on the 1280x720 screen.
[Collection("client")]
public class TableWindowTests
{
	readonly ClientFixture c;

	public TableWindowTests(ClientFixture c)
	{
		this.c = c;
		c.EnterGame();
		c.CloseTips();
	}

	// The town allows the helper: its HUD button opens the helper window on its growth page (ti_zhushou,
	// ti_zhushou_fenlei), whose entries offer 前往.
	[Fact]
	public void HelperOpensOnItsPages()
	{
		c.ClickHud(1066, 602);
		Assert.True(c.Drawn("公告") && c.Drawn("成长") && c.Drawn("日程") && c.Drawn("周历"));
		Assert.True(c.Drawn("前往"));
		c.Expect(4401);
		c.Reply(ClientFixture.Msg(Protocol.ACTIVITY_PLAN_NOTIFY, (short)0, 0, (short)0, (short)0));
	}

	// The town allows the warehouse: the bag's 仓库 asks for it (1300, package 2).
	[Fact]
	public void WarehouseOpensFromTheBag()
	{
		c.Reply(ClientFixture.Msg(Protocol.PROPS_INIT_BAG, (short)0, (byte)1, (short)30, (short)30, (short)0)); // the bag asked on entering the game
		c.ClickHud(1166, 416);
		c.Click("仓库");
		Assert.False(c.Drawn("当前场景无法打开随身仓库！"));
		while (c.Expect(1300).GetByte() != 2) { } // the bag's own (package 1) was asked on entering the game
		c.Reply(ClientFixture.Msg(Protocol.PROPS_INIT_BAG, (short)0, (byte)2, (short)30, (short)30, (short)0));
		Assert.NotNull(((FullScreenGUI)Control.guiManager.FindGUI(GUIType.PLAYERATTRIBUTEGUI_SC)).GetWareHouseGUI());
	}

	// The town allows the attribute panel: the HUD portrait opens it.
	[Fact]
	public void PortraitOpensTheAttributePanel()
	{
		c.ClickHud(9, 12);
		Assert.False(c.Drawn("当前场景无法查看角色属性"));
		Assert.True(c.Drawn("角色属性") && c.Drawn("Lv.10"));
		c.Reply(ClientFixture.Msg(Protocol.PLAYER_MODIFY_NAME_COST_REQ, (short)0, 30100003, "更名卡", (byte)1, "", (short)1, 30100004, "公会更名卡", (byte)1, "", (short)1),
			ClientFixture.Msg(11707, (short)0, (short)0, (byte)4)); // the rename cost and fashion appraisal data the panel asks for
	}

	// The store's 商盟 tab lists the shops of ti_npcshop_suoyin; 立即前往 opens shop 9 (3300).
	[Fact]
	public void NpcShopTabOpensTheShop()
	{
		StoreAuctionTests.OpenLuckyStore(c); // the store opens on the lucky store's draw
		c.Click("商盟");
		Assert.True(c.Drawn("杂货铺") && c.Drawn("出售药品和日常消耗品。"));
		c.Click("立即前往");
		Assert.Equal(9, c.Expect(3300).GetInt());
		c.Reply(ClientFixture.Msg(Protocol.NPC_INFO, (short)0, 9, (short)0));
	}

	// With pay on, the bag's diamond + opens the recharge window, whose VIP picture opens the VIP window: the
	// VIP-0 player's level and what the next (ti_vip level 1, 100 diamonds) costs.
	[Fact]
	public void VipWindowDrawsItsLevels()
	{
		RewardActivityTests.OpenRechargeFromBag(c);
		c.Reply(ClientFixture.Msg(11009, (short)0, (short)0));
		var recharge = new GUIResource("RechargeGUI", true);
		c.ClickAt(recharge.ox + recharge.rects[1].center.x, recharge.oy + recharge.rects[1].center.y);
		recharge.Free();
		c.Expect(1900);
		c.Expect(1901);
		c.Reply(ClientFixture.Msg(11900, (short)0, (byte)0, 0, 100, (short)0), ClientFixture.Msg(11901, (short)0, (byte)0, (byte)0, (short)0));
		Assert.True(c.Drawn("VIP特权") && c.Drawn("再充值<color=#dbd407ff>100</color>钻石可升级为："));
	}

	// Enters with j20's 青铜剑 worn (strengthen level 0/10); the bag's 强化武器卡 (item 30100001) offers 使用, which
	// opens the strengthening window on the weapon (it asks for the 烙星 tab's cost item, 1200).
	internal static void OpenStrengtheningByCard(ClientFixture c)
	{
		c.ToLogin();
		c.EnterGame((short)1, 950L, 10001, "青铜剑", (byte)2, "", "", "", (short)1, (short)1, (short)1, (short)1, (short)10, 0, 0,
			(short)100, (short)100, (short)1, (short)0, -1, (byte)0, 100, 0, (short)1, (byte)5, 120, 0,
			(short)0, 0, (short)1, (byte)1, (short)0, (short)10, (short)0, (short)10, 0f, (short)0, (short)0);
		c.Reply(ClientFixture.Msg(Protocol.PROPS_INIT_BAG, (short)0, (byte)1, (short)30, (short)30, (short)1, (short)1, 960L, 30100001, "强化武器卡",
			(byte)1, "", "", "", (short)3, (short)1, (short)0, (short)0, (short)1, 0, 0, (short)0, (short)0, (short)1, (short)0, 0, (byte)0, (short)1, (short)99, 10, 0, (short)0, -1));
		c.ClickHud(1166, 416);
		c.ClickAt(734, 134); // the bag's first cell
		c.Click("使用");
		c.Expect(RoleItemMessageInfo.C2S_GET_PROPS);
		c.Reply(ClientFixture.Msg(Protocol.PROPS_QUERY_BAG, (short)0, -1L, 20001, "烙星石", (byte)1, "", "", "", (short)3, (short)0, (short)0, (short)0, (short)1, 0, 0,
			(short)0, (short)0, (short)1, (short)0, 0, (byte)0, (short)99, 10, 0, (short)0, -1, (byte)0));
	}

	// The strengthening window opened by the card shows the cost of level 1 (ti_qianghua: 100 silver) under
	// 消耗材料; 强化 sends 1101 for position 1.
	[Fact]
	public void StrengthenCardStrengthensTheWornWeapon()
	{
		OpenStrengtheningByCard(c);
		Assert.True(c.Drawn("强化等级：0/10"));
		Rect materials = GUIHost.LastRepaint.Last(d => d.Text == "消耗材料").Rect;
		Assert.Contains(GUIHost.LastRepaint, d => d.Text == "100" && d.Rect.y > materials.y && d.Rect.x >= materials.x && d.Rect.xMax <= Screen.width && d.Rect.yMax <= Screen.height);
		c.Click("强化");
		Assert.Equal(1, c.Expect(1101).GetByte());
		c.Reply(ClientFixture.Msg(Protocol.EQUIP_QIANGHUA, (short)0, (byte)1, (short)1, 100));
		Assert.True(c.Drawn("强化等级：1/10") && c.Drawn("4900"));
		c.ToLogin(); // the next tests enter with nothing worn
	}

	// The town allows the map: the minimap is drawn and tapping it opens the world map.
	[Fact]
	public void TownMinimapOpensTheWorldMap()
	{
		Assert.True(c.Drawn("Town"));
		Rect map = new Rect(1081, 32, 196, 146);
		Assert.Contains(GUIHost.LastRepaint, d => d.Kind == "button" && d.Rect == map);
		c.ClickAt(map.center.x, map.center.y);
		Assert.True(c.Drawn("世界地图"));
	}
}

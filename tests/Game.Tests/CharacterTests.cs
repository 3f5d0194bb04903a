using System;
using System.Linq;
using Xunit;

// Character and item jobs: bag, equipment, attributes, fashion, pets, mounts, magic weapon, hero soul, stamina.
[Collection("client")]
public class CharacterTests
{
	readonly ClientFixture c;

	public CharacterTests(ClientFixture c)
	{
		this.c = c;
		Control.guiManager.CloseAllGUI();
		c.CloseTips();
	}

	// One bag item record as PackageManager.ReadPropsFromMsg reads it.
	static object[] Item(short slot, string name)
	{
		return new object[] { slot, 900L + slot, 2001, name, (byte)1, "", "", "", (short)3, (short)0, (short)0, (short)0, (short)1, 0, 0,
			(short)0, (short)0, (short)1, (short)0, 0, (byte)0, (short)2, (short)99, 10, 0, (short)0, -1 };
	}

	// The HUD's bag button opens the bag with 止血草 in its fourth cell; a tap on the cell opens the item's
	// details (a tap outside closes them), and 整理 sorts the bag.
	[Fact]
	public void BagShowsItemsAndArranges()
	{
		c.EnterGame();
		c.Reply(ClientFixture.Msg(Protocol.PROPS_INIT_BAG, new object[] { (short)0, (byte)1, (short)30, (short)30, (short)1 }.Concat(Item(4, "止血草")).ToArray()));
		c.ClickHud(1166, 416);
		c.ClickAt(1058, 134); // the fourth cell of the grid's first row
		Assert.IsType<PropsInfoGUI>(Control.guiManager.GetCurrentGUI());
		c.ClickAt(5, 715); // a tap outside the details closes them
		Assert.IsNotType<PropsInfoGUI>(Control.guiManager.GetCurrentGUI());
		c.Click("整理");
		Assert.Equal(1, c.Expect(1304).GetByte());
		c.Reply(ClientFixture.Msg(Protocol.PROPS_SORT, (short)0, (byte)1),
			ClientFixture.Msg(Protocol.PROPS_INIT_BAG, new object[] { (short)0, (byte)1, (short)30, (short)30, (short)1 }.Concat(Item(1, "止血草")).ToArray()));
		Assert.Equal("止血草", PackageManager.PackageProps[0].strName);
		Assert.False(c.Drawn("整理"));
	}

	// The strengthening card's way (the worn 青铜剑, the bag's 强化武器卡, 使用, 强化): a refused strengthening shows why.
	[Theory]
	[InlineData(-3, "提升角色等级，才能继续强化！")]
	[InlineData(-4, "已强化至满级！")]
	[InlineData(-6, "该部位未佩戴装备无法进行强化！")]
	public void StrengthenEquipmentRefusalShowsWhy(short result, string tip)
	{
		TableWindowTests.OpenStrengtheningByCard(c);
		c.Click("强化");
		c.Expect(1101);
		c.Reply(ClientFixture.Msg(Protocol.EQUIP_QIANGHUA, result));
		Assert.True(c.Drawn(tip));
		c.ToLogin(); // the next tests enter with nothing worn
	}

	[Fact]
	public void FashionPanelListsFashionsAndTakesOneOff()
	{
		c.EnterGame();
		c.ClickHud(1166, 416); // the bag
		c.Click("时装");
		c.Expect(1700);
		c.Expect(1707);
		c.Reply(ClientFixture.Msg(Protocol.FASHION_QUERY, (short)0, (short)1, (byte)1, (short)0, (short)10, (short)1, (byte)0, 0, (short)1,
			3001, (byte)1, (byte)1, "", (byte)2, "霓裳羽衣", "", 0f, (short)0, (short)2, 1, "", 0, (short)0, "", (byte)0),
			ClientFixture.Msg(Protocol.FASHION_IDENTIF_INIT, (short)0, (short)0, (byte)4));
		Assert.True(c.Drawn("霓裳羽衣"));
		c.Click("卸下");
		Message m = c.Expect(1703);
		Assert.Equal(1, m.GetByte());
		Assert.Equal(-1, m.GetInt());
		c.Reply(ClientFixture.Msg(Protocol.FASHION_CHANGE, (short)0, (byte)1, -1));
		Assert.Equal(-1, FashionManager.DressFashion[0].dress.id);
		Assert.False(c.Drawn("卸下"));
	}

	[Fact]
	public void MountWindowShowsMountsAndRidesOne()
	{
		c.EnterGame();
		c.ClickHud(796, 602, true);
		c.Expect(MsgID.LoadMountInfo_Req);
		c.Reply(ClientFixture.Msg(Protocol.MOUNT_INFO, (short)0, (short)1, 31, 5001, 5001, (byte)0, "追风马", (byte)2, "", 0f, 0f, 0f, "", (byte)0,
			120, 0, 0, (byte)1, (short)1, (byte)1, "初阶", (byte)1, "", "", "", (short)0, (short)0, 120));
		Assert.True(c.Drawn("追风马"));
		c.Click("骑乘");
		Message m = c.Expect(MsgID.MountSummon_Req);
		Assert.Equal(31, m.GetInt());
		Assert.Equal(1, m.GetInt());
		Assert.Equal(1, m.GetByte());
		c.Reply(ClientFixture.Msg(Protocol.MOUNT_SUMMON, (short)0, (byte)1, 7, 31, "", 5f, "", "", (short)0, (byte)1));
		Assert.True(c.Drawn("休息"));
	}

	// The magic weapon module opens on 血炼 with the equipped weapon's attribute row; 血炼 re-rolls it and
	// the row shows the new value.
	[Fact]
	public void MagicWeaponBaptizeRaisesTheAttribute()
	{
		c.EnterGame();
		c.ClickHud(886, 602, true);
		c.Expect(1800);
		c.Reply(ClientFixture.Msg(Protocol.BAGUA_INIT, (short)0, (short)1, (byte)1, (byte)0, (short)1, 61, 0,
			(short)1, 61, "乾坤镜", "", "", "", (short)1, (short)10, 30, (byte)1, (short)0, (short)0,
			(short)1, (byte)1, (short)1, (short)1, 100, (byte)1, (byte)5, (short)1, (byte)0, 3101, "血炼石", "", (byte)1, (short)1));
		c.Expect(1807);
		c.Reply(ClientFixture.Msg(Protocol.BAGUA_SKILL_INIT, (short)0, (short)0, 0, 0)); // the skills the window asks for, none
		Assert.True(c.Drawn("乾坤镜") && c.Drawn("当前生命：100"));
		UnityEngine.Rect refine = UnityEngine.GUIHost.LastRepaint.First(d => d.Text == "血炼").Rect; // the button; the tab comes later
		c.ClickAt(refine.center.x, refine.center.y);
		Assert.Equal(61, c.Expect(1801).GetInt());
		c.Reply(ClientFixture.Msg(Protocol.BAGUA_BAPTIZE, (short)0, 61, (short)1, (byte)1, (short)1, 250, (byte)2, (byte)5));
		Assert.True(c.Drawn("当前生命：250"));
	}

	[Fact]
	public void HeroSoulReplyOpensSkillWindow()
	{
		c.EnterGame();
		c.Reply(ClientFixture.Msg(Protocol.SKILL_GET_SKILL_LIST, (short)0, (short)2, "普攻", "", 100, (short)1, 100, (short)1, "", 0, 1000, (short)0, -1, "", (byte)1, (short)0, (short)0, 0f, 0f, 0f, 0,
			"裂地斩", "", 200, (short)1, 200, (short)1, "", 10, 5000, (short)0, -1, "", (byte)1, (short)0, (short)0, 0f, 0f, 0f, 0));
		c.ClickHud(616, 602, true); // the skill button
		c.Expect(MessageID.HERO_SOUL_INIT_REQ);
		c.Reply(ClientFixture.Msg(Protocol.HERO_SOUL_INIT, (short)0, 12, 1, 1, 10, 20, 10, 20,
			(short)1, (byte)1, (short)1, (byte)0, -1, (short)0, (short)5, "", "", (short)0));
		Assert.Equal(12, Control.heroSoulManager.soul_value);
		Assert.True(c.Drawn("裂地斩"));
	}

	[Fact]
	public void BuyStaminaAddsItAndCountsDown()
	{
		c.EnterGame();
		c.ClickHud(259, 59); // the + by the stamina
		c.Expect((int)OP.GetBuyShuZhiCfg);
		c.Reply(ClientFixture.Msg(Protocol.PLAYER_BUY_QUERY1, (short)0, (short)1, (byte)10, 60, (byte)11, 20, (short)3, (short)5));
		Assert.True(c.Drawn("剩余次数：3/5"));
		int tili = PlayerManager.player.iTiLi;
		c.Click("补充体力");
		Assert.Equal(10, c.Expect((int)OP.BuyNum).GetByte());
		c.Reply(ClientFixture.Msg(Protocol.PLAYER_BUY_1605, (short)0, (byte)10, 30, 30, 1f, (byte)11, 20, (byte)11, 30, 30, (byte)0));
		Assert.Equal(tili + 30, PlayerManager.player.iTiLi);
		Assert.True(c.Drawn("剩余次数：2/5"));
	}

	[Fact]
	public void OtherPlayerDataOpensTheirPanel()
	{
		c.EnterGame();
		c.Reply(ClientFixture.Msg(Protocol.CHAT_MSG, (short)ChatMessageChannel.EMSGTYPE_WORLD, 7L, 88L, "Rival", (byte)1, 0, "hi there"));
		c.ClickHud(300, 590); // the chat lines under the HUD open the chat window
		c.Click("[Rival]");
		c.Click("查看玩家");
		Assert.Equal(88, c.Expect((int)OP.RequestPlayerData).GetInt());
		c.Reply(ClientFixture.Msg(Protocol.PLAYER_CHA_INFO_REQ, (short)0, 88, "Rival", (byte)0, (byte)1, "", "", "", "", (byte)1, "", (byte)0, (short)20,
			900, 500, 0, 0, 0, (short)0, (short)0, (short)0));
		Assert.True(c.Drawn("Lv20 Rival"));
		c.Expect(1707);
		c.Reply(ClientFixture.Msg(Protocol.FASHION_IDENTIF_INIT, (short)0, (short)0, (byte)4)); // the appraisal data the panel asks for, none
	}

	[Fact]
	public void PetPanelListsPetsAndSendsOneToBattle()
	{
		c.EnterGame();
		c.ClickHud(706, 602, true);
		c.Expect(2900);
		c.Reply(ClientFixture.Msg(Protocol.PET_INFO, new object[] { (short)0, 0, (short)1, 41, (byte)0, 1f, "小白狐", "", "", 5, (byte)0, (byte)0, (byte)0,
			100, 100, (byte)11, 10, 0, 100, 500, 5, 50, 5, 40, 30, 10, 90, 10, 5, 5, 5f, 0f, 0, 0f, 0f, 0f, 0f, 255, 255, 255, 255, 0f, 0f, 0f, (byte)2,
			(short)0, (short)0, (short)2, 3201, "", "洗炼丹", 1, 3202, "", "悟性丹", 1, (short)0, (short)0, 0.5f, 1.5f, 0, "", "", (byte)0, 0, (byte)0, (byte)3 }));
		Assert.True(c.Drawn("小白狐"));
		c.Click("参战");
		Message m = c.Expect(2905);
		Assert.Equal(41, m.GetInt());
		Assert.Equal(1, m.GetByte());
	}
}

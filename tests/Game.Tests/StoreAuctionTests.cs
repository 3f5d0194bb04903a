using UnityEngine;
using Xunit;

// Store and lucky store, auction.
[Collection("client")]
public class StoreAuctionTests
{
	readonly ClientFixture c;

	public StoreAuctionTests(ClientFixture c)
	{
		this.c = c;
		c.CloseTips();
		c.EnterGame();
	}

	// The HUD's shop button opens the lucky store, which loads its pool of 24 treasures.
	internal static void OpenLuckyStore(ClientFixture c)
	{
		c.ClickHud(558, 5);
		c.Expect(3500);
		var pool = new System.Collections.Generic.List<object> { (short)0, 0, 8, 3600, (byte)6, (byte)1, 20, 3101, "幸运币", "", (short)1, 10, 100, (short)24 };
		for (int i = 1; i <= 24; i++)
			pool.AddRange(new object[] { 2000 + i, "宝物" + i, "", (byte)1, (short)1 });
		pool.Add((short)0);
		c.Reply(ClientFixture.Msg(Protocol.LUCKY_LOTTERY_INIT, pool.ToArray()));
	}

	// The lucky store's 商城 tab asks for the store's goods; the first is chosen, "buy" asks, "OK" buys it for
	// diamonds. Back on 宝库, "draw once" with diamonds asks for this round and pays.
	[Fact]
	public void LuckyStoreDrawsAndStoreBuysTheChosenGoodsForDiamonds()
	{
		OpenLuckyStore(c);
		Assert.True(c.Drawn("宝物24"));
		c.Click("商城");
		Assert.Equal((byte)BusinessManager.EnumStoreType.DaoJu, c.Expect(3400).GetByte());
		c.Reply(ClientFixture.Msg(Protocol.MALL_INFO, (short)0, (byte)BusinessManager.EnumStoreType.DaoJu, (short)1,
			(byte)0, 21, 2001, "", "小还丹", (byte)1, (short)99, (short)1, "回复生命", (short)0, (short)5, (byte)EnumManager.EnumEconomicValue.Diamond,
			10, 10, 0, 0, "", "", (byte)0, (byte)0, (short)0, (short)0, (short)-1, 0, -1, 0));
		Assert.True(c.Drawn("小还丹x5"));
		c.Click("购买");
		c.Click("确定");
		Message m = c.Expect(3401);
		Assert.Equal((21, 1), (m.GetInt(), m.GetShort()));
		int diamonds = PlayerManager.player.GetEconomicValue(EnumManager.EnumEconomicValue.Diamond);
		c.Reply(ClientFixture.Msg(Protocol.MALL_BUY, (short)0, 21, (short)1, (byte)0, (byte)EnumManager.EnumEconomicValue.Diamond, 10, (short)-1, -1));
		Assert.Equal(diamonds - 10, PlayerManager.player.GetEconomicValue(EnumManager.EnumEconomicValue.Diamond));
		c.Click("宝库");
		c.Click("抽1次");
		m = c.Expect(3501);
		Assert.Equal((8, 0), (m.GetInt(), m.GetByte()));
		diamonds = PlayerManager.player.iDiamond;
		c.Reply(ClientFixture.Msg(Protocol.LUCKY_LOTTERY_START, (short)0, (byte)0, (byte)0, (byte)3, 20, (byte)4, 5, 1f));
		Assert.Equal(diamonds - 20, PlayerManager.player.iDiamond);
		Assert.Equal((4, 15), (BusinessManager.luckyStoreBaseData.iCurStopLuckyPos, BusinessManager.luckyStoreBaseData.iCurYuanNeng));
		Control.guiManager.CloseGUI(602);
	}

	// The HUD's consignment button opens the auction; a listing bought for diamonds leaves it.
	[Fact]
	public void AuctionListingBoughtForDiamonds()
	{
		c.ClickHud(658, 5);
		c.Expect(3606);
		c.Reply(ClientFixture.Msg(Protocol.AUCTION_LINMIT, (short)0, 1, 9999, 0.05f, 86400, (short)10, (byte)0, "", "", "", "", (short)0, (short)0));
		c.Expect(3600);
		c.Reply(ClientFixture.Msg(Protocol.AUCTION_INIT, (short)0, (byte)0, (byte)0, (byte)0, (short)-1, (short)-1, "", 1, (short)1,
			31, 2001, "", "玄铁剑", (short)10, (short)1, (byte)2, 50, 3600, "铁匠", "", 0));
		Assert.True(c.Drawn("玄铁剑"));
		c.Click("购买");
		c.Click("确定");
		Assert.Equal(31, c.Expect(3603).GetInt());
		int diamonds = PlayerManager.player.iDiamond;
		c.Reply(ClientFixture.Msg(Protocol.AUCTION_BUY_INSTANT, (short)0, 31, 50));
		Assert.Equal(diamonds - 50, PlayerManager.player.iDiamond);
		Assert.False(BusinessManager.AuctionSellList.ContainsKey(31));
		Control.guiManager.CloseGUI((int)EnumGUI.AuctionMainInstanceID);
	}
}

using UnityEngine;
using Xunit;

// Daily sign-in, first charge, month card & invest, prerogative activities, multiple rewards.
[Collection("client")]
public class RewardActivityTests : System.IDisposable
{
	readonly ClientFixture c;

	public RewardActivityTests(ClientFixture c)
	{
		this.c = c;
		c.EnterGame();
		Control.guiManager.CloseAllGUI();
		c.CloseTips();
	}

	public void Dispose()
	{
		Control.guiManager.CloseAllGUI();
		c.CloseTips();
	}

	static Message Msg(int type, params object[] fields)
	{
		return ClientFixture.Msg(type, fields);
	}

	// The server's sign-in calendar (day 3 of 30, day 1 signed); the HUD's reward button opens the
	// sign-in tab, its button signs today in and the day shows signed.
	[Fact]
	public void DailySignInSignsToday()
	{
		c.Reply(Msg(Protocol.DAILY_LOGIN_DATE, (short)0, (byte)6, (byte)30, (byte)1, (byte)3, "1", "", (byte)1, (short)0, (short)0,
			(short)1, (byte)5, (byte)1, (short)0, (short)0, (short)0, 0, (short)0, (short)0, (short)0, ""));
		Assert.Equal(2, DailyLoginManager.aMonthLoginRewards[0].iFlag);
		c.ClickHud(858, 5);
		Assert.True(c.Drawn("本月累计签到<color=") && c.Drawn("奖励"));
		c.Click("签到");
		c.Expect(2401);
		c.Reply(Msg(12401, (short)0, (byte)3, (byte)0));
		Assert.True(c.Drawn("签到成功！") && c.Drawn("已签到"));
		Assert.True(DailyLoginManager.aLoginDays[2].isSign);
		Assert.Equal(2, DailyLoginManager.iTotalSignDays);
		Control.dailyLoginManager.Reset();
	}

	// A player who has recharged gets the HUD's first-charge button; it asks for the activity, and
	// 领取奖励 in the window that opens claims the pack, whose 50 diamonds are credited.
	[Fact]
	public void FirstChargeClaimsItsPack()
	{
		Control.rechargeAwardsManager.ResetActBtns();
		c.Reply(Msg(Protocol.VIP_PERMISSION_INIT, (short)0, (byte)0, 60, 500, (short)0),
			Msg(Protocol.ACTIVITY_SERVERLOGINREWARD_NOTIFY, (short)0, (short)1, (byte)1, "首充", (byte)1, "", (short)1, (short)1, (short)1));
		c.ClickAt(508, 55);
		c.Expect(4900);
		c.Reply(Msg(Protocol.ACTIVITY_SERVERLOGINREWARD_INIT, (short)0, 101, "首充好礼", (byte)1, "首次充值送好礼", "2020-01-01", "2099-01-01", "2099-01-01",
			(short)1, 201, "首充礼包", "", "", "2020-01-01", "2099-01-01", 1, "", 0, 0, 0, 0,
			(short)1, 201, 1, (short)1, (byte)1, 11, 50, "钻石", "", (byte)1, (short)0, "", (short)0, 0, "", "", ""));
		Assert.True(c.Drawn("首充好礼") && c.Drawn("50"));
		int diamonds = PlayerManager.player.iDiamond;
		c.Click("领取奖励");
		Message m = c.Expect(4901);
		Assert.Equal((101, 201), (m.GetInt(), m.GetInt()));
		c.Reply(Msg(Protocol.ACTIVITY_SERVERLOGINREWARD_TAKE, (short)0, 101, 201, 1));
		Assert.Equal(diamonds + 50, PlayerManager.player.iDiamond);
		PlayerManager.player.iDiamond = diamonds;
		VIPManager.iRechargedIngot = 0;
		Control.rechargeAwardsManager.ResetActBtns();
	}

	// The activity centre opens on the month card tab; a bought card's daily reward is claimed and
	// credited, while buying a card meets the closed recharge; the 投资计划 tab lists the plan's returns and one
	// is claimed.
	[Fact]
	public void MonthCardClaimsDailyDiamondsAndBuyingStaysClosed()
	{
		Control.rechargeAwardsManager.ResetActBtns();
		c.Reply(Msg(Protocol.ACTIVITY_SERVERLOGINREWARD_NOTIFY, (short)0, (short)2, (byte)35, "月卡", (byte)1, "", (byte)36, "投资计划", (byte)2, "", (short)0));
		c.ClickHud(758, 5); // 福利
		c.Expect(MessageID.C2R_INIT_MONTH_CARD_REQ);
		c.Reply(Msg(Protocol.MONTH_CARD_QUERY, (short)0, "说明", (short)2,
			1, "", (byte)1, 300, (short)30, (byte)1, (byte)1, (short)20, (short)1, (byte)1, 0, 100, "钻石", "", (byte)1, (short)0, "",
			2, "", (byte)2, 980, (short)0, (byte)0, (byte)0, (short)0, (short)1, (byte)1, 0, 200, "钻石", "", (byte)1, (short)0, ""));
		Assert.True(c.Drawn("充值300钻石购买，连续30天， 每天可领取：") && c.Drawn("剩余领取天数：20天"));
		int diamonds = PlayerManager.player.iDiamond;
		c.Click("领取");
		Assert.Equal(1, c.Expect(MessageID.C2R_GET_MONTH_CARD_REWARD_REQ).GetInt());
		c.Reply(Msg(Protocol.MONTH_CARD_REWARD, (short)0, 1, (short)1, (byte)EnumManager.EnumEconomicValue.Diamond, 100));
		Assert.Equal(diamonds + 100, PlayerManager.player.iDiamond);
		Assert.True(c.Drawn("已领取") && c.Drawn("剩余领取天数：19天"));
		c.Click("立即购买");
		Assert.True(c.Drawn("亲，充值功能暂未开放！"));
		Assert.Null(c.Server.Take(1009, 50));
		c.Click("确定");
		c.Click("投资计划");
		c.Expect(3700);
		c.Reply(Msg(Protocol.ACTIVITY_TOUZI_INIT_REQ, (short)0, "投资说明", "2020-01-01", "2099-01-01", "2099-01-01", 60, (byte)1,
			(short)1, (byte)0, 5, (short)1, (byte)1, 11, 200, "钻石", "", (byte)1, (short)0, ""));
		Assert.True(c.Drawn("达到5级，将能获得："));
		c.Click("领取");
		Assert.Equal(5, c.Expect(3701).GetInt());
		c.Reply(Msg(Protocol.ACTIVITY_TOUZI_REQ, (short)0, 5, (short)1, (byte)EnumManager.EnumEconomicValue.Diamond, 200));
		Assert.True(c.Drawn("已领取"));
		PlayerManager.player.iDiamond = diamonds;
		Control.guiManager.CloseAllGUI();
		c.Frames(1);
		Control.rechargeAwardsManager.ResetActBtns();
	}

	// With pay enabled (only while the click is taken), the bag's diamond + asks for the recharge products (1009).
	internal static void OpenRechargeFromBag(ClientFixture c)
	{
		c.ClickHud(1166, 416);
		Config.enablePay = true;
		try
		{
			c.ClickAt(813, 30);
			c.Expect(1009);
		}
		finally
		{
			Config.enablePay = false;
		}
	}

	// Recharge with pay enabled: the bag (a full-screen window, under the currency bar) and the bar's diamond +
	// open the server's products; the product's price button orders it (1010) and, the billing stand-in
	// answering unpaid, nothing is credited.
	[Fact]
	public void RechargeShowsProductsAndBuyingEndsUnpaid()
	{
		OpenRechargeFromBag(c);
		c.Reply(Msg(11009, (short)0, (short)1, 1, "60钻石", "", "六十钻石", "首充双倍", (byte)0, (byte)1, (byte)0, "CNY", 6f));
		Assert.True(c.Drawn("60钻石") && c.Drawn("六十钻石"));
		int diamonds = PlayerManager.player.iDiamond;
		c.Click("CNY 6");
		Assert.Equal(1, c.Expect(1010).GetInt());
		c.Reply(Msg(11010, (short)0, 1, 6f, "ORDER-0001", "60钻石"));
		Assert.Null(c.Server.Take(1011, 50));
		Assert.Equal(diamonds, PlayerManager.player.iDiamond);
	}

	// The activity centre opens on the single-recharge tab; its rows list both packs and a pack's
	// 领取 claims its rewards.
	[Fact]
	public void SinglePayTabListsPacksAndClaims()
	{
		Control.rechargeAwardsManager.ResetActBtns();
		c.Reply(Msg(Protocol.ACTIVITY_SERVERLOGINREWARD_NOTIFY, (short)0, (short)1, (byte)2, "单笔充值", (byte)1, "", (short)1, (short)2, (short)2));
		c.ClickHud(758, 5); // 福利
		Assert.Equal(2, c.Expect(4900).GetByte());
		c.Reply(Msg(14900, (short)0, 102, "单笔充值", (byte)2, "单笔充值送好礼", "2020-01-01", "2099-01-01", "2099-01-01", (short)2,
			301, "充值60礼包", "", "", "2020-01-01", "2099-01-01", 1, "", 0, 0, 0, 0,
			302, "充值300礼包", "", "", "2020-01-01", "2099-01-01", 1, "", 0, 0, 0, 0, (short)2,
			301, 1, (short)1, (byte)1, 12, 500, "金币", "", (byte)1, (short)0, "", (short)0,
			302, 1, (short)1, (byte)1, 11, 200, "钻石", "", (byte)1, (short)0, "", (short)0, 0, "", "", ""));
		Assert.True(c.Drawn("充值60礼包") && c.Drawn("充值300礼包"));
		int diamonds = PlayerManager.player.iDiamond;
		c.Click("领取(1)");
		Message claim = c.Expect(4901);
		Assert.Equal(102, claim.GetInt());
		Assert.Equal(302, claim.GetInt());
		Assert.Equal(1, claim.GetInt());
		c.Reply(Msg(14901, (short)0, 102, 302, 1));
		Assert.Equal(diamonds + 200, PlayerManager.player.iDiamond);
		PlayerManager.player.iDiamond = diamonds;
		Control.guiManager.CloseAllGUI();
		c.Frames(1);
		Control.rechargeAwardsManager.ResetActBtns();
	}

	// The activity centre opens on the privilege dungeon tab; a dungeon within the player's VIP
	// level is entered (the server turns it down, no entries left); one above it offers the recharge,
	// which stays closed.
	[Fact]
	public void PrerogativeDungeonEntersWithinVipAndOffersClosedRechargeBelow()
	{
		Control.rechargeAwardsManager.ResetActBtns();
		c.Reply(Msg(Protocol.ACTIVITY_SERVERLOGINREWARD_NOTIFY, (short)0, (short)1, (byte)31, "特权副本", (byte)0, "", (short)0));
		c.ClickHud(758, 5); // 福利
		c.Expect(MessageID.PrerogativeFubenInitMsgID);
		int vip = VIPManager.iPlayerVIPLevel;
		c.Reply(Msg(Protocol.ACTIVITY_DANBEN, (short)0, "全天", 3600, "VIP专享", (short)2,
			11, 9001, "甲", "甲副本", vip, vip + 1, 2, 2, "", (short)0, 12, 9002, "乙", "乙副本", vip + 1, vip + 1, 2, 2, "", (short)0));
		Assert.True(c.Drawn("活动时间：全天") && c.Drawn("乙副本") && c.Drawn("剩余次数："));
		Rect first = System.Linq.Enumerable.First(GUIHost.LastRepaint, x => x.Text == "进入").Rect;
		EngineHost.Click(first.center.x, first.center.y);
		c.Frames(3);
		Assert.Equal(11, c.Expect(MessageID.PrerogativeFubenLoginMsgID).GetInt());
		c.Reply(Msg(Protocol.ACTIVITY_DANBEN_LOGIN, (short)-4));
		Assert.True(c.Drawn("次数已用完"));
		c.Click("进入");
		Assert.True(c.Drawn("是否马上充值提升VIP？"));
		c.Click("确定");
		Assert.True(c.Drawn("亲，充值功能暂未开放！"));
		Assert.Null(c.Server.Take(MessageID.PrerogativeFubenLoginMsgID, 50));
		Control.guiManager.CloseAllGUI();
		c.Frames(1);
		Control.rechargeAwardsManager.ResetActBtns();
	}
}

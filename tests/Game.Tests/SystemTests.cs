using System;
using System.Linq;
using UnityEngine;
using Xunit;

// GM tools, error report, recharge gate, settings, rank boards, activity centre / spirit bless.
[Collection("client")]
public class SystemTests
{
	readonly ClientFixture c;

	public SystemTests(ClientFixture c)
	{
		this.c = c;
		c.CloseTips();
	}

	static Message GmList()
	{
		return ClientFixture.Msg(Protocol.GMSYSTEM_LIST, (short)0, (short)1, 1, "道具", (short)1,
			7, "additem", "加道具", "additem id num", "AddItem", "0 0");
	}

	// The chat lines under the HUD open the chat window; text typed into its input is sent by 发送.
	void ChatSend(string text)
	{
		c.EnterGame();
		Control.gmSystemManager.ClearGM();
		c.Wait(2f, () => GUIHost.LastRepaint.Any(d => d.Kind == "button" && d.Rect.x == 300 && d.Rect.y == 590));
		c.ClickAt(520, 642);
		c.Click("输入消息");
		EngineHost.TypeText(text);
		EngineHost.Key(KeyCode.Return);
		c.Frames(2);
		c.Click("发送");
	}

	// A GM command typed in chat asks for the GM list, then runs on the server.
	[Fact]
	public void GmCommandTypedInChatRunsOnServer()
	{
		ChatSend("$additem  1001 5");
		c.Expect(4000);
		c.Reply(GmList());
		Message exec = c.Expect(4001);
		Assert.Equal(7, exec.GetInt());
		Assert.Equal("$additem 1001 5", exec.GetString());
		c.Reply(ClientFixture.Msg(Protocol.GMSYSTEM_EXEC, (short)0, "{\"count\":5}"));
		Assert.True(c.Drawn("返回的json：\n{\"count\":5}"));
		CloseInfos();
		c.CloseAll();
	}

	[Theory]
	[InlineData("$additem 1001")]
	[InlineData("$additem 1001 five")]
	public void GmCommandWithBadArgumentsShowsItsFormat(string text)
	{
		ChatSend(text);
		c.Expect(4000);
		c.Reply(GmList());
		Assert.True(c.Drawn("命令提示：\nadditem id num"));
		Assert.Null(c.Server.Take(4001, 100));
		CloseInfos();
		c.CloseAll();
	}

	[Fact]
	public void LoggedExceptionIsReportedToServerOnce()
	{
		var e = new InvalidOperationException("boom");
		try { throw e; } catch (InvalidOperationException) { }
		Debug.LogException(e);
		string report = c.Expect(MessageHandler.C2S_ERROR_REPORT).GetString();
		Assert.Contains("Exception", report);
		Assert.Contains("boom", report);
		Debug.LogException(e);
		c.Frames(2);
		Assert.Null(c.Server.Take(MessageHandler.C2S_ERROR_REPORT, 100));
	}

	// Recharge unpaid: the currency bar's diamond + (over the HUD's bag, a full-screen window) opens no recharge.
	[Fact]
	public void RechargeStaysClosedWithoutPay()
	{
		c.EnterGame();
		c.ClickHud(1166, 416);
		c.ClickAt(813, 30);
		Assert.True(c.Drawn("亲，充值功能暂未开放！"));
		Assert.Null(c.Server.Take(1009, 100));
		CloseInfos();
		c.CloseAll();
	}

	void CloseInfos()
	{
		for (int i = 0; i < 5 && Control.guiManager.FindGUI((int)GUIType.SHOWINFO) != null; i++)
		{
			Control.guiManager.CloseGUI((int)GUIType.SHOWINFO);
			c.Frames(1);
		}
	}

	// Clicks rect `id` of the open window that loaded `layout` (placed centred, as the windows here are).
	void ClickRect(string layout, int id)
	{
		var res = new GUIResource(layout, true);
		Rect r = res.rects[id];
		EngineHost.Click(res.ox + r.center.x, res.oy + r.center.y);
		res.Free();
		c.Frames(3);
	}

	[Fact]
	public void SettingsFromLoginWindowSaveMusicSwitch()
	{
		c.ToLogin();
		bool music = Config.GetIsMusic();
		c.Click("设置");
		Assert.True(c.Drawn("系统设置") && c.Drawn("找回密码"));
		ClickRect("SettingGUI", 52);
		Assert.Equal(!music, Config.GetIsMusic());
		EngineHost.Click(5, 5);
		c.Frames(3);
		Assert.False(c.Drawn("系统设置"));
		Assert.True(c.Drawn("设置"));
	}

	// In the login window's 设置, a changed texture quality (not picture quality) asks for a restart on closing.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ClosingSettingsAsksRestartOnlyAfterTextureChange(bool texture)
	{
		c.ToLogin();
		c.Click("设置");
		int arrow = texture ? (Config.TextureValue > 0 ? 27 : 32) : (Config.QualityValue > 0 ? 3 : 8);
		int before = texture ? Config.TextureValue : Config.QualityValue;
		ClickRect("SettingGUI", arrow);
		Assert.NotEqual(before, texture ? Config.TextureValue : Config.QualityValue);
		EngineHost.Click(5, 5);
		c.Frames(3);
		Assert.False(c.Drawn("系统设置"));
		Assert.Equal(texture, c.Drawn("修改了纹理质量，请重启游戏生效"));
		Control.guiManager.CloseGUI((int)GUIType.QUESTION);
	}

	// The rank button of the HUD's unfolded menu (the menu button unfolds its rows, 976,512 among them) opens the boards.
	[Fact]
	public void RankBoardShowsTheChosenBoardsRows()
	{
		c.EnterGame();
		c.ClickHud(1166, 506, true); // the rank button of the HUD's unfolded menu
		c.Expect(2600);
		c.Reply(ClientFixture.Msg(Protocol.RANK_INIT, (short)0, (short)1, (byte)1, "个人排行", (short)1, 11, "等级榜", "每小时刷新", "排名|名字|职业|等级"));
		Assert.Equal(11, c.Expect(2601).GetInt());
		c.Reply(ClientFixture.Msg(Protocol.RANK_INFO, (short)0, 11, (short)1, 5, "张三", (byte)1, (byte)2, 60, 0, ""));
		Assert.True(c.Drawn("个人排行") && c.Drawn("张三") && c.Drawn("剑斗士") && c.Drawn("60") && c.Drawn("每小时刷新"));
		Assert.True(c.Drawn("您尚未上榜,请多加努力!"));
		Control.guiManager.CloseGUI(0x3E9);
	}

	// With the spirit-bless activity listed, the HUD's 福利 button opens it, which asks for its prizes.
	[Fact]
	public void SpiritBlessShowsPrizesAndSendsShortOfDiamondsToClosedRecharge()
	{
		c.EnterGame();
		Control.rechargeAwardsManager.ResetActBtns();
		c.Reply(ClientFixture.Msg(Protocol.ACTIVITY_SERVERLOGINREWARD_NOTIFY, (short)0, (short)1, (byte)37, "神识祝福", (byte)1, "", (short)0));
		c.ClickHud(758, 5);
		c.Expect(4800);
		c.Reply(ClientFixture.Msg(Protocol.OTHER_JILIXUNSHOU_GET_INFO, (short)0, 1, 100000, 0, "2020-01-01", "2099-01-01", "说明",
			(short)1, "张三", 88, (short)2, 10, 88));
		Assert.True(c.Drawn("恭喜张三获得88钻石") && c.Drawn("100000"));
		var main = new GUIResource("PayActivityMainGUI", true);
		var tab = new GUIResource("SpiritBlessGUI", true, 0, 0);
		Rect roll = tab.rects[8];
		EngineHost.Click(main.ox + main.rects[6].x + roll.center.x, main.oy + main.rects[6].y + roll.center.y);
		main.Free();
		tab.Free();
		c.Frames(3);
		Assert.True(c.Drawn("您的钻石数量不足，是否马上充值？"));
		Assert.Null(c.Server.Take(4801, 50));
		c.Click("充值");
		Assert.True(c.Drawn("亲，充值功能暂未开放！"));
		Assert.Null(c.Server.Take(1009, 50));
		CloseInfos();
		c.CloseAll();
		Control.rechargeAwardsManager.ResetActBtns();
	}
}

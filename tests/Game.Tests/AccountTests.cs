using System;
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

// Find/change password, bind e-mail, real-name check, create/delete/rename role.
// The login server's HTTP calls go to a LoginHttp of this class.
[Collection("client")]
public class AccountTests : IDisposable
{
	readonly ClientFixture c;
	readonly LoginHttp http;

	public AccountTests(ClientFixture c)
	{
		this.c = c;
		http = new LoginHttp(c);
		c.CloseTips();
	}

	public void Dispose()
	{
		http.Dispose();
	}

	// From the game back to the role list (role "Hero" 7) with the HUD menu's settings button and its 返回角色.
	void ToRoleList()
	{
		c.EnterGame();
		c.ClickHud(1166, 416, true);
		c.Click("返回角色");
		c.Expect((int)OP.RoleExitGame);
		c.Reply(ClientFixture.Msg(Protocol.GAME_QUIT, (short)0));
		for (int i = 0; !c.Drawn("选择角色") || NetworkReqGUI.isShow; i++)
		{
			Assert.True(i < 3000, "no role list");
			c.Frames(1);
		}
	}

	[Fact]
	public void FindPasswordOffersSupportContacts()
	{
		c.ToLogin();
		c.Click("设置");
		c.Click("找回密码");
		c.Click("邮箱找回");
		Assert.True(c.Drawn("暂未开放"));
		c.Click("联系客服");
		Assert.True(c.Drawn("客服QQ：") && c.Drawn("800012345") && c.Drawn("400-800-1234"));
		Control.guiManager.CloseAllGUI();
	}

	[Theory]
	[InlineData(0, "恭喜您，密码更改成功！")]
	[InlineData(-1, "原始账号或密码不正确！")]
	[InlineData(-5, "未绑定邮箱，不能更改密码！")]
	public void ChangePasswordSendsBothPasswordsAndShowsResult(int result, string shown)
	{
		c.ToLogin();
		c.Click("设置");
		c.Click("修改密码");
		c.Type("请输入账号.", "hero01");
		c.Type("请输入原密码.", "123456");
		c.Type("请输入6-12位英文和数字.", "abc654");
		c.Type("请再次输入新密码.", "abc654");
		c.Click("确定更改");
		JsonData call = http.Post("{\"method\":\"modify_password\",\"result\":" + result + "}");
		Assert.Equal("modify_password", (string)call["method"]);
		Assert.Equal("hero01", (string)call["params"][1]);
		Assert.Equal(Utils.SimpleEncrypt("123456"), (string)call["params"][2]);
		Assert.Equal(Utils.SimpleEncrypt("abc654"), (string)call["params"][3]);
		Assert.True(c.Drawn(shown));
		Control.guiManager.CloseAllGUI();
	}

	// No window opens BindingAccountGUI; it binds by a code the server mails: ask for the code, then bind with it.
	[Fact]
	public void BindEmailWithMailedCode()
	{
		PlayerManager.strBindingEmail = null; // the login reply's binding_email: none bound
		Control.guiManager.OpenGUI(new BindingAccountGUI());
		c.Frames(2);
		Assert.True(c.Drawn("绑定账号"));
		c.Type("请输入绑定邮箱", "hero@mail.com");
		c.Click("获取验证码");
		Message m = c.Expect((int)OP.BindingAccount);
		Assert.Equal("hero@mail.com", m.GetString());
		Assert.Equal("", m.GetString());
		c.Reply(ClientFixture.Msg(10510, (short)0));
		Assert.True(c.Drawn("验证码发送成功！"));
		c.Click("确定");
		c.Type("请输入验证码", "482913");
		c.Click("绑定");
		m = c.Expect((int)OP.BindingAccount);
		Assert.Equal("hero@mail.com", m.GetString());
		Assert.Equal("482913", m.GetString());
		c.Reply(ClientFixture.Msg(10510, (short)1));
		Assert.True(c.Drawn("账号绑定成功！"));
		Assert.Equal("hero@mail.com", PlayerManager.strBindingEmail);
		Assert.Null(Control.guiManager.FindGUI((int)GUIType.BINDING));
		Control.guiManager.CloseAllGUI();
	}

	// The login reply's authentication block [need, bound, minor, tips]: an unbound account is asked for its ID.
	[Fact]
	public void RealNameCheckAfterLogin()
	{
		c.ToLogin();
		var login = (UserLoginGUI)Control.guiManager.FindGUI((int)GUIDefine.USERLOGINGUI);
		login.SetUserName("hero01"); // as a remembered account fills it
		login.SetPassWord("123456");
		c.Click("登录");
		http.Post("{\"method\":\"login\",\"result\":0,\"user_id\":77,\"session\":5,\"last_server\":-1,\"login_servers\":[],\"servers\":[],"
			+ "\"gong_gao\":\"\",\"binding_phone\":\"\",\"binding_email\":\"\",\"dongjie_shijian\":0,\"authentication\":[1,0,1,[]]}");
		c.Frames(3);
		c.Click("确定"); // the announcement the server choice opens
		Assert.True(c.Drawn("为了保护未成年者健康游戏、绿色游戏，建议您前去填写防沉迷信息。"));
		c.Click("确定");
		Assert.True(c.Drawn("游戏防沉迷身份验证"));
		c.Type("请输入你的姓名", "张三");
		c.Type("请输入你的身份证号码", "110101201001011234");
		c.Click("验证");
		JsonData call = http.Post("{\"method\":\"authentication\",\"result\":0,\"authentication\":[1,1,1,[]]}");
		Assert.Equal("authentication", (string)call["method"]);
		Assert.Equal(new[] { "77", "张三", "110101201001011234" }, Enumerable.Range(0, 3).Select(i => (string)call["params"][i]));
		Assert.True(c.Drawn("您被验证为未成年用户"));
		Assert.True(Config.isAlreadyBindIDcard && !Config.isAdultAge);
		Control.guiManager.CloseAllGUI();
	}

	[Fact]
	public void CreateRoleFromAnEmptySlotEntersWithIt()
	{
		ToRoleList();
		Rect slot = GUIHost.LastRepaint.SkipWhile(d => d.Text != "Hero").First(d => d.Kind == "button").Rect; // the empty slot under Hero's
		EngineHost.Click(slot.center.x, slot.center.y);
		c.Frames(3);
		c.Expect((int)OP.RandomNickname);
		c.Reply(ClientFixture.Msg(Protocol.ROLE_RANDOM, (short)0, "Wanderer"));
		Assert.True(c.Drawn("新建角色") && c.Drawn("Wanderer"));
		c.Click("创建");
		Message m = c.Expect((int)OP.CreateRole);
		Assert.Equal("Wanderer", m.GetString());
		Assert.Equal(1, m.GetInt());
		c.Reply(ClientFixture.Msg(Protocol.ROLE_CREATE, (short)0, "Wanderer", 1, 8));
		Assert.Equal(8, c.Expect((int)OP.InitGame).GetInt());
		Assert.Equal(new[] { "Hero", "Wanderer" }, PlayerManager.AlreadyCreateRoleList.Select(r => r.strNickName));
		c.Reply(ClientFixture.Msg(Protocol.GAME_INIT, (short)-4)); // "请重试！": stays at the role list
		c.Kicked();
	}

	[Fact]
	public void DeleteRoleAfterTypedYes()
	{
		ToRoleList();
		c.Click("删除");
		c.Type("请输入大写的YES", "YES");
		c.Click("确定");
		Assert.Equal(7, c.Expect((int)OP.DeleteRole).GetInt());
		c.Reply(ClientFixture.Msg(Protocol.ROLE_DELETE, (short)0, 7));
		Assert.Empty(PlayerManager.AlreadyCreateRoleList);
		c.Expect((int)OP.RandomNickname); // no role left: creation opens with a rolled name
		c.Reply(ClientFixture.Msg(Protocol.ROLE_RANDOM, (short)0, "Wanderer"));
		Assert.True(c.Drawn("新建角色") && c.Drawn("Wanderer"));
		c.Kicked();
	}

	// Two rename cards 30100003 in the bag, the cost the server names: one card; the HUD's portrait opens the character panel.
	[Fact]
	public void RenameRoleWithTheCard()
	{
		c.EnterGame();
		c.Reply(ClientFixture.Msg(Protocol.PROPS_INIT_BAG, (short)0, (byte)1, (short)30, (short)30, (short)1, (short)1, 901L, 30100003, "更名卡", (byte)1, "", "", "",
			(short)3, (short)0, (short)0, (short)0, (short)1, 0, 0, (short)0, (short)0, (short)1, (short)0, 0, (byte)0, (short)2, (short)99, 10, 0, (short)0, -1));
		c.ClickHud(9, 12);
		c.Reply(ClientFixture.Msg(Protocol.PLAYER_MODIFY_NAME_COST_REQ, (short)0, 30100003, "更名卡", (byte)1, "", (short)1, 30100004, "公会更名卡", (byte)1, "", (short)1),
			ClientFixture.Msg(11707, (short)0, (short)0, (byte)4)); // the fashion appraisal data the panel asks for, none
		c.Click("改名");
		Assert.True(c.Drawn("更名卡（2/1）")); // owned/needed
		c.Type("点击输入", "NewHero");
		c.Click("确定");
		Assert.Equal("NewHero", c.Expect((int)OP.ModifyRoleName).GetString());
		c.Reply(ClientFixture.Msg(Protocol.PLAYER_MODIFY_NAME_REQ, (short)0, "NewHero"));
		Assert.Equal("NewHero", PlayerManager.player.strName);
		Assert.True(c.Drawn("恭喜您！角色更名成功O(∩_∩)O~"));
		c.Reply(ClientFixture.Msg(Protocol.PLAYER_MODIFY_NAME_REQ, (short)0, "Hero")); // the fixture's name again for the tests that follow
		Control.guiManager.CloseAllGUI();
	}

	// A fresh login, the server refusing to name a rename cost: no card is asked for, and the new name is still sent.
	[Fact]
	public void RenameRoleWithNoCostSet()
	{
		c.ToLogin();
		c.EnterGame();
		c.ClickHud(9, 12);
		c.Expect((int)OP.GetModifyNameCost);
		c.Reply(ClientFixture.Msg(Protocol.PLAYER_MODIFY_NAME_COST_REQ, (short)-1), ClientFixture.Msg(11707, (short)0, (short)0, (byte)4));
		c.Click("改名");
		c.Type("点击输入", "NewHero");
		c.Click("确定");
		Assert.Equal("NewHero", c.Expect((int)OP.ModifyRoleName).GetString());
		c.Reply(ClientFixture.Msg(Protocol.PLAYER_MODIFY_NAME_REQ, (short)-4));
		Assert.True(c.Drawn("您输入的昵称已存在！"));
		Control.guiManager.CloseAllGUI();
	}
}

using System;
using System.Diagnostics;
using System.IO;
using LitJson;
using Xunit;

// The login screen's jobs: register (with the service terms), quick register / quick enter, set language.
// The login server's HTTP calls go to a LoginHttp of this class.
[Collection("client")]
public class LoginScreenTests : IDisposable
{
	readonly ClientFixture c;
	readonly LoginHttp http;

	public LoginScreenTests(ClientFixture c)
	{
		this.c = c;
		http = new LoginHttp(c);
		c.CloseTips();
	}

	public void Dispose()
	{
		http.Dispose();
	}

	[Fact]
	public void RegisterShowsTermsSendsAccountAndReturnsToLogin()
	{
		c.ToLogin();
		c.Click("注册");
		c.Click("《游戏服务条款》");
		Assert.True(c.Drawn("注册账号即表示您同意本条款"));
		c.Click("确定");
		c.Type("6-12位英文或数字", "123456"); // the password's hint is drawn after the account's
		c.Type("6-12位英文或数字", "newuser1");
		c.Type("请再次输入密码.", "123456");
		c.Click("确定注册");
		JsonData call = http.Post("{\"method\":\"register\",\"result\":0}");
		Assert.Equal("register", (string)call["method"]);
		Assert.Equal("newuser1", (string)call["params"][1]);
		Assert.Equal(Utils.SimpleEncrypt("123456"), (string)call["params"][2]);
		Assert.True(c.Drawn("恭喜您！注册成功！"));
		c.Click("确定");
		Assert.NotNull(Control.guiManager.FindGUI((int)GUIDefine.USERLOGINGUI));
		Assert.True(c.Drawn("newuser1"));
	}

	[Fact]
	public void QuickRegisterMakesAnAccountAndLogsInWithIt()
	{
		c.ToLogin();
		c.Click("快速进入");
		c.Type("请输入密码.", "123456");
		c.Click("完成注册");
		Assert.True(c.Drawn("注册成功"));
		c.Click("登录");
		JsonData call = http.Post("{\"method\":\"register\",\"result\":0}");
		string account = (string)call["params"][1];
		Assert.Matches("^" + DateTime.Now.ToString("yyMMdd") + "[A-Z][0-9]{4}$", account);
		call = http.Post("{\"method\":\"login\",\"result\":-3,\"user_id\":0,\"session\":0,\"last_server\":-1,\"login_servers\":[],\"servers\":[],"
			+ "\"gong_gao\":\"\",\"binding_phone\":\"\",\"binding_email\":\"\",\"dongjie_shijian\":0,\"authentication\":[]}");
		Assert.Equal("login", (string)call["method"]);
		Assert.Equal(account, (string)call["params"][1]);
		Assert.Equal(Utils.SimpleEncrypt("123456"), (string)call["params"][2]);
		Assert.True(c.Drawn("账号或密码错误"));
	}

	// Set language ends in a restart (QuitGame), so it runs in the Player: the choice is kept for the next
	// start, where Thai is already the language and choosing it again asks for no restart.
	[Fact]
	public void SetLanguageKeepsTheChoiceForTheNextStart()
	{
		string work = Directory.CreateTempSubdirectory().FullName;
		try
		{
			string[] open = { "wait 点击屏幕继续 60", "click 点击屏幕继续", "click 设置", "click 设置语言", "click ภาษาไทย", "click 确定" };
			Player(work, open, "wait 重启游戏设置语言？", "click 确定", "wait nothing 10");
			string second = Player(work, open, "screen");
			Assert.Contains("温馨提示：设置语言，需要重启游戏", second);
			Assert.DoesNotContain("重启游戏设置语言？", second);
		}
		finally
		{
			Directory.Delete(work, true);
		}
	}

	static string Player(string work, string[] commands, params string[] more)
	{
		var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Player.dll"));
		start.WorkingDirectory = work;
		start.RedirectStandardInput = start.RedirectStandardOutput = start.RedirectStandardError = true;
		using (Process player = Process.Start(start))
		{
			try
			{
				var errors = player.StandardError.ReadToEndAsync();
				var screen = player.StandardOutput.ReadToEndAsync();
				player.StandardInput.Write(string.Join("\n", commands) + "\n" + string.Join("\n", more) + "\n");
				player.StandardInput.Close();
				Assert.True(player.WaitForExit(60000), "the Player did not end");
				Assert.True(player.ExitCode == 0, errors.Result);
				return screen.Result;
			}
			finally
			{
				player.Kill();
			}
		}
	}
}

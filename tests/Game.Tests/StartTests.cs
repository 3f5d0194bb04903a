using System;
using System.Diagnostics;
using System.IO;
using Xunit;

// The README's start on a clean checkout: the Player in a mount namespace whose /quabevel is an empty tmpfs,
// so it installs the package afresh without touching the shared data dir.
[Collection("client")]
public class StartTests
{
	[Fact]
	public void StartInstallsShowsLogoThenLoginWindowAndEmptyLoginTip()
	{
		string work = Directory.CreateTempSubdirectory().FullName;
		var start = new ProcessStartInfo("unshare", new[] { "-rm", "sh", "-c",
			"mount -t tmpfs tmpfs /quabevel && exec dotnet \"$0\"", Path.Combine(AppContext.BaseDirectory, "Player.dll") });
		start.WorkingDirectory = work;
		start.RedirectStandardInput = start.RedirectStandardOutput = start.RedirectStandardError = true;
		Process player = Process.Start(start);
		try
		{
			var errors = player.StandardError.ReadToEndAsync();
			player.StandardInput.Write(string.Join("\n", "wait 正在解压资源 60", "wait 点击屏幕继续 30", "screen",
				"click 点击屏幕继续", "wait 点击输入账号", "screen", "click 登录", "screen", ""));
			player.StandardInput.Close();
			string screen = player.StandardOutput.ReadToEnd();
			Assert.True(player.WaitForExit(120000), "the Player did not end");
			Assert.True(player.ExitCode == 0, errors.Result);
			int logo = screen.IndexOf("点击屏幕继续"), login = screen.IndexOf("点击输入账号"), tip = screen.IndexOf("请输入您的账号！");
			Assert.True(logo >= 0 && logo < login && login < screen.IndexOf("点击输入密码") && login < tip, screen);
			foreach (string button in new[] { "注册", "登录", "快速进入", "设置" })
				Assert.Contains(button, screen.Substring(login));
		}
		finally
		{
			player.Kill();
			Directory.Delete(work, true);
		}
	}
}

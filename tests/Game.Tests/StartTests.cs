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
			// The blinking hint is drawn only while no window is open: still there a second later, so no
			// window opened by itself.
			player.StandardInput.Write(string.Join("\n", "wait 正在解压资源 60", "wait 点击屏幕继续 30", "frames 30",
				"wait 点击屏幕继续 1", "click 点击屏幕继续", "wait 点击输入账号", "screen", "click 登录", "screen", ""));
			player.StandardInput.Close();
			var screen = player.StandardOutput.ReadToEndAsync();
			Assert.True(player.WaitForExit(120000), "the Player did not end");
			Assert.True(player.ExitCode == 0, errors.Result);
			foreach (string text in new[] { "点击输入账号", "点击输入密码", "注册", "登录", "快速进入", "设置", "请输入您的账号！" })
				Assert.Contains(text, screen.Result);
		}
		finally
		{
			player.Kill();
			Directory.Delete(work, true);
		}
	}
}

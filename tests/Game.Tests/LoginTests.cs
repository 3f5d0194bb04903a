/*
 * Runs a full login end to end. Copies of the server's login script and the client config get the
 * ports 8004 and 8080 swapped for free ones. GameServer.dll is started with that script, and
 * Player.dll is driven through its standard input with wait, click, type and key commands. The
 * test passes when the Player exits with code 0 within two minutes, and its standard error becomes
 * the failure message.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

// The README's start: the game-server stand-in with its login script, then the Player, on free ports.
[Collection("client")]
public class LoginTests
{
	[Fact]
	public void NewUserLogsInAndReachesRoleCreation()
	{
		string dir = AppContext.BaseDirectory;
		// The ranges never overlap, since Next excludes its upper bound: the TCP port falls in
		// 20000–32767 and the HTTP port in 32768–59999.
		string tcp = FreePort(20000, 32768).ToString(), http = FreePort(32768, 60000).ToString();
		string work = Directory.CreateTempSubdirectory().FullName;
		string script = Path.Combine(work, "login.txt");
		string config = DeviceInterface.GetSDDir() + "/quabevel/moling/config.txt";
		File.WriteAllText(script, File.ReadAllText(Path.Combine(dir, "login.txt")).Replace("8004", tcp).Replace("8080", http));
		Directory.CreateDirectory(Path.GetDirectoryName(config));
		File.WriteAllText(config, File.ReadAllText(Path.Combine(dir, "Resources", "config.txt")).Replace("8004", tcp).Replace("8080", http));
		Process server = Start(work, Path.Combine(dir, "GameServer.dll"), script), player = null;
		try
		{
			// Blocks until the server prints its first line on standard error, so the Player
			// starts only after that.
			server.StandardError.ReadLine();
			// Drains the server's output so it cannot stall on a full pipe.
			server.StandardOutput.ReadToEndAsync();
			player = Start(work, Path.Combine(dir, "Player.dll"));
			var errors = player.StandardError.ReadToEndAsync();
			// The wrong password 654321 must first bring up 账号或密码错误 before 123456 logs in. The
			// trailing empty string ends the last command with a newline.
			player.StandardInput.Write(string.Join("\n",
				"wait 点击屏幕继续 60", "click 点击屏幕继续", "click 点击输入账号", "type test",
				"click 点击输入密码", "type 654321", "key Return", "click 登录", "wait 账号或密码错误",
				"click 点击输入密码", "type 123456", "key Return", "click 登录", "wait 确定",
				"click 确定", "click 进入游戏", "wait 新建角色 30", ""));
			player.StandardInput.Close();
			Assert.True(player.WaitForExit(120000), "the Player did not end");
			Assert.True(player.ExitCode == 0, errors.Result);
		}
		finally
		{
			// The Player is null if anything before its start threw.
			player?.Kill();
			server.Kill();
			// The config lives under the SD directory, outside the work directory, so it is
			// deleted on its own.
			File.Delete(config);
			Directory.Delete(work, true);
		}
	}

	static Process Start(string workingDirectory, params string[] arguments)
	{
		var start = new ProcessStartInfo("dotnet", arguments);
		start.WorkingDirectory = workingDirectory;
		start.RedirectStandardInput = start.RedirectStandardOutput = start.RedirectStandardError = true;
		return Process.Start(start);
	}

	// The game server's port stays below 32768: the server list carries it as a short.
	static int FreePort(int low, int high)
	{
		var random = new Random();
		while (true)
		{
			// A port that is already taken throws SocketException, and the loop then tries another
			// random one.
			var listener = new TcpListener(IPAddress.Loopback, random.Next(low, high));
			try
			{
				listener.Start();
				listener.Stop();
				return ((IPEndPoint)listener.LocalEndpoint).Port;
			}
			catch (SocketException)
			{
			}
		}
	}
}

/*
 * Runs the resource update end to end in a temporary work dir. It writes a version file, a
 * one-entry zip with its listing, a server script and a config that points at a free loopback port
 * with update on and install off, then starts the game server and the Player. The Player runs in
 * its own mount namespace on an empty tmpfs /quabevel that holds only that config, and it answers
 * the update prompts from its stdin script. Once the Player ends, cat prints the unpacked file, so
 * stdout must be exactly the zip entry's text. Start launches both processes with all three
 * standard streams redirected.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using Xunit;

// The update: a client without the install package (enable_install 0, a private empty /quabevel) checks its
// version on the update server (the game-server stand-in's `files`), downloads fl_zip.txt and its zip, unpacks it.
[Collection("client")]
public class UpdateTests
{
	[Fact]
	public void UpdateDownloadsAndUnpacksResourceZipThenShowsLogo()
	{
		string work = Directory.CreateTempSubdirectory().FullName, res = Path.Combine(work, "data", "android");
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		// Port 0 lets the system choose a free port; the listener is stopped so the server can
		// bind that port itself.
		string port = ((IPEndPoint)listener.LocalEndpoint).Port.ToString();
		listener.Stop();
		Directory.CreateDirectory(res);
		Directory.CreateDirectory(Path.Combine(work, "client", "android", "0"));
		File.WriteAllText(Path.Combine(work, "client", "android", "0", "version(1.0.0).txt"), "{\"client_ver\":\"1.0.0\",\"res_ver\":\"2\",\"file_name\":\"\",\"file_size\":\"0\","
			+ "\"md5\":\"\",\"download_url\":\"\",\"client_url\":\"\",\"res_dir\":\"data\",\"sections\":\"0\"}");
		using (ZipArchive zip = ZipFile.Open(Path.Combine(res, "res.zip"), ZipArchiveMode.Create))
		using (StreamWriter entry = new StreamWriter(zip.CreateEntry("d/update.txt").Open()))
			entry.Write("update 2");
		long size = new FileInfo(Path.Combine(res, "res.zip")).Length;
		File.WriteAllText(Path.Combine(res, "fl_zip.txt"), "1\n" + size + "\nres.zip\n-\n" + size + "\n");
		File.WriteAllText(Path.Combine(work, "script.txt"), "http " + port + "\nfiles " + work + "\n");
		// The port replaces 8080 in the shipped config, so the Player reaches this server.
		File.WriteAllText(Path.Combine(work, "config.txt"), File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "config.txt"))
			.Replace("8080", port).Replace("\"enable_update\":\"0\"", "\"enable_update\":\"1\"").Replace("\"enable_install\":\"1\"", "\"enable_install\":\"0\""));
		Process server = Start(work, "dotnet", Path.Combine(AppContext.BaseDirectory, "GameServer.dll"), "script.txt"), player = null;
		try
		{
			// Blocks until the server writes its first line to stderr, so the Player starts only
			// after that.
			server.StandardError.ReadLine();
			// Drains stdout so a full pipe cannot stall the server.
			server.StandardOutput.ReadToEndAsync();
			// The unpacked file is printed from the private dir once the Player has ended.
			player = Start(work, "unshare", "-rm", "sh", "-c", "mount -t tmpfs tmpfs /quabevel && mkdir /quabevel/moling && cp config.txt /quabevel/moling"
				+ " && dotnet \"$0\" && cat /quabevel/moling/d/update.txt", Path.Combine(AppContext.BaseDirectory, "Player.dll"));
			var errors = player.StandardError.ReadToEndAsync();
			player.StandardInput.Write(string.Join("\n", "wait 有新的游戏资源可以更新哦！ 60", "click 确定", "wait 没有WIFI连接",
				"click 确定", "wait 下载：", "wait 点击屏幕继续 30", ""));
			player.StandardInput.Close();
			// Reading to the end before waiting keeps a full stdout pipe from stalling the Player.
			string output = player.StandardOutput.ReadToEnd();
			Assert.True(player.WaitForExit(120000), "the Player did not end");
			Assert.True(player.ExitCode == 0, errors.Result);
			Assert.Equal("update 2", output);
		}
		finally
		{
			player?.Kill();
			server.Kill();
			Directory.Delete(work, true);
		}
	}

	static Process Start(string workingDirectory, string program, params string[] arguments)
	{
		var start = new ProcessStartInfo(program, arguments);
		start.WorkingDirectory = workingDirectory;
		start.RedirectStandardInput = start.RedirectStandardOutput = start.RedirectStandardError = true;
		return Process.Start(start);
	}
}

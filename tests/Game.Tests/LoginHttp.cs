using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using LitJson;
using Xunit;

// The login server's place in the tests: a listener on a free loopback port that NetworkConfig.LOGIN_SERVER_HTTP
// points at while it is open.
public sealed class LoginHttp : IDisposable
{
	readonly ClientFixture c;
	readonly HttpListener http = new HttpListener();
	readonly string configured = NetworkConfig.LOGIN_SERVER_HTTP;

	public LoginHttp(ClientFixture c)
	{
		this.c = c;
		var free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		NetworkConfig.LOGIN_SERVER_HTTP = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
		free.Stop();
		http.Prefixes.Add(NetworkConfig.LOGIN_SERVER_HTTP);
		http.Start();
	}

	public void Dispose()
	{
		http.Close();
		NetworkConfig.LOGIN_SERVER_HTTP = configured;
	}

	// Runs frames until the client's next JSON call, answers it with reply and runs the frames that handle it.
	public JsonData Post(string reply)
	{
		var call = http.GetContextAsync();
		for (int i = 0; !call.Wait(10); i++)
		{
			Assert.True(i < 300, "the client made no HTTP call");
			c.Frames(1);
		}
		string body = new StreamReader(call.Result.Request.InputStream).ReadToEnd();
		byte[] answer = Encoding.UTF8.GetBytes(reply);
		call.Result.Response.OutputStream.Write(answer, 0, answer.Length);
		call.Result.Response.Close();
		c.Handle(1);
		return JsonMapper.ToObject(body);
	}
}

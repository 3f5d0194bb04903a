using System;
using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// The game server's TCP connection (and UDP to the same host and port) and the login server's HTTP
/// calls. Reading runs on background threads; whatever arrives goes through the MessageQueue to the
/// main thread. A read that fails with a socket error reports OnSocketError(1) (game server), the
/// server closing the connection reports OnNetworkError, and a failed HTTP call OnSocketError(0)
/// (login server). A connection closed by CloseSocket or by a new ConnectSocket reports nothing.
/// </summary>
public class SocketManager
{
	private static HttpClient http = new HttpClient();

	private MessageQueue messageQueue;
	private TcpClient client;
	private NetworkStream stream;
	private UdpClient udp;
	private string ip;
	private int port;

	public SocketManager(NetManager netManager, MessageQueue messageQueue)
	{
		this.messageQueue = messageQueue;
	}

	public bool ConnectSocket(string ip, int port)
	{
		CloseSocket();
		this.ip = ip;
		this.port = port;
		TcpClient c = new TcpClient();
		try
		{
			c.Connect(ip, port);
		}
		catch (Exception e)
		{
			Debuger.LogError("ConnectSocket " + ip + ":" + port + " " + e.Message);
			c.Close();
			return false;
		}
		stream = c.GetStream();
		client = c;
		Thread reader = new Thread(Receive);
		reader.IsBackground = true;
		reader.Start(c);
		return true;
	}

	private void Receive(object state)
	{
		TcpClient c = (TcpClient)state;
		try
		{
			BinaryReader br = new BinaryReader(c.GetStream());
			while (true)
			{
				messageQueue.Add(Message.ReadFrom(br));
			}
		}
		catch (Exception e)
		{
			if (client == c)
			{
				Debuger.LogError("socket " + e.Message);
				CloseSocket();
				messageQueue.Add(e is EndOfStreamException ? MessageQueue.NETWORK_LOST : 1);
			}
		}
	}

	public bool IsSocketConnected()
	{
		TcpClient c = client;
		return c != null && c.Connected;
	}

	public bool IsSocketReady()
	{
		return IsSocketConnected() && stream.CanWrite;
	}

	public void CloseSocket()
	{
		TcpClient c = client;
		client = null;
		stream = null;
		if (c != null)
		{
			c.Close();
		}
		if (udp != null)
		{
			udp.Close();
			udp = null;
		}
	}

	/// <summary>
	/// A write that fails is only logged: the reading thread reports the broken connection.
	/// </summary>
	public void Send(Message msg)
	{
		NetworkStream s = stream;
		if (s == null)
		{
			Debuger.LogWarning("not connected, message " + msg.GetTypes() + " dropped");
			return;
		}
		byte[] data = msg.ToBytes();
		try
		{
			s.Write(data, 0, data.Length);
		}
		catch (Exception e)
		{
			Debuger.LogError("send " + msg.GetTypes() + " " + e.Message);
		}
	}

	/// <summary>
	/// One frame per datagram, to the game server's host and port, or before any connection to the
	/// first login server of the config; its replies are read like the TCP ones.
	/// </summary>
	public void SendUDP(Message msg)
	{
		if (udp == null)
		{
			udp = ip != null ? new UdpClient(ip, port) : new UdpClient(NetworkConfig.LOGIN_SERVER_LIST[0], NetworkConfig.PORT_LIST[0]);
			Thread reader = new Thread(ReceiveUDP);
			reader.IsBackground = true;
			reader.Start(udp);
		}
		byte[] data = msg.ToBytes();
		udp.Send(data, data.Length);
	}

	private void ReceiveUDP(object state)
	{
		UdpClient u = (UdpClient)state;
		try
		{
			while (true)
			{
				System.Net.IPEndPoint from = null;
				byte[] data = u.Receive(ref from);
				messageQueue.Add(Message.ReadFrom(new BinaryReader(new MemoryStream(data))));
			}
		}
		catch (Exception e)
		{
			if (udp == u)
			{
				Debuger.LogError("udp " + e.Message);
				udp = null;
				u.Close();
			}
		}
	}

	/// <summary>
	/// Posts the JSON to the login server; the answer goes to NetManager.HandlerHttpMessage.
	/// </summary>
	public void HttpRequest(string json)
	{
		ThreadPool.QueueUserWorkItem(Post, json);
	}

	private void Post(object json)
	{
		try
		{
			HttpResponseMessage response = http.PostAsync(NetworkConfig.LOGIN_SERVER_HTTP, new StringContent((string)json, Encoding.UTF8, "application/json")).Result;
			response.EnsureSuccessStatusCode();
			messageQueue.Add(response.Content.ReadAsStringAsync().Result);
		}
		catch (Exception e)
		{
			Debuger.LogError("HttpRequest " + NetworkConfig.LOGIN_SERVER_HTTP + " " + e.Message);
			messageQueue.Add(0);
		}
	}
}

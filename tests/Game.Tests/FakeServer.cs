using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

// The game server's place in the tests: listens on 127.0.0.1, records every frame the client sends
// (Message framing) and writes replies to the last connection it accepted.
public sealed class FakeServer
{
	readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
	readonly List<Message> requests = new List<Message>();
	TcpClient client;

	public FakeServer()
	{
		listener.Start();
		new Thread(Accept) { IsBackground = true }.Start();
	}

	public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

	void Accept()
	{
		while (true)
		{
			TcpClient c = listener.AcceptTcpClient();
			client = c;
			new Thread(() => Read(c)) { IsBackground = true }.Start();
		}
	}

	void Read(TcpClient c)
	{
		try
		{
			var reader = new BinaryReader(c.GetStream());
			while (true)
			{
				Message m = Message.ReadFrom(reader);
				lock (requests)
				{
					requests.Add(m);
					Monitor.PulseAll(requests);
				}
			}
		}
		catch (IOException) { }
		catch (System.ObjectDisposedException) { }
	}

	// The first request of this type received, with every request before it dropped; null if none came within waitMs.
	public Message Take(int type, int waitMs)
	{
		lock (requests)
		{
			int i = requests.FindIndex(m => m.GetTypes() == type);
			if (i < 0 && waitMs > 0)
			{
				Monitor.Wait(requests, waitMs);
				i = requests.FindIndex(m => m.GetTypes() == type);
			}
			if (i < 0)
				return null;
			Message found = requests[i];
			requests.RemoveRange(0, i + 1);
			return found;
		}
	}

	public void Write(byte[] bytes)
	{
		NetworkStream s = client.GetStream();
		s.Write(bytes, 0, bytes.Length);
		s.Flush();
	}

	// Closes the client's connection from the server side: a reset, or an orderly close.
	public void Drop(bool reset)
	{
		if (reset)
			client.Client.Close(0);
		else
			client.Close();
	}
}

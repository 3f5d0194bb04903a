// Stands in for the game's servers (login HTTP, game TCP/UDP, update files): it answers from a script and computes nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;

static class Program
{
	static int tcpPort, httpPort;
	static string filesDir;
	static List<(string method, string[] parameters, string json)> httpReplies = new List<(string, string[], string)>();
	// Per request type: (payload prefix in hex, . for any digit, "" for any; message words).
	static Dictionary<short, List<(string prefix, string[] message)>> replies = new Dictionary<short, List<(string, string[])>>();
	static Dictionary<short, List<(string prefix, string[] message)>> pushes = new Dictionary<short, List<(string, string[])>>();
	static object printLock = new object();

	static int Main(string[] args)
	{
		if (args.Length != 1)
		{
			Console.Error.WriteLine("usage: GameServer SCRIPT");
			return 2;
		}
		foreach (string raw in File.ReadAllLines(args[0]))
		{
			string line = StripComment(raw);
			string[] words = Split(line);
			if (words.Length == 0)
				continue;
			switch (words[0])
			{
				case "tcp": tcpPort = int.Parse(words[1]); break;
				case "http": httpPort = int.Parse(words[1]); break;
				case "files": filesDir = words[1]; break;
				case "http-reply":
					int json = line.IndexOf('{');
					httpReplies.Add((words[1], Split(line.Substring(0, json))[2..], line.Substring(json).Trim()));
					break;
				case "on": Add(replies, words[1], words[2..]); break;
				case "after": Add(pushes, words[1], words[3..]); break;
				default: throw new FormatException("unknown script line: " + raw);
			}
		}
		if (tcpPort != 0)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, tcpPort);
			listener.Start();
			Start(() => AcceptTcp(listener));
			UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, tcpPort));
			Start(() => ServeUdp(udp));
		}
		if (httpPort != 0)
		{
			HttpListener http = new HttpListener();
			http.Prefixes.Add("http://127.0.0.1:" + httpPort + "/");
			http.Start();
			Start(() => ServeHttp(http));
		}
		Console.Error.WriteLine("GameServer: tcp/udp " + tcpPort + ", http " + httpPort);
		Thread.Sleep(Timeout.Infinite);
		return 0;
	}

	static void Start(ThreadStart work)
	{
		Thread t = new Thread(work);
		t.IsBackground = true;
		t.Start();
	}

	// REQUEST is a type, or TYPE:HEX for a request whose payload starts with those bytes (a . in HEX stands for any digit).
	static void Add(Dictionary<short, List<(string, string[])>> table, string request, string[] message)
	{
		string[] parts = request.Split(':');
		short type = short.Parse(parts[0]);
		if (!table.ContainsKey(type))
			table[type] = new List<(string, string[])>();
		table[type].Add((parts.Length > 1 ? parts[1].ToUpperInvariant() : "", message));
	}

	// The line up to a # that starts a word outside quotes.
	static string StripComment(string line)
	{
		bool quoted = false;
		for (int i = 0; i < line.Length; i++)
		{
			if (line[i] == '"')
				quoted = !quoted;
			else if (line[i] == '#' && !quoted && (i == 0 || char.IsWhiteSpace(line[i - 1])))
				return line.Substring(0, i);
		}
		return line;
	}

	// The words of a line; a "..." part keeps its spaces and loses the quotes.
	static string[] Split(string line)
	{
		List<string> words = new List<string>();
		foreach (Match m in Regex.Matches(line, "(?:[^\\s\"]|\"[^\"]*\")+"))
			words.Add(m.Value.Replace("\"", ""));
		return words.ToArray();
	}

	// TYPE field... as the client's Message, framed as SocketManager sends it.
	static byte[] Build(string[] message)
	{
		Message msg = new Message(short.Parse(message[0]));
		for (int i = 1; i < message.Length; i++)
		{
			int colon = message[i].IndexOf(':');
			string kind = message[i].Substring(0, colon), value = message[i].Substring(colon + 1);
			switch (kind)
			{
				case "b": msg.PutByte(byte.Parse(value)); break;
				case "sb": msg.PutByte((byte)sbyte.Parse(value)); break;
				case "s": msg.PutShort(short.Parse(value)); break;
				case "i": msg.PutInt(int.Parse(value)); break;
				case "l": msg.PutLong(value == "now" ? DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() : long.Parse(value)); break;
				case "f": msg.PutFloat(float.Parse(value, CultureInfo.InvariantCulture)); break;
				case "str": msg.PutString(value); break;
				case "hex":
					foreach (byte b in Convert.FromHexString(value))
						msg.PutByte(b);
					break;
				default: throw new FormatException("unknown field: " + message[i]);
			}
		}
		return msg.ToBytes();
	}

	// The scripted replies to a request, then its pushes.
	static List<byte[]> Answer(string transport, Message request)
	{
		byte[] frame = request.ToBytes();
		string payload = Convert.ToHexString(frame, 6, frame.Length - 6);
		Print(transport + " " + request.GetTypes() + " " + payload);
		List<byte[]> answer = new List<byte[]>();
		foreach (var table in new[] { replies, pushes }) // the replies first, then the pushes
			if (table.TryGetValue(request.GetTypes(), out List<(string prefix, string[] message)> messages))
				answer.AddRange(messages.Where(m => Regex.IsMatch(payload, "^" + m.prefix)).Select(m => Build(m.message)));
		return answer;
	}

	static void Print(string line)
	{
		lock (printLock)
		{
			Console.WriteLine(line);
		}
	}

	static void AcceptTcp(TcpListener listener)
	{
		while (true)
		{
			TcpClient client = listener.AcceptTcpClient();
			Start(() => ServeTcp(client));
		}
	}

	static void ServeTcp(TcpClient client)
	{
		using (client)
		{
			NetworkStream stream = client.GetStream();
			BinaryReader reader = new BinaryReader(stream);
			try
			{
				while (true)
				{
					foreach (byte[] frame in Answer("tcp", Message.ReadFrom(reader)))
						stream.Write(frame, 0, frame.Length);
				}
			}
			catch (EndOfStreamException)
			{
			}
			catch (IOException e)
			{
				Console.Error.WriteLine("tcp: " + e.Message);
			}
		}
	}

	static void ServeUdp(UdpClient udp)
	{
		while (true)
		{
			IPEndPoint from = null;
			byte[] data = udp.Receive(ref from);
			foreach (byte[] frame in Answer("udp", Message.ReadFrom(new BinaryReader(new MemoryStream(data)))))
				udp.Send(frame, frame.Length, from);
		}
	}

	// The first http-reply for the call's method whose words are all among the call's params.
	static string HttpReply(JsonElement call)
	{
		string method = call.GetProperty("method").GetString();
		JsonElement list;
		string[] sent = call.TryGetProperty("params", out list) ? list.EnumerateArray().Select(p => p.ToString()).ToArray() : new string[0];
		return httpReplies.Where(r => r.method == method && r.parameters.All(sent.Contains)).Select(r => r.json).FirstOrDefault();
	}

	static void ServeHttp(HttpListener http)
	{
		while (true)
		{
			HttpListenerContext context = http.GetContext();
			HttpListenerRequest request = context.Request;
			string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
			Print("http " + request.HttpMethod + " " + request.Url.AbsolutePath + (body.Length > 0 ? " " + body : ""));
			byte[] answer = null;
			string json = body.Length > 0 ? HttpReply(JsonDocument.Parse(body).RootElement) : null;
			if (json != null)
			{
				answer = Encoding.UTF8.GetBytes(json);
				context.Response.ContentType = "application/json";
			}
			else if (request.HttpMethod == "GET" && filesDir != null)
			{
				string path = Path.Combine(filesDir, Uri.UnescapeDataString(request.Url.AbsolutePath).TrimStart('/'));
				if (File.Exists(path))
					answer = File.ReadAllBytes(path);
			}
			if (answer == null)
				context.Response.StatusCode = 404;
			else
				context.Response.OutputStream.Write(answer, 0, answer.Length);
			context.Response.Close();
		}
	}
}

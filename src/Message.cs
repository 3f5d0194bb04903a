using System.IO;
using System.Text;
using Google.FlatBuffers;

/// <summary>
/// One protocol message: a short type and a payload whose fields are read back in the order and
/// types they were written, little-endian, a string or byte array as a 16-bit byte length and then
/// the bytes (UTF-8 for strings), as in ReadFile. On the wire a message is an int length (of the type
/// and payload), the short type, then the payload.
/// </summary>
public class Message
{
	private short type;
	private MemoryStream ms = new MemoryStream();
	private BinaryWriter bw;
	private BinaryReader br;

	public Message() : this((short)0)
	{
	}

	public Message(int type) : this((short)type)
	{
	}

	public Message(short type)
	{
		this.type = type;
		bw = new BinaryWriter(ms);
		br = new BinaryReader(ms);
	}

	/// <summary>
	/// withSession puts the logged-in account (long user id, int session) ahead of the fields, for a
	/// message sent where no game connection tells the server who sends it (the UDP activation).
	/// </summary>
	public Message(short type, bool withSession) : this(type)
	{
		if (withSession)
		{
			PutLong(NetManager.userid);
			PutInt(NetManager.session);
		}
	}

	private Message(short type, byte[] payload) : this(type)
	{
		ms.Write(payload, 0, payload.Length);
		ms.Position = 0;
	}

	public short GetTypes()
	{
		return type;
	}

	/// <summary>
	/// A copy of the payload written so far, to be read from its first field.
	/// </summary>
	public Message Clone()
	{
		return new Message(type, ms.ToArray());
	}

	public void Send()
	{
		NetManager.socketManager.Send(this);
	}

	public void SendUDP()
	{
		NetManager.socketManager.SendUDP(this);
	}

	/// <summary>
	/// The frame sent on the wire: int length of what follows, short type, payload.
	/// </summary>
	public byte[] ToBytes()
	{
		MemoryStream frame = new MemoryStream();
		BinaryWriter w = new BinaryWriter(frame);
		w.Write((int)ms.Length + 2);
		w.Write(type);
		w.Write(ms.ToArray());
		return frame.ToArray();
	}

	/// <summary>
	/// Reads one frame written by ToBytes; throws EndOfStreamException when the stream ends first.
	/// </summary>
	public static Message ReadFrom(BinaryReader reader)
	{
		int length = reader.ReadInt32();
		short type = reader.ReadInt16();
		byte[] payload = reader.ReadBytes(length - 2);
		if (payload.Length < length - 2)
		{
			throw new EndOfStreamException();
		}
		return new Message(type, payload);
	}

	public void PutByte(byte data)
	{
		bw.Write(data);
	}

	public void PutShort(short data)
	{
		bw.Write(data);
	}

	public void PutInt(int data)
	{
		bw.Write(data);
	}

	public void PutLong(long data)
	{
		bw.Write(data);
	}

	public void PutFloat(float data)
	{
		bw.Write(data);
	}

	public void PutString(string data)
	{
		PutArray(Encoding.UTF8.GetBytes(data));
	}

	public void PutArray(byte[] data)
	{
		bw.Write((short)data.Length);
		bw.Write(data);
	}

	public byte GetByte()
	{
		return br.ReadByte();
	}

	public sbyte GetSByte()
	{
		return br.ReadSByte();
	}

	public short GetShort()
	{
		return br.ReadInt16();
	}

	public int GetInt()
	{
		return br.ReadInt32();
	}

	public long GetLong()
	{
		return br.ReadInt64();
	}

	public float GetFloat()
	{
		return br.ReadSingle();
	}

	public string GetString()
	{
		return Encoding.UTF8.GetString(GetArray());
	}

	public byte[] GetArray()
	{
		short len = br.ReadInt16();
		return br.ReadBytes(len);
	}

	/// <summary>
	/// The rest of the payload as a FlatBuffers buffer positioned at its root offset.
	/// </summary>
	public ByteBuffer GetFlatbuffers()
	{
		return new ByteBuffer(ms.ToArray(), (int)ms.Position);
	}
}

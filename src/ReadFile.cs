/*
 * Reads binary values in sequence from a TextAsset loaded through Resources.Load, holding its
 * bytes in a MemoryStream wrapped by a BinaryReader. Each Get method advances the shared reader,
 * so callers must read fields in the exact order they were written. Close releases both streams
 * and sets them to null, after which any Get call fails.
 */
using UnityEngine;
using System.IO;
using System.Text;

// 二进制文件读写
public class ReadFile
{    

	public ReadFile(string dir, string filename) 
	{
        Init( dir +filename);
	}
	
	public ReadFile(string filename) 
	{
        Init(  filename );
    }
	
	/// <summary>
	/// The path must name an existing TextAsset under Resources, since bytes.bytes is read without
	/// a null check.
	/// </summary>
	void Init(string filename ) 
	{
        TextAsset bytes = (TextAsset)Resources.Load(filename, typeof(TextAsset));
        ms = new MemoryStream(bytes.bytes);
        br = new BinaryReader(ms);
	}

    public void Close()
    {
        if (ms != null) 
        {
            ms.Close();
            ms = null;
        }
        if (br != null) 
        {
            br.Close();
            br = null;
        }
    }

    public byte GetByte()
    {
        return br.ReadByte();
    }

    public bool GetBool()
    {
        return br.ReadBoolean();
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

    public double GetDouble()
    {
        return br.ReadDouble();
    }

    /// <summary>
    /// 长度不超过32767
    /// </summary>
    /// <returns></returns>
    public string GetString()
    {
        byte[] bytes = GetArray();
        string str = Encoding.GetEncoding("utf-8").GetString(bytes);
        return str;
    }

    /// <summary>
    /// 长度不超过32767
    /// </summary>
    /// <returns></returns>
    public byte[] GetArray()
    {
        // The length is a little-endian Int16 prefix: for example, bytes 03 00 followed by data
        // return the next three bytes, and the reader ends up just past them.
        short len = br.ReadInt16();
        return br.ReadBytes(len);
    }

    private BinaryReader br;
    private MemoryStream ms;
}

/*
 * Wraps one binary data file, opened either for reading or for writing as chosen in the
 * constructor. CheckFile resolves the path. In read mode it loads the whole file into a
 * MemoryStream read through a BinaryReader. In write mode it creates or empties the file and
 * buffers the Put calls in a MemoryStream through a BinaryWriter. Close copies that buffer to the
 * file and releases the streams. The expected order is constructor, CheckFile, Get or Put calls,
 * then Close. Strings and arrays are stored as a 16-bit length followed by their bytes.
 */
using System.IO;
using System.Text;

public class FileIO
{
    private FileStream fs;
    private BinaryWriter bw;
    private BinaryReader br;
    private MemoryStream ms;

    private string strFile;
    private string strName;
    private bool isRead;

    public FileIO(string name, bool isread)
    {
        isRead = isread;
        strName = name;
    }

    /// <summary>
    /// Looks in the shared folder first, then in the language folder. For example, if name "x" is
    /// missing from d/ and lang is "en", the path becomes d/en/x. In write mode the file is then
    /// created there.
    /// </summary>
    public bool CheckFile(string lang)
    {
        //首先获取通用资源
        strFile = Resource.S_DIR + "d/" + strName;
        bool ok = File.Exists(strFile);
        if (!ok)
        {
            //当通用资源没有时，获取国际化资源
            strFile = Resource.S_DIR + "d/" + lang + "/" + strName;
            ok = File.Exists(strFile);
        }

        if (isRead)
        {
            if (ok)
            {
                ReadData();
            }

            // False means neither path exists. No reader is created then, so the Get methods must
            // not be called.
            return ok;
        }
        else
        {
            if (!ok)
            {
                File.Create(strFile).Close();                
            }
            else
            {
                // Empties an existing file so that a shorter new buffer doesn't leave old trailing
                // bytes when WriteData writes from the start.
                FileStream fs = File.OpenWrite(strFile);
                fs.SetLength(0);
                fs.Close();
            }

            ms = new MemoryStream();
            bw = new BinaryWriter(ms);
            return true;
        }
    }

    /// <summary>
    /// Same read and write handling, but the path comes from the asset manager and there is no
    /// language fallback.
    /// </summary>
    public bool CheckFile()
    {
        strFile = Control.assetManager.GetAssetPath(strName);

        bool ok = File.Exists(strFile);

        if (isRead)
        {
            if (ok)
            {
                ReadData();
            }

            return ok;
        }
        else
        {
            if (!ok)
            {
                File.Create(strFile).Close();
            }
            else
            {
                FileStream fs = File.OpenWrite(strFile);
                fs.SetLength(0);
                fs.Close();
            }

            ms = new MemoryStream();
            bw = new BinaryWriter(ms);
            return true;
        }
    }

    public void ReadData()
    {
        if (isRead)
        {
            fs = File.OpenRead(strFile);
            Debuger.Log("file len=" + fs.Length);
            byte[] data = new byte[fs.Length];
            // The whole file is read in one call, and its length is cast to int.
            fs.Read (data, 0, (int)fs.Length);
            ms = new MemoryStream(data);
            br = new BinaryReader (ms);
            data = null;
        }
    }

    /// <summary>
    /// Called from Close. It writes the buffered bytes from the start of the file that CheckFile
    /// emptied.
    /// </summary>
    public void WriteData()
    {
        if (!isRead)
        {
            fs = File.OpenWrite (strFile);
            byte[] data = ms.ToArray();
            Debuger.Log("len=" + data.Length);
            fs.Write (ms.ToArray (), 0, data.Length);
        }
    }

    public void Close ()
    {
        // Runs first so the buffered data reaches the file before the streams are released.
        WriteData ();

        if (ms != null) {
            ms.Close ();
            ms = null;
        }

        if (fs != null) {
            fs.Flush ();
            fs.Dispose ();
            fs.Close ();
            fs = null;
        }

        if (br != null) {
            br.Close ();
            br = null;
        }

        if (bw != null) {
            bw.Close ();
            bw = null;
        }
    }

    public void PutByte(byte data)
    {
        bw.Write (data);
    }

    public void PutBoolean(bool data)
    {
        bw.Write (data);
    }

    public void PutShort(short data)
    {
        bw.Write (data);
    }

    public void PutInt (int data)
    {
        bw.Write (data);
    }

    public void PutLong (long data)
    {
        bw.Write (data);
    }

    public void PutFloat (float data)
    {
        bw.Write (data);
    }

    /// <summary>
    /// The prefix is the UTF-8 byte count, not the character count, and it is stored as a short.
    /// The string must therefore fit in 32767 bytes for GetArray to read it back.
    /// </summary>
    public void PutString (string data)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(data);
        if (bytes != null) {
            bw.Write ((short)bytes.Length);
            bw.Write (bytes);
        }
    }

    public void PutArray (byte[] data)
    {
        bw.Write ((short)data.Length);
        bw.Write (data);
    }

    /// <summary>
    /// No length prefix is written, so the reader must already know how many bytes to take.
    /// </summary>
    public void PutLongArray (byte[] data)
    {
        bw.Write (data);
    }

    public byte GetByte()
    {
        return (byte)br.ReadByte ();
    }

    public bool GetBoolean()
    {
        return br.ReadBoolean ();
    }

    public short GetShort ()
    {
        return br.ReadInt16 ();
    }

    public int GetInt ()
    {
        return br.ReadInt32 ();
    }

    public long GetLong ()
    {
        return br.ReadInt64 ();
    }

    public float GetFloat ()
    {
        return br.ReadSingle ();
    }

    public double GetDouble ()
    {
        return br.ReadDouble ();
    }
    
    /// <summary>
    /// Reverses PutString. For example, "é" was stored as prefix 2 followed by its two UTF-8 bytes.
    /// </summary>
    public string GetString ()
    {
        byte[] bytes = GetArray();
        string result = System.Text.Encoding.GetEncoding("utf-8").GetString(bytes);
        return result;
    }

    public byte[] GetArray ()
    {
        // Reads the 16-bit prefix and then that many bytes. ReadBytes returns fewer bytes if the
        // data ends early.
        short len = br.ReadInt16 ();
        
        return br.ReadBytes ((int)len);
    }
}

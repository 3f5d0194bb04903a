/*
 * String translation lookup: LoadMO reads a binary MO catalog and LoadLanguage reads a text PO
 * catalog from Resources under "Lang/". Both fill one static Hashtable that _ and get consult.
 * Each load clears the table first, so only the most recently loaded catalog is active, and for a
 * duplicate key the first entry wins. _ returns the key itself when no table is loaded, when the
 * key is missing, or when the translation is empty.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text;
using System.IO;

// 字符串处理
public class S
{
    /// <summary>
    /// Length and byte offset of one string in an MO file's original or translated table.
    /// </summary>
    private struct StringOffsetTable
    {
        public int Length;
        public int Offset;
    }

    static Hashtable textTable; // 语言集对照表

    public S()
    {
    }

    /// <summary>
    /// Decodes length bytes at offset as UTF-8 and splits them on NUL, so forms joined by \0 come
    /// back as separate entries. Callers keep only the first.
    /// </summary>
    static string[] ReadStrings( BinaryReader reader, int offset, int length )
    {
        reader.BaseStream.Seek( offset, SeekOrigin.Begin );
        byte[] strbytes = reader.ReadBytes( length );
        string context = Encoding.GetEncoding("utf-8").GetString(strbytes, 0, strbytes.Length);
        return context.Split('\0');
    }

    // 加载mo格式的语言集
    public static bool LoadMO( string filename )
    {
        string file = "Lang/" + filename;
        TextAsset bytes = (TextAsset)Resources.Load(file, typeof(TextAsset));
        if (bytes == null)
        {
            return false;
        }

        if( textTable == null )
            textTable = new Hashtable();
        textTable.Clear();        
        MemoryStream ms = new MemoryStream( bytes.bytes );
        BinaryReader reader = new BinaryReader( ms );
        // Header fields are read in order as little-endian 32-bit values: magic, revision, string
        // count, then the offsets of the original and translated tables.
        uint magicNumber = reader.ReadUInt32();
        int revisionNumber = reader.ReadInt32();
        int numberOfStrings = reader.ReadInt32();
        int originalTableOffset = reader.ReadInt32();
        int translatedTableOffset = reader.ReadInt32();

        StringOffsetTable[] originalTables = new StringOffsetTable[ numberOfStrings ];
        StringOffsetTable[] translatedTables = new StringOffsetTable[ numberOfStrings ];

        reader.BaseStream.Seek( originalTableOffset, SeekOrigin.Begin );
        for ( int i = 0; i < numberOfStrings; ++i )
        {
            originalTables[ i ].Length = reader.ReadInt32();
            originalTables[ i ].Offset = reader.ReadInt32();
        }

        reader.BaseStream.Seek( translatedTableOffset, SeekOrigin.Begin );
        for ( int i = 0; i < numberOfStrings; ++i )
        {
            translatedTables[ i ].Length = reader.ReadInt32();
            translatedTables[ i ].Offset = reader.ReadInt32();
        }

        // Entry i of both tables forms a pair, e.g. original "Yes" with translation "Oui" maps
        // "Yes" to "Oui". Only the first NUL-separated part of each is stored, and a key that is
        // already present keeps its earlier value.
        for ( int i = 0; i < numberOfStrings; ++i )
        {
            string[] keys = ReadStrings( reader, originalTables[ i ].Offset, originalTables[ i ].Length );
            string[] values = ReadStrings( reader, translatedTables[ i ].Offset, translatedTables[ i ].Length );
            if ( keys.Length == 0 || values.Length == 0 )
                continue;

            if ( !textTable.ContainsKey( keys[ 0 ] ) )
                textTable.Add( keys[ 0 ], values[ 0 ] );
        }

        originalTables = null;
        translatedTables = null;

        reader.Close();
        ms.Close();

        reader = null;
        ms = null;
		Resources.UnloadAsset(bytes);
        return true;
    }

    // 加载po格式的语言集
    public static bool LoadLanguage( string filename)
    {
        // A null name drops the whole table, so _ returns keys unchanged afterwards.
        if( filename == null )
        {
            textTable = null;
            return false;
        }

        string file = "Lang/" + filename;
        TextAsset bytes = (TextAsset)Resources.Load(file, typeof(TextAsset));
        if (bytes == null)
        {
            return false;
        }

        if( textTable == null )
            textTable = new Hashtable();
        textTable.Clear();        

        StringReader reader = new StringReader( bytes.text );
        string msgid = null;
        string msgstr = null;
        string line = null;
        // A msgid or msgstr line is captured by cutting off the prefix and the final character,
        // e.g. msgid "Hello" gives Hello. The pair is stored on the next line that is neither,
        // such as a blank separator. Escapes stay as written, and continuation lines are not
        // appended.
        while ( ( line = reader.ReadLine() ) != null )
        {
            if ( line.StartsWith( "msgid \"" ) ) msgid = line.Substring( 7, line.Length - 8 );
            else if ( line.StartsWith( "msgstr \"" ) ) msgstr = line.Substring( 8, line.Length - 9 );
            else if ( msgid != null && msgstr != null )
            {
                if ( !textTable.ContainsKey( msgid ) )
                    textTable.Add( msgid, msgstr );

                msgid = null;
                msgstr = null;
            }
        }
        reader.Close();
		Resources.UnloadAsset(bytes);

        return true;
    }

    // 翻译函数
    public static string _(string key, string context = null)
    {
        if( key == null )
            return key;

        if( textTable != null && textTable.ContainsKey( key ) )
        {
            string val = (string) textTable[key];
            if( val.Length > 0 )
                key = val;
        }
 
		return key;
    }

    /// <summary>
    /// Same lookup as _, with no context argument.
    /// </summary>
    public static string get(string key)
    {
        return _(key);
    }
}

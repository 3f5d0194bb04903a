/*
 * Holds chat data types and builds the tagged strings that are embedded in chat text. These cover
 * colors, players, NPCs, monsters, items, guilds, pets, teams, servers, paths and coordinates.
 * Every builder formats its fields inside a tag pair, then appends an eight-digit lowercase hex
 * signature. The signature is computed by GenSign over the UTF-8 bytes of that tagged text, using
 * the static seed str_sign_seed. GenSign runs the _GenSign hash and byte-swaps the result with
 * Swap32, so changing the tag text, format, seed or byte order changes every signature.
 */
using flatmsg;
using System.Text;

/// <summary>
/// Plain data holder with no behavior.
/// </summary>
public class BuyShuZhiInfo
{
    public byte iBuyType;
    public int iGetNum;
    public byte iCostType;
    public int iCostNum;
    public short leftBuyCount;
    public short totalBuyCount;
}

public class ChatMember
{
    public int id;
    public string name;
    public byte profession;
    public short level;
    /// <summary>
    /// Initialized from the static name table entry for SocialType.None.
    /// </summary>
    public string social_type_name = SocialStaticInfo.SocialTypeNames[SocialType.None];
    public int unread_msg;
    public float last_send_time;
}

public class ChatMessage
{
    private ChatMessageChannel eChannel;
    public byte billBoardLevel;
    public string senderName;
    public long senderID;
    public int senderServerID;
    public byte senderProfession;
    public string recverName;
    public long recverID;
    public int recverServerID;
    public string messageText;
    public int recvTime;
    public string messageTags;
    public VoiceManager.VoiceData voice_data;
    public bool hasSign = true;
    /// <summary>
    /// Plain wrapper around eChannel with no extra logic.
    /// </summary>
    public ChatMessageChannel channel
    {
        get { return eChannel; }
        set
        {
            eChannel = value;
        }
    }

    public ChatMessage()
    {
        // -1 and empty strings mark fields not yet filled; new messages default to the world
        // channel.
        recvTime = -1;
        channel = ChatMessageChannel.EMSGTYPE_WORLD;
        senderName = string.Empty;
        senderID = -1;
        senderServerID = -1;
        recverName = string.Empty;
        recverID = -1;
        recverServerID = -1;
        messageText = string.Empty;
    }

    /// <summary>
    /// Seed shared by all builders, derived once by hashing a fixed string with seed 0; it uses
    /// _GenSign without the byte swap.
    /// </summary>
    public static uint str_sign_seed = _GenSign(Encoding.UTF8.GetBytes("www.dralazo.com"), 0);
    public static string ColorString(uint color, string content)
    {
        // {0:x} is not zero-padded, so a color below 0x10000000 gives fewer than eight hex digits;
        // only the appended signature always has eight.
        string text = string.Format("<clr>{0:x},{1}</clr>", color, content);
        string sign = GenSign(Encoding.UTF8.GetBytes(text), str_sign_seed).ToString("x8");
        return text + sign;
    }

    public static string ColorString(UnityEngine.Color color, string content)
    {
        // Each channel is scaled to 0..255 and packed as RGBA with red in the top byte: r 1, g
        // 0.5, b 0, a 1 gives 0xff7f00ff, because 0.5 * 255 truncates to 127.
        uint rgba = ((uint)(byte)(color.r * 0xFF) << 24) + ((uint)(byte)(color.g * 0xFF) << 16) +
                    ((uint)(byte)(color.b * 0xFF) << 8) + (byte)(color.a * 0xFF);
        string text = string.Format("<clr>{0:x},{1}</clr>", rgba, content);
        string sign = GenSign(Encoding.UTF8.GetBytes(text), str_sign_seed).ToString("x8");
        return text + sign;
    }

    public static string PlayerString(long playerID, string name, byte profession_id = 0, int append_info = -1)
    {
        // Every field except the name is written in hex, so an append_info of -1 formats as
        // ffffffff.
        string text = string.Format("<wanj>{0:x},{1},{2:x},{3:x}</wanj>", playerID, name, profession_id, append_info);
        string sign = GenSign(Encoding.UTF8.GetBytes(text), str_sign_seed).ToString("x8");
        return text + sign;
    }

    public static string NPCString(long guid, string name)
    {
        string text = string.Format("<npc>{0:x},{1}</npc>", guid, name);
        string sign = GenSign(Encoding.UTF8.GetBytes(text), str_sign_seed).ToString("x8");
        return text + sign;
    }

    public static string MonsterString(long guid, string name, int id)
    {
        string text = string.Format("<gwu>{0:x},{1},{2:x}</gwu>", guid, name, id);
        string sign = GenSign(Encoding.UTF8.GetBytes(text), str_sign_seed).ToString("x8");
        return text + sign;
    }

    public static string PropString(long guid, string name, int id, int quality)
    {
        string text = string.Format("<dju>{0:x},{1},{2:x},{3:x}</dju>", guid, name, id, quality);
        string sign = GenSign(Encoding.UTF8.GetBytes(text), str_sign_seed).ToString("x8");
        return text + sign;
    }
    public static string PropString(long guid, string name, int id, int quality,int player_id)
    {
        string text = string.Format("<dju>{0:x},{1},{2:x},{3:x},{4:x}</dju>", guid, name, id, quality, player_id);
        string sign = GenSign(Encoding.UTF8.GetBytes(text), str_sign_seed).ToString("x8");
        return text + sign;
    }

    public static string GuildString(long guildID, string name)
    {
        string text = string.Format("<junt>{0:x},{1}</junt>", guildID, name);
        string sign = GenSign(Encoding.UTF8.GetBytes(text), str_sign_seed).ToString("x8");
        return text + sign;
    }

    public static string GuildResponseString(long guildID)
    {
        string text = string.Format("<resp>{0:x}</resp>", guildID);
        string sign = GenSign(Encoding.UTF8.GetBytes(text), str_sign_seed).ToString("x8");
        return text + sign;
    }

    public static string PetString(int id, string name, int masterID, int quality)
    {
        string text = string.Format("<chw>{0:x},{1},{2:x},{3:x}</chw>", id, name, masterID, quality);
        string sign = GenSign(Encoding.UTF8.GetBytes(text), str_sign_seed).ToString("x8");
        return text + sign;
    }

    public static string TeamString(int id, int scene_id, string tip_string)
    {
        // The tip string is written before the scene id, not in parameter order.
        string text = string.Format("<bfzd>{0:x},{1},{2:x}</bfzd>", id, tip_string, scene_id);
        string sign = GenSign(Encoding.UTF8.GetBytes(text), str_sign_seed).ToString("x8");
        return text + sign;
    }

    public static string ServerString(int id)
    {
        string text = string.Format("<fwq>{0:x}</fwq>", id);
        string sign = GenSign(Encoding.UTF8.GetBytes(text), str_sign_seed).ToString("x8");
        return text + sign;
    }

    public static string PathString(int scene_id, UnityEngine.Vector3 position)
    {
        // Coordinates use default float formatting, which depends on the current culture.
        string text = string.Format("<xunl>{0:x},{1}|{2}|{3}</xunl>", scene_id, position.x,
            position.y, position.z);
        string sign = GenSign(Encoding.UTF8.GetBytes(text), str_sign_seed).ToString("x8");
        return text + sign;
    }

    public static string CoordinateString(int scene_id, string scene_name, UnityEngine.Vector3 position, int line_id)
    {
        string text = string.Format("<coord>{0:x},{1}|{2}|{3}|{4},{5}</coord>", scene_id, scene_name,
            position.x, position.y, position.z, line_id);
        string sign = GenSign(Encoding.UTF8.GetBytes(text), str_sign_seed).ToString("x8");
        return text + sign;
    }
    /// <summary>
    /// 交换高低位
    /// </summary>
    /// <param name="ui"></param>
    /// <returns></returns>
    public static uint Swap32(uint ui)
    {
        // Reverses the byte order: 0x11223344 becomes 0x44332211.
        return (ui & 0x000000ff) << 24 | (ui & 0x0000ff00) << 8 | (ui & 0x00ff0000) >> 8 | (ui & 0xff000000) >> 24;
    }

    public static uint GenSign(byte[] key, uint seed)
    {
        uint t = _GenSign(key, seed);
        return Swap32(t);
    }

    /// <summary>
    /// 产生签名
    /// </summary>
    /// <param name="key"></param>
    /// <param name="seed"></param>
    /// <returns></returns>
    public static uint _GenSign(byte[] key, uint seed)
    {
        // Multiplier used both in the block loop and in the final mix.
        uint m = 1540483477;

        uint len = (uint)key.Length;
        uint i = 0;
        uint h = seed ^ len;
        // Each full four-byte block is read little-endian, mixed through the multiplier and folded
        // into h.
        while (len - i >= 4)
        {
            uint k = (uint)(key[i] | (key[i + 1] << 8) | (key[i + 2] << 16) | (key[i + 3] << 24));
            k *= m;
            k ^= k >> 24;
            k *= m;
            h *= m;
            h ^= k;
            i += 4;
        }

        // One to three trailing bytes are XORed into h, followed by one more multiply; for a
        // length of 10, the loop consumes two blocks and case 2 handles the last two bytes.
        switch (len - i)
        {
            case 3:
                h ^= (uint)(key[i + 2] << 16);
                h ^= (uint)(key[i + 1] << 8);
                h ^= key[i];
                h *= m;
                break;
            case 2:
                h ^= (uint)(key[i + 1] << 8);
                h ^= key[i];
                h *= m;
                break;
            case 1:
                h ^= key[i];
                h *= m;
                break;
        };

        // Final mix of h before returning; GenSign swaps its bytes afterwards.
        h ^= h >> 13;
        h *= m;
        h ^= h >> 15;

        return h;
    }
}

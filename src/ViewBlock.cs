/*
 * Represents one laid-out block of chat view content with its rect. Its static helpers build Unity
 * rich-text color tags from colors or from color code strings.
 */
using System;
using UnityEngine;

public class ViewBlock
{
    public const string colorEnd = "</color>";

    public static VoiceManager.VoiceData playing_voice_data = null;
    public static AudioClip audio_clip=null;
    public ViewBlockType type;
    public Rect rect;
    public string content = string.Empty;

    public ViewBlock(float x, float y, float lineHeight)
    {
        // Width starts at zero; only the position and line height are set here.
        rect = new Rect(x, y, 0, lineHeight);
    }

    public VoiceManager.VoiceData voice_data = null;
    public static float play_voice_time = -1f;
    public static float voice_length = -1f;
    public static string ColorCode(Color clr)
    {
        uint rgba = ((uint)(byte)(clr.r * 255) << 24) + ((uint)(byte)(clr.g * 255) << 16) +
            ((uint)(byte)(clr.b * 255) << 8) + (byte)(clr.a * 255);
        // Packs the color like ChatMessage.ColorString but zero-pads to eight digits, so r 1, g
        // 0.5, b 0, a 1 gives "#ff7f00ff".
        string s = String.Format("#{0:x8}", rgba);
        return s;
    }

    public static string ColorTextSE(string context, string clrCode)
    {
        return "<color=" + clrCode + ">" + context + colorEnd;
    }

    public static string ColorText(string context, Color clr)
    {
        return "<color=" + ColorCode(clr) + ">" + context + colorEnd;
    }

    /// <summary>
    /// The S variants open a color tag without closing it, so the caller must append colorEnd.
    /// </summary>
    public static string ColorTextS(string context, string clrCode)
    {
        return "<color=" + clrCode + ">" + context;
    }

    public static string ColorTextS(string context, Color clr)
    {
        return "<color=" + ColorCode(clr) + ">" + context;
    }
}

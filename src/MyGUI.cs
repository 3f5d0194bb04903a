/*
 * Draws Unity IMGUI text with an outline or drop shadow by painting a tag-stripped copy of it at
 * small offsets in a shared style, then the real text on top. Button and SelectionGrid draw their
 * controls without captions and paint the captions through Label, copying font, size, alignment
 * and wrap from the caller's style into the shared NameStyle first.
 */
using System;
using UnityEngine;
using System.Text.RegularExpressions;

public class MyGUI
{



	/// <summary>
	/// Scratch styles reused and overwritten by every call, so their settings only hold within one
	/// call.
	/// </summary>
	public static GUIStyle NameStyle = new GUIStyle();
	public static GUIStyle FrameStyle = new GUIStyle();
	public static Color FrameColor = new Color(0.3372549F, 0.21960786F, 0.11764707F);

    public static float fFramePix = 1F;

	public static bool Button(Rect rect, string strName, GUIStyle btnStyle, Color framColor = new Color() )
	{
		// Returns before painting the caption on the event where the click registers.
		if(GUI.Button(rect,string.Empty, btnStyle))
			return true;
		NameStyle.font = btnStyle.font;
		NameStyle.fontSize = btnStyle.fontSize;
		NameStyle.alignment = btnStyle.alignment;
		NameStyle.wordWrap = btnStyle.wordWrap;
		NameStyle.normal.textColor = btnStyle.normal.textColor;
		Label(rect, strName, NameStyle, fFramePix, framColor);
		return false;
	}

	public static void Label(Rect rect, string strContent, GUIStyle style, float fFramePix = 1F, Color framColor = new Color())
	{
		if(Event.current.type != EventType.Repaint  || strContent == null)
			return ;

		// An all-zero colour, the parameter default, selects FrameColor.
		if(framColor.r == 0 && framColor.g == 0 && framColor.b == 0 && framColor.a == 0)
			FrameStyle.normal.textColor = FrameColor;
		else
			FrameStyle.normal.textColor = framColor;
		FrameStyle.font = style.font;
		FrameStyle.fontSize = style.fontSize;
		FrameStyle.alignment = style.alignment;
		FrameStyle.wordWrap = style.wordWrap;

		// The outline takes the text style's alpha, so fading text fades its outline too.
		FrameStyle.normal.textColor = new Color(FrameStyle.normal.textColor.r, FrameStyle.normal.textColor.g, FrameStyle.normal.textColor.b, style.normal.textColor.a);

		// Removes anything between angle brackets, so embedded colour tags cannot recolour the
		// outline copies.
		string FrameNoColor = Regex.Replace(strContent, "<[^>]+>", string.Empty);
		// Four copies shifted right, left, down and up by fFramePix form the outline; the real
		// text must be drawn last to sit on top.
		GUI.Label(new Rect(rect.x + fFramePix, rect.y, rect.width, rect.height), FrameNoColor, FrameStyle);
		GUI.Label(new Rect(rect.x - fFramePix, rect.y, rect.width, rect.height), FrameNoColor, FrameStyle);
		GUI.Label(new Rect(rect.x, rect.y + fFramePix, rect.width, rect.height), FrameNoColor, FrameStyle);
		GUI.Label(new Rect(rect.x, rect.y - fFramePix, rect.width, rect.height), FrameNoColor, FrameStyle);
		GUI.Label(rect, strContent, style);
	}

    public static void LabelShadow(Rect rect, string strContent, GUIStyle style)
    {
        if (Event.current.type != EventType.Repaint || strContent == null)
            return;
        FrameStyle.font = style.font;
        FrameStyle.fontSize = style.fontSize;
        FrameStyle.alignment = style.alignment;
        FrameStyle.wordWrap = style.wordWrap;
        FrameStyle.normal.textColor = Color.black;
        string FrameNoColor = Regex.Replace(strContent, "<[^>]+>", string.Empty);
        // One black copy shifted down and right forms the shadow.
        GUI.Label(new Rect(rect.x + fFramePix, rect.y + fFramePix, rect.width, rect.height), FrameNoColor, FrameStyle);
        GUI.Label(rect, strContent, style);
    }

	public static int SelectionGrid(Rect rect, int selected, string[] texts, int xCount, GUIStyle btnStyle, Color framColor = new Color())
	{
		if(xCount > texts.Length)
			xCount = texts.Length;

		// Empty captions make the grid draw cells only; the array is reallocated on each call.
		textsNuLL = new string[texts.Length];
		selected = GUI.SelectionGrid(rect, selected, textsNuLL, xCount, btnStyle);

		Rect[] ListRect = new Rect[texts.Length];
		float fWidth = rect.width  / xCount;
		// For example, 5 texts with xCount 2 give 3 rows, each a third of the rect's height.
		int nCountY = (int)Mathf.Ceil(ListRect.Length / (float)xCount);
		float fHeight = rect.height / nCountY;

		for(int i = 0; i < ListRect.Length; ++i)
		{
			float fX = (i % xCount) * fWidth;
			// Integer row index: for i = 3 and xCount 2, (3 - 1) / 2 = row 1.
			float fY = ((i - i % xCount)/xCount) * fHeight;
			ListRect[i] = new Rect(rect.x + fX, rect.y + fY , fWidth ,fHeight);
		}

		NameStyle.font = btnStyle.font;
		NameStyle.fontSize = btnStyle.fontSize;
		NameStyle.alignment = btnStyle.alignment;
		NameStyle.wordWrap = btnStyle.wordWrap;
		for(int i = 0; i < ListRect.Length; ++i)
		{
			// The selected cell uses the style's onNormal text colour.
			if(selected == i)
				NameStyle.normal.textColor = btnStyle.onNormal.textColor;
			else
				NameStyle.normal.textColor = btnStyle.normal.textColor;
			Label(ListRect[i], texts[i], NameStyle, fFramePix, framColor);
		}
		return selected;
	}
	public static string[] textsNuLL;
}

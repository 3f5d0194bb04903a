// Stand-in for the Unity engine: GUIStyle, GUIStyleState and GUISkin; sizes are estimated from font size and text length.
using System;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public class GUIStyleState
	{
		public Texture2D background { get; set; }
		public Color textColor { get; set; } = new Color(0f, 0f, 0f, 1f);

		internal GUIStyleState Copy()
		{
			return new GUIStyleState { background = background, textColor = textColor };
		}
	}

	public class GUIStyle
	{
		static GUIStyle s_None;
		static readonly Regex tags = new Regex("</?(b|i|size|color|material|quad)\\b[^>]*>");

		public GUIStyle()
		{
			normal = new GUIStyleState();
			active = new GUIStyleState();
			onNormal = new GUIStyleState();
			padding = new RectOffset(0, 0, 0, 0);
			margin = new RectOffset(0, 0, 0, 0);
			border = new RectOffset(0, 0, 0, 0);
		}

		public GUIStyle(GUIStyle other)
		{
			normal = other.normal.Copy();
			active = other.active.Copy();
			onNormal = other.onNormal.Copy();
			padding = Copy(other.padding);
			margin = Copy(other.margin);
			border = Copy(other.border);
			font = other.font;
			fontSize = other.fontSize;
			fontStyle = other.fontStyle;
			alignment = other.alignment;
			wordWrap = other.wordWrap;
			clipping = other.clipping;
			richText = other.richText;
			fixedWidth = other.fixedWidth;
			fixedHeight = other.fixedHeight;
		}

		static RectOffset Copy(RectOffset o)
		{
			return new RectOffset(o.left, o.right, o.top, o.bottom);
		}

		public static GUIStyle none { get { return s_None ?? (s_None = new GUIStyle()); } }

		// A style named by a string comes from GUI.skin; the stand-in's skin names none of its styles.
		public static implicit operator GUIStyle(string str)
		{
			return none;
		}

		/// <summary>
		/// normal, active and onNormal cannot be replaced here; Unity lets them be set.
		/// </summary>
		public GUIStyleState normal { get; }
		public GUIStyleState active { get; }
		public GUIStyleState onNormal { get; }
		public RectOffset padding { get; set; }
		public RectOffset margin { get; set; }
		public RectOffset border { get; set; }
		public Font font { get; set; }
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
		public bool wordWrap { get; set; }
		public TextClipping clipping { get; set; }
		public bool richText { get; set; } = true;
		public float fixedWidth { get; set; }
		public float fixedHeight { get; set; }

		float Size { get { return fontSize > 0 ? fontSize : 14; } }

		string[] Lines(GUIContent content)
		{
			string t = content == null || content.text == null ? "" : content.text;
			return (richText ? tags.Replace(t, "") : t).Split('\n');
		}

		// CJK and other full-width characters take a whole em, the rest about 0.6 of one.
		float Width(string line)
		{
			float w = 0f;
			foreach (char c in line)
				w += c >= '\u2e80' ? 1f : 0.6f;
			return w * Size;
		}

		public Vector2 CalcSize(GUIContent content)
		{
			string[] lines = Lines(content);
			float w = 0f;
			foreach (string line in lines)
				w = Math.Max(w, Width(line));
			return new Vector2(fixedWidth != 0f ? fixedWidth : w + padding.horizontal, fixedHeight != 0f ? fixedHeight : lines.Length * Size * 1.2f + padding.vertical);
		}

		public float CalcHeight(GUIContent content, float width)
		{
			if (fixedHeight != 0f)
				return fixedHeight;
			float room = width - padding.horizontal;
			int count = 0;
			foreach (string line in Lines(content))
				count += wordWrap && room > 0f ? Math.Max(1, (int)Math.Ceiling(Width(line) / room - 0.001f)) : 1;
			return count * Size * 1.2f + padding.vertical;
		}
	}

	public sealed class GUISkin
	{
		/// <summary>
		/// The skin offers only a text area style; Unity's GUISkin also carries label, button, box,
		/// window and other styles.
		/// </summary>
		public GUIStyle textArea { get; } = new GUIStyle { wordWrap = true, padding = new RectOffset(3, 3, 3, 3), normal = { textColor = new Color(0.8f, 0.8f, 0.8f, 1f) } };
	}
}

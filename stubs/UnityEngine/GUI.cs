// Stand-in for the Unity engine: the immediate-mode GUI controls, groups and windows.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public delegate void WindowFunction(int id);

		struct Clip { public Vector2 offset; public Rect screen; }
		sealed class Win { public int id; public Rect rect; public WindowFunction func; public string text; public Matrix4x4 matrix; }

		static readonly List<Clip> clips = new List<Clip>();
		static readonly List<Win> windows = new List<Win>();
		static int nextId;
		static GUISkin s_Skin;
		internal static bool focusTaken;

		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static bool enabled { get; set; } = true;
		public static Color color { get; set; } = Color.white;
		public static bool changed { get; set; }
		public static int depth { get; set; }
		public static GUISkin skin { get { return s_Skin ?? (s_Skin = new GUISkin()); } set { s_Skin = value; } }

		// Unity resets these at the start of every OnGUI call.
		internal static void Begin(int call, int callDepth)
		{
			matrix = Matrix4x4.identity;
			enabled = true;
			color = Color.white;
			changed = false;
			depth = callDepth;
			nextId = (call + 1) << 20;
			windows.Clear();
			ResetClips();
		}

		static void ResetClips()
		{
			clips.Clear();
			clips.Add(new Clip { offset = new Vector2(0f, 0f), screen = new Rect(0f, 0f, Screen.width, Screen.height) });
		}

		// Windows are drawn after the rest of the call, so they lie on top, and take the clicks that land on them.
		internal static void EndCall()
		{
			Event e = Event.current;
			var list = new List<Win>(windows);
			windows.Clear();
			if (e.type != EventType.Repaint && e.type != EventType.Layout)
				list.Reverse();
			foreach (Win w in list)
			{
				matrix = w.matrix;
				ResetClips();
				GUIHost.Record("window", w.rect, w.text);
				BeginGroup(w.rect);
				w.func(w.id);
				if (e.type == EventType.MouseDown && new Rect(0f, 0f, w.rect.width, w.rect.height).Contains(e.mousePosition))
					e.Use();
				ResetClips();
			}
		}

		static Clip Top { get { return clips[clips.Count - 1]; } }

		internal static Vector2 ToScreen(Vector2 p)
		{
			Matrix4x4 m = matrix;
			float x = p.x + Top.offset.x, y = p.y + Top.offset.y;
			return new Vector2(m.m00 * x + m.m01 * y + m.m03, m.m10 * x + m.m11 * y + m.m13);
		}

		internal static Vector2 ToLocal(Vector2 s)
		{
			if (!Top.screen.Contains(s))
				return new Vector2(-10000f, -10000f);
			Matrix4x4 m = matrix;
			float dx = s.x - m.m03, dy = s.y - m.m13, det = m.m00 * m.m11 - m.m01 * m.m10;
			return new Vector2((m.m11 * dx - m.m01 * dy) / det - Top.offset.x, (m.m00 * dy - m.m10 * dx) / det - Top.offset.y);
		}

		// The on-screen rectangle of a rect in the current group, cut to what the groups leave visible.
		internal static Rect ToScreenClipped(Rect r)
		{
			Vector2 a = ToScreen(new Vector2(r.x, r.y)), b = ToScreen(new Vector2(r.x + r.width, r.y)), c = ToScreen(new Vector2(r.x, r.y + r.height)), d = ToScreen(new Vector2(r.x + r.width, r.y + r.height));
			float x0 = Math.Min(Math.Min(a.x, b.x), Math.Min(c.x, d.x)), x1 = Math.Max(Math.Max(a.x, b.x), Math.Max(c.x, d.x));
			float y0 = Math.Min(Math.Min(a.y, b.y), Math.Min(c.y, d.y)), y1 = Math.Max(Math.Max(a.y, b.y), Math.Max(c.y, d.y));
			Rect s = Top.screen;
			x0 = Math.Max(x0, s.x); y0 = Math.Max(y0, s.y);
			x1 = Math.Min(x1, s.x + s.width); y1 = Math.Min(y1, s.y + s.height);
			return new Rect(x0, y0, x1 - x0, y1 - y0);
		}

		internal static Vector2 Unclip(Vector2 p)
		{
			return new Vector2(p.x + Top.offset.x, p.y + Top.offset.y);
		}

		static bool Hit(Rect r)
		{
			return enabled && r.Contains(Event.current.mousePosition);
		}

		public static void BeginGroup(Rect position)
		{
			Clip top = Top;
			clips.Add(new Clip { offset = new Vector2(top.offset.x + position.x, top.offset.y + position.y), screen = ToScreenClipped(position) });
		}

		public static void BeginGroup(Rect position, string text)
		{
			BeginGroup(position);
		}

		public static void EndGroup()
		{
			// Extra EndGroup calls are ignored here once only the screen clip is left; Unity
			// reports an error for an EndGroup without a matching BeginGroup.
			if (clips.Count > 1)
				clips.RemoveAt(clips.Count - 1);
		}

		/// <summary>
		/// The style is ignored, and the record keeps only the kind, rect and text; Unity lays out
		/// and draws the text with the style.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style)
		{
			GUIHost.Record("label", position, text);
		}

		public static void Label(Rect position, string text)
		{
			GUIHost.Record("label", position, text);
		}

		public static void Box(Rect position, string text)
		{
			GUIHost.Record("box", position, text);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			if (image != null)
				GUIHost.Record("texture", position, "");
		}

		/// <summary>
		/// The scale mode and alpha blending are ignored; Unity fits the image to the rect by the
		/// scale mode.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend)
		{
			DrawTexture(position, image);
		}

		static bool DoButton(Rect position, string text, string kind)
		{
			int id = ++nextId;
			Event e = Event.current;
			switch (e.type)
			{
				case EventType.MouseDown:
					if (Hit(position))
					{
						GUIUtility.hotControl = id;
						e.Use();
					}
					break;
				case EventType.MouseUp:
					if (GUIUtility.hotControl == id)
					{
						GUIUtility.hotControl = 0;
						e.Use();
						if (Hit(position))
						{
							changed = true;
							return true;
						}
					}
					break;
				case EventType.Repaint:
					GUIHost.Record(kind, position, text);
					return kind == "repeatbutton" && GUIUtility.hotControl == id && Hit(position);
			}
			return false;
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return DoButton(position, text, "button");
		}

		public static bool RepeatButton(Rect position, string text, GUIStyle style)
		{
			return DoButton(position, text, "repeatbutton");
		}

		public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
		{
			return DoButton(position, text, "toggle") ? !value : value;
		}

		public static string TextArea(Rect position, string text, GUIStyle style)
		{
			return TextArea(position, text, -1, style);
		}

		public static string TextArea(Rect position, string text, int maxLength, GUIStyle style)
		{
			int id = ++nextId;
			Event e = Event.current;
			text = text ?? "";
			switch (e.type)
			{
				case EventType.MouseDown:
					if (Hit(position))
					{
						GUIUtility.hotControl = GUIUtility.keyboardControl = id;
						focusTaken = true;
						e.Use();
					}
					break;
				case EventType.MouseUp:
					if (GUIUtility.hotControl == id)
					{
						GUIUtility.hotControl = 0;
						e.Use();
					}
					break;
				case EventType.KeyDown:
					if (GUIUtility.keyboardControl != id || !enabled)
						break;
					// Text is only added at the end, and Backspace only drops the last character;
					// Unity's text area edits at a movable cursor and handles the arrow keys.
					if (e.keyCode == KeyCode.Backspace && text.Length > 0)
						text = text.Substring(0, text.Length - 1);
					else if (e.character != '\0' && (maxLength < 0 || text.Length < maxLength))
						text += e.character;
					else
						break;
					changed = true;
					e.Use();
					break;
				case EventType.Repaint:
					GUIHost.Record("textarea", position, text);
					break;
			}
			return text;
		}

		static int DoGrid(Rect position, int selected, string[] texts, int xCount, string kind)
		{
			int id = ++nextId;
			Event e = Event.current;
			int n = texts.Length, rows = (n + xCount - 1) / xCount;
			Func<int, Rect> cell = i => new Rect(position.x + i % xCount * position.width / xCount, position.y + i / xCount * position.height / rows, position.width / xCount, position.height / rows);
			int under = -1;
			for (int i = 0; i < n && e.type != EventType.Repaint; i++)
				if (Hit(cell(i)))
					under = i;
			switch (e.type)
			{
				case EventType.MouseDown:
					if (under >= 0)
					{
						GUIUtility.hotControl = id;
						e.Use();
					}
					break;
				case EventType.MouseUp:
					if (GUIUtility.hotControl == id)
					{
						GUIUtility.hotControl = 0;
						e.Use();
						if (under >= 0)
						{
							changed = true;
							return under;
						}
					}
					break;
				case EventType.Repaint:
					for (int i = 0; i < n; i++)
						GUIHost.Record(kind, cell(i), texts[i] ?? "");
					break;
			}
			return selected;
		}

		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount, GUIStyle style)
		{
			return DoGrid(position, selected, texts, xCount, "selectiongrid");
		}

		public static int Toolbar(Rect position, int selected, string[] texts, GUIStyle style)
		{
			return DoGrid(position, selected, texts, texts.Length, "toolbar");
		}

		/// <summary>
		/// Returns nothing and ignores the style; Unity's GUI.Window returns the window's rect,
		/// which may have been moved.
		/// </summary>
		public static void Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
		{
			windows.Add(new Win { id = id, rect = clientRect, func = func, text = text ?? "", matrix = matrix });
		}

		public static void Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Window(id, clientRect, func, text, GUIStyle.none);
		}

		public static void BringWindowToFront(int windowID)
		{
			int i = windows.FindIndex(w => w.id == windowID);
			if (i < 0)
				return;
			Win win = windows[i];
			windows.RemoveAt(i);
			windows.Add(win);
		}
	}
}

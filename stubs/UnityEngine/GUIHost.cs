// Stand-in for the Unity engine: the OnGUI event loop and the record of what each Repaint draws.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class DrawnControl { public string Kind; public Rect Rect; public string Text; }

	public static class GUIHost
	{
		static List<DrawnControl> drawing;
		static Dictionary<Action, int> depths = new Dictionary<Action, int>();

		public static List<DrawnControl> LastRepaint { get; private set; } = new List<DrawnControl>();

		public static void RunOnGUI(IList<Action> onGUICalls)
		{
			var mouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			var events = new List<Event>();
			foreach (KeyCode k in Enum.GetValues(typeof(KeyCode)))
				if (Input.GetKeyUp(k))
					events.Add(new Event(EventType.KeyUp, mouse) { keyCode = k });
			// Only the left button gives mouse events here; Unity also sends MouseDown and MouseUp
			// for the other buttons.
			if (Input.GetMouseButtonDown(0))
				events.Add(new Event(EventType.MouseDown, mouse));
			if (Input.GetMouseButtonUp(0))
				events.Add(new Event(EventType.MouseUp, mouse));
			foreach (KeyCode k in Input.keysDownThisFrame)
				events.Add(new Event(EventType.KeyDown, mouse) { keyCode = k });
			string typed = Input.inputString ?? "";
			if (GUIUtility.keyboardControl == 0 && TouchScreenKeyboard.open != null)
				TouchScreenKeyboard.open.Type(typed, Input.keysDownThisFrame);
			else
				foreach (char c in typed)
					if (c != '\b')
						events.Add(new Event(EventType.KeyDown, mouse) { character = c == '\r' ? '\n' : c });
			events.Add(new Event(EventType.Layout, mouse));

			// Lower GUI.depth lies on top: drawn last, and first to see input.
			List<int> drawOrder = Enumerable.Range(0, onGUICalls.Count).OrderByDescending(i => depths.TryGetValue(onGUICalls[i], out int d) ? d : 0).ToList();
			List<int> inputOrder = Enumerable.Reverse(drawOrder).ToList();
			var next = new Dictionary<Action, int>();
			foreach (Event e in events)
				Pass(onGUICalls, inputOrder, e, next);
			drawing = new List<DrawnControl>();
			Pass(onGUICalls, drawOrder, new Event(EventType.Repaint, mouse), next);
			LastRepaint = drawing;
			drawing = null;
			depths = next;
		}

		static void Pass(IList<Action> calls, List<int> order, Event e, Dictionary<Action, int> next)
		{
			EventType type = e.type;
			GUI.focusTaken = false;
			foreach (int i in order)
			{
				Action call = calls[i];
				Event.current = e;
				GUI.Begin(i, depths.TryGetValue(call, out int d) ? d : 0);
				try
				{
					call();
					GUI.EndCall();
				}
				catch (Exception ex)
				{
					Console.Error.WriteLine(ex);
				}
				next[call] = GUI.depth;
			}
			Event.current = null;
			if (type == EventType.MouseDown && !GUI.focusTaken)
				GUIUtility.keyboardControl = 0;
			if (type == EventType.MouseUp)
				GUIUtility.hotControl = 0;
		}

		// Adds a control to the Repaint record, at its on-screen place; nothing outside a Repaint pass or outside the visible area.
		internal static void Record(string kind, Rect rect, string text)
		{
			if (drawing == null)
				return;
			Rect r = GUI.ToScreenClipped(rect);
			if (r.width > 0f && r.height > 0f)
				drawing.Add(new DrawnControl { Kind = kind, Rect = r, Text = text ?? "" });
		}
	}
}

// Stand-in for the Unity engine: Input (fed by EngineHost), KeyCode, Touch. One finger touches the screen (fingerId 0,
// Began, Stationary while held, Ended); touches are not turned into mouse presses.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal static List<KeyCode> keysDownThisFrame = new List<KeyCode>();
		static readonly List<KeyCode> keysUp = new List<KeyCode>();
		static readonly List<KeyCode> keysHeld = new List<KeyCode>();
		static bool mouseDown, mouseUp, mouseHeld;
		static int touches;
		static Touch touch;

		public static Vector3 mousePosition { get; private set; }
		public static string inputString { get; private set; } = "";
		public static int touchCount => touches;
		/// <summary>
		/// The index is ignored; Unity throws for an index not below touchCount.
		/// </summary>
		public static Touch GetTouch(int index) => touch;

		/// <summary>
		/// Only button 0 is tracked here.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
		public static bool GetKey(KeyCode key) => keysHeld.Contains(key);
		public static bool GetKeyDown(KeyCode key) => keysDownThisFrame.Contains(key);
		public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
		/// <summary>
		/// Only Fire1, tied to the left button, is known; Unity reads any button set up in the
		/// input manager and throws for unknown names.
		/// </summary>
		public static bool GetButtonDown(string buttonName) => buttonName == "Fire1" && mouseDown;

		// This frame's state from the host's next queued step (none: nothing happens this frame).
		internal static void NextFrame(InputStep step)
		{
			mouseDown = mouseUp = false;
			keysDownThisFrame.Clear();
			keysUp.Clear();
			inputString = "";
			// A finger lifted last frame is gone; one still down stays where it is.
			if (touch.phase == TouchPhase.Ended) touches = 0;
			else if (touches > 0) touch.phase = TouchPhase.Stationary;
			if (step == null) return;
			if (step.touch != 0)
			{
				touches = 1;
				touch = new Touch { fingerId = 0, position = new Vector2(step.point.x, Screen.height - step.point.y),
					phase = step.touch == 1 ? TouchPhase.Began : TouchPhase.Ended };
			}
			if (step.mouse != 0)
			{
				mousePosition = new Vector3(step.point.x, Screen.height - step.point.y, 0);
				mouseDown = step.mouse == 1;
				mouseUp = step.mouse == 2;
				mouseHeld = mouseDown;
			}
			inputString = step.text;
			if (step.key != KeyCode.None) (step.keyUp ? keysUp : keysDownThisFrame).Add(step.key);
			if (step.keyUp) keysHeld.Remove(step.key);
			else if (step.key != KeyCode.None) keysHeld.Add(step.key);
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, KeypadEnter = 271,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Mouse0 = 323, Mouse1, Mouse2
	}
}

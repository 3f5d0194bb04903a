// Stand-in for the Unity engine: the on-screen keyboard of a phone, fed with the text typed at the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchScreenKeyboardType { Default }

	public class TouchScreenKeyboard
	{
		internal static TouchScreenKeyboard open;
		bool isActive;

		public string text { get; set; }
		public bool done { get; private set; }

		public bool active
		{
			get { return isActive; }
			set
			{
				isActive = value;
				if (value)
					open = this;
				else if (open == this)
					open = null;
			}
		}

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default, bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string textPlaceholder = "")
		{
			return new TouchScreenKeyboard { text = text ?? "", active = true };
		}

		// Return closes the keyboard as its done key does.
		internal void Type(string typed, List<KeyCode> keys)
		{
			foreach (char c in typed)
				if (c != '\b' && c != '\r' && c != '\n')
					text += c;
			if (keys.Contains(KeyCode.Backspace) && text.Length > 0)
				text = text.Substring(0, text.Length - 1);
			if (keys.Contains(KeyCode.Return))
			{
				done = true;
				active = false;
			}
		}
	}
}

// Stand-in for the Unity engine: the GUI event being handled (Event, EventType).
namespace UnityEngine
{
	public enum EventType
	{
		MouseDown = 0,
		MouseUp = 1,
		KeyDown = 4,
		KeyUp = 5,
		Repaint = 7,
		Layout = 8,
		Used = 12
	}

	public sealed class Event
	{
		readonly Vector2 screenMouse;

		internal Event(EventType type, Vector2 screenMouse)
		{
			this.type = type;
			this.screenMouse = screenMouse;
		}

		public static Event current { get; set; }
		public EventType type { get; set; }
		public KeyCode keyCode { get; set; }
		public char character { get; set; }
		// In the coordinates of the current group and GUI.matrix; far away when outside what the groups leave visible.
		public Vector2 mousePosition { get { return GUI.ToLocal(screenMouse); } }

		public void Use()
		{
			type = EventType.Used;
		}
	}
}

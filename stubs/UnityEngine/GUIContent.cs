// Stand-in for the Unity engine: GUIContent, the text a control shows.
namespace UnityEngine
{
	public class GUIContent
	{
		public GUIContent() : this("")
		{
		}

		public GUIContent(string text)
		{
			this.text = text;
		}

		public string text { get; set; }
	}
}

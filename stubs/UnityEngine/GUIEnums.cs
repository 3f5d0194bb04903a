// Stand-in for the Unity engine: the enums of GUI text and image styling.
namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public enum FontStyle { Normal, Bold, Italic }

	public enum TextClipping { Overflow, Clip }

	public enum ScaleMode { StretchToFill }
}

// Stand-in for the Unity engine: GUIUtility, the GUI's matrix helpers and its hot and keyboard controls.
namespace UnityEngine
{
	public static class GUIUtility
	{
		internal static int hotControl;
		internal static int keyboardControl;

		// As Unity does, the pivot is taken in the current group, and the change goes before the GUI.matrix already set.
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
		{
			Vector3 p = GUI.Unclip(pivotPoint);
			GUI.matrix = Matrix4x4.TRS(p, Quaternion.identity, new Vector3(scale.x, scale.y, 1f)) * Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one) * GUI.matrix;
		}

		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			Vector3 p = GUI.Unclip(pivotPoint);
			GUI.matrix = Matrix4x4.TRS(p, Quaternion.Euler(0f, 0f, angle), Vector3.one) * Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}
}

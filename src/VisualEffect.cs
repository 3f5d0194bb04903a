using UnityEngine;

/// <summary>
/// An effect model played on a unit: bound to a bone for binding_time, shown from start_point
/// for valid_time seconds.
/// </summary>
public class VisualEffect
{
	public string asset;
	public string binding;
	public float start_point;
	public float valid_time;
	public float binding_time;
	public float scale = 1f;
	public Vector3 offset;
	public Vector3 euler;
}

/*
 * Scene area record: ids, type, start flag, name, center point, and x/z extents.
 */
using UnityEngine;

public class FieldArea
{
	public int scene_id;

	public int id;

	public AreaType type;

	public AreaStartFlag start_flag;

	public string name;

	public Vector3 center;

	public float size_x;

	public float size_z;
}

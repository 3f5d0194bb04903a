/*
 * Reference-counted holder for one texture or prefab. The count starts at 1. Process raises or
 * lowers it, and once it falls below 1 the object is released and true is returned.
 */
using System;
using UnityEngine;

public class GameResource
{
	public static short RES_TEXTURE = 1;

	public static short RES_PREFAB = 2;

	public Texture2D tex;

	public GameObject go;

	public int count;

	private int type;

	private bool isResLoad;

	/// <summary>
	/// type decides which field obj is cast into. Any other type value stores neither.
	/// </summary>
	public GameResource(UnityEngine.Object obj, int type, bool resload = false)
	{
		this.type = type;
		if (type == GameResource.RES_TEXTURE)
		{
			this.tex = (Texture2D)obj;
		}
		else if (type == GameResource.RES_PREFAB)
		{
			this.go = (GameObject)obj;
		}
		this.count = 1;
		this.isResLoad = resload;
	}

	/// <summary>
	/// For example, from count 1 a single Process(false) gives 0, frees the object and returns
	/// true. Process(true) first would give 2 instead.
	/// </summary>
	public bool Process(bool load)
	{
		if (load)
		{
			this.count++;
		}
		else
		{
			this.count--;
		}
		if (this.count < 1)
		{
			if (this.type == GameResource.RES_TEXTURE)
			{
				// Assets obtained through Resources are released with UnloadAsset; other textures
				// are destroyed.
				if (this.isResLoad)
				{
					Resources.UnloadAsset(this.tex);
				}
				else
				{
					UnityEngine.Object.Destroy(this.tex);
				}
				this.tex = null;
			}
			else if (this.type == GameResource.RES_PREFAB)
			{
				UnityEngine.Object.Destroy(this.go);
				this.go = null;
			}
			return true;
		}
		return false;
	}
}

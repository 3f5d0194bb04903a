/*
 * Loads an icon texture by file name on first access to Icon and caches it. FreeIcon releases it,
 * so the next access loads it again.
 */
using UnityEngine;

public class IconObject
{
	public string icon_file;

	private bool is_loaded;

	private Texture2D icon;

	public Texture2D Icon
	{
		get
		{
			if (!this.is_loaded)
			{
				this.icon = Resource.GetIcon(this.icon_file, 0, 0, false, false);
				this.is_loaded = true;
			}
			return this.icon;
		}
	}

	/// <summary>
	/// Does nothing if the icon was never loaded, so repeated calls are harmless.
	/// </summary>
	public virtual void FreeIcon()
	{
		if (this.is_loaded)
		{
			Resource.FreeIcon(this.icon_file);
			this.is_loaded = false;
		}
	}
}

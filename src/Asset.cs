using UnityEngine;

/// <summary>
/// A loaded asset bundle entry in AssetManager's cache.
/// </summary>
public class Asset
{
	public string asset_name;
	public string full_path;
	public Object main_asset;
	public AssetBundle assset_bundle;
	public int reference_count;
	public bool is_reside;
}

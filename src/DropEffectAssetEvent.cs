/*
 * Asset-load callback that spawns an effect and attaches it at the origin of a given root object.
 * It returns false when the root is gone.
 */
using System;
using UnityEngine;

public class DropEffectAssetEvent : IAssetEvent
{
	public GameObject root;

	public DropEffectAssetEvent(string asset, GameObject data) : base(asset)
	{
		this.root = data;
	}

	public override bool OnAssetLoad(Asset asset)
	{
		// Unity's == also treats destroyed objects as null, so a root destroyed during loading
		// spawns nothing.
		if (this.root == null)
		{
			return false;
		}
		GameObject gameObject = UnityEngine.Object.Instantiate(asset.main_asset, this.root.transform.position, Quaternion.identity) as GameObject;
		gameObject.transform.parent = this.root.transform;
		// Reset after parenting so the effect sits exactly on the root's origin.
		gameObject.transform.localPosition = Vector3.zero;
		return true;
	}

	public override void OnAssetLoadFailed(string error)
	{
	}
}

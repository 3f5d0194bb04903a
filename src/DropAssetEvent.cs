/*
 * Asset-load callback for a dropped item. It spawns the loaded model at the drop position and
 * scales it by fScale. It then attaches DropState with the drop data. For drops whose bIdType
 * isn't 1, it starts a second load of a quality glow effect that is parented under the new object.
 */
using System;
using UnityEngine;

public class DropAssetEvent : IAssetEvent
{
	/// <summary>
	/// Indexed by bPinZhi after clamping, so with six entries the valid qualities are 0 to 5.
	/// </summary>
	private static string[] drop_effect = new string[]
	{
		"gx_baiguang",
		"gx_lvguang",
		"gx_languang",
		"gx_ziguang",
		"gx_chengguang",
		"gx_jinguang"
	};

	public Drop data;

	public DropAssetEvent(string asset, Drop data) : base(asset)
	{
		this.data = data;
	}

	public override bool OnAssetLoad(Asset asset)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(asset.main_asset, data.pos, Quaternion.identity) as GameObject;
		gameObject.transform.localScale *= data.fScale;
		DropState dropState = gameObject.AddComponent<DropState>();
		dropState.InitData(this.data, null);
		if (this.data.bIdType != 1)
		{
			// Clamps the quality and writes it back into data. For example, quality 9 is stored as
			// 5 and uses the last effect.
			this.data.bPinZhi = (byte)Mathf.Clamp((int)this.data.bPinZhi, 0, DropAssetEvent.drop_effect.Length - 1);
			Control.assetManager.LoadAsset(new DropEffectAssetEvent(DropAssetEvent.drop_effect[(int)this.data.bPinZhi], gameObject), Resource.S_DIR + "ef/sk/");
		}
		return true;
	}

	public override void OnAssetLoadFailed(string error)
	{
	}
}

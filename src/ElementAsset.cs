using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A loaded character part: a skinned renderer with its bone names and materials, or a model
/// attached to a bone.
/// </summary>
public class ElementAsset
{
	public bool isSkinElement;
	public bool NotFountAsset;
	public Object rendererObject;
	public string[] bonenames;
	public Dictionary<string, Material> materials;

	public ElementAsset(bool isSkinElement)
	{
		this.isSkinElement = isSkinElement;
	}

	public string[] GetBoneNames()
	{
		return bonenames;
	}

	public GameObject GetElementModel()
	{
		return Object.Instantiate(rendererObject) as GameObject;
	}

	/// <summary>
	/// A new renderer object wearing the named material; the caller destroys it after use.
	/// </summary>
	public SkinnedMeshRenderer GetSkinnedMeshRenderer(string materialName)
	{
		GameObject go = Object.Instantiate(rendererObject) as GameObject;
		SkinnedMeshRenderer smr = go.GetComponent<SkinnedMeshRenderer>();
		if (materials != null && materials.ContainsKey(materialName))
		{
			smr.material = materials[materialName];
		}
		return smr;
	}
}

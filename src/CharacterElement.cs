using System.Collections.Generic;

/// <summary>
/// One part of a character's look: its category (tb, yf, xy, wq, cb), material and bundle.
/// </summary>
public class CharacterElement
{
	public static List<string> notSkinElement = new List<string> { "cb", "xy" };

	public string strCategory;
	public string strMaterialName;
	public string strAssetBundleName;
	public string strBlindName;
	public string strOldAsset;
	public bool NotFoundAsset;

	public CharacterElement(string category, string material, string assetBundleName)
	{
		strCategory = category;
		strMaterialName = material;
		strAssetBundleName = assetBundleName;
	}

	public bool isSkinElement
	{
		get { return !notSkinElement.Contains(strCategory); }
	}

	public static CharacterElement Clone(CharacterElement element)
	{
		return (CharacterElement)element.MemberwiseClone();
	}

	/// <summary>
	/// Category of a fashion slot: 1 head, 2 clothes, 3 cloud, 4 weapon, 5 wings.
	/// </summary>
	public static string GetElementCategory(int position)
	{
		switch (position)
		{
			case 1: return "tb";
			case 2: return "yf";
			case 3: return "xy";
			case 4: return "wq";
			case 5: return "cb";
		}
		return string.Empty;
	}
}

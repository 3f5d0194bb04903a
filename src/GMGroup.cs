using System.Collections.Generic;

/// <summary>
/// Named, numbered group of GMItem entries; its list starts empty.
/// </summary>
public class GMGroup
{
	public int id;

	public string name;

	public List<GMItem> GMItemList;

	public GMGroup()
	{
		this.GMItemList = new List<GMItem>();
	}
}

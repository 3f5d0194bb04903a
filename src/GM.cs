/*
 * Root of a GM command tree whose GMGroup list starts empty.
 */
using System.Collections.Generic;

public class GM
{
	public List<GMGroup> GMGroupList;

	public GM()
	{
		this.GMGroupList = new List<GMGroup>();
	}
}

/*
 * Data record holding an id, a button position id and a name, empty by default.
 */
using UnityEngine;

public class MyYewai
{
	public int	changjing_id;
	public int	changjing_btn_pos_id;
	public string changjing_name = string.Empty;
}

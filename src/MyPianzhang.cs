/*
 * Data record holding an id, a button position id and a name, empty by default.
 */
using UnityEngine;

public class MyPianzhang
{
	public int	pianzhang_id;
	public int	pianzhang_btn_pos_id;
	public string pianzhang_name = string.Empty;
}

/*
 * Data record for one plate: ids, picture and button positions, type, level and status, plus lists
 * of MyPianzhang and MyYewai entries; isFilled starts false.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyPlate
{
	public int id;
	public string name;
	public int pic;
	public int pic_pos;
	public int btn_pos;
	public byte type;
	public int level;
	public byte status;

	public int big_pic_pos;
	public int big_pic;

	public List<MyPianzhang> pianzhang;

	public List<MyYewai> changjing;

	public bool isFilled = false;
}

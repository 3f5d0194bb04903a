/*
 * Data record for one fashion entry. It holds id, type, level, name, icon and model names,
 * remaining time, and attribute strings. It also holds normal and gray textures, plus crafting
 * requirements: role level, needed item name, material id, counts, icon and quality.
 */
using System.Collections.Generic;
using UnityEngine;

public class Fashions
{
	public int id;

	public int type;

	public int level;

	public string icon;

	public string name;

	public string model_name;

	public float shengyu_time;

	public List<string> listAttrs;

	public Texture2D icon_shizhuang;

	public Texture2D icon_graytex;

	public int hecheng_falg;

	public int juese_dengji;

	public string needshizhuang_name;

	public int cailiao_id;

	public int cailiao_shuliang;

	public int cailiao_zongshuliang;

	public Texture2D icon_cailiao;

	public string cailiao_icon;

	public int pinzhi;

	public int cailiao_pinzhi;

	public FashionDressLimitTimeEvent limitTimeEvent;
}

/*
 * Data holder for one fashion item, built on BaseObject. It has a slot position, a Dress, the
 * Fashions entries, and an int-keyed attribute map. It also carries activation level, time limit
 * and its event, source, and enhancement, crafting and identify settings.
 */
using System.Collections.Generic;
using UnityEngine;

public class FashionDress : BaseObject
{
	public int iPosition;

	public Dress dress;

	public List<Fashions> fashionList;

	public Dictionary<int, FashionManager.FashoinAttr> fashoinAttr;

	public int activeLevel;

	public int iLimitTime = -1;

	public EnumManager.EnumFromWhere iFromWhere;

	public PropsLimitTimeEvent limitTimeEvent;

	public int iMaxAttrCount = 2;

	public int qianghua_dengji;

	public int maxqianghua_dengji;

	public int needjuese_dengji;

	public int xiaohao_type;

	public int xiaohao_shuliang;

	public bool isCanHeCheng;

	public bool isCanQiangHua;

	public bool isCanJianDing;
}

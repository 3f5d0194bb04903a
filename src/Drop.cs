/*
 * Holds one picked-up drop: loot and item ids, counts, display data, world position and model.
 */
using UnityEngine;

// 拾取的掉落物
public class Drop
{
	public bool isShowCase;
	public long lLootRefid;
	public int iDonorRefid;
	public int iOwnerRefid;
	public int iFrameNumber;
	public int iAddtionCount; // 组队加成
	public byte bIdType; // 1 货币
	public int iItemId;
	public int iItemCount;
	public string strItemName;
	public string strItemIcon;
	public byte bPinZhi;
	public short iLevel;
	public string strDes;
	public byte bigType;
	public byte smallType;
	public byte bPos;
	public byte bPro;
	public Vector3 pos;
	public string strModel;
	/// <summary>
	/// Model scale factor; it stays 1 unless something assigns it.
	/// </summary>
	public float fScale = 1f;
}

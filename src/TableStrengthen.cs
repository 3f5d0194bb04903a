/*
 * Loads three strengthening tables once and computes the attribute bonus for an item at a given
 * strengthen level. InitTable fills listStrengAdd with base values per equip level and position,
 * and dicQualityRate with a multiplier per quality. It also fills dicStrengLevel with per-level
 * requirements and sets EquipmentManager.iMaxStrengLevel to that file's record count.
 * CalulateStrengAttr combines the base values and the quality multiplier with the requested level.
 */
using System.Collections.Generic;
using UnityEngine;

public class TableStrengthen
{
	/// <summary>
	/// A list, because rows are matched on two fields; lookups scan it in order.
	/// </summary>
	private List<EquipStrengAdd> listStrengAdd;
	private Dictionary<int, float> dicQualityRate;
	public Dictionary<int, EquipStrengLevel> dicStrengLevel;

	public class EquipStrengAdd
	{
		public int iEquipLevel;
		public int iPosition;
		public Dictionary<int, int> dicAttr;
	}

	public class EquipStrengLevel
	{
		public int iStrengLevel;
		public int iNeedPlayerLevel;
		public int iCostYinBi;
	}

	public TableStrengthen()
	{
		InitTable();
	}

	public void InitTable()
	{
		if (listStrengAdd == null)
		{
			listStrengAdd = new List<EquipStrengAdd>();

			FileIO fileIO = Resource.ReadTable("ti_qianghua_shuxing.dat", true);

			if (fileIO != null)
			{
				int iLen = fileIO.GetShort();
				Debuger.Log("InitTable【强化基数属性表】Len = " + iLen);


				for (int i = 0; i < iLen; ++i)
				{
					EquipStrengAdd strengAdd = new EquipStrengAdd();
					// Each record is an int equip level, a byte position, then three ints stored
					// under keys 5, 6 and 4 respectively. Non-positive values are left out.
					strengAdd.iEquipLevel = fileIO.GetInt();
					strengAdd.iPosition = (int)fileIO.GetByte();
					strengAdd.dicAttr = new Dictionary<int, int>();

					int iMinAttack = fileIO.GetInt();
					int iDexAttack = fileIO.GetInt();
					int iMagAttack = fileIO.GetInt();

					if (iMinAttack > 0)
					{
						strengAdd.dicAttr.Add(5, iMinAttack);
					}

					if (iDexAttack > 0)
					{
						strengAdd.dicAttr.Add(6, iDexAttack);
					}
					if (iMagAttack > 0)
					{
						strengAdd.dicAttr.Add(4, iMagAttack);
					}

					listStrengAdd.Add(strengAdd);
				}

				fileIO.Close();
			}
		}

		if (dicQualityRate == null)
		{
			dicQualityRate = new Dictionary<int, float>();

			FileIO fileIO = Resource.ReadTable("ti_qianghua_pinzhi.dat", true);

			if (fileIO != null)
			{
				int iLen = fileIO.GetShort();
				Debuger.Log("InitTable【强化品质系数表】Len = " + iLen);

				for (int i = 0; i < iLen; ++i)
				{
					byte bEquipQuality = fileIO.GetByte();
					float fQualityValue = fileIO.GetFloat();

					dicQualityRate.Add((int)bEquipQuality, fQualityValue);
				}

				fileIO.Close();
			}
		}

		if (dicStrengLevel == null)
		{
			dicStrengLevel = new Dictionary<int, EquipStrengLevel>();

			FileIO fileIO = Resource.ReadTable("ti_qianghua.dat", true);

			if (fileIO != null)
			{
				int iLen = fileIO.GetShort();

				// Set from the record count before any row is read.
				EquipmentManager.iMaxStrengLevel = iLen;
				Debuger.Log("InitTable【强化等级表】Len = " + iLen);

				for (int i = 0; i < iLen; ++i)
				{
					EquipStrengLevel strengLevel = new EquipStrengLevel();
					// Each record is a byte level, an int required player level and an int YinBi
					// cost.
					strengLevel.iStrengLevel = (int)fileIO.GetByte();
					strengLevel.iNeedPlayerLevel = fileIO.GetInt();
					strengLevel.iCostYinBi = fileIO.GetInt();


					dicStrengLevel.Add(strengLevel.iStrengLevel, strengLevel);
				}

				fileIO.Close();
			}
		}
	}

	public Dictionary<int, int> CalulateStrengAttr(int iEquipLevel, int iPosition, int iQuality, int iStrengLevel)
	{
		if (listStrengAdd == null || listStrengAdd.Count <= 0)
		{
			return null;
		}

		if (dicQualityRate == null || dicQualityRate.Count <= 0)
		{
			return null;
		}

		Dictionary<int, int> aBaseAttr = null;
		float fQualityRate = -1;

		// The first row matching both level and position wins; later duplicates are never reached.
		for (int i = 0; i < listStrengAdd.Count; ++i)
		{
			if (listStrengAdd[i].iEquipLevel == iEquipLevel && listStrengAdd[i].iPosition == iPosition)
			{
				//找到当前穿戴的装备等级和装备位置对应的属性加成基础值
				aBaseAttr = listStrengAdd[i].dicAttr;
				break;
			}
		}

		if(dicQualityRate.ContainsKey(iQuality))
		{
			fQualityRate = dicQualityRate[iQuality];
		}

		if (aBaseAttr == null || fQualityRate == -1)
		{
			return null;
		}

		Dictionary<int,int> dicResult = new Dictionary<int,int>();
		foreach (var item in aBaseAttr)
		{
			// The bonus grows linearly with strengthen level and is rounded up. For example, base
			// 10, level 3 and quality 1.5 give Ceil(45.0) = 45, and base 7 gives Ceil(31.5) = 32.
			// Level 0 gives 0 for every key.
			int iValue = (int)Mathf.Ceil(item.Value * iStrengLevel * fQualityRate);
			dicResult.Add(item.Key, iValue);
		}

		return dicResult;
	}

	public bool CheckCanStreng(int iCurStreng)
	{
		return false;
	}
}

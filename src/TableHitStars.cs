/*
 * Loads three star tables once and uses them to compute star bonuses and to check whether the next
 * star can be attempted. InitTable fills base attributes per wear position, a multiplier per
 * quality, and requirements per star level, and sets EquipmentManager.iMaxStarLevel from that last
 * file's record count. CalulateHitStarsAttr multiplies the base values by the quality and star
 * multipliers. CheckCanHitStars tests the player against the row for the next star level. Each
 * table is loaded only while its field is null.
 */
using System.Collections.Generic;
using UnityEngine;

public class TableHitStars
{
	//根据穿戴位置的基础属性字典 key：Position  value:基础属性字典<属性类型，属性值
	private Dictionary<int, Dictionary<int, float>> dicPositionBaseAttr;
	//品质系数字典 key品质值  value:品质系数
	private Dictionary<int, float> dicQualityRate;
	//星等级表 key：星等 value:等级信息的结构体
	public Dictionary<int, EquipHitStarsLevel> dicStarsLevel;

	public class EquipHitStarsLevel
	{
		public int iStarsLevel;
		public int iNeedPlayerLevel;
		public Props pCostPros;
		public int iCostPropsID;
		public int iCostPropsNum;
		public float fFaildAddRate;
		public float fSuccessRate;
		public float fAttrRate;
		public int iCostYinBi;
		/// <summary>
		/// Built from four floats in the file, each scaled from 0–255 to Unity's 0–1 range.
		/// </summary>
		public Color equipColor;
	}

	public TableHitStars()
	{
		InitTable();
	}

	public void InitTable()
	{
		if (dicPositionBaseAttr == null)
		{
			dicPositionBaseAttr = new Dictionary<int, Dictionary<int, float>>();

			FileIO fileIO = Resource.ReadTable("ti_xinghen_jishu.dat", true);

			if (fileIO != null)
			{
				int iLen = fileIO.GetShort();
				Debuger.Log("InitTable【打星基础属性表】Len = " + iLen);


				for (int i = 0; i < iLen; ++i)
				{
					Dictionary<int, float> dicAttr = new Dictionary<int, float>();
					// Each record is a byte position and four floats, stored under attribute keys
					// 4, 5, 6 and 7 in read order. Zero or negative floats are skipped, so a
					// position can have fewer than four keys; a repeated position makes Add throw.
					int iEquipPos = (int)fileIO.GetByte();
					float fAttrMin = fileIO.GetFloat();
					float fAttrDex = fileIO.GetFloat();
					float fAttrMag = fileIO.GetFloat();
					float fAttrSpd = fileIO.GetFloat();

					if (fAttrMin > 0)
					{
						dicAttr.Add(4, fAttrMin);
					}

					if (fAttrDex > 0)
					{
						dicAttr.Add(5, fAttrDex);
					}
					if (fAttrMag > 0)
					{
						dicAttr.Add(6, fAttrMag);
					}

					if (fAttrSpd > 0)
					{
						dicAttr.Add(7, fAttrSpd);
					}


					dicPositionBaseAttr.Add(iEquipPos, dicAttr);
				}

				fileIO.Close();
			}
		}

		if (dicQualityRate == null)
		{
			dicQualityRate = new Dictionary<int, float>();

			FileIO fileIO = Resource.ReadTable("ti_xinghen_pinzhi.dat", true);

			if (fileIO != null)
			{
				int iLen = fileIO.GetShort();
				Debuger.Log("InitTable【星等品质系数表】Len = " + iLen);

				for (int i = 0; i < iLen; ++i)
				{
					byte bEquipQuality = fileIO.GetByte();
					float fQualityValue = fileIO.GetFloat();

					dicQualityRate.Add((int)bEquipQuality, fQualityValue);
				}

				fileIO.Close();
			}
		}

		if (dicStarsLevel == null)
		{
			dicStarsLevel = new Dictionary<int, EquipHitStarsLevel>();

			FileIO fileIO = Resource.ReadTable("ti_xinghen_dengji.dat", true);

			if (fileIO != null)
			{
				int iLen = fileIO.GetShort();

				// Set from the record count before any row is read.
				EquipmentManager.iMaxStarLevel = iLen;
				Debuger.Log("InitTable【星等表】Len = " + iLen);

				for (int i = 0; i < iLen; ++i)
				{
					EquipHitStarsLevel hitStarsLevel = new EquipHitStarsLevel();
					hitStarsLevel.iStarsLevel = (int)fileIO.GetByte();
					hitStarsLevel.iNeedPlayerLevel = fileIO.GetInt();
					hitStarsLevel.iCostPropsID = fileIO.GetInt();
					hitStarsLevel.iCostPropsNum = fileIO.GetInt();
					hitStarsLevel.iCostYinBi = fileIO.GetInt();
					hitStarsLevel.fFaildAddRate = fileIO.GetFloat();
					hitStarsLevel.fSuccessRate = fileIO.GetFloat();
					hitStarsLevel.fAttrRate = fileIO.GetFloat();
					// Each channel is divided by 255; for example, stored 255, 128, 0, 255 gives
					// Color(1, about 0.502, 0, 1).
					float fR = fileIO.GetFloat() / 255.0f;
					float fG = fileIO.GetFloat() / 255.0f;
					float fB = fileIO.GetFloat() / 255.0f;
					float fA = fileIO.GetFloat() / 255.0f;

					hitStarsLevel.equipColor = new Color(fR, fG, fB, fA);
					dicStarsLevel.Add(hitStarsLevel.iStarsLevel, hitStarsLevel);
				}

				fileIO.Close();
			}
		}
	}

	public Dictionary<int, int> CalulateHitStarsAttr(int iPosition, int iQuality, int iStarsLevel)
	{
		// An empty or null table of any of the three kinds yields null.
		if (dicPositionBaseAttr == null || dicPositionBaseAttr.Count <= 0)
		{
			return null;
		}

		if (dicStarsLevel == null || dicStarsLevel.Count <= 0)
		{
			return null;
		}

		if (dicQualityRate == null || dicQualityRate.Count <= 0)
		{
			return null;
		}

		Dictionary<int, float> aBaseAttr = null;
		// -1 marks a lookup that found nothing; any one of the three missing makes the method
		// return null.
		float fQualityRate = -1;
		float fAttrRate = -1;

		if (dicPositionBaseAttr.ContainsKey(iPosition))
		{
			aBaseAttr = dicPositionBaseAttr[iPosition];
		}

		if (dicQualityRate.ContainsKey(iQuality))
		{
			fQualityRate = dicQualityRate[iQuality];
		}

		if (dicStarsLevel.ContainsKey(iStarsLevel))
		{
			fAttrRate = dicStarsLevel[iStarsLevel].fAttrRate;
		}

		if (aBaseAttr == null || fQualityRate == -1 || fAttrRate == -1)
		{
			return null;
		}

		Dictionary<int, int> dicResult = new Dictionary<int, int>();
		foreach (var item in aBaseAttr)
		{
			// Multiplies, then rounds up. For example, base 10 with quality rate 1.5 and star rate
			// 1.25 gives Ceil(18.75) = 19, and base 8 gives exactly 15. The result keeps the base
			// row's attribute keys.
			int iValue = (int)Mathf.Ceil(item.Value * fQualityRate * fAttrRate);
			dicResult.Add(item.Key, iValue);
		}

		return dicResult;
	}

	public bool CheckCanHitStars(int iCurStarsLevel)
	{
		// Checks the row for the level after the current one; current level 4 looks up row 5. A
		// current level at the top of the table finds no row and returns false.
		iCurStarsLevel++;

		if (dicStarsLevel == null || dicStarsLevel.Count <= 0)
		{
			return false;
		}

		if (!dicStarsLevel.ContainsKey(iCurStarsLevel))
		{
			return false;
		}

		int iNeedLevel = dicStarsLevel[iCurStarsLevel].iNeedPlayerLevel;
		int iNeedYinbi = dicStarsLevel[iCurStarsLevel].iCostYinBi;
		bool bPropsNeed = false;

		// The item test needs a non-empty PackageManager.PackageProps and at least iCostPropsNum
		// of iCostPropsID as counted by GetPropsMoneyCountByID. Player level, YinBi and items must
		// all pass.
		if (PackageManager.PackageProps != null && PackageManager.PackageProps.Length > 0 
		    && Control.packageManager.GetPropsMoneyCountByID(dicStarsLevel[iCurStarsLevel].iCostPropsID, 1) >= dicStarsLevel[iCurStarsLevel].iCostPropsNum)
		{
			bPropsNeed = true;
		}

		if (PlayerManager.player.iLevel >= iNeedLevel 
		    && PlayerManager.player.iYinBi >= iNeedYinbi 
		    && bPropsNeed)
		{
			return true;
		}

		return false;
	}
}

/*
 * Loads two tables once and decides whether a worn slot's attributes can advance. InitTable fills
 * dicQualityLingQi from the quality file, and dicNeedLevel and dicNeedLingQi, both keyed by level,
 * from the level file. CheckCanFengLing reads the slot from EquipmentManager.DressEquipDevelop and
 * the player's level, LingQi and JinBi from PlayerManager.player. It also writes isCanLevelUp on
 * each attribute it visits, so it changes state as well as returning a result.
 */
using System.Collections.Generic;
using UnityEngine;

public class TableFengLing
{
	public Dictionary<int, int> dicQualityLingQi;
	public Dictionary<int, int> dicNeedLevel;
	public Dictionary<int, int> dicNeedLingQi;

	public TableFengLing()
	{
		InitTable();
	}

	public void InitTable()
	{
		if (dicQualityLingQi == null)
		{
			dicQualityLingQi = new Dictionary<int, int>();

			FileIO fileIO = Resource.ReadTable("ti_fengling_pinzhi.dat", true);

			if (fileIO != null)
			{
				int iLen = fileIO.GetShort();
				Debuger.Log("InitTable【封灵品质系数表】Len = " + iLen);

				for (int i = 0; i < iLen; ++i)
				{
					// Each record is a byte, a float, an int and an int. Only the byte key and the
					// third field are kept, but all four reads are needed to keep the stream
					// aligned. A repeated byte key makes Add throw.
					byte bNeedEquipLevel = fileIO.GetByte();
					float fQuality = fileIO.GetFloat();
					int iEquipAttrRate = fileIO.GetInt();
					int iSeltItemId = fileIO.GetInt();

					dicQualityLingQi.Add((int)bNeedEquipLevel, iEquipAttrRate);
				}

				fileIO.Close();
			}
		}

		if (dicNeedLevel == null)
		{
			dicNeedLevel = new Dictionary<int, int>();
			// Both level maps are created together under the dicNeedLevel null check.
			dicNeedLingQi = new Dictionary<int, int>();

			FileIO fileIO = Resource.ReadTable("ti_fengling_dengji.dat", true);

			if (fileIO != null)
			{

				int iLen = fileIO.GetShort();
				Debuger.Log("InitTable【封灵等级表】Len = " + iLen);


				for (int i = 0; i < iLen; ++i)
				{
					int iLevel = (int)fileIO.GetByte();
					float fAddRate = fileIO.GetFloat();
					int iNeedLingqi = fileIO.GetInt();
					int iNeedLevel = fileIO.GetInt();

					dicNeedLevel.Add(iLevel, iNeedLevel);
					dicNeedLingQi.Add(iLevel, iNeedLingqi);
				}

				fileIO.Close();
			}
		}
	}

	public bool CheckCanFengLing(int iPosition)
	{
		// A null array or an out-of-range index returns false. A slot with one or fewer attributes
		// has nothing past the fixed entry 0, so it also returns false.
		if (EquipmentManager.DressEquipDevelop == null || EquipmentManager.DressEquipDevelop.Length <= iPosition)
		{
			return false;
		}

		if (EquipmentManager.DressEquipDevelop[iPosition].aFengLingAttr == null
			|| EquipmentManager.DressEquipDevelop[iPosition].aFengLingAttr.Length <= 1)
		{
			return false;
		}

		bool bCanLevelUp = false;
		bool bCanLevelAdd = false;
		//从1开始是因为第0个属性是固定的3 + iParam，不是封灵能增加的属性
		for (int i = 1; i < EquipmentManager.DressEquipDevelop[iPosition].aFengLingAttr.Length; ++i)
		{
			if (EquipmentManager.DressEquipDevelop[iPosition].aFengLingAttr[i] == null)
			{
				continue;
			}

			// A level-up needs both the current level and the next one in dicNeedLevel, and the
			// player must meet the current level's thresholds. For example, level 3 with
			// dicNeedLevel[3]=20 and dicNeedLingQi[3]=100 is flagged when level 4 exists, the
			// player's level is at least 20 and LingQi is at least 100. The top level has no next
			// entry, so it is never flagged.
			int iLevel = EquipmentManager.DressEquipDevelop[iPosition].aFengLingAttr[i].iLevel;
			// Cleared first so that a flag set by an earlier call does not carry over.
			EquipmentManager.DressEquipDevelop[iPosition].aFengLingAttr[i].isCanLevelUp = false;
			//预读取数据的时候有可能level1到level10（当属性不存在的时候）是0。应该屏蔽
			if (iLevel > 0
				&& dicNeedLevel != null && dicNeedLevel.ContainsKey(iLevel)
				&& dicNeedLevel.ContainsKey(iLevel + 1)
				&& dicNeedLingQi != null && dicNeedLingQi.ContainsKey(iLevel)
				&& PlayerManager.player.iLevel >= dicNeedLevel[iLevel]
				&& PlayerManager.player.iLingQi >= dicNeedLingQi[iLevel])
			{
				//当封灵的属性等级小于角色最大等级
				EquipmentManager.DressEquipDevelop[iPosition].aFengLingAttr[i].isCanLevelUp = true;
				bCanLevelUp = true;
			}

			//封灵保护的提示 方便强制突破封灵
			if ( EquipmentManager.DressEquipDevelop[iPosition].aFengLingAttr[i].iType == 0)
			{
				//如果达成保护条件 iType=0 则需要显示红点
				if (PlayerManager.player.iJinBi >= EquipmentManager.iJuLingJinBi 
					|| EquipmentManager.DressEquipDevelop[iPosition].aFengLingAttr[0].iType > 0
					)
				{
					// An attribute with iType 0 flags the slot when JinBi reaches
					// EquipmentManager.iJuLingJinBi or attribute 0 has a positive iType. This test
					// is independent of the level-up test.
					bCanLevelAdd = true;
				}
			}
		}

		// Either flag makes the result true. The loop still visits every attribute first, so all
		// isCanLevelUp flags are refreshed.
		if (bCanLevelUp)
		{
			return true;
		}

		if (bCanLevelAdd)
		{
			return true;
		}

		return false;
	}
}

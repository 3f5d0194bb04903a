/*
 * Loads the stone removal cost table and the stone-level-to-prop table, each once, and checks
 * whether a worn slot can take a stone. InitTable reads each file only while its field is null.
 * CheckCanInsert uses EquipmentManager.DressEquipDevelop, the player's level and the package
 * contents, not the loaded tables.
 */
using System.Collections.Generic;

public class TableRemoveStone
{
	public Dictionary<int, RemoveStoneCost> dicRemoveCost;
	public Dictionary<int, int> dicStoneLevelDiamond;

	public class RemoveStoneCost
	{
		public int iStoneLevel;
		public int iMoneyType;
		public int iCost;
	}

	public TableRemoveStone()
	{
		InitTable();
	}

	public void InitTable()
	{
		if (dicRemoveCost == null)
		{
			dicRemoveCost = new Dictionary<int, RemoveStoneCost>();

			FileIO fileIO = Resource.ReadTable("ti_baoshi_zhaichu.dat", true);

			if (fileIO != null)
			{
				int iLen = fileIO.GetShort();
				Debuger.Log("InitTable【宝石摘除花费表】Len = " + iLen);


				for (int i = 0; i < iLen; ++i)
				{
					RemoveStoneCost remove = new RemoveStoneCost();
					// Each record is a byte level, a byte money type and an int cost, keyed by
					// level; a repeated level makes Add throw.
					remove.iStoneLevel = (int)fileIO.GetByte();
					remove.iMoneyType = (int)fileIO.GetByte();
					remove.iCost = fileIO.GetInt();

					dicRemoveCost.Add(remove.iStoneLevel, remove);
				}

				fileIO.Close();
			}
		}

		if (dicStoneLevelDiamond == null)
		{
			dicStoneLevelDiamond = new Dictionary<int, int>();

			FileIO fileIO = Resource.ReadTable("ti_baoshi_hecheng.dat", true);

			if (fileIO != null)
			{
				int iLen = fileIO.GetShort();
				Debuger.Log("InitTable【宝石对应钻石表】Len = " + iLen);
				for (int i = 0; i < iLen; ++i)
				{
					// Each record is a byte stone level and an int prop id.
					int iStoneLevel = (int)fileIO.GetByte();
					int iResultProp = fileIO.GetInt();

					dicStoneLevelDiamond.Add(iStoneLevel, iResultProp);
				}

				fileIO.Close();
			}
		}
	}

	public bool CheckCanInsert(int iPosition)
	{
		// Players below level 15 always get false.
		if (PlayerManager.player.iLevel < 15)
		{
			return false;
		}

		if (EquipmentManager.DressEquipDevelop == null || EquipmentManager.DressEquipDevelop.Length <= iPosition)
		{
			return false;
		}

		if (EquipmentManager.DressEquipDevelop[iPosition].aStones == null || EquipmentManager.DressEquipDevelop[iPosition].aStones.Length <= 0)
		{
			return false;
		}

		bool bInsert = false;
		// Looks for a non-null stone entry whose iPropsId is zero or less and treats it as empty.
		// Null entries are skipped rather than counted as empty.
		for (int i = 0; i < EquipmentManager.DressEquipDevelop[iPosition].aStones.Length; ++i)
		{
			if (EquipmentManager.DressEquipDevelop[iPosition].aStones[i] == null)
			{
				continue;
			}

			if (EquipmentManager.DressEquipDevelop[iPosition].aStones[i].iPropsId <= 0)
			{
				bInsert = true;
				break;
			}
		}

		// Because && short-circuits, the package search runs only after an empty slot is found;
		// both must hold to return true.
		if (bInsert && Control.packageManager.IsExistTypeProps(EnumManager.iEnumPropsBigType[2], EnumManager.iEnumBaoShiSecondType[1], 0))
		{
			return true;
		}

		return false;
	}
}

/*
 * Loads the equipment suit table once and looks up suit bonuses by suit id. The constructor calls
 * InitTable, which reads ti_taozhuang.dat into dicSuitData as suit id, then required piece count,
 * then a list of bonuses. CalulateSuitAttr returns that inner map. The file is read only while
 * dicSuitData is null, so calling InitTable again does nothing, even if the first load found no
 * file.
 */
using System.Collections.Generic;

public class TableEquipSuit
{
	public Dictionary<int, EquipSuitAttr> dicSuitData;

	public class EquipSuitAttr
	{
		public int iSuitId;
		/// <summary>
		/// Keyed by the number of pieces needed; each list holds up to three bonuses for that
		/// count.
		/// </summary>
		public Dictionary<int, List<Props.SuitAttr>> suitAttr;
	}

	public TableEquipSuit()
	{
		InitTable();
	}

	public void InitTable()
	{
		if (dicSuitData == null)
		{
			dicSuitData = new Dictionary<int, TableEquipSuit.EquipSuitAttr>();

			FileIO fileIO = Resource.ReadTable("ti_taozhuang.dat", true);

			if (fileIO != null)
			{
				// The record count is a short. Each record is an int suit id, a byte piece count,
				// then three (byte type, int value) pairs, and it must be read in exactly this
				// order.
				int iLen = fileIO.GetShort();
				Debuger.Log("InitTable【套装表】Len = " + iLen);

				for (int i = 0; i < iLen; ++i)
				{
					int iSuitID = fileIO.GetInt();
					int iNeed = fileIO.GetByte();
					int iType = (int)fileIO.GetByte();
					int iValue = fileIO.GetInt();
					int iType2 = (int)fileIO.GetByte();
					int iValue2 = fileIO.GetInt();
					int iType3 = (int)fileIO.GetByte();
					int iValue3 = fileIO.GetInt();

					List<Props.SuitAttr> listAttr = new List<Props.SuitAttr>();
					// A pair is kept only when both its type and value are positive, so a row
					// whose pairs are all zero still stores an empty list.
					if (iType > 0 && iValue > 0)
					{
						Props.SuitAttr suitAttr = new Props.SuitAttr();
						suitAttr.iType = iType;
						suitAttr.fValue = iValue;
						suitAttr.iNeedCount = iNeed;
						listAttr.Add(suitAttr);
					}

					if(iType2 > 0 && iValue2 > 0)
					{
						Props.SuitAttr suitAttr = new Props.SuitAttr();
						suitAttr.iType = iType2;
						suitAttr.fValue = iValue2;
						suitAttr.iNeedCount = iNeed;
						listAttr.Add(suitAttr);
					}

					if(iType3 > 0 && iValue3 > 0)
					{
						Props.SuitAttr suitAttr = new Props.SuitAttr();
						suitAttr.iType = iType3;
						suitAttr.fValue = iValue3;
						suitAttr.iNeedCount = iNeed;
						listAttr.Add(suitAttr);
					}

					// Rows for the same suit merge into one entry; for a repeated (suit, count)
					// pair the first row wins. For example, rows (5, 2, …) then (5, 4, …) give
					// dicSuitData[5].suitAttr with keys 2 and 4.
					if (!dicSuitData.ContainsKey(iSuitID))
					{
						EquipSuitAttr suitAttr = new EquipSuitAttr();
						suitAttr.iSuitId = iSuitID;
						suitAttr.suitAttr = new Dictionary<int, List<Props.SuitAttr>>();

						suitAttr.suitAttr.Add(iNeed, listAttr);
						dicSuitData.Add(suitAttr.iSuitId, suitAttr);
					}
					else
					{
						if (!dicSuitData[iSuitID].suitAttr.ContainsKey(iNeed))
						{
							dicSuitData[iSuitID].suitAttr.Add(iNeed, listAttr);
						}
					}
				}

				fileIO.Close();
			}
		}
	}

	public Dictionary<int, List<Props.SuitAttr>> CalulateSuitAttr(int iSuitID)
	{
		// Returns null for an empty table or an unknown id. Otherwise it returns the stored
		// dictionary itself, so a caller that edits it changes the table.
		if (dicSuitData == null || dicSuitData.Count <= 0)
		{
			return null;
		}

		if (!dicSuitData.ContainsKey(iSuitID))
		{
			return null;
		}

		EquipSuitAttr suitAttr = dicSuitData[iSuitID];
		return suitAttr.suitAttr;
	}
}

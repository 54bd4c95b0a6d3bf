/*
 * Formation record whose slots are the var ids returned by CSVDataParser.GetEnum_Fin_Pos_Cmd(i).
 * Each method scans those slots, the first nine for most lookups and twelve for
 * IsHavingAllCommander, and treats values above 0 as commander ids.
 */
using System.Collections.Generic;

namespace LanvoTra.PlayerData
{
	public class FormationPos : InventoryBase
	{
		public override void Update(long var, long Val, out bool IsNew)
		{
			base.Update(var, Val, out IsNew);
		}

		public override void UpdateDataPair(List<VarDataPair> DataList)
		{
			base.UpdateDataPair(DataList);
		}

		/// <summary>
		/// Returns the first positive slot value; when none is positive it returns the ninth slot's
		/// value.
		/// </summary>
		public long GetFirstCMDID()
		{
			var num = 0L;
			for (var i = 0; i < 9; i++)
			{
				num = GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));
				if (num > 0L)
				{
					return num;
				}
			}
			return num;
		}

		/// <summary>
		/// Each positive slot is taken, in order, with a 50% chance, so earlier slots are favored.
		/// If none is taken, the last scanned slot's value is returned, which may be 0 or a
		/// commander id.
		/// </summary>
		public long GetRandomCMDID()
		{
			var num = 0L;
			for (var i = 0; i < 9; i++)
			{
				num = GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));
				if (num > 0L && UnityEngine.Random.Range(0, 100) < 50)
				{
					return num;
				}
			}
			return num;
		}

		/// <summary>
		/// Returns -1 when not found. Unlike IsHavingCommander this does not require a positive
		/// value, so asking for 0 returns the first empty slot.
		/// </summary>
		public int GetIndexCMD(long commanderID)
		{
			var result = -1;
			for (var i = 0; i < 9; i++)
			{
				var varValue = GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));
				if (varValue == commanderID)
				{
					result = i;
					break;
				}
			}
			return result;
		}

		public bool IsHavingCommander(long CommanderID)
		{
			for (var i = 0; i < 9; i++)
			{
				var varValue = GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));
				if (varValue > 0L && varValue == CommanderID)
				{
					return true;
				}
			}
			return false;
		}

		public bool IsHavingAllCommander(long CommanderID)
		{
			for (var i = 0; i < 12; i++)
			{
				var varValue = GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));
				if (varValue > 0L && varValue == CommanderID)
				{
					return true;
				}
			}
			return false;
		}
	}
}

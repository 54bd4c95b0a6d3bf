/*
 * Inventory record type whose Update and UpdateDataPair overrides defer entirely to InventoryBase.
 */
using System.Collections.Generic;

namespace LanvoTra.PlayerData
{
	public class CSReputation : InventoryBase
	{
		public override void Update(long var, long Val, out bool IsNew)
		{
			base.Update(var, Val, out IsNew);
		}

		public override void UpdateDataPair(List<VarDataPair> DataList)
		{
			base.UpdateDataPair(DataList);
		}
	}
}

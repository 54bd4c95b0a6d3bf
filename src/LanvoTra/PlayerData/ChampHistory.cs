/*
 * Inventory record type whose two update overrides only delegate to InventoryBase.
 */
using System.Collections.Generic;

namespace LanvoTra.PlayerData
{
	public class ChampHistory : InventoryBase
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

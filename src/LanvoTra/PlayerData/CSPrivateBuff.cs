/*
 * Inventory record type that adds nothing; both overrides simply call the InventoryBase
 * implementations.
 */
using System.Collections.Generic;

namespace LanvoTra.PlayerData
{
	public class CSPrivateBuff : InventoryBase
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

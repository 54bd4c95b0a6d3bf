/*
 * Inventory record type; its overrides forward to InventoryBase without extra logic.
 */
using System.Collections.Generic;

namespace LanvoTra.PlayerData
{
	public class CSTactSlot : InventoryBase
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

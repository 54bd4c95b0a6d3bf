/*
 * Holds one castle silver slot's key/value data on top of InventoryBase, passing updates and
 * lookups straight through; the manager reads owner AID and start time from it.
 */
using System.Collections.Generic;

namespace LanvoTra.PlayerData
{
	public class CSGuildBattleCastleSilver : InventoryBase
	{
		public CSGuildBattleCastleSilver() { }

		public override void UpdateDataPair(List<VarDataPair> DataList)
		{
			base.UpdateDataPair(DataList);
		}

		//Get
		public override bool GetData(long key, out long val)
		{
			return base.GetData(key, out val);
		}
	}
}

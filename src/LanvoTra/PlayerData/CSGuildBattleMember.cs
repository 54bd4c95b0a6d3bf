/*
 * Holds one guild-battle member's key/value data on InventoryBase, read by the manager for lose
 * counts.
 */
using System.Collections.Generic;

namespace LanvoTra.PlayerData
{
	public class CSGuildBattleMember : InventoryBase
	{
		public CSGuildBattleMember() { }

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

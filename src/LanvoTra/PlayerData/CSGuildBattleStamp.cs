/*
 * Keyed value store built on InventoryBase whose two overrides pass straight through to the base,
 * adding no behavior.
 */
using System.Collections.Generic;

namespace LanvoTra.PlayerData
{
	public class CSGuildBattleStamp : InventoryBase
	{
		public CSGuildBattleStamp() { }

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

/*
 * Inventory record whose update overrides forward to InventoryBase. Each getter reads one fixed
 * var id from the stored data, and the item type is cast through int to NikeShopItemType.
 */
using System.Collections.Generic;

namespace LanvoTra.PlayerData
{
	public class CSLuckyTempleItem : InventoryBase
	{
		public override void Update(long var, long Val, out bool IsNew)
		{
			base.Update(var, Val, out IsNew);
		}

		public override void UpdateDataPair(List<VarDataPair> DataList)
		{
			base.UpdateDataPair(DataList);
		}

		public long GetProductID()
		{
			return GetVarValue(1705L);
		}

		public NikeShopItemType GetItemType()
		{
			return (NikeShopItemType)(int)GetVarValue(1704L);
		}

		public long GetProductAmount()
		{
			return GetVarValue(1706L);
		}

		public long GetPossible()
		{
			return GetVarValue(1708L);
		}
	}
}

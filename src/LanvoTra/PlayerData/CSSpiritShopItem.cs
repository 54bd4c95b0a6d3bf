/*
 * Inventory record for a shop product whose getters each read one fixed var id. It uses the same
 * product-id and payment-type ids, 1605 and 1608, as CSNikeShopItem. The update overrides only
 * forward to InventoryBase.
 */
using System.Collections.Generic;

namespace LanvoTra.PlayerData
{
	public class CSSpiritShopItem : InventoryBase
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
			return GetVarValue(1605L);
		}

		public MoneyType GetProductPayMentType()
		{
			return (MoneyType)(int)GetVarValue(1608L);
		}

		public long GetItemID()
		{
			var result = -1L;
			var varValue = GetVarValue(1754L);
			result = varValue;
			return result;
		}

		public long GetPrice()
		{
			var result = -1L;
			var varValue = GetVarValue(1757L);
			result = varValue;
			return result;
		}

		/// <summary>
		/// A var 1756 value of exactly 1 means not purchasable; every other value returns true.
		/// </summary>
		public bool IsPurchasable()
		{
			var result = false;
			var varValue = GetVarValue(1756L);
			if (varValue == 1L)
			{
				result = false;
			}
			else
			{
				result = true;
			}
			return result;
		}
	}
}

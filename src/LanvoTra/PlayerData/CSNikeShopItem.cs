/*
 * Inventory record for a shop product whose getters read fixed var ids for its type, price,
 * amount, discount and buy flag. Two lookups join those vars with CSV data. The discount rate is
 * matched against NikeShopDiscount ranges to choose a UI image key. Each of four option slots
 * becomes a "name : value" text through the ItemPlusProperty table and CSItemBasicInfo.
 */
using System.Collections.Generic;
using System.Text;

namespace LanvoTra.PlayerData
{
	public class CSNikeShopItem : InventoryBase
	{
		public override void Update(long var, long Val, out bool IsNew)
		{
			base.Update(var, Val, out IsNew);
		}

		public override void UpdateDataPair(List<VarDataPair> DataList)
		{
			base.UpdateDataPair(DataList);
		}

		public NikeShopItemType GetItemType()
		{
			return (NikeShopItemType)(int)GetVarValue(1604L);
		}

		public long GetProductID()
		{
			return GetVarValue(1605L);
		}

		public MoneyType GetProductPayMentType()
		{
			return (MoneyType)(int)GetVarValue(1608L);
		}

		public long GetProductPrice()
		{
			return GetVarValue(1606L);
		}

		public long GetProductAmount()
		{
			return GetVarValue(1607L);
		}

		public long GetProductDiscount()
		{
			return GetVarValue(1609L);
		}

		public long GetBuyPossible()
		{
			return GetVarValue(1610L);
		}

		/// <summary>
		/// Scans NikeShopDiscount rows in key-list order and takes the first row whose range holds
		/// the product discount; e.g. discount 15 matches a row with min 10 and max 20. Only keys 1
		/// to 3 give an image key. No match, a missing table or any other key returns null.
		/// </summary>
		public string GetImg_DisCount()
		{
			var discountKey = 0L;
			var csvtable = CSVDataParser.Instance.GetCSVTable("NikeShopDiscount");
			if (csvtable != null)
			{
				var productDiscount = GetProductDiscount();
				var keyList = csvtable.GetKeyList();
				var i = 0;
				var count = keyList.Count;
				while (i < count)
				{
					var key = keyList[i];
					var minRate = csvtable.GetIntData(key, "NSD_DISCOUNT_MIN_RATE");
					var maxRate = csvtable.GetIntData(key, "NSD_DISCOUNT_MAX_RATE");
					// Min is inclusive and max exclusive, so a discount equal to a row's max does
					// not match that row.
					if (minRate <= productDiscount && productDiscount < maxRate)
					{
						discountKey = CSVStream.GetInt(key);
						break;
					}
					i++;
				}
			}
			if (discountKey >= 1L && discountKey <= 3L)
			{
				switch ((int)(discountKey - 1L))
				{
				case 0:
					return "UI_219";
				case 1:
					return "UI_218";
				case 2:
					return "UI_217";
				}
			}
			return null;
		}

		/// <summary>
		/// Builds the display text for option slot a_Index from 1 to 4. Slot n reads its type from
		/// var 1609+2n and its value from var 1610+2n; e.g. slot 2 reads 1613 and 1614. An index
		/// outside 1 to 4, or a type of 0 or less, gives an empty string.
		/// </summary>
		public string GetOptionType(long a_Index)
		{
			var stringBuilder = new StringBuilder();
			var optionType = 0L;
			var optionValue = 0L;
			if (a_Index >= 1L && a_Index <= 4L)
            {
                switch ((int)(a_Index - 1L))
                {
				case 0:
					optionType = GetVarValue(1611L);
					break;
				case 1:
					optionType = GetVarValue(1613L);
					break;
				case 2:
					optionType = GetVarValue(1615L);
					break;
				case 3:
					optionType = GetVarValue(1617L);
					break;
				}
			}
			if (optionType > 0L)
			{
				if (a_Index >= 1L && a_Index <= 4L)
                {
                    switch ((int)(a_Index - 1L))
                    {
					case 0:
						optionValue = GetVarValue(1612L);
						break;
					case 1:
						optionValue = GetVarValue(1614L);
						break;
					case 2:
						optionValue = GetVarValue(1616L);
						break;
					case 3:
						optionValue = GetVarValue(1618L);
						break;
					}
				}
				if (optionType > 0L)
				{
					stringBuilder.Append(CSVDataParser.Instance.GetKoreanName("ItemPlusProperty", "IPP_KORNAME", optionType));
					stringBuilder.Append(" : ");
					stringBuilder.Append(string.Empty);
					var abilityEngName = CSVDataParser.Instance.GetCSVData("ItemPlusProperty", 
					                                                "IPP_ENGNAME", 
					                                                optionType);
					// Percent abilities show the value converted by GetItemAbilityValue with a %
					// suffix; other abilities show the raw stored value.
					if (CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(abilityEngName))
					{
						var itemAbilityValue = 
							CSItemBasicInfo.Instance.GetItemAbilityValue(abilityEngName, 
							                                             optionValue);
						stringBuilder.Append(itemAbilityValue.ToString());
						stringBuilder.Append("%");
					}
					else
					{
						stringBuilder.Append(optionValue.ToString());
					}
				}
			}
			return stringBuilder.ToString();
		}
	}
}

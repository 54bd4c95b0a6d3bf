/*
 * Holds one commander's vars, read through GetData by fixed ids, plus a private list of equipped
 * ItemComponents. Equipped items are found by linear scans on var 3, var 2, slot var 16 or the
 * ITEM_TYPE column of the Item table. AddNewItem and DeleteItem are the only shown methods that
 * change that list. The remaining methods combine grade (var 114), enchant level (var 109),
 * mastery (var 110) and awakening count (var 115) with the CMDProvide, CMDMastery and CommanderTID
 * tables.
 */
using System.Collections.Generic;

namespace LanvoTra.PlayerData
{
	public class Commander : InventoryBase
	{
		// Commander var ids.
		public enum VarType { LEVEL = 105, ENCHANT = 109, MOS_INFO = 125 }

		/// <summary>
		/// Kept in insertion order. Every search returns the first match, so a later entry with the
		/// same type, slot or id is never returned.
		/// </summary>
		private List<ItemComponent> m_EquipedItemList = new List<ItemComponent>();

		public override void Update(long var, long Val, out bool IsNew)
		{
			base.Update(var, Val, out IsNew);
		}

		/// <summary>
		/// A var 120 value of 0 counts as usable; GetUseState returns the raw value.
		/// </summary>
		public bool IsUsable()
		{
			long useState;
			GetData(120L, out useState);
			return useState == 0L;
		}

		public long GetUseState()
		{
			long result;
			GetData(120L, out result);
			return result;
		}

		public bool IsHavingTroopPassiveSkill(long skillID)
		{
			long troopPassiveSkillID;
			GetData(126L, out troopPassiveSkillID);
			return troopPassiveSkillID == skillID;
		}

		public long GetCMD_UID()
		{
			long result;
			GetData(102L, out result);
			return result;
		}

		public long GetCMD_TID()
		{
			long result;
			GetData(103L, out result);
			return result;
		}

		/// <summary>
		/// Reads ITEM_TYPE from the Item table once per equipped item until a match, returning the
		/// first match or null; IsSameTypeEquipItem runs the same scan but only reports whether a
		/// match exists.
		/// </summary>
		public ItemComponent GetItemByType(long a_ItemType)
		{
			var itemType = 0L;
			for (var i = 0; i < m_EquipedItemList.Count; i++)
			{
				itemType = 
					CSVDataParser.Instance.GetCSVIntData("Item", 
					                                     "ITEM_TYPE", 
					                                     m_EquipedItemList[i].GetItemTID());
				if (itemType == a_ItemType)
				{
					return m_EquipedItemList[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Compares each item's var 16 to a_ItemSlot; IsAlreadyEquipInSlot runs the same test and
		/// returns a bool.
		/// </summary>
		public ItemComponent GetItemBySlot(long a_ItemSlot)
		{
			for (var i = 0; i < m_EquipedItemList.Count; i++)
			{
				var varValue = m_EquipedItemList[i].GetVarValue(16L);
				if (a_ItemSlot == varValue)
				{
					return m_EquipedItemList[i];
				}
			}
			return null;
		}

		public bool IsSameTypeEquipItem(long a_ItemType)
		{
			var itemType = 0L;
			for (var i = 0; i < m_EquipedItemList.Count; i++)
			{
				itemType = 
					CSVDataParser.Instance.GetCSVIntData("Item", 
					                                     "ITEM_TYPE", 
					                                     m_EquipedItemList[i].GetItemTID());
				if (itemType == a_ItemType)
				{
					return true;
				}
			}
			return false;
		}

		public bool IsAlreadyEquipInSlot(long a_ItemSlot)
		{
			for (var i = 0; i < m_EquipedItemList.Count; i++)
			{
				var varValue = m_EquipedItemList[i].GetVarValue(16L);
				if (a_ItemSlot == varValue)
				{
					return true;
				}
			}
			return false;
		}

		public long GetCmdFormID()
		{
			return CSVDataParser.Instance.GetCSVIntData("CommanderTID", 
			                                            "CMD_FORM_ID", 
			                                            GetCMD_TID());
		}

		public override void UpdateDataPair(List<VarDataPair> DataList)
		{
			base.UpdateDataPair(DataList);
		}

		/// <summary>
		/// Matches on var 3, the var AddNewItem writes, so AddNewItem uses this lookup to find
		/// existing entries.
		/// </summary>
		public ItemComponent GetItem(long ItemID)
		{
			for (var i = 0; i < m_EquipedItemList.Count; i++)
			{
				m_EquipedItemList[i].GetData(3L, out var itemTID);
				if (itemTID == ItemID)
				{
					return m_EquipedItemList[i];
				}
			}
			return null;
		}

		public ItemComponent GetItemByUID(long ItemUID)
		{
			for (var i = 0; i < m_EquipedItemList.Count; i++)
			{
				m_EquipedItemList[i].GetData(2L, out var equipedItemUID);
				if (equipedItemUID == ItemUID)
				{
					return m_EquipedItemList[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Compares itemEID against var 2, the same var GetItemByUID matches, and removes only the
		/// first match.
		/// </summary>
		public bool DeleteItem(long itemEID)
		{
			for (var i = 0; i < m_EquipedItemList.Count; i++)
			{
				m_EquipedItemList[i].GetData(2L, out var equipedItemUID);
				if (equipedItemUID == itemEID)
				{
					m_EquipedItemList.RemoveAt(i);
					return true;
				}
			}
			return false;
		}

		public bool IsEquipedItem()
		{
			return GetEquipedItemCount() > 0L;
		}

		public long GetEquipedItemCount()
		{
			return m_EquipedItemList.Count;
		}

		/// <summary>
		/// When an entry with var 3 equal to ItemID exists, it is returned with IsNew false.
		/// Otherwise a new ItemComponent is appended, ItemID is stored in its var 3, and IsNew is
		/// set to true whatever Update reported.
		/// </summary>
		public ItemComponent AddNewItem(long ItemID, out bool IsNew)
		{
			var item = GetItem(ItemID);
			if (item != null)
			{
				IsNew = false;
				return item;
			}
			var itemComponent = new ItemComponent();
			m_EquipedItemList.Add(itemComponent);
			itemComponent.Update(3L, ItemID, out IsNew);
			IsNew = true;
			return itemComponent;
		}

		/// <summary>
		/// Entries whose var 3 is 0 or less are left out.
		/// </summary>
		public List<long> GetAllEquipedItemTIDList()
		{
			var list = new List<long>();
			for (var i = 0; i < m_EquipedItemList.Count; i++)
			{
				m_EquipedItemList[i].GetData(3L, out var itemTID);
				if (itemTID > 0L)
				{
					list.Add(itemTID);
				}
			}
			return list;
		}

		/// <summary>
		/// Null entries are skipped; the id comes from GetItemUID, not from a GetData read.
		/// </summary>
		public List<long> GetAllEquipedItemUIDList()
		{
			var list = new List<long>();
			for (var i = 0; i < m_EquipedItemList.Count; i++)
			{
				if (m_EquipedItemList[i] != null)
				{
					list.Add(m_EquipedItemList[i].GetItemUID());
				}
			}
			return list;
		}

		public bool IsPackingCommander()
		{
			long packingState;
			GetData(119L, out packingState);
			return packingState > 0L;
		}

		/// <summary>
		/// Reads column CMDPRV_REQ_&lt;grade&gt; at row enchant level + 1; e.g. grade 3 at enchant
		/// 0 reads CMDPRV_REQ_3, row 1.
		/// </summary>
		public long GetMyMasterPoint()
		{
			long grade;
			GetData(114L, out grade);
			GetData(109L, out var enchantLv);
			return CSVDataParser.Instance.GetCSVIntData("CMDProvide", 
			                                            "CMDPRV_REQ_" + grade.ToString(), 
			                                            enchantLv + 1L);
		}

		/// <summary>
		/// Each awakening adds the row-1 CMDPRV_REQ value for the commander's CMD_MIN_GRADE. E.g. a
		/// row value of 10 with 2 awakenings gives 20; no awakening gives 0.
		/// </summary>
		public long GetPlusMyMasterPointByAwaken()
		{
			long cmdTID;
			GetData(103L, out cmdTID);
			long awakenCount;
			GetData(115L, out awakenCount);
			if (awakenCount > 0L)
			{
				var minGrade = 
					CSVDataParser.Instance.GetCSVIntData("CommanderTID", 
					                                     "CMD_MIN_GRADE", 
					                                     cmdTID);
				var masterPointPerAwaken = 
					CSVDataParser.Instance.GetCSVIntData("CMDProvide", 
					                                     "CMDPRV_REQ_" + minGrade.ToString(), 
					                                     1L);
				return masterPointPerAwaken * awakenCount;
			}
			return 0L;
		}

		/// <summary>
		/// Same row choice as GetMyMasterPoint, but from the CMDPRV_REQ_RES_&lt;grade&gt; column.
		/// </summary>
		public long GetMyProvidePrice()
		{
			long grade;
			GetData(114L, out grade);
			GetData(109L, out var enchantLv);
			return CSVDataParser.Instance.GetCSVIntData("CMDProvide", 
			                                            "CMDPRV_REQ_RES_" + grade.ToString(), 
			                                            enchantLv + 1L);
		}

		/// <summary>
		/// Adds the stored mastery to plusPoint, then walks levels from enchant + 1 up to
		/// CSPlayer's max reinforce level, paying each CMDMSTR_REQ_&lt;grade&gt; cost while it
		/// fits. E.g. enchant 2, mastery 5, plusPoint 30, costs 20 then 40: the pool is 35, level 3
		/// leaves 15, and level 4 stops, so the results are level 3 and mastery 15. When already at
		/// max, both outputs are the stored values.
		/// </summary>
		public void GetExpectPlusMasteryPoint(long plusPoint, out long resultMastery, out long resultReinforceLv)
		{
			GetData(114L, out var grade);
			GetData(109L, out var enchantLv);
			GetData(110L, out var mastery);
			plusPoint += mastery;
			var reinforceLv = enchantLv;
			var reqFieldName = "CMDMSTR_REQ_" + grade.ToString();
			var maxReinforceLv = (int)CSPlayer.Instance.GetMaxReinforceLevel();
            for (long level = enchantLv + 1L; level <= maxReinforceLv; level += 1L)
            {
                var levelCost = 
					CSVDataParser.Instance.GetCSVIntData("CMDMastery", 
					                                     reqFieldName, 
					                                     level);
				if (levelCost <= plusPoint)
				{
					reinforceLv = level;
					plusPoint -= levelCost;
					mastery = plusPoint;
				}
				else
				{
					mastery = plusPoint;
					break;
				}
			}
			resultMastery = mastery;
			resultReinforceLv = reinforceLv;
		}

		public long GetPlusSTR_Reinforce(long expectedEnchantLv)
		{
			return GetPlusReinforce_Sub(expectedEnchantLv, "CMDMSTR_STR");
		}

		public long GetPlusINT_Reinforce(long expectedEnchantLv)
		{
			return GetPlusReinforce_Sub(expectedEnchantLv, "CMDMSTR_INT");
		}

		public long GetPlusWIL_Reinforce(long expectedEnchantLv)
		{
			return GetPlusReinforce_Sub(expectedEnchantLv, "CMDMSTR_WIL");
		}

		/// <summary>
		/// Returns the CMDMastery FieldName value, read at the row keyed by the commander TID,
		/// times the stored enchant level (var 109). E.g. 3 per level at enchant 4 gives 12;
		/// enchant 0 or below gives 0.
		/// </summary>
		public long GetPlusReinforce_Sub(long expectedEnchantLv, string FieldName)
		{
			var cmd_tid = GetCMD_TID();
			var plusValue = 0L;
			CSCMDBasicInfo.Instance.GetCMDManagementID(cmd_tid);
			GetData(109L, out var enchantLv);
			if (enchantLv > 0L)
			{
				var valuePerLevel = CSVDataParser.Instance.GetCSVIntData("CMDMastery", 
				                                                      FieldName, 
				                                                      cmd_tid);
				plusValue = valuePerLevel * enchantLv;
			}
			return plusValue;
		}
	}
}

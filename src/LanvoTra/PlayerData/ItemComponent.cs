/*
 * Wraps one item's variables in InventoryBase storage and adds readers for specific item var ids.
 * It also has a static check for which item types can stack and the grade codes used for items.
 */
namespace LanvoTra.PlayerData
{
    using System.Collections.Generic;

    public class ItemComponent : InventoryBase
    {
        // Item var ids.
        public enum INDEX_ITEM { ORIGINALID = 3, AID = 4, S_ENHANCE = 6, REMODEL_LOCK_COUNT = 12 }

        public ItemComponent()
        {
        }

        public override void Update(long var, long Val, out bool IsNew)
        {
            base.Update(var, Val, out IsNew);
        }

        public override void UpdateDataPair(List<VarDataPair> DataList)
        {
            base.UpdateDataPair(DataList);
        }

        /// <summary>
        /// Reads var 3, the same id as INDEX_ITEM.ORIGINALID. Returns GlobalVar.ErrorValue when it
        /// is absent.
        /// </summary>
        public long GetItemTID()
        {
            long val = 0L;
            this.GetData(3L, out val);
            return val;
        }

        /// <summary>
        /// Reads var 2; a missing entry gives GlobalVar.ErrorValue, not 0.
        /// </summary>
        public long GetItemUID()
        {
            long val = 0L;
            this.GetData(2L, out val);
            return val;
        }

        /// <summary>
        /// Returns true only for flower and potion types.
        /// </summary>
        public static bool IsOverLabable(ItemType Itemtype)
        {
            switch (Itemtype)
            {
                case ItemType.ITEM_TYPE_FLOWER:
                case ItemType.ITEM_TYPE_POTION:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Whether this is true for a missing var 5 depends on the sign of GlobalVar.ErrorValue.
        /// </summary>
        public bool IsPackingItem()
        {
            long val = 0L;
            this.GetData(5L, out val);
            return (val > 0L);
        }

        /// <summary>
        /// Grade codes run from 10 to 70 in steps of 10. They are listed alphabetically, not in
        /// numeric order.
        /// </summary>
        public enum ItemGradeGlobalInfo
        {
            ItemGradeGI_General = 10,
            ItemGradeGI_Legend = 50,
            ItemGradeGI_Mix = 70,
            ItemGradeGI_Named = 30,
            ItemGradeGI_Quality = 20,
            ItemGradeGI_Rare = 40,
            ItemGradeGI_Set = 60
        }
    }
}

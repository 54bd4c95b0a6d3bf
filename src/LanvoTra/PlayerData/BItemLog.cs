/*
 * Declares an InventoryBase subclass whose Update and UpdateDataPair overrides only pass their
 * arguments to the base implementations.
 */
using System.Collections.Generic;

namespace LanvoTra.PlayerData
{
    public class BItemLog : InventoryBase
    {
        public BItemLog( ) 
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
    }
}

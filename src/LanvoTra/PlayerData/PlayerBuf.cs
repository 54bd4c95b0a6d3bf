/*
 * An InventoryBase whose Update and UpdateDataPair overrides only pass through to the base class
 * and add no behaviour of their own.
 */
using System.Collections.Generic;

namespace LanvoTra.PlayerData
{
    public class PlayerBuf : InventoryBase
    {
        public PlayerBuf() : base()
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

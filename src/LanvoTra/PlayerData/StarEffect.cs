/*
 * An InventoryBase whose Update and UpdateDataPair overrides add nothing and simply hand the
 * values to the base class.
 */
using System.Collections.Generic;
namespace LanvoTra.PlayerData
{
    public class StarEffect : InventoryBase
    {
        public StarEffect()
            : base()
        {

        }

        public override void Update(long var, long Val, out bool IsNew) //  서버로 부터 호출됨.
        {
            base.Update(var, Val, out IsNew);
        }

        public override void UpdateDataPair(List<VarDataPair> DataList)
        {
            base.UpdateDataPair(DataList);
        }
    }
}

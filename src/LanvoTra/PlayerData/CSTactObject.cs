/*
 * An inventory item type whose overrides only forward to InventoryBase, adding no behavior of its
 * own.
 */
using System.Collections.Generic;

namespace LanvoTra.PlayerData {
    /// <summary>
    /// 전술 오브젝트 아이템
    /// </summary>
    public class CSTactObject : InventoryBase {
        public CSTactObject() : base() {
        }

        public override void Update(long var, long Val, out bool IsNew) {
            // IsNew is whatever the base update reports.
            base.Update(var, Val, out IsNew);
        }

        public override void UpdateDataPair(List<VarDataPair> DataList) {
            base.UpdateDataPair(DataList);
        }
    }
}

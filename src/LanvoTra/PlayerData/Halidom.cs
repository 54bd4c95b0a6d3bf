/*
 * Stores var values by id, using InventoryBase's storage and update logic unchanged.
 */
namespace LanvoTra.PlayerData
{
    public class Halidom : InventoryBase
    {
        public Halidom()
        {
        }

        public override void Update(long var, long Val, out bool IsNew)
        {
            base.Update(var, Val, out IsNew);
        }
    }
}

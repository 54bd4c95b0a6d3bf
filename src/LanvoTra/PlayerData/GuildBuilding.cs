/*
 * Guild building record whose Update only forwards to InventoryBase, so values are stored exactly
 * as the base stores them.
 */
namespace LanvoTra.PlayerData
{
    /// <summary>
    /// 길드건물
    /// 개인
    /// </summary>
    public class GuildBuilding : InventoryBase
    {
        public GuildBuilding ( )
        {
        }
        public override void Update(long @var, long Val, out bool IsNew)
        {
            base.Update(@var, Val, out IsNew);
        }

    }
}

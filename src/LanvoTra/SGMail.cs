/*
 * Wraps ATTACH_ITEM: ItemType 0, CashType 1, CmdType 2.
 */
namespace LanvoTra
{
	public static class SGMail
	{
		public enum ATTACH_ITEM
		{
			ItemType,
			CashType,
			CmdType
		}
	}
}

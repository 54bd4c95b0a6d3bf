namespace LanvoTra
{
	public static class ItemData
	{
		// Item var ids (ItemComponent): 11 is the stack amount.
		public enum DataType
		{
			Amount = 11
		}
	}
}

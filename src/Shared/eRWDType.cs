namespace Shared
{
	public enum eRWDType
	{
		ITEM,
		MONEY
	}
}

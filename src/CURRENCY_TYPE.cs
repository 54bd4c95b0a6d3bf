/// <summary>
/// Integer constants 0, 1 and 2, named for three currency kinds.
/// </summary>
public static class CURRENCY_TYPE
{
	public const int CT_GOLD = 0;
	public const int CT_SILVER = 1;
	public const int CT_ORDER = 2;
}

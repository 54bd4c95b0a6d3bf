/// <summary>
/// DEFAULT is 0, GUILD 1 and SPECIAL 2; NORMAL is another name for DEFAULT.
/// </summary>
public enum ShopListType
{
	DEFAULT,
	GUILD,
	SPECIAL,
	NORMAL = DEFAULT
}

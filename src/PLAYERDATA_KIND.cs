/// <summary>
/// A static class with one int constant, NATION_NPCFLAG, equal to 0.
/// </summary>
public static class PLAYERDATA_KIND
{
	public const int NATION_NPCFLAG = 0;
}

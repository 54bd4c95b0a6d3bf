public static class SquadData
{
	public enum SQUAD_TYPE
	{
		// Squad groups are tens (CSEnum.SQUAD_USAGE.DEFENSE 20); a group's squads are group + 1..3.
		ATTACK = 10,
		RUSH = 30
	}
}

public static class SquadData
{
	public enum SQUAD_TYPE
	{
		ATTACK,
		RUSH
	}
}

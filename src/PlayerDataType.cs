public static class PlayerDataType
{
	public const int _COMPETE_PRE_VAL = 0;
	public const int _COMPETE_PRE_RANK = 1;
	public const int PDT_USING_TROOPPOSIDX = 2;
	public const int BATTLE_EXP = 3;
}

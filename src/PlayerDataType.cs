public static class PlayerDataType
{
	public const int _COMPETE_PRE_VAL = 0;
	public const int _COMPETE_PRE_RANK = 1;
	public const int PDT_USING_TROOPPOSIDX = 2;
	// The player's experience, user var 10024 (CSG2_1 reads it too).
	public const int BATTLE_EXP = 10024;
}

namespace LanvoTra.PlayerData
{
	public enum Variables
	{
		// The castle war member's leave time, read by g38_11 as g38_6 reads PA_GUILD_BATTLE_LEAVE_TIME.
		CSG_TMP_VALUE_4 = 12453
	}
}

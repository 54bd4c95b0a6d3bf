namespace LanvoTra.PlayerData
{
	/// <summary>
	/// Player var ids read with GetPlayerData.
	/// </summary>
	public static class INDEX
	{
		public const long TRADE_ADDSLOT = 10160;
	}
}

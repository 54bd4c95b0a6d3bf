namespace LanvoTra
{
	// The type CSG25_1.UpdateUserInfo takes: 1 a player's lineup (2 is a table lineup).
	public enum OtherUserInfoType
	{
		OUIT_WatchFromOtherUser = 1
	}
}

namespace LanvoTra
{
	public enum OtherUserInfoType
	{
		OUIT_WatchFromOtherUser
	}
}

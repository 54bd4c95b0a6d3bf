public static class eAvatarInfoData
{
	public const int TroopsPositionID = 0;
}

/// <summary>
/// Guild score constants 0 and 1, plus a player data name enum.
/// </summary>
public static class CSDefine
{
	public const int EGUILD_MEMBER_TOTAL_SCORE = 0;
	public const int EGBMEMBER_SCORE = 1;

	public enum ePLYAER_DATA_KNAME
	{
		TROOPS_NUM
	}
}

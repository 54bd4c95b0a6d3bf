namespace SGSharedWrapperDll
{
	public enum RankType
	{
		FREEWARRANKTYPE_WINLOSERANKING
	}
}

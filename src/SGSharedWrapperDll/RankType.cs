namespace SGSharedWrapperDll
{
	public enum RankType
	{
		// CSG23_3 passes it as the row limit of its three-row lists of a round.
		FREEWARRANKTYPE_WINLOSERANKING = 3
	}
}

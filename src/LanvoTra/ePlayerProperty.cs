namespace LanvoTra
{
	public enum ePlayerProperty
	{
		// The user var of the troop position last entered (CSUtilManager.GetRecentTroopsTID reads it too).
		CURRENT_LOCATION = 10038
	}
}

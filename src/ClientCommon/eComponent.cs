namespace ClientCommon
{
	public enum eComponent
	{
		// The player's server id, a user var (the user block, eVAR.UBF_TAX_PERSONAL-UBF_ET_COUNT) the server sends at
		// login; player data holds no var 0 (the item block).
		SERVERID = 10099
	}
}

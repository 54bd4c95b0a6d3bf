namespace LanvoTra
{
	/// <summary>
	/// SGConfiguration STORETYPE. The other names of a store share its number.
	/// </summary>
	public enum StoreType
	{
		GOOGLE = 0,
		ONESTORE = 1,
		TSTORE = 2,
		NSTORE = 3,
		APPLE_STORE = 4,
		GOOGLE_MARKET = GOOGLE,
		GOOGLE_PLAY = GOOGLE,
		ONE_STORE = ONESTORE,
		STORETYPE_ONE_STORE = ONESTORE,
		SG_IOS_APPSTORE = APPLE_STORE,
	}
}

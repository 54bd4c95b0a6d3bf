namespace LanvoTra
{
	// Role of a server in the login server's list (i32 ServerType of each record).
	public enum ServerRoleType
	{
		GameServerType,
		ShareGameServerType
	}

	// The last v64 of LC_REQUEST_LOGIN_OK; 0 is a login that linked no guest account.
	public enum GuestIDLinkResult
	{
		IDLINKRESULTOK_ALREADYLINKED = 1,
		IDEXIST,
		IDLINKRESULTNOTFOUND
	}

	// Sign-in platform of a token login (v64 first field of CL_REQUEST_TOKEN_LOGIN_VAR9).
	public enum TokenPlatform
	{
		GOOGLE,
		FACEBOOK,
		GOOGLE_SIGNIN,
		APPLE,
		TWITTER,
		ONE_STORE,
		SG_PLATFORM_GAMECENTER = APPLE
	}
}

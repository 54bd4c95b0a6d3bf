/// <summary>
/// How the account last signed in; kept in PlayerPrefs "UserLoginType" (0 when never set).
/// </summary>
public enum UserLoginType
{
	NONE = 0,
	GUEST = 1,
	GOOGLE = 2,
	FACEBOOK = 3,
	GAMECENTER = 4,
	TWITTER = 5,
	GOOGLE_SIGNIN = 6,
	KAKAO_LOGIN = 7,
}

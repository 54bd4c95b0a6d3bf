namespace LanvoTra
{
	/// <summary>
	/// Kept in PlayerPrefs "SG_Language"; 0 is Korean, the tables' own language, and the option
	/// list offers 0 and 1. The Korean names share 0 and the first one is the name shown.
	/// </summary>
	public enum LanguageArea
	{
		KOREAN = 0,
		JAPAN = 1,
		KOREA = KOREAN,
		LANGUAGE_AREA_KOR = KOREAN,
	}
}

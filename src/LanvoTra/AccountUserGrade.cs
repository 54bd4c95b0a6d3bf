/*
 * Every member equals 0, so all four names stand for one value.
 */
namespace LanvoTra
{
	public enum AccountUserGrade
	{
		nomal,
		NORMAL = 0,
		USER = 0,
		AUG_USER = 0
	}
}

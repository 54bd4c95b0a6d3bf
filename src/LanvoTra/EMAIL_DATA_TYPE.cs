/*
 * Three email data kinds: EMAIL_ALL 0, EMAIL_SYSTEM 1, EMAIL_ADMIN 2.
 */
namespace LanvoTra
{
	public enum EMAIL_DATA_TYPE
	{
		EMAIL_ALL,
		EMAIL_SYSTEM,
		EMAIL_ADMIN
	}
}

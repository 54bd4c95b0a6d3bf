/*
 * An enum with one member, STATIC_STRING_NAME_ZERO, whose value is 0.
 */
namespace LanvoTra
{
	public enum StringDefine
	{
		STATIC_STRING_NAME_ZERO
	}
}

/*
 * A one-member enum; icon_f holds the default value 0.
 */
namespace LanvoTra
{
	public enum ePlayerDataType
	{
		icon_f
	}
}

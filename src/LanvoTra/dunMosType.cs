/*
 * One member, DUNG_MOS_TYPE_NORMAL, which takes the default value 0.
 */
namespace LanvoTra
{
	public enum dunMosType
	{
		DUNG_MOS_TYPE_NORMAL
	}
}

/*
 * A single select type, TYPE_RAID, which takes the value 0.
 */
namespace LanvoTra
{
	public enum EN_SELECT_TYPE
	{
		TYPE_RAID
	}
}

/*
 * One player item data field, COUNT, with the value 0.
 */
namespace LanvoTra
{
	public enum PlayerItemDataType
	{
		COUNT
	}
}

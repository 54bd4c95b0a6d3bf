/*
 * One player variant, MOVE_COUNT, with the value 0.
 */
namespace LanvoTra
{
	public enum PlayerVariant
	{
		MOVE_COUNT
	}
}

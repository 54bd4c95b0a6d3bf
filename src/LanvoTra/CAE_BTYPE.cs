/*
 * Single-member enum whose SP member carries the default value 0.
 */
namespace LanvoTra
{
	public enum CAE_BTYPE
	{
		SP
	}
}

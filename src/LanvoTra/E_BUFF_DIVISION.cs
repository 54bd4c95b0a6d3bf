/*
 * One buff division, E_SPEND, whose value is 0.
 */
namespace LanvoTra
{
	public enum E_BUFF_DIVISION
	{
		E_SPEND
	}
}

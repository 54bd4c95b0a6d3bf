/*
 * Single-member enum; CALL_ACTIVE carries the default underlying value 0.
 */
namespace LanvoTra
{
	public enum AttackResultType
	{
		CALL_ACTIVE
	}
}

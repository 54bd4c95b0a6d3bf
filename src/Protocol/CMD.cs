/*
 * Three command values, 0, 1 and 2, in declaration order.
 */
namespace Protocol
{
	public enum CMD
	{
		CMD_MTARY_EXP,
		CMD_PURE_EXP,
		CMD_LEVEL
	}
}

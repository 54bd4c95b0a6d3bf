/*
 * Three values, STRSC 0, INTSC 1 and WILSC 2, in declaration order.
 */
namespace LanvoTra
{
	public enum CommanderVarTypes
	{
		STRSC,
		INTSC,
		WILSC
	}
}

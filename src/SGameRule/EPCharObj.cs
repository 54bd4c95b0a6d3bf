/*
 * Two members, valued 0 and 1 in the order they are declared.
 */
namespace SGameRule
{
	public enum EPCharObj
	{
		EPCharObj_PC_CUR_TROOPS_POS,
		EPCharObj_PC_HP
	}
}

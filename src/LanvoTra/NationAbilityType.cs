/*
 * One nation ability, NAT_FIRST_OCCUPATION, with the value 0.
 */
namespace LanvoTra
{
	public enum NationAbilityType
	{
		NAT_FIRST_OCCUPATION
	}
}

/*
 * One troop advice kind, SkillAdvice, which takes the value 0.
 */
namespace LanvoTra
{
	public enum EnumTroopsAdvice
	{
		SkillAdvice
	}
}

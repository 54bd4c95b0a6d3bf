/*
 * An enum holding one member, subNationRank_VALUE, whose value is 0.
 */
namespace LanvoTra
{
	public enum VarType
	{
		subNationRank_VALUE
	}
}

/*
 * One ability id, ITEMABILITYTID_REMODELEFFECT, with the value 0.
 */
namespace LanvoTra
{
	public enum ItemAbilities
	{
		ITEMABILITYTID_REMODELEFFECT
	}
}

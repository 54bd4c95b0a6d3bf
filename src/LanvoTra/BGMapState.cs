/*
 * A one-member enum; BGMapS_MYCity takes the default value 0.
 */
namespace LanvoTra
{
	public enum BGMapState
	{
		BGMapS_MYCity
	}
}

/*
 * Six GM action codes, 0 to 5 in declaration order; each UN- member directly follows its
 * counterpart.
 */
namespace LanvoTra
{
	public enum CS_GMACTION
	{
		GETUSERONLINE,
		SUMMON,
		KICKOFF,
		UNKICKOFF,
		CHATBAN,
		UNCHATBAN
	}
}

/*
 * Numbering starts at 1, so GUILDWARBUFF is 2 and no member is 0.
 */
namespace Protocol
{
	public enum PBUFF_TYPE
	{
		STIPEND = 1,
		GUILDWARBUFF
	}
}

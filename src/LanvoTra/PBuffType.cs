/*
 * GWar takes its number from Protocol.PBUFF_TYPE.GUILDWARBUFF, so the two agree after an int cast.
 */
namespace LanvoTra
{
	public enum PBuffType
	{
		GWar = (int)Protocol.PBUFF_TYPE.GUILDWARBUFF
	}
}

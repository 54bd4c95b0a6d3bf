/*
 * Guild emblem var ids, picture 18011 and background 18010, the same ids GuildMemberType names
 * LogoCover and Logo.
 */
namespace LanvoTra
{
	public static class GuildDataType
	{
		public const int GD_Emblem_Picture = 18011;
		public const int GD_Emblem_Background = 18010;
	}
}

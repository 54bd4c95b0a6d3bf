/*
 * Member var id for grade, 18103, next to the 18105 and 18108 ids in GuildMemberDataType.
 */
namespace LanvoTra
{
	public static class GuildMemberVarType
	{
		public const int GMV_Grade = 18103;
	}
}

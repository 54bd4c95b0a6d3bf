/*
 * Guild var ids; GV_Point 18003 is the id that GUILD_ATTR calls GUILD_LEVEL, while the flag and
 * experience ids 2 and 3 lie outside the 18000 range.
 */
namespace LanvoTra
{
	public static class GuildVarType
	{
		public const int GV_GrandMasterID = 18005;
		public const int GV_Point = 18003;
		public const int GV_Applicant_Flag = 2;
		public const int GV_Experiance = 3;
	}
}

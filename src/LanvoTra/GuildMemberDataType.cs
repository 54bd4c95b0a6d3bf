/*
 * Member var ids: total CPoint 18105 and daily CPoint 18108.
 */
namespace LanvoTra
{
	public static class GuildMemberDataType
	{
		public const int GMD_TotalCPoint = 18105;
		public const int GMD_DailyCPoint = 18108;
	}
}

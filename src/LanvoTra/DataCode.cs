/*
 * Three data codes, CMD_C4, CMD_C5 and USER_LV, numbered 0 to 2.
 */
namespace LanvoTra
{
	public enum DataCode
	{
		CMD_C4,
		CMD_C5,
		USER_LV
	}
}

/*
 * Single-member enum; COMMANDERSKILLCOST takes the default underlying value 0.
 */
namespace GameDataInfo
{
	public enum Money_Type
	{
		COMMANDERSKILLCOST
	}
}

/*
 * Raid info type enum; GUILD_RAID_INFO is its only member, value 0.
 */
namespace CSConstantValue
{
	public enum E_RAID_INFO_TYPE
	{
		GUILD_RAID_INFO
	}
}

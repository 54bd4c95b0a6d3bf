/*
 * A one-member enum whose SUMMON_TAP holds the default value 0.
 */
namespace GameDefine
{
	public enum UI_FILTER
	{
		SUMMON_TAP
	}
}

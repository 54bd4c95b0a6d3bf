/*
 * Eleven buff info kinds: DEFAULT at 0, then _SPECIAL through _DMG_COR numbered 1 to 10.
 */
namespace BTLBuff
{
	public enum BBuffinfoType
	{
		DEFAULT,
		_SPECIAL,
		_TACTICS,
		_PER_PATK,
		_PER_TATK,
		_PER_PDEF,
		_PER_TDEF,
		_SPD,
		_HIT,
		_CRI,
		_DMG_COR
	}
}

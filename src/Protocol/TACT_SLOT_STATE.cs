namespace Protocol
{
	public enum TACT_SLOT_STATE
	{
		USED_SLOT
	}
}

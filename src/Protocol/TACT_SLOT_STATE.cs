namespace Protocol
{
	// A tactics bag's state var (11003): 1 is the bag in use.
	public enum TACT_SLOT_STATE
	{
		USED_SLOT = 1
	}
}

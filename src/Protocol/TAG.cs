namespace Protocol
{
	// Player vars; the numbered ones are those CSPlayer and the screens also read by number.
	public enum TAG
	{
		M_INKOWN_NAME_TID_NS,
		M_INKOWN_FORCE_POINT = 10023,
		M_INKOWN_LEADER_COMMANDER_TID = 10084
	}
}

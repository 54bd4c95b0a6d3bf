namespace LanvoTra
{
	public enum GWAR_APPLY_STATE
	{
		// Member var 18110 as GuildMember.GetGWarState reads it: 0 none, 1 applied, 2 entered, else denied.
		NONE = 0,
		REQUEST = 1,
		RUNNING = 1,
		ENTRY = 2,
		COMPLETE = 2,
		DENY = 3
	}
}

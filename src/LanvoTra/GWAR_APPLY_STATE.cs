namespace LanvoTra
{
	public enum GWAR_APPLY_STATE
	{
		NONE,
		REQUEST,
		ENTRY,
		DENY,
		RUNNING,
		COMPLETE
	}
}

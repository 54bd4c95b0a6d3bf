namespace LanvoTra
{
	public enum BuffType
	{
		KIND_LEVELUP,
		KIND_DEFENSE
	}
}

/// <summary>
/// Two log kinds, CHAOS_GUILD and CHAOS_USER, numbered 0 and 1.
/// </summary>
public enum ContentsLogType
{
	CHAOS_GUILD,
	CHAOS_USER
}

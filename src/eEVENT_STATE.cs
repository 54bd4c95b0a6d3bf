/// <summary>
/// Two states: OPEN is zero, and so the default, then LATE.
/// </summary>
public enum eEVENT_STATE
{
	OPEN,
	LATE
}

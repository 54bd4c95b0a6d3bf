/// <summary>
/// Holds a single integer constant, TIMEPVP1STATE, whose value is zero.
/// </summary>
public static class eCROWN_GLOBAL
{
	public const int TIMEPVP1STATE = 0;
}

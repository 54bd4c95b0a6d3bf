/// <summary>
/// Holds a single integer constant, Notice, whose value is zero.
/// </summary>
public static class WelcomeInfoType
{
	public const int Notice = 0;
}

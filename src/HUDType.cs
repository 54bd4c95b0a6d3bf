/// <summary>
/// Two HUD kinds: Default is 0 and ManToMan is 1.
/// </summary>
public enum HUDType
{
	Default,
	ManToMan
}

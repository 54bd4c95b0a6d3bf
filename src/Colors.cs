/// <summary>
/// Two enum members, silver and red, valued 0 and 1.
/// </summary>
public enum Colors
{
	silver,
	red
}

/// <summary>
/// Two targets: HIMSELF is 0 and ANOTHER is 1, in declaration order.
/// </summary>
public enum SGTarget
{
	HIMSELF,
	ANOTHER
}

/// <summary>
/// There are two sides with two names each: LEFT and SGSD_LEFT are 0, RIGHT and SGSD_RIGHT are 1.
/// </summary>
public enum SGDirection
{
	LEFT,
	SGSD_LEFT = 0,
	RIGHT,
	SGSD_RIGHT = 1
}

/// <summary>
/// Four motion kinds, numbered 0 to 3 in declaration order.
/// </summary>
public enum MoveType
{
	DIRECT,
	PARABOLA,
	PARABOLA2,
	RANDOM
}

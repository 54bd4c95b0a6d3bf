/// <summary>
/// Three log levels in rising order: NORMAL 0, WARNING 1, ERROR 2.
/// </summary>
public enum LOG_TYPE
{
	NORMAL,
	WARNING,
	ERROR
}

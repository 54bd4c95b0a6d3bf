/// <summary>
/// Four values: DEFAULT is zero, and so the default, followed by three numbered tabs.
/// </summary>
public enum UITab
{
	DEFAULT,
	_01,
	_02,
	_03
}

/// <summary>
/// SGB_Left and Left both equal 0; SBG_Right follows Left, so it is 1.
/// </summary>
public enum SGDirection_Battle
{
	SGB_Left,
	Left = 0,
	SBG_Right
}

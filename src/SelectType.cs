/// <summary>
/// Whose character a selection mark or name belongs to.
/// </summary>
public enum SelectType
{
	DEFAULT,
	HIMSELF,
	MYTEAM,
	ANOTHER
}

/// <summary>
/// A one-member enum; PLAYTIMEDATA takes the default value 0.
/// </summary>
public enum CrownPlayerData
{
	PLAYTIMEDATA
}

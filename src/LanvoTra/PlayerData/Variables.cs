namespace LanvoTra.PlayerData
{
	public enum Variables
	{
		CSG_TMP_VALUE_4
	}
}

public static class CSVFin_Pos_Data
{
	public enum eValue
	{
		MFORM,
		POWER
	}
}

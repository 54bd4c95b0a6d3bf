public static class CSVFin_Pos_Data
{
	// A formation's vars: 505-516 its commanders' places, 517 its star effect, 518 its power.
	public enum eValue
	{
		MFORM = 517,
		POWER
	}
}

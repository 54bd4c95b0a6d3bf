public static class CSMOS
{
	public static class Const
	{
		// MOS ids of the commanders' troop classes
		public enum eMOSTYPE
		{
			INFANTRY = 1,
			CAVALRY,
			ARTILLERY,
			ENGINEER,
			GUARDIANS
		}
	}
}

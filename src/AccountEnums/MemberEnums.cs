namespace AccountEnums
{
	// Player vars; the numbered ones are those CSPlayer and the screens also read by number.
	public static class MemberEnums
	{
		public enum eVarID
		{
			LEVEL = 10030
		}
	}
}

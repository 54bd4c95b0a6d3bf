namespace GameDataInfo
{
	public static class tactobject_basic
	{
		public static class vComponent
		{
			public const int USE_STATE = 0;
			public const int TACTICMAP = 1;
			public const int TACTIC_AE_TID = 2;
		}
	}
}

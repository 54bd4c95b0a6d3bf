namespace GameDataInfo
{
	public static class tactobject_basic
	{
		public static class vComponent
		{
			// The battle's tactic object vars (block 14501): the item TID the HUD also reads as 14503, the use
			// state, and the AE CSG5_12 reads as 14507.
			public const int USE_STATE = 14505;
			public const int TACTICMAP = 14503;
			public const int TACTIC_AE_TID = 14507;
		}
	}
}

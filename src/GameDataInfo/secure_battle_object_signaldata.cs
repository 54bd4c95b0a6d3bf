/*
 * Nested index constants: REINFORCEMENT_INDEX is 0 and COST is 1.
 */
namespace GameDataInfo
{
	public static class secure_battle_object_signaldata
	{
		public static class vComponent
		{
			public const int REINFORCEMENT_INDEX = 0;
			public const int COST = 1;
		}
	}
}

namespace LanvoTra
{
	public static class REPLAY
	{
		public enum PART_TYPE
		{
			EPISODE_ALL,
			EPISODE_SINGLE,
			CHAPTER_ALL,
			CHAPTER_SINGLE,
			STAGE_SINGLE,
			STAGE_ALL
		}
	}
}

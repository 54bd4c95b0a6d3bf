namespace LanvoTra
{
	public static class REPLAY
	{
		public enum PART_TYPE
		{
			// The Replay table's REPLAY_TYPE: tens give the level (episode, chapter, stage), a 0 ending a whole
			// part (CSG33_1.IsAllReplay), and only 30 and 31 are stage rows (CSVDataParser.InitReplaySettings).
			EPISODE_ALL = 10,
			EPISODE_SINGLE = 11,
			CHAPTER_ALL = 20,
			CHAPTER_SINGLE = 21,
			STAGE_ALL = 30,
			STAGE_SINGLE = 31
		}
	}
}

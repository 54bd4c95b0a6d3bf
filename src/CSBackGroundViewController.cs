/*
 * Holds the current background map state in one instance, created on first access to Instance and
 * shared by every caller afterwards.
 */
using LanvoTra;

/// <summary>
/// Which background map is shown.
/// </summary>
public class CSBackGroundViewController
{
	private static CSBackGroundViewController _instance;

	public static CSBackGroundViewController Instance
	{
		get
		{
			if (_instance == null)
				_instance = new CSBackGroundViewController();
			return _instance;
		}
	}

	public BGMapState CurBGMapState { get; set; }
}

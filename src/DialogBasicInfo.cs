
/// <summary>
/// Holds a source event ID, quest ID and parameter, each starting at zero.
/// </summary>
public class DialogBasicInfo
{
	public long				sourceEventID;
	public long				QuestID;

	public long				Par1;

	public DialogBasicInfo( )
	{
		sourceEventID			= 0;
		QuestID					= 0;

		Par1					= 0;
	}
}

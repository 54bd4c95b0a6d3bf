/// <summary>
/// A single member, OPEN_UI, which is therefore also the default value.
/// </summary>
public enum eQuestEvent
{
	OPEN_UI
}

/// <summary>
/// One reward entry of a packet: type, TID, amount and, for items, the UID.
/// </summary>
public class DropItemData
{
	public long type;
	public long tid;
	public long amount;
	public long uid;
}

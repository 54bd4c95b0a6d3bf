/// <summary>
/// MovePosition plus an IsInit flag that Init clears after zeroing both positions.
/// </summary>
public class MoveInfo_Client : MovePosition
{
	public void Init()
	{
		this.SetZero();
		this.IsInit = false;
	}

	public bool IsInit;
}

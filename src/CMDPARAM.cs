/// <summary>
/// A command queued in CMDQUEUE with its four parameters.
/// </summary>
public class CMDPARAM
{
	public CMDQUEUE.CMDID_TYPE CMDID;
	public long par1;
	public long par2;
	public long par3;
	public long par4;
}

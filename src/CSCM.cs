/// <summary>
/// Static holder whose nested Type enum has one member, TID, at 0.
/// </summary>
public static class CSCM
{
	public enum Type
	{
		TID
	}
}

namespace ClientCommon
{
	public enum eComponent
	{
		SERVERID
	}
}

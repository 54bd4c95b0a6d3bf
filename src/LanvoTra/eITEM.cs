/*
 * An enum whose only member, TID, has the value 0.
 */
namespace LanvoTra
{
	public enum eITEM
	{
		TID
	}
}

/*
 * One packet id, REQ_STIPEND_TECH, with the value 0.
 */
namespace LanvoTra
{
	public enum PktID
	{
		REQ_STIPEND_TECH
	}
}

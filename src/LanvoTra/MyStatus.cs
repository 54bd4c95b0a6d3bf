/*
 * One status field, MyStatus_Silver, valued 0, unlike the silver player var 10022.
 */
namespace LanvoTra
{
	public enum MyStatus
	{
		MyStatus_Silver
	}
}

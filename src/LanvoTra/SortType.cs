/*
 * One sort order; SortType_Ascending is a second name for Ascending's value 0.
 */
namespace LanvoTra
{
	public enum SortType
	{
		Ascending,
		SortType_Ascending = Ascending
	}
}

/*
 * One dialog position, TOP, with the value 0.
 */
namespace LanvoTra
{
	public enum QUEST_DIALOG_POS
	{
		TOP
	}
}

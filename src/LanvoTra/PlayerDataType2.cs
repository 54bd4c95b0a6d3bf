/*
 * NUT_Emb_Background is 0, unlike the emblem background var 18010.
 */
namespace LanvoTra
{
	public enum PlayerDataType2
	{
		NUT_Emb_Background
	}
}

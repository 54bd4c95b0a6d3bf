/*
 * One UI value type, UVT_PIECE_ID, with the value 0.
 */
namespace LanvoTra.PlayerData
{
	public enum eUI_VALUE_TYPE
	{
		UVT_PIECE_ID
	}
}

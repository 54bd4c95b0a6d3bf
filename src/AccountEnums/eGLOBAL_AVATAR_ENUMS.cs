/*
 * Global avatar enum with a single member fixed at value 12013.
 */
namespace AccountEnums
{
	public enum eGLOBAL_AVATAR_ENUMS
	{
		D_DUNMAX = 12013
	}
}

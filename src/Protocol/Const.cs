/*
 * INDEX, ADD_ZERO and INIT all equal 0; YES follows INIT, which makes it 1.
 */
namespace Protocol
{
	public enum Const
	{
		INDEX,
		ADD_ZERO = 0,
		INIT = 0,
		YES
	}
}

/*
 * One state, ReadyFreeWar, which has the default value 0.
 */
namespace SGSharedWrapperDll
{
	public enum FreeWarTimeState
	{
		ReadyFreeWar
	}
}

/*
 * One-member enum; CMDCA_STEP_SP_READY takes the default underlying value 0.
 */
namespace LanvoTra
{
	public enum CMDCA_STEP
	{
		CMDCA_STEP_SP_READY
	}
}

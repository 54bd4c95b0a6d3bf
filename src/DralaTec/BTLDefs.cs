/*
 * Nested enum of two effect targets: ATE_ALLY is 0, ATE_ENEMY 1.
 */
namespace DralaTec
{
	public static class BTLDefs
	{
		public enum AE_TARGET
		{
			ATE_ALLY,
			ATE_ENEMY
		}
	}
}

/*
 * Nested enum with a single member, CAT_RESOURCE_CHANGE, equal to 0.
 */
namespace DralaTec
{
	public static class BTLParseDefs
	{
		public enum AE_TYPE
		{
			CAT_RESOURCE_CHANGE
		}
	}
}

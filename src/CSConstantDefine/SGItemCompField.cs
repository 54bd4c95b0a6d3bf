/*
 * SGItemCompField enum with one member, ENCHANT_LEVEL, at implicit value 0.
 */
namespace CSConstantDefine
{
	public enum SGItemCompField
	{
		ENCHANT_LEVEL
	}
}

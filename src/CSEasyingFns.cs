/// <summary>
/// Easing type enum with a single member, linear, at value 0.
/// </summary>
public static class CSEasyingFns
{
	public enum EasingType
	{
		linear
	}
}

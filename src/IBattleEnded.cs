/// <summary>
/// A battle result read from the end-of-battle packet body.
/// </summary>
public interface IBattleEnded
{
	void Init(byte[] a_Buffer, int a_Length);
}

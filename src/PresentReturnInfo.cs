
/// <summary>
/// Plain record of four integer fields: an order, a type and two values.
/// </summary>
public class PresentReturnInfo
{
	public int Order;

	public int Type;

	public int Val_1;

	public int Val_2;
}

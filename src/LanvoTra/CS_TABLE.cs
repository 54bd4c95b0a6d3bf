/*
 * Table-name string constants; BILLING is the only one, holding "Billing".
 */
namespace LanvoTra
{
	public static class CS_TABLE
	{
		public const string BILLING = "Billing";
	}
}

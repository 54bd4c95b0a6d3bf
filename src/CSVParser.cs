/// <summary>
/// Base of the fixed-column table classes: Parse gets the cells of one row.
/// </summary>
public abstract class CSVParser
{
	public abstract void Parse(string[] inputData, int a_iCount);
}

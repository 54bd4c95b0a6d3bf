/// <summary>
/// Child item of the 9701 grid managed by CSGridManagement.
/// </summary>
public class CSChild_9701 : CSChildItem
{
}

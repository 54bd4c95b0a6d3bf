

/// <summary>
/// Holds one purchase record as six string properties that can each be set on their own, with no
/// checks or behavior.
/// </summary>
public class CSPurchase
{
    /// <summary>
    /// Leaves every property null until a caller sets it.
    /// </summary>
    public CSPurchase()
    { }

    public string ProductId { get; set; }
    public string DeveloperPayload { get; set; }

    public string Signature { get; set; }
    public string PackageName { get; set; }
    public string OriginalJson { get; set; }
    public string Validity { get; set; }
}

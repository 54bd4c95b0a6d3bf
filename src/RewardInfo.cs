
/// <summary>
/// Plain data holder for a reward's type, ID and amount.
/// </summary>
public class RewardInfo
{
    public long m_type;
    public long m_ID;
    public long m_amount;
}

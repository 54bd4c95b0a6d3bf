/// <summary>
/// Carries a result flag, a result number and a string named st.
/// </summary>
public class SSLPassportAck
{
    public SSLPassportAck()
    {
    }

    public bool result { get; set; }
    public int resultNo { get; set; }
    public string st { get; set; }
}

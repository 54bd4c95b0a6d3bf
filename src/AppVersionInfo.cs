/// <summary>
/// Holds version and service-status values: app, client and text-bundle versions, server state, a
/// test address, notice text and timing, and store URLs. No logic.
/// </summary>
public class AppVersionInfo
{
    public int AppVersion { get; set; }
    public string ClientVersion { get; set; }
    public int TextDataBundleVersion { get; set; }
    public int ServerState { get; set; }
    public string TestIP { get; set; }

    public string Comment { get; set; }
    public bool ShowMsg { get; set; }
    public string NoticeTime { get; set; }
    public string NoticeMsg { get; set; }
    public string AppUrl { get; set; }
    public string GoogleAppUrl { get; set; }
}

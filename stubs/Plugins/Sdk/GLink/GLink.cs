// Stand-in for the NAVER Cafe SDK (GLink community widget). There is no community app here: every
// call is logged.
using UnityEngine;

public class GLink
{
	static readonly GLink s_Instance = new GLink();

	public static GLink sharedInstance() => s_Instance;

	static void Log(string call) => Debug.Log("GLink: " + call);

	public void setChannelCode(string channelCode) => Log("setChannelCode(" + channelCode + ")");
	public void setUseWidgetVideoRecord(bool use) => Log("setUseWidgetVideoRecord(" + use + ")");
	public void startWidget() => Log("startWidget");
	public void executeHome() => Log("executeHome");
	public void executeArticle(int articleId) => Log("executeArticle(" + articleId + ")");
}

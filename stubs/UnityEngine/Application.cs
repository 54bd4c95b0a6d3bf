// Stand-in for the Unity engine: Application (a Windows standalone player; Quit is read by the host through PlayerLoop.QuitRequested).
using UnityEngine.StandIn;

namespace UnityEngine
{
	public static class Application
	{
		public static RuntimePlatform platform => RuntimePlatform.WindowsPlayer;
		public static bool isEditor => false;
		public static bool isPlaying => true;
		public static string dataPath => PlayerLoop.DataPath;
		public static string version => "1.0";
		public static string identifier => "com.Company.ProductName";
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = -1;
		public static void Quit() => PlayerLoop.QuitRequested = true;
		public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);
	}
}

// Stand-in for the Unity engine: Debug, writing every log line to stdout.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static readonly object s_Lock = new object();

		static void Write(string prefix, object message)
		{
			lock (s_Lock)
			{
				Console.Out.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
				Console.Out.Flush();
			}
		}

		public static void Log(object message) => Write("", message);
		public static void LogFormat(string format, params object[] args) => Write("", string.Format(format, args));
		public static void LogWarning(object message) => Write("Warning: ", message);
		public static void LogError(object message) => Write("Error: ", message);
		public static void LogErrorFormat(string format, params object[] args) => Write("Error: ", string.Format(format, args));
		public static void LogException(Exception exception) => Write("Error: ", exception);
		/// <summary>
		/// Draws nothing here. Unity draws the ray as a line in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}

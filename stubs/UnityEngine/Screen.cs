// Stand-in for the Unity engine: Screen, SystemInfo, Handheld, Security and GL for a player without a display.
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
	public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }

	public struct Resolution
	{
		public int width, height, refreshRate;
	}

	public static class Screen
	{
		/// <summary>
		/// Always 1920 by 1080 here, where Unity reports the size of the actual window.
		/// </summary>
		public static int width => 1920;
		public static int height => 1080;
		public static int sleepTimeout { get; set; } = -2;
		public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get; } = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
		public static string deviceModel => RuntimeInformation.OSArchitecture + " PC";
		public static string operatingSystem => RuntimeInformation.OSDescription + (Environment.Is64BitOperatingSystem ? " 64bit" : "");
		public static string graphicsDeviceName => "Null Device";
	}

	public static class Handheld
	{
		// no movie player here: the call returns at once
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode = FullScreenMovieScalingMode.AspectFit) => false;
		public static void Vibrate() { }
	}

	public static class Security
	{
		public static bool PrefetchSocketPolicy(string ip, int atPort, int timeout) => true;
	}

	public static class GL
	{
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor, float depth = 1f) { }
	}
}

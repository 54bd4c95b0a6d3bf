// The start: plays the Unity player's part and no more. It makes the boot scene (Unity's default
// Main Camera and a GameObject with CSGameBeginning), runs the engine stand-in's player loop at a
// steady frame rate and feeds the user actions of a --script file. The game's Debug lines go to stdout.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.StandIn;

static class Program
{
	const float FrameSeconds = 1f / 60f;
	const float ControlWaitSeconds = 10f;

	static int Main(string[] args)
	{
		int frames = -1;
		string script = null;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--frames" && i + 1 < args.Length) frames = int.Parse(args[++i]);
			else if (args[i] == "--script" && i + 1 < args.Length) script = args[++i];
			else { Console.Error.WriteLine("usage: host [--frames N] [--script FILE]"); return 2; }
		}
		// The game's HTTP hosts reach the stand-in server through the standard proxy setting.
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("HTTP_PROXY")))
			Environment.SetEnvironmentVariable("HTTP_PROXY", "http://127.0.0.1:26080");
		PlayerLoop.DataPath = Path.Combine(Environment.CurrentDirectory, ".player");
		Directory.CreateDirectory(PlayerLoop.DataPath);

		var actions = new Queue<string>(script != null ? File.ReadAllLines(script) : new string[0]);
		PlayerLoop.Boot();
		new GameObject("CSGameBeginning").AddComponent<CSGameBeginning>();

		var clock = Stopwatch.StartNew();
		double next = 0;
		float waitUntil = 0, controlSince = -1;
		for (int frame = 0; frames < 0 || frame < frames; frame++)
		{
			PlayerLoop.Frame();
			if (PlayerLoop.QuitRequested) break;
			if (actions.Count == 0)
			{
				if (script != null && frames < 0 && Time.realtimeSinceStartup >= waitUntil) break;
			}
			else if (Time.realtimeSinceStartup >= waitUntil)
			{
				string line = actions.Peek().Trim();
				string[] parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
				bool done = true;
				if (parts.Length == 0 || parts[0].StartsWith("#")) { }
				else if (parts[0] == "wait") waitUntil = Time.realtimeSinceStartup + float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture);
				else if (parts[0] == "click" || parts[0] == "type" || parts[0] == "drag")
				{
					GameObject go = GameObject.Find(parts[1]), target = parts[0] == "drag" && parts.Length > 2 ? GameObject.Find(parts[2]) : null;
					if (go == null || parts[0] == "drag" && target == null)
					{
						if (controlSince < 0) controlSince = Time.realtimeSinceStartup;
						done = Time.realtimeSinceStartup - controlSince > ControlWaitSeconds;
						if (done) Console.WriteLine("host: no active control " + (go == null ? parts[1] : parts.Length > 2 ? parts[2] : ""));
					}
					else if (parts[0] == "click") UICamera.Click(go);
					else if (parts[0] == "drag") UICamera.Drag(go, target);
					else
					{
						UIInput input = go.GetComponent<UIInput>();
						input.value = parts.Length > 2 ? parts[2] : "";
						input.Submit();
					}
				}
				else Console.WriteLine("host: unknown action " + line);
				if (done) { actions.Dequeue(); controlSince = -1; Console.WriteLine("host: " + line); }
			}
			next += FrameSeconds;
			double sleep = next - clock.Elapsed.TotalSeconds;
			if (sleep > 0) Thread.Sleep(TimeSpan.FromSeconds(sleep));
		}
		// The end of the run closes the player as a user would: OnApplicationQuit, PlayerPrefs saved.
		if (!PlayerLoop.QuitRequested) { Application.Quit(); PlayerLoop.Frame(); }
		Console.Out.Flush();
		return 0;
	}
}

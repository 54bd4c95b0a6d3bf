// Stand-in for the game's patch host: a small HTTP/1.1 responder reached as an HTTP proxy (request lines
// carry absolute URIs, whatever the host), serving AppVersion.txt, VersionNum.xml and the bundles by the
// end of the path. Bundles are the engine stand-in's format: a zip of assets under Unity-style paths.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

internal sealed class HttpHost
{
	public const string TextBundle = "etc.txtdata.unity3d", ViewBundle = "ui.views.unity3d";

	readonly StandInServer m_Server;
	// Bundle file name -> zip and version (Num, changes with the content).
	readonly Dictionary<string, (byte[] Zip, int Num)> m_Bundles = new Dictionary<string, (byte[], int)>();

	// root holds the files to pack under their Unity paths (root/Resources/... -> Assets/Resources/...).
	public HttpHost(StandInServer server, string root)
	{
		m_Server = server;
		m_Bundles[TextBundle] = Pack(root, Path.Combine(root, "Resources", "External", "Etc", "TxtData"), "*.txt");
		m_Bundles[ViewBundle] = Pack(root, Path.Combine(root, "Resources"), "*.prefab");
	}

	static (byte[], int) Pack(string root, string dir, string pattern)
	{
		IEnumerable<string> files = Directory.Exists(dir) ? Directory.GetFiles(dir, pattern, SearchOption.AllDirectories) : new string[0];
		MemoryStream ms = new MemoryStream();
		using IncrementalHash hash = IncrementalHash.CreateHash(HashAlgorithmName.SHA256);
		using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
			foreach (string f in files.OrderBy(f => f, StringComparer.Ordinal))
			{
				string entry = "Assets/" + Path.GetRelativePath(root, f).Replace('\\', '/');
				byte[] bytes = File.ReadAllBytes(f);
				hash.AppendData(Encoding.UTF8.GetBytes(entry));
				hash.AppendData(bytes);
				using Stream s = zip.CreateEntry(entry).Open();
				s.Write(bytes);
			}
		return (ms.ToArray(), Math.Max(1, BitConverter.ToInt32(hash.GetHashAndReset(), 0) & 0x7FFFFFFF));
	}

	// Answers requests on one connection (keep-alive) until the client closes it.
	public void Serve(TcpClient client)
	{
		NetworkStream stream = client.GetStream();
		StreamReader reader = new StreamReader(stream, Encoding.ASCII);
		string line;
		while ((line = reader.ReadLine()) != null)
		{
			if (line.Length == 0)
				continue;
			string[] parts = line.Split(' ');
			while (!string.IsNullOrEmpty(reader.ReadLine())) { }
			string path = parts.Length > 1 ? parts[1].Split('?')[0] : "/";
			if (Uri.TryCreate(path, UriKind.Absolute, out Uri uri))
				path = uri.AbsolutePath;
			(int status, string type, byte[] body) = Get(Uri.UnescapeDataString(path));
			Console.WriteLine("[http] " + line + " -> " + status + " (" + body.Length + " bytes)");
			byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + (status == 200 ? " OK" : " Not Found") + "\r\nContent-Type: " + type + "\r\nContent-Length: " + body.Length + "\r\n\r\n");
			stream.Write(head);
			if (parts[0] != "HEAD")
				stream.Write(body);
		}
	}

	(int, string, byte[]) Get(string path)
	{
		string name = path.Substring(path.LastIndexOf('/') + 1);
		if (name.StartsWith("AppVersion") && name.EndsWith(".txt"))
			return (200, "application/json", Encoding.UTF8.GetBytes(Manifest()));
		if (name == "VersionNum.xml")
			return (200, "text/xml", Encoding.UTF8.GetBytes(VersionNum()));
		if (path.Contains("/Bundle/") && m_Bundles.TryGetValue(name, out (byte[] Zip, int) b))
			return (200, "application/octet-stream", b.Zip);
		return (404, "text/plain", Encoding.ASCII.GetBytes("not found"));
	}

	// Every key CSBundleManager reads; TestIP sends the login to this machine.
	string Manifest() => new JsonObject
	{
		["AppVersion"] = m_Server.AppVersion,
		["ClientVersion"] = m_Server.AppVersion.ToString(),
		["ServerState"] = m_Server.ServerState,
		["TestIP"] = "127.0.0.1",
		["TextDataBundleVersion"] = m_Bundles[TextBundle].Num,
		["ShowMsg"] = false,
		["NoticeTime"] = "",
		["NoticeMsg"] = "",
		["AppUrl"] = "",
		["GoogleAppUrl"] = ""
	}.ToJsonString();

	// One element per bundle: FileName, Num (version) and Size in MB.
	string VersionNum() => "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<VersionNum>\n" + string.Concat(m_Bundles.Select(b =>
		"  <Bundle FileName=\"" + b.Key + "\" Num=\"" + b.Value.Num + "\" Size=\"" + (Math.Ceiling(b.Value.Zip.Length / 1048.576) / 1000).ToString(CultureInfo.InvariantCulture) + "\" />\n")) + "</VersionNum>\n";
}

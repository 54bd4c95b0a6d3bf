// Stand-in for the game's servers: the patch host (HTTP, reached as a proxy), the login server and the
// game server, bound to 127.0.0.1 only, answering from the player data file (changes kept in memory).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text.Json.Nodes;
using System.Threading;
using LanvoTra;

public sealed class StandInServer : IDisposable
{
	// The manifest's AppVersion, kept below the client's EXEVER (100), and ServerState (1 open, 0 maintenance).
	public int AppVersion = 99;
	public int ServerState = 1;
	public const int GameServerID = 1, ShareServerID = 2;

	public delegate void Handler(Session s, Request r);
	static readonly Dictionary<long, Handler> s_Handlers = new Dictionary<long, Handler>();

	readonly TcpListener m_Http, m_Login, m_Game;
	readonly List<TcpClient> m_Clients = new List<TcpClient>();
	readonly Dictionary<long, long> m_AuthCodes = new Dictionary<long, long>();
	public readonly JsonObject Data;
	internal HttpHost Http;

	static StandInServer()
	{
		foreach (MethodInfo m in typeof(StandInServer).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
			foreach (OnAttribute on in m.GetCustomAttributes<OnAttribute>())
				s_Handlers[on.Key] = (Handler)Delegate.CreateDelegate(typeof(Handler), m);
	}

	public StandInServer(int httpPort = 26080, int loginPort = 26002, int gamePort = 26010, string playerDataPath = null)
	{
		m_Http = new TcpListener(IPAddress.Loopback, httpPort);
		m_Login = new TcpListener(IPAddress.Loopback, loginPort);
		m_Game = new TcpListener(IPAddress.Loopback, gamePort);
		Data = JsonNode.Parse(File.ReadAllText(playerDataPath ?? Path.Combine(AppContext.BaseDirectory, "PlayerData.json"))).AsObject();
	}

	public int HttpPort => ((IPEndPoint)m_Http.LocalEndpoint).Port;
	public int LoginPort => ((IPEndPoint)m_Login.LocalEndpoint).Port;
	public int GamePort => ((IPEndPoint)m_Game.LocalEndpoint).Port;

	public void Start()
	{
		Http = new HttpHost(this, Path.Combine(AppContext.BaseDirectory, "Served"));
		m_Http.Start();
		m_Login.Start();
		m_Game.Start();
		Accept(m_Http, c => Http.Serve(c));
		Accept(m_Login, c => new Session(this, c, "login").Run());
		Accept(m_Game, c => new Session(this, c, "game").Run());
		Console.WriteLine("stand-in servers on 127.0.0.1: http " + HttpPort + ", login " + LoginPort + ", game " + GamePort);
	}

	// Serves each client on its own thread until the client closes; the server never closes first.
	void Accept(TcpListener listener, Action<TcpClient> serve)
	{
		new Thread(() =>
		{
			while (true)
			{
				TcpClient c;
				try { c = listener.AcceptTcpClient(); }
				catch (Exception) { return; }
				lock (m_Clients) m_Clients.Add(c);
				new Thread(() =>
				{
					try { serve(c); }
					catch (Exception e) when (!(e is IOException || e is ObjectDisposedException)) { Console.WriteLine(e); }
					catch (Exception) { }
					lock (m_Clients) m_Clients.Remove(c);
					c.Dispose();
				}) { IsBackground = true }.Start();
			}
		}) { IsBackground = true }.Start();
	}

	internal void Dispatch(Session s, Request r)
	{
		Console.WriteLine(s + " <- " + r);
		lock (this)
		{
			string money = Money(s);
			try
			{
				if (s_Handlers.TryGetValue(r.Key, out Handler h))
				{
					h(s, r);
					return;
				}
				Console.WriteLine(s + " no handler for " + r);
				s.SendError("The stand-in server has no answer for " + r);
			}
			catch (Exception e)
			{
				Console.WriteLine(s + " handler failed: " + e);
				s.SendError("The stand-in server failed on " + r);
			}
			finally
			{
				// The open screens' money lists refresh only on GC_UPDATE_HUD (CSUIManagerUtils.UpdateHUD): sent after
				// each request that changed the player's money, tickets or orders.
				if (money != null && money != Money(s))
					s.SendSerial(PacketCommandID.PCCOMMAND_GC_UPDATE_HUD_BIN_VAR0);
			}
			s.SendSerial(PacketCommandID.PCCOMMAND_GC_LOADING_COMPLETE_VAR0);
		}
	}

	// User vars of money (gold 10020, silver checks 10021, silver 10022, iron 10024, jewel ore 10028, jewel orders 10029,
	// orders 10031, cash points 10079) and tickets (arena 10045, chaos attacks 10117, duel 10123): the player's
	// values, null before the game login.
	static readonly string[] s_MoneyVars = { "10020", "10021", "10022", "10024", "10028", "10029", "10031", "10045", "10079", "10117", "10123" };
	static string Money(Session s) => s.Aid == 0 ? null : string.Join(",", s_MoneyVars.Select(v => (long?)s.Player?["vars"]?[v]));

	internal JsonNode Account(string id) => ((JsonArray)Data["accounts"]).FirstOrDefault(a => (string)a["id"] == id);
	internal JsonObject Player(long aid) => (JsonObject)((JsonArray)Data["players"]).FirstOrDefault(p => (long)p["aid"] == aid);

	internal long NewAuthCode(long aid) => m_AuthCodes[aid] = RandomNumberGenerator.GetInt32(1, int.MaxValue);
	internal bool IsAuthCode(long aid, long code) => m_AuthCodes.TryGetValue(aid, out long c) && c == code;

	// A guest account made from the "newPlayer" record, its character still unnamed; it lives as long as the process.
	internal (string Id, string Password) NewGuest()
	{
		JsonArray players = (JsonArray)Data["players"];
		long aid = players.Concat((JsonArray)Data["people"] ?? new JsonArray()).Max(p => (long)p["aid"]) + 1;
		JsonNode player = Data["newPlayer"].DeepClone();
		player["aid"] = aid;
		players.Add(player);
		string id = "guest" + aid, pw = Convert.ToHexString(RandomNumberGenerator.GetBytes(6));
		((JsonArray)Data["accounts"]).Add(new JsonObject { ["id"] = id, ["password"] = pw, ["aid"] = aid, ["guest"] = true });
		return (id, pw);
	}

	public void Dispose()
	{
		m_Http.Stop();
		m_Login.Stop();
		m_Game.Stop();
		lock (m_Clients)
			foreach (TcpClient c in m_Clients)
				c.Dispose();
	}
}

// Marks a handler: [On(PacketCommandID.X)] or [On(628)] for a serial (type 7) request, [On(type, id)] for
// the other packet types (id: the var of a type-1 packet's first pair, the command id of types 4 and 5).
[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public sealed class OnAttribute : Attribute
{
	public readonly long Key;
	public OnAttribute(PacketCommandID id) : this(7, (int)id) { }
	public OnAttribute(int serialId) : this(7, serialId) { }
	public OnAttribute(int type, long id) { Key = Request.MakeKey(type, id); }
}

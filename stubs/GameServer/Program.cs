// Stand-in for the game's servers (patch host, login server, game server), one process on 127.0.0.1.
// `dotnet run --project stubs/GameServer [-- --http P --login P --game P]` starts it (default ports
// 26080, 26002, 26010) until the process is stopped.
using System;
using System.Threading;

static class Program
{
	static void Main(string[] args)
	{
		int Port(string name, int port) => Array.IndexOf(args, name) is int i && i >= 0 && i + 1 < args.Length ? int.Parse(args[i + 1]) : port;
		using StandInServer server = new StandInServer(Port("--http", 26080), Port("--login", 26002), Port("--game", 26010));
		server.Start();
		Thread.Sleep(Timeout.Infinite);
	}
}

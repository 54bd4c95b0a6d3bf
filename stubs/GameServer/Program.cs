// Stand-in for the game's servers (patch host, login server, game server), one process on 127.0.0.1.
// `dotnet run --project stubs/GameServer` starts it with the default ports until the process is stopped.
using System.Threading;

static class Program
{
	static void Main()
	{
		using StandInServer server = new StandInServer();
		server.Start();
		Thread.Sleep(Timeout.Infinite);
	}
}

// Stand-in for the game's servers: the game session's moves between the game server and the shared server.
using LanvoTra;

static class ServerChange
{
	// v64 target server id: a listed server is agreed to (the client then closes and logs in there again).
	[On(PacketCommandID.PCCOMMAND_CG_GAMESERVER_CHANGE_REQ)]
	static void Change(Session s, Request r)
	{
		long target = r.In.ReadVarint64();
		if (target != StandInServer.GameServerID && target != StandInServer.ShareServerID)
		{
			s.SendError("No such server", target);
			return;
		}
		s.SendSerial(PacketCommandID.PCCOMMAND_CG_ACK_REQ_CHANGE_SERVER_VAR1, o => o.WriteVariant64(target));
	}
}

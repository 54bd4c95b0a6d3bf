// Stand-in for the game server: the guild war roster of the player's guild (member var 18110: 0 none,
// 1 applied, 2 entered, 3 turned away; 18111 the war role 0-2), kept with the guild's members in "guilds".
using System.Linq;
using System.Text.Json.Nodes;
using LanvoTra;

static class GuildWar
{
	// Member vars: roster state, role. Global info vars: war status (GSGWARSTATUS), entries open (1).
	internal const int State = 18110, Role = 18111;
	const int Status = 12010, Entries = 12014;
	const long Applied = 1, Entered = 2, Denied = 3, Done = 0, Failed = 1, NoPermission = 5;

	// The war's global state from the player data file's "guildWar" ({"status", "entries"}), sent with the guild.
	internal static void SendState(Session s)
	{
		JsonNode w = s.Server.Data["guildWar"];
		s.SendCategory((PacketCommandVariables.c_Catagorie_gloabalInfo_ID, 0), (PacketCommandVariables.c_Catagorie_gloabalInfo_ID, 0),
			new (long, long)[] { (Status, (long?)w?["status"] ?? 0), (Entries, (long?)w?["entries"] ?? 0) });
	}

	// v64 command (1 apply, or a role change for a member who entered; 2 cancel, 3 accept, 4 turn away),
	// v64 member, v64 role: the roster changes (the member's record), then
	// GC_JOINING_GWARWAITING {v64 command, v64 result (0 done, 1 failed, 5 not allowed)}.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_GWARAPPLY)]
	static void Apply(Session s, Request r)
	{
		long command = r.In.ReadVarint64(), aid = r.In.ReadVarint64(), role = r.In.ReadVarint64();
		JsonNode g = Guild.Of(s, s.Aid), me = Guild.Member(g, s.Aid), m = Guild.Member(g, aid);
		bool officer = me != null && Guild.V(me, Guild.Duty) <= 2, self = aid == s.Aid;
		long state = Guild.V(m, State), result = Done;
		if (m == null || me == null || Guild.V(m, Guild.Duty) == Guild.Applicant || (long?)s.Server.Data["guildWar"]?["entries"] != 1)
			result = Failed;
		else if (command == 1 && state == Entered)
		{
			if (!officer && !self) result = NoPermission;
			else if (role < 0 || role > 2) result = Failed;
			else Items.Set(m, Role, role);
		}
		else if (command == 1 || command == 2)
		{
			if (!self && !officer) result = NoPermission;
			else if (command == 1 ? state == Applied : state == Done) result = Failed;
			else Items.Set(m, State, command == 1 ? Applied : Done);
		}
		else if (command == 3 || command == 4)
		{
			if (!officer) result = NoPermission;
			else if (state != Applied) result = Failed;
			else Items.Set(m, State, command == 3 ? Entered : Denied);
		}
		else
			result = Failed;
		if (result == Done)
			s.SendCategory((Guild.Id, (long)g["id"]), (Guild.Aid, aid), new (long, long)[] { (Guild.Aid, aid), (State, Guild.V(m, State)), (Role, Guild.V(m, Role)) });
		s.SendSerial(PacketCommandID.PCOMMAND_GC_JOINING_GWARWAITING_BIN_VAR2, o => { o.WriteVariant64(command); o.WriteVariant64(result); });
	}
}

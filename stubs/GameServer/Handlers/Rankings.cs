// Stand-in for the game's servers: rankings (hall of fame, duel points, chaos war, activity boards) from the
// player data file's "rankings" lists (records of "people" or the player, ordered by their points), and the
// info of another player opened from a ranking.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using DralaTec;
using LanvoTra;

static class Rankings
{
	// A ranking's records ({"aid" or "guild", "point"}), best first.
	static IEnumerable<JsonNode> Board(Session s, string name) =>
		((JsonArray)s.Server.Data["rankings"]?[name] ?? new JsonArray()).OrderByDescending(e => (long)e["point"]);

	static long Id(JsonNode e) => (long?)e["aid"] ?? (long)e["guild"];

	static byte[] Bytes(Action<COutputBuffer> write)
	{
		byte[] buf = new byte[VarParser.MAX_PACKETSIZE];
		COutputBuffer o = new COutputBuffer(buf);
		write(o);
		return buf.AsSpan(0, o.Length()).ToArray();
	}

	// What a ranking's rows show besides the points: a player of another guild as its member (name, level,
	// portrait, guild) after the guild's row, a guild's row with its master; another player with no guild by the
	// name and user vars; the player's own guild is known already.
	static void SendNames(Session s, IEnumerable<JsonNode> board)
	{
		foreach (JsonNode e in board)
		{
			JsonNode g = e["aid"] != null ? Guild.Of(s, Id(e)) : Guild.Find(s, Id(e));
			if (g != null && g != Guild.Of(s, s.Aid))
			{
				Guild.SendInfo(s, g);
				JsonNode m = Guild.Members(g).FirstOrDefault(x => e["aid"] != null ? (long)x["aid"] == Id(e) : Guild.V(x, Guild.Duty) == Guild.MasterDuty);
				if (m != null)
					Guild.SendMember(s, g, m);
			}
			else if (e["aid"] != null && Id(e) != s.Aid)
				Arena.SendPlayer(s, Id(e));
			else if (e["aid"] != null)
				Mail.SendName(s, Id(e));
		}
	}

	// No body: the hall of fame, AID and fame each, ended by AID 0.
	[On(PacketCommandID.REQUESTACCFAMERK)]
	static void Fame(Session s, Request r)
	{
		JsonNode[] board = Board(s, "fame").Take(60).ToArray();
		SendNames(s, board);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_FAMERANK_VAR, o =>
		{
			foreach (JsonNode e in board)
			{
				o.WriteVariant64(Id(e));
				o.WriteVariant64((long)e["point"]);
			}
			o.WriteVariant64(0);
		});
	}

	// v64 the client's rank update index: the duel ranking (type 4, id 529), AID and points each, best first.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_RANK_LIST_PAR1)]
	static void Duel(Session s, Request r)
	{
		JsonNode[] board = Board(s, "duel").ToArray();
		SendNames(s, board);
		s.SendCommandString(529, Bytes(o =>
		{
			foreach (JsonNode e in board)
			{
				o.WriteVariant64(Id(e));
				o.WriteVariant32((int)(long)e["point"]);
			}
		}));
	}

	// No body: the chaos war's players (binary 213) and guilds (214), then the command that ends it.
	[On(PacketCommandID.REQUESTCHAOSRANKLIST)]
	static void Chaos(Session s, Request r)
	{
		foreach ((string name, long id) in new[] { ("chaosPlayers", 213L), ("chaosGuilds", 214L) })
		{
			JsonNode[] board = Board(s, name).ToArray();
			SendNames(s, board);
			s.SendCommandString(id, Bytes(o =>
			{
				foreach (JsonNode e in board)
				{
					o.WriteVariant64(Id(e));
					o.WriteVariant32((int)(long)e["point"]);
				}
			}));
		}
		s.SendCommand(PacketCommandID.PCCOMMAND_GC_POPULARPOINT_INFO_SENDCOMPLETE);
	}

	// No body: the three activity boards (adventure, duel, growth): their ends (global vars 12225-12227, the
	// week's end), then update index, count, then AID, server, points, place and name each; the last packet
	// opens the board screen.
	[On(PacketCommandID.PCCOMMAND_CG_REQUEST_GENERALRANKING)]
	static void Activity(Session s, Request r)
	{
		long end = Shop.Time(DateTime.Today.AddDays(7 - ((int)DateTime.Today.DayOfWeek + 6) % 7));
		s.SendCategory((PacketCommandVariables.c_Catagorie_statisticsInfo_ID, 0), (PacketCommandVariables.c_Catagorie_statisticsInfo_ID, 0),
			new (long, long)[] { (12225, end), (12226, end), (12227, end) });
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_INIT_ACTIVITYRANK_VAR0);
		foreach ((string name, PacketCommandID id) in new[] { ("adventure", PacketCommandID.PCCOMMAND_GC_ADV_RANKLIST_VAR),
			("duelPoints", PacketCommandID.PCCOMMAND_GC_PK_RANKLIST_VAR), ("growth", PacketCommandID.PCCOMMAND_GC_GROWTH_RANKLIST_VAR) })
		{
			JsonNode[] board = Board(s, name).ToArray();
			s.SendSerial(id, o =>
			{
				o.WriteVariant64(1);
				o.WriteVariant64(board.Length);
				for (int i = 0; i < board.Length; i++)
				{
					o.WriteVariant64(Id(board[i]));
					o.WriteVariant64(StandInServer.GameServerID);
					o.WriteVariant64((long)board[i]["point"]);
					o.WriteVariant64(i + 1);
					o.WriteUnicodeString(Mail.Name(s, Id(board[i])) ?? "");
				}
			});
		}
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_ACTIVITYRANK_VAR0);
	}

	// v64 AID: the name of a player a screen shows and the client has not heard of (CSUsersInfo.GetPlayerName):
	// one of the data file's players, or a guild's member.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_OTHERPLAYERINFO)]
	static void PlayerName(Session s, Request r)
	{
		long aid = r.In.ReadVarint64();
		Mail.SendName(s, aid, (string)Guild.Member(Guild.Of(s, aid), aid)?["name"]);
	}

	// v64 AID: that player's name, user vars and nation records (commanders with the gear they wear, items,
	// squads ...; filed under the player), then the command that opens the player's screen.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_OTHERPLAYERINFO_CMD_ITEM)]
	static void OtherPlayer(Session s, Request r)
	{
		long aid = r.In.ReadVarint64();
		JsonNode p = (JsonNode)s.Server.Player(aid) ?? Mail.List(s, "people").FirstOrDefault(x => (long)x["aid"] == aid);
		if (p == null)
		{
			Items.Refuse(s, "No such player");
			return;
		}
		Mail.SendName(s, aid);
		s.SendCategory((UserVariable.USER_EID, aid), (UserVariable.USER_EID, aid), Session.Vars(p), aid);
		foreach ((string key, int eid) in Login.s_NationKinds)
			foreach (JsonNode record in (JsonArray)p["nation"]?[key] ?? new JsonArray())
				s.SendNationRecord(eid, record, p);
		foreach (JsonNode c in (JsonArray)p["nation"]?["commanders"] ?? new JsonArray())
			foreach (JsonNode i in (JsonArray)c["equipped"] ?? new JsonArray())
				s.SendCategory((CommanderVariable.COMMANDER_EID, (long)c["id"]), (CommanderVariable.ITEM_1, Items.Var(i, Items.Tid)),
					new[] { ((long)Items.Uid, (long)i["id"]) }.Concat(Session.Vars(i)), aid);
		s.SendCommand(PacketCommandID.PCCOMMAND_GC_ACK_OTHERPLAYERINFO_CMD_PAR2, aid);
	}
}

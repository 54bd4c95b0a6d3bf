// Stand-in for the game server: the free war (open-field PvP) rounds, their records and ranking, the alarm
// setting (user var 10040) and the free war fight, from the player data file's "freeWar" record (points per win
// and loss, the rounds with their start, end and entries) and "people".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json.Nodes;
using LanvoTra;

static class FreeWar
{
	// Global vars: the round open (1), the matching state (0 waiting: FreeWarTimeState.ReadyFreeWar), the round's
	// end. User vars: the alarm, joined (CSPlayer.IsFreeWarJoin: from a join to a leave, so a result's Next searches
	// again). The squad group the free war uses.
	const int Open = 12011, Matching = 12012, End = 12222, Alarm = 10040, Joined = 10036, Group = 20;
	static readonly ConditionalWeakTable<Session, object> s_Joined = new ConditionalWeakTable<Session, object>();

	static JsonObject Data(Session s) => (JsonObject)s.Server.Data["freeWar"];
	static IEnumerable<JsonNode> Rounds(Session s) => ((JsonArray)Data(s)["rounds"]).OrderBy(w => (long)w["id"]);
	static JsonNode Latest(Session s) => Rounds(s).Last();
	static DateTime Time(JsonNode w, string key) => DateTime.Parse((string)w[key]);
	static bool IsOpen(Session s) => DateTime.Now >= Time(Latest(s), "start") && DateTime.Now < Time(Latest(s), "end");
	static List<JsonNode> Entries(JsonNode w) => ((JsonArray)(w["entries"] ??= new JsonArray())).OrderByDescending(e => (long)e["point"]).ToList();
	static JsonNode Entry(JsonNode w, long aid)
	{
		JsonNode e = Entries(w).FirstOrDefault(x => (long)x["aid"] == aid);
		if (e == null)
			((JsonArray)w["entries"]).Add(e = new JsonObject { ["aid"] = aid, ["point"] = 0L, ["win"] = 0L, ["lose"] = 0L });
		return e;
	}

	static long L(JsonNode n, string key) => (long?)n[key] ?? 0;

	// Joined holds for the connection only: it is not kept in the player's vars.
	static void SetJoined(Session s, long value) => s.SendCategory((UserVariable.USER_EID, s.Aid), (UserVariable.USER_EID, s.Aid), new (long, long)[] { (Joined, value) });

	static void SendGlobal(Session s, params (long, long)[] vars) =>
		s.SendCategory((PacketCommandVariables.c_Catagorie_gloabalInfo_ID, 0), (PacketCommandVariables.c_Catagorie_gloabalInfo_ID, 0), vars);

	// The latest round open or not and its end, with other global vars.
	internal static void SendState(Session s, params (long, long)[] more) =>
		SendGlobal(s, more.Concat(new (long, long)[] { (Open, IsOpen(s) ? 1 : 0), (End, Shop.Time(Time(Latest(s), "end"))) }).ToArray());

	// No body: the latest round's state, the rounds (GC_FREEWARINFO {v64 id, start}), their entries
	// (GC_FREEWAR_DETAILINFO {v64 round, AID, points, wins, losses, order, level, guild, nation}) after the
	// players' names and user vars (their levels), then GC_ACK_FREEWARINFO, which opens or refreshes g23_1. A joined
	// player asks for it from a result's Next, which searches again (g23_5): the next fight follows.
	[On(PacketCommandID.PCCOMMAND_CG_REQUEST_FREEWARBASICINFO_PAR0)]
	static void Info(Session s, Request r)
	{
		SendState(s);
		foreach (long aid in Rounds(s).SelectMany(w => Entries(w)).Select(e => (long)e["aid"]).Distinct().Where(a => a != s.Aid))
			Arena.SendPlayer(s, aid);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_FREEWARINFO_BIN, o =>
		{
			foreach (JsonNode w in Rounds(s))
			{
				o.WriteVariant64((long)w["id"]);
				o.WriteVariant64(Shop.Time(Time(w, "start")));
			}
		});
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_FREEWAR_DETAILINFO_BIN, o =>
		{
			foreach (JsonNode w in Rounds(s))
			{
				List<JsonNode> entries = Entries(w);
				for (int i = 0; i < entries.Count; i++)
				{
					long aid = (long)entries[i]["aid"];
					JsonNode p = aid == s.Aid ? s.Player : Mail.Person(s, aid);
					foreach (long v in new[] { (long)w["id"], aid, L(entries[i], "point"), L(entries[i], "win"), L(entries[i], "lose"), i + 1, Items.Var(p, 10030), 0, (long?)p?["nation"]?["id"] ?? 0 })
						o.WriteVariant64(v);
				}
			}
		});
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_FREEWARINFO_PAR0);
		if (s_Joined.TryGetValue(s, out _))
			Fight(s);
	}

	// v64 state: the alarm on (1) or off -> GC_ACK_APPLYING_FREEWAR {v64 state} after the user var.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_APPLYING_FREEWAR_VAR1)]
	static void SetAlarm(Session s, Request r)
	{
		long state = r.In.ReadVarint64() == 1 ? 1 : 0;
		Shop.SetVars(s, (Alarm, state));
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_APPLYING_FREEWAR_VAR1, o => o.WriteVariant64(state));
	}

	// v64 flag: 1 joins the open round and fights the entry nearest above in points (else nearest below) with the
	// squad of group 20; 0 leaves the waiting. Refused when the round is closed or there is no squad or opponent.
	// The result: GC_FREEWAR_BATTLE_RESULT {v64 battle type, win type, opponent, points gained, points, order}; a
	// player still joined is back in the waiting.
	[On(PacketCommandID.PCCOMMAND_CG_REQUEST_JOIN_FREEWAR_PAR1)]
	static void Join(Session s, Request r)
	{
		if (r.In.ReadVarint64() == 1)
			Fight(s);
		else
			Leave(s);
	}

	static void Leave(Session s)
	{
		s_Joined.Remove(s);
		SetJoined(s, 0);
		SendGlobal(s, (Matching, 1));
	}

	static void Fight(Session s)
	{
		JsonNode w = Latest(s), mine = Entry(w, s.Aid);
		JsonArray cmds = Arena.Foe(s, Entries(w), mine, out long foeAid);
		JsonObject squad = Squads.Current(s, Group);
		string refusal = !IsOpen(s) ? "the round is closed" : squad == null || !Squads.Members(squad).Any() ? "no commander in the squad"
			: cmds == null || cmds.Count == 0 ? "no opponent" : null;
		if (refusal != null)
		{
			Leave(s);
			Items.Refuse(s, "Free war refused: " + refusal);
			return;
		}
		s_Joined.AddOrUpdate(s, s);
		SetJoined(s, 1);
		SendGlobal(s, (Matching, 1));
		Battle.Begin(s, 0, 0, squad, BattleDetailType.BATTLE_DETAIL_TYPE_FREEWAR, Arena.Enemies(cmds), (won, dealt) =>
		{
			long gain = won ? L(Data(s), "winPoint") : L(Data(s), "losePoint");
			mine["point"] = L(mine, "point") + gain;
			mine[won ? "win" : "lose"] = L(mine, won ? "win" : "lose") + 1;
			s.SendSerial(PacketCommandID.PCCOMMAND_GC_FREEWAR_BATTLE_RESULT_BIN_VAR6, o =>
			{
				foreach (long v in new[] { (long)BattleDetailType.BATTLE_DETAIL_TYPE_FREEWAR, (long)(won ? BattleWinType.WIN_ON : BattleWinType.WIN_OFF), foeAid, gain, L(mine, "point"), Entries(w).IndexOf(mine) + 1 })
					o.WriteVariant64(v);
			});
			Console.WriteLine(s + " free war with " + foeAid + (won ? " won, " : " lost, ") + gain + " points");
			if (s_Joined.TryGetValue(s, out _))
				SendGlobal(s, (Matching, 0));
		}, foeAid);
	}

	// No body: the main-round list is refreshed (GC_ACK_FREEWAR_ONBOARD).
	[On(PacketCommandID.PCCOMMAND_CG_REQ_FREEWAR_ONBOARD_BIN_VAR0)]
	static void OnBoard(Session s, Request r) => s.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_FREEWAR_ONBOARD_BIN_VAR0);

	// v64 round (0: the latest): its ranking across servers, START, then {v64 order, AID, server, wins, losses,
	// points, round, start, unicode name} each, then END.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_SHAREFREEWAR_RANKING_START_VAR1)]
	static void SharedRanking(Session s, Request r)
	{
		long id = r.In.ReadVarint64();
		JsonNode w = Rounds(s).FirstOrDefault(x => (long)x["id"] == id) ?? Latest(s);
		List<JsonNode> entries = Entries(w);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_SHAREFREEWAR_RANKING_START_VAR0);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_SHAREFREEWAR_RANKING_VAR, o =>
		{
			for (int i = 0; i < entries.Count; i++)
			{
				foreach (long v in new[] { i + 1, (long)entries[i]["aid"], StandInServer.GameServerID, L(entries[i], "win"), L(entries[i], "lose"), L(entries[i], "point"), (long)w["id"], Shop.Time(Time(w, "start")) })
					o.WriteVariant64(v);
				o.WriteUnicodeString(Mail.Name(s, (long)entries[i]["aid"]) ?? "");
			}
		});
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_SHAREFREEWAR_RANKING_END_VAR0);
	}
}

// Stand-in for the game server: the guild raids (the player's guild's summoned raid bosses with each member's
// damage, and the raid rankings of guilds and players), from the player data file's "raids" record.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using DralaTec;
using LanvoTra;

static class Raid
{
	// Money type gold, what a summon costs.
	const long Gold = 100;

	static JsonObject Data(Session s) => (JsonObject)s.Server.Data["raids"];
	static JsonArray List(Session s, string key) => (JsonArray)(Data(s)[key] ??= new JsonArray());
	static long L(JsonNode n, string key) => (long?)n[key] ?? 0;

	// A type-4 command string of records, each written by write.
	static void Send(Session s, long id, IEnumerable<JsonNode> records, Action<COutputBuffer, JsonNode> write)
	{
		byte[] buf = new byte[VarParser.MAX_PACKETSIZE];
		COutputBuffer o = new COutputBuffer(buf);
		foreach (JsonNode r in records)
			write(o, r);
		s.SendCommandString(id, buf.AsSpan(0, o.Length()).ToArray());
	}

	// v64 nation group (or CSConstantValue.E_RAID_INFO_TYPE): the guild ranking (185: v64 guild, v64 damage, v32 boss
	// troop, v32 step), the player ranking (186: v64 AID, v64 damage), the guild's raids (187: v64 raid, v32 boss troop,
	// v64 caller, v64 last hitter, v32 step, v32 finish, v64 summon time), their members' damage (188: v64 raid, v64
	// AID, v32 damage, v32 attacks, v32 first hit) and the first hits' order (193: v64 AID, v32 order), after the
	// players' names; then GC_RAID_SENDCOMPLETE, which opens g31_1 when the shrine asked.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_REFRESH_RAID)]
	static void Info(Session s, Request r)
	{
		r.In.ReadVarint64();
		SendAll(s);
	}

	static void SendAll(Session s)
	{
		JsonNode[] raids = List(s, "list").ToArray();
		JsonNode[] deals = raids.SelectMany(x => ((JsonArray)x["deals"] ?? new JsonArray()).Select(d => (JsonNode)new JsonObject { ["raid"] = L(x, "id"), ["aid"] = L(d, "aid"), ["deal"] = L(d, "deal"), ["count"] = L(d, "count"), ["first"] = L(d, "first") })).ToArray();
		foreach (long aid in List(s, "players").Select(p => L(p, "aid")).Concat(raids.SelectMany(x => new[] { L(x, "caller"), L(x, "last") })).Concat(deals.Select(d => L(d, "aid"))).Distinct().Where(a => a > 0 && a != s.Aid))
			Mail.SendName(s, aid);
		Send(s, 185, List(s, "guilds"), (o, g) => { o.WriteVariant64(L(g, "guild")); o.WriteVariant64(L(g, "deal")); o.WriteVariant32((int)L(g, "troop")); o.WriteVariant32((int)L(g, "step")); });
		Send(s, 186, List(s, "players"), (o, p) => { o.WriteVariant64(L(p, "aid")); o.WriteVariant64(L(p, "deal")); });
		Send(s, 187, raids, (o, x) =>
		{
			o.WriteVariant64(L(x, "id"));
			o.WriteVariant32((int)L(x, "troop"));
			o.WriteVariant64(L(x, "caller"));
			o.WriteVariant64(L(x, "last"));
			o.WriteVariant32((int)L(x, "step"));
			o.WriteVariant32((int)L(x, "finish"));
			o.WriteVariant64(Shop.Time(DateTime.Parse((string)x["spawn"])));
		});
		Send(s, 188, deals, (o, d) => { o.WriteVariant64(L(d, "raid")); o.WriteVariant64(L(d, "aid")); o.WriteVariant32((int)L(d, "deal")); o.WriteVariant32((int)L(d, "count")); o.WriteVariant32((int)L(d, "first")); });
		long[] order = deals.Where(d => L(d, "first") > 0).OrderByDescending(d => L(d, "first")).Select(d => L(d, "aid")).Distinct().ToArray();
		Send(s, 193, order.Select((aid, i) => (JsonNode)new JsonObject { ["aid"] = aid, ["order"] = (long)i + 1 }), (o, d) => { o.WriteVariant64(L(d, "aid")); o.WriteVariant32((int)L(d, "order")); });
		s.SendCommand(PacketCommandID.PCCOMMAND_GC_RAID_SENDCOMPLETE_PAR0);
	}

	// v64 nation group: a raid of the data file's boss troop summoned by the player for its price in gold; refused
	// while one is still up (finish 0) or without the gold. Answered with the raids as the refresh sends them.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_SUMMON_RAID)]
	static void Summon(Session s, Request r)
	{
		r.In.ReadVarint64();
		if (List(s, "list").Any(x => L(x, "finish") == 0) || !Shop.Pay(s, Gold, L(Data(s), "summonPrice")))
		{
			s.SendError(List(s, "list").Any(x => L(x, "finish") == 0) ? "A raid boss is already summoned" : "Not enough gold: " + L(Data(s), "summonPrice") + " needed");
			s.SendSerial(PacketCommandID.PCCOMMAND_GC_LOADING_COMPLETE_VAR0);
			return;
		}
		List(s, "list").Add(new JsonObject
		{
			["id"] = List(s, "list").Select(x => L(x, "id")).DefaultIfEmpty(0).Max() + 1, ["troop"] = L(Data(s), "bossTroop"), ["caller"] = s.Aid,
			["step"] = 1L, ["finish"] = 0L, ["spawn"] = DateTime.Now.ToString("s"), ["deals"] = new JsonArray()
		});
		SendAll(s);
	}
}

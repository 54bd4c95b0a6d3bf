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
	// players' names and user vars (their levels); then GC_RAID_SENDCOMPLETE, which opens g31_1 when the shrine asked.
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
			Arena.SendPlayer(s, aid);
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
			Items.Refuse(s, List(s, "list").Any(x => L(x, "finish") == 0) ? "A raid boss is already summoned" : "Not enough gold: " + L(Data(s), "summonPrice") + " needed");
			return;
		}
		JsonObject raid = new JsonObject
		{
			["id"] = List(s, "list").Select(x => L(x, "id")).DefaultIfEmpty(0).Max() + 1, ["troop"] = L(Data(s), "bossTroop"), ["caller"] = s.Aid,
			["step"] = 1L, ["finish"] = 0L, ["spawn"] = DateTime.Now.ToString("s"), ["deals"] = new JsonArray()
		};
		List(s, "list").Add(raid);
		SendAll(s);
		if (s.Player["hall"] != null)
			SendBoss(s, raid);
	}

	// The guild hall's map, a world dungeon (id HallId + guild, Dungeon row 501: DG_MODE 5 guild hall) with the
	// player's troop on team 1 and each raid boss still up on team 2, sent before the hall opens (vars 16102/16103
	// the row, 16302 object id, 16304 owner, 16305 TroopsPosition TID, 16306 node (EN_SELECT_TYPE.TYPE_RAID 0),
	// 16307 kind (DungeonMOSType PLAYER 4, PORTAL 1), 16309 HP %, 16310 dead, 16312 level).
	const long HallId = 500000, HallRow = 501, BossId = 800000, Portal = 1, PlayerKind = 4;
	internal static void SendHall(Session s, long guild)
	{
		long hall = HallId + guild;
		s.SendCategory((16102, hall), (16102, hall), new (long, long)[] { (16102, HallRow), (16103, HallRow) }, hall);
		foreach (long team in new long[] { 1, 2 })
			s.SendCategory((16102, hall), (16202, team), new (long, long)[] { (16202, team) }, hall);
		s.SendCategory((16202, 1), (16302, s.Aid), new (long, long)[] { (16302, s.Aid), (16304, s.Aid), (16307, PlayerKind) }, hall);
		foreach (JsonNode raid in List(s, "list").Where(x => L(x, "finish") == 0))
			SendBoss(s, raid);
	}

	static long MaxHp(JsonNode raid) => Battle.Enemies(L(raid, "troop")).Sum(e => e.Hp);
	static long Dealt(JsonNode raid) => ((JsonArray)raid["deals"] ?? new JsonArray()).Sum(d => L(d, "deal"));
	static long HpPercent(JsonNode raid) => L(raid, "finish") != 0 ? 0 : Math.Max(1, (MaxHp(raid) - Dealt(raid)) * 100 / Math.Max(1, MaxHp(raid)));

	static void SendBoss(Session s, JsonNode raid) => s.SendCategory((16202, 2), (16302, BossId + L(raid, "id")), new (long, long)[]
	{
		(16302, BossId + L(raid, "id")), (16307, Portal), (16306, 0), (16305, L(raid, "troop")), (16312, L(raid, "step")),
		(16309, HpPercent(raid)), (16310, L(raid, "finish") != 0 ? 1 : 0)
	}, HallId + (long)s.Player["hall"]);

	// From Castle's PCCOMMAND_CG_ATTACK (v64 target, 4 floats): a raid boss still up (g31_2's Attack or g6_17's
	// repeat) is fought by the raid squad (group 30, else the battle squad) through the battle script; the damage
	// seals are spent (refused without them), the dealt damage is the player's on the raid and the rankings, a win finishes the boss. GC_RAID_BATTLE_RESULT_BIN_VAR10:
	// type, win, TroopsPosition, this damage, boss HP %, the player's attacks, week damage and rank of the player
	// and of the guild; then the boss's new HP on the map, or a beaten boss leaves it (GC_USER_OUT_DUNGEON). False when the target is no raid boss.
	internal static bool Attack(Session s, long target)
	{
		JsonNode raid = List(s, "list").FirstOrDefault(x => BossId + L(x, "id") == target);
		if (raid == null)
			return false;
		JsonObject squad = Squads.Current(s, 30) ?? Squads.Current(s);
		string why = L(raid, "finish") != 0 ? "This raid boss is already down" : squad == null || !Squads.Members(squad).Any() ? "No commander in the squad"
			: !Items.Take(s, Seal, Seals(L(raid, "step"))) ? "Not enough raid seals: " + Seals(L(raid, "step")) + " needed" : null;
		if (why != null)
		{
			Items.Refuse(s, why);
			return true;
		}
		long troop = L(raid, "troop"), guild = (long?)Guild.Of(s, s.Aid)?["id"] ?? 0;
		Battle.Begin(s, 0, troop, squad, BattleDetailType.BATTLE_DETAIL_TYPE_RAID, Battle.Enemies(troop).Select(e => (e.Pos, e.Tid, Math.Max(1, e.Hp - Dealt(raid) / Math.Max(1, Battle.Enemies(troop).Count())))), (won, dealt) =>
		{
			JsonArray deals = (JsonArray)(raid["deals"] ??= new JsonArray());
			JsonNode mine = deals.FirstOrDefault(d => L(d, "aid") == s.Aid);
			if (mine == null)
				deals.Add(mine = new JsonObject { ["aid"] = s.Aid, ["deal"] = 0L, ["count"] = 0L, ["first"] = dealt });
			mine["deal"] = L(mine, "deal") + dealt;
			mine["count"] = L(mine, "count") + 1;
			raid["last"] = s.Aid;
			if (won || Dealt(raid) >= MaxHp(raid))
				raid["finish"] = 1L;
			JsonNode me = Add(s, "players", "aid", s.Aid, dealt), mg = Add(s, "guilds", "guild", guild, dealt);
			long Rank(string key, JsonNode e) => List(s, key).Count(x => L(x, "deal") > L(e, "deal")) + 1;
			s.SendSerial(PacketCommandID.PCCOMMAND_GC_RAID_BATTLE_RESULT_BIN_VAR10, o =>
			{
				foreach (long v in new[] { (long)BattleDetailType.BATTLE_DETAIL_TYPE_RAID, (long)(L(raid, "finish") != 0 ? BattleWinType.WIN_ON : BattleWinType.WIN_OFF),
					troop, dealt, HpPercent(raid), L(mine, "count"), L(me, "deal"), Rank("players", me), L(mg, "deal"), Rank("guilds", mg) })
					o.WriteVariant64(v);
			});
			if (s.Player["hall"] != null && L(raid, "finish") == 0)
				SendBoss(s, raid);
			else if (s.Player["hall"] != null)
				s.SendSerial(PacketCommandID.PCCOMMAND_GC_USER_OUT_DUNGEON_VAR2, o => { o.WriteVariant64(BossId + L(raid, "id")); o.WriteVariant64(0); });
			Console.WriteLine(s + " raid " + L(raid, "id") + ": " + dealt + " damage, boss at " + HpPercent(raid) + "%");
		});
		return true;
	}

	// Item TID of the raid seals an attack costs: RaidSummon's RAIDSUMMON_ENTERITEM_COUNT for the boss level (as g31_2 shows).
	const long Seal = 71025;
	static long Seals(long level) => Shop.Keys("RaidSummon").Where(id => Shop.Int("RaidSummon", "RAIDSUMMON_ENEMYLV_FROM", id) <= level
		&& level <= Shop.Int("RaidSummon", "RAIDSUMMON_ENEMYLV_TO", id)).Select(id => Shop.Int("RaidSummon", "RAIDSUMMON_ENTERITEM_COUNT", id)).FirstOrDefault();

	// A ranking's entry (key = id) with the damage added.
	static JsonNode Add(Session s, string list, string key, long id, long dealt)
	{
		JsonNode e = List(s, list).FirstOrDefault(x => L(x, key) == id);
		if (e == null)
			List(s, list).Add(e = new JsonObject { [key] = id, ["deal"] = 0L });
		e["deal"] = L(e, "deal") + dealt;
		return e;
	}
}

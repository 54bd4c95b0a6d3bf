// Stand-in for the game server: the weekday (daily) dungeons and the private dungeons, their entries, the
// private dungeons' records and weekly ranking, and their fights (a troop after another) through the battle
// script, from the Nation, TroopsPosition and Dungeon tables and the player data file's "dungeons" record.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using DralaTec;
using LanvoTra;

static class Dungeons
{
	// Stage nation var: entries today (NationEnums DDUN_ENTER_TODAY). User var: private dungeon plays left. Global
	// var: the daily entries of a weekday (D_DUNMAX).
	const int Entered = 308, Plays = 10049, MaxDaily = 12013;
	// Money type gold, Nation.NAT_TYPE of a weekday dungeon, the squad group dungeons use, Dungeon.DG_MODE of a
	// private dungeon (DUNGEON_TYPE.DUN_TYPE_PRV), MoneyType.SILVER.
	const long Gold = 100, Daily = 4, Group = 30, Private = 16, Silver = 20;

	static JsonObject Data(Session s) => (JsonObject)s.Server.Data["dungeons"];
	static JsonArray List(Session s, string key) => (JsonArray)(Data(s)[key] ??= new JsonArray());

	static long DailyEntries(Session s) => (long)Data(s)["dailyEntries"];

	// At login: the global vars the battle menu (g24_1) reads, the daily entries and the free war's state.
	internal static void SendGlobals(Session s) => FreeWar.SendState(s, (MaxDaily, DailyEntries(s)));

	// The troops of a stage nation in table order: the fight's phases.
	static List<long> Troops(long nation) => Shop.Keys("TroopsPosition").Where(t => Shop.Int("TroopsPosition", "TPOS_NAT", t) == nation).ToList();

	// The weekday as the client numbers it (Monday 1 ... Sunday 7).
	static long Today() => DateTime.Now.DayOfWeek == DayOfWeek.Sunday ? 7 : (long)DateTime.Now.DayOfWeek;

	// A stage nation's entries today, reset on another day.
	static long EnteredToday(Session s, long nation)
	{
		JsonObject n = Campaign.Nation(s, nation);
		if ((string)n["day"] != DateTime.Now.ToString("yyyy-MM-dd"))
		{
			n["day"] = DateTime.Now.ToString("yyyy-MM-dd");
			Items.Set(n, Entered, 0);
		}
		return Items.Var(n, Entered);
	}

	// From the battle's start (v64 continuous option, v64 dungeon follow the nation and troop): a weekday or
	// private dungeon's troop is fought here; false for other stages. The first troop is the entry: a weekday
	// dungeon of another day costs TPOS_BYFORCE_PRICE gold, one past the day's entries TPOS_EXCESS_PRICE; a
	// private dungeon takes a play and needs its DG_REQ_TPOS_ID cleared and the level in its range.
	internal static bool Start(Session s, long nation, long troop, Request r)
	{
		r.In.ReadVarint64();
		long dungeon = r.In.ReadVarint64();
		bool daily = Shop.Int("Nation", "NAT_TYPE", nation) == Daily, prv = dungeon > 0 && Shop.Int("Dungeon", "DG_MODE", dungeon) == Private;
		if (!daily && !prv)
			return false;
		List<long> troops = Troops(nation);
		bool first = troops.FirstOrDefault() == troop;
		JsonObject squad = Squads.Current(s, Group);
		long price = !daily || !first ? 0 : Shop.Int("Nation", "NAT_INIT_TYPE", nation) != Today() ? Shop.Int("TroopsPosition", "TPOS_BYFORCE_PRICE", troop)
			: Shop.Keys("Nation").Where(n => Shop.Int("Nation", "NAT_TYPE", n) == Daily && Shop.Int("Nation", "NAT_INIT_TYPE", n) == Today()).Sum(n => EnteredToday(s, n)) >= DailyEntries(s)
			? Shop.Int("TroopsPosition", "TPOS_EXCESS_PRICE", troop) : 0;
		long level = Shop.Var(s, 10030);
		string refusal = !troops.Contains(troop) || prv && Shop.Int("Dungeon", "DG_NAT_ID", dungeon) != nation ? "troop " + troop + " is not of dungeon " + nation
			: squad == null || !Squads.Members(squad).Any() ? "no commander in the dungeon squad"
			: prv && first && Shop.Var(s, Plays) <= 0 ? "no private dungeon play left"
			: prv && Items.Var(Campaign.Troop(s, Shop.Int("Dungeon", "DG_REQ_TPOS_ID", dungeon)), Campaign.Clears) <= 0 ? "the dungeon is locked"
			: prv && (level < Shop.Int("Dungeon", "DG_MINREQ_LEVEL", dungeon) || level > Shop.Int("Dungeon", "DG_MAXREQ_LEVEL", dungeon)) ? "level " + level + " out of the dungeon's range"
			: !Shop.Pay(s, Gold, price) ? "not enough gold (" + price + ")" : null;
		if (refusal != null)
		{
			Items.Refuse(s, "Dungeon refused: " + refusal);
			return true;
		}
		if (first && daily)
		{
			JsonObject n = Campaign.Nation(s, nation);
			Items.Set(n, Entered, EnteredToday(s, nation) + 1);
			s.SendCategory((NationVariable.NATION_EID, nation), (NationVariable.NATION_EID, nation), new (long, long)[] { (NationVariable.NATION_EID, nation), (Entered, Items.Var(n, Entered)) });
		}
		if (first && prv)
		{
			Shop.SetVars(s, (Plays, Shop.Var(s, Plays) - 1));
			Data(s)["started"] = DateTime.Now.ToString("o");
		}
		BattleDetailType type = daily ? BattleDetailType.DailyDungeon : BattleDetailType.PowerDungeon;
		Battle.Begin(s, nation, troop, squad, type, Battle.Enemies(troop), (won, dealt) => End(s, nation, troop, prv ? dungeon : 0, type, won));
		return true;
	}

	// A won troop is cleared (so the client goes on to TPOS_NEXT_TROOP); the last one gives the rewards: a weekday
	// dungeon its troop's drops, a private dungeon its DG_DROPITEM_n and DG_DROP_SILVER and its clear time (ms,
	// sent in the stars' place) as the record.
	static void End(Session s, long nation, long troop, long dungeon, BattleDetailType type, bool won)
	{
		bool last = won && Shop.Int("TroopsPosition", "TPOS_NEXT_TROOP", troop) <= 0;
		List<(long Type, long Tid, long Amount)> drops = new List<(long, long, long)>();
		long time = 0, exp = last ? Shop.Int("TroopsPosition", "TPOS_DROP_EXP", troop) : 0;
		if (won)
		{
			JsonObject t = Campaign.Troop(s, troop);
			Items.Set(t, Campaign.Clears, 1);
			Campaign.SendTroop(s, nation, t);
		}
		if (last && dungeon == 0)
			drops = Battle.Rewards(s, troop);
		else if (last)
		{
			for (int i = 1; i <= 4; i++)
			{
				long tid = Shop.Int("Dungeon", "DG_DROPITEM_" + i, dungeon), count = Math.Max(1, Shop.Int("Dungeon", "DG_DROPITEM_COUNT_" + i, dungeon));
				if (tid > 0)
				{
					Shop.Give(s, 2, tid, count);
					drops.Add((2, tid, count));
				}
			}
			Shop.Give(s, 3, Silver, Shop.Int("Dungeon", "DG_DROP_SILVER", dungeon));
			time = (long)(DateTime.Now - DateTime.Parse((string)Data(s)["started"] ?? DateTime.Now.ToString("o"))).TotalMilliseconds;
			JsonNode rec = List(s, "records").FirstOrDefault(x => (long)x["dungeon"] == dungeon);
			if (rec == null)
				List(s, "records").Add(rec = new JsonObject { ["dungeon"] = dungeon });
			rec["weekBest"] = Math.Min(time, (long?)rec["weekBest"] ?? long.MaxValue);
			rec["best"] = Math.Min(time, (long?)rec["best"] ?? long.MaxValue);
		}
		if (exp > 0)
			Shop.SetVars(s, (10024, Shop.Var(s, 10024) + exp));
		Battle.SendResult(s, type, won, won ? BattleEndConditionType.BATTLE_END_CONDITION_TYPE_WIN : BattleEndConditionType.BATTLE_END_CONDITION_TYPE_LOSE, exp, time, drops);
		Console.WriteLine(s + " dungeon " + nation + " troop " + troop + (won ? " won" : " lost") + (last ? ", cleared" : ""));
	}

	// No body: the private dungeons' records (binary 113: i32 dungeon, i32 week best, i32 best ms each) and the
	// week's ranking (binary 114: i64 AID, i32 time, i32 dungeon, i32 level each, the player's own records too),
	// then GC_SENDCOMPLETE_PDUN_RANK, which opens g22_1.
	[On(PacketCommandID.Req_DungeonSolo_Data)]
	static void PrivateInfo(Session s, Request r)
	{
		JsonNode[] week = List(s, "week").Concat(List(s, "records").Where(x => x["weekBest"] != null)
			.Select(x => new JsonObject { ["aid"] = s.Aid, ["dungeon"] = (long)x["dungeon"], ["time"] = (long)x["weekBest"], ["level"] = Shop.Var(s, 10030) })).ToArray();
		foreach (long aid in week.Select(x => (long)x["aid"]).Distinct().Where(a => a != s.Aid))
			Mail.SendName(s, aid);
		s.SendBinary(113, List(s, "records").SelectMany(x => new[] { (long)x["dungeon"], (long?)x["weekBest"] ?? 0, (long?)x["best"] ?? 0 }).SelectMany(v => BitConverter.GetBytes((int)v)).ToArray());
		s.SendBinary(114, week.SelectMany(x => BitConverter.GetBytes((long)x["aid"]).Concat(new[] { (long)x["time"], (long)x["dungeon"], (long)x["level"] }.SelectMany(v => BitConverter.GetBytes((int)v)))).ToArray());
		s.SendCommand(PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_PDUN_RANK);
	}
}

// Stand-in for the game server: the 1:1 duel (ManToMan) season, its ranking, attack and defence history, the
// duel tickets (user var 10123) and the duel fight, from the player data file's "manToMan" record (season,
// points per win and loss, ticket price, the board of players' points and power, the history) and "people".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using LanvoTra;

static class Arena
{
	// User vars: duel tickets, points and rank. Global vars: the season's start and end. The squad group the duel uses.
	const int Tickets = 10123, Points = 10156, Rank = 10157, SeasonStart = 12228, SeasonEnd = 12229, Group = 20;
	// CSPlayer.GetMaxManToManOrder, the money type the tickets are paid in (gold), MoneyType.MANTOMANORDER.
	const long MaxTickets = 10, Gold = 100, MoneyMTMOrder = 130;

	static JsonObject Data(Session s) => (JsonObject)s.Server.Data["manToMan"];
	static JsonArray List(Session s, string key) => (JsonArray)(Data(s)[key] ??= new JsonArray());
	static DateTime Time(Session s, int i) => DateTime.Parse((string)Data(s)["season"][i]);
	static long Num(Session s, string key) => (long?)Data(s)[key] ?? 0;

	// The board best first, and an entry of it (made for the player when missing).
	static List<JsonNode> Board(Session s) => List(s, "board").OrderByDescending(e => (long)e["point"]).ToList();
	static JsonNode Entry(Session s, long aid)
	{
		JsonNode e = List(s, "board").FirstOrDefault(b => (long)b["aid"] == aid);
		if (e == null)
			List(s, "board").Add(e = new JsonObject { ["aid"] = aid, ["point"] = 0L });
		return e;
	}


	static bool InSeason(Session s) => DateTime.Now >= Time(s, 0) && DateTime.Now < Time(s, 1);

	// Category 12201 (statistics): the season's start and end; then the player's points and rank.
	static void SendSeason(Session s)
	{
		s.SendCategory((PacketCommandVariables.c_Catagorie_statisticsInfo_ID, 0), (PacketCommandVariables.c_Catagorie_statisticsInfo_ID, 0),
			new (long, long)[] { (SeasonStart, Shop.Time(Time(s, 0))), (SeasonEnd, Shop.Time(Time(s, 1))) });
		Shop.SetVars(s, (Points, (long)Entry(s, s.Aid)["point"]), (Rank, Board(s).FindIndex(e => (long)e["aid"] == s.Aid) + 1));
	}

	// Another player's name and user vars (level from "people", power 10141 from the board), kept apart by owner.
	internal static void SendPlayer(Session s, long aid)
	{
		Mail.SendName(s, aid);
		JsonNode e = List(s, "board").FirstOrDefault(b => (long)b["aid"] == aid);
		s.SendCategory((UserVariable.USER_EID, aid), (UserVariable.USER_EID, aid), Session.Vars(Mail.Person(s, aid) ?? new JsonObject()).Concat(Session.Vars(e ?? new JsonObject())), aid);
	}

	// No body: the season, the ranking (AID, order, points), the player's attacks and defences (AID, win, points,
	// time), then GC_SENDCOMPLETE_MANTOMANRANK, which opens g49_1.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_MANTOMAN_RANK_BIN_VAR0)]
	static void RankList(Session s, Request r)
	{
		List<JsonNode> board = Board(s);
		JsonNode[] history = List(s, "history").OrderByDescending(h => DateTime.Parse((string)h["time"])).ToArray();
		foreach (long aid in board.Select(e => (long)e["aid"]).Concat(history.SelectMany(h => new[] { (long)h["attacker"], (long)h["defender"] })).Distinct().Where(a => a != s.Aid))
			SendPlayer(s, aid);
		SendSeason(s);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_INIT_MANTOMANRANK_VAR0);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_MANTOMAN_RANKLIST_VAR, o =>
		{
			for (int i = 0; i < board.Count; i++)
			{
				o.WriteVariant64((long)board[i]["aid"]);
				o.WriteVariant64(i + 1);
				o.WriteVariant64((long)board[i]["point"]);
			}
		});
		foreach ((PacketCommandID id, string side, string other) in new[] { (PacketCommandID.PCCOMMAND_GC_MANTOMAN_ATTACKLIST_VAR, "attacker", "defender"), (PacketCommandID.PCCOMMAND_GC_MANTOMAN_DEFENCDLIST_VAR, "defender", "attacker") })
			s.SendSerial(id, o =>
			{
				foreach (JsonNode h in history.Where(h => (long)h[side] == s.Aid))
				{
					o.WriteVariant64((long)h[other]);
					o.WriteVariant64(side == "attacker" ? (long)h["win"] : 1 - (long)h["win"]);
					o.WriteVariant64((long)h["point"]);
					o.WriteVariant64(Shop.Time(DateTime.Parse((string)h["time"])));
				}
			});
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_MANTOMANRANK_VAR0);
	}

	// No body: a duel against the player ranked next above (the top player fights the next below) with the squad
	// of group 20, for a ticket; refused out of season, without a ticket, a squad or an opponent. The result:
	// GC_MANTOMAN_BATTLE_RESULT {v64 battle type, win type, opponent, points gained (lost: negative), points}.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_MANTOMAN_BIN)]
	static void Attack(Session s, Request r)
	{
		JsonNode mine = Entry(s, s.Aid);
		JsonArray cmds = Foe(s, Board(s), mine, out long foeAid);
		JsonObject squad = Squads.Current(s, Group);
		string refusal = !InSeason(s) ? "the season is not open" : Shop.Var(s, Tickets) < 1 ? "no duel ticket"
			: squad == null || !Squads.Members(squad).Any() ? "no commander in the duel squad" : cmds == null || cmds.Count == 0 ? "no opponent" : null;
		if (refusal != null)
		{
			Items.Refuse(s, "Duel refused: " + refusal);
			return;
		}
		Shop.SetVars(s, (Tickets, Shop.Var(s, Tickets) - 1));
		Battle.Begin(s, 0, 0, squad, BattleDetailType.BATTLE_DETAIL_TYPE_MANTOMAN, Enemies(cmds), (won, dealt) =>
		{
			long gain = won ? Num(s, "winPoint") : -Math.Min(Num(s, "losePoint"), (long)mine["point"]);
			mine["point"] = (long)mine["point"] + gain;
			List(s, "history").Add(new JsonObject { ["attacker"] = s.Aid, ["defender"] = foeAid, ["win"] = won ? 1L : 0L, ["point"] = Math.Abs(gain), ["time"] = DateTime.Now.ToString("s") });
			SendSeason(s);
			s.SendSerial(PacketCommandID.PCCOMMAND_GC_MANTOMAN_BATTLE_RESULT_BIN_VAR5, o =>
			{
				foreach (long v in new[] { (long)BattleDetailType.BATTLE_DETAIL_TYPE_MANTOMAN, (long)(won ? BattleWinType.WIN_ON : BattleWinType.WIN_OFF), foeAid, gain, (long)mine["point"] })
					o.WriteVariant64(v);
			});
			Console.WriteLine(s + " duel with " + foeAid + (won ? " won, " : " lost, ") + gain + " points");
		}, foeAid);
	}

	// v64 AID (g1_35's Attack): a duel challenge. The data file's other players are not online, so it fails at
	// once (GC_REQ_DUEL_FAIL closes the waiting s1_8).
	[On(PacketCommandID.PCCOMMANDID_CL_REQUEST_MAINTOWN_ENTER)]
	static void Challenge(Session s, Request r) => s.SendSerial(PacketCommandID.PCCOMMAND_GC_REQ_DUEL_FAIL_VAR0);

	// The opponent of a ranked entry: the nearest entry above it (the top one: below) that is one of the data
	// file's people; its AID and commanders (null: none).
	internal static JsonArray Foe(Session s, List<JsonNode> ranked, JsonNode mine, out long aid)
	{
		int me = ranked.IndexOf(mine);
		JsonNode foe = ranked.Take(me).Reverse().Concat(ranked.Skip(me + 1)).FirstOrDefault(e => Mail.Person(s, (long)e["aid"]) != null);
		aid = foe == null ? 0 : (long)foe["aid"];
		return foe == null ? null : (JsonArray)Mail.Person(s, aid)["nation"]?["commanders"];
	}

	// A player's commanders (var 103 the TID, 123 the force, else 1000) as enemies in positions 1-9.
	internal static IEnumerable<(long Pos, long Tid, long Hp)> Enemies(JsonArray cmds) =>
		cmds.Take(9).Select((c, i) => ((long)i + 1, Items.Var(c, 103), Items.Var(c, 123) > 0 ? Items.Var(c, 123) : 1000));

	// No body (SYS_MTM_BUY_ORDER): the tickets filled up to the most, each for the data file's price in gold;
	// refused when full or short of gold. The gain shows as a reward message (money, MTM_ORDER, amount).
	[On(PacketCommandID.PCCOMMAND_CG_BUY_MANTOMAN_ORDER_BIN_VAR0)]
	static void BuyTickets(Session s, Request r)
	{
		long count = MaxTickets - Shop.Var(s, Tickets), price = count * Num(s, "orderPrice");
		if (count <= 0 || !Shop.Pay(s, Gold, price))
		{
			Items.Refuse(s, count <= 0 ? "The duel tickets are full" : "Not enough gold: " + price + " needed");
			return;
		}
		Shop.SetVars(s, (Tickets, MaxTickets));
		Missions.SendRewards(s, 0, 0, 0, new List<(long, long, long)> { (2, MoneyMTMOrder, count) });
	}
}

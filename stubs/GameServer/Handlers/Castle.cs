// Stand-in for the game server: guild castles and their silver mines, from the player data file's "castles"
// ({"id", "vars": {12253 owner guild, 12254 start}, "silver": [{"index", "vars": {12304 digger, 12305 start}}]}).
// Only the members of the guild that holds a castle dig its mines, one mine a player. The castle war: its
// phase from "castleWar" ({"phase": null no war, 0 before it, 1 attacks, 2 defense of the type-5 castles}); a
// member of a guild sorties against a castle it does not hold (3 a war), or defends one it holds, into the castle's map.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json.Nodes;
using LanvoTra;

public static class Castle
{
	const int Owner = 12253, Digger = 12304, Started = 12305, Phase = 12202, Starts = 12203, Ends = 12224, LeftAt = 12453, Sorties = 12454, Losses = 12457, MaxSorties = 3;
	// The phase each connection was last moved into the castle map at.
	static readonly ConditionalWeakTable<Session, StrongBox<long>> s_Moved = new ConditionalWeakTable<Session, StrongBox<long>>();

	static long? War(Session s) => (long?)s.Server.Data["castleWar"]?["phase"];
	// The phase, with the times the castle map counts down to: the war's start (the next 20:00) and the end of a
	// phase (the war's 40 minutes, CSReadOnly.DEF_GUILDBATTLE_PLAY_TIME, from now).
	static void SendPhase(Session s) => s.SendCategory((PacketCommandVariables.c_Catagorie_statisticsInfo_ID, 0),
		(PacketCommandVariables.c_Catagorie_statisticsInfo_ID, 0), new[] { ((long)Phase, War(s) ?? 0),
			(Starts, Shop.Time(DateTime.Today.AddHours(DateTime.Now.Hour < 20 ? 20 : 44))), (Ends, Shop.Time(DateTime.Now.AddMinutes(40))) });

	static JsonNode Find(Session s, long id) => Mail.List(s, "castles").FirstOrDefault(c => (long)c["id"] == id);
	static JsonArray Mines(JsonNode c) => (JsonArray)(c["silver"] ??= new JsonArray());

	static void SendMine(Session s, JsonNode c, JsonNode m) => s.SendCategory((PacketCommandVariables.c_guildbattlesilver_catagorie_id, (long)c["id"]),
		(GuildBattleSilverVariable.EID, (long)m["index"]), new[] { ((long)GuildBattleSilverVariable.EID, (long)m["index"]) }.Concat(Session.Vars(m)));

	// The castles with their holders (and the holders' guild rows, whose names the map shows), sent with the
	// player's guild as the player enters the lobby. While the war has a phase, a member entering the lobby is
	// moved into the castle map (GC_CHANGE_SCENE 3), as the war's schedule would: once a connection and phase.
	internal static void SendCastles(Session s)
	{
		SendPhase(s);
		foreach (JsonNode g in Mail.List(s, "castles").Select(c => Guild.Find(s, Items.Var(c, Owner))).Where(g => g != null).Distinct())
			Guild.SendInfo(s, g);
		foreach (JsonNode c in Mail.List(s, "castles"))
			s.SendCategory((PacketCommandVariables.c_guildbattle_catagorie_id, 0), (GuildBattleVariable.CATALOG_ID, (long)c["id"]),
				new[] { ((long)GuildBattleVariable.CATALOG_ID, (long)c["id"]) }.Concat(Session.Vars(c)));
		JsonNode me = Guild.Member(Guild.Of(s, s.Aid), s.Aid);
		if (War(s) is not long phase || me == null || Guild.V(me, Guild.Duty) == Guild.Applicant
			|| s_Moved.TryGetValue(s, out StrongBox<long> at) && at.Value == phase)
			return;
		s_Moved.AddOrUpdate(s, new StrongBox<long>(phase));
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_CHANGE_SCENE_BIN_VAR1, o => o.WriteVariant64(3));
	}

	// The castle if the player's guild holds it (and the mine is one of its 30), else a refusal and null.
	static JsonNode Held(Session s, long castle, long index)
	{
		JsonNode c = Find(s, castle), g = Guild.Of(s, s.Aid), me = Guild.Member(g, s.Aid);
		string why = c == null ? "No such castle"
			: me == null || Guild.V(me, Guild.Duty) == Guild.Applicant || Items.Var(c, Owner) != (long)g["id"] ? "Only the guild that holds the castle mines there"
			: index < 0 || index > 30 ? "No such mine" : null;
		if (why != null)
			Items.Refuse(s, why);
		return why == null ? c : null;
	}

	static JsonNode Mine(JsonNode c, long index)
	{
		JsonNode m = Mines(c).FirstOrDefault(x => (long)x["index"] == index);
		if (m == null)
			Mines(c).Add(m = new JsonObject { ["index"] = index });
		return m;
	}

	// v64 castle: its mines, then GC_SENDCOMPLETE_MYGUILD_SILVERLIST {v64 castle, v64 result 0}.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_MYGUILD_SILVERLIST)]
	static void List(Session s, Request r)
	{
		long id = r.In.ReadVarint64();
		JsonNode c = Held(s, id, 0);
		if (c == null)
			return;
		foreach (JsonNode m in Mines(c))
			SendMine(s, c, m);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_MYGUILD_SILVERLIST_VAR2, o => { o.WriteVariant64(id); o.WriteVariant64(0); });
	}

	// v64 castle, v64 mine: the player digs a free mine (none other of theirs) from now: GC_DIG_STARTED {v64 mine}.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_DIG_CASTLESILVER)]
	static void Dig(Session s, Request r)
	{
		long id = r.In.ReadVarint64(), index = r.In.ReadVarint64();
		JsonNode c = Held(s, id, index == 0 ? -1 : index), m = c == null ? null : Mine(c, index);
		if (m == null)
			return;
		if (Items.Var(m, Digger) != 0 || Mines(c).Any(x => Items.Var(x, Digger) == s.Aid))
		{
			Items.Refuse(s, Items.Var(m, Digger) != 0 ? "Someone is digging that mine" : "You are digging another mine");
			return;
		}
		Items.Set(m, Digger, s.Aid);
		Items.Set(m, Started, Shop.Time(DateTime.Now));
		SendMine(s, c, m);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_DIG_STARTED_VAR1, o => o.WriteVariant64(index));
	}

	// v64 castle, v64 mine: the player stops digging their mine: GC_GIVEUPED_DIG {v64 mine}.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_GIVEUP_DIG_CASTLESILVER)]
	static void GiveUp(Session s, Request r)
	{
		long id = r.In.ReadVarint64(), index = r.In.ReadVarint64();
		JsonNode c = Held(s, id, index == 0 ? -1 : index), m = c == null ? null : Mine(c, index);
		if (m == null)
			return;
		if (Items.Var(m, Digger) != s.Aid)
		{
			Items.Refuse(s, "You are not digging that mine");
			return;
		}
		Items.Set(m, Digger, 0);
		Items.Set(m, Started, 0);
		SendMine(s, c, m);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_GIVEUPED_DIG_VAR1, o => o.WriteVariant64(index));
	}

	// The player's record in a castle's war, with no defeats yet when new.
	static JsonNode Fighter(JsonNode c, long aid)
	{
		JsonArray all = (JsonArray)(c["members"] ??= new JsonArray());
		JsonNode m = all.FirstOrDefault(x => (long)x["aid"] == aid);
		if (m == null)
			all.Add(m = new JsonObject { ["aid"] = aid, ["vars"] = new JsonObject { [Losses.ToString()] = 0L } });
		return m;
	}

	static void SendFighter(Session s, JsonNode c, JsonNode m) => s.SendCategory((PacketCommandVariables.c_guildbattlemember_catagorie_id, (long)c["id"]),
		(GuildBattleMemberVariable.EID, (long)m["aid"]), new[] { ((long)GuildBattleMemberVariable.EID, (long)m["aid"]) }.Concat(Session.Vars(m)));

	// Into the castle's map as an attacker (phase 1, a castle the guild does not hold, a sortie of the 3 left) or a
	// defender (phase 2, a type-5 castle the guild holds): the member's record, then GC_ENTER_CASTLEAGIT {v64 castle}.
	static void Enter(Session s, long id, bool defend)
	{
		JsonNode c = Find(s, id), g = Guild.Of(s, s.Aid), me = Guild.Member(g, s.Aid), m = c == null ? null : Fighter(c, s.Aid);
		bool ours = c != null && g != null && Items.Var(c, Owner) == (long)g["id"];
		string why = c == null || Shop.Int("Castle", "CT_ACTIVE", id) != 1 ? "That castle is not at war"
			: me == null || Guild.V(me, Guild.Duty) == Guild.Applicant ? "Only guild members go to the castle war"
			: War(s) != (defend ? 2 : 1) ? (defend ? "It is not the time to defend" : "It is not the time to attack")
			: defend ? (Shop.Int("Castle", "CT_TYPE", id) != 5 || !ours ? "Your guild does not hold that castle" : null)
			: ours ? "Your guild holds that castle" : Items.Var(m, Sorties) >= MaxSorties ? "No sorties left" : null;
		if (why != null)
		{
			Items.Refuse(s, why);
			return;
		}
		if (!defend)
			Items.Set(m, Sorties, Items.Var(m, Sorties) + 1);
		Items.Set(m, LeftAt, 0);
		m["in"] = id;
		SendFighter(s, c, m);
		SendField(s, c, defend);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_ENTER_CASTLEAGIT_VAR1, o => o.WriteVariant64(id));
	}

	// The castle's map, a world dungeon (id: the castle; its Dungeon row "field", DG_MODE 7 guild battle) with the
	// player's troop on the red team and, for an attacker, the castle's garrison ("garrison": a TroopsPosition row)
	// on the blue team until it is beaten.
	const long Red = 1, Blue = 2, Npc = 0, Player = 4, GarrisonId = 900000;
	static void SendField(Session s, JsonNode c, bool defend)
	{
		long id = (long)c["id"];
		s.SendCategory((16102, id), (16102, id), new (long, long)[] { (16102, id), (16103, (long?)c["field"] ?? 701) }, id);
		foreach (long team in new[] { Red, Blue })
			s.SendCategory((16102, id), (16202, team), new (long, long)[] { (16202, team) }, id);
		SendTroop(s, id, Red, s.Aid, 0, (16304, s.Aid), (16307, Player));
		if (!defend && (long?)c["garrison"] > 0)
			SendTroop(s, id, Blue, GarrisonId + id, 5, (16307, Npc), (16305, (long)c["garrison"]));
	}

	// A troop object standing (var 16317 0) alive (16319 1) as a troop (16318 1), then where it stands
	// (GC_DEFENCIVESQUAD_ENTERED {v64 turn, time, object; float x, y, to x, to y, radius, speed}).
	static void SendTroop(Session s, long field, long team, long id, float x, params (long, long)[] vars)
	{
		s.SendCategory((16202, team), (16302, id), new (long, long)[] { (16302, id), (16317, 0), (16318, 1), (16319, 1) }.Concat(vars), field);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_DEFENCIVESQUAD_ENTERED_BIN_VAR4, o =>
		{
			o.WriteVariant64(0);
			o.WriteVariant64(0);
			o.WriteVariant64(id);
			foreach (float f in new[] { x, 0f, x, 0f, 1f, 0f })
				o.WriteFloat(f);
		});
	}

	// v64 target, 4 floats (positions): the player in a castle attacks its garrison: a fight of the squad in use
	// against the garrison's troop, then GC_PVE_BATTLE_RESULT (drops of the troop for a win); a win beats the garrison.
	[On(PacketCommandID.PCCOMMAND_CG_ATTACK)]
	static void Attack(Session s, Request r)
	{
		long target = r.In.ReadVarint64();
		if (Raid.Attack(s, target))
			return;
		JsonNode c = Mail.List(s, "castles").FirstOrDefault(x => GarrisonId + (long)x["id"] == target && (long?)x["garrison"] > 0
			&& ((JsonArray)x["members"] ?? new JsonArray()).Any(m => (long)m["aid"] == s.Aid && m["in"] != null));
		JsonObject squad = Squads.Current(s);
		string why = c == null ? "Nothing to attack there" : squad == null || !Squads.Members(squad).Any() ? "No commander in the squad" : null;
		if (why != null)
		{
			Items.Refuse(s, why);
			return;
		}
		long troop = (long)c["garrison"];
		Battle.Begin(s, 0, troop, squad, BattleDetailType.BATTLE_DETAIL_TYPE_PVE, Battle.Enemies(troop), (won, dealt) =>
		{
			var drops = won ? Battle.Rewards(s, troop) : new List<(long Type, long Tid, long Amount)>();
			if (won)
				c["garrison"] = 0;
			Battle.SendResult(s, BattleDetailType.BATTLE_DETAIL_TYPE_PVE, won, won ? BattleEndConditionType.BATTLE_END_CONDITION_TYPE_WIN : BattleEndConditionType.BATTLE_END_CONDITION_TYPE_LOSE, 0, 0, drops);
		});
	}

	// v64 castle, v64 battle type (GBT_CASTLE): a sortie against the castle.
	[On(PacketCommandID.CMD_GUILD_BATTLE_RESERVATION_REQ)]
	static void Reserve(Session s, Request r) => Enter(s, r.In.ReadVarint64(), false);

	// v64 castle, v64 0: the defense of a castle the guild holds.
	[On(565)]
	static void Defend(Session s, Request r) => Enter(s, r.In.ReadVarint64(), true);

	// v64 reason (3: leaving the castle war): the member's leave time, then back to the castle map (GC_CHANGE_SCENE 3).
	[On(PacketCommandID.STATE_CG_CHARACTER_INVALIDATION)]
	static void Leave(Session s, Request r)
	{
		if (r.In.ReadVarint64() != 3)
			return;
		foreach (JsonNode c in Mail.List(s, "castles"))
			foreach (JsonNode m in ((JsonArray)c["members"] ?? new JsonArray()).Where(m => (long)m["aid"] == s.Aid && m["in"] != null))
			{
				m.AsObject().Remove("in");
				Items.Set(m, LeftAt, Shop.Time(DateTime.Now));
				SendFighter(s, c, m);
			}
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_CHANGE_SCENE_BIN_VAR1, o => o.WriteVariant64(3));
	}
}

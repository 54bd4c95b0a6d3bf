// Stand-in for the game server: the guild chaos war. Another guild's territory shows its members; a member is
// attacked with the chaos squad (group 20) in a battle played as the campaign's, against the member's commanders
// (the player data file's "people"); a win adds the points the member card offers to the attacker's member
// record (var 18123) and to the guild's (18024). Attacks left are user var 10117; one more costs 100 gold
// (SYS_City_BUY_COUNT).
using System;
using System.Linq;
using System.Text.Json.Nodes;
using LanvoTra;

static class GuildChaos
{
	const int Attacks = 10117, Points = 18123, GuildPoints = 18024, Defense = 10141, AttackPower = 10142;
	const long SquadGroup = 20, ExtraAttackGold = 100;

	// A win's points as the member card shows them (CSG30_4 Onxxx_PlusPoint): from the target's defense power and
	// the attacker's attack power (user vars).
	static long WinPoints(long defense, long attack) => Math.Max((defense / 4 + attack / 4 + (defense - attack) / 5) / 550, 10) + 150;

	// v64 guild: into its territory (its members, then GC_OTHERGUILD_ALLMEMBERINFO_SEND_COMPLETE {17: guild});
	// refused for the player's own guild or none.
	[On(PacketCommandID.kR_RequestGuildDestruction)]
	static void Territory(Session s, Request r)
	{
		JsonNode g = Guild.Find(s, r.In.ReadVarint64());
		if (g == null || g == Guild.Of(s, s.Aid))
		{
			Items.Refuse(s, g == null ? "No such guild" : "That is your own guild");
			return;
		}
		Guild.SendAll(s, g);
		s.SendCommand(PacketCommandID.PCCOMMAND_GC_OTHERGUILD_ALLMEMBERINFO_SEND_COMPLETE_PAR1, (long)g["id"]);
	}

	// v64 AID: a member of the territory picked on the map (GC_OPEN_G30_4 {v64 AID}).
	[On(PacketCommandID.kR_RequestGuildCorpsPopularity)]
	static void Pick(Session s, Request r)
	{
		long aid = r.In.ReadVarint64();
		JsonNode g = Guild.Of(s, aid);
		if (g == null)
		{
			Items.Refuse(s, "That player is in no guild");
			return;
		}
		Guild.SendMember(s, g, Guild.Member(g, aid));
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_OPEN_G30_4_VAR1, o => o.WriteVariant64(aid));
	}

	// v64 AID, v64 buy (1: an extra attack for gold): the battle; its result GC_CHAOS_BATTLE_RESULT {v64 battle
	// type, v64 win type, v64 target, v64 points gained, v64 the attacker's place by points, v64 the guild's}.
	[On(PacketCommandID.kR_RequestAttackGuildCorps)]
	static void Attack(Session s, Request r)
	{
		long aid = r.In.ReadVarint64(), buy = r.In.ReadVarint64();
		JsonNode mine = Guild.Of(s, s.Aid), theirs = Guild.Of(s, aid), me = Guild.Member(mine, s.Aid);
		JsonArray cmds = (JsonArray)Mail.List(s, "people").FirstOrDefault(p => (long)p["aid"] == aid)?["nation"]?["commanders"];
		JsonObject squad = Squads.Current(s, SquadGroup);
		string why = me == null || Guild.V(me, Guild.Duty) == Guild.Applicant ? "You are not in a guild"
			: theirs == null || theirs == mine ? "Attack a member of another guild"
			: cmds == null || cmds.Count == 0 ? "That member has no commanders to fight"
			: squad == null || !Squads.Members(squad).Any() ? "No commander in the chaos squad"
			: Shop.Var(s, Attacks) <= 0 && (buy != 1 || !Shop.Pay(s, 100, ExtraAttackGold)) ? "No attacks left" : null;
		if (why != null)
		{
			Items.Refuse(s, why);
			return;
		}
		if (Shop.Var(s, Attacks) > 0)
			Shop.SetVars(s, (Attacks, Shop.Var(s, Attacks) - 1));
		// The target's user vars as the card got them (Guild.SendMember): the member record's over the person's.
		long defense = (long?)Guild.Member(theirs, aid)["user"]?[Defense.ToString()] ?? Items.Var(Mail.Person(s, aid), Defense);
		Battle.Begin(s, 0, 0, squad, BattleDetailType.BATTLE_DETAIL_TYPE_CHAOS, Arena.Enemies(cmds), (won, dealt) =>
		{
			long gain = won ? WinPoints(defense, Shop.Var(s, AttackPower)) : 0;
			Items.Set(me, Points, Guild.V(me, Points) + gain);
			Items.Set(mine, GuildPoints, Guild.V(mine, GuildPoints) + gain);
			Guild.SendMember(s, mine, me);
			Guild.SendVars(s, mine);
			JsonNode[] members = Guild.All(s).SelectMany(g => Guild.Members(g)).OrderByDescending(m => Guild.V(m, Points)).ToArray();
			JsonNode[] guilds = Guild.All(s).OrderByDescending(g => Guild.Members(g).Sum(m => Guild.V(m, Points))).ToArray();
			s.SendSerial(PacketCommandID.PCCOMMAND_GC_CHAOS_BATTLE_RESULT_BIN_VAR6, o =>
			{
				foreach (long v in new[] { (long)BattleDetailType.BATTLE_DETAIL_TYPE_CHAOS, (long)(won ? BattleWinType.WIN_ON : BattleWinType.WIN_OFF), aid, gain,
					System.Array.IndexOf(members, me) + 1L, System.Array.IndexOf(guilds, mine) + 1L })
					o.WriteVariant64(v);
			});
		}, aid);
	}
}

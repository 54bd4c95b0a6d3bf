// Stand-in for the game server: the jewel nation (garrisons: NationGroup rows of the jewel class, their Nation
// rows) and its dungeon: entering, leaving, refilling soldiers for silver and reviving with the revive item. The
// player's place is kept in the player data file's "jewel" list ({"aid", "nation", "dead"}).
using System.Linq;
using System.Text.Json.Nodes;
using LanvoTra;

static class JewelNation
{
	// User vars: silver, reserve soldiers (three a silver, as the refill screen shows). The revive item.
	const int Silver = 10022, Soldiers = 10026;
	const long SoldiersPerSilver = 3, ReviveItem = 72048;

	static JsonNode Place(Session s)
	{
		JsonArray all = Mail.List(s, "jewel");
		JsonNode p = all.FirstOrDefault(x => (long)x["aid"] == s.Aid);
		if (p == null)
			all.Add(p = new JsonObject { ["aid"] = s.Aid, ["nation"] = 0L, ["dead"] = false });
		return p;
	}

	// v64 nation, v64 how (0 from the map, 1 through a portal): into the nation's dungeon for a guild member
	// when its garrison is open (NATG_REQ_SPAWN_TROOP cleared) (GC_ACK_ENTER_JEWELDUNGEON {v64 nation}); a dead
	// player is offered revival first (GC_OPEN_REVIVE_UI).
	[On(PacketCommandID.PCCOMMAND_CG_REQ_ENTER_JEWELDUN)]
	static void Enter(Session s, Request r)
	{
		long nation = r.In.ReadVarint64(), group = Shop.Int("Nation", "NAT_INDEX", nation), need = Shop.Int("NationGroup", "NATG_REQ_SPAWN_TROOP", group);
		JsonNode m = Guild.Member(Guild.Of(s, s.Aid), s.Aid);
		bool cleared = Campaign.Nations(s).SelectMany(n => (JsonArray)n["troopsPos"] ?? new JsonArray()).Any(t => (long)t["id"] == need && Items.Var(t, Campaign.Clears) > 0);
		string why = Shop.Str("Nation", "NAT_INDEX", nation) == null || Shop.Int("NationGroup", "NATG_CLASS", group) != 500 ? "No such jewel nation"
			: m == null || Guild.V(m, Guild.Duty) == Guild.Applicant ? "The jewel nation is for guild members"
			: need > 0 && !cleared ? "That garrison is not open yet" : null;
		if (why != null)
		{
			Items.Refuse(s, why);
			return;
		}
		JsonNode p = Place(s);
		p["nation"] = nation;
		if ((bool?)p["dead"] == true)
			s.SendSerial(PacketCommandID.PCCOMMAND_GC_OPEN_REVIVE_UI_VAR0);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_ENTER_JEWELDUNGEON_VAR1, o => o.WriteVariant64(nation));
	}

	// v64 how (1 leave): out of the dungeon back to the nation's map (GC_CHANGE_SCENE 4).
	[On(PacketCommandID.PCCOMMAND_CG_REQ_LEAVE_JEWELDUN)]
	static void Leave(Session s, Request r)
	{
		Place(s)["nation"] = 0L;
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_CHANGE_SCENE_BIN_VAR1, o => o.WriteVariant64(4));
	}

	// v64 silver: paid for reserve soldiers (GC_ACK_REFILL_SOLDIER {v64 silver paid, v64 soldiers got}).
	[On(PacketCommandID.PCCOMMAND_CG_REQ_GETMAXSILVER_JEWELDUN)]
	static void Refill(Session s, Request r)
	{
		long silver = r.In.ReadVarint64();
		if (silver <= 0 || !Shop.Pay(s, 20, silver))
		{
			Items.Refuse(s, "Not enough silver");
			return;
		}
		long soldiers = silver * SoldiersPerSilver;
		Shop.SetVars(s, (Soldiers, Shop.Var(s, Soldiers) + soldiers));
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_REFILL_SOLDIER_VAR2, o => { o.WriteVariant64(silver); o.WriteVariant64(soldiers); });
	}

	// No body: a dead player in the dungeon revives for a revive item and is back in the nation's dungeon.
	[On(638)]
	static void Revive(Session s, Request r)
	{
		JsonNode p = Place(s);
		long nation = (long?)p["nation"] ?? 0;
		if (nation == 0 || (bool?)p["dead"] != true || !Items.Take(s, ReviveItem, 1))
		{
			Items.Refuse(s, nation == 0 || (bool?)p["dead"] != true ? "Nothing to revive" : "No revive item");
			return;
		}
		p["dead"] = false;
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_ENTER_JEWELDUNGEON_VAR1, o => o.WriteVariant64(nation));
	}
}

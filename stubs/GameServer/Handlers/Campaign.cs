// Stand-in for the game server: the campaign map's progress (the stages' troop positions with their clears
// and stars, kept per stage nation as the client files them) and the stars' rewards, from the player data
// file's "campaign" list and the Nation table.
using System.Linq;
using System.Text.Json.Nodes;
using LanvoTra;

static class Campaign
{
	// Stage nation var: star reward tiers claimed. Troop position vars: taken (1: cleared, eVAR.UPD_TPOS_TAKING), stars.
	internal const int Claimed = 306, Clears = 404, Stars = 406;

	internal static JsonArray Nations(Session s) => (JsonArray)(s.Player["campaign"] ??= new JsonArray());

	internal static JsonObject Nation(Session s, long nationTID)
	{
		JsonObject n = (JsonObject)Nations(s).FirstOrDefault(r => (long)r["id"] == nationTID);
		if (n == null)
			Nations(s).Add(n = new JsonObject { ["id"] = nationTID, ["vars"] = new JsonObject(), ["troopsPos"] = new JsonArray() });
		return n;
	}

	internal static JsonObject Troop(Session s, long troopTID)
	{
		JsonArray troops = (JsonArray)(Nation(s, Shop.Int("TroopsPosition", "TPOS_NAT", troopTID))["troopsPos"] ??= new JsonArray());
		JsonObject t = (JsonObject)troops.FirstOrDefault(r => (long)r["id"] == troopTID);
		if (t == null)
			troops.Add(t = new JsonObject { ["id"] = troopTID, ["vars"] = new JsonObject() });
		return t;
	}

	// A stage nation with its vars, then its troop positions (first pair: the stage nation's id).
	internal static void SendNation(Session s, JsonNode n)
	{
		long id = (long)n["id"];
		s.SendCategory((NationVariable.NATION_EID, id), (NationVariable.NATION_EID, id), new[] { ((long)NationVariable.NATION_EID, id) }.Concat(Session.Vars(n)));
		foreach (JsonNode t in (JsonArray)n["troopsPos"] ?? new JsonArray())
			SendTroop(s, id, t);
	}

	internal static void SendTroop(Session s, long nationTID, JsonNode t) =>
		s.SendCategory((NationVariable.NATION_EID, nationTID), (TroopsPosVariable.EID, (long)t["id"]), new[] { ((long)TroopsPosVariable.EID, (long)t["id"]) }.Concat(Session.Vars(t)));

	// At login, after the player's own nation.
	internal static void SendProgress(Session s)
	{
		foreach (JsonNode n in Nations(s))
			SendNation(s, n);
	}

	// v64 stage nation -> the next star tier's reward when the stage's stars reach its NAT_WINCON_REQ_STAR_COUNT
	// (GC_ACK_GAIN_STAR_REWARD {v64 nation, v64 tier}); refused with an error message otherwise.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_GETGWARNATIONSTEPREWARD)]
	static void StarReward(Session s, Request r)
	{
		long nationTID = r.In.ReadVarint64();
		JsonObject n = Nation(s, nationTID);
		long tier = Items.Var(n, Claimed) + 1;
		long stars = ((JsonArray)n["troopsPos"]).Sum(t => System.Math.Max(0, Items.Var(t, Stars)));
		long need = Shop.Int("Nation", "NAT_WINCON_REQ_STAR_COUNT" + tier, nationTID);
		if (tier > 3 || need <= 0 || stars < need)
		{
			Items.Refuse(s, "Star reward " + tier + " of stage " + nationTID + " needs " + need + " stars, " + stars + " held");
			return;
		}
		Items.Set(n, Claimed, tier);
		Shop.Give(s, Shop.Int("Nation", "NAT_WINCON_TYPE" + tier, nationTID), Shop.Int("Nation", "NAT_WINCON_ID" + tier, nationTID), Shop.Int("Nation", "NAT_WINCON_NUM" + tier, nationTID));
		s.SendCategory((NationVariable.NATION_EID, nationTID), (NationVariable.NATION_EID, nationTID), new[] { ((long)NationVariable.NATION_EID, nationTID), ((long)Claimed, tier) });
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_GAIN_STAR_REWARD_VAR2, o => { o.WriteVariant64(nationTID); o.WriteVariant64(tier); });
	}
}

// Stand-in for the game server: special mission rewards (daily check-in, events, packages) and coupons,
// answered from the tables SpecialMissionReturn and the player data file ("sMissions", "coupons").
using System.Linq;
using System.Text.Json.Nodes;
using LanvoTra;

static class Events
{
	// Special mission records: id the group (SpecialMissionReturn.SR_MISSION_GID), var 10703 active (1),
	// 10704 the last step rewarded, 10705 the points reached. Steps are group + 1, + 2, ...
	const int MissionEid = PacketCommandVariables.c_Catagorie_PMisson_EID;

	// v64 step TID: the next step after the last rewarded one, once the points reach its SR_MISSION_AMOUNT,
	// gives SR_MISSION_ITEM_TYPE/ITEM/ITEM_COUNT_1..4 -> {v64 step TID}.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_GAIN_SMISSION_BIN)]
	static void GainMission(Session s, Request r)
	{
		long tid = r.In.ReadVarint64(), gid = Shop.Int("SpecialMissionReturn", "SR_MISSION_GID", tid);
		JsonNode v = Shop.Record(s, "sMissions", gid)?["vars"];
		long last = (long?)v?["10704"] ?? 0, amount = Shop.Int("SpecialMissionReturn", "SR_MISSION_AMOUNT", tid);
		if (v == null || (long?)v["10703"] != 1 || tid != (last == 0 ? gid + 1 : last + 1) || amount <= 0 || ((long?)v["10705"] ?? 0) < amount)
		{
			s.SendError("Special mission step " + tid + " has no reward to take", tid);
			s.SendSerial(PacketCommandID.PCCOMMAND_GC_LOADING_COMPLETE_VAR0);
			return;
		}
		for (int n = 1; n <= 4; n++)
			Shop.Give(s, Shop.Int("SpecialMissionReturn", "SR_MISSION_ITEM_TYPE_" + n, tid), Shop.Int("SpecialMissionReturn", "SR_MISSION_ITEM_" + n, tid),
				Shop.Int("SpecialMissionReturn", "SR_MISSION_ITEM_COUNT_" + n, tid));
		Shop.Put(s, "sMissions", MissionEid, gid, (10704, tid));
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_GAIN_SMISSION_BIN_VAR1, o => o.WriteVariant64(tid));
	}

	// ascii code: a code of the "coupons" list, once per player, gives its rewards ([kind, what, amount]) ->
	// {v64 0 done, 1 unknown code, 2 already used}.
	[On(PacketCommandID.PCCOMMAND_CG_USE_COUPON)]
	static void UseCoupon(Session s, Request r)
	{
		string code = r.In.ReadAsciiString().Trim();
		JsonNode coupon = ((JsonArray)s.Server.Data["coupons"])?.FirstOrDefault(c => (string)c["code"] == code);
		if (s.Player["usedCoupons"] == null)
			s.Player["usedCoupons"] = new JsonArray();
		JsonArray used = (JsonArray)s.Player["usedCoupons"];
		long error = coupon == null ? 1 : used.Any(c => (string)c == code) ? 2 : 0;
		if (error == 0)
		{
			used.Add(code);
			foreach (JsonArray reward in (JsonArray)coupon["rewards"])
				Shop.Give(s, (long)reward[0], (long)reward[1], (long)reward[2]);
		}
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_USE_COUPON_BIN_VAR1, o => o.WriteVariant64(error));
	}
}

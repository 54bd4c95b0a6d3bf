// Stand-in for the game server: squads and formations (the player's "formations" records: squad TID,
// in-use flag, the commanders in slots 1-12) and sweeping a cleared stage, from the player data file
// and the TroopsPosition table.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using LanvoTra;

static class Squads
{
	// Formation vars: in use (one squad of a group), the commander of slot 1 (slots 1-12 follow).
	internal const int InUse = 504, Slot1 = 505, Slots = 12;
	// The sweep letter (CSReadOnly.DEF_ITEM_TID_SWEEP) and the user's order points.
	const long SweepItem = 71033;
	internal const int Orders = 10031;

	static JsonObject Formation(Session s, long squadTID) => Shop.Record(s, "formations", squadTID) ?? Shop.Put(s, "formations", FormationPosVariable.EID, squadTID);

	// The squad in use of a group (10 battle: squads 11-13).
	internal static JsonObject Current(Session s, long group = 10) =>
		Shop.Records(s, "formations").OfType<JsonObject>().FirstOrDefault(f => (long)f["id"] / 10 == group / 10 && Items.Var(f, InUse) == 1);

	// (commander, position 1-12) of a squad's filled slots.
	internal static IEnumerable<(long Cmd, long Pos)> Members(JsonObject f) =>
		Enumerable.Range(0, Slots).Select(i => (Items.Var(f, Slot1 + i), (long)i + 1)).Where(m => m.Item1 > 0);

	// v64 position (1-12, or -1: take the commander out), v64 commander, v64 squad -> GC_ACK_CONFIRM_CMDPOS
	// after the squad's record; a commander the player does not have is refused.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_CONFIRM_CMDPOS_BIN_VAR3)]
	static void ConfirmPosition(Session s, Request r)
	{
		long pos = r.In.ReadVarint64(), cmd = r.In.ReadVarint64(), squad = r.In.ReadVarint64();
		if (Shop.Record(s, "commanders", cmd) == null || pos > Slots || squad <= 0)
		{
			Items.Refuse(s, "No commander " + cmd + " or no position " + pos);
			return;
		}
		JsonObject f = Formation(s, squad);
		List<(long, long)> vars = new List<(long, long)>();
		for (int i = 0; i < Slots; i++)
			if (Items.Var(f, Slot1 + i) == cmd && i + 1 != pos)
				vars.Add((Slot1 + i, 0));
		if (pos > 0)
			vars.Add((Slot1 + pos - 1, cmd));
		Shop.Put(s, "formations", FormationPosVariable.EID, squad, vars.ToArray());
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_CONFIRM_CMDPOS_BIN_VAR0);
	}

	// v64 squad: every commander out of it.
	[On(PacketCommandID.PCCOMMAND_CG_ACK_CLEAR_ALLCMDPOS_VAR1)]
	static void ClearPositions(Session s, Request r)
	{
		long squad = r.In.ReadVarint64();
		Shop.Put(s, "formations", FormationPosVariable.EID, squad, Enumerable.Range(0, Slots).Select(i => ((long)Slot1 + i, 0L)).ToArray());
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_CONFIRM_CMDPOS_BIN_VAR0);
	}

	// v64 squad: the squad in use of its group (the others of the group not) -> GC_ACK_REQUEST_CHANGE_SQUARD_TEAM {v64 squad}.
	[On(PacketCommandID.PCCOMMAND_CG_REQUEST_CHANGE_SQUARD_TEAM_BIN)]
	static void ChangeSquad(Session s, Request r)
	{
		long squad = r.In.ReadVarint64();
		for (long id = squad / 10 * 10 + 1; id <= squad / 10 * 10 + 3; id++)
			if (id == squad || Shop.Record(s, "formations", id) != null)
				Shop.Put(s, "formations", FormationPosVariable.EID, id, (InUse, id == squad ? 1 : 0));
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_REQUEST_CHANGE_SQUARD_TEAM_BIN_VAR1, o => o.WriteVariant64(squad));
	}

	// v64 stage nation, v64 troop, v64 count: a cleared troop swept count times, each for a sweep letter and the
	// troop's orders, giving its drops (GC_ACK_BUSY_TIME_INFO {v64 run, v64 runs, (v64 type, tid, amount)...} per
	// run, then GC_ACK_GOTOWAR_USING_ITEM {v64 0}); refused ({v64 1}) when not cleared or short of letters or orders.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_GOTOWAR_USING_ITEM_VAR3)]
	static void Sweep(Session s, Request r)
	{
		long nation = r.In.ReadVarint64(), troop = r.In.ReadVarint64(), count = r.In.ReadVarint64();
		long orders = Shop.Int("TroopsPosition", "TPOS_NEED_ORDER", troop) * count;
		bool ok = count > 0 && Shop.Int("TroopsPosition", "TPOS_NAT", troop) == nation && Items.Var(Campaign.Troop(s, troop), Campaign.Clears) > 0
			&& Items.Held(s, SweepItem) >= count && Shop.Var(s, Orders) >= orders;
		if (!ok)
		{
			s.SendError("Sweep of troop " + troop + " x" + count + " refused: not cleared, or short of letters or orders");
			s.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_GOTOWAR_USING_ITEM_VAR1, o => o.WriteVariant64(1));
			return;
		}
		Items.Take(s, SweepItem, count);
		Shop.SetVars(s, (Orders, Shop.Var(s, Orders) - orders));
		for (long run = 1; run <= count; run++)
		{
			List<(long Type, long Tid, long Amount)> drops = Battle.Rewards(s, troop);
			s.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_BUSY_TIME_INFO_VAR, o =>
			{
				o.WriteVariant64(run);
				o.WriteVariant64(count);
				foreach ((long type, long tid, long amount) in drops)
				{
					o.WriteVariant64(type);
					o.WriteVariant64(tid);
					o.WriteVariant64(amount);
				}
			});
		}
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_GOTOWAR_USING_ITEM_VAR1, o => o.WriteVariant64(0));
	}
}

// Stand-in for the game's servers: the commanders (lock, leader, sell, slots, skill options, reinforce,
// evolve, synthesize, awaken, class change, exp items), answered from the player data file and the data
// tables the client reads (the served copies).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using LanvoTra;

static class Commanders
{
	// Commander vars: tid, level, enchant level, mastery, grade, awakening, exp, exp needed, lock, class (MOS).
	const int Tid = 103, Level = 105, Enchant = 109, Mastery = 110, Grade = 114, Awaken = 115, Exp = 117, ExpNeed = 118, Lock = 121, Mos = 125;
	const long GradeMax = 6, ComposeItem = 71029;

	static JsonNode Cmd(Session s, long uid) => Items.Find(s, "commanders", uid);
	static long V(JsonNode c, int var) => Items.Var(c, var);
	static long T(string column, JsonNode c) => Items.Table("Commander", column, V(c, Tid));
	// The commander's grade: var 114, else its table grade.
	static long GradeOf(JsonNode c) => V(c, Grade) > 0 ? V(c, Grade) : T("CMD_GRADE", c);
	static long MosType(JsonNode c) => T("CMD_TYPE_TMOS", c);
	static void Save(Session s, JsonNode c, params (int Var, long Value)[] vars)
	{
		foreach ((int var, long value) in vars)
			Items.Set(c, var, value);
		s.SendNationRecord(CommanderVariable.COMMANDER_EID, c);
	}

	// Strength, will and intellect (vars 106-108) up by levels times the CMDMastery row's <prefix>STR/WIL/INT, as the
	// reinforce (g3_17) and awakening (g3_24) screens preview them.
	static (int Var, long Value)[] Raised(JsonNode c, long row, string prefix, long levels) =>
		new[] { (106, "STR"), (107, "WIL"), (108, "INT") }.Select(x => (x.Item1, V(c, x.Item1) + levels * Items.Table("CMDMastery", prefix + x.Item2, row))).ToArray();

	// The commander leaves: its worn items go back to the bag.
	static void Remove(Session s, JsonNode c)
	{
		foreach (JsonNode item in Items.Worn(c).ToList())
			Items.TakeOff(s, c, item);
		Items.Kind(s, "commanders").Remove(c);
		s.SendCommand(PacketCommandID.PCCOMMANDID_GC_DELETE_COMMANDER, (long)s.Player["nation"]["id"], (long)c["id"]);
	}

	// Material commanders: those listed that exist, are not the target, not locked and not the leader.
	static List<JsonNode> Materials(Session s, Request r, long target)
	{
		List<JsonNode> list = new List<JsonNode>();
		while (r.In.Length() < r.Body.Length)
		{
			JsonNode c = Cmd(s, r.In.ReadVarint64());
			if (c != null && (long)c["id"] != target && V(c, Lock) == 0 && (long)c["id"] != Items.User(s, Items.Leader) && !list.Contains(c))
				list.Add(c);
		}
		return list;
	}

	// v64 uid, v64 0 unlock / 1 lock -> var 121, answered as GC_EQUIPITEM_INVESTIGATORBYPOS (uid, lock).
	[On(PacketCommandID.PCCOMMAND_CG_REQ_LOCK_CMD_BIN_VAR2)]
	static void LockCommander(Session s, Request r)
	{
		long uid = r.In.ReadVarint64(), locked = r.In.ReadVarint64();
		JsonNode c = Cmd(s, uid);
		if (c == null)
		{
			Items.Refuse(s, "No such commander");
			return;
		}
		Save(s, c, (Lock, locked));
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_EQUIPITEM_INVESTIGATORBYPOS_BIN_VAR3, o => { o.WriteVariant64(uid); o.WriteVariant64(locked); });
	}

	// v64 uid -> user vars 10073 (leader uid) and 10084 (its tid), answered as GC_EQUIPITEM_CHANGECHAMPION (uid).
	[On(PacketCommandID.PCCOMMAND_CG_REQ_CHANGE_LEADER_CMD_BIN_VAR1)]
	static void SetLeader(Session s, Request r)
	{
		long uid = r.In.ReadVarint64();
		JsonNode c = Cmd(s, uid);
		if (c == null)
		{
			Items.Refuse(s, "No such commander");
			return;
		}
		Shop.SetVars(s, (Items.Leader, uid), (10084, V(c, Tid)));
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_EQUIPITEM_CHANGECHAMPION_BIN_PAR1, o => o.WriteVariant64(uid));
	}

	// v64 count, ten v64 uids: each commander sold (not locked, not the leader) leaves and its
	// Commander.CMD_SELL_PRICE is credited in silver; GC_SELL_COMPLETED (sold, price).
	[On(PacketCommandID.PCCOMMAND_CG_REQ_SELL_CMD_BIN)]
	static void SellCommanders(Session s, Request r)
	{
		long count = r.In.ReadVarint64(), sold = 0, price = 0;
		List<JsonNode> list = Materials(s, r, 0).Take((int)count).ToList();
		foreach (JsonNode c in list)
		{
			price += T("CMD_SELL_PRICE", c);
			Remove(s, c);
			sold++;
		}
		if (price > 0)
			Items.AddUser(s, (Items.Silver, price));
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_SELL_COMPLETED_BIN_VAR2, o => { o.WriteVariant64(sold); o.WriteVariant64(price); });
	}

	// No body: SlotUnit more commander slots (user var 10006) for SlotPrice gold.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_ADD_CMDSLOT)]
	static void AddSlots(Session s, Request r)
	{
		if (!Items.PayGold(s, Items.SlotPrice))
		{
			Items.Refuse(s, "Not enough gold");
			return;
		}
		Items.AddUser(s, (Items.CmdSlots, Items.SlotUnit));
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_ADD_CMDSLOT);
	}

	// v64 uid, v64 var (133..137, a skill's auto use), v64 0 on / 1 off: stored; no answer.
	[On(PacketCommandID.PCCOMMAND_CG_CMDSKILL_ENT_OPTION_BIN_VAR3)]
	static void SkillOption(Session s, Request r)
	{
		JsonNode c = Cmd(s, r.In.ReadVarint64());
		long var = r.In.ReadVarint64(), off = r.In.ReadVarint64();
		if (c != null && var >= 133 && var <= 137)
			Save(s, c, ((int)var, off));
	}

	// v64 uid, v64 material uids...: the materials leave; their mastery points (CMDProvide.CMDPRV_REQ_<grade>
	// at their enchant level + 1, and CMDPRV_REQ_<min grade> row 1 per awakening level) raise the enchant level through
	// CMDMastery.CMDMSTR_REQ_<grade> (up to 5), each level adding the CMDMastery row's (class * 100 + grade) CMDMSTR_STR/WIL/INT;
	// the rest stays as mastery (var 110); silver CMDProvide.CMDPRV_REQ_RES_<grade> of each material.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_CMDREINFORCE_BIN)]
	static void Reinforce(Session s, Request r)
	{
		long uid = r.In.ReadVarint64();
		JsonNode c = Cmd(s, uid);
		List<JsonNode> mats = Materials(s, r, uid);
		long points = mats.Sum(m => Items.Table("CMDProvide", "CMDPRV_REQ_" + GradeOf(m), V(m, Enchant) + 1) + V(m, Awaken) * Items.Table("CMDProvide", "CMDPRV_REQ_" + T("CMD_MIN_GRADE", m), 1));
		long price = mats.Sum(m => Items.Table("CMDProvide", "CMDPRV_REQ_RES_" + GradeOf(m), V(m, Enchant) + 1));
		if (c == null || mats.Count == 0 || !Shop.Pay(s, 20, price))
		{
			Items.Refuse(s, "Reinforce refused: no target, no material or not enough silver");
			return;
		}
		mats.ForEach(m => Remove(s, m));
		long level = V(c, Enchant);
		points += V(c, Mastery);
		for (long need; level < 5 && (need = Items.Table("CMDMastery", "CMDMSTR_REQ_" + GradeOf(c), level + 1)) > 0 && need <= points; level++)
			points -= need;
		Save(s, c, Raised(c, MosType(c) * 100 + GradeOf(c), "CMDMSTR_", level - V(c, Enchant)).Append((Enchant, level)).Append((Mastery, points)).ToArray());
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_REQ_CMDREINFORCE_BIN_3, o => o.WriteVariant64(uid));
	}

	// Pays the CMDMastery row (class * 100 + grade) items CMD_EVO_REQ_ITEM{,2,..} x CMD_EVO_REQ_COUNT{..} and silver.
	static bool PayEvolution(Session s, long row)
	{
		var needs = Enumerable.Range(1, 4).Select(n => n == 1 ? "" : n.ToString())
			.Select(n => (Tid: Items.Table("CMDMastery", "CMD_EVO_REQ_ITEM" + n, row), Count: Items.Table("CMDMastery", "CMD_EVO_REQ_COUNT" + n, row))).Where(x => x.Tid > 0).ToList();
		long silver = Items.Table("CMDMastery", "CMD_EVO_REQ_SILVER", row);
		if (Items.User(s, Items.Silver) < silver || needs.Any(x => Items.Held(s, x.Tid) < x.Count))
			return false;
		needs.ForEach(x => Items.Take(s, x.Tid, x.Count));
		return Shop.Pay(s, 20, silver);
	}

	// v64 uid, v64 material uids...: one grade up (var 114) for as many materials as its grade (5 at the
	// last step) and the CMDMastery costs; the materials leave.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_CMDEVO_BIN)]
	static void Evolve(Session s, Request r)
	{
		long uid = r.In.ReadVarint64();
		JsonNode c = Cmd(s, uid);
		List<JsonNode> mats = Materials(s, r, uid);
		long grade = c == null ? 0 : GradeOf(c);
		if (c == null || grade >= GradeMax || mats.Count != (grade == GradeMax - 1 ? 5 : grade) || !PayEvolution(s, MosType(c) * 100 + grade))
		{
			Items.Refuse(s, "Evolution refused: wrong materials or not enough silver or items");
			return;
		}
		mats.ForEach(m => Remove(s, m));
		Save(s, c, (Grade, grade + 1));
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_REQ_CMDEVO_BIN_1, o => o.WriteVariant64(uid));
	}

	// v64 uid, v64 material uid: synthesis: the material leaves and the commander goes one grade up, for the
	// CMDAwaken row (grade + 100) silver CMDCOMP_REQ_SILVER and CMDCOMP_REQ_COUNT of item 71029.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_CMD_COMPOSE_BIN)]
	static void Compose(Session s, Request r)
	{
		long uid = r.In.ReadVarint64();
		JsonNode c = Cmd(s, uid), m = Materials(s, r, uid).FirstOrDefault();
		long row = c == null ? 0 : GradeOf(c) + 100, silver = Items.Table("CMDAwaken", "CMDCOMP_REQ_SILVER", row), count = Items.Table("CMDAwaken", "CMDCOMP_REQ_COUNT", row);
		if (c == null || m == null || GradeOf(c) >= GradeMax || Items.User(s, Items.Silver) < silver || !Items.Take(s, ComposeItem, count))
		{
			Items.Refuse(s, "Synthesis refused: no material or not enough silver or items");
			return;
		}
		Shop.Pay(s, 20, silver);
		Remove(s, m);
		Save(s, c, (Grade, GradeOf(c) + 1));
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_CMD_COMPOSE_COMPLETE_BIN_1, o => o.WriteVariant64(uid));
	}

	// v64 uid, v64 material uid: awakening (var 115) up by the material's awakening + 1, at most to the grade, for the
	// CMDAwaken row (class * 100 + next level) silver CMDAWK_REQ_SILVER and CMDAWK_REQ_COUNT_1 of CMDAWK_REQ_ITEM_1;
	// each level adds the CMDMastery row's (class * 100 + min grade) CMDAWK_STR/WIL/INT; the material leaves.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_AWAKEN_CMD_BIN)]
	static void AwakenCommander(Session s, Request r)
	{
		long uid = r.In.ReadVarint64();
		JsonNode c = Cmd(s, uid), m = Materials(s, r, uid).FirstOrDefault();
		long next = Math.Min(GradeOf(c), V(c, Awaken) + V(m, Awaken) + 1), row = c == null ? 0 : MosType(c) * 100 + next, silver = Items.Table("CMDAwaken", "CMDAWK_REQ_SILVER", row);
		long item = Items.Table("CMDAwaken", "CMDAWK_REQ_ITEM_1", row), count = Items.Table("CMDAwaken", "CMDAWK_REQ_COUNT_1", row);
		if (c == null || m == null || next <= V(c, Awaken) || Items.User(s, Items.Silver) < silver || !Items.Take(s, item, count))
		{
			Items.Refuse(s, "Awakening refused: no material, at the top or not enough silver or items");
			return;
		}
		Shop.Pay(s, 20, silver);
		Remove(s, m);
		Save(s, c, Raised(c, MosType(c) * 100 + T("CMD_MIN_GRADE", c), "CMDAWK_", next - V(c, Awaken)).Append((Awaken, next)).ToArray());
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_AWAKEN_CMD_BIN_1, o => o.WriteVariant64(uid));
	}

	// Pays a MOSChange row (class type * 100 + grade): <prefix>ITEM_1 x <prefix>ITEM_COUNT_1 and <prefix>REQ_GOLD
	// (MOSC_ for a class change, MOSC_SKC_ for a skill reset).
	static bool PayClassChange(Session s, JsonNode c, string prefix = "MOSC_")
	{
		long row = Items.Table("Mos", "MOS_TYPE", V(c, Mos) > 0 ? V(c, Mos) : T("CMD_CUR_TMOS", c)) * 100 + GradeOf(c);
		long item = Items.Table("MOSChange", prefix + "ITEM_1", row), count = Items.Table("MOSChange", prefix + "ITEM_COUNT_1", row), gold = Items.Table("MOSChange", prefix + "REQ_GOLD", row);
		if (Shop.Money(s, 120) < gold || Items.Held(s, item) < count)
			return false;
		Items.Take(s, item, count);
		return Items.PayGold(s, gold);
	}

	// v64 uid, v64 MOS tid: the commander's class (var 125) becomes that Mos row.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_INIT_MOS_BIN_VAR2)]
	static void ChangeClass(Session s, Request r)
	{
		long uid = r.In.ReadVarint64(), mos = r.In.ReadVarint64();
		JsonNode c = Cmd(s, uid);
		if (c == null || Items.Table("Mos", "MOS_TYPE", mos) <= 0 || !PayClassChange(s, c))
		{
			Items.Refuse(s, "Class change refused: no such class or not enough gold or items");
			return;
		}
		Save(s, c, (Mos, mos));
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_INIT_MOS_BIN_VAR1, o => o.WriteVariant64(uid));
	}

	// v64 uid, v64 MOS type: the commander's class becomes the Mos row of that type (MOS_TYPE).
	[On(PacketCommandID.PCCOMMAND_CG_REQ_CMD_CHANGE_MOSTYPE_BIN)]
	static void ChangeClassType(Session s, Request r)
	{
		long uid = r.In.ReadVarint64(), type = r.In.ReadVarint64();
		JsonNode c = Cmd(s, uid);
		long mos = Shop.Keys("Mos").FirstOrDefault(k => Items.Table("Mos", "MOS_TYPE", k) == type);
		if (c == null || mos <= 0 || !PayClassChange(s, c))
		{
			Items.Refuse(s, "Class change refused: no such class or not enough gold or items");
			return;
		}
		Save(s, c, (Mos, mos));
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_CMD_CHANGE_MOSTYPE_COMPLETE_BIN_1, o => o.WriteVariant64(uid));
	}

	// v64 uid, v64 item tid, v64 amount: the items are used up for Item.ITEM_USE_GETEXP each, their exp gained
	// (ExpGained); GC_RESULT_USING_CMDEXPITEM (uid, exp).
	[On(PacketCommandID.PCCOMMAND_CG_USE_CMDEXPITEM)]
	static void UseExpItem(Session s, Request r)
	{
		long uid = r.In.ReadVarint64(), tid = r.In.ReadVarint64(), amount = r.In.ReadVarint64();
		JsonNode c = Cmd(s, uid);
		long gain = Items.Table("Item", "ITEM_USE_GETEXP", tid) * amount;
		if (c == null || amount <= 0 || gain <= 0 || !Items.Take(s, tid, amount))
		{
			s.SendError("Exp item refused: no such commander or item");
			s.SendSerial(PacketCommandID.PCCOMMAND_GC_RESULT_USING_CMDEXPITEM_VAR2, o => { o.WriteVariant64(0); o.WriteVariant64(0); });
			return;
		}
		(int Var, long Value)[] vars = ExpGained(c, gain);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_RESULT_USING_CMDEXPITEM_VAR2, o => { o.WriteVariant64(uid); o.WriteVariant64(vars[1].Value); });
		Save(s, c, vars);
	}

	// The commander's vars after a gain of exp (var 117): level, exp and the next level's need (var 118), levelled
	// through Exp.EXP_REQ_<grade> up to 20 + grade * 5; at that top level no exp is gained (the client shows +0).
	static (int Var, long Value)[] ExpGained(JsonNode c, long gain)
	{
		string column = "EXP_REQ_" + GradeOf(c);
		long level = Math.Max(1, V(c, Level)), max = 20 + GradeOf(c) * 5, exp = V(c, Exp) + (level < max ? gain : 0);
		for (long need; level < max && (need = Items.Table("Exp", column, level)) > 0 && exp >= need; level++)
			exp -= need;
		return new[] { (Level, level), (Exp, exp), (ExpNeed, Items.Table("Exp", column, level)) };
	}

	internal static void GainExp(Session s, JsonNode c, long gain) => Save(s, c, ExpGained(c, gain));

	// v64 uid: the commander's skill auto-use options (vars 133..137) go back to on (0), for the MOSChange
	// skill reset costs (MOSC_SKC_*).
	[On(PacketCommandID.PCCOMMAND_CG_REQ_INIT_CMDSKILL_ONLYVALUE_BIN_VAR1)]
	static void ResetSkills(Session s, Request r)
	{
		long uid = r.In.ReadVarint64();
		JsonNode c = Cmd(s, uid);
		if (c == null || !PayClassChange(s, c, "MOSC_SKC_"))
		{
			Items.Refuse(s, "Skill reset refused: no such commander or not enough gold or items");
			return;
		}
		Save(s, c, Enumerable.Range(133, 5).Select(v => (v, 0L)).ToArray());
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_INIT_CMDSKILL_ONLYVALUE_BIN_VAR1, o => o.WriteVariant64(uid));
	}
}

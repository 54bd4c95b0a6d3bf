// Stand-in for the game's servers: the bag and the items (sell, dismantle, use, equip, extend the bag,
// reinforce, promote, enchant, remodel, jewels, craft), answered from the player data file and the data
// tables the client reads (the served copies), plus the helpers the commander handlers share.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using LanvoTra;

static class Items
{
	// User vars: gold, silver, bag slots, commander slots, leader commander.
	internal const int Gold = 10020, Silver = 10022, BagSlots = 10005, CmdSlots = 10006, Leader = 10073;
	// The client's prices and steps (CSReadOnly, CSItemBasicInfo): a bag or commander slot extension, a jewel slot per
	// grade, a jewel transform.
	internal const long SlotPrice = 100, SlotUnit = 12, JewelSlotPrice = 100, JewelTransformPrice = 100;
	// Item vars: uid, tid, enchant level, amount, equip slot.
	internal const int Uid = 2, Tid = 3, Level = 6, Amount = 11, Slot = 16;

	internal static long Table(string table, string column, long key) => Shop.Int(table, column, key);

	// The Item row like tid but for one column changed to value (same type, detail type, grade and rarity); 0 if none.
	static long Sibling(long tid, string column, long value) => Shop.Keys("Item").FirstOrDefault(k => Table("Item", column, k) == value
		&& new[] { "ITEM_TYPE", "ITEM_DETAIL_TYPE", "ITEM_GRADE", "ITEM_RARITY" }.All(c => c == column || Table("Item", c, k) == Table("Item", c, tid)));

	internal static JsonArray Kind(Session s, string kind) => Shop.Records(s, kind);
	internal static JsonNode Find(Session s, string kind, long id) => Shop.Record(s, kind, id);
	internal static long Var(JsonNode record, int var) => (long?)record?["vars"]?[var.ToString()] ?? 0;
	internal static void Set(JsonNode record, int var, long value) => ((JsonObject)(record["vars"] ??= new JsonObject()))[var.ToString()] = value;
	internal static long User(Session s, int var) => Shop.Var(s, var);
	// Adds to user vars and sends them as user data.
	internal static void AddUser(Session s, params (int Var, long Delta)[] changes) => Shop.SetVars(s, changes.Select(c => ((long)c.Var, User(s, c.Var) + c.Delta)).ToArray());
	// Gold is money type 120 (10020, then 10021), silver type 20 (10022).
	internal static bool PayGold(Session s, long price) => Shop.Pay(s, 120, price);

	internal static long NextId(Session s, string kind) => Kind(s, kind).Select(r => (long)r["id"]).Concat(kind == "items" ? Kind(s, "commanders").SelectMany(c => Worn(c).Select(i => (long)i["id"])) : new long[0]).DefaultIfEmpty(0).Max() + 1;

	// Items worn by a commander: the commander record's "equipped" list.
	internal static JsonArray Worn(JsonNode commander) => (JsonArray)(commander["equipped"] ??= new JsonArray());
	// An item in the bag or worn, and the commander wearing it (null in the bag).
	static (JsonNode Item, JsonNode Commander) Locate(Session s, long uid)
	{
		JsonNode item = Find(s, "items", uid);
		if (item != null)
			return (item, null);
		foreach (JsonNode c in Kind(s, "commanders"))
			if ((item = Worn(c).FirstOrDefault(i => (long)i["id"] == uid)) != null)
				return (item, c);
		return (null, null);
	}

	// Sends an item again: a bag item as a nation record, a worn one under its commander (ITEM_1, by tid).
	static void SendItem(Session s, JsonNode item, JsonNode commander)
	{
		if (commander == null)
		{
			s.SendNationRecord(ItemVariable.EID, item);
			return;
		}
		IEnumerable<(long, long)> vars = new[] { ((long)Uid, (long)item["id"]) }.Concat(Session.Vars(item));
		s.SendCategory((CommanderVariable.COMMANDER_EID, (long)commander["id"]), (CommanderVariable.ITEM_1, Var(item, Tid)), vars);
	}

	static void DeleteItem(Session s, long uid)
	{
		Kind(s, "items").Remove(Find(s, "items", uid));
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_DELETE_ITEM_BIN_VAR1, o => o.WriteVariant64(uid));
	}

	// Takes an item off its commander (GC_ACK_DISMOUNTCOMMITEM: 17 commander, 18 item), or out of the bag.
	static void Drop(Session s, JsonNode item, JsonNode commander)
	{
		if (commander == null)
		{
			DeleteItem(s, (long)item["id"]);
			return;
		}
		Worn(commander).Remove(item);
		s.SendCommand(PacketCommandID.PCCOMMANDID_GC_ACK_DISMOUNTCOMMITEM_BIN12_VAR0, (long)commander["id"], (long)item["id"]);
	}

	// A worn item goes back to the bag.
	internal static void TakeOff(Session s, JsonNode commander, JsonNode item)
	{
		Drop(s, item, commander);
		((JsonObject)item["vars"]).Remove(Slot.ToString());
		Kind(s, "items").Add(item);
		s.SendNationRecord(ItemVariable.EID, item);
	}

	// A refused request: the reason in an error popup, and the input the request blocked set free.
	internal static void Refuse(Session s, string why)
	{
		s.SendError(why);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_LOADING_COMPLETE_VAR0);
	}

	// The amount the player holds of an item (stacked in var 11, else one per record).
	internal static long Held(Session s, long tid) => Kind(s, "items").Where(i => Var(i, Tid) == tid).Sum(i => Math.Max(1, Var(i, Amount)));

	// Adds an item to the bag: onto a stack of that tid, else as a new record; returns its uid.
	internal static long Give(Session s, long tid, long amount)
	{
		JsonNode item = Kind(s, "items").FirstOrDefault(i => Var(i, Tid) == tid && Var(i, Amount) > 0);
		if (item == null)
		{
			item = new JsonObject { ["id"] = NextId(s, "items"), ["vars"] = new JsonObject { [Tid.ToString()] = tid } };
			Kind(s, "items").Add(item);
			if (!IsGear(tid))
				Set(item, Amount, 0);
		}
		if (item["vars"][Amount.ToString()] != null)
			Set(item, Amount, Var(item, Amount) + amount);
		s.SendNationRecord(ItemVariable.EID, item);
		return (long)item["id"];
	}

	// Takes an amount of a tid from the bag; false (nothing taken) when the player holds less.
	internal static bool Take(Session s, long tid, long amount)
	{
		if (amount <= 0)
			return true;
		if (Held(s, tid) < amount)
			return false;
		foreach (JsonNode item in Kind(s, "items").Where(i => Var(i, Tid) == tid).ToList())
		{
			long have = Math.Max(1, Var(item, Amount)), used = Math.Min(have, amount);
			amount -= used;
			if (used == have)
				DeleteItem(s, (long)item["id"]);
			else
			{
				Set(item, Amount, have - used);
				s.SendNationRecord(ItemVariable.EID, item);
			}
			if (amount == 0)
				break;
		}
		return true;
	}

	// Pays silver and the material columns "<prefix>ITEM_n" / "<prefix>AMOUNT_n" of an ItemManagement row;
	// nothing is paid unless all of it is there.
	static bool Pay(Session s, long mng, string prefix, long silver)
	{
		var needs = Enumerable.Range(1, 3).Select(n => (Tid: Table("ItemManagement", prefix + "ITEM_" + n, mng), Amount: Table("ItemManagement", prefix + "AMOUNT_" + n, mng))).Where(m => m.Tid > 0).ToList();
		if (User(s, Silver) < silver || needs.Any(m => Held(s, m.Tid) < m.Amount))
			return false;
		needs.ForEach(m => Take(s, m.Tid, m.Amount));
		return Shop.Pay(s, 20, silver);
	}

	// A jewel's ItemManagement row is its tid * 10 (its level is part of its tid), as the client's GetItemManagementTID.
	static long Management(JsonNode item) => IsJewel(Var(item, Tid)) ? Var(item, Tid) * 10 : Table("Item", "ITEM_MANAGEMENT_ID", Var(item, Tid));
	// The jewel types of the client's CSItemBasicInfo.IsJewelItem.
	static readonly long[] s_JewelTypes = { 110, 120, 130, 140, 150, 160, 170 };
	static bool IsJewel(long tid) => s_JewelTypes.Contains(Table("Item", "ITEM_TYPE", tid));
	// Gear (weapon .. accessory, Item.ITEM_TYPE 10 .. 60) and jewels are one per record; other items stack in var 11.
	static bool IsGear(long tid) => Table("Item", "ITEM_TYPE", tid) is 10 or 20 or 30 or 40 or 50 or 60 || IsJewel(tid);

	// v64 count, ten v64 uids: each sold item leaves and its ItemManagement sell price is credited.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_SELL_ITEM_BIN)]
	static void Sell(Session s, Request r)
	{
		long count = r.In.ReadVarint64(), price = 0;
		for (int i = 0; i < 10; i++)
		{
			JsonNode item = Find(s, "items", r.In.ReadVarint64());
			if (i >= count || item == null)
				continue;
			price += Table("ItemManagement", "ITEM_MNG_SELL_PRICE", Management(item));
			DeleteItem(s, (long)item["id"]);
		}
		if (price > 0)
			AddUser(s, (Silver, price));
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_END_SELL_ITEM_BIN_0);
	}

	// v64 count, ten pairs (commander uid or 0, item uid): each item leaves (off its commander too) and
	// gives the minimum amounts of its ItemManagement dismantle items, a jewel also the amounts of its
	// improve materials (what g4_19 shows for a jewel of level 0).
	[On(PacketCommandID.PCCOMMAND_CG_REQ_DMT_ITEM_BIN)]
	static void Dismantle(Session s, Request r)
	{
		long count = r.In.ReadVarint64();
		for (int i = 0; i < 10; i++)
		{
			long cmd = r.In.ReadVarint64(), uid = r.In.ReadVarint64();
			(JsonNode item, JsonNode commander) = Locate(s, uid);
			if (i >= count || item == null)
				continue;
			long mng = Management(item);
			Drop(s, item, commander);
			for (int n = 1; n <= 3; n++)
			{
				long tid = Table("ItemManagement", "ITEM_MNG_DMT_ITEM_" + n, mng), amount = Table("ItemManagement", "ITEM_MNG_DMT_MIN_AMOUNT_" + n, mng)
					+ (IsJewel(Var(item, Tid)) ? Table("ItemManagement", "ITEM_MNG_IMP_REQ_AMOUNT_" + n, mng) : 0);
				if (tid > 0 && amount > 0)
					Give(s, tid, amount);
			}
		}
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_END_DMT_ITEM_BIN_0);
	}

	// v64 uid: a box (Item.ITEM_RANDOMBOX names the item inside) is used up and gives that item.
	[On(PacketCommandID.PCCOMMAND_CG_REQUEST_USE_ITEM_VAR1)]
	static void Use(Session s, Request r)
	{
		JsonNode item = Find(s, "items", r.In.ReadVarint64());
		long box = Var(item, Tid), gain = Table("Item", "ITEM_RANDOMBOX", box);
		if (item == null || gain <= 0 || !Take(s, box, 1))
		{
			s.SendError("This item cannot be used");
			s.SendSerial(PacketCommandID.PCCOMMAND_GC_UPDATE_G4_9_GRID_VAR0);
			return;
		}
		long uid = Give(s, gain, 1);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_GETITEM_FROM_USEINGITEM_VAR3, o => { o.WriteVariant64(box); o.WriteVariant64(uid); o.WriteVariant64(1); });
	}

	// v64 commander, v64 item, v64 slot: the item leaves the bag onto the commander, whose item in that
	// slot goes back to the bag.
	[On(PacketCommandID.PCCOMMAND_CG_EQUIPITEM_BIN)]
	static void Equip(Session s, Request r)
	{
		long cmd = r.In.ReadVarint64(), uid = r.In.ReadVarint64(), slot = r.In.ReadVarint64();
		JsonNode commander = Find(s, "commanders", cmd), item = Find(s, "items", uid);
		if (commander == null || item == null)
		{
			Refuse(s, "No such commander or item");
			return;
		}
		JsonNode old = Worn(commander).FirstOrDefault(i => Var(i, Slot) == slot);
		if (old != null)
			TakeOff(s, commander, old);
		DeleteItem(s, uid);
		Set(item, Slot, slot);
		Worn(commander).Add(item);
		SendItem(s, item, commander);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_EQUIPITEM_BIN_VAR2, o => { o.WriteVariant64(cmd); o.WriteVariant64(uid); o.WriteVariant64(slot); });
	}

	// v64 commander, v64 item, v64 slot: the item goes back to the bag for its ItemManagement removal price.
	[On(PacketCommandID.PCCOMMAND_CG_UNEQUIPITEM_BIN)]
	static void Unequip(Session s, Request r)
	{
		long cmd = r.In.ReadVarint64(), uid = r.In.ReadVarint64();
		(JsonNode item, JsonNode commander) = Locate(s, uid);
		if (commander == null || (long)commander["id"] != cmd || !Shop.Pay(s, 20, Table("ItemManagement", "ITEM_MNG_REMOVE_PRICE", Management(item))))
		{
			Refuse(s, "Unequip refused: not worn by this commander or not enough silver");
			return;
		}
		long slot = Var(item, Slot);
		TakeOff(s, commander, item);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_UNEQUIPITEM_BIN_VAR2, o => { o.WriteVariant64(cmd); o.WriteVariant64(uid); o.WriteVariant64(slot); });
	}

	// No body: the bag gets SlotUnit more slots (user var 10005) for SlotPrice gold.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_EXPENDITEMSLOT)]
	static void ExtendBag(Session s, Request r)
	{
		if (!PayGold(s, SlotPrice))
		{
			Refuse(s, "Not enough gold");
			return;
		}
		AddUser(s, (BagSlots, SlotUnit));
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_EXPENDITEMSLOT);
	}

	// v64 commander, v64 slot: the commander's open jewel slots (var 182) grow by one for the gold the
	// client asks (JewelSlotPrice times the commander's CMD_MIN_GRADE); result 1, or 0 when refused.
	[On(628)]
	static void ExtendJewelSlot(Session s, Request r)
	{
		long cmd = r.In.ReadVarint64(), slot = r.In.ReadVarint64();
		JsonNode commander = Find(s, "commanders", cmd);
		bool ok = commander != null && PayGold(s, JewelSlotPrice * Table("Commander", "CMD_MIN_GRADE", Var(commander, 103)));
		if (ok)
		{
			Set(commander, 182, Var(commander, 182) + 1);
			s.SendNationRecord(CommanderVariable.COMMANDER_EID, commander);
		}
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_EXTEND_JEWELSLOT_PAR3, o => { o.WriteVariant64(cmd); o.WriteVariant64(slot); o.WriteVariant64(ok ? 1 : 0); });
	}

	// (v64 commander,) v64 item: the reinforce level (var 6) rises by one for the ItemManagement silver and
	// materials (ITEM_MNG_IMP_REQ_*); result 1, or 0 when they are short or the item is at the top level.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_IMPROVE_ITEM_BIN)]
	[On(PacketCommandID.PCCOMMAND_CG_REQ_IMPROVE_ITEMINCMD_BIN)]
	static void Improve(Session s, Request r)
	{
		if (r.Id == (long)PacketCommandID.PCCOMMAND_CG_REQ_IMPROVE_ITEMINCMD_BIN)
			r.In.ReadVarint64();
		long uid = r.In.ReadVarint64();
		(JsonNode item, JsonNode commander) = Locate(s, uid);
		long tid = Var(item, Tid), mng = IsJewel(tid) ? tid * 10 : Management(item);
		bool ok = item != null && (IsJewel(tid) ? IsJewel(tid + 1) : Var(item, Level) < 10)
			&& Pay(s, mng, "ITEM_MNG_IMP_REQ_", Table("ItemManagement", "ITEM_MNG_IMP_REQ_SILVER", mng));
		if (ok)
		{
			// A jewel's level is part of its tid; other items keep it in var 6.
			if (IsJewel(tid))
				Set(item, Tid, tid + 1);
			else
				Set(item, Level, Var(item, Level) + 1);
			SendItem(s, item, commander);
		}
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_RES_IMPROVE_ITEM_BIN_1, o => { o.WriteVariant64(uid); o.WriteVariant64(ok ? 1 : 0); });
	}

	// (v64 commander,) v64 item, v32 option: the item becomes the Item row one grade up for
	// the ItemManagement silver and materials (ITEM_MNG_ENH_REQ_*); uid 0 when refused.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_ENHANCE_ITEM_BIN)]
	[On(PacketCommandID.PCCOMMAND_CG_REQ_ENHANCE_ITEMINCMD_BIN)]
	static void Promote(Session s, Request r)
	{
		if (r.Id == (long)PacketCommandID.PCCOMMAND_CG_REQ_ENHANCE_ITEMINCMD_BIN)
			r.In.ReadVarint64();
		long uid = r.In.ReadVarint64();
		(JsonNode item, JsonNode commander) = Locate(s, uid);
		long mng = Management(item), next = Sibling(Var(item, Tid), "ITEM_GRADE", Table("Item", "ITEM_GRADE", Var(item, Tid)) + 1);
		bool ok = item != null && next > 0 && Pay(s, mng, "ITEM_MNG_ENH_REQ_", Table("ItemManagement", "ITEM_MNG_ENH_REQ_SILVER", mng));
		if (ok)
		{
			Set(item, Tid, next);
			Set(item, Level, 0);
			SendItem(s, item, commander);
		}
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_RES_ENHANCE_ITEM_BIN_1, o => o.WriteVariant64(ok ? uid : 0));
		if (!ok)
			Refuse(s, "The item cannot be promoted");
	}

	// (v64 commander,) v64 item: enchant: the item becomes the Item row of the next rarity up for the
	// ItemManagement silver and materials (ITEM_MNG_SMT_REQ_*); uid 0 when refused.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_SMT_ITEM_BIN)]
	[On(PacketCommandID.PCCOMMAND_CG_REQ_SMT_ITEMINCMD_BIN)]
	static void Enchant(Session s, Request r)
	{
		if (r.Id == (long)PacketCommandID.PCCOMMAND_CG_REQ_SMT_ITEMINCMD_BIN)
			r.In.ReadVarint64();
		long uid = r.In.ReadVarint64();
		(JsonNode item, JsonNode commander) = Locate(s, uid);
		long tid = Var(item, Tid), mng = IsJewel(tid) ? tid * 10 : Management(item), rarity = Table("Item", "ITEM_RARITY", tid);
		long next = Shop.Keys("Item").Where(t => Table("Item", "ITEM_RARITY", t) > rarity && Sibling(t, "ITEM_RARITY", rarity) == tid)
			.OrderBy(t => Table("Item", "ITEM_RARITY", t)).FirstOrDefault();
		bool ok = item != null && next > 0 && Pay(s, mng, "ITEM_MNG_SMT_REQ_", Table("ItemManagement", "ITEM_MNG_SMT_REQ_SILVER", mng));
		if (ok)
		{
			Set(item, Tid, next);
			SendItem(s, item, commander);
		}
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_RES_SMT_ITEM_BIN_1, o => o.WriteVariant64(ok ? uid : 0));
		if (!ok)
			Refuse(s, "The item cannot be enchanted");
	}

	// Item vars of the plus options 1-4: type, then amount (the client's ENUMLIST _FIN_ITEM_PLUS_TYPEn/MOUNTn).
	static readonly int[] s_PlusType = { 7, 9, 17, 19 };

	// (v64 commander,) v64 item, v64 option 1-4, v64 cash type, v64 remodel type: the option becomes the
	// next property of the item's ItemPlusType row (detail type and grade) at its maximum, for the
	// ItemManagement remodel costs (gold ITEM_MNG_RMD_REQ_GOLD for cash type 1, else silver and materials).
	[On(PacketCommandID.PCCOMMAND_CG_REQ_REMODEL_ITEM_BIN)]
	[On(PacketCommandID.PCCOMMAND_CG_REQ_REMODEL_ITEMINCMD_BIN)]
	static void Remodel(Session s, Request r)
	{
		if (r.Id == (long)PacketCommandID.PCCOMMAND_CG_REQ_REMODEL_ITEMINCMD_BIN)
			r.In.ReadVarint64();
		long uid = r.In.ReadVarint64(), index = r.In.ReadVarint64(), cash = r.In.ReadVarint64();
		(JsonNode item, JsonNode commander) = Locate(s, uid);
		long tid = Var(item, Tid), mng = Management(item), row = long.Parse(Table("Item", "ITEM_DETAIL_TYPE", tid) + "" + Table("Item", "ITEM_GRADE", tid));
		List<int> cols = Enumerable.Range(1, 13).Where(n => Table("ItemPlusType", "ITEM_PTYPE_PROPERTY_" + n, row) > 0).ToList();
		bool ok = item != null && index >= 1 && index <= 4 && cols.Count > 0
			&& (cash == 1 ? PayGold(s, Table("ItemManagement", "ITEM_MNG_RMD_REQ_GOLD", mng)) : Pay(s, mng, "ITEM_MNG_RMD_REQ_", Table("ItemManagement", "ITEM_MNG_RMD_REQ_SILVER", mng)));
		if (ok)
		{
			int var = s_PlusType[index - 1], at = cols.FindIndex(n => Table("ItemPlusType", "ITEM_PTYPE_PROPERTY_" + n, row) == Var(item, var));
			int col = cols[(at + 1) % cols.Count];
			Set(item, var, Table("ItemPlusType", "ITEM_PTYPE_PROPERTY_" + col, row));
			Set(item, var + 1, Table("ItemPlusType", "ITEM_PTYPE_PROPERTY_MAX_" + col, row));
			SendItem(s, item, commander);
		}
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_RES_REMODEL_ITEM_BIN_1, o => o.WriteVariant64(ok ? uid : 0));
		if (!ok)
			Refuse(s, "The item cannot be remodelled");
	}

	// (v64 commander,) v64 target tid, v64 material uid, v64 option: crafting: the material item and the
	// target's Item.ITEM_MNF_REQ_ITEM_n x ITEM_MNF_REQ_ITEM_COUNT_n and ITEM_MNF_REQ_SILVER make a new target
	// item in the bag; its uid comes back (0 when refused).
	[On(PacketCommandID.PCCOMMAND_CG_REQ_MNF_ITEM)]
	[On(PacketCommandID.PCCOMMAND_CG_REQ_MNF_ITEMINCMD_BIN)]
	static void Craft(Session s, Request r)
	{
		if (r.Id == (long)PacketCommandID.PCCOMMAND_CG_REQ_MNF_ITEMINCMD_BIN)
			r.In.ReadVarint64();
		long target = r.In.ReadVarint64(), material = r.In.ReadVarint64(), uid = 0;
		(JsonNode item, JsonNode commander) = Locate(s, material);
		var needs = Enumerable.Range(1, 5).Select(n => (Tid: Table("Item", "ITEM_MNF_REQ_ITEM_" + n, target), Count: Table("Item", "ITEM_MNF_REQ_ITEM_COUNT_" + n, target))).Where(m => m.Tid > 0).ToList();
		long silver = Table("Item", "ITEM_MNF_REQ_SILVER", target);
		if (item != null && Table("Item", "ITEM_MNF_POSSIBLE", target) == 1 && User(s, Silver) >= silver && needs.All(m => Held(s, m.Tid) >= m.Count))
		{
			needs.ForEach(m => Take(s, m.Tid, m.Count));
			Shop.Pay(s, 20, silver);
			Drop(s, item, commander);
			uid = Give(s, target, 1);
		}
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_RES_MNF_ITEM_BIN_1, o => o.WriteVariant64(uid));
		if (uid == 0)
			Refuse(s, "Crafting refused: no such recipe or material, or not enough silver or items");
	}

	// v64 commander, v64 jewel: the jewel becomes the jewel of the next jewel type (s_JewelTypes, in turn) of its
	// grade and rarity for the client's transform price (100 gold); result 1, or 0 when refused.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_CHANGE_JEWEL_PAR2)]
	static void TransformJewel(Session s, Request r)
	{
		long cmd = r.In.ReadVarint64(), uid = r.In.ReadVarint64();
		(JsonNode item, JsonNode commander) = Locate(s, uid);
		long tid = Var(item, Tid), at = Array.IndexOf(s_JewelTypes, Table("Item", "ITEM_TYPE", tid));
		long next = IsJewel(tid) ? Enumerable.Range(1, s_JewelTypes.Length - 1).Select(n => Sibling(tid, "ITEM_TYPE", s_JewelTypes[(at + n) % s_JewelTypes.Length])).FirstOrDefault(t => t > 0) : 0;
		bool ok = next > 0 && PayGold(s, JewelTransformPrice);
		if (ok)
		{
			Set(item, Tid, next);
			SendItem(s, item, commander);
		}
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_CHANGE_JEWEL_PAR3, o => { o.WriteVariant64(cmd); o.WriteVariant64(uid); o.WriteVariant64(ok ? 1 : 0); });
		if (!ok)
			Refuse(s, "Transform refused: no jewel of another type, or not enough gold");
	}
}

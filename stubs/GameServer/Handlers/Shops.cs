// Stand-in for the game server: the store (Billing products), the Nike shop, the spirit shop and the lucky
// temple roulette, answered from the data tables and the player data file. Real-money
// purchases are refused: no receipt can be verified here, so nothing is ever credited for them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using LanvoTra;

// What the shop handlers share: table rows, the player's money and records, rewards.
static class Shop
{
	static readonly Dictionary<string, Dictionary<string, Dictionary<string, string>>> s_Tables = new Dictionary<string, Dictionary<string, Dictionary<string, string>>>();

	// A data table as the client reads it: TAB-separated, header row, key in the first cell, "-" for none.
	public static Dictionary<string, Dictionary<string, string>> Table(string name)
	{
		lock (s_Tables)
		{
			if (s_Tables.TryGetValue(name, out var t))
				return t;
			t = new Dictionary<string, Dictionary<string, string>>();
			string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Served", "Resources", "External", "Etc", "TxtData", name + ".txt"));
			string[] head = lines[0].TrimStart('\uFEFF').Split('\t');
			foreach (string line in lines.Skip(1).Where(l => l.Trim().Length > 0))
			{
				string[] cells = line.TrimEnd('\r').Split('\t');
				t[cells[0]] = head.Zip(cells, (h, c) => (h, c)).Where(p => p.c != "-").ToDictionary(p => p.h, p => p.c);
			}
			return s_Tables[name] = t;
		}
	}

	public static long Int(string table, string column, long key) =>
		Table(table).TryGetValue(key.ToString(), out var row) && row.TryGetValue(column, out string v) && long.TryParse(v, out long n) ? n : 0;
	public static string Str(string table, string column, long key) =>
		Table(table).TryGetValue(key.ToString(), out var row) && row.TryGetValue(column, out string v) ? v : null;
	public static IEnumerable<long> Keys(string table) => Table(table).Keys.Select(long.Parse);

	// Player vars of each money type (Billing.BILL_REQ_CURRENT, MoneyType): 120 is gold and silver check together.
	static readonly Dictionary<long, long[]> s_MoneyVars = new Dictionary<long, long[]>
	{
		[10] = new long[] { 10021 }, [20] = new long[] { 10022 }, [30] = new long[] { 10029 }, [40] = new long[] { 10031 },
		[50] = new long[] { 10024 }, [60] = new long[] { 10028 }, [100] = new long[] { 10020 }, [120] = new long[] { 10020, 10021 }
	};
	public static readonly long[] CashPoint = { 10079 };

	public static long Var(Session s, long v) => (long?)s.Player["vars"][v.ToString()] ?? 0;

	// Stores player vars and sends them as user data.
	public static void SetVars(Session s, params (long Var, long Value)[] vars)
	{
		foreach ((long v, long value) in vars)
			s.Player["vars"][v.ToString()] = value;
		s.SendCategory((UserVariable.USER_EID, s.Aid), (UserVariable.USER_EID, s.Aid), vars);
	}

	public static long Money(Session s, long type) => s_MoneyVars.TryGetValue(type, out long[] vars) ? vars.Sum(v => Var(s, v)) : 0;

	// Takes price from the money type's vars in order; false (and nothing taken) when there is not enough.
	public static bool Pay(Session s, long type, long price) => s_MoneyVars.TryGetValue(type, out long[] vars) ? Pay(s, vars, price) : price <= 0;

	public static bool Pay(Session s, long[] vars, long price)
	{
		if (price <= 0)
			return true;
		if (vars.Sum(v => Var(s, v)) < price)
			return false;
		List<(long, long)> changed = new List<(long, long)>();
		foreach (long v in vars)
		{
			long take = Math.Min(price, Var(s, v));
			price -= take;
			changed.Add((v, Var(s, v) - take));
		}
		SetVars(s, changed.ToArray());
		return true;
	}

	public static JsonArray Records(Session s, string key)
	{
		JsonObject nation = (JsonObject)s.Player["nation"];
		if (nation[key] == null)
			nation[key] = new JsonArray();
		return (JsonArray)nation[key];
	}

	public static JsonObject Record(Session s, string key, long id) => (JsonObject)Records(s, key).FirstOrDefault(r => (long)r["id"] == id);

	// Sets vars of the record id (made when missing) and sends the record.
	public static JsonObject Put(Session s, string key, int eid, long id, params (long Var, long Value)[] vars)
	{
		JsonObject r = Record(s, key, id);
		if (r == null)
			Records(s, key).Add(r = new JsonObject { ["id"] = id, ["vars"] = new JsonObject() });
		foreach ((long v, long value) in vars)
			r["vars"][v.ToString()] = value;
		s.SendNationRecord(eid, r);
		return r;
	}

	public static long NewId(Session s, string key) => Records(s, key).Select(r => (long)r["id"]).DefaultIfEmpty(0).Max() + 1;

	// Items: var 3 the TID, var 11 the amount.
	public static JsonObject Item(Session s, long tid) => (JsonObject)Records(s, "items").FirstOrDefault(r => (long?)r["vars"]["3"] == tid);

	// A reward of the tables' kinds (1 commander, 2 item, 3 money); returns the new commander or item ids. A new
	// commander has the data file's "newCommander" vars and, from the Commander table, its grade (114), skills
	// (127, 128 and the passive 126), strength (106, 111), will (107, 112) and intellect (108, 113); the exp its
	// first level needs (118) from the Exp table.
	public static List<long> Give(Session s, long kind, long tid, long count)
	{
		List<long> ids = new List<long>();
		if (kind == 1)
			for (long i = 0; i < Math.Max(1, count); i++)
			{
				Guide.Collect(s, tid);
				long id = NewId(s, "commanders"), grade = Int("Commander", "CMD_GRADE", tid);
				long str = Int("Commander", "CMD_STR", tid), wil = Int("Commander", "CMD_WIL", tid), intellect = Int("Commander", "CMD_INT", tid);
				Put(s, "commanders", CommanderVariable.COMMANDER_EID, id, Session.Vars(s.Server.Data["newCommander"]).Concat(new (long, long)[]
				{
					(103, tid), (114, grade), (127, Int("Commander", "CMD_GET_SKILL_1", tid)), (128, Int("Commander", "CMD_GET_SKILL_2", tid)),
					(126, Int("Commander", "CMD_TPSK_SP", tid)), (106, str), (111, str), (107, wil), (112, wil),
					(108, intellect), (113, intellect), (118, Int("Exp", "EXP_REQ_" + grade, 1)), (120, 0)
				}).ToArray());
				ids.Add(id);
			}
		else if (kind == 2 && tid > 0)
		{
			JsonObject item = Item(s, tid);
			long id = item != null ? (long)item["id"] : NewId(s, "items");
			Put(s, "items", ItemVariable.EID, id, (3, tid), (11, ((long?)item?["vars"]["11"] ?? 0) + Math.Max(1, count)));
			ids.Add(id);
		}
		else if (kind == 3 && s_MoneyVars.TryGetValue(tid, out long[] vars))
			SetVars(s, (vars[0], Var(s, vars[0]) + count));
		return ids;
	}

	// A time as the client reads it (CSUtils.GetConvertedDateTimeFromLong): ticks 1600 years back.
	public static long Time(DateTime t) => t.AddYears(-1600).Ticks;

	// Billing row of a product id.
	public static long BillingTID(string productId) =>
		Table("Billing").Where(r => r.Value.TryGetValue("BILL_PRODUCT_ID", out string p) && p == productId).Select(r => long.Parse(r.Key)).FirstOrDefault();
}

static class Shops
{
	// Store types sold for real money (Billing.BILL_SHOP_TYPE), cash points (11).
	static readonly long[] s_PaidShopTypes = { 1, 6 };

	// Real money: the stand-in cannot verify a store receipt, so every purchase start is refused.
	// v64 store type, ascii product id -> v64 result (0 refused), ascii product id, ascii payload.
	[On(PacketCommandID.PCCOMMAND_CG_CASH_PURCHASE_START_REQ_BIN)]
	static void CashPurchaseStart(Session s, Request r)
	{
		r.In.ReadVarint64();
		string productId = r.In.ReadAsciiString();
		Console.WriteLine(s + " purchase of " + productId + " refused: no store receipt can be verified");
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_CASH_PURCHASE_START_ACK_BIN_VAR3, o => { o.WriteVariant64(0); o.WriteASCIIString(productId); o.WriteASCIIString(""); });
	}

	[On(PacketCommandID.PCCOMMAND_CG_CASH_CONSUME_START_REQ_BIN)]
	static void CashConsumeStart(Session s, Request r)
	{
		r.In.ReadVarint64();
		string productId = r.In.ReadAsciiString();
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_CASH_CONSUME_START_ACK_BIN_VAR3, o => { o.WriteVariant64(0); o.WriteASCIIString(productId); o.WriteASCIIString(""); });
	}

	// v64 store type, ascii receipt, ascii transaction -> ascii product, ascii order, v64 result 0: nothing credited.
	[On(PacketCommandID.PCCOMMAND_CG_CASH_RECHARGE_REQ_BIN)]
	static void CashRecharge(Session s, Request r) =>
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_CASH_RECHARGE_ACK_BIN_VAR3, o => { o.WriteASCIIString(""); o.WriteASCIIString(""); o.WriteVariant64(0); });

	// ascii product id: a Billing product paid with game money, cash points or an item. It gives the row's
	// BILL_ITEM_TYPE/ITEM/COUNT_n (-> GC_ACK_BUYITEM {v64 billing TID, v64 1 done / 0 refused}), or for return
	// process type 2 draws from ItemSummon (-> GC_ACK_ITEMSUMMON {v64 count, v64 item TIDs}).
	[On(PacketCommandID.PCCOMMAND_CG_REQUEST_BUY_ITEM_BIN)]
	static void BuyItem(Session s, Request r)
	{
		long tid = Shop.BillingTID(r.In.ReadAsciiString());
		long shopType = Shop.Int("Billing", "BILL_SHOP_TYPE", tid), restrict = Shop.Int("Billing", "BILL_RESTRICT_TYPE", tid);
		long bought = (long?)Shop.Record(s, "billingLogs", tid)?["vars"]["10604"] ?? 0, max = Shop.Int("Billing", "BILL_MAX_COUNT", tid);
		long price = Shop.Int("Billing", "BILL_PRICE", tid) + (restrict > 0 ? bought * Shop.Int("Billing", "BILL_PRICE_ACCVAL", tid) : 0);
		long current = Shop.Int("Billing", "BILL_REQ_CURRENT", tid);
		bool ok = tid > 0 && !s_PaidShopTypes.Contains(shopType) && !(restrict > 0 && max > 0 && bought >= max);
		ok = ok && (Shop.Int("Billing", "BILL_REQ_TYPE", tid) == 2 ? Items.Take(s, current, price)
			: shopType == 11 ? Shop.Pay(s, Shop.CashPoint, price) : Shop.Pay(s, current, price));
		if (!ok)
		{
			s.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_BUYITEM_BIN_VAR2, o => { o.WriteVariant64(tid); o.WriteVariant64(0); });
			return;
		}
		if (restrict > 0)
			Shop.Put(s, "billingLogs", PacketCommandVariables.c_Catagorie_buiditemlog_EID, tid, (10604, bought + 1));
		if (Shop.Int("Billing", "BILL_RETURN_PROCESSTYPE", tid) == 2)
		{
			List<long> items = Summon.DrawItems(s, Shop.Int("Billing", "BILL_RETURN_PROCESSTYPE_VAL", tid), Math.Max(1, Shop.Int("Billing", "BILL_ITEM_COUNT_1", tid)));
			s.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_ITEMSUMMON_BIN_VAR, o => { o.WriteVariant64(items.Count); items.ForEach(o.WriteVariant64); });
			return;
		}
		for (int n = 1; n <= 11; n++)
			Shop.Give(s, Shop.Int("Billing", "BILL_ITEM_TYPE_" + n, tid), Shop.Int("Billing", "BILL_ITEM_" + n, tid), Shop.Int("Billing", "BILL_ITEM_COUNT_" + n, tid));
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_BUYITEM_BIN_VAR2, o => { o.WriteVariant64(tid); o.WriteVariant64(1); });
	}

	// Nike shop: slot records (var 1604 kind 1 item / 2 money / 3 commander, 1605 what, 1606 price, 1607 amount,
	// 1608 money type, 1609 discount, 1610 bought); player var 10128 is the first locked slot.
	static IEnumerable<JsonObject> OpenSlots(Session s, string key, long frontierVar) =>
		Shop.Records(s, key).Cast<JsonObject>().Where(x => (long)x["id"] < Shop.Var(s, frontierVar)).OrderBy(x => (long)x["id"]);

	// A reward of a shop slot record: kind (NikeShopItemType 1 item, 2 money, 3 commander), what, amount.
	static void GiveSlot(Session s, JsonNode vars, string kind, string what, string amount)
	{
		long k = (long?)vars[kind] ?? 0;
		Shop.Give(s, k == 1 ? 2 : k == 2 ? 3 : k == 3 ? 1 : 0, (long?)vars[what] ?? 0, (long?)vars[amount] ?? 1);
	}

	[On(PacketCommandID.PCCOMMAND_CG_SALE_ITEM)]
	static void NikeList(Session s, Request r)
	{
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_NIKESHOPLIST_INIT_BIN_VAR0);
		foreach (JsonObject slot in OpenSlots(s, "nikeShop", 10128))
			s.SendNationRecord(CSNikeShopItemVariable.EID, slot);
		Shop.SetVars(s, (10125, Shop.Var(s, 10125)), (10128, Shop.Var(s, 10128)));
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_OPEN_NIKESHOPLIST_BIN_VAR0);
	}

	// v64 slot: the first locked slot opens for NikeShop row slot + 1 (NS_MONEY_TYPE, NS_PRICE).
	[On(PacketCommandID.PCCOMMAND_CG_SALE_ITEM_SLOT_UNLOCK)]
	static void NikeUnlock(Session s, Request r)
	{
		long slot = r.In.ReadVarint64();
		if (slot != Shop.Var(s, 10128) || Shop.Int("NikeShop", "NS_PRICE", slot + 1) <= 0
			|| !Shop.Pay(s, Shop.Int("NikeShop", "NS_MONEY_TYPE", slot + 1), Shop.Int("NikeShop", "NS_PRICE", slot + 1)))
		{
			Items.Refuse(s, "The Nike shop slot " + slot + " cannot be opened");
			return;
		}
		Shop.SetVars(s, (10128, slot + 1));
		if (Shop.Record(s, "nikeShop", slot) is JsonObject rec)
			s.SendNationRecord(CSNikeShopItemVariable.EID, rec);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_UPDATE_NIKESHOPLIST_BIN_VAR0);
	}

	// v64 slot (the item, commander and money popups each send their own id): pays 1606 of money type 1608.
	[On(PacketCommandID.SP_GC_NIKE_STORE_PURCHASE_REQ)]
	[On(PacketCommandID.CMD_SHOP_PURCHASE)]
	[On(PacketCommandID.CG_PROD_PRODUCTDATA_ITEM_REQ)]
	[On(PacketCommandID.CMD_REQ_NIKESHOP_BUY)]
	static void NikeBuy(Session s, Request r)
	{
		long slot = r.In.ReadVarint64();
		JsonObject rec = OpenSlots(s, "nikeShop", 10128).FirstOrDefault(x => (long)x["id"] == slot);
		JsonNode v = rec?["vars"];
		if (v == null || (long?)v["1610"] == 1 || !Shop.Pay(s, (long?)v["1608"] ?? 0, (long?)v["1606"] ?? 0))
		{
			s.SendSerial(PacketCommandID.PCCOMMAND_GC_BUY_FAIL_NIKESHOP_BIN_VAR1, o => o.WriteVariant64(slot));
			return;
		}
		GiveSlot(s, v, "1604", "1605", "1607");
		Shop.Put(s, "nikeShop", CSNikeShopItemVariable.EID, slot, (1610, 1));
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_BUY_SUCCESS_NIKESHOP_BIN_VAR1, o => o.WriteVariant64(slot));
	}

	// Restock for 30 gold (the same products again) or a new order of the products for 50.
	[On(PacketCommandID.CMD_REQ_NIKESHOP_RENEWAL)]
	[On(PacketCommandID.CMD_REQ_NIKESHOP_RENEWAL_RANDOM)]
	static void NikeRenew(Session s, Request r)
	{
		bool reorder = r.Id == (int)PacketCommandID.CMD_REQ_NIKESHOP_RENEWAL_RANDOM;
		if (!Shop.Pay(s, 120, reorder ? 50 : 30))
		{
			Items.Refuse(s, "Not enough gold to renew the Nike shop");
			return;
		}
		List<JsonObject> slots = OpenSlots(s, "nikeShop", 10128).ToList();
		List<JsonNode> vars = slots.Select(x => x["vars"].DeepClone()).ToList();
		for (int i = 0; i < slots.Count; i++)
		{
			slots[i]["vars"] = vars[reorder ? (i + 1) % slots.Count : i];
			slots[i]["vars"]["1610"] = 0L;
			s.SendNationRecord(CSNikeShopItemVariable.EID, slots[i]);
		}
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_UPDATE_NIKESHOPLIST_BIN_VAR0);
	}

	// Spirit shop: slot records (var 1754 item, 1756 bought, 1757 silver price); player var 10127 is the first
	// locked slot.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_SPIRITLIST)]
	static void SpiritList(Session s, Request r)
	{
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_LUCYBUYPACKAGE_INIT_BIN_VAR0);
		foreach (JsonObject slot in OpenSlots(s, "spiritShop", 10127))
			s.SendNationRecord(PacketCommandVariables.c_Catagorie_spiritshop_EID, slot);
		Shop.SetVars(s, (10126, Shop.Var(s, 10126)), (10127, Shop.Var(s, 10127)));
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_OPEN_LUCYBUYPACKAGE_BIN_VAR0);
	}

	// v64 slot -> GC_LUCY_BUY_SUCCESS {v64 slot} or GC_LUCY_BUY_FAIL {v64 1 no such offer, 2 bought, 3 silver}.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_BUYSPIRIT)]
	static void SpiritBuy(Session s, Request r)
	{
		long slot = r.In.ReadVarint64();
		JsonNode v = OpenSlots(s, "spiritShop", 10127).FirstOrDefault(x => (long)x["id"] == slot)?["vars"];
		long error = v == null ? 1 : (long?)v["1756"] == 1 ? 2 : !Shop.Pay(s, 20, (long?)v["1757"] ?? 0) ? 3 : 0;
		if (error != 0)
		{
			s.SendSerial(PacketCommandID.PCCOMMAND_GC_LUCY_BUY_FAIL_BIN_VAR1, o => o.WriteVariant64(error));
			return;
		}
		Shop.Give(s, 2, (long)v["1754"], 1);
		Shop.Put(s, "spiritShop", PacketCommandVariables.c_Catagorie_spiritshop_EID, slot, (1756, 1));
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_LUCY_BUY_SUCCESS_BIN_VAR1, o => o.WriteVariant64(slot));
	}

	// v64 slot: the first locked slot opens for SpiritShop row slot + 1 (SS_MONEY_TYPE, SS_PRICE).
	[On(PacketCommandID.PCCOMMAND_CG_REQ_OPENSPIRIT)]
	static void SpiritUnlock(Session s, Request r)
	{
		long slot = r.In.ReadVarint64();
		if (slot != Shop.Var(s, 10127) || !Shop.Pay(s, Shop.Int("SpiritShop", "SS_MONEY_TYPE", slot + 1), Shop.Int("SpiritShop", "SS_PRICE", slot + 1)))
		{
			Items.Refuse(s, "The spirit shop slot " + slot + " cannot be opened");
			return;
		}
		Shop.SetVars(s, (10127, slot + 1));
		if (Shop.Record(s, "spiritShop", slot) is JsonObject rec)
			s.SendNationRecord(PacketCommandVariables.c_Catagorie_spiritshop_EID, rec);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_OPEN_LUCYBUYPACKAGE_BIN_VAR0);
	}

	// Restock for 100 gold: every open offer can be bought again.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_FORCESPIRITLIST)]
	static void SpiritRenew(Session s, Request r)
	{
		if (!Shop.Pay(s, 120, 100))
		{
			Items.Refuse(s, "Not enough gold to renew the spirit shop");
			return;
		}
		foreach (JsonObject slot in OpenSlots(s, "spiritShop", 10127).ToList())
			Shop.Put(s, "spiritShop", PacketCommandVariables.c_Catagorie_spiritshop_EID, (long)slot["id"], (1756, 0));
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_LUCYBUYPACKAGE_UPDATE_COMPLETE_BIN_VAR0);
	}

	// Lucky temple roulette: slot records 0..N-1 (var 1704 kind as in the Nike shop, 1705 what, 1706 amount) for
	// the LuckyTempleSlot rows 1..N; player var 10130 is the time of the next free spin, a spin otherwise costs
	// 50 gold. The slot is drawn by L_SLOT_RATIO and paid out when the client has shown it.
	const long LuckyFreeVar = 10130;

	[On(PacketCommandID.PCCOMMAND_CG_REQ_LUCKYTEMPLE)]
	static void LuckyList(Session s, Request r)
	{
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_CORPSFORT_INFO_INIT_BIN_VAR0);
		foreach (JsonObject slot in Shop.Records(s, "luckyTemple").Cast<JsonObject>())
			s.SendNationRecord(CSLuckyTempleItemVariable.EID, slot);
		Shop.SetVars(s, (10129, Shop.Var(s, 10129)), (LuckyFreeVar, Shop.Var(s, LuckyFreeVar)));
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_CORPSFORT_OPEN_BIN_VAR0);
	}

	[On(PacketCommandID.PCCOMMAND_CG_REQ_LUCKYTEMPLE_RESULT)]
	static void LuckySpin(Session s, Request r)
	{
		DateTime now = DateTime.Now;
		bool free = Shop.Var(s, LuckyFreeVar) <= Shop.Time(now);
		if (!(free || Shop.Pay(s, 120, 50)))
		{
			s.SendSerial(PacketCommandID.PCCOMMAND_GC_CORPSFORT_FAIL_BIN_VAR1, o => o.WriteVariant64(1));
			return;
		}
		if (free)
			Shop.SetVars(s, (LuckyFreeVar, Shop.Time(now.AddDays(1))));
		long slot = Summon.Pick(Shop.Keys("LuckyTempleSlot").Select(k => (k, Shop.Int("LuckyTempleSlot", "L_SLOT_RATIO", k)))) - 1;
		s.Player["luckySpin"] = slot;
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_CORPSFORT_PROCESS_BIN_VAR1, o => o.WriteVariant64(slot));
	}

	// v64 slot the wheel stopped at: pays out the drawn slot.
	[On(PacketCommandID.PCCOMMAND_CG_LUCKYTEMPLE_ANI_COMPLETE)]
	static void LuckyReward(Session s, Request r)
	{
		long slot = r.In.ReadVarint64();
		JsonNode v = (long?)s.Player["luckySpin"] == slot ? Shop.Record(s, "luckyTemple", slot)?["vars"] : null;
		s.Player.Remove("luckySpin");
		if (v == null)
		{
			s.SendSerial(PacketCommandID.PCCOMMAND_GC_CORPSFORT_FAIL_BIN_VAR1, o => o.WriteVariant64(slot));
			return;
		}
		GiveSlot(s, v, "1704", "1705", "1706");
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_CORPSFORT_REWARD_COMPLETE_BIN_VAR0);
	}
}

// Stand-in for the game's servers: the town's silver store (stock, harvest) and the user tech (learn a tier,
// reset), from the player's buildings, user vars and player buffs ("playerBufs") and the tables
// BuildingBasic (row 1001) and StipendTech.
using System;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using LanvoTra;

static class Town
{
	// User vars: level (tech points in all), tech points left. Building vars: tid, last production time.
	const int Level = 10030, PointsLeft = 10037, BuildingTid = 603, LastProd = 607;
	const long SilverStore = 8001, StoreRow = 1001;

	static JsonNode Store(Session s) => Items.Kind(s, "buildings").FirstOrDefault(b => Items.Var(b, BuildingTid) == SilverStore);

	// Silver made since the last harvest: (PAR3 + PAR4 x level) a second, up to PAR5 + PAR6 x level.
	static long Stock(Session s, JsonNode store)
	{
		long level = Items.User(s, Level);
		double perSecond = Table("BLD_SPE_PAR3") + Table("BLD_SPE_PAR4") * level;
		double seconds = (DateTime.Now - new DateTime(Items.Var(store, LastProd)).AddYears(1600)).TotalSeconds;
		return (long)Math.Min(Math.Max(0, seconds) * perSecond, Table("BLD_SPE_PAR5") + Table("BLD_SPE_PAR6") * level);
	}

	static double Table(string column) => double.TryParse(Shop.Str("BuildingBasic", column, StoreRow), NumberStyles.Float, CultureInfo.InvariantCulture, out double v) ? v : 0;

	// No body: the stock now.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_COLLECTION_INFO_SILVER_VAR0)]
	static void StockInfo(Session s, Request r)
	{
		JsonNode store = Store(s);
		s.SendSerial(PacketCommandID.PCOMMAND_GC_ACK_COLLECTION_SILVER_INFO_VAR2, o => o.WriteVariant64(store == null ? 0 : Stock(s, store)));
	}

	// v64 building tid: the stock goes to the player's silver and production starts again now.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_HARVEST_BIN)]
	static void Harvest(Session s, Request r)
	{
		JsonNode store = Store(s);
		if (r.In.ReadVarint64() != SilverStore || store == null)
		{
			Items.Refuse(s, "No silver store to harvest");
			return;
		}
		long silver = Stock(s, store);
		Items.AddUser(s, (Items.Silver, silver));
		Items.Set(store, LastProd, Shop.Time(DateTime.Now));
		s.SendNationRecord(UserBuildingVariable.EID, store);
		s.SendSerial(PacketCommandID.PCOMMAND_GC_HARVEST_BIN_VAR3, o =>
		{
			o.WriteVariant64(20); // MoneyType.SILVER
			o.WriteVariant64(silver);
			o.WriteVariant64(0);
		});
	}

	static JsonArray Bufs(Session s) => Items.Kind(s, "playerBufs");
	static long Buf(long techTid) => Items.Table("StipendTech", "STPDT_PBUF", techTid);

	static void DropBuf(Session s, long buf)
	{
		JsonNode b = Bufs(s).FirstOrDefault(x => (long)x["id"] == buf);
		if (b == null)
			return;
		Bufs(s).Remove(b);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_DELETE_PLAYER_BIN_VAR1, o => o.WriteVariant32((int)buf));
	}

	// v32 tier owned now (or its group), v32 next tier: a point and the tier's silver buy it; its player
	// buff replaces the old tier's.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_UPGRADE_STIPENDSKILLAMT)]
	static void Learn(Session s, Request r)
	{
		long cur = r.In.ReadVarint32(), next = r.In.ReadVarint32(), silver = Items.Table("StipendTech", "STPDT_REQ_SILVER", next);
		if (Buf(next) <= 0 || Items.User(s, PointsLeft) <= 0 || Items.User(s, Items.Silver) < silver)
		{
			Items.Refuse(s, Buf(next) <= 0 ? "No such tech" : "Not enough tech points or silver");
			return;
		}
		if (Buf(cur) > 0)
			DropBuf(s, Buf(cur));
		JsonNode b = new JsonObject { ["id"] = Buf(next), ["vars"] = new JsonObject { [PlayerBufVariable.EID.ToString()] = Buf(next) } };
		Bufs(s).Add(b);
		s.SendNationRecord(PlayerBufVariable.EID, b);
		Items.AddUser(s, (Items.Silver, -silver), (PointsLeft, -1));
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_UPGRADED_STISKILL_BIN_VAR1, o => o.WriteVariant32((int)next));
	}

	// No body (PktID.REQ_STIPEND_TECH): for BuildingBasic 1001's BLD_SPE_PAR2 gold every tech buff goes and
	// all points come back.
	[On(0)]
	static void Reset(Session s, Request r)
	{
		long price = (long)Table("BLD_SPE_PAR2");
		if (Items.User(s, Items.Gold) + Items.User(s, Items.Gold + 1) < price)
		{
			Items.Refuse(s, "Not enough gold");
			return;
		}
		long fromGold = Math.Min(price, Items.User(s, Items.Gold));
		foreach (long buf in Shop.Keys("StipendTech").Select(Buf).Where(b => b > 0).Distinct().ToList())
			DropBuf(s, buf);
		Items.AddUser(s, (Items.Gold, -fromGold), (Items.Gold + 1, fromGold - price), (PointsLeft, Items.User(s, Level) - Items.User(s, PointsLeft)));
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_UPGRADED_STISKILL_BIN_VAR1, o => o.WriteVariant32(0));
	}
}

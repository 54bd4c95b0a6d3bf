// Stand-in for the game server: commander and equipment summons, summon mileage and the tavern, answered
// from the data tables (ChampSummon, ChampSummonList, Commander, ItemSummon, Item) and the player data file.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using LanvoTra;

static class Summon
{
	static readonly Random s_Random = new Random();
	const long MileageVar = 10046, MileageMax = 10000;

	// One of the keys, drawn by the weights (rates out of 10000 in the tables); 0 when none has a weight.
	public static long Pick(IEnumerable<(long Key, long Weight)> choices)
	{
		var list = choices.Where(c => c.Weight > 0).ToList();
		long roll = s_Random.NextInt64(Math.Max(1, list.Sum(c => c.Weight)));
		foreach ((long key, long weight) in list)
			if ((roll -= weight) < 0)
				return key;
		return 0;
	}

	// A commander TID of a summon row: from its special list at CHAMP_SUMMON_SPECIAL_RATE, else by the star
	// rates CHAMP_SUMMON_RATE_1..7 among the Commander rows of that grade.
	static long DrawCommander(long tid)
	{
		long special = Shop.Int("ChampSummon", "CHAMP_SUMMON_SPECIAL_ID", tid);
		if (special > 0 && s_Random.NextInt64(10000) < Shop.Int("ChampSummon", "CHAMP_SUMMON_SPECIAL_RATE", tid))
			return Pick(Enumerable.Range(1, 30).Select(n => (Shop.Int("ChampSummonList", "CHAMP_SL_LIST_" + n, special), Shop.Int("ChampSummonList", "CHAMP_SL_RATE_" + n, special))));
		long star = Pick(Enumerable.Range(1, 7).Select(n => ((long)n, Shop.Int("ChampSummon", "CHAMP_SUMMON_RATE_" + n, tid))));
		long[] cmds = Shop.Keys("Commander").Where(k => Shop.Int("Commander", "CMD_GRADE", k) == star).ToArray();
		return cmds.Length > 0 ? cmds[s_Random.Next(cmds.Length)] : Shop.Keys("Commander").First();
	}

	// Equipment of an ItemSummon row, one new item per draw: grade by ITEM_SUMMON_GRADE_RATE_n, type by
	// ITEM_SUMMON_TYPE_RATE_n among the Item rows (any type when none matches). Returns the item TIDs.
	public static List<long> DrawItems(Session s, long summonId, long count)
	{
		List<long> tids = new List<long>();
		for (long i = 0; i < count; i++)
		{
			long grade = Pick(Enumerable.Range(1, 5).Select(n => ((long)n, Shop.Int("ItemSummon", "ITEM_SUMMON_GRADE_RATE_" + n, summonId))));
			long type = Pick(Enumerable.Range(11, 6).Select(n => ((long)n, Shop.Int("ItemSummon", "ITEM_SUMMON_TYPE_RATE_" + n, summonId))));
			long[] items = Shop.Keys("Item").Where(k => Shop.Int("Item", "ITEM_GRADE", k) == grade).ToArray();
			long[] typed = items.Where(k => Shop.Int("Item", "ITEM_TYPE", k) == type).ToArray();
			items = typed.Length > 0 ? typed : items.Length > 0 ? items : Shop.Keys("Item").ToArray();
			long tid = items[s_Random.Next(items.Length)];
			Shop.Put(s, "items", ItemVariable.EID, Shop.NewId(s, "items"), (3, tid), (11, 1));
			tids.Add(tid);
		}
		return tids;
	}

	// v64 ChampSummon TID. Paid with CHAMP_SUMMON_NEED_AMOUNT of CHAMP_SUMMON_ITEM when the player has them,
	// else CHAMP_SUMMON_MONEY_AMOUNT of CHAMP_SUMMON_MONEY_TYPE (0: the item only). Gives COUNT + BONUS
	// commanders -> {v64 TID, v64 count, v64 commander ids, v64 0 materials}; count 0 when it cannot be paid.
	[On(PacketCommandID.PCCOMMAND_CG_SUMMON_CMD_BIN_VAR1)]
	static void SummonCommanders(Session s, Request r)
	{
		long tid = r.In.ReadVarint64();
		long item = Shop.Int("ChampSummon", "CHAMP_SUMMON_ITEM", tid), need = Shop.Int("ChampSummon", "CHAMP_SUMMON_NEED_AMOUNT", tid);
		long moneyType = Shop.Int("ChampSummon", "CHAMP_SUMMON_MONEY_TYPE", tid);
		bool paid = Shop.Table("ChampSummon").ContainsKey(tid.ToString())
			&& (item > 0 && need > 0 && Items.Held(s, item) >= need ? Items.Take(s, item, need)
				: moneyType != 0 && Shop.Pay(s, moneyType, Shop.Int("ChampSummon", "CHAMP_SUMMON_MONEY_AMOUNT", tid)));
		List<long> ids = new List<long>();
		if (paid)
			for (long i = Shop.Int("ChampSummon", "CHAMP_SUMMON_COUNT", tid) + Shop.Int("ChampSummon", "CHAMP_SUMMON_BONUS", tid); i > 0; i--)
				ids.AddRange(Shop.Give(s, 1, DrawCommander(tid), 1));
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_SUMMON_CMD_ACK_BIN_VAR, o =>
		{
			o.WriteVariant64(tid);
			o.WriteVariant64(ids.Count);
			ids.ForEach(o.WriteVariant64);
			o.WriteVariant64(0);
		});
	}

	// Spends MileageMax of the summon mileage (player var 10046) -> GC_RESULT_VAR1 {v64 1 done, 2 not enough}.
	[On(PacketCommandID.PCCOMMAND_CG_USE_MILEAGE)]
	static void UseMileage(Session s, Request r)
	{
		long mileage = Shop.Var(s, MileageVar);
		if (mileage >= MileageMax)
			Shop.SetVars(s, (MileageVar, mileage - MileageMax));
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_RESULT_VAR1, o => o.WriteVariant64(mileage >= MileageMax ? 1 : 2));
	}

	// The tavern's visitors are the player's commanders with use state (var 120) 1; a visit shows them.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_VISITTAVERN)]
	[On(PacketCommandID.PCCOMMAND_CG_REQ_FORCE_VISITTAVERN)]
	static void VisitTavern(Session s, Request r)
	{
		if (r.Id == (int)PacketCommandID.PCCOMMAND_CG_REQ_FORCE_VISITTAVERN && !Shop.Pay(s, 120, 100))
		{
			Items.Refuse(s, "Not enough gold to call the tavern's visitors again");
			return;
		}
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_REFRESH_TARVERN);
	}

	// v64 commander id of a visitor: hired for 1000 silver a grade (Commander.CMD_GRADE) -> {v64 id}.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_ELEVATE_ONTAVERN_PAR1)]
	static void Recruit(Session s, Request r)
	{
		long id = r.In.ReadVarint64();
		JsonObject cmd = Shop.Record(s, "commanders", id);
		if (cmd == null || (long?)cmd["vars"]["120"] != 1 || !Shop.Pay(s, 20, 1000 * Shop.Int("Commander", "CMD_GRADE", (long)cmd["vars"]["103"])))
		{
			s.SendError("The visitor cannot be hired", id);
			s.SendSerial(PacketCommandID.PCCOMMAND_GC_LOADING_COMPLETE_VAR0);
			return;
		}
		Shop.Put(s, "commanders", CommanderVariable.COMMANDER_EID, id, (120, 0));
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_SUCCESS_RECRUIT_CMD_PAR1, o => o.WriteVariant64(id));
	}

	// One more tavern slot (player var 10007) for 1000 gold at 2 slots, 2000 at 3.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_ADD_TARVERNSLOT)]
	static void AddTavernSlot(Session s, Request r)
	{
		long slots = Shop.Var(s, 10007);
		if (!Shop.Pay(s, 120, slots == 2 ? 1000 : slots == 3 ? 2000 : 0))
		{
			Items.Refuse(s, "Not enough gold for a tavern slot");
			return;
		}
		Shop.SetVars(s, (10007, slots + 1));
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_ADD_TARVERNSLOT);
	}
}

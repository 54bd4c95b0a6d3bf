// Stand-in for the game's servers: tactics (buy with silver or pieces, choose the bag in use, put tactics in
// and out of a bag's slots, use one in battle), from the player's bags ("tactSlots"), bag items and the
// Item table's ITEM_TACTICS_* columns.
using System.Linq;
using System.Text.Json.Nodes;
using LanvoTra;

static class Tactics
{
	// Bag vars: state (1 in use), bag index, the item uids in slots 1-3.
	const int State = 11003, Index = 11004, Slot1 = 11005;

	static JsonNode Bag(Session s, long index) => Items.Kind(s, "tactSlots").FirstOrDefault(b => Items.Var(b, Index) == index);
	static void Refresh(Session s) => s.SendSerial(PacketCommandID.PCCOMMAND_GC_UPDATE_TACTICS_UI_VAR0);

	// v64 tactics tid, v64 amount, v64 pay (0 silver, 1 pieces): paid by the Item row, the tactics go to the bag.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_BATTLE_USING_ITEMSHOP)]
	static void Buy(Session s, Request r)
	{
		long tid = r.In.ReadVarint64(), amount = r.In.ReadVarint64(), pay = r.In.ReadVarint64();
		long piece = Items.Table("Item", "ITEM_TACTICS_PIECE_TYPE", tid);
		long cost = amount * Items.Table("Item", pay == 1 ? "ITEM_TACTICS_PIECE_COUNT" : "ITEM_TACTICS_SILVER", tid);
		bool paid = amount > 0 && cost > 0 && (pay == 1 ? Items.Take(s, piece, cost) : Items.User(s, Items.Silver) >= cost);
		if (paid && pay != 1)
			Items.AddUser(s, (Items.Silver, -cost));
		if (paid)
			Items.Give(s, tid, amount);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_BUY_TACTICSITEM_VAR1, o => o.WriteVariant64(paid ? 1 : 0));
	}

	// v64 bag index: that bag is the one in use.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_BATTLE_USING_ITEM)]
	static void UseBag(Session s, Request r)
	{
		long index = r.In.ReadVarint64();
		if (Bag(s, index) != null)
			foreach (JsonNode b in Items.Kind(s, "tactSlots"))
			{
				Items.Set(b, State, Items.Var(b, Index) == index ? 1 : 0);
				s.SendNationRecord(CSTactSlotVariable.EID, b);
			}
		Refresh(s);
	}

	// v64 bag index, v64 slot (0-2, as CSG45_1.OnDropItem sends both), v64 item uid: the slot is emptied
	// (out) or holds the item (in); the client asks for the refresh after its moves.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_CARRYON_BATTLE_USING_ITEM)]
	[On(PacketCommandID.PCCOMMAND_CG_REQ_EQUIP_BATTLE_USING_ITEM)]
	static void Place(Session s, Request r)
	{
		JsonNode bag = Bag(s, r.In.ReadVarint64());
		long slot = r.In.ReadVarint64(), uid = r.In.ReadVarint64();
		bool put = r.Id == (long)PacketCommandID.PCCOMMAND_CG_REQ_EQUIP_BATTLE_USING_ITEM;
		if (bag == null || slot < 0 || slot > 2 || (put && Items.Find(s, "items", uid) == null))
		{
			s.SendError("No such bag, slot or tactics");
			return;
		}
		Items.Set(bag, Slot1 + (int)slot, put ? uid : 0);
		s.SendNationRecord(CSTactSlotVariable.EID, bag);
	}

	// No body: the screen reads the bags and items it already has.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_REFRESH_BATTLE_USING_ITEM)]
	static void RefreshUI(Session s, Request r) => Refresh(s);

	// A battle's tactic objects (category 14501 = player AID, 14502 = slot): one per filled slot (0-2) of the bag
	// in use, with its item TID (14503), slot (14504), use state (14505), commander used on (14506) and the
	// Item row's ITEM_TACTICS_USE_AE (14507).
	const int TactId = 14501, TactSlot = 14502, TactItem = 14503, TactIndex = 14504, TactUsed = 14505, TactCommander = 14506, TactAE = 14507;

	static JsonNode InUse(Session s) => Items.Kind(s, "tactSlots").FirstOrDefault(b => Items.Var(b, State) == 1);

	static void SendTactic(Session s, long slot, long tid, params (long, long)[] vars) =>
		s.SendCategory((TactId, s.Aid), (TactSlot, slot), new (long, long)[] { (TactSlot, slot), (TactItem, tid), (TactIndex, slot),
			(TactAE, Items.Table("Item", "ITEM_TACTICS_USE_AE", tid)) }.Concat(vars));

	internal static void SendBattle(Session s)
	{
		JsonNode bag = InUse(s);
		for (int slot = 0; slot < 3; slot++)
		{
			JsonNode item = bag == null ? null : Items.Find(s, "items", Items.Var(bag, Slot1 + slot));
			if (item != null)
				SendTactic(s, slot, Items.Var(item, Items.Tid), (TactUsed, 0), (TactCommander, 0));
		}
	}

	// A battle's turn as the client counts it (1 at the start, one more a hit): tactics can be used from turn
	// 5 (the HUD's rule), which GC_CANUSE_TACTICS {v64 player AID} tells the HUD to show.
	internal static void Turn(Session s, long turn)
	{
		if (turn == 5)
			s.SendSerial(PacketCommandID.PCCOMMAND_GC_CANUSE_TACTICS_VAR1, o => o.WriteVariant64(s.Aid));
	}

	// v64 slot (0-2 of the bag in use, as the battle HUD's tactic objects number them), v64 tactics tid, v64
	// target commander: one of those tactics is used up, the slot's object marked used on that commander.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_USE_BATTLE_USING_ITEM)]
	static void Use(Session s, Request r)
	{
		long slot = r.In.ReadVarint64(), tid = r.In.ReadVarint64(), target = r.In.ReadVarint64();
		JsonNode bag = InUse(s);
		JsonNode item = bag == null || slot < 0 || slot > 2 ? null : Items.Find(s, "items", Items.Var(bag, Slot1 + (int)slot));
		bool used = item != null && Items.Var(item, Items.Tid) == tid && Items.Find(s, "commanders", target) != null && Items.Take(s, tid, 1);
		if (used)
			SendTactic(s, slot, tid, (TactUsed, 1), (TactCommander, target));
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_USE_TACTICS_VAR4, o =>
		{
			o.WriteVariant64(used ? 1 : 0);
			o.WriteVariant64(tid);
			o.WriteVariant64(target);
			o.WriteVariant64(slot);
		});
	}
}

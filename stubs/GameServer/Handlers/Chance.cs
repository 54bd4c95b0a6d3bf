// Stand-in for the game's servers: chance assignments (list, register, give up, finish for gold, claim,
// refresh, extend the waiting slots, step rewards), kept in the player's "chances" and the tables Chance
// and ChanceReward.
using System.Linq;
using System.Text.Json.Nodes;
using LanvoTra;

static class Chance
{
	// Chance vars: tid (Chance row), reward (ChanceReward row), state (0 waiting, 1 registered, 2 done),
	// progress. User vars: waiting slots open, chances done, last step reward taken.
	const int Tid = 1955, Reward = 1956, State = 1959, Progress = 1960, Slots = 10144, Done = 10146, Step = 10147;
	const long RefreshItem = 72041;

	static JsonArray All(Session s) => Items.Kind(s, "chances");
	static JsonNode Get(Session s, long uid) => Items.Find(s, "chances", uid);
	static void Send(Session s, JsonNode c) => s.SendNationRecord(CSChanceVariable.EID, c);
	static void Updated(Session s) => s.SendSerial(PacketCommandID.PCCOMMAND_GC_UPDATE_CHANCE_VAR0);
	// No body: every chance, then the screen opens.
	[On(PacketCommandID.PCCOMMAND_CG_REQUEST_BILLING_LIST_0)]
	static void List(Session s, Request r)
	{
		foreach (JsonNode c in All(s))
			Send(s, c);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_OPEN_CHANCE_VAR0);
	}

	// v64 uid, v64 how (1 register, 2 give up, 3 finish now for gold by the Chance row's group).
	[On(PacketCommandID.PCCOMMAND_CG_REQUEST_BILLING_ACCEPT)]
	static void Accept(Session s, Request r)
	{
		long uid = r.In.ReadVarint64(), how = r.In.ReadVarint64();
		JsonNode c = Get(s, uid);
		long state = Items.Var(c, State);
		if (c == null || (how == 1 ? state != 0 || All(s).Count(x => Items.Var(x, State) > 0) >= 5 : state != 1))
		{
			Items.Refuse(s, "The chance cannot be " + (how == 1 ? "registered" : "changed") + " now");
			return;
		}
		if (how == 2)
		{
			All(s).Remove(c);
			s.SendSerial(PacketCommandID.PCCOMMAND_GC_DELETE_CHANCE_VAR1, o => o.WriteVariant64(uid));
		}
		else
		{
			if (how == 3)
			{
				long price = 100 + 50 * Items.Table("Chance", "CHANCE_GROUP", Items.Var(c, Tid));
				if (Items.User(s, Items.Gold) < price)
				{
					Items.Refuse(s, "Not enough gold");
					return;
				}
				Items.AddUser(s, (Items.Gold, -price));
				Items.Set(c, Progress, Items.Table("Chance", "CHANCE_COUNT", Items.Var(c, Tid)));
			}
			// Registered; done at once when its progress already reaches the row's count.
			Items.Set(c, State, Items.Var(c, Progress) >= Items.Table("Chance", "CHANCE_COUNT", Items.Var(c, Tid)) ? 2 : 1);
			Send(s, c);
		}
		Updated(s);
	}

	// v64 uid: a done chance pays its ChanceReward row and leaves.
	[On(PacketCommandID.PCCOMMAND_CG_REQUEST_BILLING_GETREWARD)]
	static void Claim(Session s, Request r)
	{
		long uid = r.In.ReadVarint64();
		JsonNode c = Get(s, uid);
		if (Items.Var(c, State) != 2)
		{
			Items.Refuse(s, "The chance is not done");
			return;
		}
		long reward = Items.Var(c, Reward);
		var given = Missions.Give(s, Enumerable.Range(1, 6).Select(i => (Items.Table("ChanceReward", "CHANCE_REWARD_TYPE" + i, reward),
			Items.Table("ChanceReward", "CHANCE_REWARD_ITEM" + i, reward), Items.Table("ChanceReward", "CHANCE_REWARD_NUM" + i, reward))));
		All(s).Remove(c);
		Items.AddUser(s, (Done, 1));
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_DELETE_CHANCE_VAR1, o => o.WriteVariant64(uid));
		Missions.SendRewards(s, 0, uid, 1, given);
		Updated(s);
	}

	// No body: the next step (30, 60, 90 chances done) is marked taken.
	[On(PacketCommandID.PCCOMMAND_CG_REQUEST_BILLING_CONSOLATION)]
	static void StepReward(Session s, Request r)
	{
		long step = Items.User(s, Step) + 1;
		if (step > 3 || Items.User(s, Done) < 30 * step)
		{
			Items.Refuse(s, "The step reward is not reached");
			return;
		}
		Items.AddUser(s, (Step, 1));
		Updated(s);
	}

	// No body: one more waiting slot, for the gold the client shows (slot 3: 1000, then doubling).
	[On(PacketCommandID.PCCOMMAND_CG_REQUEST_BILLING_EXTEND_SLOT)]
	static void Extend(Session s, Request r)
	{
		long open = Items.User(s, Slots), price = open >= 2 && open < 6 ? 1000L << (int)(open - 2) : 0;
		if (price == 0 || Items.User(s, Items.Gold) < price)
		{
			Items.Refuse(s, price == 0 ? "No slot to open" : "Not enough gold");
			return;
		}
		Items.AddUser(s, (Items.Gold, -price), (Slots, 1));
		Updated(s);
	}

	// v64 type: for one refresh item a waiting slot, the waiting chances make way for the Chance rows after them.
	[On(PacketCommandID.PCCOMMAND_CG_REQUEST_BILLING_REFRESH)]
	static void Refresh(Session s, Request r)
	{
		long open = Items.User(s, Slots);
		long[] rows = Shop.Keys("Chance").ToArray();
		if (rows.Length == 0 || !Items.Take(s, RefreshItem, open))
		{
			Items.Refuse(s, "Not enough refresh items");
			return;
		}
		JsonNode[] waiting = All(s).Where(c => Items.Var(c, State) == 0).ToArray();
		long last = waiting.Select(c => Items.Var(c, Tid)).DefaultIfEmpty(0).Max();
		foreach (JsonNode c in waiting)
		{
			All(s).Remove(c);
			s.SendSerial(PacketCommandID.PCCOMMAND_GC_DELETE_CHANCE_VAR1, o => o.WriteVariant64((long)c["id"]));
		}
		long next = System.Array.FindIndex(rows, k => k > last);
		for (long i = 0; i < open; i++)
		{
			long tid = rows[(next < 0 ? 0 : next + i) % rows.Length];
			JsonNode c = new JsonObject { ["id"] = Items.NextId(s, "chances"), ["vars"] = new JsonObject { [Tid.ToString()] = tid, [Reward.ToString()] = tid, [State.ToString()] = 0L, [Progress.ToString()] = 0L } };
			All(s).Add(c);
			Send(s, c);
		}
		Updated(s);
	}
}

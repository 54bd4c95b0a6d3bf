// Stand-in for the game's servers: claiming a finished mission's reward, from the player's quests (var 807
// the state: 1 in progress, 2 finished, 5 rewarded) and the Mission table's reward columns.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using LanvoTra;

static class Missions
{
	const int State = 807;

	// The user var each money kind (MoneyType) is kept in.
	internal static int MoneyVar(long moneyType) => moneyType switch
	{
		20 => Items.Silver, 100 => Items.Gold, 30 => 10029, 40 => 10031, 50 => 10024, 60 => 10028, _ => 0
	};

	// Gives rewards (type 1 item by tid, 2 money by MoneyType, 3 commander by tid) and returns them as the
	// reward message lists them (1 item uid, 2 money type, 3 commander uid; with the amount).
	internal static List<(long Type, long Id, long Amount)> Give(Session s, IEnumerable<(long Type, long Id, long Amount)> rewards)
	{
		var given = new List<(long, long, long)>();
		foreach ((long type, long id, long amount) in rewards)
			if (type == 1 && id > 0 && amount > 0)
				given.Add((1, Items.Give(s, id, amount), amount));
			else if (type == 2 && MoneyVar(id) > 0 && amount > 0)
			{
				Items.AddUser(s, (MoneyVar(id), amount));
				given.Add((2, id, amount));
			}
			else if (type == 3 && id > 0)
				given.Add((3, Shop.Give(s, 1, id, 1)[0], 1));
		return given;
	}

	// PCOMMAND_GC_REWARD_MI_VAR: where from, count, mission id, 1 for one window (else a message each), the rewards.
	internal static void SendRewards(Session s, long root, long mission, long window, List<(long Type, long Id, long Amount)> given) =>
		s.SendSerial(PacketCommandID.PCOMMAND_GC_REWARD_MI_VAR, o =>
		{
			o.WriteVariant64(root);
			o.WriteVariant64(given.Count);
			o.WriteVariant64(mission);
			o.WriteVariant64(window);
			foreach ((long type, long id, long amount) in given)
			{
				o.WriteVariant64(type);
				o.WriteVariant64(id);
				o.WriteVariant64(amount);
			}
		});

	// v64 mission id, v64 notice option (1 one claim, 0 take all): a finished mission pays its reward and
	// is marked rewarded.
	[On(PacketCommandID.CSG_FINISHQUEST_REQ)]
	static void Finish(Session s, Request r)
	{
		long id = r.In.ReadVarint64(), option = r.In.ReadVarint64();
		JsonNode quest = Items.Find(s, "quests", id);
		if (quest == null || Items.Var(quest, State) != 2)
		{
			Items.Refuse(s, "The mission is not finished");
			return;
		}
		var given = Give(s, new[]
		{
			(1L, Items.Table("Mission", "MISSION_REWARD_ITEM", id), Items.Table("Mission", "MISSION_REWARD_ITEM_COUNT", id)),
			(2L, Items.Table("Mission", "MISSION_REWARD_MONEY_TYPE", id), Items.Table("Mission", "MISSION_REWARD_MONEY_AMOUNT", id)),
			(3L, Items.Table("Mission", "MISSION_REWARD_COMMANDER", id), 1L)
		});
		Items.Set(quest, State, 5);
		s.SendNationRecord(QuestIngVariable.EID, quest);
		SendRewards(s, 0, id, option, given);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_GAINED_QUEST_BIN_VAR1, o => o.WriteVariant64(id));
	}
}

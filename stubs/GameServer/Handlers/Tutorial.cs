// Stand-in for the game's servers: the tutorial and quest dialogs. A quest's start dialog, once read, is
// marked read on the quest (var 812), so the lobby does not show it again.
using System.Text.Json.Nodes;
using LanvoTra;

static class Tutorial
{
	const int Read = 812;

	// v64 quest id: a quest the player holds is marked read and sent again; another is refused.
	[On(PacketCommandID.CMD_QUEST_SETREAD_REQ)]
	static void SetRead(Session s, Request r)
	{
		long id = r.In.ReadVarint64();
		JsonNode quest = Items.Find(s, "quests", id);
		if (quest == null)
		{
			s.SendError("No such quest", id);
			return;
		}
		Items.Set(quest, Read, 1);
		s.SendNationRecord(QuestIngVariable.EID, quest);
	}
}

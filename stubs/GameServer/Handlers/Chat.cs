// Stand-in for the game's servers: chat (channel messages, whispers, commander and item links), answered
// from the player data file (players and "people").
using System;
using System.Linq;
using System.Text.Json.Nodes;
using LanvoTra;

static class Chat
{
	// The client's ChannelNumber.WHISPER and Chatting_ParType (0 plain text, MEMBER a commander, ITEM an item).
	const long WhisperChannel = 999, Text = 0, CommanderLink = 1, ItemLink = 2;
	static JsonNode Player(Session s, long aid) => s.Server.Player(aid) ?? Mail.List(s, "people").FirstOrDefault(p => (long)p["aid"] == aid);
	static JsonArray Kind(JsonNode player, string kind) => (JsonArray)player["nation"]?[kind] ?? new JsonArray();
	static JsonNode Record(JsonNode player, string kind, long id) => Kind(player, kind).FirstOrDefault(r => (long)r["id"] == id);
	static long Tid(JsonNode record, int var) => (long?)record?["vars"]?[var.ToString()] ?? 0;

	// v64 aid, v64 channel, v64 parType, v64 parTID, v64 parUID, v64 before, v64 after, v64 byGM, unicode text, unicode name.
	static void Say(Session s, long channel, long type, long tid, long uid, string text)
	{
		Console.WriteLine(s + " says on channel " + channel + (type == Text ? ": " + text : ": a link to " + tid + "/" + uid));
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_CHAT_BIN_VAR2, o =>
		{
			foreach (long v in new[] { s.Aid, channel, type, tid, uid, 0, 0, 0 })
				o.WriteVariant64(v);
			o.WriteUnicodeString(text);
			o.WriteUnicodeString((string)s.Player["name"]);
		});
	}

	// v64 channel, unicode text: said on the channel (the speaker hears it too).
	[On(PacketCommandID.PCCOMMAND_CG_MESSAGE_CHATTING)]
	static void Message(Session s, Request r)
	{
		long channel = r.In.ReadVarint64();
		Say(s, channel, Text, 0, 0, r.In.ReadUnicodeString());
	}

	// v64 channel, v64 kind (0 commander, 1 item), v64 uid: a link to the speaker's own commander or item.
	[On(PacketCommandID.PCCOMMAND_CG_MESSAGE_CHATTING_LINK)]
	static void Link(Session s, Request r)
	{
		long channel = r.In.ReadVarint64(), kind = r.In.ReadVarint64(), uid = r.In.ReadVarint64();
		JsonNode record = Record(s.Player, kind == 0 ? "commanders" : "items", uid);
		if (record == null)
		{
			s.SendError("No such " + (kind == 0 ? "commander" : "item"), uid);
			return;
		}
		Say(s, channel, kind == 0 ? CommanderLink : ItemLink, Tid(record, kind == 0 ? 103 : ItemVariable.TID), uid, "");
	}

	// unicode target, unicode text -> to the sender {v64 channel, v64 aid, unicode name, v64 parType, v64 parTID,
	// v64 target aid, unicode target name, unicode text}.
	[On(PacketCommandID.PCCOMMAND_CG_MESSAGE_CONNECTOR_WHISPER)]
	static void Whisper(Session s, Request r)
	{
		string target = r.In.ReadUnicodeString(), text = r.In.ReadUnicodeString();
		JsonNode to = Player(s, Mail.Aid(s, target));
		if (to == null)
		{
			s.SendError("No player named " + target);
			return;
		}
		Console.WriteLine(s + " whispers to " + target + ": " + text);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_WHISPER_BIN_VAR4, o =>
		{
			o.WriteVariant64(WhisperChannel);
			o.WriteVariant64(s.Aid);
			o.WriteUnicodeString((string)s.Player["name"]);
			o.WriteVariant64(0);
			o.WriteVariant64(0);
			o.WriteVariant64((long)to["aid"]);
			o.WriteUnicodeString((string)to["name"]);
			o.WriteUnicodeString(text);
		});
	}

	// v64 aid: the linked player, if there is one.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_CHATLINK_USER)]
	static void LinkUser(Session s, Request r)
	{
		long aid = r.In.ReadVarint64();
		if (Player(s, aid) == null)
			s.SendError("No such player", aid);
		else
			s.SendSerial(PacketCommandID.PCCOMMAND_GC_USER_CHATLINKINFO_BIN_VAR1, o => o.WriteVariant64(aid));
	}

	// v64 aid, v64 uid: the linked commander or item as that player's record, then {v64 aid, v64 uid}.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_CHATLINK_CHAMPION)]
	[On(PacketCommandID.PCCOMMAND_CG_REQ_CHATLINK_ITEM)]
	static void LinkRecord(Session s, Request r)
	{
		bool champion = r.Id == (long)PacketCommandID.PCCOMMAND_CG_REQ_CHATLINK_CHAMPION;
		long aid = r.In.ReadVarint64(), uid = r.In.ReadVarint64();
		JsonNode player = Player(s, aid), record = player == null ? null : Record(player, champion ? "commanders" : "items", uid);
		if (record == null)
		{
			s.SendError("The linked " + (champion ? "commander" : "item") + " is gone", aid, uid);
			return;
		}
		s.SendNationRecord(champion ? CommanderVariable.COMMANDER_EID : ItemVariable.EID, record, player);
		s.SendSerial(champion ? PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_CHATLINKINFO_CMD_PAR2 : PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_CHATLINKINFO_ITEM_PAR2, o =>
		{
			o.WriteVariant64(aid);
			o.WriteVariant64(uid);
		});
	}
}

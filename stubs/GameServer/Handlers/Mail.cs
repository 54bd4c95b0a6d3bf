// Stand-in for the game's servers: the mailbox (list, read, write, delete, take attachments), kept in the
// player data file's "mail" list (letters by receiver aid) and "people" (other players by aid and name).
using System;
using System.Linq;
using System.Text.Json.Nodes;
using LanvoTra;

static class Mail
{
	// Money kinds of a letter (CSMailManager.Mail_Money_Type_ID) and the user var each credits.
	const long MoneyGold = 2, MoneyItem = 6, MoneyCommander = 7;

	internal static JsonArray List(Session s, string key) => (JsonArray)(s.Server.Data[key] ??= new JsonArray());
	static JsonNode Letter(Session s, long id) => List(s, "mail").FirstOrDefault(m => (long)m["id"] == id && (long)m["to"] == s.Aid);

	// One of the data file's other players ("people"), and a player's name: the account's player, else one of them.
	internal static JsonNode Person(Session s, long aid) => List(s, "people").FirstOrDefault(p => (long)p["aid"] == aid);
	internal static string Name(Session s, long aid) => (string)(s.Server.Player(aid)?["name"] ?? Person(s, aid)?["name"]);
	internal static long Aid(Session s, string name) =>
		((JsonArray)s.Server.Data["players"]).Concat(List(s, "people")).Where(p => string.Equals((string)p["name"], name, StringComparison.OrdinalIgnoreCase)).Select(p => (long)p["aid"]).FirstOrDefault();
	// A player's name as the lists and cards show it; name: the one a record gives (a guild member's) for a player not here.
	internal static void SendName(Session s, long aid, string name = null) =>
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_LOADED_UPDATEUSERINFO_BIN_VAR3, o => { o.WriteVariant64(aid); o.WriteUnicodeString(Name(s, aid) ?? name ?? ""); });

	static long L(JsonNode m, string key) => (long?)m[key] ?? 0;

	// The letters to the player, one record each (CSMailManager.OnArrivedMailBasicInfo2), after the senders' names.
	static void SendLetters(Session s)
	{
		JsonNode[] letters = List(s, "mail").Where(m => (long)m["to"] == s.Aid).ToArray();
		foreach (long aid in letters.Select(m => L(m, "from")).Where(a => a > 0).Distinct())
			SendName(s, aid);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_ACKLOAD_MAIL_BIN_VAR, o =>
		{
			foreach (JsonNode m in letters)
			{
				foreach (string key in new[] { "id", "type", "from", "read", "moneyType", "money", "itemTid", "itemCount", "commanderTid" })
					o.WriteVariant64(L(m, key));
				DateTime got = DateTime.Parse((string)m["time"]);
				o.WriteVariant64(got.Ticks);
				o.WriteVariant64(got.AddDays(30).Ticks);
				for (int i = 1; i <= 4; i++)
					o.WriteVariant64(L(m, "par" + i));
				o.WriteUnicodeString((string)m["text"] ?? "");
			}
		});
	}

	// v64 option: the list, then the command that opens the mailbox.
	[On(PacketCommandID.PCCOMMAND_CG_REQUEST_SYSTEM_MAIL)]
	static void Load(Session s, Request r)
	{
		SendLetters(s);
		s.SendCommand(PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_MAILLIST_PAR1, List(s, "mail").Count(m => (long)m["to"] == s.Aid));
	}

	// v64 option: the list only, for the new-mail alarm after login.
	[On(PacketCommandID.PCCOMMAND_CG_REQUEST_SYSTEM_MAIL_ON_LOGIN)]
	static void LoadOnLogin(Session s, Request r) => SendLetters(s);

	// v64 mail id: marked read; the client waits for no answer.
	[On(PacketCommandID.PCCOMMAND_CG_READ_SYSTEM_MAIL)]
	static void Read(Session s, Request r)
	{
		JsonNode m = Letter(s, r.In.ReadVarint64());
		if (m != null)
			m["read"] = 1L;
	}

	// unicode receiver, v64 MailType, unicode text: a letter to a known player for the fee g2_8 shows (200 x user
	// var 10004 + 50 silver), else the error.
	[On(PacketCommandID.PCCOMMAND_CG_SEND_SYSTEM_MAIL)]
	static void Send(Session s, Request r)
	{
		string to = r.In.ReadUnicodeString();
		long type = r.In.ReadVarint64();
		string text = r.In.ReadUnicodeString();
		long aid = Aid(s, to);
		if (aid <= 0 || aid == s.Aid || !Shop.Pay(s, 20, 200 * Shop.Var(s, 10004) + 50))
		{
			s.SendCommand(PacketCommandID.PCOMMAND_GC_ERROR_LETTER_SEND);
			return;
		}
		long id = List(s, "mail").Select(m => (long)m["id"]).DefaultIfEmpty(0).Max() + 1;
		List(s, "mail").Add(new JsonObject { ["id"] = id, ["to"] = aid, ["from"] = s.Aid, ["type"] = type, ["time"] = DateTime.Now.ToString("s"), ["text"] = text });
		s.SendCommand(PacketCommandID.PCCOMMAND_GC_SEND_LETTER_PAR4, id, aid, type, 0);
	}

	// v64 mail id: the letter goes, and the command that takes it off the list.
	[On(PacketCommandID.PCCOMMAND_CG_DELETE_SYSTEM_MAIL)]
	static void Delete(Session s, Request r)
	{
		JsonNode m = Letter(s, r.In.ReadVarint64());
		if (m == null)
		{
			s.SendError("No such letter");
			return;
		}
		List(s, "mail").Remove(m);
		s.SendCommand(PacketCommandID.PCCOMMAND_GC_DEL_LETTER_PAR1, (long)m["id"]);
	}

	// v64 mail id, v64 kind (AttatchedType: money kinds, 3 item, 4 commander): the attachment moves to the
	// player and leaves the letter; the answer names the letter, which the client then deletes.
	[On(PacketCommandID.PCCOMMAND_CG_MAIL_ATTACHED_ITEM)]
	static void TakeAttachment(Session s, Request r)
	{
		long id = r.In.ReadVarint64(), kind = r.In.ReadVarint64();
		JsonNode m = Letter(s, id);
		long result = 0;
		if (m != null && kind == 3 && L(m, "itemTid") > 0)
		{
			Items.Give(s, L(m, "itemTid"), Math.Max(1, L(m, "itemCount")));
			m["itemTid"] = 0L;
			result = 1;
		}
		else if (m != null && kind == 4 && L(m, "commanderTid") > 0)
		{
			Shop.Give(s, 1, L(m, "commanderTid"), 1);
			m["commanderTid"] = 0L;
			result = 1;
		}
		else if (m != null && kind == MoneyGold && L(m, "moneyType") == MoneyGold)
		{
			Items.AddUser(s, (Items.Gold, L(m, "money")));
			m["moneyType"] = 0L;
			result = 1;
		}
		if (m != null && L(m, "moneyType") is MoneyItem or MoneyCommander && L(m, "itemTid") == 0 && L(m, "commanderTid") == 0)
			m["moneyType"] = 0L;
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_REQUEST_MOVE_ATTATCHED_DATA_BIN_VAR4, o =>
		{
			o.WriteVariant64(id);
			o.WriteVariant64(result);
			o.WriteVariant64(0);
			o.WriteVariant64(kind);
		});
	}

	// After a take-all: the client refreshes the grids of what came in.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_GETALLMAIL_COMPLETE)]
	static void TakeAllDone(Session s, Request r) => s.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_GETALLMAIL_COMPLETE_VAR0);
}

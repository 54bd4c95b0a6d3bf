// Stand-in for the game's servers: logging in. The login server checks the account and names the game
// server; the game server checks the auth code and sends the player's data, then GC_LOAD (a new character is
// named first).
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using LanvoTra;

static class Login
{
	// Kinds of nation records in the player data file, and the id var the client files each under.
	internal static readonly (string Key, int Eid)[] s_NationKinds =
	{
		("commanders", CommanderVariable.COMMANDER_EID), ("items", ItemVariable.EID), ("troopsPos", TroopsPosVariable.EID),
		("formations", FormationPosVariable.EID), ("starEffects", StarEffectVariable.EID), ("buildings", UserBuildingVariable.EID),
		("userCommands", UserCommandVariable.EID), ("quests", QuestIngVariable.EID),
		("sMissions", PacketCommandVariables.c_Catagorie_PMisson_EID), ("billingLogs", PacketCommandVariables.c_Catagorie_buiditemlog_EID),
		("playerBufs", PlayerBufVariable.EID), ("tactSlots", CSTactSlotVariable.EID), ("champHistory", PacketCommandVariables.c_Catagorie_champhistory_EID)
	};

	// ascii id, ascii password, v64 platform, v64 ExeVer.
	[On(PacketCommandID.PCOMMANDID_CL_LOGINREQ_VAR3)]
	static void AccountLogin(Session s, Request r)
	{
		string id = r.In.ReadAsciiString(), pw = r.In.ReadAsciiString();
		r.In.ReadVarint64();
		long exeVer = r.In.ReadVarint64();
		JsonNode account = s.Server.Account(id);
		if (exeVer < s.Server.AppVersion)
		{
			s.SendSerial(PacketCommandID.PCOMMAND_LC_UPDATE_CABINET_NOTIFY);
			return;
		}
		if (account == null || (string)account["password"] != pw)
		{
			s.SendSerial(PacketCommandID.PCOMMAND_LC_REQUEST_LOGIN_DENY);
			return;
		}
		long aid = (long)account["aid"];
		s.SendData((CommanderVariable.PUBILC_AID, aid), (VarParser.VARIANT_USERAUTHCODE, s.Server.NewAuthCode(aid)));
		s.SendBinary(126, ServerList(s, aid));
		s.SendSerial(PacketCommandID.PCOMMAND_LC_REQUEST_LOGIN_OK, o =>
		{
			o.WriteASCIIString("");
			o.WriteASCIIString(id);
			o.WriteASCIIString(pw);
			// A guest account (not linked to a platform account): the client files the login as a guest.
			o.WriteVariant64((bool?)account["guest"] == true ? (long)GuestIDLinkResult.IDLINKRESULTNOTFOUND : 0);
		});
	}

	// Two records, both the game listener at 127.0.0.1, open (flag 1): the game server (the player's last
	// server) and the shared server players move to and back (CSPlayer.ReqChangeGameServer).
	static byte[] ServerList(Session s, long aid)
	{
		MemoryStream ms = new MemoryStream();
		BinaryWriter w = new BinaryWriter(ms);
		byte[] name = Encoding.Unicode.GetBytes("Stand-in");
		foreach (int id in new[] { StandInServer.GameServerID, StandInServer.ShareServerID })
		{
			w.Write(id);
			w.Write(name.Length);
			w.Write(name);
			w.Write(0x0100007FL);
			w.Write(s.Server.GamePort);
			w.Write(1);
			w.Write(1);
			w.Write((int?)s.Server.Player(aid)["vars"]?["10030"] ?? 1);
			w.Write((byte)(id == StandInServer.GameServerID ? 1 : 0));
			w.Write(0);
			w.Write((int)(id == StandInServer.GameServerID ? ServerRoleType.GameServerType : ServerRoleType.ShareGameServerType));
		}
		return ms.ToArray();
	}

	// ascii deviceInfo, ascii deviceUniqueId -> {v64 1, ascii id, ascii password} of a new guest account.
	[On(PacketCommandID.PCOMMANDID_REQ_GUEST_ID)]
	static void GuestID(Session s, Request r)
	{
		(string id, string pw) = s.Server.NewGuest();
		s.SendSerial(PacketCommandID.PCOMMAND_LC_GUESTIDGROUP, o =>
		{
			o.WriteVariant64(1);
			o.WriteASCIIString(id);
			o.WriteASCIIString(pw);
		});
	}

	// Social sign-in needs a sign-in service, which is not here: refused.
	[On(PacketCommandID.PCOMMANDID_CL_REQUEST_TOKEN_LOGIN_VAR9)]
	static void TokenLogin(Session s, Request r) => s.SendSerial(PacketCommandID.PCOMMAND_LC_REQUEST_LOGIN_DENY);

	// The user var of the player's server id (ClientCommon.eComponent.SERVERID, the support mail's).
	const int ServerId = 10099;
	// A user command's end (eVAR.USC_V_MOVE_ENDTIME): user command 31 ends when the orders refill by one.
	const int CommandEnd = 5;

	// v64 pubAID, v64 authCode, v64 serverID, v64 platform, v64 ExeVer, unicode deviceInfo.
	[On(PacketCommandID.PCCOMMAND_CG_REQUEST_LOGIN)]
	static void GameLogin(Session s, Request r)
	{
		long aid = r.In.ReadVarint64(), code = r.In.ReadVarint64(), server = r.In.ReadVarint64();
		if (!s.Server.IsAuthCode(aid, code) || s.Server.Player(aid) == null)
		{
			Items.Refuse(s, "Login refused: unknown account or auth code");
			return;
		}
		s.Aid = aid;
		JsonObject player = s.Player;
		JsonNode nation = player["nation"];
		s.SendData((8, aid), (36, 0));
		s.SendTime(42);
		s.SendTime(41);
		s.SendCategory((UserVariable.USER_EID, aid), (UserVariable.USER_EID, aid), Session.Vars(player).Append((ServerId, server)));
		s.SendCategory((NationVariable.NATION_EID, (long)nation["id"]), (NationVariable.NATION_EID, (long)nation["id"]),
			new[] { ((long)NationVariable.NATION_EID, (long)nation["id"]) }.Concat(Session.Vars(nation)));
		// User commands that run from the login ("refill": seconds) end that long from now.
		foreach (JsonNode c in ((JsonArray)nation["userCommands"] ?? new JsonArray()).Where(c => c["refill"] != null))
			Refill(s, c);
		foreach ((string key, int eid) in s_NationKinds)
			foreach (JsonNode record in (JsonArray)nation[key] ?? new JsonArray())
				s.SendNationRecord(eid, record);
		// The commanders held are in the collection history.
		foreach (long tid in ((JsonArray)nation["commanders"] ?? new JsonArray()).Select(c => Items.Var(c, 103)).Distinct().ToList())
			Guide.Collect(s, tid);
		Campaign.SendProgress(s);
		Dungeons.SendGlobals(s);
		// The world's global vars (12002 the season, 12003 the year the lobby shows).
		s.SendCategory((PacketCommandVariables.c_Catagorie_gloabalInfo_ID, 0), (PacketCommandVariables.c_Catagorie_gloabalInfo_ID, 0), Session.Vars(s.Server.Data["world"]));
		// A new character has no name yet: the client is asked for one, and the load follows the name.
		if (string.IsNullOrEmpty((string)player["name"]))
			s.SendCommand(PacketCommandID.PCCOMMAND_GC_INSERT_NEWCHARRACTER_NAME);
		else
			Load(s);
	}

	// A refilling user command ends "refill" seconds from now; when it ends (the client asks nothing), the orders
	// refill by one below the level's most (PExp.PEXP_MAX_ORDER, the client's maximum), and the next one starts.
	// A later login's period replaces this one.
	static void Refill(Session s, JsonNode command)
	{
		long end = Shop.Time(DateTime.Now.AddSeconds((long)command["refill"]));
		Items.Set(command, CommandEnd, end);
		s.Later(TimeSpan.FromSeconds((long)command["refill"]), () =>
		{
			if (Items.Var(command, CommandEnd) != end)
				return;
			long orders = Shop.Var(s, Squads.Orders);
			if (orders < Shop.Int("PExp", "PEXP_MAX_ORDER", Shop.Var(s, 10030)))
				Shop.SetVars(s, (Squads.Orders, orders + 1));
			Refill(s, command);
			s.SendNationRecord(UserCommandVariable.EID, command);
			s.SendSerial(PacketCommandID.PCCOMMAND_GC_UPDATE_HUD_BIN_VAR0);
		});
	}

	// The player's name, then GC_LOAD, which takes the client to the lobby.
	static void Load(Session s)
	{
		Mail.SendName(s, s.Aid);
		s.SendCommand(PacketCommandID.PCCOMMAND_GC_LOAD);
	}

	// v64 1 (a random name), unicode "tempname": the client's answer to GC_INSERT_NEWCHARRACTER_NAME. The stand-in
	// draws no names, so GC_ANOTHER_CHARACTER has the client ask the player for one (g11_4).
	[On(PacketCommandID.PCCOMMAND_CG_MAKING_CHARACTER)]
	static void MakeCharacter(Session s, Request r) => s.SendCommand(PacketCommandID.PCCOMMAND_GC_ANOTHER_CHARACTER);

	// v64 option, unicode name: the new character's name -> GC_ACK_REQ_CHANGENAME {v64 1 taken or empty, else 0};
	// a name given goes on to the load. A character that has a name is not renamed here.
	[On(PacketCommandID.PCCOMMAND_CG_POSSIBLE_NAME)]
	static void PossibleName(Session s, Request r)
	{
		r.In.ReadVarint64();
		string name = r.In.ReadUnicodeString();
		if (!string.IsNullOrEmpty((string)s.Player["name"]))
		{
			Items.Refuse(s, "The stand-in server renames no character");
			return;
		}
		bool taken = name.Length == 0 || Mail.Aid(s, name) != 0;
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_REQ_CHANGENAME_BIN_VAR1, o => o.WriteVariant64(taken ? 1 : 0));
		if (taken)
			return;
		s.Player["name"] = name;
		Load(s);
	}

	// v64 AID, v64 authCode: the chat login after GC_LOAD; the client waits for no answer.
	[On(PacketCommandID.PCCOMMAND_CG_REQUEST_LOGIN_CHATTING)]
	static void ChatLogin(Session s, Request r) { }

	[On(PacketCommandID.PCCOMMAND_CG_CLIENT_LOADING_COMPLETE)]
	static void LoadingComplete(Session s, Request r) => s.SendSerial(PacketCommandID.PCCOMMAND_GC_LOADING_COMPLETE_VAR0);

	[On(PacketCommandID.CS_PING)]
	static void Ping(Session s, Request r) => s.SendTime(41);

	[On(PacketCommandID.PCID_SETAPPSTATUS_PAUSE)]
	[On(PacketCommandID.PCID_SETAPPSTATUS_RESUME)]
	static void AppStatus(Session s, Request r) { }
}

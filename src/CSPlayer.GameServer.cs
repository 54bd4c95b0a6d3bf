/*
 * Handles server-to-client packets for the player and manages game server connections. The two
 * dispatchers switch on the header's command ID. They pass the payload, a byte count plus a
 * buffer, to rank, guild, raid, chat, billing and other managers. The server list and character
 * list are parsed inline, with HasBytes checking each read against the buffer bounds. A
 * server-list packet rebuilds CSGlobalGameServerInfo's list and may then call ConnectGameServer
 * for the configured quick-login server. ConnectGameServer resolves the address, connects, records
 * the current and origin server IDs in GlobalConfig and requests login, and GetTargetServerID and
 * ReqChangeGameServer use those IDs to switch between the origin and share servers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using UnityEngine;

public partial class CSPlayer
{
	public enum ListDataUpdateType
	{
		ADD,
		DELETE,
		CONTENTS
	}

	/// <summary>
	/// Channel entry holding an ID and a name; IsOnMe is stored as a long rather than a bool.
	/// </summary>
	public struct ChannelInfo
	{
		public long channelID;

		public long IsOnMe;

		public string channelName;
	}

	public enum RequestOtherPlayerInfoType
	{
		RequestOtherPlayerInfoType_NONE,
		RequestOtherPlayerInfoType_CITY,
		RequestOtherPlayerInfoType_MAIL
	}

	public enum AttackAbleState
	{
		DeclarationWarPossible,
		StartAttackPossible,
		None
	}

	/// <summary>
	/// Re-enables input first, then removes each of the four listed UI prefabs that is currently
	/// registered. The IsUIManger check means UIDelete is only called for prefabs that are present.
	/// </summary>
	private void ResetNikeshopLoadingAndWindows()
	{
		TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g9_2"))
		{
			TSingleton<UIPrefabManager>.Instance.UIDelete("g9_2");
		}
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g9_3"))
		{
			TSingleton<UIPrefabManager>.Instance.UIDelete("g9_3");
		}
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g9_4"))
		{
			TSingleton<UIPrefabManager>.Instance.UIDelete("g9_4");
		}
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g9_5"))
		{
			TSingleton<UIPrefabManager>.Instance.UIDelete("g9_5");
		}
	}

	/// <summary>
	/// Routes a binary packet by its header command ID and passes the byte count and buffer to the
	/// manager that owns that data. Header params par1 to par4 carry extra values for some
	/// commands. Unknown IDs are logged only in debug builds and are otherwise ignored.
	/// </summary>
	public void OnBinaryPacketArrivedOnPlayer(LanvoTra.BinaryPacketHeaderPart HeaderPartPacket, int strLength, params byte[] strContents)
	{
		switch (HeaderPartPacket.Param.commandID)
		{
		case 41L:
			TSingleton<CSTimeManager>.Instance.SetServerTime(strLength, strContents);
			// After the server time is applied, the outstanding ping counter is decremented and
			// clamped at zero, so an unmatched reply cannot drive it negative.
			TSingleton<CSGameUpdator>.Instance.m_reqPingRef--;
			if (TSingleton<CSGameUpdator>.Instance.m_reqPingRef < 0)
			{
				TSingleton<CSGameUpdator>.Instance.m_reqPingRef = 0L;
			}
			if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g27_1"))
			{
				CSG27_1 uiManager = (CSG27_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g27_1");
				if (uiManager != null)
				{
				}
			}
			break;
		case 42L:
			TSingleton<CSTimeManager>.Instance.SetStandardTime(strLength, strContents);
			break;
		case 50L:
			CSRankManager.Instance.OnArrivedFameRank(strLength, strContents);
			break;
		case 51L:
			CSRankManager.Instance.OnArrivedJusticeRank(strLength, strContents);
			break;
		case 113L:
			CSRankManager.Instance.OnArrivedPDunRank(strLength, strContents);
			break;
		case 114L:
			CSRankManager.Instance.OnArrivedPDunWeekRank(strLength, strContents);
			break;
		case 146L:
			CSRankManager.Instance.OnArrivedWeekFameRank(strLength, strContents);
			break;
		case 147L:
			CSRankManager.Instance.OnArrivedWeekJusticeRank(strLength, strContents);
			break;
		case 98L:
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("PCCOMMAND_GC_ACK_CASHITEM_BIN arrived " + strLength);
			}
			break;
		case 126L:
		{
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("PCCOMMAND_GC_SERVERLIST_BIN arrived " + strLength);
			}
			bool useServerUrl = false;
			// par1 selects the record format. A value of 1 means each server entry carries a URL
			// string; any other value means it carries an 8-byte IP.
			if (HeaderPartPacket.Param.par1 == 1L)
			{
				useServerUrl = true;
			}
			OnGameServerListArrived(strLength, strContents, useServerUrl);
			break;
		}
		case 111L:
		{
			// par1 is cast directly to GWAR_STATE, and par2 is passed on as the remaining time.
			long newJoinState = HeaderPartPacket.Param.par1;
			long remainTime = HeaderPartPacket.Param.par2;
			LanvoTra.PlayerData.GuildManager.Instance.OnReceiveGWarState((LanvoTra.GWAR_STATE)newJoinState, remainTime, strLength, strContents);
			break;
		}
		case 119L:
			break;
		case 112L:
		{
			long ChaBillId = HeaderPartPacket.Param.par3;
			long ErrUTC = HeaderPartPacket.Param.par4;
			Instance.OnRecvChaBillTicketInfo(ChaBillId, ErrUTC, strLength, strContents);
			break;
		}
		case 122L:
			// The ban list is reset before the payload is parsed into it.
			instance.ResetChatBanList();
			instance.OnReceivedChatBanList(strLength, strContents);
			break;
		case 143L:
			CSRankManager.Instance.OnArrivedGDungeonRankList(strLength, strContents);
			break;
		default:
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("OnBinaryPacketArrivedOnPlayer is Default : Length: " + strLength + " commanderID: " + HeaderPartPacket.Param.commandID);
			}
			break;
		}
	}

	/// <summary>
	/// Reads consecutive 8-byte integers into a local list. Reading stops at the smaller of length
	/// and the buffer size, and a trailing run shorter than 8 bytes is skipped. For example, length
	/// 20 yields two values and leaves 4 bytes unread.
	/// </summary>
	private void OnNewYearCMDListArrived(long Count, int length, params byte[] inputBuf)
	{
		List<long> list = new List<long>();
		int i = 0;
		int end = Math.Min(length, inputBuf.Length);
		while (HasBytes(end, i, 8))
		{
			long item = BitConverter.ToInt64(inputBuf, i);
			i += 8;
			list.Add(item);
		}
	}

	/// <summary>
	/// Rebuilds the global server list from back-to-back records. Each record holds a 4-byte
	/// ServerID and a 4-byte name byte count, followed by the UTF-16 name. Next comes either an
	/// 8-byte IP, or a 4-byte count plus an ASCII URL, depending on serverUrl, and then a fixed
	/// 25-byte tail. A record that would run past the end stops parsing, and records already added
	/// stay in the list.
	/// </summary>
	private void OnGameServerListArrived(int length, byte[] inputBuf, bool serverUrl)
	{
		// Clearing first means the list holds only the servers from this packet.
		LanvoTra.CSGlobalGameServerInfo.Instance.ResetGameServerList();
		bool quickLoginServerListed = false;
		int offset = 0;
		if (CSUtils.IsDebug())
		{
			UnityEngine.Debug.Log(" ServerList Arrived   length: " + length);
		}
		// Bounding by both values stops a declared length larger than the buffer from reading past
		// its end.
		int end = Math.Min(length, inputBuf.Length);
		while (end > offset)
		{
			// Covers the ServerID and name-length fields read next.
			if (!HasBytes(end, offset, 8))
			{
				break;
			}
			LanvoTra.CSGlobalGameServerInfo.GameServerData gameServerData = new LanvoTra.CSGlobalGameServerInfo.GameServerData();
			gameServerData.ServerID = BitConverter.ToInt32(inputBuf, offset);
			offset += 4;
			int stringLength = BitConverter.ToInt32(inputBuf, offset);
			offset += 4;
			// A negative or oversized length from the packet fails here, before it reaches
			// GetString.
			if (!HasBytes(end, offset, stringLength))
			{
				break;
			}
			gameServerData.ServerName = Encoding.Unicode.GetString(inputBuf, offset, stringLength);
			offset += stringLength;
			if (!serverUrl)
			{
				if (!HasBytes(end, offset, 8))
				{
					break;
				}
				gameServerData.useURL = false;
				// The cast keeps only the low 32 bits of the 8-byte field as ServerIP.
				gameServerData.ServerIP = (int)BitConverter.ToInt64(inputBuf, offset);
				offset += 8;
			}
			else
			{
				if (!HasBytes(end, offset, 4))
				{
					break;
				}
				gameServerData.useURL = true;
				stringLength = BitConverter.ToInt32(inputBuf, offset);
				offset += 4;
				if (!HasBytes(end, offset, stringLength))
				{
					break;
				}
				gameServerData.ServerURL = Encoding.ASCII.GetString(inputBuf, offset, stringLength);
				offset += stringLength;
			}
			// 25 bytes = port 4 + user count 4 + flag 4 + level 4 + last-play byte 1 + flag2 4 +
			// type 4.
			if (!HasBytes(end, offset, 25))
			{
				break;
			}
			gameServerData.ServerPort = BitConverter.ToInt32(inputBuf, offset);
			offset += 4;
			gameServerData.ServerUserCount = BitConverter.ToInt32(inputBuf, offset);
			offset += 4;
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("ServerID " + gameServerData.ServerID + " ServerUserCount " + gameServerData.ServerUserCount);
			}
			gameServerData.ServerFlag = BitConverter.ToInt32(inputBuf, offset);
			offset += 4;
			gameServerData.playerLv = BitConverter.ToInt32(inputBuf, offset);
			offset += 4;
			gameServerData.isLastPlayServer = inputBuf[offset];
			offset++;
			gameServerData.ServerFlag2 = BitConverter.ToInt32(inputBuf, offset);
			offset += 4;
			gameServerData.ServerType = (LanvoTra.ServerRoleType)BitConverter.ToInt32(inputBuf, offset);
			offset += 4;
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.LogError("ServerFlag1 : " + gameServerData.ServerFlag + " , ServerFlag2 : " + gameServerData.ServerFlag2);
			}
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.LogError("ServerName : " + gameServerData.ServerName + " , PlayerLV : " + gameServerData.playerLv + "  ServerType : " + gameServerData.ServerType);
			}
			// The match is only noted here. Connecting waits until every record has been stored,
			// so that GetGameServerData below can find the server.
			if (GlobalConfig.Instance.QuickLoginServerID > 0 && GlobalConfig.Instance.QuickLoginServerID == gameServerData.ServerID)
			{
				quickLoginServerListed = true;
			}
			LanvoTra.CSGlobalGameServerInfo.Instance.AddGameServerData(gameServerData);
		}
		long quickLoginServerID = GlobalConfig.Instance.QuickLoginServerID;
		if (quickLoginServerID > 0 && quickLoginServerListed)
		{
			LanvoTra.CSGlobalGameServerInfo.GameServerData quickLoginServerData = LanvoTra.CSGlobalGameServerInfo.Instance.GetGameServerData(quickLoginServerID);
			// GM accounts connect whatever the flag. Other players get a message instead of a
			// connection when ServerFlag is 2, and connect otherwise.
			if (Instance.IsGM())
			{
				Instance.ConnectGameServer(quickLoginServerID);
			}
			else if (quickLoginServerData.ServerFlag == 2)
			{
				MsgSystem2.Instance.OnMessage("SYS_CONNECTFAIL_SERVER_CHECK", 0L, 0L, null, null, null);
			}
			else
			{
				Instance.ConnectGameServer(quickLoginServerID);
			}
		}
	}

	/// <summary>
	/// Returns true when count bytes starting at offset fit before end; a negative offset or count
	/// is rejected. Comparing against end - offset avoids the int overflow that offset + count
	/// could hit with a huge count. For example, with end 20 and offset 12, count 8 passes and
	/// count 9 fails.
	/// </summary>
	private static bool HasBytes(int end, int offset, int count)
	{
		return count >= 0 && offset >= 0 && count <= end - offset;
	}

	/// <summary>
	/// Routes packets whose payload is a variable-length string or byte block, switching on the
	/// command ID. Strings are decoded from the first strLength bytes of strContents: UTF-16 for
	/// channel names, chat and notices, and ASCII for billing text. Unknown IDs are logged only in
	/// debug builds.
	/// </summary>
	public void OnCommandWithVariableLengthString(LanvoTra.CommandPacketWithVariableLenStringHeaderPart HeaderPartPacket, int strLength, params byte[] strContents)
	{
		switch (HeaderPartPacket.Param.commandID)
		{
		case 22L:
		{
			// par1 to par4 fill the channel ID, leader AID, password and dungeon ID; the name
			// comes from the payload.
			CSDungeonChannelMgr.DunChannelInfo channelInfo = new CSDungeonChannelMgr.DunChannelInfo
			{
				channelID = HeaderPartPacket.Param.par1,
				LeaderAID = HeaderPartPacket.Param.par2,
				password = HeaderPartPacket.Param.par3,
				dungeonID = HeaderPartPacket.Param.par4
			};
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("channelInfo.dungeonID = HeaderPartPacket.Param.par4= " + channelInfo.dungeonID);
			}
			channelInfo.channelName = Encoding.Unicode.GetString(strContents, 0, strLength);
			CSDungeonChannelMgr.Instance.AddChannelInfo_Dun(channelInfo);
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("On ChannelItem : " + channelInfo.channelID + " length : " + channelInfo.channelName + " " + channelInfo.password);
			}
			break;
		}
		case 23L:
		{
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("Delete Channel from server");
			}
			// Only the ID, leader and name are filled for deletion; password and dungeon ID keep
			// their default values.
			CSDungeonChannelMgr.DunChannelInfo channelInfo = new CSDungeonChannelMgr.DunChannelInfo
			{
				channelID = HeaderPartPacket.Param.par1,
				LeaderAID = HeaderPartPacket.Param.par2,
				channelName = Encoding.Unicode.GetString(strContents, 0, strLength)
			};
			CSDungeonChannelMgr.Instance.DeleteChannelInfo_Dun(channelInfo);
			break;
		}
		case 21L:
		{
			long channelID = HeaderPartPacket.Param.par1;
			long senderAID = HeaderPartPacket.Param.par2;
			long par3 = HeaderPartPacket.Param.par3;
			long par4 = HeaderPartPacket.Param.par4;
			long par5 = HeaderPartPacket.Param.par5;
			string ChatText = Encoding.Unicode.GetString(strContents, 0, strLength);
			// The sender's display name is looked up locally by AID, not read from the packet.
			string name = CSUsersInfo.Instance.GetPlayerName(senderAID);
			CSChatManager.Instance.OnReceiveChat(senderAID, channelID, 0L, 0L, 0L, 0L, 0L, ChatText, name);
			break;
		}
		case 40L:
		{
			string noticeStr = Encoding.Unicode.GetString(strContents, 0, strLength);
			long playerAID = HeaderPartPacket.Param.par1;
			LanvoTra.PlayerData.PlayerInfoManager playerInfo = GetPlayerInfo(playerAID);
			// A notice for a player with no loaded info is dropped.
			if (playerInfo != null)
			{
				playerInfo.NoticeStr = noticeStr;
			}
			break;
		}
		case 132L:
			instance.ResetRecommenderList();
			instance.OnReceivedRecommenderList(strLength, strContents);
			break;
		case 160L:
		{
			string productId = Encoding.ASCII.GetString(strContents, 0, strLength);
			long startPar = HeaderPartPacket.Param.par1;
			// par1 is forwarded as its decimal text.
			string startParText = startPar.ToString();
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("devuser PCCOMMAND_GC_IAB_START_ACK_TSTORE: " + startParText + " productId: " + productId);
			}
			CSAndroidBillingManager.Instance.OnReciveIABStart(productId, startParText);
			break;
		}
		case 162L:
		{
			string rechargeText = Encoding.ASCII.GetString(strContents, 0, strLength);
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("devuser PCCOMMAND_GC_IAB_RECHARGE_ACK_TSTORE: " + rechargeText);
			}
			CSAndroidBillingManager.Instance.OnReciveIABIABRecharge(rechargeText);
			break;
		}
		case 136L:
			break;
		case 171L:
			break;
		case 172L:
			break;
		case 185L:
		{
			CSRaidInfo.Instance.ParseRaidGuildRankList(strLength, strContents);
			// The guild grid is refreshed only if that UI is currently open.
			bool guildUIOpen = TSingleton<UIPrefabManager>.Instance.IsUIManger("g1_17");
			if (guildUIOpen)
			{
				TSingleton<UIPrefabManager>.Instance.UpdateGrid("g1_17", "g1_17_2_2_1_0_0_Grid", 0L);
			}
			break;
		}
		case 186L:
			CSRaidInfo.Instance.ParseRaidPersonalRankList(strLength, strContents);
			break;
		case 187L:
			CSRaidInfo.Instance.ParseMyGuildRaidInfoList(strLength, strContents);
			break;
		case 188L:
			CSRaidInfo.Instance.ParseMyGuildRaidInfoUserDealPointList(strLength, strContents);
			break;
		case 193L:
		{
			CSRaidInfo.Instance.ParseRaidFirstDPPerSonalOrderList(strLength, strContents);
			CSG20_1 uiManager = (CSG20_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g20_1");
			if (uiManager != null)
			{
				uiManager.RefreshGrid();
			}
			break;
		}
		case 156L:
		{
			// Parses character records: a 4-byte server ID, 4-byte AID, 4-byte level and 2-byte
			// name byte count, then the UTF-16 name. The 14-byte check covers the fixed fields.
			// For example, a 5-character name takes 10 bytes, so that record spans 24 bytes.
			int offset = 0;
			int end = Math.Min(strLength, strContents.Length);
			while (offset < end)
			{
				if (!HasBytes(end, offset, 14))
				{
					break;
				}
				int serverID = BitConverter.ToInt32(strContents, offset);
				offset += 4;
				int aid = BitConverter.ToInt32(strContents, offset);
				offset += 4;
				int level = BitConverter.ToInt32(strContents, offset);
				offset += 4;
				short nameByteLength = BitConverter.ToInt16(strContents, offset);
				offset += 2;
				if (!HasBytes(end, offset, nameByteLength))
				{
					break;
				}
				string characterName = Encoding.Unicode.GetString(strContents, offset, nameByteLength);
				offset += nameByteLength;
				if (CSUtils.IsDebug())
				{
					UnityEngine.Debug.Log("srvID:" + serverID + " AID:" + aid + " level:" + level + " name:" + characterName);
				}
				LanvoTra.CSGlobalGameServerInfo.UserCharacterData userCharacterData = new LanvoTra.CSGlobalGameServerInfo.UserCharacterData();
				userCharacterData.ServerID = serverID;
				userCharacterData.AID = aid;
				userCharacterData.Level = level;
				userCharacterData.Name = characterName;
				LanvoTra.CSGlobalGameServerInfo.Instance.AddUserCharacterData(userCharacterData);
			}
			// A zero or negative strLength disconnects the game connection. A positive one only
			// logs the stored character list in debug builds.
			if (strLength > 0)
			{
				List<long> userCharacterList = LanvoTra.CSGlobalGameServerInfo.Instance.GetUserCharacterList();
				for (int i = 0; i < userCharacterList.Count; i++)
				{
					long index = userCharacterList[i];
					LanvoTra.CSGlobalGameServerInfo.UserCharacterData listedCharacterData = LanvoTra.CSGlobalGameServerInfo.Instance.GetUserCharacterData(index);
					if (CSUtils.IsDebug())
					{
						UnityEngine.Debug.LogError(listedCharacterData.Name + "  " + listedCharacterData.AID + " " + listedCharacterData.Level + "  " + listedCharacterData.ServerID);
					}
				}
			}
			else
			{
				CSGameConnector.Instance.Disconnect();
			}
			break;
		}
		case 352L:
		{
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("PCCOMMAND_GC_CHAOSLOG_GUILD_BIN");
			}
			CSContentsLogManager.Instance.OnReceive_Parsing_ChaosLog(ContentsLogType.CHAOS_GUILD, strLength, strContents);
			break;
		}
		case 353L:
		{
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("PCCOMMAND_GC_CHAOSLOG_PERSONAL_BIN");
			}
			CSContentsLogManager.Instance.OnReceive_Parsing_ChaosLog(ContentsLogType.CHAOS_USER, strLength, strContents);
			break;
		}
		case 218L:
		{
			float delay = 0f;
			delay = Mathf.Max(0f, delay);
			// The result is handled in a LeanTween callback instead of inline. The closure keeps
			// strLength and the same strContents array, which are read when the callback fires.
			// The attack result is applied before the battle UI timer ends.
			LeanTween.delayedCall(delay, (Action)delegate
			{
				CSBattleObjectMgr.Instance.GetBattleController().OnArrivedAttackResult_NEW(strLength, strContents);
				CSBattleUIUpdator.Instance.OnEndedTimer();
			});
			break;
		}
		case 213L:
		{
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("PCCOMMAND_GC_POPULARPOINT_PERSONALORDER_BIN");
			}
			CSRankManager.Instance.OnReciveChaosPlayerRankList(strLength, strContents);
			break;
		}
		case 214L:
		{
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("PCCOMMAND_GC_POPULARPOINT_GUILDORDER_BIN");
			}
			CSRankManager.Instance.OnReciveChaosGuildRankList(strLength, strContents);
			CSG20_1 uiManager = (CSG20_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g20_1");
			if (uiManager != null)
			{
				uiManager.RefreshGrid();
			}
			bool guildUIOpen = TSingleton<UIPrefabManager>.Instance.IsUIManger("g1_17");
			if (guildUIOpen)
			{
				TSingleton<UIPrefabManager>.Instance.UpdateGrid("g1_17", "g1_17_2_2_1_0_0_Grid", 0L);
			}
			break;
		}
		case 529L:
		{
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("PCCOMMAND_GC_COMPETE_ORDER_BIN");
			}
			CSRankManager.Instance.OnArrivedPVPRank(strLength, strContents);
			CSG20_1 uiManager = (CSG20_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g20_1");
			if (uiManager != null)
			{
				uiManager.RefreshGrid();
			}
			break;
		}
		default:
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("OnCommandWithVariableLengthString is defuat : Packet Error ID : " + HeaderPartPacket.Param.commandID);
			}
			break;
		}
	}

	private void OnTestPacket(int length, byte[] buffer)
	{
		int offset = 0;
		if (CSUtils.IsDebug())
		{
			UnityEngine.Debug.Log("TestPacket  Arrived");
		}
		// Each pass reads one record starting at the current offset. The loop ends only once length
		// reaches 0 or below, so it relies on every record using at least one byte.
		while (length > 0)
		{
			DralaTec.CInputBuffer cInputBuffer = new DralaTec.CInputBuffer(buffer, offset);
			int intValue = cInputBuffer.ReadVarint32();
			long longValue = cInputBuffer.ReadVarint64();
			string asciiText = cInputBuffer.ReadAsciiString();
			string unicodeText = cInputBuffer.ReadUnicodeString();
			offset += cInputBuffer.Length();
			length -= cInputBuffer.Length();
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("a:" + intValue + "   b:" + longValue);
			}
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("ascii:" + asciiText + "   unicodeStr:" + unicodeText);
			}
		}
	}

	/// <summary>
	/// Delegates to ConnectGameServer and returns its result.
	/// </summary>
	public bool ReConnectGameServer(long SvrID)
	{
		return ConnectGameServer(SvrID);
	}

	/// <summary>
	/// Toggles between two servers: on the share server it returns the origin server, and anywhere
	/// else it returns the share server. For example, with share 7 and origin 3, current 7 gives 3
	/// and current 3 gives 7.
	/// </summary>
	public long GetTargetServerID()
	{
		long shareServerID = LanvoTra.CSGlobalGameServerInfo.Instance.GetShareGameServerID();
		if (GlobalConfig.Instance.CurGameServerID == shareServerID)
		{
			return GlobalConfig.Instance.OriginGameServerID;
		}
		return shareServerID;
	}

	public void ReqChangeGameServer()
	{
		// The state flag is set before the request is sent.
		GlobalConfig.Instance.ReqChangeServerState = true;
		long targetServerID = GetTargetServerID();
		byte[] buffer = new byte[LanvoTra.VarParser.PACKETSIZE_64];
		DralaTec.COutputBuffer cOutputBuffer = new DralaTec.COutputBuffer(buffer);
		// Only the bytes actually written, as reported by cOutputBuffer.Length(), are sent, not
		// the whole buffer.
		cOutputBuffer.WriteVariant64(targetServerID);
		CSGameConnector.Instance.SendSerialPacket(LanvoTra.PacketCommandID.PCCOMMAND_CG_GAMESERVER_CHANGE_REQ, cOutputBuffer.Length(), buffer);
	}

	/// <summary>
	/// Connects to a listed server and starts login. It returns false without connecting when the
	/// server's ServerFlag is 4 and the player is not a GM, when the DNS lookup of a URL fails, or
	/// when a web-player policy check fails. A failed connect shows a message and returns false.
	/// </summary>
	public bool ConnectGameServer(long SvrID)
	{
		LanvoTra.CSGlobalGameServerInfo.GameServerData gameServerData = LanvoTra.CSGlobalGameServerInfo.Instance.GetGameServerData(SvrID);
		long serverPort = gameServerData.ServerPort;
		string address;
		if (gameServerData.useURL)
		{
			address = gameServerData.ServerURL;
		}
		else
		{
			// For non-URL servers, an IPAddress is built from ServerIP and its text form is used
			// as the address.
			IPAddress iPAddress = new IPAddress(gameServerData.ServerIP);
			address = iPAddress.ToString();
		}
		if (gameServerData.ServerFlag == 4 && !Instance.IsGM())
		{
			return false;
		}
		// Web player builds prefetch the socket policy before connecting, using port 20005 and a
		// 5000 ms timeout.
		if (GlobalConfig.IsWebPlayer())
		{
			bool policyFailed = true;
			if (!gameServerData.useURL)
			{
				if (Security.PrefetchSocketPolicy(address, 20005, 5000))
				{
					policyFailed = false;
				}
			}
			else
			{
				IPAddress[] hostAddresses;
				try
				{
					hostAddresses = Dns.GetHostAddresses(address);
				}
				catch (Exception ex)
				{
					if (CSUtils.IsDebug())
					{
						UnityEngine.Debug.Log("GetHostAddress " + ex);
					}
					return false;
				}
				// Each resolved address is tried in order. The first one that returns a policy
				// replaces address, so the connect uses that IP instead of the host name.
				foreach (IPAddress hostAddress in hostAddresses)
				{
					string hostAddressText = hostAddress.ToString();
					if (Security.PrefetchSocketPolicy(hostAddressText, 20005, 5000))
					{
						policyFailed = false;
						address = hostAddressText;
						break;
					}
				}
			}
			if (policyFailed)
			{
				MsgSystem2.Instance.OnMessage("SYS_CONNECTFAIL_ERROR_TEMPORARY", 999L, 0L, null, null, null);
				return false;
			}
		}
		else if (gameServerData.useURL)
		{
			try
			{
				// This lookup only checks that the name resolves; its result is discarded and the
				// host name is still passed to Connect.
				Dns.GetHostAddresses(address);
			}
			catch (Exception ex2)
			{
				if (CSUtils.IsDebug())
				{
					UnityEngine.Debug.Log("GetHostAddress " + ex2);
				}
				return false;
			}
			// Any address containing localhost is replaced with the loopback IP.
			if (address.Contains("localhost"))
			{
				address = "127.0.0.1";
			}
		}
		Exception e = null;
		if (CSGameConnector.Instance.Connect(address, (int)serverPort, out e))
		{
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("Game Server Connect OK " + SvrID);
			}
			CSGameConnector.Instance.DisableAlert = false;
			GlobalConfig.Instance.CurGameServerID = SvrID;
			// OriginGameServerID is updated only for non-share servers. Moving onto the share
			// server therefore keeps the home server ID, which the login request below and
			// GetTargetServerID both read.
			if (LanvoTra.CSGlobalGameServerInfo.Instance.GetShareGameServerID() != SvrID)
			{
				GlobalConfig.Instance.OriginGameServerID = SvrID;
			}
			CSGameConnector.Instance.RequestLoginToGameServer(GlobalConfig.Instance.OriginGameServerID);
			LanvoTra.CSGlobalGameServerInfo.GameServerData connectedServerData = LanvoTra.CSGlobalGameServerInfo.Instance.GetGameServerData(SvrID);
			if (connectedServerData != null)
			{
				GlobalConfig.Instance.CurGameServerName = connectedServerData.ServerName;
			}
			return true;
		}
		if (CSUtils.IsDebug())
		{
			UnityEngine.Debug.Log(address + " Game Server Connect FAIL");
		}
		MsgSystem2.Instance.OnMessage("SYS_CONNECTFAIL_SERVER_NORESPOND", 0L, 0L, null, null, null);
		return false;
	}

	private static void ChangeSceneToBattle()
	{
		TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.BATTLE);
	}

	/// <summary>
	/// The flag is set before the alarms refresh, so the update sees the new mail.
	/// </summary>
	private static void OnNewMailAlarm()
	{
		CSMailManager.Instance.IsHavingNewMail = true;
		TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
	}
}

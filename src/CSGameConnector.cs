/*
 * Connects the client to the game server and routes traffic both ways through one lazily created
 * singleton. Inbound events arrive through the base connector's overrides. Single variables,
 * commands, strings and serialized packets are forwarded to GlobalVar or CSPlayer. Category data
 * lists are split into two key pairs plus a payload, then dispatched to dungeon, guild, buff,
 * guild-battle, nation, trade and battle handlers, each of which finds or creates its entity and
 * applies the payload. Outbound requests write varints, floats or strings into a fixed-size byte
 * buffer and send it with a command ID. The m_disableAlert flag links Disconnect and
 * OnDisconnected so a deliberate disconnect raises no alert.
 */
using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;
using UnityEngine;

public class CSGameConnector : DralaTec.CSConnector2
{
	/// <summary>
	/// Holds the one connector. Every outbound method sends through Instance, so they all share
	/// this object and its alert flag.
	/// </summary>
	static private CSGameConnector instance;
	
	/// <summary>
	/// When true, OnDisconnected returns before doing anything. Disconnect sets it, Init clears it,
	/// and the DisableAlert property lets other code set it either way.
	/// </summary>
	private bool m_disableAlert;

	static public CSGameConnector Instance
	{
		get
		{
			// The getter only constructs the object and never calls Init. The alert flag therefore
			// keeps its default false until Init runs or someone sets it.
			if (instance == null)
				instance = new CSGameConnector();
			return instance;
		}
	}

	public override void Init()
	{
		base.Init();
		// Cleared after the base initialisation so that, once the connector is set up again, an
		// unexpected drop shows its message as before.
		m_disableAlert = false;
	}

	public bool DisableAlert
	{
		get { return m_disableAlert; }
		set { m_disableAlert = value; }
	}

	protected override string GetName()
	{
		return "CSGameConnector";
	}

	public override void Disconnect()
	{
		m_disableAlert = true;			//끊어지는 중에는 끊긴 메세지를 전달하면 안됩니다. 그리고 재접속 하지 않기 때문에 다시 켜 줄 필요 없습니다.
		// The flag is set before the base disconnect runs, so any OnDisconnected callback caused
		// by it already sees the flag and stays silent.
		base.Disconnect();
	}

	public override void OnDisconnected()				// 중간에 끊겼을 때
	{
		// The paired before and after debug lines show in the log whether a drop was suppressed by
		// the alert flag or handled.
		if (CSUtils.IsDebug() == true) Debug.Log("OnDisconnected before");
		if (m_disableAlert == true)			//끊어지는 중에는 끊긴 메세지를 전달하면 안됩니다.
			return;
		if (CSUtils.IsDebug() == true) Debug.Log("OnDisconnected after");
		// Three outcomes, checked in this order. A pending server change reconnects to the target
		// server. Otherwise a sleep-over disconnect shows its own message. Anything else shows the
		// generic game-server disconnect message. A server change wins even when the sleep-over
		// flag is also set.
		if (GlobalConfig.Instance.ReqChangeServerState == true)
		{
			long id = CSPlayer.Instance.GetTargetServerID();
			if (CSUtils.IsDebug() == true) Debug.Log("ChangeServer ConnectGameServer " + id);
			// The request flag is cleared before reconnecting, so a later drop is not treated as
			// another server change.
			GlobalConfig.Instance.ReqChangeServerState = false;
			// The loading view starts and the application configuration is reinitialised before
			// ConnectGameServer is called with the target server ID read just above.
			TSingleton<CSLoadingEffect>.Instance.LoadingViewStart(CSLoadingEffect.LoadingViewType.RandomImg);
			TSingleton<CSConfigManager>.Instance.InitApplication();
			CSPlayer.Instance.ConnectGameServer(id);
		}
		else if(CSPlayer.Instance.IsSleepOverDisconnect)
		{
			// This is a one-shot flag. Clearing it means the next unexpected drop falls through to
			// the generic message.
			CSPlayer.Instance.IsSleepOverDisconnect = false;
			List<long> list = new List<long>();
			// Both message branches pass the same one-element parameter list, and the remaining
			// arguments are zero or null.
			list.Add(120);
			MsgSystem2.Instance.OnMessage("SYS_ERROR_DISCONNECT_SLEEPOVER", 0, 0, null, list, null);
		}
		else
		{
		    List<long> list = new List<long>();
			list.Add(120);
			MsgSystem2.Instance.OnMessage("SYS_ERROR_DISCONNECT_GAMESERVER", 0, 0, null, list, null);	
		}
	}
	
	protected override void OnData(long Var, long Value)
	{
		// A single variable and its value go into the local player's variable store in GlobalVar.
		GlobalVar.Instance.UpdateMyVarOne(Var, Value);
	}

	/// <summary>
	/// 패킷 데이터 도착시
	/// 던젼용
	/// </summary>
	/// <param name="DataList"></param>
	/// <param name="CatagorieFirst"></param>
	/// <param name="CatagorieSecond"></param>
	protected void OnDungeonDataArrived(List<VarDataPair> DataList, VarDataPair CatagorieFirst, VarDataPair CatagorieSecond, long dungeonID)
	{
		// The second key pair chooses between the dungeon's own data and one of its teams. Here
		// dungeonID is the OwnerID that OnCatagorieData received. Only the dungeon branch records
		// it as the current dungeon.
		if (CatagorieSecond.Var == CommanderVariable.DUNGEON_EID)				// 던젼의 EID 
		{
			CSPlayer.Instance.CurDunID = dungeonID;
			bool newCreated;
		    // GetNewDungeon returns the existing dungeon or creates one. newCreated is only used
		    // for the debug message.
		    Dungeon dungeon = DungeonManager.Instance.GetNewDungeon(dungeonID, out newCreated);
			if (dungeon != null)
			{
				dungeon.UpdateDataPair(DataList);
				if (newCreated == true)
					if (CSUtils.IsDebug() == true)
						Debug.Log("새로운 던젼정보 와서 던젼 만들었음. " + dungeonID);
			}
		}
		else if (CatagorieSecond.Var == CommanderVariable.DUNGEON_TEAM_EID)		// 던젼의 팀 
		{
			bool newCreated;
		    Dungeon dungeon = DungeonManager.Instance.GetNewDungeon(dungeonID, out newCreated);
			if (dungeon != null)
			{
				bool newTeam;
			    // The team is keyed by the second pair's value, is created on first sight, and
			    // then receives the payload.
			    DunTeam team = dungeon.GetNewDunTeam(CatagorieSecond.Value, out newTeam);

				team.UpdateDataPair(DataList);
			}
		}
	}
	/// <summary>
	/// 패킷 데이터 도착시
	/// 던젼용 팀오브젝트 정보
	/// </summary>
	/// <param name="DataList"></param>
	/// <param name="CatagorieFirst"></param>
	/// <param name="CatagorieSecond"></param>
	protected void OnDungeonTroopsObjectDataArrived(List<VarDataPair> DataList, VarDataPair CatagorieFirst, VarDataPair CatagorieSecond, long dungeonID)
	{
		// Only troop-object entries are handled. The team is looked up, not created, from the
		// first pair's value cast to DungeonTeamType. For example, if the first pair's value is 1
		// and that team has not arrived yet, the branch below only logs the missing team.
		if (CatagorieSecond.Var == CommanderVariable.DUNGEON_TEAM_TROOPS_OBJECT_EID)
		{
			bool newCreated;
		    Dungeon dungeon = DungeonManager.Instance.GetNewDungeon(dungeonID, out newCreated);
			if (dungeon != null)
			{
				DunTeam team = dungeon.GetDunTeam((DungeonTeamType)CatagorieFirst.Value);
				if (team != null)
				{
				    bool newTo;
					DunTroopsObject dunTroopsObject = team.GetNewDunTroopObject(CatagorieSecond.Value, out newTo);
					if (dunTroopsObject == null)
					{
						Debug.Log("dunTroopsObject sprite 못찾음. " + CatagorieSecond.Value);
						return;
					}


					// The payload is applied before the ownership check, so GetData below reads
					// the owner value that came with this same packet.
					dunTroopsObject.UpdateDataPair(DataList);

					if (newTo == true)					// 새로 만들어 졌다면
					{
						long owner;
						dunTroopsObject.GetData(CommanderVariable.DUNGEON_TEAM_TROOPS_OBJECT_OWNER, out owner);
						// When the owner matches the local account ID, this object's ID is stored
						// as the player's troop object in DungeonManager. This happens only on
						// creation.
						if (owner == CSPlayer.Instance.GetMyAID())
						{
							DungeonManager.Instance.PlayerTOID = CatagorieSecond.Value;
						}

						// A newly created shield object becomes the team's shield object. Later
						// updates to an existing object never reassign it.
						if (dunTroopsObject.IsShield() == true)		//새로 만들어진놈이 쉴드 병사라면 
						{
							team.ShieldTroopObject = dunTroopsObject;			//방패로 인식시킴!
							if (CSUtils.IsDebug() == true) Debug.Log("쉴드와서 세팅 했음. ");
						}
					}

				}
				else
				{
					if (CSUtils.IsDebug() == true) Debug.Log("팀정보가 없는데 던젼 오브젝트 정보가 먼저 왔네???.  던젼 팀 아이디 : " + CatagorieFirst.Value + " 오브젝트 아이디 : " + CatagorieSecond.Value);
				}
			}
			else
			{
				if (CSUtils.IsDebug() == true) Debug.Log("던젼 못찾음 했음. " + dungeonID);
			}
		}
		
	}
	#region 핫타임
	/// <summary>
	/// 핫타임 정보 수신시
	/// </summary>
	/// <param name="DataList"></param>
	/// <param name="CatagorieFirst"></param>
	/// <param name="CatagorieSecond"></param>
	protected void OnGMBuffDataArrived(List<VarDataPair> DataList, VarDataPair CatagorieFirst, VarDataPair CatagorieSecond)
	{
		// Buffs are keyed by the second pair's value. After every update, created or not, the
		// hot-time icon is refreshed.
		if (CatagorieSecond.Var == GMBuffVariable.GMBUFF_EID)
		{
			bool newCreated = false;
			GMBuff gmBuff = CSGMBuffReserve.Instance.GetNewGMBuff(CatagorieSecond.Value, out newCreated);
			gmBuff.UpdateDataPair(DataList);
			TSingleton<CSUIManagerUtils>.Instance.UpdateHotTimeIcon();
			if (CSUtils.IsDebug() == true)
						Debug.Log("GMBuff Arrived  ID: " + CatagorieSecond.Value);
		}
	}
	#endregion

	#region 길드
	/// <summary>
	/// 길드 정보 수신시
	/// </summary>
	/// <param name="DataList"></param>
	/// <param name="CatagorieFirst"></param>
	/// <param name="CatagorieSecond"></param>
	protected void OnGuildDataArrived(List<VarDataPair> DataList, VarDataPair CatagorieFirst, VarDataPair CatagorieSecond)
	{
		bool newGuild;
		// The guild ID is the first pair's value, and Add_Guild finds or creates the guild. On
		// creation the first pair itself is written as a guild variable before any member,
		// building or guild data is handled.
		long guildID = CatagorieFirst.Value;
		Guild guild = GuildManager.Instance.Add_Guild(guildID, out newGuild);
		if (guild == null)
			return;

		if (newGuild == true)
		{
			bool isIgnore;
			guild.UpdateVar(CatagorieFirst.Var, CatagorieFirst.Value, out isIgnore);
		}

		// The member and building branches compare against raw numbers rather than named
		// constants. Their meaning is given only by the existing labels.
		if (CatagorieSecond.Var == 18102)				// 길드원
		{
			bool newMember;
			// A new member causes the key pair to be written on the guild, not on the member, and
			// then the payload goes to the member.
			GuildMember member = guild.Add_GuildMember(CatagorieSecond.Value, out newMember);
			if (member != null)
			{
				if (newMember == true)
				{
					bool isIgnore;
					guild.UpdateVar(CatagorieSecond.Var, CatagorieSecond.Value, out isIgnore);
				}
				member.UpdateDataPair(DataList);
			}
		}
		else if (CatagorieSecond.Var == 18202)		// 길드 건물
		{
			bool newBuilding;
			GuildBuilding building = guild.GetNewBuilding(CatagorieSecond.Value, out newBuilding);
			if (building != null)
			{
				if (newBuilding == true)
				{
					bool isIgnore;
					// Unlike the member branch, a new building receives the key pair on the
					// building itself before the payload.
					building.UpdateVar(CatagorieSecond.Var, CatagorieSecond.Value, out isIgnore);
				}
				building.UpdateDataPair(DataList);

				// If the g1_30 UI manager exists, it is re-initialised so it shows the updated
				// building.
				if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g1_30"))
				{
					CSG1_30 ui = (CSG1_30)TSingleton<UIPrefabManager>.Instance.GetUIManager("g1_30");
					ui.InitUI();
				}
			}
		}
		else if (CatagorieSecond.Var == GuildVariable.GUILD_EID)
		{
			// Only the guild's own category applies the payload to the guild object itself.
			guild.UpdateDataPair(DataList);
		}
	}
	#endregion
	
	#region 길드전
	/// <summary>
	/// 성 정보 수신시
	/// </summary>
	/// <param name="DataList"></param>
	/// <param name="CatagorieFirst"></param>
	/// <param name="CatagorieSecond"></param>
	protected void OnGuildBattleArrived(List<VarDataPair> DataList, VarDataPair CatagorieFirst, VarDataPair CatagorieSecond)
	{
		// Castles are created or found by catalog ID. The silver, member, guild and stamp handlers
		// below only look castles up, so a castle's data must arrive before any of its child data.
		if (CatagorieSecond.Var == GuildBattleVariable.CATALOG_ID)				// 정보용의 EID 
		{
			bool newCreated = false;
			CSGuildBattleCastle gbCastle = TSingleton<CSGuildBattleCastleManager>.Instance.SetGuildBattleCastle(CatagorieSecond.Value, out newCreated);
			gbCastle.UpdateDataPair(DataList);
			if (CSUtils.IsDebug() == true)
						Debug.Log("CSGuildBattleCastle Arrived  ID: " + CatagorieSecond.Value);
		}
	}
	#endregion	
	#region 길드전 실버
	/// <summary>
	/// 성 정보 수신시
	/// </summary>
	/// <param name="DataList"></param>
	/// <param name="CatagorieFirst"></param>
	/// <param name="CatagorieSecond"></param>
	protected void OnGuildBattleSilverArrived(List<VarDataPair> DataList, VarDataPair CatagorieFirst, VarDataPair CatagorieSecond)
	{
		if (CatagorieSecond.Var == GuildBattleSilverVariable.EID)				// 정보용의 EID 
		{
			// The parent castle is the first pair's value. If that castle is unknown, the silver
			// entry is dropped without a log.
			CSGuildBattleCastle guildB = TSingleton<CSGuildBattleCastleManager>.Instance.GetGuildBattleCastle(CatagorieFirst.Value);
			if(guildB != null)
			{
				bool newCreated = false;
				CSGuildBattleCastleSilver gbS = guildB.SetGuildBattleCastleSilver(CatagorieSecond.Value, out newCreated);
				gbS.UpdateDataPair(DataList);
			}
		}
	}
	#endregion	
	#region 길드전 경품
	/// <summary>
	/// 성 정보 수신시
	/// </summary>
	/// <param name="DataList"></param>
	/// <param name="CatagorieFirst"></param>
	/// <param name="CatagorieSecond"></param>
	protected void OnGuildBattleMemberArrived(List<VarDataPair> DataList, VarDataPair CatagorieFirst, VarDataPair CatagorieSecond)
	{
		if (CatagorieSecond.Var == GuildBattleMemberVariable.EID)				// 정보용의 EID 
		{
			// Same lookup-then-create pattern as the silver handler. Members of an unknown castle
			// are dropped silently.
			CSGuildBattleCastle guildB = TSingleton<CSGuildBattleCastleManager>.Instance.GetGuildBattleCastle(CatagorieFirst.Value);
			if(guildB != null)
			{
				bool newCreated = false;
				CSGuildBattleMember gbmember = guildB.SetGuildBattleMember(CatagorieSecond.Value, out newCreated);
				gbmember.UpdateDataPair(DataList);
			}
		}
	}
	#endregion	
	#region 길드전 규모
	/// <summary>
	/// 성 정보 수신시
	/// </summary>
	/// <param name="DataList"></param>
	/// <param name="CatagorieFirst"></param>
	/// <param name="CatagorieSecond"></param>
	protected void OnGuildBattleGuildArrived(List<VarDataPair> DataList, VarDataPair CatagorieFirst, VarDataPair CatagorieSecond)
	{
		if (CatagorieSecond.Var == GuildBattleGuildVariable.EID)				// 정보용의 EID 
		{
			// Same pattern again. Guild entries for a castle not yet received are ignored.
			CSGuildBattleCastle guildB = TSingleton<CSGuildBattleCastleManager>.Instance.GetGuildBattleCastle(CatagorieFirst.Value);
			if(guildB != null)
			{
				bool newCreated = false;
				CSGuildBattleGuild gbguild = guildB.SetGuildBattleGuild(CatagorieSecond.Value, out newCreated);
				gbguild.UpdateDataPair(DataList);
			}
		}
	}
	#endregion	
	#region 길드전 도장
	/// <summary>
	/// 성 정보 수신시
	/// </summary>
	/// <param name="DataList"></param>
	/// <param name="CatagorieFirst"></param>
	/// <param name="CatagorieSecond"></param>
	protected void OnGuildBattleStampArrived(List<VarDataPair> DataList, VarDataPair CatagorieFirst, VarDataPair CatagorieSecond)
	{
		if (CatagorieSecond.Var == GuildBattleStampVariable.EID)				// 정보용의 EID 
		{
			// Same pattern again. Stamp entries for an unknown castle are ignored.
			CSGuildBattleCastle guildB = TSingleton<CSGuildBattleCastleManager>.Instance.GetGuildBattleCastle(CatagorieFirst.Value);
			if(guildB != null)
			{
				bool newCreated = false;
				CSGuildBattleStamp gbstamp = guildB.SetGuildBattleStamp(CatagorieSecond.Value, out newCreated);
				gbstamp.UpdateDataPair(DataList);
			}
		}
	}
	#endregion	
	
	/// <summary>
	/// 커멘드 신호를 받았을때
	/// </summary>
	protected override void OnCommand(PacketCommandID CommandID, VarOwnerType type, long OwnerID)				// 커맨드도 착
	{

		// Commands are forwarded unchanged to CSPlayer, which does all the interpretation.
		CSPlayer.Instance.OnCommand(CommandID, type, OwnerID);
	}

	/// <summary>
	/// 문자열 패킷 도착시
	/// </summary>
	/// <param name="varType"></param>
	/// <param name="length"></param>
	/// <param name="type"></param>
	/// <param name="OwnerID"></param>
	/// <param name="buf"></param>
	protected override void OnVariableString(int varType, int length, VarOwnerType type, long OwnerID, params byte[] buf)	// 문자열 패킷도착시
	{
		// The string payload and its length pass straight through to CSPlayer.
		CSPlayer.Instance.OnVariableString(varType, length, type, OwnerID, buf);
	}


	/// <summary> 
	/// 개별 패킷 받았을 때 
	/// </summary> 
	protected override void OnCommandWithVariableLengthString(CommandPacketWithVariableLenStringHeaderPart HeaderPartPacket, int strLength, params byte[] strContents)			// 문자열 결합패킷
	{
		// Command headers that carry variable-length strings are handled entirely by CSPlayer.
		CSPlayer.Instance.OnCommandWithVariableLengthString(HeaderPartPacket, strLength, strContents);
	}

	protected override void OnBinaryPacketArrived(BinaryPacketHeaderPart HeaderPartPacket, int strLength, params byte[] strContents)			// 문자열 결합패킷
	{
		// Binary packets go to CSPlayer's player-side handler with their header, length and bytes.
		CSPlayer.Instance.OnBinaryPacketArrivedOnPlayer(HeaderPartPacket, strLength, strContents);
	}

	/// <summary>
	/// 시리얼 패킷 받았을 때
	/// </summary>
	/// <param name="a_PacketCommanderID"></param>
	/// <param name="dataLength"></param>
	/// <param name="DataBuf"></param>
	protected override void OnSerializedPacketArrived(int a_PacketCommanderID, int dataLength, params byte[] DataBuf)
	{
		// Serialized packets are processed by CSPlayer using the command ID and the byte count.
		CSPlayer.Instance.ProcessSerializedPacket(a_PacketCommanderID, dataLength, DataBuf);
	}

	/// <summary>
	/// 데이터 목록에서 변수 값 찾기. 없으면 -1.
	/// </summary>
	public static long GetValueFromDataList(long Var, List<VarDataPair> DataList)
	{
		// This is a linear scan that returns the first match. For example, the list (5,10),(7,3)
		// gives 3 for Var 7 and -1 for Var 9. An empty list gives -1, so a stored value of -1
		// cannot be told apart from a missing one.
		for (int i = 0; i < DataList.Count; i++)
		{
			VarDataPair pair = DataList[i];
			if (pair.Var == Var)
				return pair.Value;
		}
		return -1;
	}

	#region 채팅
	public void RequestLoginToChattingChannel()
	{
		long myAID = CSPlayer.Instance.GetMyAID();
		// The auth code is cached on CSPlayer by RequestLoginToGameServer. Calling this earlier
		// sends whatever value CSPlayer held before.
		long authCode = CSPlayer.Instance.AuthCode;

		// A 64-byte buffer holds the two varints. op.Length() reports how many bytes were written
		// and is passed as the packet length alongside the buffer.
		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);
		op.WriteVariant64(myAID);
		op.WriteVariant64(authCode);

		Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_REQUEST_LOGIN_CHATTING, op.Length(), buf);
	}

	public void RequestMakeChannel(string name)
	{
		VariableStringPacket_Parameter param = new VariableStringPacket_Parameter();
		// The make, join and leave requests differ only in the command ID set here and in par1.
		// Join and leave put the channel ID, looked up by name, into par1. Make leaves par1 at its
		// default.
		param.commandID = 16;
		SendCommandWithVariableUnicodeString(param, name, VarOwnerType.Character, 0);
	}

	public void RequestJoinChannel(string name)
	{
		VariableStringPacket_Parameter param = new VariableStringPacket_Parameter();
		param.commandID = 17;
		param.par1 = CSPlayer.Instance.GetChannelID(name);
		if (CSUtils.IsDebug())
			Debug.Log("Join channelID : " + param.par1.ToString());
		SendCommandWithVariableUnicodeString(param, name, VarOwnerType.Character, 0);
	}

	public void RequestLeaveChannel(string name)
	{
		VariableStringPacket_Parameter param = new VariableStringPacket_Parameter();
		param.commandID = 18;
		param.par1 = CSPlayer.Instance.GetChannelID(name);
		SendCommandWithVariableUnicodeString(param, name, VarOwnerType.Character, 0);
	}

	public void SendChattingNew(string a_message, long a_channelID)
	{
		// Channel 999 is the whisper channel. The text goes to the stored whisper target instead,
		// is dropped when no target is set, and in both cases no chat packet is sent.
		if (a_channelID == 999)			// 귓속말 채널
		{
			if (CSChatManager.Instance.WhisperUserName != null)
				Instance.SendWhisper(a_message, CSChatManager.Instance.WhisperUserName);
			return;
		}

		// The 1024-byte buffer is used because the message is written as a Unicode string after
		// the channel ID.
		byte[] buf = new byte[VarParser.PACKETSIZE_1024];
		DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);
		op.WriteVariant64(a_channelID);
		op.WriteUnicodeString(a_message);

		Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_MESSAGE_CHATTING, op.Length(), buf);
	}

	public void SendChattingLinkNew(long a_channelID, long a_parType, long a_ParValue)
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);
		// Field order is channel, link type, then link value.
		op.WriteVariant64(a_channelID);
		op.WriteVariant64(a_parType);
		op.WriteVariant64(a_ParValue);

		Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_MESSAGE_CHATTING_LINK, op.Length(), buf);
	}

	public void Request_ChatLInkInfo_User(long a_userAID)
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);
		op.WriteVariant64(a_userAID);

		Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_REQ_CHATLINK_USER, op.Length(), buf);
	}

	/// <summary>
	/// The champion and item requests both write the owner's account ID first and then the object's
	/// UID.
	/// </summary>
	public void Request_ChatLInkInfo_Champion(long a_userAID, long a_cmdUID)
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);
		op.WriteVariant64(a_userAID);
		op.WriteVariant64(a_cmdUID);

		Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_REQ_CHATLINK_CHAMPION, op.Length(), buf);
	}

	public void Request_ChatLInkInfo_Item(long a_userAID, long a_itemUID)
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);
		op.WriteVariant64(a_userAID);
		op.WriteVariant64(a_itemUID);

		Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_REQ_CHATLINK_ITEM, op.Length(), buf);
	}

	public void OnReceive_ChatLInkInfo_User(long a_userAID)
	{
		// Opens the s1_3 UI with the user's account ID as its value.
		TSingleton<UIPrefabManager>.Instance.UIValOpen("s1_3", 0, a_userAID, false);
	}

	public void OnReceive_ChatLInkInfo_Champion(long a_userAID, long a_cmdUID)
	{
		// The commander must already be in CSPlayer's data for that user. Otherwise an error is
		// logged and no UI opens.
		Commander commander = CSPlayer.Instance.GetCommander(a_userAID, a_cmdUID);
		if (commander != null)
		{
			TSingleton<UIPrefabManager>.Instance.UIValOpen("s1_4", 0, a_cmdUID, false);
		}
		else
		{
			Debug.LogError("OnReceive_ChatLInkInfo_Champion  cmdUID is null = " + a_cmdUID);
		}
	}

	public void OnReceive_ChatLInkInfo_Item(long a_userAID, long a_itemUID)
	{
		ItemComponent item = CSPlayer.Instance.GetItemByUID(a_userAID, a_itemUID);
		if (item != null)
		{
			long itemTID = item.GetItemTID();
			// The item's template ID is mapped to an item type. Jewel types open s1_10 and all
			// other types open s1_5, both with the item UID.
			long itemType = CSItemBasicInfo.Instance.GetItemType_TID(itemTID);
			bool isJewel = CSItemBasicInfo.Instance.IsJewelItem(itemType);
			if (isJewel)
				TSingleton<UIPrefabManager>.Instance.UIValOpen("s1_10", 0, a_itemUID, false);
			else
				TSingleton<UIPrefabManager>.Instance.UIValOpen("s1_5", 0, a_itemUID, false);
		}
		else
		{
			Debug.LogError("Request_ChatLInkInfo_Item  itemUID is null = " + a_itemUID);
		}
	}
	#endregion

	/// <summary>
	/// 카테고리 데이터 왔을 때.
	/// 개인 정보라면.
	/// </summary>
	/// <param name="DataList"></param>
	/// <param name="OwnerID"></param>
	protected override void OnCatagorieData(List<VarDataPair> DataList, long OwnerID)
	{
		// A category packet needs two key pairs and at least one data pair. Two entries or fewer
		// are ignored.
		if (DataList.Count < 3)
			return;
		VarDataPair CatagorieFirst = DataList[0];
		VarDataPair CatagorieSecond = DataList[1];
		// The two key pairs are removed from the caller's list in place. After the first removal
		// the former second entry moves to index 0, so two removals at index 0 drop both keys.
		// Every handler then receives only the payload pairs.
		DataList.RemoveAt(0);
		DataList.RemoveAt(0);
		
		// The first pair's variable selects the category. Dungeon, guild, hot-time and
		// guild-battle categories are tested first, and anything else is treated as player-owned
		// data.
		if (CatagorieFirst.Var == CommanderVariable.DUNGEON_EID)		// 던젼정보 
		{
			OnDungeonDataArrived(DataList, CatagorieFirst, CatagorieSecond, OwnerID);
		}
		else if (CatagorieFirst.Var == CommanderVariable.DUNGEON_TEAM_EID)		// 던젼 팀 오브젝트 정보
		{
			OnDungeonTroopsObjectDataArrived(DataList, CatagorieFirst, CatagorieSecond, OwnerID);
		}
		else if (CatagorieFirst.Var == GuildVariable.GUILD_EID)
		{
			OnGuildDataArrived(DataList, CatagorieFirst, CatagorieSecond);		// 길드 정보
		}
		#region 핫타임
		else if (CatagorieFirst.Var == PacketCommandVariables.c_gm_buff_catagorie_id)
		{
			OnGMBuffDataArrived(DataList, CatagorieFirst, CatagorieSecond);		// 핫타임 정보
		}
		#endregion
		#region 길드전	
		else if (CatagorieFirst.Var == PacketCommandVariables.c_guildbattle_catagorie_id)
		{
			OnGuildBattleArrived(DataList, CatagorieFirst, CatagorieSecond);		// 길드전 정보
		}
		else if (CatagorieFirst.Var == PacketCommandVariables.c_guildbattlesilver_catagorie_id)
		{
			OnGuildBattleSilverArrived(DataList, CatagorieFirst, CatagorieSecond);		// 길드전실버 정보
		}
		else if (CatagorieFirst.Var == PacketCommandVariables.c_guildbattlemember_catagorie_id)
		{
			OnGuildBattleMemberArrived(DataList, CatagorieFirst, CatagorieSecond);		// 길드전경품 정보
		}
		else if (CatagorieFirst.Var == PacketCommandVariables.c_guildbattleguild_catagorie_id)
		{
			OnGuildBattleGuildArrived(DataList, CatagorieFirst, CatagorieSecond);		// 길드전규모 정보
		}
		else if (CatagorieFirst.Var == PacketCommandVariables.c_guildbattlestamp_catagorie_id)
		{
			OnGuildBattleStampArrived(DataList, CatagorieFirst, CatagorieSecond);		// 길드전도장 정보
		}
		#endregion		
		else			// 유저 정보일시
		{
			bool isMyCharacter = true;
			// An owner ID of 0 or the local account ID counts as the local player. Any other owner
			// marks the data as another player's.
			if (OwnerID != 0 && OwnerID != CSPlayer.Instance.GetMyAID())
			{
				isMyCharacter = false;
			}

			if (CatagorieFirst.Var == NationVariable.NATION_EID)
			{
				// A negative nation ID aborts the whole packet after debug logging.
				if (CatagorieFirst.Value < 0)
				{
					if (CSUtils.IsDebug() == true) Debug.LogError("Nation ID error: " + CatagorieFirst.Value);
					if (CSUtils.IsDebug() == true) Debug.LogError("Second Var Type : " + CatagorieFirst.Var);
					return;
				}


				// The owner's player info is fetched by OwnerID, and the nation is found or
				// created from it. A null nation is reported as a critical error and the packet is
				// dropped.
				PlayerInfoManager ownerPlayer = CSPlayer.Instance.GetPlayerInfo(OwnerID);
				Nation nation = ownerPlayer.AddNewNation(CatagorieFirst.Value);
				if (nation == null)
				{
					SMTrace.printCriticalError("Cannot find Nation : " + CatagorieFirst.Value);
					return;
				}


				//두번째 배치값 체크
				if (CatagorieSecond.Var == CommanderVariable.COMMANDER_EID)
				{
					bool isNew;
					Commander commander = nation.AddNewCommander(CatagorieSecond.Value, out isNew);

					// For commanders the payload is applied first. The key pair is written
					// afterwards, and only on creation.
					commander.UpdateDataPair(DataList);

					if (isNew == true)
					{
						bool isIgnore;
						commander.Update(CatagorieSecond.Var, CatagorieSecond.Value, out isIgnore);

						if (isMyCharacter)			//내 장수만. 새로 온 것이야...^^
						{
							// Only the local player's new commanders are registered with the
							// dictionary manager, and only outside the title scene.
							if (TSingleton<CSGameUpdator>.Instance.IsTitleScene == false)
								TSingleton<CSDicDataManager>.Instance.SetNewCommander(CatagorieSecond.Value, isNew);
						}
						else
						{
							if (CSUtils.IsDebug() == true)
								Debug.Log("다른 유저 장수 추가 " + CatagorieSecond.Value);
						}
					}
				}
				else if (CatagorieSecond.Var == ItemVariable.EID)
				{
					bool isNew;
					// AddNewItem receives the payload as well, and then the payload is applied
					// again through UpdateDataPair. The spirit condition is refreshed on the local
					// player's nation using this item's template ID, even when the item belongs to
					// another owner.
					ItemComponent item = nation.AddNewItem(CatagorieSecond.Value, DataList, out isNew);

					item.UpdateDataPair(DataList);
					long changedTID = item.GetItemTID();

					CSPlayer.Instance.GetPlayerNation().UpdateSpiritCondition(changedTID);

					if (TSingleton<CSGameUpdator>.Instance.IsTitleScene == false)
					{
						// Outside the title scene, alarms are refreshed only while the mail
						// manager's update flag is set. New-item registration is limited to the
						// local player's items.
						if (CSMailManager.Instance.IsUpdateAlarm == true)
						{
							TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
						}

						if (isNew == true && isMyCharacter)
						{
							TSingleton<CSDicDataManager>.Instance.SetNewItem(CatagorieSecond.Value, isNew);
						}
					}

				}
				else if (CatagorieSecond.Var == TroopsPosVariable.EID)
				{
					bool isNew;
					TroopsPos troopPos = nation.AddNewTroopsPos(CatagorieSecond.Value, DataList, out isNew);
					// Troop positions, star effects and formation positions all apply the payload
					// first and then write the key pair on creation.
					troopPos.UpdateDataPair(DataList);
					if (isNew == true)
					{
						bool isIgnore;
						troopPos.Update(CatagorieSecond.Var, CatagorieSecond.Value, out isIgnore);
					}

				}
				else if (CatagorieSecond.Var == StarEffectVariable.EID)
				{
					bool isNew;
					StarEffect starEffect = nation.AddStarEffect(CatagorieSecond.Value, DataList, out isNew);

					starEffect.UpdateDataPair(DataList);
					if (isNew == true)
					{
						bool isIgnore;
						starEffect.Update(CatagorieSecond.Var, CatagorieSecond.Value, out isIgnore);
					}
				}
				else if (CatagorieSecond.Var == FormationPosVariable.EID)
				{
					bool isNew;
					FormationPos formationPos = nation.AddNewFormationPos(CatagorieSecond.Value, DataList, out isNew);
					formationPos.UpdateDataPair(DataList);
					if (isNew == true)
					{
						bool isIgnore;
						formationPos.Update(CatagorieSecond.Var, CatagorieSecond.Value, out isIgnore);
					}
				}
				else if (CatagorieSecond.Var == UserBuildingVariable.EID)
				{
					bool isNew;
					UserBuilding building = nation.AddNewUserBuilding(CatagorieSecond.Value, DataList, out isNew);

					building.UpdateDataPair(DataList);
					// A new building receives its key pair only outside the title scene. During
					// the title scene only the payload is applied.
					if (isNew == true)
					{
						if (TSingleton<CSGameUpdator>.Instance.IsTitleScene == false)
						{
							bool isIgnore;
							building.Update(CatagorieSecond.Var, CatagorieSecond.Value, out isIgnore);
						}
					}
				}
				else if (CatagorieSecond.Var == UserCommandVariable.EID)
				{
					bool isNew;
					UserCommand userCommand = nation.AddNewUserCommand(CatagorieSecond.Value, DataList, out isNew);

					// From here on, several kinds write the key pair before the payload and skip
					// the entry when the add call returns null.
					if (userCommand != null)
					{
						bool isIgnore;
						userCommand.Update(CatagorieSecond.Var, CatagorieSecond.Value, out isIgnore);
						userCommand.UpdateDataPair(DataList);
					}
				}
				else if (CatagorieSecond.Var == NationVariable.NATION_EID)
				{
					nation.UpdateDataPair(DataList);
				}
				else if (CatagorieSecond.Var == QuestIngVariable.EID)
				{
					bool isNew;
					QuestIng questIng = nation.AddNewQuestIng(CatagorieSecond.Value, DataList, out isNew);
					if (questIng != null)
					{
						bool isIgnore;
						questIng.Update(CatagorieSecond.Var, CatagorieSecond.Value, out isIgnore);
						questIng.UpdateDataPair(DataList);
						// Every quest update is passed to AddFinishedQuest. The alarm refresh
						// happens only when this nation is the local player's nation. The object
						// casts force a reference comparison even if the type overloads ==.
						nation.AddFinishedQuest(questIng);

						if ((object)CSPlayer.Instance.GetPlayerNation() == (object)nation)
						{
							TSingleton<CSUIManagerUtils>.Instance.OnUpdateAlarm();
						}
					}
				}
				else if (CatagorieSecond.Var == CSNikeShopItemVariable.EID)
				{
					bool isNew;
					CSNikeShopItem nikeShopItem = nation.AddNikeShopItem(CatagorieSecond.Value, out isNew);
					// Shop, spirit-shop and lucky-temple entries are found or created by ID and
					// receive only the payload. No key pair is written.
					nikeShopItem.UpdateDataPair(DataList);
				}
				else if (CatagorieSecond.Var == PacketCommandVariables.c_Catagorie_spiritshop_EID)
				{
					if (CSUtils.IsDebug() == true)
						Debug.Log("무혼 수집 데이터a 왔음." + CatagorieSecond.Value);
					bool isNew;
					CSSpiritShopItem spiritShopItem = nation.AddSpiritShopItem(CatagorieSecond.Value, out isNew);
					spiritShopItem.UpdateDataPair(DataList);
				}
				else if (CatagorieSecond.Var == CSLuckyTempleItemVariable.EID)
				{
					bool isNew;
					CSLuckyTempleItem luckyTempleItem = nation.AddLuckyTempleItem(CatagorieSecond.Value, out isNew);
					luckyTempleItem.UpdateDataPair(DataList);
				}
				else if (CatagorieSecond.Var == PacketCommandVariables.c_Catagorie_champhistory_EID)
				{
					bool isNew;
					ChampHistory champHistory = nation.AddChampHistory(CatagorieSecond.Value, out isNew);
					if (champHistory != null)
					{
						bool isIgnore;
						champHistory.Update(CatagorieSecond.Var, CatagorieSecond.Value, out isIgnore);
						champHistory.UpdateDataPair(DataList);
					}
				}
				else if (CatagorieSecond.Var == PlayerBufVariable.EID)
				{
					bool isNew;
					PlayerBuf playerBuf = nation.AddNewPlayerBuf(CatagorieSecond.Value, DataList, out isNew);
					if (playerBuf != null)
					{
						bool isIgnore;
						playerBuf.Update(CatagorieSecond.Var, CatagorieSecond.Value, out isIgnore);
						playerBuf.UpdateDataPair(DataList);

						// The buff type is read from the PBUFF_TYPE column of the PBuff CSV table,
						// keyed by this buff's ID. A level-up type updates the stipend only when
						// the buff is new. A defense type re-initialises the g1_30 UI on every
						// update.
						long bufType = CSVDataParser.Instance.GetCSVIntData("PBuff", "PBUFF_TYPE", CatagorieSecond.Value);

						if (isNew == true)
						{
							if (bufType == (long)BuffType.KIND_LEVELUP)
							{
								CSStipendInfo.Instance.UpdateStipendByBuffID(CatagorieSecond.Value);
							}
						}

						if (bufType == (long)BuffType.KIND_DEFENSE)
						{
							if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g1_30"))
							{
								CSG1_30 ui = (CSG1_30)TSingleton<UIPrefabManager>.Instance.GetUIManager("g1_30");
								ui.InitUI();
							}
						}
					}
				}
				else if (CatagorieSecond.Var == PacketCommandVariables.c_Catagorie_buiditemlog_EID)
				{
					bool isNew;
					BItemLog buiItemLog = nation.AddNewBItemLog(CatagorieSecond.Value, DataList, out isNew);
					if (buiItemLog != null)
					{
						bool isIgnore;
						buiItemLog.Update(CatagorieSecond.Var, CatagorieSecond.Value, out isIgnore);
						buiItemLog.UpdateDataPair(DataList);
					}
				}
				else if (CatagorieSecond.Var == PacketCommandVariables.c_Catagorie_PMisson_EID)
				{
					bool isNew;
					SMission sMission = nation.AddNewSMission(CatagorieSecond.Value, DataList, out isNew);
					if (sMission != null)
					{
						bool isIgnore;
						sMission.Update(CatagorieSecond.Var, CatagorieSecond.Value, out isIgnore);
						sMission.UpdateDataPair(DataList);
					}
				}
				else if (CatagorieSecond.Var == CSPrivateBuffVariable.EID)
				{
					bool isNew = false;
					// The private buff is found or created, updated with the key pair and then the
					// payload, and the buff icon is refreshed. The debug log runs even when no
					// buff was returned.
					CSPrivateBuff privBuff = nation.GetNewPrivateBuff(CatagorieSecond.Value, out isNew);
					if (privBuff != null)
					{
						privBuff.Update(CatagorieSecond.Var, CatagorieSecond.Value, out isNew);
						privBuff.UpdateDataPair(DataList);
						TSingleton<CSUIManagerUtils>.Instance.UpdatePriBuffIcon();
					}
					if (CSUtils.IsDebug() == true)
						Debug.Log("Private Buff ID: " + CatagorieSecond.Value);
				}
				#region 위인타파
				else if (CatagorieSecond.Var == CSChanceVariable.EID)
				{
					if (CSUtils.IsDebug() == true)
						Debug.Log("미션 데이터 왔음." + CatagorieSecond.Value);
					bool isNew;
					CSChance csChance = nation.AddChance(CatagorieSecond.Value, out isNew);
					csChance.UpdateDataPair(DataList);
					//서일수치 레드닷 갱신_군사개혁
					if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g2_3"))
						TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
					//위인일수치 레드닷 갱신_가을 이벤트
					if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g1_16"))
						TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();

					//이벤트던전 레드닷 갱신_가을 이벤트
					if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g46_4"))
						TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();

				}
				#endregion
				#region 계책
				else if (CatagorieSecond.Var == CSTactSlotVariable.EID)
				{
					if(CSUtils.IsDebug() == true)
						Debug.Log("계책 슬롯 데이터 왔음." + CatagorieSecond.Value);
					bool isNew;
					CSTactSlot csTSlot = nation.AddTactSlot(CatagorieSecond.Value, out isNew);
					csTSlot.UpdateDataPair(DataList);
				}
				#endregion
				#region 평판
				else if (CatagorieSecond.Var == CSReputationVariable.EID)
				{
					if (CSUtils.IsDebug() == true)
						Debug.Log("평판 데이터 왔음." + CatagorieSecond.Value);
					bool isNew;
					CSReputation csReputation = nation.AddReputation(CatagorieSecond.Value, out isNew);
					csReputation.UpdateDataPair(DataList);
				}
				#endregion
			}
			else if (CatagorieFirst.Var == UserVariable.USER_EID)
			{
				PlayerInfoManager playerInfoManager = CSPlayer.Instance.GetPlayerInfo(OwnerID);

				// User data is applied to the owner's player info. The achievement event then
				// reports the level returned by GetPlayerLevel(0), whatever the OwnerID was.
				CSPlayer.Instance.UpdateNormalData(playerInfoManager, DataList, OwnerID);

				long level = CSUsersInfo.Instance.GetPlayerLevel(0);
				TSingleton<SGGoogleManager>.Instance.AchivementEventOccur(AchievementEventName.playerLevel, level);
			}
			else if (CatagorieFirst.Var == CommanderVariable.COMMANDER_EID)
			{
				PlayerInfoManager ownerPlayer = CSPlayer.Instance.GetPlayerInfo(OwnerID);
				// The commander is looked up, not created. Only ITEM_1 entries for a known
				// commander add an item and apply the payload. Other cases are ignored.
				Commander commander = ownerPlayer.GetCommander(CatagorieFirst.Value);
				if (commander != null)
				{
					if (CatagorieSecond.Var == CommanderVariable.ITEM_1)
					{
						bool isNew;
						ItemComponent item = commander.AddNewItem(CatagorieSecond.Value, out isNew);
						if (item != null)
						{
							item.UpdateDataPair(DataList);
						}
					}
				}
			}
			else if (CatagorieFirst.Var == PacketCommandVariables.c_Catagorie_gloabalInfo_ID)			// 전역 정보
			{
				// Global and statistics categories both feed the same GlobalInfo object.
				GlobalInfo.Instance.UpdateDataPair(DataList);

			}
			else if (CatagorieFirst.Var == PacketCommandVariables.c_Catagorie_statisticsInfo_ID)			// 전역 정보
			{
				GlobalInfo.Instance.UpdateDataPair(DataList);
			}
			else if (CatagorieFirst.Var == BattleObjectVariable.EID)
			{
				// AddNewBattleObject is called with the first pair's value. The second pair then
				// chooses a buff on that object or the object's own data.
				CSBattleObject newObject = CSBattleObjectMgr.Instance.m_Battledata.AddNewBattleObject(CatagorieFirst.Value);
				if (CatagorieSecond.Var == BuffVariable.EID)
				{
					CSBuff newbuff = newObject.Add_Buff(CatagorieSecond.Value);
					newbuff.UpdateDataPair(DataList);
				}
				else if (CatagorieSecond.Var == BattleObjectVariable.EID)
				{
					newObject.UpdateDataPair(CatagorieFirst.Value, DataList);
				}
			}
			else if (CatagorieFirst.Var == BattleFieldVariable.EID)
			{
				// Battlefield data goes to the battle object manager as a whole.
				CSBattleObjectMgr.Instance.UpdateDataPair(DataList);
			}

			else if (CatagorieFirst.Var == PacketCommandVariables.c_Catagorie_tacticObject_ID)
			{
				if (CatagorieSecond.Var == PacketCommandVariables.c_Catagorie_tacticObject_EID)
				{
					// Tactic objects are keyed by the commander UID from the first pair and the
					// tactic ID from the second.
					long cmdUID = CatagorieFirst.Value;
					long tacTID = CatagorieSecond.Value;
					CSTactObject newObject = CSBattleObjectMgr.Instance.AddTactObject(cmdUID, tacTID);
					newObject.UpdateDataPair(DataList);
					if (CSUtils.IsDebug() == true)
						Debug.Log("TactObject Data Arrived. AID:" + cmdUID + " index:" + tacTID);
				}
			}
			else if (CatagorieFirst.Var == DungeonUserListVariable.EID)
			{
				// The dungeon user list is replaced or updated using the first pair's value as its
				// key.
				CSDungeonChannelMgr.Instance.UpdateDunUserList(DataList, CatagorieFirst.Value);
			}
			else if (CatagorieFirst.Var == TradeVariable.EID)					//매물 
			{
				// A trade is keyed by the seller's account ID and the trade EID. The second
				// variable picks the trade body, an attached item (only for item trades) or an
				// attached commander (only for commander trades). A mismatched trade type is
				// skipped.
				long userAID = CatagorieFirst.Value;
				long tradeEID = CatagorieSecond.Value;
				bool newCreated;
			    Trade trade = TradeManager.Instance.GetNewTrade(userAID, tradeEID, out newCreated);
				if (trade != null)
				{
					if (CatagorieSecond.Var == TradeVariable.TRADE_ITEM)
					{
						trade.UpdateDataPair(DataList);
					}
					else if (CatagorieSecond.Var == CommanderVariable.ITEM_1)
					{
						if (trade.GetMyType() == TRADE_TYPE.ITEM)
						{
							TradeItem tradeItem = (TradeItem)trade;
							tradeItem.m_attatchedItem.UpdateDataPair(DataList);
						}
					}
					else if (CatagorieSecond.Var == CommanderVariable.EID)
					{
						if (trade.GetMyType() == TRADE_TYPE.COMMANDER)
						{
							TradeCommander tradeCommander = (TradeCommander)trade;
							tradeCommander.m_attatchedCommander.UpdateDataPair(DataList);
							bool isIgnore;
							// As with nation commanders, the attached commander gets the payload
							// first and then its key pair.
							tradeCommander.m_attatchedCommander.Update(CatagorieSecond.Var, CatagorieSecond.Value, out isIgnore);
						}
					}
				}
			}
			else
			{
				// Unknown categories are only logged, and only in debug builds.
				if (CSUtils.IsDebug()) Debug.Log(" Outof Catagorie " + CatagorieFirst.Var);
			}
		}
	}

	#region 게임 서버에 로그인 시도
	/// <summary>
	/// 게임 서버에 로그인 하러 키 줌.
	/// </summary>
	public void RequestLoginToGameServer(long serverID)
	{
		long myPubID;
		// The public account ID and the auth code come from GlobalVar. The auth code is also
		// cached on CSPlayer for the later chat login.
		GlobalVar.Instance.GetMyVar(CommanderVariable.PUBILC_AID, out myPubID);

		long pubAuthCode;
		GlobalVar.Instance.GetMyVar(VarParser.VARIANT_USERAUTHCODE, out pubAuthCode);

		CSPlayer.Instance.AuthCode = pubAuthCode;

		if (CSUtils.IsDebug())
			Debug.Log("111 PCOMMANDID_CG_REQUEST_LOGIN pubID: " + myPubID);

		string smartphoneInfo = CSUtils.Instance.GetSmartPhoneInfo();

		byte[] buf = new byte[VarParser.PACKETSIZE_1024];
		DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);
		// The field order sets the packet layout: public ID, auth code, server ID, platform enum
		// as an integer, executable version, then the device info string.
		op.WriteVariant64(myPubID);
		op.WriteVariant64(pubAuthCode);
		op.WriteVariant64(serverID);
		op.WriteVariant64((int)Application.platform);
		op.WriteVariant64(GlobalConfig.Instance.ExeVer);
		op.WriteUnicodeString(smartphoneInfo);

		Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_REQUEST_LOGIN, op.Length(), buf);
	}
	#endregion

	#region 타 유저 정보 요청.
	/// <summary>
	/// 일단 필수 정보만
	/// </summary>

	public void RequestUserInfo(long userAID)
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);
		op.WriteVariant64(userAID);

		Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_REQ_OTHERPLAYERINFO, op.Length(), buf);
	}
	#endregion


	public void RequestContinueGame()
	{
	}


	public void RequestEquipItem(long itemID, long commanderID, long ItemIndex)
	{
		//커멘드 EID+방번호+이벤트 방일시 유저EID [4bytes]
		//아이템 ID [4bytes]
		//아이템 슬롯 번호 [대상 부대 커멘드 아이템 슬롯 1~3] [4~~bytes]
		long userAID = CSPlayer.Instance.GetMyAID();


		// Equipping sends three separate variable messages in a fixed order: commander, item
		// template, then slot index. All three use the Character owner type and the local account
		// ID.
		SendVarOne(CommanderVariable.COMMAND_EID, commanderID, VarOwnerType.Character, userAID);
		SendVarOne(ItemVariable.TID, itemID, VarOwnerType.Character, userAID);
		SendVarOne(ItemVariable.INDEX, ItemIndex, VarOwnerType.Character, userAID);
	}


	public void RequestUnEquipItem(long itemID, long commanderID, long wantedIndex)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("장비 착용 요청 " + itemID + " " + wantedIndex);
		}
		//커멘드 EID+방번호+이벤트 방일시 유저EID [4bytes]
		//아이템 ID [4bytes]
		//사용하지 않음. 아이템 슬롯 번호 [대상 부대 커멘드 아이템 슬롯 1~3] [4~~bytes]

		long userAID = CSPlayer.Instance.GetMyAID();


		// The same three variable messages are sent, in the same order, with the requested index.
		SendVarOne(CommanderVariable.COMMAND_EID, commanderID, VarOwnerType.Character, userAID);
		SendVarOne(ItemVariable.TID, itemID, VarOwnerType.Character, userAID);
		SendVarOne(ItemVariable.INDEX, wantedIndex, VarOwnerType.Character, userAID);
	}

	/// <summary>
	/// 기밀문 사용.
	/// </summary>
	/// <param name="message"></param>
	public void RequestCallLS(string message)
	{
		List<long> list = new List<long>();
		// Delegates with an empty list, so all four numeric fields become GlobalVar.ErrorValue.
		RequestCallLS(message, list);
	}

	//List인 이유는 호환성때문.
	public void RequestCallLS(string message, List<long> list)
	{
		long def = GlobalVar.ErrorValue;

		// The caller's list is extended in place. Four ErrorValue entries are appended and the
		// first four entries are written. For example, [7] becomes [7,E,E,E,E] and writes 7,E,E,E,
		// while [1,2,3,4,5] writes 1,2,3,4.
		if (list == null)
		{
			list = new List<long>();
		}
		list.Add(def);
		list.Add(def);
		list.Add(def);
		list.Add(def);

		byte[] buf = new byte[VarParser.PACKETSIZE_1024];
		DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);
		op.WriteVariant64(list[0]);
		op.WriteVariant64(list[1]);
		op.WriteVariant64(list[2]);
		op.WriteVariant64(list[3]);
		// The message is written as ASCII after the four numbers, unlike the Unicode strings used
		// elsewhere.
		op.WriteASCIIString(message);

		Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_MESSAGE_LS, op.Length(), buf);

	}
	public void RequestUseSkill(long AttackerID, long EnemyID, long SkillID)
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);
		// Only the skill ID and then the enemy ID go into the packet.
		op.WriteVariant64(SkillID);
		op.WriteVariant64(EnemyID);

		Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_MESSAGE_USESKILL, op.Length(), buf);
	}

	public void RequestUseCamp(long cmdID, long formID)
	{
		long userAID = CSPlayer.Instance.GetMyAID();
		// The camp request reuses the commander EID and item template variables to carry the
		// commander and formation IDs.
		SendVarOne(CommanderVariable.COMMAND_EID, cmdID, VarOwnerType.Character, userAID);
		SendVarOne(ItemVariable.TID, formID, VarOwnerType.Character, userAID);
	}

	/// <summary>
	/// 방치모드 (마지막에 종료했을때 와 마지막에 시작했을때의 시간차 계산해서 자원 복구)
	/// </summary>
	public void SendToggleEntrust(bool flag)
	{

		long userAID = CSPlayer.Instance.GetMyAID();
		long number;
		// The toggle is sent as 1 for true and 0 for false.
		if (flag == true)
			number = 1;
		else
			number = 0;

		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);
		op.WriteVariant64(number);

		Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_SET_INACTIVE_FLAG, op.Length(), buf);


	}
	/// <summary>
	/// 닉네임 캐릭터 생성 요청
	/// </summary>
	/// <param name="name"></param>
	/// <param name="useRandom"></param>
	public void RequestMakeCharacter(string name, bool useRandom)
	{
		long number = 0;
		if (useRandom == true)
			number = 1;
		else
			number = 0;

		byte[] buf = new byte[VarParser.PACKETSIZE_1024];
		DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);
		// The random-name flag is sent as 1 or 0 ahead of the Unicode name.
		op.WriteVariant64(number);
		op.WriteUnicodeString(name);

		Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_MAKING_CHARACTER, op.Length(), buf);


		// Set right after sending, before any server reply, so the flag means "requested", not
		// "confirmed".
		CSPlayer.Instance.IsCreatedCharacter = true;
	}

	public void RequestChangeName(string name, long Option)
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_1024];
		DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);
		op.WriteVariant64(Option);
		op.WriteUnicodeString(name);

		Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_POSSIBLE_NAME, op.Length(), buf);
	}

	/// <summary>
	/// 대표서신 
	/// </summary>
	public void RequestChangeNotice(string notice)
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_1024];
		DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);
		op.WriteUnicodeString(notice);

		Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_NOCICE_EDIT, op.Length(), buf);
	}

	#region 메일
	
	public void RequestLoadMail()
	{
		// The full mail load resets local mail info before requesting. The login variant below
		// sends the same zero option without resetting.
		CSMailManager.Instance.ResetMailBasicInfo();

		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);
		op.WriteVariant64(0);			//Option

		Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_REQUEST_SYSTEM_MAIL, op.Length(), buf);
	}

	public void RequestLoadMailOnLogin()
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);
		op.WriteVariant64(0);			//Option

		Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_REQUEST_SYSTEM_MAIL_ON_LOGIN, op.Length(), buf);
	}

    public void SendRequestMoveAttatchedData(long MailEID, long type)
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);
		// Field order is mail EID, then the attachment type.
		op.WriteVariant64( MailEID );
		op.WriteVariant64(type);
		Instance.SendSerialPacket( PacketCommandID.PCCOMMAND_CG_MAIL_ATTACHED_ITEM , op.Length() , buf );
	}

	/// <summary>
	/// 메일 읽기
	/// </summary>
	/// <param name="mailID"></param>
	public void RequestReadMail(long mailID)
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_1024];
		DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);
		op.WriteVariant64(mailID);

		Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_READ_SYSTEM_MAIL, op.Length(), buf);
	}

	/// <summary>
	/// 메일 보내기.
	/// </summary>
	public void SendMail(string a_receiver, MailType a_type, string a_contents)
	{
		if (CSUtils.IsDebug() == true)
			Debug.Log("메일 보낸다");
		Debug.Log( a_receiver + " " + a_contents );
		
		byte[] buf = new byte[VarParser.PACKETSIZE_1024];
		DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);
		// Field order is receiver name, mail type as a number, then contents.
		op.WriteUnicodeString(a_receiver);
		op.WriteVariant64((long)a_type);
		op.WriteUnicodeString(a_contents);

		Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_SEND_SYSTEM_MAIL, op.Length(), buf);

	}


	/// <summary>
	/// 메일 삭제
	/// </summary>
	public void RequestDeleteMail(long EID)
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);
		op.WriteVariant64(EID);

		Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_DELETE_SYSTEM_MAIL, op.Length(), buf);
	}
    #endregion

	#region 던젼채널
	public void RequestMakeChannel_Dun(string name, long DungeonID, long password)
	{
		// Creating or joining a dungeon channel first clears the other players' main nation info.
		// Leaving a channel does not.
		CSPlayer.Instance.ResetOtherPlayerMainNationInfo();
		byte[] buf = new byte[VarParser.PACKETSIZE_1024];
		DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);
		op.WriteVariant64(DungeonID);
		op.WriteVariant64(password);
		op.WriteUnicodeString(name);
		Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_CREATE_DUNGEON_CHANNEL, op.Length(), buf);
	}
	/// <summary>
	/// The channel ID, not a name, selects this overload, and it uses the dungeon-channel join
	/// command.
	/// </summary>
	public void RequestJoinChannel(long channelID, long password)
	{
		CSPlayer.Instance.ResetOtherPlayerMainNationInfo();
		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);
		op.WriteVariant64(channelID);
		op.WriteVariant64(password);

		Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_JOIN_DUNGEON_CHANNEL, op.Length(), buf);
	}
	#endregion

	#region 채널
	public void RequestLeaveChannel(long channelID)
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);
		op.WriteVariant64(channelID);

		Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_LEAVE_DUNGEON_CHANNEL, op.Length(), buf);
	}
	#endregion




	#region 변수 옵션.
	/// <summary>
	/// 엔티티 변수 옵션 변경 요청.
	/// </summary>
	/// <param name="cmdID"></param>
	/// <param name="varID"></param>
	/// <param name="Option"></param>
	public void RequestEntChangeOption(long cmdID, long varID, long Option)
	{
		// This request uses the maximum packet size buffer for three varints.
		byte[] msg = new byte[VarParser.MAX_PACKETSIZE];
		DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(msg);
		op.WriteVariant64(cmdID);
		op.WriteVariant64(varID);
		op.WriteVariant64(Option);

		Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_ENTITY_CHANGE_VAR_OPTION, op.Length(), msg);
	}
	#endregion

	#region 귓속말
	public void SendWhisper(string message, string userName)
	{
		byte[] msg = new byte[VarParser.PACKETSIZE_1024];
		DralaTec.COutputBuffer outBuffer = new DralaTec.COutputBuffer(msg);

		// The target user name is written before the message text.
		outBuffer.WriteUnicodeString(userName);
		outBuffer.WriteUnicodeString(message);
		Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_MESSAGE_CONNECTOR_WHISPER, outBuffer.Length(), msg);
	}

	#endregion


	//---------------------------교검 조정---------------------
	#region 교검정보 요청...^^...
	public void RequestCompeteList()
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);

		// Nothing is written, so the request is sent with the length op.Length() reports for an
		// empty buffer.
		Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_REQ_CAMP_INFO, op.Length(), buf);
	}
	#endregion

	#region 교검 공격 요청.
	public void AttackCompeteTarget(long TargetID, long SlotNum)
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);
		// Field order is target ID, then slot number.
		op.WriteVariant64(TargetID);
		op.WriteVariant64(SlotNum);

		Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_REQ_CAMP_FORM, op.Length(), buf);
	}
	#endregion
	#region 교검 복귀 요청
	public void RequestCompleteReturn()
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);

		Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_REQ_CAMP_RETREAT, op.Length(), buf);
	}
	#endregion
	//----------------------------교검 조정 끝-----------------


	/// <summary>
	/// 운영자용 채팅금지 풀기.
	/// </summary>
	/// <param name="banAID"></param>
	public void RequestDeleteChatBan(long banAID)
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);

		// The account ID to un-ban is the only field.
		op.WriteVariant64(banAID);

		Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_BAN_USER_DELETE, op.Length(), buf);
	}

    #region 운영자
    public void RequestGMUserAction(string TargetName, long Option)
    {
    }
     #endregion

   	public void RequestRecommand(string name)
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_1024];
		DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);
		// The recommended friend's name is sent as a Unicode string.
		op.WriteUnicodeString(name);

		Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_FRIENDRECOMMEND, op.Length(), buf);
	}
	public void RequestRecommanderList()
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);

		Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_REQUEST_RECOMMENDFRIEND_LIST, op.Length(), buf);
	}

    public void RequestNikeShopList()
    {
        if (CSUtils.IsDebug() == true)
            Debug.Log("무쌍샵 요청");
        byte[] buf = new byte[VarParser.PACKETSIZE_1024];
        DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);

        Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_SALE_ITEM, op.Length(), buf);
    }

    public void RequestNikeShopUnlock(long slotNumber)
    {
        if (CSUtils.IsDebug() == true)
            Debug.Log("Request Nikeshop unlock");
        byte[] buf = new byte[VarParser.PACKETSIZE_1024];
        DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);
        
		// The slot number is the only field in the unlock request.
		op.WriteVariant64(slotNumber);

        Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_SALE_ITEM_SLOT_UNLOCK, op.Length(), buf);
    }

	#region 럭키템플 서버 요청
	public void Reqeust_LuckyTempleList()
	{
		// This flag stays false until OnReceive_LucyTemple_OpenUI sets it back to true.
		TSingleton<CSUIManagerUtils>.Instance.IsNetworkReceived = false;								//인식 패킷이 처리 되지 않았다는 의미.
		Debug.LogWarning("<color=aqua> PCCOMMAND_CG_REQ_LUCKYTEMPLE_BIN_VAR0. </color>");
		byte[] buf = new byte[VarParser.PACKETSIZE_1024];
		DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);

		Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_REQ_LUCKYTEMPLE, op.Length(), buf);
	}

	public void Reqeust_LucyTemple_Launch()
	{
		Debug.LogWarning("<color=aqua> PCCOMMAND_CG_REQ_LUCKYTEMPLE_BIN_VAR0. </color>");
		byte[] buf = new byte[VarParser.PACKETSIZE_1024];
		DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);

		Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_REQ_LUCKYTEMPLE_RESULT, op.Length(), buf);
	}

	public void Reqeust_LucyTemple_Complete(long slotNumber)
	{
		Debug.LogWarning("<color=aqua> PCCOMMAND_CG_LUCKYTEMPLE_ANI_COMPLETE_BIN_VAR1. " + slotNumber.ToString() + " </color>");
		byte[] buf = new byte[VarParser.PACKETSIZE_1024];
		DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);

		// The slot number tells the server which slot's animation finished.
		op.WriteVariant64(slotNumber);
		Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_LUCKYTEMPLE_ANI_COMPLETE, op.Length(), buf);
	}
	#endregion

	#region 럭키템플 서버 수신
	/// <summary>
	/// 위패 2개 생성.
	/// </summary>
	public void OnReceive_LucyTemple_Init()
	{
		Debug.LogWarning("<color=aqua> PCCOMMAND_GC_LUCKYTEMPLE_INIT_BIN_VAR0. </color>");
		// Initialisation is applied to the local player's nation only.
		CSPlayer.Instance.GetPlayerNation().InitLuckyTemple();
	}

	public void OnReceive_LucyTemple_OpenUI()
	{
		Debug.LogWarning("<color=aqua> PCCOMMAND_GC_OPEN_LUCKYTEMPLE_BIN_VAR0. </color>");
		// The g16_1 UI is opened and initialised only when it is not already managed. The received
		// flag is set in either case.
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g16_1") == false)
		{
			CSG16_1 g16_1 = (CSG16_1)TSingleton<UIPrefabManager>.Instance.UIOpen("g16_1", true, false);
			if (g16_1 != null)
			{
				g16_1.InitUI();
			}

		}
		TSingleton<CSUIManagerUtils>.Instance.IsNetworkReceived = true;
	}

	public void OnReceive_LucyTemple_Launch(long slotNumber)
	{
		Debug.LogWarning("<color=aqua> PCCOMMAND_GC_GET_LUCKYTEMPLE_BIN_VAR1. " + slotNumber.ToString() + " </color>");
		// Launch, success and fail all act only when the g16_1 UI manager exists. The g16_1
		// component is then read from its game object.
		UIManager2 ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g16_1");

		if (ui != null)
		{
			CSG16_1 g = ui.gameObject.GetComponent<CSG16_1>();
			g.Launch((int)slotNumber);
		}
	}

	public void OnReceive_LucyTemple_Sucess()
	{
		if (CSUtils.IsDebug())
			Debug.LogWarning("<color=aqua> PCCOMMAND_GC_LUCKYTEMPLE_REWARD_COMPLETE_BIN_VAR0.  </color>");
		UIManager2 ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g16_1");

		if (ui != null)
		{
			CSG16_1 g = ui.gameObject.GetComponent<CSG16_1>();
			// Success and fail both re-enable the button. Only success also plays sound 10005 and
			// reports the act_roulette retention event.
			g.Set_IsEnable_Btn(true);
		}
		//보상을 받았다.
		TSingleton<CSSoundManager>.Instance.OnPlaySoundUI("10005");

		TSingleton<SGIgawManager>.Instance.Retention("act_roulette");	//IGAW SDK
	}

	public void OnReceive_LucyTemple_Fail(long slotNumber)
	{
		if (CSUtils.IsDebug())
			Debug.LogWarning("<color=aqua> PCCOMMAND_GC_GET_FAIL_LUCKYTEMPLE_BIN_VAR1. " + slotNumber.ToString() + " </color>");
		UIManager2 ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g16_1");

		if (ui != null)
		{
			CSG16_1 g = ui.gameObject.GetComponent<CSG16_1>();
			g.Set_IsEnable_Btn(true);
		}
	}

	#endregion


	#region 거래소 서버 요청
	public void Request_Trade_Register(long itemUID,long price, long term)
	{
		Debug.LogWarning("<color=aqua> PCCOMMAND_CG_TRADE_ADD. " + itemUID.ToString() + " </color>");
		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);

		// The listing EID is sent as 0, followed by item UID, price and term.
		op.WriteVariant64(0);			//매물 eid
		op.WriteVariant64(itemUID);		// 아이템 uid
		op.WriteVariant64(price);
		op.WriteVariant64(term);

		Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_TRADE_ADD, op.Length(), buf);


		
    }
	#endregion


	
	#region 캐릭터 정보 변경 요청
	/// <summary>
	/// 이동 요청.
	/// </summary>
	public void RequestMove(Vector3 pos)
	{
			Vector3 prePos = CSCharacterObjectInfoManager.Instance.TargetPos;
			// An unchanged target is not resent. The test is an exact zero distance, so even a
			// tiny difference sends a new move.
			if (Vector3.Distance(prePos, pos) == 0.0f)
			{
				return;
			}
		

		// The target is stored before sending. Only x and y go into the packet, and z is dropped.
		CSCharacterObjectInfoManager.Instance.TargetPos = pos;

		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);
		op.WriteFloat(pos.x);
		op.WriteFloat(pos.y);
		Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_MOVE, op.Length(), buf);

	}

	/// <summary>
	/// 공격요청.
	/// </summary>
	public void Request_Attack(long to_ID, Vector3 a_myPos, Vector3 a_targetPos)
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);
		// Field order is target ID, own x and y, then target x and y.
		op.WriteVariant64(to_ID);
		op.WriteFloat(a_myPos.x);
		op.WriteFloat(a_myPos.y);
		op.WriteFloat(a_targetPos.x);
		op.WriteFloat(a_targetPos.y);
		Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_ATTACK, op.Length(), buf);
		if (CSUtils.IsDebug() == true)
		Debug.Log("Request Attack");
	}
	#endregion


	#region 타국가 정보 확인 (군사개혁)
	/// <summary>
    /// 타국가 정보 보기 (서버에서는 강제 유저 아이디로 조회)
    /// </summary>
	public void RequestScoutUserInfo(long userAID)
    {
		// Input is blocked, and this user's cached commander and item info is deleted, before the
		// request goes out. After sending, the delayed user-request state is reset.
		TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);				//중복 패킷 차단.
		CSPlayer.Instance.DeleteOtherPlayerCMDAndItemInfo(userAID);
        byte[] buf = new byte[VarParser.PACKETSIZE_64];
        DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);
        op.WriteVariant64(userAID);

        Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_REQ_OTHERPLAYERINFO_CMD_ITEM, op.Length(), buf);

		if (CSUtils.IsDebug() == true)
			Debug.Log("PCCOMMAND_CG_REQ_OTHERPLAYERINFO_CMD_ITEM_PAR1 " + userAID);
		TSingleton<CSUIManagerUtils>.Instance.ResetUserRequestDelayed();
	}
	#endregion

	#region 클라 로딩 완료 보낼때
	public void SendClientLoadingComplete()
	{
		//길드전에서 사용
        if (CSUtils.IsDebug() == true)
                    Debug.Log("PCCOMMAND_CG_CLIENT_LOADING_COMPLETE_VAR0 ");
		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);

		// The loading-complete signal carries no payload.
		Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_CLIENT_LOADING_COMPLETE, op.Length(), buf);
	}
	#endregion

	#region 캐쉬 샵
	public void RequestBuyCash(string product_name)
	{
		
	}

	#endregion

	#region 비밀코드 사용
	public void RequestUseCoupon(string couponNumber)
	{
		byte[] buf = new byte[VarParser.PACKETSIZE_256];
		DralaTec.COutputBuffer op = new DralaTec.COutputBuffer(buf);
		// The coupon code is written as ASCII into a 256-byte buffer and sent through this
		// object's own SendSerialPacket.
		op.WriteASCIIString(couponNumber);

		SendSerialPacket(PacketCommandID.PCCOMMAND_CG_USE_COUPON, op.Length(), buf);
	}
	#endregion
}

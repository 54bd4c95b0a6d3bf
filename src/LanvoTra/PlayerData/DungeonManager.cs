/*
 * Lazily created singleton that keeps Dungeon objects by dungeon ID and answers questions about
 * the current dungeon. Most lookups resolve the dungeon from CSPlayer.Instance.CurDunID, then find
 * teams and troop objects inside it, using PlayerTOID as the local player's object. Nation and
 * dungeon facts come from CSV tables read through CSVDataParser. OnArrivedTransformInfo decodes a
 * server position packet into a troop object's movement data. Request methods send fixed-size
 * packets through CSGameConnector.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DralaTec;

namespace LanvoTra.PlayerData
{
    public class DungeonManager
    {
        /// <summary>
        /// Created on first access to Instance; Reset empties the dictionary but keeps this object.
        /// </summary>
        static DungeonManager instance;
		
        /// <summary>
        /// Filled only by GetNewDungeon and emptied by Reset.
        /// </summary>
        private Dictionary<long, Dungeon> m_DungeonDic = new Dictionary<long, Dungeon>();
		
		public List<DropItemData> RewardList = new List<DropItemData>();
		
		//사냥관련
		private long mRetryDungeonOID = 0;
		private long _playerTOID     = 0;
		private long _curRaidBossToID = 0;
		
		private long mJewelNationTID = 0;
		public bool IsRewardAct  { get; set; }
		
		
		public bool IsOpenReviveUI  { get; set; }
		
		public DungeonManager()
		{
		}
		
		public static DungeonManager  Instance
		{
			get
        	{
	            if (instance == null)
	            {
	                instance = new DungeonManager();
	            }
	            return instance;
        	}
		}
				
		public long RetryDungeonOID
		{
			get{ return mRetryDungeonOID; }
			set{ mRetryDungeonOID = value; }
			
		}
		
		/// <summary>
		/// Returns 0 for an unknown dungeon ID; otherwise returns the dungeon's value stored under
		/// key 16102.
		/// </summary>
		public long GetDungeonOID( long dungeonID )
		{
			Dungeon dungeon = GetDungeon(dungeonID);
			
			if(dungeon != null)
			{
				long dunOID = 0;
				dungeon.GetData(16102L, out dunOID);
				return dunOID;
			}
			
			return 0;
		}
		
		/// <summary>
		/// Returns 0 while the current dungeon is not registered.
		/// </summary>
		public long GetDefaultDungeonOID()
		{
			Dungeon tDungeon  = GetDefaultDungeon();
			if(tDungeon == null)
				return 0;
			
			return tDungeon.GetDunOID();
		}

		/// <summary>
		/// Returns null until GetNewDungeon has added the ID held in CSPlayer.Instance.CurDunID.
		/// </summary>
		public Dungeon GetDefaultDungeon()
		{
			return GetDungeon(CSPlayer.Instance.CurDunID);
		}
		
		/// <summary>
		/// Returns -1 when either the current dungeon or the team of that type is missing.
		/// </summary>
		public long GetDunTeamGuildID( LanvoTra.PlayerData.DungeonTeamType DunTeamType )
		{
			Dungeon dungeon = GetDefaultDungeon();
			if(dungeon != null)
			{
				DunTeam team = dungeon.GetDunTeam(DunTeamType);
			
				if(team != null)
				{
					long guildid = 0;
					team.GetData(16205L, out guildid);
					return guildid;
				}
			}
			
			return -1;
		}
		
		/// <summary>
		/// DUN_TYPE_NONE means no current dungeon is registered.
		/// </summary>
		public DUNGEON_TYPE GetCurDungeonType()
		{
			Dungeon tDungeon = GetDefaultDungeon();
			if(tDungeon != null)
				return tDungeon.GetMode();
			
			return DUNGEON_TYPE.DUN_TYPE_NONE;
		}
		
		/// <summary>
		/// Returns null for an unknown ID instead of throwing as the dictionary indexer would.
		/// </summary>
		public  Dungeon GetDungeon( long dungeonID )
		{
			if (m_DungeonDic.ContainsKey(dungeonID))
			{
				return m_DungeonDic[dungeonID];
			}
			return null;
		}
		
		/// <summary>
		/// Get-or-create. IsNew is true only when a fresh Dungeon was built, given
		/// InitDunReturnType and stored, so a caller can tell when the dungeon still needs filling.
		/// </summary>
		public  Dungeon  GetNewDungeon( long dungeonID, out bool IsNew )
		{
			if (m_DungeonDic.ContainsKey(dungeonID))
			{
				
				IsNew = false;
				return m_DungeonDic[dungeonID];
			}
			
			Dungeon dungeon = new Dungeon();
			dungeon.InitDunReturnType();

			m_DungeonDic.Add(dungeonID, dungeon);

			IsNew = true;
			return dungeon;
		}
		
		public  void    Init()
		{
   
			Reset();
		}
		
		/// <summary>
		/// Each dungeon's own Reset runs before the dictionary is cleared; afterwards every lookup
		/// returns null until dungeons are added again.
		/// </summary>
		public  void    Reset()
		{
			if(CSUtils.IsDebug())
				Debug.Log("던전 리셋. ");
			
			foreach( Dungeon dungeon in m_DungeonDic.Values)
			{
				dungeon.Reset();
			}
			
			m_DungeonDic.Clear();
		}
		
		/// <summary>
		/// Does nothing when the current dungeon or the team owning TO_ID cannot be found.
		/// </summary>
		public void DeleteTroopsObject( long TO_ID )
		{
			Dungeon tDungeon = GetDungeon(CSPlayer.Instance.CurDunID);
			if(tDungeon != null)
			{
				DunTeam tDungeonTeam = tDungeon.GetDunTeamByTO_ID(TO_ID);
				if(tDungeonTeam != null)
				{
					tDungeonTeam.DeleteDunTroopObject(TO_ID);
				}
			}
		}

		
	   /// <summary>
	   /// Compares the team IDs of the player's team (found by PlayerTOID) and the target's team.
	   /// It returns false when there is no current dungeon or either team is not found.
	   /// </summary>
	   public bool IsSameTeamObject( long Target_TO_ID ) 
	   {   
			Dungeon tDungeon = GetDungeon(CSPlayer.Instance.CurDunID);
			
			if(tDungeon != null)
			{
				DunTeam tDungeonTeam        = tDungeon.GetDunTeamByTO_ID(Instance.PlayerTOID);
				DunTeam tDungeonTargetTeam     = tDungeon.GetDunTeamByTO_ID(Target_TO_ID);
				
				if(tDungeonTeam != null && tDungeonTargetTeam != null)
				{
					if (tDungeonTeam.GetTeamID() == tDungeonTargetTeam.GetTeamID())
					{
						return true;
					}
				}
			}
			
	   	return false;
	   }
		
		
		public DunTeam  GetMyDungeonTeam()
		{	
			Dungeon tDungeon = GetDungeon(CSPlayer.Instance.CurDunID);
			
			if(tDungeon != null)
				return tDungeon.GetDunTeamByTO_ID(Instance.PlayerTOID);

			return null;
		}
		
		public  DunTroopsObject GetDunTroopsObject(long  TO_ID)
		{
			Dungeon tDungeon = GetDungeon( CSPlayer.Instance.CurDunID);
			if(tDungeon != null)
			{
				return tDungeon.GetDunTroopsObject(TO_ID);
			}
			
			return null;
		}
		
		
		/// <summary>
		/// Linear scan of the current dungeon's troop objects that returns the first one whose
		/// value under 16304 equals AID, or null.
		/// </summary>
		public DunTroopsObject GetDuTroopsObjectByAID( long AID )
		{
			DunTroopsObject obj = null;

			List<DunTroopsObject> list = new List<DunTroopsObject>();
			
			Dungeon tDungeon = GetDungeon(CSPlayer.Instance.CurDunID);
			
			if(tDungeon != null)
			{
				list = tDungeon.GetListDunTroopsObject();
				for (int i = 0; i< list.Count; ++i)
				{
					long UserAID = list[i].GetVarValue(16304L);
					if (UserAID == AID)
					{
						obj = list[i];
						break;
					}
				}
			}
			return obj;
		}

		/// <summary>
		/// Each troop object's value under 16306 is used as a row key into Nation's NAT_INDEX
		/// column. Objects whose result equals a_NationGID add their 16302 value to the list. With
		/// no current dungeon the list is empty.
		/// </summary>
		public List<long> GetListDunObjectByNationiGID( long a_NationGID )
		{
			List<long> list_DunObj = new List<long>();
			
			List<DunTroopsObject> listDunTroopsObject = new List<DunTroopsObject>();
			
			Dungeon tDungeon = GetDungeon(CSPlayer.Instance.CurDunID);
			
			if(tDungeon != null)
			{
				listDunTroopsObject = tDungeon.GetListDunTroopsObject();
			}
			
			for (int i = 0; i < listDunTroopsObject.Count; ++i)
			{
				long NationIndex = listDunTroopsObject[i].GetVarValue(16306L);
				long NationGroup = CSVDataParser.Instance.GetCSVIntData( "Nation", "NAT_INDEX", NationIndex);
				if (NationGroup == a_NationGID)
				{
					long ToID = listDunTroopsObject[i].GetVarValue(16302L);
					list_DunObj.Add(ToID);
				}
			}
			return list_DunObj;
		}
	
		/// <summary>
		/// Picks the first Nation row listed for a_NationGID whose NAT_TYPE is 7 and NAT_INDEX
		/// equals a_NationGID, then looks up the TroopsPosition key whose TPOS_NAT matches that
		/// row. If no row qualifies, the lookup runs with row key 0.
		/// </summary>
		public long GetJewelRaidBossTposID( long a_NationGID )
		{
			long troopsPosID = 0;
			long nationRowIndex = 0;
			
			List<long> listNation = CSVDataParser.Instance.GetColumnSameList("Nation", "NAT_INDEX", a_NationGID.ToString());
			
			for (int i = 0; i < listNation.Count; ++i)
			{
				long natType  = CSVDataParser.Instance.GetCSVIntData( "Nation", "NAT_TYPE",  listNation[i]);
				long natIndex = CSVDataParser.Instance.GetCSVIntData( "Nation", "NAT_INDEX", listNation[i]);
				
				if (natType == 7 && natIndex == a_NationGID)
				{	
					nationRowIndex = listNation[i];
					break;
				}
			}

			troopsPosID = CSVDataParser.Instance.GetColumnSameKey("TroopsPosition", "TPOS_NAT", nationRowIndex);
				    
			return troopsPosID;
		}
		
		/// <summary>
		/// Applies the same NAT_TYPE 7 and NAT_INDEX test as GetJewelRaidBossTposID to the objects
		/// from GetListDunObjectByNationiGID, and stops at the first match.
		/// </summary>
		public bool IsSummonRaidByNationGID( long a_NationGID )
		{
			bool isSummonRaid = false;
				
			List<long> list = GetListDunObjectByNationiGID(a_NationGID);
			
				for(int i = 0; i < list.Count; ++i)
				{
					DunTroopsObject dunTroopObject = GetDunTroopsObject(list[i]);
					long natGID = dunTroopObject.GetVarValue(16306L);
					
					long nationType  = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_TYPE", natGID);
					long nationIndex = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", natGID);
					
					if (nationType == 7 && nationIndex == a_NationGID)
					{
						isSummonRaid = true;
						break;
					}
				}

			return isSummonRaid;
		}
		
		public long PlayerTOID
		{
			get
			{
				return _playerTOID;
			}
			set
			{
				_playerTOID = value;
			}
		}
		
		public long CurRaidBossToID
		{
			get
			{
				return _curRaidBossToID;
			}
			set
			{
				_curRaidBossToID = value;
			}
		}
		
		/// <summary>
		/// Depends on PlayerTOID having been set; before that it looks up object ID 0.
		/// </summary>
		public DunTroopsObject GetPlayerDunTroopsObject()
		{
			return GetDunTroopsObject(_playerTOID);
		}
		
		/// <summary>
		/// Returns -1 when no troop object has that ID in the current dungeon.
		/// </summary>
		public long GetUserAIDByDunTroopsObject(long TO_ID)
		{
			long AID = -1;
			
			DunTroopsObject DunTroopsObject = GetDunTroopsObject(TO_ID);
			if(DunTroopsObject != null)
				DunTroopsObject.GetData(16304L, out AID);
			
			return AID;
		}
		
		/// <summary>
		/// When the flag read under 16307 equals 1, the result is the team comparison of
		/// IsSameTeamObject. Otherwise the player's guild ID, read from GetPlayerData(0, 10018L),
		/// is compared with the local player's guild ID. It is false when the object or its player
		/// info is missing.
		/// </summary>
		public bool IsSameGuildMemberByDunTroopsObject(long TO_ID)
		{
			DunTroopsObject dTObject = GetDunTroopsObject(TO_ID);
			if(dTObject == null)
			{
				if(CSUtils.IsDebug())
					Debug.Log("  Open_5905_WIN_AWarSelectInfo dunTObject == null ");
				
				return false;
			}
			
			long isNPC; dTObject.GetData(16307L, out isNPC);
			if( isNPC == (byte)1)
			{
				if(CSUtils.IsDebug())
					Debug.Log("  npc dunTObject ");
				
				bool isEnemyTroop = Instance.IsSameTeamObject(TO_ID);
				
				return isEnemyTroop;
			}
			
			PlayerInfoManager userInfoManager = GetUserInfoByDunTroopsObject(TO_ID);
			if(userInfoManager != null)
			{
				long guildId =  userInfoManager.GetPlayerData(0, 10018L);
				long my_guild_id = CSPlayer.Instance.Get_GuildID_Me();
				if(guildId == my_guild_id)
				{
					return true;
				}
			}
			
			return false;
		}

		/// <summary>
		/// Uses the value under 16304 as the AID for CSPlayer.GetPlayerInfo and returns null when
		/// either lookup fails.
		/// </summary>
		public PlayerInfoManager GetUserInfoByDunTroopsObject(long TO_ID)
		{
			DunTroopsObject dunTroopsObject = GetDunTroopsObject(TO_ID);
			if(dunTroopsObject != null)
			{
				long AID;
				dunTroopsObject.GetData(16304L, out AID);
				PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(AID);
				if(playerInfo != null)
					return playerInfo;
			}

			return null;
		}

		/// <summary>
		/// 서버에서 뿌려지는 위치 정보가 실제 이동하는 경로의 실제 시간값 위치정보 입니다.
		/// </summary>
		/// <param name='length'>
		/// Length.
		/// </param>
		/// <param name='inputBuf'>
		/// Input BUF.
		/// </param>
		public void OnArrivedTransformInfo( int length, params byte[] inputBuf )
        {
			// The fields are read in the packet's fixed order: three varint64 values, then six
			// floats (current x, y, destination x, y, radius, speed). Changing the order misreads
			// every field after it.
			CInputBuffer readPacket = new CInputBuffer(inputBuf,0);
			
			long _cur_gvg_turn 		= readPacket.ReadVarint64();
			long m_einfo_time = readPacket.ReadVarint64();
			long m_curPosTo_id = readPacket.ReadVarint64();

			float curPosx      = readPacket.Readfloat();
			float curPosy      = readPacket.Readfloat();
			
			float desPosx      = readPacket.Readfloat();
			float desPosy      = readPacket.Readfloat();
			
			float radius       = readPacket.Readfloat();
			float speed        = readPacket.Readfloat();
			
			// A packet for an unknown object is dropped, with a log line only in debug builds.
			DunTroopsObject dunObject = GetDunTroopsObject(m_curPosTo_id);

			if(dunObject == null)
			{
				if(CSUtils.IsDebug())
					Debug.Log("CriticalError OnArrivedTransformInfo tObject is NULL: " + m_curPosTo_id);
				return ;
			}
			
			dunObject.m_MoveInfo.CurPos.x = curPosx;
			dunObject.m_MoveInfo.CurPos.y = curPosy;
			// Both positions get z = 2 whatever the packet holds.
			dunObject.m_MoveInfo.CurPos.z = 2;
			
			dunObject.m_MoveInfo.DesPos.x = desPosx;
			dunObject.m_MoveInfo.DesPos.y = desPosy;
			dunObject.m_MoveInfo.DesPos.z = 2;
			
			dunObject.m_MoveInfo.Size = radius;
			dunObject.m_MoveInfo.Speed = speed;

			// StartTime takes the local synced clock at receipt, not the time value read from the
			// packet.
			dunObject.m_MoveInfo.StartTime = TSingleton<CSTimeManager>.Instance.GetCurSyncTime();

			dunObject.SyncPosition();	
						
			// IsInit is set before the warp so only the first packet for an object snaps its
			// sprite into place; later packets go straight to CheckPosition_Move.
			if ( !dunObject.m_MoveInfo_Clinet.IsInit ) 
			{
				dunObject.m_MoveInfo_Clinet.IsInit = true;
				WarpTObjectTransform( dunObject, m_curPosTo_id );
			}

			dunObject.CheckPosition_Move();
            			
		}

		/// <summary>
		/// Collects player objects of the given team that have a guild member record, sorts them by
		/// guild war score through StructSort, and returns their AIDs in sorted order. The result
		/// is empty when there is no team; players without a record are left out.
		/// </summary>
		public List<long> GetKeyListByGWarRank( DungeonTeamType dunTeamType )
		{
			Dungeon dungeon = GetDefaultDungeon();
			DunTeam team = dungeon != null ? dungeon.GetDunTeam(dunTeamType) : null;
			if(team == null)
				return new List<long>();
			
			StructSort StrangeAgo = new StructSort();
			
			IDictionaryEnumerator ie = team.M_troopObjectH.GetEnumerator();
			
			while( ie.MoveNext() ) 
			{
				DunTroopsObject obj = ie.Value as DunTroopsObject;
				if(obj.IsPlayer())
				{
					long AID = obj.GetAID();
					long guildID = GuildManager.Instance.GetGuildID(AID);
					GuildMember member = GuildManager.Instance.Find_GuildMember(guildID, AID);
					if(member != null)
					{
						long score;
						member.GetData( VarParser.GM_GWAR_SCORE, out score );
						StrangeAgo.AddData(	AID, score, 0, 0 );
					}
				}
			}

			StrangeAgo.Sort(false, false, false);
			
			List<long> keyList = new List<long>();
			
			for (int i = 0; i < StrangeAgo.GetSize(); i++) 
			{
				LongSortingData data = new LongSortingData();
				StrangeAgo.GetData(i, ref data);
				
				keyList.Add(data.KeyValue);
			}

			// The sorter is reset after its sorted keys have been copied out.
			StrangeAgo.Reset();
			
			return keyList;
		}
		
		/// <summary>
		/// Skips objects with no sprite key. The client-side current position is converted through
		/// MainScreenController.ResoultionPos before it is applied to the sprite.
		/// </summary>
		public  void WarpTObjectTransform( DunTroopsObject tObject, long to_ID )
		{
			if(tObject == null || tObject.SpriteKeyName == null )
				return;
					
			CSCharacterObjectInfo csObjectInfo = CSCharacterObjectInfoManager.Instance.FindObjectInfo(tObject.SpriteKeyName);

			if( csObjectInfo != null )
			{					
				
			    Vector3 setPos = MainScreenController.Instance.ResoultionPos(tObject.m_MoveInfo_Clinet.CurPos);
				  csObjectInfo.SetPosition( setPos ); 
				
			}
		
		}
		
		
		
		
		/// <summary>
		/// The player's object (PlayerTOID) is the reference point, and exceptTOID is passed on to
		/// be left out of the search.
		/// </summary>
		public DunTroopsObject Find_NearestTroopsObject(long exceptTOID)
		{
			Dungeon tDungeon = GetDungeon(CSPlayer.Instance.CurDunID);
			if(tDungeon != null)
				return tDungeon.GetNearestTroopsObject( PlayerTOID, exceptTOID );
			
			return null;
		}
		
		public DunTroopsObject Find_NearestEnemy( long exceptTOID )
		{
			Dungeon tDungeon = GetDungeon(CSPlayer.Instance.CurDunID);
			if(tDungeon != null)
				return tDungeon.GetNearestEnemyTroopsObject( PlayerTOID, exceptTOID );

			return null;
		}
		
		/// <summary>
		/// Checks that the current dungeon exists, then calls GetDunTroopsObject, which does the
		/// same lookup again.
		/// </summary>
		public DunTroopsObject GetDunTroopObject( long targetTOID )
		{
			Dungeon tDungeon = GetDungeon(CSPlayer.Instance.CurDunID);
			if(tDungeon != null)
				return GetDunTroopsObject(targetTOID);

			return null;
		}
		
		
		/// <summary>
		/// Clears the dungeon ranking before sending the request; nothing is written into cbuf
		/// before it is sent.
		/// </summary>
		public void RequestPrivateDunAllInfoList()
		{
			CSRankManager.Instance.ResetDunRank();
					
			int BUF_SIZE = VarParser.PACKETSIZE_64;
			byte[] outputbuf = new byte[BUF_SIZE];
			
			COutputBuffer cbuf = new COutputBuffer(outputbuf);
			CSGameConnector.Instance.SendSerialPacket(PacketCommandID.Req_DungeonSolo_Data, cbuf.Length(), outputbuf);			
		}
				
		/// <summary>
		/// Scans every Dungeon table key and keeps those whose DG_MODE equals DUN_TYPE_PRV.
		/// Convert.ToInt64 throws on a key that is not numeric.
		/// </summary>
		public List<long> GetPDungeonList()
		{
			List<long> list = new List<long>();
			
			List<string> keyList = CSVDataParser.Instance.GetCSVTable("Dungeon").GetKeyList();
			
			for (int i = 0; i < keyList.Count; i++) 
			{
				long tDungeonID = Convert.ToInt64(keyList[i]);
				long dungeonMode = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_MODE", tDungeonID);
				if(dungeonMode == (long)DUNGEON_TYPE.DUN_TYPE_PRV)
				{
					list.Add(tDungeonID);
				}
			}
			
			keyList = null;
			
			return list;			
		}
					
		/// <summary>
		/// Follows dungeon to required troops position, then to its nation, then to the player's
		/// TroopsPos. The dungeon counts as unlocked only when that position exists and its value
		/// under 404 equals 1.
		/// </summary>
		public bool CheckUnlockDungeon( long dungeonID )
		{
			long reqTPOS_ID = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_REQ_TPOS_ID", dungeonID);
			
			long natID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NAT", reqTPOS_ID);

			TroopsPos troopsPos = CSPlayer.Instance.GetPlayerInfo(0).GetTroopsPos(natID, reqTPOS_ID);
			if(troopsPos != null)	
			{
				long needRes = troopsPos.GetVarValue(404L);
	
				if(needRes == 1)
					return true;
			}
			return false;
		}
		
		/// <summary>
		/// Sends LR_BATTLE_READY_CANCEL_REQ with no payload written.
		/// </summary>
		public void RequestExitDungeon()
		{
			int BUF_SIZE = VarParser.PACKETSIZE_64;
			byte[] outputbuf = new byte[BUF_SIZE];
			
			COutputBuffer cbuf = new COutputBuffer(outputbuf);
			CSGameConnector.Instance.SendSerialPacket(PacketCommandID.LR_BATTLE_READY_CANCEL_REQ, cbuf.Length(), outputbuf);			
		}
		
		
		public long JewelNationTID
		{
			get
			{
				return mJewelNationTID;
			}
			set
			{
				mJewelNationTID = value;
			}
		}
		
		/// <summary>
		/// Releases managed sprites, deletes all character sprite objects, clears the selected
		/// object ID to 0, and destroys the 2D asset clones registered under the given key.
		/// </summary>
		public void ResetSprite()
		{
			CSManagedSpriteMgr.Instance.ReleaseAllSpriteMG();
			CSCharacterObjectInfoManager.Instance.DeleteAllSpriteObject();
			CSCharacterObjectInfoManager.Instance.SelectObectID = 0;
			TSingleton<CS2DAssetManager>.Instance.DestroyClones( "g1_15" );
		}
	}

}

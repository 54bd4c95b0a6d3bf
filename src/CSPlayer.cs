/*
 * Holds the client's view of player state in a singleton created on first use. The state includes
 * the local player's data manager, a cache of other players' managers keyed by AID, chat channel
 * records, badge flags and login fields. Most queries go through GetPlayerInfo, which maps AID 0
 * or the player's own AID to myPlayerInfoManager and otherwise finds or creates an entry in the
 * other-player cache. Item and commander searches try the local player first and then walk that
 * cache, stopping at the first hit. Numeric getters read keyed values through GetPlayerData and
 * combine them with building levels and CSV tables.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LanvoTra.PlayerData;
using System.Text;

// Client C# version of Player Info
#region CSPlayer

public partial class CSPlayer
{
    /// <summary>
    /// Starts at 1 and is pre-incremented by GetNewRewardIncre, so the first value handed out is 2,
    /// then 3, and so on; Init does not reset it.
    /// </summary>
    public long m_rewardIncre = 1;
    public CMDQUEUE m_CMDQueue = new CMDQUEUE();

    /// <summary>
    /// Auth code and current dungeon ID are plain stored values with no validation; both start at
    /// 0.
    /// </summary>
    long _authCode = 0;
    long _curdunID = 0;
    public long AuthCode { get { return _authCode; } set { _authCode = value; } }
    public long CurDunID { get { return _curdunID; } set { _curdunID = value; } }

    DateTime _autoBattle_expireTime;
    public DateTime AutoBattle_expireTime { get { return _autoBattle_expireTime; } set { _autoBattle_expireTime = value; } }

    /// <summary>
    /// The local player's manager. ResetPlayerInfo resets it in place rather than replacing it, so
    /// references taken from GetPlayerInfo(0) stay pointed at the live object.
    /// </summary>
    public LanvoTra.PlayerData.PlayerInfoManager myPlayerInfoManager = new LanvoTra.PlayerData.PlayerInfoManager();
    /// <summary>
    /// Filled lazily by GetPlayerInfo for any unseen AID and emptied only by ResetPlayerInfo, so
    /// every lookup of a new AID adds an entry.
    /// </summary>
    Dictionary<long, LanvoTra.PlayerData.PlayerInfoManager> _otherPlayerInfoManager = new Dictionary<long, LanvoTra.PlayerData.PlayerInfoManager>();

    List<PresentReturnInfo> m_presentReturnInfo = new List<PresentReturnInfo>();
    List<long> myChatBanList = new List<long>();
    List<long> m_RecommenderList = new List<long>();

    public bool IsSleepOverDisconnect;
    public string TempBuildingMSG;

    UnityEngine.GameObject m_TouchCursor;
    bool _isCreatedCharacter;
    string m_MobileBindID;

    /// <summary>
    /// Created on the first read of Instance and reused afterwards; Init clears its contents but
    /// does not build a new object.
    /// </summary>
    static CSPlayer instance = null;
    public static CSPlayer Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CSPlayer();
            }
            return instance;
        }
    }

    // 안 읽은 쪽지 배지 숨김 처리 상태 설정
    bool m_IsNoticeState_g12_1 = true;
    /// <summary>
    /// Each badge flag below starts as true and is exposed through a plain accessor that has no
    /// side effects.
    /// </summary>
    public bool _IsNoticeState_g12_1 { get { return m_IsNoticeState_g12_1; } set { m_IsNoticeState_g12_1 = value; } }

    // 안 읽은 시스템 알림 배지 숨김 처리 상태 설정
    bool m_IsNoticeState_g15_1 = true;
    public bool _IsNoticeState_g15_1 { get { return m_IsNoticeState_g15_1; } set { m_IsNoticeState_g15_1 = value; } }

    // 안 읽은 왕성 소식 배지 숨김 처리 상태 설정
    bool m_IsNoticeState_g9_1__1 = true;
    public bool _IsNoticeState_g9_1__1 { get { return m_IsNoticeState_g9_1__1; } set { m_IsNoticeState_g9_1__1 = value; } }   // 왕성 정보 탭  

    bool m_IsNoticeState_g9_1__2 = true;
    public bool _IsNoticeState_g9_1__2 { get { return m_IsNoticeState_g9_1__2; } set { m_IsNoticeState_g9_1__2 = value; } }   // 왕성 히스토리 탭 

    // 안 읽은 길드 소식 배지 숨김 처리 상태 설정
    bool m_IsNoticeState_g4_5__1 = true;
    public bool _IsNoticeState_g4_5__1 { get { return m_IsNoticeState_g4_5__1; } set { m_IsNoticeState_g4_5__1 = value; } }

    // 안 읽은 길드 쪽지 배지 숨김 처리 상태 설정
    bool m_IsNoticeState_g4_5__2 = true;
    public bool _IsNoticeState_g4_5__2 { get { return m_IsNoticeState_g4_5__2; } set { m_IsNoticeState_g4_5__2 = value; } }

    // 안 읽은 글로벌 채팅 배지 숨김 처리 상태 설정
    bool m_IsNoticeState_g10_5 = true;
    public bool _IsNoticeState_g10_5 { get { return m_IsNoticeState_g10_5; } set { m_IsNoticeState_g10_5 = value; } }

    bool _isTryingLogin;
    public bool IsTryingLogin { get { return _isTryingLogin; } set { _isTryingLogin = value; } }

    string _myID;
    public string myID { get { return _myID; } set { _myID = value; } }

    string _myPasswd;
    public string myPasswd { get { return _myPasswd; } set { _myPasswd = value; } }




    /// <summary>
    /// Clears channel records, the chat ban list, the recommender list and all player data first,
    /// then resets the session flags; ChaosLastSelectTab goes back to 1 rather than 0.
    /// </summary>
    public void Init()
    {
        ResetChannelInfo();
        ResetChatBanList();
        ResetRecommenderList();
        ResetPlayerInfo();

        IsFullSilver = false;
        IsRefreshedNike = false;
        IsRefreshedSpirit = false;
        ChaosLastSelectTab = 1;
        RaidBossLevel = 0;
        IsRequestUserInfo = false;
        IsRequestGuildInfo = false;
    }

    /// <summary>
    /// Pre-increment means the stored counter and the returned value are always equal after the
    /// call, e.g. 1 becomes 2 and 2 is returned.
    /// </summary>
    public long GetNewRewardIncre()
    {
        return ++this.m_rewardIncre;
    }

    public Dictionary<long, LanvoTra.PlayerData.PlayerInfoManager> OtherPlayerInfoManager { get { return _otherPlayerInfoManager; } }
	
    /// <summary>
    /// Every cached other-player manager is Reset before the dictionary is cleared, so any
    /// reference still held outside the cache sees the reset state rather than old data.
    /// </summary>
    public void ResetPlayerInfo()
    {
        myPlayerInfoManager.Reset();
        foreach (KeyValuePair<long, LanvoTra.PlayerData.PlayerInfoManager> OtherPlayerManager in this.OtherPlayerInfoManager) {
            ((LanvoTra.PlayerData.PlayerInfoManager)OtherPlayerManager.Value).Reset ();
        }

        // Clearing after the loop matters; clearing inside it would change the dictionary during
        // enumeration and throw.
        OtherPlayerInfoManager.Clear();

        if (CSUtils.IsDebug())
        {
            UnityEngine.Debug.Log("ResetPlayerInfo ");
        }
    }

    /// <summary>
    /// Removes the nation with CONST_PLAYERNATIONID from every cached other player while keeping
    /// the cache entries themselves.
    /// </summary>
    public void ResetOtherPlayerMainNationInfo()
    {
        foreach (KeyValuePair<long, LanvoTra.PlayerData.PlayerInfoManager> OtherPlayerManager in this.OtherPlayerInfoManager) {
            ((LanvoTra.PlayerData.PlayerInfoManager)OtherPlayerManager.Value).DeleteNation(GlobalVar.CONST_PLAYERNATIONID);
        }

        if (CSUtils.IsDebug())
        {
            UnityEngine.Debug.LogWarning("ResetOtherPlayerMainNationInfo ");
        }

    }

    /// <summary>
    /// Touches only the local manager; other players' cached data is left as it is.
    /// </summary>
    public void ResetOtherAINationInfoInMyNation()
    {
        myPlayerInfoManager.DeleteNation(GlobalVar.CONST_OTHERNATIONID);
    }

    /// <summary>
    /// Reads key 10035 from local data and casts it straight to the enum, so a value with no
    /// matching member still comes back as that number.
    /// </summary>
    public LanvoTra.SPECIALSTATE GetCurSpecialState()
    {
        long value = GetPlayerData(0, 10035);

        return (LanvoTra.SPECIALSTATE)value;
    }

    /// <summary>
    /// 나의 국가 반환
    /// </summary>
    /// <returns></returns>
    public LanvoTra.PlayerData.Nation GetPlayerNation()
    {
        return GetPlayerInfo(0).GetMyNation();
    }


    /// <summary>
    /// Returns true when the local nation is missing, because no cap check is possible. Otherwise
    /// it compares the equipped item count to the value under key 10005; for example, 50 against 50
    /// gives false.
    /// </summary>
    public bool IsAddableItem()
    {
        LanvoTra.PlayerData.Nation nation = GetPlayerInfo(0).GetMyNation();
        if (nation != null)
        {
            long maxValue = Instance.GetPlayerData(0, 10005);
            if (nation.GetEquipItemCount() >= maxValue)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Resets the cached player's nation data but leaves the entry in the cache; false means the
    /// AID was never cached or its manager is null.
    /// </summary>
    public bool DeleteOtherPlayerCMDAndItemInfo(long AID)
    {
        if (OtherPlayerInfoManager.ContainsKey(AID) == true)
        {
            LanvoTra.PlayerData.PlayerInfoManager playerManager = OtherPlayerInfoManager[AID];
            if (playerManager != null)
            {
                playerManager.ResetNation();
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Never returns null. AID 0, or the AID from GetMyAID, gives the local manager; a cached AID
    /// gives its entry; any other AID gets a new manager with OwnerAID set and stored. Because
    /// GetMyAID yields 0 when unknown, 0 always means the local player.
    /// </summary>
    public LanvoTra.PlayerData.PlayerInfoManager GetPlayerInfo(long AID = 0)
    {
        if (AID == 0 || AID == Instance.GetMyAID())
        {
            return this.myPlayerInfoManager;
        }

        if (this.OtherPlayerInfoManager.ContainsKey(AID) == true)
        {
            return this.OtherPlayerInfoManager[AID];
        }

        LanvoTra.PlayerData.PlayerInfoManager playerManager = new LanvoTra.PlayerData.PlayerInfoManager();
        // Simply querying an unknown AID grows the cache, and the new entry stays until
        // ResetPlayerInfo.
        this.OtherPlayerInfoManager[AID] = playerManager;
        playerManager.OwnerAID = AID;
        return playerManager;
    }
    #region RequestOtherPlayerInfoType

    RequestOtherPlayerInfoType _isRequestingOtherPlayerInfo;
    public RequestOtherPlayerInfoType IsRequestingOtherPlayerInfo { get { return _isRequestingOtherPlayerInfo; } set { _isRequestingOtherPlayerInfo = value; } }
    #endregion


    bool _IsDBDataDownLoaded = false;

    public bool IsDBDataDownLoaded { get { return _IsDBDataDownLoaded; } set { _IsDBDataDownLoaded = value; } }

    /// <summary>
    /// 장수 uid로 원본 cmdTID를 얻는다.
    /// </summary>
    /// <param name="a_ChampionUID"></param>
    /// <returns></returns>
    public long GetCMD_TID(long a_ChampionUID)
    {
        // Searches all known players through GetCommander and reads field 103; 0 is returned when
        // no commander matches.
        long cmdTID = 0;
        LanvoTra.PlayerData.Commander cmd = GetCommander(a_ChampionUID);
        if (cmd != null)
        {
            cmd.GetData(103, out cmdTID);
            return cmdTID;
        }

        return cmdTID;
    }

    public bool IsWaitingPVP()
    {
        long retValue;

        // True only when key 10036 is read without the error sentinel and holds a positive value;
        // IsFreeWarJoin below applies the same test to the same key.
        if (this.myPlayerInfoManager.GetPlayerNormalData(10036, out retValue) != GlobalVar.ErrorValue)
        {
            if (retValue > 0)
                return true;
            return false;
        }
        return false;
    }

    public bool IsFreeWarJoin()
    {
        bool _ret = false;
        long retValue;
        if (this.myPlayerInfoManager.GetPlayerNormalData(10036, out retValue) != GlobalVar.ErrorValue)
        {
            if (retValue > 0)
                _ret = true;
        }
        return _ret;
    }

    /// <summary>
    /// 내 AID 는 GlobalVar에 저장되어 있음
    /// </summary>
    /// <returns></returns>
    public long GetMyAID()
    {
        // Reads slot 8 of GlobalVar; 0 when the slot is unset, a value GetPlayerInfo also treats
        // as the local player.
        long retValue;
        if (GlobalVar.Instance.GetMyVar(8, out retValue))
        {
            return retValue;
            
        }
        else
        {
            return 0;
        }
    }

    public void ForceDisconnectButton_Clicked()
    {
        if (CSUtils.IsDebug())
        {
            UnityEngine.Debug.Log("ForceDisconnectButton_Clicked");
        }

        // Allocates a 256-byte buffer, writes nothing into it here and sends it as command 4
        // through the login connector, then raises the SYS_LOGIN_DOUBLECONNET_OUT message.
        byte[] outputBuf = new byte[LanvoTra.VarParser.PACKETSIZE_256];
        DralaTec.COutputBuffer outputBuffer = new DralaTec.COutputBuffer(outputBuf);
        CSLoginConnector.Instance.SendSerialPacket((LanvoTra.PacketCommandID)4, outputBuffer.Length(), outputBuf);
        MsgSystem2.Instance.OnMessage("SYS_LOGIN_DOUBLECONNET_OUT", 0, 0, null, null, null);
    }

    public void OnLoginGameServer()
    {
        // Schedules a single call of the PingGameServer handler 60 seconds later through
        // LeanTween; nothing here repeats it.
        float delayTime = 60f;
        LeanTween.delayedCall(delayTime, new Action(() =>
        {
            GlobalFnHandler.Instance.Call("PingGameServer", null);
        }));
    }

    #region Channel

    /// <summary>
    /// Maps channelName to its ChannelInfo, so at most one record exists per name.
    /// </summary>
    public Hashtable ChannelInfoHashTable = new Hashtable();

    public void ResetChannelInfo()
    {
        ChannelInfoHashTable.Clear();
    }

    public long CountChannelInfoOnMe()
    {
        return ChannelInfoHashTable.Count;
    }

    public void AddChannelInfo(ChannelInfo info)
    {
        // Hashtable.Add throws on an existing key, so removing first turns Add into an overwrite;
        // removing a missing name does nothing.
        DeleteChannelInfo(info);
        ChannelInfoHashTable.Add(info.channelName, info);
    }

    public void DeleteChannelInfo(ChannelInfo info)
    {
        ChannelInfoHashTable.Remove(info.channelName);
    }

    public long GetChannelID(string channelName)
    {
        if (ChannelInfoHashTable.ContainsKey(channelName))
        {
            return ((ChannelInfo)ChannelInfoHashTable[channelName]).channelID;
        }
        // -1 signals an unknown channel name, which differs from the 0 that FindChannelInfo puts
        // in its out value on a miss.
        return -1;
    }

    public bool FindChannelInfo(string channelName, out ChannelInfo info)
    {
        if (ChannelInfoHashTable.ContainsKey(channelName))
        {
            info = (ChannelInfo)ChannelInfoHashTable[channelName];
            return true;
        }

        // On a miss the out value is a new ChannelInfo with channelID 0 instead of null, so
        // callers can read it without a null check.
        info = new ChannelInfo();
        info.channelID = 0;
        return false;
    }
    #endregion

    public void InitOtherNationInfo()
    {
        // Nation 2 of the local manager loses all its commanders; if that nation does not exist,
        // nothing happens.
        LanvoTra.PlayerData.Nation nation = myPlayerInfoManager.GetNation(2);
        if (nation != null)
        {
            nation.DeleteAllCommander();
        }
    }

    public long GetPlayerData(long keyvalue, long varName)
    {
        return myPlayerInfoManager.GetPlayerData(keyvalue, varName);
    }

    public void UpdateNormalData(LanvoTra.PlayerData.PlayerInfoManager playerInfoManager, long @var, long value)
    {
        bool isUpdated;
        // The isUpdated result from UpdateVar is discarded, so callers cannot tell whether the
        // value changed.
        playerInfoManager.m_NormalData.UpdateVar(@var, value, out isUpdated);
    }

    public void UpdateNormalData(LanvoTra.PlayerData.PlayerInfoManager playerInfoManager, List<LanvoTra.VarDataPair> DataList, long AID)
    {
        // Applies the whole pair list to the given manager's normal data in one call.
        playerInfoManager.m_NormalData.UpdateDataPair(DataList);
    }

    public long GetCmdIDbyEID(long ItemUID)
    {
        // Dereferences the local nation directly, so the local player must already have a nation
        // or this throws.
        long cmdID = myPlayerInfoManager.GetMyNation().GetCmdIDInCmdByEID(ItemUID);
        return cmdID;
    }

    public long GetCmdIDbyItemEID_All(long itemEID)
    {
        // Checks the local nation first. If that gives 0 or less, it scans cached players and
        // returns the first positive ID; when none matches, the last non-positive value looked up
        // is returned.
        long cmdID = myPlayerInfoManager.GetMyNation().GetEquipItemIDToChampion(itemEID);
        if (cmdID <= 0)
        {
            foreach (KeyValuePair<long, LanvoTra.PlayerData.PlayerInfoManager> OtherPlayerManager in this.OtherPlayerInfoManager)
            {
                LanvoTra.PlayerData.Nation nation = OtherPlayerManager.Value.GetMyNation();
                if (nation != null)
                {
                    cmdID = nation.GetEquipItemIDToChampion(itemEID);
                    if (cmdID > 0)
                    {
                        return cmdID;
                    }
                }
            }
        }
        return cmdID;
    }

    public bool IsMyCmdEquipedItem(long ItemUID)
    {
        // Only the local nation is consulted; items equipped by other players' commanders give
        // false.
        long cmdID = GetCmdIDbyEID(ItemUID);
        if (cmdID > 0)
        {
            return true;
        }
        return false;
    }

    public LanvoTra.PlayerData.ItemComponent GetItemByUID(long ItemUID)
    {
        // UIDs of 0 or less return null without any search.
        if (ItemUID <= 0)
            return null;

        // Search order is local inventory, then local commanders' equipment, then for each cached
        // player its inventory and then its commanders' equipment; the loop breaks on the first
        // match.
        LanvoTra.PlayerData.ItemComponent item = myPlayerInfoManager.GetItemByUID(ItemUID);
        if (item == null)
        {
            item = myPlayerInfoManager.GetMyNation().GetItemInCMDByEID(ItemUID);
        }

        if (item == null)
        {
            foreach (KeyValuePair<long, LanvoTra.PlayerData.PlayerInfoManager> OtherPlayerManager in this.OtherPlayerInfoManager)
            {
                item = OtherPlayerManager.Value.GetItemByUID(ItemUID);
                if (item == null)
                {
                    LanvoTra.PlayerData.Nation nation = OtherPlayerManager.Value.GetMyNation();
                    if (nation != null)
                    {
                        item = nation.GetItemInCMDByEID(ItemUID);
                    }
                }

                if (item != null)
                {
                    break;
                }
            }
        }
        return item;
    }

    public LanvoTra.PlayerData.ItemComponent GetItemByUID(long a_userAID, long a_itemUID)
    {
        if (a_itemUID <= 0)
            return null;

        LanvoTra.PlayerData.ItemComponent item = null;
        // GetPlayerInfo does not return null, so this branch always runs; an unseen AID gets a
        // fresh empty manager, which is cached, before the search.
        LanvoTra.PlayerData.PlayerInfoManager playerInfo = GetPlayerInfo(a_userAID);
        if (playerInfo != null)
        {
            item = playerInfo.GetItemByUID(a_itemUID);
            if (item == null)
            {
                item = playerInfo.GetMyNation().GetItemInCMDByEID(a_itemUID);
            }
        }
        return item;
    }

    public LanvoTra.PlayerData.Commander GetCommander(long CommanderID)
    {
        // Guards non-positive IDs, then delegates to the owner-reporting overload and discards the
        // owner.
        if (CommanderID <= 0)
            return null;

        long ownerAID = 0;
        return GetCommander(CommanderID, out ownerAID);
    }


    public bool IsMyChampion(long a_CMDUID)
    {
        bool _ret = false;
        // Checks only the local manager, unlike GetCommander, which also searches other players.
        LanvoTra.PlayerData.Commander kCommander = myPlayerInfoManager.GetCommander(a_CMDUID);

        if(kCommander != null)
        {
            _ret = true;
        }
        return _ret;
    }

    public LanvoTra.PlayerData.Commander GetCommander(long CommanderID, out long OwnerAID)
    {
        // Unlike the one-argument overload this does not reject non-positive IDs. OwnerAID stays 0
        // on a miss, becomes GetMyAID() on a local hit, and becomes the cached manager's OwnerAID
        // on another player's hit.
        LanvoTra.PlayerData.Commander commander = this.myPlayerInfoManager.GetCommander(CommanderID);

        OwnerAID = 0;
        if (commander == null)
        {
            foreach (KeyValuePair<long, LanvoTra.PlayerData.PlayerInfoManager> OtherPlayerManager in this.OtherPlayerInfoManager) {
                commander = ((LanvoTra.PlayerData.PlayerInfoManager)OtherPlayerManager.Value).GetCommander (CommanderID);
                if (commander != null) {
                    OwnerAID = ((LanvoTra.PlayerData.PlayerInfoManager)OtherPlayerManager.Value).OwnerAID;
                    break;
                }
            }
        }
        else
        {
            OwnerAID = CSPlayer.Instance.GetMyAID();
        }

        return commander;
    }

    /// <summary>
    /// 장수 UID와 유저 AID를 얻는다.
    /// </summary>
    /// <param name="a_UserAID"></param>
    /// <param name="a_cmdUID"></param>
    /// <returns></returns>
	public LanvoTra.PlayerData.Commander GetCommander(long a_UserAID, long a_cmdUID)
    {
        // Looks only in the given player's manager, so a commander held by someone else gives
        // null; an unseen AID still creates an empty cache entry.
        if (a_cmdUID <= 0)
            return null;

        LanvoTra.PlayerData.Commander commander = null;

        LanvoTra.PlayerData.PlayerInfoManager playerInfo = GetPlayerInfo(a_UserAID);
        if (playerInfo != null)
        {
            commander = playerInfo.GetCommander(a_cmdUID);
        }

        return commander;
    }

    #region General Function


    public bool IsEquipedItem(long CMDID)
    {
		// Searches all known players; true only when the commander exists and has at least one
		// equipped item.
		LanvoTra.PlayerData.Commander commander = GetCommander(CMDID);
        if (commander != null && commander.GetEquipedItemCount() > 0)
        {
            return true;
        }

        return false;
    }




    public int GetMaxItemListCount()
    {
        // Both list caps read the same key 10005 from local data and truncate it to int.
        int _ret = (int)Instance.GetPlayerInfo(0).GetPlayerData(0, 10005);
        return _ret;
    }

    public int GetMaxJewelListCount()
    {
        int _ret = (int)Instance.GetPlayerInfo(0).GetPlayerData(0, 10005);
        return _ret;
    }


    /// <summary>
    /// 현재 병력수용 가능 수 = max값 - nCurValue  단, 식량이 부족하면 가능하지 않다.
    /// </summary>
    /// <returns></returns>
    public long GetPossibleCallUpCount()
    {
        // Example: with the call-up building at level 3 the cap is 2000 + 3 * 1000 = 5000. With
        // 4200 already held, 800 more are wanted. If the value under key 10029 cannot pay for 800,
        // the troops that value affords are returned instead.
        long maxValue = GetMaxCallUpCount();  // 최대 병력수용가능수
        long nCurValue = this.myPlayerInfoManager.GetPlayerData(0, 10026);
        if (CSUtils.IsDebug())
            UnityEngine.Debug.Log("maxValue " + maxValue + " 현재값 " + nCurValue);

        // At or above the cap the answer is 0, which also covers a current value above the cap.
        if (nCurValue >= maxValue)
        {
            return 0;
        }
        else
        {
            long needFoodForH = GetFoodOfTroops(maxValue - nCurValue);
            if (needFoodForH > this.myPlayerInfoManager.GetPlayerData(0, 10029))
            {
                return GetTroopsOfFood(this.myPlayerInfoManager.GetPlayerData(0, 10029));
            }
            return maxValue - nCurValue;
        }
    }

    ///<summary>
    /// 앞으로 추가될수있는 식량 만큼을 돌려준다. 
    /// </summary>
    /// <returns></returns>
    public long GetMaxFood()
    {
        // Level 0 or any level of 99 and above keeps the 5000 default; levels 1 to 98 replace it
        // entirely with the BLD_BRED_MAX_FOOD value for that level.
        long lv = CSLocalMapViewController.Instance.GetBuildingLV(GlobalVar.CONST_Bread_BID);
        long max = 5000;
        if (lv > 0 && lv < 99)
        {
            max = CSVDataParser.Instance.GetCSVIntData("BldBreadbasket", "BLD_BRED_MAX_FOOD", lv);
        }
        return max;
    }

    public long GetMaxIron()
    {
        // Unlike GetMaxFood, the CSV value is added to a base of 6000, so level 0 gives 6000 and a
        // table value of 4000 gives 10000.
        long lv = CSLocalMapViewController.Instance.GetBuildingLV(GlobalVar.CONST_IronStorage_BID);
        long max = 0;
        if (lv > 0 && lv < 99)
        {
            max = CSVDataParser.Instance.GetCSVIntData("BldIronStorage", "BLD_IRON_MAX_IRON", lv);
        }
        return 6000 + max;
    }
    /// <summary>
    /// 병력수용 브로커 레벨에 대한 최대치 구하기
    /// </summary>
    /// <returns></returns>
    public long GetMaxCallUpCount()
    {

        // Grows by 1000 per building level, so level 3 gives 5000.
        long lv = CSLocalMapViewController.Instance.GetBuildingLV(GlobalVar.CallUPBuildingID);

        return 2000 + lv * 1000;
    }
    public long GetMaxSelfCallUpCount()
    {
        long lv = CSLocalMapViewController.Instance.GetBuildingLV(GlobalVar.CallUPBuildingID);
        // Grows by only 100 per level on the same base, so level 3 gives 2300.
        return 2000 + lv * 100;
    }

    public long GetTroopsOfFood(long food)
    {
        // Straight multiplication with no rounding, the inverse direction of GetFoodOfTroops.
        return food * GlobalVar.CONST_FOODTOTROOPS;
    }

    public long GetFoodOfTroops(long Troops)
    {
        // Ceiling division: for a ratio of 10, 25 troops need 3 food because 25 / 10 is 2 with
        // remainder 5, which rounds up.
        long rv = Troops / GlobalVar.CONST_FOODTOTROOPS;
        if (Troops % GlobalVar.CONST_FOODTOTROOPS > 0)
        {
            rv++;
        }
        return rv;
    }
    #endregion


    #region Notification Handling


    #region Hash

    #region HashSupport
    public static Hashtable Hash(params object[] args)
    {
        // Pairs arguments as key, value: Hash("a", 1, "b", 2) gives two entries. An odd count
        // returns null, logging only in debug builds, and a repeated key makes Hashtable.Add
        // throw.
        Hashtable hashTable = new Hashtable(args.Length / 2);
        if (args.Length % 2 != 0)
        {
            if (CSUtils.IsDebug())
            {
                UnityEngine.Debug.Log("Tween Error: Hash requires an even number of arguments!");
            }

            return null;
        }
        else
        {
            int i = 0;
            while (i < args.Length - 1)
            {
                hashTable.Add(args[i], args[i + 1]);
                i += 2;
            }
        }
        return hashTable;
    }
    #endregion

    #endregion
    #endregion


    long _curSelectedFormationID = 0;
    public long CurSelectedFormationID
    { 
        get { return _curSelectedFormationID; } 
        set { _curSelectedFormationID = value; } 
    }



    public bool IsCMDInPos(long cmdID, long a_SquadTID)
    {
        // Looks up the local formation for the squad and asks whether it holds the commander; a
        // missing formation gives false.
        LanvoTra.PlayerData.FormationPos formationPos1 = Instance.myPlayerInfoManager.GetMyNation().GetFormationPosBySquad_ID(a_SquadTID); //메인 편좌
        if (formationPos1 != null)
        {
            if (formationPos1.IsHavingAllCommander(cmdID) == true)
            {
                return true;
            }
        }

        return false;
    }

    public long GetCMDCountOnFormationBase(long a_CurrFormationID)
    {
        // Base positions are slots 0 to 8, nine in all; support positions are slots 9 to 11; the
        // All variant counts 0 to 11.
        return GetCMDCountOnFormation(a_CurrFormationID, 0, 9);
    }
    public long GetCMDCountOnFormationSupport(long a_CurrFormationID)
    {
        return GetCMDCountOnFormation(a_CurrFormationID, 9, 12);
    }
    public long GetCMDCountOnFormationAll(long a_squardID)
    {
        return GetCMDCountOnFormation(a_squardID, 0, 12);
    }

    /// <summary>
    /// Counts slots in the half-open range [begin, end) whose variable, named by
    /// GetEnum_Fin_Pos_Cmd(i), holds a positive value; a missing formation counts as 0.
    /// </summary>
    long GetCMDCountOnFormation(long a_squardID, int a_BeginIndex, int a_EndedIndex)
    {

        long _cmdCount = 0;
        LanvoTra.PlayerData.FormationPos formationPos = Instance.myPlayerInfoManager.GetMyNation().GetFormationPosBySquad_ID(a_squardID);
        if (formationPos != null)
        {
            long varValue = 0;
            for (int i = a_BeginIndex; i < a_EndedIndex; i++)
            {
                varValue = formationPos.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));
                if (varValue > 0)
                {
                    _cmdCount++;
                }
            }
        }
        return _cmdCount;
    }


    /// <summary>
    /// ---------------------------------------------
    /// Offense= 공격진영, Deffense=방어진영
    /// SquadGID, SquadTID 구조를 잘 이해해야한다. 
    /// -------------------*-------------------------
    /// </summary>
    /// <returns></returns>


    public long GetOffenseSquadTID(long a_SquadGID = (long)SquadData.SQUAD_TYPE.ATTACK)
    {
        // Delegates to the local nation's current squad lookup for the given group ID.
        return GetPlayerNation().GetCurrentSquadTID(a_SquadGID);
    }
    public long GetDefenseSquadTID(long a_SquadGID = (long)CSEnum.SQUAD_USAGE.DEFENSE)
    {
        long squadTID = 0;
        // Reads the formation stored at a_SquadGID + 1 and returns its variable 503, or 0 when
        // that formation is missing.
        LanvoTra.PlayerData.FormationPos formationBase = myPlayerInfoManager.GetMyNation().GetFormationPosBySquad_ID(a_SquadGID + 1);
        if (formationBase != null)
        {
            squadTID = formationBase.GetVarValue(503);
        }
        return squadTID;
    }

    public bool IsPackingItem(long ItemUID)
    {
        // Checks only the local nation's items; unknown UIDs give false.
        LanvoTra.PlayerData.ItemComponent item = myPlayerInfoManager.GetMyNation().GetItemByUID(ItemUID);
        if (item != null)
        {
            if (item.IsPackingItem() == true)
                return true;
        }
        return false;
    }

    /// <summary>
    /// 장수 정보로 잠김 락 상태인지 판단
    /// </summary>
    /// <param name="cmdEID"></param>
    /// <returns></returns>
    public bool IsPackingCommander(long cmdEID)
    {
        if (cmdEID > 0)
        {
            // IDs of 0 or less skip the search, and the lookup covers all known players, not only
            // the local one.
            LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(cmdEID);
            if (cmd != null)
            {
                if (cmd.IsPackingCommander() == true)
                {
                    return true;
                }
            }
        }
        return false;
    }



    public long GetLeaderCommander()
    {
        long cmdUID;
        // Uses key 10073 as the leader UID. If it is unset or names no local commander, a random
        // local commander is picked, a change-leader request is sent, and its UID is returned
        // right away without waiting for a reply; with no commanders the result is 0. Until the
        // stored key changes, every call may send another request.
        myPlayerInfoManager.GetPlayerNormalData(10073, out cmdUID);

        LanvoTra.PlayerData.Commander cmd = myPlayerInfoManager.GetCommander(cmdUID);
        if (cmdUID <= 0 || cmd == null)
        {
            long newUID = 0;
            LanvoTra.PlayerData.Commander cmd2 = myPlayerInfoManager.GetMyNation().GetRandomCommander();
            if (cmd2 != null)
            {
                newUID = cmd2.GetCMD_UID();
                TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_CHANGE_LEADER_CMD_BIN_VAR1(newUID);
            }
            return newUID;
        }
        return cmdUID;
    }

    public long GetLeaderOriginID()
    {
        long originID = 0;
        LanvoTra.PlayerData.PlayerInfoManager manager = GetPlayerInfo(0);
        if (manager != null)
        {
            // GetPlayerInfo(0) returns the local manager, so the value comes from key 10084 of
            // local data.
            manager.GetPlayerNormalData(10084, out originID);
        }
        else
        {
            return GetLeaderCommander();
        }
        return originID;
    }

    public bool IsGM(long AID)
    {
        if (CSPlayer.Instance.IsDBDataDownLoaded == true)
        {
            
        }
        return false;
    }
    /// <summary>
    /// IsGM 인지 체크 
    /// 플레이어 정보 가지고 있으면 , playerinfo로 체크
    /// *** 내 AID에 대해서만 유효한 값임 . 
    /// </summary>
    /// <returns></returns>
    public bool IsGM()
    {
        // Before the database download finishes the flag comes from GlobalVar slot 36; afterwards
        // it comes from key 10074 of local data. In both cases only the exact value 1 counts.
        if (CSPlayer.Instance.IsDBDataDownLoaded == true)
        {
            long iIsGMValue;
            myPlayerInfoManager.GetPlayerNormalData(10074, out iIsGMValue);
            if (iIsGMValue == 1)
                return true;
            else
                return false;
        }
        else
        {
            long iCastaIskeepInServer;
            GlobalVar.Instance.GetMyVar(36, out iCastaIskeepInServer);
            if (iCastaIskeepInServer == 1)
                return true;
            else
                return false;
        }
    }
    #region 버프 적용

    public LanvoTra.PlayerData.PlayerBuf GetMyPlayerBuf(long BufID)
    {
        return GetPlayerInfo(0).GetMyNation().GetPlayerBuf(BufID);
    }
    /// <summary>
    /// 30348  30389   병력수용량 증가   병력 수용량 증가 버프 
    /// </summary>
    /// <param name="BufID"></param>
    /// <returns></returns>
    public LanvoTra.PlayerData.PlayerBuf GetMyPlayerBufBySameTypes(long BufID)
    {
        // Rounds the ID down to a multiple of 10 and probes the nine IDs above it. For example,
        // 30348 becomes 30340 and 30341 through 30349 are tried in order; the base ID 30340 itself
        // is never probed.
        BufID = BufID - BufID % 10;

        for (int i = 1; i <= 9; i++)
        {
            LanvoTra.PlayerData.PlayerBuf findBuf = GetPlayerInfo(0).GetMyNation().GetPlayerBuf(BufID + i);
            if (findBuf != null)
            {
                return findBuf;
            }
        }
        return null;
    }
    #endregion

    #region MyInfo

    public long GetMyCashPoint()
    {
        long myCashPoint = GetPlayerData(0, 10079);
        return myCashPoint;
    }
    //총활성금
    public long GetMyGold()
    {
        // The total adds keys 10020 and 10021; GetMyGoldOnly returns only 10020 and
        // GetMySilverCheck only 10021.
        long myGold = GetPlayerData(0, 10020);
        long myGoldSecure = GetPlayerData(0, 10021);
        return myGold + myGoldSecure;        
    }
    //활성금
    public long GetMyGoldOnly()
    {
        long myGold = GetPlayerData(0, 10020);
        return myGold;
    }
    //실버보호용
    public long GetMySilverCheck()
    {
        long mySilverCheck = GetPlayerData(0, 10021);
        return mySilverCheck;
    }
    //백업용
    public long GetMyGoldOld()
    {
        // Same sum as GetMyGold but over keys 50020 and 50021.
        long myGold = GetPlayerData(0, 50020);
        long myGoldSecure = GetPlayerData(0, 50021);
        return myGold + myGoldSecure;
    }

    public long GetMySilver()
    {
        long mySilver = GetPlayerData(0, 10022);
        return mySilver;
    }


    /// <summary>
    /// 질서치 
    /// </summary>
    /// <returns></returns>
    public long GetMyOrder()
    {
        long myOrder = GetPlayerData(0, 10031);
        return myOrder;
    }
    public long GetMaxOrder()
    {
        // The cap comes from the PExp table's PEXP_MAX_ORDER column, indexed by the value under
        // key 10030; GetMaxJewelOrder below uses the same lookup.
        long currExp = GetPlayerData(0, 10030);
        long maxV = CSVDataParser.Instance.GetCSVIntData("PExp", "PEXP_MAX_ORDER", currExp);

        return maxV;
    }
    public bool IsMaxOrder()
    {
        bool _ret = false;
        long value = GetMyOrder();
        // True once the value under key 10031 reaches or passes the table cap.
        if (value >= 0 && value >= GetMaxOrder())
            _ret = true;
        return _ret;
    }
    public string GetString_AllOrder()
    {
        long value = this.myPlayerInfoManager.GetPlayerData(0, 10031);
        long maxValue = GetMaxOrder();

        // Produces text such as "35/100" from the current value and the cap.
        string _ret = String.Format("{0}/{1}", value, maxValue);
        return _ret;
    }

    // 비무 질서치
    public long GetMyDuelOrder()
    {
        long myOrder = GetPlayerData(0, 10045);
        return myOrder;
    }

    // 증원
    public long GetMyReserveTroops()
    {
        long nReserveTroops = GetPlayerData(0, 10026);
        return nReserveTroops;
    }


    /// <summary>
    /// 질서치 보석
    /// </summary>
    /// <returns></returns>
    public long GetMyJewelOrder()
    {
        long myOrder = GetPlayerData(0, 10029);
        return myOrder;
    }


    public long GetMaxJewelOrder()
    {
        long currExp = GetPlayerData(0, 10030);
        long maxV = CSVDataParser.Instance.GetCSVIntData("PExp", "PEXP_MAX_ORDER", currExp);

        return maxV;
    }

    public string GetString_JewelOrder()
    {
        long value = GetMyJewelOrder();
        long maxValue = GetMaxJewelOrder();

        string _ret = String.Format("{0}/{1}", value, maxValue);
        return _ret;
    }


    /// <summary>
    /// 대인 질서치
    /// </summary>
    /// <returns></returns>
    public long GetMyManToManOrder()
    {
        long nOrder = GetPlayerData(0, 10123);
        return nOrder;
    }

    public long GetMaxManToManOrder()
    {
        // Fixed cap of 10 with no table lookup.
        long maxV = 10;

        return maxV;
    }

    public bool IsMaxManToMaOrder()
    {
        bool _ret = false;
        long value = GetMyManToManOrder();
        // A stored 10 or more under key 10123 counts as full.
        if (value >= 0 && value >= GetMaxManToManOrder())
            _ret = true;
        return _ret;
    }

    public string GetString_AllManToManOrder()
    {
        long nOrder = GetMyManToManOrder();
        long maxValue = GetMaxManToManOrder();

        string _ret = String.Format("{0}/{1}", nOrder, maxValue);
        return _ret;
    }


    public long GetLastMaxPower(long AID = 0)
    {

        long power = 0;

        // AID 0 means the local player; an unseen AID creates an empty cache entry, and key 10023
        // is then read from it.
        LanvoTra.PlayerData.PlayerInfoManager pInfo = GetPlayerInfo(AID);
        if (pInfo != null)
        {
            power = pInfo.GetPlayerData(0, 10023);
        }
        return power;
    }


    public int GetReqGoldOfInitCMDMOS(long cmdID)
    {
        LanvoTra.PlayerData.Commander tempCmd = CSPlayer.Instance.GetCommander(cmdID);
        if (tempCmd != null)
        {
            
            // Fields 114 and 132 are truncated to int before the cost lookup; 0 is returned when
            // no player holds the commander.
            int nTid = (int)tempCmd.GetVarValue(114);
            int nLv = (int)tempCmd.GetVarValue(132);
            
            int cost = CSCMDBasicInfo.Instance.GetReqGoldOfInitCMDMOS_Kor(nTid, nLv);
            return cost;
        }
        return 0;
    }

    /// <summary>
    /// 첫 스킬레벨업 비용
    /// </summary>
    /// <param name="cmdID"></param>
    /// <returns></returns>
    public int GetReqGoldOfInitCMDSkill(long cmdID)
    {
        LanvoTra.PlayerData.Commander tempCmd = CSPlayer.Instance.GetCommander(cmdID);
        if (tempCmd != null)
        {

            // Only field 114 feeds the skill cost lookup, so the level does not affect it here.
            int nTid = (int)tempCmd.GetVarValue(114);

            int cost = CSCMDBasicInfo.Instance.GetReqGoldOfInitCMDSkill(nTid);
            return cost;
        }
        return 0;
    }
    #endregion

    #region ChaBillTicket

    public void OnRecvChaBillTicketInfo(long ipLength, long BillTicketLength, int length, params byte[] inputBuf)
    {
        // The buffer holds the ASCII IP text followed directly by the ASCII ticket text, with no
        // separator. For ipLength 11 and BillTicketLength 40, bytes 0 to 10 are the IP and 11 to
        // 50 the ticket; lengths that run past the buffer make GetString throw.
        int nBufIndex = 0;

        GlobalConfig.Instance.Cha_MyClientIP = Encoding.ASCII.GetString(inputBuf, nBufIndex, (int)ipLength);

        nBufIndex += (int)ipLength;
        if (CSUtils.IsDebug())
            UnityEngine.Debug.Log("ClientIP : " + GlobalConfig.Instance.Cha_MyClientIP);

        GlobalConfig.Instance.Cha_BillTicket = Encoding.ASCII.GetString(inputBuf, nBufIndex, (int)BillTicketLength);
        nBufIndex += (int)BillTicketLength;

        // Only the ticket's length is logged, not its text.
        if (CSUtils.IsDebug())
            UnityEngine.Debug.Log("length:" + GlobalConfig.Instance.Cha_BillTicket.Length);

    }
    #endregion


    # region 길드
    /// <summary>
    /// Compares raw guild IDs. When the player is guildless (guild ID 0), the result is false,
    /// even if the other player also reads as 0.
    /// </summary>
    public bool IsMyGuildMember(long userAID)
    {
        long key_Me = Get_GuildID_Me();
        long key_U = Get_GuildID(userAID);

        // Equal non-zero guild IDs mean the same guild; 0 on either side never matches.
        if (key_Me != 0 && key_Me == key_U)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 유저가 소속해 있는 길드 ID 리턴
    /// </summary>
    /// <param name="userAID">유저 AID</param>
    /// <returns></returns>
    public long Get_GuildID(long userAID)
    {
        // Non-positive AIDs give 0; other AIDs read key 10018, and an unseen AID first creates an
        // empty cache entry.
        if (userAID > 0)
        {
            LanvoTra.PlayerData.PlayerInfoManager info = GetPlayerInfo(userAID);
            if (info != null)
            {
                return info.GetPlayerData(0, 10018);
            }
        }
        return 0;
    }

    public long Get_GuildID_Me()
    {
        return this.myPlayerInfoManager.GetPlayerData(0, 10018);
    }


    /// <summary>
    /// 내가 가입한 길드 데이터 찾기.
    /// </summary>
    /// <returns></returns>
    public Guild GetMyGuild()
    {
        // Passes the ID to Find_Guild even when it is 0.
        long Guild_ID = CSPlayer.Instance.Get_GuildID_Me();
        Guild guild = GuildManager.Instance.Find_Guild(Guild_ID);
        return guild;
    }
    #endregion
    /// <summary>
    /// 0~9  까지는 결제 사용 
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public long GetMoneyByType(LanvoTra.MoneyType type)
    {

        switch (type)
        {
            // Each money type maps to one local data key. Silver reads 10021 through
            // GetMySilverCheck and Food reads 10022, while GoldAll sums 10020 and 10021; unlisted
            // types give 0.
            case LanvoTra.MoneyType.Iron:   ///50
                return this.myPlayerInfoManager.GetPlayerData(0, 10024);
            case LanvoTra.MoneyType.Order:  //30
                return this.myPlayerInfoManager.GetPlayerData(0, 10029);
            case LanvoTra.MoneyType.JewelOre:  //60
                return this.myPlayerInfoManager.GetPlayerData(0, 10028);
            case LanvoTra.MoneyType.QOrder:     ///40
                return this.myPlayerInfoManager.GetPlayerData(0, 10031);
            case LanvoTra.MoneyType.Food:   //20
                return this.myPlayerInfoManager.GetPlayerData(0, 10022);
            case LanvoTra.MoneyType.Silver:     //10
                return CSPlayer.Instance.GetMySilverCheck();
            case LanvoTra.MoneyType.GoldOnly:      //100
                return CSPlayer.Instance.GetMyGoldOnly();
            case LanvoTra.MoneyType.GoldAll:
                return CSPlayer.Instance.GetMyGold();

            default:
                return 0;
        }
    }


    // 기회 완료 가능 퀘스트 목록 반환
    public List<long> GetChanceListByType(params LanvoTra.QuestFlagType[] types)
    {
        // Keeps the order of GetChanceList and skips IDs whose chance record is missing. An ID is
        // added once for every matching entry in types, so passing the same type twice lists each
        // match twice.
        List<long> ret = new List<long>();
        List<long> sorted = GetPlayerNation().GetChanceList();

        int len = types.Length;
        for (int i = 0; i < sorted.Count; i++)
        {
            long guid = sorted[i];

            LanvoTra.PlayerData.CSChance chance = GetPlayerNation().GetChance(guid);

            if (chance == null)
                continue;

            // Field 1959 holds the chance's type, compared against each requested flag as an int.
            long chanceType = chance.GetVarValue(1959);

            for (int j = 0; j < len; j++)
            {
                if (chanceType == (int)types[j])
                    ret.Add(guid);
            }
        }

        return ret;
    }
}
#endregion

/*
 * Holds client-side player state and the helpers that read it. This covers today's remaining
 * daily-dungeon entries, the guild-agit touch cursor, present arithmetic records, the chat ban and
 * recommender lists, squad slots by level, billing purchase counts and prices, event checks and
 * login helpers. The server packets handled here are flat byte arrays of consecutive 32-bit ints,
 * read with BitConverter until the given length is used up. The present, ban and recommender lists
 * are shared fields that callers receive live from the getters. The present parser clears its list
 * before filling it, but the ban and recommender receivers only append, so replacing those lists
 * needs the matching Reset call first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using AccountEnums;

//------------------------------------------------------------------------
// UserInfo기능
//------------------------------------------------------------------------
public partial class CSPlayer
{
    //------------------------------------------------------------------------
    // 일일 이계 입장 정보
    //------------------------------------------------------------------------
    public long GetTodayDDunRemainCount()
    {
        // The weekday comes from CSTimeManager's synced time, not the device clock, so the dungeon
        // list chosen matches the synced day.
        DateTime a_cDT = TSingleton<CSTimeManager>.Instance.GetCurSyncTime();
        long lDayOfWeek = (int)a_cDT.DayOfWeek;

        // Sunday's value is swapped for the shifted Sunday number, so the dungeon dictionary must
        // be keyed by that shifted value for Sundays; other days keep their DayOfWeek number.
        if (lDayOfWeek == (int)ENUM_DAY_OF_WEEK.DW_SUNDAY)
        {
            lDayOfWeek = (int)ENUM_DAY_OF_WEEK.DW_SUNDAY_SLIFT_NUMBER;
        }

        // 최대 입장 횟수
        long lMaxDDungCount = GlobalVar.GLOBAL_AVATAR_INT_VALUE(eGLOBAL_AVATAR_ENUMS.D_DUNMAX);

        // 오늘 입장 카운트
        long lEnterDDunCount = 0;

        // 요일별 던전 리스트
        Dictionary<long, List<long>> DDungeonDic = TSingleton<CSDicDataManager>.Instance.GetDailyDungeonSubList();
        // With no dictionary or no list for today, the entered count stays 0 and the full maximum
        // is returned.
        if (DDungeonDic != null && true == DDungeonDic.ContainsKey(lDayOfWeek))
        {
            List<long> DDungeonDayList = DDungeonDic[lDayOfWeek];

            for (int i = 0; i < DDungeonDayList.Count; ++i)
            {
                // Each dungeon ID in today's list is looked up as a Nation, and missing ones are
                // skipped. The DDUN_ENTER_TODAY counters of all of them are summed, so every
                // dungeon of the day draws from one shared maximum.
                LanvoTra.PlayerData.Nation curNation = Instance.myPlayerInfoManager.GetNation(DDungeonDayList[i]);

                if (null == curNation)
                    continue;

                lEnterDDunCount += curNation.GetVarValue((long)NationEnums.eVarID.DDUN_ENTER_TODAY);
            }
        }

        // 오늘 입장 가능 횟수
        long todayDDunRemainCount = Math.Max(lMaxDDungCount - lEnterDDunCount, 0);

        // Clamped at zero: with a maximum of 3 and 4 entries counted, 3 - 4 = -1 becomes 0.
        return todayDDunRemainCount;
    }
};


//------------------------------------------------------------------------
// UI별 마지막 탭 선택
//------------------------------------------------------------------------
public partial class CSPlayer
{
    public bool IsFullSilver { get; set; }

    public bool IsRefreshedNike { get; set; }

    public bool IsRefreshedSpirit { get; set; }

    // 리믹스 Wing마지막 탭 - 0:일반, 1:큐브
    public int ChaosLastSelectTab { get; set; }

    //레이드 보스 레벨.
    public long RaidBossLevel { get; set; }


    public bool IsRequestUserInfo { get; set; }
    public bool IsRequestGuildInfo { get; set; }
}

//------------------------------------------------------------------------
// 길드에이전트이동관련
//------------------------------------------------------------------------
public partial class CSPlayer
{
    // Player Touch
    public void OnClickMoveInGuildAgit(Vector3 a_ClickPos, bool a_IsMove)
    {
        // The cursor is instantiated once on first use and then reused for every later click.
        if (m_TouchCursor == null)
        {
            m_TouchCursor = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>("External/UI/2D/Lobby/Guild/Cursor/Cursor_01");
        }
        if (m_TouchCursor != null)
        {
            // Scale follows the current resolution ratio on all three axes. The click position is
            // assigned as localPosition, so a_ClickPos must already be in the cursor parent's
            // local space.
            float fRatio = TSingleton<CSUtilManager>.Instance.GetResolutionRatioCurrent();
            m_TouchCursor.transform.localScale = new Vector3(fRatio, fRatio, fRatio);
            m_TouchCursor.transform.localPosition = a_ClickPos;

            PackedSprite packSprite = CSCharacterObjectInfoManager.Instance.GetPackedSprite(m_TouchCursor);
            if (packSprite != null)
            {
                // Stopping first makes a repeated click restart the animation. a_IsMove chooses
                // "Move_01" for a valid move and "Missing_01" otherwise.
                packSprite.StopAnim();
                if (a_IsMove)
                {
                    packSprite.PlayAnim("Move_01");
                }
                else
                {
                    packSprite.PlayAnim("Missing_01");
                }
            }
        }
    }

}

//------------------------------------------------------------------------
// ShopManager에서 사용하는 임시 변수들 - 강제 소진
//------------------------------------------------------------------------
public partial class CSPlayer
{
    //이전에 상점을 열었는지
    public bool IsPrevOpenShop { get; set; }

    //이전에 열었던 상점 타입 (현질, 무료)
    public BillingShopType PrevShopType { get; set; }

    //이전에 열었던 세부 상점 타입(패키지, 젬)
    public ShopListType PrevShopListType { get; set; }
}

//------------------------------------------------------------------------
// 선물
//------------------------------------------------------------------------
public partial class CSPlayer
{
    /// <summary>
    /// [프레젠트 사칙연산 정보 파싱]
    /// 참 : 패킷에서 파싱되어 흐르는 파라미터들을 분석하여 presentReturnInfoList에 담는다.
    /// </summary>
    /// <param name="length">전체 바이트 길이</param>
    /// <param name="inputBuf">파싱되어 있지 않은 바이트 배열</param>
    public void OnPresentInfoArrived(int length, params byte[] inputBuf)
    {
        // Clearing first means the list only ever holds the records of the latest packet.
        InitPresentReturnInfo();

        int iter = 0;
        // Each record is 16 bytes, read as four ints: Order, Type, Val_1, Val_2. For example,
        // length 32 gives two records, at offsets 0 and 16, and the loop stops at 32. If the
        // length is not a multiple of 16 or runs past the buffer, BitConverter.ToInt32 throws
        // partway through, after earlier records were added.
        while (iter < length)
        {
            PresentReturnInfo returnInfo = new PresentReturnInfo();

            returnInfo.Order = BitConverter.ToInt32(inputBuf, iter); iter += sizeof(int);
            returnInfo.Type = BitConverter.ToInt32(inputBuf, iter); iter += sizeof(int);
            returnInfo.Val_1 = BitConverter.ToInt32(inputBuf, iter); iter += sizeof(int);
            returnInfo.Val_2 = BitConverter.ToInt32(inputBuf, iter); iter += sizeof(int);

            OnAddPresentReturnInfo(returnInfo);
        }//while end
    }

    /// <summary>
    /// [프레젠트 사칙연산 정보 초기화]
    /// 참 : 리스트 클리어
    /// </summary>
    private void InitPresentReturnInfo()
    {
        m_presentReturnInfo.Clear();
    }

    /// <summary>
    /// [프레젠트 사칙연산 정보 추가]
    /// </summary>
    /// <param name="returnInfo">프레젠트 사칙연산 정보의 단일 값</param>
    private void OnAddPresentReturnInfo(PresentReturnInfo returnInfo)
    {
        m_presentReturnInfo.Add(returnInfo);
    }

    /// <summary>
    /// [프레젠트 사칙연산 정보 얻어오기]
    /// </summary>
    /// <returns>프레젠트 사칙연산 정보 리스트</returns>
    public List<PresentReturnInfo> GetReturnInfoList()
    {
        // The live list is returned, so caller edits change the stored state, and the next
        // arriving packet clears what the caller holds.
        return m_presentReturnInfo;
    }

    /// <summary>
    /// [오더값으로 프레젠트 사칙연산 정보 찾기]
    /// </summary>
    /// <param name="order">오더</param>
    /// <returns>해당 오더값에 맞는 PresentReturnInfo</returns>
    public PresentReturnInfo FindPresentReturnInfo(long order)
    {
        // A linear scan that returns the first record whose int Order equals the long argument, or
        // null when none matches or the list is empty.
        int iterCnt = m_presentReturnInfo.Count;
        for (int iter = 0; iter < iterCnt; ++iter)
        {
            PresentReturnInfo info = m_presentReturnInfo[iter];
            if (info.Order == order)
            {
                return m_presentReturnInfo[iter];
            }
        }//for end

        return null;
    }
}

//------------------------------------------------------------------------
// 채팅 USER정보
//------------------------------------------------------------------------
public partial class CSPlayer
{
    public void ResetChatBanList()
    {
        myChatBanList.Clear();
    }
    public List<long> GetChatBanList()
    {
        return myChatBanList;
    }
    /// <summary>
    /// Duplicates are refused, so the result is true only when the AID was newly added.
    /// </summary>
    public bool OnAddChatBanList(long AID)
    {
        if (myChatBanList.Contains(AID) == false)
        {
            myChatBanList.Add(AID);
            return true;
        }
        return false;
    }
    /// <summary>
    /// Returns false when the AID was not on the list.
    /// </summary>
    public bool DeleteChatBanList(long AID)
    {
        if (myChatBanList.Contains(AID))
        {
            myChatBanList.Remove(AID);
            return true;
        }
        return false;
    }
    public bool IsHavingChatBanID(long AID, long userType)
    {
        // GM user types are never reported as banned, even when their AID is on the list.
        if (userType != (long)ENUM_ITEM_OWNER.eIO_GM)
        {
            if (myChatBanList.Contains(AID))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Resolves each banned AID's name through CSUsersInfo and returns the first exact,
    /// case-sensitive match. GlobalVar.ErrorValue is returned when nothing matches.
    /// </summary>
    public long GetAIDByHavingChatBanName(string userName)
    {
        int iterCount = myChatBanList.Count;
        for (int iter = 0; iter < iterCount; ++iter)
        {
            long AID = myChatBanList[iter];
            string myBanName = CSUsersInfo.Instance.GetPlayerName(AID);
            if (userName == myBanName)
            {
                return AID;
            }
        }//for end

        return GlobalVar.ErrorValue;
    }

    /// <summary>
    /// Each entry is a 4-byte int widened to long. The list is not cleared, so a reload needs
    /// ResetChatBanList first, and repeated AIDs are dropped by OnAddChatBanList.
    /// </summary>
    public void OnReceivedChatBanList(int length, params byte[] inputBuf)
    {
        int iter = 0;
        long AID;
        while (iter < length)
        {
            AID = BitConverter.ToInt32(inputBuf, iter); iter += sizeof(int);
            OnAddChatBanList(AID);
        }
    }
}

//------------------------------------------------------------------------
// 추천 USER정보
//------------------------------------------------------------------------
public partial class CSPlayer
{
    //------------------------------------------------------------------------
    // 추천 유저 
    //------------------------------------------------------------------------
    public void ResetRecommenderList()
    {
        m_RecommenderList.Clear();
    }
    public List<long> GetRecommenderList()
    {
        return m_RecommenderList;
    }
    public long GetRecommenderListCount()
    {
        return m_RecommenderList.Count;
    }
    /// <summary>
    /// Same rule as the ban list: true only for a newly added AID, and duplicates are ignored.
    /// </summary>
    public bool OnAddRecommenderList(long aID)
    {
        if (m_RecommenderList.Contains(aID) == false)
        {
            m_RecommenderList.Add(aID);
            return true;
        }
        return false;
    }
    /// <summary>
    /// Returns false when the AID is not present.
    /// </summary>
    public bool Deletem_RecommenderList(long aID)
    {
        if (m_RecommenderList.Contains(aID))
        {
            m_RecommenderList.Remove(aID);
            return true;
        }
        return false;
    }
    public bool IsHavingm_RecommenderAID(long aID)
    {
        if (m_RecommenderList.Contains(aID))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Returns the first recommender whose looked-up name equals userName, else
    /// GlobalVar.ErrorValue.
    /// </summary>
    public long GetAIDByHavingRecommenderName(string userName)
    {
        int iterCount = m_RecommenderList.Count;
        for (int iter = 0; iter < iterCount; ++iter)
        {
            long AID = m_RecommenderList[iter];
            string myRecommenderName = CSUsersInfo.Instance.GetPlayerName(AID);
            if (userName == myRecommenderName)
            {
                return AID;
            }
        }//for end

        return GlobalVar.ErrorValue;
    }
    /// <summary>
    /// Same 4-byte-per-AID format as the ban list, appended without clearing; each AID is logged
    /// only in debug builds.
    /// </summary>
    public void OnReceivedRecommenderList(int length, params byte[] inputBuf)
    {
        int iter = 0;
        long AID;
        while (iter < length)
        {
            AID = BitConverter.ToInt32(inputBuf, iter); iter += sizeof(int);
            OnAddRecommenderList(AID);
            if (CSUtils.IsDebug())
            {
                UnityEngine.Debug.Log("AID: " + AID);
            }
        }
    }
}

public partial class CSPlayer
{
    public long GetMaxReinforceLevel()
    {
        // A fixed value that no player data affects.
        return 5L;
    }

    //------------------------------------------------
    // 현재 Max 스쿼드 수 가져오기
    //------------------------------------------------
    public long GetMaxSquadCount()
    {
        long lMaxSquadCount = 0L;
        // LEVEL of player info 0, member 0, is treated as the command level for slot unlocks.
        long CmdLevel = Instance.GetPlayerInfo(0).GetPlayerData(0, (long)MemberEnums.eVarID.LEVEL);

        //지휘 레벨로 확인하기
        if (CmdLevel >= CSReadOnly.DEF_CMD_SQUAD_SLOT_6_OPEN_LEVEL)
        {
            lMaxSquadCount = 6;
        }
        else if (CmdLevel >= CSReadOnly.DEF_CMD_SQUAD_SLOT_5_OPEN_LEVEL)
        {
            lMaxSquadCount = 5;
        }
        else if (CmdLevel >= CSReadOnly.DEF_CMD_SQUAD_SLOT_4_OPEN_LEVEL)
        {
            lMaxSquadCount = 4;
        }
        else if (CmdLevel >= CSReadOnly.DEF_CMD_SQUAD_SLOT_3_OPEN_LEVEL)
        {
            lMaxSquadCount = 3;
        }
        else if (CmdLevel >= CSReadOnly.DEF_CMD_SQUAD_SLOT_2_OPEN_LEVEL)
        {
            lMaxSquadCount = 2;
        }
        else
        {
            if (CSUtils.IsDebug() == true)
            {
                UnityEngine.Debug.LogError("Critical Error : User Level : " + CmdLevel);
            }
        }
        return lMaxSquadCount;
    }

    // 상품 구매 가능 횟수
    public long GetPurchasableCount(long product_number)
    {
        // -1 means no nation is loaded; it also serves as the result for products with no purchase
        // tracking.
        LanvoTra.PlayerData.Nation nation = Instance.GetPlayerNation();
        if (nation == null)
            return -1;

        long PurchasableCount = -1;

        // Products 104 and 105 are decided by var 10707 of SMission 300 and 700 respectively. Only
        // a value of 1 returns 1; anything else, or a missing mission, falls through to -1.
        if (product_number == 104)
        {
            LanvoTra.PlayerData.SMission mission_500LVPackage = nation.GetSMission(300);
            if (mission_500LVPackage != null)
            {
                long checkinLevel = mission_500LVPackage.GetVarValue(10707);    //500LVPackage레벨 체크인 리워드 레벨값 가져오기.

                if (checkinLevel == 1)
                {
                    return 1;
                }

            }

        }
        else if (product_number == 105)
        {
            LanvoTra.PlayerData.SMission mission_700LVPackage = nation.GetSMission(700);
            if (mission_700LVPackage != null)
            {
                long checkinLevel = mission_700LVPackage.GetVarValue(10707);    //700LVPackage레벨 체크인 리워드 레벨값 가져오기.

                if (checkinLevel == 1)
                {
                    return 1;
                }

            }
        }
        else
        {
            if (product_number > 0)
            {
                // For other positive product numbers, only BILL_RESTRICT_TYPE 1 to 4 is tracked,
                // returning today's BUY_TODAY value, or 0 when no log exists yet. Other types and
                // non-positive numbers give -1.
                long bill_restrict_type = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_RESTRICT_TYPE", product_number);

                switch (bill_restrict_type)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                        {
                            LanvoTra.PlayerData.BItemLog log = nation.GetBItemLog(product_number);
                            if (log != null)
                            {
                                PurchasableCount = log.GetVarValue((long)ItemEnums.BItem.BUY_TODAY);
                            }
                            else
                            {
                                PurchasableCount = 0;
                            }

                        }
                        break;
                }
            }
        }

        return PurchasableCount;
    }

    public long GetBoughtCount(long product_number)
    {
        // -1 when no nation is loaded; 0 when the product has never been logged.
        LanvoTra.PlayerData.Nation nation = Instance.GetPlayerNation();
        if (nation == null)
            return -1;

        LanvoTra.PlayerData.BItemLog log = nation.GetBItemLog(product_number);
        if (log != null)
        {
            long BoughtCount = log.GetVarValue((long)ItemEnums.BItem.BUY_TODAY);
            return BoughtCount;
        }

        return 0;
    }

    /// <summary>
    /// The price grows linearly with today's purchases when both the restrict type and
    /// BILL_PRICE_ACCVAL are positive. For example, a base of 100, a step of 10 and 3 bought gives
    /// 100 + 3 * 10 = 130.
    /// </summary>
    public long GetPriceOnBilling(long bill_TID)
    {
        long retValue = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_PRICE", bill_TID);
        long restrictType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_RESTRICT_TYPE", bill_TID);
        long valueUp = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_PRICE_ACCVAL", bill_TID);

        // 판매 제한 여부
        if (restrictType > 0 && valueUp > 0)
        {
            // 구매 횟수
            long buyCount = Instance.GetBoughtCount(bill_TID);
            retValue += (buyCount * valueUp);

        }

        return retValue;
    }

    // 이벤트있는지 체크
    public bool IsActivityEvent()
    {
        bool result = false;

        // Event slots 0, 1 and 2 are checked in order, stopping at the first slot that reports an
        // event.
        for (int i = 0; i <= 2; i++)
        {
            result = IsActivityEvent(i);

            if (result != false)
                break;
        }

        return result;
    }

    // 해당 번호의 이벤트가 있는지
    public bool IsActivityEvent(int index)
    {
        bool result = false;

        // The reward row key is index * 10000 + 4, so index 2 reads row 20004. That row's type
        // column holds a Billing ID.
        long tableUnit = (long)index * 10000;
        long TelAccm = tableUnit + 4;

        long val = 0;
        long valCount = 0;

        val = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_TYPE", TelAccm);

        if (val > 0)
        {
            // BILL_ITEM_1 to BILL_ITEM_11 of that billing row are counted when positive, and the
            // slot counts as having an event only with more than one item.
            for (int i = 1; i <= 11; i++)
            {
                long val1 = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_" + i, val);
                long val2 = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_" + i, val);

                if (val2 > 0)
                {
                    valCount++;
                }
            }

            if (valCount > 1)
            {
                result = true;
            }
        }

        return result;
    }

    public double GetRemainSecFreeLuckyShop()
    {
        // The stored value is the time of the next free lucky box, turned into seconds remaining
        // by CSTimeManager.
        long nextTime = Instance.GetPlayerData(0, (long)ShopEnums.eVarID.LUCKYBOX_FREE_TIME);
        double remainTime = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(nextTime);
        return remainTime;
    }

}

//------------------------------------------------------------------------
// 계정 USER정보
//------------------------------------------------------------------------
public partial class CSPlayer
{
    public void SetQuickLogin(string serverID)
    {
        // A non-numeric server ID makes TryParse leave nID at 0, so 0 is stored.
        Int32 nID = 0;
        Int32.TryParse(serverID, out nID);
        GlobalConfig.Instance.QuickLoginServerID = nID;
    }

    public void OnRequestLogin(string encStr)
    {
        if (CSUtils.IsDebug())
        {
            UnityEngine.Debug.Log(" Called OnRequestLogin " + encStr);
        }

        // Only acts when the login window is skipped: encStr becomes myID, and the login request
        // is sent only if the connection succeeds. Otherwise the call only logs in debug builds.
        if (GlobalConfig.Instance.IsSkipLoginWindow == true)
        {
            Instance.myID = encStr;
            if (CSLoginConnector.Instance.ConnectLogin())
            {
                CSLoginConnector.Instance.RequestLogin();
            }
        }
    }

    public bool IsCreatedCharacter
    {
        get
        {
            return _isCreatedCharacter;
        }
        set
        {
            _isCreatedCharacter = value;
        }
    }

    /// <summary>
    /// A null ID or one of length 0 or 1 counts as not bound, so binding needs at least two
    /// characters.
    /// </summary>
    public bool IsBindingIDInMobile()
    {
        if (m_MobileBindID == null)
        {
            return false;
        }
        if (m_MobileBindID.Length <= 1)
        {
            return false;
        }
        return true;
    }

}

/*
 * Builds a ranking screen for past free war rounds, with a fixed header row and a scrolling list
 * that has one cell per free war number from CSRankManager. InitUIManager registers a text or
 * image callback for each named control. Each cell's row callbacks read the cell's free war number
 * from xxxPar[0], look up that round's basic info, and pick an entry from its win/lose ranking AID
 * list. The rank, name, level, record and point callbacks for the three rows are thin wrappers
 * that pass index 0, 1 or 2 to one shared Group_ method per column. UpdateScrollList fills the
 * grid and has to be called before any rows appear.
 */
using System.Collections.Generic;
using UnityEngine;
using SGSharedWrapperDll;

public class CSG23_3 : UIManager2
{
    NGUIGridBuilder m_GridBuilder;

    public CSG23_3() { }

    protected override void OnDestroy()
    {
        base.Release();
    }

    /// <summary>
    /// Maps each control name to the callback that produces its text or sprite name. The six header
    /// labels get fixed localized strings. Each list column is registered once per row, for row
    /// groups 3, 4 and 5.
    /// </summary>
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g23_3_2_1_1_2_Date", Onxxx_g23_3_2_1_1_2_Date);
        SpecialControlHandler.Add("g23_3_2_1_1_3_Rank", Onxxx_g23_3_2_1_1_3_Rank);
        SpecialControlHandler.Add("g23_3_2_1_1_4_Name", Onxxx_g23_3_2_1_1_4_Name);
        SpecialControlHandler.Add("g23_3_2_1_1_5_Level", Onxxx_g23_3_2_1_1_5_Level);
        SpecialControlHandler.Add("g23_3_2_1_1_6_Record", Onxxx_g23_3_2_1_1_6_Record);
        SpecialControlHandler.Add("g23_3_2_1_1_7_Point", Onxxx_g23_3_2_1_1_7_Point);

        SpecialControlHandler.Add("g23_3_2_2_1_1_0_1_BG", Onxxx_g23_3_2_2_1_1_0_1_BG);
        SpecialControlHandler.Add("g23_3_2_2_1_1_0_2_Date", Onxxx_g23_3_2_2_1_1_0_2_Date);

        SpecialControlHandler.Add("g23_3_2_2_1_1_0_3_1_Rank", Onxxx_g23_3_2_2_1_1_0_3_1_Rank);
        SpecialControlHandler.Add("g23_3_2_2_1_1_0_3_2_Name", Onxxx_g23_3_2_2_1_1_0_3_2_Name);
        SpecialControlHandler.Add("g23_3_2_2_1_1_0_3_3_Level", Onxxx_g23_3_2_2_1_1_0_3_3_Level);
        SpecialControlHandler.Add("g23_3_2_2_1_1_0_3_4_Record", Onxxx_g23_3_2_2_1_1_0_3_4_Record);
        SpecialControlHandler.Add("g23_3_2_2_1_1_0_3_5_Point", Onxxx_g23_3_2_2_1_1_0_3_5_Point);

        SpecialControlHandler.Add("g23_3_2_2_1_1_0_4_1_Rank", Onxxx_g23_3_2_2_1_1_0_4_1_Rank);
        SpecialControlHandler.Add("g23_3_2_2_1_1_0_4_2_Name", Onxxx_g23_3_2_2_1_1_0_4_2_Name);
        SpecialControlHandler.Add("g23_3_2_2_1_1_0_4_3_Level", Onxxx_g23_3_2_2_1_1_0_4_3_Level);
        SpecialControlHandler.Add("g23_3_2_2_1_1_0_4_4_Record", Onxxx_g23_3_2_2_1_1_0_4_4_Record);
        SpecialControlHandler.Add("g23_3_2_2_1_1_0_4_5_Point", Onxxx_g23_3_2_2_1_1_0_4_5_Point);

        SpecialControlHandler.Add("g23_3_2_2_1_1_0_5_1_Rank", Onxxx_g23_3_2_2_1_1_0_5_1_Rank);
        SpecialControlHandler.Add("g23_3_2_2_1_1_0_5_2_Name", Onxxx_g23_3_2_2_1_1_0_5_2_Name);
        SpecialControlHandler.Add("g23_3_2_2_1_1_0_5_3_Level", Onxxx_g23_3_2_2_1_1_0_5_3_Level);
        SpecialControlHandler.Add("g23_3_2_2_1_1_0_5_4_Record", Onxxx_g23_3_2_2_1_1_0_5_4_Record);
        SpecialControlHandler.Add("g23_3_2_2_1_1_0_5_5_Point", Onxxx_g23_3_2_2_1_1_0_5_5_Point);
    }

    /// <summary>
    /// Closes this screen and the g23_6, g23_2 and g23_1 layers in that order, so the back button
    /// leaves the whole g23 screen set at once rather than only this screen.
    /// </summary>
    public override void OnBackButton()
    {
        string a_UILayer = "g23_6";
        TSingleton<UIPrefabManager>.Instance.UIDelete(a_UILayer);

        a_UILayer = "g23_3";
        TSingleton<UIPrefabManager>.Instance.UIDelete(a_UILayer);

        a_UILayer = "g23_2";
        TSingleton<UIPrefabManager>.Instance.UIDelete(a_UILayer);

        a_UILayer = "g23_1";
        TSingleton<UIPrefabManager>.Instance.UIDelete(a_UILayer);
    }

    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }

    /// <summary>
    /// Rebuilds the list from CSRankManager's free war numbers. It returns without changes if the
    /// grid object or its UIReuseGrid component is missing. Each item's key is its list position
    /// and its first parameter is the free war number. The row callbacks read that number back as
    /// xxxPar[0]. For example, the list [12, 15] gives keys 0 and 1 with parameters 12 and 15.
    /// </summary>
    public void UpdateScrollList()
    {
        GameObject gridGO = GetGameObject("g23_3_2_2_1_Grid");
        if (gridGO == null)
        {
            return;
        }

        UIReuseGrid gridComponent = gridGO.GetComponent<UIReuseGrid>();
        if (gridComponent == null)
        {
            return;
        }

        // The grid is initialised only once, on the first refresh. Later calls reuse it.
        if (!gridComponent.IsInit())
        {
            gridComponent.InitData(null);
        }

        // Old items are cleared first, so a refresh replaces the list instead of appending to it.
        gridComponent.ClearItem(false);

        List<long> freeWarNumberList = CSRankManager.Instance.GetFreeWarNumberList();

        for (int i = 0; i < freeWarNumberList.Count; i++)
        {
            UIReuseContentsData itemData = new UIReuseContentsData();
            itemData.SetKeyValue(i);
            itemData.SetParam(freeWarNumberList[i], 0);

            gridComponent.AddItem(itemData, false);
        }

        // Cell contents are refreshed by this one call after all items have been added.
        gridComponent.UpdateAllCellData();

        UIReuseScrollView scrollView = gridComponent.GetComponentInParent<UIReuseScrollView>();
        // The second test uses Unity's bool conversion, which is also false for a destroyed
        // component.
        if (scrollView != null && scrollView)
        {
            scrollView.ResetPosition();
        }
    }

    string Onxxx_g23_3_2_1_1_2_Date(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null) { resultType = ScriptNameType.StringName; return CSUtils.GetLocalString("CSG23_3__1"); }
    string Onxxx_g23_3_2_1_1_3_Rank(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null) { resultType = ScriptNameType.StringName; return CSUtils.GetLocalString("CSG23_3__2"); }
    string Onxxx_g23_3_2_1_1_4_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null) { resultType = ScriptNameType.StringName; return CSUtils.GetLocalString("CSG23_3__3"); }
    string Onxxx_g23_3_2_1_1_5_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null) { resultType = ScriptNameType.StringName; return CSUtils.GetLocalString("CSG23_3__4"); }
    string Onxxx_g23_3_2_1_1_6_Record(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null) { resultType = ScriptNameType.StringName; return CSUtils.GetLocalString("CSG23_3__5"); }
    string Onxxx_g23_3_2_1_1_7_Point(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null) { resultType = ScriptNameType.StringName; return CSUtils.GetLocalString("CSG23_3__6"); }

    /// <summary>
    /// Picks the row background by parity of keyValue + 1, so alternate rows get alternate sprites.
    /// keyValue 0 gives 1, which is odd, so Freewar_1113 is used. keyValue 1 gives 2, which is
    /// even, so Freewar_1114 is used. If keyValue carries the item key set in UpdateScrollList, the
    /// first row uses the odd sprite.
    /// </summary>
    string Onxxx_g23_3_2_2_1_1_0_1_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        resultType = ScriptNameType.ImageName;
        string result = string.Empty;

        long freeWarNumber = keyValue + 1;
        if (freeWarNumber % 2 == 0)
        {
            result = "Freewar_1114";
        }
        else
        {
            result = "Freewar_1113";
        }

        return result;
    }

    /// <summary>
    /// Shows the round's start time as a two-line date string. The result stays empty when there is
    /// no parameter, when the free war number is zero or negative, or when CSRankManager has no
    /// info for that number.
    /// </summary>
    string Onxxx_g23_3_2_2_1_1_0_2_Date(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        if (xxxPar != null && xxxPar.Count > 0)
        {
            long freeWarNumber = xxxPar[0];
            if (freeWarNumber > 0)
            {
                CSRankManager.FreeWarBasicInfo freeWarBasicInfo = CSRankManager.Instance.GetFreeWarBasicInfo(freeWarNumber);
                if (freeWarBasicInfo != null)
                {
                    result = TSingleton<CSTimeManager>.Instance.GetTimeSTR_yy_NewLine_MM_dd(freeWarBasicInfo.startTime);
                }
            }
        }

        return result;
    }

    string Onxxx_g23_3_2_2_1_1_0_3_1_Rank(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        return Onxxx_g23_3_2_2_1_1_Group_Rank(cgo, 0, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g23_3_2_2_1_1_0_4_1_Rank(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        return Onxxx_g23_3_2_2_1_1_Group_Rank(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g23_3_2_2_1_1_0_5_1_Rank(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        return Onxxx_g23_3_2_2_1_1_Group_Rank(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
    }

    /// <summary>
    /// Shared rank label for the row at a_Index, where 0 is the first place in the win/lose
    /// ranking. It returns text only when the round's ranking list is longer than a_Index and user
    /// info exists for that AID. So when fewer than three users are ranked, the lower rows stay
    /// blank. The shown rank is a_Index + 1: index 2 is formatted as rank 3.
    /// </summary>
    string Onxxx_g23_3_2_2_1_1_Group_Rank(GameObject cgo, long a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        if (xxxPar != null && xxxPar.Count > 0)
        {
            long freeWarNumber = xxxPar[0];
            if (freeWarNumber > 0)
            {
                CSRankManager.FreeWarBasicInfo freeWarBasicInfo = CSRankManager.Instance.GetFreeWarBasicInfo(freeWarNumber);
                if (freeWarBasicInfo != null)
                {
                    List<long> freeWarWinLoseRankingAIDList = freeWarBasicInfo.GetFreeWarOneUserAIDList((byte)RankType.FREEWARRANKTYPE_WINLOSERANKING);
                    // The length check keeps the indexing below in range. a_Index is only 0, 1 or
                    // 2 here, so casting it to int cannot overflow.
                    if (freeWarWinLoseRankingAIDList.Count > a_Index)
                    {
                        CSRankManager.FreeWarOneUserInfo freeWarOneUserInfo = freeWarBasicInfo.GetFreeWarOneUserInfo(freeWarWinLoseRankingAIDList[(int)a_Index]);
                        if (freeWarOneUserInfo != null)
                        {
                            result = string.Format(CSUtils.GetLocalString("CSG23_3__7"), a_Index + 1);
                        }
                    }
                }
            }
        }

        return result;
    }

    string Onxxx_g23_3_2_2_1_1_0_3_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        return Onxxx_g23_3_2_2_1_1_Group_Name(cgo, 0, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g23_3_2_2_1_1_0_4_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        return Onxxx_g23_3_2_2_1_1_Group_Name(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g23_3_2_2_1_1_0_5_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        return Onxxx_g23_3_2_2_1_1_Group_Name(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
    }

    /// <summary>
    /// Shared name label for the row at a_Index. It uses the same lookup chain as Group_Rank and
    /// then looks up the player's name by the user info's aid. The result is empty whenever any
    /// step of the chain fails.
    /// </summary>
    string Onxxx_g23_3_2_2_1_1_Group_Name(GameObject cgo, long a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        if (xxxPar != null && xxxPar.Count > 0)
        {
            long freeWarNumber = xxxPar[0];
            if (freeWarNumber > 0)
            {
                CSRankManager.FreeWarBasicInfo freeWarBasicInfo = CSRankManager.Instance.GetFreeWarBasicInfo(freeWarNumber);
                if (freeWarBasicInfo != null)
                {
                    List<long> freeWarWinLoseRankingAIDList = freeWarBasicInfo.GetFreeWarOneUserAIDList((byte)RankType.FREEWARRANKTYPE_WINLOSERANKING);
                    if (freeWarWinLoseRankingAIDList.Count > a_Index)
                    {
                        CSRankManager.FreeWarOneUserInfo freeWarOneUserInfo = freeWarBasicInfo.GetFreeWarOneUserInfo(freeWarWinLoseRankingAIDList[(int)a_Index]);
                        if (freeWarOneUserInfo != null)
                        {
                            result = CSUsersInfo.Instance.GetPlayerName(freeWarOneUserInfo.aid);
                        }
                    }
                }
            }
        }

        return result;
    }

    string Onxxx_g23_3_2_2_1_1_0_3_3_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        return Onxxx_g23_3_2_2_1_1_Group_Level(cgo, 0, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g23_3_2_2_1_1_0_4_3_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        return Onxxx_g23_3_2_2_1_1_Group_Level(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g23_3_2_2_1_1_0_5_3_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        return Onxxx_g23_3_2_2_1_1_Group_Level(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
    }

    /// <summary>
    /// Shared level label for the row at a_Index, using the same lookup chain as the other Group_
    /// methods.
    /// </summary>
    string Onxxx_g23_3_2_2_1_1_Group_Level(GameObject cgo, long a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        if (xxxPar != null && xxxPar.Count > 0)
        {
            long freeWarNumber = xxxPar[0];
            if (freeWarNumber > 0)
            {
                CSRankManager.FreeWarBasicInfo freeWarBasicInfo = CSRankManager.Instance.GetFreeWarBasicInfo(freeWarNumber);
                if (freeWarBasicInfo != null)
                {
                    List<long> freeWarWinLoseRankingAIDList = freeWarBasicInfo.GetFreeWarOneUserAIDList((byte)RankType.FREEWARRANKTYPE_WINLOSERANKING);
                    if (freeWarWinLoseRankingAIDList.Count > a_Index)
                    {
                        CSRankManager.FreeWarOneUserInfo freeWarOneUserInfo = freeWarBasicInfo.GetFreeWarOneUserInfo(freeWarWinLoseRankingAIDList[(int)a_Index]);
                        if (freeWarOneUserInfo != null)
                        {
                            long playerLevel = freeWarOneUserInfo.level;
                            // A level of zero or below leaves the label empty instead of showing
                            // "Lv.0". Level 12 gives "Lv.12".
                            if (playerLevel > 0)
                            {
                                result = string.Format("Lv.{0}", playerLevel);
                            }
                        }
                    }
                }
            }
        }

        return result;
    }

    string Onxxx_g23_3_2_2_1_1_0_3_4_Record(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        return Onxxx_g23_3_2_2_1_1_Group_Record(cgo, 0, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g23_3_2_2_1_1_0_4_4_Record(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        return Onxxx_g23_3_2_2_1_1_Group_Record(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g23_3_2_2_1_1_0_5_4_Record(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        return Onxxx_g23_3_2_2_1_1_Group_Record(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
    }

    /// <summary>
    /// Shared record label for the row at a_Index. The localized format receives total games as
    /// argument 0 and wins as argument 1. For example, 7 wins and 3 losses pass 10 and 7.
    /// </summary>
    string Onxxx_g23_3_2_2_1_1_Group_Record(GameObject cgo, long a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        if (xxxPar != null && xxxPar.Count > 0)
        {
            long freeWarNumber = xxxPar[0];
            if (freeWarNumber > 0)
            {
                CSRankManager.FreeWarBasicInfo freeWarBasicInfo = CSRankManager.Instance.GetFreeWarBasicInfo(freeWarNumber);
                if (freeWarBasicInfo != null)
                {
                    List<long> freeWarWinLoseRankingAIDList = freeWarBasicInfo.GetFreeWarOneUserAIDList((byte)RankType.FREEWARRANKTYPE_WINLOSERANKING);
                    if (freeWarWinLoseRankingAIDList.Count > a_Index)
                    {
                        CSRankManager.FreeWarOneUserInfo freeWarOneUserInfo = freeWarBasicInfo.GetFreeWarOneUserInfo(freeWarWinLoseRankingAIDList[(int)a_Index]);
                        if (freeWarOneUserInfo != null)
                        {
                            result = string.Format(CSUtils.GetLocalString("CSG23_3__8"), freeWarOneUserInfo.wincount + freeWarOneUserInfo.losecount, freeWarOneUserInfo.wincount);
                        }
                    }
                }
            }
        }

        return result;
    }

    string Onxxx_g23_3_2_2_1_1_0_3_5_Point(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        return Onxxx_g23_3_2_2_1_1_Group_Point(cgo, 0, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g23_3_2_2_1_1_0_4_5_Point(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        return Onxxx_g23_3_2_2_1_1_Group_Point(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g23_3_2_2_1_1_0_5_5_Point(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        return Onxxx_g23_3_2_2_1_1_Group_Point(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
    }

    /// <summary>
    /// Shared point label for the row at a_Index. Positive gained points use the N0 format, which
    /// adds the current culture's group separators and no decimals. In an English culture, 12345 is
    /// shown as "12,345". Zero or negative points are shown as "-". When the lookup fails, the
    /// label stays empty instead.
    /// </summary>
    string Onxxx_g23_3_2_2_1_1_Group_Point(GameObject cgo, long a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        if (xxxPar != null && xxxPar.Count > 0)
        {
            long freeWarNumber = xxxPar[0];
            if (freeWarNumber > 0)
            {
                CSRankManager.FreeWarBasicInfo freeWarBasicInfo = CSRankManager.Instance.GetFreeWarBasicInfo(freeWarNumber);
                if (freeWarBasicInfo != null)
                {
                    List<long> freeWarWinLoseRankingAIDList = freeWarBasicInfo.GetFreeWarOneUserAIDList((byte)RankType.FREEWARRANKTYPE_WINLOSERANKING);
                    if (freeWarWinLoseRankingAIDList.Count > a_Index)
                    {
                        CSRankManager.FreeWarOneUserInfo freeWarOneUserInfo = freeWarBasicInfo.GetFreeWarOneUserInfo(freeWarWinLoseRankingAIDList[(int)a_Index]);
                        if (freeWarOneUserInfo != null)
                        {
                            long playerGainPoint = freeWarOneUserInfo.gainpoint;
                            if (playerGainPoint > 0)
                            {
                                result = string.Format("{0:N0}", playerGainPoint);
                            }
                            else
                            {
                                result = "-";
                            }
                        }
                    }
                }
            }
        }

        return result;
    }
}

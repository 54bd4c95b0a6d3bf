/*
 * Keeps small alarm badge objects attached to named controls of UI prefabs, one clone per control
 * and alarm type, and decides whether each badge is lit by calling a condition method found by
 * reflection. A caller registers a prefab/control pair with OnRegisterAlarm. The manager clones
 * the badge prefab through CS2DAssetManager, records the type under a "prefab-control" key in
 * m_DicData, and passes the clone to its CSC9_1 component along with the state from
 * IsUpdateAlarmCondition. That condition is the public bool method on this class whose name equals
 * the control name, with "_" plus the type name appended for non-Normal types. OnUpdateAlarms
 * re-evaluates every recorded badge, and the OnRemove methods destroy the clones and drop their
 * keys.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;

public class CSAlarmManager : TSingleton<CSAlarmManager> {
    /// <summary>
    /// Each value is both a badge variant and part of the clone name. The OnRemove methods walk
    /// Normal up to EnumEnd to sweep clones, so EnumEnd must stay last and any new type must go
    /// before it.
    /// </summary>
    public enum AlarmType {
        Normal,
        Time,
        EnumEnd
    }

    /// <summary>
    /// Cached weekday used by IsReadyDailyDun, 1 (Monday) to 7 (Sunday). It starts at 0, which
    /// matches no weekday, so the first call always builds mTodayDungeonList.
    /// </summary>
    int mToday = 0;
    /// <summary>
    /// Asset name that CS2DAssetManager clones for every badge. It is also the prefix of each clone
    /// name built in GetAlarmName.
    /// </summary>
    string m_AlarmPrefabName = "c9_1";

	/// <summary>
	/// Key is MakeDicKeyStr(prefab, control). The value lists the alarm types that have a live
	/// clone for that control. A type is added only after OpenClone returns an object, so a failed
	/// clone leaves nothing recorded and a later register call tries again.
	/// </summary>
	Dictionary<string, List<AlarmType>> m_DicData = new Dictionary<string, List<AlarmType>>();

	/// <summary>
	/// Nation TIDs whose open weekday equals mToday. They are rebuilt only when the weekday changes
	/// between IsReadyDailyDun calls.
	/// </summary>
	List<long> mTodayDungeonList = new List<long>();

	/// <summary>
	/// Keeps one manager across scene loads. A second instance found at wake destroys its own
	/// GameObject, and the first one survives via DontDestroyOnLoad.
	/// </summary>
	protected override void Awake()
	{
		if (FindObjectsOfType<CSAlarmManager>().Length > 1) {
			Destroy(gameObject);		
		}
		else {
			DontDestroyOnLoad(gameObject);
		}
	}
	
	/// <summary>
	/// Three cases. If the key is unknown, or the key is known but this type is not, a new clone is
	/// opened, recorded and initialised. If the type is already recorded, the existing clone is
	/// looked up by name and refreshed. If that clone has vanished, the stale record is dropped
	/// through OnCloseAlarm and a fresh clone is opened in its place.
	/// </summary>
	public void OnRegisterAlarm(string a_PrefabName, string a_ControlName, AlarmType type = AlarmType.Normal)
	{
        string dicKeyStr = MakeDicKeyStr(a_PrefabName, a_ControlName);
        string name = GetAlarmName(a_ControlName, type);

        if (m_DicData.ContainsKey(dicKeyStr) == false) {
            // The key is added only when the clone exists, because OnOpenAlarmData indexes
            // m_DicData[dicKey] and would throw on a missing key.
            GameObject go = TSingleton<CS2DAssetManager>.Instance.OpenClone(m_AlarmPrefabName);
            if (go != null){
                List<AlarmType> list = new List<AlarmType>();
                list.Add(type);
                m_DicData.Add(dicKeyStr, list);

                // The clone must be named before OnOpenAlarmData runs, because later
                // GetClone/DestroyClone lookups find it by this name.
                go.name = name;

                OnOpenAlarmData(a_PrefabName, a_ControlName, go, type);
            }
        }
        else {
            List<AlarmType> list = m_DicData[dicKeyStr];

            if (list.Contains(type) == false) {
                GameObject go = TSingleton<CS2DAssetManager>.Instance.OpenClone(m_AlarmPrefabName);
                if (go != null){    
                    list.Add(type);

                    go.name = name;
                    OnOpenAlarmData(a_PrefabName, a_ControlName, go, type);
                }
            }
            else {
                // GetClone returns null if the clone was destroyed outside this manager, even
                // though m_DicData still lists the type.
                GameObject go = TSingleton<CS2DAssetManager>.Instance.GetClone(m_AlarmPrefabName, name);
                if (go != null){
                    OnUpdateAlarmData(a_PrefabName, a_ControlName, go, type);
                }
                else {
                    // Removes the type from the list and destroys any leftover clone by name; the
                    // key itself stays, so the later indexing in OnOpenAlarmData still finds it.
                    OnCloseAlarm(a_PrefabName, a_ControlName, type);

                    go = TSingleton<CS2DAssetManager>.Instance.OpenClone(m_AlarmPrefabName);
                    if (go != null) {
                        list.Add(type);
                    
                        go.name = name;
                        OnOpenAlarmData(a_PrefabName, a_ControlName, go, type);
                    }
                }  
            }
        }
	}


	/// <summary>
	/// Destroys the clone for one control/type pair and removes that type from the key's list. An
	/// unknown key or type is not an error; it only logs when CSUtils.IsDebug() is true.
	/// </summary>
	public void OnCloseAlarm(string a_PrefabName, string a_ControlName, AlarmType type = AlarmType.Normal)
	{
        string dicKeyStr = MakeDicKeyStr(a_PrefabName, a_ControlName);

        if (m_DicData.ContainsKey(dicKeyStr)) {
            List<AlarmType> list = m_DicData[dicKeyStr];
            if (list.Contains(type)) {
                string name = GetAlarmName(a_ControlName, type);
                TSingleton<CS2DAssetManager>.Instance.DestroyClone(m_AlarmPrefabName, name);

                // The list contains the type at this point, so its count is at least 1 and this
                // branch removes the type while keeping the key.
                if (list.Count > 0) {
                    list.Remove(type);
                }
                else {
                    m_DicData[dicKeyStr] = null;
                    m_DicData.Remove(dicKeyStr);
                }
            }
            else {
                if (CSUtils.IsDebug()) {
                    Debug.Log("Can Not Found Type : [ " + type + " ]");
                }
            }
        }
        else {
            if (CSUtils.IsDebug()) {
                Debug.Log("Can Not Found Key : [ " + dicKeyStr + " ]");
            }
        }
	}

    /// <summary>
    /// The keys are copied first because OnRemoveAlarmsDicKey removes entries from m_DicData.
    /// Removing entries while enumerating Keys directly would throw InvalidOperationException.
    /// </summary>
    public void OnUpdateAlarms()
    {
        List<string> dataList = new List<string>(m_DicData.Keys);
            
        for (int i = 0; i < dataList.Count; ++i) {
            string prefabName = string.Empty;
            string controlName = string.Empty;
            GetNamesFromDicKey(dataList[i], out prefabName, out controlName);

            // Badges whose prefab UI is no longer active are torn down instead of refreshed, so
            // the dictionary shrinks as screens close.
            if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(prefabName)) {
                OnUpdateAlarms(dataList[i]);
            }
            else {
                OnRemoveAlarmsDicKey(dataList[i]);
            }
        }
    }

    /// <summary>
    /// Refreshes the badges of one control. Nothing happens if the pair was never registered.
    /// </summary>
    public void OnUpdateAlarm(string a_PrefabName, string a_ControlName)
    {
        string dicKey = MakeDicKeyStr(a_PrefabName, a_ControlName);
        OnUpdateAlarms(dicKey);
    } 

    /// <summary>
    /// Destroys every badge and empties m_DicData, using the same key-copy pattern as
    /// OnUpdateAlarms.
    /// </summary>
    public void OnRemoveAlarms()
    {
        List<string> dataList = new List<string>(m_DicData.Keys);
            
        for (int i = 0; i < dataList.Count; ++i) {
            var key = dataList[i];
            OnRemoveAlarmsDicKey(key);
        }
    }

    /// <summary>
    /// For each recorded type, the clone is refreshed if it still exists and rebuilt otherwise. The
    /// loop walks a copy because the rebuild path removes and re-adds the type in the live list.
    /// </summary>
    void OnUpdateAlarms(string dicKey)
    {
        string a_PrefabName = string.Empty;
        string a_ControlName = string.Empty;
        GetNamesFromDicKey(dicKey, out a_PrefabName, out a_ControlName);

        if (m_DicData.ContainsKey(dicKey)) {
            List<AlarmType> list = m_DicData[dicKey];
            List<AlarmType> copyList = new List<AlarmType>(list);
            for (int i = 0; i < copyList.Count; ++i) {
                var type = copyList[i];

                string name = GetAlarmName(a_ControlName, type);
                GameObject go = TSingleton<CS2DAssetManager>.Instance.GetClone(m_AlarmPrefabName, name);
                if (go != null) {
                    OnUpdateAlarmData(a_PrefabName, a_ControlName, go, type);
                }
                else {
                    OnCloseAlarm(a_PrefabName, a_ControlName, type);

                    go = TSingleton<CS2DAssetManager>.Instance.OpenClone(m_AlarmPrefabName);
                    if (go != null) {
                        go.name = name;
                        // The type goes back on the end of the live list after OnCloseAlarm
                        // removed it, so the list keeps one entry per type even though its order
                        // changes.
                        list.Add(type);
                        OnOpenAlarmData(a_PrefabName, a_ControlName, go, type);
                    }
                }
            }                
        }
    }

    /// <summary>
    /// Sweeps every enum type, not just the recorded ones, so stray clones with matching names are
    /// destroyed too, and then drops the key.
    /// </summary>
    void OnRemoveAlarmsDicKey(string a_DicKey)
    {
        string a_PrefabName = string.Empty;
        string a_ControlName = string.Empty;
        GetNamesFromDicKey(a_DicKey, out a_PrefabName, out a_ControlName);

        if (m_DicData.ContainsKey(a_DicKey)) {
            List<AlarmType> list = m_DicData[a_DicKey];

            for (var type = AlarmType.Normal; type < AlarmType.EnumEnd; ++type) {
                string name = GetAlarmName(a_ControlName, type);
                TSingleton<CS2DAssetManager>.Instance.DestroyClone(m_AlarmPrefabName, name);
            }

            list.Clear();
            m_DicData[a_DicKey] = null;
            m_DicData.Remove(a_DicKey);
        }
    }

    /// <summary>
    /// Clears badges for one prefab without the dictionary's help. It finds the prefab's root
    /// control (looked up by the prefab's own name), walks every descendant transform including
    /// inactive ones and the root itself, and treats each transform name as a control name.
    /// Controls that were never registered are skipped by the ContainsKey test.
    /// </summary>
    public void OnRemoveAlarms(string a_PrefabName) 
    {
        GameObject go = TSingleton<UIPrefabManager>.Instance.GetUIControlObject(a_PrefabName, a_PrefabName);
        if (go == null) {
            return;
        }

        List<string> copyDataKeyList = new List<string>();

        // Passing true includes inactive children, so badges on hidden controls are cleared as
        // well.
        Transform[] trs = go.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < trs.Length; ++i) {
            string controlName = trs[i].name;
            string dicKey = MakeDicKeyStr(a_PrefabName, controlName);

            if (m_DicData.ContainsKey(dicKey)) {
                List<AlarmType> list = m_DicData[dicKey];

                for (var type = AlarmType.Normal; type < AlarmType.EnumEnd; ++type) {
                    string name = GetAlarmName(controlName, type);
                    TSingleton<CS2DAssetManager>.Instance.DestroyClone(m_AlarmPrefabName, name);
                }

                list.Clear();
                m_DicData[dicKey] = null;
                m_DicData.Remove(dicKey);
            }
        }
    }

    /// <summary>
    /// Example: prefab "g2_3" and control "g2_3_3_13_ChanceBtn" give the key
    /// "g2_3-g2_3_3_13_ChanceBtn".
    /// </summary>
    string MakeDicKeyStr(string a_PrefabName, string a_ControlName)
    {
        return a_PrefabName + "-" + a_ControlName; 
    }

    /// <summary>
    /// Reverses MakeDicKeyStr by splitting on '-' and keeping the first two parts. The round trip
    /// holds only when neither name contains '-'. A key with no '-' yields two empty strings.
    /// </summary>
    void GetNamesFromDicKey(string a_DicKey, out string a_PrefabName, out string a_ControlName)
    {
        string prefabName = string.Empty;
        string controlName = string.Empty;

        string seperator = "-";
        string[] array = a_DicKey.Split(seperator[0]);
        if (array.Length > 1) {
            prefabName = array[0];
            controlName = array[1];
        }

        a_PrefabName = prefabName;
        a_ControlName = controlName;
    }

    /// <summary>
    /// Example: control "g2_3_3_13_ChanceBtn" with type Time gives
    /// "c9_1_Alarm_g2_3_3_13_ChanceBtnTime". The type name is appended with no separator, so each
    /// control gets one distinct clone name per type.
    /// </summary>
    string GetAlarmName(string a_ControlName, AlarmType type = AlarmType.Normal)
    {
        return m_AlarmPrefabName + "_Alarm_" + a_ControlName + type.ToString();
    }

	/// <summary>
	/// Finds the clone of the highest type below a_Type that still exists and passes it to
	/// OnCreateAlarm as objBack. For Normal the loop does not run, so objBack is null. For Time,
	/// objBack is the control's Normal clone if that clone is live.
	/// </summary>
	void OnOpenAlarmData(string a_PrefabName, string a_ControlName, GameObject a_GO, AlarmType a_Type = AlarmType.Normal)
	{
		if (a_GO != null) {
            GameObject objBack = null;

            string dicKey = MakeDicKeyStr(a_PrefabName, a_ControlName);
            List<AlarmType> list = m_DicData[dicKey];
            // Later types overwrite earlier hits, so objBack ends as the nearest existing lower
            // type.
            for (AlarmType type = 0; type < a_Type; ++type) {
                var name = GetAlarmName(a_ControlName, type);
                GameObject go = TSingleton<CS2DAssetManager>.Instance.GetClone(m_AlarmPrefabName, name);
                if (go != null) {
                    objBack = go;
                }
            }

            CSC9_1 cs1 = a_GO.GetComponent<CSC9_1>();
            if (cs1 != null) {
                bool state = IsUpdateAlarmCondition(a_PrefabName, a_ControlName, a_Type);
                cs1.OnCreateAlarm(a_PrefabName, a_ControlName, state, objBack, a_Type);
            }
		}
	}
    
    /// <summary>
    /// Mirrors OnOpenAlarmData but calls OnUpdateAlarm on an existing clone. It indexes m_DicData
    /// directly, so callers must only use it for registered keys.
    /// </summary>
    void OnUpdateAlarmData(string a_PrefabName, string a_ControlName, GameObject a_GO, AlarmType a_Type = AlarmType.Normal)
    {
        GameObject objBack = null;

        string dicKey = MakeDicKeyStr(a_PrefabName, a_ControlName);
        List<AlarmType> list = m_DicData[dicKey];
        for (AlarmType type = 0; type < a_Type; ++type) {
            var name = GetAlarmName(a_ControlName, type);
            GameObject go = TSingleton<CS2DAssetManager>.Instance.GetClone(m_AlarmPrefabName, name);
            if (go != null) {
                objBack = go;
            }
        }

        CSC9_1 cs1 = a_GO.GetComponent<CSC9_1>();
        if (cs1 != null) {
            bool state = IsUpdateAlarmCondition(a_PrefabName, a_ControlName, a_Type);
            cs1.OnUpdateAlarm(state, objBack);
        }
    }

	/// <summary>
	/// Reflection dispatch. Type.GetMethod(string) searches public members only, so a private
	/// condition method is never found and its badge stays false. The target must take (string,
	/// string) and return bool, or the cast and Invoke throw. A control with no matching method
	/// simply yields false.
	/// </summary>
	private bool IsUpdateAlarmCondition(string a_PrefabName, string a_ControlName, AlarmType a_Type = AlarmType.Normal)
	{
		bool t_state = false;

		Type t_type = GetType();

		string controlName = string.Empty;
		if (a_Type == AlarmType.Normal) {
			controlName = a_ControlName;
		}
		else {
			// Example: control "g1_16_2_15_ChanceBtn" with type Time resolves to the method
			// g1_16_2_15_ChanceBtn_Time.
			controlName = a_ControlName + "_" + a_Type.ToString();
		}

		var t_methodInfo = t_type.GetMethod(controlName);
		if (t_methodInfo != null) {
			t_state = (bool)t_methodInfo.Invoke(this, new object[]{ a_PrefabName, a_ControlName });
		}

		return t_state;
	}

	#region UI Update
	/// <summary>
	/// Methods in this region are called only by name through IsUpdateAlarmCondition. Renaming one,
	/// or making it non-public, silently turns its badge off. Each *_MessageBtn entry here forwards
	/// to IsMessageCondition.
	/// </summary>
	public bool g1_16_0_4_MessageBtn(string a_PrefabName, string a_ControlName)
	{
		return IsMessageCondition();
	}

    /// <summary>
    /// Lit when any ChampSummon row with key &gt; 0 is a fixed summon (ISFIXED == 1), names an
    /// item, and the player owns at least the needed amount. For example, owning 5 with 3 needed
    /// lights it.
    /// </summary>
    public bool g1_16_2_5_SummonBtn(string a_PrefabName, string a_ControlName)
    {
        bool t_state = false;

        List<long> t_list = CSVDataParser.Instance.GetColumnKeyList("ChampSummon");
        if (t_list != null) {
            for (int i = 0; i < t_list.Count; ++i) {
                long key = t_list[i];

                if (key > 0) {
                    long t_isFixed = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_ISFIXED", key);

                    if (t_isFixed == 1) {
                        long t_item = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_ITEM", key);
                        if (t_item > 0) {
                            long t_itemAmount = CSItemBasicInfo.Instance.GetItemAmountTID(t_item);

                            long t_needAmount = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_NEED_AMOUNT", key);
                            if (t_itemAmount >= t_needAmount) {
                                t_state = true;
                            }
                        }
                    }
                }
            }
        }

        return t_state;
    }

    public bool g1_16_2_4_MissionBtn(string a_PrefabName, string a_ControlName)
    {
        return CSPlayer.Instance.GetPlayerNation().IsHavingFinishedQuest;
    }

    /// <summary>
    /// Only asks about unused guild skills once guild skills are usable at all; otherwise the
    /// result stays false.
    /// </summary>
    public bool g1_16_2_14_MenuBtn(string a_PrefabName, string a_ControlName)
    {
        bool t_state = false;

        if (GuildManager.Instance.IsUsableGuildSkills()) {
            t_state |= GuildManager.Instance.IsNotUsedGuildSkills();
        }

        return t_state; 
    }

	public bool g1_16_2_15_ChanceBtn(string a_PrefabName, string a_ControlName)
	{
		bool t_state = false;
        t_state = IsChanceFinished();
		return t_state;
	}

	public bool g1_16_2_15_ChanceBtn_Time(string a_PrefabName, string a_ControlName)
	{
		bool t_state = false;
        t_state = IsChanceRefreshed();
		return t_state;
	}

    /// <summary>
    /// Lit if any usable guild skill is not currently in use. The loop keeps running after a hit,
    /// but the result is the same.
    /// </summary>
    public bool g1_16_3_1_3_Skill(string a_PrefabName, string a_ControlName)
    {
        bool t_state = false;

        List<long> t_list = GuildManager.Instance.GetListUsableGuildSkill();
        for (int i = 0; i < t_list.Count; ++i) {
            if (GuildManager.Instance.IsUsingGuildSkill(t_list[i]) == false) {
                t_state = true;
            }
        }

        return t_state;
    }

    public bool g1_17_1_2_1_MessageBtn(string a_PrefabName, string a_ControlName)
    {
        return IsMessageCondition();
    }

    /// <summary>
    /// Used for its side effect. When g1_24 is active it asks that screen's manager to refresh its
    /// own alarms, and it always returns false so this control's badge stays off.
    /// </summary>
    public bool g1_24(string a_PrefabName, string a_ControlName)
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g1_24")) {
            CSG1_24 cs = TSingleton<UIPrefabManager>.Instance.GetUIManager("g1_24") as CSG1_24;
            cs.OnUpdateAlarms();
        }

        return false;
    }

    /// <summary>
    /// Same pattern as g1_24, for the g1_37 screen.
    /// </summary>
    public bool g1_37(string a_PrefabName, string a_ControlName)
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g1_37")) {
            CSG1_37 cs = TSingleton<UIPrefabManager>.Instance.GetUIManager("g1_37") as CSG1_37;
            cs.OnUpdateAlarms();
        }

        return false;
    }

    public bool g1_25_1_5_MessageBtn(string a_PrefabName, string a_ControlName)
    {
        return IsMessageCondition();
    }

    public bool g2_16_0_6_MessageBtn(string a_PrefabName, string a_ControlName)
	{
		return IsMessageCondition();
	}

    public bool g1_34_1_2_1_MessageBtn(string a_PrefabName, string a_ControlName)
    {
        return IsMessageCondition();
    }

	public bool g2_1_1_5_MessageBtn(string a_PrefabName, string a_ControlName)
	{
		return IsMessageCondition();
	}

	/// <summary>
	/// Lit when any of the three battle entries is ready. These are the same checks that light the
	/// individual g24 background badges.
	/// </summary>
	public bool g2_3_3_1_BattleBtn(string a_PrefabName, string a_ControlName)
	{
		bool t_state = false;

	    if (IsReadyManToManDuel() || IsReadyPDun() || IsReadyDailyDun()) {
			t_state = true;
		}

		return t_state;
	}

    /// <summary>
    /// Same test as g1_16_3_1_3_Skill, but it stops at the first idle skill.
    /// </summary>
    public bool g2_3_3_5_GuildBtn(string a_PrefabName, string a_ControlName)
    {
        bool t_state = false;

        List<long> t_list = GuildManager.Instance.GetListUsableGuildSkill();
        for (int i = 0; i < t_list.Count; ++i) {
            if (GuildManager.Instance.IsUsingGuildSkill(t_list[i]) == false) {
                t_state = true;
                break;
            }
        }

        return t_state;
    }

	/// <summary>
	/// Same as g1_16_2_5_SummonBtn except there is no ISFIXED filter, so any affordable summon row
	/// lights it.
	/// </summary>
	public bool g2_3_3_6_SummonBtn(string a_PrefabName, string a_ControlName)
	{
		bool t_state = false;

        List<long> t_list = CSVDataParser.Instance.GetColumnKeyList("ChampSummon");
        if (t_list != null) {
            for (int i = 0; i < t_list.Count; ++i) {
                long key = t_list[i];

                if (key > 0) {
                    long t_item = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_ITEM", key);
                    if (t_item > 0) {
                        long t_itemAmount = CSItemBasicInfo.Instance.GetItemAmountTID(t_item);

                        long t_needAmount = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_NEED_AMOUNT", key);
                        if (t_itemAmount >= t_needAmount) {
                            t_state = true;
                        }
                    }
                }
            }
        }

		return t_state;
	}

	public bool g2_3_3_7_MissionBtn(string a_PrefabName, string a_ControlName)
	{
		return CSPlayer.Instance.GetPlayerNation().IsHavingFinishedQuest;
	}

    public bool g2_3_4_1_EventBtn(string a_PrefabName, string a_ControlName)
    {
        bool t_state = false;

        t_state = CSPlayer.Instance.GetPlayerNation().IsExistSpecialMission();

        return t_state;
    }

	public bool g2_3_3_9_ShopBtn(string a_PrefabName, string a_ControlName)
	{
		bool t_state = IsPurchasableShop();
		return t_state;
	}

	/// <summary>
	/// No level gate, unlike IsChanceFinished. It is lit whenever the daily-mission chance list is
	/// non-empty.
	/// </summary>
	public bool g2_3_3_13_ChanceBtn(string a_PrefabName, string a_ControlName)
	{
		bool t_state = false;

		List<long> t_list = CSPlayer.Instance.GetChanceListByType(new QuestFlagType[]{ QuestFlagType.DAILY_MISSION });
		if (t_list.Count > 0) {
			t_state = true;
		}

		return t_state;
	}

	public bool g2_3_3_13_ChanceBtn_Time(string a_PrefabName, string a_ControlName)
	{
		bool t_state = false;
		t_state = IsChanceRefreshed();
		return t_state;
	}

	/// <summary>
	/// Lit if either the silver or the iron castle resource is available to the player's own
	/// account id.
	/// </summary>
	public bool g2_3_3_11_WorldBtn(string a_PrefabName, string a_ControlName)
	{
		bool t_state = false;
		long a_AID = CSPlayer.Instance.GetMyAID();

		bool state0 = TSingleton<CSGuildBattleCastleManager>.Instance.IsCastleAvailableMine(a_AID, CSEnum.Castle.RESOURCE.SILVER);
		bool state1 = TSingleton<CSGuildBattleCastleManager>.Instance.IsCastleAvailableMine(a_AID, CSEnum.Castle.RESOURCE.IRON);

		t_state = state0 || state1;

		return t_state;
	}

	/// <summary>
	/// Lit once the player's order has reached the maximum order.
	/// </summary>
	public bool g2_3_3_15_JewelNationBtn(string a_PrefabName, string a_ControlName)
	{
		bool t_state = false;
		long t_order = CSPlayer.Instance.GetMyOrder();
		long t_MaXorder = CSPlayer.Instance.GetMaxOrder();
		if (t_order >= t_MaXorder) {
			t_state = true;
		}
		
		return t_state;
	}

	/// <summary>
	/// Two independent reasons can light the badge. The first is any special mission other than 100
	/// and 900 with a gainable reward. The second is that the shop was last opened on an earlier
	/// calendar day and reward 300 is neither gainable nor active.
	/// </summary>
	public bool g2_3_4_4_SpecialShop(string a_PrefabName, string a_ControlName)
	{
		bool t_state = false;

        var t_player = CSPlayer.Instance.GetPlayerNation();
        List<long> aList = t_player.GetSpecialMissionGIDList();
        // These removals act on the list GetSpecialMissionGIDList returned.
        aList.Remove(100L);
        aList.Remove(900L);
        for (int i = 0; i < aList.Count; ++i) {
            if (t_player.IsRewardExistGainTID(aList[i]) == true) {
                t_state = true;
                break;
            }
        }

		long t_lastVal = PlayerPrefsInfo.Instance.GetLastOpenSpecialShop();
		// The stored preference is read as DateTime ticks.
		System.DateTime t_lastTime = new System.DateTime(t_lastVal);
		System.DateTime t_nowTime = TSingleton<CSTimeManager>.Instance.GetCurSyncTime();

        // Times are cut to their dates, so the difference is in whole calendar days. Last open at
        // 23:50 on day D and now at 00:10 on day D+1 gives 1.0, which passes the check even though
        // only twenty minutes have passed.
        DateTime lastDateTime = new DateTime(t_lastTime.Year, t_lastTime.Month, t_lastTime.Day);
        DateTime curDateTime = new DateTime(t_nowTime.Year, t_nowTime.Month, t_nowTime.Day);
        double offsetSec = (curDateTime - lastDateTime).TotalDays;
        if (offsetSec >= 1.0) {
            if (t_player.IsRewardExistGainTID(300L) == false) {
                if (t_player.IsRewardActive(300L) == false) {
                    t_state = true;
                }
            }
        }

		return t_state;
	}

	/// <summary>
	/// Lit until the lobby hub UI has been recorded as opened in player prefs.
	/// </summary>
	public bool g2_3_5_1_Toggle(string a_PrefabName, string a_ControlName)
	{
		bool t_state = false;
		t_state = !PlayerPrefsInfo.Instance.GetLobbyHubUIOpenedState();
		return t_state;
	}

	public bool g2_3_2_2_Btn(string a_PrefabName, string a_ControlName)
	{
        bool t_state = IsRemainedLuckyShop() || false;
		return t_state;
	}

	public bool g2_10_0_0_1_AlarmSaloon0(string a_PrefabName, string a_ControlName)
	{
		return IsRemainedLuckyShop();
	}

	/// <summary>
	/// A free lucky-shop draw counts as available once the remaining time reaches zero or goes
	/// below it.
	/// </summary>
	private bool IsRemainedLuckyShop()
	{
		bool t_state = false;
		double remainSec = CSPlayer.Instance.GetRemainSecFreeLuckyShop();
		if (remainSec <= 0) {
			t_state = true;
		}

		return t_state;
	}

	public bool g2_3_2_1_Btn(string a_PrefabName, string a_ControlName)
	{
        bool t_state = IsRefreshedNikeshop() || false;
		return t_state;
	}

	public bool g2_10_0_0_1_AlarmShop0(string a_PrefabName, string a_ControlName)
	{
		return IsRefreshedNikeshop();
	}

	private bool IsRefreshedNikeshop()
	{
		return CSPlayer.Instance.IsRefreshedNike;
	}

	/// <summary>
	/// Combined badge. The AlarmCastle0 and AlarmCastle1 entries below show the two halves
	/// separately.
	/// </summary>
	public bool g2_3_2_0_Btn(string a_PrefabName, string a_ControlName)
	{
        bool t_state = IsAvailableHavest() || IsRemainOfficePoint();
		return t_state;
	}

	public bool g2_10_0_0_1_AlarmCastle0(string a_PrefabName, string a_ControlName)
	{
        return IsAvailableHavest();
	}

	public bool IsAvailableHavest()
	{
		return CSPlayer.Instance.IsFullSilver;
	}

    public bool g2_10_0_0_1_AlarmCastle1(string a_PrefabName, string a_ControlName)
    {
        return IsRemainOfficePoint();
    }

    /// <summary>
    /// Lit while the player data value read here is positive.
    /// </summary>
    public bool IsRemainOfficePoint()
    {
        bool t_state = false;
        long officePoint = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0L, 10037L);
        if (officePoint > 0) {
            t_state = true;
        }

        return t_state;
    }

	/// <summary>
	/// Combined badge. AlarmBarrack0 and AlarmBarrack1 show the two halves separately.
	/// </summary>
	public bool g2_3_2_3_Btn(string a_PrefabName, string a_ControlName)
	{
        bool t_state = IsRefreshedSpiritShop() || IsRefreshedReward() || false;
		return t_state;
	}

	public bool g2_10_0_0_1_AlarmBarrack0(string a_PrefabName, string a_ControlName)
	{
		return IsRefreshedSpiritShop();
	}

	public bool g2_10_0_0_1_AlarmBarrack1(string a_PrefabName, string a_ControlName)
	{
		return IsRefreshedReward();
	}

    public bool IsRefreshedSpiritShop()
    {
        return CSPlayer.Instance.IsRefreshedSpirit; 
    }

    /// <summary>
    /// When the player has quest 209 in progress and its variable 807 equals 1, the badge is held
    /// off. Otherwise the nation's spirit condition decides.
    /// </summary>
    public bool IsRefreshedReward()
    {
        if (CSUtils.IsDebug()) {
            Debug.Log("IsSpiritCondition");
        }

        QuestIng t_guideQuestInfo = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetQuestIng(209L);
        if (t_guideQuestInfo != null) {
            long t_guideStep = t_guideQuestInfo.GetVarValue(807L);
            if (t_guideStep == 1) {
                return false;
            }
            return CSPlayer.Instance.GetPlayerNation().IsSpiritCondition;
        }
        return CSPlayer.Instance.GetPlayerNation().IsSpiritCondition;
    }

    public bool g3_1_1_5_MessageBtn(string a_PrefabName, string a_ControlName)
	{
		return IsMessageCondition();
	}

	public bool g4_1_1_5_MessageBtn(string a_PrefabName, string a_ControlName)
	{
		return IsMessageCondition();
	}

    public bool g10_1_2_5_MessageBtn(string a_PrefabName, string a_ControlName)
    {
        return IsMessageCondition();
    }
	
	public bool g10_1_2_2_ChanceBtn(string a_PrefabName, string a_ControlName)
	{
		bool t_state = false;
		t_state = IsChanceFinished();
		return t_state;
	}
	
	public bool g10_1_2_2_ChanceBtn_Time(string a_PrefabName, string a_ControlName)
	{
		bool t_state = false;
		t_state = IsChanceRefreshed();
		return t_state;
	}	

	public bool g10_5_1_0_1_MessageBtn(string a_PrefabName, string a_ControlName)
	{
		return IsMessageCondition();
	}
		
	public bool g12_1_1_5_MessageBtn(string a_PrefabName, string a_ControlName)
	{
		return IsMessageCondition();
	}
		
	public bool g13_3_1_5_MessageBtn(string a_PrefabName, string a_ControlName)
	{
		return IsMessageCondition();
	}
		
	public bool g14_1_1_4_MessageBtn(string a_PrefabName, string a_ControlName)
	{
		return IsMessageCondition();
	}

	public bool g14_1_2_2_1_Tab(string a_PrefabName, string a_ControlName)
	{
		return IsMissionCondition(MissionRepeatType.Type_Day);
	}

	public bool g14_1_2_2_2_Tab(string a_PrefabName, string a_ControlName)
	{
		return IsMissionCondition(MissionRepeatType.Type_Week);
	}

	public bool g14_1_2_2_3_Tab(string a_PrefabName, string a_ControlName)
	{
		return IsMissionCondition(MissionRepeatType.Type_Month);
	}

	public bool g14_1_2_2_4_Tab(string a_PrefabName, string a_ControlName)
	{
		return IsMissionCondition(MissionRepeatType.Type_Free);
	}

	public bool g14_1_2_2_5_Tab(string a_PrefabName, string a_ControlName)
	{
		return IsMissionCondition(MissionRepeatType.Type_Event);
	}

	/// <summary>
	/// Lit when at least one mission of the given repeat type is finished, which is a count of 1 or
	/// more. The g14 tab entries each pass one type.
	/// </summary>
	public bool IsMissionCondition(MissionRepeatType a_Type)
	{
		bool t_state = false;

		int t_count = CSPlayer.Instance.GetPlayerNation().GetFinishedMissionCount(a_Type);
		if (t_count > 0) {
			t_state = true;
		}

		return t_state;
	}
		
    public bool g21_1_1_5_MessageBtn(string a_PrefabName, string a_ControlName)
    {
        return IsMessageCondition();
    }

    public bool g28_1_1_2_1_MessageBtn(string a_PrefabName, string a_ControlName)
    {
        return IsMessageCondition();
    }

    public bool g29_1_1_5_MessageBtn(string a_PrefabName, string a_ControlName)
    {
        return IsMessageCondition();
    }

    public bool g32_1_1_4_MessageBtn(string a_PrefabName, string a_ControlName)
    {
        return IsMessageCondition();
    }

    public bool g30_1_0_4_MessageBtn(string a_PrefabName, string a_ControlName)
    {
        return IsMessageCondition();
    }

    public bool g33_1_1_5_MessageBtn(string a_PrefabName, string a_ControlName)
    {
        return IsMessageCondition();
    }

    #region g24 Control
    /// <summary>
    /// The g24 controls show the three battle checks one by one; g2_3_3_1_BattleBtn ORs them
    /// together.
    /// </summary>
    public bool g24_1_2_1_1_0_BG(string a_PrefabName, string a_ControlName)
    {
        return IsReadyManToManDuel();
    }

    public bool g24_1_2_1_2_0_BG(string a_PrefabName, string a_ControlName)
    {
        return IsReadyPDun();
    }

    public bool g24_1_2_1_3_0_BG(string a_PrefabName, string a_ControlName)
    {
        return IsReadyDailyDun();
    }
    #endregion

    public bool g38_1_2_5_MessageBtn(string a_PrefabName, string a_ControlName)
    {
        return IsMessageCondition();
    }

    public bool g38_2_2_5_MessageBtn(string a_PrefabName, string a_ControlName)
    {
        return IsMessageCondition();
    }

	/// <summary>
	/// Walks every Billing row. Hidden rows (show option 0) and non-event rows are skipped. The
	/// result is true at the first event row with a positive max count that the player has not used
	/// up. For example, max 3 with 2 bought is true. Rows with a max count of 0 never count.
	/// </summary>
	public bool IsPurchasableShop()
	{
		bool t_state = false;

		List<long> t_list = CSVDataParser.Instance.GetColumnKeyList("Billing");
		for (int i = 0; i < t_list.Count; ++i) {
			long show = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_SHOW_OPTION", t_list[i]);
			if (show == 0) {
				continue;
			}
			
			long itemEvent = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_EVENT", t_list[i]);
			if (itemEvent == 1) {
				long maxCount = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_MAX_COUNT", t_list[i]);
				long purchased = CSPlayer.Instance.GetPurchasableCount(t_list[i]);
				if (maxCount > 0 && purchased < maxCount) {
					t_state = true;
					break;
				}
			}
		}

		return t_state;
	}

    /// <summary>
    /// Same test as IsPurchasableShop, limited to rows whose BILL_SHOP_TYPE text equals the enum's
    /// numeric value.
    /// </summary>
    public bool IsPurchasableShopType(BillingShopType shopType)
    {
        bool t_state = false;
        
        List<long> t_list = CSVDataParser.Instance.GetColumnSameList("Billing", "BILL_SHOP_TYPE" , ((long)shopType).ToString());
        for (int i = 0; i < t_list.Count; ++i) {
            long show = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_SHOW_OPTION", t_list[i]);
            if (show == 0) {
                continue;
            }
            
            long itemEvent = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_EVENT", t_list[i]);
            if (itemEvent == 1) {
                long maxCount = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_MAX_COUNT", t_list[i]);
                long purchased = CSPlayer.Instance.GetPurchasableCount(t_list[i]);
                if (maxCount > 0 && purchased < maxCount) {
                    t_state = true;
                    break;
                }
            }
        }
        
        return t_state;
    }

	public bool g39_1_1_5_MessageBtn(string a_PrefabName, string a_ControlName)
	{
		return IsMessageCondition();
	}
		
	public bool g40_1_1_2_1_MessageBtn(string a_PrefabName, string a_ControlName)
	{
		return IsMessageCondition();
	}
		
	public bool g43_1_1_2_1_MessageBtn(string a_PrefabName, string a_ControlName)
	{
		return IsMessageCondition();
	}
		
	public bool g23_1_1_5_MessageBtn(string a_PrefabName, string a_ControlName)
	{
		return IsMessageCondition();
	}
		
	public bool g44_2_1_2_1_MessageBtn(string a_PrefabName, string a_ControlName)
	{
		return IsMessageCondition();
	}
		
	public bool g46_4_0_3_MessageBtn(string a_PrefabName, string a_ControlName)
	{
		return IsMessageCondition();
	}

	public bool g46_4_1_3_ChanceBtn(string a_PrefabName, string a_ControlName)
	{
		bool t_state = false;
		
		List<long> t_list = CSPlayer.Instance.GetChanceListByType(new QuestFlagType[]{ QuestFlagType.DAILY_MISSION });
		if (t_list.Count > 0) {
			t_state = true;
		}
		
		return t_state;
	}
	
	/// <summary>
	/// Same test as IsChanceRefreshed but without the level gate. The next-time value must be set
	/// (&gt; 0), and it counts as refreshed once under one second remains.
	/// </summary>
	public bool g46_4_1_3_ChanceBtn_Time(string a_PrefabName, string a_ControlName)
	{
		bool t_state = false;

		long t_wish_next_time = 0;
		t_wish_next_time = CSPlayer.Instance.GetPlayerData(0, 10148L);
		if (t_wish_next_time > 0) {
			double t_remainSec = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(t_wish_next_time);
			if (t_remainSec < 1) {
				t_state = true;
			}
		}

		return t_state;
	}
		
	/// <summary>
	/// Lit if the player has any unread mail or any new mail.
	/// </summary>
	bool IsMessageCondition()
	{
		bool state0 = CSMailManager.Instance.IsHavingUnreadMail;
        bool state1 = CSMailManager.Instance.IsHavingNewMail;
		return state0 || state1;
	}

	/// <summary>
	/// Needs level 10 or above (from player data 10030) and a duel order of at least 5.
	/// </summary>
	bool IsReadyDuel()
	{
		bool isReady = false;

		long needLevel = 10;
		long level = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, 10030L);
		if (level >= needLevel) {
			isReady = true;
		}

		if (isReady) {
			long order = CSPlayer.Instance.GetMyDuelOrder();
			long needOrder = 5;
			if (order >= needOrder) {
				isReady = true;				
			}
			else {
				isReady = false;
			}
		}

		return isReady;
	}

	/// <summary>
	/// Same level gate as IsReadyDuel, but the order must reach the current maximum man-to-man
	/// order instead of a fixed 5.
	/// </summary>
	bool IsReadyManToManDuel()
	{
		bool isReady = false;
		
		long needLevel = 10;
		long level = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, 10030L);
		if (level >= needLevel) {
			isReady = true;
		}
		
		if (isReady) {
			long order = CSPlayer.Instance.GetMyManToManOrder();
			long needOrder = CSPlayer.Instance.GetMaxManToManOrder();
			if (order >= needOrder) {
				isReady = true;				
			}
			else {
				isReady = false;
			}
		}
		
		return isReady;
	}

	/// <summary>
	/// Uses CSUsersInfo for the level and a strict comparison, so the player needs level 11 or
	/// above. Then the first private dungeon must be unlocked and a positive remaining count is
	/// required.
	/// </summary>
	bool IsReadyPDun()
	{
		bool isReady = false;
		
		long needLevel = 10;
		long level = CSUsersInfo.Instance.GetPlayerLevel(0);
		if (level > needLevel) {
            isReady = LanvoTra.PlayerData.DungeonManager.Instance.CheckUnlockDungeon(CSReadOnly.DEF_FIRST_PRIVATE_DUNGEON_TID);
			if (isReady) {
				long remainCount = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(0, 10049L);
				if (remainCount > 0) {
					isReady = true;
				}
				else {
					isReady = false;
				}
			}
		}
		
		return isReady;
	}

	/// <summary>
	/// Needs level 11 or above. It then sums variable 305 over today's dungeons and stays ready
	/// while that sum is below 3. For example, a sum of 2 leaves remain = 1 and returns true, while
	/// a sum of 3 or more gives remain = 0 and returns false.
	/// </summary>
	bool IsReadyDailyDun()
	{
		bool isReady = false;
		
		long needLevel = 11;
		long level = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, 10030L);
		if (level >= needLevel) {
			isReady = true;
		}
		
		if (isReady) {
			System.DateTime serverTime = TSingleton<CSTimeManager>.Instance.ServerTime;
			int week = (int)serverTime.DayOfWeek;
			// DayOfWeek numbers Sunday as 0, so Sunday is mapped to 7 to give a Monday = 1 to
			// Sunday = 7 scale. That is the scale compared with NAT_INIT_TYPE below.
			if(week == 0 ) week = 7;

			if (mToday != week) {
				mToday = week;
				mTodayDungeonList.Clear();

				// Selects Nation rows whose NAT_TYPE text is "4"; only those rows are checked for
				// today's weekday.
				List<long> NationDungeon = CSVDataParser.Instance.GetColumnSameList("Nation", "NAT_TYPE", "4");
				
				for (int i = 0; i < NationDungeon.Count; ++i) {
					long nationTID = NationDungeon[i];
					long openday = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INIT_TYPE", nationTID); // 요일
				
					if (openday == mToday) {
						mTodayDungeonList.Add(nationTID);
					}
				}

			}

			long need = 3;
			long curr = 0;

			for (int i = 0; i < mTodayDungeonList.Count; i++) {
				LanvoTra.PlayerData.Nation nations = CSPlayer.Instance.myPlayerInfoManager.GetNation(mTodayDungeonList[i]);
				// A nation the player has no record for adds nothing to the sum.
				if(nations != null)
				{
					curr += nations.GetVarValue(305);
				}
			}

			// Clamped at zero so a sum above the limit still reads as "none remaining" rather than
			// a negative count.
			long remain = Math.Max(need - curr, 0);

			if (remain > 0) {
				isReady = true;
			}
			else {
				isReady = false;
			}
		}
		
		return isReady;
	}

    /// <summary>
    /// Below DEF_CHANCE_OPEN_LEVEL this always returns false. Above it, the badge is lit when any
    /// daily-mission chance entry exists.
    /// </summary>
    bool IsChanceFinished()
    {
        bool t_state = false;

        long t_userLevel = CSUsersInfo.Instance.GetPlayerLevel();
        if (t_userLevel < CSReadOnly.DEF_CHANCE_OPEN_LEVEL) {
            return false;
        }

        List<long> t_list = CSPlayer.Instance.GetChanceListByType(new QuestFlagType[]{ QuestFlagType.DAILY_MISSION });
        if (t_list.Count > 0) {
            t_state = true;
        }
        
        return t_state;
    }
    
    /// <summary>
    /// Below DEF_CHANCE_OPEN_LEVEL this always returns false. A zero or negative next-time value
    /// means no refresh is pending. Otherwise it is refreshed when less than one second remains,
    /// including times already past.
    /// </summary>
    bool IsChanceRefreshed()
    {
        bool t_state = false;

        long t_userLevel = CSUsersInfo.Instance.GetPlayerLevel();
        if (t_userLevel < CSReadOnly.DEF_CHANCE_OPEN_LEVEL) {
            return false;
        }

        long t_wish_next_time = 0;
        t_wish_next_time = CSPlayer.Instance.GetPlayerData(0, 10148L);
        if (t_wish_next_time > 0) {
            double t_remainSec = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(t_wish_next_time);
            if (t_remainSec < 1) {
                t_state = true;
            }
        }
        
        return t_state;
    }


	#endregion
}

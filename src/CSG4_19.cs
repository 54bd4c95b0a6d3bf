/*
 * Drives a Unity/NGUI panel that shows up to CSReadOnly.DEF_ITEM_MULTIPLE_COUNT_MAX selected items
 * in one grid and, in a second grid, the reward item TIDs read from each selected item's
 * ItemManagement CSV row, with summed min/max amounts. InitUIManager registers per-control
 * handlers by control name; the base class calls UpdateGridControls to fill each grid and then
 * calls those handlers per cell to get text or image names. The selected UIDs are pulled from the
 * "g4_13" manager when the select grid refreshes, and SetRewardItemData rebuilds the amount tables
 * right after. The reward branch reads m_SelectItemUIDList, so it depends on the select grid
 * having refreshed first. The Enter button either opens "g4_12" or sends the selected UIDs in a
 * packet.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LanvoTra;

public class CSG4_19 : UIManager2
{

    /// <summary>
    /// Keeps the builder from the last select-grid refresh so its data can be reset before it is
    /// replaced.
    /// </summary>
    private NGUIGridBuilder m_SelectItemGridBuilder = null;
    private NGUIGridBuilder m_RewardItemGridBuilder = null;

    /// <summary>
    /// Selected item UIDs; a select-grid slot's KeyValue is its index here, and every select-cell
    /// handler indexes this list by keyValue.
    /// </summary>
    private List<long> m_SelectItemUIDList = new List<long>();
    /// <summary>
    /// Reward TIDs with duplicates removed, in first-seen order; row i of the reward grid shows
    /// entry i.
    /// </summary>
    private List<long> m_RewardItemTIDList = new List<long>();
    /// <summary>
    /// Per reward TID, the minimum amount summed over all selected items; rebuilt by
    /// SetRewardItemData and read by the reward amount label.
    /// </summary>
    private Dictionary<long, long> m_DicRewardItemMinAmount = new Dictionary<long, long>();
    private Dictionary<long, long> m_DicRewardItemMaxAmount = new Dictionary<long, long>();
    /// <summary>
    /// Reward TIDs whose amount label shows "?" instead of a number; filled from the
    /// ITEM_MNG_DMT_SPECIAL_ITEM_ columns.
    /// </summary>
    private List<long> m_SpecialRewardItemList = new List<long>();



    /// <summary>
    /// Release comes from the base class; nothing else is torn down here.
    /// </summary>
    protected override void OnDestroy()
    {
        Release();
    }


    protected override void InitUIManager()
    {
        // Each handler receives the cell's GameObject and keyValue and returns a localized string
        // or an image name, with resultType telling the caller which.
        SpecialControlHandler.Add("g4_19_0_1_0_Name", Onxxx_g4_19_0_1_0_Name);

        SpecialControlHandler.Add("g4_19_0_2_0_0_0_0_0_Rarity", Onxxx_g4_19_0_2_0_0_0_0_0_Rarity);
        SpecialControlHandler.Add("g4_19_0_2_0_0_0_0_1_Icon", Onxxx_g4_19_0_2_0_0_0_0_1_Icon);
        SpecialControlHandler.Add("g4_19_0_2_0_0_0_0_2_Enchant", Onxxx_g4_19_0_2_0_0_0_0_2_Enchant);

        SpecialControlHandler.Add("g4_19_0_2_0_1_Label", Onxxx_g4_19_0_2_0_1_Label);

        SpecialControlHandler.Add("g4_19_0_2_1_1_Name", Onxxx_g4_19_0_2_1_1_Name);

        SpecialControlHandler.Add("g4_19_0_2_1_2_0_0_0_BG", Onxxx_g4_19_0_2_1_2_0_0_0_BG);
        SpecialControlHandler.Add("g4_19_0_2_1_2_0_0_1_Rarity", Onxxx_g4_19_0_2_1_2_0_0_1_Rarity);
        SpecialControlHandler.Add("g4_19_0_2_1_2_0_0_2_Icon", Onxxx_g4_19_0_2_1_2_0_0_2_Icon);
        SpecialControlHandler.Add("g4_19_0_2_1_2_0_0_3_Label", Onxxx_g4_19_0_2_1_2_0_0_3_Label);

        // Both bottom button labels use handlers with g4_8 names, which return the CSG4_8__6 and
        // CSG4_8__7 strings.
        SpecialControlHandler.Add("g4_19_0_3_0_0_Name", Onxxx_g4_8_1_3_1_1_Name);
        SpecialControlHandler.Add("g4_19_0_3_1_0_Name", Onxxx_g4_8_1_3_2_0_Name);

        // Buttons and press/release triggers are wired after the handlers, once the controls can
        // be found by name.
        InitEventButtonAdder();

        InitEventHandler();
    }

    protected void InitEventButtonAdder()
    {
        // The ParamGameObject variant passes the clicked cell, so the click handler can read that
        // cell's UIContents key.
        EventButtonAdder_ParamGameObject("g4_19_0_2_0_0_0_0_BG", "OnClick_g4_8_1_2_1_1_1_0_BG");
        EventButtonAdder("g4_19_0_3_0_EnterBtn", "OnClick_g4_8_1_3_1_EnterBtn");
        EventButtonAdder("g4_19_0_3_1_AutoBtn", "OnClick_AutoBtn");
    }

    protected void InitEventHandler()
    {
        // The press/release pair on the same select cell drives the long-press item popup.
        AddPressEvent("g4_19_0_2_0_0_0_0_BG", "OnPressEvent");
        AddReleaseEvent("g4_19_0_2_0_0_0_0_BG", "OnReleaseEvent");
    }

    /// <summary>
    /// Adds a UIEventTrigger if the control has none, then adds an EventDelegate that calls the
    /// method named func on this class with the control's GameObject as its single argument; if the
    /// control is not found, nothing is registered.
    /// </summary>
    private void AddPressEvent(string obj, string func)
    {
        Transform tr;
        if( GetUIGameObject(obj, out tr))
        {
            GameObject go = tr.gameObject;
            UIEventTrigger eventTrigger = go.GetComponent<UIEventTrigger>();
            if (eventTrigger == null)
            {
                go.AddComponent<UIEventTrigger>();
            }

            // The method is bound by name, so func must name a method on this class that takes one
            // GameObject.
            EventDelegate EvtDelegate = new EventDelegate(this, func);
            EventDelegate.Parameter param = new EventDelegate.Parameter();
            param.obj = tr.gameObject;
            param.expectedType = typeof(GameObject);
            EvtDelegate.parameters[0] = param;

            // The component is looked up again here so that a trigger added just above is also
            // used.
            EventDelegate.Add(tr.GetComponent<UIEventTrigger>().onPress, EvtDelegate);
        }
    }

    /// <summary>
    /// Same as AddPressEvent, but the delegate goes on the trigger's onRelease list.
    /// </summary>
    private void AddReleaseEvent(string obj, string func)
    {
        Transform tr;
        if( GetUIGameObject(obj, out tr))
        {
            GameObject go = tr.gameObject;
            UIEventTrigger eventTrigger = go.GetComponent<UIEventTrigger>();
            if (eventTrigger == null)
            {
                go.AddComponent<UIEventTrigger>();
            }

            EventDelegate EvtDelegate = new EventDelegate(this, func);
            EventDelegate.Parameter param = new EventDelegate.Parameter();
            param.obj = tr.gameObject;
            param.expectedType = typeof(GameObject);
            EvtDelegate.parameters[0] = param;

            EventDelegate.Add(tr.GetComponent<UIEventTrigger>().onRelease, EvtDelegate);
        }
    }

    private void OnPressEvent(GameObject go)
    {
        // Started by string name so that OnReleaseEvent can stop it by the same name.
        StartCoroutine("ButtonLongPress", go);
    }

    private void OnReleaseEvent(GameObject go)
    {
        // A release within 0.5 s stops the coroutine before it opens the popup, so a short tap
        // only fires the click handler.
        StopCoroutine("ButtonLongPress");
        // Removes the "s1_10" popup on every release, whether or not the long press opened it.
        TSingleton<UIPrefabManager>.Instance.UIDelete("s1_10");
    }

    private IEnumerator ButtonLongPress(GameObject go)
    {
        if (go == null)
        {
            yield break;
        }

        // Long-press threshold: the popup opens only if the press is still held after 0.5 seconds.
        yield return new WaitForSeconds(0.5f);

        UIContents contents = go.GetComponent<UIContents>();
        long keyValue = contents.GetKeyValue();

        // An empty slot has no UID, or a UID of 0, so no popup opens for it.
        if (m_SelectItemUIDList != null
            && m_SelectItemUIDList.Count > keyValue
            && m_SelectItemUIDList[(int)keyValue] > 0)
        {
            long UID = m_SelectItemUIDList[(int)keyValue];
            UIManager2 PopupS1_10 = TSingleton<UIPrefabManager>.Instance.UIValOpen("s1_10", 0, UID);
            Transform window;
            if (PopupS1_10.GetUIGameObject("s1_10_1_Window", out window))
            {
                // Moves the popup's window 180 units right of its default position.
                window.localPosition = new Vector3(180, 0, 0);
            }
        }


        Debug.Log("ButtonLongPress");
        yield return null;
    }

    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        // Takes this panel off the UI stack before the base class handles the message.
        TSingleton<UIPrefabManager>.Instance.RemoveUIStack(this.name);
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }



    /// <summary>
    /// The base class calls this once per grid. The grid's GameObject name decides whether the
    /// select grid or the reward grid is rebuilt.
    /// </summary>
    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long keyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, keyValue);

        if (a_GO.name == "g4_19_0_2_0_0_Grid")
        {
            if (m_SelectItemGridBuilder != null)
            {
                // Resets the previous builder's rows before adding new data.
                m_SelectItemGridBuilder.InitDataWithoutDelete(this);
            }
            
            m_SelectItemGridBuilder = a_GridBuilder;
            // The select grid always gets this many slots. Slots with no selected item get no
            // par1, and their cells render blank because the handlers check the UID list.
            long maxCount = CSReadOnly.DEF_ITEM_MULTIPLE_COUNT_MAX;

            m_SelectItemUIDList = GetSelectItemUIDList();
            

            // Example: with a maximum of 10 and 3 selected UIDs, slots 0–2 get those UIDs as par1
            // and slots 3–9 stay empty but still appear.
            for (var i = 0; i < maxCount; ++i)
            {
                SortingData2 sortingData = new SortingData2();
                sortingData.KeyValue = i;

                if (m_SelectItemUIDList != null
                    && i < m_SelectItemUIDList.Count)
                {
                    sortingData.par1 = m_SelectItemUIDList[i];
                }

                m_SelectItemGridBuilder.AddData(i, sortingData);
            }

            m_SelectItemGridBuilder.AddMakeTable(this, false);

            // The amount tables depend on m_SelectItemUIDList, so they are rebuilt only after the
            // list has been refreshed above.
            SetRewardItemData();
        }

        else if (a_GO.name == "g4_19_0_2_1_2_0_Grid")
        {
            if (m_RewardItemGridBuilder != null)
            {
                m_RewardItemGridBuilder.InitDataWithoutDelete(this);
            }    

            // Built from the current m_SelectItemUIDList, so it reflects whatever the last
            // select-grid refresh loaded.
            m_RewardItemTIDList = GetRewardItemTIDList();
            if (m_RewardItemTIDList.Count > 0)
            {
                // The builder is stored only when there are rewards to show.
                m_RewardItemGridBuilder = a_GridBuilder;               


                for (var i = 0; i < m_RewardItemTIDList.Count; ++i)
                {
                    SortingData2 sortingData = new SortingData2();
                    sortingData.KeyValue = i;
                    sortingData.par1 = m_RewardItemTIDList[i];

                    m_RewardItemGridBuilder.AddData(i, sortingData);
                }

                m_RewardItemGridBuilder.AddMakeTable(this, false);
            }

            else
            {
                // With no rewards, the builder kept from an earlier refresh is cleared so old
                // reward rows do not stay visible.
                if (m_RewardItemGridBuilder != null)
                {
                    m_RewardItemGridBuilder.ClearAndDestroy(this);
                }
            }
            
        }

    }


    /// <summary>
    /// Click on a select slot. Reads the value stored as par1 for that slot, which is the selected
    /// item's UID, and passes it to the g4_13 manager if that manager is open. Empty slots are
    /// ignored.
    /// </summary>
    void OnClick_g4_8_1_2_1_1_1_0_BG(GameObject a_GO)
    { 
        UIContents contents = a_GO.GetComponent<UIContents>();
        
        if (contents != null)
        {
            long GridBuilderIndex = contents.GetKeyValue();
            // The grid index comes from the cell's UIContents key, which UpdateGridControls set to
            // the slot number.
            long TID = m_SelectItemGridBuilder.GetSortData_Par1((int)GridBuilderIndex);

            if (TID > 0)
            {
                UIManager2 uiManager_CSG4_13 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_13");

                if (uiManager_CSG4_13 != null)
                {
                    ((CSG4_13)uiManager_CSG4_13).OnUpdateSelectUI(TID);
                }
            }
        }
    }

    /// <summary>
    /// Asks the g4_13 manager whether any selected UID needs a confirmation popup. If any does,
    /// "g4_12" opens instead of sending; otherwise the request is sent right away.
    /// </summary>
    void OnClick_g4_8_1_3_1_EnterBtn()
    {

        bool isOpenConfirmUsePopup = false;

        UIManager2 uiManager_CSG4_13 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_13");

        if (uiManager_CSG4_13 != null
            && m_SelectItemUIDList != null)
        {
            // Stops at the first UID that needs confirmation; one is enough to route through
            // "g4_12".
            for (int i = 0; i < m_SelectItemUIDList.Count; ++i)
            {
                if (((CSG4_13)uiManager_CSG4_13).IsOpenConfirmUI(m_SelectItemUIDList[i]))
                {
                    isOpenConfirmUsePopup = true;
                    break;
                }
            }
        }

        if (isOpenConfirmUsePopup == true)
        {
            TSingleton<UIPrefabManager>.Instance.UIOpen("g4_12");
        }

        else
        {
            OnSendPacketConfirm();
        }
    }

    /// <summary>
    /// Hands auto-selection to the g4_13 manager; nothing happens if it is not open.
    /// </summary>
    void OnClick_AutoBtn()
    {
        UIManager2 uiManager_CSG4_13 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_13");

        if (uiManager_CSG4_13 != null)
        {
            ((CSG4_13)uiManager_CSG4_13).OnUpdateAutoSelect();
        }
    }








    /// <summary>
    /// Static panel title from a localized string; cell arguments are unused.
    /// </summary>
    string Onxxx_g4_19_0_1_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG4_19__1");
    }




    /// <summary>
    /// Grade background image for the selected item in this slot, looked up by UID; empty for slots
    /// with no item.
    /// </summary>
    string Onxxx_g4_19_0_2_0_0_0_0_0_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string result = string.Empty;

        if (m_SelectItemUIDList != null
            && m_SelectItemUIDList.Count > keyValue
            && m_SelectItemUIDList[(int)keyValue] > 0)
        {
            result = CSItemBasicInfo.Instance.GetItemGradeBGNameUID(m_SelectItemUIDList[(int)keyValue]);
        }

        return result;
    }

    string Onxxx_g4_19_0_2_0_0_0_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string result = string.Empty;

        if (m_SelectItemUIDList != null
            && m_SelectItemUIDList.Count > keyValue
            && m_SelectItemUIDList[(int)keyValue] > 0)
        {
            result = CSItemBasicInfo.Instance.GetItemIconName(m_SelectItemUIDList[(int)keyValue]);
        }

        return result;
    }

    /// <summary>
    /// Enchant badge: level 3 gives "+3", and level 0 gives an empty string so no badge shows.
    /// </summary>
    string Onxxx_g4_19_0_2_0_0_0_0_2_Enchant(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;



        string result = string.Empty;


        if (m_SelectItemUIDList.Count > keyValue
            && m_SelectItemUIDList[(int)keyValue] > 0)
        {
            long enchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(m_SelectItemUIDList[(int)keyValue]);
            if (enchantLV > 0)
            { 
                result = "+" + enchantLV.ToString();
            }
        }

        return result;
    }


    /// <summary>
    /// Status line chosen by how many items are selected: at or above the maximum, some but below
    /// it, or none. Each case uses a different localized string.
    /// </summary>
    string Onxxx_g4_19_0_2_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        if (m_SelectItemUIDList.Count >= CSReadOnly.DEF_ITEM_MULTIPLE_COUNT_MAX)
        {
            result = CSUtils.GetLocalString("CSG4_8__2");
        }

        else if (m_SelectItemUIDList.Count > 0)
        {
            result = CSUtils.GetLocalString("CSG4_8__3");
        }

        else
        {
            result = CSUtils.GetLocalString("CSG4_8__4");
        }

        return result;
    }






    string Onxxx_g4_19_0_2_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG4_8__5");
    }



    /// <summary>
    /// Renders nothing, but registers tooltip press and release handlers on the reward cell for its
    /// TID. The tooltip manager then calls OnPressSelectUI and OnReleaseSelectUI on this class.
    /// </summary>
    string Onxxx_g4_19_0_2_1_2_0_0_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;


        if (m_RewardItemGridBuilder != null)
        {
            long TID = m_RewardItemGridBuilder.GetSortData_Par1((int)keyValue);


            if (TID > 0)
            {
                // Removes earlier tooltip events on this cell before adding new ones, since the
                // cell can be rendered again after a refresh.
                TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
                TSingleton<CSTooltipManager>.Instance.OnAddEvent(TID, cgo, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                TSingleton<CSTooltipManager>.Instance.OnAddEvent(TID, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
            }


        }


        return string.Empty;
    }



    /// <summary>
    /// Reward grade background, looked up by TID rather than UID, because reward rows hold template
    /// IDs.
    /// </summary>
    string Onxxx_g4_19_0_2_1_2_0_0_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string result = string.Empty;


        if (m_RewardItemGridBuilder != null)
        {
            long TID = m_RewardItemGridBuilder.GetSortData_Par1((int)keyValue);

            if (TID > 0            
                )
            {
                result = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(TID);
            }
        }

        return result;
    }

    /// <summary>
    /// Reward icon from the Item CSV's ITEM_ICON column; a TID of exactly 0 shows the fixed
    /// DEF_NAME_UI_1059 image, and a negative TID shows nothing.
    /// </summary>
    string Onxxx_g4_19_0_2_1_2_0_0_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string result = string.Empty;

        if (m_RewardItemGridBuilder != null)
        {
            long TID = m_RewardItemGridBuilder.GetSortData_Par1((int)keyValue);

            if (TID > 0)
            {
                result = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", TID);
            }

            else if (TID == 0)
            {
                result = CSReadOnly.DEF_NAME_UI_1059;
            }
        }

        return result;
    }


    /// <summary>
    /// Reward amount label. Special rewards show "?"; other rewards show their summed min and max
    /// amounts, with a missing entry counting as 0.
    /// </summary>
    string Onxxx_g4_19_0_2_1_2_0_0_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        if (m_RewardItemGridBuilder != null)
        {
            long TID = m_RewardItemGridBuilder.GetSortData_Par1((int)keyValue);

            if (TID > 0)
            {
                if (m_SpecialRewardItemList.Contains(TID))
                {
                    result = "?";
                }
                else
                {
                    long minAmount = 0;
                    if (m_DicRewardItemMinAmount.ContainsKey(TID))
                    {
                        minAmount = m_DicRewardItemMinAmount[TID];
                    }

                    long maxAmount = 0;
                    if (m_DicRewardItemMaxAmount.ContainsKey(TID))
                    {
                        maxAmount = m_DicRewardItemMaxAmount[TID];
                    }

                    // Equal bounds show a single number, e.g. min = max = 1500 gives "1,500" under
                    // a culture that groups by commas.
                    if (minAmount == maxAmount)
                    {
                        result = string.Format("{0:N0}", minAmount);
                    }

                    else
                    {
                        // Example: min 19 and max 25 give "19~25".
                        result = string.Format("{0:N0}~{1:N0}", minAmount, maxAmount);
                    }
                }

            }
        }

        return result;
    }



    /// <summary>
    /// Label for the Enter button.
    /// </summary>
    string Onxxx_g4_8_1_3_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG4_8__6");
    }


    /// <summary>
    /// Label for the Auto button.
    /// </summary>
    string Onxxx_g4_8_1_3_2_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG4_8__7");
    }




    /// <summary>
    /// Returns an empty list when g4_13 is not open, so callers can use Count without a null check
    /// as long as g4_13 returns a list.
    /// </summary>
    private List<long> GetSelectItemUIDList()
    {
        List<long> List = new List<long>();
        UIManager2 uiManager_CSG4_13 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_13");

        if (uiManager_CSG4_13 != null)
        {
            List = ((CSG4_13)uiManager_CSG4_13).GetSelectItemUIDList();
        }

        return List;
    }


    /// <summary>
    /// For each selected UID with an ItemManagement row, scans columns 1 through
    /// DEF_ITEM_MNG_COLUMN_COUNT and collects both the regular and the special reward TIDs. Values
    /// of 0 or below are skipped, and TIDs already collected are not added again.
    /// </summary>
    private List<long> GetRewardItemTIDList()
    {
        List<long> List = new List<long>();

        if (m_SelectItemUIDList != null)
        {
            long itemManagementTID = 0;
            long itemTID = 0;

            for (int i = 0; i < m_SelectItemUIDList.Count; ++i)
            {
                itemManagementTID = CSItemBasicInfo.Instance.GetItemManagementTID(m_SelectItemUIDList[i]);
                if (itemManagementTID > 0)
                {
                    for (int j = 1; j <= CSReadOnly.DEF_ITEM_MNG_COLUMN_COUNT; ++j)
                    {
                        itemTID = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_DMT_ITEM_" + j, itemManagementTID);

                        // Two selected items sharing a reward TID produce one reward row; their
                        // amounts are merged in SetRewardItemData instead.
                        if (itemTID > 0 && !List.Contains(itemTID))
                        {
                            List.Add(itemTID);
                        }

                        itemTID = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_DMT_SPECIAL_ITEM_" + j, itemManagementTID);

                        if (itemTID > 0 && !List.Contains(itemTID))
                        {
                            List.Add(itemTID);
                        }
                    }
                }
            }
        }

        return List;
    }

    /// <summary>
    /// Rebuilds the special-reward list and the min/max tables from scratch. For each selected
    /// item, reward columns are read from j = 1 until the first ITEM_MNG_DMT_ITEM_ value that is 0
    /// or below.
    /// </summary>
    private void SetRewardItemData()
    {
        if (m_SelectItemUIDList != null)
        {
            // Cleared first so that items which are no longer selected do not keep adding to the
            // totals.
            m_SpecialRewardItemList.Clear();
            m_DicRewardItemMinAmount.Clear();
            m_DicRewardItemMaxAmount.Clear();

            for (int i = 0; i < m_SelectItemUIDList.Count; ++i)
            {
                long itemManagementTID = CSItemBasicInfo.Instance.GetItemManagementTID(m_SelectItemUIDList[i]);

                if (itemManagementTID > 0)
                {
                    // The item's enchant level and the row's REO factor scale the extra amount
                    // added to both bounds.
                    float enchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(m_SelectItemUIDList[i]);
                    float reoFactor = CSVDataParser.Instance.GetfloatData("ItemManagement", "ITEM_MNG_JEWEL_REO_FACTOR", itemManagementTID);

                    for (int j = 1; true; ++j)
                    {
                        long itemTID = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_DMT_ITEM_" + j, itemManagementTID);
                        if (itemTID > 0)
                        {
                            long imm = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_IMP_REQ_AMOUNT_" + j, itemManagementTID);
                            long minAmount = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_DMT_MIN_AMOUNT_" + j, itemManagementTID);
                            // Amount = base + IMP_REQ_AMOUNT × factor^enchantLV, truncated to
                            // long. Example: base 10, IMP 4, factor 1.5, level 2 give 10 + 4 ×
                            // 2.25 = 19.
                            minAmount = (long)(minAmount + imm * Mathf.Pow(reoFactor, enchantLV));

                            // Items that share a reward TID add their amounts together, so the
                            // label shows totals across the whole selection.
                            if (m_DicRewardItemMinAmount.ContainsKey(itemTID))
                            {
                                long totalMinAmount = m_DicRewardItemMinAmount[itemTID] + minAmount;
                                m_DicRewardItemMinAmount[itemTID] = totalMinAmount;
                            }

                            else
                            {
                                m_DicRewardItemMinAmount.Add(itemTID, minAmount);
                            }

                            long maxAmount = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_DMT_MAX_AMOUNT_" + j, itemManagementTID);
                            maxAmount = (long)(maxAmount + imm * Mathf.Pow(reoFactor, enchantLV));


                            if (m_DicRewardItemMaxAmount.ContainsKey(itemTID))
                            {
                                long totalMaxAmount = m_DicRewardItemMaxAmount[itemTID] + maxAmount;
                                m_DicRewardItemMaxAmount[itemTID] = totalMaxAmount;
                            }

                            else
                            {
                                m_DicRewardItemMaxAmount.Add(itemTID, maxAmount);
                            }
                        }

                        else
                        {
                            break;
                        }
                        
                    }

                    

                    // Second pass over the same columns. Where a regular reward exists at column
                    // j, the special item in that column, if positive, is marked as special. The
                    // list is not deduplicated, but it is only used with Contains.
                    for (int j = 1; ; ++j)
                    {
                        long itemTID = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_DMT_ITEM_" + j, itemManagementTID);
                        if (itemTID > 0)
                        {
                            itemTID = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_DMT_SPECIAL_ITEM_" + j, itemManagementTID);

                            if (itemTID > 0)
                            {
                                m_SpecialRewardItemList.Add(itemTID);
                            }
                        }

                        else
                        {
                            break;
                        }

                    }


                }
            }
        }
    }


    /// <summary>
    /// Tooltip press callback: opens the "s4_6" popup for the reward TID; a TID of 0 or below opens
    /// nothing.
    /// </summary>
    public void OnPressSelectUI(GameObject a_GO, long a_ItemTID)
    {
        if (a_ItemTID > 0)
        {
            TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, a_ItemTID);
        }
    }

    /// <summary>
    /// Tooltip release callback: closes "s4_6" only if it is currently open.
    /// </summary>
    void OnReleaseSelectUI(GameObject a_GO, long a_ItemTID)
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6"))
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
        }
    }


    /// <summary>
    /// Sends the whole selected UID list in one request; an empty or null list sends nothing.
    /// </summary>
    public void OnSendPacketConfirm()
    {
        if (m_SelectItemUIDList != null && m_SelectItemUIDList.Count > 0)
        {
            TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_DMT_ITEM_BIN_VAR11(m_SelectItemUIDList);
        }
    }
}

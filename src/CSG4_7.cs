/*
 * Shows the items picked in the g4_1 screen as a sale list, with the summed sell price as a gold
 * reward, and sends the sell request. The selection grid copies g4_1's UID list into
 * m_SelectItemUIDList and lays out a fixed number of slots. The slot handlers and the reward grid
 * read that list, so the reward total follows whatever the selection branch last loaded. Slot
 * clicks and the auto button forward to g4_1, while holding a slot for half a second opens the
 * s1_5 detail window for that item until release.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using LanvoTra;

public class CSG4_7 : UIManager2
{
    /// <summary>
    /// Last builder passed for the selection grid; its par1 values are the item UIDs the click and
    /// grade handlers read back.
    /// </summary>
    private NGUIGridBuilder m_SelectItemGridBuilder;
    /// <summary>
    /// Set only when the total price is positive; the reward icon and label handlers read the price
    /// from its row 0.
    /// </summary>
    private NGUIGridBuilder m_RewardItemGridBuilder;
    /// <summary>
    /// One UID per filled slot, in g4_1's order; index i matches grid key i.
    /// </summary>
    private List<long> m_SelectItemUIDList = new List<long>();
    private List<long> m_RewardItemTIDList = new List<long>();

    public CSG4_7()
    {
    }

    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g4_7_1_1_1_Name", Onxxx_g4_7_1_1_1_Name);
        SpecialControlHandler.Add("g4_7_1_2_1_1_1_0_1_0_BG_Rarity", Onxxx_g4_7_1_2_1_1_1_0_1_0_BG_Rarity);
        SpecialControlHandler.Add("g4_7_1_2_1_1_1_0_1_1_Icon", Onxxx_g4_7_1_2_1_1_1_0_1_1_Icon);
        SpecialControlHandler.Add("g4_7_1_2_1_1_1_0_1_2_Plus", Onxxx_g4_7_1_2_1_1_1_0_1_2_Plus);
        SpecialControlHandler.Add("g4_7_1_2_1_1_1_0_2_Enchant", Onxxx_g4_7_1_2_1_1_1_0_2_Enchant);
        SpecialControlHandler.Add("g4_7_1_2_1_1_1_0_3_0_Grade", Onxxx_g4_7_1_2_1_1_1_0_3_Grade);
        SpecialControlHandler.Add("g4_7_1_2_1_2_Label", Onxxx_g4_7_1_2_1_2_Label);
        
        SpecialControlHandler.Add("g4_7_1_2_2_1_Name", Onxxx_g4_7_1_2_2_1_Name);
        SpecialControlHandler.Add("g4_7_1_2_2_2_1_1_0_BG_Rarity", Onxxx_g4_7_1_2_2_2_1_1_0_BG_Rarity);
        SpecialControlHandler.Add("g4_7_1_2_2_2_1_1_1_Icon", Onxxx_g4_7_1_2_2_2_1_1_1_Icon);
        SpecialControlHandler.Add("g4_7_1_2_2_2_1_1_2_Label", Onxxx_g4_7_1_2_2_2_1_1_2_Label);

        SpecialControlHandler.Add("g4_7_1_3_1_1_Name", Onxxx_g4_7_1_3_1_1_Name);
        SpecialControlHandler.Add("g4_7_1_3_2_0_Name", Onxxx_g4_7_1_3_2_0_Name);

        InitEventButtonAdder();
        InitEventHandler();
    }

    protected void InitEventButtonAdder()
    {
        // The clicked slot GameObject is passed in so the handler can read its key from
        // UIContents.
        EventButtonAdder_ParamGameObject("g4_7_1_2_1_1_1_0_BG", "OnClick_g4_7_1_2_1_1_1_0_BG");
        EventButtonAdder("g4_7_1_3_1_EnterBtn", "OnClick_g4_7_1_3_1_EnterBtn");
        EventButtonAdder("g4_7_1_3_2_AutoBtn", "OnClick_AutoBtn");
    }

    protected void InitEventHandler()
    {
        // Press and release on the same slot background pair up to form the long-press detail
        // popup.
        AddPressEvent("g4_7_1_2_1_1_1_0_BG", "OnPressEvent");
        AddReleaseEvent("g4_7_1_2_1_1_1_0_BG", "OnReleaseEvent");
    }

    /// <summary>
    /// Adds a UIEventTrigger to the named object if it has none, then binds the method named func
    /// on this object to its onPress. The delegate's first parameter is fixed to the object itself,
    /// so the handler receives the pressed slot.
    /// </summary>
    void AddPressEvent(string obj, string func)
    {
        Transform a = null;
        if (GetUIGameObject(obj, out a))
        {
            GameObject go = a.gameObject;
            UIEventTrigger trigger = go.GetComponent<UIEventTrigger>();
            if (trigger == null)
            {
                go.AddComponent<UIEventTrigger>();
            }
            EventDelegate del = new EventDelegate(this, func);
            EventDelegate.Parameter param = new EventDelegate.Parameter();
            param.obj = a.gameObject;
            param.expectedType = typeof(GameObject);
            // The delegate's parameter slot is overwritten with the GameObject so that
            // OnPressEvent(GameObject) gets the slot rather than an empty argument.
            del.parameters[0] = param;
            EventDelegate.Add(a.GetComponent<UIEventTrigger>().onPress, del);
        }
    }

    /// <summary>
    /// Same as AddPressEvent, but binds to onRelease.
    /// </summary>
    void AddReleaseEvent(string obj, string func)
    {
        Transform a = null;
        if (GetUIGameObject(obj, out a))
        {
            GameObject go = a.gameObject;
            UIEventTrigger trigger = go.GetComponent<UIEventTrigger>();
            if (trigger == null)
            {
                go.AddComponent<UIEventTrigger>();
            }
            EventDelegate del = new EventDelegate(this, func);
            EventDelegate.Parameter param = new EventDelegate.Parameter();
            param.obj = a.gameObject;
            param.expectedType = typeof(GameObject);
            del.parameters[0] = param;
            EventDelegate.Add(a.GetComponent<UIEventTrigger>().onRelease, del);
        }
    }

    void OnPressEvent(GameObject go)
    {
        // Started by name so that the StopCoroutine call with the same name on release can cancel
        // it.
        StartCoroutine("ButtonLongPress", go);
    }

    void OnReleaseEvent(GameObject go)
    {
        // Stopping the coroutine before the 0.5 second wait ends means a short tap never opens
        // s1_5; the delete closes the popup whether it opened or not.
        StopCoroutine("ButtonLongPress");
        TSingleton<UIPrefabManager>.Instance.UIDelete("s1_5");
    }

    /// <summary>
    /// Waits 0.5 seconds, then opens the s1_5 detail window for the held slot's item, provided that
    /// slot index holds a positive UID.
    /// </summary>
    IEnumerator ButtonLongPress(GameObject go)
    {
        if (go == null)
        {
            yield break;
        }

        yield return new WaitForSeconds(0.5f);
        
        UIContents contents = go.GetComponent<UIContents>();
        long a_KeyValue     = contents.GetKeyValue();        
        // The key is a 0-based slot index; empty slots past the list end or with UID 0 open
        // nothing.
        if (m_SelectItemUIDList != null && m_SelectItemUIDList.Count > a_KeyValue && m_SelectItemUIDList[(int)a_KeyValue] > 0)
        {
            long itemUID            = m_SelectItemUIDList[(int)a_KeyValue];
            UIManager2 mgr          = TSingleton<UIPrefabManager>.Instance.UIValOpen("s1_5", 0, itemUID, false);
            Transform traForm       = null;
            if (mgr.GetUIGameObject("s1_5_1_Window", out traForm))
            {
                // Shifts the detail window 180 units right of its default local position.
                traForm.localPosition = new Vector3(180, 0, 0);
            }
        }

        Debug.Log("ButtonLongPress");

        yield return null;
    }

    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        // Drops this window's name from the prefab manager's UI stack before the base message
        // handling.
        TSingleton<UIPrefabManager>.Instance.RemoveUIStack(name);
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }

    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long keyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, keyValue);
        if (a_GO.name == "g4_7_1_2_1_1_Grid")
        {
            // The previous builder's rows are reset before the new builder is adopted, so a
            // rebuild does not leave stale rows behind.
            if (m_SelectItemGridBuilder != null)
            {
                m_SelectItemGridBuilder.InitDataWithoutDelete(this);
            }
            m_SelectItemGridBuilder = a_GridBuilder;

            // The grid always has the maximum slot count. For example, with a maximum of 10 and 3
            // selected items, keys 0 to 9 are created, and only keys 0 to 2 carry a UID in par1.
            long max_count               = CSReadOnly.DEF_ITEM_MULTIPLE_COUNT_MAX;
            // Reloaded on each selection-grid build; the reward branch and all slot handlers use
            // this copy.
            m_SelectItemUIDList          = GetSelectItemUIDList();
            for (int i = 0; i < max_count; i++)
            {
                SortingData2 SortData   = new SortingData2();
                SortData.KeyValue       = (long)i;

                if (m_SelectItemUIDList != null && i < m_SelectItemUIDList.Count)
                {
                    SortData.par1       = m_SelectItemUIDList[i];
                }
                
                m_SelectItemGridBuilder.AddData(i, SortData);
            }
            m_SelectItemGridBuilder.AddMakeTable(this, false);
        }
        else if (a_GO.name == "g4_7_1_2_2_2_1_Grid")
        {
            if (m_RewardItemGridBuilder != null)
            {
                m_RewardItemGridBuilder.InitDataWithoutDelete(this);
            }
            
            // A positive total creates a single row keyed 0 whose par1 is the total price;
            // otherwise any existing reward rows are destroyed.
            if (GetItemSellPrice(m_SelectItemUIDList) > 0)
            {
                m_RewardItemGridBuilder      = a_GridBuilder;
                SortingData2 SortData       = new SortingData2();
                SortData.KeyValue           = 0;
                SortData.par1               = GetItemSellPrice(m_SelectItemUIDList);

                m_RewardItemGridBuilder.AddData(0, SortData);
                m_RewardItemGridBuilder.AddMakeTable(this, false);
            }
            else
            {
                if (m_RewardItemGridBuilder != null)
                {
                    m_RewardItemGridBuilder.ClearAndDestroy(this);
                }
            }
        }
    }

    void OnClick_g4_7_1_2_1_1_1_0_BG(GameObject a_GO)
    {
        UIContents contents = a_GO.GetComponent<UIContents>();
        if (contents != null)
        {
            long keyValue   = contents.GetKeyValue();
            // Reads the UID from the grid row data rather than the list; an empty slot gives no
            // positive UID and is ignored.
            long itemUID    = m_SelectItemGridBuilder.GetSortData_Par1((int)keyValue);
            if (itemUID > 0)
            {
                CSG4_1 ui   = (CSG4_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_1");
                if (ui != null)
                {
                    // Hands the clicked item's UID back to the g4_1 screen, which owns the
                    // selection.
                    ui.OnUpdateSelectUI(itemUID);
                }
            }
        }
    }

    void OnClick_g4_7_1_3_1_EnterBtn()
    {
        // If g4_1 reports that any selected item needs confirmation, the g4_12 window opens
        // instead of sending at once.
        bool isOpenConfirmDialog        = false;
        CSG4_1 g4_1                     = (CSG4_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_1");
        if (g4_1 != null && m_SelectItemUIDList != null)
        {
            for (int i = 0; i < m_SelectItemUIDList.Count; ++i)
            {
                if (g4_1.IsOpenConfirmUI(m_SelectItemUIDList[i]))
                {
                    isOpenConfirmDialog = true;
                    break;
                }
            }
        }

        if (isOpenConfirmDialog)
        {
            TSingleton<UIPrefabManager>.Instance.UIOpen("g4_12", true, false);
        }
        else
        {
            OnSendPacketConfirm();
        }
    }

    void OnClick_AutoBtn()
    {
        CSG4_1 ui   = (CSG4_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_1");
        if (ui != null)
        {
            ui.OnUpdateAutoSelect();
        }
    }

    private string Onxxx_g4_7_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG4_7__1");
    }

    private string Onxxx_g4_7_1_2_1_1_1_0_1_0_BG_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string text = string.Empty;
        // The bounds check keeps key values past the list end, which are empty slots, from
        // indexing the list.
        if (m_SelectItemUIDList != null && m_SelectItemUIDList.Count > keyValue && m_SelectItemUIDList[(int)keyValue] > 0)
        {
            text = CSItemBasicInfo.Instance.GetItemGradeBGNameUID(m_SelectItemUIDList[(int)keyValue]);
        }
        return text;
    }

    private string Onxxx_g4_7_1_2_1_1_1_0_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string text = string.Empty;
        if (m_SelectItemUIDList != null && m_SelectItemUIDList.Count > keyValue && m_SelectItemUIDList[(int)keyValue] > 0)
        {
            text = CSItemBasicInfo.Instance.GetItemIconName(m_SelectItemUIDList[(int)keyValue]);
        }
        return text;
    }

    /// <summary>
    /// Hides the plus sprite on filled slots and shows it on empty ones; the work is a side effect,
    /// so the result type is None and the string is empty.
    /// </summary>
    private string Onxxx_g4_7_1_2_1_1_1_0_1_2_Plus(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string text         = string.Empty;

        bool isEnable = true;
        if (m_SelectItemUIDList != null && m_SelectItemUIDList.Count > keyValue && m_SelectItemUIDList[(int)keyValue] > 0)
        {
            isEnable = false;
        }

        UISprite a_Plus = cgo.GetComponent<UISprite>();
        if (a_Plus)
        {
            a_Plus.enabled = isEnable;
        }
        return text;
    }

    string Onxxx_g4_7_1_2_1_1_1_0_2_Enchant(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType          = ScriptNameType.StringName;
        string text         = string.Empty;
        if (m_SelectItemUIDList.Count > keyValue && m_SelectItemUIDList[(int)keyValue] > 0)
        {
            long enchantValue   = CSItemBasicInfo.Instance.GetItemCurEnchantLV(m_SelectItemUIDList[(int)keyValue]);
            if (enchantValue > 0)
            {
                // Produces " +N" for enchant level N above 0, so unenchanted items show nothing.
                text = text + " " + "+" + enchantValue.ToString();
            }
        }
        return text;
    }

    /// <summary>
    /// Hides every grade sprite under the slot, including inactive ones, then shows the first
    /// CurGrade of them. Of those, the first Awakening use sprite DEF_NAME_UI_1309 and the rest use
    /// DEF_NAME_UI_1308. For example, grade 5 with awakening 2 gives indices 0 and 1 as 1309 and
    /// indices 2 to 4 as 1308.
    /// </summary>
    string Onxxx_g4_7_1_2_1_1_1_0_3_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType                = ScriptNameType.None;

        if (a_GO.activeInHierarchy == true)
        {
            UISprite[] a_GradeSpriteList     = a_GO.GetComponentsInChildren<UISprite>(true);
            if (a_GradeSpriteList != null)
            {
                for (int i = 0; i < a_GradeSpriteList.Length; i++)
                {
                    a_GradeSpriteList[i].gameObject.SetActive(false);
                }

                if (m_SelectItemGridBuilder != null)
                {
                    long a_ItemUID = m_SelectItemGridBuilder.GetSortData_Par1((int)a_KeyValue);
                    if (a_ItemUID > 0)
                    {
                        UIGrid grid = a_GO.GetComponent<UIGrid>();
                        if (grid != null)
                        {
                            long a_CurGrade         = CSItemBasicInfo.Instance.GetItemCurrGrade(a_ItemUID);
                            long a_Awakening        = CSItemBasicInfo.Instance.GetItemAwakening(a_ItemUID);
                            for (int i = 0; i < a_CurGrade; i++)
                            {
                                a_GradeSpriteList[i].gameObject.SetActive(true);
                                if (a_Awakening > i)
                                {
                                    TSingleton<CSUtilManager>.Instance.SetUISprite(a_GradeSpriteList[i].gameObject, CSReadOnly.DEF_NAME_UI_1309);
                                }
                                else
                                {
                                    TSingleton<CSUtilManager>.Instance.SetUISprite(a_GradeSpriteList[i].gameObject, CSReadOnly.DEF_NAME_UI_1308);
                                }
                            }

                            // The UIGrid lays out again so only the shown sprites are spaced.
                            grid.repositionNow = true;
                        }
                    }
                }
            }
        }

        return string.Empty;
    }

    private string Onxxx_g4_7_1_2_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string text         = string.Empty;

        // Picks one of three texts: the list is full, partly filled, or empty.
        if (m_SelectItemUIDList.Count >= CSReadOnly.DEF_ITEM_MULTIPLE_COUNT_MAX)
        {
            text = CSUtils.GetLocalString("CSG4_7__2");
        }
        else if (m_SelectItemUIDList.Count > 0)
        {
            text = CSUtils.GetLocalString("CSG4_7__3");
        }
        else
        {
            text = CSUtils.GetLocalString("CSG4_7__4");
        }
        return text;
    }

    private string Onxxx_g4_7_1_2_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG4_7__5");
    }

    private string Onxxx_g4_7_1_2_2_2_1_1_0_BG_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType          = ScriptNameType.ImageName;
        string text         = string.Empty;
        return text;
    }

    private string Onxxx_g4_7_1_2_2_2_1_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType          = ScriptNameType.ImageName;
        string text         = string.Empty;

        if (m_RewardItemGridBuilder != null)
        {
            // par1 of the single reward row holds the total sell price, so a positive value means
            // there is gold to show.
            long sitd           = m_RewardItemGridBuilder.GetSortData_Par1((int)keyValue);
            if (sitd > 0)
            {
                text            = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(LanvoTra.MoneyType.GOLD);
            }
        }
        return text;
    }

    private string Onxxx_g4_7_1_2_2_2_1_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType          = ScriptNameType.StringName;
        string text         = string.Empty;

        if (m_RewardItemGridBuilder != null)
        {
            long sitd           = m_RewardItemGridBuilder.GetSortData_Par1((int)keyValue);
            if (sitd > 0)
            {
                // The total is shown with group separators, for example 12500 as "12,500" under an
                // English culture.
                text            = string.Format("{0:N0}", sitd);
            }
        }
        return text;
    }

    private string Onxxx_g4_7_1_3_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG4_7__6");
    }

    private string Onxxx_g4_7_1_3_2_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG4_7__7");
    }

    /// <summary>
    /// Returns g4_1's selected UID list, or a new empty list when g4_1 is not open, so callers
    /// never get null from this method.
    /// </summary>
    List<long> GetSelectItemUIDList()
    {
        List<long> uidList  = new List<long>();
        CSG4_1 ui           = (CSG4_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_1");
        if (ui != null)
        {
            uidList         = ui.GetSelectItemUIDList();
        }
        return uidList;
    }

    /// <summary>
    /// Yields a single 0 entry when the selection sells for more than 0, and an empty list
    /// otherwise.
    /// </summary>
    List<long> GetRewardItemTIDList()
    {
        List<long> tidList = new List<long>();
        
        if (m_SelectItemUIDList != null)
        {
            if (GetItemSellPrice(m_SelectItemUIDList) > 0)
            {
                tidList.Add(0);
            }
        }
        return tidList;
    }

    /// <summary>
    /// Sums ITEM_MNG_SELL_PRICE from the ItemManagement table over each item's management TID,
    /// skipping items without one; for example, prices 300 and 450 give 750, and a null or empty
    /// list gives 0.
    /// </summary>
    long GetItemSellPrice(List<long> itemUIDList)
    {
        long totalPrice = 0;
        if (itemUIDList != null)
        {
            for (int i = 0; i < itemUIDList.Count; ++i)
            {
                long empid  = CSItemBasicInfo.Instance.GetItemManagementTID(itemUIDList[i]);
                if (empid > 0)
                {
                    totalPrice += CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_SELL_PRICE", empid);
                }
            }
        }
        return totalPrice;
    }

    /// <summary>
    /// Sends the sell request for the whole selection at once, and only when at least one item is
    /// selected; public so it can be invoked from outside this class.
    /// </summary>
    public void OnSendPacketConfirm()
    {
        if (m_SelectItemUIDList != null && m_SelectItemUIDList.Count > 0)
        {
            TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_SELL_ITEM_BIN_VAR11(m_SelectItemUIDList);
        }
    }
}

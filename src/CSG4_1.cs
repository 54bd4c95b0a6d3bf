using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//
// 인벤토리창
//
public class CSG4_1 : CSHUDController
{
    /// <summary>
    /// Grid builder used by the toggle-based selection helpers (ToggleEventHandlerOnlyGrid,
    /// OnUpdateSelectItem, OnResetSelectItem, OnUpdateGridDataItem and others) to map cell keys to
    /// objects and UIDs to keys; Reset sets it back to null.
    /// </summary>
    NGUIGridBuilder m_EquipGridBuilder = null;
    /// <summary>
    /// The reusable grid that actually shows the items; UpdateItemList and UpdateItemListAsync
    /// store it here, and every per-cell handler skips its item lookup while it is null, leaving
    /// its default result.
    /// </summary>
    UIReuseGrid m_ItemGrid;
    /// <summary>
    /// True in sell and analyze modes (set by OnUpdateContentsData); SetItemIconState then adds or
    /// removes UIDs in the selection lists instead of replacing the single selection, and the BG/FG
    /// cell handlers stop highlighting a single item.
    /// </summary>
    bool m_IsMultipleSelect = false; // 다중선택여부
    /// <summary>
    /// Toggle switched back on by ToggleEventHandlerOnlyGrid when an empty cell is toggled; Reset
    /// clears it to null.
    /// </summary>
    UIToggle m_SelectToggle = null;
    /// <summary>
    /// When true the grid shows the list from GetCMDAllEquipItemUIDList with exactly one cell per
    /// item; when false it shows GetListEquipItemUID padded with empty cells up to the slot value.
    /// </summary>
    bool m_IsEquipItemState = false; // 장착아이템상태
    /// <summary>
    /// Current mode; nearly every refresh branches on it, so it has to be set (preferably through
    /// SetInventoryType) before the grid or the contents are rebuilt.
    /// </summary>
    CSEnum.INVENTORY.WINDOW_TYPE m_InventoryType = CSEnum.INVENTORY.WINDOW_TYPE.EQUIP;
    /// <summary>
    /// Multi-select state filled by SetItemIconState, which adds or removes a UID and its cell key
    /// as a pair; GetSelectItemUIDList hands out the UID list itself to other code.
    /// </summary>
    List<long> m_SelectItemUIDList = new List<long>(); // 선택아이템리스트
    List<long> m_SelectItemKEYList = new List<long>();
    /// <summary>
    /// Single selection; DEF_INIT_VALUE for the UID and DEF_BASE_VALUE for the key mean nothing is
    /// selected, and the class tests a real selection with "&gt; DEF_INIT_VALUE" for the UID and
    /// "&gt; DEF_BASE_VALUE" for the key.
    /// </summary>
    long m_SelectItemUID = CSReadOnly.DEF_INIT_VALUE; // 선택아이템
    long m_SelectItemKEY = CSReadOnly.DEF_BASE_VALUE;
    /// <summary>
    /// Written only by SetInventoryType: NONE for every mode except reinforce, promotion, remodel
    /// and enchant, which each get the matching subtype. The Equip tab handler reads it to decide
    /// whether to reopen equip mode.
    /// </summary>
    CSEnum.INVENTORY.EQUIP_SUBTYPE m_InvenSubType = CSEnum.INVENTORY.EQUIP_SUBTYPE.NONE;
    /// <summary>
    /// Active sort key and direction read by GetItemList on every rebuild; OnUpdateSortUI
    /// overwrites them with GRADE reversed in sell, analyze and material modes.
    /// </summary>
    CSEnum.INVENTORY.SORT_TYPE m_SortType = CSEnum.INVENTORY.SORT_TYPE.GRADE;
    bool m_Reverse = false; // 정렬기준
    /// <summary>
    /// Backup of the equip-mode sort, written while the mode is EQUIP (by OnUpdateSortUI,
    /// SetSortType and SetSortReverse) and restored by OnResetSortUI when the Equip tab is turned
    /// back on.
    /// </summary>
    CSEnum.INVENTORY.SORT_TYPE m_SaveSortType = CSEnum.INVENTORY.SORT_TYPE.GRADE;
    bool m_SaveReverse = false; // 정렬기준
    /// <summary>
    /// False until the first OnUpdateContentsUI, which then sets the title, the top HUD and the
    /// background music once and flips this to true; Reset puts it back to false.
    /// </summary>
    bool m_IsInit = false;

    //--------------------------------------------------------------------------------------------
    // 소멸자
    protected override void OnDestroy()
    {
        Release();
    }

    //--------------------------------------------------------------------------------------------
    // 창닫기
    public override void OnBackButton()
    {
        // 상세정보에서 닫힌 경우
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_7") == true)
        {
            // When the detail window g3_7 is open with a positive SelectUID, the g3_1 window, if
            // active, is reset, switched to its INFO view and given that UID through
            // OnUpdateSelectUI before the inventory goes away.
            long uid = ((CSG3_7)TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7")).SelectUID;
            if (uid > 0)
            {
                bool isActive = TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1");
                if (isActive == true)
                {
                    UIManager2 objUI = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
                    if (objUI != null)
                    {
                        ((CSG3_1)objUI).OnResetSelectData();
                        ((CSG3_1)objUI).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.INFO);
                        ((CSG3_1)objUI).OnUpdateSelectUI(uid);
                    }
                }
            }
        }

        // Teardown order: sub-windows g4_13 to g4_19 are deleted first, then OnDeleteContentsUI
        // removes every content window, then this window itself by its own name and its alarms;
        // finally OnPlaySoundPrevBG runs, since OnUpdateContentsUI changed the background music on
        // first open.
        TSingleton<UIPrefabManager>.Instance.UIDelete("g4_13");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g4_14");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g4_15");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g4_16");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g4_17");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g4_19");
        OnDeleteContentsUI();
        TSingleton<UIPrefabManager>.Instance.UIDelete(name);
        TSingleton<CSAlarmManager>.Instance.OnRemoveAlarms(name);
        TSingleton<CSSoundManager>.Instance.OnPlaySoundPrevBG();
    }

    //--------------------------------------------------------------------------------------------
    // 초기화
    public override void Reset()
    {
        // Returns the window to its just-created state: sub-windows are deleted but the content
        // windows only closed, the grid cells are cleared with ClearItem(true) and the grid
        // reference dropped, and every mode, selection and sort field goes back to its initial
        // value. Because m_IsInit is cleared too, the next OnUpdateContentsUI sets the title, HUD
        // and music again.
        TSingleton<UIPrefabManager>.Instance.UIDelete("g4_13");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g4_14");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g4_15");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g4_16");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g4_17");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g4_19");
        OnCloseContentsUI();

        m_SelectItemUIDList.Clear();
        m_SelectItemKEYList.Clear();
        m_SelectItemUID = CSReadOnly.DEF_INIT_VALUE;
        m_SelectItemKEY = CSReadOnly.DEF_BASE_VALUE;
        m_EquipGridBuilder = null;
        if (m_ItemGrid != null)
        {
            m_ItemGrid.ClearItem(true);
            m_ItemGrid = null;
        }
        m_IsMultipleSelect = false;
        m_SelectToggle = null;
        m_IsEquipItemState = false;
        m_InventoryType = CSEnum.INVENTORY.WINDOW_TYPE.EQUIP;
        m_SortType = CSEnum.INVENTORY.SORT_TYPE.GRADE;
        m_Reverse = false;
        m_SaveSortType = CSEnum.INVENTORY.SORT_TYPE.GRADE;
        m_SaveReverse = false;
        m_IsInit = false;

        TSingleton<CSAlarmManager>.Instance.OnRemoveAlarms(name);
    }

    //---------------------------------------------------------------------------------------------------
    protected override void InitUIManager()
    {
        // Base setup runs first. The table below maps widget names to the Onxxx methods that the
        // UI framework calls to fill each widget; each returns a string and sets resultType to say
        // whether that string is an image name, a text string, or nothing to apply.
        base.InitUIManager();

        SpecialControlHandler.Add("g4_1_1_2_1_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g4_1_1_2_1_1_Icon));
        SpecialControlHandler.Add("g4_1_1_2_1_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g4_1_1_2_1_2_Label));
        SpecialControlHandler.Add("g4_1_1_2_2_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g4_1_1_2_2_1_Icon));
        SpecialControlHandler.Add("g4_1_1_2_2_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g4_1_1_2_2_2_Label));
        SpecialControlHandler.Add("g4_1_1_2_3_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g4_1_1_2_3_1_Icon));
        SpecialControlHandler.Add("g4_1_1_2_3_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g4_1_1_2_3_2_Label));
        SpecialControlHandler.Add("g4_1_1_6_Title", new UIManager2.ProcessSpecialControlFn(Onxxx_g4_1_1_6_Title));
        SpecialControlHandler.Add("g4_1_1_5_MessageBtn", new UIManager2.ProcessSpecialControlFn(Onxxx_OnRegisterAlarm));
        SpecialControlHandler.Add("g4_1_2_1_1_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g4_1_2_1_1_1_Name));
        SpecialControlHandler.Add("g4_1_2_1_2_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g4_1_2_1_2_1_Name));
        SpecialControlHandler.Add("g4_1_2_1_3_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g4_1_2_1_3_1_Name));
        SpecialControlHandler.Add("g4_1_2_1_4_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g4_1_2_1_4_1_Name));
        SpecialControlHandler.Add("g4_1_2_1_5_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g4_1_2_1_5_1_Name));
        SpecialControlHandler.Add("g4_1_2_1_6_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g4_1_2_1_6_1_Name));
        SpecialControlHandler.Add("g4_1_2_1_1_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g4_1_2_1_1_2_Icon));
        SpecialControlHandler.Add("g4_1_2_1_2_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g4_1_2_1_2_2_Icon));
        SpecialControlHandler.Add("g4_1_2_1_3_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g4_1_2_1_3_2_Icon));
        SpecialControlHandler.Add("g4_1_2_1_4_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g4_1_2_1_4_2_Icon));
        SpecialControlHandler.Add("g4_1_2_1_5_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g4_1_2_1_5_2_Icon));
        SpecialControlHandler.Add("g4_1_2_1_6_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g4_1_2_1_6_2_Icon));
        // The g4_1_3_1_1_1 entries are the per-cell widgets of the item grid; their handlers
        // receive the cell index as keyValue and read that cell's data from m_ItemGrid.
        SpecialControlHandler.Add("g4_1_3_1_1_1_0_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_g4_1_3_1_1_1_0_BG));
        SpecialControlHandler.Add("g4_1_3_1_1_1_0_FG", new UIManager2.ProcessSpecialControlFn(Onxxx_g4_1_3_1_1_1_0_FG));
        SpecialControlHandler.Add("g4_1_3_1_1_1_1_0_BG_Rarity", new UIManager2.ProcessSpecialControlFn(Onxxx_g4_1_3_1_1_1_1_0_BG_Rarity));
        SpecialControlHandler.Add("g4_1_3_1_1_1_1_0_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_g4_1_3_1_1_1_1_0_BG));
        SpecialControlHandler.Add("g4_1_3_1_1_1_1_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g4_1_3_1_1_1_1_1_Icon));
        SpecialControlHandler.Add("g4_1_3_1_1_1_2_Enchant", new UIManager2.ProcessSpecialControlFn(Onxxx_g4_1_3_1_1_1_2_Enchant));
        // Lookup is by this widget string, which ends in _3_0_Grade, while the handler is the
        // _3_Grade method; renaming either side means changing the key here.
        SpecialControlHandler.Add("g4_1_3_1_1_1_3_0_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_g4_1_3_1_1_1_3_Grade));
        SpecialControlHandler.Add("g4_1_3_1_1_1_4_Check", new UIManager2.ProcessSpecialControlFn(Onxxx_g4_1_3_1_1_1_4_Check));
        SpecialControlHandler.Add("g4_1_3_1_1_1_5_New", new UIManager2.ProcessSpecialControlFn(Onxxx_g4_1_3_1_1_1_5_New));
        SpecialControlHandler.Add("g4_1_3_1_1_1_6_Equip", new UIManager2.ProcessSpecialControlFn(Onxxx_g4_1_3_1_1_1_6_Equip));
        SpecialControlHandler.Add("g4_1_3_1_1_1_7_Mask", new UIManager2.ProcessSpecialControlFn(Onxxx_g4_1_3_1_1_1_7_Mask));
        SpecialControlHandler.Add("g4_1_3_2_CountUI", new UIManager2.ProcessSpecialControlFn(Onxxx_g4_1_3_2_CountUI));
        SpecialControlHandler.Add("g4_1_3_2_2_Value", new UIManager2.ProcessSpecialControlFn(Onxxx_g4_1_3_2_2_Value));
        SpecialControlHandler.Add("g4_1_3_3_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g4_1_3_3_1_Name));
        SpecialControlHandler.Add("g4_1_3_4_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g4_1_3_4_2_Label));

        // Event wiring follows the handler table. AddPressEvent and AddReleaseEvent bind nothing
        // when GetUIGameObject cannot find the cell background, so the long press only works if
        // that object exists when this runs.
        InitEventButtonAdder();
        InitEventToggleAdder();
        InitEventHandler();
    }

    //---------------------------------------------------------------------------------------------------
    // 버튼 이벤트 추가
    protected void InitEventButtonAdder()
    {
        // Each button is bound by handler name; the three currency plus buttons share
        // OnClickMoneyPlus and differ only in the int parameter passed along with them.
        EventButtonAdder("g4_1_1_1_BackBtn", "OnBackButton");
        EventButtonAdder("g4_1_1_2_1_3_Btn", "OnClickMoneyPlus", 100);
        EventButtonAdder("g4_1_1_2_2_3_Btn", "OnClickMoneyPlus", 20);
        EventButtonAdder("g4_1_1_2_3_3_Btn", "OnClickMoneyPlus", 40);
        EventButtonAdder("g4_1_1_3_ChatBtn", "OnClickChatting");
        EventButtonAdder("g4_1_1_4_OptionBtn", "OnClickOption");
        EventButtonAdder("g4_1_1_5_MessageBtn", "OnClickMail");
        // The cell background passes the clicked cell object itself, so OnClickItem can read the
        // key and UID from its UIContents.
        EventButtonAdder_ParamGameObject("g4_1_3_1_1_1_0_BG", "OnClickItem");
        EventButtonAdder("g4_1_3_2_3_PlusBtn", "OnClick_g4_1_3_2_3_PlusBtn"); // 아이템슬롯추가
        EventButtonAdder("g4_1_3_3_2_Order", "OnClick_g4_1_3_3_SortBtn"); // 정렬순서
        EventButtonAdder("g4_1_3_3_0_BG", "OnClick_SortTypeBtn"); // 정렬기준
    }

    //---------------------------------------------------------------------------------------------------
    // 토글 이벤트 추가
    protected void InitEventToggleAdder()
    {
        // All six tab toggles route to one handler and pass their WINDOW_TYPE as an int, which
        // OnChange_g4_1_2_1_StateToggle casts back; reinforce, promotion, remodel and enchant have
        // no tab of their own and show the Equip tab instead.
        EventToggleAdder("g4_1_2_1_1_Equip", "OnChange_g4_1_2_1_StateToggle", (int)CSEnum.INVENTORY.WINDOW_TYPE.EQUIP);
        EventToggleAdder("g4_1_2_1_2_Sell", "OnChange_g4_1_2_1_StateToggle", (int)CSEnum.INVENTORY.WINDOW_TYPE.SELL);
        EventToggleAdder("g4_1_2_1_3_Analyze", "OnChange_g4_1_2_1_StateToggle", (int)CSEnum.INVENTORY.WINDOW_TYPE.ANALYZE);
        EventToggleAdder("g4_1_2_1_4_Material", "OnChange_g4_1_2_1_StateToggle", (int)CSEnum.INVENTORY.WINDOW_TYPE.MATERIAL);
        EventToggleAdder("g4_1_2_1_5_Jewel", "OnChange_g4_1_2_1_StateToggle", (int)CSEnum.INVENTORY.WINDOW_TYPE.JEWEL);
        EventToggleAdder("g4_1_2_1_6_JewelDecomp", "OnChange_g4_1_2_1_StateToggle", (int)CSEnum.INVENTORY.WINDOW_TYPE.JEWEL_DECOMP);

        // The equipped-items switch; its handler reloads the grid from a different item list.
        EventToggleAdder("g4_1_3_4_1_StateToggle", "OnChange_g4_1_3_4_1_StateToggle");
    }

    //---------------------------------------------------------------------------------------------------
    // 이벤트 핸들러초기화
    protected void InitEventHandler()
    {
        // Press and release on the same cell background drive the long-press info popup: press
        // starts ButtonLongPress, release stops it and removes the popup.
        AddPressEvent("g4_1_3_1_1_1_0_BG", "OnPressItem");
        AddReleaseEvent("g4_1_3_1_1_1_0_BG", "OnReleaseItem");
    }

    //---------------------------------------------------------------------------------------------------
    // @이벤트 핸들러초기화
    private void AddPressEvent(string obj, string func)
    {
        Transform trans;
        // Adds a UIEventTrigger if the object lacks one, then binds the named method of this class
        // to its onPress list with the object itself as the single GameObject argument; if the
        // object is not found nothing is bound.
        if (GetUIGameObject(obj, out trans))
        {
            GameObject evtObject = trans.gameObject;
            UIEventTrigger evtTrigger = evtObject.GetComponent<UIEventTrigger>();
            if (evtTrigger == null)
            {
                evtObject.AddComponent<UIEventTrigger>();
            }

            // The delegate is resolved from the method name string, so the target must keep that
            // exact name and a single GameObject parameter for parameter 0 to be filled with the
            // cell object.
            EventDelegate evdel = new EventDelegate(this, func);
            EventDelegate.Parameter evparam = new EventDelegate.Parameter();
            evparam.obj = trans.gameObject;
            evparam.expectedType = typeof(GameObject);
            evdel.parameters[0] = evparam;

            // GetComponent is called again here so that a trigger added a few lines above is the
            // one that receives the delegate.
            EventDelegate.Add(trans.GetComponent<UIEventTrigger>().onPress, evdel);
        }
    }

    //---------------------------------------------------------------------------------------------------
    // @이벤트 핸들러초기화
    private void AddReleaseEvent(string obj, string func)
    {
        Transform trans;
        // Same steps as AddPressEvent, bound to the onRelease list instead.
        if (GetUIGameObject(obj, out trans))
        {
            GameObject evtObject = trans.gameObject;
            UIEventTrigger evtTrigger = evtObject.GetComponent<UIEventTrigger>();
            if (evtTrigger == null)
            {
                evtObject.AddComponent<UIEventTrigger>();
            }

            EventDelegate evdel = new EventDelegate(this, func);
            EventDelegate.Parameter evparam = new EventDelegate.Parameter();
            evparam.obj = trans.gameObject;
            evparam.expectedType = typeof(GameObject);
            evdel.parameters[0] = evparam;

            EventDelegate.Add(trans.GetComponent<UIEventTrigger>().onRelease, evdel);
        }
    }

    void OnPressItem(GameObject go)
    {
        // The long press only does anything in sell and analyze modes; in every other mode
        // pressing a cell leaves the normal click as the only response.
        if (m_InventoryType != CSEnum.INVENTORY.WINDOW_TYPE.SELL && m_InventoryType != CSEnum.INVENTORY.WINDOW_TYPE.ANALYZE)
            return;

        // The press position is kept so Update can close the popup once the pointer moves more
        // than 20 units away from it.
        currentTouchPos = Input.mousePosition;
        // Started by name because StopCoroutine with a string only stops coroutines started with
        // the string overload, and OnReleaseItem stops it that way.
        StartCoroutine("ButtonLongPress", go);
    }

    void OnReleaseItem(GameObject go)
    {
        // Update calls this with null, so the argument is not read. Releasing before 0.5 seconds
        // stops the coroutine before the popup opens; s1_5 is deleted whether or not it had
        // opened.
        StopCoroutine("ButtonLongPress");
        TSingleton<UIPrefabManager>.Instance.UIDelete("s1_5");
        isOpenItemInfo = false;
    }

    IEnumerator ButtonLongPress(GameObject go)
    {
        // After 0.5 seconds of held press, opens the s1_5 popup for the cell's UID (parameter 0)
        // and moves its window to local x = -70 so it sits to the left.
        if (go == null)
            yield break;

        yield return new WaitForSeconds(0.5f);

        UIContents contents = go.GetComponent<UIContents>();
        long uid = contents.GetParam(0);

        var manager = TSingleton<UIPrefabManager>.Instance.UIValOpen("s1_5", 0L, uid, false);

        Transform window = null;
        if(manager.GetUIGameObject("s1_5_1_Window", out window))
        {
            window.localPosition = new Vector3(-70, 0, 0);
        }

        Debug.Log("ButtonLongPress");
        // Marks the popup as open so Update knows to close it when the pointer drags away.
        isOpenItemInfo = true;
        yield return null;
    }

    //---------------------------------------------------------------------------------------------------
    public CSEnum.INVENTORY.WINDOW_TYPE InventoryType
    {
        // Plain access to the mode; unlike SetInventoryType, the setter does not update
        // m_InvenSubType.
        get { return m_InventoryType; }
        set { m_InventoryType = value; }
    }

    //---------------------------------------------------------------------------------------------------
    // 토글이벤트핸들러
    protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
    {
        // Handles toggles on cells made by m_EquipGridBuilder: when a toggle turns on, its
        // UIContents key is mapped to a UID through GetSortData_Par1, and a real item has its new
        // mark cleared, becomes the selection and refreshes the side window.
        base.ToggleEventHandlerOnlyGrid(a_Param, a_GO);
        if (a_GO != null)
        {
            UIToggle toggle = a_GO.GetComponent<UIToggle>();
            if (toggle != null)
            {
                if (toggle.value == true && m_EquipGridBuilder != null)
                {
                    // 설정
                    long key = a_GO.GetComponent<UIContents>().GetKeyValue();
                    long uid = m_EquipGridBuilder.GetSortData_Par1((int)key);

                    // A UID not above 0 is an empty slot; then m_SelectToggle is turned back on
                    // and this toggle off, so the selection does not move onto the empty cell.
                    if (uid > 0)
                    {
                        OnUpdateNewIcon(a_GO);
                        SetItemIconState(key, uid, toggle);

                        // 컨텐츠
                        OnUpdateContentsUI();
                    }
                    else
                    {
                        // 적용
                        TSingleton<CSUtilManager>.Instance.ToggleOn(m_SelectToggle);
                        TSingleton<CSUtilManager>.Instance.ToggleOff(toggle);
                    }
                }
            }
        }
    }

    //---------------------------------------------------------------
    public void UpdateItemList()
    {
        // Rebuilds the item grid synchronously: the grid is initialised once with a factory that
        // clones its prefab at the prefab's scale, emptied, then given one data entry per slot,
        // keyed by slot index, with the sorted item UID in parameter 0.
        GameObject obj = GetGameObject("g4_1_3_1_1_Grid");

        if (obj == null)
        {
            return;
        }

        UIReuseGrid grid = obj.GetComponent<UIReuseGrid>();

        if (grid == null)
        {
            return;
        }

        m_ItemGrid = grid;
        if (!grid.IsInit())
        {
            grid.InitData(() =>
            {
                GameObject item = UnityEngine.Object.Instantiate(grid.m_ScrollViewPrefab) as GameObject;
                item.transform.localScale = grid.m_ScrollViewPrefab.transform.localScale;

                return item;
            });
        }

        grid.ClearItem();

        // 아이템슬롯세팅
        List<long> itemUIDList = GetItemList();
        // Cell count: in equipped-item mode it equals the item count; otherwise it is the slot
        // value. For example 30 slots and 12 items give 30 cells keyed 0 to 29, with UIDs only in
        // cells 0 to 11 and the other 18 drawn as empty; items beyond the slot value get no cell.
        int curSlotCount = 0;

        if (m_IsEquipItemState)
        {
            curSlotCount = itemUIDList.Count;
        }
        else
        {
            curSlotCount = GetGridSlotCount();
        }

        for (int i = 0; i < curSlotCount; i++)
        {
            UIReuseContentsData data = new UIReuseContentsData();
            data.SetKeyValue(i);

            if (itemUIDList.Count > i)
            {
                data.SetParam(itemUIDList[i]); // ITEM UID
            }

            grid.AddItem(data);
        }

        // A single UpdateAllCellData after the loop refreshes every cell at once rather than one
        // per added entry.
        grid.UpdateAllCellData();
    }

    public void ResetItemList()
    {
        // Empties the grid without refilling it; InitData(null) runs only when the grid was never
        // set up, and m_ItemGrid is left as it was.
        GameObject obj = GetGameObject("g4_1_3_1_1_Grid");
        if (obj == null)
        {
            return;
        }

        UIReuseGrid grid = obj.GetComponent<UIReuseGrid>();
        if (grid == null)
        {
            return;
        }

        if (!grid.IsInit())
        {
            grid.InitData(null);
        }

        grid.ClearItem();
    }


    public void UpdateItemListAsync()
    {
        // Asynchronous variant of UpdateItemList: stores the grid reference and hands the fill to
        // UpdateItemListRoutine, which spreads it over several frames.
        GameObject obj = GetGameObject("g4_1_3_1_1_Grid");
        if (obj == null)
        {
            return;
        }

        UIReuseGrid grid = obj.GetComponent<UIReuseGrid>();
        if (grid == null)
        {
            return;
        }

        m_ItemGrid = grid;
        StartCoroutine(UpdateItemListRoutine(grid));
    }

    System.Collections.IEnumerator UpdateItemListRoutine(UIReuseGrid grid)
    {
        // Input stays blocked for the whole fill and is released only after the last refresh and
        // one more frame.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
        if (grid == null)
        {
            yield break;
        }

        // 아이템슬롯세팅
        List<long> itemUIDList = GetItemList();
        int curSlotCount = 0;

        if (m_IsEquipItemState)
        {
            curSlotCount = itemUIDList.Count;
        }
        else
        {
            curSlotCount = GetGridSlotCount();
        }

        // Cells are added in batches: whenever i is a positive multiple of 16 the grid refreshes
        // and the routine waits 0.05 seconds. With 40 slots it pauses after adding key 16 and
        // again after key 32, then refreshes once more after key 39.
        int setCount = 16;
        var wait = new WaitForSeconds(0.05f);
        for (int i = 0; i < curSlotCount; i++)
        {
            UIReuseContentsData data = new UIReuseContentsData();
            data.SetKeyValue(i);

            if (itemUIDList.Count > i)
            {
                data.SetParam(itemUIDList[i]); // ITEM UID
            }

            grid.AddItem(data);

            if (i > 0 && i % setCount == 0)
            {
                grid.UpdateAllCellData();
                yield return wait;
            }
        }
        grid.UpdateAllCellData();
        yield return null;
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
    }

    //---------------------------------------------------------------------------------------------------
    void OnClick_g4_1_1_1_BackBtn()
    {
        OnBackButton();
    }

    //---------------------------------------------------------------------------------------------------
    void OnClickItem(GameObject go)
    {
        // Single click on a cell: the clicked key gets the selected flag 1 in parameter 3 and
        // every other cell -1; then a real item (UID above 0) loses its new mark, goes through
        // SetItemIconState and refreshes the side window, while an empty slot only moves the
        // selected flag.
        if (m_ItemGrid == null)
        {
            return;
        }

        UIContents contents = go.GetComponent<UIContents>();
        long key = contents.GetKeyValue();
        long uid = contents.GetParam(0);

        List<IReuseCellData> dataList = m_ItemGrid.DataList;
        if (dataList != null)
        {
            for (int i = 0; i < dataList.Count; i++)
            {
                UIReuseContentsData data = (UIReuseContentsData)dataList[i];
                if (i == key)
                {
                    data.SetParam(1, 3); // 선택
                }
                else
                {
                    data.SetParam(-1, 3); // 선택
                }
            }
        }

        if (uid > 0)
        {
            OnUpdateNewIcon(go);
            SetItemIconState(key, uid, null);

            // 컨텐츠
            OnUpdateContentsUI();
        }

        // All cells are redrawn so the BG, FG and Check handlers pick up the new flags and
        // selection.
        m_ItemGrid.UpdateAllCellData();
    }

    //---------------------------------------------------------------------------------------------------
    // 아이템슬롯추가
    void OnClick_g4_1_3_2_3_PlusBtn()
    {
        // Expansion is offered only while the current slot value is below DEF_ITEM_SLOT_COUNT_MAX;
        // otherwise a "maximum reached" message is shown. The extend prompt receives the price and
        // unit constants as a two-item list, price first.
        long curSlotCount = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10005);
        long maxSlotCount = CSReadOnly.DEF_ITEM_SLOT_COUNT_MAX;

        // 추가가능?
        if (curSlotCount >= maxSlotCount)
        {
            // 아이템슬롯최대확장됨
            MsgSystem2.Instance.OnMessage("SYS_ITEM_SLOT_MAX_MEAN");
        }
        else
        {
            // 아이템 슬롯 확장
            long price = CSReadOnly.DEF_ITEM_SLOT_EXPAND_PRICE;
            long unit = CSReadOnly.DEF_ITEM_SLOT_EXPAND_UNIT;
            List<long> listData = new List<long>();
            listData.Add(price);
            listData.Add(unit);
            MsgSystem2.Instance.OnMessage("SYS_ITEM_SLOT_EXTEND_MEAN", 0, 0, null, listData, null);
        }
    }

    //---------------------------------------------------------------------------------------------------
    // 정렬순서
    void OnClick_g4_1_3_3_SortBtn()
    {
        // Flips the current direction; SetSortReverse then rebuilds the grid and updates the arrow
        // image.
        SetSortReverse(!m_Reverse);
    }

    //---------------------------------------------------------------------------------------------------
    // 정렬기준
    void OnClick_SortTypeBtn()
    {
        // The sort-type chooser is a separate window, g4_10; this only opens it.
        TSingleton<UIPrefabManager>.Instance.UIOpen("g4_10", true);
    }

    //---------------------------------------------------------------------------------------------------
    // 토글이벤트
    void OnChange_g4_1_2_1_StateToggle(int a_Param, GameObject a_GO)
    {
        // Only a tab that ends up turned on is handled; a tab turning off is ignored, so one tab
        // switch produces one reload.
        UIToggle toggle = a_GO.GetComponent<UIToggle>();

        if (toggle != null && toggle.value == true)
        {
            CSEnum.INVENTORY.WINDOW_TYPE windowType = (CSEnum.INVENTORY.WINDOW_TYPE)a_Param;

            // 정렬셋
            if (windowType == CSEnum.INVENTORY.WINDOW_TYPE.EQUIP)
            {
                // Equip restores the backed-up equip sort; other tabs go through OnUpdateSort,
                // which forces GRADE reversed for sell, analyze and material. Example: the user
                // sorts by ITEMTYPE in equip (saved by SetSortType), opens Sell (active sort
                // becomes GRADE reversed, backup stays ITEMTYPE), then returns to Equip:
                // OnResetSortUI puts ITEMTYPE back, and OnUpdateSort(EQUIP) inside OnOpenUI backs
                // it up again.
                OnResetSortUI();
            }
            else
            {
                OnUpdateSort(windowType);
            }

            // Reinforce, promotion, remodel and enchant all light the Equip tab (see
            // OnUpdatecontentsTab) and set a subtype other than NONE, so while one of them is
            // active the Equip tab turning on does not drop the window back to plain equip mode.
            if (windowType == CSEnum.INVENTORY.WINDOW_TYPE.EQUIP)
            {
                // 강화, 승급, 개조. 마법부여
                if (m_InvenSubType == CSEnum.INVENTORY.EQUIP_SUBTYPE.NONE)
                {
                    OnOpenUI(windowType);
                }
            }
            else
            {
                OnOpenUI(windowType);
            }
        }
    }

    //---------------------------------------------------------------------------------------------------
    // 토글이벤트
    void OnChange_g4_1_3_4_1_StateToggle(int a_Param, GameObject a_GO)
    {
        // The toggle value becomes m_IsEquipItemState, which chooses the list checked below and
        // the list GetGridItemUIDList feeds to the grid; afterwards all selections are cleared,
        // the grid is rebuilt and scrolled to the start, and the side window refreshed.
        UIToggle toggle = a_GO.GetComponent<UIToggle>();

        if (toggle != null)
        {
            SetEquipItemState(toggle.value);

            List<long> itemUIDList = null;
            if (m_IsEquipItemState)
            {
                itemUIDList = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetCMDAllEquipItemUIDList();
            }
            else
            {
                itemUIDList = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetListEquipItemUID();
            }

            // In the four crafting modes an empty list sends the mode back to EQUIP before the
            // rebuild; with items, and in every other mode, the same reset and rebuild run without
            // a mode change.
            if (m_InventoryType == CSEnum.INVENTORY.WINDOW_TYPE.REINFORCE
                || m_InventoryType == CSEnum.INVENTORY.WINDOW_TYPE.PROMOTION
                || m_InventoryType == CSEnum.INVENTORY.WINDOW_TYPE.REMODEL
                || m_InventoryType == CSEnum.INVENTORY.WINDOW_TYPE.ENCHANT)
            {
                if (itemUIDList.Count > 0)
                {
                    OnResetSelectItem();
                    OnResetSelectItemAll();
                    OnResetDataItem();
                    OnResetDataItemAll();
                    UpdateItemList();
                    OnUpdateScrollView(m_ItemGrid.gameObject);
                    OnUpdateContentsUI();
                }
                else
                {
                    OnResetSelectItem();
                    OnResetSelectItemAll();
                    OnResetDataItem();
                    OnResetDataItemAll();
                    SetInventoryType(CSEnum.INVENTORY.WINDOW_TYPE.EQUIP);
                    UpdateItemList();
                    OnUpdateScrollView(m_ItemGrid.gameObject);
                    OnUpdateContentsUI();
                }
            }
            else
            {
                OnResetSelectItem();
                OnResetSelectItemAll();
                OnResetDataItem();
                OnResetDataItemAll();
                UpdateItemList();
                OnUpdateScrollView(m_ItemGrid.gameObject);
                OnUpdateContentsUI();
            }
        }
    }

    //--------------------------------------------------------------------------------------------
    // @OnUpdateSpecialItem
    string Onxxx_g4_1_1_2_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        // Fixed sprite name for the first currency icon; ImageName tells the caller to treat the
        // return value as a sprite name, as in the other icon handlers.
        resultType = ScriptNameType.ImageName;
        return CSReadOnly.DEF_NAME_UI_1012;
    }

    //--------------------------------------------------------------------------------------------
    // @OnUpdateSpecialItem
    string Onxxx_g4_1_1_2_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string rValue = string.Empty;
        // Gold is formatted with group separators by {0:N0}, e.g. 1234567 becomes "1,234,567"
        // under an English culture; a negative amount yields an empty label.
        long value = CSPlayer.Instance.GetMyGold();
        if (value >= 0)
        {
            rValue = string.Format("{0:N0}", value);
        }
        return rValue;
    }

    //--------------------------------------------------------------------------------------------
    // @OnUpdateSpecialItem
    string Onxxx_g4_1_1_2_2_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        return CSReadOnly.DEF_NAME_UI_1011;
    }

    //--------------------------------------------------------------------------------------------
    // @OnUpdateSpecialItem
    string Onxxx_g4_1_1_2_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string rValue = string.Empty;
        // Silver uses the same formatting and the same empty result for a negative amount.
        long value = CSPlayer.Instance.GetMySilver();
        if (value >= 0)
        {
            rValue = string.Format("{0:N0}", value);
        }
        return rValue;
    }

    //--------------------------------------------------------------------------------------------
    // @OnUpdateSpecialItem
    string Onxxx_g4_1_1_2_3_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        return CSReadOnly.DEF_NAME_UI_1010;
    }

    //--------------------------------------------------------------------------------------------
    // @OnUpdateSpecialItem
    string Onxxx_g4_1_1_2_3_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        // Text comes straight from GetString_AllOrder with no formatting applied here.
        return CSPlayer.Instance.GetString_AllOrder();
    }

    //--------------------------------------------------------------------------------------------
    // @OnUpdateSpecialItem
    string Onxxx_g4_1_1_6_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string rValue = string.Empty;
        // Besides returning the localized title, this also pushes it to SetTitle every time the
        // widget is refreshed.
        rValue = CSUtils.GetLocalString("CSG4_1__1");
        SetTitle(rValue);
        return rValue;
    }

    //--------------------------------------------------------------------------------------------
    // @OnUpdateSpecialItem
    string Onxxx_g4_1_2_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        // Tab labels: each handler returns one localized string by key, in the order of the tab
        // toggles: equip, sell, analyze, material, jewel, jewel decomposition.
        return CSUtils.GetLocalString("CSG4_1__2");
    }

    //--------------------------------------------------------------------------------------------
    // @OnUpdateSpecialItem
    string Onxxx_g4_1_2_1_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG4_1__3");
    }

    //--------------------------------------------------------------------------------------------
    // @OnUpdateSpecialItem
    string Onxxx_g4_1_2_1_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG4_1__4");
    }

    //--------------------------------------------------------------------------------------------
    // @OnUpdateSpecialItem
    string Onxxx_g4_1_2_1_4_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG4_1__5");
    }

    //--------------------------------------------------------------------------------------------
    // @OnUpdateSpecialItem
    string Onxxx_g4_1_2_1_5_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG4_1__11");
    }

    //--------------------------------------------------------------------------------------------
    // @OnUpdateSpecialItem
    string Onxxx_g4_1_2_1_6_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG4_1__12");
    }

    //--------------------------------------------------------------------------------------------
    // @OnUpdateSpecialItem
    string Onxxx_g4_1_2_1_1_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        // Tab icons follow the same order; the jewel tab uses a literal sprite name, and the jewel
        // decomposition tab returns the same DEF_NAME_UI_1068 as the analyze tab.
        return CSReadOnly.DEF_NAME_UI_1066;
    }

    //--------------------------------------------------------------------------------------------
    // @OnUpdateSpecialItem
    string Onxxx_g4_1_2_1_2_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        return CSReadOnly.DEF_NAME_UI_1067;
    }

    //--------------------------------------------------------------------------------------------
    // @OnUpdateSpecialItem
    string Onxxx_g4_1_2_1_3_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        return CSReadOnly.DEF_NAME_UI_1068;
    }

    //--------------------------------------------------------------------------------------------
    // @OnUpdateSpecialItem
    string Onxxx_g4_1_2_1_4_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        return CSReadOnly.DEF_NAME_UI_1069;
    }

    //--------------------------------------------------------------------------------------------
    // @OnUpdateSpecialItem
    string Onxxx_g4_1_2_1_5_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        return "UI_1868";
    }

    //--------------------------------------------------------------------------------------------
    // @OnUpdateSpecialItem
    string Onxxx_g4_1_2_1_6_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        return CSReadOnly.DEF_NAME_UI_1068;
    }

    //--------------------------------------------------------------------------------------------
    // @OnUpdateSpecialItem
    string Onxxx_Test_Button(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // Shows the widget only when the configured server type is SGH2_HUNGRYTEST and hides it
        // otherwise; it returns null with resultType None, so only the active state changes.
        a_ResultType = ScriptNameType.None;

        if (GlobalConfig.Instance.GetServerType() == ServerType.SGH2_HUNGRYTEST)
        {
            a_GO.SetActive(true);
        }
        else
        {
            a_GO.SetActive(false);
        }

        return null;
    }

    //--------------------------------------------------------------------------------------------
    // @OnUpdateSpecialItem
    string Onxxx_g4_1_3_1_1_1_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // The cell button is disabled on the item already held as the single selection, so
        // clicking it again does nothing; in multi-select mode and on all other cells it stays
        // enabled. A cell without a UIButton returns null and is left alone.
        resultType = ScriptNameType.None;
        string rValue = string.Empty;

        UIButton button = cgo.GetComponent<UIButton>();
        if (button == null)
        {
            return null;
        }

        bool isShow = true;
        if (m_ItemGrid != null)
        {
            UIReuseContentsData contentsData = (UIReuseContentsData)m_ItemGrid.GetCellData((int)keyValue);
            long uid = contentsData.GetParam(0); // itemUID

            if (uid > 0)
            {
                if (m_IsMultipleSelect == true)
                {
                    // 선택됨
                }
                else
                {
                    // 선택됨
                    if (m_SelectItemUID == uid)
                    {
                        isShow = false;
                    }
                }
            }
        }

        button.enabled = isShow;
        return rValue;
    }

    //--------------------------------------------------------------------------------------------
    // @OnUpdateSpecialItem
    string Onxxx_g4_1_3_1_1_1_0_FG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string rValue = string.Empty;

        // Mirror of the BG rule: the foreground sprite is fully visible (alpha 1) only on the
        // single-selected item and transparent on every other cell, including every cell in
        // multi-select mode.
        bool isShow = false;
        if (m_ItemGrid != null)
        {
            UIReuseContentsData contentsData = (UIReuseContentsData)m_ItemGrid.GetCellData((int)keyValue);
            long uid = contentsData.GetParam(0); // itemUID

            if (uid > 0)
            {
                if (m_IsMultipleSelect == true)
                {
                    // 선택됨
                }
                else
                {
                    // 선택됨
                    if (m_SelectItemUID == uid)
                    {
                        isShow = true;
                    }
                }
            }
        }

        if (isShow)
        {
            TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 1.0f);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 0.0f);
        }

        return rValue;
    }

    //--------------------------------------------------------------------------------------------
    // @OnUpdateSpecialItem
    string Onxxx_g4_1_3_1_1_1_1_0_BG_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string rValue = string.Empty;

        // The rarity background, plain background and icon handlers all return an empty name for
        // an empty slot (UID not above 0) and a lookup by UID otherwise.
        if (m_ItemGrid != null)
        {
            UIReuseContentsData contentsData = (UIReuseContentsData)m_ItemGrid.GetCellData((int)keyValue);
            long uid = contentsData.GetParam(0); // itemUID

            if (uid > 0)
            {
                rValue = CSItemBasicInfo.Instance.GetItemGradeBGNameUID(uid);
            }
        }

        return rValue;
    }

    //--------------------------------------------------------------------------------------------
    // @OnUpdateSpecialItem
    string Onxxx_g4_1_3_1_1_1_1_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string rValue = string.Empty;

        if (m_ItemGrid != null)
        {
            UIReuseContentsData contentsData = (UIReuseContentsData)m_ItemGrid.GetCellData((int)keyValue);
            long uid = contentsData.GetParam(0); // itemUID

            if (uid > 0)
            {
                rValue = CSReadOnly.DEF_NAME_UI_1072;
            }
        }

        return rValue;
    }

    //--------------------------------------------------------------------------------------------
    // @OnUpdateSpecialItem
    string Onxxx_g4_1_3_1_1_1_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string rValue = string.Empty;

        if (m_ItemGrid != null)
        {
            UIReuseContentsData contentsData = (UIReuseContentsData)m_ItemGrid.GetCellData((int)keyValue);
            long uid = contentsData.GetParam(0); // itemUID

            if (uid > 0)
            {
                rValue = CSItemBasicInfo.Instance.GetItemIconName(uid);
            }
        }

        return rValue;
    }

    //--------------------------------------------------------------------------------------------
    // @OnUpdateSpecialItem
    string Onxxx_g4_1_3_1_1_1_2_Enchant(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string rValue = string.Empty;

        if (m_ItemGrid != null)
        {
            UIReuseContentsData contentsData = (UIReuseContentsData)m_ItemGrid.GetCellData((int)keyValue);
            long uid = contentsData.GetParam(0); // itemUID

            if (uid > 0)
            {
                // The label is "+" and the level, e.g. level 7 gives "+7"; level 0 gives an empty
                // label.
                long enchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(uid);
                if (enchantLV > 0)
                {
                    rValue = "+" + enchantLV.ToString();
                }
            }
        }

        return rValue;
    }

    //--------------------------------------------------------------------------------------------
    // @OnUpdateSpecialItem
    string Onxxx_g4_1_3_1_1_1_3_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        // Grade widgets are updated only while the object is active in the hierarchy; the UID is
        // passed on even for empty slots, and the method returns an empty string with resultType
        // None either way.
        if (a_GO.activeInHierarchy && (m_ItemGrid != null))
        {
            UIReuseContentsData data = (UIReuseContentsData)(m_ItemGrid.GetCellData((int)a_KeyValue));
            long uid = data.GetParam(0); // itemUID

            TSingleton<CSUIManagerUtils>.Instance.UpdateItemGradeGrid(a_GO, uid);
        }
        return string.Empty;
    }

    //--------------------------------------------------------------------------------------------
    // @OnUpdateSpecialItem
    string Onxxx_g4_1_3_1_1_1_4_Check(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string rValue = string.Empty;

        if (m_ItemGrid != null)
        {
            UIReuseContentsData contentsData = (UIReuseContentsData)m_ItemGrid.GetCellData((int)keyValue);
            long uid = contentsData.GetParam(0); // itemUID

            if (uid > 0)
            {
                // For a real item the check sprite name is returned and its visibility comes from
                // parameter 1: 1 shows it at alpha 1, any other value hides it at alpha 0.
                // OnCheckSelectItem writes that flag.
                rValue = "Inventory_1039"; // 체크

                long check = contentsData.GetParam(1);
                if (check == 1)
                {
                    TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 1.0f);
                }
                else
                {
                    TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 0.0f);
                }
            }
        }

        return rValue;
    }

    //--------------------------------------------------------------------------------------------
    // @OnUpdateSpecialItem
    string Onxxx_g4_1_3_1_1_1_5_New(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string rValue = string.Empty;

        if (m_ItemGrid != null)
        {
            UIReuseContentsData contentsData = (UIReuseContentsData)m_ItemGrid.GetCellData((int)keyValue);
            long uid = contentsData.GetParam(0); // itemUID

            if (uid > 0)
            {
                // The new badge is decided by CSDicDataManager, not by parameter 2 of the cell;
                // OnUpdateNewIcon clears the dictionary entry once the item is clicked.
                bool isNew = TSingleton<CSDicDataManager>.Instance.IsNewItem(uid);
                // new체크
                if (isNew)
                {
                    rValue = "Inventory_1043"; // new아이콘
                }
            }
        }

        return rValue;
    }

    //--------------------------------------------------------------------------------------------
    // @OnUpdateSpecialItem
    string Onxxx_g4_1_3_1_1_1_6_Equip(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string rValue = string.Empty;

        if (m_ItemGrid != null)
        {
            UIReuseContentsData contentsData = (UIReuseContentsData)(m_ItemGrid.GetCellData((int)keyValue));
            long uid = contentsData.GetParam(0); // itemUID

            // For an item for which IsStorageItemChampion is true, the label is the GetCMDName of
            // the ID returned by GetEquipItemIDToChampion; all other items and empty slots get an
            // empty label.
            if (uid > 0)
            {
                //장착상태
                if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsStorageItemChampion(uid))
                {
                    long cmdID = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetEquipItemIDToChampion(uid);
                    rValue = CSCMDBasicInfo.Instance.GetCMDName(cmdID);
                }
            }
        }

        return rValue;
    }

    //--------------------------------------------------------------------------------------------
    // @OnUpdateSpecialItem
    string Onxxx_g4_1_3_1_1_1_7_Mask(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        // Dims items that cannot be used in the current crafting mode: in reinforce, an item at or
        // above GetItemMaxEnchantLV; in promotion, enchant and remodel, items for which
        // IsItemPromotion, IsItemEnchant or IsItemRemodel is false. Usable items, empty slots and
        // every other mode get SetButtonState(0.0, false); the rest get SetButtonState(0.5, true).
        bool isActive = true;

        if (m_ItemGrid != null)
        {
            UIReuseContentsData contentsData = (UIReuseContentsData)m_ItemGrid.GetCellData((int)keyValue);
            long uid = contentsData.GetParam(0); // itemUID

            if (uid > 0)
            {
                if (m_InventoryType == CSEnum.INVENTORY.WINDOW_TYPE.REINFORCE)
                {
                    long enchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(uid);
                    if(enchantLV >= CSItemBasicInfo.Instance.GetItemMaxEnchantLV())
                        isActive = false;

                } // 승급
                else if (m_InventoryType == CSEnum.INVENTORY.WINDOW_TYPE.PROMOTION)
                {
                    if (CSItemBasicInfo.Instance.IsItemPromotion(uid) == false)
                    {
                        isActive = false;
                    }
                }
                else if (m_InventoryType == CSEnum.INVENTORY.WINDOW_TYPE.ENCHANT)
                {
                    if (CSItemBasicInfo.Instance.IsItemEnchant(uid) == false)
                    {
                        isActive = false;
                    }
                }  // 개조
                else if (m_InventoryType == CSEnum.INVENTORY.WINDOW_TYPE.REMODEL)
                {
                    if (CSItemBasicInfo.Instance.IsItemRemodel(uid) == false)
                    {
                        isActive = false;
                    }
                }
            }
        }

        if (isActive)
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, 0.0f, false);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, 0.5f, true);
        }

        return null;
    }

    //--------------------------------------------------------------------------------------------
    // @OnUpdateSpecialItem
    string Onxxx_g4_1_3_2_CountUI(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        // The slot counter is visible only in plain equip mode with the equipped-items switch off;
        // in every other case its alpha is 0.
        if (m_IsEquipItemState)
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 0.0f);
        }
        else if (m_InventoryType == CSEnum.INVENTORY.WINDOW_TYPE.EQUIP)
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 1.0f);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 0.0f);
        }

        return string.Empty;
    }

    //--------------------------------------------------------------------------------------------
    // @OnUpdateSpecialItem
    string Onxxx_g4_1_3_2_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string rValue = string.Empty;

        // Shows "owned count/slot value", e.g. 12 items and 30 slots give "12/30"; it counts
        // GetListEquipItemUID even while the grid shows the equipped-item list.
        List<long> itemUIDList = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetListEquipItemUID();
        long curSlotCount = (int)CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10005);

        rValue = itemUIDList.Count.ToString() + "/" + curSlotCount.ToString();

        return rValue;
    }

    //--------------------------------------------------------------------------------------------
    // @OnUpdateSpecialItem
    string Onxxx_g4_1_3_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        // keyValue here is the sort type sent by SetSortTypeText; anything other than GRADE,
        // LVDEFAULT or ITEMTYPE falls back to the CSG4_1__8 string.
        if (keyValue == (long)CSEnum.INVENTORY.SORT_TYPE.GRADE)
        {
            return CSUtils.GetLocalString("CSG4_1__6");
        }
        else if (keyValue == (long)CSEnum.INVENTORY.SORT_TYPE.LVDEFAULT)
        {
            return CSUtils.GetLocalString("CSG4_1__7");
        }
        else if (keyValue == (long)CSEnum.INVENTORY.SORT_TYPE.ITEMTYPE)
        {
            return CSUtils.GetLocalString("CSG4_1__10");
        }
        else
        {
            return CSUtils.GetLocalString("CSG4_1__8");
        }
    }

    //--------------------------------------------------------------------------------------------
    // @OnUpdateSpecialItem
    string Onxxx_g4_1_3_4_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG4_1__9");
    }

    // 스크롤뷰 위치설정
    void OnUpdateScrollView(GameObject a_GO)
    {
        // Snaps the enclosing UIReuseScrollView back to its starting position; nothing happens if
        // the object or the scroll view is missing.
        if (a_GO != null)
        {
            UIReuseScrollView scrollView = a_GO.GetComponentInParent<UIReuseScrollView>();
            if (scrollView != null)
            {
                scrollView.ResetPosition();
            }
        }
    }

    public void OnUpdateScroll(long selectedUID)
    {
        if (m_ItemGrid == null)
        {
            return;
        }

        // Scrolls only when needed: the UID's cell key is looked up in the data list, then
        // compared with the indices of the cells currently instantiated, and SetPostion runs only
        // if none matches. A UID not in the list leaves the key at 0, so the grid moves to the
        // first cell if that cell is not on screen.
        long selectKey = 0;
        List<IReuseCellData> dataList = m_ItemGrid.DataList;
        if (dataList != null)
        {
            for (int i = 0; i < dataList.Count; i++)
            {
                UIReuseContentsData data = (UIReuseContentsData)dataList[i];
                long uid = data.GetParam(0);
                if (uid == selectedUID)
                {
                    selectKey = data.GetKeyValue();
                }
            }
        }

        bool isDisplay = false;

        var cellLists = m_ItemGrid.CellListData;
        if (cellLists != null)
        {
            for (int i = 0; i < cellLists.Length; i++)
            {
                int index = cellLists[i].Index;
                if (index == selectKey)
                {
                    isDisplay = true;
                    break;
                }
            }
        }

        if (!isDisplay)
        {
            m_ItemGrid.SetPostion((int)selectKey);
        }
    }

    //--------------------------------------------------------------------------------------------
    // 슬롯개수얻기
    int GetGridSlotCount()
    {
        // Reads the player data value that this class uses as the slot capacity and casts it from
        // long to int.
        int curSlotCount = (int)CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10005);
        return curSlotCount;
    }

    //--------------------------------------------------------------------------------------------
    // 아이템리스트
    List<long> GetGridItemUIDList()
    {
        // The source list depends only on the equipped-items flag; every mode receives the same
        // list here, unsorted, and GetItemList sorts it.
        List<long> itemUIDList = null;
        if (m_IsEquipItemState)
        {
            itemUIDList = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetCMDAllEquipItemUIDList();
        }
        else
        {
            itemUIDList = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetListEquipItemUID();
        }

        switch (m_InventoryType)
        {
            case CSEnum.INVENTORY.WINDOW_TYPE.EQUIP:
                return itemUIDList;
            case CSEnum.INVENTORY.WINDOW_TYPE.SELL:
                return itemUIDList;
            case CSEnum.INVENTORY.WINDOW_TYPE.ANALYZE:
                return itemUIDList;
            case CSEnum.INVENTORY.WINDOW_TYPE.MATERIAL:
                return itemUIDList;
        }

        return itemUIDList;
    }

    //--------------------------------------------------------------------------------------------
    // 아이템아이콘New상태변경
    void OnUpdateNewIcon(GameObject a_GO)
    {
        // Clears the new state of a clicked cell's item in CSDicDataManager and in the cell's
        // parameter 2, then pushes that cell; an item not marked new, an empty slot or a missing
        // grid changes nothing.
        UIContents contents = a_GO.GetComponent<UIContents>();
        if (contents != null)
        {
            long key = contents.GetKeyValue();
            long uid = 0;
            if (m_ItemGrid != null)
            {
                UIReuseContentsData contentsData = (UIReuseContentsData)(m_ItemGrid.GetCellData((int)key));
                uid = contentsData.GetParam(0); // itemUID
            }

            if (uid > 0)
            {
                bool isNew = TSingleton<CSDicDataManager>.Instance.IsNewItem(uid);
                // new체크
                if (isNew)
                {
                    TSingleton<CSDicDataManager>.Instance.OnRemoveNewItem(uid);
                    OnUpdateItemUI_New((int)key, false);
                }
            }
        }
    }

    //--------------------------------------------------------------------------------------------
    void OnCheckSelectItem(long a_Key, bool a_IsActive)
    {
        if (m_ItemGrid != null)
        {
            // Writes 1 (checked) or 0 into parameter 1 and updates just that cell by its Index;
            // the Check handler turns the flag into sprite alpha.
            UIReuseContentsData contentsData = (UIReuseContentsData)(m_ItemGrid.GetCellData((int)a_Key));

            if (a_IsActive)
            {
                contentsData.SetParam(1, 1); // check
            }
            else
            {
                contentsData.SetParam(0, 1); // uncheck
            }

            int index = contentsData.Index;
            m_ItemGrid.UpdateCellData(index, contentsData);
        }
    }

    //--------------------------------------------------------------------------------------------
    void OnUpdateItemUI_New(long a_Key, bool a_IsNew)
    {
        if (m_ItemGrid != null)
        {
            // Same pattern as OnCheckSelectItem for parameter 2: 1 on, 0 off, then only that cell
            // is updated. OnUpdateNewIcon calls it with false after clearing the dictionary flag.
            UIReuseContentsData contentsData = (UIReuseContentsData)(m_ItemGrid.GetCellData((int)a_Key));

            if (a_IsNew)
            {
                contentsData.SetParam(1, 2); // new on
            }
            else
            {
                contentsData.SetParam(0, 2); // new off
            }

            int index = contentsData.Index;
            m_ItemGrid.UpdateCellData(index, contentsData);
        }
    }

    //--------------------------------------------------------------------------------------------
    void SetItemIconState(long a_KEY, long a_UID, UIToggle a_Toggle)
    {
        long key = a_KEY;
        long uid = a_UID;
        UIToggle toggle = a_Toggle;

        // Multi-select adds or removes a UID until DEF_ITEM_MULTIPLE_COUNT_MAX are held; at the
        // cap a click can only remove an already chosen UID. With a cap of 10 and 10 chosen, an
        // eleventh item is ignored while a chosen one is removed and unchecked. Single-select
        // stores the UID and key only when the UID is above 0.
        if (m_IsMultipleSelect == true)
        {
            if (m_SelectItemUIDList.Count < CSReadOnly.DEF_ITEM_MULTIPLE_COUNT_MAX)
            {
                // 선택x
                if (m_SelectItemUIDList.Contains(uid) == false)
                {
                    m_SelectItemUIDList.Add(uid);
                    m_SelectItemKEYList.Add(key);
                    // 아이템선택
                    OnCheckSelectItem(key, true);
                }
                else
                {
                    m_SelectItemUIDList.Remove(uid);
                    // List.Remove drops only the first equal value, so one matching key leaves the
                    // key list per removal.
                    m_SelectItemKEYList.Remove(key);
                    // 아이템해제
                    OnCheckSelectItem(key, false);
                }
            }
            else
            {
                // 최대선택
                if (m_SelectItemUIDList.Contains(uid) == true)
                {
                    m_SelectItemUIDList.Remove(uid);
                    m_SelectItemKEYList.Remove(key);

                    // 아이템해제
                    OnCheckSelectItem(key, false);
                }
            }
        }
        else
        {
            if (uid > 0)
            {
                m_SelectItemUID = uid;
                m_SelectItemKEY = key;
            }
        }
    }

    //--------------------------------------------------------------------------------------------
    void OnUpdateContentsUI()
    {
        // Once per open (until Reset clears m_IsInit): the title, the default top HUD and the
        // background music are set here.
        if (m_IsInit == false)
        {
            string titleName = CSUtils.GetLocalString("CSG4_1__1");
            SetTitle(titleName);
            TSingleton<CSOpenUIManager>.Instance.OnOpenUI_TopHUD(this, HUDType.Default);
            m_IsInit = true;
            TSingleton<CSSoundManager>.Instance.OnPlaySoundBGDirectly("External/Sound/BGMHime/M10");
        }

        // The slot counter is refreshed, then the selection is recalculated for the mode, and only
        // after that is the side window opened or updated, so the window receives the UID just
        // chosen.
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g4_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g4_1_3_2_CountUI");

        // 컨텐츠
        OnUpdateContentsData();

        // Each mode either sends an update message to its window if it is active or opens it;
        // equip and the crafting modes pass m_SelectItemUID, sell, analyze and material pass
        // nothing item-specific, and the jewel modes call InitUI on g4_13 instead.
        switch (m_InventoryType)
        {
            case CSEnum.INVENTORY.WINDOW_TYPE.EQUIP: // 장비
                {
                    if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_2"))
                    {
                        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g4_2", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, m_SelectItemUID, "g4_2");
                    }
                    else
                    {
                        TSingleton<UIPrefabManager>.Instance.UIValOpen("g4_2", 0, m_SelectItemUID);
                    }
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.SELL: // 판매조각
                {
                    if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_7"))
                    {
                        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g4_7", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g4_7");
                    }
                    else
                    {
                        TSingleton<UIPrefabManager>.Instance.UIOpen("g4_7", true);
                    }
                    // The side window's grids are refreshed by key value after it has been opened
                    // or updated.
                    TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g4_7", "g4_7_1_2_1_1_Grid");
                    TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g4_7", "g4_7_1_2_2_2_1_Grid");
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.ANALYZE: // 분석조각
                {
                    if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_8"))
                    {
                        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g4_8", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g4_8");
                    }
                    else
                    {
                        TSingleton<UIPrefabManager>.Instance.UIOpen("g4_8", true);
                    }
                    TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g4_8", "g4_8_1_2_1_1_Grid");
                    TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g4_8", "g4_8_1_2_2_2_1_Grid");
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.MATERIAL: // 재료
                {
                    if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_9"))
                    {
                        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g4_9", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g4_9");
                    }
                    else
                    {
                        TSingleton<UIPrefabManager>.Instance.UIOpen("g4_9", true);
                    }
                    TSingleton<UIPrefabManager>.Instance.UIOpen("g4_9", true);
                    TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g4_9", "g4_9_2_1_1_Grid");
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.REINFORCE: // 강화소
                {
                    if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_3"))
                    {
                        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g4_3", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, m_SelectItemUID, "g4_3");
                    }
                    else
                    {
                        TSingleton<UIPrefabManager>.Instance.UIValOpen("g4_3", 0, m_SelectItemUID);
                    }

                    // @패치맵그리드
                    TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g4_3", "g4_3_1_2_6_2_Grid");
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.PROMOTION: // 승급
                {
                    if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_4"))
                    {
                        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g4_4", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, m_SelectItemUID, "g4_4");
                    }
                    else
                    {
                        TSingleton<UIPrefabManager>.Instance.UIValOpen("g4_4", 0, m_SelectItemUID);
                    }

                    // @패치맵그리드
                    TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g4_4", "g4_4_1_2_6_2_Grid");
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.ENCHANT: // 마법부여
                {
                    if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_11"))
                    {
                        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g4_11", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, m_SelectItemUID, "g4_11");
                    }
                    else
                    {
                        TSingleton<UIPrefabManager>.Instance.UIValOpen("g4_11", 0, m_SelectItemUID);
                    }

                    // @패치맵그리드
                    TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g4_11", "g4_11_1_2_6_2_Grid");
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.REMODEL: // 개조
                {
                    if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_5"))
                    {
                        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g4_5", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, m_SelectItemUID, "g4_5");
                    }
                    else
                    {
                        TSingleton<UIPrefabManager>.Instance.UIValOpen("g4_5", 0, m_SelectItemUID);
                    }

                    // @패치맵그리드
                    TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g4_5", "g4_5_1_2_6_2_Grid");
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.JEWEL: // 보석
                {
                    // Both jewel modes share the g4_13 window; it is fetched if active or opened
                    // otherwise, then InitUI picks the NORMAL or DECOMP list. A null result skips
                    // InitUI.
                    CSG4_13 js = null;
                    if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_13"))
                    {
                        js = (CSG4_13)TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_13");
                    }
                    else
                    {
                        js = (CSG4_13)TSingleton<UIPrefabManager>.Instance.UIOpen("g4_13", true);
                    }
                    if (js != null)
                    {
                        js.InitUI(CSEnum.INVENTORY.JEWEL_LIST_TYPE.NORMAL);
                    }
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.JEWEL_DECOMP: // 보석분해
                {
                    CSG4_13 js = null;
                    if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_13"))
                    {
                        js = (CSG4_13)TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_13");
                    }
                    else
                    {
                        js = (CSG4_13)TSingleton<UIPrefabManager>.Instance.UIOpen("g4_13", true);
                    }
                    if (js != null)
                    {
                        js.InitUI(CSEnum.INVENTORY.JEWEL_LIST_TYPE.DECOMP);
                    }
                }
                break;
            default:
                break;
        }
    }

    //--------------------------------------------------------------------------------------------
    // 창갱신
    public void OnUpdateWindow()
    {
        // 판매조각
        if (m_InventoryType == CSEnum.INVENTORY.WINDOW_TYPE.SELL)
        {
            // Refresh after the inventory changes: sell and analyze clear every selection and
            // rebuild, then update g4_7 or g4_8 and its grids if that window exists; the jewel
            // modes refresh g4_13; every other mode rebuilds.
            OnResetSelectItem();
            OnResetSelectItemAll();
            OnResetDataItem();
            OnResetDataItemAll();
            UpdateItemList();
            if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g4_7") == true)
            {
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g4_7", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g4_7");
                TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g4_7", "g4_7_1_2_1_1_Grid");
                TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g4_7", "g4_7_1_2_2_2_1_Grid");
            }
        } // 분석조각
        else if (m_InventoryType == CSEnum.INVENTORY.WINDOW_TYPE.ANALYZE)
        {
            OnResetSelectItem();
            OnResetSelectItemAll();
            OnResetDataItem();
            OnResetDataItemAll();
            UpdateItemList();
            if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g4_8") == true)
            {
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g4_8", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g4_8");
                TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g4_8", "g4_8_1_2_1_1_Grid");
                TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g4_8", "g4_8_1_2_2_2_1_Grid");
            }
        }
        else if (m_InventoryType == CSEnum.INVENTORY.WINDOW_TYPE.JEWEL_DECOMP)
        {
            if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_13") == true)
            {
                CSG4_13 js = (CSG4_13)TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_13");
                if (js != null)
                {
                    js.Refresh();
                }
            }
        }
        else if(m_InventoryType == CSEnum.INVENTORY.WINDOW_TYPE.JEWEL)
        {
            // In jewel mode the g4_13 list is refreshed only while g7_4 is not active.
            if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g7_4") == false)
            {
                if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_13") == true)
                {
                    CSG4_13 js = (CSG4_13)TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_13");
                    if (js != null)
                    {
                        js.Refresh();
                    }
                }
            }
            else
            {
                // 새로운아이템이 추가되었을 경우에만 예외처리
                // 보석 상자에 보석이 들은 상황에서는 그리드를 갱신하지 않는다.(이펙트 날라갈 우려)
            }
        }
        else
        {
            // The remaining modes rebuild the grid and the contents, which reapplies the selection
            // rules of OnUpdateContentsUI, again only while g7_4 is not active.
            if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g7_4") == false)
            {
                UpdateItemList();
                OnUpdateContentsUI();
            }
            else
            {
                // 새로운아이템이 추가되었을 경우에만 예외처리
                // 보석 상자에 보석이 들은 상황에서는 그리드를 갱신하지 않는다.(이펙트 날라갈 우려)
            }
        }
    }

    //--------------------------------------------------------------------------------------------
    // 창갱신
    public void OnUpdateWindow_Confirm()
    {
        // 판매조각
        if (m_InventoryType == CSEnum.INVENTORY.WINDOW_TYPE.SELL)
        {
            // Same as OnUpdateWindow for sell and analyze, but jewel decomposition reruns
            // InitUI(DECOMP) instead of Refresh, and every other mode does nothing here.
            OnResetSelectItem();
            OnResetSelectItemAll();
            OnResetDataItem();
            OnResetDataItemAll();
            UpdateItemList();
            if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g4_7") == true)
            {
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g4_7", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g4_7");
                TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g4_7", "g4_7_1_2_1_1_Grid");
                TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g4_7", "g4_7_1_2_2_2_1_Grid");
            }
        } // 분석조각
        else if (m_InventoryType == CSEnum.INVENTORY.WINDOW_TYPE.ANALYZE)
        {
            OnResetSelectItem();
            OnResetSelectItemAll();
            OnResetDataItem();
            OnResetDataItemAll();
            UpdateItemList();
            if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g4_8") == true)
            {
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g4_8", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g4_8");
                TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g4_8", "g4_8_1_2_1_1_Grid");
                TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g4_8", "g4_8_1_2_2_2_1_Grid");
            }
        }
        else if (m_InventoryType == CSEnum.INVENTORY.WINDOW_TYPE.JEWEL_DECOMP)
        {
            if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_13") == true)
            {
                CSG4_13 js = (CSG4_13)TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_13");
                if (js != null)
                {
                    js.InitUI(CSEnum.INVENTORY.JEWEL_LIST_TYPE.DECOMP);
                }
            }
        }
    }

    //--------------------------------------------------------------------------------------------
    public bool IsOpenConfirmUI(long a_ItemUID)
    {
        // 신화 아이템 , 400% 장비아이템 혹은 사용자가 직접강화한 아이템
        bool isOpen = false;
        // True when any one test holds, checked in order: current grade at least
        // DEF_ITEM_HIGH_GRADE, rarity at least 40, or enchant level above DEF_INIT_VALUE. An item
        // below the high grade with rarity 40 returns true on the second test without reading the
        // third.
        long curGrade = CSItemBasicInfo.Instance.GetItemCurrGrade(a_ItemUID);
        long rarity = CSItemBasicInfo.Instance.GetItemRarity(a_ItemUID);
        long enchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(a_ItemUID);

        if (curGrade >= CSReadOnly.DEF_ITEM_HIGH_GRADE)
        {
            isOpen = true;
        }
        else if (rarity >= 40)
        {
            isOpen = true;
        }
        else if(enchantLV > CSReadOnly.DEF_INIT_VALUE)
        {
            isOpen = true;
        }

        return isOpen;
    }

    //--------------------------------------------------------------------------------------------
    // 컨텐츠데이터세팅
    void OnUpdateContentsData()
    {
        // Sets the selection mode and default selection per mode: equip and the crafting modes use
        // single select and keep the current UID or fall back to cell 0; sell and analyze switch
        // to multi-select with no single selection; material is single-select with nothing chosen.
        // Jewel modes leave every field untouched.
        switch (m_InventoryType)
        {
            case CSEnum.INVENTORY.WINDOW_TYPE.EQUIP: // 장비
                {
                    m_IsMultipleSelect = false;
                    // The UID is resolved before the key because GetDefaultSelectKEY searches the
                    // grid for m_SelectItemUID.
                    m_SelectItemUID = GetDefaultSelectUID();
                    m_SelectItemKEY = GetDefaultSelectKEY();
                    OnSelectGridItem(m_SelectItemKEY, true);
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.SELL: // 판매조각
                {
                    m_IsMultipleSelect = true;
                    m_SelectItemUID = CSReadOnly.DEF_INIT_VALUE;
                    m_SelectItemKEY = CSReadOnly.DEF_BASE_VALUE;
                    OnSelectGridItem(m_SelectItemKEY, false);
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.ANALYZE: // 분석조각
                {
                    m_IsMultipleSelect = true;
                    m_SelectItemUID = CSReadOnly.DEF_INIT_VALUE;
                    m_SelectItemKEY = CSReadOnly.DEF_BASE_VALUE;
                    OnSelectGridItem(m_SelectItemKEY, false);
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.MATERIAL: // 재료
                {
                    m_IsMultipleSelect = false;
                    m_SelectItemUID = CSReadOnly.DEF_INIT_VALUE;
                    m_SelectItemKEY = CSReadOnly.DEF_BASE_VALUE;
                    OnSelectGridItem(m_SelectItemKEY, false);
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.REINFORCE: // 강화소
                {
                    m_IsMultipleSelect = false;
                    m_SelectItemUID = GetDefaultSelectUID();
                    m_SelectItemKEY = GetDefaultSelectKEY();
                    OnSelectGridItem(m_SelectItemKEY, true);
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.PROMOTION: // 승급
                {
                    m_IsMultipleSelect = false;
                    m_SelectItemUID = GetDefaultSelectUID();
                    m_SelectItemKEY = GetDefaultSelectKEY();
                    OnSelectGridItem(m_SelectItemKEY, true);
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.REMODEL: // 개조
                {
                    m_IsMultipleSelect = false;
                    m_SelectItemUID = GetDefaultSelectUID();
                    m_SelectItemKEY = GetDefaultSelectKEY();
                    OnSelectGridItem(m_SelectItemKEY, true);
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.ENCHANT: // 마법부여
                {
                    m_IsMultipleSelect = false;
                    m_SelectItemUID = GetDefaultSelectUID();
                    m_SelectItemKEY = GetDefaultSelectKEY();
                    OnSelectGridItem(m_SelectItemKEY, true);
                }
                break;
            default:
                break;
        }
    }

    //--------------------------------------------------------------------------------------------
    // 장착아이템전환
    void SetEquipItemToggle(CSEnum.INVENTORY.WINDOW_TYPE a_Type)
    {
        // The equipped-items switch is shown, and set to m_IsEquipItemState, only in equip and the
        // crafting modes; sell, analyze and material hide it and turn it off; jewel modes leave it
        // as it is.
        string obj = "g4_1_3_4_StateUI";

        switch (a_Type)
        {
            case CSEnum.INVENTORY.WINDOW_TYPE.EQUIP: // 장비
                {
                    OnSetToggleState(obj, true, m_IsEquipItemState);
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.SELL: // 판매조각
                {
                    OnSetToggleState(obj, false, false);
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.ANALYZE: // 분석조각
                {
                    OnSetToggleState(obj, false, false);
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.MATERIAL: // 재료
                {
                    OnSetToggleState(obj, false, false);
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.REINFORCE: // 강화소
                {
                    OnSetToggleState(obj, true, m_IsEquipItemState);
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.PROMOTION: // 승급
                {
                    OnSetToggleState(obj, true, m_IsEquipItemState);
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.ENCHANT: // 마법부여
                {
                    OnSetToggleState(obj, true, m_IsEquipItemState);
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.REMODEL: // 개조
                {
                    OnSetToggleState(obj, true, m_IsEquipItemState);
                }
                break;
            default:
                break;
        }
    }

    //--------------------------------------------------------------------------------------------
    // @토글상태변경
    void OnSetToggleState(string a_Name, bool a_IsActive, bool a_IsEnable)
    {
        // Changes the toggle only when its value differs from a_IsEnable and the object's active
        // state only when it differs from a_IsActive, so a toggle already in the wanted state gets
        // no ToggleOn or ToggleOff call; a missing object is ignored.
        GameObject obj = FindGameObject(a_Name);

        if (obj != null)
        {
            UIToggle toggle = obj.GetComponentInChildren<UIToggle>();

            // 적용
            if (toggle != null)
            {
                if (a_IsEnable)
                {
                    if (toggle.value == false)
                    {
                        // 적용
                        TSingleton<CSUtilManager>.Instance.ToggleOn(toggle);
                    }
                }
                else
                {
                    if (toggle.value == true)
                    {
                        // 적용
                        TSingleton<CSUtilManager>.Instance.ToggleOff(toggle);
                    }
                }
            }
            if (obj.activeSelf != a_IsActive)
            {
                obj.SetActive(a_IsActive);
            }
        }
    }

    //--------------------------------------------------------------------------------------------
    // 장착아이템상태
    void SetEquipItemState(bool a_IsState)
    {
        m_IsEquipItemState = a_IsState;
    }

    //--------------------------------------------------------------------------------------------
    void SetSelectItemID(long a_UID)
    {
        // Stores the UID and looks up its cell key in the current grid data; if the UID is not
        // found, the previous key stays.
        m_SelectItemUID = a_UID;
        if (m_ItemGrid != null)
        {
            List<IReuseCellData> dataList = m_ItemGrid.DataList;
            if (dataList != null)
            {
                for (int i = 0; i < dataList.Count; i++)
                {
                    UIReuseContentsData data = (UIReuseContentsData)dataList[i];
                    long uid = data.GetParam(0); // itemUID
                    if (uid == m_SelectItemUID)
                    {
                        m_SelectItemKEY = data.GetKeyValue();
                        break;
                    }
                }
            }
        }
    }

    //--------------------------------------------------------------------------------------------
    // 처음슬롯이보여지도록셋
    long GetDefaultSelectUID()
    {
        // Keeps an existing selection; otherwise takes the UID of cell 0, which may be no item at
        // all if that slot is empty. Without a grid it returns DEF_INIT_VALUE.
        long uid = CSReadOnly.DEF_INIT_VALUE;
        if (m_ItemGrid != null)
        {
            if (m_SelectItemUID > CSReadOnly.DEF_INIT_VALUE)
            {
                uid = m_SelectItemUID;
            }
            else
            {
                UIReuseContentsData contentsData = (UIReuseContentsData)m_ItemGrid.GetCellData(0);
                if (contentsData != null)
                {
                    uid = contentsData.GetParam(0); // itemUID
                }
            }
        }
        return uid;
    }

    //--------------------------------------------------------------------------------------------
    // 처음슬롯이보여지도록셋
    long GetDefaultSelectKEY()
    {
        // Key of m_SelectItemUID in the data list, or DEF_BASE_VALUE when there is no selection,
        // no grid, or no matching cell.
        long key = CSReadOnly.DEF_BASE_VALUE;
        if (m_SelectItemUID > CSReadOnly.DEF_INIT_VALUE)
        {
            if (m_ItemGrid != null)
            {
                List<IReuseCellData> dataList = m_ItemGrid.DataList;
                if (dataList != null)
                {
                    for (int i = 0; i < dataList.Count; i++)
                    {
                        UIReuseContentsData data = (UIReuseContentsData)dataList[i];
                        long uid = data.GetParam(0); // itemUID
                        if (uid == m_SelectItemUID)
                        {
                            key = data.GetKeyValue();
                            break;
                        }
                    }
                }
            }
        }
        return key;
    }

    //--------------------------------------------------------------------------------------------
    // 슬롯데이터색
    void OnSelectGridItem(long a_Key, bool a_IsActive)
    {
        // Applies a selection like OnClickItem, but only if the cell with index a_Key is currently
        // instantiated; if it is scrolled out of view or missing, the method returns without
        // changing flags or selection lists. Parameter 3 of the key's data entry is read into
        // isNew before that search.
        if (m_ItemGrid != null && m_ItemGrid != null)
        {
            // 값세팅
            bool isNew = false;
            List<IReuseCellData> dataList = m_ItemGrid.DataList;
            if (dataList != null && dataList.Count > a_Key && a_Key >= 0)
            {
                long check = ((UIReuseContentsData)dataList[(int)a_Key]).GetParam(3);
                if (check == 1)
                {
                    isNew = true;
                }
            }

            // obj찾기
            GameObject obj = null;
            var cellLists = m_ItemGrid.CellListData;
            if (cellLists != null)
            {
                for (int i = 0; i < cellLists.Length; i++)
                {
                    int index = cellLists[i].Index;
                    if (index == a_Key)
                    {
                        obj = cellLists[i].gameObject;
                        break;
                    }
                }
            }
            if (obj == null)
            {
                return;
            }

            if (m_ItemGrid == null)
            {
                return;
            }

            // The key and UID used below come from the found cell's UIContents, not from a_Key.
            UIContents contents = obj.GetComponent<UIContents>();
            long key = contents.GetKeyValue();
            long uid = contents.GetParam(0);

            List<IReuseCellData> dataList2 = m_ItemGrid.DataList;
            if (dataList2 != null)
            {
                for (int i = 0; i < dataList2.Count; i++)
                {
                    UIReuseContentsData data = (UIReuseContentsData)dataList2[i];
                    if (i == key)
                    {
                        data.SetParam(1, 3); // 선택
                    }
                    else
                    {
                        data.SetParam(-1, 3); // 선택
                    }
                }
            }

            if (uid > 0)
            {
                OnUpdateNewIcon(obj);
                SetItemIconState(key, uid, null);
            }

            m_ItemGrid.UpdateAllCellData();
        }
    }

    //--------------------------------------------------------------------------------------------
    void OnCloseContentsUI()
    {
        // Closes every content and sub window of the inventory; Reset uses this, while
        // OnBackButton uses OnDeleteContentsUI, which deletes the same list.
        TSingleton<UIPrefabManager>.Instance.UIClose("g4_2");
        TSingleton<UIPrefabManager>.Instance.UIClose("g4_3");
        TSingleton<UIPrefabManager>.Instance.UIClose("g4_4");
        TSingleton<UIPrefabManager>.Instance.UIClose("g4_5");
        TSingleton<UIPrefabManager>.Instance.UIClose("g4_6");
        TSingleton<UIPrefabManager>.Instance.UIClose("g4_7");
        TSingleton<UIPrefabManager>.Instance.UIClose("g4_8");
        TSingleton<UIPrefabManager>.Instance.UIClose("g4_9");
        TSingleton<UIPrefabManager>.Instance.UIClose("g4_10");
        TSingleton<UIPrefabManager>.Instance.UIClose("g4_11");
        TSingleton<UIPrefabManager>.Instance.UIClose("g4_13");
        TSingleton<UIPrefabManager>.Instance.UIClose("g4_14");
        TSingleton<UIPrefabManager>.Instance.UIClose("g4_15");
        TSingleton<UIPrefabManager>.Instance.UIClose("g4_16");
        TSingleton<UIPrefabManager>.Instance.UIClose("g4_17");
        TSingleton<UIPrefabManager>.Instance.UIClose("g4_19");
        TSingleton<UIPrefabManager>.Instance.UIClose("g4_21");
    }

    //--------------------------------------------------------------------------------------------
    void OnDeleteContentsUI()
    {
        TSingleton<UIPrefabManager>.Instance.UIDelete("g4_2");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g4_3");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g4_4");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g4_5");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g4_6");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g4_7");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g4_8");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g4_9");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g4_10");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g4_11");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g4_13");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g4_14");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g4_15");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g4_16");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g4_17");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g4_19");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g4_21");
    }

    //--------------------------------------------------------------------------------------------
    List<long> GetItemList()
    {
        // Every grid build goes through here, so the list is always sorted by the current
        // m_SortType and m_Reverse and filtered by SortItemList.
        return SortItemList(GetGridItemUIDList(), m_SortType, m_Reverse);
    }

    //--------------------------------------------------------------------------------------------
    public void OnUpdateSort(CSEnum.INVENTORY.WINDOW_TYPE a_Type)
    {
        // Equip and the crafting modes keep the current sort; sell, analyze and material use GRADE
        // reversed; jewel modes change nothing.
        switch (a_Type)
        {
            case CSEnum.INVENTORY.WINDOW_TYPE.EQUIP: // 장비
                {
                    OnUpdateSortUI(a_Type, m_SortType, m_Reverse);
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.SELL: // 판매조각
                {
                    OnUpdateSortUI(a_Type, CSEnum.INVENTORY.SORT_TYPE.GRADE, true);
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.ANALYZE: // 분석조각
                {
                    OnUpdateSortUI(a_Type, CSEnum.INVENTORY.SORT_TYPE.GRADE, true);
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.MATERIAL: // 재료
                {
                    OnUpdateSortUI(a_Type, CSEnum.INVENTORY.SORT_TYPE.GRADE, true);
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.REINFORCE: // 강화소
                {
                    OnUpdateSortUI(a_Type, m_SortType, m_Reverse);
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.PROMOTION: // 승급
                {
                    OnUpdateSortUI(a_Type, m_SortType, m_Reverse);
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.ENCHANT: // 마법부여
                {
                    OnUpdateSortUI(a_Type, m_SortType, m_Reverse);
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.REMODEL: // 개조
                {
                    OnUpdateSortUI(a_Type, m_SortType, m_Reverse);
                }
                break;
            default:
                break;
        }
    }

    //--------------------------------------------------------------------------------------------
    void OnUpdateSortUI(CSEnum.INVENTORY.WINDOW_TYPE a_WindowType, CSEnum.INVENTORY.SORT_TYPE a_SortType, bool a_Reverse)
    {
        // 백업
        if (a_WindowType == CSEnum.INVENTORY.WINDOW_TYPE.EQUIP)
        {
            // Only in equip mode is the current sort backed up before being replaced; then the new
            // values are applied and the label and arrow image updated.
            m_SaveSortType = m_SortType;
            m_SaveReverse = m_Reverse;
        }

        // 적용
        m_SortType = a_SortType;
        m_Reverse = a_Reverse;

        SetSortTypeText(m_SortType);
        SetSortReverseImage(m_Reverse);
    }

    //--------------------------------------------------------------------------------------------
    // 정렬텍스트
    void SetSortTypeText(CSEnum.INVENTORY.SORT_TYPE a_SortType)
    {
        // The sort type travels as the message value to g4_1_3_3_1_Name, whose handler compares
        // keyValue with the sort types to choose its label.
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g4_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, (int)a_SortType, "g4_1_3_3_1_Name");
    }

    //--------------------------------------------------------------------------------------------
    // 정렬이미지
    void SetSortReverseImage(bool a_IsReverse)
    {
        // Reversed order flips the arrow sprite vertically; normal order shows it unflipped.
        UISprite sprite = GetUIGameObject("g4_1_3_3_2_Order").GetComponent<UISprite>();
        if (sprite != null)
        {
            if (a_IsReverse)
            {
                sprite.flip = UIBasicSprite.Flip.Vertically;
            }
            else
            {
                sprite.flip = UIBasicSprite.Flip.Nothing;
            }
        }
    }

    //--------------------------------------------------------------------------------------------
    List<long> SortItemList(List<long> a_List, CSEnum.INVENTORY.SORT_TYPE a_SortType, bool a_Reverse)
    {
        // 소팅컨트롤러
        CSSortingController sortingController = new CSSortingController();

        // 데이터입력
        if (a_List != null)
        {
            // Builds one sorting record per item: the UID, then the sort fields, then the enchant
            // level. UID 0 and items whose type is not an equip type are left out, so they never
            // reach the grid. GRADE adds the grade, ITEMTYPE adds 100 minus the type and then the
            // grade, and any other sort type adds nothing before the enchant level.
            List<long> itemUIDList = a_List;
            if (itemUIDList.Count > 0)
            {
                List<object> sortingDataList = new List<object>();
                for (int i = 0; i < itemUIDList.Count; i++)
                {
                    long itemUID = itemUIDList[i];
                    if (itemUID != 0)
                    {
                        sortingDataList.Clear();
                        sortingDataList.Add(itemUID);
                        long itemType = CSItemBasicInfo.Instance.GetItemType(itemUID);
                        if (CSItemBasicInfo.Instance.IsEquipType(itemType))
                        {
                            long curGrade = CSItemBasicInfo.Instance.GetItemCurrGrade(itemUID);
                            long curEnchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(itemUID);

                            switch (a_SortType)
                            {
                                case CSEnum.INVENTORY.SORT_TYPE.GRADE:
                                    sortingDataList.Add(curGrade);
                                    break;
                                case CSEnum.INVENTORY.SORT_TYPE.ITEMTYPE:
                                    // Example: type 3, grade 5 and enchant 2 under ITEMTYPE give
                                    // the record [uid, 97, 5, 2]; a larger type number gives a
                                    // smaller value here.
                                    long typeVal = 100 - itemType;
                                    
                                    sortingDataList.Add(typeVal);
                                    sortingDataList.Add(curGrade);
                                    break;
                                default:
                                    break;
                            }
                            sortingDataList.Add(curEnchantLV);
                            sortingController.AddSortingData<CSSortingData>(sortingDataList);
                        }
                    }
                }
                // Sorting runs once after all records are added; with a null or empty input list,
                // the key list of the empty controller is returned.
                sortingController.OnSortingData(a_Reverse);
            }
        }

        return sortingController.GetKeyList();
    }

    //--------------------------------------------------------------------------------------------
    void OnUpdatecontentsTab(CSEnum.INVENTORY.WINDOW_TYPE a_Type)
    {
        // 토글초기화
        UIToggle toggle = UIToggle.GetActiveToggle(2);
        // Whatever toggle is active in group 2 is turned off first, then the tab for the mode is
        // turned on; the four crafting modes all map to the Equip tab.
        if (toggle)
        {
            TSingleton<CSUtilManager>.Instance.ToggleOff(toggle);
        }

        string objName = string.Empty;
        switch (a_Type)
        {
            case CSEnum.INVENTORY.WINDOW_TYPE.EQUIP: // 장비
                {
                    objName = "g4_1_2_1_1_Equip";
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.SELL: // 판매조각
                {
                    objName = "g4_1_2_1_2_Sell";
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.ANALYZE: // 분석조각
                {
                    objName = "g4_1_2_1_3_Analyze";
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.MATERIAL: // 재료
                {
                    objName = "g4_1_2_1_4_Material";
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.REINFORCE: // 강화소
                {
                    objName = "g4_1_2_1_1_Equip";
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.PROMOTION: // 승급
                {
                    objName = "g4_1_2_1_1_Equip";
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.ENCHANT: // 마법부여
                {
                    objName = "g4_1_2_1_1_Equip";
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.REMODEL: // 개조
                {
                    objName = "g4_1_2_1_1_Equip";
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.JEWEL: // 보석
                {
                    objName = "g4_1_2_1_5_Jewel";
                }
                break;
            case CSEnum.INVENTORY.WINDOW_TYPE.JEWEL_DECOMP: // 보석분해
                {
                    objName = "g4_1_2_1_6_JewelDecomp";
                }
                break;
            default:
                break;
        }

        // 적용
        OnSetToggleState(objName, true, true);
    }

    //--------------------------------------------------------------------------------------------
    void OnUpdateSelectItem()
    {
        // Turns on the builder cell toggle for the single selected key when a key is set and that
        // toggle is off.
        if (m_SelectItemKEY > CSReadOnly.DEF_BASE_VALUE)
        {
            GameObject obj = m_EquipGridBuilder.GetChildByKeyValue(m_SelectItemKEY);
            if (obj != null)
            {
                UIToggle toggle = obj.GetComponentInChildren<UIToggle>();
                if (toggle != null)
                {
                    if (toggle.value == false)
                    {
                        // 적용
                        TSingleton<CSUtilManager>.Instance.ToggleOn(toggle);
                    }
                }
            }
        }
    }

    //--------------------------------------------------------------------------------------------
    void OnUpdateSelectItemAll()
    {
        // For each selected key that the builder can find, the cell's check flag is set through
        // OnCheckSelectItem.
        if (m_EquipGridBuilder != null)
        {
            // 체크
            for (int i = 0; i < m_SelectItemKEYList.Count; i++)
            {
                GameObject obj = m_EquipGridBuilder.GetChildByKeyValue(m_SelectItemKEYList[i]);
                if (obj != null)
                {
                    UIToggle toggle = obj.GetComponentInChildren<UIToggle>();
                    if (toggle != null)
                    {
                        // 적용
                        if (toggle.value == true)
                        {
                            // 적용
                            TSingleton<CSUtilManager>.Instance.ToggleOn(toggle);
                        }
                    }
                    // 아이템선택
                    OnCheckSelectItem(m_SelectItemKEYList[i], true);
                }
            }
        }
    }

    //--------------------------------------------------------------------------------------------
    void OnResetSelectItem()
    {
        // Turns off the builder toggle of the single selected key; without a builder or a selected
        // key nothing happens.
        if (m_SelectItemKEY > CSReadOnly.DEF_BASE_VALUE && m_EquipGridBuilder != null)
        {
            GameObject obj = m_EquipGridBuilder.GetChildByKeyValue(m_SelectItemKEY);
            if (obj != null)
            {
                UIToggle toggle = obj.GetComponentInChildren<UIToggle>();
                if (toggle != null)
                {
                    if (toggle.value == true)
                    {
                        // 적용
                        TSingleton<CSUtilManager>.Instance.ToggleOff(toggle);
                    }
                }
            }
        }
    }

    //--------------------------------------------------------------------------------------------
    void OnResetSelectItemAll()
    {
        // 체크
        for (int i = 0; i < m_SelectItemKEYList.Count; i++)
        {
            // 아이템선택
            OnCheckSelectItem(m_SelectItemKEYList[i], false);
        }
    }

    //--------------------------------------------------------------------------------------------
    void OnUpdateGridDataItem()
    {
        // Recomputes the single key from the UID through the builder, only when there is a builder
        // and a real selection.
        if (m_EquipGridBuilder != null)
        {
            if (m_SelectItemUID > CSReadOnly.DEF_INIT_VALUE)
            {
                // UI 아이템 Key값 (캐시)
                m_SelectItemKEY = m_EquipGridBuilder.GetChild_Key(m_SelectItemUID);
            }
        }
    }

    //--------------------------------------------------------------------------------------------
    void OnUpdateGridDataItemList()
    {
        if (m_EquipGridBuilder != null)
        {
            // Rebuilds the key list from the UID list through the builder; UIDs whose key is not
            // above DEF_BASE_VALUE are left out, so the key list can end up shorter than the UID
            // list.
            m_SelectItemKEYList.Clear();

            long key = CSReadOnly.DEF_BASE_VALUE;
            for (int i = 0; i < m_SelectItemUIDList.Count; i++)
            {
                // UI 아이템 Key값 (캐시)
                key = m_EquipGridBuilder.GetChild_Key(m_SelectItemUIDList[i]);

                if (key > CSReadOnly.DEF_BASE_VALUE)
                {
                    m_SelectItemKEYList.Add(key);
                }
            }
        }
    }

    //--------------------------------------------------------------------------------------------
    void OnResetDataItem()
    {
        // Back to the nothing-selected values; grid toggles and flags are not touched here, which
        // OnResetSelectItem and OnResetSelectItemAll handle.
        m_SelectItemUID = CSReadOnly.DEF_INIT_VALUE;
        m_SelectItemKEY = CSReadOnly.DEF_BASE_VALUE;
    }

    //--------------------------------------------------------------------------------------------
    void OnResetDataItemAll()
    {
        // Empties both multi-select lists; callers run OnResetSelectItemAll first, since it
        // unchecks cells by walking the key list that this clears.
        m_SelectItemUIDList.Clear();
        m_SelectItemKEYList.Clear();
    }

    //--------------------------------------------------------------------------------------------
    void OnResetGridToggle()
    {
        // For each selected UID, finds its key in the grid data (-1 if absent) and runs
        // SetItemIconState again; in multi-select mode that takes a held UID back out and unchecks
        // its cell.
        if (m_EquipGridBuilder != null)
        {
            for (int i = 0; i < m_SelectItemUIDList.Count; i++)
            {
                long itemUID = m_SelectItemUIDList[i];
                if (itemUID > 0)
                {
                    long key = -1;
                    List<IReuseCellData> dataList = m_ItemGrid.DataList;
                    if (dataList != null)
                    {
                        for (int j = 0; j < dataList.Count; j++)
                        {
                            UIReuseContentsData data = (UIReuseContentsData)dataList[j];
                            if (data.GetParam(0) == itemUID)
                            {
                                key = data.GetKeyValue();
                                break;
                            }
                        }
                    }

                    SetItemIconState(key, itemUID, null);
                }
            }
        }
    }

    //--------------------------------------------------------------------------------------------
    void OnUpdateAutoSelectList()
    {
        // Selects items in sorted order until DEF_ITEM_MULTIPLE_COUNT_MAX are held, e.g. with a
        // cap of 10 the first 10 UIDs of GetItemList are checked. The selection lists are expected
        // to be empty, as OnUpdateAutoSelect clears them first.
        if (m_ItemGrid == null)
        {
            return;
        }

        List<long> itemList = GetItemList();

        for (int i = 0; i < itemList.Count; i++)
        {
            if (m_SelectItemUIDList.Count < CSReadOnly.DEF_ITEM_MULTIPLE_COUNT_MAX)
            {
                long itemUID = itemList[i];

                if (itemUID > 0)
                {
                    long key = -1;
                    List<IReuseCellData> dataList = m_ItemGrid.DataList;
                    if (dataList != null)
                    {
                        for (int j = 0; j < dataList.Count; j++)
                        {
                            UIReuseContentsData data = (UIReuseContentsData)dataList[j];
                            if (data.GetParam(0) == itemUID)
                            {
                                key = data.GetKeyValue();
                                break;
                            }
                        }
                    }

                    SetItemIconState(key, itemUID, null);
                }
            }
        }
    }

    //--------------------------------------------------------------------------------------------
    public void SetSortType(CSEnum.INVENTORY.SORT_TYPE a_Type)
    {
        // Stores the new sort type, backs it up in equip mode, rebuilds the grid with it and
        // updates the label; the rebuild comes after the field is set because GetItemList reads
        // it.
        m_SortType = a_Type;

        if (m_InventoryType == CSEnum.INVENTORY.WINDOW_TYPE.EQUIP)
        {
            m_SaveSortType = m_SortType;
        }

        OnUpdateSortingUI();

        SetSortTypeText(m_SortType);
    }

    //--------------------------------------------------------------------------------------------
    public void SetSortReverse(bool a_Reverse)
    {
        // Same steps for the direction: store, back up in equip mode, rebuild, then flip the arrow
        // image.
        m_Reverse = a_Reverse;

        if (m_InventoryType == CSEnum.INVENTORY.WINDOW_TYPE.EQUIP)
        {
            m_SaveReverse = m_Reverse;
        }

        OnUpdateSortingUI();

        SetSortReverseImage(m_Reverse);
    }

    //--------------------------------------------------------------------------------------------
    public void OnResetSortUI()
    {
        // Restores the equip sort from the backup and resets the backup to GRADE and not reversed;
        // OnOpenUI(EQUIP) then backs the restored sort up again through OnUpdateSort.
        m_SortType = m_SaveSortType;
        m_Reverse = m_SaveReverse;
        m_SaveSortType = CSEnum.INVENTORY.SORT_TYPE.GRADE;
        m_SaveReverse = false;

        SetSortTypeText(m_SortType);
        SetSortReverseImage(m_Reverse);
    }

    //--------------------------------------------------------------------------------------------
    public void OnUpdateSortingUI()
    {
        // 아이템재정렬
        OnResetSelectItem();
        // Cell flags are cleared before the rebuild because keys change with the new order. In the
        // crafting modes the single selection survives: UpdateItemList runs first so
        // SetSelectItemID finds the UID's new key, and the grid scrolls to it; in other modes
        // selections are dropped and the view returns to the start.
        OnResetSelectItemAll();
        UpdateItemList();

        if (m_InventoryType != CSEnum.INVENTORY.WINDOW_TYPE.REINFORCE
         && m_InventoryType != CSEnum.INVENTORY.WINDOW_TYPE.PROMOTION
         && m_InventoryType != CSEnum.INVENTORY.WINDOW_TYPE.REMODEL
         && m_InventoryType != CSEnum.INVENTORY.WINDOW_TYPE.ENCHANT)
        {
            OnResetDataItem();
            OnResetDataItemAll();
            OnUpdateScrollView(m_ItemGrid.gameObject);
        }
        else
        {
            // 데이터세팅
            SetSelectItemID(m_SelectItemUID);
            OnUpdateScroll(m_SelectItemUID);
        }

        OnUpdateContentsUI();
    }

    //--------------------------------------------------------------------------------------------
    public void OnChangeTab(CSEnum.INVENTORY.WINDOW_TYPE a_Type)
    {
        // Reloads the current mode: closes the side windows, drops all selections, rebuilds the
        // grid from the start and reopens the contents for m_InventoryType.
        OnCloseContentsUI();

        // 아이템선택False
        OnResetSelectItem();
        OnResetSelectItemAll();
        OnResetDataItem();
        OnResetDataItemAll();

        // 아이템슬롯
        UpdateItemList();
        if (m_ItemGrid != null)
        {
            OnUpdateScrollView(m_ItemGrid.gameObject);
        }

        OnUpdateContentsUI();
    }

    //--------------------------------------------------------------------------------------------
    public void OnOpenUI(CSEnum.INVENTORY.WINDOW_TYPE a_Type, bool equipItemState = false)
    {
        // Main entry: the mode, the equipped flag and the equipped-items switch are set first
        // because the sort, the list and the contents all read them; the side windows are closed
        // before the sort and rebuild, and OnUpdateContentsUI reopens the one for the mode.
        SetInventoryType(a_Type);
        SetEquipItemState(equipItemState);
        SetEquipItemToggle(a_Type); //탭만변경!

        OnUpdatecontentsTab(a_Type);
        OnCloseContentsUI();

        // 캐릭터정렬값으로 설정
        OnUpdateSort(a_Type);

        // 아이템선택False
        OnResetSelectItem();
        OnResetSelectItemAll();
        OnResetDataItem();
        OnResetDataItemAll();

        // 아이템슬롯
        UpdateItemList();
        if (m_ItemGrid != null)
        {
            OnUpdateScrollView(m_ItemGrid.gameObject);
        }

        // 컨텐츠
        OnUpdateContentsUI();
    }

    //--------------------------------------------------------------------------------------------
    public void OnSelectItemUI(CSEnum.INVENTORY.WINDOW_TYPE a_Type, long a_UID, bool a_IsEquipItem = false)
    {
        // Like OnOpenUI but pre-selects a_UID. SetSelectItemID runs before the rebuild, so the key
        // it finds comes from the grid's earlier contents; for equip and the crafting modes
        // OnUpdateContentsData later recomputes the key from the rebuilt grid through
        // GetDefaultSelectKEY, and OnUpdateScroll brings the item into view.
        SetInventoryType(a_Type);
        SetEquipItemState(a_IsEquipItem);
        SetEquipItemToggle(a_Type);

        OnUpdatecontentsTab(a_Type);
        OnCloseContentsUI();

        // 캐릭터정렬값으로 설정
        OnUpdateSort(a_Type);

        // 아이템선택False
        OnResetSelectItem();
        OnResetSelectItemAll();
        OnResetDataItem();
        OnResetDataItemAll();

        // 데이터세팅
        SetSelectItemID(a_UID);

        // 아이템슬롯
        UpdateItemList();
        OnUpdateScroll(a_UID);

        // 컨텐츠
        OnUpdateContentsUI();
    }

    //--------------------------------------------------------------------------------------------
    public void SetInventoryType(CSEnum.INVENTORY.WINDOW_TYPE a_Type)
    {
        // Also derives m_InvenSubType, which the InventoryType property setter does not, so this
        // is the call to use when the Equip tab handler must see the right subtype.
        m_InventoryType = a_Type;
        m_InvenSubType = CSEnum.INVENTORY.EQUIP_SUBTYPE.NONE;

        if (a_Type == CSEnum.INVENTORY.WINDOW_TYPE.REINFORCE)
        {
            m_InvenSubType = CSEnum.INVENTORY.EQUIP_SUBTYPE.REINFORCE;
        }
        else if (a_Type == CSEnum.INVENTORY.WINDOW_TYPE.PROMOTION)
        {
            m_InvenSubType = CSEnum.INVENTORY.EQUIP_SUBTYPE.PROMOTION;
        }
        else if (a_Type == CSEnum.INVENTORY.WINDOW_TYPE.REMODEL)
        {
            m_InvenSubType = CSEnum.INVENTORY.EQUIP_SUBTYPE.REMODEL;
        }
        else if (a_Type == CSEnum.INVENTORY.WINDOW_TYPE.ENCHANT)
        {
            m_InvenSubType = CSEnum.INVENTORY.EQUIP_SUBTYPE.ENCHANT;
        }
    }

    //--------------------------------------------------------------------------------------------
    public List<long> GetSelectItemUIDList()
    {
        // Returns the live list, not a copy; changes made by the caller affect the selection state
        // here.
        return m_SelectItemUIDList;
    }

    //--------------------------------------------------------------------------------------------
    public void OnUpdateSelectUI(long a_UID)
    {
        // Finds the UID's key in the grid (-1 if absent), applies it with SetItemIconState and
        // refreshes the contents; a UID not above 0 or a missing grid does nothing.
        if (m_ItemGrid == null)
        {
            return;
        }

        // 아이템선택
        if (a_UID <= 0)
        {
            return;
        }

        long key = -1;
        long uid = a_UID;

        List<IReuseCellData> dataList = m_ItemGrid.DataList;
        if (dataList != null)
        {
            for (int i = 0; i < dataList.Count; i++)
            {
                UIReuseContentsData data = (UIReuseContentsData)dataList[i];
                if (data.GetParam(0) == a_UID)
                {
                   key = data.GetKeyValue();
                    break;
                }
            }
        }

        SetItemIconState(key, uid, null);

        // 컨텐츠
        OnUpdateContentsUI();
    }

    //--------------------------------------------------------------------------------------------
    public void OnUpdateAutoSelect()
    {
        // 아이템선택False
        OnResetGridToggle();
        // OnResetGridToggle runs before the list reset so the held UIDs are still there to walk;
        // then all selection state is cleared and OnUpdateAutoSelectList fills it afresh before
        // the side window refreshes.
        OnResetSelectItem();
        OnResetSelectItemAll();
        OnResetDataItem();
        OnResetDataItemAll();

        // 아이템선택
        OnUpdateAutoSelectList();

        OnUpdateContentsUI();
    }

    /// <summary>
    /// Pointer position recorded at the last press, compared by Update.
    /// </summary>
    private Vector3 currentTouchPos;
    /// <summary>
    /// True from the moment the long-press popup opens until OnReleaseItem runs.
    /// </summary>
    private bool isOpenItemInfo = false;
    public void Update()
    {
        // While s1_1 is not active, moving the pointer more than 20 units from the press position
        // with the popup open closes it; a press at (100, 200) moved to (115, 215) is about 21.2
        // away and closes it.
        if (!TSingleton<UIPrefabManager>.Instance.IsUIActivate("s1_1"))
        {
            Vector3 curTouch = Input.mousePosition;
            if((curTouch-currentTouchPos).magnitude > 20.0f)
            {
                if(isOpenItemInfo)
                    OnReleaseItem(null);
            }
        }
    }
}

/*
 * Builds the commander list screen for the player's nation. For the current window mode it filters
 * the commander UIDs, groups and sorts them, and loads them into a reusable grid. Per-control
 * callbacks then turn each cell's stored UID into sprite names, texts, alpha and drag state.
 * InitUIManager registers those callbacks together with the button, toggle and drag-drop handlers,
 * and OnOpenUI stores the mode in m_CommanderType. OnUpdateUI then refreshes labels, rebuilds the
 * grid through UpdateCmdList and opens that mode's companion window. Selection is held in
 * m_SelectUID (the focused commander) and m_SelectUIDList (checked materials or sale items), and
 * cells show it through param slots 3 and 1 of their data followed by UpdateCellData; sorting and
 * the m_SelectedMinGrade filter are applied to every bucket through GetCommanderSortList, and
 * requests go out through CSGamePacket.
 */
using UnityEngine;
using LanvoTra;
using System.Collections.Generic;

/// <summary>
/// The per-control callbacks below all have one shape. Each receives the control's GameObject plus
/// the key name and key value of the triggering cell or message, and sets a_ResultType to say
/// whether the returned string is a sprite name (ImageName), display text (StringName) or ignored
/// (None). Some also change the control directly. Grid cell callbacks treat a_KeyValue as the
/// cell's list index and read the commander UID from param 0 of m_CmdGrid's data at that index,
/// where 0 marks an empty padded slot.
/// </summary>
public class CSG3_1 : CSHUDController
{
    /// <summary>
    /// Set by the first OnOpenUI call, which sets the title, opens the top HUD and starts the
    /// background track; Reset clears it so the next OnOpenUI performs that setup again.
    /// </summary>
    private bool _IsInit;
    
	/* Init State */
	private UIReuseGrid m_CmdGrid;
	/// <summary>
	/// Base ID of the squad group. Squad TIDs are formed as this value plus a toggle index of 1 to
	/// 3, so group 10 with toggle 2 gives TID 12, and ResetToggleState reverses the sum (12 - 10 =
	/// 2) to choose which toggle to light.
	/// </summary>
	private long m_SquadGID = 10;
    /// <summary>
    /// The squad currently shown. Reset and OnInitUI replace the initial value with the nation's
    /// current squad TID for group 10. Squad membership tests, the formation labels and both squad
    /// packets use this value.
    /// </summary>
    private long m_SquadTID = 11;
    /// <summary>
    /// UID of the single focused commander, DEF_INIT_VALUE when none. In the material modes it also
    /// serves as the target commander: GetCommanderUIDList offers candidate targets while it is
    /// unset and candidate materials once it holds a UID, and several paths overwrite it with
    /// SelectUID read from the g3_7 window.
    /// </summary>
    private long m_SelectUID = CSReadOnly.DEF_INIT_VALUE;
    /// <summary>
    /// UIDs checked as materials or sale items. OnUpdateCommanderUI_Check adds an entry only when
    /// absent and removes it on uncheck, while OnUpdateAutoSelectKEYList adds directly after
    /// OnResetSelectData has emptied the list. GetSelectKEYListUID returns this same list object,
    /// so callers that uncheck while iterating must copy it first.
    /// </summary>
    private List<long> m_SelectUIDList = new List<long>();
    /// <summary>
    /// Rest position of the formation panel when closed; OnCloseFormationMode snaps the panel here
    /// and does nothing when it already sits here.
    /// </summary>
    private Vector3 m_StartPos = new Vector3(0f, 400f, 0f);		// Top : 400
    /// <summary>
    /// Open position of the formation panel. OnOpenFormationMode tweens to it and skips everything
    /// when the panel is already here. That check is what stops the rebuild run at the end of its
    /// own tween from starting the tween again.
    /// </summary>
    private Vector3 m_EndedPos = new Vector3(0f, 240f, 0f);		// Middle : 240

    /* WindowType State */
    private CSEnum.COMMANDER.WINDOW_TYPE m_CommanderType = CSEnum.COMMANDER.WINDOW_TYPE.INFO;
    /// <summary>
    /// Current sort key and, with m_Reverse below, the only sort settings GetCommanderSortList
    /// reads; m_CommanderType above is the mode every list build and cell callback branches on.
    /// SetSortType and SetSortReverse rebuild the list at once, whereas OnUpdateSortUI and
    /// OnUpdateSortReadyUI only change the label and arrow and leave the rebuild to their callers.
    /// </summary>
    private CSEnum.COMMANDER.SORT_TYPE m_SortType = CSEnum.COMMANDER.SORT_TYPE.GRADE;
    /// <summary>
    /// True asks CSSortingController.OnSortingData for the reversed order; SetSortReverseImage
    /// shows it by flipping the sort button sprite vertically.
    /// </summary>
    private bool m_Reverse = false;
    /// <summary>
    /// Sort settings saved by OnUpdateSortUI just before a mode forces its own sort, and copied
    /// back into m_SortType and m_Reverse by OnCloseUI. Example: sorting by LEVEL, not reversed, in
    /// INFO, then pressing the sell button saves LEVEL/false and shows GRADE/true; OnCloseUI for
    /// SELL restores LEVEL/false.
    /// </summary>
    private CSEnum.COMMANDER.SORT_TYPE m_SaveSortType = CSEnum.COMMANDER.SORT_TYPE.GRADE;
    /// <summary>
    /// OnCloseUI sets this to true after restoring, while Reset sets it to false, so the saved
    /// direction after a close differs from the one after a full reset.
    /// </summary>
    private bool m_SaveReverse = false;
    
    /* Grand Information */
    private long m_SelectedMinGrade = 1;
    
    /// <summary>
    /// Hands teardown to Release when Unity destroys this component.
    /// </summary>
    protected override void OnDestroy()
    {
        Release();
    }
	
    public override void OnBackButton()
    {
        // Closes the screen in a fixed order: each child and companion window this screen can open
        // is deleted by prefab name, then this window itself, then the previous background track
        // resumes.
        TSingleton<UIPrefabManager>.Instance.UIDelete("g3_4");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g3_7");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g3_13");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g3_14");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g3_15");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g3_16");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g3_17");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g3_18");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g3_19");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g3_24");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g3_33");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g3_34");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g3_35");

        TSingleton<UIPrefabManager>.Instance.UIDelete("g3_2");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g3_8");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g3_9");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g3_10");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g3_30");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g3_31");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g3_32");

        // name is this component's GameObject name, so the screen itself is removed only after all
        // the windows listed above.
        TSingleton<UIPrefabManager>.Instance.UIDelete(name);

        // Pairs with OnOpenUI, which starts its own background track directly on the first open
        // after Reset.
        TSingleton<CSSoundManager>.Instance.OnPlaySoundPrevBG();
    }
	
    public override void Reset()
    {
        // Base state is reset first. The fields below then return to their initializer values,
        // except that m_SquadTID is re-read from the nation instead of going back to 11.
        base.Reset();

        m_SelectUID = CSReadOnly.DEF_INIT_VALUE;
        
        m_SelectUIDList.Clear();
        
        // 타입 설정 값 초기화.
        m_CommanderType = CSEnum.COMMANDER.WINDOW_TYPE.INFO;
        m_SortType = CSEnum.COMMANDER.SORT_TYPE.GRADE;
        m_Reverse = false;
        
        m_SaveSortType = CSEnum.COMMANDER.SORT_TYPE.GRADE;
        m_SaveReverse = false;
        
        m_SelectedMinGrade = 1;

        m_SquadGID = 10;
        // Has to come before ResetToggleState below, which lights the toggle whose index is
        // m_SquadTID - m_SquadGID; with the old TID the wrong toggle would be lit.
        m_SquadTID = CSPlayer.Instance.GetPlayerNation().GetCurrentSquadTID(m_SquadGID);
        
        // Closing the g3_5 and g3_6 info windows and resetting both toggle groups keeps the
        // visible controls in line with the cleared selection and restored squad.
        OnCloseCommanderInfoUI();
        ResetToggleState();
        ResetChangeToggleState();
        
        // The cached grid is emptied and dropped, so the next UpdateCmdList caches whichever grid
        // it finds and fills it from scratch; until then every cell callback sees m_CmdGrid as
        // null and returns its default.
        if (m_CmdGrid)
        {
            m_CmdGrid.ClearItem(true);
            m_CmdGrid = null;
        }

		// The next OnOpenUI call then sets the title, HUD and background track again.
		_IsInit = false;
    }

    // ---------------------------------------------------------------------------------------------------
    // UIManager2 관련...
    // ---------------------------------------------------------------------------------------------------
	protected override void InitUIManager()
    {
        // Maps each control name to the callback that supplies its sprite name or text. The
        // g3_1_2_2_1_1_1_0_* entries are the grid cell controls, whose callbacks look up their
        // commander by cell index in m_CmdGrid. The others are fixed labels and markers that read
        // screen state such as m_SquadTID, m_CommanderType and m_SelectedMinGrade.
        SpecialControlHandler.Add("g3_1_1_0_1_Label", Onxxx_g3_1_1_0_1_Label);
        SpecialControlHandler.Add("g3_1_1_5_MessageBtn", Onxxx_OnRegisterAlarm);
        SpecialControlHandler.Add("g3_1_2_1_1_1_1_Name", Onxxx_g3_1_2_1_1_1_1_Name);
        SpecialControlHandler.Add("g3_1_2_1_1_2_1_1_Name", Onxxx_g3_1_2_1_1_2_1_1_Name);
        SpecialControlHandler.Add("g3_1_2_1_1_2_2_1_Name", Onxxx_g3_1_2_1_1_2_2_1_Name);
        SpecialControlHandler.Add("g3_1_2_1_1_2_3_1_Name", Onxxx_g3_1_2_1_1_2_3_1_Name);
        SpecialControlHandler.Add("g3_1_2_1_2_1_1_1_1_Name", Onxxx_g3_1_2_1_2_1_1_1_1_Name);
        SpecialControlHandler.Add("g3_1_2_1_2_1_1_2_1_Label", Onxxx_g3_1_2_1_2_1_1_2_1_Label);
        SpecialControlHandler.Add("g3_1_2_1_2_1_2_1_1_Name", Onxxx_g3_1_2_1_2_1_2_1_1_Name);
        SpecialControlHandler.Add("g3_1_2_1_2_1_2_2_1_Label", Onxxx_g3_1_2_1_2_1_2_2_1_Label);
        SpecialControlHandler.Add("g3_1_2_1_2_2_1_1_Name", Onxxx_g3_1_2_1_2_2_1_1_Name);
        SpecialControlHandler.Add("g3_1_2_1_2_2_1_1_1_Name", Onxxx_g3_1_2_1_2_2_1_1_1_Name);
        SpecialControlHandler.Add("g3_1_2_1_2_2_2_1_1_Name", Onxxx_g3_1_2_1_2_2_2_1_1_Name);
        SpecialControlHandler.Add("g3_1_2_1_2_2_2_2_1_Name", Onxxx_g3_1_2_1_2_2_2_2_1_Name);
        SpecialControlHandler.Add("g3_1_2_1_2_2_1_3_1_Offence", Onxxx_g3_1_2_1_2_2_1_3_1_Offence);
        SpecialControlHandler.Add("g3_1_2_1_2_2_1_3_1_2_1_FG", Onxxx_g3_1_2_1_2_2_1_3_1_2_1_FG);
        SpecialControlHandler.Add("g3_1_2_1_2_2_1_3_1_3_Desc", Onxxx_g3_1_2_1_2_2_1_3_1_3_Desc);
        SpecialControlHandler.Add("g3_1_2_1_2_2_1_3_1_5_Cursor", Onxxx_g3_1_2_1_2_2_1_3_1_5_Cursor);
        SpecialControlHandler.Add("g3_1_2_1_2_2_1_3_2_Defence", Onxxx_g3_1_2_1_2_2_1_3_2_Defence);
        SpecialControlHandler.Add("g3_1_2_1_2_2_1_3_2_2_1_FG", Onxxx_g3_1_2_1_2_2_1_3_2_2_1_FG);
        SpecialControlHandler.Add("g3_1_2_1_2_2_1_3_2_3_Desc", Onxxx_g3_1_2_1_2_2_1_3_2_3_Desc);
        SpecialControlHandler.Add("g3_1_2_2_1_1_1_0_BG", Onxxx_g3_1_2_2_1_1_1_0_BG);
        SpecialControlHandler.Add("g3_1_2_2_1_1_1_0_0_FG", Onxxx_g3_1_2_2_1_1_1_0_0_FG);
        SpecialControlHandler.Add("g3_1_2_2_1_1_1_0_1_1_Icon", Onxxx_g3_1_2_2_1_1_1_0_1_1_Icon);
        SpecialControlHandler.Add("g3_1_2_2_1_1_1_0_2_Enchant", Onxxx_g3_1_2_2_1_1_1_0_2_Enchant);
        SpecialControlHandler.Add("g3_1_2_2_1_1_1_0_3_Grade", Onxxx_g3_1_2_2_1_1_1_0_3_Grade);
        SpecialControlHandler.Add("g3_1_2_2_1_1_1_0_4_Check", Onxxx_g3_1_2_2_1_1_1_0_4_Check);
        SpecialControlHandler.Add("g3_1_2_2_1_1_1_0_5_Level", Onxxx_g3_1_2_2_1_1_1_0_5_Level);
        SpecialControlHandler.Add("g3_1_2_2_1_1_1_0_6_Mos", Onxxx_g3_1_2_2_1_1_1_0_6_Mos);
        SpecialControlHandler.Add("g3_1_2_2_1_1_1_0_7_Leader", Onxxx_g3_1_2_2_1_1_1_0_7_Leader);
        SpecialControlHandler.Add("g3_1_2_2_1_1_1_0_8_Lock", Onxxx_g3_1_2_2_1_1_1_0_8_Lock);
        SpecialControlHandler.Add("g3_1_2_2_1_1_1_0_9_1_Icon", Onxxx_g3_1_2_2_1_1_1_0_9_1_Icon);
        SpecialControlHandler.Add("g3_1_2_2_1_1_1_0_9_2_Name", Onxxx_g3_1_2_2_1_1_1_0_9_2_Name);
        SpecialControlHandler.Add("g3_1_2_2_1_1_1_0_10_Name", Onxxx_g3_1_2_2_1_1_1_0_10_Name);
        SpecialControlHandler.Add("g3_1_2_2_1_1_1_0_11_New", Onxxx_g3_1_2_2_1_1_1_0_11_New);
        SpecialControlHandler.Add("g3_1_2_2_1_1_1_0_12_Col", Onxxx_g3_1_2_2_1_1_1_0_12_Col);
        SpecialControlHandler.Add("g3_1_2_2_2_2_CountUI", Onxxx_g3_1_2_2_2_2_CountUI);
        SpecialControlHandler.Add("g3_1_2_2_2_2_1_Value", Onxxx_g3_1_2_2_2_2_1_Value);
        SpecialControlHandler.Add("g3_1_2_2_5_Desc", Onxxx_g3_1_2_2_5_Desc);
        SpecialControlHandler.Add("g3_1_2_2_2_1_1_Name", Onxxx_g3_1_2_2_2_1_1_Name);
        SpecialControlHandler.Add("g3_1_2_2_2_3_SelectGrade", Onxxx_g3_1_2_2_2_3_SelectGrade);
        SpecialControlHandler.Add("g3_1_2_2_2_3_0_0_Name", Onxxx_g3_1_2_2_2_3_0_0_Name);

        // Handler setup runs after the label map: buttons first, then toggles, then the drag-drop
        // hooks on the template cell.
        InitButtonHandler();
        InitToggleHandler();
        InitEventHandler();
    }
	
    /// <summary>
    /// Only UI_UPDATE_SQUAD is handled here, and it only stores group 10 and that group's current
    /// squad TID; toggles, labels and the list are not refreshed by this method. Every message,
    /// handled or not, is then passed on to the base class.
    /// </summary>
    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        if (a_MessageID == UIMessage.UI_UPDATE_SQUAD)
        {
            long a_SquadGID = 10;
            long a_SquadTID = CSPlayer.Instance.GetPlayerNation().GetCurrentSquadTID(a_SquadGID);

            SetSquadData(a_SquadGID, a_SquadTID);
        }

        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }
	
    protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
    {
        base.ToggleEventHandlerOnlyGrid(a_Param, a_GO);

        if (a_GO != null)
        {
            UIToggle a_Toggle = a_GO.GetComponent<UIToggle>();
            if (a_Toggle != null && a_Toggle.value == true)
            {
                long a_CMDUID = a_GO.GetComponent<UIContents>().GetKeyValue();
                
            }
        }
    }

    // ---------------------------------------------------------------------------------------------------
    // 사용자 함수 구현.
    // ---------------------------------------------------------------------------------------------------
    public void UpdateCmdList()
    {
        // Returns silently when the grid control or its UIReuseGrid is absent, leaving the
        // previous cell contents and m_CmdGrid unchanged.
        GameObject _grid = GetGameObject("g3_1_2_2_1_1_Grid");
        if (_grid == null)
        {
            return;
        }

        UIReuseGrid _ui_grid = _grid.GetComponent<UIReuseGrid>();
        if (_ui_grid == null)
        {
            return;
        }

        // The first grid found is cached for all cell callbacks and later builds do not replace
        // it; until this runs those callbacks find m_CmdGrid null and return their defaults.
        if (m_CmdGrid == null)
        {
            m_CmdGrid = _ui_grid;
        }

        // InitData runs only on a grid that reports it is not initialized yet, so later rebuilds
        // only clear and refill.
        if (!_ui_grid.IsInit())
        {
            _ui_grid.InitData(null);
        }

        _ui_grid.ClearItem(false);

        // For INFO the list is padded with zero UIDs up to the slot count, so free slots appear as
        // empty cells; the other modes give only real commanders.
        List<long> a_CMDUIDList = GetSlotList(m_CommanderType);
        int a_Range = a_CMDUIDList.Count;
        for (int a_KeyValue = 0; a_KeyValue < a_Range; a_KeyValue++)
        {
            // Each cell gets new data: key value is the list index, key name and param 0 are the
            // commander UID. Because the objects are new, the highlight (param 3) and check (param
            // 1) marks of the previous build are gone, which is why callers such as
            // SetSelectedMinGrade re-apply them through OnUpdateCurrSelectUI. Example: three
            // commanders and five slots give UIDs [a, b, c, 0, 0] at indices 0 to 4.
            UIReuseContentsData _data = new UIReuseContentsData();
            _data.SetKeyValue(a_KeyValue);
            _data.SetKeyName(a_CMDUIDList[a_KeyValue]);

            if (a_CMDUIDList.Count > a_KeyValue)
            {
                _data.SetParam(a_CMDUIDList[a_KeyValue], 0);
            }

            // Items are added without redrawing each one; the single UpdateAllCellData below
            // redraws every visible cell once the list is complete.
            _ui_grid.AddItem(_data, false);
        }

        _ui_grid.UpdateAllCellData();
    }
    
    //----------------------------------
    public CSEnum.COMMANDER.WINDOW_TYPE CommanderType
    {
        // The setter only stores the mode; OnOpenUI both stores it and refreshes the screen.
        get { return m_CommanderType;  }
        set { m_CommanderType = value; }
    }
    
    protected void InitButtonHandler()
    {
        // Handlers are bound by method name as strings, so renaming any handler below breaks its
        // binding without a compile error.
        EventButtonAdder("g3_1_1_1_BackBtn", "OnBackButton");
        // The three currency buttons share OnClickMoneyPlus and differ only by the integer passed
        // with the click.
        EventButtonAdder("g3_1_1_2_1_3_Btn", "OnClickMoneyPlus", 100);
        EventButtonAdder("g3_1_1_2_2_3_Btn", "OnClickMoneyPlus", 20);
        EventButtonAdder("g3_1_1_2_3_3_Btn", "OnClickMoneyPlus", 40);
        EventButtonAdder("g3_1_1_3_ChatBtn", "OnClickChatting");
        EventButtonAdder("g3_1_1_4_OptionBtn", "OnClickOption");
        EventButtonAdder("g3_1_1_5_MessageBtn", "OnClickMail");
        
        // A tap on the list background acts only in SQUAD mode, where it clears the focused
        // commander (see OnClick_g3_1_2_0_BG).
        EventButtonAdder("g3_1_2_0_BG", "OnClick_g3_1_2_0_BG");
        
        EventButtonAdder("g3_1_2_1_1_1_0_BG", "OnClick_g3_1_2_1_1_1_0_BG");
        EventButtonAdder("g3_1_2_1_2_2_1_1_Btn", "OnClick_g3_1_2_1_2_2_1_1_Btn");
        EventButtonAdder("g3_1_2_1_2_2_2_1_Btn", "OnClick_g3_1_2_1_2_2_2_1_Btn");
        EventButtonAdder("g3_1_2_1_2_2_2_2_Btn", "OnClick_g3_1_2_1_2_2_2_2_Btn");
        
        // The _ParamGameObject variants pass the clicked GameObject to the handler. This button is
        // bound to a handler named after a different control; the handler sends the squad team
        // change request and ignores the object.
        EventButtonAdder_ParamGameObject("g3_1_2_1_2_2_1_3_1_1_Btn", "OnClick_g3_1_2_1_2_2_1_3_1_2_0_BG");
        // The collider of the template cell routes clicks to the cell handler, which reads the
        // commander from the clicked cell's UIContents.
        EventButtonAdder_ParamGameObject("g3_1_2_2_1_1_1_0_12_Col", "OnClick_g3_1_2_2_1_1_1_0_BG");
        EventButtonAdder_ParamGameObject("g3_1_2_2_2_2_2_PlusBtn", "OnClick_g3_1_2_2_2_2_2_PlusBtn");
        EventButtonAdder("g3_1_2_2_2_1_SortBtn", "OnClick_SortBtn");
        EventButtonAdder("g3_1_2_2_2_1_0_BG", "OnClick_SortTypeBtn");
        EventButtonAdder("g3_1_2_2_2_3_0_Btn", "OnClick_SelectGradeBtn");
    }
    
    protected void InitToggleHandler()
    {
        // The three squad toggles share one handler; the integer becomes the offset added to
        // m_SquadGID to form the squad TID.
        EventToggleAdder("g3_1_2_1_1_2_1_Toggle", "OnTouch_g3_1_2_1_1_2_Toggle", 1, null);  // 01분대
        EventToggleAdder("g3_1_2_1_1_2_2_Toggle", "OnTouch_g3_1_2_1_1_2_Toggle", 2, null);  // 02분대
        EventToggleAdder("g3_1_2_1_1_2_3_Toggle", "OnTouch_g3_1_2_1_1_2_Toggle", 3, null);  // 03분대
        // The formation toggle's handler ignores this integer and uses only the toggle's value.
        EventToggleAdder("g3_1_2_1_2_2_1_Toggle", "OnTouch_g3_1_2_1_2_2_1_Toggle", 0, null);  // 진형토글
    }
    
    protected void InitEventHandler()
    {
        // Drag callbacks are bound on the template cell by method name; when the cell or its
        // UIReuseDragDropItem is absent, dragging from the list does nothing.
        GameObject _obj = GetGameObject("g3_1_2_2_1_1_1_0_12_Col");
        if (_obj)
        {
            UIReuseDragDropItem dd = _obj.GetComponent<UIReuseDragDropItem>();
            if (dd)
            {
                dd.SetTarget(this);
                dd.SetDragDropStartFn("OnDragDropStartItem");
                dd.SetDropFn("OnDropItem");
            }
        }
    }

    // ---------------------------------------------------------------------------------------------------
    // EventHandler 
    // ---------------------------------------------------------------------------------------------------
    private void OnClick_g3_1_2_0_BG()
    {
        // Only SQUAD mode reacts. When m_SelectUID differs from DEF_BASE_VALUE, the info windows
        // close and OnResetSelectUI rebuilds the screen and then clears m_SelectUID.
        switch (m_CommanderType)
        {
            case CSEnum.COMMANDER.WINDOW_TYPE.INFO:
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SQUAD:
                if (m_SelectUID != CSReadOnly.DEF_BASE_VALUE)
                {
                    OnCloseCommanderInfoUI();
                    OnResetSelectUI();
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SELL:
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE:
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION:
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS:
                break;
            default:
                break;
        }
    }
	
    private void OnClick_g3_1_2_1_1_1_0_BG()
    {
        // Opens the g3_3 window; nothing on this screen changes.
        TSingleton<UIPrefabManager>.Instance.UIOpen("g3_3");
    }
    
    private void OnClick_g3_1_2_1_2_2_1_1_Btn()
    {
        // Order matters here. OnUpdateSort saves the current sort and forces GRADE reversed before
        // OnOpenUI switches to SELL and rebuilds the list with that sort. The scroll view then
        // returns to its start so the new list is seen from the top.
        OnUpdateSort(CSEnum.COMMANDER.WINDOW_TYPE.SELL);
        OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.SELL);
        OnResetScrollViewPosition();
    }
    
    private void OnClick_g3_1_2_1_2_2_2_1_Btn()
    {
        // Sends the clear-all-positions request for the shown squad; no local state changes here.
        TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_ACK_CLEAR_ALLCMDPOS_VAR1(m_SquadTID);
    }
    
    private void OnClick_g3_1_2_1_2_2_2_2_Btn()
    {
        // Turns the formation toggle off from code. This is the way back once
        // OnUpdateFormationMode has disabled the toggle's own collider.
        Transform a_UI_Toggle = GetUIGameObject("g3_1_2_1_2_2_1_Toggle");
        if (a_UI_Toggle != null)
        {
            TSingleton<CSUtilManager>.Instance.ToggleOff(a_UI_Toggle.gameObject, 0.0f, 0f);
        }
    }
    
    private void OnClick_g3_1_2_1_2_2_1_3_1_2_0_BG(GameObject a_GO)
    {
        // Sends the squad team change request for m_SquadTID; the clicked object is not used.
        TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQUEST_CHANGE_SQUARD_TEAM_BIN_VAR1(m_SquadTID);
    }
    
    private void OnClick_g3_1_2_1_2_2_1_3_2_2_0_BG(GameObject a_GO)
    {
        TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQUEST_CHANGE_SQUARD_TEAM_BIN_VAR1(m_SquadTID);
    }
    
    private void OnClick_g3_1_2_2_1_1_1_0_BG(GameObject a_GO)
    {
        // Cells without UIContents are ignored.
        UIContents _contents = a_GO.GetComponent<UIContents>();
        if (_contents == null)
        {
            return;
        }
        
        long a_KeyValue = _contents.GetKeyValue();              // 리스트 인덱스.
        long a_CMDUID = _contents.GetParam(0);                  // 커맨더 고유ID.
        // The NEW mark is cleared before selection. Empty padded slots carry UID 0, which
        // OnSelectCommander rejects, so tapping one selects nothing.
        OnUpdateNewIcon(a_CMDUID);                              // NEW 이미지 제거.
        OnSelectCommander(a_CMDUID);
    }

    private void OnClick_g3_1_2_2_2_2_2_PlusBtn(GameObject a_GO)
    {
        // 커맨더 슬롯 수를 가져온다.
        long cmdSlotValue = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10006);
        // The same player data value read above is the slot total used by GetSlotList and by the
        // owned-count label.
        long maxSlotConut = CSReadOnly.DEF_CMD_SLOT_COUNT_MAX;

        // At or above DEF_CMD_SLOT_COUNT_MAX only the limit message is shown. Below it, the
        // extension message receives the price and unit as its parameter list, in that order. This
        // method only opens the message and sends no request itself.
        if (cmdSlotValue >= maxSlotConut)
        {
            MsgSystem2.Instance.OnMessage("SYS_CMD_SLOT_MAX_MEAN");
            return;
        }

        long price = CSReadOnly.DEF_CMD_SLOT_EXPAND_PRICE;
        long unit = CSReadOnly.DEF_CMD_SLOT_EXPAND_UNIT;

        List<long> list = new List<long>();
        list.Add(price);
        list.Add(unit);

        MsgSystem2.Instance.OnMessage("SYS_CMD_SLOT_EXTEND_MEAN", 0, 0, null, list, null);
    }

    private void OnClick_SortBtn()
    {
        // Flips the current direction; SetSortReverse rebuilds the list, restores marks and
        // updates the arrow.
        SetSortReverse(!m_Reverse);
    }

    private void OnClick_SortTypeBtn()
    {
        // Opens window g3_23; the current sort is not changed here.
        TSingleton<UIPrefabManager>.Instance.UIOpen("g3_23");
    }

    private void OnClick_SelectGradeBtn()
    {
        // Opens g3_29 and refreshes its g3_29_1_1_DropDownList grid right away.
        TSingleton<UIPrefabManager>.Instance.UIOpen("g3_29");
        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g3_29", "g3_29_1_1_DropDownList");
    }

    private void OnClick_AutoRegBtn()
    {
        OnUpdateAutoSelect();
    }

    private void OnTouch_g3_1_2_1_1_2_Toggle(int a_Param, GameObject a_GO)
    {
        if (a_GO != null)
        {
            // UIToggle 버튼 클릭 이벤트 처리.
            UIToggle a_Toggle = a_GO.GetComponent<UIToggle>();
            // A call with the toggle off does nothing. Example: group 10 and the third toggle set
            // the squad TID to 13.
            if (a_Toggle != null && a_Toggle.value == true)
            {
                SetSquadData(m_SquadGID, m_SquadGID + a_Param);
                
                // The info windows close, the top labels refresh and m_SelectUID is cleared before
                // OnUpdateUI rebuilds the current mode for the new squad.
                OnCloseCommanderInfoUI();
                OnResetUI();
                OnUpdateUI(m_CommanderType);
            }
        }
    }

    private void OnTouch_g3_1_2_1_2_2_1_Toggle(int a_Param, GameObject a_GO)
    {
        if (a_GO != null)
        {
            // UIToggle 버튼 클릭 이벤트 처리.
            UIToggle a_Toggle = a_GO.GetComponent<UIToggle>();
            if (a_Toggle != null)
            {
                // True switches to SQUAD mode and opens the formation panel; false returns to INFO
                // and closes it.
                OnUpdateFormationMode(a_Toggle.value);
            }
        }
    }

    // ---------------------------------------------------------------------------------------------------
    //  행위
    // ---------------------------------------------------------------------------------------------------    
    //--------------------------------------------------------------------------
    public void OnDropItem(GameObject dropItem, GameObject surface)
    {
        // Dropping does nothing while g3_7 is active, and otherwise works only when g3_2 is active
        // and its manager is found.
        bool g3_7_isOpen = TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_7");
        if (g3_7_isOpen)
        {
            return;
        }
        
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_2"))
        {
            CSG3_2 ui_g3_2 = (CSG3_2)TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_2");
            if (ui_g3_2 != null)
            {
                UIContents dropItemContent = dropItem.GetComponent<UIContents>();
                UIContents surfaceContent = surface.GetComponent<UIContents>();
                // The dragged cell's param 0 is the commander UID; the surface's own key name and
                // key value describe the slot it represents.
                long g3_1_keyValue = dropItemContent.GetParam(0);
                long g3_2_keyName = surfaceContent.GetKeyname();
                long g3_2_keyValue = surfaceContent.GetKeyValue();
                
                // The three reinforcement surfaces are known by name and get fixed key values 9,
                // 10 and 11, whatever their UIContents holds.
                if (surface.name == "g3_2_2_1_3_1_0_BG")
                {
                    g3_2_keyValue = 9;
                }
                else if (surface.name == "g3_2_2_1_3_2_0_BG")
                {
                    g3_2_keyValue = 10;
                }
                else if (surface.name == "g3_2_2_1_3_3_0_BG")
                {
                    g3_2_keyValue = 11;
                }

                // Any key value of 9 or more, whether fixed above or taken from the surface, has
                // its key name replaced by the UID g3_2 reports for that slot. Example: a drop on
                // g3_2_2_1_3_2_0_BG uses key value 10 and GetHelperUID(10).
                if (g3_2_keyValue >= 9)
                {
                    g3_2_keyName = ui_g3_2.GetHelperUID(g3_2_keyValue);
                }

                // Surfaces other than g3_2_2_1_2_1_1_0_BG and the g3_2_2_1_3 family only reset
                // g3_2. A REINFORCE-type material dropped on a valid surface also only resets it,
                // and every other drop asks g3_2 to send the request.
                if (surface.name != "g3_2_2_1_2_1_1_0_BG" && !surface.name.Contains("g3_2_2_1_3"))
                {
                    ui_g3_2.OnResetUI();
                }
                else if (CSCMDBasicInfo.Instance.GetCMDMaterialType(g3_1_keyValue) ==
                         CSEnum.COMMANDER.MATERIAL_TYPE.REINFORCE)
                {// 강화재료는 부대에 속할 수 없다.
                    ui_g3_2.OnResetUI();
                }
                else
                {
                    // Passes the dragged UID, the slot's key name and its key value.
                    ui_g3_2.OnRequestPacket(g3_1_keyValue, g3_2_keyName, g3_2_keyValue);
                }
                
            }
        }
    }
	
    public void OnDragDropStartItem(GameObject dropItem)
    {
        // Same guards as OnDropItem: nothing while g3_7 is active. Otherwise, when g3_2 is active,
        // the dragged commander's UID is handed to it for preview as soon as the drag starts.
        bool g3_7_isOpen = TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_7");
        if (g3_7_isOpen)
        {
            return;
        }
        
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_2"))
        {
            CSG3_2 ui_g3_2 = (CSG3_2)TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_2");
            if (ui_g3_2 != null)
            {
                UIContents content = dropItem.GetComponent<UIContents>();
                long g3_1_keyValue = content.GetParam(0);
                ui_g3_2.OnUpdateUI(g3_1_keyValue);
            }
        }
    }

    // ---------------------------------------------------------------------------------------------------
    
    // 좌측 하단 재화
    private string Onxxx_g3_1_1_2_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // Gold icon sprite name; nothing is read from the cell.
        a_ResultType = ScriptNameType.ImageName;
        return TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(MoneyType.Gold);
    }
    
    // 좌측 하단 재화
    private string Onxxx_g3_1_1_2_1_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string tempStr = string.Empty;
        // A negative balance leaves the label empty. N0 formatting groups thousands with the
        // current culture's separator, e.g. 1234567 shows as 1,234,567 under an English culture.
        long myGold = CSPlayer.Instance.GetMyGold();
        if (myGold >= 0)
        {
            tempStr = string.Format("{0:N0}", myGold);
        }
        return tempStr;
    }
    
    // 좌측 하단 재화
    private string Onxxx_g3_1_1_2_2_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
		return TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(MoneyType.Silver);
    }
    
    // 좌측 하단 재화
    private string Onxxx_g3_1_1_2_2_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string tempStr = string.Empty;
        // Same rule as the gold label: negative values give an empty label, others are grouped
        // with N0.
        long mySilver = CSPlayer.Instance.GetMySilver();
        if (mySilver >= 0)
        {
            tempStr = string.Format("{0:N0}", mySilver);
        }
        return tempStr;
    }

    // 좌측 하단 재화
    private string Onxxx_g3_1_1_2_3_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
		return TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(MoneyType.Order);
    }
    
    // 좌측 하단 재화
    private string Onxxx_g3_1_1_2_3_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        // The order text is shown as CSPlayer builds it, with no sign check.
        string tempStr = CSPlayer.Instance.GetString_AllOrder();
        return tempStr;
    }
    
    //--------------------------------------------------------------------------
    private string Onxxx_g3_1_1_6_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        // The same key is used as the window title in OnOpenUI.
        return CSUtils.GetLocalString("CSG3_1__1");
    }
    
    private string Onxxx_g3_1_1_0_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_1__2");
    }
    
    //--------------------------------------------------------------------------
    private string Onxxx_g3_1_2_1_1_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        // Name of the whole group for m_SquadGID, not of the selected squad.
        return TSingleton<CSUIManagerUtils>.Instance.GetSquadGroupName(m_SquadGID);
    }

    private string Onxxx_g3_1_2_1_1_2_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // Each squad toggle label delegates with its fixed index 1, 2 or 3.
        return Onxxx_g3_1_2_1_1_2_Group_Name(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    private string Onxxx_g3_1_2_1_1_2_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_1_2_1_1_2_Group_Name(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    private string Onxxx_g3_1_2_1_1_2_3_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_1_2_1_1_2_Group_Name(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g3_1_2_1_1_2_Group_Name(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        // The squad name is looked up in the Squad table for TID = group + index, so group 10 and
        // index 3 read the row for TID 13.
        long _squad_TID = m_SquadGID + a_Index;

        System.Text.StringBuilder a_TempString = new System.Text.StringBuilder();
        a_TempString.Append(CSVDataParser.Instance.GetKoreanName("Squad", "SQUAD_NAME", _squad_TID));
        return a_TempString.ToString();
    }

    //--------------------------------------------------------------------------
    private string Onxxx_g3_1_2_1_2_1_1_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_1__3");
    }
    
    /// <summary>
    /// Shows the formation's value for variable 518 only when it is positive, grouped with N0; a
    /// null formation or a value of zero or less leaves the label empty.
    /// </summary>
    private string Onxxx_g3_1_2_1_2_1_1_2_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string a_Text = string.Empty;

        // 진형 증가 값 획득.
        LanvoTra.PlayerData.FormationPos a_FormationPos = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetFormationPosBySquad_ID(m_SquadTID);
        if (a_FormationPos != null)
        {
            long a_BoostValue = a_FormationPos.GetVarValue(518);
            if (a_BoostValue > 0)
            {
                a_Text = string.Format("{0:N0}", a_BoostValue);
            }
        }
        
        return a_Text;
    }
    
    private string Onxxx_g3_1_2_1_2_1_2_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_1__4");
    }
    
    private string Onxxx_g3_1_2_1_2_1_2_2_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        // Current formation count for the shown squad, compared with one maximum shared by all
        // squads.
        long a_CurCount = TSingleton<CSUIManagerUtils>.Instance.GetCurFormationCount(m_SquadTID);
        long a_MaxCount = TSingleton<CSUIManagerUtils>.Instance.GetMaxFormationCount();

        System.Text.StringBuilder a_TempString = new System.Text.StringBuilder();

        // The colour prefix depends on the control having a UILabel; reaching the maximum gives
        // yellow, anything below gives red. The closing colour tag below is appended in every
        // case.
        UILabel myLabel = a_GO.GetComponent<UILabel>();
        if (myLabel != null)
        {
            if (a_CurCount >= a_MaxCount)
            {
                a_TempString.Append(CSReadOnly.LBL_COLOR_HEX_BASE_YELLOW);
            }
            else
            {
                a_TempString.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
            }
        }

        // Example: 3 current and 5 maximum on a UILabel give the red prefix, then 3/5, then the
        // closing tag.
        a_TempString.Append(a_CurCount.ToString());
        a_TempString.Append("/");
        a_TempString.Append(a_MaxCount.ToString());

        a_TempString.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);

        return a_TempString.ToString();
    }
    
    //--------------------------------------------------------------------------
    private string Onxxx_g3_1_2_1_2_2_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_1__5");
    }
    
    private string Onxxx_g3_1_2_1_2_2_1_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_1__6");
    }
    
    private string Onxxx_g3_1_2_1_2_2_2_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_1__8");
    }
    
    private string Onxxx_g3_1_2_1_2_2_2_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_1__9");
    }
    
    //--------------------------------------------------------------------------
    private string Onxxx_g3_1_2_1_2_2_1_3_1_Offence(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // Forces the offence marker fully visible on every refresh, whatever the squad.
        a_ResultType = ScriptNameType.None;
        UIWidget a_UIWidget = a_GO.GetComponent<UIWidget>();
        if (a_UIWidget != null)
        {
            a_UIWidget.alpha = 1f;    // On
        }
        return string.Empty;
    }

    private string Onxxx_g3_1_2_1_2_2_1_3_1_2_1_FG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        string a_Value = string.Empty;

        // 부대가 선봉 부대일 경우,
        TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO,0);
        if (m_SquadTID == CSPlayer.Instance.GetOffenseSquadTID(m_SquadGID))
        {
            TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO, 1f);
        }

        return a_Value;
    }

    private string Onxxx_g3_1_2_1_2_2_1_3_1_3_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_1__10");
    }

    private string Onxxx_g3_1_2_1_2_2_1_3_1_5_Cursor(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        
        // Any earlier TweenAlpha is destroyed first so repeated refreshes do not stack tweens. For
        // every squad except the offense squad, a new looping 0-to-1 fade is then added after the
        // sprite is hidden. For the offense squad the cursor stays hidden.
        TweenAlpha a_Tween = a_GO.GetComponent<TweenAlpha>();
        if (a_Tween != null)
        {
            DestroyObject(a_Tween);
        }
        
        TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO, 0);
        if (m_SquadTID != CSPlayer.Instance.GetOffenseSquadTID(m_SquadGID))
        {
            a_Tween = a_GO.AddComponent<TweenAlpha>();  // 트윈
            if (a_Tween != null)
            {
                a_Tween.from = 0.0f;    // 시작
                a_Tween.to = 1f;     // 종료
                a_Tween.style = UITweener.Style.Loop;   // 진행(반복)
            }
        }
        
        return null;
    }

    private string Onxxx_g3_1_2_1_2_2_1_3_2_Defence(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        UIWidget a_UIWidget = a_GO.GetComponent<UIWidget>();
        if (a_UIWidget != null)
        {
            // Visible only when the shown squad TID is exactly 21; a control without a UIWidget is
            // left alone.
            if (m_SquadTID == 21)	// 수성부대 진형설정-방향표시
            {
                a_UIWidget.alpha = 1f;        // On
            }
            else
            {
                a_UIWidget.alpha = 0;       // Off
            }
        }
        
        return string.Empty;
    }

    private string Onxxx_g3_1_2_1_2_2_1_3_2_2_1_FG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // Returns the sprite only when the group ID is 20; with the default group 10 the result is
        // an empty sprite name.
        a_ResultType = ScriptNameType.ImageName;
        string a_Value = string.Empty;
        
        // 방어 부대인가?
        if (m_SquadGID == 20)
        {
            a_Value = CSReadOnly.DEF_NAME_UI_1086;
        }
        
        return a_Value;
    }

    private string Onxxx_g3_1_2_1_2_2_1_3_2_3_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_1__11");
    }

    //--------------------------------------------------------------------------
    private string Onxxx_g3_1_2_2_1_1_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string a_Value = string.Empty;

        // Default background for empty cells and for cells whose data cannot be found; cells whose
        // param 0 holds a positive UID get Commander_1025 instead.
        a_Value = "Commander_1028";
        if (m_CmdGrid != null)
        {
            UIReuseContentsData _contents = (UIReuseContentsData)m_CmdGrid.GetCellData((int)a_KeyValue);
            if (_contents != null)
            {
                long a_CMDUID = _contents.GetParam(0);
                if (a_CMDUID > 0)
                {
                    a_Value = "Commander_1025";
                }
            }
        }

        return a_Value;
    }
    
    private string Onxxx_g3_1_2_2_1_1_1_0_0_FG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string a_Value = string.Empty;
        
        if (m_CmdGrid != null)
        {
            UIReuseContentsData _contents = (UIReuseContentsData)m_CmdGrid.GetCellData((int)a_KeyValue);
            if (_contents != null)
            {
                long a_CMDUID = _contents.GetParam(0);
                if (a_CMDUID > 0)
                {
                    // A commander cell always gets the highlight sprite name, but its visibility
                    // follows param 3, which OnUpdateCommanderUI_FG sets to 1 or -1. Only exactly
                    // 1 shows it; any other value hides it. Empty slots return an empty name and
                    // leave alpha as it was.
                    a_Value = CSReadOnly.DEF_NAME_UI_1126;

                    long _active = _contents.GetParam(3);
                    if (_active == 1)
                        TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO, 1f);
                    else
                        TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO, 0);
                }
            }
        }
        
        return a_Value;
    }
    
    private string Onxxx_g3_1_2_2_1_1_1_0_1_0_BG_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string a_Value = string.Empty;
        if (m_CmdGrid != null)
        {
            UIReuseContentsData _contents = (UIReuseContentsData)m_CmdGrid.GetCellData((int)a_KeyValue);
            if (_contents != null)
            {
                long a_CMDUID = _contents.GetParam(0);
                if (a_CMDUID > 0)
                {
                    return a_Value;
                }
                else
                {
                    a_Value = CSReadOnly.DEF_NAME_UI_1072;
                }
            }
        }

        return a_Value;
    }
    
    private string Onxxx_g3_1_2_2_1_1_1_0_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string a_Value = string.Empty;

        if (m_CmdGrid != null)
        {
            UIReuseContentsData _contents = (UIReuseContentsData)m_CmdGrid.GetCellData((int)a_KeyValue);
            if (_contents != null)
            {
                long a_CMDUID = _contents.GetParam(0);
                if (a_CMDUID > 0)
                {
                    // Icon comes from the commander's data; empty slots and absent data keep an
                    // empty sprite name.
                    a_Value = CSCMDBasicInfo.Instance.GetCMDIconName(a_CMDUID);
                }
            }
        }

        return a_Value;
    }
    
    private string Onxxx_g3_1_2_2_1_1_1_0_2_Enchant(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string a_Value = string.Empty;
        if (m_CmdGrid != null)
        {
            UIReuseContentsData _contents = (UIReuseContentsData)m_CmdGrid.GetCellData((int)a_KeyValue);
            if (_contents != null)
            {
                long a_CMDUID = _contents.GetParam(0);
                if (a_CMDUID > 0)
                {
                    long a_EnchantLV = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(a_CMDUID);
                    // Enchant level 0 or less shows no badge.
                    if (a_EnchantLV > 0)
                    {
                        a_Value = CSCMDBasicInfo.Instance.GetCMDEnchantIcon(a_EnchantLV);
                    }
                }
            }
        }
        
        return a_Value;
    }
    
    private string Onxxx_g3_1_2_2_1_1_1_0_3_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        // Inactive controls are skipped, so a hidden grade row is not rebuilt. The UID is passed
        // even when it is 0.
        if (a_GO.activeInHierarchy)
        {
            if (m_CmdGrid != null)
            {
                UIReuseContentsData _contents = (UIReuseContentsData)m_CmdGrid.GetCellData((int)a_KeyValue);
                if (_contents != null)
                {
                    long a_CMDUID = _contents.GetParam(0);
                    TSingleton<CSUIManagerUtils>.Instance.UpdateCMDGradeGrid(a_GO, a_CMDUID);
                }
            }
        }

        return string.Empty;
    }

    private string Onxxx_g3_1_2_2_1_1_1_0_4_Check(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        string a_Value = string.Empty;
        // Hidden first; shown only when the cell holds a commander and param 1 equals 1, which
        // OnUpdateCommanderUI_Check writes when that commander is checked.
        TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO,0);
        if (m_CmdGrid != null)
        {
            UIReuseContentsData _contents = (UIReuseContentsData)m_CmdGrid.GetCellData((int)a_KeyValue);
            if (_contents != null)
            {
                long a_CMDUID = _contents.GetParam(0);

                if (a_CMDUID > 0)
                {
                    long _active = _contents.GetParam(1);
                    if (_active == 1)
                        TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO, 1f);
                    else
                        TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO, 0);
                }
            }
        }
        
        return a_Value;
    }

    private string Onxxx_g3_1_2_2_1_1_1_0_5_Level(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string a_Value = string.Empty;
        
        // 커맨더 정보 가져오기.
        if (m_CmdGrid != null)
        {
            UIReuseContentsData _contents = (UIReuseContentsData)m_CmdGrid.GetCellData((int)a_KeyValue);
            if (_contents != null)
            {
                long a_CMDUID = _contents.GetParam(0);

                if (a_CMDUID > 0)
                {
                    long a_Level = CSCMDBasicInfo.Instance.GetCMDLevel(a_CMDUID);
                    // A level of 0 or less leaves the label empty; otherwise, for example, level
                    // 12 shows Lv.12.
                    if (a_Level > 0)
                    {
                        a_Value = "Lv." + a_Level.ToString();
                    }
                }
            }
        }

        return a_Value;
    }

    private string Onxxx_g3_1_2_2_1_1_1_0_6_Mos(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string a_Value = string.Empty;
        if (m_CmdGrid != null)
        {
            UIReuseContentsData _contents = (UIReuseContentsData)m_CmdGrid.GetCellData((int)a_KeyValue);
            if (_contents != null)
            {
                long a_CMDUID = _contents.GetParam(0);
                if (a_CMDUID > 0)
                {
                    // MOS icon from the commander's data; empty slots stay without an icon.
                    a_Value = CSCMDBasicInfo.Instance.GetCMDMOSIcon(a_CMDUID);
                }
            }
        }
        
        return a_Value;
    }
    
    private string Onxxx_g3_1_2_2_1_1_1_0_7_Leader(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string a_Value = string.Empty;
        
        if (m_CmdGrid != null)
        {
            UIReuseContentsData _contents = (UIReuseContentsData)m_CmdGrid.GetCellData((int)a_KeyValue);
            if (_contents != null)
            {
                long a_CMDUID = _contents.GetParam(0);
                if (a_CMDUID > 0)
                {
                    long a_LeaderUID = CSPlayer.Instance.GetLeaderCommander();
                    // The leader badge appears only on the cell whose UID equals the player's
                    // leader commander.
                    if (a_CMDUID == a_LeaderUID)
                    {
                        a_Value = CSReadOnly.DEF_NAME_UI_1388;
                    }
                }
            }
        }
        
        return a_Value;
    }
    
    private string Onxxx_g3_1_2_2_1_1_1_0_8_Lock(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string a_Value = string.Empty;
        
        // 리스트를 Lock 관련이미지를 표시.
        if (m_CmdGrid != null)
        {
            UIReuseContentsData _contents = (UIReuseContentsData)m_CmdGrid.GetCellData((int)a_KeyValue);
            if (_contents != null)
            {
                long a_CMDUID = _contents.GetParam(0);

                if (a_CMDUID > 0)
                {
                    // Locked commanders show DEF_NAME_UI_1274; others show nothing.
                    if(CSCMDBasicInfo.Instance.IsCommanderLock(a_CMDUID))
                        a_Value = CSReadOnly.DEF_NAME_UI_1274;
                }
            }
        }

        return a_Value;
    }
    
    private string Onxxx_g3_1_2_2_1_1_1_0_9_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string a_Value = string.Empty;
        
        if (m_CmdGrid != null)
        {
            UIReuseContentsData _contents = (UIReuseContentsData)m_CmdGrid.GetCellData((int)a_KeyValue);
            if (_contents != null)
            {
                long a_CMDUID = _contents.GetParam(0);
                if (a_CMDUID > 0)
                {
                    // Tested in priority order: member of the shown squad, member of another
                    // squad, REINFORCE material, AWAKENING material. The two material types share
                    // one sprite, and anything else shows none. Onxxx_g3_1_2_2_1_1_1_0_9_2_Name
                    // follows the same order for its text.
                    if (CSCMDBasicInfo.Instance.IsCMDSquadFormation(a_CMDUID, m_SquadTID))			// 해당부대 소속
                    {
                        a_Value = "Commander_1026";
                    }
                    else if (CSCMDBasicInfo.Instance.IsCMDSquadFormation(a_CMDUID))				// 타부대 소속
                    {
                        a_Value = "Commander_1027";
                    }
                    else if (CSCMDBasicInfo.Instance.GetCMDMaterialType(a_CMDUID) ==
                             CSEnum.COMMANDER.MATERIAL_TYPE.REINFORCE)
                    {// 강화재료의 경우.
                        a_Value = "Commander_1047";
                    }
                    else if (CSCMDBasicInfo.Instance.GetCMDMaterialType(a_CMDUID) ==
                             CSEnum.COMMANDER.MATERIAL_TYPE.AWAKENING)
                    {// 하급 각성자일 경우
                        a_Value = "Commander_1047";
                    }
                }
            }
        }

        return a_Value;
    }
    
    private string Onxxx_g3_1_2_2_1_1_1_0_9_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string a_Value = string.Empty;
        
        if (m_CmdGrid != null)
        {
            UIReuseContentsData _contents = (UIReuseContentsData)m_CmdGrid.GetCellData((int)a_KeyValue);
            if (_contents != null)
            {
                long a_CMDUID = _contents.GetParam(0);
                if (a_CMDUID > 0)
                {
                    // Squad members get localized status texts, and the two material types get
                    // their material type name; other commanders get an empty label.
                    if (CSCMDBasicInfo.Instance.IsCMDSquadFormation(a_CMDUID, m_SquadTID))			// 해당부대 소속
                    {
                        a_Value = CSUtils.GetLocalString("CSG3_1__12");
                    }
                    else if (CSCMDBasicInfo.Instance.IsCMDSquadFormation(a_CMDUID))				// 타부대 소속
                    {
                        a_Value = CSUtils.GetLocalString("CSG3_1__13");
                    }
                    else if (CSCMDBasicInfo.Instance.GetCMDMaterialType(a_CMDUID) ==
                             CSEnum.COMMANDER.MATERIAL_TYPE.REINFORCE)
                    {// 강화재료의 경우.
                        a_Value = CSCMDBasicInfo.Instance.GetCMDMaterialTypeName(a_CMDUID);
                    }
                    else if (CSCMDBasicInfo.Instance.GetCMDMaterialType(a_CMDUID) ==
                             CSEnum.COMMANDER.MATERIAL_TYPE.AWAKENING)
                    {// 하급 각성자일 경우
                        a_Value = CSCMDBasicInfo.Instance.GetCMDMaterialTypeName(a_CMDUID);
                    }
                }
            }
        }
        
        return a_Value;
    }
    
    private string Onxxx_g3_1_2_2_1_1_1_0_10_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string a_Value = string.Empty;
        
        // 리스트에서 커맨더 이름을 표시.
        if (m_CmdGrid != null)
        {
            UIReuseContentsData _contents = (UIReuseContentsData)m_CmdGrid.GetCellData((int)a_KeyValue);
            if (_contents != null)
            {
                long a_CMDUID = _contents.GetParam(0);
                if (a_CMDUID > 0)
                {
                    // Name text from the commander's data; empty slots stay blank.
                    a_Value = CSCMDBasicInfo.Instance.GetCMDName(a_CMDUID);
                }
            }
        }
        
        return a_Value;
    }
    
    private string Onxxx_g3_1_2_2_1_1_1_0_11_New(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string a_Value = string.Empty;
        
        if (m_CmdGrid != null)
        {
            UIReuseContentsData _contents = (UIReuseContentsData)m_CmdGrid.GetCellData((int)a_KeyValue);
            if (_contents != null)
            {
                long a_CMDUID = _contents.GetParam(0);
                if (a_CMDUID > 0)
                {
                    // Shows the NEW badge while CSDicDataManager still flags the commander;
                    // OnUpdateNewIcon clears that flag when the cell is tapped and redraws the
                    // cell.
                    if (TSingleton<CSDicDataManager>.Instance.IsNewCommander(a_CMDUID))
                    {
                        a_Value = CSReadOnly.DEF_NAME_UI_1490;
                    }
                }
            }
        }
        
        return a_Value;
    }
    
    private string Onxxx_g3_1_2_2_1_1_1_0_12_Col(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        string a_Value = string.Empty;

        // UID of the cell's commander. It stays 0 when the grid or the cell data is absent, which
        // disables dragging below.
        long _cmdKeyValue = 0;
        if (m_CmdGrid != null)
        {
            UIReuseContentsData _data = (UIReuseContentsData)m_CmdGrid.GetCellData((int)a_KeyValue);
            if (_data != null)
            {
                _cmdKeyValue = _data.GetParam(0);
            }
        }

        UIReuseDragDropItem dd = a_GO.GetComponent<UIReuseDragDropItem>();
        if (dd)
        {
            // Dragging is decided in steps. It is off for empty slots. For real commanders it is
            // off while g3_7 is active or in any material or sell mode, and on otherwise. Finally
            // it is turned off for every material type other than ETC, in any mode. Example: an
            // ETC commander in INFO with g3_7 closed can be dragged; a FORMATION commander cannot.
            dd.interactable = true;
            if (_cmdKeyValue <= 0)
            {
                dd.interactable = false;
            }
            else
            {
                // 커맨더 전술 분류UI 가 활성화하고 있을 때에는 드래그앤 드랍을 막는다.
                bool a_IsOpenedCmdDict = TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_7");
                if (a_IsOpenedCmdDict)
                {
                    dd.interactable = false;
                }
                else if (m_CommanderType == CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE ||
                         m_CommanderType == CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION ||
                         m_CommanderType == CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING ||
                         m_CommanderType == CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS ||
                         m_CommanderType == CSEnum.COMMANDER.WINDOW_TYPE.TRANSFORM ||
                         m_CommanderType == CSEnum.COMMANDER.WINDOW_TYPE.SELL)
                {
                    dd.interactable = false;
                }
                else
                {
                    dd.interactable = true;
                }

                #region CSEnum.COMMANDER.MATERIAL_TYPE Filtering.
                CSEnum.COMMANDER.MATERIAL_TYPE a_MeterialType =
                    CSCMDBasicInfo.Instance.GetCMDMaterialType(_cmdKeyValue);
                if (a_MeterialType != CSEnum.COMMANDER.MATERIAL_TYPE.ETC)
                {
                    dd.interactable = false;
                }
                #endregion
            }
        }

        return a_Value;
    }
    
    private string Onxxx_g3_1_2_2_2_2_CountUI(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        // The count row is visible only in INFO and SELL; every other mode hides it.
        if (m_CommanderType == CSEnum.COMMANDER.WINDOW_TYPE.INFO)
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 1f);
        }
        else if (m_CommanderType == CSEnum.COMMANDER.WINDOW_TYPE.SELL)
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 1f);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0);
        }

        return string.Empty;
    }
    
    private string Onxxx_g3_1_2_2_2_2_1_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        
        System.Text.StringBuilder a_TempString = new System.Text.StringBuilder();
        
        // Shows the owned commander count against the same player data value used as the slot
        // total, e.g. 37 / 50, without colour.
        long a_CurCount = CSPlayer.Instance.GetPlayerNation().GetCommanderIDList().Count;
        long a_MaxCount = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10006);
        
        a_TempString.Append(a_CurCount.ToString());
        a_TempString.Append(" / ");
        a_TempString.Append(a_MaxCount.ToString());
        
        return a_TempString.ToString();
    }
    
    private string Onxxx_g3_1_2_2_5_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        
        System.Text.StringBuilder a_TempString = new System.Text.StringBuilder();
        // The whole text is wrapped in red tags; with a non-empty list only the empty tags remain.
        a_TempString.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);

        // The count is recomputed with GetCommanderUIDList rather than read from the grid, and in
        // REINFORCE that call also copies g3_7's SelectUID into m_SelectUID. An empty list gets a
        // mode-specific hint. REINFORCE, EVOLUTION and SYNTHESIS share one text, while READY and
        // NONE get none.
        long a_CmdCount = GetCommanderUIDList(m_CommanderType).Count;
        if (a_CmdCount <= 0)
        {
            if (m_CommanderType == CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE ||
                m_CommanderType == CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION ||
                m_CommanderType == CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS)
            {
                a_TempString.Append(CSUtils.GetLocalString("CSG3_1__15"));
            }
            else if (m_CommanderType == CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING)
            {
                a_TempString.Append(CSUtils.GetLocalString("CSG3_1__16"));
            }
            else if (m_CommanderType == CSEnum.COMMANDER.WINDOW_TYPE.SELL)
            {
                a_TempString.Append(CSUtils.GetLocalString("CSG3_1__17"));
            }
            else if (m_CommanderType == CSEnum.COMMANDER.WINDOW_TYPE.INFO)
            {
                a_TempString.Append(CSUtils.GetLocalString("CSG3_1__18"));
            }
            else if (m_CommanderType == CSEnum.COMMANDER.WINDOW_TYPE.SQUAD)
            {
                a_TempString.Append(CSUtils.GetLocalString("CSG3_1__19"));
            }
        }

        a_TempString.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);

        return a_TempString.ToString();
    }

    private string Onxxx_g3_1_2_2_2_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string a_Value = string.Empty;
        
        // SetSortTypeText sends the sort type as a_KeyValue: 1 and 2 choose their own texts, and
        // any other value keeps the default text.
        a_Value = CSUtils.GetLocalString("CSG3_1__20");
        if (a_KeyValue == 1)
        {
            a_Value = CSUtils.GetLocalString("CSG3_1__21");
        }
        else if (a_KeyValue == 2)
        {
            a_Value = CSUtils.GetLocalString("CSG3_1__22");
        }
        
        return a_Value;
    }

    private string Onxxx_g3_1_2_2_2_3_SelectGrade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        // The minimum grade picker is visible only in REINFORCE mode.
        if (m_CommanderType == CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE)
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 1f);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0);
        }
        return string.Empty;
    }

    private string Onxxx_g3_1_2_2_2_3_0_0_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string a_Value = string.Empty;

        // The localized pattern is filled with m_SelectedMinGrade, e.g. 3 when the minimum grade
        // is 3.
        a_Value = string.Format(CSUtils.GetLocalString("CSG3_1__24"), m_SelectedMinGrade);

        return a_Value;
    }

    private string Onxxx_g3_1_2_2_2_4_AutoRegBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        // Same visibility rule as the grade picker: REINFORCE only.
        if (m_CommanderType == CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE)
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 1f);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0);
        }
        return string.Empty;
    }

    private string Onxxx_g3_1_2_2_2_4_0_0_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string a_Value = string.Empty;
        a_Value = CSUtils.GetLocalString("CSG3_1__23");

        return a_Value;
    }
    
    //--------------------------------------------------------------------------
    private List<long> GetSlotList(CSEnum.COMMANDER.WINDOW_TYPE a_Type)
    {
        // Builds the mode's list, then for INFO only appends zero UIDs until the count reaches the
        // slot total. Example: 3 listed and 5 slots add two zeros, while 6 listed and 5 slots add
        // nothing. The padding counts only commanders that passed the minimum grade filter.
        List<long> a_CMDUIDList = GetCommanderUIDList(a_Type);

        if (a_Type == CSEnum.COMMANDER.WINDOW_TYPE.INFO)
        {
            int a_Count = a_CMDUIDList.Count;
            int a_SlotCount = (int)CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10006);

            if (a_Count < a_SlotCount)
            {
                for (int i = a_Count; i < a_SlotCount; i++)
                {
                    a_CMDUIDList.Add(0);
                }
            }
        }

        return a_CMDUIDList;
    }

    /// <summary>
    /// Every mode follows one pattern. It scans the nation's commander IDs and drops those the mode
    /// cannot use. Each remaining commander goes into the first bucket it matches, each bucket is
    /// sorted on its own with m_SortType, m_Reverse and the minimum grade filter, and the buckets
    /// are appended in a fixed order. Sorting therefore never moves a commander across buckets.
    /// NONE and READY return an empty list.
    /// </summary>
    private List<long> GetCommanderUIDList(CSEnum.COMMANDER.WINDOW_TYPE a_Type)
    {
        List<long> a_CommanderUIDList = new List<long>();
        
        switch (a_Type)
        {
            case CSEnum.COMMANDER.WINDOW_TYPE.INFO:
            {
                // INFO keeps every commander. Squad membership is tested before material type, so
                // a material that belongs to a squad lands in a squad bucket. Buckets are ordered:
                // shown squad, other squads, FORMATION, REINFORCE, EVOLUTION, AWAKENING,
                // SYNTHESIS, then the rest.
                List<long> a_TotalCMDUIDList = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetCommanderIDList();
                
                List<long> a_SquadList = new List<long>();
                List<long> a_OppositeSquadList = new List<long>();
                List<long> a_FormList = new List<long>();
                List<long> a_ReinforceList = new List<long>();
                List<long> a_EvoList = new List<long>();
                List<long> a_AwakeningList = new List<long>();
                List<long> a_SynthesisList = new List<long>();
                List<long> a_OthersList = new List<long>();

                for (int i = 0; i < a_TotalCMDUIDList.Count; i++)
                {
                    if (CSCMDBasicInfo.Instance.IsCMDSquadFormation(a_TotalCMDUIDList[i], m_SquadTID))
                    {
                        a_SquadList.Add(a_TotalCMDUIDList[i]);
                    }
                    else if (CSCMDBasicInfo.Instance.IsCMDSquadFormation(a_TotalCMDUIDList[i]))
                    {
                        a_OppositeSquadList.Add(a_TotalCMDUIDList[i]);
                    }
                    else if(CSCMDBasicInfo.Instance.GetCMDMaterialType(a_TotalCMDUIDList[i]) == CSEnum.COMMANDER.MATERIAL_TYPE.FORMATION)
                    {
                        a_FormList.Add(a_TotalCMDUIDList[i]);
                    }
                    else if(CSCMDBasicInfo.Instance.GetCMDMaterialType(a_TotalCMDUIDList[i]) == CSEnum.COMMANDER.MATERIAL_TYPE.REINFORCE)
                    {
                        a_ReinforceList.Add(a_TotalCMDUIDList[i]);
                    }
                    else if(CSCMDBasicInfo.Instance.GetCMDMaterialType(a_TotalCMDUIDList[i]) == CSEnum.COMMANDER.MATERIAL_TYPE.EVOLUTION)
                    {
                        a_EvoList.Add(a_TotalCMDUIDList[i]);
                    }
                    else if(CSCMDBasicInfo.Instance.GetCMDMaterialType(a_TotalCMDUIDList[i]) == CSEnum.COMMANDER.MATERIAL_TYPE.AWAKENING)
                    {
                        a_AwakeningList.Add(a_TotalCMDUIDList[i]);
                    }
                    else if (CSCMDBasicInfo.Instance.GetCMDMaterialType(a_TotalCMDUIDList[i]) == CSEnum.COMMANDER.MATERIAL_TYPE.SYNTHESIS)
                    {
                        a_SynthesisList.Add(a_TotalCMDUIDList[i]);
                    }
                    else
                    {
                        a_OthersList.Add(a_TotalCMDUIDList[i]);
                    }
                }

                // Because buckets are appended in this order, the shown squad's members lead the
                // list in either sort direction, apart from the case below.
                a_CommanderUIDList.AddRange(GetCommanderSortList(a_SquadList, m_SortType, m_Reverse));
                a_CommanderUIDList.AddRange(GetCommanderSortList(a_OppositeSquadList, m_SortType, m_Reverse));
                a_CommanderUIDList.AddRange(GetCommanderSortList(a_FormList, m_SortType, m_Reverse));
                a_CommanderUIDList.AddRange(GetCommanderSortList(a_ReinforceList, m_SortType, m_Reverse));
                a_CommanderUIDList.AddRange(GetCommanderSortList(a_EvoList, m_SortType, m_Reverse));
                a_CommanderUIDList.AddRange(GetCommanderSortList(a_AwakeningList, m_SortType, m_Reverse));
                a_CommanderUIDList.AddRange(GetCommanderSortList(a_SynthesisList, m_SortType, m_Reverse));
                a_CommanderUIDList.AddRange(GetCommanderSortList(a_OthersList, m_SortType, m_Reverse));
                
                //Tutorial .. 서먼해서 MOS 를 바뀌기 위해서는 서먼 커맨더를 맨 앞으로 보내야 한다.
                if(TSingleton<UIPrefabManager>.Instance.IsUIActivate("c7_1"))
                {
                    // While c7_1 runs the quest DEF_QUEST_TID_TUTORIAL_MOSCHANGE, the first listed
                    // commander whose TID is DEF_CHAMP_TID_TUTORIAL_SUMMON is moved to the front.
                    // removeIndex holds that commander's UID, not a position.
                    CSC7_1 uiCSC7_1 = (CSC7_1)(UIManager2)TSingleton<UIPrefabManager>.Instance.GetUIManager("c7_1");
                    long questId = uiCSC7_1.GetQuestID();
                    if(questId == CSReadOnly.DEF_QUEST_TID_TUTORIAL_MOSCHANGE)
                    {
                        long removeIndex = 0;
                        for(int i=0; i < a_CommanderUIDList.Count; ++i)
                        {
                            long cmdUID = a_CommanderUIDList[i];
                            LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(cmdUID);
                            if(cmd == null)
                                continue;
                            long cmd_TID = cmd.GetCMD_TID();
                            if(cmd_TID == CSReadOnly.DEF_CHAMP_TID_TUTORIAL_SUMMON)
                            {
                                removeIndex = cmdUID;
                                break;
                            }
                        }// for
                        // Remove then Insert at 0 moves the commander to the front without listing
                        // it twice.
                        a_CommanderUIDList.Remove(removeIndex);
                        a_CommanderUIDList.Insert(0,removeIndex);
                    }
                }
                
                break;
            }
            case CSEnum.COMMANDER.WINDOW_TYPE.SQUAD:
            {
                // SQUAD considers only FORMATION and ETC commanders; other material types are left
                // out. FORMATION is tested first, so such a commander is listed with the
                // formations even when it is in a squad. Order: ETC members of this squad, ETC
                // members of other squads, FORMATION, then unassigned ETC.
                List<long> a_TotalCMDUIDList = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetCommanderIDList();
                
                List<long> a_SquadList = new List<long>();
                List<long> a_OppositeSquadList = new List<long>();
                List<long> a_FormList = new List<long>();
                List<long> a_LastSoldierList = new List<long>();
                
                for (int i = 0; i < a_TotalCMDUIDList.Count; i++)
                {
                    CSEnum.COMMANDER.MATERIAL_TYPE a_Type_CMD = CSCMDBasicInfo.Instance.GetCMDMaterialType(a_TotalCMDUIDList[i]);
                    
                    if (a_Type_CMD == CSEnum.COMMANDER.MATERIAL_TYPE.FORMATION)
                    {
                        a_FormList.Add(a_TotalCMDUIDList[i]);
                    }
                    else if (a_Type_CMD == CSEnum.COMMANDER.MATERIAL_TYPE.ETC)
                    {
                        if (CSCMDBasicInfo.Instance.IsCMDSquadFormation(a_TotalCMDUIDList[i], m_SquadTID))			// 해당부대 소속
                        {
                            a_SquadList.Add(a_TotalCMDUIDList[i]);
                        }
                        else if (CSCMDBasicInfo.Instance.IsCMDSquadFormation(a_TotalCMDUIDList[i]))					// 타부대 소속
                        {
                            a_OppositeSquadList.Add(a_TotalCMDUIDList[i]);
                        }
                        else														// 미소속
                        {
                            a_LastSoldierList.Add(a_TotalCMDUIDList[i]);
                        }
                    }
                }
                
                a_CommanderUIDList.AddRange(GetCommanderSortList(a_SquadList, m_SortType, m_Reverse));
                a_CommanderUIDList.AddRange(GetCommanderSortList(a_OppositeSquadList, m_SortType, m_Reverse));
                a_CommanderUIDList.AddRange(GetCommanderSortList(a_FormList, m_SortType, m_Reverse));
                a_CommanderUIDList.AddRange(GetCommanderSortList(a_LastSoldierList, m_SortType, m_Reverse));
                
                break;
            }
            case CSEnum.COMMANDER.WINDOW_TYPE.SELL:
            {
                // SELL drops the leader, locked commanders and every squad member before
                // bucketing.
                List<long> a_TotalCMDUIDList = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetCommanderIDList();
                
                List<long> a_FormList = new List<long>();
                List<long> a_ReinforceList = new List<long>();
                List<long> a_EvoList = new List<long>();
                List<long> a_AwakeningList = new List<long>();
                List<long> a_SynthesisList = new List<long>();
                List<long> a_LastSoldierList = new List<long>();
                
                for (int i = 0; i < a_TotalCMDUIDList.Count; i++)
                {
                    if (CSPlayer.Instance.GetLeaderCommander() != a_TotalCMDUIDList[i] &&
                        !CSCMDBasicInfo.Instance.IsCommanderLock(a_TotalCMDUIDList[i]) &&
                        !CSCMDBasicInfo.Instance.IsCMDSquadFormation(a_TotalCMDUIDList[i]))
                    {
                        if (CSCMDBasicInfo.Instance.GetCMDMaterialType(a_TotalCMDUIDList[i]) == CSEnum.COMMANDER.MATERIAL_TYPE.FORMATION)
                        {
                            a_FormList.Add(a_TotalCMDUIDList[i]);
                        }
                        else if (CSCMDBasicInfo.Instance.GetCMDMaterialType(a_TotalCMDUIDList[i]) == CSEnum.COMMANDER.MATERIAL_TYPE.REINFORCE)
                        {
                            a_ReinforceList.Add(a_TotalCMDUIDList[i]);
                        }
                        else if(CSCMDBasicInfo.Instance.GetCMDMaterialType(a_TotalCMDUIDList[i]) == CSEnum.COMMANDER.MATERIAL_TYPE.EVOLUTION)
                        {
                            a_EvoList.Add(a_TotalCMDUIDList[i]);
                        }
                        else if(CSCMDBasicInfo.Instance.GetCMDMaterialType(a_TotalCMDUIDList[i]) == CSEnum.COMMANDER.MATERIAL_TYPE.AWAKENING)
                        {
                            a_AwakeningList.Add(a_TotalCMDUIDList[i]);
                        }
                        else if (CSCMDBasicInfo.Instance.GetCMDMaterialType(a_TotalCMDUIDList[i]) == CSEnum.COMMANDER.MATERIAL_TYPE.SYNTHESIS)
                        {
                            a_SynthesisList.Add(a_TotalCMDUIDList[i]);
                        }
                        else
                        {
                            a_LastSoldierList.Add(a_TotalCMDUIDList[i]);
                        }
                    }
                }
                // The final else bucket, which holds the ETC commanders, leads the sell list,
                // followed by FORMATION, REINFORCE, EVOLUTION, AWAKENING and SYNTHESIS; in INFO,
                // by contrast, squad members lead.
                a_CommanderUIDList.AddRange(GetCommanderSortList(a_LastSoldierList, m_SortType, m_Reverse));
                a_CommanderUIDList.AddRange(GetCommanderSortList(a_FormList, m_SortType, m_Reverse));
                a_CommanderUIDList.AddRange(GetCommanderSortList(a_ReinforceList, m_SortType, m_Reverse));
                a_CommanderUIDList.AddRange(GetCommanderSortList(a_EvoList, m_SortType, m_Reverse));
                a_CommanderUIDList.AddRange(GetCommanderSortList(a_AwakeningList, m_SortType, m_Reverse));
                a_CommanderUIDList.AddRange(GetCommanderSortList(a_SynthesisList, m_SortType, m_Reverse));
                
                break;
            }
            case CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE:
            {
                // REINFORCE first copies g3_7's SelectUID into m_SelectUID, so building this list
                // changes shared selection state. Without a target it lists ETC commanders still
                // below the maximum enchant level, grouped by membership. With a target it lists
                // every REINFORCE material plus the free ETC commanders (not the leader, not
                // locked, in no squad).
                UIManager2 g3_7 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
                if (g3_7 != null)
                {
                    m_SelectUID = ((CSG3_7)g3_7).SelectUID;
                }
                List<long> a_TotalCMDUIDList = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetCommanderIDList();
                
                List<long> a_SquadList = new List<long>();
                List<long> a_OppositeSquadList = new List<long>();
                List<long> a_ReinforceList = new List<long>();
                List<long> a_LastSoldierList = new List<long>();
                
                for (int i = 0; i < a_TotalCMDUIDList.Count; i++)
                {
                    // m_SelectUID equal to DEF_INIT_VALUE means no target yet, so the list offers
                    // targets; any other value makes it list materials for that target.
                    if (m_SelectUID == CSReadOnly.DEF_INIT_VALUE)
                    {
                        CSEnum.COMMANDER.MATERIAL_TYPE _type = CSCMDBasicInfo.Instance.GetCMDMaterialType(a_TotalCMDUIDList[i]);
                        if (_type == CSEnum.COMMANDER.MATERIAL_TYPE.ETC)
                        {
                            long a_EnchantLV = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(a_TotalCMDUIDList[i]);
                            long a_EnchantMaxLV = CSCMDBasicInfo.Instance.GetCMDMaxEnchantLV();
                            
                            // 종료 조건 체크.
                            if (a_EnchantLV < a_EnchantMaxLV)
                            {
                                if (CSCMDBasicInfo.Instance.IsCMDSquadFormation(a_TotalCMDUIDList[i], m_SquadTID))		// 해당부대 소속
                                {
                                    a_SquadList.Add(a_TotalCMDUIDList[i]);
                                }
                                else if (CSCMDBasicInfo.Instance.IsCMDSquadFormation(a_TotalCMDUIDList[i]))				// 타부대 소속
                                {
                                    a_OppositeSquadList.Add(a_TotalCMDUIDList[i]);
                                }
                                else													// 미소속
                                {
                                    a_LastSoldierList.Add(a_TotalCMDUIDList[i]);
                                }
                            }
                            
                        }
                    }
                    else
                    {
                        // The target is never offered as its own material.
                        if (m_SelectUID != a_TotalCMDUIDList[i])
                        {
                            CSEnum.COMMANDER.MATERIAL_TYPE _type = CSCMDBasicInfo.Instance.GetCMDMaterialType(a_TotalCMDUIDList[i]);
                            if (_type == CSEnum.COMMANDER.MATERIAL_TYPE.REINFORCE)
                            {
                                a_ReinforceList.Add(a_TotalCMDUIDList[i]);
                            }
                            else if (_type == CSEnum.COMMANDER.MATERIAL_TYPE.ETC)
                            {
                                if (CSPlayer.Instance.GetLeaderCommander() != a_TotalCMDUIDList[i] &&
                                    !CSCMDBasicInfo.Instance.IsCommanderLock(a_TotalCMDUIDList[i]) &&
                                    !CSCMDBasicInfo.Instance.IsCMDSquadFormation(a_TotalCMDUIDList[i]))
                                {
                                    a_LastSoldierList.Add(a_TotalCMDUIDList[i]);
                                }
                            }
                        }
                    }
                }
                a_CommanderUIDList.AddRange(GetCommanderSortList(a_SquadList, m_SortType, m_Reverse));
                a_CommanderUIDList.AddRange(GetCommanderSortList(a_OppositeSquadList, m_SortType, m_Reverse));
                a_CommanderUIDList.AddRange(GetCommanderSortList(a_ReinforceList, m_SortType, m_Reverse));
                a_CommanderUIDList.AddRange(GetCommanderSortList(a_LastSoldierList, m_SortType, m_Reverse));
                break;
            }
            case CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION:
            {
                // EVOLUTION without a target lists ETC commanders below the maximum grade that
                // have reached both the maximum enchant level and their own maximum level. With a
                // target it lists EVOLUTION materials and free ETC commanders chosen by grade.
                // Unlike REINFORCE, it does not read g3_7 here.
                List<long> a_TotalCMDUIDList = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetCommanderIDList();
                
                List<long> a_EvoList = new List<long>();
                List<long> a_LastSoldierList = new List<long>();
                for (int i = 0; i < a_TotalCMDUIDList.Count; i++)
                {
                    if (m_SelectUID == CSReadOnly.DEF_INIT_VALUE)
                    {
                        CSEnum.COMMANDER.MATERIAL_TYPE _type = CSCMDBasicInfo.Instance.GetCMDMaterialType(a_TotalCMDUIDList[i]);
                        if (_type == CSEnum.COMMANDER.MATERIAL_TYPE.ETC)
                        {
                            long a_Grade = CSCMDBasicInfo.Instance.GetCMDCurGrade(a_TotalCMDUIDList[i]);
                            long a_GradeMaxLV = CSCMDBasicInfo.Instance.GetCMDMaxGrade();
                            
                            // 종료조건 체크: 최고 등급은 제외.
                            if (a_Grade < a_GradeMaxLV)
                            {
                                long a_EnchantLV = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(a_TotalCMDUIDList[i]);
                                long a_EnchantMaxLV = CSCMDBasicInfo.Instance.GetCMDMaxEnchantLV();
                                
                                // 종료조건 체크: 최대 강화 전에는 제외.
                                if (a_EnchantLV >= a_EnchantMaxLV)
                                {
                                    long a_Level = CSCMDBasicInfo.Instance.GetCMDLevel(a_TotalCMDUIDList[i]);
                                    long a_LevelMax = CSCMDBasicInfo.Instance.GetCMD_MaxLevel(a_TotalCMDUIDList[i]);
                                    if (a_Level >= a_LevelMax)
                                    {
                                        a_LastSoldierList.Add(a_TotalCMDUIDList[i]);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // 선택 UID 와 비교.
                        if (m_SelectUID != a_TotalCMDUIDList[i])
                        {
                            CSEnum.COMMANDER.MATERIAL_TYPE _type = CSCMDBasicInfo.Instance.GetCMDMaterialType(a_TotalCMDUIDList[i]);
                            if (_type == CSEnum.COMMANDER.MATERIAL_TYPE.EVOLUTION)
                            {
                                a_EvoList.Add(a_TotalCMDUIDList[i]);
                            }
                            else if (_type == CSEnum.COMMANDER.MATERIAL_TYPE.ETC)
                            {
                                if (CSPlayer.Instance.GetLeaderCommander() != a_TotalCMDUIDList[i] &&
                                    !CSCMDBasicInfo.Instance.IsCommanderLock(a_TotalCMDUIDList[i]) &&
                                    !CSCMDBasicInfo.Instance.IsCMDSquadFormation(a_TotalCMDUIDList[i]))
                                {
                                    long _selectGradeLV = CSCMDBasicInfo.Instance.GetCMDCurGrade(m_SelectUID);
                                    long _selectGradeMaxLV = CSCMDBasicInfo.Instance.GetCMDMaxGrade();
                                    // When the target is one grade below the maximum, a free ETC
                                    // commander qualifies if its minimum grade is at least 5;
                                    // otherwise its current grade must equal the target's.
                                    // Example: if GetCMDMaxGrade returned 6, a grade 5 target uses
                                    // the minimum grade rule and a grade 3 target accepts only
                                    // grade 3 commanders.
                                    if (_selectGradeLV == _selectGradeMaxLV - 1)
                                    {
                                        long _miniGradeLV = CSCMDBasicInfo.Instance.GetCMDMinGrade(a_TotalCMDUIDList[i]);
                                        if (_miniGradeLV >= 5)
                                        {
                                            a_LastSoldierList.Add(a_TotalCMDUIDList[i]);
                                        }
                                    }
                                    else
                                    {
                                        long a_Grade = CSCMDBasicInfo.Instance.GetCMDCurGrade(a_TotalCMDUIDList[i]);
                                        if (a_Grade == _selectGradeLV)
                                        {
                                            a_LastSoldierList.Add(a_TotalCMDUIDList[i]);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                a_CommanderUIDList.AddRange(GetCommanderSortList(a_EvoList, m_SortType, m_Reverse));
                a_CommanderUIDList.AddRange(GetCommanderSortList(a_LastSoldierList, m_SortType, m_Reverse));
                break;
            }
            case CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS:
            {
                // SYNTHESIS first requires, for every candidate, not the leader, not locked,
                // maximum enchant level and maximum level; squad membership is not tested. Without
                // a target it keeps ETC commanders below the maximum grade. With a target it keeps
                // SYNTHESIS materials and ETC commanders whose grade equals the target's,
                // excluding the target.
                List<long> a_TotalCMDUIDList = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetCommanderIDList();

                List<long> a_SynthesisList = new List<long>();
                List<long> a_LastSoldierList = new List<long>();

                for (int i = 0; i < a_TotalCMDUIDList.Count; i++)
                {
                    if (CSPlayer.Instance.GetLeaderCommander() != a_TotalCMDUIDList[i] &&
                        !CSCMDBasicInfo.Instance.IsCommanderLock(a_TotalCMDUIDList[i]))
                    {
                        long a_EnchantLV = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(a_TotalCMDUIDList[i]);
                        long a_EnchantMaxLV = CSCMDBasicInfo.Instance.GetCMDMaxEnchantLV();

                        if (a_EnchantLV >= a_EnchantMaxLV)
                        {
                            long a_Level = CSCMDBasicInfo.Instance.GetCMDLevel(a_TotalCMDUIDList[i]);
                            long a_LevelMax = CSCMDBasicInfo.Instance.GetCMD_MaxLevel(a_TotalCMDUIDList[i]);
                            if (a_Level >= a_LevelMax)
                            {
                                // Inside that common filter the same split applies: no target
                                // lists possible targets, a target lists materials.
                                if (m_SelectUID == CSReadOnly.DEF_INIT_VALUE)
                                {
                                    CSEnum.COMMANDER.MATERIAL_TYPE _type = CSCMDBasicInfo.Instance.GetCMDMaterialType(a_TotalCMDUIDList[i]);
                                    if (_type == CSEnum.COMMANDER.MATERIAL_TYPE.ETC && m_SelectUID == CSReadOnly.DEF_INIT_VALUE)
                                    {
                                        long a_Grade = CSCMDBasicInfo.Instance.GetCMDCurGrade(a_TotalCMDUIDList[i]);
                                        long a_GradeMaxLV = CSCMDBasicInfo.Instance.GetCMDMaxGrade();
                                        if (a_Grade < a_GradeMaxLV)
                                        {
                                            a_LastSoldierList.Add(a_TotalCMDUIDList[i]);
                                        }
                                    }
                                }
                                else
                                {
                                    if (m_SelectUID != a_TotalCMDUIDList[i])
                                    {
                                        CSEnum.COMMANDER.MATERIAL_TYPE _type = CSCMDBasicInfo.Instance.GetCMDMaterialType(a_TotalCMDUIDList[i]);
                                        if (_type == CSEnum.COMMANDER.MATERIAL_TYPE.SYNTHESIS)
                                        {
                                            a_SynthesisList.Add(a_TotalCMDUIDList[i]);
                                        }
                                        else if (_type == CSEnum.COMMANDER.MATERIAL_TYPE.ETC)
                                        {
                                            long a_Grade = CSCMDBasicInfo.Instance.GetCMDCurGrade(a_TotalCMDUIDList[i]);
                                            long _selectGradeLV = CSCMDBasicInfo.Instance.GetCMDCurGrade(m_SelectUID);
                                            if (a_Grade == _selectGradeLV)
                                            {
                                                a_LastSoldierList.Add(a_TotalCMDUIDList[i]);
                                            }
                                        }
                                    }
                                }
                                
                            }
                        }
                    }
                }
                a_CommanderUIDList.AddRange(GetCommanderSortList(a_SynthesisList, m_SortType, m_Reverse));
                a_CommanderUIDList.AddRange(GetCommanderSortList(a_LastSoldierList, m_SortType, m_Reverse));
                break;
            }
            case CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING:
            {
                // AWAKENING without a target lists ETC commanders whose grade exceeds their
                // awakening count, grouped by membership; grade 4 with awakening 2 qualifies,
                // grade 4 with awakening 4 does not. With a target it lists AWAKENING materials
                // and free ETC commanders that share the target's form ID.
                List<long> a_TotalCMDUIDList = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetCommanderIDList();
                
                List<long> a_SquadList = new List<long>();
                List<long> a_OppositeSquadList = new List<long>();
                List<long> a_AwakeningList = new List<long>();
                List<long> a_LastSoldierList = new List<long>();
                
                for (int i = 0; i < a_TotalCMDUIDList.Count; i++)
                {
                    if (m_SelectUID == CSReadOnly.DEF_INIT_VALUE)
                    {
                        CSEnum.COMMANDER.MATERIAL_TYPE _type = CSCMDBasicInfo.Instance.GetCMDMaterialType(a_TotalCMDUIDList[i]);
                        if (_type == CSEnum.COMMANDER.MATERIAL_TYPE.ETC)
                        {
                            long a_Grade = CSCMDBasicInfo.Instance.GetCMDCurGrade(a_TotalCMDUIDList[i]);
                            long a_Awakening = CSCMDBasicInfo.Instance.GetCMDCurAwakening(a_TotalCMDUIDList[i]);
                            
                            // 종료조건 : 각성가능할 경우만 리스팅.
                            if (a_Grade > a_Awakening)
                            {
                                if (CSCMDBasicInfo.Instance.IsCMDSquadFormation(a_TotalCMDUIDList[i], m_SquadTID))		// 해당부대 소속
                                {
                                    a_SquadList.Add(a_TotalCMDUIDList[i]);
                                }
                                else if (CSCMDBasicInfo.Instance.IsCMDSquadFormation(a_TotalCMDUIDList[i]))				// 타부대 소속
                                {
                                    a_OppositeSquadList.Add(a_TotalCMDUIDList[i]);
                                }
                                else													// 미소속
                                {
                                    a_LastSoldierList.Add(a_TotalCMDUIDList[i]);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (m_SelectUID != a_TotalCMDUIDList[i])
                        {
                            CSEnum.COMMANDER.MATERIAL_TYPE _type = CSCMDBasicInfo.Instance.GetCMDMaterialType(a_TotalCMDUIDList[i]);
                            if (_type == CSEnum.COMMANDER.MATERIAL_TYPE.AWAKENING)
                            {
                                // Form IDs must match the target's; a target of form 7, for
                                // instance, accepts only form 7 materials.
                                long _selectFormID = CSCMDBasicInfo.Instance.GetCMDFormID(m_SelectUID);
                                long _formID = CSCMDBasicInfo.Instance.GetCMDFormID(a_TotalCMDUIDList[i]);
                                if (_selectFormID == _formID)
                                {
                                    a_AwakeningList.Add(a_TotalCMDUIDList[i]);
                                }
                            }
                            else if (_type == CSEnum.COMMANDER.MATERIAL_TYPE.ETC)
                            {
                                if (CSPlayer.Instance.GetLeaderCommander() != a_TotalCMDUIDList[i] &&
                                    !CSCMDBasicInfo.Instance.IsCommanderLock(a_TotalCMDUIDList[i]) &&
                                    !CSCMDBasicInfo.Instance.IsCMDSquadFormation(a_TotalCMDUIDList[i]))
                                {
                                    long _selectFormID = CSCMDBasicInfo.Instance.GetCMDFormID(m_SelectUID);
                                    long _formID = CSCMDBasicInfo.Instance.GetCMDFormID(a_TotalCMDUIDList[i]);
                                    if (_selectFormID == _formID)
                                    {
                                        a_LastSoldierList.Add(a_TotalCMDUIDList[i]);
                                    }
                                }
                            }
                        }
                    }
                }
                a_CommanderUIDList.AddRange(GetCommanderSortList(a_SquadList, m_SortType, m_Reverse));
                a_CommanderUIDList.AddRange(GetCommanderSortList(a_OppositeSquadList, m_SortType, m_Reverse));
                a_CommanderUIDList.AddRange(GetCommanderSortList(a_AwakeningList, m_SortType, m_Reverse));
                a_CommanderUIDList.AddRange(GetCommanderSortList(a_LastSoldierList, m_SortType, m_Reverse));
                break;
            }
            default:
                break;
        }
        
        return a_CommanderUIDList;
    }
    
    /// <summary>
    /// Chooses the sort a mode opens with. NONE, INFO and SQUAD reapply the current sort, which
    /// also copies it into the saved slot. SELL and the material modes force GRADE reversed after
    /// saving the current sort. None of these branches rebuild the list; callers follow with
    /// OnOpenUI or OnUpdateUI.
    /// </summary>
    public void OnUpdateSort(CSEnum.COMMANDER.WINDOW_TYPE a_Type)
    {
        switch (a_Type)
        {
            case CSEnum.COMMANDER.WINDOW_TYPE.NONE:
            {
                OnUpdateSortUI(m_SortType, m_Reverse);
            }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.INFO:
            {
                OnUpdateSortUI(m_SortType, m_Reverse);
            }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SQUAD:
            {
                OnUpdateSortUI(m_SortType, m_Reverse);
            }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SELL:
            {
                OnUpdateSortUI(CSEnum.COMMANDER.SORT_TYPE.GRADE, true);
            }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE:
            {
                OnUpdateSortUI(CSEnum.COMMANDER.SORT_TYPE.GRADE, true);
            }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION:
            {
                OnUpdateSortUI(CSEnum.COMMANDER.SORT_TYPE.GRADE, true);
            }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS:
            {
                OnUpdateSortUI(CSEnum.COMMANDER.SORT_TYPE.GRADE, true);
            }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING:
            {
                OnUpdateSortUI(CSEnum.COMMANDER.SORT_TYPE.GRADE, true);
            }
                break;
            // READY leaves the sort alone for NONE, INFO, SQUAD and SELL. For the material modes
            // it switches to GRADE in normal order without saving, so the sort saved when the mode
            // was entered survives until OnCloseUI.
            case CSEnum.COMMANDER.WINDOW_TYPE.READY:
            {
                switch (m_CommanderType)
                {
                    case CSEnum.COMMANDER.WINDOW_TYPE.NONE: break;
                    case CSEnum.COMMANDER.WINDOW_TYPE.INFO: break;
                    case CSEnum.COMMANDER.WINDOW_TYPE.SQUAD: break;
                    case CSEnum.COMMANDER.WINDOW_TYPE.SELL: break;
                    case CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE:
                    {
                        OnUpdateSortReadyUI(CSEnum.COMMANDER.SORT_TYPE.GRADE, false);
                    }
                        break;
                    case CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION:
                    {
                        OnUpdateSortReadyUI(CSEnum.COMMANDER.SORT_TYPE.GRADE, false);
                    }
                        break;
                    case CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS:
                    {
                        OnUpdateSortReadyUI(CSEnum.COMMANDER.SORT_TYPE.GRADE, false);
                    }
                        break;
                    case CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING:
                    {
                        OnUpdateSortReadyUI(CSEnum.COMMANDER.SORT_TYPE.GRADE, false);
                    }
                        break;
                    case CSEnum.COMMANDER.WINDOW_TYPE.READY: break;
                }
            }
                break;
            default:
                break;
        }
    }
    
    /// <summary>
    /// Saves the current sort, applies the given one and updates the label and arrow without
    /// rebuilding. Only the sort in force just before the latest call is kept, so a second call
    /// before OnCloseUI replaces the saved value.
    /// </summary>
    private void OnUpdateSortUI(CSEnum.COMMANDER.SORT_TYPE a_Type, bool a_Reverse)
    {
        // 정렬 방법 변경 전, 설정 값 저장.
        m_SaveSortType = m_SortType;
        m_SaveReverse = m_Reverse;
        
        // 정렬 방법을 설정.
        m_SortType = a_Type;
        m_Reverse = a_Reverse;
        
        SetSortTypeText(m_SortType);
        SetSortReverseImage(m_Reverse);
    }

    /// <summary>
    /// Same as OnUpdateSortUI minus the save, so the READY sort does not replace the value
    /// OnCloseUI restores.
    /// </summary>
    private void OnUpdateSortReadyUI(CSEnum.COMMANDER.SORT_TYPE a_Type, bool a_Reverse)
    {
        // 정렬 방법을 설정.
        m_SortType = a_Type;
        m_Reverse = a_Reverse;
        
        SetSortTypeText(m_SortType);
        SetSortReverseImage(m_Reverse);
    }
    
    
    /**
     @brief       부대 선택 관련
     */
    private void OnOpenSquadUI()
    {
        // 활성화된 경우 바로 업데이트 한다. 그렇지 않으면 UIOpen 호출.
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_2"))
        {
            // When g3_2 is already active, its info and reinforcement subtrees are refreshed for
            // the shown squad; otherwise g3_2 is opened with the squad TID as its value.
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_2", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, m_SquadTID, "g3_2_2_1_1_Info");
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_2", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, m_SquadTID, "g3_2_2_1_3_Reinforcement");
        }
        else
        {
            TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_2", 0, m_SquadTID, false);
        }
        
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_2"))
        {
            // Checked again after the open, so the member grid is refreshed in both cases as long
            // as g3_2 ended up active.
            TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g3_2", "g3_2_2_1_2_1_Grid", 0);
        }
    }
    
    // 부대 TID 설정.
    private void SetSquadData(long a_SquadGID, long a_SquadTID)
    {
        // Stores both IDs only; callers refresh toggles, labels and the list themselves.
        m_SquadGID = a_SquadGID;
        m_SquadTID = a_SquadTID;
    }
	
    public void OnResetScrollViewPosition()
    {
        // Resets the UIReuseScrollView found on this object or its nearest parent; nothing happens
        // when the object or component is absent.
        Transform a_ScrollView = GetUIGameObject("g3_1_2_2_1_ScrollView");
        if (a_ScrollView != null)
        {
            UIReuseScrollView _scrollview =a_ScrollView.gameObject.GetComponentInParent<UIReuseScrollView>();
            if (_scrollview != null)
            {
                _scrollview.ResetPosition();
            }
        }
    }

    private void OnResetScrollView(GameObject a_GO)
    {
        if (a_GO != null)
        {
            UIScrollView a_UIScrollView = a_GO.GetComponentInParent<UIScrollView>();
            if (a_UIScrollView != null)
            {
                a_UIScrollView.ResetPosition();
                a_UIScrollView.OnScrollBar();
            }
        }
    }

    private void ResetToggleState()
    {
        // 부대 선택 토글을 초기화한다.
        GameObject a_P = GetGameObject("g3_1_2_1_1_2_Toggles");
        if (a_P)
        {
            // All squad toggles are switched off first, then the one at index m_SquadTID -
            // m_SquadGID is switched on; 11 - 10 gives g3_1_2_1_1_2_1_Toggle. A difference outside
            // 1 to 3 names none of the toggles registered in InitToggleHandler.
            UIToggle[] a_Toggles = a_P.GetComponentsInChildren<UIToggle>();
            for (int i = 0; i < a_Toggles.Length; i++)
            {
                TSingleton<CSUtilManager>.Instance.ToggleStateOff(a_Toggles[i].gameObject);
            }
        }
        
        long a_Result = m_SquadTID - m_SquadGID;
        Transform a_UI_Toggle = GetUIGameObject("g3_1_2_1_1_2_" + a_Result + "_Toggle");
        if (a_UI_Toggle != null)
        {
            TSingleton<CSUtilManager>.Instance.ToggleStateOn(a_UI_Toggle.gameObject);
        }
    }
    
    private void ResetChangeToggleState()
    {
        // Forces the formation toggle off, as on a freshly opened screen.
        Transform a_UI_Toggle = GetUIGameObject("g3_1_2_1_2_2_1_Toggle");
        if (a_UI_Toggle != null)
        {
            TSingleton<CSUtilManager>.Instance.ToggleOff(a_UI_Toggle.gameObject, 0.0f, 0f);
        }
    }

    private void OnCloseCommanderInfoUI()
    {
        // Each info window is deleted only when the prefab manager reports it through IsUIManger.
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_5"))
        {
            TSingleton<UIPrefabManager>.Instance.UIDelete("g3_5");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_6"))
        {
            TSingleton<UIPrefabManager>.Instance.UIDelete("g3_6");
        }
    }
    
    // 초기화 UI
    private void OnInitUI()
    {
        // Returns to group 10 and the nation's current squad for it, refreshes the formation usage
        // subtree and switches on the matching squad toggle.
        m_SquadGID = 10;        // 01분대
        m_SquadTID = CSPlayer.Instance.GetPlayerNation().GetCurrentSquadTID(m_SquadGID);
        
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_1_2_1_2_2_1_3_Use");
        
        long a_Result = m_SquadTID-m_SquadGID;
        Transform a_UI_Toggle = GetUIGameObject("g3_1_2_1_1_2_"+a_Result+"_Toggle");
        if (a_UI_Toggle != null) 
        {
            TSingleton<CSUtilManager>.Instance.ToggleOn(a_UI_Toggle.gameObject, 0.0f, 0f);
        }
    }

    // 리셋 UI
    private void OnResetUI()
    {
        // Refreshes the top, attributes and formation usage subtrees, scrolls to the start and
        // clears m_SelectUID; checked entries in m_SelectUIDList are kept.
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_1_2_1_1_Top");
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_1_2_1_2_1_Attributes");
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_1_2_1_2_2_1_3_Use");
        
        OnResetScrollViewPosition();
        
        m_SelectUID = CSReadOnly.DEF_INIT_VALUE;
    }

    // 타입별 UI 갱신 및 재설정을 한다.
    private void OnUpdateUI(CSEnum.COMMANDER.WINDOW_TYPE a_Type)
    {
        // 강화 기능 옵션 초기화.
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_1_2_2_2_3_SelectGrade");
        // The grade picker and auto register button are refreshed before the switch because their
        // visibility depends on m_CommanderType, which the caller has already set.
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_1_2_2_2_4_AutoRegBtn");

        // NONE re-initializes the squad and then opens INFO, which calls back into this method, so
        // the two messages above run twice. INFO and SQUAD refresh labels, rebuild the list and
        // open or refresh g3_2. SELL and the material modes rebuild the list and open their
        // companion window with m_SelectUID. In every branch the list comes from UpdateCmdList for
        // m_CommanderType, not for a_Type.
        switch (a_Type)
        {
            case CSEnum.COMMANDER.WINDOW_TYPE.NONE:
            {
                OnInitUI();
                OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.INFO);
            }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.INFO:
            {
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_1_2_2_5_Desc");
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_1_2_1_2_1_Attributes");
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_1_2_2_2_2_CountUI");

                UpdateCmdList();
                OnOpenSquadUI();
            }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SQUAD:
            {
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_1_2_2_5_Desc");
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_1_2_1_2_1_Attributes");
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_1_2_2_2_2_CountUI");

                UpdateCmdList();
                OnOpenSquadUI();

                // SQUAD also switches the formation toggle on and passes its value to
                // OnUpdateFormationMode, which opens the panel. That panel's tween ends in
                // OnResetSelectUI, which runs this method again, and the position check in
                // OnOpenFormationMode stops the cycle there.
                GameObject _mode = GetGameObject("g3_1_2_1_2_2_1_Toggle");
                UIToggle toggle = _mode.GetComponent<UIToggle>();
                if(toggle)
                {
                    TSingleton<CSUtilManager>.Instance.ToggleOn(toggle);
                    OnUpdateFormationMode(toggle.value);
                }
            }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SELL:
            {
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_1_2_2_5_Desc");
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_1_2_2_2_2_CountUI");

                UpdateCmdList();
                // SELL opens g3_4 and refreshes both of its grids.
                TSingleton<UIPrefabManager>.Instance.UIOpen("g3_4");
                TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g3_4", "g3_4_1_2_1_1_Grid", 0);
                TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g3_4", "g3_4_1_2_2_2_1_Grid", 0);
            }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE:
            {
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_1_2_2_5_Desc");
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_1_2_2_2_2_CountUI");

                UpdateCmdList();
                // m_SelectUID is passed as the window's value, possibly just copied from g3_7 by
                // the list build above; OnOpenAction runs only when a window is returned.
                UIManager2 ui = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_17", 0, m_SelectUID, false);
                if (ui != null)
                {
                    ((CSG3_17)ui).OnOpenAction();
                }
            }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION:
            {
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_1_2_2_5_Desc");
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_1_2_2_2_2_CountUI");
                
                UpdateCmdList();
                UIManager2 ui = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_18", 0, m_SelectUID, false);
                if (ui != null)
                {
                    ((CSG3_18)ui).OnOpenAction();
                }
            }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS:
            {
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_1_2_2_5_Desc");
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_1_2_2_2_2_CountUI");

                UpdateCmdList();
                UIManager2 ui = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_19", 0, m_SelectUID, false);
                if (ui != null)
                {
                    ((CSG3_19)ui).OnOpenAction();
                }
            }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING:
            {
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_1_2_2_5_Desc");
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_1_2_2_2_2_CountUI");

                UpdateCmdList();
                UIManager2 ui = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_24", 0, m_SelectUID, false);
                if (ui != null)
                {
                    ((CSG3_24)ui).OnOpenAction();
                }
            }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.READY:
            {
                // g3_16 is opened with the current mode cast to int as its value. m_CommanderType
                // is not changed, so the list built below is that mode's list.
                TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_16", 0, (int)m_CommanderType, false);

                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_1_2_2_5_Desc");
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_1_2_2_2_2_CountUI");
                
                UpdateCmdList();
            }
                break;
        }
    }

    /// <summary>
    /// Keeps the companion window in step with the selection. A window not yet registered is opened
    /// with m_SelectUID and OnOpenAction; otherwise its info and button subtrees are refreshed with
    /// m_SelectUID. SELL, REINFORCE and EVOLUTION then refresh their grids, SYNTHESIS and AWAKENING
    /// do not, and READY or other modes do nothing.
    /// </summary>
    private void OnUpdateEnchantWindow(CSEnum.COMMANDER.WINDOW_TYPE a_Type)
    {
        switch (a_Type)
        {
            case CSEnum.COMMANDER.WINDOW_TYPE.SELL:
            {
                if (!TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_4"))
                {
                    TSingleton<UIPrefabManager>.Instance.UIOpen("g3_4");
                }
                else
                {
                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_4", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_4_1_2_1_2_Label");
                }
                TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g3_4", "g3_4_1_2_1_1_Grid", 0);
                TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g3_4", "g3_4_1_2_2_2_1_Grid", 0);
            }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE:
            {
                if (!TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_17"))
                {
                    UIManager2 ui = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_17", 0, m_SelectUID, false);
                    if (ui != null)
                    {
                        ((CSG3_17)ui).OnOpenAction();
                    }
                }
                else
                {
                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_17", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, m_SelectUID, "g3_17_1_3_Info");
                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_17", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, m_SelectUID, "g3_17_1_4_Buttons");
                }

                TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g3_17", "g3_17_1_2_1_Grid", 0);
            }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION:
            {
                if (!TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_18"))
                {
                    UIManager2 ui = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_18", 0, m_SelectUID, false);
                    if (ui != null)
                    {
                        ((CSG3_18)ui).OnOpenAction();
                    }
                }
                else
                {
                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_18", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, m_SelectUID, "g3_18_1_3_Info");
                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_18", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, m_SelectUID, "g3_18_1_4_Buttons");
                }

                TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g3_18", "g3_18_1_2_1_Grid", 0);
                TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g3_18", "g3_18_1_2_2_Grid", 0);
            }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS:
            {
                if (!TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_19"))
                {
                    UIManager2 ui = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_19", 0, m_SelectUID, false);
                    if (ui != null)
                    {
                        ((CSG3_19)ui).OnOpenAction();
                    }
                }
                else
                {
                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_19", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, m_SelectUID, "g3_19_1_2_Target");
                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_19", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, m_SelectUID, "g3_19_1_4_Buttons");
                }
            }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING:
            {
                if (!TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_24"))
                {
                    UIManager2 ui = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_24", 0, m_SelectUID, false);
                    if (ui != null)
                    {
                        ((CSG3_24)ui).OnOpenAction();
                    }
                }
                else
                {
                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_24", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, m_SelectUID, "g3_24_1_Window");
                }
            }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.READY:
                break;
            default:
                break;
        }
    }

    // GO에서 처리할 경우.
    private void OnSelectCommander(GameObject a_GO)
    {
        if (a_GO != null)
        {
            switch (m_CommanderType)
            {
                case CSEnum.COMMANDER.WINDOW_TYPE.INFO:
                    OnSelectCommanderInfo(a_GO);
                    break;
                case CSEnum.COMMANDER.WINDOW_TYPE.SQUAD:
                    OnSelectCommanderSquad(a_GO);
                    break;
                case CSEnum.COMMANDER.WINDOW_TYPE.SELL:
                    OnSelectCommanderSell(a_GO);
                    break;
                case CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE:
                    OnSelectCommanderReinforce(a_GO);
                    break;
                case CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION:
                    OnSelectCommanderEvolution(a_GO);
                    break;
                case CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS:
                    OnSelectCommanderSynthesis(a_GO);
                    break;
                case CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING:
                    OnSelectCommanderAwakening(a_GO);
                    break;
                default:
                    break;
            }
        }
    }

    // Cell 에서 처리할 경우
    private void OnSelectCommander(long cmdUID)
    {
        // UIDs of 0 or less, such as padded INFO slots, are ignored; NONE and READY select
        // nothing.
        if (cmdUID <= 0) return;

        switch (m_CommanderType)
        {
            case CSEnum.COMMANDER.WINDOW_TYPE.INFO:
                OnSelectCommanderInfo(cmdUID, CSEnum.COMMANDER.INFO_TYPE.NONE);
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SQUAD:
                OnSelectCommanderSquad(cmdUID);
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SELL:
                OnSelectCommanderSell(cmdUID);
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE:
                OnSelectCommanderReinforce(cmdUID);
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION:
                OnSelectCommanderEvolution(cmdUID);
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS:
                OnSelectCommanderSynthesis(cmdUID);
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING:
                OnSelectCommanderAwakening(cmdUID);
                break;
            default:
                break;
        }
    }

    private void OnUpdateNewIcon(GameObject a_GO)
    {
        UIContents a_Contents = a_GO.GetComponent<UIContents>();
        if (a_Contents != null)
        {
            long a_KeyValue = a_Contents.GetKeyValue();
            if (m_CmdGrid != null)
            {
                UIReuseContentsData _contents = (UIReuseContentsData)m_CmdGrid.GetCellData((int)a_KeyValue);
                if (_contents != null)
                {
                    long a_CMDUID = _contents.GetParam(0);
                    if (a_CMDUID > 0)
                    {
                        if (TSingleton<CSDicDataManager>.Instance.IsNewCommander(a_CMDUID))
                        {
                            TSingleton<CSDicDataManager>.Instance.OnRemoveNewCommander(a_CMDUID);
                            m_CmdGrid.UpdateCellData((int)a_KeyValue);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Finds the first cell holding the UID, clears its NEW flag and redraws only that cell. A
    /// commander without the flag causes no redraw, and the search stops at the first match either
    /// way.
    /// </summary>
    private void OnUpdateNewIcon(long cmdUID)
    {
        if (m_CmdGrid != null)
        {
            List<IReuseCellData> _datas = m_CmdGrid.DataList;
            for (int i = 0; i < _datas.Count; i++)
            {
                UIReuseContentsData _contents = (UIReuseContentsData)_datas[i];
                if (_contents == null) continue;

                if (_contents.GetParam(0) == cmdUID)
                {
                    if (TSingleton<CSDicDataManager>.Instance.IsNewCommander(cmdUID))
                    {
                        TSingleton<CSDicDataManager>.Instance.OnRemoveNewCommander(cmdUID);
                        m_CmdGrid.UpdateCellData(i);
                    }
                    break;
                }
            }
        }
    }
    
    // 정보
    private void OnSelectCommanderInfo(GameObject a_GO)
    {
        UIContents a_Contents = a_GO.GetComponent<UIContents>();
        if (a_Contents != null)
        {
            long _cmdKeyValue = a_Contents.GetParam(0);

            if (m_CmdGrid != null && _cmdKeyValue > 0)
            {
                if (m_SelectUID == CSReadOnly.DEF_BASE_VALUE)
                {
                    OnUpdateCommanderUI_FG(_cmdKeyValue, true);
                    UIManager2 ui = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_7", 0, _cmdKeyValue, false);
                    if (ui != null)
                    {
                        ((CSG3_7)ui).OnOpenUI(CSEnum.COMMANDER.INFO_TYPE.NONE);
                    }
                }
                else if (m_SelectUID != _cmdKeyValue)
                {
                    OnUpdateCommanderUI_FG(m_SelectUID, false);
                    OnUpdateCommanderUI_FG(_cmdKeyValue, true);

                    UIManager2 ui = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_7", 0, _cmdKeyValue, false);
                    if (ui != null)
                    {
                        ((CSG3_7)ui).OnOpenUI(CSEnum.COMMANDER.INFO_TYPE.NONE);
                    }
                }
                m_SelectUID = _cmdKeyValue;
            }
        }
    }

    /// <summary>
    /// Three cases by m_SelectUID. With nothing focused (DEF_BASE_VALUE), g3_7 opens and the
    /// commander is highlighted. With another commander focused, g3_7 opens for the new one, the
    /// old highlight is removed and the new one added. With the same commander, it is only stored
    /// again. Nothing happens while the grid is null.
    /// </summary>
    private void OnSelectCommanderInfo(long cmdUID, CSEnum.COMMANDER.INFO_TYPE infoType = CSEnum.COMMANDER.INFO_TYPE.NONE)
    {
        if (cmdUID <= 0) return;

        if (m_CmdGrid != null)
        {
            if (m_SelectUID == CSReadOnly.DEF_BASE_VALUE)
            {
                UIManager2 ui = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_7", 0, cmdUID, false);
                if (ui != null)
                {
                    ((CSG3_7)ui).OnOpenUI(infoType);
                }

                OnUpdateCommanderUI_FG(cmdUID, true);
            }
            else if (m_SelectUID != cmdUID)
            {
                UIManager2 ui = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_7", 0, cmdUID, false);
                if (ui != null)
                {
                    ((CSG3_7)ui).OnOpenUI(infoType);
                }
                
                OnUpdateCommanderUI_FG(m_SelectUID, false);
                OnUpdateCommanderUI_FG(cmdUID, true);
            }
            
            m_SelectUID = cmdUID;
        }
    }
    
    // 부대
    private void OnSelectCommanderSquad(GameObject a_GO)
    {
        UIContents a_Contents = a_GO.GetComponent<UIContents>();
        if (a_Contents != null)
        {
            // 부대에 할당된 커맨더 CMDUID
            long a_CmdUID = a_Contents.GetParam(0);
            
            if (a_CmdUID >= 0)
            {
                if (m_SelectUID != a_CmdUID)
                {
                    if (m_CmdGrid != null)
                    {
                        // 선택한 UID != 이전 UID.
                        UIManager2 ui = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_5", 0, a_CmdUID, false);
                        if (ui != null)
                        {
                            ((CSG3_5)ui).OnOpenUI(CSEnum.COMMANDER.WINDOW_INFO_TYPE.COMMANDER);
                        }
                        
                        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_2"))
                        {
                            UIManager2 _ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_2");
                            if (_ui != null)
                            {
                                ((CSG3_2)_ui).OnUpdateUI(a_CmdUID);
                            }
                        }
                        
                        m_SelectUID = a_CmdUID;
                    }
                }
                else
                {
                    OnCloseCommanderInfoUI();
                }
            }
        }
    }

    /// <summary>
    /// A different commander opens g3_5 on its COMMANDER page, is previewed in g3_2 when that is
    /// active, and becomes m_SelectUID. Tapping the focused commander again only closes the info
    /// windows and keeps m_SelectUID, so further taps on it stay in that branch until another
    /// commander is chosen or the selection is reset.
    /// </summary>
    private void OnSelectCommanderSquad(long cmdUID)
    {
        if (cmdUID > 0)
        {
            if (m_SelectUID != cmdUID)
            {
                if (m_CmdGrid != null)
                {
                    UIManager2 ui = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_5", 0, cmdUID, false);
                    if (ui != null)
                    {
                        ((CSG3_5)ui).OnOpenUI(CSEnum.COMMANDER.WINDOW_INFO_TYPE.COMMANDER);
                    }
                    
                    if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_2"))
                    {
                        UIManager2 _ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_2");
                        if (_ui != null)
                        {
                            ((CSG3_2)_ui).OnUpdateUI(cmdUID);
                        }
                    }
                    
                    m_SelectUID = cmdUID;
                }
            }
            else
            {
                OnCloseCommanderInfoUI();
            }
        }
    }

    private void OnSelectCommanderSell(GameObject a_GO)
    {
        UIContents a_Contents = a_GO.GetComponent<UIContents>();
        if (a_Contents != null)
        {
            long a_CmdUID = a_Contents.GetParam(0);

            if (m_SelectUID != a_CmdUID && m_CmdGrid != null)
            {
                SetSelectKEYList(a_CmdUID, CSEnum.COMMANDER.WINDOW_TYPE.SELL);
            }
        }
    }

    /// <summary>
    /// The focused commander cannot be checked for sale; any other commander is checked or
    /// unchecked through SetSelectKEYList.
    /// </summary>
    private void OnSelectCommanderSell(long cmdUID)
    {
        if (cmdUID <= 0) return;

        if (m_SelectUID != cmdUID && m_CmdGrid != null)
        {
            SetSelectKEYList(cmdUID, CSEnum.COMMANDER.WINDOW_TYPE.SELL);
        }
    }

    private void OnSelectCommanderReinforce(GameObject a_GO)
    {
        UIContents a_Contents = a_GO.GetComponent<UIContents>();
        if (a_Contents != null)
        {
            long a_KEY = a_Contents.GetKeyValue();
            long a_CmdUID = a_Contents.GetParam(0);

            if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_16"))
            {
                // 강화 준비 UI 삭제.
                TSingleton<UIPrefabManager>.Instance.UIDelete("g3_16");

                OnUpdateSort(CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE);
                OnSelectCommanderInfo(a_GO);
                OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE);
            }
            else
            {
                UIManager2 g3_7 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
                if (g3_7 != null)
                {
                    m_SelectUID = ((CSG3_7)g3_7).SelectUID;
                }

                SetSelectKEYList(a_CmdUID, CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE);
            }
        }
    }

    /// <summary>
    /// While the ready window g3_16 exists, the first pick becomes the target. The window is
    /// deleted, GRADE reversed is forced and the commander is focused through
    /// OnSelectCommanderInfo, which opens g3_7. OnOpenUI then rebuilds with m_SelectUID set,
    /// switching GetCommanderUIDList to materials. Later picks take the target from g3_7 and check
    /// or uncheck the picked commander as a material.
    /// </summary>
    private void OnSelectCommanderReinforce(long cmdUID)
    {
        if (cmdUID <= 0) return;

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_16"))
        {
            // 강화 준비 UI 삭제.
            TSingleton<UIPrefabManager>.Instance.UIDelete("g3_16");

            OnUpdateSort(CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE);
            OnSelectCommanderInfo(cmdUID);
            OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE);
        }
        else
        {
            UIManager2 g3_7 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
            if (g3_7 != null)
            {
                m_SelectUID = ((CSG3_7)g3_7).SelectUID;
            }

            SetSelectKEYList(cmdUID, CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE);
        }
    }

    private void OnSelectCommanderEvolution(GameObject a_GO)
    {
        UIContents a_Contents = a_GO.GetComponent<UIContents>();
        if (a_Contents != null)
        {
            long a_KEY = a_Contents.GetKeyValue();

            if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_16"))
            {
                // 연성 준비 UI 삭제
                TSingleton<UIPrefabManager>.Instance.UIDelete("g3_16");

                OnUpdateSort(CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION);
                OnSelectCommanderInfo(a_GO);
                OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION);
            }
            else
            {
                UIManager2 g3_7 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
                if (g3_7 != null)
                {
                    m_SelectUID = ((CSG3_7)g3_7).SelectUID;
                }

                SetSelectKEYList(a_KEY, CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION);
            }
        }
    }

    /// <summary>
    /// Same two phases as reinforcement: while g3_16 exists the pick becomes the target, otherwise
    /// it is checked or unchecked as a material against g3_7's target, up to as many materials as
    /// the target's grade.
    /// </summary>
    private void OnSelectCommanderEvolution(long cmdUID)
    {
        if (cmdUID <= 0) return;

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_16"))
        {
            // 연성 준비 UI 삭제
            TSingleton<UIPrefabManager>.Instance.UIDelete("g3_16");

            OnUpdateSort(CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION);
            OnSelectCommanderInfo(cmdUID);
            OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION);
        }
        else
        {
            UIManager2 g3_7 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
            if (g3_7 != null)
            {
                m_SelectUID = ((CSG3_7)g3_7).SelectUID;
            }

            SetSelectKEYList(cmdUID, CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION);
        }
    }

    private void OnSelectCommanderSynthesis(GameObject a_GO)
    {
        UIContents a_Contents = a_GO.GetComponent<UIContents>();
        if (a_Contents != null)
        {
            long a_KEY = a_Contents.GetKeyValue();

            if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_16"))
            {
                // 연성 준비 UI 삭제
                TSingleton<UIPrefabManager>.Instance.UIDelete("g3_16");

                OnUpdateSort(CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS);
                OnSelectCommanderInfo(a_GO);
                OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS);
            }
            else
            {
                UIManager2 g3_7 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
                if (g3_7 != null)
                {
                    m_SelectUID = ((CSG3_7)g3_7).SelectUID;
                }

                SetSelectKEYList(a_KEY, CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS);
            }
        }
    }

    /// <summary>
    /// Same two phases for synthesis; IsConditionSelectCount allows up to
    /// DEF_CMD_SYNTHESIS_SLOT_COUNT_MAX materials, and OnSendPacket sends only the first one
    /// checked.
    /// </summary>
    private void OnSelectCommanderSynthesis(long cmdUID)
    {
        if (cmdUID <= 0) return;

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_16"))
        {
            // 연성 준비 UI 삭제.
            TSingleton<UIPrefabManager>.Instance.UIDelete("g3_16");

            OnUpdateSort(CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS);
            OnSelectCommanderInfo(cmdUID);
            OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS);
        }
        else
        {
            UIManager2 g3_7 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
            if (g3_7 != null)
            {
                m_SelectUID = ((CSG3_7)g3_7).SelectUID;
            }

            SetSelectKEYList(cmdUID, CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS);
        }
    }

    private void OnSelectCommanderAwakening(GameObject a_GO)
    {
        UIContents a_Contents = a_GO.GetComponent<UIContents>();
        if (a_Contents != null)
        {
            long a_KEY = a_Contents.GetKeyValue();

            if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_16"))
            {
                // 각성 준비 UI 삭제.
                TSingleton<UIPrefabManager>.Instance.UIDelete("g3_16");

                OnUpdateSort(CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING);
                OnSelectCommanderInfo(a_GO);
                OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING);
            }
            else
            {
                UIManager2 g3_7 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
                if (g3_7 != null)
                {
                    m_SelectUID = ((CSG3_7)g3_7).SelectUID;
                }

                SetSelectKEYList(a_KEY, CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING);
            }
        }
    }

    /// <summary>
    /// Same two phases for awakening; the material count is limited by
    /// DEF_CMD_AWAKENING_SLOT_COUNT_MAX, and OnSendPacket sends nothing in this mode.
    /// </summary>
    private void OnSelectCommanderAwakening(long cmdUID)
    {
        if (cmdUID <= 0) return;

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_16"))
        {
            // 각성 준비 UI 삭제.
            TSingleton<UIPrefabManager>.Instance.UIDelete("g3_16");

            OnUpdateSort(CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING);
            OnSelectCommanderInfo(cmdUID);
            OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING);
        }
        else
        {
            UIManager2 g3_7 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
            if (g3_7 != null)
            {
                m_SelectUID = ((CSG3_7)g3_7).SelectUID;
            }

            SetSelectKEYList(cmdUID, CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING);
        }
    }

    private void OnUpdateCommanderUI_FG(GameObject a_GO, bool a_IsActive)
    {
        Transform a_Contorl = GetControlTransform(a_GO, "g3_1_2_2_1_1_1_0_0_FG");
        if (a_Contorl != null)
        {
            UISprite a_UISprite = a_Contorl.GetComponent<UISprite>();
            if (a_UISprite != null)
            {
                if (a_IsActive)
                {
                    a_UISprite.alpha = 1f;
                }
                else
                {
                    a_UISprite.alpha = 0;
                }
            }
        }
    }

    /// <summary>
    /// Writes 1 (highlighted) or -1 into param slot 3 of the first cell holding the UID and redraws
    /// that cell; the FG cell callback shows the sprite only for 1. A null grid, UIDs of 0 or less
    /// and UIDs not in the grid change nothing.
    /// </summary>
    private void OnUpdateCommanderUI_FG(long cmdUID, bool a_IsActive)
    {
        if (m_CmdGrid == null) return;

        if (cmdUID <= 0) return;

        List<IReuseCellData> _datas = m_CmdGrid.DataList;
        for (int i = 0; i < _datas.Count; i++)
        {
            UIReuseContentsData _contents = (UIReuseContentsData)_datas[i];

            if (_contents.GetParam(0) == cmdUID)
            {
                if (a_IsActive)
                {
                    _contents.SetParam(1, 3);
                }
                else
                {
                    _contents.SetParam(-1, 3);
                }

                m_CmdGrid.UpdateCellData(i);

                break;
            }
        }
    }

    private void OnUpdateCommanderUI_Check(GameObject a_GO, bool a_IsActive)
    {
        Transform a_Contorl = GetControlTransform(a_GO, "g3_1_2_2_1_1_1_0_4_Check");
        if (a_Contorl != null)
        {
            UISprite a_UISprite = a_Contorl.GetComponent<UISprite>();
            if (a_UISprite != null)
            {
                if (a_IsActive)
                {
                    a_UISprite.alpha = 1f;
                }
                else
                {
                    a_UISprite.alpha = 0;
                }
            }
        }
    }

    /// <summary>
    /// Writes 1 or -1 into param slot 1, which the check mark callback reads, then keeps
    /// m_SelectUIDList in step: checking adds the UID once and unchecking removes it. The list is
    /// updated even when no cell holds the UID, for example one hidden by the minimum grade filter,
    /// but not when the grid is null.
    /// </summary>
    private void OnUpdateCommanderUI_Check(long cmdUID, bool a_IsActive)
    {
        if (m_CmdGrid == null) return;

        if (cmdUID <= 0) return;

        List<IReuseCellData> _datas = m_CmdGrid.DataList;
        for (int i = 0; i < _datas.Count; i++)
        {
            UIReuseContentsData _contents = (UIReuseContentsData)_datas[i];

            if (_contents.GetParam(0) == cmdUID)
            {
                if (a_IsActive)
                {
                    _contents.SetParam(1, 1);
                }
                else
                {
                    _contents.SetParam(-1, 1);
                }

                m_CmdGrid.UpdateCellData(i);

                break;
            }
        }

        // Adding tests Contains first, so repeated checks of one commander keep a single entry.
        if (a_IsActive)
        {
            if (m_SelectUIDList.Contains(cmdUID) == false)
            {
                m_SelectUIDList.Add(cmdUID);
            }
        }
        else
        {
            m_SelectUIDList.Remove(cmdUID);
        }
    }

    private void OnUpdateCommanderUI_Leader(GameObject a_GO, bool a_IsActive)
    {
        Transform a_Contorl = GetControlTransform(a_GO, "g3_1_2_2_1_1_1_0_7_Leader");
        if (a_Contorl != null)
        {
            UISprite a_UISprite = a_Contorl.GetComponent<UISprite>();
            if (a_UISprite != null)
            {
                if (a_IsActive)
                {
                    TSingleton<CSUtilManager>.Instance.SetUISprite(a_Contorl.gameObject, CSReadOnly.DEF_NAME_UI_1388);
                }
                else
                {
                    a_UISprite.atlas = null;
                }
            }
        }
    }

    private void OnUpdateCommanderUI_New(GameObject a_GO, bool a_IsNew)
    {
        Transform a_Contorl = GetControlTransform(a_GO, "g3_1_2_2_1_1_1_0_11_New");
        if (a_Contorl != null)
        {
            UISprite a_UISprite = a_Contorl.GetComponent<UISprite>();
            if (a_UISprite != null)
            {
                if (a_IsNew)
                {
                    TSingleton<CSUtilManager>.Instance.SetUISprite(a_Contorl.gameObject, CSReadOnly.DEF_NAME_UI_1490);
                }
                else
                {
                    a_UISprite.atlas = null;
                }
            }
        }
    }

    private Transform GetControlTransform(GameObject a_GO, string a_ControlName)
    {
        Transform a_Transform = null;
        
        if (a_GO != null)
        {
            Transform a_BG = a_GO.transform.Find("g3_1_2_2_1_1_1_0_BG");
            if (a_BG != null)
            {
                Transform a_Contorl = a_BG.transform.Find(a_ControlName);
                if (a_Contorl != null)
                {
                    a_Transform = a_Contorl;
                }
            }
        }
        
        return a_Transform;
    }

    // 체크 리스트에 추가한다.
    private void SetSelectKEYList(long cmdUID, CSEnum.COMMANDER.WINDOW_TYPE a_Type)
    {
        // A commander already in the list is unchecked and the companion window refreshed.
        if (m_SelectUIDList.Contains(cmdUID))
        {
            // 색인 되었을 경우, 색인을 해제한다.
            OnUpdateCommanderUI_Check(cmdUID, false);
            OnUpdateEnchantWindow(m_CommanderType);
        }
        else
        {
            // When the count limit and conditions allow, the commander is checked through
            // OnUpdateConfirmUI. Otherwise a floating message explains the refusal, and the choice
            // between its two texts uses DEF_CMD_REINFORCE_SLOT_COUNT_MAX in every mode.
            if (IsConditionSelectCount(a_Type))
            {
                OnUpdateConfirmUI(cmdUID);
            }
            else
            {
                if (m_SelectUIDList.Count >= CSReadOnly.DEF_CMD_REINFORCE_SLOT_COUNT_MAX)
                {
                    TSingleton<CSTextQueue>.Instance.AddQueue(CSUtils.GetLocalString("CSG3_1__25"), Vector3.zero, Color.yellow, 4, 0, 170, 24, 0);
                    TSingleton<CSTextQueue>.Instance.PlayQueue();
                }
                else
                {
                    TSingleton<CSTextQueue>.Instance.AddQueue(CSUtils.GetLocalString("CSG3_1__26"), Vector3.zero,  Color.yellow, 4, 0, 170, 24, 0);
                    TSingleton<CSTextQueue>.Instance.PlayQueue();
                }
            }
        }
    }

    private long GetSelectKEYListTargetKEY()
    {
        long a_TargetUID = CSReadOnly.DEF_BASE_VALUE;
        
        return a_TargetUID;
    }

    /// <summary>
    /// Per-mode limit on checked commanders. EVOLUTION's limit is the target's current grade, so a
    /// grade 3 target allows 3 materials, matching the exact count OnSendPacket requires; with no
    /// target the grade of UID 0 is used. Modes without a case keep a limit of 0 and fail.
    /// REINFORCE also requires that the target is not yet predicted to reach the maximum enchant
    /// level.
    /// </summary>
    private bool IsConditionSelectCount(CSEnum.COMMANDER.WINDOW_TYPE a_Type)
    {
        bool a_Result = true;
        long a_TargetCMDUID = 0;

        if (m_SelectUID != CSReadOnly.DEF_INIT_VALUE)
        {
            a_TargetCMDUID = m_SelectUID;
        }

        long a_SelectCountMax = 0;
        switch (a_Type)
        {
            case CSEnum.COMMANDER.WINDOW_TYPE.SELL:
                a_SelectCountMax = CSReadOnly.DEF_CMD_SELL_SLOT_COUNT_MAX;
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE:
                a_SelectCountMax = CSReadOnly.DEF_CMD_REINFORCE_SLOT_COUNT_MAX;
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION:
                a_SelectCountMax = CSCMDBasicInfo.Instance.GetCMDCurGrade(a_TargetCMDUID);
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS:
                a_SelectCountMax = CSReadOnly.DEF_CMD_SYNTHESIS_SLOT_COUNT_MAX;
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING:
                a_SelectCountMax = CSReadOnly.DEF_CMD_AWAKENING_SLOT_COUNT_MAX;
                break;
        }

        if (m_SelectUIDList != null)
        {
            // A count already at the limit fails; with a limit of 5 and 5 checked, a sixth is
            // refused.
            if (m_SelectUIDList.Count >= a_SelectCountMax)
            {
                a_Result = false;
            }
            else
            {
                if (a_Type == CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE)
                {
                    a_Result = IsConditionReinforceMaterialAdd();
                }
            }
        }

        return a_Result;
    }

    /// <summary>
    /// Sums the enchant EXP of the commanders already checked, asks the target what enchant level
    /// that would give, and returns true while it stays below the maximum. The candidate being
    /// added is not part of the sum.
    /// </summary>
    private bool IsConditionReinforceMaterialAdd()
    {
        bool a_IsFull = true;

        long a_AddEXP = CSCMDBasicInfo.Instance.GetTotalEnchantEXP(m_SelectUIDList);

        long a_ResultEXP = 0, a_ResultEnchant = 0;
        GetEnchantValues(a_AddEXP, out a_ResultEXP, out a_ResultEnchant);

        // A predicted level equal to the maximum already counts as full.
        if (a_ResultEnchant >= CSCMDBasicInfo.Instance.GetCMDMaxEnchantLV())
        {
            a_IsFull = false;
        }

        return a_IsFull;
    }

    /// <summary>
    /// Same prediction for any given list; auto select and IsFullReinforceMaterials pass the
    /// current checked list.
    /// </summary>
    private bool IsConditionReinforceMaterials(List<long> cmdUIDList)
    {
        bool a_IsFull = true;

        long a_AddEXP = CSCMDBasicInfo.Instance.GetTotalEnchantEXP(cmdUIDList);

        long a_ResultEXP = 0, a_ResultEnchant = 0;
        GetEnchantValues(a_AddEXP, out a_ResultEXP, out a_ResultEnchant);

        if (a_ResultEnchant >= CSCMDBasicInfo.Instance.GetCMDMaxEnchantLV())
        {
            a_IsFull = false;
        }

        return a_IsFull;
    }

    /// <summary>
    /// Both outputs start at 0 and stay 0 when no positive target is focused or the commander
    /// cannot be found; otherwise the target's GetExpectPlusMasteryPoint fills them from the added
    /// EXP.
    /// </summary>
    private void GetEnchantValues(long a_PlusEXP, out long a_EXP, out long a_EnchantLV)
    {
        a_EXP = 0;
        a_EnchantLV = 0;

        if (m_SelectUID > 0)
        {
            LanvoTra.PlayerData.Commander _cmd = CSPlayer.Instance.GetCommander(m_SelectUID);
            if (_cmd != null)
            {
                _cmd.GetExpectPlusMasteryPoint(a_PlusEXP, out a_EXP, out a_EnchantLV);
            }
        }
    }

    public long GetSelectedMinGrade()
    {
        return m_SelectedMinGrade;
    }

    /// <summary>
    /// Stores the new minimum and refreshes its label. It then rebuilds the list so
    /// GetCommanderSortList drops commanders below it, and re-applies the highlight and check marks
    /// that the rebuild's new cell data dropped.
    /// </summary>
    public void SetSelectedMinGrade(long grade)
    {
        m_SelectedMinGrade = grade;

        // 등급변경에 따라 변경되는 텍스트 변경.
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_1_2_2_2_3_SelectGrade");

        // 설정된 등급의 커멘더만 리스팅 되어야 한다.
        UpdateCmdList();

        // 선택된 커맨더 딤 업데이트
        OnUpdateCurrSelectUI();
    }
    
    // 선택 리스트 조건 체크
    public bool IsConditionSelectList()
    {
        // True when every positive UID in m_SelectUIDList passes IsConditionSelect for the current
        // mode; an empty or null list and a null grid also give true.
        bool a_IsSuccess = true;
        if (m_SelectUIDList != null && m_CmdGrid != null)
        {
            long a_CMDUID = 0;
            for (int i = 0; i < m_SelectUIDList.Count; i++)
            {
                a_CMDUID = m_SelectUIDList[i];
                if (a_CMDUID > 0)
                {
                    if (IsConditionSelect(m_CommanderType, a_CMDUID) == false)
                    {
                        a_IsSuccess = false;
                        break;
                    }
                }
            }
        }
        return a_IsSuccess;
    }

    /// <summary>
    /// Rules a checked commander must meet. SELL and REINFORCE: not high grade, level at most 1, no
    /// enchant, no awakening. EVOLUTION: level at most 1, no enchant, no awakening. SYNTHESIS: no
    /// awakening. AWAKENING: level at most 1 and no enchant. Other modes, and UIDs of 0 or less,
    /// pass.
    /// </summary>
    private bool IsConditionSelect(CSEnum.COMMANDER.WINDOW_TYPE a_Type, long a_UID)
    {
        bool a_IsSuccess = true;
        long a_CMDUID = a_UID;
        
        if (a_CMDUID > 0)
        {
            switch (a_Type)
            {
                case CSEnum.COMMANDER.WINDOW_TYPE.SELL:
                    {
                        // 등급 체크.
                        if (CSCMDBasicInfo.Instance.IsCMDHighGrade(a_CMDUID))
                        {
                            a_IsSuccess = false;
                        }
                        else if (CSCMDBasicInfo.Instance.GetCMDLevel(a_CMDUID) > 1)
                        {
                            a_IsSuccess = false;
                        }
                        else if (CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(a_CMDUID) > 0)
                        {
                            a_IsSuccess = false;
                        }
                        else if (CSCMDBasicInfo.Instance.GetCMDCurAwakening(a_CMDUID) > 0)
                        {
                            a_IsSuccess = false;
                        }
                    }
                    break;
                case CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE:
                    {
                        // 등급 체크.
                        if (CSCMDBasicInfo.Instance.IsCMDHighGrade(a_CMDUID))
                        {
                            a_IsSuccess = false;
                        }
                        else if (CSCMDBasicInfo.Instance.GetCMDLevel(a_CMDUID) > 1)
                        {
                            a_IsSuccess = false;
                        }
                        else if (CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(a_CMDUID) > 0)
                        {
                            a_IsSuccess = false;
                        }
                        else if (CSCMDBasicInfo.Instance.GetCMDCurAwakening(a_CMDUID) > 0)
                        {
                            a_IsSuccess = false;
                        }
                    }
                    break;
                case CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION:
                    {
                        // 레벨, 강화, 각성 여부 검사.
                        if (CSCMDBasicInfo.Instance.GetCMDLevel(a_CMDUID) > 1)
                        {
                            a_IsSuccess = false;
                        }
                        else if (CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(a_CMDUID) > 0)
                        {
                            a_IsSuccess = false;
                        }
                        else if (CSCMDBasicInfo.Instance.GetCMDCurAwakening(a_CMDUID) > 0)
                        {
                            a_IsSuccess = false;
                        }
                    }
                    break;
                case CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS:
                    {
                        // 각성여부 체크.
                        if (CSCMDBasicInfo.Instance.GetCMDCurAwakening(a_CMDUID) > 0)
                        {
                            a_IsSuccess = false;
                        }
                    }
                    break;
                case CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING:
                    {
                        // 레벨, 강화 여부 검사.
                        if (CSCMDBasicInfo.Instance.GetCMDLevel(a_CMDUID) > 1)
                        {
                            a_IsSuccess = false;
                        }
                        else if (CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(a_CMDUID) > 0)
                        {
                            a_IsSuccess = false;
                        }
                    }
                    break;
                case CSEnum.COMMANDER.WINDOW_TYPE.READY:
                    break;
                default:
                    break;
            }
        }
        
        return a_IsSuccess;
    }
    
    /// <summary>
    /// Fills m_SelectUIDList in list order. SELL adds positive UIDs until
    /// DEF_CMD_SELL_SLOT_COUNT_MAX is reached. REINFORCE adds while under its slot maximum and
    /// while the commanders already added keep the target below the maximum enchant level. That
    /// test runs before each add, so the last commander added may carry the prediction to or past
    /// the maximum; later entries are skipped, not the loop stopped.
    /// </summary>
    private void OnUpdateAutoSelectKEYList()
    {
        List<long> a_CMDUIDList = GetCommanderUIDList(m_CommanderType);
        switch (m_CommanderType)
        {
            case CSEnum.COMMANDER.WINDOW_TYPE.SELL:
                {
                    for (int i = 0; i < a_CMDUIDList.Count; i++)
                    {
                        if (m_SelectUIDList.Count < CSReadOnly.DEF_CMD_SELL_SLOT_COUNT_MAX)
                        {
                            if (a_CMDUIDList[i] > 0)
                            {
                                m_SelectUIDList.Add(a_CMDUIDList[i]);
                            }
                        }
                    }
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE:
                {
                    for (int i = 0; i < a_CMDUIDList.Count; i++)
                    {
                        if (m_SelectUIDList.Count < CSReadOnly.DEF_CMD_REINFORCE_SLOT_COUNT_MAX)
                        {
                            if (IsConditionReinforceMaterials(m_SelectUIDList))
                            {
                                m_SelectUIDList.Add(a_CMDUIDList[i]);
                            }
                        }
                    }
                }
                break;
            default:
                break;
        }
    }

    private void OnUpdateAutoSelectUI()
    {
        bool isWarning_Awakening = false;
        for (int i = 0; i < m_SelectUIDList.Count; i++)
        {
            // OnUpdateCommanderUI_Check finds each UID already present in the list, so nothing is
            // added twice here.
            OnUpdateCommanderUI_Check(m_SelectUIDList[i], true);
            
            // 자동강화선택을 하더라도 각성자면 메시지를 출력.
            if (m_CommanderType == CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE && !isWarning_Awakening)
            {
                long a_CMDAwakening = CSCMDBasicInfo.Instance.GetCMDCurAwakening(m_SelectUIDList[i]);
                if (a_CMDAwakening > 0)
                {
                    MsgSystem2.Instance.OnMessage("TEXTBOX_UPGRADE_AWAKENING");
                    isWarning_Awakening = true;
                }
            }
        }
        
        // Called once after all marks are set, so the companion window is refreshed a single time;
        // with an empty list only this refresh happens.
        OnUpdateEnchantWindow(m_CommanderType);
    }

    private long GetCommanderSelectGridKEY(CSEnum.COMMANDER.WINDOW_TYPE a_Type, long a_CMDUID)
    {
        long _keyValue = CSReadOnly.DEF_BASE_VALUE;
        List<long> _cmdUIDList = GetCommanderUIDList(a_Type);
        for (int i = 0; i < _cmdUIDList.Count; i++)
        {
            if (a_CMDUID == _cmdUIDList[i])
            {
                _keyValue = i;
                break;
            }
        }
        return _keyValue;
    }
    
    private long GetCommanderSelectGridUID(CSEnum.COMMANDER.WINDOW_TYPE a_Type, long a_KEY)
    {
        long _cmdUID = CSReadOnly.DEF_INIT_VALUE;
        if (a_KEY != CSReadOnly.DEF_BASE_VALUE)
        {
            List<long> _cmdUIDList = GetCommanderUIDList(a_Type);
            if (_cmdUIDList.Count > a_KEY)
            {
                _cmdUID = _cmdUIDList[(int)a_KEY];
            }
        }

        return _cmdUID;
    }
    
    private void OnUpdateSellSelectKEYList()
    {
        // Rebuilds m_SelectUIDList from g3_4's selected UIDs; only UIDs held by some cell of the
        // grid are checked again, a key value of -1 meaning the UID was not found.
        UIManager2 a_G3_4 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_4");
        if (a_G3_4 != null)
        {
            m_SelectUIDList.Clear();
            GameObject _obj = null;
            List<long> a_CmdUIDList = ((CSG3_4)a_G3_4).GetSelectGridCMDUIDList();
            for (int i = 0; i < a_CmdUIDList.Count; i++)
            {
                if (m_CmdGrid != null)
                {
                    long a_KeyValue = -1;

                    List<IReuseCellData> _datas = m_CmdGrid.DataList;
                    for (int j = 0; j < _datas.Count; j++)
                    {
                        UIReuseContentsData _contents = (UIReuseContentsData)_datas[j];

                        if (_contents.GetParam(0) == a_CmdUIDList[i])
                        {
                            a_KeyValue = _contents.GetKeyValue();
                            break;
                        }
                    }

                    if (a_KeyValue >= 0)
                    {
                        OnUpdateCommanderUI_Check(a_CmdUIDList[i], true);
                    }
                }
            }
        }
    }
    
    private void SetSortTypeText(CSEnum.COMMANDER.SORT_TYPE a_SortType)
    {
        // The sort type is sent as the key value and Onxxx_g3_1_2_2_2_1_1_Name turns it into text;
        // the target window is named g3_1 literally, not by this GameObject's name.
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, (int)a_SortType, "g3_1_2_2_2_1_1_Name");
    }
    
    private void SetSortReverseImage(bool a_IsReverse)
    {
        // Reversed order is shown by flipping the sort button sprite vertically; normal order
        // clears the flip.
        UISprite a_Image = GetUIGameObject("g3_1_2_2_2_1_SortBtn").GetComponent<UISprite>();
        if (a_IsReverse)
        {
            a_Image.flip = UIBasicSprite.Flip.Vertically;
        }
        else
        {
            a_Image.flip = UIBasicSprite.Flip.Nothing;
        }
    }
    
    private void OnUpdateReselectionUI()
    {
        // Rebuild first, then restore highlight and check marks, since the rebuild creates fresh
        // cell data without them.
        UpdateCmdList();
        OnUpdateCurrSelectUI();
    }

    private List<long> OnUpdatePrevSelectUI()
    {
        // Removes the focused commander's highlight and unchecks every checked one. The loop runs
        // over a copy because each uncheck removes the UID from m_SelectUIDList, the list
        // GetSelectKEYListUID returns; with a grid present the list ends empty. m_SelectUID itself
        // is not cleared.
        if (m_SelectUID != CSReadOnly.DEF_INIT_VALUE)
        {
            OnUpdateCommanderUI_FG(m_SelectUID, false);
        }

        List<long> _selectKeyValueList = new List<long>(GetSelectKEYListUID());
        for (int i = 0; i < _selectKeyValueList.Count; i++)
        {
            OnUpdateCommanderUI_Check(_selectKeyValueList[i], false);
        }

        return _selectKeyValueList;
    }

    private void OnUpdateCurrSelectUI()
    {
        // Re-highlights the focused commander when a cell holds it, then re-checks every UID in
        // m_SelectUIDList by iterating a copy.
        if (m_SelectUID != CSReadOnly.DEF_INIT_VALUE)
        {
            // 커맨더 리스트를 순회한다.
            List<IReuseCellData> _datas = m_CmdGrid.DataList;
            for (int i = 0; i < _datas.Count; i++)
            {
                UIReuseContentsData _contents = (UIReuseContentsData)_datas[i];

                // 리스트의 이벤트 파라미터의 CMDUID == 커맨더 UID
                if (_contents.GetParam(0) == m_SelectUID)
                {
                    OnUpdateCommanderUI_FG(m_SelectUID, true);
                    break;
                }
            }
        }

        if (m_CmdGrid != null)
        {
            List<long> a_KeyUIDList = new List<long>(m_SelectUIDList);
            for (int i = 0; i < a_KeyUIDList.Count; i++)
            {
                OnUpdateCommanderUI_Check(a_KeyUIDList[i], true);
            }
        }
    }

    /// <summary>
    /// Turns one bucket into a sorted UID list. Zero UIDs, unknown commanders and any commander
    /// whose variable 114 value is below m_SelectedMinGrade are skipped; with a minimum of 3, a
    /// value of 2 is dropped. Each row starts with the UID as key. GRADE adds the variable 114
    /// value then a_Level, LEVEL the reverse, and other sort types add neither before a_Grade,
    /// a_TID and a_Limit. CSSortingController sorts the rows and returns the keys.
    /// </summary>
    private List<long> GetCommanderSortList(List<long> a_CMDUIDList, CSEnum.COMMANDER.SORT_TYPE a_SortType, bool a_Reverse)
    {
        CSSortingController a_Sorter = new CSSortingController();
        List<System.Object> _data = new List<System.Object>();
        LanvoTra.PlayerData.Commander _cmd = null;
        for (int a_Key = 0; a_Key < a_CMDUIDList.Count; a_Key++)
        {
            long a_CMDUID = a_CMDUIDList[a_Key];
            if (a_CMDUID != 0)
            {
                _cmd = CSPlayer.Instance.GetCommander(a_CMDUID);
                if (_cmd != null)
                {
                    long a_Grade, a_Level, a_TID, a_Limit;
                    long a_CheckGrade = _cmd.GetVarValue(114);
                    _cmd.GetData(109, out a_Grade);
                    _cmd.GetData(105, out a_Level);
                    _cmd.GetData(115, out a_Limit);
                    _cmd.GetData(102, out a_TID);

                    if (a_CheckGrade < m_SelectedMinGrade)
                    {
                        continue;
                    }

                    _data.Clear();
                    _data.Add(a_CMDUID);
                    switch(a_SortType)
                    {
                        case CSEnum.COMMANDER.SORT_TYPE.GRADE:
                            _data.Add(a_CheckGrade);
                            _data.Add(a_Level);
                            break;
                        case CSEnum.COMMANDER.SORT_TYPE.LEVEL:
                            _data.Add(a_Level);
                            _data.Add(a_CheckGrade);
                            break;
                    }
                    _data.Add(a_Grade);
                    _data.Add(a_TID);
                    _data.Add(a_Limit);
                    a_Sorter.AddSortingData<CSSortingData>(_data);
                }
            }
        }

        a_Sorter.OnSortingData(a_Reverse);
        
        return a_Sorter.GetKeyList();
    }
    
    private void OnOpenFormationMode()
    {
        // Opens the formation panel only when it is not already at m_EndedPos, compared with
        // Unity's approximate vector equality. Input is blocked, and the panel pops from half
        // scale at the origin with a 0.3 s bounce. After a 0.1 s delay it moves to m_EndedPos over
        // 0.2 s, about 0.6 s in all.
        Transform trans = GetUIGameObject("g3_1_1_0_Mode");
        if (trans != null)
        {
            if (trans.localPosition != m_EndedPos)
            {
                TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

                trans.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                trans.localPosition = Vector3.zero;

                float a_DurationOpen = 0.3f;
                float a_TimeDelayOpen = 0f;
                // LeanTween callbacks nest: the move starts only when the scale tween completes,
                // and input is unblocked only when the move completes.
                LeanTween.scale(trans.gameObject, Vector3.one, a_DurationOpen).setDelay(a_TimeDelayOpen).setEase(LeanTweenType.easeOutBounce).setOnComplete(() =>
                {
                    float a_Duration = 0.2f;
                    float a_TimeDelay = 0.1f;
                    LeanTween.moveLocal(trans.gameObject, m_EndedPos, a_Duration).setDelay(a_TimeDelay).setEase(LeanTweenType.easeOutQuad).setOnComplete(() =>
                    {
                        // When the move ends the info windows close and OnResetSelectUI rebuilds
                        // the screen; that rebuild reaches this method again through SQUAD mode
                        // and returns at the position check above.
                        OnCloseCommanderInfoUI();
                        OnResetSelectUI();

                        TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);

                        // The drag guide opens only while the PlayerPrefsInfo flag for the
                        // g3_1_Drag key is false; it is given two fixed points, started with
                        // ActGuide, and the flag is set right after so it is not shown again.
                        string a_WindowKey = "g3_1_Drag";
                        bool a_Result = PlayerPrefsInfo.Instance.GetDragGuideUIOpenedState(a_WindowKey);
                        if (a_Result == false)
                        {
                            CSC7_9 a_Guide = (CSC7_9)TSingleton<UIPrefabManager>.Instance.UIOpen("c7_9");
                            a_Guide.SetFromObjPos(new Vector3(220f, 86f, 0));
                            a_Guide.SetToObjPos(new Vector3(-246f, 86f, 0));
                            a_Guide.ActGuide();

                            PlayerPrefsInfo.Instance.SetDragGuideUIOpenedState(a_WindowKey, true);
                        }
                    });
                });
            }
        }
    }
    
    private void OnCloseFormationMode()
    {
        Transform a_Panel = GetUIGameObject("g3_1_1_0_Mode");
        if (a_Panel != null)
        {
            // Snaps back to m_StartPos without a tween, closes the info windows and rebuilds
            // through OnResetSelectUI; the position check makes a repeated close do nothing.
            if (a_Panel.localPosition != m_StartPos)
            {
                TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

                a_Panel.localPosition = m_StartPos;
                OnCloseCommanderInfoUI();
                OnResetSelectUI();

                TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
            }
        }
    }
    
    private GameObject GetCellObjByIndex(UIReuseGrid grid, int index)
    {
        // 방어 코드, grid 가 null 이면 null반환.
        if (grid == null)
        {
            return null;
        }
        
        GameObject result = null;
        UIReuseScrollViewCell[] cells = grid.CellListData;
        if (cells != null)
        {
            for (int i = 0; i < cells.Length; i++)
            {
                int _index = cells[i].Index;
                
                if (_index == index)
                {
                    result = cells[i].gameObject;
                    break;
                }
            }
        }
        return result;
    }
    
    /**
     강화에 용 선택 리스트 체크.
     */
    public bool IsFullReinforceMaterials()
    {
        // Full means the slot maximum is reached or the checked commanders already bring the
        // target to the maximum enchant level, the negation of the test OnUpdateAutoSelect uses.
        bool a_IsFull = true;

        if (m_SelectUIDList.Count < CSReadOnly.DEF_CMD_REINFORCE_SLOT_COUNT_MAX &&
            IsConditionReinforceMaterials(m_SelectUIDList))
        {
            a_IsFull = false;
        }

        return a_IsFull;
    }

    public void SetSortType(CSEnum.COMMANDER.SORT_TYPE a_Type)
    {
        // Unlike OnUpdateSortUI, these setters rebuild at once and leave the saved sort untouched.
        m_SortType = a_Type;
        OnUpdateReselectionUI();
        SetSortTypeText(m_SortType);
    }

    public void SetSortReverse(bool a_Reverse)
    {
        m_Reverse = a_Reverse;
        OnUpdateReselectionUI();
        SetSortReverseImage(m_Reverse);
    }

    public void OnUpdateRightTopUI(bool a_IsEnable)
    {
        GameObject _go = GetGameObject("g3_1_2_2_2_Top");
        if (_go != null)
        {
            UIWidget _widget = _go.GetComponent<UIWidget>();
            if (_widget != null)
            {
                // Shows or hides the whole top-right row by alpha only.
                _widget.alpha = a_IsEnable ? 1 : 0;
            }
        }
    }
    
    public void OnUpdateSquad()
    {
        // Redraws the current mode through OnUpdateUI without changing the squad or selection.
        OnUpdateUI(m_CommanderType);
    }

    public void OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE a_Type)
    {
        // One-time setup per Reset: title, top HUD and the background track by resource path.
        if (_IsInit == false)
        {
            string _name = CSUtils.GetLocalString("CSG3_1__1");
            SetTitle(_name);
            TSingleton<CSOpenUIManager>.Instance.OnOpenUI_TopHUD(this, HUDType.Default);
            _IsInit = true;

            TSingleton<CSSoundManager>.Instance.OnPlaySoundBGDirectly("External/Sound/BGMHime/M01");
        }

        // The mode is stored before OnUpdateUI so the list, labels and companion window are built
        // for it.
        m_CommanderType = a_Type;
        OnUpdateUI(m_CommanderType);
    }

    public void OnCloseUI(CSEnum.COMMANDER.WINDOW_TYPE a_Type)
    {
        // The minimum grade returns to 1 here without a rebuild; the next list build applies it.
        m_SelectedMinGrade = 1;

        // Only the companion window of the given mode is deleted; INFO and SQUAD have none.
        switch (a_Type)
        {
            case CSEnum.COMMANDER.WINDOW_TYPE.INFO: break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SQUAD: break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SELL:
                {
                    TSingleton<UIPrefabManager>.Instance.UIDelete("g3_4");
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE:
                {
                    TSingleton<UIPrefabManager>.Instance.UIDelete("g3_17");
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION:
                {
                    TSingleton<UIPrefabManager>.Instance.UIDelete("g3_18");
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS:
                {
                    TSingleton<UIPrefabManager>.Instance.UIDelete("g3_19");
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING:
                {
                    TSingleton<UIPrefabManager>.Instance.UIDelete("g3_24");
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.READY:
                {
                    TSingleton<UIPrefabManager>.Instance.UIDelete("g3_16");
                }
                break;
        }
        
        // 소트 초기화.
        m_SortType = m_SaveSortType;
        // The saved sort is restored and the saved slot reset to GRADE reversed; label and arrow
        // are updated, but the list is not rebuilt here.
        m_Reverse = m_SaveReverse;
        m_SaveSortType = CSEnum.COMMANDER.SORT_TYPE.GRADE;
        m_SaveReverse = true;

        // 설정된 값을 사용.
        SetSortTypeText(m_SortType);
        SetSortReverseImage(m_Reverse);
    }

    /// <summary>
    /// Order matters: marks are removed while m_SelectUID and m_SelectUIDList still hold the UIDs,
    /// and only then are both cleared. The ready sort is applied without saving, and OnUpdateUI
    /// opens g3_16 when a_Type is READY while m_CommanderType stays unchanged.
    /// </summary>
    public void OnOpenReadyUI(CSEnum.COMMANDER.WINDOW_TYPE a_Type)
    {
        // 선택된 내용 초기화.
        OnUpdatePrevSelectUI();
        OnResetSelectData();

        // 강화, 연성, 각성 준비 관련
        OnUpdateSort(a_Type);
        OnUpdateUI(a_Type);
    }
    
    // a_SquadTID = 01분대 or 02분대 or 03분대
    public void OnUpdateUI(long a_SquadGID, long a_SquadTID)
    {
        // Stores the squad, clears the focus, refreshes the top labels and re-lights the matching
        // toggle; the commander list is not rebuilt.
        SetSquadData(a_SquadGID, a_SquadTID);
        OnResetUI();
        ResetToggleState();
    }
    
    // 커맨더의 선택 대상을 변경한다.
    public void OnUpdateSelectUI(long a_CMDUID)
    {
        // A positive UID is selected for the current mode and scrolled into view. Otherwise, if
        // commanders are checked, the checks are reloaded from g3_4 and the list scrolls to its
        // start.
        if (a_CMDUID > 0)
        {
            OnSelectCommander(a_CMDUID);
            OnUpdateScroll(a_CMDUID);
        }
        else
        {
            if (m_SelectUIDList != null && m_SelectUIDList.Count > 0)
            {
                OnUpdateSellSelectKEYList();
                OnResetScrollViewPosition();
            }
        }
    }

    public void OnUpdateSelectCommander(long a_CMDUID)
    {
        // Same selection as OnUpdateSelectUI, without scrolling and without the g3_4 reload.
        if (a_CMDUID > 0)
        {
            OnSelectCommander(a_CMDUID);
        }
    }

    // 강화성공 등으로 인한 그리드 이벤트 처리.
    public void OnUpdateSelectGridItem(long a_CMDUID)
    {
        // Only the first cell holding the UID is redrawn; unknown UIDs and a null grid change
        // nothing.
        if (a_CMDUID > 0 && m_CmdGrid != null)
        {
            List<IReuseCellData> a_DataList = m_CmdGrid.DataList;
            for (int i = 0; i < a_DataList.Count; i++)
            {
                UIReuseContentsData _data = (UIReuseContentsData)a_DataList[i];
                long a_Param = _data.GetParam(0);
                if (a_Param == a_CMDUID)
                {
                    m_CmdGrid.UpdateCellData(i);
                    break;
                }
            }
        }
    }
    
    // 선택 정보 리셋.
    public void OnResetSelectUI()
    {
        // The screen is rebuilt before the focus is cleared, so the rebuild and any companion
        // window it opens still see the old m_SelectUID.
        OnUpdateUI(m_CommanderType);
        m_SelectUID = CSReadOnly.DEF_INIT_VALUE;
    }

    public void OnResetSelectData()
    {
        // Unchecks through a copy, since each uncheck removes from m_SelectUIDList, then clears
        // the list to cover a null grid; the highlight is removed and the focus cleared last.
        if (m_SelectUIDList != null)
        {
            List<long> _keyValueList = new List<long>(m_SelectUIDList);
            for (int i = 0; i < _keyValueList.Count; i++)
            {
                OnUpdateCommanderUI_Check(_keyValueList[i], false);
            }

            m_SelectUIDList.Clear();
        }

        // 부대 정보 갱신.
        if (m_SelectUID != CSReadOnly.DEF_INIT_VALUE)
        {
            OnUpdateCommanderUI_FG(m_SelectUID, false);
            m_SelectUID = CSReadOnly.DEF_INIT_VALUE;
        }
    }

    public void OnResetSelectKeyList()
    {
        if (m_SelectUIDList != null)
        {
            for (int i = 0; i < m_SelectUIDList.Count; i++)
            {
                OnUpdateCommanderUI_Check(m_SelectUIDList[i], false);
            }
            m_SelectUIDList.Clear();
        }
    }

    // 강화, 진화, 연성 시스템에서 CMDUID값을 가져온다.
    // 연성에서만 사용 된다.
    public long GetMaterialCMDUID()
    {
        // The first checked UID, or 0 when none; OnSendPacket sends it as the secondary commander
        // for synthesis.
        long a_MatereialCMDUID = 0;
        List<long> a_SelectCMDUIDList = GetSelectKEYListUID();
        if (a_SelectCMDUIDList.Count >= 1)
        {
            a_MatereialCMDUID = a_SelectCMDUIDList[0];
        }
        return a_MatereialCMDUID;
    }
    
    // 체크된 커맨더 UID 리스트
    public List<long> GetSelectKEYListUID()
    {
        List<long> a_SelectedCMDUIDList = new List<long>();

        // Returns the live list, not a copy; callers that uncheck while iterating copy it first.
        return m_SelectUIDList;
    }

    public void OnUpdateConfirmUI(long cmdUID)
    {
        // 강화재료일 경우 각성자를 선택하였을 때, 경고 메시지 출력.
        if (m_CommanderType == CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE)
        {
            // In REINFORCE an awakened commander triggers the warning but is still checked.
            long a_CMDAwakening = CSCMDBasicInfo.Instance.GetCMDCurAwakening(cmdUID);
            if (a_CMDAwakening > 0)
            {
                MsgSystem2.Instance.OnMessage("TEXTBOX_UPGRADE_AWAKENING");
            }
        }

        OnUpdateCommanderUI_Check(cmdUID, true);
        OnUpdateEnchantWindow(m_CommanderType);
    }

    public void OnUpdateAutoSelect()
    {
        // When there is room and the target is still below the maximum enchant level, the
        // selection is cleared and refilled automatically. Otherwise it is only cleared, so
        // pressing again once full empties it, and OnUpdateAutoSelectUI then only refreshes the
        // companion window.
        bool a_IsExecute = false;
        if (m_SelectUIDList.Count < CSReadOnly.DEF_CMD_REINFORCE_SLOT_COUNT_MAX &&
            IsConditionReinforceMaterials(m_SelectUIDList))
        {
            a_IsExecute = true;
        }

        if (a_IsExecute)
        {
            OnResetSelectData();
            OnUpdateAutoSelectKEYList();
            OnUpdateAutoSelectUI();
        }
        else
        {
            OnResetSelectData();
            OnUpdateAutoSelectUI();
        }
    }
    
    public void OnUpdateLeaderCommander(long a_CMDUID)
    {
        UIManager2 a_G3_7 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
        if (a_G3_7 != null)
        {
        }
    }

    public void OnUpdateFormationMode(bool a_Active)
    {
        // When the toggle object is absent nothing changes, not even the mode.
        GameObject _mode = GetGameObject("g3_1_2_1_2_2_1_Toggle");
        if (_mode != null)
        {
            if (a_Active)
            {
                // While active, the toggle's own collider is off so it cannot be tapped off
                // directly; OnClick_g3_1_2_1_2_2_2_2_Btn turns it off instead. The mode is set
                // before the panel moves, so the rebuild at the end of the move uses the new mode.
                TSingleton<CSUtilManager>.Instance.SetBoxColliderState(_mode, false);
                m_CommanderType = CSEnum.COMMANDER.WINDOW_TYPE.SQUAD;
                OnOpenFormationMode();
            }
            else
            {
                TSingleton<CSUtilManager>.Instance.SetBoxColliderState(_mode, true);
                m_CommanderType = CSEnum.COMMANDER.WINDOW_TYPE.INFO;
                OnCloseFormationMode();
            }
        }
    }

    public void OnUpdateQuitUI(CSEnum.COMMANDER.WINDOW_TYPE a_Type)
    {
        // INFO only clears marks and focus; SQUAD also refreshes its labels and g3_2; other modes
        // do nothing.
        switch (a_Type)
        {
            case CSEnum.COMMANDER.WINDOW_TYPE.INFO:
                {
                    //일반 전투 지휘관 UI
                    OnUpdatePrevSelectUI();
                    m_SelectUID = CSReadOnly.DEF_INIT_VALUE;
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SQUAD:
                {
                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_1_2_2_5_Desc");
                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_1_2_1_2_1_Attributes");
                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_1_2_2_2_2_CountUI");

                    OnUpdatePrevSelectUI();
                    OnOpenSquadUI();
                    m_SelectUID = CSReadOnly.DEF_INIT_VALUE;
                }
                break;
        }
    }

    public void OnUpdateScroll(long selectedUID)
    {
        // Finds the key value of the last cell holding the UID, with 0 when none, which scrolls to
        // the top. It then looks for a currently built cell with that index. The grid is
        // repositioned only when no such cell exists or its widget is not visible in the parent
        // panel, e.g. index 40 scrolled off screen.
        if (m_CmdGrid == null) return;

        long cmdKeyValue = 0;

        List<IReuseCellData> _datas = m_CmdGrid.DataList;
        if (_datas != null)
        {
            for (int i = 0; i < _datas.Count; i++)
            {
                UIReuseContentsData _contents = (UIReuseContentsData)_datas[i];

                long _cmdUID = _contents.GetParam(0);

                // No break here, so a UID held by several cells resolves to the last of them.
                if (_cmdUID == selectedUID)
                {
                    cmdKeyValue = _contents.GetKeyValue();
                }
            }
        }

        UIWidget _widget = null;
        UIReuseScrollViewCell[] cells = m_CmdGrid.CellListData;
        if (cells != null)
        {
            for (int i = 0; i < cells.Length; i++)
            {
                int _index = cells[i].Index;

                if (_index == cmdKeyValue)
                {
                    _widget = cells[i].GetComponentInChildren<UIWidget>();
                    break;
                }
            }
        }

        bool _IsVisible = false;
        if (_widget)
        {
            UIPanel p = m_CmdGrid.GetComponentInParent<UIPanel>();
            _IsVisible = p.IsVisible(_widget);
        }
        else
        {
            _IsVisible = false;
            
        }

        if (_IsVisible == false)
        {
            m_CmdGrid.SetPostion((int)cmdKeyValue);
        }
    }

    // 패킷 전송
    public void OnSendPacket()
    {
        // REINFORCE sends g3_7's target with the live checked list. EVOLUTION sends only when the
        // checked count equals the target's current grade, so exactly 3 for grade 3. SYNTHESIS
        // sends the target and the first checked UID when positive. Other modes send nothing.
        switch (m_CommanderType)
        {
            case CSEnum.COMMANDER.WINDOW_TYPE.NONE: break;
            case CSEnum.COMMANDER.WINDOW_TYPE.INFO: break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SQUAD: break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SELL: break;
            case CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE:
                {
                    UIManager2 a_CMDDictionaryUI = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
                    if (a_CMDDictionaryUI != null)
                    {
                        long a_CMDUID = ((CSG3_7)a_CMDDictionaryUI).SelectUID;
                        List<long> a_SelectUIDList = GetSelectKEYListUID();
                        
                        // 강화 패킷.
                        TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_CMDREINFORCE_BIN_7(a_CMDUID, a_SelectUIDList);
                    }
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION:
                {
                    UIManager2 a_CMDDictionaryUI = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
                    if (a_CMDDictionaryUI != null)
                    {
                        long a_CMDUID = ((CSG3_7)a_CMDDictionaryUI).SelectUID;
                        long a_CurrentGrade = CSCMDBasicInfo.Instance.GetCMDCurGrade(a_CMDUID);
                        List<long> a_SelectUIDList = GetSelectKEYListUID();
                        
                        if (a_SelectUIDList.Count == a_CurrentGrade)
                        {
                            // 진화 패킷.
                            TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_CMDEVO_BIN_7(a_CMDUID, a_SelectUIDList);
                        }
                    }
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS:
                {
                    UIManager2 a_CMDDictionaryUI = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
                    if (a_CMDDictionaryUI != null)
                    {
                        long a_PrimaryUID = ((CSG3_7)a_CMDDictionaryUI).SelectUID;
                        
                        long a_SecondaryUID = GetMaterialCMDUID();
                        // A synthesis request needs a positive secondary UID, so with nothing
                        // checked no packet goes out.
                        if (a_SecondaryUID > 0)
                        {
                            TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_CMD_COMPOSE_BIN_2(a_PrimaryUID, a_SecondaryUID);
                        }
                    }
                }
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING:
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.READY: break;
        }
    }

    public void SelectCommanderInfoType(long a_CMDUID, CSEnum.COMMANDER.INFO_TYPE a_InfoType)
    {
        // Outside INFO, OnOpenUI with NONE re-initializes the squad and switches to INFO before
        // the commander is selected with the requested info page and scrolled into view.
        if (m_CommanderType != CSEnum.COMMANDER.WINDOW_TYPE.INFO)
        {
            OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.NONE);
        }

        if (a_CMDUID > 0)
        {
            OnSelectCommanderInfo(a_CMDUID, a_InfoType);
            OnUpdateScroll(a_CMDUID);
        }
    }

    // slot
    public void SelectItemSlot(long a_CMDUID, LanvoTra.ItemType itemType)
    {
        // Opens the equipment page for the commander first, then, if g3_10 is registered and the
        // item type maps to a slot position above 0, selects that slot.
        if (a_CMDUID > 0)
        {
            // 강제 타입을 장비창으로 변경.
            SelectCommanderInfoType(a_CMDUID, CSEnum.COMMANDER.INFO_TYPE.EQUIP);
            
            UIManager2 _ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_10");
            if (_ui != null)
            {
                long a_SlotPos = CSItemBasicInfo.Instance.GetItemSlotPos(itemType);
                if (a_SlotPos > 0)
                {
                    ((CSG3_10)_ui).SelectItemSlot((LanvoTra.ItemSlotPosition)a_SlotPos);
                }
            }
        }
    }

    public void SelectItemInEquipList(long itemUID)
    {
        // Acts only while g3_13 is active, selecting the item and scrolling its list to it.
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_13"))
        {
            CSG3_13 equiplistUI = (CSG3_13)TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_13");
            equiplistUI.SelectItem(itemUID);
            equiplistUI.OnUpdateScroll(itemUID);
        }
    }
}

/*
 * Drives a slide-in panel for one selected item, held in m_SelectCMDUID, plus the material UIDs
 * chosen in the "g3_1" panel. It shows the item's details, a slot grid for those chosen materials,
 * a grid of required items read from the "CMDMastery" CSV table, and a silver cost. The base
 * UIManager2 calls the handlers registered in InitUIManager with a control and a key value, and
 * each handler returns a sprite name, a text or nothing, as given by its out a_ResultType. OnMsg2
 * must store a positive UID before the grids are built, because UpdateGridControls, the cost
 * lookups and the condition checks all read it. UpdateGridControls stores the material grid
 * builder so the per-slot handlers and the slot click can map a slot index back to a UID. The
 * enchant button re-checks the conditions and then sends the request packet, while OnOpenAction
 * and OnCloseAction tween the window between two fixed positions and keep "g3_1" in step.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class CSG3_18 : UIManager2
{
    #region Variables
    /// <summary>
    /// UID of the item the panel shows. It starts at CSReadOnly.DEF_INIT_VALUE and is replaced only
    /// when OnMsg2 receives a positive key value. The header handlers take their UID from
    /// a_KeyValue, but the material grid, the cost, the required-item cells and the condition
    /// checks read this field instead.
    /// </summary>
    long m_SelectCMDUID = CSReadOnly.DEF_INIT_VALUE;
    /// <summary>
    /// Builder of "g3_18_1_2_1_Grid", stored by UpdateGridControls. The slot handlers and
    /// OnClick_g3_18_1_2_1_1_0_BG call GetSortData_Par1 on it to turn a 0-based slot index into the
    /// material UID placed in that slot's par1. Until that grid has been built, the slot handlers
    /// return empty strings.
    /// </summary>
    NGUIGridBuilder m_GridBuilder = null;
    #endregion

    #region Variables - UI Position
    /// <summary>
    /// OnCloseAction tweens "g3_18_1_Window" here and OnOpenAction tweens it to m_EndedPos. Both
    /// share y = -28, so the slide is purely horizontal, a move of 786 units along x in 0.3
    /// seconds.
    /// </summary>
    Vector3 m_StartPos = new Vector3(-1000f, -28f, 0f);
    Vector3 m_EndedPos = new Vector3(-214f, -28f, 0f);
    #endregion

    #region Method
    public CSG3_18()
    {

    }

    protected override void OnDestroy()
    {
        Release();
    }

    /// <summary>
    /// Binds each control name in the prefab to the handler that fills it. Handlers have the shared
    /// signature (GameObject, key name, key value, out result type, optional list). A control's
    /// text or sprite is set by code here only if its name appears in this table, so a renamed
    /// control must be renamed here too.
    /// </summary>
    protected override void InitUIManager()
    {
        // Header block: these handlers receive the selected UID itself as a_KeyValue.
        SpecialControlHandler.Add("g3_18_1_1_0_1_1_Icon", this.Onxxx_g3_18_1_1_0_1_1_Icon);
        SpecialControlHandler.Add("g3_18_1_1_0_2_Enchant", this.Onxxx_g3_18_1_1_0_2_Enchant);
        SpecialControlHandler.Add("g3_18_1_1_0_3_Grade", this.Onxxx_g3_18_1_1_0_3_Grade);
        SpecialControlHandler.Add("g3_18_1_1_0_5_Mos", this.Onxxx_g3_18_1_1_0_5_Mos);

        // Material slot grid: the grid handler centres the grid, and the per-slot handlers receive
        // the 0-based slot index set in UpdateGridControls.
        SpecialControlHandler.Add("g3_18_1_2_1_Grid", this.Onxxx_g3_18_1_2_1_Grid);
        SpecialControlHandler.Add("g3_18_1_2_1_1_0_1_1_Icon", this.Onxxx_g3_18_1_2_1_1_0_1_1_Icon);
        SpecialControlHandler.Add("g3_18_1_2_1_1_0_2_Enchant", this.Onxxx_g3_18_1_2_1_1_0_2_Enchant);
        SpecialControlHandler.Add("g3_18_1_2_1_1_0_3_Grade", this.Onxxx_g3_18_1_2_1_1_0_3_Grade);
        SpecialControlHandler.Add("g3_18_1_2_1_1_0_5_Level", this.Onxxx_g3_18_1_2_1_1_0_5_Level);
        SpecialControlHandler.Add("g3_18_1_2_1_1_0_6_Mos", this.Onxxx_g3_18_1_2_1_1_0_6_Mos);
        SpecialControlHandler.Add("g3_18_1_2_1_1_0_9_1_Icon", this.Onxxx_g3_18_1_2_1_1_0_9_1_Icon);
        SpecialControlHandler.Add("g3_18_1_2_1_1_0_9_2_Name", this.Onxxx_g3_18_1_2_1_1_0_9_2_Name);

        // Required-item grid: each cell receives a 1-based index that selects which numbered
        // CMDMastery column the cell reads.
        SpecialControlHandler.Add("g3_18_1_2_2_Grid", this.Onxxx_g3_18_1_2_2_Grid);
        SpecialControlHandler.Add("g3_18_1_2_2_0_1_RarityBG", this.Onxxx_g3_18_1_2_2_0_1_RarityBG);
        SpecialControlHandler.Add("g3_18_1_2_2_0_2_Icon", this.Onxxx_g3_18_1_2_2_0_2_Icon);
        SpecialControlHandler.Add("g3_18_1_2_2_0_3_Cost", this.Onxxx_g3_18_1_2_2_0_3_Cost);

        SpecialControlHandler.Add("g3_18_1_3_1_Name", this.Onxxx_g3_18_1_3_1_Name);
        SpecialControlHandler.Add("g3_18_1_3_2_Level", this.Onxxx_g3_18_1_3_2_Level);
        SpecialControlHandler.Add("g3_18_1_3_3_Type", this.Onxxx_g3_18_1_3_3_Type);

        // Three stat rows: a name row and a value row with the same middle digit belong together
        // on screen.
        SpecialControlHandler.Add("g3_18_1_3_4_1_1_Name", this.Onxxx_g3_18_1_3_4_1_1_Name);
        SpecialControlHandler.Add("g3_18_1_3_4_2_1_Name", this.Onxxx_g3_18_1_3_4_2_1_Name);
        SpecialControlHandler.Add("g3_18_1_3_4_3_1_Name", this.Onxxx_g3_18_1_3_4_3_1_Name);
        SpecialControlHandler.Add("g3_18_1_3_4_1_2_Value", this.Onxxx_g3_18_1_3_4_1_2_Value);
        SpecialControlHandler.Add("g3_18_1_3_4_2_2_Value", this.Onxxx_g3_18_1_3_4_2_2_Value);
        SpecialControlHandler.Add("g3_18_1_3_4_3_2_Value", this.Onxxx_g3_18_1_3_4_3_2_Value);

        // Button state, label and silver cost all follow IsConditionEnchant and GetEnchantPrice,
        // so they change together.
        SpecialControlHandler.Add("g3_18_1_4_1_EnchantBtn", this.Onxxx_g3_18_1_4_1_EnchantBtn);
        SpecialControlHandler.Add("g3_18_1_4_1_1_Name", this.Onxxx_g3_18_1_4_1_1_Name);
        SpecialControlHandler.Add("g3_18_1_4_1_3_1_Icon", this.Onxxx_g3_18_1_4_1_3_1_Icon);
        SpecialControlHandler.Add("g3_18_1_4_1_3_2_Cost", this.Onxxx_g3_18_1_4_1_3_2_Cost);

        SpecialControlHandler.Add("g3_18_1_5_1_Title", this.Onxxx_g3_18_1_5_1_Title);

        SpecialControlHandler.Add("g3_18_1_6_0_Label", this.Onxxx_g3_18_1_6_0_Label);

        // Click handlers are wired after the control table, through a separate name-to-method
        // list.
        InitButtonHandler();
    }

    /// <summary>
    /// The device back key runs the same slide-out as the cancel button, including the "g3_1" reset
    /// in its completion callback.
    /// </summary>
    public override void OnBackButton()
    {
        OnCloseAction();
    }

    /// <summary>
    /// Only a positive key value changes the selection, so a message with key value 0 or less
    /// leaves the last item in place. The field is set before the base call, so anything that call
    /// triggers already sees the new UID.
    /// </summary>
    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        if (a_KeyValue > 0)
        {
            m_SelectCMDUID = a_KeyValue;
        }

        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }

    /// <summary>
    /// The base runs first, and then one of two named grids is rebuilt; any other grid name is left
    /// to the base alone.
    /// </summary>
    public override void UpdateGridControls(UnityEngine.GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        // Slot count equals the item's current grade capped at 5. Slot i gets KeyValue i and par1
        // = the i-th UID chosen in "g3_1", or 0 when fewer were chosen. Example: grade 3 with two
        // UIDs chosen gives slots 0 and 1 filled and slot 2 with par1 0, whose handlers then
        // return empty strings.
        if (a_GO.name == "g3_18_1_2_1_Grid")
        {
            if (a_GridBuilder != null)
            {
                // The previously stored builder's data is reset with InitDataWithoutDelete before
                // the field is repointed, so rows added on an earlier pass are not mixed with the
                // new ones.
                if (m_GridBuilder != null)
                {
                    m_GridBuilder.InitDataWithoutDelete(this);
                }

                m_GridBuilder = a_GridBuilder;

                // The cap matches the one in Onxxx_g3_18_1_2_1_Grid, so the row count and the
                // centring offset agree. Example: grade 7 gives 5 slots; grade 0 or less adds no
                // rows.
                long nowGrade = CSCMDBasicInfo.Instance.GetCMDCurGrade(m_SelectCMDUID);
                if (nowGrade > 5)
                {
                    nowGrade = 5;
                }

                List<long> cmdUIDList = GetMaterialCMDUIDList();
                // A null list means "g3_1" is not active. No rows are added then, but AddMakeTable
                // below still runs on the emptied builder.
                if (cmdUIDList != null)
                {
                    for (int i = 0; i < nowGrade; ++i)
                    {
                        LanvoTra.SortingData2 data = new LanvoTra.SortingData2();
                        // A 0-based index; the slot handlers and the slot click cast it back to
                        // int to read par1.
                        data.KeyValue = i;

                        long cmdUID = 0;
                        if (cmdUIDList.Count > i)
                        {
                            cmdUID = cmdUIDList[i];
                        }
                        data.par1 = cmdUID;

                        m_GridBuilder.AddData(i, data);
                    }
                }

                // Runs after every AddData, whether or not rows were added.
                m_GridBuilder.AddMakeTable(this, false);
            }
        }
        else if (a_GO.name == "g3_18_1_2_2_Grid")
        {
            // This builder is not stored: its cell handlers recompute everything from
            // m_SelectCMDUID and the CSV table.
            a_GridBuilder.InitDataWithoutDelete(this);

            // GetMaterialItemList returns a new list every time and never null, so this check
            // always passes; an empty list just yields no cells.
            List<long> itemTIDList = GetMaterialItemList();
            if (itemTIDList != null)
            {
                for (int i = 0; i < itemTIDList.Count; ++i)
                {
                    LanvoTra.SortingData2 data = new LanvoTra.SortingData2();
                    // Stored as 1-based so that cell 1 reads "CMD_EVO_REQ_ITEM" and cell n > 1
                    // reads "CMD_EVO_REQ_ITEM" + n, the same naming that GetMaterialItemList
                    // walks.
                    data.KeyValue = i + 1;

                    a_GridBuilder.AddData(i, data);
                }
            }

            a_GridBuilder.AddMakeTable(this, false);
        }
    }
    #endregion

    #region Methode - Controll системы
    /// <summary>
    /// Each handler is named by a string. When one of the OnClick methods below is renamed, the
    /// matching string here has to change with it.
    /// </summary>
    protected void InitButtonHandler()
    {
        EventButtonAdder_ParamGameObject("g3_18_1_1_0_BG", "OnClick_g3_18_1_1_0_BG");
        EventButtonAdder_ParamGameObject("g3_18_1_2_1_1_0_BG", "OnClick_g3_18_1_2_1_1_0_BG");

        EventButtonAdder_ParamGameObject("g3_18_1_4_1_EnchantBtn", "OnClick_g3_18_1_4_1_EnchantBtn");
        EventButtonAdder_ParamGameObject("g3_18_1_4_2_CancelBtn", "OnClick_g3_18_1_4_2_CancelBtn");
    }

    /// <summary>
    /// Clicking the header background asks "g3_1" to open its READY window. Nothing happens when
    /// "g3_1" is not active.
    /// </summary>
    void OnClick_g3_18_1_1_0_BG(GameObject a_GO)
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1") == true)
        {
            UIManager2 ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
            if (ui != null)
            {
                ((CSG3_1)ui).OnOpenReadyUI(CSEnum.COMMANDER.WINDOW_TYPE.READY);
            }
        }
    }

    /// <summary>
    /// Clicking a slot reads the slot index from the clicked object's UIContents and maps it
    /// through m_GridBuilder to the UID in that slot. An empty slot (par1 0) does nothing;
    /// otherwise "g3_1" is told to select that UID.
    /// </summary>
    void OnClick_g3_18_1_2_1_1_0_BG(GameObject a_GO)
    {
        UIContents contents = a_GO.GetComponent<UIContents>();
        if (contents != null)
        {
            long keyValue = contents.GetKeyValue();
            if (keyValue >= 0)
            {
                long cmdUID = m_GridBuilder.GetSortData_Par1((int)keyValue);
                if (cmdUID > 0)
                {
                    if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1") == true)
                    {
                        UIManager2 ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
                        if (ui != null)
                        {
                            ((CSG3_1)ui).OnUpdateSelectCommander(cmdUID);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// When "g3_1" reports through IsConditionSelectList that its selection qualifies, the request
    /// is sent through OnSendPacketConfirm, which checks IsConditionEnchant again before sending.
    /// Otherwise "g3_21" is opened instead. Nothing happens at all when "g3_1" is not active.
    /// </summary>
    void OnClick_g3_18_1_4_1_EnchantBtn(GameObject a_GO)
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1") == true)
        {
            UIManager2 ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
            if (ui != null)
            {
                bool isCMDForEvolution = ((CSG3_1)ui).IsConditionSelectList();
                if (isCMDForEvolution == true)
                {
                    OnSendPacketConfirm();
                }
                else
                {
                    TSingleton<UIPrefabManager>.Instance.UIOpen("g3_21", true, false);
                }
            }
        }
    }

    /// <summary>
    /// Same slide-out as OnBackButton.
    /// </summary>
    void OnClick_g3_18_1_4_2_CancelBtn(GameObject a_GO)
    {
        OnCloseAction();
    }

    void OnClick_g3_18_1_4_3_ShopBtn()
    {
        TSingleton<CSUIManagerUtils>.Instance.OpenStore(BillingShopType.CMD_MATERIAL, ShopListType.DEFAULT, false);
    }
    #endregion

    #region Methode - 동적 Control처리
    /// <summary>
    /// a_KeyValue is the UID here. ImageName tells the caller to treat the returned string as a
    /// sprite name, and a non-positive key yields an empty string.
    /// </summary>
    string Onxxx_g3_18_1_1_0_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.ImageName;

        string resultString = string.Empty;

        if (a_KeyValue > 0)
        {
            resultString = CSCMDBasicInfo.Instance.GetCMDIconName(a_KeyValue);
        }

        return resultString;
    }

    /// <summary>
    /// Enchant level 0 or less gives an empty sprite name, so only an enchanted item shows the
    /// icon; the icon is chosen by level, not by UID.
    /// </summary>
    string Onxxx_g3_18_1_1_0_2_Enchant(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.ImageName;

        string resultString = string.Empty;

        if (a_KeyValue > 0)
        {
            long enchantLV = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(a_KeyValue);
            if (enchantLV > 0)
            {
                resultString = CSCMDBasicInfo.Instance.GetCMDEnchantIcon(enchantLV);
            }
        }

        return resultString;
    }

    /// <summary>
    /// Returns no text (result type None); the grade grid under a_GO is updated directly, and only
    /// while the object is active in the hierarchy.
    /// </summary>
    string Onxxx_g3_18_1_1_0_3_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.None;

        if (a_GO.activeInHierarchy == true)
        {
            TSingleton<CSUIManagerUtils>.Instance.UpdateCMDGradeGrid(a_GO, a_KeyValue);
        }

        return string.Empty;
    }

    string Onxxx_g3_18_1_1_0_5_Mos(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.ImageName;

        string resultString = string.Empty;

        if (a_KeyValue > 0)
        {
            resultString = CSCMDBasicInfo.Instance.GetCMDMOSIcon(a_KeyValue);
        }

        return resultString;
    }

    /// <summary>
    /// Centres the slot grid on x = 0 by shifting it left by half of (slots - 1) cell widths, with
    /// the slot count capped at 5 as in UpdateGridControls. Example: _OneWidth 100 and grade 3 give
    /// x = 50 * 2 = 100, so the grid sits at -100 and its cells at -100, 0 and 100. The x and z
    /// values are overwritten, not offset, while y is kept.
    /// </summary>
    string Onxxx_g3_18_1_2_1_Grid(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.None;

        if (a_KeyValue > 0)
        {
            long nowGrade = CSCMDBasicInfo.Instance.GetCMDCurGrade(a_KeyValue);
            if (nowGrade > 5)
            {
                nowGrade = 5;
            }

            NGUIGridBuilder gridBuilder = a_GO.GetComponent<NGUIGridBuilder>();
            if (gridBuilder != null)
            {
                float x = (gridBuilder._OneWidth * 0.5f) * (nowGrade - 1);
                float y = a_GO.transform.localPosition.y;

                a_GO.transform.localPosition = new Vector3(-x, y, 0f);
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// a_KeyValue is the 0-based slot index, not a UID: it is mapped through m_GridBuilder's par1.
    /// Slots with par1 0 return an empty sprite name.
    /// </summary>
    string Onxxx_g3_18_1_2_1_1_0_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.ImageName;

        string resultString = string.Empty;

        if (m_GridBuilder != null)
        {
            long cmdUID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (cmdUID > 0)
            {
                resultString = CSCMDBasicInfo.Instance.GetCMDIconName(cmdUID);
            }
        }

        return resultString;
    }

    /// <summary>
    /// Same index-to-UID mapping as the slot icon; returns an icon only when the slot's material
    /// has a positive enchant level.
    /// </summary>
    string Onxxx_g3_18_1_2_1_1_0_2_Enchant(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.ImageName;

        string resultString = string.Empty;

        if (m_GridBuilder != null)
        {
            long cmdUID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (cmdUID > 0)
            {
                long enchantLV = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(cmdUID);
                if (enchantLV > 0)
                {
                    resultString = CSCMDBasicInfo.Instance.GetCMDEnchantIcon(enchantLV);
                }
            }
        }

        return resultString;
    }

    /// <summary>
    /// Updates the grade grid with the UID stored in the slot, and only while the control is active
    /// in the hierarchy.
    /// </summary>
    string Onxxx_g3_18_1_2_1_1_0_3_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.None;

        if (a_GO.activeInHierarchy == true)
        {
            if (m_GridBuilder != null)
            {
                long cmdUID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
                TSingleton<CSUIManagerUtils>.Instance.UpdateCMDGradeGrid(a_GO, cmdUID);
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Example: level 12 gives "Lv.12"; a level of 0 or less, or an empty slot, gives an empty
    /// string.
    /// </summary>
    string Onxxx_g3_18_1_2_1_1_0_5_Level(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;

        string resultString = string.Empty;

        if (m_GridBuilder != null)
        {
            long cmdUID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (cmdUID > 0)
            {
                long level = CSCMDBasicInfo.Instance.GetCMDLevel(cmdUID);
                if (level > 0)
                {
                    resultString = ("Lv." + level);
                }
            }
        }

        return resultString;
    }

    /// <summary>
    /// Same slot mapping; the sprite comes from GetCMDMOSIcon for the slot's UID.
    /// </summary>
    string Onxxx_g3_18_1_2_1_1_0_6_Mos(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.ImageName;

        string resultString = string.Empty;

        if (m_GridBuilder != null)
        {
            long cmdUID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (cmdUID > 0)
            {
                resultString = CSCMDBasicInfo.Instance.GetCMDMOSIcon(cmdUID);
            }
        }

        return resultString;
    }

    /// <summary>
    /// The material type sprite for the slot's UID; an empty slot shows none.
    /// </summary>
    string Onxxx_g3_18_1_2_1_1_0_9_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.ImageName;

        string resultString = string.Empty;

        if (m_GridBuilder != null)
        {
            long cmdUID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (cmdUID > 0)
            {
                resultString = CSCMDBasicInfo.Instance.GetCMDMaterialTypeIcon(cmdUID);
            }
        }

        return resultString;
    }

    /// <summary>
    /// The text counterpart of the material type icon above, looked up by the same slot UID.
    /// </summary>
    string Onxxx_g3_18_1_2_1_1_0_9_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;

        string resultString = string.Empty;

        if (m_GridBuilder != null)
        {
            long cmdUID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (cmdUID > 0)
            {
                resultString = CSCMDBasicInfo.Instance.GetCMDMaterialTypeName(cmdUID);
            }
        }

        return resultString;
    }

    /// <summary>
    /// Centres the required-item grid over the number of columns actually used, min(item count,
    /// ColumnLimit). Example: ColumnLimit 4, 2 items and _OneWidth 80 give x = 40 * 1 = 40, so the
    /// grid moves to -40. The item list is rebuilt from the CSV table on every call.
    /// </summary>
    string Onxxx_g3_18_1_2_2_Grid(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.None;

        NGUIGridBuilder gridBuilder = a_GO.GetComponent<NGUIGridBuilder>();
        if (gridBuilder != null)
        {
            List<long> itemTIDList = GetMaterialItemList();
            int itemCount = itemTIDList.Count;
            int columLimit = gridBuilder.ColumnLimit;
            if (itemCount < columLimit)
            {
                columLimit = itemCount;
            }

            float x = (gridBuilder._OneWidth * 0.5f) * (columLimit - 1);
            float y = a_GO.transform.localPosition.y;

            a_GO.transform.localPosition = new Vector3(-x, y, 0f);
        }

        return string.Empty;
    }

    /// <summary>
    /// The 1-based a_KeyValue picks the column: 1 reads "CMD_EVO_REQ_ITEM", and 2 appends the
    /// number to read "CMD_EVO_REQ_ITEM2". The grade background sprite then comes from the item TID
    /// stored in that column.
    /// </summary>
    string Onxxx_g3_18_1_2_2_0_1_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.ImageName;

        string resultString = string.Empty;

        if (m_SelectCMDUID > 0)
        {
            long masteryTID = CSCMDBasicInfo.Instance.GetCMDMasteryTID(m_SelectCMDUID);
            if (masteryTID > 0)
            {
                string strTIDKey = "CMD_EVO_REQ_ITEM";
                if (a_KeyValue > 1)
                {
                    strTIDKey += a_KeyValue;
                }

                long itemTID = CSVDataParser.Instance.GetCSVIntData("CMDMastery", strTIDKey, masteryTID);
                if (itemTID > 0)
                {
                    resultString = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(itemTID);
                }
            }
        }

        return resultString;
    }

    /// <summary>
    /// Before returning the icon, the tooltip events on this cell are removed and re-added for the
    /// current item TID. This way a rebuilt cell never keeps a handler for an earlier item. Press
    /// opens the "s4_6" popup through OnPressSelectUI, and release closes it.
    /// </summary>
    string Onxxx_g3_18_1_2_2_0_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.ImageName;

        string resultString = string.Empty;

        if (m_SelectCMDUID > 0)
        {
            long masteryTID = CSCMDBasicInfo.Instance.GetCMDMasteryTID(m_SelectCMDUID);
            if (masteryTID > 0)
            {
                string strTIDKey = "CMD_EVO_REQ_ITEM";
                if (a_KeyValue > 1)
                {
                    strTIDKey += a_KeyValue;
                }

                long itemTID = CSVDataParser.Instance.GetCSVIntData("CMDMastery", strTIDKey, masteryTID);
                if (itemTID > 0)
                {
                    TSingleton<CSTooltipManager>.Instance.OnDelEvent(a_GO);
                    TSingleton<CSTooltipManager>.Instance.OnAddEvent(itemTID, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                    TSingleton<CSTooltipManager>.Instance.OnAddEvent(itemTID, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);

                    resultString = CSItemBasicInfo.Instance.GetItemIconName_TID(itemTID);
                }
            }
        }

        return resultString;
    }

    /// <summary>
    /// The item column and the count column get the same numeric suffix, so cell n compares the
    /// owned amount of item n with required count n. Example: owning 1500 of 2000 gives the red
    /// colour prefix, "1,500/2,000", then LBL_COLOR_HEX_QUIT. The digit grouping follows the
    /// current culture's N0 format.
    /// </summary>
    string Onxxx_g3_18_1_2_2_0_3_Cost(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;

        StringBuilder resultString = new StringBuilder();

        if (m_SelectCMDUID > 0)
        {
            long masteryTID = CSCMDBasicInfo.Instance.GetCMDMasteryTID(m_SelectCMDUID);
            if (masteryTID > 0)
            {
                string strTIDKey = "CMD_EVO_REQ_ITEM";
                string strTIDCount = "CMD_EVO_REQ_COUNT";
                if (a_KeyValue > 1)
                {
                    strTIDKey += a_KeyValue;
                    strTIDCount += a_KeyValue;
                }

                long itemTID = CSVDataParser.Instance.GetCSVIntData("CMDMastery", strTIDKey, masteryTID);
                if (itemTID > 0)
                {
                    long haveItemCount = CSItemBasicInfo.Instance.GetItemAmountTID(itemTID);
                    long reqItemCount = CSVDataParser.Instance.GetCSVIntData("CMDMastery", strTIDCount, masteryTID);

                    if (haveItemCount >= reqItemCount)
                    {
                        resultString.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
                    }
                    else
                    {
                        resultString.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
                    }

                    resultString.Append(string.Format("{0:N0}", haveItemCount));
                    resultString.Append("/");
                    resultString.Append(string.Format("{0:N0}", reqItemCount));
                    resultString.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
                }
            }
        }

        return resultString.ToString();
    }

    string Onxxx_g3_18_1_2_2_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.ImageName;

        string resultString = string.Empty;

        if (m_SelectCMDUID > 0)
        {
            long masteryTID = CSCMDBasicInfo.Instance.GetCMDMasteryTID(m_SelectCMDUID);
            if (masteryTID > 0)
            {
                long itemTID = CSVDataParser.Instance.GetCSVIntData("CMDMastery", "CMD_EVO_REQ_ITEM", masteryTID);
                if (itemTID > 0)
                {
                    resultString = CSReadOnly.DEF_NAME_UI_1061;
                }
            }
        }

        return resultString;
    }

    string Onxxx_g3_18_1_2_2_0_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.ImageName;

        string resultString = string.Empty;

        if (m_SelectCMDUID > 0)
        {
            long masteryTID = CSCMDBasicInfo.Instance.GetCMDMasteryTID(m_SelectCMDUID);
            if (masteryTID > 0)
            {
                long itemTID = CSVDataParser.Instance.GetCSVIntData("CMDMastery", "CMD_EVO_REQ_ITEM", masteryTID);
                if (itemTID > 0)
                {
                    resultString = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(itemTID);
                }
            }
        }

        return resultString;
    }

    string Onxxx_g3_18_1_2_2_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.ImageName;

        string resultString = string.Empty;

        if (m_SelectCMDUID > 0)
        {
            long masteryTID = CSCMDBasicInfo.Instance.GetCMDMasteryTID(m_SelectCMDUID);
            if (masteryTID > 0)
            {
                long itemTID = CSVDataParser.Instance.GetCSVIntData("CMDMastery", "CMD_EVO_REQ_ITEM", masteryTID);
                if (itemTID > 0)
                {
                    TSingleton<CSTooltipManager>.Instance.OnDelEvent(a_GO);
                    TSingleton<CSTooltipManager>.Instance.OnAddEvent(itemTID, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                    TSingleton<CSTooltipManager>.Instance.OnAddEvent(itemTID, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);

                    resultString = CSItemBasicInfo.Instance.GetItemIconName_TID(itemTID);
                }
            }
        }

        return resultString;
    }

    string Onxxx_g3_18_1_2_2_2_Cost(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;

        StringBuilder resultString = new StringBuilder();

        if (m_SelectCMDUID > 0)
        {
            long masteryTID = CSCMDBasicInfo.Instance.GetCMDMasteryTID(m_SelectCMDUID);
            if (masteryTID > 0)
            {
                long itemTID = CSVDataParser.Instance.GetCSVIntData("CMDMastery", "CMD_EVO_REQ_ITEM", masteryTID);
                if (itemTID > 0)
                {
                    long haveItemCount = CSItemBasicInfo.Instance.GetItemAmountTID(itemTID);
                    long reqItemCount = CSVDataParser.Instance.GetCSVIntData("CMDMastery", "CMD_EVO_REQ_COUNT", masteryTID);

                    if (haveItemCount >= reqItemCount)
                    {
                        resultString.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
                    }
                    else
                    {
                        resultString.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
                    }

                    resultString.Append(string.Format("{0:N0}", haveItemCount));
                    resultString.Append("/");
                    resultString.Append(string.Format("{0:N0}", reqItemCount));
                    resultString.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
                }
            }
        }

        return resultString.ToString();
    }

    /// <summary>
    /// a_KeyValue is the UID; a non-positive key returns an empty name.
    /// </summary>
    string Onxxx_g3_18_1_3_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;

        string resultString = string.Empty;

        if (a_KeyValue > 0)
        {
            resultString = CSCMDBasicInfo.Instance.GetCMDName(a_KeyValue);
        }

        return resultString;
    }

    /// <summary>
    /// Same "Lv." format as the slot level, but read from the header UID.
    /// </summary>
    string Onxxx_g3_18_1_3_2_Level(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;

        string resultString = string.Empty;

        if (a_KeyValue > 0)
        {
            long level = CSCMDBasicInfo.Instance.GetCMDLevel(a_KeyValue);
            if (level > 0)
            {
                resultString = ("Lv." + level);
            }
        }

        return resultString;
    }

    /// <summary>
    /// Two steps: UID to MOS TID through CSCMDBasicInfo, then that TID to the "MOS_TYPE_STRING"
    /// text of the "Mos" CSV table. Either step returning 0 or less leaves the text empty.
    /// </summary>
    string Onxxx_g3_18_1_3_3_Type(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;

        string resultString = string.Empty;

        if (a_KeyValue > 0)
        {
            long mosTID = CSCMDBasicInfo.Instance.GetCMDMOSTID(a_KeyValue);
            if (mosTID > 0)
            {
                resultString = CSVDataParser.Instance.GetKoreanName("Mos", "MOS_TYPE_STRING", mosTID);
            }
        }

        return resultString;
    }

    /// <summary>
    /// Fixed localized label; only the key differs between the three name rows.
    /// </summary>
    string Onxxx_g3_18_1_3_4_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG3_18__1");
    }

    string Onxxx_g3_18_1_3_4_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG3_18__2");
    }

    string Onxxx_g3_18_1_3_4_3_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG3_18__3");
    }

    /// <summary>
    /// Looks the UID up among the player's commanders and prints var 106. The second and third
    /// value rows print vars 108 and 107 in that order, so reordering rows must keep each value
    /// with its name row. An unknown UID gives an empty string.
    /// </summary>
    string Onxxx_g3_18_1_3_4_1_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;

        string resultString = string.Empty;

        if (a_KeyValue > 0)
        {
            LanvoTra.PlayerData.Commander commanderData = CSPlayer.Instance.GetCommander(a_KeyValue);
            if (commanderData != null)
            {
                resultString = commanderData.GetVarValue(106).ToString();
            }
        }

        return resultString;
    }

    /// <summary>
    /// Pairs with name row 2; prints var 108 of the same commander lookup.
    /// </summary>
    string Onxxx_g3_18_1_3_4_2_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;

        string resultString = string.Empty;

        if (a_KeyValue > 0)
        {
            LanvoTra.PlayerData.Commander commanderData = CSPlayer.Instance.GetCommander(a_KeyValue);
            if (commanderData != null)
            {
                resultString = commanderData.GetVarValue(108).ToString();
            }
        }

        return resultString;
    }

    /// <summary>
    /// Pairs with name row 3; prints var 107.
    /// </summary>
    string Onxxx_g3_18_1_3_4_3_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;

        string resultString = string.Empty;

        if (a_KeyValue > 0)
        {
            LanvoTra.PlayerData.Commander commanderData = CSPlayer.Instance.GetCommander(a_KeyValue);
            if (commanderData != null)
            {
                resultString = commanderData.GetVarValue(107).ToString();
            }
        }

        return resultString;
    }

    /// <summary>
    /// The sprite name and the enabled flag are both chosen by IsConditionEnchant. The check runs
    /// again on every refresh, so the button follows the current silver, items and selection.
    /// </summary>
    string Onxxx_g3_18_1_4_1_EnchantBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.None;

        bool isCondition = IsConditionEnchant();
        if (isCondition == true)
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "CommanderEvolution_1012", true);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "CommanderEvolution_1011", false);
        }

        return string.Empty;
    }

    /// <summary>
    /// The colour follows the same IsConditionEnchant check as the button. The label moves to y =
    /// -12 when a silver price exists and back to the origin when not, using the same
    /// GetEnchantPrice &gt; 0 test that shows or hides the cost icon and amount.
    /// </summary>
    string Onxxx_g3_18_1_4_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;

        StringBuilder resultString = new StringBuilder();

        if (IsConditionEnchant() == true)
        {
            resultString.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
        }
        else
        {
            resultString.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
        }

        resultString.Append(CSUtils.GetLocalString("CSG3_18__4"));
        resultString.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);

        long cost = GetEnchantPrice();
        if (cost > 0)
        {
            a_GO.transform.localPosition = new Vector3(0f, -12f, 0f);
        }
        else
        {
            a_GO.transform.localPosition = Vector3.zero;
        }

        return resultString.ToString();
    }

    /// <summary>
    /// The silver icon appears only when GetEnchantPrice is positive, matching the cost text and
    /// the label shift.
    /// </summary>
    string Onxxx_g3_18_1_4_1_3_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.ImageName;

        string resultString = string.Empty;

        long cost = GetEnchantPrice();
        if (cost > 0)
        {
            resultString = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(LanvoTra.MoneyType.SILVER);
        }

        return resultString;
    }

    /// <summary>
    /// Compares the player's silver with the price. Example: 800 held against a cost of 1000 gives
    /// the red prefix and "1,000". A price of 0 returns an empty string, hiding the amount.
    /// </summary>
    string Onxxx_g3_18_1_4_1_3_2_Cost(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;

        StringBuilder resultString = new StringBuilder();

        long hasSilver = CSPlayer.Instance.GetMySilver();

        long costSilver = GetEnchantPrice();
        if (costSilver > 0)
        {
            if (hasSilver >= costSilver)
            {
                resultString.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
            }
            else
            {
                resultString.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
            }

            resultString.Append(string.Format("{0:N0}", costSilver));
            resultString.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
        }

        return resultString.ToString();
    }

    string Onxxx_g3_18_1_4_3_ShopBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.None;

        bool isCondition = IsConditionEnoughMaterial();
        if (isCondition == true)
        {
            TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO, 0f);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO, 1f);
        }

        return string.Empty;
    }

    string Onxxx_g3_18_1_4_3_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;

        string resultString = string.Empty;

        resultString = CSUtils.GetLocalString("CSG3_18__6");

        return resultString;
    }

	/// <summary>
	/// Fixed localized title.
	/// </summary>
	string Onxxx_g3_18_1_5_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG3_18__5");
	}

    /// <summary>
    /// Shows a message only when the current grade is exactly one below the maximum grade. Example:
    /// max 6 and grade 5 show it; grade 4 does not. That is the same grade case in which
    /// IsConditionEnchant requires exactly 5 chosen materials.
    /// </summary>
    string Onxxx_g3_18_1_6_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;

        string resultString = string.Empty;

        long curGrade = CSCMDBasicInfo.Instance.GetCMDCurGrade(m_SelectCMDUID);
        long maxGrade = CSCMDBasicInfo.Instance.GetCMDMaxGrade();

        if (curGrade == (maxGrade - 1))
        {
            resultString = CSUtils.GetLocalString("CSG3_18__7");
        }

        return resultString;
    }
    #endregion

    #region Methode - Special процесс관련
    /// <summary>
    /// Registered as the PRESS tooltip event on required-item icons; opens "s4_6" for the pressed
    /// item TID, and a TID of 0 or less opens nothing.
    /// </summary>
    void OnPressSelectUI(GameObject a_GO, long a_ItemTID)
    {
        if (a_ItemTID > 0)
        {
            TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, a_ItemTID, false);
        }
    }

    /// <summary>
    /// Registered as the RELEASE event; closes "s4_6" whatever item was pressed, and only if that
    /// UI is currently present.
    /// </summary>
    void OnReleaseSelectUI(GameObject a_GO, long a_CMDUID)
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6") == true)
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
        }
    }

    /// <summary>
    /// Returns the UIDs currently chosen in "g3_1". Callers use null to mean there is no selection
    /// source: the slot grid stays empty and IsConditionEnchant fails.
    /// </summary>
    List<long> GetMaterialCMDUIDList()
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1") == true)
        {
            UIManager2 ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
            if (ui != null)
            {
                return ((CSG3_1)ui).GetSelectKEYListUID();
            }
        }

        return null;
    }

    /// <summary>
    /// Silver price read from the "CMD_EVO_REQ_SILVER" column for the item's mastery TID; 0 when
    /// nothing is selected or there is no mastery TID.
    /// </summary>
    long GetEnchantPrice()
    {
        long resultCost = 0;

        if (m_SelectCMDUID > 0)
        {
            long masteryTID = CSCMDBasicInfo.Instance.GetCMDMasteryTID(m_SelectCMDUID);
            if (masteryTID > 0)
            {
                resultCost = CSVDataParser.Instance.GetCSVIntData("CMDMastery", "CMD_EVO_REQ_SILVER", masteryTID);
            }
        }

        return resultCost;
    }

    /// <summary>
    /// Walks "CMD_EVO_REQ_ITEM", "CMD_EVO_REQ_ITEM2", "CMD_EVO_REQ_ITEM3" and so on, stopping at
    /// the first value that is not positive. A gap therefore ends the list: if ITEM2 is 0, ITEM3 is
    /// never read. The result is empty, never null, when nothing is selected.
    /// </summary>
    List<long> GetMaterialItemList()
    {
        List<long> resultList = new List<long>();

        if (m_SelectCMDUID > 0)
        {
            long masteryTID = CSCMDBasicInfo.Instance.GetCMDMasteryTID(m_SelectCMDUID);
            if (masteryTID > 0)
            {
                int itemCount = 1;
                while (true)
                {
                    long itemTID = -1;

                    if (itemCount == 1)
                    {
                        itemTID = CSVDataParser.Instance.GetCSVIntData("CMDMastery", "CMD_EVO_REQ_ITEM", masteryTID);
                    }
                    else
                    {
                        itemTID = CSVDataParser.Instance.GetCSVIntData("CMDMastery", "CMD_EVO_REQ_ITEM" + itemCount, masteryTID);
                    }

                    if (itemTID <= 0)
                    {
                        break;
                    }

                    resultList.Add(itemTID);
                    itemCount++;
                }
            }
        }

        return resultList;
    }

    /// <summary>
    /// Checks run in order and the first failure decides. Then the chosen list from "g3_1" must
    /// exist, and its size must match: exactly 5 when the grade is one below max, otherwise equal
    /// to the current grade. Example: grade 3 needs 3 chosen materials, the same number of slots
    /// the grid shows.
    /// </summary>
    bool IsConditionEnchant()
    {
        bool isCondition = true;

        if (IsConditionEnoughGold() == false)
        {
            isCondition = false;
        }
        else if (IsConditionEnoughSilver() == false)
        {
            isCondition = false;
        }
        else if (IsConditionEnoughMaterial() == false)
        {
            isCondition = false;
        }
        else
        {
            long selectCMDUID = m_SelectCMDUID;

            long beforeGrade = CSCMDBasicInfo.Instance.GetCMDCurGrade(selectCMDUID);
            // This returns null when g3_1 is not active, in which case the condition fails.
            List<long> cmdList = GetMaterialCMDUIDList();
            long curGrade = CSCMDBasicInfo.Instance.GetCMDCurGrade(selectCMDUID);
            long maxGrade = CSCMDBasicInfo.Instance.GetCMDMaxGrade();
            if (cmdList == null)
            {
                isCondition = false;
            }
            else if (curGrade == (maxGrade - 1))
            {
                if (cmdList.Count != 5)
                {
                    isCondition = false;
                }
            }
            else if (cmdList.Count != beforeGrade)
            {
                isCondition = false;
            }
        }

        return isCondition;
    }

    bool IsConditionEnoughGold()
    {
        bool isCondition = true;

        return isCondition;
    }

    bool IsConditionEnoughSilver()
    {
        bool isCondition = true;

        return isCondition;
    }

    /// <summary>
    /// Walks the same numbered item and count columns as GetMaterialItemList, and fails at the
    /// first item owned in a smaller amount than required. Example: ITEM needs 10 with 12 held,
    /// ITEM2 needs 5 with 3 held, so the result is false. The result stays true when nothing is
    /// selected or no item columns are filled.
    /// </summary>
    bool IsConditionEnoughMaterial()
    {
        bool isCondition = true;

        if (m_SelectCMDUID > 0)
        {
            long masteryTID = CSCMDBasicInfo.Instance.GetCMDMasteryTID(m_SelectCMDUID);
            if (masteryTID > 0)
            {
                int itemCount = 1;
                string strTIDKey = "CMD_EVO_REQ_ITEM";
                string strTIDCount = "CMD_EVO_REQ_COUNT";
                while (true)
                {
                    string itemKey = strTIDKey;
                    string countKey = strTIDCount;
                    if (itemCount > 1)
                    {
                        itemKey += itemCount;
                        countKey += itemCount;
                    }

                    long itemTID = CSVDataParser.Instance.GetCSVIntData("CMDMastery", itemKey, masteryTID);
                    if (itemTID > 0)
                    {
                        long haveItemCount = CSItemBasicInfo.Instance.GetItemAmountTID(itemTID);
                        long reqItemCount = CSVDataParser.Instance.GetCSVIntData("CMDMastery", countKey, masteryTID);
                        if (haveItemCount < reqItemCount)
                        {
                            isCondition = false;
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }

                    itemCount++;
                }
            }
        }

        return isCondition;
    }
    #endregion

    #region Methode - UI Move
    /// <summary>
    /// Both grids are rebuilt first, so the window slides in already showing current data. The
    /// slide to m_EndedPos lasts 0.3 seconds with linear easing, and it is skipped when the window
    /// is already there.
    /// </summary>
    public void OnOpenAction()
    {
        TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g3_18", "g3_18_1_2_1_Grid", 0);
        TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g3_18", "g3_18_1_2_2_Grid", 0);

        var pTransform = GetUIGameObject("g3_18_1_Window");
        if (pTransform != null)
        {
            if (pTransform.localPosition != m_EndedPos)
            {
                // Blocks input for the length of the tween; the completion callback below is where
                // it is released.
                TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

                float duration = 0.3f;
                float delay = 0.0f;
                LeanTween.moveLocal(pTransform.gameObject, m_EndedPos, duration).setDelay(delay).setEase(LeanTweenType.linear).setOnComplete(() =>
                {
                    TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
                });
            }
        }
    }

    /// <summary>
    /// Slides the window back to m_StartPos and only then updates "g3_1". The order inside the
    /// callback matters: the selection is reset, the EVOLUTION window closed and INFO opened, and
    /// finally the same UID is selected again so that item stays shown. If the window is already at
    /// m_StartPos, none of this runs.
    /// </summary>
    public void OnCloseAction()
    {
        var pTransform = GetUIGameObject("g3_18_1_Window");
        if (pTransform != null)
        {
            if (pTransform.localPosition != m_StartPos)
            {
                // Input stays blocked until the tween's completion callback releases it.
                TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

                float duration = 0.3f;
                float delay = 0.0f;
                LeanTween.moveLocal(pTransform.gameObject, m_StartPos, duration).setDelay(delay).setEase(LeanTweenType.linear).setOnComplete(() =>
                {
                    TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);

                    if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1") == true)
                    {
                        UIManager2 ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
                        if (ui != null)
                        {
                            ((CSG3_1)ui).OnResetSelectData();
                            ((CSG3_1)ui).OnCloseUI(CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION);
                            ((CSG3_1)ui).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.INFO);
                            ((CSG3_1)ui).OnUpdateSelectUI(m_SelectCMDUID);
                        }
                    }
                });
            }
        }
    }
    #endregion

    #region Methode - Packet
    /// <summary>
    /// Takes the UID and the chosen list from "g3_1", then sends the request only if
    /// IsConditionEnchant still holds. A failed check sends nothing and shows nothing.
    /// </summary>
    public void OnSendPacketConfirm()
    {
        long cmdUID = m_SelectCMDUID;

        List<long> cmdUIDList = GetMaterialCMDUIDList();

        if (IsConditionEnchant() == true)
        {
            TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_CMDEVO_BIN_7(cmdUID, cmdUIDList);
        }
    }
    #endregion
}

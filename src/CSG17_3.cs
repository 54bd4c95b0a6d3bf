/*
 * Drives a panel for registering one piece of equipment for trade. UpdateGridControls fills an
 * inventory grid with the nation's equipped item UIDs, padded with empty cells up to a count from
 * player data. Selecting a filled cell in ToggleEventHandlerOnlyGrid stores its UID in
 * m_selectedItemUID and asks the "g17_3_1_2_Group" controls to refresh, which re-runs the
 * g17_3_1_2_* providers that show the item, its minimum price, fee and tax. The term popup keeps
 * the chosen index in m_selectedTerm, which both GetTradeCharge and the register request read, so
 * the term must be chosen or reset (InitLeftUI) before the fee is computed.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSG17_3 : UIManager2
{
    /// <summary>
    /// Set only in UpdateGridControls when the inventory grid updates; until then every grid-cell
    /// provider returns its default empty value.
    /// </summary>
    private NGUIGridBuilder m_InvenGridBuilder;

    /// <summary>
    /// Zero means nothing is selected; every selected-item provider and OnClickRegisterBtn check
    /// for a value above zero before using it.
    /// </summary>
    private long m_selectedItemUID;
    /// <summary>
    /// Index of the chosen entry in the term popup list, not a duration; GetTradeCharge uses it
    /// directly as an array index and OnClickRegisterBtn sends it unchanged.
    /// </summary>
    private long m_selectedTerm;

    /// <summary>
    /// 소멸자
    /// </summary>
    protected override void OnDestroy()
    {
        Release();
    }

    /// <summary>
    /// UI 초기화
    /// </summary>
    protected override void InitUIManager()
    {
        base.InitUIManager();

        // static string control
        SpecialControlHandler.Add(
            "g17_3_0_1_Title",
            new ProcessSpecialControlFn(Onxxx_StaticStringUI)
        );
        // Each static label maps to Onxxx_StaticStringUI, which supplies no value
        // (ScriptNameType.None with an empty string).
        SpecialControlHandler.Add(
            "g17_3_1_2_1_Label",
            new ProcessSpecialControlFn(Onxxx_StaticStringUI)
        );
        SpecialControlHandler.Add(
            "g17_3_1_2_3_Label",
            new ProcessSpecialControlFn(Onxxx_StaticStringUI)
        );
        SpecialControlHandler.Add(
            "g17_3_1_2_4_Label",
            new ProcessSpecialControlFn(Onxxx_StaticStringUI)
        );
        SpecialControlHandler.Add(
            "g17_3_1_2_6_Label",
            new ProcessSpecialControlFn(Onxxx_StaticStringUI)
        );
        SpecialControlHandler.Add(
            "g17_3_1_2_7_Label",
            new ProcessSpecialControlFn(Onxxx_StaticStringUI)
        );
        SpecialControlHandler.Add(
            "g17_3_1_2_9_0_Label",
            new ProcessSpecialControlFn(Onxxx_StaticStringUI)
        );
        SpecialControlHandler.Add(
            "g17_3_1_2_8_0_Label",
            new ProcessSpecialControlFn(Onxxx_StaticStringUI)
        );
        SpecialControlHandler.Add(
            "g17_3_1_2_5_0_Label",
            new ProcessSpecialControlFn(Onxxx_StaticStringUI)
        );
        // This is also the price label: OnClickRegisterBtn parses its text as the price to send,
        // and InitLeftUI empties it.
        SpecialControlHandler.Add(
            "g17_3_1_2_2_1_Label",
            new ProcessSpecialControlFn(Onxxx_StaticStringUI)
        );

        // dynamic string control
        SpecialControlHandler.Add(
            "g17_3_1_3_1_0_0_2_1_Rarity",
            new ProcessSpecialControlFn(Onxxx_g17_3_1_3_1_0_0_2_1_Rarity)
        );
        // Providers named g17_3_1_3_1_0_0_* fill one inventory cell each; they look up that cell's
        // SortingData2 by keyValue and read the item UID from par1.
        SpecialControlHandler.Add(
            "g17_3_1_3_1_0_0_2_3_Icon",
            new ProcessSpecialControlFn(Onxxx_g17_3_1_3_1_0_0_2_3_Icon)
        );
        SpecialControlHandler.Add(
            "g17_3_1_3_1_0_0_3_Enchant",
            new ProcessSpecialControlFn(Onxxx_g17_3_1_3_1_0_0_3_Enchant)
        );
        SpecialControlHandler.Add(
            "g17_3_1_3_1_0_0_4_Grade",
            new ProcessSpecialControlFn(Onxxx_g17_3_1_3_1_0_0_4_Grade)
        );
        SpecialControlHandler.Add(
            "g17_3_1_3_1_0_0_5_Check",
            new ProcessSpecialControlFn(Onxxx_g17_3_1_3_1_0_0_5_Check)
        );
        // Providers named g17_3_1_2_* from here on ignore the cell key and describe the selected
        // item and registration terms through m_selectedItemUID and m_selectedTerm.
        SpecialControlHandler.Add(
            "g17_3_1_2_0_0_1_Rarity",
            new ProcessSpecialControlFn(Onxxx_g17_3_1_2_0_0_1_Rarity)
        );
        SpecialControlHandler.Add(
            "g17_3_1_2_0_0_3_Icon",
            new ProcessSpecialControlFn(Onxxx_g17_3_1_2_0_0_3_Icon)
        );
        SpecialControlHandler.Add(
            "g17_3_1_2_0_2_Enchant",
            new ProcessSpecialControlFn(Onxxx_g17_3_1_2_0_2_Enchant)
        );
        SpecialControlHandler.Add(
            "g17_3_1_2_0_1_Grade",
            new ProcessSpecialControlFn(Onxxx_g17_3_1_2_0_1_Grade)
        );
        SpecialControlHandler.Add(
            "g17_3_1_2_0_3_Name",
            new ProcessSpecialControlFn(Onxxx_g17_3_1_2_0_3_Name)
        );
        SpecialControlHandler.Add(
            "g17_3_1_2_3_1_Label",
            new ProcessSpecialControlFn(Onxxx_g17_3_1_2_3_1_Label)
        );
        SpecialControlHandler.Add(
            "g17_3_1_2_6_1_Label",
            new ProcessSpecialControlFn(Onxxx_g17_3_1_2_6_1_Label)
        );
        SpecialControlHandler.Add(
            "g17_3_1_2_7_0_Label",
            new ProcessSpecialControlFn(Onxxx_g17_3_1_2_7_0_Label)
        );

        // Button and popup handlers are attached after all control providers are registered.
        InitButtonHandler();
        InitPopupListHandler();
    }

    // ButtonHandler 초기화
    protected void InitButtonHandler()
    {
        // Handlers are bound by method name as a string, so renaming OnClickCloseBtn or
        // OnClickRegisterBtn also requires changing these strings.
        EventButtonAdder("g17_3_0_2_CloseBtn", "OnClickCloseBtn");
        EventButtonAdder("g17_3_1_2_9_RegisterBtn", "OnClickRegisterBtn");
    }

    // PopupListHandler 초기화
    protected void InitPopupListHandler()
    {
        // Bound by name like the buttons; the handler receives the popup's GameObject.
        EventPopupListAdder("g17_3_1_2_5_TermList", "OnChangeTermList");
    }

    //////////////////////////////////////////////////////
    // Event Handler
    //////////////////////////////////////////////////////
    // 블록 정보 배열이 넘어온 경우 해당 처리
    protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_go)
    {
        // The base grid handling runs before the selection logic below.
        base.ToggleEventHandlerOnlyGrid(a_Param, a_go);

        if (a_go != null)
        {
            UIToggle toggle = a_go.GetComponent<UIToggle>();

            // Only a toggle switching on is handled; switching one off leaves m_selectedItemUID
            // unchanged, so the last selected item stays on display.
            if (toggle != null && toggle.value == true)
            {
                if (m_InvenGridBuilder != null)
                {
                    // The cell key is the row index given in UpdateGridControls, and par1 at that
                    // index holds the item UID.
                    long key = a_go.GetComponent<UIContents>().GetKeyValue();

                    long uid = m_InvenGridBuilder.GetSortData_Par1((int)key);
                    // Padding cells carry no UID, so they cannot be selected. For example, with 20
                    // slots and 3 equipped items, cells 3 to 19 turn their toggle straight back
                    // off and the previous selection is kept.
                    if (uid > 0)
                    {
                        // 등록버튼 활성화
                        TSingleton<CSUtilManager>.Instance.ToggleOn(toggle);
                        m_selectedItemUID = uid;
                        // Refreshes only the detail group so its providers re-read the new
                        // m_selectedItemUID.
                        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g17_3", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g17_3_1_2_Group");
                    }
                    else
                    {
                        TSingleton<CSUtilManager>.Instance.ToggleOff(toggle, 0f, 0f);
                    }
                }
            }
        }
    }

    // Root GO가 업데이트 된 처리
    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        // Only the inventory grid is rebuilt here; other grids get just the base handling.
        if (a_GO.name == "g17_3_1_3_1_0_Grid")
        {
            m_InvenGridBuilder = a_GridBuilder;

            // The builder is cleared before refilling so repeated updates do not stack duplicate
            // rows.
            m_InvenGridBuilder.ClearAndDestroy(this);
            
            List<long> listUID = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetListEquipItemUID();

            // The row count comes from player data rather than from the list length, so the grid
            // may hold more cells than items; list entries beyond this count are not shown.
            int invenMax = (int)CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10005);

            for (int i = 0; i < invenMax; ++i )
            {
                LanvoTra.SortingData2 sData = new LanvoTra.SortingData2();
                sData.KeyValue = i;

                // Cells past the end of the UID list get no par1 and serve as empty slots.
                if (listUID.Count > i)
                {
                    sData.par1 = listUID[i];
                }

                m_InvenGridBuilder.AddData(i, sData);
            }

            // The table is rebuilt once, after all rows are added.
            m_InvenGridBuilder.ReMakeTable(this, false);

            // The grid's parent is expected to hold the UIScrollView, which is reset so the list
            // starts at the top.
            OnUpdateScrollView(a_GO.transform.parent.gameObject);
        }
    }
    //////////////////////////////////////////////////////

    // 버튼 클릭!
    private void OnClickCloseBtn()
    {
        // Closes the panel by deleting the UI instance registered under this GameObject's name.
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }

    private void OnClickRegisterBtn()
    {
        // Nothing is sent until an item has been selected from the grid.
        if (m_selectedItemUID > 0)
        {
            Transform labelPrice = GetUIGameObject("g17_3_1_2_2_1_Label");
            long price = 0;
            // If the price label object is not found, price stays 0 and the request is still sent.
            if (labelPrice != null)
            {
                UILabel priceLabel = labelPrice.GetComponent<UILabel>();
                // Nothing is sent when the label is empty or not a plain number, for example
                // after InitLeftUI clears it or if it holds currency formatting.
                if (!long.TryParse(priceLabel.text, out price))
                    return;
            }

            // The term sent is the popup index stored by OnChangeTermList or InitLeftUI.
            CSGameConnector.Instance.Request_Trade_Register(m_selectedItemUID, price, m_selectedTerm);
        }
    }

    private void OnChangeTermList(GameObject a_GO)
    {
        UIPopupList popupList = a_GO.GetComponent<UIPopupList>();
        string value = popupList.value;
        // IndexOf returns -1 when the shown value is not among the items; in that case the
        // previous term index is kept.
        long find = popupList.items.IndexOf(value);

        if (find >= 0)
        {
            m_selectedTerm = find;
        }

        // The detail group is refreshed even when the term did not change, so the fee label is
        // recalculated for the current term.
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g17_3", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g17_3_1_2_Group");
    }

    //////////////////////////////////////////////////////
    // Controller
    //////////////////////////////////////////////////////
    // 인벤토리 타이틀
    private string Onxxx_g17_1_1_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG17_3__1");
    }

    /////////////////////////////////////////////////////
    // Static UI String ( 정적인 문자열 )
    private string Onxxx_StaticStringUI(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Used for every static label, so these controls receive no string or image from this
        // class.
        resultType = ScriptNameType.None;
        return string.Empty;
    }

    // 이미지 <- 테이블에 고정된값
    private string Onxxx_g17_3_1_3_1_0_0_2_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string resultValue = string.Empty;

        if (m_InvenGridBuilder != null)
        {
            LanvoTra.SortingData2 sortData;

            m_InvenGridBuilder.GetSortData((int)keyValue, out sortData);

            // A filled cell shows the background for the item's grade; an empty cell shows the
            // fixed DEF_NAME_UI_1063 image.
            if (sortData.par1 > 0)
            {
                resultValue = CSItemBasicInfo.Instance.GetItemGradeBGNameUID(sortData.par1);
            }
            else
            {
                resultValue = CSReadOnly.DEF_NAME_UI_1063;
            }
        }

        return resultValue;
    }

    // 이미지 <- 테이블에 고정된값
    private string Onxxx_g17_3_1_3_1_0_0_2_3_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string resultValue = string.Empty;

        if (m_InvenGridBuilder != null)
        {
            LanvoTra.SortingData2 sortData;

            m_InvenGridBuilder.GetSortData((int)keyValue, out sortData);

            // Empty cells get an empty icon name.
            if (sortData.par1 > 0)
            {
                resultValue = CSItemBasicInfo.Instance.GetItemIconName(sortData.par1);
            }
        }

        return resultValue;
    }

    // 장비 강화 수치
    private string Onxxx_g17_3_1_3_1_0_0_3_Enchant(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string resutValue = string.Empty;

        if (m_InvenGridBuilder != null)
        {
            LanvoTra.SortingData2 sortData;

            m_InvenGridBuilder.GetSortData((int)keyValue, out sortData);

            if (sortData.par1 > 0)
            {
                long enchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(sortData.par1);

                // The enchant level is shown only when positive: level 7 gives "+7", and level 0
                // leaves the label empty.
                if (enchantLV > 0)
                    resutValue = "+" + enchantLV.ToString();
            }
        }

        return resutValue;
    }

    // 장비 등급
    private string Onxxx_g17_3_1_3_1_0_0_4_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        if (m_InvenGridBuilder != null)
        {
            LanvoTra.SortingData2 sortData;

            m_InvenGridBuilder.GetSortData((int)keyValue, out sortData);

            if (sortData.par1 > 0)
            {
                // Grade is drawn as sprites inside a UIGrid, so the provider returns an empty
                // string and controls the children directly.
                UIGrid gradeGrid = cgo.GetComponent<UIGrid>();

                if (gradeGrid != null)
                {
                    long curGrade = CSItemBasicInfo.Instance.GetItemCurrGrade(sortData.par1);
                    long awakeLevel = CSCMDBasicInfo.Instance.GetCMDCurAwakening(sortData.par1);
                    // The cell width is set before the sprites are created, and repositionNow
                    // makes the grid lay out the new sprites.
                    gradeGrid.cellWidth = 12f;
                    TSingleton<CSUtilManager>.Instance.SetGradeSprite(cgo.transform, curGrade, curGrade, awakeLevel, new Vector2(16f, 16f), 7, -1);
                    gradeGrid.repositionNow = true;
                }
            }
        }
        else
        {
            // Grade sprites are removed when no grid builder exists yet.
            TSingleton<CSUtilManager>.Instance.RemoveUIGridSprite(cgo.transform);
        }

        return string.Empty;
    }

    // 이미지 <- 테이블에 고정된값
    private string Onxxx_g17_3_1_3_1_0_0_5_Check(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string resultValue = string.Empty;

        if (m_InvenGridBuilder != null)
        {
            LanvoTra.SortingData2 sortData;

            m_InvenGridBuilder.GetSortData((int)keyValue, out sortData);

            if (sortData.par1 > 0)
            {
                // A filled cell shows the DEF_NAME_UI_1063-independent check image
                // DEF_NAME_UI_1054; empty cells show none.
                resultValue = CSReadOnly.DEF_NAME_UI_1054;
            }
        }

        return resultValue;
    }

    // 장비 아이콘
    private string Onxxx_g17_3_1_2_0_0_3_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string name = string.Empty;

        // The icon is empty until an item is selected.
        if (m_selectedItemUID > 0)
            name = CSItemBasicInfo.Instance.GetItemIconName(m_selectedItemUID);

        return name;
    }

    // 장비 희귀도
    private string Onxxx_g17_3_1_2_0_0_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string name = string.Empty;

        // With nothing selected, the panel shows the same DEF_NAME_UI_1063 background used for
        // empty grid cells.
        if (m_selectedItemUID > 0)
            name = CSItemBasicInfo.Instance.GetItemGradeBGNameUID(m_selectedItemUID);
        else
            name = CSReadOnly.DEF_NAME_UI_1063;

        return name;
    }

    // 장비 강화 수치
    private string Onxxx_g17_3_1_2_0_2_Enchant(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string resutValue = string.Empty;

        if (m_selectedItemUID > 0)
        {
            long enchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(m_selectedItemUID);

            // Same rule as the grid cells: level 3 gives "+3", and level 0 gives an empty string.
            if (enchantLV > 0)
                resutValue = "+" + enchantLV.ToString();
        }

        return resutValue;
    }

    // 장비 등급
    private string Onxxx_g17_3_1_2_0_1_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        // Grade sprites are built for the selected item, or cleared when there is no selection, so
        // a stale grade is not left behind after a reset.
        if (m_selectedItemUID > 0)
        {
            UIGrid gradeGrid = cgo.GetComponent<UIGrid>();

            if (gradeGrid != null)
            {
                long curGrade = CSItemBasicInfo.Instance.GetItemCurrGrade(m_selectedItemUID);
                long awakeLevel = CSItemBasicInfo.Instance.GetItemAwakening(m_selectedItemUID);
                gradeGrid.cellWidth = 12f;
                TSingleton<CSUtilManager>.Instance.SetGradeSprite(cgo.transform, curGrade, curGrade, awakeLevel, new Vector2(16f, 16f), 7, -1);
                gradeGrid.repositionNow = true;
            }
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.RemoveUIGridSprite(cgo.transform);
        }

        return string.Empty;
    }

    // 장비 이름
    private string Onxxx_g17_3_1_2_0_3_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        System.Text.StringBuilder resultValue = new System.Text.StringBuilder();

        if (m_selectedItemUID > 0)
        {
            long itemTID = CSItemBasicInfo.Instance.GetItemTID(m_selectedItemUID);
            long itemRarity = CSItemBasicInfo.Instance.GetItemRarity(m_selectedItemUID);
            long itemGrade = CSItemBasicInfo.Instance.GetItemCurrGrade(m_selectedItemUID);
            
            // The name is wrapped in NGUI color markup: the grade color code opens it and the
            // closing "[-]" restores the previous color. For example, an item at enchant 3 reads
            // as color code, name, " +3", "[-]".
            resultValue.Append(CSItemBasicInfo.Instance.GetItemGradeColorHEX(itemGrade));
            resultValue.Append(CSItemBasicInfo.Instance.GetItemName(m_selectedItemUID));

            long enchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(m_selectedItemUID);

            if (enchantLV > 0)
            {
                resultValue.Append(" +");
                resultValue.Append(enchantLV.ToString());
            }

            resultValue.Append("[-]");
        }

        return resultValue.ToString();
    }

    // 기준가격
    private string Onxxx_g17_3_1_2_3_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        // "0" is shown until an item is selected.
        string result = "0";

        if (m_selectedItemUID > 0)
        {
            // Passing true selects the second set of base prices in GetTradeMinPrice.
            long price = GetTradeMinPrice(true, m_selectedItemUID);

            result = CSUtils.Instance.GetString_Currency(price);
        }

        return result;
    }

    // 수수료
    private string Onxxx_g17_3_1_2_6_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = "0";

        // The fee depends on m_selectedTerm through GetTradeCharge, which requires an index from 0
        // to 3.
        if (m_selectedItemUID > 0 && m_selectedTerm >= 0)
        {
            long charge = GetTradeCharge(m_selectedItemUID);
            result = CSUtils.Instance.GetString_Currency(charge);
        }

        return result;
    }

    // 기간
    private string Onxxx_g17_3_1_2_7_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        long AddTax;
        // Unlike the other detail labels, this one does not depend on the selection. It shows
        // string 3900619 followed by the value read from global data as a percentage; for example,
        // a value of 5 gives "<text> 5%".
        LanvoTra.PlayerData.GlobalInfo.Instance.GetData(12216, out AddTax);

        result = LanvoTra.StringManager.Instance.GetString_KR(3900619) + " " + AddTax + "%";

        return result;
    }
    //////////////////////////////////////////////////////

    /// <summary>
    /// UIScrollView 모니터링
    /// </summary>
    private void OnUpdateScrollView(GameObject a_GO)
    {
        if (a_GO != null)
        {
            UIScrollView sview = a_GO.GetComponent<UIScrollView>();

            if (sview != null)
            {
                // The position is reset before OnScrollBar so the scroll bar matches the rebuilt
                // content.
                sview.ResetPosition();
                sview.OnScrollBar();
            }
        }
    }

    /// <summary>
    /// 그리드 아이템의 토글이 켜졌을 때 호출
    /// </summary>
    /// <param name="a_Key"></param>
    /// <param name="a_IsActive"></param>
    /// <param name="toggle"></param>
    private void OnSelectGridItem(long a_Key, bool a_IsActive, UIToggle toggle)
    {
        // 장비를 여러개를 선택 못하도록 한다.
        if (m_InvenGridBuilder != null)
        {
            // An active key turns on the toggle only if the cell exists and the toggle is
            // currently off. An inactive key turns off a toggle that is on.
            if (a_IsActive == true)
            {
                GameObject obj = m_InvenGridBuilder.GetChild((int)a_Key);
                if (obj != null &&
                    toggle != null && toggle.value != true)
                {
                    TSingleton<CSUtilManager>.Instance.ToggleOn(toggle);
                }
            }
            else
            {
                if (toggle != null && toggle.value)
                {
                    TSingleton<CSUtilManager>.Instance.ToggleOff(toggle);
                }
            }
        }
    }

    /// <summary>
    /// The item is looked up by UID, and its grade comes from the "Item" CSV table through the
    /// item's original ID. The fee is the base fee for that grade multiplied by a factor for the
    /// selected term.
    /// </summary>
    public long GetTradeCharge(long itemUID)
    {
        long AddTax = 0;
        LanvoTra.PlayerData.GlobalInfo.Instance.GetData(12217, out AddTax);

        LanvoTra.PlayerData.ItemComponent itemData = CSPlayer.Instance.GetItemByUID(itemUID);

        long itemTID;
        itemData.GetData((int)LanvoTra.PlayerData.ItemComponent.INDEX_ITEM.ORIGINALID, out itemTID);

        long itemGrade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", itemTID);

        long itemLV;
        itemData.GetData((int)LanvoTra.PlayerData.ItemComponent.INDEX_ITEM.S_ENHANCE, out itemLV);

        long registerFee = CSItemBasicInfo.Instance.GetACCReqSilverOnStrengthenItem(itemLV, (LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo)itemGrade);

        long charge = 0;

        // Base fee by grade: 10 or 20 gives 1000, 30 gives 3000, 40 or 60 gives 5000, 50 gives
        // 10000, 70 gives 50000, and any other grade gives 10000.
        if (itemGrade == 10 || itemGrade == 20)        // 일반, 고급
            charge = 1000;

        else if (itemGrade == 30)   // 희귀
            charge = 3000;

        else if (itemGrade == 40 ||       // 전설, 0
                 itemGrade == 60)         
            charge = 5000;

        else if (itemGrade == 50)   // 영웅
            charge = 10000;

        else if (itemGrade == 70)   // 신화
            charge = 50000;

        else   
            charge = 10000;

        // Term index 0, 1, 2 and 3 multiply the fee by 1, 2, 4 and 6. For example, grade 30 at
        // index 2 gives 3000 × 4 = 12000. An index outside 0 to 3 throws IndexOutOfRangeException.
        long[] period = { 1, 2, 4, 6 };

        charge *= period[m_selectedTerm];

        return charge;
    }

    /// <summary>
    /// The result combines a per-grade base price with the rounded square root of the strengthening
    /// cost for the item's enhance level and grade, and is then reduced by the tax percentage from
    /// global data.
    /// </summary>
    public long GetTradeMinPrice(bool isKR, long itemUID)
    {
        long AddTax = 0;
        LanvoTra.PlayerData.GlobalInfo.Instance.GetData(12217, out AddTax);

        LanvoTra.PlayerData.ItemComponent itemData = CSPlayer.Instance.GetItemByUID(itemUID);

        long itemTID;
        itemData.GetData((int)LanvoTra.PlayerData.ItemComponent.INDEX_ITEM.ORIGINALID, out itemTID);

        long itemGrade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", itemTID);

        long itemLV;
        itemData.GetData((int)LanvoTra.PlayerData.ItemComponent.INDEX_ITEM.S_ENHANCE, out itemLV);

        // This strengthening cost is the input to the square-root term below.
        long registerFee = CSItemBasicInfo.Instance.GetACCReqSilverOnStrengthenItem(itemLV, (LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo)itemGrade);

        // 참조가격 
        long priceStandard = 0;

        // Default base prices by grade; the isKR branch below replaces all of them.
        if (itemGrade == 10 || itemGrade == 20)        // 일반, 고급
            priceStandard = 5;

        else if (itemGrade == 30)   // 희귀
            priceStandard = 5;

        else if (itemGrade == 40 ||       // 전설, 0
                 itemGrade == 60)         // 각성
            priceStandard = 50;

        else if (itemGrade == 50)   // 영웅
            priceStandard = 100;

        else if (itemGrade == 70)   // 신화
            priceStandard = 500;

        else   // 특별
            priceStandard = 100;

        if (isKR)
        {   
            // The isKR prices are 10 for grades 10 to 40 and 60, 50 for grade 50, 300 for grade
            // 70, and 100 for any other grade.
            if (itemGrade == 10 || itemGrade == 20 ||       // 일반, 고급
                itemGrade == 30)   // 희귀
                priceStandard = 10;
            else if (itemGrade == 40 ||       // 전설, 0
                     itemGrade == 60)         // 각성
                priceStandard = 10;

            else if (itemGrade == 50)   // 영웅
                priceStandard = 50;

            else if (itemGrade == 70)   // 신화
                priceStandard = 300;

            else
                priceStandard = 100;
        }

        // The square root is truncated, then rounded to the nearest ten with 5 rounding up. For
        // example, a cost of 2000 gives 44, which rounds to 40; a cost of 2025 gives 45, which
        // rounds to 50.
        int intializeRegister = (int)System.Math.Sqrt((float)registerFee);
        int temp = intializeRegister % 10;
        intializeRegister -= temp;

        if (temp >= 5)
            intializeRegister += 10;

        // The price is the larger of the base and half of the base plus the rounded value, using
        // integer halving. For example, base 10 plus 50 gives 60 / 2 = 30, and the result is 30;
        // base 100 plus 40 gives 70, and 100 is kept.
        long tempPriceStandard = priceStandard;
        priceStandard += intializeRegister;
        priceStandard = (long)Mathf.Max(tempPriceStandard, priceStandard / 2);

        if (AddTax > 0)
        {
            // The tax is cut off with integer division, and the result never falls below 10. For
            // example, 30 with a tax of 20 gives 30 − 600 / 100 = 24. When the tax is zero or
            // negative, no floor is applied.
            priceStandard -= priceStandard * AddTax / 100;

            if (priceStandard < 10)
                priceStandard = 10;
        }

        return priceStandard;
    }

    /// <summary>
    /// Resets the selection to nothing and the term to index 0, clears the price input and label,
    /// shows the first term, then refreshes the detail group.
    /// </summary>
    public void InitLeftUI()
    {
        m_selectedItemUID = 0;
        m_selectedTerm = 0;

        // The input and price label must exist, because their components are used without null
        // checks.
        Transform input = GetUIGameObject("g17_3_1_2_2_Input");
        UIInput textInput = input.GetComponent<UIInput>();
        textInput.value = string.Empty;

        Transform price;

        price = GetUIGameObject("g17_3_1_2_2_1_Label");
        UILabel priceLabel = price.GetComponent<UILabel>();
        priceLabel.text = string.Empty;
   
        Transform term = GetUIGameObject("g17_3_1_2_5_TermList");
        Transform termText = GetUIGameObject("g17_3_1_2_5_0_Label");

        if (term != null)
        {
            UIPopupList termList = term.GetComponent<UIPopupList>();
            // The term list must contain at least one item, because items[0] is read directly.
            string tempValue = termList.items[0];

            // If the first item is empty, the popup and its label stay as they were, but
            // m_selectedTerm is already 0 from the reset above.
            if (string.IsNullOrEmpty(tempValue) != true)
            {
                termList.value = tempValue;
                UILabel termTextLabel = termText.GetComponent<UILabel>();
                termTextLabel.text = tempValue;
                m_selectedTerm = 0;
            }
        }

        // The refresh makes the detail providers redraw with no selection, so they show their
        // defaults.
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g17_3", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g17_3_1_2_Group");
    }
}

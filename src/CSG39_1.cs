/*
 * Drives a crafting screen with three panels: a left grid of every craftable item TID ordered by
 * rarity, a right grid of owned item UIDs that can serve as the main material, and a centre panel
 * describing the selection and its costs. UpdateGridControls fills the grids. The click handlers
 * store the chosen TID in m_SelectFabTID and the chosen UID in m_SelectMatUID, then ask
 * UIPrefabManager to refresh. The refresh runs the Onxxx handlers registered in InitUIManager, and
 * each of them rebuilds one widget from those two fields. A left-grid click always clears the
 * material choice before the recipe changes. The craft button sends one of two request packets,
 * depending on whether the chosen material is equipped on a champion.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

//2016. 01. 05 매뉴얼 제작 UI
public class CSG39_1:CSHUDController
{
    /// <summary>
    /// Left-grid builder, taken from the first UpdateGridControls call for the left grid and reused
    /// afterwards. Row keys are list indices and par1 holds the item TID, so handlers recover the
    /// TID from a_KeyValue.
    /// </summary>
    private NGUIGridBuilder m_GridBuilderLT = null;
    /// <summary>
    /// Right-grid builder, captured the same way; its par1 holds owned item UIDs that match the
    /// selected recipe's main material.
    /// </summary>
    private NGUIGridBuilder m_GridBuilderRT = null;

    /// <summary>
    /// TID of the recipe picked in the left grid, or 0 when none. Most centre handlers show
    /// nothing, or a placeholder, while it is 0.
    /// </summary>
    private long m_SelectFabTID = 0;
    /// <summary>
    /// UID of the owned main-material item picked in the right grid, or 0 when none.
    /// OnResetGridRTFG zeroes it on every left-grid click, so it only ever belongs to the current
    /// recipe.
    /// </summary>
    private long m_SelectMatUID = 0;


    /// <summary>
    /// Runs the base class's Release when the screen's GameObject is destroyed.
    /// </summary>
    protected override void OnDestroy()
    {
        Release();
    }

    /// <summary>
    /// Maps each control name to the handler that fills it. A handler reports through a_ResultType
    /// whether its return value is a sprite name (ImageName), label text (StringName), or nothing
    /// because it changed the GameObject directly (None).
    /// </summary>
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g39_1_1_2_1_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_1_2_1_1_Icon));
        SpecialControlHandler.Add("g39_1_1_2_1_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_1_2_1_2_Label));
        SpecialControlHandler.Add("g39_1_1_2_2_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_1_2_2_1_Icon));
        SpecialControlHandler.Add("g39_1_1_2_2_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_1_2_2_2_Label));
        SpecialControlHandler.Add("g39_1_1_2_3_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_1_2_3_1_Icon));
        SpecialControlHandler.Add("g39_1_1_2_3_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_1_2_3_2_Label));
        SpecialControlHandler.Add("g39_1_1_6_Title", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_1_6_Title));
        // The message button's control is routed to Onxxx_OnRegisterAlarm, a handler inherited
        // from the base controller.
        SpecialControlHandler.Add("g39_1_1_5_MessageBtn", new UIManager2.ProcessSpecialControlFn(Onxxx_OnRegisterAlarm));

        SpecialControlHandler.Add("g39_1_2_1_1_1_1_1_3_1_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_2_1_1_1_1_1_3_1_BG));
        SpecialControlHandler.Add("g39_1_2_1_1_1_1_1_3_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_2_1_1_1_1_1_3_2_Icon));
        SpecialControlHandler.Add("g39_1_2_1_1_1_1_1_5_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_2_1_1_1_1_1_5_Grade));
        SpecialControlHandler.Add("g39_1_2_1_2_Title", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_2_1_2_Title));

        SpecialControlHandler.Add("g39_1_2_2_1_1_1_1_3_1_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_2_2_1_1_1_1_3_1_BG));
        SpecialControlHandler.Add("g39_1_2_2_1_1_1_1_3_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_2_2_1_1_1_1_3_2_Icon));
        SpecialControlHandler.Add("g39_1_2_2_1_1_1_1_5_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_2_2_1_1_1_1_5_Grade));
        SpecialControlHandler.Add("g39_1_2_2_1_1_1_1_6_Equip", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_2_2_1_1_1_1_6_Equip));
        SpecialControlHandler.Add("g39_1_2_2_1_1_1_1_7_Enchant", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_2_2_1_1_1_1_7_Enchant));
        SpecialControlHandler.Add("g39_1_2_2_2_Title", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_2_2_2_Title));

        SpecialControlHandler.Add("g39_1_2_3_1_Info", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_2_3_1_Info));
        SpecialControlHandler.Add("g39_1_2_3_1_1_0_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_2_3_1_1_0_BG));
        SpecialControlHandler.Add("g39_1_2_3_1_1_1_Rarity", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_2_3_1_1_1_Rarity));
        SpecialControlHandler.Add("g39_1_2_3_1_1_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_2_3_1_1_2_Icon));
        SpecialControlHandler.Add("g39_1_2_3_1_2_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_2_3_1_2_1_Name));
        SpecialControlHandler.Add("g39_1_2_3_1_3_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_2_3_1_3_1_Name));
        SpecialControlHandler.Add("g39_1_2_3_1_4_1_Desc", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_2_3_1_4_1_Desc));

        SpecialControlHandler.Add("g39_1_2_3_2_1_RarityBG", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_2_3_2_1_RarityBG));
        SpecialControlHandler.Add("g39_1_2_3_2_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_2_3_2_2_Icon));
        SpecialControlHandler.Add("g39_1_2_3_2_3_Enchant", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_2_3_2_3_Enchant));
        SpecialControlHandler.Add("g39_1_2_3_2_4_MaskIcon", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_2_3_2_4_MaskIcon));

        SpecialControlHandler.Add("g39_1_2_3_3_Material", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_2_3_3_Material));
        SpecialControlHandler.Add("g39_1_2_3_3_1_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_2_3_3_1_1_Name));
        SpecialControlHandler.Add("g39_1_2_3_3_2_1_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_2_3_3_2_1_1_Icon));
        SpecialControlHandler.Add("g39_1_2_3_3_2_2_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_2_3_3_2_2_1_Icon));
        SpecialControlHandler.Add("g39_1_2_3_3_2_3_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_2_3_3_2_3_1_Icon));
        SpecialControlHandler.Add("g39_1_2_3_3_2_4_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_2_3_3_2_4_1_Icon));
        SpecialControlHandler.Add("g39_1_2_3_3_2_1_2_Amount", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_2_3_3_2_1_2_Amount));
        SpecialControlHandler.Add("g39_1_2_3_3_2_2_2_Amount", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_2_3_3_2_2_2_Amount));
        SpecialControlHandler.Add("g39_1_2_3_3_2_3_2_Amount", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_2_3_3_2_3_2_Amount));
        SpecialControlHandler.Add("g39_1_2_3_3_2_4_2_Amount", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_2_3_3_2_4_2_Amount));
        SpecialControlHandler.Add("g39_1_2_3_3_3_FabBtn", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_2_3_3_3_FabBtn));
        SpecialControlHandler.Add("g39_1_2_3_3_3_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_2_3_3_3_1_Name));

        SpecialControlHandler.Add("g39_1_2_3_4_Desc", new UIManager2.ProcessSpecialControlFn(Onxxx_g39_1_2_3_4_Desc));


        // Button and toggle wiring comes after the control handlers. The button wiring is in
        // InitButtonHandler and the toggle wiring in InitToggleHandler.
        InitButtonHandler();
        InitToggleHandler();
    }

    /// <summary>
    /// Only forwards to the base class; this screen adds no message handling of its own.
    /// </summary>
    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }

    /// <summary>
    /// Called for each grid when it is built or refreshed. The base class runs first, then the
    /// GameObject name decides which of the two grids is filled.
    /// </summary>
    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        // Left grid: lists every craftable item, ordered by SortItemList.
        if (a_GO.name.Equals("g39_1_2_1_1_1_Grid"))
        {
            if (a_GridBuilder != null)
            {
                // The builder is stored only once. Later refreshes reuse the stored reference even
                // if a different builder instance is passed in.
                if (m_GridBuilderLT == null)
                {
                    m_GridBuilderLT = a_GridBuilder;
                }

                // Resets the builder's data before the rows are added again, so a repeated refresh
                // does not append to the old rows.
                m_GridBuilderLT.InitDataWithoutDelete(this);

                List<long> itemTIDList = TSingleton<CSDicDataManager>.Instance.GetAllFabricationItem();

                // The list order becomes the row order, because the row index doubles as the data
                // key below.
                itemTIDList = SortItemList(itemTIDList);

                for (int i = 0; i < itemTIDList.Count; i++)
                {
                    LanvoTra.SortingData2 data = new LanvoTra.SortingData2();
                    // KeyValue is the row index. The click handlers and the Onxxx handlers pass it
                    // back through GetKeyValue or a_KeyValue and cast it to int to look up par1.
                    // For example, row 2 stores the third TID of the sorted list.
                    data.KeyValue = i;
                    data.par1 = itemTIDList[i];
                    m_GridBuilderLT.AddData(i, data);
                }

                // Builds the row objects from the data added above; the row handlers then read
                // their TID or UID back by key.
                m_GridBuilderLT.AddMakeTable(this, false);
            }

        }
        else if (a_GO.name.Equals("g39_1_2_2_1_1_Grid"))
        {
            if (a_GridBuilder != null)
            {
                if (m_GridBuilderRT == null)
                {
                    m_GridBuilderRT = a_GridBuilder;
                }

                m_GridBuilderRT.InitDataWithoutDelete(this);

                // Right grid: owned items that qualify as the main material for m_SelectFabTID.
                // While no recipe is selected this list is empty, so the grid gets no rows.
                List<long> materialUIDList = GetMaterialItemUIDList(m_SelectFabTID);

                for (int i = 0; i < materialUIDList.Count; i++)
                {
                    LanvoTra.SortingData2 data = new LanvoTra.SortingData2();
                    data.KeyValue = i;
                    data.par1 = materialUIDList[i];
                    m_GridBuilderRT.AddData(i, data);
                }

                m_GridBuilderRT.AddMakeTable(this, false);
            }
        }
    }

    /// <summary>
    /// Wires the header buttons and the row backgrounds. The three money "plus" buttons share
    /// OnClickMoneyPlus and differ only in the integer argument passed with it.
    /// </summary>
    protected void InitButtonHandler()
    {
        EventButtonAdder("g39_1_1_1_BackBtn", "OnClick_g39_1_1_1_BackBtn");
        EventButtonAdder("g39_1_1_2_1_3_Btn", "OnClickMoneyPlus", 100);
        EventButtonAdder("g39_1_1_2_2_3_Btn", "OnClickMoneyPlus", 20);
        EventButtonAdder("g39_1_1_2_3_3_Btn", "OnClickMoneyPlus", 40);
        EventButtonAdder("g39_1_1_3_ChatBtn", "OnClickChatting");
        EventButtonAdder("g39_1_1_4_OptionBtn", "OnClickOption");
        EventButtonAdder("g39_1_1_5_MessageBtn", "OnClickMail");

        // The row-background buttons pass the clicked GameObject, so the handler can read that
        // row's UIContents key.
        EventButtonAdder_ParamGameObject("g39_1_2_1_1_1_1_1_BG", "OnClick_g39_1_2_1_1_1_1_1_BG");
        EventButtonAdder_ParamGameObject("g39_1_2_2_1_1_1_1_BG", "OnClick_g39_1_2_2_1_1_1_1_BG");
        EventButtonAdder("g39_1_2_3_3_3_FabBtn", "OnClick_g39_1_2_3_3_3_FabBtn");
    }

    protected void InitToggleHandler()
    {
        // A single toggle opens the companion g39_2 view for the selected recipe; see
        // OnChange_g39_1_2_3_1_4_2_Toggle.
        EventToggleAdder("g39_1_2_3_1_4_2_Toggle", "OnChange_g39_1_2_3_1_4_2_Toggle", 0, null);
    }

    //
    // ──────────────────────────────────────────────────────────────────────────────────────── :::::: ─────
    //   :::::: 버튼 핸들러 ::::::
    // ──────────────────────────────────────────────────────────────────────────────────────────
    //

    //뒤로 가기
    private void OnClick_g39_1_1_1_BackBtn()
    {
        // Closes this screen by asking UIPrefabManager to delete the UI that has this GameObject's
        // name.
        TSingleton<UIPrefabManager>.Instance.UIDelete(this.gameObject.name);
    }

    /// <summary>
    /// Left-row click: the row key gives a TID through the left builder's par1. A TID of 0 or less
    /// is ignored.
    /// </summary>
    private void OnClick_g39_1_2_1_1_1_1_1_BG(GameObject a_GO)
    {
        UIContents contents = a_GO.GetComponent<UIContents>();

        if (contents != null)
        {
            long key = contents.GetKeyValue();

            long tid = m_GridBuilderLT.GetSortData_Par1((int)key);

            if (tid > 0)
            {
                // The material choice is cleared first, because a material picked for the old
                // recipe must not carry over to the new one.
                OnResetGridRTFG();
                // Moves the highlight and, if the TID changed, stores it, rebuilds the right grid
                // and refreshes the centre panel.
                OnUpdateGridLeftFG(tid);
            }
        }
    }

    /// <summary>
    /// Right-row click: the row key gives an owned item UID. Only a positive UID changes the
    /// selection.
    /// </summary>
    private void OnClick_g39_1_2_2_1_1_1_1_BG(GameObject a_GO)
    {
        UIContents contents = a_GO.GetComponent<UIContents>();

        if (contents != null)
        {
            long key = contents.GetKeyValue();

            long uid = m_GridBuilderRT.GetSortData_Par1((int)key);

            if (uid > 0)
            {
                OnUpdateGridRightFG(uid);
            }
        }
    }

    /// <summary>
    /// Craft button. It rechecks the cost conditions at click time, not only when the button state
    /// was drawn, and then picks a request by equip state.
    /// </summary>
    private void OnClick_g39_1_2_3_3_3_FabBtn()
    {
        if (IsConditionFabrication())
        {
            //챔피언 장착 확인
            long championUID = CSPlayer.Instance.GetPlayerNation().GetEquipItemIDToChampion(m_SelectMatUID);

            // When the chosen material is equipped on a champion, the request also carries that
            // champion's UID. Otherwise the request carries only the recipe TID and the material
            // UID; both requests end with a 0 argument.
            if (championUID > 0)
            {
                //고용중인 챔피언
                TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_MNF_ITEMINCMD_BIN_4(championUID, m_SelectFabTID, m_SelectMatUID, 0);
            }
            else
            {
                //주재료가 장착되어 있지 않음
                TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_MNF_ITEM_BIN_3(m_SelectFabTID, m_SelectMatUID, 0);
            }
        }
    }

    //
    // ─────────────────────────────────────────────────────────────────────── :::::: ─────
    //   :::::: 토글 핸들러 ::::::
    // ─────────────────────────────────────────────────────────────────────────
    //

    private void OnChange_g39_1_2_3_1_4_2_Toggle(int a_Param, GameObject a_GO)
    {
        // Reacts only when the toggle turns on. Turning it off opens and closes nothing here.
        if (a_GO != null)
        {
            UIToggle toggle = a_GO.GetComponent<UIToggle>();

            if (toggle != null && toggle.value)
            {
                if (m_SelectFabTID > 0)
                {
                    // Opens g39_2 with the selected recipe TID and then refreshes its grid, so the
                    // grid is built after the view has the TID. Nothing happens while no recipe is
                    // selected.
                    TSingleton<UIPrefabManager>.Instance.UIValOpen("g39_2", 0, m_SelectFabTID);
                    TSingleton<UIPrefabManager>.Instance.UpdateGrid("g39_2", "g39_2_1_2_1_1_Grid", 0);
                }
            }
        }
    }


    //
    // ──────────────────────────────────────────────────────────── :::::: ─────
    //   :::::: 헤더 ::::::
    // ────────────────────────────────────────────────────────────
    //

    private string Onxxx_g39_1_1_2_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        return TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(LanvoTra.MoneyType.FRONT_GOLD);
    }

    /// <summary>
    /// Gold label. A negative amount from GetMyGold gives an empty label; otherwise the value is
    /// formatted with group separators, e.g. 1234567 becomes "1,234,567" under a culture that uses
    /// commas.
    /// </summary>
    private string Onxxx_g39_1_1_2_1_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string cap = string.Empty;

        long golds = CSPlayer.Instance.GetMyGold();

        if (golds >= 0)
        {
            cap = string.Format("{0:N0}", golds);
        }

        return cap;
    }

    private string Onxxx_g39_1_1_2_2_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        return TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(LanvoTra.MoneyType.FRONT_SILVER);
    }

    /// <summary>
    /// Silver label, built the same way as the gold label; a negative value gives an empty string.
    /// </summary>
    private string Onxxx_g39_1_1_2_2_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string cap = string.Empty;

        long silvers = CSPlayer.Instance.GetMySilver();

        if (silvers >= 0)
        {
            cap = string.Format("{0:N0}", silvers);
        }

        return cap;
    }

    private string Onxxx_g39_1_1_2_3_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        return TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(LanvoTra.MoneyType.FRONT_CRYSTAL);
    }

    /// <summary>
    /// This header slot takes its text directly from CSPlayer.GetString_AllOrder; no numeric
    /// formatting happens here.
    /// </summary>
    private string Onxxx_g39_1_1_2_3_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSPlayer.Instance.GetString_AllOrder();
    }

    private string Onxxx_g39_1_1_6_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG39_1__1");
    }


    //
    // ──────────────────────────────────────────────────────── :::::: ─────
    //   :::::: 그리드 좌측 메뉴 ::::::
    // ────────────────────────────────────────────────────────
    //
    private string Onxxx_g39_1_2_1_1_1_1_1_3_1_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // Left-row background sprite: resolved from the row's TID. It stays empty when the builder
        // is missing or the key maps to no positive TID.
        a_ResultType = ScriptNameType.ImageName;

        string cap = string.Empty;

        if (m_GridBuilderLT != null)
        {
            long tid = m_GridBuilderLT.GetSortData_Par1((int)a_KeyValue);

            if (tid > 0)
            {
                cap = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(tid);
            }
        }

        return cap;
    }

    /// <summary>
    /// Left-row icon: the same lookup as the background, but returns the item icon for the TID.
    /// </summary>
    private string Onxxx_g39_1_2_1_1_1_1_1_3_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string cap = string.Empty;

        if (m_GridBuilderLT != null)
        {
            long tid = m_GridBuilderLT.GetSortData_Par1((int)a_KeyValue);

            if (tid > 0)
            {
                cap = CSItemBasicInfo.Instance.GetItemIconName_TID(tid);
            }
        }

        return cap;
    }

    /// <summary>
    /// Draws the grade stars for a left-grid row directly on the child sprites and returns no name
    /// (ResultType None).
    /// </summary>
    private string Onxxx_g39_1_2_1_1_1_1_1_5_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        
        // Inactive rows are skipped entirely, leaving their sprites as they were.
        if (a_GO.activeInHierarchy)
        {
            // Inactive children are included (true), so every star slot, hidden or shown, is in
            // the array before the reset below.
            UISprite[] sprites = a_GO.GetComponentsInChildren<UISprite>(true);

            if (sprites != null)
            {
                for (int i = 0; i < sprites.Length; i++)
                {
                    // Every slot is hidden first, so an earlier, higher grade on a reused row does
                    // not leave extra stars visible.
                    sprites[i].gameObject.SetActive(false);
                }

                if (m_GridBuilderLT != null)
                {
                    long tid = m_GridBuilderLT.GetSortData_Par1((int)a_KeyValue);

                    if (tid > 0)
                    {
                        UIGrid grid = a_GO.GetComponent<UIGrid>();

                        if (grid != null)
                        {
                            long rarity = CSItemBasicInfo.Instance.GetItemRarity_TID(tid);
                            long curGrade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(tid);
                            long star = 0L; //희귀도 60일 때만 별 스프라이트를 씌운다

                            // A rarity of 60 sets star to the full grade. For any other rarity
                            // star stays 0.
                            if (rarity == 60)
                            {
                                star = curGrade;
                            }

                            // Shows one sprite per grade level, starting from the first slot.
                            // Example: grade 3 at rarity 60 shows slots 0 to 2, all with
                            // DEF_NAME_UI_1309. Grade 3 at any other rarity shows the same three
                            // slots, all with DEF_NAME_UI_1308.
                            for (int probe = 0; probe < curGrade; probe++)
                            {
                                sprites[probe].gameObject.SetActive(true);

                                if (star > probe)
                                {
                                    TSingleton<CSUtilManager>.Instance.SetUISprite(sprites[probe].gameObject, CSReadOnly.DEF_NAME_UI_1309);
                                }
                                else
                                {
                                    TSingleton<CSUtilManager>.Instance.SetUISprite(sprites[probe].gameObject, CSReadOnly.DEF_NAME_UI_1308);
                                }
                            }

                            // Asks the UIGrid to lay out its children again now that the number of
                            // active star sprites has changed.
                            grid.repositionNow = true;
                        }
                    }
                }
            }
        }

        return string.Empty;
    }

    private string Onxxx_g39_1_2_1_2_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG39_1__5");
    }


    //
    // ──────────────────────────────────────────────────────── :::::: ─────
    //   :::::: 그리드 우측 상단 메뉴 ::::::
    // ────────────────────────────────────────────────────────
    //
    private string Onxxx_g39_1_2_2_1_1_1_1_3_1_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // Right-row background, looked up by the owned item's UID rather than by TID.
        a_ResultType = ScriptNameType.ImageName;

        string cap = string.Empty;

        if (m_GridBuilderRT != null)
        {
            long uid = m_GridBuilderRT.GetSortData_Par1((int)a_KeyValue);

            if (uid > 0)
            {
                cap = CSItemBasicInfo.Instance.GetItemGradeBGNameUID(uid);
            }
        }

        return cap;
    }

    /// <summary>
    /// Right-row icon, resolved from the UID.
    /// </summary>
    private string Onxxx_g39_1_2_2_1_1_1_1_3_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string cap = string.Empty;

        if (m_GridBuilderRT != null)
        {
            long uid = m_GridBuilderRT.GetSortData_Par1((int)a_KeyValue);

            if (uid > 0)
            {
                cap = CSItemBasicInfo.Instance.GetItemIconName(uid);
            }
        }

        return cap;
    }


    /// <summary>
    /// Returns the owned item's name by UID, or an empty string when there is no positive UID for
    /// the row.
    /// </summary>
    private string Onxxx_g39_1_2_2_1_1_1_1_4_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string cap = string.Empty;

        if (m_GridBuilderRT != null)
        {
            long uid = m_GridBuilderRT.GetSortData_Par1((int)a_KeyValue);

            if (uid > 0)
            {
                cap = CSItemBasicInfo.Instance.GetItemName(uid);
            }
        }

        return cap;
    }

    /// <summary>
    /// Right-row stars work like the left grid's, but the count of DEF_NAME_UI_1309 sprites comes
    /// from the item's awakening value, not from rarity.
    /// </summary>
    private string Onxxx_g39_1_2_2_1_1_1_1_5_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        if (a_GO.activeInHierarchy)
        {
            UISprite[] sprites = a_GO.GetComponentsInChildren<UISprite>(true);

            if (sprites != null)
            {
                for (int i = 0; i < sprites.Length; i++)
                {
                    sprites[i].gameObject.SetActive(false);
                }

                if (m_GridBuilderRT != null)
                {
                    long uid = m_GridBuilderRT.GetSortData_Par1((int)a_KeyValue);

                    if (uid > 0)
                    {
                        UIGrid grid = a_GO.GetComponent<UIGrid>();

                        if (grid != null)
                        {
                            long curGrade = CSItemBasicInfo.Instance.GetItemCurrGrade(uid);
                            long awakening = CSItemBasicInfo.Instance.GetItemAwakening(uid);

                            // Example: grade 5 with awakening 2 shows slots 0 to 4. Slots 0 and 1
                            // get DEF_NAME_UI_1309 because awakening > probe; slots 2 to 4 get
                            // DEF_NAME_UI_1308.
                            for (int probe = 0; probe < curGrade; probe++)
                            {
                                sprites[probe].gameObject.SetActive(true);

                                if (awakening > probe)
                                {
                                    TSingleton<CSUtilManager>.Instance.SetUISprite(sprites[probe].gameObject, CSReadOnly.DEF_NAME_UI_1309);
                                }
                                else
                                {
                                    TSingleton<CSUtilManager>.Instance.SetUISprite(sprites[probe].gameObject, CSReadOnly.DEF_NAME_UI_1308);
                                }
                            }

                            grid.repositionNow = true;
                        }
                    }
                }
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Shows the name of the champion that has this item equipped; it stays empty when the item is
    /// not equipped (champion UID 0 or less).
    /// </summary>
    private string Onxxx_g39_1_2_2_1_1_1_1_6_Equip(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string cap = string.Empty;

        if (m_GridBuilderRT != null)
        {
            long uid = m_GridBuilderRT.GetSortData_Par1((int)a_KeyValue);

            if (uid > 0)
            {
                long championUID = CSPlayer.Instance.GetPlayerNation().GetEquipItemIDToChampion(uid);

                if (championUID > 0)
                {
                    cap = CSCMDBasicInfo.Instance.GetCMDName(championUID);
                }
            }
        }

        return cap;
    }

    /// <summary>
    /// Enchant label: "+N" for a level above 0, e.g. level 7 gives "+7"; level 0 gives an empty
    /// label.
    /// </summary>
    private string Onxxx_g39_1_2_2_1_1_1_1_7_Enchant(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string cap = string.Empty;

        if (m_GridBuilderRT != null)
        {
            long uid = m_GridBuilderRT.GetSortData_Par1((int)a_KeyValue);

            if (uid > 0)
            {
                long enchant = CSItemBasicInfo.Instance.GetItemCurEnchantLV(uid);

                if (enchant > 0)
                {
                    cap = "+" + enchant.ToString();
                }
            }
        }

        return cap;
    }

    private string Onxxx_g39_1_2_2_2_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG39_1__6");
    }

    //
    // ───────────────────────────────────────────────────────── :::::: ─────
    //   :::::: 중앙 메뉴 ::::::
    //
    //
    // 아이템 정보
    // ─────
    //
    private string Onxxx_g39_1_2_3_1_Info(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // Shows the item-info block at full alpha only while a recipe is selected and hides it at
        // alpha 0 otherwise. The widget stays in the hierarchy either way.
        a_ResultType = ScriptNameType.None;

        if (m_SelectFabTID > 0)
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 1);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0);
        }
        
        return string.Empty;
    }

    private string Onxxx_g39_1_2_3_1_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        // Removes the press event added by the previous refresh before adding one for the current
        // selection, so the tooltip follows the selected recipe.
        TSingleton<CSTooltipManager>.Instance.OnDelEvent(a_GO);

        if (m_SelectFabTID > 0)
        {
            // A press calls OnPressSelectUI on this object with the recipe TID.
            TSingleton<CSTooltipManager>.Instance.OnAddEvent(m_SelectFabTID, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
        }

        return string.Empty;
    }

    /// <summary>
    /// Centre rarity background for the selected recipe TID; empty while nothing is selected.
    /// </summary>
    private string Onxxx_g39_1_2_3_1_1_1_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string cap = string.Empty;

        if (m_SelectFabTID > 0)
        { 
            cap = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(m_SelectFabTID);
        }

        return cap;
    }
    
    private string Onxxx_g39_1_2_3_1_1_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string cap = string.Empty;

        if (m_SelectFabTID > 0)
        {
            cap = CSItemBasicInfo.Instance.GetItemIconName_TID(m_SelectFabTID);
        }

        return cap;
    }

    private string Onxxx_g39_1_2_3_1_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string cap = string.Empty;

        if (m_SelectFabTID > 0)
        {
            cap = CSItemBasicInfo.Instance.GetItemName_TID(m_SelectFabTID);
        }

        return cap;
    }

    /// <summary>
    /// Builds "name : value" for the recipe's base ability. The value text comes from the group
    /// output of the value lookup at index 0, and the line is empty when the ability name is null
    /// or empty.
    /// </summary>
    private string Onxxx_g39_1_2_3_1_3_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string cap = string.Empty;

        if (m_SelectFabTID > 0)
        {
            string abilityName;
            string abilityData;
            CSItemBasicInfo.Instance.GetItemBaseAbilityNameByTID(m_SelectFabTID, out abilityName, out abilityData);

            string abilityGroup;
            string abilityValue;
            CSItemBasicInfo.Instance.GetItemBaseAbilityValueByTID(m_SelectFabTID, 0, out abilityGroup, out abilityValue);

            if (string.IsNullOrEmpty(abilityName) == false)
            {
                cap = abilityName + " : " + abilityGroup;
            }
        }

        return cap;
    }

    /// <summary>
    /// The recipe description is a fixed localized string, shown only while a recipe is selected.
    /// </summary>
    private string Onxxx_g39_1_2_3_1_4_1_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string cap = string.Empty;

        if (m_SelectFabTID > 0)
        {
            cap = CSUtils.GetLocalString("CSG39_1__2");
        }

        return cap;
    }


    //
    // 주재료
    // ─────
    //
    private string Onxxx_g39_1_2_3_2_1_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string cap = string.Empty;

        if (m_SelectMatUID > 0)
        {
            cap = CSItemBasicInfo.Instance.GetItemGradeBGNameUID(m_SelectMatUID);
        }

        return cap;
    }

    private string Onxxx_g39_1_2_3_2_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        // The tooltip event from the last refresh is dropped first, so a press never opens details
        // for a material that is no longer chosen.
        TSingleton<CSTooltipManager>.Instance.OnDelEvent(a_GO);

        string cap = string.Empty;

        if (m_SelectMatUID > 0)
        {
            // A press calls OnPressSelectUI_UID, which opens details by item UID rather than by
            // TID.
            TSingleton<CSTooltipManager>.Instance.OnAddEvent(m_SelectMatUID, a_GO, "OnPressSelectUI_UID", CSEnum.INPUT.EVENT_TYPE.PRESS, this);

            cap = CSItemBasicInfo.Instance.GetItemIconName(m_SelectMatUID);
        }
        else
        {
            // With no material chosen, the slot's BoxCollider is destroyed, so the empty slot no
            // longer takes presses. Unity destroys the component at the end of the frame, not
            // immediately.
            BoxCollider collider = a_GO.GetComponent<BoxCollider>();

            if (collider != null)
            {
                GameObject.Destroy(collider);
            }
        }

        return cap;
    }

    private string Onxxx_g39_1_2_3_2_3_Enchant(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string cap = string.Empty;

        if (m_SelectMatUID > 0)
        {
            long enchant = CSItemBasicInfo.Instance.GetItemCurEnchantLV(m_SelectMatUID);

            if (enchant > 0)
            {
                cap = "+" + enchant.ToString();
            }
        }

        return cap;
    }




    /// <summary>
    /// Shows the icon of the main-material TID that the recipe requires (the ITEM_MNF_REQ_MATRL
    /// column), independent of which owned item, if any, is chosen. Pressing it shows details by
    /// TID.
    /// </summary>
    private string Onxxx_g39_1_2_3_2_4_MaskIcon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        TSingleton<CSTooltipManager>.Instance.OnDelEvent(a_GO);

        string cap = string.Empty;

        if (m_SelectFabTID > 0)
        {
            long matTID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_MATRL", m_SelectFabTID);

            if (matTID > 0)
            {
                TSingleton<CSTooltipManager>.Instance.OnAddEvent(matTID, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                cap = CSItemBasicInfo.Instance.GetItemIconName_TID(matTID);
            }
        }

        return cap;
    }

    //
    // 부재료
    // ─────
    private string Onxxx_g39_1_2_3_3_Material(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // Shows or hides the sub-material block with alpha, following whether a recipe is
        // selected, in the same way as the item-info block.
        a_ResultType = ScriptNameType.None;

        if (m_SelectFabTID > 0)
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 1);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0);
        }

        return string.Empty;
    }

    private string Onxxx_g39_1_2_3_3_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG39_1__3");
    }

    /// <summary>
    /// The four cost slots share Onxxx_g39_1_2_3_3_2_Group_Icon and pass their index, 0 to 3, in
    /// place of a_KeyName's position.
    /// </summary>
    private string Onxxx_g39_1_2_3_3_2_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g39_1_2_3_3_2_Group_Icon(a_GO, 0, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g39_1_2_3_3_2_2_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g39_1_2_3_3_2_Group_Icon(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g39_1_2_3_3_2_3_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g39_1_2_3_3_2_Group_Icon(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g39_1_2_3_3_2_4_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g39_1_2_3_3_2_Group_Icon(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    /// <summary>
    /// Index 0 is the silver cost. Indices 1 to 3 read the item TID from the recipe's
    /// ITEM_MNF_REQ_ITEM_n column.
    /// </summary>
    private string Onxxx_g39_1_2_3_3_2_Group_Icon(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        // DEF_NAME_UI_1279 is the fallback image, kept when no recipe is selected or a slot's
        // column holds no positive TID.
        string cap = CSReadOnly.DEF_NAME_UI_1279;

        if (m_SelectFabTID > 0)
        {
            if (a_Index == 0)
            {
                cap = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(LanvoTra.MoneyType.FRONT_SILVER);
            }
            else
            {
                // Example: index 2 reads column "ITEM_MNF_REQ_ITEM_2" of the "Item" table in the
                // row for m_SelectFabTID.
                string data = string.Format("ITEM_MNF_REQ_ITEM_{0}", a_Index);
                long tid = CSVDataParser.Instance.GetCSVIntData("Item", data, m_SelectFabTID);

                if (tid > 0)
                {
                    cap = CSItemBasicInfo.Instance.GetItemIconName_TID(tid);
                }
            }
        }

        return cap;
    }

    /// <summary>
    /// The amount slots use the same index mapping as the icon slots, so each amount matches the
    /// icon beside it.
    /// </summary>
    private string Onxxx_g39_1_2_3_3_2_1_2_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g39_1_2_3_3_2_Group_Amount(a_GO, 0, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g39_1_2_3_3_2_2_2_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g39_1_2_3_3_2_Group_Amount(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g39_1_2_3_3_2_3_2_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g39_1_2_3_3_2_Group_Amount(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g39_1_2_3_3_2_4_2_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g39_1_2_3_3_2_Group_Amount(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    /// <summary>
    /// Builds a colored amount string. The text is wrapped in the default color when the player has
    /// enough of that cost and in red when not, and always closed with LBL_COLOR_HEX_QUIT.
    /// </summary>
    private string Onxxx_g39_1_2_3_3_2_Group_Amount(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        StringBuilder builder = new StringBuilder();

        if (m_SelectFabTID > 0)
        {
            long need = 0;

            // Index 0 needs ITEM_MNF_REQ_SILVER. Indices 1 to 3 need ITEM_MNF_REQ_ITEM_COUNT_n.
            if (a_Index == 0)
            {
                need = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_SILVER", m_SelectFabTID);
            }
            else
            {
                string data = string.Format("ITEM_MNF_REQ_ITEM_COUNT_{0}", a_Index);
                need = CSVDataParser.Instance.GetCSVIntData("Item", data, m_SelectFabTID);
            }
            // A cost of 0 or less produces no text at all, so an unused slot shows an empty label
            // instead of "0".
            if (need > 0)
            {
                // Calls the same per-slot check that IsConditionFabrication uses through
                // IsConditionEnoughMaterials, so a red amount matches a disabled craft button.
                if (IsConditionEnoughMaterial(m_SelectFabTID, a_Index))
                {
                    builder.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
                }
                else
                {
                    builder.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
                }

                // Silver shows only the required amount. Item slots show "have/need", with have
                // taken from the player's held count of that TID.
                if (a_Index == 0)
                {
                    builder.Append(string.Format("{0:N0}", need));
                }
                else
                {
                    string data = string.Format("ITEM_MNF_REQ_ITEM_{0}", a_Index);
                    long tid = CSVDataParser.Instance.GetCSVIntData("Item", data, m_SelectFabTID);

                    long have = CSItemBasicInfo.Instance.GetItemAmountTID(tid);

                    string cap = string.Format("{0:N0}/{1:N0}", have, need);

                    // Texts longer than seven characters wrap after the slash. Example: have 12,
                    // need 5 gives "12/5" (4 characters, one line). Have 1,234 and need 500 give
                    // "1,234/500" (9 characters), which becomes "1,234/" and then "500" on the
                    // next line.
                    if (cap.Length > 7)
                    {
                        cap = string.Format("{0:N0}/\n{1:N0}", have, need);
                    }

                    builder.Append(cap);
                }
                
                builder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
            }
        }

        return builder.ToString();
    }


    /// <summary>
    /// Sets the craft button's sprite and enabled state with the same test the click handler uses.
    /// DEF_NAME_UI_1588 goes with enabled and DEF_NAME_UI_1596 with disabled.
    /// </summary>
    private string Onxxx_g39_1_2_3_3_3_FabBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        // This check logs an error each time it fails, so every refresh without a valid selection
        // writes to the log.
        if (IsConditionFabrication())
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, CSReadOnly.DEF_NAME_UI_1588, true);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, CSReadOnly.DEF_NAME_UI_1596, false);
        }

        return string.Empty;
    }

    private string Onxxx_g39_1_2_3_3_3_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG39_1__4");
    }

    //
    // 제작 설명
    // 아이템 정보에 제작 물품 선택 안할시 설명 텍스트 보이기
    // ─────
    //
    private string Onxxx_g39_1_2_3_4_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string cap = string.Empty;

        if (m_SelectFabTID <= 0)
        {
            cap = CSUtils.GetLocalString("CSG39_1__7");
        }

        return cap;
    }



    //
    // ─────────────────────────────────────────────────────── :::::: ─────
    //   :::::: 유틸 함수들 ::::::
    // ─────────────────────────────────────────────────────────
    //

    //희귀도 순 정렬
    private List<long> SortItemList(List<long> a_List)
    {
        CSSortingController controller = new CSSortingController();

        //정렬
        if (a_List != null)
        {
            List<long> list = a_List;

            if (list.Count > 0)
            {
                List<object> type = new List<object>();

                for (int i = 0; i < list.Count; i++)
                {
                    long tid = list[i];

                    // TIDs equal to 0 are skipped, so the result can be shorter than the input.
                    if (tid != 0)
                    {
                        // The same key list is cleared and refilled for each item before
                        // AddSortingData is called.
                        type.Clear();

                        long rarity = CSItemBasicInfo.Instance.GetItemRarity_TID(tid);

                        // Negating turns larger rarities into smaller keys. For example, rarity 60
                        // becomes -60 and rarity 30 becomes -30.
                        type.Add(-(rarity));
                        type.Add(tid);

                        //소팅 리스트에 추가
                        controller.AddSortingData<CSSortingData>(type);
                    }
                }

                // Sorting runs only when the input list had entries. Otherwise the controller is
                // read back without data being added.
                controller.OnSortingData(true, true);
            }
        }

        List<long> ret = new List<long>();

        List<ISorting> sortList = controller.GetSortingDataList();

        for (int i = 0; i < sortList.Count; i++)
        {
            ISorting list = sortList[i];

            List<object> data = list.GetData();

            // The result is element 0 of each sorted entry's data, cast back to long, in the
            // controller's sorted order.
            ret.Add((long)data[0]);
        }

        return ret;
    }

    /// <summary>
    /// Returns the UIDs of owned items that match the recipe's required main-material TID and have
    /// at least the required enchant level. A TID of 0 or less, or a recipe with no main material,
    /// gives an empty list.
    /// </summary>
    private List<long> GetMaterialItemUIDList(long a_ItemTID)
    {
        List<long> ret = new List<long>();

        if (a_ItemTID > 0)
        {
            long needTID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_MATRL", a_ItemTID);
            // Minimum enchant level for the material, read from ITEM_MNF_REQ_IMPROVE_LV of the
            // same recipe row.
            long needEnchant = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_IMPROVE_LV", a_ItemTID);

            if (needTID > 0)
            {
                List<long> sameItemUIDList = CSPlayer.Instance.GetPlayerNation().GetSameItemUIDList(needTID);

                for (int i = 0; i < sameItemUIDList.Count; i++)
                {
                    long curEnchant = CSItemBasicInfo.Instance.GetItemCurEnchantLV(sameItemUIDList[i]);

                    // Example: if the required level is 3 and the owned copies have levels 2, 3
                    // and 5, only the last two are kept. With a required level of 0, every copy
                    // with a level of 0 or more qualifies.
                    if (curEnchant >= needEnchant)
                    {
                        ret.Add(sameItemUIDList[i]);
                    }
                }
            }
        }

        return ret;
    }

    /// <summary>
    /// Clears the recipe selection and hides the highlight on every left-grid row that currently
    /// exists. Rows are found through the builder's key list.
    /// </summary>
    private void OnResetGridLTFG()
    {
        m_SelectFabTID = 0;

        if (m_GridBuilderLT != null)
        {
            List<long> keyList = m_GridBuilderLT.GetKeyList();

            for (int i = 0; i < keyList.Count; i++)
            {
                GameObject childGO = m_GridBuilderLT.GetChild((int)keyList[i]);

                if (childGO != null)
                {
                    // The highlight is a child sprite under each row's background, found by this
                    // relative path; rows without it are skipped.
                    Transform fg = childGO.transform.Find("g39_1_2_1_1_1_1_1_BG/g39_1_2_1_1_1_1_1_2_FG");

                    if (fg != null)
                    {
                        TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(fg.gameObject, 0f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Right-grid counterpart: zeroes m_SelectMatUID and hides every right-row highlight. It runs
    /// on each left-grid click before the recipe changes.
    /// </summary>
    private void OnResetGridRTFG()
    {
        m_SelectMatUID = 0;

        if (m_GridBuilderRT != null)
        {
            List<long> keyList = m_GridBuilderRT.GetKeyList();

            for (int i = 0; i < keyList.Count; i++)
            {
                GameObject childGO = m_GridBuilderRT.GetChild((int)keyList[i]);

                if (childGO != null)
                {
                    Transform fg = childGO.transform.Find("g39_1_2_2_1_1_1_1_BG/g39_1_2_2_1_1_1_1_2_FG");

                    if (fg != null)
                    {
                        TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(fg.gameObject, 0f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Nothing happens for a TID of 0 or less or for the already selected TID, so re-clicking the
    /// highlighted row causes no refresh.
    /// </summary>
    private void OnUpdateGridLeftFG(long a_TID)
    {
        if (a_TID > 0 && m_SelectFabTID != a_TID)
        {
            // The previous row is found by its par1 value, not by its key. When m_SelectFabTID is
            // 0 there may be no match, and the null check skips it.
            GameObject prevChild = m_GridBuilderLT.GetChild_Par1(m_SelectFabTID);

            if (prevChild != null)
            {
                Transform fg = prevChild.transform.Find("g39_1_2_1_1_1_1_1_BG/g39_1_2_1_1_1_1_1_2_FG");

                if (fg != null)
                {
                    TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(fg.gameObject, 0f);
                }
            }

            GameObject currChild = m_GridBuilderLT.GetChild_Par1(a_TID);

            if (currChild != null)
            {
                Transform fg = currChild.transform.Find("g39_1_2_1_1_1_1_1_BG/g39_1_2_1_1_1_1_1_2_FG");

                if (fg != null)
                {
                    TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(fg.gameObject, 1f);
                }
            }



            // The field is set before the refreshes below, so the right-grid rebuild and the
            // centre handlers read the new TID.
            m_SelectFabTID = a_TID;
            // Rebuilds the right grid, which takes its material UID list from m_SelectFabTID in
            // UpdateGridControls.
            TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue(this.gameObject.name, "g39_1_2_2_1_1_Grid", 0);
            // Refreshes every control under the centre panel, which re-runs the Onxxx handlers for
            // it.
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g39_1_2_3_Center");
        }
    }

    /// <summary>
    /// Same highlight swap as the left grid, keyed by UID. Only the centre panel is refreshed,
    /// because the material choice does not change either grid's contents.
    /// </summary>
    private void OnUpdateGridRightFG(long a_UID)
    {
        if (a_UID > 0 && m_SelectMatUID != a_UID)
        {
            GameObject prevChild = m_GridBuilderRT.GetChild_Par1(m_SelectMatUID);

            if (prevChild != null)
            {
                Transform fg = prevChild.transform.Find("g39_1_2_2_1_1_1_1_BG/g39_1_2_2_1_1_1_1_2_FG");

                if (fg != null)
                {
                    TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(fg.gameObject, 0f);
                }
            }

            GameObject currChild = m_GridBuilderRT.GetChild_Par1(a_UID);

            if (currChild != null)
            {
                Transform fg = currChild.transform.Find("g39_1_2_2_1_1_1_1_BG/g39_1_2_2_1_1_1_1_2_FG");

                if (fg != null)
                {
                    TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(fg.gameObject, 1f);
                }
            }
            
            m_SelectMatUID = a_UID;

            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g39_1_2_3_Center");
        }
    }

    //코스트 판정
    private bool IsConditionFabrication()
    {
        bool ret = true;

        // The recipe itself is not tested here. A positive m_SelectMatUID can only come from the
        // right grid, which is built for the current m_SelectFabTID and cleared whenever the
        // recipe changes.
        if (m_SelectMatUID <= 0)
        {
            ret = false;
            Debug.LogError("제작 불가 : 주재료 아이템 선택 안됨.");
        }
        else
        {
            if (IsConditionEnoughMaterials(m_SelectFabTID) == false)
            {
                ret = false;
                Debug.LogError("제작 불가 : 부재료 아이템 수량 부족.");
            }
        }

        return ret;
    }

    /// <summary>
    /// Checks one cost slot: silver at index 0, or item n at index n. It returns true when
    /// a_ItemTID is 0 or less.
    /// </summary>
    private bool IsConditionEnoughMaterial(long a_ItemTID, long a_Index)
    {
        bool ret = true;

        if (a_ItemTID > 0)
        {
            long have = 0;
            long need = 0;

            // Silver compares the player's silver against ITEM_MNF_REQ_SILVER. Example: 900 held
            // against 1,000 required fails.
            if (a_Index == 0) //실버 코스트
            {
                have = CSPlayer.Instance.GetMySilver();
                need = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_SILVER", a_ItemTID);
            }
            else //재료
            {
                string data = string.Format("ITEM_MNF_REQ_ITEM_{0}", a_Index);
                long tid = CSVDataParser.Instance.GetCSVIntData("Item", data, a_ItemTID);

                // A slot with no positive item TID keeps have and need at 0, so 0 < 0 is false and
                // the slot passes.
                if (tid > 0)
                {
                    data = string.Format("ITEM_MNF_REQ_ITEM_COUNT_{0}", a_Index);
                    have = CSItemBasicInfo.Instance.GetItemAmountTID(tid);
                    need = CSVDataParser.Instance.GetCSVIntData("Item", data, a_ItemTID);
                }
            }

            // Only strictly less than the requirement fails. Holding exactly the needed amount
            // passes.
            if (have < need)
            {
                ret = false;
            }
        }

        return ret;
    }

    /// <summary>
    /// Slots 0 to 3 cover silver plus item columns 1 to 3, the same four slots shown in the centre
    /// panel. The loop stops at the first shortfall.
    /// </summary>
    private bool IsConditionEnoughMaterials(long a_ItemTID)
    {
        bool ret = true;

        for (int i = 0; i < 4; i++)
        {
            if (IsConditionEnoughMaterial(a_ItemTID, i) == false)
            {
                ret = false;
                break;
            }
        }

        return ret;
    }

    /// <summary>
    /// Press target registered by TID. It opens the "s4_6" UI with that TID, and only for a
    /// positive value.
    /// </summary>
    private void OnPressSelectUI(GameObject a_GO, long a_ItemTID)
    {
        if (a_ItemTID > 0)
        {
            TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, a_ItemTID);
        }
    }

    /// <summary>
    /// Press target registered by UID. It opens the "s4_5" UI with that UID, and only for a
    /// positive value.
    /// </summary>
    private void OnPressSelectUI_UID(GameObject a_GO, long a_ItemUID)
    {
        if (a_ItemUID > 0)
        {
            TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_5", 0, a_ItemUID);
        }
    }


    /// <summary>
    /// Resets the whole screen. Both selections are zeroed and the highlights hidden before the
    /// grids are destroyed and rebuilt.
    /// </summary>
    public void OnResetUI()
    {
        OnResetGridLTFG();
        OnResetGridRTFG();

        // The grid rows are destroyed after the highlight reset, which uses the rows still present
        // in each builder.
        m_GridBuilderLT.ClearAndDestroy(this);
        m_GridBuilderRT.ClearAndDestroy(this);


        // Turns the g39_2 toggle off as part of the reset.
        TSingleton<CSUtilManager>.Instance.ToggleOff(GetGameObject("g39_1_2_3_1_4_2_Toggle"));

        // The centre panel is refreshed after both selections are 0, so it shows the empty state
        // and the hint text.
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g39_1_2_3_Center");

        // The left grid is rebuilt from the full craftable list. The right grid, rebuilt with
        // m_SelectFabTID at 0, gets no rows.
        TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue(this.gameObject.name, "g39_1_2_1_1_1_Grid", 0);
        TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue(this.gameObject.name, "g39_1_2_2_1_1_Grid", 0);
    }


    /// <summary>
    /// g39_2 생산 옆 분류 UI 토글 상태 설정
    /// </summary>
    /// <param name="a_IsEnable">true면 토글 켬, false면 토글 끔</param>
    public void OnUpdateToggleEnable( bool a_IsEnable)
    {
        // g39_2의 생산에 대한 옆 분류 UI 세팅
        if (a_IsEnable)
        {
            // Sets the toggle's state through CSUtilManager.
            TSingleton<CSUtilManager>.Instance.ToggleOn(GetGameObject("g39_1_2_3_1_4_2_Toggle"));
        }
        else
        {
            // g39_2의 생산에 대한 옆 분류 UI 세팅
            TSingleton<CSUtilManager>.Instance.ToggleOff(GetGameObject("g39_1_2_3_1_4_2_Toggle"));
        }
    }

}

/*
 * Drives an item detail popup: each message stores its key value as the current item UID, and
 * named controls are filled by handlers registered in InitUIManager, each of which receives that
 * key value and looks up the item's art, grade stars, name, equipping champion, base abilities and
 * up to four extra effects. Three buttons close the popup together with related windows, release
 * the item, or open the inventory window on it. Release first branches on whether the item is a
 * jewel; non-jewel items with a positive removal price go through a confirmation message, and the
 * actual request is sent from OnUpdateReleaseBtn, which is public so it can be called from
 * outside.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using CSConstantDefine;

public class CSG3_14 : UIManager2
{
    /// <summary>
    /// UID of the item shown. Every call to OnMsg2 overwrites it, and the buttons and
    /// OnUpdateReleaseBtn act on whatever value it holds at click time.
    /// </summary>
    private long m_ItemUID = CSReadOnly.DEF_INIT_VALUE;

    public CSG3_14()
    {
    }

    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {
        // Each entry maps a control name to the handler that produces its content. A handler
        // returns a string and sets a ScriptNameType saying whether the string is an image name,
        // display text, or unused (None).
        SpecialControlHandler.Add("g3_14_2_1_0_BG_Rarity", new UIManager2.ProcessSpecialControlFn( Onxxx_g3_14_2_1_0_BG_Rarity));
        SpecialControlHandler.Add("g3_14_2_1_1_Icon", new UIManager2.ProcessSpecialControlFn( Onxxx_g3_14_2_1_1_Icon));
        SpecialControlHandler.Add("g3_14_2_1_2_1_Grade", new UIManager2.ProcessSpecialControlFn( Onxxx_g3_14_2_1_2_1_Grade));
        SpecialControlHandler.Add("g3_14_2_1_3_Name", new UIManager2.ProcessSpecialControlFn( Onxxx_g3_14_2_1_3_Name));

        SpecialControlHandler.Add("g3_14_2_1_5_Equip", new UIManager2.ProcessSpecialControlFn( Onxxx_g3_14_2_1_5_Equip));

        SpecialControlHandler.Add("g3_14_2_1_6_1_1_Name", new UIManager2.ProcessSpecialControlFn( Onxxx_g3_14_2_1_6_1_1_Name));
        SpecialControlHandler.Add("g3_14_2_1_6_1_2_Value", new UIManager2.ProcessSpecialControlFn( Onxxx_g3_14_2_1_6_1_2_Value));
        SpecialControlHandler.Add("g3_14_2_1_6_2_1_Name", new UIManager2.ProcessSpecialControlFn( Onxxx_g3_14_2_1_6_2_1_Name));
        SpecialControlHandler.Add("g3_14_2_1_6_2_2_Value", new UIManager2.ProcessSpecialControlFn( Onxxx_g3_14_2_1_6_2_2_Value));

        SpecialControlHandler.Add("g3_14_2_1_7_Options", new UIManager2.ProcessSpecialControlFn( Onxxx_g3_14_2_1_7_Options));
        SpecialControlHandler.Add("g3_14_2_1_7_1_1_Name", new UIManager2.ProcessSpecialControlFn( Onxxx_g3_14_2_1_7_1_1_Name));
        SpecialControlHandler.Add("g3_14_2_1_7_2_1_Name", new UIManager2.ProcessSpecialControlFn( Onxxx_g3_14_2_1_7_2_1_Name));
        SpecialControlHandler.Add("g3_14_2_1_7_3_1_Name", new UIManager2.ProcessSpecialControlFn( Onxxx_g3_14_2_1_7_3_1_Name));
        SpecialControlHandler.Add("g3_14_2_1_7_4_1_Name", new UIManager2.ProcessSpecialControlFn( Onxxx_g3_14_2_1_7_4_1_Name));
        SpecialControlHandler.Add("g3_14_2_1_7_1_2_Value", new UIManager2.ProcessSpecialControlFn( Onxxx_g3_14_2_1_7_1_2_Value));
        SpecialControlHandler.Add("g3_14_2_1_7_2_2_Value", new UIManager2.ProcessSpecialControlFn( Onxxx_g3_14_2_1_7_2_2_Value));
        SpecialControlHandler.Add("g3_14_2_1_7_3_2_Value", new UIManager2.ProcessSpecialControlFn( Onxxx_g3_14_2_1_7_3_2_Value));
        SpecialControlHandler.Add("g3_14_2_1_7_4_2_Value", new UIManager2.ProcessSpecialControlFn( Onxxx_g3_14_2_1_7_4_2_Value));

        SpecialControlHandler.Add("g3_14_2_2_1_Title", new UIManager2.ProcessSpecialControlFn( Onxxx_g3_14_2_2_1_Title));

        SpecialControlHandler.Add("g3_14_2_3_1_1_Label", new UIManager2.ProcessSpecialControlFn( Onxxx_g3_14_2_3_1_1_Label));
        SpecialControlHandler.Add("g3_14_2_3_2_1_Label", new UIManager2.ProcessSpecialControlFn( Onxxx_g3_14_2_3_2_1_Label));

        // Button wiring comes after the content handlers so both are in place when InitUIManager
        // returns.
        InitButtonHandler();
    }

    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        // The UID is stored before the base call so that it already holds the new item while the
        // base class runs.
        m_ItemUID = a_KeyValue;

        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }

    public long ItemUID
    {
        get { return m_ItemUID; }
    }

    /// <summary>
    /// 버튼 핸들러 초기화
    /// </summary>
    protected void InitButtonHandler()
    {
        EventButtonAdder_ParamGameObject("g3_14_2_2_3_ExitBtn", "OnClick_g3_14_2_2_3_ExitBtn");  
        EventButtonAdder_ParamGameObject("g3_14_2_3_1_Btn", "OnClick_g3_14_2_3_1_Btn");  
        EventButtonAdder_ParamGameObject("g3_14_2_3_2_Btn", "OnClick_g3_14_2_3_2_Btn");  
    }

    /// <summary>
    /// 닫기 버튼
    /// </summary>
    private void OnClick_g3_14_2_2_3_ExitBtn(GameObject a_GO)
    {
        // The three related popups are deleted first. The two windows that may still be open are
        // then reset if found, and this popup deletes itself last, by its own GameObject name.
        TSingleton<UIPrefabManager>.Instance.UIDelete("g3_33");      
        TSingleton<UIPrefabManager>.Instance.UIDelete("g3_13");      
        TSingleton<UIPrefabManager>.Instance.UIDelete("g3_15");      

        UIManager2 uiManager2 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_10");
        if (uiManager2 != null)
            ((CSG3_10)uiManager2).OnResetUI();

        UIManager2 uiManager2_2 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_32");
        if (uiManager2_2 != null)
            ((CSG3_32)uiManager2_2).OnResetUI();

        TSingleton<UIPrefabManager>.Instance.UIDelete(this.gameObject.name);
    }

    /// <summary>
    /// 해제 버튼
    /// </summary>
    private void OnClick_g3_14_2_3_1_Btn(GameObject a_GO)
    {
        // Jewels and other items take different release paths: jewels are sent as a one-element
        // UID list, other items go through the removal price.
        bool isJewel = CSItemBasicInfo.Instance.IsJewelItemByUID(m_ItemUID);
        if (isJewel == true)
        {
            // 보석 해제
            UIManager2 g3_7 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
            // The jewel request is only sent while the g3_7 window is open; otherwise the click
            // does nothing.
            if (g3_7 != null)
            {
                List<long> uidList = new List<long>();
                uidList.Add(m_ItemUID);

                TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_DMT_ITEM_BIN_VAR11(uidList);
            }
        }
        else
        {
            long item_mng_tid = CSItemBasicInfo.Instance.GetItemManagementTID(m_ItemUID);
            // A management TID of zero or less means the item has no removal entry, so nothing
            // happens.
            if (item_mng_tid > 0)
            {
                long needMoney = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_REMOVE_PRICE", item_mng_tid);
                // With a positive price the player must first confirm through the SYS_ITEM_UNEQUIP
                // message, which receives a placeholder group index of 0 and the silver cost. With
                // a price of zero or less the release skips the confirmation and runs at once.
                if (needMoney > 0)
                {
                    List<long> param = new List<long>();
                    param.Add(0);			// 해제시 group_index는 사용안함
                    param.Add(needMoney);	// 소모되는 실버

                    MsgSystem2.Instance.OnMessage("SYS_ITEM_UNEQUIP", 0, 0, null, null, param);
                }                
                else
                {
                    OnUpdateReleaseBtn();
                }                
            }
        }        
    }

    /// <summary>
    /// 재사용 버튼
    /// </summary>
    private void OnClick_g3_14_2_3_2_Btn(GameObject a_GO)
    {
        // Opens g4_1 with its sort settings reset and the current item selected in the EQUIP
        // window type.
        UIManager2 g4_1 = TSingleton<UIPrefabManager>.Instance.UIOpen("g4_1", true, false);  
        if(g4_1 != null)        
        {            
            ((CSG4_1)g4_1).OnResetSortUI();
            ((CSG4_1)g4_1).OnSelectItemUI(CSEnum.INVENTORY.WINDOW_TYPE.EQUIP, m_ItemUID, true);
        }
    }

    private string Onxxx_g3_14_2_1_0_BG_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue, out UIManager2.ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string retstring = string.Empty;

        // A key value of zero or less returns an empty image name.
        if (a_KeyValue > 0)
        {
            retstring = CSItemBasicInfo.Instance.GetItemGradeBGNameUID(a_KeyValue);
        }

        return retstring;
    }

    private string Onxxx_g3_14_2_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out UIManager2.ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string retstring = string.Empty;

        if (a_KeyValue > 0)
        {
            retstring = CSItemBasicInfo.Instance.GetItemIconName(a_KeyValue);
        }

        return retstring;
    }

    private string Onxxx_g3_14_2_1_2_1_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out UIManager2.ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        // Old grade sprites are removed before the check, so a key of zero or less leaves an empty
        // grid instead of the previous item's stars.
        TSingleton<CSUtilManager>.Instance.RemoveUIGridSprite(a_GO.transform);

        if (a_KeyValue > 0)
        {
            UIGrid ui_star_grid = a_GO.GetComponent<UIGrid>();
            if(ui_star_grid != null)
            {
                long itemGrade = CSItemBasicInfo.Instance.GetItemCurrGrade(a_KeyValue);
                long itemAwakening = CSItemBasicInfo.Instance.GetItemAwakening(a_KeyValue);

                // The current grade is passed twice along with the awakening level. Setting
                // repositionNow makes the NGUI grid lay out the new sprites again using the 8-unit
                // cell width.
                ui_star_grid.cellWidth = 8f;
                TSingleton<CSUtilManager>.Instance.SetGradeSprite(a_GO.transform, itemGrade, itemGrade, itemAwakening, new Vector2(12, 12), 15, -1f);
                ui_star_grid.repositionNow = true;
            }
        }

        // The stars are built directly on the grid, so the handler returns no text and reports
        // None.
        return string.Empty;
    }

    private string Onxxx_g3_14_2_1_3_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out UIManager2.ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string retstring = string.Empty;

        if (a_KeyValue > 0)
        {
            retstring = CSItemBasicInfo.Instance.GetItemName(a_KeyValue);

            long enchantLv = CSItemBasicInfo.Instance.GetItemCurEnchantLV(a_KeyValue);
            // The enchant suffix only appears at level 1 or higher. For example, an item named
            // "Sword" at level 3 shows "Sword +3", and at level 0 it shows just "Sword".
            if (enchantLv > 0)
            {
                retstring = retstring + " +" + enchantLv;
            }            
        }

        return retstring;
    }

    private string Onxxx_g3_14_2_1_5_Equip(GameObject a_GO, long a_KeyName, long a_KeyValue, out UIManager2.ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        StringBuilder strb = new StringBuilder();

        if (a_KeyValue > 0)
        {
            // A result above zero identifies the champion that has the item equipped. In that case
            // a localized prefix is followed by the champion's name; otherwise the text is empty.
            long equipContID = CSPlayer.Instance.GetPlayerNation().GetEquipItemIDToChampion(a_KeyValue);
            if (equipContID > 0)
            {
                strb.Append(CSUtils.GetLocalString("CSG3_14__1"));
                strb.Append(CSCMDBasicInfo.Instance.GetCMDName(equipContID));
            }
        }
        
        return strb.ToString();
    }

    private string Onxxx_g3_14_2_1_6_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out UIManager2.ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string retstring = string.Empty;

        if (a_KeyValue > 0)
        {
            // This label uses the first of the two names returned by GetItemBaseAbilityName. The
            // 6_2 label uses the second, and the 6_1_2 and 6_2_2 values take the matching slots
            // from GetItemBaseAbilityValue.
            string outVarNameKr;
            CSItemBasicInfo.Instance.GetItemBaseAbilityName(a_KeyValue, out retstring, out outVarNameKr);

            // The separator is only added to a non-empty name, so a missing ability leaves the
            // label blank instead of showing a bare " :".
            if(!string.IsNullOrEmpty(retstring))
            {
                retstring += " :";
            }
        }

        return retstring;
    }

    private string Onxxx_g3_14_2_1_6_1_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out UIManager2.ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string retstring = string.Empty;

        if (a_KeyValue > 0)
        {
            string outVarValueKr;

            // The value depends on the current enchant level, so it matches the "+N" shown in the
            // name.
            long enchanLv = CSItemBasicInfo.Instance.GetItemCurEnchantLV(a_KeyValue);
            CSItemBasicInfo.Instance.GetItemBaseAbilityValue(a_KeyValue, enchanLv, out retstring, out outVarValueKr);
        }

        return retstring;
    }

    private string Onxxx_g3_14_2_1_6_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out UIManager2.ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string retstring = string.Empty;

        if (a_KeyValue > 0)
        {
            string outVarName;
            // Same lookup as the 6_1 name, but this label keeps the second output.
            CSItemBasicInfo.Instance.GetItemBaseAbilityName(a_KeyValue, out outVarName, out retstring);

            if (!string.IsNullOrEmpty(retstring))
            {
                retstring += " :";
            }
        }

        return retstring;
    }

    private string Onxxx_g3_14_2_1_6_2_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out UIManager2.ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string retstring = string.Empty;

        if (a_KeyValue > 0)
        {
            string outVarValue;

            long enchanLv = CSItemBasicInfo.Instance.GetItemCurEnchantLV(a_KeyValue);
            // Second output of the same value lookup, paired with the 6_2 name label.
            CSItemBasicInfo.Instance.GetItemBaseAbilityValue(a_KeyValue, enchanLv, out outVarValue, out retstring);
        }

        return retstring;
    }

    //옵션 정보
    private string Onxxx_g3_14_2_1_7_Options(GameObject a_GO, long a_KeyName, long a_KeyValue, out UIManager2.ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        if (a_KeyValue > 0)
        {
            // Counts how many of the two base ability names are present, from 0 to 2, so the
            // options block can sit below the rows that actually appear.
            int gridRowCount = 0;

            string outVarName;
            string outVarNameKr;
            CSItemBasicInfo.Instance.GetItemBaseAbilityName(a_KeyValue, out outVarName, out outVarNameKr);

            if(!string.IsNullOrEmpty(outVarName)){
                gridRowCount++;
            }

            if (!string.IsNullOrEmpty(outVarNameKr))
            {
                gridRowCount++;
            }

            if (gridRowCount > 0)
            {
                Vector3 localPos = a_GO.transform.localPosition;
                // Each present row moves the block down 14 units from -44: one row gives -58 and
                // two rows give -72. With no rows the position is left as it was.
                localPos.y = -44 - (10 + 4) * gridRowCount;
                a_GO.transform.localPosition = localPos;
            }
        }

        // Only the block's position is changed here; nothing is returned for display.
        return null;
    }

    private string Onxxx_g3_14_2_1_7_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out UIManager2.ScriptNameType a_ResultType, List<long> a_Par)
    {
        // The four option name handlers differ only in the effect index, 1 to 4, passed to the
        // shared routine.
        return Onxxx_g3_14_2_1_7_Group_Name(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g3_14_2_1_7_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out UIManager2.ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_14_2_1_7_Group_Name(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g3_14_2_1_7_3_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out UIManager2.ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_14_2_1_7_Group_Name(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g3_14_2_1_7_4_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out UIManager2.ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_14_2_1_7_Group_Name(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g3_14_2_1_7_Group_Name(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out UIManager2.ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string retstring = string.Empty;

        if (a_KeyValue > 0)
        {
            LanvoTra.PlayerData.ItemComponent iData = CSPlayer.Instance.GetItemByUID(a_KeyValue);
            // An effect slot is shown only if the player holds the item and that index has an
            // extra effect. Otherwise the label stays empty.
            if (iData != null && CSItemBasicInfo.Instance.IsItemPlusEffect(iData, a_Index) == true)
            {
                retstring = CSItemBasicInfo.Instance.GetItemPlusEffectName(iData, a_Index);
                if (!string.IsNullOrEmpty(retstring))
                {
                    retstring += " :";
                }
            }
        }

        return retstring;
    }

    private string Onxxx_g3_14_2_1_7_1_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out UIManager2.ScriptNameType a_ResultType, List<long> a_Par)
    {
        // The four value handlers pass effect indexes 1 to 4, in the same way as the name
        // handlers.
        return Onxxx_g3_14_2_1_7_Group_Value(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g3_14_2_1_7_2_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out UIManager2.ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_14_2_1_7_Group_Value(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g3_14_2_1_7_3_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out UIManager2.ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_14_2_1_7_Group_Value(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g3_14_2_1_7_4_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out UIManager2.ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_14_2_1_7_Group_Value(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g3_14_2_1_7_Group_Value(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out UIManager2.ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string retstring = string.Empty;

        if (a_KeyValue > 0)
        {
            LanvoTra.PlayerData.ItemComponent iData = CSPlayer.Instance.GetItemByUID(a_KeyValue);
            if (iData != null && CSItemBasicInfo.Instance.IsItemPlusEffect(iData, a_Index) == true)
            {
                long enchLv;
                // The enchant level is read from the item component's ENCHANT_LEVEL field, not
                // through GetItemCurEnchantLV as the name handler does.
                iData.GetData((long)SGItemCompField.ENCHANT_LEVEL, out enchLv);

                float effectValue = CSItemBasicInfo.Instance.GetItemPlusEffectAmount(iData, enchLv, a_Index);
                // An amount of zero or less leaves the value blank even when the effect slot
                // exists.
                if (effectValue > 0f)
                {
                    string outVarValue = CSItemBasicInfo.Instance.GetItemPlusEffectVariableName(iData, a_Index);

                    // The raw amount is converted by the effect's variable name before formatting.
                    // "#,0.0" gives one decimal place and group separators, so 1234.5 shows as
                    // "1,234.5" and 12 as "12.0".
                    effectValue = CSItemBasicInfo.Instance.GetItemAbilityValue(outVarValue, effectValue);
                    retstring = effectValue.ToString("#,0.0");
                    // The percent sign depends only on the variable name, not on the size of the
                    // value.
                    if (CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(outVarValue) == true)
                    {
                        retstring += "%";
                    }
                }
            }
        }

        return retstring;
    }

    private string Onxxx_g3_14_2_2_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out UIManager2.ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        // A fixed localized title, the same for every item.
        return CSUtils.GetLocalString("CSG3_14__2");
    }

    private string Onxxx_g3_14_2_3_1_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out UIManager2.ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string retstring = string.Empty;

        // The default label for the release button; it is replaced for jewels, whose release goes
        // through a different request.
        retstring = CSUtils.GetLocalString("CSG3_14__3");

        if (a_KeyValue > 0)
        {
            bool isJewel = CSItemBasicInfo.Instance.IsJewelItemByUID(a_KeyValue);
            if (isJewel == true)
            {
                retstring = CSUtils.GetLocalString("CSG3_14__5");
            }
        }

        return retstring;
    }

    private string Onxxx_g3_14_2_3_2_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out UIManager2.ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        // A fixed localized label for the reuse button.
        return CSUtils.GetLocalString("CSG3_14__4");
    }
        
    /// <summary>
    /// 국가문장서 해제비용
    /// </summary>
    public void OnUpdateReleaseBtn()
    {
        // Runs both after the confirmation and straight from the release button when the removal
        // price is zero or less. It reads the price again instead of taking it as a parameter.
        long item_mng_tid = CSItemBasicInfo.Instance.GetItemManagementTID(m_ItemUID);
        if (item_mng_tid > 0)
        {
            long myMoney = CSPlayer.Instance.GetMySilver();
            long needMoney = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_REMOVE_PRICE", item_mng_tid);
            // Having exactly the price is enough. With a price of 0, any non-negative silver
            // balance passes.
            if (myMoney >= needMoney)
            {
                long groupIndex = 0;
                CSG3_7 g3_7 = (CSG3_7)TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
                if (g3_7 != null)
                {
                    // The selection in the g3_7 window supplies the group index. If g3_7 is closed
                    // or its selection is zero or less, no request is sent and no message is
                    // shown.
                    groupIndex = g3_7.SelectUID;
                    if (groupIndex > 0)
                    {
                        TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_UNEQUIPITEM_BIN_VAR2(groupIndex, m_ItemUID);
                    }
                }
            }
            else
            {
                // The lack-of-silver message appears only when the item has a management TID but
                // the player cannot pay.
                MsgSystem2.Instance.OnMessage("SYS_LACK_SILVER", 0, 0, null, null, null);
            }
        }
    }
}

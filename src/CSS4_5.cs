/*
 * Fills an item tooltip whose key a_KeyValue is an item UID. Handlers pull the item's name, icon,
 * rarity, type, two base-ability lines, up to four plus-effect rows and a description, mostly from
 * CSItemBasicInfo. The plus-effect rows also look the item up in CSPlayer. Each handler either
 * returns a sprite or text name tagged by a_ResultType, or (grade grid and description) writes to
 * the control itself and returns None. After every message, OnMsg2 first lets the base class run
 * and then calls OnUpdateWindowPosition. That method grows the background to fit the description
 * and places the tooltip.
 */
using System.Collections.Generic;
using UnityEngine;
using LanvoTra.PlayerData;

public class CSS4_5 : UIManager2
{
    /// <summary>
    /// Background height without the description. The description's measured height is added to it,
    /// so a 60-unit-tall description gives a height of 340.
    /// </summary>
    int m_SpriteH = 280;

    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("s4_5_1_1_1_Name", Onxxx_s4_5_1_1_1_Name);
        SpecialControlHandler.Add("s4_5_1_2_1_1_Icon", Onxxx_s4_5_1_2_1_1_Icon);
        SpecialControlHandler.Add("s4_5_1_2_1_1_1_Rarity", Onxxx_s4_5_1_2_1_1_1_Rarity);
        SpecialControlHandler.Add("s4_5_1_2_1_2_Grid", Onxxx_s4_5_1_2_1_2_Grid);
        SpecialControlHandler.Add("s4_5_1_2_2_1_Type", Onxxx_s4_5_1_2_2_1_Type);
        SpecialControlHandler.Add("s4_5_1_2_2_2_Rarity", Onxxx_s4_5_1_2_2_2_Rarity);
        SpecialControlHandler.Add("s4_5_1_2_3_1_Ability", Onxxx_s4_5_1_2_3_1_Ability);
        SpecialControlHandler.Add("s4_5_1_2_3_2_Ability", Onxxx_s4_5_1_2_3_2_Ability);
        SpecialControlHandler.Add("s4_5_1_3_1_1_1_Name", Onxxx_s4_5_1_3_1_1_1_Name);
        SpecialControlHandler.Add("s4_5_1_3_1_2_1_Name", Onxxx_s4_5_1_3_1_2_1_Name);
        SpecialControlHandler.Add("s4_5_1_3_1_3_1_Name", Onxxx_s4_5_1_3_1_3_1_Name);
        SpecialControlHandler.Add("s4_5_1_3_1_4_1_Name", Onxxx_s4_5_1_3_1_4_1_Name);
        SpecialControlHandler.Add("s4_5_1_3_1_1_2_Value", Onxxx_s4_5_1_3_1_1_2_Value);
        SpecialControlHandler.Add("s4_5_1_3_1_2_2_Value", Onxxx_s4_5_1_3_1_2_2_Value);
        SpecialControlHandler.Add("s4_5_1_3_1_3_2_Value", Onxxx_s4_5_1_3_1_3_2_Value);
        SpecialControlHandler.Add("s4_5_1_3_1_4_2_Value", Onxxx_s4_5_1_3_1_4_2_Value);
        SpecialControlHandler.Add("s4_5_1_4_Desc", Onxxx_s4_5_1_4_Desc);

        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder("s4_5_0_BG", "OnClick_s4_5_0_BG");
    }

    // CloseButton
    void OnClick_s4_5_0_BG()
    {
        TSingleton<UIPrefabManager>.Instance.UIClose(this.gameObject.name);
    }

    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);

        // Runs after the base call, so the resize measures the description label as the base
        // processing left it.
        OnUpdateWindowPosition();
    }

    string Onxxx_s4_5_1_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string strValue = string.Empty;

        if (a_KeyValue > 0)
        {
            strValue = CSItemBasicInfo.Instance.GetItemName(a_KeyValue);
        }

        return strValue;
    }

    string Onxxx_s4_5_1_2_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string strValue = string.Empty;

        if (a_KeyValue > 0)
        {
            strValue = CSItemBasicInfo.Instance.GetItemIconName(a_KeyValue);
        }

        return strValue;
    }

    string Onxxx_s4_5_1_2_1_1_1_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string strValue = string.Empty;

        if (a_KeyValue > 0)
        {
            // Returns the rarity background sprite drawn behind the icon, looked up by the UID.
            strValue = CSItemBasicInfo.Instance.GetItemGradeBGNameUID(a_KeyValue);
        }

        return strValue;
    }

    string Onxxx_s4_5_1_2_1_2_Grid(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        if (a_KeyValue > 0)
        {
            UIGrid uiGrid = a_GO.GetComponent<UIGrid>();
            if (uiGrid != null)
            {
                // Removes sprites left by a previous fill so repeated messages do not add
                // duplicate grade sprites.
                TSingleton<CSUtilManager>.Instance.RemoveUIGridSprite(a_GO.transform);
                long lGrade = CSItemBasicInfo.Instance.GetItemCurrGrade(a_KeyValue);
                long lAwakening = CSItemBasicInfo.Instance.GetItemAwakening(a_KeyValue);

                // This grid uses a cell width of 12 and a sprite vector of 16x16. The grade value
                // is passed twice to SetGradeSprite.
                uiGrid.cellWidth = 12.0f;
                TSingleton<CSUtilManager>.Instance.SetGradeSprite(a_GO.transform, lGrade, lGrade, lAwakening, new Vector2(16.0f, 16.0f), 12, -1.0f);
                uiGrid.repositionNow = true;
            }
        }
        
        return string.Empty;
    }

    string Onxxx_s4_5_1_2_2_1_Type(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string strValue = string.Empty;

        if (a_KeyValue > 0)
        {
            strValue = CSItemBasicInfo.Instance.GetItemStrTypeNameUID(a_KeyValue);
        }

        return strValue;
    }

    string Onxxx_s4_5_1_2_2_2_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string strValue = string.Empty;

        if (a_KeyValue > 0)
            strValue = CSItemBasicInfo.Instance.GetItemStrRarityStringUID(a_KeyValue);

        return strValue;
    }

    string Onxxx_s4_5_1_2_3_1_Ability(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string strValue = string.Empty;

        if (a_KeyValue > 0)
        {
            string strNameHashID = string.Empty, strNameString = string.Empty;
            // The name and value come from two separate calls for the same item. The value call
            // reads ability index 0, and an out argument is always assigned, so both value strings
            // are set.
            CSItemBasicInfo.Instance.GetItemBaseAbilityName(a_KeyValue, out strNameHashID, out strNameString);

            string strHashIDValue, strStringValue;
            CSItemBasicInfo.Instance.GetItemBaseAbilityValue(a_KeyValue, 0, out strHashIDValue, out strStringValue);

            // This line uses the HashID half of each result pair, and the next handler uses the
            // String half. An empty name hides the line, even if a value exists.
            if (!string.IsNullOrEmpty(strNameHashID))
                strValue = strNameHashID + " : " + strHashIDValue;
        }

        return strValue;
    }

    string Onxxx_s4_5_1_2_3_2_Ability(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string strValue = string.Empty;

        if (a_KeyValue > 0)
        {
            string strNameHashID = string.Empty, strNameString = string.Empty;
            CSItemBasicInfo.Instance.GetItemBaseAbilityName(a_KeyValue, out strNameHashID, out strNameString);

            string strHashIDValue, strStringValue;
            CSItemBasicInfo.Instance.GetItemBaseAbilityValue(a_KeyValue, 0, out strHashIDValue, out strStringValue);

            if (!string.IsNullOrEmpty(strNameString))
                strValue = strNameString + " : " + strStringValue;
        }

        return strValue;
    }

    string Onxxx_s4_5_1_3_1_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // The four row handlers differ only in the fixed slot index 1 to 4 they pass on. A new row
        // needs a new wrapper and a new registration.
        return Onxxx_s4_5_1_3_1_Group_Name(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_s4_5_1_3_1_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_s4_5_1_3_1_Group_Name(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_s4_5_1_3_1_3_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_s4_5_1_3_1_Group_Name(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_s4_5_1_3_1_4_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_s4_5_1_3_1_Group_Name(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_s4_5_1_3_1_Group_Name(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string strValue = string.Empty;

        if (a_KeyValue > 0)
        {
            // The item must be found through CSPlayer.GetItemByUID. If it is not found, the row
            // stays empty.
            ItemComponent itemComponent = CSPlayer.Instance.GetItemByUID(a_KeyValue);
            if (itemComponent != null)
            {
                // Rows whose slot index has no plus effect stay blank, so an item with two effects
                // shows only rows 1 and 2.
                if (CSItemBasicInfo.Instance.IsItemPlusEffect(itemComponent, a_Index))
                {
                    strValue = CSItemBasicInfo.Instance.GetItemPlusEffectName(itemComponent, a_Index);
                    // Adds " :" to a non-empty name so it reads as a label for the value in the
                    // matching _2_Value control.
                    if (!string.IsNullOrEmpty(strValue))
                        strValue += " :";
                }
            }
        }

        return strValue;
    }

    string Onxxx_s4_5_1_3_1_1_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_s4_5_1_3_1_Group_Value(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_s4_5_1_3_1_2_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_s4_5_1_3_1_Group_Value(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_s4_5_1_3_1_3_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_s4_5_1_3_1_Group_Value(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_s4_5_1_3_1_4_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_s4_5_1_3_1_Group_Value(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_s4_5_1_3_1_Group_Value(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string strValue = string.Empty;

        if (a_KeyValue > 0)
        {
            ItemComponent itemComponent = CSPlayer.Instance.GetItemByUID(a_KeyValue);
            if (itemComponent != null)
            {
                if (CSItemBasicInfo.Instance.IsItemPlusEffect(itemComponent, a_Index))
                {
                    long lRank = 0;
                    // The rank read from the item component selects which amount
                    // GetItemPlusEffectAmount returns for this slot.
                    itemComponent.GetData(6, out lRank);
                    float amountF = CSItemBasicInfo.Instance.GetItemPlusEffectAmount(itemComponent, lRank, a_Index);
                    // An amount of zero or less leaves the value blank, even though the name row
                    // for the same slot may still show.
                    if (amountF > 0)
                    {
                        string strAbilityName = CSItemBasicInfo.Instance.GetItemPlusEffectVariableName(itemComponent, a_Index);
                        // The raw amount is converted through the effect's variable name before it
                        // is shown.
                        amountF = CSItemBasicInfo.Instance.GetItemAbilityValue(strAbilityName, amountF);
                        // Uses one decimal place with group separators. For example, 1234.56
                        // becomes "1,234.6" under a culture with comma grouping. If the variable
                        // is a percent type, "%" is added, giving for example "12.5%".
                        strValue = amountF.ToString("#,0.0");
                        if (CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(strAbilityName))
                            strValue += "%";
                    }
                }
            }
        }

        return strValue;
    }

    string Onxxx_s4_5_1_4_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        if (a_KeyValue > 0)
        {
            // Writes the description straight into the UILabel and returns None.
            // OnUpdateWindowPosition then measures this label to size the background.
            UILabel uiLabel = a_GO.GetComponent<UILabel>();
            if (uiLabel != null)
            {
                uiLabel.text = CSItemBasicInfo.Instance.GetItemDesc(a_KeyValue);
            }
        }

        return string.Empty;
    }

    void OnUpdateWindowPosition()
    {
        Transform trBg = GetUIGameObject("s4_5_1_0_BG");
        if (trBg != null)
        {
            UISprite uiSprite = trBg.GetComponent<UISprite>();
            if (uiSprite != null)
            {
                Transform trDesc = GetUIGameObject("s4_5_1_4_Desc");
                if(trDesc != null)
                {
                    // Measures the description widget's bounds relative to its own transform. The
                    // height used is bd.size.y.
                    Bounds bd = NGUIMath.CalculateRelativeWidgetBounds(trDesc, false);
                    // The cast drops the fraction, so a 61.7-unit-tall description gives 280 + 61
                    // = 341. If the background sprite or the description is missing, the height is
                    // left unchanged.
                    uiSprite.height = m_SpriteH + (int)bd.size.y;
                }
            }
        }

        // Positioning runs after the resize, so any size it reads from the window is already
        // updated.
        Transform tr = GetUIGameObject("s4_5_1_UI");
        if (tr != null)
        {
            TSingleton<CSUtilManager>.Instance.SetTooltipPosition(tr);
        }
    }
}

/*
 * Fills the item detail window for one item UID, which arrives as keyValue in every handler;
 * CSG25_2 opens it this way when a slot is chosen. Most handlers look the item up through CSPlayer
 * and return an image name or text for one control: grade-colored name, type and enchant,
 * equipping commander, rarity background, icon, grade stars, base stats, extra effects and
 * description. A non-positive UID yields an empty string from every handler. On destroy it asks
 * the "g25_2" manager to turn off its selected row toggle, and the close button deletes this
 * window by its object name.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;


public class CSG25_3 : UIManager2
{
    override protected void OnDestroy()
    {
        // This is a direct cast, so whatever is registered as "g25_2" must be a CSG25_2. The null
        // check skips the reset when no such manager is returned.
        CSG25_2 g25_2 = (CSG25_2)TSingleton<UIPrefabManager>.Instance.GetUIManager("g25_2");
        if(g25_2 != null)
        {
            g25_2.ResetToggle();
        }

        Release();
    }

    public override void OnBackButton()
    {
        // The close button is wired to this method in InitButtonHandler.
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }

    override protected void InitUIManager()
    {
        base.InitUIManager();

        SpecialControlHandler.Add("g25_3_0_0_2_1_Name", Onxxx_g25_3_0_0_2_1_Name);
        SpecialControlHandler.Add("g25_3_0_0_2_2_Type", Onxxx_g25_3_0_0_2_2_Type);
        SpecialControlHandler.Add("g25_3_0_0_2_3_Equip", Onxxx_g25_3_0_0_2_3_Equip);

        SpecialControlHandler.Add("g25_3_0_0_2_0_0_1_Rarity", Onxxx_g25_3_0_0_2_0_0_1_Rarity);
        SpecialControlHandler.Add("g25_3_0_0_2_0_0_3_Icon", Onxxx_g25_3_0_0_2_0_0_3_Icon);
        SpecialControlHandler.Add("g25_3_0_0_2_0_1_Grade", Onxxx_g25_3_0_0_2_0_1_Grade);
        SpecialControlHandler.Add("g25_3_0_0_2_0_2_Enchant", Onxxx_g25_3_0_0_2_0_2_Enchant);

        SpecialControlHandler.Add("g25_3_0_0_3_0_Label", Onxxx_g25_3_0_0_3_0_Label);
        SpecialControlHandler.Add("g25_3_0_0_3_1_Value", Onxxx_g25_3_0_0_3_1_Value);
        SpecialControlHandler.Add("g25_3_0_0_3_4_SubStatLabel", Onxxx_g25_3_0_0_3_4_SubStatLabel);
        SpecialControlHandler.Add("g25_3_0_0_3_5_SubStatValue", Onxxx_g25_3_0_0_3_5_SubStatValue);

        SpecialControlHandler.Add("g25_3_0_0_4_0_Desc", Onxxx_g25_3_0_0_4_0_Desc);

        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        // The handler is given by name as a string, so it has to stay in step with OnBackButton's
        // method name.
        EventButtonAdder("g25_3_0_0_0_CloseBtn", "OnBackButton");
    }
    
    /// <summary>
    /// Wraps the item name in the grade's color code and closes it with "[-]", the NGUI tag that
    /// ends a color. The grade comes from the template ID, not the item instance.
    /// </summary>
    string Onxxx_g25_3_0_0_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        StringBuilder result = new StringBuilder();

        var itemUID = keyValue;
        if(itemUID > 0)
        {
            var item = CSPlayer.Instance.GetItemByUID(itemUID);
            if(item != null)
            {
                var itemTID = item.GetItemTID();
                var itemRarity = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_RARITY", itemTID);
                var itemGrade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(itemTID);

                var name = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRING", item.GetItemTID());
                result.Append(CSItemBasicInfo.Instance.GetItemGradeColorHEX(itemGrade));
                result.Append(name);
                result.Append("[-]");
            }
        }

        return result.ToString();
    }

    /// <summary>
    /// Colored the same way as the name, but the type string comes from GetItemType on the item UID
    /// while the color still uses the template grade.
    /// </summary>
    string Onxxx_g25_3_0_0_2_2_Type(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        StringBuilder result = new StringBuilder();

        var itemUID = keyValue;
        if (itemUID > 0)
        {
            var item = CSPlayer.Instance.GetItemByUID(itemUID);
            if (item != null)
            {
                var itemTID = item.GetItemTID();
                var itemRarity = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_RARITY", item.GetItemTID());
                var itemGrade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(itemTID);
                var itemType = CSItemBasicInfo.Instance.GetItemType(itemUID);

                result.Append(CSItemBasicInfo.Instance.GetItemGradeColorHEX(itemGrade));
                result.Append(CSItemBasicInfo.Instance.GetItemTypeString(itemType));
                result.Append("[-]");
            }
        }

        return result.ToString();
    }

    /// <summary>
    /// Finds the commander holding the item through GetCmdIDbyItemEID_All and prefixes the local
    /// string "CSG25_3__1" to that commander's name. The returned ID is not checked, so the prefix
    /// appears for any positive keyValue.
    /// </summary>
    string Onxxx_g25_3_0_0_2_3_Equip(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        if (keyValue > 0)
        {
            var equipUID = CSPlayer.Instance.GetCmdIDbyItemEID_All(keyValue);
            result = CSUtils.GetLocalString("CSG25_3__1") + CSCMDBasicInfo.Instance.GetCMDName(equipUID);
        }

        return result;
    }

    /// <summary>
    /// Rarity and icon take the template ID straight from the item record found by UID, unlike
    /// CSG25_2, which goes through a commander's slot.
    /// </summary>
    string Onxxx_g25_3_0_0_2_0_0_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string result = string.Empty;

        var itemUID = keyValue;
        if (itemUID > 0)
        {
            var item = CSPlayer.Instance.GetItemByUID(itemUID);
            if (item != null)
            {
                result = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(item.GetItemTID());
            }
        }

        return result;
    }

    string Onxxx_g25_3_0_0_2_0_0_3_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string result = string.Empty;

        var itemUID = keyValue;
        if (itemUID > 0)
        {
            var item = CSPlayer.Instance.GetItemByUID(itemUID);
            if (item != null)
            {
                result = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", item.GetItemTID());
            }
        }

        return result;
    }

    /// <summary>
    /// With a positive UID and a UIGrid present, it rebuilds the grade sprites under this control,
    /// passing the template grade twice plus awakening with a 10x10 size and a bottom pivot.
    /// repositionNow then makes the grid lay them out again. Zero or less removes the sprites
    /// instead; a missing grid or item leaves the existing sprites untouched.
    /// </summary>
    string Onxxx_g25_3_0_0_2_0_1_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        if (keyValue > 0)
        {
            UIGrid uiGrid = cgo.GetComponent<UIGrid>();
            if (uiGrid != null)
            {
                var itemUID = keyValue;
                if (itemUID > 0)
                {
                    var item = CSPlayer.Instance.GetItemByUID(itemUID);
                    if (item != null)
                    {
                        var grade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(item.GetItemTID());
                        var awakening = CSItemBasicInfo.Instance.GetItemAwakening_TID(item.GetItemTID());

                        TSingleton<CSUtilManager>.Instance.SetGradeSprite(cgo.transform, grade, grade, awakening, new Vector2(10f, 10f), (int)UIWidget.Pivot.Bottom, -1f);
                        uiGrid.repositionNow = true;
                    }
                }
            }
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.RemoveUIGridSprite(cgo.transform);
        }

        return string.Empty;
    }

    /// <summary>
    /// Reads the enhance level from the item's S_ENHANCE data slot. Level 0 leaves the label empty,
    /// and level 5 gives "+5" wrapped in the grade color and "[-]".
    /// </summary>
    string Onxxx_g25_3_0_0_2_0_2_Enchant(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        StringBuilder result = new StringBuilder();

        var itemUID = keyValue;
        if (itemUID > 0)
        {
            var item = CSPlayer.Instance.GetItemByUID(itemUID);
            if (item != null)
            {
                long enchantLV = 0;
                item.GetData((int)LanvoTra.PlayerData.ItemComponent.INDEX_ITEM.S_ENHANCE, out enchantLV);
                if (enchantLV > 0)
                {
                    var itemTID = item.GetItemTID();
                    var itemRarity = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_RARITY", itemTID);
                    var itemGrade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(itemTID);

                    var name = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRING", item.GetItemTID());
                    result.Append(CSItemBasicInfo.Instance.GetItemGradeColorHEX(itemGrade));
                    result.Append("+"+enchantLV.ToString());
                    result.Append("[-]");
                }
            }
        }

        return result.ToString();
    }

    /// <summary>
    /// GetItemBaseAbilityNameByTID returns up to two base ability names. The second goes on its own
    /// line only when it is non-empty, so an item with one base stat shows one line.
    /// </summary>
    string Onxxx_g25_3_0_0_3_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        var itemUID = keyValue;
        if(itemUID > 0)
        {
            var item = CSPlayer.Instance.GetItemByUID(itemUID);
            if(item != null)
            {
                var itemTID = item.GetItemTID();
                string statText1 = string.Empty;
                string statText2 = string.Empty;

                CSItemBasicInfo.Instance.GetItemBaseAbilityNameByTID(itemTID, out statText1, out statText2);
                result = statText1;
                if(!string.IsNullOrEmpty(statText2))
                {
                    result += "\n" + statText2;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Values come from the template ID together with the current enhance level, so the same item
    /// shows higher or lower values as it is enhanced. They are joined the same way as the labels,
    /// so each value sits on the same row as its name.
    /// </summary>
    string Onxxx_g25_3_0_0_3_1_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        var itemUID = keyValue;
        if (itemUID > 0)
        {
            var item = CSPlayer.Instance.GetItemByUID(itemUID);
            if (item != null)
            {
                var itemTID = item.GetItemTID();
                string statText1 = string.Empty;
                string statText2 = string.Empty;

                long enchantLV = 0;
                item.GetData((int)LanvoTra.PlayerData.ItemComponent.INDEX_ITEM.S_ENHANCE, out enchantLV);
                CSItemBasicInfo.Instance.GetItemBaseAbilityValueByTID(itemTID, enchantLV, out statText1, out statText2);
                result = statText1;
                if (!string.IsNullOrEmpty(statText2))
                {
                    result += "\n" + statText2;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Returns only the second base ability name, which is empty when the item has a single base
    /// stat.
    /// </summary>
    string Onxxx_g25_3_0_0_3_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        var itemUID = keyValue;
        if (itemUID > 0)
        {
            var item = CSPlayer.Instance.GetItemByUID(itemUID);
            if (item != null)
            {
                var itemTID = item.GetItemTID();
                string statText1 = string.Empty;
                string statText2 = string.Empty;

                CSItemBasicInfo.Instance.GetItemBaseAbilityNameByTID(itemTID, out statText1, out statText2);
                result = statText2;
            }
        }

        return result;
    }

    /// <summary>
    /// Returns only the second base ability value, computed with the item's current enhance level.
    /// </summary>
    string Onxxx_g25_3_0_0_3_3_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        var itemUID = keyValue;
        if (itemUID > 0)
        {
            var item = CSPlayer.Instance.GetItemByUID(itemUID);
            if (item != null)
            {
                var itemTID = item.GetItemTID();
                string statText1 = string.Empty;
                string statText2 = string.Empty;

                long enchantLV = 0;
                item.GetData((int)LanvoTra.PlayerData.ItemComponent.INDEX_ITEM.S_ENHANCE, out enchantLV);
                CSItemBasicInfo.Instance.GetItemBaseAbilityValueByTID(itemTID, enchantLV, out statText1, out statText2);
                result = statText2;
            }
        }

        return result;
    }

    /// <summary>
    /// Extra effects use slots 1 to 4, and a newline follows each non-empty name except in slot 4.
    /// For example, names A, empty, C, empty give "A\nC\n".
    /// </summary>
    string Onxxx_g25_3_0_0_3_4_SubStatLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        var itemUID = keyValue;
        if (itemUID > 0)
        {
            var item = CSPlayer.Instance.GetItemByUID(itemUID);
            if (item != null)
            {
                for(int i = 1; i <= 4; i++)
                {
                    var name = CSItemBasicInfo.Instance.GetItemPlusEffectName(item, i);
                    result += name;
                    if(i != 4 && !string.IsNullOrEmpty(name))
                    {
                        result += "\n";
                    }
                }
            }
        }

        // The font size is set to 1 when there is no text and to 16 otherwise; the returned string
        // is still what the label shows.
        UILabel uiLabel = cgo.GetComponent<UILabel>();
        if(uiLabel != null)
        {
            if (string.IsNullOrEmpty(result))
            {
                uiLabel.fontSize = 1;
            }
            else
            {
                uiLabel.fontSize = 16;
            }
        }

        return result;
    }

    /// <summary>
    /// Each effect amount depends on the item's enhance level. A zero amount adds neither text nor
    /// a newline for that slot.
    /// </summary>
    string Onxxx_g25_3_0_0_3_5_SubStatValue(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        var itemUID = keyValue;
        if (itemUID > 0)
        {
            var item = CSPlayer.Instance.GetItemByUID(itemUID);
            if (item != null)
            {
                long enchantLV = 0;
                item.GetData((int)LanvoTra.PlayerData.ItemComponent.INDEX_ITEM.S_ENHANCE, out enchantLV);

                for (int i = 1; i <= 4; i++)
                {
                    float amount = CSItemBasicInfo.Instance.GetItemPlusEffectAmount(item, enchantLV, i);
                    if(amount != 0)
                    {
                        var effectVarName = CSItemBasicInfo.Instance.GetItemPlusEffectVariableName(item, i);
                        // The raw amount is converted for its variable and written with one
                        // decimal and group separators, so 1234.5 becomes "1,234.5"; "%" is
                        // appended when the variable is a percentage.
                        amount = CSItemBasicInfo.Instance.GetItemAbilityValue(effectVarName, amount);
                        result += amount.ToString("#,0.0");

                        if (CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(effectVarName))
                        {
                            result += "%";
                        }
                    }
                    
                    if (i != 4 && amount != 0)
                    {
                        result += "\n";
                    }
                }
            }
        }

        // Uses the same font-size rule as the sub-stat labels: 1 when empty and 16 otherwise.
        UILabel uiLabel = cgo.GetComponent<UILabel>();
        if (uiLabel != null)
        {
            if (string.IsNullOrEmpty(result))
            {
                uiLabel.fontSize = 1;
            }
            else
            {
                uiLabel.fontSize = 16;
            }
        }

        return result;
    }

    /// <summary>
    /// The description is looked up by the item's own UID rather than its template ID.
    /// </summary>
    string Onxxx_g25_3_0_0_4_0_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        var itemUID = keyValue;
        if (itemUID > 0)
        {
            var item = CSPlayer.Instance.GetItemByUID(itemUID);
            if (item != null)
            {
                result = CSItemBasicInfo.Instance.GetItemDesc(item.GetItemUID());
            }
        }

        return result;
    }

    /// <summary>
    /// NONE puts the window at its parent's origin and USER_INFO at local (55, 35); other types
    /// leave it where it is. Nothing moves if "g25_3_0_Window" is not found.
    /// </summary>
    public void OnOpenUI(CSEnum.ITEMINFO_WINDOW_TYPE a_Type)
    {
        Transform windowTr = GetUIGameObject("g25_3_0_Window");
        if (windowTr != null)
        {
            switch (a_Type)
            {
                case CSEnum.ITEMINFO_WINDOW_TYPE.NONE: windowTr.localPosition = Vector3.zero; break;
                case CSEnum.ITEMINFO_WINDOW_TYPE.USER_INFO: windowTr.localPosition = new Vector3(55f, 35f, 0f); break;

            }
        }
    }
}

/*
 * Shows one commander's equipment as a grid of slots and opens a detail window for the item in a
 * chosen slot. UpdateGridControls fills the "g25_2_0_0_1_EquipList" grid with six rows, each
 * holding the same key value and one of six fixed numbers. The handlers registered in
 * InitUIManager treat keyValue as a commander UID and KeyVar as an item type, look up that
 * commander's item and return its background image, icon, star grade or enchant text. Selecting a
 * row records its toggle, closes "g25_5" and opens "g25_3" with the item's UID; ResetToggle later
 * switches the recorded toggle off.
 */
using System.Collections.Generic;
using UnityEngine;

using LanvoTra;
using LanvoTra.PlayerData;

public class CSG25_2 : UIManager2
{
    override protected void OnDestroy()
    {
        Release();
    }

    /// <summary>
    /// Toggle of the last selected row. It stays null until OnSelectItem accepts a selection, and
    /// ResetToggle, which CSG25_3 calls when it is destroyed, passes it to ToggleOff.
    /// </summary>
    UIToggle mCurrToggle;

    override protected void InitUIManager()
    {
        base.InitUIManager();

        // Each control name is bound to a handler, and the handler's resultType tells the caller
        // whether the returned string is an image name, display text or nothing.
        SpecialControlHandler.Add("g25_2_0_0_1_0_2_Rarity", Onxxx_g25_2_0_0_1_0_2_Rarity);
        SpecialControlHandler.Add("g25_2_0_0_1_0_3_Icon", Onxxx_g25_2_0_0_1_0_3_Icon);
        SpecialControlHandler.Add("g25_2_0_0_1_0_4_Lock", Onxxx_g25_2_0_0_1_0_4_Lock);
        SpecialControlHandler.Add("g25_2_0_0_1_0_5_Grade", Onxxx_g25_2_0_0_1_0_5_Grade);
        SpecialControlHandler.Add("g25_2_0_0_1_0_6_Enchant", Onxxx_g25_2_0_0_1_0_6_Enchant);
    }

    /// <summary>
    /// Runs on every grid toggle event, so it acts only when the toggle is now on and belongs to
    /// group 2521; a toggle turning off passes through without opening anything.
    /// </summary>
    void OnSelectItem(int param, GameObject go)
    {
        if (go != null)
        {
            var toggle = go.GetComponent<UIToggle>();
            if (toggle != null && toggle.value && toggle.group == 2521)
            {
                mCurrToggle = toggle;

                // The row's UIContents supplies the item type as its key name and the commander
                // UID as its key value.
                var uiContents = go.GetComponent<UIContents>();
                var itemType = uiContents.GetKeyname();
                var cmdUID = uiContents.GetKeyValue();

                var cmd = CSPlayer.Instance.GetCommander(cmdUID);
                if (cmd != null)
                {
                    var itemComponent = cmd.GetItemByType(itemType);
                    if (itemComponent != null)
                    {
                        var itemUID = itemComponent.GetItemUID();

                        // "g25_5" is deleted before "g25_3" opens with the item UID as its value.
                        // If the commander or item is missing nothing opens, but mCurrToggle has
                        // already been set.
                        TSingleton<UIPrefabManager>.Instance.UIDelete("g25_5");
                        TSingleton<UIPrefabManager>.Instance.UIValOpen("g25_3", 0, itemUID, false);
                    }
                }
            }
        }
    }

    override protected void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_go)
    {
        base.ToggleEventHandlerOnlyGrid(a_Param, a_go);

        OnSelectItem(a_Param, a_go);
    }

    override public void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        if (a_GO != null)
        {
            // Only the equipment list grid is rebuilt; any other grid passed in is left as it is.
            if (a_GO.name == "g25_2_0_0_1_EquipList")
            {
                /////1. Make Grid
                List<long> rangeVals = new List<long>();
                // Rows follow this list order (10, 40, 20, 30, 60, 50) and are not sorted. Index i
                // becomes the row key and the value is stored as VarName.
                rangeVals.Add(10);
                rangeVals.Add(40);
                rangeVals.Add(20);
                rangeVals.Add(30);
                rangeVals.Add(60);
                rangeVals.Add(50);

                // Existing rows are cleared first, and the table is remade only once all six rows
                // have been added.
                a_GridBuilder.ClearAndDestroy(this);
                for (int i = 0; i < rangeVals.Count; i++)
                {
                    var sortingData = new SortingData2();
                    sortingData.KeyValue = a_KeyValue;
                    sortingData.VarName = rangeVals[i];

                    a_GridBuilder.AddData(i, sortingData);
                }
                a_GridBuilder.ReMakeTable(this, false);
            }
        }
    }

    string Onxxx_g25_2_0_Window(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string result = string.Empty;

        return result;
    }

    /// <summary>
    /// Reads the commander's item of type KeyVar and takes its template ID from the ORIGINALID data
    /// slot to pick the grade background image. A non-positive UID, a missing commander or a
    /// missing item leaves the image name empty.
    /// </summary>
    string Onxxx_g25_2_0_0_1_0_2_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string result = string.Empty;

        long cmdUID = keyValue;
        if(cmdUID > 0)
        {
            var cmd = CSPlayer.Instance.GetCommander(cmdUID);
            if(cmd != null)
            {
                var itemType = KeyVar;
                var itemComponent = cmd.GetItemByType(itemType);
                if(itemComponent != null)
                {
                    long itemTID;
                    itemComponent.GetData((int)ItemComponent.INDEX_ITEM.ORIGINALID, out itemTID);
                    result = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(itemTID);
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Uses the same lookup as the rarity handler, but the template ID selects the ITEM_ICON column
    /// of the Item table.
    /// </summary>
    string Onxxx_g25_2_0_0_1_0_3_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string result = string.Empty;

        long cmdUID = keyValue;
        if (cmdUID > 0)
        {
            var cmd = CSPlayer.Instance.GetCommander(cmdUID);
            if (cmd != null)
            {
                var itemType = KeyVar;
                var itemComponent = cmd.GetItemByType(itemType);
                if (itemComponent != null)
                {
                    long itemTID;
                    itemComponent.GetData((int)ItemComponent.INDEX_ITEM.ORIGINALID, out itemTID);
                    result = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", itemTID);
                }
            }
        }

        return result;
    }

    /// <summary>
    /// keyValue is only tested for being positive. Any positive value hides the control's first
    /// child, and zero or less leaves that child as it was.
    /// </summary>
    string Onxxx_g25_2_0_0_1_0_4_Lock(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string result = string.Empty;

        var a_ItemUID = keyValue;
        if (a_ItemUID > 0)
        {
            GameObject itemLock = cgo.transform.GetChild(0).gameObject;
            itemLock.SetActive(false);
        }

        return result;
    }

    /// <summary>
    /// Grade and awakening stay 0 when the UID is not positive or the commander or item is missing.
    /// UpdateStarGrid is still called in that case, with 0 and 0.
    /// </summary>
    string Onxxx_g25_2_0_0_1_0_5_Grade(GameObject a_GO, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        long currGrade = 0;
        long awakening = 0;

        long cmdUID = keyValue;
        if (cmdUID > 0)
        {
            var cmd = CSPlayer.Instance.GetCommander(cmdUID);
            if (cmd != null)
            {
                var itemType = KeyVar;
                ItemComponent itemComponent = cmd.GetItemByType(itemType);
                if (itemComponent != null)
                {
                    var itemUID = itemComponent.GetItemUID();
                    currGrade = CSItemBasicInfo.Instance.GetItemCurrGrade(itemUID);
                    awakening = CSItemBasicInfo.Instance.GetItemAwakening(itemUID);
                }
            }
        }

        TSingleton<CSUIManagerUtils>.Instance.UpdateStarGrid(a_GO, currGrade, awakening, "8", "5");
        return string.Empty;
    }

    /// <summary>
    /// Text appears only for a level above zero. N0 adds group separators and no decimals, so level
    /// 3 gives "+3" and 1200 gives "+1,200" under a comma-grouping culture.
    /// </summary>
    string Onxxx_g25_2_0_0_1_0_6_Enchant(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        long cmdUID = keyValue;
        if(cmdUID > 0)
        {
            var cmd = CSPlayer.Instance.GetCommander(cmdUID);
            if(cmd != null)
            {
                var itemType = KeyVar;
                ItemComponent itemComponent = cmd.GetItemByType(itemType);
                if(itemComponent != null)
                {
                    long itemUID = itemComponent.GetItemUID();
                    long enchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(itemUID);

                    if(enchantLV > 0)
                    {
                        result = string.Format("+{0:N0}", enchantLV);
                    }
                }
            }
        }

        return result;
    }

    public void ResetToggle()
    {
        TSingleton<CSUtilManager>.Instance.ToggleOff(mCurrToggle);
    }

    /// <summary>
    /// Only type 3 moves the window, tweening it to local (316, 108) over 0.2 seconds; every other
    /// type leaves its position unchanged.
    /// </summary>
    public void SetWindowPos(long type)
    {
        Transform windowTr = GetUIGameObject("g25_2_0_Window");

        if (type == 3)
        {
            LeanTween.moveLocal(windowTr.gameObject, new Vector3(316f, 108f, 0f), 0.2f);
        }
    }
}

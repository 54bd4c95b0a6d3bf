/*
 * Shows a scrolling list of reward rows for one reward group, with up to ten reward slots per row.
 * InitUI stores the group in mRewardType and calls UpdateList. UpdateList loads the GWarReward row
 * keys for that group into a reusable grid, one cell per key. As each cell is filled, the handlers
 * registered in InitUIManager receive that key as keyValue. Per-slot wrappers forward a 1-based
 * slot index to four shared helpers, which follow the row's GWARREWARD_TYPE into the Billing table
 * and read that slot's type, ID and count columns. The icon helper also registers press and
 * release tooltip events: a press opens a detail popup and a release closes any of the three
 * popups.
 */
using UnityEngine;
using System.Collections.Generic;

using LanvoTra.PlayerData;

/// <summary>
/// Panel logic built on UIManager2; the base class supplies SpecialControlHandler, GetGameObject,
/// EventButtonAdder and Release, which this class uses.
/// </summary>
public class CSG48_4 : UIManager2
{
    /// <summary>
    /// Group value matched against the GWARREWARD_GROUP column. Only InitUI sets it, so UpdateList
    /// run before InitUI searches with the default 0.
    /// </summary>
    private long mRewardType;

    protected override void OnDestroy()
    {
        Release();
    }

    /// <summary>
    /// The close button is bound to this method by name in InitButtonHandler, so renaming it also
    /// means changing that string.
    /// </summary>
    public override void OnBackButton()
    {
        base.OnBackButton();
    }

    /// <summary>
    /// Maps each control name to the callback that fills that control. Each callback returns a
    /// string and sets resultType to say whether the string is text or an image name. In the slot
    /// controls, the digit after "_3_" is the slot number 0 to 9, matching the wrapper number. The
    /// digit after that picks the part: 1 rarity, 2 icon, 3 amount, 4 grade.
    /// </summary>
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g48_4_1_1_0_Label", Onxxx_g46_10_1_1_0_Label);
        SpecialControlHandler.Add("g48_4_1_2_1_2_Label", Onxxx_g46_10_1_2_1_2_Label);

        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_1_Name", Onxxx_RewardName);

        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_0_1_Rarity", Onxxx_RewardItem0Rarity);
        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_1_1_Rarity", Onxxx_RewardItem1Rarity);
        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_2_1_Rarity", Onxxx_RewardItem2Rarity);
        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_3_1_Rarity", Onxxx_RewardItem3Rarity);
        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_4_1_Rarity", Onxxx_RewardItem4Rarity);
        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_5_1_Rarity", Onxxx_RewardItem5Rarity);
        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_6_1_Rarity", Onxxx_RewardItem6Rarity);
        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_7_1_Rarity", Onxxx_RewardItem7Rarity);
        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_8_1_Rarity", Onxxx_RewardItem8Rarity);
        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_9_1_Rarity", Onxxx_RewardItem9Rarity);

        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_0_2_Icon", Onxxx_RewardItem0Icon);
        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_1_2_Icon", Onxxx_RewardItem1Icon);
        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_2_2_Icon", Onxxx_RewardItem2Icon);
        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_3_2_Icon", Onxxx_RewardItem3Icon);
        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_4_2_Icon", Onxxx_RewardItem4Icon);
        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_5_2_Icon", Onxxx_RewardItem5Icon);
        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_6_2_Icon", Onxxx_RewardItem6Icon);
        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_7_2_Icon", Onxxx_RewardItem7Icon);
        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_8_2_Icon", Onxxx_RewardItem8Icon);
        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_9_2_Icon", Onxxx_RewardItem9Icon);

        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_0_3_Label", Onxxx_RewardItem0Amount);
        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_1_3_Label", Onxxx_RewardItem1Amount);
        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_2_3_Label", Onxxx_RewardItem2Amount);
        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_3_3_Label", Onxxx_RewardItem3Amount);
        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_4_3_Label", Onxxx_RewardItem4Amount);
        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_5_3_Label", Onxxx_RewardItem5Amount);
        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_6_3_Label", Onxxx_RewardItem6Amount);
        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_7_3_Label", Onxxx_RewardItem7Amount);
        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_8_3_Label", Onxxx_RewardItem8Amount);
        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_9_3_Label", Onxxx_RewardItem9Amount);

        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_0_4_Grade", Onxxx_RewardItem0Grade);
        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_1_4_Grade", Onxxx_RewardItem1Grade);
        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_2_4_Grade", Onxxx_RewardItem2Grade);
        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_3_4_Grade", Onxxx_RewardItem3Grade);
        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_4_4_Grade", Onxxx_RewardItem4Grade);
        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_5_4_Grade", Onxxx_RewardItem5Grade);
        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_6_4_Grade", Onxxx_RewardItem6Grade);
        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_7_4_Grade", Onxxx_RewardItem7Grade);
        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_8_4_Grade", Onxxx_RewardItem8Grade);
        SpecialControlHandler.Add("g48_4_1_2_0_1_0_0_3_9_4_Grade", Onxxx_RewardItem9Grade);


        // Runs after every control handler is registered, so the close button is wired last.
        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        // The handler is given as a method name string, not a delegate, so the compiler does not
        // check it.
        EventButtonAdder("g48_4_1_1_1_CloseBtn", "OnBackButton");
    }

    /// <summary>
    /// Rebuilds the grid from mRewardType, so it can be called again to refresh the list. It
    /// returns without doing anything if the grid object or its UIReuseGrid component is missing.
    /// </summary>
    public void UpdateList()
    {
        GameObject scrollObj = GetGameObject("g48_4_1_2_0_1_0_Grid");
        if (scrollObj == null)
            return;

        UIReuseGrid grid = scrollObj.GetComponent<UIReuseGrid>();
        if (grid == null)
            return;

        // The grid is initialised only on the first call; later calls reuse the existing setup.
        if(grid.IsInit() == false)
            grid.InitData(null);

        // Clears the previous group's cells first; without this, rows from an earlier InitUI would
        // stay above the new ones.
        grid.ClearItem(false);

        // Each key is a GWarReward row key. It becomes the cell's key value, which the slot
        // handlers later receive as keyValue. An empty list leaves an empty grid.
        List<long> keyList = GetRewardTIDList(mRewardType);
        for (int i = 0; i < keyList.Count; i++)
        {
            UIReuseContentsData data = new UIReuseContentsData();
            data.SetKeyValue(keyList[i]);
            grid.AddItem(data, false);
        }
        // Cells are added first and then refreshed together in one pass, which is when the
        // registered control handlers run.
        grid.UpdateAllCellData();

        var scrollView = grid.GetComponentInParent<UIReuseScrollView>();
        // Uses Unity's object truth test, so the scroll reset is skipped if no UIReuseScrollView
        // is found above the grid.
        if (scrollView)
        {
            scrollView.ResetPosition();
        }
    }

    #region SpecialControlHandler

    /// <summary>
    /// Fixed localized caption; all arguments are ignored.
    /// </summary>
    string Onxxx_g46_10_1_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string retStr = CSUtils.GetLocalString("CSG48_4__1");
        return retStr;
    }

    /// <summary>
    /// Second fixed localized caption; like the first, it does not depend on the cell key.
    /// </summary>
    string Onxxx_g46_10_1_2_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string retStr = CSUtils.GetLocalString("CSG48_4__2");
        return retStr;
    }

    /// <summary>
    /// A key of zero or less gives an empty name; any positive key is formatted by GetRewardName.
    /// </summary>
    string Onxxx_RewardName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string retStr = string.Empty;
        if (keyValue > 0)
        {
            retStr = GetRewardName(keyValue);
        }
        return retStr;
    }

    #region Rarity
    /// <summary>
    /// Rarity wrappers for slots 0 to 9. Each passes slot number plus one, so slot 0 reads the
    /// Billing columns ending in _1 and slot 9 reads those ending in _10.
    /// </summary>
    string Onxxx_RewardItem0Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 1, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_RewardItem1Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 2, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_RewardItem2Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 3, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_RewardItem3Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 4, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_RewardItem4Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 5, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_RewardItem5Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 6, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_RewardItem6Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 7, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_RewardItem7Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 8, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_RewardItem8Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 9, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_RewardItem9Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 10, KeyVar, keyValue, out resultType, par1);
    }
    #endregion

    #region Icon
    /// <summary>
    /// Icon wrappers use the same offset: slot 4 reads BILL_ITEM_TYPE_5 and BILL_ITEM_5. The index
    /// also becomes the tooltip event index for that slot.
    /// </summary>
    string Onxxx_RewardItem0Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 1, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_RewardItem1Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 2, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_RewardItem2Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 3, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_RewardItem3Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 4, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_RewardItem4Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 5, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_RewardItem5Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 6, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_RewardItem6Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 7, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_RewardItem7Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 8, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_RewardItem8Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 9, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_RewardItem9Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 10, KeyVar, keyValue, out resultType, par1);
    }
    #endregion

    #region Amount
    /// <summary>
    /// Amount wrappers map slot N to column suffix N+1, so slot 2 reads BILL_ITEM_COUNT_3.
    /// </summary>
    string Onxxx_RewardItem0Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 1, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_RewardItem1Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 2, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_RewardItem2Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 3, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_RewardItem3Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 4, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_RewardItem4Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 5, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_RewardItem5Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 6, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_RewardItem6Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 7, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_RewardItem7Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 8, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_RewardItem8Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 9, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_RewardItem9Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 10, KeyVar, keyValue, out resultType, par1);
    }
    #endregion

    #region Grade
    /// <summary>
    /// Grade wrappers map slot N to column suffix N+1, the same as the other three groups.
    /// </summary>
    string Onxxx_RewardItem0Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemGrade(cgo, 1, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_RewardItem1Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemGrade(cgo, 2, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_RewardItem2Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemGrade(cgo, 3, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_RewardItem3Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemGrade(cgo, 4, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_RewardItem4Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemGrade(cgo, 5, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_RewardItem5Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemGrade(cgo, 6, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_RewardItem6Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemGrade(cgo, 7, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_RewardItem7Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemGrade(cgo, 8, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_RewardItem8Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemGrade(cgo, 9, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_RewardItem9Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemGrade(cgo, 10, KeyVar, keyValue, out resultType, par1);
    }
    #endregion

    #region Utilty
    /// <summary>
    /// Returns the grade background image only for ITEM rewards. MONEY and CMD slots, non-positive
    /// keys and rows with no positive GWARREWARD_TYPE all return an empty image name.
    /// </summary>
    string Onxxx_RewardItemRarity(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        string retStr = string.Empty;
        if (keyValue > 0)
        {
            // Two-step lookup: the reward row's GWARREWARD_TYPE value is used as the Billing row
            // key, and the slot's columns are read from that row.
            long rewardType = CSVDataParser.Instance.GetCSVIntData("GWarReward", "GWARREWARD_TYPE", keyValue);
            if( rewardType > 0 )
            {
                long itemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_"+index, rewardType);
                long itemID = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_"+index, rewardType);

                if (itemType == (long)eItemType.ITEM)
                {
                    retStr = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(itemID);
                }
            }
        }
        return retStr;
    }

    /// <summary>
    /// Chooses the icon source by slot type: item icon for ITEM, money icon for MONEY (the ID cast
    /// to MoneyType), command icon for CMD. Any other type gives an empty image name.
    /// </summary>
    string Onxxx_RewardItemIcon(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        string retStr = string.Empty;
        if (keyValue > 0)
        {
            long rewardType = CSVDataParser.Instance.GetCSVIntData("GWarReward", "GWARREWARD_TYPE", keyValue);
            if( rewardType > 0)
            {
                long itemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_"+index, rewardType);
                long itemID = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_"+index, rewardType);

                if (itemType == (long)eItemType.ITEM)
                {
                    retStr = CSItemBasicInfo.Instance.GetItemIconName_TID(itemID);
                }
                else if (itemType == (long)eItemType.MONEY)
                {
                    retStr = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((LanvoTra.MoneyType)itemID);
                }
                else if (itemType == (long)eItemType.CMD)
                {
                    retStr = CSCMDBasicInfo.Instance.GetCMDIconName_TID(itemID);
                }

                // This runs each time the cell is filled, so registrations on cgo are removed
                // before the press and release pair is added again. The registration happens
                // whenever rewardType is positive, even when the slot type matched no branch
                // above.
                TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
                // The callback names are strings that must match OnPressSelectUI and
                // OnReleaseSelectUI below, whose long argument is used as the same 1-based Billing
                // column index.
                TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
            }
        }
        return retStr;
    }

    /// <summary>
    /// Reads the slot's BILL_ITEM_COUNT column and formats it with GetString_Currency. ITEM, MONEY
    /// and CMD slots are formatted the same way; any other type, or a missing row, shows an empty
    /// label.
    /// </summary>
    string Onxxx_RewardItemAmount(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string retStr = string.Empty;
        if (keyValue > 0)
        {
            long rewardType = CSVDataParser.Instance.GetCSVIntData("GWarReward", "GWARREWARD_TYPE", keyValue);
            if (rewardType > 0)
            {                
                long itemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_"+index, rewardType);
                long itemID = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_"+index, rewardType);
                long itemValue = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_COUNT_"+index, rewardType);

                if (itemType == (long)eItemType.ITEM)
                {
                    retStr = CSUtils.Instance.GetString_Currency(itemValue);
                }
                else if (itemType == (long)eItemType.MONEY)
                {
                    retStr = CSUtils.Instance.GetString_Currency(itemValue);
                }
                else if (itemType == (long)eItemType.CMD)
                {
                    retStr = CSUtils.Instance.GetString_Currency(itemValue);
                }
            }
        }
        return retStr;
    }

    /// <summary>
    /// Returns an empty string and sets no result type. Its real output is the side effect of
    /// updating the star grid on a_GO.
    /// </summary>
    string Onxxx_RewardItemGrade(GameObject a_GO, long index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        long itemGrade = 0;
        long evolutionLevel = 0;
        if (a_KeyValue > 0)
        {
            long rewardType = CSVDataParser.Instance.GetCSVIntData("GWarReward", "GWARREWARD_TYPE", a_KeyValue);
            if (rewardType > 0)
            {
                long itemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_"+index, rewardType);
                long itemID = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_"+index, rewardType);

                if (itemType == (long)eItemType.ITEM)
                {
                    long classType = CSItemBasicInfo.Instance.GetItemType_TID(itemID);
                    // Material items keep grade 0, so they show no stars. MONEY slots have no
                    // branch and also stay at 0.
                    if (!CSItemBasicInfo.Instance.IsMaterialType(itemID))
                        itemGrade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(itemID);
                }
                else if (itemType == (long)eItemType.CMD)
                {
                    itemGrade = CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(itemID);
                }
            }
        }
        // Called outside the key checks, so empty cells and rows without a valid type still get
        // the grid reset to grade 0.
        TSingleton<CSUIManagerUtils>.Instance.UpdateStarGrid(a_GO, itemGrade, evolutionLevel, string.Empty, string.Empty);
        return string.Empty;
    }
    #endregion
    #endregion

    #region TooptipManager
    /// <summary>
    /// Rebuilds the same lookup chain from the pressed cell's UIContents key value, using the slot
    /// index registered in Onxxx_RewardItemIcon. It then opens the popup that matches the slot
    /// type.
    /// </summary>
    void OnPressSelectUI(GameObject a_GO, long index)
    {
        var contents = a_GO.GetComponent<UIContents>();
        long keyName = contents.GetKeyname();
        long keyValue = contents.GetKeyValue();

        if (keyValue > 0)
        {
            long rewardType = CSVDataParser.Instance.GetCSVIntData("GWarReward", "GWARREWARD_TYPE", keyValue);
            if (rewardType > 0)
            {
                long itemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_" + index, rewardType);
                long itemID = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_" + index, rewardType);

                if (itemType == (long)eItemType.MONEY)
                {
                    // The popup is cast to CSS4_1; the cast gives null if another type is
                    // returned, and the null check skips setting text.
                    CSS4_1 money = TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true, false) as CSS4_1;
                    if (money != null)
                    {
                        // Only gold, soulstone and jello get description text. Other currency IDs
                        // leave the opened popup without text set.
                        if (itemID == (long)eCurrencyType.MONEY_GOLD)
                        {
                            money.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc((LanvoTra.MoneyType)eCurrencyType.MONEY_GOLD));
                        }
                        else if (itemID == (long)eCurrencyType.MONEY_SOULSTONE)
                        {
                            money.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc((LanvoTra.MoneyType)eCurrencyType.MONEY_SOULSTONE));
                        }
                        else if (itemID == (long)eCurrencyType.MONEY_JELLO)
                        {
                            money.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc((LanvoTra.MoneyType)eCurrencyType.MONEY_JELLO));
                        }
                    }
                }
                else if (itemType == (long)eItemType.ITEM)
                {
                    // Item and command details open different popups, each given the slot's
                    // Billing item ID.
                    TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, itemID, false);
                }
                else if (itemType == (long)eItemType.CMD)
                {
                    TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0, itemID, false);
                }
            }
        }
    }

    /// <summary>
    /// Ignores which slot was released and closes every one of the three popups that is open.
    /// Checking each first avoids closing a popup that is not open.
    /// </summary>
    void OnReleaseSelectUI(GameObject a_GO, long a_Index)
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_4"))
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_4");
        }
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6"))
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
        }
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_1"))
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_1");
        }
    }
    #endregion

    #region function
    /// <summary>
    /// Collects the keys of GWarReward rows whose GWARREWARD_GROUP text equals the group number as
    /// a string; for example, group 2 matches rows holding "2".
    /// </summary>
    private List<long> GetRewardTIDList( long rewardType )
    {
        List<long> keyList = new List<long>();
        keyList = CSVDataParser.Instance.GetColumnSameList("GWarReward", "GWARREWARD_GROUP", rewardType.ToString());
        return keyList;
    }

    /// <summary>
    /// Builds the display name by filling the localized template with three values: the type text,
    /// the league name and the rank. Only group 2 sets a type text; every other group passes an
    /// empty string.
    /// </summary>
    private string GetRewardName( long rewardTID )
    {
        string desc = string.Empty;
        string rewardType = string.Empty;
        string rewardLeague = string.Empty;

        desc = CSUtils.GetLocalString("CSG48_4__3");
        long rewardGroupId = CSVDataParser.Instance.GetCSVIntData("GWarReward", "GWARREWARD_GROUP", rewardTID);
        if (rewardGroupId == 1)
        {
        }
        else if (rewardGroupId == 2)
        {
            rewardType = CSUtils.GetLocalString("CSG48_4__4");
        }
        // Both numbers come from the key's last two decimal digits. For key 1234, (1234 % 100) /
        // 10 = 34 / 10 = 3 gives the league number and 1234 % 10 = 4 gives the rank.
        long rewardLeagueNum = (rewardTID % 100) / 10;
        long rewardRank = rewardTID % 10;

        rewardLeague = GuildManager.Instance.GetStrGWarLeagueByLeagueNum( rewardLeagueNum );
        // string.Format ignores arguments the template does not use. If the template refers to a
        // fourth or higher placeholder, the call throws FormatException.
        desc = string.Format(desc, rewardType, rewardLeague, rewardRank);

        return desc;
    }
    #endregion

    #region Set
    /// <summary>
    /// Public entry point. It sets the group before rebuilding the list, because UpdateList reads
    /// mRewardType; calling it again with another group replaces the rows.
    /// </summary>
    public void InitUI( long type )
    {
        mRewardType = type;
        UpdateList();
    }
    #endregion
}

/*
 * Shows the rewards for one raid boss at one level as a scrolling list, and fills each cell from
 * RaidRandomReward CSV rows. InitUI stores the boss position ID and the level in two fields, then
 * calls UpdateList. UpdateList picks the matching rows through GetRewardInfoTIDList and adds each
 * row ID to a UIReuseGrid as a cell key value. InitUIManager maps named child controls to handlers
 * that take such a row ID as keyValue and return a localized title, a rank name, or the rarity
 * background, icon, amount and grade stars for up to ten reward slots. Each slot handler reads the
 * slot's rate column first and draws nothing when the rate is not positive, and the icon handler
 * also registers the press and release tooltip events that open and close a detail popup.
 */
using System.Collections.Generic;
using UnityEngine;
using CSEnum;

public class CSG46_10 : UIManager2
{
    /// <summary>
    /// Boss position ID compared with RAIDRANDOM_REWARD_TPOS_ID. It stays 0 until InitUI sets it,
    /// so an UpdateList call made before InitUI filters on 0.
    /// </summary>
    private long m_BossTposID = 0;
    /// <summary>
    /// Boss level tested against each row's ENEMYLV_FROM to ENEMYLV_TO range. InitUI sets it and
    /// defaults it to 1.
    /// </summary>
    private long m_BossLevel = 0;
    
    public CSG46_10() { }

    /// <summary>
    /// Destruction only forwards to the inherited Release.
    /// </summary>
    protected override void OnDestroy() { Release(); }
    public override void OnBackButton()
    {
       base.OnBackButton();
    }

    /// <summary>
    /// Binds each named child control to the handler that supplies its text or image name, so each
    /// key string must match the control name in the layout. The ten reward slots share one
    /// pattern: in the ..._3_S_K_ part of a name, S is the slot 0 to 9 and K picks the part, with 1
    /// for the rarity background, 2 for the icon, 3 for the amount label and 4 for the grade stars.
    /// </summary>
    protected override void InitUIManager()
    {
        // The window title and the second header label use fixed localized strings and do not
        // depend on any row.
        SpecialControlHandler.Add("g46_10_1_1_0_Label", Onxxx_g46_10_1_1_0_Label);
        SpecialControlHandler.Add("g46_10_1_2_1_2_Label", Onxxx_g46_10_1_2_1_2_Label);
        // Cell title for each reward row, built by GetRewardName from the row's rank type.
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_1_Name", Onxxx_RewardName);
        // The slot digit S in the control name selects handler RewardItemS, and that handler
        // passes S+1 as the CSV column suffix. For example, the slot 0 rarity control reads
        // RAIDRANDOM_REWARD_RATE_1 and RAIDRANDOM_REWARD_CLASS_TYPE_1, and slot 9 reads the
        // columns ending in _10.
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_0_1_Rarity", Onxxx_RewardItem0Rarity);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_1_1_Rarity", Onxxx_RewardItem1Rarity);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_2_1_Rarity", Onxxx_RewardItem2Rarity);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_3_1_Rarity", Onxxx_RewardItem3Rarity);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_4_1_Rarity", Onxxx_RewardItem4Rarity);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_5_1_Rarity", Onxxx_RewardItem5Rarity);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_6_1_Rarity", Onxxx_RewardItem6Rarity);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_7_1_Rarity", Onxxx_RewardItem7Rarity);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_8_1_Rarity", Onxxx_RewardItem8Rarity);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_9_1_Rarity", Onxxx_RewardItem9Rarity);
        // Icon controls for slots 0 to 9. The icon handler is also where the tooltip events are
        // attached, so a slot without a positive rate gets no tooltip.
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_0_2_Icon", Onxxx_RewardItem0Icon);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_1_2_Icon", Onxxx_RewardItem1Icon);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_2_2_Icon", Onxxx_RewardItem2Icon);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_3_2_Icon", Onxxx_RewardItem3Icon);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_4_2_Icon", Onxxx_RewardItem4Icon);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_5_2_Icon", Onxxx_RewardItem5Icon);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_6_2_Icon", Onxxx_RewardItem6Icon);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_7_2_Icon", Onxxx_RewardItem7Icon);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_8_2_Icon", Onxxx_RewardItem8Icon);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_9_2_Icon", Onxxx_RewardItem9Icon);
        // Amount labels for slots 0 to 9, formatted through GetString_Currency.
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_0_3_Label", Onxxx_RewardItem0Amount);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_1_3_Label", Onxxx_RewardItem1Amount);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_2_3_Label", Onxxx_RewardItem2Amount);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_3_3_Label", Onxxx_RewardItem3Amount);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_4_3_Label", Onxxx_RewardItem4Amount);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_5_3_Label", Onxxx_RewardItem5Amount);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_6_3_Label", Onxxx_RewardItem6Amount);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_7_3_Label", Onxxx_RewardItem7Amount);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_8_3_Label", Onxxx_RewardItem8Amount);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_9_3_Label", Onxxx_RewardItem9Amount);
        // Grade star rows for slots 0 to 9. These handlers switch child sprites on and off
        // directly and return no text.
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_0_4_Grade", Onxxx_RewardItem0Grade);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_1_4_Grade", Onxxx_RewardItem1Grade);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_2_4_Grade", Onxxx_RewardItem2Grade);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_3_4_Grade", Onxxx_RewardItem3Grade);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_4_4_Grade", Onxxx_RewardItem4Grade);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_5_4_Grade", Onxxx_RewardItem5Grade);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_6_4_Grade", Onxxx_RewardItem6Grade);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_7_4_Grade", Onxxx_RewardItem7Grade);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_8_4_Grade", Onxxx_RewardItem8Grade);
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_9_4_Grade", Onxxx_RewardItem9Grade);

        InitButtonHandler();
    }

    /// <summary>
    /// Routes the close button to OnBackButton by passing the method name as a string, so that
    /// string must stay in step with the method's name.
    /// </summary>
    protected void InitButtonHandler()
    {
        EventButtonAdder("g46_10_1_1_1_CloseBtn", "OnBackButton");
    }

    /// <summary>
    /// Rebuilds the list from scratch. It returns quietly if the grid object or its UIReuseGrid
    /// component is missing, initialises the grid only once, clears the old cells, adds one cell
    /// per row ID, refreshes all cells and then resets the scroll position.
    /// </summary>
    public void UpdateList()
    {
        GameObject listGo = GetGameObject("g46_10_1_2_0_1_0_Grid");
        if (listGo == null)
        {
            return;
        }

        UIReuseGrid uiReuseGrid = listGo.GetComponent<UIReuseGrid>();
        if (uiReuseGrid == null)
        {
            return;
        }
        // InitData runs only the first time, so later InitUI calls reuse the same grid setup and
        // only swap its contents.
        if (uiReuseGrid.IsInit() == false)
        {
            uiReuseGrid.InitData(null);
        }
        // Clearing before adding keeps cells from an earlier boss or level out of the new list.
        uiReuseGrid.ClearItem(false);

        // The order of this list is the display order: the LAST_NAME_RANK row first, then the
        // MAX_RANK row, then the RANK_RANK rows in CSV order.
        List<long> tidList = GetRewardInfoTIDList(m_BossTposID, m_BossLevel);
        for (int i = 0; i < tidList.Count; ++i)
        {
            // Each cell carries only the row ID as its key value, and every handler reads
            // everything else from the CSV using that ID.
            UIReuseContentsData data = new UIReuseContentsData();
            data.SetKeyValue(tidList[i]);
            
            uiReuseGrid.AddItem(data, false);
        }

        // All cells are refreshed in one pass after the loop, once every row ID is in the grid.
        uiReuseGrid.UpdateAllCellData();

        // ResetPosition runs only when a UIReuseScrollView sits on the grid or on one of its
        // parents. Without one, the list keeps its previous scroll offset.
        UIReuseScrollView scroll = uiReuseGrid.GetComponentInParent<UIReuseScrollView>();
        if (scroll) {
            scroll.ResetPosition();
        }
    }

    #region UI Data Init

    /// <summary>
    /// Fixed title text. The StringName result type marks the return value as display text, while
    /// the image handlers below use ImageName.
    /// </summary>
    private string Onxxx_g46_10_1_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strResult = CSUtils.GetLocalString("CSG46_10__1");
        return strResult;
    }

    /// <summary>
    /// Same pattern as the title, with a different localized key.
    /// </summary>
    private string Onxxx_g46_10_1_2_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strResult = CSUtils.GetLocalString("CSG46_10__5");
        return strResult;
    }

    /// <summary>
    /// A row ID of 0 or less gives an empty title, and a positive ID is resolved by GetRewardName.
    /// </summary>
    private string Onxxx_RewardName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string strResult = string.Empty;
        if (keyValue > 0)
        {
            strResult = GetRewardName(keyValue);
        }
        return strResult;
    }

    /// <summary>
    /// Slot 0 maps to CSV column suffix 1. The nine handlers after it shift the same way, up to
    /// slot 9 and suffix 10.
    /// </summary>
    private string Onxxx_RewardItem0Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 1, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem1Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 2, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem2Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 3, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem3Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 4, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem4Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 5, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem5Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 6, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem6Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 7, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem7Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 8, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem8Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 9, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem9Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 10, KeyVar, keyValue, out resultType, par1);
    }

    /// <summary>
    /// Icon slots use the same S+1 suffix mapping as the rarity slots.
    /// </summary>
    private string Onxxx_RewardItem0Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 1, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem1Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 2, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem2Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 3, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem3Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 4, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem4Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 5, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem5Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 6, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem6Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 7, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem7Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 8, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem8Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 9, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem9Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 10, KeyVar, keyValue, out resultType, par1);
    }

    /// <summary>
    /// Amount slots use the same S+1 suffix mapping.
    /// </summary>
    private string Onxxx_RewardItem0Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 1, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem1Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 2, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem2Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 3, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem3Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 4, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem4Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 5, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem5Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 6, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem6Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 7, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem7Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 8, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem8Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 9, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem9Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 10, KeyVar, keyValue, out resultType, par1);
    }

    /// <summary>
    /// Grade slots use the same S+1 suffix mapping and pass the control itself, whose children are
    /// the star sprites.
    /// </summary>
    private string Onxxx_RewardItem0Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemGrade(cgo, 1, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem1Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemGrade(cgo, 2, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem2Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemGrade(cgo, 3, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem3Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemGrade(cgo, 4, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem4Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemGrade(cgo, 5, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem5Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemGrade(cgo, 6, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem6Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemGrade(cgo, 7, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem7Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemGrade(cgo, 8, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem8Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemGrade(cgo, 9, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem9Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemGrade(cgo, 10, KeyVar, keyValue, out resultType, par1);
    }

    /// <summary>
    /// Returns the grade background image name for one reward slot, and only for MATERIAL_ITEM
    /// rewards. Money, costume and any other reward type get an empty name, and so does a
    /// non-positive row ID or a non-positive rate.
    /// </summary>
    private string Onxxx_RewardItemRarity(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        string strResult = string.Empty;
        if (keyValue > 0)
        {
            // The rate column gates the slot: a rate of 0 or less means the slot shows nothing,
            // and the type and ID columns are then not read.
            long rate = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_RATE_" + index, keyValue);
            if (rate > 0)
            {
                long itemType = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_CLASS_TYPE_" + index, keyValue);
                // DEATIL_TYPE holds the reward's own ID. The code reads it as an item TID, a money
                // type or a costume TID, depending on CLASS_TYPE.
                long rewardTID = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_DEATIL_TYPE_" + index, keyValue);
                // 코스튬이 아닌 아이템만 등급 BG 보이기
                if (itemType == (long)GDE_RAIDRANDOM_REWARD.E_CLASS_TYPE.MATERIAL_ITEM)
                {
                    strResult = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(rewardTID);
                }
            }
        }
        return strResult;
    }

    /// <summary>
    /// Picks the icon by reward type: the item icon for MATERIAL_ITEM, the money icon for MONEY
    /// with the ID cast to MoneyType, and the costume icon for COSTUME_ITEM. Any other type yields
    /// an empty name.
    /// </summary>
    private string Onxxx_RewardItemIcon(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        string strResult = string.Empty;
        if (keyValue > 0)
        {
            long rate = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_RATE_" + index, keyValue);
            if (rate > 0)
            {
                long itemType = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_CLASS_TYPE_" + index, keyValue);
                long rewardTID = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_DEATIL_TYPE_" + index, keyValue);
                if (itemType == (long)GDE_RAIDRANDOM_REWARD.E_CLASS_TYPE.MATERIAL_ITEM)
                {
                    strResult = CSItemBasicInfo.Instance.GetItemIconName_TID(rewardTID);
                }
                else if (itemType == (long)GDE_RAIDRANDOM_REWARD.E_CLASS_TYPE.MONEY)
                {
                    // The cast relies on MONEY rows storing a MoneyType value in DEATIL_TYPE.
                    strResult = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((LanvoTra.MoneyType)rewardTID);
                }
                else if (itemType == (long)GDE_RAIDRANDOM_REWARD.E_CLASS_TYPE.COSTUME_ITEM)
                {
                    strResult = CSCMDBasicInfo.Instance.GetCMDIconName_TID(rewardTID);
                }

                // Events already on cgo are dropped first. Press and release are then bound by
                // method name to this window's handlers, and the 1-based slot index is passed
                // along so that OnPressSelectUI reads the same columns. This happens for any
                // positive rate, even when the reward type matched none of the branches above.
                TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
                TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
            }
        }

        return strResult;
    }

    /// <summary>
    /// Each of the three known reward types formats the COUNT column the same way through
    /// GetString_Currency. An unknown type, a non-positive row ID or a non-positive rate leaves the
    /// label empty.
    /// </summary>
    private string Onxxx_RewardItemAmount(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string strResult = string.Empty;
        if (keyValue > 0)
        {
            long rate = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_RATE_" + index, keyValue);
            if (rate > 0)
            {
                long itemType = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_CLASS_TYPE_" + index, keyValue);
                long rewardTID = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_DEATIL_TYPE_" + index, keyValue);
                long rewardValue = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_COUNT_" + index, keyValue);
                if (itemType == (long)GDE_RAIDRANDOM_REWARD.E_CLASS_TYPE.MATERIAL_ITEM)
                {
                    strResult = CSUtils.Instance.GetString_Currency(rewardValue);
                }
                else if (itemType == (long)GDE_RAIDRANDOM_REWARD.E_CLASS_TYPE.MONEY)
                {
                    strResult = CSUtils.Instance.GetString_Currency(rewardValue);
                }
                else if (itemType == (long)GDE_RAIDRANDOM_REWARD.E_CLASS_TYPE.COSTUME_ITEM)
                {
                    strResult = CSUtils.Instance.GetString_Currency(rewardValue);
                }
            }
        }
        return strResult;
    }

    /// <summary>
    /// Draws grade stars for one slot by toggling the UISprite children of a_GO. It always returns
    /// an empty string with result type None, because its work is done on the sprites. Nothing
    /// happens at all when a_GO is inactive in the hierarchy.
    /// </summary>
    private string Onxxx_RewardItemGrade(GameObject a_GO, long index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        if (a_GO.activeInHierarchy)
        {
            // Passing true includes inactive children. That matters because a reused cell must
            // find the sprites an earlier call switched off, and any UISprite on a_GO itself is
            // included as well.
            UISprite[] gradeSprite = a_GO.GetComponentsInChildren<UISprite>(true);
            if (gradeSprite != null)
            {// 0~5개 까지 등급별 보여주기 위해 강화 레벨 숨기기...
                // Every sprite is hidden first, so a cell reused for another row does not keep
                // stars from its previous content. Money rewards and empty slots end up with every
                // sprite hidden.
                for(int i = 0; i < gradeSprite.Length; ++i)
                {
                    gradeSprite[i].gameObject.SetActive(false);
                }

                if (a_KeyValue > 0)
                {
                    // grade is how many sprites to show, and cur_grade is how many of those get
                    // Common_1034 instead of Common_1033. cur_grade stays 0 here, so for a grade
                    // of 3, sprites 0, 1 and 2 are shown, each with Common_1033.
                    long grade = 0;
                    long cur_grade = 0;
                    long rate = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_RATE_" + index, a_KeyValue);
                    if (rate > 0)
                    {
                        long itemType = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_CLASS_TYPE_" + index, a_KeyValue);
                        long rewardTID = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_DEATIL_TYPE_" + index, a_KeyValue);
                        long rewardValue = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_COUNT_" + index, a_KeyValue);
                        if (itemType == (long)GDE_RAIDRANDOM_REWARD.E_CLASS_TYPE.MATERIAL_ITEM)
                        {
                            long item_type = CSItemBasicInfo.Instance.GetItemType_TID(rewardTID);
                            // 재료 아이템은 강화 등급이 없다.
                            if (!CSItemBasicInfo.Instance.IsMaterialType(rewardTID))
                            {
                                // 무조건 레벨 0 등급 표시하기 위해 설정
                                grade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(rewardTID);
                            }
                        }
                        else if (itemType == (long)GDE_RAIDRANDOM_REWARD.E_CLASS_TYPE.COSTUME_ITEM)
                        {
                            // 무조건 레벨 0 등급 표시하기 위해 설정
                            grade = CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(rewardTID);
                        }
                    }

                    // Stars are shown only when a_GO has a UIGrid. Setting repositionNow makes the
                    // grid lay out its visible children again after the toggling.
                    UIGrid grid = a_GO.GetComponent<UIGrid>();
                    if (grid != null)
                    {
                        // Sprites are switched on by index from 0, so grade must not exceed the
                        // number of UISprite children found above.
                        for (int i = 0; i < grade; ++i)
                        {
                            gradeSprite[i].gameObject.SetActive(true);
                            if (cur_grade > i)
                            {
                                TSingleton<CSUtilManager>.Instance.SetUISprite(gradeSprite[i].gameObject, "Common_1034");
                            }
                            else
                            {
                                TSingleton<CSUtilManager>.Instance.SetUISprite(gradeSprite[i].gameObject, "Common_1033");
                            }
                        }
                        grid.repositionNow = true;
                    }
                }
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Runs when a reward icon is pressed, with the 1-based slot index given at registration. It
    /// reads the row ID from the pressed object and opens a popup by reward type: s4_1 with a
    /// resource description for MONEY, s4_6 for MATERIAL_ITEM and s4_4 for COSTUME_ITEM. The last
    /// two receive the reward ID as their value.
    /// </summary>
    void OnPressSelectUI(GameObject a_GO, long index)
    {
        // The pressed object must carry a UIContents, whose key value is the row ID set for that
        // cell.
        UIContents contents = a_GO.GetComponent<UIContents>();
        long keyname = contents.GetKeyname();
        long keyValue = contents.GetKeyValue();

        if (keyValue > 0)
        {
            long rate = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_RATE_" + index, keyValue);
            if (rate > 0)
            {
                long itemType = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_CLASS_TYPE_" + index, keyValue);
                long rewardTID = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_DEATIL_TYPE_" + index, keyValue);
                if (itemType == (long)GDE_RAIDRANDOM_REWARD.E_CLASS_TYPE.MONEY)
                {
                    // The s4_1 popup opens before the ID is checked, so a MONEY ID other than 20,
                    // 40 or 10 opens it without setting any text.
                    CSS4_1 tooltip = TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true, false) as CSS4_1;
                    if (tooltip != null)
                    {
                        // The three branches make the same call, and only IDs 20, 40 and 10 reach
                        // SetText.
                        if (rewardTID == 20)
                        {
                            tooltip.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc((LanvoTra.MoneyType)rewardTID));
                        }
                        else if (rewardTID == 40)
                        {
                            tooltip.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc((LanvoTra.MoneyType)rewardTID));
                        }
                        else if (rewardTID == 10)
                        {
                            tooltip.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc((LanvoTra.MoneyType)rewardTID));
                        }
                    }
                }
                else if (itemType == (long)GDE_RAIDRANDOM_REWARD.E_CLASS_TYPE.MATERIAL_ITEM)
                {
                    TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, rewardTID, false);
                }
                else if (itemType == (long)GDE_RAIDRANDOM_REWARD.E_CLASS_TYPE.COSTUME_ITEM)
                {
                    TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0, rewardTID, false);
                }
            }
        }
    }

    /// <summary>
    /// Closes whichever of the three popups is open. The slot index is not needed because all three
    /// popups are checked.
    /// </summary>
    void OnReleaseSelectUI(GameObject a_GO, long a_Index)
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_4")) TSingleton<UIPrefabManager>.Instance.UIClose("s4_4");
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6")) TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_1")) TSingleton<UIPrefabManager>.Instance.UIClose("s4_1");
    }

    /// <summary>
    /// Collects the row IDs whose TPOS_ID equals a_tposID and whose enemy level range contains
    /// a_BossLevel. RANK_RANK rows are kept in CSV order. For LAST_NAME_RANK and MAX_RANK only one
    /// row each is kept, the last one found, and both are moved to the front. Rows of any other
    /// rank type are dropped.
    /// </summary>
    private List<long> GetRewardInfoTIDList(long a_tposID, long a_BossLevel)
    {
        List<long> list = new List<long>();

        // A value of 0 means no such row was found, so the inserts below depend on real row IDs
        // being positive.
        long normalRewardTID = 0;
        long nextRewardTID = 0;
        // The position ID is compared as a string because GetColumnSameList takes its match value
        // that way.
        List<long> tpisIDList = CSVDataParser.Instance.GetColumnSameList("RaidRandomReward", "RAIDRANDOM_REWARD_TPOS_ID", a_tposID.ToString());
        for (int i = 0; i < tpisIDList.Count; ++i)
        {
            long onLvFrom = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_ENEMYLV_FROM", tpisIDList[i]);
            long onLvTo = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_ENEMYLV_TO", tpisIDList[i]);
            // Both bounds are inclusive: a row with FROM 10 and TO 20 matches levels 10 and 20 but
            // not 21.
            if (onLvFrom <= a_BossLevel && a_BossLevel <= onLvTo)
            {
                long groupType = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_RANK_TYPE", tpisIDList[i]);
                if (groupType == (long)GDE_RAIDRANDOM_REWARD.E_RANK_TYPE.LAST_NAME_RANK)
                {// 마지막 딜러
                    normalRewardTID = tpisIDList[i];
                }
                else if (groupType == (long)GDE_RAIDRANDOM_REWARD.E_RANK_TYPE.MAX_RANK)
                {// 최대 딜러
                    nextRewardTID = tpisIDList[i];
                }
                else if (groupType == (long)GDE_RAIDRANDOM_REWARD.E_RANK_TYPE.RANK_RANK)
                {// 랭킹 딜러
                    list.Add(tpisIDList[i]);
                }
            }
        }
        
        // MAX_RANK is inserted at index 0 first and LAST_NAME_RANK after it, so LAST_NAME_RANK
        // ends up on top. For example, with matches A RANK_RANK, B MAX_RANK, C LAST_NAME_RANK and
        // D RANK_RANK in CSV order, the result is C, B, A, D.
        if (nextRewardTID > 0)
        {// 리스트 맨 위
            list.Insert(0, nextRewardTID);
        }
        if (normalRewardTID > 0)
        {// 리스트 맨 위
            list.Insert(0, normalRewardTID);
        }

        return list;
    }

    /// <summary>
    /// Names a reward row by its rank type using localized text, and any other rank type gives an
    /// empty name. For RANK_RANK, the localized string is used as a format string with the rank
    /// text as its only argument, so any placeholder in it must be {0}.
    /// </summary>
    private string GetRewardName(long rewardTID)
    {
        string name = string.Empty;
        long groupType = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_RANK_TYPE", rewardTID);
        if (groupType == (long)GDE_RAIDRANDOM_REWARD.E_RANK_TYPE.LAST_NAME_RANK)
        {// 마지막 딜러
            name = CSUtils.GetLocalString("CSG46_10__2");
        }
        else if (groupType == (long)GDE_RAIDRANDOM_REWARD.E_RANK_TYPE.MAX_RANK)
        {// 최대 딜러
            name = CSUtils.GetLocalString("CSG46_10__3");
        }
        else if (groupType == (long)GDE_RAIDRANDOM_REWARD.E_RANK_TYPE.RANK_RANK)
        {// 랭킹 딜러
            name = CSUtils.GetLocalString("CSG46_10__4");

            long rankFrom = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_RANK_FROM", rewardTID);
            long rankTo = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_RANK_TO", rewardTID);
            string rankText = string.Empty;
            // A single rank shows one number and a range uses a tilde: FROM 1 and TO 1 give 1,
            // while FROM 4 and TO 10 give 4~10.
            if (rankFrom == rankTo)
            {
                rankText = rankFrom.ToString();
            }
            else
            {
                rankText = rankFrom + "~" + rankTo;
            }
            name = string.Format(name, rankText);
        }
        return name;
    }

    #endregion

    /// <summary>
    /// Entry point for showing the list: it stores the boss position ID and level, then rebuilds
    /// the list, with a_BossLevel defaulting to 1. Calling it again shows another boss or level,
    /// because UpdateList clears the old cells first.
    /// </summary>
    public void InitUI(long a_BossTposID, long a_BossLevel = 1)
    {
        m_BossTposID = a_BossTposID;
        m_BossLevel = a_BossLevel;

        UpdateList();
    }
}

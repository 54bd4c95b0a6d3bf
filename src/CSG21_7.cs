/*
 * Shows a popup that lists competition reward tiers read from the "CompeteReward" CSV table.
 * InitUI calls UpdateList, which collects the keys of every row in group mRewardType and hands
 * them to a reusable grid. Each grid cell's controls are then filled by the handlers registered in
 * InitUIManager, which receive that row key as keyValue. The per-slot handlers pass a fixed slot
 * number from 1 to 10 to shared helpers. Those helpers follow the row's COMPETEREWARD_TYPE into
 * the "Billing" table and read the type, id and count columns ending in that number. The icon
 * helper also hooks press and release events that open and close a detail popup for the pressed
 * reward.
 */
using System.Collections.Generic;
using UnityEngine;
using CSEnum;
using LanvoTra;

public class CSG21_7 : UIManager2
{
    // private vars
    private long mRewardType = 1;

    /// <summary>
    /// Hands cleanup to the base class's Release when Unity destroys this object.
    /// </summary>
    protected override void OnDestroy() { Release(); }

    /// <summary>
    /// The close button is bound to this method by name in InitButtonHandler, so closing the popup
    /// and the back key take the same path.
    /// </summary>
    public override void OnBackButton()
    {
        base.OnBackButton();
    }

    /// <summary>
    /// Binds control names to text or image provider methods, 43 bindings in all: two dialog
    /// labels, the reward name, and four sets of ten per-slot controls. A control name must match
    /// its prefab object exactly, or its handler is never called.
    /// </summary>
    protected override void InitUIManager()
    {
        // 다이얼로그 텍스트
        SpecialControlHandler.Add("g21_7_1_1_0_Label", Onxxx_g46_10_1_1_0_Label);
        SpecialControlHandler.Add("g21_7_1_2_1_2_Label", Onxxx_g46_10_1_2_1_2_Label);

        // 그리드 보상명
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_1_Name", Onxxx_RewardName);
        // 그리드 보상 등급 배경
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_0_1_Rarity", Onxxx_RewardItem0Rarity);
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_1_1_Rarity", Onxxx_RewardItem1Rarity);
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_2_1_Rarity", Onxxx_RewardItem2Rarity);
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_3_1_Rarity", Onxxx_RewardItem3Rarity);
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_4_1_Rarity", Onxxx_RewardItem4Rarity);
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_5_1_Rarity", Onxxx_RewardItem5Rarity);
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_6_1_Rarity", Onxxx_RewardItem6Rarity);
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_7_1_Rarity", Onxxx_RewardItem7Rarity);
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_8_1_Rarity", Onxxx_RewardItem8Rarity);
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_9_1_Rarity", Onxxx_RewardItem9Rarity);

        // 그리드 보상 아이콘
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_0_2_Icon", Onxxx_RewardItem0Icon);
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_1_2_Icon", Onxxx_RewardItem1Icon);
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_2_2_Icon", Onxxx_RewardItem2Icon);
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_3_2_Icon", Onxxx_RewardItem3Icon);
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_4_2_Icon", Onxxx_RewardItem4Icon);
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_5_2_Icon", Onxxx_RewardItem5Icon);
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_6_2_Icon", Onxxx_RewardItem6Icon);
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_7_2_Icon", Onxxx_RewardItem7Icon);
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_8_2_Icon", Onxxx_RewardItem8Icon);
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_9_2_Icon", Onxxx_RewardItem9Icon);

        // 그리드 보상 개수
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_0_3_Label", Onxxx_RewardItem0Amount);
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_1_3_Label", Onxxx_RewardItem1Amount);
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_2_3_Label", Onxxx_RewardItem2Amount);
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_3_3_Label", Onxxx_RewardItem3Amount);
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_4_3_Label", Onxxx_RewardItem4Amount);
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_5_3_Label", Onxxx_RewardItem5Amount);
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_6_3_Label", Onxxx_RewardItem6Amount);
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_7_3_Label", Onxxx_RewardItem7Amount);
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_8_3_Label", Onxxx_RewardItem8Amount);
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_9_3_Label", Onxxx_RewardItem9Amount);

        // 그리드 보상 등급
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_0_4_Grade", Onxxx_RewardItem0Grade);
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_1_4_Grade", Onxxx_RewardItem1Grade);
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_2_4_Grade", Onxxx_RewardItem2Grade);
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_3_4_Grade", Onxxx_RewardItem3Grade);
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_4_4_Grade", Onxxx_RewardItem4Grade);
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_5_4_Grade", Onxxx_RewardItem5Grade);
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_6_4_Grade", Onxxx_RewardItem6Grade);
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_7_4_Grade", Onxxx_RewardItem7Grade);
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_8_4_Grade", Onxxx_RewardItem8Grade);
        SpecialControlHandler.Add("g21_7_1_2_0_1_0_0_3_9_4_Grade", Onxxx_RewardItem9Grade);

        // Run after the control bindings so the close button is wired in the same initialization
        // pass.
        InitButtonHandler();
    }

    /// <summary>
    /// The handler is named as a string, so renaming OnBackButton would silently unbind the close
    /// button.
    /// </summary>
    protected void InitButtonHandler()
    {
        // 다이얼로그 종료 버튼
        EventButtonAdder("g21_7_1_1_1_CloseBtn", "OnBackButton");
    }

    /// <summary>
    /// Rebuilds the grid from scratch on each call. If the grid object or its UIReuseGrid is
    /// missing, it returns without changing anything.
    /// </summary>
    public void UpdateList()
    {
        GameObject container = GetGameObject("g21_7_1_2_0_1_0_Grid");
        if (container == null)
            return;

        UIReuseGrid gridComponent = container.GetComponent<UIReuseGrid>();
        if (gridComponent == null)
            return;

        // The grid's data setup runs only once, and later refreshes reuse it.
        if (false == gridComponent.IsInit())
            gridComponent.InitData();

        // Clearing first keeps repeated calls from appending a second copy of every reward row.
        gridComponent.ClearItem();

        // With mRewardType 1, this yields the keys of all CompeteReward rows whose group column
        // reads "1". An empty result leaves the grid empty.
        List<long> lstTID = GetRewardTIDList(mRewardType);
        for(int i = 0; i < lstTID.Count; i++)
        {
            // Each cell carries only the CompeteReward row key. The bound handlers read it back as
            // keyValue and look everything else up from the CSV tables.
            UIReuseContentsData contentsData = new UIReuseContentsData();
            contentsData.SetKeyValue(lstTID[i]);
            gridComponent.AddItem(contentsData, false);
        }

        // Cell contents are refreshed once, after all rows are added, rather than per AddItem.
        gridComponent.UpdateAllCellData();

        // Moves the enclosing scroll view back to its start so a rebuilt list is not shown
        // scrolled partway.
        UIReuseScrollView scrollView = gridComponent.GetComponentInParent<UIReuseScrollView>();
        if (scrollView)
            scrollView.ResetPosition();
    }
    
    // 다이얼로그 텍스트
    string Onxxx_g46_10_1_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        // Plain localized text for the dialog title label.
        resultType = ScriptNameType.StringName;
        string result = CSUtils.GetLocalString("CSG21_7__1");
        return result;
    }
    /// <summary>
    /// Second dialog label, filled from a different localized key.
    /// </summary>
    string Onxxx_g46_10_1_2_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        resultType = ScriptNameType.StringName;
        string result = CSUtils.GetLocalString("CSG21_7__3");
        return result;
    }

    // 그리드 보상명
    string Onxxx_RewardName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        // Returns the tier's rank text. Non-positive keys, such as empty cells, get an empty
        // string.
        resultType = ScriptNameType.StringName;
        string strName = string.Empty;

        if (keyValue > 0)
        {
            strName = GetRewardName(keyValue);
        }

        return strName;
    }

    // 그리드 보상 등급 배경
    string Onxxx_RewardItem0Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        // Slot 0 maps to Billing column suffix 1. Each sibling below adds one, up to slot 9
        // mapping to suffix 10.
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

    // 그리드 보상 아이콘
    string Onxxx_RewardItem0Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        // Same slot-to-suffix mapping as the rarity handlers, for example slot 3 reads
        // "BILL_ITEM_TYPE_4" and "BILL_ITEM_4".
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
    
    // 그리드 보상 개수
    string Onxxx_RewardItem0Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        // Slot 0 reads "BILL_ITEM_COUNT_1". The rest follow the same plus-one mapping.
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

    // 그리드 보상 등급
    string Onxxx_RewardItem0Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        // Slot 0 takes its stars from the type and id in Billing columns with suffix 1.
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
    
    /// <summary>
    /// Returns the grade background image for an item reward in the given slot. Currency and
    /// package rewards, and rows without a valid Billing link, return an empty image name.
    /// </summary>
    string Onxxx_RewardItemRarity(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        string strName = string.Empty;

        if (keyValue > 0)
        {
            // The CompeteReward row's type column holds the Billing row key. A value of 0 or less
            // means no Billing row and leaves the slot blank.
            long lCompeteReward_TID = CSVDataParser.Instance.GetCSVIntData("CompeteReward", "COMPETEREWARD_TYPE", keyValue);
            if (lCompeteReward_TID > 0)
            {
                // The index builds the column name, so index 4 reads "BILL_ITEM_TYPE_4" and
                // "BILL_ITEM_4" from that Billing row.
                long lIttemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_" + index, lCompeteReward_TID);
                long lItemTID = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_" + index, lCompeteReward_TID);

                // 아이템
                if (lIttemType == (long)SHOP_BILLING_ITEM_TYPE.ITEM)
                {
                    strName = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(lItemTID);
                }
            }
        }

        return strName;
    }

    /// <summary>
    /// Picks the slot's icon by Billing item type: an item icon, a currency icon, or a package
    /// icon. Any other type keeps the icon empty, but the tooltip events are still rebound.
    /// </summary>
    string Onxxx_RewardItemIcon(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        string strIcon = string.Empty;

        if (keyValue > 0)
        {
            long lCompeteReward_TID = CSVDataParser.Instance.GetCSVIntData("CompeteReward", "COMPETEREWARD_TYPE", keyValue);
            if (lCompeteReward_TID > 0)
            {
                long lIttemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_" + index, lCompeteReward_TID);
                long lItemTID = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_" + index, lCompeteReward_TID);

                // 아이템
                if (lIttemType == (long)SHOP_BILLING_ITEM_TYPE.ITEM)
                {
                    strIcon = CSItemBasicInfo.Instance.GetItemIconName_TID(lItemTID);
                }
                // 재화
                else if (lIttemType == (long)SHOP_BILLING_ITEM_TYPE.ETC)
                {
                    // For currency rewards, the Billing id column holds a MoneyType value, and the
                    // cast relies on that.
                    strIcon = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((MoneyType)lItemTID);
                }

                else if (lIttemType == (long)SHOP_BILLING_ITEM_TYPE.PACKAGE)
                {
                    strIcon = CSCMDBasicInfo.Instance.GetCMDIconName_TID(lItemTID);
                }

                // 툴팁 이벤트
                TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
                // Handlers are registered by method name on this manager. OnPressSelectUI needs
                // the slot number to read the same Billing columns as the icon.
                TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnPressSelectUI", INPUT.EVENT_TYPE.PRESS, this);
                TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnReleaseSelectUI", INPUT.EVENT_TYPE.RELEASE, this);
            }
        }

        return strIcon;
    }

    /// <summary>
    /// Formats the slot's reward count with the currency formatter. An empty string comes back when
    /// no branch matches or the row has no Billing link.
    /// </summary>
    string Onxxx_RewardItemAmount(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string strName = string.Empty;

        if (keyValue > 0)
        {
            long lCompeteReward_TID = CSVDataParser.Instance.GetCSVIntData("CompeteReward", "COMPETEREWARD_TYPE", keyValue);
            if (lCompeteReward_TID > 0)
            {
                long lIttemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_" + index, lCompeteReward_TID);
                long lItemTID = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_" + index, lCompeteReward_TID);
                // The count column uses the same suffix as the type and id, so index 2 reads
                // "BILL_ITEM_COUNT_2".
                long lItemCount = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_COUNT_" + index, lCompeteReward_TID);

                // 아이템
                if (lIttemType == (long)SHOP_BILLING_ITEM_TYPE.ITEM)
                {
                    // The item and currency branches format the count the same way. Any other type
                    // shows a count only when its id equals the numeric value of MoneyType.CMD.
                    strName = CSUtils.Instance.GetString_Currency(lItemCount);
                }
                // 재화
                else if (lIttemType == (long)SHOP_BILLING_ITEM_TYPE.ETC)
                {
                    strName = CSUtils.Instance.GetString_Currency(lItemCount);
                }
                else if (lItemTID == (long)MoneyType.CMD)
                {
                    strName = CSUtils.Instance.GetString_Currency(lItemCount);
                }
            }
        }

        return strName;
    }

    /// <summary>
    /// Draws grade stars by enabling child sprites. It returns an empty string with
    /// ScriptNameType.None, so its effect lies entirely in the sprites' active states.
    /// </summary>
    string Onxxx_RewardItemGrade(GameObject a_GO, long index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.None;
        // An inactive slot is left as it is, without resetting its stars.
        if (a_GO.activeInHierarchy == false)
            return string.Empty;

        // Passing true also collects sprites that are currently inactive, so stars hidden by a
        // previous row can be found and reused.
        UISprite[] spStarList = a_GO.GetComponentsInChildren<UISprite>(true);
        if (spStarList == null)
            return string.Empty;

        // Every star is hidden first, so a cell reused from a higher-grade row does not keep extra
        // stars.
        for (int i = 0; i < spStarList.Length; i++)
            spStarList[i].gameObject.SetActive(false);

        // A non-positive key leaves all stars hidden.
        if (a_KeyValue > 0)
        {
            long lGrade = 0;
            long lChangeGrade = 0;

            long lCompeteReward_TID = CSVDataParser.Instance.GetCSVIntData("CompeteReward", "COMPETEREWARD_TYPE", a_KeyValue);
            if (lCompeteReward_TID > 0)
            {
                long lIttemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_" + index, lCompeteReward_TID);
                long lItemTID = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_" + index, lCompeteReward_TID);

                // 아이템
                if (lIttemType == (long)SHOP_BILLING_ITEM_TYPE.ITEM)
                {
                    long itemType = CSItemBasicInfo.Instance.GetItemType_TID(lItemTID);
                    // Material items keep grade 0 and show no stars. Other items use their current
                    // grade, so a grade of 3 lights the first three sprites.
                    if (CSItemBasicInfo.Instance.IsMaterialType(lItemTID) == false)
                        lGrade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(lItemTID);
                }
                // 패키지
                else if(lIttemType == (long)SHOP_BILLING_ITEM_TYPE.PACKAGE)
                {
                    // Package rewards take their grade from the package table. Currency rewards
                    // keep grade 0.
                    lGrade = CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(lItemTID);
                }
            }

            // Stars are drawn only when the slot object has a UIGrid to lay them out.
            UIGrid gridStars = a_GO.GetComponent<UIGrid>();
            if (gridStars != null)
            {
                for (int i = 0; i < lGrade; ++i)
                {
                    spStarList[i].gameObject.SetActive(true);

                    // Stars with an index below lChangeGrade use sprite 1309, and the rest use
                    // 1308. With lChangeGrade at 0, as set above, each lit star uses 1308.
                    if (lChangeGrade > i)
                        TSingleton<CSUtilManager>.Instance.SetUISprite(spStarList[i].gameObject, CSReadOnly.DEF_NAME_UI_1309);
                    else
                        TSingleton<CSUtilManager>.Instance.SetUISprite(spStarList[i].gameObject, CSReadOnly.DEF_NAME_UI_1308);
                }

                // Asks the NGUI grid to re-lay out its children, so the visible stars close up
                // after others were hidden.
                gridStars.repositionNow = true;
            }
        }
        // The empty return is expected, because the visible result is the star sprites set above.
        return string.Empty;
    }

    /// <summary>
    /// Opens a detail popup for the pressed reward slot, using the row key stored on the pressed
    /// cell and the slot number it was registered with.
    /// </summary>
    void OnPressSelectUI(GameObject a_GO, long index)
    {
        // The pressed object must carry UIContents, because the row key is read from it rather
        // than passed in.
        UIContents contents = a_GO.GetComponent<UIContents>();
        long lKeyName = contents.GetKeyname();
        long lKeyValue = contents.GetKeyValue();

        // Non-positive keys open nothing.
        if (lKeyValue > 0)
        {
            long lCompeteReward_TID = CSVDataParser.Instance.GetCSVIntData("CompeteReward", "COMPETEREWARD_TYPE", lKeyValue);
            if (lCompeteReward_TID > 0)
            {
                long lIttemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_" + index, lCompeteReward_TID);
                long lItemTID = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_" + index, lCompeteReward_TID);

                // Currency rewards open the "s4_1" popup with a description. Only GOLD, CASH and
                // POINT get text, and other money types open the popup without setting any.
                if (lIttemType == (long)SHOP_BILLING_ITEM_TYPE.ETC)
                {
                    CSS4_1 ItemInfo = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1");
                    if (ItemInfo != null)
                    {
                        if (lItemTID == (long)MoneyType.GOLD)
                            ItemInfo.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc(MoneyType.GOLD));
                        else if (lItemTID == (long)MoneyType.CASH)
                            ItemInfo.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc(MoneyType.CASH));
                        else if (lItemTID == (long)MoneyType.POINT)
                            ItemInfo.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc(MoneyType.POINT));
                    }
                }
                else if (lIttemType == (long)SHOP_BILLING_ITEM_TYPE.ITEM)
                {
                    // Item rewards open "s4_6" and package rewards open "s4_4". Both receive the
                    // Billing id as their value.
                    TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, lItemTID);
                }
                else if (lIttemType == (long)SHOP_BILLING_ITEM_TYPE.PACKAGE)
                {
                    TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0, lItemTID);
                }
            }
        }
    }

    /// <summary>
    /// Closes whichever of the three detail popups is open. Each is checked first, so releasing
    /// with none open does nothing.
    /// </summary>
    void OnReleaseSelectUI(GameObject a_GO, long a_Index)
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_4"))
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_4");

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6"))
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_1"))
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_1");
    }
    
    /// <summary>
    /// Returns the CompeteReward keys whose group column equals rewardType as text. The list
    /// created first is replaced by the parser's result.
    /// </summary>
    List<long> GetRewardTIDList(long rewardType)
    {
        List<long> lstTID = new List<long>();

        // The group is compared as a string, so rewardType 1 matches rows whose group column reads
        // "1".
        lstTID = CSVDataParser.Instance.GetColumnSameList("CompeteReward", "COMPETEREWARD_GROUP", rewardType.ToString());

        return lstTID;
    }

    /// <summary>
    /// Builds the tier title by substituting a rank range into a localized format string.
    /// </summary>
    string GetRewardName(long rewardTID)
    {
        // The localized text is used as a format string, so it needs a placeholder to receive the
        // rank text.
        string strName = CSUtils.GetLocalString("CSG21_7__2");

        long rankFrom = CSVDataParser.Instance.GetCSVIntData("CompeteReward", "COMPETEREWARD_RANK_FROM", rewardTID);
        long rankTo = CSVDataParser.Instance.GetCSVIntData("CompeteReward", "COMPETEREWARD_RANK_TO", rewardTID);

        string strRank = string.Empty;
        // A single-rank tier shows one number: from 1 to 1 gives "1".
        if (rankFrom == rankTo)
        {
            strRank = rankFrom.ToString();
        }
        else
        {
            // A range joins both ends with a tilde: from 4 to 10 gives "4~10".
            strRank = rankFrom.ToString() + "~" + rankTo.ToString();
        }

        strName = string.Format(strName, strRank);
        
        return strName;
    }

    /// <summary>
    /// Public entry point that fills the reward list. It must run after InitUIManager so the cells'
    /// controls have their handlers.
    /// </summary>
    public void InitUI()
    {
        UpdateList();
    }
}

/*
 * Shows a scrolling list of rewards, one row per key of the ManToManReward table. InitUIManager
 * maps widget names to handler methods, and the UI framework fills each widget through its handler
 * using the row's keyValue as the reward TID. Every row handler follows the same path: the
 * reward's MANTOMAN_REWARD_TYPE gives a Billing row, and that Billing row's numbered
 * BILL_ITEM_TYPE_n, BILL_ITEM_n and BILL_ITEM_COUNT_n columns describe up to ten reward slots. The
 * icon handler also attaches press and release events, which open a detail popup for the pressed
 * slot and close it again. InitUI, through UpdateList, rebuilds the list.
 */
using UnityEngine;
using System.Collections.Generic;
using LanvoTra;

/// <summary>
/// Screen controller for the reward list, built on the UIManager2 special-control and
/// button-handler mechanism.
/// </summary>
public class CSG49_2 : UIManager2
{
	//보상 종류
	private long mRewardType = 1;
	
	
	#region Main
	public CSG49_2()
	{
	}
	#endregion
	#region MonoBehaviour
	protected override void OnDestroy()
	{
		// Hands cleanup to the base class's Release when the Unity object is destroyed.
		Release();
	}
    
    public override void OnBackButton()
    {
        // Back handling is left entirely to the base class, and the close button is also routed
        // here by InitButtonHandler.
        base.OnBackButton();
    }

	
	#endregion
	#region private Function
	#region Init
	protected override void InitUIManager()
	{
		// Each registration binds a widget name to the handler that supplies its text or image, so
		// a widget name that no longer matches the prefab is never filled. These first two entries
		// return fixed localized titles.
		SpecialControlHandler.Add("g49_2_1_1_0_Label", new ProcessSpecialControlFn(Onxxx_g46_10_1_1_0_Label));
		SpecialControlHandler.Add("g49_2_1_2_1_2_Label", new ProcessSpecialControlFn(Onxxx_g46_10_1_2_1_2_Label));

		// Row title, filled with the Billing product name of the row's reward.
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_1_Name", new ProcessSpecialControlFn(Onxxx_RewardName));
				
		// The ten rarity, icon, amount and grade groups follow one pattern: the first digit after
		// "_3_" picks the slot widget (0 to 9), and its handler forwards to a shared method with
		// slot number digit+1, because the Billing columns are numbered from 1.
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_0_1_Rarity", new ProcessSpecialControlFn(Onxxx_RewardItem0Rarity));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_1_1_Rarity", new ProcessSpecialControlFn(Onxxx_RewardItem1Rarity));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_2_1_Rarity", new ProcessSpecialControlFn(Onxxx_RewardItem2Rarity));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_3_1_Rarity", new ProcessSpecialControlFn(Onxxx_RewardItem3Rarity));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_4_1_Rarity", new ProcessSpecialControlFn(Onxxx_RewardItem4Rarity));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_5_1_Rarity", new ProcessSpecialControlFn(Onxxx_RewardItem5Rarity));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_6_1_Rarity", new ProcessSpecialControlFn(Onxxx_RewardItem6Rarity));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_7_1_Rarity", new ProcessSpecialControlFn(Onxxx_RewardItem7Rarity));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_8_1_Rarity", new ProcessSpecialControlFn(Onxxx_RewardItem8Rarity));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_9_1_Rarity", new ProcessSpecialControlFn(Onxxx_RewardItem9Rarity));
		
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_0_2_Icon", new ProcessSpecialControlFn(Onxxx_RewardItem0Icon));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_1_2_Icon", new ProcessSpecialControlFn(Onxxx_RewardItem1Icon));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_2_2_Icon", new ProcessSpecialControlFn(Onxxx_RewardItem2Icon));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_3_2_Icon", new ProcessSpecialControlFn(Onxxx_RewardItem3Icon));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_4_2_Icon", new ProcessSpecialControlFn(Onxxx_RewardItem4Icon));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_5_2_Icon", new ProcessSpecialControlFn(Onxxx_RewardItem5Icon));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_6_2_Icon", new ProcessSpecialControlFn(Onxxx_RewardItem6Icon));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_7_2_Icon", new ProcessSpecialControlFn(Onxxx_RewardItem7Icon));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_8_2_Icon", new ProcessSpecialControlFn(Onxxx_RewardItem8Icon));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_9_2_Icon", new ProcessSpecialControlFn(Onxxx_RewardItem9Icon));
		
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_0_3_Label", new ProcessSpecialControlFn(Onxxx_RewardItem0Amount));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_1_3_Label", new ProcessSpecialControlFn(Onxxx_RewardItem1Amount));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_2_3_Label", new ProcessSpecialControlFn(Onxxx_RewardItem2Amount));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_3_3_Label", new ProcessSpecialControlFn(Onxxx_RewardItem3Amount));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_4_3_Label", new ProcessSpecialControlFn(Onxxx_RewardItem4Amount));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_5_3_Label", new ProcessSpecialControlFn(Onxxx_RewardItem5Amount));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_6_3_Label", new ProcessSpecialControlFn(Onxxx_RewardItem6Amount));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_7_3_Label", new ProcessSpecialControlFn(Onxxx_RewardItem7Amount));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_8_3_Label", new ProcessSpecialControlFn(Onxxx_RewardItem8Amount));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_9_3_Label", new ProcessSpecialControlFn(Onxxx_RewardItem9Amount));
		
				
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_0_4_Grade", new ProcessSpecialControlFn(Onxxx_RewardItem0Grade));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_1_4_Grade", new ProcessSpecialControlFn(Onxxx_RewardItem1Grade));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_2_4_Grade", new ProcessSpecialControlFn(Onxxx_RewardItem2Grade));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_3_4_Grade", new ProcessSpecialControlFn(Onxxx_RewardItem3Grade));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_4_4_Grade", new ProcessSpecialControlFn(Onxxx_RewardItem4Grade));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_5_4_Grade", new ProcessSpecialControlFn(Onxxx_RewardItem5Grade));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_6_4_Grade", new ProcessSpecialControlFn(Onxxx_RewardItem6Grade));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_7_4_Grade", new ProcessSpecialControlFn(Onxxx_RewardItem7Grade));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_8_4_Grade", new ProcessSpecialControlFn(Onxxx_RewardItem8Grade));
		SpecialControlHandler.Add("g49_2_1_2_0_1_0_0_3_9_4_Grade", new ProcessSpecialControlFn(Onxxx_RewardItem9Grade));

		
		// Button wiring runs last, after every special-control handler is in place.
		InitButtonHandler();
	}
	protected void InitButtonHandler()
	{
		//prefab info로 초기화해준다.
		EventButtonAdder("g49_2_1_1_1_CloseBtn", "OnBackButton");
	}
    
	/// <summary>
	/// 리워드 리스트 갱신
	/// </summary>
	public void UpdateList()
	{
		// Returns quietly if the grid object or its UIReuseGrid component is missing, leaving the
		// list as it was.
		GameObject go = GetGameObject("g49_2_1_2_0_1_0_Grid");
		if (go == null)
		{
			return;
		}	
		
		UIReuseGrid reuseGrid = go.GetComponent<UIReuseGrid>();
		if (reuseGrid == null)
		{
			return;
		}

		// The grid is initialised only once, and later refreshes reuse it.
		if (reuseGrid.IsInit() == false)
		{
			reuseGrid.InitData(null);
		}
		
		//그리드 관련 리스트 초기화
		reuseGrid.ClearItem(false);
				
		//리스트 정보 
		List<long> rewardTIDList = GetRewardTIDList();

		// One grid entry per reward TID, in the order the parser returns the table's keys, and
		// that TID becomes the keyValue every handler below receives. An empty table leaves an
		// empty grid.
		for (int i = 0; i < rewardTIDList.Count; ++i)
		{
			UIReuseContentsData reuseData = new UIReuseContentsData();

			long rewardTID = rewardTIDList[i];  

			//Key Value
			reuseData.SetKeyValue(rewardTID);  

			reuseGrid.AddItem(reuseData,false);
		}

	
		// All cells are redrawn once after every item is added, and this is when the
		// special-control handlers run for each cell.
		reuseGrid.UpdateAllCellData();

		// The scroll view is looked up on the grid's parents, and when one exists it is reset so a
		// refreshed list starts at its first entry.
		UIReuseScrollView scrollView = reuseGrid.GetComponentInParent<UIReuseScrollView>();
		if (scrollView)
		{
			scrollView.ResetPosition();
		}
	}	
	#endregion
	#region GetFunction

	
	#endregion
	#region Update
	#endregion
    #endregion
	#region Main function
	#endregion



	#region Special Control

	/// <summary>
	/// Ignores the row key and always returns the localized string "CSG49_2__1".
	/// </summary>
	string Onxxx_g46_10_1_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string rt = CSUtils.GetLocalString("CSG49_2__1");
		return rt;
	}	
	/// <summary>
	/// Ignores the row key and always returns the localized string "CSG49_2__4".
	/// </summary>
	string Onxxx_g46_10_1_2_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string rt = CSUtils.GetLocalString("CSG49_2__4");
		return rt;
	}

	#region Name
	/// <summary>
	/// Returns an empty string when keyValue is 0 or negative or when the reward has no positive
	/// type, so empty cells show no title.
	/// </summary>
	string Onxxx_RewardName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		string retValue = string.Empty;
		if (keyValue > 0)
		{
			// MANTOMAN_REWARD_TYPE holds a Billing row key, and the name, icon, amount and grade
			// handlers all resolve that key the same way.
			long type = CSVDataParser.Instance.GetCSVIntData("ManToManReward", "MANTOMAN_REWARD_TYPE", keyValue);
			if (type > 0)
			{
				// The displayed name is taken from the Billing product, not from ManToManReward
				// itself.
				retValue = CSVDataParser.Instance.GetKoreanName("Billing", "BILL_PRODUCT_NAME", type);
			}
		}
		
		return retValue;
	}
	#endregion

	/// <summary>
	/// Slot widget 0 reads Billing column set 1, and each of the following wrappers adds one in the
	/// same way, up to widget 9 reading set 10.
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

    /// <summary>
    /// Slot widget 0 passes 1. That value chooses the Billing columns and is also the index given
    /// to the tooltip events, which OnPressSelectUI uses to read the same columns back.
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


	/// <summary>
	/// Slot widget 0 passes 1, so its amount comes from BILL_ITEM_COUNT_1. Later widgets pass 2
	/// through 10.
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

	/// <summary>
	/// Slot widget 0 passes 1, so widget 3, for example, passes 4 and reads BILL_ITEM_TYPE_4 and
	/// BILL_ITEM_4.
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
	
    #region Item Rarity
    /// <summary>
    /// Returns the name of the grade background image, but only when the slot holds an ITEM_TYPE
    /// entry. Money and cash-mall slots, missing rewards and keyValue of 0 or less all give an
    /// empty string.
    /// </summary>
    string Onxxx_RewardItemRarity(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        string rt = string.Empty;
        if (keyValue > 0)
        {
            long type = CSVDataParser.Instance.GetCSVIntData("ManToManReward", "MANTOMAN_REWARD_TYPE", keyValue);
            if (type > 0)
            {          
                // The column name is built from the slot number, so index 3 reads
                // "BILL_ITEM_TYPE_3" and "BILL_ITEM_3" from the Billing row found above.
                long itemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_" + index.ToString(), type);
                long itemTID = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_" + index.ToString(), type);

                //아이템일 경우
                if (itemType == (long)THING_TYPE.ITEM_TYPE)
                {
                    rt = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(itemTID);
                }
            }
        }
        return rt;
    }
    #endregion Item Rarity

    #region Icon
    /// <summary>
    /// Chooses the icon source by slot kind: the item icon for ITEM_TYPE, the money icon for
    /// MONEY_TYPE (with the TID cast to MoneyType), and the cash-mall icon for CASHMALL_TYPE. Any
    /// other kind leaves the image name empty.
    /// </summary>
    string Onxxx_RewardItemIcon(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.ImageName;
		string rt = string.Empty;
		if (keyValue > 0)
		{
			long type = CSVDataParser.Instance.GetCSVIntData("ManToManReward", "MANTOMAN_REWARD_TYPE", keyValue);
			if (type > 0)
			{		
				//보상항목 detail에 따라 분기
				//타입 3 : 돈일 경우
				//타입 2 : 아이템일 경우
				//타입 1 : 캐쉬 상품일 경우
                long itemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_" + index.ToString(), type);
                // For money slots this value is a MoneyType value rather than a table TID, which
                // is why it is cast and not looked up.
                long itemTID = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_" + index.ToString(), type);

                //아이템일 경우
                if (itemType == (long)THING_TYPE.ITEM_TYPE)
                {
                    rt = CSItemBasicInfo.Instance.GetItemIconName_TID(itemTID);
                }
                else if (itemType == (long)THING_TYPE.MONEY_TYPE)
                {
                    rt = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((MoneyType)itemTID);
                }
                else if (itemType == (long)THING_TYPE.CASHMALL_TYPE)
                {
                    rt = CSCMDBasicInfo.Instance.GetCMDIconName_TID(itemTID);
                }

                //tooltip event add
                TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
                // The tooltip events are attached whenever the reward type is positive, even when
                // no icon name was found. The delete call comes first, so refreshing a reused cell
                // does not stack further press and release pairs on it.
                TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
			}
		}
		return rt;
	}
    #endregion Icon

    #region amount
    /// <summary>
    /// Formats BILL_ITEM_COUNT_n as a currency string for the three known slot kinds. Any other
    /// kind, or a missing reward, gives an empty string.
    /// </summary>
    string Onxxx_RewardItemAmount(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		string rt = string.Empty;
		if (keyValue > 0)
		{
			long type = CSVDataParser.Instance.GetCSVIntData("ManToManReward", "MANTOMAN_REWARD_TYPE", keyValue);
			if (type > 0)
			{
                long itemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_" + index.ToString(), type);
                long itemTID = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_" + index.ToString(), type);
                // The count is read for every slot but is used only when the slot kind is item,
                // money or cash mall.
                long itemCount = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_COUNT_" + index.ToString(), type);

                //아이템일 경우
                if (itemType == (long)THING_TYPE.ITEM_TYPE)
                {
                    rt = CSUtils.Instance.GetString_Currency(itemCount);
                }
                else if (itemType == (long)THING_TYPE.MONEY_TYPE)
                {
                    rt = CSUtils.Instance.GetString_Currency(itemCount);
                }
                else if (itemType == (long)THING_TYPE.CASHMALL_TYPE)
                {
                    rt = CSUtils.Instance.GetString_Currency(itemCount);
                }
            }
		}

		return rt;
	}
    #endregion amount

    #region Grade
    /// <summary>
    /// Draws star sprites directly under the grade widget and always returns an empty string with
    /// result type None, so all of its work is done as a side effect on child objects.
    /// </summary>
    string Onxxx_RewardItemGrade(GameObject a_GO, long index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		
		// An inactive widget is left exactly as it is and its stars are not reset.
		if (a_GO.activeInHierarchy == false)
		{
			return string.Empty;
		}
		
		//-----------------------------------
		
		UISprite[] tempSpriteArr = a_GO.GetComponentsInChildren<UISprite>(true);

		// All child sprites, including inactive ones, are hidden first, so a reused cell never
		// keeps stars from its previous reward.
		if (tempSpriteArr == null)
		{
			return string.Empty;			
		}

		//기본
		for (int i = 0; i < tempSpriteArr.Length; ++i)
		{
			//default star off
			tempSpriteArr[i].gameObject.SetActive(false);		
		}
		

		//-------------------------
		if (a_KeyValue <= 0)
		{
			return string.Empty;
		}

		//-----------------------
		long starCount = 0;
		// Stars with an index below this count use the full-star sprite and the rest use the
		// empty-star sprite.
		long curStarCount = 0;
		

		// Star count comes from the item's current grade, but only for items that are not
		// materials, or from the cash-mall grade. Money slots and material items keep 0 stars, so
		// nothing is shown for them.
		long type = CSVDataParser.Instance.GetCSVIntData("ManToManReward", "MANTOMAN_REWARD_TYPE", a_KeyValue);
		if (type > 0)
		{
            long itemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_" + index.ToString(), type);
            long itemTID = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_" + index.ToString(), type);

            //아이템일 경우
            if (itemType == (long)THING_TYPE.ITEM_TYPE)
            {
				// itemBigType is fetched but nothing later reads it.
				long itemBigType = CSItemBasicInfo.Instance.GetItemType_TID(itemTID);
                //재료가 아닐때
                if (!CSItemBasicInfo.Instance.IsMaterialType(itemTID))
                {
                    starCount = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(itemTID);
                }
            }
            else if (itemType == (long)THING_TYPE.CASHMALL_TYPE)
            {
                starCount = CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(itemTID);
            }
        }

        //--------------------
        //그리드 정렬
		UIGrid grid  = a_GO.GetComponent<UIGrid>();
		// Stars are drawn only when the grade widget itself has a UIGrid component, and otherwise
		// every sprite stays hidden.
		if (grid != null)
		{
			//획득 할 수 있는 별 개수
			for (int i = 0; i < starCount; ++i)
			{
				// With starCount 3, for example, sprites 0, 1 and 2 are shown and the rest stay
				// hidden from the reset above.
				tempSpriteArr[i].gameObject.SetActive(true);
								
				// curStarCount is set to 0 above and never changed, so this test chooses the
				// empty-star sprite for every shown star.
				if(curStarCount > i)
				{
					//get star texture
					TSingleton<CSUtilManager>.Instance.SetUISprite(tempSpriteArr[i].gameObject, CSReadOnly.DEF_NAME_UI_1309);//star full
				}
				else
				{
					TSingleton<CSUtilManager>.Instance.SetUISprite(tempSpriteArr[i].gameObject, CSReadOnly.DEF_NAME_UI_1308);//star empty				 
				}
				

			}
			// Asks the UIGrid to lay out the active stars again, so the shown stars close up
			// without gaps.
			grid.repositionNow= true;

		}


		// The grade widget shows no text or image name of its own.
		return string.Empty;
	}
    #endregion Grade
    #region Tooltip
    /// <summary>
    /// Press handler attached in Onxxx_RewardItemIcon. index is the slot number (1 to 10) given at
    /// registration, and it picks the same Billing columns the icon was drawn from.
    /// </summary>
    void OnPressSelectUI(GameObject a_GO, long index)
	{
		//어떤 종류의 UI인지 식별 UIContents
		UIContents contents = a_GO.GetComponent<UIContents>();

		// The pressed object's UIContents holds the row's reward TID, the same keyValue the
		// handlers received when the cell was filled.
		long a_KeyName		= contents.GetKeyname();
		long a_KeyValue		= contents.GetKeyValue();

		// A cell with no reward opens no popup.
		if(a_KeyValue <= 0)
		{
			return;
		}
		
		
		
		//보상 종류가 타입 별로 다름
		//UIContents에 들어 있는 Mantoman테이블의 칼럼명 -> INDEX(보상TID)
		
		long type = CSVDataParser.Instance.GetCSVIntData("ManToManReward", "MANTOMAN_REWARD_TYPE", a_KeyValue);
		// Opens a different popup per slot kind: "s4_1" with a resource description for money,
		// "s4_6" for items and "s4_4" for cash-mall goods. In the last two cases the TID is passed
		// as the popup's value.
		if (type > 0)
		{
            long itemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_" + index.ToString(), type);
            long itemTID = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_" + index.ToString(), type);

            //돈
            if(itemType == (long)THING_TYPE.MONEY_TYPE)
			{
			// If the opened UI is not a CSS4_1, this cast throws.
			CSS4_1 instUi = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true);
				
				if(instUi != null)
				{
					// Only STRENGTH, POINT and CASH set a description. Any other money value opens
					// the popup without setting its text.
					switch(itemTID)
					{
					case (long)MoneyType.STRENGTH:
						instUi.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc(MoneyType.STRENGTH));
						break;
					case (long)MoneyType.POINT:
						instUi.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc(MoneyType.POINT));
						break;
					case (long)MoneyType.CASH:
						instUi.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc(MoneyType.CASH));
						break;
					}
				}

			}
			else if(itemType == (long)THING_TYPE.ITEM_TYPE)
			{
				//s4_6
                TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, itemTID);
			}
			else if(itemType == (long)THING_TYPE.CASHMALL_TYPE)
			{
				//s4_4
                TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0, itemTID);							
			}
		}
	}
	
	/// <summary>
	/// Release handler attached next to OnPressSelectUI. It ignores the slot and closes any of the
	/// three detail popups that are open, so each press popup is closed when it is released
	/// whatever kind it was.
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

    #endregion Tooltip
    #endregion

    #region Reward	
    /// <summary>
    /// Returns every key of the ManToManReward table. Each key is used as a row's keyValue in
    /// UpdateList.
    /// </summary>
    private List<long> GetRewardTIDList()
	{
		List< long > rewardTIDList = new List<long>();
		// The list created on the line above is replaced by the parser's result.
		rewardTIDList = CSVDataParser.Instance.GetColumnKeyList("ManToManReward");

		return rewardTIDList;
	}

	/// <summary>
	/// Builds a rank title for a reward by putting a rank or rank range into a localized format
	/// string. Groups other than GROUP_01 and GROUP_02 give an empty string.
	/// </summary>
	private string GetRewardName(long rewardTID)
	{
		//타이틀 
		string titleStr = string.Empty;
			
		// The reward group chooses the format string and the order of the range ends.
		long rewardGroup = CSVDataParser.Instance.GetCSVIntData("ManToManReward", "MANTOMAN_REWARD_GROUP", rewardTID);
		if (rewardGroup == (long)E_MANTOMANREWARD_GROUP.GROUP_01)		//AI_매칭_승자_보상
		{
			titleStr = CSUtils.GetLocalString("CSG49_2__2");

			// GROUP_01 reads the range as FROM~TO, so FROM 1 and TO 10 give "1~10", and FROM 3 and
			// TO 3 give just "3".
			long rankFrom = CSVDataParser.Instance.GetCSVIntData("ManToManReward", "MANTOMAN_REWARD_RANK_FROM", rewardTID);
			long rankTo = CSVDataParser.Instance.GetCSVIntData("ManToManReward", "MANTOMAN_REWARD_RANK_TO", rewardTID);
			string rank = string.Empty;
			
			// Equal ends give a single number and not a range such as "3~3".
			if (rankFrom == rankTo)
			{
				rank = rankFrom.ToString();
			}
			else
			{
				rank = rankFrom + "~" + rankTo;
			}
			// The localized string must hold a {0} placeholder for the rank, or the rank does not
			// appear.
			titleStr = string.Format(titleStr, rank);				
		}
		else if (rewardGroup == (long)E_MANTOMANREWARD_GROUP.GROUP_02)	//AI 매칭_준승자
		{
			// GROUP_02 uses a different localized string with the same placeholder.
			titleStr = CSUtils.GetLocalString("CSG49_2__3");
			
			long rankFrom = CSVDataParser.Instance.GetCSVIntData("ManToManReward", "MANTOMAN_REWARD_RANK_FROM", rewardTID);
			long rankTo = CSVDataParser.Instance.GetCSVIntData("ManToManReward", "MANTOMAN_REWARD_RANK_TO", rewardTID);

			string rank = string.Empty;
			if (rankFrom == rankTo)
			{
				rank = rankFrom.ToString();
			}
			else
			{
				// Following the existing note, the table holds FROM 50 and TO 1 for ranks 1 to 50,
				// so printing TO first gives "1~50".
				rank = rankTo + "~" + rankFrom;  //이게 서로 바껴야 하는게 이상하다만... csv에 1~50등인 경우  from 에 50 to 에 1이 들어가있다
			}
			// The formatted GROUP_02 title is built here in the same way as for GROUP_01.
			titleStr = string.Format(titleStr, rank);			
		}
		
		// The title is empty when the group matched neither case.
		return titleStr;
	}
    #endregion Reward

    #region public Func
    //data load, ui live
    public void InitUI()
	{
		//보상 리스트 갱신
		UpdateList();

	}
	#endregion
}

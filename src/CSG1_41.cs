/*
 * Shows a list of chaos reward tiers for one rank type and fills each tier's row from the
 * ChaosReward CSV table. InitUI stores the rank type and calls UpdateList, which loads every
 * matching table TID into a reusable grid and then refreshes all cells. Each cell's controls are
 * filled by the special-control handlers registered in InitUIManager. These handlers use keyValue
 * as the ChaosReward row key and return either display text or an image name. Slot handlers 0–9
 * forward to shared helpers that read the per-slot columns. The icon helper also wires
 * press/release tooltip events, which open and close the item, command or money detail popups.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// mChaosRewardType holds the rank type that UpdateList filters on. It is only set by InitUI, so
/// calling UpdateList before InitUI lists the rows of rank type 0.
/// </summary>
public class CSG1_41 : UIManager2
{
    //자유로 사용
    long mChaosRewardType;

	/// <summary>
	/// Release is not defined in this class, so the cleanup it performs comes from the base class
	/// or elsewhere.
	/// </summary>
	protected override void OnDestroy()
	{
		Release();
	}

	/// <summary>
	/// The close button registered in InitButtonHandler routes here by method name, so both paths
	/// end in the base back-button behaviour.
	/// </summary>
	public override void OnBackButton()
	{
		base.OnBackButton();
	}

	/// <summary>
	/// Maps control names to handler methods; when a control with one of these names is drawn, its
	/// handler supplies the text or image. A name that does not match a control exactly is never
	/// called, so these strings must follow the prefab hierarchy names.
	/// </summary>
	protected override void InitUIManager()
	{
		//special call 나오기 전에 특수컨트롤을 활용하고 싶을때
		SpecialControlHandler.Add("g1_41_1_1_0_Label", Onxxx_g46_10_1_1_0_Label);
		SpecialControlHandler.Add("g1_41_1_2_1_2_Label", Onxxx_g46_10_1_2_1_2_Label);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_1_Name", Onxxx_RewardName);
		// In names like g1_41_1_2_0_1_0_0_3_N_M_*, N is the reward slot 0–9 and M picks the field:
		// 1 rarity, 2 icon, 3 amount, 4 grade. Each handler below passes N+1 as the table column
		// suffix.
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_0_1_Rarity", Onxxx_RewardItem0Rarity);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_1_1_Rarity", Onxxx_RewardItem1Rarity);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_2_1_Rarity", Onxxx_RewardItem2Rarity);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_3_1_Rarity", Onxxx_RewardItem3Rarity);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_4_1_Rarity", Onxxx_RewardItem4Rarity);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_5_1_Rarity", Onxxx_RewardItem5Rarity);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_6_1_Rarity", Onxxx_RewardItem6Rarity);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_7_1_Rarity", Onxxx_RewardItem7Rarity);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_8_1_Rarity", Onxxx_RewardItem8Rarity);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_9_1_Rarity", Onxxx_RewardItem9Rarity);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_0_2_Icon", Onxxx_RewardItem0Icon);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_1_2_Icon", Onxxx_RewardItem1Icon);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_2_2_Icon", Onxxx_RewardItem2Icon);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_3_2_Icon", Onxxx_RewardItem3Icon);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_4_2_Icon", Onxxx_RewardItem4Icon);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_5_2_Icon", Onxxx_RewardItem5Icon);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_6_2_Icon", Onxxx_RewardItem6Icon);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_7_2_Icon", Onxxx_RewardItem7Icon);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_8_2_Icon", Onxxx_RewardItem8Icon);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_9_2_Icon", Onxxx_RewardItem9Icon);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_0_3_Label", Onxxx_RewardItem0Amount);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_1_3_Label", Onxxx_RewardItem1Amount);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_2_3_Label", Onxxx_RewardItem2Amount);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_3_3_Label", Onxxx_RewardItem3Amount);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_4_3_Label", Onxxx_RewardItem4Amount);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_5_3_Label", Onxxx_RewardItem5Amount);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_6_3_Label", Onxxx_RewardItem6Amount);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_7_3_Label", Onxxx_RewardItem7Amount);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_8_3_Label", Onxxx_RewardItem8Amount);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_9_3_Label", Onxxx_RewardItem9Amount);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_0_4_Grade", Onxxx_RewardItem0Grade);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_1_4_Grade", Onxxx_RewardItem1Grade);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_2_4_Grade", Onxxx_RewardItem2Grade);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_3_4_Grade", Onxxx_RewardItem3Grade);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_4_4_Grade", Onxxx_RewardItem4Grade);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_5_4_Grade", Onxxx_RewardItem5Grade);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_6_4_Grade", Onxxx_RewardItem6Grade);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_7_4_Grade", Onxxx_RewardItem7Grade);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_8_4_Grade", Onxxx_RewardItem8Grade);
		SpecialControlHandler.Add("g1_41_1_2_0_1_0_0_3_9_4_Grade", Onxxx_RewardItem9Grade);

		//버튼 잇으면 일케 넣는데 몇개가잇는지몰라..
		InitButtonHandler();
	}

	//버튼 추가
	protected void InitButtonHandler()
	{
		// The handler is bound by the string "OnBackButton", so renaming that method silently
		// breaks the close button.
		EventButtonAdder("g1_41_1_1_1_CloseBtn", "OnBackButton");
	}

	/// <summary>
	/// Rebuilds the reward grid from the table rows for mChaosRewardType. It returns quietly if the
	/// grid object or its UIReuseGrid component is missing.
	/// </summary>
	public void UpdateList()
	{
		GameObject gridGO = GetGameObject("g1_41_1_2_0_1_0_Grid");
		if (gridGO == null) return;
		UIReuseGrid grid = gridGO.GetComponent<UIReuseGrid>();
		if (grid == null) return;
		// The grid is initialised lazily, only on first use.
		if (!grid.IsInit()) grid.InitData(null);

		// Existing items are cleared first; otherwise repeated InitUI calls would append the new
		// rows after the old ones.
		grid.ClearItem(false);

		// An empty list just leaves the grid empty; the cell refresh and scroll reset below still
		// run.
		List<long> chaosList = GetRewardTIDList(mChaosRewardType);
		for (int i = 0; i < chaosList.Count; i++)
		{
			UIReuseContentsData data = new UIReuseContentsData();
			// The row TID becomes the cell's key value, which is what every special-control
			// handler later receives as keyValue.
			data.SetKeyValue(chaosList[i]);
			grid.AddItem(data, false);
		}

		// Cells are refreshed once after all rows are added, which is when the per-slot handlers
		// run.
		grid.UpdateAllCellData();

		// Resets the enclosing scroll view so a rebuilt list starts from its initial position
		// rather than the previous scroll offset.
		UIReuseScrollView scrollView = grid.GetComponentInParent<UIReuseScrollView>();
		if (scrollView)
			scrollView.ResetPosition();
	}

	#region GetScript


	#endregion

	#region SpecialCallScript
	/// <summary>
	/// Returns a fixed localized string; the cell arguments are ignored.
	/// </summary>
	string Onxxx_g46_10_1_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultString = CSUtils.GetLocalString("CSG1_41__1");

		return resultString;
	}

	/// <summary>
	/// Same as the title label handler but with a different localization key.
	/// </summary>
	string Onxxx_g46_10_1_2_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resultString = CSUtils.GetLocalString("CSG1_41__4");

		return resultString;
	}

	/// <summary>
	/// Builds the tier heading for a row; a key value of 0 or less (no row bound) gives an empty
	/// label.
	/// </summary>
	string Onxxx_RewardName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;

		string resultString = "";

		if(keyValue >0)
		{
			resultString = GetRewardName(keyValue);
		}

		return resultString;
	}

	/// <summary>
	/// Slot 0 maps to column suffix 1, so for example Onxxx_RewardItem3Rarity passes 4 and reads
	/// CHAOSREWARD_CLASS_TYPE_4 and CHAOSREWARD_DEATIL_TYPE_4.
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
	/// Icon wrappers follow the same slot-to-suffix mapping (slot N uses N+1).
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
	/// Amount wrappers follow the same slot-to-suffix mapping (slot N uses N+1).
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
	/// Grade wrappers follow the same slot-to-suffix mapping (slot N uses N+1).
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

	// etc
	string Onxxx_RewardItemRarity(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		// Rarity is returned as an image name and is only produced for reward class 2, which is
		// looked up through the item info. Any other class, or an unbound row, gives an empty
		// image name.
		resultType = ScriptNameType.ImageName;
		string resultString = "";

		if (keyValue > 0)
		{
			long rewardType = CSVDataParser.Instance.GetCSVIntData("ChaosReward", "CHAOSREWARD_CLASS_TYPE_" + index, keyValue);
			// Column names are matched literally, so the DEATIL spelling here must stay identical
			// to the table header.
			long detailType = CSVDataParser.Instance.GetCSVIntData("ChaosReward", "CHAOSREWARD_DEATIL_TYPE_" + index, keyValue);

			if(rewardType == 2)
			{
				resultString = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(detailType);
			}
		}

		return resultString;
	}

	string Onxxx_RewardItemIcon(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		// Picks the icon source by reward class. 2 uses the item icon, 3 casts the detail value to
		// a money type for the currency icon, and 1 uses the command icon. Other classes give an
		// empty image.
		resultType = ScriptNameType.ImageName;
		string resultString = "";

		if (keyValue > 0)
		{
			long rewardType = CSVDataParser.Instance.GetCSVIntData("ChaosReward", "CHAOSREWARD_CLASS_TYPE_" + index, keyValue);
			long detailType = CSVDataParser.Instance.GetCSVIntData("ChaosReward", "CHAOSREWARD_DEATIL_TYPE_" + index, keyValue);

			if (rewardType == 2)
			{
				resultString = CSItemBasicInfo.Instance.GetItemIconName_TID(detailType);
			}
			else if (rewardType == 3)
			{
				resultString = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((LanvoTra.MoneyType)detailType);
			}
			else if (rewardType == 1)
			{
				resultString = CSCMDBasicInfo.Instance.GetCMDIconName_TID(detailType);
			}

			// 툴팁 이벤트 처리
			TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
			// The callbacks are named by string and receive this slot index back, which is how
			// OnPressSelectUI knows which CHAOSREWARD_*_index columns to read. They are registered
			// whenever the row is bound, even if the class matched no icon branch.
			TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
			TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
		}

		return resultString;
	}

	string Onxxx_RewardItemAmount(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		// Reads the slot's count column and formats it with the currency formatter. Classes 1, 2
		// and 3 all format the same way; any other class leaves the amount blank.
		resultType = ScriptNameType.StringName;
		string resultString = string.Empty;

		if (keyValue > 0)
		{
			long rewardType = CSVDataParser.Instance.GetCSVIntData("ChaosReward", "CHAOSREWARD_CLASS_TYPE_" + index, keyValue);
			long detailType = CSVDataParser.Instance.GetCSVIntData("ChaosReward", "CHAOSREWARD_DEATIL_TYPE_" + index, keyValue);
			long value = CSVDataParser.Instance.GetCSVIntData("ChaosReward", "CHAOSREWARD_COUNT_" + index, keyValue);

			if (rewardType == 2)
			{
				resultString = CSUtils.Instance.GetString_Currency(value);
			}
			else if (rewardType == 3)
			{
				resultString = CSUtils.Instance.GetString_Currency(value);
			}
			else if (rewardType == 1)
			{
				resultString = CSUtils.Instance.GetString_Currency(value);
			}
		}

		return resultString;
	}

	string Onxxx_RewardItemGrade(GameObject a_GO, long index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Fills the star display as a side effect through UpdateStarGrid; the returned string is
		// always empty, with result type None.
		a_ResultType = ScriptNameType.None;

		if (a_KeyValue > 0)
		{
			long GradeType = 0;					//강화할 그레이드
			long LimitGradeType = 0;			//강화할 수 있는 제한 그레이드 - 아이템만 있다.
			long rewardType = CSVDataParser.Instance.GetCSVIntData("ChaosReward", "CHAOSREWARD_CLASS_TYPE_" + index, a_KeyValue);
			long detailType = CSVDataParser.Instance.GetCSVIntData("ChaosReward", "CHAOSREWARD_DEATIL_TYPE_" + index, a_KeyValue);

			// Grade stays 0 for material items, money (class 3) and unknown classes.
			// LimitGradeType is never changed from 0 here.
			if (rewardType == 2)
			{
				long itemType = CSItemBasicInfo.Instance.GetItemType_TID(detailType);

				//재료아이템 라벨타입은 없다.< 문맥상 코스튬타입은 = 스킬업, 스킬액션 추가된타입임
				if (!CSItemBasicInfo.Instance.IsMaterialType(detailType))
				{
					GradeType = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(detailType);
				}
			}
			else if (rewardType == 1)
			{
				GradeType = CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(detailType);
			}

			TSingleton<CSUIManagerUtils>.Instance.UpdateStarGrid(a_GO, GradeType, LimitGradeType, string.Empty, string.Empty);
		}

		return string.Empty;
	}

	/// <summary>
	/// Press callback for a reward icon. It reads the row key from the pressed object's UIContents
	/// and the slot index from the registration, then opens the matching detail popup.
	/// </summary>
	void OnPressSelectUI(GameObject a_GO, long index)
	{
		UIContents contents = a_GO.GetComponent<UIContents>();

		long KeyName = contents.GetKeyname();
		long KeyValue = contents.GetKeyValue();
		if(KeyValue > 0)
		{
			long rewardType = CSVDataParser.Instance.GetCSVIntData("ChaosReward", "CHAOSREWARD_CLASS_TYPE_" + index, KeyValue);
			long detailType = CSVDataParser.Instance.GetCSVIntData("ChaosReward", "CHAOSREWARD_DEATIL_TYPE_" + index, KeyValue);

			// Money rewards open popup s4_1 and set a description only for gold, dragon coin and
			// honor point. Any other money type opens the popup without setting its text.
			if(rewardType == 3)
			{
				// MoneyTooltip
				CSS4_1 uiScript = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true, false);
				if (uiScript != null)
				{
					if(detailType == (long)LanvoTra.MoneyType.GOLD)
					{
						uiScript.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc(LanvoTra.MoneyType.GOLD));
					}
					else if(detailType == (long)LanvoTra.MoneyType.DRAGON_COIN)
					{
						uiScript.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc(LanvoTra.MoneyType.DRAGON_COIN));
					}
					else if(detailType == (long)LanvoTra.MoneyType.HONOR_POINT)
					{
						uiScript.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc(LanvoTra.MoneyType.HONOR_POINT));
					}
				}
			}
			else if (rewardType == 2)
			{
				// 아이템
				TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, detailType, false);
			}
			else if (rewardType == 1)
			{
				//CMD 
				TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0, detailType, false);
			}
		}
	}

	/// <summary>
	/// Release callback: closes whichever of the three detail popups is currently open, so the
	/// popup only stays up while the icon is held.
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
	/// Returns the TIDs of every ChaosReward row whose CHAOSREWARD_RANK_TYPE column equals
	/// rewardType as text. For example, type 1 matches rows whose column reads "1". The list
	/// created first is discarded and replaced by the parser's result.
	/// </summary>
	List<long> GetRewardTIDList(long rewardType)
	{
		List<long> resultList = new List<long>();

		resultList = CSVDataParser.Instance.GetColumnSameList("ChaosReward", "CHAOSREWARD_RANK_TYPE", rewardType.ToString());

		return resultList;
	}

	/// <summary>
	/// Builds the tier heading by choosing a format string by rank type and inserting the rank
	/// range as argument 0. For example, from 4 to 10 gives "4~10", and from 3 to 3 gives "3".
	/// </summary>
	string GetRewardName(long rewardTID)
	{
		string resultString = string.Empty;

		resultString = CSUtils.GetLocalString("CSG1_41__2");

		#region 각 랭킹형태에 맞게 표시만 달라짐 현재 3가지 타입 뿐이라 갯수는 올릴수 있을지 몰라서 <문맥상
		// Types other than 0 and 1 keep the CSG1_41__2 format set above, the same as type 0.
		long rewardType = CSVDataParser.Instance.GetCSVIntData("ChaosReward", "CHAOSREWARD_RANK_TYPE", rewardTID);

		if(rewardType == 0)		// 순위
		{
			resultString = CSUtils.GetLocalString("CSG1_41__2");
		}
		else if(rewardType == 1)	// 등급
		{
			resultString = CSUtils.GetLocalString("CSG1_41__3");
		}
		#endregion

		long rankFrom = CSVDataParser.Instance.GetCSVIntData("ChaosReward", "CHAOSREWARD_RANK_FROM", rewardTID);
		long rankTo = CSVDataParser.Instance.GetCSVIntData("ChaosReward", "CHAOSREWARD_RANK_TO", rewardTID);

		string rank = string.Empty;

		if(rankFrom == rankTo)
		{
			rank = rankFrom.ToString();
		}
		else
		{
			rank = rankFrom + "~" + rankTo;
		}

		resultString = string.Format(resultString, rank);

		return resultString;
	}
	#region evet process 

	/// <summary>
	/// Entry point for opening the screen: it stores the rank type that UpdateList filters on and
	/// rebuilds the list immediately.
	/// </summary>
	public void InitUI(long type)
	{
		mChaosRewardType = type;
		UpdateList();
	}

	#endregion

}

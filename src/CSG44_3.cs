/*
 * Fills one reward-list row: it places the window, writes a rank label, and draws up to six reward
 * slots, each with a rarity background, an icon, grade stars and a count. InitUIManager registers
 * each control name with the base class's SpecialControlHandler, and the per-slot handlers pass a
 * fixed slot number (1–6) to four shared helpers. Each helper turns the row's key into a Billing
 * row (KeyName 0 reads ActivityReward, 1 reads ActivityIndividualReward) and reads that slot's
 * BILL_ITEM_* columns. The icon helper also attaches press and release tooltip events, so pressing
 * a slot opens a detail popup for its reward and releasing closes the popups.
 */
using LanvoTra;
using System.Collections.Generic;
using UnityEngine;

public class CSG44_3 : UIManager2
{
	private GameObject mTweenBtn;

	public CSG44_3()
	{
	}

	/// <summary>
	/// Teardown here goes only through Release; base.OnDestroy is not called from this override.
	/// </summary>
	protected override void OnDestroy()
	{
		this.Release();
	}

	public override void OnBackButton()
	{
		base.OnBackButton();
	}

	/// <summary>
	/// Control names follow g44_3_0_3_{s}_{part}. Slot digit s (0–5) maps to index s+1, and part
	/// 1–4 picks rarity, icon, grade or count. For example, g44_3_0_3_2_1_Rarity passes index 3, so
	/// the rarity helper reads BILL_ITEM_TYPE_3 and BILL_ITEM_3. Each new slot needs all four names
	/// registered here plus a matching wrapper.
	/// </summary>
	protected override void InitUIManager()
	{
		base.SpecialControlHandler.Add("g44_3_0_Window", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g44_3_0_Window));
		base.SpecialControlHandler.Add("g44_3_0_1_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g44_3_0_1_Label));
		base.SpecialControlHandler.Add("g44_3_0_3_0_1_Rarity", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g44_3_0_3_0_1_Rarity));
		base.SpecialControlHandler.Add("g44_3_0_3_1_1_Rarity", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g44_3_0_3_1_1_Rarity));
		base.SpecialControlHandler.Add("g44_3_0_3_2_1_Rarity", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g44_3_0_3_2_1_Rarity));
		base.SpecialControlHandler.Add("g44_3_0_3_3_1_Rarity", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g44_3_0_3_3_1_Rarity));
		base.SpecialControlHandler.Add("g44_3_0_3_4_1_Rarity", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g44_3_0_3_4_1_Rarity));
		base.SpecialControlHandler.Add("g44_3_0_3_5_1_Rarity", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g44_3_0_3_5_1_Rarity));
		base.SpecialControlHandler.Add("g44_3_0_3_0_2_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g44_3_0_3_0_2_Icon));
		base.SpecialControlHandler.Add("g44_3_0_3_1_2_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g44_3_0_3_1_2_Icon));
		base.SpecialControlHandler.Add("g44_3_0_3_2_2_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g44_3_0_3_2_2_Icon));
		base.SpecialControlHandler.Add("g44_3_0_3_3_2_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g44_3_0_3_3_2_Icon));
		base.SpecialControlHandler.Add("g44_3_0_3_4_2_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g44_3_0_3_4_2_Icon));
		base.SpecialControlHandler.Add("g44_3_0_3_5_2_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g44_3_0_3_5_2_Icon));
		base.SpecialControlHandler.Add("g44_3_0_3_0_3_Grade", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g44_3_0_3_0_3_Grade));
		base.SpecialControlHandler.Add("g44_3_0_3_1_3_Grade", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g44_3_0_3_1_3_Grade));
		base.SpecialControlHandler.Add("g44_3_0_3_2_3_Grade", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g44_3_0_3_2_3_Grade));
		base.SpecialControlHandler.Add("g44_3_0_3_3_3_Grade", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g44_3_0_3_3_3_Grade));
		base.SpecialControlHandler.Add("g44_3_0_3_4_3_Grade", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g44_3_0_3_4_3_Grade));
		base.SpecialControlHandler.Add("g44_3_0_3_5_3_Grade", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g44_3_0_3_5_3_Grade));
		base.SpecialControlHandler.Add("g44_3_0_3_0_4_Count", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g44_3_0_3_0_4_Count));
		base.SpecialControlHandler.Add("g44_3_0_3_1_4_Count", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g44_3_0_3_1_4_Count));
		base.SpecialControlHandler.Add("g44_3_0_3_2_4_Count", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g44_3_0_3_2_4_Count));
		base.SpecialControlHandler.Add("g44_3_0_3_3_4_Count", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g44_3_0_3_3_4_Count));
		base.SpecialControlHandler.Add("g44_3_0_3_4_4_Count", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g44_3_0_3_4_4_Count));
		base.SpecialControlHandler.Add("g44_3_0_3_5_4_Count", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g44_3_0_3_5_4_Count));
		// Called after every special control has been added; it currently registers nothing.
		this.InitButtonHandler();
	}

	protected void InitButtonHandler()
	{
	}

	/// <summary>
	/// Places the window by row kind. KeyName 0 moves it to (275, 10, 0) and KeyName 1 to (180, 0,
	/// 0). Any other KeyName leaves the position unchanged. The null return with result type None
	/// means no text or image is supplied.
	/// </summary>
	private string Onxxx_g44_3_0_Window(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		if (a_KeyName == 0L)
		{
			a_GO.transform.localPosition = new Vector3(275f, 10f, 0f);
		}
		else if (a_KeyName == 1L)
		{
			a_GO.transform.localPosition = new Vector3(180f, 0f, 0f);
		}
		return null;
	}

	/// <summary>
	/// Builds the rank text, or returns an empty string when KeyValue is zero or negative or
	/// KeyName is neither 0 nor 1.
	/// </summary>
	private string Onxxx_g44_3_0_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (a_KeyValue > 0L)
		{
			if (a_KeyName == 0L)
			{
				long rankFrom = CSVDataParser.Instance.GetCSVIntData("ActivityReward", "ACTIVITYREWARD_RANK_FROM", a_KeyValue);
				long rankTo = CSVDataParser.Instance.GetCSVIntData("ActivityReward", "ACTIVITYREWARD_RANK_TO", a_KeyValue);
				// A single rank uses the one-argument format. For example, from=3 and to=3 gives
				// CSG44_3__1 with 3, while from=4 and to=10 gives CSG44_3__2 with 4 and 10.
				if (rankFrom == rankTo)
				{
					result = string.Format(CSUtils.GetLocalString("CSG44_3__1"), rankFrom);
				}
				else
				{
					result = string.Format(CSUtils.GetLocalString("CSG44_3__2"), rankFrom, rankTo);
				}
			}
			else if (a_KeyName == 1L)
			{
				// Individual rewards store one rank only, so no range check is needed.
				long rank = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_RANK", a_KeyValue);
				result = string.Format(CSUtils.GetLocalString("CSG44_3__3"), rank);
			}
		}
		return result;
	}

	/// <summary>
	/// Each of the six rarity wrappers forwards its arguments unchanged except for inserting its
	/// slot index, which is the slot digit in the control name plus one.
	/// </summary>
	private string Onxxx_g44_3_0_3_0_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return this.Onxxx_ReturnItemRarity(cgo, 1L, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_g44_3_0_3_1_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return this.Onxxx_ReturnItemRarity(cgo, 2L, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_g44_3_0_3_2_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return this.Onxxx_ReturnItemRarity(cgo, 3L, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_g44_3_0_3_3_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return this.Onxxx_ReturnItemRarity(cgo, 4L, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_g44_3_0_3_4_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return this.Onxxx_ReturnItemRarity(cgo, 5L, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_g44_3_0_3_5_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return this.Onxxx_ReturnItemRarity(cgo, 6L, KeyVar, keyValue, out resultType, par1);
	}

	/// <summary>
	/// Icon wrappers, slots 1–6; see the slot-to-index rule in InitUIManager.
	/// </summary>
	private string Onxxx_g44_3_0_3_0_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return this.Onxxx_ReturnItemIcon(cgo, 1L, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_g44_3_0_3_1_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return this.Onxxx_ReturnItemIcon(cgo, 2L, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_g44_3_0_3_2_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return this.Onxxx_ReturnItemIcon(cgo, 3L, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_g44_3_0_3_3_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return this.Onxxx_ReturnItemIcon(cgo, 4L, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_g44_3_0_3_4_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return this.Onxxx_ReturnItemIcon(cgo, 5L, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_g44_3_0_3_5_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return this.Onxxx_ReturnItemIcon(cgo, 6L, KeyVar, keyValue, out resultType, par1);
	}

	/// <summary>
	/// Grade wrappers, slots 1–6, passing the same index scheme to Onxxx_ReturnItemGrade.
	/// </summary>
	private string Onxxx_g44_3_0_3_0_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return this.Onxxx_ReturnItemGrade(cgo, 1L, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_g44_3_0_3_1_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return this.Onxxx_ReturnItemGrade(cgo, 2L, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_g44_3_0_3_2_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return this.Onxxx_ReturnItemGrade(cgo, 3L, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_g44_3_0_3_3_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return this.Onxxx_ReturnItemGrade(cgo, 4L, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_g44_3_0_3_4_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return this.Onxxx_ReturnItemGrade(cgo, 5L, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_g44_3_0_3_5_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return this.Onxxx_ReturnItemGrade(cgo, 6L, KeyVar, keyValue, out resultType, par1);
	}

	/// <summary>
	/// Count wrappers, slots 1–6, passing the same index scheme to Onxxx_ReturnItemAmount.
	/// </summary>
	private string Onxxx_g44_3_0_3_0_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return this.Onxxx_ReturnItemAmount(cgo, 1L, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_g44_3_0_3_1_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return this.Onxxx_ReturnItemAmount(cgo, 2L, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_g44_3_0_3_2_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return this.Onxxx_ReturnItemAmount(cgo, 3L, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_g44_3_0_3_3_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return this.Onxxx_ReturnItemAmount(cgo, 4L, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_g44_3_0_3_4_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return this.Onxxx_ReturnItemAmount(cgo, 5L, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_g44_3_0_3_5_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return this.Onxxx_ReturnItemAmount(cgo, 6L, KeyVar, keyValue, out resultType, par1);
	}

	/// <summary>
	/// Returns an image name for the slot's rarity background. Only item type 2 produces a name;
	/// every other type, a missing Billing row (billingId 0) or a KeyVar other than 0 or 1 leaves
	/// the result empty.
	/// </summary>
	private string Onxxx_ReturnItemRarity(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.ImageName;
		string result = string.Empty;
		if (keyValue > 0L)
		{
			long billingId = 0L;
			// The row key is looked up in one of two reward tables, and both give a Billing id.
			// Every helper and OnPressSelectUI repeats this resolution, so a change to the table
			// choice must be made in all of them.
			if (KeyVar == 0L)
			{
				billingId = CSVDataParser.Instance.GetCSVIntData("ActivityReward", "ACTIVITYREWARD_TYPE", keyValue);
			}
			else if (KeyVar == 1L)
			{
				billingId = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_TYPE", keyValue);
			}
			if (billingId > 0L)
			{
				// The slot index is appended to the column name. For example, index 5 reads
				// BILL_ITEM_TYPE_5 and BILL_ITEM_5 from the same Billing row.
				long itemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_" + index, billingId);
				long itemId = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_" + index, billingId);
				if (itemType == 2L)
				{
					result = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(itemId);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the icon image name for the slot. Item type 2 uses item data, type 1 uses CMD data,
	/// and type 3 casts the id to MoneyType. Any other type leaves the name empty but still
	/// registers the tooltip events below.
	/// </summary>
	private string Onxxx_ReturnItemIcon(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.ImageName;
		string result = string.Empty;
		if (keyValue > 0L)
		{
			long billingId = 0L;
			if (KeyVar == 0L)
			{
				billingId = CSVDataParser.Instance.GetCSVIntData("ActivityReward", "ACTIVITYREWARD_TYPE", keyValue);
			}
			else if (KeyVar == 1L)
			{
				billingId = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_TYPE", keyValue);
			}
			if (billingId > 0L)
			{
				long itemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_" + index, billingId);
				long itemId = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_" + index, billingId);
				if (itemType == 2L)
				{
					result = CSItemBasicInfo.Instance.GetItemIconName_TID(itemId);
				}
				else if (itemType == 1L)
				{
					result = CSCMDBasicInfo.Instance.GetCMDIconName_TID(itemId);
				}
				else if (itemType == 3L)
				{
					result = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((MoneyType)itemId);
				}
				// Tooltip events are cleared on the object and then re-added with the slot index,
				// which OnPressSelectUI receives to read the same BILL_ITEM columns. The callbacks
				// are given by string, so these strings must match the method names.
				TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
				TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
				TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
			}
		}
		return result;
	}

	/// <summary>
	/// Draws grade stars as child sprites and always returns an empty string with result type None.
	/// It does nothing if the object is inactive in the hierarchy.
	/// </summary>
	private string Onxxx_ReturnItemGrade(GameObject a_GO, long index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		if (a_GO.activeInHierarchy)
		{
			// Passing true includes inactive children, so stars hidden on an earlier refresh are
			// found again.
			UISprite[] sprites = a_GO.GetComponentsInChildren<UISprite>(true);
			if (sprites != null)
			{
				// Every star is hidden before the new grade is applied, so a row with a lower
				// grade (or grade 0) doesn't keep stars from a previous fill.
				for (int i = 0; i < sprites.Length; i++)
				{
					sprites[i].gameObject.SetActive(false);
				}
				if (a_KeyValue > 0L)
				{
					long grade = 0L;
					long filledCount = 0L;
					long billingId = 0L;
					if (a_KeyName == 0L)
					{
						billingId = CSVDataParser.Instance.GetCSVIntData("ActivityReward", "ACTIVITYREWARD_TYPE", a_KeyValue);
					}
					else if (a_KeyName == 1L)
					{
						billingId = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_TYPE", a_KeyValue);
					}
					if (billingId > 0L)
					{
						long itemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_" + index, billingId);
						long itemId = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_" + index, billingId);
						// Only item types 2 and 1 carry a grade; other types keep grade 0 and show
						// no stars.
						if (itemType == 2L)
						{
							grade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(itemId);
						}
						else if (itemType == 1L)
						{
							grade = CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(itemId);
						}
					}
					// If the object has no UIGrid, the stars stay hidden after the reset above.
					UIGrid grid = a_GO.GetComponent<UIGrid>();
					if (grid != null)
					{
						// The first grade sprites are shown in child order, so grade must not
						// exceed the number of child sprites, since sprites[j] is indexed
						// directly. filledCount stays 0 here, so for each j the test 0 > j is
						// false and every shown star takes DEF_NAME_UI_1308.
						for (int j = 0; j < grade; j++)
						{
							sprites[j].gameObject.SetActive(true);
							if (filledCount > (long)j)
							{
								TSingleton<CSUtilManager>.Instance.SetUISprite(sprites[j].gameObject, CSReadOnly.DEF_NAME_UI_1309);
							}
							else
							{
								TSingleton<CSUtilManager>.Instance.SetUISprite(sprites[j].gameObject, CSReadOnly.DEF_NAME_UI_1308);
							}
						}
						// Asks the grid to lay out again now that the set of active children has
						// changed.
						grid.repositionNow = true;
					}
				}
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Returns the slot's count text. It reads BILL_ITEM_COUNT_{index} next to the type and id
	/// columns of the same Billing row.
	/// </summary>
	private string Onxxx_ReturnItemAmount(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (keyValue > 0L)
		{
			long billingId = 0L;
			if (KeyVar == 0L)
			{
				billingId = CSVDataParser.Instance.GetCSVIntData("ActivityReward", "ACTIVITYREWARD_TYPE", keyValue);
			}
			else if (KeyVar == 1L)
			{
				billingId = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_TYPE", keyValue);
			}
			if (billingId > 0L)
			{
				long itemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_" + index, billingId);
				long itemId = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_" + index, billingId);
				long itemCount = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_COUNT_" + index, billingId);
				// Types 2, 1 and 3 all format the count through GetString_Currency. Any other type
				// returns an empty string, so the count is hidden for unknown reward kinds.
				if (itemType == 2L)
				{
					result = CSUtils.Instance.GetString_Currency(itemCount);
				}
				else if (itemType == 1L)
				{
					result = CSUtils.Instance.GetString_Currency(itemCount);
				}
				else if (itemType == 3L)
				{
					result = CSUtils.Instance.GetString_Currency(itemCount);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Press callback registered by the icon helper; index is the slot number passed at
	/// registration. It reads the row key from the pressed object's UIContents. It then resolves
	/// the Billing row the same way the slot helpers do and opens a detail popup for that slot's
	/// reward.
	/// </summary>
	public void OnPressSelectUI(GameObject a_GO, long index)
	{
		UIContents contents = a_GO.GetComponent<UIContents>();
		long keyValue = contents.GetKeyValue();
		long keyname = contents.GetKeyname();
		long billingId = 0L;
		if (keyname == 0L)
		{
			billingId = CSVDataParser.Instance.GetCSVIntData("ActivityReward", "ACTIVITYREWARD_TYPE", keyValue);
		}
		else if (keyname == 1L)
		{
			billingId = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_TYPE", keyValue);
		}
		if (billingId > 0L)
		{
			long rewardType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_" + index, billingId);
			long itemId = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_" + index, billingId);
			// Skips the popup when the slot's item id is not above DEF_INIT_VALUE.
			if (itemId > CSReadOnly.DEF_INIT_VALUE)
			{
				// The Billing type value is cast to the reward-type enum. Types outside the three
				// cases open nothing.
				switch ((CSEnum.SPECIAL_MISSION.REWARD_TYPE)rewardType)
				{
				case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
					TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0L, itemId, false);
					break;
				case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
				{
					// Item type 80 shows a plain text popup with a localized string. Every other
					// item type, 70 included, opens the s4_6 detail view.
					long itemType_TID = CSItemBasicInfo.Instance.GetItemType_TID(itemId);
					if (itemType_TID != 70L)
					{
						if (itemType_TID != 80L)
						{
							TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0L, itemId, false);
						}
						else
						{
							string text = CSUtils.GetLocalString("CSG10_5__39");
							// UIOpen's result is cast to CSS4_1 and null-checked before SetText,
							// so a failed open skips the text.
							CSS4_1 popup = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true, false);
							if (popup != null)
							{
								popup.SetText(text);
							}
						}
					}
					else
					{
						TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0L, itemId, false);
					}
					break;
				}
				case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
				{
					// Resource rewards reuse the text popup and show the description for the id
					// cast to MoneyType.
					CSS4_1 popup = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true, false);
					if (popup != null)
					{
						popup.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc((MoneyType)itemId));
					}
					break;
				}
				}
			}
		}
	}

	/// <summary>
	/// Release callback. It closes each of the three popups that is currently open, whichever one
	/// the press opened, so the slot index is not needed.
	/// </summary>
	private void OnReleaseSelectUI(GameObject a_GO, long a_Index)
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
}

/*
 * Runs the repeat-clear flow for one troop position and shows its result: loot for each run, then
 * animated experience bars for the player and for each commander in the current squad. InitUI
 * stores the nation and troop ids, and OnClickSweepBtn checks the requirements, blocks input,
 * clears mSweepResult and sends the request. UpdateData fills mSweepResult from the reply bytes,
 * and BeginResultAction then plays the loot reveal and the EXP animations. The level and EXP
 * snapshots in m_PlayerOld* and m_DicMYOldValue are taken at init and again after
 * m_TotalActionTime, so the bars always animate from the values seen before the latest run. Input
 * stays blocked from the request until that second snapshot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LanvoTra;

public class CSG10_17 : UIManager2
{
	#region SweepResult
	/// <summary>
	/// Set only by InitUI. Used for the cleared-position check, the per-run order cost lookup and
	/// the request packet, so InitUI must run before a sweep button is pressed.
	/// </summary>
	private long m_NationTID = 0;
	private long m_TroopsTID = 0;
	/// <summary>
	/// Reset before every request and filled by UpdateData. Its resultDic is looked up by the
	/// 1-based run number the outer grid assigns, and each value is that run's drop list.
	/// </summary>
	private SweepResult mSweepResult = new SweepResult();
	#endregion

	#region myPlayerInfo
	/// <summary>
	/// Player snapshot written by SaveOldValue. The player bar and label show these values, not
	/// live data, until OnUpdatePlayerEXP animates them to the live ones.
	/// </summary>
	private long m_PlayerOldLevel = 0;
	private long m_PlayerOldExp = 0;
	private long m_PlayerOldReqExp = 0;
	#endregion

	#region CMDList
	/// <summary>
	/// Captured when the commander grid is built, so BeginExpAction can find each commander's row
	/// by commander id.
	/// </summary>
	private NGUIGridBuilder m_CMDgrid = null;
	/// <summary>
	/// Snapshot per commander id holding boxed long values for enumFin_Lvl, enumFin_Exp and
	/// enumFin_NextExp. It is read through GetOldValue, which returns null when an entry is absent.
	/// </summary>
	private Dictionary<long, Dictionary<ENUMLIST, object>> m_DicMYOldValue = new Dictionary<long, Dictionary<ENUMLIST, object>>();
	#endregion
	
	#region TotalAction
	/// <summary>
	/// Seconds from BeginResultAction until the snapshot is retaken and input is unblocked.
	/// </summary>
	private float m_TotalActionTime = 1.5f;
	/// <summary>
	/// Delay before every loot cell's cover is hidden, and how long the sweep effect lives before
	/// being destroyed.
	/// </summary>
	private float m_LootOpenDelayTime = 0.7f;
	private float m_LootActionTime = 1.0f;
	/// <summary>
	/// Total duration handed to both EXP coroutines. With level-ups, each segment also waits an
	/// extra 0.1 s, so the animation can outlast m_TotalActionTime.
	/// </summary>
	private float m_ExpActionTime = 1.5f;
	#endregion

	#region UIManager2
	/// <summary>
	/// Release comes from the base manager.
	/// </summary>
	protected override void OnDestroy()
	{
		Release();
	}

	public override void OnBackButton() 
	{
		base.OnBackButton();
	}

	/// <summary>
	/// Maps control names to the Onxxx handlers that supply their text, sprite or setup whenever
	/// the control is refreshed.
	/// </summary>
	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("g10_17_1_0_Title", Onxxx_g10_17_1_0_Title);
		SpecialControlHandler.Add("g10_17_1_3_2_0_Label", Onxxx_g10_17_1_3_2_0_Label);
		SpecialControlHandler.Add("g10_17_1_3_3_0_Label", Onxxx_g10_17_1_3_3_0_Label);
		SpecialControlHandler.Add("g10_17_1_3_1_2_Label", Onxxx_g10_17_1_3_1_2_Label);

		SpecialControlHandler.Add("g10_17_1_1_0_0_0_1_0_Num", Onxxx_g10_17_1_1_0_0_0_1_0_Num);

		SpecialControlHandler.Add("g10_17_1_1_0_0_0_2_0_0_0_2_BG", Onxxx_ItemCoverSprite);
		SpecialControlHandler.Add("g10_17_1_1_0_0_0_2_0_0_1_Icon", Onxxx_SweepItemGridIcon);
		SpecialControlHandler.Add("g10_17_1_1_0_0_0_2_0_0_2_Amount", Onxxx_SweepItemGridAmount);
		SpecialControlHandler.Add("g10_17_1_1_0_0_0_2_0_0_3_Rarity", Onxxx_SweepItemGridRarity);
		SpecialControlHandler.Add("g10_17_1_1_0_0_0_2_0_0_4_Grade", Onxxx_SweepItemGridGrade);

		SpecialControlHandler.Add("g10_17_1_2_0_1_1_Icon", Onxxx_PlayerIcon);
		SpecialControlHandler.Add("g10_17_1_2_0_2_Name", Onxxx_PlayerName);
		SpecialControlHandler.Add("g10_17_1_2_0_3_1_Label", Onxxx_PlayerLevel);
		SpecialControlHandler.Add("g10_17_1_2_0_4_Exp", Onxxx_PlayerExp);
		SpecialControlHandler.Add("g10_17_1_2_0_4_2_Label", Onxxx_PlayerExpLabel);
		SpecialControlHandler.Add("g10_17_1_2_0_5_Levelup", Onxxx_PlayerLevelup);

		SpecialControlHandler.Add("g10_17_1_2_1_0_0_0_1_1_Icon", Onxxx_CmdIcon);
		SpecialControlHandler.Add("g10_17_1_2_1_0_0_0_1_2_Enchant", Onxxx_CmdEnchant);
		SpecialControlHandler.Add("g10_17_1_2_1_0_0_0_1_3_Grade", Onxxx_CmdGrade);
		SpecialControlHandler.Add("g10_17_1_2_1_0_0_0_2_Name", Onxxx_CmdName);
		SpecialControlHandler.Add("g10_17_1_2_1_0_0_0_3_1_Label", Onxxx_CmdLevel);
		SpecialControlHandler.Add("g10_17_1_2_1_0_0_0_4_Exp", Onxxx_CmdExp);
		SpecialControlHandler.Add("g10_17_1_2_1_0_0_0_4_2_Label", Onxxx_CmdExpLabel);
		SpecialControlHandler.Add("g10_17_1_2_1_0_0_0_5_Levelup", Onxxx_CmdLevelup);

		InitButtonHandler();

		// Snapshot is taken last, after handlers exist, so the first draw shows the pre-sweep
		// levels and EXP.
		SaveOldValue();
	}

	/// <summary>
	/// Builds three grids by object name: the outer list of runs, the item grid inside each run,
	/// and the commander list.
	/// </summary>
	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

		if (a_GO.name == "g10_17_1_1_0_0_Grid")
		{
			if (a_GridBuilder != null)
			{
				a_GridBuilder.InitDataWithoutDelete(this);

				// One row per run, keyed 1..maxCount. Row keys must stay above zero because the
				// run label and item lookups ignore keys of 0 or less.
				for (int i = 0; i < mSweepResult.maxCount; i++)
				{
					SortingData2 data = new SortingData2();
					data.KeyValue = i + 1;
					a_GridBuilder.AddData(i, data);
				}

				a_GridBuilder.AddMakeTable(this);

				UIScrollView parent = a_GridBuilder.GetComponentInParent<UIScrollView>();
				if (parent)
				{
					parent.ResetPosition();
					// Only for a ten-run result, the scroll view is moved to the end of its
					// vertical range after being reset.
					if (mSweepResult.maxCount == 10)
					{
						parent.SetDragAmount(0, 1, false);
					}
				}

				// Each row's inner grid is built immediately with that row's run key, passed down
				// as a_KeyValue.
				int childCount = a_GridBuilder.GetChildCount();
				for (int i = 0; i < childCount; i++)
				{
					GameObject obj = a_GridBuilder.GetChild(i);
					NGUIGridBuilder gridBuilder = obj.GetComponentInChildren<NGUIGridBuilder>();
					if (gridBuilder != null)
					{
						UIContents contents = obj.GetComponent<UIContents>();
						long keyValue = contents.GetKeyValue();
						UpdateGridControls(gridBuilder.gameObject, gridBuilder, keyValue);
					}
				}
			}
		}
		else if(a_GO.name == "g10_17_1_1_0_0_0_2_0_Grid")
		{
			if (a_GridBuilder != null)
			{
				// a_KeyValue here is the run number from the parent row, and each cell gets it as
				// VarName, which handlers receive as KeyVar, with the drop index as KeyValue.
				a_GridBuilder.InitDataWithoutDelete(this);

				if (mSweepResult.resultDic.ContainsKey(a_KeyValue))
				{
					List<DropItemData> itemList = mSweepResult.resultDic[a_KeyValue];
					List<long> excludedList = new List<long>();

					// Always at least six cells. Alliance honor and contribute money drops take no
					// slot at the front; each adds a key -1 to be appended at the tail, which no
					// handler can look up. Example: drops [A, honor, B] give 6 cells with keys 0,
					// 2, 3, 4, 5, -1. Keys 3 to 5 are past the list and so stay blank.
					int maxCell = Mathf.Max(itemList.Count, 6);
					int count = 0;
					for (int i = 0; i < maxCell; i++)
					{
						if (itemList.Count > i)
						{
							if (itemList[i].type == 3)
							{
								if (itemList[i].tid == (long)MoneyType.MONEY_ALLIANCE_HONOR_POINT)
								{
									excludedList.Add(-1);
									continue;
								}
								else if (itemList[i].tid == (long)MoneyType.MONEY_ALLIANCE_CONTRIBUTE_POINT)
								{
									excludedList.Add(-1);
									continue;
								}
							}
						}

						SortingData2 data = new SortingData2();
						data.VarName = a_KeyValue;
						data.KeyValue = i;
						a_GridBuilder.AddData(count, data);
						count++;
					}

					// Excluded entries fill the last slots. Slot = i + maxCell -
					// excludedList.Count, so with one excluded item in six cells it lands in slot
					// 5.
					for (int i = 0; i < excludedList.Count; i++)
					{
						SortingData2 data = new SortingData2();
						data.VarName = a_KeyValue;
						data.KeyValue = excludedList[i];
						a_GridBuilder.AddData(i + maxCell - excludedList.Count, data);
					}
				}

				a_GridBuilder.AddMakeTable(this);

				UIScrollView parent = a_GridBuilder.GetComponentInParent<UIScrollView>();
				if (parent)
				{
					parent.ResetPosition();
				}
			}
		}
		else if(a_GO.name == "g10_17_1_2_1_0_0_Grid")
		{
			if (a_GridBuilder != null)
			{
				a_GridBuilder.InitDataWithoutDelete(this);

				// Rows follow the order from GetSortedCMDList, and each row's key is the commander
				// id.
				List<long> cmdList = GetSortedCMDList();
				for (int i = 0; i < cmdList.Count; i++)
				{
					SortingData2 data = new SortingData2();
					data.KeyValue = cmdList[i];
					a_GridBuilder.AddData(i, data);
				}

				a_GridBuilder.AddMakeTable(this);

				m_CMDgrid = a_GridBuilder;
			}

			UIScrollView parent = a_GridBuilder.GetComponentInParent<UIScrollView>();
			if (parent)
			{
				parent.ResetPosition();
			}
		}
	}
	#endregion

	#region ButtonHandler
	protected void InitButtonHandler()
	{
		// The two sweep buttons share one handler and pass the run count, 1 or 10, as its
		// argument.
		EventButtonAdder("g10_17_0_2_ExitBtn", "OnClickCloseBtn");

		EventButtonAdder("g10_17_1_3_2_Sweep1Btn", "OnClickSweepBtn", 1);
		EventButtonAdder("g10_17_1_3_3_Sweep10Btn", "OnClickSweepBtn", 10);
	}

	private void OnClickCloseBtn()
	{
		OnBackButton();
	}

	/// <summary>
	/// Checks run in order and stop at the first failure with its own message: troop position
	/// cleared, enough sweep items for count, and enough orders. The order cost is the per-run
	/// TPOS_NEED_ORDER value times count, so a cost of 6 with the ten-run button needs 60.
	/// </summary>
	private void OnClickSweepBtn(long count)
	{
		bool isExistunit = CSPlayer.Instance.GetPlayerInfo(0).IsClearTroopsPos(m_NationTID, m_TroopsTID);
		if (isExistunit == false)
		{
			MsgSystem2.Instance.OnMessage("SYS_SWEEP_WARNING");
			return;
		}

		long itemCount = CSItemBasicInfo.Instance.GetItemAmountTID(CSReadOnly.DEF_ITEM_TID_SWEEP);
		if (itemCount < count)
		{
			MsgSystem2.Instance.OnMessage("SYS_LACK_SWEEP_ITEM");
			return;
		}

		long command = CSPlayer.Instance.GetMyOrder();
		long reqCommand = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NEED_ORDER", m_TroopsTID);
		reqCommand *= count;

		if (command < reqCommand)
		{
			MsgSystem2.Instance.OnMessage("SYS_LACK_MILITARY");
			return;
		}

		// Input is blocked before sending. In this file it is only unblocked by the delayed call
		// in BeginResultAction.
		TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

		// The previous result is cleared first, so grids rebuilt before UpdateData runs find no
		// drops.
		mSweepResult.Reset();
		TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_GOTOWAR_USING_ITEM_VAR3(m_NationTID, m_TroopsTID, count);
	}
	#endregion

	#region SpecialControlHandler
	#region Upper
	private string Onxxx_g10_17_1_0_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string title = CSUtils.GetLocalString("CSG10_17__1");
		return title;
	}

	private string Onxxx_g10_17_1_3_2_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string title = CSUtils.GetLocalString("CSG10_17__6");
		return title;
	}

	private string Onxxx_g10_17_1_3_3_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string title = CSUtils.GetLocalString("CSG10_17__7");
		return title;
	}

	/// <summary>
	/// Remaining sweep item count, formatted by GetString_Currency. BeginResultAction refreshes it
	/// after a run.
	/// </summary>
	private string Onxxx_g10_17_1_3_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string text = string.Empty;

		long sweepCount = CSItemBasicInfo.Instance.GetItemAmountTID(CSReadOnly.DEF_ITEM_TID_SWEEP);
		text = CSUtils.Instance.GetString_Currency(sweepCount);

		return text;
	}
	#endregion

	#region SweepResult
	/// <summary>
	/// Run header such as the localized pattern filled with the run number. Blank for non-positive
	/// keys.
	/// </summary>
	private string Onxxx_g10_17_1_1_0_0_0_1_0_Num(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string text = string.Empty;
		if (keyValue > 0)
		{
			text = string.Format(CSUtils.GetLocalString("CSG10_17__2"), keyValue);
 		}

		return text;
	}

	/// <summary>
	/// Every rebuild shows the cover sprite and enables its collider again, so loot stays hidden
	/// until BeginLootAction's delayed call turns both off.
	/// </summary>
	private string Onxxx_ItemCoverSprite(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;

		cgo.transform.localScale = Vector3.one;

		UISprite sprite = cgo.GetComponent<UISprite>();
		if (sprite)
		{
			sprite.enabled = true;
		}

		BoxCollider collider = cgo.GetComponent<BoxCollider>();
		if (collider)
		{
			collider.enabled = true;
		}

		return null;
	}

	/// <summary>
	/// Tooltip on press. The cell's key name is the run number and its key value is the drop index.
	/// Money drops (type 3) open s4_1 with text for three money kinds, type 2 opens s4_6 and type 1
	/// opens s4_4, both with the drop's tid.
	/// </summary>
	private void OnPressSelectUI(GameObject a_GO, long index)
	{
		UIContents contents = a_GO.GetComponent<UIContents>();
		long keyName = contents.GetKeyname();
		long keyValue = contents.GetKeyValue();

		if (mSweepResult.resultDic != null)
		{
			if (mSweepResult.resultDic.ContainsKey(keyName))
			{
				List<DropItemData> itemList = mSweepResult.resultDic[keyName];
				if (keyValue >= 0 && keyValue < itemList.Count)
				{
					DropItemData data = itemList[(int)keyValue];
					if (data.type == 3)
					{
						CSS4_1 tip = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1");
						if (tip != null)
						{
							if (data.tid == (long)MoneyType.MONEY_ALLIANCE_FUNDS)
							{
								tip.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc(MoneyType.MONEY_ALLIANCE_FUNDS));
							}
							else if (data.tid == (long)MoneyType.MONEY_ALLIANCE_HONOR_POINT)
							{
								string desc = CSUtils.GetLocalString("CSG10_5__41");
								tip.SetText(desc);
							}
							else if (data.tid == (long)MoneyType.MONEY_ALLIANCE_CONTRIBUTE_POINT)
							{
								string desc = CSUtils.GetLocalString("CSG10_5__42");
								tip.SetText(desc);
							}
						}
					}
					else if (data.type == 2)
					{
						TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, data.tid);
					}
					else if (data.type == 1)
					{
						TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0, data.tid);
					}
				}
			}
		}
	}

	/// <summary>
	/// Closes whichever of the three tooltip windows is open, so release works regardless of the
	/// drop type pressed.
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

	/// <summary>
	/// Picks the icon by drop type. Type 3 money ids other than the three handled ones get an empty
	/// icon. Old press and release handlers are removed before adding new ones, so repeated
	/// rebuilds don't stack tooltips.
	/// </summary>
	private string Onxxx_SweepItemGridIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string icon = string.Empty;

		if (mSweepResult.resultDic != null)
		{
			if (mSweepResult.resultDic.ContainsKey(KeyVar))
			{
				List<DropItemData> itemList = mSweepResult.resultDic[KeyVar];
				if (keyValue >= 0 && keyValue < itemList.Count)
				{
					DropItemData data = itemList[(int)keyValue];
					if (data.type == 3)
					{
						if (data.tid == (long)MoneyType.MONEY_ALLIANCE_FUNDS)
						{
							icon = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(MoneyType.MONEY_ALLIANCE_FUNDS);
						}
						else if (data.tid == (long)MoneyType.MONEY_ALLIANCE_HONOR_POINT)
						{
							icon = CSReadOnly.DEF_NAME_UI_1411;
						}
						else if (data.tid == (long)MoneyType.MONEY_ALLIANCE_CONTRIBUTE_POINT)
						{
							icon = CSReadOnly.DEF_NAME_UI_1437;
						}
					}
					else if(data.type == 2)
					{
						icon = CSItemBasicInfo.Instance.GetItemIconName_TID(data.tid);
					}
					else if (data.type == 1)
					{
						icon = CSCMDBasicInfo.Instance.GetCMDIconName_TID(data.tid);
					}

					TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
					TSingleton<CSTooltipManager>.Instance.OnAddEvent(0, cgo, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
					TSingleton<CSTooltipManager>.Instance.OnAddEvent(0, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
				}
			}
		}

		return icon;
	}

	/// <summary>
	/// N0 gives group separators and no decimals; under an en-US culture 12345 becomes "12,345".
	/// </summary>
	private string Onxxx_SweepItemGridAmount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string amount = string.Empty;

		if (mSweepResult.resultDic != null)
		{
			if (mSweepResult.resultDic.ContainsKey(KeyVar))
			{
				List<DropItemData> itemList = mSweepResult.resultDic[KeyVar];
				if (keyValue >= 0 && keyValue < itemList.Count)
				{
					DropItemData data = itemList[(int)keyValue];
					amount = string.Format("{0:N0}", data.amount);
				}
			}
		}

		return amount;
	}

	/// <summary>
	/// Only type 2 drops get a grade background; other types return an empty sprite name.
	/// </summary>
	private string Onxxx_SweepItemGridRarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string spriteName = string.Empty;

		if (mSweepResult.resultDic != null)
		{
			if (mSweepResult.resultDic.ContainsKey(KeyVar))
			{
				List<DropItemData> itemList = mSweepResult.resultDic[KeyVar];
				if (keyValue >= 0 && keyValue < itemList.Count)
				{
					DropItemData data = itemList[(int)keyValue];
					if (data.type == 2)
					{
						spriteName = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(data.tid);
					}
				}
			}
		}

		return spriteName;
	}

	/// <summary>
	/// Hides every star, then turns on the first grade stars and asks the UIGrid to lay them out
	/// again; grade 3 shows stars 0 to 2. Stars stay hidden when the object has no UIGrid, is
	/// inactive, or the drop is money.
	/// </summary>
	private string Onxxx_SweepItemGridGrade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		
		string result = string.Empty;
		
		if (cgo.activeInHierarchy)
		{
			UISprite[] stars = cgo.GetComponentsInChildren<UISprite>(true);
			if (stars != null)
			{
				for (int i = 0; i < stars.Length; i++)
				{
					stars[i].gameObject.SetActive(false);
				}
				
				long grade = 0;
				
				if (mSweepResult.resultDic != null)
				{
					if (mSweepResult.resultDic.ContainsKey(KeyVar))
					{
						List<DropItemData> itemList = mSweepResult.resultDic[KeyVar];
						if (keyValue >= 0 && keyValue < itemList.Count)
						{
							DropItemData data = itemList[(int)keyValue];
							if (data.type == 2)
							{
								grade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(data.tid);
							}
							else if (data.type == 1)
							{
								grade = CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(data.tid);
							}
						}
					}
				}
				
				UIGrid table = cgo.GetComponent<UIGrid>();
				if (table != null)
				{
					for (int i = 0; i < grade; i++)
					{
						stars[i].gameObject.SetActive(true);
						TSingleton<CSUtilManager>.Instance.SetUISprite(stars[i].gameObject, CSReadOnly.DEF_NAME_UI_1308);
					}
					
					table.repositionNow = true;
				}
			}
		}
		
		return result;
	}

	/// <summary>
	/// Fixed-slot variant: the slot index 0..5 is hard-wired and keyValue is taken as the run
	/// number.
	/// </summary>
	private string Onxxx_g10_17_1_1_0_0_0_2_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_SweepItemIcon(cgo, 0, KeyVar, keyValue, out resultType, xxxPar);
	}

	private string Onxxx_g10_17_1_1_0_0_0_2_0_2_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_SweepItemAmount(cgo, 0, KeyVar, keyValue, out resultType, xxxPar);
	}

	private string Onxxx_g10_17_1_1_0_0_0_2_0_3_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_SweepItemRarity(cgo, 0, KeyVar, keyValue, out resultType, xxxPar);
	}

	private string Onxxx_g10_17_1_1_0_0_0_2_0_4_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_SweepItemGrade(cgo, 0, KeyVar, keyValue, out resultType, xxxPar);
	}

	private string Onxxx_g10_17_1_1_0_0_0_2_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_SweepItemIcon(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
	}
	
	private string Onxxx_g10_17_1_1_0_0_0_2_1_2_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_SweepItemAmount(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
	}
	
	private string Onxxx_g10_17_1_1_0_0_0_2_1_3_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_SweepItemRarity(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
	}
	
	private string Onxxx_g10_17_1_1_0_0_0_2_1_4_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_SweepItemGrade(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
	}
	
	private string Onxxx_g10_17_1_1_0_0_0_2_2_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_SweepItemIcon(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
	}
	
	private string Onxxx_g10_17_1_1_0_0_0_2_2_2_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_SweepItemAmount(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
	}
	
	private string Onxxx_g10_17_1_1_0_0_0_2_2_3_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_SweepItemRarity(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
	}
	
	private string Onxxx_g10_17_1_1_0_0_0_2_2_4_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_SweepItemGrade(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
	}
	
	private string Onxxx_g10_17_1_1_0_0_0_2_3_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_SweepItemIcon(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
	}
	
	private string Onxxx_g10_17_1_1_0_0_0_2_3_2_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_SweepItemAmount(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
	}
	
	private string Onxxx_g10_17_1_1_0_0_0_2_3_3_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_SweepItemRarity(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
	}
	
	private string Onxxx_g10_17_1_1_0_0_0_2_3_4_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_SweepItemGrade(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
	}
	
	private string Onxxx_g10_17_1_1_0_0_0_2_4_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_SweepItemIcon(cgo, 4, KeyVar, keyValue, out resultType, xxxPar);
	}
	
	private string Onxxx_g10_17_1_1_0_0_0_2_4_2_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_SweepItemAmount(cgo, 4, KeyVar, keyValue, out resultType, xxxPar);
	}
	
	private string Onxxx_g10_17_1_1_0_0_0_2_4_3_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_SweepItemRarity(cgo, 4, KeyVar, keyValue, out resultType, xxxPar);
	}
	
	private string Onxxx_g10_17_1_1_0_0_0_2_4_4_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_SweepItemGrade(cgo, 4, KeyVar, keyValue, out resultType, xxxPar);
	}
	
	private string Onxxx_g10_17_1_1_0_0_0_2_5_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_SweepItemIcon(cgo, 5, KeyVar, keyValue, out resultType, xxxPar);
	}
	
	private string Onxxx_g10_17_1_1_0_0_0_2_5_2_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_SweepItemAmount(cgo, 5, KeyVar, keyValue, out resultType, xxxPar);
	}
	
	private string Onxxx_g10_17_1_1_0_0_0_2_5_3_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_SweepItemRarity(cgo, 5, KeyVar, keyValue, out resultType, xxxPar);
	}
	
	private string Onxxx_g10_17_1_1_0_0_0_2_5_4_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_SweepItemGrade(cgo, 5, KeyVar, keyValue, out resultType, xxxPar);
	}

	/// <summary>
	/// Index-based form. keyValue is the run number (so must be above 0) and index is the position
	/// in that run's drop list. Otherwise it matches Onxxx_SweepItemGridIcon, including the
	/// re-registered tooltip events.
	/// </summary>
	private string Onxxx_SweepItemIcon(GameObject cgo, int index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		
		string icon = string.Empty;

		if (keyValue > 0)
		{
			if (mSweepResult.resultDic.ContainsKey(keyValue))
			{
				List<DropItemData> itemList = mSweepResult.resultDic[keyValue];
				if (index < itemList.Count)
				{
					DropItemData data = itemList[index];
					if (data.type == 3)
					{
						if (data.tid == (long)MoneyType.MONEY_ALLIANCE_FUNDS)
						{
							icon = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(MoneyType.MONEY_ALLIANCE_FUNDS);
						}
						else if (data.tid == (long)MoneyType.MONEY_ALLIANCE_HONOR_POINT)
						{
							icon = CSReadOnly.DEF_NAME_UI_1411;
						}
						else if (data.tid == (long)MoneyType.MONEY_ALLIANCE_CONTRIBUTE_POINT)
						{
							icon = CSReadOnly.DEF_NAME_UI_1437;
						}
					}
					else if(data.type == 2)
					{
						icon = CSItemBasicInfo.Instance.GetItemIconName_TID(data.tid);
					}
					else if (data.type == 1)
					{
						icon = CSCMDBasicInfo.Instance.GetCMDIconName_TID(data.tid);
					}
					
					TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
					TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
					TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
				}
			}
		}
		
		return icon;
	}
	
	/// <summary>
	/// Same N0 formatting as Onxxx_SweepItemGridAmount, but the run comes from keyValue and the
	/// drop from index.
	/// </summary>
	private string Onxxx_SweepItemAmount(GameObject cgo, int index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string amount = string.Empty;
		
		if (keyValue > 0)
		{
			if (mSweepResult.resultDic.ContainsKey(keyValue))
			{
				List<DropItemData> itemList = mSweepResult.resultDic[keyValue];
				if (index < itemList.Count)
				{
					DropItemData data = itemList[index];
					amount = string.Format("{0:N0}", data.amount);
				}
			}
		}
		
		return amount;
	}
	
	/// <summary>
	/// Grade background only for type 2, as in Onxxx_SweepItemGridRarity.
	/// </summary>
	private string Onxxx_SweepItemRarity(GameObject cgo, int index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		
		string spriteName = string.Empty;
		
		if (keyValue > 0)
		{
			if (mSweepResult.resultDic.ContainsKey(keyValue))
			{
				List<DropItemData> itemList = mSweepResult.resultDic[keyValue];
				if (index < itemList.Count)
				{
					DropItemData data = itemList[index];
					if (data.type == 2)
					{
						spriteName = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(data.tid);
					}
				}
			}
		}
		
		return spriteName;
	}
	
	/// <summary>
	/// Same star logic as Onxxx_SweepItemGridGrade, with the run number in keyValue and the drop
	/// position in index.
	/// </summary>
	private string Onxxx_SweepItemGrade(GameObject cgo, int index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		
		string result = string.Empty;
		
		if (cgo.activeInHierarchy)
		{
			UISprite[] stars = cgo.GetComponentsInChildren<UISprite>(true);
			if (stars != null)
			{
				for (int i = 0; i < stars.Length; i++)
				{
					stars[i].gameObject.SetActive(false);
				}
				
				long grade = 0;
				
				if (keyValue > 0)
				{
					if (mSweepResult.resultDic.ContainsKey(keyValue))
					{
						List<DropItemData> itemList = mSweepResult.resultDic[keyValue];
						if (index < itemList.Count)
						{
							DropItemData data = itemList[index];
							if (data.type == 2)
							{
								grade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(data.tid);
							}
							else if (data.type == 1)
							{
								grade = CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(data.tid);
							}
						}
					}
				}
				
				UIGrid table = cgo.GetComponent<UIGrid>();
				if (table != null)
				{
					for (int i = 0; i < grade; i++)
					{
						stars[i].gameObject.SetActive(true);
						TSingleton<CSUtilManager>.Instance.SetUISprite(stars[i].gameObject, CSReadOnly.DEF_NAME_UI_1308);
					}
					
					table.repositionNow = true;
				}
			}
		}
		
		return result;
	}
	#endregion

	#region Upper
	#region PlayerInfo
	private string Onxxx_PlayerIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string iconName = string.Empty;

		// The icon is that of the leader commander.
		long cmdUID = CSPlayer.Instance.GetLeaderCommander();
		iconName = CSCMDBasicInfo.Instance.GetCMDIconName(cmdUID);

		return iconName;
	}

	private string Onxxx_PlayerName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string name = string.Empty;

		long accountID = CSPlayer.Instance.GetMyAID();
		name = CSUsersInfo.Instance.GetPlayerName(accountID);

		return name;
	}

	private string Onxxx_PlayerLevel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string text = string.Empty;
		long accountID = CSPlayer.Instance.GetMyAID();
		text = CSUsersInfo.Instance.GetPlayerLevel(accountID).ToString();

		return text;
	}

	/// <summary>
	/// Bar fill comes from the snapshot, not live data, so the pre-sweep value shows until the
	/// coroutine animates it. Example: 300 of 1200 gives 0.25.
	/// </summary>
	private string Onxxx_PlayerExp(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;

		string text = string.Empty;
		long accountID = CSPlayer.Instance.GetMyAID();
		text = CSUsersInfo.Instance.GetPlayerLevel(accountID).ToString();

		resultType = ScriptNameType.None;

		UIProgressBar pbar = cgo.GetComponent<UIProgressBar>();
		if (pbar != null)
		{
			long nowEXP = m_PlayerOldExp;
			long rqstEXP = m_PlayerOldReqExp;

			float value = (float)nowEXP / rqstEXP;
			pbar.value = value;
		}

		return null;
	}

	/// <summary>
	/// Shows MAX only when the snapshot level equals the live level and that level is at least 90.
	/// Otherwise it shows the snapshot ratio as a one-decimal percent, so 0.25 reads as 25.0 %.
	/// </summary>
	private string Onxxx_PlayerExpLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string text = string.Empty;
		
		long nowLVL = m_PlayerOldLevel;
		long maxLVL = CSUsersInfo.Instance.GetPlayerLevel(0);
		if (nowLVL == maxLVL && maxLVL >= 90)
		{
			text = "MAX";
		}
		else
		{
			long nowEXP = m_PlayerOldExp;
			long rqstEXP = m_PlayerOldReqExp;
			
			float value = (float)nowEXP / rqstEXP;
			text = string.Format("{0:P1}", value);
		}

		return text;
	}

	/// <summary>
	/// Stops any pulse that OnActLevelUp started on this sprite whenever the control is refreshed.
	/// </summary>
	private string Onxxx_PlayerLevelup(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string text = string.Empty;

		LeanTween.cancel(cgo);

		return text;
	}

	/// <summary>
	/// Animates the player bar from the snapshot to the live level and EXP over roughly a_Time.
	/// With level-ups the time is split into plusLVL + 1 segments. Example: level 5 at 300/1200 to
	/// level 7 at 200/1600 with a_Time 1.5 gives three 0.5 s tweens, 0.25→1, 0→1 and 0→0.125, and
	/// the level label steps to 6 then 7.
	/// </summary>
	private IEnumerator OnUpdatePlayerEXP(GameObject a_ParentGO, float a_Time)
	{
		if (a_ParentGO != null)
		{
			GameObject iconObj = GetGameObject("g10_17_1_2_0_0_BG");
			UILabel LBLLevel = UtilHelper.Find<UILabel>(a_ParentGO.transform, "g10_17_1_2_0_3_Level/g10_17_1_2_0_3_1_Label");
			UIProgressBar PBEXP = UtilHelper.Find<UIProgressBar>(a_ParentGO.transform, "g10_17_1_2_0_4_Exp");
			UILabel LBLValue = UtilHelper.Find<UILabel>(a_ParentGO.transform, "g10_17_1_2_0_4_Exp/g10_17_1_2_0_4_2_Label");

			float time = a_Time;

			bool isChange = true;

			long currLVL = 0;
			long currEXP = 0;
			long prevLVL = 0;
			long prevEXP = 0;

			long plusLVL = 0;
			long plusEXP = 0;

			currLVL = CSUsersInfo.Instance.GetPlayerLevel(0);
			currEXP = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (long)ENUMLIST.enumPUserExp);
			prevLVL = m_PlayerOldLevel;
			prevEXP = m_PlayerOldExp;

			plusLVL = currLVL - prevLVL;
			// The live EXP is already the amount inside the current level, so it is the end point
			// of the last segment.
			plusEXP = currEXP;

			// Nothing changed, so it just waits out a_Time to keep the same pacing.
			if (currLVL == prevLVL && currEXP == prevEXP)
			{
				isChange = false;
			}

			if (isChange)
			{
				if (plusLVL > 0)
				{
					Transform trans = UtilHelper.Find<Transform>(a_ParentGO.transform, "g10_17_1_2_0_5_Levelup");
					// The level-up badge starts pulsing and keeps doing so until its control is
					// refreshed.
					OnActLevelUp(trans.gameObject);

					List<GameObject> effectList = new List<GameObject>();

					long rqstOldEXP = m_PlayerOldReqExp;
					float startEXP = (float)prevEXP / rqstOldEXP;
					float endedEXP = 1.0f;
					// One segment for each level gained plus the final partial fill.
					float timeInterval = time / (plusLVL + 1);

					for (int i = 0; i <= plusLVL; i++)
					{
						// Only the last segment switches to the requirement of the new level and
						// ends at the partial fill; earlier segments run to 1.
						if ((prevLVL + i) == currLVL)
						{
							rqstOldEXP = CSVDataParser.Instance.GetCSVIntData("PExp", "PEXP_REQ", currLVL);
							endedEXP = (float)plusEXP / rqstOldEXP;
						}

						LeanTween.value(PBEXP.gameObject,
							(float a_Value) =>
							{
								PBEXP.value = a_Value;
								LBLValue.text = string.Format("{0:F1}%", a_Value * 100.0f);
							}
							, startEXP, endedEXP, timeInterval);


						// The extra 0.1 s lets the tween finish before the label changes and the
						// next segment starts from 0.
						yield return new WaitForSeconds(timeInterval + 0.1f);

						// One effect is spawned per segment, including the last one.
						GameObject levelupFX = TSingleton<CSEffectManager>.Instance.OnPlay("FX_Levelup_01", Vector3.zero, iconObj.transform);
						effectList.Add(levelupFX);

						if ((prevLVL + i) < currLVL)
						{
							LBLLevel.text = (prevLVL + i + 1).ToString();
						}

						startEXP = 0.0f;
						endedEXP = 1.0f;
					}

					// All effects are destroyed together only after the last segment.
					foreach (GameObject obj in effectList)
					{
						NGUITools.Destroy(obj);
					}
					effectList.Clear();
				}
				else
				{
					// Same level: both ends use the current level's requirement, so 300→500 of
					// 1200 tweens 0.25→0.4167.
					long rqstEXP = CSVDataParser.Instance.GetCSVIntData("PExp", "PEXP_REQ", currLVL);
					float startEXP = (float)prevEXP / rqstEXP;
					float endedEXP = (float)currEXP / rqstEXP;

					LeanTween.value(PBEXP.gameObject,
						(float a_Value) =>
						{
							PBEXP.value = a_Value;
							LBLValue.text = string.Format("{0:F1}%", a_Value * 100.0f);
						}
						, startEXP, endedEXP, a_Time);

					yield return new WaitForSeconds(a_Time);
				}
			}
			else
			{
				yield return new WaitForSeconds(a_Time);
			}
		}

		yield return null;
	}
	#endregion

	#region UserCommand
	private string Onxxx_CmdIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		
		string iconName = string.Empty;
		
		// keyValue is the commander id; 0 or less leaves the cell blank.
		if(keyValue > 0)
		{
			iconName = CSCMDBasicInfo.Instance.GetCMDIconName(keyValue);
		}
		
		return iconName;
	}
	
	private string Onxxx_CmdEnchant(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		
		string iconName = string.Empty;
		
		if(keyValue > 0)
		{
			// Enchant icon only for enchant level above 0.
			long enchantLv = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(keyValue);
			if (enchantLv > 0)
			{
				iconName = CSCMDBasicInfo.Instance.GetCMDEnchantIcon(enchantLv);
			}
		}
		
		return iconName;
	}
	
	private string Onxxx_CmdGrade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		
		if(keyValue > 0)
		{
			// Grade display is delegated to the shared helper, which gets the cell object and the
			// commander id.
			TSingleton<CSUIManagerUtils>.Instance.UpdateCMDGradeGrid(cgo, keyValue);
		}
		
		return string.Empty;
	}
	
	private string Onxxx_CmdName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string text = string.Empty;
		
		if(keyValue > 0)
		{
			text = CSCMDBasicInfo.Instance.GetCMDName(keyValue);
		}
		
		return text;
	}
	
	private string Onxxx_CmdLevel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string text = string.Empty;
		
		if(keyValue > 0)
		{
			// Shows the snapshot level, which the coroutine later moves up as levels are gained.
			text = ((long)GetOldValue(keyValue, ENUMLIST.enumFin_Lvl)).ToString();
		}
		
		return text;
	}
	
	private string Onxxx_CmdExp(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		
		if (keyValue > 0)
		{
			UIProgressBar pbar = cgo.GetComponent<UIProgressBar>();
			if (pbar != null)
			{
				// Snapshot ratio, like the player bar.
				long nowEXP = (long)GetOldValue(keyValue, ENUMLIST.enumFin_Exp);
				long rqstEXP = (long)GetOldValue(keyValue, ENUMLIST.enumFin_NextExp);
				
				float value = (float)nowEXP / rqstEXP;
				pbar.value = value;
			}
		}
		
		return string.Empty;
	}
	
	private string Onxxx_CmdExpLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string text = string.Empty;
		
		if (keyValue > 0)
		{
			long nowLVL = (long)GetOldValue(keyValue, ENUMLIST.enumFin_Lvl);
			long maxLVL = CSCMDBasicInfo.Instance.GetCMDLevel(keyValue);
			// MAX only when the snapshot level equals the live level and that level has reached
			// the commander's maximum level.
			if (nowLVL == maxLVL && maxLVL >= CSCMDBasicInfo.Instance.GetCMD_MaxLevel(keyValue))
			{
				text = "MAX";
			}
			else
			{
				long nowEXP = (long)GetOldValue(keyValue, ENUMLIST.enumFin_Exp);
				long rqstEXP = (long)GetOldValue(keyValue, ENUMLIST.enumFin_NextExp);
				
				float value = (float)nowEXP / rqstEXP;
				text = string.Format("{0:P1}", value);
			}
		}
		
		return text;
	}
	
	private string Onxxx_CmdLevelup(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		
		string text = string.Empty;		
		
		LeanTween.cancel(cgo);
		
		return text;
	}
	#endregion
	#endregion
	#endregion

	#region ListenerHandler
	/// <summary>
	/// Commander ids from the 12 formation slots of the squad currently selected in the g10_5 UI,
	/// in slot order, skipping empty slots (tid 0 or less). It depends on g10_5 being open.
	/// </summary>
	private List<long> GetCurrCMDList()
	{
		List<long> cmdList = new List<long>();

		CSG10_5 parentObject = (CSG10_5)TSingleton<UIPrefabManager>.Instance.GetUIManager("g10_5");
		long squad = parentObject.CurSquad;
		LanvoTra.PlayerData.FormationPos pos = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetFormationPosBySquad_ID(squad);
		if (pos != null)
		{
			StructSort sortList = new StructSort();

			for (int i = 0; i < 12; i++)
			{
				long tid = pos.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));
				if (tid > 0)
				{
					cmdList.Add(tid);
				}
			}
		}

		return cmdList;
	}

	/// <summary>
	/// Same slots as GetCurrCMDList, but only commanders CSPlayer can resolve. Each gets sort key 0
	/// when unchanged and already at max level and 1 otherwise, with its live level as the second
	/// key.
	/// </summary>
	private List<long> GetSortedCMDList()
	{
		List<long> cmdList = new List<long>();

		CSG10_5 parentObject = (CSG10_5)TSingleton<UIPrefabManager>.Instance.GetUIManager("g10_5");
		long squad = parentObject.CurSquad;
		LanvoTra.PlayerData.FormationPos pos = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetFormationPosBySquad_ID(squad);
		if (pos != null)
		{ 
			StructSort sortList = new StructSort();
			
			for (int i = 0; i < 12; i++)
			{
				long tid = pos.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));
				if (tid > 0)
				{
					LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(tid);
					if (commander != null)
					{
						long nowLV = 0;
						commander.GetData(105, out nowLV);
						long oldLV = (long)GetOldValue(tid, ENUMLIST.enumFin_Lvl);
						long sortNum = 1;
						if (oldLV == nowLV && nowLV >= CSCMDBasicInfo.Instance.GetCMD_MaxLevel(tid))
						{
							sortNum = 0;
						}

						sortList.AddData(tid, sortNum, nowLV, 0);
					}
				}
			}

			// Order comes from StructSort using the keys given to AddData.
			sortList.Sort(false, true);
			LongSortingData data = new LongSortingData();
			for (int i = 0; i < sortList.GetSize(); i++)
			{
				sortList.GetData(i, ref data);
				long tid = data.KeyValue;
				cmdList.Add(tid);
			}

			// The sorter is reset once its ids are copied out.
			sortList.Reset();
		}

		return cmdList;
	}

	/// <summary>
	/// Takes the level, EXP and next-level requirement for every squad commander and for the
	/// player. It runs at init and after each result animation, so the next run animates from these
	/// values.
	/// </summary>
	private void SaveOldValue()
	{
		List<long> cmdList = new List<long>();

		cmdList = GetCurrCMDList();
		for (int i = 0; i < cmdList.Count; i++)
		{
			LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(cmdList[i]);
			if (commander != null)
			{
				long nowLV = commander.GetVarValue(105);
				long nowEXP = commander.GetVarValue(117);
				long reqEXP = commander.GetVarValue(118);

				SetCMDOldValue(cmdList[i], ENUMLIST.enumFin_Lvl, nowLV);
				SetCMDOldValue(cmdList[i], ENUMLIST.enumFin_Exp, nowEXP);
				SetCMDOldValue(cmdList[i], ENUMLIST.enumFin_NextExp, reqEXP);
			}
		}

		m_PlayerOldLevel = CSUsersInfo.Instance.GetPlayerLevel(0);
		m_PlayerOldExp = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (long)ENUMLIST.enumPUserExp);
		// The player requirement comes from the PExp table for the snapshot level.
		m_PlayerOldReqExp = CSVDataParser.Instance.GetCSVIntData("PExp", "PEXP_REQ", m_PlayerOldLevel);
	}

	/// <summary>
	/// Creates the commander's inner map on first use, and after that overwrites or adds the single
	/// field.
	/// </summary>
	private void SetCMDOldValue(long cmdUID, ENUMLIST enumValue, long value)
	{
		Dictionary<ENUMLIST, object> temp = null;
		if (m_DicMYOldValue.ContainsKey(cmdUID))
		{
			if(m_DicMYOldValue[cmdUID] == null)
			{
				temp = new Dictionary<ENUMLIST, object>();
				temp.Add(enumValue, value);
			}
			else
			{
				temp = m_DicMYOldValue[cmdUID];
				if(temp.ContainsKey(enumValue))
				{
					temp[enumValue] = value;
				}
				else
				{
					m_DicMYOldValue[cmdUID].Add(enumValue, value);
				}
			}
		}
		else
		{
			temp = new Dictionary<ENUMLIST, object>();
			temp.Add(enumValue, value);
			m_DicMYOldValue.Add(cmdUID, temp);
		}
	}
	
	/// <summary>
	/// Returns the boxed long for that commander and field, or null when either is missing.
	/// </summary>
	private object GetOldValue(long a_CMDUID, ENUMLIST a_EnumList)
	{
		if(m_DicMYOldValue.ContainsKey(a_CMDUID))
		{
			if(m_DicMYOldValue[a_CMDUID] != null)
			{
				if(m_DicMYOldValue[a_CMDUID].ContainsKey(a_EnumList))
				{
					return m_DicMYOldValue[a_CMDUID][a_EnumList];
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// Drops all commander snapshots.
	/// </summary>
	private void ClearOldValue()
	{
		m_DicMYOldValue.Clear();
	}

	/// <summary>
	/// Commander version of OnUpdatePlayerEXP. Live values come from the commander, and the first
	/// segment uses the snapshot next-level requirement. If the commander is missing every value
	/// stays 0, so it only waits. All snapshot reads happen before the first yield, so a new
	/// snapshot taken mid-animation does not change it.
	/// </summary>
	private IEnumerator OnUpdateEXPCoroutine(GameObject a_ParentGO, long a_CMDUID, float a_Time)
	{
		if (a_ParentGO != null)
		{
			Transform iconTrans = UtilHelper.Find<Transform>(a_ParentGO.transform, "g10_17_1_2_1_0_0_0_0_BG");
			UILabel LBLLevel = UtilHelper.Find<UILabel>(a_ParentGO.transform, "g10_17_1_2_1_0_0_0_3_Level/g10_17_1_2_1_0_0_0_3_1_Label");
			UIProgressBar PBEXP = UtilHelper.Find<UIProgressBar>(a_ParentGO.transform, "g10_17_1_2_1_0_0_0_4_Exp");
			UILabel LBLValue = UtilHelper.Find<UILabel>(a_ParentGO.transform, "g10_17_1_2_1_0_0_0_4_Exp/g10_17_1_2_1_0_0_0_4_2_Label");
			
			float time = a_Time;
			
			bool isChange = true;
			
			long currLVL = 0;
			long currEXP = 0;
			long prevLVL = 0;
			long prevEXP = 0;

			long plusLVL = 0;
			long plusEXP = 0;

			LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(a_CMDUID);
			if (commander != null)
			{
				currLVL = commander.GetVarValue(105);
				currEXP = commander.GetVarValue(117);
				prevLVL = (long)GetOldValue(a_CMDUID, ENUMLIST.enumFin_Lvl);
				prevEXP = (long)GetOldValue(a_CMDUID, ENUMLIST.enumFin_Exp);

				plusLVL = currLVL - prevLVL;
				plusEXP = currEXP;
			}

			if (currLVL == prevLVL && currEXP == prevEXP)
			{
				isChange = false;
			}

			if (isChange)
			{
				if (plusLVL > 0)
				{
					Transform trans = UtilHelper.Find<Transform>(a_ParentGO.transform, "g10_17_1_2_1_0_0_0_5_Levelup");
					OnActLevelUp(trans.gameObject);
					// Announces skills opened between the old and new levels before the bar
					// starts.
					OnMessageSkillEnable(a_CMDUID, prevLVL, currLVL);

					List<GameObject> effectList = new List<GameObject>();
					
					long rqstOldEXP = (long)GetOldValue(a_CMDUID, ENUMLIST.enumFin_NextExp);
					float startEXP = (float)prevEXP / rqstOldEXP;
					float endedEXP = 1.0f;
					float timeInterval = time / (plusLVL + 1);

					for(int i = 0; i <= plusLVL; i++)
					{
						if ((prevLVL + i) == currLVL)
						{
							// The last segment uses the commander's live requirement, so the fill
							// ends at live EXP divided by that value.
							rqstOldEXP = commander.GetVarValue(118);
							endedEXP = (float)plusEXP / rqstOldEXP;
						}

						LeanTween.value(PBEXP.gameObject, 
							(float a_Value) => 
							{ 
								PBEXP.value = a_Value;
								LBLValue.text = string.Format("{0:F1}%", a_Value * 100.0f);
							}
							, startEXP, endedEXP, timeInterval);
						
						yield return new WaitForSeconds(timeInterval + 0.1f);
						
						GameObject levelupFX = TSingleton<CSEffectManager>.Instance.OnPlay("FX_Levelup_01", Vector3.zero, iconTrans);
						effectList.Add(levelupFX);
						
						if ((prevLVL + i) < currLVL)
						{
							LBLLevel.text = (prevLVL + i + 1).ToString();
						}

						startEXP = 0.0f;
						endedEXP = 1.0f;
					}

					foreach (GameObject obj in effectList)
					{
						NGUITools.Destroy(obj);
					}
					effectList.Clear();
				}
				else
				{
					long rqstEXP = commander.GetVarValue(118);
					float startEXP = (float)prevEXP / rqstEXP;
					float endedEXP = (float)currEXP / rqstEXP;

					LeanTween.value(PBEXP.gameObject, 
						(float a_Value) => 
						{ 
							PBEXP.value = a_Value;
							LBLValue.text = string.Format("{0:F1}%", a_Value * 100.0f);
						}
						, startEXP, endedEXP, a_Time);

					yield return new WaitForSeconds(a_Time);
				}
			}
			else
			{
				yield return new WaitForSeconds(a_Time);
			}
		}

		yield return null;
	}

	/// <summary>
	/// Sets the badge sprite and starts an endless alpha pulse from 0 to 1 and back, 0.5 s each
	/// way. Earlier tweens are cancelled first so pulses don't pile up. The Levelup handlers stop
	/// it when the control is refreshed.
	/// </summary>
	private void OnActLevelUp(GameObject go)
	{
		if (go != null)
		{
			TSingleton<CSUtilManager>.Instance.SetUISprite(go, CSReadOnly.DEF_NAME_UI_1652);

			LeanTween.cancel(go);

			LeanTween.value(go,
				(float value) =>
				{
					UISprite sprite = go.GetComponent<UISprite>();
					if (sprite)
					{ 					
						sprite.alpha = value;
					}
				}, 0.0f, 1.0f, 0.5f)
				.setLoopPingPong()
				;
		}
	}

	/// <summary>
	/// Sends one TEXTBOX_CMD_SKILL_OPEN message for each skill index the helper returns for the
	/// level range. The parameters are, in order, commander id, the skill's open level and the
	/// skill tid.
	/// </summary>
	private void OnMessageSkillEnable(long a_CMDUID, long prevLV, long currLV)
	{
		long cmdUID = a_CMDUID;
		if(cmdUID > 0)
		{
			List<long> skillIndexlist = CSCMDBasicInfo.Instance.GetSkillOpenIndexList(cmdUID, prevLV, currLV);			
			for(int i = 0; i < skillIndexlist.Count; ++i)
			{
				long cmdLevel = CSCMDBasicInfo.Instance.GetSkillOpenLevel(cmdUID, (CSCMDBasicInfo.SkillIndexDef)skillIndexlist[i]);
				long skillTID = CSCMDBasicInfo.Instance.GetSkillTID(cmdUID, skillIndexlist[i]);
				
				List<long> param = new List<long>();
				param.Add(cmdUID);
				param.Add(cmdLevel);
				param.Add(skillTID);
				MsgSystem2.Instance.OnMessage("TEXTBOX_CMD_SKILL_OPEN", 0, 0, null, param);
			}
		}
	}
	#endregion

	#region Action
	/// <summary>
	/// Rebuilds the run grid, which re-covers every cell, then plays the sound and sweep effect.
	/// Every cell's cover is hidden after m_LootOpenDelayTime, and the effect is destroyed after
	/// m_LootActionTime.
	/// </summary>
	public void BeginLootAction()
	{
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g10_17", "g10_17_1_1_0_0_Grid", 0);

		TSingleton<CSSoundManager>.Instance.OnPlaySoundUI("g14_2");

		Transform EFFECTPANEL = GetUIGameObject("g10_17_1_4_EffectPanel");
		Transform effect = TSingleton<CSEffectManager>.Instance.OnPlay("eff_sweep", Vector3.zero, EFFECTPANEL).transform;
		effect.position = Vector3.zero;

		GameObject grandParent = GetGameObject("g10_17_1_1_0_0_Grid");
		NGUIGridBuilder grandGrid = grandParent.GetComponent<NGUIGridBuilder>();
		int grandCount = grandGrid.GetChildCount();
		// Walks every run row and every cell in its item grid, so covers of the blank padding
		// cells are hidden too.
		for (int i = 0; i < grandCount; i++)
		{
			Transform child = grandGrid.GetChild(i).transform;
			NGUIGridBuilder parentGrid = child.GetComponentInChildren<NGUIGridBuilder>();
			int childCount = parentGrid.GetChildCount();
			for (int j = 0; j < childCount; j++)
			{
				// Declared inside the loop so each delayed callback captures its own cell.
				GameObject itemObj = parentGrid.GetChild(j);

				LeanTween.delayedCall(this.gameObject, m_LootOpenDelayTime,
					() =>
					{
						// The cell may have been destroyed by a rebuild within the delay, so it is
						// checked before use.
						if (itemObj)
						{
							Transform cover = itemObj.transform.Find("g10_17_1_1_0_0_0_2_0_0_0_BG/g10_17_1_1_0_0_0_2_0_0_0_2_BG");
							if (cover)
							{
								UISprite sprite = cover.GetComponent<UISprite>();
								if (sprite)
								{
									sprite.enabled = false;
								}

								BoxCollider collider = cover.GetComponent<BoxCollider>();
								if (collider)
								{
									collider.enabled = false;
								}
							}
						}
					}
				);
			}
		}

		// The effect is destroyed unless something already destroyed it.
		LeanTween.delayedCall(this.gameObject, m_LootActionTime,
			() => 
			{
				if (effect)
				{
					GameObject.Destroy(effect.gameObject);
				}
			}
		);
	}

	/// <summary>
	/// Refreshes the player panel and commander grid first so they draw the snapshot values, then
	/// starts the coroutines that animate toward the live values.
	/// </summary>
	public void BeginExpAction()
	{
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g10_17", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g10_17_1_2_0_PlayerExp");
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g10_17", "g10_17_1_2_1_0_0_Grid", 0);

		GameObject playerInfo = GetGameObject("g10_17_1_2_0_PlayerExp");

		StartCoroutine(OnUpdatePlayerEXP(playerInfo, m_ExpActionTime));
			
		List<long> cmdList = GetCurrCMDList();
		if (m_CMDgrid != null && cmdList != null)
		{
			for (int i = 0; i < cmdList.Count; i++)
			{
				// Rows are found by commander id, the key the commander grid was built with;
				// commanders without a row are skipped.
				GameObject cmdInfo = m_CMDgrid.GetChildByKeyValue(cmdList[i]);
				if (cmdInfo != null)
				{
					StartCoroutine(OnUpdateEXPCoroutine(cmdInfo, cmdList[i], m_ExpActionTime));
				}
			}
		}
	}
	#endregion

	#region ExposedFunction
	public void UpdateData(byte[] a_Buffer, int a_Length)
	{
		// The reply bytes are parsed by SweepResult; nothing is drawn until BeginResultAction.
		mSweepResult.SetData(a_Buffer, a_Length);
	}

	/// <summary>
	/// Refreshes the remaining-item label, starts the loot and EXP animations, and after
	/// m_TotalActionTime snapshots the new values and unblocks input.
	/// </summary>
	public void BeginResultAction()
	{
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g10_17", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g10_17_1_3_1_2_Label");

		BeginLootAction();
		BeginExpAction();

		LeanTween.delayedCall(this.gameObject, m_TotalActionTime,
			() =>
			{ 
				// Snapshot comes before unblocking, so a new sweep can't start before the old
				// values are replaced.
				SaveOldValue();
				TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
			}
		);
	}

	/// <summary>
	/// Must run before any sweep button, since the clear check, the order cost and the request all
	/// read these ids; it also builds the commander grid.
	/// </summary>
	public void InitUI(long nationTID, long troopsTID)
	{
		m_NationTID = nationTID;
		m_TroopsTID = troopsTID;
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g10_17", "g10_17_1_2_1_0_0_Grid", 0);
	}
	#endregion
}

/*
 * Shows the items picked for decomposition on the g4_1 screen (a CSG4_1) and the rewards they
 * would yield. The base class calls UpdateGridControls once per grid. The selection-grid pass
 * reloads m_SelectItemUIDList from g4_1, fills a fixed number of slots and rebuilds the reward
 * amount tables. The reward-grid pass derives its TID list from that same field, so it reflects
 * whichever selection was loaded last. The SpecialControlHandler callbacks read these shared lists
 * and dictionaries to fill each slot, and the buttons either forward to CSG4_1 or send the
 * decomposition request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// g4_8 분해상세 및 보상 리스트 팝업창 스크립트
/// </summary>
public class CSG4_8 : UIManager2
{
 
	//------------------------------------------------------------------------------------------
	// 변수
	//------------------------------------------------------------------------------------------

	private NGUIGridBuilder m_SelectItemGridBuilder = null;
	/// <summary>
	/// Stays null until the reward grid first has at least one row, and is only replaced when the
	/// reward list is non-empty; the reward-slot handlers check it for null before reading rows.
	/// </summary>
	private NGUIGridBuilder m_RewardItemGridBuilder = null;

	// 선택한 아이템 UID 리스트
	private List<long> m_SelectItemUIDList = new List<long>();
	// 보상 아이템 ID 리스트
	private List<long> m_RewardItemTIDList = new List<long>();

	// 보상 아이템 수량 Dictionary
	private Dictionary<long, long> m_DicRewardItemMinAmount = new Dictionary<long, long>();
	/// <summary>
	/// Both amount tables are keyed by reward item TID and summed over every selected item. For
	/// example, two selected items whose management row gives TID X a min of 2 and a max of 5 store
	/// X→4 and X→10, and the reward label shows "4~10".
	/// </summary>
	private Dictionary<long, long> m_DicRewardItemMaxAmount = new Dictionary<long, long>();

	// 특수 보상 아이템 리스트
	private List<long> m_SpecialRewardItemList = new List<long>();

	protected override void OnDestroy()
	{
		// Teardown is routed through Release.
		Release();
	}

	/// <summary>
	/// Each handler is keyed by a control name and returns a string plus a ScriptNameType:
	/// StringName means label text, ImageName means a sprite name, and None means the handler did
	/// its work as a side effect.
	/// </summary>
	protected override void InitUIManager()
	{

		SpecialControlHandler.Add("g4_8_1_1_1_Name", Onxxx_g4_8_1_1_1_Name);
		SpecialControlHandler.Add("g4_8_1_2_1_1_1_0_1_0_BG_Rarity", Onxxx_g4_8_1_2_1_1_1_0_1_0_BG_Rarity);
		SpecialControlHandler.Add("g4_8_1_2_1_1_1_0_1_1_Icon", Onxxx_g4_8_1_2_1_1_1_0_1_1_Icon);
		SpecialControlHandler.Add("g4_8_1_2_1_1_1_0_1_2_Plus", Onxxx_g4_8_1_2_1_1_1_0_1_2_Plus);
		SpecialControlHandler.Add("g4_8_1_2_1_1_1_0_2_Enchant", Onxxx_g4_8_1_2_1_1_1_0_2_Enchant);
		SpecialControlHandler.Add("g4_8_1_2_1_1_1_0_3_0_Grade", Onxxx_g4_8_1_2_1_1_1_0_3_Grade);
		SpecialControlHandler.Add("g4_8_1_2_1_2_Label", Onxxx_g4_8_1_2_1_2_Label);
		SpecialControlHandler.Add("g4_8_1_2_2_1_Name", Onxxx_g4_8_1_2_2_1_Name);
		SpecialControlHandler.Add("g4_8_1_2_2_2_1_1_0_BG", Onxxx_g4_8_1_2_2_2_1_1_0_BG);
		SpecialControlHandler.Add("g4_8_1_2_2_2_1_1_0_BG_Rarity", Onxxx_g4_8_1_2_2_2_1_1_0_BG_Rarity);
		SpecialControlHandler.Add("g4_8_1_2_2_2_1_1_1_Icon", Onxxx_g4_8_1_2_2_2_1_1_1_Icon);
		SpecialControlHandler.Add("g4_8_1_2_2_2_1_1_2_Label", Onxxx_g4_8_1_2_2_2_1_1_2_Label);
		SpecialControlHandler.Add("g4_8_1_3_1_1_Name", Onxxx_g4_8_1_3_1_1_Name);
		SpecialControlHandler.Add("g4_8_1_3_2_0_Name", Onxxx_g4_8_1_3_2_0_Name);

		// Buttons and press/release triggers are wired only after the control handlers are
		// registered.
		InitEventButtonAdder();
		InitEventHandler();
	}

	protected void InitEventButtonAdder()
	{
		// The slot background passes its own GameObject to the click handler so the slot's
		// UIContents key can be read; the two buttons take no parameter.
		EventButtonAdder_ParamGameObject("g4_8_1_2_1_1_1_0_BG", "OnClick_g4_8_1_2_1_1_1_0_BG");
		EventButtonAdder("g4_8_1_3_1_EnterBtn", "OnClick_g4_8_1_3_1_EnterBtn");
		EventButtonAdder("g4_8_1_3_2_AutoBtn", "OnClick_AutoBtn");
	}

	protected void InitEventHandler()
	{
		// Press and release on the same slot background drive the long-press detail popup: press
		// starts the timer, release cancels it and closes the popup.
		AddPressEvent("g4_8_1_2_1_1_1_0_BG", "OnPressEvent");
		AddReleaseEvent("g4_8_1_2_1_1_1_0_BG", "OnReleaseEvent");
	}

	/// <summary>
	/// Looks the control up by name and does nothing if it isn't found. Otherwise it makes sure a
	/// UIEventTrigger exists, builds an NGUI EventDelegate that calls func on this object, binds
	/// the control's own GameObject as the first argument, and appends the delegate to onPress.
	/// </summary>
	private void AddPressEvent(string obj, string func)
	{
		Transform Temp_TR;

		if (GetUIGameObject(obj, out Temp_TR) == true)
		{
			GameObject Temp_GO = Temp_TR.gameObject;

			// EventTrigger가 없으면 붙여준다.
			UIEventTrigger Temp_UIEventTrigger = Temp_GO.GetComponent<UIEventTrigger>();

			if (Temp_UIEventTrigger == null)
			{
				// Adding the trigger here is what lets the GetComponent call on the last line of
				// this block find one.
				Temp_GO.AddComponent<UIEventTrigger>();
			}


			// EventDelegate resolves func by name, so the method must exist on this class and
			// declare a GameObject as its first parameter for parameters[0] to be filled.
			EventDelegate Temp_Delegate = new EventDelegate(this, func);
			EventDelegate.Parameter Temp_Parameter0 = new EventDelegate.Parameter();

			// 이벤트에 추가할 정보들을 담는다.
			// (생성자로 들어간 Temp_TR.gameObject 이부분이 이벤트의 첫번째 파라메터 GameObject 로 넘어간다.)
			Temp_Parameter0.obj = Temp_TR.gameObject;
			Temp_Parameter0.expectedType = typeof(GameObject);

			// 이벤트정보를 링크에 넘겨준다.
			Temp_Delegate.parameters[0] = Temp_Parameter0;

			//GameObject의 이벤트 리스트에 추가한다.

			EventDelegate.Add(Temp_TR.GetComponent<UIEventTrigger>().onPress, Temp_Delegate);
		}
	}

	/// <summary>
	/// Same steps as AddPressEvent, except the delegate goes into onRelease.
	/// </summary>
	private void AddReleaseEvent(string obj, string func)
	{
		Transform Temp_TR;

		if (GetUIGameObject(obj, out Temp_TR) == true)
		{
			GameObject Temp_GO = Temp_TR.gameObject;

			// EventTrigger가 없으면 붙여준다.
			UIEventTrigger Temp_UIEventTrigger = Temp_GO.GetComponent<UIEventTrigger>();

			if (Temp_UIEventTrigger == null)
			{
				Temp_GO.AddComponent<UIEventTrigger>();
			}


			EventDelegate Temp_Delegate = new EventDelegate(this, func);
			EventDelegate.Parameter Temp_Parameter0 = new EventDelegate.Parameter();

			// 이벤트에 추가할 정보들을 담는다.
			// (생성자로 들어간 Temp_TR.gameObject 이부분이 이벤트의 첫번째 파라메터 GameObject 로 넘어간다.)
			Temp_Parameter0.obj = Temp_TR.gameObject;
			Temp_Parameter0.expectedType = typeof(GameObject);

			// 이벤트정보를 링크에 넘겨준다.
			Temp_Delegate.parameters[0] = Temp_Parameter0;

			//GameObject의 이벤트 리스트에 추가한다.

			EventDelegate.Add(Temp_TR.GetComponent<UIEventTrigger>().onRelease, Temp_Delegate);
		}
	}

	void OnPressEvent(GameObject go)
	{
		// The coroutine is started by its string name because Unity's StopCoroutine(string) in
		// OnReleaseEvent can only stop coroutines that were started this way.
		StartCoroutine("ButtonLongPress", go);
	}

	void OnReleaseEvent(GameObject go)
	{
		// A release before the 0.5 s wait ends stops the coroutine, so no popup opens. The s1_5
		// delete runs on every release and closes a popup opened by an earlier long press.
		StopCoroutine("ButtonLongPress");

		TSingleton<UIPrefabManager>.Instance.UIDelete("s1_5");

	}

	/// <summary>
	/// After a 0.5 s hold it reads the slot index and, if that slot holds an item UID, opens the
	/// s1_5 detail for that UID. Empty slots open nothing: with 3 items selected, holding slot key
	/// 4 fails the Count &gt; 4 test.
	/// </summary>
	IEnumerator ButtonLongPress(GameObject go)
	{
		if (go == null)
		{
			yield break;
		}

		yield return new WaitForSeconds(0.5f);

		UIContents Temp_UIContents = go.GetComponent<UIContents>();

		long Temp_KeyValue = Temp_UIContents.GetKeyValue();

		if(m_SelectItemUIDList != null && m_SelectItemUIDList.Count > Temp_KeyValue && m_SelectItemUIDList[(int)Temp_KeyValue] > 0)
		{
			long Temp_ItemUID = m_SelectItemUIDList[(int)Temp_KeyValue];
			UIManager2 Temp_UIManager = TSingleton<UIPrefabManager>.Instance.UIValOpen("s1_5", 0, Temp_ItemUID, false);

			Transform Temp_Transform = null;


			if (Temp_UIManager.GetUIGameObject("s1_5_1_Window", out Temp_Transform))
			{
				// Moves the detail window 180 units to the right of its default position.
				Temp_Transform.localPosition = new Vector3(180.0f, 0.0f, 0.0f);
			}
		}
		Debug.Log("ButtonLongPress");
		yield return null;
	}

	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		// Removes this popup from the UI stack before the base class handles the message.
		TSingleton<UIPrefabManager>.Instance.RemoveUIStack(this.name);

		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}

	/// <summary>
	/// Branches on the grid's GameObject name. Other grids get only the base handling.
	/// </summary>
	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long keyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, keyValue);

		if (a_GO.name == "g4_8_1_2_1_1_Grid")
		{
			// 분해 아이템 리스트
			if (m_SelectItemGridBuilder != null)
			{
				// On a refresh, the builder kept from the previous pass is reset with
				// InitDataWithoutDelete before the new builder is stored and filled.
				m_SelectItemGridBuilder.InitDataWithoutDelete(this);
			}

			m_SelectItemGridBuilder = a_GridBuilder;	//그리드 빌더 변수 초기할!!

			// 분해 최대 아이템 개수
			long Temp_MaxItemCount = CSReadOnly.DEF_ITEM_MULTIPLE_COUNT_MAX;

			// Every refresh reloads the selection from g4_1. The slot handlers, SetRewardItemData
			// and the decomposition request all read this field.
			m_SelectItemUIDList = GetSelectItemUIDList();

			// Adds DEF_ITEM_MULTIPLE_COUNT_MAX rows whatever the selection size. Rows past the
			// selection leave par1 unset and act as empty slots. For example, with a maximum of 10
			// and 3 items selected, rows 0–2 carry UIDs and rows 3–9 show the plus sign.
			for (int i = 0; i < Temp_MaxItemCount; i++)
			{
				LanvoTra.SortingData2 Temp_RowData = new LanvoTra.SortingData2();
				Temp_RowData.KeyValue = i;
				if(m_SelectItemUIDList != null && i < m_SelectItemUIDList.Count)
				{
					Temp_RowData.par1 = m_SelectItemUIDList[i];
				}

				m_SelectItemGridBuilder.AddData(i, Temp_RowData);
			}

			// 그리드 그려줌!
			m_SelectItemGridBuilder.AddMakeTable(this, false);

			// 보상 아이템 리스트
			SetRewardItemData();
		}
		else if (a_GO.name == "g4_8_1_2_2_2_1_Grid")
		{
			if (m_RewardItemGridBuilder != null)
			{
				m_RewardItemGridBuilder.InitDataWithoutDelete(this);
			}

			// 보상 아이템 리스트
			m_RewardItemTIDList = GetRewardItemTIDList();

			// When no reward TIDs exist, the builder stored earlier is ClearAndDestroy'd and the
			// field keeps pointing at it.
			if (m_RewardItemTIDList.Count > 0)
			{
				m_RewardItemGridBuilder = a_GridBuilder;    //그리드 빌더 변수 초기할!!

				

				// One row per distinct reward TID, in the order GetRewardItemTIDList found them;
				// par1 holds the TID.
				for (int i = 0; i < m_RewardItemTIDList.Count; i++)
				{
					LanvoTra.SortingData2 Temp_RowData = new LanvoTra.SortingData2();
					Temp_RowData.KeyValue = i;
					Temp_RowData.par1 = m_RewardItemTIDList[i];

					m_RewardItemGridBuilder.AddData(i, Temp_RowData);
				}

				// 그리드 그려줌!
				m_RewardItemGridBuilder.AddMakeTable(this, false);
			}
			else
			{
				if (m_RewardItemGridBuilder != null)
				{
					m_RewardItemGridBuilder.ClearAndDestroy(this);
				}
			}
		}
	}

	//------------------------------------------------------------------------------------------
	// 버튼 이벤트
	//------------------------------------------------------------------------------------------

	/// <summary>
	/// 클릭 - 아이템 해제하기
	/// </summary>
	private void OnClick_g4_8_1_2_1_1_1_0_BG(GameObject a_GO)
	{
		// Reads the slot index, takes the UID from that grid row's par1, and hands the UID back to
		// g4_1 through OnUpdateSelectUI. Empty slots, where the UID is not positive, do nothing.
		UIContents Temp_UIContents = a_GO.GetComponent<UIContents>();

		if (Temp_UIContents != null)
		{
			long Temp_KeyValue = Temp_UIContents.GetKeyValue();
			long Temp_ItemUID = m_SelectItemGridBuilder.GetSortData_Par1((int)Temp_KeyValue);

			if (Temp_ItemUID > 0)
			{
				UIManager2 Temp_UIManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_1");

				if (Temp_UIManager != null)
				{
					(Temp_UIManager as CSG4_1).OnUpdateSelectUI(Temp_ItemUID);
				}
			}
		}
	}

	/// <summary>
	/// 클릭 - 분해하기
	/// </summary>
	private void OnClick_g4_8_1_3_1_EnterBtn()
	{
		// If g4_1 reports IsOpenConfirmUI for any selected UID, it opens g4_12 instead of sending;
		// the scan stops at the first match. Otherwise it sends the request directly.
		// OnSendPacketConfirm is public, so it can also be called from outside this class.
		bool Temp_IsOpenConfirmUI = false;

		UIManager2 Temp_UIManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_1");

		if (Temp_UIManager != null && m_SelectItemUIDList != null)
		{
			for (int i = 0; i < m_SelectItemUIDList.Count; i++)
			{
				if ((Temp_UIManager as CSG4_1).IsOpenConfirmUI(m_SelectItemUIDList[i]) == true)
				{
					Temp_IsOpenConfirmUI = true;
					break;
				}
			}
		}

		if (Temp_IsOpenConfirmUI)
		{
			TSingleton<UIPrefabManager>.Instance.UIOpen("g4_12", true, false);
		}
		else
		{
			OnSendPacketConfirm();
		}
	}

	private void OnClick_AutoBtn()
	{
		// Auto-select runs on g4_1; this popup only forwards the click.
		UIManager2 Temp_UIManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_1");

		if (Temp_UIManager != null)
		{
			(Temp_UIManager as CSG4_1).OnUpdateAutoSelect();
		}
    }

    //------------------------------------------------------------------------------------------
    // SpecialControlHandler
    //------------------------------------------------------------------------------------------

    /// <summary>
    /// g4_8_1_1_1_Name
    /// </summary>
    private string Onxxx_g4_8_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
	{
		resultType = ScriptNameType.StringName;
		// A fixed title, taken from a localisation key.
		return CSUtils.GetLocalString("CSG4_8__1");
	}

	/// <summary>
	/// g4_8_1_2_1_1_1_0_1_0_BG_Rarity
	/// </summary>
	private string Onxxx_g4_8_1_2_1_1_1_0_1_0_BG_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        resultType = ScriptNameType.ImageName;
        string Temp_ItemImageName = string.Empty;

		// Returns the grade background sprite for the slot's UID. Slots with an index past the
		// list or a non-positive UID return an empty string.
		if (m_SelectItemUIDList != null && m_SelectItemUIDList.Count > keyValue && m_SelectItemUIDList[(int)keyValue] > 0)
		{
			Temp_ItemImageName = CSItemBasicInfo.Instance.GetItemGradeBGNameUID(m_SelectItemUIDList[(int)keyValue]);
		}
		
		return Temp_ItemImageName;
    }

	/// <summary>
	/// g4_8_1_2_1_1_1_0_1_1_Icon
	/// </summary>
	private string Onxxx_g4_8_1_2_1_1_1_0_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
	{
		resultType = ScriptNameType.ImageName;
		string Temp_StrResult = string.Empty;

		// Same slot guard as the rarity handler; the icon name comes from the item UID.
		if (m_SelectItemUIDList != null && m_SelectItemUIDList.Count > keyValue && m_SelectItemUIDList[(int)keyValue] > 0)
		{
			Temp_StrResult = CSItemBasicInfo.Instance.GetItemIconName(m_SelectItemUIDList[(int)keyValue]);
		}

		return Temp_StrResult;
	}

	/// <summary>
	/// g4_8_1_2_1_1_1_0_1_2_Plus
	/// </summary>
	private string Onxxx_g4_8_1_2_1_1_1_0_1_2_Plus(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
	{
		resultType = ScriptNameType.None;
		string Temp_StrResult = string.Empty;

		// Both outcomes write alpha, so the plus sign's visibility depends only on the current
		// list: it is shown on empty slots and hidden on filled ones.
		TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 1.0f);
		
		if (m_SelectItemUIDList != null && m_SelectItemUIDList.Count > keyValue && m_SelectItemUIDList[(int)keyValue] > 0)
		{
			TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 0.0f);
		}

		return Temp_StrResult;
	}
	
	/// <summary>
	/// g4_8_1_2_1_1_1_0_2_Enchant
	/// </summary>
	private string Onxxx_g4_8_1_2_1_1_1_0_2_Enchant(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
	{ 
		resultType = ScriptNameType.StringName;
		string Temp_StrResult = string.Empty;

		// Shows "+N" only when the enchant level is positive, for example level 7 gives "+7";
		// level 0 and empty slots give an empty label.
		if (m_SelectItemUIDList.Count > keyValue && m_SelectItemUIDList[(int)keyValue] > 0)
		{
			long Temp_EnchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(m_SelectItemUIDList[(int)keyValue]);

			if (Temp_EnchantLV > 0)
			{
				Temp_StrResult = "+" + Temp_EnchantLV.ToString();
			}
		}

		return Temp_StrResult;
	}

	/// <summary>
	/// g4_8_1_2_1_1_1_0_3_Grade
	/// </summary>
	private string Onxxx_g4_8_1_2_1_1_1_0_3_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		// Runs only while the control is active. It hides every child sprite, then shows the first
		// CurrGrade of them, and the first Awakening of those use DEF_NAME_UI_1309 while the rest
		// use DEF_NAME_UI_1308. For example, grade 5 with awakening 2 gives sprites 0–1 on 1309
		// and 2–4 on 1308. The child sprite count must be at least the grade, since the loop
		// indexes up to CurrGrade-1.
		a_ResultType = ScriptNameType.None;

		// 액티브일 때만 갱신
		if (a_GO.activeInHierarchy == true)
		{
			UISprite[] Temp_UISpriteArray = a_GO.GetComponentsInChildren<UISprite>(true);

			if (Temp_UISpriteArray != null)
			{
				//모두 숨긴 상태로 시작
				for (int i = 0; i < Temp_UISpriteArray.Length; i++)
				{
					Temp_UISpriteArray[i].gameObject.SetActive(false);
				}

				if(m_SelectItemGridBuilder != null)
				{
					long Temp_ItemUID = m_SelectItemGridBuilder.GetSortData_Par1((int)a_KeyValue);

					if (Temp_ItemUID > 0)
					{
						UIGrid Temp_UIGrid = a_GO.GetComponent<UIGrid>();

						if (Temp_UIGrid != null)
						{
							long Temp_CurrGrade = CSItemBasicInfo.Instance.GetItemCurrGrade(Temp_ItemUID);
							long Temp_Awakening = CSItemBasicInfo.Instance.GetItemAwakening(Temp_ItemUID);

							// 정해진 갯수만큼만 켜주고
							for (int i = 0; i < Temp_CurrGrade; i++)
							{
								Temp_UISpriteArray[i].gameObject.SetActive(true);

								// 각성 설정
								if (Temp_Awakening > i)
								{
									TSingleton<CSUtilManager>.Instance.SetUISprite(Temp_UISpriteArray[i].gameObject, CSReadOnly.DEF_NAME_UI_1309);
								}
								else
								{
									TSingleton<CSUtilManager>.Instance.SetUISprite(Temp_UISpriteArray[i].gameObject, CSReadOnly.DEF_NAME_UI_1308);
								}
							}

							// Asks the UIGrid to re-lay out the sprites that are now visible.
							Temp_UIGrid.repositionNow = true;
						}
					}
				}
			}
		}

		return string.Empty;
	}

	/// <summary>
	/// g4_8_1_2_1_2_Label
	/// </summary>
	private string Onxxx_g4_8_1_2_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
	{ 
		resultType = ScriptNameType.StringName;

		string Temp_StrResult = string.Empty;

		// Three states: a full selection (count at or above the maximum), a partial selection, and
		// no selection each get their own localised text.
		if(m_SelectItemUIDList.Count >= CSReadOnly.DEF_ITEM_MULTIPLE_COUNT_MAX)
		{
			Temp_StrResult = CSUtils.GetLocalString("CSG4_8__2");
		}
		else if(m_SelectItemUIDList.Count > 0)
		{
			Temp_StrResult = CSUtils.GetLocalString("CSG4_8__3");
		}
		else
		{
			Temp_StrResult = CSUtils.GetLocalString("CSG4_8__4");
		}

		return Temp_StrResult;
	}

	/// <summary>
	/// g4_8_1_2_2_1_Name
	/// </summary>
	private string Onxxx_g4_8_1_2_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
	{
		resultType = ScriptNameType.StringName;

		// A fixed section title for the reward list.
		return CSUtils.GetLocalString("CSG4_8__5");
	}

	/// <summary>
	/// g4_8_1_2_2_2_1_1_0_BG
	/// </summary>
	private string Onxxx_g4_8_1_2_2_2_1_1_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        // For positive TIDs it deletes any tooltip events already on the slot and then registers
        // OnPressSelectUI and OnReleaseSelectUI by name for press and release. Deleting first
        // keeps repeated refreshes from stacking handlers. A TID of 0 registers nothing.
        resultType = ScriptNameType.None;

		if(m_RewardItemGridBuilder != null)
		{
			long Temp_ItemTID = m_RewardItemGridBuilder.GetSortData_Par1((int)keyValue);

			// 아이템 TID 정상인가
			if (Temp_ItemTID > 0)
			{
				TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
				TSingleton<CSTooltipManager>.Instance.OnAddEvent(Temp_ItemTID, cgo, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
				TSingleton<CSTooltipManager>.Instance.OnAddEvent(Temp_ItemTID, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
			}
			else if (Temp_ItemTID == 0)
			{
				// 골드
			}
		}

        return string.Empty;
    }

	/// <summary>
	/// g4_8_1_2_2_2_1_1_0_BG_Rarity
	/// </summary>
	private string Onxxx_g4_8_1_2_2_2_1_1_0_BG_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
	{
		resultType = ScriptNameType.ImageName;
		string Temp_ItemImageName = string.Empty;

		if (m_RewardItemGridBuilder != null)
		{
			// The rarity background is looked up by template ID here, unlike the selection slots,
			// which look it up by UID.
			long Temp_ItemTID = m_RewardItemGridBuilder.GetSortData_Par1((int)keyValue);

			// 아이템 TID 정상인가
			if (Temp_ItemTID > 0)
			{
				Temp_ItemImageName = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(Temp_ItemTID);
			}
		}

		return Temp_ItemImageName;
	}

	/// <summary>
	/// g4_8_1_2_2_2_1_1_1_Icon
	/// </summary>
	private string Onxxx_g4_8_1_2_2_2_1_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        resultType = ScriptNameType.ImageName;

		string Temp_ItemImageName = string.Empty;
		
		if (m_RewardItemGridBuilder != null)
		{
			// Positive TIDs take ITEM_ICON from the Item CSV, a TID of 0 takes DEF_NAME_UI_1059,
			// and negative values leave the sprite name empty.
			long Temp_ItemTID = m_RewardItemGridBuilder.GetSortData_Par1((int)keyValue);

			// 아이템 TID 정상인가
			if (Temp_ItemTID > 0)
			{
				Temp_ItemImageName = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", Temp_ItemTID);
			}
			else if (Temp_ItemTID == 0)
			{
				// 골드 아이콘 가져옴
				Temp_ItemImageName = CSReadOnly.DEF_NAME_UI_1059;
			}
		}

		return Temp_ItemImageName;
	}

	/// <summary>
	/// g4_8_1_2_2_2_1_1_2_Label
	/// </summary>
	private string Onxxx_g4_8_1_2_2_2_1_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
	{
		// TIDs in the special list show "?", and the special check runs first, so a TID that is
		// both special and normal also shows "?". Other TIDs show the summed min~max with N0
		// grouping, for example 1200 and 3500 give "1,200~3,500" under a culture that groups with
		// commas. A missing table entry counts as 0.
		resultType = ScriptNameType.StringName;
		string Temp_StrResult = string.Empty;

		if (m_RewardItemGridBuilder != null)
		{
			long Temp_ItemTID = m_RewardItemGridBuilder.GetSortData_Par1((int)keyValue);

			// 아이템 TID 정상인가
			if (Temp_ItemTID > 0)
			{
				//특수 아이템 체크
				if(m_SpecialRewardItemList.Contains(Temp_ItemTID))
				{
					Temp_StrResult = "?";
				}
				else
				{
					// 수량 가져옴
					long Temp_MinAmount = 0;

					if (m_DicRewardItemMinAmount.ContainsKey(Temp_ItemTID))
					{
						Temp_MinAmount = m_DicRewardItemMinAmount[Temp_ItemTID];
					}

					long Temp_MaxAmount = 0;

					if (m_DicRewardItemMaxAmount.ContainsKey(Temp_ItemTID))
					{
						Temp_MaxAmount = m_DicRewardItemMaxAmount[Temp_ItemTID];
					}

					Temp_StrResult = string.Format("{0:N0}~{1:N0}", Temp_MinAmount, Temp_MaxAmount);
				}
			}
		}

		return Temp_StrResult;
	}

	/// <summary>
	/// g4_8_1_3_1_1_Name
	/// </summary>
	private string Onxxx_g4_8_1_3_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG4_8__6");
	}

	/// <summary>
	/// g4_8_1_3_2_0_Name
	/// </summary>
	private string Onxxx_g4_8_1_3_2_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG4_8__7");
	}

	/// <summary>
	/// 선택한 아이템 UID 리스트
	/// </summary>
	private List<long> GetSelectItemUIDList()
	{
		// The local variable shadows the field of the same name. Without an open g4_1 screen the
		// method returns a new empty list; otherwise it returns whatever CSG4_1 gives back.
		List<long> m_SelectItemUIDList = new List<long>();

		UIManager2 Temp_UIManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_1");

		if (Temp_UIManager != null)
		{
			m_SelectItemUIDList = (Temp_UIManager as CSG4_1).GetSelectItemUIDList();
		}

		return m_SelectItemUIDList;
	}

	/// <summary>
	/// 보상 아이템 리스트
	/// </summary>
	private List<long> GetRewardItemTIDList()
	{
		// For each selected UID that has a positive management TID, it checks columns 1 to
		// DEF_ITEM_MNG_COLUMN_COUNT, reading the normal and the special item column in turn, and
		// keeps each positive TID once. For example, normal TIDs A, B and special TID C give the
		// order A, C, B.
		List<long> List = new List<long>();

		if (m_SelectItemUIDList != null)
		{
			long Temp_TID = 0;
			long Temp_ItemTID = 0;

			for (int i = 0; i < m_SelectItemUIDList.Count; i++)
			{
				Temp_TID = CSItemBasicInfo.Instance.GetItemManagementTID(m_SelectItemUIDList[i]);

				if (Temp_TID > 0)
				{
					// 재료1 아이템 TID
					for (int j = 1; j <= CSReadOnly.DEF_ITEM_MNG_COLUMN_COUNT; j++)
					{
						Temp_ItemTID = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_DMT_ITEM_" + j.ToString(), Temp_TID);

						if (Temp_ItemTID > 0 && List.Contains(Temp_ItemTID) == false)
                        {
							List.Add(Temp_ItemTID);
                        }

						Temp_ItemTID = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_DMT_SPECIAL_ITEM_" + j.ToString(), Temp_TID);

						if (Temp_ItemTID > 0 && List.Contains(Temp_ItemTID) == false)
						{
							List.Add(Temp_ItemTID);
						}
					}
				}
			}
		}

		return List;
	}

	/// <summary>
	/// 분해 보상 설정
	/// </summary>
	private void SetRewardItemData()
	{
		// Clears and rebuilds all three reward tables from the current selection. For each item,
		// the normal-material loop reads column j while the TID there is positive and adds that
		// column's min and max amounts to the totals. It ends at the first column whose TID is not
		// positive. The special loop follows the same rule but only records TIDs, and it may
		// record a TID more than once, since the list is only queried with Contains.
		if(m_SelectItemUIDList != null)
		{
			m_SpecialRewardItemList.Clear();
			m_DicRewardItemMinAmount.Clear();
			m_DicRewardItemMaxAmount.Clear();

			for (int i = 0; i < m_SelectItemUIDList.Count; i++)
			{ 
				long Temp_TID = CSItemBasicInfo.Instance.GetItemManagementTID(m_SelectItemUIDList[i]);

				if (Temp_TID > 0)
				{
					// 재료1 아이템 TID
					int j = 1;

					// 일반 재료
					while (true)
					{
						long Temp_ItemTID = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_DMT_ITEM_" + j.ToString(), Temp_TID);

						if (Temp_ItemTID > 0)
						{
							long Temp_MinAmount = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_DMT_MIN_AMOUNT_" + j.ToString(), Temp_TID);

							if (m_DicRewardItemMinAmount.ContainsKey(Temp_ItemTID))
							{
								long Temp_Value = m_DicRewardItemMinAmount[Temp_ItemTID] + Temp_MinAmount;

								m_DicRewardItemMinAmount[Temp_ItemTID] = Temp_Value;
							}
							else
							{
								m_DicRewardItemMinAmount.Add(Temp_ItemTID, Temp_MinAmount);
							}

							long Temp_MaxAmount = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_DMT_MAX_AMOUNT_" + j.ToString(), Temp_TID);

							if (m_DicRewardItemMaxAmount.ContainsKey(Temp_ItemTID))
							{
								long Temp_Value = m_DicRewardItemMaxAmount[Temp_ItemTID] + Temp_MaxAmount;

								m_DicRewardItemMaxAmount[Temp_ItemTID] = Temp_Value;
							}
							else
							{
								m_DicRewardItemMaxAmount.Add(Temp_ItemTID, Temp_MaxAmount);
							}

							++j;
						}
						else
						{
							break;
						}
					}

					// 특수 재료
					j = 1;

					while (true)
					{
						long Temp_ItemTID = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_DMT_SPECIAL_ITEM_" + j.ToString(), Temp_TID);

						if (Temp_ItemTID > 0)
						{
							m_SpecialRewardItemList.Add(Temp_ItemTID);

							++j;
						}
						else
						{
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// 선택 아이템 정보 툴팁 보여주기
	/// </summary>
	public void OnPressSelectUI(GameObject a_GO, long a_ItemTID)
	{
		if (a_ItemTID > 0)
		{
			// Opens the s4_6 tooltip for the pressed reward's template ID; non-positive IDs open
			// nothing.
			TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, a_ItemTID, false);
		}
	}

	/// <summary>
	/// 선택 아이템 정보 툴팁 숨기기
	/// </summary>
	private void OnReleaseSelectUI(GameObject a_GO, long a_ItemTID)
	{
		// Closes s4_6 only if it is currently open.
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6") == true)
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
		}
	}

	/// <summary>
	/// 패킷 보내기 - 확인
	/// </summary>
	public void OnSendPacketConfirm()
	{
		// Sends the whole selection in one request. A null or empty selection sends nothing.
		if (m_SelectItemUIDList != null && m_SelectItemUIDList.Count > 0)
		{
			TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_DMT_ITEM_BIN_VAR11(m_SelectItemUIDList);
		}
	}
}

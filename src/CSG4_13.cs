/*
 * Drives a scrollable grid of jewel items in five list modes (NORMAL, REINFORCE, ENCHANT,
 * TRANSFORM, DECOMP). Each cell is filled through render callbacks keyed by widget name, and the
 * selection is pushed to a side panel picked by the mode. UpdateUI, InitUI and Refresh first set
 * the mode-dependent flags (multi-select, toggle and count visibility), then rebuild the grid from
 * sorted UIDs, then select an item, refresh the panels and scroll. Clicks and OnUpdateSelectUI go
 * through SetItemIconState, which edits m_SelectItemUIDList and m_SelectItemUID and marks the grid
 * cell. In DECOMP mode a half-second press opens an info popup that a release or a drag closes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CSG4_13 : CSHUDController
{
	/// <summary>
	/// Grid found by UpdateItemList, and null before that and after Reset. Most handlers return
	/// early or skip their cell work while it is null.
	/// </summary>
	private UIReuseGrid                            m_ItemGrid;

	/// <summary>
	/// Set to true only in DECOMP mode, by OnSetMultiple. It makes clicks toggle items up to
	/// DEF_ITEM_MULTIPLE_COUNT_MAX and decides whether the FG or the Check overlay shows the
	/// selection.
	/// </summary>
	private bool                                   m_IsMultipleSelect      = false;
	/// <summary>
	/// When true the grid lists only equipped jewels, sized to that list instead of the fixed 50
	/// slots, and the count area is hidden.
	/// </summary>
	private bool                                   m_IsEquipItemState      = false;

	/// <summary>
	/// UIDs currently selected. In single-select mode it holds at most one UID, because the
	/// previous one is turned off before the new one is turned on.
	/// </summary>
	private List<long>	                           m_SelectItemUIDList     = new List<long>();
	/// <summary>
	/// UID most recently turned on by OnUpdateToggleState, or 0 after any item is turned off. This
	/// is the value sent to the side panels and used for scrolling.
	/// </summary>
	private long			                       m_SelectItemUID	       = CSReadOnly.DEF_BASE_VALUE;

	/// <summary>
	/// Current mode. It decides the source list, multi-select, which side panel opens and which
	/// cells are masked.
	/// </summary>
	private CSEnum.INVENTORY.JEWEL_LIST_TYPE		   m_ListType              = CSEnum.INVENTORY.JEWEL_LIST_TYPE.NORMAL;

	/// <summary>
	/// Sort key and direction used whenever the grid is rebuilt; m_Reverse also flips the order
	/// button sprite.
	/// </summary>
	private CSEnum.INVENTORY.SORT_TYPE                 m_SortType              = CSEnum.INVENTORY.SORT_TYPE.RARITY;
	private bool			                       m_Reverse		       = false;

	/// <summary>
	/// Copy restored by OnResetSortUI. OnUpdateSortUI saves into it only for the EQUIP window type,
	/// and SetSortType and SetSortReverse update it in every mode except DECOMP.
	/// </summary>
	private CSEnum.INVENTORY.SORT_TYPE                 m_SaveSortType          = CSEnum.INVENTORY.SORT_TYPE.RARITY;
	private bool			                       m_SaveReverse           = false;

	/// <summary>
	/// Set once the long-press popup has opened; Update closes the popup on a drag only while this
	/// is true.
	/// </summary>
	private bool isOpenItemInfo                                                = false;

	/// <summary>
	/// Pointer position at press time, which Update measures drag distance against.
	/// </summary>
	private Vector3                                currentTouchPos;

	protected override void OnDestroy()
	{
		Release();
	}

	public override void Reset()
	{
		OnCloseContentsUI();

		// Runs before the grid is dropped, because OnUpdateToggleState does nothing once
		// m_ItemGrid is null, and the selected UIDs would then stay in the list.
		OnResetSelectItemAll();

		if( m_ItemGrid != null )
		{
			m_ItemGrid.ClearItem(true);
			m_ItemGrid		                = null;
		}

		m_IsMultipleSelect		            = false;

		// If the equip view was on and its toggle is found, this also rebuilds the grid through
		// UpdateItemList, which looks the grid up again and sets m_ItemGrid.
		OnSetEquipItemState(false);

		// Reset puts both the current and the saved sort back to RARITY, not reversed, and then
		// redraws the label and arrow.
		m_SortType				            = CSEnum.INVENTORY.SORT_TYPE.RARITY;
		m_Reverse				            = false;

		m_SaveSortType                      = CSEnum.INVENTORY.SORT_TYPE.RARITY;
		m_SaveReverse                       = false;

		SetSortTypeText(m_SortType);
		SetSortReverseImage(m_Reverse);

		//등록되어 있는 알람 제거
		TSingleton<CSAlarmManager>.Instance.OnRemoveAlarms( name );

		//UI 스택 제거하기 (Reset() 호출되었을 때)
		TSingleton<UIPrefabManager>.Instance.UIClose(name);
	}

	protected override void InitUIManager()
	{
		base.InitUIManager();

		// Each cell widget name is bound to the callback that returns its image name, text or
		// visibility for the UID in that cell.
		SpecialControlHandler.Add( "g4_13_0_2_0_0_0_0_Rarity"					                                , Onxxx_g4_13_0_2_0_0_0_0_Rarity);
		SpecialControlHandler.Add( "g4_13_0_2_0_0_0_1_Icon"					                                    , Onxxx_g4_13_0_2_0_0_0_1_Icon);
		SpecialControlHandler.Add( "g4_13_0_2_0_0_0_2_Enchant"					                                , Onxxx_g4_13_0_2_0_0_0_2_Enchant);
		SpecialControlHandler.Add( "g4_13_0_2_0_0_0_3_Equip"					                                , Onxxx_g4_13_0_2_0_0_0_3_Equip);
		SpecialControlHandler.Add( "g4_13_0_2_0_0_0_4_New"					                                    , Onxxx_g4_13_0_2_0_0_0_4_New);
		SpecialControlHandler.Add( "g4_13_0_2_0_0_0_5_FG"					                                    , Onxxx_g4_13_0_2_0_0_0_5_FG);
		SpecialControlHandler.Add( "g4_13_0_2_0_0_0_6_Check"					                                , Onxxx_g4_13_0_2_0_0_0_6_Check);
		SpecialControlHandler.Add( "g4_13_0_2_0_0_0_7_Mask"					                                    , Onxxx_g4_13_0_2_0_0_0_7_Mask);

		// The count, sort-name and label widgets of this window are served by the handlers named
		// after g4_1.
		SpecialControlHandler.Add( "g4_13_0_4_1_Value"					                                        , Onxxx_g4_1_3_2_2_Value);

		SpecialControlHandler.Add( "g4_13_0_3_1_Name"					                                        , Onxxx_g4_1_3_3_1_Name);

		SpecialControlHandler.Add( "g4_13_0_6_2_Label"							                                , Onxxx_g4_1_3_4_2_Label);

		// The click, press and release events all target the same per-cell collider.
		InitEventButtonAdder();
		InitEventToggleAdder();
		InitEventHandler();
	}

	protected void InitEventButtonAdder()
	{
		// Each cell collider calls OnClickItem with its own GameObject, whose UIContents carries
		// that cell's UID.
		EventButtonAdder_ParamGameObject("g4_13_0_2_0_0_0_8_Col"                                                , "OnClickItem");

		//리스트 정렬 옵션 버튼
		EventButtonAdder("g4_13_0_3_2_Order"                                                                    , "OnClick_g4_1_3_3_SortBtn");

		//리스트 정렬 타입 변경 버튼
		EventButtonAdder("g4_13_0_3_0_BG"                                                                       , "OnClick_SortTypeBtn");
	}

	protected void InitEventToggleAdder()
	{
		//장비아이템 보기
		EventToggleAdder("g4_13_0_6_1_StateToggle"                                                              , "OnChange_g4_13_0_6_1_StateToggle");
	}

	protected void InitEventHandler()
	{
		// Press and release on the cell collider drive the long-press popup; OnPressEvent returns
		// early outside DECOMP mode.
		AddPressEvent("g4_13_0_2_0_0_0_8_Col", "OnPressEvent");
		AddReleaseEvent("g4_13_0_2_0_0_0_8_Col", "OnReleaseEvent");
	}

	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		// Removes this window's entry from the UI stack before the base class handles the message.
		TSingleton<UIPrefabManager>.Instance.RemoveUIStack(name);

		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}

	#region ---------- Event Handler ----------

	/// <summary>
	/// Finds the named object and makes sure it has a UIEventTrigger. It then adds a delegate to
	/// the named method of this class, with the first argument bound to the object itself, so the
	/// handler learns which cell was pressed. If the object is not found, nothing is added.
	/// </summary>
	void AddPressEvent(string obj, string func)
	{
		Transform entity;

		if (GetUIGameObject(obj, out entity))
		{
			GameObject go = entity.gameObject;
			UIEventTrigger eventHandler = go.GetComponent<UIEventTrigger>();
			if (eventHandler == null)
			{
				go.AddComponent<UIEventTrigger>();
			}

			EventDelegate m_onPress = new EventDelegate(this, func);

			EventDelegate.Parameter parameter = new EventDelegate.Parameter();
			parameter.obj = entity.gameObject;
			parameter.expectedType = typeof(GameObject);

			// Slot 0 is the single GameObject argument of OnPressEvent and OnReleaseEvent.
			m_onPress.parameters[0] = parameter;
			EventDelegate.Add(entity.GetComponent<UIEventTrigger>().onPress, m_onPress);
		}
	}

	/// <summary>
	/// Same wiring as AddPressEvent, but on the trigger's onRelease list.
	/// </summary>
	void AddReleaseEvent(string obj, string func)
	{
		Transform entity;

		if (GetUIGameObject(obj, out entity))
		{
			GameObject go = entity.gameObject;
			UIEventTrigger eventHandler = go.GetComponent<UIEventTrigger>();
			if (eventHandler == null)
			{
				go.AddComponent<UIEventTrigger>();
			}

			EventDelegate m_onRelease = new EventDelegate(this, func);

			EventDelegate.Parameter parameter = new EventDelegate.Parameter();
			parameter.obj = entity.gameObject;
			parameter.expectedType = typeof(GameObject);

			m_onRelease.parameters[0] = parameter;
			EventDelegate.Add(entity.GetComponent<UIEventTrigger>().onRelease, m_onRelease);
		}
	}

	void OnPressEvent(GameObject go)
	{
		// The long-press popup exists only in DECOMP mode.
		if (m_ListType != CSEnum.INVENTORY.JEWEL_LIST_TYPE.DECOMP)
			return;

		currentTouchPos = Input.mousePosition;
		// The coroutine is started by name so that StopCoroutine("ButtonLongPress") in
		// OnReleaseEvent can cancel it. Releasing before 0.5 seconds therefore never opens the
		// popup.
		StartCoroutine("ButtonLongPress", go);
	}

	void OnReleaseEvent(GameObject go)
	{
		// Stops a pending timer, removes the popup if it opened, and clears the flag. Update also
		// calls this with null when the pointer drags away.
		StopCoroutine("ButtonLongPress");
		TSingleton<UIPrefabManager>.Instance.UIDelete("s1_10");
		isOpenItemInfo = false;
	}

	/// <summary>
	/// Waits 0.5 seconds, then opens the s1_10 popup with the pressed cell's UID as its value and
	/// moves its window to x = -70.
	/// </summary>
	IEnumerator ButtonLongPress(GameObject go)
	{
		if (go == null)
			yield break;

		yield return new WaitForSeconds(0.5f);
		UIContents contents = go.GetComponent<UIContents>();
		// The key value is the UID that UpdateItemList stored in the cell.
		long uid = contents.GetKeyValue();

		UIManager2 manager = TSingleton<UIPrefabManager>.Instance.UIValOpen("s1_10", 0L, uid, false);
		Transform window = null;
		if (manager.GetUIGameObject("s1_10_1_Window", out window))
		{
			window.localPosition = new Vector3(-70f, 0, 0);
		}

		Debug.Log("ButtonLongPress");
		// Without this flag, Update's drag check would never close the popup.
		isOpenItemInfo = true;

		yield return null;
	}

	/// <summary>
	/// Setting this directly skips OnInitContentsUI, so the previous mode's side panel is not
	/// closed.
	/// </summary>
	public CSEnum.INVENTORY.JEWEL_LIST_TYPE ListType
	{
		get	{ return m_ListType; }
		set	{ m_ListType = value; }
	}

	#endregion

	#region ---------- On Event ----------

	/// <summary>
	/// Finds the grid, initialises it once, clears it, and refills it from GetItemList. In the
	/// normal view it always builds 50 cells: 12 jewels give cells 0 to 11 with UIDs and cells 12
	/// to 49 as empty slots, and with more than 50 jewels only the first 50 sorted ones appear. In
	/// the equip view there is exactly one cell per equipped jewel.
	/// </summary>
	public void UpdateItemList()
	{
		GameObject entityGrid	= GetGameObject( "g4_13_0_2_0_Grid" );
		if( entityGrid == null )
			return;

		UIReuseGrid gridForUpdate	= entityGrid.GetComponent<UIReuseGrid>();
		if( gridForUpdate == null )
			return;

		// Stored only after both lookups succeed; if either fails, the previous reference is kept.
		m_ItemGrid					= gridForUpdate;

		if( !gridForUpdate.IsInit() )
		{
			gridForUpdate.InitData();
		}

		gridForUpdate.ClearItem(false);

		List<long> itemList			= GetItemList();

		int gridCount				= 0;

		if( m_IsEquipItemState )
		{
			gridCount				= itemList.Count;
		}
		else
		{
			gridCount				= GetGridSlotCount();
		}

		for( int i = 0; i < gridCount; i++ )
		{
			UIReuseContentsData data = new UIReuseContentsData();
			// The key name is the cell index. Empty slots get no key value, and every render
			// callback treats them through its keyValue > 0 check.
			data.SetKeyName( i );
			if( itemList.Count > i )
			{
				data.SetKeyValue( itemList[i] );
			}
			gridForUpdate.AddItem(data, false);
		}

		// Cells are added with false inside the loop and redrawn together here.
		gridForUpdate.UpdateAllCellData();
	}

	void OnClickItem( GameObject go )
	{
		if( m_ItemGrid == null )
			return;

		UIContents contents			= go.GetComponent<UIContents>();
		long itemUID				= contents.GetKeyValue();

		// Empty slots are ignored. A real item loses its New mark, updates the selection, and
		// refreshes the count and side panels.
		if( itemUID > 0 )
		{
			OnUpdateNewIcon(itemUID);
			SetItemIconState(itemUID);
			OnUpdateContentsUI();
		}
	}

	void OnClick_g4_1_3_2_3_PlusBtn()
	{
		// Compares the player data value stored under 0, 10005 with DEF_ITEM_SLOT_COUNT_MAX. At or
		// above it, only the max message is shown; otherwise the extend message gets the price and
		// the unit, in that order.
		long MyExpandSlot = CSPlayer.Instance.GetPlayerInfo().GetPlayerData( 0, 10005 );
		long MaxExpandSlot = CSReadOnly.DEF_ITEM_SLOT_COUNT_MAX;
		if( MyExpandSlot >= MaxExpandSlot )
		{
			MsgSystem2.Instance.OnMessage( "SYS_ITEM_SLOT_MAX_MEAN" );
			return;
		}

		long ExpandPrice = CSReadOnly.DEF_ITEM_SLOT_EXPAND_PRICE;
		long ExpandUnit = CSReadOnly.DEF_ITEM_SLOT_EXPAND_UNIT;

		List<long> parData = new List<long>();
		parData.Add( ExpandPrice );
		parData.Add( ExpandUnit );

		MsgSystem2.Instance.OnMessage( "SYS_ITEM_SLOT_EXTEND_MEAN", 0, 0, null, parData );
	}

	void OnClick_g4_1_3_3_SortBtn()
	{
		// Flips the direction, which rebuilds the grid and flips the arrow sprite.
		SetSortReverse(!m_Reverse);
	}

	void OnClick_SortTypeBtn()
	{
		// Opens the sort type picker window; the sort is not changed here.
		TSingleton<UIPrefabManager>.Instance.UIOpen( "g4_20" , true );
	}

	void OnChange_g4_13_0_6_1_StateToggle(int a_Param , GameObject a_GO )
	{
		UIToggle toggle			= a_GO.GetComponent<UIToggle>();
		if( toggle != null )
		{
			// OnSetEquipItemState(bool) compares first, so a value equal to the current state does
			// nothing.
			OnSetEquipItemState(toggle.value);
		}
	}

	#endregion

	#region ---------- Custom Event ----------

	//아이템 정보
	string Onxxx_g4_13_0_2_0_0_0_8_Col(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// The cell's button always ends up enabled; the method returns null instead of an empty
		// string when the cell has no UIButton.
		resultType				            = ScriptNameType.None;
		string Str				            = string.Empty;

		UIButton button			            = cgo.GetComponent<UIButton>();
		if( button == null )
			return null;

		bool enableButton			        = true;

		if( m_ItemGrid != null )
		{
			UIReuseContentsData data	    = (UIReuseContentsData)m_ItemGrid.GetCellData((int)keyValue);
			long itemUID				    = data.GetParam(0);
		}

		button.enabled			            = enableButton;

		return Str;
	}

	//선택된 아이템 표시
	string Onxxx_g4_13_0_2_0_0_0_5_FG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Highlight for single-select mode. In multi mode this overlay's collider is turned off
		// and the overlay stays hidden. In single mode the collider is on and the overlay is shown
		// only for a selected UID. Empty slots are hidden and their collider is not touched.
		resultType				            = ScriptNameType.None;
		string Str				            = string.Empty;

		bool selected			            = false;

		if( keyValue > 0 )
		{
			if( m_IsMultipleSelect  == true )
			{
				TSingleton<CSUtilManager>.Instance.SetBoxColliderState(cgo, false);
			}
			else
			{
				TSingleton<CSUtilManager>.Instance.SetBoxColliderState(cgo, true);
				if( m_SelectItemUIDList.Contains(keyValue) == true )
				{
					selected		                = true;
				}
			}
		}

		if( selected == true )
		{
			TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 1f);
		}
		else
		{
			TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 0f);
		}

		return Str;
	}

	//아이템 등급(슬롯 별 색상)
	string Onxxx_g4_13_0_2_0_0_0_0_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Empty slots return an empty image name; otherwise the background name comes from the
		// item's rarity.
		resultType				            = ScriptNameType.ImageName;
		string Str				            = string.Empty;

		if( keyValue > 0 )
		{
			long itemRarity			        = CSItemBasicInfo.Instance.GetItemRarity( keyValue );
			Str						        = CSItemBasicInfo.Instance.GetRarityBGString(itemRarity);
		}

		return Str;
	}

	//아이템 아이콘
	string Onxxx_g4_13_0_2_0_0_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Empty slots return an empty image name.
		resultType				            = ScriptNameType.ImageName;
		string Str				            = string.Empty;

		if( keyValue > 0 )
		{
			Str					            = CSItemBasicInfo.Instance.GetItemIconName( keyValue );
		}

		return Str;
	}

	//멀티 선택된 아이템 체크 표시
	string Onxxx_g4_13_0_2_0_0_0_6_Check(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Counterpart of the FG overlay for multi mode: shown only for selected UIDs while
		// m_IsMultipleSelect is true. In single mode its collider is left as it is.
		resultType				            = ScriptNameType.None;
		string Str				            = string.Empty;

		bool selected			            = false;

		if( keyValue > 0 && m_IsMultipleSelect ==  true )
		{
			TSingleton<CSUtilManager>.Instance.SetBoxColliderState(cgo, false);
			if( m_SelectItemUIDList.Contains(keyValue) == true )
			{
				selected		                = true;
			}
		}

		if( selected == true )
		{
			TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 1f);
		}
		else
		{
			TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 0f);
		}

		return Str;
	}

	//장착 된 아이템
	string Onxxx_g4_13_0_2_0_0_0_3_Equip(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Shows the name of the champion holding the jewel, and empty text when no champion holds
		// it.
		resultType				            = ScriptNameType.StringName;
		string Str				            = string.Empty;

		if( keyValue > 0 )
		{
			bool myItem			            = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsStorageItemChampion( keyValue );
			if( myItem == true )
			{
				long ChampionID	            = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetEquipItemIDToChampion( keyValue );
				Str				            = CSCMDBasicInfo.Instance.GetCMDName( ChampionID );
			}
		}

		return Str;
	}

	//NEW 아이템
	string Onxxx_g4_13_0_2_0_0_0_4_New(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Returns a fixed sprite name only while the item is flagged new; OnUpdateNewIcon clears
		// the flag when the item is first selected.
		resultType				            = ScriptNameType.ImageName;
		string Str				            = string.Empty;

		if( keyValue > 0 )
		{
			if( TSingleton<CSDicDataManager>.Instance.IsNewItem( keyValue ) == true )
			{
				Str					        = "Inventory_1043";
			}
		}

		return Str;
	}

	//인챈트 아이템
	string Onxxx_g4_13_0_2_0_0_0_2_Enchant(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Shows the enchant level only when it is above zero: level 3 gives "+3", level 0 gives
		// empty text.
		resultType				            = ScriptNameType.StringName;
		string Str				            = string.Empty;

		if( keyValue > 0 )
		{
			long itemEnchantLV		        = CSItemBasicInfo.Instance.GetItemCurEnchantLV( keyValue );
			if( itemEnchantLV > 0 )
			{
				Str					        = "+" + itemEnchantLV.ToString();
			}
		}

		return Str;
	}

	//가공할 수 없는 심볼은 흐리게 비활성화 처리
	string Onxxx_g4_13_0_2_0_0_0_7_Mask(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// In REINFORCE mode a jewel is masked when its enchant level has reached the max, for
		// example current 5 and max 5. In ENCHANT mode it is masked when IsJewelEnchant is false.
		// Other modes and empty slots stay usable. A usable cell gets SetButtonState with 0 and
		// false, a masked one with 0.5 and true.
		resultType				            = ScriptNameType.None;
		bool enable				            = true;

		if( keyValue > 0 )
		{
			if( m_ListType == CSEnum.INVENTORY.JEWEL_LIST_TYPE.REINFORCE )
			{
				long currEnchantLV	        = CSItemBasicInfo.Instance.GetItemCurEnchantLV( keyValue );
				if( currEnchantLV >= CSItemBasicInfo.Instance.GetJewelMaxEnchantLV( keyValue ) )
				{
					enable			        = false;
				}
			}
			else if( m_ListType == CSEnum.INVENTORY.JEWEL_LIST_TYPE.ENCHANT )
			{
				if( CSItemBasicInfo.Instance.IsJewelEnchant(keyValue) == false )
				{
					enable			        = false;
				}
			}
		}

		if( enable == true )
		{
			TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, 0, false);
		}
		else
		{
			TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, 0.5f, true);
		}

		return null;
	}

	//소지 개수 UI 표시 여부
	string Onxxx_g4_1_3_2_CountUI(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// The count widget is shown only in NORMAL mode with the equip view off.
		resultType				            = ScriptNameType.None;

		if( m_IsEquipItemState == true )
		{
			TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 0f);
		}
		else if( m_ListType == CSEnum.INVENTORY.JEWEL_LIST_TYPE.NORMAL )
		{
			TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 1f);
		}
		else
		{
			TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 0f);
		}

		return string.Empty;
	}

	//소지 아이템 개수
	string Onxxx_g4_1_3_2_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Counts the whole jewel list over the fixed slot count, for example 37 jewels give
		// "37/50". The count ignores keyValue and the equip view.
		resultType				            = ScriptNameType.StringName;
		string Str				            = string.Empty;

		List<long> currSortList	            = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetListJewelUID();
		long gridSlotCount		            = GetGridSlotCount();

		Str						            = currSortList.Count.ToString() + "/" + gridSlotCount.ToString();

		return Str;
	}

	//정렬 방식 이름
	string Onxxx_g4_1_3_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// keyValue carries the sort type sent by SetSortTypeText. Values outside the three cases
		// fall back to the rarity label.
		resultType			                = ScriptNameType.StringName;

		switch( (CSEnum.INVENTORY.SORT_TYPE)keyValue )
		{
		case CSEnum.INVENTORY.SORT_TYPE.GRADE		: return CSUtils.GetLocalString("CSG4_1__6");
		case CSEnum.INVENTORY.SORT_TYPE.RARITY		: return CSUtils.GetLocalString("CSG4_1__7");
		case CSEnum.INVENTORY.SORT_TYPE.ITEMTYPE	: return CSUtils.GetLocalString("CSG4_1__10");
		}

		return CSUtils.GetLocalString("CSG4_1__7");
	}

	//장비 아이템만 보기
	string Onxxx_g4_1_3_4_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Label text for the equip-view toggle, independent of the cell values.
		resultType				            = ScriptNameType.StringName;
		return CSUtils.GetLocalString( "CSG4_1__9" );
	}

	#endregion

	#region ---------- Core ----------

	private void OnUpdateScrollView()
	{
		// Puts the scroll view back at its start. GetComponentInParent also checks the object
		// itself.
		GameObject entityScrollView	        = GetGameObject("g4_13_0_2_ScrollView");
		if( entityScrollView != null )
		{
			UIReuseScrollView scrollView	= entityScrollView.GetComponentInParent<UIReuseScrollView>();
			if( scrollView != null )
			{
				scrollView.ResetPosition();
			}
		}
	}

	/// <summary>
	/// Scrolls only when needed. It finds the UID's position in the grid data, stops on -1, and
	/// jumps only when none of the cells the grid currently holds shows that index, so an item
	/// already on screen does not move the view.
	/// </summary>
	public void OnUpdateScroll( long selectedUID )
	{
		if( m_ItemGrid == null )
			return;

		long index						    = GetIndexInGridByUID( selectedUID );			// 리스트의 갯수와 그리드의 그리드 셀+집에 그려진 그리드나 인덱스가 다름
		if( index < 0 )
			return;

		bool isInCurrCell = false;
		{
			UIReuseScrollViewCell[] cells	= m_ItemGrid.CellListData;
			if( cells != null )
			{
				for( int i = 0; i < cells.Length; i++ )
				{
					int cellIndex			= cells[i].Index;
					if( cellIndex == index )
					{
						isInCurrCell		= true;
						break;
					}
				}
			}
		}
		if( !isInCurrCell )
		{
			m_ItemGrid.SetPostion((int)index);
		}
	}

	private int GetGridSlotCount()
	{
		// A fixed 50; it sets both the number of cells in the normal view and the denominator of
		// the count text.
		int gridSlotCount				    = 50;

		return gridSlotCount;
	}

	//리스트에 표시 될 uid 리턴
	private List<long> GetItemUIDList()
	{
		// The equip view is honoured in the first four modes only; DECOMP always uses the full
		// jewel list. A mode not listed returns a new empty list.
		List<long> currDataList			    = new List<long>();

		switch( m_ListType )
		{
		case CSEnum.INVENTORY.JEWEL_LIST_TYPE.NORMAL:
		case CSEnum.INVENTORY.JEWEL_LIST_TYPE.REINFORCE:
		case CSEnum.INVENTORY.JEWEL_LIST_TYPE.ENCHANT:
		case CSEnum.INVENTORY.JEWEL_LIST_TYPE.TRANSFORM:
			{
				if( m_IsEquipItemState == true )
				{
					currDataList	         = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetCMDAllEquipJewelUIDList();
				}
				else
				{
					currDataList	         = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetListJewelUID();
				}
			}
			break;
		case CSEnum.INVENTORY.JEWEL_LIST_TYPE.DECOMP:
			{
				currDataList	         = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetListJewelUID();
			}
			break;
		}

		return currDataList;
	}

	//그리드 리스트에서 해당 UID의 인덱스를 리턴
	private int GetIndexInGridByUID( long itemUID )
	{
		// Linear search over the grid's data list. It returns the position of the first cell whose
		// key value matches, or -1 when there is no grid or no match.
		int itemIndex					    = -1;

		if( m_ItemGrid != null )
		{
			List<IReuseCellData> gridDataList = m_ItemGrid.DataList;
			for( int i = 0; i < gridDataList.Count; i++ )
			{
				UIReuseContentsData data	= (UIReuseContentsData)gridDataList[i];
				if( data.GetKeyValue() == itemUID )
				{
					itemIndex			    = i;
					break;
				}
			}
		}

		return itemIndex;
	}

	// New 아이콘 제거
	private void OnUpdateNewIcon( long itemUID )
	{
		// Clears the new flag in the dictionary data and then the cell's New mark, only for items
		// still flagged.
		if( itemUID > 0 )
		{
			if( TSingleton<CSDicDataManager>.Instance.IsNewItem(itemUID) == true )
			{
				TSingleton<CSDicDataManager>.Instance.OnRemoveNewItem(itemUID);
				OnUpdateItemUI_New(itemUID, false);
			}
		}
	}

	/// <summary>
	/// Looks up the cell by index, not by UID. Across this class SetParam takes the flag value
	/// first (1 on, 0 off) and the slot second: 0 for selection, 1 here, 2 for the New mark.
	/// </summary>
	private void OnCheckSelectItem( long a_Key , bool a_IsActive )
	{
		if( m_ItemGrid != null )
		{
			UIReuseContentsData data	    = (UIReuseContentsData)m_ItemGrid.GetCellData((int)a_Key);

			if( a_IsActive == true )
			{
				data.SetParam(1, 1);
			}
			else
			{
				data.SetParam(0, 1);
			}

			int dataIndex			        = data.Index;
			m_ItemGrid.UpdateCellData(dataIndex, data);
		}
	}

	/// <summary>
	/// Looks up the cell by UID and writes slot 2 of its data, then pushes the cell so it redraws.
	/// </summary>
	private void OnUpdateItemUI_New( long itemUID, bool a_IsNew )
	{
		if( m_ItemGrid != null )
		{
			int itemIndex				    = GetIndexInGridByUID(itemUID);

			UIReuseContentsData data	    = (UIReuseContentsData)m_ItemGrid.GetCellData(itemIndex);

			if( a_IsNew == true )
			{
				data.SetParam(1, 2);
			}
			else
			{
				data.SetParam(0, 2);
			}

			int dataIndex			        = data.Index;
			m_ItemGrid.UpdateCellData(dataIndex, data);
		}
	}

	/// <summary>
	/// Turning on adds the UID once, makes it m_SelectItemUID, and marks slot 0. Turning off
	/// removes it and sets m_SelectItemUID to 0 even when another item was the current one. In
	/// multi mode, selecting A then B and deselecting A leaves m_SelectItemUID at 0.
	/// </summary>
	private void OnUpdateToggleState( long itemUID, bool state)
	{
		if( m_ItemGrid != null )
		{
			int itemIndex				    = GetIndexInGridByUID(itemUID);

			if( itemIndex >= 0 )
			{
				UIReuseContentsData data	= (UIReuseContentsData)m_ItemGrid.GetCellData(itemIndex);

				if( state == true )
				{
					if( m_SelectItemUIDList.Contains(itemUID) == false )
					{
						m_SelectItemUIDList.Add(itemUID);
					}

					m_SelectItemUID		    = itemUID;

					data.SetParam(1, 0);
				}
				else
				{
					if( m_SelectItemUIDList.Contains(itemUID) == true )
					{
						m_SelectItemUIDList.Remove(itemUID);
					}

					m_SelectItemUID		    = 0;

					data.SetParam(0, 0);
				}

				int dataIndex			    = data.Index;
				// The cell is written back by its own Index so the grid redraws it with the new
				// flag.
				m_ItemGrid.UpdateCellData(dataIndex, data);
			}
			else
			{
				//그리드에 데이터가 없는데 예외처리 => 인첸트에서 재료아이템이 그리드에 있을 때 다른 메뉴로 이동했다가 재진입할 때 발생됨
				if( m_SelectItemUIDList.Contains(itemUID) == true )
				{
					m_SelectItemUIDList.Remove(itemUID);
				}
			}
		}
	}

	/// <summary>
	/// In multi mode a click toggles the item, and a new item is added only while the count is
	/// below DEF_ITEM_MULTIPLE_COUNT_MAX; at the cap further clicks are ignored, but deselecting
	/// still works. In single mode the previous item is turned off first, so clicking the selected
	/// item turns it off and back on, and it stays selected.
	/// </summary>
	private void SetItemIconState( long a_UID )
	{
		if( m_IsMultipleSelect == true )
		{
			if( m_SelectItemUIDList.Contains(a_UID) == false )
			{
				// 멀티 가공 할수 있는 개수 제한
				if( m_SelectItemUIDList.Count < CSReadOnly.DEF_ITEM_MULTIPLE_COUNT_MAX )
				{
					OnUpdateToggleState(a_UID, true);
				}
			}
			else
			{
				OnUpdateToggleState(a_UID, false);
			}
		}
		else
		{
			OnUpdateToggleState(m_SelectItemUID, false);
			OnUpdateToggleState(a_UID, true);
		}
	}

	/// <summary>
	/// Each mode's panel is updated by message when already active, and opened otherwise. The first
	/// four modes send m_SelectItemUID; DECOMP sends 0 and opens without a UID. REINFORCE, ENCHANT
	/// and DECOMP also refresh the named grids inside their panels.
	/// </summary>
	private void OnUpdateContentsUI()
	{
		//하단 UI 갱신
		TSingleton<UIPrefabManager>.Instance.SendMsg( "uimainroot", "g4_1", UIMessage.UI_UPDATE_IN_CHILDRENS , 0, 0, "g4_1_3_2_CountUI" );

		//우측 UI 갱신
		switch( m_ListType )
		{
		case CSEnum.INVENTORY.JEWEL_LIST_TYPE.NORMAL:
			{
				if( TSingleton<UIPrefabManager>.Instance.IsUIActivate( "g4_14" ) == true )
				{
					TSingleton<UIPrefabManager>.Instance.SendMsg( "uimainroot", "g4_14" , UIMessage.UI_UPDATE_IN_CHILDRENS , 0 , m_SelectItemUID, "g4_14" );
				}
				else
				{
					TSingleton<UIPrefabManager>.Instance.UIValOpen( "g4_14" , 0 , m_SelectItemUID );
				}
			}
			break;
		case CSEnum.INVENTORY.JEWEL_LIST_TYPE.REINFORCE:
			{
				if( TSingleton<UIPrefabManager>.Instance.IsUIActivate( "g4_15" ) == true )
				{
					TSingleton<UIPrefabManager>.Instance.SendMsg( "uimainroot", "g4_15" , UIMessage.UI_UPDATE_IN_CHILDRENS , 0 , m_SelectItemUID, "g4_15" );
				}
				else
				{
					TSingleton<UIPrefabManager>.Instance.UIValOpen( "g4_15" , 0 , m_SelectItemUID );
				}

				TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g4_15", "g4_15_0_2_5_1_Grid");
			}
			break;
		case CSEnum.INVENTORY.JEWEL_LIST_TYPE.ENCHANT:
			{
				if( TSingleton<UIPrefabManager>.Instance.IsUIActivate( "g4_16" ) == true )
				{
					TSingleton<UIPrefabManager>.Instance.SendMsg( "uimainroot", "g4_16" , UIMessage.UI_UPDATE_IN_CHILDRENS , 0 , m_SelectItemUID, "g4_16" );
				}
				else
				{
					TSingleton<UIPrefabManager>.Instance.UIValOpen( "g4_16" , 0 , m_SelectItemUID );
				}

				TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g4_16", "g4_16_0_2_5_1_Grid");
			}
			break;
		case CSEnum.INVENTORY.JEWEL_LIST_TYPE.TRANSFORM:
			{
				if( TSingleton<UIPrefabManager>.Instance.IsUIActivate( "g4_17" ) == true )
				{
					TSingleton<UIPrefabManager>.Instance.SendMsg( "uimainroot", "g4_17" , UIMessage.UI_UPDATE_IN_CHILDRENS , 0 , m_SelectItemUID, "g4_17" );
				}
				else
				{
					TSingleton<UIPrefabManager>.Instance.UIValOpen( "g4_17" , 0 , m_SelectItemUID );
				}
			}
			break;
		case CSEnum.INVENTORY.JEWEL_LIST_TYPE.DECOMP:
			{
				if( TSingleton<UIPrefabManager>.Instance.IsUIActivate( "g4_19" ) == true )
				{
					TSingleton<UIPrefabManager>.Instance.SendMsg( "uimainroot", "g4_19" , UIMessage.UI_UPDATE_IN_CHILDRENS , 0 , 0, "g4_19" );
				}
				else
				{
					TSingleton<UIPrefabManager>.Instance.UIOpen( "g4_19" , true );
				}

				TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g4_19", "g4_19_0_2_0_0_Grid");
				TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g4_19", "g4_19_0_2_1_2_0_Grid");
			}
			break;
		}
	}

	//멀티 설정
	private void OnSetMultiple()
	{
		// Cleared first so that leaving DECOMP turns multi-select off.
		m_IsMultipleSelect			        = false;

		switch( m_ListType )
		{
		case CSEnum.INVENTORY.JEWEL_LIST_TYPE.NORMAL:
		case CSEnum.INVENTORY.JEWEL_LIST_TYPE.REINFORCE:
		case CSEnum.INVENTORY.JEWEL_LIST_TYPE.ENCHANT:
		case CSEnum.INVENTORY.JEWEL_LIST_TYPE.TRANSFORM:
			{
			}
			break;
		case CSEnum.INVENTORY.JEWEL_LIST_TYPE.DECOMP:
			{
				m_IsMultipleSelect	            = true;
			}
			break;
		}
	}

	private void OnSetVisibleEquipToggle()
	{
		// The equip-view toggle is shown only in NORMAL mode, by alpha rather than by deactivating
		// it.
		GameObject entityToggle	            = GetGameObject("g4_13_0_6_StateUI");

		switch( m_ListType )
		{
		case CSEnum.INVENTORY.JEWEL_LIST_TYPE.NORMAL:
			TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(entityToggle, 1f);
			break;
		case CSEnum.INVENTORY.JEWEL_LIST_TYPE.DECOMP:
		case CSEnum.INVENTORY.JEWEL_LIST_TYPE.REINFORCE:
		case CSEnum.INVENTORY.JEWEL_LIST_TYPE.ENCHANT:
		case CSEnum.INVENTORY.JEWEL_LIST_TYPE.TRANSFORM:
			TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(entityToggle, 0f);
			break;
		}
	}

	private void OnSetVisibleCountUI()
	{
		// The count area is hidden in DECOMP mode.
		GameObject countUI	                = GetGameObject("g4_13_0_4_CountUI");

		switch( m_ListType )
		{
		case CSEnum.INVENTORY.JEWEL_LIST_TYPE.NORMAL:
		case CSEnum.INVENTORY.JEWEL_LIST_TYPE.REINFORCE:
		case CSEnum.INVENTORY.JEWEL_LIST_TYPE.ENCHANT:
		case CSEnum.INVENTORY.JEWEL_LIST_TYPE.TRANSFORM:
			TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(countUI, 1f);
			break;
		case CSEnum.INVENTORY.JEWEL_LIST_TYPE.DECOMP:
			TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(countUI, 0f);
			break;
		}

		//장비 아이템 보기 상태에서는 개수 영역 비활성
		if( m_IsEquipItemState == true )
		{
			TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(countUI, 0f);
		}
	}

	/// <summary>
	/// Closes the previous mode's panel only when the mode changes. The REINFORCE panel is reset
	/// before it closes, when active. With an unchanged mode the panel stays open, so
	/// OnUpdateContentsUI updates it instead of reopening it.
	/// </summary>
	private void OnInitContentsUI( CSEnum.INVENTORY.JEWEL_LIST_TYPE listType )
	{
		if( listType != m_ListType )
		{
			switch( m_ListType )
			{
			case CSEnum.INVENTORY.JEWEL_LIST_TYPE.NORMAL:
				TSingleton<UIPrefabManager>.Instance.UIClose("g4_14");
				break;
			case CSEnum.INVENTORY.JEWEL_LIST_TYPE.REINFORCE:
			{
				if( TSingleton<UIPrefabManager>.Instance.IsUIActivate( "g4_15" ) == true )
				{
					CSG4_15 g4_15	            = (CSG4_15)TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_15");
					g4_15.Reset();
				}
				TSingleton<UIPrefabManager>.Instance.UIClose("g4_15");
			}
			break;
			case CSEnum.INVENTORY.JEWEL_LIST_TYPE.ENCHANT:
				TSingleton<UIPrefabManager>.Instance.UIClose("g4_16");
				break;
			case CSEnum.INVENTORY.JEWEL_LIST_TYPE.TRANSFORM:
				TSingleton<UIPrefabManager>.Instance.UIClose("g4_17");
				break;
			case CSEnum.INVENTORY.JEWEL_LIST_TYPE.DECOMP:
				TSingleton<UIPrefabManager>.Instance.UIClose("g4_19");
				break;
			}
		}
		m_ListType		                        = listType;
	}

	private void OnCloseContentsUI()
	{
		// The REINFORCE panel is reset before all five panels close.
		if( TSingleton<UIPrefabManager>.Instance.IsUIActivate( "g4_15" ) == true )
		{
			CSG4_15 g4_15	                = (CSG4_15)TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_15");
			g4_15.Reset();
		}

		TSingleton<UIPrefabManager>.Instance.UIClose("g4_14");
		TSingleton<UIPrefabManager>.Instance.UIClose("g4_15");
		TSingleton<UIPrefabManager>.Instance.UIClose("g4_16");
		TSingleton<UIPrefabManager>.Instance.UIClose("g4_17");
		TSingleton<UIPrefabManager>.Instance.UIClose("g4_19");
	}

	private void OnDeleteContentsUI()
	{
		// Removes all five side panels outright, not just closing them.
		TSingleton<UIPrefabManager>.Instance.UIDelete("g4_14");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g4_15");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g4_16");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g4_17");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g4_19");
	}

	//소팅된 리스트 리턴
	private List<long> GetItemList()
	{
		// Rebuilds the sorted list from the current mode, view and sort settings on every call.
		return SortItemList(GetItemUIDList() , m_SortType , m_Reverse);
	}

	//선택한 타입에 따라 정렬
	public void OnUpdateSort( CSEnum.INVENTORY.WINDOW_TYPE a_Type )
	{
		// SELL, ANALYZE and MATERIAL force GRADE reversed. The other window types reapply the
		// current settings, which only redraws the label and arrow. The grid is not rebuilt here.
		switch( a_Type )
		{
		case CSEnum.INVENTORY.WINDOW_TYPE.EQUIP:
			OnUpdateSortUI( a_Type , m_SortType , m_Reverse );
			break;
		case CSEnum.INVENTORY.WINDOW_TYPE.SELL:
			OnUpdateSortUI( a_Type , CSEnum.INVENTORY.SORT_TYPE.GRADE , true );
			break;
		case CSEnum.INVENTORY.WINDOW_TYPE.ANALYZE:
			OnUpdateSortUI( a_Type , CSEnum.INVENTORY.SORT_TYPE.GRADE , true );
			break;
		case CSEnum.INVENTORY.WINDOW_TYPE.MATERIAL:
			OnUpdateSortUI( a_Type , CSEnum.INVENTORY.SORT_TYPE.GRADE , true );
			break;
		case CSEnum.INVENTORY.WINDOW_TYPE.REINFORCE:
			OnUpdateSortUI( a_Type , m_SortType , m_Reverse );
			break;
		case CSEnum.INVENTORY.WINDOW_TYPE.PROMOTION:
			OnUpdateSortUI( a_Type , m_SortType , m_Reverse );
			break;
		case CSEnum.INVENTORY.WINDOW_TYPE.ENCHANT:
			OnUpdateSortUI( a_Type , m_SortType , m_Reverse );
			break;
		case CSEnum.INVENTORY.WINDOW_TYPE.REMODEL:
			OnUpdateSortUI( a_Type , m_SortType , m_Reverse );
			break;
		}
	}

	private void OnUpdateSortUI( CSEnum.INVENTORY.WINDOW_TYPE a_WindowType , CSEnum.INVENTORY.SORT_TYPE a_SortType , bool a_Reverse )
	{
		// Only EQUIP saves the current sort before applying, and since OnUpdateSort passes the
		// current values for EQUIP, the saved copy then equals them.
		if( a_WindowType == CSEnum.INVENTORY.WINDOW_TYPE.EQUIP )
		{
			m_SaveSortType              = m_SortType;
			m_SaveReverse               = m_Reverse;
		}

		m_SortType                      = a_SortType;
		m_Reverse                       = a_Reverse;

		SetSortTypeText(m_SortType);
		SetSortReverseImage(m_Reverse);
	}

	//정렬 방식 텍스트 지정
	private void SetSortTypeText( CSEnum.INVENTORY.SORT_TYPE a_SortType )
	{
		// Sends the sort type as the key value to this window's name widget, where
		// Onxxx_g4_1_3_3_1_Name turns it into text.
		TSingleton<UIPrefabManager>.Instance.SendMsg( "uimainroot", "g4_13", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, (int)a_SortType, "g4_13_0_3_1_Name" );
	}

	//정렬방식 이미지 지정
	private void SetSortReverseImage( bool a_IsReverse )
	{
		// Reversed order shows the arrow sprite flipped vertically.
		UISprite            sortReverseImage	                = GetUIGameObject("g4_13_0_3_2_Order").GetComponent<UISprite>();
		if( sortReverseImage != null )
		{
			if( a_IsReverse == true )
			{
				sortReverseImage.flip	                        = UIBasicSprite.Flip.Vertically;
			}
			else
			{
				sortReverseImage.flip	                        = UIBasicSprite.Flip.Nothing;
			}
		}
	}

	/// <summary>
	/// Each non-zero UID becomes one row: the UID first, then the keys for the sort type, then the
	/// enchant level last as a tie-breaker. A null or empty list, or one with only zeros, adds no
	/// rows, and the controller's key list is returned unsorted.
	/// </summary>
	private List<long> SortItemList( List<long> a_List , CSEnum.INVENTORY.SORT_TYPE a_SortType , bool a_Reverse )
	{
		CSSortingController sortingController	                = new CSSortingController();
		if( a_List != null )
		{
			List<long> tempList	                                = a_List;
			if( tempList.Count > 0 )
			{
				List<object> sortingList	                    = new List<object>();
				for( int i = 0 ; i < tempList.Count ; ++i )
				{
					long itemUID		                        = tempList[i];
					if( itemUID != 0 )
					{
						sortingList.Clear();
						sortingList.Add(itemUID);

						long itemDetailType                     = CSItemBasicInfo.Instance.GetItemDetailType( itemUID );
						long itemGrade	                        = CSItemBasicInfo.Instance.GetItemCurrGrade( itemUID );
						long itemRarity	                        = CSItemBasicInfo.Instance.GetItemRarity( itemUID );
						long itemEnchantLV	                    = CSItemBasicInfo.Instance.GetItemCurEnchantLV( itemUID );

						switch( a_SortType )
						{
						case CSEnum.INVENTORY.SORT_TYPE.GRADE:
						{
							// For example, grade 5 with rarity 60 becomes 15 and ranks beyond
							// grade 14 with rarity 50.
							if( itemRarity >= 60 ) itemGrade += 10; //등급 조정
							sortingList.Add(itemGrade);
							sortingList.Add(itemRarity);
						}
						break;
						case CSEnum.INVENTORY.SORT_TYPE.RARITY:
						{
							sortingList.Add(itemRarity);
							sortingList.Add(itemGrade);
						}
						break;
						case CSEnum.INVENTORY.SORT_TYPE.ITEMTYPE:
						{
							long itemType                       = itemDetailType;
							// Item type is negated, so it runs in the opposite direction to the
							// grade and rarity keys.
							sortingList.Add(-itemType);
							sortingList.Add(itemGrade);
							sortingList.Add(itemRarity);
						}
						break;
						}
						sortingList.Add(itemEnchantLV);

						sortingController.AddSortingData<CSSortingData>( sortingList );
					}
				}

				// a_Reverse sets the direction for every key row at once.
				sortingController.OnSortingData( a_Reverse , false );
			}
		}

		return sortingController.GetKeyList();
	}

	//아이템 선택 상태에서 멀티 설정 시 슬롯에 있는 아이템을 전체적으로 선택
	private void OnUpdateAutoSelectList()
	{
		// Relies on OnResetSelectItemAll having run first, as in OnUpdateAutoSelect, because
		// SetItemIconState toggles in multi mode and would deselect anything already chosen. With
		// a cap of 10 and 25 jewels, the first 10 in sorted order are selected.
		if( m_ItemGrid == null )
			return;

		List<long> itemList		                                    = GetItemList();

		for( int i = 0; i < itemList.Count; i++ )
		{
			//멀티 선택 최대 개수까지만 등록
			if( m_SelectItemUIDList.Count < CSReadOnly.DEF_ITEM_MULTIPLE_COUNT_MAX )
			{
				long itemUID	                                    = itemList[i];
				if( itemUID > 0 )
				{
					SetItemIconState(itemUID);
				}
			}
		}
	}

	//선택된 아이템 리스트 초기화
	private void OnResetSelectItemAll()
	{
		// Iterates over a copy because OnUpdateToggleState removes UIDs from m_SelectItemUIDList.
		List<long> tempList				                            = new List<long>(m_SelectItemUIDList);

		for( int i = 0; i < tempList.Count; i++ )
		{
			OnUpdateToggleState(tempList[i], false);
		}
	}

	#endregion

	#region ---------- Public ----------

	public void OnSelectItem( long a_ItemUID )
	{
		// With no UID given, the first cell's UID is used, which in a non-empty list is the first
		// sorted item.
		long itemUID	                                            = 0;

		if( a_ItemUID > 0 )
		{
			itemUID								                    = a_ItemUID;
		}
		else if( m_ItemGrid != null )
		{
			UIReuseContentsData data		                        = (UIReuseContentsData)m_ItemGrid.GetCellData(0);
			itemUID							                        = data.GetKeyValue();
		}

		switch( m_ListType )
		{
		case CSEnum.INVENTORY.JEWEL_LIST_TYPE.NORMAL:
		{
			OnUpdateNewIcon(itemUID);
			SetItemIconState(itemUID);
		}
		break;
		case CSEnum.INVENTORY.JEWEL_LIST_TYPE.REINFORCE:
		{
			OnUpdateNewIcon(itemUID);
			SetItemIconState(itemUID);
		}
		break;
		case CSEnum.INVENTORY.JEWEL_LIST_TYPE.ENCHANT:
		{
			OnUpdateNewIcon(itemUID);
			SetItemIconState(itemUID);
		}
		break;
		case CSEnum.INVENTORY.JEWEL_LIST_TYPE.TRANSFORM:
		{
			OnUpdateNewIcon(itemUID);
			SetItemIconState(itemUID);
		}
		break;
		// DECOMP makes no automatic selection, so the multi-select list starts empty.
		case CSEnum.INVENTORY.JEWEL_LIST_TYPE.DECOMP:
		{
		}
		break;
		}
	}

	public bool IsOpenConfirmUI( long a_ItemUID )
	{
		// Any single condition is enough: grade at or above DEF_ITEM_HIGH_GRADE, rarity 40 or
		// more, or enchant level above DEF_INIT_VALUE. For example, rarity 40 alone returns true.
		bool result			                                        = false;

		long itemGrade		                                        = CSItemBasicInfo.Instance.GetItemCurrGrade(a_ItemUID);
		long itemRarity		                                        = CSItemBasicInfo.Instance.GetItemRarity(a_ItemUID);
		long itemEnchantLV	                                        = CSItemBasicInfo.Instance.GetItemCurEnchantLV( a_ItemUID );

		if( itemGrade >= CSReadOnly.DEF_ITEM_HIGH_GRADE )
		{
			result			                                        = true;
		}
		else if( itemRarity >= 40 )
		{
			result			                                        = true;
		}
		else if( itemEnchantLV > CSReadOnly.DEF_INIT_VALUE )
		{
			result			                                        = true;
		}

		return result;
	}

	public List<long> GetSelectItemUIDList()
	{
		// Returns the live list, not a copy, so a caller that changes it changes this window's
		// selection state.
		return m_SelectItemUIDList;
	}

	public void OnUpdateSelectUI( long a_UID )
	{
		// Follows the same path as a click, except that the New mark is not cleared.
		if( m_ItemGrid == null )
			return;

		if( a_UID <= 0 )
			return;

		SetItemIconState( a_UID );

		OnUpdateContentsUI();
	}

	public void OnUpdateAutoSelect()
	{
		// Clears the selection, fills it up to the cap in sorted order, then refreshes the panels.
		OnResetSelectItemAll();
		OnUpdateAutoSelectList();
		OnUpdateContentsUI();
	}

	public void SetSortType( CSEnum.INVENTORY.SORT_TYPE a_Type )
	{
		// Choices made in DECOMP mode are not saved, so OnResetSortUI goes back to the last choice
		// made in another mode.
		m_SortType			                                        = a_Type;

		if( m_ListType != CSEnum.INVENTORY.JEWEL_LIST_TYPE.DECOMP )
		{
			m_SaveSortType	                                        = m_SortType;
		}

		OnUpdateSortingUI();
		SetSortTypeText(m_SortType);
	}

	public void SetSortReverse( bool a_Reverse )
	{
		m_Reverse			                                        = a_Reverse;
		if( m_ListType != CSEnum.INVENTORY.JEWEL_LIST_TYPE.DECOMP )
		{
			m_SaveReverse	                                        = m_Reverse;
		}

		OnUpdateSortingUI();
		SetSortReverseImage(m_Reverse);
	}

	/// <summary>
	/// Restores the saved sort, then sets the saved copy to GRADE, not reversed; a second call with
	/// no new save therefore gives GRADE ascending.
	/// </summary>
	public void OnResetSortUI()
	{
		m_SortType			                                        = m_SaveSortType;
		m_Reverse			                                        = m_SaveReverse;

		m_SaveSortType		                                        = CSEnum.INVENTORY.SORT_TYPE.GRADE;
		m_SaveReverse		                                        = false;

		SetSortTypeText(m_SortType);
		SetSortReverseImage(m_Reverse);
	}

	public void OnUpdateSortingUI()
	{
		UpdateItemList();
		// In NORMAL and DECOMP the rebuild reselects the first cell, scrolls to the top and
		// refreshes the panels. In the other three modes the current selection is kept and only
		// scrolled into view.
		if( m_ListType != CSEnum.INVENTORY.JEWEL_LIST_TYPE.REINFORCE && m_ListType != CSEnum.INVENTORY.JEWEL_LIST_TYPE.TRANSFORM && m_ListType != CSEnum.INVENTORY.JEWEL_LIST_TYPE.ENCHANT )
		{
			OnSelectItem(0);
			OnUpdateScrollView();
			OnUpdateContentsUI();
		}
		else
		{
			OnUpdateScroll(m_SelectItemUID);
		}
	}

	public void OnSetEquipItemState( long a_ItemUID )
	{
		// Sets the equip view to whether the UID is an item IsMyCmdEquipedItem reports as
		// equipped. Only the toggle and the flag change, so callers such as UpdateUI rebuild the
		// grid afterwards; if the toggle is not found, the flag stays as it was.
		bool state				                                    = CSPlayer.Instance.IsMyCmdEquipedItem( a_ItemUID );
		if( m_IsEquipItemState != state )
		{
			GameObject equipStateToggle                             = GetGameObject( "g4_13_0_6_1_StateToggle" );
			if( equipStateToggle )
			{
				UIToggle toggle                                     = equipStateToggle.GetComponent<UIToggle>();
				if( state )
					TSingleton<CSUtilManager>.Instance.ToggleOn(toggle);
				else
					TSingleton<CSUtilManager>.Instance.ToggleOff(toggle);
				
				m_IsEquipItemState                                  = state;
			}
		}
	}

	public void OnSetEquipItemState( bool a_IsEquipItemState )
	{
		// Acts only on a real change with the toggle found. The selection is cleared before the
		// rebuild, because UIDs chosen from one list may have no cell in the other.
		if( m_IsEquipItemState != a_IsEquipItemState )
		{
			GameObject equipStateToggle	        = GetGameObject("g4_13_0_6_1_StateToggle");
			if( equipStateToggle )
			{
				UIToggle toggle                 = equipStateToggle.GetComponent<UIToggle>();
				if( a_IsEquipItemState )
					TSingleton<CSUtilManager>.Instance.ToggleOn(toggle);
				else
					TSingleton<CSUtilManager>.Instance.ToggleOff(toggle);

				m_IsEquipItemState              = a_IsEquipItemState;

				OnResetSelectItemAll();
				OnSetVisibleCountUI();
				UpdateItemList();
				OnSelectItem(0);
				OnUpdateContentsUI();
			}
		}
	}

	public void Refresh()
	{
		// Reapplies the mode flags and rebuilds while keeping the current selection, then scrolls
		// to it.
		OnSetMultiple();
		OnSetVisibleEquipToggle();
		OnSetVisibleCountUI();

		UpdateItemList();
		OnUpdateContentsUI();
		OnUpdateScroll(m_SelectItemUID);
	}

	public void UpdateUI( CSEnum.INVENTORY.JEWEL_LIST_TYPE listType , long a_ItemUID = 0 )
	{
		// The old mode's panel closes first. The equip view is then set from the UID so that the
		// item is in the listed set before the grid is rebuilt and the UID is selected.
		OnInitContentsUI(listType);

		OnSetEquipItemState(a_ItemUID);

		OnSetMultiple();
		OnSetVisibleEquipToggle();
		OnSetVisibleCountUI();

		UpdateItemList();
		OnSelectItem(a_ItemUID);
		OnUpdateContentsUI();
		OnUpdateScroll(m_SelectItemUID);
	}

	public void InitUI( CSEnum.INVENTORY.JEWEL_LIST_TYPE listType )
	{
		// The selection is cleared and every panel is closed before the mode is stored, so nothing
		// stale from the previous mode remains.
		OnResetSelectItemAll();
		OnCloseContentsUI();

		m_ListType			= listType;

		OnSetMultiple();
		OnSetVisibleEquipToggle();
		OnSetVisibleCountUI();

		UpdateItemList();
		OnSelectItem(0);
		OnUpdateContentsUI();
		OnUpdateScrollView();
	}

	public void Update()
	{
		// The drag check runs only while s1_1 is not active. Pressing at (100,100) and moving to
		// (115,115) covers about 21.2 pixels, which is over 20 and closes an open popup.
		if (!TSingleton<UIPrefabManager>.Instance.IsUIActivate("s1_1"))
		{
			Vector3 pos = Input.mousePosition;
			if ((pos - currentTouchPos).magnitude > 20f && isOpenItemInfo == true)
				OnReleaseEvent(null);
		}
	}

	#endregion
}

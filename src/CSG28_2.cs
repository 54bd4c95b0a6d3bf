/*
 * Drives a result screen for a summon purchase. It receives a list of item TIDs, builds one grid
 * cell per item and lets the player open the cells one by one or all at once. OnOpenUI stores the
 * list, resets the open counter and starts a coroutine that asks the prefab manager to refresh the
 * grid. UpdateGridControls then fills the grid builder, keyed by list index, and places the cells
 * at fixed positions. Each Onxxx handler looks up its cell's TID through that key to choose a
 * sprite or text. Once m_OpenItemCount reaches the list size, the bottom panel swaps to the second
 * group and the back button is enabled. The retry, cost and affordability checks read the selected
 * billing TID from the "g12_1" manager.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class CSG28_2 : UIManager2
{
	// Internal Variables
	private NGUIGridBuilder		m_GridBuilder		= null;

	/// <summary>
	/// Item TIDs in display order. Each index is used as the grid KeyValue, so cell i shows the
	/// item at position i. SetItemTIDList replaces this reference with the caller's list rather
	/// than copying it.
	/// </summary>
	private	List<long>			m_ItemTIDList		= new List<long>();
	/// <summary>
	/// Counts opened cells, whether opened by a single click or by open-all. OnUpdateBottomUI
	/// compares it with the list size to decide which bottom group is shown. OnOpenUI resets it to
	/// zero.
	/// </summary>
	private long				m_OpenItemCount		= 0;
	/// <summary>
	/// Becomes true only when OnSelectBottomUI shows the second group, that is after every item is
	/// opened. Until then, back presses are ignored.
	/// </summary>
	private bool				m_IsEnableBackButton	= false;
	/// <summary>
	/// Holds the open effects spawned by OpenEffectCoroutine, first in first out.
	/// CloseEffectCoroutine dequeues one per opened item, so the effects are destroyed in the order
	/// they were spawned.
	/// </summary>
	private Queue<GameObject>	m_EffectQueue		= new Queue<GameObject>();
	/// <summary>
	/// Cells whose flip animation is running. HashSet.Add returns false for a cell already present,
	/// so repeated clicks during the 0.8 second animation do not count or animate the same cell
	/// twice.
	/// </summary>
	private HashSet<GameObject>	m_RevealingItem		= new HashSet<GameObject>();

	// Basic Function
	protected override void OnDestroy()
	{
		Release();
	}
	/// <summary>
	/// Maps control names to handlers that return a string together with a ScriptNameType.
	/// ImageName means the string is a sprite, StringName means it is label text, and None means
	/// the handler only changes the control itself. Button click handlers are added after these
	/// mappings.
	/// </summary>
	protected override void InitUIManager()
	{
		// 동적 컨트롤 핸들러 추가
		SpecialControlHandler.Add("g28_2_1_0_0_BG", Onxxx_g28_2_1_0_0_BG);
		SpecialControlHandler.Add("g28_2_1_3_1_1_1_Btn", Onxxx_g28_2_1_3_1_1_1_Btn);
		SpecialControlHandler.Add("g28_2_1_3_1_1_1_1_Icon", Onxxx_g28_2_1_3_1_1_1_1_Icon);
		SpecialControlHandler.Add("g28_2_1_3_1_1_1_2_0_BG", Onxxx_g28_2_1_3_1_1_1_2_0_BG);
		SpecialControlHandler.Add("g28_2_1_3_1_1_1_2_1_Label", Onxxx_g28_2_1_3_1_1_1_2_1_Label);
		SpecialControlHandler.Add("g28_2_1_3_1_1_1_3_Rarity", Onxxx_g28_2_1_3_1_1_1_3_Rarity);
		SpecialControlHandler.Add("g28_2_1_3_1_1_2_Info", Onxxx_g28_2_1_3_1_1_2_Info);
		SpecialControlHandler.Add("g28_2_1_3_1_1_2_0_BG", Onxxx_g28_2_1_3_1_1_2_0_BG);
		SpecialControlHandler.Add("g28_2_1_3_1_1_2_0_RarityBG", Onxxx_g28_2_1_3_1_1_2_0_RarityBG);
		SpecialControlHandler.Add("g28_2_1_3_1_1_2_1_Name", Onxxx_g28_2_1_3_1_1_2_1_Name);
		SpecialControlHandler.Add("g28_2_1_3_1_1_2_2_Icon", Onxxx_g28_2_1_3_1_1_2_2_Icon);
		SpecialControlHandler.Add("g28_2_1_3_1_1_2_3_1_Ability", Onxxx_g28_2_1_3_1_1_2_3_1_Ability);
		SpecialControlHandler.Add("g28_2_1_3_1_1_2_3_2_Ability", Onxxx_g28_2_1_3_1_1_2_3_2_Ability);
		SpecialControlHandler.Add("g28_2_1_3_1_1_2_4_1_Part", Onxxx_g28_2_1_3_1_1_2_4_1_Part);
		SpecialControlHandler.Add("g28_2_1_3_1_1_2_6_Grade", Onxxx_g28_2_1_3_1_1_2_6_Grade);
		SpecialControlHandler.Add("g28_2_1_1_1_1_Name", Onxxx_g28_2_1_1_1_1_Name);
		SpecialControlHandler.Add("g28_2_1_2_1_RetryBtn", Onxxx_g28_2_1_2_1_RetryBtn);
		SpecialControlHandler.Add("g28_2_1_2_1_1_Name", Onxxx_g28_2_1_2_1_1_Name);
		SpecialControlHandler.Add("g28_2_1_2_1_2_Icon", Onxxx_g28_2_1_2_1_2_Icon);
		SpecialControlHandler.Add("g28_2_1_2_1_3_Amount", Onxxx_g28_2_1_2_1_3_Amount);
		SpecialControlHandler.Add("g28_2_1_2_2_1_Name", Onxxx_g28_2_1_2_2_1_Name);
		// 버튼 핸들러 초기화
		InitButtonHandler();
	}
	/// <summary>
	/// Back closes this UI only once OnSelectBottomUI(false) has run. Before every item is opened,
	/// or after a retry, the press does nothing.
	/// </summary>
	public override void OnBackButton()
	{
		if(m_IsEnableBackButton == true)
		{
			TSingleton<UIPrefabManager>.Instance.UIDelete(name);
		}
	}
	/// <summary>
	/// On a refresh message, the current grid builder is cleared and dropped before the base class
	/// handles the message. The next UpdateGridControls call then starts from an empty builder.
	/// </summary>
	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		switch(a_MessageID)
		{
		case UIMessage.UI_UPDATE_IN_CHILDRENS:	//새로 고침
			if(m_GridBuilder != null)
			{
				m_GridBuilder.ClearAndDestroy(this);
				m_GridBuilder = null;
			}
			break;
		}
		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}

	/// <summary>
	/// Only the item grid is handled here. The old builder and the incoming one are both cleared so
	/// no cells remain from a previous list. Each entry stores its index as KeyValue and its TID as
	/// par1, which the Onxxx handlers read back through GetSortData_Par1. For example, a three-item
	/// list gives keys 0, 1 and 2.
	/// </summary>
	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);
		if(a_GO.name == "g28_2_1_3_Grid" && a_GridBuilder != null)
		{
			if(m_GridBuilder != null)
			{
				m_GridBuilder.ClearAndDestroy(this);
			}
			a_GridBuilder.ClearAndDestroy(this);
			m_GridBuilder		= a_GridBuilder;
			List<long> _List	= GetItemTIDList();
			for(int i = 0; i < _List.Count; i++)
			{
				LanvoTra.SortingData2 _Sort = new LanvoTra.SortingData2();
				_Sort.KeyValue	= i;
				_Sort.par1		= _List[i];
				m_GridBuilder.AddData(i, _Sort);
			}
			// After the table is rebuilt, the default grid layout is overridden by the fixed
			// coordinates from GetGridPosition.
			m_GridBuilder.ReMakeTable(this, false);

			// 정렬 재설정 (캐릭터 수량에 따른 5:1 비율을 위한 위치 지정)
			UpdateGridReposition(m_GridBuilder, _List.Count);
		}
	}

	/////////////////////////////////////////////////////////////
	//	INIT HANDLER METHOD
	/////////////////////////////////////////////////////////////
	protected void InitButtonHandler()
	{
		// Base Event
		EventButtonAdder_ParamGameObject("g28_2_1_1_1_OpenBtn",		"OnClick_g28_2_1_1_1_OpenBtn");		// 모두 개봉 버튼
		EventButtonAdder_ParamGameObject("g28_2_1_2_1_RetryBtn",	"OnClick_g28_2_1_2_1_RetryBtn");	// 재시도 버튼		
		EventButtonAdder_ParamGameObject("g28_2_1_2_2_EnterBtn",	"OnClick_g28_2_1_2_2_EnterBtn");	// 입장하기 버튼
		
		// Item Open Event
		EventButtonAdder_ParamGameObject("g28_2_1_3_1_1_1_Btn",		"OnClick_g28_2_1_3_1_1_1_Btn");		// 선택 오픈 버튼		
	}

	// OnClick ----------------------------------------------------------------------------
	private void OnClick_g28_2_1_1_1_OpenBtn(GameObject a_GO)
	{
		// 모두 오픈
		OnOpenAllItem();
	}
	/// <summary>
	/// Retry runs only when "g12_1" exists, has a selected TID above zero and the player can pay
	/// for it. It puts the bottom panel back in its base state, which also disables back, and then
	/// sends a buy request with that TID's billing product id.
	/// </summary>
	private void OnClick_g28_2_1_2_1_RetryBtn(GameObject a_GO)
	{
		CSG12_1 _CSG12_1	= TSingleton<UIPrefabManager>.Instance.GetUIManager("g12_1") as CSG12_1;
		if (_CSG12_1 != null)
		{
			long _TID	= _CSG12_1.m_SelectTID;
			if(_TID > 0 && IsConditionEnoughResource() == true)
			{
				// 하단UI 변경 처리
				OnSelectBottomUI(true);

				// 서버에서 뽑아오는 경우, 재료비를 지급해줌.
				string _BILL_PRODUCT_ID = CSVDataParser.Instance.GetCSVData("Billing", "BILL_PRODUCT_ID", _TID);
				TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQUEST_BUY_ITEM_BIN_VAR1(_BILL_PRODUCT_ID);
			}
		}
	}
	/// <summary>
	/// The window is closed first, then the "g12_1" manager, if present, is asked to refresh.
	/// </summary>
	private void OnClick_g28_2_1_2_2_EnterBtn(GameObject a_GO)
	{
		// 창닫기
		TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);

		// 소환 UI 이름 재설정
		CSG12_1 _CSG12_1	= TSingleton<UIPrefabManager>.Instance.GetUIManager("g12_1") as CSG12_1;
		if(_CSG12_1 != null)
		{
			_CSG12_1.UpdateUI();
		}
	}
	private void OnClick_g28_2_1_3_SkipBtn(GameObject a_GO)
	{
	}

	/// <summary>
	/// The cell's UIContents KeyValue is its index into the grid data. The flip coroutine starts
	/// only for a valid index whose TID is above zero. The coroutine is started by name so that the
	/// GameObject can be passed as its argument.
	/// </summary>
	private void OnClick_g28_2_1_3_1_1_1_Btn(GameObject a_GO)
	{
		UIContents _Contents	= a_GO.GetComponent<UIContents>();
		if(_Contents != null)
		{
			long _KeyValue = _Contents.GetKeyValue();
			if(_KeyValue >= 0)
			{
				long _TID	= m_GridBuilder.GetSortData_Par1((int)_KeyValue);
				if(_TID > 0)
				{
					StartCoroutine("OnCoroutineSummonActTarget", a_GO);
				}
			}
		}
	}

	// Control Event --------------------------------------------------------------------------
	// Base
	private string Onxxx_g28_2_1_0_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType					= ScriptNameType.None;
		// Plays the background effect at local origin under this control. The scale of 52 and the
		// UI layer are applied only if the effect manager returned an object.
		GameObject _GO					= TSingleton<CSEffectManager>.Instance.OnPlay("FX_Summon_BG", new Vector3(0.0f, 0.0f, 0.0f), a_GO.transform);
		if(_GO)
		{
			_GO.transform.localScale		= new Vector3(52.0f, 52.0f, 52.0f);
			NGUITools.SetLayer(_GO,LayerMask.NameToLayer("UILayer"));
		}
		return string.Empty;
	}

	// Open Select Item
	private string Onxxx_g28_2_1_3_1_1_1_Btn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Every item handler below reads its TID by the cell KeyValue and leaves the control at
		// its default when the builder is missing or the TID is not above zero.
		a_ResultType			= ScriptNameType.None;
		if (m_GridBuilder != null)
		{
			long _TID			= m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(_TID > 0)
			{
				long _Grade		= CSItemBasicInfo.Instance.GetItemCurrGrade_TID(_TID);
				long _Rarity	= CSItemBasicInfo.Instance.GetItemRarity_TID(_TID);
				long _SubType	= CSItemBasicInfo.Instance.GetItemDetailType_TID(_TID);
				// The same test appears in the rarity and info-background handlers: grade at or
				// above DEF_ITEM_HIGH_GRADE, rarity equal to 50, or the WINGS subtype. If one copy
				// changes, the others must change too so the button, badge and background stay in
				// step.
				if(_Grade >= CSReadOnly.DEF_ITEM_HIGH_GRADE || _Rarity == 50
				|| (CSEnum.ITEM.SUBTYPE)_SubType == CSEnum.ITEM.SUBTYPE.WINGS)
				{
					// 3성 이상이나, 윙은 파란색
					TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "Summon_1032");
				}
				else
				{
					// 3성 미만의 경우
					TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "Summon_1027");
				}
			}
		}
		return string.Empty;
	}
	private string Onxxx_g28_2_1_3_1_1_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Any cell with a TID above zero gets the same icon, whatever the item is.
		a_ResultType			= ScriptNameType.ImageName;
		string _Result			= string.Empty;
		if (m_GridBuilder != null)
		{
			long _TID			= m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(_TID > 0)
			{
				_Result		= "Summon_1026";
			}
		}
		return _Result;
	}
	private string Onxxx_g28_2_1_3_1_1_1_2_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType			= ScriptNameType.ImageName;
		string _Result			= string.Empty;
		if (m_GridBuilder != null)
		{
			long _TID			= m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(_TID > 0
			&& IsBonusItem(a_KeyValue) == true)
			{
				_Result		= "Summon_1034";
			}
		}
		return _Result;
	}
	private string Onxxx_g28_2_1_3_1_1_1_2_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType			= ScriptNameType.StringName;
		string _Result			= string.Empty;
		if (m_GridBuilder != null)
		{
			long _TID			= m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(_TID > 0
			&& IsBonusItem(a_KeyValue) == true)
			{
				_Result		= CSUtils.GetLocalString("CSG28_2__1");
			}
		}
		return _Result;
	}
	private string Onxxx_g28_2_1_3_1_1_1_3_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType			= ScriptNameType.ImageName;
		string _Result			= string.Empty;
		if (m_GridBuilder != null)
		{
			long _TID			= m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(_TID > 0)
			{
				// Items that pass the highlight test get DEF_NAME_UI_1196. Others get an empty
				// name, so no rarity sprite is set.
				long _Grade		= CSItemBasicInfo.Instance.GetItemCurrGrade_TID(_TID);
				long _Rarity	= CSItemBasicInfo.Instance.GetItemRarity_TID(_TID);
				long _SubType	= CSItemBasicInfo.Instance.GetItemDetailType_TID(_TID);
				if(_Grade >= CSReadOnly.DEF_ITEM_HIGH_GRADE || _Rarity == 50
				|| (CSEnum.ITEM.SUBTYPE)_SubType == CSEnum.ITEM.SUBTYPE.WINGS)
				{
					// 3성 이상이나, 윙은 파란색
					_Result = CSReadOnly.DEF_NAME_UI_1196;
				}
			}
		}
		return _Result;
	}
	private string Onxxx_g28_2_1_3_1_1_2_Info(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType			= ScriptNameType.None;
		string _Result			= string.Empty;
		if (m_GridBuilder != null)
		{
			long _TID			= m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(_TID > 0)
			{
				// The info panel starts fully transparent. OnOpenSelectItem later raises its alpha
				// to 1, which reveals the item details when the cell is opened.
				UIWidget _WIG	= a_GO.GetComponent<UIWidget>();
				if(_WIG != null)
				{
					_WIG.alpha	= 0.0f;
				}
			}
		}
		return _Result;
	}
	private string Onxxx_g28_2_1_3_1_1_2_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType			= ScriptNameType.ImageName;
		string _Result			= string.Empty;
		if (m_GridBuilder != null)
		{
			long _TID			= m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(_TID > 0)
			{
				// Uses the same highlight test as the button handler. Unlike the rarity handler,
				// both branches return a sprite, so every valid cell gets a background.
				long _Grade		= CSItemBasicInfo.Instance.GetItemCurrGrade_TID(_TID);
				long _Rarity	= CSItemBasicInfo.Instance.GetItemRarity_TID(_TID);
				long _SubType	= CSItemBasicInfo.Instance.GetItemDetailType_TID(_TID);
				if(_Grade >= CSReadOnly.DEF_ITEM_HIGH_GRADE || _Rarity == 50
				|| (CSEnum.ITEM.SUBTYPE)_SubType == CSEnum.ITEM.SUBTYPE.WINGS)
				{
					// 3성 아이템인 경우, 펼쳐야할 Box_3
					_Result = "Summon_1030";
				}
				else
				{
					// 3성 미만인 경우는?
					_Result = "Summon_1039";
				}
			}
		}
		return _Result;
	}
	private string Onxxx_g28_2_1_3_1_1_2_0_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType			= ScriptNameType.ImageName;
		string _Result			= string.Empty;
		if (m_GridBuilder != null)
		{
			long _TID			= m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(_TID > 0)
			{
				// Jewel-type items take their background from rarity. Every other type takes it
				// from current grade.
				long _Type		= CSItemBasicInfo.Instance.GetItemType_TID(_TID);
				bool _IsJewel	= CSItemBasicInfo.Instance.IsJewelItem(_Type);
				if(_IsJewel == true)
				{
					// 기타는 희귀도 등급을 배경으로
					_Result = CSItemBasicInfo.Instance.GetItemRarityBGNameTID(_TID);
				}
				else
				{
					// 기타가 아닌건 등급을 배경으로
					_Result = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(_TID);
				}
			}
		}
		return _Result;
	}
	private string Onxxx_g28_2_1_3_1_1_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType			= ScriptNameType.StringName;
		string _Result			= string.Empty;
		if (m_GridBuilder != null)
		{
			long _TID			= m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(_TID > 0)
			{
				_Result			= CSItemBasicInfo.Instance.GetItemName_TID(_TID);
			}
		}
		return _Result;
	}
	private string Onxxx_g28_2_1_3_1_1_2_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType			= ScriptNameType.ImageName;
		string _Result			= string.Empty;
		if (m_GridBuilder != null)
		{
			long _TID			= m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(_TID > 0)
			{
				_Result			= CSItemBasicInfo.Instance.GetItemIconName_TID(_TID);
			}
		}
		return _Result;
	}
	private string Onxxx_g28_2_1_3_1_1_2_3_1_Ability(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType			= ScriptNameType.StringName;
		string _Result			= string.Empty;
		if (m_GridBuilder != null)
		{
			long _TID			= m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(_TID > 0)
			{
				string _AbilityName, _AbilityValueString;
				// Both ability lookups run, but this label shows only the ability name followed by
				// the minimum value. It stays empty when the name is empty.
				CSItemBasicInfo.Instance.GetItemBaseAbilityNameByTID(_TID, out _AbilityName, out _AbilityValueString);
				string _AbilityMin, _AbilityMax;
				CSItemBasicInfo.Instance.GetItemBaseAbilityValueByTID(_TID, 0, out _AbilityMin, out _AbilityMax);
				if(string.IsNullOrEmpty(_AbilityName) == false)
				{
					_Result	= _AbilityName + " : " + _AbilityMin;
				}
			}
		}
		return _Result;
	}
	private string Onxxx_g28_2_1_3_1_1_2_3_2_Ability(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType			= ScriptNameType.StringName;
		string _Result			= string.Empty;
		if (m_GridBuilder != null)
		{
			long _TID			= m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(_TID > 0)
			{
				string _AbilityName, _AbilityValueString;
				// The companion label joins the value string with the maximum value, and is shown
				// only when that value string is not empty.
				CSItemBasicInfo.Instance.GetItemBaseAbilityNameByTID(_TID, out _AbilityName, out _AbilityValueString);
				string _AbilityMin, _AbilityMax;
				CSItemBasicInfo.Instance.GetItemBaseAbilityValueByTID(_TID, 0, out _AbilityMin, out _AbilityMax);
				if(string.IsNullOrEmpty(_AbilityValueString) == false)
				{
					_Result	= _AbilityValueString + " : " + _AbilityMax;
				}
			}
		}
		return _Result;
	}
	private string Onxxx_g28_2_1_3_1_1_2_4_1_Part(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType			= ScriptNameType.StringName;
		StringBuilder _Result	= new StringBuilder();
		if (m_GridBuilder != null)
		{
			long _TID			= m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(_TID > 0)
			{
				// Builds NGUI markup: a color prefix, the type text and, for jewels, the rarity in
				// brackets. The trailing "[-]" is NGUI's end-color tag, which closes the color
				// opened by the prefix. Jewels are colored by rarity, other items by grade.
				long _Type		= CSItemBasicInfo.Instance.GetItemType_TID(_TID);
				bool _IsJewel	= CSItemBasicInfo.Instance.IsJewelItem(_Type);
				if(_IsJewel == true)
				{
					// 기타는 희귀도 등급을 표시
					long _Rarity	= CSItemBasicInfo.Instance.GetItemRarity_TID(_TID);
					_Result.Append(CSItemBasicInfo.Instance.GetItemRarityColorHEX(_Rarity));
					_Result.Append(CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRTYPE", _TID));
					_Result.Append(" [");
					_Result.Append(CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STR_RARITY", _TID));
					_Result.Append("]");
					_Result.Append("[-]");
				}
				else
				{
					// 기타가 아닌건 부위 표시
					long _Grade	= CSItemBasicInfo.Instance.GetItemCurrGrade_TID(_TID);
					_Result.Append(CSItemBasicInfo.Instance.GetItemGradeColorHEX(_Grade));
					_Result.Append(CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRTYPE", _TID));
					_Result.Append("[-]");
				}
			}
		}
		return _Result.ToString();
	}
	private string Onxxx_g28_2_1_3_1_1_2_4_2_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType			= ScriptNameType.StringName;
		StringBuilder _Result	= new StringBuilder();
		if (m_GridBuilder != null)
		{
			long _TID			= m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(_TID > 0)
			{
				long _Rarity	= CSItemBasicInfo.Instance.GetItemRarity_TID(_TID);
				long _Grade		= CSItemBasicInfo.Instance.GetItemCurrGrade_TID(_TID);
				_Result.Append(CSItemBasicInfo.Instance.GetItemGradeColorHEX(_Grade));
				_Result.Append("[");
				_Result.Append(CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STR_RARITY", _TID));
				_Result.Append("]");
				_Result.Append("[-]");
			}
		}
		return _Result.ToString();
	}
	private string Onxxx_g28_2_1_3_1_1_2_6_Grade(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType			= ScriptNameType.None;
		if (m_GridBuilder != null)
		{
			// Grade sprites from the previous use of this control are removed first, so a reused
			// cell does not stack old and new sprites.
			TSingleton<CSUtilManager>.Instance.RemoveUIGridSprite(a_GO.transform);
			long _TID			= m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(_TID > 0)
			{
				UIGrid _Grid	= a_GO.GetComponent<UIGrid>();
				if(_Grid != null)
				{
					long _Grade		= CSItemBasicInfo.Instance.GetItemCurrGrade_TID(_TID);
					long _Improve	= CSItemBasicInfo.Instance.GetItemAwakening_TID(_TID);

					// 그리드에 좌표 설정
					_Grid.cellWidth	= 16.0f;
					// Places grade sprites sized 20 by 20 under the control, based on current
					// grade and awakening. The cell width of 16 set just before this spaces them
					// horizontally.
					TSingleton<CSUtilManager>.Instance.SetGradeSprite(a_GO.transform, _Grade, _Grade, _Improve, new Vector2(20.0f, 20.0f), 12, -1.0f);

					// 배열갱신하자마자 그리드 사이즈 재계산 (얼마나 길어지나 재계산)
					_Grid.repositionNow = true;
				}
			}
		}
		return string.Empty;
	}

	// Common -----------------------------------------------------------------------------
	private string Onxxx_g28_2_1_1_1_1_Name(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType			= ScriptNameType.StringName;
		string _Result			= string.Empty;
		// The header text key depends on the item count: one key for more than one item and
		// another for exactly one. An empty list leaves the header blank.
		if(m_ItemTIDList.Count > 1)
		{
			_Result				= CSUtils.GetLocalString("CSG28_2__2");
		}
		else if(m_ItemTIDList.Count == 1)
		{
			_Result				= CSUtils.GetLocalString("CSG28_2__3");
		}
		return _Result;
	}
	private string Onxxx_g28_2_1_2_1_RetryBtn(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType	= ScriptNameType.None;
		// The retry button is hidden when "g12_1" is not active. Otherwise it is shown in one of
		// two button states depending on whether the player can afford another summon.
		if(TSingleton<UIPrefabManager>.Instance.IsUIActivate("g12_1"))
		{
			CSG12_1 _CSG12_1	= TSingleton<UIPrefabManager>.Instance.GetUIManager("g12_1") as CSG12_1;
			if (_CSG12_1 != null)
			{
				long _TID	= _CSG12_1.m_SelectTID;
				if(_TID > 0)
				{
					if(IsConditionEnoughResource() == true)
					{
						TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "Summon_1028");			// 주황색 버튼
					}
					else
					{
						TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "Summon_1044", false);	// 회색 버튼
					}
				}
			}
		}
		else
		{
			a_GO.SetActive(false);
		}
		return string.Empty;
	}
	private string Onxxx_g28_2_1_2_1_1_Name(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType	= ScriptNameType.StringName;
		string _Result	= CSUtils.GetLocalString("CSG28_2__5");
		return _Result;
	}
	private string Onxxx_g28_2_1_2_1_2_Icon(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType	= ScriptNameType.ImageName;
		string _Result	= string.Empty;
		CSG12_1 _CSG12_1	= TSingleton<UIPrefabManager>.Instance.GetUIManager("g12_1") as CSG12_1;
		if (_CSG12_1 != null)
		{
			long _TID	= _CSG12_1.m_SelectTID;
			if(_TID > 0)
			{
				// The cost icon follows GetResourceType. A free summon shows no icon. Currency
				// types use the money icon. An item cost looks up the required item in the billing
				// data and uses that item's icon.
				switch(GetResourceType())
				{
				case CSEnum.SUMMON.REQUEST_TYPE.FREE:
					// 무료
					_Result		= string.Empty;
					break;
				case CSEnum.SUMMON.REQUEST_TYPE.GOLD:
					// 골드
					_Result		= TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(LanvoTra.MoneyType.GOLD);
					break;
				case CSEnum.SUMMON.REQUEST_TYPE.SILVERCHECK:
					// 체크된 실버.
					_Result		= TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(LanvoTra.MoneyType.SILVERCHECK);
					break;
				case CSEnum.SUMMON.REQUEST_TYPE.SILVER:
					// 실버.
					_Result		= TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(LanvoTra.MoneyType.SILVER);
					break;
				case CSEnum.SUMMON.REQUEST_TYPE.ITEM:
					// 아이템.
					long _ItemTID	= CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_REQ_CURRENT", _TID);
					_Result			= CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", _ItemTID);
					break;
				}
			}
		}
		return _Result;
	}
	private string Onxxx_g28_2_1_2_1_3_Amount(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType	= ScriptNameType.StringName;
		string _Result	= string.Empty;
		CSG12_1 _CSG12_1	= TSingleton<UIPrefabManager>.Instance.GetUIManager("g12_1") as CSG12_1;
		if (_CSG12_1 != null)
		{
			long _TID	= _CSG12_1.m_SelectTID;
			if(_TID > 0)
			{
				// A price above zero is formatted with group separators and no decimals, for
				// example 12500 becomes "12,500" under a culture that uses commas. The label turns
				// red when the player cannot pay.
				long _Price	= CSPlayer.Instance.GetPriceOnBilling(_TID);
				if(_Price > 0)
				{
					_Result	= string.Format("{0:N0}", _Price);
				}
				if(IsConditionEnoughResource() == true)
				{
					TSingleton<CSUtilManager>.Instance.SetLabelColor(a_GO, Color.white);
				}
				else
				{
					TSingleton<CSUtilManager>.Instance.SetLabelColor(a_GO, Color.red);
				}
			}
		}
		return _Result;
	}
	private string Onxxx_g28_2_1_2_2_1_Name(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType	= ScriptNameType.StringName;
		string _Result	= CSUtils.GetLocalString("CSG28_2__4");
		return _Result;
	}

	// User Defined -----------------------------------------------------------------------
	// List<long> ItemTIDList 관리
	private void SetItemTIDList(List<long> a_List)
	{
		// A null list keeps the current one. Otherwise the old list is cleared and the caller's
		// list object is stored directly.
		if(a_List != null)
		{
			if(m_ItemTIDList != null)
			{
				m_ItemTIDList.Clear();
			}
			m_ItemTIDList = a_List;
		}
	}
	private List<long> GetItemTIDList()
	{
		return m_ItemTIDList;
	}

	private bool IsBonusItem(long a_Index)
	{
		bool _Return	= false;
		return _Return;
	}
	/// <summary>
	/// Moves each of the first a_Count grid children to the matching coordinate. Children that do
	/// not exist are skipped.
	/// </summary>
	private void UpdateGridReposition(NGUIGridBuilder a_GridBuilder, long a_Count)
	{
		if(a_GridBuilder != null)
		{
			List<Vector3> _PosList = GetGridPosition(a_Count);
			for(int i = 0; i < a_Count; i++)
			{
				GameObject _GO	= a_GridBuilder.GetChild(i);
				if(_GO != null)
				{
					_GO.transform.localPosition	= _PosList[i];
				}
			}
		}
	}
	/// <summary>
	/// Coordinates are defined for counts of 1, 5, 6 and 11, and for each of these the list length
	/// equals the count. With 1, the single cell sits at the center. With 11, ten cells form two
	/// rows of five at y 140 and -80, spaced 155 apart from x -385 to 235. The last entry of every
	/// multi-cell layout is at (405, 0).
	/// </summary>
	private List<Vector3> GetGridPosition(long a_Count)
	{
		List<Vector3> _Return = new List<Vector3>();
		if(a_Count == 1)
		{
			_Return.Add(Vector3.zero);
		}
		else
		{
			if(a_Count == 5)
			{
				_Return.Add(new Vector3(-405.0f, 0.0f, 0.0f));
				_Return.Add(new Vector3(0.0f, 130.0f, 0.0f));
				_Return.Add(new Vector3(-160.0f, -130.0f, 0.0f));
				_Return.Add(new Vector3(160.0f, -130.0f, 0.0f));
			}
			else if(a_Count == 6)
			{
				_Return.Add(new Vector3(-405.0f, 0.0f, 0.0f));
				_Return.Add(new Vector3(-135.0f, 130.0f, 0.0f));
				_Return.Add(new Vector3(-135.0f, -130.0f, 0.0f));
				_Return.Add(new Vector3(135.0f, 130.0f, 0.0f));
				_Return.Add(new Vector3(135.0f, -130.0f, 0.0f));
			}
			else if(a_Count == 11)
			{
				_Return.Add(new Vector3(-385.0f, 140.0f, 0.0f));
				_Return.Add(new Vector3(-230.0f, 140.0f, 0.0f));
				_Return.Add(new Vector3(-75.0f, 140.0f, 0.0f));
				_Return.Add(new Vector3(80.0f, 140.0f, 0.0f));
				_Return.Add(new Vector3(235.0f, 140.0f, 0.0f));
				_Return.Add(new Vector3(-385.0f, -80.0f, 0.0f));
				_Return.Add(new Vector3(-230.0f, -80.0f, 0.0f));
				_Return.Add(new Vector3(-75.0f, -80.0f, 0.0f));
				_Return.Add(new Vector3(80.0f, -80.0f, 0.0f));
				_Return.Add(new Vector3(235.0f, -80.0f, 0.0f));
			}
			// 입장하기가 꼭 있다고 생각했을 때
			_Return.Add(new Vector3(405.0f, 0.0f, 0.0f));
		}
		return _Return;
	}
	private void OnOpenSelectItem(GameObject a_GO)
	{
		if(a_GO != null)
		{
			// 부모 객체를 통한 info 객체 활성화 Alpha 1
			Transform _Parent = a_GO.transform.parent.Find("g28_2_1_3_1_1_2_Info");
			if(_Parent != null)
			{
				UIWidget _WIG		= _Parent.GetComponent<UIWidget>();
				if(_WIG != null)
				{
					_WIG.alpha	= 1.0f;
				}
			}
			a_GO.SetActive(false);
		}
	}

	/// <summary>
	/// Both coroutines start at once. Opening lags by 1.2 seconds, so several effects are already
	/// queued before the first one is removed.
	/// </summary>
	private void OnOpenAllItem()
	{
		// Sound
		TSingleton<CSSoundManager>.Instance.OnPlaySoundUIDirection("External/Sound/UI/sound_ui_summon_2_1_1", false);

		StartCoroutine("OpenEffectCoroutine");
		StartCoroutine("CloseEffectCoroutine");
	}
	/// <summary>
	/// Input is blocked until CloseEffectCoroutine unblocks it. Only cells that still have an
	/// active button get an effect, one every 0.2 seconds. With ten unopened cells, effects appear
	/// at 0, 0.2 and so on up to 1.8 seconds.
	/// </summary>
	IEnumerator OpenEffectCoroutine()
	{
		TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

		float _ActTime			= 0.2f;
		List<long> _List		= GetItemTIDList();
		for(int i = 0; i < _List.Count; i++)
		{
			GameObject _GO		= m_GridBuilder.GetChildByKeyValue(i);
			if(_GO != null)
			{
				UIButton _Button	= _GO.GetComponentInChildren<UIButton>();
				if(_Button != null)
				{
					// 오픈 이펙트
					GameObject _EnEffect	= TSingleton<CSEffectManager>.Instance.OnPlayOneShot("eff_engage_cmd", Vector3.zero, _GO.transform);
					m_EffectQueue.Enqueue(_EnEffect);
					
					// 오픈 대기
					yield return new WaitForSeconds(_ActTime);
				}
			}
		}
		yield return null;
	}
	/// <summary>
	/// Visits the same cells in the same order as OpenEffectCoroutine, so each dequeue takes that
	/// cell's effect. With ten cells, cell i opens at 1.2 + 0.2i seconds and its effect is
	/// destroyed 0.2 seconds later, always after it was spawned at 0.2i seconds.
	/// </summary>
	IEnumerator CloseEffectCoroutine()
	{
		yield return new WaitForSeconds(1.2f);

		List<long> _List		= GetItemTIDList();
		for(int i = 0; i < _List.Count; i++)
		{
			GameObject _GO		= m_GridBuilder.GetChildByKeyValue(i);
			if(_GO != null)
			{
				UIButton _Button	= _GO.GetComponentInChildren<UIButton>();
				if(_Button != null)
				{
					// 오픈 횟수 증가
					m_OpenItemCount++;

					// 선택 오픈
					OnOpenSelectItem(_Button.gameObject);
					
					// 오픈 대기
					yield return new WaitForSeconds(0.2f);

					GameObject _DeEffect	= m_EffectQueue.Dequeue();
					if(_DeEffect != null)
					{
						DestroyImmediate(_DeEffect);
					}

					// 하단UI 변경 처리
					OnUpdateBottomUI();
				}
			}
		}

		// 입력 방지 해제
		TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);

		yield return null;
	}
	private void OnUpdateBottomUI()
	{
		// Both bottom groups must exist. When the open count has reached the list size, the second
		// group is shown; otherwise the base group is kept. For example, 3 of 11 opened keeps the
		// base group.
		Transform _State1GO		= GetUIGameObject("g28_2_1_1_Group");
		Transform _State2GO		= GetUIGameObject("g28_2_1_2_Group");
		if(_State1GO != null && _State2GO != null)
		{
			long _OpenCount		= m_OpenItemCount;
			long _TotalCount	= GetItemTIDList().Count;
			if(_OpenCount >= _TotalCount)
			{
				// 카운트 체크. 성공한 경우, 옵션이 0보다 빠르니까 2번 UI가 내려옴.
				OnSelectBottomUI(false);
			}
			else
			{
				// 카운트 체크. 일치하지 않았기 때문에 1번 UI가 내려옴.
				OnSelectBottomUI(true);
			}
		}
	}
	/// <summary>
	/// The visible group is placed at the origin and the other is moved 100 units down. Back is
	/// enabled only in the second state.
	/// </summary>
	private void OnSelectBottomUI(bool a_IsBase)
	{
		Transform _State1GO	= GetUIGameObject("g28_2_1_1_Group");
		Transform _State2GO	= GetUIGameObject("g28_2_1_2_Group");
		if(_State1GO != null && _State2GO != null)
		{
			if(a_IsBase == true)
			{
				// 입장하기 버튼을 비활성화 시킨다
				_State1GO.localPosition	= Vector3.zero;
				_State2GO.localPosition	= new Vector3(0.0f, -100.0f, 0.0f);
				m_IsEnableBackButton = false;
			}
			else
			{
				// 배경을 상위 UI로 올려준다.
				_State1GO.localPosition	= new Vector3(0.0f, -100.0f, 0.0f);
				_State2GO.localPosition	= Vector3.zero;
				m_IsEnableBackButton = true;
			}
		}
	}

	/// <summary>
	/// Waiting zero seconds still yields until the next frame. After that, the grid refresh is
	/// requested, which rebuilds the cells from the new list, and a refresh message naming the
	/// header label is sent.
	/// </summary>
	IEnumerator OnCoroutineSummonActAll()
	{
		if(CSUtils.IsDebug())
		{
			Debug.LogError("Act Start : Item Summon");
		}

		yield return new WaitForSeconds(0.0f);
		if(CSUtils.IsDebug())
		{
			Debug.LogError("Act Ended : Item Summon");
		}
		
		// Update UI
		TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue(this.gameObject.name, "g28_2_1_3_Grid", 0);

		// Bottom Active UI Init
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g28_2_1_1_1_1_Name");
	}
	/// <summary>
	/// The flip scales the cell to 0.6, spins it 1800 degrees about Y while it grows to 1.2 over
	/// 0.5 seconds, then settles it to 1 and waits 0.3 seconds. The reveal, removal from the
	/// revealing set and bottom panel update happen 0.8 seconds after the click.
	/// </summary>
	IEnumerator OnCoroutineSummonActTarget(GameObject a_GO)
	{
		if(a_GO != null && m_RevealingItem.Add(a_GO))
		{
			// 오픈 횟수 증가
			m_OpenItemCount++;
			
			GameObject _GO = a_GO;

			// Init Action 
			_GO.transform.localScale	= Vector3.one * 0.6f;

			// RotateY Effect to Item
			LeanTween.rotateY(_GO, 1800, 0.5f);
			TSingleton<CSActionManager>.Instance.ScaleTo(_GO, Vector3.one * 1.2f, 0.5f, 0.0f, true, iTween.EaseType.linear);

			// Wait 
			yield return new WaitForSeconds(0.5f);
			TSingleton<CSActionManager>.Instance.ScaleTo(_GO, Vector3.one,  0.2f, 0.0f, true, iTween.EaseType.linear);
			yield return new WaitForSeconds(0.3f);

			// 선택 오픈
			OnOpenSelectItem(a_GO);
			m_RevealingItem.Remove(a_GO);

			// 하단UI 변경 처리
			OnUpdateBottomUI();
		}
	}

	// 조건 체크
	private bool IsConditionEnoughResource()
	{
		// 뽑기 소지금이 충분한가?
		bool _Return	= false;
		// The selected TID comes from "g12_1". With no selection the result is false. A free
		// request is always affordable. Otherwise the amount held must reach the billing price:
		// with a price of 300 and 250 gold held, the result is false.
		long _TID		= GetSelectTID();
		if(_TID > 0)
		{
			long _ItemAmount	= 0;
			long _CheackAmount	= CSPlayer.Instance.GetPriceOnBilling(_TID);
			CSEnum.SUMMON.REQUEST_TYPE _RequestType = GetResourceType();
			switch(_RequestType)
			{
			case CSEnum.SUMMON.REQUEST_TYPE.GOLD:
				_ItemAmount	= CSPlayer.Instance.GetMyGoldOnly();	// 본인골드보유량
				break;
			case CSEnum.SUMMON.REQUEST_TYPE.SILVERCHECK:
				_ItemAmount	= CSPlayer.Instance.GetMySilverCheck();
				break;
			case CSEnum.SUMMON.REQUEST_TYPE.SILVER:
				_ItemAmount	= CSPlayer.Instance.GetMySilver();
				break;
			case CSEnum.SUMMON.REQUEST_TYPE.ITEM:
				long _ItemTID	= CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_REQ_CURRENT", _TID);
				_ItemAmount		= CSItemBasicInfo.Instance.GetItemAmountTID(_ItemTID);
				break;
			}

			// Condition
			if(_RequestType == CSEnum.SUMMON.REQUEST_TYPE.FREE)
			{
				// 무료인 경우, 충분한 것으로 간주
				_Return	= true;
			}
			else
			{
				// 무료가 아닌 경우
				if(_ItemAmount >= _CheackAmount)
				{
					// 소지량이 충분하면 true
					_Return	= true;
				}
			}
		}
		return _Return;
	}
	private long GetSelectTID()
	{
		long _Return = 0;
		CSG12_1 _CSG12_1	= TSingleton<UIPrefabManager>.Instance.GetUIManager("g12_1") as CSG12_1;
		if (_CSG12_1 != null)
		{
			_Return	= _CSG12_1.m_SelectTID; 
		}
		return _Return;
	}

	// External UI Data Control
	public void OnOpenUI(List<long> a_List)
	{
		// The count must be reset before the new list is stored so the bottom panel logic starts
		// from zero. The summon coroutine is stopped before it is restarted, so back-to-back calls
		// run only one refresh.
		m_OpenItemCount = 0;
		SetItemTIDList(a_List);

		// Summon Action
		StopCoroutine("OnCoroutineSummonActAll");
		StartCoroutine("OnCoroutineSummonActAll");
	}
	public CSEnum.SUMMON.REQUEST_TYPE GetResourceType()
	{
		// FREE is returned when "g12_1" is missing, nothing is selected, or the billing type is
		// neither 2 nor 3. Type 2 is an item cost. Type 3 maps the billing currency to silver,
		// gold or silver check. A currency matching none of these also leaves the result as FREE.
		CSEnum.SUMMON.REQUEST_TYPE _Result	= CSEnum.SUMMON.REQUEST_TYPE.FREE;
		CSG12_1 _CSG12_1	= TSingleton<UIPrefabManager>.Instance.GetUIManager("g12_1") as CSG12_1;
		if (_CSG12_1 != null)
		{
			long _TID	= _CSG12_1.m_SelectTID;
			if(_TID > 0)
			{
				long _Type	= CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_REQ_TYPE", _TID);
				if(_Type == 2)
				{
					// 아이템
					_Result = CSEnum.SUMMON.REQUEST_TYPE.ITEM;
				}
				else if(_Type == 3)
				{
					// 재화 타입에 따른 결과 처리
					long _Current = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_REQ_CURRENT", _TID);
					if(_Current == (long)LanvoTra.MoneyType.SILVER)
					{
						// 실버
						_Result	= CSEnum.SUMMON.REQUEST_TYPE.SILVER;
					}
					else if(_Current == (long)LanvoTra.MoneyType.GOLD)
					{
						// 골드
						_Result	= CSEnum.SUMMON.REQUEST_TYPE.GOLD;
					}
					else if(_Current == (long)LanvoTra.MoneyType.SILVERCHECK)
					{
						// 체크 실버
						_Result	= CSEnum.SUMMON.REQUEST_TYPE.SILVERCHECK;
					}
				}
			}
		}
		return _Result;
	}
}

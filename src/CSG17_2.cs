/*
 * Holds and edits an item filter made of a grade range, a rarity range and up to three option keys
 * taken from the ItemPlusProperty CSV table. Popup-list change handlers write the grade and rarity
 * fields, and UpdatePopupListUI writes those fields back into the popups. A grid toggle records
 * the highlighted option row, and the Add and Del buttons move its key into or out of the selected
 * list that feeds the second grid. SaveCurrentValue snapshots everything so the close button can
 * roll back, while the set button closes and keeps the edits.
 */
using UnityEngine;
using System.Collections.Generic;
using LanvoTra;

public class CSG17_2 : UIManager2 
{
	/// <summary>
	/// Builder of the full option grid, kept from the latest refresh of that grid.
	/// </summary>
	NGUIGridBuilder	m_OptionGridBuilder = null;
	/// <summary>
	/// Last grid row whose toggle was switched on; Add and Del act on its key. It is not cleared
	/// when that toggle turns off, because only toggles with value true update it.
	/// </summary>
	UIToggle mSelectedToggle = null;
	/// <summary>
	/// Selected option keys in the order they were added; OnClickAddBtn keeps them free of
	/// duplicates and no longer than GetMaxSelect.
	/// </summary>
	List<long> mSelectedOptionList = new List<long>();
	List<long> mPrevOptionList = new List<long>();

	/// <summary>
	/// Grades are stored 1-based, one more than their popup position. OnClickResetBtn repeats these
	/// four defaults, so change both places together.
	/// </summary>
	long mMinGrade = 1;
	long mMaxGrade = 6;
	/// <summary>
	/// Rarity fields hold ItemRarityGlobalInfo values cast to long, not popup positions.
	/// </summary>
	long mMinRarity = 20;
	long mMaxRarity = 50;

	/// <summary>
	/// These stay zero until SaveCurrentValue runs, so closing before any save copies zeros and an
	/// empty list into the current values.
	/// </summary>
	long mPrevMinGrade = 0;
	long mPrevMaxGrade = 0;
	long mPrevMinRarity = 0;
	long mPrevMaxRarity = 0;

	public long MinGrade
	{
		get	{	return	mMinGrade;	}
	}

	public long MaxGrade
	{
		get	{	return	mMaxGrade;	}
	}

	public long MinRarity
	{
		get	{	return	mMinRarity;	}
	}

	public long MaxRatiry
	{
		get	{	return	mMaxRarity;	}
	}

	/// <summary>
	/// Call this before the panel is shown so the close button has something to restore. The list
	/// is copied, so later Add and Del do not alter the snapshot.
	/// </summary>
	public void SaveCurrentValue()
	{
		mPrevMinGrade = mMinGrade;
		mPrevMaxGrade = mMaxGrade;
		mPrevMinRarity = mMinRarity;
		mPrevMaxRarity = mMaxRarity;
		
		mPrevOptionList = new List<long>(mSelectedOptionList);
	}

	public void UpdatePopupListUI()
	{
		Transform minGradeFrame = GetUIGameObject("g17_2_1_2_4_MinList");
		Transform minGradeLabel = GetUIGameObject("g17_2_1_2_4_0_Label");

		if( minGradeFrame != null )
		{

			UIPopupList rplMinGradePopupList = minGradeFrame.GetComponent<UIPopupList>();
			// Grade 1 maps to item 0 and grade 6 to item 5; a grade of zero or less falls back to
			// item 0.
			int minValue = mMinGrade > 0 ? (int)mMinGrade - 1 : 0;
			string strMinValue = rplMinGradePopupList.items[minValue];
			
			if( string.IsNullOrEmpty( strMinValue ) == false )
			{
				// The same string goes into the popup value and into the separate label object; an
				// empty entry leaves both unchanged.
				rplMinGradePopupList.value = strMinValue;
				UILabel label = minGradeLabel.GetComponent<UILabel>();
				label.text = strMinValue;
			}
		}

		Transform maxGradeFrame = GetUIGameObject("g17_2_1_2_5_MaxList");
		Transform maxGradeLabel = GetUIGameObject("g17_2_1_2_5_0_Label");

		if( maxGradeFrame != null )
		{

			UIPopupList rplMaxGradePopupList = maxGradeFrame.GetComponent<UIPopupList>();
			int maxValue = mMaxGrade > 0 ? (int)mMaxGrade - 1 : 0;
			string strMaxValue = rplMaxGradePopupList.items[maxValue];
			
			if( string.IsNullOrEmpty( strMaxValue ) == false )
			{
				rplMaxGradePopupList.value = strMaxValue;
				UILabel label = maxGradeLabel.GetComponent<UILabel>();
				label.text = strMaxValue;
			}
		}

		Transform minRarityFrame = GetUIGameObject("g17_2_1_2_6_MinList");
		Transform minRarityLabel = GetUIGameObject("g17_2_1_2_6_0_Label");
		
		if( minRarityFrame != null )
		{
			UIPopupList minRarityPopupList = minRarityFrame.GetComponent<UIPopupList>();

			// A rarity matching none of the four known values selects item 0 through
			// GetIndexByRarity.
			int selectIndex = GetIndexByRarity( mMinRarity );
			string strValue = minRarityPopupList.items[selectIndex];
			
			if( string.IsNullOrEmpty( strValue ) == false )
			{
				minRarityPopupList.value = strValue;
				UILabel label = minRarityLabel.GetComponent<UILabel>();
				label.text = strValue;
			}
		}

		Transform maxRarityFrame = GetUIGameObject("g17_2_1_2_7_MaxList");
		Transform maxRarityLabel = GetUIGameObject("g17_2_1_2_7_0_Label");

		if( maxRarityFrame != null )
		{
			UIPopupList maxRarityPopupList = maxRarityFrame.GetComponent<UIPopupList>();

			int selectIndex = GetIndexByRarity( mMaxRarity );
			string strValue = maxRarityPopupList.items[selectIndex];
			
			if( string.IsNullOrEmpty( strValue ) == false )
			{
				maxRarityPopupList.value = strValue;
				UILabel label = maxRarityLabel.GetComponent<UILabel>();
				label.text = strValue;
			}
		}
	}

	protected override void OnDestroy()
	{
		Release();
	}

	protected override void InitUIManager()
	{
		base.InitUIManager();

		// Static labels get a handler that returns an empty string with type None. The two
		// option-row labels get handlers that look up a display name.
		SpecialControlHandler.Add("g17_2_0_1_Title"			, Onxxx_StaticStringUI);
		SpecialControlHandler.Add("g17_2_1_2_0_Label"		, Onxxx_StaticStringUI);
		SpecialControlHandler.Add("g17_2_1_2_1_Range"		, Onxxx_StaticStringUI);
		SpecialControlHandler.Add("g17_2_1_2_2_Label"		, Onxxx_StaticStringUI);
		SpecialControlHandler.Add("g17_2_1_2_3_Range"		, Onxxx_StaticStringUI);
		SpecialControlHandler.Add("g17_2_1_2_8_Label"		, Onxxx_StaticStringUI);
		SpecialControlHandler.Add("g17_2_1_3_0_Label"		, Onxxx_StaticStringUI);
		SpecialControlHandler.Add("g17_2_1_3_7_0_Label"		, Onxxx_StaticStringUI);
		SpecialControlHandler.Add("g17_2_1_3_8_0_Label"		, Onxxx_StaticStringUI);
		SpecialControlHandler.Add("g17_2_1_3_9_0_Label"		, Onxxx_StaticStringUI);
		SpecialControlHandler.Add("g17_2_1_2_4_0_Label"		, Onxxx_StaticStringUI);
		SpecialControlHandler.Add("g17_2_1_2_5_0_Label"		, Onxxx_StaticStringUI);
		SpecialControlHandler.Add("g17_2_1_2_6_0_Label"		, Onxxx_StaticStringUI);
		SpecialControlHandler.Add("g17_2_1_2_7_0_Label"		, Onxxx_StaticStringUI);
		SpecialControlHandler.Add("g17_2_1_3_2_0_0_1_Label"	, Onxxx_g17_2_1_3_2_0_0_1_Label);
		SpecialControlHandler.Add("g17_2_1_3_6_0_0_1_Label"	, Onxxx_g17_2_1_3_6_0_0_1_Label);
		
		InitButtonHandler();
		InitPopupListHandler();
	}

	protected	void	InitButtonHandler() 
	{
		EventButtonAdder( "g17_2_0_2_CloseBtn"	, "OnClickCloseBtn" );
		
		EventButtonAdder( "g17_2_1_3_3_AddBtn"	, "OnClickAddBtn" );
		EventButtonAdder( "g17_2_1_3_4_DelBtn"	, "OnClickDelBtn" );
		
		EventButtonAdder( "g17_2_1_3_8_SetBtn"	, "OnClickSetBtn" );
		EventButtonAdder( "g17_2_1_3_7_ResetBtn", "OnClickResetBtn" );
	}

	protected	void	InitPopupListHandler() 
	{
		EventPopupListAdder( "g17_2_1_2_4_MinList"		, "OnChangeMinGrade"	);
		EventPopupListAdder( "g17_2_1_2_5_MaxList"		, "OnChangeMaxGrade"	);
		EventPopupListAdder( "g17_2_1_2_6_MinList"		, "OnChangeMinRarity"	);
		EventPopupListAdder( "g17_2_1_2_7_MaxList"		, "OnChangeMaxRarity"	);
	}

	/// <summary>
	/// After the base handling, only a toggle that is now on is remembered.
	/// </summary>
	protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_go)
	{
		base.ToggleEventHandlerOnlyGrid(a_Param, a_go);

		if( a_go != null )
		{
			UIToggle toggle = a_go.GetComponent<UIToggle>();

			if(toggle != null)
			{
				if( toggle.value == true )
				{
					mSelectedToggle = toggle;
				}
			}
		}
	}

	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		base.UpdateGridControls( a_GO, a_GridBuilder, a_KeyValue);

		// The grid is chosen by its GameObject name. The full option grid lists every key in the
		// CSV table, and a key that is not numeric makes long.Parse throw.
		if( a_GO.name == "g17_2_1_3_2_0_OptionList" )
		{
			m_OptionGridBuilder = a_GridBuilder;
			// Clearing first makes each refresh replace the rows instead of appending to them.
			m_OptionGridBuilder.ClearAndDestroy(this);

			CSVStream csv = CSVDataParser.Instance.GetCSVTable("ItemPlusProperty");

			List<string> keyList = csv.GetKeyList();

			for(int i = 0; i < keyList.Count; i++)
			{
				LanvoTra.SortingData2 sortingData = new LanvoTra.SortingData2();	
				sortingData.KeyValue = long.Parse( keyList[i] );

				m_OptionGridBuilder.AddData(i, sortingData);
			}
			// The table is built once, after every row has been added.
			m_OptionGridBuilder.ReMakeTable(this, false);
		}
		else if( a_GO.name == "g17_2_1_3_6_0_OptionList" )
		{
			// The selected grid is rebuilt from mSelectedOptionList in list order.
			a_GridBuilder.ClearAndDestroy(this);

			for(int i = 0; i < mSelectedOptionList.Count; i++)
			{
				LanvoTra.SortingData2 sortingData = new LanvoTra.SortingData2();	
				sortingData.KeyValue = mSelectedOptionList[i];

				a_GridBuilder.AddData(i, sortingData);
			}
			a_GridBuilder.ReMakeTable(this, false);
		}
	}

	/// <summary>
	/// Cancel path: it restores the snapshot and copies the saved list before closing.
	/// </summary>
	void OnClickCloseBtn()
	{
		mMinGrade = mPrevMinGrade;
		mMaxGrade = mPrevMaxGrade;
		mMinRarity = mPrevMinRarity;
		mMaxRarity = mPrevMaxRarity;
		
		mSelectedOptionList = new List<long>(mPrevOptionList);

		TSingleton<UIPrefabManager>.Instance.UIClose( gameObject.name );
	}
	
	/// <summary>
	/// It adds only when a row is toggled, fewer than GetMaxSelect keys are held, and the key is
	/// new. With three keys held, a fourth Add returns with no change.
	/// </summary>
	void OnClickAddBtn()
	{
		if( mSelectedToggle == null )
		{
			return;
		}

		int currentCount = mSelectedOptionList.Count;

		int maxSelectableCount = GetMaxSelect();
		
		if( maxSelectableCount <= currentCount )
		{
			return;
		}

		UIContents contents = mSelectedToggle.GetComponent<UIContents>();

		long contentsKeyValue = contents.GetKeyValue();

		bool isExist = mSelectedOptionList.Contains( contentsKeyValue );

		if( isExist == false )
		{
			mSelectedOptionList.Add( contentsKeyValue );
			// Asks UIPrefabManager to refresh the selected-option grid of panel g17_2.
			TSingleton<UIPrefabManager>.Instance.UpdateGrid("g17_2", "g17_2_1_3_6_0_OptionList", 0);
		}
	}
	
	/// <summary>
	/// It removes the toggled row's key only if it is in the selected list; otherwise nothing is
	/// refreshed.
	/// </summary>
	void OnClickDelBtn()
	{
		if( mSelectedToggle == null )
		{
			return;
		}

		UIContents contents = mSelectedToggle.GetComponent<UIContents>();

		long contentsKeyValue = contents.GetKeyValue();

		bool isExist = mSelectedOptionList.Contains( contentsKeyValue );
		
		if( isExist == true )
		{
			mSelectedOptionList.Remove( contentsKeyValue );
			TSingleton<UIPrefabManager>.Instance.UpdateGrid("g17_2", "g17_2_1_3_6_0_OptionList", 0);
		}
	}
	
	
	/// <summary>
	/// Closes without restoring the snapshot, so the current edits stay.
	/// </summary>
	void OnClickSetBtn()
	{
		TSingleton<UIPrefabManager>.Instance.UIClose( gameObject.name );
	}
	
	void OnClickResetBtn()
	{
		// Same values as the field defaults.
		mMinGrade = 1;
		mMaxGrade = 6;
		mMinRarity = 20;
		mMaxRarity = 50;

		mSelectedOptionList.Clear();

		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g17_2", "g17_2_1_3_2_0_OptionList", 0);
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g17_2", "g17_2_1_3_6_0_OptionList", 0);
		
		// The fields changed without popup events, so the popups are synced here.
		UpdatePopupListUI();
	}

	void OnChangeMinGrade( GameObject a_GO )
	{
		UIPopupList popup = a_GO.GetComponent<UIPopupList>();

		string value = popup.value;

		// IndexOf gives -1 for a value not in items, which leaves the grade unchanged. Choosing
		// the third item gives index 2, which stores grade 3.
		long index = popup.items.IndexOf(value);

		if(index >= 0)
		{
			mMinGrade = index = index + 1;
		}
	}
	
	void OnChangeMaxGrade( GameObject a_GO )
	{
		UIPopupList popup = a_GO.GetComponent<UIPopupList>();
		
		string value = popup.value;
		
		long index = popup.items.IndexOf(value);
		
		if(index >= 0)
		{
			mMaxGrade = index = index + 1;
		}
	}
	
	void OnChangeMinRarity( GameObject a_GO )
	{
		UIPopupList popup = a_GO.GetComponent<UIPopupList>();
		
		string value = popup.value;
		// The popup position is turned into a rarity value; positions beyond 3 become IRGI_WHITE.
		int index = popup.items.IndexOf(value);

		if(index >= 0)
		{
			mMinRarity = (long)GetItemRarityByIndex( index );
		}
	}

	void OnChangeMaxRarity( GameObject a_GO )
	{
		UIPopupList popup = a_GO.GetComponent<UIPopupList>();
		
		string value = popup.value;
		int index = popup.items.IndexOf(value);

		if(index >= 0)
		{
			mMaxRarity = (long)GetItemRarityByIndex( index );
		}
	}

	string Onxxx_StaticStringUI (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		return string.Empty;
	}

	/// <summary>
	/// A name is looked up only for positive keys; zero or a negative key yields an empty string.
	/// </summary>
	string Onxxx_g17_2_1_3_2_0_0_1_Label (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		var resultString = string.Empty;

		if( keyValue > 0 )
		{
			resultString = CSVDataParser.Instance.GetKoreanName("ItemPlusProperty", "IPP_KORNAME", keyValue);
		}
		return resultString;
	}

	string Onxxx_g17_2_1_3_6_0_0_1_Label (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		var resultString = string.Empty;

		if( keyValue > 0 )
		{
			resultString = CSVDataParser.Instance.GetKoreanName("ItemPlusProperty", "IPP_KORNAME", keyValue);
		}
		return resultString;
	}

	/// <summary>
	/// Cap on selected options that OnClickAddBtn checks.
	/// </summary>
	int GetMaxSelect()
	{
		return 3;
	}

	/// <summary>
	/// Maps popup positions 0 to 3 onto the four rarities; any other index gives IRGI_WHITE.
	/// </summary>
	ItemRarityGlobalInfo GetItemRarityByIndex( int index )
	{
		switch( index )
		{
		case 0:
			return ItemRarityGlobalInfo.IRGI_WHITE;
		case 1:
			return ItemRarityGlobalInfo.IRGI_BULE;
		case 2:
			return ItemRarityGlobalInfo.IRGI_PURPLE;
		case 3:
			return ItemRarityGlobalInfo.IRGI_YELLOW;
		}

		return ItemRarityGlobalInfo.IRGI_WHITE;
	}

	/// <summary>
	/// Inverse of GetItemRarityByIndex; an unmatched rarity returns 0.
	/// </summary>
	int GetIndexByRarity( long rarity )
	{
		int index = 0;

		switch( rarity )
		{
		case (long)ItemRarityGlobalInfo.IRGI_WHITE:
			index = 0;
			break;

		case (long)ItemRarityGlobalInfo.IRGI_BULE:
			index = 1;
			break;

		case (long)ItemRarityGlobalInfo.IRGI_PURPLE:
			index = 2;
			break;

		case (long)ItemRarityGlobalInfo.IRGI_YELLOW:
			index = 3;
			break;
		}

		return index;
	}
}

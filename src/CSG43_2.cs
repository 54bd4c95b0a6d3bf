/*
 * Fills a reward popup with one of three chance rewards: a caption, a rarity background, an icon,
 * an amount, a name and a row of grade sprites. InitUIManager registers one handler per control
 * name with SpecialControlHandler and binds the background control to OnBackButton. Each reward
 * handler takes a slot index in a_KeyValue, maps it through GetRewardID to a ChanceReward row, and
 * reads that row's type and item columns before choosing a result. a_ResultType marks the returned
 * string as text or an image name, or as None for the grade row, which changes its child sprites
 * directly. SetPosition places the window at one of three fixed spots, keyed by the same 1 to 3
 * index.
 */
using System.Collections.Generic;
using LanvoTra;
using UnityEngine;

public class CSG43_2 : UIManager2
{
	public CSG43_2() { }
	
	protected override void OnDestroy() { Release(); }
	
	#region Init
	
	/// <summary>
	/// Each key is a control name; its handler supplies that control's content from the slot index.
	/// </summary>
	protected override void InitUIManager()	{
		SpecialControlHandler.Add("g43_2_0_1_Label", Onxxx_g43_2_0_1_Label);
		SpecialControlHandler.Add("g43_2_0_2_1_Rarity", Onxxx_g43_2_0_2_1_Rarity);
		SpecialControlHandler.Add("g43_2_0_2_2_Icon", Onxxx_g43_2_0_2_2_Icon);
		SpecialControlHandler.Add("g43_2_0_2_3_Amount", Onxxx_g43_2_0_2_3_Amount);
		SpecialControlHandler.Add("g43_2_0_2_4_Name", Onxxx_g43_2_0_2_4_Name);
		SpecialControlHandler.Add("g43_2_0_2_5_Grade", Onxxx_g43_2_0_2_5_Grade);
		InitButtonHandler();
	}
	
	protected void InitButtonHandler()	{
		EventButtonAdder("g43_2_1_BG", "OnBackButton");
	}
	#endregion
	
	#region Special Control
	
	/// <summary>
	/// The caption is the same for every slot, so a_KeyValue is ignored here.
	/// </summary>
	private string Onxxx_g43_2_0_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string ret = string.Empty;
		ret = CSUtils.GetLocalString("CSG43_2__1"); // 당첨 상품
		return ret;
	}
	
	// g43_2_0_2_1_Rarity
	private string Onxxx_g43_2_0_2_1_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string ret = string.Empty;
		
		// A slot index of zero or less skips the lookup, so the control gets an empty string.
		if( a_KeyValue > 0 )
		{
			long rewardID = GetRewardID( a_KeyValue );
			long type1 = CSVDataParser.Instance.GetCSVIntData( "ChanceReward", "CHANCE_REWARD_TYPE1", rewardID);
			long item1 = CSVDataParser.Instance.GetCSVIntData( "ChanceReward", "CHANCE_REWARD_ITEM1", rewardID);
			
			if( type1 == (long)RewardType.ITEM )
			{
				// Only item rewards get a rarity background; money rewards leave the image name
				// empty.
				ret = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(item1);
			}
		}
		
		return ret;
	}
	
	// g43_2_0_2_2_Icon
	private string Onxxx_g43_2_0_2_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string ret = string.Empty;
		
		if( a_KeyValue > 0 )
		{
			long rewardID = GetRewardID( a_KeyValue );
			long type1 = CSVDataParser.Instance.GetCSVIntData( "ChanceReward", "CHANCE_REWARD_TYPE1", rewardID);
			long item1 = CSVDataParser.Instance.GetCSVIntData( "ChanceReward", "CHANCE_REWARD_ITEM1", rewardID);
			
			if( type1 == (long)RewardType.ITEM )
			{
				long item_type = CSItemBasicInfo.Instance.GetItemType_TID(item1);
				
				// Recipe items use their own icon; every other item type uses a drop icon chosen
				// from its current grade and type.
				if( item_type == (long)ItemType.RECIPE || item_type == (long)ItemType.RECIPE )
				{
					ret = CSItemBasicInfo.Instance.GetItemIconName_TID(item1);
				}
				else
				{
					long item_grade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID( item1 );
					ret = CSItemBasicInfo.Instance.GetDropItemIconName( item_grade, (LanvoTra.ItemType)item_type );
				}
			}
			else if( type1 == (long)RewardType.MONEY )
			{
				// For money rewards, the item column holds a MoneyType value rather than an item
				// ID.
				ret = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString( (LanvoTra.MoneyType)item1 );
			}
		}
		
		return ret;
	}
	
	// g43_2_0_2_3_Amount
	private string Onxxx_g43_2_0_2_3_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName; // 수량 표시
		string ret = string.Empty;
		
		if( a_KeyValue > 0 )
		{
			long rewardID = GetRewardID( a_KeyValue );
			long type1 = CSVDataParser.Instance.GetCSVIntData( "ChanceReward", "CHANCE_REWARD_TYPE1", rewardID);
			long item1 = CSVDataParser.Instance.GetCSVIntData( "ChanceReward", "CHANCE_REWARD_ITEM1", rewardID);
			long num1 = CSVDataParser.Instance.GetCSVIntData( "ChanceReward", "CHANCE_REWARD_NUM1", rewardID);
			
			if( type1 == (long)RewardType.ITEM )
			{
				long item_type = CSItemBasicInfo.Instance.GetItemType_TID(item1);
				
				// Item rewards show an amount only for recipe types with a positive count; other
				// items show no amount.
				if( item_type == (long)ItemType.RECIPE || item_type == (long)ItemType.RECIPE )
				{
					if( num1 > 0 )
					{
						ret = CSUtils.Instance.GetString_Currency( num1 );
					}
				}
			}
			else if( type1 == (long)RewardType.MONEY )
			{
				// Money always shows its count, with no positive check. For example, a count of
				// 500 is passed straight to GetString_Currency.
				ret = CSUtils.Instance.GetString_Currency( num1 );
			}
		}
		
		return ret;
	}
	
	// g43_2_0_2_4_Name
	private string Onxxx_g43_2_0_2_4_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string ret = string.Empty;
		
		if( a_KeyValue > 0 )
		{
			long rewardID = GetRewardID( a_KeyValue );
			long type1 = CSVDataParser.Instance.GetCSVIntData( "ChanceReward", "CHANCE_REWARD_TYPE1", rewardID);
			long item1 = CSVDataParser.Instance.GetCSVIntData( "ChanceReward", "CHANCE_REWARD_ITEM1", rewardID);
			
			if( type1 == (long)RewardType.ITEM )
			{
				// Item names come from the item table and money names from the MoneyType, so any
				// other reward type leaves the name empty.
				ret = CSItemBasicInfo.Instance.GetItemName_TID(item1);
			}
			else if( type1 == (long)RewardType.MONEY )
			{
				ret = TSingleton<CSUIManagerUtils>.Instance.GetMoneyName( (LanvoTra.MoneyType)item1 );
			}
		}
		
		return ret;
	}
	
	// g43_2_0_2_5_Grade
	private string Onxxx_g43_2_0_2_5_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		
		// An inactive grade row is skipped, so its sprites keep their last state.
		if( a_GO.activeInHierarchy == false ) return string.Empty;
		
		// Passing true also collects sprites under inactive children, so hidden cells can be
		// turned back on.
		UISprite[] gradeCell = a_GO.GetComponentsInChildren<UISprite>(true);
		
		if( gradeCell != null )
		{
			// 모두 비활성화
			for( int i=0 ; i<gradeCell.Length ; ++i )
			{
				// Every cell is hidden first, so a lower grade never leaves cells on from a higher
				// one.
				gradeCell[i].gameObject.SetActive(false);
			}
			
			if( a_KeyValue > 0 )
			{
				long rewardID = GetRewardID( a_KeyValue );
				long type1 = CSVDataParser.Instance.GetCSVIntData( "ChanceReward", "CHANCE_REWARD_TYPE1", rewardID);
				long item1 = CSVDataParser.Instance.GetCSVIntData( "ChanceReward", "CHANCE_REWARD_ITEM1", rewardID);
				
				long item_grade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID( item1 );
				long currGrade = 0;
				
				UIGrid grid = a_GO.GetComponent<UIGrid>();
				
				if( grid != null )
				{
					// The first item_grade cells are shown. For example, grade 3 turns on cells 0,
					// 1 and 2. Without a UIGrid on the row, all cells stay hidden.
					for( int i=0 ; i<item_grade ; ++i )
					{
						gradeCell[i].gameObject.SetActive( true );
						
						// currGrade is 0 here, so this test is false for every i ≥ 0, and each
						// shown cell gets DEF_NAME_UI_1308.
						if( currGrade > i )
						{
							TSingleton<CSUtilManager>.Instance.SetUISprite( gradeCell[i].gameObject, CSReadOnly.DEF_NAME_UI_1309 );
						}
						else
						{
							TSingleton<CSUtilManager>.Instance.SetUISprite( gradeCell[i].gameObject, CSReadOnly.DEF_NAME_UI_1308 );
						}
					}
					
					// 정렬하기
					grid.repositionNow = true;
				}
			}
		}
		
		return string.Empty;
	}
	
	#endregion // Special Control
	
	/// <summary>
	/// Maps slot 1, 2 or 3 to its fixed ChanceReward row ID. Any other index returns 0, and that 0
	/// is still used for the CSV lookups.
	/// </summary>
	private long GetRewardID( long index )
	{
		long ret = 0;
		
		if( index == 1 )
		{
			ret = 60001;
		}
		else if( index == 2 )
		{
			ret = 70001;
		}
		else if( index == 3 )
		{
			ret = 80001;
		}
		
		return ret;
	}
	
	/// <summary>
	/// Each slot's window sits at y = -110, with x stepping by 145 from -100 to 190. Any type
	/// outside 1 to 3 puts the window at the origin.
	/// </summary>
	public void SetPosition(long type)
	{
		Transform uiWindow = GetUIGameObject("g43_2_0_Window");
		if( uiWindow == null ) return;
		
		Vector3 windowPos = Vector3.zero;
		
		// 위치 셋팅
		if (type == 1)
		{
			windowPos = new Vector3(-100f, -110f, 0f);
		}
		else if (type == 2)
		{
			windowPos = new Vector3(45f, -110f, 0f);
		}
		else if (type == 3)
		{
			windowPos = new Vector3(190f, -110f, 0f);
		}
		
		// 위치 설정
		uiWindow.localPosition = windowPos;
	}
}

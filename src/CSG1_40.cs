/*
 * Registers per-control callbacks with the base UI manager so that a reward window fills one rank
 * label and six reward slots from the "ChaosReward" CSV table, using the row id each control
 * passes in as its key value. Each slot has four controls (rarity background, icon, star grade and
 * count), and the 24 small wrappers only bind a slot number from 1 to 6 to one of four shared
 * helpers. Those helpers read the CLASS_TYPE_n, DEATIL_TYPE_n and COUNT_n columns of that row, and
 * each returns a string tagged ImageName, StringName or None. The icon helper also binds press and
 * release tooltip events on the icon object. Pressing opens a detail popup chosen by reward class,
 * and releasing closes whichever of the three popups is open.
 */
using UnityEngine;
using System.Collections.Generic;

//------------------------------------------------------------------------//
//
// 클래스 설명 : Chaos개인별상세보기
//------------------------------------------------------------------------//
public class CSG1_40 : UIManager2
{
	//----------------------------------------------------------------------
	//소멸자
	//----------------------------------------------------------------------
	protected override void OnDestroy()
	{
		Release();
	}
	//뒤로가기
	public override void OnBackButton()
	{
		base.OnBackButton();
	}
	//---------------------------------------------------------------------------
	//UIManager2(32,4,8, user..)
	//UI관리자2
	//특별한제어를할건들에대해서
	//제어를담당하는곳은여기서.
	//---------------------------------------------------------------------------
	//컨트롤핸들러초기화..
	//UI매니져초기화(일부특수한경우)
	protected override void InitUIManager()
	{
		//-----------------------------------------------------------------------
		//특별한제어부탁드리는녀석들
		//커스텀핸들러에추가
		//-----------------------------------------------------------------------
		SpecialControlHandler.Add("g1_40_0_Window", Onxxx_g44_3_0_Window);
		// Each key is a control name, and the registered method is the callback the base manager
		// uses for that control; InitButtonHandler runs last and currently adds nothing.
		SpecialControlHandler.Add("g1_40_0_1_Label", Onxxx_g44_3_0_1_Label);
		// g1_40_0_3_0_1_Rarity
		SpecialControlHandler.Add("g1_40_0_3_0_1_Rarity", Onxxx_g44_3_0_3_0_1_Rarity);
		// In these four blocks, the fourth number in a control name is the zero-based slot, and
		// its handler passes that slot plus one as the column suffix, so g1_40_0_3_1_1_Rarity
		// reads CHAOSREWARD_CLASS_TYPE_2 and CHAOSREWARD_DEATIL_TYPE_2.
		SpecialControlHandler.Add("g1_40_0_3_1_1_Rarity", Onxxx_g44_3_0_3_1_1_Rarity);
		SpecialControlHandler.Add("g1_40_0_3_2_1_Rarity", Onxxx_g44_3_0_3_2_1_Rarity);
		SpecialControlHandler.Add("g1_40_0_3_3_1_Rarity", Onxxx_g44_3_0_3_3_1_Rarity);
		SpecialControlHandler.Add("g1_40_0_3_4_1_Rarity", Onxxx_g44_3_0_3_4_1_Rarity);
		SpecialControlHandler.Add("g1_40_0_3_5_1_Rarity", Onxxx_g44_3_0_3_5_1_Rarity);
		// g1_40_0_3_0_2_Icon
		SpecialControlHandler.Add("g1_40_0_3_0_2_Icon", Onxxx_g44_3_0_3_0_2_Icon);
		SpecialControlHandler.Add("g1_40_0_3_1_2_Icon", Onxxx_g44_3_0_3_1_2_Icon);
		SpecialControlHandler.Add("g1_40_0_3_2_2_Icon", Onxxx_g44_3_0_3_2_2_Icon);
		SpecialControlHandler.Add("g1_40_0_3_3_2_Icon", Onxxx_g44_3_0_3_3_2_Icon);
		SpecialControlHandler.Add("g1_40_0_3_4_2_Icon", Onxxx_g44_3_0_3_4_2_Icon);
		SpecialControlHandler.Add("g1_40_0_3_5_2_Icon", Onxxx_g44_3_0_3_5_2_Icon);
		// g1_40_0_3_4_3_Grade
		SpecialControlHandler.Add("g1_40_0_3_0_3_Grade", Onxxx_g44_3_0_3_0_3_Grade);
		SpecialControlHandler.Add("g1_40_0_3_1_3_Grade", Onxxx_g44_3_0_3_1_3_Grade);
		SpecialControlHandler.Add("g1_40_0_3_2_3_Grade", Onxxx_g44_3_0_3_2_3_Grade);
		SpecialControlHandler.Add("g1_40_0_3_3_3_Grade", Onxxx_g44_3_0_3_3_3_Grade);
		SpecialControlHandler.Add("g1_40_0_3_4_3_Grade", Onxxx_g44_3_0_3_4_3_Grade);
		SpecialControlHandler.Add("g1_40_0_3_5_3_Grade", Onxxx_g44_3_0_3_5_3_Grade);
		// g1_40_0_3_4_4_Count
		SpecialControlHandler.Add("g1_40_0_3_0_4_Count", Onxxx_g44_3_0_3_0_4_Count);
		SpecialControlHandler.Add("g1_40_0_3_1_4_Count", Onxxx_g44_3_0_3_1_4_Count);
		SpecialControlHandler.Add("g1_40_0_3_2_4_Count", Onxxx_g44_3_0_3_2_4_Count);
		SpecialControlHandler.Add("g1_40_0_3_3_4_Count", Onxxx_g44_3_0_3_3_4_Count);
		SpecialControlHandler.Add("g1_40_0_3_4_4_Count", Onxxx_g44_3_0_3_4_4_Count);
		SpecialControlHandler.Add("g1_40_0_3_5_4_Count", Onxxx_g44_3_0_3_5_4_Count);
		//-----------------------------------------------------------------------
		//버튼제어
		//버튼에대한동적할당함수는여기서처리됨&이스크립트에선버튼전용제어로만사용.
		//차별화..가했음좋겠다면특별전용제어만듬.
		//-----------------------------------------------------------------------
		InitButtonHandler();
	}
	//---------------------------------------------------------------------------
	//버튼핸들러
	//---------------------------------------------------------------------------
	protected void InitButtonHandler()
	{
		
	}

	/// <summary>
	/// The window root produces no content of its own: it returns null tagged None.
	/// </summary>
	private string Onxxx_g44_3_0_Window( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.None;

		return null;
	}
	/// <summary>
	/// Builds the rank-range text for the row in a_KeyValue. With RANK_FROM 3 and RANK_TO 3, the
	/// single-rank format CSG44_3__1 is filled with 3. With 4 and 10, the two-argument format
	/// CSG44_3__2 is filled with 4 and 10. A key value of 0 or below returns an empty string, still
	/// tagged StringName.
	/// </summary>
	private string Onxxx_g44_3_0_1_Label( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.StringName;

		string l_Str = string.Empty;

		if(a_KeyValue > 0)
		{
			long l_RankFrom = CSVDataParser.Instance.GetCSVIntData("ChaosReward","CHAOSREWARD_RANK_FROM",a_KeyValue);
			long l_RankTo = CSVDataParser.Instance.GetCSVIntData("ChaosReward","CHAOSREWARD_RANK_TO",a_KeyValue);
		
			if(l_RankFrom == l_RankTo)
			{
				l_Str = string.Format(CSUtils.GetLocalString("CSG44_3__1"),l_RankFrom);
			}
			else
			{
				l_Str = string.Format(CSUtils.GetLocalString("CSG44_3__2"),l_RankFrom,l_RankTo);
			}
		}

		return l_Str;
	}

	/// <summary>
	/// Slot 1 rarity. The remaining Rarity, Icon, Grade and Count wrappers differ only in the slot
	/// number, 1 to 6, and in the helper they call, so adding a seventh slot needs a wrapper per
	/// kind plus a matching registration.
	/// </summary>
	private string Onxxx_g44_3_0_3_0_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemRarity( cgo, 1, KeyVar, keyValue, out resultType, par1 );
	}

	private string Onxxx_g44_3_0_3_1_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemRarity( cgo, 2, KeyVar, keyValue, out resultType, par1 );
	}

	private string Onxxx_g44_3_0_3_2_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemRarity( cgo, 3, KeyVar, keyValue, out resultType, par1 );
	}

	private string Onxxx_g44_3_0_3_3_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemRarity( cgo, 4, KeyVar, keyValue, out resultType, par1 );
	}

	private string Onxxx_g44_3_0_3_4_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemRarity( cgo, 5, KeyVar, keyValue, out resultType, par1 );
	}

	private string Onxxx_g44_3_0_3_5_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemRarity( cgo, 6, KeyVar, keyValue, out resultType, par1 );
	}
	
	private string Onxxx_g44_3_0_3_0_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemIcon( cgo, 1, KeyVar, keyValue, out resultType, par1 );
	}

	private string Onxxx_g44_3_0_3_1_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemIcon( cgo, 2, KeyVar, keyValue, out resultType, par1 );
	}

	private string Onxxx_g44_3_0_3_2_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemIcon( cgo, 3, KeyVar, keyValue, out resultType, par1 );
	}

	private string Onxxx_g44_3_0_3_3_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemIcon( cgo, 4, KeyVar, keyValue, out resultType, par1 );
	}

	private string Onxxx_g44_3_0_3_4_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemIcon( cgo, 5, KeyVar, keyValue, out resultType, par1 );
	}

	private string Onxxx_g44_3_0_3_5_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemIcon( cgo, 6, KeyVar, keyValue, out resultType, par1 );
	}

	private string Onxxx_g44_3_0_3_0_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemGrade( cgo, 1, KeyVar, keyValue, out resultType, par1 );
	}

	private string Onxxx_g44_3_0_3_1_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemGrade( cgo, 2, KeyVar, keyValue, out resultType, par1 );
	}

	private string Onxxx_g44_3_0_3_2_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemGrade( cgo, 3, KeyVar, keyValue, out resultType, par1 );
	}
	
	private string Onxxx_g44_3_0_3_3_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemGrade( cgo, 4, KeyVar, keyValue, out resultType, par1 );
	}
	
	private string Onxxx_g44_3_0_3_4_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemGrade( cgo, 5, KeyVar, keyValue, out resultType, par1 );
	}
	
	private string Onxxx_g44_3_0_3_5_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemGrade( cgo, 6, KeyVar, keyValue, out resultType, par1 );
	}

	private string Onxxx_g44_3_0_3_0_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemAmount( cgo, 1, KeyVar, keyValue, out resultType, par1 );
	}

	private string Onxxx_g44_3_0_3_1_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemAmount( cgo, 2, KeyVar, keyValue, out resultType, par1 );
	}

	private string Onxxx_g44_3_0_3_2_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemAmount( cgo, 3, KeyVar, keyValue, out resultType, par1 );
	}

	private string Onxxx_g44_3_0_3_3_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemAmount( cgo, 4, KeyVar, keyValue, out resultType, par1 );
	}

	private string Onxxx_g44_3_0_3_4_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemAmount( cgo, 5, KeyVar, keyValue, out resultType, par1 );
	}

	private string Onxxx_g44_3_0_3_5_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemAmount( cgo, 6, KeyVar, keyValue, out resultType, par1 );
	}

	/// <summary>
	/// Only item rewards (class type 2) get an image name here, which is the grade background for
	/// the detail-type id. Other class types, and key values of 0 or below, return an empty image
	/// name.
	/// </summary>
	private string Onxxx_ReturnItemRarity(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.ImageName;

		string l_Str = string.Empty;

		if(keyValue > 0)
		{
			// Column names are built by appending the slot number, so slot 4 reads
			// CHAOSREWARD_CLASS_TYPE_4 and CHAOSREWARD_DEATIL_TYPE_4, and these must match the
			// table headers exactly.
			long l_ClassType = CSVDataParser.Instance.GetCSVIntData("ChaosReward","CHAOSREWARD_CLASS_TYPE_"+index,keyValue);
			long l_ReardDetailType = CSVDataParser.Instance.GetCSVIntData("ChaosReward","CHAOSREWARD_DEATIL_TYPE_"+index,keyValue);

			if(l_ClassType == 2)
			{
				l_Str = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(l_ReardDetailType);
			}
		}

		return l_Str;
	}

	/// <summary>
	/// Chooses the icon source by class type. Type 2 is looked up in the item table, type 1 in
	/// CSCMDBasicInfo, and type 3 treats the detail type as a MoneyType. Any other class type
	/// leaves the name empty.
	/// </summary>
	private string Onxxx_ReturnItemIcon(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.ImageName;
		string l_Str = string.Empty;

		if(keyValue > 0)
		{
			long l_ClassType = CSVDataParser.Instance.GetCSVIntData("ChaosReward","CHAOSREWARD_CLASS_TYPE_"+index,keyValue);
			long l_ReardDetailType = CSVDataParser.Instance.GetCSVIntData("ChaosReward","CHAOSREWARD_DEATIL_TYPE_"+index,keyValue);
			
			if(l_ClassType == 2)
			{
				l_Str = CSItemBasicInfo.Instance.GetItemIconName_TID(l_ReardDetailType);
			}
			else if(l_ClassType == 1)
			{
				l_Str = CSCMDBasicInfo.Instance.GetCMDIconName_TID(l_ReardDetailType);
			}
			else if(l_ClassType == 3)
			{
				l_Str = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((LanvoTra.MoneyType)l_ReardDetailType);
			}

			// Existing tooltip events on this object are cleared before the press and release pair
			// is added again, so that repeated refreshes rebind the events and do not append more.
			// This happens for every key value above 0, even when the class type matched no icon
			// branch. The slot index is passed along so the press handler knows which columns to
			// read.
			TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
			// The handlers are referenced by name string, so renaming OnPressSelectUI or
			// OnReleaseSelectUI means changing these strings too.
			TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
			TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
		}
		
		return l_Str;
	}

	/// <summary>
	/// Draws stars directly on a_GO and returns an empty string tagged None. Item rewards use the
	/// item's current grade, and type 1 uses CSCMDBasicInfo's grade. Any other class type draws
	/// with grade 0. The upgrade grade is always 0. For a key value of 0 or below, the star grid is
	/// left untouched.
	/// </summary>
	private string Onxxx_ReturnItemGrade(GameObject a_GO, long index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		
		if(a_KeyValue > 0)
		{
			long l_DesignGrade = 0;
			long l_UpgradeGrade = 0;
			long l_ClassType = CSVDataParser.Instance.GetCSVIntData("ChaosReward","CHAOSREWARD_CLASS_TYPE_"+index,a_KeyValue);
			long l_ReardDetailType = CSVDataParser.Instance.GetCSVIntData("ChaosReward","CHAOSREWARD_DEATIL_TYPE_"+index,a_KeyValue);
			
			if(l_ClassType == 2)
			{
				l_DesignGrade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(l_ReardDetailType);
			}
			else if(l_ClassType == 1)
			{
				l_DesignGrade = CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(l_ReardDetailType);
			}
			
			// UpdateStarGrid receives the design grade and an upgrade grade of 0, with empty
			// strings for its last two arguments.
			TSingleton<CSUIManagerUtils>.Instance.UpdateStarGrid(a_GO, l_DesignGrade, l_UpgradeGrade, string.Empty, string.Empty);
		}
		
		return string.Empty;
		
	}

	/// <summary>
	/// Formats the CHAOSREWARD_COUNT_n value with GetString_Currency for class types 1, 2 and 3,
	/// whose branches are identical. Any other class type, or a key value of 0 or below, returns an
	/// empty string.
	/// </summary>
	private string Onxxx_ReturnItemAmount(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;

		string l_Str = string.Empty;

		if(keyValue > 0)
		{
			long l_ClassType = CSVDataParser.Instance.GetCSVIntData("ChaosReward","CHAOSREWARD_CLASS_TYPE_"+index,keyValue);
			long l_ReardDetailType = CSVDataParser.Instance.GetCSVIntData("ChaosReward","CHAOSREWARD_DEATIL_TYPE_"+index,keyValue);
			long l_Amount = CSVDataParser.Instance.GetCSVIntData("ChaosReward","CHAOSREWARD_COUNT_"+index,keyValue);

			if(l_ClassType == 2)
			{
				l_Str = CSUtils.Instance.GetString_Currency(l_Amount);
			}
			else if(l_ClassType == 1)
			{
				l_Str = CSUtils.Instance.GetString_Currency(l_Amount);
			}
			else if(l_ClassType == 3)
			{
				l_Str = CSUtils.Instance.GetString_Currency(l_Amount);
			}
		}

		return l_Str;
	}

	/// <summary>
	/// Runs when an icon bound in Onxxx_ReturnItemIcon is pressed. It reads the row id back from
	/// the UIContents component on that object, so the object must carry one, and it reads the
	/// columns for the slot given in index.
	/// </summary>
	public void OnPressSelectUI(GameObject a_GO, long index)
	{
		UIContents l_Contents = a_GO.GetComponent<UIContents>();
		long l_KeyValue =  l_Contents.GetKeyValue();

		if(l_KeyValue > 0)
		{
			long l_ClassType = CSVDataParser.Instance.GetCSVIntData("ChaosReward","CHAOSREWARD_CLASS_TYPE_"+index,l_KeyValue);
			long l_ReardDetailType = CSVDataParser.Instance.GetCSVIntData("ChaosReward","CHAOSREWARD_DEATIL_TYPE_"+index,l_KeyValue);
			
			// Only detail types greater than CSReadOnly.DEF_INIT_VALUE open anything, so an empty
			// slot does nothing on press.
			if(l_ReardDetailType > CSReadOnly.DEF_INIT_VALUE)
			{
				// The class type is cast to the reward-type enum, and a value that matches none of
				// the three cases opens nothing.
				switch((CSEnum.SPECIAL_MISSION.REWARD_TYPE)l_ClassType) 
				{
				case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
					// The detail type is passed as the popup's value, and s4_4 is the popup that
					// OnReleaseSelectUI closes first.
					TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4",0,l_ReardDetailType,false);
					break;
				case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
					// Item rewards branch again on the item's own type. EQUIP and every unlisted
					// type open the s4_6 detail popup for the item id, while CHECKITEM opens the
					// s4_1 text popup with a fixed localized description.
					long l_ItemType = CSItemBasicInfo.Instance.GetItemType_TID(l_ReardDetailType);
					switch((LanvoTra.ItemType)l_ItemType) 
					{
					case LanvoTra.ItemType.EQUIP:
						TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6",0,l_ReardDetailType,false);
						break;
					case LanvoTra.ItemType.CHECKITEM:
						string l_Desc = CSUtils.GetLocalString("CSG10_5__39");
						// UIOpen's result is cast to CSS4_1 and checked for null before the text
						// is set.
						CSS4_1 ct = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1",true,false);
						if(ct != null)
						{
							ct.SetText(l_Desc);
						}
						break;
					default:
						//확정으로 변경됨
						TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6",0,l_ReardDetailType,false);
						break;
					};
					break;
				case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
					// Resource rewards show s4_1 with the description for the MoneyType given by
					// the detail type.
					CSS4_1 ct2 = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1",true,false);
					if(ct2 != null)
					{
						ct2.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc((LanvoTra.MoneyType)l_ReardDetailType));
					}
					break;
				};

			}
		}

	}

	/// <summary>
	/// Closes whichever of s4_4, s4_6 and s4_1 is open, without regard to slot or reward type. Each
	/// popup is checked with IsUIManger before UIClose, so closed popups are skipped.
	/// </summary>
	private void OnReleaseSelectUI(GameObject a_GO, long a_Index)
	{
		if(TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_4"))
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_4");
		}

		if(TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6"))
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
		}
		if(TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_1"))
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_1");
		}
		
	}

}

/*
 * Drives a detail panel for a single jewel item and the actions on it, identified by a numeric
 * item UID. InitUIManager maps control names to display callbacks; each callback receives the
 * control's GameObject and a key value, treats any key of 0 or less as "no item", sets resultType
 * and returns either text, an image name, or an ignored string after setting the button state
 * itself. OnMsg2 stores the incoming key as m_ItemUID, and every click handler reads only that
 * field, so the panel must receive OnMsg2 before its action buttons act on an item. Click handlers
 * check enchant, rarity and grade limits through CSItemBasicInfo and either show a MsgSystem2
 * message or hand the UID to another panel (g4_13 for jewel lists, g4_1 for item selection).
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class CSG4_14 : UIManager2
{
	// 보석아이템 UID
	long m_ItemUID = 0;
	
	
	public CSG4_14()
	{
	}

	protected override void OnDestroy()
	{
		Release();
	}


	/// <summary>
	/// Registers display callbacks and then click handlers; the base initialisation runs first and
	/// these registrations are added after it.
	/// </summary>
	protected override void InitUIManager()
	{
		base.InitUIManager();


		// Header row: item name with enchant suffix, share button state, and the equipping
		// champion's name.
		SpecialControlHandler.Add( "g4_14_0_1_0_Name", Onxxx_g4_14_0_1_0_Name );
		SpecialControlHandler.Add( "g4_14_0_1_1_LinkBtn", Onxxx_g4_14_0_1_1_LinkBtn );
		SpecialControlHandler.Add( "g4_14_0_1_2_EquipName", Onxxx_g4_14_0_1_2_EquipName );

		// Icon cell: rarity background image, item icon and the "+N" enchant text.
		SpecialControlHandler.Add( "g4_14_0_2_1_1_Rarity", Onxxx_g4_14_0_2_1_1_Rarity );
		SpecialControlHandler.Add( "g4_14_0_2_1_2_Icon", Onxxx_g4_14_0_2_1_2_Icon );
		// The key string, not the method's name, is what binds a control to its callback, so this
		// control uses the handler defined below under its own name.
		SpecialControlHandler.Add( "g4_14_0_2_1_3_Enchant", Onxxx_g4_2_1_2_1_3_Enchant );

		// Stat rows, each a label/value pair: item type, rarity attribute, and the base ability
		// name and value.
		SpecialControlHandler.Add( "g4_14_0_2_2_0_Name", Onxxx_g4_14_0_2_2_0_Name );
		SpecialControlHandler.Add( "g4_14_0_2_2_1_Value", Onxxx_g4_14_0_2_2_1_Value );
		SpecialControlHandler.Add( "g4_14_0_2_3_0_Name", Onxxx_g4_14_0_2_3_0_Name );
		SpecialControlHandler.Add( "g4_14_0_2_3_1_Value", Onxxx_g4_14_0_2_3_1_Value );
		SpecialControlHandler.Add( "g4_14_0_2_4_0_0_Name", Onxxx_g4_14_0_2_4_0_0_Name );
		SpecialControlHandler.Add( "g4_14_0_2_4_0_1_Value", Onxxx_g4_14_0_2_4_0_1_Value );

		// Description is the one text callback that still returns text when there is no item; it
		// falls back to a localized string.
		SpecialControlHandler.Add( "g4_14_0_2_5_0_Desc", Onxxx_g4_14_0_2_5_Desc );

		// These callbacks return nothing to display; they set the look and interactable flag of
		// the three action buttons.
		SpecialControlHandler.Add( "g4_14_0_3_0_ReinforceBtn", Onxxx_g4_14_0_3_0_ReinforceBtn );
		SpecialControlHandler.Add( "g4_14_0_3_1_EnchantBtn", Onxxx_g4_14_0_3_1_EnchantBtn );
		SpecialControlHandler.Add( "g4_14_0_3_2_TransformBtn", Onxxx_g4_14_0_3_2_TransformBtn );

		// Button captions are fixed localized strings and do not depend on the key value.
		SpecialControlHandler.Add( "g4_14_0_3_0_0_Name", Onxxx_g4_14_0_3_0_0_Name );
		SpecialControlHandler.Add( "g4_14_0_3_1_0_Name", Onxxx_g4_14_0_3_1_0_Name );
		SpecialControlHandler.Add( "g4_14_0_3_2_0_Name", Onxxx_g4_14_0_3_2_0_Name );
		

		InitButtonHandler();
	}




	/// <summary>
	/// Click handlers are given as method-name strings, so each string must match an OnClick_
	/// method in this class exactly.
	/// </summary>
	protected void InitButtonHandler()
	{
		// 버튼 이벤트 연결
		EventButtonAdder( "g4_14_0_1_1_LinkBtn", "OnClick_g4_2_1_1_2_LinkBtn" );
		
		EventButtonAdder( "g4_14_0_3_0_ReinforceBtn", "OnClick_g4_2_1_3_1_ReinforceBtn" );
		EventButtonAdder( "g4_14_0_3_1_EnchantBtn", "OnClick_g4_2_1_3_3_EnchantBtn" );

		EventButtonAdder( "g4_14_0_3_2_TransformBtn", "OnClick_g4_14_0_3_2_TransformBtn" );
	}


	/// <summary>
	/// The incoming VarKeyValue becomes the current item UID. Every click handler reads this field.
	/// It is stored before base.OnMsg2 runs, so anything that base call refreshes already sees the
	/// new item.
	/// </summary>
	public override void OnMsg2( string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar )
	{
		m_ItemUID = VarKeyValue;

		// Takes this panel off the prefab manager's UI stack, looked up by this object's name.
		TSingleton<UIPrefabManager>.Instance.RemoveUIStack ( this.name );

		base.OnMsg2( uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar );
	}




	/// <summary>
	/// 장비보석 상세정보 -> 공유하기
	/// </summary>
	void OnClick_g4_2_1_1_2_LinkBtn()
	{
		// UID를 보내면 UID로 찾아서 보여줌.
		if( m_ItemUID > 0 )
		{
			// m_ItemUID starts at 0 and stays 0 until OnMsg2 supplies an item, so a share request
			// is only sent for a positive UID.
			CSChatManager.Instance.Request_ChatLink_Item( m_ItemUID );
		}
	}




	/// <summary>
	/// 강화
	/// </summary>
	void OnClick_g4_2_1_3_1_ReinforceBtn()
	{
		// Reinforcing is allowed only below the jewel's own maximum enchant level. For example,
		// current 4 and max 5 opens the g4_13 list in REINFORCE mode, while current 5 and max 5
		// shows TEXTBOX_ITEM_NO_IMPROVE.
		long curEnchant = CSItemBasicInfo.Instance.GetItemCurEnchantLV( m_ItemUID );

		// 보석 최대 강화 수치를 가져옴
		long jewelMaxEnchant = CSItemBasicInfo.Instance.GetJewelMaxEnchantLV( m_ItemUID );


		// Using >= also treats a level above the maximum as maxed.
		if( curEnchant >= jewelMaxEnchant ) // 보석 강화 최대치
		{
			MsgSystem2.Instance.OnMessage( "TEXTBOX_ITEM_NO_IMPROVE" );
			
		}
		else
		{
			// 리스트를 생성하기위한 파라미터를 가지고 생성 요청을한다.
			UIManager2 g4_13 = TSingleton<UIPrefabManager>.Instance.GetUIManager( "g4_13" ) as UIManager2;
			// If no manager is registered under "g4_13" the click does nothing; the cast below
			// assumes that manager is a CSG4_13.
			if( g4_13 != null )
			{
				( g4_13 as CSG4_13 ).UpdateUI( CSEnum.INVENTORY.JEWEL_LIST_TYPE.REINFORCE, m_ItemUID );
			}
		}
	}




	/// <summary>
	/// 보석 -> 인챈트 보석강화
	/// </summary>
	void OnClick_g4_2_1_3_3_EnchantBtn()
	{
		// Enchanting has two gates in order. Rarity must be below the global rarity maximum,
		// otherwise TEXTBOX_ITEM_NO_SMT_MAX is shown. The jewel must also already be at its
		// maximum enchant level, which is the opposite of the reinforce gate. Example: rarity
		// below max with enchant 3 of 5 gives TEXTBOX_JEWEL_NO_SMT, and enchant 5 of 5 opens g4_13
		// in ENCHANT mode.
		long rareFrom = CSItemBasicInfo.Instance.GetItemRarity( m_ItemUID );
		long rareTo = CSItemBasicInfo.Instance.GetItemRarityMax();
		if( rareFrom < rareTo )
		{
			long curEnchant = CSItemBasicInfo.Instance.GetItemCurEnchantLV( m_ItemUID );
			
			// 보석 최대 강화 수치를 가져옴
			long jewelMaxEnchant = CSItemBasicInfo.Instance.GetJewelMaxEnchantLV( m_ItemUID );
			
			// 보석 강화 만렙이 아니면
			if( curEnchant < jewelMaxEnchant )
			{
				// Reached when rarity can still rise but the jewel is not yet fully reinforced.
				MsgSystem2.Instance.OnMessage( "TEXTBOX_JEWEL_NO_SMT" );
			}
			else
			{
				// 리스트를 생성하기위한 파라미터를 가지고 생성 요청을한다.
				UIManager2 g4_13 = TSingleton<UIPrefabManager>.Instance.GetUIManager( "g4_13" ) as UIManager2;
				if( g4_13 != null )
				{
					( g4_13 as CSG4_13 ).UpdateUI( CSEnum.INVENTORY.JEWEL_LIST_TYPE.ENCHANT, m_ItemUID );
				}
			}
		}
		else
		{
			// Reached when rarity is already at or above GetItemRarityMax, whatever the enchant
			// level.
			MsgSystem2.Instance.OnMessage( "TEXTBOX_ITEM_NO_SMT_MAX" );
		}
	}


	/// <summary>
	/// 영혼석 변환
	/// </summary>
	void OnClick_g4_14_0_3_2_TransformBtn()
	{
		// 리스트를 생성하기위한 파라미터를 가지고 생성 요청을한다.
		UIManager2 g4_13 = TSingleton<UIPrefabManager>.Instance.GetUIManager( "g4_13" ) as UIManager2;
		// No limits are checked here; the only gate is that a "g4_13" manager exists, and the
		// matching button callback enables the button for any positive key.
		if( g4_13 != null )
		{
			( g4_13 as CSG4_13 ).UpdateUI( CSEnum.INVENTORY.JEWEL_LIST_TYPE.TRANSFORM, m_ItemUID );
		}
	}














	/// <summary>
	/// Promotion passes three checks in order. Enchant must be at or above the item-wide maximum
	/// from GetItemMaxEnchantLV, which takes no UID, unlike the jewel-specific limit. Grade must be
	/// below GetItemMaxGrade. Rarity must be below 60. Passing all three opens g4_1's item
	/// selection in PROMOTION mode; each failure shows its own SYS_ message.
	/// </summary>
	void OnClick_g4_2_1_3_2_PromotionBtn()
	{
		long curEnchant = CSItemBasicInfo.Instance.GetItemCurEnchantLV( m_ItemUID );
		
		// 최대강화 된것만 승급 가능하다.
		if( curEnchant >= CSItemBasicInfo.Instance.GetItemMaxEnchantLV() )
		{
			// Grade is only read once the enchant gate has passed.
			long curGrade = CSItemBasicInfo.Instance.GetItemCurrGrade( m_ItemUID );

			if( curGrade >= CSItemBasicInfo.Instance.GetItemMaxGrade() )
			{
				MsgSystem2.Instance.OnMessage( "SYS_ITEM_NO_MORE_UPGRADE" );
			}
			else
			{
				long itemRarity = CSItemBasicInfo.Instance.GetItemRarity( m_ItemUID );
				
				// A rarity of 60 or more is refused with SYS_ITEM_NO_UPGRADE_MYTHIC.
				if( itemRarity < 60 )
				{
					// 윈도우에서 승급에 관련된 선택 UI를 요청하셈
					UIManager2 g4_1 = TSingleton<UIPrefabManager>.Instance.GetUIManager( "g4_1" ) as UIManager2;
					if( g4_1 != null )
					{
						// The IsStorageItemChampion result for this UID is passed to g4_1 along
						// with the window type.
						bool isEquipCMD = CSPlayer.Instance.myPlayerInfoManager.GetMyNation( ).IsStorageItemChampion( m_ItemUID );
						( g4_1 as CSG4_1 ).OnSelectItemUI( CSEnum.INVENTORY.WINDOW_TYPE.PROMOTION, m_ItemUID, isEquipCMD );
					}
				}
				else
				{
					MsgSystem2.Instance.OnMessage( "SYS_ITEM_NO_UPGRADE_MYTHIC" );
				}
			}
		}
		else
		{
			MsgSystem2.Instance.OnMessage( "SYS_ITEM_NO_UPGRADE" );
		}
	}
	
	
	
	
	
	/// <summary>
	/// Remodelling needs rarity at or above GetItemRarityOptionable. For example, rarity equal to
	/// that threshold passes and opens g4_1 in REMODEL mode, and anything lower shows
	/// SYS_ITEM_NO_REMODEL.
	/// </summary>
	void OnClick_g4_2_1_3_4_RemodelBtn()
	{
		long itemRarity = CSItemBasicInfo.Instance.GetItemRarity( m_ItemUID );
		
		if( itemRarity >= CSItemBasicInfo.Instance.GetItemRarityOptionable() )
		{
			// 윈도우에서 개조에 관련된 선택 UI를 요청하셈
			UIManager2 g4_1 = TSingleton<UIPrefabManager>.Instance.GetUIManager( "g4_1" ) as UIManager2;
			if( g4_1 != null )
			{
				bool isEquipCMD = CSPlayer.Instance.myPlayerInfoManager.GetMyNation( ).IsStorageItemChampion( m_ItemUID );
				( g4_1 as CSG4_1 ).OnSelectItemUI( CSEnum.INVENTORY.WINDOW_TYPE.REMODEL, m_ItemUID, isEquipCMD );
			}
		}
		else
		{
			MsgSystem2.Instance.OnMessage( "SYS_ITEM_NO_REMODEL" );
		}
	}





	//=================================================================================================

	/// <summary>
	/// 아이템 이름
	/// </summary>
	string Onxxx_g4_14_0_1_0_Name( GameObject cgo, 
	                               long KeyVar, 
	                               long keyValue, 
	                               out ScriptNameType resultType,
	                               List<long> xxxPar )
	{
		// StringName tells the caller to show the returned string as text; with a key of 0 or less
		// the result is an empty string.
		resultType = ScriptNameType.StringName;
		
		string itemName = string.Empty;
		
		if( 0 < keyValue )
		{
			itemName = CSItemBasicInfo.Instance.GetItemName( keyValue );

			long itemLevel = CSItemBasicInfo.Instance.GetItemCurEnchantLV( keyValue );
            if (itemLevel > 0)
            {
                // For example, name "Ruby" with enchant 3 becomes "Ruby +3"; enchant 0 leaves the
                // name bare.
                itemName = itemName + " +" + itemLevel.ToString();
            }			
			
		}
		
		return itemName;
	}


	/// <summary>
	/// 공유버튼 활성/비활성
	/// </summary>
	string Onxxx_g4_14_0_1_1_LinkBtn( GameObject cgo, 
	                                  long KeyVar, 
	                                  long keyValue, 
	                                  out ScriptNameType resultType,
	                                  List<long> xxxPar )
	{
		// None means the returned string is ignored and this callback sets the button directly.
		resultType = ScriptNameType.None;
		
		if( 0 < keyValue )
		{
			// A positive key uses state 1.0f with true; no item uses 0.0f with false.
			TSingleton<CSUtilManager>.Instance.SetButtonState( cgo, 1.0f, true );
		}
		else
		{
			TSingleton<CSUtilManager>.Instance.SetButtonState( cgo, 0.0f, false );
		}
		
		return string.Empty;
	}


	/// <summary>
	/// 장착 중인 챔피온 아이템
	/// </summary>
	string Onxxx_g4_14_0_1_2_EquipName( GameObject cgo, 
	                                    long KeyVar, 
	                                    long keyValue, 
	                                    out ScriptNameType resultType,
	                                    List<long> xxxPar )
	{
		// Returns text only when IsStorageItemChampion is true for the key; otherwise the label is
		// empty.
		resultType = ScriptNameType.StringName;
		
		string itemName = string.Empty;
		
		if( 0 < keyValue )
		{
			// 선택된 무기가 챔피온에 장착중인지 확인한다.
			if( CSPlayer.Instance.myPlayerInfoManager.GetMyNation( ).IsStorageItemChampion( keyValue ) == true )
			{
				// 챔피온에 장착 중인 아이템을 가져온다.
				long itemID = CSPlayer.Instance.myPlayerInfoManager.GetMyNation( ).GetEquipItemIDToChampion( keyValue );
                
				// The champion's ID from GetEquipItemIDToChampion is turned into a name by
				// CSCMDBasicInfo, and a localized suffix is appended.
				itemName = CSCMDBasicInfo.Instance.GetCMDName( itemID ) + CSUtils.GetLocalString("CSG4_2__1");
			}
		}
		
		return itemName;
	}






	/// <summary>
	/// 아이템 등급
	/// </summary>
	string Onxxx_g4_14_0_2_1_1_Rarity( GameObject cgo, 
	                                   long KeyVar, 
	                                   long keyValue, 
	                                   out ScriptNameType resultType,
	                                   List<long> xxxPar )
	{
		// ImageName tells the caller to treat the returned string as an image name.
		resultType = ScriptNameType.ImageName;
		
		// 아이템 등급 배경 이미지
		string itemRarityImgName = string.Empty;
		
		if( 0 < keyValue )
		{
			
			// 해당 아이템 고유번호의 등급을 확인한다.
			long rarity = CSItemBasicInfo.Instance.GetItemRarity( keyValue );
			// The item's rarity value is mapped to a background image name.
			itemRarityImgName = CSItemBasicInfo.Instance.GetRarityBGString( rarity );
		}
		
		return itemRarityImgName;
	}
	
	
	/// <summary>
	/// 아이콘 이미지
	/// </summary>
	string Onxxx_g4_14_0_2_1_2_Icon( GameObject cgo, 
	                                 long KeyVar, 
	                                 long keyValue, 
	                                 out ScriptNameType resultType,
	                                 List<long> xxxPar )
	{
		resultType = ScriptNameType.ImageName;
		
		// 아이콘 이미지
		string itemIconImgName = string.Empty;
		
		if( 0 < keyValue )
		{
			// The icon name is looked up directly from the item UID.
			itemIconImgName = CSItemBasicInfo.Instance.GetItemIconName( keyValue );
		}
		
		return itemIconImgName;
	}
	
	
	/// <summary>
	/// 아이템 인챈트 수치
	/// </summary>
	string Onxxx_g4_2_1_2_1_3_Enchant( GameObject cgo, 
	                                   long KeyVar, 
	                                   long keyValue, 
	                                   out ScriptNameType resultType,
	                                   List<long> xxxPar )
	{
		resultType = ScriptNameType.StringName;
		
		// 아이템 인챈트 스트링
		string itemEnchantStr = string.Empty;
		
		if( 0 < keyValue )
		{
			// This shows the same level as the "+N" suffix on the name, but here as a separate
			// label.
			long itemLevel = CSItemBasicInfo.Instance.GetItemCurEnchantLV( keyValue );
			
			// 레벨이 있으면
			if( 0 < itemLevel )
			{
				// Example: level 7 gives "+7"; level 0 leaves the label empty.
				itemEnchantStr = "+" + itemLevel.ToString();
			}
		}
		
		return itemEnchantStr;
	}










	/// <summary>
	/// 아이템 종류
	/// </summary>
	string Onxxx_g4_14_0_2_2_0_Name( GameObject cgo, 
	                                 long KeyVar, 
	                                 long keyValue, 
	                                 out ScriptNameType resultType,
	                                 List<long> xxxPar )
	{
		resultType = ScriptNameType.StringName;
		
		string itemName = string.Empty;
		
		if( 0 < keyValue )
		{
			// The label is fixed text, but it is shown only when an item is present, so an empty
			// panel has no stray captions.
			itemName = CSUtils.GetLocalString("CSG4_2__2");
		}
		
		return itemName;
	}
	
	/// <summary>
	/// 아이템 종류
	/// </summary>
	string Onxxx_g4_14_0_2_2_1_Value( GameObject cgo, 
	                                  long KeyVar, 
	                                  long keyValue, 
	                                  out ScriptNameType resultType,
	                                  List<long> xxxPar )
	{
		resultType = ScriptNameType.StringName;
		
		StringBuilder itemValue = new StringBuilder();
		
		if( 0 < keyValue )
		{
			// 아이템 고유번호로 아이템 테이블 아이디를 찾아온다.
			long itemID = CSItemBasicInfo.Instance.GetItemTID( keyValue );
			long itemRarity = CSItemBasicInfo.Instance.GetItemRarity( keyValue );

			// The text is built in three parts: a colour prefix chosen by rarity, the ITEM_STRTYPE
			// column of the Item table for the item's table ID, and "[-]" to end that colour.
			itemValue.Append ( CSItemBasicInfo.Instance.GetItemRarityColorHEX( itemRarity ) );
			itemValue.Append ( CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRTYPE", itemID) );
			itemValue.Append("[-]");
		}
		
		return itemValue.ToString();
	}
	
	/// <summary>
	/// 아이템 속성
	/// </summary>
	string Onxxx_g4_14_0_2_3_0_Name( GameObject cgo, 
	                                  long KeyVar, 
	                                  long keyValue, 
	                                  out ScriptNameType resultType,
	                                  List<long> xxxPar )
	{
		resultType = ScriptNameType.StringName;
		
		string itemName = string.Empty;
		
		
		if( 0 < keyValue )
		{
			itemName = CSUtils.GetLocalString("CSG4_2__3");
		}
		
		return itemName;
	}
	
	/// <summary>
	/// 아이템 속성
	/// </summary>
	string Onxxx_g4_14_0_2_3_1_Value( GameObject cgo, 
	                                   long KeyVar, 
	                                   long keyValue, 
	                                   out ScriptNameType resultType,
	                                   List<long> xxxPar )
	{
		resultType = ScriptNameType.StringName;
		
		StringBuilder itemValue = new StringBuilder();
		
		
		if( 0 < keyValue )
		{
			// 아이템 고유번호로 아이템 테이블 아이디를 찾아온다.
			long itemID = CSItemBasicInfo.Instance.GetItemTID( keyValue );
			long itemRarity = CSItemBasicInfo.Instance.GetItemRarity( keyValue );
			
			itemValue.Append( CSItemBasicInfo.Instance.GetItemRarityColorHEX( itemRarity ) );

			// Same colour wrapping as the type value, but it reads the ITEM_STR_RARITY column.
			itemValue.Append ( CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STR_RARITY", itemID) );
			itemValue.Append("[-]");
		}
		
		return itemValue.ToString();
	}




	/// <summary>
	/// 속성
	/// </summary>
	string Onxxx_g4_14_0_2_4_0_0_Name( GameObject cgo, 
	                              long KeyVar, 
	                              long keyValue, 
	                              out ScriptNameType resultType,
	                              List<long> xxxPar )
	{
		resultType = ScriptNameType.StringName;
		
		string itemName = string.Empty;
		
		if( 0 < keyValue )
		{
			string abilityName;
			string abilityValue;

			// 기본속성 이름
			CSItemBasicInfo.Instance.GetItemBaseAbilityName( keyValue, out abilityName, out abilityValue );

			itemName = abilityName;
		}
		
		return itemName;
	}

	/// <summary>
	/// 속성
	/// </summary>
	string Onxxx_g4_14_0_2_4_0_1_Value( GameObject cgo, 
	                             long KeyVar, 
	                             long keyValue, 
	                             out ScriptNameType resultType,
	                             List<long> xxxPar )
	{
		resultType = ScriptNameType.StringName;
		
		string itemValue = string.Empty;
		
		if( 0 < keyValue )
		{
			string abilityName;
			string abilityValue;

			// The current enchant level is read first so the ability value is computed for that
			// level.
			long curEnchant = CSItemBasicInfo.Instance.GetItemCurEnchantLV( keyValue );

			// The returned text is the abilityName out-parameter filled by this call.
			CSItemBasicInfo.Instance.GetItemBaseAbilityValue( keyValue, curEnchant, out abilityName, out abilityValue );

			itemValue = abilityName;
		}
		
		return itemValue;
	}




	/// <summary>
	/// 아이템 설명
	/// </summary>
	string Onxxx_g4_14_0_2_5_Desc( GameObject cgo, 
	                                   long KeyVar, 
	                                   long keyValue, 
	                                   out ScriptNameType resultType,
	                                   List<long> xxxPar )
	{
		resultType = ScriptNameType.StringName;
		
		string itemDesc = string.Empty;
		
		if( 0 < keyValue )
		{
			// With no item, localized placeholder text is shown instead of an empty label.
			itemDesc = CSItemBasicInfo.Instance.GetItemDesc( keyValue );
		}
		else
		{
			itemDesc = CSUtils.GetLocalString("CSG4_2__4");
		}
		
		return itemDesc;
	}







	/// <summary>
	/// 강화하기
	/// </summary>
	string Onxxx_g4_14_0_3_0_ReinforceBtn( GameObject cgo, 
	                                   long KeyVar, 
	                                   long keyValue, 
	                                   out ScriptNameType resultType,
	                                   List<long> xxxPar ) 
	{
		// ScriptNameType.None이면 이건 BUTTON의 활성/비활성을 처리한다.
		// ScriptNameType.None == resultType 인 경우는 리턴 값을 무시한다.
		resultType = ScriptNameType.None;
		
		// 버튼상태 활성
		string btnActiveStr = "Inventory_1010";
		
		// 버튼상태 비활성
		string btnDisableStr = "Inventory_1022";
		
		// There are three outcomes. A reinforceable item gets the active look; a non-reinforceable
		// item gets the disabled look but stays interactable, so its click still reaches the
		// max-level message; no item gets the disabled look and is not interactable.
		if( 0 < keyValue )
		{
			// 카테고리에 의한 장비구분 : 이 부분을 수정하지 말자!!!
			if( CSItemBasicInfo.Instance.IsItemReinforce( keyValue ) )
				TSingleton<CSUtilManager>.Instance.SetButtonState( cgo, btnActiveStr, true );
			else
				TSingleton<CSUtilManager>.Instance.SetButtonState( cgo, btnDisableStr, true );
		}
		else
		{
			TSingleton<CSUtilManager>.Instance.SetButtonState( cgo, btnDisableStr, false );
		}
		
		return string.Empty;
	}
	
	
	/// <summary>
	/// 인챈트하기
	/// </summary>
	string Onxxx_g4_14_0_3_1_EnchantBtn( GameObject cgo, 
	                                   long KeyVar, 
	                                   long keyValue, 
	                                   out ScriptNameType resultType,
	                                   List<long> xxxPar ) 
	{
		// ScriptNameType.None이면 이건 BUTTON의 활성/비활성을 처리한다.
		// ScriptNameType.None == resultType 인 경우는 리턴 값을 무시한다.
		resultType = ScriptNameType.None;
		
		// 버튼상태 활성
		string btnActiveStr = "Inventory_1010";
		
		// 버튼상태 비활성
		string btnDisableStr = "Inventory_1022";
		
		if( 0 < keyValue )
		{
			// Same three outcomes as the reinforce button, decided by IsJewelEnchant instead of
			// IsItemReinforce.
			if( CSItemBasicInfo.Instance.IsJewelEnchant( keyValue ) )
				TSingleton<CSUtilManager>.Instance.SetButtonState( cgo, btnActiveStr, true );
			else
				TSingleton<CSUtilManager>.Instance.SetButtonState( cgo, btnDisableStr, true );
		}
		else
		{
			TSingleton<CSUtilManager>.Instance.SetButtonState( cgo, btnDisableStr, false );
		}
		
		return string.Empty;
	}





	/// <summary>
	/// 영혼석변환
	/// </summary>
	string Onxxx_g4_14_0_3_2_TransformBtn( GameObject cgo, 
	                                      long KeyVar, 
	                                      long keyValue, 
	                                      out ScriptNameType resultType,
	                                      List<long> xxxPar ) 
	{
		// ScriptNameType.None이면 이건 BUTTON의 활성/비활성을 처리한다.
		// ScriptNameType.None == resultType 인 경우는 리턴 값을 무시한다.
		resultType = ScriptNameType.None;
		
		// 버튼상태 활성
		string btnActiveStr = "Inventory_1010";
		
		// 버튼상태 비활성
		string btnDisableStr = "Inventory_1022";
		
		// Only the key is checked: any positive key gives an active, interactable button.
		if( 0 < keyValue )
		{
			TSingleton<CSUtilManager>.Instance.SetButtonState( cgo, btnActiveStr, true );
		}
		else
		{
			TSingleton<CSUtilManager>.Instance.SetButtonState( cgo, btnDisableStr, false );
		}
		
		return string.Empty;
	}



	/// <summary>
	/// 강화하기
	/// </summary>
	string Onxxx_g4_14_0_3_0_0_Name( GameObject cgo, 
	                        long KeyVar, 
	                        long keyValue, 
	                        out ScriptNameType resultType,
	                        List<long> xxxPar )
	{
		resultType = ScriptNameType.StringName;
		
		
		// This is the caption for the reinforce button and is the same for every item.
		return CSUtils.GetLocalString("CSG4_14__1");
	}
	/// <summary>
	/// 강화) 속성 선택하기
	/// </summary>
	string Onxxx_g4_14_0_3_1_0_Name( GameObject cgo, 
	                      long KeyVar, 
	                      long keyValue, 
	                      out ScriptNameType resultType,
	                      List<long> xxxPar )
	{
		resultType = ScriptNameType.StringName;
		
		// This is the caption for the enchant button.
		return CSUtils.GetLocalString("CSG4_14__2");
	}
	/// <summary>
	/// 영혼석 변환
	/// </summary>
	string Onxxx_g4_14_0_3_2_0_Name( GameObject cgo, 
	                                      long KeyVar, 
	                                      long keyValue, 
	                                      out ScriptNameType resultType,
	                                      List<long> xxxPar )
	{
		resultType = ScriptNameType.StringName;
		
		// This is the caption for the transform button.
		return CSUtils.GetLocalString("CSG4_14__3");
	}
	
}

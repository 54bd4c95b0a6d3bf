/*
 * Supplies the text, sprite names and button states for one HUD panel's entries, and handles
 * clicks and toggles in its squad formation view. Each Onxxx_ callback sets resultType to tell its
 * caller whether the returned string is text (StringName), a sprite name (ImageName) or nothing to
 * apply (None), and may change cgo directly. The reward-slot callbacks treat KeyVar 1 and 2 as
 * fixed rows, and otherwise use keyValue as an index into mDropItemList. The BG callback also
 * binds OnClickSelectUI to each slot so that a click opens a description popup. The toggle methods
 * keep m_PrevToggle and m_CurrToggle, map a toggle's key value to a UID through m_LeftUID or
 * m_RightUID, and open, refresh or remove the "g3_5" window.
 */
using UnityEngine;
using System.Collections.Generic;


using PosItem = CSItemBasicInfo.DropItem;

public partial class CSG10_5 : CSHUDController
{
	#region xxx - Apex 미사용.

	//추천관련
	
	private string Onxxx_g10_5_4_1_2_AdviceBtn(GameObject cgo,
									long KeyVar,
									long keyValue,
									out ScriptNameType resultType,
									List< long > xxxPar)
	{
		// resultType None means the caller uses nothing from the returned empty string. The real
		// work is the button state change below, which is skipped entirely while m_TroopsTID is 0
		// or less.
		resultType = ScriptNameType.None;
		
		// 추천 버튼 이라는 뜻...
		if( m_TroopsTID > 0 )
		{
			// The only difference between the two branches is the second argument: 1f when the
			// advice UI is enabled for this troop, 0f otherwise.
			if(TSingleton<CSUIManagerUtils>.Instance.IsEnableAdviceUI(m_TroopsTID))
			{
				// 투명하게 켜지는군...
				TSingleton<CSUtilManager>.Instance.SetButtonState( cgo, 1f, true );
			}
			else
			{
				// 투명하게 켜지는군...
				TSingleton<CSUtilManager>.Instance.SetButtonState( cgo, 0f, true );
			}
		}
		return string.Empty;
	}

	private string Onxxx_g10_5_4_1_2_1_Name(GameObject cgo,
									long KeyVar,
									long keyValue,
									out ScriptNameType resultType,
									List< long > xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG10_5__40");
	}

	#endregion --- xxx - Apex 미사용.

	private string Onxxx_g10_5_5_2_1_Label(GameObject cgo,
									long KeyVar,
									long keyValue,
									out ScriptNameType resultType,
									List< long > xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string strCount = string.Empty;

		// @ 기본 상태의 text
		strCount = CSUtils.GetLocalString("CSG10_5__26");		// 지원
		// Starts from the default key __26. keyValue 1 selects __27 and keyValue 2 selects __28.
		// Any other value, such as 0, 3 or a negative number, keeps the default.
		if( keyValue == 1 )
		{
			strCount = CSUtils.GetLocalString("CSG10_5__27");	// 왼쪽
		}
		else if( keyValue == 2 )
		{
			strCount = CSUtils.GetLocalString("CSG10_5__28");	// 오른쪽
		}
		
		return strCount;
	}
	
	private string Onxxx_g10_5_5_3_1_Label( GameObject cgo,
									long KeyVar,
									long keyValue,
									out ScriptNameType resultType,
									List< long > xxxPar )
	{
		resultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG10_5__29");  // Total count
	}

	private string Onxxx_g10_5_4_2_2_Icon( GameObject cgo,
									long KeyVar,
									long keyValue,
									out ScriptNameType resultType,
									List< long > xxxPar )
	{
		resultType = ScriptNameType.ImageName;
		
		// ImageName makes the caller treat the returned string as a sprite name, here the icon
		// registered for the SUB_ORDER money type.
		return TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString( LanvoTra.MoneyType.SUB_ORDER );
	}

	private string Onxxx_g10_5_4_2_3_Count( GameObject cgo,
									long KeyVar,
									long keyValue,
									out ScriptNameType resultType,
									List< long > xxxPar )
	{
		resultType = ScriptNameType.StringName;

		string strCount = string.Empty;
		{
			// keyValue is the TroopsPosition row key here, not m_TroopsTID. Zero or negative keys
			// skip the table read and show an empty label.
			if( 0 < keyValue )
			{
				strCount = CSVDataParser.Instance.GetCSVData( "TroopsPosition", "TPOS_NEED_ORDER", keyValue );
			}
		}
		return strCount;
	}

	private string Onxxx_g10_5_4_3_1_Name( GameObject cgo,
									long KeyVar,
									long keyValue,
									out ScriptNameType resultType,
									List< long > xxxPar )
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG10_5__30");  // 필드경험치
	}
	
	private string Onxxx_g10_5_4_4_1_Name( GameObject cgo,
									long KeyVar,
									long keyValue,
									out ScriptNameType resultType,
									List< long > xxxPar )
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG10_5__31");  // 명예
	}
	
	private string Onxxx_g10_5_4_5_1_Name( GameObject cgo,
									long KeyVar,
									long keyValue,
									out ScriptNameType resultType,
									List< long > xxxPar )
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG10_5__32");  // 아이템
	}

	private string Onxxx_g10_5_4_6_1_Name( GameObject cgo,
									long KeyVar,
									long keyValue,
									out ScriptNameType resultType,
									List< long > xxxPar )
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG10_5__33");  // 기타
	}
	
	private string Onxxx_g10_5_4_7_0_0_Name( GameObject cgo,
									long KeyVar,
									long keyValue,
									out ScriptNameType resultType,
									List< long > xxxPar )
	{
		resultType = ScriptNameType.StringName;

		string strState = string.Empty;
		{
			// The same localized text is returned whatever KeyVar and keyValue are.
			strState = CSUtils.GetLocalString("CSG10_5__35");  // 보상 없음.
		}
		return strState;
	}

	private string Onxxx_g10_5_6_1_Name( GameObject cgo,
									long KeyVar,
									long keyValue,
									out ScriptNameType resultType,
									List< long > xxxPar )
	{
		resultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG10_5__36");  // 포인트
	}

	private string Onxxx_g10_5_4_8_0_1_Label( GameObject cgo,
									long KeyVar,
									long keyValue,
									out ScriptNameType resultType,
									List< long > xxxPar )
	{
		resultType = ScriptNameType.StringName;
		
		string strState = string.Empty;
		{
			// Returned without string.Format, so any placeholder in the localized text is left as
			// it is.
			strState = CSUtils.GetLocalString("CSG10_5__37");  // {0} -> BF_Nation_090
		}
		return strState;
	}

	private string Onxxx_g10_5_4_8_2_0_0_0_BG( GameObject cgo,
									long KeyVar,
									long keyValue,
									out ScriptNameType resultType,
									List< long > xxxPar )
	{
		resultType = ScriptNameType.ImageName;
		
		string BGName = string.Empty;
		{
			// keyValue is the slot's position in mDropItemList. Only positions below the list's
			// count get a click event.
			if( mDropItemList.Count > keyValue )
			{
				// @ ToolTip 이벤트 생성...
				TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
				// OnDelEvent runs first so that cgo's earlier event is cleared before
				// OnClickSelectUI is bound by name together with keyValue.
				TSingleton<CSTooltipManager>.Instance.OnAddEvent( keyValue , cgo , "OnClickSelectUI" , CSEnum.INPUT.EVENT_TYPE.CLICK , this );
			}
					
			// Default
			BGName = CSReadOnly.DEF_NAME_UI_1079;
		}
		// Every slot gets the same background sprite, whether or not an event was bound.
		return BGName;
	}
	
	private string Onxxx_g10_5_4_8_2_0_0_1_Rarity( GameObject cgo,
									long KeyVar,
									long keyValue,
									out ScriptNameType resultType,
									List< long > xxxPar )
	{
		resultType = ScriptNameType.ImageName;
		
		string rarityName = string.Empty;
		// The KeyVar 1 and 2 rows never get a grade frame. They return an empty sprite name before
		// mDropItemList is read.
		if( 1 == KeyVar || 2 == KeyVar ) { return rarityName; }
		
		{
			if( mDropItemList.Count > keyValue )
			{
				PosItem Item = mDropItemList[(int)keyValue];
				
				// Only entries whose money type is ITEM get a grade background, looked up from
				// their TID. Other money types return empty.
				if( Item.m_MoneyType == LanvoTra.MoneyType.ITEM )			// Item
				{
					rarityName = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(Item.TID);
				}
			}
		}
		return rarityName;
	}

	private string Onxxx_g10_5_4_8_2_0_0_2_Icon( GameObject cgo,
									long KeyVar,
									long keyValue,
									out ScriptNameType resultType,
									List< long > xxxPar )
	{
		resultType = ScriptNameType.ImageName;
		
		// KeyVar 1 and 2 use fixed sprite names. Any other KeyVar takes the icon of the list entry
		// at keyValue, or an empty name if keyValue is past the list's end.
		string IconName = string.Empty;

		// 경험치 이면..
		if( 1 == KeyVar ) { IconName = "UI_1411";}	// 경험치 icon..
		else if( 2 == KeyVar ) { IconName = "UI_1437";}	// 명예
		else
		{
			// TID로 검색...
			if( mDropItemList.Count > keyValue )
			{
				PosItem Item = mDropItemList[(int)keyValue];
				
				// The whole entry is passed rather than its TID, so entries without an item TID
				// can still resolve an icon.
				IconName = CSItemBasicInfo.Instance.GetDropElementIconName( Item );
			}
		}
		return IconName;
	}
	
	private string Onxxx_g10_5_4_8_2_0_0_3_Grade( GameObject cgo,
									long KeyVar,
									long keyValue,
									out ScriptNameType resultType,
									List< long > xxxPar )
	{
		// strGrade always stays empty and resultType is None. The visible result is the grade
		// sprites that SetGradeSprite builds under cgo's UIGrid, and nothing happens if cgo has no
		// UIGrid.
		resultType = ScriptNameType.None;
		
		string strGrade = string.Empty;
		{
			long grade = 0L;
			
			// GRADE 세팅해준다...
			if( 1 == KeyVar )	// 경험치 get..
			{
				// The KeyVar 1 and 2 branches are identical: cell width 10, and grade sprites
				// built with both grade arguments 0.
				UIGrid gridCom = cgo.GetComponent<UIGrid>();
				if( null != gridCom )
				{
					gridCom.cellWidth = 10;
					TSingleton<CSUtilManager>.Instance.SetGradeSprite( cgo.transform , 0 , 0 , 0 , new Vector2( 14.0f , 14.0f ) , 7);
					
					// Setting NGUI's repositionNow makes the grid lay out the newly set sprites
					// again on its next update.
					gridCom.repositionNow = true;
				}
			}
			else if( 2 == KeyVar )	// 명예 get..
			{
				UIGrid gridCom = cgo.GetComponent<UIGrid>();
				if( null != gridCom )
				{
					gridCom.cellWidth = 10;
					TSingleton<CSUtilManager>.Instance.SetGradeSprite( cgo.transform , 0 , 0 , 0 , new Vector2( 14.0f , 14.0f ) , 7);
					
					gridCom.repositionNow = true;
				}
			}
			else
			{
				// TID로 검색...
				if( mDropItemList.Count > keyValue )
				{
					PosItem Item = mDropItemList[(int)keyValue];

					long TID = Item.TID;
					// Positive TIDs take ITEM_GRADE from the Item table. Otherwise the entry's own
					// grade field is used, so an entry with TID 0 and grade 3 shows grade 3.
					if( 0 < TID )
					{
						grade =  CSVDataParser.Instance.GetCSVIntData( "Item", "ITEM_GRADE", TID );
					}
					else
					{
						var equip_grade	= Item.grade;					// 등급...
						grade = (long)equip_grade;
					}
					
					UIGrid gridCom = cgo.GetComponent<UIGrid>();
					if( null != gridCom )
					{
						gridCom.cellWidth = 10;
						// The same grade value fills both grade arguments, and the cell width is
						// set before the sprites are built.
						TSingleton<CSUtilManager>.Instance.SetGradeSprite( cgo.transform , grade , grade , 0 , new Vector2( 14.0f , 14.0f ) , 7);
						
						gridCom.repositionNow = true;
					}
				}
			}
		}
		return strGrade;
	}

	private string Onxxx_g10_5_4_8_2_0_0_4_Count( GameObject cgo,
									long KeyVar,
									long keyValue,
									out ScriptNameType resultType,
									List< long > xxxPar )
	{
		resultType = ScriptNameType.StringName;

		string strCount = string.Empty;
		
		// 경험치 이면..
		if( 1 == KeyVar )	// 경험치 get..
		{
			// KeyVar 1 reads the TPOS_DROP_FAME column and KeyVar 2 reads TPOS_DROP_EXP, both for
			// m_TroopsTID. In each case a value of 0 or less leaves the label empty.
			long TPOS_DROP_FAME = CSVDataParser.Instance.GetCSVIntData("TroopsPosition","TPOS_DROP_FAME",m_TroopsTID);
			
			if(TPOS_DROP_FAME > 0)
				strCount = CSUtils.Instance.GetString_Currency(TPOS_DROP_FAME);
		}
		else if( 2 == KeyVar )	// 명예 get..
		{
			long TPOS_DROP_EXP = CSVDataParser.Instance.GetCSVIntData("TroopsPosition","TPOS_DROP_EXP",m_TroopsTID);
			
			if(TPOS_DROP_EXP > 0)
				strCount = CSUtils.Instance.GetString_Currency(TPOS_DROP_EXP);	// 경험치..
		}
		else
		{
			// TID로 검색...
			if( mDropItemList.Count > keyValue )
			{
				PosItem Item = mDropItemList[(int)keyValue];
				
				// Entries of money type FAMEL never show a count. Other entries show their count
				// through GetString_Currency only when it is positive.
				if( Item.m_MoneyType != LanvoTra.MoneyType.FAMEL )
				{
					long count = Item.count;
					{
						if( count > 0 )
						{
							strCount = CSUtils.Instance.GetString_Currency( count );
						}
					}
				}
			}
		}
		return strCount;
	}


	private string Onxxx_g10_5_4_9_2_1_Label( GameObject cgo,
			long KeyVar,
			long keyValue,
			out ScriptNameType resultType,
			List< long > xxxPar )
	{
		resultType = ScriptNameType.StringName;

		string strState = string.Empty;
		{
			// This is the amount of the DEF_ITEM_TID_SWEEP item the player holds. It is formatted
			// into the __43 template, so the text follows the player's stock, not any button's
			// count.
			long count = CSItemBasicInfo.Instance.GetItemAmountTID(CSReadOnly.DEF_ITEM_TID_SWEEP);
			strState = CSUtils.GetLocalString("CSG10_5__43");//"무장 수색권 {0}개를 사용해서 자동 수색 합니다."
			strState = string.Format(strState, CSUtils.Instance.GetString_Currency(count));
			
		}
		return strState;
	}
	
	#region 수색

	private string Onxxx_g10_5_4_9_0_Sweep1Btn(GameObject cgo,
			long KeyVar,
			long keyValue,
			out ScriptNameType resultType,
			List<long> xxxPar)
	{
		// The 1 and 10 button sets share the same helpers and differ only in the fixed count
		// passed here.
		return Onxxx_SweepBtn(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
	}
	
	private string Onxxx_g10_5_4_9_0_1_1_Label( GameObject cgo,
			long KeyVar,
			long keyValue,
			out ScriptNameType resultType,
			List< long > xxxPar )
	{
		return Onxxx_SweepItemCountLabel(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
	}
	
	private string Onxxx_g10_5_4_9_0_1_3_Label( GameObject cgo,
			long KeyVar,
			long keyValue,
			out ScriptNameType resultType,
			List< long > xxxPar )
	{
		return Onxxx_SweepOrderCountLabel(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
	}
	
	private string Onxxx_g10_5_4_9_1_Sweep10Btn(GameObject cgo,
			long KeyVar,
			long keyValue,
			out ScriptNameType resultType,
			List<long> xxxPar)
	{
		return Onxxx_SweepBtn(cgo, 10, KeyVar, keyValue, out resultType, xxxPar);
	}

	private string Onxxx_g10_5_4_9_1_0_Label( GameObject cgo,
			long KeyVar,
			long keyValue,
			out ScriptNameType resultType,
			List< long > xxxPar )
	{
		return Onxxx_SweepBtnLabel(cgo, 10, KeyVar, keyValue, out resultType, xxxPar);
	}

	private string Onxxx_g10_5_4_9_1_1_1_Label( GameObject cgo,
			long KeyVar,
			long keyValue,
			out ScriptNameType resultType,
			List< long > xxxPar )
	{
		return Onxxx_SweepItemCountLabel(cgo, 10, KeyVar, keyValue, out resultType, xxxPar);
	}
	
	private string Onxxx_g10_5_4_9_1_1_3_Label( GameObject cgo,
			long KeyVar,
			long keyValue,
			out ScriptNameType resultType,
			List< long > xxxPar )
	{
		return Onxxx_SweepOrderCountLabel(cgo, 10, KeyVar, keyValue, out resultType, xxxPar);
	}

	
	private string Onxxx_SweepBtn(GameObject cgo,
			long count,
			long KeyVar,
			long keyValue,
			out ScriptNameType resultType,
			List<long> xxxPar)
	{
		// The button is enabled only when the player holds at least count sweep items and the
		// current order is at least TPOS_NEED_ORDER for m_TroopsTID. For example, holding 5 items
		// disables the 10 button but leaves the 1 button to the order check.
		resultType = ScriptNameType.None;
		
		string strState = string.Empty;
		{
			// 필요 아이템 갯수 확인...
			long itemCount = CSItemBasicInfo.Instance.GetItemAmountTID(CSReadOnly.DEF_ITEM_TID_SWEEP);
			long NeedItemCount = count;
			

			// 필요 사령력 체크..
			long nowOrder = CSPlayer.Instance.GetMyOrder();
			long sweepOrder = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NEED_ORDER", m_TroopsTID);
			
			bool isOk = true;
			// Either shortfall alone disables the button. The order side compares the table value
			// as read, without multiplying it by count.
			if(itemCount < NeedItemCount || nowOrder < sweepOrder)
				isOk = false;

			UIButton btn = cgo.GetComponent<UIButton>();
			// Unity's bool conversion is false for a missing or destroyed component, so a cgo
			// without a UIButton is left as it is.
			if(btn)
			{
				btn.isEnabled = isOk;
			}
		}
		return strState;
	}
	
	private string Onxxx_SweepBtnLabel(GameObject cgo,
			long count,
			long KeyVar,
			long keyValue,
			out ScriptNameType resultType,
			List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string strCount = string.Empty;
		
		strCount = CSUtils.GetLocalString("CSG10_5__44");
		// The run count itself, 1 or 10, fills the __44 template.
		strCount = string.Format(strCount, count);
		
		return strCount;
	}
	
	private string Onxxx_SweepItemCountLabel(GameObject cgo,
			long count,
			long KeyVar,
			long keyValue,
			out ScriptNameType resultType,
			List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string strCount = string.Empty;
		
		// Shows the required count, for example "10", not the amount the player holds.
		strCount = count.ToString();
		
		return strCount;
	}
	
	private string Onxxx_SweepOrderCountLabel(GameObject cgo,
			long count,
			long KeyVar,
			long keyValue,
			out ScriptNameType resultType,
			List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string strCount = string.Empty;
		
		if(m_TroopsTID > 0)
		{
			long nowSweepOrder = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NEED_ORDER", m_TroopsTID);
			
			// The cost shown is the per-run order times count. For example, TPOS_NEED_ORDER 6 with
			// count 10 shows "60". The label stays empty when m_TroopsTID is 0 or less.
			strCount = (nowSweepOrder * count).ToString();
		}
		
		return strCount;
	}
	#endregion
	
	public void OnClickSelectUI( GameObject a_GO , long a_Index)
	{
		UIContents uiContents = a_GO.GetComponent<UIContents>();
		
		// Key names 1 and 2 are the fixed rows and open the "s4_1" popup with their own localized
		// text. Any other key name falls through to the list entry at a_Index.
		long keyName = uiContents.GetKeyname();
		if( keyName == 1 )		// 경험치 get..
		{
			// 설명.. ex
			string strMessage = CSUtils.GetLocalString("CSG10_5__41");
			CSS4_1 ss4_1 = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen( "s4_1" );
			if( ss4_1 != null )
			{
				ss4_1.SetText( strMessage ) ;
			}
		}
		else if( keyName == 2) 	// 명예 get..
		{
			// 설명.. ex
			string strMessage = CSUtils.GetLocalString("CSG10_5__42");
			CSS4_1 ss4_1 = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen( "s4_1" );
			if( ss4_1 != null )
			{
				ss4_1.SetText( strMessage ) ;
			}
		}
		else
		{
			// A negative a_Index opens nothing. Otherwise a_Index must be a valid position in
			// mDropItemList.
			if( 0 <= a_Index )
			{
				PosItem a_ItemKind = mDropItemList[(int)a_Index];
				
				long key = a_ItemKind.TID;						// 아이템 테이블 key
				var ItemType = a_ItemKind.m_ItemSubType;
				
				// Entries with a positive TID always open "s4_6" with that TID. All three switch
				// branches make the same call whatever the subtype is.
				if( key > 0 )								// 아이템...
				{
					switch(ItemType)
					{
					case LanvoTra.ItemType.USEABLE_MATERIAL:		// 조각으로 바뀜.
						TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6" , 0 , key );
						break;
					case LanvoTra.ItemType.USEABLE:				// 조각으로 바뀜.
						TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6" , 0 , key );
						break;
					default:
						TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6" , 0 , key );
						break;
					}
				}
				else
				{
					// Entries with no item TID branch on their money type. Money types not listed
					// here open nothing.
					switch( a_ItemKind.m_MoneyType )
					{
					case LanvoTra.MoneyType.CMD:
					{
						// The value is 900000 plus the entry's grade, so grade 3 opens "s4_4" with
						// 900003.
						TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4" , 0 , 900000L + (int)a_ItemKind.grade );	// 무장 강화인데 디버그로 그레이드를 가져온다. 드랍용이라 실제 무장을 가져오면 빌드인게 굴러나옴.
					}
						break;
						
					case LanvoTra.MoneyType.ITEM:
					{
						var ItemSubType = a_ItemKind.m_ItemSubType;
						
						switch( ItemSubType )
						{
						// Weapon subtypes show one fixed text. Every other subtype gets a tooltip
						// built from the entry's grade and from ItemType, which was read from the
						// same m_ItemSubType field.
						case LanvoTra.ItemType.EQUIP_WEAPON:
							{
								string strMessage = CSUtils.GetLocalString("CSG10_5__39");
						
								// 설명.. ex
								CSS4_1 ss4_1 = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen( "s4_1" );
								if( ss4_1 != null )
								{
									ss4_1.SetText( strMessage ) ;
								}
							}
							break;
						default:
							{
								PosItem infoItem = mDropItemList[(int)a_Index];
						
								//상자에 들어있는 무기 등급...
								long grade = (int)infoItem.grade;

								// infoItem is the same entry as a_ItemKind, read again at the same
								// index.
								string strInfo = CSItemBasicInfo.Instance.GetRandomDropToolTip( grade , (int)ItemType );
								CSS4_1 ss4_1 = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen( "s4_1" );
								if( ss4_1 != null )
								{
									ss4_1.SetText( strInfo ) ;
								}
							}
							break;
						}
					}
						break;
					case LanvoTra.MoneyType.FAMEL:	// 경험치 get..
					{
						// 설명.. ex
						CSS4_1 ss4_1 = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen( "s4_1" );
						if( ss4_1 != null )
						{
							ss4_1.SetText( TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc(LanvoTra.MoneyType.FAMEL) ) ;
						}
					}
						break;
					case LanvoTra.MoneyType.GOLD:	// 금화
					{
						// 설명.. ex
						CSS4_1 ss4_1 = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen( "s4_1" );
						if( ss4_1 != null )
						{
							ss4_1.SetText( TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc(LanvoTra.MoneyType.GOLD) ) ;
						}
					}
						break;
					case LanvoTra.MoneyType.SUB_ORDER:	// 명예 get..
					{
						CSS4_1 ss4_1 = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen( "s4_1" );
						if( ss4_1 != null )
						{
							ss4_1.SetText( TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc( LanvoTra.MoneyType.SUB_ORDER ) ) ;
						}
					}
						break;
					}
				}
			}
		}
	}
	#region #. 충신 토글
	/// <summary> 우군 토글 리스트를 작성 한다. </summary>
	private List<long> GetFormationCMDUIDList()
	{
		// Returns the IDs of the player's own nation's commanders, in list order, excluding any
		// whose material type is REINFORCE. The result is empty when every commander is excluded.
		List<long> Result = new List<long>();

		List<long> CMDIDList = CSPlayer.Instance.GetPlayerInfo(CSPlayer.ePlayerType.Mine).GetMyNation().GetCommanderIDList();

		for (int i = 0; i < CMDIDList.Count; i++)
		{
			// 우군에만 보이도록 한다.
			if (CSCMDBasicInfo.Instance.GetCMDMaterialType(CMDIDList[i]) != CSEnum.COMMANDER.MATERIAL_TYPE.REINFORCE)
			{
				Result.Add(CMDIDList[i]);
			}
		}

		return Result;
	}

	/// <summary> 토글 그룹 타입을 설정 한다. </summary>
	private void SetToggleGroupState(UIToggle a_Toggle)
	{
		// A null toggle does nothing. Otherwise OnUpdateToggleState must run first, because every
		// later check reads the m_PrevToggle and m_CurrToggle values it sets for this click.
		UIToggle toggle = a_Toggle;
		if (toggle != null)
		{
			OnUpdateToggleState(toggle);

			if (toggle.group == (int)CSEnum.COMMANDER.TOGGLE_GROUP.CHAMPION)
			{
				// Previous and current are equal when the same champion toggle is clicked twice,
				// or when the click had no positive UID and so left the current toggle unchanged.
				// Either case closes the info window, resets the formation and stops here.
				if (m_PrevToggle == m_CurrToggle)
				{
					CloseChampionInfoWindow();

					ResetFormationSetting();

					return;
				}
			}

			OnUpdateChampionInfoWindow(toggle);

			// Formation routing runs only in formation mode, after the info window has been
			// updated. A FORMATION_RIGHT toggle does nothing further.
			if (m_IsFormationMode == true)
			{
				if (toggle.group == (int)CSEnum.COMMANDER.TOGGLE_GROUP.FORMATION_LEFT)
				{
					SetWindowSettingFormation(toggle);
				}
				else if (toggle.group == (int)CSEnum.COMMANDER.TOGGLE_GROUP.CHAMPION)
				{
					SetWindowSettingChampion(toggle);
				}
				else if (toggle.group == (int)CSEnum.COMMANDER.TOGGLE_GROUP.FORMATION_RIGHT)
				{
				}
			}
		}
	}

	/// <summary> 토글 상태 정보 저장 </summary>
	private void OnUpdateToggleState(UIToggle a_Toggle)
	{
		UIToggle toggle = a_Toggle;
		if (toggle != null)
		{
			// When the click moves to another group and both toggles map to different positive
			// UIDs, the old toggle is switched off so that only one stays on.
			if (m_CurrToggle != null)
			{
				if (m_CurrToggle.group != toggle.group)
				{
					long currState = GetChampionUID(m_CurrToggle);
					long nextState = GetChampionUID(toggle);

					if (currState > 0 && nextState > 0)
					{
						if (currState != nextState)
						{
							TSingleton<CSUtilManager>.Instance.ToggleOff(m_CurrToggle, 0f, 0f);
						}
					}
				}
			}

			// m_PrevToggle always takes the old current toggle. The new toggle becomes current
			// only if it maps to a positive UID; otherwise it is switched off and the current
			// toggle stays as it was.
			m_PrevToggle = m_CurrToggle;
			{
				long state = GetChampionUID(toggle);
				if (state > 0)
				{
					m_CurrToggle = toggle;
				}
				else
				{
					TSingleton<CSUtilManager>.Instance.ToggleOff(toggle, 0f, 0f);
				}
			}
		}
	}

	/// <summary> 충신 정보창을 업데이트 한다. </summary>
	private void OnUpdateChampionInfoWindow(UIToggle a_Toggle)
	{
		UIToggle toggle = a_Toggle;
		if (toggle != null)
		{
			// g3_6 창을 해제한다...
			if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_6") == true)
			{
				// Any open "g3_6" window is removed on every call, before this method decides what
				// to do with "g3_5".
				TSingleton<UIPrefabManager>.Instance.UIDelete("g3_6");
			}

			// When the update is not allowed, or the resolved ID is 0 or less, an open "g3_5" is
			// removed instead.
			if (IsUpdateChampionInfoWindow(toggle))
			{
				long infoID = 0;

				// Left and champion toggles may resolve to a registered helper ID instead of their
				// UID. Right toggles use their UID directly.
				if (toggle.group == (int)CSEnum.COMMANDER.TOGGLE_GROUP.FORMATION_LEFT ||
					toggle.group == (int)CSEnum.COMMANDER.TOGGLE_GROUP.CHAMPION)
				{
					infoID = GetResultCommanderInfoID(toggle);
				}
				else
				{
					infoID = GetChampionUID(toggle);
				}

				if (infoID > 0)
				{
					UIManager2 g3_5_UI = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_5");
					// An already open "g3_5" is refreshed through SendMsg with infoID. Otherwise
					// it is opened with infoID as its value.
					if (g3_5_UI != null)
					{
						TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_5", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, infoID, "g3_5");
					}
					else
					{
						g3_5_UI = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_5", 0, infoID);
					}

					// The window opens as SQUAD_RIGHT only when infoID appears as a value in
					// m_RightUID, and as SQUAD_LEFT otherwise.
					if (m_RightUID.ContainsValue(infoID) == true)
					{
						((CSG3_5)g3_5_UI).OnOpenUI(CSEnum.COMMANDER.WINDOW_INFO_TYPE.SQUAD_RIGHT);
					}
					else
					{
						((CSG3_5)g3_5_UI).OnOpenUI(CSEnum.COMMANDER.WINDOW_INFO_TYPE.SQUAD_LEFT);
					}
				}
				else
				{
					if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_5") == true)
					{
						TSingleton<UIPrefabManager>.Instance.UIDelete("g3_5");
					}
				}
			}
			else
			{
				if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_5") == true)
				{
					TSingleton<UIPrefabManager>.Instance.UIDelete("g3_5");
				}
			}
		}
	}



	/// <summary> 결과 재벌검 인포 아이디를 받는다 </summary>
	private long GetResultCommanderInfoID(UIToggle a_Toggle)
	{
		// Starts from the toggle's UID and changes it only when the toggle's VID is a key in
		// m_LeftVID.
		long result = GetChampionUID(a_Toggle);

		if(m_LeftVID.ContainsKey(GetChampionVID(a_Toggle)) == true)
		{
			// m_LeftVID stores 1-based slots. A stored 3 reads slot index 2 of the helper table
			// for m_TroopsTID.
			long slotIndex = m_LeftVID[GetChampionVID(a_Toggle) ] - 1;

			if (result > 0)
			{
				// 테이블에 등록된 재벌검 정보를 얻어온다.
				long helperID = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetVP_HelperCommanderTID(m_TroopsTID, slotIndex);
				// Helper IDs of 0 or 1 are never used. With a positive UID, a helper replaces it
				// only outside formation mode.
				if (helperID > 1)
				{
					// 편성설정
					if (m_IsFormationMode == false)
					{
                        result = helperID;
					}
				}
			}
			else
			{
				// 테이블에 등록된 재벌검 정보를 얻어온다.
				long helperID = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetVP_HelperCommanderTID(m_TroopsTID, slotIndex);
				// With no positive UID, any helper ID above 1 replaces the result, in or out of
				// formation mode.
				if (helperID > 1)
				{
					result = helperID;
				}
			}
		}

		return result;
	}

	/// <summary> 충신 정보창과 통신해도 되는지 확인한다. </summary>
	private bool IsUpdateChampionInfoWindow(UIToggle a_Toggle)
	{
		bool result = true;
		// Outside formation mode, or with a null toggle, the answer is always true.
		if (m_IsFormationMode == true)
		{
			// 편성 모드인 상태라면...
			UIToggle toggle = a_Toggle;
			if (toggle != null)
			{
				// infoID를 가져온다.
				long infoID = 0;

				if (toggle.group == (int)CSEnum.COMMANDER.TOGGLE_GROUP.FORMATION_LEFT
					|| toggle.group == (int)CSEnum.COMMANDER.TOGGLE_GROUP.CHAMPION)
				{
					infoID = GetResultCommanderInfoID(toggle);
				}
				else
				{
					infoID = GetChampionUID(toggle);
				}

				if (infoID > 0)
				{
					if (toggle.group == (int)CSEnum.COMMANDER.TOGGLE_GROUP.CHAMPION)
					{						
						result = true;
					}
					else if (toggle.group == (int)CSEnum.COMMANDER.TOGGLE_GROUP.FORMATION_LEFT)
					{
						// m_PrevToggle has already been updated for this click by
						// OnUpdateToggleState, so any earlier selection blocks the update for a
						// left formation toggle.
						if (m_PrevToggle != null)
						{
							result = false;
						}
						else
						{
							result = true;
						}


					}
					else if (toggle.group == (int)CSEnum.COMMANDER.TOGGLE_GROUP.FORMATION_RIGHT)
					{
						result = true;
					}
				}
				else
				{
					result = false;
				}
			}
		}

		// In formation mode, an ID of 0 or less gives false. Groups other than the three checked
		// above keep the default true.
		return result;
	}

	/// <summary> VID를 받는다... </summary>
	private long GetChampionVID(UIToggle a_Toggle)
	{
		long result = 0;

		// Returns the key value of the toggle's UIContents, or 0 when the toggle or that component
		// is missing.
		if (a_Toggle != null)
		{
			UIContents contents = a_Toggle.GetComponent<UIContents>();

			if (contents != null)
			{
				result = contents.GetKeyValue();
			}
		}

		return result;
	}

	/// <summary> UID를 받는다... </summary>
	private long GetChampionUID(UIToggle a_Toggle)
	{
		long result = 0;

		UIToggle toggle = a_Toggle;
		if (toggle != null)
		{
			long key = GetChampionVID(a_Toggle);
			// A VID of 0 or less, a VID not in the dictionary, or a toggle group not listed here
			// all give 0. Left and champion toggles share m_LeftUID, and right toggles use
			// m_RightUID.
			if (key > 0)
			{
				if (toggle.group == (int)CSEnum.COMMANDER.TOGGLE_GROUP.FORMATION_LEFT)
				{
					if (m_LeftUID.ContainsKey(key) == true)
					{
						result = m_LeftUID[key];
					}
				}
				else if (toggle.group == (int)CSEnum.COMMANDER.TOGGLE_GROUP.CHAMPION)
				{
					if (m_LeftUID.ContainsKey(key) == true)
					{
						result = m_LeftUID[key];
					}
				}
				else if (toggle.group == (int)CSEnum.COMMANDER.TOGGLE_GROUP.FORMATION_RIGHT)
				{
					if (m_RightUID.ContainsKey(key) == true)
					{
						result = m_RightUID[key];
					}
				}
			}
		}
		return result;
	}

	/// <summary> 재벌검 여부 검사 </summary>
	private bool IsFormationChampion(long a_UID)
	{
		bool result = false;

		// True only when the current check finds this UID placed in mCurSquad.
		if (CSPlayer.Instance.IsCMDInPos(a_UID, mCurSquad))
		{
			result = true;
		}

		return result;
	}

	/// <summary> 배치 설정을 한다. </summary>
	private void RemakeGridBuilderPosition(NGUIGridBuilder a_GridBuilder, bool a_IsLeft)
	{
		if (a_GridBuilder != null)
		{
			// Children are looked up by keys 100 to 109, one for each of the ten slots. Keys with
			// no child are skipped.
			for (int i = 0; i < 10; i++)
			{
				long keyValue = (i + 100);

				GameObject go = a_GridBuilder.GetChildByKeyValue(keyValue);
				if (go != null)
				{
					long setIndex = i;

					// 창 반전...
					if (a_IsLeft == false)
					{
						// The right side maps the 1-based slot through GetReversePositionIndex and
						// converts the result back to 0-based. Every resulting index must exist in
						// m_SlotPosArr.
						setIndex = GetReversePositionIndex(i + 1) - 1;
					}

					go.transform.localPosition = m_SlotPosArr[(int)setIndex];
				}

				// Only the tenth child, key 109, gets its side's lock object turned on, and only
				// if that child and a toggle under it exist.
				if (i == 10 - 1 && go != null)
				{
					UIToggle toggle = go.GetComponentInChildren<UIToggle>();
					if (toggle != null)
					{
						// LOCK 처리..
						string strLockName = string.Empty;
						if (a_IsLeft == true)
						{
							strLockName = "g10_5_2_1_1_1_7_Lock";
						}
						else
						{
							strLockName = "g10_5_2_2_1_1_7_Lock";
						}

						Transform trans = toggle.transform.Find(strLockName);
						if (trans != null)
						{
							trans.gameObject.SetActive(true);
						}
					}
				}
			}
		}
	}

	/// <summary> 스프라이트 알파 상태를 설정한다 </summary>
	private void SetSpriteAlphaState(GameObject a_GO, string a_strName, bool a_bActive)
	{
		// Shows or hides the found descendant with SetActive. Nothing happens if UtilHelper.Find
		// returns null.
		Transform trans = UtilHelper.Find<UnityEngine.Transform>(a_GO, a_strName);
		if (trans != null)
		{
			trans.gameObject.SetActive(a_bActive);
		}
	}

	/// <summary> 편성 설정 상태인지 확인한다. </summary>
	private void SetWindowSettingFormation(UIToggle a_Toggle)
	{
		UIToggle toggle = a_Toggle;
		if (toggle != null)
		{
			toggle.SetDuplicationTouch(true);

			long VID = ((UIContents)toggle.transform.GetComponent<UIContents>()).GetKeyValue();
			// The VID must be a key in m_LeftUID, because the dictionary indexer throws for a
			// missing key.
			long infoID = m_LeftUID[VID];

			bool isChampion = CSPlayer.Instance.IsMyChampion(infoID);
		
			// With no left toggle stored yet, this click may become the left selection. With one
			// stored, the click instead pairs toggles through ToggleSendPacketState.
			if (m_LeftToggle == null)
			{
				if (isChampion == false && infoID > 0)
				{
					if (m_SelectVID > 0)
					{
					}
					else
					{
						infoID = GetResultCommanderInfoID(toggle);
						if (infoID > 0)
						{
                            OnStop_VPAct();
							m_LeftToggle = toggle;
							SelectChampionToggleItem(m_LeftToggle);
                        }
						else
						{
							ResetFormationSetting();
							TSingleton<CSUtilManager>.Instance.ToggleOff(toggle, 0f, 0f);
						}
					}
				}
				else
				{
					// Reached by the player's own champions, or by a UID of 0 or less. When a
					// champion is selected (m_SelectVID > 0), the scroll view is reset and this
					// toggle is paired with the champion toggle.
					if (infoID >= 0)
					{
						if (m_SelectVID > 0)
						{
							ResetScrollViewSetting(m_SelectVID);

							m_SecondVID = VID;
							m_LeftToggle = toggle;

							ToggleSendPacketState(m_ChampionToggle, m_LeftToggle);
						}
						else
						{
							if (infoID > 0)
							{
                                OnStop_VPAct();
								m_LeftToggle = toggle;
                                SelectChampionToggleItem(m_LeftToggle);
                            }
							else
							{
								infoID = GetResultCommanderInfoID(toggle);
								if (infoID > 0)
								{
								}
								else
								{
									ResetFormationSetting();
									TSingleton<CSUtilManager>.Instance.ToggleOff(toggle, 0f, 0f);
								}
							}
						}
					}
				}
			}
			else
			{
				// A positive UID that is not the player's champion cannot be paired while a left
				// toggle is held. The popup opens and the toggle is switched off.
				if (isChampion == false && infoID > 0)
				{
					OnResetAndOpenPopup("POP_CHAMP_NPC");
					TSingleton<CSUtilManager>.Instance.ToggleOff(toggle);
				}
				else
				{
					// m_SecondVID records this click. With a champion toggle stored, this toggle
					// becomes the left toggle and is paired with it. Otherwise the stored left
					// toggle is paired with this one, and m_LeftToggle is not replaced.
					if (infoID >= 0)
					{
						m_SecondVID = VID;

						if (m_ChampionToggle != null)
						{
							m_LeftToggle = toggle;

							ToggleSendPacketState(m_ChampionToggle, m_LeftToggle);
						}
						else
						{

							ToggleSendPacketState(m_LeftToggle, toggle);
						}
					}
				}
			}
		}
	}

	/// <summary> window setting champion in toggle. </summary>
	private void SetWindowSettingChampion(UIToggle a_Toggle)
	{
		UIToggle toggle = a_Toggle;
		// Clicking the toggle that is already the champion toggle changes nothing.
		if( toggle != null && m_ChampionToggle != a_Toggle)
		{
			// Formation icons are always reset. The scroll view icon for the old m_SelectVID is
			// reset only when no champion toggle was stored before.
			if( m_ChampionToggle != null )
			{
				ResetFormationFGIcon();
			}
			else
			{
				ResetFormationFGIcon();

				ResetScrollViewFGIcon( m_SelectVID );
			}
			
			// m_SelectVID takes the toggle's key value before the toggle is stored and selected.
			// SetWindowSettingFormation checks this value to decide whether to pair toggles.
			m_SelectVID = ((UIContents)toggle.transform.GetComponent<UIContents>()).GetKeyValue();

			OnStop_VPAct();
			m_ChampionToggle = toggle;

			SelectChampionToggleItem(m_ChampionToggle);
		}
	}
	#endregion
}

/*
 * Drives the commander reinforcement panel, where one target commander is upgraded by using other
 * commanders as materials. InitUIManager maps control names to cell handlers, and each handler
 * returns a sprite name or text, or updates its own control. The target UID arrives through OnMsg2
 * into m_SelectCMDUID. Material UIDs are read on each refresh from the separate "g3_1" UI, so most
 * previews and costs are live only while that UI is active. Preview values come from
 * GetEnchantValues, fed with the EXP summed from the materials, and four cached fields let bars
 * and percent labels tween from whatever was last shown. OnOpenAction and OnCloseAction slide the
 * window between two fixed positions and block input while the tween runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;

/// <summary>
/// UI manager for the "g3_17" prefab. Nearly all selection state lives in the CSG3_1 manager, which
/// this class looks up by name each time it needs it.
/// </summary>
public class CSG3_17 : UIManager2
{
	/// <summary>
	/// Builder of the material slot grid. It is replaced on every refresh of "g3_17_1_2_1_Grid",
	/// and the builder it replaces is cleared first. It stays null until the first refresh, which
	/// is why the list-cell handlers check it.
	/// </summary>
	NGUIGridBuilder m_GridBuilder = null;

	// 사이드 버튼을 통해 커맨더 선택시 근속 프로그래스바 계산용 캐시 변수
	float m_SaveProgCurrValue = 0;
	/// <summary>
	/// Last percent written to the current-level label, on a 0–100 scale, used as the start of the
	/// next label tween.
	/// </summary>
	float m_SaveProgCurrLabel = 0;

	// 강화 예측을 통한 완강화 시 근속 프로그래스바 계산용 캐시 변수
	float m_SaveProgNextValue = 0;
	/// <summary>
	/// Last percent written to the preview label, on the same 0–100 scale, which can run past 100
	/// when the preview crosses levels.
	/// </summary>
	float m_SaveProgNextLebel = 0;
	
	/// <summary>
	/// UID of the commander being reinforced. It starts at CSReadOnly.DEF_INIT_VALUE, and every
	/// consumer only acts when it is above 0.
	/// </summary>
	long m_SelectCMDUID = CSReadOnly.DEF_INIT_VALUE;

	/// <summary>
	/// Closed position, far to the left of the visible area. OnCloseAction tweens here.
	/// </summary>
	Vector3 m_StartPos		= new Vector3(-1000, -28, 0);
	/// <summary>
	/// Open position that OnOpenAction tweens to. Both positions share y and z, so only x moves.
	/// </summary>
	Vector3 m_EndedPos		= new Vector3(-214, -28, 0);

	protected override void OnDestroy()
	{
		// Cleanup is passed to Release() when Unity destroys the component.
		Release();
	}

	//инициализация UIManager
	protected override void InitUIManager() 
	{
		// 셀 갱신 핸들러 초기화
		SpecialControlHandler.Add("g3_17_1_1_0_1_1_Icon", Onxxx_g3_17_1_1_0_1_1_Icon);						// 선택되있는 커맨더 아이콘 갱신
		// Key names must match the scene's control names exactly. Handlers in this first group get
		// the selected commander UID as their key value.
		SpecialControlHandler.Add("g3_17_1_1_0_2_Enchant", Onxxx_g3_17_1_1_0_2_Enchant);						// 선택되있는 커맨더 강화 단계 갱신
		SpecialControlHandler.Add("g3_17_1_1_0_3_Grade", Onxxx_g3_17_1_1_0_3_Grade);							// 선택되있는 커맨더 등급 갱신
		SpecialControlHandler.Add("g3_17_1_1_0_5_Mos", Onxxx_g3_17_1_1_0_5_Mos);								// 선택되있는 커맨더 모스 아이콘 갱신

		// Handlers in this group belong to grid cells, so a_KeyValue is a slot index, not a UID.
		// Each one resolves the UID through m_GridBuilder.GetSortData_Par1.
		SpecialControlHandler.Add("g3_17_1_2_1_1_0_1_1_Icon", Onxxx_g3_17_1_2_1_1_0_1_1_Icon);				// 선택되있는 커맨더 아이콘 갱신
		SpecialControlHandler.Add("g3_17_1_2_1_1_0_2_Enchant", Onxxx_g3_17_1_2_1_1_0_2_Enchant);				// 선택되있는 커맨더 강화 단계 갱신
		SpecialControlHandler.Add("g3_17_1_2_1_1_0_3_Grade", Onxxx_g3_17_1_2_1_1_0_3_Grade);					// 선택되있는 커맨더 등급 갱신
		SpecialControlHandler.Add("g3_17_1_2_1_1_0_5_Level", Onxxx_g3_17_1_2_1_1_0_5_Level);					// 커맨더 레벨 갱신
		SpecialControlHandler.Add("g3_17_1_2_1_1_0_6_Mos", Onxxx_g3_17_1_2_1_1_0_6_Mos);						// 선택되있는 커맨더 모스 아이콘 갱신
		SpecialControlHandler.Add("g3_17_1_2_1_1_0_9_1_Icon", Onxxx_g3_17_1_2_1_1_0_9_1_Icon);					// 커맨더 타입 아이콘 갱신
		SpecialControlHandler.Add("g3_17_1_2_1_1_0_9_2_Name", Onxxx_g3_17_1_2_1_1_0_9_2_Name);					// 커맨더 타입 명칭 갱신
		
		// Handlers from here on again receive the selected commander UID, except the skill labels,
		// which read m_SelectCMDUID directly.
		SpecialControlHandler.Add("g3_17_1_3_1_Name", Onxxx_g3_17_1_3_1_Name);						// 선택되있는 커맨더 명칭 갱신
		SpecialControlHandler.Add("g3_17_1_3_2_Level", Onxxx_g3_17_1_3_2_Level);						// 선택되있는 커맨더 레벨 갱신
		SpecialControlHandler.Add("g3_17_1_3_3_Type", Onxxx_g3_17_1_3_3_Type);						// 선택되있는 커맨더 타입 아이콘,텍스트 갱신
		SpecialControlHandler.Add("g3_17_1_3_4_1_1_Name", Onxxx_g3_17_1_3_4_1_1_Name);				// 강화 수치 미리보기 - 전투력
		SpecialControlHandler.Add("g3_17_1_3_4_2_1_Name", Onxxx_g3_17_1_3_4_2_1_Name);				// 강화 수치 미리보기 - 힘
		SpecialControlHandler.Add("g3_17_1_3_4_3_1_Name", Onxxx_g3_17_1_3_4_3_1_Name);				// 강화 수치 미리보기 - 의지
		SpecialControlHandler.Add("g3_17_1_3_4_1_2_Value", Onxxx_g3_17_1_3_4_1_2_Value);				// 강화 수치 미리보기 - 전투력 수치
		SpecialControlHandler.Add("g3_17_1_3_4_2_2_Value", Onxxx_g3_17_1_3_4_2_2_Value);				// 강화 수치 미리보기 - 힘 수치
		SpecialControlHandler.Add("g3_17_1_3_4_3_2_Value", Onxxx_g3_17_1_3_4_3_2_Value);				// 강화 수치 미리보기 - 의지 수치
		
		SpecialControlHandler.Add("g3_17_1_3_5_1_1_Name", Onxxx_g3_17_1_3_5_1_1_Name);				// 현재 강화 수치 - 근속 타이틀
		SpecialControlHandler.Add("g3_17_1_3_5_1_2_Plus", Onxxx_g3_17_1_3_5_1_2_Plus);				// 현재 강화 수치 - + 숫자
		SpecialControlHandler.Add("g3_17_1_3_5_1_3_Prog", Onxxx_g3_17_1_3_5_1_3_Prog);				// 현재 강화 수치 - 프로그래스바
		SpecialControlHandler.Add("g3_17_1_3_5_1_3_1_Value", Onxxx_g3_17_1_3_5_1_3_1_Value);			// 현재 강화 수치 - 퍼센트 수치
		
		SpecialControlHandler.Add("g3_17_1_3_5_2_1_Name", Onxxx_g3_17_1_3_5_2_1_Name);				// 강화 수치 미리보기 -  근속 타이틀
		SpecialControlHandler.Add("g3_17_1_3_5_2_2_Plus", Onxxx_g3_17_1_3_5_2_2_Plus);				// 강화 수치 미리보기 -  + 숫자
		SpecialControlHandler.Add("g3_17_1_3_5_2_3_Prog", Onxxx_g3_17_1_3_5_2_3_Prog);				// 강화 수치 미리보기 -  프로그래스바
		SpecialControlHandler.Add("g3_17_1_3_5_2_3_1_Value", Onxxx_g3_17_1_3_5_2_3_1_Value);			// 강화 수치 미리보기 -  퍼센트 수치
		
		SpecialControlHandler.Add("g3_17_1_3_6_1_Icon", Onxxx_g3_17_1_3_6_1_Icon);					// 강화 예측 효과 아이콘
		SpecialControlHandler.Add("g3_17_1_3_6_2_Label", Onxxx_g3_17_1_3_6_2_Label);					// 강화 예측 보너스 텍스트

		// The button state, its text, the price icon and the cost all run the same material and
		// price checks on each refresh, so they stay in step.
		SpecialControlHandler.Add("g3_17_1_4_1_EnchantBtn", Onxxx_g3_17_1_4_1_EnchantBtn);			// 강화하기 버튼 상태
		SpecialControlHandler.Add("g3_17_1_4_1_1_Name", Onxxx_g3_17_1_4_1_1_Name);					// 강화하기 버튼 텍스트
		SpecialControlHandler.Add("g3_17_1_4_1_3_1_Icon", Onxxx_g3_17_1_4_1_3_1_Icon);				// 강화하기 가격 아이콘
		SpecialControlHandler.Add("g3_17_1_4_1_3_2_Cost", Onxxx_g3_17_1_4_1_3_2_Cost);				// 강화하기 가격 
		SpecialControlHandler.Add("g3_17_1_4_3_0_Name", Onxxx_g3_17_1_4_3_0_Name);					// 재료 자동등록 버튼 명칭 갱신
		
		SpecialControlHandler.Add("g3_17_1_5_1_Title", Onxxx_g3_17_1_5_1_Title);					// 강화 테이블 타이틀 텍스트
		
		SpecialControlHandler.Add("g3_17_1_6_Label", Onxxx_g3_17_1_6_Label);						// 스킬 타이틀
		SpecialControlHandler.Add("g3_17_1_7_Label", Onxxx_g3_17_1_7_Label);						// 스킬 설명
		
		// 버튼 핸들러 초기화
		InitButtonHandler();
	}

	public override void OnBackButton()
	{
		// The back button does not close the prefab at once. It runs the same slide-out as Cancel,
		// which also puts the "g3_1" UI back into info mode.
		OnCloseAction();
	}

	/// <summary>
	/// The cached bar and label values are only discarded when a different, positive UID arrives. A
	/// repeat message for the same commander keeps them, so the bars animate from their last values
	/// instead of jumping from 0.
	/// </summary>
	public override void OnMsg2( string a_Name, UIMessage a_MessageID, 
		long a_KeyName, long a_KeyValue, string a_Par)
	{
		// 강화하기 버튼을 누르고 서버 응답 메시지가 이쪽으로 도착한 경우 
		if ( a_KeyValue > 0 && m_SelectCMDUID != a_KeyValue )
		{
			// 명령카드가 바뀐 경우 2, 3번째 프로그래스바의 베이스가 바뀔 수 있으므로 
			// 캐시된 프로그래스바 값들을 초기화해 줌
			m_SaveProgCurrValue = 0f;
			m_SaveProgCurrLabel = 0f;
			m_SaveProgNextValue = 0f;
			m_SaveProgNextLebel = 0f;

			// The UID is stored before base.OnMsg2 runs, so any refresh that call causes already
			// reads the new commander, and its bars start from the reset value of 0.
			m_SelectCMDUID = a_KeyValue;			
		}

		base.OnMsg2( a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par );
	}

	//! 그리드 콘트롤을 갱신한다.
	//---------------------------------------------------------------------------
	public override void UpdateGridControls(GameObject a_GO, 
		NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		// The base grid update runs first, and only the material grid gets extra work here.
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

		if(a_GO.name == "g3_17_1_2_1_Grid" && a_GridBuilder != null)
		{
			if(m_GridBuilder != null)
			{
				// The previous builder's data is cleared, without deleting its objects, before the
				// new builder is kept. Skipping this would leave stale rows behind.
				m_GridBuilder.InitDataWithoutDelete(this);
			}
			
			m_GridBuilder = a_GridBuilder;
			
			// Null when "g3_1" is not active. In that case no rows are added, but AddMakeTable is
			// still called.
			List<long> materialCMDUIDList = GetMaterialCMDUIDList();

			if(materialCMDUIDList != null)
			{
				// Every slot up to DEF_CMD_REINFORCE_SLOT_COUNT_MAX gets a row, whether or not a
				// material fills it. For example, with a maximum of 5 and two materials the rows
				// hold par1 = uidA, uidB, 0, 0, 0, and a par1 of 0 marks an empty slot for the
				// handlers.
				for(int i=0; i<CSReadOnly.DEF_CMD_REINFORCE_SLOT_COUNT_MAX; i++)
				{
					SortingData2 sortingData = new SortingData2();
					
					// The slot index doubles as the key that cells pass back as a_KeyValue.
					sortingData.KeyValue	= (int)i;

					long par1 = 0;

					if (materialCMDUIDList.Count > i)
					{
						par1 = materialCMDUIDList[i];
					}

					sortingData.par1		= par1;
					
					m_GridBuilder.AddData(i, sortingData);
				}
			}
			
			// The table is built once, after all rows are added.
			m_GridBuilder.AddMakeTable(this);
		}
	}

	/// <summary>
	/// Handlers are bound by method-name strings, so renaming any OnClick method breaks its button
	/// with no compile error.
	/// </summary>
	protected void InitButtonHandler()
	{
		EventButtonAdder_ParamGameObject("g3_17_1_1_0_BG", "OnClick_g3_17_1_1_0_BG");
		EventButtonAdder_ParamGameObject("g3_17_1_2_1_1_0_BG", "OnClick_g3_17_1_2_1_1_0_BG");
		EventButtonAdder_ParamGameObject("g3_17_1_4_1_EnchantBtn", "OnClick_g3_17_1_4_1_EnchantBtn");
		EventButtonAdder_ParamGameObject("g3_17_1_4_2_CancelBtn", "OnClick_g3_17_1_4_2_CancelBtn");
		// Uses the variant without a parameter because OnClick_AutoRegBtn takes no GameObject
		// argument.
		EventButtonAdder("g3_17_1_4_3_AutoRegBtn", "OnClick_AutoRegBtn");
	}

	// 세부정보 버튼 핸들러
	void OnClick_g3_17_1_1_0_BG(GameObject a_GO)
	{
		// Detail view goes back to READY mode on the "g3_1" UI, and nothing happens if that UI is
		// not active.
		if(TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1") == true)
		{
			UIManager2 ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");

			if(ui != null)
			{
				(ui as CSG3_1).OnOpenReadyUI(CSEnum.COMMANDER.WINDOW_TYPE.READY);
			}
		}
	}

	// 리스트 커맨더 선택 버튼 핸들러
	void OnClick_g3_17_1_2_1_1_0_BG(GameObject a_GO)
	{	
		// The clicked cell's key value is its slot index, which the grid maps to the material UID
		// stored in par1.
		UIContents uiContent = a_GO.GetComponent<UIContents>();

		if(uiContent != null)
		{
			long keyValue = uiContent.GetKeyValue();
			
			if(keyValue >= 0)
			{
				long cmdUID = m_GridBuilder.GetSortData_Par1((int)keyValue);

				// Empty slots hold 0 and are ignored, so only a real material changes the selected
				// commander in "g3_1".
				if(cmdUID > 0)
				{
					if(TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1") == true)
					{
						UIManager2 ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");

						if(ui != null)
						{
							(ui as CSG3_1).OnUpdateSelectCommander(cmdUID);
						}
					}
				}
			}
		}
	}

	// 강화하기 버튼 핸들러
	void OnClick_g3_17_1_4_1_EnchantBtn(GameObject a_GO)
	{
		if(TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1") == true)
		{
			UIManager2 ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");

			if(ui != null)
			{
				// "g3_1" decides whether the selected materials are usable. If they are, the
				// request packet is sent; if not, the "g3_21" popup opens and nothing is sent.
				if((ui as CSG3_1).IsConditionSelectList() == true)
				{
					// 이제 서버에 패킷을 보내주자.
					OnSendPacketConfirm();
				}
				else
				{
					// 현재 선택 표시되어있는 커맨더 중 하나를 사용 중인 경우
					TSingleton<UIPrefabManager>.Instance.UIOpen("g3_21", true);
				}
			}
		}
	}

	// 강화하기 취소 버튼 핸들러
	void OnClick_g3_17_1_4_2_CancelBtn(GameObject a_GO)
	{
		// Cancel shares the slide-out path with the back button.
		OnCloseAction();
	}

	// 재료 자동등록 버튼 핸들러
	void OnClick_AutoRegBtn()
	{
		// 현재 트윈 우측 정렬 중이면 캔슬시켜 위치 초기화..
		TSingleton<CSUtilManager>.Instance.CancelLeanTween(gameObject);
		
		// Any running tween on this object is cancelled first so the auto-select refresh starts
		// from a reset position. The selection itself is done by "g3_1".
		if(TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1") == true)
		{
			UIManager2 ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");

			if(ui != null)
			{
				(ui as CSG3_1).OnUpdateAutoSelect();
			}
		}
	}

	////////////////////////////////////////////
	/// 셀 갱신함수
	/// 

	// 선택되있는 커맨더 아이콘 갱신
	string Onxxx_g3_17_1_1_0_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		// a_ResultType tells the caller how to use the returned string: ImageName for a sprite
		// name, StringName for label text, None when the handler has updated the control itself
		// and returns empty.
		a_ResultType = ScriptNameType.ImageName;
		
		string result = string.Empty;
		
		// With no selected commander the icon gets an empty sprite name.
		if(a_KeyValue > 0)
		{
			result = CSCMDBasicInfo.Instance.GetCMDIconName(a_KeyValue);
		}
		
		return result;
	}

	// 선택되있는 커맨더 강화 단계 갱신
	string Onxxx_g3_17_1_1_0_2_Enchant(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.ImageName;
		
		string result = string.Empty;
		
		if(a_KeyValue > 0)
		{
			long enchantLV = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(a_KeyValue);
			
			// Enchant level 0 has no badge, so an unenchanted commander shows an empty sprite.
			if(enchantLV > 0)
			{
				result = CSCMDBasicInfo.Instance.GetCMDEnchantIcon(enchantLV);
			}
		}
		
		return result;
	}

	// 선택되있는 커맨더 등급 갱신
	string Onxxx_g3_17_1_1_0_3_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.None;
		
		// The grade grid is edited directly, and only while the control is visible in the
		// hierarchy.
		if(a_GO.activeInHierarchy == true)
		{
			TSingleton<CSUIManagerUtils>.Instance.UpdateCMDGradeGrid(a_GO, a_KeyValue);
		}

		return string.Empty;
	}

	// 선택되있는 커맨더 모스 아이콘 갱신
	string Onxxx_g3_17_1_1_0_5_Mos(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.ImageName;
		
		string result = string.Empty;
		
		if(a_KeyValue > 0)
		{
			(result) = CSCMDBasicInfo.Instance.GetCMDMOSIcon(a_KeyValue);
		}
		
		return result;
	}

	// 강화 중인 리스트 커맨더 아이콘 갱신
	string Onxxx_g3_17_1_2_1_1_0_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.ImageName;
		
		string result = string.Empty;
		
		if(m_GridBuilder != null)
		{
			// The key value is a grid slot index, cast to int, not a commander UID.
			long cmdUID = m_GridBuilder.GetSortData_Par1((int) a_KeyValue);
			
			if(cmdUID > 0)
			{
				(result) = CSCMDBasicInfo.Instance.GetCMDIconName(cmdUID);
			}
		}
		
		return result;
	}
	
	// 강화 중인 리스트 커맨더 강화 단계 갱신
	string Onxxx_g3_17_1_2_1_1_0_2_Enchant(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.ImageName;
		
		string result = string.Empty;
		
		if(m_GridBuilder != null)
		{
			long cmdUID = m_GridBuilder.GetSortData_Par1((int) a_KeyValue);
			
			if(cmdUID > 0)
			{
				long enchantLV = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(cmdUID);
				
				if(enchantLV > 0)
				{
					(result) = CSCMDBasicInfo.Instance.GetCMDEnchantIcon(enchantLV);
				}
			}
		}
		
		return result;
	}

	// 선택되있는 커맨더 등급 갱신
	string Onxxx_g3_17_1_2_1_1_0_3_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.None;
		
		if(a_GO.activeInHierarchy == true)
		{
			if(m_GridBuilder != null)
			{
				long cmdUID = m_GridBuilder.GetSortData_Par1((int) a_KeyValue);
				
				// Unlike the other list handlers, this one passes the UID on even when the slot is
				// empty (0).
				TSingleton<CSUIManagerUtils>.Instance.UpdateCMDGradeGrid(a_GO, cmdUID);
			}
		}
		
		return string.Empty;
	}

	/// 강화 카드 레벨 갱신
	string Onxxx_g3_17_1_2_1_1_0_5_Level(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		
		string result = string.Empty;
		
		if(m_GridBuilder != null)
		{
			long cmdUID = m_GridBuilder.GetSortData_Par1((int) a_KeyValue);
			
			if(cmdUID > 0)
			{
				long level = CSCMDBasicInfo.Instance.GetCMDLevel(cmdUID);

				if(level > 0)
				{
					// For example, level 12 gives "Lv.12". A level of 0 or below leaves the cell
					// blank.
					result = "Lv." + level.ToString();
				}
			}
		}
		
		return result;
	}

	// 선택되있는 커맨더 모스 아이콘 갱신
	string Onxxx_g3_17_1_2_1_1_0_6_Mos(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.ImageName;
		
		string result = string.Empty;
		
		if(m_GridBuilder != null)
		{
			long cmdUID = m_GridBuilder.GetSortData_Par1((int) a_KeyValue);
			
			if(cmdUID > 0)
			{
				(result) = CSCMDBasicInfo.Instance.GetCMDMOSIcon(cmdUID);
			}
		}
		
		return result;
	}

	// 선택되있는 커맨더 타입 아이콘 갱신
	string Onxxx_g3_17_1_2_1_1_0_9_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.ImageName;
		
		string result = string.Empty;
		
		if(m_GridBuilder != null)
		{
			long cmdUID = m_GridBuilder.GetSortData_Par1((int) a_KeyValue);

			if(cmdUID > 0)
			{
				(result) = CSCMDBasicInfo.Instance.GetCMDMaterialTypeIcon(cmdUID);
			}
		}
		
		return result;
	}

	// 선택되있는 커맨더 타입 명칭 갱신
	string Onxxx_g3_17_1_2_1_1_0_9_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		
		string result = string.Empty;
		
		if(m_GridBuilder != null)
		{
			long cmdUID = m_GridBuilder.GetSortData_Par1((int) a_KeyValue);
			
			if(cmdUID > 0)
			{
				(result) = CSCMDBasicInfo.Instance.GetCMDMaterialTypeName(cmdUID);
			}
		}
		
		return result;
	}
	
	// 선택되있는 커맨더 명칭 갱신
	string Onxxx_g3_17_1_3_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		
		string result = string.Empty;
		
		if(a_KeyValue > 0)
		{
			result = CSCMDBasicInfo.Instance.GetCMDName(a_KeyValue);
		}
		
		return result;
	}
	
	// 선택되있는 커맨더 레벨 갱신
	string Onxxx_g3_17_1_3_2_Level(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		
		string result = string.Empty;
		
		if(a_KeyValue > 0)
		{
			long level = CSCMDBasicInfo.Instance.GetCMDLevel(a_KeyValue);
			
			if(level > 0)
			{
				result = "Lv." + level.ToString();
			}
		}
		
		return result;
	}

	// 선택되있는 커맨더 타입 아이콘,텍스트 갱신
	string Onxxx_g3_17_1_3_3_Type(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		
		string result = string.Empty;
		
		if(a_KeyValue > 0)
		{
			long commanderMosType = CSCMDBasicInfo.Instance.GetCMDMOSTID(a_KeyValue);
			
			if(commanderMosType > 0)
			{
				// The MOS type text comes from the "Mos" CSV, column MOS_TYPE_STRING, in the row
				// for the commander's MOS TID.
				result = CSVDataParser.Instance.GetKoreanName("Mos", "MOS_TYPE_STRING", commanderMosType);
			}
		}
		
		return result;
	}

	// 강화 수치 미리보기 - 전투력
	string Onxxx_g3_17_1_3_4_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		
		// The three stat titles are fixed localized strings and do not depend on the selection.
		return CSUtils.GetLocalString("CSG3_17__1");		// 전투력
	}
	
	// 강화 수치 미리보기 - 힘
	string Onxxx_g3_17_1_3_4_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG3_17__2");		// 힘
	}

	// 강화 수치 미리보기 - 의지
	string Onxxx_g3_17_1_3_4_3_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG3_17__3");		// 의지
	}

	// 강화 수치 미리보기 - 전투력 수치
	string Onxxx_g3_17_1_3_4_1_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		
		StringBuilder stringBuilder = new StringBuilder();
		
		if(a_KeyValue > 0)
		{
			Commander commander = CSPlayer.Instance.GetCommander(a_KeyValue);

			if(commander != null)
			{
				// 합성 예상 경험치
				long plusEXP = GetEnchantEXP();
				
				// 예상 경험치 및 강화 단계
				long expectedExp = 0;
				// Passing the material EXP to GetEnchantValues gives the level the target would
				// reach once reinforced with the current materials.
				long expectedEnchantLV = 0;

				GetEnchantValues(plusEXP, out expectedExp, out expectedEnchantLV);

				// The current stat value is appended first. The index passed to GetVarValue
				// differs per stat row and is paired with the matching bonus call below.
				stringBuilder.Append(commander.GetVarValue(106));
				
				long addSTR = 0;
				
				addSTR = CSCMDBasicInfo.Instance.GetCMDPlusReinforceValue_STR(a_KeyValue, expectedEnchantLV);

				// The bonus is only shown when it is positive, wrapped in the green colour tag and
				// its closing tag. A result could look like "1200 +35" with the "+35" in green.
				if(addSTR > 0)
				{
					stringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_BASE_GREEN);
					stringBuilder.Append(" +");
					stringBuilder.Append(addSTR.ToString());
					stringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
				}
			}
		}

		return stringBuilder.ToString();
	}

	// 강화 수치 미리보기 - 힘 수치
	string Onxxx_g3_17_1_3_4_2_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		
		StringBuilder stringBuilder = new StringBuilder();
		
		if(a_KeyValue > 0)
		{
			Commander commander = CSPlayer.Instance.GetCommander(a_KeyValue);
			
			if(commander != null)
			{
				// 합성 예상 경험치
				long plusEXP = GetEnchantEXP();
				
				// 예상 경험치 및 강화 단계
				long expectedExp = 0;
				long expectedEnchantLV = 0;
				
				GetEnchantValues(plusEXP, out expectedExp, out expectedEnchantLV);
				
				// Same layout as the combat-power row, but using the GetVarValue index and the
				// _INT bonus call of this row.
				stringBuilder.Append(commander.GetVarValue(108));
				
				long addSTR = 0;
				
				addSTR = CSCMDBasicInfo.Instance.GetCMDPlusReinforceValue_INT(a_KeyValue, expectedEnchantLV);

				if(addSTR > 0)
				{
					stringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_BASE_GREEN);
					stringBuilder.Append(" +");
					stringBuilder.Append(addSTR.ToString());
					stringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
				}
			}
		}
		
		return stringBuilder.ToString();
	}

	// 강화 수치 미리보기 - 의지 수치
	string Onxxx_g3_17_1_3_4_3_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		
		StringBuilder stringBuilder = new StringBuilder();
		
		if(a_KeyValue > 0)
		{
			Commander commander = CSPlayer.Instance.GetCommander(a_KeyValue);
			
			if(commander != null)
			{
				// 합성 예상 경험치
				long plusEXP = GetEnchantEXP();
				
				// 예상 경험치 및 강화 단계
				long expectedExp = 0;
				long expectedEnchantLV = 0;
				
				GetEnchantValues(plusEXP, out expectedExp, out expectedEnchantLV);
				
				// Same layout again, with this row's GetVarValue index and the _WIL bonus call.
				stringBuilder.Append(commander.GetVarValue(107));
				
				long addSTR = 0;
				
				addSTR = CSCMDBasicInfo.Instance.GetCMDPlusReinforceValue_WIL(a_KeyValue, expectedEnchantLV);

				if(addSTR > 0)
				{
					stringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_BASE_GREEN);
					stringBuilder.Append(" +");
					stringBuilder.Append(addSTR.ToString());
					stringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
				}
			}
		}
		
		return stringBuilder.ToString();
	}

	// 현재 강화 수치 - 근속 타이틀
	string Onxxx_g3_17_1_3_5_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG3_17__4");		// 근속
	}

	// 현재 강화 수치 -+ 숫자
	string Onxxx_g3_17_1_3_5_1_2_Plus(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		
		string result = string.Empty;
		
		if(a_KeyValue > 0)
		{
			long enchantLV = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(a_KeyValue);
			
			// Built with no lower limit, so an unenchanted commander reads "+0" plus the localized
			// suffix.
			result = "+" + enchantLV.ToString() + CSUtils.GetLocalString("CSG3_17__5");	// 강화
		}
		
		return result;
	}

	// 현재 강화 수치 - 프로그래스바
	string Onxxx_g3_17_1_3_5_1_3_Prog(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.None;
		
		if(a_KeyValue > 0)
		{
			UIProgressBar progBar = a_GO.GetComponent<UIProgressBar>();
			
			if(progBar != null)
			{
				long expValue;
				long enchantLV;
				
				// A plus-EXP of 0 returns the commander's current EXP and enchant level, with no
				// materials counted. The commander comes from m_SelectCMDUID, not from a_KeyValue.
				GetEnchantValues(0, out expValue, out enchantLV);
				
				long maxEnchantLV = CSCMDBasicInfo.Instance.GetCMDMaxEnchantLV();

				// At max level the bar is set full directly, with no tween, and the cached value
				// is left as it was.
				if(enchantLV >= maxEnchantLV)
				{
					progBar.value = 1.0f;
				}
				else
				{
					long grade = CSCMDBasicInfo.Instance.GetCMDCurGrade(a_KeyValue);
					
					// The required-EXP column depends on grade, and the row is the next enchant
					// level. For example, grade 3 at level 4 reads CMDMastery column
					// "CMDMSTR_REQ_3", row 5.
					string expColumn = "CMDMSTR_REQ_" + grade.ToString();
					
					long nextEnchantLV = enchantLV + 1;				
					// 다음 강화단계에 필요한 경험치
					long requiredEXP = CSVDataParser.Instance.GetCSVIntData("CMDMastery", expColumn, nextEnchantLV);

					// Fraction of the next level's requirement, e.g. 150 / 600 = 0.25.
					float value = (float)expValue / (float)requiredEXP;

					float interval = 0.5f;
					float delay = 0.0f;
					
					// Tweens from the last shown value over 0.5 s, then stores the new value as
					// the start of the next tween.
					UpdateProgressBar(a_GO, m_SaveProgCurrValue, value, interval, delay);
					m_SaveProgCurrValue = value;
				}
			}
		}
		
		return string.Empty;
	}
	
	// 현재 강화 수치 - 퍼센트 수치
	string Onxxx_g3_17_1_3_5_1_3_1_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.None;

		if(a_KeyValue > 0)
		{
			UILabel label = a_GO.GetComponent<UILabel>();

			if(label != null)
			{
				long expValue, enchantLV;

				GetEnchantValues(0, out expValue, out enchantLV);
				
				long maxEnchantLV = CSCMDBasicInfo.Instance.GetCMDMaxEnchantLV();

				// Same current-EXP and level lookup as the bar above, so the bar and the label
				// always agree on the level.
				if(enchantLV >= maxEnchantLV)
				{
					label.text = "MAX";
				}
				else
				{
					long grade = CSCMDBasicInfo.Instance.GetCMDCurGrade(a_KeyValue);

					string expColumn = "CMDMSTR_REQ_" + grade;

					// 다음 단계
					long nextEnchantLV = enchantLV + 1;

					// 다음 단계에 필요한 경험치
					long requiredEXP = CSVDataParser.Instance.GetCSVIntData("CMDMastery", expColumn, nextEnchantLV);

					// 최대치에 몇 퍼센트 
					float value = ((float)expValue / (float)requiredEXP) * 100.0f;

					// 100이상일수 소수점 잘림 문제 발생하여 100일경우 코드에서 처리
					if (value >= 100.0f)
					{
						label.text = "MAX";
					}
					else
					{
						float interval = 0.5f;
						float delay = 0.0f;

						// The label counts from the last shown percent to the new one with the
						// "{0:F1}%" format, and the cache is then updated.
						TSingleton<CSActionManager>.Instance.OnUpdateLabelFormatValue(label, m_SaveProgCurrLabel, value, "{0:F1}%", interval, delay);
						m_SaveProgCurrLabel = value;
					}
				}
			}
		}
		
		return string.Empty;
	}

	// 강화 수치 미리보기 - 근속 타이틀
	string Onxxx_g3_17_1_3_5_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG3_17__6");		// 근속
	}
	
	// 강화 수치 미리보기 -  + 숫자
	string Onxxx_g3_17_1_3_5_2_2_Plus(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;

		string result = string.Empty;

		if(a_KeyValue > 0)
		{
			// 합성 예상 경험치
			long plusEXP = GetEnchantEXP();
			
			// 현재 레벨 업 되지 않은 상태에서의 경험치
			long curEXP = 0;
			long expectedEnchantLV = 0;

			GetEnchantValues(plusEXP, out curEXP, out expectedEnchantLV);
			
			result = "+" + expectedEnchantLV.ToString() + CSUtils.GetLocalString("CSG3_17__7");	// 강화
		}

		return result;
	}

	// 강화 수치 미리보기 -  프로그래스바
	string Onxxx_g3_17_1_3_5_2_3_Prog(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.None;
		
		UIProgressBar progBar = a_GO.GetComponent<UIProgressBar>();
		
		if(progBar != null)
		{
			// Reset to empty on every call, so with no selection the preview bar shows 0.
			progBar.value = 0.0f;

			if(a_KeyValue > 0)
			{
				long grade = CSCMDBasicInfo.Instance.GetCMDCurGrade(a_KeyValue);

				long curEnchantLV = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(a_KeyValue);

				long maxEnchantLV = CSCMDBasicInfo.Instance.GetCMDMaxEnchantLV();

				// The max test here uses the current level, not the expected one.
				if(curEnchantLV >= maxEnchantLV)
				{
					progBar.value = 1.0f;
				}
				else
				{
					string expColumn = "CMDMSTR_REQ_" + grade.ToString();

					// 강화 예상 강화 단계
					long nextEnchantLV = curEnchantLV + 1;

					// 다음 레벨에 필요한 경험치
					long requiredEXP = CSVDataParser.Instance.GetCSVIntData("CMDMastery", expColumn, nextEnchantLV);

					// 경험치 합산 값
					long plusEXP = GetEnchantEXP();
					
					// 현재 단계에서 참고 단계 변동폭 stack
					long expValue;
					long expectedEnchantLV;
					
					GetEnchantValues(plusEXP, out expValue, out expectedEnchantLV);

					float value = 0;

					// 현재 강화단계 요구 경험치
					if(expectedEnchantLV == curEnchantLV)
					{
						value = (float)expValue / (float)requiredEXP;
					}
					// 현재 강화단계보다 높을 경우 100%
					else if(expectedEnchantLV > curEnchantLV)
					{
						value = 1.0f;
					}

					float interval = 0.5f;
					float delay = 0.0f;
					
					// Animates from the cached preview value, which OnMsg2 resets when the
					// commander changes.
					UpdateProgressBar(a_GO, m_SaveProgNextValue, value, interval, delay);
					m_SaveProgNextValue = value;
				}
			}
		}
		
		return string.Empty;
	}

	// 강화 수치 미리보기 -  퍼센트 수치
	string Onxxx_g3_17_1_3_5_2_3_1_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.None;

		UILabel label = a_GO.GetComponent<UILabel>();
		
		if(label != null)
		{
			// Defaults to "0.0%" so the "MAX" test further down only matches text set during this
			// call.
			label.text = "0.0%";

			if(a_KeyValue > 0)
			{
				// 정지
				if(LeanTween.isTweening(a_GO) == true)
				{
					LeanTween.cancel(a_GO);
				}

				long grade = CSCMDBasicInfo.Instance.GetCMDCurGrade(a_KeyValue);

				long curEnchantLV = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(a_KeyValue);

				long maxEnchantLV = CSCMDBasicInfo.Instance.GetCMDMaxEnchantLV();

				if(curEnchantLV >= maxEnchantLV)
				{
					label.text = "MAX";
				}
				else
				{
					string expColumn = "CMDMSTR_REQ_" + grade.ToString();

					// 강화 예상 강화 단계
					long nextEnchantLV = curEnchantLV + 1;

					// 강화 다음 레벨에 필요한 경험치
					long requiredEXP = CSVDataParser.Instance.GetCSVIntData("CMDMastery", expColumn, nextEnchantLV);

					// 경험치 합산 값
					long plusEXP = GetEnchantEXP();
					
					
					// 강화 단계에서 참고 단계 변동폭 stack
					long expValue;
					long expectedEnchantLV;
					
					GetEnchantValues(plusEXP, out expValue, out expectedEnchantLV);
					

					float tempValue = 0;

					// 현재 강화단계 요구 경험치
					if(expectedEnchantLV >= maxEnchantLV)
					{
						label.text = "MAX";
					}
					else if(expectedEnchantLV == curEnchantLV)
					{
						tempValue = (float)expValue / (float)requiredEXP;
					}
					// 현재 강화단계보다 높을 경우
					else if(expectedEnchantLV > curEnchantLV)
					{
						// 강화 단계를 넘어가는 증가폭 (최소 1)
						long enchantLvRange = expectedEnchantLV - curEnchantLV;

						nextEnchantLV = expectedEnchantLV + 1;

						// 다음 강화 단계에 필요한 경험치
						requiredEXP = CSVDataParser.Instance.GetCSVIntData("CMDMastery", expColumn, nextEnchantLV);

						tempValue = (float)enchantLvRange + (float)expValue / (float)requiredEXP;
					}
					
					// Checked against the label text, which only "MAX" branches change after the
					// default was set above.
					if(label.text.Equals("MAX") == false)
					{
						// 최대치에 몇 퍼센트 
						float percent = tempValue * 100.0f;
						
						float interval = 0.5f;
						float delay = 0.0f;
						
						TSingleton<CSActionManager>.Instance.OnUpdateLabelFormatValue(label, m_SaveProgNextLebel, percent, "{0:F1}%", interval, delay);
						m_SaveProgNextLebel = percent;
					}
				}
			}
		}
		
		return string.Empty;
	}
	
	// 강화 예측 효과 아이콘
	string Onxxx_g3_17_1_3_6_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		// The tooltip events from the previous refresh are removed every time, so they do not pile
		// up and vanish once max is no longer reached.
		a_ResultType = ScriptNameType.ImageName;
		
		TSingleton<CSTooltipManager>.Instance.OnDelEvent(a_GO);
		
		string result = string.Empty;
		
		if(a_KeyValue > 0)
		{
			// 합성 예상 경험치
			long plusEXP = GetEnchantEXP();
			
			// 현재 레벨 업 되지 않은 상태에서의 경험치
			long curEXP = 0;
			long expectedEnchantLV = 0;
			
			GetEnchantValues(plusEXP, out curEXP, out expectedEnchantLV);
			
			long maxEnchantLV = CSCMDBasicInfo.Instance.GetCMDMaxEnchantLV();
			
			// Only a preview that reaches max enchant shows the bonus icon and wires press/release
			// to OnPressSelectUI and OnReleaseSelectUI by name, with the commander UID as their
			// argument.
			if(expectedEnchantLV >= maxEnchantLV)
			{
				TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_KeyValue,a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
				TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_KeyValue,a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);

				result = CSCMDBasicInfo.Instance.GetCMDEnchantIcon(expectedEnchantLV);
			}
		}
		
		return result;
	}

	// 강화 예측 보너스 텍스트
	string Onxxx_g3_17_1_3_6_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		
		string result = string.Empty;
		
		if(a_KeyValue > 0)
		{
			// 합성 예상 경험치
			long plusEXP = GetEnchantEXP();
			
			// 현재 레벨 업 되지 않은 상태에서의 경험치
			long curEXP = 0;
			long expectedEnchantLV = 0;
			
			GetEnchantValues(plusEXP, out curEXP, out expectedEnchantLV);
			
			long maxEnchantLV = CSCMDBasicInfo.Instance.GetCMDMaxEnchantLV();
			
			// Shown under the same condition as the bonus icon, so the label and the icon appear
			// together.
			if(expectedEnchantLV >= maxEnchantLV)
			{
				result = CSUtils.GetLocalString("CSG3_17__8");	// 보너스 효과		
			}
		}
		
		return result;
	}

	// 강화하기 버튼 상태
	string Onxxx_g3_17_1_4_1_EnchantBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.None;
		
		// Both the sprite and the interactivity follow IsConditionEnchant, so this must run again
		// whenever silver or the material selection changes.
		if(IsConditionEnchant() == true)
		{
			// 버튼 활성화
			TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO,"CommanderReinforce_1013", true);
		}
		else
		{
			// 버튼 비활성화
			TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO,"CommanderReinforce_1015", false);
		}
		
		return string.Empty;
	}
	
	// 강화하기 버튼 텍스트
	string Onxxx_g3_17_1_4_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		
		StringBuilder stringBuilder = new StringBuilder();

		if(IsConditionEnchant() == true)
		{
			stringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
		}
		else
		{
			stringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
		}
		
		stringBuilder.Append(CSUtils.GetLocalString("CSG3_17__9"));	// 강화하기
		
		stringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);


		long price = GetEnchantPrice();

		if(price > 0)
		{
			// With a price row visible, the button text moves down 12 units to make room. Without
			// one, it stays centred.
			a_GO.transform.localPosition = new Vector3(0, -12, 0);
		}
		else
		{
			a_GO.transform.localPosition = Vector3.zero;
		}
		
		return stringBuilder.ToString();
	}

	// 강화하기 가격 아이콘
	string Onxxx_g3_17_1_4_1_3_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.ImageName;
		
		string result = string.Empty;
		
		long price = GetEnchantPrice();
		
		if(price > 0)
		{
			// The silver icon only appears when the materials cost something.
			result += TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(MoneyType.MONEYTYPE_SILVER);
		}
		
		return result;
	}

	// 강화하기 가격
	string Onxxx_g3_17_1_4_1_3_2_Cost(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
				
		StringBuilder stringBuilder = new StringBuilder();
		
		long mySilver = CSPlayer.Instance.GetMySilver();
		
		long price = GetEnchantPrice();
		
		if(price > 0)
		{
			// Red when the player's silver is below the price. "{0:N0}" adds group separators, so
			// 12500 becomes "12,500".
			if(mySilver >= price)
			{
				stringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
			}
			else
			{
				stringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
			}
			
			stringBuilder.Append(string.Format("{0:N0}", price));
			stringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
		}
		
		return stringBuilder.ToString();
	}

	// 재료 자동등록 버튼 명칭 갱신
	string Onxxx_g3_17_1_4_3_0_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		
		string result = string.Empty;

		if(TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1") == true)
		{
			UIManager2 ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");

			if(ui != null)
			{
				// The button text switches between two localized strings depending on whether
				// "g3_1" reports the material slots as full. It stays blank if that UI is not
				// active.
				bool isFullSelect = (ui as CSG3_1).IsFullReinforceMaterials();

				// 모두 선택
				if(isFullSelect == true)
				{
					result = CSUtils.GetLocalString("CSG3_17__12");
				}
				// 자동선택
				else
				{
					result = CSUtils.GetLocalString("CSG3_17__11");
				}
			}
		}
		
		return result;
	}
	
	// 강화 테이블 타이틀 텍스트
	string Onxxx_g3_17_1_5_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG3_17__10");		// 강화 효과
	}

	// 스킬 타이틀
	string Onxxx_g3_17_1_6_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		
		string result = string.Empty;
		
		// Reads m_SelectCMDUID rather than a_KeyValue. The title only appears when the mastery row
		// of the commander names a buff.
		if(m_SelectCMDUID > 0)
		{
			// Mastery TID, then the CMDMSTR_BUFF_1 column of that CMDMastery row, then the buff
			// ID. OnPressSelectUI uses the same chain.
			long assetMasteryID = CSCMDBasicInfo.Instance.GetCMDMasteryTID(m_SelectCMDUID);
			
			// 해당 커맨더의 스킬 아이디
			long buffID = CSVDataParser.Instance.GetCSVIntData("CMDMastery", "CMDMSTR_BUFF_1", assetMasteryID);
			
			if(buffID > 0)
			{
				result = CSUtils.GetLocalString("CSG3_7__11");
			}
		}
		
		return result;
	}

	// 스킬 설명
	string Onxxx_g3_17_1_7_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		
		string result = string.Empty;
		
		if(m_SelectCMDUID > 0)
		{
			long assetMasteryID = CSCMDBasicInfo.Instance.GetCMDMasteryTID(m_SelectCMDUID);
			
			// 해당 커맨더의 스킬 아이디
			long buffID = CSVDataParser.Instance.GetCSVIntData("CMDMastery", "CMDMSTR_BUFF_1", assetMasteryID);
			
			if(buffID > 0)
			{
				// The description text comes from the "AE_Commander" CSV, column CAE_DESC, for
				// that buff.
				result = CSVDataParser.Instance.GetKoreanName("AE_Commander", "CAE_DESC", buffID);
			}
		}
		
		return result;
	}

	////////////////////////////////////////////
	/// 기능함수

	// 강화 후의 강화 예상 수치 반환
	void GetEnchantValues(long a_PlusEXP, out long a_EXP, out long a_EnchantLV)
	{
		// Both outputs stay 0 when no commander is selected or the player no longer has it, so
		// callers then see level 0 and 0 EXP.
		a_EXP = 0;
		a_EnchantLV = 0;
		
		if(m_SelectCMDUID > 0)
		{
			// temp commander
			Commander commander = CSPlayer.Instance.GetCommander(m_SelectCMDUID);
			
			if(commander != null)
			{
				// The commander works out the leftover EXP and the resulting level after adding
				// a_PlusEXP. This class only passes the values on.
				commander.GetExpectPlusMasteryPoint(a_PlusEXP, out a_EXP, out a_EnchantLV);
			}
		}
	}

	// 재료로 얻을 강화 예상 경험치
	long GetEnchantEXP()
	{
		long result = 0;
		
		List<long> materialCMDUIDList = GetMaterialCMDUIDList();
		
		// The list is passed as is, including null when "g3_1" is not active.
		result = CSCMDBasicInfo.Instance.GetTotalEnchantEXP(materialCMDUIDList);

		return result;
	}

	// 재료 리스트로 배열 생성
	List<long> GetMaterialCMDUIDList()
	{
		// The material selection belongs to the "g3_1" UI. This returns null when that UI is not
		// active, and every caller has to handle that.
		if(TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1") == true)
		{
			UIManager2 ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");

			if(ui != null)
			{
				return (ui as CSG3_1).GetSelectKEYListUID();
			}
		}
		
		return null;
	}

	// 강화 소요 비용
	long GetEnchantPrice()
	{
		// Adds each material's provide price. For example, materials worth 500 and 700 cost 1200.
		// UIDs with no matching commander are skipped, and a null list costs 0.
		long result = 0;

		List<long> materialCMDUIDList = GetMaterialCMDUIDList();

		if(materialCMDUIDList != null)
		{
			Commander materialCMD = null;
			
			for(int i=0; i<materialCMDUIDList.Count; i++)
			{
				materialCMD = CSPlayer.Instance.GetCommander(materialCMDUIDList[i]);

				if(materialCMD != null)
				{
					result += materialCMD.GetMyProvidePrice();
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Checks run in order and stop at the first failure: gold, silver, material, and then a
	/// non-empty material list.
	/// </summary>
	bool IsConditionEnchant()
	{
		bool result = true;

		// 골드 체크
		if(IsConditionEnoughGold() == false)
		{
			result = false;
		}
		// 실버 체크
		else if(IsConditionEnoughSilver() == false)
		{
			result = false;
		}
		// 재료 체크
		else if(IsConditionEnoughMaterial() == false)
		{
			result = false;
		}
		// 강화 재료가 선택 되어있는가 체크
		else
		{
			List<long> cmdList = GetMaterialCMDUIDList();
			
			// 강화 재료 선택여부
			if(cmdList == null || cmdList.Count <= 0)
			{
				result = false;
			}
		}
		
		return result;
	}

	/// <summary>
	/// Returns true whatever the state, so the gold step never blocks.
	/// </summary>
	bool IsConditionEnoughGold()
	{
		bool result = true;

		return result;
	}
	
	/// <summary>
	/// A price of 0 always passes, because any silver amount is at least 0.
	/// </summary>
	bool IsConditionEnoughSilver()
	{
		bool result = false;

		long mySilver = CSPlayer.Instance.GetMySilver();
		long price = GetEnchantPrice();

		if(mySilver >= price)
		{
			result = true;
		}

		return result;
	}

	/// <summary>
	/// Returns true whatever the state. The real material requirement is the list check in
	/// IsConditionEnchant.
	/// </summary>
	bool IsConditionEnoughMaterial()
	{
		bool result = true;
		
		return result;
	}

	// 마우스 터치 시 세팅 효과 보여줌
	void OnPressSelectUI(GameObject a_GO, long a_CMDUID)
	{
		// Reached through the tooltip press event registered by the max-enchant icon. It opens the
		// "s4_1" tooltip with the buff description, and OnReleaseSelectUI closes it.
		if(a_CMDUID > 0)
		{
			long assetMasteryID = CSCMDBasicInfo.Instance.GetCMDMasteryTID(a_CMDUID);
			
			// 해당 커맨더의 스킬 아이디
			long buffID = CSVDataParser.Instance.GetCSVIntData("CMDMastery", "CMDMSTR_BUFF_1", assetMasteryID);
			
			if(buffID > 0)
			{
				UIManager2 ui = TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_1");
				
				if(ui != null)
				{
					(ui as CSS4_1).SetText(CSVDataParser.Instance.GetKoreanName("AE_Commander", "CAE_DESC", buffID));
				}
			}
		}
	}
	
	// 마우스 릴리즈 시 툴팁창 닫음 
	void OnReleaseSelectUI(GameObject a_GO, long a_CMDUID)
	{
		// 툴팁창 닫기
		TSingleton<UIPrefabManager>.Instance.UIClose("s4_1");
	}
	
	/////////////////////////
	// 강화 테이블 Open,Close

	// opening g3_17_1
	public void OnOpenAction()
	{
		// 선택된 커맨더 강화 정보 테이블 갱신
		TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g3_17", "g3_17_1_2_1_Grid", 0);
		
		// The material grid is refreshed before the slide-in, so the window arrives with current
		// rows.
		Transform t_G317 = GetUIGameObject("g3_17_1_Window");

		if(t_G317 != null)
		{
			// Already open means no tween and no input lock, which also avoids locking input
			// twice.
			if(t_G317.localPosition != m_EndedPos)
			{
				// 오픈 애니메 동안 터치 막아줌
				TSingleton<CSUIManagerUtils>.Instance.PreventInput();

				float time = 0.3f;
				float delayTime = 0;
		
				// Input stays blocked until the tween's completion callback, which also snaps the
				// window to the exact end position.
				LeanTween.moveLocal(t_G317.gameObject, m_EndedPos, time).setDelay(delayTime).setEase(LeanTweenType.linear).setOnComplete( ()=>
				{
					t_G317.localPosition = m_EndedPos;

					// 오픈 애니메가 완료되면 터치 풀어줌
					TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
				});	
			}
		}
	}

	/// <summary>
	/// Frame-by-frame version of the slide-in: it builds up Time.deltaTime for 0.3 s and finishes
	/// with the window at m_EndedPos.
	/// </summary>
	IEnumerator OnOpenActiveCoroutine()
	{
		Transform window = GetUIGameObject("g3_17_1_Window");

		if(window != null)
		{
			float interval = 0;
			float distance = m_EndedPos.x - window.localPosition.x;
			
			float time = 0.3f;
			float deltaTime = 0;
			
			while(true)
			{
				deltaTime += Time.deltaTime;
				
				if(deltaTime < time)
				{
					interval = (distance * (deltaTime/time));
					
					window.localPosition = new Vector3(window.localPosition.x , m_EndedPos.y + interval, m_EndedPos.z);
					
					window.localPosition = m_EndedPos;
				}
				else
				{
					window.localPosition = m_EndedPos;
					break;
				}
				
				yield return null;
			}
		}
	}

	// closing g3_17_1
	public void OnCloseAction()
	{
		// Input is blocked during the slide-out. Once it completes, "g3_1" clears its selections,
		// switches from REINFORCE to INFO and highlights m_SelectCMDUID again, in that order.
		Transform t_G317 = GetUIGameObject("g3_17_1_Window");
		
		if(t_G317 != null)
		{
			// Already closed means no tween, so the "g3_1" reset only happens after a real
			// slide-out.
			if(t_G317.localPosition != m_StartPos)
			{
				TSingleton<CSUIManagerUtils>.Instance.PreventInput();

				float time = 0.3f;
				float delayTime = 0;
				
				LeanTween.moveLocal(t_G317.gameObject, m_StartPos, time).setDelay(delayTime).setEase(LeanTweenType.linear).setOnComplete( ()=>
				{
					TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);

					if(TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1") == true)
					{
						UIManager2 ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
						
						if(ui != null)
						{
							// 선택했던것들 다 풀어줌
							(ui as CSG3_1).OnResetSelectData();
							
							(ui as CSG3_1).OnCloseUI(CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE);
							(ui as CSG3_1).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.INFO);
							
							// 기본 정보 강조표시로 돌아감
							(ui as CSG3_1).OnUpdateSelectUI(m_SelectCMDUID);
						}
					}
				});	
			}
		}
	}

	/// <summary>
	/// Sends the target UID and the material UIDs from "g3_1" as one reinforce request, and only
	/// when at least one material is selected. Nothing here updates the caches; OnMsg2 resets them
	/// when a different commander UID arrives.
	/// </summary>
	public void OnSendPacketConfirm()
	{
		// 강화시킬 커맨더 정보 (타겟이 되는 커맨더)
		long assetCMDUID = m_SelectCMDUID;
		
		// 강화시킬때 쓰이는 커맨더 카드 정보들 (재료)
		List<long> materialCMDUIDList = GetMaterialCMDUIDList();
		
		// 강화시킬때 쓰이는 커맨더 카드는 적어도 한장 있어야 함
		if(materialCMDUIDList.Count >0)
		{
			// 커맨더 강화 요청 페킷
			TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_CMDREINFORCE_BIN_7(assetCMDUID, materialCMDUIDList);
		}
	}
}

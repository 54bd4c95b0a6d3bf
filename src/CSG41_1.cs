using System.Collections.Generic;
using UnityEngine;


public class CSG41_1 : UIManager2
{
	private bool mCheckReward;					// 출석 체크 보상 검사 상태

	NGUIGridBuilder		m_GridBuilder;			// 그리드 매니져.
	const long			m_SelectGID = 100;		// 선택한 출석 GID.

	protected override void OnDestroy()
	{
		Release(); // 메모리 제거
	}

    protected override void InitUIManager()
	{
		#region Local
		SpecialControlHandler.Add("g41_1_1_1_0_Title", OnProcessSpecialControl_g41_1_1_1_0_Title); // Text(string) 셋팅 UnityEngine.UI.Text
		#endregion
		#region g41_1_2_1_0.Grid 의 자식들
		SpecialControlHandler.Add("g41_1_2_1_0_0_0_BG", OnProcessSpecialControl_g41_1_2_1_0_0_0_BG);
		SpecialControlHandler.Add("g41_1_2_1_0_0_1_Day", OnProcessSpecialControl_g41_1_2_1_0_0_1_Day);
		SpecialControlHandler.Add("g41_1_2_1_0_0_2_1_Rarity", OnProcessSpecialControl_g41_1_2_1_0_0_2_1_Rarity);
		SpecialControlHandler.Add("g41_1_2_1_0_0_2_2_Icon", OnProcessSpecialControl_g41_1_2_1_0_0_2_2_Icon);
		SpecialControlHandler.Add("g41_1_2_1_0_0_2_3_Amount", OnProcessSpecialControl_g41_1_2_1_0_0_2_3_Amount);
		SpecialControlHandler.Add("g41_1_2_1_0_0_2_4_Grade", OnProcessSpecialControl_g41_1_2_1_0_0_2_4_Grade);
		SpecialControlHandler.Add("g41_1_2_1_0_0_3_Check", OnProcessSpecialControl_g41_1_2_1_0_0_3_Check);
		SpecialControlHandler.Add("g41_1_2_1_0_0_4_Mask", OnProcessSpecialControl_g41_1_2_1_0_0_4_Mask);
		#endregion
		#region UI Check Button
		SpecialControlHandler.Add("g41_1_2_2_GainBtn", OnProcessSpecialControl_g41_1_2_2_GainBtn);
		SpecialControlHandler.Add("g41_1_2_2_0_Name", OnProcessSpecialControl_g41_1_2_2_0_Name);
		#endregion
		#region UI LabelText
		SpecialControlHandler.Add("g41_1_2_3_Label", OnProcessSpecialControl_g41_1_2_3_Label);
		#endregion
		// 버튼 핸들러 초기화
		InitButtonHandler();
	}
	/// <summary>
	/// 만약 a_GO 로 들어온 Control 에서 Grid가 있다면 강제로 재설정 하게 해주자.
	/// </summary>
	/// <param name="a_GO"></param>
	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

		// Only the reward-list grid is rebuilt here; every other control is left to the base
		// update.
		if (a_GO.name == "g41_1_2_1_0_Grid")
		{
			if (a_GridBuilder != null)
			{
				// 만약 기존 list 값이 있다면 삭제해야 한다.
				if (m_GridBuilder != null)
				{
					// 이건 게임 오브베잙트 지우지 않고, Data만 삭제하는 것이다.
					m_GridBuilder.InitDataWithoutDelete(this);
				}
				// 그리드 빌더
				m_GridBuilder = a_GridBuilder;

				// Grid 값 채우기
				List<long> missionTIDList = GetSpecialMissionTIDList(m_SelectGID);
				// An empty mission list adds no rows, and AddMakeTable still runs with no data.
				for( int i = 0; i < missionTIDList.Count; i++ )
				{
					LanvoTra.SortingData2 item = new LanvoTra.SortingData2();
					// The row index is stored as KeyValue, so the cell handlers use a_KeyValue as
					// the zero-based day slot and read the mission TID back through par1.
					item.KeyValue = i;
					item.par1 = missionTIDList[i];
					// Grid 값 채우기
					m_GridBuilder.AddData(i, item);
				}
				// 그리드 채우기
				m_GridBuilder.AddMakeTable(this, false);
			}
			// 생성된 UITable을 가져와서 리포지션을 강제로 한번 해준다
			UITable uiTable = m_GridBuilder != null ? m_GridBuilder.GetComponentInParent<UITable>() : null;
			// This runs even when a_GridBuilder is null, so it uses the builder from an earlier
			// fill; with none stored yet, there is no table to reposition.
			if(uiTable)
			{
				// The rows are forced into place once after filling so the table layout matches
				// the new row count.
				uiTable.Reposition();
			}
		}
	}

	public override void OnBackButton()
	{
		// 부모꺼 호출
		base.OnBackButton();
	}
	#region BUTTON HANDLER
	protected void InitButtonHandler()
	{
		EventButtonAdder("g41_1_1_0_BackBtn", "OnBackButton");
		EventButtonAdder("g41_1_2_2_GainBtn", "OnClick_GainBtn");
	}

	private void OnClick_GainBtn()
	{
		// The TID of the reward that can be claimed now; a value not above DEF_INIT_VALUE means
		// nothing is claimable, and no request is sent.
		long rewardCategory = CSPlayer.Instance.GetPlayerNation().GetSpecialMissionGainTID(m_SelectGID);

		if( rewardCategory > CSReadOnly.DEF_INIT_VALUE )
		{
			// 카테고리 받기
			TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_GAIN_SMISSION_BIN_VAR1(rewardCategory);
		}
	}
	#endregion

	#region SpecialHandler Functions
	private string OnProcessSpecialControl_g41_1_1_1_0_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string str = string.Empty;

		// 출석 이름
		str = CSVDataParser.Instance.GetKoreanName("SpecialMission","S_MISSION_NAME", m_SelectGID);
		
		return str;
	}
	#region g41_1_2_1_0.Grid 의 자식들
	private string OnProcessSpecialControl_g41_1_2_1_0_0_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		// str
		string str = string.Empty;

		// Both child backgrounds must exist; if either is missing, null is returned and neither
		// one is toggled.
		Transform gainObj = a_GO.transform.Find("g41_1_2_1_0_0_0_0_BG");
		if( gainObj == null )
		{
			return null;
		}
		Transform lockObj = a_GO.transform.Find("g41_1_2_1_0_0_0_1_BG");
		if( lockObj == null )
		{
			return null;
		}

		// 7일이면
		if( ((a_KeyValue+1) % 7) == 0 )
		{
			gainObj.gameObject.SetActive(false);
			lockObj.gameObject.SetActive(true);
		}
		else
		{
			gainObj.gameObject.SetActive(true);
			lockObj.gameObject.SetActive(false);
		}

		return str;
	}

	private string OnProcessSpecialControl_g41_1_2_1_0_0_1_Day(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string str = string.Empty;

		// 만약 그리드 Builder가 있다면
		if(m_GridBuilder != null)
		{
			// 일 데이터
			long day = m_GridBuilder.GetSortData_Par1( (int)a_KeyValue );

			// day가 있다면
			if( day > CSReadOnly.DEF_INIT_VALUE )
			{
				// 스페셜 텍스트
				string specialColor = string.Empty;
				bool isSpecialDay = false;
				// 7 번째 Set은 Special 포인트로 중앙에 배치
				if( ((a_KeyValue+1) % 7) == 0 )
				{
					isSpecialDay = true;
					specialColor = CSReadOnly.COLOR_HEX_DAILYEVENT_SPECIAL;
				}
				// 일반 색상 세팅
				else
				{
					specialColor = CSReadOnly.COLOR_HEX_DAILYEVENT_NORMAL;
				}
				// 라벨
				UILabel daySpecialLabel = a_GO.GetComponent<UILabel>();
				if (daySpecialLabel)
				{
					// 컬러 변경
					Color changeColor = Color.white;
					// The colour constants are stored without '#'. If parsing fails, changeColor
					// is left at the default TryParseHtmlString writes on failure, not at white.
					ColorUtility.TryParseHtmlString("#" + specialColor, out changeColor);
					daySpecialLabel.color = changeColor;
					// 폰트 크기 변경
					if(isSpecialDay)
					{
						// Special days get a font one point larger (16 against 15).
						daySpecialLabel.fontSize = 16;
					}
					else
					{
						daySpecialLabel.fontSize = 15;
					}
				}
				// 도착 날짜 보여주기
				str = CSVDataParser.Instance.GetKoreanName("SpecialMissionReturn", "SR_MISSION_STR", day);
			}
		}
		return str;
	}

	private string OnProcessSpecialControl_g41_1_2_1_0_0_2_1_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string str = string.Empty;

		// 만약 그리드 Builder가 있다면
		if (m_GridBuilder != null)
		{
			// 일
			long day = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

			// day가 있다면
			if (day > CSReadOnly.DEF_INIT_VALUE)
			{
				// Only item rewards get a rarity frame; commander and resource rewards leave an
				// empty image name.
				switch ( CSPlayer.Instance.GetPlayerNation().GetRewardType(day, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1) )
				{
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
						{
						}
						break;
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
						{
							long rewardTID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(day, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1);
							// 아이템 테두리
							str = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(rewardTID);
						}
						break;
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
						{
						}
						break;
				}
			}
		}

		return str;
	}

	private string OnProcessSpecialControl_g41_1_2_1_0_0_2_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string str = string.Empty;

		// 만약 그리드 Builder가 있다면
		if (m_GridBuilder != null)
		{
			// 일
			long day = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

			// day가 있다면
			if (day > CSReadOnly.DEF_INIT_VALUE)
			{
				// 보상 TID
				long rewardTID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(day, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1);
				// Tooltip press and release events are only registered when the reward TID is
				// valid, so a cell without a reward has no tooltip.
				if (rewardTID > CSReadOnly.DEF_INIT_VALUE)
				{
					switch( CSPlayer.Instance.GetPlayerNation().GetRewardType(day, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1) )
					{
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
							{
								TSingleton<CSTooltipManager>.Instance.OnAddEvent(rewardTID, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
								TSingleton<CSTooltipManager>.Instance.OnAddEvent(rewardTID, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
								// 커맨더 초상화
								str = CSVDataParser.Instance.GetCSVData("CommanderTID","CMD_PORTRAIT_MR", rewardTID);
							}
							break;
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
							{
								TSingleton<CSTooltipManager>.Instance.OnAddEvent(rewardTID, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
								TSingleton<CSTooltipManager>.Instance.OnAddEvent(rewardTID, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
								// 아이템 Icon
								str = CSVDataParser.Instance.GetCSVData("Item","ITEM_ICON", rewardTID);
							}
							break;
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
							{
								TSingleton<CSTooltipManager>.Instance.OnAddEvent(rewardTID, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
								TSingleton<CSTooltipManager>.Instance.OnAddEvent(rewardTID, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
								// 돈 이미지
								str = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString( (LanvoTra.MoneyType)rewardTID  );
							}
							break;
					}
				}
			}

			// 만약 7번째보상이라면 별 이펙트 표시
			if (((a_KeyValue + 1) % 7) == 0)
			{
				// OnPlay runs again each time this cell is refreshed, and nothing here removes an
				// earlier effect.
				GameObject obj = TSingleton<CSEffectManager>.Instance.OnPlay("FX_UI_LoginCheck_03", new Vector3(0f, 0f, 0f), a_GO.transform);
				if (obj)
				{
					obj.transform.localScale = new Vector3(1f, 1f, 1f);
				}
			}
		}


		return str;
	}

	private string OnProcessSpecialControl_g41_1_2_1_0_0_2_3_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string str = string.Empty;

		// 만약 그리드 Builder가 있다면
		if (m_GridBuilder != null)
		{
			// 일
			long day = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

			// day가 있다면
			if (day > CSReadOnly.DEF_INIT_VALUE)
			{
				long rewardAmount = CSPlayer.Instance.GetPlayerNation().GetRewardAmount(day, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1);

				// 보상 수량이 1보다 클 경우만 세팅을 하자.
				if (rewardAmount > 1)
				{
					// string
					string amountStr = string.Format("{0:N0}", rewardAmount);
					switch( CSPlayer.Instance.GetPlayerNation().GetRewardType(day, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1) )
					{
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
							{
								// 보여줄 string
								str = amountStr;
							}
							break;
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
							{
								// 보여줄 string
								str = amountStr;
							}
							break;
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
							{
								// 보여줄 string
								str = amountStr;
							}
							break;
					}
				}
			}
		}

		return str;
	}


	private string OnProcessSpecialControl_g41_1_2_1_0_0_2_4_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;

		// Inactive cells are skipped, so their stars keep whatever state they had last.
		if(a_GO.activeInHierarchy == true)
		{
			// 별
			UISprite[] uiSprites = a_GO.GetComponentsInChildren<UISprite>(true);
			// 만약 널이 아니라면
			if( uiSprites != null )
			{
				// 일단 다 끄고 시작
				for( int i = 0; i < uiSprites.Length; i++ )
				{
					uiSprites[i].gameObject.SetActive(false);
				}

				// 만약 그리드 Builder가 있다면
				if (m_GridBuilder != null)
				{
					// 일
					long day = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
					// day가 있다면
					if (day > CSReadOnly.DEF_INIT_VALUE)
					{
						// 기본 등급
						long basicGrade = 0;
						// 각성
						long awakenGrade = 0;

						// 보상 TID
						long rewardTID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(day, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1);
						if (rewardTID > CSReadOnly.DEF_INIT_VALUE)
						{
							switch( CSPlayer.Instance.GetPlayerNation().GetRewardType(day, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1) )
							{
								case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
									{
										// 커맨더 등급
										basicGrade = CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(rewardTID);

										// 사실 커맨더에서는 이걸 쓸 일이 없겠지만.. 혹시 모르니 각성 별도 표시하자
										awakenGrade = CSCMDBasicInfo.Instance.GetCMDCurrAwakenTID(rewardTID);
									}
									break;
								case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
									{
										// 아이템 종류
										long type = CSItemBasicInfo.Instance.GetItemType_TID(rewardTID);
										// 만약 장비 타입이 아니면 별을 아예 표시하지 마라
										if( CSItemBasicInfo.Instance.IsEquipType(type) )
										{
											// 아이템 등급
											basicGrade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(rewardTID);

											// 장비링에서는 각성 등급을 따로 저장해서 보여줘야 한다.
											awakenGrade = CSItemBasicInfo.Instance.GetItemAwakening_TID(rewardTID);
										}
									}
									break;
								case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
									{
									}
									break;
							}
						}

						// grid값
						UIGrid targetGrid = a_GO.GetComponent<UIGrid>();
						if(targetGrid != null)
						{
							// 다시 값 세팅
							for (int i = 0; i < basicGrade; i++)
							{
								uiSprites[i].gameObject.SetActive(true);
								// 노란색 별
								if( awakenGrade > i )
								{
									TSingleton<CSUtilManager>.Instance.SetUISprite(uiSprites[i].gameObject, CSReadOnly.DEF_NAME_UI_1309);
								}
								// 회색 별
								else
								{
									TSingleton<CSUtilManager>.Instance.SetUISprite(uiSprites[i].gameObject, CSReadOnly.DEF_NAME_UI_1308);
								}
							}

							// 그리드 repositionNow
							targetGrid.repositionNow = true;
						}
					}
				}
			}
		}

		return string.Empty;
	}

	private string OnProcessSpecialControl_g41_1_2_1_0_0_3_Check(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		string str = string.Empty;

		// 만약 그리드 Builder가 있다면
		if (m_GridBuilder != null)
		{
			// 일
			long day = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

			// day가 있다면
			if (day > CSReadOnly.DEF_INIT_VALUE)
			{
				// 보상 수령으로 체킹완료를 했다면
				if (CSPlayer.Instance.GetPlayerNation().IsRewardGainComplete(m_SelectGID, day) == true)
				{
					// 체크 투명도 alpha
					TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO, 1f);
				}
				// 아니면
				else
				{
					// 체크 투명도 alpha
					TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO, 0f);
                }
			}
		}

		return str;
	}

	private string OnProcessSpecialControl_g41_1_2_1_0_0_4_Mask(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		// str
		string str = string.Empty;

		// 만약 그리드 Builder가 있다면
		if (m_GridBuilder != null)
		{
			// Returns null (not empty) when a mask child is missing, the same as the background
			// handler.
			Transform gainObj = a_GO.transform.Find("g41_1_2_1_0_0_4_0_Mask");
			if (gainObj == null)
			{
				return null;
			}
			Transform lockObj = a_GO.transform.Find("g41_1_2_1_0_0_4_1_Mask");
			if (lockObj == null)
			{
				return null;
			}

			GameObject setObj = null;

			// 7일이면
			if (((a_KeyValue + 1) % 7) == 0)
			{
				gainObj.gameObject.SetActive(false);
				lockObj.gameObject.SetActive(true);
				setObj = lockObj.gameObject;
			}
			else
			{
				gainObj.gameObject.SetActive(true);
				lockObj.gameObject.SetActive(false);
				setObj = gainObj.gameObject;
			}

			// 일
			long day = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

			// day가 있다면
			if (day > CSReadOnly.DEF_INIT_VALUE)
			{
				// 보상 수령으로 체킹완료를 했다면
				if (CSPlayer.Instance.GetPlayerNation().IsRewardGainComplete(m_SelectGID, day) == true)
				{
					// 체크 투명도 alpha
					TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(setObj, 1f);
				}
				// 아니면
				else
				{
					// 체크 투명도 alpha
					TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(setObj, 0f);
				}
			}
		}

		return str;
	}
	#endregion

	private string OnProcessSpecialControl_g41_1_2_1_0_0_3_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		// str
		string str = string.Empty;

		// 3번째가 체크였다.
		str = CSUtils.GetLocalString("CSG41_1__2");

		return str;
	}

	private string OnProcessSpecialControl_g41_1_2_2_GainBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;

		// 만약 받을 수 있는 상태라면
		if( CSPlayer.Instance.GetPlayerNation().IsRewardExistGainTID(m_SelectGID) )
		{
			// 버튼을 풀어준다.
			TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 1f, true);
		}
		else
		{
			// 버튼을 막아준다.
			TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 0f, false);
		}

		return string.Empty;
	}
	private string OnProcessSpecialControl_g41_1_2_2_0_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG41_1__3");
	}

	private string OnProcessSpecialControl_g41_1_2_3_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		// str
		string str = string.Empty;

		// 받을 수 있는 상태가 아니라면
		if (CSPlayer.Instance.GetPlayerNation().IsRewardExistGainTID(m_SelectGID) == false)
		{
			str = CSUtils.GetLocalString("CSG41_1__4");
		}

		return str;
	}
	#endregion

	#region GRID Function
	// 스페셜 미션 TID리스트를 구한다. 스페셜 미션
	private List<long> GetSpecialMissionTIDList(long a_GID)
	{
		return TSingleton<CSDicDataManager>.Instance.GetSpecialMission(a_GID);
	}
	#endregion

	#region Click Event
	// 보상 아이콘 Press 할 경우 - a_TID : 보상 TID
	public void OnPressSelectUI(GameObject a_GO, long a_TID)
	{
		UIContents content = a_GO.GetComponent<UIContents>();

		// UIContents must be on the pressed object; GetComponent returns null otherwise and the
		// next call would throw.
		long keyValue = content.GetKeyValue();

		// 만약 keyValue가 있다면
		if (keyValue > CSReadOnly.DEF_BASE_VALUE)
		{
			// 일
			long day = m_GridBuilder.GetSortData_Par1((int)keyValue);

			// day가 있다면
			if (day > CSReadOnly.DEF_INIT_VALUE)
			{
				long rewardTID = a_TID;

				// 보상 TID가 있다면
				if (rewardTID > CSReadOnly.DEF_INIT_VALUE)
				{
					switch ( CSPlayer.Instance.GetPlayerNation().GetRewardType(day, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1) )
					{
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
							{
								TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0, rewardTID);
							}
							break;
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
							{
								TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, rewardTID);
							}
							break;
						// Resource rewards open s4_1 with a text description instead of a value
						// popup, because a resource has no item or commander table entry.
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
							{
								// 돈 이미지를 설명 s4_1에서 보여줘야 함.
								CSS4_1 s41 = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true);
								if(s41 != null)
								{
									s41.SetText( TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc((LanvoTra.MoneyType)rewardTID) ); 
								}
							}
							break;
					}
				}
			}
		}
	}

	// Release 할 경우
	private void OnReleaseSelectUI(GameObject a_GO, long a_Index)
	{
		// 만약 s4_4이 열려져 있다면 s4_4를 닫는다.
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_4"))
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_4");
		}
		// 만약 s4_5이 열려져 있다면 s4_5를 닫는다.
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_5"))
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_5");
		}
		// 만약 s4_6이 열려져 있다면 s4_6를 닫는다.
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6"))
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
		}
		// 만약 s4_1이 열려져 있다면 s4_1를 닫는다.
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_1"))
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_1");
		}
	}
	#endregion

	// 그리드 갱신
	private void RefreshGrid()
	{
		// Grid refresh goes through the prefab manager, which calls back into UpdateGridControls
		// with this grid's name.
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g41_1", "g41_1_2_1_0_Grid", 0);
	}

	public void RefreshUI()
	{
		// 그리드 초기화
		RefreshGrid();

		// 래퍼에 있는 주요 컨트롤 값들 초기화
		// 받기 버튼
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g41_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g41_1_2_2_GainBtn");
		// 안내 라벨
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g41_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g41_1_2_3_Label");
	}

	public void InitUI(bool checkReward)
	{
		// 출석체크 보상 가능 체크
		mCheckReward = checkReward;
		// UI 갱신
		RefreshUI();
	}
}

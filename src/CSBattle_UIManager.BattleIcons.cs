/*
 * Creates, places, animates and decorates the battle icons of commanders, which live in two NGUI
 * grids: a left grid and a right grid. GetBattleIcon is the shared lookup. It picks the grid with
 * CSBattleObjectMgr.IsLeftCommander and finds the child keyed by the commander UID, and almost
 * every other method starts from it. Positions come in as 1-based slots. Right-side slots are
 * mirrored within each row of three and then made zero-based before GetOriginPosition turns them
 * into local grid coordinates. Effects are attached through CSEffectManager and removed by
 * scanning an icon's CSUIEffectContents children for the key that GetEffectIndex gives. The
 * isMoving flag links MoveBattleIcons to ShakeBattleIcon.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;

public partial class CSBattle_UIManager : UIManager2
{
	#region 사망처리 SetBattleIcon
	/// <summary>
	/// @brief 
	/// 커맨더 UID로 배틀 아이콘 하나를 추가해서 만든다.
	/// </summary>
	public UnityEngine.GameObject PlusMakeBattleIcons_Sub(long commander_UID, NGUIGridBuilder gridBuilder)
	{
		// 0보다 클때만
		if (commander_UID > 0)
		{
			// 키밸류를 넣어서 만든다
			UnityEngine.GameObject go = gridBuilder.PlusDataAndMakeChild(commander_UID);

			return go;
		}

		// A UID of zero or below creates nothing and returns null to the caller.
		return null;
	}

	/// <summary>
	/// 배틀 아이콘들 만들기 (내외부 사용)
	/// </summary>
	/// <param name="cmdList"> 리스트 </param>
	/// <param name="gridBuilder"> 그리드 빌더 </param>
	private void MakeBattleIcons_Sub(List<long> cmdList, NGUIGridBuilder gridBuilder)
	{
		// An empty list leaves the grid exactly as it was. Only a non-empty list clears the grid
		// and rebuilds it.
		if (cmdList.Count > 0)
		{
			// 모두 지운다
			gridBuilder.ClearAndDestroy(this);

			// The loop index still advances past entries with a UID of zero or below. In that case
			// AddData receives non-contiguous indices, and the skipped UIDs get no icon.
			for (int i = 0, icount=cmdList.Count; i < icount; i++)
			{
				long _commander_UID =cmdList[i];
				if (_commander_UID > 0)
				{
					LanvoTra.SortingData2 keyValue = new LanvoTra.SortingData2();
					keyValue.KeyValue = _commander_UID;
					gridBuilder.AddData(i, keyValue);
				}
			}

			//ReMakeTable
			gridBuilder.ReMakeTable(this, false);
		}
	}
	#endregion

	#region Reinforcement
	/// <summary>
	/// Returns true only when the commander's own grid has no child keyed by this UID. Any UID that
	/// IsLeftCommander does not report as left is checked against the right grid.
	/// </summary>
	public bool IsCreateReinforcementBattleIcon(long a_UID)
	{
		if (CSBattleObjectMgr.Instance.IsLeftCommander(a_UID) == true)
		{
			if (m_leftBattleIconGridBuilder.GetChildByKeyValue(a_UID) == null)
			{
				return true;
			}
		}
		else
		{
			if (m_rightBattleIconGridBuilder.GetChildByKeyValue(a_UID) == null)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Makes sure the commander has an icon, creating it or reactivating the existing one. It then
	/// sets a start position and a 0.2 scale and tweens the icon into its grid slot while it grows
	/// back to full size. a_OldPos is used only to find the source control's name. a_NewPos is a
	/// 1-based slot.
	/// </summary>
	public void MoveReinforcementBattleIcon(long a_UID, long a_OldPos, long a_NewPos, bool isSupportor)
	{
		GameObject go_Icon = null;
		Vector3 vec3d = Vector3.zero;

		// The move tween and the scale tween share the same duration and delay, so they start
		// together after 0.2 s and finish together at 0.7 s.
		float moveLocalDuration = 0.5f;
		float moveLocalDelay = 0.2f;
		bool isLeft;

		if (CSBattleObjectMgr.Instance.IsLeftCommander(a_UID) == true)
		{
			isLeft = true;
			go_Icon = m_leftBattleIconGridBuilder.GetChildByKeyValue(a_UID);
			if (go_Icon == null)
			{
				// 초기화
				go_Icon = PlusMakeBattleIcons_Sub(a_UID, m_leftBattleIconGridBuilder);
			}
			else
			{
				// An icon that already exists, possibly hidden, is shown again instead of being
				// built a second time, so no second child is added under the same key.
				go_Icon.SetActive(true);

				if (CSUtils.IsDebug())
				{
					Debug.LogError("Already Has BattleIcon left");
				}
			}
		}
		else
		{
			isLeft = false;
			go_Icon = m_rightBattleIconGridBuilder.GetChildByKeyValue(a_UID);
			if (go_Icon == null)
			{
				// 초기화
				go_Icon = PlusMakeBattleIcons_Sub(a_UID, m_rightBattleIconGridBuilder);
			}
			else
			{
				go_Icon.SetActive(true);

				if (CSUtils.IsDebug())
				{
					Debug.LogError("Already Has BattleIcon left");
				}
			}
		}

		// 위치 설정
		// 0) 일단 만들어지면 포지션 아언
		// 1) 증원인원일 경우 -> 부대화면 위치에서 시작
		// 2) 신규부대인 경우 -> 위로 올라가게 한다
		if (isSupportor == true)
		{
			// 부대화면에서 날아가고 그리드안에서 점점 커짐.
			string strPrefabName = GetReinforcementName(a_UID, a_OldPos);
			// When a_OldPos is not 10, 11 or 12, GetReinforcementName picks no name. If this
			// lookup then yields null, the icon keeps its current position and scale but still
			// tweens into its slot.
			GameObject goSource = TSingleton<UIPrefabManager>.Instance.GetUIControlObject(CSBattleUIUpdator.BattlePrefabName, strPrefabName);

			if (goSource != null)
			{
				// The world position is copied, not the local one, so the icon starts over the
				// source control even though the two objects have different parents.
				go_Icon.transform.position = new Vector3(goSource.transform.position.x, goSource.transform.position.y, goSource.transform.position.z);
				
				go_Icon.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
			}
		}
		else
		{
			// 처음에 맵 중간위치까지 이동

			go_Icon.transform.position = Vector3.zero;
			// After the world position is zeroed, the resulting local position is read back and
			// raised by 110 local units, so the icon rises from above the point that lines up with
			// the world origin.
			Vector3 _vecPos = go_Icon.transform.localPosition;
			go_Icon.transform.localPosition = _vecPos + new Vector3(0, 110, 0);// + 위쪽으로.
			go_Icon.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
		}


		// 자리 배치
		if (false == isLeft)
		{
			// 순번 -> 자리 체인지
			a_NewPos = GetRightReverseBattleIconPosition(a_NewPos);
		}

		// a_Pos는 -1을 해준다.
		a_NewPos -= 1;

		if (go_Icon != null)
		{
			float _posX;
			float _posY;

			if (isLeft)
			{
				// GetOriginPosition takes the zero-based slot. For example, a left a_NewPos of 2
				// becomes slot 1. A right a_NewPos of 1 is mirrored to 3 and then becomes slot 2.
				m_leftBattleIconGridBuilder.GetOriginPosition(a_NewPos, out _posX, out _posY);
			}
			else
			{
				m_rightBattleIconGridBuilder.GetOriginPosition(a_NewPos, out _posX, out _posY);
			}

			// 2017.1.10 NGUI 문법바뀜
			LeanTween.moveLocal(go_Icon, new Vector3(_posX, _posY, 0), moveLocalDuration).setDelay(moveLocalDelay).setEase(LeanTweenType.linear).setOnComplete(EndedLeanTweenMoveLocal, a_UID);
			LeanTween.scale(go_Icon, new Vector3(1, 1, 1), moveLocalDuration).setEase(LeanTweenType.easeInCubic).setDelay(moveLocalDelay);
		}
	}

	/// <summary>
	/// 2017.1.10 NGUI 바귀면서 추가시킴
	/// </summary>
	private void EndedLeanTweenMoveLocal(System.Object _ID)
	{
	}

	public void EndedTweenAndDelayInit3DCharacter(long a_ID)
	{
	}

	/// <summary>
	/// 부대 투입 UI 오브젝트를 찾는다 (2017.9.22)
	/// </summary>
	public void PlayUIEffectReinforcement(long a_UID, long a_OldPos)
	{
		string strPrefabName = GetReinforcementName(a_UID, a_OldPos);
		GameObject goSource = TSingleton<UIPrefabManager>.Instance.GetUIControlObject(CSBattleUIUpdator.BattlePrefabName, strPrefabName);
	}

	/// <summary>
	/// 부대투입명 (2017.9.22)
	/// </summary>
	public string GetReinforcementName(long a_UID, long a_Index)
	{
		string strName = string.Empty;

        // Each side maps index 10, 11 and 12 to one of three control names. Any other index, or
        // any non-left UID with an unlisted index, returns string.Empty.
        if (CSBattleObjectMgr.Instance.IsLeftCommander(a_UID) == true)
		{
			if (a_Index == 10)
			{
				strName = "8201_3_1_1_1_1_Icon";
			}
			else if (a_Index == 11)
			{
				strName = "8201_3_1_1_2_1_Icon";
            }
			else if (a_Index == 12)
			{
				strName = "8201_3_1_1_3_1_Icon";
            }
		}
		else
		{
			if (a_Index == 10)
			{
				strName = "8201_3_2_1_1_1_Icon";
            }
			else if (a_Index == 11)
			{
				strName = "8201_3_2_1_2_1_Icon";
            }
			else if (a_Index == 12)
			{
				strName = "8201_3_2_1_3_1_Icon";
            }
		}

		return strName;
	}
	#endregion

	#region 위치 이동
	//-------------------------------------------------------------------------------------------
	/// <summary>
	/// @brief 배틀 아이콘을 움직인다.
	/// 위치 교체시에 사용된다.
	/// 삭제/추가후에도 한번씩 사용해준다.
	/// </summary>
	/// <param name="commander_UID"></param>
	/// <param name="desposition"> 출력용 순번 </param>
	public void MoveBattleIcons(long commander_UID, long desposition, float delay, float playtime)
	{
		// The flag is set before the lookup, so it is set even when no icon is found. The next
		// ShakeBattleIcon call clears it and returns without shaking.
		isMoving = true;
		bool isLeft;
		GameObject go_Icon = GetBattleIcon(commander_UID, out isLeft);
		if (go_Icon != null)
		{
			// Right-side slots are mirrored within their row of three before being made
			// zero-based, exactly as in MoveReinforcementBattleIcon and
			// RePositioningBattleIcons_Sub.
			if (isLeft == false)
			{
				// 순번 -> 자리 체인지
				desposition = GetRightReverseBattleIconPosition(desposition);
			}

			// desposition는 -1을 해준다.
			desposition -= 1;

			float _posX;
			float _posY;
			if (isLeft)
			{
				m_leftBattleIconGridBuilder.GetOriginPosition(desposition, out _posX, out _posY);
			}
			else
			{
				m_rightBattleIconGridBuilder.GetOriginPosition(desposition, out _posX, out _posY);
			}

			// Any LeanTween still running on the icon, such as the reinforcement move or the nod
			// in ShakeBattleIcon, is cancelled. Otherwise it would keep writing the position while
			// iTween moves it.
			if (LeanTween.isTweening(go_Icon))
			{
				LeanTween.cancel(go_Icon);
			}

			//  설정 이동 -> 이거 -> NGUI 카메라 이동액션
			iTween.MoveTo(go_Icon, iTween.Hash("isLocal", true, "x", _posX, "y", _posY, "easetype", "easeOutQuad", "time", playtime, "delay", delay));
		}
	}
	#endregion

	#region 우측진영 PositioningBoard 좌표 순서가다르기 때문
	/// <summary>
	/// Swaps the first and third positions of each 1-based group of three and leaves the middle one
	/// alone: 1↔3, 4↔6, 7↔9, while 2, 5 and 8 pass through. Zero has remainder 0 and maps to -2. A
	/// negative value such as -1 has a negative remainder in C#, so it passes through unchanged.
	/// </summary>
	private long GetRightReverseBattleIconPosition(long position)
	{
		if ((position % 3) == 1)
		{
			return position + 2;
		}
		else if ((position % 3) == 0)
		{
			return position - 2;
		}

		return position;
	}
	#endregion

	#region 포지셔닝한 배틀 아이콘 리스트 보여주기
	//-------------------------------------------------------------------------------------------
	/// <summary>
	/// @brief
	/// 포지셔닝한 배틀 아이콘들을 화면 아래로 옮기고 숨긴다.
	/// </summary>
	/// <param name="cmdList"> 리스트 </param>
	private void InitPositioningBattleActionList(List<long> cmdList, bool isLeft, NGUIGridBuilder gridBuilder)
	{
		// Each found icon is parked at local (0, -500) and hidden. UIDs without an icon in this
		// grid are skipped.
		for (int i = 0, icount = cmdList.Count; i < icount; i++)
		{
			long _commander_UID = cmdList[i];

			//모두 찾기
			GameObject go = gridBuilder.GetChildByKeyValue(_commander_UID);
			if (go != null)
			{
				go.transform.localPosition = new Vector3(0, -500f, 0);
				go.SetActive(false);
			}
		}
	}

	private void RePositioningBattleIcons(List<long> cmdList, bool isLeft, NGUIGridBuilder gridBuilder)
	{
		// Delays grow by 0.2 s per entry in list order. The first icon starts after 0.2 s, the
		// second after 0.4 s and the third after 0.6 s, so the icons slide in one after another.
		float _delay = 0.2f;

		for (int i = 0, icount = cmdList.Count; i < icount; i++)
		{
			long _commander_UID = cmdList[i];

			RePositioningBattleIcons_Sub(_commander_UID, isLeft, gridBuilder, _delay);
			_delay += 0.2f;
		}
	}

	/// <summary>
	/// @brief
	/// 배틀 아이콘을 화면 바깥 좌우에서
	/// 그리드의 제자리로 슬라이딩해준다.
	/// </summary>
	private void RePositioningBattleIcons_Sub(long a_commander_UID, bool isLeft, NGUIGridBuilder gridBuilder, float a_delay)
	{
		float moveLocalDuration = 0.4f;

		// Nothing happens if the battle object is missing. The slot is read from the object's
		// value under key 14202 and then handled like the other position arguments: mirrored on
		// the right side, then made zero-based.
		CSBattleObject _battleObj = CSBattleObjectMgr.Instance.GetBattleObject(a_commander_UID);
		if (_battleObj != null)
		{
			long nPos;
			_battleObj.GetVarValue(14202L, out nPos);

			if (false == isLeft)
			{
				// 순번 -> 자리 체인지
				nPos = GetRightReverseBattleIconPosition(nPos);
			}

			// realPosition는 -1을 해준다.
			nPos -= 1;

			float _posX;
			float _posY;
			gridBuilder.GetOriginPosition(nPos, out _posX, out _posY);

			///모두
			GameObject go = gridBuilder.GetChildByKeyValue(a_commander_UID);
			if (go != null)
			{
                // The icon first jumps to x = -900 on the left or +900 on the right, with y at 0,
                // so it slides in horizontally from its own side of the screen.
                if (isLeft)
                {
                    go.transform.localPosition = new Vector3(-900f, 0, 0);
                }
                else
                {
                    go.transform.localPosition = new Vector3(900, 0, 0);
                }

                // The icon's contents are refreshed before it moves. The state icon gets 0 as the
                // old value and the player-data value under key 158 as the current one.
                UpdateBattleIconBactBlue(a_commander_UID, 0);
				UpdateBattleIconBactRed(a_commander_UID);

				long cmd = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(a_commander_UID, 158L);
				UpdateBattleStateIcon(a_commander_UID, 0, cmd, 0);

				// This is a local iTween move with easeOutQuad over 0.4 s, started after the
				// staggered delay.
				iTween.MoveTo(go, iTween.Hash("isLocal", true, "x", _posX, "y", _posY, "easetype", "easeOutQuad", "time", moveLocalDuration, "delay", a_delay));
			}
		}
	}

    /// <summary>
    /// 배틀 아이콘 현재 스킬명 출력
    /// </summary>
    public void UpdateBattleCastingSkillName(long commander_UID, long type)
    {
        long commandType = CSBattleObjectMgr.Instance.m_Battledata.GetBattleObjectValue(commander_UID, 14205L);

        bool isLeft;
        GameObject go_Icon = GetBattleIcon(commander_UID, out isLeft);
        if (go_Icon != null)
        {
            GameObject go = null;
            if (isLeft == true)
            {
                // The casting label's child name depends on the side, because the left and right
                // icon prefabs name their children differently.
                go = UIHelper.GetGameObjectInChilds(go_Icon, "8201_2_2_2_10_Casting");
            }
            else
            {
                go = UIHelper.GetGameObjectInChilds(go_Icon, "8201_2_3_2_10_Casting");
            }

            // Type 10 shows the label and fills it with the skill name. Every other type hides it.
            if (type == 10L)
            {
                go.SetActive(true);

                UILabel Nametext = go.GetComponent<UILabel>();
                if (Nametext != null)
                {
                    // The skill ID comes from the battle data under key 14211, and its name is
                    // looked up in the Skill_Active table.
                    long casting_skillID = CSBattleObjectMgr.Instance.m_Battledata.GetBattleObjectValue(commander_UID, 14211L);
                    string skillname = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", casting_skillID);

                    // A skill ID of 0 overrides whatever the lookup returned, so no skill name is
                    // shown.
                    if (casting_skillID == 0)
                    {
                        skillname = string.Empty;
                    }

                    Nametext.text = skillname;
                }
            }
            else
            {
                go.SetActive(false);
            }
        }
    }

    // ---------------------------------------------------------------------------
    /// <summary>
    /// 배틀 아이콘 상태이상 표시
    /// </summary>
    public void UpdateBattleStateIcon(long commander_UID, long Old_Mos_Grd, long Cur_Mos_Grd, long SkillID)
  	{
        // The displayed status is driven by the battle-data value under key 14205. Old_Mos_Grd and
        // Cur_Mos_Grd only feed the number label.
        long commandType = CSBattleObjectMgr.Instance.m_Battledata.GetBattleObjectValue(commander_UID, 14205L);

        bool isLeft;
		GameObject go_Icon = GetBattleIcon(commander_UID, out isLeft);
		if (go_Icon != null)
		{	
			GameObject go = null;
			GameObject targetGO = null;
			if (isLeft == true)
			{
				go = UIHelper.GetGameObjectInChilds(go_Icon, "8201_2_2_2_13_2_Name");
				targetGO = UIHelper.GetGameObjectInChilds(go_Icon, "8201_2_2_2_13_1_Label");
			
			}
			else
			{
				go = UIHelper.GetGameObjectInChilds(go_Icon, "8201_2_3_2_13_2_Name");
				targetGO = UIHelper.GetGameObjectInChilds(go_Icon, "8201_2_3_2_13_1_Label");
			}
			
			// Type 10 hides both the name label and the value label.
			if (commandType == 10L)
			{
				go.SetActive(false);
				targetGO.SetActive(false);
			}
			else
			{
				go.SetActive(true);
				targetGO.SetActive(true);
				
				// 상태이상의 따른 텍스트 업데이트
				UILabel status_Name_text = go.GetComponent<UILabel>();
				float Percentage_ratio = 0;
				float time = 1.2f;
				string Status = string.Empty;

				// Types 3, 4 and 5 take string rows 33, 34 and 35 from the String table and prefix
				// them with "% ". Each of these types, and type 6, then animates the value label
				// from the old grade to the current one over 1.2 s.
				if (commandType == 3L)
				{
					Status = CSVDataParser.Instance.GetCSVData("String", "STR_STRING_KR", 33);
					status_Name_text.text = "% "+ Status;
					// The long grades are cast to int here, so values outside the int range wrap.
					UpdateProgressNumberLabel(targetGO, (int)Old_Mos_Grd, (int)Cur_Mos_Grd, time, Percentage_ratio);
				}
				else if (commandType == 4L)
				{
					Status = CSVDataParser.Instance.GetCSVData("String", "STR_STRING_KR", 34);
					status_Name_text.text = "% "+ Status;
					UpdateProgressNumberLabel(targetGO, (int)Old_Mos_Grd, (int)Cur_Mos_Grd, time, Percentage_ratio);
				}
				else if (commandType == 5L)
				{
					Status = CSVDataParser.Instance.GetCSVData("String", "STR_STRING_KR", 35);
					status_Name_text.text = "% "+ Status;
					UpdateProgressNumberLabel(targetGO, (int)Old_Mos_Grd, (int)Cur_Mos_Grd, time, Percentage_ratio);
				}
				else if (commandType == 6L)
				{
					Status = CSVDataParser.Instance.GetCSVData("String", "STR_STRING_KR", 35);
					// Type 6 shows a localized string rather than the table row read just above.
					status_Name_text.text = "% "+ CSUtils.GetLocalString("CSBattle_UIManager2__1");
					UpdateProgressNumberLabel(targetGO, (int)Old_Mos_Grd, (int)Cur_Mos_Grd, time, Percentage_ratio);
				}
				else
				{
					// Any other type keeps both labels active but clears their text.
					status_Name_text.text = string.Empty;
					UILabel status_text = targetGO.GetComponent<UILabel>();
					status_text.text = string.Empty;
				}
			}	
		}
	}
    #endregion

    //-------------------------------------------------------------------------------------------
    // EnableEvent 배틀 아이콘
    public void EnableAllBattleIcons(bool isLeft)
	{
		if (isLeft)
		{
			// Only commanders in the list from GetCommander_ExceptBOReinforcementsList for that
			// side are affected. An icon for a commander outside that list keeps its collider
			// state.
			List<long> cmdList = CSBattleObjectMgr.Instance.m_Battledata.GetCommander_ExceptBOReinforcementsList(true);
			for (int i = 0, count = cmdList.Count; i < count; i++)
			{
				SetEnableTouchEventBattleIcon(cmdList[i]);
			}
		}
		else
		{
			List<long> cmdList = CSBattleObjectMgr.Instance.m_Battledata.GetCommander_ExceptBOReinforcementsList(false);
			for (int i = 0, count = cmdList.Count; i < count; i++)
			{
				SetEnableTouchEventBattleIcon(cmdList[i]);
			}
		}
	}

	//-------------------------------------------------------------------------------------------
	// DisableEvnet 배틀 아이콘
	public void DisableAllBattleIcons(bool isLeft)
	{
		if (isLeft)
		{
			List<long> cmdList = CSBattleObjectMgr.Instance.m_Battledata.GetCommander_ExceptBOReinforcementsList(true);
			for (int i = 0, count = cmdList.Count; i < count; i++)
			{
				SetDisableTouchEventBattleIcon(cmdList[i]);
			}
		}
		else
		{
			List<long> cmdList = CSBattleObjectMgr.Instance.m_Battledata.GetCommander_ExceptBOReinforcementsList(false);
			for (int i = 0, count = cmdList.Count; i < count; i++)
			{
				SetDisableTouchEventBattleIcon(cmdList[i]);
			}
		}
	}
	
	//-------------------------------------------------------------------------------------------
	// 배틀 아이콘 이펙트 붙이기 (리스트기준)
	public void AttatchEffectToBattleIcon(List<long> commanderList, CSBattleObjectMgr.BattleIconEffectType btype)
	{
		// Each UID is handled by the single-commander overload, which skips icons that are
		// inactive or already carry this effect.
		for (int i = 0, count = commanderList.Count; i < count; i++)
		{
			AttatchEffectToBattleIcon(commanderList[i], btype);
		}
	}
	
	//-------------------------------------------------------------------------------------------
	// 배틀 아이콘 이펙트 제거 (리스트 + 특정이펙트 넣을경우 제거되지 않음)
	public void DeleteEffectToBattleIconExceptType(List<long> commanderList, CSBattleObjectMgr.BattleIconEffectType a_eType)
	{
		for (int i = 0, count = commanderList.Count; i < count; i++)
		{
			DeleteEffectToBattleIconExceptType(commanderList[i], a_eType);
		}
	}
	
	public void DeleteEffectToBattleIcon(List<long> commanderList, CSBattleObjectMgr.BattleIconEffectType a_eType)
	{
		for (int i = 0, count = commanderList.Count; i < count; i++)
		{
			DeleteEffectToBattleIcon(commanderList[i], a_eType);
		}
	}


	/// <summary>
	/// 배틀 아이콘 이펙트 제거 (전체 + 특정이펙트 넣을경우 제거되지 않음)
	/// </summary>
	/// <param name="type"></param>
	public void DeleteEffectOfAllBattleIconExceptType(CSBattleObjectMgr.BattleIconEffectType type)
	{
		// Both sides are processed: left first, then right.
		List<long> leftcmdList = CSBattleObjectMgr.Instance.m_Battledata.GetCommander_ExceptBOReinforcementsList(true);
		DeleteEffectToBattleIconExceptType(leftcmdList, type);
		
		List<long> rightcmdList = CSBattleObjectMgr.Instance.m_Battledata.GetCommander_ExceptBOReinforcementsList(false);
		DeleteEffectToBattleIconExceptType(rightcmdList, type);
	}


	public void DeleteEffectOfAllBattleIcon(CSBattleObjectMgr.BattleIconEffectType type)
	{
		List<long> leftcmdList = CSBattleObjectMgr.Instance.m_Battledata.GetCommander_ExceptBOReinforcementsList(true);
		DeleteEffectToBattleIcon(leftcmdList, type);
		
		List<long> rightcmdList = CSBattleObjectMgr.Instance.m_Battledata.GetCommander_ExceptBOReinforcementsList(false);
		DeleteEffectToBattleIcon(rightcmdList, type);
	}
	
	/// <summary>
	/// 배틀 아이콘 이펙트 제거 (전체 + All)
	/// </summary>
	public void DeleteEffectOfAllBattleIcon()
	{
		// DELETE_ALL makes the single-commander overload destroy every effect except those named
		// with FX_Buff.
		List<long> leftcmdList = CSBattleObjectMgr.Instance.m_Battledata.GetCommander_ExceptBOReinforcementsList(true);
		DeleteEffectToBattleIcon(leftcmdList, CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_DELETE_ALL);
		
		List<long> rightcmdList = CSBattleObjectMgr.Instance.m_Battledata.GetCommander_ExceptBOReinforcementsList(false);
		DeleteEffectToBattleIcon(rightcmdList, CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_DELETE_ALL);
	}
	
	//-------------------------------------------------------------------------------------------
	// 배틀 아이콘 흔들기
	public void ShakeBattleIcon(long a_commander_UID, float a_PlayTime, long type)
	{
		// A pending move request swallows exactly one shake. The flag is cleared and the call
		// returns, so the first shake after MoveBattleIcons never plays.
		if (isMoving == true)
		{
			isMoving = false;
			return;
		}

		bool isLeft;
		GameObject go_Icon = GetBattleIcon(a_commander_UID, out isLeft);
		if (go_Icon != null)
		{
			if (type == 1)
			{
				//지진
				float launchPower = 10.0f;
				float duration = 0.15f;
				
				// A CurSkillSuccessType of 2 makes the shake stronger and quicker: power 25 over
				// 0.1 s instead of 10 over 0.15 s.
				if (CSBattleObjectMgr.Instance.CurSkillSuccessType == 2)
				{
					//대성공일때 더 쎄게 흔들어준다.
					launchPower = 25f;
					duration = 0.1f;
				}
				
				TSingleton<CSActTweenManager>.Instance.ActShakeHorizontal(go_Icon, launchPower, duration, a_PlayTime);
			}
			else if (type == 2)
			{
				//고개숙이기
				float launchDistance = 15f;
				if (isLeft == true)
				{
					launchDistance = launchDistance * -1;
				}
				float defaultX = go_Icon.transform.localPosition.x;
				float targetX = defaultX + launchDistance;

				AnimationCurve goTweenCurve = new AnimationCurve(new Keyframe(0.0f, 0f),
				                                                   new Keyframe(0.5f, 1f),
				                                                   new Keyframe(1.0f, 0f));

				LeanTween.moveLocalX(go_Icon, targetX, a_PlayTime).setEase(goTweenCurve);
			}
		}
	}
	
	//-------------------------------------------------------------------------------------------
	/// <summary>
	/// 배틀 아이콘 활성화 On/Off
	/// </summary>
	/// <param name="commander_UID"></param>
	public void SetActiveBattleIcon(long commander_UID, bool flag)
	{
		bool isLeft;
		GameObject go_Icon = GetBattleIcon(commander_UID, out isLeft);
		if (go_Icon != null)
		{
			go_Icon.SetActive(flag);
		}
	}

	/// <summary>
	/// 배틀 아이콘 컨텐츠 삭제.
	/// </summary>
	/// <param name="commander_UID"></param>
	public void DeleteBattleIcon(long commander_UID)
	{
		bool isLeft;
		GameObject go_Icon = GetBattleIcon(commander_UID, out isLeft);
		if (go_Icon != null)
		{
			// Only the icon's GameObject is destroyed. Unity performs the destruction at the end
			// of the frame.
			UnityEngine.Object.Destroy(go_Icon);
		}
	}
	
	/// <summary>
	/// 배틀 아이콘 모두 삭제.
	/// </summary>
	public void DeleteAllBattleIcons(bool isLeft)
	{
		if (isLeft)
		{
			// Like EnableAllBattleIcons, this covers only the side's list from
			// GetCommander_ExceptBOReinforcementsList.
			List<long> cmdList = CSBattleObjectMgr.Instance.m_Battledata.GetCommander_ExceptBOReinforcementsList(true);
			for (int i = 0, count = cmdList.Count; i < count; i++)
			{
				DeleteBattleIcon(cmdList[i]);
			}
		}
		else
		{
			List<long> cmdList = CSBattleObjectMgr.Instance.m_Battledata.GetCommander_ExceptBOReinforcementsList(false);
			for (int i = 0, count = cmdList.Count; i < count; i++)
			{
				DeleteBattleIcon(cmdList[i]);
			}
		}
	}
	
	/// <summary>
	/// 배틀 아이콘 알파 처리.
	/// </summary>
	/// <param name="commander_UID"></param>
	public void SetAlphaOnBattleIcon(long commander_UID)
	{
		bool isLeft;
		GameObject go_Icon = GetBattleIcon(commander_UID, out isLeft);
		if (go_Icon != null)
		{
			if (isLeft)
			{
				// The mask child's name depends on the side. This method passes true with 0.5, and
				// SetAlphaOffBattleIcon passes false with the same 0.5.
				SetSpriteAlphaState(go_Icon, "8201_2_2_2_8_Mask", true, 0.5f);
			}
			else
			{
				SetSpriteAlphaState(go_Icon, "8201_2_3_2_8_Mask", true, 0.5f);
			}
		}
	}
	
	/// <summary>
	/// 배틀 아이콘 알파 처리 해제.
	/// </summary>
	/// <param name="commander_UID"></param>
	public void SetAlphaOffBattleIcon(long commander_UID)
	{
		bool isLeft;
		GameObject go_Icon = GetBattleIcon(commander_UID, out isLeft);
		if (go_Icon != null)
		{
			if (isLeft)
			{
				SetSpriteAlphaState(go_Icon, "8201_2_2_2_8_Mask", false, 0.5f);
			}
			else
			{
				SetSpriteAlphaState(go_Icon, "8201_2_3_2_8_Mask", false, 0.5f);
			}
		}
	}
	
	//-------------------------------------------------------------------------------------------
	// 상대 캐릭터 타겟팅시 적 캐릭터 Box Collider On
	public void SetEnableTouchEventBattleIcon(long commander_UID)
	{
		bool isLeft;
		GameObject go_Icon = GetBattleIcon(commander_UID, out isLeft);
		if (go_Icon != null)
		{
			SetBoxColliderState(go_Icon, true);
		}
	}
	
	// 상대 캐릭터와 죽였을때 적 캐릭터 Box collider Off
	public void SetDisableTouchEventBattleIcon(long commander_UID)
	{
		bool isLeft;
		GameObject go_Icon = GetBattleIcon(commander_UID, out isLeft);
		if (go_Icon != null)
		{
			SetBoxColliderState(go_Icon, false);
		}
	}
	
	/// <summary>
	/// 배틀아이콘  Enable/Disable
	/// </summary>
	/// <param name="a_GO"></param>
	private void SetBoxColliderState(GameObject a_GO, bool a_IsState)
	{
		if (a_GO != null)
		{
			// The collider is switched on the first UIToggle found in the icon's hierarchy, not on
			// the icon root. An icon without a UIToggle is left unchanged.
			UIToggle an_UIT = a_GO.GetComponentInChildren<UIToggle>();
			if (an_UIT != null)
			{
				TSingleton<CSUtilManager>.Instance.SetBoxColliderState(an_UIT.gameObject, a_IsState);
			}
		}
	}
	
	//-------------------------------------------------------------------------------------------
	// 배틀 아이콘 캐릭터 그리드에서 찾기
	public GameObject GetBattleIcon(long commander_UID, out bool isLeft)
	{
		// When the left grid builder is missing, the method returns null with isLeft set to true
		// and never checks the right grid.
		if (m_leftBattleIconGridBuilder == null)
		{
			isLeft = true;
			return null;
		}

		GameObject returnGo = null;

		if (CSBattleObjectMgr.Instance.IsLeftCommander(commander_UID))
		{
			returnGo = m_leftBattleIconGridBuilder.GetChildByKeyValue(commander_UID);
			isLeft = true;
		}
		else
		{
			returnGo = m_rightBattleIconGridBuilder.GetChildByKeyValue(commander_UID);
			isLeft = false;
		}

		return returnGo;
	}
	
	/// <summary>
	/// 배틀 아이콘 컨텐츠의 갱신
	/// </summary>
	/// <param name="cmdUID"> 커맨더 UID </param>
	public void UpdateBattleIcon(long cmdUID)
	{
		bool isLeft;
		GameObject go_Icon = GetBattleIcon(cmdUID, out isLeft);
		if (go_Icon == null)
		{
			return;
		}
		
		//go_Icon update Contents -> 캐릭터 아이템 이펙트 등
		UpdateContents(go_Icon, 0, cmdUID, null, false);
	}	
	
	//-------------------------------------------------------------------------------------------
	// 배틀 스킬 아이콘 (EX, ITEM) - 파티 버프로 사용 (-> 버프 State에 따라서)
	public GameObject GetBattleIconTacticsControl(long cmdUID, long index)
	{
		GameObject returnGo = null;
		
		bool isLeft;
		GameObject go_Icon = GetBattleIcon(cmdUID, out isLeft);
		if (go_Icon == null)
		{
			return null;
		}

		// Transform.Find with a plain name searches only direct children. Left icons hold the
		// tactics group directly under the root. On right icons it is searched under the first
		// UIToggle when one exists.
		Transform _icon_TF = go_Icon.transform;
		string sTFName = string.Empty;
		if (isLeft)
		{
			sTFName = "8201_2_2_2_16_TacticsGroup";
		}
		else
		{
			UIToggle an_UIT = go_Icon.GetComponentInChildren<UIToggle>();
			if ((bool)an_UIT)
			{
				_icon_TF = an_UIT.transform;
			}
			sTFName = "8201_2_3_2_16_TacticsGroup";
		}
		
		Transform tf_Tactics = _icon_TF.Find(sTFName);
		if ((bool)tf_Tactics)
		{
			// Only an index below the group's child count returns a child. For example, a group of
			// 3 children gives null for index 3.
			if (tf_Tactics.childCount > index)
			{
				returnGo = tf_Tactics.GetChild((int)index).gameObject;
			}
		}
		
		return returnGo;
	}

	/// <summary>
	/// 각 캐릭터에 별 스킬 효과 갱신
	/// </summary>
	/// <param name="cmdUID"> 커맨더 UID </param>
	public void UpdateBattleIconTacticsGroup(long cmdUID)
	{
		bool isLeft;
		GameObject go_Icon = GetBattleIcon(cmdUID, out isLeft);
		if (go_Icon == null)
		{
			return;
		}
		
		Transform _icon_TF = go_Icon.transform;
		string sTFName = string.Empty;
		if (isLeft)
		{
			sTFName = "8201_2_2_2_16_TacticsGroup";
		}
		else
		{
			UIToggle an_UIT = go_Icon.GetComponentInChildren<UIToggle>();
			if ((bool)an_UIT)
			{
				_icon_TF = an_UIT.transform;
			}
			sTFName = "8201_2_3_2_16_TacticsGroup";
		}
		
		Transform tf_Tactics = _icon_TF.Find(sTFName);
		if ((bool)tf_Tactics)
		{
			// Only the tactics group is refreshed, not the whole icon as in UpdateBattleIcon.
			UpdateContents(tf_Tactics.gameObject, 0, cmdUID, null, false);
		}
	}
	
	//-------------------------------------------------------------------------------------------
	// 배틀 아이콘 Scale 적용
	public void SetBattleIconScale(long commander_UID, Vector3 scale)
	{
		bool isLeft;
		GameObject go_Icon = GetBattleIcon(commander_UID, out isLeft);
		// Inactive icons keep their scale.
		if (go_Icon != null && go_Icon.activeSelf)
		{
			go_Icon.transform.localScale = scale;
		}
	}

	//-------------------------------------------------------------------------------------------
	// Battle Icon 이펙트 붙이기
	public void AttatchEffectToBattleIcon(long commander_UID, CSBattleObjectMgr.BattleIconEffectType type)
	{
		bool isLeft;
		GameObject go_Icon = GetBattleIcon(commander_UID, out isLeft);
		// Effects are attached only to active icons, and never twice with the same effect key.
		if (go_Icon != null && go_Icon.activeSelf)
		{
			int effectIndex = GetEffectIndex(type);
			if (IsHavingEffect(go_Icon, type) == false)
			{
				UIToggle an_UIT = go_Icon.GetComponentInChildren<UIToggle>();
				if (an_UIT != null)
				{
					// The effect is parented to the toggle's transform at its position. The fourth
					// argument is true for left commanders and false otherwise.
					if (CSBattleObjectMgr.Instance.IsLeftCommander(commander_UID))
					{
						TSingleton<CSEffectManager>.Instance.PlayUIEffect(effectIndex, an_UIT.transform.position, an_UIT.transform, true, -1f);
					}
					else
					{
						TSingleton<CSEffectManager>.Instance.PlayUIEffect(effectIndex, an_UIT.transform.position, an_UIT.transform, false, -1f);
					}
				}
			}
		}
	}

	private bool IsHavingEffect(GameObject l_GO, CSBattleObjectMgr.BattleIconEffectType etype)
	{
		if (l_GO != null)
		{
			// Inactive children are included in the search. Turn and TurnTop share an index, so
			// either effect counts as already present for the other.
			CSUIEffectContents[] diablestcollider = l_GO.GetComponentsInChildren<CSUIEffectContents>(true);
			if (diablestcollider.Length > 0)
			{
				foreach (CSUIEffectContents icon in diablestcollider)
				{
					if (GetEffectIndex(etype) == icon.GetKeyValue())
					{
						return true;
					}
				}
			}
		}
		
		return false;
	}

	//-------------------------------------------------------------------------------------------
	// 배틀 아이콘에 이펙트리소스 삭제 ( 예외처리 )
	public void DeleteEffectToBattleIconExceptType(long commander_UID, CSBattleObjectMgr.BattleIconEffectType excepttype)
	{
		bool isLeft;
		GameObject go_Icon = GetBattleIcon(commander_UID, out isLeft);
		if (go_Icon != null)
		{
			CSUIEffectContents[] diablestcollider = go_Icon.GetComponentsInChildren<CSUIEffectContents>(true);
			if (diablestcollider.Length > 0)
			{
				foreach (CSUIEffectContents icon in diablestcollider)
				{
					// 캐릭터 버프 기간 이펙트는 유지
					if (icon.name.Contains("FX_Buff"))
					{
						continue;
					}

					// Every other effect whose key differs from the excepted type's index is
					// destroyed, provided GetStrName is not null. Passing DELETE_ALL, whose index
					// is 0, keeps only effects keyed 0.
					if (GetEffectIndex(excepttype) != icon.GetKeyValue())
					{
						if (icon.GetStrName() != null)
						{
							// Destroy is deferred to the end of the frame, so the array collected
							// above can still be iterated safely.
							UnityEngine.Object.Destroy(icon.gameObject);
						}
					}
				}
			}
		}
	}

	//-------------------------------------------------------------------------------------------
	// 배틀 아이콘에 이펙트리소스 전체 삭제
	public void DeleteAllBattleIconEffect(long commander_UID)
	{
		bool isLeft;
		GameObject go_Icon = GetBattleIcon(commander_UID, out isLeft);
		if (go_Icon != null)
		{
			// Unlike the other delete methods, this one spares nothing: FX_Buff effects are
			// destroyed as well.
			CSUIEffectContents[] diablestcollider = go_Icon.GetComponentsInChildren<CSUIEffectContents>(true);
			if (diablestcollider.Length > 0)
			{
				foreach (CSUIEffectContents icon in diablestcollider)
				{
					if (GetEffectIndex(CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_Turn) == icon.GetKeyValue())
					{
						// 턴인 것은 크기가 바뀌기 때문에 0이 되면 크기 원복 시켜준다.
						// 비동기 방식으로 인해 크기 원복시켜줘야 한다.
						SetBattleIconScale(commander_UID, Vector3.one);
					}

					if (icon.GetStrName() != null)
					{
						UnityEngine.Object.Destroy(icon.gameObject);
					}
				}
			}
		}
	}

	//-------------------------------------------------------------------------------------------
	// 배틀 아이콘에 이펙트리소스 삭제 ( 예외처리 )
	public void DeleteEffectToBattleIconExceptEffect(long commander_UID, CSBattleObjectMgr.BattleIconEffectType type)
	{
		bool isLeft;
		GameObject go_Icon = GetBattleIcon(commander_UID, out isLeft);
		if (go_Icon != null)
		{
			CSUIEffectContents[] diablestcollider = go_Icon.GetComponentsInChildren<CSUIEffectContents>(true);
			if (diablestcollider.Length > 0)
			{
				foreach (CSUIEffectContents icon in diablestcollider)
				{
					// 캐릭터 버프 기간 이펙트는 유지
					if (icon.name.Contains("FX_Buff"))
					{
						continue;
					}

					// DELETE_ALL destroys every non-buff effect without checking GetStrName. Any
					// other type destroys only effects whose key differs from its index.
					if (type == CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_DELETE_ALL)
					{
						UnityEngine.Object.Destroy(icon.gameObject);
					}
					else if (GetEffectIndex(type) != icon.GetKeyValue())
					{
						if (GetEffectIndex(CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_Turn) == icon.GetKeyValue())
						{
							// 턴인 것은 크기가 바뀌기 때문에 0이 되면 크기 원복 시켜준다.
							// 비동기 방식으로 인해 크기 원복시켜줘야 한다.
							SetBattleIconScale(commander_UID, Vector3.one);
						}

						if (icon.GetStrName() != null)
						{
							UnityEngine.Object.Destroy(icon.gameObject);
						}
					}
				}
			}
		}
	}

	//-------------------------------------------------------------------------------------------
	// 배틀 아이콘에 이펙트리소스 삭제 (All , 특정 이펙트인 경우 삭제)
	public void DeleteEffectToBattleIcon(long commander_UID, CSBattleObjectMgr.BattleIconEffectType type)
	{
		bool isLeft;
		GameObject go_Icon = GetBattleIcon(commander_UID, out isLeft);
		if (go_Icon != null)
		{
			CSUIEffectContents[] diablestcollider = go_Icon.GetComponentsInChildren<CSUIEffectContents>(true);
			if (diablestcollider.Length > 0)
			{
				foreach (CSUIEffectContents icon in diablestcollider)
				{
					// 캐릭터 버프 기간 이펙트는 유지
					if (icon.name.Contains("FX_Buff"))
					{
						continue;
					}

					// The scale is reset once for each non-buff effect visited. If the icon has no
					// effects, or only FX_Buff ones, the scale is not reset at all.
					if (type == CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_Turn)
					{
						// 턴인 것은 크기가 바뀌기 때문에 0이 되면 크기 원복 시켜준다.
						// 비동기 방식으로 인해 크기 원복시켜줘야 한다.
						SetBattleIconScale(commander_UID, Vector3.one);
					}

					// DELETE_ALL destroys every non-buff effect without checking GetStrName. Any
					// other type destroys only matching effects that have a non-null GetStrName.
					if (type == CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_DELETE_ALL)
					{
						UnityEngine.Object.Destroy(icon.gameObject);
					}
					else if (GetEffectIndex(type) == icon.GetKeyValue())
					{
						if (icon.GetStrName() != null)
						{
							UnityEngine.Object.Destroy(icon.gameObject);
						}
					}
				}
			}
		}
	}

	//-------------------------------------------------------------------------------------------
	// 배틀 아이콘 - 이펙트리스트 ( index -> resource Key )
	private int GetEffectIndex(CSBattleObjectMgr.BattleIconEffectType type)
	{
		int index = 0;
		
		// Turn and TurnTop map to the same resource index. DELETE_ALL and any value not listed
		// here both give 0.
		switch (type)
		{
		case CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_Turn:
			index = BattleView.ui_eff_Battle_1;
			break;
		case CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_TurnTop:
			index = BattleView.ui_eff_Battle_1;
			break;
		case CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_MyTeamTarget:
			index = BattleView.ui_eff_Battle_6;
			break;
		case CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_EnemyTarget:
			index = BattleView.ui_eff_Battle_2;
			break;
		case CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_MyTeamTargetting:
			index = BattleView.ui_eff_Battle_5;
			break;
		case CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_EnemyTargetting:
			index = BattleView.ui_eff_Battle_3;
			break;
		case CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_HPRepairing:
			index = BattleView.ui_eff_Battle_4;
			break;
		case CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_DELETE_ALL:
			index = 0;
			break;
		case CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_Auto:
			index = BattleView.ui_eff_AutoButton;
			break;
		case CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_Speed:
			index = BattleView.ui_eff_SpeedButton;
			break;
		}
		
		return index;
	}
}

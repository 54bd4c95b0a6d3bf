/*
 * Runs a popup that switches a commander to another MOS variant. The player pays silver plus a
 * material item, or gold when those fall short. The first OnMsg2 call caches the commander UID,
 * its current TID and up to a few alternative commander TIDs, which fill two option slots. Each
 * handler registered by widget name in InitUIManager returns that widget's text or image and may
 * toggle colliders, alpha or visibility. Toggling a MOS sets m_SelectCmdTID and asks
 * UIPrefabManager to refresh the panels, so the handlers recompute from the new selection. Every
 * cost is read from a CMDAwaken row keyed by grade plus 100 times the MOS type. The change button
 * posts a confirm or use-gold system message, and RequestTransform sends the change packet.
 */
using UnityEngine;
using System.Collections.Generic;
using LanvoTra.PlayerData;
using System.Text;

// 사령관 Enchant UI
public class CSG3_27 : UIManager2
{
	// 커맨더 변수 : 현재 MOS
	private const long CMD_VAR_TMOS = 125;
	// MOS 변경 재료 아이템
	private const long MOS_CHANGE_ITEM_TID = 71029;

	/// <summary>
	/// Commander UID taken from the first OnMsg2 call. It stays 0 until then, and every handler
	/// that needs it checks 0 &lt; m_CMDUID first.
	/// </summary>
	private long m_CMDUID = 0;
	private long m_MOSTID = 0;
	/// <summary>
	/// The commander's TID at open time. IsSameMOS compares the selection against it, and it stays
	/// 0 if the commander lookup failed.
	/// </summary>
	private long m_CMDTID = 0;

    private long m_SelectMOSTID = 0;
    /// <summary>
    /// Commander TID picked with a toggle; 0 means nothing is selected yet, which IsSelectMOS
    /// tests.
    /// </summary>
    private long m_SelectCmdTID = 0;
    private bool m_CostOne = false;
    private bool m_CostTwo = false;

    private Dictionary<long, long> m_DicMos = new Dictionary<long, long>();
    /// <summary>
    /// Alternative commander TIDs from GetChangableMosData. Entry 0 feeds the first option slot and
    /// entry 1 the second.
    /// </summary>
    private List<long> m_changeCmdList = new List<long>();

	#region publicfunctions

	// 해제 시 호출
	protected override void OnDestroy()
	{
		Release();
	}

	// UI Manager 초기화 상속
	protected override void InitUIManager()
	{
		// 제목
		SpecialControlHandler.Add("g3_27_3_1_Title", Onxxx_g3_27_3_1_Title);

		// 커맨더
		SpecialControlHandler.Add("g3_27_2_1_1_Title", Onxxx_g3_27_2_1_1_Title);
		// Index 0 of the toggle group shows the commander's own MOS icon, taken from its TMOS
		// variable.
		SpecialControlHandler.Add("g3_27_2_1_2_Icon", Onxxx_g3_27_2_1_2_Icon);
		SpecialControlHandler.Add("g3_27_2_1_3_0_Name", Onxxx_g3_27_2_1_3_0_Name);

		// Mos 목록
		SpecialControlHandler.Add("g3_27_2_2_1_Title", Onxxx_g3_27_2_2_1_Title);

		// First option slot: its icon, background box and name all read m_changeCmdList[0] and
		// hide or disable themselves when that entry is missing.
		SpecialControlHandler.Add("g3_27_2_2_2_0_0_Icon", Onxxx_g3_27_2_2_2_0_0_Icon);
		SpecialControlHandler.Add("g3_27_2_2_2_0_1_Box", Onxxx_g3_27_2_2_2_0_1_Box);
		SpecialControlHandler.Add("g3_27_2_2_2_0_1_0_Name", Onxxx_g3_27_2_2_2_0_1_0_Name);

		// Second option slot, driven the same way by m_changeCmdList[1].
		SpecialControlHandler.Add("g3_27_2_2_2_1_0_Icon", Onxxx_g3_27_2_2_2_1_0_Icon);
		SpecialControlHandler.Add("g3_27_2_2_2_1_1_Box", Onxxx_g3_27_2_2_2_1_1_Box);
		SpecialControlHandler.Add("g3_27_2_2_2_1_1_0_Name", Onxxx_g3_27_2_2_2_1_1_0_Name);

		// MOS 부연설명 타이틀
		// MOS 부연설명 내용
		SpecialControlHandler.Add("g3_27_2_3_1_Name", Onxxx_g3_27_2_3_1_Name);
		// Description of the chosen MOS, or a fixed local string when nothing different is chosen.
		SpecialControlHandler.Add("g3_27_2_3_2_Description", Onxxx_g3_27_2_3_2_Description);

		// 탯 변화 보여지는 곳
		SpecialControlHandler.Add("g3_27_2_4_CenterRight", Onxxx_g3_27_2_4_CenterRight);

		// 요구조건 Title
		SpecialControlHandler.Add("g3_27_2_4_0_0_1_Icon", Onxxx_g3_27_2_4_0_0_1_Icon);
		// Material cost; the icon handler above also wires press and release tooltip events for
		// the material item.
		SpecialControlHandler.Add("g3_27_2_4_0_0_2_Cost", Onxxx_g3_27_2_4_0_0_2_Cost);

		// 요구조건 은
		SpecialControlHandler.Add("g3_27_2_4_0_1_1_Icon", Onxxx_g3_27_2_4_0_1_1_Icon);
		SpecialControlHandler.Add("g3_27_2_4_0_1_2_Cost", Onxxx_g3_27_2_4_0_1_2_Cost);

		SpecialControlHandler.Add("g3_27_2_4_1_Title", Onxxx_g3_27_2_4_1_Title);

		// 버튼
		SpecialControlHandler.Add("g3_27_2_5_0_ChangeBtn", Onxxx_g3_27_2_5_0_ChangeBtn);
		// The label, gold icon and gold value below share one condition: a different MOS is
		// selected but silver or material is short.
		SpecialControlHandler.Add("g3_27_2_5_0_0_Label", Onxxx_g3_27_2_5_0_0_Label);
		SpecialControlHandler.Add("g3_27_2_5_0_1_Icon", Onxxx_g3_27_2_5_0_1_Icon);
		SpecialControlHandler.Add("g3_27_2_5_0_2_Value", Onxxx_g3_27_2_5_0_2_Value);

		// 버튼 핸들러 함수 함수
		InitButtonHandler();
		// Button and toggle handlers are bound by method name strings, so renaming those private
		// methods breaks the binding without a compile error.
		InitToggleHandler();
	}

	// 버튼 핸들러 함수
	protected void InitButtonHandler()
	{
		EventButtonAdder("g3_27_2_5_0_ChangeBtn", "OnClick_g3_27_2_5_0_ChangeBtn");
		EventButtonAdder("g3_27_3_2_ExitBtn", "OnClick_g3_27_3_2_ExitBtn");
	}

	// 토글 핸들러 함수
	protected void InitToggleHandler()
	{
		// The last argument arrives as a_Param in OnTouch_MosToggleList: 0 is the current
		// commander and 1 and 2 are the option slots.
		EventToggleAdder("g3_27_2_1_2_Icon", "OnTouch_MosToggleList", 0);
		EventToggleAdder("g3_27_2_2_2_0_0_Icon", "OnTouch_MosToggleList", 1);
		EventToggleAdder("g3_27_2_2_2_1_0_Icon", "OnTouch_MosToggleList", 2);
	}

	// UI Manager 메시지 처리 함수
	public override void OnMsg2(string uiObjectName, UIMessage msgID,
		long VarKeyName, long VarKeyValue, string a_strPar)
	{
		//.UI Open 으로 진입 할경우 CMD UID 셋팅
		if (m_CMDUID <= 0)
		{
			// Only the first message, while m_CMDUID is still 0, sets up the state; later refresh
			// messages keep the UID and the cached list.
			m_CMDUID = VarKeyValue;

			Commander cmmander = CSPlayer.Instance.GetCommander(m_CMDUID);
			if (cmmander != null)
			{
				// Reads the current MOS from commander variable 125. If the commander is not
				// found, both cached TIDs stay 0.
				m_MOSTID = cmmander.GetVarValue(CMD_VAR_TMOS);
				m_CMDTID = cmmander.GetCMD_TID();
			}

			// 변경 가능한 mos 리스트
			m_changeCmdList.Clear();
			// Build the option list now, before base.OnMsg2 runs the handlers that index into it.
			m_changeCmdList = GetChangableMosData(m_CMDUID);
		}

		//.상속받은 것으로 오리지널 핸들러
		base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
	}

	//.변경하기 버튼
	private void OnClick_g3_27_2_5_0_ChangeBtn()
	{
        // Silver, material and a different MOS are enough here: a confirm message goes out with
        // 100 and the UID as parameters.
        if (IsConditionEnchant())		/// 전부 충족
        {
            List<long> lstPar = new List<long>();
            lstPar.Add(100);
            lstPar.Add(m_CMDUID);
            MsgSystem2.Instance.OnMessage("SYS_CMD_MOSTYPE_CHANGE_CONFIRM", 0, 0, null, lstPar, null);
        }
        else if (IsConditionEnoughGold())		/// 강화석과 실버 충족
        {
            long requiredGold = GetEnchantGold();
            List<long> lstPar = new List<long>();
            lstPar.Add(requiredGold);
            lstPar.Add(m_CMDUID);
            MsgSystem2.Instance.OnMessage("SYS_CMD_MOSTYPE_CHANGE_USEGOLD", 0, 0, null, lstPar, null);
        }
	}

	private void OnClick_g3_27_3_2_ExitBtn()
	{
		// Removes this popup by its own GameObject name.
		TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
	}

	private void OnTouch_MosToggleList(int a_Param, GameObject a_GO)
	{
		if (a_GO != null)
		{
			UIToggle uiToggle = a_GO.GetComponent<UIToggle>();

			if (uiToggle != null)
			{
				// Only the toggle turning on is handled, so the event from the toggle being
				// switched off does not change the selection.
				if (uiToggle.value == true)
				{
					if (a_Param == 0)
					{
						if (0 < m_CMDUID)
						{
							// Index 0 selects the commander's own TID, which IsSameMOS then treats
							// as no change when it equals m_CMDTID.
							m_SelectCmdTID = CSCMDBasicInfo.Instance.GetCMDTID(m_CMDUID);
						}
					}
					else
					{
						// Maps slot index 1 or 2 to list entry 0 or 1. A slot with no entry
						// returns without refreshing, so the previous selection stays.
						if (m_changeCmdList.Count > a_Param - 1)
						{
							m_SelectCmdTID = m_changeCmdList[a_Param - 1];
						}
						else
							return;
					}

					// Refreshes the description, stat and bottom button groups so their handlers
					// re-read m_SelectCmdTID.
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_27_2_3_CenterLeft");
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_27_2_4_CenterRight");
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_27_2_5_Bottom");
				}
			}
		}
	}

	#endregion

	//
	// 커맨더 목록
	#region ContentsIndex
	// 변경 가능한 mos 데이터
	private List<long> GetChangableMosData(long a_CMDUID)
	{
		// Returns an empty list when the UID is not positive or the commander is missing. The
		// Onxxx slot handlers then hide both slots.
		List<long> data = new List<long>();
		if (a_CMDUID > 0)
		{
			Commander commader = CSPlayer.Instance.GetCommander(a_CMDUID);
			if (commader != null)
			{
				long curCMDTID = commader.GetCMD_TID();
				// Takes the hundreds digit of the TID as a value of 100. Example: TID 12345 gives
				// (12345/100)%10 = 3, so 300.
				long curMOSNum = (curCMDTID / 100) % 10 * 100;
				long curTMOS = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_TYPE_TMOS", curCMDTID);
				// Rebases to the variant with hundreds digit 1. Example: 12345 - 300 + 100 =
				// 12145.
				long defaultCMDTID = curCMDTID - curMOSNum + 100;

				// Checks three variants, 12145, 12245 and 12345 in the example. A variant is kept
				// only when its CMD_TYPE_TMOS differs from the current one. The current TID, when
				// it falls among them, always matches itself and is dropped, leaving at most two
				// entries.
				for (int i = 0; i < 3; i++)
				{
					long tmpCMDTID = defaultCMDTID + i * 100;
					long tmpTMOS = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_TYPE_TMOS", tmpCMDTID);

					if (curTMOS != tmpTMOS)
					{
						data.Add(tmpCMDTID);
					}
				}
			}
		}

		return data;
	}

    // 가운데 : 제목
    // 커맨더
    // 첫번째 : 커맨더 이미지 -
    // 두번째 : MOS 종류 이미지
    // 세번째 : MOS 명칭
    // 네번째 : 변환Mos ( 1번 )
    // 다섯번째 : 변환Mos ( 2번 )

    // Mos 목록 타이틀

    // Mos 목록 -> 마운트되어있는 Mos는 뺀다 (배경 처리)
    // 첫번쨰 : Mos 종류 이미지
    // 두번째 : Mos 명칭
    // 세번째 : Mos 종류 배경

    // Mos 부연설명 제목
    // Mos 부연설명
    #endregion

	#region ContentsIndex

	// 선택을 끝냈는지
	private bool IsSelectMOS()
	{
		// A positive selected TID counts as a finished selection, whichever toggle produced it.
		if (0 < m_SelectCmdTID)
		{
			return true;
		}

		return false;
	}

	// 같은 Mos인지
	private bool IsSameMOS()
	{
		// Before any selection both sides can be 0 only if the commander lookup failed. Callers
		// pair this with IsSelectMOS.
		if (m_CMDTID == m_SelectCmdTID)
		{
			return true;
		}

		return false;
	}

	// 충분한 Cost 인지
	private bool IsEnoughCost()
	{
		// Silver is tested first and material only when silver passes. The result is true exactly
		// when both are enough.
		bool isEnough = true;

		if (!IsConditionEnoughSilver())
		{
			isEnough = false;
		}
		else if (!IsConditionEnoughMaterial())
		{
			isEnough = false;
		}

		return isEnough;
	}

	// UIH : Label : 타이틀
	private string Onxxx_g3_27_3_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG3_27__1");
	}

	#region Commander
	// Commander : 타이틀
	private string Onxxx_g3_27_2_1_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG3_27__2");
	}

	/// Commander : 커맨더 아이콘
	private string Onxxx_g3_27_2_1_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string imgName = string.Empty;

		// Returns an empty image name when no UID is given, the commander is missing or its TMOS
		// variable is 0.
		if (0 < keyValue)
		{
			Commander commander = CSPlayer.Instance.GetCommander(keyValue);
			if (commander != null)
			{
				long mosTID = commander.GetVarValue(CMD_VAR_TMOS);
				if (mosTID != 0)
				{
					imgName = CSVDataParser.Instance.GetCSVData("Mos", "MOS_LICON", mosTID) as string;
				}
			}
		}

		return imgName;
	}

	// Commander : MOS 명칭
	private string Onxxx_g3_27_2_1_3_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string name = string.Empty;

		if (0 < keyValue)
		{
			Commander commander = CSPlayer.Instance.GetCommander(keyValue);
			if (commander != null)
			{
				long mosTID = commander.GetVarValue(CMD_VAR_TMOS);
				if (0 < mosTID)
				{
					// MOS row to string key, then the string table column STR_STRING_KR gives the
					// displayed name.
					long stringKey = CSVDataParser.Instance.GetCSVIntData("Mos", "MOS_TYPE_STRING", mosTID);
					name = CSVDataParser.Instance.GetCSVData("String", "STR_STRING_KR", stringKey) as string;
				}
			}
		}

		return name;
	}
	#endregion

	#region MosList
	// Mos 목록 타이틀
	private string Onxxx_g3_27_2_2_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG3_27__3");
	}

	private string Onxxx_g3_27_2_2_2_0_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string imgName = string.Empty;
		if (cgo != null)
		{
			// The collider is switched off when the slot has no entry, so the toggle on an empty
			// slot cannot be touched.
			BoxCollider collider = cgo.GetComponent<BoxCollider>();
			if (collider != null)
			{
				if (0 < m_changeCmdList.Count)
				{
					collider.enabled = true;
					long cmdTID = m_changeCmdList[0];
					// The candidate's CMD_CUR_TMOS value is the key into the Mos table for its
					// icon.
					long cmdMosTID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", cmdTID);
					imgName = CSVDataParser.Instance.GetCSVData("Mos", "MOS_LICON", cmdMosTID) as string;
				}
				else
				{
					collider.enabled = false;
				}
			}
		}

		return imgName;
	}

	private string Onxxx_g3_27_2_2_2_0_1_Box(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string name = string.Empty;

		if (cgo != null)
		{
			UISprite sprite = cgo.GetComponent<UISprite>();
			if (sprite != null)
			{
				if (0 < m_changeCmdList.Count)
				{
					// The background shows at alpha 1 only when the slot has an entry; alpha 0
					// hides it. The handler returns no text.
					sprite.alpha = 1;
				}
				else
				{
					sprite.alpha = 0;
				}
			}
		}

		return string.Empty;
	}

	private string Onxxx_g3_27_2_2_2_0_1_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string name = string.Empty;
		if (0 < m_changeCmdList.Count)
		{
			long cmdTID = m_changeCmdList[0];
			// Same three-step lookup as the commander name: candidate TID, Mos row, string key,
			// then STR_STRING_KR.
			long cmdMosTID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", cmdTID);
			long stringKey = CSVDataParser.Instance.GetCSVIntData("Mos", "MOS_TYPE_STRING", cmdMosTID);
			name = CSVDataParser.Instance.GetCSVData("String", "STR_STRING_KR", stringKey) as string;
		}

		return name;
	}

	private string Onxxx_g3_27_2_2_2_1_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string imgName = string.Empty;
		if (cgo != null)
		{
			BoxCollider collider = cgo.GetComponent<BoxCollider>();
			if (collider != null)
			{
				// Needs at least two entries, since this slot reads index 1.
				if (1 < m_changeCmdList.Count)
				{
					collider.enabled = true;
					long cmdTID = m_changeCmdList[1];
					long cmdMosTID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", cmdTID);
					imgName = CSVDataParser.Instance.GetCSVData("Mos", "MOS_LICON", cmdMosTID) as string;
				}
				else
				{
					collider.enabled = false;
				}
			}
		}

		return imgName;
	}

	private string Onxxx_g3_27_2_2_2_1_1_Box(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string name = string.Empty;

		if (cgo != null)
		{
			UISprite sprite = cgo.GetComponent<UISprite>();
			if (sprite != null)
			{
				if (1 < m_changeCmdList.Count)
				{
					sprite.alpha = 1;
				}
				else
				{
					sprite.alpha = 0;
				}
			}
		}

		return string.Empty;
	}

	private string Onxxx_g3_27_2_2_2_1_1_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string name = string.Empty;
		if (1 < m_changeCmdList.Count)
		{
			long cmdTID = m_changeCmdList[1];
			long cmdMosTID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", cmdTID);
			long stringKey = CSVDataParser.Instance.GetCSVIntData("Mos", "MOS_TYPE_STRING", cmdMosTID);
			name = CSVDataParser.Instance.GetCSVData("String", "STR_STRING_KR", stringKey) as string;
		}

		return name;
	}

	#endregion

	#region MosExplanation
	// Mos 부연설명
	// Mos 부연설명 제목
	private string Onxxx_g3_27_2_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string description = CSUtils.GetLocalString("CSG3_27__4");
		return description;
	}

	// Mos 부연설명 내용
	private string Onxxx_g3_27_2_3_2_Description(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string description = string.Empty;
		// The description appears only for a selection that differs from the current commander
		// TID.
		if (!IsSameMOS() && IsSelectMOS())
		{
			long mosTID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", m_SelectCmdTID);
			// Uses the Mos table's MOSTYPE_DESC column to get the string key for the description.
			long stringKey = CSVDataParser.Instance.GetIntData("Mos", "MOSTYPE_DESC", mosTID);

			description = CSVDataParser.Instance.GetCSVData("String", "STR_STRING_KR", stringKey) as string;
		}
		else
		{
			description = CSUtils.GetLocalString("CSG3_27__5");
		}

		return description;
	}

	// UIH : CenterRight : 변화된 능력치
	private string Onxxx_g3_27_2_4_CenterRight(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string percent = string.Empty;

		// Mos 선택을 끝마쳤고, 같은 Mos가 선택되지 않았을 경우에만 보여줌.
		if (!IsSameMOS() && IsSelectMOS())
		{
			// The stat panel is active only under the same condition as the description, and
			// inactive otherwise.
			cgo.SetActive(true);
		}
		else
		{
			cgo.SetActive(false);
		}
		
		return percent;
	}
	#endregion

	// UIH : Icon : 강화 석
	private string Onxxx_g3_27_2_4_0_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string text = string.Empty;
		// Clears tooltip events already on the widget before adding press and release events for
		// the material item TID.
		TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);

		long itemTID = MOS_CHANGE_ITEM_TID;
		text = CSItemBasicInfo.Instance.GetItemIconName_TID(itemTID);
		TSingleton<CSTooltipManager>.Instance.OnAddEvent(itemTID, cgo, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
		TSingleton<CSTooltipManager>.Instance.OnAddEvent(itemTID, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);

		return text;
	}

	// UIH : Label : 강화 석 비용
	private string Onxxx_g3_27_2_4_0_0_2_Cost(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		StringBuilder stbText = new StringBuilder();
		string text = string.Empty;
		if (0 < m_CMDUID)
		{
			UILabel label = cgo.GetComponent<UILabel>();
			if (label != null)
			{
				long requiredMaterial = GetEnchantMaterial();
				// A zero or missing material cost shows fixed text with a Bottom pivot. Otherwise
				// the count is right-aligned and turns red when IsConditionEnoughMaterial fails.
				if (requiredMaterial <= 0)
				{
					label.pivot = UIWidget.Pivot.Bottom;
                    stbText.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
					stbText.Append("재료\n불필요");
				}
				else
				{
					label.pivot = UIWidget.Pivot.BottomRight;
					if(!IsConditionEnoughMaterial())
					{
                        stbText.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
					}
					else
					{
                        stbText.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
					}

					stbText.Append(requiredMaterial.ToString());
				}
                // The colour-closing tag is appended in both branches, so each opened colour code
                // is closed.
                stbText.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
			}
		}

		text = stbText.ToString();

		return text;
	}

	// UIH : icon : 은
	private string Onxxx_g3_27_2_4_0_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		// 강화 비용 아이콘은 "은" 이미지
		string imageName = string.Empty;

		imageName = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(LanvoTra.MoneyType.silver);
		return imageName;
	}

	private string Onxxx_g3_27_2_4_0_1_2_Cost(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		StringBuilder stbText = new StringBuilder();
		long myCurSilver = CSPlayer.Instance.GetMySilver();
		long requiredSilver = GetEnchantPrice();

		// A non-positive silver cost leaves the label empty. Otherwise the amount uses thousands
		// separators, for example 1234567 shown as 1,234,567 under an English culture, and turns
		// red when the player has less.
		if (0 < requiredSilver)
		{
			if (myCurSilver >= requiredSilver)
			{
                stbText.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
			}
			else
			{
                stbText.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
			}

			stbText.Append(string.Format("{0:N0}", requiredSilver));
            stbText.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
		}

		return stbText.ToString();
	}

	// UIH : Label : MOS 재료필요
	private string Onxxx_g3_27_2_4_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string value = CSUtils.GetLocalString("CSG3_27__6");
		return value;
	}
	#region TextureClick Event

	// 아이템 대표 (표시) 아이템 텍스쳐 - 터치 시 이벤트 등록
	private void OnPressSelectUI(GameObject a_GO, long a_ItemTID)
	{
		if (0 < a_ItemTID)
		{
			// Pressing the material icon opens popup s4_6 with the item TID as its piece id.
			// Releasing closes it only if it is open.
			TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", (long)eUI_VALUE_TYPE.UVT_PIECE_ID, a_ItemTID, false);
		}
	}

	// 아이템 텍스쳐 - 터치 해제 시 툴팁 닫기
	private void OnReleaseSelectUI(GameObject a_GO, long a_CMDUID)
	{
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6"))
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
		}
	}
	#endregion

	// UIH : Label : 강화하기
	private string Onxxx_g3_27_2_5_0_ChangeBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		// The button starts disabled. It is enabled only when a different specialisation is chosen
		// and either silver and material are enough, or the MOSChange row exists and gold covers
		// the required CMDAwaken gold amount.
		TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, CSReadOnly.DEF_NAME_UI_1569, false);

		// 같은 Mos 가 아님
		// 선택한 Mos가 없으면 넘어감
		if (0 < m_CMDUID)
		{
			if (IsSelectMOS() && !IsSameMOS())
			{
				if (IsEnoughCost())
				{
					TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, CSReadOnly.DEF_NAME_UI_1568, true);
				}
				else
				{
					// 돈이 부족하면
					long cmdMosChangeFlag = CSCMDBasicInfo.Instance.GetCMDMOSChangeTID(m_CMDUID);
					if (cmdMosChangeFlag > 0)
					{
						long curGold = CSPlayer.Instance.GetMyGold();
						long requiredGold = GetEnchantGold();

						if (curGold < requiredGold)
						{
							TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, CSReadOnly.DEF_NAME_UI_1569, false);
						}
						else
						{
							TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, CSReadOnly.DEF_NAME_UI_1568, true);
						}
					}
				}
			}
		}
		return string.Empty;
	}

	// UIH : Label : 변경하기
	private string Onxxx_g3_27_2_5_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		if (0 < m_CMDUID)
		{
			if (IsSelectMOS() && !IsSameMOS() && !IsEnoughCost())
			{
				// Shifts the label 35 units left under the same condition that makes the gold icon
				// and value appear, and resets it to the origin otherwise.
				cgo.transform.localPosition = new Vector3(-35, 0, 0);
			}
			else
			{
				cgo.transform.localPosition = new Vector3(0, 0, 0);
			}
		}

		return CSUtils.GetLocalString("CSG3_27__7");
	}

	private string Onxxx_g3_27_2_5_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
        resultType = ScriptNameType.ImageName;

		string imgName = string.Empty;

		// 재료 비용이 충분하지 않을 경우에만 골드를 띄운다.
		if (0 < m_CMDUID)
		{
			if (IsSelectMOS() && !IsSameMOS() && !IsEnoughCost())
			{
				// The gold icon appears only on the gold route; in every other case an empty image
				// name is returned.
				return TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(LanvoTra.MoneyType.gold);
			}
		}

		return imgName;
	}


	private string Onxxx_g3_27_2_5_0_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		StringBuilder stbText = new StringBuilder();
		
		// 재료 비용이 충분하지 않을 경우에만 골드를 띄운다.
		if (0 < m_CMDUID)
		{
			if (IsSelectMOS() && !IsSameMOS() && !IsEnoughCost())
			{
				// The value text stays empty when the commander has no positive MOSChange TID,
				// matching the disabled button in that case.
				long cmdMosChangeFlag = CSCMDBasicInfo.Instance.GetCMDMOSChangeTID(m_CMDUID);
				if (cmdMosChangeFlag > 0)
				{
					long curGold = CSPlayer.Instance.GetMyGold();
					long requiredGold = GetEnchantGold();

					// The gold amount shown here comes from CMDAwaken, and the button state
					// compares gold against the same amount.
					if (curGold >= requiredGold)
					{
						stbText.Append(string.Format("{0:N0}", requiredGold));
					}
					else
					{
                        stbText.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
						stbText.Append(string.Format("{0:N0}", requiredGold));
                        stbText.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
					}
				}
			}
		}

		return stbText.ToString();
	}
	#endregion

	#region EnchantFunctions

	// 강화 비용 
	private long GetEnchantPrice()
	{
		long cost = 0;
		if (0 < m_CMDUID)
		{
			long curCMDGRADE = CSCMDBasicInfo.Instance.GetCMDCurGrade(m_CMDUID);
			long curCMDMosType = CSCMDBasicInfo.Instance.GetCMDMOSType(m_CMDUID);

			// Builds the CMDAwaken row key. Example: grade 5 and MOS type 2 give 5 + 200 = 205.
			// The material and gold getters build the same key.
			long cmdMosChangeFlag = curCMDGRADE + (100 * curCMDMosType);

			// Returns 0 with no UID. The value of a missing row depends on GetCSVIntData.
			cost = CSVDataParser.Instance.GetCSVIntData("CMDAwaken", "CMDCOMP_REQ_SILVER", cmdMosChangeFlag);
		}

		return cost;
	}

	// 강화 재료
	private long GetEnchantMaterial()
	{
		long itemCount = 0;
		if (0 < m_CMDUID)
		{
			long curCMDGRADE = CSCMDBasicInfo.Instance.GetCMDCurGrade(m_CMDUID);
			long curCMDMosType = CSCMDBasicInfo.Instance.GetCMDMOSType(m_CMDUID);

			long cmdMosChangeFlag = curCMDGRADE + (100 * curCMDMosType);

			// Number of item 71029 required. A value of 0 or less makes the cost label show the
			// fixed text instead of a count.
			itemCount = CSVDataParser.Instance.GetCSVIntData("CMDAwaken", "CMDCOMP_REQ_COUNT", cmdMosChangeFlag);
		}

		return itemCount;
	}

	// 강화 필요비용
	private long GetEnchantGold()
	{
		long itemCount = 0;
		if (0 < m_CMDUID)
		{
			long curCMDGRADE = CSCMDBasicInfo.Instance.GetCMDCurGrade(m_CMDUID);
			long curCMDMosType = CSCMDBasicInfo.Instance.GetCMDMOSType(m_CMDUID);

			long cmdMosChangeFlag = curCMDGRADE + (100 * curCMDMosType);

			itemCount = CSVDataParser.Instance.GetCSVIntData("CMDAwaken", "CMDCOMP_REQ_GOLD", cmdMosChangeFlag);
		}

		return itemCount;
	}
	#endregion

    // UIH : Label : 강화하기
    private bool IsConditionEnchant()
    {
		// Unlike the button state, this check does not require IsSelectMOS. With nothing selected,
		// a commander TID that is not 0 still differs from 0 and passes.
		bool isOk = true;

        if (!IsConditionEnoughSilver())
        {
			isOk = false;
        }
        else if (!IsConditionEnoughMaterial())
        {
			isOk = false;
        }
        else if (IsSameMOS())
        {
			isOk = false;
        }

        return isOk;
    }

    private bool IsConditionEnoughGold()
    {
        bool isEnoughGold = true;

        // Gold is enough when it is at least the CMDAwaken gold amount; equal counts as enough.
        long curGold = CSPlayer.Instance.GetMyGold();
        long requiredGold = GetEnchantGold();

        if (curGold < requiredGold)
        {
            isEnoughGold = false;
        }

        return isEnoughGold;
    }

    private bool IsConditionEnoughSilver()
    {
        bool isEnoughSilver = true;

        // When the silver cost is 0, any non-negative balance passes this check.
        long curSilver = CSPlayer.Instance.GetMySilver();
        long requiredSilver = GetEnchantPrice();

        if (curSilver < requiredSilver)
        {
            isEnoughSilver = false;
        }

        return isEnoughSilver;
    }

    private bool IsConditionEnoughMaterial()
    {
        bool isEnoughMaterial = true;

        // Counts the player's stock of the material item by TID and compares it with the count
        // from GetEnchantMaterial.
        long curMaterial = CSItemBasicInfo.Instance.GetItemAmountTID(MOS_CHANGE_ITEM_TID);
        long requiredMaterial = GetEnchantMaterial();

        if (curMaterial < requiredMaterial)
        {
            isEnoughMaterial = false;
        }

        return isEnoughMaterial;
    }

	public void RequestTransform()
	{
		// Converts the selected commander TID into its CMD_TYPE_TMOS value and sends it with the
		// UID. It needs m_SelectCmdTID to be set beforehand.
		long requestMosSubTID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_TYPE_TMOS", m_SelectCmdTID);				
		TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_CMD_CHANGE_MOSTYPE_BIN_2(m_CMDUID, requestMosSubTID);
	}
}

using UnityEngine;
using System.Collections.Generic;
using System.Text;
using LanvoTra;
using LanvoTra.PlayerData;
using Debug = UnityEngine.Debug;

///   @file CSG3_20.cs(사령관 전직 페이지)
public class CSG3_20 : UIManager2
{
	GameObject m_MosWinObj;  // 전력 변경 윈도우 오브젝트
	GameObject m_TransWinObj; // 전직 윈도우 오브젝트

	//전력 변경 
	long 		m_CMDUID; // 선택한 사령관UID
	long 		m_MOSTID; // 선택한 사령관의 MOS_TID
	long 		m_SelectMOSTID; // 선택한 MOS_TID
	Dictionary<long , long> m_DicMos = new Dictionary<long, long>(); // 전력 변경 가능 : key - index, value - MOS_TID
	bool 		m_CostOne; // 비용 확인
	bool 		m_CostTwo; // 비용 확인

	// 전직
	long m_CMDTID; // 사령관 TID
	long m_SelectCmdTID; // 선택한 사령관 TID
	List<long> m_changeCmdList = new List<long>(); // 변경 가능한 전직 리스트

	protected override void OnDestroy()
	{
		// Release is called on destroy so the screen frees what it holds when it closes.
		Release();
	}

	#region

	/// <summary>
	/// 초기화 UIManager
	/// </summary>
	protected override void InitUIManager()
	{
		//================================== UI Control Variable Handle 추가
		SpecialControlHandler.Add("g3_20_3_1_Title", Onxxx_g3_20_3_1_Title);
		SpecialControlHandler.Add("g3_20_2_1_1_Title", Onxxx_g3_20_2_1_1_Title);
		SpecialControlHandler.Add("g3_20_2_1_2_Icon", Onxxx_g3_20_2_1_2_Icon);
		SpecialControlHandler.Add("g3_20_2_1_2_1_Name", Onxxx_g3_20_2_1_2_1_Name);
		SpecialControlHandler.Add("g3_20_2_2_1_Title", Onxxx_g3_20_2_2_1_Title);
		SpecialControlHandler.Add("g3_20_2_2_2_0_0_0_Icon", Onxxx_g3_20_2_2_2_0_0_0_Icon);
		SpecialControlHandler.Add("g3_20_2_2_2_0_0_1_Box", Onxxx_g3_20_2_2_2_0_0_1_Box);
		SpecialControlHandler.Add("g3_20_2_2_2_0_0_1_0_Name", Onxxx_g3_20_2_2_2_0_0_1_0_Name);
		SpecialControlHandler.Add("g3_20_2_3_1_Name", Onxxx_g3_20_2_3_1_Name);
		SpecialControlHandler.Add("g3_20_2_3_2_Description", Onxxx_g3_20_2_3_2_Description);
		SpecialControlHandler.Add("g3_20_2_4_CenterRight", Onxxx_g3_20_2_4_CenterRight);
		SpecialControlHandler.Add("g3_20_2_4_1_1_1_Icon", Onxxx_g3_20_2_4_1_1_1_Icon);
		SpecialControlHandler.Add("g3_20_2_4_1_1_2_Cost", Onxxx_g3_20_2_4_1_1_2_Cost);
		SpecialControlHandler.Add("g3_20_2_4_2_Title", Onxxx_g3_20_2_4_2_Title);
		SpecialControlHandler.Add("g3_20_2_5_1_ChangeBtn", Onxxx_g3_20_2_5_1_ChangeBtn);
		SpecialControlHandler.Add("g3_20_2_5_1_1_Label", Onxxx_g3_20_2_5_1_1_Label);
		SpecialControlHandler.Add("g3_20_2_5_1_2_Icon", Onxxx_g3_20_2_5_1_2_Icon);
		SpecialControlHandler.Add("g3_20_2_5_1_3_Value", Onxxx_g3_20_2_5_1_3_Value);
		SpecialControlHandler.Add("g3_20_2_7_1_Name", Onxxx_g3_20_2_7_1_Name);
		SpecialControlHandler.Add("g3_20_2_7_2_0_Icon", Onxxx_g3_20_2_7_2_0_Icon);
		SpecialControlHandler.Add("g3_20_2_7_2_1_Name", Onxxx_g3_20_2_7_2_1_Name);
		SpecialControlHandler.Add("g3_20_2_7_3_0_Icon", Onxxx_g3_20_2_7_3_0_Icon);
		SpecialControlHandler.Add("g3_20_2_7_3_1_Name", Onxxx_g3_20_2_7_3_1_Name);
		SpecialControlHandler.Add("g3_20_2_7_4_0_Icon", Onxxx_g3_20_2_7_4_0_Icon);
		SpecialControlHandler.Add("g3_20_2_7_4_1_Name", Onxxx_g3_20_2_7_4_1_Name);
		// The class tab's controls map to handlers named g3_27 while the control names use g3_20.
		SpecialControlHandler.Add("g3_20_4_1_1_Title", Onxxx_g3_27_2_1_1_Title);
		SpecialControlHandler.Add("g3_20_4_1_2_Icon", Onxxx_g3_27_2_1_2_Icon);
		SpecialControlHandler.Add("g3_20_4_1_3_0_Name", Onxxx_g3_27_2_1_3_0_Name);
		SpecialControlHandler.Add("g3_20_4_2_1_Title", Onxxx_g3_27_2_2_1_Title);
		SpecialControlHandler.Add("g3_20_4_2_2_0_0_Icon", Onxxx_g3_27_2_2_2_0_0_Icon);
		SpecialControlHandler.Add("g3_20_4_2_2_0_1_Box", Onxxx_g3_27_2_2_2_0_1_Box);
		SpecialControlHandler.Add("g3_20_4_2_2_0_1_0_Name", Onxxx_g3_27_2_2_2_0_1_0_Name);
		SpecialControlHandler.Add("g3_20_4_2_2_1_0_Icon", Onxxx_g3_27_2_2_2_1_0_Icon);
		SpecialControlHandler.Add("g3_20_4_2_2_1_1_Box", Onxxx_g3_27_2_2_2_1_1_Box);
		SpecialControlHandler.Add("g3_20_4_2_2_1_1_0_Name", Onxxx_g3_27_2_2_2_1_1_0_Name);
		SpecialControlHandler.Add("g3_20_4_3_1_Name", Onxxx_g3_27_2_3_1_Name);
		SpecialControlHandler.Add("g3_20_4_3_2_0_Description", Onxxx_g3_20_4_3_2_0_Description);
		SpecialControlHandler.Add("g3_20_4_4_CenterRight", Onxxx_g3_27_2_4_CenterRight);
		SpecialControlHandler.Add("g3_20_4_4_0_0_1_Icon", Onxxx_g3_27_2_4_0_0_1_Icon);
		SpecialControlHandler.Add("g3_20_4_4_0_0_2_Cost", Onxxx_g3_27_2_4_0_0_2_Cost);
		SpecialControlHandler.Add("g3_20_4_4_0_0_4_0_Label", Onxxx_g3_20_4_4_0_0_4_0_Label);
		SpecialControlHandler.Add("g3_20_4_4_0_1_1_Icon", Onxxx_g3_27_2_4_0_1_1_Icon);
		SpecialControlHandler.Add("g3_20_4_4_0_1_2_Cost", Onxxx_g3_27_2_4_0_1_2_Cost);
		// Both purchase labels share one handler and show the same text.
		SpecialControlHandler.Add("g3_20_4_4_0_1_4_0_Label", Onxxx_g3_20_4_4_0_0_4_0_Label);
		SpecialControlHandler.Add("g3_20_4_4_1_Title", Onxxx_g3_27_2_4_1_Title);
		SpecialControlHandler.Add("g3_20_4_5_0_ChangeBtn", Onxxx_g3_27_2_5_0_ChangeBtn);
		SpecialControlHandler.Add("g3_20_4_5_0_0_Label", Onxxx_g3_27_2_5_0_0_Label);
		SpecialControlHandler.Add("g3_20_5_0_1_Name", Onxxx_g3_20_5_0_1_Name);
		SpecialControlHandler.Add("g3_20_5_1_1_Name", Onxxx_g3_20_5_1_1_Name);
		//==================================
		InitButtonHandler();
		InitToggleHandler();

		m_MosWinObj = GetGameObject("g3_20_2_Window");
		m_TransWinObj = GetGameObject("g3_20_4_Window");
	}

	/// <summary>
	/// Button UI 이벤트 핸들을 초기화 합니다.
	/// </summary>
	protected void InitButtonHandler()
	{
		//================================== UI Button Event Handle 추가
		EventButtonAdder("g3_20_2_5_1_ChangeBtn", "OnClick_g3_20_2_5_1_ChangeBtn"); //g3_20_2_5_GroupL/g3_20_2_5_1_ChangeBtn
		EventButtonAdder("g3_20_4_5_0_ChangeBtn", "OnClick_g3_20_4_5_0_ChangeBtn");
		EventButtonAdder("g3_20_4_4_0_0_4_BuyBtn", "OnClick_ChangeItemBuyBtn");
		EventButtonAdder("g3_20_4_4_0_1_4_BuyBtn", "OnClick_SilverBuyBtn");
		EventButtonAdder("g3_20_3_2_ExitBtn", "OnClick_g3_20_3_2_ExitBtn"); //g3_20_3_2_ExitBtn
		EventButtonAdder("g3_20_2_7_2_2_Collider", "OnClick_SkillTooltipBtn", 1); //하단 전공 버튼
		EventButtonAdder("g3_20_2_7_3_2_Collider", "OnClick_SkillTooltipBtn", 2); //좌측 전공 버튼
		EventButtonAdder("g3_20_2_7_4_2_Collider", "OnClick_SkillTooltipBtn", 3); //우측 전공 버튼
		//==================================
	}

	/// <summary>
	/// Toggle UI 이벤트 핸들을 초기화 합니다.
	/// </summary>
	protected void InitToggleHandler()
	{
		//================================== UI Toggle Event Handle 추가
		EventToggleAdder("g3_20_2_1_2_Icon", "OnTouch_MosToggleList", 0); //g3_20_2_1_GroupTL/g3_20_2_1_2_Icon
		EventToggleAdder("g3_20_4_1_2_Icon", "OnTouch_CMDToggleList", 0); // g3_20_4_1_GroupTL/g3_20_4_1_2_Icon
		EventToggleAdder("g3_20_4_2_2_0_0_Icon", "OnTouch_CMDToggleList", 1); //g3_20_4_2_2_0_0_Icon
		EventToggleAdder("g3_20_4_2_2_1_0_Icon", "OnTouch_CMDToggleList", 2); //g3_20_4_2_2_1_0_Icon
		EventToggleAdder("g3_20_5_0_Tab", "OnChangeTab", 0); // 전력 변경 탭
		EventToggleAdder("g3_20_5_1_Tab", "OnChangeTab", 1); // 전직 탭
		//==================================
	}

	void OnChangeTab(int param, GameObject go)
	{
		// Only the toggle being switched on redraws the window, so switching off the old tab does
		// nothing.
		if (go != null)
		{
			var t = go.GetComponent<UIToggle>();
			if (t != null && t.value)
			{
				UpdateWindow(param);
			}
		}
	}

	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

		if (a_GO.name == "g3_20_2_2_2_0_MosList")
		{
			if(a_GridBuilder != null)
			{
				a_GridBuilder.ClearAndDestroy(this);

				if(m_DicMos != null)
				{
					// Keys are the 1-based indices from GetChangableMosData and become each cell's
					// KeyValue, which ToggleEventHandlerOnlyGrid maps back to a role TID.
					List<long> tmpList = new List<long>(m_DicMos.Keys);
					// KeyValue : Index
					for (int i=0; i<tmpList.Count; i++)
					{
						LanvoTra.SortingData2 tmpData = new SortingData2();
						tmpData.KeyValue = tmpList[i];
						a_GridBuilder.AddData(i, tmpData);
					}
					a_GridBuilder.ReMakeTable(this, false);

					Transform tMosTransform = a_GridBuilder.transform;
					// With more than three entries the grid scrolls and the view is reset; with
					// three or fewer it is placed at a fixed offset instead of scrolling.
					if(tmpList.Count > 3)
					{
						a_GO.GetComponentInParent<UIScrollView>().ResetPosition();
					}
					else
					{
						// Fixed offset for a short list; values depend on the prefab layout.
						tMosTransform.localPosition = new Vector3(-84f, 0f, 0f);
					}
				}
			}
		}
	}

	/// <summary>
	/// 해당 윈도우 내의 Toggle Message Event Message Handler
	/// </summary>
	/// <param name="a_Param"></param>
	/// <param name="a_GO"></param>
	protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
	{
		base.ToggleEventHandlerOnlyGrid(a_Param, a_GO);

		if(a_GO != null)
		{
			UIToggle tToggle = a_GO.GetComponentInChildren<UIToggle>();
			if(tToggle != null && tToggle.value)
			{
				// When the cell has no UIContents the selection is not changed but the panels
				// still refresh.
				UIContents tContents = a_GO.GetComponent<UIContents>();
				if(tContents != null)
				{
					long KeyValue = tContents.GetKeyValue();
					// A key not in the dictionary leaves the selection unchanged and skips the
					// panel refresh.
					if(m_DicMos.ContainsKey(KeyValue))
					{
						m_SelectMOSTID = m_DicMos[KeyValue];
					}
					else
					{
						return;
					}
				}
				// These four panels are the ones that depend on m_SelectMOSTID; keep this list in
				// step with OnTouch_MosToggleList.
				TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_20_2_3_CenterLeft");
				TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_20_2_7_SkillInfo");
				TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_20_2_4_CenterRight");
				TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_20_2_5_Bottom");
			}
		}
	}
	#region Button Click Handler

	/// <summary>
	/// 전력 변경 버튼 클릭 이벤트
	/// </summary>
	void OnClick_g3_20_2_5_1_ChangeBtn()
	{
		// Sends without checking cost on the client; the button state set in
		// Onxxx_g3_20_2_5_1_ChangeBtn is the only client-side gate. The screen closes at once
		// without waiting for a reply.
		TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_INIT_MOS_BIN_VAR2(m_CMDUID, m_SelectMOSTID);
		TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
	}

	/// <summary>
	/// 전직 버튼 클릭 이벤트
	/// </summary>
	void OnClick_g3_20_4_5_0_ChangeBtn()
	{
		// On the confirm path only the commander UID is passed on; the chosen class is read later
		// from m_SelectCmdTID when RequestTransform is called, so the screen must still be open
		// then.
		if(IsConditionEnchant())
		{
			List<long> sendList = new List<long>();
			sendList.Add(m_CMDUID);
			MsgSystem2.Instance.OnMessage("SYS_CMD_MOSTYPE_CHANGE_CONFIRM", 0, 0, null, sendList, null);
		}
		else
		{
			MsgSystem2.Instance.OnMessage("SYS_CMD_MOSTYPE_CHANGE_WARNING", 0, 0, null, null, null);
		}
	}

	/// <summary>
	/// 전직 재료 구매 버튼 클릭 이벤트
	/// </summary>
	void OnClick_ChangeItemBuyBtn()
	{
		TSingleton<CSUIManagerUtils>.Instance.OpenStore(BillingShopType.CMD_MATERIAL, ShopListType.DEFAULT, false);
	}

	/// <summary>
	/// 은화 충전 버튼 클릭 이벤트
	/// </summary>
	void OnClick_SilverBuyBtn()
	{
		TSingleton<CSUIManagerUtils>.Instance.OpenStore(BillingShopType.GOLD, ShopListType.DEFAULT, false);
	}

	/// <summary>
	/// 취소 버튼 클릭 이벤트
	/// </summary>
	void OnClick_g3_20_3_2_ExitBtn()
	{
		TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
	}

	/// <summary>
	/// 전공 스킬 버튼 클릭 이벤트
	/// </summary>
	/// <param name="skillIndex"></param>
	void OnClick_SkillTooltipBtn(int skillIndex)
	{
		// Does nothing until a role is selected; the index 1 to 3 selects the basic, first or
		// second skill column, and any other index leaves the key empty.
		if (m_SelectMOSTID > 0)
		{
			string skillKey = string.Empty;
			if (skillIndex == 1) skillKey = "MOS_TASK_BS";
			else if (skillIndex == 2) skillKey = "MOS_TASK_1";
			else if (skillIndex == 3) skillKey = "MOS_TASK_2";

			long skillTID = CSVDataParser.Instance.GetCSVIntData("Mos", skillKey, m_SelectMOSTID);

			UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g3_6", true, false);
			if (uiManager != null)
			{
				(uiManager as CSG3_6).InitUI(0, skillTID, skillIndex);
			}
		}
	}
	#endregion
	#region Toggle Evnet Handler

	/// <summary>
	/// 전력 타입 리스트 토글 클릭 이벤트
	/// </summary>
	/// <param name="a_Param"></param>
	/// <param name="a_GO"></param>
	void OnTouch_MosToggleList(int a_Param, GameObject a_GO)
	{
		if (a_GO != null)
		{
			UIToggle t = a_GO.GetComponent<UIToggle>();
			if (t != null && t.value)
			{
				// Parameter 0 is the current role toggle and picks the commander's own role; other
				// values are 1-based keys into m_DicMos.
				if(a_Param == 0)
				{
					if(m_CMDUID > 0)
					{
						m_SelectMOSTID = m_MOSTID;
					}
				}
				else
				{
					if(m_DicMos.ContainsKey(a_Param))
					{
						m_SelectMOSTID = m_DicMos[a_Param];
					}
					else
					{
						return;
					}
				}

				TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_20_2_3_CenterLeft");
				TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_20_2_7_SkillInfo");
				TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_20_2_4_CenterRight");
				TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_20_2_5_Bottom");
			}
		}
	}

	/// <summary>
	/// 전직 타입 리스트 토글 클릭 이벤트
	/// </summary>
	/// <param name="a_Param"></param>
	/// <param name="a_GO"></param>
	void OnTouch_CMDToggleList(int a_Param, GameObject a_GO)
	{
		if (a_GO != null)
		{
			var t = a_GO.GetComponent<UIToggle>();
			if (t != null && t.value)
			{
				// Parameter 0 picks the commander's own class; when the UID is not set the old
				// selection is kept.
				if(a_Param == 0)
				{
					if(m_CMDUID > 0)
					{
						m_SelectCmdTID = CSCMDBasicInfo.Instance.GetCMDTID(m_CMDUID);
					}
				}
				else
				{
					// Parameters 1 and 2 map to list entries 0 and 1; a missing entry returns
					// before the panels refresh.
					if(m_changeCmdList.Count > (a_Param -1))
					{
						m_SelectCmdTID = m_changeCmdList[a_Param -1];
					}
					else
					{
						return;
					}
				}

				TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_20_4_3_CenterLeft");
				TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_20_4_4_CenterRight");
				TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_20_4_5_Bottom");
			}
		}
	}
	#endregion
	#region Event In > Event Up Complete Item
	/// <summary>
	/// 전력 변경 타이틀
	/// </summary>
	/// <param name="cgo">/g3_20_3_GroupCC/g3_20_3_Group/g3_20_3_1_Title</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_20_3_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG3_20__1");
	}

	/// <summary>
	/// 현재 전력 타이틀
	/// </summary>
	/// <param name="cgo">/g3_20_2_GroupTL/g3_20_2_1_GroupTL/g3_20_2_1_1_Title</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_20_2_1_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG3_20__2");
	}

	/// <summary>
	/// 현재 전력 아이콘
	/// </summary>
	/// <param name="cgo">/g3_20_2_GroupTL/g3_20_2_1_GroupTL/g3_20_2_1_2_Icon</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_20_2_1_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string iconName = string.Empty;
		if(m_CMDUID > 0)
		{
			Commander commander = CSPlayer.Instance.GetCommander(m_CMDUID);
			if(commander != null)
			{
				// Commander variable 125 holds the current role TID; InitUI and
				// GetChangableMosData read the same slot.
				long tMosTID = commander.GetVarValue(125);
				if(tMosTID != 0)
				{
					iconName = CSVDataParser.Instance.GetCSVData("Mos", "MOS_LICON", tMosTID);
				}
			}
		}
		return iconName;
	}
	/// <summary>
	/// 현재 전력 이름
	/// </summary>
	/// <param name="cgo"></param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_20_2_1_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string name = string.Empty;
		if(m_CMDUID > 0)
		{
			Commander commander = CSPlayer.Instance.GetCommander(m_CMDUID);
			if(commander != null)
			{
				long tMosTID = commander.GetVarValue(125);
				if(tMosTID > 0)
				{
					long nameTID = CSVDataParser.Instance.GetCSVIntData("Mos", "MOS_NAME", tMosTID);
					name = CSVDataParser.Instance.GetCSVData("String", "STR_STRING_KR", nameTID);
				}
			}
		}
		return name;
	}
	/// <summary>
	/// 전력 리스트 타이틀
	/// </summary>
	/// <param name="cgo">/g3_20_2_GroupTL/g3_20_2_2_T/g3_20_2_2_1_Title</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_20_2_2_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG3_20__3");
	}

	/// <summary>
	/// 전력 아이콘0
	/// </summary>
	/// <param name="cgo">/g3_20_2_GroupTL/g3_20_2_2_T/g3_20_2_2_2_MosList/g3_20_2_2_2_0_MosList/g3_20_2_2_2_0_0_0_Icon</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue">Index(1,2,3)</param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_20_2_2_2_0_0_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string iconName = string.Empty;
		if(cgo != null && m_DicMos.ContainsKey(keyValue))
		{
			long tMOST_TID = m_DicMos[keyValue];
			iconName = CSVDataParser.Instance.GetCSVData("Mos", "MOS_LICON", tMOST_TID);
		}
		return iconName;
	}

	/// <summary>
	/// 전력 NEW이미지 0 (항상 켜짐)
	/// </summary>
	/// <param name="cgo">/g3_20_2_GroupTL/g3_20_2_2_T/g3_20_2_2_2_MosList/g3_20_2_2_2_0_MosList/g3_20_2_2_2_0_0_1_Box</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_20_2_2_2_0_0_1_Box(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;

		if(cgo != null)
		{
			UISprite tSprite = cgo.GetComponent<UISprite>();
			if(tSprite != null)
			{
				if(m_DicMos.ContainsKey(keyValue))
				{
					tSprite.alpha = 1f;
				}
				else
				{
					tSprite.alpha = 0f;
				}
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// 전력 NEW텍스트 0
	/// </summary>
	/// <param name="cgo">/g3_20_2_GroupTL/g3_20_2_2_T/g3_20_2_2_2_MosList/g3_20_2_2_2_0_MosList/g3_20_2_2_2_0_0_1_0_Name</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_20_2_2_2_0_0_1_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string name = string.Empty;
		if(m_DicMos.ContainsKey(keyValue))
		{
			long tMOST_TID = m_DicMos[keyValue];
			long nameTID = CSVDataParser.Instance.GetCSVIntData("Mos", "MOS_NAME", tMOST_TID);
			name = CSVDataParser.Instance.GetCSVData("String", "STR_STRING_KR", nameTID);
		}
		return name;
	}

	/// <summary>
	/// 전력 아이콘1
	/// </summary>
	/// <param name="cgo">/g3_20_2_GroupTL/g3_20_2_2_T/g3_20_2_2_2_MosList/g3_20_2_2_2_1_MosList/g3_20_2_2_2_1_1_ToggleCollider/g3_20_2_2_2_1_1_Toggle/g3_20_2_2_2_1_1_Icon</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_20_2_2_2_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string iconName = string.Empty;
		if(cgo != null)
		{
			BoxCollider tCollider = cgo.GetComponent<BoxCollider>();
			if(tCollider != null)
			{
				// The fixed slots 1 to 3 read keys 1 to 3 of m_DicMos directly.
				if(m_DicMos.ContainsKey(1))
				{
					tCollider.enabled = true;
					long tMOST_TID = m_DicMos[1];
					iconName = CSVDataParser.Instance.GetCSVData("Mos", "MOS_LICON", tMOST_TID);
				}
				else
				{
					tCollider.enabled = false;
				}
			}
		}
		return iconName;
	}

	/// <summary>
	/// 전력 NEW이미지 1 (항상 켜짐)
	/// </summary>
	/// <param name="cgo">/g3_20_2_GroupTL/g3_20_2_2_T/g3_20_2_2_2_MosList/g3_20_2_2_2_1_MosList/g3_20_2_2_2_1_1_ToggleCollider/g3_20_2_2_2_1_1_Toggle/g3_20_2_2_2_1_2_Box</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_20_2_2_2_1_2_Box(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		if(cgo != null)
		{
			UISprite tSprite = cgo.GetComponent<UISprite>();
			if(tSprite != null)
			{
				if(m_DicMos.ContainsKey(1))
				{
					tSprite.alpha = 1f;
				}
				else
				{
					tSprite.alpha = 0f;
				}
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// 전력 NEW텍스트 1
	/// </summary>
	/// <param name="cgo">/g3_20_2_GroupTL/g3_20_2_2_T/g3_20_2_2_2_MosList/g3_20_2_2_2_1_MosList/g3_20_2_2_2_1_1_ToggleCollider/g3_20_2_2_2_1_1_Toggle/g3_20_2_2_2_1_2_0_Name</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_20_2_2_2_1_2_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string name = string.Empty;
		if(m_DicMos.ContainsKey(1))
		{
			long tMOST_TID = m_DicMos[1];
			long nameTID = CSVDataParser.Instance.GetCSVIntData("Mos", "MOS_NAME", tMOST_TID);
			name = CSVDataParser.Instance.GetCSVData("String", "STR_STRING_KR", nameTID);
		}
		return name;
	}

	/// <summary>
	/// 전력 아이콘2
	/// </summary>
	/// <param name="cgo">/g3_20_2_GroupTL/g3_20_2_2_T/g3_20_2_2_2_MosList/g3_20_2_2_2_2_MosList/g3_20_2_2_2_2_1_ToggleCollider/g3_20_2_2_2_2_1_Toggle/g3_20_2_2_2_2_1_Icon</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_20_2_2_2_2_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string iconName = string.Empty;
		if(cgo != null)
		{
			BoxCollider tCollider = cgo.GetComponent<BoxCollider>();
			if(tCollider != null)
			{
				if(m_DicMos.ContainsKey(2))
				{
					tCollider.enabled = true;
					long tMOST_TID = m_DicMos[2];
					iconName = CSVDataParser.Instance.GetCSVData("Mos", "MOS_LICON", tMOST_TID);
				}
				else
				{
					tCollider.enabled = false;
				}
			}
		}
		return iconName;
	}

	/// <summary>
	/// 전력 NEW이미지 2 (항상 켜짐)
	/// </summary>
	/// <param name="cgo">/g3_20_2_GroupTL/g3_20_2_2_T/g3_20_2_2_2_MosList/g3_20_2_2_2_2_MosList/g3_20_2_2_2_2_1_ToggleCollider/g3_20_2_2_2_2_1_Toggle/g3_20_2_2_2_2_2_Box</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_20_2_2_2_2_2_Box(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		if(cgo != null)
		{
			UISprite tSprite = cgo.GetComponent<UISprite>();
			if(tSprite != null)
			{
				if(m_DicMos.ContainsKey(2))
				{
					tSprite.alpha = 1f;
				}
				else
				{
					tSprite.alpha = 0f;
				}
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// 전력 NEW텍스트 2
	/// </summary>
	/// <param name="cgo">/g3_20_2_GroupTL/g3_20_2_2_T/g3_20_2_2_2_MosList/g3_20_2_2_2_2_MosList/g3_20_2_2_2_2_1_ToggleCollider/g3_20_2_2_2_2_1_Toggle/g3_20_2_2_2_2_2_0_Name</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_20_2_2_2_2_2_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string name = string.Empty;
		if(m_DicMos.ContainsKey(2))
		{
			long tMOST_TID = m_DicMos[2];
			long nameTID = CSVDataParser.Instance.GetCSVIntData("Mos", "MOS_NAME", tMOST_TID);
			name = CSVDataParser.Instance.GetCSVData("String", "STR_STRING_KR", nameTID);
		}
		return name;
	}

	/// <summary>
	/// 전력 아이콘3
	/// </summary>
	/// <param name="cgo">/g3_20_2_GroupTL/g3_20_2_2_T/g3_20_2_2_2_MosList/g3_20_2_2_2_3_MosList/g3_20_2_2_2_3_1_ToggleCollider/g3_20_2_2_2_3_1_Toggle/g3_20_2_2_2_3_1_Icon</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_20_2_2_2_3_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string iconName = string.Empty;
		if(cgo != null)
		{
			BoxCollider tCollider = cgo.GetComponent<BoxCollider>();
			if(tCollider != null)
			{
				if(m_DicMos.ContainsKey(3))
				{
					tCollider.enabled = true;
					long tMOST_TID = m_DicMos[3];
					iconName = CSVDataParser.Instance.GetCSVData("Mos", "MOS_LICON", tMOST_TID);
				}
				else
				{
					tCollider.enabled = false;
				}
			}
		}
		return iconName;
	}

	/// <summary>
	/// 전력 NEW이미지 3 (항상 켜짐)
	/// </summary>
	/// <param name="cgo">/g3_20_2_GroupTL/g3_20_2_2_T/g3_20_2_2_2_MosList/g3_20_2_2_2_3_MosList/g3_20_2_2_2_3_1_ToggleCollider/g3_20_2_2_2_3_1_Toggle/g3_20_2_2_2_3_2_Box</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_20_2_2_2_3_2_Box(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		if(cgo != null)
		{
			UISprite tSprite = cgo.GetComponent<UISprite>();
			if(tSprite != null)
			{
				if(m_DicMos.ContainsKey(3))
				{
					tSprite.alpha = 1f;
				}
				else
				{
					tSprite.alpha = 0f;
				}
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// 전력 NEW텍스트 3
	/// </summary>
	/// <param name="cgo">/g3_20_2_GroupTL/g3_20_2_2_T/g3_20_2_2_2_MosList/g3_20_2_2_2_3_MosList/g3_20_2_2_2_3_1_ToggleCollider/g3_20_2_2_2_3_1_Toggle/g3_20_2_2_2_3_2_0_Name</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_20_2_2_2_3_2_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string name = string.Empty;
		if(m_DicMos.ContainsKey(3))
		{
			long tMOST_TID = m_DicMos[3];
			long nameTID = CSVDataParser.Instance.GetCSVIntData("Mos", "MOS_NAME", tMOST_TID);
			name = CSVDataParser.Instance.GetCSVData("String", "STR_STRING_KR", nameTID);
		}
		return name;
	}

	/// <summary>
	/// 전력 변경 타이틀
	/// </summary>
	/// <param name="cgo">/g3_20_2_GroupTL/g3_20_2_3_GroupTC/g3_20_2_3_1_Name</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_20_2_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string tTitle = CSUtils.GetLocalString("CSG3_20__4");
		return tTitle;
	}
	/// <summary>
	/// 전력 설명
	/// </summary>
	/// <param name="cgo">/g3_20_2_GroupTL/g3_20_2_3_GroupTC/g3_20_2_3_2_Description</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_20_2_3_2_Description(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string description = string.Empty;
		if(m_SelectMOSTID > 0)
		{
			long tDescTID = CSVDataParser.Instance.GetIntData("Mos", "MOS_DESC", m_SelectMOSTID);
			description = CSVDataParser.Instance.GetCSVData("String", "STR_STRING_KR", tDescTID);
		}
		else
		{
			description = CSUtils.GetLocalString("CSG3_20__5");
		}
		return description;
	}

	/// <summary>
	/// 전력 변경
	/// </summary>
	/// <param name="cgo">/g3_20_2_GroupTL/g3_20_2_4_CenterRight</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_20_2_4_CenterRight(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string name = string.Empty;

		// The change panel shows only for a chosen role that differs from the current one.
		if (m_SelectMOSTID > 0 && m_SelectMOSTID != m_MOSTID)
		{
			cgo.SetActive(true);
		}
		else
		{
			cgo.SetActive(false);
		}

		return name;
	}

	/// <summary>
	/// 전력 변경 비용 아이콘
	/// </summary>
	/// <param name="cgo">/g3_20_2_GroupTL/g3_20_2_4_CenterRight/g3_20_2_4_1_CostTitle/g3_20_2_4_1_1_1_GroupL/g3_20_2_4_1_1_1_Icon</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_20_2_4_1_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string iconName = string.Empty;
		if (m_SelectMOSTID > 0 && m_SelectMOSTID != m_MOSTID)
		{
			// Nothing is shown when the commander has no change row or the row names no material
			// item.
			long tCMDMOSChangeTID = CSCMDBasicInfo.Instance.GetCMDMOSChangeTID(m_CMDUID);
			if(tCMDMOSChangeTID > 0)
			{
				long tRequireItem = CSVDataParser.Instance.GetIntData("MOSChange", "MOSC_ITEM_1", tCMDMOSChangeTID);
				if(tRequireItem > 0)
				{
					// 툴팁
					TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
					TSingleton<CSTooltipManager>.Instance.OnAddEvent(tRequireItem, cgo, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
					TSingleton<CSTooltipManager>.Instance.OnAddEvent(tRequireItem, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
					iconName = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", tRequireItem);
				}
			}
		}
		return iconName;
	}

	/// <summary>
	/// 전력 변경 비용
	/// </summary>
	/// <param name="cgo">/g3_20_2_GroupTL/g3_20_2_4_CenterRight/g3_20_2_4_1_CostTitle/g3_20_2_4_1_1_1_GroupL/g3_20_2_4_1_1_2_Cost</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_20_2_4_1_1_2_Cost(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		StringBuilder tSB = new StringBuilder();

		if (m_SelectMOSTID > 0 && m_SelectMOSTID != m_MOSTID)
		{
			long tCMDMOSChangeTID = CSCMDBasicInfo.Instance.GetCMDMOSChangeTID(m_CMDUID);
			if(tCMDMOSChangeTID > 0)
			{
				long tRequireItem = CSVDataParser.Instance.GetIntData("MOSChange", "MOSC_ITEM_1", tCMDMOSChangeTID);
				if(tRequireItem > 0)
				{
					long tCurrentItem = 0;
					long tReqItemCount = CSVDataParser.Instance.GetIntData("MOSChange", "MOSC_ITEM_COUNT_1", tCMDMOSChangeTID);
					ItemComponent tItem = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetItemByID(tRequireItem);
					if(tItem != null)
					{
						tCurrentItem = tItem.GetVarValue(11);
						// m_CostOne mirrors whether the held material meets the count; it is only
						// written while this label refreshes.
						if (tCurrentItem >= tReqItemCount)
						{
							m_CostOne = true;
						}
						else
						{
							m_CostOne = false;
						}
					}

					// string Format
					if(tCurrentItem >= tReqItemCount)
					{
						tSB.Append(CSReadOnly.LBL_COLOR_HEX_BASE_YELLOW);
					}
					else
					{
						tSB.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
					}

					tSB.Append(tCurrentItem.ToString());
					tSB.Append(" / ");
					tSB.Append(tReqItemCount.ToString());

					tSB.Append("[-]");
				}
				else
				{
					// Set when the change row names no material item; it is never reset to false
					// here.
					m_CostTwo = true;
				}
			}
		}
		return tSB.ToString();
	}

	/// <summary>
	/// 변경시 착용 무기 타이틀
	/// </summary>
	/// <param name="cgo">/g3_20_2_GroupTL/g3_20_2_4_CenterRight/g3_20_2_4_2_Title</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_20_2_4_2_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string tTitle = CSUtils.GetLocalString("CSG3_20__6");
		return tTitle;
	}

	/// <summary>
	/// 전력 변경 버튼
	/// </summary>
	/// <param name="cgo">/g3_20_2_GroupTL/g3_20_2_5_Bottom/g3_20_2_5_GroupL/g3_20_2_5_1_ChangeBtn</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_20_2_5_1_ChangeBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string name = string.Empty;

		// Default
		TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, CSReadOnly.DEF_NAME_UI_1569, false);

		if(m_CMDUID > 0)
		{
			// Button starts disabled and is enabled only for a chosen role that differs from the
			// current one, when the material is enough or, failing that, the gold covers
			// MOSC_REQ_GOLD.
			if (IsSelectMOS() && (false == IsSameMOS()))
			{
				if (IsEnoughCost())
				{
					TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, CSReadOnly.DEF_NAME_UI_1568, true);
				}
				else
				{
					long reqCMDMOSChangeTID = CSCMDBasicInfo.Instance.GetCMDMOSChangeTID(m_CMDUID);
					if (reqCMDMOSChangeTID > 0)
					{
						long curGold = CSPlayer.Instance.GetMyGold();
						long reqCost = CSVDataParser.Instance.GetIntData("MOSChange", "MOSC_REQ_GOLD", reqCMDMOSChangeTID);
						if (curGold < reqCost)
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

	/// <summary>
	/// 전력 변경 버튼 텍스트
	/// </summary>
	/// <param name="cgo">/g3_20_2_GroupTL/g3_20_2_5_Bottom/g3_20_2_5_GroupL/g3_20_2_5_1_ChangeBtn/g3_20_2_5_1_1_Label</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_20_2_5_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		if(m_CMDUID > 0)
		{
			// The same three conditions drive the label offset, the gold icon and the gold value,
			// so the label moves left only when the icon and price are also shown.
			if(IsSelectMOS() && false == IsSameMOS() && false == IsEnoughCost())
			{
				// 재료가 부족하면 텍스트 Offset 이동 (아이콘, 비용 뜸.)
				cgo.transform.localPosition = new Vector3(-35f, 0f, 0f);
			}
			else
			{
				cgo.transform.localPosition = Vector3.zero;
			}
		}
		return CSUtils.GetLocalString("CSG3_20__7");
	}

	/// <summary>
	/// 전력 변경 비용 부족 시 재화 아이콘 표시
	/// </summary>
	/// <param name="cgo">/g3_20_2_GroupTL/g3_20_2_5_Bottom/g3_20_2_5_GroupL/g3_20_2_5_1_ChangeBtn/g3_20_2_5_1_2_Icon</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_20_2_5_1_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string iconName = string.Empty;
		if(m_CMDUID > 0)
		{
			if(IsSelectMOS() && false == IsSameMOS() && false == IsEnoughCost())
			{
				return TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(MoneyType.GOLD);
			}
		}
		return iconName;
	}

	/// <summary>
	/// 전력 변경 비용 부족 시 재화량 표시
	/// </summary>
	/// <param name="cgo">/g3_20_2_GroupTL/g3_20_2_5_Bottom/g3_20_2_5_GroupL/g3_20_2_5_1_ChangeBtn/g3_20_2_5_1_3_Value</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_20_2_5_1_3_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		StringBuilder tSB = new StringBuilder();

		if(m_CMDUID > 0)
		{
			if(IsSelectMOS() && false == IsSameMOS() && false == IsEnoughCost())
			{
				long tCMDMOSChangeTID = CSCMDBasicInfo.Instance.GetCMDMOSChangeTID(m_CMDUID);
				if(tCMDMOSChangeTID > 0)
				{
					long curGold = CSPlayer.Instance.GetMyGold();
					long reqCost = CSVDataParser.Instance.GetIntData("MOSChange", "MOSC_REQ_GOLD", tCMDMOSChangeTID);
					// Gold value turns red when short; e.g. 8,000 gold against 10,000 shows 10,000
					// in red.
					if(curGold >= reqCost)
					{
						tSB.Append(string.Format("{0:N0}", reqCost));
					}
					else
					{
						tSB.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
						tSB.Append(string.Format("{0:N0}", reqCost));
						tSB.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
					}
				}
			}
		}
		return tSB.ToString();
	}

	/// <summary>
	/// 전력 R/S전공 타이틀
	/// </summary>
	/// <param name="cgo"></param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_20_2_7_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string name = string.Empty;

		name = CSUtils.GetLocalString("CSG3_20__14");
		return name;
	}

	/// <summary>
	/// 전력 전공 아이콘0
	/// </summary>
	/// <param name="cgo"></param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_20_2_7_2_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string iconName = string.Empty;

		if(m_SelectMOSTID > 0)
		{
			long tSkillTID = CSVDataParser.Instance.GetCSVIntData("Mos", "MOS_TASK_BS", m_SelectMOSTID);
			iconName = CSVDataParser.Instance.GetCSVData("Skill_Active", "ASK_ICON", tSkillTID);
		}
		return iconName;
	}

	/// <summary>
	/// 전력 전공 이름0
	/// </summary>
	/// <param name="cgo"></param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_20_2_7_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string name = string.Empty;

		if(m_SelectMOSTID > 0)
		{
			long tSkillTID = CSVDataParser.Instance.GetCSVIntData("Mos", "MOS_TASK_BS", m_SelectMOSTID);
			name = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", tSkillTID);
			if (!string.IsNullOrEmpty(name))
			{
				// Text from "Lv" onward is removed, so only the skill name is shown.
				name = CSUtilManager.FirstPrevSTR(name, "Lv");
			}
		}
		return name;
	}

	/// <summary>
	/// 전력 전공 아이콘1
	/// </summary>
	/// <param name="cgo"></param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_20_2_7_3_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string iconName = string.Empty;

		if(m_SelectMOSTID > 0)
		{
			long tSkillTID = CSVDataParser.Instance.GetCSVIntData("Mos", "MOS_TASK_1", m_SelectMOSTID);
			iconName = CSVDataParser.Instance.GetCSVData("Skill_Active", "ASK_ICON", tSkillTID);
		}
		return iconName;
	}

	/// <summary>
	/// 전력 전공 이름1
	/// </summary>
	/// <param name="cgo"></param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_20_2_7_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string name = string.Empty;

		if(m_SelectMOSTID > 0)
		{
			long tSkillTID = CSVDataParser.Instance.GetCSVIntData("Mos", "MOS_TASK_1", m_SelectMOSTID);
			name = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", tSkillTID);
			if (!string.IsNullOrEmpty(name))
			{
				name = CSUtilManager.FirstPrevSTR(name, "Lv");
			}
		}
		return name;
	}

	/// <summary>
	/// 전력 전공 아이콘2
	/// </summary>
	/// <param name="cgo"></param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_20_2_7_4_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string iconName = string.Empty;

		if(m_SelectMOSTID > 0)
		{
			long tSkillTID = CSVDataParser.Instance.GetCSVIntData("Mos", "MOS_TASK_2", m_SelectMOSTID);
			iconName = CSVDataParser.Instance.GetCSVData("Skill_Active", "ASK_ICON", tSkillTID);
		}
		return iconName;
	}

	/// <summary>
	/// 전력 전공 이름2
	/// </summary>
	/// <param name="cgo"></param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_20_2_7_4_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string name = string.Empty;

		if(m_SelectMOSTID > 0)
		{
			long tSkillTID = CSVDataParser.Instance.GetCSVIntData("Mos", "MOS_TASK_2", m_SelectMOSTID);
			name = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", tSkillTID);
			if (!string.IsNullOrEmpty(name))
			{
				name = CSUtilManager.FirstPrevSTR(name, "Lv");
			}
		}
		return name;
	}
	/// <summary>
	/// 전직 현재 타이틀
	/// </summary>
	/// <param name="cgo">/g3_20_4_GroupTL/g3_20_4_1_T/g3_20_4_1_1_Title</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_27_2_1_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG3_27__2");
	}

	/// <summary>
	/// 전직 현재 아이콘
	/// </summary>
	/// <param name="cgo">/g3_20_4_GroupTL/g3_20_4_1_T/g3_20_4_1_2_Icon</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_27_2_1_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string iconName = string.Empty;
		if(m_CMDUID > 0)
		{
			Commander commander = CSPlayer.Instance.GetCommander(m_CMDUID);
			if(commander != null)
			{
				long tMosTID = commander.GetVarValue(125);
				if(tMosTID != 0)
				{
					iconName = CSVDataParser.Instance.GetCSVData("Mos", "MOS_LICON", tMosTID);
				}
			}
		}
		return iconName;
	}

	/// <summary>
	/// 전직 현재 이름
	/// </summary>
	/// <param name="cgo">/g3_20_4_GroupTL/g3_20_4_1_T/g3_20_4_1_3_0_Name</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_27_2_1_3_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string name = string.Empty;
		if(m_CMDUID > 0)
		{
			Commander commander = CSPlayer.Instance.GetCommander(m_CMDUID);
			if(commander != null)
			{
				long tMosTID = commander.GetVarValue(125);
				if(tMosTID > 0)
				{
					long nameTID = CSVDataParser.Instance.GetCSVIntData("Mos", "MOS_TYPE_STRING", tMosTID);
					name = CSVDataParser.Instance.GetCSVData("String", "STR_STRING_KR", nameTID);
				}
			}
		}
		return name;
	}

	/// <summary>
	/// 전직 변경 타이틀
	/// </summary>
	/// <param name="cgo">/g3_20_4_GroupTL/g3_20_4_2_T/g3_20_4_2_1_Title</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_27_2_2_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG3_27__3");
	}

	/// <summary>
	/// 전직 선택 아이콘0
	/// </summary>
	/// <param name="cgo">/g3_20_4_GroupTL/g3_20_4_2_T/g3_20_4_2_2_currentList/g3_20_4_2_2_0_0_Toggle/g3_20_4_2_2_0_0_Icon</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_27_2_2_2_0_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string iconName = string.Empty;
		if(cgo != null)
		{
			BoxCollider col = cgo.GetComponent<BoxCollider>();
			if(col != null)
			{
				// With an empty class list the first slot's collider is turned off so it cannot be
				// picked.
				if(m_changeCmdList.Count > 0)
				{
					col.enabled = true;
					long tCmdTID = m_changeCmdList[0];
					long tMOST_TID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", tCmdTID);
					iconName = CSVDataParser.Instance.GetCSVData("Mos", "MOS_LICON", tMOST_TID);
				}
				else
				{
					col.enabled = false;
				}
			}
		}
		return iconName;
	}

	/// <summary>
	/// 전직 선택 NEW이미지0 (항상 보여짐)
	/// </summary>
	/// <param name="cgo">/g3_20_4_GroupTL/g3_20_4_2_T/g3_20_4_2_2_currentList/g3_20_4_2_2_0_0_Toggle/g3_20_4_2_2_0_1_Box</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_27_2_2_2_0_1_Box(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;

		string name = string.Empty;
		if(cgo != null)
		{
			UISprite spr = cgo.GetComponent<UISprite>();
			if(spr != null)
			{
				if(m_changeCmdList.Count > 0)
				{
					spr.alpha = 1f;
				}
				else
				{
					spr.alpha = 0f;
				}
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// 전직 선택 NEW텍스트 0
	/// </summary>
	/// <param name="cgo">/g3_20_4_GroupTL/g3_20_4_2_T/g3_20_4_2_2_currentList/g3_20_4_2_2_0_0_Toggle/g3_20_4_2_2_0_1_0_Name</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_27_2_2_2_0_1_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string name = string.Empty;
		if(m_changeCmdList.Count > 0)
		{
			long tCmdTID = m_changeCmdList[0];
			long tMOST_TID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", tCmdTID);
			long nameTID = CSVDataParser.Instance.GetCSVIntData("Mos", "MOS_TYPE_STRING", tMOST_TID);
			name = CSVDataParser.Instance.GetCSVData("String", "STR_STRING_KR", nameTID);
		}
		return name;
	}

	/// <summary>
	/// 전직 선택 아이콘1
	/// </summary>
	/// <param name="cgo">/g3_20_4_GroupTL/g3_20_4_2_T/g3_20_4_2_2_currentList/g3_20_4_2_2_1_Scroll/g3_20_4_2_2_1_0_ToggleCollider/g3_20_4_2_2_1_0_Toggle/g3_20_4_2_2_1_0_Icon</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_27_2_2_2_1_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string iconName = string.Empty;
		if(cgo != null)
		{
			BoxCollider col = cgo.GetComponent<BoxCollider>();
			if(col != null)
			{
				// The second slot needs two entries in the class list.
				if(m_changeCmdList.Count > 1)
				{
					col.enabled = true;
					long tCmdTID = m_changeCmdList[1];
					long tMOST_TID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", tCmdTID);
					iconName = CSVDataParser.Instance.GetCSVData("Mos", "MOS_LICON", tMOST_TID);
				}
				else
				{
					col.enabled = false;
				}
			}
		}
		return iconName;
	}

	/// <summary>
	/// 전직 선택 NEW이미지1 (항상 보여짐)
	/// </summary>
	/// <param name="cgo">/g3_20_4_GroupTL/g3_20_4_2_T/g3_20_4_2_2_currentList/g3_20_4_2_2_1_Scroll/g3_20_4_2_2_1_0_ToggleCollider/g3_20_4_2_2_1_0_Toggle/g3_20_4_2_2_1_1_Box</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_27_2_2_2_1_1_Box(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;

		string name = string.Empty;
		if(cgo != null)
		{
			UISprite spr = cgo.GetComponent<UISprite>();
			if(spr != null)
			{
				if(m_changeCmdList.Count > 1)
				{
					spr.alpha = 1f;
				}
				else
				{
					spr.alpha = 0f;
				}
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// 전직 선택 NEW텍스트 1
	/// </summary>
	/// <param name="cgo">/g3_20_4_GroupTL/g3_20_4_2_T/g3_20_4_2_2_currentList/g3_20_4_2_2_1_Scroll/g3_20_4_2_2_1_0_ToggleCollider/g3_20_4_2_2_1_0_Toggle/g3_20_4_2_2_1_1_0_Name</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_27_2_2_2_1_1_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string name = string.Empty;
		if(m_changeCmdList.Count > 1)
		{
			long tCmdTID = m_changeCmdList[1];
			long tMOST_TID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", tCmdTID);
			long nameTID = CSVDataParser.Instance.GetCSVIntData("Mos", "MOS_TYPE_STRING", tMOST_TID);
			name = CSVDataParser.Instance.GetCSVData("String", "STR_STRING_KR", nameTID);
		}
		return name;
	}

	/// <summary>
	/// 전직 정보 타이틀
	/// </summary>
	/// <param name="cgo">/g3_20_4_GroupTL/g3_20_4_3_GroupTC/g3_20_4_3_1_Name</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_27_2_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG3_27__4");
	}

	/// <summary>
	/// 전직 타이틀 부가 설명
	/// </summary>
	/// <param name="cgo">/g3_20_4_GroupTL/g3_20_4_3_GroupTC/g3_20_4_3_2_0_Description</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_20_4_3_2_0_Description(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;

		// Returns null instead of an empty string when the label or scroll view is missing.
		UILabel lbl = cgo.GetComponent<UILabel>();					
		if(lbl == null)
			return null; 

		UIScrollView scrollView = cgo.GetComponentInParent<UIScrollView>();
		if(scrollView == null)
			return null;

		// 설명
		string name = string.Empty;
		// Description is chosen from the class type of the selected TID; a type outside the five
		// listed leaves the text empty.
		if(false == IsSameCMD() && IsSelectCMD())
		{
			long tMosTID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", m_SelectCmdTID);
			if(tMosTID == (long)CMDofMos.MoS_TANK)
			{
				name = CSUtils.GetLocalString("CSG3_20__9");
			}
			else if(tMosTID == (long)CMDofMos.MoS_MOBILITY)
			{
				name = CSUtils.GetLocalString("CSG3_20__10");
			}
			else if(tMosTID == (long)CMDofMos.MoS_ARTILLERY)
			{
				name = CSUtils.GetLocalString("CSG3_20__11");
			}
			else if(tMosTID == (long)CMDofMos.MoS_HOWITZER)
			{
				name = CSUtils.GetLocalString("CSG3_20__12");
			}
			else if(tMosTID == (long)CMDofMos.MoS_MISSILE)
			{
				name = CSUtils.GetLocalString("CSG3_20__13");
			}
		}
		else
		{
			name = CSUtils.GetLocalString("CSG3_27__5");
		}

		lbl.text = name;
		// Scroll view is reset after the text changes so a long description starts from the top.
		scrollView.ResetPosition();

		return null;
	}

	/// <summary>
	/// 전직 선택
	/// </summary>
	/// <param name="cgo">/g3_20_4_GroupTL/g3_20_4_4_CenterRight</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_27_2_4_CenterRight(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string name = string.Empty;

		if(false == IsSameCMD() && IsSelectCMD())
		{
			cgo.SetActive(true);
		}
		else
		{
			cgo.SetActive(false);
		}
		return name;
	}

	/// <summary>
	/// 전직 비용 아이콘0
	/// </summary>
	/// <param name="cgo">/g3_20_4_GroupTL/g3_20_4_4_CenterRight/g3_20_4_4_0_0_Toggle/g3_20_4_4_0_0_1_GroupL/g3_20_4_4_0_0_1_Icon</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_27_2_4_0_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string iconName = string.Empty;
		// Handlers are removed before being added again for the same reason as the role cost icon.
		TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
		long tItemTID = CSReadOnly.DEF_ITEM_TID_TRANS_CMD;
		iconName = CSItemBasicInfo.Instance.GetItemIconName_TID(tItemTID);
		TSingleton<CSTooltipManager>.Instance.OnAddEvent(tItemTID, cgo, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
		TSingleton<CSTooltipManager>.Instance.OnAddEvent(tItemTID, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
		return iconName;
	}

	/// <summary>
	/// 전직 비용 표시 0
	/// </summary>
	/// <param name="cgo"></param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_27_2_4_0_0_2_Cost(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		StringBuilder tSB = new StringBuilder();
		string icoName = string.Empty;
		if(m_CMDUID > 0)
		{
			UILabel tLbl = cgo.GetComponent<UILabel>();
			if(tLbl != null)
			{
				long tItemTID = CSReadOnly.DEF_ITEM_TID_TRANS_CMD;
				long curItemAmount = CSItemBasicInfo.Instance.GetItemAmountTID(tItemTID);
				long reqItemAmount = GetEnchantMaterial();

				// A requirement of 0 or less shows a fixed "no material needed" text and moves the
				// pivot to Bottom; the pivot is not restored when a later commander needs
				// material.
				if(reqItemAmount <= 0)
				{
					tLbl.pivot = UIWidget.Pivot.Bottom;
					tSB.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
					tSB.Append("재료\n불필요");
				}
				else
				{
					if(false == IsConditionEnoughMaterial())
					{
						tSB.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
					}
					else
					{
						tSB.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
					}

					tSB.Append(CSUtils.Instance.GetString_Currency(curItemAmount));
					tSB.Append("/");
					tSB.Append(CSUtils.Instance.GetString_Currency(reqItemAmount));
				}

				// The colour close tag is added on both branches, so the label text is always
				// closed.
				tSB.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
			}
		}

		return tSB.ToString();
	}

	/// <summary>
	/// 구매 버튼에 구매가 표시 0
	/// </summary>
	/// <param name="cgo"></param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_20_4_4_0_0_4_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string strTmp = string.Empty;
		strTmp = CSUtils.GetLocalString("CSG3_20__8");
		return strTmp;
	}

	/// <summary>
	/// 전직 비용 아이콘1
	/// </summary>
	/// <param name="cgo"></param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_27_2_4_0_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string iconName = string.Empty;
		iconName = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(MoneyType.SILVER);
		return iconName;
	}

	/// <summary>
	/// 전직 비용 표시 1
	/// </summary>
	/// <param name="cgo"></param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_27_2_4_0_1_2_Cost(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		StringBuilder tSB = new StringBuilder();
		long curSilver = CSPlayer.Instance.GetMySilver();
		long tPrice = GetEnchantPrice();

		// With no price nothing is drawn; silver below the price shows in red.
		if(tPrice > 0)
		{
			if(curSilver >= tPrice)
			{
				tSB.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
			}
			else
			{
				tSB.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
			}
			tSB.Append(string.Format("{0:N0}", tPrice));
			tSB.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
		}
		return tSB.ToString();
	}

	/// <summary>
	/// 전직 변경시 착용 무기 타이틀
	/// </summary>
	/// <param name="cgo">/g3_20_4_GroupTL/g3_20_4_4_CenterRight/g3_20_4_4_1_Title</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_27_2_4_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string tTitle = CSUtils.GetLocalString("CSG3_27__6");
		return tTitle;
	}

	/// <summary>
	/// 전직 버튼
	/// </summary>
	/// <param name="cgo">/g3_20_4_GroupTL/g3_20_4_5_Bottom/g3_20_4_5_GroupL/g3_20_4_5_0_ChangeBtn</param>
	/// <param name="KeyVar"></param>
	/// <param name="keyValue"></param>
	/// <param name="resultType"></param>
	/// <param name="xxxPar"></param>
	/// <returns></returns>
	string Onxxx_g3_27_2_5_0_ChangeBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string name = string.Empty;

		// Default
		TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, CSReadOnly.DEF_NAME_UI_1569, false);

		if(m_CMDUID > 0)
		{
			if (IsSelectCMD() && (false == IsSameCMD()))
			{
				if (IsEnoughTransCost())
				{
					TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, CSReadOnly.DEF_NAME_UI_1568, true);
				}
				else
				{
					TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, CSReadOnly.DEF_NAME_UI_1569, false);
				}
			}
		}

		return string.Empty;
	}

	string Onxxx_g3_27_2_5_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG3_27__7");
	}

	string Onxxx_g3_20_5_0_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG3_20__1");
	}

	string Onxxx_g3_20_5_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG3_27__7");
	}
	#endregion

	#endregion
	#region Get Func
	/// <summary>
	/// 전력 변경 리스트 구함
	/// </summary>
	/// <returns></returns>
	Dictionary<long, long> GetChangableMosData(long a_CMDUID)
	{
		Dictionary<long, long> tRetData = new Dictionary<long, long>();
		
		if(a_CMDUID > 0)
		{
			Commander commander = CSPlayer.Instance.GetCommander(a_CMDUID);
			if (commander != null)
			{
				long curMos = commander.GetVarValue(125);
				long tMosType = CSVDataParser.Instance.GetIntData("Mos", "MOS_TYPE", curMos);
				// A role with no type (0 or missing row) yields an empty dictionary, which hides
				// all list slots and disables their colliders.
				if(tMosType > 0)
				{
					List<long> tSameMosList = CSVDataParser.Instance.GetColumnSameList("Mos", "MOS_TYPE", tMosType.ToString());
					if(tSameMosList.Count > 0)
					{
						// Keys are numbered from 1 in the order the table returns them, not from
						// 0; the list slots and OnTouch_MosToggleList use key 1 to 3, and key 0 is
						// kept for the current role toggle.
						long count = 0;
						for(int i =0; i < tSameMosList.Count; i++)
						{
							// The commander's current role is left out, so the list holds only
							// alternatives.
							if(curMos != tSameMosList[i])
							{
								long tAppear = CSVDataParser.Instance.GetIntData("Mos", "MOS_CCHANGE_ISAPPEAR", tSameMosList[i]);
								// Only rows flagged with exactly 1 are offered; any other value
								// hides the role from the change list.
								if(1 == tAppear)
								{
									count++;
									tRetData.Add(count, tSameMosList[i]);
									if(CSUtils.IsDebug())
									{
										Debug.LogFormat("<color={0}>count : {1} , MosTID : {2}</color>", Colors.silver, count, tSameMosList[i]);
									}
								}
							}
						}
					}
				}
			}
		}		
		return tRetData;
	}

	/// <summary>
	/// 선택한 MosTID 가 유효한 값인지 체크
	/// </summary>
	/// <returns></returns>
	bool IsSelectMOS()
	{
		if(m_SelectMOSTID > 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 선택한 MosTID와 원래 MosTID가 같은지 비교
	/// </summary>
	/// <returns></returns>
	bool IsSameMOS()
	{
		if(m_MOSTID == m_SelectMOSTID)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 전력 변경에 필요한 조건 충족 여부 : 비용
	/// </summary>
	/// <returns></returns>
	bool IsEnoughCost()
	{
		bool result = false;
		if(m_CMDUID > 0)
		{
			long tCMDMOSChangeTID = CSCMDBasicInfo.Instance.GetCMDMOSChangeTID(m_CMDUID);
			if(tCMDMOSChangeTID > 0)
			{
				long tRequireItem = CSVDataParser.Instance.GetIntData("MOSChange", "MOSC_ITEM_1", tCMDMOSChangeTID); // 전력재료
				if(tRequireItem > 0)
				{
					long tCurrentItem = 0;
					long tReqItemCount = CSVDataParser.Instance.GetIntData("MOSChange", "MOSC_ITEM_COUNT_1", tCMDMOSChangeTID); // 요구 전력재료 개수
					ItemComponent tItem = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetItemByID(tRequireItem);
					if(tItem != null)
					{
						tCurrentItem = tItem.GetVarValue(11);
						if (tCurrentItem >= tReqItemCount)
						{
							result = true;
						}
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// 해당 아이템의 아이템 정보 출력(롱프레스)
	/// </summary>
	/// <param name="a_GO"></param>
	/// <param name="a_ItemTID"></param>
	void OnPressSelectUI(GameObject a_GO, long a_ItemTID)
	{
		// Item TIDs of 0 or less open no info window.
		if(a_ItemTID > 0)
		{
			TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, a_ItemTID, false);
		}
	}

	/// <summary>
	/// 해당 아이템의 아이템 정보 종료(롱프레스)
	/// </summary>
	/// <param name="a_GO"></param>
	/// <param name="a_ItemTID"></param>
	void OnReleaseSelectUI(GameObject a_GO, long a_ItemTID)
	{
		// Closes the item info only if it is open, so a release with no earlier press does
		// nothing.
		if(TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6"))
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
		}
	}

	/// <summary>
	/// 전직 리스트 구함
	/// </summary>
	/// <param name="a_CMDUID"></param>
	/// <returns></returns>
	List<long> GetChangableCMDData(long a_CMDUID)
	{
		List<long> tRetData = new List<long>();
		if(a_CMDUID > 0)
		{
			Commander	tCMD = CSPlayer.Instance.GetCommander(a_CMDUID);
			if(tCMD != null)
			{
				long tCMD_TID 			= tCMD.GetCMD_TID();
				long gradeStep			= 100;  	
				// Digit at hundreds place of the commander TID is its class grade; e.g. 212300 /
				// 100 = 2123, % 10 = 3, times gradeStep gives 300. Subtracting that and adding one
				// step gives the first class slot of the same family, 212100.
				long tSameMosCMDGrade 	= tCMD_TID / 100 % 10 * gradeStep;        			
				long tMosType 			= CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_TYPE_TMOS",tCMD_TID); 			
				// With TID 212300 this yields 212000 + 100 = 212100; the loop then checks 212100,
				// 212200 and 212300.
				long tCMDOfMos 			= tCMD_TID - tSameMosCMDGrade + gradeStep;

				// Checks exactly three class slots, 100 apart, starting at the first slot; slots
				// whose CMD_TYPE_TMOS equals the commander's own type are skipped, so the current
				// class never appears in the list.
				for (int i = 0; i < 3; i++) // 변경 가능한 전직이 3개 있다.
				{
					long tChangeCMD 		= tCMDOfMos + i * gradeStep; // 예) 212000 + i* 100
					long tChangeMosType = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_TYPE_TMOS",tChangeCMD);
					if(tMosType != tChangeMosType)
					{
						tRetData.Add(tChangeCMD);			
					}
				}
			}
		}		
		return tRetData;
	}

	/// <summary>
	/// 전직시 필요한 은화양을 구함
	/// </summary>
	/// <returns></returns>
	long GetEnchantPrice()
	{
		long price = 0;
		if(m_CMDUID > 0)
		{
			long curGrade = CSCMDBasicInfo.Instance.GetCMDCurGrade(m_CMDUID); 		
			long curMosIndex = CSCMDBasicInfo.Instance.GetCMDMOSType(m_CMDUID); 		
			// Row key is grade plus 100 per class index; e.g. grade 5 and class index 2 read row
			// 205. The same key rule is used by the material and gold lookups below, so a change
			// must be made in all three.
			price = CSVDataParser.Instance.GetCSVIntData("CMDAwaken", "CMDMOS_CHANGE_REQ_SILVER", curGrade + 100 * curMosIndex);
		}
		return price;
	}

	/// <summary>
	/// 전직시 필요한 재료의 양 구함
	/// </summary>
	/// <returns></returns>
	long GetEnchantMaterial()
	{
		long result = 0;
		if(m_CMDUID > 0)
		{
			long curGrade = CSCMDBasicInfo.Instance.GetCMDCurGrade(m_CMDUID); 		
			long curMosIndex = CSCMDBasicInfo.Instance.GetCMDMOSType(m_CMDUID); 		
			result = CSVDataParser.Instance.GetCSVIntData("CMDAwaken", "CMDMOS_CHANGE_REQ_COUNT", curGrade + 100 * curMosIndex);
		}
		return result;
	}

	/// <summary>
	/// 전직시 필요한 골드양 구함
	/// </summary>
	/// <returns></returns>
	long GetEnchantGold()
	{
		long result = 0;
		if(m_CMDUID > 0)
		{
			long curGrade = CSCMDBasicInfo.Instance.GetCMDCurGrade(m_CMDUID); 		
			long curMosIndex = CSCMDBasicInfo.Instance.GetCMDMOSType(m_CMDUID); 		
			result = CSVDataParser.Instance.GetCSVIntData("CMDAwaken", "CMDCOMP_REQ_GOLD", curGrade + 100 * curMosIndex);
		}
		return result;
	}

	/// <summary>
	/// 선택한 CmdTID 가 유효한 값인지 체크
	/// </summary>
	/// <returns></returns>
	bool IsSelectCMD()
	{
		if(m_SelectCmdTID > 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 선택한 CmdTID와 원래 CmdTID가 같은지 비교
	/// </summary>
	/// <returns></returns>
	bool IsSameCMD()
	{
		if(m_CMDTID == m_SelectCmdTID)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 전직에 필요한 조건 충족 여부
	/// </summary>
	/// <returns></returns>
	bool IsConditionEnchant()
	{
		bool result = true;

		// Checks silver first, then material, then whether the class is unchanged; the first
		// failure wins, and all three show the same warning.
		if(IsConditionEnoughSilver() == false)
			result = false;
		else if(IsConditionEnoughMaterial() == false)
			result = false;
		else if(IsSameCMD())
			result = false;

		return result;
	}

	/// <summary>
	/// 전직에 필요한 골드가 충분한지
	/// </summary>
	/// <returns></returns>
	bool IsConditionEnoughGold()
	{
		// Gold is compared to the CMDCOMP_REQ_GOLD value of the same grade and class row.
		bool result = true;
		long curGold = CSPlayer.Instance.GetMyGold();
		long reqGold = GetEnchantGold();

		if(curGold < reqGold)
			result = false;

		return result;
	}

	/// <summary>
	/// 전직에 필요한 은화가 충분한지
	/// </summary>
	/// <returns></returns>
	bool IsConditionEnoughSilver()
	{
		bool result = true;
		long curSilver = CSPlayer.Instance.GetMySilver();
		long tPrice = GetEnchantPrice();

		if (curSilver < tPrice)
			result = false;

		return result;
	}

	/// <summary>
	/// 전직에 필요한 재료가 충분한지
	/// </summary>
	/// <returns></returns>
	bool IsConditionEnoughMaterial()
	{
		bool result = true;
		long tItemTID = CSReadOnly.DEF_ITEM_TID_TRANS_CMD;
		long curItemAmount = CSItemBasicInfo.Instance.GetItemAmountTID(tItemTID);
		long reqItemAmount = GetEnchantMaterial();

		if(curItemAmount < reqItemAmount)
			result = false;

		return result;
	}

	/// <summary>
	/// 사령관 전직에 필요한 재료와 은화양을 보유하고 있는지
	/// </summary>
	/// <returns></returns>
	bool IsEnoughTransCost()
	{
		// Unlike IsConditionEnchant this ignores whether the chosen class is the current one; the
		// button handler checks that on its own.
		bool result = true;

		if(IsConditionEnoughSilver() == false)
			result = false;
		else if(IsConditionEnoughMaterial() == false)
			result = false;

		return result;
	}
	#endregion
	#region UI Update
	///<summary>
	/// 탭에 따른 윈도우 갱신
	/// </summary>
	/// <param name="tab"></param>
	void UpdateWindow(long tab)
	{
		if(tab == 0)
		{
			m_TransWinObj.SetActive(false);
			m_MosWinObj.SetActive(true);
			// Messages here are sent to "g3_20" by name, while the other refreshes use
			// gameObject.name.
			TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_20", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_20_2_1_TopLeft");
			TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_20", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_20_2_3_CenterLeft");
			TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_20", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_20_2_4_CenterRight");
			TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_20", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_20_2_5_Bottom");
			TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_20", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_20_2_7_SkillInfo");
			TSingleton<UIPrefabManager>.Instance.UpdateGrid("g3_20", "g3_20_2_2_2_0_MosList", 0);
		}
		else if(tab == 1)
		{
			m_MosWinObj.SetActive(false);
			m_TransWinObj.SetActive(true);
			// The class tab is refreshed as one whole window; the role tab refreshes each panel
			// and then rebuilds the grid.
			TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_20", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_20_4_Window");
		}
	}
	#endregion
	#region Send Packet
	/// <summary>
	/// 서버에 전직 변경 요청
	/// </summary>
	public void RequestTransform() 
	{
		// The server request carries the class type number of the chosen TID, not the TID itself.
		long tMosType = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_TYPE_TMOS", m_SelectCmdTID); // 예) 210000 -> 1
		TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_CMD_CHANGE_MOSTYPE_BIN_2(m_CMDUID, tMosType);
	}
	#endregion
	#region Init UI

	/// <summary>
	/// 전직 UI 초기화
	/// </summary>
	/// <param name="cmdUID"></param>
	public void InitUI(long cmdUID)
	{
		m_CMDUID = cmdUID;
		Commander commander = CSPlayer.Instance.GetCommander(m_CMDUID); // 사령관
		if(commander != null)
		{
			m_MOSTID = commander.GetVarValue(125);
			m_CMDTID = commander.GetCMD_TID();
		}

		// The cleared dictionary is replaced right after by a fresh one, so any other reference
		// held to the old one sees it emptied.
		m_DicMos.Clear();
		m_DicMos = GetChangableMosData(m_CMDUID);

		m_changeCmdList.Clear();
		m_changeCmdList = GetChangableCMDData(m_CMDUID);

		// Tab 0 is forced here instead of waiting for a toggle event, so the role tab and its grid
		// are refreshed with the new commander before the first toggle is set.
		Transform tToggle = GetUIGameObject("g3_20_5_0_Tab");
		OnChangeTab(0, tToggle.gameObject);

		GameObject uiObj = GetGameObject("g3_20_2_1_2_Icon");
		// The current role icon is switched on and the handler is called directly so
		// m_SelectMOSTID starts as the current role; the change panel then stays hidden until
		// another role is picked.
		TSingleton<CSUtilManager>.Instance.ToggleOn(uiObj, 0.0f, 0.0f);
		OnTouch_MosToggleList(0, uiObj);
	}
	#endregion //PRIVATE

}

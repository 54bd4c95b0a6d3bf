/*
 * Shows a sell panel for commanders whose selection lives in the "g3_1" window: the selection
 * queries ask that window for its selected UIDs while it is active and otherwise get an empty
 * list. UpdateGridControls fills two NGUI grids: a slot grid with a fixed number of entries whose
 * par1 holds a selected UID, and a single-entry reward grid holding the summed sell price. The
 * text and image callbacks registered in InitUIManager read those par1 values back by slot key to
 * choose icons, levels and labels. Buttons hand selection changes, window switching and auto
 * select back to "g3_1", and confirming sends the selected UIDs in a sell request packet.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSG3_4 : UIManager2
{
	/// <summary>
	/// Slot grid builder last handed in by UpdateGridControls; the slot callbacks read UIDs from
	/// its par1 by slot key, and it stays null until that grid is first built.
	/// </summary>
	private NGUIGridBuilder	m_SelectCMDGridBuilder = null;
	/// <summary>
	/// Reward grid builder; it is set back to null when the total price is not positive, and the
	/// reward callbacks then return empty strings.
	/// </summary>
	private NGUIGridBuilder m_RewardCMDGridBuilder = null;

	//초기화
	protected override void		InitUIManager()
	{
		// Each callback registered here sets its resultType to tell the caller whether the
		// returned string is text, an image name or nothing to apply.
		SpecialControlHandler.Add("g3_4_1_1_1_Name"						,Onxxx_g3_4_1_1_1_Name);

		SpecialControlHandler.Add("g3_4_1_2_1_1_1_1_Icon"				,Onxxx_g3_4_1_2_1_1_1_1_Icon);
		SpecialControlHandler.Add("g3_4_1_2_1_1_1_2_Enchant"			,Onxxx_g3_4_1_2_1_1_1_2_Enchant);
		SpecialControlHandler.Add("g3_4_1_2_1_1_1_3_Grade"				,Onxxx_g3_4_1_2_1_1_1_3_Grade);
		SpecialControlHandler.Add("g3_4_1_2_1_1_1_4_Mos"				,Onxxx_g3_4_1_2_1_1_1_4_Mos);
		SpecialControlHandler.Add("g3_4_1_2_1_1_1_5_Level"				,Onxxx_g3_4_1_2_1_1_1_5_Level);
		SpecialControlHandler.Add("g3_4_1_2_1_1_1_6_1_Icon"				,Onxxx_g3_4_1_2_1_1_1_6_1_Icon);
		SpecialControlHandler.Add("g3_4_1_2_1_1_1_6_2_Name"				,Onxxx_g3_4_1_2_1_1_1_6_2_Name);

		SpecialControlHandler.Add("g3_4_1_2_1_2_Label"					,Onxxx_g3_4_1_2_1_2_Label);

		SpecialControlHandler.Add("g3_4_1_2_2_1_Name"					,Onxxx_g3_4_1_2_2_1_Name);
		SpecialControlHandler.Add("g3_4_1_2_2_2_1_1_0_BG_Rarity"		,Onxxx_g3_4_1_2_2_2_1_1_0_BG_Rarity);
		SpecialControlHandler.Add("g3_4_1_2_2_2_1_1_1_Icon"				,Onxxx_g3_4_1_2_2_2_1_1_1_Icon);
		SpecialControlHandler.Add("g3_4_1_2_2_2_1_1_2_Label"			,Onxxx_g3_4_1_2_2_2_1_1_2_Label);

		SpecialControlHandler.Add("g3_4_1_3_1_1_Name"					,Onxxx_g3_4_1_3_1_1_Name);
		SpecialControlHandler.Add("g3_4_1_3_2_1_Name"					,Onxxx_g3_4_1_3_2_1_Name);
		
		InitEventButtonAdder();
	}

	protected override void		OnDestroy()
	{
		Release();
	}

	public override void		OnBackButton() 
	{
		OnClick_g3_4_1_1_2_ExitBtn();
	}

	public override void		OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}

	protected void		InitEventButtonAdder()
	{
		EventButtonAdder("g3_4_1_1_2_ExitBtn"					,"OnClick_g3_4_1_1_2_ExitBtn");

		// Unlike the other buttons, this one passes the clicked GameObject so the handler can read
		// the slot key from its UIContents.
		EventButtonAdder_ParamGameObject("g3_4_1_2_1_1_1_0_BG"		,"OnClick_g3_4_1_2_1_1_1_0_BG");

		EventButtonAdder("g3_4_1_3_1_EnterBtn"					,"OnClick_g3_4_1_3_1_EnterBtn");
		EventButtonAdder("g3_4_1_3_2_AutoBtn"					,"OnClick_g3_4_1_3_2_AutoBtn");
	}

	public override void		UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long keyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, keyValue);

		if (a_GO.name == "g3_4_1_2_1_1_Grid")
		{
			if (a_GridBuilder != null)
			{
				// The previous builder is reset with InitDataWithoutDelete before the newly passed
				// builder replaces it.
				if (m_SelectCMDGridBuilder != null)
				{
					m_SelectCMDGridBuilder.InitDataWithoutDelete(this);
				}

				m_SelectCMDGridBuilder = a_GridBuilder;

				List<long> l_SelectCMDUIDList = GetSelectCMDUIDList();
				long l_MaxCount = CSReadOnly.DEF_ITEM_MULTIPLE_COUNT_MAX;
				// Always adds DEF_ITEM_MULTIPLE_COUNT_MAX slots whether filled or not; for example
				// with a maximum of 10 and 3 selected UIDs, slots 0 to 2 get those UIDs in par1
				// and slots 3 to 9 leave par1 unassigned, and the callbacks draw a slot as empty
				// whenever par1 is not positive.
				for (int l_i = 0; l_i < l_MaxCount; ++l_i)
				{
					LanvoTra.SortingData2 l_SD = new LanvoTra.SortingData2();
					l_SD.KeyValue = l_i;
					
					if ((l_SelectCMDUIDList != null) && l_i < l_SelectCMDUIDList.Count)
					{
						l_SD.par1 = l_SelectCMDUIDList[l_i];
					}
					
					m_SelectCMDGridBuilder.AddData(l_i, l_SD);
				}

				m_SelectCMDGridBuilder.AddMakeTable(this);
			}
		}
		else if (a_GO.name == "g3_4_1_2_2_2_1_Grid")
		{
			if (a_GridBuilder != null)
			{
				if (m_RewardCMDGridBuilder != null)
				{
					m_RewardCMDGridBuilder.InitDataWithoutDelete(this);
				}

				m_RewardCMDGridBuilder = a_GridBuilder;

				long l_nSellPrice = GetCMDSellPrice();
				// The reward grid gets an entry only for a positive total; otherwise the builder
				// is cleared, destroyed and dropped.
				if (l_nSellPrice > 0)
				{
					LanvoTra.SortingData2 l_SD = new LanvoTra.SortingData2();
					l_SD.KeyValue = 0;
					l_SD.par1 = l_nSellPrice;
					m_RewardCMDGridBuilder.AddData(0, l_SD);
					m_RewardCMDGridBuilder.AddMakeTable(this);
				}
				else
				{
					if (m_RewardCMDGridBuilder != null)
					{
						m_RewardCMDGridBuilder.ClearAndDestroy(this);
						m_RewardCMDGridBuilder = null;
					}
				}
			}
		}
	}

	private void		OnClick_g3_4_1_1_2_ExitBtn()
	{
		// Acts only while "g3_1" is active: that window resets its selection, closes its SELL
		// window and opens its INFO window, and this handler closes nothing itself.
		if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1") == true)
		{
			UIManager2 l_UI = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
			if (l_UI != null)
			{
				CSG3_1 l_g3_1 = l_UI as CSG3_1;
				l_g3_1.OnResetSelectData();
				l_g3_1.OnCloseUI(CSEnum.COMMANDER.WINDOW_TYPE.SELL);
				l_g3_1.OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.INFO);
			}
		}
	}

	private void		OnClick_g3_4_1_2_1_1_1_0_BG(GameObject a_GO)
	{
		UIContents a_UIContents = a_GO.GetComponent<UIContents>();
		if (a_UIContents != null)
		{
			long l_KeyValue = a_UIContents.GetKeyValue();
			// The key is the slot index; the UID stored in that slot is passed to "g3_1" to update
			// the selection, and slots whose par1 is not positive are ignored.
			if (l_KeyValue >= 0)
			{
				long l_Par1 = m_SelectCMDGridBuilder.GetSortData_Par1((int)l_KeyValue);
				if (l_Par1 > 0L)
				{
					if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1") == true)
					{
						UIManager2 l_UI = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
						if (l_UI != null)
						{
							CSG3_1 l_g3_1 = l_UI as CSG3_1;
							l_g3_1.OnUpdateSelectCommander(l_Par1);
						}
					}
				}
			}
		}
	}

	private void		OnClick_g3_4_1_3_1_EnterBtn()
	{
		// With nothing selected a system message is shown; otherwise "g3_1" decides: if
		// IsConditionSelectList is true the sell request goes out at once, if false the "g3_21"
		// window opens instead.
		if (GetSelectCMDUIDListCount() > 0)
		{
			if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1") == true)
			{
				UIManager2 l_UI = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
				if (l_UI != null)
				{
					CSG3_1 l_g3_1 = l_UI as CSG3_1;
					if (true == l_g3_1.IsConditionSelectList())
					{
						OnSendPacketConfirm();
					}
					else
					{
						TSingleton<UIPrefabManager>.Instance.UIOpen("g3_21", true);
					}
				}
			}
		}
		else
		{
			MsgSystem2.Instance.OnMessage("SYS_CMD_NEED_MATERIAL_CMD");
		}
	}

	private void		OnClick_g3_4_1_3_2_AutoBtn()
	{
		if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1") == true)
		{
			UIManager2 l_UI = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
			if (l_UI != null)
			{
				CSG3_1 l_g3_1 = l_UI as CSG3_1;
				if (l_g3_1 != null)
				{
					// Auto selection is done entirely by "g3_1"; this panel only forwards the
					// click.
					l_g3_1.OnUpdateAutoSelect();
				}
			}
		}
	}

	private string		Onxxx_g3_4_1_1_1_Name(GameObject	cgo, 
											  long			KeyVar, 
											  long			keyValue, 
											  out	ScriptNameType	resultType, 
											  List<long>	xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG3_4__1");
	}

	private string		Onxxx_g3_4_1_2_1_1_1_1_Icon(GameObject a_GO, 
													long a_KeyName, 
													long a_KeyValue, 
													out ScriptNameType a_ResultType, 
													List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;

		// DEF_NAME_UI_1429 is the icon kept when there is no slot builder yet or the slot holds no
		// UID.
		string l_IconName = CSReadOnly.DEF_NAME_UI_1429;
		if (m_SelectCMDGridBuilder != null)
		{
			long l_Par1 = m_SelectCMDGridBuilder.GetSortData_Par1((int)a_KeyValue);
			if (l_Par1 > 0L)
			{
				l_IconName = CSCMDBasicInfo.Instance.GetCMDIconName(l_Par1);
			}
		}
		return l_IconName;
	}

	private string		Onxxx_g3_4_1_2_1_1_1_2_Enchant(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;

		string l_EnchantIconName = string.Empty;
		if (m_SelectCMDGridBuilder != null)
		{
			long l_Par1 = m_SelectCMDGridBuilder.GetSortData_Par1((int)a_KeyValue);
			if (l_Par1 > 0L)
			{
				long l_Level = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(l_Par1);
				// An enchant icon is looked up only for a positive enchant level, so unenchanted
				// commanders show no icon.
				if (l_Level > 0L)
				{
					l_EnchantIconName = CSCMDBasicInfo.Instance.GetCMDEnchantIcon(l_Level);
				}
			}
		}
		return l_EnchantIconName;
	}

	private string		Onxxx_g3_4_1_2_1_1_1_3_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;

		long l_CmdUID = 0;
		if (m_SelectCMDGridBuilder != null)
		{
			l_CmdUID = m_SelectCMDGridBuilder.GetSortData_Par1((int)a_KeyValue);
		}

		// Passes UID 0 when no slot builder exists; the grade display is updated on the GameObject
		// directly, which is why the callback returns an empty string with ScriptNameType.None.
		TSingleton<CSUIManagerUtils>.Instance.UpdateCMDGradeGrid(a_GO, l_CmdUID);

		return string.Empty;
	}

	private string		Onxxx_g3_4_1_2_1_1_1_4_Mos(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;

		string l_Path = string.Empty;
		if (m_SelectCMDGridBuilder != null)
		{
			long l_Par1 = m_SelectCMDGridBuilder.GetSortData_Par1((int)a_KeyValue);
			if (l_Par1 > 0L)
			{
				l_Path = CSCMDBasicInfo.Instance.GetCMDMOSIcon(l_Par1);
			}
		}
		return l_Path;
	}

	private string		Onxxx_g3_4_1_2_1_1_1_5_Level(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		string l_Level = string.Empty;
		if (m_SelectCMDGridBuilder != null)
		{
			long l_Par1 = m_SelectCMDGridBuilder.GetSortData_Par1((int)a_KeyValue);
			if (l_Par1 > 0L)
			{
				long l_CMDLevel = CSCMDBasicInfo.Instance.GetCMDLevel(l_Par1);
				if (l_CMDLevel > 0L)
				{
					// For example a commander of level 12 gives "Lv.12"; a level of zero or below
					// leaves the label empty.
					l_Level = "Lv." + l_CMDLevel.ToString();
				}
			}
		}
		return l_Level;
	}

	private string		Onxxx_g3_4_1_2_1_1_1_6_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;

		string l_ImageName = string.Empty;

		if (m_SelectCMDGridBuilder != null)
		{
			long l_Par1 = m_SelectCMDGridBuilder.GetSortData_Par1((int)a_KeyValue);
			// The label callback below uses the same REINFORCE test, so the icon and its text
			// appear together or not at all.
			if ((l_Par1 > 0L) &&
				(CSCMDBasicInfo.Instance.GetCMDMaterialType(l_Par1) == CSEnum.COMMANDER.MATERIAL_TYPE.REINFORCE))
			{
				l_ImageName = "Commander_1026";
			}
		}

		return l_ImageName;
	}

	private string		Onxxx_g3_4_1_2_1_1_1_6_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		string l_ResultString = string.Empty;

		if (m_SelectCMDGridBuilder != null)
		{
			long l_Par1 = m_SelectCMDGridBuilder.GetSortData_Par1((int)a_KeyValue);
			if ((l_Par1 > 0L) &&
				(CSCMDBasicInfo.Instance.GetCMDMaterialType(l_Par1) == CSEnum.COMMANDER.MATERIAL_TYPE.REINFORCE))
			{
				l_ResultString = CSUtils.GetLocalString("CSG3_4__2");
			}
		}

		return l_ResultString;
	}

	private string		Onxxx_g3_4_1_2_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string l_Text = string.Empty;

		// Three cases: at or above DEF_CMD_SELL_SLOT_COUNT_MAX selected, some selected, or none;
		// each count call fetches the selection list again from "g3_1".
		if (GetSelectCMDUIDListCount() >= CSReadOnly.DEF_CMD_SELL_SLOT_COUNT_MAX)
		{
			l_Text = CSUtils.GetLocalString("CSG3_4__3");
		}
		else if (GetSelectCMDUIDListCount() > 0)
		{
			l_Text = CSUtils.GetLocalString("CSG3_4__4");
		}
		else
		{
			l_Text = CSUtils.GetLocalString("CSG3_4__5");
		}

		return l_Text;
	}

	private string		Onxxx_g3_4_1_2_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG3_4__6");
	}

	private string		Onxxx_g3_4_1_2_2_2_1_1_0_BG_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Always returns an empty image name.
		resultType = ScriptNameType.ImageName;
		string l_ResultString = string.Empty;
		return l_ResultString;
	}

	private string		Onxxx_g3_4_1_2_2_2_1_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string l_ResultString = string.Empty;

		if (m_RewardCMDGridBuilder != null)
		{
			long l_Par1 = m_RewardCMDGridBuilder.GetSortData_Par1((int)keyValue);
			if (l_Par1 > 0)
			{
				// The money icon is shown only when the reward slot holds a positive price.
				l_ResultString = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(LanvoTra.MoneyType.MONEY_CMD);
			}
		}
		return l_ResultString;
	}

	private string		Onxxx_g3_4_1_2_2_2_1_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string l_ResultString = string.Empty;
		if (m_RewardCMDGridBuilder != null)
		{
			long l_Par1 = m_RewardCMDGridBuilder.GetSortData_Par1((int)keyValue);
			if (l_Par1 > 0)
			{
				// N0 adds group separators with no decimals, so 1234567 shows as 1,234,567 under a
				// culture that groups with commas.
				l_ResultString = string.Format("{0:N0}", l_Par1);
			}
		}
		return l_ResultString;
	}

	private string		Onxxx_g3_4_1_3_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG3_4__7");
	}

	private string		Onxxx_g3_4_1_3_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG3_4__8");
	}

	private List<long>	GetSelectCMDUIDList()
	{
		// Starts as an empty list so callers get a count of zero while "g3_1" is inactive; when it
		// is active, the list returned by that window is passed on.
		List<long> l_SelectCMDUIDList = new List<long>();
		if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1") == true)
		{
			UIManager2 l_UI = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
			if (l_UI != null)
			{
				CSG3_1 l_g3_1 = l_UI as CSG3_1;
				l_SelectCMDUIDList = l_g3_1.GetSelectKEYListUID();
			}
		}

		return l_SelectCMDUIDList;
	}

	private long		GetSelectCMDUIDListCount()
	{
		// Fetches the list anew on each call rather than caching a count.
		return GetSelectCMDUIDList().Count;
	}

	private long		GetCMDSellPrice()
	{
		long l_SellPrice = 0;

		List<long> l_SelectCMDUIDList = GetSelectCMDUIDList();
		if (l_SelectCMDUIDList != null)
		{
			// Sums CMD_SELL_PRICE from the CommanderTID table for each selected UID, skipping UIDs
			// whose TID is not positive; for example two commanders priced 100 and 250 give 350.
			for (int l_i = 0; l_i < l_SelectCMDUIDList.Count; ++l_i)
			{
				long l_TID = CSCMDBasicInfo.Instance.GetCMDTID(l_SelectCMDUIDList[l_i]);
				if (l_TID > 0)
				{
					l_SellPrice = l_SellPrice + CSVDataParser.Instance.GetCSVIntData("CommanderTID",
																"CMD_SELL_PRICE",
																l_TID);
				}
			}
		}

		return l_SellPrice;
	}

	public List<long> 		GetSelectGridCMDUIDList()
	{
		// Unlike GetSelectCMDUIDList, this reads the slot grid as last built, skipping slots whose
		// par1 is not positive, so it reflects the grid rather than the current state of "g3_1".
		List<long> l_SelectCMDUIDList = new List<long>();

		if (m_SelectCMDGridBuilder != null)
		{
			for (int l_i = 0; l_i < CSReadOnly.DEF_ITEM_MULTIPLE_COUNT_MAX; ++l_i)
			{
				long l_CMDUID = m_SelectCMDGridBuilder.GetSortData_Par1(l_i);
				if (l_CMDUID > 0)
				{
					l_SelectCMDUIDList.Add(l_CMDUID);
				}
			}
		}

		return l_SelectCMDUIDList;
	}

	public void			OnSendPacketConfirm()
	{
		// Re-reads the selection from "g3_1" at send time, and sends the request only when that
		// list is not empty.
		List<long> l_SelectCMDUIDList = GetSelectCMDUIDList();
		if (l_SelectCMDUIDList.Count > 0)
		{
			TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_SELL_CMD_BIN_VAR10(l_SelectCMDUIDList);
		}
	}
}

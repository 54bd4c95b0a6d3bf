/*
 * Drives a window that shows one special mission group as a header plus a grid of reward rows; the
 * group is the gid that OnMsg2 stores in m_SelectGID. InitUIManager maps control names to handler
 * methods, and each handler either returns an image or string name, typed through a_ResultType, or
 * changes the control directly and returns an empty string. UpdateGridControls fills the row grid
 * from the gid's mission tid list, and row handlers later recover each row's tid from their key
 * value through m_GridBuilder. Each row has four reward columns, and their icons get press and
 * release events that open and close a detail window for that column's reward. The gain button
 * either sends a gain request or starts a purchase, depending on the player's reward state for the
 * gid.
 */
using LanvoTra.PlayerData;
using LanvoTra;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
public class CSG29_7 : UIManager2
{
	/// <summary>
	/// Stays null until the first grid build in UpdateGridControls, so every row handler checks it
	/// for null before reading row data.
	/// </summary>
	NGUIGridBuilder m_GridBuilder = null;							// mission list grid builder.
	/// <summary>
	/// Starts at DEF_INIT_VALUE and is set by OnMsg2; the grid list, the click handler, the billing
	/// label and the row mask all read it, so it must be set before the grid is built.
	/// </summary>
	long m_SelectGID = CSReadOnly.DEF_INIT_VALUE;					// select special mission gid.

	// constructor
	public CSG29_7() {}

	// destructor.
	protected override void OnDestroy()
	{
		Release();
	}

	/// <summary>
	/// initialize special control handler
	/// </summary>
	protected override void InitUIManager()
	{
		// initialize special control handler
		SpecialControlHandler.Add("g29_7_1_1_0_BG", new ProcessSpecialControlFn(Onxxx_g29_7_1_1_0_BG));
		SpecialControlHandler.Add("g29_7_1_1_1_Title", new ProcessSpecialControlFn(Onxxx_g29_7_1_1_1_Title));
		SpecialControlHandler.Add("g29_7_1_1_2_GainBtn", new ProcessSpecialControlFn(Onxxx_g29_7_1_1_2_GainBtn));
		SpecialControlHandler.Add("g29_7_1_1_2_1_Name", new ProcessSpecialControlFn(Onxxx_g29_7_1_1_2_1_Name));
		SpecialControlHandler.Add("g29_7_1_1_3_Desc", new ProcessSpecialControlFn(Onxxx_g29_7_1_1_3_Desc));
		SpecialControlHandler.Add("g29_7_1_1_4_Date", new ProcessSpecialControlFn(Onxxx_g29_7_1_1_4_Date));

		// Row-level controls: the completion mask, its label and the mission name; each handler
		// gets its row's tid from the grid data.
		SpecialControlHandler.Add("g29_7_2_1_1_1_1_2_Mask", new ProcessSpecialControlFn(Onxxx_g29_7_2_1_1_1_1_2_Mask));
		SpecialControlHandler.Add("g29_7_2_1_1_1_1_2_2_Label", new ProcessSpecialControlFn(Onxxx_g29_7_2_1_1_1_1_2_2_Label));
		SpecialControlHandler.Add("g29_7_2_1_1_1_1_3_Name", new ProcessSpecialControlFn(Onxxx_g29_7_2_1_1_1_1_3_Name));
		
		// Each of the four reward columns has a RarityBG, an Icon and an Amount control; the
		// wrapper for each name only passes its column number, 1 to 4, to the shared Group
		// handler.
		SpecialControlHandler.Add("g29_7_2_1_1_1_1_4_1_1_RarityBG", new ProcessSpecialControlFn(Onxxx_g29_7_2_1_1_1_1_4_1_1_RarityBG));
		SpecialControlHandler.Add("g29_7_2_1_1_1_1_4_1_2_Icon", new ProcessSpecialControlFn(Onxxx_g29_7_2_1_1_1_1_4_1_2_Icon));
		SpecialControlHandler.Add("g29_7_2_1_1_1_1_4_1_3_Amount", new ProcessSpecialControlFn(Onxxx_g29_7_2_1_1_1_1_4_1_3_Amount));

		SpecialControlHandler.Add("g29_7_2_1_1_1_1_4_2_1_RarityBG", new ProcessSpecialControlFn(Onxxx_g29_7_2_1_1_1_1_4_2_1_RarityBG));
		SpecialControlHandler.Add("g29_7_2_1_1_1_1_4_2_2_Icon", new ProcessSpecialControlFn(Onxxx_g29_7_2_1_1_1_1_4_2_2_Icon));
		SpecialControlHandler.Add("g29_7_2_1_1_1_1_4_2_3_Amount", new ProcessSpecialControlFn(Onxxx_g29_7_2_1_1_1_1_4_2_3_Amount));

		SpecialControlHandler.Add("g29_7_2_1_1_1_1_4_3_1_RarityBG", new ProcessSpecialControlFn(Onxxx_g29_7_2_1_1_1_1_4_3_1_RarityBG));
		SpecialControlHandler.Add("g29_7_2_1_1_1_1_4_3_2_Icon", new ProcessSpecialControlFn(Onxxx_g29_7_2_1_1_1_1_4_3_2_Icon));
		SpecialControlHandler.Add("g29_7_2_1_1_1_1_4_3_3_Amount", new ProcessSpecialControlFn(Onxxx_g29_7_2_1_1_1_1_4_3_3_Amount));
		
		SpecialControlHandler.Add("g29_7_2_1_1_1_1_4_4_1_RarityBG", new ProcessSpecialControlFn(Onxxx_g29_7_2_1_1_1_1_4_4_1_RarityBG));
		SpecialControlHandler.Add("g29_7_2_1_1_1_1_4_4_2_Icon", new ProcessSpecialControlFn(Onxxx_g29_7_2_1_1_1_1_4_4_2_Icon));
		SpecialControlHandler.Add("g29_7_2_1_1_1_1_4_4_3_Amount", new ProcessSpecialControlFn(Onxxx_g29_7_2_1_1_1_1_4_4_3_Amount));

		// initialize UI Button Event Handler.
		InitButtonHandler();
	}

	/// <summary>
	/// 다른 윈도우와 커뮤니케이션.
	/// </summary>
	/// <param name="a_Name">윈도우 이름.</param>
	/// <param name="a_MessageID">알림 메지시 ID</param>
	/// <param name="a_KeyName">알림 메지시 KeyName</param>
	/// <param name="a_KeyValue">알림 메지시 KeyValue</param>
	/// <param name="a_Par">알림 메지시 사용자 Par</param>
	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		// save select mission gid.
		m_SelectGID = a_KeyValue;

		// call base message.
		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}

	/// <summary>
	/// grid control delegate fuction.
	/// </summary>
	/// <param name="a_GO">uicontents object</param>
	/// <param name="a_GridBuilder">grid builder</param>
	/// <param name="a_KeyValue">key value</param>
	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		// The base call runs first for every grid object, and only the mission list grid gets the
		// extra work below.
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

		// mission list grid builder (left side)
		if(a_GO.name == "g29_7_2_1_1_1_Grid")
		{
			// grid build for first time.
			if(a_GridBuilder != null)
			{
				// save grid builder
				if(m_GridBuilder != null)
				{
					// initialize.
					m_GridBuilder.InitDataWithoutDelete(this);
				}

				// Any earlier builder was reset without deleting before being replaced, so the new
				// rows are not mixed with the old ones.
				m_GridBuilder = a_GridBuilder;

				// get special mission id list.
				List<long> t_List = GetSpecialMissionTIDList(m_SelectGID);

				// An empty tid list adds no rows, but AddMakeTable still runs and builds an empty
				// table.
				for(int i=0; i<t_List.Count; i++)
				{
					LanvoTra.SortingData2 t_Data = new SortingData2();
					// The row index is both the add key and KeyValue, and par1 carries the tid;
					// for a list [5001, 5002], row 0 holds 5001 and row 1 holds 5002, so a row
					// handler called with key 1 gets 5002 from GetSortData_Par1(1).
					t_Data.KeyValue = i;
					t_Data.par1 = t_List[i];

					m_GridBuilder.AddData(i, t_Data);
				}

				// make table
				m_GridBuilder.AddMakeTable(this);
			}
		}
	}

	/// <summary>
	/// UI 닫기 버튼을 눌렀을때 실행 되는 함수
	/// </summary>
	public override void OnBackButton()
	{
		// The "g29_1" window is deleted first, because the base call closes this window and must
		// come last.
		TSingleton<UIPrefabManager>.Instance.UIDelete("g29_1");

		// 이 함수를 실행하면 UI가 닫히고, 닫힘 UI Debug 메시지가 출력된다!, 맨 마지막에 호출해야 한다!!!
		base.OnBackButton();
	}

	/// <summary>
	/// initialize button event handler.
	/// </summary>
	protected void InitButtonHandler()
	{
		// g29_7_1_1_2_GainBtn.
		EventButtonAdder_ParamGameObject("g29_7_1_1_2_GainBtn", "OnClick_g29_7_1_1_2_GainBtn");
	}

	/// <summary>
	/// gain button click handler.
	/// </summary>
	private void OnClick_g29_7_1_1_2_GainBtn(GameObject a_GO)
	{
		// if player get all of reward.
		if(CSPlayer.Instance.GetPlayerNation().IsRewardActive(m_SelectGID) == true)
		{
			// get special mission gain tid.
			long t_TID = CSPlayer.Instance.GetPlayerNation().GetSpecialMissionGainTID(m_SelectGID);

			// exist gain mission tid.
			if(t_TID > CSReadOnly.DEF_INIT_VALUE)
			{
				// The request is sent only when a gain tid above DEF_INIT_VALUE exists; if the
				// reward is active but nothing is ready to gain, the click does nothing.
				TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_GAIN_SMISSION_BIN_VAR1(t_TID);
			}
		}
		// if player doesn't get reward.
		else
		{
			// not condition, start billing.
			long t_BillID = 0;
			// The bill id is chosen the same way as in the gain button label, so the label's price
			// and the purchase match: gid 700 maps to 105, and any other gid passes 0.
			if(m_SelectGID == 700)
			{
				t_BillID = 105;
			}

			TSingleton<SGBillingManager>.Instance.PurchaseStart(t_BillID);
		}
	}

	#region Special Control Delegate Function.

	/// <summary>
	/// The header handlers below take the group id from a_KeyValue, and each one returns an empty
	/// result when it is 0 or less.
	/// </summary>
	private string Onxxx_g29_7_1_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string t_Str = string.Empty;

		// For zero or negative keys the empty image name is returned without reading the table.
		if(a_KeyValue > 0)
		{
			t_Str = CSVDataParser.Instance.GetCSVData("SpecialMission", "S_MISSION_BANNER_BG", a_KeyValue);
		}

		return t_Str;
	}

	/// <summary>
	/// Reads the group's intro text from the SpecialMission table as a string name.
	/// </summary>
	private string Onxxx_g29_7_1_1_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string t_Str = string.Empty;

		if(a_KeyValue > 0)
		{
			t_Str = CSVDataParser.Instance.GetKoreanName("SpecialMission", "S_MISSION_INTRO", a_KeyValue);
		}

		return t_Str;
	}

	/// <summary>
	/// Drives only the button state and returns no name: a gain tid ready makes it active;
	/// otherwise an active reward makes it inactive with alpha 0, and no active reward leaves it
	/// active so it can start a purchase.
	/// </summary>
	private string Onxxx_g29_7_1_1_2_GainBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;

		if(a_KeyValue > 0)
		{
			// is exist gain id.
			if(CSPlayer.Instance.GetPlayerNation().IsRewardExistGainTID(a_KeyValue) == true)
			{
				// set button active.
				TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 1f, true);
			}
			else
			{
				// check reward active.
				if(CSPlayer.Instance.GetPlayerNation().IsRewardActive(a_KeyValue) == true)
				{
					// set button inactive.
					TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 0f, false);
				}
				else
				{
					// set button active.
					TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 1f, true);
				}
			}
		}

		return string.Empty;
	}

	/// <summary>
	/// The label follows the same three cases as the button state: ready to gain shows the receive
	/// text; no active reward shows the billing name with its price; active with nothing to gain
	/// shows an empty label.
	/// </summary>
	private string Onxxx_g29_7_1_1_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string t_Str = string.Empty;

		if(a_KeyValue > 0)
		{
			// is exist gain id.
			if(CSPlayer.Instance.GetPlayerNation().IsRewardExistGainTID(a_KeyValue) == true)
			{
				//  보상받기
				t_Str = CSUtils.GetLocalString("CSG29_4__1");
			}
			else if(CSPlayer.Instance.GetPlayerNation().IsRewardActive(a_KeyValue) == false)
			{
				// get bill id
				long t_BillID = 0;
				// The reward checks above use a_KeyValue, but the bill id comes from m_SelectGID;
				// for any gid other than 700 the label stays empty.
				if(m_SelectGID == 700)
				{
					t_BillID = 105;

					// get billing string
					string t_Name = CSVDataParser.Instance.GetKoreanName("Billing", "BILL_CASH_NATION", t_BillID);

					// get billing price
					long t_Price = CSPlayer.Instance.GetPriceOnBilling(t_BillID);

					// add string with price
					if(t_Price > 0)
					{
						// A price of 0 or less leaves the label empty; otherwise a price of 1000
						// gives the billing name, a space, then the currency text for 1000.
						t_Str = t_Name + " " + CSUtils.Instance.GetString_Currency(t_Price);
					}
				}
			}
		}

		return t_Str;
	}

	/// <summary>
	/// Shows the auto-delivery note only when the group's S_MISSION_AUTOGAIN column equals 1.
	/// </summary>
	private string Onxxx_g29_7_1_1_3_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string t_Str = string.Empty;

		if(a_KeyValue > 0)
		{
			long t_Result = CSVDataParser.Instance.GetCSVIntData("SpecialMission", "S_MISSION_AUTOGAIN", a_KeyValue);
			// Any other value, including 0, leaves the description empty.
			if(t_Result == 1)
			{
				//   - 캐쉬가 충전되면 수령액은 자동 우편으로 발송됩니다.
				t_Str = CSUtils.GetLocalString("CSG29_7__2");
			}
		}

		return t_Str;
	}

	/// <summary>
	/// Builds a "start ~ end" period string only when the group's S_MISSION_ACTIVETYPE equals 1;
	/// otherwise the empty builder returns an empty string.
	/// </summary>
	private string Onxxx_g29_7_1_1_4_Date(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		StringBuilder t_SB = new StringBuilder();

		if(a_KeyValue > 0)
		{
			long t_Result = CSVDataParser.Instance.GetCSVIntData("SpecialMission", "S_MISSION_ACTIVETYPE", a_KeyValue);
			if(t_Result == 1)
			{
				// Both times come from global variables rather than the mission table, so every
				// group with active type 1 shows the same period.
				long t_StartTime	= GlobalInfo.Instance.GetVarValue(12209);
				long t_EndTime		= GlobalInfo.Instance.GetVarValue(12211);

				t_SB.Append(TSingleton<CSTimeManager>.Instance.GetTimeSTR_MM_dd_HH_mm(t_StartTime));
				t_SB.Append(" ~ ");
				t_SB.Append(TSingleton<CSTimeManager>.Instance.GetTimeSTR_MM_dd_HH_mm(t_EndTime));
			}
		}

		return t_SB.ToString();
	}

	/// <summary>
	/// Shows the completion mask at full alpha when the player has finished gaining this row's
	/// reward in the selected group, and hides it with alpha 0 otherwise.
	/// </summary>
	private string Onxxx_g29_7_2_1_1_1_1_2_Mask(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;

		if(m_GridBuilder != null)
		{
			// a_KeyValue is the row index set in UpdateGridControls, and par1 holds that row's
			// mission tid.
			long t_Tid = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			// When no valid tid is found, the mask's alpha is left as it was.
			if(t_Tid > CSReadOnly.DEF_INIT_VALUE)
			{
				// is reward getting complete.
				if(CSPlayer.Instance.GetPlayerNation().IsRewardGainComplete(m_SelectGID, t_Tid) == true)
				{
					TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 1f);
				}
				else
				{
					TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0f);
				}
			}
		}
		
		return string.Empty;
	}

	/// <summary>
	/// Returns a fixed local string whatever the row, so visibility is controlled only by the
	/// mask's alpha.
	/// </summary>
	private string Onxxx_g29_7_2_1_1_1_1_2_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		//   "수령 완료"
		return CSUtils.GetLocalString("CSG29_7__3");
	}

	/// <summary>
	/// Reads the row's mission text from the SpecialMissionReturn table by the row's tid.
	/// </summary>
	private string Onxxx_g29_7_2_1_1_1_1_3_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string t_Str = string.Empty;

		if(m_GridBuilder != null)
		{
			long t_Tid = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(t_Tid > CSReadOnly.DEF_INIT_VALUE)
			{
				t_Str = CSVDataParser.Instance.GetKoreanName("SpecialMissionReturn", "SR_MISSION_STR", t_Tid);
			}

		}

		return t_Str;
	}

	/// <summary>
	/// Each column wrapper passes its column number, 1 to 4, which is cast to COLUMN_NUMBER in the
	/// shared handler.
	/// </summary>
	private string Onxxx_g29_7_2_1_1_1_1_4_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_7_2_1_1_1_1_4_Group_BG(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_7_2_1_1_1_1_4_2_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_7_2_1_1_1_1_4_Group_BG(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_7_2_1_1_1_1_4_3_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_7_2_1_1_1_1_4_Group_BG(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_7_2_1_1_1_1_4_4_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_7_2_1_1_1_1_4_Group_BG(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Picks a frame name by reward type: commander and item rewards both use DEF_NAME_UI_1079,
	/// resources use DEF_NAME_UI_1369, and any other type returns empty.
	/// </summary>
	private string Onxxx_g29_7_2_1_1_1_1_4_Group_BG(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		string t_Str = string.Empty;

		if(m_GridBuilder != null)
		{
			long t_Tid = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(t_Tid > CSReadOnly.DEF_INIT_VALUE)
			{
				CSEnum.SPECIAL_MISSION.REWARD_TYPE t_RewardType = CSPlayer.Instance.GetPlayerNation().GetRewardType(t_Tid, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index);
				switch(t_RewardType)
				{
				case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
					t_Str = CSReadOnly.DEF_NAME_UI_1079;       // 사령관 보상 이미지
					break;
				case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
					t_Str = CSReadOnly.DEF_NAME_UI_1079;       // 아이템 보상 이미지
					break;
				case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
					t_Str = CSReadOnly.DEF_NAME_UI_1369;       // 재화 보상 이미지
					break;
				case CSEnum.SPECIAL_MISSION.REWARD_TYPE.MAX:
				default:
					break;
				}
			}
		}
				
		return t_Str;
	}

	/// <summary>
	/// The rarity wrappers pass the column number the same way as the other column wrappers.
	/// </summary>
	private string Onxxx_g29_7_2_1_1_1_1_4_1_1_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_7_2_1_1_1_1_4_Group_RarityBG(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_7_2_1_1_1_1_4_2_1_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_7_2_1_1_1_1_4_Group_RarityBG(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_7_2_1_1_1_1_4_3_1_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_7_2_1_1_1_1_4_Group_RarityBG(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_7_2_1_1_1_1_4_4_1_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_7_2_1_1_1_1_4_Group_RarityBG(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Only item rewards get a grade background, taken from the item's grade by reward tid;
	/// commander, resource and other types return an empty image name.
	/// </summary>
	private string Onxxx_g29_7_2_1_1_1_1_4_Group_RarityBG(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string t_Str = string.Empty;

		if(m_GridBuilder != null)
		{
			long t_Tid = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(t_Tid > CSReadOnly.DEF_INIT_VALUE)
			{
				CSEnum.SPECIAL_MISSION.REWARD_TYPE t_RewardType = CSPlayer.Instance.GetPlayerNation().GetRewardType(t_Tid, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index);
				switch(t_RewardType)
				{
				case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
					break;
				case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
					{
						// The reward tid is read only inside the item case, since the other types
						// do not need it here.
						long t_RewardTID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(t_Tid, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index);

						t_Str = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(t_RewardTID);
					}					
					break;
				case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
					break;
				case CSEnum.SPECIAL_MISSION.REWARD_TYPE.MAX:
				default:
					break;
				}
			}
		}

		return t_Str;
	}

	private string Onxxx_g29_7_2_1_1_1_1_4_1_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_7_2_1_1_1_1_4_Group_Icon(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_7_2_1_1_1_1_4_2_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_7_2_1_1_1_1_4_Group_Icon(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_7_2_1_1_1_1_4_3_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_7_2_1_1_1_1_4_Group_Icon(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_7_2_1_1_1_1_4_4_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_7_2_1_1_1_1_4_Group_Icon(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}
	
	/// <summary>
	/// Returns the reward icon for one column and, for each known reward type, also attaches the
	/// press and release events that drive the detail window for that column.
	/// </summary>
	private string Onxxx_g29_7_2_1_1_1_1_4_Group_Icon(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string t_Str = string.Empty;

		if(m_GridBuilder != null)
		{
			long t_Tid = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(t_Tid > CSReadOnly.DEF_INIT_VALUE)
			{
				long t_RewardTID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(t_Tid, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index);
				// A reward tid at or below DEF_INIT_VALUE leaves the cell with no icon and no
				// events.
				if(t_RewardTID > CSReadOnly.DEF_INIT_VALUE)
				{
					CSEnum.SPECIAL_MISSION.REWARD_TYPE t_RewardType = CSPlayer.Instance.GetPlayerNation().GetRewardType(t_Tid, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index);
					switch(t_RewardType)
					{
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
						// The events name OnPressSelectUI and OnReleaseSelectUI as strings and
						// carry a_Index, so the press handler later receives the column number to
						// pick the table column.
						TSingleton<CSTooltipManager>.Instance.OnAddEvent((long)a_Index, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
						TSingleton<CSTooltipManager>.Instance.OnAddEvent((long)a_Index, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
						t_Str = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", t_RewardTID);
						break;
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
						TSingleton<CSTooltipManager>.Instance.OnAddEvent((long)a_Index, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
						TSingleton<CSTooltipManager>.Instance.OnAddEvent((long)a_Index, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
						t_Str = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", t_RewardTID);
						break;
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
						TSingleton<CSTooltipManager>.Instance.OnAddEvent((long)a_Index, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
						TSingleton<CSTooltipManager>.Instance.OnAddEvent((long)a_Index, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
						// For resources the reward tid is used directly as a MoneyType value to
						// choose the money icon.
						t_Str = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((LanvoTra.MoneyType)t_RewardTID);
						break;
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.MAX:
					default:
						break;
					}
				}
			}
		}

		return t_Str;
	}

	private string Onxxx_g29_7_2_1_1_1_1_4_1_3_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_7_2_1_1_1_1_4_Group_Amount(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_7_2_1_1_1_1_4_2_3_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_7_2_1_1_1_1_4_Group_Amount(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_7_2_1_1_1_1_4_3_3_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_7_2_1_1_1_1_4_Group_Amount(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g29_7_2_1_1_1_1_4_4_3_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_7_2_1_1_1_1_4_Group_Amount(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}
	
	/// <summary>
	/// Shows the reward amount as text for commander, item and resource types alike; other types
	/// stay empty.
	/// </summary>
	private string Onxxx_g29_7_2_1_1_1_1_4_Group_Amount(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string t_Str = string.Empty;

		if(m_GridBuilder != null)
		{
			long t_Tid = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(t_Tid > CSReadOnly.DEF_INIT_VALUE)
			{
				long t_RewardAmount = CSPlayer.Instance.GetPlayerNation().GetRewardAmount(t_Tid, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index);
				// Amounts of 1 or less are not shown, so a single reward shows no number.
				if(t_RewardAmount > 1)
				{
					// N0 formats with group separators and no decimals in the current culture,
					// e.g. 12500 becomes "12,500".
					string t_RewardAmountStr = string.Format("{0:N0}", t_RewardAmount);

					CSEnum.SPECIAL_MISSION.REWARD_TYPE t_RewardType = CSPlayer.Instance.GetPlayerNation().GetRewardType(t_Tid, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index);
					switch(t_RewardType)
					{
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
						t_Str = t_RewardAmountStr;
						break;
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
						t_Str = t_RewardAmountStr;
						break;
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
						t_Str = t_RewardAmountStr;
						break;
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.MAX:
					default:
						break;
					}
				}
			}
		}
		
		return t_Str;
	}
	#endregion // Special Control Delegate Function.

	// get special missiond id list.
	private List<long> GetSpecialMissionTIDList(long a_GID)
	{
		// Returns the mission tid list for the gid; UpdateGridControls reads its Count at once, so
		// it must not be null.
		return TSingleton<CSDicDataManager>.Instance.GetSpecialMission(a_GID);
	}

	// select ui open.
	public void OnPressSelectUI(GameObject a_GO, long a_Index)
	{
		// get uicontents.
		UIContents t_Contents = a_GO.GetComponent<UIContents>();

		// get key value.
		long t_KeyValue = t_Contents.GetKeyValue();

		// is valid key value.
		if(t_KeyValue > CSReadOnly.DEF_BASE_VALUE)
		{
			// get tid from grid data.
			long t_Tid = m_GridBuilder.GetSortData_Par1((int)t_KeyValue);
			// The row index comes from the pressed object's UIContents key and must be above
			// DEF_BASE_VALUE; the tid is then read from the grid data as in the cell handlers.
			if(t_Tid > CSReadOnly.DEF_INIT_VALUE)
			{
				// get reward tid from the special mission return table.
				string t_ColText = "SR_MISSION_ITEM_" + a_Index;
				// The column name is built from the column number, so index 3 reads
				// SR_MISSION_ITEM_3 for this tid, and that value becomes the key passed to the
				// detail window.
				long t_TableKeyValue = CSVDataParser.Instance.GetCSVIntData("SpecialMissionReturn", t_ColText, t_Tid);

				if(t_TableKeyValue > CSReadOnly.DEF_INIT_VALUE)
				{
					// get reward type.
					CSEnum.SPECIAL_MISSION.REWARD_TYPE t_RewardType = CSPlayer.Instance.GetPlayerNation().GetRewardType(t_Tid, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index);

					// open ui based of reward type.
					switch(t_RewardType)
					{
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
						{
							// Commander ID
							TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0, t_TableKeyValue, false);
						}
						break;
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
						{
							// Item ID
							TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, t_TableKeyValue, false);
						}
						break;
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
						{
							//  광물, 식량, 전력
							// mineral
							// food
							// power
							{
								// Resources open "s4_1" and set its text from the resource
								// description for the MoneyType value; a null result skips the
								// text.
								CSS4_1 t_UI = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true);
								if(t_UI != null)
								{
									t_UI.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc((MoneyType)t_TableKeyValue));
								}
							}
						}
						break;
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.MAX:
					default:
						break;
					}
				}
			}
		}
	}

	// select ui delete.
	private void OnReleaseSelectUI(GameObject a_GO, long a_Index)
	{
		// Each of the four windows is closed if it is open, whichever one the press opened, so the
		// column index is not needed here.
		if(TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_4") == true)
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_4");
		}

		if(TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_5") == true)
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_5");
		}

		if(TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6") == true)
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
		}

		if(TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_1") == true)
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_1");
		}
	}
}

/*
 * Drives a special-mission panel. OnMsg2 records the selected mission group ID. The top controls
 * (banner, title, gain button, description, date) are filled by named handlers from their key
 * value. UpdateGridControls rebuilds the reward grid with one row per mission TID from dictionary
 * data. Each grid handler receives a row index as a_KeyValue, turns it back into the row's TID
 * through the stored grid builder, and reads the reward type, TID or amount for column 1 or column
 * 2. The gain button sends a gain request or starts a purchase; pressing a reward icon opens a
 * detail popup chosen by reward type, and releasing closes it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Handlers share two fields. m_SelectGID stays at CSReadOnly.DEF_INIT_VALUE until OnMsg2 stores a
/// key. m_GridBuilder stays null until the reward grid is first built, and every grid cell handler
/// checks it and returns an empty string before then.
/// </summary>
public class CSG29_4 : UIManager2
{

	//그리드빌더
	NGUIGridBuilder m_GridBuilder;

	//특정스페셜미션GID
	long m_SelectGID = CSReadOnly.DEF_INIT_VALUE;

	/// <summary>
	/// Empty constructor; setup happens in InitUIManager.
	/// </summary>
	public CSG29_4()
	{
	}

	//==========================================================================
	//유니티 함수
	//==========================================================================

	protected override void OnDestroy()
	{
		Release();
	}


	//==========================================================================
	//초기화 함수
	//==========================================================================
	protected override void InitUIManager()
	{
		// special.

		SpecialControlHandler.Add("g29_4_1_1_0_BG", Onxxx_g29_4_1_1_0_BG);
		// Each entry maps a prefab control name to the handler that produces its sprite name, text
		// or state, so the strings must match the GameObject names exactly; the g29_4_2 entries
		// are reward grid cells whose key is a row index.
		SpecialControlHandler.Add("g29_4_1_1_1_Title", Onxxx_g29_4_1_1_1_Title);
		SpecialControlHandler.Add("g29_4_1_1_2_GainBtn", Onxxx_g29_4_1_1_2_GainBtn);
		SpecialControlHandler.Add("g29_4_1_1_2_1_Name", Onxxx_g29_4_1_1_2_1_Name);
		SpecialControlHandler.Add("g29_4_1_1_3_Desc", Onxxx_g29_4_1_1_3_Desc);
		SpecialControlHandler.Add("g29_4_1_1_4_Date", Onxxx_g29_4_1_1_4_Date);
		// Grid cell handlers follow; column 1 reward cells carry _2_ in their names and column 2
		// cells carry _3_.
		SpecialControlHandler.Add("g29_4_2_1_1_1_1_0_1_1_Name", Onxxx_g29_4_2_1_1_1_1_0_1_1_Name);
		SpecialControlHandler.Add("g29_4_2_1_1_1_1_0_2_0_RarityBG", Onxxx_g29_4_2_1_1_1_1_0_2_0_RarityBG);
		SpecialControlHandler.Add("g29_4_2_1_1_1_1_0_2_1_Icon", Onxxx_g29_4_2_1_1_1_1_0_2_1_Icon);
		SpecialControlHandler.Add("g29_4_2_1_1_1_1_0_2_2_Amount", Onxxx_g29_4_2_1_1_1_1_0_2_2_Amount);
		SpecialControlHandler.Add("g29_4_2_1_1_1_1_0_3_0_RarityBG", Onxxx_g29_4_2_1_1_1_1_0_3_0_RarityBG);
		SpecialControlHandler.Add("g29_4_2_1_1_1_1_0_3_1_Icon", Onxxx_g29_4_2_1_1_1_1_0_3_1_Icon);
		SpecialControlHandler.Add("g29_4_2_1_1_1_1_0_3_2_Amount", Onxxx_g29_4_2_1_1_1_1_0_3_2_Amount);
		SpecialControlHandler.Add("g29_4_2_1_1_1_1_0_4_Mask", Onxxx_g29_4_2_1_1_1_1_0_4_Mask);
		SpecialControlHandler.Add("g29_4_2_1_1_1_1_0_4_2_Label", Onxxx_g29_4_2_1_1_1_1_0_4_2_Label);

		// The click binding passes the target method's name as a string, so renaming
		// OnClick_g29_4_1_1_2_GainBtn means changing that string too.
		InitButtonHandler();
	}

	//메시지
	public override void OnMsg2(
		string a_Name,
		UIMessage a_MessageID,
		long a_KeyName,
		long a_KeyValue,
		string a_Par)
	{
		// The key value is kept as the selected mission group ID before the base call, so anything
		// the base processing leads to already reads the new GID.
		m_SelectGID = a_KeyValue;
		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}

	//그리드갱신
	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

		// Only the reward grid is rebuilt here; other grids get only the base call, and a null
		// builder is ignored.
		if (a_GO.name == "g29_4_2_1_1_1_Grid" && a_GridBuilder != null)
		{
			// A builder from an earlier build is reinitialised with InitDataWithoutDelete before
			// the reference moves to the new one; on the first build there is nothing to reset.
			if (m_GridBuilder != null)
				m_GridBuilder.InitDataWithoutDelete(this);
			m_GridBuilder = a_GridBuilder;

			// If the TID list is null, no rows are added and AddMakeTable is not called; an empty
			// list still reaches AddMakeTable with no rows.
			List<long> l_tidList = GetSpecialMissionTIDList(m_SelectGID);
			if (l_tidList != null)
			{

				for (int i = 0; i < l_tidList.Count; i++)
				{

					// Each row stores its index as KeyValue and the mission TID in par1, and the
					// cell handlers later call GetSortData_Par1 with the index to get the TID
					// back. For a list [7001, 7002], row 0 holds 7001 and row 1 holds 7002.
					LanvoTra.SortingData2 l_sortData = new LanvoTra.SortingData2();
					l_sortData.KeyValue = i;
					l_sortData.par1 = l_tidList[i];

					m_GridBuilder.AddData(i, l_sortData);
				}

				m_GridBuilder.AddMakeTable(this, false);
			}
		}
	}


	//==========================================================================
	//델리게이트 함수
	//==========================================================================
	public override void OnBackButton()
	{
		// The g29_1 UI is deleted before the base back handling runs.
		TSingleton<UIPrefabManager>.Instance.UIDelete("g29_1");
		base.OnBackButton();
	}

	//==========================================================================
	// 일반 메소드
	//==========================================================================

	protected void InitButtonHandler()
	{
		EventButtonAdder_ParamGameObject("g29_4_1_1_2_GainBtn", "OnClick_g29_4_1_1_2_GainBtn");
	}

	/// <summary>
	/// If the group's reward is active, the gain TID is looked up, and a gain request is sent only
	/// when that TID is above CSReadOnly.DEF_INIT_VALUE. Otherwise the click starts a purchase.
	/// </summary>
	private void OnClick_g29_4_1_1_2_GainBtn(GameObject a_GO)
	{
		if (CSPlayer.Instance.GetPlayerNation().IsRewardActive(m_SelectGID))
		{
			long l_gainTID = CSPlayer.Instance.GetPlayerNation().GetSpecialMissionGainTID(m_SelectGID);
			if (l_gainTID > CSReadOnly.DEF_INIT_VALUE)
			{
				//획득
				TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_GAIN_SMISSION_BIN_VAR1(l_gainTID);
			}
		}
		else
		{
			//결제
			long l_cashTID = 0;
			// Only GID 300 maps to cash TID 104; any other GID leaves l_cashTID at 0.
			if (m_SelectGID == 300L)
				l_cashTID = 104L;


			TSingleton<SGBillingManager>.Instance.PurchaseStart(l_cashTID);
		}
	}

	/// <summary>
	/// Banner sprite name comes from the S_MISSION_BANNER_BG column of SpecialMission for the key;
	/// a key of 0 or less gives an empty name.
	/// </summary>
	string Onxxx_g29_4_1_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string l_path = string.Empty;

		if (a_KeyValue > 0L)
		{
			l_path = CSVDataParser.Instance.GetCSVData("SpecialMission", "S_MISSION_BANNER_BG", a_KeyValue);
			
		}

		return l_path;
	}

	/// <summary>
	/// Title text is the localized S_MISSION_INTRO entry for the key; keys of 0 or less give an
	/// empty string.
	/// </summary>
	string Onxxx_g29_4_1_1_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string l_string = string.Empty;
	
		if (a_KeyValue > 0L)
		{
			l_string = CSVDataParser.Instance.GetKoreanName("SpecialMission", "S_MISSION_INTRO", a_KeyValue);
		}
		return l_string;
	}

	/// <summary>
	/// Sets the gain button state and returns no text. With a gain TID present, the button is set
	/// to 1f and enabled. With no gain TID but an active reward, it is set to 0f and disabled. With
	/// neither, it stays at 1f and enabled, so a click starts a purchase. A key of 0 or less leaves
	/// the state untouched.
	/// </summary>
	string Onxxx_g29_4_1_1_2_GainBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;

		if (a_KeyValue > 0L)
		{
			if (CSPlayer.Instance.GetPlayerNation().IsRewardExistGainTID(a_KeyValue))
			{
				TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 1f, true);
			}
			else
			{
				if (CSPlayer.Instance.GetPlayerNation().IsRewardActive(a_KeyValue))
				{
					TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 0.0f, false);
				}
				else
				{
					TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 1f, true);
				}
			}
		}
		
		return string.Empty;
	}

	/// <summary>
	/// Builds the button caption. It is a fixed localized string when a gain TID exists, empty when
	/// the reward is active without one, and otherwise the cash item's name, a space and its
	/// formatted price.
	/// </summary>
	string Onxxx_g29_4_1_1_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string l_string = string.Empty;

		
		if (a_KeyValue > 0L)
		{
			if (CSPlayer.Instance.GetPlayerNation().IsRewardExistGainTID(a_KeyValue))
			{
				l_string = CSUtils.GetLocalString("CSG29_4__1");
			}
			else
			{
				if (CSPlayer.Instance.GetPlayerNation().IsRewardActive(a_KeyValue))
				{

				}
				else
				{
					//결제 프리미엄
					long l_cashTID = 0;
					// This uses the same GID-to-cash mapping as the click handler. When that
					// mapping gives 0, or the billing price is 0 or less, the caption stays empty.
					if (m_SelectGID == 300L)
						l_cashTID = 104L;

					if (l_cashTID > 0L)
					{
						string l_cashName = CSVDataParser.Instance.GetKoreanName("Billing", "BILL_CASH_NATION", l_cashTID);

						long l_price = CSPlayer.Instance.GetPriceOnBilling(l_cashTID);
						if (l_price > 0L)
						{
							l_string = l_cashName + " " + CSUtils.Instance.GetString_Currency(l_price);
						}
					}
				}
			}
		}
			
		return l_string;
	}

	/// <summary>
	/// A localized note is shown only when S_MISSION_AUTOGAIN for the key is 1; any other value, or
	/// a key of 0 or less, leaves the text empty.
	/// </summary>
	string Onxxx_g29_4_1_1_3_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string l_desc = string.Empty;


		if (a_KeyValue > 0L)
		{
			long l_actType = CSVDataParser.Instance.GetCSVIntData("SpecialMission", "S_MISSION_AUTOGAIN", a_KeyValue);
			if (l_actType == 1L)
			{
				l_desc = CSUtils.GetLocalString("CSG29_4__3");
			}
		}

		return l_desc;
	}

	/// <summary>
	/// When S_MISSION_ACTIVETYPE is 1, the text is the start and end times from two global
	/// variables, each passed through GetTimeSTR_MM_dd_HH_mm and joined by " ~ ". Otherwise the
	/// empty builder yields an empty string.
	/// </summary>
	string Onxxx_g29_4_1_1_4_Date(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		var l_date = new System.Text.StringBuilder();

		if (a_KeyValue > 0L)
		{
			long l_acttype = CSVDataParser.Instance.GetCSVIntData("SpecialMission", "S_MISSION_ACTIVETYPE", a_KeyValue);
			if (l_acttype == 1L)
			{
			
				long l_startTime = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12209L);
				long l_endTime = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12211L);

				l_date.Append(TSingleton<CSTimeManager>.Instance.GetTimeSTR_MM_dd_HH_mm(l_startTime));
				l_date.Append(" ~ ");
				l_date.Append(TSingleton<CSTimeManager>.Instance.GetTimeSTR_MM_dd_HH_mm(l_endTime));
			}
		}
		return l_date.ToString();
	}

	/// <summary>
	/// Clears the control's sprite first, then returns the UI_1746 sprite name only when the key
	/// has neither a gain TID nor an active reward, which is the purchase case.
	/// </summary>
	string Onxxx_g29_4_1_1_5_Price(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string l_string = string.Empty;

		TSingleton<CSUtilManager>.Instance.SetUISprite(a_GO, null);

		if (a_KeyValue > 0L)
		{
			if (CSPlayer.Instance.GetPlayerNation().IsRewardExistGainTID(a_KeyValue))
			{
				
			}
			else
			{
				if (CSPlayer.Instance.GetPlayerNation().IsRewardActive(a_KeyValue))
				{
				}
				else
				{
					l_string = "UI_1746";
				}
			}
		}
		return l_string;
	}


	/// <summary>
	/// Row background is DEF_NAME_UI_1553 when the row's TID has a gain TID and DEF_NAME_UI_1554
	/// otherwise; a row TID not above DEF_INIT_VALUE gives an empty name.
	/// </summary>
	string Onxxx_g29_4_2_1_1_1_1_0_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string l_string = string.Empty;

		if(m_GridBuilder != null)
		{
			// a_KeyValue is the row index stored as KeyValue in UpdateGridControls, so the int
			// cast matches the index given to AddData.
			long l_spMissionReturnTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(l_spMissionReturnTID > CSReadOnly.DEF_INIT_VALUE)
			{
				if(CSPlayer.Instance.GetPlayerNation().IsRewardExistGainTID(l_spMissionReturnTID))
				{
					l_string = CSReadOnly.DEF_NAME_UI_1553;
				}
				else
				{
					l_string = CSReadOnly.DEF_NAME_UI_1554;
				}
			}
		}

		return l_string;
	}

	/// <summary>
	/// Row title comes from SR_MISSION_STR in SpecialMissionReturn; a value that IsEmptyData
	/// rejects leaves the label empty rather than showing it.
	/// </summary>
	string Onxxx_g29_4_2_1_1_1_1_0_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string l_string = string.Empty;

		if (m_GridBuilder != null)
		{
			long l_spMissionReturnTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			
			if (l_spMissionReturnTID > CSReadOnly.DEF_INIT_VALUE)
			{
				string l_name = CSVDataParser.Instance.GetKoreanName("SpecialMissionReturn", "SR_MISSION_STR", l_spMissionReturnTID);

				if (!CSVDataParser.Instance.IsEmptyData(l_name))
					l_string = l_name;
			}
		}

		return l_string;
	}

	/// <summary>
	/// Rarity frame for the column 1 reward: commanders and resources share DEF_NAME_UI_1079, items
	/// use the grade background of the reward item's TID, and any other type gives an empty name.
	/// </summary>
	string Onxxx_g29_4_2_1_1_1_1_0_2_0_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string l_string = string.Empty;

		if (m_GridBuilder != null)
		{
			long l_spMissionReturnTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

			if (l_spMissionReturnTID > CSReadOnly.DEF_INIT_VALUE)
			{
				switch(CSPlayer.Instance.GetPlayerNation().GetRewardType(l_spMissionReturnTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1))
				{
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
						l_string = CSReadOnly.DEF_NAME_UI_1079;
						break;
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
						long l_Item1_TID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(l_spMissionReturnTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1);
						l_string = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(l_Item1_TID);
						break;
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
						l_string = CSReadOnly.DEF_NAME_UI_1079;
						break;
					default:
						break;
				}
			}
		}

		return l_string;
	}

	/// <summary>
	/// Column 1 icon. Once the reward TID is above DEF_INIT_VALUE, press and release tooltip events
	/// are bound to this icon with that TID, naming OnPressSelectUI and OnReleaseSelectUI. The
	/// sprite name then comes from the commander portrait column, the item icon column, or the
	/// money icon for the TID cast to MoneyType.
	/// </summary>
	string Onxxx_g29_4_2_1_1_1_1_0_2_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string l_string = string.Empty;

		if (m_GridBuilder != null)
		{
			long l_spMissionReturnTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			
			if (l_spMissionReturnTID > CSReadOnly.DEF_INIT_VALUE)
			{
				long l_getTID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(l_spMissionReturnTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1);
				if (l_getTID > CSReadOnly.DEF_INIT_VALUE)
				{
					switch(CSPlayer.Instance.GetPlayerNation().GetRewardType(l_spMissionReturnTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1))
					{
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
							TSingleton<CSTooltipManager>.Instance.OnAddEvent(l_getTID, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
							TSingleton<CSTooltipManager>.Instance.OnAddEvent(l_getTID, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
							l_string = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", l_getTID);
							break;
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
							TSingleton<CSTooltipManager>.Instance.OnAddEvent(l_getTID, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
							TSingleton<CSTooltipManager>.Instance.OnAddEvent(l_getTID, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
							l_string = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", l_getTID);
							break;
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
							TSingleton<CSTooltipManager>.Instance.OnAddEvent(l_getTID, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
							TSingleton<CSTooltipManager>.Instance.OnAddEvent(l_getTID, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
							l_string = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((LanvoTra.MoneyType)l_getTID);
							break;
						default:
							break;
					}
				}
			}
		}

		return l_string;
	}

	/// <summary>
	/// Column 1 amount, shown only for amounts above 1, so a single reward carries no number. N0
	/// adds group separators and drops decimals; for example, 12500 becomes 12,500 under an en-US
	/// culture. All three reward types use the same text, and an unknown type leaves it empty.
	/// </summary>
	string Onxxx_g29_4_2_1_1_1_1_0_2_2_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string l_string = string.Empty;

		if (m_GridBuilder != null)
		{
			long l_spMissionReturnTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

			if (l_spMissionReturnTID > CSReadOnly.DEF_INIT_VALUE)
			{
				long l_getAmount = CSPlayer.Instance.GetPlayerNation().GetRewardAmount(l_spMissionReturnTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1);
				
				if (l_getAmount > 1L)
				{
					string l_strAmount = string.Format("{0:N0}", l_getAmount);

					switch(CSPlayer.Instance.GetPlayerNation().GetRewardType(l_spMissionReturnTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1))
					{
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
							l_string = l_strAmount;
							break;
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
							l_string = l_strAmount;
							break;
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
							l_string = l_strAmount;
							break;
						default:
							break;
					}
				}
			}
		}

		return l_string;
	}

	/// <summary>
	/// Same rules as the column 1 frame, read from column 2.
	/// </summary>
	string Onxxx_g29_4_2_1_1_1_1_0_3_0_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string l_string = string.Empty;

		if (m_GridBuilder != null)
		{
			long l_spMissionReturnTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

			if (l_spMissionReturnTID > CSReadOnly.DEF_INIT_VALUE)
			{
				switch(CSPlayer.Instance.GetPlayerNation().GetRewardType(l_spMissionReturnTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_2))
				{
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
						l_string = CSReadOnly.DEF_NAME_UI_1079;
						break;
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
						long l_Item2_TID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(l_spMissionReturnTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_2);
						l_string = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(l_Item2_TID);
						break;
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
						l_string = CSReadOnly.DEF_NAME_UI_1079;
						break;
					default:
						break;
				}
			}
		}

		return l_string;
	}

	/// <summary>
	/// Column 2 counterpart of the column 1 icon handler, with the same tooltip bindings;
	/// OnPressSelectUI tells the two columns apart by this control's name.
	/// </summary>
	string Onxxx_g29_4_2_1_1_1_1_0_3_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string l_string = string.Empty;

		if (m_GridBuilder != null)
		{
			long l_spMissionReturnTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

			if (l_spMissionReturnTID > CSReadOnly.DEF_INIT_VALUE)
			{
				long l_getTID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(l_spMissionReturnTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_2);
				if (l_getTID > CSReadOnly.DEF_INIT_VALUE)
				{
					switch(CSPlayer.Instance.GetPlayerNation().GetRewardType(l_spMissionReturnTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_2))
					{
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
						TSingleton<CSTooltipManager>.Instance.OnAddEvent(l_getTID, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
							TSingleton<CSTooltipManager>.Instance.OnAddEvent(l_getTID, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
							l_string = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", l_getTID);
							break;
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
						TSingleton<CSTooltipManager>.Instance.OnAddEvent(l_getTID, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
							TSingleton<CSTooltipManager>.Instance.OnAddEvent(l_getTID, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
							l_string = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", l_getTID);
							break;
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
							TSingleton<CSTooltipManager>.Instance.OnAddEvent(l_getTID, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
							TSingleton<CSTooltipManager>.Instance.OnAddEvent(l_getTID, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
							l_string = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((LanvoTra.MoneyType)l_getTID);
							break;
						default:
							break;
					}
				}
			}
		}

		return l_string;
	}

	/// <summary>
	/// Column 2 amount, under the same rule that only amounts above 1 are shown.
	/// </summary>
	string Onxxx_g29_4_2_1_1_1_1_0_3_2_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string l_string = string.Empty;

		if (m_GridBuilder != null)
		{
			long l_spMissionReturnTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

			if (l_spMissionReturnTID > CSReadOnly.DEF_INIT_VALUE)
			{
				long l_getAmount = CSPlayer.Instance.GetPlayerNation().GetRewardAmount(l_spMissionReturnTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_2);
				
				if (l_getAmount > 1L)
				{
					string l_strAmount = string.Format("{0:N0}", l_getAmount);

					switch(CSPlayer.Instance.GetPlayerNation().GetRewardType(l_spMissionReturnTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_2))
					{
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
							l_string = l_strAmount;
							break;
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
							l_string = l_strAmount;
							break;
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
							l_string = l_strAmount;
							break;
						default:
							break;
					}
				}
			}
		}

		return l_string;
	}

	/// <summary>
	/// Overlay for finished rows: alpha is 1 when IsRewardGainComplete holds for the selected group
	/// and the row's TID, and 0 otherwise. It returns no content, so its only effect is the alpha
	/// set here.
	/// </summary>
	string Onxxx_g29_4_2_1_1_1_1_0_4_Mask(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		string l_string = string.Empty;

		if (m_GridBuilder != null)
		{
			long l_spMissionReturnTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if (l_spMissionReturnTID > CSReadOnly.DEF_INIT_VALUE)
			{

				if (CSPlayer.Instance.GetPlayerNation().IsRewardGainComplete(m_SelectGID, l_spMissionReturnTID))
				{
					TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 1f);
				}
				else
				{
					TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0f);
				}
			}
		}
		

		return l_string;
	}

	/// <summary>
	/// Every row with a TID above DEF_INIT_VALUE gets the same localized text; other rows stay
	/// empty.
	/// </summary>
	string Onxxx_g29_4_2_1_1_1_1_0_4_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string l_string = string.Empty;

		if (m_GridBuilder != null)
		{
			long l_spMissionReturnTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			
			if (l_spMissionReturnTID > CSReadOnly.DEF_INIT_VALUE)
			{
				l_string = CSUtils.GetLocalString("CSG29_4__4");	
			}
		}

		return l_string;
	}


	// 스페셜 미션 TID 리스트 획득
	List<long> GetSpecialMissionTIDList(long a_GID)
	{
		// The caller checks the result for null and then builds no rows.
		return TSingleton<CSDicDataManager>.Instance.GetSpecialMission(a_GID);
	}

	/// <summary>
	/// Handles a press on a reward icon. The row index is read from the pressed object's UIContents
	/// and mapped back to the row TID through m_GridBuilder. The popup is then chosen by the reward
	/// type of the icon's column: s4_4 for commanders and s4_6 for items, both opened with a_TID as
	/// the value, or s4_1 filled with the resource description of a_TID cast to MoneyType.
	/// </summary>
	public void OnPressSelectUI(GameObject a_GO, long a_TID)
	{
		UIContents l_content = a_GO.GetComponent<UIContents>();

		long l_keyValue = l_content.GetKeyValue();

		// The key must exceed DEF_BASE_VALUE before it is used as a row index.
		if (l_keyValue > CSReadOnly.DEF_BASE_VALUE)
		{
			long l_rewardTID = m_GridBuilder.GetSortData_Par1((int)l_keyValue);

			if (l_rewardTID > CSReadOnly.DEF_INIT_VALUE)
			{
				long l_rewardReferTID = a_TID;

				if (l_rewardReferTID > CSReadOnly.DEF_INIT_VALUE)
				{
					// The tooltip type comes from the column of the pressed icon; a_TID is that
					// icon's own reward TID.
					CSEnum.SPECIAL_MISSION.COLUMN_NUMBER l_column = (a_GO.name == "g29_4_2_1_1_1_1_0_3_1_Icon") ? CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_2 : CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1;
					switch(CSPlayer.Instance.GetPlayerNation().GetRewardType(l_rewardTID, l_column))
					{
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
							TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0, l_rewardReferTID, false);
							break;
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
							TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, l_rewardReferTID, false);
							break;
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
							// s4_1 is opened directly and cast to CSS4_1; if UIOpen returns null,
							// no text is set.
							CSS4_1 l_s4_1 = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true, false);

							if (l_s4_1 != null)
							{
								l_s4_1.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc((LanvoTra.MoneyType)l_rewardReferTID));
							}
							break;
						default:
							break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Closes each of s4_4, s4_5, s4_6 and s4_1 only when IsUIManger reports it, which covers
	/// whichever popup the press opened.
	/// </summary>
	void OnReleaseSelectUI(GameObject a_GO, long a_Index)
	{
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_4"))
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_4");
		}
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_5"))
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_5");
		}
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6"))
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
		}
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_1"))
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_1");
		}
	}
}

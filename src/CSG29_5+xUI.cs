/*
 * Supplies the per-control callbacks that fill the special mission detail page. The header
 * callbacks work from the key value passed to each call. The reward column callbacks work from the
 * selected mission TID held in m_SelectTID. Each column callback kind has four thin wrappers that
 * pass a fixed COLUMN_NUMBER to one shared Group_ method. That method asks the player nation for
 * the column's reward type, TID and amount, then returns an image name, a display string or an
 * empty string and reports which through a_ResultType. The Icon callbacks also register press and
 * release events that route back to OnPressSelectUI and OnReleaseSelectUI, which open and close a
 * detail popup for the pressed reward.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;

public partial class CSG29_5 : UIManager2
{
	//==================================================================================================
	// Special Function
	//-------------------------------------------------------------------------------------------------
	// 특수 페이지 스크립트
	// a_KeyName     : ( KEY NAME ) UIController에 있는 m_KeyName에 에 있다.
	//               :            Label01_MAPPING_ID, Label02_MAPPING_ID ...
	// a_KeyValue    : ( KEY VALUE ) 숫자
	// a_ResultType  : 결과가 ScriptNameType 형식으로 나옴
	// a_Par         : 스크립트 명령 파라미터 값 (G1_1:Label01:1044or5500or1704)
	//==================================================================================================
	//**************************************************************************************************
	private string Onxxx_g29_5_1_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// The result is an image name read from the mission's banner background column; a key
		// value of zero or less skips the lookup and returns an empty string.
		a_ResultType = ScriptNameType.ImageName;
		string strResult = string.Empty;

		// 인덱스를 잘 못 입력하면
		if (a_KeyValue > 0)
		{
			strResult = CSVDataParser.Instance.GetCSVData("SpecialMission", "S_MISSION_BANNER_BG", a_KeyValue);
		}

		return strResult;
	}

	//**************************************************************************************************
	private string Onxxx_g29_5_1_1_2_GainBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Reports None and returns an empty string on every path, so this callback places no text
		// or image; the button's click is bound separately in InitButtonHandler.
		a_ResultType = ScriptNameType.None;

		// 인덱스를 잘 못 입력하면
		if (a_KeyValue > 0)
		{
		}

		return string.Empty;
	}

	//**************************************************************************************************
	private string Onxxx_g29_5_1_1_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string strResult = string.Empty;

		// 인덱스를 잘 못 입력하면
		if (a_KeyValue > 0)
		{
			// Picks between two localized labels depending on whether the player nation reports a
			// gained reward for this key value; a key value of zero or less returns an empty
			// string.
			if (CSPlayer.Instance.GetPlayerNation().IsRewardExistGainTID(a_KeyValue))
			{
				strResult = CSUtils.GetLocalString("CSG29_5__1");
			}
			else
			{
				strResult = CSUtils.GetLocalString("CSG29_5__2");
			}
		}

		return strResult;
	}

	//**************************************************************************************************
	private string Onxxx_g29_5_1_1_3_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string strResult = string.Empty;

		// 인덱스를 잘 못 입력하면
		if (a_KeyValue > 0)
		{
			// Only an auto-gain value of exactly 1 shows the localized auto-reward text; any other
			// value leaves the description empty.
			long autoGain = CSVDataParser.Instance.GetCSVIntData("SpecialMission", "S_MISSION_AUTOGAIN", a_KeyValue);

			// 자동 보상
			if (autoGain == 1)
			{
				strResult = CSUtils.GetLocalString("CSG29_5__3");
			}
		}

		return strResult;
	}

	//**************************************************************************************************
	private string Onxxx_g29_5_1_1_4_Date(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		StringBuilder sbResult = new System.Text.StringBuilder();

		// 인덱스를 잘 못 입력하면
		if (a_KeyValue > 0)
		{
			// Only active type 1 shows a period. Start and end come from global event variables,
			// not from the mission row, so every type-1 mission shows the same range, written as
			// start, " ~ ", end; other types return an empty string.
			long activeType = CSVDataParser.Instance.GetCSVIntData("SpecialMission", "S_MISSION_ACTIVETYPE", a_KeyValue);

			// 기간 설정
			if (activeType == 1)
			{
				long startTime = GlobalInfo.Instance.GetVarValue((int)EVENT.SPECIAL_MISSION_START_TIME);
				long endTime = GlobalInfo.Instance.GetVarValue((int)EVENT.SPECIAL_MISSION_END_TIME);

                sbResult.Append(TSingleton<CSTimeManager>.Instance.GetTimeSTR_MM_dd_HH_mm(startTime));
				sbResult.Append(" ~ ");
				sbResult.Append(TSingleton<CSTimeManager>.Instance.GetTimeSTR_MM_dd_HH_mm(endTime));
			}
		}

		return sbResult.ToString();
	}

    //**************************************************************************************************
    private string Onxxx_g29_5_2_1_1_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
        // Each wrapper fixes the column number and forwards every other argument unchanged, so one
        // shared Group_BG body serves all four columns.
        return Onxxx_g29_5_2_1_1_Group_BG(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

    //**************************************************************************************************
    private string Onxxx_g29_5_2_1_1_2_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
        return Onxxx_g29_5_2_1_1_Group_BG(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

    //**************************************************************************************************
    private string Onxxx_g29_5_2_1_1_3_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
        return Onxxx_g29_5_2_1_1_Group_BG(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

    //**************************************************************************************************
    private string Onxxx_g29_5_2_1_1_4_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
        return Onxxx_g29_5_2_1_1_Group_BG(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

    //**************************************************************************************************
    private string Onxxx_g29_5_2_1_1_Group_BG(GameObject a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// The column background is made visible only when a mission is selected and its reward
		// type is commander, item or resource. Otherwise the alpha stays 0 and the background is
		// hidden. The returned string is always empty.
		a_ResultType = ScriptNameType.None;
        string result = string.Empty;
		float fAlpha = 0.0f;

        if(m_SelectTID > CSReadOnly.DEF_INIT_VALUE)
        {
            switch (CSPlayer.Instance.GetPlayerNation().GetRewardType(m_SelectTID, a_Index))
            {
                case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
					fAlpha = 1.0f;
                    break;

                case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
					fAlpha = 1.0f;
                    break;

                case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
					fAlpha = 1.0f;
                    break;
            }
        }

        // The alpha is applied on every call, so a column whose reward type no longer matches is
        // set back to 0 rather than keeping an old value.
        TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO, fAlpha);

        return result;	
	}

    //**************************************************************************************************
    private string Onxxx_g29_5_2_1_1_1_0_1_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
        return Onxxx_g29_5_2_1_1_Group_RarityBG(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

    //**************************************************************************************************
    private string Onxxx_g29_5_2_1_1_2_0_1_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
        return Onxxx_g29_5_2_1_1_Group_RarityBG(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

    //**************************************************************************************************
    private string Onxxx_g29_5_2_1_1_3_0_1_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
        return Onxxx_g29_5_2_1_1_Group_RarityBG(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

    //**************************************************************************************************
    private string Onxxx_g29_5_2_1_1_4_0_1_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_5_2_1_1_Group_RarityBG(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

    //**************************************************************************************************
    private string Onxxx_g29_5_2_1_1_Group_RarityBG(GameObject a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Reports an image name even when the result stays empty, which happens with no selected
		// mission or an unrecognised reward type.
		a_ResultType = ScriptNameType.ImageName;
		string result = string.Empty;

		// 인덱스를 잘 못 입력하면
		if (m_SelectTID > CSReadOnly.DEF_INIT_VALUE)
		{
			// Commander and resource rewards share one fixed frame name. Only items look up a
			// grade-based background, using the item's own TID fetched inside that branch.
			switch (CSPlayer.Instance.GetPlayerNation().GetRewardType(m_SelectTID, a_Index))
			{
				case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
					result = CSReadOnly.DEF_NAME_UI_1079;
					break;

				case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:

					long itemTID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(m_SelectTID, a_Index);

					result = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(
						itemTID);
					break;

				case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
					result = CSReadOnly.DEF_NAME_UI_1079;
					break;
			}
		}

		return result;
	}

    //**************************************************************************************************
    private string Onxxx_g29_5_2_1_1_1_0_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_5_2_1_1_Group_Icon(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

    //**************************************************************************************************
    private string Onxxx_g29_5_2_1_1_2_0_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_5_2_1_1_Group_Icon(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

    //**************************************************************************************************
    private string Onxxx_g29_5_2_1_1_3_0_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_5_2_1_1_Group_Icon(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

    //**************************************************************************************************
    private string Onxxx_g29_5_2_1_1_4_0_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
        return Onxxx_g29_5_2_1_1_Group_Icon(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

    //**************************************************************************************************
    private string Onxxx_g29_5_2_1_1_Group_Icon(GameObject a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string result = string.Empty;

        // The icon is built only when a mission is selected and the column has a reward TID above
        // the initial value, so empty columns get an empty image name and no press or release
        // events.
        if(m_SelectTID > CSReadOnly.DEF_INIT_VALUE)
        {
            long rewardTID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(m_SelectTID, a_Index);

            // 지급할 TID가 있으면
            if (rewardTID > CSReadOnly.DEF_INIT_VALUE)
            {
                switch (CSPlayer.Instance.GetPlayerNation().GetRewardType(m_SelectTID, a_Index))
                {
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
                        // Every reward type registers the same press and release pair, keyed by
                        // the column number cast to int; that number comes back as a_Index in
                        // OnPressSelectUI and picks the matching reward column there.
                        TSingleton<CSTooltipManager>.Instance.OnAddEvent((int)a_Index, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                        TSingleton<CSTooltipManager>.Instance.OnAddEvent((int)a_Index, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
                        // Commanders use the commander table's portrait column and items the item
                        // icon column. For resources the reward TID is cast to MoneyType and holds
                        // a money type value, not a table row.
                        result = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", rewardTID);
                        break;

                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
                        TSingleton<CSTooltipManager>.Instance.OnAddEvent((int)a_Index, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                        TSingleton<CSTooltipManager>.Instance.OnAddEvent((int)a_Index, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
                        result = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", rewardTID);
                        break;

                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
                        TSingleton<CSTooltipManager>.Instance.OnAddEvent((int)a_Index, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                        TSingleton<CSTooltipManager>.Instance.OnAddEvent((int)a_Index, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
                        result = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((MoneyType)rewardTID);
                        break;
                }
            }
        }
		return result;
	}

    //**************************************************************************************************
    private string Onxxx_g29_5_2_1_1_1_0_3_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
        return Onxxx_g29_5_2_1_1_Group_Amount(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

    //**************************************************************************************************
    private string Onxxx_g29_5_2_1_1_2_0_3_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
        return Onxxx_g29_5_2_1_1_Group_Amount(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

    //**************************************************************************************************
    private string Onxxx_g29_5_2_1_1_3_0_3_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
        return Onxxx_g29_5_2_1_1_Group_Amount(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

    //**************************************************************************************************
    private string Onxxx_g29_5_2_1_1_4_0_3_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
        return Onxxx_g29_5_2_1_1_Group_Amount(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

    //**************************************************************************************************
    private string Onxxx_g29_5_2_1_1_Group_Amount(GameObject a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Reports a display string; it stays empty with no selection, an amount of 1 or less, or
		// an unrecognised reward type.
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;

        if(m_SelectTID > CSReadOnly.DEF_INIT_VALUE)
        {
            long amount = CSPlayer.Instance.GetPlayerNation().GetRewardAmount(m_SelectTID, a_Index);

            // Amounts of 0 or 1 stay blank, so a single unit shows only its icon. Larger amounts
            // use the N0 format with group separators and no decimals; for example, 12500 becomes
            // 12,500 under a culture that groups with commas.
            if (amount > 1)
            {
                string strAmount = string.Format(
                    "{0:N0}", amount);

                // All three known reward types show the same formatted amount; any other type
                // returns an empty string even when the amount is above 1.
                switch (CSPlayer.Instance.GetPlayerNation().GetRewardType(m_SelectTID, a_Index))
                {
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
                        result = strAmount;
                        break;

                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
                        result = strAmount;
                        break;

                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
                        result = strAmount;
                        break;
                }
            }
        }

		return result;
	}

    //**************************************************************************************************
    private string Onxxx_g29_5_2_1_1_1_0_4_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
        return Onxxx_g29_5_2_1_1_Group_Name(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

    //**************************************************************************************************
    private string Onxxx_g29_5_2_1_1_2_0_4_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
        return Onxxx_g29_5_2_1_1_Group_Name(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

    //**************************************************************************************************
    private string Onxxx_g29_5_2_1_1_3_0_4_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
        return Onxxx_g29_5_2_1_1_Group_Name(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

    //**************************************************************************************************
    private string Onxxx_g29_5_2_1_1_4_0_4_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
        return Onxxx_g29_5_2_1_1_Group_Name(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

    //**************************************************************************************************
    private string Onxxx_g29_5_2_1_1_Group_Name(GameObject a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;

        if(m_SelectTID > CSReadOnly.DEF_INIT_VALUE)
        {
			// Names come from three sources: commander info by TID, the item table's string
			// column, and the money name for resource rewards whose TID is cast to MoneyType. An
			// empty column returns an empty string.
			long rewardTID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(m_SelectTID, a_Index);

            // 지급할 TID가 있으면
            if (rewardTID > CSReadOnly.DEF_INIT_VALUE)
            {
                switch (CSPlayer.Instance.GetPlayerNation().GetRewardType(m_SelectTID, a_Index))
                {
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
                        result = CSCMDBasicInfo.Instance.GetCMDName_BYTID(rewardTID);
                        break;

                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
                        result = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRING", rewardTID);
                        break;

                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
                        result = TSingleton<CSUIManagerUtils>.Instance.GetMoneyName((MoneyType)rewardTID);
                        break;
                }
            }
        }

		return result;
	}

    //**************************************************************************************************
    private string Onxxx_g29_5_2_1_1_1_0_5_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
        return Onxxx_g29_5_2_1_1_Group_Grade(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

    //**************************************************************************************************
    private string Onxxx_g29_5_2_1_1_2_0_5_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
        return Onxxx_g29_5_2_1_1_Group_Grade(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

    //**************************************************************************************************
    private string Onxxx_g29_5_2_1_1_3_0_5_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
        return Onxxx_g29_5_2_1_1_Group_Grade(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

    //**************************************************************************************************
    private string Onxxx_g29_5_2_1_1_4_0_5_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
        return Onxxx_g29_5_2_1_1_Group_Grade(a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

    //**************************************************************************************************
    private string Onxxx_g29_5_2_1_1_Group_Grade(GameObject a_GO, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// 아이콘 바 초기화
		a_ResultType = ScriptNameType.None;

		// The grade bar is only touched while the object is active in the hierarchy.
		// GetComponentsInChildren with true also returns inactive sprites, so every child mark is
		// hidden first and marks left from a previous mission do not remain.
		if (a_GO.activeInHierarchy)
		{
			UISprite[] spriteArr = a_GO.GetComponentsInChildren<UISprite>(true);

			if (spriteArr != null)
			{
				for (int nCnt = 0; nCnt < spriteArr.Length; nCnt++)
				{
					spriteArr[nCnt].gameObject.SetActive(false);
				}

				// Grade data is read only after the reset, so no selection, or a column without a
				// reward TID, leaves the bar fully hidden.
				if (m_SelectTID > CSReadOnly.DEF_INIT_VALUE)
				{
					// Only commanders and equip-type items set maxGrade and awakenGrade. Non-equip
					// items, resources and empty columns keep both at 0, so no mark is shown.
					long maxGrade = 0;
					long awakenGrade = 0;
					long rewardTID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(m_SelectTID, a_Index);

					if (rewardTID > CSReadOnly.DEF_INIT_VALUE)
					{
						switch (CSPlayer.Instance.GetPlayerNation().GetRewardType(m_SelectTID, a_Index))
						{
							case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
								maxGrade = CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(rewardTID);
								awakenGrade = CSCMDBasicInfo.Instance.GetCMDCurrAwakenTID(rewardTID);
								break;

							case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:

								long itemType = CSItemBasicInfo.Instance.GetItemType_TID(rewardTID);

								if(CSItemBasicInfo.Instance.IsEquipType(itemType))
								{
									maxGrade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(rewardTID);
									awakenGrade = CSItemBasicInfo.Instance.GetItemAwakening_TID(rewardTID);
								}
								break;

							case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
								break;
						}
					}

					// 그리드 이어야한다.
					UIGrid spriteGrid = a_GO.GetComponent<UIGrid>();

					if (spriteGrid != null)
					{
						// Shows the first maxGrade child sprites in child order. Of those, the
						// first awakenGrade get DEF_NAME_UI_1309 and the rest DEF_NAME_UI_1308.
						// For example, maxGrade 5 and awakenGrade 2 show indexes 0 and 1 with 1309
						// and indexes 2 to 4 with 1308.
						for (int count = 0; count < maxGrade; count++)
						{
							spriteArr[count].gameObject.SetActive(true);

							if (awakenGrade > count)
							{
								TSingleton<CSUtilManager>.Instance.SetUISprite(spriteArr[count].gameObject, CSReadOnly.DEF_NAME_UI_1309);
							}
							else
							{
								TSingleton<CSUtilManager>.Instance.SetUISprite(spriteArr[count].gameObject, CSReadOnly.DEF_NAME_UI_1308);
							}
						}

						// Asks the grid to reposition so its children are laid out again after
						// their active states changed; without a UIGrid on the object, no mark is
						// turned back on.
						spriteGrid.repositionNow = true;
					}
				}
			}
		}

		return string.Empty;
	}

	//**************************************************************************************************
	// 칼럼의 TID 리스트를 얻는다.
	private List<long> GetSpecialMissionTIDList(long a_GID)
	{
		// Returns null when the player nation reports the group as not active, otherwise the
		// group's mission list from the dictionary manager, so callers must handle null.
		if(CSPlayer.Instance.GetPlayerNation().IsRewardActive(a_GID) == false)
		{
			return null;
		}
		else 
		{
			return TSingleton<CSDicDataManager>.Instance.GetSpecialMission(a_GID);
		}
	}

	// 칼럼 TID
	private long GetSMTID(long a_SMGID)
	{
		// Resolves a group ID to the first mission TID in its list. A group ID of zero or less, a
		// null list or an empty list all give DEF_INIT_VALUE, which the column callbacks treat as
		// no selection.
		long lTID = CSReadOnly.DEF_INIT_VALUE;

		if(a_SMGID > 0)
		{
			List<long> ItemTIDList = TSingleton<CSDicDataManager>.Instance.GetSpecialMission(a_SMGID);

			if(ItemTIDList != null && ItemTIDList.Count > CSReadOnly.DEF_INIT_VALUE)
			{
				lTID = ItemTIDList[0];
			}
		}

		return lTID;
	}

	//**************************************************************************************************
	// UI를 선택하면
	public void OnPressSelectUI(GameObject a_GO, long a_Index)
	{
		// The pressed object's UIContents key value must exceed DEF_BASE_VALUE before anything
		// opens. The popup content itself comes from m_SelectTID and the column index, not from
		// that key value.
		UIContents contents = a_GO.GetComponent<UIContents>();

		long selectGID = contents.GetKeyValue();

        // 인덱스를 잘 못 입력하면
        if (selectGID > CSReadOnly.DEF_BASE_VALUE)
		{
            long selectTID = m_SelectTID;

			// 칼럼 데이터가 존재하면
			if(selectTID > CSReadOnly.DEF_INIT_VALUE)
			{
				// 키 문자열 만들기
				string strKey = "SR_MISSION_ITEM_" + a_Index.ToString();

				// The column key is built from the registered index; for example, index 3 reads
				// SR_MISSION_ITEM_3 from the SpecialMissionReturn row of the selected TID. That
				// value is passed as the popup value for commanders and items, or cast to
				// MoneyType for resources.
				long valueTID = CSVDataParser.Instance.GetCSVIntData("SpecialMissionReturn", strKey, selectTID);

				if (valueTID > CSReadOnly.DEF_INIT_VALUE)
				{
                    // The long index is cast back to COLUMN_NUMBER to read the reward type, so it
                    // must be the same number the Icon callback registered.
                    switch (CSPlayer.Instance.GetPlayerNation().GetRewardType(selectTID, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index))
					{
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
							TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0, valueTID, false);
							break;

						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
							TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, valueTID, false);
							break;

						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
							// Resources open s4_1 through UIOpen and set its text from the
							// resource description. The result is cast to CSS4_1, and a null
							// result skips the text.
							CSS4_1 resourceUI = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true, false);

							if (resourceUI != null)
							{
								resourceUI.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc((MoneyType)valueTID));
							}
							break;
					}
				}
			}
        }
	}

	//**************************************************************************************************
	// UI 선택을 취소하면
	private void OnReleaseSelectUI(GameObject a_GO, long a_Index)
	{
		// 장수가 열려 있으면 닫기
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_4"))
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_4");
		}

		// Each popup is closed only if it is open, so a release with nothing open does nothing.
		// This also includes s4_5, which the press handler in this class does not open.
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_5"))
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_5");
		}

		// 아이템이 열려 있으면 닫기
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6"))
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
		}

		// 자원이 열려 있으면 닫기
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_1"))
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_1");
		}
	}
}

/*
 * Shows one chance entry in a popup: its title, its description, up to six reward slots, and
 * buttons to gain the reward, to cancel, or to force the gain for a price. InitUIManager binds
 * callbacks to control names. Each callback gets the chance UID as its key value, looks the chance
 * up in the player's nation, and returns a string plus a ScriptNameType that says whether the
 * string is text, an image name, or unused. The six rows of reward-slot callbacks feed the slot
 * index 1 to 6 into four shared helpers. These read the chance's REWARD1 value as a row key into
 * the ChanceReward table, using columns whose names end in that index. Icon slots attach press and
 * release tooltip events that open and close detail popups. A button object handed in through
 * SetTweenBtn is what PlayTweenBtn plays and what ResetTweenBtn rewinds when the popup is
 * destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

//============================================================
// <T>Tween Btn</T>
//============================================================

public class CSG43_3 : UIManager2
{
	public CSG43_3()
	{
	}

    /// <summary>
    /// Button object supplied from outside by SetTweenBtn; stays null until then, and PlayTweenBtn,
    /// ResetTweenBtn and OnDestroy all dereference it.
    /// </summary>
    GameObject mTweenBtn = null;
	
	#region override 함수
//--------------------------------------------------------------------------------------------

    protected override void OnDestroy()
    {
        Release();

        // Rewinds and disables the rotation and alpha tweens on the shared button, so it is left
        // at its starting pose after this popup goes away.
        ResetTweenBtn();
    }
    
    /// <summary>
    /// Both background objects are wired to this override, and the reward-gain click also calls it
    /// after sending its request.
    /// </summary>
    public override void OnBackButton()
    {
        base.OnBackButton();
    }

	protected override void InitUIManager()
	{
		// Every handler takes the same arguments: the control's game object, a key name, a key
		// value, an out result type and a parameter list. In every callback here the key value is
		// used as the chance UID, and the out type tells the caller how to apply the returned
		// string.
		SpecialControlHandler.Add("g43_3_0_Window", Onxxx_g43_3_0_Window);
		SpecialControlHandler.Add("g43_3_0_1_Label", Onxxx_g43_3_0_1_Label);
		SpecialControlHandler.Add("g43_3_0_3_0_Label", Onxxx_g43_3_0_3_0_Label);
		SpecialControlHandler.Add("g43_3_0_4_0_Label", Onxxx_g43_3_0_4_0_Label);
		SpecialControlHandler.Add("g43_3_0_7_0_Label", Onxxx_g43_3_0_7_0_Label);
		SpecialControlHandler.Add("g43_3_0_7_ForceGainBtn", Onxxx_g43_3_0_7_ForceGainBtn);
		SpecialControlHandler.Add("g43_3_0_5_Desc", Onxxx_g43_3_0_5_Desc);
		// The six rows in each column differ only in the slot index they pass, which is one more
		// than the second number in the control name; for example, g43_3_0_2_3_1_Rarity renders
		// slot 4.
		SpecialControlHandler.Add("g43_3_0_2_0_1_Rarity", Onxxx_g43_3_0_2_0_1_Rarity);
		SpecialControlHandler.Add("g43_3_0_2_1_1_Rarity", Onxxx_g43_3_0_2_1_1_Rarity);
		SpecialControlHandler.Add("g43_3_0_2_2_1_Rarity", Onxxx_g43_3_0_2_2_1_Rarity);
		SpecialControlHandler.Add("g43_3_0_2_3_1_Rarity", Onxxx_g43_3_0_2_3_1_Rarity);
		SpecialControlHandler.Add("g43_3_0_2_4_1_Rarity", Onxxx_g43_3_0_2_4_1_Rarity);
		SpecialControlHandler.Add("g43_3_0_2_5_1_Rarity", Onxxx_g43_3_0_2_5_1_Rarity);
		SpecialControlHandler.Add("g43_3_0_2_0_2_Icon", Onxxx_g43_3_0_2_0_2_Icon);
		SpecialControlHandler.Add("g43_3_0_2_1_2_Icon", Onxxx_g43_3_0_2_1_2_Icon);
		SpecialControlHandler.Add("g43_3_0_2_2_2_Icon", Onxxx_g43_3_0_2_2_2_Icon);
		SpecialControlHandler.Add("g43_3_0_2_3_2_Icon", Onxxx_g43_3_0_2_3_2_Icon);
		SpecialControlHandler.Add("g43_3_0_2_4_2_Icon", Onxxx_g43_3_0_2_4_2_Icon);
		SpecialControlHandler.Add("g43_3_0_2_5_2_Icon", Onxxx_g43_3_0_2_5_2_Icon);
		SpecialControlHandler.Add("g43_3_0_2_0_3_Grade", Onxxx_g43_3_0_2_0_3_Grade);
		SpecialControlHandler.Add("g43_3_0_2_1_3_Grade", Onxxx_g43_3_0_2_1_3_Grade);
		SpecialControlHandler.Add("g43_3_0_2_2_3_Grade", Onxxx_g43_3_0_2_2_3_Grade);
		SpecialControlHandler.Add("g43_3_0_2_3_3_Grade", Onxxx_g43_3_0_2_3_3_Grade);
		SpecialControlHandler.Add("g43_3_0_2_4_3_Grade", Onxxx_g43_3_0_2_4_3_Grade);
		SpecialControlHandler.Add("g43_3_0_2_5_3_Grade", Onxxx_g43_3_0_2_5_3_Grade);
		SpecialControlHandler.Add("g43_3_0_2_0_4_Count", Onxxx_g43_3_0_2_0_4_Count);
		SpecialControlHandler.Add("g43_3_0_2_1_4_Count", Onxxx_g43_3_0_2_1_4_Count);
		SpecialControlHandler.Add("g43_3_0_2_2_4_Count", Onxxx_g43_3_0_2_2_4_Count);
		SpecialControlHandler.Add("g43_3_0_2_3_4_Count", Onxxx_g43_3_0_2_3_4_Count);
		SpecialControlHandler.Add("g43_3_0_2_4_4_Count", Onxxx_g43_3_0_2_4_4_Count);
		SpecialControlHandler.Add("g43_3_0_2_5_4_Count", Onxxx_g43_3_0_2_5_4_Count);

        // The click handlers are registered by method name after all the special-control callbacks
        // are in place.
        InitButtonHandler();
	}

    protected void InitButtonHandler() //중복안되는거 
    {
		EventButtonAdder("g43_3_1_BG", "OnBackButton");
		EventButtonAdder("g43_3_2_BG", "OnBackButton");
		// The ParamGameObject variant hands the clicked object to the handler, which reads the
		// chance UID from that object's UIContents key value.
		EventButtonAdder_ParamGameObject("g43_3_0_3_GainBtn", "OnClick_RewardGainBtn");
		EventButtonAdder_ParamGameObject("g43_3_0_4_CancelBtn", "OnClick_CancelChance");
		EventButtonAdder_ParamGameObject("g43_3_0_7_ForceGainBtn", "OnClick_ForceGainBtn");
    }

    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        // This UI's entry is taken off the prefab manager's UI stack before the base class handles
        // the message.
        TSingleton<UIPrefabManager>.Instance.RemoveUIStack(base.name);

        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }
   
//--------------------------------------------------------------------------------------------
	#endregion override 함수
	
	#region Click Handler
//--------------------------------------------------------------------------------------------

	void OnClick_RewardGainBtn(GameObject go)
	{
		// The button's UIContents holds the chance UID; the gain request is sent only for a
		// positive UID.
		UIContents uiCon = go.GetComponent<UIContents>();
		long chanceUID = uiCon.GetKeyValue();

		if(chanceUID > 0)
		{	
			TSingleton<CSGamePacket>.Instance.RequestGainReward(chanceUID);
		}

		// The popup closes whether or not a request was sent.
		OnBackButton();
	}

	void OnClick_CancelChance(GameObject go)
	{
		UIContents uiCon = go.GetComponent<UIContents>();
		long chanceUID = uiCon.GetKeyValue();

		if(chanceUID > 0)
		{	
			// Unlike the gain click, this posts the cancel message with a key of 0 and the UID as
			// its value, and it leaves the popup open.
			MsgSystem2.Instance.OnMessage("CHANCE_MSG_REGISTER_CANCEL_BTN", 0, chanceUID);
		}
	}

	void OnClick_ForceGainBtn(GameObject go)
	{
		UIContents uiCon = go.GetComponent<UIContents>();
		long chanceUID = uiCon.GetKeyValue();

		if(chanceUID > 0)
		{	
			// The price comes from the chance's group (see GetPriceForceGain) and is 0 when the
			// chance or its group is not matched; the message carries the UID and that price.
			long price = GetPriceForceGain(chanceUID);
			MsgSystem2.Instance.OnMessage("SYS_CHANCE_FORCEGAIN", chanceUID, price);
		}
	}

//--------------------------------------------------------------------------------------------
	#endregion Click
	
	
	#region 특수 처리
//--------------------------------------------------------------------------------------------

    string Onxxx_g43_3_0_Window(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Sets no text or image; this callback only switches which of the two buttons is visible,
		// and it returns null when either button object is missing.
		a_ResultType = ScriptNameType.None;
        string ReturnString = string.Empty;

		GameObject giveBtn = GetGameObject("g43_3_0_3_GainBtn");
		GameObject cancelBtn = GetGameObject("g43_3_0_4_CancelBtn");

		if(giveBtn == null)
			return null;

		if(cancelBtn == null)
			return null;

		// result stays 0 when the UID is not positive or the chance is missing. In that case
		// neither branch below runs, and both buttons keep whatever active state they already had.
		long result = 0;
		if(a_KeyValue > 0)
		{
			LanvoTra.PlayerData.CSChance targetChance = CSPlayer.Instance.GetPlayerNation().GetChance(a_KeyValue);

			if(targetChance != null)
			{
				result = targetChance.GetVarValue( (long) LanvoTra.PlayerData.CHANCE.RESULT);
			}
		}
		
		// 포기했으면 보상받기 숨기기
		if(result == 1)
		{
			giveBtn.SetActive(false);
			cancelBtn.SetActive(true);
		}
		// 보상 받기 종료만 보이기
		else if(result == 2)
		{
			giveBtn.SetActive(true);
			cancelBtn.SetActive(false);
		}

		return ReturnString;
	}

	string Onxxx_g43_3_0_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string TypeString = string.Empty;

		if(a_KeyValue > 0)
		{
			LanvoTra.PlayerData.CSChance targetChance = CSPlayer.Instance.GetPlayerNation().GetChance(a_KeyValue);

			if(targetChance != null)
			{
				long type = targetChance.GetVarValue( (long) LanvoTra.PlayerData.CHANCE.TYPE);

				// The title is read from the Chance table's CHANCE_TITLE column, keyed by the
				// chance's TYPE value; it stays empty when there is no chance.
				TypeString = CSVDataParser.Instance.GetKoreanName("Chance", "CHANCE_TITLE", type);
			}
		}

		return TypeString;
	}

	string Onxxx_g43_3_0_3_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string TypeString = string.Empty;

		// Fixed localized label that does not depend on the chance; the two labels below work the
		// same way with their own keys.
		TypeString = CSUtils.GetLocalString("CSG43_3__2");
		
		return TypeString;
	}
	
	string Onxxx_g43_3_0_4_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string TypeString = string.Empty;

		TypeString = CSUtils.GetLocalString("CSG43_3__3");
		
		return TypeString;
	}
	
	string Onxxx_g43_3_0_7_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string TypeString = string.Empty;

		TypeString = CSUtils.GetLocalString("CSG43_3__4");
		
		return TypeString;
	}

	string Onxxx_g43_3_0_7_ForceGainBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.None;
		string ReturnString = string.Empty;

		// The button stays enabled unless the chance's RESULT is 2. That is the same state in
		// which the window callback shows the normal gain button, so forcing is blocked once the
		// plain gain is available.
		bool state = true;

		// 보상상태 확인
		long result = 0;
		if(keyValue > 0)
		{
			LanvoTra.PlayerData.CSChance targetChance = CSPlayer.Instance.GetPlayerNation().GetChance(keyValue);

			if(targetChance != null)
				result = targetChance.GetVarValue( (long) LanvoTra.PlayerData.CHANCE.RESULT);
		}

		if(result == 2)
			state = false;

		// 버튼 상태 지정
		if(state)
		{
			// SetButtonState receives the sprite name together with the enabled flag: UI_1789 when
			// enabled and UI_1561 when disabled.
			TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, "UI_1789", true);
		}
		else
		{
			TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, "UI_1561", false);
		}
		
		return ReturnString;
	}

	string Onxxx_g43_3_0_5_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string TypeString = string.Empty;

		if(a_KeyValue > 0)
		{
			LanvoTra.PlayerData.CSChance targetChance = CSPlayer.Instance.GetPlayerNation().GetChance(a_KeyValue);

			if(targetChance != null)
			{
				long type = targetChance.GetVarValue( (long) LanvoTra.PlayerData.CHANCE.TYPE);

				// Same lookup as the title, but from the CHANCE_STRING column of the Chance table.
				TypeString = CSVDataParser.Instance.GetKoreanName("Chance", "CHANCE_STRING", type);
			}
		}

		return TypeString;
	}
	
	string Onxxx_g43_3_0_2_0_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemRarity(cgo, 1, KeyVar, keyValue, out resultType, par1);
	}
	string Onxxx_g43_3_0_2_1_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemRarity(cgo, 2, KeyVar, keyValue, out resultType, par1);
	}
	string Onxxx_g43_3_0_2_2_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemRarity(cgo, 3, KeyVar, keyValue, out resultType, par1);
	}
	string Onxxx_g43_3_0_2_3_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemRarity(cgo, 4, KeyVar, keyValue, out resultType, par1);
	}
	string Onxxx_g43_3_0_2_4_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemRarity(cgo, 5, KeyVar, keyValue, out resultType, par1);
	}
	string Onxxx_g43_3_0_2_5_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemRarity(cgo, 6, KeyVar, keyValue, out resultType, par1);
	}
	
	string Onxxx_g43_3_0_2_0_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemIcon(cgo, 1, KeyVar, keyValue, out resultType, par1);
	}
	string Onxxx_g43_3_0_2_1_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemIcon(cgo, 2, KeyVar, keyValue, out resultType, par1);
	}
	string Onxxx_g43_3_0_2_2_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemIcon(cgo, 3, KeyVar, keyValue, out resultType, par1);
	}
	string Onxxx_g43_3_0_2_3_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemIcon(cgo, 4, KeyVar, keyValue, out resultType, par1);
	}
	string Onxxx_g43_3_0_2_4_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemIcon(cgo, 5, KeyVar, keyValue, out resultType, par1);
	}
	string Onxxx_g43_3_0_2_5_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemIcon(cgo, 6, KeyVar, keyValue, out resultType, par1);
	}

	string Onxxx_g43_3_0_2_0_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemGrade(cgo, 1, KeyVar, keyValue, out resultType, par1);
	}
	string Onxxx_g43_3_0_2_1_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemGrade(cgo, 2, KeyVar, keyValue, out resultType, par1);
	}
	string Onxxx_g43_3_0_2_2_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemGrade(cgo, 3, KeyVar, keyValue, out resultType, par1);
	}
	string Onxxx_g43_3_0_2_3_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemGrade(cgo, 4, KeyVar, keyValue, out resultType, par1);
	}
	string Onxxx_g43_3_0_2_4_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemGrade(cgo, 5, KeyVar, keyValue, out resultType, par1);
	}
	string Onxxx_g43_3_0_2_5_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemGrade(cgo, 6, KeyVar, keyValue, out resultType, par1);
	}
	
	string Onxxx_g43_3_0_2_0_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemAmount(cgo, 1, KeyVar, keyValue, out resultType, par1);	
	}
	string Onxxx_g43_3_0_2_1_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemAmount(cgo, 2, KeyVar, keyValue, out resultType, par1);	
	}
	string Onxxx_g43_3_0_2_2_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemAmount(cgo, 3, KeyVar, keyValue, out resultType, par1);	
	}
	string Onxxx_g43_3_0_2_3_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemAmount(cgo, 4, KeyVar, keyValue, out resultType, par1);	
	}
	string Onxxx_g43_3_0_2_4_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemAmount(cgo, 5, KeyVar, keyValue, out resultType, par1);	
	}
	string Onxxx_g43_3_0_2_5_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_ReturnItemAmount(cgo, 6, KeyVar, keyValue, out resultType, par1);	
	}


	#region return함수

	/// <summary>
	/// Builds column names by appending the slot index; for example, index 3 reads
	/// CHANCE_REWARD_TYPE3 and CHANCE_REWARD_ITEM3 from the ChanceReward row keyed by the chance's
	/// REWARD1 value. Only item rewards get a grade background, and every other reward type returns
	/// an empty image name.
	/// </summary>
	string Onxxx_ReturnItemRarity(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.ImageName;
		string ReturnString = string.Empty;

		if(keyValue > 0)
		{
			LanvoTra.PlayerData.CSChance targetChance = CSPlayer.Instance.GetPlayerNation().GetChance(keyValue);
		
			if(targetChance != null)
			{
				long rewardInfo = targetChance.GetVarValue( (long)LanvoTra.PlayerData.CHANCE.REWARD1);
			
				long type = CSVDataParser.Instance.GetCSVIntData("ChanceReward", "CHANCE_REWARD_TYPE"+index, rewardInfo);
				long TID = CSVDataParser.Instance.GetCSVIntData("ChanceReward", "CHANCE_REWARD_ITEM"+index, rewardInfo);

				// 아이템인 경우
				if(type == (long) CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM)
				{
					ReturnString = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(TID);
				}
			}
		}
		return ReturnString;
	}

	/// <summary>
	/// Picks the icon for one reward slot from the same ChanceReward row and index-suffixed columns
	/// as the rarity helper.
	/// </summary>
	string Onxxx_ReturnItemIcon(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.ImageName;
		string ReturnString = string.Empty;

		if(keyValue > 0)
		{
			LanvoTra.PlayerData.CSChance targetChance = CSPlayer.Instance.GetPlayerNation().GetChance(keyValue);
		
			if(targetChance != null)
			{
				long rewardInfo = targetChance.GetVarValue( (long)LanvoTra.PlayerData.CHANCE.REWARD1);
			
				long type = CSVDataParser.Instance.GetCSVIntData("ChanceReward", "CHANCE_REWARD_TYPE"+index, rewardInfo);
				long TID = CSVDataParser.Instance.GetCSVIntData("ChanceReward", "CHANCE_REWARD_ITEM"+index, rewardInfo);

				// 아이템인 경우
				if(type == (long) CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM)
				{
					// Equipment shows its own icon; any other item shows a generic drop icon
					// chosen from its current grade and its item type.
					LanvoTra.ItemType iType = (LanvoTra.ItemType) CSItemBasicInfo.Instance.GetItemType_TID(TID);
					
					if(iType == LanvoTra.ItemType.EQUIP)
					{
						ReturnString = CSItemBasicInfo.Instance.GetItemIconName_TID(TID);
					}
					else
					{
						long currGrade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(TID);
						ReturnString = CSItemBasicInfo.Instance.GetDropItemIconName(currGrade, iType);
					}
				}
				else if(type == (long) CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE)
				{
					// For a resource reward, the ITEM column value is cast to a money type, and
					// the icon comes from that type.
					ReturnString = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString( (LanvoTra.MoneyType)TID);
				}

				// The tooltip events are cleared and then re-added whenever a chance is found,
				// whatever the reward type. The slot index registered here is the a_Index that
				// OnPressSelectUI later uses to read the same reward columns.
				TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
				TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
				TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
			}
		}
		return ReturnString;
	}

	string Onxxx_ReturnItemGrade(GameObject a_GO, long index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;

		// Grade stars are refreshed only while the slot is active in the hierarchy; otherwise
		// nothing changes.
		if(a_GO.activeInHierarchy == true)
		{
			// Passing true also collects inactive child sprites, so that stars hidden by an
			// earlier refresh can be found and turned back on.
			UISprite[] spList = a_GO.GetComponentsInChildren<UISprite>(true);
			
			if(spList != null)
			{
				#region 등급 리셋
				// Every star is hidden first, so a slot with a lower grade than the last chance
				// shown does not keep the old extra stars.
				for(int i = 0; i < spList.Length; i++) 
				{
					spList[i].gameObject.SetActive(false);
				}					
				#endregion 등급 리셋

				if(a_KeyValue > 0)
				{
					// currGrade stays 0 when the chance is missing, which leaves every star
					// hidden.
					long currGrade = 0;
					long OpenGrade = 0;

					LanvoTra.PlayerData.CSChance targetChance = CSPlayer.Instance.GetPlayerNation().GetChance(a_KeyValue);
					
					if(targetChance != null)
					{
						long rewardInfo = targetChance.GetVarValue( (long)LanvoTra.PlayerData.CHANCE.REWARD1);
					
						long type = CSVDataParser.Instance.GetCSVIntData("ChanceReward", "CHANCE_REWARD_TYPE"+index, rewardInfo);
						long TID = CSVDataParser.Instance.GetCSVIntData("ChanceReward", "CHANCE_REWARD_ITEM"+index, rewardInfo);

						currGrade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(TID);
					}
					
					UIGrid s = a_GO.GetComponent<UIGrid>();
					if(s != null)
					{
						// Stars are switched on in child order, one per grade point; for example,
						// grade 3 enables the first three sprites.
						for(long i = 0; i < currGrade; ++i)
						{
							spList[i].gameObject.SetActive(true);
							
							if(OpenGrade > i)
							{
								TSingleton<CSUtilManager>.Instance.SetUISprite(spList[i].gameObject, CSReadOnly.DEF_NAME_UI_1309);
							}
							else
							{
								TSingleton<CSUtilManager>.Instance.SetUISprite(spList[i].gameObject, CSReadOnly.DEF_NAME_UI_1308);
							}
						}
						
						// Asks the NGUI grid to lay out its children again, so the active stars
						// are arranged after the visibility changes.
						s.repositionNow = true;
					}
				}
			}
		}
		
		return string.Empty;
	}

	/// <summary>
	/// Produces the count text for one reward slot, read from the CHANCE_REWARD_NUM column with the
	/// slot index appended.
	/// </summary>
	string Onxxx_ReturnItemAmount(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		string ReturnString = string.Empty;

		if(keyValue > 0)
		{
			LanvoTra.PlayerData.CSChance targetChance = CSPlayer.Instance.GetPlayerNation().GetChance(keyValue);
		
			if(targetChance != null)
			{
				long rewardInfo = targetChance.GetVarValue( (long)LanvoTra.PlayerData.CHANCE.REWARD1);
			
				long type = CSVDataParser.Instance.GetCSVIntData("ChanceReward", "CHANCE_REWARD_TYPE"+index, rewardInfo);
				long TID = CSVDataParser.Instance.GetCSVIntData("ChanceReward", "CHANCE_REWARD_ITEM"+index, rewardInfo);
				long amount = CSVDataParser.Instance.GetCSVIntData("ChanceReward", "CHANCE_REWARD_NUM"+index, rewardInfo);

				// 아이템인 경우
				if(type == (long) CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM)
				{
					LanvoTra.ItemType iType = (LanvoTra.ItemType) CSItemBasicInfo.Instance.GetItemType_TID(TID);
					
					if(iType == LanvoTra.ItemType.EQUIP)
					{
						// Only equipment items show a count, and only when it is positive; other
						// items show no text.
						if(amount > 0)
							ReturnString = CSUtils.Instance.GetString_Currency(amount);
					}
				}
				// 재화인 경우
				else if(type == (long) CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE)
				{
					// Resource amounts are always formatted, even when the amount is zero.
					ReturnString = CSUtils.Instance.GetString_Currency(amount);
				}
			}
		}
		return ReturnString;
	}

	#endregion return함수
	
	#region 보상 받기 비용
	/// <summary>
	/// Maps the chance's group, read from the Chance table's CHANCE_GROUP column by chance TYPE, to
	/// a fixed price: Etc 100, TownInvest 150, Personnel 200, Academy 250, Sportsday 300,
	/// LeaderSelect 350. A missing chance or any other group gives 0.
	/// </summary>
	long GetPriceForceGain(long chanceUID)
	{
		long Price = 0;

		LanvoTra.PlayerData.CSChance targetChance = CSPlayer.Instance.GetPlayerNation().GetChance(chanceUID);
		
		if(targetChance != null)
		{
			long type = targetChance.GetVarValue( (long) LanvoTra.PlayerData.CHANCE.TYPE);
			long group = CSVDataParser.Instance.GetCSVIntData("Chance", "CHANCE_GROUP", type);

			if(group == (long) LanvoTra.PlayerData.CHANCE_GROUP.Etc)
			{
				Price = 100;
			}
			else if(group == (long) LanvoTra.PlayerData.CHANCE_GROUP.TownInvest)
			{
				Price = 150;
			}
			else if(group == (long) LanvoTra.PlayerData.CHANCE_GROUP.Personnel)
			{
				Price = 200;
			}
			else if(group == (long) LanvoTra.PlayerData.CHANCE_GROUP.Academy)
			{
				Price = 250;
			}
			else if(group == (long) LanvoTra.PlayerData.CHANCE_GROUP.Sportsday)
			{
				Price = 300;
			}
			else if(group == (long) LanvoTra.PlayerData.CHANCE_GROUP.LeaderSelect)
			{
				Price = 350;
			}
		}

		return Price;
	}

	#endregion 보상 받기 비용

	//--------------------------------------------------------------------------------------------
	#endregion 특수 처리
	
	#region 컨텐츠 정보 출력
//--------------------------------------------------------------------------------------------

	public void OnPressSelectUI(GameObject a_GO, long a_Index)
	{
		UIContents uiCon = a_GO.GetComponent<UIContents>();
		long chanceUID = uiCon.GetKeyValue();

		LanvoTra.PlayerData.CSChance targetChance = CSPlayer.Instance.GetPlayerNation().GetChance(chanceUID);
		
		if(targetChance != null)
		{
			long rewardInfo = targetChance.GetVarValue( (long)LanvoTra.PlayerData.CHANCE.REWARD1);
			
			long type = CSVDataParser.Instance.GetCSVIntData("ChanceReward", "CHANCE_REWARD_TYPE"+a_Index, rewardInfo);
			long TID = CSVDataParser.Instance.GetCSVIntData("ChanceReward", "CHANCE_REWARD_ITEM"+a_Index, rewardInfo);

			// Nothing opens unless the reward's TID is greater than DEF_INIT_VALUE.
			if(TID > CSReadOnly.DEF_INIT_VALUE)
			{
				switch((CSEnum.SPECIAL_MISSION.REWARD_TYPE) type) 
				{
				// 영웅
				case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
					// Commander rewards open the s4_4 popup with the TID as its value.
					TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0, TID, false);
					break;

				// 아이템
				case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
					long iType = CSItemBasicInfo.Instance.GetItemType_TID(TID);
					switch((LanvoTra.ItemType) iType)
					{
					case LanvoTra.ItemType.EQUIP:
						// Equipment opens the s4_6 popup with the TID.
						TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, TID, false);
						break;

					case LanvoTra.ItemType.UNIT_STUFF:
						// UNIT_STUFF items show a fixed localized text in the s4_1 popup instead
						// of item details.
						string noitem1 = CSUtils.GetLocalString("CSG10_5__39");
						CSS4_1 s4_1 = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1");
						if(s4_1 != null)
							s4_1.SetText(noitem1);
						break;

					default:
						// Any other item type shows a random-drop tooltip built from the item's
						// current grade and type.
						long currGrade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(TID);
						string noitem = CSItemBasicInfo.Instance.GetRandomDropToolTip(currGrade, iType);
						CSS4_1 s4_dif = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1");
						if(s4_dif != null)
							s4_dif.SetText(noitem);
						break;
					}
					break;

				// 재화
				case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
					// For resources, the TID is cast to a money type to look up the description
					// text.
					CSS4_1 s4_1b = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1");
					if(s4_1b != null)
						s4_1b.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc((LanvoTra.MoneyType) TID));
					break;
				}
			}
		}
	}

	/// <summary>
	/// Closes every popup that OnPressSelectUI can open and that is currently open, so releasing
	/// works whichever reward branch ran on press.
	/// </summary>
	void OnReleaseSelectUI(GameObject a_GO, long a_Index)
	{
		if(TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_4"))
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_4");

		if(TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6"))
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");

		if(TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_1"))
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_1");
	}

	//--------------------------------------------------------------------------------------------
	#endregion 컨텐츠 정보 출력

	#region Camera으로 서있는 위치 변경 시키기

	public void ResetTweenBtn()
	{
		// Without the includeInactive argument, Unity returns only the components on active
		// objects, so tweens on inactive children are left as they are.
		TweenRotation[] tList = mTweenBtn.GetComponentsInChildren<TweenRotation>();

		for(int i = 0; i < tList.Length; ++i )
		{
			// Each tween is rewound to its start and then disabled, so it rests at its first frame
			// instead of going on animating.
			tList[i].ResetToBeginning();
			tList[i].enabled = false;
		}

		TweenAlpha[] taList = mTweenBtn.GetComponentsInChildren<TweenAlpha>();

		for(int i = 0; i < taList.Length; ++i )
		{
			taList[i].ResetToBeginning();
			taList[i].enabled = false;
		}
	}

	/// <summary>
	/// Moves the window to world position (0, yPos, 0) and then adjusts it in local space: 120
	/// down, unless that would go below -150, in which case 120 up. x is always set to -160. For
	/// example, a local y of 0 becomes -120, while -50 would give -170 and so becomes 70.
	/// </summary>
	public void SetPosition(float yPos)
	{
		// Without the window transform, nothing is moved.
		Transform mTR = GetUIGameObject("g43_3_0_Window");
		if (mTR == null)
			return;

		// NOTE : 보정된 위치 계산. 삭제 X
		if ( UICamera.currentCamera )
		{
			Vector3 posv	= ( UICamera.currentCamera.WorldToViewportPoint( new Vector3(0f, yPos, 0f) ) );
			Debug.Log(posv);
		}
		Vector3 worldpos2 = new Vector3(0f, yPos, 0f);
		mTR.position = worldpos2;

		// The offset is applied in local space, after the world-space placement has been converted
		// by the parent transform.
		Vector3 pos = mTR.localPosition;

		if(pos.y - 120 < -150)
		{
			pos.y = pos.y + 120;
		}
		else
		{
			pos.y = pos.y - 120;
		}
		pos.x = -160;

		mTR.localPosition = pos;
	}
	#endregion Camera으로 서있는 위치 변경 시키기
	
	#region Tween Scale 조정
	/// <summary>
	/// Must be called before PlayTweenBtn, ResetTweenBtn or destruction of the popup, since all of
	/// them use the stored object.
	/// </summary>
	public void SetTweenBtn(GameObject btnObj)
	{
		mTweenBtn = btnObj;
	}
	
	public void PlayTweenBtn()
	{
		// The object must carry a UIPlayTween; Play(false) runs its tweens in the reverse
		// direction.
		UIPlayTween t = mTweenBtn.GetComponent<UIPlayTween>();
		t.Play(false);
	}
	#endregion Tween Scale 조정
}

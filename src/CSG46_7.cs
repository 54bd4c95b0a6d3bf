/*
 * Drives a raid-boss status panel: it resolves the current raid once, then feeds each named
 * control a localized label, sprite name or enabled state through callbacks looked up by control
 * name. OnMsg2 sets mRaidID from the latest raid of the nation group that the Nation table's
 * NAT_INDEX column gives for DungeonManager's JewelNationTID, and most callbacks read raid data
 * through that field. UpdateList fills a reusable grid with one row per participant, and the row
 * callbacks fill each cell from that row's keys. Buttons and a toggle send attack, summon and
 * player-info requests or open side dialogs, while a coroutine polls the selected troop's HP.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LanvoTra.PlayerData;

public class CSG46_7 : UIManager2
{
	/// <summary>
	/// Raid entry ID shared by the callbacks; 0 or below means not yet resolved, and until then
	/// every GetGuildRaidInfo(mRaidID) lookup falls back to empty text or a default sprite.
	/// </summary>
	private long		mRaidID	= 0;
	
	public CSG46_7()
	{
	}

	protected override void OnDestroy()
	{
		Release();
	}
	
	public override void OnBackButton()
	{
		// The selection is cleared and the "g46_12" dialog opened by the ban-skill toggle is
		// removed before the base handler runs, so neither outlives this panel.
		CSCharacterObjectInfoManager.Instance.DeSelectCurObject();

		TSingleton<UIPrefabManager>.Instance.UIDelete("g46_12");
		base.OnBackButton();
	}

	//-------------------------------------------------Start
	// UI Manager2 상속구현을 위해 필요한 함수들
	protected override void InitUIManager()
	{
		// Each control name is tied to a callback that returns its text or sprite name; the name
		// must match the control exactly or the callback is never reached.
		SpecialControlHandler.Add("g46_7_1_1_0_Label"		, Onxxx_TitleLabel);

		SpecialControlHandler.Add("g46_7_1_2_0_1_1_Sprite"	, Onxxx_RaidBossIcon);
		SpecialControlHandler.Add("g46_7_1_2_0_2_Name"		, Onxxx_RaidBossName);
		SpecialControlHandler.Add("g46_7_1_2_0_3_Power"		, Onxxx_RaidBossPower);
		SpecialControlHandler.Add("g46_7_1_2_0_4_HP"		, Onxxx_RaidBossHPSlider);

		// The attack and summon buttons get state callbacks here as well as click handlers in
		// InitButtonHandler; the callbacks decide visibility and enabled state.
		SpecialControlHandler.Add("g46_7_1_2_5_AttackBtn"	, Onxxx_g46_7_1_2_3_AttackBtn);
		SpecialControlHandler.Add("g46_7_1_2_5_0_Label"		, Onxxx_AttackBtnLabel);
		SpecialControlHandler.Add("g46_7_1_2_5_2_Amount"	, Onxxx_AttackItemAmount);
		SpecialControlHandler.Add("g46_7_1_2_6_SummonBtn"	, Onxxx_g46_7_1_2_4_SummonBtn);
		SpecialControlHandler.Add("g46_7_1_2_6_0_Label"		, Onxxx_SummonBtnLabel);

		SpecialControlHandler.Add("g46_7_1_2_1_1_1_0_Rank"	, Onxxx_RankColumnLabel);
		SpecialControlHandler.Add("g46_7_1_2_1_1_1_1_Name"	, Onxxx_NameColumnLabel);
		SpecialControlHandler.Add("g46_7_1_2_1_1_1_3_Level"	, Onxxx_LevelColumnLabel);
		SpecialControlHandler.Add("g46_7_1_2_1_1_1_4_Attempt"	, Onxxx_TryColumnLabel);
		SpecialControlHandler.Add("g46_7_1_2_1_1_1_5_Point"	, Onxxx_AccumDmgColumnLabel);
		SpecialControlHandler.Add("g46_7_1_2_1_1_1_6_Info"	, Onxxx_InfoColumnLabel);


		// These names belong to the grid row template, so the callbacks below run once per row
		// with that row's keys and parameters.
		SpecialControlHandler.Add("g46_7_1_2_1_0_1_0_0_0_BG"		, Onxxx_GridItemBG);
		SpecialControlHandler.Add("g46_7_1_2_1_0_1_0_0_1_Rank"	, Onxxx_RaidBossRank);
		SpecialControlHandler.Add("g46_7_1_2_1_0_1_0_0_2_Icon"	, Onxxx_PlayerPowerIcon);
		SpecialControlHandler.Add("g46_7_1_2_1_0_1_0_0_3_Name"	, Onxxx_PlayerName);
		SpecialControlHandler.Add("g46_7_1_2_1_0_1_0_0_5_Level"	, Onxxx_PlayerLevel);
		SpecialControlHandler.Add("g46_7_1_2_1_0_1_0_0_6_Attempt"	, Onxxx_RaidBossTry);
		SpecialControlHandler.Add("g46_7_1_2_1_0_1_0_0_7_AccDamage"	, Onxxx_RaidBossPoint);
		SpecialControlHandler.Add("g46_7_1_2_1_0_1_0_0_8_InfoBtn"	, Onxxx_PlayerInfoBtn);

		SpecialControlHandler.Add("g46_7_1_2_2_0_Label"	, Onxxx_RaidBossSummonerLabel);
		SpecialControlHandler.Add("g46_7_1_2_2_1_Icon"	, Onxxx_RaidSummonerPowerIcon);
		SpecialControlHandler.Add("g46_7_1_2_2_2_Name"	, Onxxx_RaidBossSummoner);

		SpecialControlHandler.Add("g46_7_1_2_3_0_Label"	, Onxxx_RaidBossSummonTimeLabel);
		SpecialControlHandler.Add("g46_7_1_2_3_1_Name"	, Onxxx_RaidBossSummonTime);

		SpecialControlHandler.Add("g46_7_1_2_4_0_Label"	, Onxxx_RaidBossLastLabel);
		SpecialControlHandler.Add("g46_7_1_2_4_1_Icon"	, Onxxx_RaidBossLastPowerIcon);
		SpecialControlHandler.Add("g46_7_1_2_4_2_Name"	, Onxxx_RaidBossLast);

		// Click and toggle handlers are registered after the control callbacks.
		InitButtonHandler();
		InitToggleHandler();
	}

	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		// Runs only while the ID is unresolved, so later messages keep the first raid found rather
		// than switching to a newer one.
		if(mRaidID <= 0)
		{
			// Group ID = NAT_INDEX of the Nation row keyed by JewelNationTID; the same lookup
			// repeats in several methods below.
			long jewelNationTID	= CSVDataParser.Instance.GetCSVIntData(
				"Nation"
				, "NAT_INDEX"
				, DungeonManager.Instance.JewelNationTID
				);

			CSRaidInfo.MyGuildRaidInfo raidInfo	= CSRaidInfo.Instance
				.GetLastRaidInfoByNationGID(jewelNationTID);
			if( raidInfo != null )
			{
				mRaidID	= raidInfo.REID;
			}
		}

		// mRaidID is assigned before the base dispatch, so anything the base runs from here
		// already sees the resolved ID.
		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}

	public void UpdateList()
	{
		// Returns quietly if the grid object or its UIReuseGrid component is missing.
		GameObject gameObject	= GetGameObject("g46_7_1_2_1_0_1_0_Grid");
		if( gameObject == null )
			return;

		UIReuseGrid uiReuseGrid	= gameObject.GetComponent<UIReuseGrid>();
		if( uiReuseGrid == null )
			return;

		// The grid is initialised once before items are cleared and added.
		if( !uiReuseGrid.IsInit() )
		{
			uiReuseGrid.InitData();
		}
		// Old rows are removed first so repeated calls don't append duplicates.
		uiReuseGrid.ClearItem(false);

		// This looks the raid up again by nation group instead of reading mRaidID, so the list
		// follows the latest raid for the group.
		long jewelNationTID	= CSVDataParser.Instance.GetCSVIntData(
			"Nation"
			, "NAT_INDEX"
			, DungeonManager.Instance.JewelNationTID
			);

		CSRaidInfo.MyGuildRaidInfo raidInfo	= CSRaidInfo.Instance
			.GetLastRaidInfoByNationGID(jewelNationTID);
		if( raidInfo != null )
		{
			// Each returned user ID becomes one row, in the order the list returns them.
			List<long> userAIDs	= raidInfo.GetMyGuildraidInfoUserDealPoint();

			for(int i = 0; i < userAIDs.Count; i++ )
			{
				UIReuseContentsData data	= new UIReuseContentsData();

				data.SetKeyValue(userAIDs[i]);
				data.SetKeyName(raidInfo.REID);
				// The row parameter is the 1-based position: first entry gets 1, second gets 2;
				// the row callbacks read it back as the rank.
				data.SetParam((i+1));

				uiReuseGrid.AddItem(data);
			}
			uiReuseGrid.UpdateAllCellData();
		}
		
		// Scroll position is reset even when no raid was found and the grid stayed empty.
		UIReuseScrollView uiReuseScrollView	= uiReuseGrid.GetComponentInParent<UIReuseScrollView>();
		if( uiReuseScrollView )
		{
			uiReuseScrollView.ResetPosition();
		}
	}

	protected void InitButtonHandler()
	{
		// Handlers are given as name strings, so each must match the private method's name
		// exactly, spelling included.
		EventButtonAdder("g46_7_1_1_1_CloseBtn",	"OnBackButton");

		// The row info button passes its own GameObject so the handler can read that row's keys.
		EventButtonAdder_ParamGameObject("g46_7_1_2_1_0_1_0_0_8_InfoBtn"
			, "OnClickPlayerInfoBtn");

		EventButtonAdder("g46_7_1_2_0_5_RewardBtn", "OnClicRewardInfoBtn");
		EventButtonAdder("g46_7_1_2_5_AttackBtn", "OnClickAttackBtn");
		EventButtonAdder("g46_7_1_2_6_SummonBtn", "OnClickSummonBtn");
	}

	protected void InitToggleHandler()
	{
		// Toggle handler with parameter 0; it receives the toggle's GameObject.
		EventToggleAdder("g46_7_1_2_7_BanSkill", "OnChangeBanSkill", 0);
	}

	private void OnClickPlayerInfoBtn(GameObject a_GO)
	{
		UIContents uiContents			= a_GO.GetComponent<UIContents>();
		if( uiContents != null)
		{
			// The row's key value is the player's ID; values of 0 or more send a scout request.
			long playerAID	= uiContents.GetKeyValue();
			if( playerAID >= 0 )
			{
				CSGameConnector.Instance.RequestScoutUserInfo(playerAID);
			}
		}
	}

	private void OnClicRewardInfoBtn()
	{
		CSRaidInfo.MyGuildRaidInfo raidInfo	= CSRaidInfo.Instance
			.GetGuildRaidInfo(mRaidID);
		if( raidInfo != null )
		{
			// Opens the "g46_10" dialog for the raid's troop position; nothing opens while no raid
			// is resolved.
			long troopPosID					= raidInfo.TroopPosID;

			CSG46_10 dlg		= (CSG46_10)TSingleton<UIPrefabManager>.Instance
				.UIOpen("g46_10", true, false);
			dlg.InitUI(troopPosID, 1);
		}
	}

	private void OnClickAttackBtn()
	{
		long nationID		= DungeonManager.Instance.JewelNationTID;
		long nationGroupID	= CSVDataParser.Instance.GetCSVIntData(
			"Nation"
			, "NAT_INDEX"
			, DungeonManager.Instance.JewelNationTID
			);

		// The attack order is issued only when the formation check with argument 30 passes.
		if( TSingleton<CSUIManagerUtils>.Instance.OnCheckSquadFormationState(30) )
		{
			OnCheckSquadFormationStateConfirm();
		}
	}

	private void OnClickSummonBtn()
	{
		long nationID		= DungeonManager.Instance.JewelNationTID;
		long nationGroupID	= CSVDataParser.Instance.GetCSVIntData(
			"Nation"
			, "NAT_INDEX"
			, DungeonManager.Instance.JewelNationTID
			);

		// Same 10000 threshold as the summon button's state callback; both compare it to the
		// reputation value read with ID 10808.
		int cost	= 10000;

		int rp		= 0;
		// Missing reputation leaves rp at 0, which is below the threshold, so no request is sent.
		CSReputation reputation	= CSPlayer.Instance.GetPlayerNation().GetReputation(nationGroupID);
		if( reputation != null )
		{
			rp			= (int)reputation.GetVarValue(10808);
		}
		// Example: rp 9999 sends nothing and leaves the panel open; rp 10000 sends the summon
		// request.
		if( rp >= cost )
		{
			TSingleton<CSGamePacket>.Instance.RequestSummonRaid(nationGroupID);

			// The panel removes itself by its GameObject name after the request.
			TSingleton<UIPrefabManager>.Instance.UIDelete(this.name);
		}
	}

	public void OnCheckSquadFormationStateConfirm()
	{
		CSCharacterObjectInfoManager.Instance.AttackTroopsObject();
	}

	private void OnChangeBanSkill(int a_Param, GameObject a_GO)
	{
		if( a_GO != null )
		{
			UIToggle uiToggle = a_GO.GetComponent<UIToggle>();
			if( uiToggle != null )
			{
				CSRaidInfo.MyGuildRaidInfo raidInfo	= CSRaidInfo.Instance
					.GetGuildRaidInfo(mRaidID);
				if( raidInfo != null )
				{
					long troopPosID		= raidInfo.TroopPosID;
					// Checked on: opens "g46_12" for the raid's troop position; checked off:
					// removes it. Nothing happens while no raid is resolved.
					if( uiToggle.value )
					{
						CSG46_12 dlg	= (CSG46_12)TSingleton<UIPrefabManager>.Instance
							.UIOpen("g46_12", true, false);
						dlg.InitUI(troopPosID, 1);
					}
					else
					{
						TSingleton<UIPrefabManager>.Instance
							.UIDelete("g46_12");
					}
				}
			}
		}
	}

	private string Onxxx_TitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType		= ScriptNameType.StringName;

		string result	= string.Empty;

		long jewelNationTID	= CSVDataParser.Instance.GetCSVIntData(
			"Nation"
			, "NAT_INDEX"
			, DungeonManager.Instance.JewelNationTID
			);
		// A group ID of 0 or less leaves the title empty.
		if( jewelNationTID > 0 )
		{
			// Summon raids and ordinary raids use different localized formats; both take the group
			// name as {0}.
			bool isSummonRaid	= DungeonManager.Instance.IsSummonRaidByNationGID(jewelNationTID);

			string nationGroupName	= CSVDataParser.Instance.GetKoreanName(
				"NationGroup"
				, "NATG_NAME"
				, jewelNationTID
				);

			if( isSummonRaid )
			{
				result	= CSUtils.GetLocalString("CSG46_7__15");
			}
			else
			{
				result	= CSUtils.GetLocalString("CSG46_7__1");
			}

			// The NationGroup name is looked up by the NAT_INDEX value, not by JewelNationTID
			// itself.
			result	= string.Format(result, nationGroupName);
		}

		return result;
	}

	/// <summary>
	/// Returns a fixed localized string, as the next one does.
	/// </summary>
	private string Onxxx_ExchangeLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType		= ScriptNameType.StringName;

		string result	= CSUtils.GetLocalString("CSG46_6__2");
		return result;
	}

	private string Onxxx_BtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType		= ScriptNameType.StringName;

		string result	= CSUtils.GetLocalString("CSG46_6__3");
		return result;
	}

	private string Onxxx_g46_7_1_2_3_AttackBtn(GameObject cgo, long KeyVar, long keyValue
		, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType					= ScriptNameType.None;
		string result				= string.Empty;

		long jewelNationTID			= CSVDataParser.Instance.GetCSVIntData(
			"Nation"
			, "NAT_INDEX"
			, DungeonManager.Instance.JewelNationTID
			);
		bool isSummonRaid			= DungeonManager.Instance.IsSummonRaidByNationGID(jewelNationTID);
		// The attack button is shown only for summon raids; the summon button uses the opposite
		// test.
		cgo.SetActive(isSummonRaid);

		return result;
	}

	private string Onxxx_AttackBtnLabel(GameObject cgo, long KeyVar, long keyValue
		, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType					= ScriptNameType.StringName;
		string result				= CSUtils.GetLocalString("CSG46_7__12");
		return result;
	}

	/// <summary>
	/// Shows the troop position's TPOS_NEED_ORDER value as formatted currency, or an empty string
	/// without a raid.
	/// </summary>
	private string Onxxx_AttackItemAmount(GameObject cgo, long KeyVar, long keyValue
		, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType					= ScriptNameType.StringName;
		string result				= string.Empty;

		CSRaidInfo.MyGuildRaidInfo raidInfo	= CSRaidInfo.Instance
			.GetGuildRaidInfo(mRaidID);
		if( raidInfo != null )
		{
			long troopPosID					= raidInfo.TroopPosID;
			long needOrder					= CSVDataParser.Instance.GetCSVIntData(
				"TroopsPosition"
				, "TPOS_NEED_ORDER"
				, troopPosID
				);
			result							= CSUtils.Instance.GetString_Currency(needOrder);
		}

		return result;
	}

	private string Onxxx_g46_7_1_2_4_SummonBtn(GameObject cgo, long KeyVar, long keyValue
		, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType					= ScriptNameType.None;
		string result				= string.Empty;

		long jewelNationTID					= CSVDataParser.Instance.GetCSVIntData(
			"Nation"
			, "NAT_INDEX"
			, DungeonManager.Instance.JewelNationTID
			);
		bool isSummonRaid			= DungeonManager.Instance.IsSummonRaidByNationGID(jewelNationTID);
		// Visible only when the current raid is not a summon raid.
		cgo.SetActive(!isSummonRaid);

		// The cost check runs only for the visible button; a hidden button keeps its previous
		// enabled state.
		if( cgo.activeSelf )
		{
			int cost	= 10000;

			int rp		= 0;
			CSReputation reputation	= CSPlayer.Instance.GetPlayerNation().GetReputation(jewelNationTID);
			if( reputation != null )
			{
				rp			= (int)reputation.GetVarValue(10808);
			}
			// Below the threshold the button is disabled; at or above it this code leaves the
			// state unchanged rather than re-enabling it.
			if( rp < cost )
			{
				TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, false);
			}
		}

		return result;
	}

	private string Onxxx_SummonBtnLabel(GameObject cgo, long KeyVar, long keyValue
		, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType					= ScriptNameType.StringName;
		string result				= CSUtils.GetLocalString("CSG46_7__13");
		return result;
	}

	private string Onxxx_RaidBossIcon(GameObject cgo, long KeyVar, long keyValue
		, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType					= ScriptNameType.ImageName;
		string result				= string.Empty;

		// This sprite name is the fallback when there is no raid or the troop position has no
		// general.
		result						= "CMD_00208_MR";

		CSRaidInfo.MyGuildRaidInfo raidInfo	= CSRaidInfo.Instance
			.GetGuildRaidInfo(mRaidID);
		if( raidInfo != null )
		{
			long troopPosID					= raidInfo.TroopPosID;
			long generalTID					= CSVDataParser.Instance.GetCSVIntData(
				"TroopsPosition"
				, "TPOS_GENERAL_CMD"
				, troopPosID
				);
			// A general ID of 0 or less keeps the fallback portrait.
			if( generalTID > 0 )
			{
				result						= CSVDataParser.Instance.GetCSVData(
					"CommanderTID"
					, "CMD_PORTRAIT_MR"
					, generalTID
					);
			}
		}

		return result;
	}

	/// <summary>
	/// The name comes from the general in the troop position's TPOS_GENERAL_CMD column; without one
	/// the label is empty.
	/// </summary>
	private string Onxxx_RaidBossName(GameObject cgo, long KeyVar, long keyValue
		, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType					= ScriptNameType.StringName;
		string result				= string.Empty;

		CSRaidInfo.MyGuildRaidInfo raidInfo	= CSRaidInfo.Instance
			.GetGuildRaidInfo(mRaidID);
		if( raidInfo != null )
		{
			long troopPosID					= raidInfo.TroopPosID;
			long generalTID					= CSVDataParser.Instance.GetCSVIntData(
				"TroopsPosition"
				, "TPOS_GENERAL_CMD"
				, troopPosID
				);
			if( generalTID > 0 )
			{
				result						= CSCMDBasicInfo.Instance
					.GetCMDName_BYTID(generalTID);
			}
		}

		return result;
	}

	private string Onxxx_RaidBossPower(GameObject cgo, long KeyVar, long keyValue
		, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType					= ScriptNameType.StringName;
		string result				= string.Empty;

		CSRaidInfo.MyGuildRaidInfo raidInfo	= CSRaidInfo.Instance
			.GetGuildRaidInfo(mRaidID);
		if( raidInfo != null )
		{
			long troopPosID					= raidInfo.TroopPosID;
			long power						= CSVDataParser.Instance.GetCSVIntData(
				"TroopsPosition"
				, "TPOS_POWER"
				, troopPosID
				);
			result						= CSUtils.Instance.GetString_Currency(power);

			// The currency-formatted power is inserted as {0} into a localized format.
			result						= string.Format(CSUtils.GetLocalString("CSG38_3__21"), result);
		}

		return result;
	}

	private string Onxxx_RaidBossHPSlider(GameObject cgo, long KeyVar, long keyValue
		, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType	= ScriptNameType.None;
		string result	= string.Empty;

		// The HP shown is that of the currently selected object, not a raid field.
		long objID		= CSCharacterObjectInfoManager.Instance.SelectObectID;

		// Any earlier poll is stopped first so only one loop updates the slider; string-based
		// StopCoroutine works only with string-based StartCoroutine, as used here.
		StopCoroutine("UpdateHP");
		DunTroopsObject toObj	= DungeonManager.Instance.GetDunTroopsObject(objID);
		if( toObj != null )
		{
			StartCoroutine("UpdateHP", objID);
		}

		return result;
	}

	/// <summary>
	/// Polls until the coroutine is stopped; any missing object or component ends it before the
	/// loop.
	/// </summary>
	private IEnumerator UpdateHP(long a_TargetTOID)
	{
		DunTroopsObject toObj	= DungeonManager.Instance.GetDunTroopsObject(a_TargetTOID);
		if( toObj == null)
			yield break;

		GameObject hpSliderObj	= GetGameObject("g46_7_1_2_0_4_HP");
		if( hpSliderObj == null )
			yield break;

		GameObject hpValueObj	= GetGameObject("g46_7_1_2_0_4_2_Value");
		if( hpValueObj == null )
			yield break;
		
		UISlider slider	= hpSliderObj.GetComponent<UISlider>();
		if( slider == null )
			yield break;

		UILabel label	= hpValueObj.GetComponent<UILabel>();
		if( label == null )
			yield break;

		// The value is treated as a whole percent from 0 to 100.
		long hp			= toObj.GetVarValue(16309); //DY_HP_PERCENT
		WaitForSeconds waitSeconds	= new WaitForSeconds(0.3f);
		while( toObj != null )
		{
			hp	= toObj.GetVarValue(16309); //DY_HP_PERCENT

			// Float division: hp 45 gives slider value 0.45 and label "45%".
			slider.value	= (hp/100.0f);
			label.text		= hp+"%";

			// One WaitForSeconds instance is reused for each 0.3 second wait.
			yield return waitSeconds;
		}

		yield return null;
	}

	/// <summary>
	/// The summoner's last max power picks a power-tier sprite; empty without raid info.
	/// </summary>
	private string Onxxx_RaidSummonerPowerIcon(GameObject cgo, long KeyVar, long keyValue
		, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType					= ScriptNameType.ImageName;
		string result				= string.Empty;

		CSRaidInfo.MyGuildRaidInfo raidInfo	= CSRaidInfo.Instance
			.GetGuildRaidInfo(mRaidID);
		if( raidInfo != null )
		{
			long callerAID					= raidInfo.CallerAID;
			long power						= CSPlayer.Instance.GetLastMaxPower(callerAID);
			result							= TSingleton<CSUtilManager>.Instance
				.GetPowerSpriteName(power);
		}

		return result;
	}

	private string Onxxx_RaidBossSummonerLabel(GameObject cgo, long KeyVar, long keyValue
		, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType					= ScriptNameType.StringName;
		string result				= CSUtils.GetLocalString("CSG46_7__2");
		return result;
	}

	/// <summary>
	/// Shows the summoner's player name from the raid's CallerAID.
	/// </summary>
	private string Onxxx_RaidBossSummoner(GameObject cgo, long KeyVar, long keyValue
		, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType					= ScriptNameType.StringName;
		string result				= string.Empty;

		CSRaidInfo.MyGuildRaidInfo raidInfo	= CSRaidInfo.Instance
			.GetGuildRaidInfo(mRaidID);
		if( raidInfo != null )
		{
			long callerAID					= raidInfo.CallerAID;
			result							= CSUsersInfo.Instance.GetPlayerName(callerAID);
		}
		
		return result;
	}

	private string Onxxx_RaidBossSummonTimeLabel(GameObject cgo, long KeyVar, long keyValue
		, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType					= ScriptNameType.StringName;
		string result				= CSUtils.GetLocalString("CSG46_7__3");
		return result;
	}

	private string Onxxx_RaidBossSummonTime(GameObject cgo, long KeyVar, long keyValue
		, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType					= ScriptNameType.StringName;
		string result				= string.Empty;

		CSRaidInfo.MyGuildRaidInfo raidInfo	= CSRaidInfo.Instance
			.GetGuildRaidInfo(mRaidID);
		if( raidInfo != null )
		{
			long spawnTime				= raidInfo.spawnTime;
			// Formats the spawn time as two-digit month/day, a comma, then 24-hour hours:minutes.
			result						= string.Format("{0:MM/dd, HH:mm}",
									CSUtils.GetConvertedDateTimeFromLong(spawnTime));
		}
		
		return result;
	}

	private string Onxxx_RaidBossLastLabel(GameObject cgo, long KeyVar, long keyValue
		, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType					= ScriptNameType.StringName;
		string result				= CSUtils.GetLocalString("CSG46_7__4");
		return result;
	}

	private string Onxxx_RaidBossLast(GameObject cgo, long KeyVar, long keyValue
		, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType					= ScriptNameType.StringName;
		string result				= string.Empty;

		CSRaidInfo.MyGuildRaidInfo raidInfo	= CSRaidInfo.Instance
			.GetGuildRaidInfo(mRaidID);
		if( raidInfo != null )
		{
			long lastAID				= raidInfo.LastAID;
			// A last-attacker ID of 0 or less shows "-", while missing raid info leaves the label
			// empty.
			if( lastAID > 0 )
			{
				result					= CSUsersInfo.Instance.GetPlayerName(lastAID);
			}
			else
			{
				result					= "-";
			}
		}

		return result;
	}

	/// <summary>
	/// No sprite is returned when there is no last attacker, matching the "-" in the name label.
	/// </summary>
	private string Onxxx_RaidBossLastPowerIcon(GameObject cgo, long KeyVar, long keyValue
		, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType					= ScriptNameType.ImageName;
		string result				= string.Empty;

		CSRaidInfo.MyGuildRaidInfo raidInfo	= CSRaidInfo.Instance
			.GetGuildRaidInfo(mRaidID);
		if( raidInfo != null )
		{
			long lastAID				= raidInfo.LastAID;
			if( lastAID > 0 )
			{
				long power				= CSPlayer.Instance.GetLastMaxPower(lastAID);
				result					= TSingleton<CSUtilManager>.Instance
					.GetPowerSpriteName(power);
			}
		}
		
		return result;
	}

	/// <summary>
	/// The column header callbacks each return one fixed localized string.
	/// </summary>
	private string Onxxx_RankColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType		= ScriptNameType.StringName;

		string result	= string.Empty;

		result			= CSUtils.GetLocalString("CSG46_7__5");

		return result;
	}

	private string Onxxx_NameColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType		= ScriptNameType.StringName;

		string result	= string.Empty;

		result			= CSUtils.GetLocalString("CSG46_7__6");

		return result;
	}

	/// <summary>
	/// This header and the reward header below return text in the same way.
	/// </summary>
	private string Onxxx_ForceColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType		= ScriptNameType.StringName;

		string result	= string.Empty;

		result			= CSUtils.GetLocalString("CSG46_7__7");

		return result;
	}

	private string Onxxx_LevelColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType		= ScriptNameType.StringName;

		string result	= string.Empty;

		result			= CSUtils.GetLocalString("CSG46_7__8");

		return result;
	}

	private string Onxxx_TryColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType		= ScriptNameType.StringName;

		string result	= string.Empty;

		result			= CSUtils.GetLocalString("CSG46_7__9");

		return result;
	}

	private string Onxxx_AccumDmgColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType		= ScriptNameType.StringName;

		string result	= string.Empty;

		result			= CSUtils.GetLocalString("CSG46_7__10");

		return result;
	}

	private string Onxxx_InfoColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType		= ScriptNameType.StringName;

		string result	= string.Empty;

		result			= CSUtils.GetLocalString("CSG46_7__11");

		return result;
	}

	private string Onxxx_RewardColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType		= ScriptNameType.StringName;

		string result	= string.Empty;

		result			= CSUtils.GetLocalString("CSG46_7__14");

		return result;
	}


	private string Onxxx_RaidBossRank(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType	= ScriptNameType.StringName;

		string result	= string.Empty;

		// keyValue must be a positive player ID and xxxPar must carry the rank; otherwise the cell
		// stays empty.
		if( keyValue > 0 && xxxPar != null && xxxPar.Count > 0 )
		{
			long rank				= xxxPar[0];
			// The rank is followed by a localized suffix, e.g. rank 3 shows "3" plus that suffix.
			result					= rank.ToString() + CSUtils.GetLocalString("CSG31_1__22");
		}

		return result;
	}

	private string Onxxx_RaidBossTry(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType	= ScriptNameType.StringName;

		string result	= string.Empty;

		// Both keys must be positive; they are passed as the raid and user identifiers of the
		// deal-point record.
		if( KeyVar > 0 && keyValue > 0 )
		{
			CSRaidInfo.MyGuildRaidUserDealPoint dealPointInfo	= CSRaidInfo.Instance
				.GetMyGuildRaidUserDealPoint(KeyVar, keyValue);

			long attackCount	= 0;
			// A missing record shows "0" rather than an empty cell.
			if( dealPointInfo != null )
			{
				attackCount		= dealPointInfo.attackCount;
			}

			result				= attackCount.ToString();
		}

		return result;
	}

	/// <summary>
	/// Same lookup as the attempt column, but shows the deal point formatted as currency.
	/// </summary>
	private string Onxxx_RaidBossPoint(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType	= ScriptNameType.StringName;

		string result	= string.Empty;

		if( KeyVar > 0 && keyValue > 0 )
		{
			CSRaidInfo.MyGuildRaidUserDealPoint dealPointInfo	= CSRaidInfo.Instance
				.GetMyGuildRaidUserDealPoint(KeyVar, keyValue);

			long dealPoint		= 0;
			if( dealPointInfo != null )
			{
				dealPoint		= dealPointInfo.dealPoint;
			}

			result				= CSUtils.Instance.GetString_Currency(dealPoint);
		}

		return result;
	}

	private string Onxxx_PlayerInfoBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType					= ScriptNameType.None;

		string result	= string.Empty;

		// The info button is disabled on the player's own row and enabled on every other row, so
		// reused cells are reset either way.
		if( keyValue > 0 && keyValue == CSPlayer.Instance.GetMyAID() )
		{
			TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, false);
		}
		else
		{
			TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, true);
		}

		return result;
	}

	private string Onxxx_GridItemBG(GameObject cgo, long KeyVar, long keyValue
		, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType	= ScriptNameType.ImageName;

		string result	= string.Empty;

		if( xxxPar != null && xxxPar.Count > 0 )
		{
			long rank				= xxxPar[0];

			// Alternating background: rank 2 gets the sprite, rank 3 gets an empty name.
			if( (rank % 2) == 0 )
			{
				result		= "DungeonJewelry_1039";
			}
		}

		return result;
	}
	/// <summary>
	/// Each row's power icon comes from that player's last max power.
	/// </summary>
	private string Onxxx_PlayerPowerIcon(GameObject cgo, long KeyVar, long keyValue
		, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType					= ScriptNameType.ImageName;
		string result				= string.Empty;

		if( keyValue > 0 )
		{
			long power						= CSPlayer.Instance.GetLastMaxPower(keyValue);
			result							= TSingleton<CSUtilManager>.Instance
				.GetPowerSpriteName(power);
		}

		return result;
	}

	private string Onxxx_PlayerName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType		= ScriptNameType.StringName;

		string result	= string.Empty;

		if( keyValue > 0 )
		{
			result		= CSUsersInfo.Instance.GetPlayerName(keyValue);
		}

		return result;
	}

	/// <summary>
	/// Always returns an empty string.
	/// </summary>
	private string Onxxx_PlayerForce(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType		= ScriptNameType.StringName;

		string result	= string.Empty;

		return result;
	}

	/// <summary>
	/// Level is shown as a number; key values of 0 or less leave the cell empty.
	/// </summary>
	private string Onxxx_PlayerLevel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType		= ScriptNameType.StringName;

		string result	= string.Empty;

		if( keyValue > 0 )
		{
			result		= CSUsersInfo.Instance.GetPlayerLevel(keyValue).ToString();
		}

		return result;
	}

	private string Onxxx_PlayerRewardIcon(GameObject cgo, long KeyVar, long keyValue
		, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType		= ScriptNameType.ImageName;

		string result	= string.Empty;

		// Maps the row's rank to a reward tier, then the tier to a sprite; unmatched ranks give
		// tier 0 and no icon.
		if( keyValue > 0 && xxxPar != null && xxxPar.Count > 0 )
		{
			long playerRank			= xxxPar[0];
			int rewardRank			= GetRewardRank(playerRank);

			result					= GetRewardIcon(rewardRank);
		}

		return result;
	}

	/// <summary>
	/// Returns the 1-based position, within the reward rows for the raid's troop position, of the
	/// first row whose rank range contains playerRank, or 0 if none does.
	/// </summary>
	private int GetRewardRank(long playerRank)
	{
		int result				= 0;

		CSRaidInfo.MyGuildRaidInfo raidInfo	= CSRaidInfo.Instance
			.GetGuildRaidInfo(mRaidID);
		if( raidInfo != null )
		{
			long troopPosID		= raidInfo.TroopPosID;
			List<long> indexs	= CSVDataParser.Instance
				.GetColumnSameList("RaidRandomReward", "RAIDRANDOM_REWARD_TPOS_ID"
				, troopPosID.ToString());

			// Skipped rows still count toward the position: with rows [type 1, type 0 range 1–3],
			// rank 2 gives tier 2, not 1.
			for( int i = 0; i < indexs.Count; i++ )
			{
				long idx			= indexs[i];

				long rankType		= CSVDataParser.Instance.GetCSVIntData(
					"RaidRandomReward"
					, "RAIDRANDOM_REWARD_RANK_TYPE"
					, idx
					);
				long rankFrom		= CSVDataParser.Instance.GetCSVIntData(
					"RaidRandomReward"
					, "RAIDRANDOM_REWARD_RANK_FROM"
					, idx
					);
				long rankTo			= CSVDataParser.Instance.GetCSVIntData(
					"RaidRandomReward"
					, "RAIDRANDOM_REWARD_RANK_TO"
					, idx
					);

				// Only rows with rank type 0 are considered.
				if( rankType != 0 )
					continue;

				// Both ends are inclusive, so a range of 1–3 matches ranks 1, 2 and 3.
				if( rankFrom <= playerRank && playerRank <= rankTo )
				{
					result				= (i+1);
					break;
				}
			}
		}

		return result;
	}

	private string GetRewardIcon(int rewardRank)
	{
		string result	= string.Empty;

		// Tiers 1 to 5 have sprites; any other value, including 0, returns an empty string.
		switch( rewardRank )
		{
		case 1:
			result	= "UI_1829";
			break;
		case 2:
			result	= "UI_1830";
			break;
		case 3:
			result	= "UI_1831";
			break;
		case 4:
			result	= "UI_1885";
			break;
		case 5:
			result	= "UI_1886";
			break;
		default:
			break;
		}

		return result;
	}
}

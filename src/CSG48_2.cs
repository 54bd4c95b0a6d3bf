/*
 * Drives a guild-war dungeon screen. It maps control names to handlers that fill labels, sprites
 * and gauges, and binds buttons to packet requests and to target selection. Timer coroutines keep
 * the countdown, the two guild gauges and two command buttons current. Handlers read their data
 * from DungeonManager, GuildManager, the player and CSV tables each time they run, and the
 * selection-panel handlers find their troop object through the keyValue they receive. InitUI runs
 * after the screen opens: it hides the selection panel, fills the buff list and starts the timers,
 * while OpenSelectInfo and CloseSelectInfo show and hide the panel for one chosen object.
 */
using LanvoTra;
using LanvoTra.PlayerData;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class CSG48_2 : UIManager2 {

	//__________________________Base class override method Area_________________________________//
	override protected void OnDestroy() {
		Release();
	}

	/// <summary>
	/// Left empty, so the back button has no effect on this screen.
	/// </summary>
	override public void OnBackButton() {
	}

	/// <summary>
	/// Runs the base setup first, then maps control names to handler methods. The controls are
	/// looked up by these exact names. Going by how each handler builds its result, StringName
	/// results are label texts, ImageName results are sprite names, and handlers returning None
	/// have already changed the control themselves and return an empty string.
	/// </summary>
	override protected void InitUIManager() {
		base.InitUIManager();

		// 위침공 스페셜처리...
		SpecialControlHandler.Add("g48_2_0_0_0_Label", Onxxx_g48_2_0_0_0_Label);
		SpecialControlHandler.Add("g48_2_0_1_1_GuildName", Onxxx_g48_2_0_1_1_GuildName);
		SpecialControlHandler.Add("g48_2_0_2_1_GuildName", Onxxx_g48_2_0_2_1_GuildName);

		// One gauge per team: the 0_1 path reads the attacking team and the 0_2 path reads the
		// defending team.
		SpecialControlHandler.Add("g48_2_0_1_0_Gauge", Onxxx_g48_2_0_1_0_Gauge);
		SpecialControlHandler.Add("g48_2_0_2_0_Gauge", Onxxx_g48_2_0_2_0_Gauge);

		SpecialControlHandler.Add("g48_2_2_0_0_0_Label", Onxxx_g48_2_2_0_0_0_Label);
		SpecialControlHandler.Add("g48_2_2_0_1_0_Label", Onxxx_g48_2_2_0_1_0_Label);
		SpecialControlHandler.Add("g48_2_2_0_2_0_Label", Onxxx_g48_2_2_0_2_0_Label);
		SpecialControlHandler.Add("g48_2_2_1_0_0_Label", Onxxx_g48_2_2_1_0_0_Label);
		SpecialControlHandler.Add("g48_2_2_1_1_0_Label", Onxxx_g48_2_2_1_1_0_Label);

		SpecialControlHandler.Add("g48_2_1_0_0_BG", Onxxx_g48_2_1_0_0_BG);				//_1040, _1039
		// The g48_2_1_0_* handlers fill the selection panel, and each looks up the chosen troop
		// object from its keyValue.
		SpecialControlHandler.Add("g48_2_1_0_1_Icon", Onxxx_g48_2_1_0_1_Icon);
		SpecialControlHandler.Add("g48_2_1_0_2_Position", Onxxx_g48_2_1_0_2_Position);
		SpecialControlHandler.Add("g48_2_1_0_3_Name", Onxxx_g48_2_1_0_3_Name);
		SpecialControlHandler.Add("g48_2_1_0_4_AttackBtn", Onxxx_g48_2_1_0_4_AttackBtn);
		SpecialControlHandler.Add("g48_2_1_0_4_0_Label", Onxxx_g48_2_1_0_4_0_Label);

		// Icon of one buff-list cell, whose keyValue is a buff id set by UpdateBuffList.
		SpecialControlHandler.Add("g48_2_1_1_0_1_Icon", Onxxx_g48_2_1_1_0_1_Icon);
		InitButtonHandler();
	}

	/// <summary>
	/// Each button is bound by its handler's name given as a string, so these strings and the
	/// OnClick_ method names must stay identical.
	/// </summary>
	protected void InitButtonHandler() {
		EventButtonAdder("g48_2_2_0_0_ReservistBtn", "OnClick_ReservistBtn");
		EventButtonAdder("g48_2_2_0_1_SummonBtn", "OnClick_SummonBtn");
		EventButtonAdder("g48_2_2_0_2_RankBtn", "OnClick_RankBtn");
		EventButtonAdder("g48_2_2_2_ChatBtn", "OnClick_ChatBtn");

		EventButtonAdder("g48_2_2_1_0_SearchBtn", "OnClick_SearchBtn");
		EventButtonAdder("g48_2_2_1_1_CancelBtn", "OnClick_CancelBtn");

		EventButtonAdder("g48_2_1_0_4_AttackBtn", "OnClick_AttackBtn");
	}

	//__________________________EventButtonHandler_________________________________//
	void OnClick_ReservistBtn() {
		// Only sends the request; the button's enabled state and cooldown caption are driven by
		// UpdateReservistBtn.
		TSingleton<CSGamePacket>.Instance.RequestGWarReservist();
	}

	void OnClick_SummonBtn() {
		TSingleton<CSGamePacket>.Instance.RequestGWarSummonSupply();

	}

	void OnClick_RankBtn() {
		// InitUI runs before UpdateWinner on the opened ranking screen, and both are skipped when
		// UIOpen returns nothing.
		CSG48_5 nextObj = (CSG48_5)TSingleton<UIPrefabManager>.Instance.UIOpen("g48_5", true);
		if (nextObj != null) {
			nextObj.InitUI();
			nextObj.UpdateWinner();
		}
	}

	void OnClick_ChatBtn() {
		CSChatManager.Instance.Set_Active_ChatUI(true);
	}

	void OnClick_SearchBtn() {
		if (CSUtils.IsDebug()) {
			UnityEngine.Debug.LogError("가까운 적 선택 버튼");
		}

		CSCharacterObjectInfoManager.Instance.SelectNearestObject();
	}

	void OnClick_CancelBtn() {
		// Deselects first and then hides the panel, so the panel is not left open for an object
		// that is no longer selected.
		CSCharacterObjectInfoManager.Instance.DeSelectCurObject();
		CloseSelectInfo();
	}

	void OnClick_AttackBtn() {
		// The attack request is issued before the panel is hidden, and the panel closes
		// unconditionally afterwards.
		CSCharacterObjectInfoManager.Instance.AttackTroopsObject();
		CloseSelectInfo();
	}

	//__________________________SpecialControlHandler_________________________________//
	string Onxxx_g48_2_0_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {		// 상수
		resultType = ScriptNameType.StringName;
		String strResult = string.Empty;
		// Remaining seconds until GWarDunRemainTime are clamped at zero and added to a default
		// DateTime so the mm:ss format can print them. For example, 125 seconds left gives 02:05,
		// and once the time has passed the label shows 00:00.
		TimeSpan diffTime = GuildManager.Instance.GWarDunRemainTime.Subtract(TSingleton<CSTimeManager>.Instance.GetCurSyncTime());
		double   diffSec  = Math.Max(0.0, diffTime.TotalSeconds);
		DateTime diffDate = new DateTime().AddSeconds(diffSec);
		strResult = String.Format("{0:mm:ss}", diffDate);
		return strResult;
	}

	string Onxxx_g48_2_0_1_1_GuildName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {		// 상수
		resultType = ScriptNameType.StringName;
		String strResult = string.Empty;

		// Returns an empty string unless the attacking team has a positive guild id and
		// GuildManager knows that guild.
		long guildID = DungeonManager.Instance.GetDunTeamGuildID(DungeonTeamType.T_GWAR_ATT);
		if (guildID > 0) {
			Guild guild = GuildManager.Instance.Find_Guild(guildID);
			if (guild != null) {
				strResult = guild.Name;
			}
		}
		return strResult;
	}

	string Onxxx_g48_2_0_2_1_GuildName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {		// 상수
		resultType = ScriptNameType.StringName;
		String strResult = string.Empty;

		// Same lookup as the attacking-guild handler, but for the defending team.
		long guildID = DungeonManager.Instance.GetDunTeamGuildID(DungeonTeamType.T_GWAR_DEF);
		if (guildID > 0) {
			Guild guild = GuildManager.Instance.Find_Guild(guildID);
			if (guild != null) {
				strResult = guild.Name;
			}
		}

		return strResult;
	}

	string Onxxx_g48_2_0_1_0_Gauge(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {            // 상수
		// Returns None with an empty string because it writes the progress bar and its label
		// directly.
		resultType = ScriptNameType.None;
		String strResult = string.Empty;

		long guildID = DungeonManager.Instance.GetDunTeamGuildID(DungeonTeamType.T_GWAR_ATT);
		if (guildID > 0) {
			Guild guild = GuildManager.Instance.Find_Guild(guildID);
			if (guild != null) {
				// val max = 100% = 500,000
				long maxVal = 500000;

				// val now
				long nowVal = 0;
				guild.GetData(18020, out nowVal);
				// A negative reading is shown as 0 out of 1, so the bar targets 0.
				if (nowVal < 0) {
					nowVal = 0;
					maxVal = 1;
				}
				// Values above the maximum are capped, so the ratio never exceeds 1. For example,
				// 125000 gives a target of 0.25.
				if (nowVal > maxVal) {
					nowVal = maxVal;
				}

				UIProgressBar uiGauge = cgo.GetComponent<UIProgressBar>();
				// Nothing is drawn if the control has no UIProgressBar. The text goes to the first
				// UILabel under the gauge and shows both numbers formatted by GetString_Currency.
				if (!!uiGauge) {
					float curValue = uiGauge.value;
					float maxValue = (float)nowVal / (float)maxVal;
					UpdateProgressBar(cgo, curValue, maxValue, 0.5f, 0.0f);

					UILabel uiLabel = cgo.GetComponentInChildren<UILabel>();
					if (!!uiLabel) {
						uiLabel.text = CSUtils.Instance.GetString_Currency(nowVal) + "/" + CSUtils.Instance.GetString_Currency(maxVal);
					}
				}
			}
		}

		return strResult;
	}

	string Onxxx_g48_2_0_2_0_Gauge(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {              // 상수
		resultType = ScriptNameType.None;
		String strResult = string.Empty;

		// Defending-team twin of the attacking gauge, with the same 18020 key, the same clamping
		// and the same label format.
		long guildID = DungeonManager.Instance.GetDunTeamGuildID(DungeonTeamType.T_GWAR_DEF);
		if (guildID > 0) {
			Guild guild = GuildManager.Instance.Find_Guild(guildID);
			if (guild != null) {
				// val max = 100% = 500,000
				long maxVal = 500000;

				// val now
				long nowVal = 0;
				guild.GetData(18020, out nowVal);
				if (nowVal < 0) {
					nowVal = 0;
					maxVal = 1;
				}
				if (nowVal > maxVal) {
					nowVal = maxVal;
				}

				UIProgressBar uiGauge = cgo.GetComponent<UIProgressBar>();
				if (!!uiGauge) {
					float curValue = uiGauge.value;
					float maxValue = (float)nowVal / (float)maxVal;
					UpdateProgressBar(cgo, curValue, maxValue, 0.5f, 0.0f);

					UILabel uiLabel = cgo.GetComponentInChildren<UILabel>();
					if (!!uiLabel) {
						uiLabel.text = CSUtils.Instance.GetString_Currency(nowVal) + "/" + CSUtils.Instance.GetString_Currency(maxVal);
					}
				}
			}
		}
		return strResult;
	}

	string Onxxx_g48_2_2_0_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {            // 상수
		resultType = ScriptNameType.StringName;
		String strResult = string.Empty;
		// The five caption handlers return fixed localized strings. UpdateReservistBtn and
		// UpdateSummonBtn overwrite the first two captions every second once they are running.
		strResult = CSUtils.GetLocalString("CSG48_2__4");	// 완전부활
		return strResult;
	}

	string Onxxx_g48_2_2_0_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {            // 상수
		resultType = ScriptNameType.StringName;
		String strResult = string.Empty;
		strResult = CSUtils.GetLocalString("CSG48_2__5");	// 보급품 호출
		return strResult;
	}

	string Onxxx_g48_2_2_0_2_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {            // 상수
		resultType = ScriptNameType.StringName;
		String strResult = string.Empty;
		strResult = CSUtils.GetLocalString("CSG48_2__6");	// 랭킹
		return strResult;
	}

	string Onxxx_g48_2_2_1_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {            // 상수
		resultType = ScriptNameType.StringName;
		String strResult = string.Empty;
		strResult = CSUtils.GetLocalString("CSG48_2__1");	// 가까운 적 선택
		return strResult;
	}

	string Onxxx_g48_2_2_1_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {            // 상수
		resultType = ScriptNameType.StringName;
		String strResult = string.Empty;
		strResult = CSUtils.GetLocalString("CSG48_2__2");	// 선택 해제
		return strResult;
	}

	string Onxxx_g48_2_1_0_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {				// _1040, _1039
		resultType = ScriptNameType.ImageName;
		String strResult = string.Empty;

		// Attacking-team objects get sprite GuildLeague_1040 and defending ones GuildLeague_1039.
		// Any other team, or a missing object, returns an empty sprite name.
		DunTroopsObject obj = DungeonManager.Instance.GetDunTroopsObject(keyValue);
		if (obj != null) {
			if (obj.GetMyTeamType() == DungeonTeamType.T_GWAR_ATT) {
				strResult = "GuildLeague_1040";
			} else if (obj.GetMyTeamType() == DungeonTeamType.T_GWAR_DEF) {
				strResult = "GuildLeague_1039";
			}
		}
		return strResult;
	}

	string Onxxx_g48_2_1_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType = ScriptNameType.ImageName;
		String strResult = string.Empty;

		DunTroopsObject obj = DungeonManager.Instance.GetDunTroopsObject(keyValue);
		if (obj != null) {
			// The value under 16307 decides how the icon is found. Type 1 reads a position type
			// and maps it through TroopsPosition to a command id. Type 0 takes a command id from
			// the owning player's data. Type 2 reads the icon straight from the GWar item row. Any
			// other value gives an empty name.
			long TO_type = obj.GetVarValue(16307);
			if (TO_type == 1) {        // 진지
				long posType = 0;
				obj.GetData(16305, out posType);

				long cmd_tid = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", posType);
				strResult = CSCMDBasicInfo.Instance.GetCMDIconName_TID(cmd_tid);
			} else if (TO_type == 0) {     // 유저
				long userID = obj.GetVarValue(16304);
				PlayerInfoManager o = CSPlayer.Instance.GetPlayerInfo(userID);
				// Players unknown to CSPlayer yield no icon.
				if (o != null) {

					long cmd_tid = CSPlayer.Instance.GetPlayerInfo(userID).GetPlayerData(0, 10084);
					strResult = CSCMDBasicInfo.Instance.GetCMDIconName_TID(cmd_tid);
				}
			} else if (TO_type == 2) {	// 버프 아이템
				long itemID = obj.GetVarValue(16305);
				strResult = CSVDataParser.Instance.GetCSVData("GWar", "GWAR_OBJ_ITEM_INFO_ICON", itemID);
			}
		}
		return strResult;
	}

	string Onxxx_g48_2_1_0_2_Position(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {		// 상수
		resultType = ScriptNameType.StringName;
		String strResult = string.Empty;

		DunTroopsObject obj = DungeonManager.Instance.GetDunTroopsObject(keyValue);
		if (obj != null) {
			// Type 1 leaves the position text empty. Type 0 shows the player's guild duty name,
			// but only when the duty id is positive. Type 2 shows the description of the buff the
			// item grants, found through GWAR_OBJ_USEBUF.
			long TO_type = obj.GetVarValue(16307);
			if (TO_type == 1) {        // 진지
			} else if (TO_type == 0) {     // 유저
				long userID = obj.GetVarValue(16304);

				long duty_id = GuildManager.Instance.GetDutyID(userID);
				if (duty_id > 0) {
					strResult = CSVDataParser.Instance.GetKoreanName("GuildMGrade", "GLDMG_NAME", duty_id);
				}
			} else if (TO_type == 2) {	// 버프 아이템
				long itemID = obj.GetVarValue(16305);
				long pbuffTID = CSVDataParser.Instance.GetCSVIntData("GWar", "GWAR_OBJ_USEBUF", itemID);
				strResult = CSVDataParser.Instance.GetKoreanName("PBuff", "PBUFF_DESC", pbuffTID);
			}
		}
		return strResult;
	}

	string Onxxx_g48_2_1_0_3_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {			// 상수
		resultType = ScriptNameType.StringName;
		String strResult = string.Empty;

		DunTroopsObject obj = DungeonManager.Instance.GetDunTroopsObject(keyValue);
		if (obj != null) {
			// Name source by type: 1 uses the position's TPOS_STRING, 0 uses the player's name
			// from CSUsersInfo, and 2 uses the item's GWAR_OBJ_NAME.
			long TO_type = obj.GetVarValue(16307);
			if (TO_type == 1) {        // 진지
				long posType = obj.GetVarValue(16305);
				strResult = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", posType);
			} else if (TO_type == 0) {     // 유저
				long userID = obj.GetVarValue(16304);
				strResult = CSUsersInfo.Instance.GetPlayerName(userID);
			} else if (TO_type == 2) {	// 버프 아이템
				long itemID = obj.GetVarValue(16305);
				strResult = CSVDataParser.Instance.GetKoreanName("GWar", "GWAR_OBJ_NAME", itemID);
			}
		}

		return strResult;
	}

	string Onxxx_g48_2_1_0_4_AttackBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {            // 상수
		resultType = ScriptNameType.None;
		String strResult = string.Empty;

		// Enables or disables the button and returns None. Types 0 and 1 can be acted on only when
		// the selected object's team differs from the player's, and type 2 only when the teams
		// match. If either object is missing or the type is anything else, the button keeps its
		// previous state.
		DunTroopsObject myObj = DungeonManager.Instance.GetPlayerDunTroopsObject();
		DunTroopsObject selectObj = DungeonManager.Instance.GetDunTroopsObject(keyValue);
		if (selectObj != null && myObj != null) {
			long TO_type = selectObj.GetVarValue(16307);
			if (TO_type == 1 || TO_type == 0) {        // 진지 && 유저
				// 동맹원에게는 사용불가, 적이면 오픈
				if (selectObj.GetMyTeamType() == myObj.GetMyTeamType()) {
					TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, false);
				} else {
					TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, true);
				}
			} else if (TO_type == 2) {	// 버프 아이템
				// 동맹원이면 오픈, 적이면 사용불가
				if (selectObj.GetMyTeamType() == myObj.GetMyTeamType()) {
					TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, true);
				} else {
					TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, false);
				}
			}
		}
		return strResult;
	}

	string Onxxx_g48_2_1_0_4_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {		// 상수
		resultType = ScriptNameType.StringName;
		String strResult = string.Empty;
		// The CSG48_2__3 caption is kept when no object is found; only type 2 switches to
		// CSG48_2__7.
		strResult = CSUtils.GetLocalString("CSG48_2__3");	// 공격하기
		DunTroopsObject obj = DungeonManager.Instance.GetDunTroopsObject(keyValue);
		if (obj != null) {
			long TO_type = obj.GetVarValue(16307);
			if (TO_type == 1) {        // 진지
				strResult = CSUtils.GetLocalString("CSG48_2__3");	// 공격하기
			} else if (TO_type == 0) {     // 유저
				strResult = CSUtils.GetLocalString("CSG48_2__3");	// 공격하기
			} else if (TO_type == 2) {	// 버프 아이템
				strResult = CSUtils.GetLocalString("CSG48_2__7");	// 획득하기
			}
		}
		return strResult;
	}

	string Onxxx_g48_2_1_1_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType = ScriptNameType.ImageName;
		String strResult = string.Empty;
		// A key of zero or less returns no icon and registers no tooltip. For a valid buff id, any
		// press handler already on the cell is removed before OnPressGwarItem is added by name, so
		// that method's name must not change.
		if (keyValue > 0) {
			strResult = CSVDataParser.Instance.GetCSVData("PBuff", "PBUFF_ICON", keyValue);

			TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
			TSingleton<CSTooltipManager>.Instance.OnAddEvent(0, cgo, "OnPressGwarItem", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
		}
		return strResult;
	}

	//툴팁 매니저에서 호출하는 함수
	void OnPressGwarItem(GameObject a_GO, long a_KEY)
	{
		if (a_GO != null)
		{
			var contents = a_GO.GetComponent<UIContents>();
			long buffid = contents.GetKeyValue();
			StringBuilder descText = new StringBuilder();

			descText.Append(CSReadOnly.LBL_COLOR_HEX_GREEN_BRIGHT);
			descText.Append(CSVDataParser.Instance.GetKoreanName("PBuff", "PBUFF_NAME", buffid));
			descText.AppendLine();
			descText.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
			descText.Append(CSVDataParser.Instance.GetKoreanName("PBuff", "PBUFF_DESC", buffid));

			CSS4_1 s4 =  (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_1", 0, 0, false);
			if (s4 != null)
			{
				s4.SetText(descText.ToString());
			}
		}
	}

	//__________________________Timer_________________________________//
	IEnumerator UpdateReservistBtn() {
		// The user command is looked up once, and the loop then checks its rest state every
		// second. While resting, the caption gets the time from GetRestTimeSTR passed through
		// FirstNextSTR, and the button is disabled. Otherwise the plain caption shows and the
		// button is enabled. If the command is not found, the coroutine ends after one frame.
		long commandID = GlobalVar.COMMAND_ID_SELFCALLUP;
		GameObject btnObj = GetGameObject("g48_2_2_0_0_ReservistBtn");
		GameObject labelObj = GetGameObject("g48_2_2_0_0_0_Label");
		UIButton button = btnObj.GetComponent<UIButton>();
		UILabel label = labelObj.GetComponent<UILabel>();

		// Enabled up front, so the button stays usable even when no command is found below.
		TSingleton<CSUtilManager>.Instance.SetButtonState(btnObj, true);

		// 대상 커멘드 검색(새로고침 데이터를 받아와서)
		UserCommand userCommand = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetUserCommand(commandID);

		WaitForSeconds wait = new WaitForSeconds(1.0f);
		if (userCommand != null) {
			String strData = CSUtils.GetLocalString("CSG48_2__4");	// "완전부활"

			while (true) {
				if (userCommand.IsRestTime()) {
					// 제한시간 갱신
					String strTime = userCommand.GetRestTimeSTR();
					label.text = strData + CSUtilManager.FirstNextSTR(strTime, ":");
					TSingleton<CSUtilManager>.Instance.SetButtonState(btnObj, false);
				} else {
					label.text = strData;
					TSingleton<CSUtilManager>.Instance.SetButtonState(btnObj, true);
				}
				yield return wait;
			}
		}
		yield return null;
	}

	IEnumerator UpdateSummonBtn() {
		// Same loop as UpdateReservistBtn, applied to the supply-summon command and its button and
		// caption.
		long commandID = GlobalVar.COMMAND_ID_SUMMONSUPPLYNPC;
		GameObject btnObj = GetGameObject("g48_2_2_0_1_SummonBtn");
		GameObject labelObj = GetGameObject("g48_2_2_0_1_0_Label");
		UIButton button = btnObj.GetComponent<UIButton>();
		UILabel label = labelObj.GetComponent<UILabel>();

		TSingleton<CSUtilManager>.Instance.SetButtonState(btnObj, true);

		// 대상 커멘드 검색(새로고침 데이터를 받아와서)
		UserCommand userCommand = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetUserCommand(commandID);

		WaitForSeconds wait = new WaitForSeconds(1.0f);
		if (userCommand != null) {
			String strData = CSUtils.GetLocalString("CSG48_2__5");	// "보급품 호출"

			while (true) {
				if (userCommand.IsRestTime()) {
					// 제한시간 갱신
					String strTime = userCommand.GetRestTimeSTR();
					label.text = strData + CSUtilManager.FirstNextSTR(strTime, ":");
					TSingleton<CSUtilManager>.Instance.SetButtonState(btnObj, false);
				} else {
					label.text = strData;
					TSingleton<CSUtilManager>.Instance.SetButtonState(btnObj, true);
				}
				yield return wait;
			}
		}
		yield return null;
	}

	/// <summary>
	/// Once a second, re-runs the two gauge handlers through RefreshControl, which keeps their
	/// ratios and labels current.
	/// </summary>
	IEnumerator InitProgressBar() {
		GameObject left = GetGameObject("g48_2_0_1_0_Gauge");
		GameObject right = GetGameObject("g48_2_0_2_0_Gauge");

		WaitForSeconds waitSecond = new WaitForSeconds(1.0f);
		while (true) {
			RefreshControl(left);
			RefreshControl(right);

			yield return waitSecond;
		}
	}

	/// <summary>
	/// Stops at once if the label object or its UILabel is missing. Otherwise it repeats the
	/// countdown formatting every half second, with the same clamping at zero as the label handler.
	/// </summary>
	IEnumerator UpdateRemainTime() {
		GameObject timeLabelObj = GetGameObject("g48_2_0_0_0_Label");
		if (timeLabelObj == null) {
			yield break;
		}

		UILabel label = timeLabelObj.GetComponent<UILabel>();
		if (label == null) {
			yield break;
		}

		WaitForSeconds wait = new WaitForSeconds(0.5f);
		while (true) {
			TimeSpan diffTime = GuildManager.Instance.GWarDunRemainTime.Subtract(TSingleton<CSTimeManager>.Instance.GetCurSyncTime());
			double diffSec = Math.Max(0.0, diffTime.TotalSeconds);
			DateTime diffDate = new DateTime().AddSeconds(diffSec);
			label.text = String.Format("{0:mm:ss}", diffDate);

			yield return wait;
		}
	}

	//__________________________Init__Update_________________________________//
	public void UpdateBuffList() {
		// Rebuilds the buff list from the player's GWar buffs. Each buff id becomes the KeyValue
		// of one row at its list index, and the cell icon handler reads it back as a buff id. An
		// empty list adds no rows. The grid is repositioned after the table is built.
		GameObject goBuffList = GetGameObject("g48_2_1_1_BuffList");
		if (!!goBuffList) {
			NGUIGridBuilder uiGB_BuffList = goBuffList.GetComponent<NGUIGridBuilder>();
			if (uiGB_BuffList != null) {
				uiGB_BuffList.InitDataWithoutDelete(this);

				List<long> pbuffList = CSPlayer.Instance.GetPlayerNation().GetPlayerBuffList(PBuffType.GWar);
				for (int i = 0; i < pbuffList.Count; ++i) {
					SortingData2 data = new SortingData2();
					data.KeyValue = pbuffList[i];

					uiGB_BuffList.AddData(i, data);
				}

				uiGB_BuffList.AddMakeTable(this);
			}

			UIGrid uiGrid = goBuffList.GetComponent<UIGrid>();
			if (!!uiGrid) {
				uiGrid.Reposition();
			}
		}
	}

	public void OpenSelectInfo(long TO_ID) {
		// Activates the panel before refreshing it, then passes TO_ID as the key value that the
		// g48_2_1_0_* handlers use to find the troop object.
		GameObject go = GetGameObject("g48_2_1_0_SelectInfo");
		go.SetActive(true);
		UpdateContentsOnOneObject(go, 0, TO_ID, null);
	}

	public void CloseSelectInfo() {
		GameObject go = GetGameObject("g48_2_1_0_SelectInfo");
		go.SetActive(false);
	}

	/// <summary>
	/// Hides the panel, fills the buff list, then starts the four timers by their method names as
	/// strings, so those names must stay unchanged. Unity stops the timers when this component is
	/// destroyed or its object is deactivated, and each further call starts another copy of every
	/// timer.
	/// </summary>
	public void InitUI() {
		CloseSelectInfo();
		UpdateBuffList();
		StartCoroutine("InitProgressBar");
		StartCoroutine("UpdateReservistBtn");
		StartCoroutine("UpdateSummonBtn");
		StartCoroutine("UpdateRemainTime");
	}
}

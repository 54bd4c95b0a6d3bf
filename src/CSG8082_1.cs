/*
 * Drives a window that lists the player's star-effect formations in a grid, shows the description
 * and upgrade requirements of the selected one, and lets the player upgrade it or assign it to a
 * squad. The grid is filled in UpdateGridControls. Turning on one of its toggles stores the row
 * key in mFormationTID and calls UpdateInfo, which redraws the description, the nine squad
 * markers, the level and silver requirement rows and both buttons. mFormationTID and mSquad are
 * shared state read by the button handlers and the Is checks, so a selection must exist before
 * either button does anything. Upgrade requirements are read from the next table row (key + 1),
 * while usability reads the key's own row.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using DralaTec;

public class CSG8082_1 : UIManager2
{
	/// <summary>
	/// Selected formation ID. A value of 0 or less means nothing is selected, so both buttons do
	/// nothing and UpdateGridControls turns on the first toggle instead.
	/// </summary>
	private long mFormationTID;
	/// <summary>
	/// Squad the selected formation would be assigned to. Every UpdateGridControls call overwrites
	/// it with its keyValue, and IsUsableFormation reads it to see whether that squad already holds
	/// the formation.
	/// </summary>
	private long mSquad;
	/// <summary>
	/// Toggle switched back on after the grid is rebuilt, so the selection stays highlighted.
	/// </summary>
	private UIToggle mLastToggle;

	/// <summary>
	/// Set by UpdateAlreadyUsed when any squad is sent a reassignment; while it is true, that
	/// method skips RefreshInfo.
	/// </summary>
	public bool IsUpgrade;
	/// <summary>
	/// Set to 9 in UpdateAlreadyUsed, matching the 3 types times 3 teams of squad IDs it walks.
	/// </summary>
	public long MaxSqaudCount;

	#region 프로퍼피 필드

	/// <summary>
	/// Lets a caller preselect a formation before the grid is built; a positive value makes
	/// UpdateGridControls highlight that row instead of the first one.
	/// </summary>
	public long Formation {
		set {
			this.mFormationTID = (long)value;
		}
		get {
			return this.mFormationTID;
		}
	}
	public long Squad {
		get {
			return this.mSquad;
		}
	}
	#endregion

	protected override void OnDestroy()
	{
		Release();
	}

	protected override void InitUIManager()
	{
		base.InitUIManager();

		#region 스페셜 컨트롤 핸들러 등록
		// Each registration maps a control name to a function that returns that control's text or
		// image name, together with a ScriptNameType saying which of the two it is.
		SpecialControlHandler.Add("8082_1_0_1_Title", Onxxx_8082_1_0_1_Title);
		SpecialControlHandler.Add("8082_1_1_2_0_Name", Onxxx_8082_1_1_2_0_Name);
		SpecialControlHandler.Add("8082_1_1_3_0_Name", Onxxx_8082_1_1_3_0_Name);

		SpecialControlHandler.Add("8082_1_2_1_0_0_1_Name", Onxxx_8082_1_2_1_0_0_1_Name);
		SpecialControlHandler.Add("8082_1_2_1_0_0_2_Level", Onxxx_8082_1_2_1_0_0_2_Level);
		SpecialControlHandler.Add("8082_1_2_1_0_0_5_Alarm", Onxxx_8082_1_2_1_0_0_5_Alarm);

		SpecialControlHandler.Add("8082_1_3_0_1_Title", Onxxx_8082_1_3_0_1_Title);
		SpecialControlHandler.Add("8082_1_3_1_1_Title", Onxxx_8082_1_3_1_1_Title);
		SpecialControlHandler.Add("8082_1_3_2_1_Title", Onxxx_8082_1_3_2_1_Title);

		SpecialControlHandler.Add("8082_1_3_1_2_0_0_0_Label", Onxxx_8082_1_3_1_2_0_0_0_Label);
		SpecialControlHandler.Add("8082_1_3_1_2_1_0_0_Label", Onxxx_8082_1_3_1_2_1_0_0_Label);
		SpecialControlHandler.Add("8082_1_3_1_2_2_0_0_Label", Onxxx_8082_1_3_1_2_2_0_0_Label);
		#endregion

		InitButtonHandler();
		InitToggleHandler();
	}

	#region 버튼, 토글 이벤트 핸들러 초기화

	protected void InitButtonHandler()
	{
		// Handlers are bound by method name as a string, so renaming an OnClick_ method means
		// changing the string here too.
		EventButtonAdder("8082_1_0_2_ExitBtn", "OnClick_8082_1_0_2_ExitBtn");
		EventButtonAdder("8082_1_1_2_UpgradeBtn", "OnClick_8082_1_1_2_UpgradeBtn");
		EventButtonAdder("8082_1_1_3_UseBtn", "OnClick_8082_1_1_3_UseBtn");
	}

	protected void InitToggleHandler()
	{
	}

	/// <summary>
	/// Acts only on toggles in group 12 that have just turned on, so the matching off event of the
	/// previous toggle is ignored. A key of 0 or less still updates mLastToggle but leaves the
	/// selection and the panel unchanged.
	/// </summary>
	protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_go)
	{
		base.ToggleEventHandlerOnlyGrid(a_Param, a_go);

		if (null != a_go)
		{
			UIToggle kToggle = a_go.GetComponent<UIToggle>();
			if (null != kToggle && kToggle.value && kToggle.group == 12)
			{
				mLastToggle = kToggle;
				long keyValue = a_go.GetComponent<UIContents>().GetKeyValue();
				if (keyValue > 0)
				{
					mFormationTID = keyValue;
					UpdateInfo(keyValue);
				}
			}
		}
	}

	#endregion

	#region Action

	/// <summary>
	/// mSquad takes keyValue on every call, whichever control is passed, but only the formation
	/// grid is rebuilt.
	/// </summary>
	public override void UpdateGridControls(GameObject uigo, NGUIGridBuilder gridBuilder, long keyValue)
	{
		base.UpdateGridControls(uigo, gridBuilder, keyValue);
		mSquad = keyValue;

		if (uigo.name == "8082_1_2_1_0_Grid")
		{
			if (null != gridBuilder)
			{
				gridBuilder.InitDataWithoutDelete(this);

				// Adds one entry for each star-effect ID of the player's nation, then builds the
				// table with AddMakeTable.
				List<long> formationList = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetStarEffectIDList();
				int cntList = formationList.Count;
				for (int idx = 0, cnt = cntList; idx < cnt; ++idx)
				{
					// IDs ending in 0 are left out, and the slot index is the position in the full
					// list, so skipped IDs leave gaps. For example, [2010, 2011, 2012] adds slots
					// 1 and 2 only.
					if (formationList[idx] % 10 != 0)
					{
						LanvoTra.SortingData2 newitem = new LanvoTra.SortingData2();
						newitem.KeyValue = formationList[idx];
						gridBuilder.AddData(idx, newitem);
					}
				}

				gridBuilder.AddMakeTable(this);

				// With no selection yet, InitToggle turns on the first toggle and passes it to
				// ToggleEventHandlerOnlyGrid, which sets mFormationTID and mLastToggle.
				if (mFormationTID <= 0)
				{
					InitToggle();
				}
				else
				{
					// Otherwise the row for the kept selection is found by its key, so its toggle
					// can be switched on again after the rebuild.
					GameObject obj = gridBuilder.GetChildByKeyValue(mFormationTID);
					UIToggle toggle = obj.GetComponentInChildren<UIToggle>();
					if (null != toggle)
					{
						mLastToggle = toggle;
					}
				}

				if(null != mLastToggle){
					mLastToggle.value = true;
				}
			}
		}
	}
	#endregion

	#region 버튼 x,y,a,b,Handling

	void OnClick_8082_1_0_2_ExitBtn()
	{
		// Closes this window by asking the prefab manager to delete it under its GameObject name.
		TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
	}

	void OnClick_8082_1_1_2_UpgradeBtn()
	{
		// The request goes out only when a formation is selected and IsUpgradeFormation passes all
		// three checks; the window stays open afterwards.
		if (this.mFormationTID > 0 && IsUpgradeFormation(this.mFormationTID))
		{
			TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_UPGRADE_STAR_BIN_VAR1(this.mFormationTID);
			if (CSUtils.IsDebug())
			{
				Debug.Log("PCCOMMAND_CG_REQ_UPGRADE_STAR_BIN_VAR1 " + this.mFormationTID);
			}
		}
	}

	void OnClick_8082_1_1_3_UseBtn()
	{
		// Needs a selected formation, a positive squad and a pass from IsUsableFormation. After
		// the change request is sent, the window closes at once without waiting for a reply.
		if (this.mFormationTID > 0 && this.mSquad > 0 && IsUsableFormation(this.mFormationTID))
		{
			TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_CHANGE_STAR_BIN_VAR2(this.mSquad, this.mFormationTID);
			if (CSUtils.IsDebug())
			{
				Debug.Log("Close Formation");
			}

			TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
		}
	}

	#endregion

	#region Utilty xxx_Function

	/// <summary>
	/// The fixed captions return localized strings by key and ignore every parameter.
	/// </summary>
	private string Onxxx_8082_1_0_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG8082_1__1");
	}

	private string Onxxx_8082_1_1_2_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG8082_1__2");
	}
	private string Onxxx_8082_1_1_3_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG8082_1__3");
	}

	/// <summary>
	/// Shows only the last space-separated word of the localized name, so "A B" becomes "B". An ID
	/// ending in 0 reads its name from the next row: 2010 reads row 2011, while 2013 reads its own
	/// row. A key of 0 or less yields an empty string.
	/// </summary>
	private string Onxxx_8082_1_2_1_0_0_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string rstr = string.Empty;

		if (keyValue > 0)
		{
			long nStrID = 0;
			if (keyValue % 10 > 0)
			{
				nStrID = CSVDataParser.Instance.GetCSVIntData("StarEffect", "STAR_EFFECT_NAME", keyValue);
			}
			else
			{
				nStrID = CSVDataParser.Instance.GetCSVIntData("StarEffect", "STAR_EFFECT_NAME", keyValue+1);
			}
			rstr = CSVDataParser.Instance.GetCSVData("String", "STR_STRING_KR", nStrID);

			string[] list = rstr.Split(new char[] { ' ' });
			if (list.Length > 0)
			{
				rstr = list[list.Length - 1];
			}
		}

		return rstr.ToString();
	}

	/// <summary>
	/// Level text appears only for formations IsUsableFormation accepts, and that check depends on
	/// the current mSquad; otherwise the label is blank. Level 3 becomes "3" followed by the
	/// localized suffix.
	/// </summary>
	private string Onxxx_8082_1_2_1_0_0_2_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string retStr = string.Empty;
		if (keyValue > 0 && IsUsableFormation(keyValue))
		{
			retStr = CSVDataParser.Instance.GetCSVIntData("StarEffect", "STAR_EFFECT_CUR_LV", keyValue).ToString() + CSUtils.GetLocalString("CSG8082_1__4");
		}

		return retStr;
	}

	private string Onxxx_8082_1_2_1_0_0_5_Alarm(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Returns an image name and also shows or hides the row's alert through OnUpdateAlarm.
		resultType = ScriptNameType.ImageName;

		string retStr = string.Empty;
		if (keyValue > 0)
		{
			OnUpdateAlarm(cgo, keyValue);
			retStr = CSReadOnly.DEF_NAME_UI_1435;
		}

		return retStr;
	}

	private string Onxxx_8082_1_3_0_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG8082_1__5");
	}
	private string Onxxx_8082_1_3_1_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG8082_1__6");
	}
	private string Onxxx_8082_1_3_2_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG8082_1__7");
	}
	private string Onxxx_8082_1_3_1_2_0_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG8082_1__8");
	}
	private string Onxxx_8082_1_3_1_2_1_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG8082_1__9");
	}

	private string Onxxx_8082_1_3_1_2_2_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG8082_1__10");
	}

	/// <summary>
	/// Looks up the description string ID in the row for keyValue and returns its text, as
	/// UpdateDetail does for the selected formation.
	/// </summary>
	private string Onxxx_8082_1_3_0_2_Detail(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string retStr = string.Empty;

		if (keyValue > 0)
		{
			long nStrID = CSVDataParser.Instance.GetCSVIntData("StarEffect", "STAR_EFFECT_DESC", keyValue);
			retStr = CSVDataParser.Instance.GetCSVData("String", "STR_STRING_KR", nStrID);
		}

		return retStr;
	}

	/// <summary>
	/// Each of the nine sprite handlers checks one fixed squad ID (11 to 33). It returns the second
	/// image constant when that squad's star effect equals keyValue and the first otherwise. The
	/// result is empty when the squad has no formation data or keyValue is 0 or less.
	/// </summary>
	private string Onxxx_8082_1_3_1_2_0_0_1_Sprite(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string retStr = string.Empty;

		if (keyValue > 0)
		{
            LanvoTra.PlayerData.FormationPos kFormation = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetFormationPosBySquad_ID(11);
			if (kFormation != null)
			{
				long lValue;
				kFormation.GetData(LanvoTra.PlayerData.TYPE_FORMATION_POS.STAR_EFFECT_ID, out lValue);
				
				if (keyValue == lValue)
				{
					retStr = CSReadOnly.DEF_NAME_UI_1091;
				}
				else
				{
					retStr = CSReadOnly.DEF_NAME_UI_1090;
				}
			}
		}

		return retStr;
	}
	private string Onxxx_8082_1_3_1_2_0_0_2_Sprite(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string retStr = string.Empty;

		if (keyValue > 0)
		{
            LanvoTra.PlayerData.FormationPos kFormation = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetFormationPosBySquad_ID(12);
			if (kFormation != null)
			{
				long lValue;
				kFormation.GetData(LanvoTra.PlayerData.TYPE_FORMATION_POS.STAR_EFFECT_ID, out lValue);

				if (keyValue == lValue)
				{
					retStr = CSReadOnly.DEF_NAME_UI_1093;
				}
				else
				{
					retStr = CSReadOnly.DEF_NAME_UI_1092;
				}
			}
		}

		return retStr;
	}
	private string Onxxx_8082_1_3_1_2_0_0_3_Sprite(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string retStr = string.Empty;

		if (keyValue > 0)
		{
            LanvoTra.PlayerData.FormationPos kFormation = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetFormationPosBySquad_ID(13);
			if (kFormation != null)
			{
				long lValue;
				kFormation.GetData(LanvoTra.PlayerData.TYPE_FORMATION_POS.STAR_EFFECT_ID, out lValue);

				if (keyValue == lValue)
				{
					retStr = CSReadOnly.DEF_NAME_UI_1095;
				}
				else
				{
					retStr = CSReadOnly.DEF_NAME_UI_1094;
				}
			}
		}

		return retStr;
	}

	private string Onxxx_8082_1_3_1_2_1_0_1_Sprite(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string retStr = string.Empty;

		if (keyValue > 0)
		{
            LanvoTra.PlayerData.FormationPos kFormation = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetFormationPosBySquad_ID(21);
			if (kFormation != null)
			{
				long lValue;
				kFormation.GetData(LanvoTra.PlayerData.TYPE_FORMATION_POS.STAR_EFFECT_ID, out lValue);

				if (keyValue == lValue)
				{
					retStr = CSReadOnly.DEF_NAME_UI_1091;
				}
				else
				{
					retStr = CSReadOnly.DEF_NAME_UI_1090;
				}
			}
		}

		return retStr;
	}
	private string Onxxx_8082_1_3_1_2_1_0_2_Sprite(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string retStr = string.Empty;

		if (keyValue > 0)
		{
            LanvoTra.PlayerData.FormationPos kFormation = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetFormationPosBySquad_ID(22);
			if (kFormation != null)
			{
				long lValue;
				kFormation.GetData(LanvoTra.PlayerData.TYPE_FORMATION_POS.STAR_EFFECT_ID, out lValue);

				if (keyValue == lValue)
				{
					retStr = CSReadOnly.DEF_NAME_UI_1093;
				}
				else
				{
					retStr = CSReadOnly.DEF_NAME_UI_1092;
				}
			}
		}

		return retStr;
	}
	private string Onxxx_8082_1_3_1_2_1_0_3_Sprite(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string retStr = string.Empty;

		if (keyValue > 0)
		{
            LanvoTra.PlayerData.FormationPos kFormation = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetFormationPosBySquad_ID(23);
			if (kFormation != null)
			{
				long lValue;
				kFormation.GetData(LanvoTra.PlayerData.TYPE_FORMATION_POS.STAR_EFFECT_ID, out lValue);

				if (keyValue == lValue)
				{
					retStr = CSReadOnly.DEF_NAME_UI_1095;
				}
				else
				{
					retStr = CSReadOnly.DEF_NAME_UI_1094;
				}
			}
		}

		return retStr;
	}

	private string Onxxx_8082_1_3_1_2_2_0_1_Sprite(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string retStr = string.Empty;

		if (keyValue > 0)
		{
            LanvoTra.PlayerData.FormationPos kFormation = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetFormationPosBySquad_ID(31);
			if (kFormation != null)
			{
				long lValue;
				kFormation.GetData(LanvoTra.PlayerData.TYPE_FORMATION_POS.STAR_EFFECT_ID, out lValue);

				if (keyValue == lValue)
				{
					retStr = CSReadOnly.DEF_NAME_UI_1091;
				}
				else
				{
					retStr = CSReadOnly.DEF_NAME_UI_1090;
				}
			}
		}

		return retStr;
	}
	private string Onxxx_8082_1_3_1_2_2_0_2_Sprite(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string retStr = string.Empty;

		if (keyValue > 0)
		{
            LanvoTra.PlayerData.FormationPos kFormation = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetFormationPosBySquad_ID(32);
			if (kFormation != null)
			{
				long lValue;
				kFormation.GetData(LanvoTra.PlayerData.TYPE_FORMATION_POS.STAR_EFFECT_ID, out lValue);

				if (keyValue == lValue)
				{
					retStr = CSReadOnly.DEF_NAME_UI_1093;
				}
				else
				{
					retStr = CSReadOnly.DEF_NAME_UI_1092;
				}
			}
		}

		return retStr;
	}
	private string Onxxx_8082_1_3_1_2_2_0_3_Sprite(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string retStr = string.Empty;

		if (keyValue > 0)
		{
            LanvoTra.PlayerData.FormationPos kFormation = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetFormationPosBySquad_ID(33);
			if (kFormation != null)
			{
				long lValue;
				kFormation.GetData(LanvoTra.PlayerData.TYPE_FORMATION_POS.STAR_EFFECT_ID, out lValue);

				if (keyValue == lValue)
				{
					retStr = CSReadOnly.DEF_NAME_UI_1095;
				}
				else
				{
					retStr = CSReadOnly.DEF_NAME_UI_1094;
				}
			}
		}

		return retStr;
	}

	private string Onxxx_8082_1_3_2_2_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string retStr = string.Empty;

		if (keyValue > 0)
		{
			long myBldLevel = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, LanvoTra.PlayerData.TYPE_USER.FIELD_CASTLE_LEVEL);
			long reqBldLevel = CSVDataParser.Instance.GetCSVIntData("StarEffect", "STAR_EFFECT_REQ_BLD_LV", keyValue + 1);
		}

		return retStr;
	}

	#endregion

	#region Update UI

	/// <summary>
	/// Expects a_GO to carry both a TweenScale and a UISprite. If the formation is upgradable, both
	/// are enabled. Otherwise both are disabled and the scale is set back to the tween's start
	/// value, because disabling the tween alone would leave the object at whatever scale it had
	/// reached.
	/// </summary>
	void OnUpdateAlarm(GameObject a_GO, long tid)
	{
		TweenScale AlarmScale = a_GO.GetComponent<TweenScale>();
		UISprite kAlarm = a_GO.GetComponent<UISprite>();

		if (IsUpgradable(tid))
		{
			kAlarm.enabled = true;
			AlarmScale.enabled = true;
		}
		else
		{
			kAlarm.enabled = false;
			AlarmScale.enabled = false;
			AlarmScale.transform.localScale = AlarmScale.from;
		}
	}

	private bool IsUpgradable(long tid)
	{
		bool b = false;
		// Uses CSUtilManager's check, not this class's IsUpgradeFormation.
		b = TSingleton<CSUtilManager>.Instance.IsUpgradeFormation(tid);

		return b;
	}
	/// <summary>
	/// Redraws the panel for the stored selection without changing it.
	/// </summary>
	public void RefreshInfo()
	{
		UpdateInfo(this.mFormationTID);
	}

	/// <summary>
	/// UpdateUseBtnState reads mFormationTID rather than key, so callers should store the key in
	/// mFormationTID first, as the toggle handler does.
	/// </summary>
	public void UpdateInfo(long key)
	{
		UpdateDetail(key);
		UpdateUsed(key);
		UpdateLvCondition(key);
		UpdateSilverCondition(key);
		UpdateUseBtnState();
		UpdateUpgradeBtnState(key);
	}

	public void InitToggle()
	{
		// Turns on the first toggle under the grid and runs the selection handler with it
		// directly, so the panel fills without a click.
		GameObject Grid = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("8082_1_FormationUI", "8082_1_2_1_0_Grid");
		UIToggle toggle = Grid.GetComponentInChildren<UIToggle>();
		toggle.value = true;
		ToggleEventHandlerOnlyGrid(0, toggle.gameObject);
	}

	public void UpdateAlreadyUsed(long prevKey, long currKey)
	{
		// Walks squad IDs type*10+team, from 11 to 33. Every squad whose star effect equals
		// prevKey is sent a change to currKey; for example, type 2 and team 3 sends squad 23.
		for (int type = 1; type <= 3; ++type)
		{
			for (int team = 1; team <= 3; ++team)
			{
				LanvoTra.PlayerData.FormationPos kFormation = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetFormationPosBySquad_ID(type * 10 + team);
				if (kFormation != null)
				{
					long lValue;
					kFormation.GetData(LanvoTra.PlayerData.TYPE_FORMATION_POS.STAR_EFFECT_ID, out lValue);
					if (prevKey == lValue)
					{
						this.IsUpgrade = true;
						this.MaxSqaudCount = 9;
						// The packet body is two variable-length 64-bit values, the squad ID and
						// then the new formation ID, written into a PACKETSIZE_64 buffer; only the
						// written length is sent.
						byte[] kPacketContainer = new byte[LanvoTra.VarParser.PACKETSIZE_64];
						COutputBuffer kOutputBuffer = new COutputBuffer(kPacketContainer);
						kOutputBuffer.WriteVariant64((long)(type * 10 + team));
						kOutputBuffer.WriteVariant64(currKey);

						CSGameConnector.Instance.SendSerialPacket(LanvoTra.PacketCommandID.PCCOMMAND_CG_CHANGE_STAR_BIN_VAR2_SUB, kOutputBuffer.Length(), kPacketContainer);
					}
				}
			}
		}

		// RefreshInfo runs only when IsUpgrade is false after the loop. Nothing here resets the
		// flag, so once it is set, later calls skip the refresh as well.
		if (!IsUpgrade)
		{
			RefreshInfo();
		}
	}

	private void UpdateDetail(long key)
	{
		long nStrID = CSVDataParser.Instance.GetCSVIntData("StarEffect", "STAR_EFFECT_DESC", key);
		string detail = CSVDataParser.Instance.GetCSVData("String", "STR_STRING_KR", nStrID);

		UILabel kDetail = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("8082_1_FormationUI", "8082_1_3_0_2_Detail").GetComponent<UILabel>();
		kDetail.text = detail;

	}

	private void UpdateUsed(long key)
	{
		// Updates all nine squad markers, one for each type and team.
		for (int type = 1; type <= 3; ++type)
		{
			for (int team = 1; team <= 3; ++team)
			{
				UpdateUsed(type, team, key);
			}
		}
	}

	private void UpdateUpgradeBtnState(long key)
	{
		// The bool passed with the sprite name is true only when every upgrade condition holds.
		UIButton kButton = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("8082_1_FormationUI", "8082_1_1_2_UpgradeBtn").GetComponent<UIButton>();
		if (CSUtils.IsDebug())
		{
			Debug.Log(key + "UpdateUpgradeBtnState");
		}
		if (IsUpgradeFormation(key))
		{
			TSingleton<CSUtilManager>.Instance.SetButtonState(kButton.gameObject, "CommanderFormation_1007", true);
		}
		else
		{
			TSingleton<CSUtilManager>.Instance.SetButtonState(kButton.gameObject, "CommanderFormation_1017", false);
		}
	}

	private void UpdateUseBtnState()
	{
		UIButton kButton = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("8082_1_FormationUI", "8082_1_1_3_UseBtn").GetComponent<UIButton>();

		// Reads mFormationTID rather than a parameter and also needs a positive squad; the button
		// is enabled only when IsUsableFormation agrees.
		if (IsUsableFormation(this.mFormationTID) && this.mSquad > 0)
		{
			kButton.isEnabled = true;
		}
		else
		{
			kButton.isEnabled = false;
		}
	}

	private void UpdateUsed(int type, int team, long key)
	{
		// Builds the control name by putting type - 1 and team into the template: type 2 and team
		// 3 give 8082_1_3_1_2_1_0_3_Sprite.
		string controlName = "8082_1_3_1_2_type_0_team_Sprite";
		controlName = controlName.Replace("type", (type - 1).ToString());
		controlName = controlName.Replace("team", team.ToString());

		UISprite kSprite = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("8082_1_FormationUI", controlName).GetComponent<UISprite>();
		UILabel kLabel = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("8082_1_FormationUI", controlName).GetComponentInChildren<UILabel>();

		// With a key of 0 or less, the marker's sprite and label are left as they were.
		if (key > 0)
		{
			bool bUsed = false;
            LanvoTra.PlayerData.FormationPos kFormation = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetFormationPosBySquad_ID(type * 10 + team);
			// A squad without formation data counts as not using the key.
			if (kFormation != null)
			{
				long lValue;
				kFormation.GetData(LanvoTra.PlayerData.TYPE_FORMATION_POS.STAR_EFFECT_ID, out lValue);

				if (key == lValue)
				{
					bUsed = true;
				}
				else
				{
					bUsed = false;
				}
			}

			if (bUsed)
			{
				kSprite.spriteName = "CommanderFormation_1012";
			}
			else
			{
				kSprite.spriteName = "CommanderFormation_1016";
			}

			string text = CSUtils.GetLocalString("CSG8082_1__12");
			// The team number fills the placeholder in the localized template.
			text = string.Format(text, team);

			Color color = Color.white;
			if (bUsed)
			{
				// A used marker gets one fixed color with no outline; an unused marker gets
				// another fixed color with an outline.
				ColorUtility.TryParseHtmlString("#3A3127FF", out color);
				kLabel.effectStyle = UILabel.Effect.None;
			}
			else
			{
				ColorUtility.TryParseHtmlString("#E0BF7EFF", out color);
				kLabel.effectStyle = UILabel.Effect.Outline;
			}

			kLabel.color = color;

			kLabel.text = text;
		}
	}

	// 조건이 충족하지 않으면 안 보임 
	private void UpdateLvCondition(long key)
	{
		GameObject goCondition = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("8082_1_FormationUI", "8082_1_3_2_2_LevelCondition"); 
		UILabel kCondition1Label = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("8082_1_FormationUI", "8082_1_3_2_2_1_Label").GetComponent<UILabel>();
		UISprite kCondition1Sprite = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("8082_1_FormationUI", "8082_1_3_2_2_2_Check").GetComponent<UISprite>();


		// The requirement comes from row key + 1, so key 1002 shows the castle level stored in row
		// 1003.
		long reqBldLevel = CSVDataParser.Instance.GetCSVIntData("StarEffect", "STAR_EFFECT_REQ_BLD_LV", key + 1);

		StringBuilder sb = new StringBuilder();
		// The row is shown only while the current level is below the maximum, so it is hidden for
		// a formation at max level.
		if (IsConditionMaxLV(key))
		{
			goCondition.SetActive(true);

			// Builds NGUI color markup of the form [color]text[-]. One color constant is used when
			// the requirement is met and another when it is not, and the check mark is shown only
			// when it is met.
			sb.Append("[");
			
			if(IsConditionLV(key)){ 
				sb.Append(CSReadOnly.COLOR_HEX_GOLD_BRIGHT);
				kCondition1Sprite.enabled = true;
			}
			else{
				sb.Append(CSReadOnly.COLOR_HEX_PINK_BRIGHT);
				kCondition1Sprite.enabled = false;
			}
			sb.Append("]");
			
			
			sb.Append(CSUtils.GetLocalString("CSG8082_1__11") + reqBldLevel.ToString());

			sb.Append("[-]");
			kCondition1Label.text = sb.ToString();
		}
		else
		{
			goCondition.SetActive(false);
		}

	}

	// 조건이 충족하지 않으면 안 보임 
	private void UpdateSilverCondition(long key)
	{
		GameObject goCondition = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("8082_1_FormationUI", "8082_1_3_2_3_SilverCondition");
		UILabel kCondition1Label = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("8082_1_FormationUI", "8082_1_3_2_3_1_Label").GetComponent<UILabel>();
		UISprite kCondition1Sprite = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("8082_1_FormationUI", "8082_1_3_2_3_2_Check").GetComponent<UISprite>();


		// Holds the silver required for the next level, read from row key + 1, and is shown as "x"
		// followed by the amount.
		long reqBldLevel = CSVDataParser.Instance.GetCSVIntData("StarEffect", "STAR_EFFECT_REQ_UPG_SILVER", key + 1);

		StringBuilder sb = new StringBuilder();
		if (IsConditionMaxLV(key))
		{
			goCondition.SetActive(true);

			sb.Append("[");
			
			if(IsConditionSilver(key)){ 
				sb.Append(CSReadOnly.COLOR_HEX_GOLD_BRIGHT);
				kCondition1Sprite.enabled = true;
			}
			else{
				sb.Append(CSReadOnly.COLOR_HEX_PINK_BRIGHT);
				kCondition1Sprite.enabled = false;
			}
			sb.Append("]");
			
			
			sb.Append("x" + reqBldLevel.ToString());

			sb.Append("[-]");
			kCondition1Label.text = sb.ToString();
		}
		else
		{
			goCondition.SetActive(false);
		}

	}

	#endregion

	#region Is Condition

	// 요구 성채 레벨보다 현재 레벨이 높거나 같습니까? 
	private bool IsConditionLV(long key)
	{
		// Compares the castle level with the next row's requirement; a key of 0 or less never
		// passes.
		if (key > 0)
		{
			long myBldLevel 			= CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, LanvoTra.PlayerData.TYPE_USER.FIELD_CASTLE_LEVEL);
			long reqBldLevel 			= CSVDataParser.Instance.GetCSVIntData("StarEffect", "STAR_EFFECT_REQ_BLD_LV", key + 1);

			if (myBldLevel >= reqBldLevel)
			{
				return true;
			}
		}

		return false;
	}

	private bool IsConditionSilver(long key)
	{
		if (key > 0)
		{
			// Compares the player's silver with the silver required in the next row; a key of 0 or
			// less never passes.
			long mySilver 				= CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, LanvoTra.PlayerData.TYPE_USER.FIELD_USER_SILVER);
			long reqSilver 				= CSVDataParser.Instance.GetCSVIntData("StarEffect", "STAR_EFFECT_REQ_UPG_SILVER", key + 1);
			if (mySilver >= reqSilver)
			{
				return true;
			}
		}

		return false;
	}

	private bool IsConditionMaxLV(long a_TID)
	{
		if (a_TID > 0)
		{
			// Both levels come from the same row. Current 4 with max 5 gives true; 5 with 5 gives
			// false.
			long lvValue = CSVDataParser.Instance.GetCSVIntData("StarEffect", "STAR_EFFECT_CUR_LV", a_TID);
			long lvMaxVal = CSVDataParser.Instance.GetCSVIntData("StarEffect", "STAR_EFFECT_MAX_LV", a_TID);
			if(lvValue < lvMaxVal){
				return true;
			}
		}

		return false;
	}

	#endregion

	#region Possible Next Star

	private bool IsUpgradeFormation(long a_TID)
	{
		bool isUpgradable = false;
		long formationTID = a_TID;
		if (a_TID > 0)
		{
			// Passes only when the formation is below max level and both the castle level and the
			// silver meet the next row's requirements.
			if (IsConditionMaxLV(formationTID))
			{
				if (IsConditionLV(formationTID))
				{
					if (IsConditionSilver(formationTID))
					{
						isUpgradable = true;
					}
				}
			}
		}

		return isUpgradable;
	}

	/// <summary>
	/// A formation is usable when the castle meets this row's own level requirement, its ID does
	/// not end in 0, and the selected squad does not already hold this formation.
	/// </summary>
	private bool IsUsableFormation(long a_TID)
	{
		if (a_TID > 0)
		{
			long myBldLevel 			= CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, LanvoTra.PlayerData.TYPE_USER.FIELD_CASTLE_LEVEL);
			// Unlike the upgrade checks, the level requirement here comes from a_TID's own row,
			// not from a_TID + 1.
			long reqBldLevel 			= CSVDataParser.Instance.GetCSVIntData("StarEffect", "STAR_EFFECT_REQ_BLD_LV", a_TID);
			bool isAlreadyUsed 			= false;

			// The already-used test depends on mSquad, so the result can change when the squad
			// changes.
			LanvoTra.PlayerData.FormationPos kFormation = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetFormationPosBySquad_ID(mSquad);

			if (kFormation != null)
			{
				long lValue;
				kFormation.GetData(LanvoTra.PlayerData.TYPE_FORMATION_POS.STAR_EFFECT_ID, out lValue);

				if (a_TID == lValue)
				{
					isAlreadyUsed = true;
				}
			}

			if (myBldLevel >= reqBldLevel && (a_TID % 10 != 0) && isAlreadyUsed == false)
			{
				return true;
			}
		}

		return false;
	}

	#endregion
}

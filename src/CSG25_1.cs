/*
 * A panel that shows one lineup of nine commander slots plus three extra slots, either for a live
 * player or for a fixed table entry. UpdateUserInfo sets the owner id and the mode: 1 reads player
 * data through CSPlayer, 2 reads rows of the "TroopsPosition" table. UpdateTab then picks the
 * squad and refreshes the info labels and the grid. Every label, icon and grid cell is filled on
 * demand by the control callbacks registered in InitUIManager. Selecting a slot opens detail
 * windows for that commander, and closing the panel also removes the windows it opened.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSG25_1 : UIManager2 {

	/// <summary>
	/// Data-source mode: 1 reads live player data, 2 reads static table rows. For any other value,
	/// most callbacks return empty text and the grid stays empty.
	/// </summary>
	private long mType;
	/// <summary>
	/// In mode 1 this is the player's account id. In mode 2 it is the row key into
	/// "TroopsPosition". Both are set only by UpdateUserInfo.
	/// </summary>
	private long mUserAID;
	/// <summary>
	/// Squad id whose formation is shown. Only UpdateTab sets it, and only in mode 1, so it must
	/// run before the grid or the info labels are refreshed in that mode.
	/// </summary>
	private long mCurSquad;
	/// <summary>
	/// Selected tab, 1 to 3. It starts at 1, so the first refresh shows tab 1's squad before any
	/// toggle event arrives.
	/// </summary>
	private long mCurTab = 1;

	public CSG25_1()
	{
	}

	public long UserAID
	{
		get { return mUserAID; }
	}

	protected override void OnDestroy()
	{
		// Base cleanup runs first. The three prefabs deleted next are side windows that this panel
		// opens or manages, so they close together with it.
		Release();

		TSingleton<UIPrefabManager>.Instance.UIDelete ("g25_2");
        TSingleton<UIPrefabManager>.Instance.UIDelete ("g25_3");
		TSingleton<UIPrefabManager>.Instance.UIDelete ("g25_4");
    }

	protected override void InitUIManager ()
	{
		base.InitUIManager ();

		// Each entry maps a control name to the callback that produces its text or image when the
		// control refreshes. The name/callback pairs do not always share the same numbering.
		SpecialControlHandler.Add ("g25_1_1_0_1_0_Name", new ProcessSpecialControlFn (this.Onxxx_g25_1_1_0_2_0_Name));
		SpecialControlHandler.Add ("g25_1_1_0_1_1_GuildName", new ProcessSpecialControlFn (this.Onxxx_g25_1_1_0_2_1_GuildName));

		SpecialControlHandler.Add ("g25_1_1_1_1_0_0_Type", new ProcessSpecialControlFn (this.Onxxx_g25_1_1_1_1_0_0_Type));
		SpecialControlHandler.Add ("g25_1_1_1_1_0_1_Formation", new ProcessSpecialControlFn (this.Onxxx_g25_1_1_1_1_0_1_Formation));
		SpecialControlHandler.Add ("g25_1_1_1_1_0_2_Power", new ProcessSpecialControlFn (this.Onxxx_g25_1_1_1_1_0_2_Power));

		SpecialControlHandler.Add ("g25_1_1_1_1_1_0_0_Back", new ProcessSpecialControlFn (this.Onxxx_g25_1_1_1_1_1_0_0_Back));
		SpecialControlHandler.Add ("g25_1_1_1_1_1_0_1_Mid", new ProcessSpecialControlFn (this.Onxxx_g25_1_1_1_1_1_0_1_Mid));
		SpecialControlHandler.Add ("g25_1_1_1_1_1_0_2_Fore", new ProcessSpecialControlFn (this.Onxxx_g25_1_1_1_1_1_0_2_Fore));
		SpecialControlHandler.Add ("g25_1_1_1_1_2_0_Label", new ProcessSpecialControlFn (this.Onxxx_g25_1_1_1_1_2_0_Label));

		SpecialControlHandler.Add ("g25_1_1_1_1_1_1_0_1_Icon", new ProcessSpecialControlFn (this.Onxxx_g25_1_1_1_1_1_1_0_1_Icon));
		SpecialControlHandler.Add ("g25_1_1_1_1_1_1_0_2_Mos", new ProcessSpecialControlFn (this.Onxxx_g25_1_1_1_1_1_1_0_2_Mos));
		SpecialControlHandler.Add ("g25_1_1_1_1_1_1_0_3_Grade", new ProcessSpecialControlFn (this.Onxxx_g25_1_1_1_1_1_1_0_3_Grade));
		SpecialControlHandler.Add ("g25_1_1_1_1_1_1_0_4_Enchant", new ProcessSpecialControlFn (this.Onxxx_g25_1_1_1_1_1_1_0_4_Enchant));
		SpecialControlHandler.Add ("g25_1_1_1_1_1_1_0_5_Level", new ProcessSpecialControlFn (this.Onxxx_g25_1_1_1_1_1_1_0_5_Level));

		// The three extra slots reuse the grid-cell callbacks. Their keyValue comes from the
		// values that UpdateHelper sends, so they render exactly like grid cells.
		SpecialControlHandler.Add ("g25_1_1_1_1_2_1_1_Icon", new ProcessSpecialControlFn (this.Onxxx_g25_1_1_1_1_1_1_0_1_Icon));
		SpecialControlHandler.Add ("g25_1_1_1_1_2_1_2_Mos", new ProcessSpecialControlFn (this.Onxxx_g25_1_1_1_1_1_1_0_2_Mos));
		SpecialControlHandler.Add ("g25_1_1_1_1_2_1_3_Grade", new ProcessSpecialControlFn (this.Onxxx_g25_1_1_1_1_1_1_0_3_Grade));
		SpecialControlHandler.Add ("g25_1_1_1_1_2_1_4_Enchant", new ProcessSpecialControlFn (this.Onxxx_g25_1_1_1_1_1_1_0_4_Enchant));
		SpecialControlHandler.Add ("g25_1_1_1_1_2_1_5_Level", new ProcessSpecialControlFn (this.Onxxx_g25_1_1_1_1_1_1_0_5_Level));

		SpecialControlHandler.Add ("g25_1_1_1_1_2_2_1_Icon", new ProcessSpecialControlFn (this.Onxxx_g25_1_1_1_1_1_1_0_1_Icon));
		SpecialControlHandler.Add ("g25_1_1_1_1_2_2_2_Mos", new ProcessSpecialControlFn (this.Onxxx_g25_1_1_1_1_1_1_0_2_Mos));
		SpecialControlHandler.Add ("g25_1_1_1_1_2_2_3_Grade", new ProcessSpecialControlFn (this.Onxxx_g25_1_1_1_1_1_1_0_3_Grade));
		SpecialControlHandler.Add ("g25_1_1_1_1_2_2_4_Enchant", new ProcessSpecialControlFn (this.Onxxx_g25_1_1_1_1_1_1_0_4_Enchant));
		SpecialControlHandler.Add ("g25_1_1_1_1_2_2_5_Level", new ProcessSpecialControlFn (this.Onxxx_g25_1_1_1_1_1_1_0_5_Level));

		SpecialControlHandler.Add ("g25_1_1_1_1_2_3_1_Icon", new ProcessSpecialControlFn (this.Onxxx_g25_1_1_1_1_1_1_0_1_Icon));
		SpecialControlHandler.Add ("g25_1_1_1_1_2_3_2_Mos", new ProcessSpecialControlFn (this.Onxxx_g25_1_1_1_1_1_1_0_2_Mos));
		SpecialControlHandler.Add ("g25_1_1_1_1_2_3_3_Grade", new ProcessSpecialControlFn (this.Onxxx_g25_1_1_1_1_1_1_0_3_Grade));
		SpecialControlHandler.Add ("g25_1_1_1_1_2_3_4_Enchant", new ProcessSpecialControlFn (this.Onxxx_g25_1_1_1_1_1_1_0_4_Enchant));
		SpecialControlHandler.Add ("g25_1_1_1_1_2_3_5_Level", new ProcessSpecialControlFn (this.Onxxx_g25_1_1_1_1_1_1_0_5_Level));

		SpecialControlHandler.Add ("g25_1_1_1_2_0_Tab1", new ProcessSpecialControlFn (this.Onxxx_g25_1_1_1_2_0_Tab1));
		SpecialControlHandler.Add ("g25_1_1_1_2_1_Tab2", new ProcessSpecialControlFn (this.Onxxx_g25_1_1_1_2_1_Tab2));
		SpecialControlHandler.Add ("g25_1_1_1_2_2_Tab3", new ProcessSpecialControlFn (this.Onxxx_g25_1_1_1_2_2_Tab3));
		SpecialControlHandler.Add ("g25_1_1_1_2_0_0_Label", new ProcessSpecialControlFn (this.Onxxx_g25_1_1_1_2_0_0_Label));
		SpecialControlHandler.Add ("g25_1_1_1_2_1_0_Label", new ProcessSpecialControlFn (this.Onxxx_g25_1_1_1_2_1_0_Label));
		SpecialControlHandler.Add ("g25_1_1_1_2_2_0_Label", new ProcessSpecialControlFn (this.Onxxx_g25_1_1_1_2_2_0_Label));

		InitButtonHandler ();
		InitToggleHandler();
	}

    protected void InitButtonHandler()
	{
		EventButtonAdder("g25_1_0_BG", "OnClickBG");
	}

    protected void InitToggleHandler()
	{
		// The int argument reaches OnChangeTab as param and becomes mCurTab, so these numbers must
		// match the 1..3 cases in UpdateTab and the Type callback.
		EventToggleAdder("g25_1_1_1_2_0_Tab1", "OnChangeTab", 1);
		EventToggleAdder("g25_1_1_1_2_1_Tab2", "OnChangeTab", 2);
		EventToggleAdder("g25_1_1_1_2_2_Tab3", "OnChangeTab", 3);

		// The extra-slot toggles pass 0 because OnSelectCMD ignores param and reads the commander
		// key from the clicked object instead.
		EventToggleAdder("g25_1_1_1_1_2_1_0_BG", "OnSelectCMD", 0);
		EventToggleAdder("g25_1_1_1_1_2_2_0_BG", "OnSelectCMD", 0);
		EventToggleAdder("g25_1_1_1_1_2_3_0_BG", "OnSelectCMD", 0);
	}

	#region EventHandler
	// g25_1_0_BG
	void OnClickBG()
	{
		// The commander info window is removed before this panel removes itself by its own
		// GameObject name.
		TSingleton<UIPrefabManager>.Instance.UIDelete ("g3_5");
        TSingleton<UIPrefabManager>.Instance.UIDelete (gameObject.name);
	}

	void OnChangeTab(int param, GameObject go)
	{
		if (go != null)
		{
			UIToggle toggle = go.GetComponent<UIToggle>();
			// Toggles in a group fire on both select and deselect. Acting only when value is true
			// refreshes once per tab switch, not twice.
			if (toggle != null && toggle.value)
			{
				mCurTab = param;

				UpdateTab();
			}
		}
	}

	void OnSelectCMD(int param, GameObject go)
	{
		if (go != null)
		{
			UIToggle toggle = go.GetComponent<UIToggle>();
			// Only toggles in group 2512 count as slot selections. Tab toggles and grid toggles
			// routed here from ToggleEventHandlerOnlyGrid also arrive, and this check filters them
			// out.
			if (toggle != null && toggle.value && toggle.group == 2512)
			{
				UIContents contents = go.GetComponent<UIContents>();
				if (CSUtils.IsDebug()) Debug.Log(contents.GetKeyValue());

				// The key is a commander instance id in mode 1 and a commander template id in mode
				// 2. A value of 0 or less marks an empty slot, and clicking it does nothing.
				long cmd_aid = contents.GetKeyValue();
				if (cmd_aid > 0)
				{
					if (mType == 1)
					{
						// Mode 1 slides this window 300 units left over 0.2 seconds to make room.
						// It then opens the info window in user mode, the equipment list and a
						// second side window. Both side windows are placed at position 3, and
						// competing windows are closed.
						Transform window = GetUIGameObject("g25_1_1_Window");
						LeanTween.moveLocalX(window.gameObject, -300f, 0.2f);

						CSG3_5 g3_5 = (CSG3_5)TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_5", 1, cmd_aid, false);
						if (g3_5 != null) g3_5.OnOpenUI(CSEnum.COMMANDER.WINDOW_INFO_TYPE.USER_INFO);
						
						TSingleton<UIPrefabManager>.Instance.UIDelete ("g3_6");
						CSG25_2 g25_2 = (CSG25_2)TSingleton<UIPrefabManager>.Instance.UIOpen ("g25_2", true);
                        // The grid is refreshed with cmd_aid after g25_2 opens, so it must stay
                        // after UIOpen.
                        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g25_2", "g25_2_0_0_1_EquipList", cmd_aid);
						g25_2.SetWindowPos(3);

                        CSG25_4 g25_4 = (CSG25_4)TSingleton<UIPrefabManager>.Instance.UIValOpen ("g25_4", 0, cmd_aid, false);
                        g25_4.SetWindowPos(3);
						
                        TSingleton<UIPrefabManager>.Instance.UIDelete ("g25_3");
                        TSingleton<UIPrefabManager>.Instance.UIDelete ("g25_5");

					}
					else if (mType == 2)
					{
				        // Mode 2 shifts the window only 150 units and opens the info window in NPC
				        // mode. No equipment windows open, because a table commander has no
				        // instance data.
				        Transform window = GetUIGameObject("g25_1_1_Window");
						LeanTween.moveLocalX(window.gameObject, -150f, 0.2f);

						UIManager2 ui = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_5", 0, cmd_aid, false);
						if (ui != null) ((CSG3_5)ui).OnOpenUI(CSEnum.COMMANDER.WINDOW_INFO_TYPE.NPC_INFO);
						TSingleton<UIPrefabManager>.Instance.UIDelete ("g3_6");
					}
				}
			}
		}
	}
	#endregion

	protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_go)
	{
		// Grid cell toggles also go through OnSelectCMD, so a grid click opens the same windows as
		// a click on an extra slot.
		base.ToggleEventHandlerOnlyGrid(a_Param, a_go);

		OnSelectCMD(a_Param, a_go);
	}	

	//<그리드 이벤트>
	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue) 
	{
		// Several grids on this panel call back here, and only the lineup grid is rebuilt.
		if (a_GO != null && a_GO.name == "g25_1_1_1_1_1_1_Grid")
		{
			a_GridBuilder.ClearAndDestroy(this); //필수

			// In mode 1, slots 0..8 are mapped through GetEnum_Fin_Pos_Cmd to variable ids on the
			// squad's formation and read from it. If the formation is missing, the grid stays
			// empty.
			if (mType == 1)
			{
				LanvoTra.PlayerData.PlayerInfoManager manager = CSPlayer.Instance.GetPlayerInfo(mUserAID);
				LanvoTra.PlayerData.FormationPos pos = manager.GetMyNation().GetFormationPosBySquad_ID(mCurSquad);
				if (CSUtils.IsDebug()) Debug.Log (pos);
				if (pos != null)
				{
					for (int index = 0; index < 9; index++)
					{
						LanvoTra.SortingData2 data = new LanvoTra.SortingData2();
						data.KeyValue = pos.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(index));
						a_GridBuilder.AddData(index, data);
					}
				}
			}
			else if (mType == 2)
			{
				// In mode 2, each slot reads column TPOS_CORD_(index+1). For example, index 0
				// reads "TPOS_CORD_1" and index 8 reads "TPOS_CORD_9". Columns 10 to 12 are left
				// for UpdateHelper.
				for (int index = 0; index < 9; index++)
				{
					long pos_val = index + 1;
					string pos_cord = "TPOS_CORD_" + pos_val;
					long cmd_tid = CSVDataParser.Instance.GetIntData("TroopsPosition", pos_cord, mUserAID);
					LanvoTra.SortingData2 data = new LanvoTra.SortingData2();
					data.KeyValue = cmd_tid;
					a_GridBuilder.AddData(index, data);
				}
			}

			// The table is rebuilt after all nine entries are added. The three extra slots are
			// then refreshed, so they always match the grid's current squad or row.
			a_GridBuilder.ReMakeTable(this, false);

			UpdateHelper();
		}
	}

	/// <summary>
	/// Fills the three extra slots from the positions just past the nine grid slots: formation
	/// entries 9, 10 and 11 in mode 1, and columns TPOS_CORD_10 to TPOS_CORD_12 in mode 2. Each
	/// value is 0 when no formation exists or the mode is unknown, and 0 renders as an empty slot.
	/// </summary>
	void UpdateHelper()
	{
		long hp = 0; long mp = 0; long sp = 0;
		if (mType == 1)
		{
			LanvoTra.PlayerData.PlayerInfoManager manager = CSPlayer.Instance.GetPlayerInfo(mUserAID);
			LanvoTra.PlayerData.FormationPos pos = manager.GetMyNation().GetFormationPosBySquad_ID(mCurSquad);
			if (pos != null)
			{
				hp = pos.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(9));
				mp = pos.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(10));
				sp = pos.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(11));
			}
		}
		else if (mType == 2)
		{
			hp = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_CORD_10", mUserAID);
			mp = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_CORD_11", mUserAID);
			sp = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_CORD_12", mUserAID);
		}

		// The value sent becomes the keyValue that the Icon, Mos, Grade, Enchant and Level
		// callbacks receive for that slot's children.
		TSingleton<UIPrefabManager>.Instance.SendMsg ("uimainroot", "g25_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, hp, "g25_1_1_1_1_2_1_CMD");
		TSingleton<UIPrefabManager>.Instance.SendMsg ("uimainroot", "g25_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, mp, "g25_1_1_1_1_2_2_CMD");
		TSingleton<UIPrefabManager>.Instance.SendMsg ("uimainroot", "g25_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, sp, "g25_1_1_1_1_2_3_CMD");
	}

	#region 컨트롤 이벤트
	private string Onxxx_g25_1_1_0_2_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (mType == 1)
		{
			if (mUserAID > 0)
			{
				string userName = CSUsersInfo.Instance.GetPlayerName(mUserAID);
				// Only the part after the first ')' is kept. For example, "(ab)Name" splits into
				// "(ab" and "Name", and "Name" is shown. With "x)y)z", only "y" is shown, because
				// the later pieces are dropped.
				if (userName.Contains(")"))
				{
					char[] separator = new char[1] { ')' };
					string[] arrStr = userName.Split(separator);
					if (arrStr.Length > 1) userName = arrStr[1];
				}
				result += userName;
				result += " Lv." + CSUsersInfo.Instance.GetPlayerLevel(mUserAID);
			}
		}
		else if (mType == 2)
		{
			if (mUserAID > 0)
			{
				// In mode 2, the name and level come from the table row keyed by mUserAID instead
				// of from player info.
				result = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", mUserAID);
				result += " Lv." + CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_LV", mUserAID);
			}
		}
		return result;
	}

	private string Onxxx_g25_1_1_0_2_1_GuildName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;

		if (mType == 1)
		{
			if (mUserAID > 0)
			{
				LanvoTra.PlayerData.Guild info = LanvoTra.PlayerData.GuildManager.Instance.GetGuildByAID(mUserAID);
				// A player without a guild shows "-". In mode 2, or when no user id is set, the
				// label stays empty.
				if (info != null)
					result = info.Name;
				else
					result = "-";
			}
		}
		return result;
	}

	private string Onxxx_g25_1_1_1_1_0_0_Type(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		// The heading follows the selected tab. Any other tab value gives an empty string.
		if (mCurTab == 1)
		{
			result = CSUtils.GetLocalString("CSG25_1__1");
		}
		else if (mCurTab == 2)
		{
			result = CSUtils.GetLocalString("CSG25_1__2");
		}
		else if (mCurTab == 3)
		{
			result = CSUtils.GetLocalString("CSG25_1__3");
		}
		return result;
	}

	private string Onxxx_g25_1_1_1_1_0_1_Formation(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (mType == 1)
		{
			if (mCurSquad > 0)
			{
				LanvoTra.PlayerData.PlayerInfoManager playerInfo1 = CSPlayer.Instance.GetPlayerInfo(mUserAID);
				if (playerInfo1 != null)
				{
					LanvoTra.PlayerData.FormationPos pos = playerInfo1.GetMyNation().GetFormationPosBySquad_ID(mCurSquad);
					if (pos != null)
					{
						long star_effect_tid = 0;
						// Mode 1 reads the MFORM field of the formation as a StarEffect template
						// id, then looks up its name. The lookup runs even if the field is 0.
						pos.GetData((int)CSVFin_Pos_Data.eValue.MFORM, out star_effect_tid);
						result = CSVDataParser.Instance.GetKoreanName("StarEffect", "STAR_EFFECT_NAME", star_effect_tid);
					}
				}
			}
		}
		else if (mType == 2)
		{
			if (mUserAID > 0)
			{
				long star_effect_tid = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_FORM", mUserAID);
				// Mode 2 looks up the name only for a positive id, so an empty column leaves the
				// label blank.
				if (star_effect_tid > 0)
				{
					result = CSVDataParser.Instance.GetKoreanName("StarEffect", "STAR_EFFECT_NAME", star_effect_tid);
				}
			}
		}
		return result;
	}

	private string Onxxx_g25_1_1_1_1_0_2_Power(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (mType == 1)
		{
			if (mCurSquad > 0)
			{
				long power = 0;
				LanvoTra.PlayerData.PlayerInfoManager playerInfo1 = CSPlayer.Instance.GetPlayerInfo(mUserAID);
				if (playerInfo1 != null)
				{
					LanvoTra.PlayerData.FormationPos pos = playerInfo1.GetMyNation().GetFormationPosBySquad_ID(mCurSquad);
					if (pos != null)
					{
						// If the formation is missing, power stays 0. The label still shows the
						// prefix with a formatted 0, unlike a missing player, which leaves it
						// empty.
						power = pos.GetVarValue((int)CSVFin_Pos_Data.eValue.POWER);
					}

					result = CSUtils.GetLocalString("CSG25_1__4") + CSUtils.Instance.GetString_Currency(power);
				}
			}
		}
		else if (mType == 2)
		{
			if (mUserAID > 0)
			{
				long power = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_POWER", mUserAID);
				result = CSUtils.GetLocalString("CSG25_1__4") + CSUtils.Instance.GetString_Currency(power);
			}
		}
		return result;
	}

	private string Onxxx_g25_1_1_1_1_1_0_0_Back(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG25_1__5");
	}

	private string Onxxx_g25_1_1_1_1_1_0_1_Mid(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG25_1__6");
	}

	private string Onxxx_g25_1_1_1_1_1_0_2_Fore(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG25_1__7");
	}

	private string Onxxx_g25_1_1_1_1_2_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG25_1__8");
	}

	private string Onxxx_g25_1_1_1_1_1_1_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string result = string.Empty;
		if (mType == 1)
		{
			// In mode 1, the key is a commander instance id and must be turned into a template id
			// before the portrait lookup.
			long cmd_aid = keyValue;
			if (cmd_aid > 0)
			{
				long cmd_tid = CSPlayer.Instance.GetCMD_TID(cmd_aid);
				if (cmd_tid != 0)
				{
					result = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", cmd_tid);
				}
			}
		}
		else if (mType == 2)
		{
			// In mode 2, the key is already a template id, so it is used directly.
			if (keyValue != 0)
			{
				result = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", keyValue);
			}
		}
		return result;
	}

	private string Onxxx_g25_1_1_1_1_1_1_0_2_Mos(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string result = string.Empty;
		if (mType == 1)
		{
			long cmd_aid = keyValue;
			if (cmd_aid > 0)
			{
				LanvoTra.PlayerData.Commander cmd_info = CSPlayer.Instance.GetCommander(cmd_aid);
				if (cmd_info != null)
				{
					long mos_tid;
					// The current MOS id is read from the live commander in mode 1, and from the
					// commander's template column in mode 2. Both then map to an icon.
					cmd_info.GetData((int)CSVCommander_Data.eValue.CMD_CUR_TMOS, out mos_tid);
					result = CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", mos_tid);
				}
			}
		}
		else if (mType == 2)
		{
			if (keyValue != 0)
			{
				long mos_tid = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", keyValue);
				result = CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", mos_tid);
			}
		}
		return result;
	}

	private string Onxxx_g25_1_1_1_1_1_1_0_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Returns no text. The stars are built directly as children of the cell's grid, and
		// ScriptNameType.None keeps the caller from overwriting them.
		resultType = ScriptNameType.None;
		string result = string.Empty;
		UIGrid grid = cgo.GetComponentInChildren<UIGrid>();
		if (grid != null)
		{
			// Old stars are destroyed first, so repeated refreshes don't stack sprites.
			NGUITools.DestroyChildren (grid.transform);
			long cmd_grade = 0;
			long cmd_awake_grade = 0;
			if (mType == 1)
			{
				long cmd_aid = keyValue;
				if (cmd_aid > 0)
				{
					cmd_grade = CSCMDBasicInfo.Instance.GetCMDCurGrade(cmd_aid);
					cmd_awake_grade = CSCMDBasicInfo.Instance.GetCMDCurAwakening(cmd_aid);
				}
			}
			else if (mType == 2)
			{
				if (keyValue > 0)
				{
					// Template commanders have no awakening data, so in mode 2 the awakening grade
					// stays 0.
					cmd_grade = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GRADE", keyValue);
				}
			}
			grid.cellWidth = 8f;
			TSingleton<CSUtilManager>.Instance.SetGradeSprite (grid.transform, cmd_grade, cmd_grade, cmd_awake_grade, new Vector2 (12f, 12f), 6, 8f);
        	// Setting this flag makes the grid lay out the new sprites at the 8-unit cell width
        	// set above.
        	grid.repositionNow = true;
		}
		return result;
	}

	private string Onxxx_g25_1_1_1_1_1_1_0_4_Enchant(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string result = string.Empty;
		if (mType == 1)
		{
			if (keyValue > 0)
			{
				long cmd_aid = keyValue;
				LanvoTra.PlayerData.Commander cmd_info = CSPlayer.Instance.GetCommander(cmd_aid);
				if (cmd_info != null)
				{
					long cmd_special;
					// Only mode 1 has a special grade. A value of 0 or less, or any mode-2 slot,
					// shows no enchant icon.
					cmd_info.GetData((int)CSVCommander_Data.eValue.SP_GRADE, out cmd_special);
					if (cmd_special > 0)
					{
						result = CSCMDBasicInfo.Instance.GetCMDEnchantIcon(cmd_special);
					}
				}
			}
		}
		return result;
	}

	private string Onxxx_g25_1_1_1_1_1_1_0_5_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (mType == 1)
		{
			long cmd_aid = keyValue;
			if (cmd_aid > 0)
			{
				result = "Lv." + CSCMDBasicInfo.Instance.GetCMDLevel(cmd_aid);
			}
		}
		else if (mType == 2)
		{
			if (keyValue > 0)
			{
				long cmd_level = 0;
                // In mode 2, the template's CMD_TYPE picks the level source. Type 1 uses the
                // commander's own CMD_LV. Type 2 uses the row's TPOS_LV, for example the same
                // level shown beside the name. Any other type shows "Lv.0".
                long cmd_type = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_TYPE", keyValue);

				if (cmd_type == 1)
				{
					cmd_level = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_LV", keyValue);
				}
				else if (cmd_type == 2)
				{
					cmd_level = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_LV", mUserAID);
				}
				result = "Lv." + cmd_level;
			}
		}
		return result;
	}

	private string Onxxx_g25_1_1_1_2_0_Tab1(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// In mode 2, the tab is disabled. Its collider is turned off, and the toggle and its
		// active sprite get the same sprite name, so checked and unchecked look alike. Returning
		// null leaves the label text untouched.
		resultType = ScriptNameType.None;
		if (mType == 2)
		{
			TSingleton<CSUtilManager>.Instance.SetBoxColliderState(cgo, false);
			UIToggle toggle = cgo.GetComponent<UIToggle>();
			if (toggle)
			{
				UIWidget sprite = toggle.activeSprite;
				TSingleton<CSUtilManager>.Instance.SetUISprite(cgo, "UI_1561");
				TSingleton<CSUtilManager>.Instance.SetUISprite(sprite.gameObject, "UI_1561");
			}
		}
		return null;
	}

	/// <summary>
	/// Same lock as Tab1, applied to the second tab in mode 2.
	/// </summary>
	private string Onxxx_g25_1_1_1_2_1_Tab2(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		if (mType == 2)
		{
			TSingleton<CSUtilManager>.Instance.SetBoxColliderState(cgo, false);
			UIToggle toggle = cgo.GetComponent<UIToggle>();
			if (toggle)
			{
				UIWidget sprite = toggle.activeSprite;
				TSingleton<CSUtilManager>.Instance.SetUISprite(cgo, "UI_1561");
				TSingleton<CSUtilManager>.Instance.SetUISprite(sprite.gameObject, "UI_1561");
			}
		}
		return null;
	}

	/// <summary>
	/// Same lock as Tab1, applied to the third tab in mode 2.
	/// </summary>
	private string Onxxx_g25_1_1_1_2_2_Tab3(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		if (mType == 2)
		{
			TSingleton<CSUtilManager>.Instance.SetBoxColliderState(cgo, false);
			UIToggle toggle = cgo.GetComponent<UIToggle>();
			if (toggle)
			{
				UIWidget sprite = toggle.activeSprite;
				TSingleton<CSUtilManager>.Instance.SetUISprite(cgo, "UI_1561");
				TSingleton<CSUtilManager>.Instance.SetUISprite(sprite.gameObject, "UI_1561");
			}
		}
		return null;
	}

	private string Onxxx_g25_1_1_1_2_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG25_1__9");
	}

	private string Onxxx_g25_1_1_1_2_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG25_1__10");
	}

	private string Onxxx_g25_1_1_1_2_2_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG25_1__11");
	}
	#endregion

	/// <summary>
	/// Refreshes the panel for the selected tab. It reads mType and mUserAID, so UpdateUserInfo
	/// must have run first.
	/// </summary>
	public void UpdateTab()
	{
		if (mType == 1)
		{
			LanvoTra.PlayerData.PlayerInfoManager manager = CSPlayer.Instance.GetPlayerInfo(mUserAID);
			if (mCurTab == 1)
			{
				// Tab 1 shows the player's current ATTACK squad, tab 2 the fixed squad id 21, and
				// tab 3 the current RUSH squad. In mode 2, mCurSquad is left as it is, because
				// table data does not use it.
				mCurSquad = manager.GetMyNation().GetCurrentSquadTID((long)SquadData.SQUAD_TYPE.ATTACK);
			}
			else if (mCurTab == 2)
			{
				mCurSquad = 21;
			}
			else if (mCurTab == 3)
			{
				mCurSquad = manager.GetMyNation().GetCurrentSquadTID((long)SquadData.SQUAD_TYPE.RUSH);
			}
		}

		// The info labels are refreshed before the grid, and the grid rebuild then also refreshes
		// the three extra slots through UpdateHelper.
		TSingleton<UIPrefabManager>.Instance.SendMsg ("uimainroot", "g25_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g25_1_1_1_1_0_Info");
		TSingleton<UIPrefabManager>.Instance.UpdateGrid ("g25_1", "g25_1_1_1_1_1_1_Grid");
	}

	/// <summary>
	/// Switches the panel to another owner. The mode defaults to 1, live player data. Only the user
	/// info and tab group are refreshed here, and the lineup grid waits for UpdateTab.
	/// </summary>
	public void UpdateUserInfo(long userAID, long type = 1)
	{
		mUserAID = userAID;
		mType = type;
		TSingleton<UIPrefabManager>.Instance.SendMsg ("uimainroot", "g25_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g25_1_1_0_1_UserInfo");
		// Refreshing the tab group re-runs the Tab callbacks, which lock the tabs when the new
		// mode is 2.
		TSingleton<UIPrefabManager>.Instance.SendMsg ("uimainroot", "g25_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g25_1_1_1_2_TabGroup");
	}
}

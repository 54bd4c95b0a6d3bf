/*
 * A guild-battle ranking window with two tabs: guilds and members of the castle currently selected
 * in CSGuildBattleCastleManager. InitUIManager maps control names to handlers that return
 * localized text, image names or per-row values. Grid rows carry an ID in KeyValue, and the row
 * handlers print a_KeyName as the number before the name. Switching tabs stores the index in
 * mCurrTab, and RefreshGrid shows only the matching column header and list before asking
 * UIPrefabManager to update that list. UpdateGridControls fills the guild or member grid, chosen
 * by GameObject name, from the castle's rank lists.
 */
using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;
using UnityEngine;

public class CSG38_12 : UIManager2
{
	/// <summary>
	/// Index of the active tab, set from the toggle parameter: 0 for the guild tab, 1 for the
	/// member tab. RefreshGrid uses it as the child index into both the column group and the list
	/// parent, so both containers must keep their children in tab order.
	/// </summary>
	private long mCurrTab;

	public CSG38_12()
	{
	}

	protected override void OnDestroy()
	{
		base.Release();
	}

	public override void OnBackButton()
	{
		base.OnBackButton();
	}

	protected override void InitUIManager()
	{
		// Several keys share one handler. Both guild-tab label names show CSG38_3__13, both
		// member-tab label names show CSG38_3__14, and the row background handler serves the guild
		// and member grids alike.
		base.SpecialControlHandler.Add("g38_12_0_1_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g38_12_0_1_Label));
		base.SpecialControlHandler.Add("g38_12_1_2_0_1_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g38_3_5_1_1_2_0_1_Name));
		base.SpecialControlHandler.Add("g38_12_1_2_0_0_0_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g38_3_5_1_1_2_0_1_Name));
		base.SpecialControlHandler.Add("g38_12_1_2_1_1_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g38_3_5_1_1_2_1_1_Name));
		base.SpecialControlHandler.Add("g38_12_1_2_1_0_0_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g38_3_5_1_1_2_1_1_Name));
		base.SpecialControlHandler.Add("g38_12_1_4_0_0_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g38_12_1_4_0_0_Name));
		base.SpecialControlHandler.Add("g38_12_1_4_0_1_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g38_12_1_4_0_1_Name));
		base.SpecialControlHandler.Add("g38_12_1_3_0_0_1_BG", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g38_3_5_1_1_3_0_0_1_BG));
		base.SpecialControlHandler.Add("g38_12_1_3_0_0_2_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g38_3_5_1_1_3_0_0_2_Name));
		base.SpecialControlHandler.Add("g38_12_1_3_0_0_3_Point", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g38_3_5_1_1_3_0_0_3_Point));
		base.SpecialControlHandler.Add("g38_12_1_4_1_0_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g38_12_1_4_1_0_Name));
		base.SpecialControlHandler.Add("g38_12_1_4_1_1_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g38_12_1_4_1_1_Name));
		base.SpecialControlHandler.Add("g38_12_1_4_1_2_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g38_12_1_4_1_2_Name));
		base.SpecialControlHandler.Add("g38_12_1_4_1_3_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g38_12_1_4_1_3_Name));
		base.SpecialControlHandler.Add("g38_12_1_3_1_0_1_BG", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g38_3_5_1_1_3_0_0_1_BG));
		base.SpecialControlHandler.Add("g38_12_1_3_1_0_2_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g38_12_1_3_1_0_2_Name));
		base.SpecialControlHandler.Add("g38_12_1_3_1_0_3_Win", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g38_12_1_3_1_0_3_Win));
		base.SpecialControlHandler.Add("g38_12_1_3_1_0_4_Lose", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g38_12_1_3_1_0_4_Lose));
		base.SpecialControlHandler.Add("g38_12_1_3_1_0_5_Point", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g38_12_1_3_0_0_5_Point));
		this.InitButtonHandler();
		this.InitToggleHandler();
	}

	/// <summary>
	/// Chooses the grid by the GameObject name. It rebuilds the rows from the castle found through
	/// SelectCastleTID. That castle is used without a null check, so one must exist for the
	/// selected TID whenever either grid is built.
	/// </summary>
	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);
		if (a_GO.name == "g38_12_1_3_0_Grid")
		{
			if (a_GridBuilder != null)
			{
				// Rows are staged between InitDataWithoutDelete and AddMakeTable. The loop index
				// is the slot key and the list order is kept as given.
				a_GridBuilder.InitDataWithoutDelete(this);
				long selectCastleTID = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;
				CSGuildBattleCastle guildBattleCastle = TSingleton<CSGuildBattleCastleManager>.Instance.GetGuildBattleCastle(selectCastleTID);
				List<long> guildRankList = null;
				guildRankList = guildBattleCastle.GetGuildRankList();
				for (int i = 0; i < guildRankList.Count; i++)
				{
					SortingData2 sortingData = new SortingData2();
					sortingData.KeyValue = guildRankList[i];
					// Ranks are 1-based: the first ID in the list (i = 0) gets VarName 1, and the
					// third gets 3.
					sortingData.VarName = i + 1;
					a_GridBuilder.AddData(i, sortingData);
				}
				a_GridBuilder.AddMakeTable(this, false);
			}
		}
		else if (a_GO.name == "g38_12_1_3_1_Grid")
		{
			// Same pattern as the guild grid, but the KeyValue of each row is an account ID taken
			// from GetMemberRankList. The member row handlers look those IDs up with
			// GetGuildBattleMember.
			a_GridBuilder.InitDataWithoutDelete(this);
			long selectCastleTID = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;
			CSGuildBattleCastle guildBattleCastle = TSingleton<CSGuildBattleCastleManager>.Instance.GetGuildBattleCastle(selectCastleTID);
			List<long> memberRankList = null;
			memberRankList = guildBattleCastle.GetMemberRankList();
			for (int j = 0; j < memberRankList.Count; j++)
			{
				SortingData2 sortingData = new SortingData2();
				sortingData.KeyValue = memberRankList[j];
				sortingData.VarName = j + 1;
				a_GridBuilder.AddData(j, sortingData);
			}
			a_GridBuilder.AddMakeTable(this, false);
		}
	}

	protected void InitButtonHandler()
	{
		// The exit button is bound by method name to the base back-button behaviour.
		base.EventButtonAdder("g38_12_0_2_ExitBtn", "OnBackButton");
	}

	protected void InitToggleHandler()
	{
		// The third argument comes back as param in OnChange_RankTab and becomes mCurrTab.
		base.EventToggleAdder("g38_12_1_2_0_Tab", "OnChange_RankTab", 0);
		base.EventToggleAdder("g38_12_1_2_1_Tab", "OnChange_RankTab", 1);
	}

	/// <summary>
	/// Acts only when the toggle's value is on. An event from a toggle that is off changes nothing,
	/// so only the tab that ends up selected triggers a refresh.
	/// </summary>
	private void OnChange_RankTab(int param, GameObject go)
	{
		if (go != null)
		{
			UIToggle toggle = go.GetComponent<UIToggle>();
			if (toggle != null && toggle.value)
			{
				this.mCurrTab = (long)param;
				this.RefreshGrid();
			}
		}
	}

	/// <summary>
	/// Window title text.
	/// </summary>
	private string Onxxx_g38_12_0_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG38_3__12");
	}

	private string Onxxx_g38_3_5_1_1_2_0_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG38_3__13");
	}

	private string Onxxx_g38_3_5_1_1_2_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG38_3__14");
	}

	/// <summary>
	/// Column header texts for the two grids. The last header of the guild grid and the last header
	/// of the member grid both use CSG38_3__17.
	/// </summary>
	private string Onxxx_g38_12_1_4_0_0_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG38_3__16");
	}

	private string Onxxx_g38_12_1_4_0_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG38_3__17");
	}

	/// <summary>
	/// Alternates row backgrounds by rank: an even rank gives UI_1704 and an odd rank gives
	/// UI_1705. For example, rank 3 gives 3 % 2 = 1, so UI_1705. A rank of 0 or less returns an
	/// empty image name.
	/// </summary>
	private string Onxxx_g38_3_5_1_1_3_0_0_1_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string result = string.Empty;
		if (a_KeyName > 0L)
		{
			if (a_KeyName % 2L == 0L)
			{
				result = "UI_1704";
			}
			else
			{
				result = "UI_1705";
			}
		}
		return result;
	}

	/// <summary>
	/// Builds "rank.guildname" from the guild ID in a_KeyValue; for example, rank 2 becomes
	/// "2.&lt;name&gt;". The result is wrapped in colour tags by guild. An ID of 0 or less yields
	/// an empty label.
	/// </summary>
	private string Onxxx_g38_3_5_1_1_3_0_0_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string label = string.Empty;
		if (a_KeyValue > 0L)
		{
			label = LanvoTra.PlayerData.GuildManager.Instance.GetGuildName(a_KeyValue);
			label = a_KeyName + "." + label;
			label = this.SetLabelColorByGuild(a_KeyValue, label);
		}
		return label;
	}

	/// <summary>
	/// Reads variable 12404 of the selected castle's entry for this guild and formats it with
	/// GetString_Currency. The guild entry is used without a null check, unlike the member handlers
	/// below.
	/// </summary>
	private string Onxxx_g38_3_5_1_1_3_0_0_3_Point(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string label = string.Empty;
		if (a_KeyValue > 0L)
		{
			long selectCastleTID = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;
			CSGuildBattleCastle guildBattleCastle = TSingleton<CSGuildBattleCastleManager>.Instance.GetGuildBattleCastle(selectCastleTID);
			long points = 0L;
			CSGuildBattleGuild guildBattleGuild = guildBattleCastle.GetGuildBattleGuild(a_KeyValue);
			points = guildBattleGuild.GetVarValue(12404L);
			label = CSUtils.Instance.GetString_Currency(points);
			label = this.SetLabelColorByGuild(a_KeyValue, label);
		}
		return label;
	}

	private string Onxxx_g38_12_1_4_1_0_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG38_3__18");
	}

	private string Onxxx_g38_12_1_4_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG38_3__19");
	}

	private string Onxxx_g38_12_1_4_1_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG38_3__20");
	}

	private string Onxxx_g38_12_1_4_1_3_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG38_3__17");
	}

	/// <summary>
	/// Member row name: "rank.playername", looked up through CSUsersInfo and coloured by account
	/// with SetLabelColor.
	/// </summary>
	private string Onxxx_g38_12_1_3_1_0_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string label = string.Empty;
		if (a_KeyValue > 0L)
		{
			label = CSUsersInfo.Instance.GetPlayerName(a_KeyValue);
			label = a_KeyName + "." + label;
			label = this.SetLabelColor(a_KeyValue, label);
		}
		return label;
	}

	/// <summary>
	/// Win count is variable 12455 of the member entry. If the castle has no entry for this
	/// account, the cell stays empty.
	/// </summary>
	private string Onxxx_g38_12_1_3_1_0_3_Win(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string label = string.Empty;
		if (a_KeyValue > 0L)
		{
			long selectCastleTID = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;
			CSGuildBattleCastle guildBattleCastle = TSingleton<CSGuildBattleCastleManager>.Instance.GetGuildBattleCastle(selectCastleTID);
			long winCount = 0L;
			CSGuildBattleMember guildBattleMember = guildBattleCastle.GetGuildBattleMember(a_KeyValue);
			if (guildBattleMember != null)
			{
				winCount = guildBattleMember.GetVarValue(12455L);
				label = CSUtils.Instance.GetString_Currency(winCount);
				label = this.SetLabelColor(a_KeyValue, label);
			}
		}
		return label;
	}

	/// <summary>
	/// Lose count is variable 12456 of the member entry. It is empty when the member is not found.
	/// </summary>
	private string Onxxx_g38_12_1_3_1_0_4_Lose(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string label = string.Empty;
		if (a_KeyValue > 0L)
		{
			long selectCastleTID = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;
			CSGuildBattleCastle guildBattleCastle = TSingleton<CSGuildBattleCastleManager>.Instance.GetGuildBattleCastle(selectCastleTID);
			long loseCount = 0L;
			CSGuildBattleMember guildBattleMember = guildBattleCastle.GetGuildBattleMember(a_KeyValue);
			if (guildBattleMember != null)
			{
				loseCount = guildBattleMember.GetVarValue(12456L);
				label = CSUtils.Instance.GetString_Currency(loseCount);
				label = this.SetLabelColor(a_KeyValue, label);
			}
		}
		return label;
	}

	/// <summary>
	/// Registered for the member grid's point column. It reads variable 12458 of the member entry
	/// and is empty when the member is not found.
	/// </summary>
	private string Onxxx_g38_12_1_3_0_0_5_Point(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string label = string.Empty;
		if (a_KeyValue > 0L)
		{
			long selectCastleTID = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;
			CSGuildBattleCastle guildBattleCastle = TSingleton<CSGuildBattleCastleManager>.Instance.GetGuildBattleCastle(selectCastleTID);
			long points = 0L;
			CSGuildBattleMember guildBattleMember = guildBattleCastle.GetGuildBattleMember(a_KeyValue);
			if (guildBattleMember != null)
			{
				points = guildBattleMember.GetVarValue(12458L);
				label = CSUtils.Instance.GetString_Currency(points);
				label = this.SetLabelColor(a_KeyValue, label);
			}
		}
		return label;
	}

	/// <summary>
	/// Hides every child of the column group and of the list parent. It then re-enables only the
	/// child at index mCurrTab in each, so exactly one header row and one list are visible.
	/// </summary>
	private void RefreshGrid()
	{
		Transform columnGroup = base.GetUIGameObject("g38_12_1_4_ColumnGroup");
		Transform listParent = base.GetUIGameObject("g38_12_1_3_List");
		int childCount = columnGroup.childCount;
		for (int i = 0; i < childCount; i++)
		{
			GameObject columnObject = columnGroup.GetChild(i).gameObject;
			columnObject.SetActive(false);
		}
		childCount = listParent.childCount;
		for (int j = 0; j < childCount; j++)
		{
			GameObject listObject = listParent.GetChild(j).gameObject;
			listObject.SetActive(false);
		}
		Transform tabColumn = columnGroup.GetChild((int)this.mCurrTab);
		if (tabColumn == null)
		{
			return;
		}
		Transform tabList = listParent.GetChild((int)this.mCurrTab);
		if (tabList == null)
		{
			return;
		}
		GameObject tabColumnObject = tabColumn.gameObject;
		GameObject tabListObject = tabList.gameObject;
		tabColumnObject.SetActive(true);
		tabListObject.SetActive(true);
		// Asks for the active list to be updated under this window's id "g38_12" and the list's
		// own object name. That name is what UpdateGridControls compares against.
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g38_12", tabListObject.name, 0L);
		// The scroll view, if the list parent has one, is reset after the content changes so the
		// new list starts at its first position.
		UIScrollView scrollView = listParent.GetComponent<UIScrollView>();
		if (scrollView)
		{
			scrollView.ResetPosition();
		}
	}

	/// <summary>
	/// Wraps text in NGUI colour markup closed by "[-]", keyed by account ID. The viewer's own
	/// account is bright green. If the viewer has no guild (ID 0), the text is white. A member of
	/// the viewer's guild gets the LBL_COLOR_HEX_BASE_SKYBLUE prefix, appended as is without added
	/// brackets. Anyone else gets no opening tag, only the text and "[-]".
	/// </summary>
	private string SetLabelColor(long keyValue, string text)
	{
		string coloredText = string.Empty;
		if (CSPlayer.Instance.GetMyAID() == keyValue)
		{
			coloredText = coloredText + "[" + CSReadOnly.COLOR_HEX_GREEN_BRIGHT + "]";
		}
		else
		{
			long guildID = LanvoTra.PlayerData.GuildManager.Instance.GetGuildID(CSPlayer.Instance.GetMyAID());
			long rowGuildID = LanvoTra.PlayerData.GuildManager.Instance.GetGuildID(keyValue);
			if (guildID == 0L)
			{
				coloredText = coloredText + "[" + CSReadOnly.COLOR_HEX_WHITE + "]";
			}
			else if (guildID == rowGuildID)
			{
				coloredText += CSReadOnly.LBL_COLOR_HEX_BASE_SKYBLUE;
			}
		}
		coloredText += text;
		return coloredText + "[-]";
	}

	/// <summary>
	/// Same markup, but keyValue is already a guild ID, so no lookup is made for the row. The
	/// viewer's own guild is bright green. Every other case, including a viewer with no guild, is
	/// white.
	/// </summary>
	private string SetLabelColorByGuild(long keyValue, string text)
	{
		string coloredText = string.Empty;
		long guildID = LanvoTra.PlayerData.GuildManager.Instance.GetGuildID(CSPlayer.Instance.GetMyAID());
		long rowGuildID = keyValue;
		if (guildID == 0L)
		{
			coloredText = coloredText + "[" + CSReadOnly.COLOR_HEX_WHITE + "]";
		}
		else if (guildID == rowGuildID)
		{
			coloredText = coloredText + "[" + CSReadOnly.COLOR_HEX_GREEN_BRIGHT + "]";
		}
		else
		{
			coloredText = coloredText + "[" + CSReadOnly.COLOR_HEX_WHITE + "]";
		}
		coloredText += text;
		return coloredText + "[-]";
	}

	/// <summary>
	/// Opens on the guild tab by running the toggle handler with index 0. It only refreshes if that
	/// toggle is currently on.
	/// </summary>
	public void InitUI()
	{
		Transform guildTab = base.GetUIGameObject("g38_12_1_2_0_Tab");
		this.OnChange_RankTab(0, guildTab.gameObject);
	}
}

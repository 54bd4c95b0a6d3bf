/*
 * Three NGUI screens for a PVP ranking feature, each a UIManager2 that registers handlers keyed by
 * control name in InitUIManager. Each handler returns a string and sets a_ResultType to mark it as
 * text, an image name or None. CSG21_3 fills a rank grid from CSRankManager.GetPVPRKList, marks
 * the local player's row with a color tag and outline, and runs a once-per-second countdown
 * coroutine. CSG21_4 shows fixed localized text and closes on a background click. CSG21_5 lists
 * rewards taken from the CompeteReward table and resolves each reward's icon and count through the
 * Billing table.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class CSG21_3 : UIManager2
{
	#region Member

	/// <summary>
	/// Keys passed as the second argument of GetPlayerData. They read compete points, quest score
	/// and last rank refresh time for the given player, as the names state.
	/// </summary>
	private const long SDATA_COMPETE_POINT = 10056;
	private const long SDATA_QUEST_SCORE = 10141;
	private const long SDATA_LAST_RANK_REFRESH_TIME = 12207;

	/// <summary>
	/// The builder last filled by UpdateGridControls. It is kept so that it can be cleared before
	/// the next rebuild and destroyed on UIM_DELETE.
	/// </summary>
	private NGUIGridBuilder m_GridBuilder;

	#endregion

	#region Mono

	protected override void OnDestroy()
	{
		Release();
	}

	#endregion

	/// <summary>
	/// Handlers fall into three groups: fixed header labels (g21_3_2_1_*), per-row cells of the
	/// rank grid (g21_3_2_2_*) that read the row's AID from a_Par[0], and the refresh timer section
	/// (g21_3_2_3_*). Button handlers are registered last.
	/// </summary>
	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("g21_3_2_1_1_1_Rank"				, Onxxx_g21_3_2_1_1_1_Rank);
		SpecialControlHandler.Add("g21_3_2_1_1_2_Name"				, Onxxx_g21_3_2_1_1_2_Name);
		SpecialControlHandler.Add("g21_3_2_1_1_3_Level"				, Onxxx_g21_3_2_1_1_3_Level);
		SpecialControlHandler.Add("g21_3_2_1_1_4_Point"				, Onxxx_g21_3_2_1_1_4_Point);
		SpecialControlHandler.Add("g21_3_2_1_1_5_Force"				, Onxxx_g21_3_2_1_1_5_Force);
		SpecialControlHandler.Add("g21_3_2_1_1_6_Guild"				, Onxxx_g21_3_2_1_1_6_Guild);
		SpecialControlHandler.Add("g21_3_2_1_1_7_Info"				, Onxxx_g21_3_2_1_1_7_Info);
		
		SpecialControlHandler.Add("g21_3_2_2_1_1_0_BG"				, Onxxx_g21_3_2_2_1_1_0_BG);
		SpecialControlHandler.Add("g21_3_2_2_1_1_1_Rank"			, Onxxx_g21_3_2_2_1_1_1_Rank);
		SpecialControlHandler.Add("g21_3_2_2_1_1_2_Name"			, Onxxx_g21_3_2_2_1_1_2_Name);
		SpecialControlHandler.Add("g21_3_2_2_1_1_3_Level"			, Onxxx_g21_3_2_2_1_1_3_Level);
		SpecialControlHandler.Add("g21_3_2_2_1_1_4_Point"			, Onxxx_g21_3_2_2_1_1_4_Point);
		SpecialControlHandler.Add("g21_3_2_2_1_1_5_Force"			, Onxxx_g21_3_2_2_1_1_5_Force);
		SpecialControlHandler.Add("g21_3_2_2_1_1_6_Guild"			, Onxxx_g21_3_2_2_1_1_6_Guild);
		SpecialControlHandler.Add("g21_3_2_2_1_1_7_InfoBtn"			, Onxxx_g21_3_2_2_1_1_7_InfoBtn);
		
		SpecialControlHandler.Add("g21_3_2_3_1_Name"				, Onxxx_g21_3_2_3_1_Name);
		SpecialControlHandler.Add("g21_3_2_3_2_Progress"			, Onxxx_g21_3_2_3_2_Progress);
		SpecialControlHandler.Add("g21_3_2_3_2_2_Thumb"				, Onxxx_g21_3_2_3_2_2_Thumb);
		SpecialControlHandler.Add("g21_3_2_3_3_Desc"				, Onxxx_g21_3_2_3_3_Desc);
		SpecialControlHandler.Add("g21_3_2_3_4_Label"				, Onxxx_g21_3_2_3_4_Label);
		
		InitButtonHandler();
	}

	#region UI Override

	/// <summary>
	/// Closing this screen also tears down the g21_7 asset and the g21_2 and g21_1 prefabs, so the
	/// whole group closes together.
	/// </summary>
	public override void OnBackButton()
	{
		TSingleton<CS2DAssetManager>.Instance.DestroyGO("g21_7");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g21_3");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g21_2");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g21_1");
	}

	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		// Runs for every message, not only for deletes, before the message type is checked.
		TSingleton<UIPrefabManager>.Instance.RemoveUIStack(this.name);

		// On delete, the rows are destroyed and the reference is dropped. This keeps a later
		// rebuild from calling ClearAndDestroy on a builder that was already torn down.
		if(a_MessageID == UIMessage.UIM_DELETE && m_GridBuilder != null)
		{
			m_GridBuilder.ClearAndDestroy(this);
			m_GridBuilder = null;
		}
			
		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}

	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

		// Only the rank grid is rebuilt here; any other grid gets just the base behavior.
		if (a_GO.name == "g21_3_2_2_1_Grid" && a_GridBuilder != null) 
		{
			// Both the previously held builder and the incoming one are cleared, so no old rows
			// remain before the new list is added.
			if (m_GridBuilder != null)
				m_GridBuilder.ClearAndDestroy(this);
			
			a_GridBuilder.ClearAndDestroy(this);
			m_GridBuilder = a_GridBuilder;
			
			// Row i gets KeyValue i (0-based) and par1 set to the i-th rank list entry. The row
			// handlers read a_Par[0] as a player AID and skip values of 0 or below. An empty list
			// yields an empty table.
			var orderList = CSRankManager.Instance.GetPVPRKList();
			for (int i = 0; i < orderList.Count; ++i) {
				LanvoTra.SortingData2 sortData = new LanvoTra.SortingData2();
				sortData.KeyValue = i;
				sortData.par1 = orderList[i];
				m_GridBuilder.AddData(i, sortData);
			}
			
			// The table is rebuilt once, after all rows have been added.
			m_GridBuilder.ReMakeTable(this, false);

			// The view scrolls back to its start so the top ranks show after a rebuild.
			var drag = m_GridBuilder.GetComponentInParent<UIScrollView>();
			drag.ResetPosition();
		}
	}

	/// <summary>
	/// This is a second way to fill the same grid, through UIReuseGrid. It returns without change
	/// if the grid object or component is missing, and it initializes the grid on first use before
	/// clearing the old items.
	/// </summary>
	public void UpdateScrollList()
	{
		GameObject gridObject = GetGameObject("g21_3_2_2_1_Grid");
		if( gridObject == null )
			return;

		UIReuseGrid reuseGrid = gridObject.GetComponent<UIReuseGrid>();
		if( reuseGrid == null )
			return;

		if( reuseGrid.IsInit() == false )
			reuseGrid.InitData(null);

		reuseGrid.ClearItem(false);

		var orderList = CSRankManager.Instance.GetPVPRKList();
		for (int i=0; i<orderList.Count; ++i) {
			UIReuseContentsData data = new UIReuseContentsData();
			// Keys start at 1 here, while UpdateGridControls starts at 0. With three entries the
			// keys are 1, 2 and 3, and the BG handler gives the striped image only to key 2.
			data.SetKeyValue(i + 1);	// 고유키// 기존 코드가 해당 함수에 넘어온 값 + 1을 해서 넘어오던 부분이 있어서 추가.
			data.SetParam(orderList[i], 0);
			reuseGrid.AddItem(data, false);
		}

		// Cells are refreshed once after all items are added; the scroll view is optional and is
		// reset only if present.
		reuseGrid.UpdateAllCellData();
		UIReuseScrollView scrolView = reuseGrid.GetComponentInParent<UIReuseScrollView>();
		if( scrolView )
			scrolView.ResetPosition();
	}

	#endregion

	#region Button Handler

	// [주의] InitButtonHandler에 UICode Handler명을 등록해 주세요.
	protected void InitButtonHandler()
	{
		//----------------------UICode--------------------------------

		EventButtonAdder_ParamGameObject("g21_3_2_2_1_1_7_InfoBtn", "OnClick_g21_3_2_2_1_1_7_InfoBtn");
	}

	/// <summary>
	/// Param 0 of the row's UIContents is taken as the AID. Note that 0 passes this check (&gt;=
	/// 0), while the cell handlers require &gt; 0.
	/// </summary>
	private void OnClick_g21_3_2_2_1_1_7_InfoBtn(GameObject a_GO) 
	{
		UIContents contents = a_GO.GetComponent<UIContents>();
		if(contents != null)
		{
			long aAID = contents.GetParam(0);
			if(aAID >= 0)
				CSGameConnector.Instance.RequestScoutUserInfo(aAID);
		}
	}

	#endregion

	#region TextHandlerMethod

	/// <summary>
	/// The header labels (Rank through Info) each return a fixed localized string and ignore their
	/// arguments.
	/// </summary>
	private string Onxxx_g21_3_2_1_1_1_Rank(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG21_3__1");
	}

	private string Onxxx_g21_3_2_1_1_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG21_3__2");
	}

	private string Onxxx_g21_3_2_1_1_3_Level(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG21_3__3");
	}

	private string Onxxx_g21_3_2_1_1_4_Point(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG21_3__4");
	}

	private string Onxxx_g21_3_2_1_1_5_Force(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG21_3__5");
	}

	private string Onxxx_g21_3_2_1_1_6_Guild(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG21_3__6");
	}

	private string Onxxx_g21_3_2_1_1_7_Info(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG21_3__7");
	}

	/// <summary>
	/// Alternating row background. Only positive even keys get the image: key 4 gives
	/// "Compete_1063", while keys 3 and 0 give an empty name.
	/// </summary>
	private string Onxxx_g21_3_2_2_1_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string res = string.Empty;
		if(a_KeyValue > 0 && (a_KeyValue % 2) == 0)
		{
			res = "Compete_1063";
		}
		return res;
	}

	/// <summary>
	/// Like the other row cells, this needs a non-empty a_Par and AID &gt; 0. It also needs
	/// CSRankManager to have a PVPRank_INFO for that AID. Otherwise it returns empty and leaves the
	/// label effect untouched. info.Order is inserted into the localized format.
	/// </summary>
	private string Onxxx_g21_3_2_2_1_1_1_Rank(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string res = string.Empty;

		if(a_Par != null && a_Par.Count > 0)
		{
			long aAID = a_Par[0];
			if(aAID > 0)
			{
				CSRankManager.PVPRank_INFO info = CSRankManager.Instance.GetPVPRank(aAID);
				if(info != null)
				{
					res = GetColorText(aAID, CSUtils.GetLocalString("CSG21_3__8"), info.Order.ToString());
					SetLabelEffect(a_GO, aAID);
				}
			}
		}

		return res;
	}

	/// <summary>
	/// The player name comes from CSUsersInfo and is wrapped in the row's color tag.
	/// </summary>
	private string Onxxx_g21_3_2_2_1_1_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string res = string.Empty;

		if(a_Par != null && a_Par.Count > 0)
		{
			long aAID = a_Par[0];
			if(aAID > 0)
			{
				res = GetColorText(aAID, "{0}", CSUsersInfo.Instance.GetPlayerName(aAID));
				SetLabelEffect(a_GO, aAID);
			}
		}

		return res;
	}

	/// <summary>
	/// Level comes from CSUsersInfo rather than CSPlayer; the same AID guard applies.
	/// </summary>
	private string Onxxx_g21_3_2_2_1_1_3_Level(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string res = string.Empty;

		if(a_Par != null && a_Par.Count > 0)
		{
			long aAID = a_Par[0];
			if(aAID > 0)
			{
				long aData = CSUsersInfo.Instance.GetPlayerLevel(aAID);
				res = GetColorText(aAID, "{0}", aData.ToString());
				SetLabelEffect(a_GO, aAID);
			}
		}
		
		return res;
	}

	/// <summary>
	/// The value is formatted with N0, which adds group separators and no decimals under the
	/// current culture; for example, 12345 becomes "12,345" with en-US settings.
	/// </summary>
	private string Onxxx_g21_3_2_2_1_1_4_Point(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string res = string.Empty;

		if(a_Par != null && a_Par.Count > 0)
		{
			long aAID = a_Par[0];
			if(aAID > 0)
			{
				long aData = CSPlayer.Instance.GetPlayerInfo(aAID).GetPlayerData(0, SDATA_COMPETE_POINT);
				res = GetColorText(aAID, "{0:N0}", aData);
				SetLabelEffect(a_GO, aAID);
			}
		}
			
		return res;
	}

	/// <summary>
	/// Same pattern as the point cell, but it reads the SDATA_QUEST_SCORE key.
	/// </summary>
	private string Onxxx_g21_3_2_2_1_1_5_Force(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string res = string.Empty;

		if(a_Par != null && a_Par.Count > 0)
		{
			long aAID = a_Par[0];
			if(aAID > 0)
			{
				long aData = CSPlayer.Instance.GetPlayerInfo(aAID).GetPlayerData(0, SDATA_QUEST_SCORE);
				res = GetColorText(aAID, "{0:N0}", aData);
				SetLabelEffect(a_GO, aAID);
			}
		}
		
		return res;
	}

	/// <summary>
	/// Players with a guild ID of 0 or below show "-" instead of a guild name. Either way the text
	/// is colored and the effect applied.
	/// </summary>
	private string Onxxx_g21_3_2_2_1_1_6_Guild(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string res = string.Empty;

		if(a_Par != null && a_Par.Count > 0)
		{
			long aAID = a_Par[0];
			if(aAID > 0)
			{
				long guildID = CSPlayer.Instance.Get_GuildID(aAID);
				if( guildID > 0 )
				{
					res = GetColorText(aAID, "{0}", LanvoTra.PlayerData.GuildManager.Instance.GetGuildName("GUILD_NAME", guildID));
				}
				else
				{
					res = GetColorText(aAID, "{0}", "-");
				}
				SetLabelEffect(a_GO, aAID);
			}
		}

		return res;
	}

	/// <summary>
	/// The info button is hidden (alpha 0) on the local player's own row and shown on every other
	/// row. With no valid AID the alpha is left as it was. No text is produced.
	/// </summary>
	private string Onxxx_g21_3_2_2_1_1_7_InfoBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		string res = string.Empty;

		if(a_Par != null && a_Par.Count > 0)
		{
			long aAID = a_Par[0];
			if(aAID > 0)
			{
				if(aAID == CSPlayer.Instance.GetMyAID())
				{
					TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0.0f);
				}
				else
				{
					TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 1.0f);
				}
			}
		}

		return res;
	}

	private string Onxxx_g21_3_2_3_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG21_3__9");		
	}

	/// <summary>
	/// Fills the bar with the rate from GetRestTimeRate, using the stored refresh time and
	/// DEF_RANKING_RESET_TIME. The player data is read with AID argument 0.
	/// </summary>
	private string Onxxx_g21_3_2_3_2_Progress(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;

		UIProgressBar bar = a_GO.GetComponent<UIProgressBar>();
		if(bar != null)
		{
			long aRestTime = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, SDATA_LAST_RANK_REFRESH_TIME);
			float aRate = TSingleton<CSTimeManager>.Instance.GetRestTimeRate(aRestTime, CSReadOnly.DEF_RANKING_RESET_TIME);
			bar.value = aRate;
		}

		return string.Empty;
	}

	/// <summary>
	/// StopCoroutine by name only stops coroutines started by name, so both calls use the string
	/// form. This ensures a re-run of this handler leaves just one countdown updating the label.
	/// </summary>
	private string Onxxx_g21_3_2_3_2_2_Thumb(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;

		//타일머
		this.StopCoroutine("OnUpdateRankRefreshTimeCoroutine");
		this.StartCoroutine("OnUpdateRankRefreshTimeCoroutine", a_GO);

		return string.Empty;
	}

	private string Onxxx_g21_3_2_3_3_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG21_3__10");		
	}

	/// <summary>
	/// Shows the stored refresh time as a formatted date and time string, or empty when the value
	/// is 0 or below.
	/// </summary>
	private string Onxxx_g21_3_2_3_4_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string res = string.Empty;

		//타일 표현
		long aRestTime = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, SDATA_LAST_RANK_REFRESH_TIME);
		if( aRestTime > 0 )
		{
			res = TSingleton<CSTimeManager>.Instance.GetTimeSTR_MM_dd_HH_mm_ss(aRestTime);
		}

		return res;
	}

	#endregion

	/// <summary>
	/// The refresh time is read once, when the coroutine starts. The label is rewritten every
	/// second while IsRestTime holds, and it keeps its last text once time runs out. A missing
	/// object or UILabel ends the coroutine at once.
	/// </summary>
	IEnumerator OnUpdateRankRefreshTimeCoroutine(GameObject a_GO)
	{
		if (a_GO != null)
		{
			UILabel aLabel = a_GO.GetComponent<UILabel>();
			if( aLabel != null )
			{
				long restTime = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, SDATA_LAST_RANK_REFRESH_TIME);
				while(TSingleton<CSTimeManager>.Instance.IsRestTime(restTime))
				{
					aLabel.text = TSingleton<CSTimeManager>.Instance.GetRestTimeSTR(restTime);
					yield return new WaitForSeconds(1.0f);
				}
			}
		}
		
		yield return null;
	}
	
	/// <summary>
	/// Wraps formatted data in an NGUI [RRGGBBAA] color tag, green for the local player and black
	/// for others, then closes it with LBL_COLOR_HEX_QUIT. For example, the local AID with "{0}"
	/// and "Abc" gives "[14DD22FF]Abc" followed by the closing tag.
	/// </summary>
	private string GetColorText(long a_AID, string a_Format, object a_ObjData)
	{
		StringBuilder aStr = new StringBuilder();

		if( a_AID == CSPlayer.Instance.GetMyAID() ) 
		{
			aStr.Append("[14DD22FF]");
		}
		else
		{
			aStr.Append("[000000FF]");
		}

		aStr.Append(string.Format(a_Format, a_ObjData));
		aStr.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);

		return aStr.ToString();
	}

	/// <summary>
	/// Sets the outline for the local player and resets it to None otherwise. A label that shows
	/// another player after showing the local one therefore loses the outline. Objects without a
	/// UILabel are left unchanged.
	/// </summary>
	private void SetLabelEffect(GameObject labelObj, long a_AID)
	{
		string labelText = string.Empty;
		bool isMyAID = false;

		if( a_AID == CSPlayer.Instance.GetMyAID() )
		{
			isMyAID = true;
		}

		UILabel label = labelObj.GetComponent<UILabel>();
		if(label != null)
		{
			if(isMyAID)
			{
				label.effectStyle = UILabel.Effect.Outline;
			}
			else
			{
				label.effectStyle = UILabel.Effect.None;
			}
		}
	}
};

/// <summary>
/// A text-only popup: three localized labels, closed by clicking the background.
/// </summary>
public class CSG21_4 : UIManager2
{
	#region Member

	#endregion

	#region Mono

	protected override void OnDestroy()
	{
		Release();
	}

	#endregion

	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("g21_4_2_1_Title"				, Onxxx_g21_4_2_1_Title);
		SpecialControlHandler.Add("g21_4_2_2_Desc"				, Onxxx_g21_4_2_2_Desc);
		SpecialControlHandler.Add("g21_4_2_3_Content"			, Onxxx_g21_4_2_3_Content);

		InitButtonHandler();
	}

	#region UI Override

	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}	

	protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
	{
		base.ToggleEventHandlerOnlyGrid(a_Param, a_GO);

		if(a_GO != null)
		{
			UIToggle toggle = a_GO.GetComponent<UIToggle>();
			if(toggle != null && toggle.value == true)
			{
				long aKeyValue = a_GO.GetComponent<UIContents>().GetKeyValue();
			}
		}
	}

	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

		if(a_GO.name == string.Empty && a_GridBuilder != null)
		{
			a_GridBuilder.ClearAndDestroy(this);

			List<long> orderList = new List<long>();
			for(int i = 0; i < orderList.Count; ++i)
			{
				LanvoTra.SortingData2 sortData = new LanvoTra.SortingData2();
				sortData.KeyValue = i;
				sortData.par1 = orderList[i];
				sortData.par2 = orderList[i];
				sortData.par3 = orderList[i];
				a_GridBuilder.AddData(i, sortData);
			}

			a_GridBuilder.ReMakeTable(this, false);
		}
	}

	#endregion

	#region Button Handler

	// [주의] InitButtonHandler에 UICode Handler명을 등록해 주세요.
	protected void InitButtonHandler()
	{
		//----------------------UICode--------------------------------		
		EventButtonAdder_ParamGameObject("g21_4_0_BG", "OnClick_g21_4_0_BG");
	}

	/// <summary>
	/// Deletes the UI prefab registered under this GameObject's name, which closes the popup
	/// itself.
	/// </summary>
	private void OnClick_g21_4_0_BG(GameObject a_GO)
	{
		TSingleton<UIPrefabManager>.Instance.UIDelete(this.gameObject.name);
	}

	#endregion

	#region TextHandlerMethod

	private string Onxxx_g21_4_2_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG21_4__1");
	}

	private string Onxxx_g21_4_2_2_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG21_4__2");
	}

	/// <summary>
	/// Nine localized strings, keys __3 through __11, are joined in order with no separator. Any
	/// spacing or line breaks must come from the strings themselves.
	/// </summary>
	private string Onxxx_g21_4_2_3_Content(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		StringBuilder res = new StringBuilder();
		res.Append(CSUtils.GetLocalString("CSG21_4__3"));
		res.Append(CSUtils.GetLocalString("CSG21_4__4"));
		res.Append(CSUtils.GetLocalString("CSG21_4__5"));
		res.Append(CSUtils.GetLocalString("CSG21_4__6"));
		res.Append(CSUtils.GetLocalString("CSG21_4__7"));
		res.Append(CSUtils.GetLocalString("CSG21_4__8"));
		res.Append(CSUtils.GetLocalString("CSG21_4__9"));
		res.Append(CSUtils.GetLocalString("CSG21_4__10"));
		res.Append(CSUtils.GetLocalString("CSG21_4__11"));

		return res.ToString();
	}

	#endregion
};

/// <summary>
/// A reward list popup. Rows come from one CompeteReward group and show each reward's rank
/// threshold, icon and count.
/// </summary>
public class CSG21_5 : UIManager2
{
	#region Member

	/// <summary>
	/// GetPlayerData key for the compete rank, as named.
	/// </summary>
	private const long SDATA_COMPETE_RANK = 10053;

	/// <summary>
	/// Codes compared with the Billing column BILL_ITEM_TYPE_1 to choose where a reward's icon
	/// comes from.
	/// </summary>
	private const long ITEMTYPE_CMD = 1;
	private const long ITEMTYPE_ITEM = 2;
	private const long ITEMTYPE_MONEY = 3;

	/// <summary>
	/// Held so that the previous rows can be cleared before a rebuild.
	/// </summary>
	private NGUIGridBuilder m_GridBuilder;

	// default 2
	private long mRewardType = 2;

	#endregion

	#region Mono

	protected override void OnDestroy()
	{
		Release();
	}

	#endregion

	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("g21_5_2_1_Title"				, Onxxx_g21_5_2_1_Title);
		SpecialControlHandler.Add("g21_5_2_3_1_1_Title"			, Onxxx_g21_5_2_3_1_1_Title);
		SpecialControlHandler.Add("g21_5_2_3_1_2_Icon"			, Onxxx_g21_5_2_3_1_2_Icon);
		SpecialControlHandler.Add("g21_5_2_3_1_3_Value"			, Onxxx_g21_5_2_3_1_3_Value);

		InitButtonHandler();
	}

	#region UI Override

	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}	

	protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
	{
		base.ToggleEventHandlerOnlyGrid(a_Param, a_GO);

		if(a_GO != null)
		{
			UIToggle toggle = a_GO.GetComponent<UIToggle>();
			if(toggle != null && toggle.value == true)
			{
				long aKeyValue = a_GO.GetComponent<UIContents>().GetKeyValue();
			}
		}
	}

	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

		// Rows are keyed by CompeteReward TID. The row handlers then use a_KeyValue as the
		// CompeteReward row key.
		if(a_GO.name == "g21_5_2_3_Grid" && a_GridBuilder != null)
		{
			if(m_GridBuilder != null)
				m_GridBuilder.ClearAndDestroy(this);

			a_GridBuilder.ClearAndDestroy(this);
			m_GridBuilder = a_GridBuilder;

			// mRewardType selects which CompeteReward group is listed; with the default of 2, only
			// rows whose group column is "2" appear.
			List<long> orderList = GetRewardTIDList(mRewardType);
			for(int i = 0; i < orderList.Count; ++i)
			{
				LanvoTra.SortingData2 sortData = new LanvoTra.SortingData2();
				sortData.KeyValue = orderList[i];	// 보상테이블 TID
				sortData.par1     = i + 1;	//	리스트 순번
				m_GridBuilder.AddData(i, sortData);
			}
			
			m_GridBuilder.ReMakeTable(this, false);
		}
	}

	#endregion

	#region Button Handler

	// [주의] InitButtonHandler에 UICode Handler명을 등록해 주세요.
	protected void InitButtonHandler()
	{
		//----------------------UICode--------------------------------	
		EventButtonAdder("g21_5_0_BG", "OnBackButton");
		// The background and the exit button both route to OnBackButton.
		EventButtonAdder("g21_5_1_0_ExitBtn", "OnBackButton");
	}

	private void OnClick_g21_5_0_BG(GameObject a_GO)
	{
		TSingleton<UIPrefabManager>.Instance.UIDelete(this.gameObject.name);
	}

	#endregion

	#region TextHandlerMethod

	private string Onxxx_g21_5_2_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG21_5__1");
	}

	private string Onxxx_g21_5_2_3_1_0_FG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string res = string.Empty;
		
		if(m_GridBuilder != null)
		{
			long aFromNum = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			long aMyRank = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, SDATA_COMPETE_RANK);

			if(aMyRank >= aFromNum)
			{
				res = CSReadOnly.DEF_NAME_UI_1553;
			}
		}

		return res;
	}

	/// <summary>
	/// Formats the row's COMPETEREWARD_RANK_FROM value into the localized template. Keys of 0 or
	/// below give an empty title.
	/// </summary>
	private string Onxxx_g21_5_2_3_1_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string res = string.Empty;
		if(a_KeyValue > 0)
		{
			long aFromNum = CSVDataParser.Instance.GetCSVIntData("CompeteReward", "COMPETEREWARD_RANK_FROM", a_KeyValue);
			res = string.Format(CSUtils.GetLocalString("CSG21_5__2"), aFromNum);
		}
		return res;
	}

	/// <summary>
	/// COMPETEREWARD_TYPE gives a Billing row, and only that row's first item slot is used. Type 2
	/// looks up an item icon, type 3 casts BILL_ITEM_1 to MoneyType for a money icon, and type 1
	/// looks up a command icon. Any other type, or a Billing key of 0 or below, gives an empty
	/// image name.
	/// </summary>
	private string Onxxx_g21_5_2_3_1_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string res = string.Empty;
	
		long aRewardTID = CSVDataParser.Instance.GetCSVIntData("CompeteReward", "COMPETEREWARD_TYPE", a_KeyValue);
		if(aRewardTID > 0)
		{
			long aReward1Type = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_1", aRewardTID);
			long aReward1TID = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_1", aRewardTID);

			if( aReward1Type == ITEMTYPE_ITEM )
			{
				res = CSItemBasicInfo.Instance.GetItemIconName_TID(aReward1TID);
			}
			else if( aReward1Type == ITEMTYPE_MONEY )
			{
				res = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((LanvoTra.MoneyType)aReward1TID);
			}
			else if ( aReward1Type == ITEMTYPE_CMD )
			{
				res = CSCMDBasicInfo.Instance.GetCMDIconName_TID(aReward1TID);
			}
		}

		return res;
	}

	/// <summary>
	/// Uses the same Billing lookup as the icon handler. Each of the three known types formats
	/// BILL_ITEM_COUNT_1 with GetString_Currency; unknown types give an empty string.
	/// </summary>
	private string Onxxx_g21_5_2_3_1_3_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string res = string.Empty;
		
		long aRewardTID = CSVDataParser.Instance.GetCSVIntData("CompeteReward", "COMPETEREWARD_TYPE", a_KeyValue);
		if(aRewardTID > 0)
		{
			long aReward1Type = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_1", aRewardTID);
			long aReward1TID = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_1", aRewardTID);
			long aReward1Count = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_COUNT_1", aRewardTID);

			if( aReward1Type == ITEMTYPE_ITEM )
			{
				res = CSUtils.Instance.GetString_Currency(aReward1Count);
			}
			else if( aReward1Type == ITEMTYPE_MONEY )
			{
				res = CSUtils.Instance.GetString_Currency(aReward1Count);
			}
			else if ( aReward1Type == ITEMTYPE_CMD )
			{
				res = CSUtils.Instance.GetString_Currency(aReward1Count);
			}
		}

		return res;
	}

	#endregion

	/// <summary>
	/// Returns the CompeteReward rows whose COMPETEREWARD_GROUP column equals rewardType as text;
	/// for example, 2 is matched as "2".
	/// </summary>
	private List<long> GetRewardTIDList(long rewardType)
	{
		List<long> res = new List<long>();

		res = CSVDataParser.Instance.GetColumnSameList("CompeteReward", "COMPETEREWARD_GROUP", rewardType.ToString());
		

		return res;
	}
}

/*
 * Runs the guild lobby screen, which has three tabs: a recommended-guild list with the player's
 * own application panel, a guild creation form, and a paged list of all guilds. Setup in
 * InitUIManager binds UI object names to string or image callbacks, buttons, toggles and an
 * input-change hook, and it caches the four panel objects that Update_Guild_Registration later
 * shows or hides. Callbacks read guild data from GuildManager by each row's key value. The
 * ScriptNameType they set tells the base class whether the result is text or an image name. The
 * chosen flag IDs (mBackgroundID, mPatternID) are shared by the preview callbacks, SetFlagInfo and
 * the creation request. The tween time fields link the first tab's title animation to the
 * RepositionScrollview coroutine.
 */
using UnityEngine;
using LanvoTra.PlayerData;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using LanvoTra;

public class CSG1_1 : UIManager2
{
	/// <summary>
	/// Panel roots cached in InitUIManager; Update_Guild_Registration uses them as the single place
	/// that decides which panel is active, so they must be assigned before any tab switch.
	/// </summary>
	private GameObject mAskedGuildUI;
	private GameObject mRecommendTitleUI;
	private GameObject mGuildCreateUI;
	private GameObject mGuildListUI;
	private GameObject mGuildAllListUI;
	/// <summary>
	/// Duration reported by LeanTween for the title move. RepositionScrollview keeps looping until
	/// this much time has passed, and delayedCall waits this long before showing the registration
	/// panel.
	/// </summary>
	private float mScrollviewTweenTime;
	/// <summary>
	/// Time.time when the last title tween started; RepositionScrollview measures elapsed time from
	/// here.
	/// </summary>
	private float mLastTweenTime;
	/// <summary>
	/// Compared with the requested tab to choose between showing the registration panel at once or
	/// after the title tween finishes.
	/// </summary>
	private UITab mCurrTab;
	/// <summary>
	/// Flag parts chosen for a new guild. A value of 0 or below means none is chosen: the previews
	/// then return an empty image name and creation is refused with GSYS_CREATE_FAIL_NO_SYMBOL.
	/// </summary>
	private long mBackgroundID;
	private long mPatternID;
	/// <summary>
	/// Target local Y positions for the recommended-list title: 115 when the registration panel is
	/// shown (rank 8 found), 240 when it is hidden.
	/// </summary>
	private float mBeforeAskHeight = 240f;
	private float mAfterAskHeight = 115f;
	/// <summary>
	/// Makes the third tab request the full guild list only on its first selection for this
	/// instance; after that, paging requests pages through the Prev/Next handlers.
	/// </summary>
	private bool isReqGuildList = false;

	protected override void OnDestroy()
	{
		Release();
	}

	public override void OnBackButton()
	{
		// GuildManager's guild list is reset before the base back handling runs.
		GuildManager.Instance.ResetList_Guild();
		base.OnBackButton();
	}

	protected override void InitUIManager()
	{
		// Base initialisation runs first, before the handlers below are added to
		// SpecialControlHandler.
		base.InitUIManager();
		InitUIManager_g1_1_1_TopUI();
		InitUIManager_g1_1_5_Tab();
		InitUIManager_g1_1_2_GuildListUI();
		InitUIManager_g1_1_3_GuildCreateUI();
		InitUIManager_GuildAllListUI();
		InitButtonHandler();
		InitToggleHandler();
		InitOnChangeHandler();
		// GetUIGameObject returns a Transform, so each panel is stored as its GameObject for
		// SetActive calls.
		mAskedGuildUI = GetUIGameObject("g1_1_2_3_0_GuildRegistration").gameObject;
		mRecommendTitleUI = GetUIGameObject("g1_1_2_3_1_0_Title").gameObject;
		mGuildCreateUI = GetUIGameObject("g1_1_2_4_GuildCreateUI").gameObject;
		mGuildListUI = GetUIGameObject("g1_1_2_3_GuildListUI").gameObject;
		mGuildAllListUI = GetUIGameObject("g1_1_2_5_GuildAllListUI").gameObject;
		long bgID = 0;
		long patternID = 0;
		// Default flag choice: the first GuildFlag row with GFG_TYPE 1 gives the background and
		// the first with type 2 gives the pattern. For example, if the type-1 list is [3, 7], bgID
		// becomes 3. An empty list leaves 0, so creation stays blocked until a flag is picked.
		List<long> bgList = CSVDataParser.Instance.GetColumnSameList("GuildFlag", "GFG_TYPE", "1");
		List<long> plists = CSVDataParser.Instance.GetColumnSameList("GuildFlag", "GFG_TYPE", "2");

		if (bgList.Count > 0)
			bgID = bgList[0];

		if (plists.Count > 0)
			patternID = plists[0];

		// Goes through SetFlagInfo rather than setting the fields directly, so the preview widgets
		// are refreshed with the defaults as well.
		SetFlagInfo(bgID, patternID);
	}

	/// <summary>
	/// Fills both grids from GuildManager. The recommended grid is cleared and rebuilt from scratch
	/// with ReMakeTable, and its scroll view is reset to the top. The all-guild grid keeps its
	/// existing objects (InitDataWithoutDelete) and builds through AddMakeTable.
	/// </summary>
	public override void UpdateGridControls(GameObject uigo, NGUIGridBuilder gridBuilder, long a_keyValue)
	{
		base.UpdateGridControls(uigo, gridBuilder, a_keyValue);

		if (gridBuilder != null)
		{
			if (uigo.name == "g1_1_2_3_1_2_0_Grid")
			{
				// Cleared first so rows from a previous recommendation list do not remain when the
				// new list is shorter.
				gridBuilder.ClearAndDestroy(this);

				List<long> guildList = GuildManager.Instance.GetList_Guild_Recommand();
				int n = 0;
				int num = guildList.Count;
				while (n < num)
				{
					SortingData2 sortingData = new SortingData2();
					sortingData.KeyValue = guildList[n];
					gridBuilder.AddData(n, sortingData);
					n++;
				}

				gridBuilder.ReMakeTable(this, false);

				// No null check on the Transform here, so the scroll view object must exist in the
				// prefab whenever this grid updates.
				GameObject scrollviewObj = GetUIGameObject("g1_1_2_3_1_2_ScrollView").gameObject;
				UIScrollView scrollview = scrollviewObj.GetComponent<UIScrollView>();

				if (scrollview != null)
				{
					scrollview.ResetPosition();
				}
			}
			else if (uigo.name == "g1_1_2_5_1_1_Grid")
			{
				gridBuilder.InitDataWithoutDelete(this);

				List<long> guildList = GuildManager.Instance.GetList_Guild();

				for (int n = 0; n < guildList.Count; n++)
				{
					SortingData2 sortingData = new SortingData2();
					sortingData.KeyValue = guildList[n];
					// VarName carries a 1-based position; for example, the third guild on the page
					// gets 2 + 1 = 3.
					sortingData.VarName = n + 1;
					gridBuilder.AddData(n, sortingData);
				}

				gridBuilder.AddMakeTable(this, false);
			}
		}
	}

	private void InitUIManager_g1_1_1_TopUI()
	{
		// Each handler below is looked up by the exact UI object name, so renaming an object in
		// the prefab silently drops its text or image.
		SpecialControlHandler.Add("g1_1_1_1_Title", new ProcessSpecialControlFn(Onxxx_g1_1_1_3_Title));
	}

	private void InitUIManager_g1_1_5_Tab()
	{
		// The tab labels come in pairs, two object names per tab that share one handler, so both
		// label states of a tab show the same localized text.
		SpecialControlHandler.Add("g1_1_2_1_0_0_0_Label", new ProcessSpecialControlFn(Onxxx_g1_1_5_1_1_1_Label));
		SpecialControlHandler.Add("g1_1_2_1_0_1_1_Label", new ProcessSpecialControlFn(Onxxx_g1_1_5_1_1_1_Label));
		SpecialControlHandler.Add("g1_1_2_1_1_0_0_Label", new ProcessSpecialControlFn(Onxxx_g1_1_5_2_1_1_Label));
		SpecialControlHandler.Add("g1_1_2_1_1_1_1_Label", new ProcessSpecialControlFn(Onxxx_g1_1_5_2_1_1_Label));
		SpecialControlHandler.Add("g1_1_2_1_2_0_0_Label", new ProcessSpecialControlFn(Onxxx_g1_1_2_1_2_0_0_Label));
		SpecialControlHandler.Add("g1_1_2_1_2_1_0_Label", new ProcessSpecialControlFn(Onxxx_g1_1_2_1_2_0_0_Label));
	}

	private void InitUIManager_g1_1_2_GuildListUI()
	{
		SpecialControlHandler.Add("g1_1_2_3_0_0_0_Label", new ProcessSpecialControlFn(Onxxx_g1_1_2_1_1_Label));
		SpecialControlHandler.Add("g1_1_2_3_2_0_Label", new ProcessSpecialControlFn(Onxxx_g1_1_2_3_2_0_Label));
		SpecialControlHandler.Add("g1_1_2_3_0_2_1_0_Label", new ProcessSpecialControlFn(Onxxx_g1_1_2_1_2_1_1_Label));
		SpecialControlHandler.Add("g1_1_2_3_0_2_2_0_Label", new ProcessSpecialControlFn(Onxxx_g1_1_2_1_2_2_1_Label));
		SpecialControlHandler.Add("g1_1_2_3_0_2_3_Name", new ProcessSpecialControlFn(Onxxx_g1_1_2_1_2_4_Name));
		SpecialControlHandler.Add("g1_1_2_3_0_2_4_Members", new ProcessSpecialControlFn(Onxxx_g1_1_2_1_2_5_Members));
		SpecialControlHandler.Add("g1_1_2_3_0_2_5_Flag", new ProcessSpecialControlFn(Onxxx_g1_1_2_1_2_3_Box));
		// Onxxx_GuildFlagShape is reused for the registration panel, the recommended rows and the
		// all-guild rows; it depends only on the row's keyValue.
		SpecialControlHandler.Add("g1_1_2_3_0_2_6_Shape", new ProcessSpecialControlFn(Onxxx_GuildFlagShape));
		SpecialControlHandler.Add("g1_1_2_3_0_2_7_JoinState", new ProcessSpecialControlFn(Onxxx_GuildJoinState));
		SpecialControlHandler.Add("g1_1_2_3_1_0_0_Label", new ProcessSpecialControlFn(Onxxx_g1_1_2_2_1_Label));
		SpecialControlHandler.Add("g1_1_2_3_1_2_0_0_1_0_Label", new ProcessSpecialControlFn(Onxxx_g1_1_2_2_2_1_1_1_1_Label));
		SpecialControlHandler.Add("g1_1_2_3_1_2_0_0_2_0_Label", new ProcessSpecialControlFn(Onxxx_g1_1_2_2_2_1_1_2_1_Label));
		SpecialControlHandler.Add("g1_1_2_3_1_2_0_0_3_Name", new ProcessSpecialControlFn(Onxxx_g1_1_2_2_2_1_1_4_Name));
		SpecialControlHandler.Add("g1_1_2_3_1_2_0_0_4_Members", new ProcessSpecialControlFn(Onxxx_g1_1_2_2_2_1_1_5_Members));
		SpecialControlHandler.Add("g1_1_2_3_1_2_0_0_5_Flag", new ProcessSpecialControlFn(Onxxx_g1_1_2_2_2_1_1_3_Box));
		SpecialControlHandler.Add("g1_1_2_3_1_2_0_0_6_Shape", new ProcessSpecialControlFn(Onxxx_GuildFlagShape));
		SpecialControlHandler.Add("g1_1_2_3_1_2_0_0_7_JoinState", new ProcessSpecialControlFn(Onxxx_GuildJoinState));
	}

	private void InitUIManager_g1_1_3_GuildCreateUI()
	{
		SpecialControlHandler.Add("g1_1_2_4_0_0_0_0_Label", new ProcessSpecialControlFn(Onxxx_g1_1_3_2_1_1_Label));
		SpecialControlHandler.Add("g1_1_2_4_0_1_1_0_Label", new ProcessSpecialControlFn(Onxxx_g1_1_3_2_2_1_Label));
		SpecialControlHandler.Add("g1_1_2_4_0_1_2_Label", new ProcessSpecialControlFn(Onxxx_g1_1_3_2_2_2_Label));
		SpecialControlHandler.Add("g1_1_2_4_0_1_4_0_Box", new ProcessSpecialControlFn(Onxxx_g1_1_3_2_2_4_Box));
		SpecialControlHandler.Add("g1_1_2_4_0_1_3_0_Label", new ProcessSpecialControlFn(Onxxx_g1_1_3_2_2_3_1_Label));
		SpecialControlHandler.Add("g1_1_2_4_0_2_0_0_Label", new ProcessSpecialControlFn(Onxxx_g1_1_3_2_3_1_Label));
		SpecialControlHandler.Add("g1_1_2_4_0_4_0_Label", new ProcessSpecialControlFn(Onxxx_g1_1_3_2_5_1_Label));
		SpecialControlHandler.Add("g1_1_2_4_0_4_1_Label", new ProcessSpecialControlFn(Onxxx_g1_1_3_2_5_1_1_Label));
		SpecialControlHandler.Add("g1_1_2_4_0_1_4_0_BG", new ProcessSpecialControlFn(Onxxx_PreviewBG));
		SpecialControlHandler.Add("g1_1_2_4_0_1_4_1_Shape", new ProcessSpecialControlFn(Onxxx_PreviewShape));
		SpecialControlHandler.Add("g1_1_2_4_0_0_1_Input", new ProcessSpecialControlFn(Onxxx_GuildNameInput));
		SpecialControlHandler.Add("g1_1_2_4_0_2_1_Input", new ProcessSpecialControlFn(Onxxx_IntroInput));
		SpecialControlHandler.Add("g1_1_2_4_0_0_1_0_Label", new ProcessSpecialControlFn(Onxxx_GuildNameInputLabel));
		SpecialControlHandler.Add("g1_1_2_4_0_2_1_0_Label", new ProcessSpecialControlFn(Onxxx_IntroInputLabel));
	}

	private void InitUIManager_GuildAllListUI()
	{
		// Cell handlers for the all-guild grid. Each reads the guild for its row from keyValue,
		// and the page label reads the pager state from GuildManager.
		SpecialControlHandler.Add("g1_1_2_5_1_1_0_1_1_BG", new ProcessSpecialControlFn(Onxxx_GuildFlagBG));
		SpecialControlHandler.Add("g1_1_2_5_1_1_0_1_2_Shape", new ProcessSpecialControlFn(Onxxx_GuildFlagShape));
		SpecialControlHandler.Add("g1_1_2_5_1_1_0_2_Name", new ProcessSpecialControlFn(Onxxx_GuildName));
		SpecialControlHandler.Add("g1_1_2_5_1_1_0_3_Level", new ProcessSpecialControlFn(Onxxx_GuildLevel));
		SpecialControlHandler.Add("g1_1_2_5_1_1_0_4_MemCount", new ProcessSpecialControlFn(Onxxx_GuildMemberCount));
		SpecialControlHandler.Add("g1_1_2_5_1_1_0_5_0_Label", new ProcessSpecialControlFn(Onxxx_InfoBtnLabel));
		SpecialControlHandler.Add("g1_1_2_5_1_1_0_6_0_Label", new ProcessSpecialControlFn(Onxxx_JoinBtnLabel));
		SpecialControlHandler.Add("g1_1_2_5_2_2_PageLabel", new ProcessSpecialControlFn(Onxxx_PageLabel));
		SpecialControlHandler.Add("g1_1_2_5_2_3_0_Label", new ProcessSpecialControlFn(Onxxx_g1_1_2_3_2_0_Label));
	}

	private void InitButtonHandler()
	{
		// Buttons are bound by method name string, so a renamed handler method breaks its binding
		// without a compile error.
		EventButtonAdder("g1_1_1_0_BackBtn", "OnBackButton");
		EventButtonAdder_ParamGameObject("g1_1_2_3_0_2_1_Btn", "OnClick_g1_1_2_1_2_1_Btn");
		EventButtonAdder_ParamGameObject("g1_1_2_3_0_2_2_Btn", "OnClick_g1_1_2_1_2_2_Btn");
		EventButtonAdder_ParamGameObject("g1_1_2_3_1_2_0_0_1_Btn", "OnClick_g1_1_2_2_2_1_1_1_Btn");
		EventButtonAdder_ParamGameObject("g1_1_2_3_1_2_0_0_2_Btn", "OnClick_g1_1_2_2_2_1_1_2_Btn");
		EventButtonAdder("g1_1_2_3_2_SearchBtn", "OnClick_SearchBtn");
		EventButtonAdder("g1_1_2_4_0_1_3_Btn", "OnClick_g1_1_3_2_2_3_Btn");
		EventButtonAdder("g1_1_2_4_0_4_Btn", "OnClick_g1_1_3_2_5_Btn");
		// The info button in the all-guild list reuses the detail handler of the registration
		// panel, since both only need the row's key value.
		EventButtonAdder_ParamGameObject("g1_1_2_5_1_1_0_5_InfoBtn", "OnClick_g1_1_2_1_2_2_Btn"); // 정보(상세)
		EventButtonAdder_ParamGameObject("g1_1_2_5_1_1_0_6_JoinBtn", "OnClick_GuildJoinBtn"); // 신청/취소
		EventButtonAdder("g1_1_2_5_2_0_PrevBtn", "OnClickPrevBtn");
		EventButtonAdder("g1_1_2_5_2_1_NextBtn", "OnClickNextBtn");
		// Both panels' search buttons open the same search popup.
		EventButtonAdder("g1_1_2_5_2_3_SearchBtn", "OnClick_SearchBtn");
	}

	private void InitToggleHandler()
	{
		// The trailing integers 1 to 3 are passed back as a_Param; the handlers themselves pick
		// the tab from which method was bound.
		EventToggleAdder("g1_1_2_1_0_0_BG", "ToggleEventHandler_g1_1_5_1_1_BG", 1);
		EventToggleAdder("g1_1_2_1_1_0_BG", "ToggleEventHandler_g1_1_5_2_1_BG", 2);
		EventToggleAdder("g1_1_2_1_2_0_BG", "ToggleEventHandler_g1_1_5_3_1_BG", 3);
	}

	/// <summary>
	/// Attaches UpdateCharacterCount to the intro input's onChange, with the UIInput itself bound
	/// as the delegate's only parameter. If the object or component is missing, no counter is
	/// hooked up and no error is raised.
	/// </summary>
	private void InitOnChangeHandler()
	{
		Transform uigo = GetUIGameObject("g1_1_2_4_0_2_1_Input");
		if (uigo == null)
			return;

		UIInput uiInput = uigo.GetComponent<UIInput>();
		if (uiInput == null)
			return;

		// EventDelegate resolves the method by name, so UpdateCharacterCount must keep this name
		// and its single UIInput parameter.
		EventDelegate evt2 = new EventDelegate(this, "UpdateCharacterCount");
		EventDelegate.Parameter param;
		param = new EventDelegate.Parameter();
		param.value = uiInput;
		param.expectedType = typeof(UIInput);
		evt2.parameters[0] = param;
		EventDelegate.Add(uiInput.onChange, evt2);
	}

	/// <summary>
	/// Plain label handlers like this one set StringName and return the localized text for a fixed
	/// key; the object and key arguments are ignored.
	/// </summary>
	private string Onxxx_g1_1_1_3_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG1_1__1");
	}

	private string Onxxx_g1_1_5_1_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG1_1__2");
	}

	private string Onxxx_g1_1_5_2_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG1_1__3");
	}

	private string Onxxx_g1_1_2_1_2_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG1_1__25");
	}

	private string Onxxx_g1_1_2_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG1_1__4");
	}

	private string Onxxx_g1_1_2_3_2_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG1_1__24");
	}

	private string Onxxx_g1_1_2_1_2_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG1_1__5");
	}

	private string Onxxx_g1_1_2_1_2_2_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG1_1__6");
	}

	/// <summary>
	/// Image handlers set ImageName and return a flag path from GetPath_TempGuildFlag. Here the
	/// path comes from the guild value read with 18010; when the guild is not found, an empty
	/// string is returned.
	/// </summary>
	private string Onxxx_g1_1_2_1_2_3_Box(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string strImagePath = string.Empty;

		Guild guild = GuildManager.Instance.Find_Guild(keyValue);
		if (guild != null)
		{
			long BG = guild.GetVarValue(18010);
			strImagePath = GuildManager.Instance.GetPath_TempGuildFlag(BG);
		}

		return strImagePath;
	}

	private string Onxxx_GuildFlagShape(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string strImagePath = string.Empty;
		Guild guild = GuildManager.Instance.Find_Guild(keyValue);
		if (guild != null)
		{
			// Same lookup as the background handler, but using the guild value read with 18011.
			long pattern = guild.GetVarValue(18011);
			strImagePath = GuildManager.Instance.GetPath_TempGuildFlag(pattern);
		}

		return strImagePath;
	}

	/// <summary>
	/// Builds colored NGUI text from the guild value read with 18026 and also changes the label's
	/// effect style. A value of 0 gives black text with no effect; 1 gives green text with an
	/// outline. Any other value appends only the closing color constant. A missing UILabel or guild
	/// yields an empty string.
	/// </summary>
	private string Onxxx_GuildJoinState(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		StringBuilder sb = new StringBuilder();

		UILabel lbl = cgo.GetComponent<UILabel>();
		if (lbl == null)
		{
			return sb.ToString();
		}

		Guild guild = GuildManager.Instance.Find_Guild(keyValue);
		if (guild != null)
		{ 
			long HasApply = guild.GetVarValue(18026);
			if (HasApply == 0)
			{
				// The effect style is set directly on the label as a side effect, because the
				// returned string only controls the text and color.
				lbl.effectStyle = UILabel.Effect.None;
				sb.Append("[000000FF]");
				sb.Append(CSUtils.GetLocalString("CSG1_1__7"));
			}
			else if (HasApply == 1)
			{
				lbl.effectStyle = UILabel.Effect.Outline;
				sb.Append("[14DD22FF]");
				sb.Append(CSUtils.GetLocalString("CSG1_1__8"));
			}

			sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
		}

		return sb.ToString();
	}

	private string Onxxx_g1_1_2_1_2_4_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		Guild guild = GuildManager.Instance.Find_Guild(keyValue);
		if (guild != null)
		{
			long guildLv = guild.GetVarValue(18003);

			// For example, level 3 and name "Alpha" give "Lv 3 Alpha". A missing guild returns
			// null.
			return ("Lv " + guildLv + " " + guild.Name);
		}

		return null;
	}

	/// <summary>
	/// Returns the localized prefix followed by count/max, for example the prefix then "12/30",
	/// where the maximum comes from GuildManager for the same key. When the guild is missing, "0/0"
	/// is returned without the prefix.
	/// </summary>
	private string Onxxx_g1_1_2_1_2_5_Members(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		Guild guild = GuildManager.Instance.Find_Guild(keyValue);
		if (guild != null)
		{
			long memberCount = guild.GetVarValue(18015);

			return CSUtils.GetLocalString("CSG1_1__9") + (memberCount) + "/" + GuildManager.Instance.GetMaxMemberCount(keyValue);
		}

		return "0/0";
	}

	private string Onxxx_g1_1_2_1_3_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG1_1__10");
	}

	private string Onxxx_g1_1_2_2_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG1_1__11");
	}

	private string Onxxx_g1_1_2_2_2_1_1_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG1_1__12");
	}

	private string Onxxx_g1_1_2_2_2_1_1_2_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG1_1__13");
	}

	private string Onxxx_g1_1_2_2_2_1_1_3_Box(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string strImagePath = string.Empty;

		Guild guild = GuildManager.Instance.Find_Guild(keyValue);
		if (guild != null)
		{
			long BG = guild.GetVarValue(18010);
			strImagePath = GuildManager.Instance.GetPath_TempGuildFlag(BG);
		}

		return strImagePath;
	}

	private string Onxxx_g1_1_2_2_2_1_1_4_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		Guild guild = GuildManager.Instance.Find_Guild(keyValue);
		if (guild != null)
		{
			long guildLv = guild.GetVarValue(18003);

			return ("Lv " + guildLv + " " + guild.Name);
		}

		return null;
	}

	private string Onxxx_g1_1_2_2_2_1_1_5_Members(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		Guild guild = GuildManager.Instance.Find_Guild(keyValue);
		if (guild != null)
		{
			long memberCount = guild.GetVarValue(18015);

			return CSUtils.GetLocalString("CSG1_1__14") + (memberCount) + "/" + GuildManager.Instance.GetMaxMemberCount(keyValue);
		}

		return "0/0";
	}

	private string Onxxx_g1_1_3_2_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG1_1__15");
	}

	private string Onxxx_g1_1_3_2_2_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG1_1__16");
	}

	private string Onxxx_g1_1_3_2_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG1_1__17");
	}

	/// <summary>
	/// The creation panel's box image always uses GetPath_TempGuildFlag(0), whatever flag is
	/// currently selected; the selected flag is shown by the preview handlers.
	/// </summary>
	private string Onxxx_g1_1_3_2_2_4_Box(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string result = GuildManager.Instance.GetPath_TempGuildFlag(0);

		return result;
	}

	private string Onxxx_g1_1_3_2_2_3_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG1_1__18");
	}

	private string Onxxx_g1_1_3_2_3_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG1_1__19");
	}

	private string Onxxx_g1_1_3_2_4_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG1_1__20");
	}

	private string Onxxx_g1_1_3_2_5_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG1_1__21");
	}

	private string Onxxx_g1_1_3_2_5_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		// The amount passed to the formatter is the fixed value 10000 written here, not read from
		// data.
		return CSUtils.Instance.GetString_Currency(10000);
	}

	/// <summary>
	/// Reads the GuildFlag image path for the selected background and keeps only the part after the
	/// last '/'; for example, "a/b/flag01" becomes "flag01". A path without '/' is returned
	/// unchanged, and an ID of 0 or below gives an empty string.
	/// </summary>
	private string Onxxx_PreviewBG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.ImageName;
		string strImagePath = string.Empty;

		if (mBackgroundID > 0)
		{
			strImagePath = CSVDataParser.Instance.GetCSVData("GuildFlag", "GFG_IMG_PATH", mBackgroundID);
			int idx = strImagePath.LastIndexOf('/');
			if (idx >= 0)
			{
				strImagePath = strImagePath.Substring(idx + 1);
			}
		}
		return strImagePath;
	}

	/// <summary>
	/// Same path trimming as the background preview, applied to the selected pattern ID.
	/// </summary>
	private string Onxxx_PreviewShape(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.ImageName;
		string strImagePath = string.Empty;

		if (mPatternID > 0)
		{
			strImagePath = CSVDataParser.Instance.GetCSVData("GuildFlag", "GFG_IMG_PATH", mPatternID);
			int idx = strImagePath.LastIndexOf('/');
			if (idx >= 0)
			{
				strImagePath = strImagePath.Substring(idx + 1);
			}
		}

		return strImagePath;
	}
	
	/// <summary>
	/// Used only as a setup hook: it enables select-all-on-focus on the input and returns null with
	/// resultType None, so no text or image is written.
	/// </summary>
	private string Onxxx_GuildNameInput(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;

		UIInput uiInput = cgo.GetComponent<UIInput>();
		if(uiInput != null) 
			uiInput.selectAllTextOnFocus = true;

		return null;
	}

	private string Onxxx_IntroInput(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;

		UIInput uiInput = cgo.GetComponent<UIInput>();
		if (uiInput != null)
			uiInput.selectAllTextOnFocus = true;

		return null;
	}

	private string Onxxx_GuildNameInputLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG1_1__22");
	}

	private string Onxxx_IntroInputLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG1_1__23");
	}

	private string Onxxx_InfoBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG1_1__26");
	}

	/// <summary>
	/// Chooses the join button text for a row. A key of 0 or below gives an empty label. If the
	/// player's member entry in that guild has rank 8, the CSG1_1__28 text is used; otherwise
	/// CSG1_1__27. OnClick_GuildJoinBtn uses the same rank check, so the label matches the action
	/// taken.
	/// </summary>
	private string Onxxx_JoinBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		
		if (keyValue > 0)
		{
			// 현재 길드에 가입을 했는가?
			long aid = CSPlayer.Instance.GetMyAID();
			bool isMember = false;
			GuildMember GuildMember = GuildManager.Instance.Find_GuildMember(keyValue, aid);
			if (GuildMember != null)
			{
				long rank;
				GuildMember.GetData(18103, out rank);
				if (rank == 8)
				{
					isMember = true;
				}
			}

			if (isMember)
			{
				result = CSUtils.GetLocalString("CSG1_1__28");
			}
			else
			{
				result = CSUtils.GetLocalString("CSG1_1__27");
			}
		}

		return result;
	}

	private string Onxxx_GuildFlagBG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string strImagePath = string.Empty;

		Guild guild = GuildManager.Instance.Find_Guild(keyValue);
		if (guild != null)
		{
			long BG = guild.GetVarValue(18010);
			strImagePath = GuildManager.Instance.GetPath_TempGuildFlag(BG);

		}

		return strImagePath;
	}

	private string Onxxx_GuildName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		Guild guild = GuildManager.Instance.Find_Guild(keyValue);
		if (guild != null)
		{
			long guildLv = guild.GetVarValue(18003);
			return (guild.Name);
		}

		return null;
	}

	private string Onxxx_GuildLevel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		Guild guild = GuildManager.Instance.Find_Guild(keyValue);
		if (guild != null)
		{
			long guildLv = guild.GetVarValue(18003);
			return ("Lv. " + guildLv);
		}

		return null;
	}

	private string Onxxx_GuildMemberCount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		Guild guild = GuildManager.Instance.Find_Guild(keyValue);
		if (guild != null)
		{
			long memberCount = guild.GetVarValue(18015);

			return CSUtils.GetLocalString("CSG1_28__2") + (memberCount) + "/" + GuildManager.Instance.GetMaxMemberCount(keyValue);
		}

		return "0/0";
	}

	private string Onxxx_PageLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		long currPage = GuildManager.Instance.CurGuildPage;
		long maxPage = GuildManager.Instance.TotalGuildPage;

		return ((currPage) + "/" + maxPage);
	}

	//g1_1_1_0_BackBtn
	private void OnClick_g1_1_1_1_BackBtn()
	{
		TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
	}
	//g1_1_1_2_1_3_Btn
	private void OnClick_g1_1_1_2_1_3_Btn()
	{
		Debug.LogWarning("<color=aqua> Clicked AP. </color>");
	}
	//g1_1_1_2_2_3_Btn
	private void OnClick_g1_1_1_2_2_3_Btn()
	{
		Debug.LogWarning("<color=aqua> Clicked Coin. </color>");
	}
	//g1_1_1_2_3_3_Btn
	private void OnClick_g1_1_1_2_3_3_Btn()
	{
		Debug.LogWarning("<color=aqua> Clicked Cash. </color>");
	}
	//g1_1_2_3_Btn
	private void OnClick_g1_1_2_3_Btn()
	{
		// Shows the SYS_NOT_YET system message; the log line is diagnostic only.
		MsgSystem2.Instance.OnMessage("SYS_NOT_YET", 0, 0, null, null, null);

		Debug.LogWarning("<color=aqua> Clicked 갱신. </color>");
	}
	//g1_1_2_4_Btn
	private void OnClick_g1_1_2_4_Btn()
	{
		GuildManager.Instance.Request_GuildList();

		Debug.LogWarning("<color=aqua> Clicked 모두 보기. </color>");
	}
	//g1_1_2_1_2_1_Btn
	private void OnClick_g1_1_2_1_2_1_Btn(GameObject go)
	{
		// The withdraw request takes no guild ID, so the clicked row's key appears only in the log
		// output.
		UIContents ui = go.GetComponent<UIContents>();
		GuildManager.Instance.Reqeust_Guild_WithDraw();

		Debug.LogWarning("<color=aqua> Clicked 신청 취소. " + ui.GetKeyname() + " " + ui.GetKeyValue() + " </color>");
	}
	//g1_1_2_1_2_2_Btn
	private void OnClick_g1_1_2_1_2_2_Btn(GameObject go)
	{
		UIContents ui = go.GetComponent<UIContents>();
		Debug.LogWarning("<color=aqua> Clicked 정보 보기. " + ui.GetKeyname() + " " + ui.GetKeyValue() + " </color>");

		// Asks GuildManager for the detail of the guild behind the clicked row, using the
		// UIContents key value.
		GuildManager.Instance.Request_Guild_Detail(ui.GetKeyValue());
	}
	//g1_1_2_2_2_1_1_1_Btn
	private void OnClick_g1_1_2_2_2_1_1_1_Btn(GameObject go)
	{
		// Checks the player's current guild and shows the waiting message when it is found. It
		// then looks up the clicked guild: if it exists, the application prompt opens with that
		// guild's key as the message value; otherwise GSYS_NO_GUILD is shown.
		long myGuild = CSPlayer.Instance.Get_GuildID_Me();
		Guild guild = GuildManager.Instance.Find_Guild(myGuild);
		if(guild != null)
		{
			// 가입한 길드가 있다면 오류
			MsgSystem2.Instance.OnMessage("GSYS_CREATE_FAIL_WAITING", 0, 0, null, null, null);
		}


		UIContents ui = go.GetComponent<UIContents>();
		Debug.LogWarning("<color=aqua> Clicked 가입 신청. " + ui.GetKeyname() + " " + ui.GetKeyValue() + " </color>");
		Guild Guild = GuildManager.Instance.Find_Guild(ui.GetKeyValue());
		if (Guild != null)
		{
			MsgSystem2.Instance.OnMessage("GSYS_APPLICANT", 0, ui.GetKeyValue(), null, null, null);
		}
		else
		{
			MsgSystem2.Instance.OnMessage("GSYS_NO_GUILD", 0, 0, null, null, null);
		}
	}
	//g1_1_2_5_1_1_0_6_JoinBtn
	private void OnClick_GuildJoinBtn(GameObject go)
	{
		// Makes the all-guild join button act as a toggle. When the player's member entry in the
		// clicked guild has rank 8, it sends a withdraw request; otherwise it opens the
		// application prompt for that guild. An unknown guild key shows GSYS_NO_GUILD.
		long myGuild = CSPlayer.Instance.Get_GuildID_Me();
		Guild guild = GuildManager.Instance.Find_Guild(myGuild);
		if (guild != null)
		{
			// 가입한 길드가 있다면 오류
			MsgSystem2.Instance.OnMessage("GSYS_CREATE_FAIL_WAITING", 0, 0, null, null, null);
		}

		UIContents ui = go.GetComponent<UIContents>();
		Debug.LogWarning("<color=aqua> Clicked 가입 신청. " + ui.GetKeyname() + " " + ui.GetKeyValue() + " </color>");
		Guild Guild = GuildManager.Instance.Find_Guild(ui.GetKeyValue());
		if (Guild != null)
		{
			long aid = CSPlayer.Instance.GetMyAID();
			bool isMember = false;
			GuildMember GuildMember = GuildManager.Instance.Find_GuildMember(ui.GetKeyValue(), aid);
			if (GuildMember != null)
			{
				long rank;
				GuildMember.GetData(18103, out rank);
				if (rank == 8)
				{
					isMember = true;
				}
			}

			if (isMember)
			{
				// 탈퇴
				GuildManager.Instance.Reqeust_Guild_WithDraw();
			}
			else
			{
				// 가입 신청
				MsgSystem2.Instance.OnMessage("GSYS_APPLICANT", 0, ui.GetKeyValue(), null, null, null);
			}
		}
		else
		{
			MsgSystem2.Instance.OnMessage("GSYS_NO_GUILD", 0, 0, null, null, null);
		}
	}

	private void OnClick_SearchBtn()
	{
		TSingleton<UIPrefabManager>.Instance.UIOpen("g1_29");
	}

	//g1_1_2_2_2_1_1_2_Btn
	private void OnClick_g1_1_2_2_2_1_1_2_Btn(GameObject go)
	{
		UIContents ui = go.GetComponent<UIContents>();
		Debug.LogWarning("<color=aqua> Clicked 정보 보기. " + ui.GetKeyname() + " " + ui.GetKeyValue() + " </color>");

		GuildManager.Instance.Request_Guild_Detail(ui.GetKeyValue());
	}
	//g1_1_3_2_2_3_Btn
	private void OnClick_g1_1_3_2_2_3_Btn()
	{
		Debug.LogWarning("<color=aqua> Clicked 길드 마크 선택. </color>");

		// The opened prefab must carry a CSG1_18 component, because the cast throws otherwise.
		// InitUI is called right after opening so the popup starts from a prepared state.
		CSG1_18 csPopup = (CSG1_18)TSingleton<UIPrefabManager>.Instance.UIOpen("g1_18");
		csPopup.InitUI();
	}
	//g1_1_3_2_5_Btn
	private void OnClick_g1_1_3_2_5_Btn()
	{
		// Validates the creation form in a fixed order and stops at the first failure: existing
		// guild, missing input objects, empty name, empty intro, name shorter than 2, intro
		// shorter than 5, jamo in the name, banned name. For example, name "A" gets
		// GSYS_CREATE_FAIL_CHAR_MINCHAR, and name "AB" with intro "hi" gets GSYS_WARN_INTRO.
		long myGuild = CSPlayer.Instance.Get_GuildID_Me();
		Guild guild = GuildManager.Instance.Find_Guild(myGuild);
		if(guild != null)
		{
			// 가입한 길드가 있다면 오류
			MsgSystem2.Instance.OnMessage("GSYS_CREATE_FAIL_WAITING", 0, 0, null, null, null);
			return;
		}

		Transform uiBGo = GetUIGameObject("g1_1_2_4_0_0_1_Input");
		Transform uiIGo = GetUIGameObject("g1_1_2_4_0_2_1_Input");
		if (uiBGo == null || uiIGo == null)
			return;

		UIInput uiBInput = uiBGo.GetComponent<UIInput>();
		UIInput uiIInput = uiIGo.GetComponent<UIInput>();
		if (uiBInput == null || uiIInput == null)
			return;

		string GuildName = uiBInput.value;
		string Intro = uiIInput.value;

		if (string.IsNullOrEmpty(GuildName))
		{
			MsgSystem2.Instance.OnMessage("GSYS_CREATE_FAIL_NO_NAME", 0, 0, null, null, null);
			return;
		}
		else if (string.IsNullOrEmpty(Intro))
		{
			MsgSystem2.Instance.OnMessage("GSYS_CREATE_FAIL_NO_INTRO", 0, 0, null, null, null);
			return;
		}

		if (!string.IsNullOrEmpty(GuildName) && GuildName.Length < 2)
		{
			MsgSystem2.Instance.OnMessage("GSYS_CREATE_FAIL_CHAR_MINCHAR", 0, 0, null, null, null);
			return;
		}
		else if (!string.IsNullOrEmpty(Intro) && Intro.Length < 5)
		{
			MsgSystem2.Instance.OnMessage("GSYS_WARN_INTRO", 0, 0, null, null, null);
			return;
		}
		else if (CSBanString.Instance.IsContainingJamo(GuildName))
		{
			MsgSystem2.Instance.OnMessage("SYS_NAMING_ERRER", 0, 0, null, null, null);
			return;
		}
		else if (CSBanString.Instance.IsContainingBanName(GuildName))
		{
			// A banned name ends creation here without a message from this method.
			return;
		}
		// The intro is not rejected for banned words; it is passed through the ban filter, and the
		// filtered text is what gets sent.
		Intro = CSBanString.Instance.GetFiltedContainingBanChatField(Intro);
		// Both flag parts must be chosen (above 0); InitUIManager's defaults or SetFlagInfo
		// normally provide them.
		if (mBackgroundID <= 0 || mPatternID <= 0)
		{
			MsgSystem2.Instance.OnMessage("GSYS_CREATE_FAIL_NO_SYMBOL", 0, 0, null, null, null);
			return;
		}
		
		// Sends the creation request with the chosen flag IDs, the fixed value 1, the name and the
		// filtered intro.
		GuildManager.Instance.Reqeust_MakeGuid(mBackgroundID, mPatternID, 1, GuildName, Intro);

	}

	private void OnClickPrevBtn()
	{
		// The page moves only when GuildManager accepts the move. Input is then blocked, the held
		// list is cleared and the new page is requested. RefreshGuildList rebuilds the grid from
		// GuildManager's list.
		if(GuildManager.Instance.MovePrevPage() == true)
		{
			TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
			GuildManager.Instance.ResetGuildList();
			GuildManager.Instance.Request_GuildList();
		}
	}

	private void OnClickNextBtn()
	{
		if (GuildManager.Instance.MoveNextPage() == true)
		{
			TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
			GuildManager.Instance.ResetGuildList();
			GuildManager.Instance.Request_GuildList();
		}
	}
	/// g1_1_2_1_0_0_BG
	private void ToggleEventHandler_g1_1_5_1_1_BG(int a_Param, GameObject a_go)
	{
		// Toggles report both switching on and switching off, so only the one turning on changes
		// the tab; this avoids running the panel switch twice per click.
		if (a_go != null)
		{
			UIToggle ui = a_go.GetComponent<UIToggle>();
			if (ui != null)
			{
				if (ui.value == true)
				{
					Update_Guild_Registration(UITab._01);
				}
			}
		}
	}
	/// g1_1_2_1_1_0_BG
	private void ToggleEventHandler_g1_1_5_2_1_BG(int a_Param, GameObject a_go)
	{
		if (a_go != null)
		{
			UIToggle ui = a_go.GetComponent<UIToggle>();
			if (ui != null)
			{
				if (ui.value == true)
				{
					Update_Guild_Registration(UITab._02);
				}
			}
		}
	}
	/// g1_1_2_1_2_0_BG
	private void ToggleEventHandler_g1_1_5_3_1_BG(int a_Param, GameObject a_go)
	{
		if (a_go != null)
		{
			UIToggle ui = a_go.GetComponent<UIToggle>();
			if (ui != null)
			{
				if (ui.value == true)
				{
					Update_Guild_Registration(UITab._03);
				}
			}
		}
	}

	/// <summary>
	/// Shows the intro's current length against the input limit, for example "12/100" for 12
	/// characters with a limit of 100. It does nothing if the counter label is missing.
	/// </summary>
	void UpdateCharacterCount(UIInput input)
	{
		int currentLength = input.value.Length;

		Transform Lbl = GetUIGameObject("g1_1_2_4_0_2_1_1_Label");
		if (Lbl == null)
			return;

		UILabel uiLbl = Lbl.GetComponent<UILabel>();
		if (uiLbl != null)
			uiLbl.text = currentLength + "/" + input.characterLimit;
	}

	/// <summary>
	/// Shows exactly one panel for the requested tab and hides the rest, then refreshes that tab's
	/// content. Unknown tab values change nothing.
	/// </summary>
	private void Update_Guild_Registration(UITab a_tab)
	{
		long myGuildID = CSPlayer.Instance.Get_GuildID_Me();

		switch (a_tab)
		{
			case UITab._01:
			mGuildCreateUI.SetActive(false);
			mAskedGuildUI.SetActive(false);
			mGuildAllListUI.SetActive(false);
			mGuildListUI.SetActive(true);

			// Membership for the first tab is checked against the guild ID read from player data
			// with key 10018, while the message at the end of this case uses the value from
			// Get_GuildID_Me.
			long myGuildId = CSPlayer.Instance.GetPlayerData(0, 10018);
			long aid = CSPlayer.Instance.GetMyAID();
			bool isMember = false;
			GuildMember GuildMember = GuildManager.Instance.Find_GuildMember(myGuildId, aid);
			if (GuildMember != null)
			{
                long rank;
                GuildMember.GetData(18103, out rank);
                if (rank == 8)
				{
                    isMember = true;
                }
			}

			// A rank of 8 counts as a member here: the title moves up to make room for the
			// registration panel; otherwise it moves down to the higher position.
			if (isMember)
			{
				mScrollviewTweenTime = LeanTween.moveLocalY(mRecommendTitleUI, mAfterAskHeight, 0.3f).time;
			}
			else
			{
				mScrollviewTweenTime = LeanTween.moveLocalY(mRecommendTitleUI, mBeforeAskHeight, 0.3f).time;
			}
			// The recommended grid is rebuilt while the title moves. The coroutine is restarted by
			// name so that only one reset loop runs, timed from the new start time.
			TSingleton<UIPrefabManager>.Instance.UpdateGrid("g1_1", "g1_1_2_3_1_2_0_Grid", 0L);
			mLastTweenTime = Time.time;
			StopCoroutine("RepositionScrollview");
			StartCoroutine("RepositionScrollview");

			// Reselecting the same tab delays showing the registration panel until the title tween
			// ends, so the panel does not appear over the moving title; switching from another tab
			// shows it at once.
			if(mCurrTab == a_tab)
			{
				LeanTween.delayedCall(mScrollviewTweenTime, ()=> {
					mAskedGuildUI.SetActive(isMember);
				});
			}
			else
			{
				mAskedGuildUI.SetActive(isMember);
			}
				

			// Refreshes the registration panel's child widgets, with the player's guild ID as the
			// key value.
			TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0L, myGuildID, "g1_1_2_3_0_GuildRegistration");
			break;
			case UITab._02:
			mGuildListUI.SetActive(false);
			mAskedGuildUI.SetActive(false);
			mGuildAllListUI.SetActive(false);
			mGuildCreateUI.SetActive(true);
			TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_1", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0L, myGuildID, "g1_1_3_GuildCreateUI");
			break;
			case UITab._03:
			mGuildListUI.SetActive(false);
			mAskedGuildUI.SetActive(false);
			mGuildCreateUI.SetActive(false);
			mGuildAllListUI.SetActive(true);

			// Only the first visit requests data; later visits show whatever list GuildManager
			// already holds.
			if(!isReqGuildList)
			{
				GuildManager.Instance.Request_GuildList();
				isReqGuildList = true;
			}
			
			break;
			default:
			break;
		}
	}

	/// <summary>
	/// Resets the recommended scroll view about every 0.01 seconds while the title tween runs, so
	/// the list follows the moving title. For example, with a duration of 0.3 started at Time.time
	/// 10.0, it stops once Time.time reaches 10.3. If the duration is already over, the loop body
	/// never runs.
	/// </summary>
	IEnumerator RepositionScrollview()
	{
		float elapsedTime = Time.time - mLastTweenTime;

		while (mScrollviewTweenTime > elapsedTime)
		{
			GameObject scrollviewObj = GetUIGameObject("g1_1_2_3_1_2_ScrollView").gameObject;
			UIScrollView scrollview = scrollviewObj.GetComponent<UIScrollView>();
			if (scrollview != null)
			{
				scrollview.ResetPosition();
			}

			elapsedTime = Time.time - mLastTweenTime;
			yield return new WaitForSeconds(0.01f);
		}
	}

	/// <summary>
	/// UpdateGrid leads to UpdateGridControls for the all-guild grid, which appends rows without
	/// deleting existing objects; the page label is then refreshed separately because it sits
	/// outside the grid.
	/// </summary>
	public void RefreshGuildList()
	{
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g1_1", "g1_1_2_5_1_1_Grid", 0L);
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0L, 0L, "g1_1_2_5_2_2_PageLabel");
	}

	/// <중복된 토글이 있을 때 나중에 처리되는 토글이 닫힘으로 인해 의도치 않게 값이 변경된다.>
	public override void SetToggle(UITab a_tab, long keyValue = 0L, long keyName = 0)
	{
		// Only the first two tab toggles are looked up and set. For any other tab the toggles are
		// left as they are, while the panel switch below still runs.
		UIToggle tab1 = UtilHelper.FindChild<UIToggle>(transform, "g1_1_2_CenterUI/g1_1_2_1_Tab/g1_1_2_1_0_Tab/g1_1_2_1_0_0_BG");
		UIToggle tab2 = UtilHelper.FindChild<UIToggle>(transform, "g1_1_2_CenterUI/g1_1_2_1_Tab/g1_1_2_1_1_Tab/g1_1_2_1_1_0_BG");
		switch (a_tab)
		{
			case UITab._01:
			tab1.value = true;
			tab2.value = false;
			break;
			case UITab._02:
			tab1.value = false;
			tab2.value = true;
			break;
			default:
			break;
		}
		// The panel switch runs directly, so the content is refreshed even when the toggle values
		// did not change.
		Update_Guild_Registration(a_tab);
	}
	/// <사용을 잘못하면 Widget의 LateUpdate() 오류가 발생 할 수 있다.>
	public override void Update_UI(long keyValue, long keyName = 0, UITab tab = UITab.DEFAULT)
	{
		UIToggle tab1 = UtilHelper.FindChild<UIToggle>(transform, "g1_1_2_CenterUI/g1_1_2_1_Tab/g1_1_2_1_0_Tab/g1_1_2_1_0_0_BG");
		UIToggle tab2 = UtilHelper.FindChild<UIToggle>(transform, "g1_1_2_CenterUI/g1_1_2_1_Tab/g1_1_2_1_1_Tab/g1_1_2_1_1_0_BG");
		// Re-runs the panel switch for whichever of the first two toggles is on. If both are on,
		// both run in order, leaving the creation panel shown. The third tab is not re-run here.
		if (tab1.value == true)
		{
			Update_Guild_Registration(UITab._01);
		}
		if (tab2.value == true)
		{
			Update_Guild_Registration(UITab._02);
		}
	}

	/// <summary>
	/// Public setter used to change the chosen flag. After storing both IDs, it asks the two
	/// preview objects to refresh, which re-runs Onxxx_PreviewBG and Onxxx_PreviewShape with the
	/// new values.
	/// </summary>
	public void SetFlagInfo(long bg, long pattern)
	{
		mBackgroundID = bg;
		mPatternID = pattern;

		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_1", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0L, 0L, "g1_1_2_4_0_1_4_0_BG");
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_1", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0L, 0L, "g1_1_2_4_0_1_4_1_Shape");
	}

	/// <summary>
	/// Returns the current flag choice, including 0 when nothing has been chosen.
	/// </summary>
	public void GetFlagInfo(out long bg, out long pattern)
	{
		bg = mBackgroundID;
		pattern = mPatternID;
	}
}

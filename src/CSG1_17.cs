/*
 * Runs a guild information screen whose text, sprites and control states come from per-control
 * handlers that all read the guild stored in mGuildID. InitUI stores the guild ID, then asks the
 * UI framework to refresh the child controls and rebuild the rank grid, which runs the handlers
 * registered in InitUIManager. Each handler looks up the guild, the local player's membership and
 * duty, or rank data, and either returns a string or adjusts its control directly. Buttons and
 * toggles bound by name open related screens, post a message chosen by the player's duty, flip the
 * guild's join state, and switch the notice and intro fields between locked and editable, sending
 * the edited text when they lock again. A two-row rank grid is built in UpdateGridControls and
 * scrolled one cell at a time by a TweenPosition whose finish callback refreshes the Next and Prev
 * buttons.
 */
using LanvoTra;
using LanvoTra.PlayerData;
using System.Collections.Generic;
using UnityEngine;

public class CSG1_17 : CSHUDController
{
#region member field

	/// <summary>
	/// Guild read by every handler on this screen. It stays 0 until InitUI sets it, and only
	/// OnClick_g1_17_2_5_2_Btn checks that it is positive before using it.
	/// </summary>
	private long mGuildID = 0;
	/// <summary>
	/// Grid holding the rank rows, looked up once in InitUIManager. Its cellHeight and child count
	/// set the scroll range used by the Next/Prev logic.
	/// </summary>
	private UIGrid mRankGrid;
	/// <summary>
	/// Tween that slides the rank grid by one cell. It is taken from the grid object on the first
	/// UpdateGridControls call. While it is enabled, Next and Prev clicks are ignored so that moves
	/// cannot overlap.
	/// </summary>
	private TweenPosition m_TweenPos;

#endregion

	protected override void OnDestroy()
	{
		Release();
	}

    public void OnEnable()
    {
    }

	public void OnDisable()     
    {
	}

#region interface for UIManager2
	/// <summary>
	/// Maps each prefab control name to the handler that supplies its text, sprite name or state.
	/// The rank row names are registered once and serve both rows; the handlers tell the rows apart
	/// by keyValue.
	/// </summary>
	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("g1_17_1_1_Title", Onxxx_TitleLabel);
		SpecialControlHandler.Add("g1_17_1_2_0_0_2_Label", Onxxx_GoldLabel);
		SpecialControlHandler.Add("g1_17_1_2_0_1_2_Label", Onxxx_SilverLabel);
		SpecialControlHandler.Add("g1_17_1_2_0_2_2_Label", Onxxx_OrderLabel);
		SpecialControlHandler.Add("g1_17_2_0_6_0_2_Label", Onxxx_GuildPoint);
		SpecialControlHandler.Add("g1_17_2_0_6_1_2_Label", Onxxx_GuildMemberPoint);
		SpecialControlHandler.Add("g1_17_2_0_1_Level", Onxxx_GuildLevelString);
		SpecialControlHandler.Add("g1_17_2_0_2_GuildName", Onxxx_GuildNameString);
		SpecialControlHandler.Add("g1_17_2_0_0_1_Icon", Onxxx_GuildFlagImage);
		SpecialControlHandler.Add("g1_17_2_0_0_2_Shape", Onxxx_GuildFlagShape);
		SpecialControlHandler.Add("g1_17_2_0_7_MemberCount", Onxxx_GuildMemberCount);
		SpecialControlHandler.Add("g1_17_2_0_5_0_Label", Onxxx_DonationBtnLabel);
		SpecialControlHandler.Add("g1_17_2_1_0_Label", Onxxx_MasterLabel);
		SpecialControlHandler.Add("g1_17_2_1_1_1_Icon", Onxxx_MasterIcon);
		SpecialControlHandler.Add("g1_17_2_1_2_Level", Onxxx_MasterLevel);
		SpecialControlHandler.Add("g1_17_2_1_3_Name", Onxxx_MasterName);
		SpecialControlHandler.Add("g1_17_2_1_4_Sprite", Onxxx_g1_17_2_1_4_Sprite);
		SpecialControlHandler.Add("g1_17_2_3_0_1_0_Label", Onxxx_NoticeTitleLabel);
		SpecialControlHandler.Add("g1_17_2_3_1_1_0_Label", Onxxx_IntroTitleLabel);
		SpecialControlHandler.Add("g1_17_2_3_0_0_Input", Onxxx_NoticeInput);
		SpecialControlHandler.Add("g1_17_2_3_0_0_0_Label", Onxxx_NoticeLabel);
		SpecialControlHandler.Add("g1_17_2_3_0_0_1_Lock", Onxxx_NoticeInputLock);
		SpecialControlHandler.Add("g1_17_2_3_0_2_NoticeToggle", Onxxx_NoticeToggle);
		SpecialControlHandler.Add("g1_17_2_3_0_2_1_Label", Onxxx_NoticeToggleLabel);
		SpecialControlHandler.Add("g1_17_2_3_1_0_Input", Onxxx_IntroInput);
		SpecialControlHandler.Add("g1_17_2_3_1_0_0_Label", Onxxx_IntroLabel);
		SpecialControlHandler.Add("g1_17_2_3_1_0_1_Lock", Onxxx_IntroInputLock);
		SpecialControlHandler.Add("g1_17_2_3_1_2_IntroToggle", Onxxx_IntroToggle);
		// The intro toggle's label uses the notice toggle label handler, so both labels show the
		// same localized string.
		SpecialControlHandler.Add("g1_17_2_3_1_2_1_Label", Onxxx_NoticeToggleLabel);
		SpecialControlHandler.Add("g1_17_2_4_0_0_Label", Onxxx_WithdrawBtnLabel);
		SpecialControlHandler.Add("g1_17_2_4_1_0_Label", Onxxx_MemberBtnLabel);
		SpecialControlHandler.Add("g1_17_2_5_1_Name", Onxxx_g1_17_2_5_1_Name);
		SpecialControlHandler.Add("g1_17_2_5_2_Btn", Onxxx_g1_17_2_5_2_Btn);
		SpecialControlHandler.Add("g1_17_2_5_2_1_Icon", Onxxx_g1_17_2_5_2_1_Icon);
		SpecialControlHandler.Add("g1_17_2_2_0_0_Title", Onxxx_g1_17_2_2_0_0_Title);
		SpecialControlHandler.Add("g1_17_2_2_0_1_Label", Onxxx_TotalContributionLabel);
		SpecialControlHandler.Add("g1_17_2_2_0_2_Label", Onxxx_RecentRankLabel);
		SpecialControlHandler.Add("g1_17_2_2_0_4_Total", Onxxx_TotalContribution);
		SpecialControlHandler.Add("g1_17_2_2_0_5_Rank", Onxxx_RecentRank);
		SpecialControlHandler.Add("g1_17_1_2_1_MessageBtn", Onxxx_OnRegisterAlarm);
		SpecialControlHandler.Add("g1_17_2_2_1_0_0_0_0_Name", Onxxx_RankItemTitle);
		SpecialControlHandler.Add("g1_17_2_2_1_0_0_0_1_Label", Onxxx_RankItemCurrentLabel);
		SpecialControlHandler.Add("g1_17_2_2_1_0_0_0_2_Label", Onxxx_RankItemRankLabel);
		SpecialControlHandler.Add("g1_17_2_2_1_0_0_0_3_Current", Onxxx_RankItemCurrentValue);
		SpecialControlHandler.Add("g1_17_2_2_1_0_0_0_4_Rank", Onxxx_RankItemRank);
		SpecialControlHandler.Add("g1_17_2_2_1_2_NextBtn", Onxxx_g1_17_2_2_1_2_NextBtn);
		SpecialControlHandler.Add("g1_17_2_2_1_3_PrevBtn", Onxxx_g1_17_2_2_1_3_PrevBtn);
		SpecialControlHandler.Add("g1_17_3_2_0_Label", Onxxx_UpgradeBtnLabel);
		SpecialControlHandler.Add("g1_17_3_3_FlagChangeBtn", Onxxx_FlagChangeBtn);
		SpecialControlHandler.Add("g1_17_3_3_0_Label", Onxxx_FlagBtnLabel);
		SpecialControlHandler.Add("g1_17_3_4_1_ActiveToggle", Onxxx_ActiveToggle);
		SpecialControlHandler.Add("g1_17_3_4_2_InactiveToggle", Onxxx_InactiveToggle);
		SpecialControlHandler.Add("g1_17_3_5_0_Label", Onxxx_DisbandBtnLabel);
		SpecialControlHandler.Add("g1_17_3_2_UpgradeBtn", Onxxx_UpgradeButton);

		// Handlers in the next two methods are bound by method-name strings, so renaming a click
		// or toggle method also requires changing its string there.
		InitButtonHandler();
		InitToggleHandler();

		// mRankGrid must be set here, because the scroll handlers, OnUpdateMoveBtnState and the
		// Next/Prev state handlers all branch on it being non-null.
		mRankGrid = GetUIGameObject("g1_17_2_2_1_0_0_Grid").GetComponent<UIGrid>();
	}

	/// <summary>
	/// Binds click handlers by control name. The three plus buttons share OnClickMoneyPlus, and
	/// each passes its own integer argument: 100, 20 and 40.
	/// </summary>
	protected void InitButtonHandler()
	{
		EventButtonAdder("g1_17_1_0_BackBtn",		"OnClickCloseBtn");
		EventButtonAdder("g1_17_1_2_0_0_3_Btn",		"OnClickMoneyPlus",	100);
		EventButtonAdder("g1_17_1_2_0_1_3_Btn",		"OnClickMoneyPlus",	 20);
		EventButtonAdder("g1_17_1_2_0_2_3_Btn",		"OnClickMoneyPlus",	 40);
		EventButtonAdder("g1_17_1_2_3_ChatBtn",     "OnClickChatting"		  );
		EventButtonAdder("g1_17_1_2_2_OptionBtn",   "OnClickOption"		  );
		EventButtonAdder("g1_17_1_2_1_MessageBtn",	"OnClickMail"			  );

		EventButtonAdder("g1_17_2_0_5_DonationBtn",     "OnClickDonationBtn");

		EventButtonAdder("g1_17_2_1_4_Sprite", "OnClick_g1_17_2_1_4_Sprite");

		// These two use the GameObject-parameter variant because OnClickNextBtn and OnClickPrevBtn
		// take the clicked object as an argument.
		EventButtonAdder_ParamGameObject("g1_17_2_2_1_2_NextBtn",   "OnClickNextBtn");
		EventButtonAdder_ParamGameObject("g1_17_2_2_1_3_PrevBtn",   "OnClickPrevBtn");

		EventButtonAdder("g1_17_2_4_0_WithdrawBtn",     "OnClickWithdrawBtn");
		EventButtonAdder("g1_17_2_4_1_MemberBtn",       "OnClickMemberBtn");

		EventButtonAdder("g1_17_2_5_2_Btn",	            "OnClick_g1_17_2_5_2_Btn");

		EventButtonAdder("g1_17_3_2_UpgradeBtn",     "OnClickUpgradeBtn");
		EventButtonAdder("g1_17_3_3_FlagChangeBtn",     "OnClickFlagChangeBtn");
	}
	/// <summary>
	/// Both edit toggles route to OnChangeEditState. The int argument selects the field: 0 is the
	/// notice and 1 is the intro.
	/// </summary>
	protected void InitToggleHandler()
	{
		EventToggleAdder("g1_17_2_3_0_2_NoticeToggle",  "OnChangeEditState", (int)0);
		EventToggleAdder("g1_17_2_3_1_2_IntroToggle",   "OnChangeEditState", (int)1);
	}
	/// <summary>
	/// After the base step, fills the rank grid with fixed rows and then prepares the scroll tween.
	/// The tween setup runs for any grid passed in while m_TweenPos is still null.
	/// </summary>
	public override void UpdateGridControls(GameObject uigo, NGUIGridBuilder gridBuilder, long a_keyValue)
	{
		base.UpdateGridControls(uigo, gridBuilder, a_keyValue);

		if (gridBuilder != null)
		{
			gridBuilder.InitDataWithoutDelete(this);
			
			if (uigo.name == "g1_17_2_2_1_0_0_Grid")
			{
				// Row i gets KeyValue i + 1, so the two rows carry keys 1 and 2. The RankItem
				// handlers receive that key as keyValue and use 1 for the chaos data and 2 for the
				// raid data. With a third row, the title and label handlers would return empty
				// text, and RankItemRank would show its fallback string.
				int rankCount = 2;
				
				for (int i = 0; i < rankCount; ++i)
				{
					LanvoTra.SortingData2 groupData = new LanvoTra.SortingData2();
					groupData.KeyValue = i + 1;
					
					gridBuilder.AddData(i, groupData);
				}
				
				gridBuilder.AddMakeTable(this, false);
				
				// Asks the UIGrid to lay out the newly built rows.
				uigo.GetComponent<UIGrid>().repositionNow = true;
			}

			// The tween is bound only once. Its receiver and callback are set only when the tween
			// has no receiver yet, so a receiver already set on the object is kept.
			// OnUpdateMoveBtnState is then called straight away so the buttons are correct before
			// the first move.
			if (m_TweenPos == null)
			{
				m_TweenPos = uigo.GetComponent<TweenPosition>();
				if (m_TweenPos.eventReceiver == null)
				{
					m_TweenPos.eventReceiver = this.gameObject;
					m_TweenPos.callWhenFinished = "OnUpdateMoveBtnState";
				}

				OnUpdateMoveBtnState();
			}
		}
	}
#endregion

#region Top Button Event
	/// <summary>
	/// Removes this screen through UIPrefabManager, using this GameObject's name as the key.
	/// </summary>
	void OnClickCloseBtn()
	{
		TSingleton<UIPrefabManager>.Instance.UIDelete(this.gameObject.name);
	}
#endregion

#region Middle Button Event
	void OnClickDonationBtn()
	{
		TSingleton<UIPrefabManager>.Instance.UIOpen("g1_20", true, false);
	}
#endregion

#region Middle Button Event
	void OnClick_g1_17_2_1_4_Sprite()
	{
		TSingleton<UIPrefabManager>.Instance.UIValOpen("g2_8", 0, 1, false);
	}
#endregion

#region Rank Button Event
	/// <summary>
	/// Scrolls one row forward only when the grid is below its last row and no move is running.
	/// Example: with cellHeight 100 and 2 rows the limit is (2 - 1) * 100 = 100. At y 0 a click
	/// tweens to 100, and a second click at y 100 is ignored.
	/// </summary>
	void OnClickNextBtn(GameObject a_GO)
	{
		if (mRankGrid != null)
		{
			GameObject go = mRankGrid.gameObject;
			if (go != null && m_TweenPos != null)
			{
				float fStep = mRankGrid.cellHeight;
				long lCount = mRankGrid.GetChildList().Count;
				if (go.transform.localPosition.y < (lCount - 1) * fStep && m_TweenPos.enabled == false)
				{
					OnMoveForward();
				}
			}
		}
	}

	/// <summary>
	/// Scrolls one row back only when at least one full cell has been scrolled and no move is
	/// running. With cellHeight 100, y 100 allows the move and y 0 does not.
	/// </summary>
	void OnClickPrevBtn(GameObject a_GO)
	{
		if (mRankGrid != null)
		{
			GameObject go = mRankGrid.gameObject;
			if (go != null && m_TweenPos != null)
			{
				float fStep = mRankGrid.cellHeight;
				if (go.transform.localPosition.y >= fStep && m_TweenPos.enabled == false)
				{
					OnMoveReverse();
				}
			}
		}
	}
	
	/// <summary>
	/// Runs once when the tween is bound and again each time the tween finishes, and sets both
	/// buttons from the grid's y position. Below one cell it treats the grid as on the first row:
	/// Next is enabled and Prev disabled. At or past (count - 1) * cellHeight it treats the grid as
	/// on the last row and reverses them. Anywhere else both are enabled. With 2 rows and
	/// cellHeight 100, y 0 takes the first branch and y 100 the second. The first test is checked
	/// first, so it wins whenever both conditions hold.
	/// </summary>
	void OnUpdateMoveBtnState()
	{
		if (mRankGrid != null)
		{
			GameObject go = mRankGrid.gameObject;
			if (go != null && m_TweenPos != null)
			{
				GameObject goNextBtn = GetGameObject("g1_17_2_2_1_2_NextBtn");
				GameObject goPrevBtn = GetGameObject("g1_17_2_2_1_3_PrevBtn");

				float fStep = mRankGrid.cellHeight;
				long lCount = mRankGrid.GetChildList().Count;

				if (go.transform.localPosition.y < fStep)
				{
					TSingleton<CSUtilManager>.Instance.SetButtonState(goNextBtn, "GuildCastle_1034", true);
					TSingleton<CSUtilManager>.Instance.SetButtonState(goPrevBtn, "GuildCastle_1035", false);
				}
				else if (go.transform.localPosition.y >= (lCount - 1) * fStep)
				{
					TSingleton<CSUtilManager>.Instance.SetButtonState(goNextBtn, "GuildCastle_1035", false);
					TSingleton<CSUtilManager>.Instance.SetButtonState(goPrevBtn, "GuildCastle_1034", true);
				}
				else
				{
					TSingleton<CSUtilManager>.Instance.SetButtonState(goNextBtn, "GuildCastle_1034", true);
					TSingleton<CSUtilManager>.Instance.SetButtonState(goPrevBtn, "GuildCastle_1034", true);
				}
			}
		}
	}

	/// <summary>
	/// Builds the tween segment from the current y to one cell further and plays it forward.
	/// Example: y 0 with cellHeight 100 gives 0 to 100.
	/// </summary>
	void OnMoveForward()
	{
		if (mRankGrid != null)
		{
			GameObject go = mRankGrid.gameObject;
			if (go != null && m_TweenPos != null)
			{
				float fStep = mRankGrid.cellHeight;

				m_TweenPos.from = new Vector3(0f, go.transform.localPosition.y, 0f);
				m_TweenPos.to = new Vector3(0f, m_TweenPos.from.y + fStep, 0f);
				m_TweenPos.PlayForward();
			}
		}
	}

	/// <summary>
	/// Builds the segment with to set to the current y and from set to one cell less, then plays it
	/// in reverse so the grid travels back toward from. Example: y 100 with cellHeight 100 goes
	/// back to 0. Keeping from below to in both directions lets one tween serve both buttons.
	/// </summary>
	void OnMoveReverse()
	{
		if (mRankGrid != null)
		{
			GameObject go = mRankGrid.gameObject;
			if (go != null && m_TweenPos != null)
			{
				float fStep = mRankGrid.cellHeight;

				m_TweenPos.to = new Vector3(0f, go.transform.localPosition.y, 0f);
				m_TweenPos.from = new Vector3(0f, m_TweenPos.to.y - fStep, 0f);
				m_TweenPos.PlayReverse();
			}
		}
	}
#endregion

#region Upper Button Event
	/// <summary>
	/// Picks the message by the local player's duty, which is the member value read with 18103 and
	/// cast to GuildDuty. A leader gets GSYS_BREAK_CONFIRM with the guild ID as argument; any other
	/// duty gets GSYS_WITHDRAW. Nothing happens if the guild is not found or the player is not in
	/// its member list.
	/// </summary>
	void OnClickWithdrawBtn()
	{
		Guild guild = GuildManager.Instance.Find_Guild(mGuildID);
		if (guild != null)
		{
			GuildMember member = guild.Find_Member(CSPlayer.Instance.GetMyAID());
			if (member != null)
			{
				GuildDuty duty = (GuildDuty)member.GetVarValue(18103);
				if (duty == GuildDuty.GD_Leader)
				{
					MsgSystem2.Instance.OnMessage("GSYS_BREAK_CONFIRM", 0, mGuildID, null, null, null);
				}
				else
				{
					MsgSystem2.Instance.OnMessage("GSYS_WITHDRAW", 0, 0, null, null, null);
				}
			}
		}
	}

	/// <summary>
	/// Opens g1_19 and hands it the guild ID. The UIOpen result is cast to CSG1_19, so that prefab
	/// must carry that component for the cast to succeed.
	/// </summary>
	void OnClickMemberBtn()
	{
		CSG1_19 ui = (CSG1_19)TSingleton<UIPrefabManager>.Instance.UIOpen("g1_19", true, false);
		ui.InitUI(mGuildID);
	}
#endregion

#region Lower Button Event
	/// <summary>
	/// Requests the opposite of the guild's current joinState: 1 requests 0, and any other value
	/// requests 1, so 0 becomes 1. Nothing is sent when mGuildID is not positive or the guild is
	/// unknown.
	/// </summary>
	void OnClick_g1_17_2_5_2_Btn()
	{
		if (mGuildID > 0)
		{
			Guild guild = GuildManager.Instance.Find_Guild(mGuildID);
			if (guild != null)
			{
				long joinState = guild.GetVarValue(18026);
				long requestState = (joinState == 1) ? 0 : 1;

				GuildManager.Instance.Request_Guild_JoinState(mGuildID, requestState);
			}
		}
	}
#endregion

#region
	void OnClickUpgradeBtn()
	{
		TSingleton<UIPrefabManager>.Instance.UIOpen("g1_21", true, false);
	}
#endregion

#region
	/// <summary>
	/// Opens g1_18 and passes the guild ID, with the same cast requirement as the member screen.
	/// </summary>
	void OnClickFlagChangeBtn()
	{
		CSG1_18 ui = (CSG1_18)TSingleton<UIPrefabManager>.Instance.UIOpen("g1_18", true, false);
		ui.InitUI(mGuildID);
	}
#endregion

#region Toggle Event
	void OnChangeState(int param, GameObject go)
	{
		if (go == null) return;
		
		UIToggle tg = go.GetComponent<UIToggle>();
		if (tg == null) return;
		
		if (tg.group == 1 && tg.value)
		{
			GuildManager.Instance.Request_Guild_JoinState(mGuildID, param);
		}
	}

	/// <summary>
	/// Switches the notice (param 0) or intro (param 1) between locked and editable. Turning the
	/// toggle on changes the label text, hides the lock overlay and focuses the input. Turning it
	/// off sends the input's current text to the server, restores the label and shows the lock
	/// again. The label is the first UILabel found under the toggle. It returns early if the
	/// toggle, label, lock or input is missing.
	/// </summary>
	void OnChangeEditState(int param, GameObject go)
	{
		if (go == null) return;
		
		UIToggle toggle = go.GetComponent<UIToggle>();
		if (toggle == null) return;
		
		UILabel label = toggle.GetComponentInChildren<UILabel>();
		if (label == null) return;

		// Notice
		if (param == 0)
		{
			GameObject lockGo = GetUIGameObject("g1_17_2_3_0_0_1_Lock").gameObject;
			UIInput input = GetUIGameObject("g1_17_2_3_0_0_Input").GetComponent<UIInput>();
			if (lockGo == null || input == null) return;

			if (toggle.value == true)	// Edit On
			{
				label.text = CSUtils.GetLocalString("CSG1_17__1");
				lockGo.SetActive(false);
				input.isSelected = true;
			}
			else	// Edit Off
			{
				// Request to server
				GuildManager.Instance.Request_Guild_Notice(mGuildID, input.value);
				
				label.text = CSUtils.GetLocalString("CSG1_17__2");
				lockGo.SetActive(true);
			}
		}
		// Intro
		else if (param == 1)
		{
			// Mirrors the notice branch, using the intro controls and Request_Guild_Intro.
			GameObject lockGo = GetUIGameObject("g1_17_2_3_1_0_1_Lock").gameObject;
			UIInput input = GetUIGameObject("g1_17_2_3_1_0_Input").GetComponent<UIInput>();
			if (lockGo == null || input == null) return;
			
			if (toggle.value == true)	// Edit On
			{
				label.text = CSUtils.GetLocalString("CSG1_17__3");
				lockGo.SetActive(false);
				input.isSelected = true;
			}
			else	// Edit Off
			{
				// Request to server
				GuildManager.Instance.Request_Guild_Intro(mGuildID, input.value);
				
				label.text = CSUtils.GetLocalString("CSG1_17__4");
				lockGo.SetActive(true);
			}
		}
	}
#endregion

	/// <summary>
	/// Every Onxxx handler receives its control as cgo and its row key as keyValue. It sets
	/// resultType to StringName when the returned string is display text, or to ImageName when it
	/// is a sprite name. Handlers that set None adjust cgo directly instead.
	/// </summary>
	string Onxxx_TitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG1_17__5");
	}

	string Onxxx_GoldIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.ImageName;
		
		return CSReadOnly.DEF_NAME_UI_1012;
	}
	
	/// <summary>
	/// Shows the sprite and its scale tween when there is unread or new mail. Otherwise it hides
	/// both and resets the scale to the tween's from value so the icon does not stay mid-animation.
	/// The same sprite name is returned in both cases.
	/// </summary>
	string Onxxx_MailNotifyIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.ImageName;
		
		TweenScale smail           = cgo.GetComponent<TweenScale>();
		UISprite   spmail          = cgo.GetComponent<UISprite>();
		
		bool havingUnreadMail = CSMailManager.Instance.IsHavingUnreadMail;
		bool havingNewMail = CSMailManager.Instance.IsHavingNewMail;
		
		if (havingUnreadMail || havingNewMail)												
		{																		
			spmail.enabled = true;																
			smail.enabled = true;																
		}																			
		else																	
		{																		
			spmail.enabled = false;																
			smail.enabled = false;																
			smail.transform.localScale = smail.from;											
		}
		
		return CSReadOnly.DEF_NAME_UI_1435;
	}

	/// <summary>
	/// Formats with N0, which adds group separators and no decimals: 1234567 becomes "1,234,567" in
	/// an English culture. A negative gold value gives an empty string.
	/// </summary>
	string Onxxx_GoldLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;

		string strText = string.Empty;
		long gold = CSPlayer.Instance.GetMyGold();
		if (gold >= 0) strText = string.Format("{0:N0}", gold);

		return strText;
	}

	string Onxxx_SilverIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.ImageName;
		
		return CSReadOnly.DEF_NAME_UI_1011;
	}

	/// <summary>
	/// Same formatting rule as gold: N0 for zero or above, an empty string for negative values.
	/// </summary>
	string Onxxx_SilverLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;

		string strText = string.Empty;
		long silver = CSPlayer.Instance.GetMySilver();
		if (silver >= 0) strText = string.Format("{0:N0}", silver);

		return strText;
	}

	string Onxxx_OrderIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.ImageName;
		
		return CSReadOnly.DEF_NAME_UI_1010;
	}

	string Onxxx_OrderLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;

		return CSPlayer.Instance.GetString_AllOrder();
	}

	/// <summary>
	/// Returns "Lv. " followed by the guild value read with 18003, such as "Lv. 12". Returns empty
	/// text when the guild is unknown.
	/// </summary>
	string Onxxx_GuildLevelString(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string text = string.Empty;

		long guildAid = mGuildID;

		Guild guild = GuildManager.Instance.Find_Guild(guildAid);
		if (guild != null)
		{
			long guildLevel = guild.GetVarValue(18003);
			
			text = "Lv. " + guildLevel;
		}

		return text;
	}
	
	string Onxxx_GuildNameString(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string text = string.Empty;

		long guildAid = mGuildID;

		text = GuildManager.Instance.GetGuildName(guildAid);

		return text;
	}

	/// <summary>
	/// Reads guild value 18010. If it is positive, looks up GFG_IMG_PATH in the GuildFlag table and
	/// keeps only the part after the last '/', because the result is used as a sprite name. For
	/// example "ui/flags/x" gives "x", and a path with no '/' is returned whole. A value of zero or
	/// below, or an unknown guild, gives empty text.
	/// </summary>
	string Onxxx_GuildFlagImage(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string text = string.Empty;

		long guildAid = mGuildID;
		
		Guild guild = GuildManager.Instance.Find_Guild(guildAid);
		if (guild != null)
		{
			long variableValue;
			guild.GetData(18010, out variableValue);
			if (variableValue > 0)
			{
				text = CSVDataParser.Instance.GetCSVData("GuildFlag", "GFG_IMG_PATH", variableValue);				
				int index = text.LastIndexOf('/');
				if (index >= 0)
				{
					text = text.Substring(index + 1);
				}
			}
		}

		return text;
	}

	/// <summary>
	/// Same path-to-name steps as the flag image, but reads guild value 18011 and uses the same
	/// table and column.
	/// </summary>
	string Onxxx_GuildFlagShape(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		
		string text = string.Empty;

		long guildAid = mGuildID;

		Guild guild = GuildManager.Instance.Find_Guild(guildAid);
		if (guild != null)
		{
			long variableValue;
			guild.GetData(18011, out variableValue);
			if (variableValue > 0)
			{
				text = CSVDataParser.Instance.GetCSVData("GuildFlag", "GFG_IMG_PATH", variableValue);
				
				int index = text.LastIndexOf('/');
				if (index >= 0)
				{
					text = text.Substring(index + 1);
				}
			}
		}
		
		return text;
	}

	/// <summary>
	/// Returns the member count and the maximum as "count/max", for example "12/30". Returns "0/0"
	/// when the guild is unknown.
	/// </summary>
	string Onxxx_GuildMemberCount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		Guild guild = GuildManager.Instance.Find_Guild(mGuildID);
		if (guild != null)
		{
			long memberCnt = guild.GetVarValue(18015);
			
			return memberCnt + "/" + GuildManager.Instance.GetMaxMemberCount(mGuildID);
		}

		return "0/0";
	}

	string Onxxx_GuildJoinState(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string text = string.Empty;

		long guildAID = mGuildID;
		Guild guild = GuildManager.Instance.Find_Guild(mGuildID);
		if (guild != null)
		{
			long joinState = guild.GetVarValue(18026);
			if (joinState == 0)			// Unable
			{
				text = CSUtils.GetLocalString("CSG1_17__6");
			}
			else if (joinState == 1)	// Able
			{
				text = CSUtils.GetLocalString("CSG1_17__7");
			}
		}

		return text;
	}

	string Onxxx_DonationBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG1_17__8");
	}

	/// <summary>
	/// Formats guild value 18006 with GetString_Currency. The value defaults to 0, so an unknown
	/// guild still shows a formatted zero instead of empty text.
	/// </summary>
	string Onxxx_GuildPoint(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string text = string.Empty;

		long guildAID = mGuildID;

		long guildPoint = 0;
		Guild guild = GuildManager.Instance.Find_Guild(guildAID);
		if (guild != null)
		{
			guildPoint = guild.GetVarValue(18006);
		}

		text = CSUtils.Instance.GetString_Currency(guildPoint);
		
		return text;
	}

	/// <summary>
	/// Reads value 11 of item 71026 from the player's nation, defaulting to 0 when the item is
	/// absent, and formats it as currency.
	/// </summary>
	string Onxxx_GuildMemberPoint(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string text = string.Empty;

		long guildMemberPoint = 0;
		ItemComponent item = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetItemByID(71026);
		if (item != null)
		{
			guildMemberPoint = item.GetVarValue(11);
		}

		text = CSUtils.Instance.GetString_Currency(guildMemberPoint);
		
		return text;
	}

	string Onxxx_MasterLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG1_17__9");
	}

	/// <summary>
	/// Takes the master's AID from guild value 18005, then the master's pid from normal data 10084,
	/// and returns the CMD_PORTRAIT_MR entry from the CommanderTID table. Returns null when the
	/// guild or the master's player info is not available.
	/// </summary>
	string Onxxx_MasterIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		long guildAID = mGuildID;

		Guild guild = GuildManager.Instance.Find_Guild(guildAID);
		if (guild != null)
		{
			long guildMasterAID = guild.GetVarValue(18005);
			PlayerInfoManager player = CSPlayer.Instance.GetPlayerInfo(guildMasterAID);
			if (player != null)
			{
				long pid;
				player.GetPlayerNormalData(10084, out pid);

				return CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", pid);
			}
		}

		return null;
	}

	/// <summary>
	/// Returns "Lv. " followed by the master's level from CSUsersInfo, or null when the guild is
	/// unknown.
	/// </summary>
	string Onxxx_MasterLevel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		long guildAID = mGuildID;

		Guild guild = GuildManager.Instance.Find_Guild(guildAID);
		if (guild != null)
		{
			long guildMasterAID = guild.GetVarValue(18005);
			
			return "Lv. " + CSUsersInfo.Instance.GetPlayerLevel(guildMasterAID);
		}
		
		return null;
	}

	/// <summary>
	/// Returns the master's name looked up by the AID read from guild value 18005, or null when the
	/// guild is unknown.
	/// </summary>
	string Onxxx_MasterName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		long guildAID = mGuildID;
		
		Guild guild = GuildManager.Instance.Find_Guild(guildAID);
		if (guild != null)
		{
			long guildMasterAID = guild.GetVarValue(18005);
			
			return CSUsersInfo.Instance.GetPlayerName(guildMasterAID);
		}
		
		return null;
	}

	/// <summary>
	/// Compares the local player's AID with GuildManager's master AID. It passes 1.0 for the master
	/// and 0.0 for everyone else, with true in both cases. The control is left untouched when the
	/// guild is unknown.
	/// </summary>
	string Onxxx_g1_17_2_1_4_Sprite(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;

		long guildAID = mGuildID;
		
		Guild guild = GuildManager.Instance.Find_Guild(guildAID);
		if (guild != null)
		{
			long guildMasterAID = GuildManager.Instance.GetGuildMasterAID(mGuildID);

			if (CSPlayer.Instance.GetMyAID() == guildMasterAID)
			{
				TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, 1.0f, true);
			}
			else
			{
				TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, 0.0f, true);
			}
		}

		return string.Empty;
	}

	string Onxxx_g1_17_2_2_0_0_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG1_17__10");
	}

	string Onxxx_TotalContributionLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG1_17__11");
	}

	string Onxxx_RecentRankLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG1_17__12");
	}

	string Onxxx_CurrentLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG1_17__13");
	}

	string Onxxx_TotalContribution(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string text = string.Empty;

		long contribution = 0;
		Guild guild = GuildManager.Instance.Find_Guild(mGuildID);
		if (guild != null)
		{
			GuildMember member = guild.Find_Member(CSPlayer.Instance.GetMyAID());
			if (member != null)
			{
				member.GetData(18108, out contribution);
			}
		}

		text = CSUtils.Instance.GetString_Currency(contribution);

		return text;
	}

	/// <summary>
	/// A positive rank becomes the number followed by a localized suffix, such as 3 followed by the
	/// suffix. A rank of zero or below gives empty text.
	/// </summary>
	string Onxxx_RecentRank(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string text = string.Empty;
		
		long rank = GuildManager.Instance.GetContributeRank(mGuildID, CSPlayer.Instance.GetMyAID());
		if (rank > 0)
		{
			text = rank + CSUtils.GetLocalString("CSG1_17__14");
		}
		
		return text;
	}

	string Onxxx_CurrentContribution(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string text = string.Empty;
		
		long contribution = 0;
		long prevContribution = 0;
		
		Guild guild = GuildManager.Instance.Find_Guild(mGuildID);
		if (guild != null)
		{
			GuildMember member = guild.Find_Member(CSPlayer.Instance.GetMyAID());
			if (member != null)
			{
				member.GetData(18108, out contribution);
				member.GetData(58108, out prevContribution);
			}
		}
		
		long cur_value = contribution - prevContribution;
		if (cur_value < 0) cur_value = 0;
		
		text = CSUtils.Instance.GetString_Currency(contribution);

		return text;
	}

	/// <summary>
	/// Row key 1 gets string 15 and key 2 gets string 16. Any other key gives empty text.
	/// </summary>
	string Onxxx_RankItemTitle(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string text = string.Empty;
		
		if (keyValue > 0)
		{
			if (keyValue == 1)
			{
				text = CSUtils.GetLocalString("CSG1_17__15");
			}
			else if (keyValue == 2)
			{
				text = CSUtils.GetLocalString("CSG1_17__16");
			}
		}
		
		return text;
	}

	/// <summary>
	/// Uses the same per-key choice as the title: key 1 gets string 17 and key 2 gets string 18.
	/// </summary>
	string Onxxx_RankItemCurrentLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string text = string.Empty;
		
		if (keyValue > 0)
		{
			if (keyValue == 1)
			{
				text = CSUtils.GetLocalString("CSG1_17__17");
			}
			else if (keyValue == 2)
			{
				text = CSUtils.GetLocalString("CSG1_17__18");
			}
		}
		
		return text;
	}

	string Onxxx_RankItemRankLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string text = string.Empty;

		text = CSUtils.GetLocalString("CSG1_17__19");
		
		return text;
	}

	/// <summary>
	/// Row key 1 reads the guild's chaos points from CSRankManager. Key 2 reads dealPoint from the
	/// guild's raid info, staying 0 when there is none. Negative results are clamped to 0 before
	/// formatting, and keys of zero or below give empty text.
	/// </summary>
	string Onxxx_RankItemCurrentValue(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string text = string.Empty;

		if (keyValue > 0)
		{
			long cur_value = 0;

			if (keyValue == 1)
			{
				cur_value = CSRankManager.Instance.GetChaosGuildPoint(mGuildID);
			}
			else if (keyValue == 2)	// Raid
			{
				CSRaidInfo.RaidGuildGlobalInfo guildInfo = CSRaidInfo.Instance.GetGetRaidGuildInfo(mGuildID);
				if (guildInfo != null)
				{
					cur_value = guildInfo.dealPoint;
				}
			}

			if (cur_value < 0) cur_value = 0;			
			text = CSUtils.Instance.GetString_Currency(cur_value);
		}
		
		return text;
	}

	/// <summary>
	/// The rank is the guild's position in the list plus one, so the first entry is rank 1. IndexOf
	/// returns -1 when the guild is absent, which makes the rank 0 and selects fallback string 21.
	/// Any positive key other than 1 or 2 also reaches the fallback.
	/// </summary>
	string Onxxx_RankItemRank(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string text = string.Empty;

		if (keyValue > 0)
		{
			long rank = 0;
			
			// Chaos
			if (keyValue == 1)
			{
				List<long> lstRank = CSRankManager.Instance.GetChaosGuildRankList();

				rank = lstRank.IndexOf(mGuildID) + 1;
			}
			// Raid
			else if (keyValue == 2)
			{
				List<long> lstRank = CSRaidInfo.Instance.GetRaidGuildInfoList();

				rank = lstRank.IndexOf(mGuildID) + 1;
			}
	
			if (rank > 0) text = rank + CSUtils.GetLocalString("CSG1_17__20");
			else          text = CSUtils.GetLocalString("CSG1_17__21");
		}
		
		return text;
	}

	/// <summary>
	/// Sets Next only while mRankGrid is still null. Once the grid exists, OnUpdateMoveBtnState
	/// controls both buttons.
	/// </summary>
	string Onxxx_g1_17_2_2_1_2_NextBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		
		if (mRankGrid == null)
		{
			TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, CSReadOnly.DEF_NAME_UI_1198, false);
		}
		
		return string.Empty;
	}

	/// <summary>
	/// Prev counterpart of the Next handler: it acts only while mRankGrid is null, with its own
	/// sprite and state.
	/// </summary>
	string Onxxx_g1_17_2_2_1_3_PrevBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		
		if (mRankGrid == null)
		{
			TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, CSReadOnly.DEF_NAME_UI_1197, true);
		}
		
		return string.Empty;
	}

	/// <summary>
	/// A leader gets string 22 and any other duty gets string 23. The text is empty when the player
	/// is not a member of the guild.
	/// </summary>
	string Onxxx_WithdrawBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string text = string.Empty;
		
		Guild guild = GuildManager.Instance.Find_Guild(mGuildID);
		if (guild != null)
		{
			GuildMember member = guild.Find_Member(CSPlayer.Instance.GetMyAID());
			if (member != null)
			{
				GuildDuty duty = (GuildDuty)member.GetVarValue(18103);
				if (duty == GuildDuty.GD_Leader)
				{
					text = CSUtils.GetLocalString("CSG1_17__22");
				}
				else
				{
					text = CSUtils.GetLocalString("CSG1_17__23");
				}
			}
		}

		return text;
	}

	string Onxxx_MemberBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG1_17__24");
	}

	/// <summary>
	/// The label is shown only to the leader. Other members and non-members get empty text.
	/// </summary>
	string Onxxx_g1_17_2_5_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string text = string.Empty;
		
		Guild guild = GuildManager.Instance.Find_Guild(mGuildID);
		if (guild != null)
		{
			GuildMember member = guild.Find_Member(CSPlayer.Instance.GetMyAID());
			if (member != null)
			{
				GuildDuty duty = (GuildDuty)member.GetVarValue(18103);
				if (duty == GuildDuty.GD_Leader)
				{
					text = CSUtils.GetLocalString("CSG1_17__25");
				}
			}
		}

		return text;
	}

	/// <summary>
	/// The leader gets 1.0 with true; other members get 0.0 with false. The control is left as it
	/// is when the player is not a member.
	/// </summary>
	string Onxxx_g1_17_2_5_2_Btn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		
		Guild guild = GuildManager.Instance.Find_Guild(mGuildID);
		if (guild != null)
		{
			GuildMember member = guild.Find_Member(CSPlayer.Instance.GetMyAID());
			if (member != null)
			{
				GuildDuty duty = (GuildDuty)member.GetVarValue(18103);
				if (duty == GuildDuty.GD_Leader)
				{
					TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, 1.0f, true);
				}
				else
				{
					TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, 0.0f, false);
				}
			}
		}

		return string.Empty;
	}

	/// <summary>
	/// Only the leader gets an icon. A joinState of 1 shows DEF_NAME_UI_1086 and any other value
	/// shows DEF_NAME_UI_1087, matching the two cases that OnClick_g1_17_2_5_2_Btn flips between.
	/// </summary>
	string Onxxx_g1_17_2_5_2_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		
		string text = string.Empty;
		
		Guild guild = GuildManager.Instance.Find_Guild(mGuildID);
		if (guild != null)
		{
			GuildMember member = guild.Find_Member(CSPlayer.Instance.GetMyAID());
			if (member != null)
			{
				GuildDuty duty = (GuildDuty)member.GetVarValue(18103);
				if (duty == GuildDuty.GD_Leader)
				{
					long joinState = guild.GetVarValue(18026);
					if (joinState == 1)
					{
						text = CSReadOnly.DEF_NAME_UI_1086;
					}
					else
					{
						text = CSReadOnly.DEF_NAME_UI_1087;
					}
				}
			}
		}
		
		return text;
	}

	/// <summary>
	/// Uses the level read with 18003: 35 or above gets string 32, and below that gets string 26.
	/// For example level 34 gives string 26 and level 35 gives string 32. The text is empty when
	/// the guild is unknown.
	/// </summary>
	string Onxxx_UpgradeBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string text = string.Empty;

		Guild guild = GuildManager.Instance.Find_Guild(mGuildID);
		if (guild != null)
		{
			long level = 0;
			guild.GetData(18003, out level);

			if (level >= 35)
			{
				text = CSUtils.GetLocalString("CSG1_17__32");
			}
			else
			{
				text = CSUtils.GetLocalString("CSG1_17__26");
			}
		}
		
		return text;
	}

	/// <summary>
	/// Enables the button for any duty whose numeric value is at most GD_Member, so the result
	/// depends on GuildDuty's numeric ordering. The button is left unchanged for non-members.
	/// Returns null without doing anything when cgo has no UIButton.
	/// </summary>
	string Onxxx_FlagChangeBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		
		UIButton btn = cgo.GetComponent<UIButton>();
		if (btn == null) return null;

		Guild guild = GuildManager.Instance.Find_Guild(mGuildID);
		if (guild != null)
		{
			GuildMember member = guild.Find_Member(CSPlayer.Instance.GetMyAID());
			if (member != null)
			{
				GuildDuty duty = (GuildDuty)member.GetVarValue(18103);
				if (duty <= GuildDuty.GD_Member)
				{
					btn.isEnabled = true;
				}
				else
				{
					btn.isEnabled = false;
				}
			}
		}
		
		return null;
	}

	string Onxxx_FlagBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG1_17__27");
	}

	string Onxxx_DisbandBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG1_17__28");
	}

	/// <summary>
	/// Switches this toggle on only when joinState is 1 and never sets it to false. With any other
	/// joinState its current value is kept, and the inactive handler covers joinState 0.
	/// </summary>
	string Onxxx_ActiveToggle(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		
		Guild guild = GuildManager.Instance.Find_Guild(mGuildID);
		if (guild != null)
		{
			long joinState = guild.GetVarValue(18026);
			if (joinState == 1)
			{
				UIToggle toggle = cgo.GetComponent<UIToggle>();
				if (toggle != null) toggle.value = true;
			}
		}
		
		return null;
	}

	/// <summary>
	/// Counterpart of the active toggle: it switches on only when joinState is 0.
	/// </summary>
	string Onxxx_InactiveToggle(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		
		Guild guild = GuildManager.Instance.Find_Guild(mGuildID);
		if (guild != null)
		{
			long joinState = guild.GetVarValue(18026);
			if (joinState == 0)
			{
				UIToggle toggle = cgo.GetComponent<UIToggle>();
				if (toggle != null) toggle.value = true;
			}
		}
		
		return null;
	}

	/// <summary>
	/// First applies the same duty rule as the flag button.
	/// </summary>
	string Onxxx_UpgradeButton(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		
		UIButton btn = cgo.GetComponent<UIButton>();
		if (btn == null) return null;
		
		Guild guild = GuildManager.Instance.Find_Guild(mGuildID);
		if (guild != null)
		{
			GuildMember member = guild.Find_Member(CSPlayer.Instance.GetMyAID());
			if (member != null)
			{
				GuildDuty duty = (GuildDuty)member.GetVarValue(18103);
				if (duty <= GuildDuty.GD_Member)
				{
					btn.isEnabled = true;
				}
				else
				{
					btn.isEnabled = false;
				}
			}

			// The level check runs after the duty check and even for non-members, so level 35 or
			// above always ends disabled. For example, a leader at level 35 is enabled by the duty
			// rule and then disabled here.
			long level = 0;
			guild.GetData(18003, out level);
			
			if (level >= 35)
			{
				btn.isEnabled = false;
			}
		
		}
		
		return null;
	}

	string Onxxx_NoticeTitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG1_17__29");
	}

	string Onxxx_IntroTitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG1_17__30");
	}

	/// <summary>
	/// Overwrites the input with the guild's notice every time this handler runs, so any text typed
	/// but not yet sent is replaced.
	/// </summary>
	string Onxxx_NoticeInput(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		
		UIInput input = cgo.GetComponent<UIInput>();
		if (input != null)
		{
			Guild guild = GuildManager.Instance.Find_Guild(mGuildID);
			if (guild != null)
			{
				input.value = guild.Notice;
			}
		}
		
		return null;
	}

	string Onxxx_NoticeLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string text = string.Empty;

		Guild guild = GuildManager.Instance.Find_Guild(mGuildID);
		if (guild != null)
		{
			text = guild.Notice;
		}

		return text;
	}

	/// <summary>
	/// Shows the lock overlay whenever the guild is known, so the field starts locked until the
	/// edit toggle is turned on.
	/// </summary>
	string Onxxx_NoticeInputLock(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		
		Guild guild = GuildManager.Instance.Find_Guild(mGuildID);
		if (guild != null)
		{
			cgo.SetActive(true);
		}

		return null;
	}

	/// <summary>
	/// Sets the toggle sprite's alpha to 1 for the leader and 0 for other members. The sprite is
	/// left as it is for non-members.
	/// </summary>
	string Onxxx_NoticeToggle(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		
		Guild guild = GuildManager.Instance.Find_Guild(mGuildID);
		if (guild != null)
		{
			UISprite sp = cgo.GetComponent<UISprite>();

			GuildMember member = guild.Find_Member(CSPlayer.Instance.GetMyAID());
			if (member != null)
			{
				GuildDuty duty = (GuildDuty)member.GetVarValue(18103);
				if (duty == GuildDuty.GD_Leader)
				{
					sp.alpha = 1.0f;
				}
				else
				{
					sp.alpha = 0.0f;
				}
			}
		}
		
		return null;
	}

	string Onxxx_NoticeToggleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG1_17__31");
	}

	/// <summary>
	/// Overwrites the input with the guild's intro every time this handler runs, in the same way as
	/// the notice input.
	/// </summary>
	string Onxxx_IntroInput(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		
		UIInput input = cgo.GetComponent<UIInput>();
		if (input != null)
		{
			Guild guild = GuildManager.Instance.Find_Guild(mGuildID);
			if (guild != null)
			{
				input.value = guild.Intro;
			}
		}
		
		return null;
	}

	string Onxxx_IntroLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string text = string.Empty;
		
		Guild guild = GuildManager.Instance.Find_Guild(mGuildID);
		if (guild != null)
		{
			text = guild.Intro;
		}
		
		return text;
	}

	/// <summary>
	/// Shows the intro lock overlay whenever the guild is known, in the same way as the notice
	/// lock.
	/// </summary>
	string Onxxx_IntroInputLock(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		
		Guild guild = GuildManager.Instance.Find_Guild(mGuildID);
		if (guild != null)
		{
			cgo.SetActive(true);
		}
		
		return null;
	}

	/// <summary>
	/// Leader-only alpha rule for the intro toggle sprite, matching the notice toggle.
	/// </summary>
	string Onxxx_IntroToggle(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		
		Guild guild = GuildManager.Instance.Find_Guild(mGuildID);
		if (guild != null)
		{
			UISprite sp = cgo.GetComponent<UISprite>();
			
			GuildMember member = guild.Find_Member(CSPlayer.Instance.GetMyAID());
			if (member != null)
			{
				GuildDuty duty = (GuildDuty)member.GetVarValue(18103);
				if (duty == GuildDuty.GD_Leader)
				{
					sp.alpha = 1.0f;
				}
				else
				{
					sp.alpha = 0.0f;
				}
			}
		}
		
		return null;
	}

	/// <summary>
	/// Entry point after the screen opens. mGuildID must be assigned first, because the refresh
	/// that follows runs handlers that read it.
	/// </summary>
	public void InitUI(long guildID)
	{
		mGuildID = guildID;

		// Refreshes the child controls of g1_17 and then rebuilds the rank grid, which runs
		// UpdateGridControls.
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_17", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g1_17");
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g1_17", "g1_17_2_2_1_0_0_Grid", 0);

		// Requests the chaos and raid rank lists. The RankItem handlers read whatever lists are
		// held at the moment they run.
		CSRankManager.Instance.RequestChaosRankList();
		CSRaidInfo.Instance.RequestRankList();		

		// title
		string strTitle = CSUtils.GetLocalString("CSG1_17__5");
		SetTitle(strTitle);
		
		// HUD Update
		TSingleton<CSOpenUIManager>.Instance.OnOpenUI_TopHUD(this, HUDType.Default);
	}
}

/*
 * Drives a quest dialog panel from rows of the QuestMessage table: a conversation is a run of
 * consecutive rows, and the row on screen is m_QuestMessageTID plus m_QuestMessageIndex. OnMsg2
 * starts or refreshes a conversation and SetQuestMessage applies the row's type, while the Onxxx
 * handlers registered in InitUIManager fill the portraits, names, text box and skip button for
 * that same row. A tap goes through OnClick_Common, which waits for the network flag before
 * OnClick_Common_Sub advances the index and resends the refresh message to this panel, or ends the
 * dialog when the next row's type is zero or less, or 100. m_IsSystemMessage switches between
 * plain dialog, where taps advance, and a guide mode where a highlighted control must be used and
 * other taps only show a warning. Ending goes through OnEndDialog, which may start battle effects,
 * mark the quest as read on the server and reset the shared state.
 */
using DralaTec;
using System.Collections;
using UnityEngine;

public class CSC7_1 : UIManager2
{
	/// <summary>
	/// First row of the current conversation; a change of this value in OnMsg2 starts a new
	/// conversation.
	/// </summary>
	private long m_QuestMessageTID;

	/// <summary>
	/// Offset from m_QuestMessageTID to the row being shown; for example TID 2100 and index 3
	/// address row 2103.
	/// </summary>
	private long m_QuestMessageIndex;

	/// <summary>
	/// QUEST_MSG_CONTROL of the current row; the handlers treat 0 as the left speaker and 1 as the
	/// right speaker.
	/// </summary>
	private long m_QuestMessageDirection;

	/// <summary>
	/// 0 while the dialog advances on taps; 1 or 2 when SetQuestMessage has highlighted a target
	/// (effect type 1 or 2), and then taps on the background only warn.
	/// </summary>
	private long m_IsSystemMessage;

	/// <summary>
	/// Typewriter found on the text control the first time text is shown, kept so that taps and
	/// skips can finish it.
	/// </summary>
	private TypewriterEffect m_TypeWriterCT;

	/// <summary>
	/// Name of the touch effect currently attached, so it can be deleted before another is attached
	/// or when the highlight is removed.
	/// </summary>
	private string m_TouchEffectName = string.Empty;

	/// <summary>
	/// Compared with the building touched in OnTouchedBuildingOnLobby while m_IsSystemMessage is 2.
	/// </summary>
	private long m_LastTouchGuideBuildingUID;

	/// <summary>
	/// Own copy of the dialog parameters, filled by InitParameter and read when the dialog ends.
	/// </summary>
	private DialogBasicInfo m_dialongBasicInfo = new DialogBasicInfo();

	/// <summary>
	/// Row type meaning "open the prefab named in QUEST_MSG_EFFPREFAB"; reaching it also ends this
	/// dialog.
	/// </summary>
	private readonly int ConstPrefabOpenQuestMsgType = 100;

	/// <summary>
	/// Guards UpdateQuestCoroutine so that only one runs at a time; it is false while one is
	/// running.
	/// </summary>
	private bool m_IsProceeding = true;

	/// <summary>
	/// Delay state per row: 1 while the row's QUEST_MSG_DELAY timer runs, 2 after it fired; rows
	/// without an entry have not started.
	/// </summary>
	private System.Collections.Generic.Dictionary<long, long> m_DelayStartList = new System.Collections.Generic.Dictionary<long, long>();

	protected override void OnDestroy()
	{
		this.Release();
	}

	/// <summary>
	/// Maps each control name to the handler that fills it from the current row; the list is
	/// cleared first so a repeated init does not add duplicate keys.
	/// </summary>
	protected override void InitUIManager()
	{
		base.SpecialControlHandler.Clear();
		base.SpecialControlHandler.Add("c7_1_0_0_BG", new UIManager2.ProcessSpecialControlFn(this.Onxxx_c7_1_0_BG));
		base.SpecialControlHandler.Add("c7_1_1_LeftUI", new UIManager2.ProcessSpecialControlFn(this.Onxxx_c7_1_1_LeftUI));
		base.SpecialControlHandler.Add("c7_1_1_1_1_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_c7_1_1_1_1_Icon));
		base.SpecialControlHandler.Add("c7_1_1_3_0_BG", new UIManager2.ProcessSpecialControlFn(this.Onxxx_c7_1_1_3_0_BG));
		base.SpecialControlHandler.Add("c7_1_1_3_1_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_c7_1_1_3_1_Name));
		base.SpecialControlHandler.Add("c7_1_2_RightUI", new UIManager2.ProcessSpecialControlFn(this.Onxxx_c7_1_2_RightUI));
		base.SpecialControlHandler.Add("c7_1_2_1_1_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_c7_1_2_1_1_Icon));
		base.SpecialControlHandler.Add("c7_1_2_3_0_BG", new UIManager2.ProcessSpecialControlFn(this.Onxxx_c7_1_2_3_0_BG));
		base.SpecialControlHandler.Add("c7_1_2_3_1_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_c7_1_2_3_1_Name));
		base.SpecialControlHandler.Add("c7_1_3_CenterUI", new UIManager2.ProcessSpecialControlFn(this.Onxxx_c7_1_3_CenterUI));
		base.SpecialControlHandler.Add("c7_1_3_1_0_BG", new UIManager2.ProcessSpecialControlFn(this.Onxxx_c7_1_3_1_0_BG));
		base.SpecialControlHandler.Add("c7_1_3_1_1_Text", new UIManager2.ProcessSpecialControlFn(this.Onxxx_c7_1_3_1_1_Text));
		base.SpecialControlHandler.Add("c7_1_3_2_SkipBtn", new UIManager2.ProcessSpecialControlFn(this.Onxxx_c7_1_3_2_SkipBtn));
		base.SpecialControlHandler.Add("c7_1_3_2_1_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_c7_1_3_2_1_Name));
		this.InitButtonHandler();
	}

	protected void InitButtonHandler()
	{
		// The background click takes the generic advance path; the skip button gets a handler that
		// receives its GameObject.
		base.EventButtonAdder("c7_1_0_BG", "OnClick_Common");
		base.EventButtonAdder_ParamGameObject("c7_1_3_2_SkipBtn", "OnClick_c7_1_3_2_SkipBtn");
	}

	/// <summary>
	/// Back is ignored during the troop tutorial; otherwise it opens the g2_12 UI.
	/// </summary>
	public override void OnBackButton()
	{
		if (TSingleton<TutorialInfo>.Instance.IsCurTutorialTroop())
		{
			return;
		}
		TSingleton<UIPrefabManager>.Instance.UIOpen("g2_12", true, false);
	}

	public long GetSystemMessageMode()
	{
		return this.m_IsSystemMessage;
	}

	/// <summary>
	/// VarKeyValue carries the conversation's first row. A new value clears delays and restarts at
	/// index 0; the same value, as sent by the advance paths, keeps the index and just shows its
	/// row. base.OnMsg2 runs only when SetQuestMessage returns true, so rows that close or redirect
	/// the panel skip the control refresh.
	/// </summary>
	public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
	{
		if (this.m_QuestMessageTID != VarKeyValue)
		{
			this.m_DelayStartList.Clear();
			this.m_QuestMessageTID = VarKeyValue;
			this.m_QuestMessageIndex = 0L;
			this.m_QuestMessageDirection = this.GetQuestDirection(this.m_QuestMessageTID, this.m_QuestMessageIndex);
		}
		float openPlayTime = 0f;
		if (this.SetQuestMessage(this.m_QuestMessageTID, this.m_QuestMessageIndex, out openPlayTime))
		{
			base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
		}
		// The 0.1 s margin puts the check after any delayed highlight; for a type 101 row at game
		// speed 1, the highlight runs at 0.5 s and this check at 1.1 s.
		openPlayTime += 0.1f;
		LeanTween.delayedCall(openPlayTime, delegate
		{
			// Of the three modes only building guidance (2) turns the event 3D UI back on.
			if (this.m_IsSystemMessage == 0L)
			{
				return;
			}
			if (this.m_IsSystemMessage == 1L)
			{
				return;
			}
			if (this.m_IsSystemMessage != 2L)
			{
				return;
			}
			TSingleton<CSUtilManager>.Instance.OnActiveEvent3DUI(true);
		});
	}

	/// <summary>
	/// Copies the three fields into this panel's own DialogBasicInfo instead of keeping the
	/// caller's object.
	/// </summary>
	public override void InitParameter(DialogBasicInfo a_dialongBasicInfo)
	{
		this.m_dialongBasicInfo.QuestID = a_dialongBasicInfo.QuestID;
		this.m_dialongBasicInfo.sourceEventID = a_dialongBasicInfo.sourceEventID;
		this.m_dialongBasicInfo.Par1 = a_dialongBasicInfo.Par1;
	}

	/// <summary>
	/// Resets the conversation position; OnEndDialog must run before this because it reads the TID
	/// and index.
	/// </summary>
	private void Init()
	{
		this.m_QuestMessageTID = 0L;
		this.m_QuestMessageIndex = 0L;
		this.m_QuestMessageDirection = 0L;
	}

	/// <summary>
	/// Starts the timed advance only when none is running; a request while one runs shows the
	/// warning text instead.
	/// </summary>
	private void OnUpdateQuest()
	{
		if (this.m_IsProceeding)
		{
			base.StartCoroutine("UpdateQuestCoroutine");
		}
		else
		{
			this.OnUpdateWarningMesssage();
		}
	}

	/// <summary>
	/// Timed counterpart of a tap: waits the current row's QUEST_MSG_DELAY, then finishes the
	/// typewriter or advances in dialog mode, or in guide mode cancels on types 5 and 101 and warns
	/// otherwise.
	/// </summary>
	private IEnumerator UpdateQuestCoroutine()
	{
		this.m_IsProceeding = false;
		// The row is taken before waiting, so the delay and later checks use the row shown when
		// the coroutine started.
		long questMessageTID = this.m_QuestMessageTID + this.m_QuestMessageIndex;
		float delay = (float)CSVDataParser.Instance.GetDoubleData("QuestMessage", "QUEST_MSG_DELAY", questMessageTID);
		Debug.LogError("QuestTID : " + questMessageTID);
		yield return new WaitForSeconds(delay);
		if (this.m_IsSystemMessage == 0L)
		{
			if (this.IsEnableWriter())
			{
				this.OnCompleteWriter();
			}
			else
			{
				this.OnCheckMessageProcess(questMessageTID);
				// The predicate starts OnCreateQuestUI, which increments the index at once, and
				// returns false, so the wait ends on its first check with the index already
				// advanced.
				yield return new WaitWhile(() => this.OnOpenQuestUI());
				this.OnPassQuestNext(questMessageTID);
			}
		}
		else
		{
			long msgType = CSVDataParser.Instance.GetIntData("QuestMessage", "QUEST_MSG_TYPE", questMessageTID);
			if (msgType == 5L || msgType == 101L)
			{
				this.OnCancelQuest();
			}
			else
			{
				this.OnUpdateWarningMesssage();
			}
		}
		// Waits one frame before allowing another run.
		yield return null;
		this.m_IsProceeding = true;
		yield break;
	}

	/// <summary>
	/// Shows nothing while the text queue is already showing, so repeated taps do not stack
	/// warnings; mode 2 uses a different local string than mode 1.
	/// </summary>
	private void OnUpdateWarningMesssage()
	{
		if (TSingleton<CSTextQueue>.Instance.IsShowing())
		{
			return;
		}
		string warningText = CSUtils.GetLocalString("CSC7_1__1");
		if (this.m_IsSystemMessage == 2L)
		{
			warningText = CSUtils.GetLocalString("CSC7_1__2");
		}
		TSingleton<CSTextQueue>.Instance.AddQueue(warningText, Vector3.zero, Color.red, 4f, 0f, 170f, 24, 0L);
		TSingleton<CSTextQueue>.Instance.PlayQueue();
	}

	/// <summary>
	/// Order matters: highlights go before the panel closes, and OnEndDialog reads the TID and
	/// index before Init zeroes them.
	/// </summary>
	public void OnCancelQuest()
	{
		this.DestroyHighlightUI();
		this.OnDestroyUI();
		this.OnEndDialog();
		this.Init();
		this.m_IsProceeding = true;
	}

	private void OnCompleteWriter()
	{
		if (this.m_TypeWriterCT != null && this.m_TypeWriterCT.isActive)
		{
			this.m_TypeWriterCT.Finish();
		}
	}

	private bool IsEnableWriter()
	{
		bool result = false;
		if (this.m_TypeWriterCT != null && this.m_TypeWriterCT.isActive)
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Continues after OnCreateQuestUI has advanced the index: ends the dialog when the new row's
	/// type is zero or less or 100, otherwise updates direction, applies the previous row's fade
	/// and sends the refresh message.
	/// </summary>
	private void OnPassQuestNext(long a_QuestMessageTID)
	{
		long nextMsgType = this.IsNextQuestMessage(this.m_QuestMessageTID, this.m_QuestMessageIndex);
		// IsNextQuestMessage clamps negative types to 0, so missing rows also end the dialog here.
		if (nextMsgType <= 0L || nextMsgType == (long)this.ConstPrefabOpenQuestMsgType)
		{
			this.OnCancelQuest();
		}
		else
		{
			long msgType = CSVDataParser.Instance.GetIntData("QuestMessage", "QUEST_MSG_TYPE", a_QuestMessageTID);
			if (msgType == 3L)
			{
				this.DestroyHighlightUI();
			}
			this.m_QuestMessageDirection = this.GetQuestDirection(this.m_QuestMessageTID, this.m_QuestMessageIndex);
			// The minus one points back at the row just left, which is also a_QuestMessageTID.
			this.CheckFade(this.m_QuestMessageTID + this.m_QuestMessageIndex - 1L);
			TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "c7_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0L, this.m_QuestMessageTID, "c7_1");
		}
	}

	/// <summary>
	/// Used as a WaitWhile predicate; it always returns false so the wait never holds.
	/// </summary>
	private bool OnOpenQuestUI()
	{
		base.StartCoroutine(this.OnCreateQuestUI());
		return false;
	}

	/// <summary>
	/// Runs synchronously up to its first yield, so the index increment and any prefab opening are
	/// done before OnOpenQuestUI returns.
	/// </summary>
	private IEnumerator OnCreateQuestUI()
	{
		this.m_QuestMessageIndex += 1L;
		long msgType = this.IsNextQuestMessage(this.m_QuestMessageTID, this.m_QuestMessageIndex);
		if (msgType == (long)this.ConstPrefabOpenQuestMsgType)
		{
			string prefabName = CSVDataParser.Instance.GetStringData("QuestMessage", "QUEST_MSG_EFFPREFAB", this.m_QuestMessageTID + this.m_QuestMessageIndex);
			if (!TSingleton<UIPrefabManager>.Instance.GetUIManager(prefabName))
			{
				TSingleton<UIPrefabManager>.Instance.UIOpen(prefabName, true, false);
			}
		}
		yield return null;
		yield break;
	}

	/// <summary>
	/// Returns the row's own state when present; otherwise -1 if any other row's timer is still
	/// running, else 0, meaning this row may start its timer.
	/// </summary>
	private long FindDelayInfo(long a_questMessageTID)
	{
		if (this.m_DelayStartList.ContainsKey(a_questMessageTID))
		{
			return this.m_DelayStartList[a_questMessageTID];
		}
		IDictionaryEnumerator enumerator = this.m_DelayStartList.GetEnumerator();
		while (enumerator.MoveNext())
		{
			long delayState = (long)enumerator.Value;
			if (delayState == 1L)
			{
				return -1L;
			}
		}
		return 0L;
	}

	/// <summary>
	/// Only rows that started a timer are marked ended; unknown rows stay absent.
	/// </summary>
	private void EndDelay(long a_questMessageTID)
	{
		if (this.m_DelayStartList.ContainsKey(a_questMessageTID))
		{
			this.m_DelayStartList[a_questMessageTID] = 2L;
		}
	}

	/// <summary>
	/// Returns true when leaving the row may proceed. A row with a positive QUEST_MSG_DELAY blocks
	/// the first attempt, starts a timer that later marks it ended and calls OnClick_Common again,
	/// and lets the attempt after that pass; rows without a delay always pass.
	/// </summary>
	private bool CheckDelay(long a_questMessageTID)
	{
		float delay = (float)CSVDataParser.Instance.GetDoubleData("QuestMessage", "QUEST_MSG_DELAY", a_questMessageTID);
		if (delay > 0f)
		{
			long delayState = this.FindDelayInfo(a_questMessageTID);
			if (delayState == 0L)
			{
				this.m_DelayStartList[a_questMessageTID] = 1L;
				LeanTween.delayedCall(delay, delegate
				{
					this.EndDelay(a_questMessageTID);
					this.OnClick_Common();
				});
				return false;
			}
			// Timer already running for this row: further taps are ignored until it fires.
			if (delayState == 1L)
			{
				return false;
			}
			if (delayState == 2L)
			{
				return true;
			}
			// Another row's timer is running, so this row does not start its own.
			if (delayState == -1L)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// The row is captured now, before the coroutine waits, so the later step acts on the row that
	/// was tapped.
	/// </summary>
	private void OnClick_Common()
	{
		long questMessageTID = this.m_QuestMessageTID + this.m_QuestMessageIndex;
		base.StartCoroutine("ProcessNetworkDelay", questMessageTID);
	}

	/// <summary>
	/// Blocks input until the network flag reports received, then runs the advance with the row
	/// captured at tap time.
	/// </summary>
	private IEnumerator ProcessNetworkDelay(long questMsgTID)
	{
		TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
		while (!TSingleton<CSUIManagerUtils>.Instance.IsNetworkReceived)
		{
			yield return null;
		}
		TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
		this.OnClick_Common_Sub(questMsgTID);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Dialog mode: the first tap finishes a running typewriter, a later tap passes CheckDelay and
	/// moves to the next row. Guide mode: types 5 and 101 close the dialog, any other type shows
	/// the warning.
	/// </summary>
	private void OnClick_Common_Sub(long a_QuestMessageTID)
	{
		long msgType = CSVDataParser.Instance.GetIntData("QuestMessage", "QUEST_MSG_TYPE", a_QuestMessageTID);
		if (this.m_IsSystemMessage == 0L)
		{
			if (this.m_TypeWriterCT != null && this.m_TypeWriterCT.isActive)
			{
				this.m_TypeWriterCT.Finish();
				return;
			}
			if (!this.CheckDelay(a_QuestMessageTID))
			{
				return;
			}
			this.OnCheckMessageProcess(a_QuestMessageTID);
			// The index advances before the next row's type is read; msgType still belongs to the
			// row being left.
			this.m_QuestMessageIndex += 1L;
			long nextMsgType = this.IsNextQuestMessage(this.m_QuestMessageTID, this.m_QuestMessageIndex);
			// A type 100 next row opens its prefab here and then falls into the closing branch
			// below.
			if (nextMsgType == (long)this.ConstPrefabOpenQuestMsgType)
			{
				string prefabName = CSVDataParser.Instance.GetStringData("QuestMessage", "QUEST_MSG_EFFPREFAB", this.m_QuestMessageTID + this.m_QuestMessageIndex);
				TSingleton<UIPrefabManager>.Instance.UIOpen(prefabName, true, false);
			}
			// Same ending sequence as OnCancelQuest except m_IsProceeding is left as it is.
			if (nextMsgType <= 0L || nextMsgType == (long)this.ConstPrefabOpenQuestMsgType)
			{
				this.DestroyHighlightUI();
				this.OnDestroyUI();
				this.OnEndDialog();
				this.Init();
			}
			else
			{
				// msgType belongs to the row being left, not the new row.
				if (msgType == 3L)
				{
					this.DestroyHighlightUI();
				}
				this.m_QuestMessageDirection = this.GetQuestDirection(this.m_QuestMessageTID, this.m_QuestMessageIndex);
				this.CheckFade(this.m_QuestMessageTID + this.m_QuestMessageIndex - 1L);
				TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "c7_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0L, this.m_QuestMessageTID, "c7_1");
			}
		}
		else
		{
			if (msgType == 5L || msgType == 101L)
			{
				if (CSUtils.IsDebug())
				{
					Debug.LogError("다른 컨트롤이 눌렸기 때문에 메세지 취소 해야함.");
				}
				this.OnDestroyUI();
				this.DestroyHighlightUI();
				this.OnEndDialog();
				this.Init();
				return;
			}
			// Same warning as OnUpdateWarningMesssage, shown only when the text queue is idle.
			if (!TSingleton<CSTextQueue>.Instance.IsShowing())
			{
				string warningText = CSUtils.GetLocalString("CSC7_1__1");
				if (this.m_IsSystemMessage == 2L)
				{
					warningText = CSUtils.GetLocalString("CSC7_1__2");
				}
				TSingleton<CSTextQueue>.Instance.AddQueue(warningText, Vector3.zero, Color.red, 4f, 0f, 170f, 24, 0L);
				TSingleton<CSTextQueue>.Instance.PlayQueue();
			}
			// Only building guidance (2) re-enables the event 3D UI after the warning.
			if (this.m_IsSystemMessage == 0L)
			{
				return;
			}
			if (this.m_IsSystemMessage == 1L)
			{
				return;
			}
			if (this.m_IsSystemMessage != 2L)
			{
				return;
			}
			TSingleton<CSUtilManager>.Instance.OnActiveEvent3DUI(true);
		}
	}

	private void OnClick_c7_1_3_2_SkipBtn(GameObject a_GO)
	{
		this.OnUpdateSkip();
	}

	/// <summary>
	/// With QUEST_MSG_SKIP 1, moves the index forward through rows with the same QUEST_MSG_GID
	/// until one has skip 0 or the group ends. For rows 500 to 503 in one group with skip 1,1,1,0
	/// starting at 500, the loop stops with index 3 at row 503, and the OnClick_Common call below
	/// then leaves row 503.
	/// </summary>
	public void OnUpdateSkip()
	{
		long questMessageTID = this.m_QuestMessageTID + this.m_QuestMessageIndex;
		long skip = CSVDataParser.Instance.GetIntData("QuestMessage", "QUEST_MSG_SKIP", questMessageTID);
		if (skip == 1L)
		{
			long groupID = CSVDataParser.Instance.GetIntData("QuestMessage", "QUEST_MSG_GID", questMessageTID);
			for (;;)
			{
				// Looks one row ahead; a different group ID, including a missing row, stops before
				// moving.
				questMessageTID = this.m_QuestMessageTID + this.m_QuestMessageIndex + 1L;
				long nextGroupID = CSVDataParser.Instance.GetIntData("QuestMessage", "QUEST_MSG_GID", questMessageTID);
				if (groupID != nextGroupID)
				{
					break;
				}
				// The index moves before the skip flag is read, so the row with skip 0 becomes the
				// current one.
				this.m_QuestMessageIndex += 1L;
				skip = CSVDataParser.Instance.GetIntData("QuestMessage", "QUEST_MSG_SKIP", questMessageTID);
				if (skip == 0L)
				{
					break;
				}
			}
		}
		// Finishes the text so the following advance is not spent completing the typewriter.
		if (this.m_TypeWriterCT != null)
		{
			this.m_TypeWriterCT.Finish();
		}
		this.OnClick_Common();
	}

	/// <summary>
	/// Repeats the advance every 0.1 s with input blocked until the current row's QUEST_MSG_SKIP
	/// reads 0.
	/// </summary>
	private IEnumerator QuestSkipCoroutine()
	{
		TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
		bool isSkip = true;
		long questMessageTID = 0L;
		long skip = 0L;
		while (isSkip)
		{
			this.OnClick_Common();
			questMessageTID = this.m_QuestMessageTID + this.m_QuestMessageIndex;
			skip = CSVDataParser.Instance.GetIntData("QuestMessage", "QUEST_MSG_SKIP", questMessageTID);
			if (skip == 0L)
			{
				isSkip = false;
			}
			else
			{
				yield return new WaitForSeconds(0.1f);
			}
		}
		yield return null;
		TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
		yield break;
	}

	/// <summary>
	/// Only row 614 has an extra step: it tells the g5_2 UI, if open, to run
	/// OnUpdateMoveWindow(false).
	/// </summary>
	private void OnCheckMessageProcess(long a_QuestMessageTID)
	{
		if (a_QuestMessageTID != 614L)
		{
			return;
		}
		UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g5_2");
		if (uiManager != null)
		{
			((CSG5_2)uiManager).OnUpdateMoveWindow(false);
		}
	}

	/// <summary>
	/// Opens the c7_5 info UI next to the highlighted control when the row has arrow text; the
	/// target control is resolved the same way as in TurnOnEffectOnUI.
	/// </summary>
	private void ShowTutorialInfo(long a_QuestMessageTID)
	{
		long messageTID = a_QuestMessageTID;
		string arrowText = CSVDataParser.Instance.GetKoreanName("QuestMessage", "QUEST_ARROW_TEXT", messageTID);
		// Empty text or "-" means the row has no arrow text.
		if (string.IsNullOrEmpty(arrowText) || arrowText == "-")
		{
			return;
		}
		string prefabName = CSVDataParser.Instance.GetStringData("QuestMessage", "QUEST_MSG_EFFPREFAB", messageTID);
		GameObject targetRoot = this.OnCreateOpenUI(prefabName);
		string midControlName = CSVDataParser.Instance.GetStringData("QuestMessage", "QUEST_MSG_MIDCONTROL", messageTID);
		if (!string.IsNullOrEmpty(midControlName) && midControlName != "-")
		{
			targetRoot = TSingleton<UIPrefabManager>.Instance.GetUIControlObject(prefabName, midControlName);
		}
		string controlName = CSVDataParser.Instance.GetStringData("QuestMessage", "QUEST_MSG_EFFCONTROL", messageTID);
		GameObject targetControl = TSingleton<UIPrefabManager>.Instance.GetUIControlObject(targetRoot, controlName);
		UIPanel panel = base.GetComponent<UIPanel>();
		if (panel != null)
		{
			GameObject infoObject = TSingleton<UIPrefabManager>.Instance.UIOpen("c7_5", true, false).gameObject;
			if (infoObject != null)
			{
				CSC7_5 infoUI = infoObject.GetComponent<CSC7_5>();
				if (infoUI != null)
				{
					infoUI.OnOpenUI(panel, targetControl, messageTID);
				}
			}
		}
	}

	/// <summary>
	/// Removes everything the guide mode attaches: the attached panel, the current touch effect and
	/// the c7_5 info UI.
	/// </summary>
	private void DestroyHighlightUI()
	{
		TSingleton<CSQuestUIManager>.Instance.DestroyAttatchedPanel();
		if (!string.IsNullOrEmpty(this.m_TouchEffectName))
		{
			TSingleton<TutorialInfo>.Instance.DeleteTouchUIFromUI(this.m_TouchEffectName);
		}
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("c7_5"))
		{
			TSingleton<UIPrefabManager>.Instance.UIDelete("c7_5");
		}
	}

	/// <summary>
	/// Runs the end-of-dialog side effects in order: battle actions by source event, the
	/// dialog-ended notice, marking the quest read, then the dialog manager or tutorial hand-off,
	/// and finally mode and delay reset.
	/// </summary>
	private void OnEndDialog()
	{
		long sourceEventID = this.m_dialongBasicInfo.sourceEventID;
		// Source event 1502 requests a battle start; 1503 and 1504 both start the battle end
		// effect with Par1.
		if (sourceEventID >= 1502L && sourceEventID <= 1504L)
		{
			long sourceEventOffset = sourceEventID - 1502L;
			if (sourceEventOffset != 0L)
			{
				if (sourceEventOffset == 1L)
				{
					CSBattleObjectMgr.Instance.OnStartBattleEndEffect(this.m_dialongBasicInfo.Par1);
				}
				else if (sourceEventOffset == 2L)
				{
					CSBattleObjectMgr.Instance.OnStartBattleEndEffect(this.m_dialongBasicInfo.Par1);
				}
			}
			else
			{
				CSBattleController.Instance.RequestBattleStart();
			}
		}
		CSBattleObjectMgr.Instance.OnMsg_DialogEnded();
		// The read flag is checked only for a positive quest ID and a first row below 100000.
		if (this.m_dialongBasicInfo.QuestID > 0L && this.m_QuestMessageTID < 100000L)
		{
			LanvoTra.PlayerData.QuestIng questIng = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetQuestIng(this.m_dialongBasicInfo.QuestID);
			if (questIng != null)
			{
				long readFlag = 0L;
				// Data key 812 of the quest in progress is 0 while it is unread; only then is the
				// request sent.
				questIng.GetData(812L, out readFlag);
				if (readFlag == 0L)
				{
					if (CSUtils.IsDebug())
					{
						Debug.Log("Send Readed" + this.m_dialongBasicInfo.QuestID);
					}
					// The request body is the quest ID written as a 64-bit variant into a
					// fixed-size buffer; only the written length is sent.
					byte[] buffer = new byte[LanvoTra.VarParser.PACKETSIZE_64];
					COutputBuffer coutputBuffer = new COutputBuffer(buffer);
					coutputBuffer.WriteVariant64(this.m_dialongBasicInfo.QuestID);
					CSGameConnector.Instance.SendSerialPacket(LanvoTra.PacketCommandID.CMD_QUEST_SETREAD_REQ, coutputBuffer.Length(), buffer);
				}
			}
		}
		// When the dialog manager does not take over the end of the box, a tutorial trigger for
		// this TID records a first-time event; otherwise the last row's fade is applied.
		if (!TSingleton<QuestDialogManager>.Instance.OnEndedDialogBox(this.m_QuestMessageTID))
		{
			if (TSingleton<TutorialInfo>.Instance.HavingTriggerOnEndDialog(this.m_QuestMessageTID))
			{
				TSingleton<SGIgawManager>.Instance.FirstTime("turotial_prebattle2");
			}
			else
			{
				this.CheckFade(this.m_QuestMessageTID + this.m_QuestMessageIndex - 1L);
			}
		}
		this.m_IsSystemMessage = 0L;
		this.m_DelayStartList.Clear();
	}

	/// <summary>
	/// Plays a fade only for rows whose QUEST_MSG_FADE is 1; the time scales with game speed, so
	/// 0.5 s at speed 1 becomes 1 s at speed 2.
	/// </summary>
	private void CheckFade(long a_MessageTID)
	{
		long fade = CSVDataParser.Instance.GetIntData("QuestMessage", "QUEST_MSG_FADE", a_MessageTID);
		if (fade == 1L)
		{
			float fadeTime = 0.5f * TSingleton<CSUtilManager>.Instance.GetRealGameSpeed();
			TSingleton<CSLoadingEffect>.Instance.FadeIn(0f, fadeTime);
			TSingleton<CSLoadingEffect>.Instance.FadeOut(fadeTime, fadeTime);
		}
	}

	/// <summary>
	/// Returns the row's QUEST_MSG_TYPE, with negatives, and a negative index, read as 0; callers
	/// treat 0 as no next message.
	/// </summary>
	private long IsNextQuestMessage(long a_QuestMessageTID, long a_QuestMessageIndex)
	{
		if (a_QuestMessageIndex >= 0L)
		{
			string keyName = "QUEST_MSG_TYPE";
			long msgType = CSVDataParser.Instance.GetIntData("QuestMessage", keyName, a_QuestMessageTID + a_QuestMessageIndex);
			if (msgType < 0L)
			{
				msgType = 0L;
			}
			return msgType;
		}
		return 0L;
	}

	/// <summary>
	/// Applies the row's type and returns whether the caller should refresh the controls;
	/// a_openPlayTime tells OnMsg2 how long to wait before its guide check.
	/// </summary>
	private bool SetQuestMessage(long a_QuestMessageTID, long a_QuestMessageIndex, out float a_openPlayTime)
	{
		a_openPlayTime = 0f;
		// No conversation or a negative index: nothing is applied, but controls are still
		// refreshed.
		if (a_QuestMessageTID <= 0L || a_QuestMessageIndex < 0L)
		{
			return true;
		}
		long l_QuestMessageTID = a_QuestMessageTID + a_QuestMessageIndex;
		long msgType = CSVDataParser.Instance.GetIntData("QuestMessage", "QUEST_MSG_TYPE", l_QuestMessageTID);
		long l_questMessageEffectType = CSVDataParser.Instance.GetIntData("QuestMessage", "QUEST_MSG_EFFTYPE", l_QuestMessageTID);
		if (msgType >= 0L && msgType <= 5L)
		{
			switch ((int)msgType)
			{
			// A type 0 row at the start of a conversation shows nothing; later in a conversation
			// it refreshes like plain dialog.
			case 0:
				if (this.m_QuestMessageIndex == 0L)
				{
					return false;
				}
				break;
			// Plain dialog: background on and taps advance.
			case 1:
			{
				this.m_IsSystemMessage = 0L;
				this.TurnOnBackgroundBG(true);
				break;
			}
			case 2:
			{
				if (l_questMessageEffectType == 1L)
				{
					this.TurnOnBackgroundBG(true);
					this.TurnOnEffectOnUI(l_QuestMessageTID);
					this.m_IsSystemMessage = 1L;
				}
				else if (l_questMessageEffectType == 2L)
				{
					this.TurnOnBackgroundBG(false);
					this.TurnOnEffectOnBuilding(l_QuestMessageTID);
					this.m_IsSystemMessage = 2L;
				}
				break;
			}
			// Highlights like types 2, 4 and 5 but keeps the current m_IsSystemMessage.
			case 3:
			{
				if (l_questMessageEffectType == 1L)
				{
					this.TurnOnBackgroundBG(true);
					this.TurnOnEffectOnUI(l_QuestMessageTID);
				}
				else if (l_questMessageEffectType == 2L)
				{
					this.TurnOnBackgroundBG(false);
					this.TurnOnEffectOnBuilding(l_QuestMessageTID);
				}
				break;
			}
			case 4:
			{
				if (l_questMessageEffectType == 1L)
				{
					this.TurnOnBackgroundBG(true);
					this.TurnOnEffectOnUI(l_QuestMessageTID);
					this.m_IsSystemMessage = 1L;
				}
				else if (l_questMessageEffectType == 2L)
				{
					this.TurnOnBackgroundBG(false);
					this.TurnOnEffectOnBuilding(l_QuestMessageTID);
					this.m_IsSystemMessage = 2L;
				}
				break;
			}
			case 5:
			{
				if (l_questMessageEffectType == 1L)
				{
					this.TurnOnBackgroundBG(true);
					this.TurnOnEffectOnUI(l_QuestMessageTID);
					this.m_IsSystemMessage = 1L;
				}
				else if (l_questMessageEffectType == 2L)
				{
					this.TurnOnBackgroundBG(false);
					this.TurnOnEffectOnBuilding(l_QuestMessageTID);
					this.m_IsSystemMessage = 2L;
				}
				break;
			}
			}
			return true;
		}
		// Opens the named prefab if it is not already open, then closes this panel and hands the
		// end to the dialog manager; no refresh follows.
		if (msgType == 100L)
		{
			string prefabName = CSVDataParser.Instance.GetStringData("QuestMessage", "QUEST_MSG_EFFPREFAB", l_QuestMessageTID);
			UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager(prefabName);
			if (uiManager == null)
			{
				uiManager = TSingleton<UIPrefabManager>.Instance.UIOpen(prefabName, true, false);
			}
			Debug.LogError("OnDestroyUI");
			this.OnDestroyUI();
			TSingleton<QuestDialogManager>.Instance.OnEndedDialogBox(this.m_QuestMessageTID);
			return false;
		}
		// Moves to the world map first and highlights after 0.5 s scaled by game speed;
		// a_openPlayTime is 1 s scaled, so the OnMsg2 check runs after the highlight.
		if (msgType == 101L)
		{
			long tposID = CSVDataParser.Instance.GetIntData("QuestMessage", "QUEST_GUIDE_TPOSID", l_QuestMessageTID);
			// QUEST_GUIDE_TPOSID selects a TroopsPosition row whose TPOS_NAT gives the nation for
			// the map.
			long nationID = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_NAT", tposID);
			TSingleton<CSUIManagerUtils>.Instance.GotoWorldMap(nationID, 0L);
			float highlightDelay = 0.5f * TSingleton<CSUtilManager>.Instance.GetRealGameSpeed();
			a_openPlayTime = 1f * TSingleton<CSUtilManager>.Instance.GetRealGameSpeed();
			LeanTween.delayedCall(highlightDelay, delegate
			{
				if (l_questMessageEffectType == 1L)
				{
					this.TurnOnBackgroundBG(true);
					this.TurnOnEffectOnUI(l_QuestMessageTID);
					this.m_IsSystemMessage = 1L;
				}
				else if (l_questMessageEffectType == 2L)
				{
					this.TurnOnBackgroundBG(false);
					this.TurnOnEffectOnBuilding(l_QuestMessageTID);
					this.m_IsSystemMessage = 2L;
				}
			});
			return true;
		}
		return true;
	}

	/// <summary>
	/// Shows or hides this panel's background control; a missing control is ignored.
	/// </summary>
	private void TurnOnBackgroundBG(bool a_isTurnOn)
	{
		GameObject bgObject = TSingleton<UIPrefabManager>.Instance.GetUIControlObject(base.gameObject.name, "c7_1_0_BG");
		if (bgObject != null)
		{
			bgObject.SetActive(a_isTurnOn);
		}
	}

	/// <summary>
	/// Always returns false with an empty name, so TurnOnEffectOnUI keeps the control name from the
	/// table.
	/// </summary>
	private bool IsCheck_AutoSelectingGridkeKeyValue(long a_questMessageTID, string a_controlName, out string a_filteredControlName)
	{
		a_filteredControlName = string.Empty;
		return false;
	}

	/// <summary>
	/// Resolves the highlight target from the row: the root from QUEST_MSG_EFFPREFAB, optionally a
	/// middle control, then the control named in QUEST_MSG_EFFCONTROL, and attaches the arrow info,
	/// highlight panel, touch effect and click hook to it.
	/// </summary>
	public void TurnOnEffectOnUI(long a_questMessageTID)
	{
		string prefabName = CSVDataParser.Instance.GetStringData("QuestMessage", "QUEST_MSG_EFFPREFAB", a_questMessageTID);
		GameObject targetRoot = this.OnCreateOpenUI(prefabName);
		string midControlName = CSVDataParser.Instance.GetStringData("QuestMessage", "QUEST_MSG_MIDCONTROL", a_questMessageTID);
		if (!string.IsNullOrEmpty(midControlName) && midControlName != "-")
		{
			targetRoot = TSingleton<UIPrefabManager>.Instance.GetUIControlObject(prefabName, midControlName);
		}
		string controlName = CSVDataParser.Instance.GetStringData("QuestMessage", "QUEST_MSG_EFFCONTROL", a_questMessageTID);
		string filteredControlName;
		if (this.IsCheck_AutoSelectingGridkeKeyValue(this.m_QuestMessageTID, controlName, out filteredControlName))
		{
			controlName = filteredControlName;
			if (string.IsNullOrEmpty(filteredControlName))
			{
				MsgSystem2.Instance.OnMessage("SYS_CMD_MOS_CHANGE_FAIL", 0L, 0L, null, null, null);
				Debug.LogError("OnDestroyUI");
				this.OnDestroyUI();
				this.OnEndDialog();
				this.Init();
				return;
			}
		}
		// The info UI, highlight, touch effect and click hook are attached in this order to the
		// same target.
		this.ShowTutorialInfo(a_questMessageTID);
		TSingleton<CSQuestUIManager>.Instance.OpenHighlightUIOnQuest(targetRoot, controlName, base.gameObject);
		this.OnCreateEffectPrefab(a_questMessageTID, targetRoot, controlName);
		this.AddQuestUIControl();
	}

	private void TurnOnEffectOnBuilding(long a_questMessageTID)
	{
	}

	/// <summary>
	/// QUEST_MSG_CONTROL of the given row, or 0 when there is no conversation.
	/// </summary>
	private long GetQuestDirection(long a_QuestMessageTID, long a_QuestMessageIndex)
	{
		if (a_QuestMessageTID > 0L)
		{
			string keyName = "QUEST_MSG_CONTROL";
			return CSVDataParser.Instance.GetIntData("QuestMessage", keyName, a_QuestMessageTID + a_QuestMessageIndex);
		}
		return 0L;
	}

	/// <summary>
	/// Returns the root object for a name: an open UI manager, a newly opened one, or else a 2D
	/// asset object fetched or opened. Empty or "-" returns null.
	/// </summary>
	private GameObject OnCreateOpenUI(string a_OpenUIName)
	{
		GameObject rootObject = null;
		UIManager2 uimanager = null;
		if (!string.IsNullOrEmpty(a_OpenUIName) && !string.Equals(a_OpenUIName, "-"))
		{
			if (TSingleton<UIPrefabManager>.Instance.IsUIManger(a_OpenUIName))
			{
				uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager(a_OpenUIName);
			}
			else
			{
				uimanager = TSingleton<UIPrefabManager>.Instance.UIOpen(a_OpenUIName, true, false);
				if (uimanager != null)
				{
					// A newly opened grid-builder UI has each named grid filled with key 0 so its
					// controls exist before a control inside is looked up.
					if (TSingleton<UIPrefabManager>.Instance.IsGridBuilderUI(a_OpenUIName))
					{
						System.Collections.Generic.List<string> gridBuilderNames = TSingleton<UIPrefabManager>.Instance.GetNGUIGridBuilderArr(a_OpenUIName);
						string groupName = null;
						for (int i = 0; i < gridBuilderNames.Count; i++)
						{
							groupName = gridBuilderNames[i];
							if (!string.IsNullOrEmpty(groupName))
							{
								TSingleton<UIPrefabManager>.Instance.UpdateGrid(a_OpenUIName, gridBuilderNames[i], 0L);
							}
						}
					}
				}
				else if (TSingleton<CS2DAssetManager>.Instance.IsGO(a_OpenUIName))
				{
					// Falls back to the 2D asset manager when no UI manager could be opened under
					// that name.
					rootObject = TSingleton<CS2DAssetManager>.Instance.GetGO(a_OpenUIName);
				}
				else
				{
					rootObject = TSingleton<CS2DAssetManager>.Instance.OpenGO(a_OpenUIName);
				}
			}
		}
		if (uimanager != null)
		{
			rootObject = uimanager.gameObject;
		}
		return rootObject;
	}

	/// <summary>
	/// Attaches the row's QUEST_MSG_UIEFF touch effect to the target control; nothing happens
	/// without a root object or with an empty or "-" name.
	/// </summary>
	private void OnCreateEffectPrefab(long a_QuestMessageTID, GameObject a_Go, string a_TargetControlName)
	{
		if (a_Go != null)
		{
			GameObject targetControl = TSingleton<UIPrefabManager>.Instance.GetUIControlObject(a_Go, a_TargetControlName);
			string touchEffectName = CSVDataParser.Instance.GetStringData("QuestMessage", "QUEST_MSG_UIEFF", a_QuestMessageTID);
			if (!string.IsNullOrEmpty(touchEffectName) && !string.Equals(touchEffectName, "-"))
			{
				// Only one touch effect is tracked, so the previous one is deleted before the new
				// name is stored.
				if (!string.IsNullOrEmpty(this.m_TouchEffectName))
				{
					TSingleton<TutorialInfo>.Instance.DeleteTouchUIFromUI(this.m_TouchEffectName);
				}
				this.m_TouchEffectName = touchEffectName;
				UIPanel panel = base.GetComponent<UIPanel>();
				if (panel != null)
				{
					TSingleton<TutorialInfo>.Instance.AttatchTouchUIToUI(panel, targetControl, touchEffectName);
				}
			}
		}
	}

	/// <summary>
	/// Returns 1000 for TID 2101, 685 for TIDs 100071, 100081, 100091 and 100101, and 0 for any
	/// other conversation.
	/// </summary>
	private float GetScroll_XMoveDistance()
	{
		float distance = 0f;
		long questMessageTID = this.m_QuestMessageTID;
		if (questMessageTID != 2101L)
		{
			if (questMessageTID == 100071L || questMessageTID == 100081L || questMessageTID == 100091L || questMessageTID == 100101L)
			{
				distance = 685f;
			}
		}
		else
		{
			distance = 1000f;
		}
		return distance;
	}

	/// <summary>
	/// Hooks the highlighted control so using it advances the dialog; a button is preferred and a
	/// toggle is hooked only when there is no button.
	/// </summary>
	private void AddQuestUIControl()
	{
		UIButton questUIButtonControl = TSingleton<CSQuestUIManager>.Instance.GetQuestUIButtonControl();
		if (questUIButtonControl != null)
		{
			EventDelegate.Add(questUIButtonControl.onClick, new EventDelegate.Callback(this.OnClickQuestUIControlBtn));
			return;
		}
		UIToggle questUIToggleControl = TSingleton<CSQuestUIManager>.Instance.GetQuestUIToggleControl();
		if (questUIToggleControl != null)
		{
			EventDelegate.Add(questUIToggleControl.onChange, new EventDelegate.Callback(this.OnClickQuestUIControlToggle));
		}
	}

	/// <summary>
	/// One-shot: the handler removes itself before advancing, so later toggle changes do not
	/// advance again.
	/// </summary>
	private void OnClickQuestUIControlToggle()
	{
		UIToggle questUIToggleControl = TSingleton<CSQuestUIManager>.Instance.GetQuestUIToggleControl();
		if (questUIToggleControl != null)
		{
			EventDelegate.Remove(questUIToggleControl.onChange, new EventDelegate.Callback(this.OnClickQuestUIControlToggle));
		}
		this.OnClickQuestUIControlSub();
	}

	private void OnClickQuestUIControlBtn()
	{
		UIButton questUIButtonControl = TSingleton<CSQuestUIManager>.Instance.GetQuestUIButtonControl();
		if (questUIButtonControl != null)
		{
			EventDelegate.Remove(questUIButtonControl.onClick, new EventDelegate.Callback(this.OnClickQuestUIControlBtn));
		}
		this.OnClickQuestUIControlSub();
	}

	/// <summary>
	/// Leaves guide mode: highlights go, the touch effect name is cleared and the mode drops to 0
	/// so OnClick_Common advances instead of warning.
	/// </summary>
	private void OnClickQuestUIControlSub()
	{
		this.DestroyHighlightUI();
		this.m_TouchEffectName = string.Empty;
		this.m_IsSystemMessage = 0L;
		this.OnClick_Common();
	}

	/// <summary>
	/// Public entry with the same steps as OnClickQuestUIControlSub.
	/// </summary>
	public void OnClickeQuestMessageUI()
	{
		this.DestroyHighlightUI();
		this.m_TouchEffectName = string.Empty;
		this.m_IsSystemMessage = 0L;
		this.OnClick_Common();
	}

	/// <summary>
	/// In building guidance only the guided building (m_LastTouchGuideBuildingUID) ends the guide;
	/// any other touch still calls OnClick_Common, which then shows the warning. In other modes any
	/// building touch advances.
	/// </summary>
	public void OnTouchedBuildingOnLobby(long a_buildingUID)
	{
		if (this.m_IsSystemMessage == 2L)
		{
			if (a_buildingUID == this.m_LastTouchGuideBuildingUID)
			{
				this.m_IsSystemMessage = 0L;
			}
		}
		else
		{
			this.m_IsSystemMessage = 0L;
		}
		this.OnClick_Common();
	}

	public long GetQuestID()
	{
		long result = 0L;
		if (this.m_dialongBasicInfo != null)
		{
			result = this.m_dialongBasicInfo.QuestID;
		}
		return result;
	}

	/// <summary>
	/// Blocks input for 0.3 s scaled by game speed while this panel closes.
	/// </summary>
	private void OnDestroyUI()
	{
		TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
		float delayTime = 0.3f * TSingleton<CSUtilManager>.Instance.GetRealGameSpeed();
		LeanTween.delayedCall(delayTime, delegate
		{
			TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
		});
		TSingleton<UIPrefabManager>.Instance.UIClose(base.gameObject.name);
	}

	/// <summary>
	/// True only when the row's QUEST_MSG_DISPLAY is 1.
	/// </summary>
	private bool IsActiveQuestMessageDialog(long a_QuestMessageTID)
	{
		bool result = false;
		if (a_QuestMessageTID > 0L)
		{
			long display = CSVDataParser.Instance.GetIntData("QuestMessage", "QUEST_MSG_DISPLAY", a_QuestMessageTID);
			if (display == 1L)
			{
				result = true;
			}
		}
		return result;
	}

	private bool IsActiveQuestMessageSkipBtn(long a_QuestMessageTID)
	{
		bool result = false;
		if (a_QuestMessageTID > 0L)
		{
			long skip = CSVDataParser.Instance.GetIntData("QuestMessage", "QUEST_MSG_SKIP", a_QuestMessageTID);
			if (skip == 1L)
			{
				result = true;
			}
		}
		return result;
	}

	private long GetQuestMessageDirection(long a_QuestMessageTID)
	{
		long result = 0L;
		if (a_QuestMessageTID > 0L)
		{
			result = CSVDataParser.Instance.GetIntData("QuestMessage", "QUEST_MSG_CONTROL", a_QuestMessageTID);
		}
		return result;
	}

	private long GetQuestMessageAnimation(long a_QuestMessageTID)
	{
		long result = 0L;
		if (a_QuestMessageTID > 0L)
		{
			result = CSVDataParser.Instance.GetIntData("QuestMessage", "QUEST_MSG_ANIMATION", a_QuestMessageTID);
		}
		return result;
	}

	private long GetQuestMessageCommanderAnimation(long a_QuestMessageTID)
	{
		long result = 0L;
		if (a_QuestMessageTID > 0L)
		{
			result = CSVDataParser.Instance.GetIntData("QuestMessage", "QUEST_CMD_ANIMATION", a_QuestMessageTID);
		}
		return result;
	}

	private long GetQuestMessagePosition(long a_QuestMessageTID)
	{
		long result = 0L;
		if (a_QuestMessageTID > 0L)
		{
			result = CSVDataParser.Instance.GetIntData("QuestMessage", "QUEST_MSG_DIALOGPOSITION", a_QuestMessageTID);
		}
		return result;
	}

	private long GetQuestMessageEffectType(long a_QuestMessageTID)
	{
		long result = 0L;
		if (a_QuestMessageTID > 0L)
		{
			result = CSVDataParser.Instance.GetIntData("QuestMessage", "QUEST_MSG_EFFTYPE", a_QuestMessageTID);
		}
		return result;
	}

	/// <summary>
	/// Each handler gets the conversation's first row as keyValue and adds the current index to
	/// reach the row shown. Here QUEST_MSG_ALPHA is read on a 0 to 255 scale.
	/// </summary>
	private string Onxxx_c7_1_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, System.Collections.Generic.List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		if (keyValue > 0L)
		{
			long questMessageTID = keyValue + this.m_QuestMessageIndex;
			long alpha = CSVDataParser.Instance.GetIntData("QuestMessage", "QUEST_MSG_ALPHA", questMessageTID);
			UISprite sprite = cgo.GetComponent<UISprite>();
			if (sprite != null)
			{
				// For example 128 becomes 128/255, about 0.5.
				sprite.alpha = (float)alpha / 255f;
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Left speaker only (direction 0). Existing tweens on the object are cancelled so repeated
	/// refreshes do not stack.
	/// </summary>
	private string Onxxx_c7_1_1_LeftUI(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, System.Collections.Generic.List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		if (keyValue > 0L)
		{
			long questMessageTID = keyValue + this.m_QuestMessageIndex;
			if (this.GetQuestMessageDirection(questMessageTID) == 0L && cgo != null)
			{
				LeanTween.cancel(cgo);
				if (this.GetQuestMessageCommanderAnimation(questMessageTID) == 0L)
				{
					cgo.transform.localPosition = new Vector3(0f, 0f, 0f);
				}
				else
				{
					// With QUEST_CMD_ANIMATION set, the panel starts 100 units left and slides to
					// 0 over 0.2 s scaled by game speed; the right side mirrors this from +100.
					cgo.transform.localPosition = new Vector3(-100f, 0f, 0f);
					LeanTween.moveLocalX(cgo, 0f, 0.2f * TSingleton<CSUtilManager>.Instance.GetRealGameSpeed());
				}
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Portrait image for the left speaker; other directions get an empty name.
	/// </summary>
	private string Onxxx_c7_1_1_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, System.Collections.Generic.List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string result = string.Empty;
		if (keyValue > 0L)
		{
			long questMessageTID = keyValue + this.m_QuestMessageIndex;
			if (this.GetQuestMessageDirection(questMessageTID) == 0L)
			{
				result = CSVDataParser.Instance.GetStringData("QuestMessage", "QUEST_MSG_CHAMPIMG", questMessageTID);
			}
		}
		return result;
	}

	/// <summary>
	/// Name plate background is visible only for the left speaker when a portrait image is set;
	/// otherwise alpha is 0.
	/// </summary>
	private string Onxxx_c7_1_1_3_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, System.Collections.Generic.List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string result = string.Empty;
		float alpha = 0f;
		if (keyValue > 0L)
		{
			long questMessageTID = keyValue + this.m_QuestMessageIndex;
			if (this.GetQuestMessageDirection(questMessageTID) == 0L)
			{
				string champImage = CSVDataParser.Instance.GetStringData("QuestMessage", "QUEST_MSG_CHAMPIMG", questMessageTID);
				if (!CSVDataParser.Instance.IsEmptyData(champImage))
				{
					alpha = 1f;
				}
			}
		}
		TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, alpha);
		return result;
	}

	/// <summary>
	/// Speaker name for the left side; an empty-data value becomes an empty string.
	/// </summary>
	private string Onxxx_c7_1_1_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, System.Collections.Generic.List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string champName = string.Empty;
		if (keyValue > 0L)
		{
			long questMessageTID = keyValue + this.m_QuestMessageIndex;
			if (this.GetQuestMessageDirection(questMessageTID) == 0L)
			{
				champName = CSVDataParser.Instance.GetKoreanName("QuestMessage", "QUEST_MSG_CHAMPNAME", questMessageTID);
				if (CSVDataParser.Instance.IsEmptyData(champName))
				{
					champName = string.Empty;
				}
			}
		}
		return champName;
	}

	/// <summary>
	/// Left frame image: DEF_NAME_UI_1541 when a portrait exists, otherwise empty.
	/// </summary>
	private string Onxxx_c7_1_1_4_LeftUIBG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, System.Collections.Generic.List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string result = string.Empty;
		if (keyValue > 0L)
		{
			long questMessageTID = keyValue + this.m_QuestMessageIndex;
			if (this.GetQuestMessageDirection(questMessageTID) == 0L)
			{
				string champImage = CSVDataParser.Instance.GetStringData("QuestMessage", "QUEST_MSG_CHAMPIMG", questMessageTID);
				if (CSVDataParser.Instance.IsEmptyData(champImage))
				{
					result = string.Empty;
				}
				else
				{
					result = CSReadOnly.DEF_NAME_UI_1541;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Right speaker counterpart of the left panel handler, used when direction is 1.
	/// </summary>
	private string Onxxx_c7_1_2_RightUI(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, System.Collections.Generic.List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		if (keyValue > 0L)
		{
			long questMessageTID = keyValue + this.m_QuestMessageIndex;
			if (this.GetQuestMessageDirection(questMessageTID) == 1L && cgo != null)
			{
				LeanTween.cancel(cgo);
				if (this.GetQuestMessageCommanderAnimation(questMessageTID) == 0L)
				{
					cgo.transform.localPosition = new Vector3(0f, 0f, 0f);
				}
				else
				{
					cgo.transform.localPosition = new Vector3(100f, 0f, 0f);
					LeanTween.moveLocalX(cgo, 0f, 0.2f * TSingleton<CSUtilManager>.Instance.GetRealGameSpeed());
				}
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Portrait image for the right speaker only.
	/// </summary>
	private string Onxxx_c7_1_2_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, System.Collections.Generic.List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string result = string.Empty;
		if (keyValue > 0L)
		{
			long questMessageTID = keyValue + this.m_QuestMessageIndex;
			if (this.GetQuestMessageDirection(questMessageTID) == 1L)
			{
				result = CSVDataParser.Instance.GetStringData("QuestMessage", "QUEST_MSG_CHAMPIMG", questMessageTID);
			}
		}
		return result;
	}

	private string Onxxx_c7_1_2_3_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, System.Collections.Generic.List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string result = string.Empty;
		float alpha = 0f;
		if (keyValue > 0L)
		{
			long questMessageTID = keyValue + this.m_QuestMessageIndex;
			if (this.GetQuestMessageDirection(questMessageTID) == 1L)
			{
				string champImage = CSVDataParser.Instance.GetStringData("QuestMessage", "QUEST_MSG_CHAMPIMG", questMessageTID);
				if (!CSVDataParser.Instance.IsEmptyData(champImage))
				{
					alpha = 1f;
				}
			}
		}
		TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, alpha);
		return result;
	}

	private string Onxxx_c7_1_2_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, System.Collections.Generic.List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string champName = string.Empty;
		if (keyValue > 0L)
		{
			long questMessageTID = keyValue + this.m_QuestMessageIndex;
			if (this.GetQuestMessageDirection(questMessageTID) == 1L)
			{
				champName = CSVDataParser.Instance.GetKoreanName("QuestMessage", "QUEST_MSG_CHAMPNAME", questMessageTID);
				if (CSVDataParser.Instance.IsEmptyData(champName))
				{
					champName = string.Empty;
				}
			}
		}
		return champName;
	}

	/// <summary>
	/// Right frame image: DEF_NAME_UI_1541 when a portrait exists, otherwise empty.
	/// </summary>
	private string Onxxx_c7_1_2_4_RightUIBG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, System.Collections.Generic.List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string result = string.Empty;
		if (keyValue > 0L)
		{
			long questMessageTID = keyValue + this.m_QuestMessageIndex;
			if (this.GetQuestMessageDirection(questMessageTID) == 1L)
			{
				string champImage = CSVDataParser.Instance.GetStringData("QuestMessage", "QUEST_MSG_CHAMPIMG", questMessageTID);
				if (CSVDataParser.Instance.IsEmptyData(champImage))
				{
					result = string.Empty;
				}
				else
				{
					result = CSReadOnly.DEF_NAME_UI_1541;
				}
			}
		}
		return result;
	}

	private string Onxxx_c7_1_3_CenterUI(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, System.Collections.Generic.List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		return string.Empty;
	}

	/// <summary>
	/// The plain text box is shown only when QUEST_TEXTBOX_BG is 0 and the row is set to display.
	/// </summary>
	private string Onxxx_c7_1_3_1_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, System.Collections.Generic.List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string result = string.Empty;
		LeanTween.cancel(cgo);
		float alpha = 0f;
		if (keyValue > 0L)
		{
			long questMessageTID = keyValue + this.m_QuestMessageIndex;
			long textboxBG = CSVDataParser.Instance.GetCSVIntData("QuestMessage", "QUEST_TEXTBOX_BG", questMessageTID);
			if (textboxBG == 0L && this.IsActiveQuestMessageDialog(questMessageTID))
			{
				alpha = 1f;
			}
		}
		TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, alpha);
		return result;
	}

	/// <summary>
	/// Fills the plain text box: a running typewriter is finished and the label cleared first, so a
	/// row that shows no text leaves the box empty.
	/// </summary>
	private string Onxxx_c7_1_3_1_1_Text(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, System.Collections.Generic.List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		if (keyValue > 0L)
		{
			UILabel label = cgo.GetComponent<UILabel>();
			if (label != null)
			{
				if (this.m_TypeWriterCT != null)
				{
					this.m_TypeWriterCT.Finish();
				}
				label.text = string.Empty;
				long questMessageTID = keyValue + this.m_QuestMessageIndex;
				long textboxBG = CSVDataParser.Instance.GetCSVIntData("QuestMessage", "QUEST_TEXTBOX_BG", questMessageTID);
				if (textboxBG == 0L && this.IsActiveQuestMessageDialog(questMessageTID))
				{
					long descStringID = CSVDataParser.Instance.GetIntData("QuestMessage", "QUEST_MSG_DESC", questMessageTID);
					ScriptNameType scriptNameType;
					string message = LanvoTra.StringManager.Instance.MakeString(CSVDataParser.Instance.GetCSVData("String", "STR_STRING_KR", descStringID), null, 0L, 0L, out scriptNameType);
					TypewriterEffect typewriter = cgo.GetComponent<TypewriterEffect>();
					if (typewriter != null)
					{
						// The first typewriter found is kept for later finishes; later refreshes
						// reuse it.
						if (this.m_TypeWriterCT == null)
						{
							this.m_TypeWriterCT = typewriter;
						}
						// Either QUEST_MSG_ANIMATION value sets the full text and restarts the
						// typewriter from the beginning.
						if (this.GetQuestMessageAnimation(questMessageTID) == 1L)
						{
							label.text = message;
							this.m_TypeWriterCT.ResetToBeginning();
						}
						else
						{
							label.text = message;
							this.m_TypeWriterCT.ResetToBeginning();
						}
					}
				}
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Alternate text box image "UI_1939" for rows with QUEST_TEXTBOX_BG 1.
	/// </summary>
	private string Onxxx_c7_1_3_1_1_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, System.Collections.Generic.List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string result = string.Empty;
		if (keyValue > 0L)
		{
			long questMessageTID = keyValue + this.m_QuestMessageIndex;
			long textboxBG = CSVDataParser.Instance.GetCSVIntData("QuestMessage", "QUEST_TEXTBOX_BG", questMessageTID);
			if (textboxBG == 1L)
			{
				result = "UI_1939";
			}
		}
		return result;
	}

	/// <summary>
	/// Text for the alternate box, built from the String table entry named by QUEST_MSG_DESC, only
	/// when QUEST_TEXTBOX_BG is 1.
	/// </summary>
	private string Onxxx_c7_1_3_1_1_0_Text(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, System.Collections.Generic.List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (keyValue > 0L)
		{
			long questMessageTID = keyValue + this.m_QuestMessageIndex;
			long textboxBG = CSVDataParser.Instance.GetCSVIntData("QuestMessage", "QUEST_TEXTBOX_BG", questMessageTID);
			if (textboxBG == 1L)
			{
				long descStringID = CSVDataParser.Instance.GetIntData("QuestMessage", "QUEST_MSG_DESC", questMessageTID);
				ScriptNameType scriptNameType;
				string message = LanvoTra.StringManager.Instance.MakeString(CSVDataParser.Instance.GetCSVData("String", "STR_STRING_KR", descStringID), null, 0L, 0L, out scriptNameType);
				result = message;
			}
		}
		return result;
	}

	/// <summary>
	/// Skip button shows at alpha 1 when the row's QUEST_MSG_SKIP is 1, otherwise alpha 0; both
	/// calls pass true.
	/// </summary>
	private string Onxxx_c7_1_3_2_SkipBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, System.Collections.Generic.List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		if (keyValue > 0L)
		{
			long questMessageTID = keyValue + this.m_QuestMessageIndex;
			if (this.IsActiveQuestMessageSkipBtn(questMessageTID))
			{
				TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, 1f, true);
			}
			else
			{
				TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, 0f, true);
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// The skip button label is always the same local string.
	/// </summary>
	private string Onxxx_c7_1_3_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, System.Collections.Generic.List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSC7_1__3");
	}
}

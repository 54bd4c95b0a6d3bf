/*
 * Shows scenario dialog messages when game events fire and quest states match. Init_Scenario
 * indexes the Scenario table by start trigger, end trigger and client start type.
 * OnQuestEventEntered looks up the quests for an event, filters them, and enqueues a matching
 * message. CheckQuestDialogSystemQueue shows one queued message at a time, either a delayed dialog
 * window or the reward window. OnEndedDialogBox then clears the showing flag and pulls the next
 * message. A list of queued IDs stops the same message from being queued twice until its dialog
 * ends.
 */
using System.Collections;
using System.Collections.Generic;
using LanvoTra;
using UnityEngine;

public class QuestDialogManager : TSingleton<QuestDialogManager>
{
	/// <summary>
	/// Messages with this ID open the reward window, using m_par1 as the reward list index, and are
	/// exempt from duplicate tracking.
	/// </summary>
	public static readonly long Const_RewardWindow_MSGID = 14L;

	private bool m_isShowingDialog;

	/// <summary>
	/// Maps an event ID to the quest IDs whose start message fires on it, filled in Scenario table
	/// order.
	/// </summary>
	private Dictionary<long, List<long>> m_TriggerList = new Dictionary<long, List<long>>();

	private Dictionary<long, List<long>> m_FinishTriggerList = new Dictionary<long, List<long>>();

	private Dictionary<long, List<long>> m_ClientQuestStartConList = new Dictionary<long, List<long>>();

	/// <summary>
	/// Sentinel par1 value that means every quest on the trigger instead of one specific quest ID.
	/// </summary>
	private readonly long _CheckAllQuest = 1234123123123123L;

	private Dictionary<long, RewardListInfo> m_dicRewardListInfo = new Dictionary<long, RewardListInfo>();

	private Queue<DialogInfo> m_DialogMessageQueue = new Queue<DialogInfo>();

	/// <summary>
	/// IDs of messages that are queued or showing; an ID is removed only when OnEndedDialogBox
	/// reports it ended.
	/// </summary>
	private List<long> m_curQueuingMsg = new List<long>();

	/// <summary>
	/// When false, queued messages are held and not shown; enqueuing still works.
	/// </summary>
	private bool m_DialogOnState = true;

	/// <summary>
	/// Holds one reward window's title type, its parameter, and its rewards keyed by ID.
	/// </summary>
	public class RewardListInfo
	{
		private RewardGetRoot m_TitleType;

		private long m_fromPar1;

		private Dictionary<long, RewardInfo> m_dicRewardInfo = new Dictionary<long, RewardInfo>();

		public Dictionary<long, RewardInfo> GetRewardInfo()
		{
			return m_dicRewardInfo;
		}

		public RewardGetRoot GetTitleType()
		{
			return m_TitleType;
		}

		public long GetTitlePar1()
		{
			return m_fromPar1;
		}

		public void SetTitleInfo(RewardGetRoot a_Type, long a_fromPar1)
		{
			m_TitleType = a_Type;
			m_fromPar1 = a_fromPar1;
		}

		public void ClearRewardInfo()
		{
			if (m_dicRewardInfo != null)
			{
				m_dicRewardInfo.Clear();
			}
		}

		/// <summary>
		/// A duplicate key keeps the first reward; the second is dropped and only logged in debug
		/// builds.
		/// </summary>
		public void AddRewardInfo(long a_Key, RewardInfo a_RewardInfo)
		{
			if (m_dicRewardInfo.ContainsKey(a_Key))
			{
				if (CSUtils.IsDebug())
				{
					UnityEngine.Debug.LogError("The same key already exists : [ " + a_Key + " ]");
				}
			}
			else
			{
				m_dicRewardInfo.Add(a_Key, a_RewardInfo);
			}
		}
	}

	public class DialogInfo
	{
		public long m_questMsgID;

		public double m_DelayTime;

		public long m_eventID;

		public long m_questID;

		public long m_par1;
	}

	protected override void Awake()
	{
		// Keeps this manager and its queue alive across scene loads.
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
	}

	/// <summary>
	/// Clears all trigger maps and the queue, then rebuilds the maps; reward lists and
	/// m_DialogOnState are left unchanged.
	/// </summary>
	public void OnReset()
	{
		m_TriggerList.Clear();
		m_FinishTriggerList.Clear();
		m_ClientQuestStartConList.Clear();
		m_curQueuingMsg.Clear();
		m_DialogMessageQueue.Clear();
		m_isShowingDialog = false;
		Init_Scenario();
		if (CSUtils.IsDebug())
		{
			UnityEngine.Debug.LogError("Reset : QuestDialogManager");
		}
	}

	/// <summary>
	/// Lists are appended without checking for duplicates, so calling this twice without clearing
	/// would register each quest twice; OnReset clears the maps first.
	/// </summary>
	public void Init_Scenario()
	{
		LanvoTra.CSVStream scenarioTable = CSVDataParser.Instance.GetCSVTable("Scenario");
		if (scenarioTable != null)
		{
			List<string> keyList = scenarioTable.GetKeyList();
			int i = 0;
			for (int count = keyList.Count; i < count; i++)
			{
				string key = keyList[i];
				long questID = LanvoTra.CSVStream.GetInt(key);
				long startCondition = scenarioTable.GetIntData(key, "SCENARIO_START_CONDITION");
				long startType = CSVDataParser.Instance.GetIntData("QuestStart", "QUEST_START_TYPE_1", startCondition);
				// Only quests whose start condition has start type 1408 or 1409 are registered for
				// client-side start checks.
				if (startType == 1408 || startType == 1409)
				{
					if (m_ClientQuestStartConList.ContainsKey(startType))
					{
						List<long> questIDs = m_ClientQuestStartConList[startType];
						questIDs.Add(questID);
					}
					else
					{
						List<long> questIDs = new List<long>();
						questIDs.Add(questID);
						m_ClientQuestStartConList[startType] = questIDs;
					}
				}
				long startTrigger = scenarioTable.GetIntData(key, "SCENARIO_START_MESSAGE_TRIGGER");
				long startMessage = scenarioTable.GetIntData(key, "SCENARIO_START_MESSAGE");
				// Example: a row for quest 5 with start trigger 1502 and start message 300 adds 5
				// to m_TriggerList[1502]; a trigger or message of 0 skips it.
				if (startTrigger > 0 && startMessage > 0)
				{
					if (m_TriggerList.ContainsKey(startTrigger))
					{
						List<long> questIDs = m_TriggerList[startTrigger];
						questIDs.Add(questID);
					}
					else
					{
						List<long> questIDs = new List<long>();
						questIDs.Add(questID);
						m_TriggerList[startTrigger] = questIDs;
					}
				}
				long endTrigger = scenarioTable.GetIntData(key, "SCENARIO_END_MESSAGE_TRIGGER");
				long endMessage = scenarioTable.GetIntData(key, "SCENARIO_END_MESSAGE");
				if (endTrigger <= 0 || endMessage <= 0)
				{
					continue;
				}
				if (questID == 108L && CSUtils.IsDebug())
				{
					UnityEngine.Debug.Log("108 quest");
				}
				if (m_FinishTriggerList.ContainsKey(endTrigger))
				{
					List<long> questIDs = m_FinishTriggerList[endTrigger];
					questIDs.Add(questID);
				}
				else
				{
					List<long> questIDs = new List<long>();
					questIDs.Add(questID);
					m_FinishTriggerList[endTrigger] = questIDs;
				}
			}
			keyList = null;
		}
		scenarioTable = null;
	}

	/// <summary>
	/// Returns the stored list itself, not a copy, or null when no quest uses this event.
	/// </summary>
	private List<long> GetRelativeQuestIngList(long a_eventID)
	{
		if (m_TriggerList.ContainsKey(a_eventID))
		{
			List<long> value = m_TriggerList[a_eventID];
			return value;
		}
		return null;
	}

	private List<long> GetRelativeQuestFinishedList(long a_eventID)
	{
		if (m_FinishTriggerList.ContainsKey(a_eventID))
		{
			List<long> value = m_FinishTriggerList[a_eventID];
			return value;
		}
		return null;
	}

	public void CheckQuestDialogOnReConnecting()
	{
		// Re-checks every quest on trigger 1505 except quest 106, so start or end dialogs missed
		// during a disconnect can be queued again.
		TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered(1505L, _CheckAllQuest);
	}

	public bool IsTutorialQuest(long a_questID)
	{
		if (a_questID == 1 || a_questID == 2)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Walks the candidate quests in table order and stops at the first message that is queued.
	/// Quests missing from the player's active list, or whose value under key 812 is 1 (unless they
	/// are tutorial quests or the event is 1506), are skipped. Each event ID then applies its own
	/// filter before the state check. If EnqueMsg refuses a duplicate, the loop goes on to the next
	/// quest.
	/// </summary>
	private bool CheckingQuestEvent(List<long> a_ingList, bool a_isIng, long a_eventID, long a_par1, string a_controlName)
	{
		if (GlobalConfig.Instance.IsAutoLoginTest)
		{
			return false;
		}
		if (a_ingList != null)
		{
			int i = 0;
			for (int count = a_ingList.Count; i < count; i++)
			{
				long questID = a_ingList[i];
				if (questID == 104 && CSUtils.IsDebug())
				{
					UnityEngine.Debug.LogError(" 104 리뷰 퀘스트");
				}
				LanvoTra.PlayerData.QuestIng questIng = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetQuestIng(questID);
				if (questIng == null)
				{
					continue;
				}
				long questState;
				questIng.GetData(807L, out questState);
				long data2;
				questIng.GetData(812L, out data2);
				if (a_eventID == 1506)
				{
				}
				else if (!IsTutorialQuest(questID) && data2 == 1)
				{
					continue;
				}
				if (a_eventID == 1502)
				{
					long usingTroopPosIdx = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, PlayerDataType.PDT_USING_TROOPPOSIDX);
					long messageTPosID = 0L;
					// The start or end TPOSID is chosen by a_isIng and must equal the troop
					// position the player is using.
					messageTPosID = ((!a_isIng) ? CSVDataParser.Instance.GetIntData("Scenario", "SCENARIO_END_MESSAGE_TPOSID", questID) : CSVDataParser.Instance.GetIntData("Scenario", "SCENARIO_START_MESSAGE_TPOSID", questID));
					if (messageTPosID != usingTroopPosIdx)
					{
						continue;
					}
				}
				if (a_eventID == 1511)
				{
					long eventTPosID = a_par1;
					long messageTPosID = 0L;
					if (a_isIng)
					{
						messageTPosID = CSVDataParser.Instance.GetIntData("Scenario", "SCENARIO_START_MESSAGE_TPOSID", questID);
						// A TPOSID of 0 or less matches any par1; for example, with par1 7, TPOSID
						// 7 passes and TPOSID 8 is skipped. End messages never fire on this event.
						if (messageTPosID > 0 && messageTPosID != eventTPosID)
						{
							continue;
						}
					}
					else
					{
						continue;
					}
				}
				if (a_eventID == 1508)
				{
					long eventTPosID = a_par1;
					long messageTPosID = 0L;
					if (a_isIng)
					{
						messageTPosID = CSVDataParser.Instance.GetIntData("Scenario", "SCENARIO_START_MESSAGE_TPOSID", questID);
						if (messageTPosID > 0 && messageTPosID != eventTPosID)
						{
							continue;
						}
					}
					else
					{
						continue;
					}
				}
				if (a_eventID == 1503 || a_eventID == 1504)
				{
					long usingTroopPosIdx = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, PlayerDataType.PDT_USING_TROOPPOSIDX);
					long messageTPosID = 0L;
					messageTPosID = ((!a_isIng) ? CSVDataParser.Instance.GetIntData("Scenario", "SCENARIO_END_MESSAGE_TPOSID", questID) : CSVDataParser.Instance.GetIntData("Scenario", "SCENARIO_START_MESSAGE_TPOSID", questID));
					if (messageTPosID != usingTroopPosIdx)
					{
						continue;
					}
				}
				if (a_eventID == 1512)
				{
					// An empty control name rejects every quest for this event.
					if (!string.IsNullOrEmpty(a_controlName))
					{
						string controlName = CSVDataParser.Instance.GetStringData("Scenario", "SCENARIO_START_MESSAGE_CONTROL", questID);
						if (!controlName.Equals(a_controlName))
						{
							continue;
						}
					}
					else
					{
						continue;
					}
				}
				if (a_eventID == 1513)
				{
					long buildingID = CSVDataParser.Instance.GetIntData("Scenario", "SCENARIO_START_MESSAGE_BLDID", questID);
					if (buildingID != a_par1)
					{
						continue;
					}
				}
				if (a_eventID == 1505 || a_eventID == 1506)
				{
					// With a specific quest ID as par1, only that quest passes; with the sentinel,
					// all pass except quest 106.
					if (a_par1 != _CheckAllQuest)
					{
						if (questID != a_par1)
						{
							continue;
						}
					}
					else if (questID == 106)
					{
						continue;
					}
				}
				if (a_isIng)
				{
					// Start messages need state 1, and end messages below need state 2 or 5; other
					// states queue nothing.
					if (questState == 1)
					{
						long startMessage = CSVDataParser.Instance.GetIntData("Scenario", "SCENARIO_START_MESSAGE", questID);
						double startDelay = CSVDataParser.Instance.GetDoubleData("Scenario", "SCENARIO_START_MESSAGE_DELAY", questID);
						if (EnqueMsg(startMessage, startDelay, a_eventID, questID, a_par1))
						{
							CheckQuestDialogSystemQueue();
							return true;
						}
					}
				}
				else if (questState == 2 || questState == 5)
				{
					long endMessage = CSVDataParser.Instance.GetIntData("Scenario", "SCENARIO_END_MESSAGE", questID);
					double endDelay = CSVDataParser.Instance.GetDoubleData("Scenario", "SCENARIO_END_MESSAGE_DELAY", questID);
					if (EnqueMsg(endMessage, endDelay, a_eventID, questID, a_par1))
					{
						CheckQuestDialogSystemQueue();
						return true;
					}
				}
			}
		}
		return false;
	}

	private IEnumerator _TurnOnQuestMessage(long a_questMsgID, double a_DelayTime, long a_eventID, long a_questID, long a_par1)
	{
		// The double delay is cast to float; the showing flag is already set, so the queue waits
		// during this delay.
		yield return new WaitForSeconds((float)a_DelayTime);
		TurnOnQuestMessageDirect(a_questMsgID, a_eventID, a_questID, a_par1);
	}

	private void TurnOnQuestMessageDirect(long a_questMsgID, long a_eventID, long a_questID, long a_par1)
	{
		if (CSUtils.IsDebug())
		{
			UnityEngine.Debug.Log("TurnOnQuestMessageDirect ID:" + a_questMsgID + " questID: " + a_questID);
		}
		long msgType = CSVDataParser.Instance.GetIntData("QuestMessage", "QUEST_MSG_TYPE", a_questMsgID);
		// Type 0 opens no window, so the showing flag is cleared here and the queue moves on at
		// once.
		if (msgType == 0)
		{
			SetIsShowingDialog(false);
			CheckQuestDialogSystemQueue();
			return;
		}
		// For any other type, the flag stays set until the window reports back through
		// OnEndedDialogBox.
		UIManager2 uIManager = TSingleton<UIPrefabManager>.Instance.UIValOpen("c7_1", 0L, a_questMsgID);
		if (uIManager != null)
		{
			DialogBasicInfo dialogBasicInfo = new DialogBasicInfo();
			dialogBasicInfo.QuestID = a_questID;
			dialogBasicInfo.sourceEventID = a_eventID;
			dialogBasicInfo.Par1 = a_par1;
			uIManager.InitParameter(dialogBasicInfo);
		}
	}

	public bool OnQuestEventEntered(long a_eventID, long a_par1, string a_controlName = "")
	{
		bool a_isIng = true;
		List<long> relativeQuestIngList = GetRelativeQuestIngList(a_eventID);
		bool startQueued = CheckingQuestEvent(relativeQuestIngList, a_isIng, a_eventID, a_par1, a_controlName);
		List<long> relativeQuestFinishedList = GetRelativeQuestFinishedList(a_eventID);
		// The end list is checked only when no start message was queued, because ||
		// short-circuits, so each call queues at most one message.
		return startQueued || CheckingQuestEvent(relativeQuestFinishedList, !a_isIng, a_eventID, a_par1, a_controlName);
	}

	public void AddRewardListInfo(RewardListInfo a_rewardListInfo, long index)
	{
		// An existing entry at this index is replaced.
		m_dicRewardListInfo[index] = a_rewardListInfo;
	}

	public RewardListInfo GetRewardListInfo(long a_index)
	{
		if (m_dicRewardListInfo.ContainsKey(a_index))
		{
			return m_dicRewardListInfo[a_index];
		}
		return null;
	}

	private void Open_g14_2(long a_index)
	{
		RewardListInfo rewardListInfo = GetRewardListInfo(a_index);
		// Nothing opens when the index has no info or the window is already open.
		if (rewardListInfo != null && !TSingleton<UIPrefabManager>.Instance.IsUIManger("g14_2"))
		{
			CSG14_2 rewardWindow = (CSG14_2)TSingleton<UIPrefabManager>.Instance.UIOpen("g14_2", false);
			if (rewardWindow != null)
			{
				rewardWindow.OnOpenUI(rewardListInfo);
			}
		}
	}

	public long GetSize()
	{
		return m_DialogMessageQueue.Count;
	}

	public DialogInfo DeQueue()
	{
		if (!IsEmpty())
		{
			return m_DialogMessageQueue.Dequeue();
		}
		return null;
	}

	public DialogInfo Peek()
	{
		if (!IsEmpty())
		{
			return m_DialogMessageQueue.Peek();
		}
		return null;
	}

	public bool IsEmpty()
	{
		if (m_DialogMessageQueue.Count == 0)
		{
			return true;
		}
		return false;
	}

	private void SetIsShowingDialog(bool a_flag)
	{
		if (CSUtils.IsDebug())
		{
			UnityEngine.Debug.Log("SetIsShowingDialog " + a_flag);
		}
		m_isShowingDialog = a_flag;
	}

	public bool IsShowingDialog()
	{
		return m_isShowingDialog;
	}

	public bool EnqueMsg(long a_questMsgID, double a_DelayTime, long a_eventID, long a_questID, long a_par1)
	{
		// A message ID still in m_curQueuingMsg is refused, so the caller can try another quest.
		if (!IsHavingAlreadyOnQueueMsg(a_questMsgID))
		{
			DialogInfo dialogInfo = new DialogInfo
			{
				m_questMsgID = a_questMsgID,
				m_DelayTime = a_DelayTime,
				m_eventID = a_eventID,
				m_questID = a_questID,
				m_par1 = a_par1
			};
			m_DialogMessageQueue.Enqueue(dialogInfo);
			AddQueueMSGID(a_questMsgID);
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("EnQue " + a_questMsgID);
			}
			return true;
		}
		if (CSUtils.IsDebug())
		{
			UnityEngine.Debug.LogError("Critical  already Having MSGID " + a_questMsgID);
		}
		return false;
	}

	private bool IsHavingAlreadyOnQueueMsg(long a_questMsgID)
	{
		if (a_questMsgID == Const_RewardWindow_MSGID)
		{
			return false;
		}
		if (m_curQueuingMsg.Contains(a_questMsgID))
		{
			return true;
		}
		return false;
	}

	private void AddQueueMSGID(long a_questMsgID)
	{
		if (a_questMsgID != Const_RewardWindow_MSGID)
		{
			m_curQueuingMsg.Add(a_questMsgID);
		}
	}

	private void DeleteQueueMSGID(long a_questMsgID)
	{
		if (m_curQueuingMsg.Contains(a_questMsgID))
		{
			m_curQueuingMsg.Remove(a_questMsgID);
		}
	}

	public void ClearDialogBoxAndMessageQueue()
	{
	}

	public bool OnEndedDialogBox(long a_lastMSGID)
	{
		if (CSUtils.IsDebug())
		{
			UnityEngine.Debug.LogError("OnEndedDialogBox called " + a_lastMSGID);
		}
		if (m_isShowingDialog)
		{
			SetIsShowingDialog(false);
		}
		// The ID is released even if no dialog was flagged as showing, then the next message is
		// shown if there is one.
		DeleteQueueMSGID(a_lastMSGID);
		return CheckQuestDialogSystemQueue();
	}

	public void TurnOffDialogState()
	{
		m_DialogOnState = false;
	}

	public void TurnOnDialogState()
	{
		m_DialogOnState = true;
		CheckQuestDialogSystemQueue();
	}

	/// <summary>
	/// Returns true whenever the queue is not empty, even when nothing is shown because a dialog is
	/// active or dialogs are turned off. The showing flag is set before the delayed coroutine
	/// starts, so later calls wait for it.
	/// </summary>
	public bool CheckQuestDialogSystemQueue()
	{
		if (!IsEmpty())
		{
			if (!m_isShowingDialog && m_DialogOnState)
			{
				DialogInfo dialogInfo = DeQueue();
				if (CSUtils.IsDebug())
				{
					UnityEngine.Debug.Log("메세지가 있어 처리 시작:  " + dialogInfo.m_questMsgID);
				}
				if (dialogInfo != null)
				{
					long freeWarMsgID = 4001L;
					// Message 4001 also sends a join request first when the player's free war join
					// check is true.
					if (dialogInfo.m_questMsgID == freeWarMsgID && CSPlayer.Instance.IsFreeWarJoin())
					{
						TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQUEST_JOIN_FREEWAR_PAR1(0L);
					}
					if (dialogInfo.m_questMsgID == Const_RewardWindow_MSGID)
					{
						SetIsShowingDialog(true);
						Open_g14_2(dialogInfo.m_par1);
						// Input is turned on so the reward window can be used.
						UICamera.SetUIInputOnOff(true);
					}
					else
					{
						SetIsShowingDialog(true);
						StartCoroutine(_TurnOnQuestMessage(dialogInfo.m_questMsgID, dialogInfo.m_DelayTime, dialogInfo.m_eventID, dialogInfo.m_questID, dialogInfo.m_par1));
					}
				}
			}
			else if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("다른 메세지 보여 주는 중.  ");
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Considers only quests that are not yet in the player's active list. For type 1408 it
	/// compares the control name, and for type 1409 the building ID, taken from the quest's
	/// QuestStart row. It requests the first match and returns true.
	/// </summary>
	public bool CheckClientQuestStart(long a_StartCondition_EventID, long a_par1, string a_strPar1)
	{
		if (m_ClientQuestStartConList.ContainsKey(a_StartCondition_EventID))
		{
			List<long> questIDs = m_ClientQuestStartConList[a_StartCondition_EventID];
			int i = 0;
			for (int count = questIDs.Count; i < count; i++)
			{
				long questID = questIDs[i];
				LanvoTra.PlayerData.QuestIng questIng = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetQuestIng(questID);
				if (questIng != null)
				{
					continue;
				}
				long startCondition = CSVDataParser.Instance.GetIntData("Scenario", "SCENARIO_START_CONDITION", questID);
				if (a_StartCondition_EventID == 1408)
				{
					string controlName = CSVDataParser.Instance.GetStringData("QuestStart", "QUEST_START_CONTROL_NAME", startCondition);
					if (a_strPar1 == controlName)
					{
						RequestQuestStart(questID);
						return true;
					}
				}
				else if (a_StartCondition_EventID == 1409)
				{
					long buildingID = CSVDataParser.Instance.GetIntData("QuestStart", "QUEST_START_BLD_ID", startCondition);
					if (a_par1 == buildingID)
					{
						RequestQuestStart(questID);
						return true;
					}
				}
			}
		}
		return false;
	}

	private void RequestQuestStart(long a_questID)
	{
		// The quest ID is written as a variable-length value into a 64-byte buffer, and only the
		// bytes written are sent.
		byte[] packetData = new byte[VarParser.PACKETSIZE_64];
		DralaTec.COutputBuffer cOutputBuffer = new DralaTec.COutputBuffer(packetData);
		cOutputBuffer.WriteVariant64(a_questID);
		CSGameConnector.Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_RG_REQUEST_QUEST_START, cOutputBuffer.Length(), packetData);
	}

	public void CancelAllDialog()
	{
		// Does nothing unless a dialog is flagged as showing; then an open c7_1 window is told to
		// cancel its quest.
		if (IsShowingDialog())
		{
			ClearDialogBoxAndMessageQueue();
			UIManager2 uIManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("c7_1");
			if (uIManager != null)
			{
				((CSC7_1)uIManager).OnCancelQuest();
			}
		}
	}
}

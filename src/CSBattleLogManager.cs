/*
 * Turns area-effect buff and tactic events from battle into color-tagged text lines and queues
 * them. It shows the queued lines one at a time as pooled floating log objects, and also sends a
 * combined line to the battle chat output. Init must run first: it opens the log UI, loads the log
 * prefab and fills the pool, and until then PlayQueue does nothing and AddBuffLog drops its event.
 * AddBuffLog decodes a network buffer and hands it to AddLog, which splits a buff's nonzero fields
 * into lines of at most mFieldCountLimit fields, while AddTacticsLog queues a single line.
 * PlayQueue starts one OnUpdateQueue coroutine guarded by mIsUpdate, which shows one item per
 * mQueueInterval and ends once the queue and active pool are empty. Reset undoes Init so it can
 * run again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;
using DralaTec;

public class CSBattleLogManager : TSingleton<CSBattleLogManager>
{
    /// <summary>
    /// Set by Init and cleared by Reset; gates PlayQueue and whether AddBuffLog records anything.
    /// </summary>
    private bool isInit;
    private GameObject mLogPrefab;
    /// <summary>
    /// True while OnUpdateQueue runs; PlayQueue checks it so only one coroutine runs at a time, and
    /// OnUpdateQueue clears it to leave its loop.
    /// </summary>
    private bool mIsUpdate;
    private CSObjectPool mLogPool = new CSObjectPool();
    private Queue<LogStrItem> mLogStrQueue = new Queue<LogStrItem>();
    private int mTextLengthLimit = 35;
    /// <summary>
    /// Maximum fields per queued line in AddLog; with 4 and six nonzero fields, two lines are
    /// queued, holding 4 and 2 fields.
    /// </summary>
    private int mFieldCountLimit = 4;
    /// <summary>
    /// Seconds between two shown lines in OnUpdateQueue.
    /// </summary>
    private float mQueueInterval = 0.5f;

    public CSBattleLogManager()
    {
    }

    #region 유니티 이벤트(Unity Events)
    protected override void Awake()
    {
        // The count includes this instance, so more than one means a duplicate; the duplicate
        // destroys itself and the survivor persists across scene loads.
        if (FindObjectsOfType(typeof(CSBattleLogManager)).Length > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    private string GetFieldName(BTLBuff.AE_Field field)
    {
        // Looks up the field's display name in the AEProperty table, keyed by the enum's numeric
        // value.
        return CSVDataParser.Instance.GetKoreanName("AEProperty", "AP_KORNAME", (long)field);
    }

    public void Init()
    {
        // Only the first call does work. If the g5_10 UI is already registered, the prefab and
        // pool setup is skipped, yet isInit is still set.
        if (isInit == false)
        {
            if (!TSingleton<UIPrefabManager>.Instance.IsUIManger("g5_10"))
            {
                TSingleton<UIPrefabManager>.Instance.UIOpen("g5_10", true, false);

                mLogPrefab = TSingleton<CS2DAssetManager>.Instance.OpenGO("g5_11");

                // The prefab is kept inactive, and the pool is set up with 20 entries from it
                // under the g5_10_0_Pool object.
                mLogPrefab.SetActive(false);

                //parent 위치셋팅
                Transform poolParent = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("g5_10", "g5_10_0_Pool").transform;
                //풀매니저 초기 셋팅
                mLogPool.Init(20, mLogPrefab, poolParent);
            }

            isInit = true;
        }
    }

    public void Reset()
    {
        // Clears the pool and queue, destroys the prefab and the battle chat text, and stops the
        // coroutine, leaving the manager ready for a fresh Init.
        if (isInit == true)
        {
            mLogPool.Reset();
            mLogStrQueue.Clear();

            TSingleton<CS2DAssetManager>.Instance.DestroyGO(mLogPrefab);
            mLogPrefab = null;

            CSChatManager.Instance.ClearText(CSEnum.CHAT.OUTPUT_TYPE.BATTLE);

            mIsUpdate = false;
            // Stopping by name matches the string form used in PlayQueue; Unity only stops
            // coroutines by name when they were started by name.
            StopCoroutine("OnUpdateQueue");

            isInit = false;
        }
    }
    #endregion

    #region 외부함수(Public Functions)

    #region 로그 생성함수(Log Code - Make Log)

    public string MakeBuffLog(BuffLogData data)
    {
        // Builds the single chat line for a buff: the target name, ": ", then every nonzero field
        // joined by ", ", e.g. two nonzero fields give "Target: A +10, B -5" with color tags.
        bool isLeft = CSBattleObjectMgr.Instance.IsLeftCommander(data.cmdID);

        StringBuilder strBuffLog = new StringBuilder();

        string targetName = string.Empty;

        targetName = MakeTargetName(data, isLeft);

        strBuffLog.Append(targetName);
        strBuffLog.Append(": ");
        int cnt = 0;

        //area effect field list에서부터 뒤집힘..
        for (BTLBuff.AE_Field field = BTLBuff.AE_Field.CAE_PATK; field < BTLBuff.AE_Field.CAE_END; ++field)
        {
            // Reads the column named after each enum value, from CAE_PATK up to but not including
            // CAE_END, in the AE_Commander row for this buff; a zero value means the buff does not
            // touch that field.
            long val = CSVDataParser.Instance.GetCSVIntData("AE_Commander", field.ToString(), data.buffID);

            if (val != 0)
            {
                if (cnt > 0)
                {
                    strBuffLog.Append(", ");
                }

                strBuffLog.Append(MakeStringBuffFieldValue(data.buffID, field));

                cnt++;
            }
        }

        return strBuffLog.ToString();
    }

    public string MakeStringBuffInfo(long buffID)
    {
        // Same field walk as MakeBuffLog but without color tags or target: raw value, with "+"
        // added only for positives, e.g. 10 gives "Name +10".
        StringBuilder strBuffLog = new StringBuilder();

        int cnt = 0;

        //area effect field list에서부터 뒤집힘..
        for (BTLBuff.AE_Field field = BTLBuff.AE_Field.CAE_PATK; field < BTLBuff.AE_Field.CAE_END; ++field)
        {
            long val = CSVDataParser.Instance.GetCSVIntData("AE_Commander", field.ToString(), buffID);

            if (val != 0)
            {
                if (cnt > 0)
                {
                    strBuffLog.Append(", ");
                }

                string strName = GetFieldName(field);

                strBuffLog.Append(strName);
                strBuffLog.Append(" ");

                if (val > 0)
                {
                    strBuffLog.Append("+");
                }

                strBuffLog.Append(val);
                cnt++;
            }
        }

        return strBuffLog.ToString();
    }

    public string MakeStringEtcValue(long type, long value)
    {
        // Only types 1 and 2 have a label; any other type returns null, which AddLog treats as
        // nothing to log. A positive value gets the buff color and "+", while zero or negative
        // gets the debuff color.
        StringBuilder strBuffLog = new StringBuilder();

        //UI표시 : TYPE1 TYPE1Value
        if (type == 1)
        {
            string strName = CSUtils.GetLocalString("CSBattleLogManager__1");
            strBuffLog.Append(strName);
            strBuffLog.Append(" ");
        }
        else if (type == 2)
        {
            string strName = CSUtils.GetLocalString("CSBattleLogManager__2");
            strBuffLog.Append(strName);
            strBuffLog.Append(" ");
        }
        else
        {
            return null;
        }

        if (value > 0)
        {
            strBuffLog.Append(CSReadOnly.LBL_COLOR_HEX_BUFF); //색상 적용
            strBuffLog.Append("+");
        }
        else
        {
            strBuffLog.Append(CSReadOnly.LBL_COLOR_HEX_DEBUFF); //색상 적용
        }
        strBuffLog.Append(value);

        strBuffLog.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);

        return strBuffLog.ToString();
    }

    public string MakeStringBuffFieldValue(long buffID, BTLBuff.AE_Field field)
    {
        // Returns an empty string when the field's value is zero. Otherwise it returns the field
        // name and the value text formatted by CSBuffBasicManager, colored by sign, with "+" only
        // for positives.
        StringBuilder strBuffLog = new StringBuilder();

        long val = CSVDataParser.Instance.GetCSVIntData("AE_Commander", field.ToString(), buffID);

        if (val != 0)
        {
            string strVal = CSBuffBasicManager.Instance.GetStringOfSupprotBuffValue(field, val);

            string strName = GetFieldName(field);

            strBuffLog.Append(strName);
            strBuffLog.Append(" ");

            if (val > 0)
            {
                strBuffLog.Append(CSReadOnly.LBL_COLOR_HEX_BUFF); //색상 적용
                strBuffLog.Append("+");
            }
            else
            {
                strBuffLog.Append(CSReadOnly.LBL_COLOR_HEX_DEBUFF); //색상 적용
            }

            strBuffLog.Append(strVal);
            strBuffLog.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
        }

        return strBuffLog.ToString();
    }

    public string MakeCommanderName(string cmdName, bool isLeft)
    {
        // Wraps the name in the left (my team) or right (enemy team) color and closes it with the
        // quit tag.
        StringBuilder strName = new StringBuilder();

        if (isLeft)
        {
            strName.Append(CSReadOnly.LBL_COLOR_HEX_CMD_MYTEAM); //색상 적용
        }
        else
        {
            strName.Append(CSReadOnly.LBL_COLOR_HEX_CMD_ENEMYTEAM); //색상 적용
        }

        strName.Append(cmdName);

        strName.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);

        return strName.ToString();
    }

    public string MakeTargetName(BuffLogData data, bool isLeft)
    {
        // The outer tag uses the commander's side color. Ally and enemy targets get group labels
        // that swap with the side, so a left ally and a right enemy both show label 3. Any other
        // target shows the commander's own colored name, nested inside the outer color.
        StringBuilder strName = new StringBuilder();

        if (isLeft)
        {
            strName.Append(CSReadOnly.LBL_COLOR_HEX_CMD_MYTEAM); //색상 적용
        }
        else
        {
            strName.Append(CSReadOnly.LBL_COLOR_HEX_CMD_ENEMYTEAM); //색상 적용
        }

        if (data.target == (int)BTLDefs.AE_TARGET.ATE_ALLY)
        {
            if (isLeft)
                strName.Append(CSUtils.GetLocalString("CSBattleLogManager__3"));
            else
                strName.Append(CSUtils.GetLocalString("CSBattleLogManager__4"));
        }
        else if (data.target == (int)BTLDefs.AE_TARGET.ATE_ENEMY)
        {
            if (isLeft)
                strName.Append(CSUtils.GetLocalString("CSBattleLogManager__4"));
            else
                strName.Append(CSUtils.GetLocalString("CSBattleLogManager__3"));
        }
        else
        {
            string cmdName = CSCMDBasicInfo.Instance.GetCMDName(data.cmdID);
            strName.Append(MakeCommanderName(cmdName, isLeft));
        }

        strName.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);

        return strName.ToString();
    }
    #endregion

    #region 로그 조종함수(Log Code - Add, Queue)
    //BattleMgr에서 전체 에어리어 버프 리시브시 호출되는 함수.
    //해당 버프를 받은 전투중 커맨더 유닛이 2개 이상일수 있으므로, 해당 값을 스트링으로 변환후 큐에 넣게 된다.
    public void AddBuffLog(Int32 length, byte[] buffer)
    {
        // Seven varints are read in this fixed order, so it must match the sender's layout. Only
        // the first five are copied into the log data.
        CInputBuffer buff = new CInputBuffer(buffer, 0);

        Int64 cmdID = buff.ReadVarint64();
        Int64 targetType = buff.ReadVarint64();
        Int64 buffID = buff.ReadVarint64();
        Int64 type1 = buff.ReadVarint64();
        Int64 type1Value = buff.ReadVarint64();
        Int64 type2 = buff.ReadVarint64();
        Int64 type2Value = buff.ReadVarint64();

        BuffLogData str = new BuffLogData();
        str.cmdID = cmdID;
        str.target = targetType;
        str.buffID = buffID;
        str.type1 = type1;
        str.type1Value = type1Value;

        // Before Init the event is dropped entirely, including its chat line.
        if (isInit == true)
        {
            AddLog(str);
            PlayQueue();
        }
    }

    public void AddTacticsLog(long ae_id, long cmdUID)
    {
        // Silently ignores tactics whose commander has no battle object.
        CSBattleObject bo = CSBattleObjectMgr.Instance.GetBattleObject(cmdUID);

        if (bo == null)
            return;

        StringBuilder strBuffLog = new StringBuilder();

        bool isLeft = CSBattleObjectMgr.Instance.IsLeftCommander(cmdUID);

        //커맨더구분, 무슨전술인지
        string cmdName = CSCMDBasicInfo.Instance.GetCMDName(cmdUID);
        strBuffLog.Append(MakeCommanderName(cmdName, isLeft));
        strBuffLog.Append(" : ");

        string strTactics = CSVDataParser.Instance.GetKoreanName("AE_Commander", "CAE_NAME", ae_id);
        // The localized text is a format string that receives the tactic name from the
        // AE_Commander CAE_NAME column.
        strTactics = string.Format(CSUtils.GetLocalString("CSBattleLogManager__5"), strTactics);
        strBuffLog.Append(strTactics);

        LogStrItem item = new LogStrItem();
        item.buffID = ae_id;
        item.strData = strBuffLog.ToString();
        item.isLeftTeam = isLeft;
        // Queued even before Init; it waits there until a later PlayQueue call after Init, unless
        // Reset clears it first.
        mLogStrQueue.Enqueue(item); //UI 큐에 넣어봄.
        PlayQueue();

        //채팅창에 배틀정보 통합출력
        CSChatManager.Instance.OnUpdateChat(CSEnum.CHAT.OUTPUT_TYPE.BATTLE, strBuffLog.ToString(), 0, false, true);
    }

    //스트링형으로 바꾼다.
    //큐에다가 담는다.
    //전술이름, 적용필드값들, 어떤커맨더의 전술인가.
    public void AddLog(BuffLogData data)
    {
        // buffID 0 logs an extra value (type1); a positive buffID logs the buff's fields; a
        // negative buffID logs nothing.
        bool isLeft = CSBattleObjectMgr.Instance.IsLeftCommander(data.cmdID);
        StringBuilder strBuffLog = new StringBuilder();

        string chatLog = string.Empty;

        if (data.buffID == 0)
        {
            // Needs a positive type1 that MakeStringEtcValue recognises (1 or 2); anything else
            // produces neither a queued line nor a chat line.
            if (data.type1 > 0) //특정조건
            {
                string valueLog = MakeStringEtcValue(data.type1, data.type1Value);
                if (string.IsNullOrEmpty(valueLog) == false)
                {
                    string targetName = string.Empty;
                    targetName = MakeTargetName(data, isLeft);

                    strBuffLog.Length = 0;
                    strBuffLog.Append(targetName);
                    strBuffLog.Append(": ");
                    strBuffLog.Append(valueLog);

                    string strLog = strBuffLog.ToString();

                    LogStrItem item = new LogStrItem();
                    item.buffID = data.buffID;
                    item.strData = strLog;
                    item.isLeftTeam = isLeft;
                    mLogStrQueue.Enqueue(item); //UI 큐에 넣어봄.

                    chatLog = strLog;
                }
            }
        }
        else if (data.buffID > 0)
        {
            // Tactics whose effect depends on resource consumption return here, before any queue
            // or chat output.
            long nType = CSVDataParser.Instance.GetCSVIntData("AE_Commander", "CAE_TYPE", data.buffID);

            //자원소모에 따라 효과가 달라지는 전술은 로그를 출력하지 않는다.
            if (nType == (int)BTLParseDefs.AE_TYPE.CAT_RESOURCE_CHANGE)
            {
                return;
            }

            // The chat gets one combined line, while the on-screen queue gets the same fields
            // split into chunks.
            chatLog = MakeBuffLog(data);

            int lastComboCount = 0;

            int lineCount = 0; //자동개행용
            int fieldCount = 0; //0이면 텍스트 초기화

            //area effect field list에서부터 뒤집힘..
            for (BTLBuff.AE_Field field = BTLBuff.AE_Field.CAE_PATK; field < BTLBuff.AE_Field.CAE_END; ++field)
            {
                long val = CSVDataParser.Instance.GetCSVIntData("AE_Commander", field.ToString(), data.buffID);

                if (val != 0)
                {
                    if (fieldCount > 0)
                    {
                        strBuffLog.Append(", ");
                    }

                    string strVal = TSingleton<CSBattleLogManager>.Instance.MakeStringBuffFieldValue(data.buffID, field);
                    strBuffLog.Append(strVal);

                    fieldCount++;

                    //스트링빌더를 부르면 상태를 초기화해준다.
                    //초기화를 안해주면 뒤로 계속 물려서 출력되므로 문제..
                    if (fieldCount >= mFieldCountLimit)
                    {
                        // The chunk is full: prefix the target name, queue it, and start a new
                        // builder. Resetting fieldCount keeps the next field from getting a
                        // leading ", ". With limit 4 and five fields, this queues fields 1 to 4,
                        // and the fifth is left for the flush below.
                        fieldCount = 0;
                        lastComboCount = 0;

                        string targetName = string.Empty;
                        targetName = MakeTargetName(data, isLeft);

                        string strLog = strBuffLog.ToString();

                        strBuffLog.Length = 0;
                        strBuffLog.Append(targetName);
                        strBuffLog.Append(": ");
                        strBuffLog.Append(strLog);

                        string strFullLog = strBuffLog.ToString();

                        lineCount++;

                        LogStrItem item = new LogStrItem();
                        item.buffID = data.buffID;
                        item.strData = strFullLog;
                        item.isLeftTeam = isLeft;
                        mLogStrQueue.Enqueue(item); //UI 큐에 넣어봄.

                        strBuffLog = new StringBuilder();
                    }
                }
            }

            //측정오류 막기..
            if (fieldCount > 0)
            {
                // Flushes the leftover fields. When the field count is an exact multiple of the
                // limit, fieldCount is 0 and nothing more is queued. This item's buffID keeps its
                // default of 0.
                fieldCount = 0;
                lastComboCount = 0;

                string targetName = string.Empty;
                targetName = MakeTargetName(data, isLeft);

                string strLog = strBuffLog.ToString();

                strBuffLog.Length = 0;
                strBuffLog.Append(targetName);
                strBuffLog.Append(": ");
                strBuffLog.Append(strLog);

                string strFullLog = strBuffLog.ToString();

                lineCount++;

                LogStrItem item = new LogStrItem();
                item.strData = strFullLog;
                item.isLeftTeam = isLeft;
                mLogStrQueue.Enqueue(item); //UI 큐에 넣어봄.

                strBuffLog = new StringBuilder();
            }
        }

        //채팅창에 배틀정보 통합출력
        if (string.IsNullOrEmpty(chatLog) == false)
        {
            // Skipped when nothing was built, e.g. an unrecognised type1 or a buff with no nonzero
            // fields.
            CSChatManager.Instance.OnUpdateChat(CSEnum.CHAT.OUTPUT_TYPE.BATTLE, chatLog, 0, false, true);
        }
    }
    #endregion

    #region 다음 큐 넘기기 들어온 큐 출력(UI Code)
    //큐에 남아있는 문장들을 실행시킨다.
    public void PlayQueue()
    {
        // Nothing is shown before Init; queued items stay queued.
        if (isInit == false)
            return;

        if (mIsUpdate == false)
        {
            mIsUpdate = true;
            StartCoroutine("OnUpdateQueue");
        }
    }

    private IEnumerator OnUpdateQueue()
    {
        // Starting at the interval means the first item appears on the first frame, since any
        // positive deltaTime pushes it past the strict ">" check.
        float delayTime = mQueueInterval;

        while (mIsUpdate) //업데이트가 실행중이면 계속 루프도는 구조
        {
            if (mLogStrQueue.Count > 0)
            {
                // Time only accumulates while items are waiting, so after an idle spell the next
                // item waits a full interval.
                delayTime += Time.deltaTime;

                if (delayTime > mQueueInterval)
                {
                    delayTime = 0;

                    LogStrItem item = mLogStrQueue.Dequeue();

                    // Visibility is read when an item is dequeued, so while logs are hidden, items
                    // are still consumed and discarded.
                    bool isVisible = PlayerPrefsInfo.Instance.GetBattleLogVisible();

                    if (isVisible)
                    {
                        UpdateLog(item.strData, item.isLeftTeam);
                    }
                }
            }
            //없으면 다 출력했으므로 업데이트를 종료한다.
            else if (mLogPool.GetActiveCount() == 0)
            {
                // The loop ends only once the queue is empty and no pooled log is still active, so
                // lines already on screen finish before mIsUpdate is cleared.
                mIsUpdate = false;
            }

            // Yields once per frame, so the timing check runs every frame.
            yield return null;
        }

        yield break;
    }

    private void UpdateLog(string strData, bool isLeft)
    {
        //로그풀에서 하나 끌어온다
        GameObject logObj = mLogPool.PopObject();

        //컨트롤러를 가져온다. 리셋을 해준다.
        CSG5_11 log = logObj.GetComponent<CSG5_11>();
        // Takes an object from the pool, gives it the pool, the text and the left/right side, then
        // starts its movement.
        log.SetPool(mLogPool);
        log.SetText(strData);
        log.SetPositionLR(isLeft);
        log.ActMove();
    }
    #endregion

    #endregion

    #region 내부사용 구조체(Private - Struct)
    /// <summary>
    /// One queued on-screen line; isLeftTeam picks the side where UpdateLog positions it.
    /// </summary>
    private struct LogStrItem
    {
        public long buffID;
        public string strData;
        public bool isLeftTeam;
    }
    #endregion
}

/// <summary>
/// Plain holder grouping a tactic effect id, a commander uid, the tactic object, a tween id and a
/// result value, with no behaviour of its own.
/// </summary>
public class TacticsEffectInfo
{
    public long AE_ID;
    public long CMD_UID;
    public LanvoTra.PlayerData.CSTactObject Tactics;
    public long tweenUniqueID;
    public long Result;
}

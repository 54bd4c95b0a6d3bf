/*
 * Holds a per-object record of an owner command ID and a destroy flag. A singleton picks the next
 * action state for a skill from CSV tables and schedules delayed messages, and a manager singleton
 * hands out rising IDs. A reserved message goes from ReserveMsg into a coroutine that waits the
 * delay and then passes it to BActionObjectMgr.OnMsg.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class BActionObject
{
    long _m_curOwner_CMDID;
    bool _m_destory;

    public BActionObject()
    {
        Init();
    }

    //ownerCMD 를 나타내는 것일뿐임
    //CurOwnerID
    public long m_CurOwner_CMDID
    {
        get { return _m_curOwner_CMDID; } set { _m_curOwner_CMDID = value; }
    }

    public bool M_Destory
    {
        get { return _m_destory; } set { _m_destory = value; }
    }

    /// <summary>
    /// Resets the object to destroyed with owner ID 0; the constructor calls this, so new objects
    /// start flagged as destroyed.
    /// </summary>
    public void Init()
    {
        _m_destory = true;
        _m_curOwner_CMDID = 0;
    }


}

/// <summary>
///BActionObject: 기능별FSM
/// </summary>
public class BActionObjectFSM : TSingleton<BActionObjectFSM>
{

    protected override void Awake()
    {
    }

    /// <summary>
    /// Reads the skill's battle ID from Skill_Active, then reads the state column numbered
    /// a_nextIndex from ChampBattle or MosBattle. Only values 0 through 11 are cast to a state; any
    /// other value yields BAO_IDLE_DESTROY. For example, a_nextIndex 2 for a champion reads column
    /// "CB_StateMachine_2".
    /// </summary>
    public BActionObjectState GetNextState(long a_CMDID, long a_nextIndex, long a_SkillID, bool a_IsChamp)
    {
        BActionObjectState state = BActionObjectState.BAO_IDLE_DESTROY;

        long CB_BattleID = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_ChampBattle_ID", a_SkillID);
        long M_BttleID = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_MosBattle_ID", a_SkillID);

        if (a_IsChamp == true)
        {
            long Secondary_ID = CSVDataParser.Instance.GetCSVIntData("ChampBattle", "CB_StateMachine_" + a_nextIndex.ToString(), CB_BattleID);
            if (Secondary_ID >= 0 && Secondary_ID < 12)
            {
                state = (BActionObjectState)(int)Secondary_ID;
            }
        }
        else
        {
            long Secondary_ID = CSVDataParser.Instance.GetCSVIntData("MosBattle", "MB_StateMachine_" + a_nextIndex.ToString(), M_BttleID);
            if (Secondary_ID >= 0 && Secondary_ID < 12)
            {
                state = (BActionObjectState)(int)Secondary_ID;
            }
        }

        return state;
    }

    public void ReserveMsg(BActionParameter a_param, BAMsg a_msg, float a_DelayTime)
    {
        // The coroutine runs on this component, so the message is lost if the component is
        // disabled or destroyed before the delay ends.
        StartCoroutine(_FireStateMsg(a_param, a_msg, a_DelayTime));
    }

    IEnumerator _FireStateMsg(BActionParameter a_param, BAMsg a_msg, float a_DelayTime)
    {
        yield return new WaitForSeconds(a_DelayTime);
        TSingleton<BActionObjectMgr>.Instance.OnMsg(a_param, a_msg);

    }

}

public class BActionObjectMgr : TSingleton<BActionObjectMgr>
{

    /// <summary>
    /// The counter is static, so Awake does not reset it and IDs keep rising across instances; the
    /// first ID handed out is 1.
    /// </summary>
    private static int m_idIncre = 0;

    Dictionary<int, BActionObject> m_BAObjectDic = new Dictionary<int, BActionObject>();

    protected override void Awake()
    {
        m_BAObjectDic.Clear();
    }

    //idinc 개념으로 조작하는것으로
    private static int GetNewID()
    {
        return ++m_idIncre;
    }

    public void Init()
    {
    }

    public void OnMsg(BActionParameter a_param, BAMsg a_msgID)
    {
    }
}

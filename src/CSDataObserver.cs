/*
 * Base class that sends variable changes to handlers kept in _processFunH by var id; subclasses
 * fill that map in an InitObserverFuns override, which the constructor calls. A change whose old
 * value is GlobalVar.ErrorValue reaches no handler and at most produces a debug log for
 * UPD_TAX_FLAG.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSDataObserver
{
    protected Dictionary<long, OnDataArrived> _processFunH = new Dictionary<long, OnDataArrived>();

    protected delegate void OnDataArrived(long AID, long Var, long newValue, long OldValue);

    protected CSDataObserver()
    {
        InitObserverFuns();
    }

    public virtual void InitObserverFuns()
    {
    }

    public void OnVarChanged(long AID, long KeyVar, long newValue, long OldValue)
    {
        if (OldValue == GlobalVar.ErrorValue) // 로그인시.  클라이언트 생기면서 넘어온것
        {
            if (KeyVar == (long)eVAR.UPD_TAX_FLAG)
            {
                if (CSUtils.IsDebug())
                {
                    Debug.Log("처음 변수값 도착. 변수:" + KeyVar + " 값: " + newValue);
                }
            }
            return;
        }

        if (_processFunH.ContainsKey(KeyVar))
        {
            _processFunH[KeyVar](AID, KeyVar, newValue, OldValue);
        }
    }
}

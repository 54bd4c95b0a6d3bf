/*
 * Holds one commander's battle state: a variable store, dead and withdrawn flags, a buff container
 * and a list of owned tactics. Init sets the manager as owner, and UpdateDataPair needs that owner
 * to report survival changes. UpdateDataPair stores server pairs under the object's own commander
 * ID, then reacts to action-count, survival, skill-cast and SPBACK changes. The buff methods hand
 * their work straight to a private CSBattleBuff.
 */
using UnityEngine;
using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;
using BTLBuff;

public class CSBattleObject
{
    private CSBattleObjectMgr m_owner;

    public InventoryBase m_MemberData = new InventoryBase();
    public bool IsDead;
    public bool IsWithDraw;
    public long BactPreViewCount;
    public List<long> m_TempSkillList = new List<long>();
    public long LastRedSize;
    public long LastBlueSiez;

    /// <summary>
    /// Reset to -1 by Init and reached only through LastUpdate_CurForce.
    /// </summary>
    private long _lastUpdate_Curforce = -1;
    private long _cur_Grd_val;

    private CSBattleBuff _battleBuff = new CSBattleBuff();

    public enum SPShowTimeOption
    {
        None = 0,
        Before = 1,
        AfterAttack = 2,
        AfterHPChange = 3
    };
    private SPShowTimeOption _spTimeOption;

    public CSBattleObject()
    {
    }

    public void Init(CSBattleObjectMgr owner, long cmdid)
    {
        m_owner = owner;
        m_MemberData.Clear();
        BactPreViewCount = 0;
        // The member store is cleared and the counters reset, but buffs, tactics and the dead and
        // withdrawn flags keep their values.
        LastUpdate_CurForce = -1;
    }

    public long LastUpdate_CurForce
    {
        get { return _lastUpdate_Curforce; }
        set { _lastUpdate_Curforce = value; }
    }

    public long Cur_Grd_Val
    {
        get { return _cur_Grd_val; }
        set { _cur_Grd_val = value; }
    }

    public SPShowTimeOption SPTimeOption
    {
        get { return _spTimeOption; }
        set { _spTimeOption = value; }
    }

    public BitWindow BattleWindow { get; set; }

    public SGTarget BOType { get; set; }

    public bool GetVarValue(long var, out long value)
    {
        return m_MemberData.GetData(var, out value);
    }

    public long GetID_Cmd()
    {
        // Reads the same var 14203 as GetCMD_UID, through InventoryBase.GetVarValue instead of
        // GetData.
        return m_MemberData.GetVarValue(14203);
    }

    public void Clear_BattleBuffInfo()
    {
        _battleBuff.Clear_BattleBuffInfo();
    }

    public BBuffInfo GetBBuffInfo(BBuffinfoType type)
    {
        return _battleBuff.Find_BBuffInfo(type);
    }

    public void Add_Buff_Support(long cmdID1, long cmdID2, long cmdID3)
    {
        _battleBuff.Add_Buff_Support(cmdID1, cmdID2, cmdID3);
    }


    public void Add_Buff_Player(List<long> gwarBuffIDList)
    {
        _battleBuff.Add_Buff_Player(gwarBuffIDList);
    }

    public void Update_BattleBuffInfo(long btl_cmd_id)
    {
       _battleBuff.Update_BattleBuffInfo(btl_cmd_id);
    }

    public List<BBuffinfoType> GetList_BattleBuffInfoType(long btl_cmd_id)
    {
        return _battleBuff.GetList_BattleBuffInfoType(btl_cmd_id);
    }


    public List<long> GetList_BuffInfo(BBuffinfoType type)
    {
        return _battleBuff.GetList_BuffInfo(type);
    }

    public List<CSBuff> GetList_Buff()
    {
        return _battleBuff.GetList_Buff();
    }

    public long GetID_Buff_DisPosition()
    {
        return _battleBuff.GetID_Buff_DisPosition();
    }

    public CSBuff Find_Buff(long fin_btl_bo_ae_id)
    {
        return _battleBuff.Find_Buff(fin_btl_bo_ae_id);
    }

    public CSBuff Add_Buff(long index_Buff)
    {
        CSBuff b = _battleBuff.Add_Buff(index_Buff);
        return b;
    }

    public bool Remove_Buff(long index_Buff)
    {
        bool b = _battleBuff.Remove_Buff(index_Buff);
        return b;
    }

    public void UpdateDataPair(long btl_cmd_id, List<VarDataPair> DataList)
    {
        long oldCurBact = 0;
        // The action count from before this update is kept so an increase can be measured once the
        // new values are stored.
        GetVarValue((long)ENUMLIST.COMMANDER_BACT, out oldCurBact);

        for (int i = 0; i < DataList.Count; i++)
        {
            if (DataList[i] != null)
            {
                VarDataPair data = (VarDataPair)DataList[i];
                // Var 14203 is forced to btl_cmd_id in the caller's pair objects before storing,
                // so GetCMD_UID returns the ID this object was created for.
                if(data.Var == 14203)
                {
                    data.Value = btl_cmd_id;
                }

            }
            
        }


        // All pairs are stored before any reaction runs, so the reactions below see the new
        // values.
        m_MemberData.UpdateDataPair(DataList);


        for (int i = 0; i < DataList.Count; i++)
        {

            if (DataList[i] != null)
            {
                VarDataPair data = (VarDataPair)DataList[i];
                long cmd_id = GetCMD_UID();
                if (data.Var == (long)ENUMLIST.COMMANDER_BACT)
                {
                    // This return, like those for the other vars, leaves the whole method before
                    // the battle starts, so later pairs get no reaction even though their values
                    // are already stored.
                    if ( !CSBattleObjectMgr.Instance.IsBattleStarted ) return;
                    // Only a rise from a non-negative old count reacts: going from 2 to 5
                    // refreshes the red display and adds 3 to the blue one, two seconds later.
                    if (data.Value > oldCurBact && oldCurBact >= 0)
                    {
                        LeanTween.delayedCall(2f, () =>
                        {
                            if (CSUtils.IsDebug())
                            {
                                Debug.Log("행동 횟수 늘어남.  서버로부터 " + oldCurBact + "=>" + data.Value);
                            }
                            CSBattleUIUpdator.Instance.UpdateBactRedOnUIUpdator(cmd_id);
                            CSBattleUIUpdator.Instance.PlusBactBlueOnUIUpdator(cmd_id, data.Value - oldCurBact);

                        });
                    }

                }
                else if (data.Var == (long)ENUMLIST.COMMANDER_DEADF)
                {
                    if ( !CSBattleObjectMgr.Instance.IsBattleStarted ) return;

                    // Each survival flag maps to OnNormal, OnWithDraw or OnDead on the owner's
                    // battle data; any other value changes nothing.
                    if (data.Value == (long)LanvoTra.Common.Survivor_Flag.ALIVE)
                    {
                        m_owner.m_Battledata.OnNormal(cmd_id);
                    }
                    else if (data.Value == (long)LanvoTra.Common.Survivor_Flag.RETREAT)
                    {
                        m_owner.m_Battledata.OnWithDraw(cmd_id);
                    }
                    else if (data.Value == (long)LanvoTra.Common.Survivor_Flag.DEAD)
                    {
                        m_owner.m_Battledata.OnDead(cmd_id);
                    }
                }
                else if (data.Var == (long)ENUMLIST.COMMANDER_BATTLE_USE_SKILLID)
                {
                    if ( !CSBattleObjectMgr.Instance.IsBattleStarted ) return;

                    CSBattleUIUpdator.Instance.UpdateBattleCastingSkillName(cmd_id,(long)AttackEffect.SeqNo.BEFORE_BUBBLE);
                }
                else if (data.Var == (long)ENUMLIST.COMMANDER_SPBACK && data.Value == 0)
                {
                    // SPBACK of 0 resets the blue display to 0 even before the battle starts.
                    CSBattleUIUpdator.Instance.UpdateBactBlueOnUIUpdator(cmd_id, 0);
                }
            }
        }
    }

    public long GetCMD_UID()
    {
        long result;
        GetVarValue(14203, out result);

        return result;
    }

    public bool SetVarValue(long var, long value)
    {
        bool result = false;
        m_MemberData.UpdateVar(var, value, out result);

        return result;
    }


    List<CSTactObject> mOwnedTacticsList = new List<CSTactObject>();
    public void AddTactics(CSTactObject tactics)
    {
        // Duplicates found by Contains are ignored, so a tactic is held only once.
        if (mOwnedTacticsList.Contains(tactics) == false)
        {
            mOwnedTacticsList.Add(tactics);
        }
    }

    public void DeleteTactics(CSTactObject tactics)
    {
        mOwnedTacticsList.Remove(tactics);
    }

    public long GetTacticsCount()
    {
        return mOwnedTacticsList.Count;
    }

    public CSTactObject GetTactics(long index)
    {
        CSTactObject ret = null;

        // Returns null when index is past the end; a negative index reaches the list indexer and
        // throws.
        if (mOwnedTacticsList.Count > index)
            ret = mOwnedTacticsList[(int)index];

        return ret;
    }

    public CSTactObject GetTacticsByAE(long ae_id)
    {
        CSTactObject ret = null;

        // The first tactic whose CASTING_ACTIVE_EFFECT_ID matches is returned, or null if none
        // matches.
        for (int i = 0; i < mOwnedTacticsList.Count; i++)
        {
            CSTactObject tactObj = mOwnedTacticsList[i];
            long aeID = tactObj.GetVarValue((long)ENUMLIST.CASTING_ACTIVE_EFFECT_ID);
            if (ae_id == aeID)
            {
                ret = tactObj;
                break;
            }
        }
        return ret;
    }

    public List<CSTactObject> GetTacticsList()
    {
        // Returns the live list, so changes made by the caller alter this object's tactics.
        return mOwnedTacticsList;
    }
}

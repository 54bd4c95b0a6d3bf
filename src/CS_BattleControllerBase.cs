/*
 * Base class of the battle controller: a set of virtual hooks, most of them empty, that
 * CSBattleController overrides, plus two concrete behaviours. TunOnBattleSceneFromServer switches
 * to the battle scene unless it is already current. OnArrivedAttackResult_NEW decodes one attack
 * result from the server into a SkillUSE_TMSG and passes it to FireSkill and then to
 * CSUtils.FireSkillCMD. The file also holds the dialog-wait states and a small buff-log record.
 */
using UnityEngine;
using System.Collections.Generic;

using DralaTec;

/// <summary>
/// Values stored through CSBattleController.SetIsWaitingDialogEnd; None means nothing is pending,
/// and CSBattleController itself sets only StartBattle.
/// </summary>
public enum WaitingDialogEndState : int
{
	None = 0,
	StartBattle,
	EndWin,
	EndLose,
}

public class CSBattleControllerBase
{
    /// <summary>
    /// Public and shared with the subclass; true until RequestBattleStart runs the first-turn
    /// start.
    /// </summary>
    public bool m_isFirstTurn = true;

	public virtual void OnReset( )
	{
		
	}

	public virtual void OnBattleSceneLoaded( )
	{
		
	}

	public virtual CSBattleObjectMgr.PositionType GetGlobalPositionType( long index, bool isLeft )
	{		
		return CSBattleObjectMgr.PositionType.Left_1;
	}

	public virtual void DeleteAll3DCharacterObject( )
   	{}
	
	public virtual void MakeAll3dCharacter( )
	{}

	public virtual void ReturnOriginGlobalPosition( long commander_UID )
	{}
	
	public virtual void TunOnBattleSceneFromServer( )
	{
		if( CSUtils.IsDebug() )
		{
			Debug.Log( "EnableScn eGameScene.BATTLE" );
		}
		
		// Returns early when BATTLE is already the current scene, so repeated calls do not change
		// the scene again.
		if(TSingleton<CSSceneManager>.Instance.eCurrentScene == eGameScene.BATTLE )
		{	
			return;
		}

		TSingleton<CSSceneManager>.Instance.ChangeScene( eGameScene.BATTLE );
	}

	public virtual void UpdateActionListFromServer()
	{
	}
	
	public virtual void CommanderChangePosition( long commander_UID, long a_oldPosition, long a_newPosition, long a_SkillID )
	{
	}

	public virtual void OnDrawTopObject( long SkillID, long TargetID, long successType )
	{
		
	}
	public virtual void SelectTargetAndSkillPar2( long attackerID, long AID )
	{
		
	}
	
	public virtual void MakeBattleObject( long commander_UID, CSBattleObjectMgr.PositionType positionType, CSBattleObjectMgr.EnterBattleObjectType enterType )
	{
	}

	
	public virtual void DeleteBattleObjectOnDead( long commander_UID )
	{
	}

	//isClear == false : 기믹 적용을 위한 초기화  true : 완전 초기화, 죽었을 때.
	public virtual void ResetBattleObject( long commander_UID, bool isClear )
	{
		
	}

	public virtual void OnBattleEnd( )
	{

	}

	//플레이어 오브젝트 스킬 사용
	public virtual void FireSkill( LanvoTra.SkillUSE_TMSG a_param )
	{
		
	}

    /// <summary>
    /// Fields are read in a fixed order that must match the sender's encoding. RealTargetCMDID
    /// starts equal to TargetCMDID, and FireSkill overrides it only when a PSE_COVERCID value
    /// exists.
    /// </summary>
    public virtual void OnArrivedAttackResult_NEW(int strLength, byte[] strContents)
    {
        LanvoTra.SkillUSE_TMSG lmsg = new LanvoTra.SkillUSE_TMSG();

        int i_g = 0;
        // The loop body ends with break, so each call decodes one record even if strLength covers
        // more bytes.
        while(strLength > 0)
        {
            CInputBuffer buf_g = new CInputBuffer(strContents, i_g);
            lmsg.AttackerAID = buf_g.ReadVarint64();
            lmsg.AttackerCMDID = buf_g.ReadVarint64();
            lmsg.TargetAID = buf_g.ReadVarint64();
            lmsg.TargetCMDID = buf_g.ReadVarint64();
            lmsg.RealTargetCMDID = lmsg.TargetCMDID;
            lmsg.SkillID = buf_g.ReadVarint32();
            lmsg.intIsSucceed = buf_g.ReadVarint32(); 
            lmsg.IsLastAction = buf_g.ReadVarint32();
            lmsg.IsSecondSkill = buf_g.ReadVarint32(); 
            lmsg.Amount = buf_g.ReadVarint32();
            lmsg.ReCounterDamage = buf_g.ReadVarint32();
            lmsg.FireSkillOrder = buf_g.ReadVarint32();

            // Each CInputBuffer starts at offset i_g, and the bytes it consumed advance that
            // offset and shrink strLength.
            i_g += buf_g.Length();
            strLength -= buf_g.Length();

            // FireSkill may change lmsg (enterType, RealTargetCMDID, TargetCMDID) before
            // FireSkillCMD reads its AttackerCMDID, SkillID and IsSecondSkill.
            FireSkill(lmsg);
            CSUtils.Instance.FireSkillCMD(lmsg.AttackerCMDID, lmsg.SkillID, lmsg.IsSecondSkill);
            break;
        }
    }

    //화면이 다 그려지고 스킬의 절대 mustAni명령에 관한 Response
    public virtual void SendRequestAniComplete( LanvoTra.SkillUSE_TMSG lmsg )
	{
	}

	public virtual void On3DCommanderClicked( long a_CMDUID )
	{
		
	}

	public virtual void UpdateBactRed( long a_Commander_UID )
	{
		
	}

	public virtual void UpdateBactBlue( long a_Commander_UID, long count )
	{
		
	}
	
	public virtual void UpdateActionIconShake( long TargetID, float delayTime )
	{
	
	}

	public virtual void UpdateASPE( )
	{
	}

	public virtual void DeleteBattleCommanderUI( long a_Commander_UID )
	{
	}

	public virtual void AttatchEffectToBattleObject( long a_Commander_UID, CSBattleObjectMgr.BattleIconEffectType effectType )
	{
    }
    public virtual void AttatchEffectToBattleObjectList(List<long> commanderList, CSBattleObjectMgr.BattleIconEffectType btype)
    {
    }
}
// 버프로그를 위한 A 클래스
public class BuffLogData
{
	public long cmdID;
	public long target;
	public long buffID;
	public long type1;
	public long type1Value; //buffPPV1
}

/*
 * Drives the client side of a battle by turning server-driven events into UI work on
 * CSBattleUIUpdator, CSBattleObjectMgr and BattleViewForDesign. OnBattleSceneLoaded snapshots
 * commander values and marks the battle started. Half a second later, BattleStartedOnUI opens the
 * battle pages and sends the first start-act-ended packet with order 0. The first OnDrawTopObject
 * after that either holds the start back for a quest dialog or calls RequestBattleStart, which
 * shows the VS page, settles auto battle and sends the packet again with BATTLE_ACTION_END. During
 * play, FireSkill lays out the attacker and target UI, deducts the skill cost and queues animation
 * messages, and SendRequestAniComplete resets that UI and reports back to the server.
 */
using UnityEngine;

using DralaTec;
using LanvoTra;

using System.Collections.Generic;
using LanvoTra.PlayerData;

/// <summary>
/// Singleton controller. The base field m_isFirstTurn is the state shared by OnBattleSceneLoaded,
/// OnDrawTopObject and RequestBattleStart. m_isWaitingDialogEndState records a start that a dialog
/// is holding back.
/// </summary>
public class CSBattleController : CSBattleControllerBase
{
	private static CSBattleController instance = null;

	/// <summary>
	/// Created on first access and reused afterwards; the stored field already has the declared
	/// type, so the cast cannot fail.
	/// </summary>
	public static CSBattleController Instance
	{
		get{
			if( instance == null )
				instance = new CSBattleController( );

			return (CSBattleController)instance;
			}
		 
		}

	/// <summary>
	/// Clears any pending dialog wait before the base reset, so the next battle does not begin in a
	/// waiting state.
	/// </summary>
	public override void OnReset( )
	{
		SetIsWaitingDialogEnd( WaitingDialogEndState.None );
		base.OnReset( );
	}

	/// <summary>
	/// IsBattleStarted is set here, before any battle UI exists, and OnDrawTopObject ignores every
	/// call until this flag is true.
	/// </summary>
	public override void OnBattleSceneLoaded( )
	{
		m_isFirstTurn = true;

		float delay_time = 0.5f;

		// Runs before any turn, so the old values stored in the battle data reflect the state at
		// battle start.
		UpdateInitOldValue( );
		SaveOldValue();

		CSBattleObjectMgr.Instance.IsBattleStarted = true;
		CSBattleObjectMgr.Instance.CurbattleTurn = 1;

		// BattleStartedOnUI runs 0.5 seconds from now, and the loading view stays up until it ends
		// that view.
		LeanTween.delayedCall( delay_time, BattleStartedOnUI );
	}

	void UpdateInitOldValue( )
	{
		long varValue = 0;

		CSBattleObjectMgr.Instance.m_Battledata.GetVarValue ((long)ENUMLIST.PSE_CITYCHARM7, out varValue);

		CSBattleObjectMgr.Instance.m_Battledata.UpdateVarValue ((long)ENUMLIST.PSE_CITYCHARM7, varValue);
    }

    /// <summary>
    /// Copies three variables of each commander in the player's battle-object list into the battle
    /// data as its old CRID, level and XP. UIDs that CSPlayer cannot resolve to a commander are
    /// skipped.
    /// </summary>
    void SaveOldValue()
    {

        List<long> battleCMDList = CSBattleObjectMgr.Instance.m_Battledata.GetPlayerBOList();
        for (int i = 0; i < battleCMDList.Count; i++)
        {
            LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(battleCMDList[i]);
            if (cmd != null)
            {
                long Crid = cmd.GetVarValue(105);
                long lv = cmd.GetVarValue(117);
                long Exp = cmd.GetVarValue(118);

                CSBattleObjectMgr.Instance.m_Battledata.SetCMDOldValue(battleCMDList[i], ENUMLIST.COMMANDER_CRID, Crid);
                CSBattleObjectMgr.Instance.m_Battledata.SetCMDOldValue(battleCMDList[i], ENUMLIST.COMMANDER_LEVEL, lv);
                CSBattleObjectMgr.Instance.m_Battledata.SetCMDOldValue(battleCMDList[i], ENUMLIST.COMMANDER_XP, Exp);
            }
        }
    }

	/// <summary>
	/// Runs once, from the delayed call in OnBattleSceneLoaded. Optional wave and boss pages open
	/// first, then the main battle prefab, then icons and action lists. Only after all of that is
	/// the order-0 start-act-ended packet sent and the loading view closed.
	/// </summary>
	public void BattleStartedOnUI( )
	{
		if( CSBattleObjectMgr.Instance.IsContinuous )
		{
			CSG27_3 battleWavePage = (CSG27_3)TSingleton<UIPrefabManager>.Instance.UIOpen( "g27_3", true, false );
			TSingleton<UIPrefabManager>.Instance.UpdateGrid( "g27_3", "g27_3_0_0_Grid", 0 );

			if( battleWavePage != null )
				battleWavePage.StartTransition( ); 

			BattleDetailType detailType = CSBattleObjectMgr.Instance.GetBattleDetailType();

			if( BattleDetailType.RAID_GUILD_CRUSADE == detailType )
			{
				// The crusade timer is reset only at phase 0, so later phases keep the start time
				// taken there.
				if( CSBattleObjectMgr.Instance.CurrentPhase == 0 )
				{
					LanvoTra.PlayerData.GuildManager.Instance.PDunClearTime = 0;
					LanvoTra.PlayerData.GuildManager.Instance.PDunStartTime = TSingleton<CSTimeManager>.Instance.GetCurSyncTime();
				}

				CSG22_6 BossHP_Page = (CSG22_6)TSingleton<UIPrefabManager>.Instance.UIOpen( "g22_6", true, false );
			}
		}
			
		// The main battle page opens for every battle type, after any wave or boss-HP page.
		TSingleton<UIPrefabManager>.Instance.UIOpen( CSBattleUIUpdator.BattlePrefabName, true, false );

		bool IsRepeat = CSBattleObjectMgr.Instance.IsRepeat;

		if( IsRepeat )
		{
			CSG10_13 RepeatBattlePage = (CSG10_13)TSingleton<UIPrefabManager>.Instance.UIOpen( "g10_13", true, false ); 
			RepeatBattlePage.InitUI();
		}

		// The city-battle popup g5_9 is shown only when NationTID is none of the four listed
		// values and the battle is a city battle; the popup is keyed by TroopsTID.
		long NationTID = CSBattleObjectMgr.Instance.NationTID;

		if( NationTID != 11 && 
            NationTID != 101 &&
            NationTID != 10101 && 
            NationTID != 100101 )
		{
			BattleDetailType detailType = CSBattleObjectMgr.Instance.GetBattleDetailType();

			if( BattleDetailType.CITY_BATTLE == detailType )
			{
				long leaderUID = CSBattleObjectMgr.Instance.TroopsTID;

				CSG5_9 BattlePopup = (CSG5_9)TSingleton<UIPrefabManager>.Instance.UIValOpen( "g5_9", 0, leaderUID, false ); 
				BattlePopup.InitUI();
			}
		}

		BattleStartedOnAllUI( );

		// Order 0 marks this first acknowledgement; RequestBattleStart later sends the same
		// command with BATTLE_ACTION_END.
		BattleStartActEndedPacket( 0 );

		TSingleton<CSLoadingEffect>.Instance.LoadingViewEnd( );
		TSingleton<CSUIManagerUtils>.Instance.PreventInput( false );
	}

	/// <summary>
	/// Writes a_Order with WriteVariant64 into a buffer of VarParser.PACKETSIZE_64 bytes and sends
	/// only OutBuffer.Length() bytes, not the whole buffer.
	/// </summary>
	public void BattleStartActEndedPacket( long a_Order )
	{
		byte[] data = new byte[ VarParser.PACKETSIZE_64 ];
		COutputBuffer OutBuffer = new COutputBuffer( (byte[])data );
		OutBuffer.WriteVariant64( a_Order );
		if( CSBattleObjectMgr.Instance.IsPVP( ) )
		{
			CSGameConnector.Instance.SendSerialPacket( PacketCommandID.BATTLE_BATTLE_START_ACT_ENDED, OutBuffer.Length( ), (byte[])data );
		}
		else
		{
			CSGameConnector.Instance.SendSerialPacket( PacketCommandID.BATTLE_BATTLE_START_ACT_ENDED, OutBuffer.Length( ), (byte[])data );
		}
	}

	/// <summary>
	/// Builds the battle icons, gauges, action lists and help-buff icons in that order, then shows
	/// the weather effect whose ID is read from PSE_WEATHEREFFECTID.
	/// </summary>
	public void BattleStartedOnAllUI( )
	{
		CSBattleUIUpdator.Instance.MakeBattleIcons( );
		CSBattleUIUpdator.Instance.InitASPE( ); //처음에 전체 게이지 홀짝홀짝
		CSBattleUIUpdator.Instance.MakeAllActionList( );
		CSBattleUIUpdator.Instance.MakeActionListUI( );

		CSBattleUIUpdator.Instance.MakeHelpBuffIcons( );

		long weatherEffectID;
		CSBattleObjectMgr.Instance.GetVarValue( (long)ENUMLIST.PSE_WEATHEREFFECTID, out weatherEffectID );
		CSBattleObjectMgr.Instance.ShowWeatherEffectOnBattle( weatherEffectID );
		
	}
	public override void DeleteAll3DCharacterObject( )
	{
		List<long> myCmdList = CSBattleObjectMgr.Instance.m_Battledata.GetCommander_ExceptBOReinforcementsList( true );
		int i, count = myCmdList.Count;
		for( i = 0; i < count; ++i )
		{
		}

		List<long> enemCmdList = CSBattleObjectMgr.Instance.m_Battledata.GetCommander_ExceptBOReinforcementsList( false );
		int j, count1 = enemCmdList.Count;
		for( j = 0; j < count1; ++j )
		{
		}
	}
	// 로그인 && 데이터 리퀘스트 && 배틀 UI가 만들어 진 후에 
	public override void MakeAll3dCharacter( )
	{
	}

	void MakeAll3dCharacter_Sub( List<long> cmdList, bool isLeft )
	{
	}

	public override void ReturnOriginGlobalPosition( long commander_UID )
	{	
	}
	
	public override void TunOnBattleSceneFromServer( )
	{
		base.TunOnBattleSceneFromServer( );
	}


	public override void UpdateActionListFromServer()
	{
		CSBattleUIUpdator.Instance.MakeActionListUI();
	}
	
	/// <summary>
	/// Old positions above 9 take the reinforcement path, and only a move into 9 or below swaps the
	/// icon. An old position of -1 creates a revival icon, and any other change moves the icon. For
	/// example, 12 to 3 is a reinforcement, 12 to 11 does nothing, -1 to 4 is a revival, 2 to 5 is
	/// a move and 3 to 3 does nothing.
	/// </summary>
	public override void CommanderChangePosition( long commander_UID, long a_oldPosition, long a_newPosition, long a_SkillID )
	{
		if( a_oldPosition > 9 )
		{
			if( a_newPosition <= 9 )
			{
				CSBattleUIUpdator.Instance.ChangeReinforcementBattleIcon( commander_UID, a_oldPosition, a_newPosition );
			}
		}
		else if( a_oldPosition == -1 )
		{
			CSBattleUIUpdator.Instance.MakeRevivalBattleIcon( commander_UID, a_oldPosition, a_newPosition );
		}
		else if( a_oldPosition != a_newPosition )
		{
			CSBattleUIUpdator.Instance.ChangePosition( commander_UID, a_newPosition );
		}
	}
									
	/// <summary>
	/// Marks the commander from GetCommanderOnTop with the turn effect and points the camera at its
	/// side. On the first turn only, it also decides whether the battle start must wait for a quest
	/// dialog.
	/// </summary>
	public override void OnDrawTopObject( long SkillID, long TargetID, long successType )
	{
		if( CSBattleObjectMgr.Instance.IsBattleStarted == false )
		{
			return;
		}

		CSBattleObjectMgr.Instance.m_ORDInfo.Init();

		long commander_UID = CSBattleObjectMgr.Instance.GetCommanderOnTop();
		
		// A UID of 0 skips the icon effect, but the camera step below still runs with that UID.
		if( commander_UID != 0 )
		{
            CSBattleUIUpdator.Instance.DeleteEffectToBattleIconExceptEffect( commander_UID, CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_Turn);
            CSBattleUIUpdator.Instance.AttatchEffectToBattleIcon(commander_UID, CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_Turn);
        }

        if (CSBattleObjectMgr.Instance.IsLeftCommander(commander_UID))
        {
            BattleViewForDesign.Instance.ProcessBattleCameraOnNewTurn(true, commander_UID);
        }
        else
        {
            BattleViewForDesign.Instance.ProcessBattleCameraOnNewTurn(false, commander_UID);
        }

        if( m_isFirstTurn )
		{
			// Here auto battle is turned off, but neither the waiting state nor RequestBattleStart
			// is set, so m_isFirstTurn stays true and the next call takes this first-turn branch
			// again.
			if( TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered( (long)SceneState.BATTLE_START, 0, string.Empty ) )
			{
				if( CSBattleObjectMgr.Instance.IsAutoBattle() )
                    CSBattleObjectMgr.Instance.RequestChangeEntrust( false );
			}
			else if( TSingleton<QuestDialogManager>.Instance.IsShowingDialog() )
			{
				// A dialog already on screen holds the start back: auto battle is turned off and
				// StartBattle is stored for GetWaitingDialogEndState callers.
				if( CSBattleObjectMgr.Instance.IsAutoBattle() )
					CSBattleObjectMgr.Instance.RequestChangeEntrust( false );

				SetIsWaitingDialogEnd( WaitingDialogEndState.StartBattle );
			}
			else
			{
				RequestBattleStart();
            }
		}
    }

    /// <summary>
    /// Stays None when nothing waits; both RequestBattleStart and OnReset set it back to None.
    /// </summary>
    WaitingDialogEndState m_isWaitingDialogEndState = WaitingDialogEndState.None;

    public WaitingDialogEndState GetWaitingDialogEndState()
	{
		return m_isWaitingDialogEndState;
	}

	public void SetIsWaitingDialogEnd( WaitingDialogEndState a_state )
	{
		m_isWaitingDialogEndState = a_state;
	}

	/// <summary>
	/// Tutorial troops skip the VS page, are forced to manual control and use no delay; all other
	/// battles get the VS page and a 2.5 second delay. The final packet is sent 0.3 seconds after
	/// that delay, so after 0.3 seconds for tutorials and 2.8 seconds otherwise.
	/// </summary>
	public void RequestBattleStart()
	{
		float delayTime = 0.0f;

		if( TSingleton<TutorialInfo>.Instance.IsCurTutorialTroop( ) )  
		{
			CSBattleObjectMgr.Instance.RequestChangeEntrust( false );
			PlayerPrefsInfo.Instance.SetBattleAutoState( false );
		}
		else
		{
			delayTime = 2.5f;

			bool IsEnableEffect = true;

			if( CSBattleObjectMgr.Instance.IsContinuous )
			{
				// In continuous battles the VS effect is left out on the last phase: with MaxPhase
				// 3, MaxPhase-1 is 2, so only CurPhase 2 disables it.
				long MaxPhase = CSBattleObjectMgr.Instance.MaxPhase-1;
				long CurPhase = CSBattleObjectMgr.Instance.CurrentPhase;

				if( MaxPhase == CurPhase )
				{
					IsEnableEffect = false;
				}
			}

			CSG5_3 VS_Page = (CSG5_3)TSingleton<UIPrefabManager>.Instance.UIOpen( "g5_3", true, false ); 
			VS_Page.InitUI();

			if( IsEnableEffect ) 
			{
				// The effect is played under VS_Page and then repositioned locally; VS_Page keeps
				// it through SetEffectObject only when OnPlay returned an object.
				GameObject vsObj = TSingleton<CSEffectManager>.Instance.OnPlay( "External/Effect/EFT_Battle/BattleStart/FX_VS_02", new Vector3( 0, 140.0f, 0 ), VS_Page.transform ); 
				
				if( vsObj != null )
				{
					vsObj.transform.localPosition = new Vector3(-6.0f, 100.0f, 0);
					VS_Page.SetEffectObject( vsObj ); 
				}
			}

			bool IsRepeat = CSBattleObjectMgr.Instance.IsRepeat;

			// Repeat battles force auto on and also save that choice, which is the saved auto
			// state GetAutoBattleState reads just below.
			if( IsRepeat )
			{
				CSBattleObjectMgr.Instance.RequestChangeEntrust( true );
				PlayerPrefsInfo.Instance.SetBattleAutoState( true );
			}
		}

		if( TSingleton<TutorialInfo>.Instance.IsCurTutorialTroop( ) == false )
		{
			CSBattle_UIManager.AUTO_BATTLE_STATE autoState = GetAutoBattleState();

			if( autoState != CSBattle_UIManager.AUTO_BATTLE_STATE.AUTO_DISABLE )
			{
				// CONTROL maps to manual and AUTO_ACTIVE to auto. An entrust request is sent only
				// when this differs from the current mode; otherwise the auto button on g5_1 is
				// just refreshed.
				bool auto_State = autoState == CSBattle_UIManager.AUTO_BATTLE_STATE.CONTROL ? false : true;

				if( auto_State != CSBattleObjectMgr.Instance.IsAutoBattle() )
				{
					CSBattleObjectMgr.Instance.RequestChangeEntrust( auto_State );
				}
				else
				{
					UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager( "g5_1" );

					if( uiManager != null )
						(uiManager as CSBattle_UIManager).OnUpdateAutoButton( autoState );
				}
			}
			else
			{
				// With AUTO_DISABLE no entrust request is sent; the g5_1 button is only refreshed
				// with that state.
				UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager( "g5_1" );

				if( uiManager != null )
					(uiManager as CSBattle_UIManager).OnUpdateAutoButton( autoState );
			}
		}
        SetIsWaitingDialogEnd( WaitingDialogEndState.None );

		var act_order = (long)ENUMLIST.BATTLE_ACTION_END;

		float localDelay = delayTime + 0.3f;
		LeanTween.delayedCall( localDelay, ( ) =>
		{
			BattleStartActEndedPacket( act_order );
		} );
		
		// Cleared last, so OnDrawTopObject will not run the first-turn branch again this battle;
		// OnBattleSceneLoaded sets it back for the next battle.
		m_isFirstTurn = false;
	}

	/// <summary>
	/// Two battle types disable auto battle in spring and autumn and return AUTO_DISABLE at once.
	/// Otherwise the saved player preference picks AUTO_ACTIVE or CONTROL. For PVP team battles,
	/// each call also reports a retention event, day or night by whether the server time is before
	/// 5 PM.
	/// </summary>
	CSBattle_UIManager.AUTO_BATTLE_STATE GetAutoBattleState()
	{
		CSBattle_UIManager.AUTO_BATTLE_STATE retValue = CSBattle_UIManager.AUTO_BATTLE_STATE.CONTROL;

		BattleDetailType detailType = CSBattleObjectMgr.Instance.GetBattleDetailType();

		if( BattleDetailType.RAID_GATE_CAVE == detailType )
		{
			long season = GlobalInfo.Instance.GetSeason();

			if((long)ENUMLIST.OUTSIDE_SPRING == season ||
			   (long)ENUMLIST.OUTSIDE_AUTUMN == season )
			{
				retValue = CSBattle_UIManager.AUTO_BATTLE_STATE.AUTO_DISABLE;

				return retValue;
			}
		}
		else if( BattleDetailType.INFINITE_UNIMPEDED == detailType )
		{
			long WTime = GlobalInfo.Instance.GetSeason();

			if((long)ENUMLIST.OUTSIDE_SPRING == WTime ||
			   (long)ENUMLIST.OUTSIDE_AUTUMN == WTime )
			{
				retValue = CSBattle_UIManager.AUTO_BATTLE_STATE.AUTO_DISABLE;

				return retValue;
			}
		}
		
		if( BattleDetailType.PVP_TEAM_BATTLE == detailType )
		{
			if( TSingleton<CSTimeManager>.Instance.IsPM5Before_ServerTime( ) )
			{
				TSingleton<SGIgawManager>.Instance.Retention( "act_pvp_live_day" );
			}
			else
			{
				TSingleton<SGIgawManager>.Instance.Retention( "act_pvp_live_night" );
			}
		}

		if( PlayerPrefsInfo.Instance.GetBattleAutoState( ) )
		{
			retValue = CSBattle_UIManager.AUTO_BATTLE_STATE.AUTO_ACTIVE;
		}
		else
		{
			retValue = CSBattle_UIManager.AUTO_BATTLE_STATE.CONTROL;
		}

		return retValue;
    }

    /// <summary>
    /// Builds the attacker's UI in the left slot. The skill list appears only under manual control,
    /// and nCurAttackerID records whose skills it lists.
    /// </summary>
    public override void SelectTargetAndSkillPar2( long attackerID, long AID )
	{
		MakeBattleObject( attackerID, CSBattleObjectMgr.PositionType.Left_1, CSBattleObjectMgr.EnterBattleObjectType.Side );
	
		if( !CSBattleObjectMgr.Instance.IsAutoBattle() )
		{
			CSBattleUIUpdator.Instance.nCurAttackerID = attackerID;
			CSBattleUIUpdator.Instance.MakeSkillListOnUpdator( attackerID );
		}
	}
	
	public override void MakeBattleObject( long commander_UID, CSBattleObjectMgr.PositionType positionType, CSBattleObjectMgr.EnterBattleObjectType enterType )
	{
		// UIDs of zero or below are rejected with an error log, and no UI is built for them.
		if( commander_UID <= 0 )
		{ 
			Debug.LogError( "CMD ID : 0" );
			return; 
		}
		
		CSBattleUIUpdator.Instance.MakeBattleCommanderUI( commander_UID, positionType );
		
		CSBattleUIUpdator.Instance.MakeBuffIcons ( commander_UID, positionType );
	}
	
	public override void DeleteBattleObjectOnDead( long commander_UID )
	{
		if( CSUtils.IsDebug() )
		{
			Debug.Log( "DeleteBattleObjectOnDead" + commander_UID );
		}

		CSBattleUIUpdator.Instance.SetActiveBattleIcon( commander_UID, false );
		CSBattleUIUpdator.Instance.InitBattacActionIcons( commander_UID );
	}
	
    //isClear == false : 기믹 적용을 위한 초기화  true : 완전 초기화, 죽었을 때 or 후퇴시 
	public override void ResetBattleObject( long commander_UID, bool isClear )
	{
		// UID 0 is ignored. Both values of isClear run the same steps: the commander UI is
		// deleted, the buff UI is hidden and any tooltip is closed.
		if( commander_UID == 0 )
		{
			return;
		}

		CSBattleUIUpdator.Instance.DeleteBattleCommanderUI( commander_UID );

        CSBattleUIUpdator.Instance.SetInvisibleBuffUI();

        UITooltip.Hide();
	}
	
	private void LoadLobbyScene( )
	{
	}

	/// <summary>
	/// Lays out one skill use from a decoded server message. It resolves the PSE_COVERCID value and
	/// self-targeting, then picks UI slots for attacker and target. CALL_ACTIVE results show a cast
	/// and complete after 2.5 seconds; any other result builds target sprites and starts the move
	/// animation. a_msg is changed in place (enterType, RealTargetCMDID, possibly TargetCMDID), and
	/// the same object goes to the delayed messages.
	/// </summary>
	public override void FireSkill( LanvoTra.SkillUSE_TMSG a_msg )
	{
		if( a_msg.IsSecondSkill == 0 )
		{
			CSBattleObjectMgr.Instance.CurbattleTurn ++; //턴 배후 공격시 추가증가 방지
		}

		CSBattleUIUpdator.Instance.UpdateSkillExplanationPopup( false );

		CSBattleUIUpdator.Instance.UpdateSkillSelectBattleIconInActive( a_msg.AttackerCMDID );

		CSBattleObjectMgr.Instance.CurSkillSuccessType = a_msg.intIsSucceed;
		
		long realTargetID = a_msg.TargetCMDID;
		a_msg.enterType = CSBattleObjectMgr.EnterBattleObjectType.Side;

		string skillName = CSVDataParser.Instance.GetKoreanName( "Skill_Active", "ASK_NAME", a_msg.SkillID );
		
		// When a PSE_COVERCID value is returned, the message switches to UpDown entry,
		// RealTargetCMDID takes that value and the guard state is read from its
		// COMMANDER_LIFESTATE; otherwise the guard state is 0.
		if( CSBattleObjectMgr.Instance.PopVarValue( (long)ENUMLIST.PSE_COVERCID, out realTargetID ) )
		{
			a_msg.enterType = CSBattleObjectMgr.EnterBattleObjectType.UpDown;
			a_msg.RealTargetCMDID = realTargetID;
			CSBattleObjectMgr.Instance.CurGuardState = ( CSPlayer.Instance.GetPlayerInfo( 0 ).GetPlayerData( realTargetID, (long)ENUMLIST.COMMANDER_LIFESTATE ) );
		}
		else
		{
			CSBattleObjectMgr.Instance.CurGuardState = 0;
			realTargetID = a_msg.TargetCMDID;
		}
	
		long askTargettype = CSVDataParser.Instance.GetCSVIntData( "Skill_Active", "ASK_TARGET", a_msg.SkillID );

		// Self-only skills point TargetCMDID at the attacker, so both paths below skip building a
		// separate target UI.
		if( OPTARGET.ONLY_MYSELF == (OPTARGET)askTargettype )
		{
			a_msg.TargetCMDID = a_msg.AttackerCMDID;
		}


		CSBattleUIUpdator.Instance.OnUpdateBattleIconEffect( a_msg.AttackerCMDID, a_msg.TargetCMDID ,a_msg.SkillID);
		
		CSBattleObjectMgr.PositionType firstPositionType;
		CSBattleObjectMgr.PositionType secondPositionType;
		
		// The attacker uses Left_1 or Right_4 by side. The target uses its side's buff slot
		// (LeftBuf_2 or RightBuf_3) for my-team skill types and the main slot otherwise. For
		// example, a left attacker casting a my-team skill on a left ally gets Left_1 and
		// LeftBuf_2.
		if( CSBattleObjectMgr.Instance.IsLeftCommander( a_msg.AttackerCMDID ) )
		{
			firstPositionType = CSBattleObjectMgr.PositionType.Left_1;
		}
		else
		{
			firstPositionType = CSBattleObjectMgr.PositionType.Right_4;
		}

		if( CSBattleObjectMgr.Instance.IsLeftCommander( a_msg.TargetCMDID ) )
		{
			if( CSBattleObjectMgr.Instance.IsMyTeamTargetType( askTargettype ) )
			{
				secondPositionType = CSBattleObjectMgr.PositionType.LeftBuf_2;
			}
			else
			{
				secondPositionType = CSBattleObjectMgr.PositionType.Left_1;
			}
		}
		else
		{
			if( CSBattleObjectMgr.Instance.IsMyTeamTargetType( askTargettype ) )
			{
				secondPositionType = CSBattleObjectMgr.PositionType.RightBuf_3;
			}
			else
			{
				secondPositionType = CSBattleObjectMgr.PositionType.Right_4;
			}
		}
		
		// nCurAttackerID always follows right-side attackers; left-side attackers update it only
		// in auto battle, and only on a first skill.
		if( CSBattleObjectMgr.Instance.IsLeftCommander( a_msg.AttackerCMDID ) == true ) //왼쪽 커맨더가 공격한 경우
		{
			if( CSBattleObjectMgr.Instance.IsAutoBattle() )
			{
			    if( a_msg.IsSecondSkill == 0 ) //오른쪽 배후공격인 경우, 무시
				{
					CSBattleUIUpdator.Instance.nCurAttackerID = a_msg.AttackerCMDID;
				}
			}
		}
		else
		{
			CSBattleUIUpdator.Instance.nCurAttackerID = a_msg.AttackerCMDID;
		}

		CSBattleUIUpdator.Instance.ShowSkillName( a_msg.SkillID );
					
		CSBattleUIUpdator.Instance.DeleteSkillListOnUpdator( );
		
		
		// CALL_ACTIVE deducts the cost up front and hands control back after a fixed 2.5 seconds
		// through SKILLUSE_AttackAni_Complete.
		if( a_msg.intIsSucceed == (int)AttackResultType.CALL_ACTIVE )
		{
			long usedBAct = CSVDataParser.Instance.GetCSVIntData( "Skill_Active", "ASK_USE_BACT", a_msg.SkillID );

			float skillSpeed = 2.5f;

	//사용했으니까 우선 빼준다.
			if( usedBAct >= 0 )
			{	
				// Non-negative costs are subtracted; for example, an ASK_USE_BACT of 3 adds -3. A
				// negative value is passed to UpdateBactBlueOnUIUpdator unchanged.
				CSBattleUIUpdator.Instance.PlusBactBlueOnUIUpdator( a_msg.AttackerCMDID, -usedBAct );	
			}
			else
			{
				CSBattleUIUpdator.Instance.UpdateBactBlueOnUIUpdator( a_msg.AttackerCMDID, usedBAct );
			}
			LeanTween.delayedCall( skillSpeed, () =>
			{
				BattleViewForDesign.Instance.OnMsg( LanvoTra.TMSG.TMSG_ID.SKILLUSE_AttackAni_Complete, a_msg );
			} );

			long ask_casting_yn = CSVDataParser.Instance.GetCSVIntData( "Skill_Active", "ASK_PROJECTILE", a_msg.SkillID );
			
			if( ask_casting_yn == 1 ) //투사체가 나감
			{
				BattleViewForDesign.Instance.PlayAnimation( a_msg.AttackerCMDID, "RangeAtkCast_01" );
			}
			else
			{
				BattleViewForDesign.Instance.PlayAnimation( a_msg.AttackerCMDID, "TacticAtkCast_01" );
			}
					
			BattleViewForDesign.Instance.BSEffect( a_msg, 2.0f, "casting", firstPositionType );

			MakeBattleObject( a_msg.AttackerCMDID, firstPositionType, CSBattleObjectMgr.EnterBattleObjectType.Side );
			if( a_msg.AttackerCMDID != a_msg.TargetCMDID && a_msg.TargetCMDID > 0 ) //자기 자신이면 Second Skill
			{
				MakeBattleObject( a_msg.TargetCMDID, secondPositionType, CSBattleObjectMgr.EnterBattleObjectType.Side );
			}
		}
		else
		{
			// Other results draw the target sprite first. My-team skill types use
			// MakeMyTeamSprites unless the target is the attacker or 0; other types use
			// MakeSprites in the target side's main slot.
			if( CSBattleObjectMgr.Instance.m_Battledata.IsMyTeamTargetType( askTargettype ) )
			{
				if( a_msg.AttackerCMDID != a_msg.TargetCMDID && a_msg.TargetCMDID != 0 ) //자기 자신이면 Second Skill
				{	
					CSBattleObjectMgr.Instance.MakeMyTeamSprites( a_msg.TargetCMDID, 0, a_msg.enterType );
				}
			}
			else
			{
				if( CSBattleObjectMgr.Instance.IsLeftCommander( a_msg.TargetCMDID ) == true )
				{
					CSBattleObjectMgr.Instance.MakeSprites( a_msg.TargetCMDID, 0, a_msg.enterType, CSBattleObjectMgr.PositionType.Left_1 );
				}
				else
				{
					CSBattleObjectMgr.Instance.MakeSprites( a_msg.TargetCMDID, 0, a_msg.enterType, CSBattleObjectMgr.PositionType.Right_4 );
				}
			}
						
			MakeBattleObject( a_msg.AttackerCMDID, firstPositionType, CSBattleObjectMgr.EnterBattleObjectType.Side );

			if( a_msg.AttackerCMDID != a_msg.TargetCMDID )
			{
				MakeBattleObject( a_msg.TargetCMDID, secondPositionType, CSBattleObjectMgr.EnterBattleObjectType.Side );
			}

			// Follow-up skills move at once; first skills start moving after 0.2 seconds.
			if( a_msg.IsSecondSkill != 0 )
			{
				BattleViewForDesign.Instance.OnMsg( LanvoTra.TMSG.TMSG_ID.SKILLUSE_MoveSecond, a_msg );
			}
			else
			{
				LeanTween.delayedCall( 0.2f, () =>
				{
					BattleViewForDesign.Instance.OnMsg( LanvoTra.TMSG.TMSG_ID.SKILLUSE_MoveFirst, a_msg );
				} );
			}

			if( a_msg.IsSecondSkill == 0 ) //Attacker 입장에서 한번만 빼줌. 배후공격인 경우, 코스트 연산(x).
			{   
				long usedBAct = CSVDataParser.Instance.GetCSVIntData( "Skill_Active", "ASK_USE_BACT", a_msg.SkillID );
				
				// The early return below ends FireSkill, but the move message is already sent or
				// scheduled by then, so only the cost step is skipped.
				CSBattleObject attacker_data = CSBattleObjectMgr.Instance.GetBattleObject(a_msg.AttackerCMDID);
				if( attacker_data != null )
				{
					if( attacker_data.LastBlueSiez < attacker_data.LastRedSize ) //기혈마비 중일 경우, 코스트 연산(x).
						return;
				}

				if( usedBAct >= 0 )
				{	
					CSBattleUIUpdator.Instance.PlusBactBlueOnUIUpdator( a_msg.AttackerCMDID, -usedBAct );	
				}
				else
				{
					CSBattleUIUpdator.Instance.UpdateBactBlueOnUIUpdator( a_msg.AttackerCMDID, usedBAct );
				}
			}
		}
	}
						
	/// <summary>
	/// At the end of a commander's action, the red gauge is updated, the attacker's UI is reset,
	/// and the sprites of both the attacker and RealTargetCMDID are reset. RealTargetCMDID holds
	/// the PSE_COVERCID value if FireSkill found one, otherwise the decoded TargetCMDID. Every call
	/// then reports FireSkillOrder and IsSecondSkill to the server and removes the skill-name UI.
	/// </summary>
	public override void SendRequestAniComplete( LanvoTra.SkillUSE_TMSG lmsg )
	{
		if( lmsg.IsLastAction != 0 ) //커맨더 액션의 마지막
		{
			CSBattleUIUpdator.Instance.UpdateBactRedOnUIUpdatorIFMinus( lmsg.AttackerCMDID );
			ResetBattleObject( lmsg.AttackerCMDID, false );
			CSBattleObjectMgr.Instance.ResetSprite( lmsg.AttackerCMDID );
			CSBattleObjectMgr.Instance.ResetSprite( lmsg.RealTargetCMDID );	
		}
		if( CSBattleObjectMgr.Instance.IsPVP() )
		{			
			CSBattleObjectMgr.Instance.SendAniCompleteToServer( lmsg.FireSkillOrder, lmsg.IsSecondSkill );
		}
		else
		{
			CSBattleObjectMgr.Instance.SendAniCompleteToServer( lmsg.FireSkillOrder, lmsg.IsSecondSkill );
		}

		DeleteSkillNameUI();
    }
		
	public void InitBattleCommanderUI( )
	{
		CSBattleUIUpdator.Instance.InitBattleCommanderUI( );
	}

	public void DeleteSkillNameUI()
	{
		CSBattleUIUpdator.Instance.DeleteSkillNameUI();
	}
	
	private void MakeActionListUI()
	{
	}

	public override void On3DCommanderClicked( long a_CMDUID )
	{
		
	}

	public override void UpdateBactRed( long a_Commander_UID )
	{
		CSBattleUIUpdator.Instance.UpdateBactRedOnUIUpdator( a_Commander_UID );
	}

	public override void UpdateBactBlue( long a_Commander_UID, long count )
	{
		CSBattleUIUpdator.Instance.UpdateBactBlueOnUIUpdator( a_Commander_UID, count );
	}
	
	public override void UpdateActionIconShake( long TargetID, float delayTime )
	{
		CSBattleUIUpdator.Instance.UpdateActionIconShake( TargetID, delayTime );
	}

	public override void DeleteBattleCommanderUI( long a_Commander_UID )
	{
		CSBattleUIUpdator.Instance.DeleteBattleCommanderUI( a_Commander_UID );
	}

	public void AttatchEffectToBattleIcon( long a_Commander_UID, CSBattleObjectMgr.BattleIconEffectType effectType )
	{
		CSBattleUIUpdator.Instance.AttatchEffectToBattleIcon( a_Commander_UID, effectType );
	}

	/// <summary>
	/// Removes the repeat-battle page g10_13, which BattleStartedOnUI opens for repeat battles.
	/// </summary>
	public override void OnBattleEnd( )
	{
        TSingleton<UIPrefabManager>.Instance.UIDelete("g10_13");
    }
}

/// <summary>
/// Holder for one battle action's parameters. The default constructor zeroes every number, enables
/// projectile events and leaves lastAniName null.
/// </summary>
public class BActionParameter
{
	public long AttackerAID;
	public long AttackerCMDID;
	public long TargetAID;
	public long TargetCMDID;
	public long RealTargetCMDID;
	public int SkillID;
	public int intIsSucceed;
	public int IsLastAction;
	public int IsSecondSkill;
	public int Amount;
	public int tempID;
	public int index;
	public int hittedCount;
	public int hittedMaxCount;
	public int attackAniNumber;
	public int ZoomInState;
	public bool IsProjectileEventEnable = true;
	public string lastAniName;

	public BActionParameter()
	{
		AttackerAID = 0;
		AttackerCMDID = 0;
		TargetAID = 0;
		TargetCMDID = 0;
		RealTargetCMDID = 0;
		SkillID = 0;
		intIsSucceed = 0;
		IsLastAction = 0;
		IsSecondSkill = 0;
		Amount = 0;
		tempID = 0;
		index = 0;
		hittedCount = 0;
		hittedMaxCount = 0;
		attackAniNumber = 0;
		ZoomInState = 0;
		IsProjectileEventEnable = true;
	}

	//복사 생성자
	public BActionParameter( BActionParameter existingBAOParam )
	{
		// Field-by-field copy of every member, lastAniName included.
		AttackerAID = existingBAOParam.AttackerAID;
		AttackerCMDID = existingBAOParam.AttackerCMDID;
		TargetAID = existingBAOParam.TargetAID;
		TargetCMDID = existingBAOParam.TargetCMDID;
		RealTargetCMDID = existingBAOParam.RealTargetCMDID;
		SkillID = existingBAOParam.SkillID;
		intIsSucceed = existingBAOParam.intIsSucceed;
		IsLastAction = existingBAOParam.IsLastAction;
		IsSecondSkill = existingBAOParam.IsSecondSkill;
		Amount = existingBAOParam.Amount;
		tempID = existingBAOParam.tempID;
		index = existingBAOParam.index;
		hittedCount = existingBAOParam.hittedCount;
		hittedMaxCount = existingBAOParam.hittedMaxCount;
		attackAniNumber = existingBAOParam.attackAniNumber;
		ZoomInState = existingBAOParam.ZoomInState;
		lastAniName = existingBAOParam.lastAniName;
        IsProjectileEventEnable = existingBAOParam.IsProjectileEventEnable;
	}
}

/*
 * Fills and animates the result screen shown after a one-on-one (MANTOMAN) battle, and runs the
 * automatic repeat loop for that mode. InitUIManager maps control names to callbacks that return
 * label text or an image key. OnMsg2 stores the battle result from the "g6_1" UI manager, and
 * several of those callbacks read that stored result. When CSBattleObjectMgr.IsRepeat is set,
 * OnOpenAct shows the repeat window and starts a countdown that ends by calling the repeat-button
 * handler. That handler checks the rest-time user variables and the order count before sending a
 * new match request. Every exit path goes through CancelRepeat, which clears the repeat fields
 * shared on CSBattleObjectMgr and stops the coroutines that were started by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using GameDefine;

//------------------------------------------------------------------------

public class CSG6_18 : CSBattleEndedManager
{
	/// <summary>
	/// Battle result read by the name, level and point callbacks. It is assigned in OnMsg2 and
	/// keeps its previous value if the "g6_1" manager is not found.
	/// </summary>
	BattleEnded_MANTOMAN m_battleResultInfo;
	//------------------------------------------------------------------------
	public CSG6_18( )
	{
		
	}

	//------------------------------------------------------------------------
	protected override void OnDestroy( )
	{
		//콜백함수 Clear
		Release( );
	}
	//------------------------------------------------------------------------
	protected override void InitUIManager( )
	{
		// Each entry maps a control name to a callback that returns a string plus a ScriptNameType
		// saying how to use it (image name, string, or None when the callback only changes the
		// control itself). Several g6_18 controls reuse callbacks named after g6_10 controls.
		SpecialControlHandler.Add( "g6_18_1_0_Title", new UIManager2.ProcessSpecialControlFn( Onxxx_ResultTitleImage ) );
		SpecialControlHandler.Add( "g6_18_1_2_2_Name", new UIManager2.ProcessSpecialControlFn( Onxxx_g6_10_1_2_2_Name ) );
		SpecialControlHandler.Add( "g6_18_1_2_3_Level", new UIManager2.ProcessSpecialControlFn( Onxxx_g6_10_1_2_3_Level ) );
		SpecialControlHandler.Add( "g6_18_2_0_0_Point", new UIManager2.ProcessSpecialControlFn( Onxxx_g6_10_2_1_1_Point ) );
		SpecialControlHandler.Add( "g6_18_2_2_0_Name", new UIManager2.ProcessSpecialControlFn( Onxxx_g6_10_2_3_1_Name ) );
		SpecialControlHandler.Add( "g6_18_2_2_1_Value", new UIManager2.ProcessSpecialControlFn( Onxxx_g6_10_2_3_2_Value ) );
		SpecialControlHandler.Add( "g6_18_3_0_1_Name", new UIManager2.ProcessSpecialControlFn( Onxxx_g6_10_4_1_2_Name ) );
		SpecialControlHandler.Add("g6_18_3_1_1_Name", new UIManager2.ProcessSpecialControlFn( Onxxx_g6_10_4_2_2_Name ));
		SpecialControlHandler.Add("g6_18_3_2_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_18_3_2_1_Name));

		// Callbacks for the repeat window and its children. Most of them return empty text when
		// IsRepeat is off.
		SpecialControlHandler.Add( "g6_18_5_Window", new UIManager2.ProcessSpecialControlFn( Onxxx_g6_18_5_Window ) );
		SpecialControlHandler.Add( "g6_18_5_1_0_Label", new UIManager2.ProcessSpecialControlFn( Onxxx_g6_18_5_1_0_Label ) );
		SpecialControlHandler.Add( "g6_18_5_1_1_Label", new UIManager2.ProcessSpecialControlFn( Onxxx_g6_18_5_1_1_Label ) );
		SpecialControlHandler.Add( "g6_18_5_1_2_Label", new UIManager2.ProcessSpecialControlFn( Onxxx_g6_18_5_1_2_Label ) );
		SpecialControlHandler.Add( "g6_18_5_2_1_BG", new UIManager2.ProcessSpecialControlFn( Onxxx_g6_18_5_2_1_BG ) );
		SpecialControlHandler.Add( "g6_18_5_2_0_Label", new UIManager2.ProcessSpecialControlFn( Onxxx_g6_18_5_2_0_Label ) );

		InitButtonHandler( );
		InitToggleHandler( );
	}
	//------------------------------------------------------------------------
	public override void OnMsg2( string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par )
	{
		// The result is fetched before the message is passed to the base class. The direct cast
		// throws if the "g6_1" manager is not a CSG6_1, or if its result is not a
		// BattleEnded_MANTOMAN.
		UIManager2 tgo = TSingleton<UIPrefabManager>.Instance.GetUIManager( "g6_1" );

		if( tgo != null )
		{
			m_battleResultInfo = (BattleEnded_MANTOMAN)( ( CSG6_1 )tgo ).GetBattleEnded( );
		}

		base.OnMsg2( a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par );
	}
	//------------------------------------------------------------------------
	public override void OnOpenAct()
	{
		// Timeline: the top panel grows from 0 to 0.3 s. The center panel waits 0.3 s and then
		// grows for another 0.3 s, so both are settled at 0.6 s.
		float fTotalDelay = 0.0f;
		float fForRatio = 0.3f;
		float fRefreshListRatio = 0.3f;

		Transform topUI = GetUIGameObject( "g6_18_1_TopUI" );
		Transform centerUI = GetUIGameObject( "g6_18_2_CenterUI" );

		// A starting scale of (2, 0, 0) makes the panel start flat and doubled in width. It then
		// tweens to (1, 1, 1).
		topUI.localScale = new Vector3( 2.0f, 0.0f, 0.0f );
		LeanTween.scale( topUI.gameObject, Vector3.one, fForRatio );
		fTotalDelay += fForRatio;

		centerUI.localScale = new Vector3( 2.0f, 0.0f, 0.0f );
		LeanTween.scale( centerUI.gameObject, Vector3.one, fRefreshListRatio ).setDelay( fTotalDelay );
		fTotalDelay += fRefreshListRatio;


		GameObject repeatUI = GetGameObject( "g6_18_5_Window" );
		if( repeatUI )
		{
			// The window is shown only while a repeat run is active. Its children are refreshed
			// before the countdown starts.
			if( CSBattleObjectMgr.Instance.IsRepeat )
			{	
				repeatUI.SetActive( true );
				RefreshChildren( repeatUI );
				// Started by name so that the StopCoroutine("RepeatCountCoroutine") call in
				// CancelRepeat can stop it.
				StartCoroutine( "RepeatCountCoroutine" );
			}
			else
			{
				repeatUI.SetActive( false );
			}
		}
	}
	//------------------------------------------------------------------------
	protected void InitButtonHandler( )
	{
		EventButtonAdder( "g6_18_3_0_Lobby", "OnClick_g6_10_4_1_Lobby" );
		EventButtonAdder( "g6_18_3_1_Prev", "OnClick_g6_10_4_2_Prev" );
		EventButtonAdder( "g6_18_3_2_Repeat", "OnClick_RepeatBtn" );
		EventButtonAdder( "g6_18_5_3_StopBtn", "OnClick_RepeatStopBtn" );
	}

	//------------------------------------------------------------------------
	protected void InitToggleHandler( )
	{
		// The trailing 0 is delivered to OnChangeDefeatCheckToggle as a_Param, which ignores it.
		EventToggleAdder( "g6_18_5_2_1_BG", "OnChangeDefeatCheckToggle", 0 );
	}

	//------------------------------------------------------------------------
	protected override void OnExitBattle( )
	{
		// Leaving the battle ends any repeat run before returning to the lobby city.
		CancelRepeat( );
		TSingleton<CSSceneManager>.Instance.ChangeScene( eGameScene.LOBBY, GameSceneSub.GSS_Lobby_City );
	}

	//------------------------------------------------------------------------
	private void OnClick_g6_10_4_1_Lobby( )
	{
		CancelRepeat( );
		//로비로 이동
		TSingleton<CSSceneManager>.Instance.ChangeScene( eGameScene.LOBBY, GameSceneSub.GSS_Lobby_City );
	}
	//------------------------------------------------------------------------
	private void OnClick_g6_10_4_2_Prev()
	{
		CancelRepeat( );
		// Goes back to the lobby with the BATTLE_END_MANTOMAN sub-scene instead of the city, again
		// after clearing the repeat state.
		TSingleton<CSSceneManager>.Instance.ChangeScene( eGameScene.LOBBY, GameSceneSub.GSS_BATTLE_END_MANTOMAN );
	}
	//------------------------------------------------------------------------
	private void OnClick_RepeatBtn()
	{
		// Both user variables go through CSTimeManager.IsRestTime. A request is sent only when the
		// start check is false and the end check is true. Start true gives the NOT_MTMING message,
		// and so do start false with end false.
		long lNightStart = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue( (int)eGVAR.UserVar_RestForNoticeStart );
		long lNightEnd = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue( (int)eGVAR.UserVar_RestForNoticeEnd );

		bool bNightStart = TSingleton<CSTimeManager>.Instance.IsRestTime( lNightStart );
		bool bNightEnd = TSingleton<CSTimeManager>.Instance.IsRestTime( lNightEnd );

		if( bNightStart )
		{
			MsgSystem2.Instance.OnMessage( "TEXTBOX_LACK_NOT_MTMING" );
			return;
		}
		else if( bNightStart == false && bNightEnd )
		{
			long lCubeCount = 1;
			// At least one order is required. With 0 orders the LACK_MANTOMANORDER message is
			// shown and nothing is sent.
			long lCurCubeCount = CSPlayer.Instance.GetMyManToManOrder();
			if( lCurCubeCount >= lCubeCount )
			{
				// Stops the countdown and the dot animation (and any other coroutine on this
				// behaviour) before the new match request is sent.
				StopAllCoroutines( );
				TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_MANTOMAN_BIN( );
			}
			else
			{
				MsgSystem2.Instance.OnMessage( "TEXTBOX_LACK_MANTOMANORDER" );
			}
			return;
		}
		else
		{
			MsgSystem2.Instance.OnMessage( "TEXTBOX_LACK_NOT_MTMING" );
			return;
		}


	}
	//------------------------------------------------------------------------
	private void OnClick_RepeatStopBtn()
	{
		GameObject repeatUI = GetGameObject( "g6_18_5_Window" );
		if( repeatUI )
		{
			// Hiding the window and cancelling together leaves the screen with no repeat state and
			// no running coroutines.
			repeatUI.SetActive( false );
			CancelRepeat( );
		}
	}
	//------------------------------------------------------------------------
	private void OnChangeDefeatCheckToggle( int a_Param, GameObject a_GO )
	{
		if( a_GO != null )
		{
			UIToggle toggle = a_GO.GetComponent<UIToggle>( );
			if ( toggle != null )
			{
				// Writes the toggle state straight into the shared manager. CancelRepeat later
				// resets it to false.
				CSBattleObjectMgr.Instance.IsDefeatCheck = toggle.value;
			}
		}
	}
	// 리소스
	//------------------------------------------------------------------------
	string Onxxx_ResultTitleImage( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		// Returns a resource key with the ImageName type, so the caller treats it as an image
		// rather than as text.
		a_ResultType = ScriptNameType.ImageName;
		string rValue = string.Empty;

		rValue = "LOCALIZE_BattleResult_1005";

		return rValue;
	}

	//------------------------------------------------------------------------
	string Onxxx_g6_10_1_2_1_Title( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG6_10__1");
	}

	//------------------------------------------------------------------------
	string Onxxx_g6_10_1_2_2_Name( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.StringName;
		string rValue = string.Empty;

		// When targetAID is 0 or negative, no lookup is made and the label stays empty.
		long lAID = m_battleResultInfo.targetAID;
		if ( lAID > 0L ){
			rValue = CSUsersInfo.Instance.GetPlayerName( lAID ); 
		}

		return rValue;
	}

	//------------------------------------------------------------------------
	string Onxxx_g6_10_1_2_3_Level( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.StringName;
		string rValue = string.Empty;

		long lAID = m_battleResultInfo.targetAID;
		if ( lAID > 0L ){
			// Shown as "Lv. 12" only when both the AID and the looked-up level are positive;
			// otherwise empty.
			long lLevel = CSUsersInfo.Instance.GetPlayerLevel( lAID ); 
			if ( lLevel > 0L )
				rValue = "Lv. " + lLevel.ToString( );

		}
		return rValue;
	}
	//------------------------------------------------------------------------
	string Onxxx_g6_10_2_1_1_Point( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG6_10__2");
	}
	//------------------------------------------------------------------------
	string Onxxx_g6_10_2_1_2_Rank( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG6_10__3");
	}
	//------------------------------------------------------------------------
	string Onxxx_g6_10_2_3_1_Name( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG6_10__4");
	}
	//------------------------------------------------------------------------
	string Onxxx_g6_10_2_3_2_Value( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.StringName;
		string rValue = string.Empty;

		// A gain of 1500 gives "+1,500", using the current culture's group separator. Zero or
		// negative gains both show "-".
		long lPoint = m_battleResultInfo.gainPoint; 
		if( lPoint > 0 )
		{
			rValue = string.Format( "+{0:N0}", lPoint );
		}
		else
		{
			rValue = "-";
		}
		return rValue;
	}
	//------------------------------------------------------------------------
	string Onxxx_g6_10_2_4_1_Name( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG6_10__5");
	}
	//------------------------------------------------------------------------
	string Onxxx_g6_10_2_4_2_Value( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.StringName;
		string rValue = string.Empty;
		 
		// Negative values give an empty string; 0 gives "0".
		long lPoint = m_battleResultInfo.curPoint;

		if( lPoint >= 0 )
		{
			rValue = string.Format( "{0:N0}", lPoint );
		}
		
		return rValue;
	}
	//------------------------------------------------------------------------
	string Onxxx_g6_10_2_5_1_Value( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.StringName;
		string rValue = string.Empty;

		// Values from 1 to 100 are shown with a localized suffix. Anything else switches to a
		// fallback text.
		long winRose = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10052);
		
		if( 0 < winRose && winRose <= 100 )
		{
			rValue = winRose.ToString();
			rValue += CSUtils.GetLocalString("CSG6_16__11");
		}
		else
		{
			UILabel label = a_GO.GetComponent<UILabel>();
			if( label )
			{
				// These style changes stay on the label after the call; the in-range branch does
				// not reset them.
				label.fontSize = 26;
				label.pivot = UIWidget.Pivot.Center;
			}
			
			rValue = CSUtils.GetLocalString("CSG6_10__7");
		}

		return rValue;
	}
	//------------------------------------------------------------------------
	string Onxxx_g6_10_4_1_2_Name( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG6_10__8");
	}
	//------------------------------------------------------------------------
	string Onxxx_g6_10_4_2_2_Name( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG6_18__1");
	}

	//------------------------------------------------------------------------
	string Onxxx_g6_18_3_2_1_Name( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG6_18__2");
	}

	//------------------------------------------------------------------------
	string Onxxx_g6_18_5_Window( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		// None is returned because this callback only hides the window when no repeat run is
		// active.
		a_ResultType = ScriptNameType.None;
		string rValue = string.Empty;

		if( CSBattleObjectMgr.Instance.IsRepeat == false )
		{
			a_GO.SetActive(false);
		}

		return rValue;
	}

	//------------------------------------------------------------------------
	string Onxxx_g6_18_5_1_0_Label( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		resultType = ScriptNameType.StringName;
		string returnValue = string.Empty;

		// 연속 전투 메시지
		if( CSBattleObjectMgr.Instance.IsRepeat == true )
		{
			returnValue = CSUtils.GetLocalString("CSG10_13__1");
		}
		
		return returnValue;
	}

	//------------------------------------------------------------------------
	string Onxxx_g6_18_5_1_1_Label( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		resultType = ScriptNameType.None;

		if( CSBattleObjectMgr.Instance.IsRepeat == true )
		{
			// The previous animation is stopped first, so refreshing the label again does not
			// stack a second dot loop.
			StopCoroutine( "ContinueCoroutine" );
			StartCoroutine( "ContinueCoroutine", cgo );
		}

		return string.Empty;
	}

	//------------------------------------------------------------------------
	string Onxxx_g6_18_5_1_2_Label( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		resultType = ScriptNameType.StringName;
		StringBuilder stringBuilder = new StringBuilder( );

		// 연속 전투 횟수
		if( CSBattleObjectMgr.Instance.IsRepeat == true )
		{
			// Counts the current run from 1. With MaxRepeat 10 and RepeatRemain 10 the label reads
			// "1/10"; with RepeatRemain 1 it reads "10/10".
			long curCount = CSBattleObjectMgr.Instance.MaxRepeat - CSBattleObjectMgr.Instance.RepeatRemain + 1;
			stringBuilder.Append( curCount );
			stringBuilder.Append( "/" );
			stringBuilder.Append( CSBattleObjectMgr.Instance.MaxRepeat );
		}

		return stringBuilder.ToString( );
	}

	//------------------------------------------------------------------------
	string Onxxx_g6_18_5_2_0_Label( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		// The text is set on every call, whatever the repeat state.
		resultType = ScriptNameType.StringName;
		string returnValue = string.Empty;

		//패배 시 체크 문구
		returnValue = CSUtils.GetLocalString("CSG6_18__3");
		
		return returnValue;
	}

	//------------------------------------------------------------------------
	string Onxxx_g6_18_5_2_1_BG( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		// Mirrors the shared IsDefeatCheck flag onto the toggle each time the control is
		// refreshed, so the toggle matches the flag even if another screen changed it.
		resultType = ScriptNameType.None;
		string returnValue = string.Empty;

		//체크 여부에 따른 On/Off 값 설정
		if( CSBattleObjectMgr.Instance.IsDefeatCheck )
		{
			TSingleton<CSUtilManager>.Instance.ToggleOn( cgo, 0, 0 );
		}
		else
		{
			TSingleton<CSUtilManager>.Instance.ToggleOff( cgo, 0, 0 );
		}

		return returnValue;
	}

	//------------------------------------------------------------------------
	IEnumerator ContinueCoroutine( GameObject a_GO )
	{
		// Every 0.2 s the label is set to curCount dots and curCount is then advanced. The text
		// cycles "", ".", "..", "..." and then back to "" after 3 resets the count.
		long curCount = 0;
		long maxCount = 3;

		UILabel label = a_GO.GetComponent<UILabel>( );
		if( label != null )
		{
			while( true )
			{
				// Unity's null check is also true for a destroyed object, so the loop ends once
				// the label or its GameObject is destroyed. Otherwise it runs until it is stopped
				// by name.
				if( a_GO != null && label != null )
				{
					yield return new WaitForSeconds( 0.2f );

					label.text = string.Empty;

					if( curCount > 0 )
					{
						for( int i = 0; i < curCount; ++i )
						{
							label.text += ".";
						}
					}

					if( curCount >= maxCount )
					{
						curCount = 0;
					}
					else
					{
						++curCount;
					}
				}
				else
				{
					break;
				}
			}
		}

		yield return null;
	}

	//------------------------------------------------------------------------
	IEnumerator RepeatCountCoroutine( )
	{
		// Waits one second per count. With a count of 5, the repeat handler runs after about 5 s;
		// a count of 0 or less calls it on the first step.
		long count = CSReadOnly.DEF_WORLD_BATTLE_END_SEARCH_COUNT;

		while( count > 0 )
		{
			count--;
			yield return new WaitForSeconds( 1.0f );
		}

		// The automatic path runs the same rest-time and order checks as a manual press. If those
		// checks fail, a message is shown and this coroutine does not try again.
		OnClick_RepeatBtn( );

		yield return null;	
	}
	
	//------------------------------------------------------------------------
	void CancelRepeat( )
	{
		// Resets all four shared repeat fields, so later screens see repeat mode as off with zero
		// counts.
		CSBattleObjectMgr.Instance.IsRepeat = false;
		CSBattleObjectMgr.Instance.IsDefeatCheck = false;
		CSBattleObjectMgr.Instance.RepeatRemain = 0;
		CSBattleObjectMgr.Instance.MaxRepeat = 0;

		// Stopping by name only reaches coroutines that were started by name on this behaviour, as
		// both of these are.
		StopCoroutine( "RepeatCountCoroutine" );
		StopCoroutine( "ContinueCoroutine" );
	}
}

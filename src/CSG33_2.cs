/*
 * Plays back a replay's quest dialogue one line at a time and returns to the g33_1 screen when the
 * sequence ends, is skipped past its last group, or is quit. OnOpenUI builds the playback state: a
 * list of replay TIDs, a nested map from message group (GID) to message TIDs to the replay each
 * came from, and the current GID/TID pair to show first. Each refresh sends the current TID to
 * "uimainroot" as an UI_UPDATE_IN_CHILDRENS message. The special-control handlers registered in
 * InitUIManager read it back as keyValue and return sprite names, label strings or positions from
 * the QuestMessage table. The click handlers move the GID/TID cursor through the map and send the
 * next refresh, or close the screen.
 */
using UnityEngine;
using System.Collections.Generic;

using LanvoTra;

/////////////////////////////////////////////////////////////
// CSG33_2

public class CSG33_2 : UIManager2 {

	#region member variables

	/// <summary>
	/// Replay TID passed to OnOpenUI; the skip button hands it to OnCloseUI once no later group
	/// remains.
	/// </summary>
	long									m_ReplayTID = 0L;

	/// <summary>
	/// Cursor into m_DicQuestMessageGID: the group key whose messages are being shown. It is paired
	/// with m_QuestMessageTID, and the next/skip logic expects this key to exist in the map.
	/// </summary>
	long									m_QuestMessageGID = 0L;
	long									m_QuestMessageTID = 0L;

	/// <summary>
	/// Group GID -&gt; (message TID -&gt; replay TID the message was collected from). Next and skip
	/// walk it in dictionary enumeration order, so that order defines playback order. The inner
	/// value lets quit close to the replay entry of the line on screen.
	/// </summary>
	Dictionary<long, Dictionary<long, long>> m_DicQuestMessageGID = new Dictionary<long, Dictionary<long, long>>();

	/// <summary>
	/// Typewriter taken from the text label on its first refresh and kept for the life of the
	/// screen, so SetReadSpeed can change the speed of text that is already typing.
	/// </summary>
	TypewriterEffect						m_TypeWriterCT = null;

	int										m_SpeedInterval = 2;		// 속도 증/감 값
	int										m_SpeedMax = 36;			// 속도 최대 값 30 + @
	int										m_SpeedMin = 4;				// 속도 최소 값 30 - @
	#endregion member variables
	#region Protected

	/// <summary>
	/// Release is the only teardown here; the handlers and playback state need no separate cleanup
	/// in this class.
	/// </summary>
	protected override void OnDestroy()
	{
		Release();
	}

	#endregion Protected


	#region Override

	/// <summary>
	/// Each key is a control name; the UI framework calls the matching handler on refresh with the
	/// current message TID. Most handlers return string.Empty for keyValue &lt;= 0 or for the other
	/// side's direction, so one refresh updates every panel consistently.
	/// </summary>
	protected override void InitUIManager()
	{
		// x bg
		SpecialControlHandler.Add( "g33_2_0_BG", new ProcessSpecialControlFn( Onxxx_g33_2_0_BG ) );

		// left
		SpecialControlHandler.Add( "g33_2_1_LeftUI", new ProcessSpecialControlFn( Onxxx_g33_2_1_LeftUI ) );
		SpecialControlHandler.Add( "g33_2_1_1_1_Icon", new ProcessSpecialControlFn( Onxxx_g33_2_1_1_1_Icon ) );
		SpecialControlHandler.Add( "g33_2_1_3_0_BG", new ProcessSpecialControlFn( Onxxx_g33_2_1_3_0_BG ) );
		SpecialControlHandler.Add( "g33_2_1_3_1_Name", new ProcessSpecialControlFn( Onxxx_g33_2_1_3_1_Name ) );
		SpecialControlHandler.Add( "g33_2_1_4_LeftUIBG", new ProcessSpecialControlFn( Onxxx_g33_2_1_4_LeftUIBG ) );

		// right
		SpecialControlHandler.Add( "g33_2_2_RightUI", new ProcessSpecialControlFn( Onxxx_g33_2_2_RightUI ) );
		SpecialControlHandler.Add( "g33_2_2_1_1_Icon", new ProcessSpecialControlFn( Onxxx_g33_2_2_1_1_Icon ) );
		SpecialControlHandler.Add( "g33_2_2_3_0_BG", new ProcessSpecialControlFn( Onxxx_g33_2_2_3_0_BG ) );
		SpecialControlHandler.Add( "g33_2_2_3_1_Name", new ProcessSpecialControlFn( Onxxx_g33_2_2_3_1_Name ) );
		SpecialControlHandler.Add( "g33_2_2_4_RightUIBG", new ProcessSpecialControlFn( Onxxx_g33_2_2_4_RightUIBG ) );

		// center
		SpecialControlHandler.Add( "g33_2_3_CenterUI", new ProcessSpecialControlFn( Onxxx_g33_2_3_CenterUI ) );
		SpecialControlHandler.Add( "g33_2_3_1_0_BG", new ProcessSpecialControlFn( Onxxx_g33_2_3_1_0_BG ) );
		SpecialControlHandler.Add( "g33_2_3_1_1_Text", new ProcessSpecialControlFn( Onxxx_g33_2_3_1_1_Text ) );

		// bottom
		SpecialControlHandler.Add( "g33_2_4_1_SkipBtn", new ProcessSpecialControlFn( Onxxx_g33_2_4_1_SkipBtn ) );
		SpecialControlHandler.Add( "g33_2_4_1_1_Name", new ProcessSpecialControlFn( Onxxx_g33_2_4_1_1_Name ) );
		SpecialControlHandler.Add( "g33_2_4_2_1_Name", new ProcessSpecialControlFn( Onxxx_g33_2_4_2_1_Name ) );

		// Click bindings are added after the special-control handlers; the background and the two
		// bottom buttons are the only click targets wired here.
		InitButtonHandler();
	}

	// CSMessage Call 처리해줄 곳. ()
	public override void OnMsg2( string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par )
	{
		base.OnMsg2( a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par );
	}

	/// <summary>
	/// The background uses OnClick_Common, so a tap anywhere outside the buttons advances the
	/// dialogue.
	/// </summary>
	protected void InitButtonHandler()
	{
		// x bg
		EventButtonAdder( "g33_2_0_BG", "OnClick_Common" );

		// bottom
		EventButtonAdder( "g33_2_4_1_SkipBtn", "OnClick_g33_2_4_1_SkipBtn" );
		EventButtonAdder( "g33_2_4_2_QuitBtn", "OnClick_g33_2_4_2_QuitBtn" );
	}
	/// <summary>
	/// Back goes to the chapter select screen instead of returning to g33_1 the way OnCloseUI does.
	/// </summary>
	public override void OnBackButton()
	{
		TSingleton<UIPrefabManager>.Instance.UIOpen( "g2_12", true, false );				// 챕터 선택창 GotoUI
	}

	#endregion Override

	#region Private

	#region Property


	#endregion Property


	#region Function

	/// <summary>
	/// Changes the shared typing speed by a_Speed and rejects any result outside [m_SpeedMin,
	/// m_SpeedMax]. For example, at 34 a +2 step gives 36, which is accepted; the next +2 gives 38,
	/// so nothing changes. At 6 a -2 step gives 4, which is accepted; the next -2 gives 2, which is
	/// refused.
	/// </summary>
	void SetReadSpeed( int a_Speed )
	{
		// The speed is kept in CSUtilManager rather than locally, so it carries over to the next
		// line's typewriter and to later openings of this screen.
		int _Speed = TSingleton<CSUtilManager>.Instance.CharsPerSecond + a_Speed;

		if( _Speed <= m_SpeedMax && _Speed >= m_SpeedMin )
		{
			// 원본 중 / 하 출력 속도에 영향을 받게 한다.
			if( m_TypeWriterCT != null )
				m_TypeWriterCT.charsPerSecond = _Speed;

			// The global value is written even when no typewriter is cached yet;
			// Onxxx_g33_2_3_1_1_Text reads it when it sets up the first line.
			TSingleton<CSUtilManager>.Instance.CharsPerSecond = _Speed;
		}
	}
	// x bg
	void OnClick_Common()
	{
		// IsNextQuestMessage and SetNextQuestMessage walk the same way, so the check and the move
		// agree on whether a next line exists.
		if( IsNextQuestMessage() == true )
		{
			// Moves the cursor first, so the refresh below sends the new TID.
			SetNextQuestMessage();
			// quest message
			TSingleton<UIPrefabManager>.Instance.SendMsg( "uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0L, m_QuestMessageTID, this.gameObject.name );
		}
		else
		{
			// Tapping past the final line only deletes this UI; unlike skip and quit, it does not
			// reopen g33_1.
			TSingleton<UIPrefabManager>.Instance.UIDelete( this.gameObject.name );
		}
	}

	// skip
	void OnClick_g33_2_4_1_SkipBtn()
	{
		// Set only when a following group with at least one TID is found; otherwise the screen
		// closes.
		bool _CompleteNext = false;

		// 1. 투영중인 글에 다음 Group 있는지 체크
		Dictionary<long, Dictionary<long, long>>.Enumerator iter1 = m_DicQuestMessageGID.GetEnumerator();
		while( iter1.MoveNext() )
		{
			long _QuestMessageGIDKey = iter1.Current.Key;

			// The second MoveNext in the condition steps to the group after the current one. The
			// loop then keeps going, but it cannot match again, because the updated GID is already
			// behind the enumerator.
			if( m_QuestMessageGID == _QuestMessageGIDKey && iter1.MoveNext() == true )
			{
				m_QuestMessageGID = iter1.Current.Key;

				// Only the first TID of the new group is taken; the break exits after one step. An
				// empty group leaves _CompleteNext false, so the screen closes.
				Dictionary<long, long>.Enumerator iter2 = m_DicQuestMessageGID[ m_QuestMessageGID ].GetEnumerator();
				while( iter2.MoveNext() )
				{
					m_QuestMessageTID = iter2.Current.Key;
					_CompleteNext = true;
					break;
				}
			}
		}

		// 2. 있다면 다음 Group 처음 TID 출력
		if( _CompleteNext == true )
		{
			// quest message
			TSingleton<UIPrefabManager>.Instance.SendMsg( "uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0L, m_QuestMessageTID, this.gameObject.name );
		}
		// 3. 없다면 닫기
		else
		{
			// The skip path closes using the replay passed to OnOpenUI, not the replay of the
			// current line.
			OnCloseUI( m_ReplayTID );
		}
	}

	// quit
	void OnClick_g33_2_4_2_QuitBtn()
	{
		// Each level is checked before indexing, so a cursor that points outside the map makes
		// quit do nothing rather than throw.
		if( m_DicQuestMessageGID != null && m_DicQuestMessageGID.ContainsKey( m_QuestMessageGID ) == true && m_DicQuestMessageGID[ m_QuestMessageGID ] != null && m_DicQuestMessageGID[ m_QuestMessageGID ].ContainsKey( m_QuestMessageTID ) == true )
		{
			// Uses the replay TID stored for the current line, so g33_1 reopens at the stage this
			// line came from.
			OnCloseUI( m_DicQuestMessageGID[ m_QuestMessageGID ][ m_QuestMessageTID ] );
		}
	}

	// low
	void OnClick_g33_2_4_3_LowerBtn()
	{
		// Slows typing by one step; see SetReadSpeed for the range.
		SetReadSpeed( -m_SpeedInterval );
	}

	// upper
	void OnClick_g33_2_4_4_UpperBtn()
	{
		SetReadSpeed( m_SpeedInterval );
	}

	// x bg
	string Onxxx_g33_2_0_BG( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		// default
		resultType = ScriptNameType.None;

		// Without a positive TID the background keeps whatever alpha it had before.
		if( keyValue > 0L )
		{
			long _QuestMessageTID = keyValue;

			// The value is treated as 0–255 and mapped to 0–1 below. For example, 128 / 255f gives
			// about 0.502, and 255 gives 1.
			long _Alpha = CSVDataParser.Instance.GetIntData( "QuestMessage", "QUEST_MSG_ALPHA", _QuestMessageTID );		// 화면 Alpha 

			UISprite _uiSprite = cgo.GetComponent<UISprite>();
			if( _uiSprite != null )
			{
				// long divided by float gives float division, so the value is not truncated to 0
				// or 1.
				_uiSprite.alpha = _Alpha / 255f;																			// UISprite
			}

			UIButton _uiButton = cgo.GetComponent<UIButton>();
			if( _uiButton != null )
			{
				// The button colours are forced to the same alpha. This keeps the button's own
				// state transitions from overriding the sprite alpha set above.
				_uiButton.hover.a = _Alpha / 255f;																			// UIButton : hover
				_uiButton.pressed.a = _Alpha / 255f;																		// pressed
				_uiButton.disabledColor.a = _Alpha / 255f;																	// disabled
				_uiButton.defaultColor = new Color( 1f, 1f, 1f, _Alpha / 255f );											// default
			}
		}

		return string.Empty;
	}

	// - left ---------------------------------------------------------------------------------------------
	// left ui - disable / enable
	string Onxxx_g33_2_1_LeftUI( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		// default
		resultType = ScriptNameType.None;

		// The left panel is moved only when the line's QUEST_MSG_CONTROL is LEFT; the right-side
		// handler acts only on RIGHT lines.
		if( keyValue > 0L )
		{
			long _QuestMessageTID = keyValue;

			if( GetQuestMessageDirection( _QuestMessageTID ) == (long)QUEST_MSG_CONTROL.LEFT )
			{
				// left : enable
				if( cgo != null )
				{
					// Stops any slide from the previous line before repositioning, so a quick tap
					// cannot leave two tweens fighting over x.
					LeanTween.cancel( cgo );

					// When commander animation is NONE, the panel snaps straight to its resting x
					// of 0.
					if( GetQuestMessageCommanderAnimation( _QuestMessageTID ) == (long)QUEST_CMD_ANIMATION.NONE )
					{
						cgo.transform.localPosition = new Vector3( 0f, 0f, 0f );
					}
					else
					{
						// Starts 100 units left of rest and slides to 0 in 0.1 s. The right panel
						// uses +100 and 0.2 s.
						cgo.transform.localPosition = new Vector3( -100f, 0f, 0f );									// left move : 최초 0.2 시점 보류
						LeanTween.moveLocalX( cgo, 0f, 0.1f );
					}
				}
			}
		}

		return string.Empty;
	}

	// left champ icon
	string Onxxx_g33_2_1_1_1_Icon( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		// The returned name is applied as an image, because resultType is ImageName; it stays
		// empty for right-side lines or when keyValue <= 0.
		resultType = ScriptNameType.ImageName;
		string _ImageName = string.Empty;

		if( keyValue > 0L )
		{
			long _QuestMessageTID = keyValue;

			// This direction check is the same one the panel, frame, name and background handlers
			// use, so all left-side parts follow one column.
			if( GetQuestMessageDirection( _QuestMessageTID ) == (long)QUEST_MSG_CONTROL.LEFT )
			{
				// left champ 
				_ImageName = CSVDataParser.Instance.GetStringData( "QuestMessage", "QUEST_MSG_CHAMPIMG", _QuestMessageTID );
			}
		}

		return _ImageName;
	}

	// left frame sprite
	string Onxxx_g33_2_1_3_0_BG( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		resultType = ScriptNameType.ImageName;
		string _ImageName = string.Empty;

		if( keyValue > 0L )
		{
			long _QuestMessageTID = keyValue;

			if( GetQuestMessageDirection( _QuestMessageTID ) == (long)QUEST_MSG_CONTROL.LEFT )
			{
				string _FrameImageName = CSVDataParser.Instance.GetStringData( "QuestMessage", "QUEST_MSG_CHAMPIMG", _QuestMessageTID );
				// The frame sprite appears only when the line has a champion image, so a
				// portrait-less line gets no frame.
				if( CSVDataParser.Instance.IsEmptyData( _FrameImageName ) == false )
				{ 
					_ImageName = "Memorandum_1016";
				}
			}
		}

		return _ImageName;
	}

	// left champ name
	string Onxxx_g33_2_1_3_1_Name( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		// StringName marks the result as label text rather than a sprite name.
		resultType = ScriptNameType.StringName;
		string _StringName = string.Empty;

		if( keyValue > 0L )
		{
			long _QuestMessageTID = keyValue;

			if( GetQuestMessageDirection( _QuestMessageTID ) == (long)QUEST_MSG_CONTROL.LEFT )
			{
				// GetKoreanName resolves the name column; a value that IsEmptyData counts as empty
				// is turned into string.Empty, so no placeholder text shows.
				_StringName = CSVDataParser.Instance.GetKoreanName( "QuestMessage", "QUEST_MSG_CHAMPNAME", _QuestMessageTID );
				if( CSVDataParser.Instance.IsEmptyData( _StringName ) == true )
				{
					_StringName = string.Empty;
				}
			}
		}

		return _StringName;
	}
	// left champ bg
	string Onxxx_g33_2_1_4_LeftUIBG( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		// default
		resultType = ScriptNameType.ImageName;
		string _BGImageName = string.Empty;

		if( keyValue > 0L )
		{
			long _QuestMessageTID = keyValue;
			
			if( GetQuestMessageDirection( _QuestMessageTID ) == (long)QUEST_MSG_CONTROL.LEFT )
			{
				// 챔피언 프로필 유무 체크, 유무에 따라 다른 bg 사용
				string _NameImageName = CSVDataParser.Instance.GetStringData( "QuestMessage", "QUEST_MSG_CHAMPIMG", _QuestMessageTID );
				// Uses the same champion-image test as the frame handler, so the background and
				// frame show or hide together.
				if( CSVDataParser.Instance.IsEmptyData( _NameImageName ) == true )
				{
					_BGImageName = string.Empty;
				}
				else
				{
					// This background is shown only next to a portrait.
					_BGImageName = CSReadOnly.DEF_NAME_UI_1541;
				}
			}
		}

		return _BGImageName;
	}

	// - right ---------------------------------------------------------------------------------------------
	// right ui - disable / enable
	string Onxxx_g33_2_2_RightUI( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		// default
		resultType = ScriptNameType.None;

		// Mirror of the left handler for lines whose QUEST_MSG_CONTROL is RIGHT.
		if( keyValue > 0L )
		{
			long _QuestMessageTID = keyValue;

			if( GetQuestMessageDirection( _QuestMessageTID ) == (long)QUEST_MSG_CONTROL.RIGHT )
			{
				// right : enable
				if( cgo != null )
				{
					LeanTween.cancel( cgo );

					if( GetQuestMessageCommanderAnimation( _QuestMessageTID ) == (long)QUEST_CMD_ANIMATION.NONE )
					{
						cgo.transform.localPosition = new Vector3( 0f, 0f, 0f );
					}
					else
					{
						// Starts 100 units right of rest and slides to 0 over 0.2 s, twice the
						// left side's 0.1 s.
						cgo.transform.localPosition = new Vector3( 100f, 0f, 0f );									// right move : 최초 0.2 시점 보류
						LeanTween.moveLocalX( cgo, 0f, 0.2f );
					}
				}
			}
		}

		return string.Empty;
	}

	// right champ icon
	string Onxxx_g33_2_2_1_1_Icon( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		// Mirror of the left icon handler for RIGHT lines.
		resultType = ScriptNameType.ImageName;
		string _ImageName = string.Empty;

		if( keyValue > 0L )
		{
			long _QuestMessageTID = keyValue;

			if( GetQuestMessageDirection( _QuestMessageTID ) == (long)QUEST_MSG_CONTROL.RIGHT )
			{
				// right champ
				_ImageName = CSVDataParser.Instance.GetStringData( "QuestMessage", "QUEST_MSG_CHAMPIMG", _QuestMessageTID );
			}
		}

		return _ImageName;
	}

	// right frame sprite
	string Onxxx_g33_2_2_3_0_BG( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		resultType = ScriptNameType.ImageName;
		string _ImageName = string.Empty;

		if( keyValue > 0L )
		{
			long _QuestMessageTID = keyValue;

			// Mirror of the left frame logic: a frame only when QUEST_MSG_CHAMPIMG is non-empty.
			if( GetQuestMessageDirection( _QuestMessageTID ) == (long)QUEST_MSG_CONTROL.RIGHT )
			{
				string _FrameImageName = CSVDataParser.Instance.GetStringData( "QuestMessage", "QUEST_MSG_CHAMPIMG", _QuestMessageTID );
				if( CSVDataParser.Instance.IsEmptyData( _FrameImageName ) == false )
				{ 
					_ImageName = "Memorandum_1016";
				}
			}
		}

		return _ImageName;
	}

	// right champ name
	string Onxxx_g33_2_2_3_1_Name( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		resultType = ScriptNameType.StringName;
		string _StringName = string.Empty;

		if( keyValue > 0L )
		{
			long _QuestMessageTID = keyValue;

			if( GetQuestMessageDirection( _QuestMessageTID ) == (long)QUEST_MSG_CONTROL.RIGHT )
			{
				// Same empty-name handling as the left name handler, applied to RIGHT lines.
				_StringName = CSVDataParser.Instance.GetKoreanName( "QuestMessage", "QUEST_MSG_CHAMPNAME", _QuestMessageTID );
				if( CSVDataParser.Instance.IsEmptyData( _StringName ) == true )
				{
					_StringName = string.Empty;
				}
			}
		}

		return _StringName;
	}
	// right champ bg
	string Onxxx_g33_2_2_4_RightUIBG( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		// default
		resultType = ScriptNameType.ImageName;
		string _BGImageName = string.Empty;

		if( keyValue > 0L )
		{
			long _QuestMessageTID = keyValue;

			if( GetQuestMessageDirection( _QuestMessageTID ) == (long)QUEST_MSG_CONTROL.RIGHT )
			{
				// 챔피언 프로필 유무 체크, 유무에 따라 다른 bg 사용
				string _NameImageName = CSVDataParser.Instance.GetStringData( "QuestMessage", "QUEST_MSG_CHAMPIMG", _QuestMessageTID );
				// Same portrait test as the left background, so the right background follows the
				// right portrait.
				if( CSVDataParser.Instance.IsEmptyData( _NameImageName ) == true )
				{
					_BGImageName = string.Empty;
				}
				else
				{
					_BGImageName = CSReadOnly.DEF_NAME_UI_1541;
				}
			}
		}

		return _BGImageName;
	}

	// - center -------------------------------------------------------------------------------------------
	// 대사 이미지 위치 이동
	string Onxxx_g33_2_3_CenterUI( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		// default
		resultType = ScriptNameType.None;
		string _imageName = string.Empty;

		if( keyValue > 0L )
		{
			long _QuestMessageTID = keyValue;

			// The dialogue box is shifted only when QUEST_MSG_DISPLAY is 1; otherwise its x stays
			// where the last line left it.
			if( IsActiveQuestMessageDialog( _QuestMessageTID ) == true )
			{
				// 이미지 위치 이동 :  COMMNAD 멘트
				cgo.transform.localPosition = new Vector3( 30f, 0f, 0f );
			}
		}

		return string.Empty;
	}

	// 대사 이미지 sprite
	string Onxxx_g33_2_3_1_0_BG( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		// default
		resultType = ScriptNameType.ImageName;
		// Cancels tweens on the box before deciding whether to show it, whatever the line.
		LeanTween.cancel( cgo );
		string _imageName = string.Empty;

		if( keyValue > 0L )
		{
			long _QuestMessageTID = keyValue;

			if( IsActiveQuestMessageDialog( _QuestMessageTID ) == true )
			{
				// 이미지 교체 : COMMAND 멘트
				_imageName = "Memorandum_1015";

				UISprite _uiSprite = cgo.GetComponent<UISprite>();
				// The box sprite is flipped so its tail points toward the speaker.
				if( (bool)_uiSprite )
				{
					// left, right 플레이 컨트롤 처리
					if( GetQuestMessageDirection( _QuestMessageTID ) == (long)QUEST_MSG_CONTROL.RIGHT )
					{
						// A RIGHT line keeps the sprite unflipped; LEFT lines and any other
						// direction value get a horizontal flip.
						_uiSprite.flip = UIBasicSprite.Flip.Nothing;
					}
					else
					{
						_uiSprite.flip = UIBasicSprite.Flip.Horizontally;
					}
				}
			}
		}

		return _imageName;
	}

	// 대사 출력 
	string Onxxx_g33_2_3_1_1_Text( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		// default
		resultType = ScriptNameType.None;
		
		// With no TID the label keeps its current text and no typing is started.
		if( keyValue > 0L )
		{
			// typing
			UILabel _uiLable = cgo.GetComponent<UILabel>();
			if( _uiLable != null )
			{
				// 출력 중이던 내용이 있으면
				if( m_TypeWriterCT != null )
				{
					// Finish completes the previous line's typing so the cached typewriter is idle
					// before the label is reused.
					m_TypeWriterCT.Finish();					// 타자 멈추고 텍스트 완성
				}
				// The label is cleared before the display check, so a line with QUEST_MSG_DISPLAY
				// off shows an empty box.
				_uiLable.text = string.Empty;					// clear

				long _QuestMessageTID = keyValue;

				if( IsActiveQuestMessageDialog( _QuestMessageTID ) == true )
				{
					// string
					long _DescGID = CSVDataParser.Instance.GetIntData( "QuestMessage", "QUEST_MSG_DESC", _QuestMessageTID );
					ScriptNameType resultStrType;
					// QUEST_MSG_DESC holds a key into the String table. The raw STR_STRING_KR text
					// is passed through MakeString, with no extra arguments, to build the shown
					// text.
					string _StringDesc = LanvoTra.StringManager.Instance.MakeString( CSVDataParser.Instance.GetCSVData( "String", "STR_STRING_KR", _DescGID ), null, 0L, 0L, out resultStrType );

					UIWidget _uiWidget = cgo.GetComponent<UIWidget>();
					if( _uiWidget != null )
					{
						// The line count is taken from explicit '\n' breaks only; wrapping done by
						// the label is not counted.
						string[] _lines = _StringDesc.Split( new char[] { '\n' } );
						// Height = spacingY + (lines − 1) × (fontSize + spacingY). For example, 3
						// lines with fontSize 20 and spacingY 4 give 4 + 2 × 24 = 52, and 1 line
						// gives 4.
						float _height = _uiLable.spacingY + ( _lines.Length - 1 ) * ( _uiLable.fontSize + _uiLable.spacingY );
						// y is set to half that height (26 and 2 in the examples above); x is
						// kept, so the horizontal shift from the center handler survives.
						cgo.transform.localPosition = new Vector3( cgo.transform.localPosition.x, _height / 2, 0f );
					}

					// typing effect
					TypewriterEffect _typeWriter = cgo.GetComponent<TypewriterEffect>();
					if( _typeWriter != null )
					{
						// set button
						if( m_TypeWriterCT == null )
						{
							// Only the first typewriter found is cached. Later refreshes reuse it,
							// and SetReadSpeed changes the same instance.
							m_TypeWriterCT = _typeWriter;
						}
						// 원본 중 / 하 출력 속도에 영향을 받게 한다.
						m_TypeWriterCT.charsPerSecond = TSingleton<CSUtilManager>.Instance.CharsPerSecond;

						// Both branches set the full text and restart typing from the beginning,
						// so the QUEST_MSG_ANIMATION value does not change what is shown.
						if( GetQuestMessageAnimation( _QuestMessageTID ) == (long)QUEST_ANIMATION.NONE )
						{
							_uiLable.text = _StringDesc;
							m_TypeWriterCT.ResetToBeginning();
						}
						else
						{
							_uiLable.text = _StringDesc;
							m_TypeWriterCT.ResetToBeginning();
						}
					}
				}
			}
		}

		return string.Empty;
	}

	// skip btn disable / enable
	string Onxxx_g33_2_4_1_SkipBtn( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		// default
		resultType = ScriptNameType.None;

		if( keyValue > 0L )
		{
			long _QuestMessageTID = keyValue;

			// The skip button gets 1f when the line's QUEST_MSG_SKIP is 1 and 0f otherwise; true
			// is passed in both cases.
			if( IsActiveQuestMessageSkipBtn( _QuestMessageTID ) == true )
			{
				TSingleton<CSUtilManager>.Instance.SetButtonState( cgo, 1f, true );
			}
			else
			{
				TSingleton<CSUtilManager>.Instance.SetButtonState( cgo, 0f, true );
			}
		}

		return string.Empty;
	}

	// skip btn
	string Onxxx_g33_2_4_1_1_Name( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		resultType = ScriptNameType.StringName;
		// The label text is a fixed localized string and does not depend on the current line.
		return CSUtils.GetLocalString( "CSG33_2__1" );				// skip
	}

	// quit btn
	string Onxxx_g33_2_4_2_1_Name( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString( "CSG33_2__2" );				// quit
	}
		
	#endregion Function


	#region global

	/// <summary>
	/// 초기화
	/// </summary>
	void Initialize( long a_ReplayTID )
	{
		// The reset must come first: it zeroes m_ReplayTID and clears the map, so the assignment
		// and fills below would be lost if it ran later.
		OnResetData();

		// SetQuestMessageID and SetQuestMessageData each rebuild the replay list themselves;
		// neither reads the other's output.
		m_ReplayTID = a_ReplayTID;
		SetQuestMessageID( a_ReplayTID );							// 1. 최초로 출력해야하는 GID, TID 셋팅
		SetQuestMessageData( a_ReplayTID );							// 2. GID / TID 정보 셋팅
	}
	void OnResetData()
	{
		m_ReplayTID = 0L;

		m_QuestMessageGID = 0L;
		m_QuestMessageTID = 0L;

		if( m_DicQuestMessageGID != null )
		{
			m_DicQuestMessageGID.Clear();
		}
	}

	// 최초 출력되는 tid 셋팅
	void SetQuestMessageID( long a_ReplayTID )
	{
		// A replay TID <= 0 leaves the cursor at 0/0 from the reset.
		if( a_ReplayTID > 0L )
		{
			List<long> _ReplayTIDList = GetReplayTIDList( a_ReplayTID );
			if( _ReplayTIDList != null )
			{							
				// Takes the first replay entry whose start group has a positive GID and a
				// non-empty TID list. If none qualifies, the GID holds the last value read and the
				// TID stays 0.
				for( int i = 0; i < _ReplayTIDList.Count; i++ )
				{
					// gid
					m_QuestMessageGID = CSVDataParser.Instance.GetCSVIntData( "Replay", "REPLAY_START_MSGGID", _ReplayTIDList[ i ] );
					// A positive GID with no TIDs does not end the search; the next replay entry
					// is tried.
					if( m_QuestMessageGID > 0L )
					{
						// tid
						List<long> _QuestMessageTIDList = TSingleton<CSDicDataManager>.Instance.GetQuestMessageTIDList( m_QuestMessageGID );
						if( _QuestMessageTIDList != null && _QuestMessageTIDList.Count > 0 )
						{						
							// The first TID of the start group is the first line shown.
							m_QuestMessageTID = _QuestMessageTIDList[ 0 ];
							break;
						}
					}
				}
			}
		}
	}

	// Replay TIDB 시작부터 끝까지의 QuestMessage GID, TID 정보 저장
	void SetQuestMessageData( long a_ReplayTID )
	{
		// Fills the map consumed by next, skip and quit; the cursor is set separately by
		// SetQuestMessageID.
		if( a_ReplayTID > 0L )
		{
			List<long> _ReplayTIDList = GetReplayTIDList( a_ReplayTID );
			if( _ReplayTIDList != null )
			{
				long _QuestMessageStartGID = 0L;
				long _QuestMessageEndGID = 0L;

				// Replay entries are added in list order, so their groups come after those of
				// earlier entries in the walk that next and skip use.
				for( int i = 0; i < _ReplayTIDList.Count; i++ )
				{
					// gid
					_QuestMessageStartGID = CSVDataParser.Instance.GetCSVIntData( "Replay", "REPLAY_START_MSGGID", _ReplayTIDList[ i ] );
					_QuestMessageEndGID = CSVDataParser.Instance.GetCSVIntData( "Replay", "REPLAY_END_MSGGID", _ReplayTIDList[ i ] );
					// A replay whose start or end group is not positive adds no messages.
					if( _QuestMessageStartGID > 0L && _QuestMessageEndGID > 0L )
					{
						// Group IDs step by 100 from start to end inclusive. For example, start
						// 10100 and end 10300 give 10100, 10200 and 10300. The int casts expect
						// both GIDs to fit in an int.
						for( int j = (int)_QuestMessageStartGID; j <= (int)_QuestMessageEndGID; j += 100 )
						{
							// tid
							List<long> _QuestMessageTIDList = TSingleton<CSDicDataManager>.Instance.GetQuestMessageTIDList( j );
							if( _QuestMessageTIDList != null )
							{
								for( int k = 0; k < _QuestMessageTIDList.Count; k++ )
								{
									// Dictionary.Add throws ArgumentException on a repeated key,
									// so each TID should appear only once under a given GID across
									// all replay entries.
									if( m_DicQuestMessageGID != null )
									{										
										// GID
										if( m_DicQuestMessageGID.ContainsKey( j ) == true )
										{
											// TID
											m_DicQuestMessageGID[ j ].Add( _QuestMessageTIDList[ k ], _ReplayTIDList[ i ] );		// save : questmessage gid, tid, replay
										}
										else
										{
											// A group with no TIDs never gets an entry, so every
											// group key in the map has at least one message.
											Dictionary<long,long> _DicTemp = new Dictionary<long,long>();

											// TID
											_DicTemp.Add( _QuestMessageTIDList[ k ], _ReplayTIDList[ i ] );							// save : questmessage gid, tid, replay

											// GID
											m_DicQuestMessageGID.Add( j, _DicTemp );
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}


	/// <summary>
	/// Expands a replay TID into the single-stage replay TIDs to play, in the order the data
	/// manager lists them. Only stages that pass IsClearTroopsPosition are kept. The result is
	/// never null; it is empty when nothing applies.
	/// </summary>
	List<long> GetReplayTIDList( long a_ReplayTID )
	{
		// initialize
		List<long> _ReplayTIDList = new List<long>();

		if( a_ReplayTID > 0L )
		{
			// 챕터 부터 스테이지까지 했을 때
			switch( (REPLAY.PART_TYPE)CSVDataParser.Instance.GetCSVIntData( "Replay", "REPLAY_TYPE", a_ReplayTID ) )
			{
			// EPISODE_ALL, EPISODE_SINGLE and CHAPTER_SINGLE add nothing, so an empty list comes
			// back and no messages are loaded.
			case REPLAY.PART_TYPE.EPISODE_ALL :     
				break;
			case REPLAY.PART_TYPE.EPISODE_SINGLE :  
				break;
			// Walks every chapter entry of the episode. Only cleared CHAPTER_SINGLE chapters are
			// then expanded into their cleared STAGE_SINGLE stages.
			case REPLAY.PART_TYPE.CHAPTER_ALL :		// 챕터전체
				{				
					long _EpisodeType = CSVDataParser.Instance.GetCSVIntData( "Replay", "REPLAY_EPISODE_TYPE", a_ReplayTID );
					List<long> _ChapterReplayList = TSingleton<CSDicDataManager>.Instance.GetReplayTIDList_Chapter( _EpisodeType );
					
					for( int i = 0; i < _ChapterReplayList.Count; i++ )
					{
						// Chapters that are not cleared are skipped whole, including any stages
						// under them.
						if( TSingleton<CSUtilManager>.Instance.IsClearTroopsPosition( _ChapterReplayList[ i ] ) == true )
						{
							long _PartType = CSVDataParser.Instance.GetCSVIntData( "Replay", "REPLAY_TYPE", _ChapterReplayList[ i ] );
							if( _PartType == (int)REPLAY.PART_TYPE.CHAPTER_SINGLE )					// 챕터 -> 스테이지까지는 처리 안해서 한번해줌(?)
							{
								List<long> _StageReplayList = TSingleton<CSDicDataManager>.Instance.GetReplayTIDList_Stage( _EpisodeType, _ChapterReplayList[ i ] );
	
								for( int j = 0; j < _StageReplayList.Count; j++ )
								{
									if( TSingleton<CSUtilManager>.Instance.IsClearTroopsPosition( _StageReplayList[ j ] ) == true )
									{
										long _StagePartType = CSVDataParser.Instance.GetCSVIntData( "Replay", "REPLAY_TYPE", _StageReplayList[ j ] );
										if (_StagePartType == (long)REPLAY.PART_TYPE.STAGE_SINGLE)
										{
											_ReplayTIDList.Add( _StageReplayList[ j ] );
										}
									}
								}
							}
						}
					}
				}
				break;
			case REPLAY.PART_TYPE.CHAPTER_SINGLE :  
				break;
			// Lists the stages of one episode/chapter pair and keeps the cleared STAGE_SINGLE
			// ones.
			case REPLAY.PART_TYPE.STAGE_ALL :		// 스테이지전체
				{
					long _EpisodeType = CSVDataParser.Instance.GetCSVIntData( "Replay", "REPLAY_EPISODE_TYPE", a_ReplayTID );
					long _ChapterType = CSVDataParser.Instance.GetCSVIntData( "Replay", "REPLAY_CHAPTER_TYPE", a_ReplayTID );
					List<long> _StageReplayList = TSingleton<CSDicDataManager>.Instance.GetReplayTIDList_Stage( _EpisodeType, _ChapterType );

					for( int i = 0; i < _StageReplayList.Count; i++ )
					{
						if( TSingleton<CSUtilManager>.Instance.IsClearTroopsPosition( _StageReplayList[ i ] ) == true )
						{
							long _PartType = CSVDataParser.Instance.GetCSVIntData( "Replay", "REPLAY_TYPE", _StageReplayList[ i ] );
							if( _PartType == (int)REPLAY.PART_TYPE.STAGE_SINGLE )					// 스테이지
							{
								_ReplayTIDList.Add( _StageReplayList[ i ] );					// replay tid
							}
						}
					}
				}
				break;
			// A single stage plays as itself and skips the cleared check.
			case REPLAY.PART_TYPE.STAGE_SINGLE :    
				_ReplayTIDList.Add( a_ReplayTID );
				break;               
			}
		}

		return _ReplayTIDList;
	}

	// 대사창 display 체크
	bool IsActiveQuestMessageDialog( long a_QuestMessageTID )
	{
		// True only when QUEST_MSG_DISPLAY is exactly 1; any other value, or a TID <= 0, hides the
		// dialogue box.
		bool _Ret = false;
		if( a_QuestMessageTID > 0L )
		{
			long _BtnSkipEnable = CSVDataParser.Instance.GetIntData( "QuestMessage", "QUEST_MSG_DISPLAY", a_QuestMessageTID );
			if( _BtnSkipEnable == 1L )
			{
				_Ret = true;
			}
		}

		return _Ret;
	}
	// skip btn 처리 유무
	bool IsActiveQuestMessageSkipBtn( long a_QuestMessageTID )
	{
		// True only when QUEST_MSG_SKIP is exactly 1, which shows the skip button for that line.
		bool _Ret = false;
		if( a_QuestMessageTID > 0L )
		{
			long _BtnSkipEnable = CSVDataParser.Instance.GetIntData( "QuestMessage", "QUEST_MSG_SKIP", a_QuestMessageTID );
			if( _BtnSkipEnable == 1L )
			{
				_Ret = true;
			}
		}

		return _Ret;
	}

	// left / right / center 처리 : 현재 출력되는 대사 방향 left / center / right
	long GetQuestMessageDirection( long a_QuestMessageTID )
	{
		// A TID <= 0 falls back to LEFT, so the left-side handlers are the ones that react to an
		// empty cursor.
		long _QuestMessageDirection = (long)QUEST_MSG_CONTROL.LEFT;
		if( a_QuestMessageTID > 0L )
		{
			_QuestMessageDirection = CSVDataParser.Instance.GetIntData( "QuestMessage", "QUEST_MSG_CONTROL", a_QuestMessageTID );
		}

		return _QuestMessageDirection;
	}
	// 대사 animation 처리 유무 BUT unity animation
	long GetQuestMessageAnimation( long a_QuestMessageTID )
	{
		// A TID <= 0 gives NONE; the text handler reads this value but shows the line the same way
		// either way.
		long _QuestMessageAnimation = (long)QUEST_ANIMATION.NONE;
		if( a_QuestMessageTID > 0L )
		{
			_QuestMessageAnimation = CSVDataParser.Instance.GetIntData( "QuestMessage", "QUEST_MSG_ANIMATION", a_QuestMessageTID );
		}

		return _QuestMessageAnimation;
	}

	// left / right champ animation 처리 유무 BUT unity animation
	long GetQuestMessageCommanderAnimation( long a_QuestMessageTID )
	{
		// NONE makes the side panels snap into place; any other value triggers the slide-in.
		long _QuestMessageCommanderAnimation = (long)QUEST_CMD_ANIMATION.NONE;
		if( a_QuestMessageTID > 0L )
		{
			_QuestMessageCommanderAnimation = CSVDataParser.Instance.GetIntData( "QuestMessage", "QUEST_CMD_ANIMATION", a_QuestMessageTID );
		}

		return _QuestMessageCommanderAnimation;
	}

	// 대사 위치 top / middle / bottom [보류]
	long GetQuestMessagePosition( long a_QuestMessageTID )
	{
		// Defaults to TOP for TID <= 0; the value is read from QUEST_MSG_DIALOGPOSITION.
		long _QuestMessagePostion = (long)QUEST_DIALOG_POS.TOP;
		if( a_QuestMessageTID > 0L )
		{
			// quest message 화면상에서의 대사 위치
			_QuestMessagePostion = CSVDataParser.Instance.GetIntData( "QuestMessage", "QUEST_MSG_DIALOGPOSITION", a_QuestMessageTID );
		}

		return _QuestMessagePostion;
	}

	/// <summary>
	/// Answers the question without moving the cursor, using the same walk as SetNextQuestMessage
	/// so the two agree.
	/// </summary>
	bool IsNextQuestMessage()
	{
		bool _IsNextQuestMessage = false;

		// 1. 투영중인 글에 다음이 있는지 체크
		Dictionary<long, long>.Enumerator iter1 = m_DicQuestMessageGID[ m_QuestMessageGID ].GetEnumerator();
		// The index above expects m_QuestMessageGID to be a key in the map.
		while( iter1.MoveNext() )
		{
			long _QuestMessageTIDKey = iter1.Current.Key;

			// The match has to be found by scanning, because a Dictionary gives no "next key"
			// lookup.
			if( m_QuestMessageTID == _QuestMessageTIDKey )
			{
				// 1.1 같은 Group내에 다음게 있다면
				if( iter1.MoveNext() == true )
				{
					_IsNextQuestMessage = true;
				}
				// 1.2 같은 Group내에 다음게 없다면
				else
				{
					// 2. 다음 Group 있는지 체크
					Dictionary<long, Dictionary<long, long>>.Enumerator iter2 = m_DicQuestMessageGID.GetEnumerator();
					// Only reached at the last TID of a group: the result is true if any group
					// follows the current one in the map.
					while( iter2.MoveNext() )
					{
						long _QuestMessageGIDKey = iter2.Current.Key;

						// MoveNext inside the condition steps past the current group, so true
						// means a following group exists.
						if( m_QuestMessageGID == _QuestMessageGIDKey && iter2.MoveNext() == true )
						{
							_IsNextQuestMessage = true;
						}
					}
				}
			}
		}

		return _IsNextQuestMessage;
	}

	/// <summary>
	/// Moves the cursor to the next TID in the group. At the group's end it moves to the first TID
	/// of the next group, and after the last TID of the last group it leaves the cursor unchanged.
	/// </summary>
	void SetNextQuestMessage()
	{
		// 1. 투영중인 글에 다음이 있는지 체크
		Dictionary<long, long>.Enumerator iter1 = m_DicQuestMessageGID[ m_QuestMessageGID ].GetEnumerator();
		// The outer loop keeps going after the cursor moves. It cannot match again, because the
		// new TID is already behind the enumerator.
		while( iter1.MoveNext() )
		{
			long _QuestMessageTIDKey = iter1.Current.Key;

			if( m_QuestMessageTID == _QuestMessageTIDKey )
			{
				// 1.1 같은 Group내에 다음게 있다면
				if( iter1.MoveNext() == true )
				{
					// Within a group, the next line is simply the following key in enumeration
					// order.
					m_QuestMessageTID = iter1.Current.Key;
				}
				// 1.2 같은 Group내에 다음게 없다면
				else
				{
					// 2. 다음 Group 있는지 체크
					Dictionary<long, Dictionary<long, long>>.Enumerator iter2 = m_DicQuestMessageGID.GetEnumerator();
					// Same next-group search as the skip handler.
					while( iter2.MoveNext() )
					{
						long _QuestMessageGIDKey = iter2.Current.Key;

						if( m_QuestMessageGID == _QuestMessageGIDKey && iter2.MoveNext() == true )
						{
							// After the update, the next pass compares against the group after the
							// new one, so only one step is taken.
							m_QuestMessageGID = iter2.Current.Key;

							Dictionary<long, long>.Enumerator iter3 = m_DicQuestMessageGID[ m_QuestMessageGID ].GetEnumerator();
							while( iter3.MoveNext() )
							{
								// The break keeps only the first TID of the new group.
								m_QuestMessageTID = iter3.Current.Key;
								break;
							}
						}
					}
				}
			}
		}
	}

	// 열기
	public void OnOpenUI( long a_ReplayTID )
	{
		// set : data
		Initialize( a_ReplayTID );

		// quest message
		TSingleton<UIPrefabManager>.Instance.SendMsg( "uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0L, m_QuestMessageTID, this.gameObject.name );
	}
	// 닫기
	public void OnCloseUI( long a_ReplayTID )
	{
		// g33_1 is opened first so it can be filled with the replay's place before this screen is
		// deleted.
		var ok = TSingleton<UIPrefabManager>.Instance.UIOpen( "g33_1", true, false );			// 1. go : g33_1
		if( ok != null )
		{
			// The value passed in is the replay of the current line (quit) or the replay given to
			// OnOpenUI (skip).
			long _ReplayTID = a_ReplayTID;

			// With no positive replay TID, g33_1 is opened but its OnOpenUI is not called.
			if( _ReplayTID > 0L )
			{
				// 1. 에피소드 -> 챕터 -> 스테이지
				long _EpisodeType = CSVDataParser.Instance.GetCSVIntData( "Replay", "REPLAY_EPISODE_TYPE", _ReplayTID );
				// Fills g33_1 by episode/chapter when both types are positive, by episode alone
				// when the chapter is not, and with all zeros when the episode is not.
				if( _EpisodeType > 0L )
				{
					// 1.1. 챕터 -> 스테이지까지 print
					long _ChapterType = CSVDataParser.Instance.GetCSVIntData( "Replay", "REPLAY_CHAPTER_TYPE", _ReplayTID );
					// With a chapter the call is (episode, chapter, replay). Without one it is
					// (episode, replay, 0), so the replay TID moves to the second argument.
					if( _ChapterType > 0L )
					{
						( (CSG33_1)ok ).OnOpenUI( _EpisodeType, _ChapterType, _ReplayTID );
					}
					// 1.2. 에피소드만 print
					else
					{
						( (CSG33_1)ok ).OnOpenUI( _EpisodeType, _ReplayTID, 0L );
					}
				}
				// 2. print nothing
				else
				{
					( (CSG33_1)ok ).OnOpenUI( 0L, 0L, 0L );
				}
			}
		}

		// This screen is deleted even when g33_1 could not be opened.
		TSingleton<UIPrefabManager>.Instance.UIDelete( this.gameObject.name );
	}

	#endregion global

	#endregion Private
}

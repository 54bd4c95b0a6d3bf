/*
 * Shows the end-of-battle result screen from a serialized battle-end packet. OnOpenUI reads the
 * battle type at the start of the buffer, builds the matching IBattleEnded parser and keeps the
 * buffer. The later OnUpdateUI(long) stores the winner and parses the same buffer again, so
 * OnOpenUI must run first. When the packet carries an end condition, this UI plays a tweened
 * reason banner and then hands off to a per-mode result prefab; otherwise the result prefab is
 * shown at once. The banner's popup, background and text are filled by the registered
 * special-control handlers, result prefabs are opened and closed at once during preparation and
 * re-shown in ActResultUI, and the win or loss sound plays on both paths.
 */
using System.Collections.Generic;
using System.Collections;
using DralaTec;
using LanvoTra;
using PlayerData = LanvoTra.PlayerData;
using UnityEngine;

/////////////////////////////////////////////////
//// 전투 관련 UI
////
//// g6_1			: 전투승리(메세지. 경험치 등등)
//// g6_2			: 침략전(승)(메세지. 경험치 등등)
//// g6_3			: 침략전(패)(메세지. 경험치 등등)
//// g6_4			: 카오스전(승)(메세지. 경험치 등등)
//// g6_5			: 카오스전(패)(메세지. 경험치 등등)
//// g6_6			: 캠페인모드(승)(메세지. 경험치 등등)
//// g6_7			: 캠페인모드(패)(메세지. 경험치 등등)
//// g6_8			: 레이드(승)(메세지. 경험치 등등)
//// g6_9			: 레이드(패)(메세지. 경험치 등등)
//// g6_10		: 시즌전(승)(메세지. 경험치 등등)
//// g6_11		: 시즌전(패)(메세지. 경험치 등등)
//// g6_12		: 영웅대전(메세지. 경험치 등등)
//// g6_13		: 영웅대전(패)(메세지. 경험치 등등)
//// 
//// g6_16		: 던전 레이드(승)(메세지. 경험치 등등)
//// g6_17		: 던전 레이드(패)(메세지. 경험치 등등)
//// g6_18		: 듀얼(승)(메세지. 경험치 등등)
//// g6_19		: 듀얼(패)(메세지. 경험치 등등)
/////////////////////////////////////////////////
public class CSG6_1 : UIManager2
{
	/////////////////////////////////////////////////
	// 변수
    /////////////////////////////////////////////////

    private IBattleEnded m_BattleEnded;
    /// <summary>
    /// Battle-end packet kept from OnOpenUI so OnUpdateUI(long) can parse it again; it is only set
    /// when a parser was created for the battle type.
    /// </summary>
    private byte[] m_Buffer;
    /// <summary>
    /// Byte count stored together with m_Buffer and passed back with it when the packet is parsed
    /// again.
    /// </summary>
    private int m_Length;
    /// <summary>
    /// Winner value stored by OnUpdateUI(long); the background handler picks BattleResult2_1001
    /// when it is 1 and BattleResult2_1002 for any other value.
    /// </summary>
    private long m_Winner;
    /// <summary>
    /// Local x target of the reason text at the end of its first move; textPosX2 and textPosX3 are
    /// the targets of the second and third moves, all starting from x = 700.
    /// </summary>
    public float textPosX1;
    public float textPosX2;
    public float textPosX3;
    
    /// <summary>
    /// First background scale phase; with the defaults the banner stretches to twice its height in
    /// 0.2 s. The four scale, time and ease groups run one after another in
    /// OnPlayActReasonCoroutine, and tweenType2 to tweenType4 also set the easing of the three text
    /// moves.
    /// </summary>
    public float scaleTime1 = 0.2f;
    public Vector3 scale1 = new Vector3(1f, 2f, 1f);
    public LeanTweenType tweenType1 = LeanTweenType.easeInCirc;

    public float scaleTime2 = 0.2f;
    public Vector3 scale2 = Vector3.one;
    public LeanTweenType tweenType2 = LeanTweenType.easeInCirc;

    /// <summary>
    /// Third scale phase; its time is also the duration of the text's second move.
    /// </summary>
    public float scaleTime3 = 0.5f;
    public Vector3 scale3 = Vector3.one;
    public LeanTweenType tweenType3 = LeanTweenType.easeInCirc;

    /// <summary>
    /// Fourth scale phase; its time is also the duration of the text's third move.
    /// </summary>
    public float scaleTime4 = 0.1f;
    public Vector3 scale4 = Vector3.one;
    public LeanTweenType tweenType4 = LeanTweenType.easeInCirc;

    	/////////////////////////////////////////////////
	// 함수
	/////////////////////////////////////////////////
	#region Framework Function
	protected override void OnDestroy()
	{
		// Deletes the result prefabs g6_2 through g6_17 that OnUpdateUIBattleEnd may have opened,
		// then calls Release for this UI.
		TSingleton<UIPrefabManager>.Instance.UIDelete("g6_2");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g6_3");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g6_4");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g6_5");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g6_6");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g6_7");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g6_8");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g6_9");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g6_10");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g6_11");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g6_12");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g6_13");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g6_14");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g6_15");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g6_16");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g6_17");

		Release();
	}

	/////////////////////////////////////////////////
	/// UI가 처음 만들어졌을 때 호출됨.
	/////////////////////////////////////////////////
	protected override void InitUIManager()
	{
		// Each handler is keyed by control name and returns an image name or an empty string along
		// with a result type. The handlers read the key name as a BattleWinType and the key value
		// as a BattleEndConditionType, the two values OnUpdateUIBattleEndReason sends.
		SpecialControlHandler.Add("g6_1_1_Popup", new ProcessSpecialControlFn(Onxxx_g6_1_1_Popup));

		SpecialControlHandler.Add("g6_1_1_1_SpriteText", new ProcessSpecialControlFn(Onxxx_g6_1_1_1_SpriteText));
		
		SpecialControlHandler.Add("g6_1_1_0_BG", new ProcessSpecialControlFn(Onxxx_g6_1_1_0_BG));

		SpecialControlHandler.Add("g6_1_1_0_0_Leader", new ProcessSpecialControlFn(Onxxx_g6_1_1_0_0_Leader));
	}

	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		// After the base handling, this UI's name is removed from the UI stack on every message.
		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);

		TSingleton<UIPrefabManager>.Instance.RemoveUIStack(name);
	}
	#endregion // Framework Function

	#region Special Process Function
	/// <summary>
	/// Sets the popup's widget alpha to 0 when the key name is 14 or the end condition is COUNT,
	/// the value OnUpdateUI uses for no end condition, and to 1 otherwise. The BG handler applies
	/// the same test, so the popup and its background are hidden or shown together.
	/// </summary>
	private string Onxxx_g6_1_1_Popup(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;

		if (a_KeyName == 14L || a_KeyValue == (long)BattleEndConditionType.BATTLE_END_CONDITION_TYPE_COUNT)
		{
			TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0f);
		}
		else
		{
			TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 1f);
		}

		return string.Empty;
	}

    /// <summary>
    /// Looks up the localization sprite key for the win type and end condition. On an empty key
    /// (COUNT or an unlisted end condition) the sprite is left unchanged; otherwise the widget is
    /// resized to the new sprite's source size rather than keeping its current size.
    /// </summary>
    string Onxxx_g6_1_1_1_SpriteText(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
		a_ResultType = ScriptNameType.None;

        string spriteName = GetSpriteText((BattleWinType)a_KeyName, (BattleEndConditionType)a_KeyValue);
        if (string.IsNullOrEmpty(spriteName) == false)
        {
            // 스프라이트 이름 설정
            TSingleton<CSUtilManager>.Instance.SetUISprite(a_GO, spriteName);
            // 스프라이트 원본 크기 얻어오기
            Vector2 originSize = TSingleton<CSUtilManager>.Instance.GetUISpriteOriginSize(a_GO);
            // 스프라이트 원본 크기로 설정
            TSingleton<CSUtilManager>.Instance.SetUISpriteSize(a_GO, originSize);
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns the background image name with ImageName as the result type. Under the same key test
    /// as the popup handler it returns an empty name; otherwise it picks by m_Winner, so
    /// OnUpdateUI(long) must have stored the winner before the message is sent. Example: m_Winner 1
    /// gives BattleResult2_1001, and m_Winner 2 gives BattleResult2_1002.
    /// </summary>
    string Onxxx_g6_1_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string bgName = string.Empty;
        if (a_KeyName != 14L && a_KeyValue != (long)BattleEndConditionType.BATTLE_END_CONDITION_TYPE_COUNT)
        {
            if(m_Winner == 1L)
            {
                bgName = "BattleResult2_1001";
            }
            else
            {
                bgName = "BattleResult2_1002";
            }
        }
        return bgName;
    }

    /// <summary>
    /// Returns an empty image name for the leader control on every call.
    /// </summary>
    string Onxxx_g6_1_1_0_0_Leader(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string image = string.Empty;

        return image;
    }
	#endregion // Special Process Function

	#region Protocol Function
	void OnUpdateUI(byte[] a_Buffer, int a_Length)
	{
		CInputBuffer buffer = new CInputBuffer(a_Buffer, 0);

		var battleType = (BattleDetailType)buffer.ReadVarint64();
		var winType = (BattleWinType)buffer.ReadVarint64();

        // COUNT stands for no end condition. It stays so for every battle type except the four
        // cases that read a third varint, and that includes DUNGEON_MULTI.
        BattleEndConditionType endType = BattleEndConditionType.BATTLE_END_CONDITION_TYPE_COUNT;

        switch (battleType)
        {
            case BattleDetailType.BATTLE_DETAIL_TYPE_COMPETE:						// 쟁패전
                break;
            case BattleDetailType.BATTLE_DETAIL_TYPE_CHAOS:							// 카오스전
                break;
            case BattleDetailType.BATTLE_DETAIL_TYPE_DUEL:							// 듀얼(영웅날인. 진영전. 지역전용-필드)
                break;
            case BattleDetailType.BATTLE_DETAIL_TYPE_COMPASS:						// 나침반
                break;
            case BattleDetailType.BATTLE_DETAIL_TYPE_MAZE:							// 미로
                break;
            case BattleDetailType.BATTLE_DETAIL_TYPE_PVE:							// pve전투 PVP_MAIN_STORY
                endType = (BattleEndConditionType)buffer.ReadVarint64();
                break;
            case BattleDetailType.BATTLE_DETAIL_TYPE_CONTINUED:						// 연속전
                break;
            case BattleDetailType.BATTLE_DETAIL_TYPE_FREEWAR:						// 자유전
                break;
            case BattleDetailType.BATTLE_DETAIL_TYPE_MANTOMAN:						// 일대일전투/양궁 PVP_ATTACK_1VS1
                break;
            case BattleDetailType.BATTLE_DETAIL_TYPE_LEADERTRIAL:					// 통솔력
                break;
            case BattleDetailType.BATTLE_DETAIL_TYPE_TRIAL:							// 시련 PVP_ATTACK_GROUP
                break;
            case BattleDetailType.BATTLE_DETAIL_TYPE_RAID:							// 레이드 PVP_ATTACK_MONSTER
                break;
            case BattleDetailType.BATTLE_DETAIL_TYPE_MAIN_STORY:					// 던전 PVE
                endType = (BattleEndConditionType)buffer.ReadVarint64();
                break;
            case BattleDetailType.BATTLE_DETAIL_TYPE_TOURNAMENT:					// PVP_ATTACK_1VSALL
                break;
            case BattleDetailType.BATTLE_DETAIL_TYPE_STORY_EVENT_MISSION:			// 스토리, 이벤트 미션
                endType = (BattleEndConditionType)buffer.ReadVarint64();
                break;
            case BattleDetailType.BATTLE_DETAIL_TYPE_SKIRMISH:						// 국지전, 진영전
                endType = (BattleEndConditionType)buffer.ReadVarint64();
                break;
            default:
                break;
        }

        // Example: a MAIN_STORY packet with end condition TIMEOVER goes to the animated reason
        // banner. A CHAOS packet never reads an end condition and opens g6_4 or g6_5 directly.
        if (endType != BattleEndConditionType.BATTLE_END_CONDITION_TYPE_COUNT)
        {
            OnUpdateUIBattleEndReason(battleType, winType, endType);
        }
        else
        {
            UIManager2 uiManager = OnUpdateUIBattleEnd(battleType, winType);
            ActResultUI(uiManager, battleType, winType);
        }

        // 사운드 출력
        if (IsBattleWin(winType))
        {
            // The sound choice runs on both paths right away, so on the banner path it plays at
            // the start of the animation, not when the result prefab appears.
            TSingleton<CSSoundManager>.Instance.OnPlaySoundUIDirection("External/Sound/UIHime/se046", false);
        }
        else
        {
            TSingleton<CSSoundManager>.Instance.OnPlaySoundUIDirection("External/Sound/UIHime/se109", false);
        }
    }

    /// <summary>
    /// Sends UI_UPDATE_IN_CHILDRENS with the win type as key name and the end condition as key
    /// value, the pair the special-control handlers read. It then starts the banner animation,
    /// which shows the result UI when it finishes.
    /// </summary>
    void OnUpdateUIBattleEndReason(BattleDetailType a_BattleType, BattleWinType a_WinType, BattleEndConditionType a_EndType)
    {
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", name, UIMessage.UI_UPDATE_IN_CHILDRENS, (int)a_WinType, (int)a_EndType, name);

        StartCoroutine(OnPlayActReasonCoroutine(a_BattleType, a_WinType));
    }

    /// <summary>
    /// Opens the result prefab for the battle type and outcome and closes it again, returning its
    /// manager for ActResultUI to show later. Returns null for COMPASS, MAZE, CONTINUED,
    /// LEADERTRIAL, PVE, STORY_EVENT_MISSION and any type without a case; callers treat null as no
    /// result screen.
    /// </summary>
    UIManager2 OnUpdateUIBattleEnd(BattleDetailType a_BattleType, BattleWinType a_WinType)
    {
        UIManager2 uiManager = null;

        switch (a_BattleType)
        {
            case BattleDetailType.BATTLE_DETAIL_TYPE_COMPETE:
                {
                    if (IsBattleWin(a_WinType))
                    {
                        uiManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g6_10");
                    }
                    else
                    {
                        uiManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g6_11");
                    }
                }
                break;
            case BattleDetailType.BATTLE_DETAIL_TYPE_CHAOS:
                {
                    if (IsBattleWin(a_WinType))
                    {
                        uiManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g6_4");
                    }
                    else
                    {
                        uiManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g6_5");
                    }
                }
                break;
            case BattleDetailType.BATTLE_DETAIL_TYPE_DUEL:
                {
                    if (IsBattleWin(a_WinType))
                    {
                        uiManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g6_8");
                    }
                    else
                    {
                        uiManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g6_9");
                    }
                }
                break;
            case BattleDetailType.BATTLE_DETAIL_TYPE_COMPASS:
                {
                }
                break;
            case BattleDetailType.BATTLE_DETAIL_TYPE_MAZE:
                {
                }
                break;
            case BattleDetailType.BATTLE_DETAIL_TYPE_PVE:
                {
                    // 던전 정보 갱신
                    PlayerData.DungeonManager.Instance.IsRewardAct = true;
                    // The cast requires m_BattleEnded to be a BattleEnded_PVE. OnOpenUI creates
                    // that type for PVE and STORY_EVENT_MISSION, so both calls must see the same
                    // battle type. This case opens no prefab and returns null after marking the
                    // dungeon reward pending.
                    PlayerData.DungeonManager.Instance.RewardList = ((BattleEnded_PVE)m_BattleEnded).dropItemList;
                }
                break;
            case BattleDetailType.BATTLE_DETAIL_TYPE_CONTINUED:
                {
                }
                break;
            case BattleDetailType.BATTLE_DETAIL_TYPE_FREEWAR:
                {
                    if (IsBattleWin(a_WinType))
                    {
                        uiManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g6_6");
                    }
                    else
                    {
                        uiManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g6_7");
                    }
                }
                break;
            case BattleDetailType.BATTLE_DETAIL_TYPE_MANTOMAN:
                {
                    if (IsBattleWin(a_WinType))
                    {
                        uiManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g6_18");
                    }else
                    {
                        uiManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g6_19");
                    }
                }
                break;
            case BattleDetailType.BATTLE_DETAIL_TYPE_LEADERTRIAL:
                {
                }
                break;
            case BattleDetailType.BATTLE_DETAIL_TYPE_TRIAL:
                {
                    if (IsBattleWin(a_WinType))
                    {
						// TRIAL and TOURNAMENT share g6_12 and g6_13. On a win, the g6_12_2_3_Grid
						// grid is refreshed with key value 0 right after opening.
						uiManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g6_12");
                        TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g6_12", "g6_12_2_3_Grid", 0);
                    }
                    else
                    {
                        uiManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g6_13");
                    }
                }
                break;
            case BattleDetailType.BATTLE_DETAIL_TYPE_RAID:
                {
                    long dungeonID = CSPlayer.Instance.CurDunID;
                    // 마지막 던전일 경우
                    long dungeonOID = PlayerData.DungeonManager.Instance.GetDungeonOID(dungeonID);
                    // With dungeon OID 4000 the raid reuses the prefabs g6_8 and g6_9 that DUEL
                    // also uses; any other OID uses g6_16 and g6_17. ActResultUI and OnOpenUI
                    // repeat the same OID test.
                    if (dungeonOID == 4000L)
                    {
                        if (IsBattleWin(a_WinType))
                        {
                            uiManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g6_8");
                        }
                        else
                        {
                            uiManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g6_9");
                        }
                    }
                    else
                    {
                        if (IsBattleWin(a_WinType))
                        {
                            uiManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g6_16");
                        }
                        else
                        {
                            uiManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g6_17");
                        }
                    }
                }
                break;
            case BattleDetailType.BATTLE_DETAIL_TYPE_MAIN_STORY:
                {
                    if (IsBattleWin(a_WinType))
                    {
						// A main-story win refreshes both grids of g6_2 with key value 0 before
						// the prefab is closed below.
						uiManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g6_2");
                        TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g6_2", "g6_2_2_3_Grid", 0);
                        TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g6_2", "g6_2_3_3_Grid", 0);
                    }
                    else
                    {
                        uiManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g6_3");
                    }
                }
                break;
            case BattleDetailType.BATTLE_DETAIL_TYPE_TOURNAMENT:
                {
                    if (IsBattleWin(a_WinType))
                    {
                        uiManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g6_12");
                        TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g6_12", "g6_12_2_3_Grid", 0);
                    }
                    else
                    {
                        uiManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g6_13");
                    }
                }
                break;
            case BattleDetailType.BATTLE_DETAIL_TYPE_STORY_EVENT_MISSION:
                {
                    // 던전 정보 갱신
                    PlayerData.DungeonManager.Instance.IsRewardAct = true;
                    // Same cast rule as the PVE case: m_BattleEnded must be the BattleEnded_PVE
                    // that OnOpenUI built for this type.
                    PlayerData.DungeonManager.Instance.RewardList = ((BattleEnded_PVE)m_BattleEnded).dropItemList;
                }
                break;
            default:
                break;
        }

        // The prefab is closed here and re-shown by UIActivate in ActResultUI, so it stays hidden
        // while the reason banner plays.
        if (uiManager != null)
        {
            TSingleton<UIPrefabManager>.Instance.UIClose(uiManager.name);
        }

        return uiManager;
    }

	/// <summary>
	/// Shows a prepared result prefab. The dialogue wait state is reset first, even when manager is
	/// null. The prefab is then activated, given a depth, and its open action is run. For wins, a
	/// stage-clear effect is placed 200 units above the prefab's origin, except for DUEL,
	/// MAIN_STORY and raids with dungeon OID 4000.
	/// </summary>
	void ActResultUI(UIManager2 manager, BattleDetailType battleType, BattleWinType winType)
	{
        OnPauseDialogue();

		if (manager == null)
			return;

		TSingleton<UIPrefabManager>.Instance.UIActivate(manager.name);
		TSingleton<CSUIDepthManager>.Instance.OpenUIDepth(manager.gameObject);

		manager.OnOpenAct();

		switch (battleType)
		{
			case BattleDetailType.BATTLE_DETAIL_TYPE_DUEL:
				break;
			case BattleDetailType.BATTLE_DETAIL_TYPE_MAIN_STORY:
				break;
			case BattleDetailType.BATTLE_DETAIL_TYPE_RAID:
				{
                    long dungeonID = CSPlayer.Instance.CurDunID;
                    long dungeonOID = PlayerData.DungeonManager.Instance.GetDungeonOID(dungeonID);
                    // 마지막 던전일 경우
                    if (dungeonOID == 4000L)
                    {
                    }
                    else
                    {
                        if (IsBattleWin(winType))
                        {
                            TSingleton<CSEffectManager>.Instance.OnPlay("FX_stageclear_03", new Vector3(0f, 200f, 0f), manager.transform);
                        }   
                    }
                    
				}
				break;
			default:
                {
                    if (IsBattleWin(winType))
                    {
                        TSingleton<CSEffectManager>.Instance.OnPlay("FX_stageclear_03", new Vector3(0f, 200f, 0f), manager.transform);
                    }
				}
				break;
		}

		// Passes the current repeat flag, which OnOpenUI may already have turned off when the
		// remaining count reached zero.
		OnUpdateRepeatUI(CSBattleObjectMgr.Instance.IsRepeat);
	}

    void OnPauseDialogue()
    {
        CSBattleController.Instance.SetIsWaitingDialogEnd(WaitingDialogEndState.None);
    }

    /// <summary>
    /// Maps a win type to a win or a loss. WIN_ON, HERO_IMMIGRATION_WIN_ON, WIN_MONSTER, WIN_YES,
    /// THREE_WIN_STAGE_2, WIN_1P and WIN_2P count as wins. Every other value, including WIN_LEFT,
    /// WIN_RIGHT and unknown values, counts as a loss. Sound, effects, prefab choice and sprite
    /// text all use this result.
    /// </summary>
    bool IsBattleWin(BattleWinType a_WinType)
    {
        bool isWin = false;

        switch (a_WinType)
        {
            case BattleWinType.WIN_OFF:
                break;
            case BattleWinType.WIN_ON:
                isWin = true;
                break;
            case BattleWinType.HERO_IMMIGRATION_WIN_OFF:
                break;
            case BattleWinType.HERO_IMMIGRATION_WIN_ON:
                isWin = true;
                break;
            case BattleWinType.WIN_LEFT:
                break;
            case BattleWinType.WIN_RIGHT:
                break;
            case BattleWinType.WIN_MONSTER:
                isWin = true;
                break;
            case BattleWinType.WIN_ABLUE:
                break;
            case BattleWinType.WIN_ARED:
                break;
            case BattleWinType.WIN_XYZ:
                break;
            case BattleWinType.WIN_NO:
                break;
            case BattleWinType.WIN_YES:
                isWin = true;
                break;
            case BattleWinType.THREE_WIN_STAGE_2:
                isWin = true;
                break;
            case BattleWinType.WIN_1P:
                isWin = true;
                break;
            case BattleWinType.WIN_2P:
                isWin = true;
                break;
            default:
                break;
        }

        return isWin;
    }

    /// <summary>
    /// Picks the localization key for the end-condition sprite. WIN, GATEOCCUPATION and
    /// FLAGOCUPATION depend on the win result; for example, WIN gives 1033 with a win and 1039 with
    /// a loss. LOSE, WITHDRAW and TIMEOVER ignore the win result. COUNT and unlisted values return
    /// an empty string, which the sprite handler skips.
    /// </summary>
    string GetSpriteText(BattleWinType a_WinType, BattleEndConditionType a_EndType)
    {
        string text = string.Empty;

        bool isBattleWin = IsBattleWin(a_WinType);

        switch (a_EndType)
        {
            // 승리
            case BattleEndConditionType.BATTLE_END_CONDITION_TYPE_WIN:
                {
                    if (isBattleWin)
                    {
                        text = "LOCALIZE_BattleResult_1033";
                    }
                    else
                    {
                        text = "LOCALIZE_BattleResult_1039";
                    }
                }
                break;
            // 성문점령
            case BattleEndConditionType.BATTLE_END_CONDITION_TYPE_GATEOCCUPATION:
                {
                    if (isBattleWin)
                    {
                        text = "LOCALIZE_BattleResult_1036";
                    }
                    else
                    {
                        text = "LOCALIZE_BattleResult_1037";
                    }
                }
                break;
            // 깃발점령
            case BattleEndConditionType.BATTLE_END_CONDITION_TYPE_FLAGOCUPATION:
                {
                    if (isBattleWin)
                    {
                        text = "LOCALIZE_BattleResult_1036";
                    }
                    else
                    {
                        text = "LOCALIZE_BattleResult_1037";
                    }
                }
                break;
            // 패배
            case BattleEndConditionType.BATTLE_END_CONDITION_TYPE_LOSE:
                {
                    text = "LOCALIZE_BattleResult_1034";
                }
                break;
            // 철수 
            case BattleEndConditionType.BATTLE_END_CONDITION_TYPE_WITHDRAW:
                {
                    text = "LOCALIZE_BattleResult_1038";
                }
                break;
            case BattleEndConditionType.BATTLE_END_CONDITION_TYPE_COUNT:
                {
                }
                break;
            // 시간 초과 
            case BattleEndConditionType.BATTLE_END_CONDITION_TYPE_TIMEOVER:
                {
                    text = "LOCALIZE_BattleResult_1035";
                }
                break;
            default:
                break;
        }

        return text;
    }

    /// <summary>
    /// Picks a background name from CSReadOnly constants by end condition. Unlike GetSpriteText,
    /// COUNT is handled and falls back to the win result. GATEOCCUPATION, FLAGOCUPATION and COUNT
    /// depend on the win result; WIN and LOSE give DEF_NAME_UI_1623, WITHDRAW gives
    /// DEF_NAME_UI_1624, and TIMEOVER gives DEF_NAME_UI_1155.
    /// </summary>
    string GetEndedBGName(BattleWinType a_WinType, BattleEndConditionType a_EndType)
    {
        string text = string.Empty;

        bool isBattleWin = IsBattleWin(a_WinType);

        switch (a_EndType)
        {
            // 승리
            case BattleEndConditionType.BATTLE_END_CONDITION_TYPE_WIN:
                {
                    text = CSReadOnly.DEF_NAME_UI_1623;
                }
                break;
            // 성문점령
            case BattleEndConditionType.BATTLE_END_CONDITION_TYPE_GATEOCCUPATION:
                {
                    if (isBattleWin)
                    {
                        text = CSReadOnly.DEF_NAME_UI_1623;
                    }
                    else
                    {
                        text = CSReadOnly.DEF_NAME_UI_1624;
                    }
                }
                break;
            // 깃발점령
            case BattleEndConditionType.BATTLE_END_CONDITION_TYPE_FLAGOCUPATION:
                {
                    if (isBattleWin)
                    {
                        text = CSReadOnly.DEF_NAME_UI_1623;
                    }
                    else
                    {
                        text = CSReadOnly.DEF_NAME_UI_1624;
                    }
                }
                break;
            // 패배
            case BattleEndConditionType.BATTLE_END_CONDITION_TYPE_LOSE:
                {
                    text = CSReadOnly.DEF_NAME_UI_1623;
                }
                break;
            // 철수 
            case BattleEndConditionType.BATTLE_END_CONDITION_TYPE_WITHDRAW:
                {
                    text = CSReadOnly.DEF_NAME_UI_1624;
                }
                break;
            case BattleEndConditionType.BATTLE_END_CONDITION_TYPE_COUNT:
                {
                    if (isBattleWin)
                    {
                        text = CSReadOnly.DEF_NAME_UI_1623;
                    }
                    else
                    {
                        text = CSReadOnly.DEF_NAME_UI_1624;
                    }
                }
                break;
            // 시간 초과 
            case BattleEndConditionType.BATTLE_END_CONDITION_TYPE_TIMEOVER:
                {
                    text = CSReadOnly.DEF_NAME_UI_1155;
                }
                break;
            default:
                break;
        }

        return text;
    }

    /// <summary>
    /// Runs the reason-banner animation with fixed inputs. Because the type is MAIN_STORY and
    /// THREE_WIN_STAGE_2 counts as a win, it ends by showing g6_2.
    /// </summary>
    public void TweenTest()
    {
        StartCoroutine(OnPlayActReasonCoroutine(BattleDetailType.BATTLE_DETAIL_TYPE_MAIN_STORY, BattleWinType.THREE_WIN_STAGE_2));
    }

   /// <summary>
   /// Animates the reason banner, then hands off to the result screen. If the popup, background or
   /// text object is missing, the coroutine stops before opening anything, so neither a result UI
   /// nor a scene change follows.
   /// </summary>
   IEnumerator OnPlayActReasonCoroutine(BattleDetailType a_BattleType, BattleWinType a_WinType)
    {
        GameObject go = GetGameObject("g6_1_1_Popup");

        GameObject bgObj = GetGameObject("g6_1_1_0_BG");
        GameObject textObj = GetGameObject("g6_1_1_1_SpriteText");

        if (bgObj == null)
        {
            yield break;
        }

        if (textObj == null)
        {
            yield break;
        }

        if (go == null)
        {
            yield break;
        }

        Transform bgTrans = bgObj.transform;
        Transform textTrans = textObj.transform;
        
        // The text starts at local x 700 and is brought in by three chained moves.
        textTrans.localPosition = new Vector3(700f, 0f, 0f);

        Vector3 bgMaxScale = new Vector3(1f, 2f, 1f);

        // Each scale phase starts in the completion callback of the one before, so the four phases
        // run in order from scale1 to scale4.
        LeanTween.scale(bgObj, scale1, scaleTime1).setEase(tweenType1)
        .setOnComplete(() => {

            LeanTween.scale(bgObj, scale2, scaleTime2).setEase(tweenType2)
            .setOnComplete(() => {

                LeanTween.scale(bgObj, scale3, scaleTime3).setEase(tweenType3)
                .setOnComplete(() => {
                
                    LeanTween.scale(bgObj, scale4, scaleTime4).setEase(tweenType4);

                });

            });
            
        });

        // The text moves line up with the scale phases. The first move covers scale phases one and
        // two, the second covers phase three, and the third covers phase four; with the defaults
        // that is 0.4 s, 0.5 s and 0.1 s.
        float textMoveTime1 = scaleTime1 + scaleTime2;
        float textMoveTime2 = scaleTime3 + 0f;
        float textMoveTime3 = scaleTime4 + 0f;

        LeanTween.moveLocalX(textObj, textPosX1, textMoveTime1).setEase(tweenType2)
        .setOnComplete(() => {

            LeanTween.moveLocalX(textObj, textPosX2, textMoveTime2).setEase(tweenType3)
            .setOnComplete(() => {

                LeanTween.moveLocalX(textObj, textPosX3, textMoveTime3).setEase(tweenType4);

            });
            
        });

        // The wait is the four scale times plus a 0.2 s hold; with the defaults, 0.2 + 0.2 + 0.5 +
        // 0.1 + 0.2 = 1.2 s. Changing a scale time changes both the animation and this wait.
        float totalTime = scaleTime1 + scaleTime2 + scaleTime3 + scaleTime4 + 0.2f;

        // The result prefab is prepared while the animation runs and stays hidden until
        // ActResultUI runs after the wait.
        UIManager2 uiManager = OnUpdateUIBattleEnd(a_BattleType, a_WinType);


        yield return new WaitForSeconds(totalTime);

        // This UI closes before the result is shown. When no result prefab exists for the battle
        // type, such as PVE or STORY_EVENT_MISSION, the previous scene is loaded instead.
        TSingleton<UIPrefabManager>.Instance.UIClose(name);

        if (uiManager != null)
        {
            ActResultUI(uiManager, a_BattleType, a_WinType);
        }
        else
        {
            TSingleton<CSSceneManager>.Instance.ChangeScene(TSingleton<CSSceneManager>.Instance.ePrevScene);
        }
        
        yield return null;
    }
    #endregion // Protocol Function
    #region Public Function
    /// <summary>
    /// Entry point for a new battle-end packet; it must run before OnUpdateUI(long), which reuses
    /// the buffer kept here. Before parsing, it counts down repeat battles, hides the chat UI and
    /// deletes the s1_3 to s1_6 UIs.
    /// </summary>
    public void OnOpenUI(byte[] a_Buffer, int a_Length)
	{
		// Repeat bookkeeping: a positive remaining count drops by one. Once the count is zero or
		// below, repeat mode is turned off and the troop object id is cleared. Example:
		// RepeatRemain 1 becomes 0 and repeating stops; 3 becomes 2 and repeating continues.
		if (CSBattleObjectMgr.Instance.IsRepeat)
		{
			if (CSBattleObjectMgr.Instance.RepeatRemain > 0)
			{
				--CSBattleObjectMgr.Instance.RepeatRemain;
			}

			if (CSBattleObjectMgr.Instance.RepeatRemain <= 0)
			{
				CSBattleObjectMgr.Instance.IsRepeat = false;
                CSBattleObjectMgr.Instance.TroopsObjectID = 0;
			}
		}

		CSChatManager.Instance.Set_Active_ChatUI(false);

		TSingleton<UIPrefabManager>.Instance.UIDelete("s1_3");
		TSingleton<UIPrefabManager>.Instance.UIDelete("s1_4");
		TSingleton<UIPrefabManager>.Instance.UIDelete("s1_5");
		TSingleton<UIPrefabManager>.Instance.UIDelete("s1_6");

        string a_kakao = string.Empty;

		// Clearing the previous parser first means a battle type with no case below leaves
		// m_BattleEnded null, and OnUpdateUI(long) then does nothing.
		if (m_BattleEnded != null)
		{
			m_BattleEnded = null;
		}

		CInputBuffer buffer = new CInputBuffer(a_Buffer, 0);

		var battleType = (BattleDetailType)buffer.ReadVarint64();

		// Only the first varint, the battle type, is read here; the parser's Init receives the
		// whole buffer from offset 0. When a_kakao is set it is passed to Retention below, and
		// types without one skip that call.
		switch (battleType)
		{
			case BattleDetailType.BATTLE_DETAIL_TYPE_COMPETE:						// 쟁패전
				m_BattleEnded = new BattleEnded_COMPETE();
				a_kakao = "act_pvp";
				break;
			case BattleDetailType.BATTLE_DETAIL_TYPE_CHAOS:							// 카오스전
				m_BattleEnded = new BattleEnded_CHAOS();
				break;
			case BattleDetailType.BATTLE_DETAIL_TYPE_DUEL:							// 듀얼(영웅날인. 진영전. 지역전용-필드)
				m_BattleEnded = new BattleEnded_DUEL();
				break;
			case BattleDetailType.BATTLE_DETAIL_TYPE_COMPASS:						// 나침반
				break;
			case BattleDetailType.BATTLE_DETAIL_TYPE_MAZE:							// 미로
				break;
			case BattleDetailType.BATTLE_DETAIL_TYPE_PVE:							// pve전투 PVP_MAIN_STORY
				m_BattleEnded = new BattleEnded_PVE();
				break;
			case BattleDetailType.BATTLE_DETAIL_TYPE_CONTINUED:						// 연속전
				break;
			case BattleDetailType.BATTLE_DETAIL_TYPE_FREEWAR:						// 자유전
				m_BattleEnded = new BattleEnded_FREEWAR();
				a_kakao = "act_pvp_live";
				break;
			case BattleDetailType.BATTLE_DETAIL_TYPE_MANTOMAN:						// 일대일전투/양궁 PVP_ATTACK_1VS1
				m_BattleEnded = new BattleEnded_MANTOMAN();
				a_kakao = "act_pvp_mantoman";
				break;
			case BattleDetailType.BATTLE_DETAIL_TYPE_LEADERTRIAL:					// 통솔력
				break;
			case BattleDetailType.BATTLE_DETAIL_TYPE_TRIAL:							// 시련 PVP_ATTACK_GROUP
				m_BattleEnded = new BattleEnded_PVE();
				a_kakao = "act_pvp_one";
				break;
			case BattleDetailType.BATTLE_DETAIL_TYPE_RAID:							// 레이드 PVP_ATTACK_MONSTER
				{
                    long dungeonID = CSPlayer.Instance.CurDunID;
                    long dungeonOID = PlayerData.DungeonManager.Instance.GetDungeonOID(dungeonID);
                    // 마지막 던전일 경우
                    if (dungeonOID == 4000L)
					{
						m_BattleEnded = new BattleEnded_RAID();
					}
					else
					{
						m_BattleEnded = new BattleEnded_RAID();
						a_kakao = "act_corps_raid";
					}
				}
				break;
			case BattleDetailType.BATTLE_DETAIL_TYPE_MAIN_STORY:					// 던전 PVE
				m_BattleEnded = new BattleEnded_PVE();
				a_kakao = "act_pvp";
                break;
			case BattleDetailType.BATTLE_DETAIL_TYPE_TOURNAMENT:					// PVP_ATTACK_1VSALL
				m_BattleEnded = new BattleEnded_PVE();
				a_kakao = "act_pvp_daily";
				break;
			case BattleDetailType.BATTLE_DETAIL_TYPE_STORY_EVENT_MISSION:			// 스토리, 이벤트 미션
				m_BattleEnded = new BattleEnded_PVE();
				break;
			case BattleDetailType.BATTLE_DETAIL_TYPE_SKIRMISH:						// 국지전, 진영전
				m_BattleEnded = new BattleEnded_PVE();
				break;
			case BattleDetailType.BATTLE_DETAIL_TYPE_DUNGEON_MULTI:					// 공유 던전 게임 타입
				m_BattleEnded = new BattleEnded_PVE();
                break;
			default:
				break;
		}

		// The buffer and length are kept only when a parser exists, so m_Buffer can still hold an
		// earlier packet when this one has no parser. OnUpdateUI(long) checks m_BattleEnded before
		// using m_Buffer.
		if (m_BattleEnded != null)
		{
			m_BattleEnded.Init(a_Buffer, a_Length);
			m_Buffer = a_Buffer;
            m_Length = a_Length;
        }

		if (!string.IsNullOrEmpty(a_kakao))
		{
			TSingleton<SGIgawManager>.Instance.Retention(a_kakao);
		}
	}

	/// <summary>
	/// Stores the winner for the background handler and parses the kept packet again. It does
	/// nothing unless OnOpenUI created a parser.
	/// </summary>
	public void OnUpdateUI(long a_Winner)
	{
		if (m_BattleEnded != null)
		{
            m_Winner = a_Winner;
			OnUpdateUI(m_Buffer, m_Length);
		}
	}

	/// <summary>
	/// Returns the parser created by OnOpenUI, or null when the last battle type had none.
	/// </summary>
	public IBattleEnded GetBattleEnded()
	{
		return m_BattleEnded;
	}

	/// <summary>
	/// Receives the repeat flag from ActResultUI; the body takes no action for either value.
	/// </summary>
	void OnUpdateRepeatUI(bool a_IsRepeat)
	{
		if (a_IsRepeat)
		{
		}
	}
    #endregion // Public Function
}

/*
 * Builds the raid result screen and adds the boss panel plus an optional repeat attack. OnMsg2
 * stores the BattleEnded_RAID record from the "g6_1" manager, and the callbacks in InitUIManager
 * turn it into the boss portrait, name, HP bar, HP percentage, try count, points and ranks. The
 * boss portrait and name come from CSV tables keyed by the record's TroopPosTID, and the level
 * comes from CSPlayer.RaidBossLevel, which OnDestroy resets. OnOpenAct grows the panels in
 * sequence and asks for a UI update of the HP bar. When CSBattleObjectMgr.IsRepeat is set,
 * OnOpenAct also starts a per-second countdown that ends in an attack request on the stored troop
 * object. The return button clears all repeat state before it changes the scene, and this ends the
 * repeat chain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LanvoTra.PlayerData;

public class CSG6_17 : CSBattleEndedManager 
{
	#region Data
	/// <summary>
	/// Set in OnMsg2 by casting what CSG6_1.GetBattleEnded returns; the boss, HP, try, point and
	/// rank callbacks all read from it.
	/// </summary>
	private BattleEnded_RAID m_battleResultInfo;
	#endregion //Data
	
	#region Method
	/// <summary>
	/// RaidBossLevel is zeroed here, and the boss name callback reads it, so the name shows the
	/// real level only while this screen is alive.
	/// </summary>
	protected override void OnDestroy()
	{
		this.Release();
		CSPlayer.Instance.RaidBossLevel = 0;
	}
	
	/// <summary>
	/// Two callbacks, for the repeat button and its text, return no content. The first only hides
	/// the button; the second leaves the text to the countdown coroutine.
	/// </summary>
	protected override void InitUIManager()
	{
        SpecialControlHandler.Add("g6_17_1_0_Title", Onxxx_ResultTitleImage);
        SpecialControlHandler.Add("g6_17_1_1_1_Icon", Onxxx_g6_17_1_1_1_Icon);
        SpecialControlHandler.Add("g6_17_1_1_2_Name", Onxxx_g6_17_1_1_2_Name);
        SpecialControlHandler.Add("g6_17_1_1_3_Prog", Onxxx_g6_17_1_1_3_Prog);
        SpecialControlHandler.Add("g6_17_1_1_3_1_Label", Onxxx_g6_17_1_1_3_1_Label);
        SpecialControlHandler.Add("g6_17_1_1_4_1_Name", Onxxx_g6_17_1_1_4_1_Name);
        SpecialControlHandler.Add("g6_17_1_1_4_2_Value", Onxxx_g6_17_1_1_4_2_Value);
        SpecialControlHandler.Add("g6_17_2_1_Title", Onxxx_g6_17_2_1_Title);
        SpecialControlHandler.Add("g6_17_2_3_1_Name", Onxxx_g6_17_2_3_1_Name);
        SpecialControlHandler.Add("g6_17_2_3_2_Value", Onxxx_g6_17_2_3_2_Value);
        SpecialControlHandler.Add("g6_17_2_4_1_Name", Onxxx_g6_17_2_4_1_Name);
        SpecialControlHandler.Add("g6_17_2_4_2_Value", Onxxx_g6_17_2_4_2_Value);
        SpecialControlHandler.Add("g6_17_2_5_1_Value", Onxxx_g6_17_2_5_1_Value);
        SpecialControlHandler.Add("g6_17_2_5_2_Label", Onxxx_g6_17_2_5_2_Label);
        SpecialControlHandler.Add("g6_17_3_1_Title", Onxxx_g6_17_3_1_Title);
		SpecialControlHandler.Add("g6_17_3_3_1_Name", Onxxx_g6_17_3_3_1_Name);
		SpecialControlHandler.Add("g6_17_3_3_2_Value", Onxxx_g6_17_3_3_2_Value);
		SpecialControlHandler.Add("g6_17_3_4_1_Value", Onxxx_g6_17_3_4_1_Value);
		SpecialControlHandler.Add("g6_17_3_4_2_Label", Onxxx_g6_17_3_4_2_Label);
        SpecialControlHandler.Add("g6_17_4_1_2_Name", Onxxx_g6_17_4_1_2_Name);
        SpecialControlHandler.Add("g6_17_4_2_Repeat", Onxxx_g6_17_4_2_Repeat);
        SpecialControlHandler.Add("g6_17_4_2_1_Name", Onxxx_g6_17_4_2_1_Name);

        InitButtonHandler();
	}
	
    /// <summary>
    /// Unlike CSG6_16, the repeat flags are not cleared here, so IsRepeat, the remaining count and
    /// TroopsObjectID still hold when OnOpenAct and OnClick_RepeatBtn read them.
    /// </summary>
    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        UIManager2 uiManager2 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g6_1");

        if (uiManager2 != null)
        {
            m_battleResultInfo = (BattleEnded_RAID)((CSG6_1)uiManager2).GetBattleEnded();
        }

        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }
	
	/// <summary>
	/// The panels tween in the same way as CSG6_16: scale (2,0,0) to one in 0.3 s each, started at
	/// 0, 0.3 and 0.6 s.
	/// </summary>
	public override void OnOpenAct( )
	{
		float delay = 0.0f;
		float top_time = 0.3f;
		float center_time = 0.3f;
		float bottom_time = 0.3f;
		
		Transform top = GetUIGameObject("g6_17_1_TopUI");
		Transform center = GetUIGameObject("g6_17_2_CenterUI");
		Transform bottom = GetUIGameObject("g6_17_3_BottomUI");
		
		top.localScale = new Vector3(2, 0, 0);
		LeanTween.scale(top.gameObject, Vector3.one, top_time);
		delay += top_time;
		
		center.localScale = new Vector3(2, 0, 0);
		LeanTween.scale(center.gameObject, Vector3.one, center_time).setDelay(delay);
		delay += center_time;
		
		bottom.localScale = new Vector3(2, 0, 0);
		LeanTween.scale(bottom.gameObject, Vector3.one, bottom_time).setDelay(delay);
		delay += bottom_time;

        // Sends UI_UPDATE through UIPrefabManager to this g6_17 screen and names the HP bar
        // widget, g6_17_1_1_3_Prog, in the parameter string.
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g6_17", UIMessage.UI_UPDATE, 0, 0, "g6_17_1_1_3_Prog");

        // The countdown runs only in repeat mode. Stopping the coroutine by the same string name
        // first keeps a second OnOpenAct from running two countdowns at once.
        if (CSBattleObjectMgr.Instance.IsRepeat)
        {
            GameObject goTmp = GetGameObject("g6_17_4_2_1_Name");
            if (goTmp)
            {
                StopCoroutine("RepeatCountCoroutine");
                StartCoroutine("RepeatCountCoroutine", goTmp);
            }
        }
	}
	
	protected void InitButtonHandler()
	{
			EventButtonAdder("g6_17_4_1_Guild", "OnClick_g6_17_4_1_Guild");	//귀환
			// Both handlers are given by method name strings, so renaming either method has to be
			// matched here.
			EventButtonAdder("g6_17_4_2_Repeat", "OnClick_RepeatBtn");	//반복공격
	}

	protected override void OnExitBattle()
	{
		OnClick_g6_17_4_1_Guild();
	}
	
	/// <summary>
	/// Clearing the repeat state first ends the chain. A countdown that is still running then finds
	/// IsRepeat false, and OnClick_RepeatBtn requests nothing.
	/// </summary>
	private void OnClick_g6_17_4_1_Guild()
	{
        CSBattleObjectMgr.Instance.IsRepeat = false;
        CSBattleObjectMgr.Instance.RepeatRemain = 0;
        CSBattleObjectMgr.Instance.MaxRepeat = 0;
        CSBattleObjectMgr.Instance.TroopsObjectID = 0;

		long lGuildID = CSPlayer.Instance.Get_GuildID_Me();
		long lGuildMemberAID = CSPlayer.Instance.GetMyAID();
		if (GuildManager.Instance.IsGuildJoin(lGuildID, lGuildMemberAID) == true)
		{
			TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.GUILDAREA);
		}
		else
		{
			TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_City);
		}
	}

	/// <summary>
	/// Does nothing unless repeat mode is on; otherwise it sends an attack request for the stored
	/// troop object with both vectors set to zero.
	/// </summary>
	private void OnClick_RepeatBtn()
	{
        if(CSBattleObjectMgr.Instance.IsRepeat)
		{
            long tempTroopsObjectID = CSBattleObjectMgr.Instance.TroopsObjectID;

			CSGameConnector.Instance.Request_Attack(tempTroopsObjectID, Vector3.zero, Vector3.zero);
		}
	}
	
    //레이드 타이틀
    private string Onxxx_ResultTitleImage(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string retName = string.Empty;

        retName = "LOCALIZE_BattleResult_1006";

        return retName;
    }

    //레이드 보스 아이콘
    private string Onxxx_g6_17_1_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string retName = string.Empty;

        // The portrait takes two lookups: TroopPosTID gives a commander ID from TPOS_GENERAL_CMD,
        // and that ID gives an image name from CMD_PORTRAIT_FR. A non-positive value at either
        // step leaves the name empty.
        if (m_battleResultInfo.TroopPosTID > 0)
        {
            long hd_bossTid = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", m_battleResultInfo.TroopPosTID);
            if (hd_bossTid > 0)
            {
                retName = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_FR", hd_bossTid);
            }
            
        }

        return retName;
    }
    
    //레이드 보스명
	private string Onxxx_g6_17_1_1_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
        resultType = ScriptNameType.StringName;

        string retName = string.Empty;

        // The name comes from the TroopsPosition table, but the level comes from the player, not
        // the record, e.g. a level of 12 gives "<boss name> Lv.12".
        if (m_battleResultInfo.TroopPosTID > 0)
        {
            string hd_bossName = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", m_battleResultInfo.TroopPosTID);
            long hd_bossLevel = CSPlayer.Instance.RaidBossLevel;

            retName = hd_bossName + " Lv." + hd_bossLevel.ToString();
        }
        
		return retName;
	}
	
    //레이드 보스 HP 바
	private string Onxxx_g6_17_1_1_3_Prog(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
        // None means the returned string is not used as content; the callback works only by
        // setting the UIProgressBar it finds on the widget.
        resultType = ScriptNameType.None;

        string retName = string.Empty;

		UIProgressBar progressBar = cgo.GetComponent<UIProgressBar>();
		if(progressBar != null)
		{
			progressBar.value = 0.0f;
            if (m_battleResultInfo.leftHPPer > 0)
            {
                // leftHPPer is a 0–100 percentage mapped to the bar's 0–1 range, e.g. 35 becomes
                // 0.35; zero or a negative value leaves the bar empty.
                progressBar.value = (float)((float)m_battleResultInfo.leftHPPer / 100.0f);
            }
            else
            {
                progressBar.value = 0.0f;
            }
		}
		
		return retName;
	}
	
    //레이드 보스 HP %
	private string Onxxx_g6_17_1_1_3_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
        resultType = ScriptNameType.StringName;
        
        string retName = string.Empty;

        // The percentage is printed as stored, e.g. 35 becomes "35%", and it is not limited the
        // way the bar value is.
        retName = string.Format("{0}%", m_battleResultInfo.leftHPPer);

        return retName;
	}

    //피해 누적
    private string Onxxx_g6_17_1_1_4_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG6_17__1");
    }

    private string Onxxx_g6_17_1_1_4_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        // The localized string is used as a format string with tryCount as {0}.
        return string.Format(CSUtils.GetLocalString("CSG6_17__2"), m_battleResultInfo.tryCount);
    }

	//레이드 기여도 (문구)
	private string Onxxx_g6_17_2_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG6_17__3");
	}
	
	//보스사냥 기여도1 (문구)
	private string Onxxx_g6_17_2_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG6_17__4");
	}
	
	//보스사냥 기여도1 (값)
	private string Onxxx_g6_17_2_3_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string valueString = string.Empty;
		
		long thisdealPoint = m_battleResultInfo.thisdealPoint;
		if (thisdealPoint >= 0)
		{
			valueString = string.Format("{0:N0}", thisdealPoint);
		}
		
		return valueString;
	}
	
	//보스사냥 기여도2 (문구)
	private string Onxxx_g6_17_2_4_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG6_17__5");
	}
	
	//보스사냥 기여도2 (값)
	private string Onxxx_g6_17_2_4_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string valueString = string.Empty;
		
		long weekPriDealPoint = m_battleResultInfo.weekPriDealPoint;
		if (weekPriDealPoint >= 0)
		{
			valueString = string.Format("{0:N0}", weekPriDealPoint);
		}
		
		return valueString;
	}
	
	//보스사냥 순위
	private string Onxxx_g6_17_2_5_1_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string valueString = string.Empty;
		
		long weekPriOrder = m_battleResultInfo.weekPriOrder;
		
		if (weekPriOrder > 0)
		{
			valueString = weekPriOrder.ToString();
			// The personal rank here uses the suffix key from the CSG6_16 string set.
			valueString += CSUtils.GetLocalString("CSG6_16__11");
		}
		else
		{
			//가독성을 이유로 강제로 폰트사이즈 조정
			UILabel label = cgo.GetComponent<UILabel>();
			if (label)
			{
				label.fontSize = 30;
				label.pivot = UIWidget.Pivot.Center;
			}
			
			valueString = CSUtils.GetLocalString("CSG6_17__7");
		}
		
		return valueString;
	}

	/// <summary>
	/// The label is filled only for a positive rank, matching the number branch of the rank value;
	/// when that value shows fallback text, the label stays empty.
	/// </summary>
	private string Onxxx_g6_17_2_5_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string valueString = string.Empty;
		
		long weekPriOrder = m_battleResultInfo.weekPriOrder;
		
		if (weekPriOrder > 0)
		{
			valueString = CSUtils.GetLocalString("CSG6_16__11");
		}
		
		return valueString;
	}
	
	//보드전 길드 총 기여도 (문구)
	private string Onxxx_g6_17_3_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG6_17__8");
	}

	//보드전 길드 총 기여도 (문구)
	private string Onxxx_g6_17_3_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG6_17__9");
	}

	//보드전 길드 총 기여도 (값)
	private string Onxxx_g6_17_3_3_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string valueString = string.Empty;
		
		long weekGuildDealPoint = m_battleResultInfo.weekGuildDealPoint;
		if (weekGuildDealPoint >= 0)
		{
			valueString = string.Format("{0:N0}", weekGuildDealPoint);
		}

		return valueString;
	}

	//보드전 길드 총 기여도 순위 (값)
	private string Onxxx_g6_17_3_4_1_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string valueString = string.Empty;

		long weekGuildOrder = m_battleResultInfo.weekGuildOrder;
		if (weekGuildOrder > 0)
		{
			valueString = weekGuildOrder.ToString();
			// A positive guild rank gets the same suffix as the personal rank; zero or a negative
			// rank shows its own fallback text in a 26-point centered label.
			valueString += CSUtils.GetLocalString("CSG6_16__11");
		}
		else
		{			
			//가독성을 이유로 강제로 폰트사이즈 조정
			UILabel label = cgo.GetComponent<UILabel>();
			if (label)
			{
				label.fontSize = 26;
				label.pivot = UIWidget.Pivot.Center;
			}
			
			valueString = CSUtils.GetLocalString("CSG6_17__11");
		}
		
		return valueString;
	}

	//보드전 길드 기여도 순위 (문구)
	private string Onxxx_g6_17_3_4_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string valueString = string.Empty;
		
		valueString = CSUtils.GetLocalString("CSG6_16__11");
		
		return valueString;
	}

	//귀환 (문구)
	private string Onxxx_g6_17_4_1_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG6_17__12");
	}
	
	//반복공격
	private string Onxxx_g6_17_4_2_Repeat(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// The button is only ever hidden here, never shown, so it keeps its prefab state while
		// repeat mode is on.
		resultType = ScriptNameType.None;

		if(CSBattleObjectMgr.Instance.IsRepeat == false)
		{
			cgo.SetActive(false);
		}

		return string.Empty;
	}

	//반복내용
	private string Onxxx_g6_17_4_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// The text of this widget is written by RepeatCountCoroutine, so the callback returns
		// nothing.
		resultType = ScriptNameType.None;
		
			return string.Empty;
	}

	/// <summary>
	/// Counts down from DEF_WORLD_BATTLE_END_SEARCH_COUNT. Each step writes the current number into
	/// the label's localized format, decrements it, then waits one second, e.g. 3 shows 3, 2, 1
	/// over three seconds. After the last step it calls OnClick_RepeatBtn. If the constant is zero
	/// or less, the attack is requested at once. If the object or its UILabel is missing, no attack
	/// is requested.
	/// </summary>
	IEnumerator RepeatCountCoroutine(GameObject a_GO)
	{
		if (a_GO != null)
		{
			UILabel a_Label = a_GO.GetComponent<UILabel>();
			if (a_Label != null)
			{
				long count = CSReadOnly.DEF_WORLD_BATTLE_END_SEARCH_COUNT;
				while (count > 0)
				{
                    a_Label.text = string.Format(CSUtils.GetLocalString("CSG6_17__13"), count);
                    count--;
                    
                    yield return new WaitForSeconds(1.0f);
				}
                OnClick_RepeatBtn();
			}
		}

        yield return null;
	}
	#endregion //Method
}

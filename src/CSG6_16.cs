/*
 * Builds the raid result screen from a BattleEnded_RAID record and sends the player back
 * afterwards. InitUIManager maps widget names to callbacks, and each callback returns a string
 * with a ScriptNameType that marks it as an image name or as text. OnMsg2 takes the record from
 * the "g6_1" manager and stores it, and it clears the repeat-attack state before the base handling
 * runs. The value and rank callbacks read the stored record, so it needs to be in place before
 * they run. OnOpenAct grows the three panels one after another, and both the return button and
 * OnExitBattle change the scene based on guild membership.
 */
using System.Collections.Generic;
using UnityEngine;
using LanvoTra.PlayerData;

public class CSG6_16 : CSBattleEndedManager 
{
	#region Data
	/// <summary>
	/// Set in OnMsg2 by casting what CSG6_1.GetBattleEnded returns; the point, deal and rank
	/// callbacks read their numbers from it.
	/// </summary>
	private BattleEnded_RAID m_battleResultInfo;
	#endregion //Data

	#region Method
	/// <summary>
	/// Release runs first, then RaidBossLevel goes back to 0, so no later screen sees this raid's
	/// boss level.
	/// </summary>
	protected override void OnDestroy()
	{
		this.Release();
		CSPlayer.Instance.RaidBossLevel = 0;
	}
	
	/// <summary>
	/// The keys are widget names, and each is paired with the callback that supplies that widget's
	/// image or text; the button handlers are wired afterwards.
	/// </summary>
	protected override void InitUIManager()
	{
        SpecialControlHandler.Add("g6_16_1_0_Title", Onxxx_ResultTitleImage);
        SpecialControlHandler.Add("g6_16_2_1_Title", Onxxx_g6_16_2_1_Title);
        SpecialControlHandler.Add("g6_16_2_3_1_Name", Onxxx_g6_16_2_3_1_Name);
        SpecialControlHandler.Add("g6_16_2_3_2_Value", Onxxx_g6_16_2_3_2_Value);
        SpecialControlHandler.Add("g6_16_2_4_1_Name", Onxxx_g6_16_2_4_1_Name);
        SpecialControlHandler.Add("g6_16_2_4_2_Value", Onxxx_g6_16_2_4_2_Value);
        SpecialControlHandler.Add("g6_16_2_5_1_Value", Onxxx_g6_16_2_5_1_Value);
        SpecialControlHandler.Add("g6_16_3_1_Title", Onxxx_g6_16_3_1_Title);
        SpecialControlHandler.Add("g6_16_3_3_1_Name", Onxxx_g6_16_3_3_1_Name);
        SpecialControlHandler.Add("g6_16_3_3_2_Value", Onxxx_g6_16_3_3_2_Value);
        SpecialControlHandler.Add("g6_16_3_4_1_Value", Onxxx_g6_16_3_4_1_Value);
        SpecialControlHandler.Add("g6_16_3_4_2_Label", Onxxx_g6_16_3_4_2_Label);
        SpecialControlHandler.Add("g6_16_4_1_2_Name", Onxxx_g6_16_4_1_2_Name);

        InitButtonHandler();
	}

    /// <summary>
    /// The record is fetched before base.OnMsg2, so the base handling already sees it. If the g6_1
    /// manager is absent, the field keeps its earlier value. The casts throw if that manager is not
    /// a CSG6_1 or its result is not a BattleEnded_RAID.
    /// </summary>
    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        UIManager2 uiManager2 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g6_1");

        if (uiManager2 != null)
        {
            m_battleResultInfo = (BattleEnded_RAID)((CSG6_1)uiManager2).GetBattleEnded();
        }

        // This screen offers no repeat attack, so the repeat flags, counters and troop ID are all
        // cleared on entry; CSG6_17 clears them only when the player returns.
        CSBattleObjectMgr.Instance.IsRepeat = false;
        CSBattleObjectMgr.Instance.RepeatRemain = 0;
        CSBattleObjectMgr.Instance.MaxRepeat = 0;
        CSBattleObjectMgr.Instance.TroopsObjectID = 0;

        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }
	
	/// <summary>
	/// Each panel starts at scale (2,0,0), twice as wide with no height, and tweens to one in 0.3
	/// s. The delays add up, so the top panel starts at 0 s, the center at 0.3 s and the bottom at
	/// 0.6 s, and all three finish by 0.9 s.
	/// </summary>
	public override void OnOpenAct( )
	{
		float delay = 0.0f;
		float top_time = 0.3f;
		float center_time = 0.3f;
		float bottom_time = 0.3f;
		
		Transform top = GetUIGameObject("g6_16_1_TopUI");
		Transform center = GetUIGameObject("g6_16_2_CenterUI");
		Transform bottom = GetUIGameObject("g6_16_3_BottomUI");
		
		top.localScale = new Vector3(2, 0, 0);
		LeanTween.scale(top.gameObject, Vector3.one, top_time);
		delay += top_time;
		
		center.localScale = new Vector3(2, 0, 0);
		LeanTween.scale(center.gameObject, Vector3.one, center_time).setDelay(delay);
		delay += center_time;
		
		bottom.localScale = new Vector3(2, 0, 0);
		LeanTween.scale(bottom.gameObject, Vector3.one, bottom_time).setDelay(delay);
		delay += bottom_time;
	}

	protected void InitButtonHandler()
	{
			// The handler is given by its method name as a string, so a rename of
			// OnClick_g6_16_4_1_Guild has to be matched here.
			EventButtonAdder("g6_16_4_1_Guild", "OnClick_g6_16_4_1_Guild");	//귀환
	}

	/// <summary>
	/// Leaving the battle does the same as pressing the return button.
	/// </summary>
	protected override void OnExitBattle()
	{
		OnClick_g6_16_4_1_Guild();
	}
	
	/// <summary>
	/// If IsGuildJoin confirms the player's own guild ID and account ID, the player goes to the
	/// guild area; otherwise the player goes to the lobby's city sub-scene.
	/// </summary>
	private void OnClick_g6_16_4_1_Guild()
	{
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

    //레이드 타이틀
    private string Onxxx_ResultTitleImage(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // ImageName tells the caller that the returned key is an image name, not text to display.
        a_ResultType = ScriptNameType.ImageName;

        string retName = string.Empty;

        retName = "LOCALIZE_BattleResult_1005";
        
        return retName;
    }

	//슈퍼레이드 기여도 (문구)
	private string Onxxx_g6_16_2_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG6_16__1");
	}

	//슈퍼레이드 기여도1 (문구)
	private string Onxxx_g6_16_2_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG6_16__2");
	}

	//슈퍼레이드 기여도1 (값)
	private string Onxxx_g6_16_2_3_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// A negative point value returns an empty string; zero or more is shown with group
		// separators, e.g. 1234567 becomes "1,234,567" under a culture that uses commas.
		resultType = ScriptNameType.StringName;

		string valueString = string.Empty;

		long thisdealPoint = m_battleResultInfo.thisdealPoint;
		if (thisdealPoint >= 0)
		{
			valueString = string.Format("{0:N0}", thisdealPoint);
		}

		return valueString;
	}
	
	//슈퍼레이드 기여도2 (문구)
	private string Onxxx_g6_16_2_4_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG6_16__3");
	}

	//슈퍼레이드 기여도2 (값)
	private string Onxxx_g6_16_2_4_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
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

	//슈퍼레이드 순위
	private string Onxxx_g6_16_2_5_1_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// A positive rank is shown as the number followed by the localized suffix, e.g. 3 becomes
		// "3" plus that suffix. Zero or a negative rank shows a localized fallback text instead.
		resultType = ScriptNameType.StringName;

		string valueString = string.Empty;

		long weekPriOrder = m_battleResultInfo.weekPriOrder;

		if (weekPriOrder > 0)
		{
			valueString = weekPriOrder.ToString();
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
			
			valueString = CSUtils.GetLocalString("CSG6_16__5");
		}
		
		return valueString;
	}

	//슈퍼레이드 총 기여도 (문구)
	private string Onxxx_g6_16_3_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG6_16__6");
	}

	//슈퍼레이드 총 기여도 (문구)
	private string Onxxx_g6_16_3_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG6_16__7");
	}

	//슈퍼레이드 총 기여도 (값)
	private string Onxxx_g6_16_3_3_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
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
	
	//슈퍼레이드 총 기여도 순위 (값)
	private string Onxxx_g6_16_3_4_1_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string valueString = string.Empty;

		long weekGuildOrder = m_battleResultInfo.weekGuildOrder;
		if (weekGuildOrder > 0)
		{
			valueString = weekGuildOrder.ToString();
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
			
			valueString = CSUtils.GetLocalString("CSG6_16__9");
		}
		
		return valueString;
	}

	//슈퍼레이드 총 기여도 순위 (문구)
	private string Onxxx_g6_16_3_4_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Always returns the same suffix key that the rank values append.
		resultType = ScriptNameType.StringName;
		
		string valueString = string.Empty;
		
		valueString = CSUtils.GetLocalString("CSG6_16__11");
		
		return valueString;
	}
	
	//귀환 (문구)
	private string Onxxx_g6_16_4_1_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG6_16__10");
	}
	#endregion //Method
}

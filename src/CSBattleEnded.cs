/*
 * Two battle-end result screens built on CSBattleEndedManager: CSG6_3 reads a BattleEnded_PVE
 * result and CSG6_4 reads a BattleEnded_CHAOS result. Each one works the same way. InitUIManager
 * maps control names to callbacks that return a text or image key, and wires the buttons to
 * handlers that switch scenes. OnMsg2 copies the battle-ended data from the "g6_1" UI manager into
 * m_battleResultInfo before it passes the message on. OnOpenAct then scales the top, center and
 * bottom panels in, one after another. Several CSG6_4 value callbacks read m_battleResultInfo, so
 * they rely on OnMsg2 having assigned it first.
 */
using UnityEngine;
using System.Collections.Generic;
using LanvoTra.PlayerData;

public class CSG6_3 : CSBattleEndedManager
{
    /// <summary>
    /// Filled only in OnMsg2, from the "g6_1" manager's data. It stays unset until that manager
    /// exists.
    /// </summary>
    BattleEnded_PVE m_battleResultInfo;
    /// <summary>
    /// Hands teardown to the base class's Release.
    /// </summary>
    override protected void OnDestroy()
    {
        Release();
    }
    /// <summary>
    /// Each key is a UI control name, and the callback linked to it returns that control's content
    /// key and says how to read it. Buttons are wired last, through InitButtonHandler.
    /// </summary>
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g6_3_1_0_Title", Onxxx_ResultTitleImage);
        SpecialControlHandler.Add("g6_3_2_1_Title", Onxxx_g6_3_2_1_Title);
        SpecialControlHandler.Add("g6_3_2_2_Desc", Onxxx_g6_3_2_2_Desc);
        SpecialControlHandler.Add("g6_3_3_1_Title", Onxxx_g6_3_3_1_Title);
        SpecialControlHandler.Add("g6_3_3_2_1_2_Name", Onxxx_g6_3_3_2_1_2_Name);
        SpecialControlHandler.Add("g6_3_3_2_2_2_Name", Onxxx_g6_3_3_2_2_2_Name);
        SpecialControlHandler.Add("g6_3_3_2_3_2_Name", Onxxx_g6_3_3_2_3_2_Name);
        SpecialControlHandler.Add("g6_3_3_2_4_2_Name", Onxxx_g6_3_3_2_4_2_Name);
        SpecialControlHandler.Add("g6_3_4_1_2_Name", Onxxx_g6_3_4_1_2_Name);
        SpecialControlHandler.Add("g6_3_4_2_2_Name", Onxxx_g6_3_4_2_2_Name);
        SpecialControlHandler.Add("g6_3_4_3_2_Name", Onxxx_g6_3_4_3_2_Name);
        SpecialControlHandler.Add("g6_3_4_4_2_Name", Onxxx_g6_3_4_4_2_Name);
        InitButtonHandler();
    }
    /// <summary>
    /// Fetches the result on every message, so the field follows whatever g6_1 currently holds. The
    /// cast assumes the "g6_1" manager is a CSG6_1 whose data is a BattleEnded_PVE.
    /// </summary>
    public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
    {
        {
            // g6_3 process g6_1 ui's battle ended Info.
            UIManager2 uim = TSingleton<UIPrefabManager>.Instance.GetUIManager("g6_1");
            if (uim != null)
            {
                m_battleResultInfo = (BattleEnded_PVE)((CSG6_1)uim).GetBattleEnded();
            }
        }
        // The field is assigned before the base handler runs, so anything the base triggers on
        // this message already sees the current result.
        base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
    }

    /// <summary>
    /// Opening first checks the most recent nation's quest. Then the three panels scale in, one
    /// after another, and any repeat mode is cleared.
    /// </summary>
    public override void OnOpenAct()
    {
        long nationID = TSingleton<CSUtilManager>.Instance.GetRecentNationTID();
        // A quest ID of 0 or less means no quest is looked up and no reward message is sent.
        long nQuestID = TSingleton<CSDicDataManager>.Instance.GetQuestIDInNation(nationID);
        if (nQuestID > 0)
        {
            QuestIng questIng = CSPlayer.Instance.GetPlayerNation().GetQuestIng(nQuestID);
            if (questIng != null)
            {
                long nFirstReward = 0;
                // The value read from the quest under this key decides whether the reward textbox
                // is raised. Only the value 2 does so.
                questIng.GetData(807L, out nFirstReward);
                if (nFirstReward == 2L)
                {
                    // The message takes its arguments as a list, so the nation ID is wrapped as
                    // its only element.
                    var rewardList = new List<long>();
                    rewardList.Add(nationID);
                    MsgSystem2.Instance.OnMessage("TEXTBOX_REWARD_POSSIBLE", 0, 0, null, rewardList, null);
                }
            }
        }
        // Each panel's tween lasts 0.6 / 2 = 0.3 s. nDelay adds these up, so the top starts at 0
        // s, the center at 0.3 s and the bottom at 0.6 s, and the last one finishes at 0.9 s.
        float nDelay = 0.0f;
        float nTopDelay = 0.6f / 2.0f;
        float nCenterDelay = 0.6f / 2.0f;
        float nBottomDelay = 0.6f / 2.0f;

        // GetUIGameObject returns Transforms here, and the lines that follow use them without a
        // null check.
        Transform topUI = GetUIGameObject("g6_3_1_TopUI");
        Transform centerUI = GetUIGameObject("g6_3_2_CenterUI");
        Transform bottomUI = GetUIGameObject("g6_3_3_BottomUI");

        //top
        topUI.localScale = new Vector3(2.0f, 0.0f, 0.0f);
        // Each panel starts at scale (2, 0, 0), flat and therefore invisible. It grows to (1, 1,
        // 1) over the tween.
        LeanTween.scale(topUI.gameObject, Vector3.one, nTopDelay);
        nDelay += nTopDelay;

        //center
        centerUI.localScale = new Vector3(2.0f, 0.0f, 0.0f);
        LeanTween.scale(centerUI.gameObject, Vector3.one, nCenterDelay).setDelay(nDelay);
        nDelay += nCenterDelay;

        //bootom
        bottomUI.localScale = new Vector3(2.0f, 0.0f, 0.0f);
        LeanTween.scale(bottomUI.gameObject, Vector3.one, nBottomDelay).setDelay(nDelay);
        nDelay += nBottomDelay;
        // Runs after the tweens are scheduled. It does not wait for them to finish.
        OnUpdateRepeatUI(CSBattleObjectMgr.Instance.IsRepeat);
    }

    /// <summary>
    /// When repeat mode is on, this zeroes the remaining repeat count and turns the flag off, so
    /// the repeat ends at this screen. When the flag is off, nothing happens.
    /// </summary>
    private void OnUpdateRepeatUI(bool a_IsRepeat)
    {
        if (true == a_IsRepeat)
        {
            CSBattleObjectMgr.Instance.RepeatRemain = 0;
            CSBattleObjectMgr.Instance.IsRepeat = false;
        }
    }

    /// <summary>
    /// These handlers take the pressed GameObject. The second argument is the handler method's
    /// name, so keep the two in step when renaming a method.
    /// </summary>
    protected void InitButtonHandler()
    {
        EventButtonAdder_ParamGameObject("g6_3_3_2_1_Shop", "OnClick_g6_3_3_2_1_Shop");
        EventButtonAdder_ParamGameObject("g6_3_3_2_2_Equip", "OnClick_g6_3_3_2_2_Equip");
        EventButtonAdder_ParamGameObject("g6_3_3_2_3_Champion", "OnClick_g6_3_3_2_3_Champion");
        EventButtonAdder_ParamGameObject("g6_3_3_2_4_Skill", "OnClick_g6_3_3_2_4_Skill");

        EventButtonAdder_ParamGameObject("g6_3_4_1_WorldMap", "OnClick_g6_3_4_1_WorldMap");
        EventButtonAdder_ParamGameObject("g6_3_4_2_Temple", "OnClick_g6_3_4_2_Temple");
        EventButtonAdder_ParamGameObject("g6_3_4_3_Replay", "OnClick_g6_3_4_3_Replay");
        EventButtonAdder_ParamGameObject("g6_3_4_4_Prev", "OnClick_g6_3_4_4_Prev");
    }

    /// <summary>
    /// Leaving the battle from this screen goes to the lobby's world map, the same target as the
    /// WorldMap button.
    /// </summary>
    protected override void OnExitBattle()
    {
        TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_WorldMap);
    }

    // ButtonEvent
    void OnClick_g6_3_3_2_1_Shop(GameObject a_GO)
    {
        TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_BATTLE_LOSE_SHOP);
    }
    void OnClick_g6_3_3_2_2_Equip(GameObject a_GO)
    {
        TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_BATTLE_LOSE_INVENTORY);
    }
    void OnClick_g6_3_3_2_3_Champion(GameObject a_GO)
    {
        TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_BATTLE_LOSE_NORMAL_COMMANDER);
    }
    void OnClick_g6_3_3_2_4_Skill(GameObject a_GO)
    {
        TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_BATTLE_LOSE_PROPERTY);
    }

    void OnClick_g6_3_4_1_WorldMap(GameObject a_GO)
    {
        TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_WorldMap);
    }
    void OnClick_g6_3_4_2_Temple(GameObject a_GO)
    {
        TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_City);
    }
    void OnClick_g6_3_4_3_Replay(GameObject a_GO)
    {
        TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_Squard_Curr_Lose);
    }
    void OnClick_g6_3_4_4_Prev(GameObject a_GO)
    {
        TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_Squard_Prev_Lose);
    }
    // UIEvent
    private string Onxxx_ResultTitleImage(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string result = string.Empty;

        result = "LOCALIZE_BattleResult_1006";

        return result;
    }
    /// <summary>
    /// The text callbacks below ignore their arguments. Each one returns a fixed localized string
    /// and marks the result as a StringName.
    /// </summary>
    private string Onxxx_g6_3_2_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG6_3__1");
    }
    private string Onxxx_g6_3_2_2_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG6_3__2");
    }
    private string Onxxx_g6_3_3_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG6_3__3");
    }
    private string Onxxx_g6_3_3_2_1_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG6_3__4");
    }
    private string Onxxx_g6_3_3_2_2_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG6_3__5");
    }
    private string Onxxx_g6_3_3_2_3_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG6_3__6");
    }
    private string Onxxx_g6_3_3_2_4_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG6_3__7");
    }
    private string Onxxx_g6_3_4_1_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG6_3__8");
    }
    private string Onxxx_g6_3_4_2_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG6_3__9");
    }
    private string Onxxx_g6_3_4_3_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG6_3__10");
    }
    private string Onxxx_g6_3_4_4_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG6_3__11");
    }
}


public class CSG6_4 : CSBattleEndedManager
{
    /// <summary>
    /// Set in OnMsg2. Several value callbacks dereference it directly.
    /// </summary>
    BattleEnded_CHAOS m_battleResultInfo;

    override protected void OnDestroy()
    {
        Release();
    }

    /// <summary>
    /// Some callbacks here compute values from the chaos result, from guild data or from rank
    /// state, instead of returning fixed strings.
    /// </summary>
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g6_4_1_0_Title", Onxxx_ResultTitleImage);
        SpecialControlHandler.Add("g6_4_2_1_Title", Onxxx_g6_4_2_1_Title);
        SpecialControlHandler.Add("g6_4_2_3_1_Name", Onxxx_g6_4_2_3_1_Name);
        SpecialControlHandler.Add("g6_4_2_3_2_Value", Onxxx_g6_4_2_3_2_Value);
        SpecialControlHandler.Add("g6_4_2_4_1_Name", Onxxx_g6_4_2_4_1_Name);
        SpecialControlHandler.Add("g6_4_2_4_2_Value", Onxxx_g6_4_2_4_2_Value);
        SpecialControlHandler.Add("g6_4_2_5_1_Value", Onxxx_g6_4_2_5_1_Value);
        SpecialControlHandler.Add("g6_4_2_5_2_Label", Onxxx_g6_4_2_5_2_Label);
        SpecialControlHandler.Add("g6_4_3_1_Title", Onxxx_g6_4_3_1_Title);
        SpecialControlHandler.Add("g6_4_3_3_1_Name", Onxxx_g6_4_3_3_1_Name);
        SpecialControlHandler.Add("g6_4_3_3_2_Value", Onxxx_g6_4_3_3_2_Value);
        SpecialControlHandler.Add("g6_4_3_4_1_Value", Onxxx_g6_4_3_4_1_Value);
        SpecialControlHandler.Add("g6_4_3_4_2_Label", Onxxx_g6_4_3_4_2_Label);
        SpecialControlHandler.Add("g6_4_4_1_2_Name", Onxxx_g6_4_4_1_2_Name);
        SpecialControlHandler.Add("g6_4_4_2_2_Name", Onxxx_g6_4_4_2_2_Name);
        SpecialControlHandler.Add("g6_4_4_Buttons", Onxxx_g6_4_4_Buttons);

        InitButtonHandler();
    }

    /// <summary>
    /// Same fetch as the PVE screen, but the result is cast to BattleEnded_CHAOS.
    /// </summary>
    public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
    {
        {
            // g6_4 process g6_1 ui's battle ended Info.
            UIManager2 uim = TSingleton<UIPrefabManager>.Instance.GetUIManager("g6_1");
            if (uim != null)
            {
                m_battleResultInfo = (BattleEnded_CHAOS)((CSG6_1)uim).GetBattleEnded();
            }
        }
        base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
    }

    /// <summary>
    /// Uses the same 0.3 s stagger as CSG6_3: the top at 0 s, the center at 0.3 s and the bottom at
    /// 0.6 s. There is no quest check and no repeat reset here.
    /// </summary>
    public override void OnOpenAct()
    {
        float nDelay = 0.0f;
        float nTopDelay = 0.6f / 2.0f;
        float nCenterDelay = 0.6f / 2.0f;
        float nBottomDelay = 0.6f / 2.0f;

        Transform topUI = GetUIGameObject("g6_4_1_TopUI");
        Transform centerUI = GetUIGameObject("g6_4_2_CenterUI");
        Transform bottomUI = GetUIGameObject("g6_4_3_BottomUI");

        //top
        topUI.localScale = new Vector3(2.0f, 0.0f, 0.0f);
        LeanTween.scale(topUI.gameObject, Vector3.one, nTopDelay);
        nDelay += nTopDelay;

        //center
        centerUI.localScale = new Vector3(2.0f, 0.0f, 0.0f);
        LeanTween.scale(centerUI.gameObject, Vector3.one, nCenterDelay).setDelay(nDelay);
        nDelay += nCenterDelay;

        //bootom
        bottomUI.localScale = new Vector3(2.0f, 0.0f, 0.0f);
        LeanTween.scale(bottomUI.gameObject, Vector3.one, nBottomDelay).setDelay(nDelay);
        nDelay += nBottomDelay;
    }

    /// <summary>
    /// Unlike CSG6_3, these buttons use EventButtonAdder, which binds the parameterless handlers
    /// below by name.
    /// </summary>
    protected void InitButtonHandler()
    {
        EventButtonAdder("g6_4_4_1_Guild", "OnClick_g6_4_4_1_Guild");
        EventButtonAdder("g6_4_4_2_Prev", "OnClick_g6_4_4_2_Prev");
    }

    /// <summary>
    /// Leaving the battle follows the same route as the Prev button, so both exits pick the same
    /// destination.
    /// </summary>
    protected override void OnExitBattle()
    {
        OnClick_g6_4_4_2_Prev();
    }

    /// <summary>
    /// A member of the guild gets input blocked while the guild list and chaos rank list are
    /// requested. Someone outside the guild goes straight to the lobby city.
    /// </summary>
    void OnClick_g6_4_4_1_Guild()
    {
        long nGuildID = CSPlayer.Instance.Get_GuildID_Me();
        long nAccountID = CSPlayer.Instance.GetMyAID();

        if (GuildManager.Instance.IsGuildJoin(nGuildID, nAccountID))
        {
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);    // 서버에서 처리가 끝나기전까진 터치를 막는다.
            GuildManager.Instance.Request_GuildList();
            CSRankManager.Instance.RequestChaosRankList();
        }
        else
        {
            TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_City);
        }
    }

    /// <summary>
    /// With IsDirectPlunder set, this goes back to the lobby city. Otherwise it goes to the guild
    /// chaos scene with no sub-scene.
    /// </summary>
    void OnClick_g6_4_4_2_Prev()
    {
        if (CSRankManager.Instance.IsDirectPlunder == true)
        {
            TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_City);
        }
        else
        {
            TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.GUILDCHAOS);
        }
    }

    /// <summary>
    /// Returns an image key, as CSG6_3 does, but a different one.
    /// </summary>
    private string Onxxx_ResultTitleImage(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string result = string.Empty;

        result = "LOCALIZE_BattleResult_1005";

        return result;
    }

    private string Onxxx_g6_4_2_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG6_4__1");
    }
    private string Onxxx_g6_4_2_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG6_4__2");
    }
    /// <summary>
    /// A negative gain leaves the control empty. The format "{0:N0}" groups thousands with no
    /// decimals, so 12345 becomes "12,345" under a culture that uses commas.
    /// </summary>
    private string Onxxx_g6_4_2_3_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        long gainPopular = m_battleResultInfo.gainPopular;
        if (gainPopular >= 0)
        {
            result = string.Format("{0:N0}", gainPopular);
        }

        return result;
    }
    private string Onxxx_g6_4_2_4_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG6_4__3");
    }
    /// <summary>
    /// Needs a positive guild ID of the player's own and that player's member entry. Without
    /// either, the control stays empty.
    /// </summary>
    private string Onxxx_g6_4_2_4_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        long guildId = CSPlayer.Instance.Get_GuildID_Me();
        if (guildId > 0)
        {
            GuildMember guildMember = GuildManager.Instance.Find_GuildMember(guildId, CSPlayer.Instance.GetMyAID());
            if (guildMember != null)
            {
                // The value is read from the member by this numeric key and then formatted by
                // GetString_Currency.
                long gainGuildPoint = guildMember.GetVarValue(18123L);
                result = CSUtils.Instance.GetString_Currency(gainGuildPoint);
            }
        }
        return result;
    }
    /// <summary>
    /// A positive rank becomes the number followed by the localized suffix, for example 3 becomes
    /// "3" plus the CSG6_16__11 text. A rank of 0 or less shows a fallback string instead.
    /// </summary>
    private string Onxxx_g6_4_2_5_1_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        long personalOrder = m_battleResultInfo.personalOrder;
        if (personalOrder > 0)
        {
            result = personalOrder.ToString();
            result += CSUtils.GetLocalString("CSG6_16__11");
        }
        else
        {
            // For the fallback text, the label itself is changed to font size 30 with a centered
            // pivot. This only happens when the control has a UILabel.
            UILabel ctrlLabel = cgo.GetComponent<UILabel>();
            if (ctrlLabel)
            {
                ctrlLabel.fontSize = 30;
                ctrlLabel.pivot = UIWidget.Pivot.Center;
            }

            result = CSUtils.GetLocalString("CSG6_4__5");
        }

        return result;
    }
    /// <summary>
    /// Shows the suffix only when there is a positive personal rank, and is empty otherwise. The
    /// value callback above appends the same suffix, so both show it.
    /// </summary>
    private string Onxxx_g6_4_2_5_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string result = string.Empty;

        long personalOrder = m_battleResultInfo.personalOrder;
        if (personalOrder > 0)
        {
            result = CSUtils.GetLocalString("CSG6_16__11");
        }

        return result;
    }
    private string Onxxx_g6_4_3_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG6_4__6");
    }
    private string Onxxx_g6_4_3_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG6_4__7");
    }
    /// <summary>
    /// Reads from the player's own guild by numeric key. A missing guild or a negative value leaves
    /// the control empty.
    /// </summary>
    private string Onxxx_g6_4_3_3_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        Guild guild = GuildManager.Instance.GetMyGuild();
        if (guild != null)
        {
            long gainGuildExp = guild.GetVarValue(18024L);
            if (gainGuildExp >= 0)
            {
                result = string.Format("{0:N0}", gainGuildExp);
            }
        }

        return result;
    }
    /// <summary>
    /// Same pattern as the personal rank: a positive guild rank gets the suffix, and 0 or less
    /// shows the CSG6_4__9 fallback. The label is not restyled here.
    /// </summary>
    private string Onxxx_g6_4_3_4_1_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        long guildOrder = m_battleResultInfo.GuildOrder;
        if (guildOrder > 0)
        {
            result = guildOrder.ToString();
            result += CSUtils.GetLocalString("CSG6_16__11");
        }
        else
        {
            result = CSUtils.GetLocalString("CSG6_4__9");
        }

        return result;
    }
    /// <summary>
    /// Unlike the personal-rank label, this one returns the suffix whatever the guild rank is.
    /// </summary>
    private string Onxxx_g6_4_3_4_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string result = string.Empty;

        result = CSUtils.GetLocalString("CSG6_16__11");

        return result;
    }
    private string Onxxx_g6_4_4_1_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG6_4__10");
    }
    private string Onxxx_g6_4_4_2_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG6_4__11");
    }

    /// <summary>
    /// Returns no content and sets type None. The callback is used only for its side effect on the
    /// buttons.
    /// </summary>
    private string Onxxx_g6_4_4_Buttons(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        //길드 보러 가기.
        GameObject ctrlButton = GetGameObject("g6_4_4_1_Guild");
        // The guild button is hidden when the rank manager says the screen came from the chaos log
        // UI. It is never shown again here, so it stays in whatever state the prefab gave it
        // otherwise.
        if (CSRankManager.Instance.IsFromChaosLogUI == true && ctrlButton)
        {
            ctrlButton.SetActive(false);
        }

        return null;
    }
}

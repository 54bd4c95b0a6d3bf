/*
 * Shows the defeat screen for a PVE dungeon battle, taking the battle result from the g6_1 UI in
 * OnMsg2 before handing the message to the base class. Most callbacks return fixed localized text;
 * only the return button's label depends on battleType, which OnClick_g6_13_4_2_Prev also uses to
 * pick its scene. Four shortcut buttons send the player to lobby sub-scenes for shop, inventory,
 * commander and property screens, and two more buttons go to the lobby city or back to the dungeon
 * type just played. On open, the top bar, the advice block and the center block grow in one after
 * another.
 */
using LanvoTra;
using System.Collections.Generic;
using UnityEngine;

// 던전 전투결과 (패배)
public class CSG6_13 : CSBattleEndedManager
{
    // 전투 정보
    private BattleEnded_PVE m_battleResultInfo = null;

    protected override void OnDestroy()
    {
        Release();
    }

    #region - UIManager Init -
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g6_13_1_0_Title", Onxxx_ResultTitleImage);
        SpecialControlHandler.Add("g6_13_2_1_Title", Onxxx_g6_13_2_1_Title);
        SpecialControlHandler.Add("g6_13_2_3_1_1_Name", Onxxx_g6_13_2_3_1_1_Name);
        SpecialControlHandler.Add("g6_13_2_3_2_1_Name", Onxxx_g6_13_2_3_2_1_Name);
        SpecialControlHandler.Add("g6_13_2_3_3_1_Name", Onxxx_g6_13_2_3_3_1_Name);
        SpecialControlHandler.Add("g6_13_2_3_4_1_Name", Onxxx_g6_13_2_3_4_1_Name);

        SpecialControlHandler.Add("g6_13_3_0_Title", Onxxx_g6_13_3_0_Title);
        SpecialControlHandler.Add("g6_13_3_1_Desc", Onxxx_g6_13_3_1_Desc);

        SpecialControlHandler.Add("g6_13_4_1_2_Name", Onxxx_g6_13_4_1_2_Name);
        SpecialControlHandler.Add("g6_13_4_2_2_Name", Onxxx_g6_13_4_2_2_Name);

        InitButtonHandler();
    }

    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        // If g6_1 is not loaded, the field keeps its earlier value, which is null on first use.
        UIManager2 prev = TSingleton<UIPrefabManager>.Instance.GetUIManager("g6_1");
        if (prev != null)
        {
            m_battleResultInfo = (BattleEnded_PVE)((CSG6_1)prev).GetBattleEnded();
        }

        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }

    public override void OnOpenAct()
    {
        // Panels start at 0, 0.3 and 0.6 seconds in the order top, advice, center; each grows from
        // a collapsed (2, 0, 0) scale to full size over 0.3 seconds.
        float time = 0f;
        float d0 = 0.3f;
        float d1 = 0.3f;
        float d2 = 0.3f;

        Transform _TopUI = GetUIGameObject("g6_13_1_TopUI");
        Transform _CenterUI = GetUIGameObject("g6_13_2_CenterUI");
        Transform _Advice = GetUIGameObject("g6_13_3_Advice");

        _TopUI.localScale = new Vector3(2.0f, 0f, 0f);
        LeanTween.scale(_TopUI.gameObject, Vector3.one, d0);
        time += d0;

        _Advice.localScale = new Vector3(2.0f, 0f, 0f);
        LeanTween.scale(_Advice.gameObject, Vector3.one, d1).setDelay(time);
        time += d1;

        _CenterUI.localScale = new Vector3(2.0f, 0f, 0f);
        LeanTween.scale(_CenterUI.gameObject, Vector3.one, d2).setDelay(time);
        time += d2;
    }

    #endregion

    #region - Button Init -
    /// <summary>
    /// Handlers are named by string, and their numbers do not follow the button names
    /// (g6_13_2_3_0_Shop calls OnClick_g6_13_2_3_1_Shop), so match each button to its handler by
    /// the method names below.
    /// </summary>
    protected void InitButtonHandler()
    {
        // 상단부 버튼
        EventButtonAdder("g6_13_2_3_0_Shop", "OnClick_g6_13_2_3_1_Shop");
        EventButtonAdder("g6_13_2_3_1_Equip", "OnClick_g6_13_2_3_2_Equip");
        EventButtonAdder("g6_13_2_3_2_Champion", "OnClick_g6_13_2_3_3_Champion");
        EventButtonAdder("g6_13_2_3_3_Skill", "OnClick_g6_13_2_3_4_Skill");

        // 하단부 버튼
        EventButtonAdder("g6_13_4_1_Lobby", "OnClick_g6_13_4_1_Lobby");
        EventButtonAdder("g6_13_4_2_Prev", "OnClick_g6_13_4_2_Prev");
    }

    // 나레이션에서 닫기 시 동작하는 함수
    protected override void OnExitBattle()
    {
        TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_City);
    }

    // 상점
    private void OnClick_g6_13_2_3_1_Shop()
    {
        // All four shortcut buttons change to the LOBBY scene and differ only in the sub-scene
        // they pass.
        TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_BATTLE_LOSE_SHOP);
    }
    // 장비
    private void OnClick_g6_13_2_3_2_Equip()
    {
        TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_BATTLE_LOSE_INVENTORY);
    }
    // 영웅
    private void OnClick_g6_13_2_3_3_Champion()
    {
        TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_BATTLE_LOSE_SPECIAL_COMMANDER);
    }
    // 스킬
    private void OnClick_g6_13_2_3_4_Skill()
    {
        TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_BATTLE_LOSE_PROPERTY);
    }

    // 로비
    private void OnClick_g6_13_4_1_Lobby()
    {
        TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_City);
    }

    // 돌아가기 (이전 장소)
    private void OnClick_g6_13_4_2_Prev()
    {
        // Other battle types have no return scene, so the button does nothing; the label from
        // Onxxx_g6_13_4_2_2_Name is empty in the same cases.
        if (m_battleResultInfo.battleType == BattleDetailType.DailyDungeon)
        {
            TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_BATTLE_END_DAILYDUNGEON);
        }
        else if (m_battleResultInfo.battleType == BattleDetailType.PowerDungeon)
        {
            TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_BATTLE_END_PDUNGEON);
        }
    }
    #endregion

    #region - Callback 함수 -
    private string Onxxx_ResultTitleImage(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // Always returns the same defeat title image name, tagged as an image rather than as text.
        a_ResultType = ScriptNameType.ImageName;
        string returnValue = string.Empty;

        // IDS_MSG_1006
        returnValue = "LOCALIZE_BattleResult_1006";
        return returnValue;
    }

    private string Onxxx_g6_13_2_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG6_13__1");
    }

    private string Onxxx_g6_13_2_3_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG6_13__2");
    }

    private string Onxxx_g6_13_2_3_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG6_13__3");
    }

    private string Onxxx_g6_13_2_3_3_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG6_13__4");
    }

    private string Onxxx_g6_13_2_3_4_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG6_13__5");
    }

    /// <summary>
    /// The advice title and description reuse the CSG6_3 localized strings rather than CSG6_13
    /// ones.
    /// </summary>
    private string Onxxx_g6_13_3_0_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG6_3__1");
    }

    private string Onxxx_g6_13_3_1_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG6_3__2");
    }

    private string Onxxx_g6_13_4_1_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG6_13__6");
    }

    private string Onxxx_g6_13_4_2_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string returnValue = string.Empty;
        if (m_battleResultInfo.battleType == BattleDetailType.DailyDungeon)
        {
            returnValue = CSUtils.GetLocalString("CSG6_13__7");
        }
        else if (m_battleResultInfo.battleType == BattleDetailType.PowerDungeon)
        {
            returnValue = CSUtils.GetLocalString("CSG6_13__8");
        }
        return returnValue;
    }
    #endregion
}

/*
 * Shows a brief victory banner for an infinite PVP battle, with no buttons, and then returns on
 * its own: the center panel grows in over 0.3 seconds, and one second later the scene changes to
 * the lobby with the GSS_BATTLE_END_PDUNGEON sub-scene.
 */
using UnityEngine;

// 무한PVP 전투결과 (승리)
public class CSG6_15 : UIManager2
{
    // 전투 
    private BattleEnded_PVE m_battleResultInfo = null;

    protected override void OnDestroy()
    {
        Release();
    }

    #region - UIManager Init -
    protected override void InitUIManager()
    {
    }

    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        UIManager2 prev = TSingleton<UIPrefabManager>.Instance.GetUIManager("g6_1");
        if (prev != null)
        {
            m_battleResultInfo = (BattleEnded_PVE)((CSG6_1)prev).GetBattleEnded();
        }

        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
        // The screen takes itself off the UI stack, by its GameObject name, right after the
        // message is handled.
        TSingleton<UIPrefabManager>.Instance.RemoveUIStack(base.name);
    }

    public override void OnOpenAct()
    {
        float time = 0f;
        float d0 = 0.3f;

        Transform _CenterUI = GetUIGameObject("g6_15_2_CenterUI");

        _CenterUI.localScale = new Vector3(2.0f, 0f, 0f);
        LeanTween.scale(_CenterUI.gameObject, Vector3.one, d0).setDelay(time);
        time += d0;

        // OnCloseUI starts once the 0.3-second tween ends and waits a further second, so the scene
        // changes about 1.3 seconds after opening.
        LeanTween.delayedCall(time, OnCloseUI);
    }

    private void OnCloseUI()
    {
        float n0 = 1f;

        LeanTween.delayedCall(n0, () =>
        {
            TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_BATTLE_END_PDUNGEON);
        });
    }
    #endregion
}

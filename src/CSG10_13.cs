/*
 * Shows a battle-repeat window in one of two layouts. Contribute-point repeat and gold-or-gem
 * battles get a progress panel with an animated dots label; raids get a panel with OK/cancel
 * buttons and a defeat-check toggle. Both layouts read CSBattleObjectMgr: the round number is
 * MaxRepeat - RepeatRemain + 1, and the toggle mirrors IsDefeatCheck in both directions. The close
 * and stop buttons clear every repeat field, update g6_2's mask and close the window. The window
 * also takes itself off the UI stack in InitUI and on every message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CSG10_13 : UIManager2
{
    /// <summary>
    /// Left empty, so the back button does not affect this window.
    /// </summary>
    public override void OnBackButton()
    {
    }

    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        // After the base handling, every incoming message also takes this window off the UI stack,
        // as InitUI does.
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);

        TSingleton<UIPrefabManager>.Instance.RemoveUIStack(gameObject.name);
    }
    protected override void OnDestroy()
    {
        Release();
    }

    #region UIManager2

    #region 초기화

    protected override void InitUIManager()
    {
        base.InitUIManager();

        #region SpecialControlHandler

        SpecialControlHandler.Add("g10_13_0_0_Label", new ProcessSpecialControlFn(Onxxx_g10_13_0_0_Label));
        SpecialControlHandler.Add("g10_13_0_1_Label", new ProcessSpecialControlFn(Onxxx_g10_13_0_1_Label));
        SpecialControlHandler.Add("g10_13_0_3_Label", new ProcessSpecialControlFn(Onxxx_g10_13_0_3_Label));
        // The raid layout reuses the title handler, and for its second label the dots animation
        // handler.
        SpecialControlHandler.Add("g10_13_1_1_0_Label", new ProcessSpecialControlFn(Onxxx_g10_13_0_0_Label));
        SpecialControlHandler.Add("g10_13_1_1_1_Label", new ProcessSpecialControlFn(Onxxx_g10_13_0_3_Label));
        SpecialControlHandler.Add("g10_13_1_1_2_Label", new ProcessSpecialControlFn(Onxxx_g10_13_1_1_2_Label));
        SpecialControlHandler.Add("g10_13_1_2_0_Label", new ProcessSpecialControlFn(Onxxx_g10_13_1_2_0_Label));
        SpecialControlHandler.Add("g10_13_1_2_1_BG", new ProcessSpecialControlFn(Onxxx_g10_13_1_2_1_BG));

        #endregion

        #region EventButtonHandler

        InitButtonHandler();

        #endregion

        #region EventToggleHandler

        InitToggleHandler();

        #endregion
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder("g10_13_0_2_1_close", "OnClickCloseBtn");
        // Stop and close share one handler, so both end repeating entirely.
        EventButtonAdder("g10_13_1_3_StopBtn", "OnClickCloseBtn");
        EventButtonAdder("g10_13_1_1_CancelBtn", "OnClickCancelBtn");
        EventButtonAdder("g10_13_1_2_OKBtn", "OnClickOKBtn");
    }

    protected void InitToggleHandler()
    {
        EventToggleAdder("g10_13_1_2_1_BG", "OnChangeDefeatCheckToggle", 0);
    }
    #region EventButtonHandler

    void OnClickCloseBtn()
    {
        // Every repeat field is reset before g6_2 is updated, so OnUpdateMask receives false.
        CSBattleObjectMgr.Instance.IsRepeat = false;
        CSBattleObjectMgr.Instance.IsDefeatCheck = false;
        CSBattleObjectMgr.Instance.RepeatRemain = 0;
        CSBattleObjectMgr.Instance.MaxRepeat = 0;
        CSBattleObjectMgr.Instance.TroopsObjectID = 0;

        var ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g6_2") as CSG6_2;
        if (ui != null)
            ui.OnUpdateMask(CSBattleObjectMgr.Instance.IsRepeat);
        
        TSingleton<UIPrefabManager>.Instance.UIClose(gameObject.name);
    }
    #endregion

    #region EventToggleHandler
    /// <summary>
    /// Writes the toggle state into IsDefeatCheck; Onxxx_g10_13_1_2_1_BG reads it back when the
    /// control is refreshed.
    /// </summary>
    void OnChangeDefeatCheckToggle(int a_Param, GameObject a_GO)
    {
        if (a_GO != null)
        {
            UIToggle toggle = a_GO.GetComponent<UIToggle>();
            if (toggle != null)
            {
                CSBattleObjectMgr.Instance.IsDefeatCheck = toggle.value;
            }
        }
    }
    #endregion
    #region SpecialControlHandler

    string Onxxx_g10_13_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG10_13__1");
    }

    /// <summary>
    /// Gives the current round number. With MaxRepeat 5, RepeatRemain 5 gives round 1 and
    /// RepeatRemain 2 gives round 4. The localized suffix CSG10_13__5 follows the number.
    /// </summary>
    string Onxxx_g10_13_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        System.Text.StringBuilder text = new System.Text.StringBuilder();

        long remainCount = CSBattleObjectMgr.Instance.MaxRepeat - CSBattleObjectMgr.Instance.RepeatRemain + 1;
        text.Append(remainCount);
        text.Append(CSUtils.GetLocalString("CSG10_13__5"));

        return text.ToString();
    }

    /// <summary>
    /// The same round number shown as progress, e.g. "4/5".
    /// </summary>
    string Onxxx_g10_13_1_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        System.Text.StringBuilder text = new System.Text.StringBuilder();

        long remainCount = CSBattleObjectMgr.Instance.MaxRepeat - CSBattleObjectMgr.Instance.RepeatRemain + 1;
        text.Append(remainCount);
        text.Append("/");
        text.Append(CSBattleObjectMgr.Instance.MaxRepeat);

        return text.ToString();
    }

    /// <summary>
    /// Restarts the dots animation on each refresh. Stopping by name first keeps a single
    /// ContinueCoroutine running on this component, so refreshing either label bound to this
    /// handler ends the other's animation. The coroutine sets the text, so none is returned.
    /// </summary>
    string Onxxx_g10_13_0_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        StopCoroutine("ContinueCoroutine");
        StartCoroutine("ContinueCoroutine", cgo);

        return string.Empty;
    }

    string Onxxx_g10_13_1_2_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string ret = string.Empty;

        ret = CSUtils.GetLocalString("CSG6_18__3");
        return ret;
    }

    /// <summary>
    /// Sets the toggle's visual state from IsDefeatCheck instead of returning text.
    /// </summary>
    string Onxxx_g10_13_1_2_1_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string ret = string.Empty;

        if (CSBattleObjectMgr.Instance.IsDefeatCheck == true)
            TSingleton<CSUtilManager>.Instance.ToggleOn(cgo, 0f, 0f);
        else
            TSingleton<CSUtilManager>.Instance.ToggleOff(cgo, 0f, 0f);

        return ret;
    }
    #endregion
    #endregion
    #endregion
    /// <summary>
    /// Every 0.2 s the label shows curCount dots, cycling "", ".", "..", "..." and back to "". The
    /// loop runs while the object and label exist, since Unity's null check turns true once they
    /// are destroyed. Without a UILabel the coroutine ends at once.
    /// </summary>
    IEnumerator ContinueCoroutine(GameObject a_GO)
    {
        long curCount = 0;
        long maxCount = 3;

        var label = a_GO.GetComponent<UILabel>();
        if (label != null)
        {
            while ((a_GO != null) && (label != null))
            {
                if ((a_GO != null) && (label != null))
                {
                    yield return new WaitForSeconds(0.2f);

                    label.text = string.Empty;
                    
                    if (curCount > 0)
                    {
                        for (int i = 0; i < curCount; ++i)
                        {
                            label.text += ".";
                        }
                    }

                    if (curCount >= maxCount)
                    {
                        curCount = 0;
                    }
                    else
                    {
                        curCount++;
                    }
                }
            }
        }

        yield return null;
    }

    void SetWindowPos(GameObject window)
    {
        if (window)
        {
            // Both layouts are placed at the same fixed local offset, 45 units up.
            window.transform.localPosition = new Vector3(0, 45f, 0f);
        }
    }

    /// <summary>
    /// Takes the window off the UI stack, then activates the layout for the current battle detail
    /// type, refreshes its children and positions it. For any other type, neither panel's active
    /// state is changed.
    /// </summary>
    public void InitUI()
    {
        TSingleton<UIPrefabManager>.Instance.RemoveUIStack(gameObject.name);

        var doRepeat = GetGameObject("g10_13_0_Window");
        var askRepeat = GetGameObject("g10_13_1_Window");

        var type = CSBattleObjectMgr.Instance.GetBattleDetailType();
        if ((type == LanvoTra.BattleDetailType.ContributePointRepeat) || (type == LanvoTra.BattleDetailType.GoldOrGemMode))
        {
            askRepeat.SetActive(false);
            doRepeat.SetActive(true);
            RefreshChildren(doRepeat);
            SetWindowPos(doRepeat);
        }
        else if (type == LanvoTra.BattleDetailType.Raid)
        {
            doRepeat.SetActive(false);
            askRepeat.SetActive(true);
            RefreshChildren(askRepeat);
            SetWindowPos(askRepeat);
        }
    }
}

/*
 * Lets the player pick how many times to repeat a battle, from 0 up to a maximum computed from the
 * player's order count and a troop position's TPOS_NEED_ORDER value. SetMaxCount fixes that
 * maximum and starts the count at it. The slider and the -1/-10/+1/+10 buttons then change the
 * count, writing the same value into RepeatRemain and MaxRepeat of CSBattleObjectMgr; the labels
 * and the slider read it back through their special-control handlers. Holding a step button
 * repeats its click through a coroutine until release. When the window is disabled after a
 * positive maximum was set, g10_5 is told to refresh its repeat state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CSG10_12 : UIManager2
{
    long mRepeatCount = 0L;
    /// <summary>
    /// Upper bound for the repeat count. It stays 0 until SetMaxCount succeeds, and while it is 0
    /// the increment path returns early and the slider shows 0.
    /// </summary>
    long mMaxCount = 0L;

    /// <summary>
    /// Holds the running long-press coroutine for each held button, so the release handler can stop
    /// the one started for that same button; a new press overwrites the entry.
    /// </summary>
    Dictionary<GameObject, Coroutine> mLongPressCoroutine = new Dictionary<GameObject, Coroutine>();

    public void OnDisable()
    {
        // Only after SetMaxCount produced a positive maximum does disabling this window push the
        // choice back to g10_5. Its repeat check is refreshed directly, and a UI_UPDATE is sent
        // for one of its child controls.
        if (mMaxCount > 0)
        {
            var ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g10_5") as CSG10_5;
            if (ui != null)
                ui.OnUpdateCheckRepeat();

            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g10_5", UIMessage.UI_UPDATE_IN_CHILDRENS, 0L, 0L, "g10_5_4_7_0_0_Name");
        }
    }

    public override void OnBackButton()
    {
        // Windows are closed by their GameObject name, which UIPrefabManager uses as the key.
        TSingleton<UIPrefabManager>.Instance.UIClose(gameObject.name);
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

        // Each control name is bound to a handler. A handler either returns the text to show
        // (StringName), or reports None, returns empty and works on the control itself, as the
        // slider handler does.
        SpecialControlHandler.Add("g10_12_1_1_Title", new ProcessSpecialControlFn(Onxxx_g10_12_1_1_Title));
        SpecialControlHandler.Add("g10_12_2_0_Title", new ProcessSpecialControlFn(Onxxx_g10_12_2_0_Title));
        SpecialControlHandler.Add("g10_12_2_2_0_Label", new ProcessSpecialControlFn(Onxxx_g10_12_2_2_0_Label));
        SpecialControlHandler.Add("g10_12_2_3_0_Label", new ProcessSpecialControlFn(Onxxx_g10_12_2_3_0_Label));
        SpecialControlHandler.Add("g10_12_2_5_0_Label", new ProcessSpecialControlFn(Onxxx_g10_12_2_5_0_Label));
        SpecialControlHandler.Add("g10_12_2_6_0_Label", new ProcessSpecialControlFn(Onxxx_g10_12_2_6_0_Label));
        SpecialControlHandler.Add("g10_12_2_7_1_0_Label", new ProcessSpecialControlFn(Onxxx_g10_12_2_7_1_0_Label));
        SpecialControlHandler.Add("g10_12_2_7_2_Label", new ProcessSpecialControlFn(Onxxx_g10_12_2_7_2_Label));
        SpecialControlHandler.Add("g10_12_2_7_3_Label", new ProcessSpecialControlFn(Onxxx_g10_12_2_7_3_Label));
        // This handler returns no text; it positions the slider at RepeatRemain / mMaxCount.
        SpecialControlHandler.Add("g10_12_2_7_Slider", new ProcessSpecialControlFn(Onxxx_RepeatSlider));

        #endregion

        #region EventButtonHandler

        InitButtonHandler();

        #endregion

        InitEventHandler();
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder("g10_12_1_2_CloseBtn", "OnClickCloseBtn");
        EventButtonAdder("g10_12_2_2_LittleDecBtn", "OnClickLittleDecBtn");
        EventButtonAdder("g10_12_2_3_LargeDecBtn", "OnClickLargeDecBtn");
        EventButtonAdder("g10_12_2_5_LittleIncBtn", "OnClickLittleIncBtn");
        EventButtonAdder("g10_12_2_6_LargeIncBtn", "OnClickLargeIncBtn");
    }

    protected void InitEventHandler()
    {
        AddSliderEvent("g10_12_2_7_Slider", "OnChangeRepeat");
        // The four step buttons get both a press hook and a release hook. Press starts auto-repeat
        // and release stops it, and the repeat loop has no exit of its own.
        AddPressEvent("g10_12_2_2_LittleDecBtn", "OnPressEvent");
        AddPressEvent("g10_12_2_3_LargeDecBtn", "OnPressEvent");
        AddPressEvent("g10_12_2_5_LittleIncBtn", "OnPressEvent");
        AddPressEvent("g10_12_2_6_LargeIncBtn", "OnPressEvent");

        AddReleaseEvent("g10_12_2_2_LittleDecBtn", "OnReleaseEvent");
        AddReleaseEvent("g10_12_2_3_LargeDecBtn", "OnReleaseEvent");
        AddReleaseEvent("g10_12_2_5_LittleIncBtn", "OnReleaseEvent");
        AddReleaseEvent("g10_12_2_6_LargeIncBtn", "OnReleaseEvent");
    }

    /// <summary>
    /// Binds the named method on this component to the slider's onChange. The slider's own
    /// GameObject is passed as the single argument, so OnChangeRepeat can read its value. If the
    /// control is not found, nothing is bound.
    /// </summary>
    void AddSliderEvent(string obj, string func)
    {
        Transform trans;
        if (GetUIGameObject(obj, out trans) == true)
        {
            var eventDelegate = new EventDelegate(this, func);
            var parameter = new EventDelegate.Parameter();
            parameter.obj = trans.gameObject;
            parameter.expectedType = typeof(GameObject);
            eventDelegate.parameters[0] = parameter;
            EventDelegate.Add(trans.GetComponent<UISlider>().onChange, eventDelegate);
        }
    }

    void AddReleaseEvent(string obj, string func)
    {
        Transform trans;
        if (GetUIGameObject(obj, out trans) == true)
        {
            var go = trans.gameObject;
            // UIEventTrigger supplies the onRelease list. One is added when absent, and
            // GetComponent is called again below to reach whichever instance is now on the object.
            var eventTrigger = go.GetComponent<UIEventTrigger>();
            if (eventTrigger == null)
                go.AddComponent<UIEventTrigger>();

            var eventDelegate = new EventDelegate(this, func);
            var parameter = new EventDelegate.Parameter();
            parameter.obj = trans.gameObject;
            parameter.expectedType = typeof(GameObject);
            eventDelegate.parameters[0] = parameter;
            EventDelegate.Add(trans.GetComponent<UIEventTrigger>().onRelease, eventDelegate);
        }
    }

    void OnReleaseEvent(GameObject go)
    {
        // Only objects with a UIButton are handled, matching the same filter in OnPressEvent.
        UIButton button = go.GetComponent<UIButton>();
        if (button == null)
            return;

        // The coroutine is stopped, but its entry stays in the dictionary until the next press on
        // this button replaces it.
        if (mLongPressCoroutine.ContainsKey(go) == true)
        {
            Coroutine coroutine = mLongPressCoroutine[go];
            StopCoroutine(coroutine);
        }
    }

    void AddPressEvent(string obj, string func)
    {
        Transform trans;
        if (GetUIGameObject(obj, out trans) == true)
        {
            var go = trans.gameObject;
            // Press and release share one UIEventTrigger per button; whichever of the two adders
            // runs first creates it.
            var eventTrigger = go.GetComponent<UIEventTrigger>();
            if (eventTrigger == null)
                go.AddComponent<UIEventTrigger>();

            var eventDelegate = new EventDelegate(this, func);
            var parameter = new EventDelegate.Parameter();
            parameter.obj = trans.gameObject;
            parameter.expectedType = typeof(GameObject);
            eventDelegate.parameters[0] = parameter;
            EventDelegate.Add(trans.GetComponent<UIEventTrigger>().onPress, eventDelegate);
        }
    }

    void OnPressEvent(GameObject go)
    {
        UIButton button = go.GetComponent<UIButton>();
        if (button == null)
            return;

        // Started by method name. The returned handle is kept so OnReleaseEvent can stop this
        // exact run.
        Coroutine coroutine = StartCoroutine("ButtonLongPress", go);
        mLongPressCoroutine[go] = coroutine;
    }

    /// <summary>
    /// After a 0.5 s hold, this invokes the button's onClick list, the same handlers a tap runs,
    /// every 0.01 s. WaitForSeconds resumes no earlier than the next frame, so in practice there is
    /// at most one step per frame. For example, holding +10 for 1 s at 60 fps gives about 30 steps
    /// after the delay, each clamped by CalculateRepeatCount. The loop ends only when the coroutine
    /// is stopped.
    /// </summary>
    IEnumerator ButtonLongPress(GameObject go)
    {
        UIButton button = go.GetComponent<UIButton>();
        
        yield return new WaitForSeconds(0.5f);

        if (button != null)
        {
            // A single wait instance is reused on every iteration.
            WaitForSeconds wait = new WaitForSeconds(0.01f);
            while (true)
            {
                EventDelegate.Execute(button.onClick);
                yield return wait;
            }
        }

        yield return null;
    }

    /// <summary>
    /// Converts the slider position to a count by rounding value × mMaxCount; for example, 0.37 ×
    /// 12 = 4.44 becomes 4. Mathf.Round sends an exact .5 to the even neighbour, so 0.5 × 5 = 2.5
    /// gives 2. Only the count label is refreshed here, not the slider.
    /// </summary>
    void OnChangeRepeat(GameObject go)
    {
        if (go != null)
        {
            UISlider slider = go.GetComponent<UISlider>();
            if (slider)
            {
                float current = slider.value;

                long multiplyResult = (long)Mathf.Round(current * mMaxCount);
                // Both fields get the same value, so a picked count is both the run length and the
                // number of repeats still remaining.
                CSBattleObjectMgr.Instance.RepeatRemain = multiplyResult;
                CSBattleObjectMgr.Instance.MaxRepeat = multiplyResult;
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g10_12", UIMessage.UI_UPDATE, 0L, 0L, "g10_12_2_7_1_0_Label");
            }
        }
    }

    #region EventButtonHandler

    void OnClickCloseBtn()
    {
        TSingleton<UIPrefabManager>.Instance.UIClose(gameObject.name);
    }

    void OnClickLittleDecBtn()
    {
        // No decrement at 0; CalculateRepeatCount repeats the same check.
        long remainCount = CSBattleObjectMgr.Instance.RepeatRemain;
        if (remainCount > 0)
        {
            CalculateRepeatCount(-1);
        }
    }

    void OnClickLargeDecBtn()
    {
        long remainCount = CSBattleObjectMgr.Instance.RepeatRemain;
        if (remainCount > 0)
        {
            CalculateRepeatCount(-10);
        }
    }

    void OnClickLittleIncBtn()
    {
        // There is no guard here; the cap at mMaxCount is applied in CalculateRepeatCount.
        CalculateRepeatCount(1);
    }

    void OnClickLargeIncBtn()
    {
        CalculateRepeatCount(10);
    }
    #endregion

    #endregion

    #region SpecialControlHandler

    string Onxxx_g10_12_1_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG10_12__1");
    }

    string Onxxx_g10_12_2_0_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG10_12__2");
    }

    /// <summary>
    /// The step captions are fixed text, not localized strings.
    /// </summary>
    string Onxxx_g10_12_2_2_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return "-1";
    }

    string Onxxx_g10_12_2_3_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return "-10";
    }

    string Onxxx_g10_12_2_5_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return "+1";
    }

    string Onxxx_g10_12_2_6_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return "+10";
    }

    /// <summary>
    /// Shows the current count, formatted by CSUtils.GetString_Currency.
    /// </summary>
    string Onxxx_g10_12_2_7_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string ret = string.Empty;
        long remain = CSBattleObjectMgr.Instance.RepeatRemain;
        ret = CSUtils.Instance.GetString_Currency(remain);
        return ret;
    }

    string Onxxx_g10_12_2_7_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string ret = string.Empty;
        // Shows the upper end of the slider scale.
        ret = CSUtils.Instance.GetString_Currency(mMaxCount);
        return ret;
    }

    string Onxxx_g10_12_2_7_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // The lower end of the scale is a fixed "0".
        resultType = ScriptNameType.StringName;
        string ret = string.Empty;
        ret = "0";
        return ret;
    }

    /// <summary>
    /// Sets the slider to remain / mMaxCount, so a remaining count of 4 of 12 gives 0.333. When
    /// mMaxCount is 0 the division is skipped and the slider sits at 0.
    /// </summary>
    string Onxxx_RepeatSlider(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        UISlider slider = cgo.GetComponent<UISlider>();
        if (slider != null)
        {
            long remain = CSBattleObjectMgr.Instance.RepeatRemain;
            float value = 0.0f;

            if (mMaxCount > 0)
            {
                value = remain / (float)mMaxCount;
            }

            slider.value = value;
        }

        return string.Empty;
    }
    #endregion

    #endregion


    /// <summary>
    /// Applies a step of ±1 or ±10 and clamps the result to [0, mMaxCount]. If the count already
    /// sits at the bound the step moves toward, it returns without change. For example, 7 of 12
    /// with +10 gives 17, clamped to 12, and 3 with -10 gives -7, clamped to 0. Afterwards the
    /// count label and the slider are both refreshed so they match the new value.
    /// </summary>
    void CalculateRepeatCount(long count)
    {
        bool isMinus = false;
        if (count < 0)
        {
            isMinus = true;
        }

        long curCount = CSBattleObjectMgr.Instance.RepeatRemain;
        if (((curCount == 0) && (isMinus == true)) ||
            ((curCount == mMaxCount) && (isMinus == false)))
            return;


        curCount += count;
        if (isMinus == true)
        {
            curCount = System.Math.Max(curCount, 0);
        }
        else
        {
            curCount = System.Math.Min(curCount, mMaxCount);
        }

        CSBattleObjectMgr.Instance.RepeatRemain = curCount;
        CSBattleObjectMgr.Instance.MaxRepeat = curCount;
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g10_12", UIMessage.UI_UPDATE, 0L, 0L, "g10_12_2_7_1_0_Label");
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g10_12", UIMessage.UI_UPDATE, 0L, 0L, "g10_12_2_7_Slider");
    }

    /// <summary>
    /// Computes the maximum as the player's order count divided, with integer division, by the
    /// TPOS_NEED_ORDER value of troop position tposTID; 25 orders at 4 each gives 6. The count
    /// starts at that maximum. IDs of 0 or below leave everything unchanged. Only the max and min
    /// labels are refreshed here.
    /// </summary>
    public void SetMaxCount(long tposTID)
    {
        if (tposTID > 0)
        {
            long need_order = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NEED_ORDER", tposTID);
            long myOrder = CSPlayer.Instance.GetMyOrder();
            mMaxCount = myOrder / need_order;
            mRepeatCount = mMaxCount;

            CSBattleObjectMgr.Instance.MaxRepeat = mMaxCount;
            CSBattleObjectMgr.Instance.RepeatRemain = mMaxCount;

            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g10_12", UIMessage.UI_UPDATE, 0L, 0L, "g10_12_2_7_2_Label");
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g10_12", UIMessage.UI_UPDATE, 0L, 0L, "g10_12_2_7_3_Label");
        }
    }
}

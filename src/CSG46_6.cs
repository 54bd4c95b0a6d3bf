/*
 * Lets the player choose a silver amount and submit it through RequestRefillSoldier. mResultValue
 * holds the chosen amount, and the input field, the arrow buttons and the held-button repeat all
 * change it and then pass through OnChangeInput. OnChangeInput clamps the amount between 0 and the
 * player's silver and asks both labels to refresh. Press and release triggers on the arrow buttons
 * start and stop a coroutine per button that fires the button's click repeatedly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CSG46_6 : UIManager2 {
    private long mGuildID;
    private long mResultValue = 0;
    /// <summary>
    /// Step added or subtracted by each arrow click; it is set back to 10000 on release and while a
    /// hold has lasted more than two seconds.
    /// </summary>
    private long mValueScale = 10000;
    /// <summary>
    /// Holds the latest repeat coroutine for each arrow button, so the release handler can stop the
    /// one started by that button's press; a new press overwrites the entry.
    /// </summary>
    private Dictionary<GameObject, Coroutine> mLongPressCoroutine = new Dictionary<GameObject, Coroutine>();

    public CSG46_6() {
    }

    protected override void OnDestroy() {
        this.Release();
    }

    protected override void InitUIManager() {
        this.SpecialControlHandler.Add("g46_6_1_0_Label",
            new ProcessSpecialControlFn(this.Onxxx_TitleLabel));
        this.SpecialControlHandler.Add("g46_6_5_1_0_InputLabel",
            new ProcessSpecialControlFn(this.Onxxx_InputLabel));
        this.SpecialControlHandler.Add("g46_6_6_1_0_Label",
            new ProcessSpecialControlFn(this.Onxxx_ResultValueLabel));
        this.SpecialControlHandler.Add("g46_6_7_Label",
            new ProcessSpecialControlFn(this.Onxxx_ExchangeLabel));
        this.SpecialControlHandler.Add("g46_6_8_0_Label",
            new ProcessSpecialControlFn(this.Onxxx_BuyBtnLabel));
        this.SpecialControlHandler.Add("g46_6_9_0_Label",
            new ProcessSpecialControlFn(this.Onxxx_CancelBtnLabel));

        InitButtonHandler();
        InitEventHandler();
    }

    protected void InitButtonHandler() {
        EventButtonAdder("g46_6_1_1_CloseBtn", "OnBackButton");
        EventButtonAdder("g46_6_3_Down", "OnClickDownBtn");
        EventButtonAdder("g46_6_4_Up", "OnClickUpBtn");
        EventButtonAdder("g46_6_8_BuyBtn", "OnclickBuyBtn");
        EventButtonAdder("g46_6_9_CancelBtn", "OnBackButton");
    }

    /// <summary>
    /// Press and release are both registered on each arrow button, so every repeat started by a
    /// press has a matching stop.
    /// </summary>
    protected void InitEventHandler() {
        AddInputEvent("g46_6_5_1_Input", "OnChangeInput");
        AddPressEvent("g46_6_3_Down", "OnPressEvent");
        AddPressEvent("g46_6_4_Up", "OnPressEvent");
        AddReleaseEvent("g46_6_3_Down", "OnReleaseEvent");
        AddReleaseEvent("g46_6_4_Up", "OnReleaseEvent");
    }

    /// <summary>
    /// Adds a UIEventTrigger if the object has none, then binds func to onRelease with the object
    /// itself as its GameObject argument. Nothing is bound when the object is not found.
    /// </summary>
    void AddReleaseEvent(string obj, string func) {
        Transform transform;

        if (GetUIGameObject(obj, out transform)) {
            GameObject go = transform.gameObject;
            UIEventTrigger eventTrigger = go.GetComponent<UIEventTrigger>();
            if (eventTrigger == null) {
                go.AddComponent<UIEventTrigger>();
            }

            EventDelegate eventDelegate = new EventDelegate(this, func);
            EventDelegate.Parameter param = new EventDelegate.Parameter();
            param.obj = transform.gameObject;
            param.expectedType = typeof(GameObject);
            eventDelegate.parameters[0] = param;

            EventDelegate.Add(transform.GetComponent<UIEventTrigger>().onRelease, eventDelegate);
        }
    }

    /// <summary>
    /// Only objects with a UIButton are handled, matching OnPressEvent. The stored coroutine is
    /// stopped, but the dictionary entry stays until the next press replaces it.
    /// </summary>
    void OnReleaseEvent(GameObject go) {
        UIButton btn = go.GetComponent<UIButton>();

        if (btn == null) {
            return;
        }

        if (mLongPressCoroutine.ContainsKey(go)) {
            Coroutine coroutine = mLongPressCoroutine[go];

            StopCoroutine(coroutine);

            mValueScale = 10000;
        }
    }

    /// <summary>
    /// Same binding as AddReleaseEvent, made on onPress.
    /// </summary>
    void AddPressEvent(string obj, string func) {
        Transform transform;

        if (GetUIGameObject(obj, out transform)) {
            GameObject go = transform.gameObject;
            UIEventTrigger eventTrigger = go.GetComponent<UIEventTrigger>();
            if (eventTrigger == null) {
                go.AddComponent<UIEventTrigger>();
            }

            EventDelegate eventDelegate = new EventDelegate(this, func);
            EventDelegate.Parameter param = new EventDelegate.Parameter();
            param.obj = transform.gameObject;
            param.expectedType = typeof(GameObject);
            eventDelegate.parameters[0] = param;

            EventDelegate.Add(transform.GetComponent<UIEventTrigger>().onPress, eventDelegate);
        }
    }

    void OnPressEvent(GameObject go) {
        UIButton btn = go.GetComponent<UIButton>();

        if (btn == null) {
            return;
        }

        // Started by string name so ButtonLongPress receives the pressed object.
        Coroutine buttonLCoroutine = StartCoroutine("ButtonLongPress", go);

        mLongPressCoroutine[go] = buttonLCoroutine;
    }

    /// <summary>
    /// Binds func to the onChange of the object's UIInput and passes the input's own GameObject;
    /// the object must carry a UIInput.
    /// </summary>
    void AddInputEvent(string obj, string func) {
        Transform transform;

        if (GetUIGameObject(obj, out transform)) {
            EventDelegate eventDelegate = new EventDelegate(this, func);
            EventDelegate.Parameter param = new EventDelegate.Parameter();
            param.obj = transform.gameObject;
            param.expectedType = typeof(GameObject);
            eventDelegate.parameters[0] = param;

            EventDelegate.Add(transform.GetComponent<UIInput>().onChange, eventDelegate);
        }
    }

    /// <summary>
    /// Parses the text as an int, clamps it to the range 0 up to the player's silver, writes the
    /// clamped value back to the field and stores it. Typing 50000 with 30000 silver writes 30000,
    /// and typing -5 writes 0. Text that fails to parse leaves result at 0, so the field shows 0
    /// and mResultValue resets to 0. Both branches then ask the input and result labels to refresh.
    /// </summary>
    void OnChangeInput(GameObject go) {
        if (go != null) {
            UIInput input = go.GetComponent<UIInput>();
            if (input) {
                int result;
                bool tryReuslt = int.TryParse(input.value, out result);
                long mySliver = CSPlayer.Instance.GetMySilver();

                if (result > mySliver) {
                    result = (int) mySliver;
                }
                else if (result < 0) {
                    result = 0;
                }

                input.value = result.ToString();

                if (tryReuslt) {
                    mResultValue = result;

                    TSingleton<UIPrefabManager>.Instance.SendMsg(
                        "uimainroot", "g46_6",
                        UIMessage.UI_UPDATE, 0, 0, "g46_6_5_1_0_InputLabel");

                    TSingleton<UIPrefabManager>.Instance.SendMsg(
                        "uimainroot", "g46_6",
                        UIMessage.UI_UPDATE, 0, 0, "g46_6_6_1_0_Label");
                }
                else {
                    mResultValue = 0;

                    TSingleton<UIPrefabManager>.Instance.SendMsg(
                        "uimainroot", "g46_6",
                        UIMessage.UI_UPDATE, 0, 0, "g46_6_5_1_0_InputLabel");

                    TSingleton<UIPrefabManager>.Instance.SendMsg(
                        "uimainroot", "g46_6",
                        UIMessage.UI_UPDATE, 0, 0, "g46_6_6_1_0_Label");
                }
            }
        }
    }

    void OnClickCloseBtn() {
        TSingleton<UIPrefabManager>.Instance.UIDelete(this.gameObject.name);
    }

    /// <summary>
    /// Subtracts one step and passes the value through OnChangeInput, which clamps it at 0. For
    /// example, 5000 minus 10000 writes -5000 to the field, which then becomes 0.
    /// </summary>
    void OnClickDownBtn() {
        UIInput input = GetUIGameObject("g46_6_5_1_Input").GetComponent<UIInput>();
        if (input == null) {
            return;
        }

        mResultValue = mResultValue - mValueScale;
        input.value = mResultValue.ToString();

        OnChangeInput(input.gameObject);
    }

    /// <summary>
    /// Adds one step, and OnChangeInput then caps the value at the player's silver.
    /// </summary>
    void OnClickUpBtn() {
        UIInput input = GetUIGameObject("g46_6_5_1_Input").GetComponent<UIInput>();
        if (input == null) {
            return;
        }

        mResultValue = mResultValue + mValueScale;
        input.value = mResultValue.ToString();

        OnChangeInput(input.gameObject);
    }

    /// <summary>
    /// Sends the stored amount only when it is positive and then removes this panel by its
    /// GameObject name; an amount of zero leaves the panel open.
    /// </summary>
    void OnclickBuyBtn() {
        if (mResultValue > 0) {
            long idx = mResultValue;

            TSingleton<CSGamePacket>.Instance.RequestRefillSoldier(idx);

            TSingleton<UIPrefabManager>.Instance.UIDelete(this.gameObject.name);
        }
    }

    string Onxxx_TitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
        List<long> xxxPar) {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG46_6__1");
    }

    string Onxxx_ExchangeLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
        List<long> xxxPar) {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG46_6__2");
    }

    /// <summary>
    /// Shares the CSG46_6__1 local string with the title label.
    /// </summary>
    string Onxxx_BuyBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
        List<long> xxxPar) {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG46_6__1");
    }

    string Onxxx_CancelBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
        List<long> xxxPar) {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG46_6__3");
    }

    string Onxxx_InputLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
        List<long> xxxPar) {
        resultType = ScriptNameType.StringName;

        string str = string.Empty;

        long resultVal = mResultValue;
        str = CSUtils.Instance.GetString_Currency(resultVal);

        return str;
    }

    /// <summary>
    /// Shows three times the chosen amount, so 20000 appears as 60000 after GetString_Currency
    /// formatting.
    /// </summary>
    string Onxxx_ResultValueLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
        List<long> xxxPar) {
        resultType = ScriptNameType.StringName;

        long resultVal = mResultValue * 3;

        return CSUtils.Instance.GetString_Currency(resultVal);
    }

    /// <summary>
    /// Waits half a second and then fires the button's onClick once per frame until OnReleaseEvent
    /// stops it, so holding Up adds one step every frame. elapsedTime adds up frame times, and once
    /// it passes 2 seconds the step is set to 10000 on each frame.
    /// </summary>
    private IEnumerator ButtonLongPress(GameObject go) {
        UIButton button = go.GetComponent<UIButton>();
        yield return new WaitForSeconds(0.5f);

        if (button != null) {
            float elapsedTime = 0f;
            WaitForSeconds wait = new WaitForSeconds(0.001f);

            while (true) {
                elapsedTime += Time.deltaTime;
                if (elapsedTime > 2.0f) {
                    mValueScale = 10000;
                }

                EventDelegate.Execute(button.onClick);
                yield return null;
            }
        }

        yield return null;
    }
}

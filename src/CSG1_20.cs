/*
 * Runs a dialog where the player picks an amount of silver to donate to their guild, then sends
 * it. Every change to the amount goes through OnChangeInput, whether it is typed, stepped by the
 * Up and Down buttons, or repeated by holding them. OnChangeInput clamps the amount to between 0
 * and the player's current silver, stores it in mResultValue and refreshes the two amount labels.
 * The label handlers registered in InitUIManager read mResultValue to show the amount and its
 * tenth. Holding Up or Down starts a coroutine for that button, which repeats the click until the
 * button is released.
 */
using LanvoTra.PlayerData;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CSG1_20 : UIManager2
{
    private long mGuildID;
    /// <summary>
    /// Silver amount chosen for donation, read by both amount labels and sent by the Donate button.
    /// Up and Down change it directly, then OnChangeInput clamps it to between 0 and the player's
    /// silver.
    /// </summary>
    private long mResultValue = 0;
    /// <summary>
    /// Running long-press coroutine for each held button, keyed by the button's GameObject. A new
    /// press overwrites the entry, and a release stops the coroutine without removing the entry.
    /// </summary>
    private Dictionary<GameObject, Coroutine> mLongPressCoroutine = new Dictionary<GameObject, Coroutine>();

    protected override void OnDestroy()
    {
        Release();
    }

    /// <summary>
    /// Maps each label control name to the handler that produces its text, then wires the buttons
    /// and the input, press and release events. Handler names passed as strings must match the
    /// private methods below.
    /// </summary>
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g1_20_1_0_Label", new ProcessSpecialControlFn(Onxxx_TitleLabel));
        SpecialControlHandler.Add("g1_20_3_Label", new ProcessSpecialControlFn(Onxxx_UnitExplainLabel));
        SpecialControlHandler.Add("g1_20_6_1_0_InputLabel", new ProcessSpecialControlFn(Onxxx_DonationInputLabel));
        SpecialControlHandler.Add("g1_20_7_1_0_Label", new ProcessSpecialControlFn(Onxxx_ResultValueLabel));
        SpecialControlHandler.Add("g1_20_8_Label", new ProcessSpecialControlFn(Onxxx_ExchangeRatioLabel1));		
		SpecialControlHandler.Add("g1_20_9_Label", new ProcessSpecialControlFn(Onxxx_ExchangeRatioLabel2));
        SpecialControlHandler.Add("g1_20_10_0_Label", new ProcessSpecialControlFn(Onxxx_DonateBtnLabel));
        SpecialControlHandler.Add("g1_20_11_0_Label", new ProcessSpecialControlFn(Onxxx_CancelBtnLabel));

        InitButtonHandler();
        InitEventHandler();
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder("g1_20_1_1_CloseBtn", "OnClickCloseBtn");
        EventButtonAdder("g1_20_11_CancelBtn", "OnClickCloseBtn");
        // Down and Up also get press and release handlers in InitEventHandler, so holding either
        // one repeats its click.
        EventButtonAdder("g1_20_4_Down", "OnClickDownBtn");
        EventButtonAdder("g1_20_5_Up", "OnClickUpBtn");
        EventButtonAdder("g1_20_10_DonateBtn", "OnclickDonateBtn");
    }

    protected void InitEventHandler()
    {
        AddInputEvent("g1_20_6_1_Input", "OnChangeInput");
        AddPressEvent("g1_20_4_Down", "OnPressEvent");
        AddPressEvent("g1_20_5_Up", "OnPressEvent");
        AddReleaseEvent("g1_20_4_Down", "OnReleaseEvent");
        AddReleaseEvent("g1_20_5_Up", "OnReleaseEvent");
    }

    /// <summary>
    /// Attaches a release callback to the named control, adding a UIEventTrigger first if it has
    /// none. The delegate's single parameter is fixed to the control's own GameObject, so
    /// OnReleaseEvent knows which button was let go. Does nothing if the control is not found.
    /// </summary>
    private void AddReleaseEvent(string obj, string func)
    {
        Transform objTransform = null;
        if (GetUIGameObject(obj, out objTransform))
        {
            GameObject gameObject = ((Component)objTransform).gameObject;
            UIEventTrigger uIEventTrigger = gameObject.GetComponent<UIEventTrigger>();
            if (uIEventTrigger == null)
                gameObject.AddComponent<UIEventTrigger>();

            EventDelegate eventDelegate = new EventDelegate((MonoBehaviour)this, func);
            EventDelegate.Parameter parameter = new EventDelegate.Parameter();
            parameter.obj = ((Component)objTransform).gameObject;
            parameter.expectedType = typeof(GameObject);
            eventDelegate.parameters[0] = parameter;

            EventDelegate.Add(((Component)objTransform).GetComponent<UIEventTrigger>().onRelease, eventDelegate);
        }
    }

    private void OnReleaseEvent(GameObject go)
    {
        UIButton ui_btn = go.GetComponent<UIButton>();
        if (ui_btn == null)
            return;

        // A release with no stored coroutine for this button leaves nothing to stop.
        if (mLongPressCoroutine.ContainsKey(go))
        {
            Coroutine coroutine = mLongPressCoroutine[go];
            StopCoroutine(coroutine);
        }
    }

    /// <summary>
    /// Same steps as AddReleaseEvent, but hooks onPress so OnPressEvent receives the pressed
    /// control's GameObject.
    /// </summary>
    private void AddPressEvent(string obj, string func)
    {
        Transform objTransform = null;
        if (GetUIGameObject(obj, out objTransform))
        {
            GameObject gameObject = ((Component)objTransform).gameObject;
            UIEventTrigger uIEventTrigger = gameObject.GetComponent<UIEventTrigger>();
            if (uIEventTrigger == null)
                gameObject.AddComponent<UIEventTrigger>();

            EventDelegate eventDelegate = new EventDelegate((MonoBehaviour)this, func);
            EventDelegate.Parameter parameter = new EventDelegate.Parameter();
            parameter.obj = ((Component)objTransform).gameObject;
            parameter.expectedType = typeof(GameObject);
            eventDelegate.parameters[0] = parameter;

            EventDelegate.Add(((Component)objTransform).GetComponent<UIEventTrigger>().onPress, eventDelegate);
        }
    }

    private void OnPressEvent(GameObject go)
    {
        UIButton ui_btn = go.GetComponent<UIButton>();
        if (ui_btn == null)
            return;

        // The coroutine is started by name so it can take the button as its argument. The returned
        // handle is stored so OnReleaseEvent can stop exactly this run.
        Coroutine coroutine = StartCoroutine("ButtonLongPress", go);
        mLongPressCoroutine[go] = coroutine;
    }

    /// <summary>
    /// Hooks the input's onChange with the input's GameObject as the argument. The named control
    /// must carry a UIInput.
    /// </summary>
    private void AddInputEvent(string obj, string func)
    {
        Transform objTransform = null;

        if (GetUIGameObject(obj, out objTransform))
        {
            EventDelegate eventDelegate = new EventDelegate((MonoBehaviour)this, func);
            EventDelegate.Parameter parameter = new EventDelegate.Parameter();
            parameter.obj = ((Component)objTransform).gameObject;
            parameter.expectedType = typeof(GameObject);
            eventDelegate.parameters[0] = parameter;

            EventDelegate.Add(((Component)objTransform).GetComponent<UIInput>().onChange, eventDelegate);
        }
    }

    /// <summary>
    /// Normalises the text into a donation amount and writes it back to the field. Example with 250
    /// silver: typing "300" gives "250" and mResultValue 250. Typing "abc", or a number too large
    /// for int, gives "0" and mResultValue 0.
    /// </summary>
    private void OnChangeInput(GameObject go)
    {
        if (go == null)
            return;

        var input = go.GetComponent<UIInput>();
        if (input)
        {
            int outValue = 0;
            // TryParse leaves outValue at 0 on failure, so the clamping and the write-back below
            // still run and reset the field to "0".
            bool isSuccess = int.TryParse(input.value, out outValue);

            var curSilver = CSPlayer.Instance.GetMySilver();
            if (outValue > curSilver)
            {
                outValue = (int)curSilver;
            }
            else if (outValue < 0)
            {
                outValue = 0;
            }
            input.value = outValue.ToString();

            if (isSuccess)
            {
                mResultValue = outValue;
                // Sends UI_UPDATE for the input label and the result label, whose handlers format
                // the mResultValue set just above.
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_20", UIMessage.UI_UPDATE, (long)0, 0L, "g1_20_6_1_0_InputLabel");
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_20", UIMessage.UI_UPDATE, (long)0, 0L, "g1_20_7_1_0_Label");
            }
            else
            {
                mResultValue = 0;
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_20", UIMessage.UI_UPDATE, (long)0, 0L, "g1_20_6_1_0_InputLabel");
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_20", UIMessage.UI_UPDATE, (long)0, 0L, "g1_20_7_1_0_Label");
            }
        }
    }

    /// <summary>
    /// Removes this dialog through UIPrefabManager, identified by its GameObject name.
    /// </summary>
    private void OnClickCloseBtn()
    {
        TSingleton<UIPrefabManager>.Instance.UIDelete(base.gameObject.name);
    }

    /// <summary>
    /// Steps the amount down by 100 and routes it back through OnChangeInput for clamping. From 50
    /// it becomes -50, which OnChangeInput resets to 0.
    /// </summary>
    private void OnClickDownBtn()
    {
        Transform objTransform = GetUIGameObject("g1_20_6_1_Input");
        if (objTransform == null)
            return;

        var input = objTransform.GetComponent<UIInput>();
        if (input == null)
            return;

        mResultValue -= 100; 
        input.value = mResultValue.ToString();

        OnChangeInput(input.gameObject);
    }

    /// <summary>
    /// Steps the amount up by 100, and OnChangeInput caps it at the player's silver. With 200
    /// silver and 150 chosen, it becomes 250 and then 200.
    /// </summary>
    private void OnClickUpBtn()
    {
        Transform objTransform = GetUIGameObject("g1_20_6_1_Input");
        if (objTransform == null)
            return;

        var input = objTransform.GetComponent<UIInput>();
        if (input == null)
            return;

        mResultValue += 100; 
        input.value = mResultValue.ToString();

        OnChangeInput(input.gameObject);
    }

    /// <summary>
    /// Sends the chosen amount only when it is positive, then closes the dialog. With 0 chosen,
    /// nothing happens and the dialog stays open.
    /// </summary>
    private void OnclickDonateBtn()
    {
        if (mResultValue > 0)
        {
            long request_donate = mResultValue;
            GuildManager.Instance.Request_Donate_Silver(request_donate);

            TSingleton<UIPrefabManager>.Instance.UIDelete(base.gameObject.name);
        }
    }

    private string Onxxx_TitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG1_20__1");
    }

    private string Onxxx_UnitExplainLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        String labelString = string.Empty;
        return labelString;
    }

    private string Onxxx_ExchangeRatioLabel1(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG1_20__3");
    }

    /// <summary>
    /// Fills the localized ratio text with 10 and 1. Onxxx_ResultValueLabel divides by the same 10.
    /// </summary>
    private string Onxxx_ExchangeRatioLabel2(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

		long value1 = 10;
		long value2 = 1;
		string valueString = string.Format(CSUtils.GetLocalString("CSG1_20__4"), value1, value2);

        return valueString;
    }

    private string Onxxx_DonateBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG1_20__5");
    }

    private string Onxxx_CancelBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG1_20__6");
    }

    /// <summary>
    /// Shows the chosen silver amount formatted as currency.
    /// </summary>
    private string Onxxx_DonationInputLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string labelString = string.Empty;
        
        var silver = mResultValue;
        var currency_string = CSUtils.Instance.GetString_Currency(silver);
        
        return currency_string;
    }

    /// <summary>
    /// Shows mResultValue / 10 using integer division, so 259 silver shows as 25 and anything below
    /// 10 shows 0.
    /// </summary>
    private string Onxxx_ResultValueLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        var exchangeGeneral = mResultValue / 10;

        var currency_string = CSUtils.Instance.GetString_Currency(exchangeGeneral);
        return currency_string;
    }

    /// <summary>
    /// Auto-repeat for a held button: waits 0.5 seconds, then invokes the button's onClick
    /// delegates over and over with a 0.001-second wait, which in practice means at most once per
    /// frame. The loop has no exit of its own. It ends when OnReleaseEvent calls StopCoroutine or
    /// when this component is destroyed. If the GameObject has no UIButton, it only waits and then
    /// finishes.
    /// </summary>
    private IEnumerator ButtonLongPress(GameObject go)
    {
        UIButton button = go.GetComponent<UIButton>();
        yield return new WaitForSeconds(0.5f);

        if (button != null)
        {
            var wait = new WaitForSeconds(0.001f);
            while (true)
            {
                EventDelegate.Execute(button.onClick);
                yield return wait;
            }
        }
        yield return null;
    }
}

/*
 * Runs a coupon-entry screen. InitUIManager registers text providers for named controls, binds the
 * gain button and caches the input field. The button handler sends the typed code to the game
 * connector. The button is disabled when a code is sent, and in this class only the public
 * SetButtonActive turns it back on.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSG29_8 : UIManager2
{
    UIInput mInput;

    public CSG29_8()
	{
	}

    protected override void OnDestroy()
    {
        Release();
    }
    protected override void InitUIManager()
	{
        SpecialControlHandler.Add("g29_8_0_0_0_BG", Onxxx_g29_8_0_0_0_BG);
        SpecialControlHandler.Add("g29_8_1_1_0_Label", Onxxx_g29_8_1_1_0_Label);
        SpecialControlHandler.Add("g29_8_1_1_1_0_Label", Onxxx_g29_8_1_1_1_0_Label);
        SpecialControlHandler.Add("g29_8_1_2_0_Name", Onxxx_g29_8_1_2_0_Name);
        
        InitButtonHandler();

        // Cached once at setup, after the handlers are registered. OnClick_GainBtn does nothing if
        // no UIInput was stored here.
        mInput = GetUIGameObject("g29_8_1_1_1_Input").GetComponent<UIInput>();
    }
    public override void OnBackButton()
    {
        // Deletes the g29_1 prefab as well, before the base back handling runs.
        TSingleton<UIPrefabManager>.Instance.UIDelete("g29_1");
        base.OnBackButton();
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder("g29_8_1_2_GainBtn", "OnClick_GainBtn");
    }

    #region UI Handler
    void OnClick_GainBtn()
    {
        if (mInput == null) return;

        // The value is copied before the field is cleared, so the request still carries what was
        // typed. An empty field is sent as an empty string.
        string coupon = mInput.value;
        mInput.value = string.Empty;


        // Disabled before the request so the same code cannot be resubmitted by repeated taps.
        SetButtonActive(false);

        CSGameConnector.Instance.RequestUseCoupon(coupon);
    }
    
    #endregion

    string Onxxx_g29_8_0_0_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // Marked as an image name and returns a raw key. The label handlers below instead return
        // already-localized text as StringName.
        a_ResultType = ScriptNameType.ImageName;
        string str = string.Empty;

        str = "LOCALIZE_SpecialMarket_1004";

        return str;
    }

    string Onxxx_g29_8_1_1_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string str = string.Empty;
        
        str = CSUtils.GetLocalString("CSG29_8__2");

        return str;
    }

    string Onxxx_g29_8_1_1_1_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string str = string.Empty;

        str = CSUtils.GetLocalString("CSG29_8__3");

        return str;
    }

    string Onxxx_g29_8_1_2_0_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string str = string.Empty;

        str = CSUtils.GetLocalString("CSG29_8__4");

        return str;
    }

    // @ interface
    public void SetButtonActive(bool isActive)
    {
        // Returns silently if either the button object or its UIButton component is missing.
        Transform tr = GetUIGameObject("g29_8_1_2_GainBtn");
        if (tr == null) return;

        UIButton btn = tr.GetComponent<UIButton>();
        if (btn == null) return;

        btn.isEnabled = isActive;
    }
}

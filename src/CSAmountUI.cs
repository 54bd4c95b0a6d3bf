/*
 * Drives a quantity picker: a caller's message supplies a per-item amount and a maximum count, and
 * a slider picks a count from 1 up to that maximum. The buttons pass results on to
 * CSAmountController. Text controls are filled by handlers registered under control names. The
 * slider's onChange callback works out the count again and asks the UI root to refresh the amount
 * label. Confirm sends the per-item amount times the count, while close and cancel both just
 * close.
 */
using System.Collections.Generic;
using UnityEngine;
using LanvoTra;

public class CSAmountUI : UIManager2
{
    private UISlider m_Slider;                                             //수량입력 슬라이더.

    private long m_AmountOne = CSReadOnly.DEF_INIT_VALUE;            //한 종류 수량.
    private long m_AmountValue = CSReadOnly.DEF_INIT_VALUE;         //선택한 수량.
    /// <summary>
    /// This is the lower limit that OnUpdateAmount enforces, so a slider at zero still gives a
    /// count of one.
    /// </summary>
    private long m_AmountMin = 1;         //최소주문.
    private long m_AmountMax = 1;         //최대주문.

    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("AmountUI_2_2_Title", Onxxx_AmountUI_2_2_Title);
        SpecialControlHandler.Add("AmountUI_3_2_2_1_Desc", Onxxx_AmountUI_3_2_2_1_Desc);
        SpecialControlHandler.Add("AmountUI_3_2_2_2_Slider", Onxxx_AmountUI_3_2_2_2_Slider);
        SpecialControlHandler.Add("AmountUI_3_2_2_2_4_Amount", Onxxx_AmountUI_3_2_2_2_4_Amount);
        SpecialControlHandler.Add("AmountUI_4_1_1_Name", Onxxx_AmountUI_4_1_1_Name);
        SpecialControlHandler.Add("AmountUI_4_2_1_Name", Onxxx_AmountUI_4_2_1_Name);

        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        //직접 UIButton 이벤트 연결.
        EventButtonAdder("AmountUI_2_1_Btn", "OnClick_AmountUI_2_1_Btn");
        EventButtonAdder("AmountUI_4_1_Btn", "OnClick_AmountUI_4_1_Btn");
        EventButtonAdder("AmountUI_4_2_Btn", "OnClick_AmountUI_4_2_Btn");
    }

    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        // This must arrive before the slider moves, because OnUpdateAmount scales by m_AmountMax
        // and the confirm total multiplies by m_AmountOne.
        m_AmountOne = a_KeyName;                               //아이템 한종류 금액.
        m_AmountMax = a_KeyValue;                              //최대수량.

        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }

    void OnClick_AmountUI_2_1_Btn()
    {
        //상점UI 닫기.
        TSingleton<CSAmountController>.Instance.OnCloseUI();
    }

    void OnClick_AmountUI_4_1_Btn()
    {
        //구매 물품 총합.
        TSingleton<CSAmountController>.Instance.OnMessage(m_AmountOne * m_AmountValue);
    }

    void OnClick_AmountUI_4_2_Btn()
    {
        //상점UI 닫기.
        TSingleton<CSAmountController>.Instance.OnCloseUI();
    }

    string Onxxx_AmountUI_2_2_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string desc = string.Empty;

        desc = "수량";

        return desc;
    }

    string Onxxx_AmountUI_3_2_2_1_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string desc = string.Empty;

        desc = "수량";

        return desc;
    }

    string Onxxx_AmountUI_3_2_2_2_Slider(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        // The GetComponent lookup and the onChange subscription run only while no slider is
        // cached, so repeated refreshes of this control do not add OnUpdateAmount a second time.
        if (m_Slider == null)
        {
            m_Slider = a_GO.GetComponent<UISlider>();
            if (m_Slider != null)
            {
                m_Slider.value = 0.0f;
                EventDelegate.Add(m_Slider.onChange, OnUpdateAmount);
            }
        }

        return string.Empty;
    }

    string Onxxx_AmountUI_3_2_2_2_4_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        // N0 groups digits with the current culture's separator, so 1234 shows as 1,234개.
        return string.Format("{0:N0}개", m_AmountValue);
    }

    string Onxxx_AmountUI_4_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        return "확인";
    }

    string Onxxx_AmountUI_4_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        return "취소";
    }

    void OnUpdateAmount()
    {
        // The slider position, a float from the slider, scales the maximum and the cast truncates:
        // with a maximum of 10, 0.35 gives 3 and 0.0 gives 0, which the next check raises to
        // m_AmountMin.
        m_AmountValue = (long)(m_Slider.value * m_AmountMax);
        if (m_AmountValue < m_AmountMin)
            m_AmountValue = m_AmountMin;

        // This asks the UI root to refresh this prefab's children and passes the amount label's
        // control name, so that label's handler re-reads m_AmountValue.
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, m_AmountOne, m_AmountMax, "AmountUI_3_2_2_2_4_Amount");
    }

    public void OnUpdateConfirm()
    {
        // Unlike the confirm button, this passes the chosen count itself rather than the total.
        TSingleton<CSAmountController>.Instance.OnUpdateUI(m_AmountValue);
    }
}

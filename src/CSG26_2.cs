/*
 * A contact form screen that shows a phone number, lets the user replace it through an input
 * field, and on submit opens an external page carrying that number, the player's account ID and
 * the current server ID. InitUIManager registers a text provider for each named control, binds the
 * two buttons and the input's submit event, then seeds mTelNumber from the Android manager. A
 * non-empty input submit overwrites mTelNumber and asks the UI to refresh the TelNumber control,
 * whose provider then returns the new value.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class CSG26_2 : UIManager2
{
    /// <summary>
    /// Shared by the display provider and the submit URL; may be null or empty, in which case the
    /// screen shows "-".
    /// </summary>
    private string mTelNumber;

    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {
        // Each key is a control name; the base class calls the paired method to get that control's
        // text.
        SpecialControlHandler.Add("g26_2_0_0_1_Name", Onxxx_g26_2_0_0_1_Name);
        SpecialControlHandler.Add("g26_2_0_3_TelNumber", Onxxx_g26_2_0_3_TelNumber);
        SpecialControlHandler.Add("g26_2_0_4_Desc", Onxxx_g26_2_0_4_Desc);
        SpecialControlHandler.Add("g26_2_0_5_0_Label", Onxxx_g26_2_0_5_0_Label);
        SpecialControlHandler.Add("g26_2_0_6_0_Label", Onxxx_g26_2_0_6_0_Label);

        InitButtonHandler();
        InitEventHandler();

        mTelNumber = TSingleton<SGAndroidManager>.Instance.GetPhoneNumber();
    }

    #region button event
    protected void InitButtonHandler()
    {
        EventButtonAdder("g26_2_0_5_SubmitBtn", "OnClickSubmitBtn");
        EventButtonAdder("g26_2_0_6_CancelBtn", "OnClickCloseBtn");
    }
    #endregion

    #region input event
    protected void InitEventHandler()
    {
        AddInputEvent("g26_2_0_2_Input", "OnSubmitInputNumber");
    }

    /// <summary>
    /// Binds the input's onSubmit to the method named func through an EventDelegate. That method
    /// must take one GameObject parameter, which is filled with the input's own object. If the
    /// control is not found, nothing is bound.
    /// </summary>
    private void AddInputEvent(string obj, string func)
    {
        Transform trans;

        if (GetUIGameObject(obj, out trans))
        {
            EventDelegate ed = new EventDelegate(this, func);
            EventDelegate.Parameter ep = new EventDelegate.Parameter();

            ep.obj = trans.gameObject;
            ep.expectedType = typeof(GameObject);
            ed.parameters[0] = ep;

            EventDelegate.Add(trans.GetComponent<UIInput>().onSubmit, ed);
        }
    }

    private void OnSubmitInputNumber(GameObject go)
    {
        if (go != null)
        {
            UIInput input = go.GetComponent<UIInput>();

            if (input)
            {
                string content = input.value;

                // An empty submit keeps the previous number, but the field is still cleared below.
                if (!string.IsNullOrEmpty(content))
                {
                    mTelNumber = content;
                    // Targets this screen's TelNumber control so its provider runs again and shows
                    // the new number.
                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g26_2",
                        UIMessage.UI_UPDATE, 0L, 0L, "g26_2_0_3_TelNumber");
                }

                input.value = string.Empty;
                // The label is cleared as well as the value so the field shows empty straight
                // away.
                input.label.text = string.Empty;
            }
        }
    }
    #endregion

    //button click
    private void OnClickCloseBtn()
    {
        OnBackButton();
    }

    private void OnClickSubmitBtn()
    {
        long aid = CSPlayer.Instance.GetMyAID();
        long cityid = GlobalConfig.Instance.CurGameServerID;

        // Query values are appended as they are; a null mTelNumber appends nothing, which leaves
        // hpno= empty.
        StringBuilder qnaUrl = new StringBuilder();
        qnaUrl.Append("http://m.gameboard.example/bbs/game_qna.php?");
        qnaUrl.Append("hpno=");
        qnaUrl.Append(mTelNumber);
        qnaUrl.Append("&");
        qnaUrl.Append("id=");
        qnaUrl.Append(aid);
        qnaUrl.Append("&serverid=");
        qnaUrl.Append(cityid);
        // Hands the URL to the system, which opens it outside the game.
        Application.OpenURL(qnaUrl.ToString());
    }

    //special control handler
    private string Onxxx_g26_2_0_0_1_Name(GameObject cgo, long KeyVar, long keyValue,
        out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        // Visible text comes from localized string keys rather than literals.
        return CSUtils.GetLocalString("CSG26_2__1");
    }

    private string Onxxx_g26_2_0_3_TelNumber(GameObject cgo, long KeyVar, long keyValue,
        out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string contents = string.Empty;

        // For example, a device that reports no number displays "-" until the user submits one.
        if (string.IsNullOrEmpty(mTelNumber))
        {
            contents = "-";
        }
        else
        {
            contents = mTelNumber;
        }

        return contents;
    }

    private string Onxxx_g26_2_0_4_Desc(GameObject cgo, long KeyVar, long keyValue,
        out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG26_2__2");
    }

    private string Onxxx_g26_2_0_5_0_Label(GameObject cgo, long KeyVar, long keyValue,
        out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG26_2__3");
    }

    private string Onxxx_g26_2_0_6_0_Label(GameObject cgo, long KeyVar, long keyValue,
        out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG26_2__4");
    }
}

/*
 * Drives a screen of building buttons, vertical name labels and speech bubbles. InitUIManager
 * registers per-control handlers: four building controls register alarms, and five name labels get
 * text whose characters are stacked one per line. It then binds clicks that open the "g2_10" UI,
 * pass it a button number and, for three buttons, report quest event 1512 tagged with the building
 * control name. Bubbles are shown either by building number, with one of two random local strings,
 * or by building control name with given text. In that second case mPrevDialog lets only one
 * bubble stay open.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Screen manager that supplies control handlers and click bindings to the UIManager2 base.
/// </summary>
public class CSG2_2 : UIManager2
{
    /// <summary>
    /// 각각 말풍선의 오류를 막기 위한 오브젝트
    /// </summary>
    private GameObject mPrevDialog;
    private List<GameObject> mOtherDialogs = new List<GameObject>();

    public CSG2_2()
    {

    }


    protected override void OnDestroy()
    {
        Release();
    }

    /// <summary>
    /// Handlers are keyed by control name. "g2_2_1_3_BLD" gets no alarm handler or click binding,
    /// though its name label "g2_2_1_3_1_Name" does get text.
    /// </summary>
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g2_2_1_1_BLD", this.Onxxx_OnRegisterAlarm);
        SpecialControlHandler.Add("g2_2_1_2_BLD", this.Onxxx_OnRegisterAlarm);
        SpecialControlHandler.Add("g2_2_1_4_BLD", this.Onxxx_OnRegisterAlarm);
        SpecialControlHandler.Add("g2_2_1_5_BLD", this.Onxxx_OnRegisterAlarm);

        SpecialControlHandler.Add("g2_2_1_1_1_Name", this.Onxxx_g2_2_1_1_1_Name);
        SpecialControlHandler.Add("g2_2_1_2_1_Name", this.Onxxx_g2_2_1_2_1_Name);
        SpecialControlHandler.Add("g2_2_1_3_1_Name", this.Onxxx_g2_2_1_3_1_Name);
        SpecialControlHandler.Add("g2_2_1_4_1_Name", this.Onxxx_g2_2_1_4_1_Name);
        SpecialControlHandler.Add("g2_2_1_5_1_Name", this.Onxxx_g2_2_1_5_1_Name);


        // Click bindings are added after all special handlers are registered.
        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder("g2_2_1_1_BLD", "OnClickBLDButtons", 1);
        EventButtonAdder("g2_2_1_2_BLD", "OnClickBLDButtons", 2);
        EventButtonAdder("g2_2_1_4_BLD", "OnClickBLDButtons", 4);
        // The fifth building sends parameter 3, so button parameters (1, 2, 4, 3) do not match the
        // control numbers (1, 2, 4, 5).
        EventButtonAdder("g2_2_1_5_BLD", "OnClickBLDButtons", 3);
    }

    /// <summary>
    /// Opens "g2_10" and forwards the parameter to CSG2_10.UpdateButton. For example, parameter 3
    /// comes from "g2_2_1_5_BLD" and reports quest 1512 with that name. Parameter 2 updates the
    /// button but reports no quest event.
    /// </summary>
    void OnClickBLDButtons(int a_Param)
    {
        TSingleton<UIPrefabManager>.Instance.UIOpen("g2_10", true, false);
        CSG2_10 ui = (CSG2_10)TSingleton<UIPrefabManager>.Instance.GetUIManager("g2_10");
        // If the g2_10 manager cannot be found, nothing further happens, including the quest
        // report.
        if (null != ui)
        {
            ui.UpdateButton(a_Param);

            if (1 == a_Param)
                TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered(1512L, 0, "g2_2_1_1_BLD");
            else if (4 == a_Param)
                TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered(1512L, 0, "g2_2_1_4_BLD");
            else if (3 == a_Param)
                TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered(1512L, 0, "g2_2_1_5_BLD");
        }
    }

    /// <summary>
    /// Takes the same button numbering as the click bindings, so 3 selects the fifth building.
    /// </summary>
    public void TouchBuilding(int param)
    {
        OnClickBLDButtons(param);
    }

    /// <summary>alarm의 notice를 출력을 하지 않도록 만듭니다.</summary>
    string Onxxx_SetDisable(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
    {
        // Returns null rather than an empty string, and hides the control it is given.
        resultType = ScriptNameType.None;
        cgo.SetActive(false);
        return null;
    }

    /// <summary>
    /// Registers a normal alarm under this screen's object name and the control's name. It returns
    /// an empty string with type None.
    /// </summary>
    protected string Onxxx_OnRegisterAlarm(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
    {
        resultType = ScriptNameType.None;
        TSingleton<CSAlarmManager>.Instance.OnRegisterAlarm(this.gameObject.name, cgo.name, CSAlarmManager.AlarmType.Normal);
        return string.Empty;
    }

    /// <summary>
    /// Turns the local string into vertical text with one character per line. For example, "ABC"
    /// becomes "A\nB\nC". An empty string yields an empty result.
    /// </summary>
    string Onxxx_g2_2_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
    {
        resultType = ScriptNameType.StringName;

        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();

        string readOnlyStr = CSUtils.GetLocalString("CSReadOnly__1");
        char[] token = readOnlyStr.ToCharArray();

        for (int i = 0; i < token.Length; i++)
        {
            stringBuilder.Append(token[i]);
            // Adds a newline only when another character follows, so the result has no trailing
            // newline.
            if (token.Length > i + 1)
                stringBuilder.Append("\n");
        }
        return stringBuilder.ToString();
    }
    /// <summary>
    /// Same vertical stacking as the first name handler, using key "CSReadOnly__2".
    /// </summary>
    string Onxxx_g2_2_1_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
    {
        resultType = ScriptNameType.StringName;

        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();

        string readOnlyStr = CSUtils.GetLocalString("CSReadOnly__2");
        char[] token = readOnlyStr.ToCharArray();

        for (int i = 0; i < token.Length; i++)
        {
            stringBuilder.Append(token[i]);
            if (token.Length > i + 1)
                stringBuilder.Append("\n");
        }
        return stringBuilder.ToString();
    }
    /// <summary>
    /// Same vertical stacking, using key "CSReadOnly__3"; this is the only name whose building has
    /// no click binding.
    /// </summary>
    string Onxxx_g2_2_1_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
    {
        resultType = ScriptNameType.StringName;

        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();

        string readOnlyStr = CSUtils.GetLocalString("CSReadOnly__3");
        char[] token = readOnlyStr.ToCharArray();

        for (int i = 0; i < token.Length; i++)
        {
            stringBuilder.Append(token[i]);
            if (token.Length > i + 1)
                stringBuilder.Append("\n");
        }
        return stringBuilder.ToString();
    }
    /// <summary>
    /// Same vertical stacking, using key "CSReadOnly__4".
    /// </summary>
    string Onxxx_g2_2_1_4_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
    {
        resultType = ScriptNameType.StringName;

        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();

        string readOnlyStr = CSUtils.GetLocalString("CSReadOnly__4");
        char[] token = readOnlyStr.ToCharArray();

        for (int i = 0; i < token.Length; i++)
        {
            stringBuilder.Append(token[i]);
            if (token.Length > i + 1)
                stringBuilder.Append("\n");
        }
        return stringBuilder.ToString();
    }
    /// <summary>
    /// Same vertical stacking, using key "CSReadOnly__5".
    /// </summary>
    string Onxxx_g2_2_1_5_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
    {
        resultType = ScriptNameType.StringName;

        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();

        string readOnlyStr = CSUtils.GetLocalString("CSReadOnly__5");
        char[] token = readOnlyStr.ToCharArray();

        for (int i = 0; i < token.Length; i++)
        {
            stringBuilder.Append(token[i]);
            if (token.Length > i + 1)
                stringBuilder.Append("\n");
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Builds the bubble name from the control number, so index 3 gives "g2_2_1_3_2_dialog". A
    /// missing object is ignored.
    /// </summary>
    public void DeactiveDialog(int index)
    {
        string controlName = "g2_2_1_" + index + "_2_dialog";

        GameObject go = GetGameObject(controlName);
        if (go == null)
            return;

        go.SetActive(false);
    }

    /// <summary>
    /// Index here is the control number (1, 2, 4 or 5), not the button parameter. Each of these has
    /// two candidate lines, and any other index returns before anything is shown.
    /// </summary>
    public void SetDialog(int index)
    {
        string controlName = "g2_2_1_" + index + "_2_dialog";

        GameObject go = GetGameObject(controlName);
        if (go == null)
            return;

        List<string> list = new List<string>();

        if (index == 1)
        {
            list.Add(CSUtils.GetLocalString("CSG2_2__2"));
            list.Add(CSUtils.GetLocalString("CSG2_2__3"));
        }
        else if (index == 4)
        {
            list.Add(CSUtils.GetLocalString("CSG2_2__4"));
            list.Add(CSUtils.GetLocalString("CSG2_2__5"));
        }
        else if (index == 5)
        {
            list.Add(CSUtils.GetLocalString("CSG2_2__6"));
            list.Add(CSUtils.GetLocalString("CSG2_2__7"));
        }
        else if (index == 2)
        {
            list.Add(CSUtils.GetLocalString("CSG2_2__8"));
            list.Add(CSUtils.GetLocalString("CSG2_2__9"));
        }

        // Reached for index 3 or any unlisted number, leaving the bubble untouched.
        if (list.Count <= 0)
        {
            return;
        }

        // A bubble that is already visible keeps its current text. This overload neither reads nor
        // updates mPrevDialog.
        if (go.activeSelf == false)
        {
            // The integer overload of Random.Range excludes the maximum, so this picks 0 or 1 from
            // the two entries.
            int randomIndex = Random.Range(0, list.Count);
            string text = list[randomIndex];
            // Bubble box
            go.SetActive(true);

            UILabel label = go.GetComponentInChildren<UILabel>();
            label.text = text;
            // The bubble starts at zero scale and springs to full size over 0.3 seconds.
            go.transform.localScale = Vector3.zero;

            LeanTween.scale(go, Vector3.one, 0.3f).setEase(LeanTweenType.easeSpring);
        }
    }

    /// <summary>
    /// Maps a building control name to its bubble. Any other name leaves go null and returns.
    /// </summary>
    public void SetDialog(string controlName, string text)
    {
        GameObject go = null;

        if (controlName == "g2_2_1_1_BLD")
            go = GetGameObject("g2_2_1_1_2_dialog");
        else if (controlName == "g2_2_1_2_BLD")
            go = GetGameObject("g2_2_1_2_2_dialog");
        else if (controlName == "g2_2_1_4_BLD")
            go = GetGameObject("g2_2_1_4_2_dialog");
        else if (controlName == "g2_2_1_5_BLD")
            go = GetGameObject("g2_2_1_5_2_dialog");

        if (go == null)
            return;

        // Null or empty text hides this bubble and leaves mPrevDialog unchanged.
        if (string.IsNullOrEmpty(text))
        {
            go.SetActive(false);
            return;
        }

        // 이전에 있던 말풍선이 있다면 비활성화 한다.
        if (mPrevDialog && mPrevDialog != go)
            mPrevDialog.SetActive(false);

        // Text is set only when the bubble is hidden and not tweening, so new text never replaces
        // a visible or animating bubble.
        if (LeanTween.isTweening(go) == false && go.activeSelf == false)
        {
            go.SetActive(true);

            UILabel label = go.GetComponentInChildren<UILabel>();
            label.text = text;
            go.transform.localScale = Vector3.zero;

            LeanTween.scale(go, Vector3.one, 0.3f).setEase(LeanTweenType.easeSpring);

            // 이전에 있던 말풍선의 오류를 방어하기 위한 준비
            mPrevDialog = go;
        }

    }

}

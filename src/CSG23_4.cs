/*
 * Shows a text popup whose title is one localized string. Its content joins seven localized
 * strings in a fixed order, with nothing added between them. Tapping the background removes the
 * popup by deleting the UI layer named after this object.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class CSG23_4 : UIManager2
{
    public CSG23_4() { }

    protected override void OnDestroy()
    {
        base.Release();
    }

    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g23_4_2_1_Title", Onxxx_g23_4_2_1_Title);
        SpecialControlHandler.Add("g23_4_2_3_Content", Onxxx_g23_4_2_3_Content);

        InitButtonHandler();
    }

    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }

    /// <summary>
    /// Binds the background click to OnClick_g23_4_0_BG by method name, so renaming that method
    /// breaks the binding.
    /// </summary>
    protected void InitButtonHandler()
    {
        EventButtonAdder_ParamGameObject("g23_4_0_BG", "OnClick_g23_4_0_BG");
    }

    void OnClick_g23_4_0_BG(GameObject go)
    {
        string a_UILayer = gameObject.name;

        TSingleton<UIPrefabManager>.Instance.UIDelete(a_UILayer);
    }

    string Onxxx_g23_4_2_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null) { resultType = ScriptNameType.StringName; return CSUtils.GetLocalString("CSG23_4__1"); }

    /// <summary>
    /// The pieces are appended without separators, so any line breaks must come from the localized
    /// strings themselves.
    /// </summary>
    string Onxxx_g23_4_2_3_Content(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        resultType = ScriptNameType.StringName;
        StringBuilder strBuilder = new StringBuilder();

        strBuilder.Append(CSUtils.GetLocalString("CSG23_4__2"));
        strBuilder.Append(CSUtils.GetLocalString("CSG23_4__3"));
        strBuilder.Append(CSUtils.GetLocalString("CSG23_4__4"));
        strBuilder.Append(CSUtils.GetLocalString("CSG23_4__5"));
        strBuilder.Append(CSUtils.GetLocalString("CSG23_4__6"));
        strBuilder.Append(CSUtils.GetLocalString("CSG23_4__7"));
        strBuilder.Append(CSUtils.GetLocalString("CSG23_4__8"));

        return strBuilder.ToString();
    }
}

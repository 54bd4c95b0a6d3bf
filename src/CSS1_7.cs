using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Bold chat line: shows the last bold message CSChatManager passes on.
/// </summary>
public class CSS1_7 : UIManager2
{
    private string m_ChatText = string.Empty;

    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("s1_7_1_Label", Onxxx_s1_7_1_Label);
    }

    public void UpdateChatLabel(string a_ChatData)
    {
        m_ChatText = a_ChatData;
        // The label reads m_ChatText when this message runs.
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "s1_7_1_Label");
    }

    private string Onxxx_s1_7_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return m_ChatText;
    }
}

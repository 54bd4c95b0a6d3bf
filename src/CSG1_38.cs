/*
 * Runs the guild rename popup. Its title, tip, input hint and button labels are localized strings
 * registered by control name. The rename button checks the typed name for minimum length and
 * banned words, and only a name that passes both is sent as a rename request. SetWarningLabel is
 * public, so callers outside this class can also set the warning text.
 */
using UnityEngine;


using System.Collections.Generic;

public class CSG1_38 : UIManager2
{
    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {
        base.InitUIManager();

        SpecialControlHandler.Add("g1_38_1_0_1_Title", Onxxx_TitleLabel);
        SpecialControlHandler.Add("g1_38_2_1_0_Label", Onxxx_InputLabel);
        SpecialControlHandler.Add("g1_38_2_2_Label", Onxxx_TipLabel);
        SpecialControlHandler.Add("g1_38_2_4_0_Label", Onxxx_RenameBtnLabel);

        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder("g1_38_1_1_CloseBtn", "OnClickCloseBtn");
        EventButtonAdder("g1_38_2_4_RenameBtn", "OnClickRenameBtn");
    }

    private void OnClickRenameBtn()
    {
        UIInput _input = GetUIGameObject("g1_38_2_1_Input").GetComponent<UIInput>();
        string name = _input.value;

        // A name shorter than 2 characters shows a system message, and a banned name sets warning
        // 2. Only the remaining names are sent. The input is cleared in every case.
        if (name.Length >= 2)
        {
            if (CSBanString.Instance.IsContainingBanName(name))
                SetWarningLabel(2);
            else
                TSingleton<CSGamePacket>.Instance.OnReq_GuildRename(name);
        }
        else
        {
            MsgSystem2.Instance.OnMessage("GSYS_CREATE_FAIL_CHAR_MINCHAR", 0, 0, null, null, null);
        }

        _input.value = string.Empty;
    }

    private void OnClickCloseBtn()
    {
        OnBackButton();
    }

    private string Onxxx_TitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG1_38__1");
    }

    private string Onxxx_TipLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG1_38__2");
    }

    private string Onxxx_RenameBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG1_38__3");
    }

    private string Onxxx_InputLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG1_38__4");
    }

    /// <summary>
    /// Type 1 and type 2 each pick a local string. Any other value, or a missing object or label,
    /// leaves the text as it was.
    /// </summary>
    public void SetWarningLabel(long labelType)
    {
        GameObject _GO = GetGameObject("g1_38_2_3_Label");

        if (_GO != null)
        {
            UILabel _lbl = _GO.GetComponent<UILabel>();

            if (_lbl != null)
            {
                if (labelType == 1)
                    _lbl.text = CSUtils.GetLocalString("CSG1_38__5");
                else if (labelType == 2)
                    _lbl.text = CSUtils.GetLocalString("CSG1_38__6");
            }
        }
    }
    /// <summary>
    /// Takes an option but sets nothing.
    /// </summary>
    public void InitUI(long option)
    {

    }
}

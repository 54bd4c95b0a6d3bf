/*
 * Shows a chat channel picker. Each channel button sends its output type through one shared click
 * handler. That handler either switches the chat input to that channel and closes the popup, or
 * shows a condition message and stays open when CSChatManager disallows the channel. A separate
 * whisper button posts a prompt line to the chat and pre-fills the chat input of the s1_1 UI
 * before closing. Button labels and the whisper button's state come from handlers registered by
 * control name, and several of these depend on CSChatManager's current whisper target.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSS1_9 : UIManager2
{    
    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("s1_9_1_1_0_TypeBtn", s1_9_1_1_0_TypeBtn);
        SpecialControlHandler.Add("s1_9_1_1_0_0_Label", s1_9_1_1_0_0_Label);
        SpecialControlHandler.Add("s1_9_1_1_1_0_Label", s1_9_1_1_1_0_Label);
        SpecialControlHandler.Add("s1_9_1_1_2_0_Label", s1_9_1_1_2_0_Label);
        SpecialControlHandler.Add("s1_9_1_1_3_0_Label", s1_9_1_1_3_0_Label);

        InitButtonHandler();
    }

    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }

    protected void InitButtonHandler()
    {
        //직접 UIButton 이벤트 연결.
        EventButtonAdder("s1_9_0_BG", "OnClick_s1_9_0_BG");

        // Each channel button passes its CSEnum.CHAT.OUTPUT_TYPE as an int, and
        // OnClick_s1_9_1_1_GroupBtn receives it as a_Param.
        EventButtonAdder("s1_9_1_1_0_TypeBtn", "OnClick_s1_9_1_1_GroupBtn", (int)CSEnum.CHAT.OUTPUT_TYPE.WHISPER);
        EventButtonAdder("s1_9_1_1_2_TypeBtn", "OnClick_s1_9_1_1_GroupBtn", (int)CSEnum.CHAT.OUTPUT_TYPE.GUILD);
        EventButtonAdder("s1_9_1_1_3_TypeBtn", "OnClick_s1_9_1_1_GroupBtn", (int)CSEnum.CHAT.OUTPUT_TYPE.NORMAL);

        EventButtonAdder("s1_9_1_1_1_TypeBtn", "OnClick_WhisperBtn");
    }

    /// <summary>
    /// Clicking the background closes the popup without changing the channel.
    /// </summary>
    private void OnClick_s1_9_0_BG(GameObject a_GO)
    {
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }

    private void OnClick_s1_9_1_1_GroupBtn(int a_Param, GameObject a_GO)
    {
        // The same integer is read as an OUTPUT_TYPE for the check and as an INPUT_TYPE for the
        // switch, so both enums need matching values for whisper, guild and normal.
        if (CSChatManager.Instance.IsUpdateChattingOutputUI((CSEnum.CHAT.OUTPUT_TYPE) a_Param) == true)
        {
            CSChatManager.Instance.OnUpdateInputUI((CSEnum.CHAT.INPUT_TYPE)a_Param);
            TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
        }
        else
        {
            // The popup stays open here so another channel can be picked.
            OnUpdateOutputConditionUI((CSEnum.CHAT.OUTPUT_TYPE)a_Param);
        }
    }

    private void OnClick_WhisperBtn()
    {
        // 귓속말하기
        string chat = CSUtils.GetLocalString("CSS1_9__2");
        // Writes a localized prompt string into the chat as an ALL-type line before the input is
        // prepared.
        CSChatManager.Instance.OnUpdateChat(CSEnum.CHAT.OUTPUT_TYPE.ALL, chat, LanvoTra.AccountUserGrade.NORMAL, false, true);

        CSS1_1 s1_1 = (CSS1_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("s1_1");
        if (s1_1 != null)
        {
            UIInput ui = s1_1.GetInput();
            if (ui)
            {
                //초기값 설정.
                ui.value = CSUtils.GetLocalString("CSS1_9__3");

                ui.isSelected = true;
                // Focusing the input and then setting the caret and both selection ends to the
                // text length leaves an empty selection at the end, so typed text follows the
                // pre-filled string instead of replacing it.
                ui.cursorPosition = ui.value.Length;

                ui.selectionEnd = ui.value.Length;
                ui.selectionStart = ui.value.Length;

                //카렛트 이동.
                ui.selectionStart = ui.selectionEnd;
                ui.cursorPosition = ui.selectionEnd;
            }
        }

        // The popup closes even when the s1_1 UI or its input is not found.
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }

    string s1_9_1_1_0_TypeBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        // The whisper slot is enabled when a_KeyValue is WHISPER or when a whisper target name is
        // already set, and it is disabled otherwise.
        if ((CSEnum.CHAT.OUTPUT_TYPE) a_KeyValue == CSEnum.CHAT.OUTPUT_TYPE.WHISPER)
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 1.0f, true);
        }
        //타이틀화면에서 귓속말 요청시 예외처리.
        else if (!string.IsNullOrEmpty(CSChatManager.Instance.WhisperUserName) == true)
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 1.0f, true);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 0.0f, false);
        }

        return string.Empty;
    }

    string s1_9_1_1_0_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string desc = string.Empty;

        // The label shows the target's name in both enabled cases, though in the first case that
        // name can still be empty. Only when there is no target does it fall back to the generic
        // whisper channel name.
        if ((CSEnum.CHAT.OUTPUT_TYPE)a_KeyValue == CSEnum.CHAT.OUTPUT_TYPE.WHISPER)
        {
            desc = CSChatManager.Instance.WhisperUserName;
        }
        //타이틀화면에서 귓속말 요청시 예외처리.
        else if (!string.IsNullOrEmpty(CSChatManager.Instance.WhisperUserName) == true)
        {
            desc = CSChatManager.Instance.WhisperUserName;
        }
        else
        {
            desc = TSingleton<CSUIManagerUtils>.Instance.GetChattingInputTypeName(CSEnum.CHAT.INPUT_TYPE.WHISPER);
        }

        return desc;
    }

    string s1_9_1_1_1_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string desc = string.Empty;

        desc = CSUtils.GetLocalString("CSS1_9__1");

        return desc;
    }

    string s1_9_1_1_2_TypeBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        long guildID = CSPlayer.Instance.Get_GuildID_Me();
        // A guild ID of zero or less counts as having no guild, which disables the guild button.
        if (guildID > 0)
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "Chatting_1008", true);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "Chatting_1008", false);
        }

        return string.Empty;
    }

    string s1_9_1_1_2_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string desc = string.Empty;

        desc = TSingleton<CSUIManagerUtils>.Instance.GetChattingInputTypeName(CSEnum.CHAT.INPUT_TYPE.GUILD);

        return desc;
    }

    string s1_9_1_1_3_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string desc = string.Empty;

        desc = TSingleton<CSUIManagerUtils>.Instance.GetChattingInputTypeName(CSEnum.CHAT.INPUT_TYPE.NORMAL);

        return desc;
    }

    void OnUpdateOutputConditionUI(CSEnum.CHAT.OUTPUT_TYPE a_Type)
    {
        switch (a_Type)
        {
            // Only GUILD produces feedback, a system message asking the player to join a guild;
            // every other type passes through with no visible reaction.
            case CSEnum.CHAT.OUTPUT_TYPE.DEFAULT:
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.NORMAL:
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.GUILD:
                //길드 가입을 해주세요!
                MsgSystem2.Instance.OnMessage("GSYS_CHAT_ERROR", 0, 0, null, null, null);
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.WHISPER:
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.SYSTEM:
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.ALL:
                break;
            default:
                break;
        }
    }
}

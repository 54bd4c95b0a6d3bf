/*
 * Builds a support-mail form and opens it in the device's mail app. The category popup is filled
 * with two localized items when its text is requested, and its first item is selected. Every
 * change to the popup stores the popup's text in mCategoryStr. That field is the only state shared
 * between the popup and the confirm handler. On confirm, the handler picks a body template from
 * the category, fills it with player, server and device details, escapes every part into a mailto
 * URL, opens it and then closes this window.
 */
using ClientCommon;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class CSG37_1 : UIManager2
{
    /// <summary>
    /// Starts empty until OnChangeCategory runs. The confirm handler uses it for the template
    /// choice, the subject and the body.
    /// </summary>
    string mCategoryStr = string.Empty;

    public CSG37_1()
	{
	}

	protected override void OnDestroy()
	{
        Release();
	}

	protected override void InitUIManager()
	{
        SpecialControlHandler.Add("g37_1_1_0_1_Label", Onxxx_g37_1_1_0_1_Label);
        SpecialControlHandler.Add("g37_1_1_1_0_Label", Onxxx_g37_1_1_1_0_Label);
        SpecialControlHandler.Add("g37_1_1_4_1_Label", Onxxx_g37_1_1_4_1_Label);
        SpecialControlHandler.Add("g37_1_1_5_1_Label", Onxxx_g37_1_1_5_1_Label);
        SpecialControlHandler.Add("g37_1_1_5_3_0_Label", Onxxx_g37_1_1_5_3_0_Label);
        SpecialControlHandler.Add("g37_1_1_6_0_Label", Onxxx_g37_1_1_6_0_Label);
        SpecialControlHandler.Add("g37_1_1_4_2_Category", Onxxx_g37_1_1_4_2_Category);
        SpecialControlHandler.Add("g37_1_1_4_2_0_Label", Onxxx_g37_1_1_4_2_0_Label);
        
        InitButtonHandler();
        InitPopupListHandler();
	}

    protected void InitButtonHandler()
    {
        EventButtonAdder("g37_1_1_1_Btn", "OnClick_ConfirmBtn");
        // Both of these buttons share the close handler.
        EventButtonAdder("g37_1_1_2_Btn", "OnClick_CloseBtn");
        EventButtonAdder("g37_1_1_6_Btn", "OnClick_CloseBtn");
    }

    protected void InitPopupListHandler()
    {
        EventPopupListAdder("g37_1_1_4_2_Category", "OnChangeCategory");
    }

    #region UI Handler
    void OnClick_CloseBtn()
    {
        // Passes this object's own name, so the screen removes itself.
        TSingleton<UIPrefabManager>.Instance.UIDelete(name);
    }

    void OnClick_ConfirmBtn()
    {
        long aid = CSPlayer.Instance.GetMyAID();
        // The server id in the body comes from player info 0, using the SERVERID component.
        long serverId = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (long)eComponent.SERVERID);
        string emailToSend = CSUtils.GetLocalString("CSG37_1__Mail");
        // Three parts: device model and OS on their own lines, then the app version with no
        // trailing newline.
        StringBuilder deviceInfo = new StringBuilder();
        deviceInfo.AppendLine(SystemInfo.deviceModel);
        deviceInfo.AppendLine(SystemInfo.operatingSystem);
        deviceInfo.Append(Application.version);
        string mailSubject = CSUtils.GetLocalString("CSG37_1__Title");
        string categoryStr = CSUtils.GetLocalString("CSG37_1__9");
        string mailBody = string.Empty;
        // Body2 is used only when the stored category text equals the localized CSG37_1__9 string.
        // Any other value, including the empty start value, gets Body1.
        if (mCategoryStr == categoryStr)
        {
            mailBody = CSUtils.GetLocalString("CSG37_1__Body2");
        }
        else
        {
            mailBody = CSUtils.GetLocalString("CSG37_1__Body1");
        }
        // Placeholders {0} to {5} map to category, server name, player name, server id, aid and
        // device info. A template with a higher index throws FormatException.
        mailBody = string.Format(mailBody, mCategoryStr, GlobalConfig.Instance.CurGameServerName, CSUsersInfo.Instance.GetPlayerName(aid), serverId, aid, deviceInfo);

        System.Text.StringBuilder url = new System.Text.StringBuilder();

        // Each text part is escaped separately, so spaces and reserved characters such as & or ?
        // in the text cannot break the query. For example, " : " becomes "%20%3A%20".
        url.Append("mailto:");
        url.Append(EscapeURL(emailToSend));
        url.Append("?subject=");
        url.Append(EscapeURL(mailSubject));
        // 유저가 선택한 카테고리
        url.Append(EscapeURL(mCategoryStr));
        url.Append(EscapeURL(" : "));
        // 캐릭터 이름.
        url.Append(EscapeURL(CSUsersInfo.Instance.GetPlayerName(aid)));
        url.Append("&body=");
        url.Append(EscapeURL(mailBody));

        // Hands the URL to the OS, which opens the app registered for mailto.
        Application.OpenURL(url.ToString());

        // 메일 창을 닫는다.
        TSingleton<UIPrefabManager>.Instance.UIDelete(name);
    }

    string EscapeURL(string url)
    {
        // Uri.EscapeDataString throws ArgumentNullException on null, so every part passed in must
        // be non-null.
        return Uri.EscapeDataString(url);
    }

    void OnChangeCategory(GameObject a_GO)
    {
        UIContents contents = a_GO.GetComponent<UIContents>();
        long kv = contents.GetKeyValue();

        // Stores the popup's displayed text rather than an index, so the later comparison is
        // between localized strings.
        UIPopupList pl = a_GO.GetComponent<UIPopupList>();
        string value = pl.value;

        mCategoryStr = value;
    }
    
    #endregion

    string Onxxx_g37_1_1_0_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string str = string.Empty;
        str = CSUtils.GetLocalString("CSG37_1__5");
        return str;
    }

    string Onxxx_g37_1_1_1_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string str = string.Empty;

        str = CSUtils.GetLocalString("CSG37_1__16");

        return str;
    }

    string Onxxx_g37_1_1_4_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string str = string.Empty;

        str = CSUtils.GetLocalString("CSG37_1__10");

        return str;
    }

    string Onxxx_g37_1_1_5_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string str = string.Empty;

        str = CSUtils.GetLocalString("CSG37_1__11");

        return str;
    }

    string Onxxx_g37_1_1_5_3_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string str = string.Empty;

        StringBuilder sb = new StringBuilder();
        // Four localized lines are joined with line breaks; the last has no trailing newline.
        sb.AppendLine(CSUtils.GetLocalString("CSG37_1__12"));
        sb.AppendLine(CSUtils.GetLocalString("CSG37_1__13"));
        sb.AppendLine(CSUtils.GetLocalString("CSG37_1__14"));
        sb.Append(    CSUtils.GetLocalString("CSG37_1__15"));
        str = sb.ToString();

        return str;
    }    

    string Onxxx_g37_1_1_6_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string str = string.Empty;
        str = CSUtils.GetLocalString("CSG37_1__17");
        return str;
    }

    string Onxxx_g37_1_1_4_2_Category(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // Returns an empty string with None, because its work is filling the popup list.
        a_ResultType = ScriptNameType.None;
        string str = string.Empty;

        UIPopupList pLIst = a_GO.GetComponent<UIPopupList>();
        if (pLIst)
        {
            // Cleared first so repeated calls do not duplicate the two items.
            pLIst.Clear();

            pLIst.AddItem(CSUtils.GetLocalString("CSG37_1__6"));
            pLIst.AddItem(CSUtils.GetLocalString("CSG37_1__7"));

            if (pLIst.items.Count > 0)
            {
                // Selects the first item. With the two items just added, the count check always
                // passes.
                pLIst.Set(pLIst.items[0], true);
            }
        }

        return str;
    }

    string Onxxx_g37_1_1_4_2_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // Supplies no text for this label.
        a_ResultType = ScriptNameType.None;
        string str = string.Empty;

        return str;
    }
        
    /// @interface
    public void InitUI()
    { }
}

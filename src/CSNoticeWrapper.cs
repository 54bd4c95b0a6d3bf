/*
 * Remembers, for each UI and key, whether a notice popup should still be shown. OnMessage checks
 * the flag. When the flag is missing or true, it opens the message through MsgSystem2. It then
 * hooks the popup's button so a click stores false through OnAdd. Once the flag is false, later
 * messages skip the popup and report a touch of that button straight to MsgSystem2 instead.
 * ResetData clears every flag, so all notices show again.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSNoticeWrapper : TSingleton<CSNoticeWrapper>
{
    /// <summary>
    /// Outer key is the UI name and inner key is the key or control name. A value of true or a
    /// missing entry means show; false means suppress.
    /// </summary>
    private Dictionary<string, Dictionary<string, bool>> m_DicData = new Dictionary<string, Dictionary<string, bool>>();

    protected override void Awake()
    {   //Manager Check off
        if (FindObjectsOfType(typeof(CSNoticeWrapper)).Length > 1) Destroy(gameObject);
        else DontDestroyOnLoad(gameObject);
    }

    public void ResetData()
    {
        m_DicData.Clear();
    }

    /// <summary>
    /// Checks the flag for a_UI and a_Key, then either shows and hooks the popup or reports the
    /// button touch. The extra lists are passed to MsgSystem2 only when the popup is shown.
    /// </summary>
    public void OnMessage(string a_UI, string a_Key, string a_ID, long a_KeyVar, long a_KeyValue, List<long> a_TitleList = null, List<long> a_ContentList = null, List<long> a_ControlList = null)
    {
        if (IsNotice(a_UI, a_Key))
        {
            MsgSystem2.Instance.OnMessage(a_ID, a_KeyVar, a_KeyValue, a_TitleList, a_ContentList, a_ControlList);
            OnEventAdd(a_ID, a_UI, a_Key);
        }
        else
        {
            OnEventClick(a_ID);
        }
    }

    /// <summary>
    /// A missing UI or key counts as true. For example, ("A", "B") returns true until OnAdd("A",
    /// "B", false) has run, and false after that.
    /// </summary>
    public bool IsNotice(string a_UI, string a_Key)
    {
        bool a_IsNotice = true;
        if (m_DicData.ContainsKey(a_UI))
        {
            if (m_DicData[a_UI].ContainsKey(a_Key))
            {
                a_IsNotice = m_DicData[a_UI][a_Key];
            }
        }
        return a_IsNotice;
    }

    /// <summary>
    /// Inserts or overwrites the flag and creates the inner dictionary on first use for a UI. It
    /// must stay public and keep this name and its (string, string, bool) signature, because
    /// OnEventAdd binds to it by the string "OnAdd".
    /// </summary>
    public void OnAdd(string a_UI, string a_Control, bool a_State)
    {
        if (m_DicData.ContainsKey(a_UI))
        {
            if (m_DicData[a_UI].ContainsKey(a_Control))
            {
                m_DicData[a_UI][a_Control] = a_State;
            }
            else
            {
                m_DicData[a_UI].Add(a_Control, a_State);
            }
        }
        else
        {
            Dictionary<string, bool> a_Dic = new Dictionary<string, bool>();
            a_Dic.Add(a_Control, a_State);
            m_DicData.Add(a_UI, a_Dic);
        }
    }

    void OnEventAdd(string a_ID, string a_UI, string a_Key)
    {
        string a_PrefabName = CSVDataParser.Instance.GetCSVData("MessageSystem", "MESGS_PREFAB_NAME", a_ID);
        // Looks up the prefab name by a_ID in the MessageSystem CSV table and turns it into the
        // path under which UIPrefabManager registers the popup's UI manager.
        string a_Path = "Internal/UI/2D/" + a_PrefabName;
        Transform a_Target = null;

        UIManager2 a_UIManager = TSingleton<UIPrefabManager>.Instance.GetUIManager(a_Path);
        if (a_UIManager != null)
        {
            // Only these four popup prefabs have a known button. For any other prefab the target
            // stays null and no click handler is added.
            if (a_PrefabName.Equals("9999_1_popup"))
            {
                a_UIManager.GetUIGameObject("9999_1_1_4_Btn", out a_Target);
            }
            else if (a_PrefabName.Equals("9999_2_popup"))
            {
                a_UIManager.GetUIGameObject("9999_2_1_4_Btn", out a_Target);
            }
            else if (a_PrefabName.Equals("9999_3_popup"))
            {
                a_UIManager.GetUIGameObject("9999_3_1_4_Btn", out a_Target);
            }
            else if (a_PrefabName.Equals("9999_4_popup"))
            {
                a_UIManager.GetUIGameObject("9999_4_1_4_Btn", out a_Target);
            }
        }

        if (a_Target != null)
        {
            // The three parameters fill OnAdd's arguments in order. A click then calls OnAdd(a_UI,
            // a_Key, false), which suppresses this notice from then on.
            EventDelegate a_Event = new EventDelegate(this, "OnAdd");
            a_Event.parameters[0] = new EventDelegate.Parameter();
            a_Event.parameters[0].value = a_UI;
            a_Event.parameters[1] = new EventDelegate.Parameter();
            a_Event.parameters[1].value = a_Key;
            a_Event.parameters[2] = new EventDelegate.Parameter();
            a_Event.parameters[2].value = false;

            EventDelegate.Add(a_Target.GetComponent<UIButton>().onClick, a_Event);
        }
    }

    /// <summary>
    /// Used when a notice is suppressed. It maps the prefab to the same button names as OnEventAdd
    /// and passes that name, with the message number from the CSV, to MsgSystem2.OnButtonTouched.
    /// </summary>
    void OnEventClick(string a_ID)
    {
        string a_PrefabName = CSVDataParser.Instance.GetCSVData("MessageSystem", "MESGS_PREFAB_NAME", a_ID);
        // An empty or missing prefab name reports nothing.
        if (!string.IsNullOrEmpty(a_PrefabName))
        {
            string a_ButtonName = string.Empty;
            if (a_PrefabName.Equals("9999_1_popup"))
            {
                a_ButtonName = "9999_1_1_4_Btn";
            }
            else if (a_PrefabName.Equals("9999_2_popup"))
            {
                a_ButtonName = "9999_2_1_4_Btn";
            }
            else if (a_PrefabName.Equals("9999_3_popup"))
            {
                a_ButtonName = "9999_3_1_4_Btn";
            }
            else if (a_PrefabName.Equals("9999_4_popup"))
            {
                a_ButtonName = "9999_4_1_4_Btn";
            }

            // Prefabs outside the four known names leave the button name empty, so nothing is
            // reported.
            if (!string.IsNullOrEmpty(a_ButtonName))
            {

                long a_Num = CSVDataParser.Instance.GetCSVIntData("MessageSystem", "MESGS_NUMBER", a_ID);
                MsgSystem2.Instance.OnButtonTouched(a_Num, a_ButtonName);
            }
        }
    }
}

/*
 * Drives a loading window whose widgets are set up by handlers registered under widget names.
 * OnOpenUI stores the fade time and broadcasts an update carrying a window type and an action
 * type, and the handlers decode a_KeyName as the window type and a_KeyValue as the action type.
 * The first widget group shows only for LOADING and the second only for BG_BASE or BG_RANDOM.
 * Their backgrounds fade in or out, and the loading icon spins. OnCloseUI restores the default
 * timings and deletes the window.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSS2_1 : UIManager2
{
    /// <summary>
    /// Tween durations in seconds; OnOpenUI overwrites m_FadeTime, and OnReset sets both back to 1.
    /// </summary>
    float m_FadeTime = 1.0f;
    float m_LoopTime = 1.0f;

    #region Inherited Method
    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {
        // Each key pairs a widget name with its handler.
        SpecialControlHandler.Add("s2_1_1_1_Type", new ProcessSpecialControlFn(Onxxx_s2_1_1_1_Type));
        SpecialControlHandler.Add("s2_1_1_1_0_BG", new ProcessSpecialControlFn(Onxxx_s2_1_1_1_0_BG));
        SpecialControlHandler.Add("s2_1_1_1_1_Icon", new ProcessSpecialControlFn(Onxxx_s2_1_1_1_1_Icon));

        SpecialControlHandler.Add("s2_1_1_2_Type", new ProcessSpecialControlFn(Onxxx_s2_1_1_2_Type));
        SpecialControlHandler.Add("s2_1_1_2_0_BG", new ProcessSpecialControlFn(Onxxx_s2_1_1_2_0_BG));
    }
    #endregion

    #region override Method
    public override void OnMsg2(string a_Name, global::UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }
    #endregion

    #region Custom Method
    /// <summary>
    /// Shows the whole group at full alpha for LOADING and hides it at zero alpha for any other
    /// window type, returning no image name.
    /// </summary>
    string Onxxx_s2_1_1_1_Type(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        CSEnum.LOADING.WINDOW_TYPE type = (CSEnum.LOADING.WINDOW_TYPE)(int)(a_KeyName);
        if (type == CSEnum.LOADING.WINDOW_TYPE.LOADING)
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 1.0f);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0);
        }

        return string.Empty;
    }

    /// <summary>
    /// Always returns the same background image name. For a LOADING window it also fades: the
    /// zero-duration tween snaps alpha to the start value, then the second tween moves it to the
    /// target over m_FadeTime. Other action types leave alpha untouched.
    /// </summary>
    string Onxxx_s2_1_1_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string ret = CSReadOnly.DEF_NAME_UI_1072;
        CSEnum.LOADING.WINDOW_TYPE type = (CSEnum.LOADING.WINDOW_TYPE)(int)(a_KeyName);
        if (type == CSEnum.LOADING.WINDOW_TYPE.LOADING)
        {
            CSEnum.LOADING.ACTION_TYPE act = (CSEnum.LOADING.ACTION_TYPE)(int)(a_KeyValue);
            if (act == CSEnum.LOADING.ACTION_TYPE.FADE_IN)
            {
                LeanTween.alpha(a_GO, 0.0f, 0.0f);
                LeanTween.alpha(a_GO, 1.0f, m_FadeTime);
            }
            else if (act == CSEnum.LOADING.ACTION_TYPE.FADE_OUT)
            {
                LeanTween.alpha(a_GO, 1.0f, 0.0f);
                LeanTween.alpha(a_GO, 0f, m_FadeTime);
            }
        }
        return ret;
    }

    /// <summary>
    /// setRepeat(-1) repeats the -720 degree turn without end, which gives two full turns every
    /// m_LoopTime seconds.
    /// </summary>
    string Onxxx_s2_1_1_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string ret = CSReadOnly.DEF_NAME_UI_1332;
        CSEnum.LOADING.WINDOW_TYPE type = (CSEnum.LOADING.WINDOW_TYPE)(int)(a_KeyName);
        if (type == CSEnum.LOADING.WINDOW_TYPE.LOADING)
        {
            // Sprite Rotation Anim
            LeanTween.rotateZ(a_GO, -720, m_LoopTime).setRepeat(-1);
        }
        return ret;
    }

    /// <summary>
    /// Uses the same show and hide rule as the first group, but for the background window types.
    /// </summary>
    string Onxxx_s2_1_1_2_Type(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        CSEnum.LOADING.WINDOW_TYPE type = (CSEnum.LOADING.WINDOW_TYPE)(int)(a_KeyName);
        if (type == CSEnum.LOADING.WINDOW_TYPE.BG_BASE || type == CSEnum.LOADING.WINDOW_TYPE.BG_RANDOM)
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 1.0f);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0f);
        }

        return string.Empty;
    }

    /// <summary>
    /// Applies the same fade as the first background when the window type is BG_BASE or BG_RANDOM.
    /// </summary>
    string Onxxx_s2_1_1_2_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string ret = CSReadOnly.DEF_NAME_UI_1072;

        CSEnum.LOADING.WINDOW_TYPE type = (CSEnum.LOADING.WINDOW_TYPE)(int)(a_KeyName);
        if (type == CSEnum.LOADING.WINDOW_TYPE.BG_BASE || type == CSEnum.LOADING.WINDOW_TYPE.BG_RANDOM)
        {
            CSEnum.LOADING.ACTION_TYPE act = (CSEnum.LOADING.ACTION_TYPE)(int)(a_KeyValue);
            if (act == CSEnum.LOADING.ACTION_TYPE.FADE_IN)
            {
                LeanTween.alpha(a_GO, 0.0f, 0.0f);
                LeanTween.alpha(a_GO, 1.0f, m_FadeTime);
            }
            else if (act == CSEnum.LOADING.ACTION_TYPE.FADE_OUT)
            {
                LeanTween.alpha(a_GO, 1.0f, 0.0f);
                LeanTween.alpha(a_GO, 0f, m_FadeTime);
            }
        }
        return ret;
    }

    #endregion

    #region OnActivate
    void OnReset()
    {
        m_FadeTime = 1.0f;
        m_LoopTime = 1.0f;
    }

    /// <summary>
    /// a_FadeTime defaults to 0, which makes the fades jump straight to their target alpha. The two
    /// enum values are sent in the order the handlers read them back, as key name and then key
    /// value.
    /// </summary>
    public void OnOpenUI(CSEnum.LOADING.WINDOW_TYPE a_WinType, CSEnum.LOADING.ACTION_TYPE a_ActType, float a_FadeTime = 0f)
    {
        m_FadeTime = a_FadeTime;
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, (int)a_WinType, (int)a_ActType, gameObject.name);
    }

    /// <summary>
    /// Resets the timings before the window is deleted by its own object name.
    /// </summary>
    public void OnCloseUI()
    {
        OnReset();
        TSingleton<UIPrefabManager>.Instance.UIDelete(this.gameObject.name);
    }
    #endregion
}

/*
 * Shows a popup card for one commander, keyed by the long value passed to each handler, and
 * reveals its details after an opening effect. InitUIManager binds control names to handlers that
 * return an image name, a localized or numeric string, or nothing, with ScriptNameType saying
 * which. The effect handler records whether the commander is above the high-grade threshold and
 * then starts OpenCardAction. That coroutine reads the flag, reveals the info panel, optionally
 * plays fireworks, and re-enables input. OnDestroy stops the UI sounds and destroys the firework
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CSG32_3 : UIManager2
{
    /// <summary>
    /// Firework effect spawned by OpenCardAction with no parent, so it is not a child of this panel
    /// and is destroyed explicitly in OnDestroy.
    /// </summary>
    GameObject mHighGradeFX;
    /// <summary>
    /// Set only by Onxxx_EffectPanel and never cleared. OpenCardAction reads it after its first
    /// wait.
    /// </summary>
    bool mIsHighGrade;

    protected override void OnDestroy()
    {
        // Calls Release first, then stops the three UI sound paths and destroys the firework
        // object.
        Release();

        TSingleton<CSSoundManager>.Instance.OnStopSoundUI("External/Sound/UI/sound_ui_cmd_awakening");
        TSingleton<CSSoundManager>.Instance.OnStopSoundUI("External/Sound/UI2/g_combine_tie");
        TSingleton<CSSoundManager>.Instance.OnStopSoundUI("External/Sound/UI/sound_ui_firework_1");

        // Needed because the firework was spawned with a null parent, so destroying this panel
        // does not remove it.
        NGUITools.Destroy(mHighGradeFX);
    }

    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g32_3_2_Effect", Onxxx_EffectPanel);
        SpecialControlHandler.Add("g32_3_1_0_0_BG", Onxxx_g32_3_1_0_0_BG);
        SpecialControlHandler.Add("g32_3_1_0_1_Name", Onxxx_g32_3_1_0_1_Name);
        SpecialControlHandler.Add("g32_3_1_0_2_Icon", Onxxx_g32_3_1_0_2_Icon);
        SpecialControlHandler.Add("g32_3_1_0_3_Mos", Onxxx_g32_3_1_0_3_Mos);
        SpecialControlHandler.Add("g32_3_1_0_4_0_0_Name", Onxxx_g32_3_1_0_4_0_0_Name);
        SpecialControlHandler.Add("g32_3_1_0_4_0_1_Value", Onxxx_g32_3_1_0_4_0_1_Value);
        SpecialControlHandler.Add("g32_3_1_0_4_1_0_Name", Onxxx_g32_3_1_0_4_1_0_Name);
        SpecialControlHandler.Add("g32_3_1_0_4_1_1_Value", Onxxx_g32_3_1_0_4_1_1_Value);
        SpecialControlHandler.Add("g32_3_1_0_4_2_0_Name", Onxxx_g32_3_1_0_4_2_0_Name);
        SpecialControlHandler.Add("g32_3_1_0_4_2_1_Value", Onxxx_g32_3_1_0_4_2_1_Value);
        SpecialControlHandler.Add("g32_3_1_0_5_Grade", Onxxx_g12_2_1_3_1_1_2_6_Grade);

        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder("g32_3_0_BG", "OnClick_BG");
    }

    void OnClick_BG()
    {
        // Closes the popup by asking UIPrefabManager to delete the UI registered under this
        // GameObject's name.
        TSingleton<UIPrefabManager>.Instance.UIDelete(this.name);
    }

    string Onxxx_EffectPanel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        // A key of zero or less leaves mIsHighGrade unchanged but still plays the effect and
        // starts the reveal.
        if (keyValue > 0)
        {
            long cmdGrade = CSCMDBasicInfo.Instance.GetCMDCurGrade(keyValue);
            // Strictly greater than the constant, so a grade equal to DEF_CMD_HIGH_GRADE takes the
            // plain path. The background handler uses IsCMDHighGrade instead.
            if (cmdGrade > CSReadOnly.DEF_CMD_HIGH_GRADE)
            {
                mIsHighGrade = true;
            }
        }

        // The effect is parented to the bound control, moved to the UIEffect layer, and given sort
        // order 6000 when it carries a CSEffectRenderQ.
        GameObject go = TSingleton<CSEffectManager>.Instance.OnPlay("FX_UI_Gathering_Stone_01", Vector3.zero, cgo.transform);
        int layer = LayerMask.NameToLayer("UIEffect");
        NGUITools.SetLayer(go, layer);
        CSEffectRenderQ component = go.GetComponent<CSEffectRenderQ>();
        if (component != null)
        {
            component.OnUpdateSortOrder(6000);
        }

        // Started after mIsHighGrade is set in this same call, so the coroutine sees the final
        // flag.
        StartCoroutine("OpenCardAction");
        // Returns null with ScriptNameType.None, so this control gets no text or image of its own.
        return null;
    }

    string Onxxx_g32_3_1_0_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string result = string.Empty;

        if (a_KeyValue > 0)
        {
            // Picks one of two background image names by the commander's high-grade check. A
            // non-positive key returns an empty string.
            if (CSCMDBasicInfo.Instance.IsCMDHighGrade(a_KeyValue))
                result = CSReadOnly.DEF_NAME_UI_1355;
            else
                result = CSReadOnly.DEF_NAME_UI_1354;
        }

        return result;
    }

    string Onxxx_g32_3_1_0_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string result = string.Empty;

        if (a_KeyValue > 0)
        {
            result = CSCMDBasicInfo.Instance.GetCMDName(a_KeyValue);
        }

        return result;
    }

    string Onxxx_g32_3_1_0_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string result = string.Empty;

        if (a_KeyValue > 0)
        {
            result = CSCMDBasicInfo.Instance.GetCMDIllustrationName(a_KeyValue);
        }

        return result;
    }

    string Onxxx_g32_3_1_0_3_Mos(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string result = string.Empty;

        if (a_KeyValue > 0)
        {
            result = CSCMDBasicInfo.Instance.GetCMDMOSIcon(a_KeyValue);
        }

        return result;
    }

    string Onxxx_g32_3_1_0_4_0_0_Name(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string result = string.Empty;

        // Only a positive key shows the localized label. The key value itself is not otherwise
        // used.
        if (a_KeyValue > 0)
        {
            result = CSUtils.GetLocalString("CSG32_3__1");
        }

        return result;
    }

    string Onxxx_g32_3_1_0_4_1_0_Name(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string result = string.Empty;

        if (a_KeyValue > 0)
        {
            result = CSUtils.GetLocalString("CSG32_3__2");
        }

        return result;
    }

    string Onxxx_g32_3_1_0_4_2_0_Name(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string result = string.Empty;

        if (a_KeyValue > 0)
        {
            result = CSUtils.GetLocalString("CSG32_3__3");
        }

        return result;
    }

    string Onxxx_g32_3_1_0_4_0_1_Value(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string result = string.Empty;

        if (a_KeyValue > 0)
        {
            // A missing commander yields an empty string rather than a number.
            LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(a_KeyValue);
            if (cmd != null)
            {
                // Rows 0, 1 and 2 read variables 111, 113 and 112 respectively, so row order does
                // not follow the variable ids.
                result = cmd.GetVarValue(111L).ToString();
            }
        }

        return result;
    }

    string Onxxx_g32_3_1_0_4_1_1_Value(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string result = string.Empty;

        if (a_KeyValue > 0)
        {
            LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(a_KeyValue);
            if (cmd != null)
            {
                result = cmd.GetVarValue(113L).ToString();
            }
        }

        return result;
    }

    string Onxxx_g32_3_1_0_4_2_1_Value(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string result = string.Empty;

        if (a_KeyValue > 0)
        {
            LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(a_KeyValue);
            if (cmd != null)
            {
                result = cmd.GetVarValue(112L).ToString();
            }
        }

        return result;
    }

    string Onxxx_g12_2_1_3_1_1_2_6_Grade(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        if (a_KeyValue > 0)
        {
            UIGrid gridTag_Starlevel = a_GO.GetComponent<UIGrid>();

            if (gridTag_Starlevel != null)
            {
                // Clears the previous grade sprites before adding new ones, so binding the control
                // again does not stack duplicates.
                TSingleton<CSUtilManager>.Instance.RemoveUIGridSprite(a_GO.transform);

                long nCurGrade = CSCMDBasicInfo.Instance.GetCMDCurGrade(a_KeyValue);
                long nCurAwake = CSCMDBasicInfo.Instance.GetCMDCurAwakening(a_KeyValue);

                gridTag_Starlevel.cellWidth = 16.0f;
                // The current grade is passed for both grade arguments, along with the awakening
                // level, a 20 by 20 sprite size and the remaining layout values.
                TSingleton<CSUtilManager>.Instance.SetGradeSprite(a_GO.transform, nCurGrade, nCurGrade, nCurAwake, new Vector2(20.0f, 20.0f), 12, -1.0f);

                // Asks UIGrid to lay out the newly added sprites at the 16-unit cell width set
                // above.
                gridTag_Starlevel.repositionNow = true;
            }
        }
        return string.Empty;
    }

    IEnumerator OpenCardAction()
    {
        // On the plain path the info panel appears at 2.5 s and input is re-enabled at once. On
        // the high-grade path the info appears at 2.5 s, the firework at 3.5 s, and input returns
        // at 6.5 s.
        yield return new WaitForSeconds(2.5f);
        GameObject cardObj = GetGameObject("g32_3_1_0_Info");
        // Assumes GetGameObject finds "g32_3_1_0_Info". A null result would throw here and input
        // would not be re-enabled.
        cardObj.SetActive(true);

        if (mIsHighGrade)
        {
            yield return new WaitForSeconds(1f);
            TSingleton<CSSoundManager>.Instance.OnPlaySoundUIDirection("External/Sound/UI/sound_ui_firework_1", false);
            mHighGradeFX = TSingleton<CSEffectManager>.Instance.OnPlay("FX_firework_02", Vector3.zero, null);

            yield return new WaitForSeconds(3f);
            // Both branches end by re-enabling input, so the popup only accepts taps once its
            // animation has finished.
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
        }
        else
        {
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
        }
    }
}

/*
 * A tip window that shows a localized message and makes a highlight sprite blink by fading its
 * alpha back and forth with LeanTween. The sprite handler starts the tween and records the object
 * in mHighlightObj, so that disabling or destroying the window cancels it. Every message received
 * also takes the window off the UI stack.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSG10_15 : UIManager2
{
    GameObject mHighlightObj = null;
    GameObject mTipObj = null;

    protected override void OnDestroy()
    {
        Release();

        // Tweens are cancelled on destroy as well as on disable, because LeanTween runs them from
        // its own manager rather than from this component.
        if (mHighlightObj)
        {
            LeanTween.cancel(mHighlightObj);
        }

        if (mTipObj)
        {
            LeanTween.cancel(mTipObj);
        }
    }

    public void OnDisable()
    {
        if (mHighlightObj)
        {
            LeanTween.cancel(mHighlightObj);
        }

        if (mTipObj)
        {
            LeanTween.cancel(mTipObj);
        }
    }

    #region UIManager2

    #region 초기화

    protected override void InitUIManager()
    {
        #region SpecialControlHandler

        SpecialControlHandler.Add("g10_15_1_1_Label", new ProcessSpecialControlFn(Onxxx_g10_15_1_1_Label));
        SpecialControlHandler.Add("g10_15_1_0_0_FG", new ProcessSpecialControlFn(Onxxx_g10_15_1_0_0_FG));

        #endregion
    }

    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);

        TSingleton<UIPrefabManager>.Instance.RemoveUIStack(gameObject.name);
    }

    #region SpecialControlHandler

    string Onxxx_g10_15_1_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string ret = string.Empty;
        ret = CSUtils.GetLocalString("CSG10_15__1");

        return ret;
    }

    string Onxxx_g10_15_1_0_0_0_BGTag(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string ret = string.Empty;
        ret = CSUtils.GetLocalString("CSG10_15__2");

        if (a_GO)
        {
            a_GO.transform.localScale = Vector3.one;
        }

        return ret;
    }

    /// <summary>
    /// Fades the sprite from alpha 1 to 0 over 0.5 s and back, in a ping-pong loop capped by
    /// setLoopCount(7). The isTweening check stops repeated refreshes from stacking tweens on one
    /// object. Alpha is reset to 1 first, so each run starts fully visible. No text is returned.
    /// </summary>
    string Onxxx_g10_15_1_0_0_FG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        string ret = string.Empty;

        if (LeanTween.isTweening(a_GO) == false)
        {
            var sprite = a_GO.GetComponent<UISprite>();
            if (sprite)
            {
                sprite.alpha = 1f;
                LeanTween.value(a_GO, (float value) =>
                {
                    sprite.alpha = value;
                }, 1f, 0f, 0.5f).setLoopType(LeanTweenType.pingPong).setLoopCount(7);
            }
            mHighlightObj = a_GO;
        }

        return ret;
    }
    #endregion
    #endregion
    #endregion
}

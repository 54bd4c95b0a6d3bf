/*
 * Shows a short-lived tooltip listing three troop victory conditions for one TroopsPosition row,
 * each a localized prefix followed by the condition text. InitUI sizes the background to the
 * widest condition, fades the window in over 0.3 s, waits 1.5 s, then fades it out over 2.5 s and
 * deletes the UI. Clicking the background cancels every tween on this object and its children,
 * which also stops the pending fade-out and its delete, and then deletes the UI at once.
 */
using System.Collections.Generic;
using UnityEngine;

// 국가퀘스트 승리조건
public class CSG10_19 : UIManager2
{
	bool isClosed = true;

	protected override void OnDestroy ()
	{
		Release ();
	}

	protected override void InitUIManager ()
	{
		SpecialControlHandler.Add ("g10_19_0_1_0_1_Label",      new ProcessSpecialControlFn (Onxxx_g5_9_1_1_1_Label));
		SpecialControlHandler.Add ("g10_19_0_1_1_1_Label",   new ProcessSpecialControlFn (Onxxx_g5_9_1_2_1_Label));
		SpecialControlHandler.Add ("g10_19_0_1_2_1_Label",   new ProcessSpecialControlFn (Onxxx_g5_9_1_3_1_Label));
		
		InitButtonHandler ();
	}

    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
		base.OnMsg2 (a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);

		// After the base handling, the UI is taken off the prefab manager's stack under its own
		// name.
		TSingleton<UIPrefabManager>.Instance.RemoveUIStack (name);
	}
	
	protected void InitButtonHandler ()
	{
		EventButtonAdder ("g10_19_0_0_BG", "OnClickBG");
	}

	void OnClickBG()
	{
        // Inactive children are included so that no tween on any of them can fire after the
        // delete.
        Transform[] ch = gameObject.GetComponentsInChildren<Transform>(true);

        for (int i = 0; i < ch.Length; i++)
        {
            GameObject go = ch[i].gameObject;
            LeanTween.cancel(go);
        }

		TSingleton<UIPrefabManager>.Instance.UIDelete (name);
	}

	/// <summary>
	/// Labels read the columns in reverse order: the first label uses TPOS_WINCON3 and the third
	/// uses TPOS_WINCON1. A non-positive key leaves the label empty.
	/// </summary>
	string Onxxx_g5_9_1_1_1_Label (GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string str = string.Empty;
		
		if (a_KeyValue > 0)
		{
			long tcon = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_WINCON3", a_KeyValue);
			
			str = CSUtils.GetLocalString("CSG5_9__1");
			str += CSVDataParser.Instance.GetKoreanName("TroopWinCon", "TPCO_STRING", tcon);
		}
		
		return str;
	}

	string Onxxx_g5_9_1_2_1_Label (GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string str = string.Empty;
		
		if (a_KeyValue > 0)
		{
			long tcon = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_WINCON2", a_KeyValue);
			
			str = CSUtils.GetLocalString("CSG5_9__2");
			str += CSVDataParser.Instance.GetKoreanName("TroopWinCon", "TPCO_STRING", tcon);
		}
		
		return str;
	}

	string Onxxx_g5_9_1_3_1_Label (GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string str = string.Empty;
		
		if (a_KeyValue > 0)
		{
			long tcon = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_WINCON1", a_KeyValue);
			
			str = CSUtils.GetLocalString("CSG5_9__3");
			str += CSVDataParser.Instance.GetKoreanName("TroopWinCon", "TPCO_STRING", tcon);
		}
		
		return str;
	}

	void SetBGSize ()
    {
		Transform tRoot = GetUIGameObject ("g10_19_0_Window");
		if (tRoot == null) return;

		GameObject goCG = GetGameObject ("g10_19_0_1_ConditionGroup");	
		
		if (goCG == null)
		{
			return;
		}
		
		GameObject goBG = GetGameObject ("g10_19_0_0_BG");	
		
		if (goBG == null)
		{
			return;
		}
		
		int w = 0;
		
		UIWidget[] widgets = goCG.GetComponentsInChildren <UIWidget>();
		
		for (int i = 0; i < widgets.Length; ++i)
		{
			// Anchors are refreshed first so each width matches the current layout before the
			// maximum is taken.
			widgets[i].ResetAndUpdateAnchors();
			w = Mathf.Max (w, widgets[i].width);
		}
		
		UISprite us = goBG.GetComponent<UISprite> ();
		if (us)
		{
			us.width = w;
		}

		// Shifts the window left by half the background width. For a width of 301, integer
		// division gives an x of -150.
		tRoot.localPosition = new Vector3 (-us.width / 2, 130, 0);
	}

	void ActTooltipWindowOpen ()
    {
        GameObject goWindow = GetGameObject("g10_19_0_Window");
        if (goWindow == null) return;

        UIWidget tw = goWindow.GetComponent<UIWidget>();
        if (tw == null) return;

        // 알파
        LeanTween.value(tw.gameObject, (float value) =>
        {
            // Checked on every tween update, so the callback does nothing once the object is gone.
            if (tw.gameObject != null)
            {
                tw.alpha = value;
            }
        }, 0.0f, 1.0f, 0.3f);

		isClosed = false;
	}

   void ActTooltipWindowClose ()
    {
        GameObject goWindow = GetGameObject("g10_19_0_Window");
        if (goWindow == null) return;

        UIWidget tw = goWindow.GetComponent<UIWidget>();
        if (tw == null) return;

        // 알파
        LeanTween.value(tw.gameObject, (float value) =>
        {
            if (tw.gameObject != null)
            {
                tw.alpha = value;
            }
        }, 1.0f, 0.0f, 2.5f).setOnComplete(() =>
        {
			// Deletion waits until the fade-out has finished.
			TSingleton<UIPrefabManager>.Instance.UIDelete (name);
        });
	}

	public void InitUI ()
	{
		SetBGSize ();
		
		GameObject goAct = GetGameObject ("g10_19_0_Window");

		if (goAct == null)
		{
			return;
		}

		UIWidget uw = goAct.GetComponent<UIWidget> ();
		if (uw)
		{
			// Starting at alpha 0 keeps the window from showing at full opacity before the
			// fade-in's first frame.
			uw.alpha = 0;
		}

		ActTooltipWindowOpen ();
		
		// The delayed call is attached to the window, so the cancel loop in OnClickBG stops it
		// too. Counted from InitUI, the fade-out starts at 1.5 s and the delete comes about 4 s
		// in.
		LeanTween.delayedCall (goAct, 1.5f, () => {
            ActTooltipWindowClose ();
		});
    }
}

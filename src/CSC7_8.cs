/*
 * Shows a quest message guide highlight. OnOpenUI raises this screen's panel one step above a
 * given panel, covers a target object with a pulsing highlight sprite and starts a delayed effect.
 * Tapping the highlight forwards to the c7_1 screen's quest message handler, while tapping the
 * background only shows a red warning text. OnDestroy removes the effect at once and releases the
 * screen. Awake must have cached the highlight controls before OnOpenUI runs.
 */
using UnityEngine;
using System.Collections;

/* INTERFACE */

public class CSC7_8 : UIManager2
{
	// 8,¹ø,Quest_¸Þ½ÃÁö,MAN
	/********************************************************************/
	// ¸â¹ö º¯¼ö
	private string m_SpriteName = CSReadOnly.DEF_NAME_UI_1335;	// ½ºÇÁ¶óÀÌÆ®
	
	/// <summary>
	/// Depth and sortingOrder step between the given panel and this screen's panel.
	/// </summary>
	private int m_Margin = 1;
	
	private UIWidget m_HLWidget = null;

	private UISprite m_HLSprite = null;

	/// <summary>
	/// Collider on the highlight icon; OnOpenUI sizes it so the tap area is at least 50 by 50.
	/// </summary>
	private BoxCollider m_HLCollider = null;

	private UIButton m_HLButton = null;
	
	/********************************************************************/
	private long m_EffectTID = 517L;
	/// <summary>
	/// Effect from PlayDelayEffect; it is replaced on each run and destroyed in OnDestroy.
	/// </summary>
	private GameObject m_EffectGO = null;

	/********************************************************************/
	protected override void OnDestroy()
	{
		// DestroyImmediate removes the effect now instead of at the end of the frame.
		GameObject.DestroyImmediate(m_EffectGO);

		LeanTween.cancel(m_HLSprite.gameObject);
		
		Release();
	}

	public override void OnBackButton()
	{
		// The back button is ignored during a troop tutorial; otherwise it opens g2_12.
		if(TSingleton<TutorialInfo>.Instance.IsCurTutorialTroop() == false)
		{
			TSingleton<UIPrefabManager>.Instance.UIOpen("g2_12");
		}
	}

	/********************************************************************/
	private void Awake()
	{
		m_HLWidget = UtilHelper.Find<UIWidget>(transform, "c7_8_1_UI");
		m_HLSprite = UtilHelper.Find<UISprite>(m_HLWidget.transform, "c7_8_1_1_Icon");
		m_HLCollider = UtilHelper.Find<BoxCollider>(m_HLWidget.transform, "c7_8_1_1_Icon");
		m_HLButton = UtilHelper.Find<UIButton>(m_HLWidget.transform, "c7_8_1_1_Icon");

		UIButton tmp_Button = UtilHelper.Find<UIButton>(transform, "c7_8_0_BG");

		/****************************************************************/
		EventDelegate.Add(tmp_Button.onClick, OnClickBG);
		EventDelegate.Add(m_HLButton.onClick, OnClickButton);
	}

	/********************************************************************/
	public void OnOpenUI(UIPanel a_Panel, GameObject a_TransGO)
	{
		// With a null panel, or no UIPanel on this screen, nothing is shown.
		if(a_Panel != null)
		{
			UIPanel tmp_Panel = gameObject.GetComponent<UIPanel>();
			if(tmp_Panel != null)
			{
				// Example: a given panel at depth 10 and sortingOrder 5 puts this screen at 11 and
				// 6.
				tmp_Panel.depth = a_Panel.depth + m_Margin;
				tmp_Panel.sortingOrder = a_Panel.sortingOrder + m_Margin;

				// The bounds cover all of the target's widgets relative to it, so the highlight
				// matches the whole target rather than a single widget.
				Bounds tmp_Bound = NGUIMath.CalculateRelativeWidgetBounds(a_TransGO.transform);

				m_HLSprite.transform.position = a_TransGO.transform.position;
				TSingleton<CSUtilManager>.Instance.SetUISpriteSize(m_HLSprite.gameObject, tmp_Bound.size);
				TSingleton<CSUtilManager>.Instance.SetUISprite(m_HLSprite.gameObject, m_SpriteName);

				// Collider size
				UIWidget tmp_Widget = a_TransGO.GetComponentInChildren<UIWidget>();
				// The child widget only gates the resize. The size comes from the highlight
				// sprite, with each side raised to at least 50, so a 30 by 80 sprite gets a 50 by
				// 80 collider.
				if(tmp_Widget)
				{
					Vector3 tmp_Vec = Vector3.zero;

					tmp_Vec.x = Mathf.Max(m_HLSprite.width, 50);
					tmp_Vec.y = Mathf.Max(m_HLSprite.height, 50);

					m_HLCollider.size = tmp_Vec;
				}

				// This moves only an effect left from an earlier run; a new one is placed by
				// PlayDelayEffect.
				OnUpdatePosition(m_HLSprite.transform);

				StartCoroutine("PlayDelayEffect");

				LeanTween.cancel(m_HLWidget.gameObject);
				// The alpha loops from 1 to 0 over one second and back; earlier tweens on the
				// widget are cancelled first.
				LeanTween.value(m_HLWidget.gameObject, 1.0f, 0.0f, 1.0f).setLoopPingPong().setOnUpdate((float a_Value) =>
				                                                                                       {
					m_HLWidget.alpha = a_Value;
				});
			}
		}
	}

	/********************************************************************/
	private void OnClickButton()
	{
		// Forwarding needs the c7_1 screen to be registered; when it isn't, the tap does nothing.
		UIManager2 tmp_C7_1 = TSingleton<UIPrefabManager>.Instance.GetUIManager("c7_1");
		if(tmp_C7_1 != null)
		{
			((CSC7_1)tmp_C7_1).OnClickeQuestMessageUI();
		}
	}

	private void OnClickBG()
	{
		// A message is queued only when none is showing, so repeated taps don't stack warnings.
		if(TSingleton<CSTextQueue>.Instance.IsShowing() == false)
		{
			string tmp_CSTextStr = CSUtils.GetLocalString("CSC7_1__1");
			TSingleton<CSTextQueue>.Instance.AddQueue(tmp_CSTextStr, Vector3.zero, Color.red, 4.0f, 0.0f, 170.0f, 24, 0);	// TID CSC7_1__1, Pre-İ­«Bool (1234)
			TSingleton<CSTextQueue>.Instance.PlayQueue();
		}
	}

	/********************************************************************/
	private IEnumerator PlayDelayEffect()
	{
		// The name and delay come from the Effect table row for m_EffectTID; an empty name plays
		// nothing.
		string tmp_strFileName = CSVDataParser.Instance.GetCSVData("Effect",	// ì´íí¸
		                                                           "RES_EFF_NAME",	// ì´íí¸ íì¼ ì´ë¦
		                                                           m_EffectTID);	// ì´íí¸ TID

		if(string.IsNullOrEmpty(tmp_strFileName) == false)
		{
			float tmp_Delay = CSVDataParser.Instance.GetfloatData("Effect",	// ì´íí¸
			                                                      "RES_EFF_DELAYTIME",	// ì´íí¸ Delay ìê°
			                                                      m_EffectTID);	// ì´íí¸ TID
			
			yield return new WaitForSeconds(tmp_Delay);

			// Any earlier effect is destroyed first, so opening twice leaves only one effect.
			if(m_EffectGO != null)
			{
				GameObject.DestroyImmediate(m_EffectGO);
			}
			m_EffectGO = TSingleton<CSEffectManager>.Instance.OnPlay(tmp_strFileName, Vector3.zero, transform);
			if(m_EffectGO != null)
			{
				m_EffectGO.transform.parent = transform;
				m_EffectGO.transform.localPosition = m_HLSprite.transform.localPosition;
				m_EffectGO.transform.localScale = Vector3.one;
				m_EffectGO.transform.localRotation = Quaternion.identity;
				
				UIPanel tmp_Panel = gameObject.GetComponent<UIPanel>();
				if(tmp_Panel != null)
				{
					// The effect is sorted with this screen's own panel order.
					OnUpdateEffectRender(tmp_Panel.sortingOrder);
				}
			}
		}

		yield return null;
	}

	/********************************************************************/
	private void OnUpdateEffectRender(int a_SortOrder)
	{
		if(m_EffectGO != null)
		{
			// Without a CSEffectRenderQ component, the effect's sort order is left as is.
			CSEffectRenderQ tmp_Render = m_EffectGO.GetComponent<CSEffectRenderQ>();
			if(tmp_Render != null)
			{
				tmp_Render.OnUpdateSortOrder(a_SortOrder);
			}
		}
	}

	/********************************************************************/
	private void OnUpdatePosition(Transform a_Trans)
	{
		if(m_EffectGO != null)
		{
			m_EffectGO.transform.localPosition = a_Trans.localPosition;
		}
	}
}

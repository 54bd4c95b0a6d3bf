/*
 * Runs a guide highlight over one target control. OnOpenUI lifts the target into a new panel drawn
 * above this screen, places a pulsing highlight sprite over it and starts a delayed effect. A tap
 * on the background or on the target deletes the screen through UIPrefabManager. OnDestroy undoes
 * the lift: it returns the target to its first parent, destroys the wrapper panel and detaches the
 * click handler. OnOpenUI must run after Awake, which caches the highlight controls it uses.
 */
using UnityEngine;
using System.Collections;

/* INTERFACE */

public class CSC7_7 : UIManager2
{
	/********************************************************************/
	// ¸â¹ö º¯¼ö
	private string m_SpriteName = CSReadOnly.DEF_NAME_UI_1335;	// ½ºÇÁ¶óÀÌÆ®
	/// <summary>
	/// Step added to this screen's panel depth and sortingOrder. The lifted target gets one step
	/// and the highlight panel two, so the highlight draws over the target, which draws over this
	/// screen.
	/// </summary>
	private int m_Margin = 1;

	/// <summary>
	/// Parent the target had before OnOpenUI; OnDestroy puts the target back under it.
	/// </summary>
	private Transform m_TargetTransOriginParent = null;

	/// <summary>
	/// Wrapper object created by OnOpenUI to hold the target and its added UIPanel; destroyed in
	/// OnDestroy.
	/// </summary>
	private GameObject m_PanelObj = null;

	private Transform m_TargetTrans = null;
	private UIPanel m_TargetPanel = null;

	/// <summary>
	/// Panel holding the highlight sprite; it also supplies the sortingOrder the effect is sorted
	/// with.
	/// </summary>
	private UIPanel m_CurrHLPanel = null;

	private UIButton m_ButtonBG = null;
	private UIWidget m_HLWidget = null;
	private UISprite m_HLSprite = null;

	private UIWidget m_AddedWidget = null;

	/********************************************************************/
	private long m_EffectTID = 517L;
	/// <summary>
	/// Effect spawned by PlayDelayEffect; it stays null until the delay has passed and the effect
	/// manager returns an object.
	/// </summary>
	private GameObject m_EffectGO = null;

	/********************************************************************/
	protected override void OnDestroy()
	{
		LeanTween.cancel(m_HLSprite.gameObject);

		// The target is put back before the wrapper is destroyed; left as a child of m_PanelObj,
		// it would be destroyed along with it.
		if(m_TargetTransOriginParent)
		{
			m_TargetTrans.parent = m_TargetTransOriginParent;
			// MarkParentAsChanged makes the target's widgets look up their panel again after the
			// move.
			NGUITools.MarkParentAsChanged(m_TargetTrans.gameObject);
		}

		if(m_PanelObj)
		{
			GameObject.Destroy(m_PanelObj);
		}

		if(m_TargetPanel != null)
		{
			GameObject.Destroy(m_TargetPanel);
		}

		if(m_TargetTrans)
		{
			UIButton tmp_Button = m_TargetTrans.GetComponent<UIButton>();
			if(tmp_Button != null)
			{
				// The target outlives this screen, so its handler is removed to stop taps from
				// calling OnClickButton on a destroyed screen.
				EventDelegate.Remove(tmp_Button.onClick, OnClickButton);
				// Button targets are released here before returning. Toggle targets and screens
				// without a target reach Release below.
				Release();
				return;
			}
			
			UIToggle tmp_Toggle = m_TargetTrans.GetComponent<UIToggle>();
			if(tmp_Toggle != null)
			{
				EventDelegate.Remove(tmp_Toggle.onChange, OnClickButton);
			}
		}

		Release();
	}

	public override void OnBackButton()
	{
		// During a troop tutorial the back button does nothing; otherwise it opens g2_12 and
		// leaves this screen open.
		if(TSingleton<TutorialInfo>.Instance.IsCurTutorialTroop() == false)
		{
			TSingleton<UIPrefabManager>.Instance.UIOpen("g2_12");
		}
	}

	/********************************************************************/
	private void Awake()
	{
		m_CurrHLPanel = UtilHelper.Find<UIPanel>(transform, "c7_7_2_CurrentUI");

		m_ButtonBG = UtilHelper.Find<UIButton>(transform, "c7_7_0_BG");

		m_HLWidget = UtilHelper.Find<UIWidget>(transform, "c7_7_2_CurrentUI/c7_7_2_1_UI");
		m_HLSprite = UtilHelper.Find<UISprite>(m_HLWidget.transform, "c7_7_2_1_1_Icon");

		EventDelegate.Add(m_ButtonBG.onClick, OnClickBG);
	}

	/********************************************************************/
	public void OnOpenUI(Transform a_Trans)
	{
		// A null or destroyed transform leaves the screen unset, with no highlight, effect or
		// tween.
		if(a_Trans)
		{
			m_TargetTrans = a_Trans;
			m_TargetTransOriginParent = m_TargetTrans.parent;

			UIPanel tmp_Panel = GetComponent<UIPanel>();
			// Without a UIPanel on this screen, the target is stored but not lifted, and nothing
			// below runs.
			if((tmp_Panel != null) && (m_TargetTrans != null))
			{
				m_PanelObj = new GameObject();
				m_PanelObj.layer = m_TargetTrans.gameObject.layer;
				m_PanelObj.transform.parent = m_TargetTransOriginParent;
				m_PanelObj.transform.localScale = Vector3.one;
				m_PanelObj.transform.localPosition = Vector3.zero;

				// Assigning parent keeps the target's world position, so it stays in place while
				// now belonging to the new panel.
				m_TargetTrans.parent = m_PanelObj.transform;
				m_TargetPanel = m_PanelObj.AddComponent<UIPanel>();

				OnAddClickEvent(m_TargetTrans);

				if(m_TargetPanel != null)
				{
					// Example: this panel at depth 10 and sortingOrder 5 gives the target panel 11
					// and 6, and the highlight panel 12 and 7.
					m_TargetPanel.depth = tmp_Panel.depth + m_Margin;
					m_TargetPanel.sortingOrder = tmp_Panel.sortingOrder + m_Margin;

					NGUITools.MarkParentAsChanged(m_TargetTrans.gameObject);
				}

				if(m_CurrHLPanel != null)
				{
					m_CurrHLPanel.depth = tmp_Panel.depth + (m_Margin * 2);
					m_CurrHLPanel.sortingOrder = tmp_Panel.sortingOrder + (m_Margin * 2);
				}

				// The highlight takes the target's position and its widget size, so the target
				// must carry a UIWidget.
				UIWidget tmp_Widget = m_TargetTrans.GetComponent<UIWidget>();
				m_HLSprite.transform.position = m_TargetTrans.position;
				TSingleton<CSUtilManager>.Instance.SetUISpriteSize(m_HLSprite.gameObject, tmp_Widget.localSize);
				TSingleton<CSUtilManager>.Instance.SetUISprite(m_HLSprite.gameObject, m_SpriteName);
				// This only moves an effect left over from an earlier open; a newly spawned effect
				// is placed by PlayDelayEffect itself.
				OnUpdatePosition(m_HLSprite.transform);

				StartCoroutine("PlayDelayEffect");

				// Earlier tweens on the widget are cancelled so repeated opens don't run competing
				// loops. The alpha then goes from 1 to 0 over one second and back, pulsing the
				// highlight.
				LeanTween.cancel(m_HLWidget.gameObject);
				LeanTween.value(m_HLWidget.gameObject, 1.0f, 0.0f, 1.0f).setLoopPingPong().setOnUpdate((float a_Value) =>
				                                                                                       {
					m_HLWidget.alpha = a_Value;
				});
			}
		}
	}

	/********************************************************************/
	private void OnAddClickEvent(Transform a_Trans)	// ¿ª NGUIµµ ÆÇ´Ü ÇÒ ¼ö ÀÖ´Ù
	{
		// A UIButton takes precedence over a UIToggle. A toggle's onChange fires on each value
		// change, so switching it on or off both close the screen.
		UIButton tmp_Button = a_Trans.GetComponent<UIButton>();
		if(tmp_Button != null)
		{
			EventDelegate.Add(tmp_Button.onClick, OnClickButton);
		}
		else
		{
			UIToggle tmp_Toggle = a_Trans.GetComponent<UIToggle>();
			if(tmp_Toggle != null)
			{
				EventDelegate.Add(tmp_Toggle.onChange, OnClickButton);
			}
		}
	}

	/********************************************************************/
	// °¡ÀÌµå °­Á¦ ¼öÇà Àß µÉ¶§±îÁö...
	private void OnClickBG()
	{
		// Background taps and target taps both delete this screen by its object name.
		TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
	}

	private void OnClickButton()
	{
		TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
	}

	/********************************************************************/
	private IEnumerator PlayDelayEffect()
	{
		// The file name and start delay come from the Effect table row keyed by m_EffectTID; with
		// no name, no effect is played.
		string tmp_strFileName = CSVDataParser.Instance.GetCSVData("Effect",	// ÀÌÆåÆ®
		                                                           "RES_EFF_NAME",	// ÀÌÆåÆ® ÆÄÀÏ ÀÌ¸§
		                                                           m_EffectTID);	// ÀÌÆåÆ® TID

		if(string.IsNullOrEmpty(tmp_strFileName) == false)
		{
			float tmp_Delay = CSVDataParser.Instance.GetfloatData("Effect",	// ÀÌÆåÆ®
			                                                      "RES_EFF_DELAYTIME",	// ÀÌÆåÆ® Delay ½Ã°£
			                                                      m_EffectTID);	// ÀÌÆåÆ® TID

			yield return new WaitForSeconds(tmp_Delay);

			m_EffectGO = TSingleton<CSEffectManager>.Instance.OnPlay(tmp_strFileName, Vector3.zero, transform);
			if(m_EffectGO != null)
			{
				m_EffectGO.transform.parent = transform;
				m_EffectGO.transform.localPosition = m_HLSprite.transform.localPosition;
				// Scale follows the highlight width: a width of 200 gives a uniform scale of 2.
				m_EffectGO.transform.localScale = new Vector3(m_HLSprite.localSize.x / 100.0f, m_HLSprite.localSize.x / 100.0f, m_HLSprite.localSize.x / 100.0f);
				m_EffectGO.transform.localRotation = Quaternion.identity;

				UIPanel tmp_Panel = gameObject.GetComponent<UIPanel>();
				if(tmp_Panel != null)
				{
					// The effect is sorted with the highlight panel's order, two steps above this
					// screen, so it draws together with the highlight.
					OnUpdateEffectRender(m_CurrHLPanel.sortingOrder);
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
			// Effects without a CSEffectRenderQ component keep their own sort order.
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

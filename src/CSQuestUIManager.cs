/*
 * Highlights one named control inside a UI for a quest step by lifting it above a target panel,
 * and undoes that later. OpenHighlightUIOnQuest finds the control by name and saves its layer and
 * any existing UIPanel depth and sorting order. It then gives the control the target's layer, the
 * target depth plus one, and the target sorting order, records its button and toggle, and disables
 * its drag scroll view. DestroyAttatchedPanel restores the saved values or removes a panel it
 * added, re-enables scrolling, and clears the highlight flag. The fields hold this state between
 * the two calls.
 */
using UnityEngine;
using System;

public class CSQuestUIManager : TSingleton<CSQuestUIManager>
{
	private GameObject m_ControlGO = null;
	private int m_LayerIndex = 0;
	
	// Button Control
	private UIButton m_ControlButton = null;
	
	// Toggle Control
	private UIToggle m_ControlToggle = null;
	
	// Exist Perv Panel
	private bool  m_IsExistPrev = false;
	private int   m_PrevDepth = 0;
	private int   m_PrevSortOrder = 0;
	private bool  m_IsHighlighted = false;

	protected override void Awake()
	{
		if(FindObjectsOfType(typeof(CSQuestUIManager)).Length > 1)
			Destroy(this.gameObject);
		else
			DontDestroyOnLoad(this.gameObject);
	}

	public void OpenHighlightUIOnQuest(GameObject a_OpenUIGO, string a_OpenUIControlName, GameObject a_TargetUIGO) 
	{
		// Any previous highlight is undone first, so its saved values are restored before the new
		// control's values overwrite them.
		if (m_IsHighlighted)
			DestroyAttatchedPanel();
		
		// 제공된 오픈 UI
		if (a_OpenUIGO != null)
		{
			// get GameObject
			Transform[] root = a_OpenUIGO.transform.GetComponentsInChildren<Transform>(true);
			for(int i=0; i < root.Length; i++)
			{
				if(root[i].name.Equals(a_OpenUIControlName))
				{
					// The first name match in the child search wins, and inactive children are
					// included. If nothing matches, m_ControlGO is not reassigned.
					m_ControlGO = root[i].gameObject;
					break;
				}
			}
		}
		
		// Highlight 할 ControlGO
		if (m_ControlGO != null)
		{
			UIPanel foundPanel = m_ControlGO.GetComponent<UIPanel>();
			
			m_LayerIndex = m_ControlGO.layer;
			m_IsHighlighted = true;
			
			// Panel 이 없으면 붙인다.
			if(foundPanel == null)
			{
				// A panel added here is marked only by m_IsExistPrev staying false, which tells
				// DestroyAttatchedPanel to remove it.
				foundPanel = m_ControlGO.AddComponent<UIPanel>();
			}
			else 
			{
				// 원래 있던 panel 을 찾아 Depth, SortOrder 값을 저장 후 
				// 원복시 이전 값으로 되돌린다.
				m_IsExistPrev = true;
				m_PrevDepth = foundPanel.depth;
				m_PrevSortOrder = foundPanel.sortingOrder;
			}
			
		
			if (foundPanel != null && a_TargetUIGO != null)
			{
				UIPanel targetPanel = a_TargetUIGO.GetComponent<UIPanel>();
			
				if (targetPanel != null)
				{
					// The layer is changed only here; it is saved above and restored on every restore.
					m_ControlGO.layer = a_TargetUIGO.layer;
				
					// Placing the depth one above the target draws the control over it; for
					// example, a target depth of 5 gives 6. The sorting order is copied unchanged.
					foundPanel.depth = targetPanel.depth + 1;
					foundPanel.sortingOrder = targetPanel.sortingOrder;
				
					// Deactive -> Active 시점에 이벤트를 받도록 한다.
					foundPanel.gameObject.SetActive(false);
					foundPanel.gameObject.SetActive(true);
				
					// UIButton
					SetQuestUIControl(m_ControlGO);
				}
			}
			
			// Particle Depth 보정
			TSingleton<CSEffectManager>.Instance.OnUpdatePanel(m_ControlGO);
		}
	}
	
	public void DestroyAttatchedPanel()
	{
		if(m_ControlGO != null)
		{
			UIPanel foundPanel = m_ControlGO.GetComponent<UIPanel>();
		
			// 원래 있던 panel 원복 시킴
			if(foundPanel != null)
			{
				if(true == m_IsExistPrev)
				{
					foundPanel.depth = m_PrevDepth;
					foundPanel.sortingOrder = m_PrevSortOrder;
					
					m_PrevDepth = 0;
					m_PrevSortOrder = 0;
					
					m_IsExistPrev = false;
				}
				else
				{
					// A panel this manager added is removed outright instead of being restored.
					DestroyImmediate(foundPanel);
				}
			}
			
			m_ControlGO.layer = m_LayerIndex;
			m_IsHighlighted = false;
			
			// UIDragScrollView
			UIDragScrollView foundDrag = m_ControlGO.GetComponentInChildren<UIDragScrollView>();
			
			if(foundDrag != null)
			{
				// Scrolling disabled in SetQuestUIControl is turned back on here.
				foundDrag.scrollView.enabled = true;
			}
			
			// Particle Depth 보정
			TSingleton<CSEffectManager>.Instance.OnUpdatePanel(m_ControlGO);
		}
	}
	
	public void SetQuestUIControl(GameObject a_GO)
	{
		if (a_GO != null)
		{
			m_ControlButton = a_GO.GetComponent<UIButton>();
		}
		
		if (a_GO != null)
		{
			m_ControlToggle = a_GO.GetComponent<UIToggle>();
		}
		
		if (a_GO != null)
		{
			UIDragScrollView foundDrag = m_ControlGO.GetComponentInChildren<UIDragScrollView>();
			
			if(foundDrag != null)
			{
				foundDrag.scrollView.enabled = false;
			}
		}
	}

	/// <summary>
	/// Returns the UIButton recorded by SetQuestUIControl. It is null when that control had none or
	/// nothing has been recorded yet.
	/// </summary>
	public UIButton GetQuestUIButtonControl()
	{
		return m_ControlButton;
	}

	public UIToggle GetQuestUIToggleControl()
	{
		return m_ControlToggle;
	}
}

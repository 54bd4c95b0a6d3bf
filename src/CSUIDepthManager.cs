/*
 * Assigns NGUI UIPanel depths so that each newly opened UI sits above the ones opened before it.
 * m_Depth is a running base depth: OpenUIDepth gathers every panel under a GameObject, picks an
 * extra interval by name through GetDepthInterval, and UpdateSaveDepth rewrites the panel depths
 * and advances the base. The render-queue and sorting-order helpers follow the same
 * running-maximum pattern on their own counters, and the DestroySave methods lower the counters
 * again. Reset restores all three counters to their starting values.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSUIDepthManager : TSingleton<CSUIDepthManager>
{
	//-------------------------------------------------------------------------------
	private	int			m_SortOrder		= 0;
	/// <summary>
	/// The next base depth, starting at 1. It is raised by UpdateSaveDepth and lowered by the
	/// DestroySaveDepth overloads.
	/// </summary>
	private	int			m_Depth			= 1;
	/// <summary>
	/// The running render-queue floor, starting at 3000.
	/// </summary>
	private	int			m_RenderQ		= 3000;
	//-------------------------------------------------------------------------------

	public CSUIDepthManager()
	{
	}

	protected override void Awake()
	{
		if(FindObjectsOfType<CSUIDepthManager>().Length > 1)
		{    	 
			Destroy(gameObject); 
		} 
		else 
		{ 
			DontDestroyOnLoad(gameObject); 
		} 
	}

	public void Reset()
	{
		m_Depth		= 1;
		m_RenderQ	= 3000;
		m_SortOrder	= 0;
	}

	public void OpenUIDepth(GameObject a_GO)
	{
		if(a_GO != null)
		{
			// Inactive panels are included, so hidden panels are also moved above earlier UI.
			UIPanel[]		panelArr= a_GO.GetComponentsInChildren<UIPanel>(true);
			if(panelArr.Length > 0)
			{
				int			interval = GetDepthInterval(a_GO.name);
				UpdateSaveDepth(panelArr, interval);
			}
		}
	}

	public int GetDepthInterval(string a_Name)
	{
		int		result = 0;
		// The first matching substring wins, and a name with no match gets 0. Matching is by
		// substring, so "s1_10" also matches "s1_1", which gives the same 1000. For example,
		// "g2_11_popup" matches no earlier entry and gets 20000. A null name throws.
		if(a_Name.Contains("g30_5")	== true) result = 500;			// 로그인 화면
		else if(a_Name.Contains("g5_10")	== true) result = 500;			// 마운트 착용
		else if(a_Name.Contains("c7_1")		== true) result = 2000;			// 에이전트 영입하기
		else if(a_Name.Contains("c7_7")		== true) result = 2000;			// 에이전트 합성
		else if(a_Name.Contains("s1_1")		== true) result = 1000;			// 스테이지 1버튼
		else if(a_Name.Contains("s1_3")		== true) result = 1000;			// 스테이지 2_1버튼
		else if(a_Name.Contains("s1_4")		== true) result = 1000;
		else if(a_Name.Contains("s1_5")		== true) result = 1000;
		else if(a_Name.Contains("s1_6")		== true) result = 1000;
		else if(a_Name.Contains("s1_7")		== true) result = 1000;
		else if(a_Name.Contains("s1_8")		== true) result = 1000;
		else if(a_Name.Contains("s1_9")		== true) result = 1000;
		else if(a_Name.Contains("s1_10")	== true) result = 1000;			// 스테이지 7_1버튼
		else if(a_Name.Contains("g2_7")		== true) result = 1000;			// 정보 화면
		else if(a_Name.Contains("g2_8")		== true) result = 2000;			// 정보 화면, 탐사정보 이벤트 보상 메시지
		else if(a_Name.Contains("g2_9")		== true) result = 2000;			// 정보 화면, 환경설정
		else if(a_Name.Contains("g2_11")	== true) result = 20000;		// 정보 화면, 환경설정 로그아웃
		else if(a_Name.Contains("g2_12")	== true) result = 20000;		// 정보 화면, 환경설정 계정삭제
		else if(a_Name.Contains("g2_14")	== true) result = 10000;		// 정보 화면, 환경설정 푸시 알림
		else if(a_Name.Contains("g3_6")		== true) result = 2000;			// 장비 화면, 장비 구매
		// s1버튼 중복 조심
		else if(a_Name.Contains("s4_1")		== true) result = 1000;			// 석판 화면
		else if(a_Name.Contains("s4_2")		== true) result = 1000;
		else if(a_Name.Contains("s4_3")		== true) result = 1000;
		else if(a_Name.Contains("s4_4")		== true) result = 1000;
		else if(a_Name.Contains("s4_5")		== true) result = 1000;
		else if(a_Name.Contains("s4_6")		== true) result = 1000;
		else if(a_Name.Contains("g12_2")	== true) result = 2000;			// 차원 이동 버튼 클릭시
		else if(a_Name.Contains("g50_1")	== true) result = 2000;			// 그라디안 디펜스 파티 레벨업
		else if(a_Name.Contains("g23_5")	== true) result = 2000;			// 완드 보상 획득
		else if(a_Name.Contains("g14_2")	== true) result = 3000;			// 인앱결제 동의
		else if(a_Name.Contains("9999_1_popup")	== true) result = 4000;		// 메시지 박스1
		else if(a_Name.Contains("9999_2_popup")	== true) result = 4000;		// 메시지 박스2
		else if(a_Name.Contains("9999_3_popup")	== true) result = 4000;		// 메시지 박스3
		else if(a_Name.Contains("9999_4_popup")	== true) result = 4000;		// 메시지 박스4
		else if(a_Name.Contains("s2_2")			== true) result = 4000;		// 연출
		else if(a_Name.Contains("viewcollider") == true) result = 5000;		// 터치되지 말아야 할 연출(이벤트 체크 타이밍때문에...)
		else if(a_Name.Contains("0000_loading") == true) result = 5000;		// 로딩 연출 도중에 버튼 터치 안되게...
		else if(a_Name.Contains("g27_4")		== true) result = 2000;		// 길드정보확인
		return result;
	}

	public void CloseUIDepth(GameObject a_GO)
	{
		if(a_GO != null)
		{
		}
	}

	private void UpdateSaveDepth(UIPanel[] a_PanelArr, int a_Interval)
	{
		UIPanel[]		panelArr= a_PanelArr;
		if(panelArr.Length > 0)
		{
			int			depthBase	= m_Depth;
			int			depthPrev	= panelArr[0].depth;
			int			depthMax	= 0;
			for(int i = 0; i < panelArr.Length; i++)
			{
				// Offsets are measured from the first panel's depth, so a later panel with a lower
				// depth gets a negative offset.
				int		curDepth	= panelArr[i].depth - depthPrev;
				if(depthMax <= curDepth)
				{
					depthMax = curDepth;
				}

				// For example, with m_Depth 5, interval 1000 and depths [3, 4, 7], the offsets are
				// 0, 1 and 4, the new depths are 1005, 1006 and 1009, and m_Depth becomes 10.
				panelArr[i].depth = a_Interval + depthBase + curDepth;
			}

			// The interval lifts only this UI and is not added to the base.
			m_Depth = depthBase + depthMax + 1;
		}
	}

	private void UpdateSaveRenderQ(UIPanel[] a_PanelArr)
	{
		int			renderQ		= m_RenderQ;
		UIPanel[]	panelArr= a_PanelArr;
		if(panelArr.Length > 0)
		{
			for(int i = 0; i < panelArr.Length; i++)
			{
				// Each panel's queue moves up by its own draw-call count. For example, with
				// m_RenderQ 3000, panels starting at 3000 with 2 calls and at 3005 with 1 call
				// become 3002 and 3006, and m_RenderQ becomes 3007.
				int	curRenderQ	= panelArr[i].startingRenderQueue + panelArr[i].drawCalls.Count;
				if(renderQ < curRenderQ)
				{
					renderQ = curRenderQ;
				}

				panelArr[i].startingRenderQueue = curRenderQ;
			}

			m_RenderQ = renderQ + 1;
		}
	}

	private void UpdateSaveSortOrder(UIPanel[] a_PanelArr)
	{
		UIPanel[]	panelArr= a_PanelArr;
		if(panelArr.Length > 0)
		{
			int		depth	= m_SortOrder;
			for(int i = 0; i < panelArr.Length; i++)
			{
				if(depth < panelArr[i].sortingOrder)
				{
					depth = panelArr[i].sortingOrder;
				}

				// Each panel gets the highest of the counter and every order seen so far. For
				// example, with counter 0, orders [2, 1, 5] become [2, 2, 5] and the counter
				// becomes 5.
				panelArr[i].sortingOrder = depth;
			}

			m_SortOrder = depth;
		}
	}

	private void DestroySaveDepth(UIPanel a_Panel)
	{
		string	tmpName	= a_Panel.name.Replace("(Clone)", string.Empty);	// 이 값이 straming에서 넘어오는 경우 (Clone)이 존재
		long	outRes	= GetDepthInterval(tmpName);
		// This returns the base to the panel's depth minus its interval. For example, depth 1009
		// with interval 1000 sets m_Depth to 9.
		m_Depth	= a_Panel.depth - (int)outRes;
	}

	private void DestroySaveDepth(UIPanel[] a_PanelArr)
	{
		for(int i = 0; i < a_PanelArr.Length; i++)
		{
			long	interval = GetDepthInterval(a_PanelArr[i].name);
			if(interval != 0)
			{
				// If any panel has a name-based interval, m_Depth is left unchanged.
				return;
			}
		}

		List<UIPanel>	listPanel = new List<UIPanel>();
		for(int i = 0; i < UIPanel.list.Count; i++)
		{
			for(int j = 0; j < a_PanelArr.Length; j++)
			{
				string		tmpP1	= UIPanel.list[i].name.Replace("(Clone)", string.Empty);	// 이 값이 straming에서 넘어오는 경우 (Clone)이 존재
				string		tmpP2	= UIPanel.list[i].name.Replace("(Clone)", string.Empty);
				if(tmpP1 != tmpP2)
				{
					listPanel.Add(UIPanel.list[i]);
				}
			}
		}

		int		depthMax	= 0;
		for(int i = 0; i < listPanel.Count; i++)
		{
			long	interval = GetDepthInterval(listPanel[i].name);
			if(interval != 0)
			{
				continue;
			}

			depthMax = Mathf.Max(depthMax, listPanel[i].depth);
		}

		// Panels with an interval are skipped, so the base becomes one above the highest remaining
		// depth. An empty list gives 1.
		m_Depth = depthMax + 1;
	}

	private void DestroySaveRenderQ(UIPanel[] a_PanelArr)
	{
		UIPanel[]	panelArr= a_PanelArr;
		if(panelArr.Length > 0)
		{
			for(int i = 0; i < panelArr.Length; i++)
			{
				int	curRenderQ	= panelArr[i].startingRenderQueue + panelArr[i].drawCalls.Count;
				// If the counter is above a panel's end (start plus draw calls), it drops to that
				// panel's start. For example, 3007 against a panel at 3002 with 2 calls gives
				// 3002. Each later panel is compared with the lowered value.
				if(m_RenderQ > curRenderQ)
				{
					m_RenderQ = panelArr[i].startingRenderQueue;
				}
			}
		}
	}

	private void DestroySaveSortOrder(UIPanel[] a_PanelArr)
	{
		UIPanel[]	panelArr= a_PanelArr;
		if(panelArr.Length > 0)
		{
			for(int i = 0; i < panelArr.Length; i++)
			{
				// The counter drops to the lowest sorting order among the panels that are below
				// it.
				if(m_SortOrder > panelArr[i].sortingOrder)
				{
					m_SortOrder = panelArr[i].sortingOrder;
				}
			}
		}
	}
}

using UnityEngine;

/// <summary>
/// Main camera of the field scenes (guild agit, guild battle, jewel dungeon): follows the
/// player's troop inside the chosen view area, shows the touch mark and checks walk lines
/// against obstacles.
/// </summary>
public class CSInputCamera : MonoBehaviour
{
	// Areas the camera centre may move in, chosen with SetRect_View.
	public Rect[] m_ViewRects = new Rect[0];
	// Touch mark shown where the player tapped.
	public GameObject m_TouchEffect;

	private int m_ViewIndex = -1;

	public void SetRect_View(int a_Index)
	{
		m_ViewIndex = a_Index;
	}

	public void UpdateMainCamearaPosition(Vector3 a_Pos)
	{
		Vector3 pos = new Vector3(a_Pos.x, a_Pos.y, transform.position.z);
		if (m_ViewIndex >= 0 && m_ViewIndex < m_ViewRects.Length)
		{
			Rect r = m_ViewRects[m_ViewIndex];
			pos.x = Mathf.Clamp(pos.x, r.xMin, r.xMax);
			pos.y = Mathf.Clamp(pos.y, r.yMin, r.yMax);
		}
		transform.position = pos;
	}

	/// <summary>
	/// The walk is cut at the first obstacle; it goes ahead unless nothing is left of it.
	/// </summary>
	public bool IsUpdateMove(Vector3 a_StartPos, ref Vector3 a_EndedPos)
	{
		IsLineCollistionDetection(a_StartPos, ref a_EndedPos, out _);
		return a_EndedPos != a_StartPos;
	}

	public void Make3DEffect_InpuCamera(Vector3 a_Pos)
	{
		if (m_TouchEffect != null)
		{
			m_TouchEffect.transform.position = a_Pos;
			m_TouchEffect.SetActive(true);
		}
	}

	public void SetEffect(bool a_IsActive)
	{
		if (m_TouchEffect != null)
			m_TouchEffect.SetActive(a_IsActive);
	}

	/// <summary>
	/// True when an obstacle lies on the line; a_EndPos is then moved to the hit point.
	/// </summary>
	public static bool IsLineCollistionDetection(Vector3 a_StartPos, ref Vector3 a_EndPos, out bool a_IsFind)
	{
		RaycastHit hit;
		a_IsFind = Physics.Linecast(a_StartPos, a_EndPos, out hit);
		if (a_IsFind)
			a_EndPos = hit.point;
		return a_IsFind;
	}
}

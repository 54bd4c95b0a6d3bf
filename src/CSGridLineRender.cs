/*
 * Draws a square grid of red lines on the ground plane by cloning the LineObject template, then
 * lets callers show or hide the whole grid at once. Start builds the root object first and then
 * the lines, because every clone is parented under that root. All clones share one root, so
 * ActiveGrid toggles every line with a single SetActive call.
 */
using UnityEngine;
using System.Collections;

public class CSGridLineRender : MonoBehaviour 
{
	public GameObject LineObject;
	
	private LineRenderer m_LineRender;
	
	private GameObject   m_RootBottomGrid;

	/// <summary>
	/// Runs as a coroutine but never yields a frame. With no template it stops before the root is
	/// created, so ActiveGrid then does nothing.
	/// </summary>
	IEnumerator Start () 
	{
		if(LineObject == null)
		{
			yield break;
		}
		
		Init_GridRoot();
		
		Create_Grid();
	}

	void Init_GridRoot()
	{
		if(m_RootBottomGrid == null)
		{	
			m_RootBottomGrid = new GameObject("RootBottomGrid");

			m_RootBottomGrid.transform.Translate(Vector3.zero);
		}
	}
	
	void Create_Grid()
	{
        if (LineObject == null)
        {
            return;
        }

		m_LineRender = LineObject.GetComponent<LineRenderer>();
		
		// Spacing times the 60 gaps gives 3 * 60 = 180, which equals fLineLength, so the lines
		// close into a square. The square spans x 0..180 and z 25..205.
		float fSpace = 3f;		
		float fOffsetZ = 25f;
		float fLineLength = 180f;
		float fLineSize = 0.5f;
		
		Color lineColor = Color.red;
		 		
		GameObject newLine = null;
		// Draws 61 lines running along z, one at each x = 3 * i. For example, i = 2 gives a line
		// from (6, 0, 25) to (6, 0, 205).
		for(int i = 0 ; i <= 60; ++i)
		{
			newLine = Instantiate(LineObject);
			m_LineRender = newLine.GetComponent<LineRenderer>();
			
			if(i > 0)
			{
				m_LineRender.SetPosition(0,new Vector3(fSpace * i,0, fOffsetZ));
				m_LineRender.SetPosition(1, new Vector3(fSpace * i, 0, fLineLength + fOffsetZ));
			
				m_LineRender.SetWidth(fLineSize,fLineSize);
				m_LineRender.SetColors(lineColor,lineColor);
			}
			else
			{
				m_LineRender.SetPosition(0,new Vector3(0,0, fOffsetZ));
				m_LineRender.SetPosition(1, new Vector3(0, 0, fLineLength + fOffsetZ));
			
				m_LineRender.SetWidth(fLineSize,fLineSize);
				m_LineRender.SetColors(lineColor,lineColor);
			}
			
			// Parenting under the root lets ActiveGrid hide the lines, so Init_GridRoot must run
			// before this method.
			newLine.transform.parent = m_RootBottomGrid.transform;
		}
		
		// Draws 61 lines running along x, one at each z = 25 + 3 * i, each from x = 0 to x = 180.
		for(int i = 0 ; i <= 60; ++i)
		{
			newLine = Instantiate(LineObject);
			m_LineRender = newLine.GetComponent<LineRenderer>();
			
			if(i > 0)
			{
				m_LineRender.SetPosition(0,new Vector3(0,0, fSpace * i + fOffsetZ));
				m_LineRender.SetPosition(1, new Vector3(fLineLength, 0, fSpace * i + fOffsetZ));
				
				m_LineRender.SetWidth(fLineSize,fLineSize);
				m_LineRender.SetColors(lineColor,lineColor);
			}
			else
			{
				m_LineRender.SetPosition(0,new Vector3(0,0, fOffsetZ));
				m_LineRender.SetPosition(1, new Vector3(fLineLength, 0, fOffsetZ));
				
				m_LineRender.SetWidth(fLineSize,fLineSize);
				m_LineRender.SetColors(lineColor,lineColor);
			}
			
			newLine.transform.parent = m_RootBottomGrid.transform;
		}
	}
	
	public void ActiveGrid(bool a_IsActive)
	{
		if(m_RootBottomGrid != null)
		{
			// Calls SetActive only when the state actually changes.
			if(m_RootBottomGrid.activeSelf != a_IsActive)
			{
				m_RootBottomGrid.SetActive(a_IsActive);
			}
		}
	}
}

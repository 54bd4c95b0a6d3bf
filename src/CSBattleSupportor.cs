/*
 * Holds up to three supporter CMD IDs in slots for positions 10, 11 and 12, with 0 marking an
 * empty slot. Additions go to both arrays, but removal clears only the view copy, so GetCMD and
 * GetViewSupportorList can disagree.
 */
using System.Collections.Generic;

public class CSBattleSupportor
{
	public static readonly int MaxSupportorCount = 3;
	
	private long[] m_supportor = new long[MaxSupportorCount]; // 기본 서포터, 이오브젝트의 cmdid를 가진다.
	private long[] m_Viewsupportor = new long[MaxSupportorCount]; // 실제로 화면에 보여주는 서포터 m_supportor은 idle등을 위하여 기본으로 설정한다. m_supportor에서
																 	// 서포터가 죽었을 경우 삭제하고 이 리스트에서만 삭제한다.
	public CSBattleSupportor()
	{
		for (int i = 0; i < MaxSupportorCount; ++i)
		{
			m_supportor[i] = 0;
			m_Viewsupportor[i] = 0;
		}
	}
	
	
	public void Init()
	{
		for (int i = 0; i < MaxSupportorCount; ++i)
		{
			m_supportor[i] = 0;
			m_Viewsupportor[i] = 0;
		}
	}
	
	/// <summary>
	/// Positions outside 10 to 12 are ignored; an added ID overwrites the slot in both arrays.
	/// </summary>
	public void AddCMD(long CMDID, long position)
	{
		if (position == 10)
		{
			m_supportor[0] = CMDID;
			m_Viewsupportor[0] = CMDID;
		}
		else if (position == 11)
		{
			m_supportor[1] = CMDID;
			m_Viewsupportor[1] = CMDID;
		}
		else if (position == 12)
		{
			m_supportor[2] = CMDID;
			m_Viewsupportor[2] = CMDID;
		}
	}
	
	public long GetCMD(long position)
	{
		if (position == 10)
		{
			return m_supportor[0];
		}
		else if (position == 11)
		{
			return m_supportor[1];
		}
		else if (position == 12)
		{
			return m_supportor[2];
		}
		
		return 0;
	}
	
	public void RemoveViewSupportorCMD(long cmdID, long position)
	{
		// Clears only when the slot still holds this ID, so removing an older supporter cannot
		// wipe a newer one.
		if (position == 10 && m_Viewsupportor[0] == cmdID)
		{
			m_Viewsupportor[0] = 0;
		}
		else if (position == 11 && m_Viewsupportor[1] == cmdID)
		{
			m_Viewsupportor[1] = 0;
		}
		else if (position == 12 && m_Viewsupportor[2] == cmdID)
		{
			m_Viewsupportor[2] = 0;
		}
	}

	public List<long> GetViewSupportorList(SGDirection_Battle direction)
	{
		List<long> supportorList = new List<long>();
		// Left lists slots as 10, 11, 12 and any other direction as 12, 11, 10; empty slots stay
		// in as 0, so the list always has three entries.
		if (direction == SGDirection_Battle.Left)
		{
			for (int i = 0; i < m_Viewsupportor.Length; ++i)
			{
				supportorList.Add(m_Viewsupportor[i]);
			}
		}
		else
		{
			for (int i = m_Viewsupportor.Length -1; i >= 0 ; --i)
			{
				supportorList.Add(m_Viewsupportor[i]);
			}
		}

		return supportorList;
	}
}

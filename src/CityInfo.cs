/*
 * Holds a territory ID and a nation ID for a city, and CopyTo writes both into another CityInfo.
 */
using UnityEngine;

public class CityInfo : MonoBehaviour 
{
	public int m_TerritoryID;						// 지역 id
	public int m_NationID;							// 국가 id

	public CityInfo(int nid, int tid)
	{
		m_TerritoryID = tid;
		m_NationID = nid;
	}

	public void CopyTo(CityInfo info)
	{
		info.m_TerritoryID = m_TerritoryID;
		info.m_NationID = m_NationID;
	}
}

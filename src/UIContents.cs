/*
 * Keeps a key name, a key value and a parameter list on a GameObject, serialized by Unity but
 * hidden from the Inspector.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class UIContents : MonoBehaviour
{
	[SerializeField]
	[HideInInspector]
	private long		m_keyName;

	[SerializeField]
	[HideInInspector]
	private long		m_keyValue;

	[SerializeField]
	[HideInInspector]
	private List<long>	m_xxxPar				= new List<long>();

	public void SetKeyName(long keyName)
	{
		m_keyName	= keyName;
	}

	public long GetKeyname()
	{
		return m_keyName;
	}

	public void SetKeyValue(long keyValue)
	{
		m_keyValue	= keyValue;
	}

	public long GetKeyValue()
	{
		return m_keyValue;
	}

	public void SetParams(List<long> xxxParams)
	{
		m_xxxPar	= xxxParams;
	}

	public List<long>	GetParams()
	{
		return m_xxxPar;
	}

	public long GetParam(int index)
	{
		// An out-of-range index returns -1 instead of throwing, so with three params both index 3
		// and index -1 give -1.
		if ( m_xxxPar.Count <= index || index < 0)
		{
			return -1L;
		}

		return m_xxxPar[index];
	}
}

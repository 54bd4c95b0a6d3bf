/*
 * Stores a name string and a long key on a GameObject for other code to read; they are null and
 * zero until set.
 */
using UnityEngine;

public class CSUIEffectContents : MonoBehaviour 
{
	private string m_strName = null;
	private long m_keyValue = 0;

	public void SetStrName(string a_strName)
	{
		m_strName = a_strName;
	}

	public string GetStrName()
	{
		return m_strName;
	}
	
	public void SetKeyValue(long keyValue)
	{
		m_keyValue = keyValue;
	}

	public long GetKeyValue()
	{
		return m_keyValue;
	}
}

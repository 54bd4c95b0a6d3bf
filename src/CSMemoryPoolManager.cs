/*
 * Keeps one persistent manager that holds pooled game objects, grouped first by pool type and then
 * by an integer key.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSMemoryPoolManager : TSingleton<CSMemoryPoolManager> 
{
	private List<GameObject> tempGOList = null;
	private GameObject	CurrentEffectGO = null;
	private string CurrentEffectPath;
	
	private GameObject m_RootmemoryPool;
	/// <summary>
	/// There is one dictionary slot for each MemoryPoolType value, and every slot starts out null.
	/// </summary>
	private Dictionary<int, List<GameObject>>[] m_MemoryPool = new Dictionary<int, List<GameObject>>[System.Enum.GetValues(typeof(MemoryPoolType)).Length];
	
	protected override void Awake()
	{
		if (FindObjectsOfType(typeof(CSMemoryPoolManager)).Length > 1)
		{
			Destroy(this.gameObject);
		}
		else
		{
			DontDestroyOnLoad(this.gameObject);
		}
	}
}

/*
 * Test singleton that keeps a list of command UIDs and seeds it with two fixed values, adding each
 * only once. Removing a UID reopens a UI prefab and refreshes its grid. Awake destroys duplicate
 * instances and keeps the survivor across scene loads.
 */
using System.Collections.Generic;


public class TestSingleton : TSingleton<TestSingleton>
{
	
	public List<long> GetCMDUIDList = new List<long>();


	protected override void Awake()
	{
		if (FindObjectsOfType(GetType()).Length > 1)
		{
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
	}

	public void InitSettings()
	{
		if (GetCMDUIDList.Contains(1949915169343) == false)
		{
			GetCMDUIDList.Add(1949915169343);
		}
		
		if (GetCMDUIDList.Contains(1949915169344) == false)
		{
			GetCMDUIDList.Add(1949915169344);
		}
	}

	public void RemoveUpdate(long a_UID)
	{
		// Removes only the first matching entry and does nothing if the UID is absent; the UI
		// refresh runs in either case.
		GetCMDUIDList.Remove(a_UID);

		UIPrefabManager prefabMgr = TSingleton<UIPrefabManager>.Instance;
		
		prefabMgr.UIOpen("g19_1", true, false);
		prefabMgr.UpdateGridByKeyValue("g19_1", "g19_1_2_1_Grid", 0);		//count 만큼 모두 update
	}
	
	public void TestFunction2(byte[] a_Buffer, int a_Length)
	{
	}
}

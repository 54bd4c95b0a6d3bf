using UnityEngine;

/// <summary>
/// Helpers of the battle UI.
/// </summary>
public static class UIHelper
{
	/// <summary>
	/// The first child of a_GO (inactive ones included) named a_Name, or null.
	/// </summary>
	public static GameObject GetGameObjectInChilds(GameObject a_GO, string a_Name)
	{
		if (a_GO == null)
			return null;

		foreach (Transform t in a_GO.GetComponentsInChildren<Transform>(true))
		{
			if (t.name == a_Name)
				return t.gameObject;
		}
		return null;
	}

	/// <summary>
	/// The grade background sprite; empty for grades without one.
	/// </summary>
	public static string GetCMDGradeSpriteName(int a_Grade)
	{
		return CSItemBasicInfo.Instance.GetGradeBGString(a_Grade);
	}
}

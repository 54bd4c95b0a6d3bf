using UnityEngine;

/// <summary>
/// Lookups of components by child path and small GameObject helpers.
/// </summary>
public static class UtilHelper
{
	/// <summary>
	/// The component T on the child at a_Path ("a/b/c", as Transform.Find takes it), or null.
	/// </summary>
	public static T Find<T>(Transform a_Parent, string a_Path) where T : Component
	{
		Transform child = a_Parent != null ? a_Parent.Find(a_Path) : null;
		return child != null ? child.GetComponent<T>() : null;
	}

	public static T Find<T>(GameObject a_Parent, string a_Path) where T : Component
	{
		return Find<T>(a_Parent.transform, a_Path);
	}

	public static T FindChild<T>(Transform a_Parent, string a_Path) where T : Component
	{
		return Find<T>(a_Parent, a_Path);
	}

	public static T AddScript<T>(Transform a_Parent) where T : Component
	{
		return a_Parent.gameObject.AddComponent<T>();
	}

	public static void SetActiveGameOjbectWithAllChilds(GameObject a_GO, bool a_IsActive)
	{
		foreach (Transform t in a_GO.GetComponentsInChildren<Transform>(true))
		{
			t.gameObject.SetActive(a_IsActive);
		}
	}
}

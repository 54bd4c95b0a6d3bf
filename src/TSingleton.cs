using UnityEngine;

/// <summary>
/// Base of the managers reached through TSingleton&lt;T&gt;.Instance. An object of T already in the
/// scene is used; otherwise one is made and kept across scene loads.
/// </summary>
public class TSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = (T)FindObjectOfType(typeof(T));
				if (_instance == null)
				{
					GameObject singleton = new GameObject(typeof(T).ToString());
					DontDestroyOnLoad(singleton);
					_instance = singleton.AddComponent<T>();
				}
			}
			return _instance;
		}
	}

	protected virtual void Awake()
	{
		if (_instance == null)
		{
			_instance = this as T;
		}
	}
}

using UnityEngine;
/// <summary>
/// Base for components reached through a static Instance. Each closed type T has its own _instance
/// and _IsQuit. For example, CSSingleton&lt;A&gt; and CSSingleton&lt;B&gt; never share an instance.
/// </summary>
public class CSSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;
    private static bool _IsQuit = false;
    private static System.Object _lock = new System.Object();

    #region Quit
    // When Unity quits, it destroys objects in a random order.
    // In principle, a Singleton is only destroyed when application quits.
    // If any script calls Instance after it have been destroyed, 
    //   it will create a buggy ghost object that will stay on the Editor scene
    //   even after stopping playing the Application. Really bad!
    // So, this was made to be sure we're not creating that buggy ghost object.

    public void OnDestroy()
    {
        // This runs when any instance of T is destroyed. From then on, Instance returns null for T
        // for the rest of the session.
        _IsQuit = true;
    }
    #endregion

    public static T Instance
    {
        get
        {
            if (_IsQuit)
            {
                Debug.LogWarning("[Singleton] Instance '" + typeof(T) + "' Already Destroyed. : returning null.");
                return null;
            }

            // Lookup and creation happen under one lock, so two threads asking at once cannot
            // build two objects.
            lock (_lock)
            {
                if (_instance == null)
                {
                    // An object of T already in the scene is preferred over creating a new one.
                    // Only a created object is marked DontDestroyOnLoad.
                    _instance = (T)FindObjectOfType(typeof(T));

                    if (_instance == null)
                    {
                        GameObject singleton = new GameObject(typeof(T).ToString());
                        _instance = singleton.AddComponent<T>();

                        singleton.name = typeof(T).ToString();

                        DontDestroyOnLoad(singleton);
                    }
                    else
                    {
                        // With several objects of T present, the first one found is kept and
                        // returned, and the debug log is skipped.
                        if (FindObjectsOfType(typeof(T)).Length > 1)
                        {
                            return _instance;
                        }

                        if(CSUtils.IsDebug()) Debug.Log("[Singleton] Using Instance Already Created: " + _instance.gameObject.name);
                    }
                }
                return _instance;
            }
        }
    }
}

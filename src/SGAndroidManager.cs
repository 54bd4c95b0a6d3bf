/*
 * Bridges to an Android Java helper object for device queries, here the device's own phone number.
 * Awake keeps a single persistent instance and Init builds the Java references once. Later calls
 * go through contactManager, so Init must succeed before GetPhoneNumber can return anything but
 * null.
 */
using System;
using UnityEngine;

public class SGAndroidManager : TSingleton<SGAndroidManager>
{
	private AndroidJavaObject unityPlayer;
	private AndroidJavaObject currentActivity;
	private AndroidJavaObject contactManager;

    private bool isInit = false;

	protected override void Awake()
	{
		if (FindObjectsOfType<SGAndroidManager>().Length > 1)
		{
			Destroy(gameObject);
		}
		else
		{
			DontDestroyOnLoad(gameObject);
		}
	}

    public void Init()
    {
        // isInit becomes true only after all three Java references are created, so a failed
        // attempt can be retried by calling Init again.
        if (isInit)
		{
			return;
		}

		unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        if (unityPlayer != null)
        {
            Debug.Log("com.unity3d.player.UnityPlayer");

			currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        
			if (currentActivity != null)
            {
                Debug.Log("currentActivity");

                contactManager = new AndroidJavaObject("com.garvibex.unity.ContactManager", "SGAndroidManager", currentActivity);

                if (contactManager != null)
                {
                    Debug.Log("ContactManager");
                    isInit = true;
                }
                else
                {
                    Debug.Log("ContactManager null");
                }
            }
            else
            {
                Debug.Log("currentActivity null");
            }
        }
        else
        {
            Debug.Log("com.unity3d.player.UnityPlayer null");
        }
    }

	#region Destroy

    private void Destroy()
	{
		if (unityPlayer != null)
		{
			unityPlayer.Dispose();
		}

		if (currentActivity != null)
		{
			currentActivity.Dispose();
		}

		if (contactManager != null)
		{
			contactManager.Dispose();
		}
	}
	#endregion
	

	/// <summary>
	/// className appears only in the log line. The call is posted to the Android UI thread, so the
	/// catch covers only the scheduling; the helper method runs later, when that thread executes
	/// the runnable.
	/// </summary>
	private void CallFunction(string className, string methodName, params object[] args)
	{
		Debug.Log("SGAndroidManager: Using proxy for class: " + className + " method:" + methodName);
		try
		{
			currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
			{
				contactManager.Call(methodName, args);
			}));
		}
		catch (Exception e)
		{
			Debug.LogWarning(e.Message);
		}
	}

	private T CallFunction<T>(string className, string methodName, params object[] args)
	{
		T retValue = default(T);

		Debug.Log("Onestore: Using proxy for class: " + className + " method:" + methodName);
		try
		{
			// Runs synchronously on the calling thread. If contactManager is still null or the
			// Java call throws, the warning is logged and default(T) is returned, which is null
			// for string.
			retValue = contactManager.Call<T>(methodName, args);
		}
		catch (Exception e)
		{
			Debug.LogWarning(e.Message);
		}

		return retValue;
	}

    public string GetPhoneNumber()
    {
        string number = "";

        // The empty initial value is overwritten here, so a failed call yields null, not an empty
        // string.
        number = CallFunction<string>("ContactManager", "getMyPhoneNumber");

        return number;
    }
}

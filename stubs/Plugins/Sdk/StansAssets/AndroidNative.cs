// Stand-in for Stan's Assets Android Native (Play billing client, runtime permissions, push, toasts).
// This machine has no Google Play: billing never connects and push has no registration id. Desktop
// players have no runtime permissions, so every permission counts as granted.
using System;
using SA.Common.Pattern;
using UnityEngine;

public enum AN_Permission { GET_ACCOUNTS, READ_PHONE_STATE }

public class AN_GrantPermissionsResult { }

public class PermissionsManager : Singleton<PermissionsManager>
{
	public static event Action<AN_GrantPermissionsResult> ActionPermissionsRequestCompleted;

	public static bool IsPermissionGranted(AN_Permission permission) => true;

	public void RequestPermissions(AN_Permission[] permissions)
	{
		Debug.Log("Android Native: RequestPermissions(" + string.Join(", ", permissions) + "): granted");
		ActionPermissionsRequestCompleted?.Invoke(new AN_GrantPermissionsResult());
	}
}

public class AndroidInAppPurchaseManager : Singleton<AndroidInAppPurchaseManager>
{
	public static AndroidInAppPurchaseManager Client => Instance;
	public bool IsConnected => false;
	public void Connect(string base64Key) => Debug.Log("Android Native: billing Connect: no Google Play, not connected");
}

public class GoogleCloudMessageService : Singleton<GoogleCloudMessageService>
{
	public string registrationId => null;
}

public static class AndroidToast
{
	public static void ShowToastNotification(string text) => Debug.Log("Android toast: " + text);
}

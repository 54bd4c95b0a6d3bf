using LanvoTra;
using UnityEngine;

/// <summary>
/// Google services of the game. Sign-in goes through SGGoogleSignInManager and Play billing through
/// CSAndroidBillingManager. Achievements, the advertising id and push registration need Google Play
/// services, which a desktop player does not have: achievement events are only logged and the
/// advertising id stays empty, so logins send "0".
/// </summary>
public class SGGoogleManager : TSingleton<SGGoogleManager>
{
	public string AdId = string.Empty;

	// Push (GCM) opt-in the server keeps for this player; 0 means off.
	public int IsGCM = 0;

	public string Base64key
	{
		get { return CSAndroidManager.Instance.GetBase64EncodedPublicKey(); }
	}

	public void Init()
	{
		CSAndroidBillingManager.Instance.InitBilling();
	}

	public void Connection()
	{
		TSingleton<SGGoogleSignInManager>.Instance.OnSignIn();
	}

	public void LogOut()
	{
		TSingleton<SGGoogleSignInManager>.Instance.OnSignOut();
	}

	public void Disconnect()
	{
		TSingleton<SGGoogleSignInManager>.Instance.OnDisconnect();
	}

	/// <summary>
	/// The last login went through Google and was not reset by a failed sign-in or a logout.
	/// </summary>
	public bool CheckGoogleLogin()
	{
		return PlayerPrefsInfo.Instance.GetUserLoginType() == UserLoginType.GOOGLE;
	}

	/// <summary>
	/// Play purchases not yet delivered are sent to the server for recharge again.
	/// </summary>
	public void CheckNotConsumed()
	{
		CSAndroidBillingManager.Instance.InitPurchaseHashtable();
	}

	public void RequestAdvertisingId()
	{
		Debug.Log("SGGoogleManager: no advertising id on this platform");
	}

	public void AchivementEventOccur(AchievementEventName eventName, long count)
	{
		Debug.Log("SGGoogleManager: achievement event " + eventName + " +" + count);
	}

	public void ShowGooglePlayAchievements()
	{
		Debug.Log("SGGoogleManager: Google Play achievements are not available on this platform");
	}
}

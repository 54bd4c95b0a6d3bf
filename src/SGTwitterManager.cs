using UnityEngine;

/// <summary>
/// Twitter login of the game. This build carries no Twitter SDK, so no account can sign in: a login
/// ends in the failure path, which resets the saved login type as a failed Google sign-in does.
/// </summary>
public class SGTwitterManager : TSingleton<SGTwitterManager>
{
	public void Init()
	{
		Debug.Log("SGTwitterManager: no Twitter SDK in this build");
	}

	public void LogIn()
	{
		PlayerPrefsInfo.Instance.SetUserLoginType(UserLoginType.NONE);
		Debug.Log("Twitter login failed: no Twitter account is signed in");
	}

	public void LogOut()
	{
		Debug.Log("SGTwitterManager: LogOut");
	}
}

using UnityEngine;

/// <summary>
/// Facebook login of the game. This build carries no Facebook SDK, so no account can sign in: a
/// login ends in the failure path, which resets the saved login type as a failed Google sign-in does.
/// </summary>
public class SGFaceBookManager : TSingleton<SGFaceBookManager>
{
	public void init()
	{
		Debug.Log("SGFaceBookManager: no Facebook SDK in this build");
	}

	public void Connection()
	{
		PlayerPrefsInfo.Instance.SetUserLoginType(UserLoginType.NONE);
		Debug.Log("Facebook login failed: no Facebook account is signed in");
	}

	public void LogOut()
	{
		Debug.Log("SGFaceBookManager: LogOut");
	}
}

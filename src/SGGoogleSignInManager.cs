/*
 * Signs the player in with Google through the Google Sign-In plugin and hands a successful result
 * to the game's login connector. Init builds the plugin configuration from the server and store
 * type, and must run before any sign-in call, because OnSignIn, OnSignInSilently and OnGamesSignIn
 * write flags onto the configuration it installs. All three sign-in paths end in
 * OnAuthenticationFinished. On failure or cancel it resets the saved login type; on success it
 * forwards the ID token for a token login.
 */
using Google;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

public class SGGoogleSignInManager : TSingleton<SGGoogleSignInManager>
{
    private GoogleSignInConfiguration configuration;

    /// <summary>
    /// Keeps one instance across scene loads: when another instance already exists, this GameObject
    /// is destroyed and the method returns before DontDestroyOnLoad, so only the instance that woke
    /// first survives.
    /// </summary>
    protected override void Awake()
    {
        if (FindObjectsOfType<SGGoogleSignInManager>().Length > 1)
        {
			Destroy(this.gameObject);
			return;
        }

		DontDestroyOnLoad(this.gameObject);
    }

    public void Init()
    {
        string webclientID = string.Empty;

        // The web client ID stays empty for any server type not listed, and on the two REVOL
        // servers for any store other than Google.
        switch (GlobalConfig.Instance.GetServerType())
        {
            case ServerType.SGH2_SMART:
                webclientID = "YOUR_WEB_CLIENT_ID";
                break;
            case ServerType.SGH2_REVOLTEST:
                if (GlobalConfig.Instance.StoreType == LanvoTra.StoreType.GOOGLE)
                    webclientID = "YOUR_WEB_CLIENT_ID";
                break;
            case ServerType.SGH2_REVOLLIVE:
                if (GlobalConfig.Instance.StoreType == LanvoTra.StoreType.GOOGLE)
                    webclientID = "YOUR_WEB_CLIENT_ID";
                break;
        }

        configuration = new GoogleSignInConfiguration
        {
            WebClientId = webclientID,
            RequestIdToken = true
        };

        GoogleSignIn.Configuration = configuration;
    }

    public void OnSignIn()
    {
        GoogleSignIn.Configuration.UseGameSignIn = false;
        GoogleSignIn.Configuration.RequestIdToken = true;
        PrintLog("Calling SignIn");

        // Continuing on the current synchronization context brings OnAuthenticationFinished back
        // to the Unity main thread when this is called from it, so the callback can use Unity
        // APIs.
        GoogleSignIn.DefaultInstance.SignIn().ContinueWith(
          OnAuthenticationFinished, TaskScheduler.FromCurrentSynchronizationContext());
    }

    public void OnSignOut()
    {
        PrintLog("Calling SignOut");
        GoogleSignIn.DefaultInstance.SignOut();
    }

    public void OnDisconnect()
    {
        PrintLog("Calling Disconnect");
        GoogleSignIn.DefaultInstance.Disconnect();
    }

    internal void OnAuthenticationFinished(Task<GoogleSignInUser> task)
    {
        if (task.IsFaulted)
        {
            // * 구글 로그인 실패시 로긍니방식 초기화
            PlayerPrefsInfo.Instance.SetUserLoginType(UserLoginType.NONE);
            // Only the first inner exception is reported, and it is cast to SignInException.
            using (IEnumerator<System.Exception> enumerator =
                    task.Exception.InnerExceptions.GetEnumerator())
            {
                if (enumerator.MoveNext())
                {
                    GoogleSignIn.SignInException error =
                            (GoogleSignIn.SignInException)enumerator.Current;
                    PrintLog("Got Error: " + error.Status + " " + error.Message);
                }
                else
                {
                    PrintLog("Got Unexpected Exception?!?" + task.Exception);
                }
            }
        }

        else if (task.IsCanceled)
        {
            // * 구글 로그인 실패시 로긍니방식 초기화
            PlayerPrefsInfo.Instance.SetUserLoginType(UserLoginType.NONE);

            PrintLog("Canceled");
            // During account linking a cancel falls back to a guest login, opening the login
            // connection first if it is not connected.
            if (GlobalConfig.Instance.IsAccountLinking)
            {
                if (CSLoginConnector.Instance.IsConnected() == false)
                {
                    CSLoginConnector.Instance.ConnectLogin();
                }
                CSLoginConnector.Instance.RequestGuestLogin();
            }
        }
        else
        {
            // On success the user's ID token goes to the login connector as a Google token login,
            // with an empty third argument.
            PrintLog("Welcome: " + task.Result.DisplayName + "!");
            PrintLog("ID Token received");
            // The normal, silent and games paths all request an ID token before signing in.
            CSLoginConnector.Instance.RequestTokenLogin(LanvoTra.TokenPlatform.GOOGLE, task.Result.IdToken , string.Empty);
        }
    }

    public void OnSignInSilently()
    {
        GoogleSignIn.Configuration.UseGameSignIn = false;
        GoogleSignIn.Configuration.RequestIdToken = true;
        PrintLog("Calling SignIn Silently");

        GoogleSignIn.DefaultInstance.SignInSilently()
              .ContinueWith(OnAuthenticationFinished, TaskScheduler.FromCurrentSynchronizationContext());
    }

    public void OnGamesSignIn()
    {
        // Only this path sets UseGameSignIn to true; every path sets both flags because they stay
        // on the shared configuration between calls.
        GoogleSignIn.Configuration.UseGameSignIn = true;
        GoogleSignIn.Configuration.RequestIdToken = true;

        PrintLog("Calling Games SignIn");

        GoogleSignIn.DefaultInstance.SignIn().ContinueWith(
          OnAuthenticationFinished, TaskScheduler.FromCurrentSynchronizationContext());
    }

    private void PrintLog(string text)
    {
        // Messages appear only in debug builds, both as an Android toast and in the Unity log.
        if (CSUtils.IsDebug())
        {
            AndroidToast.ShowToastNotification(text);
            Debug.Log(text);
        }
    }
}

// Stand-in for Google Sign-In for Unity (namespace Google). No Google account is signed in on this
// machine: every sign-in task ends faulted with SignInRequired, so the caller's failure path runs.
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace Google
{
	public enum GoogleSignInStatusCode { SignInRequired }

	public class GoogleSignInConfiguration
	{
		public string WebClientId;
		public bool RequestIdToken, UseGameSignIn;
	}

	public class GoogleSignInUser
	{
		public string DisplayName, IdToken;
	}

	public class GoogleSignIn
	{
		public class SignInException : Exception
		{
			public GoogleSignInStatusCode Status { get; }
			public SignInException(GoogleSignInStatusCode status, string message) : base(message) { Status = status; }
		}

		public static GoogleSignInConfiguration Configuration;
		public static GoogleSignIn DefaultInstance { get; } = new GoogleSignIn();

		static Task<GoogleSignInUser> NoAccount(string call)
		{
			Debug.Log("GoogleSignIn: " + call + ": no Google account is signed in");
			return Task.FromException<GoogleSignInUser>(new SignInException(GoogleSignInStatusCode.SignInRequired, "No Google account is signed in"));
		}

		public Task<GoogleSignInUser> SignIn() => NoAccount("SignIn");
		public Task<GoogleSignInUser> SignInSilently() => NoAccount("SignInSilently");
		public void SignOut() => Debug.Log("GoogleSignIn: SignOut");
		public void Disconnect() => Debug.Log("GoogleSignIn: Disconnect");
	}
}

/*
 * Sends a critical error message to Unity's error log through Debug.LogError.
 */
using UnityEngine;

public static class SMTrace
{
	public static void printCriticalError(string a_Message)
	{
		Debug.LogError(a_Message);
	}
}

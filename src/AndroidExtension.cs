/*
 * Calls a method by name on Unity's current Android activity, with no argument or one int.
 */
using UnityEngine;

public static class AndroidExtension
{
	public static void CallMethod(string method)
	{
		Call(method);
	}

	public static void CallMethod(string method, int value)
	{
		Call(method, value);
	}

	static void Call(string method, params object[] args)
	{
		// Each call looks up currentActivity again, and both Java references are disposed when the
		// call returns.
		using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
		{
			activity.Call(method, args);
		}
	}
}

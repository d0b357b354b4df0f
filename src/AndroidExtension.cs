using UnityEngine;

public static class AndroidExtension
{
	public static void CallMethod(string method)
	{
		using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
		{
			activity.Call(method);
		}
	}

	public static void CallMethod(string method, int value)
	{
		using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
		{
			activity.Call(method, value);
		}
	}
}

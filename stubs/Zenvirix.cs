// Stand-in for the publisher's native SDK ("Zenvirix"): the CMS that runs remotely configured actions per placement
// (interstitials, reward videos, the exit flow) and the native binding for Flurry events and store purchases.
// No ad is shown and none pays; every call is logged. The "Exit" placement ends the program. Purchases answer unpaid.
using UnityEngine;

public class ZenvirixCMS
{
	static ZenvirixCMS instance;

	public static ZenvirixCMS Instance { get { return instance ?? (instance = new ZenvirixCMS()); } }

	public void StartCMSAction(string action)
	{
		Debug.Log("ZenvirixCMS: " + action);
		if (action == "Exit")
		{
			Application.Quit();
		}
	}
}

public static class ZenvirixBinding
{
	public static void FlurryAnalyticsEvent(string name, string[] keys, string[] values)
	{
		string line = "Flurry: " + name;
		for (int i = 0; i < keys.Length; i++)
		{
			line += " " + keys[i] + "=" + (i < values.Length ? values[i] : "");
		}
		Debug.Log(line);
	}

	public static void sendInApp(string action, string product)
	{
		Debug.Log("ZenvirixBinding: in-app " + action + " " + product + ": not paid");
	}
}

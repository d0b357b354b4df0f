// Stand-in for the publisher's native SDK: the CMS that runs remotely configured actions per placement
// (interstitials, reward videos, the exit flow) and the native binding for Flurry events and store purchases.
// No ad is shown and none pays; every call is logged. The "Exit" placement ends the program. Purchases answer unpaid,
// except that a test may mark a product paid with SetPaid: the next purchase of it (or a restore) delivers it once,
// as the native side does, by sending "AnimInApp" with the product id to the scene's camera.
using System.Collections.Generic;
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

	static readonly List<string> paid = new List<string>();

	public static void SetPaid(string productId)
	{
		paid.Add(productId);
	}

	public static void sendInApp(string action, string product)
	{
		List<string> delivered = new List<string>();
		if (product == "Restore") { delivered.AddRange(paid); paid.Clear(); }
		else if (paid.Remove(product)) delivered.Add(product);
		Debug.Log("ZenvirixBinding: in-app " + action + " " + product + (delivered.Count > 0 ? ": paid " + string.Join(", ", delivered) : ": not paid"));
		foreach (string p in delivered)
		{
			Camera.main.gameObject.SendMessage("AnimInApp", p);
		}
	}
}

// Stand-in for the Tapjoy Unity plugin (offer wall): no offer wall is shown and nothing is credited; the call is logged.
using UnityEngine;

public static class TapjoyPlugin
{
	public static void ShowOffers()
	{
		Debug.Log("Tapjoy: ShowOffers (no offer wall)");
	}
}

// Stand-in for the OpenIAB billing library (the store behind OpenIABGoogleInappManager): every purchase answers unpaid,
// except that a test may mark one purchase of a product paid with SetPaid; the next purchase of that product succeeds.
using System.Collections.Generic;
using UnityEngine;

namespace OpenIAB
{
	public static class Billing
	{
		static readonly List<string> paid = new List<string>();

		public static void SetPaid(string productId)
		{
			paid.Add(productId);
		}

		public static bool Purchase(string productId)
		{
			bool done = paid.Remove(productId);
			Debug.Log("OpenIAB: purchase " + productId + (done ? ": paid" : ": not paid"));
			return done;
		}
	}
}

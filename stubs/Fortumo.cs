// Stand-in for the Fortumo Unity SDK (carrier billing, namespace mp): a payment request is logged and answered unpaid.
using UnityEngine;

namespace mp
{
	public class PaymentRequest
	{
		public string serviceId;
		public string appSecret;
		public string productName;
		public string displayString;
		public bool consumable;
	}

	public static class MpUtils
	{
		public static void MakePayment(PaymentRequest request)
		{
			Debug.Log("Fortumo: payment \"" + request.displayString + "\" (" + request.productName + "): not paid");
		}
	}
}

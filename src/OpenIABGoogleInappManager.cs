/*
 * Buys a coin pack: the coin count picks the store product id, OpenIAB billing buys it, and on
 * success the main camera's object gets AnimInApp with that id.
 */
using UnityEngine;

public class OpenIABGoogleInappManager
{
	public static OpenIABGoogleInappManager activeObject = new OpenIABGoogleInappManager();

	public void MakePurchase(int coins)
	{
		string sku = null;
		switch (coins)
		{
			case 600: sku = "sweetsmall"; break;
			case 1800: sku = "sweetmedium"; break;
			case 4200: sku = "sweetlarge"; break;
			case 8500: sku = "sweetmega"; break;
			case 23000: sku = "sweetgiga"; break;
			case 46500: sku = "sweettera"; break;
		}
		if (OpenIAB.Billing.Purchase(sku))
		{
			Camera.main.gameObject.SendMessage("AnimInApp", sku);
		}
	}
}

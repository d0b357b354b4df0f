public class FortumoAndroidScript
{
	// The Fortumo service id and secret are billing credentials that the code does not hold.
	public static string serviceId = "";
	public static string appSecret = "";
	public static string productName = "Coins";
}

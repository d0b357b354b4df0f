public class NewPlayAdsAds
{
	public static NewPlayAdsAds activeObject = new NewPlayAdsAds();

	// True while an ad covers the screen; taps are then ignored. No ad is ever shown here.
	public bool animOut;
}

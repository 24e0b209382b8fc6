// Stand-in for the ad service's interstitial: it shows no ad, it only writes that one was asked for.
public static class AdmobIntestritial_JavaScript
{
	public static void showInterstitial()
	{
		System.Console.WriteLine("Interstitial ad requested");
	}
}

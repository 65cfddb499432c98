// Stand-in for the AdMob ad plug-in (an ad service is not rebuilt here): a request makes an
// interstitial ready at once, and showing it prints that it showed.
using UnityEngine;

public static class AdMob
{
	static bool ready;

	public static void init(string publisherId, string tabletPublisherId) { }
	public static void requestInterstital(string unitId, string tabletUnitId) => ready = true;
	public static bool isInterstitalReady() => ready;

	public static void displayInterstital()
	{
		ready = false;
		Debug.Log("AdMob interstitial shown");
	}
}

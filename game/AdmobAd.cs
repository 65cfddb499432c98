/*
 * Initializes the ad library on start, requests an interstitial, then polls once per second and
 * shows the ad only if it becomes ready.
 */
using UnityEngine;
using System.Collections;

public class AdmobAd : MonoBehaviour {

	void Start () {
		AdMob.init("pub-0000000000000000","pub-0000000000000000");
		StartCoroutine(WantAddver());
		}

	IEnumerator WantAddver()
	{
		var wait = true;
		var cnt = 0;
		AdMob.requestInterstital("ca-app-pub-0000000000000000/0000000000",  "ca-app-pub-0000000000000000/0000000000");
		
		// Polls at most 11 times, about 11 seconds; if the ad is never ready, it is skipped
		// without any message.
		while(wait&&cnt<11)
		{
			wait = !AdMob.isInterstitalReady();
			yield return new WaitForSeconds(1);
			cnt++;
		}
		
		if(!wait)
			AdMob.displayInterstital();
	}
}

/*
 * Shows and hides a banner ad through the Flurry Android plugin. ShowAd picks the top or bottom ad
 * space and requests ads. It then polls availability once a second in a coroutine. When the plugin
 * raises adAvailableForSpaceEvent, DisplayAd stops the polling and displays the ad in the current
 * space, but only if show is still set. HideAd clears show and removes the ad from the last chosen
 * space.
 */
using UnityEngine;
using System.Collections;

public class FlurryAdManager : MonoBehaviour
{
	const bool enableTestAds = false;

	const string apiKey = "YOUR_FLURRY_API_KEY";
	const string adSpaceTop = "NorbeTo Angrybert Android adspace";
	const string adSpaceBottom = "NorbeTo Angrybert Android adspace bottom";
	const long adFetchTimeout = 1000L;

	FlurryAdPlacement adPlacement;
	bool show;

	private string adSpace = adSpaceBottom;

	void Start()
	{
		FlurryAndroid.onStartSession(apiKey, true, false);

		FlurryAndroidManager.adAvailableForSpaceEvent += DisplayAd;
	}

	public void ShowAd(bool top = true)
	{
		// create ad;
		show = true;

		if (top)
		{
			adSpace = adSpaceTop;
			adPlacement = FlurryAdPlacement.BELOW_TOP_BAR;
		}
		else
		{
			adSpace = adSpaceBottom;
			adPlacement = FlurryAdPlacement.BOTTOM_BANNER;
		}
		
		FlurryAndroid.fetchAdsForSpace(adSpace, adPlacement);

		// Stops any earlier poll, so repeated ShowAd calls leave only one running.
		StopAllCoroutines();
		StartCoroutine(CheckIfAdAvailable());
	}

	IEnumerator CheckIfAdAvailable()
	{
		while (true)
		{
			yield return new WaitForSeconds(1);
			FlurryAndroid.checkIfAdIsAvailable(adSpace, adPlacement, adFetchTimeout);
		}
	}

	void DisplayAd(string space)
	{
		// display ad.
		if (show)
		{
			StopAllCoroutines();
			FlurryAndroid.displayAd(adSpace, adPlacement, adFetchTimeout);
		}
	}

	public void HideAd()
	{
		// remove ad.
		show = false;
		FlurryAndroid.removeAd(adSpace);
	}
}

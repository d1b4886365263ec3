// A stand-in for the ConsoliAds ad service: it prints which ad was asked for. No ad is shown.
using UnityEngine;

public class ConsoliAds
{
	public static ConsoliAds Instance = new ConsoliAds();

	public void ShowAd(int index)
	{
		Debug.Log("Ad: ShowAd(" + index + ")");
	}

	public void ShowBanner()
	{
		Debug.Log("Ad: ShowBanner()");
	}
}

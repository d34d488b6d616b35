// A plain stand-in for the ad service: it shows no ad and prints what the service would have done.
// Found by name from every level, it is kept across level loads, once.
using System;
using UnityEngine;

public class AdsInappManager : MonoBehaviour {
	void Awake() {
		if(FindObjectsOfType<AdsInappManager>().Length > 1) {
			Destroy(gameObject);
		} else {
			DontDestroyOnLoad(gameObject);
		}
	}

	public void showChartboostInterstitial() {
		Console.WriteLine("ads: an interstitial would show");
	}

	public void loadChartboostInterstitial() {
		Console.WriteLine("ads: an interstitial would be cached");
	}

	public void showMoreApps() {
		Console.WriteLine("ads: the more apps page would show");
	}

	public void showRateUs() {
		Console.WriteLine("ads: the store's rating page would open");
	}
}

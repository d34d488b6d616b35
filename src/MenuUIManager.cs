/*
 * Main menu buttons; each plays the click sound and then loads a scene or asks AdsInappManager to
 * show a page.
 */
using UnityEngine;

public class MenuUIManager : MonoBehaviour {

	public void startClicked() {
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		Application.LoadLevel (1);
	}

	public void moreAppsClicked() {
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().showMoreApps();
	}

	public void rateUsClicked() {
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().showRateUs();
	}

	public void moreBucksClicked() {
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		// Stores a flag for the scene loaded next, so it can tell it was opened from the menu.
		PlayerPrefs.SetInt ("userCameFromMenu", 1);
		PlayerPrefs.Save ();
		Application.LoadLevel (8);
	}
}

using UnityEngine;
using UnityEngine.UI;

public class Failed : MonoBehaviour {
	public Text reasonText;
	public Text message;

	// Use this for initialization
	void Start () {

		//change music
		GameObject.Find("MusicManager").GetComponent<MusicManager>().changeMusic();
		//change music

		
		//ADS - cache inter in normal game
		GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().showChartboostInterstitial();
		GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().loadChartboostInterstitial();
		//ADS - cache inter in normal game

		int failedReason = PlayerPrefs.GetInt ("reasonToFailMission");
		// 1 means out of time and 99 means the big deer was killed. Every other value, including 2
		// from MainGame, shows missed deer.
		if (failedReason == 1) {
			reasonText.text = "OUT OF TIME";
		} else if (failedReason == 99) {
			reasonText.text = "YOU KILLED BIG DEER";
		} else {
			reasonText.text = "YOU MISSED DEERS";
		}

		// The int overload excludes the max, so this gives 1 or 2 with equal odds.
		int messageNumber = Random.Range (1,3);
		if (messageNumber == 1) {
			message.text = "BETTER LUCK NEXT TIME!";
		} else {
			message.text = "YOU CAN DO IT!";
		}
	}
}

/*
 * Runs once when the mission-complete screen starts. It unlocks the next mission in PlayerPrefs,
 * swaps the music, shows and re-caches an interstitial ad, plays the completion sound, credits the
 * mission reward through GlobalGameObject.addBucks and fills in the result texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class Completed : MonoBehaviour
{
		public AudioClip clickSound;
		public AudioClip missionCompleteSound;

		public Text deersKilledText;
		public Text rewardText;

		// Use this for initialization
		void Start ()
		{
			int currentMissionNumber = PlayerPrefs.GetInt ("currentlyPlayingMission");
			// Missions run 1 to 15, so finishing mission 3 writes mission_4_locked = 0, and
			// finishing mission 15 unlocks nothing.
			if (currentMissionNumber < 15) {
				currentMissionNumber++;
				PlayerPrefs.SetInt ("mission_" + currentMissionNumber + "_locked", 0);
				PlayerPrefs.Save ();
			}

				//change music
				GameObject.Find("MusicManager").GetComponent<MusicManager>().changeMusic();
				//change music



		//ADS - Cache inter in level complete
				GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().showChartboostInterstitial();
				GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().loadChartboostInterstitial();
		

		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().soundToPlay = missionCompleteSound;
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		
		// Left on the click sound so later button presses play a click.
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().soundToPlay = clickSound;
		// Read again because currentMissionNumber may already have been incremented above.
		int currentMissionPlaying = PlayerPrefs.GetInt ("currentlyPlayingMission");
		int deersToKill = PlayerPrefs.GetInt ("deerToKillInLevel_" + currentMissionPlaying);
		int rewardForMission = PlayerPrefs.GetInt ("rewardForMission_" + currentMissionPlaying);
		GameObject.Find ("GlobalGameObject").GetComponent<GlobalGameObject> ().addBucks (rewardForMission);

		deersKilledText.text = "DEERS KILLED: " + deersToKill + "/" + deersToKill;
		rewardText.text = "REWARD: " + rewardForMission;
	}
}

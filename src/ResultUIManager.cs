/*
 * Result screen buttons that set the mission to play and load scene 4, or return to scene 0.
 */
using UnityEngine;

public class ResultUIManager : MonoBehaviour {

	public void nextMissionClicked() {
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		int num = PlayerPrefs.GetInt ("currentlyPlayingMission");
		// Mission 15 wraps back to 1; for example 14 becomes 15 and 15 becomes 1.
		if (num < 15) {
			num++;
		} else {
			num = 1;
		}
		PlayerPrefs.SetInt ("currentlyPlayingMission", num);
		PlayerPrefs.Save ();
		Application.LoadLevel (4);
	}

	public void replayMissionClicked() {
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		Application.LoadLevel (4);
	}

	public void homeMissionClicked() {
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		Application.LoadLevel (0);
	}

}

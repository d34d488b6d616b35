/*
 * Handles the in-game buttons. Pause, resume, replay and home change Time.timeScale or the scene
 * and play the click sound, while the objective and slide buttons forward to MainGame on the
 * ScriptManager object.
 */
using UnityEngine;

public class MainGameUIManager : MonoBehaviour {
	public Canvas pauseCanvas;

	public void pauseClicked() {
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();

		//ADS - Cache inter on pause
		GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().showChartboostInterstitial();
		GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().loadChartboostInterstitial();
		//ADS - Cache inter on pause

		pauseCanvas.gameObject.SetActive(true);
		// A scale of 0 freezes MainGame's countdown, since it subtracts Time.deltaTime.
		Time.timeScale = 0;
	}

	public void resumeClicked() {
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		pauseCanvas.gameObject.SetActive(false);
		Time.timeScale = 1;
	}

	public void replayClicked() {
		GameObject.Find("MusicManager").GetComponent<MusicManager>().changeMusic();

		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();

		// Time.timeScale is not reset by a scene load, so it is restored before leaving a paused
		// game.
		Time.timeScale = 1;
		// ResultUIManager also loads scene 4 for replay, and currentlyPlayingMission is unchanged,
		// so the same mission is played again.
		Application.LoadLevel (4);
	}

	public void homeClicked() {
		GameObject.Find("MusicManager").GetComponent<MusicManager>().changeMusic();

		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();

		Time.timeScale = 1;
		Application.LoadLevel (0);
	}

	public void objectiveClicked() {
		GameObject.Find("ScriptManager").GetComponent<MainGame> ().objectiveTapped ();
	}

	public void slideLeftClicked() {
		GameObject.Find("ScriptManager").GetComponent<MainGame>().movePlayerLeft();
	}

	public void slideLeftRemoved() {
		GameObject.Find("ScriptManager").GetComponent<MainGame>().stopLeftMove();
	}

	public void slideRightClicked() {
		GameObject.Find("ScriptManager").GetComponent<MainGame>().movePlayerRight();
	}

	public void slideRightRemoved() {
		GameObject.Find("ScriptManager").GetComponent<MainGame>().stopRightMove();
	}
}

/*
 * Drives one deer-hunting mission. Awake reads the mission number and control mode, and Start
 * loads the time limit, kill target, reward and objective text into the UI. Nothing counts down
 * until objectiveTapped sets isGameActive and shows the deers. Update then runs the timer and
 * slide movement, while aDeerKilled and weMissedADeer update the tallies and respawn deers. Each
 * outcome clears isGameActive and loads scene 6 on success or 7 on failure after 1.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SWS;

public class MainGame : MonoBehaviour {

	public Image objectiveImage;
	public Text rewardText;
	public Text mainObjectiveText;

	/// <summary>
	/// Indexed by missionNumber - 1, so mission 1 uses element 0, and each element's child
	/// transforms are that mission's deers. animationName and deerAfterKillAnimation use the same
	/// indexing, so all three need an entry for every playable mission.
	/// </summary>
	public GameObject[] deersGroup;
	public string[] animationName;
	public string[] deerAfterKillAnimation;

	public bool useAccelerometer;

	public GameObject mainPlayer;

	[HideInInspector]
	public bool allDeersVisible;
	[HideInInspector]
	public bool isGameActive;

	private float totalTime;

	private int totalDeersToKilled;
	private int deersKilled;
	private int missionNumber;

	private float missionDeerMovingSpeed;

	public Text deersKilledText;
	public Text timeRemainingText;

	private bool canMoveLeft;
	private bool canMoveRight;

	/// <summary>
	/// Misses tolerated before failing: 0 means the first miss fails, otherwise failure happens
	/// when deersMissed reaches this count.
	/// </summary>
	public int deersCouldBeMissed;
	public int deersMissed;

	void Awake() {
		missionNumber = PlayerPrefs.GetInt ("currentlyPlayingMission");
		deersMissed = 0;

		isGameActive = false;
		useAccelerometer = false;

		canMoveLeft = false;
		canMoveRight = false;

		// Only missions 11 to 15 allow misses; for example mission 12 fails on the ninth counted
		// miss.
		if (missionNumber == 11) {
			deersCouldBeMissed = 3;
		} else if (missionNumber == 12) {
			deersCouldBeMissed = 9;
		} else if (missionNumber == 13) {
			deersCouldBeMissed = 12;
		} else if (missionNumber == 14) {
			deersCouldBeMissed = 16;
		} else if (missionNumber == 15) {
			deersCouldBeMissed = 14;
		} else {
			deersCouldBeMissed = 0;
		}

		// Any value other than 1, including the unset default 0, selects accelerometer aiming and
		// shrinks the touch-aim area to zero size so touches no longer aim.
		if (PlayerPrefs.GetInt ("controlSelected") == 1) {
			useAccelerometer = false;
		} else {
			useAccelerometer = true;
			//turn off touch area for aiming
			GameObject.Find("Player").GetComponent<FPSInputController>().touchAim.AreaTouch = new Rect(0, 0, 0, 0);
		}

	}

	// Use this for initialization
	void Start () {

		//change music
		GameObject.Find("MusicManager").GetComponent<MusicManager>().changeMusic();
		//change music

		//ADS - cache inter in normal game
		GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().showChartboostInterstitial();
		GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().loadChartboostInterstitial();
		//ADS - cache inter in normal game

		totalTime = PlayerPrefs.GetFloat ("timeForLevel_" + missionNumber);

		totalDeersToKilled = PlayerPrefs.GetInt ("deerToKillInLevel_" + missionNumber);
		deersKilled = 0;
		deersKilledText.text = "" + deersKilled + "/" + totalDeersToKilled + " KILLED";

		float minutes = Mathf.Abs(Mathf.Floor(totalTime / 60));
		float seconds = Mathf.Abs(Mathf.Floor(totalTime % 60));
		string niceMinutes = minutes.ToString("00");
		string niceSeconds = seconds.ToString("00");
		string formattedTime = niceMinutes + ":" + niceSeconds;
		timeRemainingText.text = formattedTime;

		int reward = PlayerPrefs.GetInt ("rewardForMission_" + missionNumber);

		mainObjectiveText.text = PlayerPrefs.GetString ("objectiveForMission_" + missionNumber);
		rewardText.text = "REWARD: " + reward;

	}

	/// <summary>
	/// Every 3 seconds this activates the first inactive deer, restarts the move animation on all
	/// children and starts their spline movement. It restarts itself with no exit, so it runs until
	/// this object is destroyed or deactivated.
	/// </summary>
	IEnumerator showNextDeer() {
		yield return new WaitForSeconds (3);
		int deersAvailibilityChecker = 0;
		foreach (Transform mainDeer in deersGroup[missionNumber-1].transform) {
			
			if(deersAvailibilityChecker == 0 && !mainDeer.gameObject.activeSelf) {
				deersAvailibilityChecker = 1;
				mainDeer.gameObject.SetActive (true);
			}
			
			mainDeer.GetComponent<Animation> ().CrossFade (animationName [missionNumber-1]);
			if(mainDeer.GetComponent<splineMove>() != null) {
				mainDeer.GetComponent<splineMove>().StartMove();
			}

		}
		StartCoroutine (showNextDeer ());
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown(KeyCode.Escape)) {
			GameObject.Find("UIManager").GetComponent<MainGameUIManager>().pauseClicked();
		}

		if (isGameActive) {
			totalTime -= Time.deltaTime;
			
			float minutes = Mathf.Floor(Mathf.Abs(totalTime) / 60);
			float seconds = Mathf.Floor(Mathf.Abs(totalTime) % 60);
			string niceMinutes = minutes.ToString("00");
			string niceSeconds = seconds.ToString("00");
			string formattedTime = niceMinutes + ":" + niceSeconds;
			timeRemainingText.text = formattedTime;

			// Clearing isGameActive stops the countdown and keeps the failure coroutine from
			// starting again on later frames; reason 1 makes Failed show OUT OF TIME.
			if(totalTime <= 0) {
				//OUT OF TIME
				PlayerPrefs.SetInt("reasonToFailMission", 1);
				PlayerPrefs.Save ();
				
				isGameActive = false;
				StartCoroutine(showLevelFailed());
			}
		}

		// Moves 0.075 units per frame while a slide button is held. The bound is checked before
		// the step, so z can pass it by up to one step; for example 48.95 becomes 49.025.
		if (canMoveLeft) {
			if(mainPlayer.transform.position.z < 49.0) {
				Vector3 movePlayerVector = mainPlayer.transform.position;
				movePlayerVector.z += 0.075f;
				mainPlayer.transform.position = movePlayerVector;
			}
		}

		if (canMoveRight) {
			if( mainPlayer.transform.position.z > 36.0) {
				Vector3 movePlayerVector = mainPlayer.transform.position;
				movePlayerVector.z -= 0.075f;
				mainPlayer.transform.position = movePlayerVector;
			}
		}

	}

	/// <summary>
	/// Slide buttons arrive as press and release pairs from MainGameUIManager; Update reads the
	/// flags every frame.
	/// </summary>
	public void movePlayerLeft() {
		canMoveLeft = true;
		mainPlayer.GetComponent<FPSInputController> ().sliderButtonTouched ();
	}

	public void stopLeftMove() {
		canMoveLeft = false;
		mainPlayer.GetComponent<FPSInputController> ().sliderButtonRemoved ();
	}

	public void movePlayerRight() {
		canMoveRight = true;
		mainPlayer.GetComponent<FPSInputController> ().sliderButtonTouched ();
	}

	public void stopRightMove() {
		canMoveRight = false;
		mainPlayer.GetComponent<FPSInputController> ().sliderButtonRemoved ();
	}

	/// <summary>
	/// Success when the count reaches the target exactly; below it another deer is scheduled, and
	/// counts above it do nothing.
	/// </summary>
	public void aDeerKilled() {
		deersKilled += 1;
		deersKilledText.text = "" + deersKilled + "/" + totalDeersToKilled + " KILLED";

		if (deersKilled == totalDeersToKilled) {
			isGameActive = false;
			StartCoroutine (showLevelCompleted ());
		} else if (deersKilled < totalDeersToKilled) {
			StartCoroutine(createAnotherDeer());
		}

	}

	/// <summary>
	/// Mission 5 respawns after 1.2 seconds, others after 3.5. missionDeerMovingSpeed is forced to
	/// 3 for mission 2; otherwise it keeps the speed captured in objectiveTapped.
	/// </summary>
	IEnumerator createAnotherDeer() {
		if (missionNumber == 5) {
			yield return new WaitForSeconds (1.2f);
		} else {
			yield return new WaitForSeconds (3.5f);
		}

		if (missionNumber == 2) {
			missionDeerMovingSpeed = 3;
		}
		
		int deersAvailibilityChecker = 0;
		foreach (Transform mainDeer in deersGroup[missionNumber-1].transform) {
			
			// && binds tighter than ||, so mission 5 reactivates and restarts every child, while
			// other missions revive only the first inactive one.
			if(deersAvailibilityChecker == 0 && !mainDeer.gameObject.activeSelf || missionNumber == 5) {
				deersAvailibilityChecker = 1;
				
				mainDeer.gameObject.SetActive (true);
				
				//REPLACE MOVE ANIMATION
				mainDeer.GetComponent<Animation> ().CrossFade (deerAfterKillAnimation [missionNumber-1]);
				mainDeer.GetComponent<splineMove>().StartMove();
				mainDeer.GetComponent<splineMove>().speed = missionDeerMovingSpeed;
			}
			
		}
	}

	/// <summary>
	/// Each active deer counts as one miss per call, so two active deers add two. With no
	/// allowance, each active deer starts the failure path, and reason 2 makes Failed show YOU
	/// MISSED DEERS.
	/// </summary>
	public void weMissedADeer() {
		foreach (Transform mainDeer in deersGroup[missionNumber-1].transform) {
			if(mainDeer.gameObject.activeSelf) {
				
				if(deersCouldBeMissed == 0) {
					PlayerPrefs.SetInt("reasonToFailMission", 2);
					PlayerPrefs.Save ();

					isGameActive = false;
					StartCoroutine(showLevelFailed());
				} else {
					deersMissed += 1;

					if(deersMissed == deersCouldBeMissed) {
						PlayerPrefs.SetInt("reasonToFailMission", 2);
						PlayerPrefs.Save ();

						isGameActive = false;
						StartCoroutine(showLevelFailed());
					}

				}

			}
		}
	}

	IEnumerator showLevelFailed() {
		// WaitForSeconds runs in scaled time, so the delay does not advance while timeScale is 0.
		yield return new WaitForSeconds (1.5f);
		Application.LoadLevel (7);
	}
	
	IEnumerator showLevelCompleted() {
		yield return new WaitForSeconds (1.5f);
		Application.LoadLevel (6);
	}

	/// <summary>
	/// Called by the objective button. It sets timeScale to 1 before starting the timer, because
	/// Update's countdown subtracts deltaTime, which stays 0 while the scale is 0.
	/// </summary>
	public void objectiveTapped() {
		Time.timeScale = 1;

		objectiveImage.gameObject.SetActive (false);
		isGameActive = true;

		int weaponToPlay = PlayerPrefs.GetInt ("currentlyPlayingWeapon");

		// SwitchGun is called 0, 1 or 2 times to step from the starting gun to weapon 1, 2 or 3.
		if (weaponToPlay == 1) {
		} else if (weaponToPlay == 2) {
			GameObject.Find("Player").GetComponent<GunHanddle>().SwitchGun();
		} else if (weaponToPlay == 3) {
			GameObject.Find("Player").GetComponent<GunHanddle>().SwitchGun();
			GameObject.Find("Player").GetComponent<GunHanddle>().SwitchGun();
		}

		// Missions 1, 3 and 5 to 10 show all deers, 2 and 4 show one, and 11 upward start the
		// timed showNextDeer loop and leave allDeersVisible unchanged.
		if (missionNumber == 1 || missionNumber == 3 || missionNumber == 5 || missionNumber == 6 || missionNumber == 7 || missionNumber == 8 || missionNumber == 9 || missionNumber == 10) {
			allDeersVisible = true;
		} else if (missionNumber == 2 || missionNumber == 4) {
			allDeersVisible = false;
		} else if (missionNumber >= 11) {
			StartCoroutine(showNextDeer());
		}

		int deersAvailibilityChecker = 0;
		if (allDeersVisible) {
			//SHOW ALL DEERS AND ANIMATE
			foreach (Transform mainDeer in deersGroup[missionNumber-1].transform) {
					mainDeer.gameObject.SetActive (true);
					mainDeer.GetComponent<Animation> ().CrossFade (animationName [missionNumber-1]);
					if(mainDeer.GetComponent<splineMove>() != null) {
						// Ends up holding the speed of the last child that has a splineMove, which
						// createAnotherDeer reuses later.
						missionDeerMovingSpeed = mainDeer.GetComponent<splineMove>().speed;
					}
			}
		} else {
			//SHOW 1 DEER AND ANIMATE
			foreach (Transform mainDeer in deersGroup[missionNumber-1].transform) {

					// Only the first child is activated, whatever its current state, but every
					// child gets the animation.
					if(deersAvailibilityChecker == 0) {
						deersAvailibilityChecker = 1;
						mainDeer.gameObject.SetActive (true);
					}

					mainDeer.GetComponent<Animation> ().CrossFade (animationName [missionNumber-1]);
					if(mainDeer.GetComponent<splineMove>() != null) {
						missionDeerMovingSpeed = mainDeer.GetComponent<splineMove>().speed;
					}
			}
		}
	}

}

/*
 * Holds the game's persistent economy and mission data. A single kept instance seeds the
 * PlayerPrefs defaults on first run, survives scene loads, and changes the player's bucks with a
 * sound cue. Mission settings are stored under keys built from a prefix plus the mission number 1
 * to 15. MainGame and Completed read them back with the same prefixes, so renaming a key here
 * means renaming it at every reader.
 */
using UnityEngine;

public class GlobalGameObject : MonoBehaviour {
	public AudioClip clickSound;
	public AudioClip bucksSpentAudio;
	public AudioClip bucksAddedAudio;

	/// <summary>
	/// Static, so it is shared across scenes; set by the first Awake and cleared by OnDestroy.
	/// </summary>
	private static GlobalGameObject instance = null;

	/// <summary>
	/// Only the first instance is kept. A duplicate's whole GameObject is destroyed, so finding
	/// "GlobalGameObject" by name always reaches the kept one.
	/// </summary>
	void Awake() {
		if(instance != null) {
			Destroy(gameObject);
			return;
		}
		instance = this;
	}

	// Use this for initialization
	void Start () {
		// Seeds defaults only when the stored marker differs from 47. On a fresh install GetInt
		// returns 0, so everything below is written once and skipped on later launches. Edits to
		// these defaults therefore never reach an install that already holds the marker.
		if(PlayerPrefs.GetInt("defaultsAdded") != 47) {
			PlayerPrefs.SetInt("defaultsAdded", 47);
			PlayerPrefs.Save ();
			
			//COINS
			
			PlayerPrefs.SetInt("playerBucks", 100);
			PlayerPrefs.Save ();
			
			//COINS
			

			//MISSIONS
			
			PlayerPrefs.SetInt("mission_1_locked", 0);
			// A locked flag of 0 means playable and 1 means locked; only mission 1 starts open,
			// and Completed clears the next flag as each mission is finished.
			PlayerPrefs.SetInt("mission_2_locked", 1);
			PlayerPrefs.SetInt("mission_3_locked", 1);
			PlayerPrefs.SetInt("mission_4_locked", 1);
			PlayerPrefs.SetInt("mission_5_locked", 1);
			PlayerPrefs.SetInt("mission_6_locked", 1);
			PlayerPrefs.SetInt("mission_7_locked", 1);
			PlayerPrefs.SetInt("mission_8_locked", 1);
			PlayerPrefs.SetInt("mission_9_locked", 1);
			PlayerPrefs.SetInt("mission_10_locked", 1);
			PlayerPrefs.SetInt("mission_11_locked", 1);
			PlayerPrefs.SetInt("mission_12_locked", 1);
			PlayerPrefs.SetInt("mission_13_locked", 1);
			PlayerPrefs.SetInt("mission_14_locked", 1);
			PlayerPrefs.SetInt("mission_15_locked", 1);
			PlayerPrefs.Save ();
			
			
			// Time limit in seconds per mission, read by MainGame as the starting countdown; 80.0
			// shows as 01:20.
			PlayerPrefs.SetFloat("timeForLevel_1", 80.0f);
			PlayerPrefs.SetFloat("timeForLevel_2", 80.0f);
			PlayerPrefs.SetFloat("timeForLevel_3", 200.0f);
			PlayerPrefs.SetFloat("timeForLevel_4", 70.0f);
			PlayerPrefs.SetFloat("timeForLevel_5", 40.0f);
			PlayerPrefs.SetFloat("timeForLevel_6", 20.0f);
			PlayerPrefs.SetFloat("timeForLevel_7", 200.0f);
			PlayerPrefs.SetFloat("timeForLevel_8", 150.0f);
			PlayerPrefs.SetFloat("timeForLevel_9", 15.0f);
			PlayerPrefs.SetFloat("timeForLevel_10", 12.0f);
			PlayerPrefs.SetFloat("timeForLevel_11", 60.0f);
			PlayerPrefs.SetFloat("timeForLevel_12", 120.0f);
			PlayerPrefs.SetFloat("timeForLevel_13", 150.0f);
			PlayerPrefs.SetFloat("timeForLevel_14", 190.0f);
			PlayerPrefs.SetFloat("timeForLevel_15", 150.0f);
			PlayerPrefs.Save ();
			
			
			// Deers needed to win each mission. MainGame ends with success when its kill count
			// reaches this value, and Completed shows it on both sides of the kill tally.
			PlayerPrefs.SetInt("deerToKillInLevel_1", 2);
			PlayerPrefs.SetInt("deerToKillInLevel_2", 2);
			PlayerPrefs.SetInt("deerToKillInLevel_3", 1);
			PlayerPrefs.SetInt("deerToKillInLevel_4", 2);
			PlayerPrefs.SetInt("deerToKillInLevel_5", 2);
			PlayerPrefs.SetInt("deerToKillInLevel_6", 2);
			PlayerPrefs.SetInt("deerToKillInLevel_7", 2);
			PlayerPrefs.SetInt("deerToKillInLevel_8", 4);
			PlayerPrefs.SetInt("deerToKillInLevel_9", 1);
			PlayerPrefs.SetInt("deerToKillInLevel_10", 1);
			PlayerPrefs.SetInt("deerToKillInLevel_11", 2);
			PlayerPrefs.SetInt("deerToKillInLevel_12", 4);
			PlayerPrefs.SetInt("deerToKillInLevel_13", 6);
			PlayerPrefs.SetInt("deerToKillInLevel_14", 8);
			PlayerPrefs.SetInt("deerToKillInLevel_15", 10);
			PlayerPrefs.Save ();
			
			
			// Bucks credited by Completed through addBucks and shown as the reward in MainGame.
			PlayerPrefs.SetInt("rewardForMission_1", 75);
			PlayerPrefs.SetInt("rewardForMission_2", 75);
			PlayerPrefs.SetInt("rewardForMission_3", 75);
			PlayerPrefs.SetInt("rewardForMission_4", 75);
			PlayerPrefs.SetInt("rewardForMission_4", 75);
			PlayerPrefs.SetInt("rewardForMission_5", 100);
			PlayerPrefs.SetInt("rewardForMission_6", 100);
			PlayerPrefs.SetInt("rewardForMission_7", 100);
			PlayerPrefs.SetInt("rewardForMission_8", 100);
			PlayerPrefs.SetInt("rewardForMission_9", 100);
			PlayerPrefs.SetInt("rewardForMission_10", 150);
			PlayerPrefs.SetInt("rewardForMission_11", 150);
			PlayerPrefs.SetInt("rewardForMission_12", 150);
			PlayerPrefs.SetInt("rewardForMission_13", 150);
			PlayerPrefs.SetInt("rewardForMission_14", 150);
			PlayerPrefs.SetInt("rewardForMission_15", 150);
			PlayerPrefs.Save ();
			
			
			// Unlock prices start at mission 2 because mission 1 is open from the start.
			PlayerPrefs.SetInt("bucksRequiredToUnlockMission_2", 1500);
			PlayerPrefs.SetInt("bucksRequiredToUnlockMission_3", 1500);
			PlayerPrefs.SetInt("bucksRequiredToUnlockMission_4", 1500);
			PlayerPrefs.SetInt("bucksRequiredToUnlockMission_5", 1500);
			PlayerPrefs.SetInt("bucksRequiredToUnlockMission_6", 2000);
			PlayerPrefs.SetInt("bucksRequiredToUnlockMission_7", 2000);
			PlayerPrefs.SetInt("bucksRequiredToUnlockMission_8", 2000);
			PlayerPrefs.SetInt("bucksRequiredToUnlockMission_9", 2000);
			PlayerPrefs.SetInt("bucksRequiredToUnlockMission_10", 2500);
			PlayerPrefs.SetInt("bucksRequiredToUnlockMission_11", 2500);
			PlayerPrefs.SetInt("bucksRequiredToUnlockMission_12", 2500);
			PlayerPrefs.SetInt("bucksRequiredToUnlockMission_13", 2500);
			PlayerPrefs.SetInt("bucksRequiredToUnlockMission_14", 3000);
			PlayerPrefs.SetInt("bucksRequiredToUnlockMission_15", 3000);
			PlayerPrefs.Save ();
			
			
			// Objective texts shown in MainGame. They repeat the time and count figures above, so
			// changing one of those means editing the text too.
			PlayerPrefs.SetString("objectiveForMission_1", "Kill 2 Deers in 80 Seconds");
			PlayerPrefs.SetString("objectiveForMission_2", "Kill 2 Deers in 80 Seconds");
			PlayerPrefs.SetString("objectiveForMission_3", "Kill Small Deer");
			PlayerPrefs.SetString("objectiveForMission_4", "Kill 2 Deers in 70 Seconds");
			PlayerPrefs.SetString("objectiveForMission_5", "Kill Deers in 40 Seconds");
			PlayerPrefs.SetString("objectiveForMission_6", "Kill 2 Deers in 20 Seconds");
			PlayerPrefs.SetString("objectiveForMission_7", "Kill 2 Small Deers");
			PlayerPrefs.SetString("objectiveForMission_8", "Kill 4 Deers in 150 Seconds");
			PlayerPrefs.SetString("objectiveForMission_9", "Kill 1 Deer in 15 Seconds");
			PlayerPrefs.SetString("objectiveForMission_10", "Kill 1 Small Deer in 12 Seconds");
			PlayerPrefs.SetString("objectiveForMission_11", "Kill 2 Deers in 60 Seconds");
			PlayerPrefs.SetString("objectiveForMission_12", "Kill 4 Deers in 120 Seconds");
			PlayerPrefs.SetString("objectiveForMission_13", "Kill 6 Deers in 150 Seconds");
			PlayerPrefs.SetString("objectiveForMission_14", "Kill 8 Deers in 190 Seconds");
			PlayerPrefs.SetString("objectiveForMission_15", "Kill 10 Deers in 150 Seconds");
			PlayerPrefs.Save ();
			
			
			//WEAPONS
			
			PlayerPrefs.SetString("weaponName_1", "SNIPER");
			PlayerPrefs.SetString("weaponName_2", "PISTOL");
			PlayerPrefs.SetString("weaponName_3", "SHOTGUN");
			PlayerPrefs.Save ();
			
			// Weapon 1 gets 0 and weapons 2 and 3 get 1, the same values the mission locked flags
			// use.
			PlayerPrefs.SetInt("weapon1Locked", 0);
			PlayerPrefs.SetInt("weapon2Locked", 1);
			PlayerPrefs.SetInt("weapon3Locked", 1);
			PlayerPrefs.Save ();
			
			PlayerPrefs.SetInt("weapon1Upgraded", 0);
			PlayerPrefs.SetInt("weapon2Upgraded", 0);
			PlayerPrefs.Save ();
			
			// One price shared by every weapon rather than a key per weapon.
			PlayerPrefs.SetInt("weaponPurchasePrice", 2000);
			PlayerPrefs.SetInt("weaponUpgradePrice", 2250);
			PlayerPrefs.Save ();
			
			//WEAPONS
		}

		// Keeps the object alive across scene loads so the singleton and its clips persist; this
		// runs whether or not defaults were seeded.
		DontDestroyOnLoad (gameObject);

	}

	/// <summary>
	/// Clears the static only when the kept instance goes away, so a destroyed duplicate never
	/// wipes it.
	/// </summary>
	void OnDestroy() {
		if(instance == this) {
			instance = null;
		}
	}

	/// <summary>
	/// Plays the gain sound, restores the click clip, then adds amount to the stored balance and
	/// saves at once; for example 100 bucks plus a 75 reward stores 175.
	/// </summary>
	public void addBucks(int amount) {
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().soundToPlay = bucksAddedAudio;
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().soundToPlay = clickSound;
		int currentBucksCount = PlayerPrefs.GetInt ("playerBucks");
		currentBucksCount += amount;
		PlayerPrefs.SetInt ("playerBucks", currentBucksCount);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Mirror of addBucks with the spend sound; it subtracts amount from the stored balance and
	/// saves.
	/// </summary>
	public void removeBucks(int amount) {
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().soundToPlay = bucksSpentAudio;
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();

		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().soundToPlay = clickSound;

		int currentBucksCount = PlayerPrefs.GetInt ("playerBucks");
		currentBucksCount -= amount;
		PlayerPrefs.SetInt ("playerBucks", currentBucksCount);
		PlayerPrefs.Save ();
	}

}

/*
 * Plays the game's jobs end to end through Host, using the same typed lines the console accepts.
 * Each test gets a fresh instance: the constructor sends Console output to a StringWriter and
 * launches Host with a new, randomly named PlayerPrefs file, and Dispose deletes that file. The
 * helpers play and mission feed lines to Host.run. The tests then check the status line it
 * returns, PlayerPrefs values, objects found by name, and the printed lines the managers' sounds
 * and ad calls produce. Console.SetOut and Host's static state are shared by the whole process, so
 * the assembly attribute turns off parallel runs.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using SWS;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job of ../shared/JOBS.md played through the host's levels, from a fresh PlayerPrefs file.</summary>
public class JobTests : IDisposable {
	/// <summary>
	/// A new GUID for each instance, so no test reads prefs another one wrote; File.Delete in
	/// Dispose does nothing if the file was never written.
	/// </summary>
	readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
	/// <summary>
	/// Gathers everything written to Console, where the sound, music and ad lines the tests search
	/// for appear; it grows through a test unless cleared with GetStringBuilder().Clear().
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public JobTests() {
		// Output is redirected before start, so lines printed during the launch are captured too.
		Console.SetOut(output);
		Host.start(prefs);
	}

	public void Dispose() {
		File.Delete(prefs);
	}

	/// <summary>
	/// Runs each line in turn and returns only the last status, so a job is split over several
	/// calls where an intermediate state needs checking; with no lines it returns null.
	/// </summary>
	static string play(params string[] lines) {
		string status = null;
		foreach(string line in lines) {
			status = Host.run(line);
		}
		return status;
	}

	/// <summary>The mission loaded as the player loads it, its objective still showing; then the lines.</summary>
	static string mission(int number, params string[] lines) {
		// Loads level 4 with the mission number already saved, then runs 3 frames (0.05 s × 60) so
		// that level hands over to level 5, as loadingOpensTheMissionWithTimeFrozen shows; time
		// stays frozen until objectiveClicked.
		return play(new[] { "set currentlyPlayingMission " + number, "load 4", "wait 0.05" }.Concat(lines).ToArray());
	}

	static GameObject gun(int index) {
		// Guns keep the host's build order SNIPER, PISTOL, SHOTGUN, so index 0 is weapon 1.
		return GameObject.Find("Player").GetComponent<GunHanddle>().guns[index];
	}

	static int named(string name) {
		// Counts GameObjects by name through their Transforms, one per GameObject, to prove the
		// kept managers were not duplicated.
		return Object.FindObjectsOfType<Transform>().Count(t => t.gameObject.name == name);
	}

	[Fact]
	public void launchSeedsEveryDefaultAndKeepsOneGlobalObject() {
		Assert.Equal(100, PlayerPrefs.GetInt("playerBucks"));
		Assert.Equal(0, PlayerPrefs.GetInt("mission_1_locked"));
		Assert.Equal(1, PlayerPrefs.GetInt("mission_15_locked"));
		Assert.Equal(200f, PlayerPrefs.GetFloat("timeForLevel_3"));
		Assert.Equal(10, PlayerPrefs.GetInt("deerToKillInLevel_15"));
		Assert.Equal(150, PlayerPrefs.GetInt("rewardForMission_10"));
		Assert.Equal(3000, PlayerPrefs.GetInt("bucksRequiredToUnlockMission_15"));
		Assert.Equal("Kill Small Deer", PlayerPrefs.GetString("objectiveForMission_3"));
		Assert.Equal("SNIPER", PlayerPrefs.GetString("weaponName_1"));
		Assert.Equal(1, PlayerPrefs.GetInt("weapon2Locked"));
		play("load 1", "load 0", "wait 0.05");
		Assert.Single(Object.FindObjectsOfType<GlobalGameObject>());
		Assert.Equal(1, named("GlobalGameObject"));
	}

	[Fact]
	public void aLaterLaunchKeepsSavedProgress() {
		play("set playerBucks 640", "set mission_2_locked 0");
		Host.start(prefs);
		Assert.Equal(640, PlayerPrefs.GetInt("playerBucks"));
		Assert.Equal(0, PlayerPrefs.GetInt("mission_2_locked"));
		Assert.Equal(1, PlayerPrefs.GetInt("mission_3_locked"));
	}

	[Fact]
	public void bucksRiseAndFallWithTheirSounds() {
		GlobalGameObject global = GameObject.Find("GlobalGameObject").GetComponent<GlobalGameObject>();
		global.addBucks(50);
		Assert.Contains("SoundManager plays bucks_added", output.ToString());
		global.removeBucks(30);
		Assert.Contains("SoundManager plays bucks_spent", output.ToString());
		Assert.Equal("click", GameObject.Find("SoundManager").GetComponent<SoundManager>().soundToPlay.name);
		Host.start(prefs);
		Assert.Equal(120, PlayerPrefs.GetInt("playerBucks"));
	}

	[Fact]
	public void menuButtonsOpenTheirScreensAndTheAdService() {
		Assert.StartsWith("level 1", play("click startClicked"));
		Assert.Contains("SoundManager plays click", output.ToString());
		Assert.StartsWith("level 8", play("load 0", "click moreBucksClicked"));
		Assert.Equal(1, PlayerPrefs.GetInt("userCameFromMenu"));
		play("load 0", "click moreAppsClicked", "click rateUsClicked");
		Assert.Contains("more apps page would show", output.ToString());
		Assert.Contains("rating page would open", output.ToString());
	}

	[Fact]
	public void controlSelectionShowsAnAdAndEscapeGoesBack() {
		play("load 2", "wait 0.05");
		Assert.Contains("interstitial would show", output.ToString());
		Assert.Contains("interstitial would be cached", output.ToString());
		Assert.StartsWith("level 3", play("key escape"));
	}

	[Fact]
	public void loadingOpensTheMissionWithTimeFrozen() {
		Assert.StartsWith("level 5, timeScale 0,", play("load 4", "wait 0.05"));
	}

	[Fact]
	public void missionStartShowsTheHudAndTheTapStartsTheHunt() {
		Assert.Contains("texts: Kill 2 Deers in 80 Seconds | REWARD: 75 | 0/2 KILLED | 01:20, deer: ", mission(1));
		Assert.Contains("MusicManager plays game_music", output.ToString());
		Assert.Contains("interstitial would show", output.ToString());
		Assert.Equal(0, GameObject.Find("Player").GetComponent<FPSInputController>().touchAim.AreaTouch.width);
		string hunt = play("click objectiveClicked");
		Assert.Contains("timeScale 1,", hunt);
		Assert.Contains("texts: 0/2 KILLED | 01:19, deer: Deer Deer", hunt);
		Assert.All(Object.FindObjectsOfType<Animation>(), a => Assert.Equal("deer_run_1", a.playing));
		Assert.True(gun(0).activeSelf);
	}

	[Fact]
	public void theChosenWeaponAndTouchControlApply() {
		play("set currentlyPlayingWeapon 2", "set controlSelected 1");
		mission(1, "click objectiveClicked");
		Assert.True(gun(1).activeSelf);
		Assert.False(gun(0).activeSelf);
		Assert.Equal(1, GameObject.Find("Player").GetComponent<FPSInputController>().touchAim.AreaTouch.width);
		play("set currentlyPlayingWeapon 3");
		mission(1, "click objectiveClicked");
		Assert.True(gun(2).activeSelf);
		Assert.False(gun(1).activeSelf);
	}

	[Fact]
	public void theTapShowsOneDeerInMissionTwoAndOneMoreEveryThreeSecondsFromEleven() {
		Assert.EndsWith("deer: Deer", mission(2, "click objectiveClicked", "wait 3"));
		Assert.EndsWith("deer: Deer", mission(11, "click objectiveClicked", "wait 2.9"));
		Assert.EndsWith("deer: Deer Deer", play("wait 0.1"));
	}

	[Fact]
	public void theClockCountsDownStopsWhilePausedAndFailsAtZero() {
		Assert.Contains("00:10", mission(10, "click objectiveClicked", "wait 1"));
		Assert.Contains("00:10", play("key escape", "wait 5"));
		string timedOut = play("click resumeClicked", "wait 11");
		Assert.Contains("level 5,", timedOut);
		Assert.Contains("00:00", timedOut);
		Assert.Equal(1, PlayerPrefs.GetInt("reasonToFailMission"));
		Assert.StartsWith("level 7", play("wait 1.5"));
	}

	[Fact]
	public void aShotDeerDiesStopsAndCountsTwoSecondsLater() {
		mission(1, "click objectiveClicked");
		GameObject deer = GameObject.Find("Deer");
		deer.GetComponent<splineMove>().StartMove();
		Assert.Contains("deer: Died_Deer Deer", play("shoot Deer"));
		Assert.Equal("deer_died", deer.GetComponent<Animation>().playing);
		Assert.Contains("plays impact", output.ToString());
		float x = deer.transform.position.x;
		Assert.Contains("0/2 KILLED", play("wait 1.9"));
		Assert.Equal(x, deer.transform.position.x);
		Assert.Contains("1/2 KILLED | 01:17, deer: Deer", play("wait 0.1"));
	}

	[Fact]
	public void reachingTheKillTargetWinsTheMission() {
		string won = mission(1, "click objectiveClicked", "shoot Deer", "wait 3", "shoot Deer", "wait 2");
		Assert.Contains("level 5,", won);
		Assert.Contains("2/2 KILLED", won);
		Assert.StartsWith("level 6, timeScale 1, bucks 175, texts: DEERS KILLED: 2/2 | REWARD: 75", play("wait 1.5"));
	}

	[Fact]
	public void aKillBelowTheTargetSendsAnotherDeerAfterThreeAndAHalfSecondsOrOnePointTwoInMissionFive() {
		Assert.EndsWith("deer: ", mission(2, "click objectiveClicked", "shoot Deer", "wait 2", "wait 3.4"));
		Assert.EndsWith("deer: Deer", play("wait 0.1"));
		Assert.Equal(3, GameObject.Find("Deer").GetComponent<splineMove>().speed);
		Assert.Equal("deer_walk_2", GameObject.Find("Deer").GetComponent<Animation>().playing);
		mission(5, "click objectiveClicked", "shoot Deer", "wait 2", "wait 1.1");
		Animation other = GameObject.Find("Deer").GetComponent<Animation>();
		Assert.Equal("deer_run_5", other.playing);
		play("wait 0.1");
		Assert.Equal("deer_walk_5", other.playing);
	}

	[Fact]
	public void aMissedDeerFailsMissionsUpToTen() {
		mission(1, "click objectiveClicked", "click weMissedADeer");
		Assert.Equal(2, PlayerPrefs.GetInt("reasonToFailMission"));
		Assert.StartsWith("level 7", play("wait 1.5"));
	}

	[Fact]
	public void missionElevenFailsOnTheThirdMissNotBefore() {
		Assert.StartsWith("level 5", mission(11, "click objectiveClicked", "click weMissedADeer", "click weMissedADeer", "wait 1.5"));
		Assert.Equal(0, PlayerPrefs.GetInt("reasonToFailMission"));
		Assert.StartsWith("level 7", play("click weMissedADeer", "wait 1.5"));
	}

	[Fact]
	public void slidingMovesThePlayerWithinItsBounds() {
		mission(1, "click objectiveClicked");
		FPSInputController input = GameObject.Find("Player").GetComponent<FPSInputController>();
		Assert.Contains("z 46.575", play("click slideLeftClicked", "wait 1"));
		Assert.True(input.sliderHoldsTouch);
		Assert.Contains("z 46.575", play("click slideLeftRemoved", "wait 1"));
		Assert.False(input.sliderHoldsTouch);
		play("click slideLeftClicked", "wait 5", "click slideLeftRemoved");
		Assert.InRange(GameObject.Find("Player").transform.position.z, 49, 49.075f);
		play("click slideRightClicked", "wait 10");
		Assert.InRange(GameObject.Find("Player").transform.position.z, 35.925f, 36);
	}

	[Fact]
	public void pauseFreezesTheGameAndItsMenuResumesReplaysOrGoesHome() {
		mission(1, "click objectiveClicked");
		Assert.Contains("timeScale 0,", play("click pauseClicked"));
		Assert.NotNull(GameObject.Find("PauseCanvas"));
		Assert.Contains("interstitial would show", output.ToString());
		Assert.Contains("timeScale 1,", play("click resumeClicked"));
		Assert.Null(GameObject.Find("PauseCanvas"));
		output.GetStringBuilder().Clear();
		Assert.StartsWith("level 4, timeScale 1,", play("key escape", "click replayClicked"));
		Assert.Contains("MusicManager plays menu_music", output.ToString());
		Assert.StartsWith("level 5", play("wait 0.05"));
		output.GetStringBuilder().Clear();
		Assert.StartsWith("level 0, timeScale 1,", play("key escape", "click homeClicked"));
		Assert.Contains("MusicManager plays menu_music", output.ToString());
	}

	[Fact]
	public void aWonMissionUnlocksTheNextAndPaysItsReward() {
		Assert.StartsWith("level 6, timeScale 1, bucks 175, texts: DEERS KILLED: 1/1 | REWARD: 75", mission(3, "click objectiveClicked", "shoot Deer", "wait 3.5"));
		Assert.Equal(0, PlayerPrefs.GetInt("mission_4_locked"));
		Assert.Equal(1, PlayerPrefs.GetInt("mission_5_locked"));
		string said = output.ToString();
		Assert.True(said.LastIndexOf("plays menu_music") > said.LastIndexOf("plays game_music"));
		Assert.Contains("SoundManager plays mission_complete", said);
		Assert.Contains("interstitial would show", said.Substring(said.LastIndexOf("plays menu_music")));
	}

	[Fact]
	public void completingMissionFifteenUnlocksNothingMore() {
		// Loading level 6 directly with mission 15 shows its defaults, 10 deer and a reward of
		// 150, and no mission_16 key may reach the prefs file.
		Assert.Contains("DEERS KILLED: 10/10 | REWARD: 150", play("set currentlyPlayingMission 15", "load 6", "wait 0.05"));
		Assert.DoesNotContain("mission_16", File.ReadAllText(prefs));
	}

	[Fact]
	public void theFailedScreenTellsWhy() {
		foreach((int reason, string text) in new[] { (1, "OUT OF TIME"), (99, "YOU KILLED BIG DEER"), (2, "YOU MISSED DEERS") }) {
			output.GetStringBuilder().Clear();
			string failed = play("set reasonToFailMission " + reason, "load 7", "wait 0.05");
			Assert.Matches("texts: " + text + @" \| (BETTER LUCK NEXT TIME!|YOU CAN DO IT!),", failed);
			Assert.Contains("interstitial would show", output.ToString());
			Assert.Contains("MusicManager plays", output.ToString());
		}
	}

	[Fact]
	public void resultButtonsStepTheMissionOnReplayOrGoHome() {
		Assert.StartsWith("level 0", play("load 6", "click homeMissionClicked"));
		Assert.StartsWith("level 4", play("set currentlyPlayingMission 3", "load 7", "click nextMissionClicked"));
		Assert.Equal(4, PlayerPrefs.GetInt("currentlyPlayingMission"));
		play("wait 0.05", "set currentlyPlayingMission 15", "load 6", "click nextMissionClicked");
		Assert.Equal(1, PlayerPrefs.GetInt("currentlyPlayingMission"));
		Assert.StartsWith("level 4", play("wait 0.05", "load 7", "click replayMissionClicked"));
	}

	[Fact]
	public void theManagersAreKeptOnceAndSwitchTracks() {
		play("load 1", "load 0", "wait 0.05");
		Assert.Equal(1, named("SoundManager"));
		Assert.Equal(1, named("MusicManager"));
		Assert.Equal(1, named("AdsInappManager"));
		MusicManager music = GameObject.Find("MusicManager").GetComponent<MusicManager>();
		music.changeMusic();
		music.changeMusic();
		Assert.EndsWith("MusicManager plays menu_music\nMusicManager plays game_music\nMusicManager plays menu_music\n", output.ToString().Replace("\r", ""));
	}

	[Fact]
	public void withTheNeckCheckOnlyAHitOffTheBodyKillsAndTheBigDeerFailsTheMission() {
		mission(3, "click objectiveClicked");
		GameObject deer = GameObject.Find("Deer");
		Hit_Head hitter = deer.GetComponent<Hit_Head>();
		hitter.checkForNeckHit = true;
		hitter.OnHit(new RaycastHit { collider = deer.GetComponent<CapsuleCollider>() }, null);
		Assert.Equal("Deer", deer.name);
		hitter.OnHit(new RaycastHit { collider = deer.AddComponent<SphereCollider>() }, null);
		Assert.Equal("Died_Deer", deer.name);
		play("shoot Deer_DontKill");
		Assert.Equal(99, PlayerPrefs.GetInt("reasonToFailMission"));
		Assert.StartsWith("level 7", play("wait 0.3"));
	}
}

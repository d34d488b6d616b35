// The game's start: a console host that does the engine's part. It builds each level's objects,
// runs frames, and turns typed lines into a player's clicks, keys and shots.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.UI;
using SWS;

/// <summary>
/// Host has no fields: the level table, PlayerPrefs and the scene live in static engine types, so
/// start and run act on whatever the last start set up.
/// </summary>
public static class Host {
	/// <summary>
	/// Reads commands until the input ends, when ReadLine returns null, printing a status after
	/// each; the launch status comes before the first.
	/// </summary>
	public static void Main() {
		start("playerprefs.txt");
		Console.WriteLine(status());
		string line;
		while((line = Console.ReadLine()) != null) {
			Console.WriteLine(run(line));
		}
	}

	/// <summary>A launch: the levels registered, PlayerPrefs read from the file, level 0 loaded.</summary>
	public static void start(string prefsFile) {
		// Reset runs before anything is registered or loaded, so a repeated start, as the tests
		// use for a relaunch, begins from the reset state.
		Engine.reset();
		// The path is set before level 0 loads, since the menu built next reads PlayerPrefs from
		// it.
		PlayerPrefs.path = prefsFile;
		// Levels are builders keyed by number; only 0, 2, 4, 5, 6 and 7 get one here.
		Application.levels[0] = buildMenu;
		Application.levels[2] = () => add<SelectControl>("SelectControl");
		Application.levels[4] = () => add<Loading>("Loading");
		Application.levels[5] = buildMission;
		Application.levels[6] = buildCompleted;
		Application.levels[7] = buildFailed;
		Application.LoadLevel(0);
		// Two frames run before start returns, so the first status and the tests' first checks see
		// level 0 after it has run.
		Engine.frame();
		Engine.frame();
	}

	/// <summary>Does what the line says, lets the game run, and tells what the level shows.</summary>
	public static string run(string line) {
		// Split on single spaces: a doubled space yields an empty word, and a command needing an
		// argument that has none throws IndexOutOfRangeException.
		string[] word = line.Trim().Split(' ');
		// Every command but wait advances exactly one frame after acting; wait replaces that
		// count.
		int frames = 1;
		switch(word[0]) {
		case "click":
			// Takes the first live behaviour whose type has a public parameterless method of that
			// name; if two types share the name, the engine's object order decides.
			var target = Object.FindObjectsOfType<MonoBehaviour>().Select(b => (behaviour: b, method: b.GetType().GetMethod(word[1], Type.EmptyTypes))).FirstOrDefault(t => t.method != null);
			// Returns before any frame runs, so a failed lookup leaves the game where it was.
			if(target.method == null) {
				return "nothing here has " + word[1];
			}
			target.method.Invoke(target.behaviour, null);
			break;
		case "key":
			// Any key word presses Escape; the rest of the line is ignored.
			Input.press(KeyCode.Escape);
			break;
		case "wait":
			// Seconds become frames at 60 a second, rounded: 0.05 is 3 frames, 1.5 is 90, 2.9 is
			// 174, and 0 runs none. The invariant culture reads the decimal point in every locale.
			frames = (int)Math.Round(float.Parse(word[1], CultureInfo.InvariantCulture) * 60);
			break;
		case "shoot":
			GameObject hit = GameObject.Find(word[1]);
			if(hit == null) {
				return "nothing to hit named " + word[1];
			}
			// The hit point is the object's own position and the collider its capsule, so a shot
			// strikes the body; no ray is cast.
			RaycastHit ray = new RaycastHit { point = hit.transform.position, collider = hit.GetComponent<CapsuleCollider>() };
			hit.GetComponent<AS_BulletHiter>().OnHit(ray, new AS_Bullet());
			break;
		case "set":
			PlayerPrefs.SetInt(word[1], int.Parse(word[2]));
			// Saved at once, so a relaunch on the same file reads the value back.
			PlayerPrefs.Save();
			break;
		case "load":
			Application.LoadLevel(int.Parse(word[1]));
			break;
		default:
			return "unknown: " + line;
		}
		for(int i = 0; i < frames; i++) {
			Engine.frame();
		}
		return status();
	}

	static string status() {
		// Text contents in the engine's object order joined by " | ", then the deer by name; the
		// tests match on this exact format.
		string texts = string.Join(" | ", Object.FindObjectsOfType<Text>().Select(t => t.text));
		string deer = string.Join(" ", Object.FindObjectsOfType<Hit_Head>().Select(h => h.gameObject.name));
		GameObject player = GameObject.Find("Player");
		// z appears only while a Player exists, with up to three decimals, such as 46.575.
		string z = player == null ? "" : ", z " + player.transform.position.z.ToString("0.###", CultureInfo.InvariantCulture);
		return "level " + Application.loadedLevel + ", timeScale " + Time.timeScale + ", bucks " + PlayerPrefs.GetInt("playerBucks") + z + ", texts: " + texts + ", deer: " + deer;
	}

	static GameObject make(string name, Transform parent = null) {
		GameObject made = new GameObject(name);
		made.transform.parent = parent;
		return made;
	}

	static T add<T>(string name, Transform parent = null) where T : Component {
		return make(name, parent).AddComponent<T>();
	}

	static AudioClip clip(string name) {
		// Only the name is set; the printed "plays" lines and the tests identify a clip by it.
		return new AudioClip { name = name };
	}

	/// <summary>
	/// Runs on every load of level 0, so each return to the menu makes new kept managers;
	/// SoundManager, MusicManager and AdsInappManager destroy such copies in Awake.
	/// </summary>
	static void buildMenu() {
		GlobalGameObject global = add<GlobalGameObject>("GlobalGameObject");
		global.clickSound = clip("click");
		global.bucksSpentAudio = clip("bucks_spent");
		global.bucksAddedAudio = clip("bucks_added");
		// The click clip is the sound manager's default sound.
		add<SoundManager>("SoundManager").soundToPlay = global.clickSound;
		MusicManager music = add<MusicManager>("MusicManager");
		music.menuMusic = clip("menu_music");
		music.gameMusic = clip("game_music");
		add<AdsInappManager>("AdsInappManager");
		add<MenuUIManager>("UIManager");
	}

	static void buildMission() {
		FPSInputController player = add<FPSInputController>("Player");
		player.transform.position = new Vector3(0, 1, 42);
		GunHanddle guns = player.gameObject.AddComponent<GunHanddle>();
		// Guns are the player's children in the order SNIPER, PISTOL, SHOTGUN; only the first
		// starts active.
		guns.guns = new[] { "SNIPER", "PISTOL", "SHOTGUN" }.Select(n => make(n, player.transform)).ToArray();
		guns.guns[1].SetActive(false);
		guns.guns[2].SetActive(false);

		MainGame game = add<MainGame>("ScriptManager");
		game.mainPlayer = player.gameObject;
		game.objectiveImage = add<Image>("Objective");
		game.mainObjectiveText = add<Text>("ObjectiveText", game.objectiveImage.transform);
		game.rewardText = add<Text>("RewardText", game.objectiveImage.transform);
		game.deersKilledText = add<Text>("DeersKilledText");
		game.timeRemainingText = add<Text>("TimeRemainingText");
		// One slot per mission: mission n uses index n − 1, so mission 15 is index 14.
		game.animationName = new string[15];
		game.deerAfterKillAnimation = new string[15];
		game.deersGroup = new GameObject[15];
		for(int mission = 1; mission <= 15; mission++) {
			game.animationName[mission - 1] = "deer_run_" + mission;
			game.deerAfterKillAnimation[mission - 1] = "deer_walk_" + mission;
			GameObject group = game.deersGroup[mission - 1] = make("Deers_" + mission);
			// The count is read when the level is built, so it follows whatever
			// deerToKillInLevel_n holds then.
			for(int i = 0; i < PlayerPrefs.GetInt("deerToKillInLevel_" + mission); i++) {
				addDeer("Deer", group);
			}
			// The small deer's missions also have a big one, which must not be shot.
			if(mission == 3 || mission == 7 || mission == 10) {
				addDeer("Deer_DontKill", group);
			}
		}

		MainGameUIManager ui = add<MainGameUIManager>("UIManager");
		ui.pauseCanvas = add<Canvas>("PauseCanvas");
		// The pause canvas starts hidden, so GameObject.Find misses it until the game shows it.
		ui.pauseCanvas.gameObject.SetActive(false);
	}

	static void addDeer(string name, GameObject group) {
		Hit_Head deer = add<Hit_Head>(name, group.transform);
		deer.impactSound = clip("impact");
		deer.gameObject.AddComponent<Animation>();
		deer.gameObject.AddComponent<splineMove>().speed = 2;
		// Every deer starts inactive and shows only once the mission activates it.
		deer.gameObject.SetActive(false);
	}

	static void buildCompleted() {
		Completed completed = add<Completed>("Completed");
		completed.clickSound = clip("click");
		completed.missionCompleteSound = clip("mission_complete");
		completed.deersKilledText = add<Text>("DeersKilledText");
		completed.rewardText = add<Text>("RewardText");
		add<ResultUIManager>("UIManager");
	}

	static void buildFailed() {
		Failed failed = add<Failed>("Failed");
		failed.reasonText = add<Text>("ReasonText");
		failed.message = add<Text>("MessageText");
		// Both result screens use the same ResultUIManager.
		add<ResultUIManager>("UIManager");
	}
}

using UnityEngine;

/// <summary>
/// Plays the menu track or the game track. Kept across level loads, once, as SoundManager is.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class MusicManager : MonoBehaviour {
	public AudioClip menuMusic;
	public AudioClip gameMusic;

	void Awake() {
		if(FindObjectsOfType<MusicManager>().Length > 1) {
			Destroy(gameObject);
		} else {
			DontDestroyOnLoad(gameObject);
		}
	}

	void Start() {
		GetComponent<AudioSource>().clip = menuMusic;
		GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// Switches between the two tracks: MainGame switches to the game track, and the result
	/// screens and the pause menu's replay and home switch back.
	/// </summary>
	public void changeMusic() {
		AudioSource source = GetComponent<AudioSource>();
		source.clip = source.clip == menuMusic ? gameMusic : menuMusic;
		source.Play();
	}
}

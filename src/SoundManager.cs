using UnityEngine;

/// <summary>
/// Plays the game's short sounds. Kept across level loads, once: a copy made when the menu loads
/// again removes its whole GameObject, so that Find never lands on an empty one.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour {
	public AudioClip soundToPlay;

	void Awake() {
		if(FindObjectsOfType<SoundManager>().Length > 1) {
			Destroy(gameObject);
		} else {
			DontDestroyOnLoad(gameObject);
		}
	}

	public void playSound() {
		GetComponent<AudioSource>().PlayOneShot(soundToPlay);
	}
}

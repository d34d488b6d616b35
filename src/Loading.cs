using UnityEngine;

public class Loading : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// Loads scene 5 only once it has fully streamed (progress 1) and freezes time.
		// MainGame.objectiveTapped sets time back to 1.
		if(Application.GetStreamProgressForLevel (5) == 1) {
			Application.LoadLevel (5);
			Time.timeScale = 0;
		}
	}

}

using UnityEngine;

public class SelectControl : MonoBehaviour {

		// Use this for initialization
		void Start ()
		{
				//ADS - cache inter on control
				GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().showChartboostInterstitial();
				GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().loadChartboostInterstitial();
				//ADS - cache inter on control
		}
	
		// Update is called once per frame
		void Update ()
		{
			// The back key returns to scene 3 from the control selection.
			if(Input.GetKeyDown(KeyCode.Escape)) {
				Application.LoadLevel (3);
			}
		}
}

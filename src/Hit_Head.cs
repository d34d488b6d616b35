/*
 * Handles bullet hits on deer. A hit on an object named "Deer" plays the death animation, renames
 * and stops this object, then destroys it after two seconds and tells MainGame a deer was killed.
 * A hit on "Deer_DontKill" stores a failure reason and loads scene 7.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using SWS;

[RequireComponent(typeof(CapsuleCollider))]
public class Hit_Head : AS_BulletHiter {
                     
	public bool checkForNeckHit;
	
	// Use this for initialization
	void Start () {
	
	}
	
	public override void OnHit(RaycastHit hit, AS_Bullet bullet)
	{
		AddAudio(hit.point);
		base.OnHit(hit, bullet);

		if(hit.collider.gameObject.name == "Deer"){
				
			if(checkForNeckHit){
				// With neck checking on, a hit on a CapsuleCollider does nothing, and only hits on
				// other collider types kill.
				if(hit.collider.GetType() == typeof(CapsuleCollider))
				{
				}
				else{
					gameObject.GetComponent<Animation>().CrossFade("deer_died");
					gameObject.name = "Died_Deer";
					gameObject.GetComponent<splineMove>().Stop();
					StartCoroutine(removeBodyOfDeer());
				}
			}else{
				gameObject.GetComponent<Animation>().CrossFade("deer_died");
				gameObject.name = "Died_Deer";
				if(gameObject.GetComponent<splineMove>() != null)
				{
					gameObject.GetComponent<splineMove>().Stop();
				}
				StartCoroutine(removeBodyOfDeer());
			}
		}
		else if(hit.collider.gameObject.name == "Deer_DontKill") {
				
			PlayerPrefs.SetInt("reasonToFailMission",99);
			PlayerPrefs.Save();
			
			StartCoroutine(showLevelFailed());
		}
	}		
	
	private IEnumerator removeBodyOfDeer()
	{
		yield return new WaitForSeconds(2.0f);
		Destroy(this.gameObject);	
		// Destroy takes effect at the end of the frame, so this report still runs.
		GameObject.Find("ScriptManager").GetComponent<MainGame>().aDeerKilled();
	}
	
	private IEnumerator showLevelFailed()
	{
		yield return new WaitForSeconds(0.3f);
		
		Application.LoadLevel(7);
	}
}

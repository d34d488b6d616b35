// Small replacements for the kits the scripts call: the waypoint kit's splineMove, the bullet
// kit's AS_Bullet and AS_BulletHiter, and the input kit's FPSInputController and GunHanddle.
// Written from the scripts' calls alone.
using UnityEngine;

namespace SWS {
	/// <summary>Moves its object along its path, here a straight line along x.</summary>
	public class splineMove : MonoBehaviour {
		public float speed;
		bool moving;

		public void StartMove() {
			moving = true;
		}

		public void Stop() {
			moving = false;
		}

		void Update() {
			if(moving) {
				Vector3 position = transform.position;
				position.x += speed * Time.deltaTime;
				transform.position = position;
			}
		}
	}
}

/// <summary>The bullet handed to a hitter.</summary>
public class AS_Bullet : MonoBehaviour {
}

/// <summary>What a bullet calls on the object it hits.</summary>
public class AS_BulletHiter : MonoBehaviour {
	public AudioClip impactSound;

	public virtual void OnHit(RaycastHit hit, AS_Bullet bullet) {
	}

	/// <summary>The hit effect: the impact clip played where the bullet struck.</summary>
	public void AddAudio(Vector3 point) {
		AudioSource.PlayClipAtPoint(impactSound, point);
	}
}

public class TouchAim {
	/// <summary>Where a touch aims, in fractions of the screen: all of it at first.</summary>
	public Rect AreaTouch = new Rect(0, 0, 1, 1);
}

public class FPSInputController : MonoBehaviour {
	public TouchAim touchAim = new TouchAim();
	/// <summary>Whether the slide button holds the touch, so that it doesn't aim.</summary>
	public bool sliderHoldsTouch;

	public void sliderButtonTouched() {
		sliderHoldsTouch = true;
	}

	public void sliderButtonRemoved() {
		sliderHoldsTouch = false;
	}
}

public class GunHanddle : MonoBehaviour {
	public GameObject[] guns;
	int current;

	/// <summary>Makes the next gun the active one, wrapping round.</summary>
	public void SwitchGun() {
		guns[current].SetActive(false);
		current = (current + 1) % guns.Length;
		guns[current].SetActive(true);
	}
}

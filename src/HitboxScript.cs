/*
 * Opens a timed hit window: SpecialEngaged sets lSwordActive, then Update enables this collider
 * and counts frames until hitTimer passes maxTime.
 */
using UnityEngine;

public class HitboxScript : MonoBehaviour {


	public GameObject SwordTest;
	public bool lSwordActive;		
	public int hitTimer;
	public int maxTime = 10;

		void Start (){
		collider.enabled = false;
		Debug.Log ("COLLIDER OFFLINE");
	}
	void Update () {
		if (lSwordActive && !collider.enabled){
			collider.enabled = true;
			hitTimer =0;
		}

		if (lSwordActive && hitTimer<=maxTime){
			hitTimer++;
			Debug.Log (hitTimer);
		}

		// With maxTime 10, the collider closes on the eleventh frame, so the window length depends
		// on frame rate.
		if (hitTimer>maxTime && lSwordActive){
			hitTimer=0;
			lSwordActive=false;
			collider.enabled = false;
			
		}

	}

	void OnTriggerEnter (Collider collider){
		Debug.Log ("HIT");
		}

	public void SpecialEngaged (){
		lSwordActive = true;
 		Debug.Log ("SPECIAL BRO");
	} 
}

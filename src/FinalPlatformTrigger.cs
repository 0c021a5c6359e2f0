/*
 * Plays two iTween events on FinalPlatform when an object named Hakumen enters this trigger; Start
 * looks both events up by name, so it must run before any entry.
 */
using UnityEngine;

public class FinalPlatformTrigger : MonoBehaviour {
	
	public GameObject FinalPlatform;
	public Daru player;
	public iTweenEvent finalPlatform;
	public iTweenEvent finalPlatformRotate;
	
	void Start () {
		finalPlatform = iTweenEvent.GetEvent(FinalPlatform, "finalPlatform");
		finalPlatformRotate = iTweenEvent.GetEvent(FinalPlatform, "finalPlatformRotate");
	}
	
	void Update () {
		
	}
	
	void OnTriggerEnter(Collider other){
		
		if(other.name == "Hakumen"){
			finalPlatform.Play();
			finalPlatformRotate.Play();
		}
	}
	void StartTween(){
		
	}
}

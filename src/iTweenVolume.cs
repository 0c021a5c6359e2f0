/*
 * Plays iTween events on iTweenObject when an object named Hakumen enters or leaves this trigger,
 * with an optional door sound. If collectibleTriggered is set, it also plays a third event once
 * DaruStates.gateActivatorCollected reaches 2.
 */
using UnityEngine;

public class iTweenVolume : MonoBehaviour {

	public bool triggerEventWhenPlayerEnters = true;
	public bool triggerEventWhenPlayerExits = true;

	public bool doorSound;
	public AudioClip openSound;
	public AudioClip closeSound;

	bool collect;
	
	bool exit;
	bool enter;
	
	public GameObject iTweenObject;
	
	public bool triggerEnterOneTime;
	public string iTweenEventNameOpen;

	public bool triggerExitOneTime;
	public string iTweenEventNameClose;

	public bool collectibleTriggered;
	public string iTweenEventNameCollectible;

	void Start () {
	
	}

	void Update () {
		
		// collect makes the collectible event play only once.
		if(collectibleTriggered == true && collect == false){
			if(DaruStates.gateActivatorCollected >= 2){
					
				collect = true;

				iTweenEvent.GetEvent(iTweenObject, iTweenEventNameCollectible.ToString()).Play();
			}
		}
	}
	
	void OnTriggerEnter(Collider other){

		if(other.name == "Hakumen"){
			
			if(triggerEventWhenPlayerEnters == true && enter == false){

				// The door sound needs both clips set and plays through this object's AudioSource.
				if(closeSound != null && openSound != null){
					
					audio.clip = openSound;
					audio.Play();
				}

				iTweenEvent.GetEvent(iTweenObject, iTweenEventNameOpen.ToString()).Play();
			}
				
			// With triggerEnterOneTime on, the flag is set on the first entry, so later entries
			// skip the event; exit works the same way.
			if(triggerEnterOneTime == true){
				enter = true;
			}
		}
	}

	void OnTriggerExit(Collider other){

		if(other.name == "Hakumen"){

			if(triggerEventWhenPlayerExits == true && exit == false){

				if(closeSound != null && openSound != null){
					
					audio.clip = closeSound;
					audio.Play();
				}
				
				iTweenEvent.GetEvent(iTweenObject, iTweenEventNameClose.ToString()).Play();
			}
				
			if(triggerExitOneTime == true){
				exit = true;
			}
		}
	}
}

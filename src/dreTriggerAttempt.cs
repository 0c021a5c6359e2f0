/*
 * Plays the towerPlatOneFall iTween event when an object named Hakumen enters this trigger; Start
 * finds the event by name.
 */
using UnityEngine;

public class dreTriggerAttempt : MonoBehaviour {
	
	public GameObject TowerPlatOneFall;
	public Daru player;
	public iTweenEvent towerPlatOneFall;
	
	void Start () {
		towerPlatOneFall = iTweenEvent.GetEvent(TowerPlatOneFall, "towerPlatOneFall");
	}
	
	void Update () {
		
	}
	
	void OnTriggerEnter(Collider other){
		
		if(other.name == "Hakumen"){
			towerPlatOneFall.Play();
		}
	}
	void StartTween(){
		
	}
}

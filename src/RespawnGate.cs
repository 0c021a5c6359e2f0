/*
 * Hidden trigger that stores its position as DaruStates.respawnLocation whenever an object named
 * Hakumen enters.
 */
using UnityEngine;

public class RespawnGate : MonoBehaviour {
		
	void Start () {
		renderer.enabled = false;
	}
	
	void Update () {
		
	}

	void OnTriggerEnter(Collider other){
		if(other.name == "Hakumen"){
			DaruStates.respawnLocation = transform.position;
		}
	}
	
}

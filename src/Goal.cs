using UnityEngine;

public class Goal : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		renderer.enabled = false;
	}

	/// <summary>
	/// Reaching the goal opens high-score entry, turns this trigger off so it fires once, and
	/// enters cinematic mode.
	/// </summary>
	void OnTriggerEnter(Collider other){
		
		if(other.name == "Hakumen"){
			HighScore.startHighScore = true;
			collider.enabled = false;
			Daru.cinematicModeActive = true;
		}
	
	}
}

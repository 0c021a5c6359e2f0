using UnityEngine;

public class KillVolume : MonoBehaviour {

	public DaruStates darureference;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Only the object named "Hakumen" is killed.
	/// </summary>
	void OnTriggerEnter(Collider other){

		if(other.name == "Hakumen"){

			darureference.InstaKill();

		}
	}
}

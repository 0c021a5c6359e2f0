using UnityEngine;

public class OutOfWorldFix : MonoBehaviour {

	public DaruStates darureference;
	int counting = 0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}



	void OnTriggerEnter(Collider other){

		if(other.name == "Hakumen"){
			counting ++;
			Debug.Log("GOT YOU COVERED BRO " + counting + " ON COLLISION ENTER");
			darureference.OutOfWorldRIGHT();
		}
	}

	/// <summary>
	/// Unlike the trigger handler, this fires for any colliding object, every physics step while
	/// contact lasts.
	/// </summary>
	void OnCollisionStay(Collision other){

			counting ++;
			Debug.Log("GOT YOU COVERED BRO " + counting + " ON COLLISION STAY");
			darureference.OutOfWorldRIGHT();
	}
}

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
	/// Like the trigger handler, this acts only for the hero, every physics step while contact
	/// lasts.
	/// </summary>
	void OnCollisionStay(Collision other){

		if(other.gameObject.name == "Hakumen"){
			counting ++;
			Debug.Log("GOT YOU COVERED BRO " + counting + " ON COLLISION STAY");
			darureference.OutOfWorldRIGHT();
		}
	}
}

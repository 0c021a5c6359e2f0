using UnityEngine;

public class BossFunTest : MonoBehaviour {

	public float xPos = 0;
	public float yPos = 1000;
	// Use this for initialization
	void Start () {
		InvokeRepeating("newPosition",5f,5f);
	}
	
	// Update is called once per frame
	void Update () {
	
		DerpALerp ();
	}

	void DerpALerp(){

		// The target is always 1000 units from the current position, so the object keeps drifting.
		// The sign flips every 5 seconds.
		transform.position = Vector3.Lerp(transform.position,new Vector3(transform.position.x+xPos,transform.position.y+yPos,0), Time.deltaTime/8);
	}

	void newPosition(){
		yPos = yPos*-1;

	}
}

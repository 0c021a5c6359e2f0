using UnityEngine;

public class Rotator : MonoBehaviour {

	public float rotationRate = 1f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The rate is degrees per frame, so spin speed depends on frame rate.
		transform.Rotate(0, 0, rotationRate); //Rotates the gameObject
	}
}

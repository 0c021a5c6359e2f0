using UnityEngine;

public class HealthBar : MonoBehaviour {

	//v3
	Vector3 uiPosition;
	//floats
	public float uiSliderX = 10;
	public float uiSliderY = 10;
	public float uiSliderZ = 10;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Keeps this object at a fixed offset from the main camera, so it holds the same place on
		// screen as the camera moves.
		uiPosition.y = (uiSliderY) + Camera.main.transform.position.y;
		uiPosition.x = (uiSliderX) + Camera.main.transform.position.x;
		uiPosition.z = Camera.main.transform.position.z+ (uiSliderZ);

		transform.position = uiPosition;
	}
}

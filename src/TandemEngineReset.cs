/*
 * Reset pauses iTween on iTweenObject and returns this object to the local position recorded in
 * Start.
 */
using UnityEngine;

public class TandemEngineReset : MonoBehaviour {

	public GameObject iTweenObject;

	Vector3 resetPoint;
	
	void Start () {
	
		resetPoint = transform.localPosition;

	}
	
	void Update () {
	
	}

	public void Reset () {

		iTween.Pause(iTweenObject, true);

		transform.localPosition = resetPoint;
	}
}

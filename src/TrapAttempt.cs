using UnityEngine;

/// <summary>
/// Empty behaviour; attaching it has no effect on the scene.
/// </summary>
public class TrapAttempt : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

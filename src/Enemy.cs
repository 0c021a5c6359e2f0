using UnityEngine;

/// <summary>
/// An empty behaviour; both methods do nothing.
/// </summary>
public class Enemy : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

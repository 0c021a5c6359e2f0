using UnityEngine;

public class ChildScript : MonoBehaviour {

	/// <summary>
	/// Public so Unity serializes it and other components can read it.
	/// </summary>
	public string someString;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

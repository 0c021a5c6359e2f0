/*
 * Six seconds after Start, Invoke calls nextScene by name, loading scene 1.
 */
using UnityEngine;

public class Transition1 : MonoBehaviour {


	void Start () {
		Invoke ("nextScene", 6);
	}
	
	void Update () {
	
	}

	void nextScene()
	{
		Application.LoadLevel (1); 
	}
}

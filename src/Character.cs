using UnityEngine;

/// <summary>
/// Logs the name and someString of each child script at start.
/// </summary>
public class Character : MonoBehaviour {
	
	public ChildScript[] childScripts;
	
	//Long way
	public GameObject goRghtFist;
	public GameObject goLeftFist;
	public ChildScript rightFist;
	public ChildScript leftFist;
	// Use this for initialization
	void Start () {
		
		foreach(ChildScript child in childScripts){
			// Any empty slot in childScripts throws here.
			Debug.Log (child.name + " " + child.someString);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

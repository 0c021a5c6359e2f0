using UnityEngine;

public class CenterFinalAttack : MonoBehaviour 
{
	public Vector3 attackCenter;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Keeps this object at the hero plus attackCenter every frame.
		transform.position=GameObject.Find("Hakumen").transform.position+attackCenter;
		
	}
}

using UnityEngine;

public class ComboParticles : MonoBehaviour
{
	private float xpos;
	private float ypos;
	
	public float zpos=20;
	
	public Camera mainCameraDawg;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		// Note that x is taken from screen height and y from screen width, giving an x below zero
		// and left of the screen.
		xpos=Screen.height*-.107f;
		ypos=Screen.width*.9f;
		
		// The depth past the near plane sets how far in front of the camera the particles are
		// placed.
		transform.position= mainCameraDawg.ScreenToWorldPoint (new Vector3 (
	xpos, 
	ypos, 
	mainCameraDawg.nearClipPlane + zpos 
	));
	}
}

using UnityEngine;

/// <summary>
/// Eases the camera toward its target in x and y and keeps its own depth.
/// </summary>
public class CameraFollow : MonoBehaviour {

public Transform follow;
public bool faceTarget;
public float ease = 0.1f;

// Use this for initialization
void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	if (follow != null)
		{
		Vector3 newPosition = new Vector3(follow.position.x,follow.position.y,gameObject.transform.position.z);
		// Closes a share of the gap each frame, with ease 0.1 taking a tenth, so speed depends on
		// frame rate.
		gameObject.transform.position += (newPosition - gameObject.transform.position) * ease;
		if(faceTarget == true)
		gameObject.transform.LookAt(follow.position);
		}
	}
}

/*
 * Moves the object back and forth between its start position and start plus EndPosition.
 */
using UnityEngine;

public class SuperAwesomeMoveTime : MonoBehaviour {
	
	Vector3 startPosition;
	
	public Vector3 EndPosition = Vector3.up;

	Vector3 endPosition;
	Vector3 target;

	public float speed;
	public float t;
	
	void Start () {
		startPosition = transform.position;
		
		endPosition = transform.position + EndPosition;
		
		target = endPosition;
	}
	
	void Update () {
		
		// t grows by speed per second and Lerp starts from the current position, so motion eases
		// in and lands on the target when t reaches 1; t then resets and the target swaps.
		t += Time.deltaTime*speed;
		
		transform.position = Vector3.Lerp(transform.position,target,t);
		
		if(t >= 1){
			
			t = 0;
			
			Switch();
		}
	}
	
	void Switch (){
		
		if(target == endPosition){
			
			target = startPosition;
			
		}
		
		else if(target == startPosition){
			
			target = endPosition;
			
		}
	}
}

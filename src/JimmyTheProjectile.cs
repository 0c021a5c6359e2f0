/*
 * Holds a left or right direction that is set once and then kept.
 */
using UnityEngine;

public class JimmyTheProjectile : MonoBehaviour {


	public Direction direction;
	
	public enum Direction{
		Left,
		Right
	}
	public bool orientationRecieved;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// On the first frame OrientationLeft sets Left and the flag, unless orientationRecieved
		// was already true; OrientationRight then finds the flag set and changes nothing.
		OrientationLeft();
		OrientationRight();
		switch(direction){
		case(Direction.Left):
			break;
		case(Direction.Right):
			break;
		}
	}
	void OrientationLeft(){
		if(orientationRecieved == false){
			orientationRecieved = true;
			direction = Direction.Left;
		}
	}
	void OrientationRight(){
		if(orientationRecieved == false){
			orientationRecieved = true;
			direction = Direction.Right;
		}
	}
}

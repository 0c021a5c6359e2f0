/*
 * Moves the object through its transform from arrow-key input, with a jump that adds scaled
 * gravity until any collision clears vertical velocity. Horizontal input is ignored mid-jump
 * unless airControl is set.
 */
using UnityEngine;

public class movementScript : MonoBehaviour {

	private bool jumping = false;
	public bool airControl = false;
	public bool falling = false;

	public float upSpeed = 20f;
	public float uptime =400f;
	public float fallSpeed =80f;

	public bool allowMove=true;
	public bool allowJump=true;

	public float moveSpeed = 400f;
	public float jumpSpeed = 9000f;

	private Vector3 velocity = Vector3.zero;
	private Vector3 currentPosition;
	private Vector3 previousPosition;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {

		currentPosition = gameObject.transform.position;
		// Once a jump starts descending, vertical velocity is reset to -fallSpeed each frame
		// before gravity is added.
		if(currentPosition.y < previousPosition.y && jumping) {
			velocity.y = -fallSpeed;
		}
		previousPosition = currentPosition;

		//air control or grounded
		if(airControl || !jumping) {
			velocity.x = 0;
			if(Input.GetKey(KeyCode.RightArrow)) {
				velocity.x = moveSpeed + 30;
			}

			if(Input.GetKey(KeyCode.LeftArrow)) {
				velocity.x = -moveSpeed - 30;
			}

			if(jumping) {
				velocity.x *=.9f;
			}
		}
		
		// Jumping
		if(Input.GetKeyDown(KeyCode.UpArrow) && !jumping) {
			jumping = true;
			velocity.y = jumpSpeed;
		}
		
		// Gravity... assuming jumping at this point
		if(jumping) {
			// With gravity -9.81 and uptime 400, this takes about 3924 per second off jumpSpeed
			// 9000.
			velocity.y += Physics.gravity.y * Time.deltaTime * uptime ;
		}
		transform.position += velocity * Time.deltaTime;
	}

	void OnCollisionEnter (Collision collision) {
		jumping = false;
		falling = false;
		velocity.y = 0;
	}

	public void LaunchedEnemy (){
	}
}

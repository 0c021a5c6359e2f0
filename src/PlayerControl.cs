/*
 * Reads horizontal input and the jump button and drives PlatformerPhysics on the same object.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour {
	public float maxSpeed = 1000f;
	public float acceleration = 100f;
	public float jumpSpeed = 1000f;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		PlatformerPhysics physics = GetComponent<PlatformerPhysics>();

		if (physics != null)
		{
			float maxSpeed = this.maxSpeed * Time.deltaTime;
			float acceleration = this.acceleration * Time.deltaTime;
			// Both settings are scaled by frame time: 1000 and 100 at 0.01 s give 10/(10+1), about
			// 0.91. While input is held, x velocity levels off where the damping removes what each
			// frame adds.
			physics.friction = maxSpeed / (maxSpeed + acceleration);

			float horizontal = Input.GetAxisRaw("Horizontal");
			physics.velocity.x += horizontal * acceleration;

			CharacterController control = GetComponent<CharacterController>();
			if (control != null)
			{
				if (control.isGrounded && Input.GetButtonDown("Jump"))
				{
					// Uses the fixed step, so a 1000 jump speed with a 0.02 s step gives 20.
					physics.velocity.y = jumpSpeed * Time.fixedDeltaTime;
				}
			}
		}
	}
}
